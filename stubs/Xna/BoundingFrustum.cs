// Stand-in for the XNA Framework (Microsoft.Xna.Framework.BoundingFrustum): real frustum math; not the real library.
using System;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The convex volume that a view * projection matrix maps into clip space
    /// (-w &lt;= x, y &lt;= w, 0 &lt;= z &lt;= w), held as six planes with outward normals.
    /// </summary>
    public class BoundingFrustum
    {
        // Plane i: normal (a, b, c) and d, a point p is inside when a*p.X + b*p.Y + c*p.Z + d <= 0.
        private readonly double[][] planes;

        public BoundingFrustum(Matrix value)
        {
            double[] m = value.ToArray();
            // Column j of the matrix gives clip coordinate j as a function of (x, y, z, 1).
            Func<int, double[]> column = j => new double[] { m[j], m[4 + j], m[8 + j], m[12 + j] };
            double[] cx = column(0);
            double[] cy = column(1);
            double[] cz = column(2);
            double[] cw = column(3);
            planes = new double[][]
            {
                Combine(-1, cz, 0, cw),  // near:   -z <= 0
                Combine(1, cz, -1, cw),  // far:    z - w <= 0
                Combine(-1, cx, -1, cw), // left:   -x - w <= 0
                Combine(1, cx, -1, cw),  // right:  x - w <= 0
                Combine(1, cy, -1, cw),  // top:    y - w <= 0
                Combine(-1, cy, -1, cw), // bottom: -y - w <= 0
            };
        }

        private static double[] Combine(double f, double[] a, double g, double[] b)
        {
            double[] p = new double[4];
            for (int i = 0; i < 4; i++)
            {
                p[i] = f * a[i] + g * b[i];
            }
            double length = Math.Sqrt(p[0] * p[0] + p[1] * p[1] + p[2] * p[2]);
            if (length > 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    p[i] /= length;
                }
            }
            return p;
        }

        /// <summary>
        /// The distance along the ray (in units of its direction) to where it enters the frustum,
        /// 0 when it starts inside, or null when it does not meet the frustum.
        /// </summary>
        public float? Intersects(Ray ray)
        {
            double enter = 0;
            double exit = double.PositiveInfinity;
            foreach (double[] p in planes)
            {
                double start = p[0] * ray.Position.X + p[1] * ray.Position.Y + p[2] * ray.Position.Z + p[3];
                double rate = p[0] * ray.Direction.X + p[1] * ray.Direction.Y + p[2] * ray.Direction.Z;
                if (Math.Abs(rate) < 1e-12)
                {
                    if (start > 0)
                    {
                        return null;
                    }
                    continue;
                }
                double t = -start / rate;
                if (rate < 0)
                {
                    enter = Math.Max(enter, t);
                }
                else
                {
                    exit = Math.Min(exit, t);
                }
                if (enter > exit)
                {
                    return null;
                }
            }
            return (float)enter;
        }

        /// <summary>
        /// Plumbing for the game library's stand-in: false when the axis-aligned box min..max lies
        /// wholly outside one of the six planes, true otherwise (it meets or lies in the frustum).
        /// </summary>
        internal bool IntersectsBox(Vector3 min, Vector3 max)
        {
            foreach (double[] p in planes)
            {
                // The corner furthest inside this plane.
                double x = p[0] > 0 ? min.X : max.X;
                double y = p[1] > 0 ? min.Y : max.Y;
                double z = p[2] > 0 ? min.Z : max.Z;
                if (p[0] * x + p[1] * y + p[2] * z + p[3] > 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
