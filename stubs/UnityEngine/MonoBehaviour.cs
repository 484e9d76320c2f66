// Stand-in for Unity: MonoBehaviour with coroutines, Coroutine and WaitForSeconds.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the first step at once, the others from the coroutine phase of later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = _routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>
        /// A coroutine that stops itself finishes its current step.
        /// </summary>
        public void StopCoroutine(Coroutine _coroutine)
        {
            if (_coroutine != null) _coroutine.stopped = true;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal bool stopped;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    stopped = true;
                    return;
                }
            }
            catch (Exception exception)
            {
                Debug.Log(exception);
                stopped = true;
                return;
            }

            // null waits for the next frame; WaitForSeconds for the first frame at or past its time.
            resumeFrame = Time.frameCount + 1;
            if (routine.Current is WaitForSeconds wait)
            {
                resumeFrame = Time.frameCount + Math.Max(1, (int)Math.Ceiling(wait.seconds / Time.deltaTime - 0.001));
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float _seconds)
        {
            seconds = _seconds;
        }
    }
}
