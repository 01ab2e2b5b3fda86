using UnityEngine;

public static class MathUtils
{
    /// <summary>
    /// The smallest power of two not below n; 1 for n &lt;= 1.
    /// </summary>
    public static int MakePowerOfTow(int n)
    {
        int p = 1;
        while (p < n)
            p <<= 1;
        return p;
    }

    /// <summary>
    /// True when a and b are no farther apart than eps.
    /// </summary>
    public static bool IsNearBy(Vector3 a, Vector3 b, float eps)
    {
        return (a - b).sqrMagnitude <= eps * eps;
    }
}
