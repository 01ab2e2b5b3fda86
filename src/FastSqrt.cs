using System;

public static class FastSqrt
{
    /// <summary>
    /// Square root of a non-negative int, e.g. a squared pixel distance.
    /// </summary>
    public static float Sqrt(int n)
    {
        return (float)Math.Sqrt(n);
    }
}
