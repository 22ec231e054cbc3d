using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlsaVel;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

// The editor's constructor, its controls and their wiring, and the grid and tree helpers the other pieces call.
public sealed partial class XbrlEditorForm : Telerik.WinControls.UI.RadForm
{
    private Telerik.WinControls.UI.RadCheckBox autoApplyCheckBox;
    private Telerik.WinControls.UI.RadButton searchOptionsButton;
    private Telerik.WinControls.UI.RadButton openWorkbookButton;
    private Telerik.WinControls.UI.RadButton saveWorkbookButton;
    private Telerik.WinControls.UI.RadButton saveButton;
    private Telerik.WinControls.UI.RadButton toolsButton;
    private Telerik.WinControls.UI.RadButton decimalsButton;
    private Telerik.WinControls.UI.RadButton copyPeriodButton;
    private Telerik.WinControls.UI.RadButton statementsButton;
    private Telerik.WinControls.UI.RadButton summaryButton;
    private Telerik.WinControls.UI.RadButton showDetailsButton;

    public XbrlEditorForm(string filingCode, string companyNumber)
    {
        this.DefaultOwner = filingCode;
        this.companyId = companyNumber;
        StartupTasks.ShowErrors();
        this.InitializeComponent();
        this.InitializeState();
        try
        {
            this.calcEngine = ProviderFactory.CreateProvider();
            this.LoadReportData();
            this.NamePeriods();
            this.SelectPeriods();
            this.DocumentRepository = this.CreateRepository();
            DataTable concepts = this.DocumentRepository.GetDefinitions().Copy();
            concepts.DefaultView.Sort = StringTable.ku(2103602768);
            this.BuildTree(concepts);
            this.LoadLookupLists();
            this.BindMenus();
            this.ConfigureMenuVisibility();
            this.BuildContextMenu();
            this.ConfigureSecondaryGrid();
            if (this.treeView.SelectedNode != null)
            {
                this.InitializeMasterGrid();
            }
            this.reviewPage.Item.Visibility = this.isLoaded ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            this.pageView.SelectedPage = this.dataPage;
            this.IsEditing = false;
        }
        catch (Exception error)
        {
            this.isDirty = true;
            Notifier.ShowException(error);
        }
    }

    private void InitializeState()
    {
        this.workingSet = new DataSet();
        this.MatchTable = new DataTable();
        this.scaleTable = new DataTable();
        this.linkTargets = new Dictionary<string, string>();
        this.conceptNodes = new Dictionary<string, RadTreeNode>();
        this.labelNodes = new Dictionary<string, RadTreeNode>();
        this.fieldValues = new Dictionary<string, string[]>();
        this.expandedNodes = new Dictionary<string, bool>();
        this.nodeKeyMap = new Dictionary<string, string>();
        this.labelLookup = new Dictionary<string, string>();
        this.ChildRelations = new Dictionary<string, string>();
        this.ParentRelations = new Dictionary<string, string>();
        this.formatLookup = new Dictionary<string, string>();
        this.cellLabels = new Dictionary<string, Dictionary<int, string>>();
        this.navigationHistory = new List<RadTreeNode>();
        this.conceptItems = new List<IPropertyListItem>();
        this.labelItems = new List<IPropertyListItem>();
        this.precisionItems = new List<IPropertyListItem>();
        this.referenceItems = new List<IPropertyListItem>();
        this.activeFilter = new FilterDescriptor();
        this.activeFilter.Value = string.Empty;
        this.scaleFactors = new float[] { 0.65f, 0.71f, 0.78f, 0.85f, 0.9f, 0.95f, 0.98f, 1f, 1.1f, 1.2f, 1.28f, 1.38f, 1.55f, 2.05f };
        this.historyIndex = 0;
        this.exportPath = string.Empty;
        this.cellAddress = string.Empty;
        this.matchedKeys = string.Empty;
        this.columnSuffix = string.Empty;
        this.ActiveKey = string.Empty;
        this.languageCode = string.Empty;
        this.selectedTables = string.Empty;
        this.lastFilterText = string.Empty;
        this.searchFilter = string.Empty;
        this.currentLanguage = string.Empty;
        this.lastSaveTime = DateTime.Now;
    }

    // A period that the program adds itself (a fact sheet's opening balance, a year brought forward) has no caption:
    // it is shown by its dates.
    private void NamePeriods()
    {
        foreach (DataRow period in this.ColumnDefinitions.Rows)
        {
            if (ValueConverter.ToText(period[StringTable.ku(2103601547)]) == string.Empty)
            {
                string start = ValueConverter.ToDate(period["StartDate"]).ToString("dd/MM/yyyy");
                string end = ValueConverter.ToDate(period["EndDate"]).ToString("dd/MM/yyyy");
                period[StringTable.ku(2103601547)] = start == end ? end : start + " to " + end;
            }
        }
    }

    // The current period (its values are the ones shown and edited) and the one compared with it.
    private void SelectPeriods()
    {
        DataRowCollection periods = this.ColumnDefinitions.Rows;
        if (periods.Count > 0)
        {
            this.languageCode = ValueConverter.ToText(periods[0][StringTable.ku(2103601589)]);
            this.ActiveKey = ValueConverter.ToText(periods[periods.Count > 1 ? 1 : 0][StringTable.ku(2103601589)]);
        }
    }

    // The taxonomy of the filing: the builder its period selects, loaded from the filing's schema.
    private ReportBuilder CreateRepository()
    {
        string reportKey = this.OptionsTable.Columns.Contains("FinancialPeriod") ? ValueConverter.ToText(this.OptionsTable.Rows[0]["FinancialPeriod"]) : string.Empty;
        ReportBuilder repository = ReportFactory.Create(reportKey);
        repository.LoadSchema(this.templatePath != string.Empty ? this.templatePath : AppSettingsStore.GetEntrySchemaPath());
        repository.BuildOrderingRows(false);
        repository.GetDefinitions().DefaultView.Sort = StringTable.Get(2103630038);
        repository.GetDefinitionIndex().DefaultView.Sort = StringTable.Get(2103630641);
        repository.Culture = this.languageCode;
        repository.SetEnabled(this.autoApplyCheckBox.Checked);
        return repository;
    }

    // Periods, units, decimals and scales: the side trees the cells are tagged from, their property lists and menus.
    private void LoadLookupLists()
    {
        this.entityTree.Nodes.Clear();
        this.periodMenu.Items.Clear();
        foreach (DataRow row in this.ColumnDefinitions.Rows)
        {
            string key = ValueConverter.ToText(row[StringTable.ku(2103601589)]);
            string text = ValueConverter.ToText(row[StringTable.ku(2103601547)]);
            this.entityTree.Nodes.Add(this.CreateLookupNode(key, text));
            this.conceptItems.Add(new PropertyItem(text, key));
            ToolStripMenuItem periodItem = new ToolStripMenuItem(text);
            periodItem.Tag = key;
            this.periodMenu.Items.Add(periodItem);
        }
        this.periodMenu.Items.Add(new ToolStripSeparator());
        ToolStripMenuItem cancelItem = new ToolStripMenuItem("Cancel");
        cancelItem.Tag = StringTable.ku(2103587081);
        this.periodMenu.Items.Add(cancelItem);
        this.fourthLevelTree.Nodes.Clear();
        foreach (DataRow row in this.elementTable.Rows)
        {
            string key = ValueConverter.ToText(row[StringTable.ku(2103631855)]);
            string text = ValueConverter.ToText(row[StringTable.ku(2103621540)]);
            this.fourthLevelTree.Nodes.Add(this.CreateLookupNode(key, text));
            this.labelItems.Add(new PropertyItem(text, key));
        }
        this.conceptTree.Nodes.Clear();
        foreach (DataRow row in this.unitTable.Rows)
        {
            string key = ValueConverter.ToText(row[StringTable.ku(2103603537)]);
            string text = ValueConverter.ToText(row[StringTable.ku(2103603581)]);
            this.conceptTree.Nodes.Add(this.CreateLookupNode(key, text));
            this.precisionItems.Add(new PropertyItem(text, key));
        }
        this.scaleTree.Nodes.Clear();
        foreach (DataRow row in this.scaleTable.Rows)
        {
            string key = ValueConverter.ToText(row["Magnitude"]);
            string text = ValueConverter.ToText(row["RoundName"]);
            this.scaleTree.Nodes.Add(this.CreateLookupNode(key, text));
            this.referenceItems.Add(new PropertyItem(text, key));
        }
        this.ScaleList.DisplayMember = "RoundName";
        this.ScaleList.ValueMember = "Magnitude";
        this.ScaleList.DataSource = this.scaleTable.Copy();
        if (this.ScaleList.Items.Count > 0)
        {
            this.ScaleList.SelectedIndex = 0;
        }
    }

    private RadTreeNode CreateLookupNode(string key, string text)
    {
        RadTreeNode node = new RadTreeNode(text);
        node.Name = key;
        node.Value = key;
        node.Image = this.ButtonImages.Images[0];
        return node;
    }

    private string CurrentDimension()
    {
        string dimension = ValueConverter.ToText(this.activeFilter.Value);
        RadTreeNode node = this.treeView.SelectedNode;
        if (dimension == string.Empty && node != null)
        {
            dimension = this.GetNodeDimension(node.Parent == null ? node.Name : node.RootNode.Name);
        }
        return dimension;
    }

    // The grid shows the rows of one table (the root node of the selected concept) as a tree: a copy of those rows
    // related to themselves by their parent id.
    private void InitializeWorkingSet()
    {
        string dimension = this.CurrentDimension();
        this.workingSet.Relations.Clear();
        this.workingSet.Tables.Clear();
        this.ChildTable = this.ItemTable.Clone();
        this.ChildTable.TableName = StringTable.Get(2103618230);
        this.ChildTable.BeginLoadData();
        foreach (DataRow row in this.ItemTable.Rows)
        {
            if (row.RowState != DataRowState.Deleted && ValueConverter.ToText(row[StringTable.Get(2103602752)]) == dimension)
            {
                this.ChildTable.ImportRow(row);
            }
        }
        this.ChildTable.EndLoadData();
        this.workingSet.Tables.Add(this.ChildTable);
        this.workingSet.Relations.Add(new DataRelation(StringTable.Get(2103601437), this.ChildTable.Columns[StringTable.Get(2103602831)], this.ChildTable.Columns[StringTable.Get(2103602768)], false));
        this.RightViewByKeyA = new DataView(this.ChildTable);
        this.RightViewByKeyA.Sort = "LinkId";
        this.RightViewByKeyB = new DataView(this.ChildTable);
        this.RightViewByKeyB.Sort = StringTable.ku(2103631611);
        this.RightViewByKeyC = new DataView(this.ChildTable);
        this.RightViewByKeyC.Sort = StringTable.ku(2103601290);
    }

    public void ReloadGrid()
    {
        this.InitializeWorkingSet();
        this.DataGrid.DataSource = null;
        this.DataGrid.DataSource = this.workingSet;
        this.DataGrid.DataMember = StringTable.Get(2103618230);
        if (this.DataGrid.MasterTemplate.DataView.Count > 0)
        {
            GridViewRowInfo first = this.DataGrid.MasterTemplate.DataView[0];
            first.IsExpanded = true;
            for (int i = 0; i < first.ChildRows.Count; i++)
            {
                first.ChildRows[i].IsExpanded = true;
            }
        }
    }

    private void RefreshGrid()
    {
        EndPendingEdits(this.ItemTable);
        EndPendingEdits(this.HierarchyTable);
        this.ReloadGrid();
        this.IsEditing = true;
    }

    private static void EndPendingEdits(DataTable table)
    {
        foreach (DataRow row in table.Rows)
        {
            if (row.HasVersion(DataRowVersion.Proposed))
            {
                row.EndEdit();
            }
        }
    }

    // A node for a link key: a copy of the selected concept node (with its children), placed after it.
    private RadTreeNode AddLinkNode(string linkKey, RadTreeNode parentNode)
    {
        return this.InsertLinkNode(linkKey, parentNode, true);
    }

    // A new period column of a schedule: a copy of the selected node appended to its parent, with its fact rows.
    public void AddPeriodNode(string path)
    {
        RadTreeNode template = this.SelectedNode;
        if (template == null || this.labelNodes.ContainsKey(path))
        {
            return;
        }
        RadTreeNode node = this.InsertLinkNode(path, template.Parent, false);
        this.labelNodes[path] = node;
        int parentId = -1;
        if (node.Parent != null)
        {
            DataRow parentRow = this.FindFirstRow(this.ItemTable, "[" + StringTable.ku(2103599849) + "]='" + SqlEscaper.Escape(this.BuildNodePath(node.Parent)) + "'");
            if (parentRow != null)
            {
                parentId = ValueConverter.ToInt(parentRow[StringTable.ku(2103602831)]);
            }
        }
        RadTreeNode root = node;
        while (root.Parent != null)
        {
            root = root.Parent;
        }
        this.AddNodeRecursive(node, parentId, this.GetNodeDimension(root.Name), this.ItemTable, false);
        this.IsEditing = true;
    }

    private RadTreeNode InsertLinkNode(string linkKey, RadTreeNode parentNode, bool afterTemplate)
    {
        RadTreeNode template = this.SelectedNode;
        RadTreeNode node = CopyNode(template, ValueConverter.ToText(template.Tag), linkKey);
        if (parentNode != null && template.Parent != parentNode)
        {
            parentNode.Nodes.Add(node);
            return node;
        }
        RadTreeNodeCollection siblings = template.Parent != null ? template.Parent.Nodes : this.treeView.Nodes;
        if (afterTemplate)
        {
            siblings.Insert(template.Index + 1, node);
        }
        else
        {
            siblings.Add(node);
        }
        return node;
    }

    private static RadTreeNode CopyNode(RadTreeNode source, string oldTag, string newTag)
    {
        RadTreeNode copy = new RadTreeNode(source.Text);
        copy.Name = source.Name;
        copy.ImageIndex = source.ImageIndex;
        copy.ForeColor = source.ForeColor;
        copy.ToolTipText = source.ToolTipText;
        string tag = ValueConverter.ToText(source.Tag);
        copy.Tag = oldTag != string.Empty && tag.StartsWith(oldTag) ? newTag + tag.Substring(oldTag.Length) : newTag;
        for (int i = 0; i < source.Nodes.Count; i++)
        {
            copy.Nodes.Add(CopyNode(source.Nodes[i], oldTag, newTag));
        }
        return copy;
    }

    private static void AddBlankImages(ImageList list, int count)
    {
        list.ImageSize = new Size(16, 16);
        list.ColorDepth = ColorDepth.Depth32Bit;
        for (int i = 0; i < count; i++)
        {
            list.Images.Add(new Bitmap(16, 16));
        }
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.toolbarPanel = new RadPanel();
        this.openWorkbookButton = new RadButton();
        this.saveWorkbookButton = new RadButton();
        this.saveButton = new RadButton();
        this.saveSplitButton = new RadSplitButton();
        this.exportCsvMenuItem = new RadMenuItem();
        this.exportXlsMenuItem = new RadMenuItem();
        this.exportSplitButton = new RadSplitButton();
        this.deleteMenuItem = new RadMenuItem();
        this.editMenuItem = new RadMenuItem();
        this.saveAsMenuItem = new RadMenuItem();
        this.saveAsXmlMenuItem = new RadMenuItem();
        this.filterToggleButton = new RadToggleButton();
        this.fullPathToggle = new RadToggleButton();
        this.backButton = new RadButton();
        this.forwardButton = new RadButton();
        this.toolsButton = new RadButton();
        this.companyTextBox = new RadTextBox();
        this.previousButton = new RadButton();
        this.zoomTrackBar = new RadTrackBar();
        this.closeButton = new RadButton();
        this.leftSplitPanel = new SplitPanel();
        this.treePanel = new RadPanel();
        this.filterPanel = new RadPanel();
        this.filePathTextBox = new RadTextBox();
        this.browseButton = new RadButton();
        this.searchOptionsButton = new RadButton();
        this.matchDropDown = new RadDropDownList();
        this.checkPanel = new RadPanel();
        this.showTotalsCheckBox = new RadCheckBox();
        this.exactCheck = new RadCheckBox();
        this.sameLevelCheck = new RadCheckBox();
        this.includeChildrenCheck = new RadCheckBox();
        this.treeView = new RadTreeView();
        this.bottomSplitPanel = new SplitPanel();
        this.pageView = new RadPageView();
        this.dataPage = new RadPageViewPage();
        this.elementPropertyGrid = new PropertyGrid();
        this.formulaTextBox = new RadTextBox();
        this.detailsPage = new RadPageViewPage();
        this.detailsGrid = new PropertyGrid();
        this.showDetailsButton = new RadButton();
        this.reviewPage = new RadPageViewPage();
        this.contextGrid = new RadGridView();
        this.rightSplitPanel = new SplitPanel();
        this.ScaleList = new RadDropDownList();
        this.entityTree = new RadTreeView();
        this.fourthLevelTree = new RadTreeView();
        this.conceptTree = new RadTreeView();
        this.scaleTree = new RadTreeView();
        this.firstSplitPanel = new SplitPanel();
        this.dock = new RadDock();
        this.documentContainer = new DocumentContainer();
        this.documentTabStrip = new DocumentTabStrip();
        this.reportWindow = new DocumentWindow();
        this.spreadSheet = new FarPoint.Win.Spread.FpSpread();
        this.sheetView = new FarPoint.Win.Spread.SheetView();
        this.dockWindow = new ToolWindow();
        this.checkFlowPanel = new FlowLayoutPanel();
        this.secondSplitPanel = new SplitPanel();
        this.gridPanel = new RadPanel();
        this.DataGrid = new RadGridView();
        this.rightPanel = new RadPanel();
        this.autoValidateCheckBox = new RadCheckBox();
        this.autoApplyCheckBox = new RadCheckBox();
        this.decimalsButton = new RadButton();
        this.copyPeriodButton = new RadButton();
        this.statementsButton = new RadButton();
        this.printButton = new RadButton();
        this.summaryButton = new RadButton();
        this.helpButton = new RadButton();
        this.aboutButton = new RadButton();
        this.websiteLink = new LinkLabel();
        this.dragLabel = new RadLabel();
        this.fileOpenDialog = new OpenFileDialog();
        this.dragTimer = new Timer(this.components);
        this.delayTimer = new Timer(this.components);
        this.IconList = new ImageList(this.components);
        this.ButtonImages = new ImageList(this.components);
        this.contextMenuStrip = new ContextMenuStrip(this.components);
        this.insertMenuItem = new ToolStripMenuItem();
        this.contextMenuItem = new ToolStripMenuItem();
        this.removeMenuItem = new ToolStripMenuItem();
        this.periodMenu = new ContextMenuStrip(this.components);
        this.cellMenu = new ContextMenuStrip(this.components);
        this.sheetPasteItem = new ToolStripMenuItem();
        this.sheetCopyItem = new ToolStripMenuItem();
        this.sheetClearItem = new ToolStripMenuItem();
        this.gridContextMenu = new RadContextMenu(this.components);
        this.labelCopyMenuItem = new RadMenuItem();
        this.hideItem = new RadMenuItem();
        this.copyMenuItem = new RadMenuItem();
        this.clearMenuItem = new RadMenuItem();
        this.hideMenuItem = new RadMenuItem();
        this.contextMenu = new RadContextMenu(this.components);
        this.unitComboItem = new RadMenuComboItem();
        this.decimalComboItem = new RadMenuComboItem();
        this.firstSeparator = new RadMenuSeparatorItem();
        this.clearItem = new RadMenuItem();
        this.secondSeparator = new RadMenuSeparatorItem();
        this.applyItem = new RadMenuItem();
        this.ignoreMenuItem = new RadMenuItem();
        this.clearSelectionMenuItem = new RadMenuItem();
        this.aboutMenuItem = new RadMenuItem();
        this.errorMenuItem = new RadMenuItem();
        this.multiplyItem = new RadMenuItem();
        this.divideItem = new RadMenuItem();
        this.percentItem = new RadMenuItem();
        this.factMenuItem = new RadMenuItem();
        this.dimensionMenuItem = new RadMenuItem();
        this.columnContextMenu = new RadContextMenu(this.components);
        RadLabel periodsLabel = new RadLabel();
        RadLabel unitsLabel = new RadLabel();
        RadLabel decimalsLabel = new RadLabel();
        RadLabel scaleLabel = new RadLabel();
        Splitter leftSplitter = new Splitter();
        Splitter rightSplitter = new Splitter();
        Splitter treeSplitter = new Splitter();
        Splitter gridSplitter = new Splitter();
        ((System.ComponentModel.ISupportInitialize)this.DataGrid).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.DataGrid.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.contextGrid).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.contextGrid.MasterTemplate).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this.treeView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        AddBlankImages(this.IconList, 13);
        AddBlankImages(this.ButtonImages, 10);
        // 
        // toolbarPanel
        // 
        this.toolbarPanel.Dock = DockStyle.Top;
        this.toolbarPanel.Name = "toolbarPanel";
        this.toolbarPanel.Size = new Size(1200, 34);
        this.toolbarPanel.Controls.Add(this.openWorkbookButton);
        this.toolbarPanel.Controls.Add(this.saveWorkbookButton);
        this.toolbarPanel.Controls.Add(this.saveButton);
        this.toolbarPanel.Controls.Add(this.saveSplitButton);
        this.toolbarPanel.Controls.Add(this.exportSplitButton);
        this.toolbarPanel.Controls.Add(this.filterToggleButton);
        this.toolbarPanel.Controls.Add(this.fullPathToggle);
        this.toolbarPanel.Controls.Add(this.backButton);
        this.toolbarPanel.Controls.Add(this.forwardButton);
        this.toolbarPanel.Controls.Add(this.toolsButton);
        this.toolbarPanel.Controls.Add(this.companyTextBox);
        this.toolbarPanel.Controls.Add(this.zoomTrackBar);
        this.toolbarPanel.Controls.Add(this.previousButton);
        this.toolbarPanel.Controls.Add(this.closeButton);
        this.openWorkbookButton.Location = new Point(4, 4);
        this.openWorkbookButton.Name = "openWorkbookButton";
        this.openWorkbookButton.Size = new Size(100, 26);
        this.openWorkbookButton.Text = "Open Workbook";
        this.openWorkbookButton.Click += this.OpenWorkbook;
        this.saveWorkbookButton.Location = new Point(108, 4);
        this.saveWorkbookButton.Name = "saveWorkbookButton";
        this.saveWorkbookButton.Size = new Size(100, 26);
        this.saveWorkbookButton.Text = "Save Workbook";
        this.saveWorkbookButton.Click += delegate (object sender, EventArgs e)
        {
            this.FlushPendingChanges();
            if (this.exportPath != string.Empty && this.TryRecalculate(true))
            {
                this.ExportWorkbook();
            }
        };
        this.saveButton.Location = new Point(212, 4);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new Size(60, 26);
        this.saveButton.Text = "Save";
        this.saveButton.Click += this.LaunchBackgroundUpdater;
        this.exportCsvMenuItem.Name = "exportCsvMenuItem";
        this.exportCsvMenuItem.Text = "Validate Balance Sheet";
        this.exportCsvMenuItem.Tag = StringTable.ku(2103625903);
        this.exportCsvMenuItem.Click += this.OnRefreshClick;
        this.exportXlsMenuItem.Name = "exportXlsMenuItem";
        this.exportXlsMenuItem.Text = "Validate Profit and Loss";
        this.exportXlsMenuItem.Tag = StringTable.ku(2103625980);
        this.exportXlsMenuItem.Click += this.OnRefreshAllClick;
        this.saveSplitButton.Items.AddRange(new RadItem[] { this.exportCsvMenuItem, this.exportXlsMenuItem });
        this.saveSplitButton.Location = new Point(276, 4);
        this.saveSplitButton.Name = "saveSplitButton";
        this.saveSplitButton.Size = new Size(90, 26);
        this.saveSplitButton.Text = "Validate";
        this.deleteMenuItem.Name = "deleteMenuItem";
        this.deleteMenuItem.Text = "Preview Balance Sheet";
        this.deleteMenuItem.Tag = StringTable.ku(2103625903);
        this.deleteMenuItem.Click += this.OnOpenCopyClick;
        this.editMenuItem.Name = "editMenuItem";
        this.editMenuItem.Text = "Preview Profit and Loss";
        this.editMenuItem.Tag = StringTable.ku(2103625980);
        this.editMenuItem.Click += this.OnOpenAltCopyClick;
        this.saveAsMenuItem.Name = "saveAsMenuItem";
        this.saveAsMenuItem.Text = "Export Balance Sheet";
        this.saveAsMenuItem.Tag = StringTable.ku(2103625903);
        this.saveAsMenuItem.Click += this.OnExportClick;
        this.saveAsXmlMenuItem.Name = "saveAsXmlMenuItem";
        this.saveAsXmlMenuItem.Text = "Export Profit and Loss";
        this.saveAsXmlMenuItem.Tag = StringTable.ku(2103625980);
        this.saveAsXmlMenuItem.Click += this.OnExportAltClick;
        this.exportSplitButton.Items.AddRange(new RadItem[] { this.deleteMenuItem, this.editMenuItem, this.saveAsMenuItem, this.saveAsXmlMenuItem });
        this.exportSplitButton.DefaultItem = this.saveAsMenuItem;
        this.exportSplitButton.ImageList = this.ButtonImages;
        this.exportSplitButton.Location = new Point(370, 4);
        this.exportSplitButton.Name = "exportSplitButton";
        this.exportSplitButton.Size = new Size(150, 26);
        this.exportSplitButton.Text = "Export Balance Sheet";
        this.filterToggleButton.Location = new Point(524, 4);
        this.filterToggleButton.Name = "filterToggleButton";
        this.filterToggleButton.Size = new Size(90, 26);
        this.filterToggleButton.Text = "Map Columns";
        this.filterToggleButton.ToggleStateChanging += this.OnSourceToggleChanging;
        this.filterToggleButton.ToggleStateChanged += this.OnSourceToggleChanged;
        this.filterToggleButton.Click += this.OnDeactivateTargetTree;
        this.filterToggleButton.ScreenTipNeeded += this.OnScreenTipNeeded2;
        this.fullPathToggle.Location = new Point(618, 4);
        this.fullPathToggle.Name = "fullPathToggle";
        this.fullPathToggle.Size = new Size(90, 26);
        this.fullPathToggle.Text = "Map Cells";
        this.fullPathToggle.ToggleStateChanging += this.OnTargetToggleChanging;
        this.fullPathToggle.ToggleStateChanged += this.OnTargetToggleChanged;
        this.fullPathToggle.Click += this.OnActivateTargetTree;
        this.fullPathToggle.ScreenTipNeeded += this.OnScreenTipNeeded;
        this.backButton.Enabled = false;
        this.backButton.Location = new Point(712, 4);
        this.backButton.Name = "backButton";
        this.backButton.Size = new Size(40, 26);
        this.backButton.Tag = StringTable.Get(2103627420);
        this.backButton.Text = "<";
        this.backButton.Click += this.OnNavigationClick;
        this.forwardButton.Enabled = false;
        this.forwardButton.Location = new Point(756, 4);
        this.forwardButton.Name = "forwardButton";
        this.forwardButton.Size = new Size(40, 26);
        this.forwardButton.Tag = "forward";
        this.forwardButton.Text = ">";
        this.forwardButton.Click += this.OnNavigationClick;
        this.toolsButton.Location = new Point(800, 4);
        this.toolsButton.Name = "toolsButton";
        this.toolsButton.Size = new Size(60, 26);
        this.toolsButton.Text = "Tools";
        this.toolsButton.Click += this.RevealPanel;
        this.companyTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.companyTextBox.Location = new Point(864, 7);
        this.companyTextBox.Name = "companyTextBox";
        this.companyTextBox.ReadOnly = true;
        this.companyTextBox.Size = new Size(160, 20);
        this.zoomTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.zoomTrackBar.Location = new Point(970, 4);
        this.zoomTrackBar.Maximum = 13;
        this.zoomTrackBar.Minimum = 0;
        this.zoomTrackBar.Name = "zoomTrackBar";
        this.zoomTrackBar.Size = new Size(150, 26);
        this.zoomTrackBar.Value = 7;
        this.zoomTrackBar.Visible = false;
        this.zoomTrackBar.ValueChanged += this.OnZoomChanged;
        this.zoomTrackBar.Leave += this.HideZoomBar;
        this.previousButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.previousButton.Location = new Point(1070, 4);
        this.previousButton.Name = "previousButton";
        this.previousButton.Size = new Size(60, 26);
        this.previousButton.Text = "Zoom";
        this.previousButton.Click += this.OnZoomButtonClick;
        this.closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.closeButton.Location = new Point(1134, 4);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(60, 26);
        this.closeButton.Text = "Close";
        this.closeButton.Click += this.HandleExitRequest;
        // 
        // leftSplitPanel: the search, the concept tree and the property pages
        // 
        this.leftSplitPanel.Dock = DockStyle.Left;
        this.leftSplitPanel.Name = "leftSplitPanel";
        this.leftSplitPanel.Size = new Size(320, 700);
        this.leftSplitPanel.Controls.Add(this.treePanel);
        this.leftSplitPanel.Controls.Add(treeSplitter);
        this.leftSplitPanel.Controls.Add(this.bottomSplitPanel);
        // The search row sits above the docked match list, which a search without matches disables.
        this.treePanel.Dock = DockStyle.Fill;
        this.treePanel.Name = "treePanel";
        this.treePanel.Padding = new Padding(0, 28, 0, 0);
        this.treePanel.Size = new Size(320, 456);
        this.treePanel.Controls.Add(this.treeView);
        this.treePanel.Controls.Add(this.filterPanel);
        this.treePanel.Controls.Add(this.checkPanel);
        this.treePanel.Controls.Add(this.filePathTextBox);
        this.treePanel.Controls.Add(this.browseButton);
        this.treePanel.Controls.Add(this.searchOptionsButton);
        this.filterPanel.Dock = DockStyle.Top;
        this.filterPanel.Name = "filterPanel";
        this.filterPanel.Size = new Size(320, 28);
        this.filterPanel.Controls.Add(this.matchDropDown);
        this.filePathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.filePathTextBox.Location = new Point(4, 4);
        this.filePathTextBox.Name = "filePathTextBox";
        this.filePathTextBox.Size = new Size(200, 20);
        this.filePathTextBox.TextChanging += this.HandleSearchTextChanging;
        this.filePathTextBox.KeyDown += this.HandleSearchKeyDown;
        this.browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.browseButton.Location = new Point(208, 3);
        this.browseButton.Name = "browseButton";
        this.browseButton.Size = new Size(70, 22);
        this.browseButton.Text = StringTable.Get(2103624628);
        this.browseButton.Click += this.RunSearch;
        this.searchOptionsButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.searchOptionsButton.Location = new Point(282, 3);
        this.searchOptionsButton.Name = "searchOptionsButton";
        this.searchOptionsButton.Size = new Size(34, 22);
        this.searchOptionsButton.Text = "...";
        this.searchOptionsButton.Click += this.ToggleSearchPanel;
        this.matchDropDown.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.matchDropDown.DropDownStyle = RadDropDownStyle.DropDownList;
        this.matchDropDown.Location = new Point(4, 4);
        this.matchDropDown.Name = "matchDropDown";
        this.matchDropDown.Size = new Size(312, 20);
        this.matchDropDown.SelectedIndexChanged += this.HandleMatchChanged;
        this.matchDropDown.ToolTipTextNeeded += this.HandleListTooltip;
        this.checkPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.checkPanel.Location = new Point(150, 28);
        this.checkPanel.Name = "checkPanel";
        this.checkPanel.Size = new Size(166, 96);
        this.checkPanel.Visible = false;
        this.checkPanel.Controls.Add(this.exactCheck);
        this.checkPanel.Controls.Add(this.includeChildrenCheck);
        this.checkPanel.Controls.Add(this.sameLevelCheck);
        this.checkPanel.Controls.Add(this.showTotalsCheckBox);
        this.checkPanel.Leave += this.HideLeftPanel;
        this.exactCheck.Location = new Point(6, 4);
        this.exactCheck.Name = "exactCheck";
        this.exactCheck.Size = new Size(150, 20);
        this.exactCheck.Text = "Exact match";
        this.exactCheck.ToggleStateChanged += this.HandleSearchStateChanged;
        this.includeChildrenCheck.Location = new Point(6, 26);
        this.includeChildrenCheck.Name = "includeChildrenCheck";
        this.includeChildrenCheck.Size = new Size(150, 20);
        this.includeChildrenCheck.Text = "Search descriptions";
        this.includeChildrenCheck.ToggleStateChanged += this.HandleSearchStateChanged;
        this.sameLevelCheck.Location = new Point(6, 48);
        this.sameLevelCheck.Name = "sameLevelCheck";
        this.sameLevelCheck.Size = new Size(150, 20);
        this.sameLevelCheck.Text = "Current table only";
        this.sameLevelCheck.ToggleStateChanged += this.HandleSearchStateChanged;
        this.showTotalsCheckBox.Location = new Point(6, 70);
        this.showTotalsCheckBox.Name = "showTotalsCheckBox";
        this.showTotalsCheckBox.Size = new Size(150, 20);
        this.showTotalsCheckBox.Text = "Totals";
        this.showTotalsCheckBox.ToggleStateChanged += this.HandleSearchStateChanged;
        this.treeView.AllowDrop = true;
        this.treeView.Dock = DockStyle.Fill;
        this.treeView.ImageList = this.IconList;
        this.treeView.Name = "treeView";
        this.treeView.RadContextMenu = this.gridContextMenu;
        this.treeView.SelectedNodeChanged += this.OnTreeSelectionChanged;
        this.treeView.NodeFormatting += this.OnTreeNodeFormatting;
        this.treeView.ContextMenuOpening += this.OnTreeContextMenuOpening;
        this.treeView.NodeMouseDown += this.OnTreeMouseDown;
        this.treeView.DragOver += this.OnTreeDragOver;
        treeSplitter.Dock = DockStyle.Bottom;
        this.bottomSplitPanel.Dock = DockStyle.Bottom;
        this.bottomSplitPanel.Name = "bottomSplitPanel";
        this.bottomSplitPanel.Size = new Size(320, 240);
        this.bottomSplitPanel.Controls.Add(this.pageView);
        this.pageView.Dock = DockStyle.Fill;
        this.pageView.Name = "pageView";
        this.pageView.Controls.Add(this.dataPage);
        this.pageView.Controls.Add(this.detailsPage);
        this.pageView.Controls.Add(this.reviewPage);
        this.dataPage.Name = "dataPage";
        this.dataPage.Text = "Element";
        this.dataPage.Controls.Add(this.elementPropertyGrid);
        this.dataPage.Controls.Add(this.formulaTextBox);
        this.elementPropertyGrid.Dock = DockStyle.Fill;
        this.elementPropertyGrid.HelpVisible = false;
        this.elementPropertyGrid.Name = "elementPropertyGrid";
        this.elementPropertyGrid.ToolbarVisible = false;
        this.formulaTextBox.Dock = DockStyle.Bottom;
        this.formulaTextBox.Multiline = true;
        this.formulaTextBox.Name = "formulaTextBox";
        this.formulaTextBox.ReadOnly = true;
        this.formulaTextBox.ScrollBars = ScrollBars.Vertical;
        this.formulaTextBox.Size = new Size(320, 60);
        this.detailsPage.Name = "detailsPage";
        this.detailsPage.Text = "Cell";
        this.detailsPage.Controls.Add(this.detailsGrid);
        this.detailsPage.Controls.Add(this.showDetailsButton);
        this.detailsGrid.Dock = DockStyle.Fill;
        this.detailsGrid.HelpVisible = false;
        this.detailsGrid.Name = "detailsGrid";
        this.detailsGrid.ToolbarVisible = false;
        this.detailsGrid.SelectedGridItemChanged += this.OnGridSelectionChanged;
        this.detailsGrid.PropertyValueChanged += this.OnPropertyValueChanged;
        this.showDetailsButton.Dock = DockStyle.Bottom;
        this.showDetailsButton.Name = "showDetailsButton";
        this.showDetailsButton.Size = new Size(320, 24);
        this.showDetailsButton.Text = "Text Block";
        this.showDetailsButton.Click += this.OnShowDetailsClick;
        this.reviewPage.Name = "reviewPage";
        this.reviewPage.Text = "Notes";
        this.reviewPage.Controls.Add(this.contextGrid);
        this.contextGrid.AllowDrop = true;
        this.contextGrid.Dock = DockStyle.Fill;
        this.contextGrid.Name = "contextGrid";
        this.contextGrid.ShowGroupPanel = false;
        this.contextGrid.UserAddedRow += this.HandleRowAdded;
        this.contextGrid.CellFormatting += this.CellFormattingIgnored;
        this.contextGrid.DragEnter += this.OnGridDragRefuse;
        this.contextGrid.Click += this.HandleNoOp;
        leftSplitter.Dock = DockStyle.Left;
        // 
        // rightSplitPanel: periods, units, decimals and scales the cells are tagged with
        // 
        this.rightSplitPanel.Dock = DockStyle.Right;
        this.rightSplitPanel.Name = "rightSplitPanel";
        this.rightSplitPanel.Size = new Size(200, 700);
        this.rightSplitPanel.Controls.Add(this.scaleTree);
        this.rightSplitPanel.Controls.Add(this.ScaleList);
        this.rightSplitPanel.Controls.Add(scaleLabel);
        this.rightSplitPanel.Controls.Add(this.conceptTree);
        this.rightSplitPanel.Controls.Add(decimalsLabel);
        this.rightSplitPanel.Controls.Add(this.fourthLevelTree);
        this.rightSplitPanel.Controls.Add(unitsLabel);
        this.rightSplitPanel.Controls.Add(this.entityTree);
        this.rightSplitPanel.Controls.Add(periodsLabel);
        periodsLabel.Dock = DockStyle.Top;
        periodsLabel.Text = "Periods";
        unitsLabel.Dock = DockStyle.Top;
        unitsLabel.Text = "Units";
        decimalsLabel.Dock = DockStyle.Top;
        decimalsLabel.Text = "Decimals";
        scaleLabel.Dock = DockStyle.Top;
        scaleLabel.Text = "Scale";
        this.entityTree.Dock = DockStyle.Top;
        this.entityTree.Enabled = false;
        this.entityTree.Name = "entityTree";
        this.entityTree.Size = new Size(200, 150);
        this.fourthLevelTree.Dock = DockStyle.Top;
        this.fourthLevelTree.Name = "fourthLevelTree";
        this.fourthLevelTree.Size = new Size(200, 150);
        this.conceptTree.Dock = DockStyle.Top;
        this.conceptTree.Name = "conceptTree";
        this.conceptTree.Size = new Size(200, 120);
        this.ScaleList.Dock = DockStyle.Top;
        this.ScaleList.DropDownStyle = RadDropDownStyle.DropDownList;
        this.ScaleList.Name = "ScaleList";
        this.ScaleList.Size = new Size(200, 20);
        this.scaleTree.Dock = DockStyle.Fill;
        this.scaleTree.Name = "scaleTree";
        RadTreeView[] lookupTrees = new RadTreeView[] { this.entityTree, this.fourthLevelTree, this.conceptTree, this.scaleTree };
        for (int i = 0; i < lookupTrees.Length; i++)
        {
            lookupTrees[i].AllowDrop = true;
            lookupTrees[i].NodeMouseUp += this.OnTreeMouseUp;
            lookupTrees[i].DragEnter += this.OnTreeDragRefuse;
            this.SubscribeNodeSelection(false, lookupTrees[i]);
        }
        rightSplitter.Dock = DockStyle.Right;
        // 
        // firstSplitPanel: the workbook in the middle, the validation results under it
        // 
        this.firstSplitPanel.Dock = DockStyle.Fill;
        this.firstSplitPanel.Name = "firstSplitPanel";
        this.firstSplitPanel.Controls.Add(this.dock);
        this.firstSplitPanel.Controls.Add(this.dockWindow);
        this.dock.Dock = DockStyle.Fill;
        this.dock.Name = "dock";
        this.dock.Controls.Add(this.documentContainer);
        this.dock.DockWindowClosed += this.OnDockWindowClosed;
        this.dock.SelectedTabChanged += this.OnSelectedTabChanged;
        this.dock.ContextMenuDisplaying += this.OnContextMenuDisplaying;
        this.documentContainer.Dock = DockStyle.Fill;
        this.documentContainer.Name = "documentContainer";
        this.documentContainer.Controls.Add(this.documentTabStrip);
        this.documentTabStrip.Dock = DockStyle.Fill;
        this.documentTabStrip.Name = "documentTabStrip";
        this.documentTabStrip.Controls.Add(this.reportWindow);
        this.reportWindow.Dock = DockStyle.Fill;
        this.reportWindow.Name = StringTable.Get(2103627230);
        this.reportWindow.Text = "Workbook";
        this.reportWindow.Controls.Add(this.spreadSheet);
        this.spreadSheet.AllowDrop = true;
        this.spreadSheet.ContextMenuStrip = this.contextMenuStrip;
        this.spreadSheet.Dock = DockStyle.Fill;
        this.spreadSheet.Name = "spreadSheet";
        this.spreadSheet.Sheets.Add(this.sheetView);
        this.spreadSheet.CellClick += this.OnSpreadCellClick;
        this.spreadSheet.EnterCell += this.OnSpreadEnterCell;
        this.spreadSheet.DragOver += this.OnSpreadDragOver;
        this.spreadSheet.DragDrop += this.OnSpreadDragDrop;
        this.spreadSheet.Enter += this.OnPlaceholderEvent;
        this.spreadSheet.Leave += this.OnSecondPlaceholderEvent;
        this.dockWindow.Dock = DockStyle.Bottom;
        this.dockWindow.Name = "dockWindow";
        this.dockWindow.Size = new Size(600, 180);
        this.dockWindow.Text = "Validation";
        this.dockWindow.Controls.Add(this.checkFlowPanel);
        this.dockWindow.Visible = false;
        this.checkFlowPanel.Dock = DockStyle.Fill;
        this.checkFlowPanel.Name = "checkFlowPanel";
        this.checkFlowPanel.Resize += this.OnContentPanelResize;
        gridSplitter.Dock = DockStyle.Bottom;
        // 
        // secondSplitPanel: the fact grid
        // 
        this.secondSplitPanel.Dock = DockStyle.Bottom;
        this.secondSplitPanel.Name = "secondSplitPanel";
        this.secondSplitPanel.Size = new Size(600, 280);
        this.secondSplitPanel.Controls.Add(this.gridPanel);
        this.gridPanel.Dock = DockStyle.Fill;
        this.gridPanel.Name = "gridPanel";
        this.gridPanel.Controls.Add(this.DataGrid);
        this.DataGrid.AllowDrop = true;
        this.DataGrid.Dock = DockStyle.Fill;
        this.DataGrid.Name = "DataGrid";
        this.DataGrid.ShowGroupPanel = false;
        this.DataGrid.CellClick += this.HandleCellClick;
        this.DataGrid.ToolTipTextNeeded += this.HandleGridTooltip;
        this.DataGrid.RowFormatting += this.GridRowFormatting;
        this.DataGrid.CellFormatting += this.FormatCellElement;
        this.DataGrid.ContextMenuOpening += this.HandleContextMenuOpening;
        this.DataGrid.CellBeginEdit += this.HandleCellValueChanging;
        this.DataGrid.CellValueChanged += this.HandleCellValueChanged;
        this.DataGrid.EditorRequired += this.HandleEditorRequired;
        this.DataGrid.DragOver += this.OnGridDragOver;
        this.DataGrid.TableElement.LayoutUpdated += this.RestoreScrollPosition;
        // 
        // rightPanel: the less used commands, shown by the tools button
        // 
        this.rightPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.rightPanel.Location = new Point(990, 34);
        this.rightPanel.Name = "rightPanel";
        this.rightPanel.Size = new Size(200, 290);
        this.rightPanel.Visible = false;
        this.rightPanel.Controls.Add(this.autoValidateCheckBox);
        this.rightPanel.Controls.Add(this.autoApplyCheckBox);
        this.rightPanel.Controls.Add(this.decimalsButton);
        this.rightPanel.Controls.Add(this.copyPeriodButton);
        this.rightPanel.Controls.Add(this.statementsButton);
        this.rightPanel.Controls.Add(this.printButton);
        this.rightPanel.Controls.Add(this.summaryButton);
        this.rightPanel.Controls.Add(this.helpButton);
        this.rightPanel.Controls.Add(this.aboutButton);
        this.rightPanel.Controls.Add(this.websiteLink);
        this.rightPanel.Leave += this.HideRightPanel;
        this.autoValidateCheckBox.Location = new Point(8, 6);
        this.autoValidateCheckBox.Name = "autoValidateCheckBox";
        this.autoValidateCheckBox.Size = new Size(186, 20);
        this.autoValidateCheckBox.Text = "Validate while generating";
        this.autoApplyCheckBox.Location = new Point(8, 28);
        this.autoApplyCheckBox.Name = "autoApplyCheckBox";
        this.autoApplyCheckBox.Size = new Size(186, 20);
        this.autoApplyCheckBox.Text = "Recalculate totals on save";
        this.autoApplyCheckBox.ToggleStateChanged += this.OnAutoApplyChanged;
        RadButton[] commandButtons = new RadButton[] { this.decimalsButton, this.copyPeriodButton, this.statementsButton, this.printButton, this.summaryButton, this.helpButton, this.aboutButton };
        string[] commandTexts = new string[] { "Decimals...", "Copy Period...", "Statements", "Export to Excel", "Export Summary", "Options", "System Messages" };
        for (int i = 0; i < commandButtons.Length; i++)
        {
            commandButtons[i].Location = new Point(8, 54 + i * 30);
            commandButtons[i].Size = new Size(186, 26);
            commandButtons[i].Text = commandTexts[i];
        }
        this.decimalsButton.Name = "decimalsButton";
        this.decimalsButton.Click += this.OnSettingsClick;
        this.copyPeriodButton.Name = "copyPeriodButton";
        this.copyPeriodButton.Click += this.OnDialogClick;
        this.statementsButton.Name = "statementsButton";
        this.statementsButton.Click += this.OnOpenPanelClick;
        this.printButton.Name = "printButton";
        this.printButton.Click += this.OnRecalculateClick;
        this.summaryButton.Name = "summaryButton";
        this.summaryButton.Click += this.OnSummaryClick;
        this.helpButton.Name = "helpButton";
        this.helpButton.Click += this.OnOptionsClick;
        this.aboutButton.Name = "aboutButton";
        this.aboutButton.Click += this.OnVersionClick;
        this.websiteLink.Location = new Point(8, 266);
        this.websiteLink.Name = "websiteLink";
        this.websiteLink.Size = new Size(186, 18);
        this.websiteLink.Text = "Details";
        this.websiteLink.LinkClicked += this.OnHelpLinkClicked;
        // 
        // dragLabel: follows the cursor while a concept is dragged
        // 
        this.dragLabel.AutoSize = true;
        this.dragLabel.BackColor = Color.LightYellow;
        this.dragLabel.Name = "dragLabel";
        this.dragLabel.Visible = false;
        // 
        // menus of the workbook and the grid
        // 
        this.insertMenuItem.Name = StringTable.ku(2103626326);
        this.insertMenuItem.Text = "Tag Selected Cells";
        this.contextMenuItem.Name = StringTable.ku(2103626341);
        this.contextMenuItem.Text = "Clear Tags";
        this.removeMenuItem.Name = StringTable.ku(2103626425);
        this.removeMenuItem.Text = "Clear Mapping";
        this.contextMenuStrip.Items.AddRange(new ToolStripItem[] { this.insertMenuItem, this.contextMenuItem, this.removeMenuItem });
        this.contextMenuStrip.Name = "contextMenuStrip";
        this.contextMenuStrip.Opening += this.OnCellMenuOpening;
        this.contextMenuStrip.ItemClicked += this.OnMenuItemClicked;
        this.periodMenu.Name = "periodMenu";
        this.periodMenu.ItemClicked += this.OnCellMenuItemClicked;
        this.sheetPasteItem.Name = "sheetPasteItem";
        this.sheetPasteItem.Tag = StringTable.ku(2103629483);
        this.sheetPasteItem.Text = "Replace Mapping";
        this.sheetCopyItem.Name = "sheetCopyItem";
        this.sheetCopyItem.Tag = StringTable.ku(2103602570);
        this.sheetCopyItem.Text = "Add Mapping";
        this.sheetClearItem.Name = "sheetClearItem";
        this.sheetClearItem.Tag = StringTable.ku(2103587081);
        this.sheetClearItem.Text = "Cancel";
        this.cellMenu.Items.AddRange(new ToolStripItem[] { this.sheetPasteItem, this.sheetCopyItem, this.sheetClearItem });
        this.cellMenu.Name = "cellMenu";
        this.cellMenu.ItemClicked += this.OnPeriodMenuItemClicked;
        this.labelCopyMenuItem.Name = "labelCopyMenuItem";
        this.labelCopyMenuItem.Tag = StringTable.ku(2103602993);
        this.labelCopyMenuItem.Text = "Show Members";
        this.hideItem.Name = "hideItem";
        this.hideItem.Tag = StringTable.ku(2103603040);
        this.hideItem.Text = "Show Calculation";
        this.copyMenuItem.Name = "copyMenuItem";
        this.copyMenuItem.Text = "Copy Label";
        this.clearMenuItem.Name = "clearMenuItem";
        this.clearMenuItem.Text = "Clear Label";
        this.hideMenuItem.Name = "hideMenuItem";
        this.hideMenuItem.Text = "Hide Label";
        this.gridContextMenu.Items.AddRange(new RadItem[] { this.labelCopyMenuItem, this.hideItem, this.copyMenuItem, this.clearMenuItem, this.hideMenuItem });
        this.gridContextMenu.DropDownClosing += this.OnTreeContextMenuClosing;
        this.unitComboItem.Name = "unitComboItem";
        this.unitComboItem.Text = "Unit";
        this.decimalComboItem.Name = "decimalComboItem";
        this.decimalComboItem.Text = "Decimals";
        this.clearItem.Name = "clearItem";
        this.clearItem.Tag = "st";
        this.clearItem.Text = "Clear Value";
        this.applyItem.Name = "applyItem";
        this.applyItem.Tag = "ss";
        this.applyItem.Text = "Text Block...";
        this.ignoreMenuItem.Name = "ignoreMenuItem";
        this.ignoreMenuItem.Tag = "sh";
        this.ignoreMenuItem.Text = "Do Not Report";
        this.clearSelectionMenuItem.Name = "clearSelectionMenuItem";
        this.clearSelectionMenuItem.Tag = "sr";
        this.clearSelectionMenuItem.Text = "Report as Nil";
        this.aboutMenuItem.Name = "aboutMenuItem";
        this.aboutMenuItem.Tag = "ff";
        this.aboutMenuItem.Text = "Details...";
        this.multiplyItem.Name = "multiplyItem";
        this.multiplyItem.Tag = "1000";
        this.multiplyItem.Text = "x 1,000";
        this.divideItem.Name = "divideItem";
        this.divideItem.Tag = "0.001";
        this.divideItem.Text = "/ 1,000";
        this.percentItem.Name = "percentItem";
        this.percentItem.Tag = "0.01";
        this.percentItem.Text = "/ 100";
        this.factMenuItem.Name = "factMenuItem";
        this.factMenuItem.Tag = "1000000";
        this.factMenuItem.Text = "x 1,000,000";
        this.dimensionMenuItem.Name = "dimensionMenuItem";
        this.dimensionMenuItem.Tag = "-1";
        this.dimensionMenuItem.Text = "Change Sign";
        this.errorMenuItem.Items.AddRange(new RadItem[] { this.multiplyItem, this.divideItem, this.percentItem, this.factMenuItem, this.dimensionMenuItem });
        this.errorMenuItem.Name = "errorMenuItem";
        this.errorMenuItem.Text = "Scale";
        this.contextMenu.Items.AddRange(new RadItem[] { this.unitComboItem, this.decimalComboItem, this.firstSeparator, this.clearItem, this.secondSeparator, this.applyItem, this.ignoreMenuItem, this.clearSelectionMenuItem, this.aboutMenuItem, this.errorMenuItem });
        this.fileOpenDialog.Title = "Open Workbook";
        this.dragTimer.Interval = 100;
        this.dragTimer.Tick += this.OnDragTimerTick;
        this.delayTimer.Interval = 150;
        this.delayTimer.Tick += this.BeginNodeDrag;
        // 
        // XbrlEditorForm
        // 
        this.AllowDrop = true;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(1200, 760);
        this.Controls.Add(this.firstSplitPanel);
        this.Controls.Add(gridSplitter);
        this.Controls.Add(this.secondSplitPanel);
        this.Controls.Add(rightSplitter);
        this.Controls.Add(this.rightSplitPanel);
        this.Controls.Add(leftSplitter);
        this.Controls.Add(this.leftSplitPanel);
        this.Controls.Add(this.toolbarPanel);
        this.Controls.Add(this.rightPanel);
        this.Controls.Add(this.dragLabel);
        this.rightPanel.BringToFront();
        this.dragLabel.BringToFront();
        this.checkPanel.BringToFront();
        this.Name = "XbrlEditorForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "XBRL Editor";
        this.WindowState = FormWindowState.Maximized;
        this.Activated += this.OnFormActivated;
        this.Resize += this.OnFormResized;
        this.FormClosing += this.OnFormClosing;
        this.DragOver += this.OnDragOver;
        this.Shown += delegate (object sender, EventArgs e)
        {
            this.ToggleSidePanel();
        };
        ((System.ComponentModel.ISupportInitialize)this.DataGrid.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.DataGrid).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.contextGrid.MasterTemplate).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.contextGrid).EndInit();
        ((System.ComponentModel.ISupportInitialize)this.treeView).EndInit();
        ((System.ComponentModel.ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
