/*
 * A Telerik RadForm confirmation dialog whose visible buttons and returned DialogResult depend on
 * a mode number. Callers set the message with SetMessage and the mode with SetMode before showing
 * it, because OnDialogLoad reads both only once, at Load. Mode 0 shows yes, button3 and cancel.
 * Mode 1 shows button3 and button4 with texts from StringTable. Mode 2 shows only close, and any
 * other mode leaves all five designer buttons visible.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Primitives;
using System.ComponentModel;

public sealed class ConfirmDialog : Telerik.WinControls.UI.RadForm
{
    private System.ComponentModel.IContainer components = null;
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null){ components.Dispose(); }
        base.Dispose(disposing);
    }

    private Telerik.WinControls.UI.RadPanel msgPanel;
    private Telerik.WinControls.UI.RadButton button3;
    private Telerik.WinControls.UI.RadButton yesButton;
    private Telerik.WinControls.UI.RadButton cancelButton;
    private Telerik.WinControls.UI.RadLabel msgLabel;
    private Telerik.WinControls.UI.RadButton button4;
    private Telerik.WinControls.UI.RadButton closeButton;

    public ConfirmDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Designer layout: five buttons in a bottom-docked panel with the message label docked above;
    /// OnDialogLoad adjusts their visibility per mode.
    /// </summary>
    private void InitializeComponent()
    {
        msgPanel = new Telerik.WinControls.UI.RadPanel();
        closeButton = new Telerik.WinControls.UI.RadButton();
        button4 = new Telerik.WinControls.UI.RadButton();
        button3 = new Telerik.WinControls.UI.RadButton();
        yesButton = new Telerik.WinControls.UI.RadButton();
        cancelButton = new Telerik.WinControls.UI.RadButton();
        msgLabel = new Telerik.WinControls.UI.RadLabel();
        ((System.ComponentModel.ISupportInitialize)(this.msgPanel)).BeginInit();
        this.msgPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.closeButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.button4)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.button3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.yesButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.msgLabel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // _MsgPanel
        this.msgPanel.Controls.Add(this.closeButton);
        this.msgPanel.Controls.Add(this.button4);
        this.msgPanel.Controls.Add(this.button3);
        this.msgPanel.Controls.Add(this.yesButton);
        this.msgPanel.Controls.Add(this.cancelButton);
        this.msgPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.msgPanel.Location = new System.Drawing.Point(0, 66);
        this.msgPanel.Name = "_MsgPanel";
        this.msgPanel.Size = new System.Drawing.Size(330, 30);
        this.msgPanel.TabIndex = 10;
        // _Btn5
        this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.closeButton.Location = new System.Drawing.Point(127, 3);
        this.closeButton.Name = "_Btn5";
        this.closeButton.Size = new System.Drawing.Size(75, 24);
        this.closeButton.TabIndex = 4;
        this.closeButton.Text = "閉じる";
        this.closeButton.Click += new System.EventHandler(delegate (object sender, EventArgs args) { this.Close(); });
        // _Btn4
        this.button4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.button4.Location = new System.Drawing.Point(169, 3);
        this.button4.Name = "_Btn4";
        this.button4.Size = new System.Drawing.Size(75, 24);
        this.button4.TabIndex = 4;
        this.button4.Text = "ボ4";
        this.button4.Click += new System.EventHandler(OnButton4Click);
        // _Btn3
        this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.button3.Location = new System.Drawing.Point(89, 3);
        this.button3.Name = "_Btn3";
        this.button3.Size = new System.Drawing.Size(75, 24);
        this.button3.TabIndex = 3;
        this.button3.Text = "ボ3";
        this.button3.Click += new System.EventHandler(OnButton3Click);
        // _Btn2
        this.yesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.yesButton.Location = new System.Drawing.Point(8, 3);
        this.yesButton.Name = "_Btn2";
        this.yesButton.Size = new System.Drawing.Size(75, 24);
        this.yesButton.TabIndex = 1;
        this.yesButton.Text = "はい";
        this.yesButton.Click += new System.EventHandler(delegate (object sender, EventArgs args) { this.DialogResult = System.Windows.Forms.DialogResult.Yes; this.Close(); });
        // _Btn1
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(249, 3);
        this.cancelButton.Name = "_Btn1";
        this.cancelButton.Size = new System.Drawing.Size(75, 24);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "キャンセル";
        this.cancelButton.Click += new System.EventHandler(OnCancelClick);
        // _MsgLabel
        this.msgLabel.AutoSize = false;
        this.msgLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.msgLabel.Location = new System.Drawing.Point(0, 0);
        this.msgLabel.Name = "_MsgLabel";
        this.msgLabel.Size = new System.Drawing.Size(330, 64);
        this.msgLabel.TabIndex = 11;
        this.msgLabel.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        // Form1

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(330, 96);
        this.Controls.Add(this.msgLabel);
        this.Controls.Add(this.msgPanel);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Form1";
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "確認";
        this.ThemeName = "Office2010Blue";
        this.Load += new System.EventHandler(OnDialogLoad);
        ((System.ComponentModel.ISupportInitialize)(this.msgPanel)).EndInit();
        this.msgPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.closeButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.button4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.button3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.yesButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.msgLabel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// In mode 1 this is the affirmative button and returns Yes; in every other mode it returns No.
    /// </summary>
    private void OnButton3Click(object sender, System.EventArgs args)
    {
        if (GetMode() != 1)
        {
            DialogResult = System.Windows.Forms.DialogResult.No;
        }
        else
        {
            DialogResult = System.Windows.Forms.DialogResult.Yes;
        }
        this.Close();
    }

    /// <summary>
    /// Mode 1 maps this button to No; every other mode returns Ignore.
    /// </summary>
    private void OnButton4Click(object sender, System.EventArgs args)
    {
        if (GetMode() != 1)
        {
            DialogResult = System.Windows.Forms.DialogResult.Ignore;
        }
        else
        {
            DialogResult = System.Windows.Forms.DialogResult.No;
        }
        this.Close();
    }

    private void OnCancelClick(object sender, EventArgs args) { DialogResult = System.Windows.Forms.DialogResult.Abort; this.Close(); }

    private void OnDialogLoad(object sender, System.EventArgs args)
    {
        if (GetMode() == 0)
        {
            cancelButton.Visible = true;
            button3.Visible = true;
            button4.Visible = false;
            yesButton.Visible = true;
            closeButton.Visible = false;
            button3.Text = "";
            button4.Text = "";
            msgLabel.Text = GetMessage();
            // Moves button3 into the slot of the hidden close button, between yes and cancel.
            button3.Left = closeButton.Left;
            return;
        }

        if (GetMode() == 1)
        {
            cancelButton.Visible = false;
            button3.Visible = false;
            button4.Visible = false;
            yesButton.Visible = false;
            closeButton.Visible = false;
            // The close button overlaps the button3 and button4 positions, so its z-order decides
            // which is drawn on top.
            closeButton.BringToFront();
            msgLabel.Text = GetMessage();
            button3.Visible = true;
            button4.Visible = true;
            button3.Text = StringTable.ku(2103468345);
            button4.Text = StringTable.ku(2103468294);
            return;
        }

        if (GetMode() == 2)
        {
            cancelButton.Visible = false;
            button3.Visible = false;
            button4.Visible = false;
            yesButton.Visible = false;
            closeButton.Visible = true;
            closeButton.Text = "閉じる";
            closeButton.BringToFront();
            msgLabel.Text = GetMessage();
            return;
        }
    }

    private string message;
    public string GetMessage()
    {
        return message;
    }
    public void SetMessage(string value)
    {
        message = value;
    }

    /// <summary>
    /// Defaults to 0, so a dialog shown without SetMode uses the yes, button3 and cancel layout.
    /// </summary>
    private int mode = 0;
    public int GetMode()
    {
        return mode;
    }
    public void SetMode(int value)
    {
        mode = value;
    }

}
