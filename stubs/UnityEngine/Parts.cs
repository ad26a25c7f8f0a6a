// Stand-in for the Unity engine, not the engine itself: art, lights, sound, the animator, the UI
// and the inspector attributes, as far as the scripts of src/ call them. What a screen or speaker
// would show stays readable in their fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material[] materials;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Animator : Behaviour
    {
        /// <summary>Each bool as last set, and each trigger that was set.</summary>
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume, pitch;
        public bool loop;

        bool playing;
        float playedAt;

        /// <summary>A clip that does not loop ends after its length.</summary>
        public bool isPlaying => playing && clip != null && (loop || Engine.time < playedAt + clip.length);

        public void Play()
        {
            playing = true;
            playedAt = Engine.time;
        }

        public void Stop() => playing = false;
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.Audio
{
    // Holds no member: AudioManager.cs and Sound.cs import this namespace and use nothing from it.
    internal class AudioNamespace { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }

    public class Button : Behaviour { }
}
