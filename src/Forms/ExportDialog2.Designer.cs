public sealed partial class ExportDialog2
{
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadMultiColumnComboBox contractComboBox;
    private Telerik.WinControls.UI.RadButton okButton;
    private Telerik.WinControls.UI.RadLabel trasLable;
    private Telerik.WinControls.UI.RadLabel langLable;
    private Telerik.WinControls.UI.RadLabel uploadNameLable;
    private Telerik.WinControls.UI.RadTextBox uploadNameText;
    private Telerik.WinControls.UI.RadDropDownList languageDropDownList;
    private Telerik.WinControls.UI.RadDropDownList trasDropDownList;
    private Telerik.WinControls.UI.RadGroupBox seachGroup;
    private Telerik.WinControls.UI.RadButton cancelButton;
    private Telerik.WinControls.UI.RadGridView resultGridView;
    private Telerik.WinControls.UI.RadPanel buttonPanel;
    private Telerik.WinControls.UI.RadButton browseButton;
    private Telerik.WinControls.UI.RadTextBox pathText;
    private Telerik.WinControls.UI.RadLabel pathLable;
    private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
    private Telerik.WinControls.UI.RadDropDownList filterDropDown2;
    private Telerik.WinControls.UI.RadLabel filterLabel2;
    private Telerik.WinControls.UI.RadDropDownList sideDropDown3;
    private Telerik.WinControls.UI.RadDropDownList filterDropDown3;
    private Telerik.WinControls.UI.RadDropDownList sideDropDown2;
    private Telerik.WinControls.UI.RadLabel filterLabel3;
    private Telerik.WinControls.UI.RadDropDownList filterDropDown1;
    private Telerik.WinControls.UI.RadLabel filterLabel1;
    private System.Windows.Forms.RadioButton qButton;
    private System.Windows.Forms.RadioButton proButton;
    private Telerik.WinControls.UI.RadLabel rangeLable;
    private Telerik.WinControls.UI.RadLabel periodLable;
    private Telerik.WinControls.UI.RadDateTimePicker periodDateTime1;
    private Telerik.WinControls.UI.RadDateTimePicker periodDateTime2;
    private Telerik.WinControls.UI.RadPanel msg;
    private Telerik.WinControls.UI.RadLabel infoLable;
    private Telerik.WinControls.UI.RadButton removeButton;
    private Telerik.WinControls.UI.RadTextBox msgText;
    private Telerik.WinControls.UI.RadDropDownList reportTypeDropDownList;
    private Telerik.WinControls.UI.RadLabel targetLable;
    private Telerik.WinControls.UI.RadLabel targetNameLable;
    private System.Windows.Forms.CheckBox reportTypeBox;
    private System.Windows.Forms.LinkLabel detailsLink;
    private Telerik.WinControls.UI.RadButton tipButton;
    private Telerik.WinControls.UI.RadLabel fileNameLable;
    private System.Windows.Forms.CheckBox onlyZeroBox;
    private System.Windows.Forms.RadioButton factButton;

    protected override void Dispose(bool e)
    {
        if (e && components != null)
        {
            components.Dispose();
        }

        base.Dispose(e);
    }

    private void InitializeComponent() {
        Telerik.WinControls.UI.GridViewCheckBoxColumn checkColumn = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn nameColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn idColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        this.contractComboBox = new Telerik.WinControls.UI.RadMultiColumnComboBox();
        this.okButton = new Telerik.WinControls.UI.RadButton();
        this.trasLable = new Telerik.WinControls.UI.RadLabel();
        this.langLable = new Telerik.WinControls.UI.RadLabel();
        this.uploadNameLable = new Telerik.WinControls.UI.RadLabel();
        this.trasDropDownList = new Telerik.WinControls.UI.RadDropDownList();
        this.languageDropDownList = new Telerik.WinControls.UI.RadDropDownList();
        this.uploadNameText = new Telerik.WinControls.UI.RadTextBox();
        this.seachGroup = new Telerik.WinControls.UI.RadGroupBox();
        this.resultGridView = new Telerik.WinControls.UI.RadGridView();
        this.cancelButton = new Telerik.WinControls.UI.RadButton();
        this.buttonPanel = new Telerik.WinControls.UI.RadPanel();
        this.browseButton = new Telerik.WinControls.UI.RadButton();
        this.pathText = new Telerik.WinControls.UI.RadTextBox();
        this.pathLable = new Telerik.WinControls.UI.RadLabel();
        this.radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
        this.onlyZeroBox = new System.Windows.Forms.CheckBox();
        this.tipButton = new Telerik.WinControls.UI.RadButton();
        this.detailsLink = new System.Windows.Forms.LinkLabel();
        this.reportTypeBox = new System.Windows.Forms.CheckBox();
        this.filterLabel3 = new Telerik.WinControls.UI.RadLabel();
        this.reportTypeDropDownList = new Telerik.WinControls.UI.RadDropDownList();
        this.filterDropDown1 = new Telerik.WinControls.UI.RadDropDownList();
        this.filterLabel1 = new Telerik.WinControls.UI.RadLabel();
        this.filterDropDown3 = new Telerik.WinControls.UI.RadDropDownList();
        this.filterDropDown2 = new Telerik.WinControls.UI.RadDropDownList();
        this.filterLabel2 = new Telerik.WinControls.UI.RadLabel();
        this.sideDropDown3 = new Telerik.WinControls.UI.RadDropDownList();
        this.sideDropDown2 = new Telerik.WinControls.UI.RadDropDownList();
        this.qButton = new System.Windows.Forms.RadioButton();
        this.proButton = new System.Windows.Forms.RadioButton();
        this.rangeLable = new Telerik.WinControls.UI.RadLabel();
        this.periodLable = new Telerik.WinControls.UI.RadLabel();
        this.periodDateTime1 = new Telerik.WinControls.UI.RadDateTimePicker();
        this.periodDateTime2 = new Telerik.WinControls.UI.RadDateTimePicker();
        this.msg = new Telerik.WinControls.UI.RadPanel();
        this.infoLable = new Telerik.WinControls.UI.RadLabel();
        this.removeButton = new Telerik.WinControls.UI.RadButton();
        this.msgText = new Telerik.WinControls.UI.RadTextBox();
        this.targetLable = new Telerik.WinControls.UI.RadLabel();
        this.targetNameLable = new Telerik.WinControls.UI.RadLabel();
        this.fileNameLable = new Telerik.WinControls.UI.RadLabel();
        this.factButton = new System.Windows.Forms.RadioButton();
        ((System.ComponentModel.ISupportInitialize)(this.contractComboBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.contractComboBox.EditorControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.contractComboBox.EditorControl.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.trasLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.langLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.uploadNameLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.trasDropDownList)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.languageDropDownList)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.uploadNameText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.seachGroup)).BeginInit();
        this.seachGroup.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.resultGridView.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
        this.buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.browseButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pathText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pathLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).BeginInit();
        this.radGroupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tipButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterLabel3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.reportTypeDropDownList)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterDropDown1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterLabel1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterDropDown3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterDropDown2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterLabel2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.sideDropDown3)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.sideDropDown2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.periodLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.periodDateTime1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.periodDateTime2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.msg)).BeginInit();
        this.msg.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.infoLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.removeButton)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.msgText)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.targetLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.targetNameLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.fileNameLable)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // contractComboBox.EditorControl
        // 
        this.contractComboBox.EditorControl.BackColor = System.Drawing.SystemColors.Window;
        this.contractComboBox.EditorControl.Font = new System.Drawing.Font(StringTable.Get(2103603341), 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.contractComboBox.EditorControl.ForeColor = System.Drawing.SystemColors.ControlText;
        this.contractComboBox.EditorControl.Location = new System.Drawing.Point(0, 0);
        this.contractComboBox.EditorControl.MasterTemplate.AllowAddNewRow = false;
        this.contractComboBox.EditorControl.MasterTemplate.AllowCellContextMenu = false;
        this.contractComboBox.EditorControl.MasterTemplate.AllowColumnChooser = false;
        this.contractComboBox.EditorControl.MasterTemplate.EnableGrouping = false;
        this.contractComboBox.EditorControl.MasterTemplate.ShowFilteringRow = false;
        this.contractComboBox.EditorControl.Name = StringTable.Get(2103690096);
        this.contractComboBox.EditorControl.ReadOnly = true;
        this.contractComboBox.EditorControl.ShowGroupPanel = false;
        this.contractComboBox.EditorControl.Size = new System.Drawing.Size(240, 150);
        this.contractComboBox.EditorControl.TabIndex = 0;
        this.contractComboBox.Location = new System.Drawing.Point(381, 364);
        this.contractComboBox.Name = StringTable.Get(2103690056);
        this.contractComboBox.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
        this.contractComboBox.Size = new System.Drawing.Size(415, 20);
        this.contractComboBox.TabIndex = 11;
        this.contractComboBox.TabStop = false;
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Location = new System.Drawing.Point(427, 5);
        this.okButton.Name = StringTable.Get(2103690154);
        this.okButton.Size = new System.Drawing.Size(73, 24);
        this.okButton.TabIndex = 0;
        this.okButton.Text = StringTable.Get(2103690171);
        this.okButton.Click += new System.EventHandler(this.okButtonClick);
        // 
        // trasLable
        // 
        this.trasLable.Location = new System.Drawing.Point(12, 124);
        this.trasLable.Name = StringTable.Get(2103600956);
        this.trasLable.Size = new System.Drawing.Size(96, 18);
        this.trasLable.TabIndex = 4;
        this.trasLable.Text = StringTable.Get(2103690119);
        this.trasLable.ThemeName = StringTable.Get(2103600668);
        // 
        // langLable
        // 
        this.langLable.Location = new System.Drawing.Point(12, 147);
        this.langLable.Name = StringTable.Get(2103602032);
        this.langLable.Size = new System.Drawing.Size(90, 18);
        this.langLable.TabIndex = 6;
        this.langLable.Text = StringTable.Get(2103631918);
        this.langLable.ThemeName = StringTable.Get(2103600668);
        // 
        // uploadNameLable
        // 
        this.uploadNameLable.Location = new System.Drawing.Point(12, 100);
        this.uploadNameLable.Name = StringTable.Get(2103690136);
        this.uploadNameLable.Size = new System.Drawing.Size(81, 18);
        this.uploadNameLable.TabIndex = 2;
        this.uploadNameLable.Text = StringTable.Get(2103690233);
        this.uploadNameLable.ThemeName = StringTable.Get(2103600668);
        // 
        // trasDropDownList
        // 
        this.trasDropDownList.DropDownAnimationEnabled = true;
        this.trasDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.trasDropDownList.Location = new System.Drawing.Point(163, 122);
        this.trasDropDownList.Name = StringTable.Get(2103690189);
        this.trasDropDownList.ShowImageInEditorArea = true;
        this.trasDropDownList.Size = new System.Drawing.Size(290, 20);
        this.trasDropDownList.TabIndex = 2;
        // 
        // languageDropDownList
        // 
        this.languageDropDownList.DropDownAnimationEnabled = true;
        this.languageDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.languageDropDownList.Location = new System.Drawing.Point(163, 146);
        this.languageDropDownList.Name = StringTable.Get(2103689771);
        this.languageDropDownList.ShowImageInEditorArea = true;
        this.languageDropDownList.Size = new System.Drawing.Size(200, 20);
        this.languageDropDownList.TabIndex = 3;
        // 
        // uploadNameText
        // 
        this.uploadNameText.Location = new System.Drawing.Point(163, 98);
        this.uploadNameText.Name = StringTable.Get(2103689729);
        this.uploadNameText.Size = new System.Drawing.Size(415, 20);
        this.uploadNameText.TabIndex = 1;
        this.uploadNameText.TabStop = false;
        // 
        // seachGroup
        // 
        this.seachGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.seachGroup.Controls.Add(this.resultGridView);
        this.seachGroup.FooterImageIndex = -1;
        this.seachGroup.FooterImageKey = string.Empty;
        this.seachGroup.HeaderImageIndex = -1;
        this.seachGroup.HeaderImageKey = string.Empty;
        this.seachGroup.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.seachGroup.HeaderText = StringTable.Get(2103689754);
        this.seachGroup.Location = new System.Drawing.Point(0, 226);
        this.seachGroup.Name = StringTable.Get(2103689845);
        this.seachGroup.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.seachGroup.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.seachGroup.Size = new System.Drawing.Size(587, 162);
        this.seachGroup.TabIndex = 9;
        this.seachGroup.Text = StringTable.Get(2103689754);
        // 
        // resultGridView
        // 
        this.resultGridView.AllowDrop = true;
        this.resultGridView.Location = new System.Drawing.Point(16, 21);
        this.resultGridView.MasterTemplate.AllowAddNewRow = false;
        this.resultGridView.MasterTemplate.AllowColumnReorder = false;
        this.resultGridView.MasterTemplate.AllowColumnResize = false;
        this.resultGridView.MasterTemplate.AllowDeleteRow = false;
        this.resultGridView.MasterTemplate.AllowDragToGroup = false;
        this.resultGridView.MasterTemplate.AllowRowReorder = true;
        this.resultGridView.MasterTemplate.AllowRowResize = false;
        this.resultGridView.MasterTemplate.AutoGenerateColumns = false;
        this.resultGridView.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
        checkColumn.AllowFiltering = false;
        checkColumn.AllowGroup = false;
        checkColumn.AllowHide = false;
        checkColumn.AllowResize = false;
        checkColumn.AllowSort = false;
        checkColumn.Expression = string.Empty;
        checkColumn.FieldName = StringTable.Get(2103689796);
        checkColumn.FormatString = string.Empty;
        checkColumn.HeaderText = StringTable.Get(2103689818);
        checkColumn.Name = StringTable.Get(2103689796);
        checkColumn.Width = 80;
        nameColumn.FieldName = StringTable.Get(2103689898);
        nameColumn.FormatString = string.Empty;
        nameColumn.HeaderText = StringTable.Get(2103689898);
        nameColumn.Name = StringTable.Get(2103689898);
        nameColumn.ReadOnly = true;
        nameColumn.Width = 482;
        idColumn.AcceptsReturn = true;
        idColumn.AcceptsTab = true;
        idColumn.AllowFiltering = false;
        idColumn.AllowGroup = false;
        idColumn.AllowHide = false;
        idColumn.AllowResize = false;
        idColumn.AllowSort = false;
        idColumn.FieldName = StringTable.Get(2103592004);
        idColumn.HeaderText = StringTable.Get(2103592004);
        idColumn.IsVisible = false;
        idColumn.Name = StringTable.Get(2103592004);
        idColumn.ReadOnly = true;
        Telerik.WinControls.UI.GridViewColumnCollection columns = this.resultGridView.MasterTemplate.Columns;
        Telerik.WinControls.UI.GridViewDataColumn[] dataColumns = new Telerik.WinControls.UI.GridViewDataColumn[] {
                checkColumn,
                nameColumn,
                idColumn};
        columns.AddRange(dataColumns);
        this.resultGridView.MasterTemplate.EnableGrouping = false;
        this.resultGridView.MasterTemplate.EnableSorting = false;
        this.resultGridView.MasterTemplate.ShowFilteringRow = false;
        this.resultGridView.MasterTemplate.ShowGroupedColumns = true;
        this.resultGridView.MasterTemplate.ShowRowHeaderColumn = false;
        this.resultGridView.Name = StringTable.Get(2103689908);
        this.resultGridView.Size = new System.Drawing.Size(562, 133);
        this.resultGridView.TabIndex = 13;
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(506, 5);
        this.cancelButton.Name = StringTable.Get(2103592560);
        this.cancelButton.Size = new System.Drawing.Size(73, 24);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = StringTable.Get(2103605935);
        this.cancelButton.Click += new System.EventHandler((object sender, System.EventArgs e) =>
            {
                this.Close();
            });
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.buttonPanel.Location = new System.Drawing.Point(0, 615);
        this.buttonPanel.Name = StringTable.Get(2103600136);
        this.buttonPanel.Size = new System.Drawing.Size(587, 35);
        this.buttonPanel.TabIndex = 12;
        // 
        // browseButton
        // 
        this.browseButton.Location = new System.Drawing.Point(505, 195);
        this.browseButton.Name = StringTable.Get(2103689867);
        this.browseButton.Size = new System.Drawing.Size(73, 24);
        this.browseButton.TabIndex = 8;
        this.browseButton.Text = StringTable.Get(2103629157);
        this.browseButton.Click += new System.EventHandler((object sender, System.EventArgs e) =>
            {
                System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
                fbd.ShowNewFolderButton = true;
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.pathText.Text = fbd.SelectedPath;
                }

                this.BringToFront();
                this.Activate();
            });
        // 
        // pathText
        // 
        this.pathText.Location = new System.Drawing.Point(163, 170);
        this.pathText.Multiline = true;
        this.pathText.Name = StringTable.Get(2103689883);
        this.pathText.RootElement.StretchVertically = true;
        this.pathText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.pathText.Size = new System.Drawing.Size(340, 49);
        this.pathText.TabIndex = 7;
        this.pathText.TabStop = false;
        // 
        // pathLable
        // 
        this.pathLable.AutoSize = false;
        this.pathLable.Location = new System.Drawing.Point(12, 185);
        this.pathLable.Name = StringTable.Get(2103606544);
        this.pathLable.Size = new System.Drawing.Size(136, 34);
        this.pathLable.TabIndex = 19;
        this.pathLable.Text = StringTable.Get(2103689963);
        this.pathLable.ThemeName = StringTable.Get(2103600668);
        // 
        // radGroupBox1
        // 
        this.radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.radGroupBox1.Controls.Add(this.onlyZeroBox);
        this.radGroupBox1.Controls.Add(this.tipButton);
        this.radGroupBox1.Controls.Add(this.detailsLink);
        this.radGroupBox1.Controls.Add(this.reportTypeBox);
        this.radGroupBox1.Controls.Add(this.filterLabel3);
        this.radGroupBox1.Controls.Add(this.reportTypeDropDownList);
        this.radGroupBox1.Controls.Add(this.filterDropDown1);
        this.radGroupBox1.Controls.Add(this.filterLabel1);
        this.radGroupBox1.Controls.Add(this.filterDropDown3);
        this.radGroupBox1.Controls.Add(this.filterDropDown2);
        this.radGroupBox1.Controls.Add(this.filterLabel2);
        this.radGroupBox1.Controls.Add(this.sideDropDown3);
        this.radGroupBox1.Controls.Add(this.sideDropDown2);
        this.radGroupBox1.FooterImageIndex = -1;
        this.radGroupBox1.FooterImageKey = string.Empty;
        this.radGroupBox1.HeaderImageIndex = -1;
        this.radGroupBox1.HeaderImageKey = string.Empty;
        this.radGroupBox1.HeaderMargin = new System.Windows.Forms.Padding(0);
        this.radGroupBox1.HeaderText = StringTable.Get(2103689945);
        this.radGroupBox1.Location = new System.Drawing.Point(0, 391);
        this.radGroupBox1.Name = StringTable.Get(2103692598);
        this.radGroupBox1.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.radGroupBox1.RootElement.Padding = new System.Windows.Forms.Padding(2, 18, 2, 2);
        this.radGroupBox1.Size = new System.Drawing.Size(587, 176);
        this.radGroupBox1.TabIndex = 10;
        this.radGroupBox1.Text = StringTable.Get(2103689945);
        // 
        // onlyZeroBox
        // 
        this.onlyZeroBox.AutoSize = true;
        this.onlyZeroBox.Location = new System.Drawing.Point(14, 103);
        this.onlyZeroBox.Name = StringTable.Get(2103692549);
        this.onlyZeroBox.Size = new System.Drawing.Size(527, 17);
        this.onlyZeroBox.TabIndex = 33;
        this.onlyZeroBox.Text = StringTable.Get(2103692567);
        this.onlyZeroBox.UseVisualStyleBackColor = true;
        // 
        // tipButton
        // 
        this.tipButton.Font = new System.Drawing.Font(StringTable.Get(2103690389), 9f, System.Drawing.FontStyle.Bold);
        this.tipButton.Location = new System.Drawing.Point(424, 124);
        this.tipButton.Name = StringTable.Get(2103603120);
        this.tipButton.Size = new System.Drawing.Size(23, 21);
        this.tipButton.TabIndex = 32;
        this.tipButton.Text = StringTable.Get(2103620650);
        this.tipButton.ScreenTipNeeded += new Telerik.WinControls.ScreenTipNeededEventHandler(this.screenTipNeeded);
        // 
        // detailsLink
        // 
        this.detailsLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.detailsLink.AutoSize = true;
        this.detailsLink.Font = new System.Drawing.Font(StringTable.Get(2103602644), 8.25f, System.Drawing.FontStyle.Bold);
        this.detailsLink.Location = new System.Drawing.Point(295, 152);
        this.detailsLink.Name = StringTable.Get(2103627425);
        this.detailsLink.Size = new System.Drawing.Size(82, 13);
        this.detailsLink.TabIndex = 31;
        this.detailsLink.TabStop = true;
        this.detailsLink.Text = StringTable.Get(2103692731);
        this.detailsLink.Visible = false;
        this.detailsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler((object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) =>
            {
                DetailsDialog dialog = new DetailsDialog();
                dialog.ShowDialog();
            });
        // 
        // reportTypeBox
        // 
        this.reportTypeBox.AutoSize = true;
        this.reportTypeBox.Location = new System.Drawing.Point(14, 127);
        this.reportTypeBox.Name = StringTable.Get(2103692686);
        this.reportTypeBox.Size = new System.Drawing.Size(412, 17);
        this.reportTypeBox.TabIndex = 23;
        this.reportTypeBox.Text = StringTable.Get(2103692771);
        this.reportTypeBox.UseVisualStyleBackColor = true;
        this.reportTypeBox.CheckedChanged += new System.EventHandler(this.reportTypeBoxCheckedChanged);
        // 
        // filterLabel3
        // 
        this.filterLabel3.Location = new System.Drawing.Point(12, 79);
        this.filterLabel3.Name = StringTable.Get(2103603877);
        this.filterLabel3.Size = new System.Drawing.Size(99, 18);
        this.filterLabel3.TabIndex = 22;
        this.filterLabel3.Text = StringTable.Get(2103692343);
        // 
        // reportTypeDropDownList
        // 
        this.reportTypeDropDownList.DropDownAnimationEnabled = true;
        this.reportTypeDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.reportTypeDropDownList.Location = new System.Drawing.Point(39, 148);
        this.reportTypeDropDownList.Name = StringTable.Get(2103692303);
        this.reportTypeDropDownList.ShowImageInEditorArea = true;
        this.reportTypeDropDownList.Size = new System.Drawing.Size(250, 20);
        this.reportTypeDropDownList.TabIndex = 30;
        this.reportTypeDropDownList.Visible = false;
        // 
        // filterDropDown1
        // 
        this.filterDropDown1.DropDownAnimationEnabled = true;
        this.filterDropDown1.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.filterDropDown1.Location = new System.Drawing.Point(170, 23);
        this.filterDropDown1.Name = StringTable.Get(2103692388);
        this.filterDropDown1.ShowImageInEditorArea = true;
        this.filterDropDown1.Size = new System.Drawing.Size(231, 20);
        this.filterDropDown1.TabIndex = 18;
        // 
        // filterLabel1
        // 
        this.filterLabel1.Location = new System.Drawing.Point(12, 25);
        this.filterLabel1.Name = StringTable.Get(2103604191);
        this.filterLabel1.Size = new System.Drawing.Size(93, 18);
        this.filterLabel1.TabIndex = 19;
        this.filterLabel1.Text = StringTable.Get(2103631994);
        // 
        // filterDropDown3
        // 
        this.filterDropDown3.DropDownAnimationEnabled = true;
        this.filterDropDown3.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.filterDropDown3.Location = new System.Drawing.Point(170, 75);
        this.filterDropDown3.Name = StringTable.Get(2103692404);
        this.filterDropDown3.ShowImageInEditorArea = true;
        this.filterDropDown3.Size = new System.Drawing.Size(231, 20);
        this.filterDropDown3.TabIndex = 11;
        // 
        // filterDropDown2
        // 
        this.filterDropDown2.DropDownAnimationEnabled = true;
        this.filterDropDown2.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.filterDropDown2.Location = new System.Drawing.Point(170, 49);
        this.filterDropDown2.Name = StringTable.Get(2103692352);
        this.filterDropDown2.ShowImageInEditorArea = true;
        this.filterDropDown2.Size = new System.Drawing.Size(231, 20);
        this.filterDropDown2.TabIndex = 4;
        // 
        // filterLabel2
        // 
        this.filterLabel2.Location = new System.Drawing.Point(12, 51);
        this.filterLabel2.Name = StringTable.Get(2103603780);
        this.filterLabel2.Size = new System.Drawing.Size(153, 18);
        this.filterLabel2.TabIndex = 17;
        this.filterLabel2.Text = StringTable.Get(2103692374);
        // 
        // sideDropDown3
        // 
        this.sideDropDown3.DropDownAnimationEnabled = true;
        this.sideDropDown3.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.sideDropDown3.Location = new System.Drawing.Point(485, 73);
        this.sideDropDown3.Name = StringTable.Get(2103692468);
        this.sideDropDown3.ShowImageInEditorArea = true;
        this.sideDropDown3.Size = new System.Drawing.Size(62, 20);
        this.sideDropDown3.TabIndex = 3;
        this.sideDropDown3.Visible = false;
        // 
        // sideDropDown2
        // 
        this.sideDropDown2.DropDownAnimationEnabled = true;
        this.sideDropDown2.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        this.sideDropDown2.Location = new System.Drawing.Point(485, 47);
        this.sideDropDown2.Name = StringTable.Get(2103692426);
        this.sideDropDown2.ShowImageInEditorArea = true;
        this.sideDropDown2.Size = new System.Drawing.Size(62, 20);
        this.sideDropDown2.TabIndex = 2;
        this.sideDropDown2.Visible = false;
        // 
        // qButton
        // 
        this.qButton.AutoSize = true;
        this.qButton.Font = new System.Drawing.Font(StringTable.Get(2103602644), 8.25f, System.Drawing.FontStyle.Bold);
        this.qButton.ForeColor = System.Drawing.Color.Red;
        this.qButton.Location = new System.Drawing.Point(212, 7);
        this.qButton.Name = StringTable.Get(2103692440);
        this.qButton.Size = new System.Drawing.Size(175, 17);
        this.qButton.TabIndex = 23;
        this.qButton.Text = StringTable.Get(2103692516);
        this.qButton.UseVisualStyleBackColor = true;
        this.qButton.CheckedChanged += new System.EventHandler(this.factButtonCheckedChanged);
        // 
        // proButton
        // 
        this.proButton.AutoSize = true;
        this.proButton.Font = new System.Drawing.Font(StringTable.Get(2103602644), 8.25f, System.Drawing.FontStyle.Bold);
        this.proButton.ForeColor = System.Drawing.Color.Red;
        this.proButton.Location = new System.Drawing.Point(393, 7);
        this.proButton.Name = StringTable.Get(2103692486);
        this.proButton.Size = new System.Drawing.Size(191, 17);
        this.proButton.TabIndex = 24;
        this.proButton.Text = StringTable.Get(2103692498);
        this.proButton.UseVisualStyleBackColor = true;
        this.proButton.CheckedChanged += new System.EventHandler(this.factButtonCheckedChanged);
        // 
        // rangeLable
        // 
        this.rangeLable.Location = new System.Drawing.Point(269, 43);
        this.rangeLable.Name = StringTable.Get(2103603845);
        this.rangeLable.Size = new System.Drawing.Size(19, 18);
        this.rangeLable.TabIndex = 28;
        this.rangeLable.Text = StringTable.Get(2103600908);
        // 
        // periodLable
        // 
        this.periodLable.Font = new System.Drawing.Font(StringTable.Get(2103602644), 8.25f, System.Drawing.FontStyle.Bold);
        this.periodLable.Location = new System.Drawing.Point(12, 41);
        this.periodLable.Name = StringTable.Get(2103603941);
        this.periodLable.Size = new System.Drawing.Size(50, 18);
        this.periodLable.TabIndex = 27;
        this.periodLable.Text = StringTable.Get(2103693106);
        // 
        // periodDateTime1
        // 
        this.periodDateTime1.Culture = new System.Globalization.CultureInfo(StringTable.Get(2103600962));
        this.periodDateTime1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.periodDateTime1.Location = new System.Drawing.Point(163, 41);
        this.periodDateTime1.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
        this.periodDateTime1.MinDate = new System.DateTime(((long)(0)));
        this.periodDateTime1.Name = StringTable.Get(2103600974);
        this.periodDateTime1.NullableValue = new System.Nullable<System.DateTime>(new System.DateTime(2011, 8, 1, 0, 0, 0, 0));
        this.periodDateTime1.NullDate = new System.DateTime(((long)(0)));
        this.periodDateTime1.Size = new System.Drawing.Size(98, 20);
        this.periodDateTime1.TabIndex = 26;
        this.periodDateTime1.TabStop = false;
        this.periodDateTime1.Value = new System.DateTime(2011, 8, 1, 0, 0, 0, 0);
        // 
        // periodDateTime2
        // 
        this.periodDateTime2.Culture = new System.Globalization.CultureInfo(StringTable.Get(2103600962));
        this.periodDateTime2.CustomFormat = string.Empty;
        this.periodDateTime2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        this.periodDateTime2.Location = new System.Drawing.Point(296, 41);
        this.periodDateTime2.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
        this.periodDateTime2.MinDate = new System.DateTime(((long)(0)));
        this.periodDateTime2.Name = StringTable.Get(2103601058);
        this.periodDateTime2.NullableValue = new System.Nullable<System.DateTime>(new System.DateTime(2011, 8, 1, 0, 0, 0, 0));
        this.periodDateTime2.NullDate = new System.DateTime(((long)(0)));
        this.periodDateTime2.Size = new System.Drawing.Size(98, 20);
        this.periodDateTime2.TabIndex = 25;
        this.periodDateTime2.TabStop = false;
        this.periodDateTime2.Value = new System.DateTime(2011, 8, 1, 0, 0, 0, 0);
        // 
        // msg
        // 
        this.msg.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
        this.msg.Controls.Add(this.infoLable);
        this.msg.Controls.Add(this.removeButton);
        this.msg.Controls.Add(this.msgText);
        this.msg.Location = new System.Drawing.Point(0, 568);
        this.msg.Name = StringTable.Get(2103693059);
        this.msg.Size = new System.Drawing.Size(587, 43);
        this.msg.TabIndex = 29;
        // 
        // infoLable
        // 
        this.infoLable.Location = new System.Drawing.Point(10, 17);
        this.infoLable.Name = StringTable.Get(2103606582);
        this.infoLable.Size = new System.Drawing.Size(91, 18);
        this.infoLable.TabIndex = 13;
        this.infoLable.Text = StringTable.Get(2103693072);
        this.infoLable.ThemeName = StringTable.Get(2103600668);
        // 
        // removeButton
        // 
        this.removeButton.Location = new System.Drawing.Point(503, 11);
        this.removeButton.Name = StringTable.Get(2103693162);
        this.removeButton.Size = new System.Drawing.Size(73, 24);
        this.removeButton.TabIndex = 12;
        this.removeButton.Text = StringTable.Get(2103629157);
        this.removeButton.Click += new System.EventHandler(this.removeButtonClick);
        // 
        // msgText
        // 
        this.msgText.Location = new System.Drawing.Point(161, 11);
        this.msgText.Multiline = true;
        this.msgText.Name = StringTable.Get(2103693177);
        this.msgText.RootElement.StretchVertically = true;
        this.msgText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.msgText.Size = new System.Drawing.Size(340, 24);
        this.msgText.TabIndex = 11;
        this.msgText.TabStop = false;
        // 
        // targetLable
        // 
        this.targetLable.Location = new System.Drawing.Point(12, 69);
        this.targetLable.Name = StringTable.Get(2103693136);
        this.targetLable.Size = new System.Drawing.Size(45, 18);
        this.targetLable.TabIndex = 31;
        this.targetLable.Text = StringTable.Get(2103610474);
        this.targetLable.ThemeName = StringTable.Get(2103600668);
        // 
        // targetNameLable
        // 
        this.targetNameLable.Location = new System.Drawing.Point(161, 69);
        this.targetNameLable.Name = StringTable.Get(2103693219);
        this.targetNameLable.Size = new System.Drawing.Size(71, 18);
        this.targetNameLable.TabIndex = 32;
        this.targetNameLable.Text = StringTable.Get(2103693239);
        this.targetNameLable.ThemeName = StringTable.Get(2103600668);
        // 
        // fileNameLable
        // 
        this.fileNameLable.Font = new System.Drawing.Font(StringTable.Get(2103602644), 8.25f, System.Drawing.FontStyle.Bold);
        this.fileNameLable.Location = new System.Drawing.Point(14, 8);
        this.fileNameLable.Name = StringTable.Get(2103703980);
        this.fileNameLable.Size = new System.Drawing.Size(30, 18);
        this.fileNameLable.TabIndex = 33;
        this.fileNameLable.Text = StringTable.Get(2103605167);
        this.fileNameLable.Visible = false;
        // 
        // factButton
        // 
        this.factButton.AutoSize = true;
        this.factButton.Checked = true;
        this.factButton.Font = new System.Drawing.Font(StringTable.Get(2103602644), 8.25f, System.Drawing.FontStyle.Bold);
        this.factButton.ForeColor = System.Drawing.Color.Red;
        this.factButton.Location = new System.Drawing.Point(12, 7);
        this.factButton.Name = StringTable.Get(2103693189);
        this.factButton.Size = new System.Drawing.Size(198, 17);
        this.factButton.TabIndex = 34;
        this.factButton.TabStop = true;
        this.factButton.Text = StringTable.Get(2103693206);
        this.factButton.UseVisualStyleBackColor = true;
        // 
        // ExportDialog2
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(587, 650);
        this.Controls.Add(this.factButton);
        this.Controls.Add(this.targetNameLable);
        this.Controls.Add(this.targetLable);
        this.Controls.Add(this.msg);
        this.Controls.Add(this.rangeLable);
        this.Controls.Add(this.periodLable);
        this.Controls.Add(this.periodDateTime1);
        this.Controls.Add(this.periodDateTime2);
        this.Controls.Add(this.proButton);
        this.Controls.Add(this.qButton);
        this.Controls.Add(this.radGroupBox1);
        this.Controls.Add(this.pathLable);
        this.Controls.Add(this.browseButton);
        this.Controls.Add(this.pathText);
        this.Controls.Add(this.buttonPanel);
        this.Controls.Add(this.seachGroup);
        this.Controls.Add(this.uploadNameLable);
        this.Controls.Add(this.uploadNameText);
        this.Controls.Add(this.trasDropDownList);
        this.Controls.Add(this.trasLable);
        this.Controls.Add(this.languageDropDownList);
        this.Controls.Add(this.langLable);
        this.Controls.Add(this.fileNameLable);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = StringTable.Get(2103693300);
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.ShowItemToolTips = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.Get(2103693261);
        this.Load += new System.EventHandler((object sender, System.EventArgs e) =>
            {
                if (this.factButton.Checked)
                {
                    this.targetNameLable.Text = AppSettingsStore.GetAssemblyName();
                    this.msgText.Text = AppSettingsStore.GetAssemblyName();
                }
                else if (this.qButton.Checked)
                {
                    this.targetNameLable.Text = AppSettingsStore.GetHostName();
                    this.msgText.Text = AppSettingsStore.GetHostName();
                }
                else
                {
                    this.targetNameLable.Text = AppSettingsStore.GetDefaultHost();
                    this.msgText.Text = AppSettingsStore.GetDefaultHost();
                }

                this.periodDateTime1.MaxDate = AppSettingsStore.GetExpiryDate();
                this.periodDateTime1.Value = AppSettingsStore.GetStartDate();
                this.periodDateTime2.Value = AppSettingsStore.GetEndDate();
                this.initCbx();
                if (AppSettingsStore.IsProfessional)
                {
                    this.qButton.Checked = false;
                    this.factButton.Checked = false;
                    this.qButton.Visible = false;
                    this.factButton.Visible = false;
                    this.proButton.Visible = true;
                    this.proButton.Checked = true;
                    this.fileNameLable.Visible = true;
                    this.fileNameLable.Text = this.proButton.Text;
                    this.updateTarget();
                }
                else if (AppSettingsStore.IsTrial)
                {
                    this.proButton.Visible = false;
                    this.proButton.Checked = false;
                    this.factButton.Visible = true;
                    this.qButton.Visible = true;
                    this.qButton.Checked = false;
                    this.factButton.Checked = true;
                    this.fileNameLable.Visible = true;
                    this.fileNameLable.Text = this.factButton.Text;
                    this.updateTarget();
                }

                if (GetMode() == StringTable.Get(2103592127))
                {
                    System.Data.DataTable dt = this.loadRecord();
                    if (dt.Rows.Count > 0)
                    {
                        uploadNameText.Text = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103579473)]);
                        trasDropDownList.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103692853)]);
                        languageDropDownList.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103631668)]);
                        reportTypeDropDownList.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103631630)]);
                        if (AppSettingsStore.GetAccount() == StringTable.Get(2103692837))
                        {
                            msgText.Text = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103633793)]);
                        }

                        filterDropDown1.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103579518)]);
                        filterDropDown3.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103630702)]);
                        sideDropDown2.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103692815)]);
                        sideDropDown3.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103692824)]);
                        filterDropDown2.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103692905)]);
                        periodDateTime1.Value = ValueConverter.ToDate(dt.Rows[0][StringTable.Get(2103631118)]);
                        periodDateTime2.Value = ValueConverter.ToDate(dt.Rows[0][StringTable.Get(2103631132)]);
                        if (ValueConverter.ToBool(dt.Rows[0][StringTable.Get(2103692922)]))
                        {
                            this.factButton.Checked = true;
                        }
                        else if (ValueConverter.ToBool(dt.Rows[0][StringTable.Get(2103582096)]))
                        {
                            this.proButton.Checked = true;
                        }
                        else
                        {
                            this.qButton.Checked = true;
                        }

                        reportTypeBox.Checked = ValueConverter.ToBool(dt.Rows[0][StringTable.Get(2103631156)]);
                        onlyZeroBox.Checked = ValueConverter.ToBool(dt.Rows[0][StringTable.Get(2103609235)]);
                    }

                    this.qButton.Enabled = false;
                    this.proButton.Enabled = false;
                    this.factButton.Enabled = false;
                }

                this.refreshButton2func();
                this.uploadNameText.TextBoxElement.Focus();
                this.uploadNameText.TextBoxElement.Select();
                targetNameLable.Text = msgText.Text;
            });
        ((System.ComponentModel.ISupportInitialize)(this.contractComboBox.EditorControl.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.contractComboBox.EditorControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.contractComboBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.okButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.trasLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.langLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.uploadNameLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.trasDropDownList)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.languageDropDownList)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.uploadNameText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.seachGroup)).EndInit();
        this.seachGroup.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.resultGridView.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.resultGridView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cancelButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
        this.buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.browseButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pathText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pathLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radGroupBox1)).EndInit();
        this.radGroupBox1.ResumeLayout(false);
        this.radGroupBox1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.tipButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterLabel3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.reportTypeDropDownList)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterDropDown1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterLabel1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterDropDown3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterDropDown2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.filterLabel2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.sideDropDown3)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.sideDropDown2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.periodLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.periodDateTime1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.periodDateTime2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.msg)).EndInit();
        this.msg.ResumeLayout(false);
        this.msg.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.infoLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.removeButton)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.msgText)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.targetLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.targetNameLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.fileNameLable)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
