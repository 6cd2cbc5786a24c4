using System;
using System.Globalization;
using UnityEngine;

public static class MathHelper
{
    /// <summary>
    /// Groups thousands with commas: 1234567 gives "1,234,567".
    /// </summary>
    public static string GetStringWithComma(int value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The eased value of t, which is clamped to 0..1 first, so 1 and above give exactly 1.
    /// </summary>
    public static float GetEaseFlow(float t, NemoEaseMode mode)
    {
        t = Math.Max(0f, Math.Min(1f, t));
        switch (mode)
        {
            case NemoEaseMode.CubicInOut:
                if (t < 0.5f)
                    return 4f * t * t * t;
                float f = -2f * t + 2f;
                return 1f - f * f * f / 2f;
            default:
                return t;
        }
    }

    /// <summary>
    /// Angle of point around pivot in degrees, 0 up to 360, in the y-z plane (the plane the flat
    /// tyre wrench turns in, around x): 0 along +y, 90 along +z, the way a positive turn around x goes.
    /// </summary>
    public static float GetDegrees(Vector3 point, Vector3 pivot)
    {
        double deg = Math.Atan2(point.z - pivot.z, point.y - pivot.y) * 180.0 / Math.PI;
        if (deg < 0)
            deg += 360.0;
        return (float)deg;
    }
}
