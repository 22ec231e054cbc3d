/*
 * A fixed-size tool window that shows a resource text in a scrollable white panel above a bar of
 * three buttons. Each button closes the dialog. The two bold buttons first try to start a path
 * returned by AppSettingsStore, with that path's folder as working directory, and any failure is
 * shown through Notifier before the dialog closes.
 */
using System;
using System.Drawing; 
using System.Data;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class InfoDialog : RadForm
{
	// Variables
	private IContainer components;
	private RadPanel panelBotom;
	private RadButton btnClose;
	private RadButton btnEditData;
	private RadButton btnUploadAfsluiting;
	private RadPanel rpInfo;
	private RadScrollablePanel scrollablePanel;
	
	public bool rememberChoice = false;

	public InfoDialog()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Designer components are disposed only when called from Dispose, not from the finalizer.
		if (disposing && components != null)	
			components.Dispose();			
		base.Dispose(disposing);
	}
	
	#region Windows Form Designer generated code

	private void InitializeComponent()
	{
        ComponentResourceManager resources = new ComponentResourceManager(typeof(InfoDialog));
		this.panelBotom = new RadPanel();
		this.btnClose = new RadButton();
		this.btnEditData = new RadButton();
		this.btnUploadAfsluiting = new RadButton();
		this.rpInfo = new RadPanel();
		this.scrollablePanel = new RadScrollablePanel();
		((System.ComponentModel.ISupportInitialize)(this.panelBotom)).BeginInit();
		this.panelBotom.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.btnEditData)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.btnUploadAfsluiting)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.rpInfo)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.scrollablePanel)).BeginInit();
		this.scrollablePanel.PanelContainer.SuspendLayout();
		this.scrollablePanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
		this.SuspendLayout();
		// 
		// panelBotom
		// 
		this.panelBotom.Controls.Add(this.btnClose);
		this.panelBotom.Controls.Add(this.btnEditData);
		this.panelBotom.Controls.Add(this.btnUploadAfsluiting);
		this.panelBotom.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelBotom.Location = new System.Drawing.Point(0, 314);
		this.panelBotom.Name = "panelBotom";
		this.panelBotom.Size = new System.Drawing.Size(649, 30);
		this.panelBotom.TabIndex = 0;
		// 
		// btnClose
		// 
		this.btnClose.Anchor = ((AnchorStyles.Bottom) 
        | AnchorStyles.Right);
		this.btnClose.Location = new System.Drawing.Point(584, 3);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(62, 24);
		this.btnClose.TabIndex = 1;
		this.btnClose.Text = "&Sluit";
		this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
		// 
		// btnEditData
		// 
		this.btnEditData.Anchor = ((AnchorStyles.Bottom) 
        | AnchorStyles.Right);
		this.btnEditData.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
		this.btnEditData.Location = new System.Drawing.Point(180, 3);
		this.btnEditData.Name = "btnEditData";
		this.btnEditData.Size = new System.Drawing.Size(160, 24);
		this.btnEditData.TabIndex = 0;
		this.btnEditData.Text = "Br&ondata bewerken";
		this.btnEditData.Click += new System.EventHandler(delegate(object sender, System.EventArgs e)
		{
			try
			{
                ProcessStartInfo ps = new ProcessStartInfo(AppSettingsStore.GetLicenseFilePath());
                ps.WorkingDirectory = Path.GetDirectoryName(AppSettingsStore.GetLicenseFilePath());
                System.Diagnostics.Process.Start(ps);
			}
			catch(Exception ex)
			{
				Notifier.ShowError(ex);
			}
			
            this.Close();
		});

		// 
		// btnUploadAfsluiting
		// 
		this.btnUploadAfsluiting.Anchor = ((AnchorStyles.Bottom) 
        | AnchorStyles.Right);
		this.btnUploadAfsluiting.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
		this.btnUploadAfsluiting.Location = new System.Drawing.Point(345, 3);
		this.btnUploadAfsluiting.Name = "btnUploadAfsluiting";
		this.btnUploadAfsluiting.Size = new System.Drawing.Size(235, 24);
		this.btnUploadAfsluiting.TabIndex = 0;
		this.btnUploadAfsluiting.Text = "&Upload eventuele afsluitnunt (beta)";
		this.btnUploadAfsluiting.Click += new System.EventHandler(btnUploadAfsluiting_Click);

		// 
		// rpInfo
		// 
		this.rpInfo.BackColor = System.Drawing.Color.White;
		this.rpInfo.Location = new System.Drawing.Point(1, 2);
		this.rpInfo.Name = "rpInfo";
        this.rpInfo.Padding = new Padding(10, 10, 5, 5);
        this.rpInfo.RootElement.Padding = new Padding(10, 10, 5, 5);
		this.rpInfo.Size = new System.Drawing.Size(629, 530);
		this.rpInfo.TabIndex = 1;
		this.rpInfo.Text = resources.GetString("rpInfo.Text");
		this.rpInfo.TextAlignment = ContentAlignment.TopLeft;
		// 
		// scrollablePanel
		// 
		this.scrollablePanel.AutoScroll = true;
		this.scrollablePanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
		this.scrollablePanel.AutoScrollMinSize = new System.Drawing.Size(0, 0);
		this.scrollablePanel.Dock = System.Windows.Forms.DockStyle.Top;
		this.scrollablePanel.Location = new System.Drawing.Point(0, 0);
		this.scrollablePanel.Name = "scrollablePanel";
		this.scrollablePanel.Padding = new Padding(1);
		// 
		// scrollablePanel.PanelContainer
		// 
		this.scrollablePanel.PanelContainer.AutoScroll = true;
		this.scrollablePanel.PanelContainer.Controls.Add(this.rpInfo);
		this.scrollablePanel.PanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.scrollablePanel.PanelContainer.Location = new System.Drawing.Point(1, 1);
		this.scrollablePanel.PanelContainer.Name = "scrollablePanel.PanelContainer";
		this.scrollablePanel.PanelContainer.Size = new System.Drawing.Size(630, 309);
		this.scrollablePanel.PanelContainer.TabIndex = 0;
		this.scrollablePanel.RootElement.Padding = new Padding(1);
		this.scrollablePanel.Size = new System.Drawing.Size(649, 311);
		this.scrollablePanel.TabIndex = 2;
		this.scrollablePanel.Text = "scrollablePanel";
		// 
		// MeldingenDlg
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(649, 344);
		this.Controls.Add(this.scrollablePanel);
		this.Controls.Add(this.panelBotom);
		
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.MaximizeBox = false;
		this.Name = "MeldingenDlg";
		this.RootElement.ApplyShapeToControl = true;
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Systeemberichten";
		this.ThemeName = "ControlDefault";
		
		((System.ComponentModel.ISupportInitialize)(this.panelBotom)).EndInit();
		this.panelBotom.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.btnEditData)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.btnUploadAfsluiting)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.rpInfo)).EndInit();
		this.scrollablePanel.PanelContainer.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.scrollablePanel)).EndInit();
		this.scrollablePanel.ResumeLayout(false);
		this.scrollablePanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion
	
	// Event handlers
    private void btnClose_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

    private void btnEditData_Click(object sender, System.EventArgs e)
    {
        try
        {                
            ProcessStartInfo ps = new ProcessStartInfo(AppSettingsStore.GetLicenseFilePath());
            ps.WorkingDirectory = Path.GetDirectoryName(AppSettingsStore.GetLicenseFilePath());
            System.Diagnostics.Process.Start(ps);
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }

        this.Close();
    }

	/// <summary>
	/// The uploader path starts in its own process, and the dialog closes whether or not the start
	/// succeeded.
	/// </summary>
	private void btnUploadAfsluiting_Click(object sender, System.EventArgs e)
	{
		try
		{
            ProcessStartInfo ps = new ProcessStartInfo(AppSettingsStore.GetUploaderPath());
            ps.WorkingDirectory = Path.GetDirectoryName(AppSettingsStore.GetUploaderPath());
            System.Diagnostics.Process.Start(ps);
		}
		catch(Exception ex)
		{
			Notifier.ShowError(ex);
		}
        this.Close();
	}
}
