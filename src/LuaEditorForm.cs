/*
 * Shows a Lua script in a Scintilla code box inside a modal dialog whose OK and Cancel buttons
 * close it with their dialog results. SetData fills the box and then clears Changed, the box's
 * TextChanged handler sets Changed again on every later edit, and GetValue reads the text back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Yargis;
using YargisEditor.PropertySupport;

/// <summary>
/// Modal editor for a Lua script. SetData takes the script as text or as a LuaRunner; GetValue
/// gives the text.
/// </summary>
public sealed class LuaEditorForm : IEditorForm
{
    private System.ComponentModel.IContainer components = null;
    private ScintillaNET.Scintilla codeEdit;
    private System.Windows.Forms.Button okBtn;
    private System.Windows.Forms.Button cancelBtn;

    public LuaEditorForm()
        : base()
    {
        InitializeComponent();
        this.codeEdit.ContextMenu = new ScintillaContextMenu(this.codeEdit);
        BaseTitle = "Lua Script";
        ChangedMessage = "The script has been changed.";
    }

    public override void SetData(ITypeDescriptorContext context, IWindowsFormsEditorService service, object value)
    {
        LuaRunner runner = value as LuaRunner;
        // A LuaRunner gives its Code; any other value that is not a string, null included, opens
        // an empty box.
        this.codeEdit.Text = runner != null ? runner.Code : (value as string) ?? string.Empty;
        // Loading the script is not an edit.
        Changed = false;
    }

    public override object GetValue()
    {
        // This is always the plain text, even when SetData was given a LuaRunner.
        return this.codeEdit.Text;
    }

    private void codeEdit_TextChanged(object sender, EventArgs e)
    {
        Changed = true;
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
        this.codeEdit = new ScintillaNET.Scintilla();
        this.okBtn = new System.Windows.Forms.Button();
        this.cancelBtn = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        // codeEdit
        //
        this.codeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.codeEdit.Location = new System.Drawing.Point(12, 12);
        this.codeEdit.Name = "codeEdit";
        this.codeEdit.Size = new System.Drawing.Size(560, 308);
        this.codeEdit.TabIndex = 0;
        this.codeEdit.TextChanged += new System.EventHandler(this.codeEdit_TextChanged);
        //
        // okBtn
        //
        this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okBtn.Location = new System.Drawing.Point(416, 326);
        this.okBtn.Name = "okBtn";
        this.okBtn.Size = new System.Drawing.Size(75, 23);
        this.okBtn.TabIndex = 1;
        this.okBtn.Text = "OK";
        this.okBtn.UseVisualStyleBackColor = true;
        //
        // cancelBtn
        //
        this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelBtn.Location = new System.Drawing.Point(497, 326);
        this.cancelBtn.Name = "cancelBtn";
        this.cancelBtn.Size = new System.Drawing.Size(75, 23);
        this.cancelBtn.TabIndex = 2;
        this.cancelBtn.Text = "Cancel";
        this.cancelBtn.UseVisualStyleBackColor = true;
        //
        // LuaEditorForm
        //
        // The code box takes Enter for new lines, so there is no accept button.
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelBtn;
        this.ClientSize = new System.Drawing.Size(584, 361);
        this.Controls.Add(this.cancelBtn);
        this.Controls.Add(this.okBtn);
        this.Controls.Add(this.codeEdit);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(300, 200);
        this.Name = "LuaEditorForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }
}
