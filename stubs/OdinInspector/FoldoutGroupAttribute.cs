// Stand-in for Odin Inspector's FoldoutGroup attribute: puts an inspector field in the foldout of that name.
using System;

namespace Sirenix.OdinInspector
{
    public class FoldoutGroupAttribute : Attribute
    {
        public string GroupName;

        public FoldoutGroupAttribute(string groupName)
        {
            GroupName = groupName;
        }
    }
}
