using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using YargisEditor.PropertySupport;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using XEL;
using Microsoft.Xna.Framework.Graphics;
using Yargis;
using Yargis.Components;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Custom editor from the property grid for components.
    /// </summary>
    public sealed class ComponentEditor : ContextSupportUITypeEditor
    {
        public ComponentEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext e)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Replaces the selected entity's whole component set with the one edited in the dialog.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext e, IServiceProvider m, object s)
        {
            e.OnComponentChanging();
            if (m != null)
            {
                IWindowsFormsEditorService edit = m.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (edit == null)
                    return s;


                IEditorForm form = new ComponentEditorForm();
                // The entity comes from the grid's selected object, not from the value passed in,
                // so the grid must be showing an Entity.
                Entity entity = GetPropertyGrid(m).SelectedObject as Entity;
                form.SetData(e, edit, entity);

                DialogResult dr = edit.ShowDialog(form);
                if (dr == DialogResult.OK)
                {
                    s = form.GetValue();

                    Entity editedEntity = s as Entity;
                    s = editedEntity.Components;

                    // Old components are destroyed before the reference is swapped so they release
                    // their resources.
                    entity.Components.Destroy();
                    entity.Components = editedEntity.Components; //!< Make sure the reference is updated.

                    e.OnComponentChanged();
                }
                // Ownership and instancing run even after a cancel, so the existing components are
                // re-bound too.
                entity.Components.SetOwner(entity);
                entity.Components.OnInstance();
            }
            return s;
        }
    }
}
