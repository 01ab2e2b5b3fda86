/*
 * Picks where to place a box of size wid by hgt next to an anchor rectangle. It tries up to eight
 * candidate spots in the order the caller gives, first looking for one fully inside bounds and
 * then for one that can slide vertically to fit.
 */
using UnityEngine;
using easing;

public class StageTool
{
    public StageTool()
    {
    }

    public static string RECT_MENU = "54673210";

    public static string TIPS_MENU = "32705461";

    /// <summary>
    /// An order string lists the table indexes to try; this one starts with index 7, which puts the
    /// box right of the anchor, level with its top.
    /// </summary>
    public static string MENU = "76543210";

    public static Vector2 showFloatPosition(Rect bounds, int ox, int oy, int ow, int oh, int wid, int hgt, string order)
    {
        // Each row holds a candidate x and y plus a pin side; in the fallback pass, 1 sets y to
        // bounds.y and -1 puts the box's bottom at bounds.yMax.
        int[][] showDirTables =
        {
            new[] { ox - wid, oy - hgt, 1 },
            new[] { ox + ow, oy - hgt, 1 },
            new[] { ox - wid, oy + oh, -1 },
            new[] { ox + ow, oy + oh, -1 },
            new[] { ox,       oy - hgt, 1 },
            new[] { ox,       oy + oh, -1 },
            new[] { ox - wid, oy, 1 },
            new[] { ox + ow, oy, -1 }
		};

        int i = 0;
        int dirIndex = 0;
        int[] pos;
        Rect targetRect = new Rect(0, 0, wid, hgt);
		
		char[] chars = order.ToCharArray();
        for (i = 0; i < 8; i++)
        {
            // order must have at least eight characters, and each must be a digit from 0 to 7.
            dirIndex = chars[i] - '0';
            pos = showDirTables[dirIndex];
            targetRect.x = pos[0];
            targetRect.y = pos[1];
            if (isContainsRect(bounds, targetRect))
            {
                return new Vector2(targetRect.x, targetRect.y);
            }
        }
        for (i = 0; i < 8; i++)
        {
            dirIndex = chars[i] - '0';
            pos = showDirTables[dirIndex];
            targetRect.x = pos[0];
            targetRect.y = pos[1];
            // Takes the first candidate that fits horizontally and is no taller than bounds. With
            // bounds from 0 to 100, a box 20 high and pin -1 gets y 80. If no candidate fits,
            // Vector2.zero is returned.
            if (targetRect.x >= bounds.x && targetRect.xMax <= bounds.xMax && targetRect.height <= bounds.height)
            {
                int pinSide = pos[2];
                if (pinSide > 0)
                {
                    targetRect.y = bounds.y;
                }
                else
                {
                    targetRect.y = bounds.yMax - targetRect.height;
                }
                return new Vector2(targetRect.x, targetRect.y);
            }
        }
        return Vector2.zero;
    }

    public static bool isContainsRect(Rect outer, Rect inner)
    {
        // The edges are inclusive, so an inner rectangle that touches outer's edges still counts
        // as contained.
        if (outer.x <= inner.x && outer.xMax >= inner.xMax && outer.y <= inner.y && outer.yMax >= inner.yMax)
        {
            return true;
        }
        return false;
    }
}
