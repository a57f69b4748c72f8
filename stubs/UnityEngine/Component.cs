// Stand-in for UnityEngine.Component, part of a plain stand-in for the Unity engine.
namespace UnityEngine
{
    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        internal override bool isDestroyed
        {
            get { return gameObject.isDestroyed; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// A copy of this component's field values, pointed at the given object.
        /// </summary>
        internal Component cloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }
    }
}
