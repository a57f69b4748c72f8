// Stand-in for the PDUnity particle component of the SeventyOneSquared particle library: it draws
// nothing and only records whether its effect was stopped.
using UnityEngine;

namespace SeventyOneSquared
{
    public class PDUnity : MonoBehaviour
    {
        public bool isPlaying = true;

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
