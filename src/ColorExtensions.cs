/*
 * Converts colors between XNA and System.Drawing, and formats a color as hyphen-separated hex
 * channels. It also supplies numbered default names, and a description provider that wraps each
 * descriptor in EditorTypeDescriptor.
 */
using System;
using System.ComponentModel;
using Microsoft.Xna.Framework.Graphics;

#region Color
internal static class ColorExtensions
{
    public static System.Drawing.Color ToDrawingColor(this Microsoft.Xna.Framework.Color color)
    {
        return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }

    public static Microsoft.Xna.Framework.Color ToXnaColor(this System.Drawing.Color drawingColor)
    {
        // The XNA constructor takes red, green, blue, alpha while FromArgb takes alpha first, so
        // the two methods list the channels in different orders.
        return new Microsoft.Xna.Framework.Color(drawingColor.R, drawingColor.G, drawingColor.B, drawingColor.A);
    }

    public static string ToRgbString(this System.Drawing.Color drawingColor)
    {
        // Alpha is dropped; for example R=255, G=16, B=0 gives "FF-10-00".
        return string.Format("{0}-{1}-{2}", drawingColor.R.ToString("X2"), drawingColor.G.ToString("X2"), drawingColor.B.ToString("X2"));
    }
}
#endregion

#region UniqueStringDefaultProvider
internal sealed class UniqueStringDefaultProvider : Wexman.Design.DefaultProvider<string>
{
    /// <summary>
    /// The counter is static, so it is shared by every instance and names keep rising for the life
    /// of the process: "Name1", "Name2", and so on.
    /// </summary>
    static int counter = 0;

    public override string GetDefault(Wexman.Design.DefaultUsage usage)
    {
        counter++;
        return "Name" + counter;
    }
}
#endregion

#region WrappedTypeDescriptionProvider
internal sealed class WrappedTypeDescriptionProvider : TypeDescriptionProvider
{
    public static void Register()
    {
    }

    internal WrappedTypeDescriptionProvider(TypeDescriptionProvider baseProvider)
        : base(baseProvider)
    {
    }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
        return new EditorTypeDescriptor(base.GetTypeDescriptor(objectType, instance));
    }
}
#endregion
