/*
 * Adds an editor attribute to the attributes that a wrapped type descriptor reports. A flag given
 * at construction picks which of two editor type names is used.
 */
using System;
using System.ComponentModel;

internal sealed class ListEditorDescriptor : CustomTypeDescriptor
{
  private bool useAlternateEditor;

  internal ListEditorDescriptor(ICustomTypeDescriptor parent, bool alternateEditor)
    : base(parent)
  {
    useAlternateEditor = alternateEditor;
  }

  public override AttributeCollection GetAttributes()
  {
    string editorTypeName = ObfuscatedStrings.DecodeString(960026420);
    if (useAlternateEditor)
      editorTypeName = ObfuscatedStrings.DecodeString(960026353);

    // The editor type name is the chosen prefix plus a shared suffix. The second argument names
    // the editor base type.
    EditorAttribute editor = new EditorAttribute(editorTypeName + ObfuscatedStrings.DecodeString(960026246), ObfuscatedStrings.DecodeString(960026186));

    AttributeCollection attributes = base.GetAttributes();
    // The new array has one extra slot, so all base attributes are kept and the editor attribute
    // comes last.
    Attribute[] result = new Attribute[attributes.Count + 1];
    attributes.CopyTo(result, 0);
    result[result.Length - 1] = editor;
    return new AttributeCollection(result);
  }
}
