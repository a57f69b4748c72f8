// Stand-in for UnityEngine.MonoBehaviour, part of a plain stand-in for the Unity engine: the engine
// loop calls its Awake, Start, Update and OnDestroy and runs its coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.startCoroutine(this, routine);
        }
    }
}
