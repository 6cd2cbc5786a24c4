// Stand-in for the Tapsell ad SDK's TapsellError: what onError receives when a request fails.
public class TapsellError
{
}
