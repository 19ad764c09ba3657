/*
 * For every type and instance it is asked about, returns the parent provider's descriptor wrapped
 * in a StringListEditorDescriptor.
 */
using System;
using System.ComponentModel;

internal sealed class WrappingTypeDescriptionProvider : System.ComponentModel.TypeDescriptionProvider
{
  internal WrappingTypeDescriptionProvider(System.ComponentModel.TypeDescriptionProvider parent)
    : base(parent)
  {
  }

  public override System.ComponentModel.ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
  {
    return new StringListEditorDescriptor(
      base.GetTypeDescriptor(objectType, instance));
  }
}
