// Stand-in for the Unity engine's built-in components (not the engine): Camera, SpriteRenderer,
// Animation, AudioSource, Rigidbody2D and the 2D colliders. Nothing is rendered, played or
// simulated: the host moves the bodies and delivers the contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera: what it sees follows its position, orthographicSize and the Screen.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// The enabled camera tagged "MainCamera" on an active object.
        /// </summary>
        public static Camera main
        {
            get
            {
                return Engine.Components(typeof(Camera)).Cast<Camera>()
                    .FirstOrDefault(camera => camera.IsRunning && camera.tag == "MainCamera");
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float aspect = Screen.width * rect.width / (Screen.height * rect.height);
            return new Vector3((position.x - eye.x) / (2f * orthographicSize * aspect) + 0.5f,
                               (position.y - eye.y) / (2f * orthographicSize) + 0.5f,
                               position.z - eye.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3((rect.x + viewport.x * rect.width) * Screen.width,
                               (rect.y + viewport.y * rect.height) * Screen.height,
                               viewport.z);
        }
    }

    public sealed class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class AnimationClip : Object
    {
    }

    public sealed class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }

        /// <summary>
        /// Nothing is animated here: playing and stopping change nothing that the scripts read.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>
        /// The sources that sounded, in order, until the host clears the list.
        /// </summary>
        internal static readonly List<AudioSource> played = new List<AudioSource>();

        public AudioClip clip { get; set; }

        public float pitch { get; set; } = 1f;

        public bool mute { get; set; }

        /// <summary>
        /// A muted source stays silent.
        /// </summary>
        public void Play()
        {
            if (!mute)
                played.Add(this);
        }
    }

    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }

        public float angularVelocity { get; set; }
    }

    public class Collider2D : Behaviour
    {
    }

    public sealed class EdgeCollider2D : Collider2D
    {
    }

    public sealed class Collision2D
    {
        internal Collision2D(Vector2 relativeVelocity)
        {
            this.relativeVelocity = relativeVelocity;
        }

        public Vector2 relativeVelocity { get; private set; }
    }
}
