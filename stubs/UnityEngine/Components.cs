// Stand-in for the Unity engine: the built-in components that src/ uses. Nothing is drawn or
// heard; each keeps the state that the scripts set, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        // Boxes whose edges only touch don't overlap.
        internal bool Overlaps(BoxCollider2D other)
        {
            // Position and size are used as they stand, with no rotation or scale, unlike Unity,
            // where the box follows the transform's scale.
            Vector3 d = (transform.position + offset) - (other.transform.position + other.offset);
            return Mathf.Abs(d.x) < (size.x + other.size.x) / 2 && Mathf.Abs(d.y) < (size.y + other.size.y) / 2;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = Color.white;
    }

    public class TrailRenderer : Component
    {
        /// <summary>
        /// This does nothing here; Unity's Clear removes every point the trail holds.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    // A device: PlayOneShot sounds nothing, it is only listed in oneShots.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public bool isPlaying;
        [System.NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying becomes true even with no clip and stays true until Stop. In Unity it is
        /// read-only and turns false when a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShots.Add(clip);
        }
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }

    // Orthographic, on a screen of Engine.ScreenWidth x Engine.ScreenHeight pixels.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        private float halfWidth { get { return orthographicSize * Engine.ScreenWidth / Engine.ScreenHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Engine.ScreenWidth - 0.5f) * 2 * halfWidth,
                c.y + (p.y / Engine.ScreenHeight - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }
}
