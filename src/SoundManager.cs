/*
 * Publishes the most recently awakened instance statically and holds a sound flag, on by default.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public bool isSound = true;

    void Awake()
    {
        instance = this;
    }
}
