using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// One symbol on a reel, showing the item it holds.
    /// </summary>
    public class Symbol : MonoBehaviour
    {
        public string itemIdentifier;
    }
}
