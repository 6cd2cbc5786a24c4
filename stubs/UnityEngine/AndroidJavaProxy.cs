// Stand-in for Android's Java bridge (AndroidJavaProxy): a C# object implementing a Java interface; the Java side calls its
// methods by name, private ones included.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        // What Java calling one of the interface's methods does; fails like Unity when the proxy lacks it.
        internal object Invoke(string methodName, object[] args)
        {
            MethodInfo method = GetType()
                .GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new Exception("No such proxy method: " + GetType() + "." + methodName);
            }
            try
            {
                return method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
