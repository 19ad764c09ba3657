// Stand-in for the ribbon control library (PlazControls): one page of the ribbon; not the real library.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PlazControls
{
    /// <summary>
    /// A ribbon page: its group boxes go in WorkingArea. When they reach past the right edge, two
    /// small buttons at the edges scroll the working area sideways. Images are kept but not drawn.
    /// </summary>
    public class RibbonTab : Control
    {
        private const int ScrollButtonWidth = 16;
        private const int ScrollStep = 120;
        private readonly Panel workingArea = new Panel();
        private readonly Button scrollLeft = new Button();
        private readonly Button scrollRight = new Button();
        private int scrollOffset;

        public RibbonTab()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);

            this.scrollLeft.Text = "<";
            this.scrollLeft.Dock = DockStyle.Left;
            this.scrollLeft.Width = ScrollButtonWidth;
            this.scrollLeft.Visible = false;
            this.scrollLeft.Click += delegate { this.ScrollBy(-ScrollStep); };
            this.scrollRight.Text = ">";
            this.scrollRight.Dock = DockStyle.Right;
            this.scrollRight.Width = ScrollButtonWidth;
            this.scrollRight.Visible = false;
            this.scrollRight.Click += delegate { this.ScrollBy(ScrollStep); };

            this.workingArea.ControlAdded += delegate { this.PerformLayout(); };
            this.workingArea.ControlRemoved += delegate { this.PerformLayout(); };

            this.Controls.Add(this.workingArea);
            this.Controls.Add(this.scrollLeft);
            this.Controls.Add(this.scrollRight);
            this.scrollLeft.BringToFront();
            this.scrollRight.BringToFront();
        }

        /// <summary>
        /// The panel that holds the page's group boxes.
        /// </summary>
        public Panel WorkingArea
        {
            get { return this.workingArea; }
        }

        public Image ScrollLeftImage { get; set; }

        public Image ScrollLeftMouseOverImage { get; set; }

        public Image ScrollRightImage { get; set; }

        public Image ScrollRightMouseOverImage { get; set; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // The working area is made wide enough for its contents, then shifted by the scroll offset.
            int contentWidth = 0;
            foreach (Control control in this.workingArea.Controls)
                contentWidth = Math.Max(contentWidth, control.Right + control.Margin.Right);

            int overflow = contentWidth - this.ClientSize.Width;
            int maxOffset = overflow > 0 ? overflow + ScrollButtonWidth : 0;
            this.scrollOffset = Math.Max(0, Math.Min(this.scrollOffset, maxOffset));
            this.scrollLeft.Visible = overflow > 0;
            this.scrollRight.Visible = overflow > 0;
            this.scrollLeft.Enabled = this.scrollOffset > 0;
            this.scrollRight.Enabled = this.scrollOffset < maxOffset;

            if (this.workingArea.Width < contentWidth)
                this.workingArea.Width = contentWidth;
            this.workingArea.Left = -this.scrollOffset;
        }

        private void ScrollBy(int step)
        {
            this.scrollOffset += step;
            this.PerformLayout();
        }
    }
}
