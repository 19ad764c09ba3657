// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Vector3): real vector math; not the real library.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Microsoft.Xna.Framework
{
    /// <summary>A 3D vector with public fields, as in XNA (row vectors: Transform(v, m) = v * m).</summary>
    [TypeConverter(typeof(Design.Vector3Converter))]
    public struct Vector3
    {
        /// <summary>
        /// Unlike XNA's Vector3, this stub defines no == or != operators and no Equals override, so
        /// equality between two vectors falls back to the default ValueType.Equals.
        /// </summary>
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

        /// <summary>
        /// Length above, Dot, Cross and the static Normalize below are internal in this stub,
        /// whereas XNA makes them public, so code outside this assembly cannot call them.
        /// </summary>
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

namespace Microsoft.Xna.Framework.Design
{
    /// <summary>Shows a Vector3 in the property grid as "X, Y, Z" and reads it back from that text, as XNA's converter does.</summary>
    public class Vector3Converter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            culture = culture ?? CultureInfo.CurrentCulture;
            string[] parts = text.Split(new[] { culture.TextInfo.ListSeparator }, StringSplitOptions.None);
            if (parts.Length != 3)
                throw new ArgumentException("A Vector3 needs three numbers: \"X" + culture.TextInfo.ListSeparator + " Y" + culture.TextInfo.ListSeparator + " Z\".");
            return new Vector3(float.Parse(parts[0], culture), float.Parse(parts[1], culture), float.Parse(parts[2], culture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Vector3)
            {
                Vector3 v = (Vector3)value;
                culture = culture ?? CultureInfo.CurrentCulture;
                string separator = culture.TextInfo.ListSeparator + " ";
                return v.X.ToString(culture) + separator + v.Y.ToString(culture) + separator + v.Z.ToString(culture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
