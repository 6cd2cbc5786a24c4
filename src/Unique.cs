using System.Collections.Generic;

/// <summary>
/// Hands out ints that were never handed out before; the given ones are kept in PlayerData under
/// "UniqueInts", so names built from them stay unique across sessions.
/// </summary>
public class Unique
{
    private static Unique _refrence = new Unique();

    public static Unique Instance
    {
        get { return _refrence; }
    }

    /// <summary>
    /// min and max are both included. Loops forever once every number in the range is taken.
    /// </summary>
    public int CreateInt(int min, int max)
    {
        string saved = PlayerData.GetString("UniqueInts", string.Empty);
        List<string> given = new List<string>(saved.Split(','));
        int n;
        do
        {
            n = UnityEngine.Random.Range(min, max + 1);
        } while (given.Contains(n.ToString()));
        PlayerData.SetString("UniqueInts", saved.Length == 0 ? n.ToString() : saved + "," + n);
        return n;
    }
}
