// Stand-in for UnityEngine.RectTransformUtility (Unity engine): screen-space overlay maths on the plain positions of the stand-in transforms (no rotation).
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // For an overlay canvas a screen point is a world point; the camera is not used.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }

        // The rects of child and its descendants, in root's space.
        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            bool any = false;
            Bounds b = new Bounds(Vector3.zero, Vector3.zero);
            Add(root.position, child, ref b, ref any);
            if (!any)
                b = new Bounds(child.position - root.position, Vector3.zero);
            return b;
        }

        static void Add(Vector3 origin, Transform t, ref Bounds b, ref bool any)
        {
            RectTransform rt = t as RectTransform;
            if (rt != null)
            {
                Vector3 p = rt.position - origin;
                Rect r = rt.rect;
                Vector3 lo = p + new Vector3(r.xMin, r.yMin, 0), hi = p + new Vector3(r.xMax, r.yMax, 0);
                if (!any)
                    b = new Bounds((lo + hi) * 0.5f, hi - lo);
                else
                {
                    b.Encapsulate(lo);
                    b.Encapsulate(hi);
                }
                any = true;
            }
            for (int i = 0; i < t.childCount; i++)
                Add(origin, t.GetChild(i), ref b, ref any);
        }
    }
}
