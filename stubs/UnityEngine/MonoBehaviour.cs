// Stands in for Unity's MonoBehaviour: coroutines and Invoke by method name, run by the Engine's
// player loop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var routine = (IEnumerator)Engine.Call(this, Engine.Method(this, methodName), value);
            if (routine == null)
            {
                return null;
            }
            var coroutine = new Coroutine(this, methodName, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => c.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, due = Engine.time + time });
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => i.owner == this && i.name == methodName);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string name;
        readonly IEnumerator routine;
        internal int frame;
        internal double due;
        internal bool endOfFrame;

        internal Coroutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            this.owner = owner;
            this.name = name;
            this.routine = routine;
        }

        /// <summary>
        /// Runs the routine to its next yield and notes when it resumes.
        /// </summary>
        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (System.Exception e)
            {
                Engine.LogException(e);
                more = false;
            }
            if (!more)
            {
                Engine.coroutines.Remove(this);
                return;
            }
            frame = Engine.frame;
            // Any yielded value other than WaitForSeconds and WaitForEndOfFrame, a Coroutine or
            // nested IEnumerator included, resumes next frame here; Unity waits for a yielded
            // coroutine to finish.
            endOfFrame = routine.Current is WaitForEndOfFrame;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            due = wait == null ? 0 : Engine.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
