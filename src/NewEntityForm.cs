/*
 * A dialog that builds a new Entity from its fields: a name, an image chosen as a browsed file, a
 * listed model or a listed sprite, optional numeric stats, and two checkboxes. GenerateEntity
 * rebuilds the entity from scratch on load and whenever a stat, the name or a checkbox changes. It
 * calls UpdateAppearance, which the image controls also call directly, to swap the entity's
 * drawable component to match the image choice. The built entity is held in theEntity and handed
 * to the optional features panel, which edits that same object. OK only checks that the fields
 * still build, then keeps the panel-edited entity for the caller to read through GetEntity.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Graphics;
using Yargis;
using Yargis.Components;

public sealed class NewEntityForm : Form
{
    /// <summary>
    /// Owns the error provider, which is created with this container in InitializeComponent, so
    /// Dispose releases it through here.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Button btn_Cancel;
    private Button btn_OK;
    private GroupBox gb_Image;
    private ComboBox cb_ModelSelection;
    private ComboBox cb_SpriteSelection;
    private Button btn_Browse;
    private TextBox tb_FileName;
    private RadioButton rb_File;
    private RadioButton rb_Model;
    private RadioButton rb_Sprite;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label5;
    /// <summary>
    /// A numeric box left blank drops its component from the built entity, while any text in it
    /// must convert for GenerateEntity to finish.
    /// </summary>
    private NumericTextBox tb_Mass;
    private NumericTextBox tb_SphereRadius;
    private NumericTextBox tb_MaxHP;
    private NumericTextBox tb_MaxPower;
    private Label label12;
    private NumericTextBox tb_PowerGeneration;
    private Label label10;
    private GroupBox groupBox1;
    private GroupBox gb_Optional;
    /// <summary>
    /// Edits the entity held in theEntity directly; OnLoad and HandleUpdate point it at each
    /// rebuilt entity.
    /// </summary>
    private ComponentEditorPanel iOptionsField;
    private CheckBox cb_AvailableInBuild;
    private OpenFileDialog ofd_Open;
    private Label label7;
    private Label label4;
    private TextBox tb_Name;
    /// <summary>
    /// Shows the marker set by HandleInvalidInput, and HandleValidInput clears it by passing an
    /// empty message.
    /// </summary>
    private ErrorProvider ep_Errors;
    private Label label9;
    private NumericTextBox tb_Speed;
    private CheckBox cb_DefaultAI;

    /// <summary>
    /// The inner entity that will be edited.
    /// </summary>
    private Entity theEntity;

    public NewEntityForm()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Gets the current Entity from this form.
    /// </summary>
    /// <returns>The current entity.</returns>
    public Entity GetEntity()
    {
        return this.theEntity;
    }

    /// <summary>
    /// Sets the Entity to work on in this form.
    /// </summary>
    /// <param name="e">The entity to associate with this form.</param>
    private void SetEntity(Entity e)
    {
        this.theEntity = e;
    }

    /// <summary>
    /// Creates a new Entity object from use data.
    /// </summary>
    /// <returns>The entity as filled out by this editor form.</returns>
    private Entity GenerateEntity()
    {
        // create the base entity
        this.SetEntity(new Entity(tb_Name.Text, CompFactory.World()));

        // set a default appearance based on defaults
        this.UpdateAppearance(null, null);

        // check options
        if (!String.IsNullOrWhiteSpace(this.tb_SphereRadius.Text)) {
            // A conversion failure here ends GenerateEntity with theEntity already pointing at the
            // partly built entity, so HandleUpdate and the OK handler save the previous entity and
            // put it back themselves.
            this.GetEntity().Components.Add(CompFactory.Sphere(this.tb_SphereRadius.GetSingle()));
        }
        if (!String.IsNullOrWhiteSpace(this.tb_Mass.Text)) {
            // The mass factory takes a Double, so the Single is widened; a typed 100 becomes
            // 100.0.
            this.GetEntity().Components.Add(CompFactory.Mass((Double)this.tb_Mass.GetSingle()));
        }
        if (!String.IsNullOrWhiteSpace(this.tb_MaxHP.Text)) {
            // Max HP adds two components, the HP pool and Death, so clearing the box removes both.
            this.GetEntity().Components.Add(CompFactory.HP(this.tb_MaxHP.GetSingle()));
            this.GetEntity().Components.Add(CompFactory.Death());
        }
        if (!String.IsNullOrWhiteSpace(this.tb_MaxPower.Text)) {
            this.GetEntity().Components.Add(CompFactory.CurrentMax(CompNames.POWER, this.tb_MaxPower.GetSingle()));
        }
        if (!String.IsNullOrWhiteSpace(this.tb_PowerGeneration.Text)) {
            // The generator is aimed at the entity itself through EntitySelector.Self.
            this.GetEntity().Components.Add(CompFactory.PowerGenerator(this.tb_PowerGeneration.GetSingle(), EntitySelector.Self));
        }
        if (!String.IsNullOrWhiteSpace(this.tb_Speed.Text)) {
            this.GetEntity().Components.Add(CompFactory.Speed(this.tb_Speed.GetSingle()));
        }

        // some special things
        if (this.cb_AvailableInBuild.Checked) {
            // Available in Layer does more than add slots: it also sets the entity's type to
            // Object and its category to Level.
            this.GetEntity().Components.Add(CompFactory.Slots());
            this.GetEntity().type = typeEnum.Object;
            this.GetEntity().Category = CategoryEnum.Level;
        }
        if(this.cb_DefaultAI.Checked) {
            this.GetEntity().Components.Add(CompFactory.AI());
        }
        
        // return the new entity
        return this.GetEntity();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // create entity
        this.SetEntity(this.GenerateEntity());

        // update fields/object
        this.iOptionsField.SetValue(this.GetEntity());
        // The panel is given the entity first, and only then is its selectable component picked
        // and the panel's lists and fields refreshed.
        this.iOptionsField.SelectAvailableItem(this.GetEntity().GetComp<IEditorSelectable>());
        this.iOptionsField.RefreshAvailableItems();
        this.iOptionsField.UpdateFieldWithCurrentValue();

        // models
        this.cb_ModelSelection.BeginUpdate();
        // Clearing before refilling gives one entry per name even if the form loads again, and
        // BeginUpdate and EndUpdate stop the list repainting once per item.
        this.cb_ModelSelection.Items.Clear();
        foreach(String modelName in Yargis.Components.ModelComponent.ModelNames) {
            this.cb_ModelSelection.Items.Add(modelName);
        }
        this.cb_ModelSelection.EndUpdate();

        // textures
        this.cb_SpriteSelection.BeginUpdate();
        this.cb_SpriteSelection.Items.Clear();
        foreach(String textureName in Yargis.Components.SpriteComponent.SpriteNames) {
            this.cb_SpriteSelection.Items.Add(textureName);
        }
        this.cb_SpriteSelection.EndUpdate();
    }

    /// <summary>
    /// Handles when the user clicks the browse button, showing the open dialog box.
    /// </summary>
    /// <param name="sender">The object invoking this event.</param>
    /// <param name="e">The arguments for this event.</param>
    private void Browse(Object sender, EventArgs e)
    {
        // Only OK copies the path; the TextChanged handler on tb_FileName then rebuilds the
        // appearance from that file.
        if(this.ofd_Open.ShowDialog() == DialogResult.OK) {
            this.tb_FileName.Text = this.ofd_Open.FileName;
        }
    }

    /// <summary>
    /// Handles when the user changes the selected object between models, sprites, and files,
    /// or changes the file in the filename field.
    /// </summary>
    /// <param name="sender">The object invoking this event.</param>
    /// <param name="e">The arguments for this event.</param>
    private void UpdateAppearance(Object sender, EventArgs e) {
        // check if in the middle of a "group" thing
        if(sender is RadioButton && (sender as RadioButton).Checked == false) {
            // Switching radio buttons raises CheckedChanged on both the button cleared and the
            // button set, so returning on the cleared one makes the swap run once. Other senders
            // go on, including the null sender from GenerateEntity.
            return;
        }

        // activates and deactivates the relevant controls
        this.tb_FileName.Enabled = this.rb_File.Checked;
        this.btn_Browse.Enabled = this.rb_File.Checked;
        this.cb_ModelSelection.Enabled = this.rb_Model.Checked;
        this.cb_SpriteSelection.Enabled = this.rb_Sprite.Checked;

        // remove current component thing
        var iOld = this.GetEntity().GetComp<IDrawableEntityComponent>();
        // An entity keeps at most one drawable: the old one is destroyed and removed before a new
        // one is built, so a failed load leaves the entity with none.
        if(iOld != null) {
            iOld.Destroy();
            this.GetEntity().Components.Remove(iOld);
        }

        // check which generator should be used
        IDrawableEntityComponent iNew = null;
        if (this.rb_File.Checked) {
            // Any failure while reading, decoding or encoding is dropped, which leaves iNew null
            // and the entity without a drawable.
            try {
                var fi = new FileInfo(this.tb_FileName.Text);
                if (fi.Exists) {
                    using (FileStream fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                        // The image is decoded on the game's graphics device, re-encoded as PNG
                        // and stored as Base64 text, so the component carries the pixels rather
                        // than a path.
                        Texture2D t = Texture2D.FromStream(Global.Game.GraphicsDevice, fs);
                        String data; 
                        using (MemoryStream ms = new MemoryStream()) {
                            t.SaveAsPng(ms, t.Width, t.Height);
                            data = Convert.ToBase64String(ms.ToArray());
                        }
                        t.Dispose();
                        // Commas in the file name become underscores so that the first comma
                        // splits the name from the data; a file named a,b.png gives "a_b.png,"
                        // followed by the Base64 text.
                        iNew = new SpriteComponent() {
                            File = fi.Name.Replace(',', '_') + "," + data
                        };
                    }
                }
            } catch {
                // ignore errors
            }
        } else if (this.rb_Model.Checked && this.cb_ModelSelection.SelectedItem != null) {
            // A model or sprite choice needs a selected item; with none selected, iNew stays null
            // and no drawable is added.
            var iModel = new ModelComponent();
            iModel.AssetName = this.cb_ModelSelection.SelectedItem as String;
            iNew = iModel;
        } else if (this.rb_Sprite.Checked && this.cb_SpriteSelection.SelectedItem != null) {
            var iSprite = new SpriteComponent();
            iSprite.AssetName = this.cb_SpriteSelection.SelectedItem as String;
            iNew = iSprite;
        }

        // add new component
        if(iNew != null) {
            iNew.OnDeserialize();
            this.GetEntity().Components.Add(iNew);
        }

        // after we update the entity, update the fields as needed
        this.iOptionsField.UpdateFieldWithCurrentValue();
    }

    /// <summary>
    /// Handles when the user changes the file name.
    /// </summary>
    /// <param name="sender">The object that was changed.</param>
    /// <param name="e">The arguments for this event.</param>
    private void HandleRadioButtonChanged(Object sender, EventArgs e) {
        // The file name box also routes here, so each keystroke rebuilds the appearance from the
        // path typed so far. A path that doesn't exist yet adds no drawable.
        this.UpdateAppearance(sender, e);
    }

    /// <summary>
    /// Handles when the user changes the selected model or sprite.
    /// </summary>
    /// <param name="sender">The combobox that was changed.</param>
    /// <param name="e">The arguments for this event.</param>
    private void HandleComboBoxIndexChanged(Object sender, EventArgs e) {
        this.UpdateAppearance(sender, e);
    }

    /// <summary>
    /// Handles when the user tries to leave certain input boxes without entering valid data.
    /// </summary>
    /// <param name="sender">The textbox being validated.</param>
    /// <param name="e">The arguments for this event.</param>
    private void HandleInvalidInput(Object sender, System.ComponentModel.CancelEventArgs e) {
        // checks to see if the text is valid, else we cancel the event
        if (sender is TextBox) {
            TextBox tb = sender as TextBox;
            Decimal d;
            // Blank text passes; anything else must parse as a Decimal. For example, "12.5"
            // passes, while "abc" or "-" cancels, which keeps focus in the box and selects the
            // text for retyping.
            if (!String.IsNullOrWhiteSpace(tb.Text) && !Decimal.TryParse(tb.Text, out d)) {
                e.Cancel = true;
                tb.Select(0, tb.Text.Length);
                this.ep_Errors.SetError(tb, "Invalid value.");
            }
        }
    }

    /// <summary>
    /// Handles when the user changes a field validity.
    /// </summary>
    /// <param name="sender">The textbox that was validated.</param>
    /// <param name="e">The arguments for this event.</param>
    private void HandleValidInput(Object sender, EventArgs e) { 
        // Validated is raised only after a Validating that wasn't cancelled, so the empty message
        // removes any marker left by an earlier failed attempt.
        this.ep_Errors.SetError(sender as TextBox, String.Empty);
    }

    /// <summary>
    /// Handles when the user changes a field that might require the options to be updated.
    /// </summary>
    /// <param name="sender">The object that was updated.</param>
    /// <param name="e">The arguments for this event.</param>
    private void HandleUpdate(Object sender, EventArgs e) {
        // A number still being typed, such as "-" or ".", does not parse; the entity stays as it
        // was until it does.
        Entity current = this.GetEntity();
        try {
            // Components the panel added to the previous entity are not carried over; the rebuild
            // starts again from the fields alone.
            this.SetEntity(this.GenerateEntity());
        } catch (FormatException) {
            // GenerateEntity had already replaced theEntity with the partly built one, so the
            // previous entity is put back and the panel is left as it was.
            this.SetEntity(current);
            return;
        }
        // After a successful rebuild the panel is pointed at the new entity, since it still held
        // the replaced one.
        this.iOptionsField.SetValue(this.GetEntity());
        this.iOptionsField.SelectAvailableItem(this.GetEntity().GetComp<IEditorSelectable>());
        this.iOptionsField.UpdateFieldWithCurrentValue();
    }

    /// <summary>
    /// Releases the resources used by this form.
    /// </summary>
    /// <param name="disposing">Whether to release all resources (true) or only managed resources (false).</param>
    protected override void Dispose(Boolean disposing) {
        // When disposing, the designer container is released, and with it the error provider,
        // before the base form releases the controls.
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Each initial Text or Checked value is set before its handler is attached, so these defaults
    /// raise no TextChanged or CheckedChanged during construction, while theEntity is still null.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.btn_OK = new System.Windows.Forms.Button();
        this.btn_Cancel = new System.Windows.Forms.Button();
        this.gb_Image = new System.Windows.Forms.GroupBox();
        this.cb_SpriteSelection = new System.Windows.Forms.ComboBox();
        this.cb_ModelSelection = new System.Windows.Forms.ComboBox();
        this.btn_Browse = new System.Windows.Forms.Button();
        this.tb_FileName = new System.Windows.Forms.TextBox();
        this.rb_Sprite = new System.Windows.Forms.RadioButton();
        this.rb_Model = new System.Windows.Forms.RadioButton();
        this.rb_File = new System.Windows.Forms.RadioButton();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.label7 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.tb_Speed = new NumericTextBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.cb_DefaultAI = new System.Windows.Forms.CheckBox();
        this.cb_AvailableInBuild = new System.Windows.Forms.CheckBox();
        this.label12 = new System.Windows.Forms.Label();
        this.tb_PowerGeneration = new NumericTextBox();
        this.tb_MaxHP = new NumericTextBox();
        this.tb_Mass = new NumericTextBox();
        this.tb_MaxPower = new NumericTextBox();
        this.tb_SphereRadius = new NumericTextBox();
        this.gb_Optional = new System.Windows.Forms.GroupBox();
        this.iOptionsField = new ComponentEditorPanel();
        this.ofd_Open = new System.Windows.Forms.OpenFileDialog();
        this.label4 = new System.Windows.Forms.Label();
        this.tb_Name = new System.Windows.Forms.TextBox();
        this.ep_Errors = new System.Windows.Forms.ErrorProvider(this.components);
        this.gb_Image.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.gb_Optional.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ep_Errors)).BeginInit();
        this.SuspendLayout();
        // 
        // btn_OK
        // 
        this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_OK.Location = new System.Drawing.Point(665, 363);
        this.btn_OK.Name = "btn_OK";
        this.btn_OK.Size = new System.Drawing.Size(75, 23);
        this.btn_OK.TabIndex = 16;
        this.btn_OK.Text = "&OK";
        this.btn_OK.UseVisualStyleBackColor = true;
        this.btn_OK.Click += new System.EventHandler((Object s, EventArgs e) => {
            // The fields are checked by building an entity from them; the entity kept is the one
            // the fields and the optional features panel have edited.
            Entity edited = this.GetEntity();
            try {
                this.GenerateEntity();
            } catch (Exception ex) {
                MessageBox.Show(this, "Untable to process: " + ex.Message, "Cannot Process", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            } finally {
                this.SetEntity(edited);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        });
        // 
        // btn_Cancel
        // 
        this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btn_Cancel.Location = new System.Drawing.Point(746, 363);
        this.btn_Cancel.Name = "btn_Cancel";
        this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
        this.btn_Cancel.TabIndex = 17;
        this.btn_Cancel.Text = "&Cancel";
        this.btn_Cancel.UseVisualStyleBackColor = true;
        this.btn_Cancel.Click += new System.EventHandler((Object s, EventArgs e) => {
            this.Close();
        });
        // 
        // gb_Image
        // 
        this.gb_Image.Controls.Add(this.cb_SpriteSelection);
        this.gb_Image.Controls.Add(this.cb_ModelSelection);
        this.gb_Image.Controls.Add(this.btn_Browse);
        this.gb_Image.Controls.Add(this.tb_FileName);
        this.gb_Image.Controls.Add(this.rb_Sprite);
        this.gb_Image.Controls.Add(this.rb_Model);
        this.gb_Image.Controls.Add(this.rb_File);
        this.gb_Image.Controls.Add(this.label1);
        this.gb_Image.Location = new System.Drawing.Point(13, 32);
        this.gb_Image.Name = "gb_Image";
        this.gb_Image.Size = new System.Drawing.Size(314, 162);
        this.gb_Image.TabIndex = 2;
        this.gb_Image.TabStop = false;
        this.gb_Image.Text = "Image";
        // 
        // cb_SpriteSelection
        // 
        this.cb_SpriteSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cb_SpriteSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_SpriteSelection.Enabled = false;
        this.cb_SpriteSelection.FormattingEnabled = true;
        this.cb_SpriteSelection.Location = new System.Drawing.Point(10, 134);
        this.cb_SpriteSelection.Name = "cb_SpriteSelection";
        this.cb_SpriteSelection.Size = new System.Drawing.Size(295, 21);
        this.cb_SpriteSelection.TabIndex = 8;
        this.cb_SpriteSelection.SelectedValueChanged += new System.EventHandler(this.HandleComboBoxIndexChanged);
        // 
        // cb_ModelSelection
        // 
        this.cb_ModelSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cb_ModelSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cb_ModelSelection.Enabled = false;
        this.cb_ModelSelection.FormattingEnabled = true;
        this.cb_ModelSelection.Location = new System.Drawing.Point(10, 84);
        this.cb_ModelSelection.Name = "cb_ModelSelection";
        this.cb_ModelSelection.Size = new System.Drawing.Size(295, 21);
        this.cb_ModelSelection.TabIndex = 6;
        this.cb_ModelSelection.SelectedValueChanged += new System.EventHandler(this.HandleComboBoxIndexChanged);
        // 
        // btn_Browse
        // 
        this.btn_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_Browse.Location = new System.Drawing.Point(230, 34);
        this.btn_Browse.Name = "btn_Browse";
        this.btn_Browse.Size = new System.Drawing.Size(75, 23);
        this.btn_Browse.TabIndex = 3;
        this.btn_Browse.Text = "&Browse...";
        this.btn_Browse.UseVisualStyleBackColor = true;
        this.btn_Browse.Click += new System.EventHandler(this.Browse);
        // 
        // tb_FileName
        // 
        this.tb_FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.tb_FileName.Location = new System.Drawing.Point(112, 36);
        this.tb_FileName.Name = "tb_FileName";
        this.tb_FileName.Size = new System.Drawing.Size(112, 20);
        this.tb_FileName.TabIndex = 4;
        this.tb_FileName.TextChanged += new System.EventHandler(this.HandleRadioButtonChanged);
        // 
        // rb_Sprite
        // 
        this.rb_Sprite.AutoSize = true;
        this.rb_Sprite.Location = new System.Drawing.Point(10, 111);
        this.rb_Sprite.Name = "rb_Sprite";
        this.rb_Sprite.Size = new System.Drawing.Size(96, 17);
        this.rb_Sprite.TabIndex = 7;
        this.rb_Sprite.Text = "Sprite samples";
        this.rb_Sprite.UseVisualStyleBackColor = true;
        this.rb_Sprite.CheckedChanged += new System.EventHandler(this.UpdateAppearance);
        // 
        // rb_Model
        // 
        this.rb_Model.AutoSize = true;
        this.rb_Model.Location = new System.Drawing.Point(10, 61);
        this.rb_Model.Name = "rb_Model";
        this.rb_Model.Size = new System.Drawing.Size(99, 17);
        this.rb_Model.TabIndex = 5;
        this.rb_Model.Text = "Predefined 3D";
        this.rb_Model.UseVisualStyleBackColor = true;
        this.rb_Model.CheckedChanged += new System.EventHandler(this.UpdateAppearance);
        // 
        // rb_File
        // 
        this.rb_File.AutoSize = true;
        this.rb_File.Checked = true;
        this.rb_File.Location = new System.Drawing.Point(10, 37);
        this.rb_File.Name = "rb_File";
        this.rb_File.Size = new System.Drawing.Size(98, 17);
        this.rb_File.TabIndex = 2;
        this.rb_File.TabStop = true;
        this.rb_File.Text = "Other image file";
        this.rb_File.UseVisualStyleBackColor = true;
        this.rb_File.CheckedChanged += new System.EventHandler(this.UpdateAppearance);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(7, 20);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(265, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Choose the image to show on screen for this object:";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(6, 42);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(154, 13);
        this.label2.TabIndex = 3;
        this.label2.Text = "Sphere radius (for all collision):";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(6, 16);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(165, 13);
        this.label3.TabIndex = 5;
        this.label3.Text = "Mass (for some collision/speed):";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(6, 68);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(122, 13);
        this.label5.TabIndex = 6;
        this.label5.Text = "Maximum HP (if applicable):";
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Location = new System.Drawing.Point(6, 94);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(106, 13);
        this.label7.TabIndex = 9;
        this.label7.Text = "Maximum power (if any):";
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Location = new System.Drawing.Point(218, 120);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(12, 13);
        this.label10.TabIndex = 14;
        this.label10.Text = ObfuscatedStrings.DecodeString(959980378);
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Location = new System.Drawing.Point(7, 146);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(41, 13);
        this.label9.TabIndex = 16;
        this.label9.Text = "Speed:";
        // 
        // tb_Speed
        // 
        this.tb_Speed.AllowEmpty = false;
        this.tb_Speed.Location = new System.Drawing.Point(172, 143);
        this.tb_Speed.Name = "tb_Speed";
        this.tb_Speed.Size = new System.Drawing.Size(100, 20);
        this.tb_Speed.TabIndex = 14;
        this.tb_Speed.Text = "1";
        this.tb_Speed.TextChanged += new System.EventHandler(this.HandleUpdate);
        this.tb_Speed.Validating += new System.ComponentModel.CancelEventHandler(this.HandleInvalidInput);
        this.tb_Speed.Validated += new System.EventHandler(this.HandleValidInput);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.cb_DefaultAI);
        this.groupBox1.Controls.Add(this.cb_AvailableInBuild);
        this.groupBox1.Controls.Add(this.label12);
        this.groupBox1.Controls.Add(this.label10);
        this.groupBox1.Controls.Add(this.tb_PowerGeneration);
        this.groupBox1.Controls.Add(this.tb_MaxHP);
        this.groupBox1.Controls.Add(this.tb_Mass);
        this.groupBox1.Controls.Add(this.label5);
        this.groupBox1.Controls.Add(this.label7);
        this.groupBox1.Controls.Add(this.label9);
        this.groupBox1.Controls.Add(this.tb_Speed);
        this.groupBox1.Controls.Add(this.tb_MaxPower);
        this.groupBox1.Controls.Add(this.label2);
        this.groupBox1.Controls.Add(this.label3);
        this.groupBox1.Controls.Add(this.tb_SphereRadius);
        this.groupBox1.Location = new System.Drawing.Point(13, 200);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(314, 193);
        this.groupBox1.TabIndex = 15;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Entity Types";
        // 
        // cb_DefaultAI
        // 
        this.cb_DefaultAI.AutoSize = true;
        this.cb_DefaultAI.Location = new System.Drawing.Point(102, 170);
        this.cb_DefaultAI.Name = "cb_DefaultAI";
        this.cb_DefaultAI.Size = new System.Drawing.Size(85, 17);
        this.cb_DefaultAI.TabIndex = 17;
        this.cb_DefaultAI.Text = "Default AI rules";
        this.cb_DefaultAI.UseVisualStyleBackColor = true;
        this.cb_DefaultAI.CheckedChanged += new System.EventHandler(this.HandleUpdate);
        // 
        // cb_AvailableInBuild
        // 
        this.cb_AvailableInBuild.AutoSize = true;
        this.cb_AvailableInBuild.Location = new System.Drawing.Point(8, 170);
        this.cb_AvailableInBuild.Name = "cb_AvailableInBuild";
        this.cb_AvailableInBuild.Size = new System.Drawing.Size(93, 17);
        this.cb_AvailableInBuild.TabIndex = 15;
        this.cb_AvailableInBuild.Text = "Available in Layer";
        this.cb_AvailableInBuild.UseVisualStyleBackColor = true;
        this.cb_AvailableInBuild.CheckedChanged += new System.EventHandler(this.HandleUpdate);
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Location = new System.Drawing.Point(7, 120);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(97, 13);
        this.label12.TabIndex = 12;
        this.label12.Text = "Power per sec:";
        // 
        // tb_PowerGeneration
        // 
        this.tb_PowerGeneration.AllowEmpty = false;
        this.tb_PowerGeneration.Location = new System.Drawing.Point(236, 117);
        this.tb_PowerGeneration.Name = "tb_PowerGeneration";
        this.tb_PowerGeneration.Size = new System.Drawing.Size(36, 20);
        this.tb_PowerGeneration.TabIndex = 13;
        this.tb_PowerGeneration.Text = "0";
        this.tb_PowerGeneration.TextChanged += new System.EventHandler(this.HandleUpdate);
        this.tb_PowerGeneration.Validating += new System.ComponentModel.CancelEventHandler(this.HandleInvalidInput);
        this.tb_PowerGeneration.Validated += new System.EventHandler(this.HandleValidInput);
        // 
        // tb_MaxHP
        // 
        this.tb_MaxHP.AllowEmpty = false;
        this.tb_MaxHP.Location = new System.Drawing.Point(172, 91);
        this.tb_MaxHP.Name = "tb_MaxHP";
        this.tb_MaxHP.Size = new System.Drawing.Size(100, 20);
        this.tb_MaxHP.TabIndex = 11;
        this.tb_MaxHP.Text = "10";
        this.tb_MaxHP.TextChanged += new System.EventHandler(this.HandleUpdate);
        this.tb_MaxHP.Validating += new System.ComponentModel.CancelEventHandler(this.HandleInvalidInput);
        this.tb_MaxHP.Validated += new System.EventHandler(this.HandleValidInput);
        // 
        // tb_Mass
        // 
        this.tb_Mass.AllowEmpty = false;
        this.tb_Mass.Location = new System.Drawing.Point(172, 65);
        this.tb_Mass.Name = "tb_Mass";
        this.tb_Mass.Size = new System.Drawing.Size(100, 20);
        this.tb_Mass.TabIndex = 10;
        this.tb_Mass.Text = "100";
        this.tb_Mass.TextChanged += new System.EventHandler(this.HandleUpdate);
        this.tb_Mass.Validating += new System.ComponentModel.CancelEventHandler(this.HandleInvalidInput);
        this.tb_Mass.Validated += new System.EventHandler(this.HandleValidInput);
        // 
        // tb_MaxPower
        // 
        this.tb_MaxPower.AllowEmpty = false;
        this.tb_MaxPower.Location = new System.Drawing.Point(172, 117);
        this.tb_MaxPower.Name = "tb_MaxPower";
        this.tb_MaxPower.Size = new System.Drawing.Size(40, 20);
        this.tb_MaxPower.TabIndex = 12;
        this.tb_MaxPower.Text = "100";
        this.tb_MaxPower.TextChanged += new System.EventHandler(this.HandleUpdate);
        this.tb_MaxPower.Validating += new System.ComponentModel.CancelEventHandler(this.HandleInvalidInput);
        this.tb_MaxPower.Validated += new System.EventHandler(this.HandleValidInput);
        // 
        // tb_SphereRadius
        // 
        this.tb_SphereRadius.AllowEmpty = false;
        this.tb_SphereRadius.Location = new System.Drawing.Point(172, 39);
        this.tb_SphereRadius.Name = "tb_SphereRadius";
        this.tb_SphereRadius.Size = new System.Drawing.Size(100, 20);
        this.tb_SphereRadius.TabIndex = 9;
        this.tb_SphereRadius.Text = "0";
        this.tb_SphereRadius.TextChanged += new System.EventHandler(this.HandleUpdate);
        this.tb_SphereRadius.Validating += new System.ComponentModel.CancelEventHandler(this.HandleInvalidInput);
        this.tb_SphereRadius.Validated += new System.EventHandler(this.HandleValidInput);
        // 
        // gb_Optional
        // 
        this.gb_Optional.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.gb_Optional.Controls.Add(this.iOptionsField);
        this.gb_Optional.Location = new System.Drawing.Point(334, 13);
        this.gb_Optional.Name = "gb_Optional";
        this.gb_Optional.Size = new System.Drawing.Size(487, 341);
        this.gb_Optional.TabIndex = 16;
        this.gb_Optional.TabStop = false;
        this.gb_Optional.Text = "Optional Features";
        // 
        // iOptionsField
        // 
        this.iOptionsField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.iOptionsField.SetValue(null);
        this.iOptionsField.Location = new System.Drawing.Point(6, 19);
        this.iOptionsField.MinimumSize = new System.Drawing.Size(467, 100);
        this.iOptionsField.Name = "iOptionsField";
        this.iOptionsField.SelectAvailableItem(null);
        this.iOptionsField.Size = new System.Drawing.Size(475, 314);
        this.iOptionsField.TabIndex = 15;
        // 
        // ofd_Open
        // 
        this.ofd_Open.Filter = "All known files|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All files (*.*)|*.*";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(13, 13);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(96, 13);
        this.label4.TabIndex = 17;
        this.label4.Text = "Unique ID (in UI):";
        // 
        // tb_Name
        // 
        this.tb_Name.Location = new System.Drawing.Point(115, 10);
        this.tb_Name.Name = "tb_Name";
        this.tb_Name.Size = new System.Drawing.Size(100, 20);
        this.tb_Name.TabIndex = 1;
        this.tb_Name.Text = "(ID Not Set)";
        this.tb_Name.TextChanged += new System.EventHandler(this.HandleUpdate);
        // 
        // ep_Errors
        // 
        this.ep_Errors.ContainerControl = this;
        // 
        // NewEntityForm
        // 
        this.AcceptButton = this.btn_OK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btn_Cancel;
        this.ClientSize = new System.Drawing.Size(833, 405);
        this.Controls.Add(this.tb_Name);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.gb_Optional);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.gb_Image);
        this.Controls.Add(this.btn_OK);
        this.Controls.Add(this.btn_Cancel);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(841, 432);
        this.Name = "EditorEntityForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "Edit Object";
        this.gb_Image.ResumeLayout(false);
        this.gb_Image.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.gb_Optional.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ep_Errors)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
