/*
 * Lets the user edit the component list of the entity instance that SetData obtains from
 * CreateInstance on the passed entity. SetData fills the attached-components list, builds the
 * catalogue of addable component types by reflection and points the preview panel at that
 * instance. The user adds types from the catalogue, removes or reorders components, or edits them
 * in the property grid. Each such edit sets Changed and refreshes the list, grid or preview, and
 * GetValue returns the edited instance. Window size and position are restored in OnLoad and saved
 * in OnFormClosed, and list shortcuts copy, cut and paste components as serialized text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using YargisEditor;
using YargisEditor.PropertySupport;
using Yargis;
using Yargis.Components;
using Properties = YargisEditor.Properties;

/// <summary>
/// Editor form for editing entity templates.
/// </summary>
public sealed class ComponentEditorForm : IEditorForm {

    /// <summary>
    /// Owns the tooltip created in InitializeComponent, and Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox editGroup;
    private System.Windows.Forms.Label labelSelectedComponent;
    private System.Windows.Forms.PropertyGrid availComponentsProperties;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Label labelComponents;
    private System.Windows.Forms.Button moveUpButton;
    private System.Windows.Forms.GroupBox componentsGroup;
    /// <summary>
    /// Holds the components attached to the edited entity; it allows extended multi-selection and
    /// keeps itself sorted.
    /// </summary>
    private SortedListBox availComponents;
    private System.Windows.Forms.Button moveDownButton;
    private System.Windows.Forms.Button removeComponent;
    private System.Windows.Forms.GroupBox availableGroup;
    private System.Windows.Forms.Button addCompButton;
    /// <summary>
    /// Catalogue of component types that can be added; each item's Tag holds the Type that
    /// AddNewComponent instantiates.
    /// </summary>
    private System.Windows.Forms.ListView avalChoices;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.GroupBox previewGroup;
    private System.Windows.Forms.Button buttonCancel;
    private ComponentEditorPanel previewPanel;
    private System.Windows.Forms.ColumnHeader columnName;
    private System.Windows.Forms.ColumnHeader columnCategory;
    private System.Windows.Forms.ColumnHeader columnDescription;
    private System.Windows.Forms.Label labelMove;
    private IWindowsFormsEditorService m_editorService;
    /// <summary>
    /// Holds the column and direction used by avalChoices.Sort; FillAvailComponents resets it to
    /// column 0 ascending, and header clicks change it.
    /// </summary>
    private ListViewItemSorter listViewSorter;
    /// <summary>
    /// Instance set in SetData; every edit in this form targets it, and GetValue returns it.
    /// </summary>
    private Entity m_editedEntity;

    /// <summary>
    /// Creates an instance of the Component Editor form.
    /// </summary>
    public ComponentEditorForm()
        : base() {

        InitializeComponent();
        // Cancel is the default result, so closing the form by any route other than OK reports
        // Cancel.
        DialogResult = System.Windows.Forms.DialogResult.Cancel;
        ChangedMessage = Strings.ComponentEditorChangedMessage;
        listViewSorter = new ListViewItemSorter();
        // Installs the sorter so later avalChoices.Sort calls use its column and order.
        avalChoices.ListViewItemSorter = listViewSorter;
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing) {
        // Managed children are released only on an explicit dispose, not during finalization.
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// The Add button's Click is wired to the same handler as a double-click on the catalogue. The
    /// preview panel starts with no render context or graph root until SetData supplies them.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.editGroup = new System.Windows.Forms.GroupBox();
        this.labelSelectedComponent = new System.Windows.Forms.Label();
        this.availComponentsProperties = new System.Windows.Forms.PropertyGrid();
        this.componentsGroup = new System.Windows.Forms.GroupBox();
        this.labelMove = new System.Windows.Forms.Label();
        this.availComponents = new SortedListBox();
        this.moveDownButton = new System.Windows.Forms.Button();
        this.moveUpButton = new System.Windows.Forms.Button();
        this.labelComponents = new System.Windows.Forms.Label();
        this.removeComponent = new System.Windows.Forms.Button();
        this.availableGroup = new System.Windows.Forms.GroupBox();
        this.addCompButton = new System.Windows.Forms.Button();
        this.avalChoices = new System.Windows.Forms.ListView();
        this.columnName = new System.Windows.Forms.ColumnHeader();
        this.columnCategory = new System.Windows.Forms.ColumnHeader();
        this.columnDescription = new System.Windows.Forms.ColumnHeader();
        this.previewGroup = new System.Windows.Forms.GroupBox();
        this.previewPanel = new ComponentEditorPanel();
        this.editGroup.SuspendLayout();
        this.componentsGroup.SuspendLayout();
        this.availableGroup.SuspendLayout();
        this.previewGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // buttonOK
        // 
        this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonOK.Location = new System.Drawing.Point(897, 431);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new System.Drawing.Size(75, 23);
        this.buttonOK.TabIndex = 27;
        this.buttonOK.Text = "OK";
        this.buttonOK.UseVisualStyleBackColor = true;
        // 
        // buttonCancel
        // 
        this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(978, 431);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.buttonCancel.TabIndex = 32;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        // 
        // editGroup
        // 
        this.editGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.editGroup.Controls.Add(this.labelSelectedComponent);
        this.editGroup.Controls.Add(this.availComponentsProperties);
        this.editGroup.Location = new System.Drawing.Point(300, 12);
        this.editGroup.Name = "editGroup";
        this.editGroup.Size = new System.Drawing.Size(266, 413);
        this.editGroup.TabIndex = 28;
        this.editGroup.TabStop = false;
        this.editGroup.Text = "Component Properties";
        // 
        // labelSelectedComponent
        // 
        this.labelSelectedComponent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.labelSelectedComponent.AutoSize = true;
        this.labelSelectedComponent.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
        this.labelSelectedComponent.Location = new System.Drawing.Point(6, 16);
        this.labelSelectedComponent.Name = "labelSelectedComponent";
        this.labelSelectedComponent.Size = new System.Drawing.Size(224, 19);
        this.labelSelectedComponent.TabIndex = 11;
        this.labelSelectedComponent.Text = "Selected Component";
        // 
        // availComponentsProperties
        // 
        this.availComponentsProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.availComponentsProperties.Location = new System.Drawing.Point(7, 38);
        this.availComponentsProperties.Name = "availComponentsProperties";
        this.availComponentsProperties.Size = new System.Drawing.Size(253, 369);
        this.availComponentsProperties.TabIndex = 5;
        this.availComponentsProperties.ToolbarVisible = false;
        this.availComponentsProperties.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.availComponentsProperties_PropertyValueChanged);
        // 
        // componentsGroup
        // 
        this.componentsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)));
        this.componentsGroup.Controls.Add(this.labelMove);
        this.componentsGroup.Controls.Add(this.availComponents);
        this.componentsGroup.Controls.Add(this.moveDownButton);
        this.componentsGroup.Controls.Add(this.moveUpButton);
        this.componentsGroup.Controls.Add(this.labelComponents);
        this.componentsGroup.Controls.Add(this.removeComponent);
        this.componentsGroup.Location = new System.Drawing.Point(12, 239);
        this.componentsGroup.Name = "componentsGroup";
        this.componentsGroup.Size = new System.Drawing.Size(282, 186);
        this.componentsGroup.TabIndex = 29;
        this.componentsGroup.TabStop = false;
        this.componentsGroup.Text = "Entity Components";
        // 
        // labelMove
        // 
        this.labelMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.labelMove.AutoSize = true;
        this.labelMove.Location = new System.Drawing.Point(60, 162);
        this.labelMove.Name = "labelMove";
        this.labelMove.Size = new System.Drawing.Size(109, 13);
        this.labelMove.TabIndex = 12;
        this.labelMove.Text = "Move selected item";
        // 
        // availComponents
        // 
        this.availComponents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.availComponents.FormattingEnabled = true;
        this.availComponents.IntegralHeight = false;
        this.availComponents.Location = new System.Drawing.Point(4, 32);
        this.availComponents.Name = "availComponents";
        this.availComponents.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        this.availComponents.Size = new System.Drawing.Size(272, 121);
        this.availComponents.SetAutoSorted(true);
        this.availComponents.TabIndex = 11;
        this.availComponents.SelectedIndexChanged += new System.EventHandler(this.availComponents_SelectedIndexChanged);
        this.availComponents.KeyDown += new System.Windows.Forms.KeyEventHandler(this.availComponents_KeyDown);
        // 
        // moveDownButton
        // 
        this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.moveDownButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.moveDownButton.Location = new System.Drawing.Point(32, 158);
        this.moveDownButton.Name = "moveDownButton";
        this.moveDownButton.Size = new System.Drawing.Size(22, 23);
        this.moveDownButton.TabIndex = 10;
        this.moveDownButton.Text = "▼";
        this.moveDownButton.UseVisualStyleBackColor = true;
        this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
        // 
        // moveUpButton
        // 
        this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.moveUpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.moveUpButton.Location = new System.Drawing.Point(4, 158);
        this.moveUpButton.Name = "moveUpButton";
        this.moveUpButton.Size = new System.Drawing.Size(22, 23);
        this.moveUpButton.TabIndex = 9;
        this.moveUpButton.Text = "▲";
        this.moveUpButton.UseVisualStyleBackColor = true;
        this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
        // 
        // labelComponents
        // 
        this.labelComponents.AutoSize = true;
        this.labelComponents.Location = new System.Drawing.Point(3, 16);
        this.labelComponents.Name = "labelComponents";
        this.labelComponents.Size = new System.Drawing.Size(218, 13);
        this.labelComponents.TabIndex = 8;
        this.labelComponents.Text = "Components attached to the entity:";
        // 
        // removeComponent
        // 
        this.removeComponent.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.removeComponent.Location = new System.Drawing.Point(175, 157);
        this.removeComponent.Name = "removeComponent";
        this.removeComponent.Size = new System.Drawing.Size(101, 23);
        this.removeComponent.TabIndex = 5;
        this.removeComponent.Text = "Remove Selected";
        this.removeComponent.UseVisualStyleBackColor = true;
        this.removeComponent.Click += new System.EventHandler(this.removeComponent_Click);
        // 
        // availableGroup
        // 
        this.availableGroup.Controls.Add(this.addCompButton);
        this.availableGroup.Controls.Add(this.avalChoices);
        this.availableGroup.Location = new System.Drawing.Point(12, 12);
        this.availableGroup.Name = "availableGroup";
        this.availableGroup.Size = new System.Drawing.Size(282, 221);
        this.availableGroup.TabIndex = 31;
        this.availableGroup.TabStop = false;
        this.availableGroup.Text = "Available Components";
        // 
        // addCompButton
        // 
        this.addCompButton.Enabled = false;
        this.addCompButton.Location = new System.Drawing.Point(4, 192);
        this.addCompButton.Name = "addCompButton";
        this.addCompButton.Size = new System.Drawing.Size(75, 23);
        this.addCompButton.TabIndex = 1;
        this.addCompButton.Text = "Add";
        this.addCompButton.UseVisualStyleBackColor = true;
        this.addCompButton.Click += new System.EventHandler(this.avalChoices_DoubleClick);
        // 
        // avalChoices
        // 
        this.avalChoices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnName,
        this.columnCategory,
        this.columnDescription});
        this.avalChoices.FullRowSelect = true;
        this.avalChoices.Location = new System.Drawing.Point(4, 16);
        this.avalChoices.MultiSelect = false;
        this.avalChoices.Name = "avalChoices";
        this.avalChoices.ShowGroups = false;
        this.avalChoices.Size = new System.Drawing.Size(272, 173);
        this.avalChoices.Sorting = System.Windows.Forms.SortOrder.Ascending;
        this.avalChoices.TabIndex = 0;
        this.avalChoices.UseCompatibleStateImageBehavior = false;
        this.avalChoices.View = System.Windows.Forms.View.Details;
        this.avalChoices.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.avalChoices_ColumnClick);
        this.avalChoices.SelectedIndexChanged += new System.EventHandler(this.avalChoices_SelectedIndexChanged);
        this.avalChoices.DoubleClick += new System.EventHandler(this.avalChoices_DoubleClick);
        // 
        // columnName
        // 
        this.columnName.Text = "Name";
        this.columnName.Width = 90;
        // 
        // columnCategory
        // 
        this.columnCategory.Text = "Category";
        // 
        // columnDescription
        // 
        this.columnDescription.Text = "Description";
        this.columnDescription.Width = 300;
        // 
        // previewGroup
        // 
        this.previewGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.previewGroup.Controls.Add(this.previewPanel);
        this.previewGroup.Location = new System.Drawing.Point(572, 12);
        this.previewGroup.Name = "previewGroup";
        this.previewGroup.Size = new System.Drawing.Size(487, 413);
        this.previewGroup.TabIndex = 30;
        this.previewGroup.TabStop = false;
        this.previewGroup.Text = "Preview";
        // 
        // previewPanel
        // 
        this.previewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.previewPanel.SetRenderContextInstance(null);
        this.previewPanel.Location = new System.Drawing.Point(6, 16);
        this.previewPanel.MinimumSize = new System.Drawing.Size(467, 100);
        this.previewPanel.Name = "labelGraph";
        this.previewPanel.SetGraphRoot(null);
        this.previewPanel.Size = new System.Drawing.Size(475, 387);
        this.previewPanel.TabIndex = 0;
        // 
        // ComponentEditorForm
        // 
        this.AcceptButton = this.buttonOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(1062, 473);
        this.Controls.Add(this.buttonCancel);
        this.Controls.Add(this.editGroup);
        this.Controls.Add(this.buttonOK);
        this.Controls.Add(this.componentsGroup);
        this.Controls.Add(this.availableGroup);
        this.Controls.Add(this.previewGroup);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(1070, 500);
        this.Name = "ComponentEditorForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "Component Editor";
        this.editGroup.ResumeLayout(false);
        this.editGroup.PerformLayout();
        this.componentsGroup.ResumeLayout(false);
        this.componentsGroup.PerformLayout();
        this.availableGroup.ResumeLayout(false);
        this.previewGroup.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Gets the entity being edited.
    /// </summary>
    public Entity GetEntity() {
        return m_editedEntity;
    }
    protected void SetEntity(Entity e) {
        m_editedEntity = e;
    }
    
    /// <summary>
    /// Null when nothing is selected; with several items selected, SelectedItem returns the first
    /// of them.
    /// </summary>
    private EntityComponent SelectedComponent {
        get { return availComponents.SelectedItem as EntityComponent; }
    }

    /// <summary>
    /// Builds a new list on every access, so it is never null and is empty when nothing is
    /// selected; repeated reads inside one handler each rebuild it.
    /// </summary>
    private ComponentList SelectedComponents {
        get {
            ComponentList cl = new ComponentList();
            foreach (object item in availComponents.SelectedItems) {
                cl.Add(item as EntityComponent);
            }
            return cl;
        }
    }        

    /// <inheritdoc/>
    protected override void OnLoad(EventArgs e) {
        base.OnLoad(e);
        // One-time enlargement to three quarters of the screen's working area, dividing before
        // multiplying. For a 1920x1040 area, 1920/4*3 = 1440 and 1040/4*3 = 780. The flag is then
        // cleared so later openings take the saved-size branch.
        if (Properties.Settings.Default.View_ComponentEditorSizeUp) {
            var currScreen = Screen.FromControl(this);
            this.Width = currScreen.WorkingArea.Width / 4 * 3;
            this.Height = currScreen.WorkingArea.Height / 4 * 3;
            Properties.Settings.Default.View_ComponentEditorSizeUp = false;
        } else if (Properties.Settings.Default.View_ComponentEditorSaveSizeLoc && WindowLocationValid()) {
            // Saved bounds are used only when they overlap some screen, so the window cannot
            // reopen where no monitor shows it.
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Size = Properties.Settings.Default.View_ComponentEditorLastSize;
            this.Location = Properties.Settings.Default.View_ComponentEditorLastLocation;
            this.WindowState = Properties.Settings.Default.View_ComponentEditorLastMaximized
                ? System.Windows.Forms.FormWindowState.Maximized
                : System.Windows.Forms.FormWindowState.Normal;
        }
    }

    /// <inheritdoc/>
    protected override void OnFormClosed(FormClosedEventArgs e) {
        base.OnFormClosed(e);
        // Size, location and maximized state are written back only when saving is enabled; OnLoad
        // reads the same three settings.
        if (Properties.Settings.Default.View_ComponentEditorSaveSizeLoc) {
            Properties.Settings.Default.View_ComponentEditorLastSize = this.Size;
            Properties.Settings.Default.View_ComponentEditorLastLocation = this.Location;
            Properties.Settings.Default.View_ComponentEditorLastMaximized = this.WindowState == FormWindowState.Maximized;
        }
    }

    /// <summary>
    /// Returns true if the saved rectangle overlaps any screen's working area, even by one pixel;
    /// false when no screen overlaps it.
    /// </summary>
    private bool WindowLocationValid() {
        Rectangle formRectangle = new Rectangle(Properties.Settings.Default.View_ComponentEditorLastLocation, Properties.Settings.Default.View_ComponentEditorLastSize);

        // Check if the form's bounding rectangle intersects with any of the screen rectangles.
        foreach (Screen screen in Screen.AllScreens) {
            if (screen.WorkingArea.IntersectsWith(formRectangle))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Provides the property sheet with data.
    /// </summary>
    /// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that can be used to obtain metadata from a container.</param>
    /// <param name="edSvc">An <see cref="T:System.Windows.Forms.Design.IWindowsFormsEditorService"/> that can be used to display a Windows-based user interface.</param>
    /// <param name="value">The entity to be edited</param>
    public override void SetData(ITypeDescriptorContext context, IWindowsFormsEditorService edSvc, object value) {

        // This static flag changes how every EntityComponent renders its text. It is set before
        // the list is filled, and is true only in the Default display mode.
        EntityComponent.ToStringWithFriendly = Properties.Settings.Default.Components_ListType == ComponentEditorDisplayMode.Default;
        // The value is cast with as, so a value that is not an Entity fails here with a null
        // reference. Edits below go to the returned instance, not to value itself.
        SetEntity((value as Entity).CreateInstance());
        // Releases the run-time state of the new instance's components (the components and their
        // data stay) before the list and preview are filled from it.
        GetEntity().Components.Destroy();

        m_editorService = edSvc;
        // The title is the editor prefix followed by the entity's name.
        BaseTitle = String.Concat(Strings.ComponentsEditorTitle, GetEntity().Name);
        // Changed starts false on each SetData call; only the editing handlers below set it true.
        Changed = false;
        UpdateComponentList();
        // Gives the grid's help area the same background as the grid.
        availComponentsProperties.HelpBackColor = availComponentsProperties.BackColor;
        FillAvailComponents();
        // The preview renders the edited instance; the graph root is cleared, then transforms and
        // the graph are rebuilt.
        previewPanel.SetRenderContextInstance(GetEntity());
        previewPanel.SetGraphRoot(null);
        previewPanel.RefreshTransformList();
        previewPanel.RefreshGraph();
    }

    /// <summary>
    /// Gets the data updated.
    /// </summary>
    /// <returns>The new entity.</returns>
    public override object GetValue() {
        return GetEntity();
    }

#region Component editing

    /// <summary>
    /// Rebuilds the list from the entity's component collection, which clears the selection. Move
    /// handlers reselect their item afterwards. The selection handler is called directly because
    /// clearing items may not raise an event, and the buttons, grid and preview must still be
    /// resynced.
    /// </summary>
    private void UpdateComponentList() {
        availComponents.BeginUpdate();
        availComponents.Items.Clear();
        foreach (EntityComponent c in GetEntity().Components) {
            availComponents.Items.Add(c);
        }
        availComponents.EndUpdate();
        availComponents_SelectedIndexChanged(null, null);
        previewPanel.RefreshGraph();
    }

    /// <summary>
    /// Scans the assembly that defines EntityComponent plus ModLoader.SearchAssemblies. The HashSet
    /// prevents an assembly listed twice from adding its types twice.
    /// </summary>
    private void FillAvailComponents() {
        ComponentDescriptorAttribute desc;
        string outputName;
        string category;
        string description;
        var assemblies = new HashSet<Assembly>();

        var compType = typeof(EntityComponent);

        assemblies.Add(compType.Assembly);

        foreach (var assembly in ModLoader.SearchAssemblies) {
            assemblies.Add(assembly);
        }

        bool addIt;
        BrowsableAttribute browsableAttr;

        avalChoices.BeginUpdate();
        foreach (var assembly in assemblies) {
            foreach (var type in assembly.GetTypes()) {
                // IsSubclassOf excludes EntityComponent itself but includes indirect subclasses,
                // and abstract types cannot be created, so they are skipped.
                if (type.IsSubclassOf(compType) && !type.IsAbstract) {
                    addIt = true;
                    // A BrowsableAttribute declared directly on the type with Browsable false
                    // hides it; inherited attributes are not consulted.
                    foreach (var attrib in type.GetCustomAttributes(typeof(BrowsableAttribute), false)) {
                        browsableAttr = attrib as BrowsableAttribute;
                        if (browsableAttr != null && !browsableAttr.Browsable) {
                            addIt = false;
                            break;
                        }
                    }
                    if (addIt) {
                        category = String.Empty;
                        outputName = type.Name;
                        description = String.Empty;
                        // Without a descriptor, the row shows the type name with an empty category
                        // and description; with several descriptors, only the first is used.
                        var attribs = type.GetCustomAttributes(typeof(ComponentDescriptorAttribute), false);
                        if (attribs.Length > 0) {
                            desc = attribs[0] as ComponentDescriptorAttribute;
                            category = desc.ComponentCategory.ToString();
                            description = desc.Description;
                            // For friendly name "Sprite Renderer" on type SpriteComponent,
                            // TypeAfterFriendly shows "Sprite Renderer (SpriteComponent)",
                            // TypeOnly shows "SpriteComponent" and any other mode shows "Sprite
                            // Renderer". A blank friendly name keeps the type name.
                            if (!String.IsNullOrWhiteSpace(desc.FriendlyName)) {
                                switch (Properties.Settings.Default.Components_ListType) {
                                    case ComponentEditorDisplayMode.TypeAfterFriendly:
                                        outputName = desc.FriendlyName + " (" + type.Name + ")";
                                        break;
                                    case ComponentEditorDisplayMode.TypeOnly:
                                        outputName = type.Name;
                                        break;
                                    default:
                                        outputName = desc.FriendlyName;
                                        break;
                                }
                            }
                        }
                        avalChoices.Items.Add(new ListViewItem(new string[] { outputName, category, description }) { Tag = type } );
                    }
                }
            }
        }

        // Resets the sort to the Name column ascending before the initial sort.
        listViewSorter.SetSortColumn(0);
        listViewSorter.SetSortOrder(SortOrder.Ascending);

        avalChoices.Sort();
        avalChoices.EndUpdate();
    }

    /// <summary>
    /// Remove works on any selection, but moving needs exactly one item. The property group is
    /// disabled when nothing is selected.
    /// </summary>
    private void availComponents_SelectedIndexChanged(object sender, EventArgs e) {
        var selCount = availComponents.SelectedItems.Count;
        removeComponent.Enabled = selCount > 0;
        moveUpButton.Enabled = selCount == 1;
        moveDownButton.Enabled = selCount == 1;

        editGroup.Enabled = selCount > 0;

        // SelectedComponents is never null, so OnSerialize always runs on the current selection
        // before the grid and preview show it.
        if (SelectedComponents != null) {
            SelectedComponents.OnSerialize();
        }
        
        if (selCount > 1) {
            labelSelectedComponent.Text = selCount + Strings.ComponentsEditorMultipleComponents;
        } else if (selCount == 1) {
            labelSelectedComponent.Text = SelectedComponent.ToString();
        } else {
            labelSelectedComponent.Text = String.Empty;
        }

        // Several components go to SelectedObjects so the grid shows their shared properties. One
        // component or none goes to SelectedObject, where null clears the grid.
        if (selCount > 1) {
            availComponentsProperties.SelectedObjects = SelectedComponents.ToArray();
        } else {
            availComponentsProperties.SelectedObject = SelectedComponent;
        }
        previewPanel.SetSelectedComponents(SelectedComponents);
        previewPanel.RefreshGraph();
    }

    /// <summary>
    /// Removes every selected component from the entity, then rebuilds the list, which leaves
    /// nothing selected.
    /// </summary>
    private void removeComponent_Click(object sender, EventArgs e) {
        foreach (IEntityComponent ec in SelectedComponents) {
            GetEntity().Components.Remove(ec);
        }
        UpdateComponentList();
        Changed = true;
    }

    /// <summary>
    /// Moves a component towards the start of the component list.
    /// </summary>
    private void moveUpButton_Click(object sender, EventArgs e) {
        // The component is captured before UpdateComponentList clears the selection, and
        // reselected by reference afterwards. The button is enabled only for a single selection.
        object focus = SelectedComponent;
        GetEntity().Components.MoveInList(SelectedComponent, -1);
        UpdateComponentList();
        availComponents.SelectedItem = focus;
        Changed = true;
    }

    /// <summary>
    /// Moves a component towards the end of the component list.
    /// </summary>
    private void moveDownButton_Click(object sender, EventArgs e) {
        object focus = SelectedComponent;
        GetEntity().Components.MoveInList(SelectedComponent, 1);
        UpdateComponentList();
        availComponents.SelectedItem = focus;
        Changed = true;
    }

    /// <summary>
    /// Adds the given components to the edited entity and selects them.
    /// </summary>
    /// <param name="comps">Components that were added.</param>
    internal void PasteComponents(ComponentList comps) {
        // Each component is added to the entity, given it as Owner, appended to the list and
        // selected. Changed is set only when comps is not empty.
        bool setChanged = false;
        availComponents.BeginUpdate();
        availComponents.SelectedItems.Clear();
        for (int i = 0; i < comps.Count; i++) {
            IEntityComponent curr = comps[i];
            GetEntity().Components.Add(curr);
            curr.Owner = GetEntity();
            availComponents.Items.Add(curr);
            availComponents.SelectedItems.Add(curr);
            setChanged = true;
        }
        availComponents.EndUpdate();

        if (setChanged)
            Changed = true;
    }

    /// <summary>
    /// Shared by double-click and the Add button. MultiSelect is off, so any selection has exactly
    /// one row, and the preview refreshes even when nothing was added.
    /// </summary>
    private void avalChoices_DoubleClick(object sender, EventArgs e) {
        if (avalChoices.SelectedItems.Count == 1) {
            var ct = avalChoices.SelectedItems[0].Tag as Type;
            AddNewComponent(ct);
        }
        previewPanel.RefreshGraph();
    }

    /// <summary>
    /// A generic type definition needs its type argument from TypePickerDialog, and cancelling or
    /// picking nothing adds nothing. Activator throws MissingMethodException when the type has no
    /// public parameterless constructor, and the user then sees an error message.
    /// </summary>
    private void AddNewComponent(System.Type compType) {
        EntityComponent newcomp;

        try {
            if (compType.IsGenericType) {
                var picker = new TypePickerDialog(compType);
                if (picker.ShowDialog(this) == DialogResult.OK && picker.GetSelectedType() != null) {
                    newcomp = (EntityComponent)Activator.CreateInstance(compType.MakeGenericType(picker.GetSelectedType()));
                }
                else {
                    return;
                }
            } else {
                newcomp = (EntityComponent)Activator.CreateInstance(compType);
            }
        } catch (MissingMethodException){
            MessageBox.Show(this, Strings.ComponentsEditorConstructorMissingMsg, Strings.GenericError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        // A blank name defaults to the type name without a trailing "Component". For example,
        // HealthComponent (length 15) keeps its first 15 - 9 = 6 characters, giving "Health".
        if (String.IsNullOrWhiteSpace(newcomp.Name)) {
            var basename = compType.Name;
            if (basename.EndsWith("Component")) {
                basename = basename.Substring(0, basename.Length - 9);
            }
            newcomp.Name = basename;
        }
        GetEntity().Components.Add(newcomp);
        newcomp.Owner = GetEntity();
        // Selecting the new item raises the selection handler, which loads it into the grid and
        // preview.
        availComponents.Items.Add(newcomp);
        availComponents.ClearSelected();
        availComponents.SelectedItem = newcomp;
        Changed = true;
    }

    /// <summary>
    /// Properties changed in the grid are written straight into the selected components, and
    /// OnDeserialize lets each rebuild any state that depends on them.
    /// </summary>
    private void availComponentsProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
        foreach (object selected in availComponentsProperties.SelectedObjects) {
            ((selected as IGameSerializable)).OnDeserialize();
        }

        // Edited properties can change an item's text and position, so the list is refreshed and
        // re-sorted. With several items selected all are refreshed, otherwise only the selected
        // index.
        if (SelectedComponents.Count > 1) {
            availComponents.RefreshItemsAndSort();
        } else if (SelectedComponent != null) {
            availComponents.RefreshItemAndSort(availComponents.SelectedIndex);
        }
        previewPanel.RefreshGraph();
        Changed = true;
    }

#endregion

    /// <inheritdoc/>
    protected override void OnSizeChanged(EventArgs e) {
        base.OnSizeChanged(e);
        // The preview graph is redrawn after every resize.
        previewPanel.RefreshGraph();
    }

    private void avalChoices_SelectedIndexChanged(object sender, EventArgs e) {
        // The Add button is enabled only while a catalogue row is selected.
        addCompButton.Enabled = (avalChoices.SelectedItems.Count>0);
    }

    /// <summary>
    /// A new column sorts ascending; clicking the same column again toggles direction, e.g.
    /// Category twice gives ascending then descending. The header icon is updated to match.
    /// </summary>
    private void avalChoices_ColumnClick(object sender, ColumnClickEventArgs e) {
        if (e.Column != listViewSorter.GetSortColumn()) {
            listViewSorter.SetSortColumn(e.Column);
            listViewSorter.SetSortOrder(SortOrder.Ascending);
        } else if (listViewSorter.GetSortOrder() == SortOrder.Ascending) {
            listViewSorter.SetSortOrder(SortOrder.Descending);
        } else {
            listViewSorter.SetSortOrder(SortOrder.Ascending);
        }
        ListViewNative.SetSortIcon(avalChoices, e.Column, listViewSorter.GetSortOrder());
        avalChoices.Sort();
    }

    /// <summary>
    /// Ctrl+A temporarily switches to MultiSimple while every item is selected, then restores
    /// MultiExtended. Ctrl+X serializes the selection to the secondary clipboard text, then removes
    /// it through the remove handler. Ctrl+C only copies, and Ctrl+V passes the clipboard text and
    /// this form to EntitySerializer.ImportComponent. Each handled shortcut marks the key as
    /// handled.
    /// </summary>
    private void availComponents_KeyDown(object sender, KeyEventArgs e) {
        if (e.Control) {
            if (e.KeyCode == Keys.A) {
                availComponents.SelectionMode = SelectionMode.MultiSimple;
                availComponents.BeginUpdate();
                for (int i = 0; i < availComponents.Items.Count; i++) {
                    availComponents.SetSelected(i, true);
                }
                availComponents.EndUpdate();
                availComponents.SelectionMode = SelectionMode.MultiExtended;
                e.Handled = true;
            }
            else if(e.KeyCode == Keys.X){
                ClipboardText.SetClipboardTextSecondary(EntitySerializer.SerializeComponentList(SelectedComponents));
                removeComponent_Click(sender, EventArgs.Empty);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.C) {
                ClipboardText.SetClipboardTextSecondary(EntitySerializer.SerializeComponentList(SelectedComponents));
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.V) {
                EntitySerializer.ImportComponent(this, ClipboardText.GetClipboardTextSecondary());
                e.Handled = true;
            }
        }
    }
}
