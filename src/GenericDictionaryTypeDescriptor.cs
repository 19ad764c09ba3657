/*
 * Wraps a parent type descriptor and reports its attributes plus two more, so a dictionary type
 * gets a design-time editor tied to its exact key and value types. The editor attribute's type
 * name embeds the assembly-qualified names of both type arguments, and the second attribute
 * carries a default-provider type picked from the key type.
 */
using System;
using System.ComponentModel;
using Wexman.Design;

internal sealed class GenericDictionaryTypeDescriptor<TKey, TValue> : CustomTypeDescriptor
{
	internal GenericDictionaryTypeDescriptor(ICustomTypeDescriptor parent) : base(parent)
	{
	}

	public override AttributeCollection GetAttributes()
	{
		EditorAttribute editorAttribute = new EditorAttribute("System.Collections.Generic.Dictionary`2(" + typeof(TKey).AssemblyQualifiedName + "," + typeof(TValue).AssemblyQualifiedName + ")", "System.Drawing.Design.UITypeEditor");
		Type keyDefaultProviderType = null;
		Type valueDefaultProviderType = null;
		// Only string, int, long and InputChange keys get a provider; any other key type, and
		// every value type, leaves the provider null.
		if (typeof(TKey) == typeof(string))
		{
			keyDefaultProviderType = typeof(UniqueStringDefaultProvider);
		}
		else if (typeof(TKey) == typeof(int))
		{
			keyDefaultProviderType = typeof(SequentialIntDefaultProvider);
		}
		else if (typeof(TKey) == typeof(long))
		{
			keyDefaultProviderType = typeof(SequentialLongProvider);
		}
		else if (typeof(TKey) == typeof(XEL.Input.InputChange))
		{
			keyDefaultProviderType = typeof(InputChangeKeyDefaultProvider);
		}
		GenericDictionaryEditorAttribute genericDictionaryEditorAttribute = new GenericDictionaryEditorAttribute();
		genericDictionaryEditorAttribute.KeyDefaultProviderType = keyDefaultProviderType;
		genericDictionaryEditorAttribute.ValueDefaultProviderType = valueDefaultProviderType;
		AttributeCollection attributes = base.GetAttributes();
		// The array has two extra slots: the parent's attributes fill the front and the two new
		// attributes take the last two slots.
		Attribute[] result = new Attribute[attributes.Count + 2];
		attributes.CopyTo(result, 0);
		result[result.Length - 1] = editorAttribute;
		result[result.Length - 2] = genericDictionaryEditorAttribute;
		return new AttributeCollection(result);
	}
}
