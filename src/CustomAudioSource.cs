/*
 * Wraps an AudioSource so that Play only sounds while the sound manager's sound flag is on. The
 * setters do nothing when no source is attached, and GetVolume then returns zero.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CustomAudioSource : MonoBehaviour {

    public AudioSource audioSource;
  
    void Awake()
    {
        if (audioSource == null)
        {
            audioSource = GetComponent<AudioSource>();
        }

        // Playback is meant to start only through Play, so auto-play on load is turned off and
        // anything already playing is stopped.
        audioSource.playOnAwake = false;
        audioSource.Stop();
    }

	// Use this for initialization
	void Start () {
        RefreshState();
	}
	
    public void Play()
    {
        if (SoundManager.instance.isSound)
        {
            audioSource.Play();
        }
    }

    public void Stop()
    {
        audioSource.Stop();
    }

    public void SetPitch(float value)
    {
        if (audioSource)
        {
            audioSource.pitch = value;
        }
    }

    public void SetVolume(float value)
    {
        if (audioSource)
        {
            audioSource.volume = value;
        }
    }

    public void SetAudioClip(AudioClip clip)
    {
        if (audioSource)
        {
            audioSource.clip = clip;
        }
    }

    public float GetVolume()
    {
        if (audioSource)
        {
            return audioSource.volume;
        }
        
        return 0;
    }

    public void RefreshState()
    {

    }
}
