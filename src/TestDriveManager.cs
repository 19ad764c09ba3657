/*
 * Runs a test drive of the edited level. StartTestDrive saves the editor's level and camera,
 * replaces the global session with a GameSession playing a copy, and hooks
 * RestoreLevelAfterTestDrive to the session's end event. When the session ends, that method
 * rebuilds an EditorSession around the saved level and restores the camera. Static fields carry
 * the state between the two calls. EditorServiceContext lets a type editor show modal dialogs
 * owned by a window and records whether the value changed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PlazSharp.Serialization;
using Yargis;

internal static class TestDriveManager
{
    /// <summary>
    /// Camera state captured from the editor session before the test drive, and restored afterward.
    /// </summary>
    static Tuple<bool, Microsoft.Xna.Framework.Vector3, Microsoft.Xna.Framework.Vector3> camData = null;
    /// <summary>
    /// Non-null only while a test drive runs; it is reset at the end, so a repeated end event does
    /// nothing.
    /// </summary>
    static Level levelRunning = null;
    static EditorContext _selnerexEditor;

    public static void RestoreLevelAfterTestDrive()
    {
        if (levelRunning != null)
        {
            LuaGamePlay.EnableSwitchLevel = true;

            if (Global.Session != null)
            {
                // Each player whose scores count as a game winner is written to the console before
                // the game session is disposed.
                for (int i = 0; i < Global.Session.Players.Count; i++)
                    if (Global.Session.Players[i].currentTotalScores.IsGameWinner(Global.Session.Players))
                        Console.WriteLine(EditorStrings.MiscDesignerDialogsConsoleWrite_PlayerScoreAsPlayer + Global.Session.Players[i]);

                Global.Session.Dispose();
            }

            var newLevelSession = new EditorSession();
            newLevelSession.Players.Add(Global.ActivePlayer);
            // The game played a second Level built from this one, so the editor gets back the
            // level as it was before the drive.
            newLevelSession.Level = levelRunning;
            Global.Session = newLevelSession;
            Global.Session.StartSession();

            Global.Game.CenterText.Clear();

            newLevelSession.RestoreCameraState(camData);

            _selnerexEditor.OnStartNewLevelSession();
            // The session end event may fire on a thread other than the UI thread, so EndTestDrive
            // is marshalled onto the editor's thread.
            if (_selnerexEditor.InvokeRequired)
                _selnerexEditor.Invoke(new MethodInvoker(_selnerexEditor.EndTestDrive));
            else
                _selnerexEditor.EndTestDrive();

            levelRunning = null;
            camData = null;
        }
    }

    public static bool StartTestDrive(EditorContext selnerexEditor)
    {
        Console.WriteLine("PlayLevel");
        var selnerexSession = Global.Session as EditorSession;
        // The editor state is flushed into the level first, so the non-ASCII scan and the copies
        // reflect the latest edits.
        selnerexSession.SaveToLevel();
        selnerexSession.OnSerialize();

        if (YargisEditor.Properties.Settings.Default.LoadSave_ScanNonASCII)
        {
            var levelBuffer = JSON.Serialize(selnerexSession.Level, false);
            var count = levelBuffer.Count(c => c > 127);
            if (count > 0)
            {
                var choice = MessageBox.Show(selnerexEditor, EditorStrings.NonASCIIDialog_TestDrive_Message_Part2, EditorStrings.NonAsciiDialog_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                // Declining the warning returns false before any objects are reset or the session
                // is replaced.
                if (choice != DialogResult.Yes)
                    return false;
            }
        }

        selnerexSession.ResetObjects();

        var level = Global.Session.Level;

        // The camera is captured while the EditorSession is still the global session.
        camData = selnerexSession.SaveCameraState();

        TestDriveManager._selnerexEditor = selnerexEditor;
        selnerexEditor.OnStartNewLevelSession();

        Global.Session = null;

        levelRunning = new Level(level);

        var tempSession = new GameSession();
        tempSession.Players.Add(Global.ActivePlayer);
        if (YargisEditor.Properties.Settings.Default.TestDrive_SpawnAI)
            tempSession.Players.AddAIPlayer();
        // Two levels are built: levelRunning is kept for restoring, and a separate one built from
        // it goes to the game session.
        tempSession.Level = new Level(levelRunning);
        Global.Session = tempSession;

        // Level switching is turned off for the drive and turned back on in
        // RestoreLevelAfterTestDrive.
        LuaGamePlay.EnableSwitchLevel = false;
        Global.Session.OnSessionEnd += new OnSessionEnd(RestoreLevelAfterTestDrive);
        Global.Session.StartSession();

        // The HUD is shown or hidden according to the TestDrive_ShowUI setting.
        Global.GUI.Screen = new HudScreen(global::YargisEditor.Properties.Settings.Default.TestDrive_ShowUI);

        return true;
    }
}

/// <summary>
/// Serves as both context and service provider for a single property edit. The only service it
/// offers is modal dialog display; drop-down editing throws NotSupportedException.
/// </summary>
internal sealed class EditorServiceContext : ITypeDescriptorContext, IServiceProvider, System.Windows.Forms.Design.IWindowsFormsEditorService
{
    private readonly System.Windows.Forms.IWin32Window owner;
    private readonly object instance;
    private readonly PropertyDescriptor _propDesc;
    /// <summary>
    /// Set by OnComponentChanged; callers read IsValueChanged after the editor returns to learn
    /// whether to apply the value.
    /// </summary>
    private bool valueChanged = false;

    public EditorServiceContext(System.Windows.Forms.IWin32Window owner, object instance, PropertyDescriptor propDesc)
    {
        this.owner = owner;
        this.instance = instance;
        this._propDesc = propDesc;

        this.SetValueChanged(false);
    }

    public bool IsValueChanged()
    {
        return this.valueChanged;
    }

    private void SetValueChanged(bool value)
    {
        this.valueChanged = value;
    }

    public IContainer Container
    {
        get { return null; }
    }

    public object Instance
    {
        get { return this.instance; }
    }

    public void OnComponentChanged()
    {
        this.SetValueChanged(true);
    }

    public PropertyDescriptor PropertyDescriptor
    {
        get { return this._propDesc; }
    }

    /// <summary>
    /// Always allows the change.
    /// </summary>
    public bool OnComponentChanging()
    {
        return true;
    }

    object IServiceProvider.GetService(Type t)
    {
        // Only the Windows Forms editor service is returned; any other service request gets null.
        if (t.Equals(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService)))
            return this;
        else
            return null;
    }

    //Services
    System.Windows.Forms.DialogResult System.Windows.Forms.Design.IWindowsFormsEditorService.ShowDialog(System.Windows.Forms.Form dialog)
    {
        // The dialog is shown modally, owned by the window given to the constructor.
        return dialog.ShowDialog(this.owner);
    }

    void System.Windows.Forms.Design.IWindowsFormsEditorService.CloseDropDown()
    {
        throw new NotSupportedException();
    }

    void System.Windows.Forms.Design.IWindowsFormsEditorService.DropDownControl(System.Windows.Forms.Control control)
    {
        throw new NotSupportedException();
    }
}
