/*
 * Edits an opacity through a modal dialog whose track bar stores transparency as a whole step from
 * 0 to 25, and adds an editor attribute to a type's descriptor. The constructor turns a float
 * opacity into a step and GetOpacity turns it back, while Apply and Cancel close the dialog with
 * OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using YargisEditor.GUI;

public sealed class OpacityDialog : Form
{
    #region Windows Form Designer generated code

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonApply;
    private System.Windows.Forms.Label labelHelp;
    private System.Windows.Forms.TrackBar trackBarOpacity;

    #endregion

    /// <summary>
    /// Create a new OpacityDialog with the given opacity.
    /// </summary>
    public OpacityDialog(float opacity)
    {
        // This must run first so that trackBarOpacity exists; an opacity outside 0 to 1 gives a
        // step outside 0 to 25, which the track bar rejects.
        this.InitializeComponent();
        // The track bar holds transparency in 25 steps: opacity 1 gives 0, and opacity 0.6 gives
        // 10 (rounded, as the float product is just under 10).
        this.trackBarOpacity.Value = (int)Math.Round((1f - opacity) * 25f);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.buttonCancel = new System.Windows.Forms.Button();
        this.buttonApply = new System.Windows.Forms.Button();
        this.labelHelp = new System.Windows.Forms.Label();
        this.trackBarOpacity = new System.Windows.Forms.TrackBar();
        ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).BeginInit();
        this.SuspendLayout();
        // 
        // buttonCancel
        // 
        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Location = new System.Drawing.Point(317, 81);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(75, 23);
        this.buttonCancel.TabIndex = 2;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        // 
        // buttonApply
        // 
        this.buttonApply.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.buttonApply.Location = new System.Drawing.Point(233, 81);
        this.buttonApply.Name = "buttonApply";
        this.buttonApply.Size = new System.Drawing.Size(75, 23);
        this.buttonApply.TabIndex = 1;
        this.buttonApply.Text = "Apply";
        this.buttonApply.UseVisualStyleBackColor = true;
        // 
        // labelHelp
        // 
        this.labelHelp.AutoSize = true;
        this.labelHelp.Location = new System.Drawing.Point(13, 13);
        this.labelHelp.Name = "labelHelp";
        this.labelHelp.Size = new System.Drawing.Size(275, 13);
        this.labelHelp.TabIndex = 4;
        this.labelHelp.Text = "Set the opacity for the level background and miscellaneous overlay.";
        // 
        // trackBarOpacity
        // 
        this.trackBarOpacity.Location = new System.Drawing.Point(16, 30);
        this.trackBarOpacity.Maximum = 25;
        this.trackBarOpacity.Name = "trackBarOpacity";
        this.trackBarOpacity.Size = new System.Drawing.Size(376, 45);
        this.trackBarOpacity.TabIndex = 0;
        this.trackBarOpacity.Text = "trackBarOpacity";
        // 
        // OpacityDialog
        // 
        this.AcceptButton = this.buttonApply;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.buttonCancel;
        this.ClientSize = new System.Drawing.Size(404, 118);
        this.Controls.Add(this.trackBarOpacity);
        this.Controls.Add(this.labelHelp);
        this.Controls.Add(this.buttonApply);
        this.Controls.Add(this.buttonCancel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OpacitySetForm";
        this.Text = "Set Level Opacity";
        ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Returns the opacity of the form [0,1].
    /// </summary>
    public float GetOpacity()
    {
        // This inverts the constructor's mapping: step 10 gives 1 - 10/25 = 0.6, and step 25 gives
        // 0.
        return 1f - (this.trackBarOpacity.Value / 25f);
    }
}

internal sealed class OpacityEditorDescriptor : CustomTypeDescriptor
{
    private string assemblyName;

    internal OpacityEditorDescriptor(Type type, ICustomTypeDescriptor parent)
      : base(parent)
    {
        this.assemblyName = type.Assembly.FullName;
    }

    public override AttributeCollection GetAttributes()
    {
        // The editor type name is qualified with the given type's assembly name.
        var attr = new EditorAttribute("YargisEditor.GUI.OpacitySetEditor, " + this.assemblyName,
                                       typeof(System.Drawing.Design.UITypeEditor));
        // The inherited attributes are copied into an array one slot longer, and the editor
        // attribute fills the last slot.
        AttributeCollection atts = base.GetAttributes();
        Attribute[] arr = new Attribute[atts.Count + 1];
        atts.CopyTo(arr, 0);
        arr[arr.Length - 1] = attr;
        return new AttributeCollection(arr);
    }
}
