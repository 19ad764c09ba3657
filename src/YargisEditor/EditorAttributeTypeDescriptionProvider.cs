using System;
using System.ComponentModel;

/// <summary>
/// Registered for string: every string descriptor is wrapped in an EditorTypeDescriptor, so string
/// properties marked with the game's editor attributes get the editor's string editor.
/// </summary>
internal sealed class EditorAttributeTypeDescriptionProvider : TypeDescriptionProvider
{
    internal EditorAttributeTypeDescriptionProvider(TypeDescriptionProvider parent)
        : base(parent)
    {
    }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
        return new EditorTypeDescriptor(base.GetTypeDescriptor(objectType, instance));
    }
}
