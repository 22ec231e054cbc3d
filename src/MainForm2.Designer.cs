using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

public sealed partial class MainForm2
{
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        GridViewTextBoxColumn nameColumn = new GridViewTextBoxColumn();
        GridViewCommandColumn markColumn = new GridViewCommandColumn();
        GridViewCommandColumn editColumn = new GridViewCommandColumn();
        GridViewCommandColumn deleteColumn = new GridViewCommandColumn();
        GridViewCommandColumn openColumn = new GridViewCommandColumn();
        this.radPanel1 = new RadPanel();
        this.radPanel2 = new RadPanel();
        this.radPanel3 = new RadPanel();
        this.radPanel4 = new RadPanel();
        this.radPanel5 = new RadPanel();
        this.radPanel6 = new RadPanel();
        this.usagePanel = new RadPanel();
        this.radGroupBox1 = new RadGroupBox();
        this.radGroupBox2 = new RadGroupBox();
        this.actionsGroupBox = new RadGroupBox();
        this.recordsGrid = new RadGridView();
        this.radGridView1 = new RadGridView();
        this.radButton1 = new RadButton();
        this.radButton2 = new RadButton();
        this.radButton3 = new RadButton();
        this.radButton7 = new RadButton();
        this.radButton6 = new RadButton();
        this.radButton8 = new RadButton();
        this.radButton9 = new RadButton();
        this.radButton4 = new RadButton();
        this.radButton5 = new RadButton();
        this.radButton10 = new RadButton();
        this.radButton13 = new RadButton();
        this.radButton12 = new RadButton();
        this.radButton11 = new RadButton();
        this.radButton16 = new RadButton();
        this.radButton15 = new RadButton();
        this.radButton14 = new RadButton();
        this.radButton18 = new RadButton();
        this.databaseDownloadButton = new RadButton();
        this.setupDownloadButton = new RadButton();
        this.radButton17 = new RadButton();
        this.radLabel1 = new RadLabel();
        this.radLabel3 = new RadLabel();
        this.configFileLabel = new RadLabel();
        this.editionLabel = new RadLabel();
        this.radLabel4 = new RadLabel();
        this.radLabel5 = new RadLabel();
        this.selectedRecordLabel = new RadLabel();
        this.radLabel6 = new RadLabel();
        this.radLabel2 = new RadLabel();
        this.radLabel10 = new RadLabel();
        this.radLabel7 = new RadLabel();
        this.readTimeoutLabel = new RadLabel();
        this.radLabel8 = new RadLabel();
        this.connectTimeoutLabel = new RadLabel();
        this.radLabel9 = new RadLabel();
        this.timeoutDifferenceLabel = new RadLabel();
        this.radLabel11 = new RadLabel();
        this.linkLabel1 = new System.Windows.Forms.LinkLabel();
        this.linkLabel2 = new System.Windows.Forms.LinkLabel();
        this.linkLabel3 = new System.Windows.Forms.LinkLabel();
        this.linkLabel4 = new System.Windows.Forms.LinkLabel();
        this.linkLabel5 = new System.Windows.Forms.LinkLabel();
        this.linkLabel6 = new System.Windows.Forms.LinkLabel();
        this.linkLabel7 = new System.Windows.Forms.LinkLabel();
        this.linkLabel8 = new System.Windows.Forms.LinkLabel();
        this.linkLabel9 = new System.Windows.Forms.LinkLabel();
        this.linkLabel10 = new System.Windows.Forms.LinkLabel();
        this.linkLabel11 = new System.Windows.Forms.LinkLabel();
        this.linkLabel12 = new System.Windows.Forms.LinkLabel();
        this.linkLabel13 = new System.Windows.Forms.LinkLabel();
        this.linkLabel14 = new System.Windows.Forms.LinkLabel();
        this.linkLabel15 = new System.Windows.Forms.LinkLabel();
        this.linkLabel16 = new System.Windows.Forms.LinkLabel();
        this.linkLabel17 = new System.Windows.Forms.LinkLabel();
        this.linkLabel20 = new System.Windows.Forms.LinkLabel();
        this.linkLabel18 = new System.Windows.Forms.LinkLabel();
        this.linkLabel19 = new System.Windows.Forms.LinkLabel();
        this.linkLabel21 = new System.Windows.Forms.LinkLabel();
        this.websiteLink = new System.Windows.Forms.LinkLabel();
        this.mailLink = new System.Windows.Forms.LinkLabel();
        this.updateLink = new System.Windows.Forms.LinkLabel();
        this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
        this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
        this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
        this.recordActionsPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.linksPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.extraLinksPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.panel1 = new System.Windows.Forms.Panel();
        this.commandImages = new System.Windows.Forms.ImageList(this.components);
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        ((ISupportInitialize)this.radPanel1).BeginInit();
        ((ISupportInitialize)this.radPanel2).BeginInit();
        ((ISupportInitialize)this.radPanel3).BeginInit();
        ((ISupportInitialize)this.radPanel4).BeginInit();
        ((ISupportInitialize)this.radPanel5).BeginInit();
        ((ISupportInitialize)this.radPanel6).BeginInit();
        ((ISupportInitialize)this.usagePanel).BeginInit();
        ((ISupportInitialize)this.radGroupBox1).BeginInit();
        ((ISupportInitialize)this.radGroupBox2).BeginInit();
        ((ISupportInitialize)this.actionsGroupBox).BeginInit();
        ((ISupportInitialize)this.recordsGrid).BeginInit();
        ((ISupportInitialize)this.radGridView1).BeginInit();
        ((ISupportInitialize)this.radButton1).BeginInit();
        ((ISupportInitialize)this.radButton2).BeginInit();
        ((ISupportInitialize)this.radButton3).BeginInit();
        ((ISupportInitialize)this.radButton7).BeginInit();
        ((ISupportInitialize)this.radButton6).BeginInit();
        ((ISupportInitialize)this.radButton8).BeginInit();
        ((ISupportInitialize)this.radButton9).BeginInit();
        ((ISupportInitialize)this.radButton4).BeginInit();
        ((ISupportInitialize)this.radButton5).BeginInit();
        ((ISupportInitialize)this.radButton10).BeginInit();
        ((ISupportInitialize)this.radButton13).BeginInit();
        ((ISupportInitialize)this.radButton12).BeginInit();
        ((ISupportInitialize)this.radButton11).BeginInit();
        ((ISupportInitialize)this.radButton16).BeginInit();
        ((ISupportInitialize)this.radButton15).BeginInit();
        ((ISupportInitialize)this.radButton14).BeginInit();
        ((ISupportInitialize)this.radButton18).BeginInit();
        ((ISupportInitialize)this.databaseDownloadButton).BeginInit();
        ((ISupportInitialize)this.setupDownloadButton).BeginInit();
        ((ISupportInitialize)this.radButton17).BeginInit();
        ((ISupportInitialize)this.radLabel1).BeginInit();
        ((ISupportInitialize)this.radLabel3).BeginInit();
        ((ISupportInitialize)this.configFileLabel).BeginInit();
        ((ISupportInitialize)this.editionLabel).BeginInit();
        ((ISupportInitialize)this.radLabel4).BeginInit();
        ((ISupportInitialize)this.radLabel5).BeginInit();
        ((ISupportInitialize)this.selectedRecordLabel).BeginInit();
        ((ISupportInitialize)this.radLabel6).BeginInit();
        ((ISupportInitialize)this.radLabel2).BeginInit();
        ((ISupportInitialize)this.radLabel10).BeginInit();
        ((ISupportInitialize)this.radLabel7).BeginInit();
        ((ISupportInitialize)this.readTimeoutLabel).BeginInit();
        ((ISupportInitialize)this.radLabel8).BeginInit();
        ((ISupportInitialize)this.connectTimeoutLabel).BeginInit();
        ((ISupportInitialize)this.radLabel9).BeginInit();
        ((ISupportInitialize)this.timeoutDifferenceLabel).BeginInit();
        ((ISupportInitialize)this.radLabel11).BeginInit();
        ((ISupportInitialize)this.recordsGrid.MasterTemplate).BeginInit();
        ((ISupportInitialize)this.radGridView1.MasterTemplate).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        this.radPanel1.SuspendLayout();
        this.radPanel2.SuspendLayout();
        this.radPanel3.SuspendLayout();
        this.radPanel4.SuspendLayout();
        this.radPanel5.SuspendLayout();
        this.radPanel6.SuspendLayout();
        this.usagePanel.SuspendLayout();
        this.radGroupBox1.SuspendLayout();
        this.radGroupBox2.SuspendLayout();
        this.actionsGroupBox.SuspendLayout();
        this.flowLayoutPanel1.SuspendLayout();
        this.flowLayoutPanel2.SuspendLayout();
        this.flowLayoutPanel3.SuspendLayout();
        this.recordActionsPanel.SuspendLayout();
        this.linksPanel.SuspendLayout();
        this.extraLinksPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // radPanel1
        // 
        this.radPanel1.Controls.Add(this.updateLink);
        this.radPanel1.Controls.Add(this.editionLabel);
        this.radPanel1.Controls.Add(this.configFileLabel);
        this.radPanel1.Controls.Add(this.radLabel3);
        this.radPanel1.Controls.Add(this.radLabel1);
        this.radPanel1.Controls.Add(this.panel1);
        this.radPanel1.Dock = DockStyle.Top;
        this.radPanel1.Name = "radPanel1";
        this.radPanel1.Size = new Size(1000, 60);
        this.radPanel1.TabIndex = 0;
        this.radPanel1.Click += new EventHandler(this.HeaderPanel_Click);
        // 
        // panel1
        // 
        this.panel1.Location = new Point(8, 6);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(48, 48);
        this.panel1.TabIndex = 0;
        // 
        // radLabel1
        // 
        this.radLabel1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
        this.radLabel1.Location = new Point(64, 8);
        this.radLabel1.Name = "radLabel1";
        this.radLabel1.TabIndex = 1;
        this.radLabel1.Text = "Companies and their filings";
        // 
        // radLabel3
        // 
        this.radLabel3.Location = new Point(64, 36);
        this.radLabel3.Name = "radLabel3";
        this.radLabel3.TabIndex = 2;
        this.radLabel3.Text = "Version";
        // 
        // configFileLabel
        // 
        this.configFileLabel.Location = new Point(112, 36);
        this.configFileLabel.Name = "configFileLabel";
        this.configFileLabel.TabIndex = 3;
        // 
        // editionLabel
        // 
        this.editionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.editionLabel.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
        this.editionLabel.Location = new Point(760, 8);
        this.editionLabel.Name = "editionLabel";
        this.editionLabel.TabIndex = 4;
        // 
        // updateLink
        // 
        this.updateLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.updateLink.AutoSize = true;
        this.updateLink.Location = new Point(760, 36);
        this.updateLink.Name = "updateLink";
        this.updateLink.TabIndex = 5;
        this.updateLink.TabStop = true;
        this.updateLink.Text = "A newer version may be available";
        this.updateLink.Click += new EventHandler(this.HelpButton_Click);
        // 
        // radPanel2
        // 
        this.radPanel2.Controls.Add(this.radGroupBox1);
        this.radPanel2.Dock = DockStyle.Left;
        this.radPanel2.Name = "radPanel2";
        this.radPanel2.Padding = new Padding(4);
        this.radPanel2.Size = new Size(180, 560);
        this.radPanel2.TabIndex = 2;
        // 
        // radGroupBox1
        // 
        this.radGroupBox1.Controls.Add(this.flowLayoutPanel1);
        this.radGroupBox1.Dock = DockStyle.Fill;
        this.radGroupBox1.HeaderText = "Program";
        this.radGroupBox1.Name = "radGroupBox1";
        this.radGroupBox1.Padding = new Padding(4, 20, 4, 4);
        this.radGroupBox1.TabIndex = 0;
        this.radGroupBox1.Text = "Program";
        // 
        // flowLayoutPanel1
        // 
        this.flowLayoutPanel1.Controls.Add(this.radButton4);
        this.flowLayoutPanel1.Controls.Add(this.radButton5);
        this.flowLayoutPanel1.Controls.Add(this.radButton10);
        this.flowLayoutPanel1.Controls.Add(this.radButton13);
        this.flowLayoutPanel1.Controls.Add(this.radButton12);
        this.flowLayoutPanel1.Controls.Add(this.radButton11);
        this.flowLayoutPanel1.Controls.Add(this.radButton16);
        this.flowLayoutPanel1.Controls.Add(this.radButton15);
        this.flowLayoutPanel1.Controls.Add(this.radButton14);
        this.flowLayoutPanel1.Controls.Add(this.radButton18);
        this.flowLayoutPanel1.Dock = DockStyle.Fill;
        this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
        this.flowLayoutPanel1.WrapContents = false;
        this.flowLayoutPanel1.Name = "flowLayoutPanel1";
        this.flowLayoutPanel1.TabIndex = 0;
        this.flowLayoutPanel1.AutoScroll = true;
        // 
        // radPanel3
        // 
        this.radPanel3.Controls.Add(this.actionsGroupBox);
        this.radPanel3.Dock = DockStyle.Fill;
        this.radPanel3.Name = "radPanel3";
        this.radPanel3.Padding = new Padding(4);
        this.radPanel3.TabIndex = 1;
        // 
        // actionsGroupBox
        // 
        this.actionsGroupBox.Controls.Add(this.recordsGrid);
        this.actionsGroupBox.Controls.Add(this.radGridView1);
        this.actionsGroupBox.Controls.Add(this.recordActionsPanel);
        this.actionsGroupBox.Controls.Add(this.radPanel6);
        this.actionsGroupBox.Dock = DockStyle.Fill;
        this.actionsGroupBox.HeaderText = "Companies";
        this.actionsGroupBox.Name = "actionsGroupBox";
        this.actionsGroupBox.Padding = new Padding(4, 20, 4, 4);
        this.actionsGroupBox.TabIndex = 0;
        this.actionsGroupBox.Text = "Companies";
        // 
        // radPanel6
        // 
        this.radPanel6.Controls.Add(this.flowLayoutPanel2);
        this.radPanel6.Dock = DockStyle.Top;
        this.radPanel6.Name = "radPanel6";
        this.radPanel6.Size = new Size(600, 34);
        this.radPanel6.TabIndex = 0;
        // 
        // flowLayoutPanel2
        // 
        this.flowLayoutPanel2.Controls.Add(this.radButton1);
        this.flowLayoutPanel2.Controls.Add(this.radButton2);
        this.flowLayoutPanel2.Controls.Add(this.radButton3);
        this.flowLayoutPanel2.Controls.Add(this.radLabel4);
        this.flowLayoutPanel2.Dock = DockStyle.Fill;
        this.flowLayoutPanel2.FlowDirection = FlowDirection.LeftToRight;
        this.flowLayoutPanel2.Name = "flowLayoutPanel2";
        this.flowLayoutPanel2.TabIndex = 0;
        // 
        // radLabel4
        // 
        this.radLabel4.Margin = new Padding(12, 8, 3, 3);
        this.radLabel4.Name = "radLabel4";
        this.radLabel4.TabIndex = 9;
        this.radLabel4.Text = "Choose a company, then open it to list its filings.";
        // 
        // recordActionsPanel
        // 
        this.recordActionsPanel.Controls.Add(this.radLabel5);
        this.recordActionsPanel.Controls.Add(this.selectedRecordLabel);
        this.recordActionsPanel.Controls.Add(this.radButton7);
        this.recordActionsPanel.Controls.Add(this.radButton6);
        this.recordActionsPanel.Controls.Add(this.radButton8);
        this.recordActionsPanel.Controls.Add(this.radButton9);
        this.recordActionsPanel.Dock = DockStyle.Right;
        this.recordActionsPanel.FlowDirection = FlowDirection.TopDown;
        this.recordActionsPanel.WrapContents = false;
        this.recordActionsPanel.Name = "recordActionsPanel";
        this.recordActionsPanel.Size = new Size(170, 400);
        this.recordActionsPanel.TabIndex = 2;
        this.recordActionsPanel.Padding = new Padding(4);
        // 
        // radLabel5
        // 
        this.radLabel5.Name = "radLabel5";
        this.radLabel5.TabIndex = 0;
        this.radLabel5.Text = "Selected company";
        // 
        // selectedRecordLabel
        // 
        this.selectedRecordLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
        this.selectedRecordLabel.Margin = new Padding(3, 3, 3, 12);
        this.selectedRecordLabel.Name = "selectedRecordLabel";
        this.selectedRecordLabel.TabIndex = 1;
        this.selectedRecordLabel.Visible = false;
        // 
        // recordsGrid
        // 
        this.recordsGrid.Dock = DockStyle.Fill;
        this.recordsGrid.MasterTemplate.AllowAddNewRow = false;
        this.recordsGrid.MasterTemplate.AllowColumnReorder = false;
        this.recordsGrid.MasterTemplate.AllowDeleteRow = false;
        this.recordsGrid.MasterTemplate.AllowEditRow = false;
        this.recordsGrid.MasterTemplate.AutoGenerateColumns = false;
        this.recordsGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        this.recordsGrid.MasterTemplate.EnableGrouping = false;
        this.recordsGrid.MasterTemplate.ShowRowHeaderColumn = false;
        nameColumn.FieldName = StringTable.Get(2103670945);
        nameColumn.HeaderText = "Company";
        nameColumn.Name = StringTable.Get(2103670945);
        nameColumn.ReadOnly = true;
        nameColumn.Width = 400;
        markColumn.AllowResize = false;
        markColumn.DefaultText = "";
        markColumn.HeaderText = "";
        markColumn.Name = StringTable.Get(2103592051);
        markColumn.UseDefaultText = true;
        markColumn.Width = 24;
        markColumn.MaxWidth = 24;
        editColumn.AllowResize = false;
        editColumn.DefaultText = StringTable.Get(2103592114);
        editColumn.HeaderText = "";
        editColumn.Name = StringTable.Get(2103592114);
        editColumn.UseDefaultText = true;
        editColumn.Width = 70;
        editColumn.MaxWidth = 70;
        deleteColumn.AllowResize = false;
        deleteColumn.DefaultText = StringTable.Get(2103663563);
        deleteColumn.HeaderText = "";
        deleteColumn.Name = StringTable.Get(2103663563);
        deleteColumn.UseDefaultText = true;
        deleteColumn.Width = 70;
        deleteColumn.MaxWidth = 70;
        openColumn.AllowResize = false;
        openColumn.DefaultText = StringTable.Get(2103475186);
        openColumn.HeaderText = "";
        openColumn.Name = StringTable.Get(2103474058);
        openColumn.UseDefaultText = true;
        openColumn.Width = 70;
        openColumn.MaxWidth = 70;
        this.recordsGrid.MasterTemplate.Columns.AddRange(new GridViewDataColumn[] { nameColumn, markColumn, editColumn, deleteColumn, openColumn });
        this.recordsGrid.Name = "recordsGrid";
        this.recordsGrid.ShowGroupPanel = false;
        this.recordsGrid.TabIndex = 1;
        this.recordsGrid.CellFormatting += new CellFormattingEventHandler(this.RecordsGrid_CellFormatting);
        this.recordsGrid.CommandCellClick += new CommandCellClickEventHandler(this.RecordsGrid_CommandCellClick);
        this.recordsGrid.CellDoubleClick += new GridViewCellEventHandler(this.RecordsGrid_CellDoubleClick);
        this.recordsGrid.CurrentRowChanged += new CurrentRowChangedEventHandler(this.RecordsGrid_CurrentRowChanged);
        // 
        // radGridView1
        // 
        this.radGridView1.Name = "radGridView1";
        this.radGridView1.TabIndex = 3;
        this.radGridView1.Visible = false;
        // 
        // radPanel4
        // 
        this.radPanel4.Controls.Add(this.radGroupBox2);
        this.radPanel4.Dock = DockStyle.Right;
        this.radPanel4.Name = "radPanel4";
        this.radPanel4.Padding = new Padding(4);
        this.radPanel4.Size = new Size(230, 560);
        this.radPanel4.TabIndex = 3;
        // 
        // radGroupBox2
        // 
        this.radGroupBox2.Controls.Add(this.flowLayoutPanel3);
        this.radGroupBox2.Dock = DockStyle.Fill;
        this.radGroupBox2.HeaderText = "Documents and links";
        this.radGroupBox2.Name = "radGroupBox2";
        this.radGroupBox2.Padding = new Padding(4, 20, 4, 4);
        this.radGroupBox2.TabIndex = 0;
        this.radGroupBox2.Text = "Documents and links";
        // 
        // flowLayoutPanel3
        // 
        this.flowLayoutPanel3.Controls.Add(this.linkLabel18);
        this.flowLayoutPanel3.Controls.Add(this.linksPanel);
        this.flowLayoutPanel3.Controls.Add(this.linkLabel19);
        this.flowLayoutPanel3.Controls.Add(this.extraLinksPanel);
        this.flowLayoutPanel3.Controls.Add(this.radLabel6);
        this.flowLayoutPanel3.Controls.Add(this.databaseDownloadButton);
        this.flowLayoutPanel3.Controls.Add(this.setupDownloadButton);
        this.flowLayoutPanel3.Controls.Add(this.radButton17);
        this.flowLayoutPanel3.Dock = DockStyle.Fill;
        this.flowLayoutPanel3.FlowDirection = FlowDirection.TopDown;
        this.flowLayoutPanel3.WrapContents = false;
        this.flowLayoutPanel3.Name = "flowLayoutPanel3";
        this.flowLayoutPanel3.TabIndex = 0;
        this.flowLayoutPanel3.AutoScroll = true;
        // 
        // linksPanel
        // 
        this.linksPanel.Controls.Add(this.linkLabel1);
        this.linksPanel.Controls.Add(this.linkLabel2);
        this.linksPanel.Controls.Add(this.linkLabel3);
        this.linksPanel.Controls.Add(this.linkLabel4);
        this.linksPanel.Controls.Add(this.linkLabel5);
        this.linksPanel.Controls.Add(this.linkLabel6);
        this.linksPanel.Controls.Add(this.linkLabel7);
        this.linksPanel.Controls.Add(this.linkLabel8);
        this.linksPanel.Controls.Add(this.linkLabel9);
        this.linksPanel.Controls.Add(this.linkLabel10);
        this.linksPanel.Controls.Add(this.linkLabel11);
        this.linksPanel.Controls.Add(this.linkLabel12);
        this.linksPanel.AutoSize = true;
        this.linksPanel.FlowDirection = FlowDirection.TopDown;
        this.linksPanel.WrapContents = false;
        this.linksPanel.Name = "linksPanel";
        this.linksPanel.TabIndex = 1;
        this.linksPanel.Margin = new Padding(12, 0, 3, 6);
        // 
        // extraLinksPanel
        // 
        this.extraLinksPanel.Controls.Add(this.linkLabel13);
        this.extraLinksPanel.Controls.Add(this.linkLabel14);
        this.extraLinksPanel.Controls.Add(this.linkLabel15);
        this.extraLinksPanel.Controls.Add(this.linkLabel16);
        this.extraLinksPanel.Controls.Add(this.linkLabel17);
        this.extraLinksPanel.Controls.Add(this.linkLabel20);
        this.extraLinksPanel.Controls.Add(this.linkLabel21);
        this.extraLinksPanel.AutoSize = true;
        this.extraLinksPanel.FlowDirection = FlowDirection.TopDown;
        this.extraLinksPanel.WrapContents = false;
        this.extraLinksPanel.Name = "extraLinksPanel";
        this.extraLinksPanel.TabIndex = 3;
        this.extraLinksPanel.Margin = new Padding(12, 0, 3, 6);
        this.extraLinksPanel.Visible = false;
        // 
        // radLabel6
        // 
        this.radLabel6.Margin = new Padding(3, 12, 3, 3);
        this.radLabel6.Name = "radLabel6";
        this.radLabel6.TabIndex = 4;
        this.radLabel6.Text = "Templates";
        // 
        // radPanel5
        // 
        this.radPanel5.Controls.Add(this.usagePanel);
        this.radPanel5.Controls.Add(this.mailLink);
        this.radPanel5.Controls.Add(this.websiteLink);
        this.radPanel5.Controls.Add(this.radLabel2);
        this.radPanel5.Dock = DockStyle.Bottom;
        this.radPanel5.Name = "radPanel5";
        this.radPanel5.Size = new Size(1000, 30);
        this.radPanel5.TabIndex = 4;
        // 
        // radLabel2
        // 
        this.radLabel2.Location = new Point(8, 7);
        this.radLabel2.Name = "radLabel2";
        this.radLabel2.TabIndex = 0;
        this.radLabel2.Text = "Website:";
        // 
        // websiteLink
        // 
        this.websiteLink.AutoSize = true;
        this.websiteLink.Location = new Point(64, 8);
        this.websiteLink.Name = "websiteLink";
        this.websiteLink.TabIndex = 1;
        this.websiteLink.TabStop = true;
        this.websiteLink.Text = "https://" + AppSettingsStore.RegistrySubKey;
        this.websiteLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.WebsiteLink_LinkClicked);
        // 
        // mailLink
        // 
        this.mailLink.AutoSize = true;
        this.mailLink.Location = new Point(300, 8);
        this.mailLink.Name = "mailLink";
        this.mailLink.TabIndex = 2;
        this.mailLink.TabStop = true;
        this.mailLink.Visible = false;
        this.mailLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.MailLink_LinkClicked);
        // 
        // usagePanel
        // 
        this.usagePanel.Controls.Add(this.radLabel10);
        this.usagePanel.Controls.Add(this.radLabel7);
        this.usagePanel.Controls.Add(this.readTimeoutLabel);
        this.usagePanel.Controls.Add(this.radLabel8);
        this.usagePanel.Controls.Add(this.connectTimeoutLabel);
        this.usagePanel.Controls.Add(this.radLabel9);
        this.usagePanel.Controls.Add(this.timeoutDifferenceLabel);
        this.usagePanel.Controls.Add(this.radLabel11);
        this.usagePanel.Dock = DockStyle.Right;
        this.usagePanel.Name = "usagePanel";
        this.usagePanel.Size = new Size(420, 30);
        this.usagePanel.TabIndex = 3;
        this.usagePanel.Visible = false;
        // 
        // radLabel10
        // 
        this.radLabel10.Location = new Point(6, 7);
        this.radLabel10.Name = "radLabel10";
        this.radLabel10.TabIndex = 6;
        this.radLabel10.Text = "Filings:";
        // 
        // radLabel7
        // 
        this.radLabel7.Location = new Point(56, 7);
        this.radLabel7.Name = "radLabel7";
        this.radLabel7.TabIndex = 56;
        this.radLabel7.Text = "allowed";
        // 
        // readTimeoutLabel
        // 
        this.readTimeoutLabel.Location = new Point(112, 7);
        this.readTimeoutLabel.Name = "readTimeoutLabel";
        this.readTimeoutLabel.TabIndex = 112;
        this.readTimeoutLabel.Text = "0";
        // 
        // radLabel8
        // 
        this.radLabel8.Location = new Point(162, 7);
        this.radLabel8.Name = "radLabel8";
        this.radLabel8.TabIndex = 162;
        this.radLabel8.Text = "used";
        // 
        // connectTimeoutLabel
        // 
        this.connectTimeoutLabel.Location = new Point(218, 7);
        this.connectTimeoutLabel.Name = "connectTimeoutLabel";
        this.connectTimeoutLabel.TabIndex = 218;
        this.connectTimeoutLabel.Text = "0";
        // 
        // radLabel9
        // 
        this.radLabel9.Location = new Point(268, 7);
        this.radLabel9.Name = "radLabel9";
        this.radLabel9.TabIndex = 268;
        this.radLabel9.Text = "remaining";
        // 
        // timeoutDifferenceLabel
        // 
        this.timeoutDifferenceLabel.Location = new Point(324, 7);
        this.timeoutDifferenceLabel.Name = "timeoutDifferenceLabel";
        this.timeoutDifferenceLabel.TabIndex = 324;
        this.timeoutDifferenceLabel.Text = "0";
        // 
        // radLabel11
        // 
        this.radLabel11.Location = new Point(374, 7);
        this.radLabel11.Name = "radLabel11";
        this.radLabel11.TabIndex = 374;
        this.radLabel11.Text = "";
        // 
        // radButton1
        // 
        this.radButton1.Name = "radButton1";
        this.radButton1.Size = new Size(120, 26);
        this.radButton1.TabIndex = 0;
        this.radButton1.Text = "New company";
        this.radButton1.Click += new EventHandler(this.NewEntryButton_Click);
        // 
        // radButton2
        // 
        this.radButton2.Name = "radButton2";
        this.radButton2.Size = new Size(120, 26);
        this.radButton2.TabIndex = 1;
        this.radButton2.Text = "Bring forward";
        this.radButton2.Click += new EventHandler(this.UpgradeButton_Click);
        // 
        // radButton3
        // 
        this.radButton3.Name = "radButton3";
        this.radButton3.Size = new Size(120, 26);
        this.radButton3.TabIndex = 2;
        this.radButton3.Text = "Restore backup";
        this.radButton3.Click += new EventHandler(this.RestoreBackupButton_Click);
        // 
        // radButton7
        // 
        this.radButton7.Name = "radButton7";
        this.radButton7.Size = new Size(150, 26);
        this.radButton7.TabIndex = 3;
        this.radButton7.Text = "Record list";
        this.radButton7.Click += new EventHandler(this.RecordListButton_Click);
        // 
        // radButton6
        // 
        this.radButton6.Name = "radButton6";
        this.radButton6.Size = new Size(150, 26);
        this.radButton6.TabIndex = 4;
        this.radButton6.Text = "Taxonomies";
        this.radButton6.Click += new EventHandler(this.ExportButton_Click);
        // 
        // radButton8
        // 
        this.radButton8.Name = "radButton8";
        this.radButton8.Size = new Size(150, 26);
        this.radButton8.TabIndex = 5;
        this.radButton8.Text = "Export XBRL";
        this.radButton8.Click += new EventHandler(this.BackupButton_Click);
        // 
        // radButton9
        // 
        this.radButton9.Name = "radButton9";
        this.radButton9.Size = new Size(150, 26);
        this.radButton9.TabIndex = 6;
        this.radButton9.Text = "Back up";
        this.radButton9.Click += new EventHandler(this.ExportBackupButton_Click);
        // 
        // radButton4
        // 
        this.radButton4.Name = "radButton4";
        this.radButton4.Size = new Size(150, 26);
        this.radButton4.TabIndex = 7;
        this.radButton4.Text = "Data folder";
        this.radButton4.Click += new EventHandler(this.DatabaseSetupButton_Click);
        // 
        // radButton5
        // 
        this.radButton5.Name = "radButton5";
        this.radButton5.Size = new Size(150, 26);
        this.radButton5.TabIndex = 8;
        this.radButton5.Text = "Statement tables";
        this.radButton5.Click += new EventHandler(this.ReportButton_Click);
        // 
        // radButton10
        // 
        this.radButton10.Name = "radButton10";
        this.radButton10.Size = new Size(150, 26);
        this.radButton10.TabIndex = 9;
        this.radButton10.Text = "System messages";
        this.radButton10.Click += new EventHandler(this.InfoButton_Click);
        // 
        // radButton13
        // 
        this.radButton13.Name = "radButton13";
        this.radButton13.Size = new Size(150, 26);
        this.radButton13.TabIndex = 10;
        this.radButton13.Text = "Check for updates";
        this.radButton13.Click += new EventHandler(this.HelpButton_Click);
        // 
        // radButton12
        // 
        this.radButton12.Name = "radButton12";
        this.radButton12.Size = new Size(150, 26);
        this.radButton12.TabIndex = 11;
        this.radButton12.Text = "Activation";
        this.radButton12.Click += new EventHandler(this.ActivationButton_Click);
        // 
        // radButton11
        // 
        this.radButton11.Name = "radButton11";
        this.radButton11.Size = new Size(150, 26);
        this.radButton11.TabIndex = 12;
        this.radButton11.Text = "Support";
        this.radButton11.Click += new EventHandler(this.SupportButton_Click);
        // 
        // radButton16
        // 
        this.radButton16.Name = "radButton16";
        this.radButton16.Size = new Size(150, 26);
        this.radButton16.TabIndex = 13;
        this.radButton16.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103461606));
        this.radButton16.Click += new EventHandler(this.StartupFileButton_Click);
        // 
        // radButton15
        // 
        this.radButton15.Name = "radButton15";
        this.radButton15.Size = new Size(150, 26);
        this.radButton15.TabIndex = 14;
        this.radButton15.Text = "Website";
        this.radButton15.Click += new EventHandler(this.WebButton_Click);
        // 
        // radButton14
        // 
        this.radButton14.Name = "radButton14";
        this.radButton14.Size = new Size(150, 26);
        this.radButton14.TabIndex = 15;
        this.radButton14.Text = "About";
        this.radButton14.Click += new EventHandler(this.AboutButton_Click);
        // 
        // radButton18
        // 
        this.radButton18.Name = "radButton18";
        this.radButton18.Size = new Size(150, 26);
        this.radButton18.TabIndex = 16;
        this.radButton18.Text = "Options";
        this.radButton18.Click += new EventHandler(this.OptionsButton_Click);
        // 
        // databaseDownloadButton
        // 
        this.databaseDownloadButton.Name = "databaseDownloadButton";
        this.databaseDownloadButton.Size = new Size(190, 26);
        this.databaseDownloadButton.TabIndex = 17;
        this.databaseDownloadButton.Text = "Input workbook";
        this.databaseDownloadButton.Click += new EventHandler(this.DatabaseDownloadButton_Click);
        // 
        // setupDownloadButton
        // 
        this.setupDownloadButton.Name = "setupDownloadButton";
        this.setupDownloadButton.Size = new Size(190, 26);
        this.setupDownloadButton.TabIndex = 18;
        this.setupDownloadButton.Text = "Setup workbook";
        this.setupDownloadButton.Click += new EventHandler(this.SetupDownloadButton_Click);
        // 
        // radButton17
        // 
        this.radButton17.Name = "radButton17";
        this.radButton17.Size = new Size(190, 26);
        this.radButton17.TabIndex = 19;
        this.radButton17.Text = "Icon workbook";
        this.radButton17.Click += new EventHandler(this.IconDownloadButton_Click);
        // 
        // linkLabel1
        // 
        this.linkLabel1.AutoSize = true;
        this.linkLabel1.Name = "linkLabel1";
        this.linkLabel1.TabIndex = 0;
        this.linkLabel1.TabStop = true;
        this.linkLabel1.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103461568));
        this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink1_LinkClicked);
        // 
        // linkLabel2
        // 
        this.linkLabel2.AutoSize = true;
        this.linkLabel2.Name = "linkLabel2";
        this.linkLabel2.TabIndex = 1;
        this.linkLabel2.TabStop = true;
        this.linkLabel2.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103624739));
        this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink2_LinkClicked);
        // 
        // linkLabel3
        // 
        this.linkLabel3.AutoSize = true;
        this.linkLabel3.Name = "linkLabel3";
        this.linkLabel3.TabIndex = 2;
        this.linkLabel3.TabStop = true;
        this.linkLabel3.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460223));
        this.linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink3_LinkClicked);
        // 
        // linkLabel4
        // 
        this.linkLabel4.AutoSize = true;
        this.linkLabel4.Name = "linkLabel4";
        this.linkLabel4.TabIndex = 3;
        this.linkLabel4.TabStop = true;
        this.linkLabel4.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460188));
        this.linkLabel4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink4_LinkClicked);
        // 
        // linkLabel5
        // 
        this.linkLabel5.AutoSize = true;
        this.linkLabel5.Name = "linkLabel5";
        this.linkLabel5.TabIndex = 4;
        this.linkLabel5.TabStop = true;
        this.linkLabel5.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103459844));
        this.linkLabel5.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink5_LinkClicked);
        // 
        // linkLabel6
        // 
        this.linkLabel6.AutoSize = true;
        this.linkLabel6.Name = "linkLabel6";
        this.linkLabel6.TabIndex = 5;
        this.linkLabel6.TabStop = true;
        this.linkLabel6.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460743));
        this.linkLabel6.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink6_LinkClicked);
        // 
        // linkLabel7
        // 
        this.linkLabel7.AutoSize = true;
        this.linkLabel7.Name = "linkLabel7";
        this.linkLabel7.TabIndex = 6;
        this.linkLabel7.TabStop = true;
        this.linkLabel7.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460834));
        this.linkLabel7.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink7_LinkClicked);
        // 
        // linkLabel8
        // 
        this.linkLabel8.AutoSize = true;
        this.linkLabel8.Name = "linkLabel8";
        this.linkLabel8.TabIndex = 7;
        this.linkLabel8.TabStop = true;
        this.linkLabel8.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460856));
        this.linkLabel8.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink8_LinkClicked);
        // 
        // linkLabel9
        // 
        this.linkLabel9.AutoSize = true;
        this.linkLabel9.Name = "linkLabel9";
        this.linkLabel9.TabIndex = 8;
        this.linkLabel9.TabStop = true;
        this.linkLabel9.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460821));
        this.linkLabel9.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink9_LinkClicked);
        // 
        // linkLabel10
        // 
        this.linkLabel10.AutoSize = true;
        this.linkLabel10.Name = "linkLabel10";
        this.linkLabel10.TabIndex = 9;
        this.linkLabel10.TabStop = true;
        this.linkLabel10.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460400));
        this.linkLabel10.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink10_LinkClicked);
        // 
        // linkLabel11
        // 
        this.linkLabel11.AutoSize = true;
        this.linkLabel11.Name = "linkLabel11";
        this.linkLabel11.TabIndex = 10;
        this.linkLabel11.TabStop = true;
        this.linkLabel11.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460375));
        this.linkLabel11.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink11_LinkClicked);
        // 
        // linkLabel12
        // 
        this.linkLabel12.AutoSize = true;
        this.linkLabel12.Name = "linkLabel12";
        this.linkLabel12.TabIndex = 11;
        this.linkLabel12.TabStop = true;
        this.linkLabel12.Text = System.IO.Path.GetFileNameWithoutExtension(StringTable.Get(2103460512));
        this.linkLabel12.LinkClicked += new LinkLabelLinkClickedEventHandler(this.StartupFileLink12_LinkClicked);
        // 
        // linkLabel13
        // 
        this.linkLabel13.AutoSize = true;
        this.linkLabel13.Name = "linkLabel13";
        this.linkLabel13.TabIndex = 12;
        this.linkLabel13.TabStop = true;
        this.linkLabel13.Text = StringTable.Get(2103460239);
        this.linkLabel13.LinkClicked += new LinkLabelLinkClickedEventHandler(this.WebLink1_LinkClicked);
        // 
        // linkLabel14
        // 
        this.linkLabel14.AutoSize = true;
        this.linkLabel14.Name = "linkLabel14";
        this.linkLabel14.TabIndex = 13;
        this.linkLabel14.TabStop = true;
        this.linkLabel14.Text = StringTable.Get(2103460313);
        this.linkLabel14.LinkClicked += new LinkLabelLinkClickedEventHandler(this.WebLink2_LinkClicked);
        // 
        // linkLabel15
        // 
        this.linkLabel15.AutoSize = true;
        this.linkLabel15.Name = "linkLabel15";
        this.linkLabel15.TabIndex = 14;
        this.linkLabel15.TabStop = true;
        this.linkLabel15.Text = StringTable.Get(2103460470);
        this.linkLabel15.LinkClicked += new LinkLabelLinkClickedEventHandler(this.WebLink3_LinkClicked);
        // 
        // linkLabel16
        // 
        this.linkLabel16.AutoSize = true;
        this.linkLabel16.Name = "linkLabel16";
        this.linkLabel16.TabIndex = 15;
        this.linkLabel16.TabStop = true;
        this.linkLabel16.Text = "Register a location name";
        this.linkLabel16.LinkClicked += new LinkLabelLinkClickedEventHandler(this.RegisterNameLink_LinkClicked);
        // 
        // linkLabel17
        // 
        this.linkLabel17.AutoSize = true;
        this.linkLabel17.Name = "linkLabel17";
        this.linkLabel17.TabIndex = 16;
        this.linkLabel17.TabStop = true;
        this.linkLabel17.Text = "Send feedback";
        this.linkLabel17.LinkClicked += new LinkLabelLinkClickedEventHandler(this.FeedbackLink_LinkClicked);
        // 
        // linkLabel20
        // 
        this.linkLabel20.AutoSize = true;
        this.linkLabel20.Name = "linkLabel20";
        this.linkLabel20.TabIndex = 17;
        this.linkLabel20.TabStop = true;
        this.linkLabel20.Text = "Documents folder";
        this.linkLabel20.Tag = string.Empty;
        this.linkLabel20.Click += new EventHandler(this.DocumentLink_Click);
        // 
        // linkLabel18
        // 
        this.linkLabel18.AutoSize = true;
        this.linkLabel18.Name = "linkLabel18";
        this.linkLabel18.TabIndex = 18;
        this.linkLabel18.TabStop = true;
        this.linkLabel18.Text = "Documents";
        this.linkLabel18.Click += new EventHandler(this.ToggleLinksButton_Click);
        // 
        // linkLabel19
        // 
        this.linkLabel19.AutoSize = true;
        this.linkLabel19.Name = "linkLabel19";
        this.linkLabel19.TabIndex = 19;
        this.linkLabel19.TabStop = true;
        this.linkLabel19.Text = "More links";
        this.linkLabel19.Click += new EventHandler(this.ToggleExtraLinksButton_Click);
        // 
        // linkLabel21
        // 
        this.linkLabel21.AutoSize = true;
        this.linkLabel21.Name = "linkLabel21";
        this.linkLabel21.TabIndex = 20;
        this.linkLabel21.TabStop = true;
        this.linkLabel21.Text = "";
        this.linkLabel21.Visible = false;
        // 
        // commandImages
        // 
        this.commandImages.ColorDepth = ColorDepth.Depth32Bit;
        this.commandImages.ImageSize = new Size(16, 16);
        // 
        // imageList1
        // 
        this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
        this.imageList1.ImageSize = new Size(16, 16);
        // 
        // MainForm2
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(1000, 650);
        this.Controls.Add(this.radPanel3);
        this.Controls.Add(this.radPanel4);
        this.Controls.Add(this.radPanel2);
        this.Controls.Add(this.radPanel5);
        this.Controls.Add(this.radPanel1);
        this.MinimumSize = new Size(800, 500);
        this.Name = "Main";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Load += new EventHandler(this.MainForm2_Load);
        ((ISupportInitialize)this.radGridView1.MasterTemplate).EndInit();
        ((ISupportInitialize)this.recordsGrid.MasterTemplate).EndInit();
        ((ISupportInitialize)this.radPanel1).EndInit();
        ((ISupportInitialize)this.radPanel2).EndInit();
        ((ISupportInitialize)this.radPanel3).EndInit();
        ((ISupportInitialize)this.radPanel4).EndInit();
        ((ISupportInitialize)this.radPanel5).EndInit();
        ((ISupportInitialize)this.radPanel6).EndInit();
        ((ISupportInitialize)this.usagePanel).EndInit();
        ((ISupportInitialize)this.radGroupBox1).EndInit();
        ((ISupportInitialize)this.radGroupBox2).EndInit();
        ((ISupportInitialize)this.actionsGroupBox).EndInit();
        ((ISupportInitialize)this.recordsGrid).EndInit();
        ((ISupportInitialize)this.radGridView1).EndInit();
        ((ISupportInitialize)this.radButton1).EndInit();
        ((ISupportInitialize)this.radButton2).EndInit();
        ((ISupportInitialize)this.radButton3).EndInit();
        ((ISupportInitialize)this.radButton7).EndInit();
        ((ISupportInitialize)this.radButton6).EndInit();
        ((ISupportInitialize)this.radButton8).EndInit();
        ((ISupportInitialize)this.radButton9).EndInit();
        ((ISupportInitialize)this.radButton4).EndInit();
        ((ISupportInitialize)this.radButton5).EndInit();
        ((ISupportInitialize)this.radButton10).EndInit();
        ((ISupportInitialize)this.radButton13).EndInit();
        ((ISupportInitialize)this.radButton12).EndInit();
        ((ISupportInitialize)this.radButton11).EndInit();
        ((ISupportInitialize)this.radButton16).EndInit();
        ((ISupportInitialize)this.radButton15).EndInit();
        ((ISupportInitialize)this.radButton14).EndInit();
        ((ISupportInitialize)this.radButton18).EndInit();
        ((ISupportInitialize)this.databaseDownloadButton).EndInit();
        ((ISupportInitialize)this.setupDownloadButton).EndInit();
        ((ISupportInitialize)this.radButton17).EndInit();
        ((ISupportInitialize)this.radLabel1).EndInit();
        ((ISupportInitialize)this.radLabel3).EndInit();
        ((ISupportInitialize)this.configFileLabel).EndInit();
        ((ISupportInitialize)this.editionLabel).EndInit();
        ((ISupportInitialize)this.radLabel4).EndInit();
        ((ISupportInitialize)this.radLabel5).EndInit();
        ((ISupportInitialize)this.selectedRecordLabel).EndInit();
        ((ISupportInitialize)this.radLabel6).EndInit();
        ((ISupportInitialize)this.radLabel2).EndInit();
        ((ISupportInitialize)this.radLabel10).EndInit();
        ((ISupportInitialize)this.radLabel7).EndInit();
        ((ISupportInitialize)this.readTimeoutLabel).EndInit();
        ((ISupportInitialize)this.radLabel8).EndInit();
        ((ISupportInitialize)this.connectTimeoutLabel).EndInit();
        ((ISupportInitialize)this.radLabel9).EndInit();
        ((ISupportInitialize)this.timeoutDifferenceLabel).EndInit();
        ((ISupportInitialize)this.radLabel11).EndInit();
        ((ISupportInitialize)this).EndInit();
        this.extraLinksPanel.ResumeLayout(false);
        this.extraLinksPanel.PerformLayout();
        this.linksPanel.ResumeLayout(false);
        this.linksPanel.PerformLayout();
        this.recordActionsPanel.ResumeLayout(false);
        this.recordActionsPanel.PerformLayout();
        this.flowLayoutPanel3.ResumeLayout(false);
        this.flowLayoutPanel3.PerformLayout();
        this.flowLayoutPanel2.ResumeLayout(false);
        this.flowLayoutPanel2.PerformLayout();
        this.flowLayoutPanel1.ResumeLayout(false);
        this.flowLayoutPanel1.PerformLayout();
        this.actionsGroupBox.ResumeLayout(false);
        this.actionsGroupBox.PerformLayout();
        this.radGroupBox2.ResumeLayout(false);
        this.radGroupBox2.PerformLayout();
        this.radGroupBox1.ResumeLayout(false);
        this.radGroupBox1.PerformLayout();
        this.usagePanel.ResumeLayout(false);
        this.usagePanel.PerformLayout();
        this.radPanel6.ResumeLayout(false);
        this.radPanel6.PerformLayout();
        this.radPanel5.ResumeLayout(false);
        this.radPanel5.PerformLayout();
        this.radPanel4.ResumeLayout(false);
        this.radPanel4.PerformLayout();
        this.radPanel3.ResumeLayout(false);
        this.radPanel3.PerformLayout();
        this.radPanel2.ResumeLayout(false);
        this.radPanel2.PerformLayout();
        this.radPanel1.ResumeLayout(false);
        this.radPanel1.PerformLayout();
        this.ResumeLayout(false);
    }
}
