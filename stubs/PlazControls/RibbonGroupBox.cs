// Stand-in for the ribbon control library (PlazControls): a titled group of ribbon buttons; not the real library.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PlazControls
{
    /// <summary>
    /// A panel with a border and its text along the bottom edge; its controls sit where they are
    /// placed. Images are kept but not drawn.
    /// </summary>
    public class RibbonGroupBox : Panel
    {
        public RibbonGroupBox()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Image ImageFill { get; set; }

        public Image ImageLeft { get; set; }

        public Image ImageMouseOverFill { get; set; }

        public Image ImageMouseOverLeft { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle inside = this.ClientRectangle;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, inside.X, inside.Y, inside.Width - 1, inside.Height - 1);

            int textHeight = this.Font.Height + 2;
            Rectangle textBounds = new Rectangle(inside.X, inside.Bottom - textHeight, inside.Width, textHeight);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, textBounds, this.Enabled ? this.ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Invalidate();
        }
    }
}
