// Stand-in for UnityEngine.GameObject, part of a plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.scene.Add(this);
        }

        public Transform transform { get; private set; }

        internal override bool isDestroyed
        {
            get { return destroyed; }
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Adds a component; its Awake runs at once, its Start before the next Update.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            EngineLoop.send(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The first component of that type; an interface type finds the component that
        /// implements it.
        /// </summary>
        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// The active scene object of that name, null when none.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineLoop.scene.FirstOrDefault(sceneObject => sceneObject.activeSelf && sceneObject.name == name);
        }

        internal IEnumerable<GameObject> hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject part in child.gameObject.hierarchy())
                {
                    yield return part;
                }
            }
        }

        internal GameObject clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.activeSelf = activeSelf;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    copy.components.Add(component.cloneFor(copy));
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.clone(copy.transform);
            }
            return copy;
        }
    }
}
