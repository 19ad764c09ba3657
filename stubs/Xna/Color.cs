// Stand-in for the XNA Framework (Microsoft.Xna.Framework.Color): packed RGBA as in XNA; not the real library.
namespace Microsoft.Xna.Framework
{
    /// <summary>A colour packed into 32 bits: R in the low byte, then G, B, and A in the high byte.</summary>
    public struct Color
    {
        private uint packedValue;

        /// <summary>Each channel 0..255; values outside are clamped.</summary>
        public Color(int r, int g, int b, int a)
        {
            packedValue = Pack(r, g, b, a);
        }

        private static uint Pack(int r, int g, int b, int a)
        {
            return (uint)Clamp(r) | ((uint)Clamp(g) << 8) | ((uint)Clamp(b) << 16) | ((uint)Clamp(a) << 24);
        }

        private static int Clamp(int value)
        {
            return value < 0 ? 0 : (value > 255 ? 255 : value);
        }

        public uint PackedValue
        {
            get { return packedValue; }
            set { packedValue = value; }
        }

        public byte R
        {
            get { return (byte)packedValue; }
        }

        public byte G
        {
            get { return (byte)(packedValue >> 8); }
        }

        public byte B
        {
            get { return (byte)(packedValue >> 16); }
        }

        public byte A
        {
            get { return (byte)(packedValue >> 24); }
        }

        /// <summary>Scales all four channels (alpha too), as XNA does for fading a premultiplied colour.</summary>
        public static Color operator *(Color value, float scale)
        {
            return new Color(Scale(value.R, scale), Scale(value.G, scale), Scale(value.B, scale), Scale(value.A, scale));
        }

        private static int Scale(byte channel, float scale)
        {
            double scaled = channel * (double)scale;
            return scaled <= 0 ? 0 : (scaled >= 255 ? 255 : (int)scaled);
        }

        public static Color Blue
        {
            get { return new Color(0, 0, 255, 255); }
        }

        public static Color LightGreen
        {
            get { return new Color(144, 238, 144, 255); }
        }

        public static Color LightSkyBlue
        {
            get { return new Color(135, 206, 250, 255); }
        }

        public static Color Red
        {
            get { return new Color(255, 0, 0, 255); }
        }

        public static Color White
        {
            get { return new Color(255, 255, 255, 255); }
        }

        public static Color Yellow
        {
            get { return new Color(255, 255, 0, 255); }
        }
    }
}
