// Stand-in for Android's Java bridge (AndroidJavaClass): the static side of a Java class, found among the stand-ins that
// AndroidJavaObject knows.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, FindClass(className))
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)Field(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }
    }
}
