/*
 * Supplies a right-click menu for a Scintilla control. The constructor builds undo, redo, cut,
 * copy, paste, delete and select-all items bound to the target control. OnPopup re-checks the
 * target's state each time the menu opens, so items are enabled only when their action applies.
 * AddCopyStyledItem can append an extra item that exports the selection, or the whole text, as
 * runs of colour and font markup built from Language format strings. That export goes to the
 * clipboard together with the plain text.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Yargis.Auxiliary;
using ScintillaNET;

/// <summary>
/// Context menu class for popup displays.
/// </summary>
sealed class ScintillaContextMenu : ContextMenu
{
    #region Fields
	private Scintilla target;

	private MenuItem menuItemUndo;
	private MenuItem menuItemRedo;
	private MenuItem menuItemCut;
	private MenuItem menuItemCopy;
	private MenuItem menuItemDelete;
    private MenuItem menuItemSelectAll;

    /// <summary>
    /// Stays null unless AddCopyStyledItem runs, which is why OnPopup checks it for null.
    /// </summary>
    private MenuItem menuItemColors;
    #endregion

    #region Constructors

    public ScintillaContextMenu(Scintilla target) : base()
	{
		this.target = target;

        this.MenuItems.Add(this.menuItemUndo = new MenuItem(Language.Menu_Undo, delegate(Object sender, EventArgs eventArgs)
        {
            target.UndoRedo.Undo();
        }));
        this.MenuItems.Add(this.menuItemRedo = new MenuItem(Language.Menu_Redo, OnRedoClick));
        this.MenuItems.Add(new MenuItem("-"));
        this.MenuItems.Add(this.menuItemCut = new MenuItem(Language.Menu_Cut, OnCutClick));
        this.MenuItems.Add(this.menuItemCopy = new MenuItem(Language.Menu_Copy, OnCopyClick));
        this.MenuItems.Add(new MenuItem(Language.Menu_Paste, OnPasteClick));
        this.MenuItems.Add(this.menuItemDelete = new MenuItem(Language.Menu_Delete, OnDeleteClick));
        this.MenuItems.Add(new MenuItem("-"));
        this.MenuItems.Add(this.menuItemSelectAll = new MenuItem(Language.Menu_SelectAll, OnSelectAllClick));
	}

    #endregion

    #region Member Functions

    protected override void OnPopup(EventArgs e)
	{
		this.menuItemUndo.Enabled = target.UndoRedo.CanUndo;
		this.menuItemRedo.Enabled = target.UndoRedo.CanRedo;
		this.menuItemCut.Enabled = target.Clipboard.CanCut;
		this.menuItemCopy.Enabled = target.Clipboard.CanCopy;
        this.menuItemDelete.Enabled = (target.Selection.Length > 0);
        // Select all is disabled when the text is empty or already fully selected. For example,
        // with 10 characters and a 10-character selection, it is disabled.
        this.menuItemSelectAll.Enabled = (target.TextLength > 0) && (target.TextLength != target.Selection.Length);

        //Update menu as to whether we want to copy style info or not.
        if (menuItemColors != null)
        {
            // The label tells the user whether the styled copy will take the selection or the
            // whole text.
            if (target.Selection.Length > 0)
                menuItemColors.Text = Language.Menu_CopyStyleText;
            else
                menuItemColors.Text = Language.Menu_CopyStyleAll;
        }

		base.OnPopup(e);
	}

    /// <summary>
    /// Each call appends another separator and item, and the field then tracks only the last item
    /// added.
    /// </summary>
    public void AddCopyStyledItem()
    {
        this.MenuItems.Add("-");
        this.MenuItems.Add(this.menuItemColors = new MenuItem(Language.Menu_CopyStyleText, OnColorClick));
    }

    private void OnColorClick(Object sender, EventArgs e)
    {
        StringBuilder sb;

        bool inFont = false;
        int startPos = 0;
        // By default the whole text is exported; a non-empty selection narrows the range below.
        int max = this.target.TextLength;
        int curStyle = -1;
        Style style;
        int style_at;

        //Setup the template.
        sb = new StringBuilder(Language.StyleFormatExportStart);

        //Get the start and end indexes.
        if (this.target.Selection.Length > 0)
        {
            startPos = this.target.Selection.Start;
            max = this.target.Selection.End;
        }

        //Export the style data.
        for (int i = startPos; i < max; i++)
        {
            //Compare the styles on the current character.
            style_at = this.target.Styles.GetStyleAt(i);

            // A new run opens only when the style changes. For example, styles 1, 1, 2 give: open
            // run 1, two characters, close, open run 2, one character, then the final close after
            // the loop.
            if (curStyle != style_at)
            {
                //The style changed. Close out the previous style.
                if (inFont)
                    sb.Append(Language.StyleFormatExportClose);

                //Add the style.
                style = this.target.Styles[style_at];
                // The format receives foreground colour, background colour and font name, in that
                // order.
                sb.AppendFormat(Language.StyleFormatExport, ColorExtensions.ToRgbString(style.ForeColor), ColorExtensions.ToRgbString(style.BackColor), style.FontName);

                inFont = true;
            }

            curStyle = style_at;

            //Add the character.
            char toAppend = this.target.Text[i];

            // After the loop, the plain text of the same range is passed to the clipboard together
            // with the markup.
            sb.Append(toAppend);
        }

        //Close up the style section, if we built one.
        if (inFont)
            sb.Append(Language.StyleFormatExportClose);

        //Close out the whole thing.
        sb.Append(Language.StyleFormatExportEnd);


        //Export the style.
        DialogService.SetClipboardWithID(sb.ToString(), this.target.Text.Substring(startPos, max - startPos));
    }

    private void OnRedoClick(Object sender, EventArgs eventArgs)
    {
        target.UndoRedo.Redo();
    }

    private void OnCutClick(Object sender, EventArgs eventArgs)
    {
        target.Clipboard.Cut();
    }

    private void OnCopyClick(Object sender, EventArgs eventArgs)
    {
        target.Clipboard.Copy();
    }

    private void OnPasteClick(Object sender, EventArgs eventArgs)
    {
        target.Clipboard.Paste();
    }

    private void OnDeleteClick(Object sender, EventArgs eventArgs)
    {
        // Replacing the selection with an empty string deletes it without touching the clipboard.
        target.NativeInterface.ReplaceSel(String.Empty);
    }

    private void OnSelectAllClick(object sender, EventArgs e)
    {
        this.target.Selection.SelectAll();
    }
    #endregion
}
