/*
 * Lets a dialog edit one entity and its list of child entities. SetData builds a working instance
 * from the passed entity and destroys that instance's component list. It then lists its child
 * objects and fills a prefab list from the session's stored entity types. Adding from a prefab,
 * moving, removing and grid edits all act on that working instance and set Changed. GetValue hands
 * the instance back, and DialogResult stays Cancel unless OK is clicked.
 */
using Newtonsoft.Json;
using ScintillaNET;
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using YargisEditor.UI.Utility;
using YargisEditor.Properties;
using YargisEditor.PropertySupport;
using Yargis.Resources;
using Yargis;
using Yargis.Ai;
using Yargis.Ai.Variables;
using Yargis.Ai.Conditions;
using Yargis.Ai.Actions;
using Yargis.Ai.Modifiers;
using Yargis.Logic;
using Yargis.Components;
using YargisEditor.UI;
using System.Windows.Forms;
using Yargis.Interop;
using PlazSharp.PlazExtensions;
using Yargis.Widgets;
using System.Drawing;
using YargisEditor;
using DPSF;
using SkinnedForm;
using Yargis_Interoperability;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Yargis.Input;
using Yargis.Ai.Widgets;

public sealed class EntityEditorForm : IEditorForm
{
    /// <summary>
    /// Working instance built in SetData; every handler reads and writes children through it, and
    /// GetValue returns it.
    /// </summary>
    private Entity m_TempObject;
    private IWindowsFormsEditorService m_WindowsFormsEditorService;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox childNameGroup;
    private System.Windows.Forms.Label childName;
    private System.Windows.Forms.PropertyGrid propertyGrid;
    private System.Windows.Forms.Button ok;
    private System.Windows.Forms.Label childrenLabel;
    private System.Windows.Forms.Button childDown;
    private System.Windows.Forms.GroupBox childrenGroup;
    private SortedListBox childrenList;
    private System.Windows.Forms.Button childUp;
    private System.Windows.Forms.Button removeChild;
    private System.Windows.Forms.GroupBox prefabGroup;
    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.ListBox prefabList;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.ColorDialog colorDialog;
    private System.Windows.Forms.Button cancel;

    public EntityEditorForm()
    {
        InitializeComponent();

        // Starts as Cancel so closing the dialog any way but OK does not report acceptance.
        this.DialogResult = DialogResult.Cancel;
        this.ChangedMessage = 
            ObfuscatedStrings.DecodeString(960023559);
    }

    /// <summary>
    /// Null when nothing is selected or the selected item is not an Entity; the handlers use this
    /// to enable buttons.
    /// </summary>
    private Entity SelectedObject
    {
        get { return this.childrenList.SelectedItem as Entity; }
    }

    public override void SetData(
        ITypeDescriptorContext context, 
        IWindowsFormsEditorService windowsFormsEditorService, 
        object value)
    {
        // A value that is not an Entity makes the cast yield null and this line throw.
        this.m_TempObject = (value as Entity).CreateInstance();
        ((ComponentList)m_TempObject
            .Components)
            .Destroy();

        this.m_WindowsFormsEditorService = windowsFormsEditorService;
        this.BaseTitle = 
            ObfuscatedStrings.DecodeString(960024546) + m_TempObject.Name;
        // Marked unchanged once setup is done; only the edit handlers below set it back to true.
        this.Changed = false;

        // Needs m_TempObject assigned above, since the list is read from its Objects.
        UpdateChildrenList();

        this.propertyGrid.HelpBackColor = 
            this.propertyGrid.BackColor;

        PopulatePrefabList();
    }

    public override object GetValue()
    { return m_TempObject; }

    private void ok_Click(
        object sender, 
        EventArgs e)
    {
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void UpdateChildrenList()
    {
        // Each child is inserted at index 0, so Objects A, B, C go in reading C, B, A.
        this.childrenList.BeginUpdate();
        this.childrenList.Items.Clear();

        foreach (Entity item in m_TempObject.Objects)
            this.childrenList.Items.Insert(0, item);

        this.childrenList.EndUpdate();

        // Clearing the items drops the selection, so the handler is called directly to disable the
        // buttons and empty the name and grid.
        this.childrenList_SelectedIndexChanged(
            null, null);
    }

    private void PopulatePrefabList()
    {
        this.prefabList.BeginUpdate();
        // Wrapped with its Name so the list shows names, then sorted once all items are in.
        foreach (
            Entity item 
            in Global.Session.SessionObjectTypesStore)
            this.prefabList.Items.Add(
                new NamedObject< 
                    Entity>(
                    item, 
                    item.Name));

        this.prefabList.Sorted = true;
        this.prefabList.EndUpdate();
    }

    private void childrenList_SelectedIndexChanged(
        object sender, 
        EventArgs e)
    {
        bool selectionIsNotNull = 
            SelectedObject != null;
        this.removeChild.Enabled = 
            selectionIsNotNull;
        this.childUp.Enabled = 
            selectionIsNotNull;
        this.childDown.Enabled = 
            selectionIsNotNull;
        this.childNameGroup.Enabled = 
            selectionIsNotNull;

        this.childName.Text = 
            (selectionIsNotNull ? SelectedObject.ToString() : string.Empty);
        this.propertyGrid.SelectedObject =
            SelectedObject;
    }

    private void childUp_Click(
        object sender, 
        EventArgs e)
    {
        // Kept because UpdateChildrenList clears the items and selection; it is reselected by
        // reference afterwards.
        var retain = 
            SelectedObject;
        // The list is built in reverse of Objects, so +1 in Objects is a step up in it;
        // childDown uses -1 for the same reason.
        m_TempObject.Objects.MoveInList(
            SelectedObject, 1);

        this.UpdateChildrenList();
        this.childrenList.SelectedItem = retain;

        this.Changed = true;
    }

    private void buttonAdd_Click(
        object sender,
        EventArgs e)
    {
        // This handler also serves the prefab list's double-click, which can occur with nothing
        // selected.
        if (prefabList.SelectedItem != null)
        {
            Entity prefab =
                (prefabList.SelectedItem as NamedObject<Entity>)
                .BackingObject;

            this.AddChildFromPrefab(prefab);
        }
    }

    /// <summary>
    /// Take the specified template entity, create an instance of it, and append it as a child.
    /// </summary>
    /// <param name="prefab">Template for the child being appended</param>
    private void AddChildFromPrefab(
        Entity prefab)
    {
        Entity child =
            prefab.CreateInstance();

        // The new child takes its parent, owner and team from the entity being edited.
        child.Parent = m_TempObject;
        child.Owner = m_TempObject.Owner;
        child.Team = m_TempObject.Team;

        // With the prepend setting on, a prefix is put before the prefab's name.
        if (Settings.Default.Edit_PrependNew)
            child.Name = ObfuscatedStrings.DecodeString(960012622) + prefab.Name;

        m_TempObject.Objects.Add(child);

        // Inserted at the top to match the reversed listing, without rebuilding the list;
        // selecting it shows it in the grid.
        this.childrenList.Items.Insert(0, child);
        this.childrenList.SelectedItem = child;

        this.Changed = true;
    }

    private void childDown_Click(
        object sender,
        EventArgs e)
    {
        var retain = 
            SelectedObject;
        // Moves by -1 in Objects, which is a step down in the reversed list.
        m_TempObject.Objects.MoveInList(SelectedObject, -1);

        this.UpdateChildrenList();
        this.childrenList.SelectedItem = retain;

        this.Changed = true;
    }

    private void removeChild_Click(
        object sender, 
        EventArgs e)
    {
        // The remove button is enabled only with a selection, so SelectedObject is non-null here.
        m_TempObject.Objects.Remove(
            SelectedObject);

        this.UpdateChildrenList();

        this.Changed = true;
    }

    private void prefabList_SelectedIndexChanged(
        object sender,
        EventArgs e)
    {
        this.buttonAdd.Enabled = this.prefabList.SelectedItem != null;
    }

    private void propertyGrid_PropertyValueChanged(
        object s,
        PropertyValueChangedEventArgs e)
    {
        // After any grid edit, OnDeserialize is called on the edited child.
        if (this.propertyGrid.SelectedObject != null)
            (this.propertyGrid.SelectedObject as IGameSerializable).OnDeserialize();

        if (this.childrenList.SelectedItem != null)
        {
            // The edit may change the item's display text, so that row is redrawn and the list
            // re-sorted.
            int selectedIndex = this.childrenList.SelectedIndex;
            this.childrenList.RefreshItemAndSort(selectedIndex);
        }

        this.Changed = true;
    }

    protected override void Dispose(bool disposing)
    {
        // The container owns the tooltip, so disposing it releases that too.
        if (disposing && this.components != null)
            this.components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the controls with layout suspended, and wires the handlers, including
    /// double-click on the prefab list to the add handler.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.colorDialog = new System.Windows.Forms.ColorDialog();
        this.ok = new System.Windows.Forms.Button();
        this.cancel = new System.Windows.Forms.Button();
        this.childNameGroup = new System.Windows.Forms.GroupBox();
        this.childName = new System.Windows.Forms.Label();
        this.propertyGrid = new System.Windows.Forms.PropertyGrid();
        this.childrenGroup = new System.Windows.Forms.GroupBox();
        this.childrenList = new SortedListBox();
        this.childUp = new System.Windows.Forms.Button();
        this.childDown = new System.Windows.Forms.Button();
        this.childrenLabel = new System.Windows.Forms.Label();
        this.removeChild = new System.Windows.Forms.Button();
        this.prefabGroup = new System.Windows.Forms.GroupBox();
        this.buttonAdd = new System.Windows.Forms.Button();
        this.prefabList = new System.Windows.Forms.ListBox();
        this.childNameGroup.SuspendLayout();
        this.childrenGroup.SuspendLayout();
        this.prefabGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // ok
        // 
        this.ok.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.ok.Location = new System.Drawing.Point(484, 431);
        this.ok.Name = ObfuscatedStrings.DecodeString(960027164);
        this.ok.Size = new System.Drawing.Size(75, 23);
        this.ok.TabIndex = 27;
        this.ok.Text = ObfuscatedStrings.DecodeString(960028143);
        this.ok.UseVisualStyleBackColor = true;
        // 
        // cancel
        // 
        this.cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancel.Location = new System.Drawing.Point(565, 431);
        this.cancel.Name = ObfuscatedStrings.DecodeString(960013062);
        this.cancel.Size = new System.Drawing.Size(75, 23);
        this.cancel.TabIndex = 32;
        this.cancel.Text = ObfuscatedStrings.DecodeString(960013077);
        this.cancel.UseVisualStyleBackColor = true;
        // 
        // childNameGroup
        // 
        this.childNameGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.childNameGroup.Controls.Add(this.childName);
        this.childNameGroup.Controls.Add(this.propertyGrid);
        this.childNameGroup.Location = new System.Drawing.Point(280, 12);
        this.childNameGroup.Name = ObfuscatedStrings.DecodeString(960028149);
        this.childNameGroup.Size = new System.Drawing.Size(360, 413);
        this.childNameGroup.TabIndex = 28;
        this.childNameGroup.TabStop = false;
        this.childNameGroup.Text = ObfuscatedStrings.DecodeString(960024573);
        // 
        // childName
        // 
        this.childName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.childName.AutoSize = true;
        this.childName.Font = new System.Drawing.Font(ObfuscatedStrings.DecodeString(960013345), 12F, System.Drawing.FontStyle.Bold);
        this.childName.Location = new System.Drawing.Point(6, 16);
        this.childName.Name = ObfuscatedStrings.DecodeString(960028074);
        this.childName.Size = new System.Drawing.Size(224, 19);
        this.childName.TabIndex = 11;
        this.childName.Text = ObfuscatedStrings.DecodeString(960013320);
        // 
        // propertyGrid
        // 
        this.propertyGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.propertyGrid.Location = new System.Drawing.Point(7, 38);
        this.propertyGrid.Name = ObfuscatedStrings.DecodeString(960028047);
        this.propertyGrid.Size = new System.Drawing.Size(347, 369);
        this.propertyGrid.TabIndex = 5;
        this.propertyGrid.ToolbarVisible = false;
        this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
        // 
        // childrenGroup
        // 
        this.childrenGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.childrenGroup.Controls.Add(this.childrenList);
        this.childrenGroup.Controls.Add(this.childUp);
        this.childrenGroup.Controls.Add(this.childDown);
        this.childrenGroup.Controls.Add(this.childrenLabel);
        this.childrenGroup.Controls.Add(this.removeChild);
        this.childrenGroup.Location = new System.Drawing.Point(12, 239);
        this.childrenGroup.Name = ObfuscatedStrings.DecodeString(960028011);
        this.childrenGroup.Size = new System.Drawing.Size(262, 186);
        this.childrenGroup.TabIndex = 29;
        this.childrenGroup.TabStop = false;
        this.childrenGroup.Text = ObfuscatedStrings.DecodeString(960024521);
        // 
        // childrenList
        // 
        this.childrenList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.childrenList.FormattingEnabled = true;
        this.childrenList.IntegralHeight = false;
        this.childrenList.Location = new System.Drawing.Point(4, 32);
        this.childrenList.Name = ObfuscatedStrings.DecodeString(960027920);
        this.childrenList.Size = new System.Drawing.Size(252, 123);
        this.childrenList.SetAutoSorted(true);
        this.childrenList.TabIndex = 11;
        this.childrenList.SelectedIndexChanged += new System.EventHandler(this.childrenList_SelectedIndexChanged);
        // 
        // childUp
        // 
        this.childUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.childUp.Font = new System.Drawing.Font(ObfuscatedStrings.DecodeString(960013457), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.childUp.Location = new System.Drawing.Point(32, 158);
        this.childUp.Name = ObfuscatedStrings.DecodeString(960013419);
        this.childUp.Size = new System.Drawing.Size(22, 23);
        this.childUp.TabIndex = 10;
        this.childUp.Text = ObfuscatedStrings.DecodeString(960013382);
        this.childUp.UseVisualStyleBackColor = true;
        this.childUp.Click += new System.EventHandler(this.childUp_Click);
        // 
        // childDown
        // 
        this.childDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.childDown.Font = new System.Drawing.Font(ObfuscatedStrings.DecodeString(960013457), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.childDown.Location = new System.Drawing.Point(4, 158);
        this.childDown.Name = ObfuscatedStrings.DecodeString(960013391);
        this.childDown.Size = new System.Drawing.Size(22, 23);
        this.childDown.TabIndex = 9;
        this.childDown.Text = ObfuscatedStrings.DecodeString(960013400);
        this.childDown.UseVisualStyleBackColor = true;
        this.childDown.Click += new System.EventHandler(this.childDown_Click);
        // 
        // childrenLabel
        // 
        this.childrenLabel.AutoSize = true;
        this.childrenLabel.Location = new System.Drawing.Point(3, 16);
        this.childrenLabel.Name = ObfuscatedStrings.DecodeString(960027884);
        this.childrenLabel.Size = new System.Drawing.Size(190, 13);
        this.childrenLabel.TabIndex = 8;
        this.childrenLabel.Text = ObfuscatedStrings.DecodeString(960024492);
        // 
        // removeChild
        // 
        this.removeChild.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.removeChild.Location = new System.Drawing.Point(118, 157);
        this.removeChild.Name = ObfuscatedStrings.DecodeString(960027826);
        this.removeChild.Size = new System.Drawing.Size(138, 23);
        this.removeChild.TabIndex = 5;
        this.removeChild.Text = ObfuscatedStrings.DecodeString(960027777);
        this.removeChild.UseVisualStyleBackColor = true;
        this.removeChild.Click += new System.EventHandler(this.removeChild_Click);
        // 
        // prefabGroup
        // 
        this.prefabGroup.Controls.Add(this.buttonAdd);
        this.prefabGroup.Controls.Add(this.prefabList);
        this.prefabGroup.Location = new System.Drawing.Point(12, 12);
        this.prefabGroup.Name = ObfuscatedStrings.DecodeString(960027800);
        this.prefabGroup.Size = new System.Drawing.Size(262, 221);
        this.prefabGroup.TabIndex = 31;
        this.prefabGroup.TabStop = false;
        this.prefabGroup.Text = ObfuscatedStrings.DecodeString(960024479);
        // 
        // buttonAdd
        // 
        this.buttonAdd.Enabled = false;
        this.buttonAdd.Location = new System.Drawing.Point(4, 192);
        this.buttonAdd.Name = ObfuscatedStrings.DecodeString(960027735);
        this.buttonAdd.Size = new System.Drawing.Size(75, 23);
        this.buttonAdd.TabIndex = 1;
        this.buttonAdd.Text = ObfuscatedStrings.DecodeString(960027687);
        this.buttonAdd.UseVisualStyleBackColor = true;
        this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
        // 
        // prefabList
        // 
        this.prefabList.FormattingEnabled = true;
        this.prefabList.Location = new System.Drawing.Point(4, 16);
        this.prefabList.Name = ObfuscatedStrings.DecodeString(960021742);
        this.prefabList.Size = new System.Drawing.Size(252, 173);
        this.prefabList.TabIndex = 0;
        this.prefabList.SelectedIndexChanged += new System.EventHandler(this.prefabList_SelectedIndexChanged);
        this.prefabList.DoubleClick += new System.EventHandler(this.buttonAdd_Click);
        // 
        // EntityEditorForm
        // 
        this.AcceptButton = this.ok;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancel;
        this.ClientSize = new System.Drawing.Size(652, 466);
        this.Controls.Add(this.cancel);
        this.Controls.Add(this.childNameGroup);
        this.Controls.Add(this.ok);
        this.Controls.Add(this.childrenGroup);
        this.Controls.Add(this.prefabGroup);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(660, 500);
        this.Name = ObfuscatedStrings.DecodeString(960024425);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = ObfuscatedStrings.DecodeString(960024387);
        this.childNameGroup.ResumeLayout(false);
        this.childNameGroup.PerformLayout();
        this.childrenGroup.ResumeLayout(false);
        this.childrenGroup.PerformLayout();
        this.prefabGroup.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
