using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using YargisEditor.PropertySupport;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// UITypeEditor property which supports editor context. PropertyGrid instance may have to be set before anything else.
    /// EG. PropertyGrid property editForm = new PropertyGrid(); 
    ///     editForm.CreateControl(); <- This way the static editor will have a reference.
    /// </summary>
    public class ContextSupportUITypeEditor : UITypeEditor
    {
        /// <summary>
        /// Internal propertygrid control. Use this instead of the static reference.
        /// </summary>
        internal System.Windows.Forms.PropertyGrid propertyGrid;

        public ContextSupportUITypeEditor()
            : base()
        {
        }

        /// <summary>
        /// Prefers the grid that hosts the current edit, falling back to the grid assigned to this
        /// editor. Editors pass the service provider of EditValue, which serves the grid's editor
        /// service (Mono's grid serves it there only, not through the context).
        /// </summary>
        protected System.Windows.Forms.PropertyGrid GetPropertyGrid(IServiceProvider provider)
        {
            return FindPropertyGrid(provider, propertyGrid);
        }

        internal static System.Windows.Forms.PropertyGrid FindPropertyGrid(IServiceProvider provider, System.Windows.Forms.PropertyGrid fallback)
        {
            // The editor service is cast to Control; when it is one, the grid it sits in (Mono's
            // grid view sits in a border control inside the grid) is taken as the hosting grid.
            if (provider != null)
            {
                Control control = (provider.GetService(typeof(IWindowsFormsEditorService))) as Control;
                if (control != null)
                {
                    // Returns null rather than falling back when the service control is not in a
                    // PropertyGrid.
                    while (control.Parent != null && !(control.Parent is PropertyGrid)) control = control.Parent;
                    return control.Parent as PropertyGrid;
                }
            }
            if (fallback != null)
                return fallback;
            return null;
        }
    }
}
