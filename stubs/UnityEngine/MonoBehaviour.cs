// Stand-in for the Unity engine's MonoBehaviour: the base of the scripts (messages by name, Invoke and its cancel,
// coroutines, print).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool deferred;
        internal bool started;
        internal bool enableSent;

        // Calls the method of that name (no parameters) after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            Host.AddInvoke(this, methodName, time);
        }

        // Drops the pending Invokes of that method on this script.
        public void CancelInvoke(string methodName)
        {
            Host.CancelInvoke(this, methodName);
        }

        // An Invoke of that method on this script is pending (one being called no longer is).
        public bool IsInvoking(string methodName)
        {
            return Host.IsInvoking(this, methodName);
        }

        // Runs the routine up to its first yield now; the host resumes it each frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Host.AddCoroutine(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Lifecycle.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
