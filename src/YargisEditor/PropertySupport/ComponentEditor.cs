/*
 * Edits the components of the Entity selected in the hosting property grid through a modal
 * ComponentEditorForm. On OK, the form's edited entity supplies a new component collection: the
 * old one is destroyed and the selected entity takes the new one. After OK or cancel, the entity's
 * current collection is re-owned and re-instanced.
 */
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

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Raised first, so the change notification brackets the whole edit.
            context.OnComponentChanging();
            if (provider != null)
            {
                IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (editorService == null)
                    return value;


                IEditorForm form = new ComponentEditorForm();
                // The entity comes from the grid that hosts this edit, found through the editor
                // service, not from the property value.
                Entity entity = GetPropertyGrid(provider).SelectedObject as Entity;
                form.SetData(context, editorService, entity);

                DialogResult dr = editorService.ShowDialog(form);
                if (dr == DialogResult.OK)
                {
                    value = form.GetValue();

                    Entity editedEntity = value as Entity;
                    // The property value becomes the edited entity's collection, the same
                    // reference that is assigned to the entity below.
                    value = editedEntity.Components;

                    // The previous collection is destroyed before it is replaced.
                    entity.Components.Destroy();
                    entity.Components = editedEntity.Components; //!< Make sure the reference is updated.

                    context.OnComponentChanged();
                }
                // Runs after both OK and cancel, so whichever collection the entity now holds is
                // bound to it again.
                entity.Components.SetOwner(entity);
                entity.Components.OnInstance();
            }
            return value;
        }
    }
}
