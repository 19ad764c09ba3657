/*
 * Runs the level editor window. A game renders into a picture box, and around it sit a ribbon of
 * commands, a virtual list of the level's objects and a property grid for the current selection.
 * Keys, mouse actions and drops on the viewport become camera speeds, selection changes and entity
 * edits on the active EditorSession; GetActiveSession returns that session only while the game's
 * session is one, so most handlers check it first. Selection changes go through ApplySelection,
 * which updates the grid, the ribbon, the session's SelectedEntities and then the list view rows
 * and the label. Grid and view options move between Settings.Default, the controls and the session
 * through LoadSettingsIntoControls and SaveSettings, and edits report to
 * LevelFileManager.MarkModified. A test drive disables most of the editing UI until EndTestDrive
 * turns it back on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PlazControls;

using Yargis;
using Yargis.Components;

using YargisEditor;
using YargisEditor.PropertySupport;
using YargisEditor.UI.Utility;
using YargisEditor.Properties;

using GraphicsExtensions = XEL.GraphicsExtensions;
using Vector2 = Microsoft.Xna.Framework.Vector2;
using Vector3 = Microsoft.Xna.Framework.Vector3;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;

/// <summary>
/// InitializeComponent builds the controls and wires their events. The game is created only after
/// that, because it renders into gameViewport's handle.
/// </summary>
public sealed class EditorContext : Form
{
    /// <summary>
    /// True while LoadSettingsIntoControls writes stored settings into controls. SaveSettings
    /// returns early then, so the change events raised by those writes do not save half-loaded
    /// values.
    /// </summary>
    private bool _resettingControls;
    private IContainer components;
    internal PictureBox gameViewport;
    private ListView listViewObjects;
    private PropertyGrid Properties;
    private EnhancedRibbon ribbonMenu;
    private RibbonTab ribbonTabFile;
    private RibbonGroupBox rbbtngrpFile;
    private RibbonButton rbbtnNew;
    private RibbonButton rbbtnOpen;
    private RibbonButton rbbtnSave;
    private RibbonTab ribbonTabObjects;
    private RibbonTab ribbonTabView;
    private RibbonGroupBox rbbtngrpObjects;
    private RibbonButton rbbtnDuplicate;
    private RibbonButton rbbtnDelete;
    private RibbonTab ribbonTabHelp;
    private RibbonGroupBox rbbtngrpLevel;
    private RibbonButton rbbtnDeselect;
    private RibbonButton rbbtnObjectives;
    private RibbonButton rbbtnLevelProperties;
    private RibbonGroupBox rbbtngrpTestDrive;
    private RibbonButton rbbtnTestDrive;
    private RibbonGroupBox rbbtngrpTools;
    private RibbonGroupBox rbbtngrpHelp;
    private RibbonButton rbbtnErrorReport;
    private RibbonButton rbbtnAbout;
    private RibbonButton rbbtnHelp;
    private RibbonGroupBox rbbtngrpThumbnail;
    private RibbonButton rbbtnLevelThumb;
    private RibbonGroupBox rbbtngrpCamera;
    private RibbonButton rbbtnCenterOnSelection;
    private RibbonButton rbbtnResetCamera;
    private RibbonButton rbbtnResetLocation;
    private RibbonGroupBox rbbtngrpCapture;
    private RibbonButton rbbtnCaptureLevel;
    private RibbonButton rbbtnGraphicsCapture;
    private SaveFileDialog saveThumbnailDialog;
    private RibbonGroupBox rbbtngrpGrid;
    private CheckBox checkBoxGridExtended;
    private CheckBox checkBoxGridDetails;
    private RibbonButton rbbtnGridDetailsOpacity;
    private RibbonButton rbbtnGridOpacity;
    private CheckBox checkBoxGrid;
    private CheckBox checkBoxGridSnap;
    private ComboBox comboBoxGridWidth;
    private ContextMenuStrip popupStrip;
    private ToolStripMenuItem newToolStripMenuItem;
    private ToolStripMenuItem openToolStripMenuItem;
    private ToolStripMenuItem saveToolStripMenuItem;
    private ToolStripMenuItem saveAsToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem quitToolStripMenuItem;
    internal CategoryFilterPanel dragCreatePanel;
    private CheckBox cbView_ShowDragToCreatePanel;
    private RibbonGroupBox rbbtngrpObjectData;
    private RibbonButton rbbtnEditComponents;
    private Button buttonMoveUp;
    private Button buttonMoveDown;
    private RibbonButton rbbtnEditObjects;
    private RibbonButton rbbtnMakeType;
    private RibbonGroupBox rbbtngrpCreate;
    private RibbonButton rbbtnEditTypes;
    private RibbonButton rbbtnNewEntity;
    private RibbonButton rbbtnConsole;
    private RibbonButton rbbtnResetSettings;
    private RibbonButton rbbtnResetLayout;
    private RibbonGroupBox rbbtngrpOther;
    private RibbonButton rbbtnMainForm;
    private ToolTip toolTip;
    private ColumnHeader columnID;
    private ColumnHeader columnObjectName;
    private Label labelGridWidth;
    private RibbonButton rbbtnImport;
    private RibbonButton rbbtnExport;
    private Label lblSelectionCount;
    private RibbonButton rbbtnUpgrades;
    private RibbonButton rbbtnLuaExpression;
    internal Panel objectPanel;
    private RibbonButton rbbtnGraphicsSettings;
    private CheckBox cbTestDrive_AI;
    private RibbonGroupBox rbbtngrpView;
    private Label labelAnimationDebug;
    private CheckBox cbEditor_ShowCollisionModels;
    private ComboBox cboEditor_ShowAnimationDebug;
    private CheckBox cbTestDrive_ShowUI;
    private RibbonButton rbbtnLevelInfo;
    private RibbonButton rbbtnComponentEditor;
    private RibbonButton rbbtnAudioSettings;
    private CheckBox cbCapture_AreaOnly;

    /// <summary>
    /// Handles level file operations and tracks the modified state; every edit made in this window
    /// calls MarkModified on it.
    /// </summary>
    internal LevelFileManager editorActions;
    private FileDialogHelper fileDialogHelper;
    private ToolTipStore toolTipStore;
    //The game that renders into the viewport.
    public YargisGame Game;
    //Loads the game's mods; the program initialises it and loads the start-up mod with it.
    public readonly ModLoader ModLoader = new ModLoader();
    //Instances of some forms are saved if they are not shown as dialog.
    private ConsoleForm consoleForm;

    /// <summary>
    /// True while UpdateListViewSelection rewrites the list view's selected rows. The list view
    /// selection handlers skip ApplySelection then, since it would call back into
    /// UpdateListViewSelection.
    /// </summary>
    private bool _updatingSelection;
    /// <summary>
    /// The last clicked list view column. 0 keeps the level's object order and allows reordering by
    /// drag or by the move buttons; 1 orders rows by entity name in GetEntityFromListViewIndex.
    /// </summary>
    private int _lastListViewColClick;
    /// <summary>
    /// These four mouse modes are set by MouseDown, MouseMove and the Space key, and
    /// PictureBox_FinishMouseMode clears all of them.
    /// </summary>
    private bool isDragging;
    private bool isPanning;
    private bool isRotatingSelection;
    private bool isRotatingCamera;
    /// <summary>
    /// Screen offset from the mouse to the grabbed point. It is set on left mouse down and passed
    /// to DragSelectionTo while dragging.
    /// </summary>
    private Vector2 dragOffset;
    /// <summary>
    /// Viewport position where the current mouse action began. Panning moves it along with each
    /// step; camera rotation keeps it fixed.
    /// </summary>
    private Vector2 mouseDownPosition;

    /// <summary>
    /// Builds the editor with default game arguments.
    /// </summary>
    public EditorContext() : this(new YargisArguments()) { }

    /// <summary>
    /// List view row of the previous left mouse down, or -1 when there is none. A double click
    /// opens the component editor only if it lands on this same row.
    /// </summary>
    private int _lastClickedIndex = -1;
    private DateTime _ignoreDoubleClicksUntil = DateTime.MinValue;

    //All the main graphics setup stuff lives here.
    public EditorContext(YargisArguments args)
    {
        // This must run first, because the game needs the viewport handle and the settings
        // interfaces and helpers receive the built window.
        InitializeComponent();

        Game = new YargisGame(args, GetViewportHandle());
        GraphicsSettingsInterface.ApplySettings(this);
        AudioSettingsInterface.ApplySettings(this);
        // XNA mouse input is read relative to the viewport rather than the whole window.
        Microsoft.Xna.Framework.Input.Mouse.WindowHandle = gameViewport.Handle;
        editorActions = new LevelFileManager(this);
        fileDialogHelper = new FileDialogHelper(this);
        toolTipStore = new ToolTipStore(this);
        consoleForm = null;
        if (!Settings.Default.View_ShowDebugButtons)
        {
            rbbtnResetSettings.Visible = false;
            this.rbbtnLuaExpression.Visible = false;
        }

        // Both handlers are removed before the new ones are added. That way the console opener
        // runs first and the default handler is subscribed only once, after it.
        LuaRunner.ErrorHandler -= GameSession.HandleScriptError;
        LuaRunner.ErrorHandler -= LuaRunner.DefaultErrorHandler;
        // Any Lua script error opens the console window, or activates it if it is already open.
        LuaRunner.ErrorHandler += delegate(object sender, NLua.Exceptions.LuaScriptException msg)
        {
            Editor_F12Console(this, EventArgs.Empty);
        };
        LuaRunner.ErrorHandler += LuaRunner.DefaultErrorHandler;

        toolTipStore.LoadToolTips(ObfuscatedStrings.DecodeString(960012870), toolTip);
    }

    /// <summary>
    /// Delete in the object list removes the selection; Handled stops the key from going any
    /// further.
    /// </summary>
    private void listViewObjects_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Delete)
        {
            DeleteSelectedObjects();
            e.Handled = true;
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        // Most keys set a speed or nudge on the session, and OnKeyUp sets it back to 0, so
        // movement lasts only while the key is held. Every case except Space, Delete, F5 and F12
        // checks for an active session first.
        base.OnKeyDown(e);
        switch (e.KeyCode)
        {
            case Keys.Space:
                {
                    if (!Settings.Default.Keys_SpaceFly) break;
                    // Space-fly anchors panning at the cursor's viewport position; moving the
                    // mouse then pans from there until Space is released.
                    Point cursorPos = gameViewport.PointToClient(Cursor.Position);
                    mouseDownPosition = new Vector2(cursorPos.X, cursorPos.Y);
                    isPanning = true;
                    break;
                }
            case Keys.Home:
                if (GetActiveSession() == null) break;
                ResetLocation_Click(this, EventArgs.Empty);
                break;
            case Keys.D1:
                if (GetActiveSession() == null) break;
                ResetCamera_Click(this, EventArgs.Empty);
                break;
            case Keys.D2:
                if (GetActiveSession() == null) break;
                GetActiveSession().CenterCameraOnSelection();
                break;
            case Keys.D3:
                if (GetActiveSession() == null) break;
                // The camera jumps to the level's zoom start location.
                GetActiveSession().CurrentCameraLocation = GetActiveSession().Level.zoomStartLocation;
                break;
            case Keys.Delete:
                DeleteSelectedObjects();
                e.Handled = true;
                break;
            case Keys.W:
                if (GetActiveSession() == null || !Settings.Default.Keys_WASDMovesCamera) break;
                // W and S set PanSpeedY, and A and D set PanSpeedX, to plus or minus
                // Keys_KeyboardMoveAdjust, but only when Keys_WASDMovesCamera is on.
                GetActiveSession().PanSpeedY = Settings.Default.Keys_KeyboardMoveAdjust;
                e.Handled = true;
                break;
            case Keys.A:
                if (GetActiveSession() == null) break;
                // Ctrl+A selects all of the session's objects instead of panning.
                if (e.Control)
                {
                    SelectObjects(GetActiveSession().Objects);
                    e.Handled = true;
                    break;
                }
                if (!Settings.Default.Keys_WASDMovesCamera) break;
                GetActiveSession().PanSpeedX = -Settings.Default.Keys_KeyboardMoveAdjust;
                e.Handled = true;
                break;
            case Keys.S:
                if (GetActiveSession() == null) break;
                if (e.Control)
                {
                    // Ctrl+Alt+S saves under a new name; Ctrl+S saves in place.
                    if (e.Alt) editorActions.SaveLevelAs();
                    else editorActions.SaveLevel();
                    e.Handled = true;
                    break;
                }
                if (!Settings.Default.Keys_WASDMovesCamera) break;
                GetActiveSession().PanSpeedY = -Settings.Default.Keys_KeyboardMoveAdjust;
                e.Handled = true;
                break;
            case Keys.D:
                if (GetActiveSession() == null || !Settings.Default.Keys_WASDMovesCamera) break;
                GetActiveSession().PanSpeedX = Settings.Default.Keys_KeyboardMoveAdjust;
                e.Handled = true;
                break;
            case Keys.U:
                // Ctrl+U duplicates the selection; U without Ctrl does nothing.
                if (GetActiveSession() == null || !e.Control || GetActiveSession().SelectedEntities == null) break;
                DuplicateSelectedObjects();
                e.Handled = true;
                break;
            case Keys.E:
                if (GetActiveSession() == null || !Settings.Default.Keys_WASDMovesCamera) break;
                // E and Q turn the camera in opposite directions at a fixed speed of 1.
                GetActiveSession().RotateSpeed = -1f;
                e.Handled = true;
                break;
            case Keys.Q:
                if (GetActiveSession() == null || !Settings.Default.Keys_WASDMovesCamera) break;
                GetActiveSession().RotateSpeed = 1f;
                e.Handled = true;
                break;
            case Keys.R:
                if (GetActiveSession() == null) break;
                // Ctrl+R sets every selected entity's rotation to zero. Ctrl+Alt+R keeps X and Y
                // and gives Z a random angle between 0 and 360. Entities without a WorldComponent
                // are skipped.
                if (e.Control)
                {
                    if (GetActiveSession().SelectedEntities != null)
                    {
                        foreach (Entity entity in GetActiveSession().SelectedEntities)
                        {
                            WorldComponent wc = entity.GetComp<WorldComponent>();
                            if (wc != null)
                            {
                                if (e.Alt)
                                    wc.World.RotationInDegrees = new Vector3(wc.World.RotationInDegrees.X, wc.World.RotationInDegrees.Y, XEL.Rand.Float(0f, 360f));
                                else
                                    wc.World.RotationInDegrees = Vector3.Zero;
                                editorActions.MarkModified();
                            }
                        }
                    }
                    e.Handled = true;
                    break;
                }
                if (!Settings.Default.Keys_WASDMovesCamera) break;
                GetActiveSession().ZoomSpeed = Settings.Default.Keys_KeyboardMoveAdjust;
                // Shift slows the zoom to a fifteenth: an adjust value of 30 gives a speed of 2.
                if (e.Shift) GetActiveSession().ZoomSpeed /= 15f;
                e.Handled = true;
                break;
            case Keys.F:
                if (GetActiveSession() == null) break;
                if (e.Control)
                {
                    LevelInfo_Click(this, EventArgs.Empty);
                    e.Handled = true;
                    break;
                }
                if (!Settings.Default.Keys_WASDMovesCamera) break;
                GetActiveSession().ZoomSpeed = -Settings.Default.Keys_KeyboardMoveAdjust;
                if (e.Shift) GetActiveSession().ZoomSpeed /= 15f;
                e.Handled = true;
                break;
            // Minus and plus zoom like F and R do, but they do not depend on the WASD setting.
            case Keys.OemMinus:
                if (GetActiveSession() == null) break;
                GetActiveSession().ZoomSpeed = -Settings.Default.Keys_KeyboardMoveAdjust;
                if (e.Shift) GetActiveSession().ZoomSpeed /= 15f;
                e.Handled = true;
                break;
            case Keys.Oemplus:
                if (GetActiveSession() == null) break;
                GetActiveSession().ZoomSpeed = Settings.Default.Keys_KeyboardMoveAdjust;
                if (e.Shift) GetActiveSession().ZoomSpeed /= 15f;
                e.Handled = true;
                break;
            case Keys.I:
                if (GetActiveSession() == null || !Settings.Default.Keys_IJKLMovesObject) break;
                // I, J, K and L nudge the selection by one unit on an axis while held, when
                // Keys_IJKLMovesObject is on.
                GetActiveSession().NudgeY = 1f;
                editorActions.MarkModified();
                e.Handled = true;
                break;
            case Keys.K:
                if (GetActiveSession() == null || !Settings.Default.Keys_IJKLMovesObject) break;
                GetActiveSession().NudgeY = -1f;
                editorActions.MarkModified();
                e.Handled = true;
                break;
            case Keys.J:
                if (GetActiveSession() == null || !Settings.Default.Keys_IJKLMovesObject) break;
                GetActiveSession().NudgeX = -1f;
                editorActions.MarkModified();
                e.Handled = true;
                break;
            case Keys.L:
                if (GetActiveSession() == null || !Settings.Default.Keys_IJKLMovesObject) break;
                GetActiveSession().NudgeX = 1f;
                editorActions.MarkModified();
                e.Handled = true;
                break;
            case Keys.O:
                if (GetActiveSession() == null) break;
                // Ctrl+O opens a level. O alone moves SelectionIndex to the next selection point
                // of the single selected entity and wraps to 0: with 3 points, index 2 goes to 0.
                if (e.Control)
                {
                    editorActions.OpenLevel();
                    e.Handled = true;
                    break;
                }
                if (GetActiveSession().GetSingleSelectedEntity() != null)
                {
                    int index = GetActiveSession().SelectionIndex + 1;
                    if (index >= GetActiveSession().GetSingleSelectedEntity().GetComp<IEditorSelectable>().GetSelectionPoints().Count)
                        index = 0;
                    GetActiveSession().SelectionIndex = index;
                }
                e.Handled = true;
                break;
            case Keys.F5:
                TestDrive_Click(this, EventArgs.Empty);
                break;
            case Keys.F12:
                // F12 opens the console only when Keys_F12Console is on; the ribbon button always
                // opens it.
                if (!Settings.Default.Keys_F12Console) break;
                Editor_F12Console(this, EventArgs.Empty);
                break;
            case Keys.C:
                if (!e.Control || GetActiveSession() == null) break;
                // Ctrl+C puts the selection's serialized text on the clipboard. Ctrl+X does the
                // same and then deletes the selection, and Ctrl+V imports entities from the
                // clipboard text.
                ClipboardText.SetClipboardText(EntitySerializer.SerializeEntityList(GetActiveSession().SelectedEntities));
                break;
            case Keys.X:
                if (!e.Control || GetActiveSession() == null) break;
                ClipboardText.SetClipboardText(EntitySerializer.SerializeEntityList(GetActiveSession().SelectedEntities));
                DeleteSelectedObjects();
                break;
            case Keys.V:
                if (e.Control && GetActiveSession() != null)
                    EntitySerializer.ImportEntities(this, ClipboardText.GetClipboardText());
                break;
        }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        // Only upper-case A, D, E, Q, S and W are matched. While dragging, each of these
        // characters applies the drag again with the same offset.
        base.OnKeyPress(e);
        if (GetActiveSession() == null) return;
        switch (e.KeyChar)
        {
            case 'A':
            case 'D':
            case 'E':
            case 'Q':
            case 'S':
            case 'W':
                if (isDragging)
                {
                    GetActiveSession().DragSelectionTo(dragOffset);
                    editorActions.MarkModified();
                }
                break;
        }
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        // Releasing a key sets its speed or nudge back to 0. With no active session, nothing is
        // reset.
        base.OnKeyUp(e);
        if (GetActiveSession() == null) return;
        switch (e.KeyCode)
        {
            case Keys.Space:
                if (!Settings.Default.Keys_SpaceFly) break;
                isPanning = false;
                break;
            case Keys.S:
            case Keys.W:
                GetActiveSession().PanSpeedY = 0f;
                break;
            case Keys.A:
            case Keys.D:
                GetActiveSession().PanSpeedX = 0f;
                break;
            case Keys.F:
            case Keys.R:
            case Keys.Oemplus:
            case Keys.OemMinus:
                GetActiveSession().ZoomSpeed = 0f;
                break;
            case Keys.E:
            case Keys.Q:
                GetActiveSession().RotateSpeed = 0f;
                break;
            case Keys.I:
            case Keys.K:
                GetActiveSession().NudgeY = 0f;
                e.Handled = true;
                break;
            case Keys.J:
            case Keys.L:
                GetActiveSession().NudgeX = 0f;
                e.Handled = true;
                break;
        }
    }

    #region Settings
    internal void LoadSettingsIntoControls()
    {
        // Precondition: a session must be active, because grid values are written to it without a
        // null check. The flag silences SaveSettings for the whole load.
        _resettingControls = true;

        dragCreatePanel.RefreshEntries();
        UpdateDragToCreatePanel();

        GetActiveSession().UpperFraction = Settings.Default.Grid_DetailsOpacity;
        GetActiveSession().LowerFraction = Settings.Default.Grid_Opacity;

        this.checkBoxGridExtended.Checked = Settings.Default.Grid_ExtendBeyondLevel;
        this.comboBoxGridWidth.SelectedItem = Settings.Default.Grid_GridWidth.ToString();

        // The width handler is called directly, so the session gets the grid size even when the
        // selected item does not change and no event is raised.
        this.ComboBoxGridWidthChanged(this, EventArgs.Empty);
        this.checkBoxGrid.Checked = Settings.Default.Grid_ShowGrid;
        this.checkBoxGridDetails.Checked = Settings.Default.Grid_ShowGridDetails;
        this.checkBoxGridSnap.Checked = Settings.Default.Grid_SnapToGrid;
        // ViewChanged is also called directly, which copies all four grid check boxes into the
        // session at once.
        this.ViewChanged(this, EventArgs.Empty);
        this.cbView_ShowDragToCreatePanel.Checked = Settings.Default.View_ShowDragToCreatePanel;
        this.cbEditor_ShowCollisionModels.Checked = Settings.Default.View_ShowCollisionModels;
        // The stored animation debug mode is used as the combo box index, so the order of the
        // three items has to follow the enum's values.
        this.cboEditor_ShowAnimationDebug.SelectedIndex = (int)Settings.Default.View_ShowAnimationDebug;
        this.cbTestDrive_AI.Checked = Settings.Default.TestDrive_SpawnAI;
        this.cbTestDrive_ShowUI.Checked = Settings.Default.TestDrive_ShowUI;

        _resettingControls = false;
    }

    private void SaveSettings()
    {
        // Grid values are read from the session and the others from the controls; the whole set is
        // written and saved on every call.
        if (_resettingControls) return;

        Settings.Default.Grid_DetailsOpacity = GetActiveSession().UpperFraction;
        Settings.Default.Grid_Opacity = GetActiveSession().LowerFraction;
        Settings.Default.Grid_ExtendBeyondLevel = GetActiveSession().DoubleBorders;
        Settings.Default.Grid_GridWidth = GetActiveSession().GridSize;
        Settings.Default.Grid_ShowGrid = GetActiveSession().ShowOverlay;
        // Grid_ShowGridDetails is taken from AllowSnapping, which ViewChanged sets from
        // checkBoxGridDetails.
        Settings.Default.Grid_ShowGridDetails = GetActiveSession().AllowSnapping;
        Settings.Default.Grid_SnapToGrid = GetActiveSession().AlignToGrid;
        Settings.Default.View_ShowDragToCreatePanel = this.cbView_ShowDragToCreatePanel.Checked;
        Settings.Default.View_ShowCollisionModels = this.cbEditor_ShowCollisionModels.Checked;
        Settings.Default.View_ShowAnimationDebug = (YargisEditor.GameSupport.AnimationDebugMode)this.cboEditor_ShowAnimationDebug.SelectedIndex;
        Settings.Default.TestDrive_SpawnAI = this.cbTestDrive_AI.Checked;
        Settings.Default.TestDrive_ShowUI = this.cbTestDrive_ShowUI.Checked;
        Settings.Default.Save();
    }

    private void ResetAllSettings_Click(object sender, EventArgs e)
    {
        // Returns every setting to its default, stores that, and reloads the controls and the
        // session from it.
        Settings.Default.Reset();
        Settings.Default.Save();
        LoadSettingsIntoControls();
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        // components holds the tool tip and the context menu, which are disposed together with the
        // window.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control, sets its layout and images, and wires its events. Layout stays
    /// suspended on all containers until the end, so it is computed once. The Objects tab starts
    /// disabled, and the list view starts in virtual mode with descending order, which the list
    /// view code below relies on.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(EditorContext));
        listViewObjects = new ListView();
        columnID = new ColumnHeader();
        columnObjectName = new ColumnHeader();
        Properties = new PropertyGrid();
        popupStrip = new ContextMenuStrip(components);
        newToolStripMenuItem = new ToolStripMenuItem();
        openToolStripMenuItem = new ToolStripMenuItem();
        saveToolStripMenuItem = new ToolStripMenuItem();
        saveAsToolStripMenuItem = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        quitToolStripMenuItem = new ToolStripMenuItem();
        saveThumbnailDialog = new SaveFileDialog();
        buttonMoveUp = new Button();
        buttonMoveDown = new Button();
        toolTip = new ToolTip(components);
        lblSelectionCount = new Label();
        objectPanel = new Panel();
        dragCreatePanel = new CategoryFilterPanel();
        ribbonMenu = new EnhancedRibbon();
        ribbonTabHelp = new RibbonTab();
        rbbtngrpCapture = new RibbonGroupBox();
        rbbtnCaptureLevel = new RibbonButton();
        rbbtnGraphicsCapture = new RibbonButton();
        rbbtngrpTools = new RibbonGroupBox();
        rbbtnLevelInfo = new RibbonButton();
        rbbtnLuaExpression = new RibbonButton();
        rbbtnResetSettings = new RibbonButton();
        rbbtnConsole = new RibbonButton();
        rbbtngrpHelp = new RibbonGroupBox();
        rbbtnAudioSettings = new RibbonButton();
        cbTestDrive_ShowUI = new CheckBox();
        cbTestDrive_AI = new CheckBox();
        rbbtnGraphicsSettings = new RibbonButton();
        cbView_ShowDragToCreatePanel = new CheckBox();
        rbbtnErrorReport = new RibbonButton();
        rbbtnAbout = new RibbonButton();
        rbbtnHelp = new RibbonButton();
        ribbonTabObjects = new RibbonTab();
        rbbtngrpObjectData = new RibbonGroupBox();
        rbbtnComponentEditor = new RibbonButton();
        rbbtnEditObjects = new RibbonButton();
        rbbtnEditComponents = new RibbonButton();
        rbbtngrpObjects = new RibbonGroupBox();
        rbbtnExport = new RibbonButton();
        rbbtnMakeType = new RibbonButton();
        rbbtnDuplicate = new RibbonButton();
        rbbtnDelete = new RibbonButton();
        ribbonTabView = new RibbonTab();
        rbbtngrpView = new RibbonGroupBox();
        labelAnimationDebug = new Label();
        cbEditor_ShowCollisionModels = new CheckBox();
        cboEditor_ShowAnimationDebug = new ComboBox();
        rbbtngrpGrid = new RibbonGroupBox();
        labelGridWidth = new Label();
        rbbtnResetLayout = new RibbonButton();
        checkBoxGridExtended = new CheckBox();
        checkBoxGridDetails = new CheckBox();
        rbbtnGridDetailsOpacity = new RibbonButton();
        rbbtnGridOpacity = new RibbonButton();
        checkBoxGrid = new CheckBox();
        checkBoxGridSnap = new CheckBox();
        comboBoxGridWidth = new ComboBox();
        rbbtngrpCamera = new RibbonGroupBox();
        rbbtnCenterOnSelection = new RibbonButton();
        rbbtnResetCamera = new RibbonButton();
        rbbtnResetLocation = new RibbonButton();
        ribbonTabFile = new RibbonTab();
        rbbtngrpOther = new RibbonGroupBox();
        rbbtnUpgrades = new RibbonButton();
        rbbtnMainForm = new RibbonButton();
        rbbtngrpCreate = new RibbonGroupBox();
        rbbtnImport = new RibbonButton();
        rbbtnNewEntity = new RibbonButton();
        rbbtnEditTypes = new RibbonButton();
        rbbtngrpThumbnail = new RibbonGroupBox();
        rbbtnLevelThumb = new RibbonButton();
        rbbtngrpTestDrive = new RibbonGroupBox();
        rbbtnTestDrive = new RibbonButton();
        rbbtngrpLevel = new RibbonGroupBox();
        rbbtnDeselect = new RibbonButton();
        rbbtnObjectives = new RibbonButton();
        rbbtnLevelProperties = new RibbonButton();
        rbbtngrpFile = new RibbonGroupBox();
        rbbtnNew = new RibbonButton();
        rbbtnOpen = new RibbonButton();
        rbbtnSave = new RibbonButton();
        gameViewport = new PictureBox();
        cbCapture_AreaOnly = new CheckBox();
        popupStrip.SuspendLayout();
        objectPanel.SuspendLayout();
        ribbonMenu.SuspendLayout();
        ribbonTabHelp.WorkingArea.SuspendLayout();
        ribbonTabHelp.SuspendLayout();
        rbbtngrpCapture.SuspendLayout();
        rbbtngrpTools.SuspendLayout();
        rbbtngrpHelp.SuspendLayout();
        ribbonTabObjects.WorkingArea.SuspendLayout();
        ribbonTabObjects.SuspendLayout();
        rbbtngrpObjectData.SuspendLayout();
        rbbtngrpObjects.SuspendLayout();
        ribbonTabView.WorkingArea.SuspendLayout();
        ribbonTabView.SuspendLayout();
        rbbtngrpView.SuspendLayout();
        rbbtngrpGrid.SuspendLayout();
        rbbtngrpCamera.SuspendLayout();
        ribbonTabFile.WorkingArea.SuspendLayout();
        ribbonTabFile.SuspendLayout();
        rbbtngrpOther.SuspendLayout();
        rbbtngrpCreate.SuspendLayout();
        rbbtngrpThumbnail.SuspendLayout();
        rbbtngrpTestDrive.SuspendLayout();
        rbbtngrpLevel.SuspendLayout();
        rbbtngrpFile.SuspendLayout();
        ((ISupportInitialize)gameViewport).BeginInit();
        this.SuspendLayout();
        // 
        // listViewObjects
        // 
        listViewObjects.AllowDrop = true;
        listViewObjects.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        listViewObjects.Columns.AddRange(new ColumnHeader[] { columnID, columnObjectName });
        listViewObjects.FullRowSelect = true;
        listViewObjects.HideSelection = false;
        listViewObjects.Location = new Point(6, 38);
        listViewObjects.Name = ObfuscatedStrings.DecodeString(960012832);
        listViewObjects.ShowGroups = false;
        listViewObjects.Size = new Size(341, 329);
        listViewObjects.Sorting = SortOrder.Descending;
        listViewObjects.TabIndex = 1;
        listViewObjects.UseCompatibleStateImageBehavior = false;
        listViewObjects.View = View.Details;
        listViewObjects.VirtualMode = true;
        listViewObjects.ColumnClick += new ColumnClickEventHandler(listViewObjects_ColumnClick);
        listViewObjects.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(listViewObjects_RetrieveVirtualItem);
        listViewObjects.SearchForVirtualItem += new SearchForVirtualItemEventHandler(listViewObjects_SearchForVirtualItem);
        listViewObjects.SelectedIndexChanged += new EventHandler(listViewObjects_SelectedIndexChanged);
        listViewObjects.VirtualItemsSelectionRangeChanged += new ListViewVirtualItemsSelectionRangeChangedEventHandler(listViewObjects_VirtualItemsSelectionRangeChanged);
        listViewObjects.DragDrop += new DragEventHandler(listViewObjects_DragDrop);
        listViewObjects.DragEnter += new DragEventHandler(listViewObjects_DragOver);
        listViewObjects.DragOver += new DragEventHandler(listViewObjects_DragOver);
        listViewObjects.KeyDown += new KeyEventHandler(listViewObjects_KeyDown);
        listViewObjects.MouseDown += new MouseEventHandler(listViewObjects_MouseDown);
        // 
        // columnID
        // 
        columnID.Tag = string.Empty;
        columnID.Text = ObfuscatedStrings.DecodeString(960012858);
        columnID.Width = 50;
        // 
        // columnObjectName
        // 
        columnObjectName.Tag = string.Empty;
        columnObjectName.Text = ObfuscatedStrings.DecodeString(960012802);
        columnObjectName.Width = 240;
        // 
        // Properties
        // 
        Properties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        Properties.Location = new Point(6, 392);
        Properties.Name = ObfuscatedStrings.DecodeString(960012809);
        Properties.Size = new Size(341, 357);
        Properties.TabIndex = 6;
        Properties.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyValue_Changed);
        // 
        // popupStrip
        // 
        popupStrip.Items.AddRange(new ToolStripItem[] { newToolStripMenuItem, openToolStripMenuItem, saveToolStripMenuItem, saveAsToolStripMenuItem, toolStripSeparator1, quitToolStripMenuItem });
        popupStrip.Name = ObfuscatedStrings.DecodeString(960013797);
        popupStrip.Size = new Size(152, 120);
        // 
        // newToolStripMenuItem
        // 
        newToolStripMenuItem.Name = ObfuscatedStrings.DecodeString(960013817);
        newToolStripMenuItem.Size = new Size(151, 22);
        newToolStripMenuItem.Text = ObfuscatedStrings.DecodeString(960013785);
        newToolStripMenuItem.Click += new EventHandler(New_Click);
        // 
        // openToolStripMenuItem
        // 
        openToolStripMenuItem.Name = ObfuscatedStrings.DecodeString(960013750);
        openToolStripMenuItem.Size = new Size(151, 22);
        openToolStripMenuItem.Text = ObfuscatedStrings.DecodeString(960013719);
        openToolStripMenuItem.Click += new EventHandler(Open_Click);
        // 
        // saveToolStripMenuItem
        // 
        saveToolStripMenuItem.Name = ObfuscatedStrings.DecodeString(960013664);
        saveToolStripMenuItem.Size = new Size(151, 22);
        saveToolStripMenuItem.Text = ObfuscatedStrings.DecodeString(960013633);
        saveToolStripMenuItem.Click += new EventHandler(Save_Click);
        // 
        // saveAsToolStripMenuItem
        // 
        saveAsToolStripMenuItem.Name = ObfuscatedStrings.DecodeString(960013663);
        saveAsToolStripMenuItem.Size = new Size(151, 22);
        saveAsToolStripMenuItem.Text = ObfuscatedStrings.DecodeString(960013626);
        saveAsToolStripMenuItem.Click += new EventHandler(SaveAs_Click);
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Name = ObfuscatedStrings.DecodeString(960013586);
        toolStripSeparator1.Size = new Size(148, 6);
        // 
        // quitToolStripMenuItem
        // 
        quitToolStripMenuItem.Name = ObfuscatedStrings.DecodeString(960013544);
        quitToolStripMenuItem.Size = new Size(151, 22);
        quitToolStripMenuItem.Text = ObfuscatedStrings.DecodeString(960013516);
        quitToolStripMenuItem.Click += new EventHandler(Quit_Click);
        // 
        // saveThumbnailDialog
        // 
        saveThumbnailDialog.DefaultExt = ObfuscatedStrings.DecodeString(960013520);
        // The filter is a hidden text; one that is no valid filter would stop the window from being
        // built, so the dialog then keeps its default (no filter).
        try { saveThumbnailDialog.Filter = ObfuscatedStrings.DecodeString(960013478); } catch (ArgumentException) { }
        saveThumbnailDialog.Title = ObfuscatedStrings.DecodeString(960013496);
        // 
        // buttonMoveUp
        // 
        buttonMoveUp.Enabled = false;
        buttonMoveUp.Font = new Font(ObfuscatedStrings.DecodeString(960013457), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        buttonMoveUp.Location = new Point(6, 9);
        buttonMoveUp.Name = ObfuscatedStrings.DecodeString(960013419);
        buttonMoveUp.Size = new Size(22, 23);
        buttonMoveUp.TabIndex = 13;
        buttonMoveUp.Text = ObfuscatedStrings.DecodeString(960013382);
        buttonMoveUp.UseVisualStyleBackColor = true;
        buttonMoveUp.Click += new EventHandler(MoveUp_Click);
        // 
        // buttonMoveDown
        // 
        buttonMoveDown.Enabled = false;
        buttonMoveDown.Font = new Font(ObfuscatedStrings.DecodeString(960013457), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        buttonMoveDown.Location = new Point(34, 9);
        buttonMoveDown.Name = ObfuscatedStrings.DecodeString(960013391);
        buttonMoveDown.Size = new Size(22, 23);
        buttonMoveDown.TabIndex = 12;
        buttonMoveDown.Text = ObfuscatedStrings.DecodeString(960013400);
        buttonMoveDown.UseVisualStyleBackColor = true;
        buttonMoveDown.Click += new EventHandler(MoveDown_Click);
        // 
        // lblSelectionCount
        // 
        lblSelectionCount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        lblSelectionCount.AutoSize = true;
        lblSelectionCount.Font = new Font(ObfuscatedStrings.DecodeString(960013345), 12f, FontStyle.Bold);
        lblSelectionCount.Location = new Point(6, 370);
        lblSelectionCount.Name = ObfuscatedStrings.DecodeString(960013362);
        lblSelectionCount.Size = new Size(224, 19);
        lblSelectionCount.TabIndex = 14;
        lblSelectionCount.Text = ObfuscatedStrings.DecodeString(960013320);
        // 
        // objectPanel
        // 
        objectPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        objectPanel.Controls.Add(lblSelectionCount);
        objectPanel.Controls.Add(buttonMoveDown);
        objectPanel.Controls.Add(buttonMoveUp);
        objectPanel.Controls.Add(Properties);
        objectPanel.Controls.Add(listViewObjects);
        objectPanel.Location = new Point(1022, 117);
        objectPanel.Name = ObfuscatedStrings.DecodeString(960014314);
        objectPanel.Size = new Size(359, 762);
        objectPanel.TabIndex = 15;
        // 
        // dragCreatePanel
        // 
        dragCreatePanel.Location = new Point(785, 144);
        dragCreatePanel.Name = ObfuscatedStrings.DecodeString(960014331);
        dragCreatePanel.Size = new Size(228, 262);
        dragCreatePanel.TabIndex = 11;
        // 
        // ribbonMenu
        // 
        ribbonMenu.BackColor = Color.FromArgb(246, 246, 246);
        ribbonMenu.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014295));
        ribbonMenu.BackgroundImageLayout = ImageLayout.Stretch;
        ribbonMenu.BackgroundImageLeft = null;
        ribbonMenu.ButtonDownImage = EditorImages.GetBitmap6();
        ribbonMenu.ButtonImage = EditorImages.GetBitmap5();
        ribbonMenu.ContextMenuStrip = popupStrip;
        ribbonMenu.Controls.Add(ribbonTabHelp);
        ribbonMenu.Controls.Add(ribbonTabFile);
        ribbonMenu.Controls.Add(ribbonTabView);
        ribbonMenu.Controls.Add(ribbonTabObjects);
        ribbonMenu.Dock = DockStyle.Top;
        ribbonMenu.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        ribbonMenu.Location = new Point(0, 0);
        ribbonMenu.Name = ObfuscatedStrings.DecodeString(960014208);
        ribbonMenu.Size = new Size(1381, 120);
        ribbonMenu.TabDisabledImageBody = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014234));
        ribbonMenu.TabDisabledImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014145));
        ribbonMenu.TabHeight = 20;
        ribbonMenu.TabImageBody = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014132));
        ribbonMenu.TabImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014099));
        ribbonMenu.TabIndex = 10;
        ribbonMenu.TabLabelColor = Color.FromArgb(55, 87, 146);
        ribbonMenu.TabLabelDisabledColor = Color.Black;
        ribbonMenu.TabLabelUseTabBackColor = true;
        ribbonMenu.TabPages = new string[] { ObfuscatedStrings.DecodeString(960014078), ObfuscatedStrings.DecodeString(960014021), ObfuscatedStrings.DecodeString(960014024), ObfuscatedStrings.DecodeString(960013986) };
        // 
        // ribbonTabHelp
        // 
        ribbonTabHelp.BackColor = Color.FromArgb(250, 250, 250);
        ribbonTabHelp.Location = new Point(0, 22);
        ribbonTabHelp.Name = ObfuscatedStrings.DecodeString(960013993);
        ribbonTabHelp.ScrollLeftImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960013957));
        ribbonTabHelp.ScrollLeftMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960013921));
        ribbonTabHelp.ScrollRightImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960013906));
        ribbonTabHelp.ScrollRightMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960013887));
        ribbonTabHelp.Size = new Size(1381, 98);
        ribbonTabHelp.TabIndex = 11;
        ribbonTabHelp.Text = ObfuscatedStrings.DecodeString(960013986);
        ribbonTabHelp.WorkingArea.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        ribbonTabHelp.WorkingArea.AutoSize = true;
        ribbonTabHelp.WorkingArea.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        ribbonTabHelp.WorkingArea.BackColor = Color.Transparent;
        ribbonTabHelp.WorkingArea.Controls.Add(rbbtngrpCapture);
        ribbonTabHelp.WorkingArea.Controls.Add(rbbtngrpTools);
        ribbonTabHelp.WorkingArea.Controls.Add(rbbtngrpHelp);
        ribbonTabHelp.WorkingArea.Location = new Point(0, 0);
        ribbonTabHelp.WorkingArea.MaximumSize = new Size(0, 98);
        ribbonTabHelp.WorkingArea.Name = ObfuscatedStrings.DecodeString(960014817);
        ribbonTabHelp.WorkingArea.Size = new Size(1381, 98);
        ribbonTabHelp.WorkingArea.TabIndex = 3;
        // 
        // rbbtngrpCapture
        // 
        rbbtngrpCapture.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpCapture.BackColor = Color.Transparent;
        rbbtngrpCapture.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014847));
        rbbtngrpCapture.Controls.Add(cbCapture_AreaOnly);
        rbbtngrpCapture.Controls.Add(rbbtnCaptureLevel);
        rbbtngrpCapture.Controls.Add(rbbtnGraphicsCapture);
        rbbtngrpCapture.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpCapture.ImageFill = null;
        rbbtngrpCapture.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014766));
        rbbtngrpCapture.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014743));
        rbbtngrpCapture.ImageMouseOverLeft = null;
        rbbtngrpCapture.Location = new Point(673, 4);
        rbbtngrpCapture.Name = ObfuscatedStrings.DecodeString(960014661);
        rbbtngrpCapture.Size = new Size(508, 85);
        rbbtngrpCapture.TabIndex = 13;
        rbbtngrpCapture.Text = ObfuscatedStrings.DecodeString(960014628);
        // 
        // rbbtnCaptureLevel
        // 
        rbbtnCaptureLevel.AutoSizeMinimum = new Size(85, 66);
        rbbtnCaptureLevel.AutoSizeToText = true;
        rbbtnCaptureLevel.BackColor = Color.Transparent;
        rbbtnCaptureLevel.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014642));
        rbbtnCaptureLevel.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnCaptureLevel.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014571));
        rbbtnCaptureLevel.ImageFill = null;
        rbbtnCaptureLevel.ImageLeft = null;
        rbbtnCaptureLevel.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014554));
        rbbtnCaptureLevel.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014494));
        rbbtnCaptureLevel.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014418));
        rbbtnCaptureLevel.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014358));
        rbbtnCaptureLevel.Location = new Point(147, 4);
        rbbtnCaptureLevel.Name = ObfuscatedStrings.DecodeString(960015306);
        rbbtnCaptureLevel.Size = new Size(179, 66);
        rbbtnCaptureLevel.TabIndex = 1;
        rbbtnCaptureLevel.Text = ObfuscatedStrings.DecodeString(960015283);
        rbbtnCaptureLevel.Click += new EventHandler(rbbtnGraphicsCapture_Click);
        // 
        // rbbtnGraphicsCapture
        // 
        rbbtnGraphicsCapture.AutoSizeMinimum = new Size(85, 66);
        rbbtnGraphicsCapture.AutoSizeToText = true;
        rbbtnGraphicsCapture.BackColor = Color.Transparent;
        rbbtnGraphicsCapture.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015258));
        rbbtnGraphicsCapture.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnGraphicsCapture.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015176));
        rbbtnGraphicsCapture.ImageFill = null;
        rbbtnGraphicsCapture.ImageLeft = null;
        rbbtnGraphicsCapture.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015152));
        rbbtnGraphicsCapture.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015085));
        rbbtnGraphicsCapture.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015014));
        rbbtnGraphicsCapture.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014995));
        rbbtnGraphicsCapture.Location = new Point(3, 4);
        rbbtnGraphicsCapture.Name = ObfuscatedStrings.DecodeString(960014924);
        rbbtnGraphicsCapture.Size = new Size(138, 66);
        rbbtnGraphicsCapture.TabIndex = 0;
        rbbtnGraphicsCapture.Text = ObfuscatedStrings.DecodeString(960014890);
        rbbtnGraphicsCapture.Click += new EventHandler(rbbtnGraphicsCapture_Click);
        // 
        // rbbtngrpTools
        // 
        rbbtngrpTools.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpTools.BackColor = Color.Transparent;
        rbbtngrpTools.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960014861));
        rbbtngrpTools.Controls.Add(rbbtnLevelInfo);
        rbbtngrpTools.Controls.Add(rbbtnLuaExpression);
        rbbtngrpTools.Controls.Add(rbbtnResetSettings);
        rbbtngrpTools.Controls.Add(rbbtnConsole);
        rbbtngrpTools.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpTools.ImageFill = null;
        rbbtngrpTools.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015859));
        rbbtngrpTools.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015839));
        rbbtngrpTools.ImageMouseOverLeft = null;
        rbbtngrpTools.Location = new Point(1187, 3);
        rbbtngrpTools.Name = ObfuscatedStrings.DecodeString(960015744);
        rbbtngrpTools.Size = new Size(362, 85);
        rbbtngrpTools.TabIndex = 16;
        rbbtngrpTools.Text = ObfuscatedStrings.DecodeString(960015718);
        // 
        // rbbtnLevelInfo
        // 
        rbbtnLevelInfo.AutoSizeMinimum = new Size(85, 66);
        rbbtnLevelInfo.AutoSizeToText = true;
        rbbtnLevelInfo.BackColor = Color.Transparent;
        rbbtnLevelInfo.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015722));
        rbbtnLevelInfo.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnLevelInfo.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015699));
        rbbtnLevelInfo.ImageFill = null;
        rbbtnLevelInfo.ImageLeft = null;
        rbbtnLevelInfo.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015666));
        rbbtnLevelInfo.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015590));
        rbbtnLevelInfo.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015562));
        rbbtnLevelInfo.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015550));
        rbbtnLevelInfo.Location = new Point(94, 3);
        rbbtnLevelInfo.Name = ObfuscatedStrings.DecodeString(960015458);
        rbbtnLevelInfo.Size = new Size(92, 66);
        rbbtnLevelInfo.TabIndex = 18;
        rbbtnLevelInfo.Text = ObfuscatedStrings.DecodeString(960015483);
        rbbtnLevelInfo.Click += new EventHandler(LevelInfo_Click);
        // 
        // rbbtnLuaExpression
        // 
        rbbtnLuaExpression.AutoSizeMinimum = new Size(85, 66);
        rbbtnLuaExpression.AutoSizeToText = true;
        rbbtnLuaExpression.BackColor = Color.Transparent;
        rbbtnLuaExpression.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015445));
        rbbtnLuaExpression.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnLuaExpression.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015364));
        rbbtnLuaExpression.ImageFill = null;
        rbbtnLuaExpression.ImageLeft = null;
        rbbtnLuaExpression.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960016353));
        rbbtnLuaExpression.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960016351));
        rbbtnLuaExpression.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960016269));
        rbbtnLuaExpression.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960016251));
        rbbtnLuaExpression.Location = new Point(283, 3);
        rbbtnLuaExpression.Name = ObfuscatedStrings.DecodeString(960016169);
        rbbtnLuaExpression.Size = new Size(85, 66);
        rbbtnLuaExpression.TabIndex = 17;
        rbbtnLuaExpression.Text = ObfuscatedStrings.DecodeString(960016136);
        rbbtnLuaExpression.Click += new EventHandler(LuaExpression_Click);
        // 
        // rbbtnResetSettings
        // 
        rbbtnResetSettings.AutoSizeMinimum = new Size(85, 66);
        rbbtnResetSettings.AutoSizeToText = true;
        rbbtnResetSettings.BackColor = Color.Transparent;
        rbbtnResetSettings.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960016152));
        rbbtnResetSettings.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnResetSettings.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960016072));
        rbbtnResetSettings.ImageFill = null;
        rbbtnResetSettings.ImageLeft = null;
        rbbtnResetSettings.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960016050));
        rbbtnResetSettings.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015969));
        rbbtnResetSettings.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015964));
        rbbtnResetSettings.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960015883));
        rbbtnResetSettings.Location = new Point(192, 3);
        rbbtnResetSettings.Name = ObfuscatedStrings.DecodeString(960008646);
        rbbtnResetSettings.Size = new Size(85, 66);
        rbbtnResetSettings.TabIndex = 16;
        rbbtnResetSettings.Text = ObfuscatedStrings.DecodeString(960008614);
        rbbtnResetSettings.Click += new EventHandler(ResetAllSettings_Click);
        // 
        // rbbtnConsole
        // 
        rbbtnConsole.AutoSizeMinimum = new Size(85, 66);
        rbbtnConsole.AutoSizeToText = true;
        rbbtnConsole.BackColor = Color.Transparent;
        rbbtnConsole.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008627));
        rbbtnConsole.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnConsole.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008605));
        rbbtnConsole.ImageFill = null;
        rbbtnConsole.ImageLeft = null;
        rbbtnConsole.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008561));
        rbbtnConsole.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008486));
        rbbtnConsole.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008463));
        rbbtnConsole.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008436));
        rbbtnConsole.Location = new Point(3, 4);
        rbbtnConsole.Name = ObfuscatedStrings.DecodeString(960008413);
        rbbtnConsole.Size = new Size(85, 66);
        rbbtnConsole.TabIndex = 15;
        rbbtnConsole.Text = ObfuscatedStrings.DecodeString(960008375);
        rbbtnConsole.Click += new EventHandler(Editor_F12Console);
        // 
        // rbbtngrpHelp
        // 
        rbbtngrpHelp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpHelp.BackColor = Color.Transparent;
        rbbtngrpHelp.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008325));
        rbbtngrpHelp.Controls.Add(rbbtnAudioSettings);
        rbbtngrpHelp.Controls.Add(cbTestDrive_ShowUI);
        rbbtngrpHelp.Controls.Add(cbTestDrive_AI);
        rbbtngrpHelp.Controls.Add(rbbtnGraphicsSettings);
        rbbtngrpHelp.Controls.Add(cbView_ShowDragToCreatePanel);
        rbbtngrpHelp.Controls.Add(rbbtnErrorReport);
        rbbtngrpHelp.Controls.Add(rbbtnAbout);
        rbbtngrpHelp.Controls.Add(rbbtnHelp);
        rbbtngrpHelp.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpHelp.ImageFill = null;
        rbbtngrpHelp.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008298));
        rbbtngrpHelp.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008265));
        rbbtngrpHelp.ImageMouseOverLeft = null;
        rbbtngrpHelp.Location = new Point(15, 4);
        rbbtngrpHelp.Name = ObfuscatedStrings.DecodeString(960008253);
        rbbtngrpHelp.Size = new Size(652, 85);
        rbbtngrpHelp.TabIndex = 14;
        rbbtngrpHelp.Text = ObfuscatedStrings.DecodeString(960008210);
        // 
        // rbbtnAudioSettings
        // 
        rbbtnAudioSettings.AutoSizeMinimum = new Size(85, 66);
        rbbtnAudioSettings.AutoSizeToText = true;
        rbbtnAudioSettings.BackColor = Color.Transparent;
        rbbtnAudioSettings.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009198));
        rbbtnAudioSettings.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnAudioSettings.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009182));
        rbbtnAudioSettings.ImageFill = null;
        rbbtnAudioSettings.ImageLeft = null;
        rbbtnAudioSettings.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009144));
        rbbtnAudioSettings.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009079));
        rbbtnAudioSettings.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008994));
        rbbtnAudioSettings.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008977));
        rbbtnAudioSettings.Location = new Point(409, 3);
        rbbtnAudioSettings.Name = ObfuscatedStrings.DecodeString(960008908);
        rbbtnAudioSettings.Size = new Size(92, 66);
        rbbtnAudioSettings.TabIndex = 21;
        rbbtnAudioSettings.Text = ObfuscatedStrings.DecodeString(960008876);
        rbbtnAudioSettings.Click += new EventHandler(AudioSettings_Click);
        // 
        // cbTestDrive_ShowUI
        // 
        cbTestDrive_ShowUI.AutoSize = true;
        cbTestDrive_ShowUI.Checked = true;
        cbTestDrive_ShowUI.CheckState = CheckState.Checked;
        cbTestDrive_ShowUI.Location = new Point(507, 0);
        cbTestDrive_ShowUI.Name = ObfuscatedStrings.DecodeString(960008889);
        cbTestDrive_ShowUI.Size = new Size(133, 19);
        cbTestDrive_ShowUI.TabIndex = 20;
        cbTestDrive_ShowUI.Text = ObfuscatedStrings.DecodeString(960008863);
        cbTestDrive_ShowUI.UseVisualStyleBackColor = true;
        cbTestDrive_ShowUI.CheckedChanged += new EventHandler(cbTestDrive_Changed);
        // 
        // cbTestDrive_AI
        // 
        cbTestDrive_AI.AutoSize = true;
        cbTestDrive_AI.Checked = true;
        cbTestDrive_AI.CheckState = CheckState.Checked;
        cbTestDrive_AI.Location = new Point(507, 25);
        cbTestDrive_AI.Name = ObfuscatedStrings.DecodeString(960008819);
        cbTestDrive_AI.Size = new Size(139, 19);
        cbTestDrive_AI.TabIndex = 19;
        cbTestDrive_AI.Text = ObfuscatedStrings.DecodeString(960008777);
        cbTestDrive_AI.UseVisualStyleBackColor = true;
        cbTestDrive_AI.CheckedChanged += new EventHandler(cbTestDrive_Changed);
        // 
        // rbbtnGraphicsSettings
        // 
        rbbtnGraphicsSettings.AutoSizeMinimum = new Size(85, 66);
        rbbtnGraphicsSettings.AutoSizeToText = true;
        rbbtnGraphicsSettings.BackColor = Color.Transparent;
        rbbtnGraphicsSettings.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008746));
        rbbtnGraphicsSettings.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnGraphicsSettings.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008729));
        rbbtnGraphicsSettings.ImageFill = null;
        rbbtnGraphicsSettings.ImageLeft = null;
        rbbtnGraphicsSettings.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009678));
        rbbtnGraphicsSettings.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009656));
        rbbtnGraphicsSettings.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009586));
        rbbtnGraphicsSettings.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009516));
        rbbtnGraphicsSettings.Location = new Point(306, 3);
        rbbtnGraphicsSettings.Name = ObfuscatedStrings.DecodeString(960009446);
        rbbtnGraphicsSettings.Size = new Size(97, 66);
        rbbtnGraphicsSettings.TabIndex = 18;
        rbbtnGraphicsSettings.Text = ObfuscatedStrings.DecodeString(960009413);
        rbbtnGraphicsSettings.Click += new EventHandler(GraphicsSettings_Click);
        // 
        // cbView_ShowDragToCreatePanel
        // 
        cbView_ShowDragToCreatePanel.AutoSize = true;
        cbView_ShowDragToCreatePanel.Checked = true;
        cbView_ShowDragToCreatePanel.CheckState = CheckState.Checked;
        cbView_ShowDragToCreatePanel.Location = new Point(507, 50);
        cbView_ShowDragToCreatePanel.Name = ObfuscatedStrings.DecodeString(960009437);
        cbView_ShowDragToCreatePanel.Size = new Size(127, 19);
        cbView_ShowDragToCreatePanel.TabIndex = 10;
        cbView_ShowDragToCreatePanel.Text = ObfuscatedStrings.DecodeString(960009404);
        cbView_ShowDragToCreatePanel.UseVisualStyleBackColor = true;
        cbView_ShowDragToCreatePanel.CheckedChanged += new EventHandler(checkBoxDragToCreatePanel_CheckedChanged);
        // 
        // rbbtnErrorReport
        // 
        rbbtnErrorReport.AutoSizeMinimum = new Size(85, 66);
        rbbtnErrorReport.AutoSizeToText = true;
        rbbtnErrorReport.BackColor = Color.Transparent;
        rbbtnErrorReport.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009362));
        rbbtnErrorReport.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnErrorReport.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009284));
        rbbtnErrorReport.ImageFill = null;
        rbbtnErrorReport.ImageLeft = null;
        rbbtnErrorReport.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009248));
        rbbtnErrorReport.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009233));
        rbbtnErrorReport.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010190));
        rbbtnErrorReport.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010175));
        rbbtnErrorReport.Location = new Point(186, 4);
        rbbtnErrorReport.Name = ObfuscatedStrings.DecodeString(960010092);
        rbbtnErrorReport.Size = new Size(114, 66);
        rbbtnErrorReport.TabIndex = 2;
        rbbtnErrorReport.Text = ObfuscatedStrings.DecodeString(960010062);
        rbbtnErrorReport.Click += new EventHandler(ErrorReport_Click);
        // 
        // rbbtnAbout
        // 
        rbbtnAbout.AutoSizeMinimum = new Size(85, 66);
        rbbtnAbout.AutoSizeToText = true;
        rbbtnAbout.BackColor = Color.Transparent;
        rbbtnAbout.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010023));
        rbbtnAbout.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnAbout.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009999));
        rbbtnAbout.ImageFill = null;
        rbbtnAbout.ImageLeft = null;
        rbbtnAbout.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009953));
        rbbtnAbout.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009940));
        rbbtnAbout.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009915));
        rbbtnAbout.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009838));
        rbbtnAbout.Location = new Point(95, 4);
        rbbtnAbout.Name = ObfuscatedStrings.DecodeString(960009813);
        rbbtnAbout.Size = new Size(85, 66);
        rbbtnAbout.TabIndex = 1;
        rbbtnAbout.Text = ObfuscatedStrings.DecodeString(960009773);
        rbbtnAbout.Click += new EventHandler(About_Click);
        // 
        // rbbtnHelp
        // 
        rbbtnHelp.AutoSizeMinimum = new Size(85, 66);
        rbbtnHelp.AutoSizeToText = true;
        rbbtnHelp.BackColor = Color.Transparent;
        rbbtnHelp.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009777));
        rbbtnHelp.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnHelp.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960009752));
        rbbtnHelp.ImageFill = null;
        rbbtnHelp.ImageLeft = null;
        rbbtnHelp.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010749));
        rbbtnHelp.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010659));
        rbbtnHelp.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010633));
        rbbtnHelp.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010623));
        rbbtnHelp.Location = new Point(4, 4);
        rbbtnHelp.Name = ObfuscatedStrings.DecodeString(960010533);
        rbbtnHelp.Size = new Size(85, 66);
        rbbtnHelp.TabIndex = 0;
        rbbtnHelp.Text = ObfuscatedStrings.DecodeString(960013986);
        rbbtnHelp.Click += new EventHandler(Help_Click);
        // 
        // ribbonTabObjects
        // 
        ribbonTabObjects.BackColor = Color.FromArgb(250, 250, 250);
        ribbonTabObjects.Enabled = false;
        ribbonTabObjects.Location = new Point(0, 22);
        ribbonTabObjects.Name = ObfuscatedStrings.DecodeString(960010556);
        ribbonTabObjects.ScrollLeftImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010516));
        ribbonTabObjects.ScrollLeftMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010492));
        ribbonTabObjects.ScrollRightImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010413));
        ribbonTabObjects.ScrollRightMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010386));
        ribbonTabObjects.Size = new Size(1381, 98);
        ribbonTabObjects.TabIndex = 7;
        ribbonTabObjects.Text = ObfuscatedStrings.DecodeString(960014024);
        ribbonTabObjects.WorkingArea.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        ribbonTabObjects.WorkingArea.AutoSize = true;
        ribbonTabObjects.WorkingArea.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        ribbonTabObjects.WorkingArea.BackColor = Color.Transparent;
        ribbonTabObjects.WorkingArea.Controls.Add(rbbtngrpObjectData);
        ribbonTabObjects.WorkingArea.Controls.Add(rbbtngrpObjects);
        ribbonTabObjects.WorkingArea.Location = new Point(0, 0);
        ribbonTabObjects.WorkingArea.MaximumSize = new Size(0, 98);
        ribbonTabObjects.WorkingArea.Name = ObfuscatedStrings.DecodeString(960014817);
        ribbonTabObjects.WorkingArea.Size = new Size(1381, 98);
        ribbonTabObjects.WorkingArea.TabIndex = 3;
        // 
        // rbbtngrpObjectData
        // 
        rbbtngrpObjectData.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpObjectData.BackColor = Color.Transparent;
        rbbtngrpObjectData.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010304));
        rbbtngrpObjectData.Controls.Add(rbbtnComponentEditor);
        rbbtngrpObjectData.Controls.Add(rbbtnEditObjects);
        rbbtngrpObjectData.Controls.Add(rbbtnEditComponents);
        rbbtngrpObjectData.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpObjectData.ImageFill = null;
        rbbtngrpObjectData.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010295));
        rbbtngrpObjectData.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010256));
        rbbtngrpObjectData.ImageMouseOverLeft = null;
        rbbtngrpObjectData.Location = new Point(389, 4);
        rbbtngrpObjectData.Name = ObfuscatedStrings.DecodeString(960011202);
        rbbtngrpObjectData.Size = new Size(333, 85);
        rbbtngrpObjectData.TabIndex = 4;
        rbbtngrpObjectData.Text = ObfuscatedStrings.DecodeString(960011225);
        // 
        // rbbtnComponentEditor
        // 
        rbbtnComponentEditor.AutoSizeMinimum = new Size(85, 66);
        rbbtnComponentEditor.AutoSizeToText = true;
        rbbtnComponentEditor.BackColor = Color.Transparent;
        rbbtnComponentEditor.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011180));
        rbbtnComponentEditor.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnComponentEditor.ForeColor = SystemColors.ControlText;
        rbbtnComponentEditor.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011160));
        rbbtnComponentEditor.ImageFill = null;
        rbbtnComponentEditor.ImageLeft = null;
        rbbtnComponentEditor.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011086));
        rbbtnComponentEditor.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011065));
        rbbtnComponentEditor.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010992));
        rbbtnComponentEditor.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010923));
        rbbtnComponentEditor.Location = new Point(221, 3);
        rbbtnComponentEditor.Name = ObfuscatedStrings.DecodeString(960010850);
        rbbtnComponentEditor.Size = new Size(102, 66);
        rbbtnComponentEditor.TabIndex = 8;
        rbbtnComponentEditor.Text = ObfuscatedStrings.DecodeString(960010830);
        rbbtnComponentEditor.Click += new EventHandler(ComponentEditor_Click);
        // 
        // rbbtnEditObjects
        // 
        rbbtnEditObjects.AutoSizeMinimum = new Size(85, 66);
        rbbtnEditObjects.AutoSizeToText = true;
        rbbtnEditObjects.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010791));
        rbbtnEditObjects.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnEditObjects.ForeColor = SystemColors.ControlText;
        rbbtnEditObjects.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960010763));
        rbbtnEditObjects.ImageFill = null;
        rbbtnEditObjects.ImageLeft = null;
        rbbtnEditObjects.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011753));
        rbbtnEditObjects.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011736));
        rbbtnEditObjects.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011659));
        rbbtnEditObjects.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011642));
        rbbtnEditObjects.Location = new Point(130, 3);
        rbbtnEditObjects.Name = ObfuscatedStrings.DecodeString(960011565);
        rbbtnEditObjects.Size = new Size(85, 66);
        rbbtnEditObjects.TabIndex = 7;
        rbbtnEditObjects.Text = ObfuscatedStrings.DecodeString(960011521);
        rbbtnEditObjects.Click += new EventHandler(ObjectProperties_Click);
        // 
        // rbbtnEditComponents
        // 
        rbbtnEditComponents.AutoSizeMinimum = new Size(85, 66);
        rbbtnEditComponents.AutoSizeToText = true;
        rbbtnEditComponents.BackColor = Color.Transparent;
        rbbtnEditComponents.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011550));
        rbbtnEditComponents.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnEditComponents.ForeColor = SystemColors.ControlText;
        rbbtnEditComponents.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011471));
        rbbtnEditComponents.ImageFill = null;
        rbbtnEditComponents.ImageLeft = null;
        rbbtnEditComponents.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011446));
        rbbtnEditComponents.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011362));
        rbbtnEditComponents.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011358));
        rbbtnEditComponents.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011274));
        rbbtnEditComponents.Location = new Point(8, 3);
        rbbtnEditComponents.Name = ObfuscatedStrings.DecodeString(960012230);
        rbbtnEditComponents.Size = new Size(106, 66);
        rbbtnEditComponents.TabIndex = 6;
        rbbtnEditComponents.Text = ObfuscatedStrings.DecodeString(960012199);
        rbbtnEditComponents.Click += new EventHandler(EditComponents_Click);
        // 
        // rbbtngrpObjects
        // 
        rbbtngrpObjects.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpObjects.BackColor = Color.Transparent;
        rbbtngrpObjects.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960012209));
        rbbtngrpObjects.Controls.Add(rbbtnExport);
        rbbtngrpObjects.Controls.Add(rbbtnMakeType);
        rbbtngrpObjects.Controls.Add(rbbtnDuplicate);
        rbbtngrpObjects.Controls.Add(rbbtnDelete);
        rbbtngrpObjects.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpObjects.ImageFill = null;
        rbbtngrpObjects.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960012138));
        rbbtngrpObjects.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960012125));
        rbbtngrpObjects.ImageMouseOverLeft = null;
        rbbtngrpObjects.Location = new Point(12, 4);
        rbbtngrpObjects.Name = ObfuscatedStrings.DecodeString(960012053);
        rbbtngrpObjects.Size = new Size(371, 85);
        rbbtngrpObjects.TabIndex = 0;
        rbbtngrpObjects.Text = ObfuscatedStrings.DecodeString(960012030);
        // 
        // rbbtnExport
        // 
        rbbtnExport.AutoSizeMinimum = new Size(85, 66);
        rbbtnExport.AutoSizeToText = true;
        rbbtnExport.BackColor = Color.Transparent;
        rbbtnExport.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011968));
        rbbtnExport.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnExport.ForeColor = SystemColors.ControlText;
        rbbtnExport.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011955));
        rbbtnExport.ImageFill = null;
        rbbtnExport.ImageLeft = null;
        rbbtnExport.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011932));
        rbbtnExport.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011850));
        rbbtnExport.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960011832));
        rbbtnExport.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004598));
        rbbtnExport.Location = new Point(276, 3);
        rbbtnExport.Name = ObfuscatedStrings.DecodeString(960004516);
        rbbtnExport.Size = new Size(85, 66);
        rbbtnExport.TabIndex = 6;
        rbbtnExport.Text = ObfuscatedStrings.DecodeString(960004487);
        rbbtnExport.Click += new EventHandler(Export_Click);
        // 
        // rbbtnMakeType
        // 
        rbbtnMakeType.AutoSizeMinimum = new Size(85, 66);
        rbbtnMakeType.AutoSizeToText = true;
        rbbtnMakeType.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004503));
        rbbtnMakeType.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnMakeType.ForeColor = SystemColors.ControlText;
        rbbtnMakeType.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004475));
        rbbtnMakeType.ImageFill = null;
        rbbtnMakeType.ImageLeft = null;
        rbbtnMakeType.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004441));
        rbbtnMakeType.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004360));
        rbbtnMakeType.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004347));
        rbbtnMakeType.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004266));
        rbbtnMakeType.Location = new Point(7, 3);
        rbbtnMakeType.Name = ObfuscatedStrings.DecodeString(960004253);
        rbbtnMakeType.Size = new Size(96, 66);
        rbbtnMakeType.TabIndex = 5;
        rbbtnMakeType.Text = ObfuscatedStrings.DecodeString(960004209);
        rbbtnMakeType.Click += new EventHandler(MakeType_Click);
        // 
        // rbbtnDuplicate
        // 
        rbbtnDuplicate.AutoSizeMinimum = new Size(85, 66);
        rbbtnDuplicate.AutoSizeToText = true;
        rbbtnDuplicate.BackColor = Color.Transparent;
        rbbtnDuplicate.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004168));
        rbbtnDuplicate.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnDuplicate.ForeColor = SystemColors.ControlText;
        rbbtnDuplicate.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004156));
        rbbtnDuplicate.ImageFill = null;
        rbbtnDuplicate.ImageLeft = null;
        rbbtnDuplicate.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004122));
        rbbtnDuplicate.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005069));
        rbbtnDuplicate.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005052));
        rbbtnDuplicate.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004975));
        rbbtnDuplicate.Location = new Point(208, 3);
        rbbtnDuplicate.Name = ObfuscatedStrings.DecodeString(960004958);
        rbbtnDuplicate.Size = new Size(69, 66);
        rbbtnDuplicate.TabIndex = 3;
        rbbtnDuplicate.Text = ObfuscatedStrings.DecodeString(960004914);
        rbbtnDuplicate.Click += new EventHandler(Duplicate_Click);
        // 
        // rbbtnDelete
        // 
        rbbtnDelete.AutoSizeMinimum = new Size(85, 66);
        rbbtnDelete.AutoSizeToText = true;
        rbbtnDelete.BackColor = Color.Transparent;
        rbbtnDelete.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004866));
        rbbtnDelete.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnDelete.ForeColor = SystemColors.ControlText;
        rbbtnDelete.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004843));
        rbbtnDelete.ImageFill = null;
        rbbtnDelete.ImageLeft = null;
        rbbtnDelete.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004810));
        rbbtnDelete.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004798));
        rbbtnDelete.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004706));
        rbbtnDelete.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960004694));
        rbbtnDelete.Location = new Point(109, 3);
        rbbtnDelete.Name = ObfuscatedStrings.DecodeString(960004666);
        rbbtnDelete.Size = new Size(85, 66);
        rbbtnDelete.TabIndex = 2;
        rbbtnDelete.Text = ObfuscatedStrings.DecodeString(960004627);
        rbbtnDelete.Click += new EventHandler(Delete_Click);
        // 
        // ribbonTabView
        // 
        ribbonTabView.BackColor = Color.FromArgb(250, 250, 250);
        ribbonTabView.Location = new Point(0, 22);
        ribbonTabView.Name = ObfuscatedStrings.DecodeString(960005604);
        ribbonTabView.ScrollLeftImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005616));
        ribbonTabView.ScrollLeftMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005596));
        ribbonTabView.ScrollRightImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005505));
        ribbonTabView.ScrollRightMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005482));
        ribbonTabView.Size = new Size(1381, 98);
        ribbonTabView.TabIndex = 5;
        ribbonTabView.Text = ObfuscatedStrings.DecodeString(960014021);
        ribbonTabView.WorkingArea.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        ribbonTabView.WorkingArea.AutoSize = true;
        ribbonTabView.WorkingArea.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        ribbonTabView.WorkingArea.BackColor = Color.Transparent;
        ribbonTabView.WorkingArea.Controls.Add(rbbtngrpView);
        ribbonTabView.WorkingArea.Controls.Add(rbbtngrpGrid);
        ribbonTabView.WorkingArea.Controls.Add(rbbtngrpCamera);
        ribbonTabView.WorkingArea.Location = new Point(0, 0);
        ribbonTabView.WorkingArea.MaximumSize = new Size(0, 98);
        ribbonTabView.WorkingArea.Name = ObfuscatedStrings.DecodeString(960014817);
        ribbonTabView.WorkingArea.Size = new Size(1381, 98);
        ribbonTabView.WorkingArea.TabIndex = 3;
        // 
        // rbbtngrpView
        // 
        rbbtngrpView.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpView.BackColor = Color.Transparent;
        rbbtngrpView.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005468));
        rbbtngrpView.Controls.Add(labelAnimationDebug);
        rbbtngrpView.Controls.Add(cbEditor_ShowCollisionModels);
        rbbtngrpView.Controls.Add(cboEditor_ShowAnimationDebug);
        rbbtngrpView.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpView.ImageFill = null;
        rbbtngrpView.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005391));
        rbbtngrpView.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005364));
        rbbtngrpView.ImageMouseOverLeft = null;
        rbbtngrpView.Location = new Point(1116, 4);
        rbbtngrpView.Name = ObfuscatedStrings.DecodeString(960005282);
        rbbtngrpView.Size = new Size(253, 85);
        rbbtngrpView.TabIndex = 15;
        rbbtngrpView.Text = ObfuscatedStrings.DecodeString(960005253);
        // 
        // labelAnimationDebug
        // 
        labelAnimationDebug.AutoSize = true;
        labelAnimationDebug.Location = new Point(3, 7);
        labelAnimationDebug.Name = ObfuscatedStrings.DecodeString(960005267);
        labelAnimationDebug.Size = new Size(101, 15);
        labelAnimationDebug.TabIndex = 20;
        labelAnimationDebug.Text = ObfuscatedStrings.DecodeString(960005224);
        // 
        // cbEditor_ShowCollisionModels
        // 
        cbEditor_ShowCollisionModels.AutoSize = true;
        cbEditor_ShowCollisionModels.Checked = true;
        cbEditor_ShowCollisionModels.CheckState = CheckState.Checked;
        cbEditor_ShowCollisionModels.Location = new Point(6, 51);
        cbEditor_ShowCollisionModels.Name = ObfuscatedStrings.DecodeString(960005187);
        cbEditor_ShowCollisionModels.Size = new Size(144, 19);
        cbEditor_ShowCollisionModels.TabIndex = 19;
        cbEditor_ShowCollisionModels.Text = ObfuscatedStrings.DecodeString(960005159);
        cbEditor_ShowCollisionModels.UseVisualStyleBackColor = true;
        cbEditor_ShowCollisionModels.CheckedChanged += new EventHandler(ShowCollisionModels_CheckedChanged);
        // 
        // cboEditor_ShowAnimationDebug
        // 
        cboEditor_ShowAnimationDebug.DropDownStyle = ComboBoxStyle.DropDownList;
        cboEditor_ShowAnimationDebug.Items.AddRange(new object[] { ObfuscatedStrings.DecodeString(960005179), ObfuscatedStrings.DecodeString(960005143), ObfuscatedStrings.DecodeString(960005147) });
        cboEditor_ShowAnimationDebug.Location = new Point(110, 4);
        cboEditor_ShowAnimationDebug.Name = ObfuscatedStrings.DecodeString(960006124);
        cboEditor_ShowAnimationDebug.Size = new Size(115, 23);
        cboEditor_ShowAnimationDebug.TabIndex = 19;
        cboEditor_ShowAnimationDebug.SelectedValueChanged += new EventHandler(ShowAnimationDebug_SelectedValueChanged);
        // 
        // rbbtngrpGrid
        // 
        rbbtngrpGrid.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpGrid.BackColor = Color.Transparent;
        rbbtngrpGrid.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006084));
        rbbtngrpGrid.Controls.Add(labelGridWidth);
        rbbtngrpGrid.Controls.Add(rbbtnResetLayout);
        rbbtngrpGrid.Controls.Add(checkBoxGridExtended);
        rbbtngrpGrid.Controls.Add(checkBoxGridDetails);
        rbbtngrpGrid.Controls.Add(rbbtnGridDetailsOpacity);
        rbbtngrpGrid.Controls.Add(rbbtnGridOpacity);
        rbbtngrpGrid.Controls.Add(checkBoxGrid);
        rbbtngrpGrid.Controls.Add(checkBoxGridSnap);
        rbbtngrpGrid.Controls.Add(comboBoxGridWidth);
        rbbtngrpGrid.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpGrid.ImageFill = null;
        rbbtngrpGrid.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006061));
        rbbtngrpGrid.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006024));
        rbbtngrpGrid.ImageMouseOverLeft = null;
        rbbtngrpGrid.Location = new Point(455, 4);
        rbbtngrpGrid.Name = ObfuscatedStrings.DecodeString(960006012);
        rbbtngrpGrid.Size = new Size(655, 85);
        rbbtngrpGrid.TabIndex = 14;
        rbbtngrpGrid.Text = ObfuscatedStrings.DecodeString(960005973);
        // 
        // labelGridWidth
        // 
        labelGridWidth.AutoSize = true;
        labelGridWidth.Location = new Point(3, 7);
        labelGridWidth.Name = ObfuscatedStrings.DecodeString(960005976);
        labelGridWidth.Size = new Size(65, 15);
        labelGridWidth.TabIndex = 18;
        labelGridWidth.Text = ObfuscatedStrings.DecodeString(960005941);
        // 
        // rbbtnResetLayout
        // 
        rbbtnResetLayout.AutoSizeMinimum = new Size(85, 66);
        rbbtnResetLayout.AutoSizeToText = true;
        rbbtnResetLayout.BackColor = Color.Transparent;
        rbbtnResetLayout.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005891));
        rbbtnResetLayout.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnResetLayout.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005879));
        rbbtnResetLayout.ImageFill = null;
        rbbtnResetLayout.ImageLeft = null;
        rbbtnResetLayout.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005845));
        rbbtnResetLayout.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005764));
        rbbtnResetLayout.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005751));
        rbbtnResetLayout.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960005670));
        rbbtnResetLayout.Location = new Point(564, 4);
        rbbtnResetLayout.Name = ObfuscatedStrings.DecodeString(960005641);
        rbbtnResetLayout.Size = new Size(85, 66);
        rbbtnResetLayout.TabIndex = 17;
        rbbtnResetLayout.Text = ObfuscatedStrings.DecodeString(960006637);
        rbbtnResetLayout.Click += new EventHandler(ResetGUI_Click);
        // 
        // checkBoxGridExtended
        // 
        checkBoxGridExtended.AutoSize = true;
        checkBoxGridExtended.Location = new Point(134, 52);
        checkBoxGridExtended.Name = ObfuscatedStrings.DecodeString(960006650);
        checkBoxGridExtended.Size = new Size(155, 19);
        checkBoxGridExtended.TabIndex = 7;
        checkBoxGridExtended.Text = ObfuscatedStrings.DecodeString(960006611);
        checkBoxGridExtended.UseVisualStyleBackColor = true;
        checkBoxGridExtended.CheckedChanged += new EventHandler(ViewChanged);
        // 
        // checkBoxGridDetails
        // 
        checkBoxGridDetails.AutoSize = true;
        checkBoxGridDetails.Checked = true;
        checkBoxGridDetails.CheckState = CheckState.Checked;
        checkBoxGridDetails.Location = new Point(134, 31);
        checkBoxGridDetails.Name = ObfuscatedStrings.DecodeString(960006578);
        checkBoxGridDetails.Size = new Size(143, 19);
        checkBoxGridDetails.TabIndex = 6;
        checkBoxGridDetails.Text = ObfuscatedStrings.DecodeString(960006544);
        checkBoxGridDetails.UseVisualStyleBackColor = true;
        checkBoxGridDetails.CheckedChanged += new EventHandler(ViewChanged);
        // 
        // rbbtnGridDetailsOpacity
        // 
        rbbtnGridDetailsOpacity.AutoSizeMinimum = new Size(85, 66);
        rbbtnGridDetailsOpacity.AutoSizeToText = true;
        rbbtnGridDetailsOpacity.BackColor = Color.Transparent;
        rbbtnGridDetailsOpacity.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006514));
        rbbtnGridDetailsOpacity.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnGridDetailsOpacity.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006451));
        rbbtnGridDetailsOpacity.ImageFill = null;
        rbbtnGridDetailsOpacity.ImageLeft = null;
        rbbtnGridDetailsOpacity.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006378));
        rbbtnGridDetailsOpacity.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006326));
        rbbtnGridDetailsOpacity.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006258));
        rbbtnGridDetailsOpacity.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006206));
        rbbtnGridDetailsOpacity.Location = new Point(409, 4);
        rbbtnGridDetailsOpacity.Name = ObfuscatedStrings.DecodeString(960007162);
        rbbtnGridDetailsOpacity.Size = new Size(149, 66);
        rbbtnGridDetailsOpacity.TabIndex = 5;
        rbbtnGridDetailsOpacity.Text = ObfuscatedStrings.DecodeString(960007083);
        rbbtnGridDetailsOpacity.Click += new EventHandler(GridTransparency_Click);
        // 
        // rbbtnGridOpacity
        // 
        rbbtnGridOpacity.AutoSizeMinimum = new Size(85, 66);
        rbbtnGridOpacity.AutoSizeToText = true;
        rbbtnGridOpacity.BackColor = Color.Transparent;
        rbbtnGridOpacity.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007062));
        rbbtnGridOpacity.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnGridOpacity.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006976));
        rbbtnGridOpacity.ImageFill = null;
        rbbtnGridOpacity.ImageLeft = null;
        rbbtnGridOpacity.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006964));
        rbbtnGridOpacity.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006893));
        rbbtnGridOpacity.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006818));
        rbbtnGridOpacity.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960006811));
        rbbtnGridOpacity.Location = new Point(295, 4);
        rbbtnGridOpacity.Name = ObfuscatedStrings.DecodeString(960006736);
        rbbtnGridOpacity.Size = new Size(108, 66);
        rbbtnGridOpacity.TabIndex = 4;
        rbbtnGridOpacity.Text = ObfuscatedStrings.DecodeString(960006714);
        rbbtnGridOpacity.Click += new EventHandler(GridTransparency_Click);
        // 
        // checkBoxGrid
        // 
        checkBoxGrid.AutoSize = true;
        checkBoxGrid.Checked = true;
        checkBoxGrid.CheckState = CheckState.Checked;
        checkBoxGrid.Location = new Point(4, 31);
        checkBoxGrid.Name = ObfuscatedStrings.DecodeString(960006672);
        checkBoxGrid.Size = new Size(79, 19);
        checkBoxGrid.TabIndex = 3;
        checkBoxGrid.Text = ObfuscatedStrings.DecodeString(960007659);
        checkBoxGrid.UseVisualStyleBackColor = true;
        checkBoxGrid.CheckedChanged += new EventHandler(ViewChanged);
        // 
        // checkBoxGridSnap
        // 
        checkBoxGridSnap.AutoSize = true;
        checkBoxGridSnap.Checked = true;
        checkBoxGridSnap.CheckState = CheckState.Checked;
        checkBoxGridSnap.Location = new Point(4, 52);
        checkBoxGridSnap.Name = ObfuscatedStrings.DecodeString(960007675);
        checkBoxGridSnap.Size = new Size(135, 19);
        checkBoxGridSnap.TabIndex = 2;
        checkBoxGridSnap.Text = ObfuscatedStrings.DecodeString(960007632);
        checkBoxGridSnap.UseVisualStyleBackColor = true;
        checkBoxGridSnap.CheckedChanged += new EventHandler(ViewChanged);
        // 
        // comboBoxGridWidth
        // 
        comboBoxGridWidth.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxGridWidth.Items.AddRange(new object[] { ObfuscatedStrings.DecodeString(960007607), ObfuscatedStrings.DecodeString(960007612), ObfuscatedStrings.DecodeString(960007557), ObfuscatedStrings.DecodeString(960007562), ObfuscatedStrings.DecodeString(960007568), ObfuscatedStrings.DecodeString(960007526), ObfuscatedStrings.DecodeString(960007532), ObfuscatedStrings.DecodeString(960007538), ObfuscatedStrings.DecodeString(960007544), ObfuscatedStrings.DecodeString(960007502), ObfuscatedStrings.DecodeString(960007508), ObfuscatedStrings.DecodeString(960007514) });
        comboBoxGridWidth.Location = new Point(74, 4);
        comboBoxGridWidth.Name = ObfuscatedStrings.DecodeString(960007456);
        comboBoxGridWidth.Size = new Size(62, 23);
        comboBoxGridWidth.TabIndex = 1;
        comboBoxGridWidth.SelectedIndexChanged += new EventHandler(ComboBoxGridWidthChanged);
        // 
        // rbbtngrpCamera
        // 
        rbbtngrpCamera.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpCamera.BackColor = Color.Transparent;
        rbbtngrpCamera.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007480));
        rbbtngrpCamera.Controls.Add(rbbtnCenterOnSelection);
        rbbtngrpCamera.Controls.Add(rbbtnResetCamera);
        rbbtngrpCamera.Controls.Add(rbbtnResetLocation);
        rbbtngrpCamera.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpCamera.ImageFill = null;
        rbbtngrpCamera.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007407));
        rbbtngrpCamera.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007368));
        rbbtngrpCamera.ImageMouseOverLeft = null;
        rbbtngrpCamera.Location = new Point(12, 4);
        rbbtngrpCamera.Name = ObfuscatedStrings.DecodeString(960007354);
        rbbtngrpCamera.Size = new Size(432, 85);
        rbbtngrpCamera.TabIndex = 13;
        rbbtngrpCamera.Text = ObfuscatedStrings.DecodeString(960007313);
        // 
        // rbbtnCenterOnSelection
        // 
        rbbtnCenterOnSelection.AutoSizeMinimum = new Size(85, 66);
        rbbtnCenterOnSelection.AutoSizeToText = true;
        rbbtnCenterOnSelection.BackColor = Color.Transparent;
        rbbtnCenterOnSelection.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007266));
        rbbtnCenterOnSelection.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnCenterOnSelection.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007263));
        rbbtnCenterOnSelection.ImageFill = null;
        rbbtnCenterOnSelection.ImageLeft = null;
        rbbtnCenterOnSelection.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007170));
        rbbtnCenterOnSelection.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008186));
        rbbtnCenterOnSelection.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008114));
        rbbtnCenterOnSelection.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960008042));
        rbbtnCenterOnSelection.Location = new Point(268, 4);
        rbbtnCenterOnSelection.Name = ObfuscatedStrings.DecodeString(960007970);
        rbbtnCenterOnSelection.Size = new Size(154, 66);
        rbbtnCenterOnSelection.TabIndex = 2;
        rbbtnCenterOnSelection.Text = ObfuscatedStrings.DecodeString(960007951);
        rbbtnCenterOnSelection.Click += new EventHandler(CenterOnSelection_Click);
        // 
        // rbbtnResetCamera
        // 
        rbbtnResetCamera.AutoSizeMinimum = new Size(85, 66);
        rbbtnResetCamera.AutoSizeToText = true;
        rbbtnResetCamera.BackColor = Color.Transparent;
        rbbtnResetCamera.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007919));
        rbbtnResetCamera.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnResetCamera.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007903));
        rbbtnResetCamera.ImageFill = null;
        rbbtnResetCamera.ImageLeft = null;
        rbbtnResetCamera.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007865));
        rbbtnResetCamera.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007796));
        rbbtnResetCamera.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007715));
        rbbtnResetCamera.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960007710));
        rbbtnResetCamera.Location = new Point(1, 4);
        rbbtnResetCamera.Name = ObfuscatedStrings.DecodeString(960033229);
        rbbtnResetCamera.Size = new Size(108, 66);
        rbbtnResetCamera.TabIndex = 0;
        rbbtnResetCamera.Text = ObfuscatedStrings.DecodeString(960033197);
        rbbtnResetCamera.Click += new EventHandler(ResetCamera_Click);
        // 
        // rbbtnResetLocation
        // 
        rbbtnResetLocation.AutoSizeMinimum = new Size(85, 66);
        rbbtnResetLocation.AutoSizeToText = true;
        rbbtnResetLocation.BackColor = Color.Transparent;
        rbbtnResetLocation.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033154));
        rbbtnResetLocation.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnResetLocation.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033138));
        rbbtnResetLocation.ImageFill = null;
        rbbtnResetLocation.ImageLeft = null;
        rbbtnResetLocation.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033116));
        rbbtnResetLocation.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033035));
        rbbtnResetLocation.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960032966));
        rbbtnResetLocation.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960032949));
        rbbtnResetLocation.Location = new Point(120, 4);
        rbbtnResetLocation.Name = ObfuscatedStrings.DecodeString(960032864);
        rbbtnResetLocation.Size = new Size(135, 66);
        rbbtnResetLocation.TabIndex = 1;
        rbbtnResetLocation.Text = ObfuscatedStrings.DecodeString(960032832);
        rbbtnResetLocation.Click += new EventHandler(ResetLocation_Click);
        // 
        // ribbonTabFile
        // 
        ribbonTabFile.BackColor = Color.White;
        ribbonTabFile.Location = new Point(0, 22);
        ribbonTabFile.Name = ObfuscatedStrings.DecodeString(960032804);
        ribbonTabFile.ScrollLeftImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960032816));
        ribbonTabFile.ScrollLeftMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960032796));
        ribbonTabFile.ScrollRightImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033729));
        ribbonTabFile.ScrollRightMouseOverImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033706));
        ribbonTabFile.Size = new Size(1381, 98);
        ribbonTabFile.TabIndex = 3;
        ribbonTabFile.Text = ObfuscatedStrings.DecodeString(960014078);
        ribbonTabFile.WorkingArea.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        ribbonTabFile.WorkingArea.AutoSize = true;
        ribbonTabFile.WorkingArea.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        ribbonTabFile.WorkingArea.BackColor = Color.Transparent;
        ribbonTabFile.WorkingArea.Controls.Add(rbbtngrpOther);
        ribbonTabFile.WorkingArea.Controls.Add(rbbtngrpCreate);
        ribbonTabFile.WorkingArea.Controls.Add(rbbtngrpThumbnail);
        ribbonTabFile.WorkingArea.Controls.Add(rbbtngrpTestDrive);
        ribbonTabFile.WorkingArea.Controls.Add(rbbtngrpLevel);
        ribbonTabFile.WorkingArea.Controls.Add(rbbtngrpFile);
        ribbonTabFile.WorkingArea.Location = new Point(0, 0);
        ribbonTabFile.WorkingArea.MaximumSize = new Size(0, 98);
        ribbonTabFile.WorkingArea.Name = ObfuscatedStrings.DecodeString(960014817);
        ribbonTabFile.WorkingArea.Size = new Size(1381, 98);
        ribbonTabFile.WorkingArea.TabIndex = 3;
        // 
        // rbbtngrpOther
        // 
        rbbtngrpOther.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpOther.BackColor = Color.Transparent;
        rbbtngrpOther.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033692));
        rbbtngrpOther.Controls.Add(rbbtnUpgrades);
        rbbtngrpOther.Controls.Add(rbbtnMainForm);
        rbbtngrpOther.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpOther.ImageFill = null;
        rbbtngrpOther.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033608));
        rbbtngrpOther.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033594));
        rbbtngrpOther.ImageMouseOverLeft = null;
        rbbtngrpOther.Location = new Point(1119, 4);
        rbbtngrpOther.Name = ObfuscatedStrings.DecodeString(960033525);
        rbbtngrpOther.Size = new Size(197, 85);
        rbbtngrpOther.TabIndex = 17;
        rbbtngrpOther.Text = ObfuscatedStrings.DecodeString(960033489);
        // 
        // rbbtnUpgrades
        // 
        rbbtnUpgrades.AutoSizeMinimum = new Size(85, 66);
        rbbtnUpgrades.AutoSizeToText = true;
        rbbtnUpgrades.BackColor = Color.Transparent;
        rbbtnUpgrades.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033448));
        rbbtnUpgrades.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnUpgrades.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033438));
        rbbtnUpgrades.ImageFill = null;
        rbbtnUpgrades.ImageLeft = null;
        rbbtnUpgrades.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033406));
        rbbtnUpgrades.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033315));
        rbbtnUpgrades.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033300));
        rbbtnUpgrades.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034297));
        rbbtnUpgrades.Location = new Point(100, 0);
        rbbtnUpgrades.Name = ObfuscatedStrings.DecodeString(960034218);
        rbbtnUpgrades.Size = new Size(87, 66);
        rbbtnUpgrades.TabIndex = 2;
        rbbtnUpgrades.Text = ObfuscatedStrings.DecodeString(960034176);
        rbbtnUpgrades.Click += new EventHandler(Upgrades_Click);
        // 
        // rbbtnMainForm
        // 
        rbbtnMainForm.AutoSizeMinimum = new Size(85, 66);
        rbbtnMainForm.AutoSizeToText = true;
        rbbtnMainForm.BackColor = Color.Transparent;
        rbbtnMainForm.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034204));
        rbbtnMainForm.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnMainForm.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034124));
        rbbtnMainForm.ImageFill = null;
        rbbtnMainForm.ImageLeft = null;
        rbbtnMainForm.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034102));
        rbbtnMainForm.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034021));
        rbbtnMainForm.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034000));
        rbbtnMainForm.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033935));
        rbbtnMainForm.Location = new Point(3, 0);
        rbbtnMainForm.Name = ObfuscatedStrings.DecodeString(960033914);
        rbbtnMainForm.Size = new Size(91, 66);
        rbbtnMainForm.TabIndex = 1;
        rbbtnMainForm.Text = ObfuscatedStrings.DecodeString(960033882);
        rbbtnMainForm.Click += new EventHandler(MainForm_Click);
        // 
        // rbbtngrpCreate
        // 
        rbbtngrpCreate.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpCreate.BackColor = Color.Transparent;
        rbbtngrpCreate.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033847));
        rbbtngrpCreate.Controls.Add(rbbtnImport);
        rbbtngrpCreate.Controls.Add(rbbtnNewEntity);
        rbbtngrpCreate.Controls.Add(rbbtnEditTypes);
        rbbtngrpCreate.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpCreate.ImageFill = null;
        rbbtngrpCreate.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960033821));
        rbbtngrpCreate.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034809));
        rbbtngrpCreate.ImageMouseOverLeft = null;
        rbbtngrpCreate.Location = new Point(797, 4);
        rbbtngrpCreate.Name = ObfuscatedStrings.DecodeString(960034730);
        rbbtngrpCreate.Size = new Size(316, 85);
        rbbtngrpCreate.TabIndex = 16;
        rbbtngrpCreate.Text = ObfuscatedStrings.DecodeString(960034688);
        // 
        // rbbtnImport
        // 
        rbbtnImport.AutoSizeMinimum = new Size(85, 66);
        rbbtnImport.AutoSizeToText = true;
        rbbtnImport.BackColor = Color.Transparent;
        rbbtnImport.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034714));
        rbbtnImport.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnImport.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034637));
        rbbtnImport.ImageFill = null;
        rbbtnImport.ImageLeft = null;
        rbbtnImport.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034614));
        rbbtnImport.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034532));
        rbbtnImport.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034514));
        rbbtnImport.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034432));
        rbbtnImport.Location = new Point(221, 0);
        rbbtnImport.Name = ObfuscatedStrings.DecodeString(960034430);
        rbbtnImport.Size = new Size(85, 66);
        rbbtnImport.TabIndex = 2;
        rbbtnImport.Text = ObfuscatedStrings.DecodeString(960034385);
        rbbtnImport.Click += new EventHandler(Import_Click);
        // 
        // rbbtnNewEntity
        // 
        rbbtnNewEntity.AutoSizeMinimum = new Size(85, 66);
        rbbtnNewEntity.AutoSizeToText = true;
        rbbtnNewEntity.BackColor = Color.Transparent;
        rbbtnNewEntity.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034337));
        rbbtnNewEntity.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnNewEntity.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034330));
        rbbtnNewEntity.ImageFill = null;
        rbbtnNewEntity.ImageLeft = null;
        rbbtnNewEntity.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035265));
        rbbtnNewEntity.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035257));
        rbbtnNewEntity.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035185));
        rbbtnNewEntity.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035113));
        rbbtnNewEntity.Location = new Point(3, 0);
        rbbtnNewEntity.Name = ObfuscatedStrings.DecodeString(960035041);
        rbbtnNewEntity.Size = new Size(111, 66);
        rbbtnNewEntity.TabIndex = 1;
        rbbtnNewEntity.Text = ObfuscatedStrings.DecodeString(960035018);
        rbbtnNewEntity.Click += new EventHandler(NewEntity_Click);
        // 
        // rbbtnEditTypes
        // 
        rbbtnEditTypes.AutoSizeMinimum = new Size(85, 66);
        rbbtnEditTypes.AutoSizeToText = true;
        rbbtnEditTypes.BackColor = Color.Transparent;
        rbbtnEditTypes.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034977));
        rbbtnEditTypes.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnEditTypes.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034963));
        rbbtnEditTypes.ImageFill = null;
        rbbtnEditTypes.ImageLeft = null;
        rbbtnEditTypes.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034943));
        rbbtnEditTypes.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034860));
        rbbtnEditTypes.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960034845));
        rbbtnEditTypes.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035786));
        rbbtnEditTypes.Location = new Point(120, 0);
        rbbtnEditTypes.Name = ObfuscatedStrings.DecodeString(960035771);
        rbbtnEditTypes.Size = new Size(91, 66);
        rbbtnEditTypes.TabIndex = 0;
        rbbtnEditTypes.Text = ObfuscatedStrings.DecodeString(960035741);
        rbbtnEditTypes.Click += new EventHandler(EditTypes_Click);
        // 
        // rbbtngrpThumbnail
        // 
        rbbtngrpThumbnail.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpThumbnail.BackColor = Color.Transparent;
        rbbtngrpThumbnail.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035688));
        rbbtngrpThumbnail.Controls.Add(rbbtnLevelThumb);
        rbbtngrpThumbnail.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpThumbnail.ImageFill = null;
        rbbtngrpThumbnail.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035673));
        rbbtngrpThumbnail.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035596));
        rbbtngrpThumbnail.ImageMouseOverLeft = null;
        rbbtngrpThumbnail.Location = new Point(655, 4);
        rbbtngrpThumbnail.Name = ObfuscatedStrings.DecodeString(960035576);
        rbbtngrpThumbnail.Size = new Size(136, 85);
        rbbtngrpThumbnail.TabIndex = 15;
        rbbtngrpThumbnail.Text = ObfuscatedStrings.DecodeString(960035545);
        // 
        // rbbtnLevelThumb
        // 
        rbbtnLevelThumb.AutoSizeMinimum = new Size(85, 66);
        rbbtnLevelThumb.AutoSizeToText = true;
        rbbtnLevelThumb.BackColor = Color.Transparent;
        rbbtnLevelThumb.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035509));
        rbbtnLevelThumb.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnLevelThumb.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035429));
        rbbtnLevelThumb.ImageFill = null;
        rbbtnLevelThumb.ImageLeft = null;
        rbbtnLevelThumb.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035407));
        rbbtnLevelThumb.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035386));
        rbbtnLevelThumb.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036329));
        rbbtnLevelThumb.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036260));
        rbbtnLevelThumb.Location = new Point(3, 0);
        rbbtnLevelThumb.Name = ObfuscatedStrings.DecodeString(960036243);
        rbbtnLevelThumb.Size = new Size(123, 66);
        rbbtnLevelThumb.TabIndex = 0;
        rbbtnLevelThumb.Text = ObfuscatedStrings.DecodeString(960036211);
        rbbtnLevelThumb.Click += new EventHandler(LevelThumb_Click);
        // 
        // rbbtngrpTestDrive
        // 
        rbbtngrpTestDrive.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpTestDrive.BackColor = Color.Transparent;
        rbbtngrpTestDrive.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036182));
        rbbtngrpTestDrive.Controls.Add(rbbtnTestDrive);
        rbbtngrpTestDrive.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpTestDrive.ImageFill = null;
        rbbtngrpTestDrive.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036154));
        rbbtngrpTestDrive.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036068));
        rbbtngrpTestDrive.ImageMouseOverLeft = null;
        rbbtngrpTestDrive.Location = new Point(298, 4);
        rbbtngrpTestDrive.Name = ObfuscatedStrings.DecodeString(960036055);
        rbbtngrpTestDrive.Size = new Size(108, 85);
        rbbtngrpTestDrive.TabIndex = 14;
        rbbtngrpTestDrive.Text = ObfuscatedStrings.DecodeString(960036011);
        // 
        // rbbtnTestDrive
        // 
        rbbtnTestDrive.AutoSizeMinimum = new Size(85, 66);
        rbbtnTestDrive.AutoSizeToText = true;
        rbbtnTestDrive.BackColor = Color.Transparent;
        rbbtnTestDrive.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036029));
        rbbtnTestDrive.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnTestDrive.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035946));
        rbbtnTestDrive.ImageFill = null;
        rbbtnTestDrive.ImageLeft = null;
        rbbtnTestDrive.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035925));
        rbbtnTestDrive.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960035841));
        rbbtnTestDrive.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036861));
        rbbtnTestDrive.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036777));
        rbbtnTestDrive.Location = new Point(10, 0);
        rbbtnTestDrive.Name = ObfuscatedStrings.DecodeString(960036709);
        rbbtnTestDrive.Size = new Size(85, 66);
        rbbtnTestDrive.TabIndex = 0;
        rbbtnTestDrive.Text = ObfuscatedStrings.DecodeString(960036674);
        rbbtnTestDrive.Click += new EventHandler(TestDrive_Click);
        // 
        // rbbtngrpLevel
        // 
        rbbtngrpLevel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpLevel.BackColor = Color.Transparent;
        rbbtngrpLevel.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036701));
        rbbtngrpLevel.Controls.Add(rbbtnDeselect);
        rbbtngrpLevel.Controls.Add(rbbtnObjectives);
        rbbtngrpLevel.Controls.Add(rbbtnLevelProperties);
        rbbtngrpLevel.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpLevel.ImageFill = null;
        rbbtngrpLevel.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036623));
        rbbtngrpLevel.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036599));
        rbbtngrpLevel.ImageMouseOverLeft = null;
        rbbtngrpLevel.Location = new Point(409, 4);
        rbbtngrpLevel.Name = ObfuscatedStrings.DecodeString(960036516);
        rbbtngrpLevel.Size = new Size(240, 85);
        rbbtngrpLevel.TabIndex = 13;
        rbbtngrpLevel.Text = ObfuscatedStrings.DecodeString(960036486);
        // 
        // rbbtnDeselect
        // 
        rbbtnDeselect.AutoSizeMinimum = new Size(85, 66);
        rbbtnDeselect.AutoSizeToText = true;
        rbbtnDeselect.BackColor = Color.Transparent;
        rbbtnDeselect.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036502));
        rbbtnDeselect.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnDeselect.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036477));
        rbbtnDeselect.ImageFill = null;
        rbbtnDeselect.ImageLeft = null;
        rbbtnDeselect.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036442));
        rbbtnDeselect.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960036364));
        rbbtnDeselect.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029182));
        rbbtnDeselect.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029088));
        rbbtnDeselect.Location = new Point(3, 0);
        rbbtnDeselect.Name = ObfuscatedStrings.DecodeString(960029074);
        rbbtnDeselect.Size = new Size(63, 66);
        rbbtnDeselect.TabIndex = 3;
        rbbtnDeselect.Text = ObfuscatedStrings.DecodeString(960029033);
        rbbtnDeselect.Click += new EventHandler(Deselect_Click);
        // 
        // rbbtnObjectives
        // 
        rbbtnObjectives.AutoSizeMinimum = new Size(85, 66);
        rbbtnObjectives.AutoSizeToText = true;
        rbbtnObjectives.BackColor = Color.Transparent;
        rbbtnObjectives.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029048));
        rbbtnObjectives.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnObjectives.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960028969));
        rbbtnObjectives.ImageFill = null;
        rbbtnObjectives.ImageLeft = null;
        rbbtnObjectives.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960028944));
        rbbtnObjectives.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960028876));
        rbbtnObjectives.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960028856));
        rbbtnObjectives.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960028788));
        rbbtnObjectives.Location = new Point(137, 0);
        rbbtnObjectives.Name = ObfuscatedStrings.DecodeString(960028704);
        rbbtnObjectives.Size = new Size(93, 66);
        rbbtnObjectives.TabIndex = 2;
        rbbtnObjectives.Text = ObfuscatedStrings.DecodeString(960028673);
        rbbtnObjectives.Click += new EventHandler(Objectives_Click);
        // 
        // rbbtnLevelProperties
        // 
        rbbtnLevelProperties.AutoSizeMinimum = new Size(85, 66);
        rbbtnLevelProperties.AutoSizeToText = true;
        rbbtnLevelProperties.BackColor = Color.Transparent;
        rbbtnLevelProperties.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960028699));
        rbbtnLevelProperties.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnLevelProperties.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029647));
        rbbtnLevelProperties.ImageFill = null;
        rbbtnLevelProperties.ImageLeft = null;
        rbbtnLevelProperties.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029613));
        rbbtnLevelProperties.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029596));
        rbbtnLevelProperties.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029519));
        rbbtnLevelProperties.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029502));
        rbbtnLevelProperties.Location = new Point(72, 0);
        rbbtnLevelProperties.Name = ObfuscatedStrings.DecodeString(960029409);
        rbbtnLevelProperties.Size = new Size(61, 66);
        rbbtnLevelProperties.TabIndex = 0;
        rbbtnLevelProperties.Text = ObfuscatedStrings.DecodeString(960029381);
        rbbtnLevelProperties.Click += new EventHandler(LevelProperties_Click);
        // 
        // rbbtngrpFile
        // 
        rbbtngrpFile.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        rbbtngrpFile.BackColor = Color.Transparent;
        rbbtngrpFile.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029394));
        rbbtngrpFile.Controls.Add(rbbtnNew);
        rbbtngrpFile.Controls.Add(rbbtnOpen);
        rbbtngrpFile.Controls.Add(rbbtnSave);
        rbbtngrpFile.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtngrpFile.ImageFill = null;
        rbbtngrpFile.ImageLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029371));
        rbbtngrpFile.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029286));
        rbbtngrpFile.ImageMouseOverLeft = null;
        rbbtngrpFile.Location = new Point(12, 4);
        rbbtngrpFile.Name = ObfuscatedStrings.DecodeString(960029258);
        rbbtngrpFile.Size = new Size(280, 85);
        rbbtngrpFile.TabIndex = 1;
        rbbtngrpFile.Text = ObfuscatedStrings.DecodeString(960029219);
        // 
        // rbbtnNew
        // 
        rbbtnNew.AutoSizeMinimum = new Size(85, 66);
        rbbtnNew.AutoSizeToText = true;
        rbbtnNew.BackColor = Color.Transparent;
        rbbtnNew.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029238));
        rbbtnNew.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnNew.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029213));
        rbbtnNew.ImageFill = null;
        rbbtnNew.ImageLeft = null;
        rbbtnNew.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030202));
        rbbtnNew.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030124));
        rbbtnNew.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030110));
        rbbtnNew.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030016));
        rbbtnNew.Location = new Point(185, 0);
        rbbtnNew.Name = ObfuscatedStrings.DecodeString(960030002);
        rbbtnNew.Size = new Size(85, 66);
        rbbtnNew.TabIndex = 5;
        rbbtnNew.Text = ObfuscatedStrings.DecodeString(960029961);
        rbbtnNew.Click += new EventHandler(New_Click);
        // 
        // rbbtnOpen
        // 
        rbbtnOpen.AutoSizeMinimum = new Size(85, 66);
        rbbtnOpen.AutoSizeToText = true;
        rbbtnOpen.BackColor = Color.Transparent;
        rbbtnOpen.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029977));
        rbbtnOpen.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnOpen.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029901));
        rbbtnOpen.ImageFill = null;
        rbbtnOpen.ImageLeft = null;
        rbbtnOpen.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029867));
        rbbtnOpen.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029850));
        rbbtnOpen.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029773));
        rbbtnOpen.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960029756));
        rbbtnOpen.Location = new Point(94, 0);
        rbbtnOpen.Name = ObfuscatedStrings.DecodeString(960030703);
        rbbtnOpen.Size = new Size(85, 66);
        rbbtnOpen.TabIndex = 4;
        rbbtnOpen.Text = ObfuscatedStrings.DecodeString(960030659);
        rbbtnOpen.Click += new EventHandler(Open_Click);
        // 
        // rbbtnSave
        // 
        rbbtnSave.AutoSizeMinimum = new Size(85, 66);
        rbbtnSave.AutoSizeToText = true;
        rbbtnSave.BackColor = Color.Transparent;
        rbbtnSave.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030672));
        rbbtnSave.Font = new Font(ObfuscatedStrings.DecodeString(960014257), 9f);
        rbbtnSave.Image = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030596));
        rbbtnSave.ImageFill = null;
        rbbtnSave.ImageLeft = null;
        rbbtnSave.ImageMouseDownFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030562));
        rbbtnSave.ImageMouseDownLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030549));
        rbbtnSave.ImageMouseOverFill = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030468));
        rbbtnSave.ImageMouseOverLeft = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030455));
        rbbtnSave.Location = new Point(3, 0);
        rbbtnSave.Name = ObfuscatedStrings.DecodeString(960030374);
        rbbtnSave.Size = new Size(85, 66);
        rbbtnSave.TabIndex = 3;
        rbbtnSave.Text = ObfuscatedStrings.DecodeString(960030394);
        rbbtnSave.Click += new EventHandler(Save_Click);
        // 
        // gameViewport
        // 
        gameViewport.BackColor = Color.CornflowerBlue;
        gameViewport.Location = new Point(0, 117);
        gameViewport.MinimumSize = new Size(800, 640);
        gameViewport.Name = ObfuscatedStrings.DecodeString(960030347);
        gameViewport.Size = new Size(1022, 736);
        gameViewport.TabIndex = 0;
        gameViewport.TabStop = false;
        gameViewport.Click += new EventHandler(PictureBox_Click);
        gameViewport.DoubleClick += new EventHandler(PictureBox_DoubleClick);
        gameViewport.MouseDown += new MouseEventHandler(PictureBoxGraphicsControl_MouseDown);
        gameViewport.MouseEnter += new EventHandler(PictureBox_Click);
        gameViewport.MouseMove += new MouseEventHandler(PictureBoxGraphicsControl_MouseMove);
        gameViewport.MouseUp += new MouseEventHandler(PictureBoxGraphicsControl_MouseUp);
        // Under Mono the viewport holds the focus itself (see PictureBox_Click), so it hands its
        // keys on to the window's handlers.
        gameViewport.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
        gameViewport.KeyPress += delegate(object sender, KeyPressEventArgs e) { OnKeyPress(e); };
        gameViewport.KeyUp += delegate(object sender, KeyEventArgs e) { OnKeyUp(e); };
        // 
        // cbCapture_AreaOnly
        // 
        cbCapture_AreaOnly.AutoSize = true;
        cbCapture_AreaOnly.Location = new Point(332, 51);
        cbCapture_AreaOnly.Name = ObfuscatedStrings.DecodeString(960030361);
        cbCapture_AreaOnly.Size = new Size(174, 19);
        cbCapture_AreaOnly.TabIndex = 22;
        cbCapture_AreaOnly.Text = ObfuscatedStrings.DecodeString(960030277);
        cbCapture_AreaOnly.UseVisualStyleBackColor = true;
        // 
        // EditorContext
        // 
        this.AllowDrop = true;
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackgroundImage = (Image)resources.GetObject(ObfuscatedStrings.DecodeString(960030243));
        this.ClientSize = new Size(1381, 885);
        this.Controls.Add(objectPanel);
        this.Controls.Add(dragCreatePanel);
        this.Controls.Add(ribbonMenu);
        this.Controls.Add(gameViewport);
        this.Icon = (Icon)resources.GetObject(ObfuscatedStrings.DecodeString(960012970));
        this.MinimumSize = new Size(1306, 912);
        this.Name = ObfuscatedStrings.DecodeString(960030215);
        this.Text = ObfuscatedStrings.DecodeString(960030224);
        this.WindowState = FormWindowState.Maximized;
        popupStrip.ResumeLayout(false);
        objectPanel.ResumeLayout(false);
        objectPanel.PerformLayout();
        ribbonMenu.ResumeLayout(false);
        ribbonMenu.PerformLayout();
        ribbonTabHelp.WorkingArea.ResumeLayout(false);
        ribbonTabHelp.ResumeLayout(false);
        ribbonTabHelp.PerformLayout();
        rbbtngrpCapture.ResumeLayout(false);
        rbbtngrpCapture.PerformLayout();
        rbbtngrpTools.ResumeLayout(false);
        rbbtngrpHelp.ResumeLayout(false);
        rbbtngrpHelp.PerformLayout();
        ribbonTabObjects.WorkingArea.ResumeLayout(false);
        ribbonTabObjects.ResumeLayout(false);
        ribbonTabObjects.PerformLayout();
        rbbtngrpObjectData.ResumeLayout(false);
        rbbtngrpObjects.ResumeLayout(false);
        ribbonTabView.WorkingArea.ResumeLayout(false);
        ribbonTabView.ResumeLayout(false);
        ribbonTabView.PerformLayout();
        rbbtngrpView.ResumeLayout(false);
        rbbtngrpView.PerformLayout();
        rbbtngrpGrid.ResumeLayout(false);
        rbbtngrpGrid.PerformLayout();
        rbbtngrpCamera.ResumeLayout(false);
        ribbonTabFile.WorkingArea.ResumeLayout(false);
        ribbonTabFile.ResumeLayout(false);
        ribbonTabFile.PerformLayout();
        rbbtngrpOther.ResumeLayout(false);
        rbbtngrpCreate.ResumeLayout(false);
        rbbtngrpThumbnail.ResumeLayout(false);
        rbbtngrpTestDrive.ResumeLayout(false);
        rbbtngrpLevel.ResumeLayout(false);
        rbbtngrpFile.ResumeLayout(false);
        ((ISupportInitialize)gameViewport).EndInit();
        this.ResumeLayout(false);
    }

    public EditorSession GetActiveSession()
    {
        // Null whenever the game's current session is not an EditorSession.
        return Game.Session as EditorSession;
    }

    //Opens the first, new level and loads the settings into the controls.
    public void InitializeEditor()
    {
        // NewLevel comes first, because LoadSettingsIntoControls needs an active session.
        editorActions.NewLevel();
        LoadSettingsIntoControls();
    }

    //A new level session started: the object list, the selection and the drag-to-create panel follow it.
    internal void OnStartNewLevelSession()
    {
        // RefreshObjectList also clears the selection.
        RefreshObjectList();
        dragCreatePanel.RefreshEntries();
        UpdateDragToCreatePanel();
    }

    public IntPtr GetViewportHandle()
    {
        return gameViewport.Handle;
    }

    public void UpdateTitle()
    {
        // The title is the level manager's title followed by a fixed suffix.
        this.Text = editorActions.GetTitle() + ObfuscatedStrings.DecodeString(960031212);
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        base.OnFormClosed(e);
        // Closing the window also ends the game loop.
        Game.Exit();
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // Help is shown only on the first run, and the stored flag makes later starts skip it.
        if (Settings.Default.Editor_IsFirstRun)
        {
            Help_Click(this, e);
            Settings.Default.Editor_IsFirstRun = false;
            Settings.Default.Save();
        }
    }

    //QUITTING Closes just the window.
    private void Quit_Click(object sender, EventArgs e)
    {
        // OnFormClosing can still cancel the close.
        this.Close();
    }

    #region Selection
    internal void SelectObject(object obj)
    {
        // A null obj becomes a one-item array holding null, which ApplySelection treats as a
        // selection with no entity in it.
        ApplySelection(new object[] { obj });
    }

    internal void SelectObjects(IEnumerable<object> objects)
    {
        ApplySelection(objects.ToArray());
    }

    internal void ApplySelection(object[] arr)
    {
        // A single item goes to SelectedObject so the grid shows that object alone; otherwise the
        // grid shows the properties the items share.
        if (arr.Length == 1)
        {
            Properties.SelectedObject = arr[0];
        }
        else Properties.SelectedObjects = arr;

        //Enable ui buttons for objects
        bool hasObjs = true;
        // hasObjs stays true only if every item is an Entity; a null or any other object ends the
        // loop with false.
        for (int i = 0; i < arr.Length && hasObjs != false; i++)
        {
            if (!(arr[i] is Entity)) hasObjs = false;
        }
        // An empty array also takes the else branch, as does one containing a non-entity. So
        // SelectObject(null) clears SelectedEntities and disables the Objects tab.
        if (arr.Length > 0 && hasObjs != false)
        {
            this.ribbonTabObjects.Enabled = true;
            this.rbbtnCenterOnSelection.Enabled = true;
            this.ribbonMenu.SelectTab(this.ribbonTabObjects);
            //Set the SelectedObjects array.
            EntityList selObjs;
            int i;

            if (GetActiveSession() != null)
            {
                // The session gets a new EntityList in the same order as arr.
                selObjs = new EntityList(); selObjs.Capacity = arr.Length;
                for (i = 0; i < arr.Length; i++)
                {
                    selObjs.Add(arr[i] as Entity);
                }

                GetActiveSession().SelectedEntities = selObjs;
            }

            //Update object editing buttons
            this.rbbtngrpObjectData.Enabled = true;
            // Editing components or child objects needs exactly one entity; the other object data
            // buttons stay usable when several are selected.
            bool single = arr.Length == 1;
            this.rbbtnEditComponents.Enabled = single;
            this.rbbtnEditObjects.Enabled = single;
        }
        //If other stuff is selected
        else
        {
            //Disable UI for Objects
            this.ribbonTabObjects.Enabled = false;
            this.rbbtnCenterOnSelection.Enabled = false;
            if (GetActiveSession() != null) GetActiveSession().SelectedEntities = null;
            // The ribbon leaves the Objects tab only if it was showing, and moves to the File tab.
            if (this.ribbonMenu.SelectedTab() == this.ribbonTabObjects) this.ribbonMenu.SelectTab(this.ribbonTabFile);
        }

        if (GetActiveSession() != null)
        {
            // Every new selection starts at selection point 0.
            GetActiveSession().SelectionIndex = 0;
        }

        UpdateListViewSelection();
        UpdateSelectionLabel();
    }

    private void UpdateListViewSelection()
    {
        try
        {
            // The finally block clears the flag even if a row lookup throws.
            _updatingSelection = true;
            listViewObjects.SelectedIndices.Clear();
            if (GetActiveSession() != null && GetActiveSession().SelectedEntities != null && GetActiveSession().SelectedEntities.Count > 0)
            {
                // Every row is mapped back to its entity under the current sort, and the row is
                // selected if that entity is in the session's selection.
                for (int i = 0; i < listViewObjects.VirtualListSize; i++)
                {
                    VirtualItemEntry data = GetEntityFromListViewIndex(i);
                    if (GetActiveSession().SelectedEntities.Contains(data.Entity))
                        listViewObjects.SelectedIndices.Add(i);
                }
            }
        }
        finally
        {
            _updatingSelection = false;
        }
    }

    private void UpdateSelectionLabel()
    {
        // Several objects show their count and the type name of the first one; a single object
        // shows its name or a fixed text for its kind.
        if (this.Properties.SelectedObjects != null && this.Properties.SelectedObjects.Length > 1)
        {
            lblSelectionCount.Text = string.Format(ObfuscatedStrings.DecodeString(960031175), Properties.SelectedObjects.Length, Properties.SelectedObjects[0].GetType().Name);
            return;
        }
        else if (Properties.SelectedObject != null)
        {
            object obj = Properties.SelectedObject;
            if (obj is Entity)
                lblSelectionCount.Text = (obj as Entity).Name;
            else if (obj is Level)
                lblSelectionCount.Text = ObfuscatedStrings.DecodeString(960031177);
            else if (obj is GraphicsSettingsInterface)
                lblSelectionCount.Text = ObfuscatedStrings.DecodeString(960031138);
            else if (obj is AudioSettingsInterface)
                lblSelectionCount.Text = ObfuscatedStrings.DecodeString(960031162);
            else
                lblSelectionCount.Text = Properties.SelectedObject.ToString();
        }
        else
            lblSelectionCount.Text = string.Empty;
    }

    private GridItem viewAndEditSpecificProperty(object prop, string label)
    {
        // Selects prop alone, moves the grid's focus to the property with that label, and returns
        // its GridItem so the caller can open that property's editor.
        GridItem retItem = null;
        SelectObject(prop);
        retItem = Properties.GetPropertyByLabel(label);
        retItem.Select();

        return retItem;
    }
    #endregion

    #region ListView
    private void listViewObjects_ColumnClick(object sender, ColumnClickEventArgs e)
    {
        // Clicking a new column sorts ascending; clicking the same column again flips between
        // ascending and descending.
        if (e.Column != _lastListViewColClick)
        {
            _lastListViewColClick = e.Column;
            listViewObjects.Sorting = SortOrder.Ascending;
        }
        else listViewObjects.Sorting = listViewObjects.Sorting != SortOrder.Ascending ? SortOrder.Ascending : SortOrder.Descending;

        // Rows are virtual, so they are redrawn to show the new order, and the selected rows are
        // worked out again for that order.
        ListViewNative.SetSortIcon(listViewObjects, e.Column, listViewObjects.Sorting);
        if (listViewObjects.VirtualListSize > 0)
            listViewObjects.RedrawItems(0, listViewObjects.VirtualListSize - 1, false);
        UpdateListViewSelection();
        UpdateListViewButtons();
    }

    private void listViewObjects_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
        // A row beyond the object list gets a placeholder item, and the list size is reset from
        // the object count.
        if (Global.Objects == null || Global.Objects.Count <= e.ItemIndex)
        {
            e.Item = new ListViewItem(new string[] { String.Empty, ObfuscatedStrings.DecodeString(960031127) });
            RefreshObjectList();
            return;
        }

        var data = GetEntityFromListViewIndex(e.ItemIndex);
        // The first column shows the 1-based position in the object list, whatever the sort.
        e.Item = new ListViewItem(new string[] { (data.ListIndex + 1).ToString(), data.Entity.Name });
        // When View_ObjectListColored is on, rows alternate colours: even rows beige, odd rows
        // white.
        if (Settings.Default.View_ObjectListColored)
            e.Item.BackColor = (e.ItemIndex % 2 == 0) ? Color.Beige : Color.White;
    }

    private void listViewObjects_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
    {
        // Searches by name prefix, ignoring case, starting at StartIndex and wrapping round once.
        // With 5 objects and a start of 3, rows 3, 4, 0, 1 and 2 are tried. A start past the end
        // begins at 0, and no match leaves e.Index unchanged.
        int startPos = e.StartIndex;
        if (Global.Objects == null) return;
        if (startPos >= Global.Objects.Count) startPos = 0;
        for (int n = 0, i = startPos; n < Global.Objects.Count; n++, i = (i + 1) % Global.Objects.Count)
        {
            if (GetEntityFromListViewIndex(i).Entity.Name.StartsWith(e.Text, StringComparison.CurrentCultureIgnoreCase))
            {
                e.Index = i;
                return;
            }
        }
    }

    public void RefreshObjectList()
    {
        // The virtual size follows Global.Objects, or 0 when there is none, and every row is
        // redrawn. The selection is cleared afterwards.
        int objectsCount = 0;
        if (Global.Objects != null)
        {
            objectsCount = Global.Objects.Count;
        }
        listViewObjects.VirtualListSize = objectsCount;
        if (listViewObjects.VirtualListSize > 0)
            listViewObjects.RedrawItems(0, listViewObjects.VirtualListSize - 1, false);

        SelectObject(null);
    }

    private void listViewObjects_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The single-row and range selection events both lead to the same rebuild.
        listViewObjects_VirtualItemsSelectionRangeChanged(sender, null);
    }

    private void listViewObjects_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
    {
        if (!_updatingSelection)
        {
            // The selected rows are turned into entities and applied as the new selection, unless
            // UpdateListViewSelection is the one changing the rows.
            var entities = new object[listViewObjects.SelectedIndices.Count];
            for (int i = 0; i < listViewObjects.SelectedIndices.Count; i++)
            {
                entities[i] = GetEntityFromListViewIndex(listViewObjects.SelectedIndices[i]).Entity;
            }
            this.ApplySelection(entities);
        }
        UpdateListViewButtons();
    }

    private void listViewObjects_DragOver(object sender, DragEventArgs e)
    {
        // Reorder drops are accepted only in list order, and only for this window's DragPayload.
        if (_lastListViewColClick != 0) return;
        if (e.Data.GetDataPresent(typeof(DragPayload)))
            e.Effect = DragDropEffects.Move;
    }

    private void listViewObjects_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // A single click on the row that is already selected starts a reorder drag. DoDragDrop
            // returns once the drag ends, and the selection is then read from the list again.
            int index = ListViewNative.HitTestIndex(listViewObjects, e.Location);
            if (e.Clicks == 1)
            {
                if (index != -1 && index < listViewObjects.Items.Count && ListViewNative.GetSelectedIndex(listViewObjects) == index)
                {
                    if (_lastListViewColClick != 0) return;
                    DragPayload payload = new DragPayload();
                    payload.ItemIndex = index;
                    listViewObjects.DoDragDrop(payload, DragDropEffects.Move);
                    listViewObjects_VirtualItemsSelectionRangeChanged(sender, null);
                }
            }
            else if (e.Clicks == 2 && index == _lastClickedIndex)
            {
                // A double click opens the component editor only if it hits the same row as the
                // previous click.
                EditComponents_Click(sender, e);
            }
            _lastClickedIndex = index;
        }
    }

    private void listViewObjects_DragDrop(object sender, DragEventArgs e)
    {
        if (_lastListViewColClick != 0) return;
        if (e.Data.GetDataPresent(typeof(DragPayload)))
        {
            // from and to are rows. In descending order, row r holds object Count-1-r: with 5
            // objects, dragging row 1 to row 3 moves object 3 to index 1.
            int from = ((DragPayload)e.Data.GetData(typeof(DragPayload))).ItemIndex;
            int to = ListViewNative.HitTestIndex(listViewObjects, listViewObjects.PointToClient(new Point(e.X, e.Y)));
            if (to != -1 && from != to)
            {
                if (GetActiveSession() == null) return;
                if (listViewObjects.Sorting == SortOrder.Descending)
                {
                    from = GetActiveSession().Objects.Count - 1 - from;
                    to = GetActiveSession().Objects.Count - 1 - to;
                }
                // ShuffleTo is given object indices. The refresh clears the selection, so the row
                // of the target index is selected again afterwards.
                Yargis.Extensions.ShuffleTo<Entity>(GetActiveSession().Objects, from, to);
                editorActions.MarkModified();
                RefreshObjectList();
                int listIndex = to;
                if (listViewObjects.Sorting == SortOrder.Descending)
                    listIndex = GetActiveSession().Objects.Count - 1 - listIndex;
                ListViewNative.SetSelectedIndex(listViewObjects, listIndex);
            }
        }
    }

    private VirtualItemEntry GetEntityFromListViewIndex(int index)
    {
        // Maps a row to an index in Global.Objects. Descending order reverses first: with 5
        // objects, row 0 is index 4. In name order, that index is then used as a position in the
        // name-sorted list and mapped back to its index in Global.Objects.
        if (listViewObjects.Sorting == SortOrder.Descending)
            index = Global.Objects.Count - 1 - index;

        if (_lastListViewColClick == 1)
        {
            // The list is sorted afresh for every row lookup.
            var sorted = Global.Objects.OrderBy(t => new EntityNameComparer(t));
            index = Global.Objects.IndexOf(sorted.ElementAt(index));
        }
        // ListIndex is the index in Global.Objects, not the row number.
        return new VirtualItemEntry { ListIndex = index, Entity = Global.Objects[index] };
    }

    private void UpdateListViewButtons()
    {
        // The move buttons work only in list order with exactly one row selected.
        bool enabled = _lastListViewColClick == 0 && listViewObjects.SelectedIndices.Count == 1;
        buttonMoveUp.Enabled = buttonMoveDown.Enabled = enabled;
    }

    private void MoveUp_Click(object sender, EventArgs e)
    {
        if (listViewObjects.SelectedIndices.Count != 1) return;
        if (GetActiveSession() == null) return;
        if (_lastListViewColClick != 0) return;
        MoveSelectedObject(true);
    }

    private void MoveDown_Click(object sender, EventArgs e)
    {
        if (listViewObjects.SelectedIndices.Count != 1) return;
        if (GetActiveSession() == null) return;
        if (_lastListViewColClick != 0) return;
        MoveSelectedObject(false);
    }

    private void MoveSelectedObject(bool forward)
    {
        // forward means up the list view. In descending order, up means a higher object index, so
        // the direction is flipped.
        if (listViewObjects.Sorting == SortOrder.Descending)
            forward = !forward;

        VirtualItemEntry data = GetEntityFromListViewIndex(listViewObjects.SelectedIndices[0]);
        int oldIndex = GetActiveSession().Objects.IndexOf(data.Entity);
        // The new index is clamped to the ends of the list; at an end the object is swapped with
        // itself. Example: 5 objects, descending, top row (index 4), Move Up: forward becomes
        // false and newIndex = min(4, 5) = 4.
        int newIndex;
        if (!forward)
            newIndex = Math.Min(GetActiveSession().Objects.Count - 1, oldIndex + 1);
        else
            newIndex = Math.Max(0, oldIndex - 1);
        Yargis.Extensions.Swap<Entity>(GetActiveSession().Objects, oldIndex, newIndex);
        editorActions.MarkModified();
        RefreshObjectList();
        // The refresh cleared the selection, so the row of the new index is selected again; in
        // descending order, index 3 of 5 is row 1.
        int listIndex = newIndex;
        if (listViewObjects.Sorting == SortOrder.Descending)
            listIndex = GetActiveSession().Objects.Count - 1 - listIndex;
        ListViewNative.SetSelectedIndex(listViewObjects, listIndex);
    }
    #endregion

    private void PropertyValue_Changed(object sender, PropertyValueChangedEventArgs e)
    {
        // Any grid edit marks the level modified, and the label is refreshed in case the name
        // changed.
        editorActions.MarkModified();
        UpdateSelectionLabel();

        // The selection is saved first, because it is applied again at the end.
        object[] objectsSelected = Properties.SelectedObjects;
        // In name order a rename can move the row, so the single selected row is cleared before
        // the redraw and ApplySelection finds the rows again.
        if (listViewObjects.SelectedIndices.Count == 1 && _lastListViewColClick == 1)
        {
            ListViewNative.SetSelectedIndex(listViewObjects, -1);
        }
        if (listViewObjects.VirtualListSize != 0)
            listViewObjects.RedrawItems(0, listViewObjects.VirtualListSize - 1, false);
        this.ApplySelection(objectsSelected);
    }

    #region Level menu methods
    private void Save_Click(object sender, EventArgs e)
    {
        editorActions.SaveLevel();
    }

    private void SaveAs_Click(object sender, EventArgs e)
    {
        editorActions.SaveLevelAs();
    }

    private void Open_Click(object sender, EventArgs e)
    {
        // After opening or creating a level, the controls and the new session get the stored
        // settings.
        editorActions.OpenLevel();
        LoadSettingsIntoControls();
    }

    private void New_Click(object sender, EventArgs e)
    {
        editorActions.NewLevel();
        LoadSettingsIntoControls();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
        // The close is cancelled when ConfirmDiscardChanges returns true.
        e.Cancel = editorActions.ConfirmDiscardChanges();
    }

    private void Deselect_Click(object sender, EventArgs e)
    {
        SelectObject(null);
    }

    private void Objectives_Click(object sender, EventArgs e)
    {
        // Points the grid at the level's objectives property, then runs that property's
        // UITypeEditor directly with a service context. The result, cast to ObjectiveList,
        // replaces the level's objectives, and the level is marked modified whatever happened in
        // the editor.
        if (Global.Session != null)
        {
            GridItem item = this.viewAndEditSpecificProperty(Global.Session.Level, ObfuscatedStrings.DecodeString(960030838));
            if (item != null)
            {
                UITypeEditor typeEditor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
                EditorServiceContext serviceContext = new EditorServiceContext(this, Global.Session.Level.Objectives, item.PropertyDescriptor);
                Global.Session.Level.Objectives = typeEditor.EditValue(serviceContext, serviceContext, Global.Session.Level.Objectives) as ObjectiveList;
                editorActions.MarkModified();
            }
        }
    }

    private void LevelThumb_Click(object sender, EventArgs e)
    {
        // Only on OK are the preview image, the auto-generate flag, the version options and the
        // description taken from the dialog into the level's preview data.
        LevelPreviewDialog popup = new LevelPreviewDialog(Global.Session.Level);
        if (popup.ShowDialog() == DialogResult.OK)
        {
            Global.Session.Level.Preview.SetLevelPreview(GraphicsExtensions.Copy(popup.GetPreview()));
            Global.Session.Level.Preview.AutoGenerateLevelPreview = popup.GetAutoGenerate();

            //Version properties
            Global.Session.Level.Preview.AutoIncrementVersion = popup.GetAutoIncrement();
            Global.Session.Level.Preview.Version = popup.GetVersion();
            Global.Session.Level.Preview.Description = popup.GetDescription();
            editorActions.MarkModified();
        }
    }

    private void LevelProperties_Click(object sender, EventArgs e)
    {
        if (Global.Session != null)
        {
            SelectObject(Global.Session.Level);
        }
    }
    #endregion

    private void Help_Click(object sender, EventArgs e)
    {
        // Opens a help file at a fixed topic.
        System.Windows.Forms.Help.ShowHelp(this, ObfuscatedStrings.DecodeString(960030791), HelpNavigator.Topic, ObfuscatedStrings.DecodeString(960030809));
    }

    private void Editor_F12Console(object sender, EventArgs e)
    {
        // Only one console window exists at a time, and its ribbon button is disabled while it is
        // open. Closing it clears the field and enables the button, so the next call creates a new
        // console.
        if (consoleForm == null)
        {
            rbbtnConsole.Enabled = false;
            consoleForm = new ConsoleForm();
            consoleForm.FormClosed += delegate(object o, FormClosedEventArgs arg)
            {
                rbbtnConsole.Enabled = true;
                consoleForm = null;
            };
            consoleForm.Show();
        }
        else
        {
            consoleForm.Activate();
        }
    }

    private void rbbtnGraphicsCapture_Click(object sender, EventArgs e)
    {
        // Both capture buttons use this handler: the sender decides RenderSession's second
        // argument and the area check box its third. The stream and the rendered texture are
        // disposed once the PNG is written.
        if (saveThumbnailDialog.ShowDialog() == DialogResult.OK)
        {
            using (Stream stream = saveThumbnailDialog.OpenFile())
            using (Texture2D t = PreviewRenderer.RenderSession(GetActiveSession(), sender == this.rbbtnCaptureLevel, this.cbCapture_AreaOnly.Checked))
            {
                t.SaveAsPng(stream, t.Width, t.Height);
            }
        }
    }

    #region UI Updating/Setup Methods
    private void UpdateDragToCreatePanel()
    {
        // The panel is shown only when its check box is on and a session is active. It is hidden
        // first and then given its state; when shown, it is parented to this window and brought up
        // with Show.
        bool isVisible = (this.cbView_ShowDragToCreatePanel.Checked && GetActiveSession() != null);

        dragCreatePanel.Visible = false;
        dragCreatePanel.Visible = isVisible;

        if (isVisible)
        {
            dragCreatePanel.Parent = this;

            dragCreatePanel.Show();
        }
    }

    private void ResetLocation()
    {
        // Moves the camera to the origin and then resets it, whereas ResetCameraView resets it
        // without moving it. Both stop camera rotation by mouse.
        GetActiveSession().CurrentCameraLocation = Vector3.Zero;
        isRotatingCamera = false;
        GetActiveSession().ResetCamera();
    }

    private void ResetCameraView()
    {
        isRotatingCamera = false;
        GetActiveSession().ResetCamera();
    }

    private void ResetCamera_Click(object sender, EventArgs e)
    {
        ResetCameraView();
    }

    private void ResetLocation_Click(object sender, EventArgs e)
    {
        ResetLocation();
    }

    private void CenterOnSelection_Click(object sender, EventArgs e)
    {
        // Requires an active session.
        GetActiveSession().CenterCameraOnSelection();
    }
    #endregion

    #region Grid Settings
    private void GridTransparency_Click(object sender, EventArgs e)
    {
        // Both opacity buttons share this handler: one edits LowerFraction (stored as
        // Grid_Opacity), the other UpperFraction (stored as Grid_DetailsOpacity). Settings are
        // saved only on OK, and the dialog is disposed either way.
        if (sender == this.rbbtnGridOpacity)
        {
            OpacityDialog popup = new OpacityDialog(GetActiveSession().LowerFraction);
            if (popup.ShowDialog() == DialogResult.OK)
            {
                GetActiveSession().LowerFraction = popup.GetOpacity();
                SaveSettings();
            }
            popup.Dispose();
            return;
        }
        if (sender == this.rbbtnGridDetailsOpacity)
        {
            OpacityDialog popup = new OpacityDialog(GetActiveSession().UpperFraction);
            if (popup.ShowDialog() == DialogResult.OK)
            {
                GetActiveSession().UpperFraction = popup.GetOpacity();
                SaveSettings();
            }
            popup.Dispose();
        }
    }

    private void ViewChanged(object sender, EventArgs e)
    {
        // All four check boxes are copied on each change, whichever one raised it, and then saved.
        GetActiveSession().ShowOverlay = this.checkBoxGrid.Checked;
        GetActiveSession().AllowSnapping = this.checkBoxGridDetails.Checked;
        GetActiveSession().DoubleBorders = this.checkBoxGridExtended.Checked;
        GetActiveSession().AlignToGrid = this.checkBoxGridSnap.Checked;
        SaveSettings();
    }

    private void ComboBoxGridWidthChanged(object sender, EventArgs e)
    {
        try
        {
            // The selected item's text is parsed with the current culture. Any failure, including
            // no selection, shows a message and keeps the old size, and SaveSettings then stores
            // whatever size the session has.
            GetActiveSession().GridSize = float.Parse(this.comboBoxGridWidth.SelectedItem.ToString());
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, ObfuscatedStrings.DecodeString(960030780) + ex.Message, ObfuscatedStrings.DecodeString(960030736),
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        SaveSettings();
    }

    private void ShowCollisionModels_CheckedChanged(object sender, EventArgs e)
    {
        // The collision models check box drives the DrawSelectionPoints debug flag.
        Global.Game.DebugFlags[DebugFlag.DrawSelectionPoints] = this.cbEditor_ShowCollisionModels.Checked;
        SaveSettings();
    }

    private void ShowAnimationDebug_SelectedValueChanged(object sender, EventArgs e)
    {
        // Animation drawing is on only for the Always entry; the other entries turn it off.
        Global.Game.DebugFlags[DebugFlag.DrawAnimation] = this.cboEditor_ShowAnimationDebug.SelectedIndex == (int)YargisEditor.GameSupport.AnimationDebugMode.Always;
        SaveSettings();
    }

    private void ResetGUI_Click(object sender, EventArgs e)
    {
        // A fresh Settings object reset to its defaults supplies the values. Only the grid keys
        // are copied into the stored settings; all other settings keep their current values.
        var def = new YargisEditor.Properties.Settings();
        def.Reset();
        Settings.Default.Grid_DetailsOpacity = def.Grid_DetailsOpacity;
        Settings.Default.Grid_Opacity = def.Grid_Opacity;
        Settings.Default.Grid_ExtendBeyondLevel = def.Grid_ExtendBeyondLevel;
        Settings.Default.Grid_GridWidth = def.Grid_GridWidth;
        Settings.Default.Grid_ShowGrid = def.Grid_ShowGrid;
        Settings.Default.Grid_ShowGridDetails = def.Grid_ShowGridDetails;
        Settings.Default.Grid_SnapToGrid = def.Grid_SnapToGrid;
        Settings.Default.Save();

        // Reloading pushes the defaults into the controls and the session.
        this.LoadSettingsIntoControls();
    }
    #endregion

    private void checkBoxDragToCreatePanel_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateDragToCreatePanel();
        this.SaveSettings();
    }

    private void cbTestDrive_Changed(object sender, EventArgs e)
    {
        // The test drive check boxes only store their state here.
        SaveSettings();
    }

    private void LuaExpression_Click(object sender, EventArgs e)
    {
        LuaExpressionDialog popup = new LuaExpressionDialog();
        if (popup.ShowDialog() == DialogResult.OK)
        {
            // A non-null result of the evaluated expression is shown in the property grid.
            object result = popup.Evaluate();

            if (result != null) { SelectObject(result); }
        }
    }

    private void AudioSettings_Click(object sender, EventArgs e)
    {
        // The audio and graphics settings objects are shown in the property grid like any other
        // selection.
        SelectObject(new AudioSettingsInterface(this));
    }

    private void GraphicsSettings_Click(object sender, EventArgs e)
    {
        SelectObject(new GraphicsSettingsInterface(this));
    }

    private void ErrorReport_Click(object sender, EventArgs e)
    {
        new ErrorReportForm().ShowDialog(this);
    }

    private void About_Click(object sender, EventArgs e)
    {
        new AboutDialog().ShowDialog(this);
    }

    #region Objects
    private void Delete_Click(object sender, EventArgs e)
    {
        DeleteSelectedObjects();
    }

    private void DeleteSelectedObjects()
    {
        // Nothing happens without an active session and a selection.
        if (GetActiveSession() == null)
            return;
        if (GetActiveSession().SelectedEntities == null)
            return;

        // Each selected entity is destroyed; the list is then refreshed and the selection cleared.
        for (int i = 0; i < GetActiveSession().SelectedEntities.Count; i++)
            GetActiveSession().SelectedEntities[i].DestroyNow();

        RefreshObjectList();
        SelectObject(null);
        editorActions.MarkModified();
    }

    private void Duplicate_Click(object sender, EventArgs e)
    {
        DuplicateSelectedObjects();
    }

    private void DuplicateSelectedObjects()
    {
        if (GetActiveSession() == null)
            return;
        if (GetActiveSession().SelectedEntities == null)
            return;

        Entity nEntity, oldEnt;
        int i;
        // The new copies become the selection when the loop is done.
        EntityList selOnes = new EntityList();
        selOnes.Capacity = GetActiveSession().SelectedEntities.Count;
        for (i = 0; i < GetActiveSession().SelectedEntities.Count; i++)
        {
            oldEnt = GetActiveSession().SelectedEntities[i];
            // Each copy is placed one snap step along X and one back along Y from its original: at
            // (100, 50) with snapping off, (115, 35).
            Vector3 oldLoc = GetSpawnLocation(oldEnt);
            oldLoc.X += GetSnapStep();
            oldLoc.Y -= GetSnapStep();

            // Two copies are made. nEntity is a fresh instance that goes to the end of the list.
            // preservedCopy comes from CreateInstancePreserveID and is inserted at the original's
            // index after the original is destroyed.
            nEntity = oldEnt.CreateInstance();
            Entity preservedCopy = oldEnt.CreateInstancePreserveID();
            int oldIndex = GetActiveSession().Objects.IndexOf(oldEnt);
            oldEnt.DestroyNow();

            // The suffix is added only if the copy's name does not already end with it, so
            // duplicating a copy does not stack suffixes. Edit_AppendCopy turns this off.
            if (!nEntity.Name.EndsWith(ObfuscatedStrings.DecodeString(960031132)) && Settings.Default.Edit_AppendCopy)
                nEntity.Name = oldEnt.Name + ObfuscatedStrings.DecodeString(960031132);

            if (nEntity.GetComp<WorldComponent>() != null) nEntity.GetComp<WorldComponent>().Location = oldLoc;
            // The WallManager is updated from the world after the new location is set.
            if (nEntity.GetComp<WallManager>() != null) nEntity.GetComp<WallManager>().UpdateFromWorld();
            GetActiveSession().Objects.Insert(oldIndex, preservedCopy);
            GetActiveSession().Objects.Add(nEntity);
            selOnes.Add(nEntity);
        }
        RefreshObjectList();
        SelectObjects(selOnes);
        editorActions.MarkModified();
    }

    private void EditComponents_Click(object sender, EventArgs e)
    {
        // Exactly one selected entity is needed; otherwise a message is shown.
        if (GetActiveSession() == null) return;
        if (GetActiveSession().SelectedEntities == null) return;
        if (GetActiveSession().SelectedEntities.Count != 1)
        {
            MessageBox.Show(this, ObfuscatedStrings.DecodeString(960031086), ObfuscatedStrings.DecodeString(960031018), MessageBoxButtons.OK, MessageBoxIcon.None);
            return;
        }
        // Focuses the grid on the entity's components property and runs its editor directly with a
        // context. The level is marked modified only if the context reports a change.
        GridItem item = this.viewAndEditSpecificProperty(GetActiveSession().GetSingleSelectedEntity(), ObfuscatedStrings.DecodeString(960030988));
        if (item != null)
        {
            Entity selEntity = GetActiveSession().GetSingleSelectedEntity();
            UITypeEditor typeEditor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            (typeEditor as ContextSupportUITypeEditor).propertyGrid = Properties;
            EditorServiceContext serviceContext = new EditorServiceContext(this, selEntity.Components, item.PropertyDescriptor);
            selEntity.Components = typeEditor.EditValue(serviceContext, serviceContext, selEntity.Components) as ComponentManager;
            if (serviceContext.IsValueChanged()) editorActions.MarkModified();
        }
    }

    private void ObjectProperties_Click(object sender, EventArgs e)
    {
        if (GetActiveSession() == null) return;
        if (GetActiveSession().SelectedEntities == null) return;
        if (GetActiveSession().SelectedEntities.Count != 1)
        {
            MessageBox.Show(this, ObfuscatedStrings.DecodeString(960031005), ObfuscatedStrings.DecodeString(960030940), MessageBoxButtons.OK, MessageBoxIcon.None);
            return;
        }
        // Works the same way as EditComponents_Click, but edits the entity's child object list.
        GridItem item = this.viewAndEditSpecificProperty(GetActiveSession().GetSingleSelectedEntity(), ObfuscatedStrings.DecodeString(960030901));
        if (item != null)
        {
            Entity selEntity = GetActiveSession().GetSingleSelectedEntity();
            UITypeEditor typeEditor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            (typeEditor as ContextSupportUITypeEditor).propertyGrid = Properties;
            EditorServiceContext serviceContext = new EditorServiceContext(this, selEntity.Components, item.PropertyDescriptor);
            selEntity.Objects = typeEditor.EditValue(serviceContext, serviceContext, selEntity.Objects) as EntityList;
            if (serviceContext.IsValueChanged()) editorActions.MarkModified();
        }
    }

    private void ComponentEditor_Click(object sender, EventArgs e)
    {
        // Needs at least one selected entity. If LoadEntities refuses the set, a message is shown
        // instead of the form.
        if (GetActiveSession() != null && GetActiveSession().SelectedEntities != null && GetActiveSession().SelectedEntities.Count > 0)
        {
            ComponentColorEditorForm editor = new ComponentColorEditorForm();
            if (editor.LoadEntities(GetActiveSession().SelectedEntities))
            {
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    editorActions.MarkModified();
                }
            }
            else
            {
                MessageBox.Show(this, ObfuscatedStrings.DecodeString(960031498), ObfuscatedStrings.DecodeString(960031310), MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }
    }

    private void MakeType_Click(object sender, EventArgs e)
    {
        if (GetActiveSession() == null) return;
        if (GetActiveSession().SelectedEntities == null) return;
        for (int i = 0; i < GetActiveSession().SelectedEntities.Count; i++)
        {
            Entity type = null;
            try
            {
                // CreatingTypes is true only during CreateInstance, and the finally block resets
                // it even if CreateInstance throws.
                ParticleTemplate.CreatingTypes = true;
                type = GetActiveSession().SelectedEntities[i].CreateInstance();
            }
            finally
            {
                ParticleTemplate.CreatingTypes = false;
            }
            // Each selected entity yields a type with an empty template name, which is added to
            // the session's types, with one message per entity.
            type.TemplateName = string.Empty;
            GetActiveSession().Types.Add(type);
            MessageBox.Show(this, ObfuscatedStrings.DecodeString(960030855) + type.Name + ObfuscatedStrings.DecodeString(960030867), ObfuscatedStrings.DecodeString(960030875), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    private void Import_Click(object sender, EventArgs e)
    {
        // Import reads text through the open dialog helper; a false result shows an error.
        if (GetActiveSession() != null && !EntitySerializer.ImportEntities(this, fileDialogHelper.OpenText()))
        {
            MessageBox.Show(this, ObfuscatedStrings.DecodeString(960031704), ObfuscatedStrings.DecodeString(960031528), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private void NewEntity_Click(object sender, EventArgs e)
    {
        NewEntityForm popup = new NewEntityForm();
        if (popup.ShowDialog(this) == DialogResult.OK)
        {
            // A new entity is placed the same way as a duplicate: one snap step from the
            // selection's average location, or from the camera's ground point.
            Vector3 location = GetSpawnLocation(null);
            location.X = location.X + GetSnapStep();
            location.Y = location.Y - GetSnapStep();
            Entity entity = popup.GetEntity().CreateInstance(Info3D.FromLocation(location));
            GetActiveSession().Objects.Add(entity);
            // The entity is moved to the front, then selected after the list refresh.
            InputHelper.MoveSpriteToFront(GetActiveSession(), entity);
            editorActions.MarkModified();
            RefreshObjectList();
            SelectObject(entity);
        }
    }

    private void EditTypes_Click(object sender, EventArgs e)
    {
        EntityListEditorForm editor = new EntityListEditorForm();
        // The editor works on instances created from the session's types, with DestroyAll called
        // on that list first. Only on OK does the edited list become the session's types, and the
        // create panel is refreshed.
        EntityList types = new EntityList(Global.Session.Types.CreateInstances());
        types.DestroyAll();
        editor.SetData(null, null, types);
        if (editor.ShowDialog(this) == DialogResult.OK)
        {
            Global.Session.Types = editor.GetValue() as EntityList;
            dragCreatePanel.RefreshEntries();
            editorActions.MarkModified();
        }
    }

    /// <summary>
    /// Gets the ground location for an entity, the selected objects or the camera.
    /// </summary>
    /// <returns>The location with Z set to 0</returns>
    internal Vector3 GetSpawnLocation(Entity entity)
    {
        // Uses, in order: the given entity's location, the average of the selected entities that
        // have one, or the camera's ground point. Selected (10,0) and (30,0) give (20,0). Z is always set to 0.
        Vector3 oldLoc = Vector3.Zero;
        if (entity != null)
        {
            WorldComponent wc = entity.GetComp<WorldComponent>();
            if (wc != null) oldLoc = wc.Location;
        }
        else if (GetActiveSession().SelectedEntities != null)
        {
            //Get the location of the selected objects
            int located = 0;
            for (int i = 0; i < GetActiveSession().SelectedEntities.Count; i++)
            {
                var wc = GetActiveSession().SelectedEntities[i].GetComp<WorldComponent>();
                if (wc != null)
                {
                    oldLoc += wc.Location;
                    located++;
                }
            }
            if (located == 0) oldLoc = GetActiveSession().GetCameraGroundLocation();
            else oldLoc /= located;
        }
        else oldLoc = GetActiveSession().GetCameraGroundLocation();
        oldLoc.Z = 0;
        return oldLoc;
    }

    /// <summary>
    /// Default travel ammount
    /// </summary>
    /// <returns>The amount that new objects are offset by</returns>
    internal float GetSnapStep()
    {
        // Offset for new and duplicated objects: the grid size when snapping is on, otherwise 15.
        // With a grid of 32 and snapping on, the step is 32.
        if (GetActiveSession().AlignToGrid) return GetActiveSession().GridSize;
        return 15;
    }
    #endregion

    #region Test drive
    private void TestDrive_Click(object sender, EventArgs e)
    {
        // The same button starts and ends a test drive: in an editor session it starts one;
        // otherwise it restores the level.
        if (Global.Session is EditorSession)
        {
            // The editing UI is disabled, and the button turns red with a new label, only when
            // StartTestDrive succeeds.
            if (TestDriveManager.StartTestDrive(this))
            {
                rbbtngrpFile.Enabled = false;
                rbbtngrpThumbnail.Enabled = false;
                rbbtngrpLevel.Enabled = false;
                ribbonTabView.Enabled = false;
                ribbonTabObjects.Enabled = false;
                listViewObjects.Enabled = false;
                cbView_ShowDragToCreatePanel.Enabled = false;
                rbbtngrpCreate.Enabled = false;
                rbbtngrpOther.Enabled = false;
                rbbtngrpCapture.Enabled = false;
                cbTestDrive_AI.Enabled = false;
                cbTestDrive_ShowUI.Enabled = false;
                rbbtnLevelInfo.Enabled = false;
                newToolStripMenuItem.Enabled = false;
                openToolStripMenuItem.Enabled = false;
                saveToolStripMenuItem.Enabled = false;
                saveAsToolStripMenuItem.Enabled = false;
                ribbonMenu.SelectTab(ribbonTabFile);
                UpdateDragToCreatePanel();

                //Update Test Drive button
                rbbtnTestDrive.Text = ObfuscatedStrings.DecodeString(960031695);
                rbbtnTestDrive.BackColor = Color.Red;
            }
        }
        else
        {
            TestDriveManager.RestoreLevelAfterTestDrive();
        }
    }

    //Resets the UI appropriately to bring us back to normal form.
    internal void EndTestDrive()
    {
        // A fresh HUD screen replaces the test drive's screen.
        Game.GUI.Screen = new HudScreen();

        rbbtngrpFile.Enabled = true;
        rbbtngrpThumbnail.Enabled = true;
        rbbtngrpLevel.Enabled = true;
        ribbonTabView.Enabled = true;
        // The Objects tab stays disabled until ApplySelection enables it for a new entity
        // selection.
        ribbonTabObjects.Enabled = false;
        listViewObjects.Enabled = true;
        cbView_ShowDragToCreatePanel.Enabled = true;
        rbbtngrpCreate.Enabled = true;
        rbbtngrpOther.Enabled = true;
        rbbtngrpCapture.Enabled = true;
        cbTestDrive_AI.Enabled = true;
        cbTestDrive_ShowUI.Enabled = true;
        rbbtnLevelInfo.Enabled = true;
        newToolStripMenuItem.Enabled = true;
        openToolStripMenuItem.Enabled = true;
        saveToolStripMenuItem.Enabled = true;
        saveAsToolStripMenuItem.Enabled = true;
        UpdateDragToCreatePanel();

        //Update Test Drive button
        rbbtnTestDrive.Text = ObfuscatedStrings.DecodeString(960036674);
        rbbtnTestDrive.BackColor = Color.Transparent;

        // Settings are pushed again into the restored session.
        LoadSettingsIntoControls();
    }
    #endregion

    private void MainForm_Click(object sender, EventArgs e)
    {
        // After the modal form closes, the object list is refreshed, which also clears the
        // selection.
        MainForm popup = new MainForm();
        popup.ShowDialog();
        this.RefreshObjectList();
    }

    private void Upgrades_Click(object sender, EventArgs e)
    {
        if (GetActiveSession() != null)
        {
            UpgradeSelectionForm popup = new UpgradeSelectionForm(GetActiveSession());
            if (popup.ShowDialog(this) == DialogResult.OK)
            {
                editorActions.MarkModified();
            }
        }
    }

    private void Export_Click(object sender, EventArgs e)
    {
        if (GetActiveSession() != null)
        {
            // Exports the selection's serialized text through the save dialog helper.
            fileDialogHelper.SaveText(EntitySerializer.SerializeEntityList(GetActiveSession().SelectedEntities));
        }
    }

    private void LevelInfo_Click(object sender, EventArgs e)
    {
        if (GetActiveSession() != null)
        {
            // The search form is modeless and owned by this window.
            SearchForm form = new SearchForm(this);
            form.Show(this);
        }
    }

    #region Mouse methods
    private void PictureBox_FinishMouseMode()
    {
        // If the camera was being rotated, the drag is folded into AccumulatedDrag and DragDelta
        // is reset, so the next rotation starts from there. All four modes then end.
        if (GetActiveSession() == null) return;

        if (isRotatingCamera)
        {
            GetActiveSession().AccumulatedDrag = GetActiveSession().DragDelta;
            GetActiveSession().DragDelta = Vector2.Zero;
        }
        this.isDragging = false;
        this.isPanning = false;
        this.isRotatingSelection = false;
        this.isRotatingCamera = false;
    }

    private void PictureBox_Click(object sender, EventArgs e)
    {
        // This handler is also wired to MouseEnter, so moving the pointer into the viewport ends
        // any mouse mode.
        this.ActiveControl = null;
        // Mono ignores a null ActiveControl; the viewport takes the focus instead (on .NET it
        // cannot, and the window keeps it).
        gameViewport.Focus();
        this.PictureBox_FinishMouseMode();
    }

    private void PictureBox_DoubleClick(object sender, EventArgs e)
    {
        // Double clicks are ignored until the time in _ignoreDoubleClicksUntil. DateTime.MinValue
        // lets every double click through.
        if (DateTime.Now > _ignoreDoubleClicksUntil)
        {
            EditComponents_Click(sender, e);
        }
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        // The scroll delta is passed to XEL input even when there is no session. The zoom is then
        // applied, and MouseMove runs with the wheel event so dragging, panning and rotation are
        // applied again after it.
        XEL.Xel.Input.Mouse.ScrollAdjustment += e.Delta;
        if (GetActiveSession() == null) return;
        GetActiveSession().ZoomCamera(e.Delta);
        this.PictureBoxGraphicsControl_MouseMove(this, e);
    }

    private void PictureBoxGraphicsControl_MouseDown(object sender, MouseEventArgs e)
    {
        if (GetActiveSession() == null)
            return;

        // Any earlier mouse mode is ended before a new one begins.
        PictureBox_FinishMouseMode();

        this.mouseDownPosition = new Vector2(e.Location.X, e.Location.Y);
        if (e.Button == MouseButtons.Left)
        {
            // Shift with the left button starts a box selection, which MouseUp finishes.
            if (InputHelper.IsLeftShiftDown())
            {
                GetActiveSession().BeginBoxSelection();
                return;
            }

            // With Ctrl, the picked entity is toggled in the selection, and a Ctrl click on empty
            // space changes nothing. Without Ctrl, the pick replaces the selection, unless it hits
            // an entity inside a selection of several, which keeps that selection for dragging.
            PickResult pick = GetActiveSession().PickObjectAtMouse();
            object pickedObject = pick.Target;
            Entity pickedEntity = pickedObject as Entity;

            //Set selected objects if we got stuff.
            if (InputHelper.IsLeftControlDown())
            {
                //Either add it or remove it from the list.
                if (pickedEntity != null)
                {
                    bool addPicked = true;
                    var newSelection = new List<object>();
                    if (GetActiveSession().SelectedEntities != null)
                    {
                        newSelection.Capacity = GetActiveSession().SelectedEntities.Count + 1;
                        for (int i = 0; i < GetActiveSession().SelectedEntities.Count; i++)
                        {
                            if (GetActiveSession().SelectedEntities[i] == pickedEntity) { addPicked = false; }
                            else
                                newSelection.Add(GetActiveSession().SelectedEntities[i]);
                        }
                    }

                    if (addPicked) newSelection.Add(pickedEntity);

                    //Set the selection
                    this.SelectObjects(newSelection);
                }
            }//OR IT REPLACES IT ENTIRELY
            else if (pickedEntity == null || GetActiveSession().SelectedEntities == null || GetActiveSession().SelectedEntities.Count <= 1 || !GetActiveSession().SelectedEntities.Contains(pickedEntity))
            {
                //A pick within a multiple selection keeps that selection
                SelectObject(pickedObject);
            }

            // The picked point index becomes the active selection point.
            GetActiveSession().SelectionIndex = pick.PointIndex;
            Vector3? locPoint = null;
            // For one selected entity, the grab point is the pick's hit location, and only when an
            // entity was picked; for several, it is their centre. Otherwise no offset is set, and
            // the previous offset stays.
            if (GetActiveSession().GetSingleSelectedEntity() != null)
            {
                if (pickedObject is Entity) locPoint = pick.HitLocation;
            }
            else if (GetActiveSession().SelectedEntities != null) locPoint = GetActiveSession().SelectedEntities.GetCenter();

            //Remember where the grabbed location is relative to the mouse
            if (locPoint.HasValue)
            {
                // dragOffset is the grab point on screen minus the mouse position: a point at
                // (420, 300) clicked at (400, 310) gives (20, -10).
                Vector2 screenPos = Draw3D.ObjectLocationOnScreen(Global.Game.GraphicsDevice.Viewport, GetActiveSession().Camera, locPoint.Value, 1f)[1];
                dragOffset = screenPos - mouseDownPosition;
                return;
            }
        }
        else if (e.Button == MouseButtons.Middle)
        {
            // The middle button pans from mouseDownPosition.
            this.isPanning = true;
            return;
        }
        else if (e.Button == MouseButtons.Right)
        {
            //If no objects are selected (or we are holding the shift key)
            if (GetActiveSession().SelectedEntities == null || InputHelper.IsLeftShiftDown())
            {
                // The right button rotates the camera when nothing is selected or Shift is held;
                // otherwise it rotates the selection and marks the level modified.
                this.isRotatingCamera = true;
                return;
            }
            //Otherwise we are rotating the selection
            this.isRotatingSelection = true;
            editorActions.MarkModified();
        }
    }

    private void PictureBoxGraphicsControl_MouseMove(object sender, MouseEventArgs e)
    {
        const double mouseMinTravel = 20.0;//20 pixels

        if (GetActiveSession() == null)
            return;

        // A left-button move becomes a drag only at 20 pixels or more from the press point, and
        // not during a box selection. From (100, 100), a move to (112, 116) is exactly 20 away and
        // starts the drag. The flag stays set until the mouse mode ends.
        if (!GetActiveSession().IsBoxSelecting() && e.Button == MouseButtons.Left && CalculationHelp.Distance2D(this.mouseDownPosition, new Vector2(e.X, e.Y)) >= mouseMinTravel)
        {
            this.isDragging = true;
            if (GetActiveSession().SelectedEntities != null) editorActions.MarkModified();
        }

        if (this.isRotatingSelection)
        {
            // The selection's rotation follows the mouse; holding Ctrl passes false.
            GetActiveSession().RotateSelectionToMouse(!InputHelper.IsLeftControlDown());
        }
        if (isDragging && GetActiveSession().SelectedEntities != null)
        {
            GetActiveSession().DragSelectionTo(dragOffset);

            // once we start dragging stuff, filter out the double click that would come after dragging the objects.
            if (Settings.Default.Mouse_FilterDoubleClicks)
            {
                // When Mouse_FilterDoubleClicks is on, double clicks that arrive within the system
                // double-click time after dragging are ignored.
                _ignoreDoubleClicksUntil = DateTime.Now + TimeSpan.FromMilliseconds(SystemInformation.DoubleClickTime);
            }
        }

        if (this.isPanning)
        {
            // Pans by the distance from the last position and then moves the anchor, so each step
            // pans only by the new movement.
            GetActiveSession().PanCameraByMouse(mouseDownPosition);
            mouseDownPosition = new Vector2(e.Location.X, e.Location.Y);
        }
        //Update the camera's rotation
        if (this.isRotatingCamera)
        {
            // Camera rotation is measured from the press point, which stays fixed while rotating.
            GetActiveSession().RotateCameraByDrag(this.mouseDownPosition);
        }
    }

    private void PictureBoxGraphicsControl_MouseUp(object sender, MouseEventArgs e)
    {
        // The mouse modes end before anything else, even when there is no session.
        this.PictureBox_FinishMouseMode();

        if (GetActiveSession() == null) return;

        if (e.Button == MouseButtons.Left
            && GetActiveSession().IsBoxSelecting())
        {
            // Box hits are collected in a set, so each object appears only once.
            IEnumerable<PickResult> results = GetActiveSession().GetObjectsInSelectionBox();
            HashSet<object> boxSelection = new HashSet<object>();
            foreach (PickResult result in results) boxSelection.Add(result.Target);
            // With Ctrl, the box toggles membership: a selection of {A, B} and a box of {B, C}
            // give {A, C}.
            if (InputHelper.IsLeftControlDown() && GetActiveSession().SelectedEntities != null)
            {
                foreach (Entity en in GetActiveSession().SelectedEntities)
                {
                    if (boxSelection.Contains(en)) boxSelection.Remove(en);
                    else boxSelection.Add(en);
                }
            }

            this.SelectObjects(boxSelection);
            // The box is cleared after the selection is applied.
            GetActiveSession().ClearBoxSelection();
        }
    }

    protected override void OnDragEnter(DragEventArgs drgevent)
    {
        base.OnDragEnter(drgevent);
        // Drop positions arrive in screen coordinates and are converted to client coordinates,
        // then tested against the viewport rectangle with its edges included.
        int x = PointToClient(new Point(drgevent.X, drgevent.Y)).X;
        int y = PointToClient(new Point(drgevent.X, drgevent.Y)).Y;

        // The drop is refused unless the pointer is over the viewport and the data holds an
        // Entity.
        drgevent.Effect = DragDropEffects.None;

        if (x >= gameViewport.Location.X &&
            x <= gameViewport.Location.X + gameViewport.Width &&
            y >= gameViewport.Location.Y &&
            y <= gameViewport.Location.Y + gameViewport.Height)
        {
            //mouse pointer is in the viewport
            if (drgevent.Data.GetData(typeof(Entity)) != null)
            {
                drgevent.Effect = drgevent.AllowedEffect;
            }
        }
    }

    //Create new object when an entity is dropped onto the viewport.
    protected override void OnDragDrop(DragEventArgs drgevent)
    {
        base.OnDragDrop(drgevent);

        if (GetActiveSession() == null)
            return;

        int x = PointToClient(new Point(drgevent.X, drgevent.Y)).X;
        int y = PointToClient(new Point(drgevent.X, drgevent.Y)).Y;

        if (x >= gameViewport.Location.X &&
            x <= gameViewport.Location.X + gameViewport.Width &&
            y >= gameViewport.Location.Y &&
            y <= gameViewport.Location.Y + gameViewport.Height)
        {
            // A drop over the drag-to-create panel, which sits over the viewport, is ignored.
            if ((x < dragCreatePanel.Location.X ||
            x > dragCreatePanel.Location.X + dragCreatePanel.Width ||
            y < dragCreatePanel.Location.Y ||
            y > dragCreatePanel.Location.Y + dragCreatePanel.Height))
            {
                //mouse pointer is in the viewport
                if (drgevent.Data.GetData(typeof(Entity)) != null)
                {
                    Entity draggedType = drgevent.Data.GetData(typeof(Entity)) as Entity;
                    // A new instance of the dragged entity is added; with Edit_PrependNew, its
                    // name becomes a fixed prefix followed by the dragged type's name.
                    Entity newEntity = draggedType.CreateInstance();

                    if (Settings.Default.Edit_PrependNew)
                        newEntity.Name = ObfuscatedStrings.DecodeString(960012622) + draggedType.Name;

                    GetActiveSession().Objects.Add(newEntity);
                    InputHelper.MoveSpriteToFront(GetActiveSession(), newEntity);

                    RefreshObjectList();
                    this.SelectObject(newEntity);
                    // Dragging with a zero offset places the new entity at the mouse.
                    GetActiveSession().DragSelectionTo(Vector2.Zero);
                    IEditorSelectable selectable = GetActiveSession().GetSingleSelectedEntity().GetComp<IEditorSelectable>();
                    if (selectable != null)
                    {
                        // If the index is still 0 from SelectObject, it becomes 2, and when the
                        // entity has more than two selection points, that point is dragged one
                        // grid step on both axes. The index is set back to 0 at the end.
                        if (GetActiveSession().SelectionIndex > 0)
                            GetActiveSession().SelectionIndex = 0;
                        else
                            GetActiveSession().SelectionIndex += 2;
                        if (GetActiveSession().SelectionIndex < selectable.GetSelectionPoints().Count)
                            GetActiveSession().DragSelectionTo(Vector2.One * GetActiveSession().GridSize);
                    }
                    GetActiveSession().SelectionIndex = 0;
                    editorActions.MarkModified();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Sort key for name order: it compares names, and equal names by ID, so entities with the same
    /// name keep a fixed order. OrderBy uses it through IComparable.
    /// </summary>
    internal sealed class EntityNameComparer : IComparable<EntityNameComparer>
    {
        private Entity _entity;
        public EntityNameComparer(Entity entity)
        {
            _entity = entity;
        }

        public int CompareTo(EntityNameComparer other)
        {
            // string.CompareTo compares using the current culture.
            int retResult = this._entity.Name.CompareTo(other._entity.Name);
            if (retResult == 0) // duplicate names, compare by ID instead
                retResult = _entity.ID.CompareTo(other._entity.ID);
            return retResult;
        }
    }

    /// <summary>
    /// Carries the dragged row inside the list view; DragOver and DragDrop look for this type.
    /// </summary>
    internal struct DragPayload
    {
        internal int ItemIndex;
    }

    /// <summary>
    /// Pairs a row's entity with its index in Global.Objects.
    /// </summary>
    internal struct VirtualItemEntry
    {
        internal int ListIndex;
        internal Entity Entity;
    }
}
