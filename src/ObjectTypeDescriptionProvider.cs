/*
 * Registers TypeDescriptor providers for selected game types so that property grids see altered
 * descriptions of them. Each provider is built around the provider already registered for its
 * type, asks that provider for the default descriptor, and wraps the result. Objectives, entities
 * and component referencers get an ObjectDescriptorWrapper. The other types get a
 * TypeDescriptorWrapper, which also receives the object type. Calling a register method twice
 * stacks a second wrapper, because GetProvider then returns the wrapper added the first time.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Xna.Framework;
using XEL;
using Yargis;
using Yargis.Components;

public sealed class ObjectTypeDescriptionProvider : TypeDescriptionProvider
{
    public static void RegisterProviders()
    {
        // GetProvider runs before AddProvider, so the new provider chains to the one it replaces
        // rather than to itself.
        TypeDescriptor.AddProvider(new ObjectTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Objective))), typeof(Objective));
        TypeDescriptor.AddProvider(new ObjectTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Entity))), typeof(Entity));
        TypeDescriptor.AddProvider(new ObjectTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(IComponentReferencer))), typeof(IComponentReferencer));
    }

    internal ObjectTypeDescriptionProvider(TypeDescriptionProvider baseProvider)
        : base(baseProvider)
    {
    }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
        // base.GetTypeDescriptor delegates to the provider passed to the constructor, so the
        // wrapper decorates whatever that provider returns.
        return new ObjectDescriptorWrapper(base.GetTypeDescriptor(objectType, instance));
    }
}

internal sealed class ExtendedTypeDescriptionProvider : TypeDescriptionProvider
{
    public static void RegisterProviders()
    {
        // Every registration follows the same pattern as RegisterProviders above, with
        // TypeDescriptorWrapper as the decorator.
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Borders))), typeof(Borders));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(ForwardUpVector))), typeof(ForwardUpVector));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(AnimationFrame))), typeof(AnimationFrame));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Info3D))), typeof(Info3D));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(global::Yargis.Reward))), typeof(global::Yargis.Reward));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(UnlockReqs))), typeof(UnlockReqs));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(GameRules))), typeof(GameRules));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(RenderSettings))), typeof(RenderSettings));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(global::XEL.RGB))), typeof(global::XEL.RGB));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(LuaRunner))), typeof(LuaRunner));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(ComponentManager))), typeof(ComponentManager));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(EntityList))), typeof(EntityList));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(EntitySelector))), typeof(EntitySelector));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(ComponentSelector))), typeof(ComponentSelector));

        // These are particle emitter and initial-property types from the DPSF library.
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(DPSF.IEmitterOptions))), typeof(DPSF.IEmitterOptions));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(DPSF.ParticleSystems.YInitialProperties))), typeof(DPSF.ParticleSystems.YInitialProperties));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(DPSF.ParticleSystems.YInitialPropertiesForQuad))), typeof(DPSF.ParticleSystems.YInitialPropertiesForQuad));

        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(global::XEL.IColor))), typeof(global::XEL.IColor));
        // This file imports Microsoft.Xna.Framework but not System.Drawing, so Color here is the
        // XNA color.
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Color))), typeof(Color));

        // Providers are keyed by exact type, so these lines cover only these five closed Animation
        // types.
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Animation<float>))), typeof(Animation<float>));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Animation<Vector3>))), typeof(Animation<Vector3>));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Animation<Quaternion>))), typeof(Animation<Quaternion>));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Animation<ForwardUpVector>))), typeof(Animation<ForwardUpVector>));
        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Animation<AnimationFrame>))), typeof(Animation<AnimationFrame>));

        TypeDescriptor.AddProvider(new ExtendedTypeDescriptionProvider(TypeDescriptor.GetProvider(typeof(Yargis.EditorExport))), typeof(Yargis.EditorExport));
    }

    internal ExtendedTypeDescriptionProvider(TypeDescriptionProvider baseProvider) : base(baseProvider) { }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
        // Unlike ObjectDescriptorWrapper, this wrapper is also handed the object type.
        return new TypeDescriptorWrapper(objectType, base.GetTypeDescriptor(objectType, instance));
    }
}
