/*
 * Caches its particle system, destroys its own object five seconds after start, and logs each
 * object its particles hit.
 */
using UnityEngine;

public class Blood : MonoBehaviour {

    public ParticleSystem part;

	// Use this for initialization
	void Start () 
    {
        part = GetComponent<ParticleSystem>();
        Destroy(gameObject, 5);
	}
	
    void OnParticleCollision(GameObject other)
    {
        Debug.Log("OnParticleCollision" + other.gameObject.name);
    }
}
