/*
 * Handles the editor's level file life cycle: new, open, save and save-as. It tracks the current
 * path and an unsaved-changes flag, and both feed the window title through the editor's
 * UpdateTitle. Every action that replaces the level first calls ConfirmDiscardChanges, which may
 * itself save. Loading and saving serialize the Level of the EditorSession held in Global.Session
 * as JSON, and that shared session is what these methods swap out. The last dialog directory is
 * kept in the application Settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlazSharp.Serialization;
using XEL;
using Yargis;
using Settings = YargisEditor.Properties.Settings;

public sealed class LevelFileManager
{
    #region Fields

    private EditorContext _selnerexEditor;
    /// <summary>
    /// Null means the level has no file yet: GetTitle shows the no-name string, and SaveLevel sends
    /// the save through SaveLevelAs.
    /// </summary>
    private string filepath;

    private OpenFileDialog openFileDialog;
    private SaveFileDialog saveFileDialog;

    /// <summary>
    /// Set by MarkModified; cleared only by a new level, a successful load, or a completed write.
    /// </summary>
    private bool _hasChanges;
    #endregion

    #region Methods

    public LevelFileManager(EditorContext selnerexEditor)
    {
        this.openFileDialog = new OpenFileDialog();
        this.openFileDialog.Filter = Yargis.EditorStrings.SaveLoadOpenFileDialogFilter;

        this.saveFileDialog = new SaveFileDialog();
        this.saveFileDialog.Filter = Yargis.EditorStrings.SaveLoadSaveFileDialogFilter;

        _selnerexEditor = selnerexEditor;

        // On first run the dialog location is seeded with the storage container path, so
        // ShowAppropriateDialog has a directory to start in.
        if (string.IsNullOrEmpty(Settings.Default.LoadSave_DialogLocation))
        {
            string defaultLevelPath = FileNames.StorageContainerPath;
            Settings.Default.LoadSave_DialogLocation = defaultLevelPath;
        }
        // The field is assigned directly rather than through SetFilepath, so the editor is not
        // asked to update its title during construction.
        this.filepath = null;
        UnsetChangesToCache();
    }

    public string GetFilePath()
    {
        return this.filepath;
    }

    /// <summary>
    /// Every path change refreshes the title, because GetTitle shows the file name.
    /// </summary>
    private void SetFilepath(string value)
    {
        this.filepath = value;
        this._selnerexEditor.UpdateTitle();
    }

    public bool IsModified()
    {
        return this._hasChanges;
    }

    private void UnsetChangesToCache()
    {
        this._hasChanges = false;
    }

    public string GetTitle()
    {
        // For example, a path of C:\levels\cave.json with unsaved edits gives "cave.json" followed
        // by the changes-made suffix.
        return ((GetFilePath() == null) ? Yargis.EditorStrings.File_SaveLoad_NoName : new FileInfo(GetFilePath()).Name)
                + (IsModified() ? Yargis.EditorStrings.File_SaveLoad_ChangesMade : String.Empty);
    }

    public void MarkModified()
    {
        this._hasChanges = true;
        this._selnerexEditor.UpdateTitle();
    }

    private void ClearSessionState()
    {
        UnsetChangesToCache();
        this._selnerexEditor.UpdateTitle();
    }

    /// <summary>
    /// Clears the preview image and then disposes the session; it does nothing when there is no
    /// session or no level.
    /// </summary>
    private void DisposeExistingLevel()
    {
        if (Global.Session != null && Global.Session.Level != null)
        {
            Global.Session.Level.Preview.SetLevelPreview(null);
            Global.Session.Dispose();
        }
    }

    /// <summary>
    /// Returns true when the caller must abort and false when it may go on; an unmodified level
    /// always returns false.
    /// </summary>
    internal bool ConfirmDiscardChanges()
    {
        var result = false;

        if (this.IsModified())
        {
            // When the global session is not an EditorSession, no save is offered: OK goes on and
            // discards the changes, while Cancel aborts.
            if (!(Global.Session is EditorSession))
            {
                var choice = MessageBox.Show(_selnerexEditor, Yargis.EditorStrings.LevelHasUnsavedModificationsAppExitPrompt + (GetFilePath() == null ? Yargis.EditorStrings.File_SaveLoad_NoName : GetFilePath()) + ".", Yargis.EditorStrings.UnsavedChangesDialog_Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (choice == DialogResult.OK)
                    return false;
                else
                    return true;
            }
            else
            {
                // Inside the editor the user picks Yes to save first, No to discard, or Cancel to
                // abort.
                var choice = MessageBox.Show(_selnerexEditor, Yargis.EditorStrings.LevelHasUnsavedModificationsAppExitPrompt + (GetFilePath() == null ? Yargis.EditorStrings.File_SaveLoad_NoName : GetFilePath()) + ".\nContinue?", Yargis.EditorStrings.UnsavedChangesDialog_Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                switch (choice)
                {
                    case DialogResult.No:
                        break; // continue without saving

                    case DialogResult.Yes:
                        {
                            if (GetFilePath() == null)
                            {
                                SaveLevelAs();
                                // User cancels, so we cancel.
                                if (GetFilePath() == null)
                                    result = true;
                            }
                            else
                                SaveLevel();
                            // A save that failed (its error was shown) leaves the level modified,
                            // so the action is aborted too.
                            if (IsModified())
                                result = true;
                        }
                        break;

                    case DialogResult.Cancel:
                        result = true;
                        break;
                }
            }
        }

        return result;
    }

    public void NewLevel()
    {
        if (ConfirmDiscardChanges() == false)
        {
            DisposeExistingLevel();

            // The new session gets the active player and a freshly built test level before it is
            // started and the editor is notified.
            var session = new EditorSession();
            session.Players.Add(Global.ActivePlayer);
            session.Level = Test.BuildTestLevel(Global.Game.ObjectTypesStore);
            Global.Session = session;
            Global.Session.StartSession();
            this._selnerexEditor.OnStartNewLevelSession();

            SetFilepath(null);

            ClearSessionState();
        }
    }

    /// <summary>
    /// When remembering the location is enabled, the dialog opens in the stored directory, and
    /// after OK the chosen file's directory is stored; for example, choosing D:\maps\a.lvl stores
    /// D:\maps.
    /// </summary>
    private DialogResult ShowAppropriateDialog(FileDialog saveloadDialog)
    {
        if (Settings.Default.LoadSave_DialogShouldSaveLocation)
            saveloadDialog.InitialDirectory = Settings.Default.LoadSave_DialogLocation;

        var dlgResult = saveloadDialog.ShowDialog();
        if (Settings.Default.LoadSave_DialogShouldSaveLocation && dlgResult == DialogResult.OK)
        {
            Settings.Default.LoadSave_DialogLocation = new FileInfo(saveloadDialog.FileName).DirectoryName;
            Settings.Default.Save();
        }

        return dlgResult;
    }

    public void OpenLevel()
    {
        if (ConfirmDiscardChanges() == false)
        {
            if (ShowAppropriateDialog(this.openFileDialog) == DialogResult.OK)
                LoadLevelFromFile(this.openFileDialog.FileName);
        }
    }

    public void LoadLevelFromFile(string path)
    {
        // The current editor session is kept in this local and flushed to its level before
        // anything is disposed, so the catch block can restart it if loading fails.
        var selnerexSession = Global.Session as EditorSession;
        selnerexSession.SaveToLevel();
        selnerexSession.Level.OnSerialize();
        try
        {
            DisposeExistingLevel();

            // Once the session is null, the catch block can tell whether a new session was
            // installed before the failure, a file that cannot be read included.
            Global.Session = null; // Just in case

            // A failure while reading, deserializing or running OnDeserialize leaves
            // Global.Session null, so the old session is put back.
            var levelText = System.IO.File.ReadAllText(path);

            var newLevelSession = new EditorSession();
            newLevelSession.Players.Add(Global.ActivePlayer);

            newLevelSession.Level = JSON.Deserialize<Level>(levelText);
            newLevelSession.Level.OnDeserialize();

            Global.Session = newLevelSession;
            Global.Session.StartSession();
            this._selnerexEditor.OnStartNewLevelSession();

            SetFilepath(path);

            ClearSessionState();
        }
        catch (Exception exc)
        {
            // If the failure came after the new session was installed, that session stays and only
            // the error is shown.
            if (Global.Session == null)
            {
                Global.Session = selnerexSession;
                Global.Session.StartSession();
                this._selnerexEditor.OnStartNewLevelSession();
            }
            MessageBox.Show(_selnerexEditor, Yargis.EditorStrings.FileOpenError_GenericExceptionMessage + exc.ToString(), Yargis.EditorStrings.FileOpenError_Header, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Writes the level to the current path. A null path goes to SaveLevelAs, which calls back here
    /// once a path is chosen. Any exception is caught and shown, and the modified flag stays set,
    /// which ConfirmDiscardChanges relies on.
    /// </summary>
    public void SaveLevel()
    {
        try
        {
            if (GetFilePath() == null)
                SaveLevelAs();
            else
            {
                // Only the file name part is checked, not the directory.
                MiscUtils.ThrowOnIllegalPath(new FileInfo(GetFilePath()).Name);

                if (Global.Session is EditorSession)
                {
                    var selnerexSession = Global.Session as EditorSession;
                    selnerexSession.SaveToLevel();

                    var levelFileInfo = new FileInfo(GetFilePath());
                    // An existing read-only file stops the save after the message, and the level
                    // stays marked modified.
                    if (levelFileInfo.Exists && levelFileInfo.IsReadOnly)
                    {
                        MessageBox.Show(_selnerexEditor, Yargis.EditorStrings.SaveLoad_LevelIsReadonlyMessage, Yargis.EditorStrings.SaveLoad_LevelIsReadonlyMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The preview is rendered from the live session, and a copy of the result is
                    // stored on the level.
                    if (selnerexSession.Level.Preview.AutoGenerateLevelPreview)
                        selnerexSession.Level.Preview.SetLevelPreview(PreviewRenderer.RenderPreview(selnerexSession, true).Copy());

                    // The version is bumped once on every save attempt that gets this far.
                    if (selnerexSession.Level.Preview.AutoIncrementVersion)
                        selnerexSession.Level.Preview.Version++;

                    selnerexSession.Level.Preview.LastModified = DateTime.UtcNow;

                    selnerexSession.Level.OnSerialize();
                    var jsonBuffer = JSON.Serialize(selnerexSession.Level, false);

                    if (Settings.Default.LoadSave_ScanNonASCII)
                    {
                        // Counts characters above 127, which lie outside ASCII; this is only a
                        // warning and the save goes ahead.
                        var count = jsonBuffer.Count(c => c > 127);
                        if (count > 0)
                            MessageBox.Show(_selnerexEditor, Yargis.EditorStrings.SaveLoadSaveLoad_NonAsciiCharactersInLevel, Yargis.EditorStrings.NonAsciiDialog_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // The modified flag is cleared only after the write returns without throwing.
                    File.WriteAllText(GetFilePath(), jsonBuffer);
                    ClearSessionState();
                }
                else
                    throw new System.InvalidOperationException(Yargis.EditorStrings.LevelSaveWeirdState);
            }

        }
        catch (Exception e)
        {
            MessageBox.Show(_selnerexEditor, Yargis.EditorStrings.FileSaveError_GenericExceptionMessage + e.ToString(), Yargis.EditorStrings.FileOpenError_Header, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public void SaveLevelAs()
    {
        if (ShowAppropriateDialog(this.saveFileDialog) == DialogResult.OK)
        {
            // The path is set before saving, so a failed save still leaves the new name as the
            // current file. A cancelled dialog leaves the path null, which ConfirmDiscardChanges
            // detects.
            SetFilepath(this.saveFileDialog.FileName);
            SaveLevel();
        }
    }
    #endregion
}
