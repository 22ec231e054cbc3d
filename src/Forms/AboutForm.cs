/*
 * Load reads the registration check once. Nothing updates the form after LicenseDialog closes, so
 * a key entered there shows only the next time the form loads. isButton has to be set before the
 * form is shown, because Load reads it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The licence entry: tells whether this copy is registered and opens the key entry (LicenseDialog) for it.
// Shown at start-up while no licence is registered, and from the name registration (isButton).
public sealed class AboutForm : RadForm
{
    public bool isButton;
    public bool IsChanged;
    private IContainer components;
    private RadLabel messageLabel;
    private RadButton keyButton;
    private RadButton closeButton;

    public AboutForm()
    {
        InitializeComponent();
    }

    private void AboutForm_Load(object sender, EventArgs e)
    {
        if (AccountStore.bjw())
        {
            messageLabel.Text = "This copy is registered.";
            keyButton.Visible = false;
        }
        else if (!isButton)
        {
            // An unregistered copy goes on waiting for its online activation, under the serial of this installation.
            AppSettingsStore.IsDebug = true;
            // GetDisplayId receives the Windows user name, so SearchText becomes that name in
            // upper case, a dash and eight hex digits from a hash of the machine and user names.
            AppSettingsStore.SearchText = AccountStore.GetDisplayId(Environment.UserName);
        }
        // The same button closes the form in both cases; only its caption changes.
        closeButton.Text = isButton ? "Close" : "Continue";
    }

    private void KeyButton_Click(object sender, EventArgs e)
    {
        LicenseDialog dialog = new LicenseDialog(Environment.UserName);
        dialog.ShowDialog(this);
    }

    private void CloseButton_Click(object sender, EventArgs e)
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

    private void InitializeComponent()
    {
        this.messageLabel = new RadLabel();
        this.keyButton = new RadButton();
        this.closeButton = new RadButton();
        ((ISupportInitialize)this.messageLabel).BeginInit();
        ((ISupportInitialize)this.keyButton).BeginInit();
        ((ISupportInitialize)this.closeButton).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        // 
        // messageLabel
        // 
        this.messageLabel.AutoSize = false;
        this.messageLabel.Location = new Point(12, 12);
        this.messageLabel.Name = "messageLabel";
        this.messageLabel.Size = new Size(376, 80);
        this.messageLabel.TabIndex = 0;
        this.messageLabel.Text = "This copy of the program is not registered.\nEnter the key the vendor issued for this installation, or continue without registering.";
        // 
        // keyButton
        // 
        this.keyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.keyButton.Location = new Point(178, 104);
        this.keyButton.Name = "keyButton";
        this.keyButton.Size = new Size(100, 24);
        this.keyButton.TabIndex = 1;
        this.keyButton.Text = "Enter key...";
        this.keyButton.Click += new EventHandler(this.KeyButton_Click);
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.Location = new Point(288, 104);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(100, 24);
        this.closeButton.TabIndex = 2;
        this.closeButton.Text = "Continue";
        this.closeButton.Click += new EventHandler(this.CloseButton_Click);
        // 
        // AboutForm
        // 
        this.AcceptButton = this.keyButton;
        this.CancelButton = this.closeButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(400, 140);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.keyButton);
        this.Controls.Add(this.closeButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "AboutForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Registration";
        this.Load += new EventHandler(this.AboutForm_Load);
        ((ISupportInitialize)this.messageLabel).EndInit();
        ((ISupportInitialize)this.keyButton).EndInit();
        ((ISupportInitialize)this.closeButton).EndInit();
        ((ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
