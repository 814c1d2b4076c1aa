/*
 * A helmet that stays static with its collider off until its health runs out. Each hit subtracts
 * damage and plays a sound. At zero or below, it detaches and becomes a dynamic body flung by the
 * hit force with a spin. Three seconds later it turns its collider off and unregisters its shadow,
 * and it is destroyed four seconds after that.
 */
using UnityEngine;

public class Helmet : MonoBehaviour {
    private Collider2D coll;
    private Rigidbody2D rigBody;

    public float health;
    public float addedPercentageGold;
    
    private CustomAudioSource customAudioSource;

    void Start()
    {
        coll = GetComponent<Collider2D>();
        rigBody = GetComponent<Rigidbody2D>();
        customAudioSource = GetComponent<CustomAudioSource>();
        
        coll.enabled = false;
        rigBody.bodyType = RigidbodyType2D.Static;
    }

    public void RefreshParams(int h,int p)
    {
        health = h;
        addedPercentageGold = p;
    }

    public void Drop(Vector2 force,Vector2 pointContact)
    {
        transform.parent = null;
        coll.enabled = true;
        rigBody.bodyType = RigidbodyType2D.Dynamic;
        rigBody.AddForce(force);
        rigBody.angularVelocity = Random.Range(-800, -300);

        Invoke("DisabledCollider", 3);
    }

    public void DisabledCollider()
    {
        coll.enabled = false;
        Destroy(gameObject, 4);

        var regShadow = GetComponent<RegisterShadow>();

        if (regShadow)
        {
            ShadowsManager.instance.RemoveShadow(regShadow);
        }
    }

    public bool SetDamage(float damage,Vector2 force, Vector2 pointContact)
    {
        health -= damage;

        if (customAudioSource)
        {
            customAudioSource.Play();
        }

        if (health <= 0)
        {
            Drop(force, pointContact);
            return true;
        }

        return false;
    }

    public bool IsDecoration()
    {
        // Only exactly zero counts, so a helmet driven below zero by damage is not treated as
        // decoration.
        return health == 0;
    }
}
