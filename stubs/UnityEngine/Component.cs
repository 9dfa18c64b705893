// Stand-in for the Unity engine's Component, Transform, Behaviour and MonoBehaviour (not the
// engine). The messages Awake, OnEnable, OnDisable, Start, Update and LateUpdate are found by name,
// private or not, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// Read-only here; Unity's Component.tag can also be set, which changes the object's tag.
        /// </summary>
        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public Rigidbody2D rigidbody2D
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public sealed class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class Behaviour : Component
    {
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        private bool isEnabled = true;

        internal bool isAwake;
        internal bool hasStarted;

        /// <summary>
        /// On an awake behaviour of an active object, false runs OnDisable and true runs OnEnable.
        /// </summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;

                isEnabled = value;
                if (!isAwake || !gameObject.activeSelf)
                    return;

                CallMessage(value ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// True while the engine runs this behaviour's frame messages.
        /// </summary>
        internal bool IsRunning
        {
            get { return !destroyed && isAwake && isEnabled && gameObject.activeSelf; }
        }

        internal void OnObjectActivated()
        {
            if (!isAwake)
            {
                isAwake = true;
                CallMessage("Awake");
            }

            if (isEnabled && gameObject.activeSelf)
                CallMessage("OnEnable");
        }

        internal void OnObjectDeactivated()
        {
            if (isAwake && isEnabled)
                CallMessage("OnDisable");
        }

        internal void CallMessage(string methodName, params object[] arguments)
        {
            Type type = GetType();
            string key = type.FullName + "." + methodName;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[key] = method;
            }

            // An exception thrown by a message passes out unwrapped and stops the caller here,
            // unlike Unity, which logs it and goes on with the other scripts.
            if (method != null && method.GetParameters().Length == arguments.Length)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; the engine's frames resume it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeSelf)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return;
            }

            // Returns nothing here, while Unity's StartCoroutine returns a Coroutine handle.
            var running = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(running);
            Engine.Step(running);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutines(running => ReferenceEquals(running.owner, this) && running.body == routine);
        }
    }
}
