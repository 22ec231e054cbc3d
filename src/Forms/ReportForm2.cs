/*
 * Shows a message with the day count and a read-only grid of subscription rows, both taken from
 * the public fields when the form loads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// Shown instead of a company when the vendor's registration server reports subscriptions none of which
// covers today: the subscription rows it sent, and how many days ago the last one ended.
public sealed class ReportForm2 : RadForm
{
    /// <summary>
    /// MaxDaysUsed and ImportedTable must be set before the form is shown, because Load reads them
    /// only once.
    /// </summary>
    public int MaxDaysUsed;
    public DataTable ImportedTable;
    private IContainer components;
    private RadLabel messageLabel;
    private RadGridView subscriptionsGrid;
    private RadButton closeButton;

    public ReportForm2(MainForm2 owner)
    {
        InitializeComponent();
    }

    private void ReportForm2_Load(object sender, EventArgs e)
    {
        messageLabel.Text = "No subscription of this copy covers today: the last one ended " + MaxDaysUsed + " days ago.\nThe companies can be opened again once the subscription is renewed.";
        subscriptionsGrid.DataSource = ImportedTable;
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
        this.messageLabel = new RadLabel();
        this.subscriptionsGrid = new RadGridView();
        this.closeButton = new RadButton();
        ((ISupportInitialize)this.messageLabel).BeginInit();
        ((ISupportInitialize)this.subscriptionsGrid).BeginInit();
        ((ISupportInitialize)this.subscriptionsGrid.MasterTemplate).BeginInit();
        ((ISupportInitialize)this.closeButton).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        // 
        // messageLabel
        // 
        this.messageLabel.AutoSize = false;
        this.messageLabel.Location = new Point(12, 12);
        this.messageLabel.Name = "messageLabel";
        this.messageLabel.Size = new Size(536, 40);
        this.messageLabel.TabIndex = 0;
        // 
        // subscriptionsGrid
        // 
        this.subscriptionsGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.subscriptionsGrid.Location = new Point(12, 58);
        this.subscriptionsGrid.MasterTemplate.AllowAddNewRow = false;
        this.subscriptionsGrid.MasterTemplate.AllowDeleteRow = false;
        this.subscriptionsGrid.MasterTemplate.AllowEditRow = false;
        this.subscriptionsGrid.Name = "subscriptionsGrid";
        this.subscriptionsGrid.ShowGroupPanel = false;
        this.subscriptionsGrid.Size = new Size(536, 200);
        this.subscriptionsGrid.TabIndex = 1;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Location = new Point(468, 266);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(80, 24);
        this.closeButton.TabIndex = 2;
        this.closeButton.Text = "Close";
        // 
        // ReportForm2
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(560, 300);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.subscriptionsGrid);
        this.Controls.Add(this.closeButton);
        this.Name = "ReportForm2";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Subscription";
        this.Load += new EventHandler(this.ReportForm2_Load);
        ((ISupportInitialize)this.messageLabel).EndInit();
        ((ISupportInitialize)this.subscriptionsGrid.MasterTemplate).EndInit();
        ((ISupportInitialize)this.subscriptionsGrid).EndInit();
        ((ISupportInitialize)this.closeButton).EndInit();
        ((ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
