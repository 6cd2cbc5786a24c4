// Stand-in for the Unity engine's QualitySettings: the chosen quality level.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int _level;

        public static void SetQualityLevel(int index)
        {
            _level = index;
        }

        public static int GetQualityLevel()
        {
            return _level;
        }
    }
}
