using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public partial class OtherUtils
{
    private const string RGBA_PATTERN = @"^\s*rgba\(\s*([^,\s]+)\s*,\s*([^,\s]+)\s*,\s*([^,\s]+)\s*,\s*([^,\s\)]+)\s*\)\s*$";

    /// <summary>
    /// Parses "RGBA(r, g, b, a)" with components from 0 to 1 as Color writes them, in any case;
    /// false and clear for any other text.
    /// </summary>
    public static bool ParseColor(string source, out Color color)
    {
        color = Color.clear;
        Match match = Regex.Match(source, RGBA_PATTERN, RegexOptions.IgnoreCase);
        if (!match.Success)
        {
            return false;
        }

        float[] components = new float[4];
        for (int i = 0; i < 4; i++)
        {
            if (!float.TryParse(match.Groups[i + 1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out components[i]))
            {
                return false;
            }
        }
        color = new Color(components[0], components[1], components[2], components[3]);
        return true;
    }
}
