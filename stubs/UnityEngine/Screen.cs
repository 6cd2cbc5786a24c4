// Stand-in for the Unity engine's Screen: a portrait phone screen and its sleep setting.
namespace UnityEngine
{
    public static class Screen
    {
        // Unity's default, SleepTimeout.SystemSetting.
        public static int sleepTimeout { get; set; } = -2;

        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }
}
