/*
 * Provides an abstract expandable property-grid converter that also claims string conversion. It
 * also defines a small dialog that shows generated error details in a read-only box, with a button
 * to copy them to the clipboard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public abstract class StringConvertibleObjectConverter : System.ComponentModel.ExpandableObjectConverter
{
    protected StringConvertibleObjectConverter() { }

    /// <summary>
    /// Only the capability is declared for string; the conversion itself is not overridden here, so
    /// derived converters must supply it.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        if (sourceType == typeof(string))
            return true;
        else
            return base.CanConvertFrom(context, sourceType);
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(string))
            return true;
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Returning true tells the property grid to rebuild the value through CreateInstance from its
    /// child property values when one of them is edited.
    /// </summary>
    public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
    {
        return true;
    }
}

public sealed class ErrorReportForm : Form
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.TextBox textBox;
    private System.Windows.Forms.Button copyButton;
    private System.Windows.Forms.Label headerLabel;

    #region Methods
    public ErrorReportForm()
    {
        InitializeComponent();

        // The last argument is passed as null, and the text is trimmed so the box does not start
        // or end with blank lines.
        this.textBox.Text = Yargis.ErrorHandler.GenerateErrorMessage(Yargis.EditorStrings.ErrorReportingFormErrorReportingLabelErrorHeader, Yargis.EditorStrings.ErrorReportingFormErrorReportingLabelMessageHeader, Yargis.EditorStrings.ErrorReportingFormErrorReportingLabelStackTraceHeader, null).Trim();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    private void InitializeComponent()
    {
        this.okButton = new System.Windows.Forms.Button();
        this.textBox = new System.Windows.Forms.TextBox();
        this.copyButton = new System.Windows.Forms.Button();
        this.headerLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // okButton
        // 
        this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.okButton.Location = new System.Drawing.Point(255, 231);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 0;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // textBox
        // 
        this.textBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.textBox.Location = new System.Drawing.Point(13, 32);
        this.textBox.Multiline = true;
        this.textBox.Name = "textBox";
        this.textBox.ReadOnly = true;
        this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.textBox.Size = new System.Drawing.Size(317, 193);
        this.textBox.TabIndex = 1;
        this.textBox.WordWrap = false;
        // 
        // copyButton
        // 
        this.copyButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.copyButton.Location = new System.Drawing.Point(13, 231);
        this.copyButton.Name = "copyButton";
        this.copyButton.Size = new System.Drawing.Size(106, 23);
        this.copyButton.TabIndex = 2;
        this.copyButton.Text = "Copy to Clipboard";
        this.copyButton.UseVisualStyleBackColor = true;
        this.copyButton.Click += (sender, e) => System.Windows.Forms.Clipboard.SetText(this.textBox.Text);
        // 
        // headerLabel
        // 
        this.headerLabel.AutoSize = true;
        this.headerLabel.Location = new System.Drawing.Point(13, 13);
        this.headerLabel.Name = "headerLabel";
        this.headerLabel.Size = new System.Drawing.Size(313, 13);
        this.headerLabel.TabIndex = 3;
        this.headerLabel.Text = "Please include the following details in your error report:";
        // 
        // ErrorReportForm
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(342, 273);
        this.Controls.Add(this.headerLabel);
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.textBox);
        this.Controls.Add(this.okButton);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(350, 300);
        this.Name = "ErrorReportForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "Error Report";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
