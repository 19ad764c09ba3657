/*
 * Keeps its own snapshot of the session's entity types and lists only those matching the chosen
 * category and the search text. RefreshEntries rebuilds the snapshot and the category choices,
 * then FillList filters them. The category box and the search box also call FillList on every
 * change. The three mouse handlers share dragIndex and dragStartBox. A left press records the item
 * under the pointer. A move outside the drag box starts a copy drag of that entity. A release, or
 * the start of a drag, resets dragIndex to -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Yargis;

/// <summary>
/// Drag-to-create panel: lists the active session's entity types, filtered by category and by a
/// search text. Dragging a type starts a drag whose data is the Entity (format typeof(Entity)),
/// which the editor window creates an instance of where it is dropped.
/// </summary>
public sealed class CategoryFilterPanel : UserControl
{
    /// <summary>
    /// This is always item 0 of the category box, and FillList treats it as meaning no category
    /// filter.
    /// </summary>
    private const string AllCategories = "All categories";

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.ComboBox categoryBox;
    private System.Windows.Forms.TextBox filterBox;
    private System.Windows.Forms.ListBox entriesList;

    /// <summary>
    /// Snapshot taken by RefreshEntries; the list box shows a filtered subset of it and never
    /// changes this list.
    /// </summary>
    private List<Entity> entries = new List<Entity>();
    /// <summary>
    /// Index of the list item pressed with the left button, or -1 when no drag may start.
    /// </summary>
    private int dragIndex = -1;
    private Rectangle dragStartBox;

    public CategoryFilterPanel()
    {
        InitializeComponent();
        // Empty until the editor calls RefreshEntries for its session.
        this.categoryBox.Items.Add(AllCategories);
        this.categoryBox.SelectedIndex = 0;
    }

    /// <summary>
    /// Reloads the types of the active session (none without a session) and their categories; the
    /// chosen category stays chosen while some type still has it.
    /// </summary>
    public void RefreshEntries()
    {
        entries = new List<Entity>();
        GameSession session = Global.Session;
        if (session != null && session.Types != null)
            entries.AddRange(session.Types);

        var categories = new List<string>();
        foreach (Entity entity in entries)
        {
            // Categories are grouped by their ToString text, so the box and FillList compare
            // strings rather than category values.
            string category = entity.Category.ToString();
            if (!categories.Contains(category))
                categories.Add(category);
        }
        categories.Sort(StringComparer.CurrentCultureIgnoreCase);

        // The choice is read before Clear, because clearing the items drops the selection.
        object chosen = this.categoryBox.SelectedItem;
        this.categoryBox.BeginUpdate();
        this.categoryBox.Items.Clear();
        this.categoryBox.Items.Add(AllCategories);
        foreach (string category in categories)
            this.categoryBox.Items.Add(category);
        this.categoryBox.EndUpdate();

        // Setting the selection refills the list through SelectedIndexChanged; the list is filled
        // directly too, since the same index raises no event.
        if (chosen != null && this.categoryBox.Items.Contains(chosen))
            this.categoryBox.SelectedItem = chosen;
        else
            this.categoryBox.SelectedIndex = 0;
        FillList(null, EventArgs.Empty);
    }

    private void FillList(object sender, EventArgs e)
    {
        string category = this.categoryBox.SelectedItem as string;
        string filter = this.filterBox.Text.Trim();

        this.entriesList.BeginUpdate();
        this.entriesList.Items.Clear();
        foreach (Entity entity in entries)
        {
            // A null category, meaning nothing is selected, shows every type, just as
            // AllCategories does.
            if (category != null && category != AllCategories && entity.Category.ToString() != category)
                continue;
            // A type with a null name never matches a nonempty filter. A filter of only spaces
            // trims to empty and hides nothing.
            if (filter.Length > 0 && (entity.Name ?? string.Empty).IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) < 0)
                continue;
            this.entriesList.Items.Add(entity);
        }
        this.entriesList.EndUpdate();
    }

    private void entriesList_MouseDown(object sender, MouseEventArgs e)
    {
        // IndexFromPoint gives -1 below the last item, so a press on empty space starts no drag.
        dragIndex = e.Button == MouseButtons.Left ? this.entriesList.IndexFromPoint(e.Location) : -1;
        Size dragSize = SystemInformation.DragSize;
        // The box has the system drag size and is centred on the press. For example, a 4 by 4 drag
        // size pressed at (50, 20) gives a box from (48, 18), 4 wide and 4 high.
        dragStartBox = new Rectangle(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
    }

    /// <summary>
    /// The drag starts once the mouse leaves the system's drag box around the press point.
    /// </summary>
    private void entriesList_MouseMove(object sender, MouseEventArgs e)
    {
        // The count check guards against a list that was refilled between the press and this move.
        if (e.Button != MouseButtons.Left || dragIndex < 0 || dragIndex >= this.entriesList.Items.Count || dragStartBox.Contains(e.Location))
            return;

        Entity entity = this.entriesList.Items[dragIndex] as Entity;
        // dragIndex is reset before DoDragDrop, which blocks until the drop ends, so later moves
        // of the same press cannot start a second drag.
        dragIndex = -1;
        if (entity != null)
            this.entriesList.DoDragDrop(new DataObject(typeof(Entity).FullName, entity), DragDropEffects.Copy);
    }

    private void entriesList_MouseUp(object sender, MouseEventArgs e)
    {
        dragIndex = -1;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.titleLabel = new System.Windows.Forms.Label();
        this.categoryBox = new System.Windows.Forms.ComboBox();
        this.filterBox = new System.Windows.Forms.TextBox();
        this.entriesList = new System.Windows.Forms.ListBox();
        this.SuspendLayout();
        //
        // titleLabel
        //
        this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.titleLabel.Location = new System.Drawing.Point(0, 0);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new System.Drawing.Size(228, 18);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = "Drag a type onto the level:";
        this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        //
        // categoryBox
        //
        this.categoryBox.Dock = System.Windows.Forms.DockStyle.Top;
        this.categoryBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.categoryBox.FormattingEnabled = true;
        this.categoryBox.Location = new System.Drawing.Point(0, 18);
        this.categoryBox.Name = "categoryBox";
        this.categoryBox.Size = new System.Drawing.Size(228, 21);
        this.categoryBox.TabIndex = 1;
        this.categoryBox.SelectedIndexChanged += new System.EventHandler(this.FillList);
        //
        // filterBox
        //
        this.filterBox.Dock = System.Windows.Forms.DockStyle.Top;
        this.filterBox.Location = new System.Drawing.Point(0, 39);
        this.filterBox.Name = "filterBox";
        this.filterBox.Size = new System.Drawing.Size(228, 20);
        this.filterBox.TabIndex = 2;
        this.filterBox.TextChanged += new System.EventHandler(this.FillList);
        //
        // entriesList
        //
        this.entriesList.DisplayMember = "Name";
        this.entriesList.Dock = System.Windows.Forms.DockStyle.Fill;
        this.entriesList.FormattingEnabled = true;
        this.entriesList.IntegralHeight = false;
        this.entriesList.Location = new System.Drawing.Point(0, 59);
        this.entriesList.Name = "entriesList";
        this.entriesList.Size = new System.Drawing.Size(228, 203);
        this.entriesList.Sorted = true;
        this.entriesList.TabIndex = 3;
        this.entriesList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.entriesList_MouseDown);
        this.entriesList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.entriesList_MouseMove);
        this.entriesList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.entriesList_MouseUp);
        //
        // CategoryFilterPanel
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(this.entriesList);
        this.Controls.Add(this.filterBox);
        this.Controls.Add(this.categoryBox);
        this.Controls.Add(this.titleLabel);
        this.Name = "CategoryFilterPanel";
        this.Size = new System.Drawing.Size(228, 262);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
