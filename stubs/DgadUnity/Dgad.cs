// Stand-in for the Dgad video-ad SDK (DgadUnity.Dgad): initVideo makes a video ready at once; showing it reports to the listener.
using UnityEngine;

namespace DgadUnity
{
    public static class Dgad
    {
        public enum VideoResult
        {
            Done, Failed, Cancelled
        }

        // Set by a test: what the next shown video reports (Failed or Cancelled); used once.
        public static VideoResult NextShowResult = VideoResult.Done;

        private static IVideoResultListener _listener;
        private static bool _ready;
        private static bool _test;

        public static void setOnVideoResultListener(IVideoResultListener listener)
        {
            _listener = listener;
        }

        public static void initVideo()
        {
            _ready = true;
        }

        public static void setTest(bool test)
        {
            _test = test;
        }

        public static bool isReadyVideoToShow()
        {
            return _ready;
        }

        // A video is shown once; with none ready the show fails.
        public static void showVideo()
        {
            VideoResult result = VideoResult.Failed;
            if (_ready)
            {
                _ready = false;
                result = NextShowResult;
                NextShowResult = VideoResult.Done;
                Debug.Log("Dgad: " + (_test ? "test " : "") + "video shown, " + result);
            }
            if (_listener != null)
            {
                _listener.onVideoResult(result);
            }
        }
    }
}
