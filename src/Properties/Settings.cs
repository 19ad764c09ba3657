/*
 * Holds the editor's preferences as typed properties over ApplicationSettingsBase, each reading
 * and writing the base's indexer under its own name, with attributes marking the value as per user
 * and giving its default text. One shared, synchronized instance is reached through Default.
 * Values change only in memory until Save is called, which writes the user-scoped ones to the
 * user's configuration file. Reset swaps each value back to its default first, so a save after it
 * stores the defaults.
 */
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using YargisEditor.GameSupport;
using YargisEditor.PropertySupport;

namespace YargisEditor.Properties
{
    /// <summary>
    /// The editor's user settings, kept in the user's configuration file between runs. Reset puts
    /// every value back to the default written on its property.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so its indexer can be used from more than one thread;
        /// the wrapper is built once, by the static initializer, and this class never assigns the
        /// field again.
        /// </summary>
        private static Settings defaultInstance = (Settings)ApplicationSettingsBase.Synchronized(new Settings());

        /// <summary>
        /// Every caller gets the same instance, so a value set through one reference is seen
        /// through all of them.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Puts every setting back to its default in memory; the callers Save afterwards. The base
        /// Reset is not used because Mono's settings provider writes the current values back
        /// instead of the defaults.
        /// </summary>
        public new void Reset()
        {
            // Properties holds one entry for each attribute-marked setting property of this class;
            // if it were empty, nothing would be reset.
            foreach (SettingsProperty property in Properties)
            {
                // A fresh SettingsPropertyValue has not been read from any store, so its
                // PropertyValue is the property's default text converted to the property's type.
                // For example, "1022, 736" becomes a Size with width 1022 and height 736. Writing
                // it through the indexer marks the setting as changed, so the next Save stores the
                // default.
                this[property.Name] = new SettingsPropertyValue(property).PropertyValue;
            }
        }

        #region Editor

        /// <summary>
        /// On until the first start has opened the help.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Editor_IsFirstRun
        {
            // The key must equal the property's name exactly, because the indexer looks the
            // setting up by that name and throws SettingsPropertyNotFoundException for an unknown
            // one. The cast unboxes, so the stored value must be a bool.
            get { return (bool)this["Editor_IsFirstRun"]; }
            // This changes only the in-memory value; nothing reaches the configuration file until
            // Save.
            set { this["Editor_IsFirstRun"] = value; }
        }

        /// <summary>
        /// Milliseconds the update sleeps while the window is inactive; empty means no sleep.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public int? Editor_SleepTimeInactive
        {
            // Casting to int? lets a null value come back as null; unboxing null to a plain int
            // would throw instead.
            get { return (int?)this["Editor_SleepTimeInactive"]; }
            set { this["Editor_SleepTimeInactive"] = value; }
        }

        /// <summary>
        /// DebuggerNonUserCode makes the debugger step over these accessors, and UserScopedSetting
        /// gives each user a value of their own, kept in that user's configuration file.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Edit_AppendCopy
        {
            get { return (bool)this["Edit_AppendCopy"]; }
            set { this["Edit_AppendCopy"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Edit_PrependNew
        {
            get { return (bool)this["Edit_PrependNew"]; }
            set { this["Edit_PrependNew"] = value; }
        }

        /// <summary>
        /// The default is 50. Nothing in this class limits the int, so 0 or a negative number can
        /// be stored as well.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("50")]
        public int Console_MaxHistoryLines
        {
            get { return (int)this["Console_MaxHistoryLines"]; }
            set { this["Console_MaxHistoryLines"] = value; }
        }

        /// <summary>
        /// The default text "Default" is converted by name, so it has to keep naming a member of
        /// ComponentEditorDisplayMode.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Default")]
        public ComponentEditorDisplayMode Components_ListType
        {
            get { return (ComponentEditorDisplayMode)this["Components_ListType"]; }
            set { this["Components_ListType"] = value; }
        }

        /// <summary>
        /// Off: the sort arrow is set with Win32 header messages, which Mono does not have.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Lists_SetSortIcon
        {
            get { return (bool)this["Lists_SetSortIcon"]; }
            set { this["Lists_SetSortIcon"] = value; }
        }

        #endregion

        #region Graphics and sound

        /// <summary>
        /// The designer's viewport size; the window is this width plus the details panel.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1022, 736")]
        public Size Graphics_GameSize
        {
            // The default "1022, 736" is read as width 1022 and height 736, and a stored value is
            // converted the same way.
            get { return (Size)this["Graphics_GameSize"]; }
            set { this["Graphics_GameSize"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("SMAAHigh")]
        public AntiAliasing Graphics_AntiAliasing
        {
            // The same rule as for the display mode applies: the default must name an AntiAliasing
            // member, here SMAAHigh.
            get { return (AntiAliasing)this["Graphics_AntiAliasing"]; }
            set { this["Graphics_AntiAliasing"] = value; }
        }

        /// <summary>
        /// Post-processing and vertical sync both default to off.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Graphics_PostProcessing
        {
            get { return (bool)this["Graphics_PostProcessing"]; }
            set { this["Graphics_PostProcessing"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Graphics_VSync
        {
            get { return (bool)this["Graphics_VSync"]; }
            set { this["Graphics_VSync"] = value; }
        }

        /// <summary>
        /// Frames per second; empty means no limit.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public int? Graphics_MaxFrameRate
        {
            // The same null-keeping cast as the inactive sleep time is used here; a non-null value
            // is the frame cap.
            get { return (int?)this["Graphics_MaxFrameRate"]; }
            set { this["Graphics_MaxFrameRate"] = value; }
        }

        /// <summary>
        /// The four volume defaults are 0.75, 0.5, 0.9 and 0, and this class sets no range on them,
        /// so any float can be stored.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0.75")]
        public float Sound_GameVolume
        {
            get { return (float)this["Sound_GameVolume"]; }
            set { this["Sound_GameVolume"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0.5")]
        public float Sound_InterfaceVolume
        {
            get { return (float)this["Sound_InterfaceVolume"]; }
            set { this["Sound_InterfaceVolume"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0.9")]
        public float Sound_MessagesVolume
        {
            get { return (float)this["Sound_MessagesVolume"]; }
            set { this["Sound_MessagesVolume"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public float Sound_MusicVolume
        {
            get { return (float)this["Sound_MusicVolume"]; }
            set { this["Sound_MusicVolume"] = value; }
        }

        #endregion

        #region Grid

        /// <summary>
        /// The grid defaults match the fields of a new EditorSession.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Grid_ShowGrid
        {
            // Showing the grid, showing its details and snapping all default to on, extending past
            // the level defaults to off, and the width defaults to 100.
            get { return (bool)this["Grid_ShowGrid"]; }
            set { this["Grid_ShowGrid"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Grid_ShowGridDetails
        {
            get { return (bool)this["Grid_ShowGridDetails"]; }
            set { this["Grid_ShowGridDetails"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Grid_SnapToGrid
        {
            get { return (bool)this["Grid_SnapToGrid"]; }
            set { this["Grid_SnapToGrid"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Grid_ExtendBeyondLevel
        {
            get { return (bool)this["Grid_ExtendBeyondLevel"]; }
            set { this["Grid_ExtendBeyondLevel"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("100")]
        public float Grid_GridWidth
        {
            get { return (float)this["Grid_GridWidth"]; }
            set { this["Grid_GridWidth"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0.33")]
        public float Grid_Opacity
        {
            get { return (float)this["Grid_Opacity"]; }
            set { this["Grid_Opacity"] = value; }
        }

        /// <summary>
        /// The default of 0.66 is twice the grid's own default opacity of 0.33.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0.66")]
        public float Grid_DetailsOpacity
        {
            get { return (float)this["Grid_DetailsOpacity"]; }
            set { this["Grid_DetailsOpacity"] = value; }
        }

        /// <summary>
        /// On: selection points flagged DoNotGridAlign keep their offset from the grid.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Grid_EnableDoNotGridAlign
        {
            get { return (bool)this["Grid_EnableDoNotGridAlign"]; }
            set { this["Grid_EnableDoNotGridAlign"] = value; }
        }

        #endregion

        #region Camera, keys and mouse

        /// <summary>
        /// Highest camera: above the height that shows a whole level several thousand units wide.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("20000")]
        public float Session_MaxZoom
        {
            // The default of 20000 is about 6.7 times the default camera height of 3000 below it.
            get { return (float)this["Session_MaxZoom"]; }
            set { this["Session_MaxZoom"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("3000")]
        public float Session_DefaultCameraHeight
        {
            get { return (float)this["Session_DefaultCameraHeight"]; }
            set { this["Session_DefaultCameraHeight"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Keys_WASDMovesCamera
        {
            // All four key switches default to on; each is a separate bool, so turning one off
            // leaves the others as they are.
            get { return (bool)this["Keys_WASDMovesCamera"]; }
            set { this["Keys_WASDMovesCamera"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Keys_IJKLMovesObject
        {
            get { return (bool)this["Keys_IJKLMovesObject"]; }
            set { this["Keys_IJKLMovesObject"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Keys_SpaceFly
        {
            get { return (bool)this["Keys_SpaceFly"]; }
            set { this["Keys_SpaceFly"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Keys_F12Console
        {
            get { return (bool)this["Keys_F12Console"]; }
            set { this["Keys_F12Console"] = value; }
        }

        /// <summary>
        /// Pan and zoom speed of the keyboard; Shift divides the zoom by 15.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("30")]
        public float Keys_KeyboardMoveAdjust
        {
            get { return (float)this["Keys_KeyboardMoveAdjust"]; }
            set { this["Keys_KeyboardMoveAdjust"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool Mouse_FilterDoubleClicks
        {
            // Double-click filtering defaults to on, while middle-button fly and physical moves
            // default to off.
            get { return (bool)this["Mouse_FilterDoubleClicks"]; }
            set { this["Mouse_FilterDoubleClicks"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Mouse_MiddleScrollFly
        {
            get { return (bool)this["Mouse_MiddleScrollFly"]; }
            set { this["Mouse_MiddleScrollFly"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool Mouse_PhysicalMoves
        {
            get { return (bool)this["Mouse_PhysicalMoves"]; }
            set { this["Mouse_PhysicalMoves"] = value; }
        }

        /// <summary>
        /// Rotation snap step in radians (pi/4); 0 turns snapping off.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0.7853982")]
        public float Mouse_RotateSnap
        {
            // With the default step, one full turn of 2*pi holds 8 snap steps of 45 degrees each.
            get { return (float)this["Mouse_RotateSnap"]; }
            set { this["Mouse_RotateSnap"] = value; }
        }

        #endregion

        #region Files and test drive

        /// <summary>
        /// Empty until the level files manager seeds it with the storage folder.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LoadSave_DialogLocation
        {
            // The value is a folder path kept as plain text; the string cast gives null if a null
            // value was stored.
            get { return (string)this["LoadSave_DialogLocation"]; }
            set { this["LoadSave_DialogLocation"] = value; }
        }

        /// <summary>
        /// Saving the dialog location and scanning for non-ASCII text both default to on.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool LoadSave_DialogShouldSaveLocation
        {
            get { return (bool)this["LoadSave_DialogShouldSaveLocation"]; }
            set { this["LoadSave_DialogShouldSaveLocation"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool LoadSave_ScanNonASCII
        {
            get { return (bool)this["LoadSave_ScanNonASCII"]; }
            set { this["LoadSave_ScanNonASCII"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool TestDrive_SpawnAI
        {
            // The test drive defaults are to spawn no AI and to show the interface.
            get { return (bool)this["TestDrive_SpawnAI"]; }
            set { this["TestDrive_SpawnAI"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool TestDrive_ShowUI
        {
            get { return (bool)this["TestDrive_ShowUI"]; }
            set { this["TestDrive_ShowUI"] = value; }
        }

        #endregion

        #region View

        /// <summary>
        /// Of the first five View switches, debug buttons and collision models default to off and
        /// the other three to on.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool View_ShowDebugButtons
        {
            get { return (bool)this["View_ShowDebugButtons"]; }
            set { this["View_ShowDebugButtons"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool View_ShowHUD
        {
            get { return (bool)this["View_ShowHUD"]; }
            set { this["View_ShowHUD"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool View_ObjectListColored
        {
            get { return (bool)this["View_ObjectListColored"]; }
            set { this["View_ObjectListColored"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool View_ShowDragToCreatePanel
        {
            get { return (bool)this["View_ShowDragToCreatePanel"]; }
            set { this["View_ShowDragToCreatePanel"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool View_ShowCollisionModels
        {
            get { return (bool)this["View_ShowCollisionModels"]; }
            set { this["View_ShowCollisionModels"] = value; }
        }

        /// <summary>
        /// Stored as the index of the animation-debug combo box, whose entries follow the enum.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Never")]
        public AnimationDebugMode View_ShowAnimationDebug
        {
            // The default is converted from the name Never, which must remain a member of
            // AnimationDebugMode.
            get { return (AnimationDebugMode)this["View_ShowAnimationDebug"]; }
            set { this["View_ShowAnimationDebug"] = value; }
        }

        /// <summary>
        /// On until the component editor has opened once at three quarters of the screen.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool View_ComponentEditorSizeUp
        {
            get { return (bool)this["View_ComponentEditorSizeUp"]; }
            set { this["View_ComponentEditorSizeUp"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool View_ComponentEditorSaveSizeLoc
        {
            get { return (bool)this["View_ComponentEditorSaveSizeLoc"]; }
            set { this["View_ComponentEditorSaveSizeLoc"] = value; }
        }

        /// <summary>
        /// The component editor's minimum size.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1070, 500")]
        public Size View_ComponentEditorLastSize
        {
            // The default "1070, 500" is read as width 1070 and height 500.
            get { return (Size)this["View_ComponentEditorLastSize"]; }
            set { this["View_ComponentEditorLastSize"] = value; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("100, 100")]
        public Point View_ComponentEditorLastLocation
        {
            // The default "100, 100" is read as x 100 and y 100.
            get { return (Point)this["View_ComponentEditorLastLocation"]; }
            set { this["View_ComponentEditorLastLocation"] = value; }
        }

        /// <summary>
        /// Together, the last three component editor defaults describe a 1070 by 500 window at 100,
        /// 100 that is not maximized.
        /// </summary>
        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool View_ComponentEditorLastMaximized
        {
            // A new setting must follow this pattern: UserScopedSetting so the base lists it in
            // Properties, a DefaultSettingValue for Reset to restore, and an indexer key equal to
            // its name.
            get { return (bool)this["View_ComponentEditorLastMaximized"]; }
            set { this["View_ComponentEditorLastMaximized"] = value; }
        }

        #endregion
    }
}
