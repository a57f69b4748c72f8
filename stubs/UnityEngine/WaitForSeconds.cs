// Stand-in for UnityEngine.WaitForSeconds, part of a plain stand-in for the Unity engine: a
// coroutine that yields it resumes after that much engine time.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
