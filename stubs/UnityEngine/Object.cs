// Stand-in for the Unity engine's UnityEngine.Object (not the engine): names, liveness and the
// scene look-ups. A destroyed object compares equal to null, as in Unity.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = ReferenceEquals(a, null) || a.destroyed;
            bool bIsNull = ReferenceEquals(b, null) || b.destroyed;
            if (aIsNull || bIsNull)
                return aIsNull && bIsNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The first live component of that type on an active object, in creation order.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return Engine.Components(type).FirstOrDefault(component => component.gameObject.activeSelf);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>
        /// Destroys at once: an enabled behaviour on an active object gets OnDisable first, and the
        /// coroutines of what is destroyed stop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = obj as GameObject;
            if (gameObject != null)
            {
                foreach (Component part in gameObject.components.ToArray())
                    Destroy(part);
                Engine.objects.Remove(gameObject);
            }

            var behaviour = obj as Behaviour;
            if (behaviour != null && behaviour.gameObject.activeSelf)
                behaviour.OnObjectDeactivated();

            var component = obj as Component;
            if (component != null)
            {
                component.gameObject.components.Remove(component);
                Engine.StopCoroutines(routine => ReferenceEquals(routine.owner, component));
            }
            obj.destroyed = true;
        }
    }
}
