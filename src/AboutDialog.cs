/*
 * A fixed-size dialog that fills its labels and window title from the assembly's name and version
 * once the designer code has built the controls. Its OK button is both the accept and the cancel
 * button, so Enter and Escape both close it.
 */
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Shows the editor's name and version, read from its assembly.
/// </summary>
public sealed class AboutDialog : Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.Label versionLabel;
    private System.Windows.Forms.Button okBtn;

    public AboutDialog()
    {
        InitializeComponent();

        // This runs after InitializeComponent because that method creates the labels these lines
        // write to.
        AssemblyName assemblyName = typeof(AboutDialog).Assembly.GetName();
        this.nameLabel.Text = assemblyName.Name;
        this.versionLabel.Text = "Version " + assemblyName.Version;
        this.Text = "About " + assemblyName.Name;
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
        this.nameLabel = new System.Windows.Forms.Label();
        this.versionLabel = new System.Windows.Forms.Label();
        this.okBtn = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        // nameLabel
        //
        this.nameLabel.AutoSize = true;
        this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
        this.nameLabel.Location = new System.Drawing.Point(12, 12);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.Size = new System.Drawing.Size(0, 20);
        this.nameLabel.TabIndex = 0;
        //
        // versionLabel
        //
        this.versionLabel.AutoSize = true;
        this.versionLabel.Location = new System.Drawing.Point(13, 40);
        this.versionLabel.Name = "versionLabel";
        this.versionLabel.Size = new System.Drawing.Size(0, 13);
        this.versionLabel.TabIndex = 1;
        //
        // okBtn
        //
        this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okBtn.Location = new System.Drawing.Point(197, 72);
        this.okBtn.Name = "okBtn";
        this.okBtn.Size = new System.Drawing.Size(75, 23);
        this.okBtn.TabIndex = 2;
        this.okBtn.Text = "OK";
        this.okBtn.UseVisualStyleBackColor = true;
        //
        // AboutDialog
        //
        this.AcceptButton = this.okBtn;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.okBtn;
        this.ClientSize = new System.Drawing.Size(284, 107);
        this.Controls.Add(this.okBtn);
        this.Controls.Add(this.versionLabel);
        this.Controls.Add(this.nameLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AboutDialog";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
