/*
 * Registers its targets and vertical scale factor with the shadow manager once, then disables
 * itself.
 */
using UnityEngine;

public class RegisterShadow : MonoBehaviour {

    public Transform[] targets;
    public float koefScaleY = 1f;

	// Use this for initialization
	void Start () {
        ShadowsManager.instance.AddedShadow(this, targets, koefScaleY);
        enabled = false;
    }
}
