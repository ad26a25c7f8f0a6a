using System;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Persistent singleton that owns one AudioSource per entry in sounds; later copies in reloaded
/// scenes destroy themselves.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    // Static references --> keeps reference even after script is destroyed
    public static AudioManager instance;

    void Awake()
    {
        // Checks if there is already an AudioManager Instance in the scene
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A duplicate arriving with a scene reload is removed before it can add its own
            // AudioSources, so sounds never play twice.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        
        // Creates audio sources for each sound (set under sounds[] in Inspector)
        foreach (Sound sound in sounds)
        {
            // Each sound gets its own source so several clips can play at once and Stop only
            // affects the named one.
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;

            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.loop = sound.loop;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Looks up by exact name; the first match wins if names repeat, and an unknown name only logs
    /// a warning.
    /// </summary>
    public void Play(string name)
    {
        // Finds sound
        Sound s = Array.Find(sounds, sound => sound.name == name);

        // Sound not found
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found");
            return;
        }

        // Actually plays the sound in the name
        s.source.Play();
    }

    public void Stop(string name)
    {
        // Finds sound
        Sound s = Array.Find(sounds, sound => sound.name == name);

        // Sound not found
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found");
            return;
        }

        // Stops the sound in the name
        s.source.Stop();
    }
}
