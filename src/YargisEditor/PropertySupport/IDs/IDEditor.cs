using System;
using System.ComponentModel;
using YargisEditor.PropertySupport;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace YargisEditor.PropertySupport.IDs
{
    /// <summary>
    /// IDEditor - for viewing non-indexable ids.
    /// </summary>
    public sealed class IDEditor : ContextSupportUITypeEditor
    {
        TypeSelectorControl _selector;

        /// <summary>
        /// One drop-down control is built per editor and reused for every edit.
        /// </summary>
        public IDEditor(Type idType)
            : base()
        {
            _selector = new TypeSelectorControl(idType, true);
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext e)
        {
            return base.GetPaintValueSupported(e);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext e)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override bool IsDropDownResizable
        {
            get
            {
                return false;
            }
        }

        public override object EditValue(ITypeDescriptorContext e, IServiceProvider m, object s)
        {
            if (m != null)
            {
                IWindowsFormsEditorService edit = m.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (edit == null)
                    return s;

                // The control is primed with the current value before being shown, then read back
                // after the drop-down closes.
                _selector.BeginEdit(e, edit, s);

                edit.DropDownControl(_selector);
                s = _selector.GetEditedValue();
            }
            return s;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            base.PaintValue(e);
        }
    }
}
