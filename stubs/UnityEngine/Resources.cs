// Stand-in for the Unity engine's Resources: there are no asset files; the host may register objects by path.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        // Null when nothing is registered at that path, as Unity returns for a missing asset.
        public static Object Load(string path)
        {
            Object asset;
            return Assets.TryGetValue(path, out asset) ? asset : null;
        }
    }
}
