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

        /// <summary>
        /// Properties marked to ignore the ID list use the collection editor's style; all others
        /// get a modal dialog.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext e)
        {
            if (e.PropertyDescriptor.Attributes.Contains(new IDEditorListIgnoreAttribute()))
            {
                var type = typeof(Builtins.EnhancedCollectionEditor); //!< Never call attribute constructor.
                Builtins.EnhancedCollectionEditor editor = Activator.CreateInstance(type, typeof(T)) as Builtins.EnhancedCollectionEditor;
                return editor.GetEditStyle(e);
            }
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext e, IServiceProvider m, object s)
        {
            e.OnComponentChanging();
            if (m != null)
            {
                IWindowsFormsEditorService edit = m.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (edit == null)
                    return s;

                // T must be a generic type; its first type argument selects the item type for the
                // list form.
                Type type = typeof(T).GetGenericArguments()[0];

                if (e != null && !e.PropertyDescriptor.Attributes.Contains(new IDEditorListIgnoreAttribute()))
                {
                    Type listType = typeof(CollectionEditorForm<>).MakeGenericType(type);
                    IValueForm f = Activator.CreateInstance(listType) as IValueForm;
                    // Throws when the current value is null.
                    f.Text = s.ToString(); //!< ToString is OK; titles are expected to be strings in CollectionEditor, hence inheriting it...
                    f.SetData(e, edit, s);

                    DialogResult dr = edit.ShowDialog(f);
                    if (dr == DialogResult.OK)
                    {
                        s = f.GetValue();
                    }
                    f.Dispose();
                }
                else
                {
                    Builtins.EnhancedCollectionEditor ed;
                    // Objective lists use a dedicated editor; other lists get a collection editor
                    // constructed for T.
                    if (type == typeof(Yargis.Objective))
                    {
                        ed = new ObjectiveCollectionEditor();
                    }
                    else
                    {
                        var t = typeof(Builtins.EnhancedCollectionEditor);
                        ed = Activator.CreateInstance(t, typeof(T)) as Builtins.EnhancedCollectionEditor;
                    }
                    s = ed.EditValue(e, m, s);
                }
                // Raised even when the dialog was cancelled.
                e.OnComponentChanged();
            }
            return s;
        }
    }

    /// <summary>
    /// Objectives editors - fixed parameters because of it's static nature.
    /// </summary>
    public sealed class ObjectiveCollectionEditor : Builtins.EnhancedCollectionEditor
    {
        public ObjectiveCollectionEditor()
            : base(typeof(List<Yargis.Objective>))
        {

        }

        /// <summary>
        /// Creates items through their parameterless constructor.
        /// </summary>
        protected override object CreateInstance(Type itemType)
        {
            return Activator.CreateInstance(itemType);
        }
    }
}
