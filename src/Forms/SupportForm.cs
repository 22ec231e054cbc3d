/*
 * Fills a read-only text box with details of this copy and machine when the form loads, lets the
 * user copy them to the clipboard, and opens the support address shown in the link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// Support: what the vendor's support asks for about this copy, to copy into a request, and the support page.
public sealed class SupportForm : RadForm
{
    private IContainer components;
    private RadTextBox detailsTextBox;
    private LinkLabel supportLink;
    private RadButton copyButton;
    private RadButton closeButton;

    public SupportForm()
    {
        InitializeComponent();
    }

    private void SupportForm_Load(object sender, EventArgs e)
    {
        // Lines end in CR LF, so they break in the multiline box and paste as separate lines. Each
        // line has a fixed label, so the text is never empty when copied.
        detailsTextBox.Text = "Version: " + AppSettingsStore.ConfigFileName + "\r\n"
            + "Edition: " + AppSettingsStore.GetEditionName() + "\r\n"
            + "Registered: " + (AccountStore.bjw() ? "yes" : "no") + "\r\n"
            + "Serial: " + AppSettingsStore.SearchText + "\r\n"
            + "Data folder: " + AppSettingsStore.GetDataFolder() + "\r\n"
            + "Company database: " + AppSettingsStore.GetLogFolder() + "\r\n"
            + "Machine: " + Environment.MachineName + "\r\n"
            + "System: " + Environment.OSVersion;
        // The link text itself is the address, and the click handler opens exactly that text.
        supportLink.Text = AppSettingsStore.GetSupportUrl();
    }

    private void CopyButton_Click(object sender, EventArgs e)
    {
        Clipboard.SetText(detailsTextBox.Text);
    }

    private void SupportLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(supportLink.Text, false);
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
        this.detailsTextBox = new RadTextBox();
        this.supportLink = new LinkLabel();
        this.copyButton = new RadButton();
        this.closeButton = new RadButton();
        ((ISupportInitialize)this.detailsTextBox).BeginInit();
        ((ISupportInitialize)this.copyButton).BeginInit();
        ((ISupportInitialize)this.closeButton).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        // 
        // detailsTextBox
        // 
        this.detailsTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.detailsTextBox.Location = new Point(12, 12);
        this.detailsTextBox.Multiline = true;
        this.detailsTextBox.Name = "detailsTextBox";
        this.detailsTextBox.ReadOnly = true;
        this.detailsTextBox.Size = new Size(436, 150);
        this.detailsTextBox.TabIndex = 0;
        // 
        // supportLink
        // 
        this.supportLink.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.supportLink.AutoSize = true;
        this.supportLink.Location = new Point(12, 176);
        this.supportLink.Name = "supportLink";
        this.supportLink.TabIndex = 1;
        this.supportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.SupportLink_LinkClicked);
        // 
        // copyButton
        // 
        this.copyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.copyButton.Location = new Point(258, 170);
        this.copyButton.Name = "copyButton";
        this.copyButton.Size = new Size(100, 24);
        this.copyButton.TabIndex = 2;
        this.copyButton.Text = "Copy details";
        this.copyButton.Click += new EventHandler(this.CopyButton_Click);
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Location = new Point(368, 170);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(80, 24);
        this.closeButton.TabIndex = 3;
        this.closeButton.Text = "Close";
        this.closeButton.Click += new EventHandler((sender, e) => Close());
        // 
        // SupportForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(460, 206);
        this.Controls.Add(this.detailsTextBox);
        this.Controls.Add(this.supportLink);
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.closeButton);
        this.Name = "SupportForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Support";
        this.Load += new EventHandler(this.SupportForm_Load);
        ((ISupportInitialize)this.detailsTextBox).EndInit();
        ((ISupportInitialize)this.copyButton).EndInit();
        ((ISupportInitialize)this.closeButton).EndInit();
        ((ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
