// Stand-in for the game's engine layer XEL (ForwardUpVector, Rand, the math and texture helpers): real work on the XNA stand-in; not the real library.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XEL
{
    /// <summary>An orientation given by a forward and an up direction (default: XNA's forward -Z and up +Y).</summary>
    public class ForwardUpVector
    {
        // Fields, not properties: the editor's converter writes their components in place.
        public Vector3 Forward;
        public Vector3 Up;

        public ForwardUpVector()
            : this(new Vector3(0f, 0f, -1f), Vector3.Up)
        {
        }

        public ForwardUpVector(Vector3 forward, Vector3 up)
        {
            Forward = forward;
            Up = up;
        }
    }

    /// <summary>Marks a type converter that the JSON serialization must not use.</summary>
    public interface IJsonUnusedTypeConverter
    {
    }

    /// <summary>Random numbers from one shared generator.</summary>
    public static class Rand
    {
        private static readonly Random random = new Random();

        /// <summary>A number from min (inclusive) to max (exclusive).</summary>
        public static float Float(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>A number from 0 (inclusive) to max (exclusive).</summary>
        public static int Int(int max)
        {
            return random.Next(max);
        }
    }

    public static class MathExtensions
    {
        /// <summary>The unit vector along vector and its length; a zero vector stays zero (length 0).</summary>
        public static Vector3 NormalizeSafelyAndLength(Vector3 vector, out float length)
        {
            length = vector.Length();
            return length > 0f ? vector / length : Vector3.Zero;
        }
    }

    public static class XELMath
    {
        /// <summary>Wraps value into the range min (inclusive) to max (exclusive), e.g. Wrap(-1, 0, 2pi) = 2pi - 1.</summary>
        public static float Wrap(float value, float min, float max)
        {
            float range = max - min;
            if (range <= 0f)
            {
                return min;
            }
            float wrapped = (value - min) % range;
            if (wrapped < 0f)
            {
                wrapped += range;
            }
            return wrapped + min;
        }
    }

    public static class GraphicsExtensions
    {
        /// <summary>An independent texture with the same size and pixels; null for no texture.</summary>
        public static Texture2D Copy(this Texture2D texture)
        {
            if (texture == null)
                return null;
            Texture2D copy = new Texture2D(texture.Device, texture.Width, texture.Height);
            Array.Copy(texture.Pixels, copy.Pixels, texture.Pixels.Length);
            return copy;
        }
    }
}
