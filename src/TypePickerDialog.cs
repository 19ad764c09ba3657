/*
 * Collects candidate types once, in the constructor, from the game library's assembly, the base
 * type's assembly and the mods' search assemblies. The search box then filters that fixed list on
 * every text change, keeping the current selection when it still matches. OK is enabled only while
 * an item is selected. OK or a double-click closes the dialog with DialogResult.OK, and the caller
 * then reads GetSelectedType.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Yargis;

/// <summary>
/// Picks a type from the game library and the mods' assemblies. Given a generic type definition
/// it offers the types that can be its type argument; given another type, the types assignable to
/// it; given none, every public type.
/// </summary>
public sealed class TypePickerDialog : Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label searchLabel;
    private System.Windows.Forms.TextBox searchBox;
    private System.Windows.Forms.ListBox typesList;
    private System.Windows.Forms.Button okBtn;
    private System.Windows.Forms.Button cancelBtn;

    /// <summary>
    /// Assigned only in the constructor; UpdateItems filters it but never rebuilds it, so
    /// assemblies loaded while the dialog is open are not offered.
    /// </summary>
    private List<Type> candidates;

    public TypePickerDialog()
        : this(null)
    {
    }

    public TypePickerDialog(Type baseType)
    {
        InitializeComponent();

        // Must be set before UpdateItems, which iterates it; with an empty search box that first
        // call lists every candidate.
        candidates = FindCandidates(baseType);
        UpdateItems(null, EventArgs.Empty);
    }

    /// <summary>
    /// The type selected in the list, or null.
    /// </summary>
    public Type GetSelectedType()
    {
        return typesList.SelectedItem as Type;
    }

    private static List<Type> FindCandidates(Type baseType)
    {
        // A set, so an assembly named twice (the base type may live in the game library) is
        // scanned once and yields no duplicate types.
        var assemblies = new HashSet<Assembly>();
        assemblies.Add(typeof(Entity).Assembly);
        if (baseType != null)
            assemblies.Add(baseType.Assembly);
        foreach (Assembly assembly in ModLoader.SearchAssemblies)
            assemblies.Add(assembly);

        var found = new List<Type>();
        foreach (Assembly assembly in assemblies)
        {
            foreach (Type type in GetLoadableTypes(assembly))
            {
                // Open generic types are skipped, since they can be neither picked nor used as a
                // type argument.
                if (!(type.IsPublic || type.IsNestedPublic) || type.ContainsGenericParameters)
                    continue;
                if (Fits(baseType, type))
                    found.Add(type);
            }
        }
        return found;
    }

    private static bool Fits(Type baseType, Type type)
    {
        if (baseType == null)
            return true;

        if (baseType.IsGenericTypeDefinition)
        {
            // Only one-parameter definitions such as List<> can take the picked type; a definition
            // like Dictionary<,> accepts nothing.
            if (baseType.GetGenericArguments().Length != 1)
                return false;
            try
            {
                // The caller makes the generic type with the picked type, so a type whose use
                // breaks the constraints is not offered.
                baseType.MakeGenericType(type);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        return baseType.IsAssignableFrom(type);
    }

    private static Type[] GetLoadableTypes(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            // When some types fail to load, GetTypes throws, but the exception still carries the
            // loaded types with nulls for the failed ones; dropping the nulls lets the rest be
            // offered.
            return Array.FindAll(e.Types, t => t != null);
        }
    }

    private void UpdateItems(object sender, EventArgs e)
    {
        // Case-insensitive substring match on the full name, e.g. "vec" matches any name
        // containing "Vector".
        string filter = searchBox.Text.Trim();
        // Read before Clear, which drops the selection.
        Type selected = GetSelectedType();

        typesList.BeginUpdate();
        typesList.Items.Clear();
        foreach (Type type in candidates)
        {
            if (filter.Length == 0 || type.FullName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                typesList.Items.Add(type);
        }
        // A selected type that the filter removed stays unselected, so the OK button is disabled
        // below.
        if (selected != null && typesList.Items.Contains(selected))
            typesList.SelectedItem = selected;
        typesList.EndUpdate();

        // Called directly so the OK button matches the refilled list, including on the
        // constructor's first call.
        UpdateButtons(null, EventArgs.Empty);
    }

    private void UpdateButtons(object sender, EventArgs e)
    {
        okBtn.Enabled = typesList.SelectedItem != null;
    }

    private void typesList_DoubleClick(object sender, EventArgs e)
    {
        // With nothing selected, a double-click does not close the dialog.
        if (typesList.SelectedItem != null)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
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
        this.searchLabel = new System.Windows.Forms.Label();
        this.searchBox = new System.Windows.Forms.TextBox();
        this.typesList = new System.Windows.Forms.ListBox();
        this.okBtn = new System.Windows.Forms.Button();
        this.cancelBtn = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        // searchLabel
        //
        this.searchLabel.AutoSize = true;
        this.searchLabel.Location = new System.Drawing.Point(12, 15);
        this.searchLabel.Name = "searchLabel";
        this.searchLabel.Size = new System.Drawing.Size(44, 13);
        this.searchLabel.TabIndex = 0;
        this.searchLabel.Text = "Search:";
        //
        // searchBox
        //
        this.searchBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.searchBox.Location = new System.Drawing.Point(62, 12);
        this.searchBox.Name = "searchBox";
        this.searchBox.Size = new System.Drawing.Size(310, 20);
        this.searchBox.TabIndex = 1;
        this.searchBox.TextChanged += new System.EventHandler(this.UpdateItems);
        //
        // typesList
        //
        this.typesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.typesList.FormattingEnabled = true;
        this.typesList.IntegralHeight = false;
        this.typesList.Location = new System.Drawing.Point(12, 38);
        this.typesList.Name = "typesList";
        this.typesList.Size = new System.Drawing.Size(360, 262);
        this.typesList.Sorted = true;
        this.typesList.TabIndex = 2;
        this.typesList.SelectedIndexChanged += new System.EventHandler(this.UpdateButtons);
        this.typesList.DoubleClick += new System.EventHandler(this.typesList_DoubleClick);
        //
        // okBtn
        //
        this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okBtn.Enabled = false;
        this.okBtn.Location = new System.Drawing.Point(216, 306);
        this.okBtn.Name = "okBtn";
        this.okBtn.Size = new System.Drawing.Size(75, 23);
        this.okBtn.TabIndex = 3;
        this.okBtn.Text = "OK";
        this.okBtn.UseVisualStyleBackColor = true;
        //
        // cancelBtn
        //
        this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelBtn.Location = new System.Drawing.Point(297, 306);
        this.cancelBtn.Name = "cancelBtn";
        this.cancelBtn.Size = new System.Drawing.Size(75, 23);
        this.cancelBtn.TabIndex = 4;
        this.cancelBtn.Text = "Cancel";
        this.cancelBtn.UseVisualStyleBackColor = true;
        //
        // TypePickerDialog
        //
        this.AcceptButton = this.okBtn;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelBtn;
        this.ClientSize = new System.Drawing.Size(384, 341);
        this.Controls.Add(this.cancelBtn);
        this.Controls.Add(this.okBtn);
        this.Controls.Add(this.typesList);
        this.Controls.Add(this.searchBox);
        this.Controls.Add(this.searchLabel);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(300, 200);
        this.Name = "TypePickerDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Select Type";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
