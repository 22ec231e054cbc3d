/*
 * Loads one report's data from a database into the form's DataTables, adds working columns and
 * lookup entries, copies rows in from workbook sheets, colours the mapped cells and adjusts menus
 * for the report's context. LoadReportData runs the queries, creates an in-memory report row with
 * a fresh Guid id when none exists, and sets the application context from the IsRevised flag. It
 * then calls BuildTableSchemas, which needs the period, unit and fact tables already filled.
 * ImportSpreadSheetRows appends sheet rows to exportRows and MainTable and then calls
 * ApplySheetHighlights. ConfigureMenuVisibility reads the context that LoadReportData set, so it
 * must run after it.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;
using System.Runtime.InteropServices;

public sealed partial class XbrlEditorForm : Telerik.WinControls.UI.RadForm
{
  private System.ComponentModel.IContainer components;
  private Telerik.WinControls.UI.Docking.RadDock dock;
  private Telerik.WinControls.UI.Docking.DocumentWindow documentWindow;
  private Telerik.WinControls.UI.Docking.ToolTabStrip toolTabStrip;
  private Telerik.WinControls.UI.Docking.ToolWindow toolWindow;
  private Telerik.WinControls.UI.Docking.DocumentContainer documentContainer;
  private Telerik.WinControls.UI.Docking.DocumentTabStrip documentTabStrip;
  private FarPoint.Win.Spread.FpSpread spreadSheet;
  private FarPoint.Win.Spread.SheetView sheetView;
  private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
  private System.Windows.Forms.ToolStripMenuItem contextMenuItem;
  private Telerik.WinControls.UI.RadContextMenu gridContextMenu;
  private Telerik.WinControls.UI.RadMenuItem copyMenuItem;
  private Telerik.WinControls.UI.RadSplitContainer splitContainer;
  private Telerik.WinControls.UI.SplitPanel leftSplitPanel;
  private Telerik.WinControls.UI.SplitPanel rightSplitPanel;
  private Telerik.WinControls.UI.RadPanel treePanel;
  private Telerik.WinControls.UI.RadPageView pageView;
  private Telerik.WinControls.UI.RadPageViewPage dataPage;
  private Telerik.WinControls.UI.RadPageViewPage detailsPage;
  private Telerik.WinControls.UI.RadPageViewPage propertyPage;
  private System.Windows.Forms.PropertyGrid detailsGrid;
  private Telerik.WinControls.UI.RadTextBox formulaTextBox;
  private System.Windows.Forms.PropertyGrid elementPropertyGrid;
  private Telerik.WinControls.UI.RadTreeView treeView;
  private Telerik.WinControls.UI.SplitPanel bottomSplitPanel;
  private Telerik.WinControls.UI.RadTreeView conceptTree;
  private Telerik.WinControls.UI.RadTreeView fourthLevelTree;
  private Telerik.WinControls.UI.RadTreeView entityTree;
  private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
  private Telerik.WinControls.UI.Docking.DocumentWindow reportWindow;
  private Telerik.WinControls.UI.GridViewTemplate rowTemplate;
  private Telerik.WinControls.UI.RadMenuItem clearMenuItem;
  private Telerik.WinControls.UI.RadGridView factGrid;
  private Telerik.WinControls.UI.RadPanel gridPanel;
  private Telerik.WinControls.UI.RadButton browseButton;
  private Telerik.WinControls.UI.RadTextBox filePathTextBox;
  private Telerik.WinControls.UI.RadGridView contextGrid;
  private System.Windows.Forms.ToolStripMenuItem insertMenuItem;
  private System.Windows.Forms.OpenFileDialog fileOpenDialog;
  private Telerik.WinControls.UI.RadPanel toolbarPanel;
  private Telerik.WinControls.UI.RadPanel statusPanel;
  private Telerik.WinControls.UI.RadTextBox companyTextBox;
  private Telerik.WinControls.UI.RadButton okButton;
  private Telerik.WinControls.UI.RadButton cancelButton;
  private System.Windows.Forms.ImageList iconList;
  private Telerik.WinControls.UI.RadSplitButton saveSplitButton;
  private Telerik.WinControls.UI.RadMenuItem saveAsMenuItem;
  private Telerik.WinControls.UI.RadMenuItem saveAsXmlMenuItem;
  private Telerik.WinControls.UI.RadSplitButton exportSplitButton;
  private Telerik.WinControls.UI.RadMenuItem exportCsvMenuItem;
  private Telerik.WinControls.UI.RadMenuItem exportXlsMenuItem;
  private Telerik.WinControls.UI.RadPageView mainPageView;
  private Telerik.WinControls.UI.RadPageViewPage overviewPage;
  private Telerik.WinControls.UI.RadPageViewPage filingPage;
  private Telerik.WinControls.UI.RadPageViewPage reviewPage;
  private Telerik.WinControls.UI.RadMenuItem editMenuItem;
  private Telerik.WinControls.UI.RadMenuItem deleteMenuItem;
  private Telerik.WinControls.UI.RadButton runButton;
  private Telerik.WinControls.UI.RadPanel configPanel;
  private Telerik.WinControls.UI.RadMenuItem moveUpMenuItem;
  private Telerik.WinControls.UI.RadMenuItem moveDownMenuItem;
  private Telerik.WinControls.UI.RadMenuItem renameMenuItem;
  private Telerik.WinControls.UI.RadMenuItem duplicateMenuItem;
  private Telerik.WinControls.UI.RadMenuItem removeMenuItem2;
  private Telerik.WinControls.UI.RadButton refreshButton;
  private System.Windows.Forms.Timer dragTimer;
  private Telerik.WinControls.RoundRectShape cornerShape;
  private System.Windows.Forms.Timer delayTimer;
  private Telerik.WinControls.UI.RadSplitContainer mainSplitContainer;
  private Telerik.WinControls.UI.SplitPanel firstSplitPanel;
  private Telerik.WinControls.UI.SplitPanel secondSplitPanel;
  private System.Windows.Forms.ImageList ButtonImages;
  private Telerik.WinControls.UI.RadPanel filterPanel;
  private Telerik.WinControls.UI.RadDropDownList matchDropDown;
  private Telerik.WinControls.UI.Docking.ToolWindow dockWindow;
  private Telerik.WinControls.UI.Docking.ToolTabStrip propertiesTabStrip;
  private Telerik.WinControls.UI.RadSplitContainer lowerSplitContainer;
  private System.Windows.Forms.FlowLayoutPanel checkFlowPanel;
  private System.Windows.Forms.ContextMenuStrip periodMenu;
  private Telerik.WinControls.UI.RadContextMenu contextMenu;
  private Telerik.WinControls.UI.RadMenuComboItem unitComboItem;
  private Telerik.WinControls.UI.RadMenuComboItem decimalComboItem;
  private Telerik.WinControls.UI.RadMenuSeparatorItem firstSeparator;
  private Telerik.WinControls.UI.RadMenuItem clearItem;
  private Telerik.WinControls.UI.RadMenuSeparatorItem secondSeparator;
  private Telerik.WinControls.UI.RadMenuItem applyItem;
  private Telerik.WinControls.UI.RadMenuItem ignoreMenuItem;
  private Telerik.WinControls.UI.RadMenuItem clearSelectionMenuItem;
  private Telerik.WinControls.UI.RadContextMenu labelContextMenu;
  private Telerik.WinControls.UI.RadMenuItem labelCopyMenuItem;
  private Telerik.WinControls.UI.RadMenuItem hideItem;
  private Telerik.WinControls.UI.RadButton expandAllButton;
  private Telerik.WinControls.UI.RadPanel checkPanel;
  private Telerik.WinControls.UI.RadCheckBox showTotalsCheckBox;
  private Telerik.WinControls.UI.RadCheckBox exactCheck;
  private Telerik.WinControls.UI.RadCheckBox sameLevelCheck;
  private Telerik.WinControls.UI.RadCheckBox includeChildrenCheck;
  private Telerik.WinControls.UI.RadButton backButton;
  private Telerik.WinControls.UI.RadButton forwardButton;
  private Telerik.WinControls.UI.RadButton zoomResetButton;
  private Telerik.WinControls.UI.RadTrackBar zoomTrackBar;
  private Telerik.WinControls.UI.RadLabel zoomLabel;
  private System.Windows.Forms.ContextMenuStrip cellMenu;
  private System.Windows.Forms.ToolStripMenuItem sheetCopyItem;
  private System.Windows.Forms.ToolStripMenuItem sheetPasteItem;
  private System.Windows.Forms.ToolStripMenuItem sheetClearItem;
  private Telerik.WinControls.UI.RadButton validateButton;
  private Telerik.WinControls.UI.RadPanel rightPanel;
  private Telerik.WinControls.UI.RadCheckBox autoValidateCheckBox;
  private Telerik.WinControls.UI.RadPageViewPage validationPage;
  private Telerik.WinControls.UI.RadTreeView scaleTree;
  private Telerik.WinControls.UI.RadButton nextButton;
  private Telerik.WinControls.UI.RadButton previousButton;
  private Telerik.WinControls.UI.RadButton closeButton;
  private Telerik.WinControls.UI.RadPanel messagePanel;
  private Telerik.WinControls.UI.RadLabel messageLabel;
  private Telerik.WinControls.UI.RadMenuItem errorMenuItem;
  private Telerik.WinControls.UI.RadMenuItem multiplyItem;
  private Telerik.WinControls.UI.RadMenuItem divideItem;
  private Telerik.WinControls.UI.RadMenuItem percentItem;
  private Telerik.WinControls.UI.RadMenuItem factMenuItem;
  private Telerik.WinControls.UI.RadMenuItem dimensionMenuItem;
  private Telerik.WinControls.UI.RadLabel statusLabel;
  private Telerik.WinControls.UI.RadButton resetButton;
  private Telerik.WinControls.UI.RadToggleButton filterToggleButton;
  private Telerik.WinControls.UI.RadToggleButton fullPathToggle;
  private Telerik.WinControls.UI.RadContextMenu columnContextMenu;
  private Telerik.WinControls.UI.RadButton printButton;
  private Telerik.WinControls.UI.RadMenuItem hideMenuItem;
  private Telerik.WinControls.UI.RadButton helpButton;
  public System.Windows.Forms.ImageList IconList;
  private System.Windows.Forms.LinkLabel websiteLink;
  private Telerik.WinControls.UI.RadButton aboutButton;
  private Telerik.WinControls.UI.RadMenuItem aboutMenuItem;
  public Telerik.WinControls.UI.RadGridView DataGrid;
  public Telerik.WinControls.UI.RadDropDownList ScaleList;
  private Telerik.WinControls.UI.RadLabel dragLabel;
  private Telerik.WinControls.UI.RadLabel periodLabel;
  private System.Windows.Forms.CheckBox optionCheckBox;
  /// <summary>
  /// Source of report structure; its use is not shown in this part of the class.
  /// </summary>
  public ReportBuilder DocumentRepository;
  private DragMode activeTarget;
  /// <summary>
  /// Set from the report row's IsFactSheet column in LoadReportData, not from whether loading
  /// finished.
  /// </summary>
  public bool isLoaded;
  public bool isDirty;
  public bool IsEditing;
  public ReportFactory.BuildMode DetailLevel;
  public string companyId;
  /// <summary>
  /// Report id used in every report-scoped query below; LoadReportData replaces it with a new Guid
  /// when no Report row matches.
  /// </summary>
  public string DefaultOwner;
  public string outputPath;
  public string reportName;
  public string languageCode;
  public string ActiveKey;
  public string templatePath;
  public string Selection;
  public string sourceFileName;
  public string outputFormat;
  public int decimalPlaces;
  /// <summary>
  /// Path string only; the code here never reads or writes it.
  /// </summary>
  private string exportPath;
  private string lastFilterText;
  private IDatabase calcEngine;
  /// <summary>
  /// Company row; LoadReportData reads Rows[0], so the query must return at least one row.
  /// </summary>
  public System.Data.DataTable ReportInfoTable;
  /// <summary>
  /// Report row; LoadReportData reads Rows[0] for all report settings, so a row is added when the
  /// query finds none.
  /// </summary>
  public System.Data.DataTable OptionsTable;
  /// <summary>
  /// Fact rows for the report, plus the computed MapType column; sheet rows are appended to it by
  /// ImportSpreadSheetRows.
  /// </summary>
  private System.Data.DataTable exportRows;
  /// <summary>
  /// One row per report period, newest start first, keyed on PeriodId once BuildTableSchemas has
  /// run.
  /// </summary>
  public System.Data.DataTable ColumnDefinitions;
  /// <summary>
  /// Unit types keyed on the code column.
  /// </summary>
  public System.Data.DataTable elementTable;
  public System.Data.DataTable TypesTable;
  /// <summary>
  /// Precision choices keyed on Decimals; three fixed entries always lead the list.
  /// </summary>
  public System.Data.DataTable unitTable;
  /// <summary>
  /// Rounding magnitudes keyed on Magnitude, filled with seven fixed rows by BuildTableSchemas.
  /// </summary>
  public System.Data.DataTable scaleTable;
  public System.Data.DataTable CategoriesTable;
  public System.Data.DataTable MainTable;
  public System.Data.DataTable ResultTable;
  public System.Data.DataTable ItemTable;
  public System.Data.DataTable ChildTable;
  public System.Data.DataTable HierarchyTable;
  public System.Data.DataTable roleTable;
  public System.Data.DataTable footnoteTable;
  private System.Data.DataTable MatchTable;
  private System.Data.DataTable formulaTable;
  private System.Data.DataSet workingSet;
  private System.Collections.Generic.Dictionary<string, string> labelLookup;
  public System.Collections.Generic.Dictionary<string, string> ChildRelations;
  public System.Collections.Generic.Dictionary<string, string> ParentRelations;
  /// <summary>
  /// Maps a fact Tag to "Axis - Code"; filled only for facts whose Tag does not already end with
  /// "/Code".
  /// </summary>
  private System.Collections.Generic.Dictionary<string, string> linkTargets;
  private System.Collections.Generic.Dictionary<string, Telerik.WinControls.UI.RadTreeNode> conceptNodes;
  private System.Collections.Generic.Dictionary<string, Telerik.WinControls.UI.RadTreeNode> labelNodes;
  public System.Collections.Generic.Dictionary<string, string[]> fieldValues;
  private System.Collections.Generic.List<AlsaVel.IPropertyListItem> conceptItems;
  private System.Collections.Generic.List<AlsaVel.IPropertyListItem> labelItems;
  private System.Collections.Generic.List<AlsaVel.IPropertyListItem> precisionItems;
  private System.Collections.Generic.List<AlsaVel.IPropertyListItem> referenceItems;
  public string selectedTables;
  public bool applyToAllTables;
  private int currentPageIndex;
  private System.Collections.Generic.Dictionary<string, bool> expandedNodes;
  private System.Data.DataView LeftViewByKeyA;
  private System.Data.DataView LeftViewByKeyB;
  private System.Data.DataView LeftViewByKeyC;
  private System.Data.DataView byOrderView;
  private System.Data.DataView RightViewByKeyA;
  private System.Data.DataView RightViewByKeyB;
  private System.Data.DataView RightViewByKeyC;
  private int rowCounter;
  private System.Collections.Generic.Dictionary<string, string> nodeKeyMap;
  private string currentLanguage;
  private string searchFilter;
  private ReportViewForm treeBuilder;
  private Telerik.WinControls.Data.FilterDescriptor activeFilter;
  private System.DateTime lastSaveTime;
  private GridReportForm validator;
  private string columnSuffix;
  private CellFormat cellTagger;
  public Telerik.WinControls.UI.RadTreeNode SelectedNode;
  private System.Collections.Generic.List<Telerik.WinControls.UI.RadTreeNode> navigationHistory;
  private int historyIndex;
  private bool filterPending;
  private AlsaVel.FieldInfo selectedField;
  private Telerik.WinControls.UI.GridDataCellElement activeCell;
  private System.Data.DataRow contextRow;
  private object currentValue;
  private System.Collections.Generic.Dictionary<string, string> formatLookup;
  private object editState;
  private bool hasChanges;
  private int rowOffset;
  private int columnOffset;
  private string matchedKeys;
  private string cellAddress;
  private bool filterClearing;
  private float[] scaleFactors;
  private FarPoint.Win.Spread.Cell activeCell2;
  private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>> cellLabels;

  /// <summary>
  /// Win32 SetWindowText sets a window's title text and returns nonzero when it succeeds.
  /// </summary>
  [DllImport("user32.dll", EntryPoint = "SetWindowText")]
  static extern int SetWindowText(IntPtr hWnd, string text);

  /// <summary> 
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool e)
  {
    // Owned components are released only on an explicit dispose; on the finalizer path (e false)
    // only the base runs.
    if (e == true && this.components != null)
    {
      this.components.Dispose();
    }
    base.Dispose(e);
  }

  /// <summary>
  /// Doubles each single quote for a quoted SQL string literal, so "it's" becomes "it''s"; null
  /// gives an empty string.
  /// </summary>
  private static string EscapeSql(string value)
  {
    return (value ?? string.Empty).Replace("'", "''");
  }

  public void LoadReportData()
  {
    // Company data; CompanyName is an alias that duplicates c.Name under a second column name.
    string sql = "SELECT c.*, c.Name AS CompanyName FROM Company c WHERE c.CompanyId = '" + EscapeSql(companyId) + "'";
    ReportInfoTable = calcEngine.QueryTable(sql);
    // PeriodId is selected twice so that ColumnKey carries the same value under a second name;
    // rows come newest start first, and ties are broken by newest end.
    sql = "SELECT p.PeriodId, p.PeriodId AS ColumnKey, p.StartDate, p.EndDate, p.Caption FROM ReportPeriod rp JOIN Period p ON p.PeriodId = rp.PeriodId WHERE rp.ReportId = '" + EscapeSql(DefaultOwner) +
        "' ORDER BY p.StartDate DESC, p.EndDate DESC";
    ColumnDefinitions = calcEngine.QueryTable(sql);
    // Decimals 0, 2 and 100 are excluded here because the three fixed rows below supply them;
    // without that, the primary key on Decimals set in BuildTableSchemas would see duplicate
    // values and throw.
    sql = "SELECT * FROM PrecisionOption WHERE Decimals NOT IN (0, 2, 100) ORDER BY Decimals";
    unitTable = calcEngine.QueryTable(sql);
    {
      // The fixed rows go in at positions 0, 1 and 2, so the list always begins Exact (100), None
      // (0), Two (2), followed by the queried options in Decimals order.
      DataRow dr = unitTable.NewRow();
      dr["PrecisionName"] = "Exact (INF)";
      dr["Decimals"] = 100;
      unitTable.Rows.InsertAt(dr, 0);
    }
    {
      DataRow dr = unitTable.NewRow();
      dr["PrecisionName"] = "No decimals";
      dr["Decimals"] = 0;
      unitTable.Rows.InsertAt(dr, 1);
    }
    {
      DataRow dr = unitTable.NewRow();
      dr["PrecisionName"] = "Two decimals";
      dr["Decimals"] = 2;
      unitTable.Rows.InsertAt(dr, 2);
    }
    sql = "SELECT * FROM UnitType ORDER BY code";
    elementTable = calcEngine.QueryTable(sql);
    sql = "SELECT FormCode, FormName FROM ReportForm WHERE IsActive = 1";
    TypesTable = calcEngine.QueryTable(sql);
    sql = "SELECT * FROM Report WHERE ReportId = '" + EscapeSql(DefaultOwner) + "'";
    OptionsTable = calcEngine.QueryTable(sql);
    // When the report id matches no row, a new row is built in memory with a new Guid, and every
    // report query below runs against that new id.
    if (this.OptionsTable.Rows.Count <= 0)
    {
      DataRow reportRow = this.OptionsTable.NewRow();
      this.DefaultOwner = System.Guid.NewGuid().ToString();
      reportRow["ReportId"] = this.DefaultOwner;
      reportRow["CompanyId"] = this.companyId;
      // The name is wrapped around the current time in the "f" format, full date with short time.
      reportRow["Name"] = StringTable.ku(2103630249) + DateTime.Now.ToString("f") + StringTable.ku(2103600053);
      reportRow["PeriodEnd"] = DBNull.Value;
      this.OptionsTable.Rows.Add(reportRow);
    }
    // The conversion result is stored in isLoaded.
    isLoaded = ValueConverter.boy(this.OptionsTable.Rows[0]["IsFactSheet"]);
    ValueConverter.bpl(this.OptionsTable.Rows[0]["PeriodStart"]);
    ValueConverter.bpl(this.OptionsTable.Rows[0]["PeriodEnd"]);
    // IsRevised chooses the context: false selects dgd and true selects dge.
    // ConfigureMenuVisibility later branches on the same two values.
    if (ValueConverter.boy(this.OptionsTable.Rows[0]["IsRevised"]) == false)
    {
      AppSettingsStore.SetCurrentContext(AppSettingsStore.ContextHolder.dgd);
    }
    else if (ValueConverter.boy(this.OptionsTable.Rows[0]["IsRevised"]) == true)
    {
      AppSettingsStore.SetCurrentContext(AppSettingsStore.ContextHolder.dge);
    }
    // The column is checked first because indexing a missing column throws; enabling happens only
    // when the column exists and reads true.
    if ((this.OptionsTable.Columns.Contains("IsNullQr1dsXss") == true) && ValueConverter.boy(this.OptionsTable.Rows[0]["IsNullQr1dsXss"]))
    {
      AppSettingsStore.SetEnabled(true);
    }
    // Must run after DefaultOwner is final, so facts are fetched for the id that may have just
    // been generated.
    LoadExportRows();
    sql = "SELECT * FROM DimensionValue WHERE ReportId = '" + EscapeSql(DefaultOwner) + "'";
    HierarchyTable = calcEngine.QueryTable(sql);
    sql = StringTable.ku(2103631322) + EscapeSql(DefaultOwner) + StringTable.ku(2103630867);
    MainTable = calcEngine.QueryTable(sql);
    sql = StringTable.ku(2103631322) + EscapeSql(DefaultOwner) + StringTable.ku(2103630972);
    ResultTable = calcEngine.QueryTable(sql);
    sql = "SELECT * FROM Classification WHERE IsActive = 1";
    CategoriesTable = calcEngine.QueryTable(sql);
    // DimensionMember rows come from a second provider, not from calcEngine. roleTable holds all
    // members and footnoteTable only the default ones.
    IDatabase sheetDatabase = ProviderFactory.CreateProvider(true);
    string ast = @"SELECT * FROM DimensionMember";
    roleTable = sheetDatabase.QueryTable(ast);
    string ast2 = @"SELECT * FROM DimensionMember WHERE IsDefault = 1";
    footnoteTable = sheetDatabase.QueryTable(ast2);
    // The report row supplies all the settings below; the company row supplies only Selection.
    reportName = ValueConverter.bpf(this.OptionsTable.Rows[0]["ProfileType"]);
    decimalPlaces = ValueConverter.bpc(this.OptionsTable.Rows[0]["Scale"]);
    outputPath = ValueConverter.bpf(this.OptionsTable.Rows[0]["ReportPath"]);
    // A relative path is resolved against the application folder, so "Reports\a.xlsx" becomes
    // StartupPath\Reports\a.xlsx. An empty value is not rooted, so it becomes StartupPath itself.
    if (!Path.IsPathRooted(outputPath))
    {
      outputPath = Path.Combine(Application.StartupPath, outputPath);
    }
    // Keeps ReportPath exactly as stored, without the resolution applied to outputPath.
    sourceFileName = ValueConverter.bpf(this.OptionsTable.Rows[0]["ReportPath"]);
    outputFormat = ValueConverter.bpf(this.OptionsTable.Rows[0]["Name"]);
    templatePath = ValueConverter.bpf(this.OptionsTable.Rows[0]["FilePath"]);
    // Unlike outputPath, an empty template path stays empty and is not turned into the application
    // folder.
    if (templatePath != string.Empty && !Path.IsPathRooted(templatePath))
    {
      templatePath = Path.Combine(Application.StartupPath, templatePath);
    }
    Selection = ValueConverter.bpf(this.ReportInfoTable.Rows[0]["ProfileType"]);
    // The comparison is case-insensitive because of ToLower; any other value, including empty,
    // gives Standalone.
    DetailLevel = ValueConverter.bpf(this.OptionsTable.Rows[0]["ReportScope"]).ToLower() == "consolidated" ? ReportFactory.BuildMode.Consolidated : ReportFactory.BuildMode.Standalone;
    // Runs last because it adds columns to, and sets keys on, the tables just loaded.
    this.BuildTableSchemas();
  }

  /// <summary>
  /// Adds columns, keys and fixed rows, so it can run only once per table set; a second call adds
  /// columns that already exist, and DataTable throws DuplicateNameException. It also needs
  /// scaleTable, MatchTable and linkTargets already created.
  /// </summary>
  public void BuildTableSchemas()
  {
    ColumnDefinitions.Columns.Add("ComboCode");
    ColumnDefinitions.Columns.Add("DisplayCode");
    ColumnDefinitions.Columns.Add("PrintOrdinal", typeof(int));
    ColumnDefinitions.Columns.Add("TotalOrdinal", typeof(int));
    // Setting the key throws if two periods share a PeriodId.
    this.ColumnDefinitions.PrimaryKey = new DataColumn[] { this.ColumnDefinitions.Columns["PeriodId"] };
    elementTable.Columns.Add("DetailCode");
    this.elementTable.PrimaryKey = new DataColumn[] { this.elementTable.Columns["code"] };
    this.scaleTable.Columns.Add("RoundName");
    this.scaleTable.Columns.Add("Magnitude", typeof(int));
    this.scaleTable.PrimaryKey = new DataColumn[] { this.scaleTable.Columns["Magnitude"] };
    // Values fill columns in order, so RoundName and Magnitude must be the table's first two
    // columns. With the key on Magnitude, Rows.Find(1000) returns the "thousands" row.
    this.scaleTable.Rows.Add("units", 1);
    this.scaleTable.Rows.Add("hundreds", 100);
    this.scaleTable.Rows.Add("thousands", 1000);
    this.scaleTable.Rows.Add("hundred thousands", 100000);
    this.scaleTable.Rows.Add("millions", 1000000);
    this.scaleTable.Rows.Add("ten millions", 10000000);
    this.scaleTable.Rows.Add("billions", 1000000000);
    this.unitTable.PrimaryKey = new DataColumn[] { this.unitTable.Columns["Decimals"] };
    this.MatchTable.Columns.Add("Name", typeof(string));
    this.MatchTable.Columns.Add("ElementId", typeof(int));
    this.MatchTable.Columns.Add("NodePath", typeof(string));
    this.MatchTable.Columns.Add("NodeIndex", typeof(int));
    this.MatchTable.Columns.Add("NodeLevel", typeof(int));
    this.MatchTable.Columns.Add("RootIndex", typeof(int));
    this.MatchTable.Columns.Add("NodeColor", typeof(System.Drawing.Color));
    this.MatchTable.Columns.Add("NodeNumber", typeof(int));
    // The default view lists matches by root and then by node number, whatever order rows are
    // added in.
    this.MatchTable.DefaultView.Sort = "RootIndex,NodeNumber";
    ItemTable = new DataTable(StringTable.ku(2103601641));
    ItemTable.Columns.Add("id", typeof(int));
    ItemTable.Columns.Add("ParentId", typeof(int));
    ItemTable.Columns.Add("Label", typeof(string));
    ItemTable.Columns.Add("Code", typeof(string));
    ItemTable.Columns.Add("Tag", typeof(string));
    ItemTable.Columns.Add("Path", typeof(string));
    ItemTable.Columns.Add("GroupName", typeof(string));
    ItemTable.Columns.Add("Depth", typeof(int));
    ItemTable.Columns.Add("Position", typeof(int));
    ItemTable.Columns.Add("IsAbstract", typeof(int));
    ItemTable.Columns.Add("IsHeader", typeof(int));
    ItemTable.Columns.Add("IsGroup", typeof(int));
    ItemTable.Columns.Add("IsList", typeof(int));
    ItemTable.Columns.Add("ElementType", typeof(string));
    ItemTable.Columns.Add("Sequence", typeof(int));
    ItemTable.Columns.Add("OrderId", typeof(string));
    ItemTable.Columns.Add("LinkId", typeof(string));
    ItemTable.Columns.Add("ParentKey", typeof(string));
    ItemTable.Columns.Add("Weight", typeof(double));
    ItemTable.Columns.Add("TotalId", typeof(int));
    ItemTable.Columns.Add("DataType", typeof(string));
    // Expression columns are read-only mirrors: TypeName copies DataType, RowNo copies id,
    // ItemCode copies Code, and IsTable is true only where IsAbstract equals 1.
    ItemTable.Columns.Add("TypeName", typeof(string), "DataType");
    ItemTable.Columns.Add("Applicability", typeof(string));
    ItemTable.Columns.Add("Axis", typeof(string));
    ItemTable.Columns.Add("Context", typeof(string));
    ItemTable.Columns.Add("Unit", typeof(string));
    ItemTable.Columns.Add("UnitType", typeof(string));
    ItemTable.Columns.Add("Precision", typeof(int));
    ItemTable.Columns.Add(StringTable.ku(2103624285), typeof(int));
    ItemTable.Columns.Add(StringTable.ku(2103601661));
    ItemTable.Columns.Add("RowNo", typeof(int), "id");
    ItemTable.Columns.Add("ItemCode", typeof(string), "Code");
    ItemTable.Columns.Add("IsTable", typeof(bool), "IsAbstract = 1");

    // Each period adds eight per-period columns, each named by a fixed prefix plus the period's
    // id, so three periods add 24 columns. Two of them are bool and two are int.
    foreach (DataRow axis in ColumnDefinitions.Rows)
    {
      string axisId = ValueConverter.bpf(axis[StringTable.ku(2103601589)]);
      ItemTable.Columns.Add(StringTable.ku(2103599756) + axisId);
      ItemTable.Columns.Add(StringTable.ku(2103592414) + axisId);
      ItemTable.Columns.Add(StringTable.ku(2103601561) + axisId);
      ItemTable.Columns.Add(StringTable.ku(2103599775) + axisId, typeof(bool));
      ItemTable.Columns.Add(StringTable.ku(2103630118) + axisId, typeof(bool));
      ItemTable.Columns.Add(StringTable.ku(2103630134) + axisId);
      ItemTable.Columns.Add(StringTable.ku(2103630091) + axisId, typeof(int));
      ItemTable.Columns.Add(StringTable.ku(2103630096) + axisId, typeof(int));
    }
    // id must be unique per item row.
    this.ItemTable.PrimaryKey = new DataColumn[] { this.ItemTable.Columns["id"] };

    foreach (var columnRow in ColumnDefinitions.Rows.Cast<DataRow>())
    {
      // ComboCode and DisplayCode both join the start and end values with "/", each using a
      // different format.
      columnRow["ComboCode"] = ValueConverter.bpl(columnRow["StartDate"]).ToString(StringTable.ku(2103586083)) + "/" + ValueConverter.bpl(columnRow["EndDate"]).ToString(StringTable.ku(2103586083));
      columnRow["DisplayCode"] = ValueConverter.bpl(columnRow["StartDate"]).ToString("D2") + "/" + ValueConverter.bpl(columnRow["EndDate"]).ToString("D2");
    }
    foreach (DataRow exportRow in exportRows.Rows)
    {
      // A fact is linked only when ValueConverter.bow is false for both Code and Tag and the Tag
      // does not already end in "/" plus the Code. For example, Tag "a/b" with Code "b" is
      // skipped, while Tag "a/x" with Code "b" maps "a/x" to Axis + " - b".
      if (!ValueConverter.bow(exportRow["Code"]) && !ValueConverter.bow(exportRow["Tag"]) &&
          ValueConverter.bpf(exportRow["Tag"]).EndsWith("/" + ValueConverter.bpf(exportRow["Code"])) == false
          )
      {
        // The indexer overwrites, so when several facts share a Tag, the last one in row order
        // wins.
        this.linkTargets[ValueConverter.bpf(exportRow["Tag"])] = ValueConverter.bpf(exportRow["Axis"]) + " - " + ValueConverter.bpf(exportRow["Code"]);
      }
    }
  }

  private void LoadExportRows()
  {
    // MapType is 'Text' when CellRef is null or empty and 'Cell' otherwise, so callers can tell
    // unmapped facts from mapped ones without testing CellRef themselves.
    exportRows = calcEngine.QueryTable("SELECT *, CASE WHEN IFNULL(CellRef, '') = '' THEN 'Text' ELSE 'Cell' END AS MapType FROM Fact WHERE ReportId = '" + EscapeSql(DefaultOwner) + "'");
  }

  /// <summary>
  /// Rows are appended, never replaced, so a second call adds the same sheet rows again.
  /// </summary>
  public void ImportSpreadSheetRows()
  {
    // Sheets are looked up by exact name; a missing sheet is skipped and the other is still read.
    var sheet2 = this.spreadSheet.Sheets.Find("Roles Directory");
    var sheet3 = this.spreadSheet.Sheets.Find("Reports Directory");
    int mx = 0;

    if (sheet2 != null)
    {

      // The loop runs to the last row with data, inclusive, starting at row 0.
      mx = sheet2.GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data);
      for (int x = 0; x <= mx; x++)
      {
        DataRow drs = this.exportRows.NewRow();
        for (int y = 0; y < this.exportRows.Columns.Count; y++)
        {
          // Sheet column y fills table column y by position, so the sheet's column order must
          // match the table's, and each value is passed through ValueConverter.bpf first.
          drs[y] = ValueConverter.bpf(sheet2.Cells[x, y].Value);
        }
        this.exportRows.Rows.Add(drs);
      }
    }
    if (sheet3 != null)
    {
      mx = sheet3.GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data);
      for (int x = 0; x <= mx; x++)
      {
        DataRow drs = this.MainTable.NewRow();
        for (int y = 0; y < this.MainTable.Columns.Count; y++)
        {
          drs[y] = ValueConverter.bpf(sheet3.Cells[x, y].Value);
        }
        this.MainTable.Rows.Add(drs);
      }
    }
    // Colouring follows the import so that the new rows are shown as well.
    this.ApplySheetHighlights();
  }

  /// <summary>
  /// Tags and colours every sheet cell named by a fact or set row: orange with Type "Role" for
  /// exportRows, then yellow with Type "Set" for MainTable.
  /// </summary>
  public void ApplySheetHighlights()
  {
    for (var ctl = 0; ctl < this.exportRows.Rows.Count; ctl++)
    {
      DataRow drc = this.exportRows.Rows[ctl];
      {
        // The sheet is found from the row's ReportCode through GetSheetName.
        FarPoint.Win.Spread.SheetView iwh = this.spreadSheet.Sheets.Find(GetSheetName(ValueConverter.bpf(drc["ReportCode"])));
        // RowIndex and ColIndex are 1-based, so RowIndex 3 with ColIndex 2 addresses Cells[2, 1].
        // A stored 0 gives -1, and the row is skipped.
        int rowIdx = ValueConverter.bpc(drc["RowIndex"]) - 1;
        int colIdx = ValueConverter.bpc(drc["ColIndex"]) - 1;
        if ((rowIdx >= 0) && (colIdx >= 0))
        {
          FarPoint.Win.Spread.Cell cel = iwh.Cells[rowIdx, colIdx];
          var ht = new System.Collections.Hashtable();
          if (ht["OriginalColor"] == null)
          {
            // The cell's format is captured before BackColor changes, so the tag holds the look
            // the cell had before this pass.
            ht["OriginalColor"] = CellFormat.FromCell(cel);
          }
          ht["RoleCode"] = ValueConverter.bpf(drc["RoleCode"]);
          ht["Type"] = "Role";
          // The tag replaces any earlier tag on the cell.
          cel.Tag = ht;
          cel.BackColor = System.Drawing.Color.FromArgb(244, 163, 51);
        }
      }
    }
    // MainTable runs second, so a cell named in both tables ends up yellow with Type "Set", and
    // its OriginalColor then records the orange format from the first pass.
    for (var ctn = 0; ctn < this.MainTable.Rows.Count; ctn++)
    {
      DataRow drn = this.MainTable.Rows[ctn];
      {
        FarPoint.Win.Spread.SheetView iwh = this.spreadSheet.Sheets.Find(GetSheetName(ValueConverter.bpf(drn["ReportCode"])));
        int rowIdx = ValueConverter.bpc(drn["RowIndex"]) - 1;
        int colIdx = ValueConverter.bpc(drn["ColIndex"]) - 1;
        if ((rowIdx >= 0) && (colIdx >= 0))
        {
          FarPoint.Win.Spread.Cell cel = iwh.Cells[rowIdx, colIdx];
          var ht = new System.Collections.Hashtable() ;
          if (ht["OriginalColor"] == null)
          {
            ht["OriginalColor"] = CellFormat.FromCell(cel);
          }
          ht["RoleCode"] = ValueConverter.bpf(drn["RoleCode"]); 
          ht["Type"] = "Set";
          cel.Tag = ht;
          cel.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
        }
      }
    }
  } 

  /// <summary>
  /// Writes the text that GetCellText returns for each row's report code and stored row and column
  /// values into the row's DCGetRoleReportColColor column, first for exportRows and then for
  /// MainTable. Both tables need that column.
  /// </summary>
  private void ComputeRowKeys()
  {
    for (var ctl = 0; ctl < this.exportRows.Rows.Count; ctl++)
    {
      DataRow drc = this.exportRows.Rows[ctl];
      drc["DCGetRoleReportColColor"] = GetCellText(ValueConverter.bpf(drc["ReportCode"]),ValueConverter.bpc(drc["RowIndex"]), ValueConverter.bpc(drc["ColIndex"]));
    }
    for (var ctn = 0; ctn < this.MainTable.Rows.Count; ctn++)
    {
      DataRow drn = this.MainTable.Rows[ctn];
      drn["DCGetRoleReportColColor"] = GetCellText(ValueConverter.bpf(drn["ReportCode"]), ValueConverter.bpc(drn["RowIndex"]), ValueConverter.bpc(drn["ColIndex"]));
    }
  }

  private void HandleNoOp(object e, EventArgs args)
  {
  }

  /// <summary>
  /// Branches on the context chosen from IsRevised in LoadReportData, so it must run after that; in
  /// any other context, nothing changes.
  /// </summary>
  private void ConfigureMenuVisibility()
  {
    if (AppSettingsStore.GetCurrentContext() == AppSettingsStore.ContextHolder.dge)
    {
      ((Telerik.WinControls.RadItem)this.editMenuItem).Text = StringTable.ku(2103630666);
      ((Telerik.WinControls.RadItem)this.exportCsvMenuItem).Text = StringTable.ku(2103630762);
      ((Telerik.WinControls.RadItem)this.saveAsMenuItem).Text = StringTable.ku(2103630731);
      // The chained assignment gives all three items the same tag value.
      this.editMenuItem.Tag = this.exportCsvMenuItem.Tag = this.saveAsMenuItem.Tag = StringTable.ku(2103630820);
      // In dge, delete, save-as-XML and XLS export are hidden; CSV export stays visible with new
      // text.
      this.deleteMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      this.saveAsXmlMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      this.exportXlsMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
    }

    if (AppSettingsStore.GetCurrentContext() == AppSettingsStore.ContextHolder.dgd)
    {
      // In dgd, delete, save-as-XML and both export items are hidden.
      this.deleteMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      this.saveAsXmlMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      this.exportCsvMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      this.exportXlsMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      ((Telerik.WinControls.RadItem)this.editMenuItem).Text = StringTable.ku(2103630835);
      ((Telerik.WinControls.RadItem)this.saveAsMenuItem).Text = StringTable.ku(2103630801);
      this.saveSplitButton.Tag = StringTable.ku(2103625903);
      // The handler is added with +=, so each call adds one more subscription and one click would
      // then run OnRefreshClick once per call.
      this.saveSplitButton.Click += new EventHandler(this.OnRefreshClick);
      // Hiding the separator and the arrow leaves the split button showing only its main part.
      this.saveSplitButton.DropDownButtonElement.ButtonSeparator.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
      this.saveSplitButton.DropDownButtonElement.ArrowButton.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
    }
  }
}
