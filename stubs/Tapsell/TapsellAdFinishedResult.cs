// Stand-in for the Tapsell ad SDK's TapsellAdFinishedResult: how a shown ad ended.
public class TapsellAdFinishedResult
{
    public bool completed;
    public bool rewarded;
}
