/*
 * Supports picking a string from a fixed list in a property grid. StringListSelectorEditor shows
 * Choices as selector nodes and preselects the one equal, ignoring case, to the property's current
 * value. StringListEditorDescriptor wraps a parent descriptor and appends an EditorAttribute
 * naming an editor type by string. NullDefaultProvider supplies null as the default for any usage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using Yargis;
using System.Windows.Forms;
using Yargis.Components;
using XEL;
using Microsoft.Xna.Framework;

public sealed class StringListSelectorEditor : ObjectSelectorEditor
{
    internal List<string> Choices;

    public StringListSelectorEditor()
    {
    }

    /// <summary>
    /// Choices must be set before the tree is filled, since foreach over a null list throws. If
    /// several choices match the current value, the last match stays selected.
    /// </summary>
    protected override void FillTreeWithData(ObjectSelectorEditor.Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
    {
        string current = context.PropertyDescriptor.GetValue(context.Instance) as string;
        selector.Nodes.Clear();
        ObjectSelectorEditor.SelectorNode node;
        foreach (string choice in Choices)
        {
            node = new ObjectSelectorEditor.SelectorNode(choice, choice);
            selector.Nodes.Add(node);
            if (current != null && current.Equals(choice, StringComparison.OrdinalIgnoreCase))
            {
                selector.SelectedNode = node;
            }
        }
    }
}
internal sealed class StringListEditorDescriptor : CustomTypeDescriptor
{
    internal StringListEditorDescriptor(ICustomTypeDescriptor parent) : base(parent)
    {
    }
    public override AttributeCollection GetAttributes()
    {
        EditorAttribute editor = new EditorAttribute(ObfuscatedStrings.DecodeString(960026815), ObfuscatedStrings.DecodeString(960026186));
        AttributeCollection baseAttributes = base.GetAttributes();
        // The parent's attributes are copied into an array one slot longer, and the editor goes in
        // the final slot.
        Attribute[] attributes = new Attribute[baseAttributes.Count + 1];
        baseAttributes.CopyTo(attributes, 0);
        attributes[attributes.Length - 1] = editor;
        return new AttributeCollection(attributes);
    }
}
internal sealed class NullDefaultProvider : Wexman.Design.DefaultProvider<object>
{
    public NullDefaultProvider()
    {
    }
    public override object GetDefault(Wexman.Design.DefaultUsage usage)
    {
        return null;
    }
}
