using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Set on the line-win prefab: seconds before the amount shows.
    /// </summary>
    public class LineWinGainAnimationData : MonoBehaviour
    {
        public float DelayBeforeDisplayingLineWin;
    }
}
