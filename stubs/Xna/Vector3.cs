// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Vector3): real vector math; not the real library.
using System;

namespace Microsoft.Xna.Framework
{
    /// <summary>A 3D vector with public fields, as in XNA (row vectors: Transform(v, m) = v * m).</summary>
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(Vector2 value, float z)
        {
            X = value.X;
            Y = value.Y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 Up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 Down
        {
            get { return new Vector3(0f, -1f, 0f); }
        }

        public static Vector3 Left
        {
            get { return new Vector3(-1f, 0f, 0f); }
        }

        public static Vector3 Right
        {
            get { return new Vector3(1f, 0f, 0f); }
        }

        public float LengthSquared()
        {
            return X * X + Y * Y + Z * Z;
        }

        /// <summary>Scales the vector to length 1 (a zero vector becomes NaN, as in XNA).</summary>
        public void Normalize()
        {
            float scale = 1f / (float)Math.Sqrt(LengthSquared());
            X *= scale;
            Y *= scale;
            Z *= scale;
        }

        /// <summary>Transforms a position by a matrix: the row vector (X, Y, Z, 1) times the matrix, without division by w.</summary>
        public static Vector3 Transform(Vector3 position, Matrix matrix)
        {
            return new Vector3(
                position.X * matrix.M11 + position.Y * matrix.M21 + position.Z * matrix.M31 + matrix.M41,
                position.X * matrix.M12 + position.Y * matrix.M22 + position.Z * matrix.M32 + matrix.M42,
                position.X * matrix.M13 + position.Y * matrix.M23 + position.Z * matrix.M33 + matrix.M43);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator *(Vector3 a, float b)
        {
            return new Vector3(a.X * b, a.Y * b, a.Z * b);
        }

        public static Vector3 operator /(Vector3 a, float b)
        {
            return new Vector3(a.X / b, a.Y / b, a.Z / b);
        }

        // Plumbing for the other stand-ins of this assembly (the editor does not call these).

        internal float Length()
        {
            return (float)Math.Sqrt(LengthSquared());
        }

        internal static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        internal static Vector3 Normalize(Vector3 value)
        {
            value.Normalize();
            return value;
        }
    }
}
