using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Yargis;
using Yargis.Components;

/// <summary>
/// Shows an entity's components: the list of them on the left and, on the right, a property grid
/// over the selected ones, or over the graph root (the entity itself when no root is set) when
/// none is selected.
/// </summary>
public sealed class ComponentEditorPanel : Panel
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ListBox itemsList;
    private System.Windows.Forms.Splitter splitter;
    private System.Windows.Forms.PropertyGrid fieldGrid;

    private Entity entity;
    private object graphRoot;
    private bool selecting;

    public ComponentEditorPanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Sets the entity whose components are shown and lists them.
    /// </summary>
    public void SetValue(Entity entity)
    {
        this.entity = entity;
        RefreshAvailableItems();
    }

    /// <summary>
    /// Same as SetValue: the entity the preview shows.
    /// </summary>
    public void SetRenderContextInstance(Entity entity)
    {
        SetValue(entity);
    }

    /// <summary>
    /// The object shown when no component is selected; null shows the entity.
    /// </summary>
    public void SetGraphRoot(object root)
    {
        graphRoot = root;
    }

    /// <summary>
    /// Lists the entity's components again; components still there stay selected.
    /// </summary>
    public void RefreshAvailableItems()
    {
        var selected = new List<object>();
        foreach (object item in this.itemsList.SelectedItems)
            selected.Add(item);

        selecting = true;
        this.itemsList.BeginUpdate();
        this.itemsList.Items.Clear();
        if (entity != null && entity.Components != null)
        {
            foreach (IEntityComponent component in entity.Components)
                this.itemsList.Items.Add(component);
        }
        for (int i = 0; i < this.itemsList.Items.Count; i++)
        {
            if (selected.Contains(this.itemsList.Items[i]))
                this.itemsList.SetSelected(i, true);
        }
        this.itemsList.EndUpdate();
        selecting = false;

        UpdateFieldWithCurrentValue();
    }

    public void RefreshTransformList()
    {
        RefreshAvailableItems();
    }

    /// <summary>
    /// Selects only this item; null clears the selection.
    /// </summary>
    public void SelectAvailableItem(IEditorSelectable item)
    {
        SelectItems(item == null ? new object[0] : new object[] { item });
    }

    public void SetSelectedComponents(ComponentList components)
    {
        SelectItems((IEnumerable)components ?? new object[0]);
    }

    /// <summary>
    /// Shows the current values of the selection (or of the graph root) in the property grid.
    /// Selected components the entity no longer has are left out.
    /// </summary>
    public void UpdateFieldWithCurrentValue()
    {
        var shown = new List<object>();
        foreach (object item in this.itemsList.SelectedItems)
        {
            if (entity != null && entity.Components != null && entity.Components.Contains(item as IEntityComponent))
                shown.Add(item);
        }

        if (shown.Count > 0)
            this.fieldGrid.SelectedObjects = shown.ToArray();
        else
            this.fieldGrid.SelectedObject = graphRoot ?? entity;
        this.fieldGrid.Refresh();
    }

    public void RefreshGraph()
    {
        UpdateFieldWithCurrentValue();
    }

    private void SelectItems(IEnumerable items)
    {
        var wanted = new List<object>();
        foreach (object item in items)
            wanted.Add(item);

        selecting = true;
        this.itemsList.BeginUpdate();
        for (int i = 0; i < this.itemsList.Items.Count; i++)
        {
            bool select = wanted.Contains(this.itemsList.Items[i]);
            if (this.itemsList.GetSelected(i) != select)
                this.itemsList.SetSelected(i, select);
        }
        this.itemsList.EndUpdate();
        selecting = false;

        UpdateFieldWithCurrentValue();
    }

    private void itemsList_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (!selecting)
            UpdateFieldWithCurrentValue();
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
        this.itemsList = new System.Windows.Forms.ListBox();
        this.splitter = new System.Windows.Forms.Splitter();
        this.fieldGrid = new System.Windows.Forms.PropertyGrid();
        this.SuspendLayout();
        //
        // itemsList
        //
        this.itemsList.Dock = System.Windows.Forms.DockStyle.Left;
        this.itemsList.FormattingEnabled = true;
        this.itemsList.IntegralHeight = false;
        this.itemsList.Location = new System.Drawing.Point(0, 0);
        this.itemsList.Name = "itemsList";
        this.itemsList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        this.itemsList.Size = new System.Drawing.Size(160, 300);
        this.itemsList.TabIndex = 0;
        this.itemsList.SelectedIndexChanged += new System.EventHandler(this.itemsList_SelectedIndexChanged);
        //
        // splitter
        //
        this.splitter.Location = new System.Drawing.Point(160, 0);
        this.splitter.Name = "splitter";
        this.splitter.Size = new System.Drawing.Size(3, 300);
        this.splitter.TabIndex = 1;
        this.splitter.TabStop = false;
        //
        // fieldGrid
        //
        this.fieldGrid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.fieldGrid.Location = new System.Drawing.Point(163, 0);
        this.fieldGrid.Name = "fieldGrid";
        this.fieldGrid.Size = new System.Drawing.Size(237, 300);
        this.fieldGrid.TabIndex = 2;
        this.fieldGrid.ToolbarVisible = false;
        //
        // ComponentEditorPanel
        //
        this.Controls.Add(this.fieldGrid);
        this.Controls.Add(this.splitter);
        this.Controls.Add(this.itemsList);
        this.Size = new System.Drawing.Size(400, 300);
        this.ResumeLayout(false);
    }
}
