/*
 * Routes each Dgad video result to DgAdHelper.Instance: Done goes to Done, Cancelled goes to
 * CancelledByUser, and anything else goes to Failed.
 */
using DgadUnity;

/// <summary>
/// Hands how each Dgad video ended to DgAdHelper.
/// </summary>
public class OnVideoResultListener : IVideoResultListener
{
    public void onVideoResult(Dgad.VideoResult result)
    {
        switch (result)
        {
            case Dgad.VideoResult.Done:
                DgAdHelper.Instance.Done();
                break;
            case Dgad.VideoResult.Cancelled:
                DgAdHelper.Instance.CancelledByUser();
                break;
            // Any result besides Done and Cancelled counts as a failure.
            default:
                DgAdHelper.Instance.Failed();
                break;
        }
    }
}
