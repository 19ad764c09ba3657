/*
 * Shows the level upgrade actions for a game session as a checkable, sortable list. Upgrade runs
 * each checked action and then closes the dialog with OK. The status text and the Upgrade button's
 * enabled state follow the number of checked rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Yargis;

public sealed class UpgradeSelectionForm : Form
{
  private IContainer components;
  private Label lblStatus;
  private ListView lvChanges;
  private Button btnCancel;
  private Button btnUpgrade;
  private ColumnHeader colTarget;
  private ColumnHeader colVersion;
  private ColumnHeader colDescription;
  private Label lblChanges;

  public UpgradeSelectionForm(GameSession session)
  {
    InitializeComponent();
    List<YargisEditor.LevelUpgrade.UpgradeAction> actions = LevelUpgrader.CollectUpgradeActions(session);
    for (int i = 0; i < actions.Count; i++)
    {
      lvChanges.Items.Add(
        new ListViewItem(new string[] 
          { 
            actions[i].Target.ToString(), 
            actions[i].Version, 
            actions[i].Description 
          })
          {
            // Each row carries its action in Tag for the Upgrade click, and every row starts
            // checked.
            Tag = actions[i], 
            Checked = true 
          });
    }
    // The status text gets the row count and a singular or plural word chosen by whether the count
    // is 1.
    lblStatus.Text = string.Format(GameLanguage.LangCache["LEVEL_UPGRADE_STATUS"], lvChanges.Items.Count, (lvChanges.Items.Count == 1 ? GameLanguage.LangCache["SINGULAR"] : GameLanguage.LangCache["PLURAL"]));
    updateUI();
  }

  /// <summary>
  /// Index of the column that was clicked last. Column 0 is assumed at the start.
  /// </summary>
  int ColumnToSort = 0;

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    ComponentResourceManager resources = new ComponentResourceManager(typeof(UpgradeSelectionForm));
    lblStatus = new Label();
    lvChanges = new ListView();
    colTarget = new ColumnHeader();
    colVersion = new ColumnHeader();
    colDescription = new ColumnHeader();
    btnCancel = new Button();
    btnUpgrade = new Button();
    lblChanges = new Label();
    this.SuspendLayout();

    lblStatus.AutoSize = true;
    lblStatus.Location = new Point(13, 13);
    lblStatus.Name = ObfuscatedStrings.DecodeString(960013158);
    lblStatus.Size = new Size(213, 13);
    lblStatus.TabIndex = 0;
    lblStatus.Text = GameLanguage.LangCache["LEVEL_UPGRADE_STATUS"];

    lvChanges.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    lvChanges.CheckBoxes = true;
    lvChanges.Columns.AddRange(new ColumnHeader[] { colTarget, colVersion, colDescription });
    lvChanges.FullRowSelect = true;
    lvChanges.Location = new Point(16, 30);
    lvChanges.Name = ObfuscatedStrings.DecodeString(960013170);
    lvChanges.ShowGroups = false;
    lvChanges.Size = new Size(364, 295);
    lvChanges.TabIndex = 1;
    lvChanges.UseCompatibleStateImageBehavior = false;
    lvChanges.View = View.Details;
    lvChanges.ColumnClick += new ColumnClickEventHandler(lvChanges_ColumnClick);
    lvChanges.ItemChecked += new ItemCheckedEventHandler(lvChanges_ItemChecked);

    colTarget.Tag = string.Empty;
    colTarget.Text = ObfuscatedStrings.DecodeString(960013133);
    colTarget.Width = 90;

    colVersion.Tag = string.Empty;
    colVersion.Text = ObfuscatedStrings.DecodeString(960013150);
    colVersion.Width = 84;

    colDescription.Tag = string.Empty;
    colDescription.Text = ObfuscatedStrings.DecodeString(960013088);
    colDescription.Width = 240;

    btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    btnCancel.DialogResult = DialogResult.Cancel;
    btnCancel.Location = new Point(305, 331);
    btnCancel.Name = ObfuscatedStrings.DecodeString(960013062);
    btnCancel.Size = new Size(75, 23);
    btnCancel.TabIndex = 2;
    btnCancel.Text = ObfuscatedStrings.DecodeString(960013077);
    btnCancel.UseVisualStyleBackColor = true;

    btnUpgrade.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    btnUpgrade.Location = new Point(224, 331);
    btnUpgrade.Name = ObfuscatedStrings.DecodeString(960013031);
    btnUpgrade.Size = new Size(75, 23);
    btnUpgrade.TabIndex = 3;
    btnUpgrade.Text = ObfuscatedStrings.DecodeString(960013043);
    btnUpgrade.UseVisualStyleBackColor = true;
    btnUpgrade.Click += new EventHandler(btnUpgrade_Click);

    lblChanges.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    lblChanges.AutoSize = true;
    lblChanges.Location = new Point(13, 336);
    lblChanges.Name = ObfuscatedStrings.DecodeString(960012994);
    lblChanges.Size = new Size(69, 13);
    lblChanges.TabIndex = 4;
    lblChanges.Text = GameLanguage.LangCache["LEVEL_UPGRADE_STATUS2"];

    this.AcceptButton = btnUpgrade;
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.CancelButton = btnCancel;
    this.ClientSize = new Size(392, 366);
    this.Controls.Add(lblChanges);
    this.Controls.Add(btnUpgrade);
    this.Controls.Add(btnCancel);
    this.Controls.Add(lvChanges);
    this.Controls.Add(lblStatus);
    this.Icon = (Icon)resources.GetObject(ObfuscatedStrings.DecodeString(960012970));
    this.MinimizeBox = false;
    this.MinimumSize = new Size(300, 300);
    this.Name = ObfuscatedStrings.DecodeString(960012987);
    this.Text = ObfuscatedStrings.DecodeString(960012937);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  private void lvChanges_ColumnClick(object sender, ColumnClickEventArgs e)
  {
    // Clicking a new column sorts it ascending. Clicking the same column again flips between
    // ascending and descending.
    if (e.Column != ColumnToSort)
    {
      ColumnToSort = e.Column;
      lvChanges.Sorting = SortOrder.Ascending;
    }
    else if (lvChanges.Sorting == SortOrder.Ascending)
      lvChanges.Sorting = SortOrder.Descending;
    else
      lvChanges.Sorting = SortOrder.Ascending;

    ListViewNative.SetSortIcon(lvChanges, e.Column, lvChanges.Sorting);
    lvChanges.Sort();
    // The comparer is built from the clicked column and the order that was just chosen.
    lvChanges.ListViewItemSorter = new ListViewItemComparer(e.Column, lvChanges.Sorting);
  }

  private void lvChanges_ItemChecked(object sender, ItemCheckedEventArgs e)
  {
    updateUI();
  }

  private void updateUI()
  {
    try
    {
      // Any exception here is swallowed, so the label and button keep their previous state.
      lblChanges.Text = string.Format(GameLanguage.LangCache["LEVEL_UPGRADE_STATUS2"], lvChanges.CheckedItems.Count);
      // Upgrade is disabled while no row is checked.
      btnUpgrade.Enabled = !(lvChanges.CheckedItems.Count == 0);
    }
    catch
    { }
  }

  private void btnUpgrade_Click(object sender, EventArgs e)
  {
    // Actions run in the list's current order. Rows whose Tag is not an upgrade action are
    // skipped.
    for (int i = 0; i < lvChanges.CheckedItems.Count; i++)
    {
      YargisEditor.LevelUpgrade.UpgradeAction item = lvChanges.CheckedItems[i].Tag as YargisEditor.LevelUpgrade.UpgradeAction;
      if (item != null)
        item.Upgrade();
    }
    this.DialogResult = DialogResult.OK;
    this.Close();
  }
}
