// Stand-in for the Unity engine's GameObject (not the engine): a named, tagged holder of components
// that runs their life cycle when it is activated and deactivated. Objects have no parent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            activeSelf = true;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public string tag { get; set; }

        public bool activeSelf { get; private set; }

        public Transform transform { get; private set; }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        /// <summary>
        /// Activating runs Awake (once) then OnEnable on each behaviour; deactivating runs OnDisable
        /// and stops the coroutines of the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;

            activeSelf = value;
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToArray())
            {
                if (value)
                    behaviour.OnObjectActivated();
                else
                    behaviour.OnObjectDeactivated();
            }

            if (!value)
                Engine.StopCoroutines(routine => ReferenceEquals(routine.owner.gameObject, this));
        }

        /// <summary>
        /// On an active object the new behaviour's Awake and OnEnable run at once; on an inactive one
        /// they wait until it is activated.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);

            var behaviour = component as Behaviour;
            if (behaviour != null && activeSelf)
                behaviour.OnObjectActivated();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name, private or not, on each behaviour of an active object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeSelf)
                return;

            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.CallMessage(methodName, value);
        }
    }
}
