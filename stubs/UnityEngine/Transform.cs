// Stand-in for UnityEngine.Transform, part of a plain stand-in for the Unity engine: positions are
// kept as given, without parent space.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        internal Transform()
        {
        }

        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>
        /// Setting it makes this transform a child of the new parent.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }
    }
}
