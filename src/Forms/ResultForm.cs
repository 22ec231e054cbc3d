/*
 * A small fixed dialog whose label first says the trimmed location is not registered. Ins_lay
 * replaces that text with the outcome of the registration, or leaves it when Import is false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The result of a location name registered online: Ins_lay records the name (when Import is set) and the
// form tells the user.
public sealed class ResultForm : RadForm
{
    public bool Import;
    private readonly string locationName;
    private readonly bool dimension;
    private IContainer components;
    private RadLabel resultLabel;
    private RadButton okButton;

    public ResultForm(string name, bool isDimension)
    {
        // The name is trimmed once here, so the label and the stored location use the same text.
        locationName = ValueConverter.ToText(name).Trim();
        dimension = isDimension;
        InitializeComponent();
    }

    public void Ins_lay()
    {
        if (!Import)
        {
            return;
        }
        try
        {
            // The kind stored is Dimension or Formula, chosen by the flag passed to the
            // constructor.
            AccountStore.AddLocation(locationName, dimension ? "Dimension" : "Formula", string.Empty, AccountStore.GetDay());
            resultLabel.Text = "The location " + locationName + " is registered.";
        }
        catch (Exception ex)
        {
            // Any failure is caught, and its message is shown in the label instead of leaving the
            // call.
            resultLabel.Text = "The location " + locationName + " could not be registered: " + ex.Message;
        }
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
        this.resultLabel = new RadLabel();
        this.okButton = new RadButton();
        ((ISupportInitialize)this.resultLabel).BeginInit();
        ((ISupportInitialize)this.okButton).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        // 
        // resultLabel
        // 
        this.resultLabel.AutoSize = false;
        this.resultLabel.Location = new Point(12, 12);
        this.resultLabel.Name = "resultLabel";
        this.resultLabel.Size = new Size(336, 60);
        this.resultLabel.TabIndex = 0;
        this.resultLabel.Text = "The location " + locationName + " is not registered.";
        // 
        // okButton
        // 
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(268, 80);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(80, 24);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "OK";
        // 
        // ResultForm
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(360, 116);
        this.Controls.Add(this.resultLabel);
        this.Controls.Add(this.okButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ResultForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Location registration";
        ((ISupportInitialize)this.resultLabel).EndInit();
        ((ISupportInitialize)this.okButton).EndInit();
        ((ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
