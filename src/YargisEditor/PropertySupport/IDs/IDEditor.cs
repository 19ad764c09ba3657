/*
 * Edits an id value through a drop-down TypeSelectorControl, created once in the constructor for
 * the given id type and reused for every edit. Each edit primes the control with the context,
 * editor service and current value. It then shows the control in the grid's drop-down and reads
 * the result back once the drop-down closes.
 */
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
        /// <summary>
        /// Shared across edits; BeginEdit is called with the current value before each showing.
        /// </summary>
        TypeSelectorControl _selector;

        public IDEditor(Type idType)
            : base()
        {
            _selector = new TypeSelectorControl(idType, true);
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return base.GetPaintValueSupported(context);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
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

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider != null)
            {
                IWindowsFormsEditorService editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                if (editorService == null)
                    return value;

                _selector.BeginEdit(context, editorService, value);

                // DropDownControl blocks until the drop-down closes, so the value read next is the
                // final choice.
                editorService.DropDownControl(_selector);
                value = _selector.GetEditedValue();
            }
            return value;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            base.PaintValue(e);
        }
    }
}
