// Stand-in for the game library (Yargis.Info3D, Yargis.SelectionPointExt): real placement math and box tests; a stand-in, not the real library.
using System;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using XEL;

namespace Yargis
{
    /// <summary>
    /// Where and how an object sits in the world: location, rotation (radians), scale and their rates of change.
    /// </summary>
    public class Info3D
    {
        // Fields, as the upgrades write their components in place (x.Adjust.scale.Z = ...). Saved through the properties.
        [JsonIgnore]
        public Vector3 scale = new Vector3(1f, 1f, 1f);
        [JsonIgnore]
        public Vector3 rotationSpeed;

        private Vector3 location;
        private Vector3 velocity;
        private Vector3 acceleration;
        private Vector3 rotation;
        private Vector3 rotationAcceleration;

        public Vector3 Location
        {
            get { return location; }
            set { location = value; }
        }

        public Vector3 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Vector3 Acceleration
        {
            get { return acceleration; }
            set { acceleration = value; }
        }

        /// <summary>Rotation about X, Y and Z in radians (the grid shows <see cref="RotationInDegrees"/>).</summary>
        [Browsable(false)]
        public Vector3 Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>The same rotation as <see cref="Rotation"/>, in degrees.</summary>
        [JsonIgnore]
        public Vector3 RotationInDegrees
        {
            get { return new Vector3(ToDegrees(rotation.X), ToDegrees(rotation.Y), ToDegrees(rotation.Z)); }
            set { rotation = new Vector3(ToRadians(value.X), ToRadians(value.Y), ToRadians(value.Z)); }
        }

        public Vector3 RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        public Vector3 RotationAcceleration
        {
            get { return rotationAcceleration; }
            set { rotationAcceleration = value; }
        }

        public Vector3 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public static Info3D FromLocation(Vector3 location)
        {
            return new Info3D { Location = location };
        }

        public static Info3D FromLocation(float x, float y, float z)
        {
            return FromLocation(new Vector3(x, y, z));
        }

        /// <summary>A rotation in radians about X, Y and Z.</summary>
        public static Info3D FromRotation(float x, float y, float z)
        {
            return new Info3D { Rotation = new Vector3(x, y, z) };
        }

        /// <summary>The same scale on all three axes.</summary>
        public static Info3D FromScale(float scale)
        {
            return new Info3D { Scale = new Vector3(scale, scale, scale) };
        }

        /// <summary>
        /// Combines two placements: locations, rotations and rates add, scales multiply
        /// (so FromLocation(l) + FromScale(s) is at l with scale s).
        /// </summary>
        public static Info3D operator +(Info3D a, Info3D b)
        {
            if (a == null)
            {
                return b?.Copy();
            }
            if (b == null)
            {
                return a.Copy();
            }
            return new Info3D
            {
                Location = a.location + b.location,
                Velocity = a.velocity + b.velocity,
                Acceleration = a.acceleration + b.acceleration,
                Rotation = a.rotation + b.rotation,
                RotationSpeed = a.rotationSpeed + b.rotationSpeed,
                RotationAcceleration = a.rotationAcceleration + b.rotationAcceleration,
                Scale = new Vector3(a.scale.X * b.scale.X, a.scale.Y * b.scale.Y, a.scale.Z * b.scale.Z),
            };
        }

        internal Info3D Copy()
        {
            // Only value-type fields: a member-wise copy is a full copy.
            return (Info3D)MemberwiseClone();
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}, {1}, {2}", location.X, location.Y, location.Z);
        }

        private static float ToDegrees(float radians)
        {
            return (float)(radians * 180.0 / Math.PI);
        }

        private static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }
    }

    /// <summary>Hit tests against the axis-aligned box of a <see cref="SelectionPoint"/> (Center ± Size / 2).</summary>
    public static class SelectionPointExt
    {
        /// <summary>The distance along the ray to the point's box, or null when the ray misses it.</summary>
        public static float? Intersects(Ray ray, SelectionPoint point)
        {
            Vector3 min, max;
            GetBox(point, out min, out max);
            return ray.IntersectsBox(min, max);
        }

        /// <summary>True when the point's box meets the frustum.</summary>
        public static bool Intersects(BoundingFrustum frustum, SelectionPoint point)
        {
            Vector3 min, max;
            GetBox(point, out min, out max);
            return frustum.IntersectsBox(min, max);
        }

        private static void GetBox(SelectionPoint point, out Vector3 min, out Vector3 max)
        {
            Vector3 half = new Vector3(Math.Abs(point.Size.X), Math.Abs(point.Size.Y), Math.Abs(point.Size.Z)) / 2f;
            min = point.Center - half;
            max = point.Center + half;
        }
    }
}
