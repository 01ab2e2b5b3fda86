// Stand-in for UnityEngine.Transform's forward, LookAt and Rotate (Unity engine): plain quaternion maths on the rotation value.
using System;

namespace UnityEngine
{
    public partial class Transform
    {
        /// <summary>
        /// forward turns the stub's rotation, which is only the local rotation, so a parent's turn
        /// is left out, whereas Unity's forward is in world space.
        /// </summary>
        public Vector3 forward { get { return Apply(rotation, Vector3.forward); } }

        // Turns forward toward the point, keeping world up as up.
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 f = (worldPosition - position).normalized;
            if (f.sqrMagnitude == 0f)
                return;
            Vector3 r = Cross(Vector3.up, f).normalized;
            if (r.sqrMagnitude == 0f)
                r = Vector3.right;
            rotation = FromBasis(r, Cross(f, r), f);
        }

        // Euler angles in degrees, applied z, then x, then y, as Unity does.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Mul(Axis(eulers.y, Vector3.up), Mul(Axis(eulers.x, Vector3.right), Axis(eulers.z, Vector3.forward)));
            rotation = relativeTo == Space.World ? Mul(q, rotation) : Mul(rotation, q);
        }

        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        static Quaternion Axis(float degrees, Vector3 axis)
        {
            double h = degrees * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }

        static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Vector3 Apply(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Cross(u, v);
            return v + q.w * t + Cross(u, t);
        }

        // The rotation whose columns are the right, up and forward axes.
        static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            float trace = r.x + u.y + f.z;
            if (trace > 0f)
            {
                float s = (float)Math.Sqrt(trace + 1f) * 2f;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
                return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
                return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float s2 = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
            return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
        }
    }
}
