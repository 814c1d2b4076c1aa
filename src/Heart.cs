/*
 * A pickup that, when taken, adds one health to the player and turns its collider off so it cannot
 * be taken again. It then plays its take animation and sound, counts a heart, and destroys itself
 * half a second later.
 */
using UnityEngine;

public class Heart : MonoBehaviour {
    private Collider2D col;
    public Animator animator;
    private CustomAudioSource customAudioSource;
    // Use this for initialization
    void Start () {
        col = GetComponent<Collider2D>();
        customAudioSource = GetComponent<CustomAudioSource>();
    }

    public void Take()
    {
        GamePlayManager.instance.ragdollPlayer.IncreaseHealth(1);
        col.enabled = false;
        animator.SetTrigger("Take");

        Destroy(gameObject,.5f);

        ScoresManager.instance.IncCountHearts();

        if (customAudioSource)
        {
            customAudioSource.Play();
        }
    }
}
