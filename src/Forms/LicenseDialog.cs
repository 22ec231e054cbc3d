/*
 * A Telerik dialog shows a read-only user id and accepts a new password. The constructor
 * upper-cases the given id, and Load fills the id box through AccountStore.GetDisplayId. On OK,
 * AccountStore.IsFormat checks the password against that id, and then
 * AccountStore.UpdatePasswordDB is called with KeyRequired, the id, the password and
 * AccountStore.GetDay(). Closing by any path runs FormClosing, which makes the owner visible
 * again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;


public sealed class LicenseDialog : Telerik.WinControls.UI.RadForm
{
    /// <summary>
    /// No code here assigns this field, so the caller sets it before OK is pressed; it is passed
    /// unchanged to UpdatePasswordDB.
    /// </summary>
    public bool KeyRequired;
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel pnlBottom;
    private Telerik.WinControls.UI.RadTextBox txtUserId;
    private Telerik.WinControls.UI.RadLabel lblUserId;
    private System.Windows.Forms.LinkLabel LinkLabel1;
    private Telerik.WinControls.UI.RadButton cmdOk;
    private Telerik.WinControls.UI.RadTextBox txtPassword;
    private Telerik.WinControls.UI.RadLabel lblPassword;
    private string UId = string.Empty;
    public LicenseDialog(string UserId)
    {
        // UserId must not be null, because ToUpper would throw; the display lookup and both
        // AccountStore checks use this upper-cased form.
        UId = UserId.ToUpper();
        InitializeComponent();
    }

    private void LinkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        string myWebsite = "https://" + AppSettingsStore.RegistrySubKey;
        try
        {
            // Any exception from starting the URL is swallowed, so a failure to open it shows
            // nothing.
            System.Diagnostics.Process.Start(myWebsite);
        }
        catch
        {
        }
    }

    private void Form1_FormClosing(object sender, FormClosingEventArgs e)
    {
        // This requires the dialog to have been shown with an Owner; with no owner, this line
        // throws.
        this.Owner.Visible = true;
    }

    private void LicenseDialog_Load(object sender, System.EventArgs e)
    {
        txtUserId.Text = AccountStore.GetDisplayId(UId);
    }

    /// <summary>
    /// تابع تغییر 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void cmdOk_Click(object sender, System.EventArgs e)
    {
        if (AccountStore.IsFormat(txtPassword.Text, UId))
        {
            // When the update returns false, no message is shown and the dialog stays open.
            if (AccountStore.UpdatePasswordDB(KeyRequired, UId, txtPassword.Text, AccountStore.GetDay(), string.Empty))
            {
                // An AboutForm owner is flagged through IsChanged and closed instead of showing
                // the success message.
                if (this.Owner is AboutForm)
                {
                    var o = (AboutForm)this.Owner;
                    o.IsChanged = true;
                    o.Close();
                }
                else
                {
                    Notifier.ShowMessage("با تشکر، عملیات تغییر با موفقیت انجام شد ");
                }
                this.Close();
                return;
            }
        }
        else
        {
            Notifier.ShowWarning("رمز عبور نا معتبر است، مجددا تلاش فرمایید.");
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
        this.pnlBottom = new RadPanel();
        this.cmdOk = new RadButton();
        this.txtPassword = new RadTextBox();
        this.lblPassword = new RadLabel();
        this.txtUserId = new RadTextBox();
        this.lblUserId = new RadLabel();
        this.LinkLabel1 = new System.Windows.Forms.LinkLabel();
        ((System.ComponentModel.ISupportInitialize)this.pnlBottom).BeginInit();
        this.pnlBottom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.cmdOk).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.txtPassword).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.lblPassword).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.txtUserId).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.lblUserId).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        // 
        // pnlBottom
        // 
        this.pnlBottom.Controls.Add(this.cmdOk);
        this.pnlBottom.Controls.Add(this.txtPassword);
        this.pnlBottom.Controls.Add(this.lblPassword);
        this.pnlBottom.Controls.Add(this.txtUserId);
        this.pnlBottom.Controls.Add(this.lblUserId);
        this.pnlBottom.Controls.Add(this.LinkLabel1);
        this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlBottom.Location = new System.Drawing.Point(0, 0);
        this.pnlBottom.Name = "pnlBottom";
        this.pnlBottom.Size = new System.Drawing.Size(317, 160);
        this.pnlBottom.TabIndex = 0;
        // 
        // cmdOk
        // 
        this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.cmdOk.Location = new System.Drawing.Point(115, 130);
        this.cmdOk.Name = StringTable.Get(2103471816);
        this.cmdOk.Size = new System.Drawing.Size(93, 24);
        this.cmdOk.TabIndex = 1;
        this.cmdOk.Text = StringTable.Get(2103471835);
        this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
        // 
        // txtPassword
        // 
        this.txtPassword.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.txtPassword.Location = new System.Drawing.Point(34, 104);
        this.txtPassword.Name = StringTable.Get(2103470379);
        this.txtPassword.Size = new System.Drawing.Size(254, 20);
        this.txtPassword.TabIndex = 0;
        this.txtPassword.TabStop = false;
        // 
        // lblPassword
        // 
        this.lblPassword.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.lblPassword.AutoSize = false;
        this.lblPassword.Location = new System.Drawing.Point(12, 71);
        this.lblPassword.Name = StringTable.Get(2103600956);
        this.lblPassword.Size = new System.Drawing.Size(293, 30);
        this.lblPassword.TabIndex = 18;
        this.lblPassword.Text = StringTable.Get(2103470395);
        this.lblPassword.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // txtUserId
        // 
        this.txtUserId.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.txtUserId.BackColor = System.Drawing.Color.DarkGray;
        this.txtUserId.Location = new System.Drawing.Point(34, 45);
        this.txtUserId.Name = StringTable.Get(2103470501);
        this.txtUserId.ReadOnly = true;
        this.txtUserId.Size = new System.Drawing.Size(254, 20);
        this.txtUserId.TabIndex = 17;
        this.txtUserId.TabStop = false;
        ((Telerik.WinControls.UI.RadTextBoxItem)this.txtUserId.GetChildAt(0).GetChildAt(0)).BackColor = System.Drawing.Color.Gainsboro;
        ((Telerik.WinControls.Primitives.FillPrimitive)this.txtUserId.GetChildAt(0).GetChildAt(1)).BackColor = System.Drawing.Color.Gainsboro;
        // 
        // lblUserId
        // 
        this.lblUserId.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.lblUserId.AutoSize = false;
        this.lblUserId.Location = new System.Drawing.Point(27, 12);
        this.lblUserId.Name = StringTable.Get(2103600923);
        this.lblUserId.Size = new System.Drawing.Size(268, 29);
        this.lblUserId.TabIndex = 16;
        this.lblUserId.Text = StringTable.Get(2103470512);
        this.lblUserId.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // LinkLabel1
        // 
        this.LinkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.LinkLabel1.AutoSize = true;
        this.LinkLabel1.Font = new System.Drawing.Font(StringTable.Get(2103603341), 6.5f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.LinkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
        this.LinkLabel1.Location = new System.Drawing.Point(243, 145);
        this.LinkLabel1.Name = StringTable.Get(2103470558);
        this.LinkLabel1.Size = new System.Drawing.Size(73, 12);
        this.LinkLabel1.TabIndex = 12;
        this.LinkLabel1.TabStop = true;
        this.LinkLabel1.Text = StringTable.Get(2103470127);
        this.LinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1_LinkClicked);
        // 
        // LicenseDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(317, 160);
        this.Controls.Add(this.pnlBottom);
        this.MaximizeBox = false;
        this.Name = StringTable.Get(2103470083);
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.Get(2103470101);
        this.ThemeName = StringTable.Get(2103600668);
        this.Load += new System.EventHandler(this.LicenseDialog_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
        ((System.ComponentModel.ISupportInitialize)this.pnlBottom).EndInit();
        this.pnlBottom.ResumeLayout(false);
        this.pnlBottom.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.cmdOk).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.txtPassword).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.lblPassword).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.txtUserId).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.lblUserId).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
