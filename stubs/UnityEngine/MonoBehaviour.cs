// Stand-in for the Unity engine's MonoBehaviour: the scripts' lifecycle, Invoke and coroutines.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts. The engine calls Awake, OnEnable, Start, Update, OnDisable
    /// and OnApplicationPause by name, private ones too.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledCalled;
        internal bool started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (!enabledCalled && enabled && gameObject.activeInHierarchy)
            {
                enabledCalled = true;
                Engine.Call(this, "OnEnable");
            }
        }

        internal void Sleep()
        {
            if (enabledCalled)
            {
                enabledCalled = false;
                Engine.Call(this, "OnDisable");
            }
        }

        /// <summary>
        /// Calls the named method of this script after the given seconds of frames.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, () => Engine.Call(this, methodName));
        }

        /// <summary>
        /// Runs the routine up to its first yield now, then on by WaitForSeconds or frame by frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            coroutine.Step();
            return coroutine;
        }
    }
}
