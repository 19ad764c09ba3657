/*
 * Drop-down picker used while editing a property. BeginEdit keeps the descriptor context, editor
 * service and current value, then fills a sorted list through EntitySelectionHelper by search text
 * and selected type. OK and double-click take the list selection, and Cancel restores the starting
 * value. All three close the drop-down through the editor service, or dispose the control when no
 * service was given. The none button only clears the value, and callers read the result with
 * GetEditedValue.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

public sealed class TypeSelectorControl : UserControl
{
    private IContainer components;

    private TextBox searchBox;

    private ListBox itemsList;

    private Button noneButton;

    private Button cancelButton;

    private Button okButton;

    private ToolTip toolTip;

    private Label searchLabel;

    private object selectedValue;

    /// <summary>
    /// Value at BeginEdit, restored by Cancel.
    /// </summary>
    private object originalValue;

    private ITypeDescriptorContext context;

    private IWindowsFormsEditorService editorService;

    private object instance;

    private Type selectedType;

    public TypeSelectorControl(Type type, bool showNone = true)
    {
        InitializeComponent();
        SetSelectedType(type);
        noneButton.Visible = showNone;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Double-click accepts only when the cursor is over an item's rectangle, not empty list space.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        searchBox = new TextBox();
        itemsList = new ListBox();
        noneButton = new Button();
        cancelButton = new Button();
        okButton = new Button();
        toolTip = new ToolTip(components);
        searchLabel = new Label();
        SuspendLayout();
        searchBox.Location = new Point(53, 0);
        searchBox.Name = "_search";
        searchBox.Size = new Size(186, 20);
        searchBox.TabIndex = 0;
        toolTip.SetToolTip(searchBox, "Search for something!");
        searchBox.TextChanged += UpdateItems;
        itemsList.FormattingEnabled = true;
        itemsList.Location = new Point(0, 27);
        itemsList.Name = "_items";
        itemsList.Size = new Size(239, 95);
        itemsList.Sorted = true;
        itemsList.TabIndex = 1;
        itemsList.SelectedValueChanged += delegate
        {
            if (itemsList.SelectedItems.Count == 1)
            {
                selectedValue = itemsList.SelectedItem;
            }
        };
        itemsList.DoubleClick += delegate(object sender, EventArgs args)
        {
            Point point = itemsList.PointToClient(Cursor.Position);
            for (int i = 0; i < itemsList.Items.Count; i++)
            {
                if (itemsList.GetItemRectangle(i).Contains(point))
                {
                    AcceptSelection(sender, args);
                    break;
                }
            }
        };
        noneButton.Location = new Point(84, 129);
        noneButton.Name = "_none";
        noneButton.Size = new Size(71, 23);
        noneButton.TabIndex = 3;
        noneButton.Text = "<none>";
        toolTip.SetToolTip(noneButton, "Clear the current effect (no effects)");
        noneButton.UseVisualStyleBackColor = true;
        noneButton.Click += delegate
        {
            itemsList.SelectedItem = null;
            selectedValue = null;
        };
        cancelButton.Location = new Point(161, 129);
        cancelButton.Name = "_cancel";
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 4;
        cancelButton.Text = "Cancel";
        toolTip.SetToolTip(cancelButton, "Cancel your choice (closes the window)");
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += delegate
        {
            selectedValue = originalValue;
            if (editorService != null)
            {
                editorService.CloseDropDown();
            }
            else
            {
                Dispose();
            }
        };
        okButton.Location = new Point(3, 129);
        okButton.Name = "_ok";
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 2;
        okButton.Text = "OK";
        toolTip.SetToolTip(okButton, "Set the value to what you've choosen");
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += AcceptSelection;
        searchLabel.AutoSize = true;
        searchLabel.Location = new Point(3, 3);
        searchLabel.Name = "_searching";
        searchLabel.Size = new Size(44, 13);
        searchLabel.TabIndex = 5;
        searchLabel.Text = "Search:";
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(searchLabel);
        base.Controls.Add(okButton);
        base.Controls.Add(cancelButton);
        base.Controls.Add(noneButton);
        base.Controls.Add(itemsList);
        base.Controls.Add(searchBox);
        base.Name = "EffectPickList";
        base.Size = new Size(239, 161);
        ResumeLayout(performLayout: false);
        PerformLayout();
    }

    public Type GetSelectedType()
    {
        return selectedType;
    }

    public void SetSelectedType(Type type)
    {
        selectedType = type;
    }

    public void BeginEdit(ITypeDescriptorContext typeContext, IWindowsFormsEditorService service, object value)
    {
        context = typeContext;
        editorService = service;
        selectedValue = value;
        originalValue = value;
        searchBox.Text = string.Empty;
        UpdateItems();
        instance = typeContext.Instance;
    }

    public object GetEditedValue()
    {
        return selectedValue;
    }

    private void AcceptSelection(object sender, EventArgs args)
    {
        // Takes the list selection directly, so with nothing selected the edited value becomes
        // null.
        selectedValue = itemsList.SelectedItem;
        if (editorService != null)
        {
            editorService.CloseDropDown();
        }
        else
        {
            Dispose();
        }
    }

    private void UpdateItems(object sender = null, EventArgs args = null)
    {
        EntitySelectionHelper.FillListBox(itemsList, searchBox.Text, GetSelectedType(), selectedValue, instance, context);
        // For types the helper can't list, both inputs are disabled and a placeholder row is
        // shown.
        if (!EntitySelectionHelper.HasItemsForType(GetSelectedType()))
        {
            searchBox.Enabled = false;
            itemsList.Enabled = false;
            itemsList.Items.Add("(Not Supported)");
        }
        else
        {
            searchBox.Enabled = true;
            itemsList.Enabled = true;
        }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        // Every show or hide resets the filter and rebuilds the list.
        searchBox.Text = string.Empty;
        UpdateItems();
    }
}
