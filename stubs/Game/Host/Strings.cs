// Stand-in for the game library's texts (Yargis.EditorStrings, Yargis.GameLanguage): plain English texts; a stand-in, not the real library.
using System.Collections.Generic;

namespace Yargis
{
    /// <summary>The game library's texts for its editor.</summary>
    public static class EditorStrings
    {
        public static string ErrorReportingFormErrorReportingLabelErrorHeader
        {
            get { return "Error"; }
        }

        public static string ErrorReportingFormErrorReportingLabelMessageHeader
        {
            get { return "Message"; }
        }

        public static string ErrorReportingFormErrorReportingLabelStackTraceHeader
        {
            get { return "Stack trace"; }
        }

        /// <summary>Followed by the error's details.</summary>
        public static string FileOpenError_GenericExceptionMessage
        {
            get { return "The level could not be opened.\n\n"; }
        }

        public static string FileOpenError_Header
        {
            get { return "Level file error"; }
        }

        /// <summary>Followed by the error's details.</summary>
        public static string FileSaveError_GenericExceptionMessage
        {
            get { return "The level could not be saved.\n\n"; }
        }

        /// <summary>Follows the level's name in the window title when it has unsaved changes.</summary>
        public static string File_SaveLoad_ChangesMade
        {
            get { return " (unsaved changes)"; }
        }

        /// <summary>The name of a level that has not been saved yet.</summary>
        public static string File_SaveLoad_NoName
        {
            get { return "Untitled level"; }
        }

        /// <summary>Followed by the level's path or name.</summary>
        public static string LevelHasUnsavedModificationsAppExitPrompt
        {
            get { return "There are unsaved changes to the level "; }
        }

        public static string LevelSaveWeirdState
        {
            get { return "The level cannot be saved: no level is being edited."; }
        }

        /// <summary>Followed by the player.</summary>
        public static string MiscDesignerDialogsConsoleWrite_PlayerScoreAsPlayer
        {
            get { return "Game won by player: "; }
        }

        public static string NonASCIIDialog_TestDrive_Message_Part2
        {
            get { return "The level contains non-ASCII characters, which the game may not show correctly.\nTest drive it anyway?"; }
        }

        public static string NonAsciiDialog_Title
        {
            get { return "Non-ASCII characters"; }
        }

        public static string SaveLoadOpenFileDialogFilter
        {
            get { return "Level files (*.json)|*.json|All files (*.*)|*.*"; }
        }

        public static string SaveLoadSaveFileDialogFilter
        {
            get { return "Level files (*.json)|*.json|All files (*.*)|*.*"; }
        }

        public static string SaveLoadSaveLoad_NonAsciiCharactersInLevel
        {
            get { return "The level contains non-ASCII characters, which the game may not show correctly. It is saved anyway."; }
        }

        public static string SaveLoad_LevelIsReadonlyMessage
        {
            get { return "The level file is read-only and cannot be saved. Save the level under another name, or make the file writable."; }
        }

        public static string SaveLoad_LevelIsReadonlyMessageTitle
        {
            get { return "Level is read-only"; }
        }

        public static string UnsavedChangesDialog_Title
        {
            get { return "Unsaved changes"; }
        }
    }

    /// <summary>The game's texts by key.</summary>
    public static class GameLanguage
    {
        /// <summary>The loaded texts. The level-upgrade texts are formats: {0} is a count, {1} the singular or plural word.</summary>
        public static Dictionary<string, string> LangCache { get; } = new Dictionary<string, string>
        {
            { "LEVEL_UPGRADE_STATUS", "{0} upgrade {1} found." },
            { "LEVEL_UPGRADE_STATUS2", "{0} selected" },
            { "SINGULAR", "action" },
            { "PLURAL", "actions" },
        };
    }
}
