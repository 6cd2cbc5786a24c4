/*
 * The two markets, Irancell (the default 0) and HamrahAval.
 */
namespace VelmeRel
{
    public enum Markets
    {
        Irancell,
        HamrahAval
    }
}
