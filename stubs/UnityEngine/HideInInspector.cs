// Stand-in for the Unity engine's HideInInspector attribute: a public field the inspector doesn't show.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class HideInInspector : Attribute
    {
    }
}
