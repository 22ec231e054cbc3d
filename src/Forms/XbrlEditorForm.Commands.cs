/*
 * Menu, toolbar and form-event handlers for the editor form: they set up the master and secondary
 * grids, load a workbook into the spreadsheet control, write a decimals value into matching rows,
 * and drive report generation, validation and export. Most command handlers first call
 * FlushPendingChanges, which replays the queued entries in formatLookup through RecalculateRow and
 * then empties the queue, so edits reach ItemTable and ChildTable before anything reads them.
 * Report commands build a temp or user-chosen path and pass it to RunReportGeneration. That method
 * works on a copy of ColumnDefinitions with one comparative row, calls
 * DocumentRepository.GenerateReport, then restores ActiveKey, culture and view filters.
 */
using Telerik.WinControls.UI;
using System;
using Telerik.WinControls;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Docking;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Telerik.WinControls.Data;
using System.Diagnostics;
using Telerik.WinControls.Enumerations;
using System.Data.SqlClient;
using Telerik.WinControls.Layouts;
using FarPoint.Excel;
using FarPoint.Win.Spread;
using System.Runtime.Serialization;
using Telerik.WinControls.Export;


public sealed partial class XbrlEditorForm : RadForm
{
    /// <summary>
    /// Rebuilds DataGrid from scratch: it clears templates and columns, adds the fixed columns,
    /// adds three columns per ColumnDefinitions row, binds to workingSet and expands the first row
    /// level. treeView must have a selected node when this runs, because its Parent and RootNode
    /// are read directly for the filter value.
    /// </summary>
    private void InitializeMasterGrid()
    {
        this.DataGrid.Templates.Clear();
        this.DataGrid.AllowColumnHeaderContextMenu = false;
        this.DataGrid.AllowCellContextMenu = true;
        this.DataGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        this.DataGrid.MasterTemplate.AllowEditRow = true;
        this.DataGrid.MasterTemplate.EnableSorting = true;
        this.DataGrid.AutoGenerateColumns = false;
        this.DataGrid.MasterTemplate.AllowColumnResize = true;
        // Clearing first lets the method run again without adding the fixed and per-definition
        // columns twice.
        this.DataGrid.MasterTemplate.Columns.Clear();
        this.DataGrid.MasterTemplate.AllowDeleteRow = false;
        this.DataGrid.MasterTemplate.AllowCellContextMenu = true;
        this.DataGrid.MasterTemplate.ShowFilteringRow = false;
        this.DataGrid.MasterTemplate.AllowColumnReorder = false; // disable column reorder
        // Each fixed column uses one string for name, header and field, except the third, whose
        // header comes from a different entry; the Columns[...] lookups below rely on these names.
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103602831), StringTable.Get(2103602831), StringTable.Get(2103602831));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103602768), StringTable.Get(2103602768), StringTable.Get(2103602768));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103602881), StringTable.Get(2103601519), StringTable.Get(2103602881));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103602752), StringTable.Get(2103602752), StringTable.Get(2103602752));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103602842), StringTable.Get(2103602842), StringTable.Get(2103602842));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103601532), StringTable.Get(2103601532), StringTable.Get(2103601532));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103599793), StringTable.Get(2103599793), StringTable.Get(2103599793));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103599746), StringTable.Get(2103599746), StringTable.Get(2103599746));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103601484), StringTable.Get(2103601484), StringTable.Get(2103601484));
        this.DataGrid.MasterTemplate.Columns.Add(StringTable.Get(2103601570), StringTable.Get(2103601570), StringTable.Get(2103601570));
        // Only the third fixed column stays visible; the rest stay bound but hidden, and two of
        // them still drive the sort below.
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602831)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602768)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602881)].ReadOnly = true;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602881)].Width = 350;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602881)].AllowFiltering = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602881)].AllowSort = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602752)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103602842)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103601532)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103599793)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103599746)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103601484)].IsVisible = false;
        this.DataGrid.MasterTemplate.Columns[StringTable.Get(2103601570)].IsVisible = false;
        // Rows are ordered by the first descriptor, then the second, both ascending; sorting is
        // turned off on the visible columns, so this order is the one shown.
        this.DataGrid.MasterTemplate.SortDescriptors.Add(StringTable.Get(2103602842), ListSortDirection.Ascending);
        this.DataGrid.MasterTemplate.SortDescriptors.Add(StringTable.Get(2103601532), ListSortDirection.Ascending);
        // For each definition row, three columns are added, named by one of three prefixes plus
        // that row's key value: an editable right-aligned value column headed by the row's
        // caption, and two hidden companions. With two definition rows the grid gains six columns
        // after the ten fixed ones.
        for (int i = 0; i < this.ColumnDefinitions.Rows.Count; i++)
        {
            DataRow oo = this.ColumnDefinitions.Rows[i];
            GridViewTextBoxColumn col;
            col = new GridViewTextBoxColumn(StringTable.Get(2103599756) + ValueConverter.ToStr(oo[StringTable.Get(2103601589)]), StringTable.Get(2103599756) + ValueConverter.ToStr(oo[StringTable.Get(2103601589)]));
            col.HeaderText = ValueConverter.ToStr(oo[StringTable.Get(2103601547)]);
            // 70 is only a starting width; HeaderCells best-fit sizes the column to its header
            // text.
            col.Width = 70;
            col.TextAlignment = ContentAlignment.MiddleRight;
            col.AllowResize = true;
            col.AutoSizeMode = BestFitColumnMode.HeaderCells;
            col.AllowSort = false;
            col.ReadOnly = false;
            this.DataGrid.MasterTemplate.Columns.Add(col);
            col = new GridViewTextBoxColumn(StringTable.Get(2103599775) + ValueConverter.ToStr(oo[StringTable.Get(2103601589)]), StringTable.Get(2103599775) + ValueConverter.ToStr(oo[StringTable.Get(2103601589)]));
            col.IsVisible = false;
            this.DataGrid.MasterTemplate.Columns.Add(col);
            col = new GridViewTextBoxColumn(StringTable.Get(2103601561) + ValueConverter.ToStr(oo[StringTable.Get(2103601589)]), StringTable.Get(2103601561) + ValueConverter.ToStr(oo[StringTable.Get(2103601589)]));
            col.IsVisible = false;
            this.DataGrid.MasterTemplate.Columns.Add(col);
        }
        // workingSet is built only on first use; an existing one keeps its tables and data.
        if (this.workingSet.Tables.Count == 0)
        {
            InitializeWorkingSet(); //初始化数据集
        }
        // DataMember picks which table inside workingSet is shown; with AutoGenerateHierarchy the
        // grid builds child levels from the data set itself.
        this.DataGrid.DataSource = this.workingSet;
        this.DataGrid.DataMember = StringTable.Get(2103618230);

        this.DataGrid.AutoGenerateHierarchy = true;
        this.DataGrid.TableElement.ShowSelfReferenceLines = true;

        //过滤设置
        this.activeFilter.Operator = Telerik.WinControls.Data.FilterOperator.IsEqualTo;
        // The filter tests equality against a dimension taken from the selected node: a root node
        // uses its own name and a child node uses its root's, so every node under one root gives
        // the same value.
        this.activeFilter.IsFilterEditor = true;
        String vv = String.Empty;
        if (this.treeView.SelectedNode.Parent == null)
        {
            vv = GetNodeDimension(this.treeView.SelectedNode.Name);
        }
        else
        {
            vv = GetNodeDimension(this.treeView.SelectedNode.RootNode.Name);
        }
        this.activeFilter.Value = vv;
        // Only the first top-level row and its direct children are expanded; other top rows and
        // deeper levels keep their default state. The Count check keeps an empty view from being
        // indexed.
        if (this.DataGrid.MasterTemplate.DataView.Count > 0)
        {
            this.DataGrid.MasterTemplate.DataView[0].IsExpanded = true;// make rows expanded by default

            for (int i = 0; i < this.DataGrid.MasterTemplate.DataView[Convert.ToInt32(0)].ChildRows.Count; i++)
            {
                this.DataGrid.MasterTemplate.DataView[Convert.ToInt32(0)].ChildRows[i].IsExpanded = true;// make rows expanded by default
            }
        }
    }
    /// <summary>
    /// Binds contextGrid to ResultTable without generated columns, so only columns defined on the
    /// grid itself appear, and makes them fill the width.
    /// </summary>
    private void ConfigureSecondaryGrid()
    {
        this.contextGrid.AutoGenerateColumns = false;
        this.contextGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        this.contextGrid.DataSource = this.ResultTable;
    }
    /// <summary>
    /// Makes rightPanel visible, then walks up its parent chain and makes every container visible,
    /// since a visible panel inside a hidden parent still would not show.
    /// </summary>
    private void RevealPanel(object sender, EventArgs e)
    {
        this.rightPanel.Visible = true;
        this.rightPanel.BringToFront();
        this.rightPanel.Focus();
        for (Control p = this.rightPanel.Parent; p != null; p = p.Parent)
            p.Visible = true;
    }
    /// <summary>
    /// Lets the user pick a workbook and loads it into spreadSheet. It then clears every formula
    /// containing one configured marker text within each sheet's used range. The path is kept in
    /// exportPath and shown in companyTextBox. cellLabels is replaced with an empty dictionary on
    /// each load, so labels from an earlier workbook do not carry over.
    /// </summary>
    private void OpenWorkbook(object sender, EventArgs e)
    {
        this.fileOpenDialog.Filter = StringTable.Get(2103633781);
        this.fileOpenDialog.FileName = string.Empty;
        if (this.fileOpenDialog.ShowDialog() == DialogResult.OK)
        {
            this.companyTextBox.Text = this.fileOpenDialog.FileName;
            this.exportPath = this.fileOpenDialog.FileName;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // If opening throws, control jumps to the outer catch, which shows the message,
                // and the toggle and tree below are not enabled.
                this.spreadSheet.OpenExcel(this.exportPath, (ExcelOpenFlags)1024);
                SpreadFormatter.FixHeader(this.spreadSheet);
                this.fullPathToggle.ToggleState = ToggleState.On;
                this.entityTree.Enabled = true;
                this.cellLabels = new Dictionary<string, Dictionary<int, string>>();
                // Errors while scanning formulas are caught here separately, so a workbook that
                // opened stays loaded even if the scan stops partway.
                try
                {
                    if (this.spreadSheet.Sheets.Count > 0)
                    {
                        for (int k = 0; k < this.spreadSheet.Sheets.Count; k++)
                        {
                            // The last non-empty index plus one gives a count; data reaching row 9
                            // and column 4 means 10 rows by 5 columns are scanned.
                            int rows = this.spreadSheet.Sheets[k].GetLastNonEmptyRow(NonEmptyItemFlag.Data) + 1;
                            int cols = this.spreadSheet.Sheets[k].GetLastNonEmptyColumn(NonEmptyItemFlag.Data) + 1;
                            for (int i = 0; i < rows; i++)
                            {
                                for (int j = 0; j < cols; j++)
                                {
                                    if (this.spreadSheet.Sheets[k].Cells[i, j].Formula.Contains(StringTable.Get(2103618190)))
                                    {
                                        this.spreadSheet.Sheets[k].Cells[i, j].Formula = String.Empty;
                                    }
                                }
                            }
                        }
                        // Automatic calculation is switched on for the first sheet only, and only
                        // after the marked formulas are cleared.
                        this.spreadSheet.Sheets[0].AutoCalculation = true;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
                Notifier.ShowError(ex.Message + StringTable.Get(2103618203));
            }
            // These steps run after both success and failure, so the cursor is reset and the
            // spreadsheet accepts drops but not internal drag-and-drop either way.
            this.Cursor = Cursors.Default;
            this.spreadSheet.AllowDrop = true;
            this.spreadSheet.AllowDragDrop = false;
        }
    }
    /// <summary>
    /// Replays every queued entry in formatLookup. The part of each key before the first '@' is
    /// parsed as a row number and passed, with the stored value, to RecalculateRow for ItemTable
    /// and, when present, for ChildTable. A key "12@x" with value v recalculates row 12 with v in
    /// both tables.
    /// </summary>
    private void FlushPendingChanges()
    {
        this.Cursor = Cursors.WaitCursor;
        foreach (KeyValuePair<String, String> keyval in this.formatLookup)
        {
            String[] tags = keyval.Key.Split('@');
            this.RecalculateRow(ValueConverter.ToInt(tags[0]), ItemTable, keyval.Value);
            if (ChildTable != null)
            {
                this.RecalculateRow(ValueConverter.ToInt(tags[0]), ChildTable, keyval.Value);
            }
        }
        // The queue is cleared only after the loop, since removing dictionary entries during
        // enumeration would throw, and clearing stops the next call from replaying the same
        // entries.
        this.formatLookup.Clear();
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Flushes queued edits, recalculates with false and clears IsEditing. When no account is
    /// stored and the GetRetentionDays value is above -2, it may then start an external program
    /// from the startup folder, at most once per that many minutes.
    /// </summary>
    private void LaunchBackgroundUpdater(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.Cursor = Cursors.WaitCursor;
        this.TryRecalculate(false);
        this.IsEditing = false;
        this.Cursor = Cursors.Default;
        if (ValueConverter.ToStr(AppSettingsStore.GetAccount()) == String.Empty && AppSettingsStore.GetRetentionDays() > -2)
        {
            // lastSaveTime is updated before launching, so the interval counts from the launch.
            // With a value of 30, a launch 31 minutes ago passes and one 29 minutes ago does not;
            // 0 or -1 pass on every call while lastSaveTime is in the past.
            if (DateTime.Now.Subtract(this.lastSaveTime).TotalMinutes >= AppSettingsStore.GetRetentionDays())
            {
                this.lastSaveTime = DateTime.Now;
                string nowstr = DateTime.Now.ToString(StringTable.Get(2103618257));
                ProcessStartInfo processstart = new ProcessStartInfo(Application.StartupPath + StringTable.Get(2103620910));
                // The arguments join fixed pieces with the log folder, the startup path, the help
                // URL setting and the formatted current time.
                processstart.Arguments = StringTable.Get(2103620925) + AppSettingsStore.GetLogFolder() + StringTable.Get(2103620967) + Application.StartupPath + StringTable.Get(2103620985) + AppSettingsStore.GetHelpUrl() + StringTable.Get(2103620943) + nowstr + StringTable.Get(2103633151);
                Process.Start(processstart);
            }
        }
    }
    /// <summary>
    /// Handles the exit command. While editing, Yes flushes and recalculates with true and closes
    /// only if that succeeds. No clears IsEditing and closes. Cancel leaves the form open.
    /// </summary>
    private void HandleExitRequest(object sender, EventArgs e)
    {
        // Under a debugger on non-Unix platforms, the last command-line argument is read as a
        // window handle, and that window's title is set to the URL built by AppSettingsStore.
        if (Debugger.IsAttached && Environment.OSVersion.Platform != PlatformID.Unix) // no user32 SetWindowText under Mono on Linux
        {
            string[] arrArgs = Environment.GetCommandLineArgs();
            IntPtr classhwnd = (System.IntPtr)ValueConverter.ToInt(arrArgs[arrArgs.Length - 1]);
            SetWindowText(classhwnd, AppSettingsStore.BuildRemoteUrl());
        }

        if (this.IsEditing)
        {
            DialogResult result = Notifier.AskYesNoCancel(StringTable.Get(2103619012));
            if (result == DialogResult.Yes)
            {
                this.FlushPendingChanges();
                if (this.TryRecalculate(true))
                {
                    this.Close();
                }
            }
            else if (result == DialogResult.No)
            {
                // IsEditing is cleared before Close so the declined unsaved state is dropped.
                this.IsEditing = false;
                this.Close();
            }
        }
        else
        {
            this.Close();
        }
    }
    /// <summary>
    /// Flushes edits and rebuilds the report for the statement type in the CSV menu item's tag;
    /// ShowReport resets the wait cursor itself.
    /// </summary>
    private void OnRefreshClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();

        this.Cursor = Cursors.WaitCursor;
        this.ShowReport(this.ParseStatementType(this.exportCsvMenuItem.Tag));
    }
    /// <summary>
    /// Same as OnRefreshClick, except that current content is cleared and hidden first and the XLS
    /// menu item's tag picks the type.
    /// </summary>
    private void OnRefreshAllClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.ClearAndHideContent();

        this.Cursor = Cursors.WaitCursor;
        this.ShowReport(this.ParseStatementType(this.exportXlsMenuItem.Tag));
    }
    /// <summary>
    /// Generates the report into a time-stamped temp file, then looks for problems. BuildAuditTable
    /// runs first, and only when it returns no rows is a validator built from the template path,
    /// the output path, that file and two dates from the first OptionsTable row. Any rows found go
    /// to one GridReportForm that is created once and reused. With no rows, a message box is shown.
    /// Nothing is validated if generation fails.
    /// </summary>
    public void ShowReport(ReportFactory.ReportType blk)
    {
        // The name is a fixed prefix, the current time in a fixed format and a fixed extension, so
        // the file name changes with the clock.
        String strFilePath = System.IO.Path.GetTempPath() + StringTable.Get(2103621025) + DateTime.Now.ToString(StringTable.Get(2103639593)) + StringTable.Get(2103621036);
        DataTable dt_rtn;
        ReportValidator3 checker;
        if (this.RunReportGeneration(true, blk, strFilePath))
        {
            this.Cursor = Cursors.WaitCursor;
            dt_rtn = this.BuildAuditTable(blk);
            // The validator runs only on an empty audit result, so audit rows take precedence and
            // the two are never shown together.
            if (dt_rtn.Rows.Count <= 0)
            {
                checker = ReportFactory.CreateValidator(this.templatePath, this.outputPath, strFilePath, ValueConverter.ToDateTime(this.OptionsTable.Rows[0][StringTable.Get(2103631118)]), ValueConverter.ToDateTime(this.OptionsTable.Rows[0][StringTable.Get(2103631132)]), blk);
                dt_rtn = checker.Validate();
            }
            // The null check also covers a validator that returns no table.
            if (dt_rtn != null && dt_rtn.Rows.Count > 0)
            {
                // The result form is created with this form and the report type and shown with
                // this form's owner; later calls rebind it to the new rows and bring it forward.
                if (this.validator == null)
                {
                    this.validator = new GridReportForm(dt_rtn, true, this, blk);
                    this.validator.Show(this.Owner);
                }
                else
                {
                    this.validator.Show();
                    this.validator.BindData(dt_rtn);
                    this.validator.Activate();
                    this.validator.BringToFront();
                }
                this.Cursor = Cursors.Default;
            }
            else
            {
                // Once a result form has been created, ClearAndHideContent runs before the
                // no-problems message is shown.
                if (this.validator != null)
                {
                    this.ClearAndHideContent();
                }
                this.Cursor = Cursors.Default;
                MessageBox.Show(StringTable.Get(2103600576), StringTable.Get(2103600176), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        // Reset again here because RunReportGeneration leaves the wait cursor on when it returns
        // false.
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Makes the item the split button's default and copies its text; image index 5 is used when
    /// the item's tag equals one configured value, 2 otherwise.
    /// </summary>
    private void SelectDropDownItem(RadMenuItem item)
    {
        this.exportSplitButton.DefaultItem = item;
        this.exportSplitButton.Text = item.Text;
        if (ValueConverter.ToStr(item.Tag) == StringTable.Get(2103621049))
        {
            this.exportSplitButton.ImageIndex = 5;
        }
        else
        {
            this.exportSplitButton.ImageIndex = 2;
        }
    }
    /// <summary>
    /// Flushes edits, hides rightPanel and shows the selection form over unitTable modally.
    /// </summary>
    private void OnSettingsClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.rightPanel.Hide();
        SelectionForm objRpt = new SelectionForm(this.unitTable, this.DefaultOwner, this);
        objRpt.ShowDialog();
    }
    /// <summary>
    /// Writes decimals into one column of qualifying rows in ItemTable and HierarchyTable, then
    /// refreshes the grid and reselects the current node's row. selectedTables is a comma-separated
    /// list in which empty entries are skipped. With applyToAllTables set, every row whose type
    /// passes ReportBuilder.IsSimpleType is updated, regardless of the list.
    /// </summary>
    public void ApplyStatusToRows(int decimals)
    {
        String[] tableNames = this.selectedTables.Split(',');
        for (int i = 0; i < this.ItemTable.Rows.Count; i++)
        {
            DataRow row_summary = this.ItemTable.Rows[i];
            // When applyToAllTables is set, simple-type rows are updated and continue skips the
            // list check below; that check only matters when the flag is off.
            if (this.applyToAllTables && ReportBuilder.IsSimpleType(ValueConverter.ToStr(row_summary[StringTable.Get(2103592428)])))
            {
                row_summary.BeginEdit();
                row_summary[StringTable.Get(2103635461)] = decimals;
                continue;
            }
            if (ReportBuilder.IsSimpleType(ValueConverter.ToStr(row_summary[StringTable.Get(2103592428)])))
            {
                for (int ii = 0; ii < tableNames.Length; ii++)
                {
                    // A row matches when its table column equals a list entry exactly; the list
                    // "A,,B" updates rows of A or B and ignores the empty middle entry.
                    if (ValueConverter.ToStr(tableNames[ii]) != String.Empty && ValueConverter.ToStr(row_summary[StringTable.Get(2103602752)]) == ValueConverter.ToStr(tableNames[ii]))
                    {
                        row_summary.BeginEdit();
                        row_summary[StringTable.Get(2103635461)] = decimals;
                    }
                }
            }
        }
        // The type of each HierarchyTable row comes from a related row. With applyToAllTables it
        // is found by primary key in the repository's element table; otherwise it is the first
        // ItemTable row matching a filter built around the row's element value. A null lookup
        // leaves the row unchanged.
        for (int k = 0; k < this.HierarchyTable.Rows.Count; k++)
        {
            DataRow row_detail = this.HierarchyTable.Rows[k];
            if (this.applyToAllTables)
            {
                DataRow rowdata = this.DocumentRepository.GetElements().Rows.Find(ValueConverter.ToStr(row_detail[StringTable.Get(2103601203)]));
                if (rowdata != null && ReportBuilder.IsSimpleType(ValueConverter.ToStr(rowdata[StringTable.Get(2103592428)])))
                {
                    row_detail[StringTable.Get(2103635461)] = decimals;
                }
            }
            else
            {
                DataRow rowdata = this.FindFirstRow(this.ItemTable, StringTable.Get(2103600011) + ValueConverter.ToStr(row_detail[StringTable.Get(2103601203)]) + StringTable.Get(2103599985));
                if (rowdata != null)
                {
                    String tag_value = ValueConverter.ToStr(row_detail[StringTable.Get(2103620993)]).ToLower();
                    for (int ii = 0; ii < tableNames.Length; ii++)
                    {
                        if (ValueConverter.ToStr(tableNames[ii]) != String.Empty && ReportBuilder.IsSimpleType(ValueConverter.ToStr(rowdata[StringTable.Get(2103592428)])))
                        {
                            String factStr = Convert.ToString(tableNames[ii]).ToLower();
                            // The comparison ignores case and allows one extra trailing character
                            // on either side: when the lengths differ by exactly one, the longer
                            // string is cut to the shorter one's length. A tag "cash1" against the
                            // entry "cash" becomes "cash" == "cash" and matches; "cash12" differs
                            // by two and does not.
                            String longterm = (tag_value.Length > factStr.Length && (tag_value.Length - factStr.Length <= 1)) ? tag_value.Substring(0, factStr.Length) : tag_value;
                            String longfact = (factStr.Length > tag_value.Length && (factStr.Length - tag_value.Length <= 1)) ? factStr.Substring(0, tag_value.Length) : factStr;
                            if ((tag_value == factStr || longterm == longfact))
                            {
                                row_detail[StringTable.Get(2103635461)] = decimals;
                            }
                        }
                    }
                }
            }
        }
        // The grid is refreshed once, after both tables are updated, and then the selection is
        // restored for the current tree node.
        this.RefreshGrid();
        this.SelectGridRowForNode();
    }
    /// <summary>
    /// Flushes edits and runs ExportToExcel; an exception is reported through Notifier instead of
    /// propagating, and the cursor is reset in both cases.
    /// </summary>
    private void OnRecalculateClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.Cursor = Cursors.WaitCursor;
        try
        {
            this.ExportToExcel();
        }
        catch (Exception ex)
        {
            Notifier.ShowException(ex);
        }
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Opens a non-modal report view in normal mode after hiding rightPanel; no flush is done, so
    /// any queued formatLookup entries are still pending while the view is open.
    /// </summary>
    private void OnOpenPanelClick(object sender, EventArgs e)
    {
        ReportViewForm form = new ReportViewForm(ReportViewForm.ViewMode.Normal, this, this.DefaultOwner);
        this.rightPanel.Visible = false;
        this.Cursor = Cursors.WaitCursor;
        form.Show();
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Edits are flushed and rightPanel hidden before ShowDialog blocks this handler until the
    /// dialog closes.
    /// </summary>
    private void OnDialogClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.rightPanel.Hide();
        ReportSelectionForm form = new ReportSelectionForm(this);
        form.ShowDialog();
    }
    /// <summary>
    /// Same pattern as OnDialogClick, showing the help form modally.
    /// </summary>
    private void OnOptionsClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.rightPanel.Hide();
        HelpForm form = new HelpForm(this);
        form.ShowDialog();
    }
    /// <summary>
    /// Makes deleteMenuItem the split button's default, generates that item's statement type into a
    /// time-stamped temp file, and hands the file to Process.Start only when generation succeeds.
    /// </summary>
    private void OnOpenCopyClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.SelectDropDownItem(this.deleteMenuItem);

        String strFilePath = System.IO.Path.GetTempPath() + StringTable.Get(2103621025) + DateTime.Now.ToString(StringTable.Get(2103639593)) + StringTable.Get(2103621036);
        if (this.RunReportGeneration(false, this.ParseStatementType(this.deleteMenuItem.Tag), strFilePath))
        {
            Process.Start(strFilePath);
        }
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Same steps as OnOpenCopyClick, driven by editMenuItem.
    /// </summary>
    private void OnOpenAltCopyClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.SelectDropDownItem(this.editMenuItem);

        String strFilePath = System.IO.Path.GetTempPath() + StringTable.Get(2103621025) + DateTime.Now.ToString(StringTable.Get(2103639593)) + StringTable.Get(2103621036);
        if (this.RunReportGeneration(false, this.ParseStatementType(this.editMenuItem.Tag), strFilePath))
        {
            Process.Start(strFilePath);
        }
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Exports to a user-chosen file. Cancelling the save dialog, or a failed
    /// AccountStore.CheckAccount on two values from the first ReportInfoTable row, ends the handler
    /// before anything is generated. Otherwise one MainForm2 status panel is refreshed, and the
    /// report is generated to that path and then opened.
    /// </summary>
    private void OnExportClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.SelectDropDownItem(this.saveAsMenuItem);

        String strFilePath = this.PromptExportPath(this.ParseStatementType(this.saveAsMenuItem.Tag));
        if (strFilePath == String.Empty)
        {
            return;
        }
        if (!AccountStore.CheckAccount(ValueConverter.ToStr(this.ReportInfoTable.Rows[0][StringTable.Get(2103631704)]), ValueConverter.ToStr(this.ReportInfoTable.Rows[0][StringTable.Get(2103621010)])))
        {
            return;
        }
        // Searching from the end and breaking on the first hit refreshes only the last MainForm2
        // in Application.OpenForms.
        for (int n = Application.OpenForms.Count - 1; n >= 0; n--)
        {
            MainForm2 form = Application.OpenForms[n] as MainForm2;
            if (form != null)
            {
                form.RefreshStatusPanel();
                break;
            }
        }
        this.Cursor = Cursors.WaitCursor;
        if (this.RunReportGeneration(false, this.ParseStatementType(this.saveAsMenuItem.Tag), strFilePath))
        {
            Process.Start(strFilePath);
        }
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// Same flow as OnExportClick, driven by saveAsXmlMenuItem's tag.
    /// </summary>
    private void OnExportAltClick(object sender, EventArgs e)
    {
        this.FlushPendingChanges();
        this.SelectDropDownItem(this.saveAsXmlMenuItem);

        String strFilePath = this.PromptExportPath(this.ParseStatementType(this.saveAsXmlMenuItem.Tag));
        if (strFilePath == String.Empty)
        {
            return;
        }
        if (!AccountStore.CheckAccount(ValueConverter.ToStr(this.ReportInfoTable.Rows[0][StringTable.Get(2103631704)]), ValueConverter.ToStr(this.ReportInfoTable.Rows[0][StringTable.Get(2103621010)])))
        {
            return;
        }
        for (int n = Application.OpenForms.Count - 1; n >= 0; n--)
        {
            MainForm2 form = Application.OpenForms[n] as MainForm2;
            if (form != null)
            {
                form.RefreshStatusPanel();
                break;
            }
        }
        this.Cursor = Cursors.WaitCursor;
        if (this.RunReportGeneration(false, this.ParseStatementType(this.saveAsXmlMenuItem.Tag), strFilePath))
        {
            Process.Start(strFilePath);
        }
        this.Cursor = Cursors.Default;
    }
    /// <summary>
    /// With no context set, the info dialog is shown non-modally with rememberChoice off, and in
    /// the admin context with it on; any other context gets an alert instead.
    /// </summary>
    private void OnVersionClick(object sender, EventArgs e)
    {
        if (AppSettingsStore.GetCurrentContext() == AppSettingsStore.ContextHolder.None)
        {
            InfoDialog objConfigMsg = new InfoDialog();
            objConfigMsg.rememberChoice = false;
            objConfigMsg.Show(this);
        }
        else if (AppSettingsStore.GetCurrentContext() == AppSettingsStore.ContextHolder.Admin)
        {
            InfoDialog objConfigMsg = new InfoDialog();
            objConfigMsg.rememberChoice = true;
            objConfigMsg.Show(this);
        }
        else
        {
            Notifier.ShowAlert(StringTable.Get(2103621089));
        }
    }
    /// <summary>
    /// Builds a default file name and returns the chosen path, or String.Empty on cancel, which
    /// callers test before going on. The start folder is sourceFileName when it is an existing
    /// directory, otherwise a fixed one.
    /// </summary>
    private String PromptExportPath(ReportFactory.ReportType blk)
    {
        // Eight configured substrings are stripped from outputFormat to form the base of the name.
        String OutFilename = outputFormat.Replace(StringTable.Get(2103631726), String.Empty).Replace(StringTable.Get(2103576910), String.Empty)
            .Replace(StringTable.Get(2103599810), String.Empty).Replace(StringTable.Get(2103620642), String.Empty).Replace(StringTable.Get(2103620650), String.Empty).Replace(StringTable.Get(2103633151), String.Empty)
            .Replace(StringTable.Get(2103605877), String.Empty).Replace(StringTable.Get(2103599866), String.Empty);
        SaveFileDialog saveFileDialog;
        saveFileDialog = new SaveFileDialog();
        saveFileDialog.Title = StringTable.Get(2103600484);
        if (Directory.Exists(this.sourceFileName))
        {
            saveFileDialog.InitialDirectory = sourceFileName;
        }
        else
        {
            saveFileDialog.InitialDirectory = StringTable.Get(2103600455);
        }

        // The name is the base, a separator, a mode marker (consolidated or the other one, only
        // for BS and PL), the enum name, a separator, a timestamp and the extension. For BS in
        // consolidated mode the enum part is "BS" preceded by the consolidated marker; other types
        // have no marker.
        saveFileDialog.FileName = OutFilename + StringTable.Get(2103596954) + ((blk == ReportFactory.ReportType.BS || blk == ReportFactory.ReportType.PL) ? DetailLevel == ReportFactory.BuildMode.Consolidated ? StringTable.Get(2103620608) : StringTable.Get(2103620658) : String.Empty) + blk.ToString() + StringTable.Get(2103596954) + DateTime.Now.ToString(StringTable.Get(2103586083)) + StringTable.Get(2103621036);
        saveFileDialog.Filter = StringTable.Get(2103600461);
        // FilterIndex counts from 1, so 2 preselects the second filter entry.
        saveFileDialog.FilterIndex = 2;
        saveFileDialog.RestoreDirectory = true;
        if (saveFileDialog.ShowDialog() == DialogResult.OK)
        {
            return saveFileDialog.FileName;
        }
        else
        {
            return String.Empty;
        }
    }
    /// <summary>
    /// Writes the report to filePath. Two mode checks come first: IsTrial with one option flag set,
    /// or IsProfessional with it clear, sets isDirty and returns false before anything changes.
    /// After generation, ActiveKey and culture are restored and view filters are cleared; a
    /// non-empty log is shown and yields false.
    /// </summary>
    private bool RunReportGeneration(bool is_from_exit, ReportFactory.ReportType blk, String filePath)
    {

        // columnSuffix is reset on each run and is set only when the last definition row is reused
        // as the comparative row.
        this.columnSuffix = String.Empty;
        String script = StringTable.Get(2103620628);
        if (!is_from_exit && AppSettingsStore.IsActive)
        {
            Notifier.ShowTip(script);
        }
        if (AppSettingsStore.IsTrial && ValueConverter.ToBool(this.OptionsTable.Rows[0][StringTable.Get(2103631212)]))
        {
            Notifier.ShowError(StringTable.Get(2103630059));
            this.isDirty = true;
            return false;
        }
        if (AppSettingsStore.IsProfessional && !ValueConverter.ToBool(this.OptionsTable.Rows[0][StringTable.Get(2103631212)]))
        {
            Notifier.ShowError(StringTable.Get(2103630059));
            this.isDirty = true;
            return false;
        }
        this.Cursor = Cursors.WaitCursor;
        String logs = String.Empty;
        // AcceptChanges commits pending edits and drops deleted rows in these three tables before
        // they are read.
        this.ResultTable.AcceptChanges();
        this.MainTable.AcceptChanges();
        this.OptionsTable.AcceptChanges();

        // Working on a copy keeps the comparative row out of ColumnDefinitions itself.
        // ColumnDefinitions needs at least one row, since its last row is read before any count
        // check.
        DataTable dttable = this.ColumnDefinitions.Copy();
        DataRow newrow = dttable.NewRow();
        newrow[StringTable.Get(2103592004)] = StringTable.Get(2103621399);

        DataRow orgnialrow = dttable.Rows[dttable.Rows.Count - 1];
        String orivalue = this.ActiveKey;
        // If two columns of the last row are equal, at least two rows exist, and the previous
        // row's value minus one day equals that column, the last row becomes the comparative row
        // and the previous one becomes the base, with ActiveKey and culture switched to the base
        // key. Otherwise a new row is appended.
        if (orgnialrow[StringTable.Get(2103621473)].Equals(orgnialrow[StringTable.Get(2103621489)]) && dttable.Rows.Count > 1)
        {
            DateTime dateTime = ValueConverter.ToDateTime(dttable.Rows[dttable.Rows.Count - 2][StringTable.Get(2103592701)]);
            DateTime dates = dateTime.AddDays(-1);
            if (dates.Equals(orgnialrow[StringTable.Get(2103621473)]))
            {
                this.columnSuffix = orgnialrow[StringTable.Get(2103592004)].ToString();
                newrow = orgnialrow;
                orgnialrow = dttable.Rows[dttable.Rows.Count - 2];
                this.DocumentRepository.Culture = this.ActiveKey = orgnialrow[StringTable.Get(2103592004)].ToString();
            }
            else
            {
                dttable.Rows.Add(newrow);
            }
        }
        else
        {
            dttable.Rows.Add(newrow);
        }

        // Whichever row was chosen is overwritten with fixed key and label values; its two dates
        // are the base row's value minus one day and minus one year, so a base value D gives D-1
        // day and D-1 year.
        newrow[StringTable.Get(2103592004)] = StringTable.Get(2103621399);
        newrow[StringTable.Get(2103591218)] = ValueConverter.ToDateTime(orgnialrow[StringTable.Get(2103592701)]).AddDays(-1);
        newrow[StringTable.Get(2103592701)] = ValueConverter.ToDateTime(orgnialrow[StringTable.Get(2103592701)]).AddYears(-1);
        newrow[StringTable.Get(2103631782)] = StringTable.Get(2103621399);
        DataTable dt_tree = this.BuildTreeTable(is_from_exit, dttable);
        DataTable dt_hierarchy = this.BuildHierarchyTable(is_from_exit, dttable);
        this.LoadRelatedData(dt_tree);
        this.DocumentRepository.Remarks = ValueConverter.ToStr(OptionsTable.Rows[0][StringTable.Get(2103621443)]);
        // A flag in the first OptionsTable row overrides the requested type with
        // FinancialStatements.
        if (ValueConverter.ToBool(this.OptionsTable.Rows[0][StringTable.Get(2103579197)]))
        {
            blk = ReportFactory.ReportType.FinancialStatements;
        }
        // logs comes back through the out parameter, and an empty string counts as success.
        this.DocumentRepository.GenerateReport(is_from_exit, dt_tree, dt_hierarchy, dttable, elementTable, MainTable, templatePath, Selection, blk, autoValidateCheckBox.Checked, filePath, out logs);
        // ActiveKey returns to the value saved before the switch, and culture is set back to
        // languageCode.
        this.ActiveKey = orivalue;
        this.DocumentRepository.Culture = this.languageCode;
        // newrow is in the copied table in every branch, so Delete marks it deleted there and
        // leaves ColumnDefinitions alone.
        newrow.Delete();
        // The row filters of these six default views are reset to empty so later readers see all
        // rows.
        this.ColumnDefinitions.DefaultView.RowFilter = String.Empty;
        this.elementTable.DefaultView.RowFilter = String.Empty;
        this.unitTable.DefaultView.RowFilter = String.Empty;
        this.exportRows.DefaultView.RowFilter = String.Empty;
        this.MainTable.DefaultView.RowFilter = String.Empty; this.ResultTable.DefaultView.RowFilter = String.Empty;
        if (logs != String.Empty)
        {
            // The cursor is switched to default for the error box and then back to wait, so
            // callers still reset it themselves.
            this.Cursor = Cursors.Default;
            Notifier.ShowError(logs);
            this.Cursor = Cursors.WaitCursor;
            return false;
        }
        return true;
    }
    /// <summary>
    /// Builds a file through ReportBuilder2 from the repository and the form's tables, with null as
    /// the first source, and shows the message ExportFile returns; no edits are flushed first.
    /// </summary>
    private void OnSummaryClick(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        ReportBuilder2 objShow = new ReportBuilder2();
        objShow.SetSources(null, DocumentRepository, this.ReportInfoTable, this.OptionsTable, this.ColumnDefinitions, this.elementTable, this.unitTable, this.MainTable, this.CategoriesTable, this.ItemTable);
        String strMsg = objShow.ExportFile();
        Notifier.ShowMessage(strMsg, false);
        this.Cursor = Cursors.Default;
    }
}
