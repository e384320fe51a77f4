// Stand-in for the Unity engine: the built-in components and assets the scripts use. Nothing is
// drawn, heard or simulated; each keeps the state the game's code sets, so it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material _material;

        public bool enabled = true;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Material : Object
    {
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Shader shader;
        public Color color = new Color(1, 1, 1, 1);

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 offset;
            return offsets.TryGetValue(propertyName, out offset) ? offset : new Vector2(0, 0);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        /// <summary>
        /// The last clip handed to PlayOneShot (stand-in only).
        /// </summary>
        public AudioClip lastOneShot;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }
    }

    /// <summary>
    /// Every clip plays for one second of game time.
    /// </summary>
    public class Animation : Component
    {
        string playing;
        float startTime;

        public bool Play(string animation)
        {
            playing = animation;
            startTime = Time.time;
            return true;
        }

        public bool IsPlaying(string name)
        {
            return playing == name && Time.time < startTime + 1;
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// An axis-aligned box at the transform's position plus center; rotation is not applied.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }

    public class ParticleSystem : Component
    {
    }

    public class Camera : Component
    {
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        }
    }
}
