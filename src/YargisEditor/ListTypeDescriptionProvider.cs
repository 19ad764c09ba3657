using System;
using System.Collections.Generic;
using System.ComponentModel;
using Yargis;

/// <summary>
/// Gives lists of entities and objectives the ID list editor, which picks the items from the
/// level. Derived lists are covered too, unless a later provider registers their own type.
/// </summary>
internal sealed class ListTypeDescriptionProvider : TypeDescriptionProvider
{
    public static void RegisterProviders()
    {
        TypeDescriptor.AddProvider(new ListTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(List<Entity>))), typeof(List<Entity>));
        TypeDescriptor.AddProvider(new ListTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(List<Objective>))), typeof(List<Objective>));
    }

    internal ListTypeDescriptionProvider(TypeDescriptionProvider parent)
        : base(parent)
    {
    }

    /// <summary>
    /// TypeDescriptorWrapper holds the editor for each list type.
    /// </summary>
    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
        return new TypeDescriptorWrapper(objectType, base.GetTypeDescriptor(objectType, instance));
    }
}
