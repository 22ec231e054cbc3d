/*
 * Generates a FarPoint Spread workbook from report definitions, reads filled-in workbooks back
 * into DataTables for the database, and writes stored values back into workbooks. BuildWorkbook
 * creates hidden bookkeeping sheets, then AddSheets and AddConceptRows recurse through the
 * definition tree. Along the way they spawn nested table and dimension sheets and record links,
 * totals and formula fragments, which ApplyFormulas resolves once every sheet exists. Generate
 * walks the report sheets by the row and column layout AddSheets produced, and ReadFixedSheets
 * handles separately laid-out sheets. TryImport fills a copy of an input workbook through
 * ExpandSheets and FillFixedSheets, recording each written cell with MarkChanged, and
 * SaveWithExcel replays those cells through late-bound COM calls.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Each instance carries the state of one run in fields: the open spread, the row cursors of the
/// sheet being built, the period strings and the loaded tables. Public entry points reset only the
/// parts they use. BuildWorkbook, Generate, ExportFile and TryImport on one instance therefore see
/// whatever the previous call left, including the columnHasData cache, which nothing clears.
/// </summary>
internal sealed class ReportBuilder2
{
    /// <summary>
    /// Supplies definitions, ordering rows, mappings and enumerations to every builder method; it
    /// is set by the three-argument constructor or by SetSources and must be present before any of
    /// them runs.
    /// </summary>
    public ReportBuilder Data;
    /// <summary>
    /// The workbook currently being built or read. BuildWorkbook, Generate (with a source file),
    /// ExportFile and TryImport each replace it, and every helper that finds a sheet by name, such
    /// as AddLink, FindCell or MakeSheetName, looks in this one.
    /// </summary>
    private FpSpread spread;
    /// <summary>
    /// Next row to write on the sheet being built. Nested AddSheets calls set it back to 2, so
    /// AddConceptRows parks it before each nested call and restores it afterwards.
    /// </summary>
    private int currentRow;
    /// <summary>
    /// Write cursors for the hidden link, table-cell, table-sheet, index, list and text sheets;
    /// each helper writes at its cursor and then increments it, so entries are appended in creation
    /// order.
    /// </summary>
    private int linkRow;
    private int tableCellRow;
    private int tableSheetRow;
    private int indexRow;
    private int listRow;
    private int textRow;
    /// <summary>
    /// Loaded once per BuildWorkbook from the taxonomy provider and filtered per concept code in
    /// AddConceptRows to build the status text.
    /// </summary>
    private DataTable ruleTable;
    /// <summary>
    /// Created in BuildWorkbook, written by AddTextCell, and added to the workbook last; Generate
    /// finds it again by name in an opened workbook so ReadLinkedText can follow references into
    /// it.
    /// </summary>
    private SheetView textSheet;
    /// <summary>
    /// Set only by the constructor in template mode; Generate then requires the template marker and
    /// accepts a single version suffix.
    /// </summary>
    private bool isTemplate;
    /// <summary>
    /// Nothing in the class assigns this, so it keeps its default false: bookkeeping sheets and
    /// hidden columns stay hidden, sheets are protected, and the row cap in AddSheets does not
    /// apply.
    /// </summary>
    private bool debugMode;
    /// <summary>
    /// Member-sheet cursor shared by AddMemberHeader and AddMemberTree: the column advances once
    /// per member with a default row, and the row restarts at 2 or 3 for each such member.
    /// </summary>
    private int definitionRow;
    private int definitionColumn;
    /// <summary>
    /// When true, LoadTables moves the second period into priorPeriod and drops it from the period
    /// table, and Generate passes the flag on to the save through options.
    /// </summary>
    public bool Preview;
    /// <summary>
    /// Period keys used to address valueTable columns and to label dimension rows. firstPeriod
    /// comes from period row 0, secondPeriod from row 1 and is empty when there is no second row,
    /// and priorPeriod is set only in Preview mode.
    /// </summary>
    private string secondPeriod;
    private string priorPeriod;
    /// <summary>
    /// Decimal count from company row 0, copied into each numeric value row together with the unit
    /// that MapTypeName derives from currency.
    /// </summary>
    private int decimals;
    /// <summary>
    /// Layout bounds of the fixed sheet being processed. They are recomputed per sheet by the Find
    /// methods, in an order where each finder reads the bounds already found.
    /// </summary>
    private int dataStartColumn;
    private int dataEndColumn;
    private int dataStartRow;
    private int dataEndRow;
    private int keyStartColumn;
    private int keyEndColumn;
    private int memberStartRow;
    private int memberEndRow;
    /// <summary>
    /// Provider for report, company, period, value and note queries and for saving;
    /// taxonomyDatabase is created with the flag true and is queried only for the rule table.
    /// </summary>
    private IDatabase database = ProviderFactory.CreateProvider();
    private IDatabase taxonomyDatabase = ProviderFactory.CreateProvider(true);
    /// <summary>
    /// Maps string.Concat(isDimension, code), which gives, for example, "False" + code, to a
    /// reference to the total cell of that concept on its sheet. The reference is in the form
    /// FindCell parses.
    /// </summary>
    private Dictionary<string, string> totalCells = new Dictionary<string, string>();
    /// <summary>
    /// Same keys as totalCells, always with the False form; the value is the reference AddLink
    /// returns for the row's link-sheet target cell, where ApplyFormulas writes a label reference.
    /// </summary>
    private Dictionary<string, string> totalLabelCells = new Dictionary<string, string>();
    /// <summary>
    /// Per parent key, the concatenated sum fragments of all child rows; each fragment still
    /// contains a placeholder text that ApplyFormulas replaces with each period column's label.
    /// </summary>
    private Dictionary<string, string> sumFormulas = new Dictionary<string, string>();
    /// <summary>
    /// Seeded with empty values by BuildWorkbook for both key forms of selected ordering rows;
    /// AddConceptRows fills only keys already present, and ApplyFormulas uses non-empty values as
    /// cross-sheet formulas.
    /// </summary>
    private Dictionary<string, string> linkFormulas = new Dictionary<string, string>();
    /// <summary>
    /// Per parent key, the FormulaColumn references of its child rows, joined by a separator;
    /// ApplyFormulas writes the result into the parent total's FormulaColumn.
    /// </summary>
    private Dictionary<string, string> calcFormulas = new Dictionary<string, string>();
    private ExportLog log = new ExportLog();
    /// <summary>
    /// Name of the dimension sheet most recently created by AddSheets; AddConceptRows reads it
    /// right after a nested call to link the calling row to that sheet.
    /// </summary>
    private string lastDimensionSheet = string.Empty;
    private string currency = string.Empty;
    private string firstPeriod = string.Empty;
    /// <summary>
    /// Working tables. LoadTables (full Generate runs), SetSources or TryImport replace them, and
    /// the read and write methods share them.
    /// </summary>
    private DataTable reportTable = new DataTable();
    private DataTable companyTable = new DataTable();
    private DataTable periodTable = new DataTable();
    private DataTable unitTable = new DataTable();
    private DataTable scaleTable = new DataTable();
    private DataTable noteTable = new DataTable();
    private DataTable scriptTable = new DataTable();
    private DataTable valueTable = new DataTable();
    private DataTable dimensionValueTable = new DataTable();
    private DataTable cellTable = new DataTable();
    /// <summary>
    /// Cache for ColumnHasData keyed by sheet name concatenated with the column index.
    /// </summary>
    private Dictionary<string, bool> columnHasData = new Dictionary<string, bool>();
    /// <summary>
    /// Cells written during an import, in write order, as sheet name, column label, column index
    /// and row index; SaveWithExcel replays them.
    /// </summary>
    private List<string[]> changedCells = new List<string[]>();
    /// <summary>
    /// Deduplicates changedCells by sheet, row and column, ignoring case, so each cell is replayed
    /// once at its first position.
    /// </summary>
    private Dictionary<string, string> changedCellKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Guard for UnlockPairColumns so each sheet and column is handled once per SaveWithExcel call,
    /// which resets it.
    /// </summary>
    private Dictionary<string, bool> formattedColumns = new Dictionary<string, bool>();
    /// <summary>
    /// Fifty-five entries, each a text that ExpandSheets splits on a comma into two column indexes.
    /// A placeholder member whose name carries a number n after its first space takes entry n - 1,
    /// so n runs from 1 to 55, and anything larger fails inside that member's try block.
    /// </summary>
    private string[] memberColumnPairs = new string[] {
        StringTable.Get(2103463008), StringTable.Get(2103463020), StringTable.Get(2103463032), StringTable.Get(2103462980), StringTable.Get(2103462992), StringTable.Get(2103463004), StringTable.Get(2103463080), StringTable.Get(2103463092), StringTable.Get(2103463040), StringTable.Get(2103463052), StringTable.Get(2103463064),
        StringTable.Get(2103463140), StringTable.Get(2103463152), StringTable.Get(2103463164), StringTable.Get(2103463112), StringTable.Get(2103463124), StringTable.Get(2103463712), StringTable.Get(2103463724), StringTable.Get(2103463736), StringTable.Get(2103463684), StringTable.Get(2103463696), StringTable.Get(2103463708),
        StringTable.Get(2103463784), StringTable.Get(2103463796), StringTable.Get(2103463744), StringTable.Get(2103463756), StringTable.Get(2103463768), StringTable.Get(2103463844), StringTable.Get(2103463856), StringTable.Get(2103463868), StringTable.Get(2103463816), StringTable.Get(2103463828), StringTable.Get(2103463904),
        StringTable.Get(2103463916), StringTable.Get(2103463928), StringTable.Get(2103463876), StringTable.Get(2103463888), StringTable.Get(2103463900), StringTable.Get(2103463464), StringTable.Get(2103463476), StringTable.Get(2103463424), StringTable.Get(2103463436), StringTable.Get(2103463448), StringTable.Get(2103463524),
        StringTable.Get(2103463536), StringTable.Get(2103463491), StringTable.Get(2103463501), StringTable.Get(2103463519), StringTable.Get(2103463593), StringTable.Get(2103463611), StringTable.Get(2103463557), StringTable.Get(2103463575), StringTable.Get(2103463649), StringTable.Get(2103463667), StringTable.Get(2103463677)
    };

    /// <summary>
    /// Leaves Data and the schema unset; SetSources must supply Data and the tables before Generate
    /// or ExportFile can use this instance.
    /// </summary>
    public ReportBuilder2()
    {
    }

    /// <summary>
    /// Chooses the settings context first because the schema paths read below come from
    /// AppSettingsStore and depend on it. It then creates Data for the report key, resolves the
    /// schema path, loads it and prepares the sorted views that BuildWorkbook copies.
    /// </summary>
    public ReportBuilder2(string reportKey, string filePath, bool template)
    {
        if (template)
        {
            isTemplate = true;
            AppSettingsStore.SetCurrentContext(AppSettingsStore.ContextHolder.Template);
        }
        else
        {
            AppSettingsStore.SetEnabled(true);
            AppSettingsStore.SetCurrentContext(AppSettingsStore.ContextHolder.Default);
        }
        Data = ReportFactory.Create(reportKey);
        // An empty filePath falls back to the entry schema path from settings.
        filePath = filePath == string.Empty ? AppSettingsStore.GetEntrySchemaPath() : filePath;
        // A path lacking this text is treated as relative and gets the application startup folder
        // plus a separator text in front.
        if (!filePath.Contains(StringTable.Get(2103631719)))
        {
            filePath = Application.StartupPath + StringTable.Get(2103631726) + filePath;
        }
        // Any path containing this text is replaced entirely by the alternate schema path.
        if (filePath.Contains(StringTable.Get(2103463631)))
        {
            filePath = AppSettingsStore.GetAlternateSchemaPath();
        }
        // Template mode overrides every path chosen above, so for templates the filePath argument
        // has no effect.
        if (template)
        {
            filePath = AppSettingsStore.GetTemplateSchemaPath();
        }
        // Loading must come before BuildOrderingRows, and both must come before the two sorts,
        // which are set on DefaultViews of tables Data fills. BuildWorkbook copies the definitions
        // view with ToTable and so inherits this order.
        Data.LoadSchema(filePath);
        Data.BuildOrderingRows(isTemplate);
        Data.GetDefinitions().DefaultView.Sort = StringTable.Get(2103630038);
        Data.GetDefinitionIndex().DefaultView.Sort = StringTable.Get(2103630641);
    }

    /// <summary>
    /// Index where FormatSheets starts. BuildWorkbook adds seven sheets first, link, table-cell,
    /// table-sheet list, script, list, member and index at indexes 0 to 6, so the first report
    /// sheet of a fresh build lands at 7.
    /// </summary>
    public static int FirstSummarySheet = 7;
    /// <summary>
    /// Index where Generate (outside update-only mode), ExportFile and ExpandSheets start scanning
    /// a workbook opened from disk.
    /// </summary>
    public static int FirstReportSheet = 9;
    /// <summary>
    /// Column layout shared by every generated sheet. Columns 0 to 9 carry code, level, label,
    /// value, type, formula, flag, status and two extra fields and are hidden by FormatSheets.
    /// Column 10 shows the title, and 11 and 12 form the first period pair. Generate, ExportFile
    /// and ExpandSheets read cells by these indexes, so changing any of them breaks workbooks built
    /// before.
    /// </summary>
    public static int CodeColumn = 0;
    public static int LevelColumn = 1;
    public static int LabelColumn = 2;
    public static int ValueColumn = 3;
    public static int TypeColumn = 4;
    public static int FormulaColumn = 5;
    public static int FlagColumn = 6;
    public static int StatusColumn = 7;
    public static int ExtraColumn = 8;
    public static int ExtraColumnTwo = 9;
    public static int TitleColumn = 10;
    /// <summary>
    /// Period values start here. Later pairs on table and dimension sheets sit at 11 + 2j and 12 +
    /// 2j, so even offsets from this column are first-period cells and odd offsets second-period
    /// cells.
    /// </summary>
    public static int FirstPeriodColumn = 11;
    public static int SecondPeriodColumn = 12;
    /// <summary>
    /// Headings row of an ordinary sheet: the title is at row 2 and the headings at row 3. Table
    /// sheets insert a pair-header row first, pushing their headings to row 4, which ExportFile and
    /// ExpandSheets detect as the shifted layout.
    /// </summary>
    public static int HeaderRowStart = 3;
    /// <summary>
    /// Pairs on a table sheet. AddSheets sets ColumnCount to 11 + 99 * 2 + 1 + 1 = 211, so the last
    /// pair occupies columns 209 and 210.
    /// </summary>
    public static int MaxPeriodPairs = 100;
    /// <summary>
    /// Dimension sheets get 11 + 500 = 511 columns, and AddMemberHeader lays out 500 / 2 = 250
    /// member pairs from column 11.
    /// </summary>
    public static int MaxColumns = 500;
    public static int MaxNameLength = 256;
    /// <summary>
    /// Only period columns with an index below this enter the row formula AddConceptRows writes in
    /// FormulaColumn; on a 211-column table sheet that means columns 11 to 99.
    /// </summary>
    public static int MaxCalcColumns = 100;

    /// <summary>
    /// Builds a complete workbook and saves it under a fixed name. The order of steps matters:
    /// AddSheets gathers totals and formula fragments across all sheets, and ApplyFormulas can only
    /// resolve them once every sheet exists. FormatSheets must run before the text sheet is
    /// appended so that sheet keeps its columns.
    /// </summary>
    public void BuildWorkbook()
    {
        // Clears the shared message list and then every per-build dictionary and cursor, so a
        // repeated call starts fresh bookkeeping sheets from row 0; definitionColumn is not among
        // them.
        LookupTables.Messages = new string[0];
        spread = new FpSpread();
        totalCells = new Dictionary<string, string>();
        linkFormulas = new Dictionary<string, string>();
        sumFormulas = new Dictionary<string, string>();
        calcFormulas = new Dictionary<string, string>();
        totalLabelCells = new Dictionary<string, string>();
        currentRow = 0;
        linkRow = 0;
        tableCellRow = 0;
        tableSheetRow = 0;
        listRow = 0;
        indexRow = 0;
        textRow = 0;
        // Rules are fetched once per build and filtered per concept code in AddConceptRows.
        ruleTable = taxonomyDatabase.QueryTable(StringTable.Get(2103463643));
        // ToTable copies the definitions in the DefaultView order the constructor set, so sheets
        // and rows are created in that order.
        DataTable definitions = Data.GetDefinitions().DefaultView.ToTable();

        // Bookkeeping sheets are added first and found by name elsewhere; their visibility follows
        // debugMode, so a normal build hides them.
        SheetView linkSheet = new SheetView(StringTable.Get(2103462207));
        linkSheet.Visible = debugMode;
        // 750 rows is only a starting size; AddLink grows the sheet when linkRow reaches the
        // current count.
        linkSheet.RowCount = 750;
        spread.Sheets.Add(linkSheet);
        SheetView tableCellSheet = new SheetView(StringTable.Get(2103462158));
        tableCellSheet.Visible = debugMode;
        spread.Sheets.Add(tableCellSheet);
        SheetView tableSheetList = new SheetView(StringTable.Get(2103462169));
        tableSheetList.Visible = debugMode;
        spread.Sheets.Add(tableSheetList);
        // Created now because AddConceptRows writes into it, but added to the workbook only at the
        // end, after its row count is trimmed and after FormatSheets has run over the other
        // sheets.
        textSheet = new SheetView(StringTable.Get(2103462255));
        textSheet.RowCount = 750;
        textSheet.Visible = debugMode;
        SheetView scriptSheet = new SheetView(StringTable.Get(2103462270));
        // One script text per row in column 0. Unlike the link, list and text sheets, this count
        // is never grown.
        scriptSheet.RowCount = 1500;
        scriptSheet.Visible = debugMode;
        spread.Sheets.Add(scriptSheet);
        string strQuery = StringTable.Get(2103593187);
        DataTable scripts = database.QueryTable(strQuery);
        for (int i = 0; i < scripts.Rows.Count; i++)
        {
            scriptSheet.Cells[i, 0].Value = ValueConverter.ToStr(scripts.Rows[i][StringTable.Get(2103462220)]);
        }
        SheetView listSheet = new SheetView(StringTable.Get(2103462306));
        listSheet.RowCount = 1500;
        listSheet.Visible = debugMode;
        spread.Sheets.Add(listSheet);
        SheetView memberSheet = new SheetView(StringTable.Get(2103593240));
        memberSheet.RowCount = 2500;
        memberSheet.Visible = debugMode;
        spread.Sheets.Add(memberSheet);

        SheetView indexSheet = new SheetView(StringTable.Get(2103619127));
        spread.Sheets.Add(indexSheet);
        // Only the first two index columns stay visible: column 0 for the entry label and column 1
        // for the sheet name that AddIndexEntry writes.
        for (int i = 2; i < indexSheet.Columns.Count; i++)
        {
            indexSheet.Columns[i].Visible = false;
        }
        indexSheet.Cells[0, 0].ColumnSpan = 2;
        indexSheet.Rows[0].Height = 25;
        // Rows 1 and 2 hold the two index headings; from row 3 on, AddIndexEntry writes one entry
        // per created sheet.
        indexRow = 1;
        indexSheet.Cells[indexRow, 0].ColumnSpan = 2;
        indexSheet.Cells[indexRow, 0].Value = StringTable.Get(2103462327);
        indexSheet.Cells[indexRow, 0].Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
        indexSheet.Rows[indexRow].HorizontalAlignment = CellHorizontalAlignment.Center;
        indexSheet.Rows[indexRow].VerticalAlignment = CellVerticalAlignment.Center;
        indexSheet.Rows[indexRow].BackColor = Color.FromArgb(188, 204, 228);
        indexSheet.Rows[indexRow].Height = 28;
        indexRow = 2;
        indexSheet.Cells[indexRow, 0].ColumnSpan = 2;
        // The second heading joins fixed texts with the start and end years from the settings.
        indexSheet.Cells[indexRow, 0].Value = StringTable.Get(2103462284) + AppSettingsStore.GetStartDate().Year + StringTable.Get(2103601459) + AppSettingsStore.GetEndDate().Year;
        indexSheet.Cells[indexRow, 0].Font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);
        indexSheet.Rows[indexRow].HorizontalAlignment = CellHorizontalAlignment.Center;
        indexSheet.Rows[indexRow].VerticalAlignment = CellVerticalAlignment.Center;
        indexSheet.Rows[indexRow].BackColor = Color.FromArgb(188, 204, 228);
        indexSheet.Rows[indexRow].Height = 22;
        indexRow = 3;
        // Seeds empty link-formula entries under both key forms of every ordering row matching
        // this filter. string.Concat(true, code) yields "True" + code and string.Concat(false,
        // code) yields "False" + code. AddConceptRows fills an entry only when its key exists, so
        // only these rows can receive link formulas.
        DataRow[] totalRows = Data.GetOrdering().Select(StringTable.Get(2103462298));
        for (int i = 0; i < totalRows.Length; i++)
        {
            linkFormulas[string.Concat(true, ValueConverter.ToStr(totalRows[i][StringTable.Get(2103601302)]))] = string.Empty;
            linkFormulas[string.Concat(false, ValueConverter.ToStr(totalRows[i][StringTable.Get(2103601302)]))] = string.Empty;
        }
        // Starts the recursion with the top-level definitions selected by this filter, as ordinary
        // sheets that are neither table nor dimension.
        AddSheets(definitions.Select(StringTable.Get(2103618617)), definitions, false, false, string.Empty, string.Empty, string.Empty);
        ApplyFormulas();
        FormatSheets();
        indexSheet.Columns[0].Width = 575;
        // textRow is the next free row, so this keeps exactly the rows AddTextCell used plus one.
        textSheet.RowCount = textRow + 1;
        spread.Sheets.Add(textSheet);
        // The fixed file name means each build overwrites the previous output.
        spread.SaveExcel(StringTable.Get(2103462376));
    }

    /// <summary>
    /// Creates one sheet per given definition row that has child definitions and fills it. It
    /// writes the heading rows, an optional pair or member header and the column headings row, then
    /// calls AddConceptRows for the concept rows. AddConceptRows re-enters it for nested table and
    /// dimension sheets; those calls overwrite currentRow, which the caller saves and restores.
    /// isTable selects the table layout and isDimension the member-axis layout; with neither set it
    /// builds a report sheet.
    /// </summary>
    private void AddSheets(DataRow[] rows, DataTable definitions, bool isTable, bool isDimension, string conceptCode, string memberCode, string label)
    {
        for (int i = 0; i < rows.Length; i++)
        {
            DataRow row = rows[i];
            // With debugMode set, a list longer than 501 rows is cut short after the 501st.
            if (debugMode && i > 500)
            {
                return;
            }
            // Only rows with children produce a sheet; a leaf definition passed here is skipped
            // without any output.
            if (definitions.Select(StringTable.Get(2103462337) + SqlEscaper.Escape(ValueConverter.ToStr(row[StringTable.Get(2103617112)])) + StringTable.Get(2103599985)).Length != 0)
            {
                string sheetName = string.Empty;
                // Table sheets are named from one definition column, dimension sheets from a fixed
                // prefix plus the caller's label, and report sheets from the title column;
                // MakeSheetName shortens each and makes it unique.
                if (isTable)
                {
                    sheetName = MakeSheetName(ValueConverter.ToStr(row[StringTable.Get(2103599993)]));
                }
                else if (isDimension)
                {
                    sheetName = MakeSheetName(StringTable.Get(2103462359) + label);
                    // Kept so the calling AddConceptRows can link to this sheet once AddSheets
                    // returns.
                    lastDimensionSheet = sheetName;
                }
                else
                {
                    sheetName = MakeSheetName(ValueConverter.ToStr(row[StringTable.Get(2103602881)]));
                }
                SheetView sheet = new SheetView(sheetName);
                // The index entry is written before the sheet joins the workbook; for table sheets
                // it also records this sheet's row 3 title cell on the table-cell sheet.
                AddIndexEntry(sheet, isDimension ? label : ValueConverter.ToStr(row[StringTable.Get(2103602881)]), isTable, isDimension);
                spread.Sheets.Add(sheet);
                // Cell A1 holds one of two marker texts, one for dimension sheets and one for all
                // others. Generate, ExportFile, ExpandSheets and UnlockPairColumns recognise
                // generated sheets and their kind only by this value.
                sheet.Cells[0, 0].Value = isDimension ? StringTable.Get(2103461937) : StringTable.Get(2103461922);
                // Starts with 13 columns, through SecondPeriodColumn, and 7,500 rows; the table
                // and dimension branches widen the sheet further.
                sheet.ColumnCount = SecondPeriodColumn + 1;
                sheet.RowCount = 7500;
                sheet.Columns[TitleColumn].Width = 650;
                sheet.Rows[0].Height = 25;
                sheet.Rows[1].Height = 25;
                // Row 2 is the title row; rows 0 and 1 take its back colour further down.
                currentRow = 2;
                sheet.Rows[currentRow].Locked = true;
                sheet.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);
                sheet.Cells[currentRow, TitleColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103602881)]);
                if (isDimension)
                {
                    sheet.Cells[currentRow, TitleColumn].Value = label;
                    EditBaseCellType wrapType = new EditBaseCellType();
                    wrapType.WordWrap = true;
                    sheet.Cells[currentRow, TitleColumn].CellType = wrapType;
                    sheet.Cells[currentRow, TitleColumn].ColumnSpan = 1;
                    // Dimension sheets keep the concept code in row 1 and, from the assignment
                    // below, the member code in row 2 of the code column; NewDimensionValueRow and
                    // AddMemberList read both when values are collected.
                    sheet.Cells[1, CodeColumn].Value = conceptCode;
                }
                sheet.Cells[currentRow, TitleColumn].HorizontalAlignment = CellHorizontalAlignment.Center;
                sheet.Rows[currentRow].Height = 28;
                if (isTable)
                {
                    sheet.Rows[currentRow].BackColor = Color.FromArgb(215, 228, 188);
                }
                else
                {
                    sheet.Rows[currentRow].BackColor = Color.FromArgb(197, 217, 241);
                }
                // Rows 0 and 1 copy the title row's colour so the whole header band matches.
                sheet.Rows[currentRow - 1].BackColor = sheet.Rows[currentRow].BackColor;
                sheet.Rows[currentRow - 2].BackColor = sheet.Rows[currentRow].BackColor;
                if (isDimension)
                {
                    // The wrapped dimension label sets the row height: preferred height plus 10.
                    sheet.Rows[currentRow].Height = sheet.Rows[currentRow].GetPreferredHeight() + 10;
                }
                if (!isDimension)
                {
                    // Ordinary and table titles span three columns: the title column plus the
                    // first period pair.
                    sheet.Cells[currentRow, TitleColumn].ColumnSpan = 3;
                }
                // On dimension sheets this is the member code that NewDimensionValueRow reads back
                // from row 2.
                sheet.Cells[currentRow, CodeColumn].Value = memberCode;
                currentRow++;
                // Table branch. Row 3 gets a bordered two-column header per pair, and row 4 gets
                // the first and second labels of every pair. When the definition's flag column is
                // true, row 5 also gets a combo box per pair listing all pair names.
                if (isTable)
                {
                    sheet.Rows[currentRow].Locked = true;
                    sheet.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                    sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
                    FarPoint.Win.LineBorder border = new FarPoint.Win.LineBorder(Color.Black, 2);
                    // 11 + 99 * 2 + 1 + 1 = 211 columns, room for 100 pairs at 11 + 2j and 12 +
                    // 2j.
                    sheet.ColumnCount = FirstPeriodColumn + (MaxPeriodPairs - 1) * 2 + 1 + 1;
                    string[] pairNames = new string[MaxPeriodPairs];
                    for (int j = 0; j < MaxPeriodPairs; j++)
                    {
                        pairNames[j] = StringTable.Get(2103599828) + (j + 1);
                    }
                    for (int j = 0; j < MaxPeriodPairs; j++)
                    {
                        int column = FirstPeriodColumn + j * 2;
                        sheet.Cells[currentRow, column].Border = border;
                        sheet.Cells[currentRow, column].BackColor = Color.FromArgb(197, 217, 241);
                        sheet.Cells[currentRow, column].ColumnSpan = 2;
                        sheet.Cells[currentRow, column].Value = StringTable.Get(2103599828) + (j + 1);
                        sheet.Cells[currentRow, column].HorizontalAlignment = CellHorizontalAlignment.Center;
                        sheet.Cells[currentRow + 1, column].Value = StringTable.Get(2103461888);
                        sheet.Cells[currentRow + 1, column + 1].Value = StringTable.Get(2103461909);
                        sheet.Cells[currentRow + 1, column].HorizontalAlignment = CellHorizontalAlignment.Right;
                        sheet.Cells[currentRow + 1, column + 1].HorizontalAlignment = CellHorizontalAlignment.Right;
                        sheet.Columns[column].Width = 125;
                        sheet.Columns[column + 1].Width = 125;
                        // The flag comes from the definition row, so it is the same for every
                        // pair; the sheet is registered in the table-sheet list only on the first
                        // pair.
                        if (ValueConverter.ToBool(row[StringTable.Get(2103593644)]))
                        {
                            sheet.Cells[currentRow + 2, column].Border = border;
                            sheet.Cells[currentRow + 2, column].ColumnSpan = 2;
                            sheet.Cells[currentRow + 2, column].Value = StringTable.Get(2103461993);
                            sheet.Cells[currentRow + 2, column].HorizontalAlignment = CellHorizontalAlignment.Center;
                            ComboBoxCellType pairType = new ComboBoxCellType();
                            pairType.Items = pairNames;
                            sheet.Cells[currentRow + 2, column].CellType = pairType;
                            if (j == 0)
                            {
                                AddTableSheet(sheet.SheetName);
                            }
                        }
                    }
                    // Advances by one row only. The column headings therefore land on row 4, over
                    // the pair labels, and row 5 with its combo boxes becomes the row the optional
                    // block below fills.
                    currentRow++;
                }
                else if (isDimension)
                {
                    // Dimension branch: the sheet widens to 511 columns, and AddMemberHeader
                    // writes one row per member and moves currentRow past them, so the headings
                    // row comes directly after the last member row.
                    sheet.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                    sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
                    sheet.ColumnCount = FirstPeriodColumn + MaxColumns;
                    AddMemberHeader(sheet, conceptCode);
                }
                // Column headings row. Its texts in FirstPeriodColumn and SecondPeriodColumn are
                // the labels Generate compares against to tell first-period from second-period
                // columns. ExportFile and ExpandSheets find this row by the title-column heading.
                sheet.Rows[currentRow].Locked = true;
                sheet.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                sheet.Rows[currentRow].BackColor = Color.FromArgb(79, 129, 189);
                sheet.Rows[currentRow].ForeColor = Color.White;
                sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
                sheet.Cells[currentRow, CodeColumn].Value = StringTable.Get(2103601203);
                sheet.Cells[currentRow, LabelColumn].Value = StringTable.Get(2103601172);
                sheet.Cells[currentRow, LevelColumn].Value = StringTable.Get(2103631499);
                sheet.Cells[currentRow, ValueColumn].Value = StringTable.Get(2103631515);
                sheet.Cells[currentRow, TypeColumn].Value = StringTable.Get(2103592428);
                sheet.Cells[currentRow, TitleColumn].Value = StringTable.Get(2103621533);
                sheet.Cells[currentRow, FirstPeriodColumn].Value = StringTable.Get(2103461888);
                sheet.Cells[currentRow, SecondPeriodColumn].Value = StringTable.Get(2103461909);
                sheet.Cells[currentRow, FirstPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                sheet.Cells[currentRow, SecondPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                sheet.Rows[currentRow].Height = 24;
                currentRow++;
                // When the definition's flag column is true an extra bold row follows, holding a
                // code text, the definition's value and a fixed title.
                if (ValueConverter.ToBool(row[StringTable.Get(2103593644)]))
                {
                    sheet.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
                    sheet.Cells[currentRow, CodeColumn].Value = StringTable.Get(2103599654);
                    sheet.Cells[currentRow, ValueColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103631515)]);
                    sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
                    sheet.Cells[currentRow, TitleColumn].Value = StringTable.Get(2103462010);
                    currentRow++;
                }
                // Concept rows begin at level 0 under this definition's id.
                AddConceptRows(sheet, definitions, ValueConverter.ToStr(row[StringTable.Get(2103617112)]), 0, isTable, isDimension, conceptCode);
                sheet.Columns[FirstPeriodColumn].Width = 125;
                sheet.Columns[SecondPeriodColumn].Width = 125;
                // Protection leaves only unlocked cells editable; debugMode would leave the sheet
                // open.
                sheet.Protect = !debugMode;
            }
        }
    }

    /// <summary>
    /// Writes the member rows of a dimension sheet, one per member of the dimension, each with 250
    /// two-column entry slots, and records each member's hierarchy on the hidden member sheet. It
    /// shares currentRow with AddSheets and the definitionRow and definitionColumn cursors with
    /// AddMemberTree.
    /// </summary>
    private void AddMemberHeader(SheetView sheet, string dimension)
    {
        string sheetName = sheet.SheetName;
        // The first pair is hidden here, and FormatSheets hides every column from 13 on, so member
        // columns stay out of sight until ExpandSheets shows the ones it fills; Generate reads
        // only visible columns on dimension sheets.
        sheet.Columns[FirstPeriodColumn].Visible = false;
        sheet.Columns[SecondPeriodColumn].Visible = false;
        SheetView memberSheet = spread.Sheets[StringTable.Get(2103593240)];
        DataTable mappings = Data.GetMappings();
        DataRow[] dimensionRows = mappings.Select(StringTable.Get(2103576918) + SqlEscaper.Escape(dimension) + StringTable.Get(2103599985));
        // A dimension with no mapping rows gets no member rows; the headings row then follows the
        // title directly.
        if (dimensionRows.Length < 1)
        {
            return;
        }
        DataRow[] members = null;
        // Uses the member list of the first dimension row that has any members. If none has,
        // members keeps the empty result of the last lookup and the loop below writes nothing.
        for (int i = 0; i < dimensionRows.Length; i++)
        {
            members = mappings.Select(StringTable.Get(2103703042) + SqlEscaper.Escape(ValueConverter.ToStr(dimensionRows[i][StringTable.Get(2103617112)])) + StringTable.Get(2103703057));
            if (members.Length > 0)
            {
                break;
            }
        }
        for (int m = 0; m < members.Length; m++)
        {
            sheet.Rows[currentRow].Locked = true;
            // The default member for this member decides the layout: without one, the slots are
            // numbered placeholders; with one, the member's hierarchy goes to the member sheet.
            DataRow defaultRow = Data.FindFirstRow(mappings, StringTable.Get(2103703042) + SqlEscaper.Escape(ValueConverter.ToStr(members[m][StringTable.Get(2103617112)])) + StringTable.Get(2103703164));
            sheet.Cells[currentRow, CodeColumn].Value = ValueConverter.ToStr(members[m][StringTable.Get(2103577870)]);
            // TypeColumn (index 4) gets the member-sheet name as a marker; ExpandSheets walks
            // upward from the headings row while column 4 holds this text to find the first member
            // row.
            sheet.Cells[currentRow, TypeColumn].Value = StringTable.Get(2103593240);
            sheet.Cells[currentRow, LabelColumn].Value = ValueConverter.ToStr(members[m][StringTable.Get(2103611175)]);
            sheet.Cells[currentRow, TitleColumn].Value = ValueConverter.ToStr(members[m][StringTable.Get(2103602881)]);
            sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
            sheet.Rows[currentRow].BackColor = Color.Orange;
            // When the default row has both flags set, ValueColumn shows a prefix text plus the
            // default member's label.
            if (defaultRow != null && ValueConverter.ToBool(defaultRow[StringTable.Get(2103703221)]) && ValueConverter.ToBool(defaultRow[StringTable.Get(2103462071)]))
            {
                sheet.Cells[currentRow, ValueColumn].Value = StringTable.Get(2103703467) + ValueConverter.ToStr(defaultRow[StringTable.Get(2103602881)]);
            }
            // 250 slots of two columns from column 11; every slot cell is unlocked so a member can
            // be entered even on a protected sheet.
            for (int j = 0; j < MaxColumns / 2; j++)
            {
                int column = FirstPeriodColumn + j * 2;
                sheet.Cells[currentRow, column].Border = new FarPoint.Win.LineBorder(Color.Black, 2);
                sheet.Cells[currentRow, column].ColumnSpan = 2;
                // Without a default member each slot shows a prefix and its 1-based number, for
                // example 3 for the third slot; ExpandSheets later parses that number to choose a
                // column pair.
                if (defaultRow == null)
                {
                    sheet.Cells[currentRow, column].Value = StringTable.Get(2103704776) + (j + 1);
                }
                sheet.Cells[currentRow, column].Locked = false;
                sheet.Cells[currentRow, column].HorizontalAlignment = CellHorizontalAlignment.Right;
                // The first and second labels go only into the row below the last member, which
                // AddSheets then turns into the headings row.
                if (m == members.Length - 1)
                {
                    sheet.Cells[currentRow + 1, column].Value = StringTable.Get(2103461888);
                    sheet.Cells[currentRow + 1, column + 1].Value = StringTable.Get(2103461909);
                    sheet.Cells[currentRow + 1, column].HorizontalAlignment = CellHorizontalAlignment.Right;
                    sheet.Cells[currentRow + 1, column + 1].HorizontalAlignment = CellHorizontalAlignment.Right;
                }
                sheet.Columns[column].Width = 125;
                sheet.Columns[column + 1].Width = 125;
            }
            // Each member's hierarchy starts at member-sheet row 2, or row 3 when a default label
            // takes row 2.
            definitionRow = 2;
            if (defaultRow == null)
            {
                currentRow++;
            }
            else
            {
                // Member-sheet column layout: row 0 holds the sheet name, a separator and the
                // member's 1-based row, and row 1 holds the member label. The optional default and
                // the tree rows follow.
                memberSheet.Cells[0, definitionColumn].Value = sheetName + StringTable.Get(2103602578) + (currentRow + 1);
                memberSheet.Cells[1, definitionColumn].Value = ValueConverter.ToStr(members[m][StringTable.Get(2103602881)]);
                if (ValueConverter.ToBool(defaultRow[StringTable.Get(2103611301)]) && ValueConverter.ToBool(defaultRow[StringTable.Get(2103576610)]))
                {
                    memberSheet.Cells[2, definitionColumn].Value = StringTable.Get(2103703467) + ValueConverter.ToStr(defaultRow[StringTable.Get(2103602881)]);
                    definitionRow = 3;
                }
                AddMemberTree(memberSheet, ValueConverter.ToStr(defaultRow[StringTable.Get(2103617112)]), 0);
                // One member-sheet column per member with a default. No method resets
                // definitionColumn, so columns keep accumulating across all dimension sheets of a
                // build and across builds on the same instance.
                definitionColumn++;
                currentRow++;
            }
        }
    }

    /// <summary>
    /// Depth-first walk under parentId. Each child whose flag column is true is written at
    /// definitionRow, indented 15 spaces per level, so level 2 gives 30 spaces. Every child is
    /// descended into whether written or not, so flagged grandchildren of an unflagged child still
    /// appear.
    /// </summary>
    private void AddMemberTree(SheetView sheet, string parentId, int level)
    {
        DataTable mappings = Data.GetMappings();
        DataRow[] children = mappings.Select(StringTable.Get(2103703042) + SqlEscaper.Escape(parentId) + StringTable.Get(2103703289));
        for (int i = 0; i < children.Length; i++)
        {
            if (ValueConverter.ToBool(children[i][StringTable.Get(2103703221)]))
            {
                sheet.Cells[definitionRow++, definitionColumn].Value = new string(' ', 15 * level) + ValueConverter.ToStr(children[i][StringTable.Get(2103602881)]);
            }
            AddMemberTree(sheet, ValueConverter.ToStr(children[i][StringTable.Get(2103617112)]), level + 1);
        }
    }

    /// <summary>
    /// Writes one row per child of parentId and recurses for deeper levels, filling the hidden
    /// columns so values can later be read back from the sheet alone. Each row becomes a link to a
    /// nested dimension sheet, a link to a nested table sheet, or an ordinary row with locks, cell
    /// types, totals and formula fragments. currentRow is the shared write cursor; nested AddSheets
    /// calls reset it, so it is saved and restored around them.
    /// </summary>
    private void AddConceptRows(SheetView sheet, DataTable definitions, string parentId, int level, bool isTable, bool isDimension, string dimension)
    {
        DataRow[] rows = null;
        if (isDimension)
        {
            // On dimension sheets the filter also requires the dimension code, so only that
            // dimension's concepts appear.
            rows = definitions.Select(StringTable.Get(2103462337) + SqlEscaper.Escape(parentId) + StringTable.Get(2103462024) + SqlEscaper.Escape(dimension) + StringTable.Get(2103701775));
        }
        else
        {
            rows = definitions.Select(StringTable.Get(2103462337) + SqlEscaper.Escape(parentId) + StringTable.Get(2103599985));
        }
        for (int i = 0; i < rows.Length; i++)
        {
            DataRow row = rows[i];
            sheet.Rows[currentRow].VerticalAlignment = CellVerticalAlignment.Center;
            // Rows with this flag are highlighted and drawn bold, and their type is left out of
            // the status text.
            if (ValueConverter.ToBool(row[StringTable.Get(2103599793)]))
            {
                sheet.Rows[currentRow].BackColor = Color.FromArgb(197, 217, 241);
            }
            // Font size shrinks with depth: 11 at level 0, 10 at level 1, 9 at level 2 and 8.5
            // from level 3 on.
            if (level == 0)
            {
                sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 11f, ValueConverter.ToBool(row[StringTable.Get(2103599793)]) ? FontStyle.Bold : FontStyle.Regular);
            }
            else if (level == 1)
            {
                sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 10f, ValueConverter.ToBool(row[StringTable.Get(2103599793)]) ? FontStyle.Bold : FontStyle.Regular);
            }
            else if (level == 2)
            {
                sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 9f, ValueConverter.ToBool(row[StringTable.Get(2103599793)]) ? FontStyle.Bold : FontStyle.Regular);
            }
            else
            {
                sheet.Rows[currentRow].Font = new Font(FontFamily.GenericSansSerif, 8.5f, ValueConverter.ToBool(row[StringTable.Get(2103599793)]) ? FontStyle.Bold : FontStyle.Regular);
            }
            sheet.Cells[currentRow, TitleColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103602881)]);
            // Indent is 15 per level, so a level-2 title is indented 30.
            sheet.Cells[currentRow, TitleColumn].TextIndent = level * 15;
            EditBaseCellType wrapType = new EditBaseCellType();
            wrapType.WordWrap = true;
            sheet.Cells[currentRow, TitleColumn].CellType = wrapType;
            // Height becomes the wrapped text's preferred height plus 5, but never less than 20.
            sheet.Rows[currentRow].Height = sheet.Rows[currentRow].GetPreferredHeight() + 5;
            sheet.Rows[currentRow].Height = sheet.Rows[currentRow].Height < 20 ? 20 : sheet.Rows[currentRow].Height;
            // Rules are matched on the concept code after three text replacements, so the code's
            // form here has to match the rule table's.
            DataRow[] rules = ruleTable.Select(StringTable.Get(2103621574) + SqlEscaper.Escape(ValueConverter.ToStr(row[StringTable.Get(2103577870)]).Replace(StringTable.Get(2103596943), StringTable.Get(2103598636)).Replace(StringTable.Get(2103596990), StringTable.Get(2103598627)).Replace(StringTable.Get(2103598713), StringTable.Get(2103598703))) + StringTable.Get(2103599985));
            // The status column collects an optional prefixed value, the type for unflagged rows,
            // and a rules heading followed by each rule text. One suffix per locked period comes
            // last.
            string status = string.Empty;
            if (!ValueConverter.IsEmpty(row[StringTable.Get(2103621533)]))
            {
                status = status + StringTable.Get(2103621619) + ValueConverter.ToStr(row[StringTable.Get(2103621533)]) + StringTable.Get(2103703519);
            }
            if (!ValueConverter.IsEmpty(row[StringTable.Get(2103592428)]) && !ValueConverter.ToBool(row[StringTable.Get(2103599793)]))
            {
                status = status + StringTable.Get(2103462123) + ValueConverter.ToStr(row[StringTable.Get(2103592428)]) + StringTable.Get(2103703519);
            }
            if (rules.Length > 0)
            {
                status += StringTable.Get(2103621594);
            }
            for (int r = 0; r < rules.Length; r++)
            {
                status = status + ValueConverter.ToStr(rules[r][StringTable.Get(2103621171)]) + StringTable.Get(2103590934);
            }
            bool lockFirst = false;
            bool lockSecond = false;
            // Period locking applies only to rows that carry neither this flag nor the table flag;
            // those rows are handled by their own branches below.
            if (!ValueConverter.ToBool(row[StringTable.Get(2103617932)]) && !ValueConverter.ToBool(row[StringTable.Get(2103599746)]))
            {
                // ShouldIncludeItem answers per period, true for the first and false for the
                // second, whether the concept may be entered there; a false answer locks that
                // period.
                lockFirst = !Data.ShouldIncludeItem(ValueConverter.ToStr(row[StringTable.Get(2103577870)]), ValueConverter.ToStr(row[StringTable.Get(2103597177)]), true);
                lockSecond = !Data.ShouldIncludeItem(ValueConverter.ToStr(row[StringTable.Get(2103577870)]), ValueConverter.ToStr(row[StringTable.Get(2103597177)]), false);
                // On report and table sheets a row with a value in this definition column is
                // locked in both periods.
                if (!isDimension && !ValueConverter.IsEmpty(row[StringTable.Get(2103593230)]))
                {
                    lockFirst = true;
                    lockSecond = true;
                }
                // secondOfPair alternates per column, so offsets 0, 2, 4 from FirstPeriodColumn
                // follow lockFirst and offsets 1, 3, 5 follow lockSecond; column 13 is a
                // first-period cell and column 14 a second-period cell. Cells are only ever locked
                // here, never unlocked, and each locked cell turns grey.
                bool secondOfPair = false;
                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                {
                    if (secondOfPair && lockSecond)
                    {
                        sheet.Cells[currentRow, col].Locked = true;
                    }
                    else if (!secondOfPair)
                    {
                        if (lockFirst)
                        {
                            sheet.Cells[currentRow, col].Locked = true;
                        }
                    }
                    if (sheet.Cells[currentRow, col].Locked)
                    {
                        sheet.Cells[currentRow, col].BackColor = Color.FromArgb(191, 191, 191);
                    }
                    secondOfPair = !secondOfPair;
                }
            }
            if (lockFirst)
            {
                status += StringTable.Get(2103462137);
            }
            if (lockSecond)
            {
                status += StringTable.Get(2103462694);
            }
            sheet.Cells[currentRow, StatusColumn].Value = status;
            sheet.Cells[currentRow, TitleColumn].Locked = true;
            // The hidden columns receive the concept's code, label, level, value and type, which
            // Generate and ExportFile use to rebuild and match value rows.
            sheet.Cells[currentRow, CodeColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103577870)]);
            sheet.Cells[currentRow, LabelColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103601172)]);
            sheet.Cells[currentRow, LevelColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103597177)]);
            sheet.Cells[currentRow, ValueColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103631515)]);
            sheet.Cells[currentRow, TypeColumn].Value = ValueConverter.ToStr(row[StringTable.Get(2103592428)]);
            // For dimension rows ValueColumn is overwritten with the labels of the member ids
            // listed with '|' separators, each label followed by a separator text; ids not found
            // in the mappings are dropped.
            if (isDimension)
            {
                string[] memberIds = ValueConverter.ToStr(row[StringTable.Get(2103601661)]).Trim(' ', '|').Split('|');
                string memberLabels = string.Empty;
                for (int k = 0; k < memberIds.Length; k++)
                {
                    memberIds[k] = memberIds[k].Trim();
                    if (memberIds[k] != string.Empty)
                    {
                        DataRow member = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103576918) + SqlEscaper.Escape(memberIds[k]) + StringTable.Get(2103599985));
                        if (member != null)
                        {
                            memberLabels = memberLabels + ValueConverter.ToStr(member[StringTable.Get(2103602881)]) + StringTable.Get(2103606251);
                        }
                    }
                }
                sheet.Cells[currentRow, ValueColumn].Value = memberLabels.Trim('|');
            }
            // Dimension-link branch, chosen by a lowercase comparison of one definition column.
            // The mapping is searched in four steps: exact code and member, an alternative filter,
            // then both again with the member code's last character removed. Only a hit on the
            // alternative filter replaces memberCode with the mapping's value. If all four fail,
            // continue skips the rest, including the row increment, so the next concept overwrites
            // this row.
            if (ValueConverter.ToStr(row[StringTable.Get(2103593603)]).ToLower() == StringTable.Get(2103617620))
            {
                string memberCode = ValueConverter.ToStr(row[StringTable.Get(2103597177)]);
                DataRow mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103599972) + ValueConverter.ToStr(row[StringTable.Get(2103577870)]) + StringTable.Get(2103618395) + memberCode + StringTable.Get(2103599786));
                if (mapping == null)
                {
                    mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103599972) + SqlEscaper.Escape(ValueConverter.ToStr(row[StringTable.Get(2103577870)])) + StringTable.Get(2103702696) + SqlEscaper.Escape(memberCode) + StringTable.Get(2103623194));
                    if (mapping == null)
                    {
                        mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103599972) + SqlEscaper.Escape(ValueConverter.ToStr(row[StringTable.Get(2103577870)])) + StringTable.Get(2103462674) + SqlEscaper.Escape(memberCode.Substring(0, memberCode.Length - 1)) + StringTable.Get(2103599786));
                        if (mapping == null)
                        {
                            mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103599972) + SqlEscaper.Escape(ValueConverter.ToStr(row[StringTable.Get(2103577870)])) + StringTable.Get(2103702696) + SqlEscaper.Escape(memberCode.Substring(0, memberCode.Length - 1)) + StringTable.Get(2103623194));
                        }
                        if (mapping == null)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        memberCode = ValueConverter.ToStr(mapping[StringTable.Get(2103597177)]);
                    }
                }
                // currentRow is parked at 0 while AddSheets builds the dimension sheet, then
                // restored so this sheet continues at the same row.
                int savedRow = currentRow;
                currentRow = 0;
                // Of the definitions matching the mapping, the one whose column equals this row's
                // member code is preferred; otherwise the first match is used.
                DataRow[] dimensionRows = definitions.Select(StringTable.Get(2103599972) + SqlEscaper.Escape(ValueConverter.ToStr(mapping[StringTable.Get(2103618479)])) + StringTable.Get(2103599985));
                DataRow dimensionRow = dimensionRows[0];
                for (int k = 0; k < dimensionRows.Length; k++)
                {
                    if (ValueConverter.ToStr(row[StringTable.Get(2103597177)]) == ValueConverter.ToStr(dimensionRows[k][StringTable.Get(2103603637)]))
                    {
                        dimensionRow = dimensionRows[k];
                        break;
                    }
                }
                AddSheets(new DataRow[] { dimensionRow }, definitions, false, true, ValueConverter.ToStr(row[StringTable.Get(2103577870)]), memberCode, ValueConverter.ToStr(row[StringTable.Get(2103602881)]));
                currentRow = savedRow;
                // The first-period cell shows the new sheet's name and gets a link entry;
                // lastDimensionSheet was set by the AddSheets call just made.
                AddLink(sheet.Cells[currentRow, FirstPeriodColumn], StringTable.Get(2103635177), lastDimensionSheet);
                sheet.Cells[currentRow, FirstPeriodColumn].Value = lastDimensionSheet;
                sheet.Rows[currentRow].BackColor = Color.Orange;
                currentRow++;
            }
            else
            {
                // Rows with this flag are greyed and fully locked and get no cell types.
                if (ValueConverter.ToBool(row[StringTable.Get(2103617932)]))
                {
                    sheet.Rows[currentRow].BackColor = Color.FromArgb(234, 234, 234);
                    sheet.Rows[currentRow].Locked = true;
                }
                else if (ValueConverter.ToBool(row[StringTable.Get(2103599746)]))
                {
                    sheet.Rows[currentRow].BackColor = Color.FromArgb(215, 228, 188);
                    string tableSheetName = MakeSheetName(ValueConverter.ToStr(row[StringTable.Get(2103599993)]));
                    AddLink(sheet.Cells[currentRow, FirstPeriodColumn], StringTable.Get(2103462756), tableSheetName);
                    sheet.Cells[currentRow, FirstPeriodColumn].ColumnSpan = 2;
                    sheet.Cells[currentRow, FirstPeriodColumn].Value = tableSheetName;
                    sheet.Cells[currentRow, FirstPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Center;
                    sheet.Rows[currentRow].Locked = true;
                    int tableSavedRow = currentRow;
                    currentRow = 0;
                    AddSheets(new DataRow[] { row }, definitions, true, false, string.Empty, string.Empty, string.Empty);
                    currentRow = tableSavedRow;
                }
                else
                {
                    // Ordinary branch: the ordering row is found through the ordering table's
                    // primary key.
                    DataRow ordering = Data.GetOrdering().Rows.Find(ValueConverter.ToInt(row[StringTable.Get(2103617949)]));
                    bool isTotal = false;
                    if (ordering != null)
                    {
                        // The link entry is filled only for keys BuildWorkbook seeded and only on
                        // non-dimension sheets. Its value is a prefix text, the sheet name, a text
                        // and the 1-based row, so row index 9 contributes 10.
                        if (!isDimension && linkFormulas.ContainsKey(string.Concat(isDimension, ValueConverter.ToStr(ordering[StringTable.Get(2103601290)]))))
                        {
                            linkFormulas[string.Concat(isDimension, ValueConverter.ToStr(ordering[StringTable.Get(2103601290)]))] = string.Concat(StringTable.Get(2103599985), sheet.SheetName, StringTable.Get(2103462768), currentRow + 1);
                        }
                        // A row with a parent feeds the parent's totals. sumFormulas gains a
                        // fragment of prefix text, ordering weight, a text, 1-based row and a
                        // suffix, whose placeholder ApplyFormulas later replaces per column.
                        // calcFormulas gains this row's FormulaColumn label, row and a separator.
                        // Both are keyed by isDimension plus parent code, as in "False" + code.
                        if (ValueConverter.ToInt(ordering[StringTable.Get(2103631611)]) > 0)
                        {
                            string parentKey = string.Concat(isDimension, ValueConverter.ToStr(ordering[StringTable.Get(2103631611)]));
                            string existing = string.Empty;
                            sumFormulas.TryGetValue(parentKey, out existing);
                            sumFormulas[parentKey] = string.Concat(ValueConverter.ToStr(existing), StringTable.Get(2103636239), ValueConverter.ToDouble(ordering[StringTable.Get(2103578152)]), StringTable.Get(2103462782), currentRow + 1, StringTable.Get(2103462725));
                            calcFormulas.TryGetValue(parentKey, out existing);
                            calcFormulas[parentKey] = string.Concat(ValueConverter.ToStr(existing), sheet.Columns[FormulaColumn].Label, currentRow + 1, StringTable.Get(2103601467));
                            string formula = string.Empty;
                            // The row's own FormulaColumn formula joins one term per period column
                            // below MaxCalcColumns. On a 13-column ordinary sheet only columns 11
                            // and 12 contribute, and the trim strips '+' and spaces from both
                            // ends.
                            for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                            {
                                if (col < MaxCalcColumns)
                                {
                                    formula = string.Concat(formula, StringTable.Get(2103462738), sheet.Columns[col].Label, currentRow + 1, StringTable.Get(2103462751));
                                }
                            }
                            formula = formula.Trim('+', ' ');
                            sheet.Cells[currentRow, FormulaColumn].Formula = formula;
                        }
                        // A total row registers its cell as sheet name, a text, the 1-based row, a
                        // text and FirstPeriodColumn + 1 = 12, the form FindCell parses;
                        // ApplyFormulas writes the summed formula there. FlagColumn = 1 makes
                        // Generate skip the row in a full run unless FormulaColumn holds a value
                        // above 0.
                        if (ValueConverter.ToBool(ordering[StringTable.Get(2103601484)]))
                        {
                            totalCells[string.Concat(isDimension, ValueConverter.ToStr(ordering[StringTable.Get(2103601290)]))] = string.Concat(sheet.SheetName, StringTable.Get(2103602563), currentRow + 1, StringTable.Get(2103602570), FirstPeriodColumn + 1);
                            sheet.Cells[currentRow, FlagColumn].Value = 1;
                            isTotal = true;
                            // With this ordering flag the total gets a magenta style and stays
                            // editable; otherwise it is cyan and the whole row is locked.
                            if (ValueConverter.ToBool(ordering[StringTable.Get(2103601570)]))
                            {
                                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                                {
                                    sheet.Cells[currentRow, col].Border = new FarPoint.Win.LineBorder(Color.FromArgb(179, 92, 131), 1, false, true, false, false);
                                    sheet.Cells[currentRow, col].BackColor = Color.FromArgb(254, 236, 244);
                                }
                            }
                            else
                            {
                                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                                {
                                    sheet.Cells[currentRow, col].Border = new FarPoint.Win.LineBorder(Color.DarkCyan, 1, false, true, false, false);
                                    sheet.Cells[currentRow, col].BackColor = Color.LightCyan;
                                }
                                sheet.Rows[currentRow].Locked = true;
                            }
                        }
                        // A second kind of total, always keyed with False: the row is locked and
                        // its period cells greyed. Its title cell gets a link entry whose returned
                        // target reference is stored, so ApplyFormulas can write a label reference
                        // into the link sheet.
                        if (ValueConverter.ToInt(ordering[StringTable.Get(2103631579)]) > 0)
                        {
                            sheet.Cells[currentRow, FlagColumn].Value = 1;
                            totalCells[string.Concat(false, ValueConverter.ToStr(ordering[StringTable.Get(2103601290)]))] = string.Concat(sheet.SheetName, StringTable.Get(2103602563), currentRow + 1, StringTable.Get(2103602570), FirstPeriodColumn + 1);
                            totalLabelCells[string.Concat(false, ValueConverter.ToStr(ordering[StringTable.Get(2103601290)]))] = AddLink(sheet.Cells[currentRow, TitleColumn], StringTable.Get(2103623458), string.Empty);
                            sheet.Rows[currentRow].Locked = true;
                            sheet.Cells[currentRow, FirstPeriodColumn].BackColor = Color.FromArgb(234, 234, 234);
                            sheet.Cells[currentRow, SecondPeriodColumn].BackColor = Color.FromArgb(234, 234, 234);
                        }
                    }
                    // Non-total rows get a cell type in every period column according to the type
                    // name. Numbers get two decimals, limited to 0 to 100 for two kinds and to
                    // plus or minus 9.99999999999999E+12 otherwise. Other kinds get a two-item
                    // choice, a date with a fixed format, or text kept off-sheet.
                    if (!isTotal)
                    {
                        string typeName = ValueConverter.ToStr(row[StringTable.Get(2103618343)]);
                        if (ReportBuilder.IsKnownKind(typeName))
                        {
                            if (ReportBuilder.IsNumericTypeName(typeName))
                            {
                                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                                {
                                    NumberCellType numberType = new NumberCellType();
                                    numberType.DecimalPlaces = 2;
                                    if (ReportBuilder.IsTokenKind(typeName) || ReportBuilder.IsMarkerKind(typeName))
                                    {
                                        numberType.MaximumValue = 100d;
                                        numberType.MinimumValue = 0d;
                                    }
                                    else
                                    {
                                        numberType.MaximumValue = 9.99999999999999E+12;
                                        numberType.MinimumValue = -9.99999999999999E+12;
                                    }
                                    sheet.Cells[currentRow, col].CellType = numberType;
                                }
                            }
                            else if (ReportBuilder.IsFixedKind(typeName))
                            {
                                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                                {
                                    ComboBoxCellType choiceType = new ComboBoxCellType();
                                    choiceType.Items = new string[] { StringTable.Get(2103595352), StringTable.Get(2103595429) };
                                    sheet.Cells[currentRow, col].CellType = choiceType;
                                }
                            }
                            else if (ReportBuilder.IsOptionKind(typeName))
                            {
                                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                                {
                                    DateTimeCellType dateType = new DateTimeCellType();
                                    dateType.DateTimeFormat = DateTimeFormat.UserDefined;
                                    dateType.UserDefinedFormat = StringTable.Get(2103586083);
                                    sheet.Cells[currentRow, col].CellType = dateType;
                                }
                            }
                            else if (ReportBuilder.IsFlagKind(typeName))
                            {
                                // Text-kind cells do not hold the text. Each unlocked cell gets a
                                // text-sheet row, stores a reference to that row's column 2, is
                                // locked and gets a link entry. ReadLinkedText and FillTextBlock
                                // go through that reference.
                                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                                {
                                    if (!sheet.Cells[currentRow, col].Locked)
                                    {
                                        Cell textCell = AddTextCell(sheet.Cells[currentRow, col], ValueConverter.ToStr(row[StringTable.Get(2103577870)]));
                                        sheet.Cells[currentRow, col].Value = GetCellReference(textCell, true);
                                        sheet.Cells[currentRow, col].Locked = true;
                                        AddLink(sheet.Cells[currentRow, col], StringTable.Get(2103462822), GetCellAddress(textCell));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other type names are looked up as enumerations, and the
                            // enumeration's choices are split on a separator text.
                            DataRow enumeration = FindRow(Data.GetEnumerations(), StringTable.Get(2103620528) + typeName + StringTable.Get(2103599985));
                            if (enumeration != null && (ReportBuilder.IsContainsKind(ValueConverter.ToStr(enumeration[StringTable.Get(2103595056)])) || typeName == StringTable.Get(2103620487)))
                            {
                                string[] choices = ValueConverter.ToStr(enumeration[StringTable.Get(2103620509)]).Split(new string[] { StringTable.Get(2103595014) }, StringSplitOptions.None);
                                for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                                {
                                    // One special type name always goes to the list sheet instead
                                    // of a combo. Other enumerations get a combo, and when their
                                    // choices joined with another text exceed 254 characters the
                                    // cell is also recorded on the list sheet.
                                    if (typeName == StringTable.Get(2103620487))
                                    {
                                        AddListCell(sheet.Cells[currentRow, col], typeName);
                                    }
                                    else
                                    {
                                        ComboBoxCellType listType = new ComboBoxCellType();
                                        listType.Items = choices;
                                        sheet.Cells[currentRow, col].CellType = listType;
                                        if (ValueConverter.ToStr(enumeration[StringTable.Get(2103620509)]).Replace(StringTable.Get(2103595014), StringTable.Get(2103603319)).Length > 254)
                                        {
                                            AddListCell(sheet.Cells[currentRow, col], typeName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Total rows receive only the numeric cell type, with the same ranges as
                        // above; their value comes from ApplyFormulas.
                        string totalTypeName = ValueConverter.ToStr(row[StringTable.Get(2103618343)]);
                        if (ReportBuilder.IsNumericTypeName(totalTypeName))
                        {
                            for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                            {
                                NumberCellType totalType = new NumberCellType();
                                totalType.DecimalPlaces = 2;
                                if (ReportBuilder.IsTokenKind(totalTypeName) || ReportBuilder.IsMarkerKind(totalTypeName))
                                {
                                    totalType.MaximumValue = 100d;
                                    totalType.MinimumValue = 0d;
                                }
                                else
                                {
                                    totalType.MaximumValue = 9.99999999999999E+12;
                                    totalType.MinimumValue = -9.99999999999999E+12;
                                }
                                sheet.Cells[currentRow, col].CellType = totalType;
                            }
                        }
                    }
                }
                // Table-link rows do not recurse here because their children go onto the table
                // sheet; every other ordinary row recurses one level deeper on this sheet.
                currentRow++;
                if (!ValueConverter.ToBool(row[StringTable.Get(2103599746)]))
                {
                    AddConceptRows(sheet, definitions, ValueConverter.ToStr(row[StringTable.Get(2103617112)]), level + 1, isTable, isDimension, dimension);
                }
            }
        }
    }

    /// <summary>
    /// Appends one index row at indexRow: the label in column 0, prefixed for table and dimension
    /// sheets and coloured by kind, and the sheet name in column 1.
    /// </summary>
    private void AddIndexEntry(SheetView sheet, string label, bool isTable, bool isDimension)
    {
        SheetView indexSheet = spread.Sheets[StringTable.Get(2103619127)];
        indexSheet.Rows[indexRow].Font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);
        indexSheet.Rows[indexRow].Locked = true;
        indexSheet.Rows[indexRow].Height = 25;
        indexSheet.Rows[indexRow].VerticalAlignment = CellVerticalAlignment.Center;
        if (isTable)
        {
            indexSheet.Cells[indexRow, 0].Value = StringTable.Get(2103462838) + label;
            // Row 3 of a table sheet is its pair-header row; the address of its title cell is
            // recorded on the table-cell sheet.
            AddTableCell(sheet.Cells[3, TitleColumn]);
            indexSheet.Cells[indexRow, 0].ForeColor = Color.Green;
        }
        else if (isDimension)
        {
            indexSheet.Cells[indexRow, 0].Value = StringTable.Get(2103462838) + label;
            indexSheet.Cells[indexRow, 0].ForeColor = Color.DarkMagenta;
        }
        else
        {
            indexSheet.Cells[indexRow, 0].Value = label;
            indexSheet.Cells[indexRow, 0].ForeColor = Color.FromArgb(37, 64, 129);
        }
        indexSheet.Cells[indexRow, 1].Value = sheet.SheetName;
        indexRow++;
    }

    /// <summary>
    /// Appends one row to the link sheet holding the source address, kind and target, growing the
    /// sheet when the cursor reaches its row count. It returns a reference to the row's target cell
    /// in the GetCellReference form, so callers can later overwrite that cell through FindCell.
    /// </summary>
    private string AddLink(Cell cell, string kind, string target)
    {
        SheetView linkSheet = spread.Sheets[StringTable.Get(2103462207)];
        if (linkRow >= linkSheet.RowCount)
        {
            linkSheet.RowCount = linkRow + 1;
        }
        linkSheet.Cells[linkRow, 0].Value = GetCellAddress(cell);
        linkSheet.Cells[linkRow, 1].Value = kind;
        linkSheet.Cells[linkRow, 2].Value = target;
        Cell targetCell = linkSheet.Cells[linkRow, 2];
        linkRow++;
        return GetCellReference(targetCell, true);
    }

    /// <summary>
    /// Records the cell's address on the next table-cell row; this sheet is not grown, so its
    /// default row count bounds the number of entries.
    /// </summary>
    private void AddTableCell(Cell cell)
    {
        SheetView tableCellSheet = spread.Sheets[StringTable.Get(2103462158)];
        tableCellSheet.Cells[tableCellRow, 0].Value = GetCellAddress(cell);
        tableCellRow++;
    }

    /// <summary>
    /// Lists a table sheet's name on the next row of the table-sheet list.
    /// </summary>
    private void AddTableSheet(string sheetName)
    {
        SheetView tableSheetList = spread.Sheets[StringTable.Get(2103462169)];
        tableSheetList.Cells[tableSheetRow, 0].Value = sheetName;
        tableSheetRow++;
    }

    /// <summary>
    /// Records the cell's address and type name on the list sheet, growing it as needed.
    /// </summary>
    private void AddListCell(Cell cell, string typeName)
    {
        SheetView listSheet = spread.Sheets[StringTable.Get(2103462306)];
        if (listRow >= listSheet.RowCount)
        {
            listSheet.RowCount = listRow + 1;
        }
        listSheet.Cells[listRow, 0].Value = GetCellAddress(cell);
        listSheet.Cells[listRow, 1].Value = typeName;
        listRow++;
    }

    /// <summary>
    /// Reserves a text-sheet row: column 0 gets the concept code and column 1 the owning cell's
    /// address. The column-2 cell it returns is where FillTextBlock writes text chunks and
    /// ReadLinkedText starts reading. FillTextBlock finds the row again by matching columns 0 and
    /// 1.
    /// </summary>
    private Cell AddTextCell(Cell cell, string conceptCode)
    {
        if (textRow >= textSheet.RowCount)
        {
            textSheet.RowCount = textRow + 1;
        }
        textSheet.Cells[textRow, 0].Value = conceptCode;
        textSheet.Cells[textRow, 1].Value = GetCellAddress(cell);
        Cell textCell = textSheet.Cells[textRow, 2];
        textRow++;
        return textCell;
    }

    /// <summary>
    /// Resolves what AddConceptRows collected, after every sheet exists. First pass: for each
    /// total, the parent's sum fragments become a formula in every period column, with the
    /// placeholder replaced by that column's label, and the calc fragments become the FormulaColumn
    /// formula. Second pass: for ordering rows matching the BuildWorkbook filter, a filled link
    /// formula replaces the total's formulas and is written as a label reference into its
    /// link-sheet cell.
    /// </summary>
    private void ApplyFormulas()
    {
        foreach (KeyValuePair<string, string> total in totalCells)
        {
            // FindCell gives null for a reference to a missing sheet or a row or column below 1,
            // and such totals are skipped.
            Cell cell = FindCell(total.Value);
            if (cell != null)
            {
                SheetView sheet = cell.Parent.Parent as SheetView;
                // GetMapValue returns an empty string for a parent without children, and then no
                // sum formula is written.
                string formula = GetMapValue(sumFormulas, total.Key).Trim(' ', '+');
                if (formula != string.Empty)
                {
                    for (int col = FirstPeriodColumn; col < sheet.ColumnCount; col++)
                    {
                        sheet.Cells[cell.Row.Index, col].Formula = formula.Replace(StringTable.Get(2103630156), sheet.Columns[col].Label);
                    }
                }
                formula = GetMapValue(calcFormulas, total.Key).Trim('+', ' ');
                if (formula != string.Empty)
                {
                    sheet.Cells[cell.Row.Index, FormulaColumn].Formula = formula;
                }
            }
        }
        foreach (DataRow ordering in Data.GetOrdering().Select(StringTable.Get(2103462298)))
        {
            // Total and label cells are looked up under the False key. The link formula is looked
            // up by a different ordering column, so a total can take its value from another
            // concept's row.
            Cell totalCell = FindCell(GetMapValue(totalCells, string.Concat(false, ValueConverter.ToStr(ordering[StringTable.Get(2103601290)]))));
            Cell labelCell = FindCell(GetMapValue(totalLabelCells, string.Concat(false, ValueConverter.ToStr(ordering[StringTable.Get(2103601290)]))));
            if (totalCell != null)
            {
                SheetView totalSheet = totalCell.Parent.Parent as SheetView;
                string link = GetMapValue(linkFormulas, string.Concat(false, ValueConverter.ToStr(ordering[StringTable.Get(2103601302)])));
                if (link != string.Empty)
                {
                    if (labelCell != null)
                    {
                        // For the label, the placeholder becomes TitleColumn's label and one text
                        // is removed, so the link-sheet cell holds a reference to the linked row's
                        // title.
                        labelCell.Value = link.Replace(StringTable.Get(2103630156), totalSheet.Columns[TitleColumn].Label).Replace(StringTable.Get(2103599985), string.Empty);
                    }
                    for (int col = FirstPeriodColumn; col < totalSheet.ColumnCount; col++)
                    {
                        totalSheet.Cells[totalCell.Row.Index, col].Formula = link.Replace(StringTable.Get(2103630156), totalSheet.Columns[col].Label);
                        totalSheet.Cells[totalCell.Row.Index, FormulaColumn].Formula = link.Replace(StringTable.Get(2103630156), totalSheet.Columns[FormulaColumn].Label);
                    }
                }
            }
        }
    }

    /// <summary>
    /// From sheet 7 on, every sheet gets exactly 300 columns, which widens 13- and 211-column
    /// sheets and trims 511-column dimension sheets. All columns except 10, 11 and 12 are then
    /// hidden unless debugMode is set. The text sheet is appended after this runs, so it is
    /// unaffected.
    /// </summary>
    private void FormatSheets()
    {
        for (int i = FirstSummarySheet; i < spread.Sheets.Count; i++)
        {
            SheetView sheet = spread.Sheets[i];
            sheet.ColumnCount = 300;
            for (int col = 0; col < TitleColumn; col++)
            {
                sheet.Columns[col].Visible = debugMode;
            }
            for (int col = SecondPeriodColumn + 1; col < sheet.Columns.Count; col++)
            {
                sheet.Columns[col].Visible = debugMode;
            }
        }
    }

    /// <summary>
    /// Loads the tables a full Generate run needs and builds empty valueTable and
    /// dimensionValueTable schemas. The period query must return at least one row: row 0 is the
    /// first period and row 1, if present, the second.
    /// </summary>
    private void LoadTables(string reportId, string companyId)
    {
        string query = StringTable.Get(2103462784) + SqlEscaper.Escape(reportId) + StringTable.Get(2103627833);
        reportTable = database.QueryTable(query);
        query = StringTable.Get(2103462483) + SqlEscaper.Escape(companyId) + StringTable.Get(2103627929);
        periodTable = database.QueryTable(query);
        firstPeriod = ValueConverter.ToStr(periodTable.Rows[0][StringTable.Get(2103592004)]);
        if (periodTable.Rows.Count > 1)
        {
            secondPeriod = ValueConverter.ToStr(periodTable.Rows[1][StringTable.Get(2103592004)]);
        }
        else
        {
            secondPeriod = string.Empty;
        }
        // Preview turns the second period into priorPeriod and deletes its row, so value columns
        // below exist for the first period only and Generate skips second-period cells.
        if (Preview)
        {
            priorPeriod = secondPeriod;
            secondPeriod = string.Empty;
            if (periodTable.Rows.Count > 1)
            {
                periodTable.Rows[1].Delete();
            }
            periodTable.AcceptChanges();
        }
        query = StringTable.Get(2103465262);
        scaleTable = database.QueryTable(query);
        // Three fixed rows are placed at positions 0, 1 and 2, ahead of the queried scale rows,
        // with 100, 0 and 2 in the second column.
        DataRow scaleRow = scaleTable.NewRow();
        scaleRow[StringTable.Get(2103628603)] = StringTable.Get(2103628559);
        scaleRow[StringTable.Get(2103628574)] = 100;
        scaleTable.Rows.InsertAt(scaleRow, 0);
        scaleRow = scaleTable.NewRow();
        scaleRow[StringTable.Get(2103628603)] = StringTable.Get(2103628657);
        scaleRow[StringTable.Get(2103628574)] = 0;
        scaleTable.Rows.InsertAt(scaleRow, 1);
        scaleRow = scaleTable.NewRow();
        scaleRow[StringTable.Get(2103628603)] = StringTable.Get(2103628624);
        scaleRow[StringTable.Get(2103628574)] = 2;
        scaleTable.Rows.InsertAt(scaleRow, 2);
        query = StringTable.Get(2103628722);
        unitTable = database.QueryTable(query);
        query = StringTable.Get(2103628364) + SqlEscaper.Escape(companyId) + StringTable.Get(2103599985);
        companyTable = database.QueryTable(query);
        // Without a prior period one plain note query is used; with one, two company- and
        // period-specific queries are run and merged.
        if (priorPeriod == string.Empty)
        {
            query = StringTable.Get(2103465310);
            noteTable = database.QueryTable(query);
        }
        else
        {
            query = StringTable.Get(2103465375) + SqlEscaper.Escape(companyId) + StringTable.Get(2103465431) + SqlEscaper.Escape(companyId) + StringTable.Get(2103664245) + SqlEscaper.Escape(priorPeriod) + StringTable.Get(2103657230);
            noteTable = database.QueryTable(query);
            query = StringTable.Get(2103465375) + SqlEscaper.Escape(companyId) + StringTable.Get(2103465064) + SqlEscaper.Escape(companyId) + StringTable.Get(2103664245) + SqlEscaper.Escape(priorPeriod) + StringTable.Get(2103657230);
            DataTable priorNotes = database.QueryTable(query);
            noteTable.Merge(priorNotes);
        }
        query = StringTable.Get(2103593187);
        scriptTable = database.QueryTable(query);
        query = StringTable.Get(2103465089);
        cellTable = database.QueryTable(query);
        // Company row 0 supplies the currency and decimal count that numeric value rows receive.
        currency = ValueConverter.ToStr(companyTable.Rows[0][StringTable.Get(2103631668)]);
        decimals = ValueConverter.ToInt(companyTable.Rows[0][StringTable.Get(2103631630)]);
        // valueTable has eight base columns plus four per period, each named by a prefix plus a
        // value from the period row: the value, a row id, a boolean has-value marker and text. Two
        // periods give 8 + 8 = 16 columns, and Generate addresses them as prefix plus period.
        valueTable = new DataTable();
        valueTable.Columns.Add(StringTable.Get(2103601203));
        valueTable.Columns.Add(StringTable.Get(2103600086));
        valueTable.Columns.Add(StringTable.Get(2103637477));
        valueTable.Columns.Add(StringTable.Get(2103635461));
        valueTable.Columns.Add(StringTable.Get(2103601172));
        valueTable.Columns.Add(StringTable.Get(2103631499));
        valueTable.Columns.Add(StringTable.Get(2103631515));
        valueTable.Columns.Add(StringTable.Get(2103592428));
        for (int i = 0; i < periodTable.Rows.Count; i++)
        {
            DataRow period = periodTable.Rows[i];
            valueTable.Columns.Add(StringTable.Get(2103599756) + ValueConverter.ToStr(period[StringTable.Get(2103601589)]));
            valueTable.Columns.Add(StringTable.Get(2103601561) + ValueConverter.ToStr(period[StringTable.Get(2103601589)]));
            valueTable.Columns.Add(StringTable.Get(2103599775) + ValueConverter.ToStr(period[StringTable.Get(2103601589)]), typeof(bool));
            valueTable.Columns.Add(StringTable.Get(2103592414) + ValueConverter.ToStr(period[StringTable.Get(2103601589)]));
        }
        // dimensionValueTable takes one row per visited cell and member path, plus list rows from
        // AddMemberList and ReadFixedSheets; two of its columns are integer-typed.
        dimensionValueTable = new DataTable();
        dimensionValueTable.Columns.Add(StringTable.Get(2103637442));
        dimensionValueTable.Columns.Add(StringTable.Get(2103601203));
        dimensionValueTable.Columns.Add(StringTable.Get(2103637490));
        dimensionValueTable.Columns.Add(StringTable.Get(2103601172));
        dimensionValueTable.Columns.Add(StringTable.Get(2103593302));
        dimensionValueTable.Columns.Add(StringTable.Get(2103635461));
        dimensionValueTable.Columns.Add(StringTable.Get(2103637477));
        dimensionValueTable.Columns.Add(StringTable.Get(2103601313));
        dimensionValueTable.Columns.Add(StringTable.Get(2103637148), typeof(int));
        dimensionValueTable.Columns.Add(StringTable.Get(2103637233));
        dimensionValueTable.Columns.Add(StringTable.Get(2103637185));
        dimensionValueTable.Columns.Add(StringTable.Get(2103637202));
        dimensionValueTable.Columns.Add(StringTable.Get(2103637797), typeof(int));
        dimensionValueTable.Columns.Add(StringTable.Get(2103609318));
        // Data learns the first period and is switched to standalone scope.
        if (periodTable.Rows.Count > 0)
        {
            Data.Period = ValueConverter.ToStr(periodTable.Rows[0][StringTable.Get(2103592004)]);
        }
        Data.Scope = ReportFactory.BuildMode.Standalone;
    }

    /// <summary>
    /// Injects a prepared spread, builder and tables instead of loading them, then derives periods,
    /// currency and decimals as LoadTables does, without the Preview handling. Generate with
    /// updateOnly relies on tables supplied this way or left by an earlier run, because it does not
    /// call LoadTables.
    /// </summary>
    public void SetSources(FpSpread source, ReportBuilder data, DataTable reports, DataTable companies, DataTable periods, DataTable units, DataTable scales, DataTable notes, DataTable scripts, DataTable values)
    {
        spread = source;
        Data = data;
        reportTable = reports;
        companyTable = companies;
        periodTable = periods;
        unitTable = units;
        scaleTable = scales;
        noteTable = notes;
        scriptTable = scripts;
        valueTable = values;
        firstPeriod = ValueConverter.ToStr(periodTable.Rows[0][StringTable.Get(2103592004)]);
        if (periodTable.Rows.Count > 1)
        {
            secondPeriod = ValueConverter.ToStr(periodTable.Rows[1][StringTable.Get(2103592004)]);
        }
        else
        {
            secondPeriod = string.Empty;
        }
        currency = ValueConverter.ToStr(companyTable.Rows[0][StringTable.Get(2103631668)]);
        decimals = ValueConverter.ToInt(companyTable.Rows[0][StringTable.Get(2103631630)]);
    }

    /// <summary>
    /// Reads values from a workbook into valueTable and dimensionValueTable and saves them. With a
    /// source file it opens a copy, or the file itself when openDirectly is set, then checks the
    /// info sheet's version marker. It then scans report sheets row by row and builds a value row
    /// per period column from the hidden columns and the cell. updateOnly restricts the scan to
    /// listed sheets and merges into existing rows, collecting their ids in rowIds, instead of
    /// adding rows and saving.
    /// </summary>
    public void Generate(ExportLog exportLog, string sourceFile, bool openDirectly, string reportId, string companyId, bool updateOnly, string sheetList, string excludedSheets, string unusedPath, List<int> rowIds, Hashtable options)
    {
        if (exportLog != null)
        {
            log = exportLog;
        }
        else
        {
            log = new ExportLog();
        }
        // Bracketing the list with the separator text lets the Contains tests below look for a
        // whole entry enclosed by separators rather than part of a longer name.
        sheetList = StringTable.Get(2103603319) + sheetList + StringTable.Get(2103603319);
        log.Write(StringTable.Get(2103465212) + DateTime.Now.ToString(StringTable.Get(2103465763)) + StringTable.Get(2103465785));
        if (sourceFile != string.Empty)
        {
            log.Write(StringTable.Get(2103465735));
            string workFile = Path.GetTempPath() + StringTable.Get(2103465830) + DateTime.Now.ToString(StringTable.Get(2103605607)) + StringTable.Get(2103622343);
            // The work copy goes to the temp folder under a time-stamped name; a failed copy is
            // ignored, and OpenExcel then works with whatever is at that path.
            if (!openDirectly)
            {
                try
                {
                    log.Write(StringTable.Get(2103465846) + workFile);
                    File.Copy(sourceFile, workFile, true);
                }
                catch
                {
                }
            }
            else
            {
                log.Write(StringTable.Get(2103465807));
                workFile = sourceFile;
            }
            FarPoint.Excel.ExcelWarningList warnings = new FarPoint.Excel.ExcelWarningList();
            spread = new FpSpread();
            spread.OpenExcel(workFile, (FarPoint.Excel.ExcelOpenFlags)1024, warnings);
            log.Write(StringTable.Get(2103465888));
        }
        dimensionValueTable.Clear();
        if (!updateOnly) { valueTable.Clear(); }
        // Row 0 of the info sheet identifies the workbook. Cell 1 holds the version, which must
        // equal the help URL plus an accepted suffix, and cell 2 must hold a marker when
        // isTemplate is set. Any mismatch is logged and thrown before anything is read.
        SheetView infoSheet = spread.Sheets.Find(StringTable.Get(2103465867));
        string version = ValueConverter.ToStr(infoSheet.Cells[0, 1].Value);
        if (isTemplate && ValueConverter.ToStr(infoSheet.Cells[0, 2].Value) != StringTable.Get(2103630820))
        {
            log.Write(StringTable.Get(2103465880));
            throw new Exception(StringTable.Get(2103465969));
        }
        // Templates accept one suffix only; other workbooks accept any of three.
        if (isTemplate)
        {
            if (version != AppSettingsStore.GetHelpUrl() + StringTable.Get(2103465520))
            {
                log.Write(StringTable.Get(2103465535) + version + StringTable.Get(2103636314));
                throw new Exception(StringTable.Get(2103465499));
            }
        }
        else if (version != AppSettingsStore.GetHelpUrl() + StringTable.Get(2103465538) && version != AppSettingsStore.GetHelpUrl() + StringTable.Get(2103465545) && version != AppSettingsStore.GetHelpUrl() + StringTable.Get(2103465520))
        {
            log.Write(StringTable.Get(2103465535) + version + StringTable.Get(2103636314));
            throw new Exception(StringTable.Get(2103465499));
        }
        SheetView indexSheet = spread.Sheets.Find(StringTable.Get(2103619127));
        string title = ValueConverter.ToStr(indexSheet.Cells[1, 0].Value);
        title = title.Substring(title.LastIndexOf(StringTable.Get(2103596954))).Replace(AppSettingsStore.GetHelpUrl(), string.Empty).Trim().Replace(StringTable.Get(2103596035), string.Empty);
        ValueConverter.ToInt(title);
        // Found by name because ReadLinkedText follows references into this sheet.
        textSheet = spread.Sheets.Find(StringTable.Get(2103462255));
        log.Write(StringTable.Get(2103465552));
        // Only a full run reloads the tables; updateOnly works on the tables already held.
        if (!updateOnly)
        {
            LoadTables(reportId, companyId);
        }
        log.Write(StringTable.Get(2103465640));
        // Constraint checks and index upkeep are suspended until EndLoadData, after
        // ReadFixedSheets.
        valueTable.BeginLoadData();
        dimensionValueTable.BeginLoadData();
        log.Write(StringTable.Get(2103465612));
        try
        {
            // updateOnly scans from sheet 0 and relies on the A1 marker and the sheet list; a full
            // run starts at FirstReportSheet.
            for (int sheetIndex = updateOnly ? 0 : FirstReportSheet; sheetIndex < spread.Sheets.Count; sheetIndex++)
            {
                SheetView sheet = spread.Sheets[sheetIndex];
                log.Write(StringTable.Get(2103465710) + sheet.SheetName);
                // Only sheets whose A1 holds the ordinary or the dimension marker text from
                // AddSheets are read.
                if (ValueConverter.ToStr(sheet.Cells[0, 0].Value) != StringTable.Get(2103461922) && ValueConverter.ToStr(sheet.Cells[0, 0].Value) != StringTable.Get(2103461937))
                {
                    log.Write(StringTable.Get(2103464226));
                    continue;
                }
                if (updateOnly && !sheetList.Contains(StringTable.Get(2103603319) + sheet.SheetName + StringTable.Get(2103603319)))
                {
                    continue;
                }
                if (!updateOnly)
                {
                    // A non-empty list filters the sheets. Each specially named sheet is read only
                    // when the list lacks its paired exclusion text and contains a general text.
                    // Any other sheet needs the general text or must be the skipped-sheet name.
                    if (sheetList.Trim(',') != string.Empty)
                    {
                        bool include;
                        if (sheet.SheetName == StringTable.Get(2103464246))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464217)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464261))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464360)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464339))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464439)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464405))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103463992)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103463960))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464003)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464096))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464439)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464075))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464174)) && !sheetList.Contains(StringTable.Get(2103464144)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464753))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464724)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464831))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464796)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464891))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464861)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464953))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464925)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464509))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464544)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464512))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464612)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103464587))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103464686)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else if (sheet.SheetName == StringTable.Get(2103465727))
                        {
                            include = !sheetList.Contains(StringTable.Get(2103467319)) && sheetList.Contains(StringTable.Get(2103464313));
                        }
                        else
                        {
                            include = IsSkippedSheet(sheet.SheetName) || sheetList.Contains(StringTable.Get(2103464313));
                        }
                        if (!include)
                        {
                            continue;
                        }
                    }
                }
                bool isDimensionSheet = ValueConverter.ToStr(sheet.Cells[0, 0].Value) == StringTable.Get(2103461937);
                // Dimension sheets find their headings row by its title text; ordinary sheets use
                // row 3.
                int headerRow = isDimensionSheet ? FindHeaderRow(sheet) : HeaderRowStart;
                // memberList starts as one separator and collects member paths, each followed by a
                // separator, so a Contains test with separators on both sides checks for an exact
                // entry.
                string memberList = StringTable.Get(2103606251);
                for (int rowIndex = headerRow + 1; rowIndex < sheet.RowCount; rowIndex++)
                {
                    try
                    {
                        if (isDimensionSheet && rowIndex == headerRow + 1)
                        {
                            memberList = StringTable.Get(2103606251);
                        }
                        // The first row with a blank code ends the sheet; on dimension sheets the
                        // collected member paths are stored as a list row before stopping.
                        if (ValueConverter.IsBlank(sheet.Cells[rowIndex, CodeColumn].Value))
                        {
                            if (isDimensionSheet && memberList != string.Empty)
                            {
                                AddMemberList(sheet, memberList);
                            }
                            break;
                        }
                        // In a full run, total rows (FlagColumn true) are skipped unless
                        // FormulaColumn holds a value above 0.
                        if (!updateOnly && ValueConverter.ToBool(sheet.Cells[rowIndex, FlagColumn].Value) && ValueConverter.ToInt(sheet.Cells[rowIndex, FormulaColumn].Value) <= 0)
                        {
                            continue;
                        }
                        // Rows without a type, hidden rows and rows whose first-period cell holds
                        // a particular text carry no value and are skipped.
                        string typeName = ValueConverter.ToStr(sheet.Cells[rowIndex, TypeColumn].Value);
                        if (ValueConverter.IsEmpty(typeName))
                        {
                            continue;
                        }
                        if (!sheet.Rows[rowIndex].Visible)
                        {
                            continue;
                        }
                        if (ValueConverter.ToStr(sheet.Cells[rowIndex, FirstPeriodColumn].Value) == StringTable.Get(2103599673))
                        {
                            continue;
                        }
                        DataRow valueRow = null;
                        // Columns are scanned from 11 up to the spread's NonEmptyColumnCount.
                        for (int col = FirstPeriodColumn; col < sheet.NonEmptyColumnCount; col++)
                        {
                            string cellText = ValueConverter.ToStr(sheet.Cells[rowIndex, col].Value);
                            // For text kinds a visible cell holds a reference, so the text is
                            // rebuilt from the text-sheet cells it points to.
                            if (sheet.Columns[col].Visible && ReportBuilder.IsFlagKind(typeName))
                            {
                                cellText = ReadLinkedText(ValueConverter.ToStr(sheet.Cells[rowIndex, col].Value));
                            }
                            if (!isDimensionSheet || sheet.Columns[col].Visible)
                            {
                                // On the skipped-sheet name, columns with no data in any row are
                                // ignored; the answer is cached per sheet and column.
                                if (IsSkippedSheet(sheet.SheetName))
                                {
                                    if (!ColumnHasData(sheet, col, headerRow + 1))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Dimension sheets skip empty cells. Ordinary sheets stop at
                                    // the first hidden column, so after FormatSheets only columns
                                    // 11 and 12 are read.
                                    if (isDimensionSheet && ValueConverter.IsEmpty(cellText))
                                    {
                                        continue;
                                    }
                                    if (!isDimensionSheet && !sheet.Columns[col].Visible)
                                    {
                                        break;
                                    }
                                }
                                string memberPath = string.Empty;
                                // The member path of a dimension column comes from the member rows
                                // above the headings. A second-period column uses its pair's first
                                // column, where the member names are. A blank path means no member
                                // was chosen, and the cell is skipped.
                                if (isDimensionSheet && ValueConverter.ToStr(sheet.Cells[headerRow, col].Value) == StringTable.Get(2103461888))
                                {
                                    memberPath = BuildMemberPath(sheet, headerRow, col);
                                    if (ValueConverter.IsBlank(memberPath))
                                    {
                                        continue;
                                    }
                                }
                                else if (isDimensionSheet && ValueConverter.ToStr(sheet.Cells[headerRow, col].Value) == StringTable.Get(2103461909))
                                {
                                    memberPath = BuildMemberPath(sheet, headerRow, col - 1);
                                    if (ValueConverter.IsBlank(memberPath))
                                    {
                                        continue;
                                    }
                                }
                                // The headings row decides the period. On ordinary sheets the
                                // first-period column creates the value row, and the second-period
                                // column, which must follow it, adds its own id to that same row.
                                // On dimension sheets every column gets a fresh row. Without a
                                // second period, second-period columns are skipped.
                                string period = firstPeriod;
                                if (ValueConverter.ToStr(sheet.Cells[headerRow, col].Value) == StringTable.Get(2103461888))
                                {
                                    period = firstPeriod;
                                    if (isDimensionSheet)
                                    {
                                        valueRow = NewDimensionValueRow(rowIndex, headerRow, period, sheet);
                                        valueRow[StringTable.Get(2103637490)] = memberPath;
                                    }
                                    else
                                    {
                                        valueRow = NewValueRow(rowIndex, period, sheet);
                                    }
                                }
                                else
                                {
                                    if (secondPeriod == string.Empty)
                                    {
                                        continue;
                                    }
                                    period = secondPeriod;
                                    if (isDimensionSheet)
                                    {
                                        valueRow = NewDimensionValueRow(rowIndex, headerRow, period, sheet);
                                        valueRow[StringTable.Get(2103637490)] = memberPath;
                                    }
                                    else
                                    {
                                        valueRow[StringTable.Get(2103601561) + period] = Guid.NewGuid().ToString();
                                    }
                                }
                                // Text kinds store the rebuilt text; on ordinary sheets the
                                // has-value marker is true exactly when that text is non-empty.
                                if (ReportBuilder.IsFlagKind(typeName))
                                {
                                    if (isDimensionSheet)
                                    {
                                        valueRow[StringTable.Get(2103601313)] = cellText;
                                    }
                                    else
                                    {
                                        valueRow[StringTable.Get(2103592414) + period] = cellText;
                                        valueRow[StringTable.Get(2103599775) + period] = !ValueConverter.IsEmpty(valueRow[StringTable.Get(2103592414) + period]);
                                    }
                                }
                                else if (!ValueConverter.IsEmpty(sheet.Cells[rowIndex, col].Value) || updateOnly)
                                {
                                    if (isDimensionSheet)
                                    {
                                        if (ValueConverter.IsEmpty(sheet.Cells[rowIndex, col].Value))
                                        {
                                            valueRow[StringTable.Get(2103601313)] = DBNull.Value;
                                        }
                                        else if (ReportBuilder.IsOptionKind(typeName))
                                        {
                                            // DateTime values are formatted directly. Text
                                            // containing either separator text is split on '-' or
                                            // '/' and read as day, month, year from parts 0, 1 and
                                            // 2. Text that fails to parse leaves the field unset.
                                            if (sheet.Cells[rowIndex, col].Value is DateTime)
                                            {
                                                valueRow[StringTable.Get(2103601313)] = ((DateTime)sheet.Cells[rowIndex, col].Value).ToString(StringTable.Get(2103619600));
                                            }
                                            else if (sheet.Cells[rowIndex, col].Value.ToString() != string.Empty && (sheet.Cells[rowIndex, col].Value.ToString().Contains(StringTable.Get(2103601459)) || sheet.Cells[rowIndex, col].Value.ToString().Contains(StringTable.Get(2103576910))))
                                            {
                                                try
                                                {
                                                    string[] dateParts = sheet.Cells[rowIndex, col].Value.ToString().Split('-', '/');
                                                    DateTime date = new DateTime(ValueConverter.ToInt(dateParts[2]), ValueConverter.ToInt(dateParts[1]), ValueConverter.ToInt(dateParts[0]));
                                                    valueRow[StringTable.Get(2103601313)] = date.ToString(StringTable.Get(2103619600));
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        else if (ReportBuilder.IsNumericTypeName(typeName))
                                        {
                                            // Numbers are rounded to two places away from zero, so
                                            // 2.345 becomes 2.35 and -2.345 becomes -2.35, and
                                            // then a trailing suffix text is removed.
                                            valueRow[StringTable.Get(2103601313)] = decimal.Round(ValueConverter.ToDecimal(sheet.Cells[rowIndex, col].Value), 2, MidpointRounding.AwayFromZero).ToString();
                                            if (ValueConverter.ToStr(valueRow[StringTable.Get(2103601313)]).EndsWith(StringTable.Get(2103467283)))
                                            {
                                                valueRow[StringTable.Get(2103601313)] = ValueConverter.ToStr(valueRow[StringTable.Get(2103601313)]).Replace(StringTable.Get(2103467283), string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            valueRow[StringTable.Get(2103601313)] = ValueConverter.ToStr(sheet.Cells[rowIndex, col].Value);
                                        }
                                        // A cell note is stored against the value row's id.
                                        AddNote(ValueConverter.ToStr(valueRow[StringTable.Get(2103637442)]), sheet.Cells[rowIndex, col].Note);
                                    }
                                    else
                                    {
                                        if (!ValueConverter.IsEmpty(sheet.Cells[rowIndex, col].Value))
                                        {
                                            valueRow[StringTable.Get(2103599775) + period] = true;
                                        }
                                        else
                                        {
                                            valueRow[StringTable.Get(2103599775) + period] = false;
                                        }
                                        if (ValueConverter.IsEmpty(sheet.Cells[rowIndex, col].Value))
                                        {
                                            valueRow[StringTable.Get(2103599756) + period] = DBNull.Value;
                                        }
                                        else if (ReportBuilder.IsOptionKind(typeName))
                                        {
                                            if (sheet.Cells[rowIndex, col].Value is DateTime)
                                            {
                                                valueRow[StringTable.Get(2103599756) + period] = ((DateTime)sheet.Cells[rowIndex, col].Value).ToString(StringTable.Get(2103619600));
                                            }
                                            else if (sheet.Cells[rowIndex, col].Value.ToString() != string.Empty && (sheet.Cells[rowIndex, col].Value.ToString().Contains(StringTable.Get(2103601459)) || sheet.Cells[rowIndex, col].Value.ToString().Contains(StringTable.Get(2103576910))))
                                            {
                                                try
                                                {
                                                    string[] periodDateParts = sheet.Cells[rowIndex, col].Value.ToString().Split('-', '/');
                                                    DateTime periodDate = new DateTime(ValueConverter.ToInt(periodDateParts[2]), ValueConverter.ToInt(periodDateParts[1]), ValueConverter.ToInt(periodDateParts[0]));
                                                    valueRow[StringTable.Get(2103599756) + period] = periodDate.ToString(StringTable.Get(2103619600));
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        else if (ReportBuilder.IsNumericTypeName(typeName))
                                        {
                                            valueRow[StringTable.Get(2103599756) + period] = decimal.Round(ValueConverter.ToDecimal(sheet.Cells[rowIndex, col].Value), 2, MidpointRounding.AwayFromZero).ToString();
                                            if (ValueConverter.ToStr(valueRow[StringTable.Get(2103599756) + period]).EndsWith(StringTable.Get(2103467283)))
                                            {
                                                valueRow[StringTable.Get(2103599756) + period] = ValueConverter.ToStr(valueRow[StringTable.Get(2103599756) + period]).Replace(StringTable.Get(2103467283), string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            valueRow[StringTable.Get(2103599756) + period] = ValueConverter.ToStr(sheet.Cells[rowIndex, col].Value);
                                        }
                                        AddNote(ValueConverter.ToStr(valueRow[StringTable.Get(2103601561) + period]), sheet.Cells[rowIndex, col].Note);
                                    }
                                }
                                // An ordinary value row is settled after its last period column,
                                // which is the second-period column, or the first when there is no
                                // second period. It is kept only if at least one period has a
                                // value.
                                if (!isDimensionSheet)
                                {
                                    if (secondPeriod == string.Empty || ValueConverter.ToStr(sheet.Cells[headerRow, col].Value) == StringTable.Get(2103461909))
                                    {
                                        if (ValueConverter.ToBool(valueRow[StringTable.Get(2103599775) + firstPeriod]) || secondPeriod != string.Empty && ValueConverter.ToBool(valueRow[StringTable.Get(2103599775) + secondPeriod]))
                                        {
                                            // updateOnly matches the existing row on code, label,
                                            // level and value. It copies over each set period's
                                            // value and marker and adds the row's id to rowIds
                                            // once per copied period; rows without a match are
                                            // dropped.
                                            if (updateOnly)
                                            {
                                                DataRow item = FindRow(valueTable, StringTable.Get(2103599624) + SqlEscaper.Escape(ValueConverter.ToStr(valueRow[StringTable.Get(2103601203)])) + StringTable.Get(2103599646) + SqlEscaper.Escape(ValueConverter.ToStr(valueRow[StringTable.Get(2103601172)])) + StringTable.Get(2103599734) + SqlEscaper.Escape(ValueConverter.ToStr(valueRow[StringTable.Get(2103631499)])) + StringTable.Get(2103599694) + SqlEscaper.Escape(ValueConverter.ToStr(valueRow[StringTable.Get(2103631515)])) + StringTable.Get(2103599786));
                                                foreach (string key in new string[] { firstPeriod, secondPeriod })
                                                {
                                                    if (item != null && !string.IsNullOrEmpty(key) && ValueConverter.ToBool(valueRow[StringTable.Get(2103599775) + key]))
                                                    {
                                                        item[StringTable.Get(2103599756) + key] = valueRow[StringTable.Get(2103599756) + key];
                                                        item[StringTable.Get(2103599775) + key] = true;
                                                        rowIds.Add(ValueConverter.ToInt(item[StringTable.Get(2103602831)]));
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                valueTable.Rows.Add(valueRow);
                                            }
                                        }
                                    }
                                }
                                // Each path is appended once with a trailing separator, keeping
                                // the list unique.
                                if (isDimensionSheet && !memberList.Contains(StringTable.Get(2103606251) + memberPath + StringTable.Get(2103606251)))
                                {
                                    memberList = memberList + memberPath + StringTable.Get(2103606251);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
        log.Write(StringTable.Get(2103467289));
        // Separately laid-out sheets are read after the report sheets, still inside the load-data
        // window.
        ReadFixedSheets(sheetList);
        valueTable.EndLoadData();
        dimensionValueTable.EndLoadData();
        log.Write(StringTable.Get(2103467390));
        if (options == null)
        {
            options = new Hashtable();
        }
        // The Preview flag and priorPeriod reach the save through options; a null options argument
        // is replaced by a new table first.
        options[StringTable.Get(2103634345)] = Preview;
        options[StringTable.Get(2103634305)] = priorPeriod;
        // Only full runs save all tables; the fixed-cell snapshot is updated in either mode
        // whenever it has rows.
        if (!updateOnly)
        {
            database.SaveTables(companyTable, valueTable, dimensionValueTable, periodTable, noteTable, null, options);
        }
        if (cellTable.Rows.Count > 0)
        {
            database.UpdateTable(cellTable, ValueConverter.ToStr(companyTable.Rows[0][StringTable.Get(2103579794)]), options);
        }
        log.Write(StringTable.Get(2103467355) + DateTime.Now.ToString(StringTable.Get(2103465763)) + StringTable.Get(2103465785));
    }

    /// <summary>
    /// Reads the sheets named in sheetList that have their own layout. For each it locates the key
    /// and data columns and rows and snapshots every cell of member rows with values into
    /// cellTable. It then builds one dimension value row per data cell of each filled data row,
    /// with a member path from its key columns, and finally stores the sheet's distinct paths as a
    /// list row.
    /// </summary>
    private void ReadFixedSheets(string sheetList)
    {
        log.Write(StringTable.Get(2103467449));
        string[] sheetNames = sheetList.Trim(',').Split(',');
        for (int i = 0; i < sheetNames.Length; i++)
        {
            sheetNames[i] = sheetNames[i].Trim();
            if (sheetNames[i] != string.Empty && sheetNames[i].ToLower() != StringTable.Get(2103467416) && !IsSkippedSheet(sheetNames[i]))
            {
                SheetView sheet = spread.Sheets.Find(sheetNames[i]);
                if (sheet != null)
                {
                    log.Write(StringTable.Get(2103467494) + sheet.SheetName);
                    // The order is required: FindKeyEndColumn reads keyStartColumn,
                    // FindDataEndColumn reads dataStartColumn, FindDataEndRow reads dataStartRow
                    // and keyStartColumn, FindMemberStartRow reads dataStartRow, and
                    // FindMemberEndRow reads memberStartRow, dataStartRow and dataEndRow.
                    keyStartColumn = FindKeyStartColumn(sheet);
                    keyEndColumn = FindKeyEndColumn(sheet);
                    dataStartColumn = FindDataStartColumn(sheet);
                    dataEndColumn = FindDataEndColumn(sheet);
                    dataStartRow = FindDataStartRow(sheet);
                    dataEndRow = FindDataEndRow(sheet);
                    memberStartRow = FindMemberStartRow(sheet);
                    memberEndRow = FindMemberEndRow(sheet);
                    // For these two sheets the found end row is used as a count: a start of 8 with
                    // a found end of 20 gives dataEndRow 27, and the member range is set equal to
                    // the data range.
                    if (sheetNames[i].ToLower() == StringTable.Get(2103467505).ToLower() || sheetNames[i].ToLower() == StringTable.Get(2103467475).ToLower())
                    {
                        dataEndRow += dataStartRow - 1;
                        memberStartRow = dataStartRow;
                        memberEndRow = dataEndRow;
                    }
                    if (sheetNames[i].ToLower() == StringTable.Get(2103467052).ToLower() || sheetNames[i].ToLower() == StringTable.Get(2103467022).ToLower() || sheetNames[i].ToLower() == StringTable.Get(2103467119).ToLower() || sheetNames[i].ToLower() == StringTable.Get(2103467080).ToLower())
                    {
                        // These four sheets start one row earlier, and their member range equals
                        // the data range.
                        dataStartRow--;
                        memberStartRow = dataStartRow;
                        memberEndRow = dataEndRow;
                    }
                    // Row 1 is the info row: column 0 holds the sheet code, column 1 the sheet key
                    // and column 2 a key prefix. Row 3 (infoRow + 2) holds a code per column and
                    // row 4 (infoRow + 3) a type per column.
                    int infoRow = 1;
                    string period = firstPeriod;
                    // Sheet names containing or ending with these texts belong to the second
                    // period.
                    if (sheetNames[i].ToLower().Contains(StringTable.Get(2103467176)) || sheetNames[i].ToLower().EndsWith(StringTable.Get(2103467197)))
                    {
                        period = secondPeriod;
                    }
                    // Every cell from the first key column to the last data column of each filled
                    // member row is copied to cellTable with its reference, text, sheet name,
                    // sheet code and period; FillFixedSheets writes them back from there.
                    for (int r = memberStartRow; r <= memberEndRow; r++)
                    {
                        if (RowHasValues(sheet, r))
                        {
                            for (int c = keyStartColumn; c <= dataEndColumn; c++)
                            {
                                DataRow cellRow = cellTable.NewRow();
                                cellRow[StringTable.Get(2103602525)] = GetCellReference(sheet.Cells[r, c], true);
                                cellRow[StringTable.Get(2103602611)] = ValueConverter.ToStr(sheet.Cells[r, c].Value);
                                cellRow[StringTable.Get(2103636287)] = sheet.SheetName;
                                cellRow[StringTable.Get(2103637233)] = ValueConverter.ToStr(sheet.Cells[infoRow, 0].Value);
                                cellRow[StringTable.Get(2103593302)] = period;
                                cellTable.Rows.Add(cellRow);
                            }
                        }
                    }
                    string memberPaths = string.Empty;
                    for (int r = dataStartRow; r <= dataEndRow; r++)
                    {
                        if (RowHasValues(sheet, r))
                        {
                            string keyPath = string.Empty;
                            // List sheets need no key path. Single-key sheets build it from the
                            // first key column, adding the column two to the right when sheetList
                            // contains a certain text. Other sheets start from the column left of
                            // the keys, unless they are matrix or special sheets, and then add a
                            // code and member pair per key column.
                            if (!IsListSheet(sheet))
                            {
                                if (IsSingleKeySheet(sheet))
                                {
                                    // This loop runs once, for keyStartColumn only.
                                    for (int c = keyStartColumn; c <= keyStartColumn; c++)
                                    {
                                        keyPath = keyPath + ValueConverter.ToStr(sheet.Cells[infoRow + 2, c].Value) + StringTable.Get(2103630156) + ResolveMember(ValueConverter.ToStr(sheet.Cells[infoRow + 2, c].Value), ValueConverter.ToStr(sheet.Cells[r, c].Value), ValueConverter.ToStr(sheet.Cells[infoRow, 1].Value));
                                    }
                                    if (sheetList.Contains(StringTable.Get(2103467155)))
                                    {
                                        keyPath = string.Concat(keyPath, StringTable.Get(2103599866), ValueConverter.ToStr(sheet.Cells[infoRow + 2, keyStartColumn + 2].Value), StringTable.Get(2103630156), ResolveMember(ValueConverter.ToStr(sheet.Cells[infoRow + 2, keyStartColumn + 2].Value), ValueConverter.ToStr(sheet.Cells[r, keyStartColumn + 2].Value), ValueConverter.ToStr(sheet.Cells[infoRow, 1].Value)));
                                    }
                                }
                                else
                                {
                                    if (!IsMatrixSheet(sheet) && !IsSpecialSheet(sheet))
                                    {
                                        keyPath = ValueConverter.ToStr(sheet.Cells[infoRow + 2, keyStartColumn - 1].Value) + StringTable.Get(2103630156) + ValueConverter.ToStr(sheet.Cells[infoRow, 2].Value) + StringTable.Get(2103599866);
                                    }
                                    for (int c = keyStartColumn; c <= keyEndColumn; c++)
                                    {
                                        keyPath = string.Concat(keyPath, ValueConverter.ToStr(sheet.Cells[infoRow + 2, c].Value), StringTable.Get(2103630156), ResolveMember(ValueConverter.ToStr(sheet.Cells[infoRow + 2, c].Value), ValueConverter.ToStr(sheet.Cells[r, c].Value), ValueConverter.ToStr(sheet.Cells[infoRow, 1].Value)), StringTable.Get(2103599866));
                                    }
                                    keyPath = keyPath.Trim('>').Trim('#').Trim('>');
                                }
                            }
                            for (int c = dataStartColumn; c <= dataEndColumn; c++)
                            {
                                // NewFixedValueRow has already added the row to
                                // dimensionValueTable; the member path depends on the sheet kind.
                                DataRow valueRow = NewFixedValueRow(infoRow, c, period, sheet);
                                if (IsSingleKeySheet(sheet))
                                {
                                    valueRow[StringTable.Get(2103637490)] = keyPath;
                                }
                                else if (IsListSheet(sheet))
                                {
                                    valueRow[StringTable.Get(2103637490)] = ValueConverter.ToStr(sheet.Cells[infoRow + 2, keyEndColumn + 1].Value) + StringTable.Get(2103630156) + ValueConverter.ToStr(sheet.Cells[infoRow + 2, c].Value);
                                }
                                else if (IsMatrixSheet(sheet))
                                {
                                    valueRow[StringTable.Get(2103637490)] = string.Concat(keyPath, StringTable.Get(2103599866), ValueConverter.ToStr(sheet.Cells[infoRow + 2, keyEndColumn + 1].Value), StringTable.Get(2103630156), ValueConverter.ToStr(sheet.Cells[infoRow + 2, c].Value));
                                }
                                else
                                {
                                    valueRow[StringTable.Get(2103637490)] = keyPath.Trim('#').Trim('>');
                                }
                                valueRow[StringTable.Get(2103637490)] = ValueConverter.ToStr(valueRow[StringTable.Get(2103637490)]).Trim('#', '>');
                                // Contains is a substring test, so a path that is part of one
                                // already listed is not added again.
                                if (!memberPaths.Contains(ValueConverter.ToStr(valueRow[StringTable.Get(2103637490)])))
                                {
                                    memberPaths = memberPaths + ValueConverter.ToStr(valueRow[StringTable.Get(2103637490)]) + StringTable.Get(2103606251);
                                }
                                string typeName = ValueConverter.ToStr(sheet.Cells[infoRow + 3, c].Value);
                                // An empty type cell falls back to a default type name.
                                typeName = typeName == string.Empty ? StringTable.Get(2103467236) : typeName;
                                if (ValueConverter.IsEmpty(sheet.Cells[r, c].Value))
                                {
                                    valueRow[StringTable.Get(2103601313)] = DBNull.Value;
                                }
                                else if (ReportBuilder.IsOptionKind(typeName))
                                {
                                    if (sheet.Cells[r, c].Value is DateTime)
                                    {
                                        DateTime date = (DateTime)sheet.Cells[r, c].Value;
                                        // Dates in the year 1900 or earlier are stored as null.
                                        if (date.Date.Year > 1900)
                                        {
                                            valueRow[StringTable.Get(2103601313)] = ((DateTime)sheet.Cells[r, c].Value).ToString(StringTable.Get(2103619600));
                                        }
                                        else
                                        {
                                            valueRow[StringTable.Get(2103601313)] = DBNull.Value;
                                        }
                                    }
                                }
                                else if (ReportBuilder.IsNumericTypeName(typeName))
                                {
                                    valueRow[StringTable.Get(2103601313)] = decimal.Round(ValueConverter.ToDecimal(sheet.Cells[r, c].Value), 2, MidpointRounding.AwayFromZero).ToString();
                                    if (ValueConverter.ToStr(valueRow[StringTable.Get(2103601313)]).EndsWith(StringTable.Get(2103467283)))
                                    {
                                        valueRow[StringTable.Get(2103601313)] = ValueConverter.ToStr(valueRow[StringTable.Get(2103601313)]).Replace(StringTable.Get(2103467283), string.Empty);
                                    }
                                }
                                else
                                {
                                    valueRow[StringTable.Get(2103601313)] = ValueConverter.ToStr(sheet.Cells[r, c].Value);
                                }
                                AddNote(ValueConverter.ToStr(valueRow[StringTable.Get(2103637442)]), sheet.Cells[r, c].Note);
                            }
                        }
                    }
                    // An existing list row with the same sheet code and key gets the new paths in
                    // front of its stored ones. Otherwise a new row is added with order 1 and,
                    // when a prior period exists, the first period.
                    memberPaths = memberPaths.Trim('|');
                    if (memberPaths != string.Empty)
                    {
                        DataRow listRowData = Data.FindFirstRow(dimensionValueTable, StringTable.Get(2103467261) + SqlEscaper.Escape(ValueConverter.ToStr(sheet.Cells[infoRow, 0].Value)) + StringTable.Get(2103702737) + SqlEscaper.Escape(ValueConverter.ToStr(sheet.Cells[infoRow, 1].Value)) + StringTable.Get(2103599985));
                        if (listRowData == null)
                        {
                            listRowData = dimensionValueTable.NewRow();
                            listRowData[StringTable.Get(2103637442)] = Guid.NewGuid().ToString();
                            listRowData[StringTable.Get(2103601203)] = ValueConverter.ToStr(sheet.Cells[infoRow, 0].Value);
                            listRowData[StringTable.Get(2103637185)] = ValueConverter.ToStr(sheet.Cells[infoRow, 1].Value);
                            if (!ValueConverter.IsEmpty(priorPeriod))
                            {
                                listRowData[StringTable.Get(2103609318)] = firstPeriod;
                            }
                            listRowData[StringTable.Get(2103637148)] = 1;
                            dimensionValueTable.Rows.Add(listRowData);
                        }
                        else
                        {
                            memberPaths = memberPaths + StringTable.Get(2103606251) + ValueConverter.ToStr(listRowData[StringTable.Get(2103617755)]);
                            memberPaths = memberPaths.Trim('|');
                        }
                        listRowData[StringTable.Get(2103601313)] = memberPaths;
                    }
                }
            }
        }
        log.Write(StringTable.Get(2103467815));
    }

    /// <summary>
    /// Last data row: one above the first empty key cell at or after dataStartRow, so a start of 8
    /// with the first empty key at row 15 gives 14. Returns 0 when no empty key cell exists.
    /// </summary>
    private int FindDataEndRow(SheetView sheet)
    {
        for (int r = dataStartRow; r < sheet.RowCount; r++)
        {
            if (ValueConverter.IsEmpty(sheet.Cells[r, keyStartColumn].Value))
            {
                return r - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Special sheets start at row 10. Others start one row after the first row from 1 whose column
    /// 0 contains a marker text, or at 0 when none does.
    /// </summary>
    private int FindDataStartRow(SheetView sheet)
    {
        if (IsSpecialSheet(sheet))
        {
            return 10;
        }
        for (int r = 1; r < sheet.RowCount; r++)
        {
            if (ValueConverter.ToStr(sheet.Cells[r, 0].Value).ToLower().Contains(StringTable.Get(2103467786)))
            {
                return r + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Last data column: one before the first empty row-1 cell from dataStartColumn on, or 0 if
    /// there is none.
    /// </summary>
    private int FindDataEndColumn(SheetView sheet)
    {
        for (int c = dataStartColumn; c < sheet.ColumnCount; c++)
        {
            if (ValueConverter.IsEmpty(sheet.Cells[1, c].Value))
            {
                return c - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// First column from 3 to 19 with a value in row 1; 0 when all are empty.
    /// </summary>
    private int FindDataStartColumn(SheetView sheet)
    {
        for (int c = 3; c < 20; c++)
        {
            if (!ValueConverter.IsEmpty(sheet.Cells[1, c].Value))
            {
                return c;
            }
        }
        return 0;
    }

    /// <summary>
    /// First column whose lowercased row-2 text equals the key marker; 0 when none matches, which
    /// puts the key start at column 0.
    /// </summary>
    private int FindKeyStartColumn(SheetView sheet)
    {
        for (int c = 0; c < sheet.ColumnCount; c++)
        {
            if (ValueConverter.ToStr(sheet.Cells[2, c].Value).ToLower() == StringTable.Get(2103467796))
            {
                return c;
            }
        }
        return 0;
    }

    /// <summary>
    /// Last column of the run of key markers beginning at keyStartColumn, so keys at 1, 2 and 3
    /// give 3; a run reaching the final column returns 0.
    /// </summary>
    private int FindKeyEndColumn(SheetView sheet)
    {
        for (int c = keyStartColumn; c < sheet.ColumnCount; c++)
        {
            if (ValueConverter.ToStr(sheet.Cells[2, c].Value).ToLower() != StringTable.Get(2103467796))
            {
                return c - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Special sheets reuse dataEndRow. Others return one row above the first empty member cell
    /// between memberStartRow and dataStartRow, or 0 when none is empty.
    /// </summary>
    private int FindMemberEndRow(SheetView sheet)
    {
        int column = 1;
        if (!IsMatrixSheet(sheet))
        {
            column = 3;
        }
        if (IsSpecialSheet(sheet))
        {
            return dataEndRow;
        }
        for (int r = memberStartRow; r < dataStartRow; r++)
        {
            if (ValueConverter.IsEmpty(sheet.Cells[r, column].Value))
            {
                return r - 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Matrix sheets scan column 1 from row 3 and others column 3 from row 4, up to dataStartRow;
    /// special sheets start at 10. Returns 0 when no member cell is found.
    /// </summary>
    private int FindMemberStartRow(SheetView sheet)
    {
        int column = 1;
        int startRow = 3;
        if (!IsMatrixSheet(sheet))
        {
            column = 3;
            startRow = 4;
        }
        if (IsSpecialSheet(sheet))
        {
            return 10;
        }
        for (int r = startRow; r < dataStartRow; r++)
        {
            if (!ValueConverter.IsEmpty(sheet.Cells[r, column].Value))
            {
                return r;
            }
        }
        return 0;
    }

    /// <summary>
    /// A row counts as filled when any data cell holds a non-zero number. Matrix, mirrored and
    /// paired sheets also check the same row on a counterpart sheet, whose name swaps one text for
    /// another in either direction; the row counts as filled if either sheet has a value.
    /// </summary>
    private bool RowHasValues(SheetView sheet, int row)
    {
        SheetView mirror = null;
        if (IsMatrixSheet(sheet) || IsMirroredSheet(sheet) || IsPairedSheet(sheet))
        {
            mirror = spread.Sheets.Find(sheet.SheetName.Replace(sheet.SheetName.Contains(StringTable.Get(2103593150)) ? StringTable.Get(2103593150) : StringTable.Get(2103593132), sheet.SheetName.Contains(StringTable.Get(2103593150)) ? StringTable.Get(2103593132) : StringTable.Get(2103593150)));
        }
        bool emptyHere = true;
        bool emptyMirror = true;
        for (int c = dataStartColumn; c <= dataEndColumn; c++)
        {
            if (ValueConverter.ToDouble(sheet.Cells[row, c].Value) != 0d)
            {
                emptyHere = false;
            }
            if (mirror != null && ValueConverter.ToDouble(mirror.Cells[row, c].Value) != 0d)
            {
                emptyMirror = false;
            }
        }
        if (mirror == null)
        {
            return !emptyHere;
        }
        return !emptyHere || !emptyMirror;
    }

    /// <summary>
    /// Scans rows from startRow until a row with no type or a hidden row. Data is found when a
    /// cell, with two texts removed and trimmed, is non-empty and lacks a marker text. Results are
    /// cached under sheet name plus column index.
    /// </summary>
    private bool ColumnHasData(SheetView sheet, int column, int startRow)
    {
        if (columnHasData.ContainsKey(string.Concat(sheet.SheetName, column)))
        {
            return columnHasData[string.Concat(sheet.SheetName, column)];
        }
        bool hasData = false;
        for (int r = startRow; r <= sheet.RowCount; r++)
        {
            string typeName = ValueConverter.ToStr(sheet.Cells[r, TypeColumn].Value);
            if (ValueConverter.IsEmpty(typeName) || !sheet.Rows[r].Visible)
            {
                break;
            }
            if (ValueConverter.ToStr(sheet.Cells[r, column].Value).Replace(StringTable.Get(2103587081), string.Empty).Replace(StringTable.Get(2103596035), string.Empty).Trim().Length > 0 && !ValueConverter.ToStr(sheet.Cells[r, column].Value).Contains(StringTable.Get(2103467872)))
            {
                hasData = true;
                break;
            }
        }
        columnHasData[string.Concat(sheet.SheetName, column)] = hasData;
        return hasData;
    }

    /// <summary>
    /// The Is...Sheet predicates test the lowercased sheet name against fixed texts.
    /// IsSingleKeySheet shares one text with this one, so a sheet can be both, and ReadFixedSheets
    /// tests single-key first.
    /// </summary>
    private bool IsMatrixSheet(SheetView sheet)
    {
        if (sheet.SheetName.ToLower().Contains(StringTable.Get(2103588242)) || sheet.SheetName.ToLower().Contains(StringTable.Get(2103466233)) || sheet.SheetName.ToLower().Contains(StringTable.Get(2103466189)) || sheet.SheetName.ToLower().Contains(StringTable.Get(2103466787)) || sheet.SheetName.ToLower().Contains(StringTable.Get(2103466801)))
        {
            return true;
        }
        return false;
    }

    private bool IsSpecialSheet(SheetView sheet)
    {
        if (sheet.SheetName.ToLower().Contains(StringTable.Get(2103466758)))
        {
            return true;
        }
        return false;
    }

    private bool IsPairedSheet(SheetView sheet)
    {
        if (sheet.SheetName.ToLower().Contains(StringTable.Get(2103466776)) || sheet.SheetName.ToLower() == StringTable.Get(2103466863).ToLower() || sheet.SheetName.ToLower() == StringTable.Get(2103466816).ToLower() || sheet.SheetName.ToLower() == StringTable.Get(2103466840).ToLower() || sheet.SheetName.ToLower() == StringTable.Get(2103466934).ToLower())
        {
            return true;
        }
        return false;
    }

    private bool IsMirroredSheet(SheetView sheet)
    {
        if (sheet.SheetName.ToLower().Contains(StringTable.Get(2103466899)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Exact, case-insensitive name match. Generate always reads a sheet with this name, while
    /// ReadFixedSheets and FillFixedSheets pass over it.
    /// </summary>
    private bool IsSkippedSheet(string sheetName)
    {
        if (sheetName.ToLower() == StringTable.Get(2103466977))
        {
            return true;
        }
        return false;
    }

    private bool IsListSheet(SheetView sheet)
    {
        if (sheet.SheetName.ToLower().Contains(StringTable.Get(2103467007)))
        {
            return true;
        }
        return false;
    }

    private bool IsSingleKeySheet(SheetView sheet)
    {
        if (sheet.SheetName.ToLower().Contains(StringTable.Get(2103466189)) || sheet.SheetName.ToLower().Contains(StringTable.Get(2103466952).ToLower()) || sheet.SheetName.ToLower().Contains(StringTable.Get(2103466974)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Creates an ordinary value row without adding it to valueTable; Generate adds it once both
    /// periods are read. Code, label, level, value and type come from the hidden columns, and the
    /// id goes to the given period. Numeric types also get a unit from MapTypeName and the company
    /// decimals.
    /// </summary>
    private DataRow NewValueRow(int row, string period, SheetView sheet)
    {
        DataRow valueRow = valueTable.NewRow();
        valueRow[StringTable.Get(2103601561) + period] = Guid.NewGuid().ToString();
        valueRow[StringTable.Get(2103601203)] = ValueConverter.ToStr(sheet.Cells[row, CodeColumn].Value);
        valueRow[StringTable.Get(2103601172)] = ValueConverter.ToStr(sheet.Cells[row, LabelColumn].Value);
        valueRow[StringTable.Get(2103631499)] = ValueConverter.ToStr(sheet.Cells[row, LevelColumn].Value);
        valueRow[StringTable.Get(2103631515)] = ValueConverter.ToStr(sheet.Cells[row, ValueColumn].Value);
        string typeName = ValueConverter.ToStr(sheet.Cells[row, TypeColumn].Value);
        valueRow[StringTable.Get(2103592428)] = typeName;
        if (ReportBuilder.IsNumericTypeName(typeName))
        {
            valueRow[StringTable.Get(2103637477)] = Data.MapTypeName(typeName, currency);
            valueRow[StringTable.Get(2103635461)] = decimals;
        }
        return valueRow;
    }

    /// <summary>
    /// Unlike NewValueRow, the row joins dimensionValueTable immediately, so every dimension cell
    /// visited leaves a row even when no value is set later. Sheet-level codes come from rows 1 and
    /// 2 of the code column and a label from the row above the headings.
    /// </summary>
    private DataRow NewDimensionValueRow(int row, int headerRow, string period, SheetView sheet)
    {
        DataRow valueRow = dimensionValueTable.NewRow();
        dimensionValueTable.Rows.Add(valueRow);
        valueRow[StringTable.Get(2103637442)] = Guid.NewGuid().ToString();
        valueRow[StringTable.Get(2103593302)] = period;
        valueRow[StringTable.Get(2103601203)] = ValueConverter.ToStr(sheet.Cells[row, CodeColumn].Value);
        valueRow[StringTable.Get(2103601172)] = ValueConverter.ToStr(sheet.Cells[row, LabelColumn].Value);
        valueRow[StringTable.Get(2103637233)] = ValueConverter.ToStr(sheet.Cells[1, CodeColumn].Value);
        valueRow[StringTable.Get(2103637185)] = ValueConverter.ToStr(sheet.Cells[2, CodeColumn].Value);
        valueRow[StringTable.Get(2103637202)] = ValueConverter.ToStr(sheet.Cells[headerRow - 1, LabelColumn].Value);
        string typeName = ValueConverter.ToStr(sheet.Cells[row, TypeColumn].Value);
        if (ReportBuilder.IsNumericTypeName(typeName))
        {
            valueRow[StringTable.Get(2103637477)] = Data.MapTypeName(typeName, currency);
            valueRow[StringTable.Get(2103635461)] = decimals;
        }
        return valueRow;
    }

    /// <summary>
    /// Builds a fixed-sheet value row from the info row: the code at row and column, the label one
    /// row lower with a default when empty, and the sheet code and key from columns 0 and 1. The
    /// type comes from three rows lower. Like NewDimensionValueRow, it adds the row immediately.
    /// </summary>
    private DataRow NewFixedValueRow(int row, int column, string period, SheetView sheet)
    {
        string label = ValueConverter.ToStr(sheet.Cells[row + 1, column].Value);
        label = ValueConverter.IsEmpty(label) ? StringTable.Get(2103615316) : label;
        DataRow valueRow = dimensionValueTable.NewRow();
        dimensionValueTable.Rows.Add(valueRow);
        valueRow[StringTable.Get(2103637442)] = Guid.NewGuid().ToString();
        valueRow[StringTable.Get(2103593302)] = period;
        valueRow[StringTable.Get(2103601203)] = ValueConverter.ToStr(sheet.Cells[row, column].Value);
        valueRow[StringTable.Get(2103601172)] = label;
        valueRow[StringTable.Get(2103637233)] = ValueConverter.ToStr(sheet.Cells[row, 0].Value);
        valueRow[StringTable.Get(2103637185)] = ValueConverter.ToStr(sheet.Cells[row, 1].Value);
        string typeName = ValueConverter.ToStr(sheet.Cells[row + 3, column].Value);
        typeName = typeName == string.Empty ? StringTable.Get(2103467236) : typeName;
        if (ReportBuilder.IsNumericTypeName(typeName))
        {
            valueRow[StringTable.Get(2103637477)] = Data.MapTypeName(typeName, currency);
            valueRow[StringTable.Get(2103635461)] = decimals;
        }
        return valueRow;
    }

    /// <summary>
    /// Walks up from the row above the headings to row 3 and uses only rows typed as member rows.
    /// For each it prepends the code, a separator, the resolved member and a second separator, so
    /// the topmost member comes first. One empty member cell empties the whole path, which callers
    /// treat as no member chosen.
    /// </summary>
    private string BuildMemberPath(SheetView sheet, int headerRow, int column)
    {
        string path = string.Empty;
        for (int r = headerRow - 1; r >= HeaderRowStart; r--)
        {
            if (ValueConverter.ToStr(sheet.Cells[r, TypeColumn].Value).ToLower().Trim() == StringTable.Get(2103466551))
            {
                if (ValueConverter.IsEmpty(sheet.Cells[r, column].Value))
                {
                    path = string.Empty;
                    break;
                }
                path = string.Concat(ValueConverter.ToStr(sheet.Cells[r, CodeColumn].Value), StringTable.Get(2103630156), ResolveMember(ValueConverter.ToStr(sheet.Cells[r, CodeColumn].Value), ValueConverter.ToStr(sheet.Cells[r, column].Value), ValueConverter.ToStr(sheet.Cells[2, CodeColumn].Value)), StringTable.Get(2103599866), path);
            }
        }
        return path.Trim('>');
    }

    /// <summary>
    /// If the concept's mapping has a value in a certain column, the trimmed input is returned as
    /// it is. Otherwise the input is normalised by two replacements and looked up by value and
    /// sheet key, then by value alone. The match's code is returned, or the normalised input when
    /// nothing matches.
    /// </summary>
    private string ResolveMember(string conceptCode, string value, string sheetKey)
    {
        value = value.Trim();
        conceptCode = conceptCode.Trim();
        DataRow mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103576918) + SqlEscaper.Escape(conceptCode) + StringTable.Get(2103599985));
        if (mapping != null && !ValueConverter.IsEmpty(mapping[StringTable.Get(2103611175)]))
        {
            return value;
        }
        value = value.Replace(StringTable.Get(2103599985), StringTable.Get(2103596806)).Replace(StringTable.Get(2103703467), string.Empty).Trim();
        mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103466556) + SqlEscaper.Escape(value) + StringTable.Get(2103466512) + SqlEscaper.Escape(sheetKey) + StringTable.Get(2103599985));
        if (mapping == null)
        {
            mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103466556) + SqlEscaper.Escape(value) + StringTable.Get(2103599786));
        }
        if (mapping != null)
        {
            return ValueConverter.ToStr(mapping[StringTable.Get(2103593004)]);
        }
        return value;
    }

    /// <summary>
    /// Stores a dimension sheet's collected paths as one list row with order 1, keyed by the codes
    /// in rows 1 and 2 of the sheet. An empty list adds nothing and returns null.
    /// </summary>
    private DataRow AddMemberList(SheetView sheet, string memberList)
    {
        memberList = memberList.Trim('|');
        if (memberList != string.Empty)
        {
            DataRow listRowData = dimensionValueTable.NewRow();
            listRowData[StringTable.Get(2103637442)] = Guid.NewGuid().ToString();
            listRowData[StringTable.Get(2103601203)] = ValueConverter.ToStr(sheet.Cells[1, CodeColumn].Value);
            listRowData[StringTable.Get(2103637185)] = ValueConverter.ToStr(sheet.Cells[2, CodeColumn].Value);
            listRowData[StringTable.Get(2103637148)] = 1;
            if (!ValueConverter.IsEmpty(priorPeriod))
            {
                listRowData[StringTable.Get(2103609318)] = firstPeriod;
            }
            listRowData[StringTable.Get(2103601313)] = memberList;
            dimensionValueTable.Rows.Add(listRowData);
            return listRowData;
        }
        return null;
    }

    /// <summary>
    /// Searches rows 3 to 15 of the title column for the headings text; -1 when it is absent.
    /// </summary>
    private int FindHeaderRow(SheetView sheet)
    {
        for (int r = HeaderRowStart; r <= 15; r++)
        {
            if (ValueConverter.ToStr(sheet.Cells[r, TitleColumn].Value).ToLower().Trim() == StringTable.Get(2103466597))
            {
                return r;
            }
        }
        return -1;
    }

    /// <summary>
    /// Follows a cell reference and concatenates that cell and each one to its right until an empty
    /// cell, trimming '|' from each piece. An unresolvable reference gives an empty string.
    /// </summary>
    private string ReadLinkedText(string reference)
    {
        string text = string.Empty;
        Cell cell = FindCell(reference);
        if (cell != null)
        {
            for (; !ValueConverter.IsEmpty(cell.Value); cell = ((SheetView)cell.Parent.Parent).Cells[cell.Row.Index, cell.Column.Index + 1])
            {
                text = text + ValueConverter.ToStr(cell.Value).Trim('|');
            }
        }
        return text;
    }

    /// <summary>
    /// Adds a note row tied to rowId; empty notes and notes containing a marker text, in any case,
    /// are ignored.
    /// </summary>
    private void AddNote(string rowId, string note)
    {
        if (ValueConverter.IsEmpty(note) || ValueConverter.ToStr(note).ToLower().Contains(StringTable.Get(2103466571).ToLower()))
        {
            return;
        }
        DataRow noteRow = noteTable.NewRow();
        noteRow[StringTable.Get(2103604998)] = Guid.NewGuid().ToString();
        noteRow[StringTable.Get(2103605019)] = rowId;
        noteRow[StringTable.Get(2103635442)] = note.Trim();
        noteTable.Rows.Add(noteRow);
    }

    /// <summary>
    /// Copies a template from the startup folder to a time-stamped temp file and opens it. It fills
    /// first- and second-period values on ordinary sheets from valueTable, saves, and returns the
    /// path. A failed copy is ignored, and OpenExcel then works with whatever is at that path.
    /// </summary>
    public string ExportFile()
    {
        string exportFile = Path.GetTempPath() + StringTable.Get(2103465830) + DateTime.Now.ToString(StringTable.Get(2103605607)) + StringTable.Get(2103622343);
        try
        {
            File.Copy(Application.StartupPath + StringTable.Get(2103466658), exportFile, true);
        }
        catch
        {
        }
        spread = new FpSpread();
        spread.OpenExcel(exportFile, (FarPoint.Excel.ExcelOpenFlags)512);
        for (int i = FirstReportSheet; i < spread.Sheets.Count; i++)
        {
            SheetView sheet = spread.Sheets[i];
            if (ValueConverter.ToStr(sheet.Cells[0, 0].Value) == StringTable.Get(2103461922))
            {
                bool shifted = false;
                if (ValueConverter.ToStr(sheet.Cells[HeaderRowStart, TitleColumn].Value) == StringTable.Get(2103621533))
                {
                    shifted = false;
                }
                else
                {
                    if (ValueConverter.ToStr(sheet.Cells[HeaderRowStart + 1, TitleColumn].Value) != StringTable.Get(2103621533))
                    {
                        continue;
                    }
                    shifted = true;
                }
                // Only unshifted sheets are filled, so headerRow is row 3 here.
                if (!shifted)
                {
                    int headerRow = shifted ? HeaderRowStart + 1 : HeaderRowStart;
                    for (int r = headerRow + 1; r < sheet.RowCount; r++)
                    {
                        if (ValueConverter.IsBlank(sheet.Cells[r, TitleColumn].Value))
                        {
                            break;
                        }
                        string code = ValueConverter.ToStr(sheet.Cells[r, CodeColumn].Value);
                        string level = ValueConverter.ToStr(sheet.Cells[r, LevelColumn].Value);
                        string label = ValueConverter.ToStr(sheet.Cells[r, LabelColumn].Value);
                        string value = ValueConverter.ToStr(sheet.Cells[r, ValueColumn].Value);
                        // Rows are matched on code, label, level and value; a period value is
                        // written only where its column exists and its has-value marker is true.
                        DataRow valueRow = FindRow(valueTable, StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103599646) + SqlEscaper.Escape(label) + StringTable.Get(2103599734) + SqlEscaper.Escape(level) + StringTable.Get(2103599694) + SqlEscaper.Escape(value) + StringTable.Get(2103599786));
                        if (valueRow != null && !ValueConverter.ToBool(valueRow[StringTable.Get(2103599793)]) && !ValueConverter.ToBool(valueRow[StringTable.Get(2103599746)]))
                        {
                            if (valueTable.Columns.Contains(StringTable.Get(2103599756) + firstPeriod) && ValueConverter.ToBool(valueRow[StringTable.Get(2103599775) + firstPeriod]))
                            {
                                sheet.Cells[r, FirstPeriodColumn].Value = ValueConverter.ToStr(valueRow[StringTable.Get(2103599756) + firstPeriod]);
                            }
                            if (secondPeriod != string.Empty && valueTable.Columns.Contains(StringTable.Get(2103599756) + secondPeriod) && ValueConverter.ToBool(valueRow[StringTable.Get(2103599775) + secondPeriod]))
                            {
                                sheet.Cells[r, SecondPeriodColumn].Value = ValueConverter.ToStr(valueRow[StringTable.Get(2103599756) + secondPeriod]);
                            }
                        }
                    }
                }
            }
        }
        spread.SaveExcel(exportFile, (FarPoint.Excel.ExcelSaveFlags)2048);
        return exportFile;
    }

    /// <summary>
    /// Returns the first row matching the filter, or null.
    /// </summary>
    private DataRow FindRow(DataTable table, string filter)
    {
        DataRow[] rows = table.Select(filter);
        if (rows != null && rows.Length > 0)
        {
            return rows[0];
        }
        return null;
    }

    /// <summary>
    /// Removes two texts and keeps names of up to 31 characters, the longest sheet name Excel
    /// accepts. Longer names become the first 24 characters, a text and the last 3.
    /// </summary>
    public string MakeSheetName(string name)
    {
        name = name.Replace(StringTable.Get(2103600045), string.Empty).Replace(StringTable.Get(2103600053), string.Empty).Trim();
        string shortName = string.Empty;
        if (name.Length <= 31)
        {
            shortName = name;
        }
        else
        {
            shortName = name.Substring(0, 24) + StringTable.Get(2103600061) + name.Substring(name.Length - 3);
        }
        int counter = 0;
        string sheetName = shortName;
        // Duplicates get a counter: Sales, then Sales1, Sales2; a short name longer than 29
        // characters keeps its first 28 before the counter.
        while (spread.Sheets.Find(sheetName) != null)
        {
            counter++;
            if (shortName.Length > 29)
            {
                sheetName = shortName.Substring(0, 28) + counter;
            }
            else
            {
                sheetName = shortName + counter;
            }
        }
        return sheetName;
    }

    /// <summary>
    /// Sheet name, separator, column label and 1-based row; column index 1 at row index 4 gives
    /// that column's label followed by 5.
    /// </summary>
    private string GetCellAddress(Cell cell)
    {
        string sheetName = ((SheetView)cell.Parent.Parent).SheetName;
        return string.Concat(sheetName, StringTable.Get(2103602578), cell.Column.Label, cell.Row.Index + 1);
    }

    /// <summary>
    /// Sheet name, a text, 1-based row, a text and 1-based column, so row index 4 and column index
    /// 1 give 5 and 2; FindCell and FillFixedSheets parse this form back.
    /// </summary>
    private string GetCellReference(Cell cell, bool absolute)
    {
        string sheetName = ((SheetView)cell.Parent.Parent).SheetName;
        return string.Concat(sheetName, StringTable.Get(2103602563), cell.Row.Index + 1, StringTable.Get(2103602570), cell.Column.Index + 1);
    }

    /// <summary>
    /// Text before the first separator, or empty when the reference has none.
    /// </summary>
    private string GetSheetPart(string reference)
    {
        string sheetName = reference;
        if (sheetName.Contains(StringTable.Get(2103602578)))
        {
            sheetName = sheetName.Substring(0, sheetName.IndexOf(StringTable.Get(2103602578)));
            return sheetName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Turns a GetCellReference string back into a cell. It drops the sheet name, separator and a
    /// marker text, reads the row before the column marker and the column after it, and converts
    /// both to 0-based. Returns null for an unknown sheet or a row or column below 1.
    /// </summary>
    private Cell FindCell(string reference)
    {
        string sheetName = GetSheetPart(reference);
        if (ValueConverter.IsBlank(sheetName))
        {
            return null;
        }
        SheetView sheet = spread.Sheets.Find(sheetName);
        if (sheet != null)
        {
            reference = reference.Replace(sheetName + StringTable.Get(2103602578), string.Empty).Replace(StringTable.Get(2103602586), string.Empty);
            int row = ValueConverter.ToInt(reference.Substring(0, reference.IndexOf(StringTable.Get(2103602570)))) - 1;
            reference = reference.Substring(reference.IndexOf(StringTable.Get(2103602570)) + 1);
            int column = ValueConverter.ToInt(reference) - 1;
            if (row >= 0 && column >= 0)
            {
                return sheet.Cells[row, column];
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Empty for an empty key or a missing entry, so callers can simply compare with string.Empty.
    /// </summary>
    public string GetMapValue(Dictionary<string, string> map, string key)
    {
        if (key == string.Empty)
        {
            return string.Empty;
        }
        string value = string.Empty;
        map.TryGetValue(key, out value);
        return ValueConverter.ToStr(value);
    }

    /// <summary>
    /// Builds a filled workbook for a filing. It loads the filing's tables and copies the input
    /// workbook to targetFile, then opens it. It expands report and dimension sheets when the list
    /// asks for it, fills the fixed sheets, and saves through SaveWithExcel. Any exception becomes
    /// error and a false result.
    /// </summary>
    public bool TryImport(string reportId, string filingId, string sheetList, string fixedSheets, string targetFile, bool keepOpen, out string error)
    {
        // Resetting the changed-cell list here means SaveWithExcel replays only cells written
        // during this call.
        changedCells = new List<string[]>();
        changedCellKeys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        error = string.Empty;
        string query = StringTable.Get(2103466628) + SqlEscaper.Escape(reportId) + StringTable.Get(2103599786);
        reportTable = database.QueryTable(query);
        query = StringTable.Get(2103466751) + SqlEscaper.Escape(reportId) + StringTable.Get(2103599786);
        companyTable = database.QueryTable(query);
        query = StringTable.Get(2103452976) + SqlEscaper.Escape(filingId) + StringTable.Get(2103599786);
        dimensionValueTable = database.QueryTable(query);
        query = StringTable.Get(2103453043) + SqlEscaper.Escape(filingId) + StringTable.Get(2103599786);
        valueTable = database.QueryTable(query);
        query = StringTable.Get(2103453103) + SqlEscaper.Escape(filingId) + StringTable.Get(2103599786);
        cellTable = database.QueryTable(query);
        query = StringTable.Get(2103453158) + SqlEscaper.Escape(filingId) + StringTable.Get(2103599786);
        noteTable = database.QueryTable(query);
        query = StringTable.Get(2103462483) + SqlEscaper.Escape(filingId) + StringTable.Get(2103627929);
        periodTable = database.QueryTable(query);
        firstPeriod = ValueConverter.ToStr(periodTable.Rows[0][StringTable.Get(2103592004)]);
        if (periodTable.Rows.Count > 1)
        {
            secondPeriod = ValueConverter.ToStr(periodTable.Rows[1][StringTable.Get(2103592004)]);
        }
        else
        {
            secondPeriod = string.Empty;
        }
        string templateFile = AppSettingsStore.GetInputWorkbookPath();
        string workFile = targetFile;
        try
        {
            File.Copy(templateFile, workFile, true);
            FarPoint.Excel.ExcelWarningList warnings = new FarPoint.Excel.ExcelWarningList();
            spread = new FpSpread();
            spread.OpenExcel(workFile, (FarPoint.Excel.ExcelOpenFlags)1, warnings);
            // Report and dimension sheets are expanded only when the list contains one of these
            // texts; fixed sheets are always filled.
            if (sheetList.Contains(StringTable.Get(2103581752)) || sheetList.Contains(StringTable.Get(2103467416)))
            {
                try
                {
                    ExpandSheets(spread, workFile, sheetList);
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return false;
                }
            }
            try
            {
                FillFixedSheets(spread, sheetList, fixedSheets);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
            SaveWithExcel(targetFile, spread);
        }
        catch (Exception ex)
        {
            error = ex.Message;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Replays the cells recorded by MarkChanged into a fresh copy of the input workbook through
    /// late-bound COM calls, then copies the saved result over targetFile. changedCells must keep
    /// its recorded order, because a worksheet is fetched again only when the sheet name differs
    /// from the previous entry.
    /// </summary>
    public void SaveWithExcel(string targetFile, FpSpread source)
    {
        formattedColumns = new Dictionary<string, bool>();
        string workFile = targetFile + StringTable.Get(2103453148);
        if (File.Exists(workFile + StringTable.Get(2103624105)))
        {
            File.Delete(workFile + StringTable.Get(2103624105));
        }
        File.Copy(AppSettingsStore.GetInputWorkbookPath(), workFile, true);
        // The automation object is created from a ProgID and driven only through reflection, so no
        // interop assembly is needed.
        Type excelType = Type.GetTypeFromProgID(StringTable.Get(2103452719));
        object excel = Activator.CreateInstance(excelType);
        SetComProperty(excel, StringTable.Get(2103452679), false);
        SetComProperty(excel, StringTable.Get(2103452689), false);
        object[] args = new object[] { workFile };
        object workbooks = GetComProperty(excel, StringTable.Get(2103452773));
        object workbook = CallComMethod(workbooks, StringTable.Get(2103592051), args);
        CallComMethodWithArgument(workbook, StringTable.Get(2103452789), string.Empty);
        object worksheets = GetComProperty(workbook, StringTable.Get(2103452741));
        object worksheet = GetComItem(worksheets, StringTable.Get(2103452756), StringTable.Get(2103465867));
        // Writes a value into row 3 of the info sheet before any cell is replayed.
        SetCellComment(3, StringTable.Get(2103629323), StringTable.Get(2103452833), worksheet);
        try
        {
            SetComProperty(workbook, StringTable.Get(2103452850), false);
        }
        catch
        {
        }
        // The replay runs between this setting of the property and its reset to -4105 below.
        SetComProperty(excel, StringTable.Get(2103610551), -4135);
        SheetView sheet = null;
        Dictionary<string, bool> touchedSheets = new Dictionary<string, bool>();
        for (int i = 0; i < changedCells.Count; i++)
        {
            // A sheet is looked up once per run of consecutive entries for it; a failed lookup
            // leaves both references null, and that run is skipped.
            if (i == 0 || changedCells[i][0] != changedCells[i - 1][0])
            {
                try
                {
                    worksheet = GetComItem(worksheets, StringTable.Get(2103452756), changedCells[i][0]);
                    sheet = source.Sheets.Find(changedCells[i][0]);
                    CallComMethodWithArgument(worksheet, StringTable.Get(2103452789), string.Empty);
                    touchedSheets[sheet.SheetName] = true;
                }
                catch
                {
                    worksheet = null;
                    sheet = null;
                }
            }
            if (worksheet != null && sheet != null)
            {
                // Entries hold sheet name, column label, column index and row index; the value
                // goes to label plus 1-based row, so label B with row index 4 gives B5.
                int column = ValueConverter.ToInt(changedCells[i][2]);
                int row = ValueConverter.ToInt(changedCells[i][3]);
                string columnLabel = changedCells[i][1];
                try
                {
                    Cell cell = sheet.Cells[row, column];
                    SetCellComment(row + 1, columnLabel, cell.Value, worksheet);
                    // A cell note becomes a comment on the same cell, addressed with 1-based row
                    // and column.
                    if (!ValueConverter.IsEmpty(cell.Note))
                    {
                        object cells = GetComProperty(worksheet, StringTable.Get(2103452809));
                        object range = GetComItem(cells, StringTable.Get(2103452756), row + 1, column + 1);
                        object comment = CallComMethod(range, StringTable.Get(2103452821), null);
                        CallComMethodWithArgument(comment, StringTable.Get(2103624733), cell.Note);
                    }
                    UnlockPairColumns(workbook, worksheet, sheet.SheetName, row, column);
                }
                catch
                {
                }
            }
        }
        SetComProperty(excel, StringTable.Get(2103610551), -4105);
        foreach (KeyValuePair<string, bool> touched in touchedSheets)
        {
            worksheet = GetComItem(worksheets, StringTable.Get(2103452756), touched.Key);
            if (worksheet != null)
            {
                CallComMethodWithArgument(worksheet, StringTable.Get(2103452900), string.Empty);
            }
        }
        // The version property is parsed as a float and truncated; 10 gets ten argument slots, and
        // 9 or any other value gets nine.
        switch ((int)float.Parse((string)GetComProperty(excel, StringTable.Get(2103452918))))
        {
            case 9:
                args = new object[9];
                break;
            case 10:
                args = new object[10];
                break;
            default:
                args = new object[9];
                break;
        }
        CallComMethodWithArgument(workbook, StringTable.Get(2103452900), string.Empty);
        // The first slot holds the save path, the second the value 56, and every further slot
        // Missing.Value.
        args[0] = workFile + StringTable.Get(2103624105);
        args[1] = 56;
        for (int i = 2; i < args.Length; i++)
        {
            args[i] = Missing.Value;
        }
        SetComProperty(excel, StringTable.Get(2103452689), false);
        try
        {
            SetComProperty(workbook, StringTable.Get(2103452850), false);
        }
        catch
        {
        }
        try
        {
            CallComMethod(worksheet, StringTable.Get(2103452864), args);
        }
        catch
        {
        }
        // A three-slot call with a null first slot and two Missing values is made on the workbook;
        // the second application property is set back to true before the final parameterless call.
        args = new object[3];
        for (int i = 1; i < args.Length; i++)
        {
            args[i] = Missing.Value;
        }
        CallComMethod(workbook, StringTable.Get(2103602269), args);
        SetComProperty(excel, StringTable.Get(2103452689), true);
        CallComMethod(excel, StringTable.Get(2103452883), null);
        // The saved copy replaces targetFile; deleting the two temp files may fail without effect.
        File.Copy(workFile + StringTable.Get(2103624105), targetFile, true);
        try
        {
            File.Delete(workFile);
        }
        catch
        {
        }
        try
        {
            File.Delete(workFile + StringTable.Get(2103624105));
        }
        catch
        {
        }
    }

    /// <summary>
    /// Sets a cell value despite the name: the range is addressed by column label plus row, and the
    /// value is written only when a boolean property of the range reads false. Without a worksheet
    /// it does nothing.
    /// </summary>
    public void SetCellComment(int row, string column, object value, object worksheet)
    {
        if (worksheet == null)
        {
            return;
        }
        object range = GetComItem(worksheet, StringTable.Get(2103452888), column + row.ToString(), Missing.Value);
        if (!ValueConverter.ToBool(GetComProperty(range, StringTable.Get(2103453476))))
        {
            SetComProperty(range, StringTable.Get(2103601313), value);
        }
    }

    /// <summary>
    /// Late-bound property set; exceptions propagate, unlike the getters below.
    /// </summary>
    private void SetComProperty(object target, string name, object value)
    {
        target.GetType().InvokeMember(name, BindingFlags.SetProperty, null, target, new object[] { value });
    }

    /// <summary>
    /// Indexed property get with one argument; any failure returns null.
    /// </summary>
    private object GetComItem(object target, string name, object argument)
    {
        try
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, new object[] { argument });
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Indexed property get with two arguments, as used for row and column; any failure returns
    /// null.
    /// </summary>
    private object GetComItem(object target, string name, object firstArgument, object secondArgument)
    {
        try
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, new object[] { firstArgument, secondArgument });
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Plain property get; null on failure.
    /// </summary>
    private object GetComProperty(object target, string name)
    {
        try
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, null);
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// Late-bound method call; exceptions propagate.
    /// </summary>
    private object CallComMethod(object target, string name, object[] arguments)
    {
        return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, arguments);
    }

    /// <summary>
    /// Late-bound method call with one argument; exceptions propagate.
    /// </summary>
    private object CallComMethodWithArgument(object target, string name, object argument)
    {
        return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, new object[] { argument });
    }

    /// <summary>
    /// Runs once per sheet and column, and only on sheets whose A1 holds the dimension marker. It
    /// changes two properties on both column objects of the pair holding the cell, and all failures
    /// are ignored.
    /// </summary>
    private void UnlockPairColumns(object workbook, object worksheet, string sheetName, int row, int column)
    {
        if (formattedColumns.ContainsKey(string.Concat(sheetName, column)))
        {
            return;
        }
        try
        {
            formattedColumns[string.Concat(sheetName, column)] = true;
            object cells = GetComProperty(worksheet, StringTable.Get(2103452809));
            object firstCell = GetComItem(cells, StringTable.Get(2103452756), 1, 1);
            if (firstCell != null && ValueConverter.ToStr(GetComProperty(firstCell, StringTable.Get(2103601313))) == StringTable.Get(2103461937))
            {
                object leftColumn;
                object rightColumn;
                // Pairs start at the odd 0-based column 11. An odd column is a pair's first column
                // and uses 1-based columns column + 1 and column + 2. An even column is a second
                // column and uses column and column + 1. Columns 11 and 12 thus both select
                // 1-based columns 12 and 13.
                if (column % 2 == 0)
                {
                    rightColumn = GetComProperty(GetComItem(cells, StringTable.Get(2103452756), row + 1, column + 1), StringTable.Get(2103453495));
                    leftColumn = GetComProperty(GetComItem(cells, StringTable.Get(2103452756), row + 1, column), StringTable.Get(2103453495));
                }
                else
                {
                    rightColumn = GetComProperty(GetComItem(cells, StringTable.Get(2103452756), row + 1, column + 2), StringTable.Get(2103453495));
                    leftColumn = GetComProperty(GetComItem(cells, StringTable.Get(2103452756), row + 1, column + 1), StringTable.Get(2103453495));
                }
                CallComMethodWithArgument(workbook, StringTable.Get(2103452789), string.Empty);
                CallComMethodWithArgument(worksheet, StringTable.Get(2103452789), string.Empty);
                SetComProperty(leftColumn, StringTable.Get(2103453444), false);
                SetComProperty(rightColumn, StringTable.Get(2103453444), false);
                SetComProperty(leftColumn, StringTable.Get(2103453463), 25);
                SetComProperty(rightColumn, StringTable.Get(2103453463), 25);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Fills report and dimension sheets of the opened workbook from the loaded tables, marking
    /// every written cell. Dimension sheets get a member pair per distinct stored path, with values
    /// from FillMemberColumns. Ordinary sheets get period values, dates, notes and text blocks.
    /// Each sheet and each row run inside try blocks whose failures are ignored.
    /// </summary>
    public void ExpandSheets(FpSpread targetSpread, string filePath, string sheetList)
    {
        for (int sheetIndex = FirstReportSheet; sheetIndex < targetSpread.Sheets.Count; sheetIndex++)
        {
            SheetView sheet = targetSpread.Sheets[sheetIndex];
            sheet.SheetName = sheet.SheetName;
            targetSpread.Sheets.Add(sheet);
            int headerRow = 0;
            bool isDimensionSheet = ValueConverter.ToStr(sheet.Cells[0, 0].Value) == StringTable.Get(2103461937);
            try
            {
                if (isDimensionSheet)
                {
                    string company = ValueConverter.ToStr(sheet.Cells[1, 0].Value);
                    headerRow = isDimensionSheet ? FindHeaderRow(sheet) : HeaderRowStart;
                    List<string> usedPaths = new List<string>();
                    int firstMemberRow = headerRow - 2;
                    // Walks up from the headings row while column 4 holds the member marker that
                    // AddMemberHeader wrote, so firstMemberRow ends at the top member row; the
                    // codes of those rows are the dimensions.
                    for (int r = headerRow - 1; r >= 0; r--)
                    {
                        if (ValueConverter.ToStr(sheet.Cells[r, 4].Value) != StringTable.Get(2103593240))
                        {
                            break;
                        }
                        firstMemberRow = r;
                    }
                    List<string> dimensions = new List<string>();
                    for (int r = firstMemberRow; r < headerRow; r++)
                    {
                        if (ValueConverter.ToStr(sheet.Cells[r, 4].Value) == StringTable.Get(2103593240))
                        {
                            dimensions.Add(ValueConverter.ToStr(sheet.Cells[r, 0].Value));
                        }
                    }
                    DataRow[] memberRows = null;
                    // Stored rows are selected for this company, the first dimension and the sheet
                    // key from row 2.
                    memberRows = dimensionValueTable.Select(StringTable.Get(2103453541) + SqlEscaper.Escape(company) + StringTable.Get(2103453561) + SqlEscaper.Escape(ValueConverter.ToStr(dimensions[0])) + StringTable.Get(2103453524) + SqlEscaper.Escape(ValueConverter.ToStr(sheet.Cells[2, 0].Value)) + StringTable.Get(2103623194));
                    DataRow mapping = null;
                    if (memberRows != null)
                    {
                        int firstColumn = FirstPeriodColumn;
                        int secondColumn = SecondPeriodColumn;
                        usedPaths.Clear();
                        // Each distinct path claims the next pair, starting at columns 11 and 12.
                        for (int m = 0; m < memberRows.Length; m++)
                        {
                            try
                            {
                                bool added = false;
                                if (usedPaths.IndexOf(ValueConverter.ToStr(memberRows[m][StringTable.Get(2103665495)])) != -1)
                                {
                                    continue;
                                }
                                // A path splits on '>' into parts and each part on '#', and the
                                // text after the first '#' is the member. The first part goes to
                                // headerRow minus the number of parts, the top member row for a
                                // path of that depth.
                                string[] pathParts = ValueConverter.ToStr(memberRows[m][StringTable.Get(2103665495)]).Split('>');
                                int targetRow = headerRow - pathParts.Length;
                                usedPaths.Add(ValueConverter.ToStr(memberRows[m][StringTable.Get(2103665495)]));
                                for (int part = 0; part < pathParts.Length; part++)
                                {
                                    string member = pathParts[part].Split('#')[1];
                                    added = true;
                                    if (!member.Contains(StringTable.Get(2103599866)))
                                    {
                                        // A mapped member writes its label into the current pair
                                        // and fills values for the full path. An unmapped member
                                        // is a numbered placeholder whose number n selects
                                        // memberColumnPairs entry n - 1 for its columns, and
                                        // values are filled for that part alone.
                                        mapping = Data.FindFirstRow(Data.GetMappings(), StringTable.Get(2103576918) + SqlEscaper.Escape(member) + StringTable.Get(2103577032) + SqlEscaper.Escape(company) + StringTable.Get(2103599985));
                                        if (mapping != null)
                                        {
                                            if (part == 0)
                                            {
                                                sheet.Columns[firstColumn].Visible = true;
                                                sheet.Columns[secondColumn].Visible = true;
                                            }
                                            sheet.Cells[targetRow, firstColumn].Value = mapping[StringTable.Get(2103635288)];
                                            MarkChanged(sheet.Cells[targetRow, firstColumn]);
                                            sheet.Cells[targetRow, firstColumn].ColumnSpan = 2;
                                            sheet.Cells[targetRow, firstColumn].Border = new FarPoint.Win.LineBorder(Color.Black, 2);
                                            targetRow++;
                                            FillMemberColumns(sheet, company, ValueConverter.ToStr(memberRows[m][StringTable.Get(2103665495)]), firstColumn, secondColumn, headerRow);
                                        }
                                        else
                                        {
                                            int pairIndex = ValueConverter.ToInt(member.Split(' ')[1]) - 1;
                                            string[] pair = ValueConverter.ToStr(memberColumnPairs.GetValue(pairIndex)).Split(',');
                                            sheet.Columns[ValueConverter.ToInt(pair[0])].Visible = true;
                                            sheet.Columns[ValueConverter.ToInt(pair[1])].Visible = true;
                                            sheet.Cells[targetRow, ValueConverter.ToInt(pair[0])].Value = member;
                                            MarkChanged(sheet.Cells[targetRow, ValueConverter.ToInt(pair[0])]);
                                            FillMemberColumns(sheet, company, pathParts[part], ValueConverter.ToInt(pair[0]), ValueConverter.ToInt(pair[1]), headerRow);
                                        }
                                    }
                                }
                                // Only paths that wrote something move on to the next pair.
                                if (added)
                                {
                                    firstColumn += 2;
                                    secondColumn += 2;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    // Sheets without the ordinary marker in A1 are left alone.
                    if (ValueConverter.ToStr(sheet.Cells[0, 0].Value) != StringTable.Get(2103461922))
                    {
                        continue;
                    }
                    bool shifted = false;
                    if (ValueConverter.ToStr(sheet.Cells[HeaderRowStart, TitleColumn].Value) == StringTable.Get(2103621533))
                    {
                        shifted = false;
                    }
                    else if (ValueConverter.ToStr(sheet.Cells[HeaderRowStart + 1, TitleColumn].Value) == StringTable.Get(2103621533))
                    {
                        shifted = true;
                    }
                    else
                    {
                        continue;
                    }
                    // Table sheets, whose headings sit one row lower, are not filled.
                    if (shifted)
                    {
                        continue;
                    }
                    headerRow = shifted ? HeaderRowStart + 1 : HeaderRowStart;
                    for (int r = headerRow + 1; r < sheet.NonEmptyRowCount; r++)
                    {
                        if (ValueConverter.IsBlank(sheet.Cells[r, TitleColumn].Value))
                        {
                            break;
                        }
                        string code = ValueConverter.ToStr(sheet.Cells[r, CodeColumn].Value);
                        string typeName = ValueConverter.ToStr(sheet.Cells[r, TypeColumn].Value).ToLower();
                        // Rows whose code contains this text are skipped; rows whose code contains
                        // the text-kind marker fill text blocks through the reference in their
                        // period cells.
                        if (!code.Contains(StringTable.Get(2103599793)))
                        {
                            if (code.Contains(StringTable.Get(2103462822)))
                            {
                                DataRow firstText = FindRow(valueTable, StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(firstPeriod) + StringTable.Get(2103599985));
                                if (firstText != null)
                                {
                                    FillTextBlock(targetSpread, code, ValueConverter.ToStr(sheet.Cells[r, FirstPeriodColumn].Value).Replace(StringTable.Get(2103591013), string.Empty), ValueConverter.ToStr(firstText[StringTable.Get(2103601313)]));
                                }
                                DataRow secondText = null;
                                if (secondPeriod != string.Empty)
                                {
                                    secondText = FindRow(valueTable, StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(secondPeriod) + StringTable.Get(2103599985));
                                }
                                if (secondText != null)
                                {
                                    FillTextBlock(targetSpread, code, ValueConverter.ToStr(sheet.Cells[r, SecondPeriodColumn].Value).Replace(StringTable.Get(2103591013), string.Empty), ValueConverter.ToStr(secondText[StringTable.Get(2103601313)]));
                                }
                            }
                            else
                            {
                                string level = ValueConverter.ToStr(sheet.Cells[r, LevelColumn].Value);
                                string label = ValueConverter.ToStr(sheet.Cells[r, LabelColumn].Value);
                                try
                                {
                                    // A concept that also has a stored dimension value is skipped
                                    // when its label contains either of these texts.
                                    DataRow dimensionValue = FindRow(dimensionValueTable, StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(firstPeriod) + StringTable.Get(2103599985));
                                    if (dimensionValue != null)
                                    {
                                        if (label.Contains(StringTable.Get(2103453583)) || label.Contains(StringTable.Get(2103453664)))
                                        {
                                            continue;
                                        }
                                    }
                                    DataRow[] firstValues = valueTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453691) + SqlEscaper.Escape(level) + StringTable.Get(2103453623) + SqlEscaper.Escape(firstPeriod) + StringTable.Get(2103453649) + SqlEscaper.Escape(label) + StringTable.Get(2103599985));
                                    DataRow secondValue = null;
                                    if (secondPeriod != string.Empty)
                                    {
                                        secondValue = FindRow(valueTable, StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453691) + SqlEscaper.Escape(level) + StringTable.Get(2103453623) + SqlEscaper.Escape(secondPeriod) + StringTable.Get(2103453649) + SqlEscaper.Escape(label) + StringTable.Get(2103599985));
                                    }
                                    if (firstValues == null && secondValue == null)
                                    {
                                        continue;
                                    }
                                    DataRow note = null;
                                    if (firstValues.Length > 0)
                                    {
                                        // Number-like types are right-aligned and written as
                                        // doubles. When the label contains a certain text the
                                        // stored value is written even if empty; otherwise only
                                        // non-empty values are written.
                                        if (typeName == StringTable.Get(2103614730) || ReportBuilder.IsSimpleType(typeName) || typeName == StringTable.Get(2103614814) || typeName == StringTable.Get(2103614857))
                                        {
                                            sheet.Cells[r, FirstPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                                            if (label.ToLower().Contains(StringTable.Get(2103453225)))
                                            {
                                                sheet.Cells[r, FirstPeriodColumn].Value = ValueConverter.ToDouble(firstValues[0][StringTable.Get(2103601313)]);
                                                MarkChanged(sheet.Cells[r, FirstPeriodColumn]);
                                            }
                                            else if (!ValueConverter.IsEmpty(firstValues[0][StringTable.Get(2103601313)]))
                                            {
                                                sheet.Cells[r, FirstPeriodColumn].Value = ValueConverter.ToDouble(firstValues[0][StringTable.Get(2103601313)]);
                                                MarkChanged(sheet.Cells[r, FirstPeriodColumn]);
                                            }
                                        }
                                        else if (ReportBuilder.IsOptionKind(typeName))
                                        {
                                            DateTimeCellType firstDateType = new DateTimeCellType();
                                            firstDateType.DateTimeFormat = DateTimeFormat.UserDefined;
                                            firstDateType.UserDefinedFormat = StringTable.Get(2103586083);
                                            sheet.Cells[r, FirstPeriodColumn].CellType = firstDateType;
                                            if (ValueConverter.ToStr(firstValues[0][StringTable.Get(2103601313)]) != string.Empty && !sheet.Cells[r, FirstPeriodColumn].Locked)
                                            {
                                                sheet.Cells[r, FirstPeriodColumn].Value = ValueConverter.ToDate(firstValues[0][StringTable.Get(2103601313)]);
                                                MarkChanged(sheet.Cells[r, FirstPeriodColumn]);
                                            }
                                        }
                                        else if (!sheet.Cells[r, FirstPeriodColumn].Locked)
                                        {
                                            sheet.Cells[r, FirstPeriodColumn].Value = firstValues[0][StringTable.Get(2103601313)];
                                            MarkChanged(sheet.Cells[r, FirstPeriodColumn]);
                                        }
                                        // The stored value's id leads to a note row, which becomes
                                        // the cell's note.
                                        note = FindRow(noteTable, StringTable.Get(2103635390) + SqlEscaper.Escape(ValueConverter.ToStr(firstValues[0][StringTable.Get(2103635926)])) + StringTable.Get(2103599985));
                                        if (note != null)
                                        {
                                            sheet.Cells[r, FirstPeriodColumn].Note = ValueConverter.ToStr(note[StringTable.Get(2103605124)]);
                                        }
                                    }
                                    // The second period follows the same steps with a slightly
                                    // different list of number-like type names.
                                    if (secondValue != null)
                                    {
                                        if (typeName == StringTable.Get(2103614730) || typeName == StringTable.Get(2103614896) || typeName == StringTable.Get(2103614814) || typeName == StringTable.Get(2103614857))
                                        {
                                            sheet.Cells[r, SecondPeriodColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                                            if (label.ToLower().Contains(StringTable.Get(2103453225)))
                                            {
                                                sheet.Cells[r, SecondPeriodColumn].Value = ValueConverter.ToDouble(secondValue[StringTable.Get(2103601313)]);
                                                MarkChanged(sheet.Cells[r, SecondPeriodColumn]);
                                            }
                                            else if (!ValueConverter.IsEmpty(secondValue[StringTable.Get(2103601313)]))
                                            {
                                                sheet.Cells[r, SecondPeriodColumn].Value = ValueConverter.ToDouble(secondValue[StringTable.Get(2103601313)]);
                                                MarkChanged(sheet.Cells[r, SecondPeriodColumn]);
                                            }
                                        }
                                        else if (ReportBuilder.IsOptionKind(typeName))
                                        {
                                            DateTimeCellType secondDateType = new DateTimeCellType();
                                            secondDateType.DateTimeFormat = DateTimeFormat.UserDefined;
                                            secondDateType.UserDefinedFormat = StringTable.Get(2103586083);
                                            sheet.Cells[r, SecondPeriodColumn].CellType = secondDateType;
                                            if (ValueConverter.ToStr(secondValue[StringTable.Get(2103601313)]) != string.Empty && !sheet.Cells[r, SecondPeriodColumn].Locked)
                                            {
                                                sheet.Cells[r, SecondPeriodColumn].Value = ValueConverter.ToDate(secondValue[StringTable.Get(2103601313)]);
                                                MarkChanged(sheet.Cells[r, SecondPeriodColumn]);
                                            }
                                        }
                                        else if (!sheet.Cells[r, SecondPeriodColumn].Locked)
                                        {
                                            sheet.Cells[r, SecondPeriodColumn].Value = secondValue[StringTable.Get(2103601313)];
                                            MarkChanged(sheet.Cells[r, SecondPeriodColumn]);
                                        }
                                        note = FindRow(noteTable, StringTable.Get(2103635390) + SqlEscaper.Escape(ValueConverter.ToStr(secondValue[StringTable.Get(2103635926)])) + StringTable.Get(2103599985));
                                        if (note != null)
                                        {
                                            sheet.Cells[r, SecondPeriodColumn].Note = ValueConverter.ToStr(note[StringTable.Get(2103605124)]);
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Fills one member pair of a dimension sheet from dimensionValueTable for the rows below the
    /// headings, matching code, period and member path. Rows whose label contains certain texts
    /// also match on label, and text-kind rows fill text blocks. The rest also match on company and
    /// set numbers, dates or raw values, resetting the back colour where a value is written.
    /// </summary>
    private void FillMemberColumns(SheetView sheet, string company, string memberPath, int firstColumn, int secondColumn, int headerRow)
    {
        for (int r = headerRow + 1; r < sheet.NonEmptyRowCount; r++)
        {
            if (ValueConverter.IsBlank(sheet.Cells[r, TitleColumn].Value))
            {
                return;
            }
            string code = ValueConverter.ToStr(sheet.Cells[r, CodeColumn].Value);
            string typeName = ValueConverter.ToStr(sheet.Cells[r, TypeColumn].Value).ToLower();
            if (!code.Contains(StringTable.Get(2103599793)))
            {
                string label = ValueConverter.ToStr(sheet.Cells[r, LabelColumn].Value);
                DataRow[] found = null;
                // Label-matched rows write non-empty values as doubles into the pair and attach
                // any note found by the value row's id.
                if (label.ToLower().Contains(StringTable.Get(2103667295)) || label.ToLower().Contains(StringTable.Get(2103453240)))
                {
                    found = dimensionValueTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(firstPeriod) + StringTable.Get(2103453203) + SqlEscaper.Escape(memberPath) + StringTable.Get(2103453289) + SqlEscaper.Escape(label) + StringTable.Get(2103599985));
                    if (found != null && found.Length >= 1)
                    {
                        sheet.Cells[r, firstColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                        if (!ValueConverter.IsEmpty(found[0][StringTable.Get(2103601313)]))
                        {
                            sheet.Cells[r, firstColumn].Value = ValueConverter.ToDouble(found[0][StringTable.Get(2103601313)]);
                            MarkChanged(sheet.Cells[r, firstColumn]);
                        }
                        DataRow firstNote = FindRow(noteTable, StringTable.Get(2103635390) + ValueConverter.ToStr(found[0][StringTable.Get(2103637442)]) + StringTable.Get(2103599985));
                        if (firstNote != null)
                        {
                            sheet.Cells[r, firstColumn].Note = ValueConverter.ToStr(firstNote[StringTable.Get(2103605124)]);
                        }
                    }
                    found = dimensionValueTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(secondPeriod) + StringTable.Get(2103453203) + SqlEscaper.Escape(memberPath) + StringTable.Get(2103453289) + SqlEscaper.Escape(label) + StringTable.Get(2103599985));
                    if (found != null && found.Length >= 1)
                    {
                        sheet.Cells[r, secondColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                        if (!ValueConverter.IsEmpty(found[0][StringTable.Get(2103601313)]))
                        {
                            sheet.Cells[r, secondColumn].Value = ValueConverter.ToDouble(found[0][StringTable.Get(2103601313)]);
                            MarkChanged(sheet.Cells[r, secondColumn]);
                        }
                        DataRow secondNote = FindRow(noteTable, StringTable.Get(2103635390) + ValueConverter.ToStr(found[0][StringTable.Get(2103637442)]) + StringTable.Get(2103599985));
                        if (secondNote != null)
                        {
                            sheet.Cells[r, secondColumn].Note = ValueConverter.ToStr(secondNote[StringTable.Get(2103605124)]);
                        }
                    }
                }
                else if (code.Contains(StringTable.Get(2103462822)))
                {
                    DataRow firstText = FindRow(dimensionValueTable, StringTable.Get(2103599624) + code + StringTable.Get(2103453623) + firstPeriod + StringTable.Get(2103453203) + memberPath + StringTable.Get(2103599985));
                    if (firstText != null)
                    {
                        DataRow firstTextNote = FindRow(noteTable, StringTable.Get(2103635390) + ValueConverter.ToStr(firstText[StringTable.Get(2103637442)]) + StringTable.Get(2103599985));
                        if (firstTextNote != null)
                        {
                            sheet.Cells[r, firstColumn].Note = ValueConverter.ToStr(firstTextNote[StringTable.Get(2103605124)]);
                        }
                        FillTextBlock(spread, code, ValueConverter.ToStr(sheet.Cells[r, firstColumn].Value).Replace(StringTable.Get(2103591013), string.Empty), ValueConverter.ToStr(firstText[StringTable.Get(2103601313)]));
                    }
                    DataRow secondText = null;
                    if (secondPeriod != string.Empty)
                    {
                        secondText = FindRow(dimensionValueTable, StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(secondPeriod) + StringTable.Get(2103453203) + SqlEscaper.Escape(memberPath) + StringTable.Get(2103599985));
                    }
                    if (secondText != null)
                    {
                        DataRow secondTextNote = FindRow(noteTable, StringTable.Get(2103635390) + SqlEscaper.Escape(ValueConverter.ToStr(secondText[StringTable.Get(2103637442)])) + StringTable.Get(2103599985));
                        if (secondTextNote != null)
                        {
                            sheet.Cells[r, secondColumn].Note = ValueConverter.ToStr(secondTextNote[StringTable.Get(2103605124)]);
                        }
                        FillTextBlock(spread, code, ValueConverter.ToStr(sheet.Cells[r, secondColumn].Value).Replace(StringTable.Get(2103591013), string.Empty), ValueConverter.ToStr(secondText[StringTable.Get(2103601313)]));
                    }
                }
                else
                {
                    // Remaining rows are matched on company as well; a note attaches even when no
                    // value is written.
                    DataRow[] firstValues = dimensionValueTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(firstPeriod) + StringTable.Get(2103453255) + SqlEscaper.Escape(company) + StringTable.Get(2103453203) + SqlEscaper.Escape(memberPath) + StringTable.Get(2103599985));
                    if (firstValues != null)
                    {
                        if (firstValues.Length > 0)
                        {
                            DataRow firstNote = FindRow(noteTable, StringTable.Get(2103635390) + SqlEscaper.Escape(ValueConverter.ToStr(firstValues[0][StringTable.Get(2103637442)])) + StringTable.Get(2103599985));
                            if (firstNote != null)
                            {
                                sheet.Cells[r, firstColumn].Note = ValueConverter.ToStr(firstNote[StringTable.Get(2103605124)]);
                            }
                            if (typeName == StringTable.Get(2103614730) || typeName == StringTable.Get(2103614896) || typeName == StringTable.Get(2103614814) || typeName == StringTable.Get(2103614857))
                            {
                                sheet.Cells[r, firstColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                                if (label.ToLower().Contains(StringTable.Get(2103453225)) && !ValueConverter.IsEmpty(firstValues[0][StringTable.Get(2103601313)]))
                                {
                                    sheet.Cells[r, firstColumn].Value = ValueConverter.ToDouble(firstValues[0][StringTable.Get(2103601313)]);
                                    MarkChanged(sheet.Cells[r, firstColumn]);
                                }
                                else if (!ValueConverter.IsEmpty(firstValues[0][StringTable.Get(2103601313)]) && !sheet.Cells[r, firstColumn].Locked)
                                {
                                    sheet.Cells[r, firstColumn].Locked = false;
                                    sheet.Cells[r, firstColumn].ResetBackColor();
                                    sheet.Cells[r, firstColumn].Value = ValueConverter.ToDouble(firstValues[0][StringTable.Get(2103601313)]);
                                    MarkChanged(sheet.Cells[r, firstColumn]);
                                }
                            }
                            else if (typeName == StringTable.Get(2103614588))
                            {
                                DateTimeCellType firstDateType = new DateTimeCellType();
                                firstDateType.DateTimeFormat = DateTimeFormat.UserDefined;
                                firstDateType.UserDefinedFormat = StringTable.Get(2103586083);
                                sheet.Cells[r, firstColumn].CellType = firstDateType;
                                if (!ValueConverter.IsEmpty(firstValues[0][StringTable.Get(2103601313)]) && !sheet.Cells[r, firstColumn].Locked)
                                {
                                    sheet.Cells[r, firstColumn].Value = ValueConverter.ToDate(firstValues[0][StringTable.Get(2103601313)]);
                                    MarkChanged(sheet.Cells[r, firstColumn]);
                                }
                            }
                            else if (!sheet.Cells[r, firstColumn].Locked && !ValueConverter.IsEmpty(firstValues[0][StringTable.Get(2103601313)]))
                            {
                                sheet.Cells[r, firstColumn].Locked = false;
                                sheet.Cells[r, firstColumn].ResetBackColor();
                                sheet.Cells[r, firstColumn].Value = firstValues[0][StringTable.Get(2103601313)];
                                MarkChanged(sheet.Cells[r, firstColumn]);
                            }
                        }
                        DataRow[] secondValues = null;
                        if (secondPeriod != string.Empty)
                        {
                            secondValues = dimensionValueTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(code) + StringTable.Get(2103453623) + SqlEscaper.Escape(secondPeriod) + StringTable.Get(2103453255) + SqlEscaper.Escape(company) + StringTable.Get(2103453203) + SqlEscaper.Escape(memberPath) + StringTable.Get(2103599985));
                        }
                        if (secondValues != null && secondValues.Length > 0)
                        {
                            DataRow secondNote = FindRow(noteTable, StringTable.Get(2103635390) + SqlEscaper.Escape(ValueConverter.ToStr(secondValues[0][StringTable.Get(2103637442)])) + StringTable.Get(2103599985));
                            if (secondNote != null)
                            {
                                sheet.Cells[r, secondColumn].Note = ValueConverter.ToStr(secondNote[StringTable.Get(2103605124)]);
                            }
                            if (typeName == StringTable.Get(2103614730) || typeName == StringTable.Get(2103614896) || typeName == StringTable.Get(2103614814) || typeName == StringTable.Get(2103614857))
                            {
                                sheet.Cells[r, secondColumn].HorizontalAlignment = CellHorizontalAlignment.Right;
                                if (label.ToLower().Contains(StringTable.Get(2103453225)) && !ValueConverter.IsEmpty(secondValues[0][StringTable.Get(2103601313)]))
                                {
                                    sheet.Cells[r, secondColumn].Value = ValueConverter.ToDouble(secondValues[0][StringTable.Get(2103601313)]);
                                    MarkChanged(sheet.Cells[r, secondColumn]);
                                }
                                else if (!ValueConverter.IsEmpty(secondValues[0][StringTable.Get(2103601313)]) && !sheet.Cells[r, secondColumn].Locked)
                                {
                                    sheet.Cells[r, secondColumn].Locked = false;
                                    sheet.Cells[r, secondColumn].ResetBackColor();
                                    sheet.Cells[r, secondColumn].Value = ValueConverter.ToDouble(secondValues[0][StringTable.Get(2103601313)]);
                                    MarkChanged(sheet.Cells[r, secondColumn]);
                                }
                            }
                            else if (typeName == StringTable.Get(2103614588))
                            {
                                DateTimeCellType secondDateType = new DateTimeCellType();
                                secondDateType.DateTimeFormat = DateTimeFormat.UserDefined;
                                secondDateType.UserDefinedFormat = StringTable.Get(2103586083);
                                sheet.Cells[r, secondColumn].CellType = secondDateType;
                                if (!ValueConverter.IsEmpty(secondValues[0][StringTable.Get(2103601313)]) && !sheet.Cells[r, secondColumn].Locked)
                                {
                                    sheet.Cells[r, secondColumn].Value = ValueConverter.ToDate(secondValues[0][StringTable.Get(2103601313)]);
                                    MarkChanged(sheet.Cells[r, secondColumn]);
                                }
                            }
                            else if (!sheet.Cells[r, secondColumn].Locked && !ValueConverter.IsEmpty(secondValues[0][StringTable.Get(2103601313)]))
                            {
                                sheet.Cells[r, secondColumn].Locked = false;
                                sheet.Cells[r, secondColumn].ResetBackColor();
                                sheet.Cells[r, secondColumn].Value = secondValues[0][StringTable.Get(2103601313)];
                                MarkChanged(sheet.Cells[r, secondColumn]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes text into the text-sheet row reserved by AddTextCell for this concept and cell. The
    /// text sheet is looked up in targetSpread, and nothing happens when it is missing.
    /// </summary>
    private void FillTextBlock(FpSpread targetSpread, string conceptCode, string cellAddress, string text)
    {
        SheetView blockSheet = targetSpread.Sheets.Find(StringTable.Get(2103462255));
        if (blockSheet == null)
        {
            return;
        }
        // The target row is the one whose concept matches and whose address contains the separator
        // plus the given cell address.
        for (int r = 0; r < blockSheet.NonEmptyRowCount; r++)
        {
            string concept = ValueConverter.ToStr(blockSheet.Cells[r, 0].Value);
            string address = ValueConverter.ToStr(blockSheet.Cells[r, 1].Value);
            if (concept == conceptCode && address.Contains(StringTable.Get(2103602578) + cellAddress))
            {
                try
                {
                    // Text is cut into 950-character chunks from column 2 on, each prefixed by a
                    // text and all but the last followed by a suffix. For 2,000 characters, parts
                    // = 2000 / 950 + 1 = 3: characters 0 to 949 and 950 to 1899 with suffixes,
                    // then 1900 to 1999. A length that is an exact multiple, such as 1,900, ends
                    // with a chunk holding only the prefix.
                    int parts = text.Length / 950 + 1;
                    int partLength = 950;
                    int column = 2;
                    int offset = 0;
                    for (int part = 0; part < parts; part++)
                    {
                        // At most 240 regular chunks are written; part 240 takes all remaining
                        // text from offset 228,000 on.
                        if (part == 240)
                        {
                            blockSheet.Cells[r, column].Value = StringTable.Get(2103665060) + text.Substring(offset);
                            MarkChanged(blockSheet.Cells[r, column]);
                            break;
                        }
                        if (offset + partLength > text.Length)
                        {
                            blockSheet.Cells[r, column].Value = StringTable.Get(2103665060) + text.Substring(offset);
                            MarkChanged(blockSheet.Cells[r, column]);
                        }
                        else
                        {
                            blockSheet.Cells[r, column].Value = StringTable.Get(2103665060) + text.Substring(offset, partLength) + StringTable.Get(2103596954);
                            MarkChanged(blockSheet.Cells[r, column]);
                        }
                        column++;
                        offset += 950;
                    }
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Writes the cells that ReadFixedSheets stored in cellTable back into the listed fixed sheets.
    /// Each stored reference is parsed into a row and column, and the value is written as text,
    /// date or number according to the column's type.
    /// </summary>
    private void FillFixedSheets(FpSpread targetSpread, string sheetList, string fixedSheets)
    {
        string[] sheetNames = sheetList.Trim(',').Split(',');
        for (int i = 0; i < sheetNames.Length; i++)
        {
            sheetNames[i] = sheetNames[i].Trim();
            if (sheetNames[i] != string.Empty && sheetNames[i].ToLower() != StringTable.Get(2103467416) && !IsSkippedSheet(sheetNames[i]))
            {
                SheetView sheet = targetSpread.Sheets.Find(sheetNames[i]);
                if (sheet != null)
                {
                    log.Write(StringTable.Get(2103467494) + sheet.SheetName);
                    keyStartColumn = FindKeyStartColumn(sheet);
                    keyEndColumn = FindKeyEndColumn(sheet);
                    dataStartColumn = FindDataStartColumn(sheet);
                    dataEndColumn = FindDataEndColumn(sheet);
                    dataStartRow = FindDataStartRow(sheet);
                    dataEndRow = FindDataEndRow(sheet);
                    memberStartRow = FindMemberStartRow(sheet);
                    memberEndRow = FindMemberEndRow(sheet);
                    // The stored rows of this sheet are selected by sheet name.
                    DataRow[] cellRows = cellTable.Select(StringTable.Get(2103453279) + SqlEscaper.Escape(sheetNames[i]) + StringTable.Get(2103599985));
                    for (int c = 0; c < cellRows.Length; c++)
                    {
                        string address = ValueConverter.ToStr(cellRows[c][StringTable.Get(2103453357)]).Replace(sheetNames[i] + StringTable.Get(2103602578), string.Empty);
                        // The reference is split at the letter 'C'. The column is always made
                        // 0-based, while the row is reduced by one only for sheet names containing
                        // a certain text.
                        string[] parts = address.Split('C');
                        int row = ValueConverter.ToInt(parts[0].Replace(StringTable.Get(2103602586), string.Empty));
                        int column = ValueConverter.ToInt(parts[1]);
                        if (sheetNames[i].Contains(StringTable.Get(2103453315)))
                        {
                            row--;
                        }
                        column--;
                        string typeName = string.Empty;
                        try
                        {
                            // Data columns convert by the type read from a row chosen by sheet
                            // name; key columns are written as text.
                            if (column >= dataStartColumn)
                            {
                                if (sheetNames[i].Contains(StringTable.Get(2103453315)))
                                {
                                    typeName = ValueConverter.ToStr(sheet.Cells[4, column].Value);
                                }
                                else if (ValueConverter.ToStr(sheetNames[i]).Contains(StringTable.Get(2103453333)) || ValueConverter.ToStr(sheetNames[i]).Contains(StringTable.Get(2103453412)))
                                {
                                    typeName = ValueConverter.ToStr(sheet.Cells[keyEndColumn - 1, column].Value);
                                }
                                else
                                {
                                    typeName = ValueConverter.ToStr(sheet.Cells[keyEndColumn, column].Value);
                                }
                                if (typeName.ToLower() == StringTable.Get(2103614569))
                                {
                                    sheet.Cells[row, column].Value = ValueConverter.ToStr(cellRows[c][StringTable.Get(2103453424)]);
                                    MarkChanged(sheet.Cells[row, column]);
                                }
                                else if (ReportBuilder.IsOptionKind(typeName))
                                {
                                    // Non-empty date values are cast to DateTime; years up to 1900
                                    // are written as an empty string and not marked as changed.
                                    if (cellRows[c][StringTable.Get(2103453424)] != null && ValueConverter.ToStr(cellRows[c][StringTable.Get(2103453424)]) != string.Empty)
                                    {
                                        DateTime date = (DateTime)cellRows[c][StringTable.Get(2103453424)];
                                        if (date.Date.Year > 1900)
                                        {
                                            sheet.Cells[row, column].Value = date;
                                            MarkChanged(sheet.Cells[row, column]);
                                        }
                                        else
                                        {
                                            sheet.Cells[row, column].Value = string.Empty;
                                        }
                                    }
                                }
                                else
                                {
                                    sheet.Cells[row, column].Value = ValueConverter.ToDouble(cellRows[c][StringTable.Get(2103453424)]);
                                    MarkChanged(sheet.Cells[row, column]);
                                }
                            }
                            else
                            {
                                sheet.Cells[row, column].Value = ValueConverter.ToStr(cellRows[c][StringTable.Get(2103453424)]);
                                MarkChanged(sheet.Cells[row, column]);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records a written cell once, keyed by sheet, row and column joined with a separator. It
    /// appends the sheet name, column label, column index and row index in the order SaveWithExcel
    /// reads them; repeated writes keep the first position.
    /// </summary>
    private void MarkChanged(Cell cell)
    {
        string sheetName = ((SheetView)cell.Parent.Parent).SheetName;
        string key = string.Concat(sheetName, StringTable.Get(2103593171), cell.Row.Index, StringTable.Get(2103593171), cell.Column.Index);
        if (changedCellKeys.ContainsKey(key))
        {
            return;
        }
        changedCellKeys[key] = string.Empty;
        changedCells.Add(new string[] { sheetName, cell.Column.Label, cell.Column.Index.ToString(), cell.Row.Index.ToString() });
    }
}
