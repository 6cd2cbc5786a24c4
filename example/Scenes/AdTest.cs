namespace Example
{
    public static partial class Builders
    {
        // The ad test page: SceneController's buttons and AdTest's labels, on the managers' InterestialAdManager.
        public static void AdTest()
        {
            SceneController controller = Game.Add<SceneController>("AdTest");
            controller.manager = InterestialAdManager.Instance;
            controller.resultText = Game.Text("Result", controller.gameObject);
            controller.availableText = Game.Text("Available", controller.gameObject);
            controller.testText = Game.Text("Test", controller.gameObject);
            AdTest test = Game.Add<AdTest>(controller.gameObject);
            test.Log = Game.Text("Log", controller.gameObject);
            test.Av = Game.Text("AdAvailable", controller.gameObject);
            test.FocousTest = Game.Text("Focus", controller.gameObject);

            // The queued-audio tester (debug build): Q, W, E, R queue parts 0-3, T plays part 4 at once.
            audioTest audio = Game.Add<audioTest>("AudioTest");
            audio.MyPart = new[]
            {
                Part(-1f, "Horn"), Part(-1f, "Hello1", "Hello2"), Part(1f, "Late"), Part(-1f, "Bye"), Part(-1f, "Crash")
            };
        }

        static AudioManager.AudioPart Part(float maxWait, params string[] clips)
        {
            return new AudioManager.AudioPart
            {
                MaxWait = maxWait, Clip = System.Array.ConvertAll(clips, c => new UnityEngine.AudioClip { name = c, length = 1f })
            };
        }
    }
}
