/*
 * Modal dialog that edits a level's preview image, description, version and the auto-generate and
 * auto-increment flags. The constructor copies the level's current values into the controls and
 * into private fields, and control events then keep those fields in step. After the dialog closes,
 * the caller reads the results back through the public getters. Textures are shown by converting
 * them to GDI+ bitmaps, which the dialog disposes when it replaces them or closes.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Yargis;

public sealed class LevelPreviewDialog : Form
{
	private IContainer components;
	private Button cancelButton;
	private Button okButton;
	private GroupBox currentPreviewGroupBox;
	private PictureBox currentPreviewPictureBox;
	private GroupBox newPreviewGroupBox;
	private Button browsePreviewButton;
	private Button capturePreviewButton;
	private PictureBox newPreviewPictureBox;
	private CheckBox autoGeneratePreviewCheckBox;
	private Button generatePreviewButton;
	private OpenFileDialog openPreviewDialog;
	private Button removePreviewButton;
	private GroupBox descriptionGroupBox;
	private TextBox descriptionTextBox;
	private GroupBox versionGroupBox;
	private Label lastModifiedLabel;
	private Label lastModifiedCaptionLabel;
	private NumericUpDown versionNumericUpDown;
	private CheckBox autoIncrementVersionCheckBox;
	private Level level;
	private Texture2D preview;
	private bool autoGenerate;
	private bool autoIncrement;
	private int version;
	private string description;

	public LevelPreviewDialog(Level level)
	{
		this.level = level;
		this.InitializeComponent();
		// The setter is called directly because CheckedChanged does not fire when the checkbox
		// already holds the assigned value, for example false.
		this.SetAutoGenerate(this.autoGeneratePreviewCheckBox.Checked = level.Preview.AutoGenerateLevelPreview);
		this.SetAutoIncrement(this.autoIncrementVersionCheckBox.Checked = level.Preview.AutoIncrementVersion);
		// The left picture keeps showing the original preview, while the working preview starts as
		// that same texture.
		this.currentPreviewPictureBox.Image = this.ToImage(level.Preview.LevelPreview);
		this.SetPreview(level.Preview.LevelPreview);
		// DateTime.MinValue means no modification date, so the label stays blank.
		if (level.Preview.LastModified != DateTime.MinValue)
		{
			this.lastModifiedLabel.Text = string.Concat(level.Preview.LastModified.ToString(), "");
		}
		// The description field is filled only through TextChanged, so it stays null if the
		// assigned text equals the box's current empty text.
		this.descriptionTextBox.Text = level.Preview.Description;
		this.versionNumericUpDown.Value = (decimal)level.Preview.Version;
		this.UpdateNewPreview();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// The capture, generate and open buttons all follow the same steps: replace the working
	/// texture, clear auto-generate, then refresh the right-hand picture.
	/// </summary>
	private void InitializeComponent()
	{
		this.cancelButton = new Button();
		this.okButton = new Button();
		this.currentPreviewGroupBox = new GroupBox();
		this.currentPreviewPictureBox = new PictureBox();
		this.newPreviewGroupBox = new GroupBox();
		this.removePreviewButton = new Button();
		this.generatePreviewButton = new Button();
		this.browsePreviewButton = new Button();
		this.capturePreviewButton = new Button();
		this.newPreviewPictureBox = new PictureBox();
		this.autoGeneratePreviewCheckBox = new CheckBox();
		this.openPreviewDialog = new OpenFileDialog();
		this.descriptionGroupBox = new GroupBox();
		this.descriptionTextBox = new TextBox();
		this.versionGroupBox = new GroupBox();
		this.autoIncrementVersionCheckBox = new CheckBox();
		this.versionNumericUpDown = new NumericUpDown();
		this.lastModifiedLabel = new Label();
		this.lastModifiedCaptionLabel = new Label();
		this.currentPreviewGroupBox.SuspendLayout();
		((ISupportInitialize)this.currentPreviewPictureBox).BeginInit();
		this.newPreviewGroupBox.SuspendLayout();
		((ISupportInitialize)this.newPreviewPictureBox).BeginInit();
		this.descriptionGroupBox.SuspendLayout();
		this.versionGroupBox.SuspendLayout();
		((ISupportInitialize)this.versionNumericUpDown).BeginInit();
		base.SuspendLayout();
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Location = new Point(692, 378);
		this.cancelButton.Name = "Cancel_btn";
		this.cancelButton.Size = new Size(75, 23);
		this.cancelButton.TabIndex = 0;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.UseVisualStyleBackColor = true;
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.DialogResult = DialogResult.OK;
		this.okButton.Location = new Point(611, 378);
		this.okButton.Name = "OK_btn";
		this.okButton.Size = new Size(75, 23);
		this.okButton.TabIndex = 1;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new EventHandler(this.OkButton_Click);
		this.currentPreviewGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
		this.currentPreviewGroupBox.Controls.Add(this.currentPreviewPictureBox);
		this.currentPreviewGroupBox.Location = new Point(13, 13);
		this.currentPreviewGroupBox.Name = "currentPreview_gb";
		this.currentPreviewGroupBox.Size = new Size(317, 259);
		this.currentPreviewGroupBox.TabIndex = 2;
		this.currentPreviewGroupBox.TabStop = false;
		this.currentPreviewGroupBox.Text = "Current Preview";
		this.currentPreviewPictureBox.Location = new Point(7, 20);
		this.currentPreviewPictureBox.Name = "currentPreview_pb";
		this.currentPreviewPictureBox.Size = new Size(300, 225);
		this.currentPreviewPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
		this.currentPreviewPictureBox.TabIndex = 0;
		this.currentPreviewPictureBox.TabStop = false;
		this.newPreviewGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.newPreviewGroupBox.Controls.Add(this.removePreviewButton);
		this.newPreviewGroupBox.Controls.Add(this.generatePreviewButton);
		this.newPreviewGroupBox.Controls.Add(this.browsePreviewButton);
		this.newPreviewGroupBox.Controls.Add(this.capturePreviewButton);
		this.newPreviewGroupBox.Controls.Add(this.newPreviewPictureBox);
		this.newPreviewGroupBox.Location = new Point(337, 13);
		this.newPreviewGroupBox.Name = "newPreview_gb";
		this.newPreviewGroupBox.Size = new Size(430, 259);
		this.newPreviewGroupBox.TabIndex = 3;
		this.newPreviewGroupBox.TabStop = false;
		this.newPreviewGroupBox.Text = "New Preview";
		this.removePreviewButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.removePreviewButton.Location = new Point(312, 107);
		this.removePreviewButton.Name = "removePreview_btn";
		this.removePreviewButton.Size = new Size(107, 23);
		this.removePreviewButton.TabIndex = 5;
		this.removePreviewButton.Text = "Remove";
		this.removePreviewButton.UseVisualStyleBackColor = true;
		this.removePreviewButton.Click += new EventHandler(this.RemovePreviewButton_Click);
		this.generatePreviewButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.generatePreviewButton.Location = new Point(312, 49);
		this.generatePreviewButton.Name = "generatePreview_btn";
		this.generatePreviewButton.Size = new Size(107, 23);
		this.generatePreviewButton.TabIndex = 4;
		this.generatePreviewButton.Text = "Generate preview";
		this.generatePreviewButton.UseVisualStyleBackColor = true;
		this.generatePreviewButton.Click += delegate(object sender, EventArgs args)
		{
			this.SetPreview(PreviewRenderer.RenderPreview(Global.Session, true));
			this.autoGeneratePreviewCheckBox.Checked = false;
			this.UpdateNewPreview();
		};
		this.browsePreviewButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.browsePreviewButton.Location = new Point(312, 78);
		this.browsePreviewButton.Name = "browsePreview_btn";
		this.browsePreviewButton.Size = new Size(107, 23);
		this.browsePreviewButton.TabIndex = 3;
		this.browsePreviewButton.Text = "Open preview";
		this.browsePreviewButton.UseVisualStyleBackColor = true;
		this.browsePreviewButton.Click += delegate(object sender, EventArgs args)
		{
			if (this.openPreviewDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					using (FileStream fileStream = new FileStream(this.openPreviewDialog.FileName, FileMode.Open, FileAccess.Read))
					{
						this.SetPreview(Texture2D.FromStream(Global.Game.GraphicsDevice, fileStream));
						this.autoGeneratePreviewCheckBox.Checked = false;
						this.UpdateNewPreview();
					}
				}
				catch (Exception exception)
				{
					MessageBox.Show(this, string.Concat("Couldn't load file: ", exception.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		};
		this.capturePreviewButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.capturePreviewButton.Location = new Point(312, 20);
		this.capturePreviewButton.Name = "capturePreview_btn";
		this.capturePreviewButton.Size = new Size(107, 23);
		this.capturePreviewButton.TabIndex = 2;
		this.capturePreviewButton.Text = "Capture preview";
		this.capturePreviewButton.UseVisualStyleBackColor = true;
		this.capturePreviewButton.Click += delegate(object sender, EventArgs args)
		{
			this.SetPreview(PreviewRenderer.RenderPreview(Global.Session, false));
			this.autoGeneratePreviewCheckBox.Checked = false;
			this.UpdateNewPreview();
		};
		this.newPreviewPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.newPreviewPictureBox.Location = new Point(6, 20);
		this.newPreviewPictureBox.Name = "newPreview_pb";
		this.newPreviewPictureBox.Size = new Size(300, 225);
		this.newPreviewPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
		this.newPreviewPictureBox.TabIndex = 1;
		this.newPreviewPictureBox.TabStop = false;
		this.autoGeneratePreviewCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.autoGeneratePreviewCheckBox.AutoSize = true;
		this.autoGeneratePreviewCheckBox.Location = new Point(20, 279);
		this.autoGeneratePreviewCheckBox.Name = "autoGeneratePreview_cb";
		this.autoGeneratePreviewCheckBox.Size = new Size(303, 17);
		this.autoGeneratePreviewCheckBox.TabIndex = 4;
		this.autoGeneratePreviewCheckBox.Text = "Automatically generate preview when saving the level (recommended)";
		this.autoGeneratePreviewCheckBox.UseVisualStyleBackColor = true;
		this.autoGeneratePreviewCheckBox.CheckedChanged += delegate(object sender, EventArgs args)
		{
			this.SetAutoGenerate(this.autoGeneratePreviewCheckBox.Checked);
		};
		this.openPreviewDialog.Title = "Load preview...";
		this.descriptionGroupBox.Controls.Add(this.descriptionTextBox);
		this.descriptionGroupBox.Location = new Point(13, 302);
		this.descriptionGroupBox.Name = "description_gb";
		this.descriptionGroupBox.Size = new Size(317, 99);
		this.descriptionGroupBox.TabIndex = 5;
		this.descriptionGroupBox.TabStop = false;
		this.descriptionGroupBox.Text = "Description";
		this.descriptionTextBox.Location = new Point(7, 20);
		this.descriptionTextBox.Multiline = true;
		this.descriptionTextBox.Name = "description_tb";
		this.descriptionTextBox.ScrollBars = ScrollBars.Both;
		this.descriptionTextBox.Size = new Size(300, 73);
		this.descriptionTextBox.TabIndex = 0;
		this.descriptionTextBox.TextChanged += new EventHandler(this.DescriptionTextBox_TextChanged);
		this.versionGroupBox.Controls.Add(this.autoIncrementVersionCheckBox);
		this.versionGroupBox.Controls.Add(this.versionNumericUpDown);
		this.versionGroupBox.Controls.Add(this.lastModifiedLabel);
		this.versionGroupBox.Controls.Add(this.lastModifiedCaptionLabel);
		this.versionGroupBox.Location = new Point(337, 302);
		this.versionGroupBox.Name = "version_gb";
		this.versionGroupBox.Size = new Size(266, 99);
		this.versionGroupBox.TabIndex = 6;
		this.versionGroupBox.TabStop = false;
		this.versionGroupBox.Text = "Version";
		this.autoIncrementVersionCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.autoIncrementVersionCheckBox.AutoSize = true;
		this.autoIncrementVersionCheckBox.Location = new Point(83, 22);
		this.autoIncrementVersionCheckBox.Name = "autoIncrementVersion_cb";
		this.autoIncrementVersionCheckBox.Size = new Size(177, 17);
		this.autoIncrementVersionCheckBox.TabIndex = 7;
		this.autoIncrementVersionCheckBox.Text = "Auto-increment version number";
		this.autoIncrementVersionCheckBox.UseVisualStyleBackColor = true;
		this.autoIncrementVersionCheckBox.CheckedChanged += delegate(object sender, EventArgs args)
		{
			this.SetAutoIncrement(this.autoIncrementVersionCheckBox.Checked);
		};
		this.versionNumericUpDown.Location = new Point(10, 20);
		this.versionNumericUpDown.Maximum = new decimal(new int[]
			{
				int.MaxValue,
				0,
				0,
				0
			});
		this.versionNumericUpDown.Name = "version_nud";
		this.versionNumericUpDown.Size = new Size(67, 20);
		this.versionNumericUpDown.TabIndex = 3;
		this.versionNumericUpDown.ValueChanged += delegate(object sender, EventArgs args)
		{
			this.SetVersion((int)this.versionNumericUpDown.Value);
		};
		this.lastModifiedLabel.AutoSize = true;
		this.lastModifiedLabel.Location = new Point(10, 64);
		this.lastModifiedLabel.Name = "lastModified_l";
		this.lastModifiedLabel.Size = new Size(0, 13);
		this.lastModifiedLabel.TabIndex = 2;
		this.lastModifiedCaptionLabel.AutoSize = true;
		this.lastModifiedCaptionLabel.Location = new Point(7, 47);
		this.lastModifiedCaptionLabel.Name = "lastModified_lbl";
		this.lastModifiedCaptionLabel.Size = new Size(97, 13);
		this.lastModifiedCaptionLabel.TabIndex = 1;
		this.lastModifiedCaptionLabel.Text = "Last Modified Date: ";
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = this.cancelButton;
		base.ClientSize = new Size(779, 413);
		base.Controls.Add(this.versionGroupBox);
		base.Controls.Add(this.descriptionGroupBox);
		base.Controls.Add(this.autoGeneratePreviewCheckBox);
		base.Controls.Add(this.newPreviewGroupBox);
		base.Controls.Add(this.currentPreviewGroupBox);
		base.Controls.Add(this.okButton);
		base.Controls.Add(this.cancelButton);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		this.MinimumSize = new Size(785, 340);
		this.Name = "LevelPreview_dialog";
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		this.Text = "Level Preview";
		this.currentPreviewGroupBox.ResumeLayout(false);
		((ISupportInitialize)this.currentPreviewPictureBox).EndInit();
		this.newPreviewGroupBox.ResumeLayout(false);
		((ISupportInitialize)this.newPreviewPictureBox).EndInit();
		this.descriptionGroupBox.ResumeLayout(false);
		this.descriptionGroupBox.PerformLayout();
		this.versionGroupBox.ResumeLayout(false);
		this.versionGroupBox.PerformLayout();
		((ISupportInitialize)this.versionNumericUpDown).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	public Texture2D GetPreview()
	{
		return this.preview;
	}

	public void SetPreview(Texture2D value)
	{
		this.preview = value;
	}

	public bool GetAutoGenerate()
	{
		return this.autoGenerate;
	}

	internal void SetAutoGenerate(bool value)
	{
		this.autoGenerate = value;
	}

	public bool GetAutoIncrement()
	{
		return this.autoIncrement;
	}

	internal void SetAutoIncrement(bool value)
	{
		this.autoIncrement = value;
	}

	public int GetVersion()
	{
		return this.version;
	}

	internal void SetVersion(int value)
	{
		this.version = value;
	}

	public string GetDescription()
	{
		return this.description;
	}

	internal void SetDescription(string value)
	{
		this.description = value;
	}

	/// <summary>
	/// Round-trips through PNG because the texture cannot be handed to GDI+ directly. A null
	/// texture gives null, and the caller owns the returned Bitmap, a copy that does not need the
	/// stream it was read from.
	/// </summary>
	public Image ToImage(Texture2D texture)
	{
		Image image = null;
		if (texture != null)
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				texture.SaveAsPng(memoryStream, texture.Width, texture.Height);
				using (Bitmap decoded = new Bitmap(memoryStream))
				{
					image = new Bitmap(decoded);
				}
			}
		}
		return image;
	}

	/// <summary>
	/// The old bitmap is disposed first because ToImage makes a new copy on every call.
	/// </summary>
	private void UpdateNewPreview()
	{
		if (this.newPreviewPictureBox.Image != null)
		{
			this.newPreviewPictureBox.Image.Dispose();
		}
		this.newPreviewPictureBox.Image = this.ToImage(this.GetPreview());
	}

	/// <summary>
	/// Clearing the checkbox also turns the auto-generate field off through its CheckedChanged
	/// handler.
	/// </summary>
	private void RemovePreviewButton_Click(object sender, EventArgs e)
	{
		this.SetPreview(null);
		this.autoGeneratePreviewCheckBox.Checked = false;
		this.UpdateNewPreview();
	}

	/// <summary>
	/// Only the displayed bitmaps are disposed here, so the texture is still readable through
	/// GetPreview after the dialog closes.
	/// </summary>
	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		base.OnFormClosing(e);
		if (this.newPreviewPictureBox.Image != null)
		{
			this.newPreviewPictureBox.Image.Dispose();
		}
		if (this.currentPreviewPictureBox.Image != null)
		{
			this.currentPreviewPictureBox.Image.Dispose();
		}
	}

	private void DescriptionTextBox_TextChanged(object sender, EventArgs e)
	{
		this.SetDescription(this.descriptionTextBox.Text);
	}

	/// <summary>
	/// The button's DialogResult is OK, so the caller sees OK once the form closes.
	/// </summary>
	private void OkButton_Click(object sender, EventArgs e)
	{
		base.Close();
	}
}
