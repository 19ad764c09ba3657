using System.Windows.Forms;
using XEL;
using System.ComponentModel.Design;

namespace YargisEditor.PropertySupport
{
    /// <summary>
    /// Default form for editor.
    /// </summary>
    public class IEditorForm : IValueForm
    {
        /// <summary>
        /// Whether or not the data has changed.
        /// </summary>
        bool _changed;
        string _basetitle, _message;

        public IEditorForm()
            : base()
        {
            // Closing is vetoed when the user backs out of the unsaved-changes prompt.
            this.FormClosing += (sender, e) =>
                {
                    if (!AskToCancel())
                    {
                        e.Cancel = true;
                    }
                };
        }

        /// <summary>
        /// Setting it refreshes the title so unsaved changes show as a trailing "*".
        /// </summary>
        protected bool Changed
        {
            get
            {
                return _changed;
            }
            set
            {
                _changed = value;
                ForceTitle();
            }
        }

        public string BaseTitle
        {
            get { return _basetitle; }
            set
            {
                _basetitle = value;
                ForceTitle();
            }
        }

        public string ChangedMessage
        {
            get { return _message; }
            set
            {
                _message = value;
            }
        }

        /// <summary>
        /// Forces the title based on the changed value.
        /// </summary>
        void ForceTitle()
        {
            if (Changed)
            {
                this.Text = BaseTitle + "*";
            }
            else
                this.Text = BaseTitle;
        }

        /// <summary>
        /// Asks the client if they want to cancel their current work.
        /// </summary>
        protected bool AskToCancel()
        {
            if (!Changed)
                return true;
            // A form already closing with OK is not prompted.
            if (this.DialogResult == DialogResult.OK)
                return true;

            DialogResult d = MessageBox.Show(this, ChangedMessage + " Are you sure you want to quit without saving?", BaseTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
            // Yes quits without saving; No keeps the changes as if OK had been pressed.
            if (d == DialogResult.No)
            {
                this.DialogResult = DialogResult.OK;
                return true;
            }
            else if (d == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.Cancel;
                return true;
            }
            else if (d == DialogResult.Cancel)
            {
                return false;
            }
            return false;
        }
    }
}
