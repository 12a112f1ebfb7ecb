// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions (engine not available here): run on the simulated frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine, null);

        /// Starts the method of that name (private too) as a coroutine, so StopCoroutine(name) can stop it.
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            object r = EngineHost.Call(this, methodName, value, true);
            return r is IEnumerator e ? EngineHost.StartRoutine(this, e, methodName) : null;
        }

        public void StopCoroutine(string methodName) => EngineHost.StopRoutines(c => c.owner == this && c.methodName == methodName);
        public void StopAllCoroutines() => EngineHost.StopRoutines(c => c.owner == this);

        /// Calls the method of that name after delay simulated seconds.
        public void Invoke(string methodName, float time) => EngineHost.ScheduleInvoke(this, methodName, time);
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
