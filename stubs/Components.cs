// A stand-in for the Unity engine, not Unity: renderers, sound, colliders, UI and attributes.
// Where a device would act (a sound), it prints a line.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public string sortingLayerName = "Default";
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("sound: " + clip?.name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip?.name);
    }

    public class Collider2D : Component
    {
        public Vector2 offset;
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are dropped here, unlike Unity, where yielding this from a coroutine waits
        /// that many seconds.
        /// </summary>
        public WaitForSeconds(float seconds){ }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header){ }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text;
    }
}
