// Stand-in for the Unity engine's Coroutine.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A running routine; each step goes on after its WaitForSeconds, or at the next frame.
    /// </summary>
    public sealed class Coroutine
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                Engine.Schedule(owner, wait == null ? 0f : wait.seconds, Step);
            }
        }
    }
}
