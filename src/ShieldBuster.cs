/*
 * Activation only schedules the object's destruction seven seconds later.
 */
using UnityEngine;

public class ShieldBuster : BaseBuster {
   
	// Use this for initialization
	public override void Start () {
	    base.Start();
	}
	
    public override void Activate()
    {
        Destroy(gameObject,7);
    }
}
