// Stand-in for Unity's components that hold and report their state (Animation, ParticleSystem,
// AudioSource, renderers), and blank named placeholders for art and sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
    public class Material : Object { public Color color = Color.white; }

    // Plays a named clip; every clip lasts ClipLength seconds.
    public class Animation : Behaviour
    {
        /// <summary>
        /// Every clip counts as playing for one second of game time, whatever its name, and Play
        /// always returns true. Unity uses each clip's own length, and Play returns false for a
        /// clip the component does not have.
        /// </summary>
        const float ClipLength = 1f;
        public string lastClip;
        double playingUntil = -1;
        public bool isPlaying => Time.timeAsDouble < playingUntil;
        public bool Play() => Play("default");
        public bool Play(string animation)
        {
            lastClip = animation;
            playingUntil = Time.timeAsDouble + ClipLength;
            return true;
        }
        public void Stop() => playingUntil = -1;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// This is a writable field here, while Unity's isPlaying is read-only.
        /// </summary>
        public bool isPlaying;
        public List<Sprite> sheetSprites = new List<Sprite>();
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public TextureSheetAnimationModule textureSheetAnimation => new TextureSheetAnimationModule { system = this };

        public struct TextureSheetAnimationModule
        {
            internal ParticleSystem system;
            public void AddSprite(Sprite sprite) => system.sheetSprites.Add(sprite);
            public void RemoveSprite(int index) => system.sheetSprites.RemoveAt(index);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        // A disabled source does not play, as in Unity.
        public void Play() { if (enabled) isPlaying = true; }
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class Renderer : Component
    {
        Material own;
        public Material material { get => own ?? (own = new Material()); set => own = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 0.5f;
        public bool emitting = true;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public int positionCount { get => positions.Length; set => System.Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ScrollRect : Behaviour
    {
        public bool inertia = true;
        public Vector2 velocity;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}

// Only needs to exist: Premium.cs names the namespace and uses nothing in it.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
