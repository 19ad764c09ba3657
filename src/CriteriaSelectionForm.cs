/*
 * Lets the user edit the criteria list of an EntitySelector or a ComponentSelector. SetData
 * records which kind of selector was passed in, scans assemblies for concrete types that fit
 * ICriteria of that element type, and rebuilds both lists. The add and remove handlers change the
 * selector's Criteria directly. GetValue then returns that same selector object. SetData must run
 * before any handler, because every handler branches on which of the two editing fields it left
 * non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using YargisEditor.PropertySupport;
using Yargis;
using Yargis.Components;
using YargisEditor.UI.Utility;
using YargisEditor.Properties;

/// <summary>
/// The editing form for CriteriaProperty and CriteriaCollectionProperty.
/// Varies accordingly to handle one or many ICriteria objects in the GUI.
/// </summary>
public sealed class CriteriaSelectionForm : IEditorForm
{
    #region Fields
    /// <summary>
    /// Set by SetData, which always clears both fields first and sets at most one of them, so at
    /// most one is non-null.
    /// </summary>
    private EntitySelector editingEntities;
    private ComponentSelector editingComponents;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label infoLabel;
    private System.Windows.Forms.Button okBtn;
    private TooltipListBox availableCritList;
    private System.Windows.Forms.Label availableLabel;
    private System.Windows.Forms.Button addBtn;
    private System.Windows.Forms.Button removeBtn;
    /// <summary>
    /// Holds the selector's actual criterion instances, unlike availableCritList, which holds
    /// NamedObject&lt;Type&gt; wrappers around types.
    /// </summary>
    private TooltipListBox selectedCritList;
    private System.Windows.Forms.PropertyGrid selectedGrid;
    private System.Windows.Forms.Label selectedLabel;
    #endregion

    #region Constructors

    public CriteriaSelectionForm()
    {
        this.InitializeComponent();

        // Both lists share one tooltip provider because ItemDescribedAs accepts either a wrapped
        // Type or a criterion instance.
        availableCritList.SetTooltipTextProvider(new ObjectToStringHandler(ItemDescribedAs));
        selectedCritList.SetTooltipTextProvider(new ObjectToStringHandler(ItemDescribedAs));
    }

    #endregion

    #region Member Functions

    //Sets the descriptive tag for available criteria lists.
    private string ItemDescribedAs(object item)
    {
        //Unbox it if we have to.
        NamedObject<Type> asNamed = item as NamedObject<Type>;

        // Unwraps entries from the available list so the wrapped Type is what gets inspected.
        if (asNamed != null)
            item = asNamed.BackingObject;

        if (item == null)
            return null;

        //Get the type.
        Type type = item as Type;
        // Entries from the selected list are instances, so their runtime class supplies the
        // attribute.
        if (type == null)
            type = item.GetType(); //Assume maybe it's a real object.

        //Set the description to the type's descriptive name, if they have it.
        object[] attrIter = type.GetCustomAttributes(typeof(CriteriaDescriptorAttribute), true);
        // Only exactly one CriteriaDescriptorAttribute gives a description; zero attributes fall
        // through to null.
        if (attrIter.Length == 1)
        {
            CriteriaDescriptorAttribute descAttr = attrIter[0] as CriteriaDescriptorAttribute;
            return descAttr.Description;
        }

        return null;
    }

    public override void SetData(ITypeDescriptorContext context, IWindowsFormsEditorService parentEditor, object value)
    {
        // Clearing both fields keeps the target of an earlier SetData call from leaking into this
        // one.
        editingEntities = null;
        editingComponents = null;

        Type type;
        Type typeArgument;

        //Get what we're editing.
        if (value is EntitySelector)
        {
            editingEntities = value as EntitySelector;

            //For Entity criteria, we pass in our entity type as the type parameter.
            type = typeof(Yargis.ICriteria<Entity>);
            // typeArgument is used later to close generic type definitions found in the scanned
            // assemblies.
            typeArgument = typeof(Entity);
        }
        else if (value is ComponentSelector)
        {
            editingComponents = value as ComponentSelector;

            //For component criteria, we pass in the component interface as the type parameter.
            type = typeof(Yargis.ICriteria<Yargis.Components.IEntityComponent>);
            typeArgument = typeof(Yargis.Components.IEntityComponent);
        }
        else
            throw new NotImplementedException("That editing object is not implemented.");

        // BeginUpdate keeps the list from redrawing on every Add while possibly many types are
        // inserted.
        availableCritList.BeginUpdate();
        availableCritList.Items.Clear();

        //Fill in the available criteria.
        for (int q = 0; q < ModLoader.SearchAssemblies.Count + 1; q++)
        {
            Assembly asm;
            // The loop runs Count + 1 times, and the extra last pass scans the assembly that
            // defines ICriteria<>. For example, with two search assemblies, q = 0 and 1 read those
            // assemblies and q = 2 reads the core one.
            if (q == ModLoader.SearchAssemblies.Count)
                asm = typeof(Yargis.ICriteria<>).Assembly;
            else
                asm = ModLoader.SearchAssemblies[q];

            foreach (Type criType in new List<Type>(asm.GetTypes()))
            {
                Type toAdd = criType;

                //Is it generic?
                if (toAdd.IsGenericTypeDefinition)
                {
                    try
                    {
                        // MakeGenericType throws ArgumentException when the definition takes a
                        // different number of type parameters or its constraints reject the
                        // argument. The exception is swallowed, so toAdd stays an open definition,
                        // which IsAssignableFrom below rejects.
                        toAdd = toAdd.MakeGenericType(typeArgument);
                    }
                    catch (ArgumentException) { }
                }

                if (type.IsAssignableFrom(toAdd))
                {
                    // Interfaces and abstract classes can satisfy IsAssignableFrom but cannot be
                    // instantiated, so they are left out of the list.
                    if (toAdd.IsAbstract)
                        continue;

                    // The type name is the fallback label. For a closed generic type it carries
                    // the backtick arity suffix, such as "Foo`1".
                    string desc = toAdd.Name;

                    //Look for a friendly name.
                    object[] attrIter = toAdd.GetCustomAttributes(typeof(CriteriaDescriptorAttribute), true);
                    // The setting is consulted only when the attribute exists and has a non-blank
                    // FriendlyName. For example, with friendly name "Is Alive" on type
                    // AliveCriteria, TypeAfterFriendly shows "Is Alive (AliveCriteria)", TypeOnly
                    // shows "AliveCriteria" and Default shows "Is Alive".
                    if (attrIter.Length == 1)
                    {
                        CriteriaDescriptorAttribute descAttr = attrIter[0] as CriteriaDescriptorAttribute;
                        if (!string.IsNullOrWhiteSpace(descAttr.FriendlyName))
                        {
                            switch (Settings.Default.Components_ListType)
                            {
                                case ComponentEditorDisplayMode.TypeAfterFriendly:
                                    desc = descAttr.FriendlyName + " (" + toAdd.Name + ")";
                                    break;
                                case ComponentEditorDisplayMode.TypeOnly:
                                    desc = toAdd.Name;
                                    break;

                                case ComponentEditorDisplayMode.Default:
                                default:
                                    desc = descAttr.FriendlyName;
                                    break;
                            }
                        }
                    }

                    availableCritList.Items.Add(new NamedObject<Type>(toAdd, desc));
                }
            }
        }

        // Turning on Sorted after all items are added orders them once by their displayed text.
        availableCritList.Sorted = true;

        availableCritList.EndUpdate();

        //Insert the current items.
        RefreshSelectedList();

        //We haven't changed anything.
        Changed = false;
    }

    /// <summary>
    /// Returns the same selector that was passed to SetData, already changed in place by the add
    /// and remove handlers. Returns null if SetData never succeeded.
    /// </summary>
    public override object GetValue()
    {
        //Return the item we're editing.
        if (editingEntities != null)
            return editingEntities;
        if (editingComponents != null)
            return editingComponents;
        
        return null;
    }

    //Handle the OK press.
    private void okBtn_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    //Handles the + button being pressed.
    private void addBtn_Click(object sender, EventArgs e)
    {
        // SelectedItem is null when nothing is chosen, for example when the list is double-clicked
        // with no selection.
        if (availableCritList.SelectedItem == null)
            return;

        //Get the type.
        Type toMake = (availableCritList.SelectedItem as YargisEditor.UI.Utility.NamedObject<Type>).BackingObject;
        object created = null;

        //Verify we can make the type.
        //If it's a generic type definition, don't worry about it.
        if (!toMake.IsGenericType)
        {
            // Closed generic types built in SetData also skip this check, because IsGenericType is
            // true for them as well as for open definitions.
            if
            (
                (editingEntities != null && !TypeExtensions.DerivesFromGenericOf(toMake, typeof(Yargis.ICriteria<>), typeof(Yargis.Entity)))
                ||
                (editingComponents != null && !TypeExtensions.DerivesFromGenericOf(toMake, typeof(Yargis.ICriteria<>), typeof(IEntityComponent)))
            )
            {
                MessageBox.Show(this, "The type specified is not a child of ICriteria<Entity>.", "Errod adding type", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
        }

        //Make it.
        //Casting here so we can get intelisense.
        if (editingEntities != null)
        {
            Yargis.ICriteria<Yargis.Entity> inst;
            // Entries closed in SetData are not definitions and take the else branch. This branch
            // only closes an open definition that reaches here.
            if (toMake.IsGenericTypeDefinition)
                inst = (Yargis.ICriteria<Yargis.Entity>)Activator.CreateInstance(toMake.MakeGenericType(typeof(Entity)));
            else
                inst = (Yargis.ICriteria<Yargis.Entity>)Activator.CreateInstance(toMake);

            ((Yargis.Selector<Yargis.Entity>)editingEntities).Add(inst);

            created = inst;
        }
        else if (editingComponents != null)
        {
            Yargis.ICriteria<Yargis.Components.IEntityComponent> inst;
            if (toMake.IsGenericTypeDefinition)
                inst = (Yargis.ICriteria<Yargis.Components.IEntityComponent>)Activator.CreateInstance(toMake.MakeGenericType(typeof(Yargis.Components.IEntityComponent)));
            else
                inst = (Yargis.ICriteria<Yargis.Components.IEntityComponent>)Activator.CreateInstance(toMake);

            ((Yargis.Selector<Yargis.Components.IEntityComponent>)editingComponents).Add(inst);

            created = inst;
        }

        //Insert it to the list.
        selectedCritList.Items.Insert(0, created);
        // Selecting the new instance raises SelectedIndexChanged, which enables the remove button
        // and shows the instance in the property grid.
        selectedCritList.SelectedItem = created;
    }

    //Handles the - button being pressed.
    private void removeBtn_Click(object sender, EventArgs e)
    {
        // SelectedItem is null on a double-click with nothing selected.
        if (selectedCritList.SelectedItem == null)
            return;

        //Remove the object.
        if (editingEntities != null)
            editingEntities.Criteria.Remove(selectedCritList.SelectedItem as Yargis.ICriteria<Yargis.Entity>);
        else if (editingComponents != null)
            editingComponents.Criteria.Remove(selectedCritList.SelectedItem as Yargis.ICriteria<Yargis.Components.IEntityComponent>);

        //Refresh.
        selectedCritList.SelectedIndex = -1;
        // Selection is cleared first so the grid stops showing the removed instance. The list is
        // then rebuilt from the selector's Criteria collection, so it reflects the removal.
        RefreshSelectedList();
    }

    //Refreshes the contents of the selected objects list.
    //This is for removing and potentially adding items.
    private void RefreshSelectedList()
    {
        // Clears the list and refills it in the Criteria collection's enumeration order.
        selectedCritList.BeginUpdate();
        selectedCritList.Items.Clear();

        if (editingEntities != null)
        {
            foreach (Yargis.ICriteria<Entity> crit in editingEntities.Criteria)
                selectedCritList.Items.Add(crit);
        }
        else if (editingComponents != null)
        {
            foreach (Yargis.ICriteria<IEntityComponent> crit in editingComponents.Criteria)
                selectedCritList.Items.Add(crit);
        }

        selectedCritList.EndUpdate();
    }

    /// <summary>
    /// Handles when we change the chosen object.
    /// </summary>
    private void selectedCritList_SelectedIndexChanged(object sender, EventArgs e)
    {
        removeBtn.Enabled = !(selectedCritList.SelectedIndex == -1);
        // Shows the chosen criterion for editing; a null item clears the grid.
        selectedGrid.SelectedObject = selectedCritList.SelectedItem;
    }

    /// <summary>
    /// Handles when we change the chosen available type.
    /// </summary>
    private void availableCritList_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The add button is enabled only while an available type is selected.
        addBtn.Enabled = !(availableCritList.SelectedIndex == -1);
    }

    /// <summary>
    /// Cleans up all resources used in the editing form.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Double-clicking the available list runs the add handler, and double-clicking the selected
    /// list runs the remove handler.
    /// </summary>
    private void InitializeComponent()
    {
        this.selectedLabel = new System.Windows.Forms.Label();
        this.selectedGrid = new System.Windows.Forms.PropertyGrid();
        this.selectedCritList = new TooltipListBox();
        this.removeBtn = new System.Windows.Forms.Button();
        this.addBtn = new System.Windows.Forms.Button();
        this.availableLabel = new System.Windows.Forms.Label();
        this.availableCritList = new TooltipListBox();
        this.okBtn = new System.Windows.Forms.Button();
        this.infoLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        //
        // selectedLabel
        //
        this.selectedLabel.AutoSize = true;
        this.selectedLabel.Location = new System.Drawing.Point(247, 9);
        this.selectedLabel.Name = "selectedLabel";
        this.selectedLabel.Size = new System.Drawing.Size(108, 13);
        this.selectedLabel.TabIndex = 8;
        this.selectedLabel.Text = "";
        //
        // selectedGrid
        //
        this.selectedGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.selectedGrid.Location = new System.Drawing.Point(407, 26);
        this.selectedGrid.Name = "selectedGrid";
        this.selectedGrid.Size = new System.Drawing.Size(173, 204);
        this.selectedGrid.TabIndex = 7;
        //
        // selectedCritList
        //
        this.selectedCritList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
        this.selectedCritList.FormattingEnabled = true;
        this.selectedCritList.IntegralHeight = false;
        this.selectedCritList.Location = new System.Drawing.Point(250, 26);
        this.selectedCritList.Name = "selectedCritList";
        this.selectedCritList.Size = new System.Drawing.Size(150, 212);
        this.selectedCritList.TabIndex = 6;
        this.selectedCritList.SelectedIndexChanged += new System.EventHandler(this.selectedCritList_SelectedIndexChanged);
        this.selectedCritList.DoubleClick += new System.EventHandler(this.removeBtn_Click);
        //
        // removeBtn
        //
        this.removeBtn.Enabled = false;
        this.removeBtn.Location = new System.Drawing.Point(169, 55);
        this.removeBtn.Name = "removeBtn";
        this.removeBtn.Size = new System.Drawing.Size(75, 23);
        this.removeBtn.TabIndex = 5;
        this.removeBtn.Text = "";
        this.removeBtn.UseVisualStyleBackColor = true;
        this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
        //
        // addBtn
        //
        this.addBtn.Enabled = false;
        this.addBtn.Location = new System.Drawing.Point(169, 26);
        this.addBtn.Name = "addBtn";
        this.addBtn.Size = new System.Drawing.Size(75, 23);
        this.addBtn.TabIndex = 4;
        this.addBtn.Text = "";
        this.addBtn.UseVisualStyleBackColor = true;
        this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
        //
        // availableLabel
        //
        this.availableLabel.AutoSize = true;
        this.availableLabel.Location = new System.Drawing.Point(13, 9);
        this.availableLabel.Name = "availableLabel";
        this.availableLabel.Size = new System.Drawing.Size(84, 13);
        this.availableLabel.TabIndex = 3;
        this.availableLabel.Text = "";
        //
        // availableCritList
        //
        this.availableCritList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
        this.availableCritList.FormattingEnabled = true;
        this.availableCritList.IntegralHeight = false;
        this.availableCritList.Location = new System.Drawing.Point(13, 26);
        this.availableCritList.Name = "availableCritList";
        this.availableCritList.Size = new System.Drawing.Size(150, 212);
        this.availableCritList.TabIndex = 2;
        this.availableCritList.SelectedIndexChanged += new System.EventHandler(this.availableCritList_SelectedIndexChanged);
        this.availableCritList.DoubleClick += new System.EventHandler(this.addBtn_Click);
        //
        // okBtn
        //
        this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okBtn.Location = new System.Drawing.Point(505, 236);
        this.okBtn.Name = "okBtn";
        this.okBtn.Size = new System.Drawing.Size(75, 23);
        this.okBtn.TabIndex = 1;
        this.okBtn.Text = "";
        this.okBtn.UseVisualStyleBackColor = true;
        this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
        //
        // infoLabel
        //
        this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.infoLabel.AutoSize = true;
        this.infoLabel.Location = new System.Drawing.Point(13, 241);
        this.infoLabel.Name = "infoLabel";
        this.infoLabel.Size = new System.Drawing.Size(164, 13);
        this.infoLabel.TabIndex = 0;
        this.infoLabel.Text = "";
        //
        // CriteriaSelectionForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BaseTitle = "";
        this.ChangedMessage = "";
        this.ClientSize = new System.Drawing.Size(592, 266);
        this.Controls.Add(this.selectedLabel);
        this.Controls.Add(this.selectedGrid);
        this.Controls.Add(this.selectedCritList);
        this.Controls.Add(this.removeBtn);
        this.Controls.Add(this.addBtn);
        this.Controls.Add(this.availableLabel);
        this.Controls.Add(this.availableCritList);
        this.Controls.Add(this.okBtn);
        this.Controls.Add(this.infoLabel);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(600, 300);
        this.Name = "CriteriaSelectionForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
