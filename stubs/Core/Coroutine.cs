// Stand-in for Unity's coroutine yields (null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate) and AsyncOperation.
using System.Collections;

namespace UnityEngine
{
    public sealed class WaitForEndOfFrame { }

    public sealed class WaitForFixedUpdate { }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal int sceneIndex;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int waitFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            // A yielded Coroutine or AsyncOperation is never ready here, so the routine stops for
            // good, whereas Unity resumes it once that wait completes.
            return wait == null || (wait is WaitForSeconds && Time.time >= resumeAt);
        }

        internal void Step()
        {
            bool moved = false;
            try { moved = routine.MoveNext(); }
            catch (System.Exception ex) { Debug.LogException(ex); }
            if (!moved)
            {
                done = true;
                return;
            }
            wait = routine.Current;
            waitFrame = Time.frameCount;
            if (wait is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }
    }
}
