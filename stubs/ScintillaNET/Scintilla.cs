// Stand-in for the ScintillaNET editor control (ScintillaNET): a plain multi-line text box with an undo stack; not the real library.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNET
{
    /// <summary>
    /// A text editor control: a multi-line text box, docked to fill, with the clipboard, selection,
    /// style and undo/redo parts of the editor API. Setting Text loads a new document and clears
    /// the undo history; edits made in the box (typing, cut, paste, ReplaceSel) can be undone.
    /// </summary>
    public class Scintilla : Control
    {
        // Made before the base constructor runs, so Text works from the start.
        private readonly EditBox textBox = new EditBox();
        private readonly Clipboard clipboard;
        private readonly NativeInterfaceImpl nativeInterface;
        private readonly Selection selection;
        private readonly StyleCollection styles;
        private readonly UndoRedo undoRedo;

        public Scintilla()
        {
            this.clipboard = new Clipboard(this.textBox);
            this.nativeInterface = new NativeInterfaceImpl(this.textBox);
            this.selection = new Selection(this.textBox);
            this.styles = new StyleCollection(this.textBox);
            this.undoRedo = new UndoRedo(this.textBox);
            this.textBox.Owner = this;

            this.textBox.Multiline = true;
            this.textBox.AcceptsReturn = true;
            this.textBox.AcceptsTab = true;
            this.textBox.WordWrap = false;
            this.textBox.ScrollBars = ScrollBars.Both;
            this.textBox.HideSelection = false;
            this.textBox.MaxLength = int.MaxValue;
            this.textBox.Dock = DockStyle.Fill;
            this.textBox.TextChanged += delegate(object sender, EventArgs e)
            {
                this.undoRedo.TextChanged();
                this.OnTextChanged(e);
            };
            this.Controls.Add(this.textBox);
        }

        public override string Text
        {
            get { return this.textBox.Text; }
            set
            {
                this.textBox.Text = value;
                if (this.undoRedo != null)
                    this.undoRedo.Clear();
            }
        }

        public Clipboard Clipboard
        {
            get { return this.clipboard; }
        }

        public INativeScintilla NativeInterface
        {
            get { return this.nativeInterface; }
        }

        public Selection Selection
        {
            get { return this.selection; }
        }

        public StyleCollection Styles
        {
            get { return this.styles; }
        }

        public UndoRedo UndoRedo
        {
            get { return this.undoRedo; }
        }

        public int TextLength
        {
            get { return this.textBox.TextLength; }
        }

        protected override void OnContextMenuChanged(EventArgs e)
        {
            // The text box fills the control, so it is the one that must show the menu.
            this.textBox.ContextMenu = this.ContextMenu;
            base.OnContextMenuChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.textBox.Focus();
        }

        /// <summary>
        /// The text box; Ctrl+Z and Ctrl+Y go to the control's undo stack instead of the box's own
        /// one-level undo.
        /// </summary>
        private sealed class EditBox : TextBox
        {
            internal Scintilla Owner;

            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (this.Owner != null && keyData == (Keys.Control | Keys.Z))
                {
                    this.Owner.UndoRedo.Undo();
                    return true;
                }

                if (this.Owner != null && keyData == (Keys.Control | Keys.Y))
                {
                    this.Owner.UndoRedo.Redo();
                    return true;
                }

                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private sealed class NativeInterfaceImpl : INativeScintilla
        {
            private readonly TextBox textBox;

            internal NativeInterfaceImpl(TextBox textBox)
            {
                this.textBox = textBox;
            }

            public void ReplaceSel(string text)
            {
                this.textBox.SelectedText = text ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// The low-level editor calls.
    /// </summary>
    public interface INativeScintilla
    {
        /// <summary>
        /// Replaces the selection with the text (an empty text deletes the selection).
        /// </summary>
        void ReplaceSel(string text);
    }

    public class Clipboard
    {
        private readonly TextBox textBox;

        internal Clipboard(TextBox textBox)
        {
            this.textBox = textBox;
        }

        public bool CanCopy
        {
            get { return this.textBox.SelectionLength > 0; }
        }

        public bool CanCut
        {
            get { return this.textBox.SelectionLength > 0 && !this.textBox.ReadOnly; }
        }

        public void Copy()
        {
            this.textBox.Copy();
        }

        public void Cut()
        {
            this.textBox.Cut();
        }

        public void Paste()
        {
            this.textBox.Paste();
        }
    }

    public class Selection
    {
        private readonly TextBox textBox;

        internal Selection(TextBox textBox)
        {
            this.textBox = textBox;
        }

        public int Start
        {
            get { return this.textBox.SelectionStart; }
        }

        public int End
        {
            get { return this.textBox.SelectionStart + this.textBox.SelectionLength; }
        }

        public int Length
        {
            get { return this.textBox.SelectionLength; }
        }

        public void SelectAll()
        {
            this.textBox.SelectAll();
        }
    }

    /// <summary>
    /// How a run of text is shown. The plain text box has one look for all its text.
    /// </summary>
    public class Style
    {
        private readonly Color foreColor;
        private readonly Color backColor;
        private readonly string fontName;

        internal Style(Color foreColor, Color backColor, string fontName)
        {
            this.foreColor = foreColor;
            this.backColor = backColor;
            this.fontName = fontName;
        }

        public Color ForeColor
        {
            get { return this.foreColor; }
        }

        public Color BackColor
        {
            get { return this.backColor; }
        }

        public string FontName
        {
            get { return this.fontName; }
        }
    }

    /// <summary>
    /// The styles of the text. There is one, the default style (number 0): the text box's colours
    /// and font, whatever number is asked for.
    /// </summary>
    public class StyleCollection
    {
        private readonly TextBox textBox;

        internal StyleCollection(TextBox textBox)
        {
            this.textBox = textBox;
        }

        public Style this[int index]
        {
            get { return new Style(this.textBox.ForeColor, this.textBox.BackColor, this.textBox.Font.Name); }
        }

        public int GetStyleAt(int position)
        {
            return 0;
        }
    }

    /// <summary>
    /// Undo and redo over the states of the text: every change in the box is one step.
    /// </summary>
    public class UndoRedo
    {
        private readonly TextBox textBox;
        private readonly Stack<string> undoStack = new Stack<string>();
        private readonly Stack<string> redoStack = new Stack<string>();
        private string current;
        private bool restoring;

        internal UndoRedo(TextBox textBox)
        {
            this.textBox = textBox;
            this.current = textBox.Text;
        }

        public bool CanUndo
        {
            get { return this.undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return this.redoStack.Count > 0; }
        }

        public void Undo()
        {
            if (this.undoStack.Count > 0)
            {
                this.redoStack.Push(this.current);
                this.Restore(this.undoStack.Pop());
            }
        }

        public void Redo()
        {
            if (this.redoStack.Count > 0)
            {
                this.undoStack.Push(this.current);
                this.Restore(this.redoStack.Pop());
            }
        }

        internal void TextChanged()
        {
            string text = this.textBox.Text;
            if (!this.restoring && text != this.current)
            {
                this.undoStack.Push(this.current);
                this.redoStack.Clear();
            }

            this.current = text;
        }

        internal void Clear()
        {
            this.undoStack.Clear();
            this.redoStack.Clear();
            this.current = this.textBox.Text;
        }

        private void Restore(string text)
        {
            // The caret goes to the first character that differs between the two states.
            string before = this.current;
            int common = 0;
            while (common < before.Length && common < text.Length && before[common] == text[common])
                common++;

            this.restoring = true;
            try
            {
                this.textBox.Text = text;
            }
            finally
            {
                this.restoring = false;
            }

            this.current = text;
            this.textBox.SelectionStart = common;
            this.textBox.SelectionLength = 0;
        }
    }
}
