/*
 * Turns text typed into the property grid into a LuaRunner that holds that text. Conversion back
 * to text is left to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using Yargis;
using System.Globalization;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Type converter for lua strings.
    /// </summary>
    public class LuaConverter : TypeConverter
    {
        public LuaConverter()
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

        /// <summary>
        /// Wraps a lua string in a runner.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The string is passed through as is, with no parsing or validation here.
                return new LuaRunner((string)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
