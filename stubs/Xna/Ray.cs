// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Ray): real ray math; not the real library.
using System;

namespace Microsoft.Xna.Framework
{
    /// <summary>A ray from a position along a direction.</summary>
    public struct Ray
    {
        // Internal: the editor only builds rays; the stand-ins of this assembly read them.
        internal Vector3 Position;
        internal Vector3 Direction;

        public Ray(Vector3 position, Vector3 direction)
        {
            Position = position;
            Direction = direction;
        }

        /// <summary>
        /// Plumbing for the game library's stand-in: the distance along the ray (in units of
        /// Direction) to where it enters the axis-aligned box min..max, 0 when it starts inside, or
        /// null when it misses.
        /// </summary>
        internal float? IntersectsBox(Vector3 min, Vector3 max)
        {
            double enter = 0;
            double exit = double.PositiveInfinity;
            double[] origin = { Position.X, Position.Y, Position.Z };
            double[] dir = { Direction.X, Direction.Y, Direction.Z };
            double[] lo = { min.X, min.Y, min.Z };
            double[] hi = { max.X, max.Y, max.Z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(dir[axis]) < 1e-12)
                {
                    if (origin[axis] < lo[axis] || origin[axis] > hi[axis])
                    {
                        return null;
                    }
                    continue;
                }
                double t1 = (lo[axis] - origin[axis]) / dir[axis];
                double t2 = (hi[axis] - origin[axis]) / dir[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
                if (enter > exit)
                {
                    return null;
                }
            }
            return (float)enter;
        }
    }
}
