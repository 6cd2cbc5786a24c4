using System;

/// <summary>
/// Gifts of the studio's cross-promotion, fetched from the user server by code: a category (-1
/// coins, -2 no ads, 11 and up an item) and an amount or item.
/// </summary>
public class FetchGifts
{
    public static event Action<int, int> OnCollected;

    public static void Fetch(string code)
    {
        int[] gift = UserServer.Server.CollectGift(code);
        if (gift != null && OnCollected != null)
            OnCollected(gift[0], gift[1]);
    }
}
