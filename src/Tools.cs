using System.Collections.Generic;

public class Tools
{
    private static Tools _refrence = new Tools();

    public static Tools Instance
    {
        get { return _refrence; }
    }

    /// <summary>
    /// Days, hours and minutes (and seconds when withSeconds), zero parts left out, in display order
    /// like the scripts' pre-shaped text: 90061 seconds read "1 day and 1 hour and 1 minute".
    /// </summary>
    public string TimeToStringFarsi(long seconds, bool withSeconds)
    {
        long[] amounts = { seconds / 86400, seconds % 86400 / 3600, seconds % 3600 / 60, seconds % 60 };
        string[] units = { "ﺯﻭﺭ", "ﺖﻋﺎﺳ", "ﻪﻘﯿﻗﺩ", "ﻪﯿﻧﺎﺛ" };
        int last = withSeconds ? 3 : 2;
        List<string> parts = new List<string>();
        for (int i = 0; i <= last; i++)
        {
            if (amounts[i] > 0)
                parts.Insert(0, units[i] + " " + amounts[i]);
        }
        if (parts.Count == 0)
            parts.Add(units[last] + " 0");
        return string.Join(" ﻭ ", parts);
    }
}
