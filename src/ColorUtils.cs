/*
 * Converts between hex strings and Unity colors: parsing reads RRGGBB with an optional AA, while
 * formatting writes only RRGGBB, so alpha does not round-trip.
 */
using UnityEngine;

public static class ColorUtils
{

	public static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		byte a = 255;	//默认是不透明的
		if (hex.Length >= 8)
		{
			a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
		}
		return new Color32(r, g, b, a);
	}

	public static string ColorToHex(Color c)
	{
		// Each channel is scaled to 0–255 and truncated. Example: r = 0.5 gives 127, written as
		// "7f".
		return string.Format("{0:x2}{1:x2}{2:x2}", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255));
	}
}
