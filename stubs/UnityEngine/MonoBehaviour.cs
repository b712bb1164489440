// Stands in for the Unity engine: MonoBehaviour (script lifecycle state, coroutines) and the yield
// instructions (Coroutine, WaitForEndOfFrame, WaitForSecondsRealtime, CustomYieldInstruction).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle bookkeeping driven by World.
        internal bool _awoken;
        internal bool _enabledCalled;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!CanStartCoroutine()) return null;
            return Coroutines.Start(this, routine);
        }

        // Looks the IEnumerator method up by name; value (possibly null) is its single argument.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.FindCoroutineMethod(GetType(), methodName);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!CanStartCoroutine()) return null;
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            if (routine == null) return null;
            return Coroutines.Start(this, routine);
        }

        bool CanStartCoroutine()
        {
            if (!OnLiveObject)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return false;
            }
            return true;
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal bool _done;
        // What the coroutine waits for (see Coroutines.Step).
        internal object _waitFor;
        internal int _waitKind;
        internal long _waitStamp;

        internal Coroutine() { }
    }

    /// <summary>
    /// Unity's CustomYieldInstruction implements IEnumerator; this one is a plain abstract class
    /// with keepWaiting only.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Waits on unscaled time, so it runs out even while Time.timeScale is 0.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float _waitUntil;

        public WaitForSecondsRealtime(float time)
        {
            _waitUntil = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting
        {
            get { return Time.realtimeSinceStartup < _waitUntil; }
        }
    }
}
