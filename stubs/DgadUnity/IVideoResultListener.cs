// Stand-in for the Dgad video-ad SDK's result listener: the game's listener gets how each shown video ended.
namespace DgadUnity
{
    public interface IVideoResultListener
    {
        void onVideoResult(Dgad.VideoResult result);
    }
}
