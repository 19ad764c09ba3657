using System;
using System.ComponentModel;
using System.Drawing.Design;
using YargisEditor.PropertySupport.IDs;

/// <summary>
/// Gives objectives, entities and component referencers the ID editor: a property of one of these
/// types is set by picking an item of the level from a drop-down list. The grid creates the editor
/// with the property's type.
/// </summary>
internal sealed class ObjectDescriptorWrapper : CustomTypeDescriptor
{
    internal ObjectDescriptorWrapper(ICustomTypeDescriptor parent)
        : base(parent)
    {
    }

    public override AttributeCollection GetAttributes()
    {
        return AttributeCollection.FromExisting(base.GetAttributes(), new EditorAttribute(typeof(IDEditor), typeof(UITypeEditor)));
    }
}
