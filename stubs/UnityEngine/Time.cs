// Stand-in for the Unity engine's Time: game time advancing by Host.FrameTime * timeScale each frame.
namespace UnityEngine
{
    public static class Time
    {
        // Seconds of game time at the start of this frame.
        public static float time
        {
            get { return (float)Host.timeAccumulated; }
        }

        public static float deltaTime
        {
            get { return Host.FrameTime * timeScale; }
        }

        public static float timeScale { get; set; } = 1f;
    }
}
