// Stand-in for UnityEngine.Object, part of a plain stand-in for the Unity engine: cloning and
// destroying scene objects.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool isDestroyed
        {
            get { return false; }
        }

        /// <summary>
        /// As in the engine, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            return ReferenceEquals(alive(x), alive(y));
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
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
        /// Clones a GameObject with its children and components, as a new scene object named
        /// "name(Clone)"; Awake runs on the clone's components.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject copy = ((GameObject)original).clone(null);
            foreach (GameObject part in copy.hierarchy())
            {
                foreach (Component component in part.components)
                {
                    EngineLoop.send(component, "Awake");
                }
            }
            return copy;
        }

        /// <summary>
        /// Destroys a GameObject and its children at once: OnDestroy runs and they leave the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            foreach (GameObject part in ((GameObject)obj).hierarchy())
            {
                if (part.destroyed)
                {
                    continue;
                }
                part.destroyed = true;
                EngineLoop.scene.Remove(part);
                foreach (Component component in part.components)
                {
                    EngineLoop.send(component, "OnDestroy");
                }
            }
        }

        public static void Destroy(Object obj, float t)
        {
            EngineLoop.destroyLater(obj, t);
        }

        private static Object alive(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.isDestroyed ? null : obj;
        }
    }
}
