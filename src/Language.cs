/// <summary>
/// The editor's own texts: start-up, error handler, file dialogs, settings messages and the Lua
/// editor's context menu.
/// </summary>
public static class Language
{
    #region Start-up and errors

    public static string Editor_InitializeEditorStatus
    {
        get { return "Initializing the editor..."; }
    }

    public static string Error_BadThingHappened
    {
        get { return "Something went wrong"; }
    }

    public static string Error_ErrorOccured
    {
        get { return "An error occurred in the editor."; }
    }

    public static string Error_MessageFileName
    {
        get { return "EditorError.txt"; }
    }

    #endregion

    #region File dialogs

    public static string HandleFilter
    {
        get { return "Text files (*.txt)|*.txt|All files (*.*)|*.*"; }
    }

    public static string Handle_OpenWindowTitle
    {
        get { return "Open"; }
    }

    public static string Handle_SaveWindowTitle
    {
        get { return "Save"; }
    }

    #endregion

    #region Settings

    public static string Size_
    {
        get { return "Size"; }
    }

    public static string Width
    {
        get { return "Width"; }
    }

    public static string Height
    {
        get { return "Height"; }
    }

    #endregion

    #region Context menu

    public static string Menu_Undo
    {
        get { return "Undo"; }
    }

    public static string Menu_Redo
    {
        get { return "Redo"; }
    }

    public static string Menu_Cut
    {
        get { return "Cut"; }
    }

    public static string Menu_Copy
    {
        get { return "Copy"; }
    }

    public static string Menu_Paste
    {
        get { return "Paste"; }
    }

    public static string Menu_Delete
    {
        get { return "Delete"; }
    }

    public static string Menu_SelectAll
    {
        get { return "Select All"; }
    }

    public static string Menu_CopyStyleText
    {
        get { return "Copy Selection with Colours"; }
    }

    public static string Menu_CopyStyleAll
    {
        get { return "Copy All with Colours"; }
    }

    #endregion

    #region Styled copy

    /// <summary>
    /// The styled copy is HTML: a preformatted block holding one span per run of one style.
    /// </summary>
    public static string StyleFormatExportStart
    {
        get { return "<html><body><pre>"; }
    }

    /// <summary>
    /// Opens a run; {0} is the fore colour, {1} the back colour and {2} the font name.
    /// </summary>
    public static string StyleFormatExport
    {
        get { return "<span style=\"color:{0};background-color:{1};font-family:'{2}'\">"; }
    }

    public static string StyleFormatExportClose
    {
        get { return "</span>"; }
    }

    public static string StyleFormatExportEnd
    {
        get { return "</pre></body></html>"; }
    }

    #endregion
}
