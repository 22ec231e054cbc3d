/*
 * Shows a workbook loaded from the application folder in a Spread control and edits report data in
 * one of three view modes. In Statements mode it shows four named sheets and restores stored cell
 * values by reportKey. Saving there regenerates the report through ReportBuilder2, recalculates
 * the rows it reports as changed and stores the cell values again. In Schedule mode it shows only
 * the sheet for periodCode and fills its period columns from the editor's ItemTable. Saving there
 * renames period paths, adds nodes for new period columns and regenerates. periodColumns and
 * currentSheet carry state from filling to saving.
 */
using System;
using System.Collections.Generic;
using System.Data;

public sealed partial class ReportViewForm : Telerik.WinControls.UI.RadForm {
    private XbrlEditorForm editorForm;
    private FarPoint.Win.Spread.SheetView currentSheet;
    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel mainPanel;
    private FarPoint.Win.Spread.FpSpread spread;
    private FarPoint.Win.Spread.SheetView sheetView1;
    private Telerik.WinControls.UI.RadPanel bottomPanel;
    private Telerik.WinControls.UI.RadButton saveButton;
    private Telerik.WinControls.UI.RadButton closeButton;
    private Telerik.WinControls.UI.RadButton zoomButton;
    private System.Windows.Forms.ImageList imageList;
    private Telerik.WinControls.UI.RadTrackBar zoomTrackBar;
    private Telerik.WinControls.UI.RadLabel radLabel1;
    private Telerik.WinControls.UI.RadLabel radLabel2;
    /// <summary>
    /// Created once per form; both LoadSavedFormValues and SaveFormValues go through it.
    /// </summary>
    private IDatabase database = ProviderFactory.CreateProvider();
    /// <summary>
    /// Chooses the path through Load, Save, Change and FormClosing; any mode other than Statements
    /// or Schedule only gets a fixed caption, the workbook and the header fix.
    /// </summary>
    private ViewMode viewMode = ViewMode.Default;
    /// <summary>
    /// Keys the stored cell values that LoadSavedFormValues reads and SaveFormValues writes; a null
    /// key is read as empty.
    /// </summary>
    private string reportKey = string.Empty;
    /// <summary>
    /// The caller sets these before ShowSheetForPeriod runs: periodCode picks the element and the
    /// items, periodLabel goes into the caption, and a non-empty groupCode narrows every item
    /// filter and prefixes new period paths.
    /// </summary>
    public string periodCode = string.Empty;
    public string periodLabel = string.Empty;
    public string groupCode = string.Empty;
    public string noteText = string.Empty;
    /// <summary>
    /// Maps each distinct period value to its zero-based pair index, so index n fills column
    /// FirstPeriodColumn + 2n and the column after it. FillPeriodValues rebuilds it and
    /// SavePeriodSheet reads it, so saving expects a fill for the same period first.
    /// </summary>
    private Dictionary<string, int> periodColumns = new Dictionary<string, int>();
    /// <summary>
    /// Indexed directly by the track bar value, so that value must stay within 0 to 13; for
    /// example, value 7 selects 1f, the unscaled view.
    /// </summary>
    private float[] zoomFactors = new float[] { 0.65f, 0.71f, 0.78f, 0.85f, 0.9f, 0.95f, 0.98f, 1f, 1.1f, 1.2f, 1.28f, 1.38f, 1.55f, 2.05f };

    /// <summary>
    /// The zoom button stays hidden until Load finishes its setup.
    /// </summary>
    public ReportViewForm(ViewMode mode, XbrlEditorForm editor, string key) {
        InitializeComponent();
        zoomButton.Visible = false;
        viewMode = mode;
        editorForm = editor;
        reportKey = key;
    }

    private void ReportViewForm_Load(object sender, EventArgs e) {
        // In Schedule mode, skips all setup, including reopening the workbook, when the control
        // already holds more than five sheets.
        if (viewMode == ViewMode.Schedule && spread.Sheets.Count > 5) {
            return;
        }
        if (viewMode == ViewMode.Statements) {
            Text = StringTable.ku(2103600832) + editorForm.Text;
        } else if (viewMode == ViewMode.Schedule) {
            Text = StringTable.ku(2103600860) + periodLabel;
        } else {
            Text = StringTable.ku(2103599414);
        }
        // Pins the zoom button 3 pixels inside the spread's bottom-right corner and right-aligns
        // the track bar 23 pixels above the bottom edge, over the button.
        zoomButton.Location = new System.Drawing.Point(spread.Left + spread.Width - zoomButton.Width - 3, spread.Top + spread.Height - zoomButton.Height - 3);
        zoomTrackBar.Location = new System.Drawing.Point(spread.Left + spread.Width - zoomTrackBar.Width, spread.Top + spread.Height - zoomTrackBar.Height - 23);
        zoomTrackBar.TicksColor = System.Drawing.Color.White;
        zoomTrackBar.SliderAreaColor1 = System.Drawing.Color.White;
        zoomTrackBar.SliderAreaColor2 = System.Drawing.Color.White;
        spread.TabStripInsertTab = false;
        // Reads the workbook from the startup folder plus a StringTable path; the sheet lookups by
        // name below and in ShowSheetForPeriod depend on the sheets it contains.
        spread.OpenExcel(System.Windows.Forms.Application.StartupPath + StringTable.ku(2103599361));
        spread.TabStripInsertTab = false;
        if (viewMode == ViewMode.Statements) {
            // All four sheets must exist, because Visible is set on each one without a null check.
            FarPoint.Win.Spread.SheetView firstSheet = spread.Sheets[StringTable.ku(2103599470)];
            FarPoint.Win.Spread.SheetView secondSheet = spread.Sheets[StringTable.ku(2103599432)];
            FarPoint.Win.Spread.SheetView thirdSheet = spread.Sheets[StringTable.ku(2103599529)];
            FarPoint.Win.Spread.SheetView fourthSheet = spread.Sheets[StringTable.ku(2103599497)];
            firstSheet.Visible = true;
            secondSheet.Visible = true;
            thirdSheet.Visible = true;
            fourthSheet.Visible = true;
            // Values are restored only after the sheets are shown; ShowSheetForPeriod is not
            // called in this mode.
            LoadSavedFormValues();
        } else if (viewMode == ViewMode.Schedule) {
            ShowSheetForPeriod();
        }
        SpreadFormatter.FixHeader(spread);
        zoomButton.Visible = true;
    }

    /// <summary>
    /// In Schedule mode the close is cancelled and the form only hides, so the same instance keeps
    /// its workbook, currentSheet and periodColumns for the next ShowSheetForPeriod; other modes
    /// close normally.
    /// </summary>
    private void ReportViewForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
        if (viewMode == ViewMode.Schedule) {
            e.Cancel = true;
            Hide();
        }
    }

    private void SaveButton_Click(object sender, EventArgs e) {
        Cursor = System.Windows.Forms.Cursors.WaitCursor;
        if (viewMode == ViewMode.Statements) {
            // Nothing is generated or stored unless the user answers Yes; the IsEditing flag, the
            // cursor reset and the focus calls below still run.
            if (Notifier.AskQuestion(StringTable.ku(2103599592)) == System.Windows.Forms.DialogResult.Yes) {
                FarPoint.Win.Spread.SheetView firstSheet = spread.Sheets[StringTable.ku(2103599167)];
                FarPoint.Win.Spread.SheetView secondSheet = spread.Sheets[StringTable.ku(2103599132)];
                ReportBuilder2 builder = new ReportBuilder2();
                List<int> changedRows = new List<int>();
                // The builder reads the spread together with the editor's tables and appends the
                // row numbers it changes to changedRows.
                builder.SetSources(spread, editorForm.DocumentRepository, editorForm.ReportInfoTable, editorForm.OptionsTable, editorForm.ColumnDefinitions, editorForm.elementTable, editorForm.unitTable, editorForm.MainTable, editorForm.CategoriesTable, editorForm.ItemTable);
                builder.Generate(null, string.Empty, false, string.Empty, string.Empty, true, StringTable.ku(2103599168), StringTable.ku(2103599236), string.Empty, changedRows, null);
                // Each changed row is recalculated in the editor's ItemTable before the grid
                // reloads.
                for (int i = 0; i < changedRows.Count; i++) {
                    editorForm.ItemTable.Rows.Find(changedRows[i]);
                    editorForm.RecalculateRow(changedRows[i], editorForm.ItemTable, string.Empty);
                }
                // Only these two sheets have their values stored; a name that finds no sheet gives
                // null, which SaveFormValues skips.
                SaveFormValues(new FarPoint.Win.Spread.SheetView[] { firstSheet, secondSheet });
                editorForm.ReloadGrid();
            }
        } else if (viewMode == ViewMode.Schedule) {
            SavePeriodSheet();
        }
        // Runs after either mode's save, even when the Statements question was declined.
        editorForm.IsEditing = true;
        BringToFront();
        Focus();
        Activate();
        Cursor = System.Windows.Forms.Cursors.Default;
    }

    private void CloseButton_Click(object sender, EventArgs e) {
        Close();
    }

    /// <summary>
    /// Public so the caller can switch a hidden Schedule form to a new periodCode and show it
    /// again. It needs an element row for periodCode whose name normalizes to an existing sheet,
    /// because element and currentSheet are used without null checks.
    /// </summary>
    public void ShowSheetForPeriod() {
        Text = StringTable.ku(2103600860) + periodLabel;
        for (int i = 0; i < spread.Sheets.Count; i++) {
            spread.Sheets[i].Visible = false;
        }
        DataRow element = FindFirstRow(editorForm.DocumentRepository.GetElements(), StringTable.ku(2103599972) + SqlEscaper.Escape(periodCode) + StringTable.ku(2103599985));
        currentSheet = spread.Sheets.Find(NormalizeSheetName(ValueConverter.bpf(element[StringTable.ku(2103599993)])));
        // Freezes every column up to and including TitleColumn, and cuts RowCount to the last row
        // with data so that loops over RowCount stop there.
        currentSheet.FrozenColumnCount = ReportBuilder2.TitleColumn + 1;
        currentSheet.RowCount = currentSheet.GetLastNonEmptyRow(FarPoint.Win.Spread.NonEmptyItemFlag.Data) + 1;
        currentSheet.Visible = true;
        // Unlocks the header title cell and turns it into a hyperlink cell with a fixed text from
        // StringTable.
        currentSheet.Cells[ReportBuilder2.HeaderRowStart, ReportBuilder2.TitleColumn].Locked = false;
        FarPoint.Win.Spread.CellType.HyperLinkCellType linkCell = new FarPoint.Win.Spread.CellType.HyperLinkCellType();
        linkCell.Text = StringTable.ku(2103599951);
        currentSheet.Cells[ReportBuilder2.HeaderRowStart, ReportBuilder2.TitleColumn].CellType = linkCell;
        FillPeriodValues();
    }

    /// <summary>
    /// Strips two StringTable fragments, trims, and keeps the result if it is at most 31
    /// characters, the Excel sheet-name limit. A longer name keeps its first 24 and last 3
    /// characters around a StringTable separator; a 40-character name becomes characters 0 to 23,
    /// the separator, then characters 37 to 39.
    /// </summary>
    public string NormalizeSheetName(string name) {
        name = name.Replace(StringTable.ku(2103600045), string.Empty).Replace(StringTable.ku(2103600053), string.Empty).Trim();
        string result = string.Empty;
        if (name.Length <= 31) {
            result = name;
        } else {
            result = name.Substring(0, 24) + StringTable.ku(2103600061) + name.Substring(name.Length - 3);
        }
        return result;
    }

    /// <summary>
    /// Clears the sheet, rebuilds periodColumns, opens one more column pair for each extra period,
    /// then writes each item's values into its row and pair.
    /// </summary>
    private void FillPeriodValues() {
        FarPoint.Win.Spread.SheetView sheet = currentSheet;
        // Data starts two rows below HeaderRowStart; both row loops begin at firstDataRow + 1 and
        // stop at the first row whose title cell passes ValueConverter.bow.
        int firstDataRow = ReportBuilder2.HeaderRowStart + 1;
        for (int row = firstDataRow + 1; row < sheet.RowCount; row++) {
            if (ValueConverter.bow(sheet.Cells[row, ReportBuilder2.TitleColumn].Value)) {
                break;
            }
            // Every value from FirstPeriodColumn onward is cleared and columns past
            // SecondPeriodColumn are hidden, leaving ShowNextPeriodColumns to widen the visible
            // range later.
            for (int column = ReportBuilder2.FirstPeriodColumn; column < sheet.ColumnCount; column++) {
                if (column > ReportBuilder2.SecondPeriodColumn) {
                    sheet.Columns[column].Visible = false;
                }
                sheet.Cells[row, column].Value = null;
            }
        }
        periodColumns = new Dictionary<string, int>();
        // Clone copies only the schema; the rows matching periodCode, and groupCode when it is
        // set, are copied in between BeginLoadData and EndLoadData.
        DataTable periodItems = editorForm.ItemTable.Clone();
        periodItems.BeginLoadData();
        if (groupCode == string.Empty) {
            editorForm.ItemTable.Select(StringTable.ku(2103600011) + SqlEscaper.Escape(periodCode) + StringTable.ku(2103599985)).CopyToDataTable(periodItems, LoadOption.OverwriteChanges);
        } else {
            editorForm.ItemTable.Select(StringTable.ku(2103600011) + SqlEscaper.Escape(periodCode) + StringTable.ku(2103600025) + SqlEscaper.Escape(groupCode) + StringTable.ku(2103600116)).CopyToDataTable(periodItems, LoadOption.OverwriteChanges);
        }
        periodItems.EndLoadData();
        // Sorting the view sets the order in which periods first reach the dictionary; repeated
        // periods collapse onto one key.
        periodItems.DefaultView.Sort = StringTable.ku(2103600066);
        for (int i = 0; i < periodItems.DefaultView.Count; i++) {
            periodColumns[editorForm.ExtractNodeValue(ValueConverter.bpf(periodItems.DefaultView[i][StringTable.ku(2103600086)]), periodCode)] = 0;
        }
        List<string> periods = new List<string>();
        foreach (string period in periodColumns.Keys) {
            periods.Add(period);
        }
        // Indexes follow the dictionary's key order. With three periods they get 0, 1 and 2, and
        // ShowNextPeriodColumns runs twice, so the period at index 2 writes to FirstPeriodColumn +
        // 4 and + 5.
        for (int i = 0; i < periods.Count; i++) {
            periodColumns[periods[i]] = i;
            if (i > 0) {
                ShowNextPeriodColumns();
            }
        }
        DataTable items = editorForm.ItemTable;
        string language = editorForm.languageCode;
        string activeKey = editorForm.ActiveKey;
        for (int row = firstDataRow + 1; row < sheet.RowCount; row++) {
            if (ValueConverter.bow(sheet.Cells[row, ReportBuilder2.TitleColumn].Value)) {
                return;
            }
            string code = ValueConverter.bpf(sheet.Cells[row, ReportBuilder2.CodeColumn].Value);
            string level = ValueConverter.bpf(sheet.Cells[row, ReportBuilder2.LevelColumn].Value);
            string label = ValueConverter.bpf(sheet.Cells[row, ReportBuilder2.LabelColumn].Value);
            string value = ValueConverter.bpf(sheet.Cells[row, ReportBuilder2.ValueColumn].Value);
            string typeName = ValueConverter.bpf(sheet.Cells[row, ReportBuilder2.TypeColumn].Value);
            // Rows whose code, or whose first period cell, equals a StringTable marker are hidden
            // instead of filled.
            if (code == StringTable.ku(2103599654) || ValueConverter.bpf(sheet.Cells[row, ReportBuilder2.FirstPeriodColumn].Value) == StringTable.ku(2103599673)) {
                sheet.Rows[row].Visible = false;
            } else {
                // Matches items on code, label, level and value, all escaped, followed by either a
                // fixed suffix or the groupCode condition.
                string rowFilter = StringTable.ku(2103599624) + SqlEscaper.Escape(code) + StringTable.ku(2103599646) + SqlEscaper.Escape(label) + StringTable.ku(2103599734) + SqlEscaper.Escape(level) + StringTable.ku(2103599694) + SqlEscaper.Escape(value);
                DataRow[] matches;
                if (groupCode == string.Empty) {
                    matches = items.Select(rowFilter + StringTable.ku(2103599786));
                } else {
                    matches = items.Select(rowFilter + StringTable.ku(2103600025) + SqlEscaper.Escape(groupCode) + StringTable.ku(2103600116));
                }
                for (int i = 0; i < matches.Length; i++) {
                    DataRow item = matches[i];
                    // Items flagged in either of the two boolean columns checked with
                    // ValueConverter.boy are skipped.
                    if (!ValueConverter.boy(item[StringTable.ku(2103599793)]) && !ValueConverter.boy(item[StringTable.ku(2103599746)])) {
                        int column = ReportBuilder2.FirstPeriodColumn + 2 * periodColumns[editorForm.ExtractNodeValue(ValueConverter.bpf(item[StringTable.ku(2103600086)]), periodCode)];
                        // The first column of the pair takes the value for languageCode and the
                        // second takes the value for ActiveKey. Each is written only when its
                        // value column exists and its flag passes ValueConverter.boy.
                        if (items.Columns.Contains(StringTable.ku(2103599756) + language) && ValueConverter.boy(item[StringTable.ku(2103599775) + language])) {
                            sheet.Cells[row, column].Value = GetCellValue(typeName, language, item);
                        }
                        if (activeKey != string.Empty && items.Columns.Contains(StringTable.ku(2103599756) + activeKey) && ValueConverter.boy(item[StringTable.ku(2103599775) + activeKey])) {
                            sheet.Cells[row, column + 1].Value = GetCellValue(typeName, activeKey, item);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null unless the flag column for key passes ValueConverter.boy. Option kinds go
    /// through ValueConverter.bpl, giving null for a value that passes ValueConverter.bow; numeric
    /// types go through ValueConverter.bpa; any other type returns the raw column value.
    /// </summary>
    private object GetCellValue(string typeName, string key, DataRow item) {
        if (!ValueConverter.boy(item[StringTable.ku(2103599775) + key])) {
            return null;
        }
        if (ReportBuilder.IsOptionKind(typeName)) {
            if (!ValueConverter.bow(item[StringTable.ku(2103599756) + key])) {
                return ValueConverter.bpl(item[StringTable.ku(2103599756) + key]);
            }
            return null;
        }
        if (ReportBuilder.IsNumericTypeName(typeName)) {
            return ValueConverter.bpa(item[StringTable.ku(2103599756) + key]);
        }
        return item[StringTable.ku(2103599756) + key];
    }

    /// <summary>
    /// Writes the sheet's period layout back to the editor. It renumbers existing period paths by
    /// their pair index, adds a node for each visible pair that has no item, then regenerates the
    /// report from the sheet and hides the form.
    /// </summary>
    private void SavePeriodSheet() {
        FarPoint.Win.Spread.SheetView sheet = currentSheet;
        DataRow[] periodItems;
        if (groupCode == string.Empty) {
            periodItems = editorForm.ItemTable.Select(StringTable.ku(2103600011) + SqlEscaper.Escape(periodCode) + StringTable.ku(2103599985));
        } else {
            periodItems = editorForm.ItemTable.Select(StringTable.ku(2103600011) + SqlEscaper.Escape(periodCode) + StringTable.ku(2103600025) + SqlEscaper.Escape(groupCode) + StringTable.ku(2103600116));
        }
        // Clears the history and unbinds the grid before any rows are rewritten; ReloadGrid near
        // the end reloads it.
        editorForm.ClearHistory();
        editorForm.DataGrid.DataSource = null;
        for (int i = 0; i < periodItems.Length; i++) {
            string period = editorForm.ExtractNodeValue(ValueConverter.bpf(periodItems[i][StringTable.ku(2103600086)]), periodCode);
            if (period != StringTable.ku(2103599818)) {
                // Path numbers are one-based: a period at pair index 0 gets 1 between the
                // StringTable prefix and separator, followed by periodCode.
                string newPath = StringTable.ku(2103599828) + (periodColumns[period] + 1) + StringTable.ku(2103599810) + periodCode;
                Telerik.WinControls.UI.RadTreeNode node = editorForm.FindNodeByPath(ValueConverter.bpf(periodItems[i][StringTable.ku(2103599849)]));
                if (node != null) {
                    node.Tag = newPath;
                }
                // Every row that shares the old path gets the new path behind a StringTable
                // marker. A later iteration selects by exact path, so it cannot pick up a row
                // already renamed to a path that another item still holds.
                foreach (DataRow row in editorForm.ItemTable.Select(StringTable.ku(2103602470) + SqlEscaper.Escape(ValueConverter.bpf(periodItems[i][StringTable.ku(2103600086)])) + StringTable.ku(2103599985))) {
                    row[StringTable.ku(2103600086)] = StringTable.ku(2103602484) + newPath;
                }
            }
        }
        // In a second pass, rows chosen by a StringTable filter have the marker removed from their
        // path.
        DataRow[] renamedRows = editorForm.ItemTable.Select(StringTable.ku(2103602434));
        for (int i = 0; i < renamedRows.Length; i++) {
            renamedRows[i][StringTable.ku(2103600086)] = ValueConverter.bpf(renamedRows[i][StringTable.ku(2103600086)]).Replace(StringTable.ku(2103602484), string.Empty);
        }
        if (periodItems.Length > 0) {
            // Selects the first item's node as the starting point for inserting new period nodes.
            editorForm.SelectedNode = editorForm.FindNodeByPath(ValueConverter.bpf(periodItems[0][StringTable.ku(2103599849)]));
        }
        bool nodeSelected = false;
        // Starts one past SecondPeriodColumn and stops at the first hidden column; the extra
        // increment at the end advances two columns per pass, one pair at a time.
        for (int column = ReportBuilder2.SecondPeriodColumn + 1; column < sheet.ColumnCount; column++) {
            if (!sheet.Columns[column].Visible) {
                break;
            }
            // The new node path is the header cell's period name joined to periodCode, prefixed by
            // groupCode and a separator when a group is set.
            string path = (groupCode != string.Empty ? groupCode + StringTable.ku(2103599866) : string.Empty) + ValueConverter.bpf(sheet.Cells[ReportBuilder2.HeaderRowStart, column].Value) + StringTable.ku(2103599810) + periodCode;
            if (!ContainsPeriod(periodItems, ValueConverter.bpf(sheet.Cells[ReportBuilder2.HeaderRowStart, column].Value))) {
                // Only the first new period moves the selection, to the last sibling node found
                // for that name; later periods are added from there.
                if (!nodeSelected) {
                    editorForm.SelectedNode = editorForm.FindLastSiblingNode(editorForm.SelectedNode, ValueConverter.bpf(sheet.Cells[ReportBuilder2.HeaderRowStart, column].Value));
                    nodeSelected = true;
                }
                editorForm.AddPeriodNode(path);
            }
            column++;
        }
        ReportBuilder2 builder = new ReportBuilder2();
        List<int> changedRows = new List<int>();
        builder.SetSources(spread, editorForm.DocumentRepository, editorForm.ReportInfoTable, editorForm.OptionsTable, editorForm.ColumnDefinitions, editorForm.elementTable, editorForm.unitTable, editorForm.MainTable, editorForm.CategoriesTable, editorForm.ItemTable);
        // Regenerates from this sheet, by name and with groupCode, after the new nodes exist.
        builder.Generate(null, string.Empty, false, string.Empty, string.Empty, true, sheet.SheetName, string.Empty, groupCode, changedRows, null);
        Cursor = System.Windows.Forms.Cursors.WaitCursor;
        editorForm.ReloadGrid();
        Hide();
    }

    /// <summary>
    /// Scans the items one by one and compares each extracted period with the name; it is called
    /// once for each visible column pair.
    /// </summary>
    private bool ContainsPeriod(DataRow[] items, string period) {
        for (int i = 0; i < items.Length; i++) {
            if (editorForm.ExtractNodeValue(ValueConverter.bpf(items[i][StringTable.ku(2103600086)]), periodCode) == period) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reveals the first hidden column from FirstPeriodColumn onward and the column after it, but
    /// only when both exist and the cell below the header row in that column, lowercased, contains
    /// a StringTable fragment. If no column is hidden it tests SecondPeriodColumn; if there is no
    /// room or no match, nothing is revealed.
    /// </summary>
    private void ShowNextPeriodColumns() {
        int firstHidden = ReportBuilder2.SecondPeriodColumn;
        for (int column = ReportBuilder2.FirstPeriodColumn; column < currentSheet.Columns.Count; column++) {
            if (!currentSheet.Columns[column].Visible) {
                firstHidden = column;
                break;
            }
        }
        if (firstHidden < currentSheet.Columns.Count - 1 && ValueConverter.bpf(currentSheet.Cells[ReportBuilder2.HeaderRowStart + 1, firstHidden].Value).ToLower().Contains(StringTable.ku(2103602462))) {
            currentSheet.Columns[firstHidden].Visible = true;
            currentSheet.Columns[firstHidden + 1].Visible = true;
        }
    }

    /// <summary>
    /// Reads the stored address/value pairs for reportKey and writes each value back into its cell
    /// when the cell's Formula passes ValueConverter.box. Addresses that resolve to no cell are
    /// skipped, and a null result from QueryTable restores nothing.
    /// </summary>
    private void LoadSavedFormValues() {
        string query = StringTable.ku(2103602539) + SqlEscaper.Escape(reportKey ?? string.Empty) + StringTable.ku(2103599985);
        DataTable savedValues = database.QueryTable(query);
        if (savedValues != null) {
            for (int i = 0; i < savedValues.Rows.Count; i++) {
                DataRow row = savedValues.Rows[i];
                FarPoint.Win.Spread.Cell cell = FindCellByAddress(ValueConverter.bpf(row[StringTable.ku(2103602525)]));
                if (cell != null && ValueConverter.box(cell.Formula)) {
                    cell.Value = ValueConverter.bpf(row[StringTable.ku(2103602611)]);
                }
            }
        }
    }

    /// <summary>
    /// Collects rows 6 to 41 and columns 0 to 16 of each non-null sheet, 612 cells per sheet,
    /// keeping cells whose Formula passes ValueConverter.box and whose Value does not. It then
    /// hands the address/value table to UpdateTable under reportKey.
    /// </summary>
    private void SaveFormValues(FarPoint.Win.Spread.SheetView[] sheets) {
        DataTable values = new DataTable();
        values.Columns.Add(StringTable.ku(2103602525));
        values.Columns.Add(StringTable.ku(2103602611));
        for (int i = 0; i < sheets.Length; i++) {
            if (sheets[i] != null) {
                for (int row = 6; row < 42; row++) {
                    for (int column = 0; column < 17; column++) {
                        if (ValueConverter.box(sheets[i].Cells[row, column].Formula) && !ValueConverter.box(sheets[i].Cells[row, column].Value)) {
                            values.Rows.Add(new object[] { GetCellAddress(sheets[i].Cells[row, column]), ValueConverter.bpf(sheets[i].Cells[row, column].Value) });
                        }
                    }
                }
            }
        }
        database.UpdateTable(values, reportKey, null);
    }

    /// <summary>
    /// Returns the first row matching the filter, or null when no row matches.
    /// </summary>
    private DataRow FindFirstRow(DataTable table, string filter) {
        DataRow[] rows = table.Select(filter);
        if (rows != null && rows.Length > 0) {
            return rows[0];
        }
        return null;
    }

    /// <summary>
    /// Builds a one-based address from the sheet name and two StringTable separators: row index 6
    /// and column index 2 give 7 and 3.
    /// </summary>
    private string GetCellAddress(FarPoint.Win.Spread.Cell cell) {
        string sheetName = ((FarPoint.Win.Spread.SheetView)cell.Parent.Parent).SheetName;
        return sheetName + StringTable.ku(2103602563) + (cell.Row.Index + 1) + StringTable.ku(2103602570) + (cell.Column.Index + 1);
    }

    /// <summary>
    /// Reverses the address: strips the sheet name with its separator and another StringTable
    /// fragment, reads the number before the row/column separator as the row and the rest as the
    /// column, and subtracts one from each. So 7 and 3 give cell [6, 2]. Returns null for an
    /// unknown sheet, an empty sheet name or a negative index.
    /// </summary>
    private FarPoint.Win.Spread.Cell FindCellByAddress(string address) {
        string sheetName = GetSheetNameFromAddress(address);
        if (ValueConverter.bow(sheetName)) {
            return null;
        }
        FarPoint.Win.Spread.SheetView sheet = spread.Sheets.Find(sheetName);
        if (sheet != null) {
            address = address.Replace(sheetName + StringTable.ku(2103602578), string.Empty).Replace(StringTable.ku(2103602586), string.Empty);
            int row = ValueConverter.bpc(address.Substring(0, address.IndexOf(StringTable.ku(2103602570)))) - 1;
            address = address.Substring(address.IndexOf(StringTable.ku(2103602570)) + 1);
            int column = ValueConverter.bpc(address) - 1;
            if (row >= 0 && column >= 0) {
                return sheet.Cells[row, column];
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// The sheet name is everything before the first separator; with no separator the result is
    /// empty, which FindCellByAddress treats as no cell.
    /// </summary>
    private string GetSheetNameFromAddress(string address) {
        string sheetName = address;
        if (sheetName.Contains(StringTable.ku(2103602578))) {
            sheetName = sheetName.Substring(0, sheetName.IndexOf(StringTable.ku(2103602578)));
            return sheetName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Applies the zoom factor at the track bar's position in zoomFactors.
    /// </summary>
    private void ZoomTrackBar_ValueChanged(object sender, EventArgs e) {
        spread.ZoomFactor = zoomFactors[zoomTrackBar.Value];
    }

    /// <summary>
    /// Leaving the track bar hides it again, so it behaves as a pop-up.
    /// </summary>
    private void ZoomTrackBar_Leave(object sender, EventArgs e) {
        zoomTrackBar.Visible = false;
    }

    /// <summary>
    /// Places the track bar 15 pixels left of the button and focuses it, so that when focus leaves
    /// it ZoomTrackBar_Leave fires.
    /// </summary>
    private void ZoomButton_Click(object sender, EventArgs e) {
        zoomTrackBar.Left = zoomButton.Left - 15;
        zoomTrackBar.Visible = true;
        zoomTrackBar.BringToFront();
        zoomTrackBar.Focus();
    }

    /// <summary>
    /// Rescales a just-edited value by the factor of the scale named in cell [1, 12] of the active
    /// sheet, using 1 when the scale table has no match; typing 2.5 with a factor of 1000 stores
    /// 2500.
    /// </summary>
    private void Spread_Change(object sender, FarPoint.Win.Spread.ChangeEventArgs e) {
        if (viewMode == ViewMode.Statements) {
            // In Statements mode, edits in columns 0 and 1 and rows 0 to 5 are ignored;
            // SaveFormValues never stores those rows either.
            if (e.Column <= 1 || e.Row <= 5) {
                return;
            }
            string scaleName = ValueConverter.bpf(spread.ActiveSheet.Cells[1, 12].Value);
            double factor = 1d;
            DataRow[] scales = editorForm.scaleTable.Select(StringTable.ku(2103602658) + SqlEscaper.Escape(scaleName) + StringTable.ku(2103599985));
            if (scales.Length > 0) {
                factor = ValueConverter.bpa(scales[0][StringTable.ku(2103602672)]);
            }
            string text = ValueConverter.bpf(spread.ActiveSheet.Cells[e.Row, e.Column].Value);
            spread.ActiveSheet.Cells[e.Row, e.Column].Value = ValueConverter.bpa(text) * factor;
            return;
        }
        if (viewMode == ViewMode.Schedule) {
            // In Schedule mode, edits outside the period columns or in the header rows are
            // ignored, and only rows whose type is numeric are scaled.
            if (e.Column < ReportBuilder2.FirstPeriodColumn || e.Row <= ReportBuilder2.HeaderRowStart + 1) {
                return;
            }
            string typeName = ValueConverter.bpf(spread.ActiveSheet.Cells[e.Row, ReportBuilder2.TypeColumn].Value);
            if (ReportBuilder.IsNumericTypeName(typeName)) {
                string scaleName = ValueConverter.bpf(spread.ActiveSheet.Cells[1, 12].Value);
                double factor = 1d;
                DataRow[] scales = editorForm.scaleTable.Select(StringTable.ku(2103602658) + SqlEscaper.Escape(scaleName) + StringTable.ku(2103599985));
                if (scales.Length > 0) {
                    factor = ValueConverter.bpa(scales[0][StringTable.ku(2103602672)]);
                }
                string text = ValueConverter.bpf(spread.ActiveSheet.Cells[e.Row, e.Column].Value);
                spread.ActiveSheet.Cells[e.Row, e.Column].Value = ValueConverter.bpa(text) * factor;
            }
        }
    }

    private void Spread_EditChange(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e) {
    }

    private void Spread_HyperLinkClicked(object sender, FarPoint.Win.Spread.HyperLinkClickedEventArgs e) {
    }

    private void Spread_Error(object sender, FarPoint.Win.Spread.ErrorEventArgs e) {
    }

    private void Spread_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e) {
    }

    /// <summary>
    /// Follows the designer pattern: components are disposed only on an explicit Dispose call.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
