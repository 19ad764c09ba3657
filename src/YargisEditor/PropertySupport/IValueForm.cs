/*
 * Base form for modal value editors. Callers pass the edit context, editor service and value in
 * through SetData before showing the form, and read the result with GetValue after OK. The
 * defaults do nothing and return null; subclasses override them.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Custom Modal value editor.
    /// </summary>
    public class IValueForm : Form
    {
        public IValueForm()
            : base()
        {

        }

        public virtual void SetData(ITypeDescriptorContext context, IWindowsFormsEditorService service, object value)
        {
        }

        public virtual object GetValue()
        {
            return null;
        }
    }
}
