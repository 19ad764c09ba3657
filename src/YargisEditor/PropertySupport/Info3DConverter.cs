/*
 * Rebuilds an Info3D from the seven Vector3 child values its expandable grid row collects. This
 * lets the grid create a new instance when any one of them changes.
 */
using System;
using System.ComponentModel;
using System.Collections;
using Yargis;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Info3D Converter.
    /// </summary>
    public class Info3DConverter : ExpandableObjectConverter
    {
        public Info3DConverter()
            : base()
        {
        }

        public override object CreateInstance(ITypeDescriptorContext context,
                                              IDictionary propertyValues)
        {
            // Every key must be present and hold a boxed Vector3; a null or a value of another
            // type makes its unboxing cast throw.
            return new Info3D
            {
                Location = (Microsoft.Xna.Framework.Vector3)propertyValues["Location"],
                Velocity = (Microsoft.Xna.Framework.Vector3)propertyValues["Velocity"],
                Acceleration = (Microsoft.Xna.Framework.Vector3)propertyValues["Acceleration"],
                RotationInDegrees = (Microsoft.Xna.Framework.Vector3)propertyValues["RotationInDegrees"],
                RotationSpeed = (Microsoft.Xna.Framework.Vector3)propertyValues["RotationSpeed"],
                RotationAcceleration = (Microsoft.Xna.Framework.Vector3)propertyValues["RotationAcceleration"],
                Scale = (Microsoft.Xna.Framework.Vector3)propertyValues["Scale"],
            };
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
