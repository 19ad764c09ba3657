using System;
using System.ComponentModel;
using System.Drawing.Design;
using YargisEditor.PropertySupport.Builtins;

/// <summary>
/// Adds the editor's StringEditor to the wrapped descriptor. The editor itself reads the
/// property's attributes (sprite, model, particle, song, audio, type or multi-line) and leaves
/// unmarked strings to the plain text box.
/// </summary>
internal sealed class EditorTypeDescriptor : CustomTypeDescriptor
{
    internal EditorTypeDescriptor(ICustomTypeDescriptor parent)
        : base(parent)
    {
    }

    /// <summary>
    /// An editor attribute the parent already has for UITypeEditor is replaced, not kept beside it.
    /// </summary>
    public override AttributeCollection GetAttributes()
    {
        return AttributeCollection.FromExisting(base.GetAttributes(), new EditorAttribute(typeof(StringEditor), typeof(UITypeEditor)));
    }
}
