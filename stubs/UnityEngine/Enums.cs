// Stand-in for UnityEngine.TextAnchor and Space (Unity engine): plain values.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }
}
