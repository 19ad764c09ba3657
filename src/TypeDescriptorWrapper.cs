using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Xna.Framework;
using XEL;
using Yargis;
using Yargis.Components;
using YargisEditor.PropertySupport;
using YargisEditor.PropertySupport.IDs;

/// <summary>
/// Gives each type registered through ExtendedTypeDescriptionProvider and
/// ListTypeDescriptionProvider the converter and editor that the editor holds for it. A converter or
/// editor attribute the parent already has is replaced, so the property grid and TypeDescriptor
/// find the same one.
/// </summary>
internal sealed class TypeDescriptorWrapper : CustomTypeDescriptor
{
    private Type objectType;

    internal TypeDescriptorWrapper(Type objectType, ICustomTypeDescriptor parent)
        : base(parent)
    {
        this.objectType = objectType;
    }

    public override AttributeCollection GetAttributes()
    {
        Type converterType = null;
        Type editorType = null;
        // RGB comes before IColor, which it implements, and EntityList before List<Entity>.
        if (Is(typeof(RGB)))
        {
            converterType = typeof(ColorRGBConverter);
            editorType = typeof(RGBEditor);
        }
        else if (Is(typeof(IColor)))
        {
            converterType = typeof(IColorConverter);
            editorType = typeof(IColorEditor);
        }
        else if (Is(typeof(Color)))
            editorType = typeof(XNAColorEditor);
        else if (Is(typeof(ForwardUpVector)))
            converterType = typeof(ForwardUpVectorConverter);
        else if (Is(typeof(Info3D)))
            converterType = typeof(Info3DConverter);
        else if (Is(typeof(GameRules)))
            converterType = typeof(GameRulesConverter);
        else if (Is(typeof(RenderSettings)))
            converterType = typeof(RenderSettingsConverter);
        else if (Is(typeof(global::Yargis.Reward)))
            converterType = typeof(RewardConverter);
        else if (Is(typeof(UnlockReqs)))
            converterType = typeof(UnlockReqsConverter);
        else if (Is(typeof(LuaRunner)))
        {
            converterType = typeof(LuaConverter);
            editorType = typeof(LuaEditor);
        }
        else if (Is(typeof(ComponentManager)))
            editorType = typeof(YargisEditor.PropertySupport.ComponentEditor);
        else if (Is(typeof(EntityList)))
            editorType = typeof(PartsEditor);
        else if (Is(typeof(EntitySelector)) || Is(typeof(ComponentSelector)))
            editorType = typeof(SelectorEditor);
        else if (Is(typeof(Yargis.EditorExport)))
            editorType = typeof(EditorExportEditor);
        else if (Is(typeof(List<Entity>)))
            editorType = typeof(IDListEditor<List<Entity>>);
        else if (Is(typeof(List<Objective>)))
            editorType = typeof(IDListEditor<List<Objective>>);
        else
        {
            // Borders, animation frames, animations, emitter options and initial particle
            // properties have nothing specific: they expand into their members.
            converterType = typeof(ExpandableObjectConverter);
        }

        List<Attribute> attributes = new List<Attribute>(2);
        if (converterType != null)
            attributes.Add(new TypeConverterAttribute(converterType));
        if (editorType != null)
            attributes.Add(new EditorAttribute(editorType, typeof(UITypeEditor)));
        return AttributeCollection.FromExisting(base.GetAttributes(), attributes.ToArray());
    }

    private bool Is(Type type)
    {
        return type.IsAssignableFrom(objectType);
    }
}
