// Stand-in for the Tapsell ad SDK's TapsellResult: the ad that a request made ready.
public class TapsellResult
{
    public string adId;
}
