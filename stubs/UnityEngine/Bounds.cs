// Stand-in for UnityEngine.Bounds (Unity engine): an axis-aligned box as a centre and a size.
namespace UnityEngine
{
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public void Encapsulate(Vector3 point)
        {
            Vector3 a = min, b = max;
            Vector3 lo = new Vector3(System.Math.Min(a.x, point.x), System.Math.Min(a.y, point.y), System.Math.Min(a.z, point.z));
            Vector3 hi = new Vector3(System.Math.Max(b.x, point.x), System.Math.Max(b.y, point.y), System.Math.Max(b.z, point.z));
            center = (lo + hi) * 0.5f;
            size = hi - lo;
        }
    }
}
