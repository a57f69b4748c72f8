// Stand-in for UnityEngine.Coroutine, part of a plain stand-in for the Unity engine: a running
// coroutine, resumed by the engine loop once what it last yielded is ready.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }
}
