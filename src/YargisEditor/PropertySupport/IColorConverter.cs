/*
 * Converts IColor values, RGB or HSL, to and from text such as "0.5, 1, 1, 1 (HSL)". Parsing reads
 * an optional colour space tag after an opening parenthesis, defaulting to RGB. It then reads
 * three or four comma-separated components, with the fourth defaulting to 1. Writing always emits
 * four components and the tag. CreateInstance supplies a fresh RGB rather than reading child
 * values.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using XEL;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// IColor Converter.
    /// </summary>
    public class IColorConverter : TypeConverter, IJsonUnusedTypeConverter
    {
        public IColorConverter()
            : base()
        {

        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }


        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }


        /// <summary>
        /// The property values are ignored, so the grid always gets a new default RGB.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            //!< Initial instance
            return new RGB();
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                IColor val = new RGB();
                // One part means there is no tag and the value stays RGB, two parts carry a tag,
                // and more than one opening parenthesis throws.
                string[] spaceParts = ((string)value).Split(new char[] { '(' });
                if (spaceParts.Length == 2) //!<Color Space Value.
                {
                    string space = spaceParts[1];
                    // Only a single trailing ")" is removed and the tag is not trimmed. So "(HSL)"
                    // or "(HSL" selects HSL, while "(hsl)" or "(HSL) " with a trailing space is
                    // rejected as an unknown space.
                    if (space.EndsWith(")"))
                        space = space.Substring(0, space.Length - 1);
                    if (space == "HSL")
                    {
                        val = new HSL();
                    }
                    else if (space != "RGB")
                        throw new ArgumentException(Strings.GetString("converter_IColor_colorspace"));


                }
                else if (spaceParts.Length > 2)
                    throw new ArgumentException(Strings.GetString("converter_IColor_colorsyntax"));

                // The text before the parenthesis holds the components, and the space before "("
                // ends up on the last part, where it is trimmed. Example: "0.5, 1, 1 (HSL)" gives
                // an HSL with components 0.5, 1 and 1 and a fourth of 1. Counts other than three
                // or four throw.
                string[] parts = spaceParts[0].Split(new char[] { ',' });
                if (parts.Length == 3)
                {
                    val.Comp1 = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
                    val.Comp2 = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                    val.Comp3 = float.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);
                    val.Comp4 = 1;
                }
                else if (parts.Length == 4)
                {
                    val.Comp1 = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
                    val.Comp2 = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
                    val.Comp3 = float.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);
                    val.Comp4 = float.Parse(parts[3].Trim(), CultureInfo.InvariantCulture);
                }
                else
                    throw new ArgumentException(Strings.GetString("converter_IColor_rgbdim"));

                return val;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                IColor t = (IColor)value;
                // A null value becomes null text rather than throwing.
                if (t == null) return null;

                string cspace = null;
                // Only RGB and HSL get a tag, matching the two spaces ConvertFrom can read back;
                // any other IColor implementation throws.
                if (value is RGB)
                {
                    cspace = "RGB";
                }
                else if (value is HSL)
                {
                    cspace = "HSL";
                }
                else
                    throw new ArgumentException("Value convert not supported.", "value");

                // Always writes four components plus the space tag, e.g. "0.5, 1, 1, 1 (HSL)",
                // which parses back to the same space. Numbers are written and read with a
                // decimal point in every culture, as commas separate the components.
                return t.Comp1.ToString(CultureInfo.InvariantCulture) + ", " +
                    t.Comp2.ToString(CultureInfo.InvariantCulture) + ", " +
                    t.Comp3.ToString(CultureInfo.InvariantCulture) + ", " +
                    t.Comp4.ToString(CultureInfo.InvariantCulture) + " (" + cspace + ")";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
