/*
 * Wraps one open dialog and one save dialog that share a parent control and a file filter. Each
 * successful open or save points the other dialog's starting folder at the folder just used, so
 * the two dialogs follow each other between calls.
 */
using System.Windows.Forms;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Yargis.Auxiliary;

public sealed class FileDialogHelper
{
    #region Fields
    private Control Parent;
    private OpenFileDialog OpenFileDlg;
    private SaveFileDialog SaveFileDlg;
    #endregion

    #region Constructors

    public FileDialogHelper(Control parent)
    {
        this.Parent = parent;

        //Set up the dialogs.
        this.OpenFileDlg = new OpenFileDialog();
        this.OpenFileDlg.Title = Language.Handle_OpenWindowTitle;
        this.OpenFileDlg.Filter = Language.HandleFilter;

        this.SaveFileDlg = new SaveFileDialog();
        this.SaveFileDlg.Title = Language.Handle_SaveWindowTitle;
        this.SaveFileDlg.Filter = Language.HandleFilter;
    }

    #endregion

    #region Member Functions

    public string OpenText()
    {
        //Prompt the user to open a file.
        if (OpenFileDlg.ShowDialog(this.Parent) == DialogResult.OK &&
            File.Exists(OpenFileDlg.FileName))
        {
            // Saving then starts in the folder the text was read from.
            SaveFileDlg.InitialDirectory = new FileInfo(OpenFileDlg.FileName).DirectoryName;
            return File.ReadAllText(OpenFileDlg.FileName);
        }

        // Returns null when the dialog is cancelled or the chosen file no longer exists.
        return null;
    }

    public void SaveText(string text)
    {
        //Get a file name to use.
        if (SaveFileDlg.ShowDialog(this.Parent) == DialogResult.OK)
        {
            // Opening then starts in the folder that was just written.
            OpenFileDlg.InitialDirectory = new FileInfo(SaveFileDlg.FileName).DirectoryName;
            File.WriteAllText(SaveFileDlg.FileName, text);
        }
    }
    #endregion
}
