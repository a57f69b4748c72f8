using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Loads prefabs from Resources: a machine's own prefab before the shared one.
    /// </summary>
    public class ResourceManager
    {
        public static readonly ResourceManager sharedManager = new ResourceManager();

        public GameObject LoadPrefab(string prefabName, string resourceRequestTag)
        {
            GameObject prefab = Resources.Load<GameObject>(resourceRequestTag + "/" + prefabName);
            return prefab != null ? prefab : Resources.Load<GameObject>(prefabName);
        }
    }
}
