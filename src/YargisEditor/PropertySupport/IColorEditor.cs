/*
 * Edits an IColor through the standard colour dialog. The current value is converted to RGB and
 * scaled from 0..1 components to 0..255 for the dialog. On OK, the chosen colour's bytes are
 * passed to ColorHelp.ToRGB to form the new value. The component-change notifications wrap the
 * edit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using YargisEditor.PropertySupport;
using System.Drawing.Design;
using System.ComponentModel.Design;
using XEL;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Custom Editor for IColor objects.
    /// </summary>
    public sealed class IColorEditor : UITypeEditor
    {
        public IColorEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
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

                ColorDialog cd = new ColorDialog();
                RGB col;
                if (value != null)
                {
                    // Components are multiplied by 255 and truncated, e.g. 0.5 becomes 127. Values
                    // outside 0..1 fall outside the 0..255 range that Color.FromArgb accepts, and
                    // it throws. A null value opens the dialog at its default colour.
                    col = (value as IColor).ToRGB();
                    cd.Color = System.Drawing.Color.FromArgb((int)(col.A * 255),
                        (int)(col.R * 255),
                        (int)(col.G * 255),
                        (int)(col.B * 255));
                }
                cd.FullOpen = true;

                // Shown directly rather than through the editor service, which only has to be
                // present.
                DialogResult dr = cd.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    System.Drawing.Color c = cd.Color;
                    value = XEL.ColorHelp.ToRGB(new Microsoft.Xna.Framework.Color(c.R, c.G, c.B, c.A));

                    context.OnComponentChanged();
                }
                cd.Dispose();
            }
            return value;
        }
    }
}
