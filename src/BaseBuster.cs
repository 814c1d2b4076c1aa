using UnityEngine;

/// <summary>
/// Power-up base class; subclasses override Activate to apply their effect.
/// </summary>
public class BaseBuster : MonoBehaviour {
   
	// Use this for initialization
	public virtual void Start () {
	
	}
	
    public virtual void Activate()
    {
    
    }
	
}
