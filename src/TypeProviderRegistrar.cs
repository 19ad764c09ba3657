/*
 * Wraps the type descriptors of the open List<> and of List<IEntityComponent> and List<Slot> in
 * ListEditorDescriptor, each layered over the provider registered before it. RegisterProviders
 * takes effect for descriptors requested after it runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Yargis;
using Yargis.Components;

internal sealed class TypeProviderRegistrar : TypeDescriptionProvider
{
	private bool listForce;

	internal TypeProviderRegistrar(TypeDescriptionProvider parent, bool listForce = false)
		: base(parent)
	{
		this.listForce = listForce;
	}

	public static void RegisterProviders()
	{
		TypeDescriptor.AddProvider(new TypeProviderRegistrar(TypeDescriptor.GetProvider(typeof(List<>))), typeof(List<>));
		// These two list types pass listForce true, while the open List<> registration keeps
		// false.
		TypeDescriptor.AddProvider(new TypeProviderRegistrar(TypeDescriptor.GetProvider(typeof(List<IEntityComponent>)), listForce: true), typeof(List<IEntityComponent>));
		TypeDescriptor.AddProvider(new TypeProviderRegistrar(TypeDescriptor.GetProvider(typeof(List<Slot>)), listForce: true), typeof(List<Slot>));
	}

	public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
	{
		return new ListEditorDescriptor(base.GetTypeDescriptor(objectType, instance), listForce);
	}
}
