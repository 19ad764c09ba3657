/*
 * Edits a working copy of an entity list for a property-grid editor. SetData copies the given list
 * and fills a sorted list box with the copies, and GetValue returns that copy. The list box
 * selection drives the property grid and the Remove button. Add, Remove and every grid edit update
 * both the copy and the list box, and set Changed. SetData must run before the buttons are used,
 * because they work on m_EditedList.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Yargis;
using YargisEditor.PropertySupport;

/// <summary>
/// Edits a list of entities (the level's entity types): add, remove, and the selected entity's
/// properties. It works on copies, so Cancel leaves the given list as it was; GetValue gives the
/// edited list.
/// </summary>
public sealed class EntityListEditorForm : IEditorForm
{
    /// <summary>
    /// This is replaced on every SetData call, so earlier edits to a previous copy are dropped.
    /// </summary>
    private EntityList m_EditedList;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.GroupBox entitiesGroup;
    private SortedListBox entitiesList;
    private System.Windows.Forms.Button addBtn;
    private System.Windows.Forms.Button removeBtn;
    private System.Windows.Forms.GroupBox propertiesGroup;
    private System.Windows.Forms.PropertyGrid propertyGrid;
    private System.Windows.Forms.Button okBtn;
    private System.Windows.Forms.Button cancelBtn;

    public EntityListEditorForm()
        : base()
    {
        InitializeComponent();

        BaseTitle = "Entity Types";
        ChangedMessage = "The entity types have been changed.";
    }

    /// <summary>
    /// Null when nothing is selected or the selected item is not an Entity.
    /// </summary>
    private Entity SelectedEntity
    {
        get { return this.entitiesList.SelectedItem as Entity; }
    }

    /// <summary>
    /// value is an EntityList. The copies are made as EditorContext makes its working types:
    /// instances of the entities, destroyed at once so that only their data is left.
    /// </summary>
    public override void SetData(ITypeDescriptorContext context, IWindowsFormsEditorService service, object value)
    {
        // The list box holds these same copies, so edits made in the grid change m_EditedList
        // directly.
        m_EditedList = new EntityList(((EntityList)value).CreateInstances());
        m_EditedList.DestroyAll();

        this.entitiesList.BeginUpdate();
        this.entitiesList.Items.Clear();
        foreach (Entity entity in m_EditedList)
            this.entitiesList.Items.Add(entity);
        this.entitiesList.EndUpdate();

        // Syncs the Remove button and the grid with the now empty selection. Changed is reset
        // afterwards, since filling the list is not an edit.
        entitiesList_SelectedIndexChanged(null, null);
        Changed = false;
    }

    public override object GetValue()
    {
        return m_EditedList;
    }

    private void entitiesList_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.removeBtn.Enabled = SelectedEntity != null;
        this.propertyGrid.SelectedObject = SelectedEntity;
    }

    /// <summary>
    /// A new entity has a world component, like those made by the new-entity form, and a name no
    /// other entity in the list has.
    /// </summary>
    private void addBtn_Click(object sender, EventArgs e)
    {
        string name = "New Type";
        // Tries "New Type", then "New Type 2", "New Type 3" and so on. If "New Type" and "New Type
        // 2" are taken, the loop stops at "New Type 3".
        for (int n = 2; m_EditedList.Exists(item => item.Name == name); n++)
            name = "New Type " + n;

        Entity entity = new Entity(name, CompFactory.World());
        m_EditedList.Add(entity);
        this.entitiesList.Items.Add(entity);
        // The selection is cleared first so that only the new entity is selected afterwards.
        this.entitiesList.ClearSelected();
        this.entitiesList.SelectedItem = entity;
        Changed = true;
    }

    private void removeBtn_Click(object sender, EventArgs e)
    {
        Entity entity = SelectedEntity;
        if (entity == null)
            return;

        m_EditedList.Remove(entity);
        this.entitiesList.Items.Remove(entity);
        // Called directly so the Remove button and the grid follow whatever selection is left
        // after the removal.
        entitiesList_SelectedIndexChanged(null, null);
        Changed = true;
    }

    private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
        // As in the other entity editors, the entity rebuilds what depends on the edited value.
        IGameSerializable serializable = this.propertyGrid.SelectedObject as IGameSerializable;
        if (serializable != null)
            serializable.OnDeserialize();

        // A new name moves the entity in the sorted list.
        if (this.entitiesList.SelectedIndex >= 0)
            this.entitiesList.RefreshItemAndSort(this.entitiesList.SelectedIndex);
        // Every grid edit counts as a change, even one that sets a value equal to the old value.
        Changed = true;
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
        this.entitiesGroup = new System.Windows.Forms.GroupBox();
        this.entitiesList = new SortedListBox();
        this.addBtn = new System.Windows.Forms.Button();
        this.removeBtn = new System.Windows.Forms.Button();
        this.propertiesGroup = new System.Windows.Forms.GroupBox();
        this.propertyGrid = new System.Windows.Forms.PropertyGrid();
        this.okBtn = new System.Windows.Forms.Button();
        this.cancelBtn = new System.Windows.Forms.Button();
        this.entitiesGroup.SuspendLayout();
        this.propertiesGroup.SuspendLayout();
        this.SuspendLayout();
        //
        // entitiesGroup
        //
        this.entitiesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)));
        this.entitiesGroup.Controls.Add(this.entitiesList);
        this.entitiesGroup.Controls.Add(this.addBtn);
        this.entitiesGroup.Controls.Add(this.removeBtn);
        this.entitiesGroup.Location = new System.Drawing.Point(12, 12);
        this.entitiesGroup.Name = "entitiesGroup";
        this.entitiesGroup.Size = new System.Drawing.Size(262, 413);
        this.entitiesGroup.TabIndex = 0;
        this.entitiesGroup.TabStop = false;
        this.entitiesGroup.Text = "Entities";
        //
        // entitiesList
        //
        this.entitiesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.entitiesList.DisplayMember = "Name";
        this.entitiesList.FormattingEnabled = true;
        this.entitiesList.IntegralHeight = false;
        this.entitiesList.Location = new System.Drawing.Point(6, 19);
        this.entitiesList.Name = "entitiesList";
        this.entitiesList.Size = new System.Drawing.Size(250, 359);
        this.entitiesList.SetAutoSorted(true);
        this.entitiesList.TabIndex = 0;
        this.entitiesList.SelectedIndexChanged += new System.EventHandler(this.entitiesList_SelectedIndexChanged);
        //
        // addBtn
        //
        this.addBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.addBtn.Location = new System.Drawing.Point(6, 384);
        this.addBtn.Name = "addBtn";
        this.addBtn.Size = new System.Drawing.Size(75, 23);
        this.addBtn.TabIndex = 1;
        this.addBtn.Text = "Add";
        this.addBtn.UseVisualStyleBackColor = true;
        this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
        //
        // removeBtn
        //
        this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.removeBtn.Enabled = false;
        this.removeBtn.Location = new System.Drawing.Point(87, 384);
        this.removeBtn.Name = "removeBtn";
        this.removeBtn.Size = new System.Drawing.Size(75, 23);
        this.removeBtn.TabIndex = 2;
        this.removeBtn.Text = "Remove";
        this.removeBtn.UseVisualStyleBackColor = true;
        this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
        //
        // propertiesGroup
        //
        this.propertiesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.propertiesGroup.Controls.Add(this.propertyGrid);
        this.propertiesGroup.Location = new System.Drawing.Point(280, 12);
        this.propertiesGroup.Name = "propertiesGroup";
        this.propertiesGroup.Size = new System.Drawing.Size(360, 413);
        this.propertiesGroup.TabIndex = 1;
        this.propertiesGroup.TabStop = false;
        this.propertiesGroup.Text = "Properties";
        //
        // propertyGrid
        //
        this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.propertyGrid.Location = new System.Drawing.Point(6, 19);
        this.propertyGrid.Name = "propertyGrid";
        this.propertyGrid.Size = new System.Drawing.Size(348, 388);
        this.propertyGrid.TabIndex = 0;
        this.propertyGrid.ToolbarVisible = false;
        this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
        //
        // okBtn
        //
        this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okBtn.Location = new System.Drawing.Point(484, 431);
        this.okBtn.Name = "okBtn";
        this.okBtn.Size = new System.Drawing.Size(75, 23);
        this.okBtn.TabIndex = 2;
        this.okBtn.Text = "OK";
        this.okBtn.UseVisualStyleBackColor = true;
        //
        // cancelBtn
        //
        this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelBtn.Location = new System.Drawing.Point(565, 431);
        this.cancelBtn.Name = "cancelBtn";
        this.cancelBtn.Size = new System.Drawing.Size(75, 23);
        this.cancelBtn.TabIndex = 3;
        this.cancelBtn.Text = "Cancel";
        this.cancelBtn.UseVisualStyleBackColor = true;
        //
        // EntityListEditorForm
        //
        this.AcceptButton = this.okBtn;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelBtn;
        this.ClientSize = new System.Drawing.Size(652, 466);
        this.Controls.Add(this.cancelBtn);
        this.Controls.Add(this.okBtn);
        this.Controls.Add(this.propertiesGroup);
        this.Controls.Add(this.entitiesGroup);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(500, 300);
        this.Name = "EntityListEditorForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.entitiesGroup.ResumeLayout(false);
        this.propertiesGroup.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
