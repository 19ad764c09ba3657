// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Vector2): real vector math; not the real library.
namespace Microsoft.Xna.Framework
{
    /// <summary>A 2D vector with public fields, as in XNA.</summary>
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 One
        {
            get { return new Vector2(1f, 1f); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        public static Vector2 operator *(Vector2 a, float b)
        {
            return new Vector2(a.X * b, a.Y * b);
        }
    }
}
