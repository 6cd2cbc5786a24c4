// Stand-in for the Unity engine's MultilineAttribute: a string field edited over several lines in the inspector.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class MultilineAttribute : Attribute
    {
    }
}
