/*
 * Converts RGB colours between property-grid text such as "1, 0.5, 0, 1" and values, and rebuilds
 * an RGB from its expanded R, G, B and A child values. Text parsing accepts three or four
 * comma-separated numbers, with alpha defaulting to 1. The text it writes always has four, so
 * edited text round-trips.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using XEL;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// RGB Value Type(s) converter for viewing.
    /// </summary>
    public class ColorRGBConverter : StringConvertibleObjectConverter
    {
        public ColorRGBConverter() : base() { }
        /// <summary>
        /// Each child value is turned back into text with ToString and reparsed with the current
        /// culture, so the formatting and parsing cultures match. A missing key yields null and
        /// throws when ToString is called on it.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context,
                                              IDictionary propertyValues)
        {
            return new RGB
            {
                R = float.Parse(propertyValues["R"].ToString()),
                G = float.Parse(propertyValues["G"].ToString()),
                B = float.Parse(propertyValues["B"].ToString()),
                A = float.Parse(propertyValues["A"].ToString()),
            };
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
                                           CultureInfo culture,
                                           object value)
        {
            if (value is string)
            {
                RGB val = new RGB();
                // Commas separate the components, so numbers are read with a decimal point in
                // every culture.
                string[] parts = (value as string).Split(new char[] { ',' });

                // Example: "1, 0.5, 0" gives R 1, G 0.5, B 0 and an opaque A of 1, with the spaces
                // around each number trimmed. Any other count of parts throws an ArgumentException
                // with a localized message, including an empty string, which splits into a single
                // part.
                if (parts.Length == 3)
                {
                    val.R = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
                    val.G = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                    val.B = float.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);
                    val.A = 1;
                }
                else if (parts.Length == 4)
                {
                    val.R = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
                    val.G = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                    val.B = float.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);
                    val.A = float.Parse(parts[3].Trim(), CultureInfo.InvariantCulture);
                }
                else
                    throw new ArgumentException(Strings.GetString("converter_IColor_rgbdim"));

                return val;
            }
            // Non-string sources fall back to the base converter.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture,
                                         object value,
                                         Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                RGB val = (RGB)value;
                // Always writes four components, so the output parses back through the four-part
                // branch; numbers take a decimal point in every culture.
                return
                    val.R.ToString(CultureInfo.InvariantCulture) + ", " +
                    val.G.ToString(CultureInfo.InvariantCulture) + ", " +
                    val.B.ToString(CultureInfo.InvariantCulture) + ", " +
                    val.A.ToString(CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
