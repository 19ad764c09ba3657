/*
 * Uses a modal property-grid slot to save an EditorExport's bytes to a file rather than to edit
 * the value. When the value carries data, a save dialog opens with the export's own filter and
 * default extension. The chosen file is then created or overwritten with the export's Data. Errors
 * are shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Yargis;
using System.IO;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Custom editor for EditorExport typed objects.
    /// </summary>
    public sealed class EditorExportEditor : UITypeEditor
    {
        public EditorExportEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                EditorExport export = value as EditorExport;
                // A null value, a value of another type, or an export without data opens nothing.
                if(export != null && export.HasData)
                {
                    SaveFileDialog save = new SaveFileDialog();
                    // The export's filter comes first, so it is the dialog's initial choice, with
                    // an all-files entry appended after it.
                    save.Filter = export.Filter + "|All files (*.*)|*.*";
                    save.DefaultExt = export.DefaultExt;

                    DialogResult d = save.ShowDialog();
                    if(d == DialogResult.OK)
                    {
                        string filename = save.FileName;

                        // FileMode.Create truncates an existing file of that name before writing.
                        using(FileStream fs = new FileStream(filename, FileMode.Create))
                        {
                            byte[] data = export.Data;
                            fs.Write(data, 0, data.Length);
                        }

                    }
                    save.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("[CS_EditorExportEditor] Error: " + ex.ToString(), "Editor Export Editor Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The value is handed back unchanged, whether or not it was saved.
            return value;
        }
    }
}
