/*
 * Edits a generic list of type T whose first generic argument is the element type. By default it
 * opens a modal CollectionEditorForm built for that element type by reflection. When the property
 * carries IDEditorListIgnoreAttribute, it defers to an EnhancedCollectionEditor instead, with a
 * dedicated subclass for lists of Objective.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using YargisEditor.PropertySupport;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Yargis;

namespace YargisEditor.PropertySupport.IDs
{
    /// <summary>
    /// IDList editor.
    /// </summary>
    public sealed class IDListEditor<T> : ContextSupportUITypeEditor
    {
        public IDListEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The style follows the path EditValue will take: the collection editor's own style
            // for marked properties, modal otherwise.
            if (context.PropertyDescriptor.Attributes.Contains(new IDEditorListIgnoreAttribute()))
            {
                var type = typeof(Builtins.EnhancedCollectionEditor); //!< Never call attribute constructor.
                Builtins.EnhancedCollectionEditor editor = Activator.CreateInstance(type, typeof(T)) as Builtins.EnhancedCollectionEditor;
                return editor.GetEditStyle(context);
            }
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            context.OnComponentChanging();
            if (provider != null)
            {
                IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (editorService == null)
                    return value;

                // T must be generic, e.g. List<Objective> gives Objective; a non-generic T has no
                // argument at index 0, so this throws.
                Type type = typeof(T).GetGenericArguments()[0];

                if (context != null && !context.PropertyDescriptor.Attributes.Contains(new IDEditorListIgnoreAttribute()))
                {
                    // Example: an element type of Objective builds
                    // CollectionEditorForm<Objective>, which is then used only through its
                    // IValueForm members.
                    Type listType = typeof(CollectionEditorForm<>).MakeGenericType(type);
                    IValueForm f = Activator.CreateInstance(listType) as IValueForm;
                    f.Text = value.ToString(); //!< ToString is OK; titles are expected to be strings in CollectionEditor, hence inheriting it...
                    f.SetData(context, editorService, value);

                    // On OK the form's value replaces the property value; on cancel the incoming
                    // value is returned.
                    DialogResult dr = editorService.ShowDialog(f);
                    if (dr == DialogResult.OK)
                    {
                        value = f.GetValue();
                    }
                    f.Dispose();
                }
                else
                {
                    Builtins.EnhancedCollectionEditor ed;
                    if (type == typeof(Yargis.Objective))
                    {
                        ed = new ObjectiveCollectionEditor();
                    }
                    else
                    {
                        var t = typeof(Builtins.EnhancedCollectionEditor);
                        // Built by reflection with typeof(T) as the constructor argument, the same
                        // way GetEditStyle builds it for marked properties.
                        ed = Activator.CreateInstance(t, typeof(T)) as Builtins.EnhancedCollectionEditor;
                    }
                    value = ed.EditValue(context, provider, value);
                }
                // Raised after either path, whether or not the value changed.
                context.OnComponentChanged();
            }
            return value;
        }
    }

    /// <summary>
    /// Objectives editors - fixed parameters because of it's static nature.
    /// </summary>
    public sealed class ObjectiveCollectionEditor : Builtins.EnhancedCollectionEditor
    {
        /// <summary>
        /// Always configured for List&lt;Objective&gt;, whatever list type the caller holds.
        /// </summary>
        public ObjectiveCollectionEditor()
            : base(typeof(List<Yargis.Objective>))
        {

        }

        /// <summary>
        /// Items are created through their public parameterless constructor.
        /// </summary>
        protected override object CreateInstance(Type itemType)
        {
            return Activator.CreateInstance(itemType);
        }
    }
}
