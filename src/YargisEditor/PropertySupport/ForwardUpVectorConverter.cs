/*
 * Converts a ForwardUpVector, made of a forward and an up Vector3, to and from text of the form
 * "fx, fy, fz; ux, uy, uz". It also rebuilds one from its expanded Forward and Up child values.
 * Parsing splits on the semicolon into exactly two halves, then splits each half on commas into
 * exactly three numbers read with the invariant culture. Every other shape throws an
 * ArgumentException with a localized message.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using XEL;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using Yargis;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Forward up vector converter.
    /// </summary>
    public class ForwardUpVectorConverter : StringConvertibleObjectConverter, IJsonUnusedTypeConverter
    {
        public ForwardUpVectorConverter()
            : base()
        {
        }

        /// <summary>
        /// Declares string input on top of whatever the base converter accepts, which routes typed
        /// text to ConvertFrom.
        /// </summary>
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
        /// Both keys must hold boxed Vector3 values; a null or a value of another type makes the
        /// unboxing cast throw.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            //!< Creation should be ok to do.
            Vector3 forward = (Vector3)propertyValues["Forward"];
            Vector3 up = (Vector3)propertyValues["Up"];

            return new ForwardUpVector(forward, up);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                ForwardUpVector vect = new ForwardUpVector();
                string[] parts = ((string)value).Split(new char[] { ';' });
                // Example: "0, 0, -1; 0, 1, 0" gives Forward (0, 0, -1) and Up (0, 1, 0). A string
                // without exactly one semicolon, such as "0, 0, -1", fails here with the syntax
                // message.
                if (parts.Length == 2)
                {
                    //!< Sub-parts

                    string[] sub;

                    sub = parts[0].Split(new char[] { ',' });
                    // Each half must have three components; "0, 0; 0, 1, 0" fails on the forward
                    // half before the up half is read.
                    if (sub.Length == 3)
                    {
                        // Whitespace around each number is trimmed before parsing.
                        vect.Forward.X = float.Parse(sub[0].Trim(), CultureInfo.InvariantCulture);
                        vect.Forward.Y = float.Parse(sub[1].Trim(), CultureInfo.InvariantCulture);
                        vect.Forward.Z = float.Parse(sub[2].Trim(), CultureInfo.InvariantCulture);
                    }
                    else
                        throw new ArgumentException(Strings.GetString("converter_forwardup_forwarddim"));

                    sub = parts[1].Split(new char[] { ',' });
                    if (sub.Length == 3)
                    {
                        vect.Up.X = float.Parse(sub[0].Trim(), CultureInfo.InvariantCulture);
                        vect.Up.Y = float.Parse(sub[1].Trim(), CultureInfo.InvariantCulture);
                        vect.Up.Z = float.Parse(sub[2].Trim(), CultureInfo.InvariantCulture);
                    }
                    else
                        throw new ArgumentException(Strings.GetString("converter_forwardup_updim"));

                }
                else
                    throw new ArgumentException(Strings.GetString("converter_forwardup_syntax"));


                return vect;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                ForwardUpVector t = (ForwardUpVector)value;
                // The output layout comes from a localized format string and must match the
                // semicolon and comma syntax parsed above; numbers take a decimal point in every
                // culture, as they are parsed.
                return string.Format(CultureInfo.InvariantCulture, Strings.GetString("converter_forwardup"),
                    t.Forward.X, t.Forward.Y, t.Forward.Z, t.Up.X, t.Up.Y, t.Up.Z);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
