/*
 * Lets the user edit an ordered collection of T in a dialog. SetData fills the left list with
 * candidates from EntitySelectionHelper and the right list with the incoming items. Buttons and
 * double-clicks then copy candidates across, remove assigned items and reorder them. GetValue
 * turns the right list, top to bottom, into a fresh List<T>.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;
using YargisEditor.PropertySupport;

/// <summary>
/// Two-list editor: the left list holds candidates of type T, the right the assigned items in
/// order.
/// </summary>
public sealed class CollectionEditorForm<T> : IValueForm
{
  /// <summary>
  /// Holds the value given to SetData until GetValue replaces it with the list it builds.
  /// </summary>
  object inValue;

  private IContainer components;
  private Button btnCancel;
  private Button btnOK;
  private ListBox listBoxAssigned;
  private ListBox listBoxAvailable;
  private Button btnAdd;
  private Label lblAssigned;
  private Label lblAvailable;
  private Button btnRemove;
  private SplitContainer splitContainer;
  private Button btnMoveDown;
  private Button btnMoveUp;

  public CollectionEditorForm()
  {
    InitializeComponent();
  }

  public override void SetData(ITypeDescriptorContext context, IWindowsFormsEditorService service, object value)
  {
    inValue = value;

    // Load all available items
    EntitySelectionHelper.FillListBox(listBoxAvailable, "", typeof(T), null, context.Instance, context);

    // Load inValue
    listBoxAssigned.Items.Clear();
    // The value must be a non-null sequence that converts to IEnumerable<object>. Items keep their
    // incoming order.
    foreach (object item in (IEnumerable<object>)value)
      listBoxAssigned.Items.Add(item);
  }

  /// <summary>
  /// Builds a new List of T each call; every assigned item must cast to T or the cast throws.
  /// </summary>
  public override object GetValue()
  {
    // Store all assigned items
    List<T> list = new List<T>();
    foreach (object item in listBoxAssigned.Items)
      list.Add((T)item);

    inValue = list;
    return inValue;
  }

  /// <summary>
  /// Adds the selected Object to the list of ListBoxAssigned.
  /// </summary>
  private void addSelected(object sender, EventArgs e)
  {
    // Candidates stay in the left list, so adding the same one twice puts duplicates in the
    // assigned list.
    if (listBoxAvailable.SelectedItem != null)
      listBoxAssigned.Items.Add(listBoxAvailable.SelectedItem);
  }

  /// <summary>
  /// Remove the highlighted Object from the list of ListBoxAssigned.
  /// </summary>
  private void removeSelected(object sender, EventArgs e)
  {
    // Items.Remove deletes the first entry equal to the selection, which is not always the
    // highlighted row when duplicates exist.
    if (listBoxAssigned.SelectedItem != null)
      listBoxAssigned.Items.Remove(listBoxAssigned.SelectedItem);
  }

  protected override void OnResize(EventArgs e)
  {
    base.OnResize(e);
    // Keeps both lists the same height after the form is resized.
    listBoxAvailable.Height = listBoxAssigned.Height;
  }

  private void moveUp(object sender, EventArgs e)
  {
    if (listBoxAssigned.SelectedItem != null)
    {
      // BeginUpdate/EndUpdate hide the moment between removal and reinsertion, so the list does
      // not flicker.
      listBoxAssigned.BeginUpdate();

      int id = listBoxAssigned.SelectedIndex;
      object item = listBoxAssigned.SelectedItem;

      listBoxAssigned.Items.RemoveAt(id);
      id--;

      // For example, index 2 goes back in at 1, while index 0 clamps to 0 and the item stays on
      // top. Reselecting it lets repeated clicks keep moving the same item.
      if (id < 0)
        id = 0;

      listBoxAssigned.Items.Insert(id, item);
      listBoxAssigned.SelectedItem = item;

      listBoxAssigned.EndUpdate();
    }
  }

  private void moveDown(object sender, EventArgs e)
  {
    if (listBoxAssigned.SelectedItem != null)
    {
      listBoxAssigned.BeginUpdate();

      int id = listBoxAssigned.SelectedIndex;
      object item = listBoxAssigned.SelectedItem;

      listBoxAssigned.Items.RemoveAt(id);
      id++;

      // After removal the count has dropped by one. With three items and the last one (index 2)
      // selected, id becomes 3, clamps to 2, and the item stays last.
      if (id > listBoxAssigned.Items.Count)
        id = listBoxAssigned.Items.Count;

      listBoxAssigned.Items.Insert(id, item);
      listBoxAssigned.SelectedItem = item;

      listBoxAssigned.EndUpdate();
    }
  }

  protected override void Dispose(bool disposing)
  {
    // The designer container is disposed only on an explicit Dispose, not during finalization.
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    btnCancel = new Button();
    btnOK = new Button();
    listBoxAssigned = new ListBox();
    listBoxAvailable = new ListBox();
    btnAdd = new Button();
    lblAssigned = new Label();
    lblAvailable = new Label();
    btnRemove = new Button();
    splitContainer = new SplitContainer();
    btnMoveDown = new Button();
    btnMoveUp = new Button();
    ((ISupportInitialize)splitContainer).BeginInit();
    splitContainer.Panel1.SuspendLayout();
    splitContainer.Panel2.SuspendLayout();
    splitContainer.SuspendLayout();
    this.SuspendLayout();

    btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    btnCancel.DialogResult = DialogResult.Cancel;
    btnCancel.Location = new Point(382, 281);
    btnCancel.Name = ObfuscatedStrings.DecodeString(960013062);
    btnCancel.Size = new Size(75, 23);
    btnCancel.TabIndex = 0;
    btnCancel.Text = ObfuscatedStrings.DecodeString(960021822);
    btnCancel.UseVisualStyleBackColor = true;

    btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    btnOK.DialogResult = DialogResult.OK;
    btnOK.Location = new Point(300, 281);
    btnOK.Name = ObfuscatedStrings.DecodeString(960027164);
    btnOK.Size = new Size(75, 23);
    btnOK.TabIndex = 1;
    btnOK.Text = ObfuscatedStrings.DecodeString(960021763);
    btnOK.UseVisualStyleBackColor = true;

    listBoxAssigned.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    listBoxAssigned.FormattingEnabled = true;
    listBoxAssigned.Location = new Point(1, 15);
    listBoxAssigned.Name = ObfuscatedStrings.DecodeString(960021768);
    listBoxAssigned.Size = new Size(219, 212);
    listBoxAssigned.TabIndex = 2;
    listBoxAssigned.DoubleClick += new EventHandler(removeSelected);

    listBoxAvailable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    listBoxAvailable.FormattingEnabled = true;
    listBoxAvailable.Location = new Point(0, 15);
    listBoxAvailable.Name = ObfuscatedStrings.DecodeString(960021742);
    listBoxAvailable.Size = new Size(224, 212);
    listBoxAvailable.Sorted = true;
    listBoxAvailable.TabIndex = 3;
    listBoxAvailable.DoubleClick += new EventHandler(addSelected);

    btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    btnAdd.Location = new Point(5, 233);
    btnAdd.Name = ObfuscatedStrings.DecodeString(960027735);
    btnAdd.Size = new Size(215, 23);
    btnAdd.TabIndex = 4;
    btnAdd.Text = ObfuscatedStrings.DecodeString(960021753);
    btnAdd.UseVisualStyleBackColor = true;
    btnAdd.Click += new EventHandler(addSelected);

    lblAssigned.AutoSize = true;
    lblAssigned.Location = new Point(3, -1);
    lblAssigned.Name = ObfuscatedStrings.DecodeString(960020875);
    lblAssigned.Size = new Size(64, 13);
    lblAssigned.TabIndex = 5;
    lblAssigned.Text = ObfuscatedStrings.DecodeString(960021713);

    lblAvailable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    lblAvailable.AutoSize = true;
    lblAvailable.Location = new Point(2, -1);
    lblAvailable.Name = ObfuscatedStrings.DecodeString(960020807);
    lblAvailable.Size = new Size(53, 13);
    lblAvailable.TabIndex = 6;
    lblAvailable.Text = ObfuscatedStrings.DecodeString(960021677);

    btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    btnRemove.Location = new Point(61, 233);
    btnRemove.Name = ObfuscatedStrings.DecodeString(960021690);
    btnRemove.Size = new Size(157, 23);
    btnRemove.TabIndex = 7;
    btnRemove.Text = ObfuscatedStrings.DecodeString(960021641);
    btnRemove.UseVisualStyleBackColor = true;
    btnRemove.Click += new EventHandler(removeSelected);

    splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    splitContainer.IsSplitterFixed = true;
    splitContainer.Location = new Point(10, 12);
    splitContainer.Name = ObfuscatedStrings.DecodeString(960021610);
    splitContainer.Panel1.Controls.Add(lblAvailable);
    splitContainer.Panel1.Controls.Add(listBoxAvailable);
    splitContainer.Panel1.Controls.Add(btnAdd);
    splitContainer.Panel2.Controls.Add(btnMoveDown);
    splitContainer.Panel2.Controls.Add(btnMoveUp);
    splitContainer.Panel2.Controls.Add(lblAssigned);
    splitContainer.Panel2.Controls.Add(listBoxAssigned);
    splitContainer.Panel2.Controls.Add(btnRemove);
    splitContainer.Size = new Size(450, 263);
    splitContainer.SplitterDistance = 225;
    splitContainer.TabIndex = 8;

    btnMoveDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    btnMoveDown.Font = new Font(ObfuscatedStrings.DecodeString(960013457), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
    btnMoveDown.Location = new Point(34, 233);
    btnMoveDown.Name = ObfuscatedStrings.DecodeString(960013419);
    btnMoveDown.Size = new Size(22, 23);
    btnMoveDown.TabIndex = 12;
    btnMoveDown.Text = ObfuscatedStrings.DecodeString(960013382);
    btnMoveDown.UseVisualStyleBackColor = true;
    btnMoveDown.Click += new EventHandler(moveDown);

    btnMoveUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    btnMoveUp.Font = new Font(ObfuscatedStrings.DecodeString(960013457), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
    btnMoveUp.Location = new Point(6, 233);
    btnMoveUp.Name = ObfuscatedStrings.DecodeString(960013391);
    btnMoveUp.Size = new Size(22, 23);
    btnMoveUp.TabIndex = 11;
    btnMoveUp.Text = ObfuscatedStrings.DecodeString(960013400);
    btnMoveUp.UseVisualStyleBackColor = true;
    btnMoveUp.Click += new EventHandler(moveUp);

    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.ClientSize = new Size(472, 316);
    this.Controls.Add(splitContainer);
    this.Controls.Add(btnOK);
    this.Controls.Add(btnCancel);
    this.MinimumSize = new Size(300, 320);
    this.Name = ObfuscatedStrings.DecodeString(960021572);
    this.Text = ObfuscatedStrings.DecodeString(960021599);
    splitContainer.Panel1.ResumeLayout(false);
    splitContainer.Panel1.PerformLayout();
    splitContainer.Panel2.ResumeLayout(false);
    splitContainer.Panel2.PerformLayout();
    ((ISupportInitialize)splitContainer).EndInit();
    splitContainer.ResumeLayout(false);
    this.ResumeLayout(false);
  }
}
