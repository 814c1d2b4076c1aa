/*
 * On activation it adds 1000 health to the player's ragdoll, plays its sound if a
 * CustomAudioSource is attached, and destroys itself 0.3 seconds later.
 */
using UnityEngine;

public class HealingBuster : BaseBuster {
    
    private CustomAudioSource customAudioSource;
   
    private void Awake()
    {
        customAudioSource = GetComponent<CustomAudioSource>();
    }

	// Use this for initialization
	public override void Start () {
        base.Start();
	}
	
    public override void Activate()
    {
        GamePlayManager.instance.ragdollPlayer.IncreaseHealth(1000);
        Destroy(gameObject,.3f);

        if (customAudioSource)
        {
            customAudioSource.Play();
        }
    }
}
