/*
 * Shows a one-line text box and turns its text into a value. Evaluate runs the text through
 * Yargis.Global.Lua.DoString and returns the result. If the settings button was pressed, Evaluate
 * instead returns the editor's settings object without running any code.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The editing form for Lua object expressions.
/// </summary>
public sealed class LuaExpressionDialog : Form
{
    #region Fields
    /// <summary>
    /// Stays null until the settings button is clicked; once set, it takes priority over the
    /// script.
    /// </summary>
    private object OverrideResult;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button cancelBtn;
    private System.Windows.Forms.Button okBtn;
    private System.Windows.Forms.Label promptLabel;
    private System.Windows.Forms.TextBox codeEdit;
    private System.Windows.Forms.Button settingsBtn;
    #endregion

    #region Constructors

    public LuaExpressionDialog()
    {
        InitializeComponent();

        OverrideResult = null;
    }

    #endregion

    #region Member Functions

    public string GetScriptText()
    {
        return codeEdit.Text;
    }

    public object Evaluate()
    {
        if (OverrideResult != null)
            return OverrideResult;

        //Evaluate the code.
        try
        {
            object[] results = Yargis.Global.Lua.DoString(GetScriptText(), "Inline result text");

            // Only a script that returns exactly one value gives a result; zero or several values
            // fall through to null.
            if (results.Length == 1)
                return results[0];
        }
        catch (Exception ex)
        {
            // Errors are reported to the user, and the method then returns null.
            MessageBox.Show(this, ex.ToString(), "Error while evaluating", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        return null;
    }

    private void settingsBtn_Click(object sender, EventArgs e)
    {
        // settingsBtn has DialogResult OK, so this click also closes the dialog, and the caller's
        // Evaluate then returns the settings object.
        OverrideResult = YargisEditor.Properties.Settings.Default;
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

    private void InitializeComponent()
    {
        this.cancelBtn = new System.Windows.Forms.Button();
        this.okBtn = new System.Windows.Forms.Button();
        this.promptLabel = new System.Windows.Forms.Label();
        this.codeEdit = new System.Windows.Forms.TextBox();
        this.settingsBtn = new System.Windows.Forms.Button();
        this.SuspendLayout();
        //
        // cancelBtn
        //
        this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelBtn.Location = new System.Drawing.Point(317, 56);
        this.cancelBtn.Name = "cancelBtn";
        this.cancelBtn.Size = new System.Drawing.Size(75, 23);
        this.cancelBtn.TabIndex = 2;
        this.cancelBtn.Text = "";
        this.cancelBtn.UseVisualStyleBackColor = true;
        //
        // okBtn
        //
        this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okBtn.Location = new System.Drawing.Point(233, 56);
        this.okBtn.Name = "okBtn";
        this.okBtn.Size = new System.Drawing.Size(75, 23);
        this.okBtn.TabIndex = 1;
        this.okBtn.Text = "";
        this.okBtn.UseVisualStyleBackColor = true;
        //
        // promptLabel
        //
        this.promptLabel.AutoSize = true;
        this.promptLabel.Location = new System.Drawing.Point(13, 13);
        this.promptLabel.Name = "promptLabel";
        this.promptLabel.Size = new System.Drawing.Size(295, 13);
        this.promptLabel.TabIndex = 4;
        this.promptLabel.Text = "";
        //
        // codeEdit
        //
        this.codeEdit.Location = new System.Drawing.Point(16, 30);
        this.codeEdit.Name = "codeEdit";
        this.codeEdit.Size = new System.Drawing.Size(376, 20);
        this.codeEdit.TabIndex = 0;
        //
        // settingsBtn
        //
        this.settingsBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.settingsBtn.Location = new System.Drawing.Point(16, 53);
        this.settingsBtn.Name = "settingsBtn";
        this.settingsBtn.Size = new System.Drawing.Size(102, 23);
        this.settingsBtn.TabIndex = 5;
        this.settingsBtn.Text = "";
        this.settingsBtn.UseVisualStyleBackColor = true;
        this.settingsBtn.Click += new System.EventHandler(this.settingsBtn_Click);
        //
        // LuaExpressionDialog
        //
        this.AcceptButton = this.okBtn;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelBtn;
        this.ClientSize = new System.Drawing.Size(404, 88);
        this.Controls.Add(this.settingsBtn);
        this.Controls.Add(this.codeEdit);
        this.Controls.Add(this.promptLabel);
        this.Controls.Add(this.okBtn);
        this.Controls.Add(this.cancelBtn);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "LuaExpressionDialog";
        this.Text = "";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
