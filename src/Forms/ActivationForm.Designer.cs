using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class ActivationForm
{
	private void InitializeComponent()
	{
		this.mainPanel = new RadPanel();
		this.infoGroupBox = new RadGroupBox();
		this.logoPanel = new Panel();
		this.logoPictureBox = new PictureBox();
		this.captionLabel1 = new Label();
		this.captionLabel2 = new Label();
		this.captionLabel3 = new Label();
		this.versionLabel = new Label();
		this.editionLabel = new Label();
		this.serialLabel = new Label();
		this.activatedLabel = new RadLabel();
		this.websiteLink = new LinkLabel();
		this.supportLink = new LinkLabel();
		this.activateButton = new RadButton();
		this.closeButton = new RadButton();
		((ISupportInitialize)this.mainPanel).BeginInit();
		this.mainPanel.SuspendLayout();
		((ISupportInitialize)this.infoGroupBox).BeginInit();
		this.infoGroupBox.SuspendLayout();
		this.logoPanel.SuspendLayout();
		((ISupportInitialize)this.logoPictureBox).BeginInit();
		((ISupportInitialize)this.activatedLabel).BeginInit();
		((ISupportInitialize)this.activateButton).BeginInit();
		((ISupportInitialize)this.closeButton).BeginInit();
		((ISupportInitialize)this).BeginInit();
		this.SuspendLayout();
		// 
		// mainPanel
		// 
		this.mainPanel.Controls.Add(this.infoGroupBox);
		this.mainPanel.Controls.Add(this.logoPanel);
		this.mainPanel.Controls.Add(this.websiteLink);
		this.mainPanel.Controls.Add(this.supportLink);
		this.mainPanel.Controls.Add(this.activateButton);
		this.mainPanel.Controls.Add(this.closeButton);
		this.mainPanel.Dock = DockStyle.Fill;
		this.mainPanel.Name = "mainPanel";
		this.mainPanel.Size = new Size(420, 260);
		this.mainPanel.TabIndex = 0;
		// 
		// logoPanel
		// 
		this.logoPanel.Controls.Add(this.logoPictureBox);
		this.logoPanel.Location = new Point(12, 12);
		this.logoPanel.Name = "logoPanel";
		this.logoPanel.Size = new Size(64, 64);
		this.logoPanel.TabIndex = 0;
		// 
		// logoPictureBox
		// 
		this.logoPictureBox.Dock = DockStyle.Fill;
		this.logoPictureBox.Name = "logoPictureBox";
		this.logoPictureBox.TabIndex = 0;
		this.logoPictureBox.TabStop = false;
		// 
		// infoGroupBox
		// 
		this.infoGroupBox.Controls.Add(this.captionLabel1);
		this.infoGroupBox.Controls.Add(this.versionLabel);
		this.infoGroupBox.Controls.Add(this.editionLabel);
		this.infoGroupBox.Controls.Add(this.captionLabel2);
		this.infoGroupBox.Controls.Add(this.captionLabel3);
		this.infoGroupBox.Controls.Add(this.serialLabel);
		this.infoGroupBox.Controls.Add(this.activatedLabel);
		this.infoGroupBox.HeaderText = "Activation";
		this.infoGroupBox.Location = new Point(88, 12);
		this.infoGroupBox.Name = "infoGroupBox";
		this.infoGroupBox.Size = new Size(320, 170);
		this.infoGroupBox.TabIndex = 1;
		this.infoGroupBox.Text = "Activation";
		// 
		// captionLabel1
		// 
		this.captionLabel1.AutoSize = true;
		this.captionLabel1.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
		this.captionLabel1.Location = new Point(10, 24);
		this.captionLabel1.Name = "captionLabel1";
		this.captionLabel1.TabIndex = 0;
		this.captionLabel1.Text = "Online activation";
		// 
		// versionLabel
		// 
		this.versionLabel.AutoSize = true;
		this.versionLabel.Location = new Point(10, 50);
		this.versionLabel.Name = "versionLabel";
		this.versionLabel.TabIndex = 1;
		// 
		// editionLabel
		// 
		this.editionLabel.AutoSize = true;
		this.editionLabel.Location = new Point(60, 70);
		this.editionLabel.Name = "editionLabel";
		this.editionLabel.TabIndex = 2;
		// 
		// captionLabel2
		// 
		this.captionLabel2.Location = new Point(10, 92);
		this.captionLabel2.Name = "captionLabel2";
		this.captionLabel2.Size = new Size(300, 30);
		this.captionLabel2.TabIndex = 3;
		this.captionLabel2.Text = "A copy waiting for activation is activated online with the serial shown below.";
		// 
		// captionLabel3
		// 
		this.captionLabel3.AutoSize = true;
		this.captionLabel3.Location = new Point(10, 70);
		this.captionLabel3.Name = "captionLabel3";
		this.captionLabel3.TabIndex = 4;
		this.captionLabel3.Text = "Edition:";
		// 
		// serialLabel
		// 
		this.serialLabel.AutoSize = true;
		this.serialLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
		this.serialLabel.Location = new Point(10, 126);
		this.serialLabel.Name = "serialLabel";
		this.serialLabel.TabIndex = 5;
		this.serialLabel.Visible = false;
		// 
		// activatedLabel
		// 
		this.activatedLabel.Location = new Point(10, 146);
		this.activatedLabel.Name = "activatedLabel";
		this.activatedLabel.TabIndex = 6;
		this.activatedLabel.Text = "This copy is active.";
		this.activatedLabel.Visible = false;
		// 
		// websiteLink
		// 
		this.websiteLink.AutoSize = true;
		this.websiteLink.Location = new Point(12, 196);
		this.websiteLink.Name = "websiteLink";
		this.websiteLink.TabIndex = 2;
		this.websiteLink.TabStop = true;
		this.websiteLink.Text = StringTable.Get(2103471918);
		this.websiteLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.WebsiteLink_LinkClicked);
		// 
		// supportLink
		// 
		this.supportLink.AutoSize = true;
		this.supportLink.Location = new Point(12, 216);
		this.supportLink.Name = "supportLink";
		this.supportLink.TabIndex = 3;
		this.supportLink.TabStop = true;
		this.supportLink.Text = StringTable.Get(2103443687);
		this.supportLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.SupportLink_LinkClicked);
		// 
		// activateButton
		// 
		this.activateButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.activateButton.Location = new Point(218, 226);
		this.activateButton.Name = "activateButton";
		this.activateButton.Size = new Size(90, 24);
		this.activateButton.TabIndex = 4;
		this.activateButton.Text = "Activate";
		this.activateButton.Visible = false;
		this.activateButton.Click += new EventHandler(this.ActivateButton_Click);
		// 
		// closeButton
		// 
		this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.closeButton.Location = new Point(318, 226);
		this.closeButton.Name = "closeButton";
		this.closeButton.Size = new Size(90, 24);
		this.closeButton.TabIndex = 5;
		this.closeButton.Text = "Close";
		this.closeButton.Click += new EventHandler(this.CloseButton_Click);
		// 
		// ActivationForm
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.CancelButton = this.closeButton;
		this.ClientSize = new Size(420, 260);
		this.Controls.Add(this.mainPanel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ActivationForm";
		this.ShowIcon = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Activation";
		this.Load += new EventHandler(this.ActivationForm_Load);
		((ISupportInitialize)this.mainPanel).EndInit();
		((ISupportInitialize)this.infoGroupBox).EndInit();
		((ISupportInitialize)this.logoPictureBox).EndInit();
		((ISupportInitialize)this.activatedLabel).EndInit();
		((ISupportInitialize)this.activateButton).EndInit();
		((ISupportInitialize)this.closeButton).EndInit();
		((ISupportInitialize)this).EndInit();
		this.infoGroupBox.ResumeLayout(false);
		this.infoGroupBox.PerformLayout();
		this.logoPanel.ResumeLayout(false);
		this.mainPanel.ResumeLayout(false);
		this.mainPanel.PerformLayout();
		this.ResumeLayout(false);
	}
}
