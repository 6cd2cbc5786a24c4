namespace Example
{
    public static partial class Builders
    {
        // The store's manager; its coin shop is the managers' CoinStore (CoinSystem.ShowStore).
        public static void Store()
        {
            Game.Add<StoreScene>("Store");
        }
    }
}
