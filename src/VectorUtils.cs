/*
 * Maps 3D positions to 2D ground-plane vectors using x and z, so Distance2D ignores height;
 * VECTOR3 maps back with y set to 0.
 */
using UnityEngine;

public static class VectorUtils
{
    public static float Distance2D(Vector3 v1, Vector3 v2)
    {
        return Vector2.Distance(VECTOR2(v1), VECTOR2(v2));
    }

    public static Vector2 VECTOR2(Vector3 v1)
    {
        return new Vector2(v1.x, v1.z);
    }

    public static Vector3 VECTOR3(Vector2 v)
    {
        return new Vector3(v.x, 0, v.y);
    }

    public static Vector2 XZ(this Vector3 v3)
    {
        return new Vector2(v3.x, v3.z);
    }

    public static Vector2 RoundToInt(this Vector2 v2)
    {
        // v2 is a struct copy, so the caller's vector is unchanged.
        v2.x = Mathf.RoundToInt(v2.x);
        v2.y = Mathf.RoundToInt(v2.y);
        return v2;
    }
}
