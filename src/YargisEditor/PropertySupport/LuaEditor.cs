using System.ComponentModel;
using System;
using System.Collections;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Yargis;
using Yargis.Components;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// A modal dialog UI type editor for Lua scripts. :)
    /// </summary>
    public sealed class LuaEditor : UITypeEditor
    {
        public LuaEditor()
            : base()
        {
        }

        /// <summary>
        /// Indicates whether the UITypeEditor supports painting a
        /// representation of an object's value.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by
        /// the System.Drawing.Design.UITypeEditor.GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The changing notice is raised before any check, so a missing provider or service, or
            // a cancelled dialog, leaves it unpaired with OnComponentChanged.
            context.OnComponentChanging();
            if (provider != null)
            {
                // We're assuming the associated editor service exists.
                IWindowsFormsEditorService editorService =
                    provider.GetService(typeof(IWindowsFormsEditorService))
                    as IWindowsFormsEditorService;

                if (editorService == null)
                {
                    // No ui editor service so we cannot edit this object.
                    return value;
                }

                // Creates an edit form for this given type.
                IEditorForm editForm;

                editForm = new LuaEditorForm();

                editForm.SetData(context, editorService, value);

                DialogResult result = editorService.ShowDialog(editForm);
                // On cancel the original value is returned unchanged and no change notice follows.
                if (result == DialogResult.OK)
                {
                    value = editForm.GetValue();
                    // The form's result is turned back into a LuaRunner from its text, so the
                    // property always gets a runner rather than whatever type the form returned.
                    value = new LuaRunner(value.ToString());
                    context.OnComponentChanged();
                }
            }
            return value;
        }
    }

    /// <summary>
    /// A modal dialog UI type editor for an entity's parts. :)
    /// </summary>
    public sealed class PartsEditor : ContextSupportUITypeEditor
    {
        public PartsEditor()
            : base()
        {
        }

        /// <summary>
        /// Indicates whether the UITypeEditor supports painting a
        /// representation of an object's value.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by
        /// the System.Drawing.Design.UITypeEditor.GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            context.OnComponentChanging();
            if (provider != null)
            {
                // We're assuming the associated editor service exists.
                IWindowsFormsEditorService editorService =
                    provider.GetService(typeof(IWindowsFormsEditorService))
                    as IWindowsFormsEditorService;

                if (editorService == null)
                {
                    // No ui editor service so we cannot edit this object.
                    return value;
                }

                // Creates an edit form for this given type.
                IEditorForm editForm = new EntityEditorForm();
                // The form edits the whole entity selected in the grid, not the property value;
                // this assumes the grid's selected object is an Entity.
                Entity entity = GetPropertyGrid(provider).SelectedObject as Entity;

                editForm.SetData(context, editorService, entity);

                if (editorService.ShowDialog(editForm) == DialogResult.OK)
                {
                    value = editForm.GetValue();
                    Entity editedEntity = (value as Entity);
                    // The property receives the edited entity's Objects, and the same list is also
                    // written back onto the selected entity.
                    value = editedEntity.Objects;
                    entity.Objects = editedEntity.Objects;
                    context.OnComponentChanged();
                }
                ((ComponentList)entity.Components).SetOwner(entity);
                ((ComponentList)entity.Components).OnInstance();
            }
            return value;
        }
    }

    public class RenderSettingsConverter : StringConvertibleObjectConverter
    {
        public RenderSettingsConverter()
        {
        }

        /// <summary>
        /// Expects the dictionary to hold boxed enum values under "Blend", "Depth" and "Raster"; a
        /// missing key or other type makes the cast throw.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            RenderSettings rs = new RenderSettings();
            rs.Blend = (BlendStateEnum)propertyValues["Blend"];
            rs.Depth = (DepthStencilEnum)propertyValues["Depth"];
            rs.Raster = (RasterizerStateEnum)propertyValues["Raster"];
            return rs;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                RenderSettings rs = new RenderSettings();
                // Text such as "Opaque, Default, CullNone" gives three parts; each part is trimmed
                // and parsed by enum name, and an unknown name throws.
                string[] payload = (value as string).Split(',');
                if (payload.Length == 3)
                {
                    rs.Blend = (BlendStateEnum)Enum.Parse(typeof(BlendStateEnum), payload[0].Trim());
                    rs.Depth = (DepthStencilEnum)Enum.Parse(typeof(DepthStencilEnum), payload[1].Trim());
                    rs.Raster = (RasterizerStateEnum)Enum.Parse(typeof(RasterizerStateEnum), payload[2].Trim());
                    return rs;
                }
                // Any count of parts other than exactly three is rejected, including empty text.
                throw new ArgumentException("The input must be in the form: 'a, b, c'.");
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                RenderSettings rs = value as RenderSettings;
                if (rs == null)
                {
                    return string.Empty;
                }
                // Produces the same comma-and-space layout that ConvertFrom reads back.
                return rs.Blend + ", " + rs.Depth + ", " + rs.Raster;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class RewardConverter : ExpandableObjectConverter
    {
        public RewardConverter()
            : base()
        {
        }

        /// <summary>
        /// Casts are exact unboxing, so "xp" must hold an int and "money" a decimal, not any other
        /// numeric type.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            var instance = new Reward
            {
                xp = (int)propertyValues["xp"],
                money = (decimal)propertyValues["money"]
            };

            return instance;
        }

        /// <summary>
        /// Returning true lets the grid rebuild a Reward through CreateInstance whenever a child
        /// value changes.
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// A modal dialog UI type editor for RGB objects. :)
    /// </summary>
    public sealed class RGBEditor : UITypeEditor
    {
        public RGBEditor()
            : base()
        {
        }

        /// <summary>
        /// Indicates whether the UITypeEditor supports painting a
        /// representation of an object's value.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by
        /// the System.Drawing.Design.UITypeEditor.GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            context.OnComponentChanging();
            if (provider != null)
            {
                // We're assuming the associated editor service exists.
                IWindowsFormsEditorService editorService =
                    provider.GetService(typeof(IWindowsFormsEditorService))
                    as IWindowsFormsEditorService;

                if (editorService == null)
                {
                    // No ui editor service so we cannot edit this object.
                    return value;
                }

                // Just display a native color picker.
                ColorDialog cd = new ColorDialog();
                // The channels are floats scaled by 255 for the dialog, so 0.5 becomes 127; values
                // outside 0 to 1 can fall outside what FromArgb accepts and make it throw.
                XEL.RGB rgb = (XEL.RGB)value;
                cd.Color = System.Drawing.Color.FromArgb(
                    (int)(rgb.A * 255.0f),
                    (int)(rgb.R * 255.0f),
                    (int)(rgb.G * 255.0f),
                    (int)(rgb.B * 255.0f));
                cd.FullOpen = true;
                // The dialog is shown directly rather than through the editor service; the service
                // is only checked for presence.
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    System.Drawing.Color newCol = cd.Color;
                    // Dialog channels are bytes 0 to 255 and are passed to the XNA Color as ints
                    // in R, G, B, A order before conversion to RGB.
                    value = XEL.ColorHelp.ToRGB(
                        new Microsoft.Xna.Framework.Color(
                            (int)newCol.R,
                            (int)newCol.G,
                            (int)newCol.B,
                            (int)newCol.A));
                    context.OnComponentChanged();
                }
            }
            return value;
        }
    }

    /// <summary>
    /// A modal dialog UI type editor for selectors. :)
    /// </summary>
    public sealed class SelectorEditor : ContextSupportUITypeEditor
    {
        public SelectorEditor()
            : base()
        {
        }

        /// <summary>
        /// Indicates whether the UITypeEditor supports painting a
        /// representation of an object's value.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by
        /// the System.Drawing.Design.UITypeEditor.GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            context.OnComponentChanging();
            if (provider != null)
            {
                // We're assuming the associated editor service exists.
                IWindowsFormsEditorService editorService =
                    provider.GetService(typeof(IWindowsFormsEditorService))
                    as IWindowsFormsEditorService;

                if (editorService == null)
                {
                    // No ui editor service so we cannot edit this object.
                    return value;
                }

                // Creates an edit form for this given type.
                IEditorForm editForm = new CriteriaSelectionForm();
                // The selector kind is taken from the selected grid item's property type, since a
                // null value carries no type.
                Type type = GetPropertyGrid(provider).SelectedGridItem.PropertyDescriptor.PropertyType;

                // A null value is replaced with an empty selector of the matching kind so the form
                // has something to edit.
                if (value == null)
                {
                    if (type == typeof(EntitySelector))
                        value = new EntitySelector();
                    else if (type == typeof(ComponentSelector))
                        value = new ComponentSelector();
                }

                editForm.SetData(context, editorService, value);

                // The dialog result is ignored; the form's value is always taken and a change is
                // always reported.
                editorService.ShowDialog(editForm);
                value = editForm.GetValue();

                //KINDA QUICK AND DIRTY DESERIALIZATION!
                object box = null;

                if (type == typeof(EntitySelector))
                    box = new SelectorBox<Entity>
                    {
                        Selector = value as EntitySelector
                    };
                else if (type == typeof(ComponentSelector))
                    box = new SelectorBox<IEntityComponent>
                    {
                        Selector = value as ComponentSelector
                    };
                // Serializing and deserializing through a boxing struct yields a fresh selector
                // detached from the form's instance.
                var json = PlazSharp.Serialization.JSON.Serialize(box, false);

                if (type == typeof(EntitySelector))
                    value = PlazSharp.Serialization.JSON.Deserialize<SelectorBox<Entity>>(json).Selector;
                else if (type == typeof(ComponentSelector))
                    value = PlazSharp.Serialization.JSON.Deserialize<SelectorBox<IEntityComponent>>(json).Selector;

                context.OnComponentChanged();
            }
            return value;
        }

        /// <summary>
        /// Wraps a selector so it can go through the JSON round trip as a typed field.
        /// </summary>
        private struct SelectorBox<T>
        {
            public Selector<T> Selector;
        }
    }

    public class UnlockReqsConverter : StringConvertibleObjectConverter
    {
        public UnlockReqsConverter()
        {
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            UnlockReqs ur = new UnlockReqs();
            // Values are parsed from their text, so any boxed type whose text is an integer is
            // accepted here.
            ur.SinglePlayer =int.Parse( propertyValues["SinglePlayer"].ToString());
            ur.PlayerLevel =int.Parse( propertyValues["PlayerLevel"].ToString());
            ur.Achievements = propertyValues["Achievements"].ToString();
            return ur;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                UnlockReqs ur = new UnlockReqs();
                string[] payload = (value as string).Split(',');
                // "1, 5, Foo" gives SinglePlayer 1, PlayerLevel 5 and Achievements "Foo";
                // int.Parse accepts the leading space left by Split.
                if (payload.Length == 3)
                {
                    ur.SinglePlayer =int.Parse( payload[0].ToString());
                    ur.PlayerLevel = int.Parse(payload[1].ToString());
                    ur.Achievements = payload[2].ToString().Trim();
                    return ur;
                }
                throw new ArgumentException("The input must be in the form: 'a, b, c'.");
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// A modal dialog UI type editor for XNA Color objects. :)
    /// </summary>
    public sealed class XNAColorEditor : UITypeEditor
    {
        public XNAColorEditor()
            : base()
        {
        }

        /// <summary>
        /// Indicates whether the UITypeEditor supports painting a
        /// representation of an object's value.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style indicated by
        /// the System.Drawing.Design.UITypeEditor.GetEditStyle method.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            context.OnComponentChanging();
            if (provider != null)
            {
                // We're assuming the associated editor service exists.
                IWindowsFormsEditorService editorService =
                    provider.GetService(typeof(IWindowsFormsEditorService))
                    as IWindowsFormsEditorService;

                if (editorService == null)
                {
                    // No ui editor service so we cannot edit this object.
                    return value;
                }

                // Just display a native color picker.
                ColorDialog cd = new ColorDialog();
                // With a null value the dialog opens on its default colour instead of unboxing.
                if (value != null)
                {
                    Microsoft.Xna.Framework.Color col = (Microsoft.Xna.Framework.Color)value;
                    // System.Drawing takes alpha first while the XNA constructor below takes it
                    // last.
                    cd.Color = System.Drawing.Color.FromArgb(col.A, col.R, col.G, col.B);
                }
                cd.FullOpen = true;
                if (cd.ShowDialog() == DialogResult.OK)
                {
                    System.Drawing.Color col = cd.Color;
                    value = new Microsoft.Xna.Framework.Color(col.R, col.G, col.B, col.A);
                    context.OnComponentChanged();
                }
            }
            return value;
        }
    }
}
