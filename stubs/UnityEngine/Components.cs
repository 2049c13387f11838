// Stand-in for Unity's built-in components and assets: camera, sprites, texture, animator, audio and
// 2D/3D physics bodies. Art is missing: clips and sprites are named blank placeholders.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// FixedUpdate-style force in this stub changes velocity at once, as if the mass were 1.
    /// Unity's Rigidbody2D.AddForce applies the force, divided by the mass, during the next physics
    /// step.
    /// </summary>
    public class Camera : Behaviour { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class SpriteRenderer : Component
    {
        Material ownMaterial;

        public Sprite sprite { get; set; }
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // Nothing is rendered here, so the screen read back is blank.
        public void ReadPixels(Rect source, int destX, int destY) { System.Array.Clear(pixels); }

        /// <summary>
        /// Apply does nothing here; Unity uploads the pixels to the graphics card.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
            return stream.ToArray();
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        /// <summary>Stand-in only: the placeholder clip every state plays.</summary>
        public AnimationClip clip;

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new[] { new AnimatorClipInfo { clip = clip } }; }
        /// <summary>
        /// The state info returned here carries no data at all. Unity's reports the playing state,
        /// such as its normalized time.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
    }

    /// <summary>Plays nothing: each sound heard is a line in the log (the speaker).</summary>
    public class AudioSource : Behaviour
    {
        bool muted;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public bool mute
        {
            get { return muted; }
            set
            {
                if (muted == value) return;
                muted = value;
                if (isPlaying) Speaker(value ? "muted" : "heard", clip);
            }
        }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Speaker(loop ? "plays in a loop" : "plays", clip);
        }

        public void Stop()
        {
            if (isPlaying) Speaker("stops", clip);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) Speaker("plays once", oneShot);
        }

        void Speaker(string what, AudioClip sound)
        {
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "[speaker] {0} {1} at volume {2:0.00}{3}", sound.name, what, volume, muted ? " (muted)" : ""));
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool simulated { get; set; } = true;

        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }

        // Pushes away from the point, falling off linearly to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance >= explosionRadius || distance == 0) return;
            velocity += away * (explosionForce * (1 - distance / explosionRadius) / distance * Time.fixedDeltaTime);
        }
    }
}
