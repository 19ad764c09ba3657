// Stand-in for the game's engine layer XEL (IColor, RGB, HSL, ColorHelp): real colour conversion; not the real library.
using System;

namespace XEL
{
    /// <summary>A colour of four components 0..1 in some colour space, the fourth being alpha.</summary>
    public interface IColor
    {
        float Comp1 { get; set; }
        float Comp2 { get; set; }
        float Comp3 { get; set; }
        float Comp4 { get; set; }

        RGB ToRGB();
    }

    /// <summary>Red, green, blue and alpha, each 0..1 (default: opaque black).</summary>
    public class RGB : IColor
    {
        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; } = 1f;

        // Explicit, so that the grid and the JSON show R, G, B, A only.
        float IColor.Comp1 { get { return R; } set { R = value; } }
        float IColor.Comp2 { get { return G; } set { G = value; } }
        float IColor.Comp3 { get { return B; } set { B = value; } }
        float IColor.Comp4 { get { return A; } set { A = value; } }

        /// <summary>A copy.</summary>
        public RGB ToRGB()
        {
            return new RGB { R = R, G = G, B = B, A = A };
        }
    }

    /// <summary>Hue, saturation, lightness and alpha, each 0..1 (hue 0 = red, 1/3 = green, 2/3 = blue).</summary>
    public class HSL : IColor
    {
        public float Comp1 { get; set; }
        public float Comp2 { get; set; }
        public float Comp3 { get; set; }
        public float Comp4 { get; set; } = 1f;

        /// <summary>A grey of lightness 0.25.</summary>
        public static HSL Gray25
        {
            get { return new HSL { Comp3 = 0.25f }; }
        }

        /// <summary>A copy with the lightness raised by amount (lowered when negative), kept within 0..1.</summary>
        public HSL Lighten(float amount)
        {
            return new HSL { Comp1 = Comp1, Comp2 = Comp2, Comp3 = Math.Max(0f, Math.Min(1f, Comp3 + amount)), Comp4 = Comp4 };
        }

        public RGB ToRGB()
        {
            double h = Comp1 - Math.Floor(Comp1);
            double s = Math.Max(0.0, Math.Min(1.0, Comp2));
            double l = Math.Max(0.0, Math.Min(1.0, Comp3));
            double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
            double p = 2 * l - q;
            return new RGB
            {
                R = (float)HueToChannel(p, q, h + 1.0 / 3.0),
                G = (float)HueToChannel(p, q, h),
                B = (float)HueToChannel(p, q, h - 1.0 / 3.0),
                A = Comp4
            };
        }

        private static double HueToChannel(double p, double q, double t)
        {
            if (t < 0)
            {
                t += 1;
            }
            if (t > 1)
            {
                t -= 1;
            }
            if (t < 1.0 / 6.0)
            {
                return p + (q - p) * 6 * t;
            }
            if (t < 0.5)
            {
                return q;
            }
            if (t < 2.0 / 3.0)
            {
                return p + (q - p) * (2.0 / 3.0 - t) * 6;
            }
            return p;
        }
    }

    public static class ColorHelp
    {
        /// <summary>The XNA colour's bytes as 0..1 components.</summary>
        public static RGB ToRGB(Microsoft.Xna.Framework.Color color)
        {
            return new RGB { R = color.R / 255f, G = color.G / 255f, B = color.B / 255f, A = color.A / 255f };
        }
    }
}
