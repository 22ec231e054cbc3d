/*
 * Backs the editor form's tree search, tree navigation from grid and buttons, recalculation and
 * workbook export, and builds an audit table from item rows. Tree nodes are addressed by paths of
 * zero-based sibling indexes, which BuildNodePath produces and FindNodeByPath resolves, and
 * RevealNode expands, selects and scrolls to a node. A search run first restores the colours saved
 * in MatchTable from the previous run, then filters the definitions view and maps each matching
 * key to nodes through nodeKeyMap. It saves each node's colour, paints it purple and lists it in
 * the drop-down. MatchTable, matchedKeys and columnOffset hold the search state that ShowNextMatch
 * and HandleMatchChanged step through, and edits to the search box or its options reset the browse
 * button so the next run searches again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Threading;

using System.Media;

using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

using System.Data.OleDb;
using System.Data.SqlClient;
using Telerik.WinControls.UI;
using Telerik.WinControls.Data;

#region Form (XbrlEditorForm)

public sealed partial class XbrlEditorForm : Telerik.WinControls.UI.RadForm
{
    #region Control Events

    /// <summary>
    /// Dispatches on the clicked element's Tag, which holds an action key, an id and a third value
    /// separated by '|'. One action edits an item row in a dialog and then restyles its tree node.
    /// The other jumps to the node of the item with the given id and records the node named by the
    /// path in the third part as history.
    /// </summary>
    private void HandleButtonClick(object sender, System.EventArgs args)
    {
        string tag = ValueConverter.ToText(((Telerik.WinControls.RadElement)sender).Tag);
        string[] parts = tag.Split('|');
        if (parts[0] == StringTable.Get(2103605124))
        {
            int rowId = ValueConverter.ToInt(parts[1]);
            // The third part has a prefix string removed, and what remains is the column name that
            // RowEditForm receives.
            string columnName = ValueConverter.ToText(parts[2]).Replace(StringTable.Get(2103599756), string.Empty);
            // Rows.Find looks the id up through ItemTable's primary key, so the table must have
            // one; an unknown id gives null and nothing happens.
            System.Data.DataRow row = this.ItemTable.Rows.Find(rowId);
            if (row != null)
            {
                RowEditForm editForm = new RowEditForm(row, columnName, false);
                editForm.Text = StringTable.Get(2103622861) + ValueConverter.ToText(row[StringTable.Get(2103602881)]);
                if (editForm.ShowDialog() == DialogResult.OK)
                {
                    // After an OK result, the node is flagged if any column whose name starts with
                    // the flag prefix holds true. For example, with two such columns holding false
                    // and true, hasFlag ends true.
                    bool hasFlag = false;
                    for (int col = 0; col < this.ItemTable.Columns.Count; col++)
                    {
                        if (this.ItemTable.Columns[col].ColumnName.StartsWith(StringTable.Get(2103599775)))
                        {
                            if (ValueConverter.ToBool(row[this.ItemTable.Columns[col].ColumnName]) == true)
                            {
                                hasFlag = true;
                            }
                        }
                    }
                    SetNodeStyleByName(ValueConverter.ToText(row[StringTable.Get(2103599849)]), hasFlag);
                }
            }
        }
        else if (parts[0] == StringTable.Get(2103623458))
        {
            int nodeId = ValueConverter.ToInt(parts[1]);
            // The lookup filter is a fixed expression followed by the numeric id, and only the
            // first matching row is used.
            System.Data.DataRow itemRow = this.FindFirstRow(this.ItemTable, StringTable.Get(2103623471) + nodeId);
            if (itemRow != null)
            {
                Telerik.WinControls.UI.RadTreeNode targetNode = this.FindNodeByPath(ValueConverter.ToText(itemRow[StringTable.Get(2103599849)]));
                if (targetNode != null)
                {
                    // The source node is pushed onto the history only when its path still
                    // resolves, and the jump goes ahead either way.
                    Telerik.WinControls.UI.RadTreeNode sourceNode = this.FindNodeByPath(parts[2]);
                    if (sourceNode != null)
                    {
                        this.PushHistory(sourceNode);
                    }
                    this.RevealNode(targetNode);
                    this.DataGrid.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
        }
    }

    /// <summary>
    /// Fills the owner and identifier columns of a newly added grid row when they are blank. The
    /// owner comes from DefaultOwner and the identifier from a fresh GUID string, and values that
    /// are already set stay as they are.
    /// </summary>
    private void HandleRowAdded(object sender, GridViewRowEventArgs args)
    {
        System.Data.DataRowView rowView = (System.Data.DataRowView)args.Row.DataBoundItem;
        if (rowView != null)
        {
            if (ValueConverter.IsNullOrEmpty(rowView[StringTable.Get(2103605041)]) == true)
            {
                rowView[StringTable.Get(2103605041)] = this.DefaultOwner;
            }
            if (ValueConverter.IsNullOrEmpty(rowView[StringTable.Get(2103604998)]) == true)
            {
                rowView[StringTable.Get(2103604998)] = System.Guid.NewGuid().ToString();
            }
        }
    }

    /// <summary>
    /// Reacts only to clicks in one column. It reveals the node stored in the row's path column and
    /// shows that node's definition in the property grid.
    /// </summary>
    private void HandleCellClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs args)
    {
        if (args.Column.Name == StringTable.Get(2103602881))
        {
            System.Data.DataRowView rowView = args.Row.DataBoundItem as System.Data.DataRowView;
            if (rowView == null)
            {
                return;
            }

            // The tree's selection handler is detached while RevealNode changes the selection, so
            // the click does not also run OnTreeSelectionChanged, and it is attached again
            // afterwards.
            this.treeView.SelectedNodeChanged -= new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.OnTreeSelectionChanged);
            Telerik.WinControls.UI.RadTreeNode node = FindNodeByPath(ValueConverter.ToText(rowView[StringTable.Get(2103599849)]));
            if (node != null)
            {
                RevealNode(node);
                // The definition row is found by the sequence value taken from the node name,
                // through the definitions table's primary key.
                System.Data.DataRow definition = this.DocumentRepository.GetDefinitions().Rows.Find(GetNodeSequence(node.Name));
                this.elementPropertyGrid.SelectedObject = BuildElementDefinition(definition);
            }
            this.treeView.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.OnTreeSelectionChanged);
        }
    }

    /// <summary>
    /// Sets the grid tooltip's display time to 20000 ms (20 seconds) and shows the hovered cell's
    /// text.
    /// </summary>
    private void HandleGridTooltip(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs args)
    {
        System.Windows.Forms.ToolTip toolTip = ((Telerik.WinControls.RadElementTree)this.DataGrid.ElementTree).ComponentTreeHandler.Behavior.ToolTip;
        toolTip.AutoPopDelay = 20000;
        GridDataCellElement cell = sender as GridDataCellElement;
        if (cell != null)
        {
            string text = cell.Text;
            // For text that starts with the marker, only the part after the last separator is
            // shown. If the separator is absent, LastIndexOf returns -1, Substring(0) follows and
            // the whole text stays.
            if (text.StartsWith(StringTable.Get(2103623482)))
            {
                text = text.Substring(text.LastIndexOf(StringTable.Get(2103599866)) + 1);
            }
            args.ToolTipText = text;
        }
    }

    /// <summary>
    /// Saves all working tables through calcEngine and returns true when GetConnectionString is
    /// empty afterwards; that is the success test used below. The silent flag only suppresses the
    /// success message.
    /// </summary>
    private bool TryRecalculate(bool silent)
    {
        int result = 0;
        int retries = 0;
        result = this.calcEngine.SaveTables(this.OptionsTable, this.ItemTable, this.HierarchyTable, this.ColumnDefinitions, this.MainTable, this.ResultTable, null);
        // A result of -199 is retried up to 3 more times with a 250 ms (0xFA) pause each, so there
        // are at most 4 attempts and about 750 ms of waiting.
        while (result == -199 && retries < 3)
        {
            retries = retries + 1;
            System.Threading.Thread.Sleep(0xFA);
            result = this.calcEngine.SaveTables(this.OptionsTable, this.ItemTable, this.HierarchyTable, this.ColumnDefinitions, this.MainTable, this.ResultTable, null);
        }
        // If every attempt returned -199, an error is shown. The return value is still computed
        // from GetConnectionString alone.
        if (result == -199)
        {
            Notifier.ShowError(StringTable.Get(2103623430));
        }
        else if (this.calcEngine.GetConnectionString() == string.Empty)
        {
            // On success the edit state is cleared and exportRows is reloaded, so a later
            // ExportWorkbook writes the saved results.
            this.IsEditing = false;
            this.LoadExportRows();
            if (!silent)
            {
                Notifier.ShowInfo(StringTable.Get(2103623500));
            }
        }
        else if (this.calcEngine.GetConnectionString() != string.Empty)
        {
            // A non-empty string from GetConnectionString is shown to the user as the error text.
            Notifier.ShowError(this.calcEngine.GetConnectionString());
        }
        return (this.calcEngine.GetConnectionString() == string.Empty);
    }

    /// <summary>
    /// Writes exportRows and MainTable into a spreadsheet and saves it to exportPath. The five
    /// named sheets are removed and re-added as new empty sheets, so nothing from an earlier export
    /// is left in them. Three of these sheets get no cells here.
    /// </summary>
    public void ExportWorkbook()
    {
        SheetView firstSheet = this.spreadSheet.Sheets.Find(StringTable.Get(2103623597));
        SheetView rowsSheet = this.spreadSheet.Sheets.Find(StringTable.Get(2103630272));
        SheetView thirdSheet = this.spreadSheet.Sheets.Find(StringTable.Get(2103623556));
        SheetView mainSheet = this.spreadSheet.Sheets.Find(StringTable.Get(2103630301));
        SheetView fifthSheet = this.spreadSheet.Sheets.Find(StringTable.Get(2103629882));
        this.spreadSheet.Sheets.Remove(firstSheet);
        this.spreadSheet.Sheets.Remove(rowsSheet);
        this.spreadSheet.Sheets.Remove(thirdSheet);
        this.spreadSheet.Sheets.Remove(mainSheet);
        this.spreadSheet.Sheets.Remove(fifthSheet);
        firstSheet = new SheetView(StringTable.Get(2103623597));
        rowsSheet = new SheetView(StringTable.Get(2103630272));
        thirdSheet = new SheetView(StringTable.Get(2103623556));
        mainSheet = new SheetView(StringTable.Get(2103630301));
        fifthSheet = new SheetView(StringTable.Get(2103629882));
        this.spreadSheet.Sheets.Add(firstSheet);
        this.spreadSheet.Sheets.Add(rowsSheet);
        this.spreadSheet.Sheets.Add(thirdSheet);
        this.spreadSheet.Sheets.Add(mainSheet);
        this.spreadSheet.Sheets.Add(fifthSheet);
        // Spreadsheet rows mirror exportRows indexes one to one. A row whose type column matches
        // neither tested value stays blank but keeps its position.
        for (int rowIndex = 0; rowIndex < this.exportRows.Rows.Count; rowIndex++)
        {
            System.Data.DataRow row = this.exportRows.Rows[rowIndex];
            for (int col = 0; col < this.exportRows.Columns.Count; col++)
            {
                // For rows of the first type, three columns get formulas from BuildReferenceText.
                // Each call takes the row's two integer columns, a column-specific string and the
                // row's text column, and every other column gets plain text with any formula
                // cleared.
                if (ValueConverter.ToText(row[StringTable.Get(2103623654)]) == StringTable.Get(2103623669))
                {
                    if ((this.exportRows.Columns[col].ColumnName == StringTable.Get(2103602525)))
                    {
                        rowsSheet.Cells[rowIndex, col].Formula = this.BuildReferenceText(ValueConverter.ToInt(row[StringTable.Get(2103629847)]), ValueConverter.ToInt(row[StringTable.Get(2103629853)]), StringTable.Get(2103620063), ValueConverter.ToText(row[StringTable.Get(2103602525)]));
                    }
                    else if ((this.exportRows.Columns[col].ColumnName == StringTable.Get(2103629847)))
                    {
                        rowsSheet.Cells[rowIndex, col].Formula = this.BuildReferenceText(ValueConverter.ToInt(row[StringTable.Get(2103629847)]), ValueConverter.ToInt(row[StringTable.Get(2103629853)]), StringTable.Get(2103623616), ValueConverter.ToText(row[StringTable.Get(2103602525)]));
                    }
                    else if ((this.exportRows.Columns[col].ColumnName == StringTable.Get(2103629853)))
                    {
                        rowsSheet.Cells[rowIndex, col].Formula = this.BuildReferenceText(ValueConverter.ToInt(row[StringTable.Get(2103629847)]), ValueConverter.ToInt(row[StringTable.Get(2103629853)]), StringTable.Get(2103623630), ValueConverter.ToText(row[StringTable.Get(2103602525)]));
                    }
                    else
                    {
                        rowsSheet.Cells[rowIndex, col].ResetFormula();
                        rowsSheet.Cells[rowIndex, col].Value = ValueConverter.ToText(row[col]);
                    }
                }
                else if ((ValueConverter.ToText(row[StringTable.Get(2103623654)]) == StringTable.Get(2103623641)))
                {
                    rowsSheet.Cells[rowIndex, col].Value = ValueConverter.ToText(row[col]);
                }
            }
        }
        // MainTable is copied cell by cell as text at matching row and column positions.
        for (int rowIndex = 0; rowIndex < this.MainTable.Rows.Count; rowIndex++)
        {
            System.Data.DataRow mainRow = this.MainTable.Rows[rowIndex];
            for (int col = 0; col < this.MainTable.Columns.Count; col++)
            {
                mainSheet.Cells[rowIndex, col].Value = ValueConverter.ToText(mainRow[col]);
            }
        }
        // The extension test is case-insensitive. A matching path is saved in the OOXML format and
        // any other path in the library's default Excel format.
        if (this.exportPath.ToLower().EndsWith(StringTable.Get(2103623211)))
        {
            this.spreadSheet.SaveExcel(this.exportPath, FarPoint.Excel.ExcelSaveFlags.UseOOXMLFormat);
        }
        else
        {
            this.spreadSheet.SaveExcel(this.exportPath);
        }
    }

    /// <summary>
    /// Shows or hides the search options panel and gives it focus.
    /// </summary>
    private void ToggleSearchPanel(object sender, System.EventArgs args)
    {
        this.checkPanel.Visible = !this.checkPanel.Visible;
        this.checkPanel.Focus();
    }

    /// <summary>
    /// Has two modes, chosen by the browse button's text. After a successful search the text is the
    /// browse label and a click moves to the next match. Any edit to the search inputs resets the
    /// label, so the next call runs a new search.
    /// </summary>
    private void RunSearch(object sender, System.EventArgs args)
    {
        this.checkPanel.Visible = false;
        if (this.browseButton.Text == StringTable.Get(2103623223))
        {
            if ((this.columnOffset < this.MatchTable.Rows.Count))
            {
                ShowNextMatch();
            }
        }
        else
        {
            // Blank search text disables the filter panel and returns before the wait cursor is
            // set.
            if ((this.filePathTextBox.Text.Trim() == string.Empty))
            {
                this.filterPanel.Enabled = false;
                return;
            }
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            int index;
            Telerik.WinControls.UI.RadTreeNode node;
            // Restores every node marked by the previous search, and this has to run before
            // MatchTable is cleared because the table holds the saved colours. Nodes with one of
            // two tooltip values get their style reapplied, and the rest get back the ForeColor
            // stored in their match row.
            for (index = 0; index < this.MatchTable.DefaultView.Count; index++)
            {
                node = this.FindNodeByPath(ValueConverter.ToText(this.MatchTable.DefaultView[index][StringTable.Get(2103631386)]));
                if (node != null)
                {
                    if ((node.ToolTipText == StringTable.Get(2103621236)))
                    {
                        SetNodeStyle(node, true);
                    }
                    else if ((node.ToolTipText == StringTable.Get(2103621187)))
                    {
                        SetNodeStyle(node, false);
                    }
                    else
                    {
                        node.ForeColor = (System.Drawing.Color)this.MatchTable.DefaultView[index][StringTable.Get(2103631523)];
                    }
                }
            }
            // Resets the search state, and columnOffset returns to 0 so browsing starts at the
            // first new match.
            this.MatchTable.Clear();
            this.matchDropDown.DataSource = null;
            this.matchedKeys = string.Empty;
            this.columnOffset = 0;
            System.Data.DataView definitions = this.DocumentRepository.GetDefinitions().DefaultView;
            // The text is escaped because it goes into a DataView RowFilter expression.
            string searchText = SqlEscaper.Escape(this.filePathTextBox.Text);
            string filter = string.Empty;
            // An exact search uses one filter clause. Otherwise four clauses test the same text,
            // and a fifth is added when includeChildrenCheck is ticked.
            if (this.exactCheck.Checked == true)
            {
                filter = StringTable.Get(2103623228) + searchText + StringTable.Get(2103623194);
            }
            else
            {
                filter = StringTable.Get(2103623264) + searchText + StringTable.Get(2103623294) + searchText + StringTable.Get(2103623262) + searchText + StringTable.Get(2103623351) + searchText + StringTable.Get(2103623194);
                if (this.includeChildrenCheck.Checked == true)
                {
                    filter = filter + StringTable.Get(2103623314) + searchText + StringTable.Get(2103623194);
                }
            }
            if (this.showTotalsCheckBox.Checked == true)
            {
                // With showTotalsCheckBox ticked, three substring replacements rewrite the filter
                // built above.
                filter = filter.Replace(StringTable.Get(2103623404), StringTable.Get(2103623417)).Replace(StringTable.Get(2103623361), StringTable.Get(2103599985)).Replace(StringTable.Get(2103623368), StringTable.Get(2103599985));
            }
            definitions.RowFilter = filter;
            string dimension = string.Empty;
            // The selected node's dimension is compared with each candidate's when sameLevelCheck
            // is ticked. With no selection the dimension stays empty.
            if (this.treeView.SelectedNode != null)
            {
                dimension = GetNodeDimension(this.treeView.SelectedNode.Name);
            }
            int i;
            List<Telerik.WinControls.UI.RadTreeNode> nodes;
            int j;
            // Each filtered definition's key maps to nodes through nodeKeyMap. A node is kept only
            // if it passes the same-level test and is not already listed. Its field id must also
            // equal the definition's column, ignoring case.
            for (i = 0; i < definitions.Count; i++)
            {
                nodes = this.GetNodesForKey(ValueConverter.ToText(definitions[i][StringTable.Get(2103602881)]));
                for (j = 0; j < nodes.Count; j++)
                {
                    string path = this.BuildNodePath(nodes[j]);
                    if (
                        ((this.sameLevelCheck.Checked == false) || (this.GetNodeDimension(nodes[j].Name) == dimension))
                        && !this.matchedKeys.Contains(StringTable.Get(2103603319) + path + StringTable.Get(2103603319))
                        && (definitions[i][StringTable.Get(2103593004)].ToString().ToLower() == this.GetNodeFieldId(nodes[j].Name).ToLower())
                         )
                    {
                        // Paths are kept in matchedKeys wrapped in the delimiter on both sides,
                        // and the Contains test checks the wrapped form. A node reached again from
                        // another definition row is therefore listed once.
                        this.matchedKeys = this.matchedKeys + StringTable.Get(2103603319) + path + StringTable.Get(2103603319);
                        System.Data.DataRow matchRow = this.MatchTable.NewRow();
                        matchRow[StringTable.Get(2103590966)] = nodes[j].Text;
                        // The order column takes the row count before the Add, so matches are
                        // numbered 0, 1, 2… in the order found.
                        matchRow[StringTable.Get(2103577870)] = this.MatchTable.Rows.Count;
                        matchRow[StringTable.Get(2103631386)] = path;
                        matchRow[StringTable.Get(2103631479)] = nodes[j].Index;
                        matchRow[StringTable.Get(2103631467)] = nodes[j].Level;
                        matchRow[StringTable.Get(2103631427)] = nodes[j].RootNode.Index;
                        // The node's current colour is saved before it is painted purple, and the
                        // restore loop of the next search reads it back.
                        matchRow[StringTable.Get(2103631523)] = nodes[j].ForeColor;
                        matchRow[StringTable.Get(2103631443)] = GetNodeNumber(nodes[j]);
                        nodes[j].ForeColor = Color.Purple;
                        this.MatchTable.Rows.Add(matchRow);
                    }
                }
            }
            if (this.MatchTable.Rows.Count > 0)
            {
                // The browse label makes the next click step through matches instead of searching
                // again.
                this.browseButton.Text = StringTable.Get(2103623223);
                // The change handler is detached while the drop-down is bound and relabelled, so
                // binding does not navigate. Each item gets a numbered prefix padded to 7
                // characters, such as the 1-based number k + 1 for item k.
                this.matchDropDown.SelectedIndexChanged -= new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.HandleMatchChanged);
                this.matchDropDown.DataSource = this.MatchTable.DefaultView;
                this.matchDropDown.DisplayMember = StringTable.Get(2103590966);
                for (int k = 0; k < this.matchDropDown.Items.Count; k++)
                {
                    this.matchDropDown.Items[k].Text = (StringTable.Get(2103636239) + (k + 1) + StringTable.Get(2103636314)).PadRight(7) + this.matchDropDown.Items[k].Text;
                }
                this.matchDropDown.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.HandleMatchChanged);
                // Shows the first match and moves columnOffset from 0 to 1.
                this.ShowNextMatch();
            }
            else
            {
                this.treeView.Focus();
                Notifier.ShowWarning(StringTable.Get(2103623383));
                this.matchDropDown.DataSource = null;
                this.filterPanel.Enabled = false;
            }
        }
        // Restores the cursor on both the browse and search paths. Only the blank-text return
        // skips it, because it returns before the cursor changes.
        this.Cursor = System.Windows.Forms.Cursors.Default;
    }

    /// <summary>
    /// Returns the nodes stored in nodeKeyMap for a key, or an empty list when the key is unknown.
    /// The stored value is a delimited list of paths, empty pieces are dropped, and each path is
    /// resolved with FindNodeByPath in stored order.
    /// </summary>
    private System.Collections.Generic.List<Telerik.WinControls.UI.RadTreeNode> GetNodesForKey(string key)
    {
        System.Collections.Generic.List<Telerik.WinControls.UI.RadTreeNode> result = new System.Collections.Generic.List<Telerik.WinControls.UI.RadTreeNode>();
        string paths = string.Empty;
        if (this.nodeKeyMap.TryGetValue(key, out paths) == true)
        {
            string[] parts;
            parts = paths.Split(new string[]{StringTable.Get(2103617722)}, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                Telerik.WinControls.UI.RadTreeNode node = this.FindNodeByPath(parts[i]);
                result.Add(node);
            }
        }
        return result;
    }

    /// <summary>
    /// Jumps to the match the user picked in the drop-down. columnOffset takes the picked index and
    /// then moves one past it, so the browse button continues with the following match. For
    /// example, with 5 matches, picking index 4 sets it to 5 and disables the button.
    /// </summary>
    private void HandleMatchChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs args)
    {
        if (!(this.matchDropDown.SelectedItem == null))
        {
            System.Data.DataRowView rowView = (System.Data.DataRowView)this.matchDropDown.SelectedItem.DataBoundItem;
            Telerik.WinControls.UI.RadTreeNode node = this.FindNodeByPath(ValueConverter.ToText(rowView[StringTable.Get(2103631386)]));
            this.columnOffset = this.matchDropDown.SelectedIndex;
            this.RevealNode(node);
            this.columnOffset++;
            this.browseButton.Enabled = (this.columnOffset < this.MatchTable.Rows.Count);
        }
    }

    /// <summary>
    /// Uses the list item's full text, including its number prefix, as the tooltip.
    /// </summary>
    private void HandleListTooltip(object sender, Telerik.WinControls.ToolTipTextNeededEventArgs args)
    {
        Telerik.WinControls.UI.RadListVisualItem item = sender as Telerik.WinControls.UI.RadListVisualItem;
        if (item != null)
        {
            args.ToolTipText = item.Data.Text;
        }
    }

    /// <summary>
    /// Reveals the match at columnOffset and selects the drop-down item at the same index. The
    /// MatchTable view order and the drop-down item order must match. The handler is detached
    /// during selection so HandleMatchChanged does not reveal and advance a second time.
    /// </summary>
    private void ShowNextMatch()
    {
        if (columnOffset < MatchTable.DefaultView.Count)
        {
            this.RevealNode(FindNodeByPath(ValueConverter.ToText(MatchTable.DefaultView[columnOffset][StringTable.Get(2103631386)])));
            Telerik.WinControls.UI.RadListDataItem item = matchDropDown.Items[columnOffset];
            if ((item != null))
            {
                matchDropDown.SelectedIndexChanged -= new Telerik.WinControls.UI.Data.PositionChangedEventHandler(HandleMatchChanged);
                item.Selected = true;
                matchDropDown.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(HandleMatchChanged);
            }
            columnOffset = columnOffset + 1;
        }
        // Disables browsing once past the last match. For example, with 3 matches and columnOffset
        // 2, the third match is shown, the offset becomes 3 and the button is disabled.
        if ((columnOffset >= MatchTable.Rows.Count))
        {
            browseButton.Enabled = false;
        }
    }

    /// <summary>
    /// Builds a node's path by walking up to the root and prepending each zero-based sibling Index
    /// with a separator. Trailing '.' characters are trimmed, and FindNodeByPath splits the result
    /// on '.'.
    /// </summary>
    private string BuildNodePath(Telerik.WinControls.UI.RadTreeNode node)
    {
        string path = string.Empty;
        while (node.Parent != null)
        {
            path = node.Index + StringTable.Get(2103596035) + path;
            node = node.Parent;
        }
        path = node.Index + StringTable.Get(2103596035) + path;
        string fullPath = path;
        char[] trimChars = new char[1];
        trimChars[0] = '.';
        return fullPath.Trim(trimChars);
    }

    /// <summary>
    /// Resolves a path of zero-based indexes. The first index selects a root node and each later
    /// one selects a child of the previous node, so "2.0.3" gives the fourth child of the first
    /// child of the third root. Blank parts are skipped, so an empty path gives null.
    /// </summary>
    public Telerik.WinControls.UI.RadTreeNode FindNodeByPath(string path)
    {
        Telerik.WinControls.UI.RadTreeNode node = null;
        string text = path;
        string[] parts;
        char[] separators = new char[1];
        separators[0] = '.';
        parts = text.Split(separators);
        // Any failure gives null, such as an index out of range, an unparsable part or a leading
        // blank part that leaves node null.
        try
        {
            for (int i = 0; i < parts.Length; i++)
            {
                if (ValueConverter.IsBlank(parts[i]) == false)
                {
                    if (i == 0)
                    {
                        node = treeView.Nodes[ValueConverter.ToInt(parts[i])];
                    }
                    else
                    {
                        node = node.Nodes[ValueConverter.ToInt(parts[i])];
                    }
                }
            }
        }
        catch
        {
            node = null;
        }
        return node;
    }

    /// <summary>
    /// Turns a node's position into a decimal. The root's 1-based position is followed by the
    /// separator and then each lower level's 1-based position padded to 3 digits. For example, root
    /// index 1, child index 4 and grandchild index 0 give the text "2", the separator and then
    /// "005001".
    /// </summary>
    private decimal GetNodeNumber(Telerik.WinControls.UI.RadTreeNode node)
    {
        string number = string.Empty;
        Telerik.WinControls.UI.RadTreeNode current = node;
        while (current.Parent != null)
        {
            int position = current.Index + 1;
            number = position.ToString().PadLeft(3, '0') + number;
            current = current.Parent;
        }
        number = (current.Index + 1) + StringTable.Get(2103596035) + number;
        return ValueConverter.ToDecimal(number);
    }

    /// <summary>
    /// Expands every ancestor, selects the node and scrolls it into view, and a null node is
    /// ignored.
    /// </summary>
    public void RevealNode(Telerik.WinControls.UI.RadTreeNode node)
    {
        if ((node == null))
        {
            return;
        }
        Telerik.WinControls.UI.RadTreeNode parent = node;
        while (parent.Parent != null)
        {
            parent = parent.Parent;
            parent.Expand();
        }
        // Re-selecting a node that is already selected does not change the tree's selection, so
        // the matching grid row is selected directly. If that throws, the grid is reloaded and the
        // selection tried once more, and a second failure propagates.
        if ((this.treeView.SelectedNode == node))
        {
            try
            {
                this.SelectGridRowForNode();
            }
            catch (System.Exception)
            {
                this.ReloadGrid();
                this.SelectGridRowForNode();
            }
        }
        else
        {
            node.Selected = true;
        }
        node.EnsureVisible();
    }

    /// <summary>
    /// Enter runs RunSearch with the same mode rule, so it browses after a search and searches
    /// again after an edit.
    /// </summary>
    private void HandleSearchKeyDown(object sender, System.Windows.Forms.KeyEventArgs args)
    {
        if ((args.KeyCode == System.Windows.Forms.Keys.Return))
        {
            this.RunSearch(null, null);
        }
    }

    /// <summary>
    /// Any edit to the search text returns the button to its search label and re-enables the filter
    /// panel and button, so the next run starts a new search.
    /// </summary>
    private void HandleSearchTextChanging(object sender, Telerik.WinControls.TextChangingEventArgs args)
    {
        this.browseButton.Text = StringTable.Get(2103624628);
        this.filterPanel.Enabled = true;
        this.browseButton.Enabled = true;
    }

    /// <summary>
    /// A change to a search option resets the button the same way as an edit to the search text.
    /// </summary>
    private void HandleSearchStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args)
    {
        this.browseButton.Text = StringTable.Get(2103624628);
        this.filterPanel.Enabled = true;
        this.browseButton.Enabled = true;
    }

    /// <summary>
    /// Builds a numbered table of item keys whose numeric column values differ between adjacent
    /// rows sharing that key. The source is a copy of ItemTable's current view, filtered and sorted
    /// with fixed expressions, so equal keys become neighbours. Each key is reported at most once,
    /// and only some of the 14 columns are filled.
    /// </summary>
    public System.Data.DataTable BuildAuditTable(ReportFactory.ReportType reportType)
    {
        System.Data.DataTable result = new System.Data.DataTable();
        result.Columns.Add(StringTable.Get(2103594645), typeof(int));
        result.Columns.Add(StringTable.Get(2103594730));
        result.Columns.Add(StringTable.Get(2103593328));
        result.Columns.Add(StringTable.Get(2103594751));
        result.Columns.Add(StringTable.Get(2103594711));
        result.Columns.Add(StringTable.Get(2103593253), typeof(int));
        result.Columns.Add(StringTable.Get(2103593268));
        result.Columns.Add(StringTable.Get(2103599849));
        result.Columns.Add(StringTable.Get(2103602831));
        result.Columns.Add(StringTable.Get(2103593230));
        result.Columns.Add(StringTable.Get(2103593240));
        result.Columns.Add(StringTable.Get(2103593317));
        result.Columns.Add(StringTable.Get(2103593285));
        result.Columns.Add(new DataColumn(StringTable.Get(2103593302)));
        System.Data.DataTable source = this.ItemTable.DefaultView.ToTable();
        source.DefaultView.RowFilter = StringTable.Get(2103621935);
        source.DefaultView.Sort = StringTable.Get(2103622079);
        System.Data.DataView view = source.DefaultView;
        System.Collections.Generic.Dictionary<string, string> seen = new System.Collections.Generic.Dictionary<string, string>();
        int number = 1;
        // With fewer than two rows there are no pairs, and the table comes back empty.
        if (view.Count > 1)
        {
            for (int i = 1; i < view.Count; i++)
            {
                System.Data.DataRowView current = view[i];
                System.Data.DataRowView previous = view[i - 1];
                // A pair qualifies when the current row has a numeric type name, both rows share
                // the key and both have a blank value in another column. The key must also not
                // have been reported yet.
                if (ReportBuilder.IsNumericTypeName(ValueConverter.ToText(current[StringTable.Get(2103592428)])) == true &&
                    ValueConverter.ToText(current[StringTable.Get(2103601203)]) == ValueConverter.ToText(previous[StringTable.Get(2103601203)]) &&
                    ValueConverter.IsBlank(current[StringTable.Get(2103622035)]) == true &&
                    ValueConverter.IsBlank(previous[StringTable.Get(2103622035)]) == true &&
                    seen.ContainsKey(ValueConverter.ToText(current[StringTable.Get(2103601203)])) == false
                    )
                {
                    // One key value is skipped when the first OptionsTable row holds a given
                    // setting, compared without case. That row must exist whenever this check is
                    // reached.
                    if (!(ValueConverter.ToText(this.OptionsTable.Rows[0][StringTable.Get(2103619157)]).ToLower() == StringTable.Get(2103619238).ToLower() && ValueConverter.ToText(current[StringTable.Get(2103601203)]) == StringTable.Get(2103622045)))
                    {
                        // For cost audit and cost compliance reports, the two rows must also agree
                        // on both CostRules tests. Other report types skip this check.
                        if (!(reportType == ReportFactory.ReportType.CostAudit || reportType == ReportFactory.ReportType.CostCompliance) || (CostRules.AppliesToCompliance(ValueConverter.ToText(current[StringTable.Get(2103631499)])) == CostRules.AppliesToCompliance(ValueConverter.ToText(previous[StringTable.Get(2103631499)])) && CostRules.AppliesToAudit(ValueConverter.ToText(current[StringTable.Get(2103631499)])) == CostRules.AppliesToAudit(ValueConverter.ToText(previous[StringTable.Get(2103631499)]))))
                        {
                            // The column definitions are compared in order. The first prefixed
                            // column whose numeric values differ adds one row and ends the scan,
                            // unless one listed combination of values with an empty cell applies.
                            for (int c = 0; c < ColumnDefinitions.Rows.Count; c++)
                            {
                                string columnKey = ValueConverter.ToText(ColumnDefinitions.Rows[c][StringTable.Get(2103601589)]);
                                if (ValueConverter.ToNumber(current[StringTable.Get(2103599756) + columnKey]) != ValueConverter.ToNumber(previous[StringTable.Get(2103599756) + columnKey]))
                                {
                                    if (!(ValueConverter.ToText(current[StringTable.Get(2103602752)]) == StringTable.Get(2103622080) && ValueConverter.ToText(current[StringTable.Get(2103601203)]) == StringTable.Get(2103622045) && ValueConverter.ToText(current[StringTable.Get(2103599756) + columnKey]) == string.Empty))
                                    {
                                        System.Data.DataRow newRow = result.NewRow();
                                        newRow[StringTable.Get(2103594645)] = number;
                                        newRow[StringTable.Get(2103594730)] = ValueConverter.ToText(current[StringTable.Get(2103601203)]);
                                        // The display column is the key with four substrings
                                        // removed.
                                        newRow[StringTable.Get(2103593328)] = ValueConverter.ToText(current[StringTable.Get(2103601203)]).Replace(StringTable.Get(2103598627), string.Empty).Replace(StringTable.Get(2103598636), string.Empty).Replace(StringTable.Get(2103596990), string.Empty).Replace(StringTable.Get(2103596943), string.Empty);
                                        newRow[StringTable.Get(2103594711)] = StringTable.Get(2103621651);
                                        newRow[StringTable.Get(2103599849)] = ValueConverter.ToText(current[StringTable.Get(2103599849)]);
                                        newRow[StringTable.Get(2103602831)] = ValueConverter.ToText(current[StringTable.Get(2103602831)]);
                                        result.Rows.Add(newRow);
                                        // The key is marked as seen so later rows with the same
                                        // key add nothing. number goes up by 1 for each row added,
                                        // starting at 1.
                                        seen[ValueConverter.ToText(current[StringTable.Get(2103601203)])] = string.Empty;
                                        number = number + 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Embeds a form in the dock panel. TopLevel must be false before the form is added to a
    /// control collection, because WinForms refuses to add a top-level control. The dock is shown
    /// at a height of 180.
    /// </summary>
    public void HostFormInDock(Telerik.WinControls.UI.RadForm form)
    {
        form.TopLevel = false;
        form.ShowInTaskbar = false;
        form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        checkFlowPanel.Controls.Add(form);
        dockWindow.Height = 180;
        dockWindow.Show();
    }

    /// <summary>
    /// Finds item rows by escaped name, and by context when one is given, then reveals the chosen
    /// row's node and brings this form forward. The first row's path is the default.
    /// </summary>
    public void FocusNodeForItem(ReportFactory.ReportType reportType, string itemName, string context)
    {
        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        System.Data.DataRow[] rows = this.ItemTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(itemName) + StringTable.Get(2103599985) + (ValueConverter.IsNullOrEmpty(context) == true ? string.Empty : StringTable.Get(2103621874) + SqlEscaper.Escape(context) + StringTable.Get(2103599985)));
        if (rows.Length > 0)
        {
            string path = ValueConverter.ToText(rows[0][StringTable.Get(2103599849)]);
            // With several matches, the first row that applies to the report type and whose status
            // column differs from one value replaces the default. If none qualifies, the first row
            // stays.
            if (rows.Length > 1)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    if (reportType != ReportFactory.ReportType.CostCompliance || CostRules.AppliesToCompliance(ValueConverter.ToText(rows[i][StringTable.Get(2103621839)])))
                    {
                        if (reportType != ReportFactory.ReportType.CostAudit || CostRules.AppliesToAudit(ValueConverter.ToText(rows[i][StringTable.Get(2103621839)])))
                        {
                            if (ValueConverter.ToText(rows[i][StringTable.Get(2103627304)]) != StringTable.Get(2103621855))
                            {
                                path = ValueConverter.ToText(rows[i][StringTable.Get(2103599849)]);
                                break;
                            }
                        }
                    }
                }
            }
            Telerik.WinControls.UI.RadTreeNode node = this.FindNodeByPath(path);
            // The wait cursor is restored on both exits, and a path that no longer resolves ends
            // the call quietly.
            if (node == null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
            this.RevealNode(node);
            this.Activate();
            this.BringToFront();
        }
        this.Cursor = System.Windows.Forms.Cursors.Default;
    }

    /// <summary>
    /// Like FocusNodeForItem, but finds items by key when one is given, and it does not change the
    /// cursor. An empty key falls back to the name and context lookup.
    /// </summary>
    public void FocusNodeByKey(ReportFactory.ReportType reportType, string key, string itemName, string context)
    {
        System.Data.DataRow[] rows = new System.Data.DataRow[0];
        if ((key == string.Empty))
        {
            rows = this.ItemTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(itemName) + StringTable.Get(2103599985) + (ValueConverter.IsNullOrEmpty(context) == true ? string.Empty : StringTable.Get(2103621874) + SqlEscaper.Escape(context) + StringTable.Get(2103599985)));
        }
        else
        {
            // A key with the prefix is looked up through ItemTable's primary key without the
            // prefix. When found, the key becomes that row's integer column value.
            if (key.StartsWith(StringTable.Get(2103622418)))
            {
                System.Data.DataRow keyRow = this.ItemTable.Rows.Find(key.Replace(StringTable.Get(2103622418), string.Empty));
                if (keyRow != null)
                {
                    key = ValueConverter.ToInt(keyRow[StringTable.Get(2103602768)]).ToString();
                }
            }
            // The prefix is stripped again for keys that were not found. The key then goes into
            // the filter expression as it is.
            key = key.Replace(StringTable.Get(2103622418), string.Empty);
            rows = this.ItemTable.Select(StringTable.Get(2103622425) + key);
        }
        if (rows.Length > 0)
        {
            string path = ValueConverter.ToText(rows[0][StringTable.Get(2103599849)]);
            // The same report-type and status rules as in FocusNodeForItem choose among several
            // matching rows.
            if (rows.Length > 1)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    if (reportType != ReportFactory.ReportType.CostCompliance || CostRules.AppliesToCompliance(ValueConverter.ToText(rows[i][StringTable.Get(2103621839)])))
                    {
                        if (reportType != ReportFactory.ReportType.CostAudit || CostRules.AppliesToAudit(ValueConverter.ToText(rows[i][StringTable.Get(2103621839)])))
                        {
                            if (ValueConverter.ToText(rows[i][StringTable.Get(2103627304)]) != StringTable.Get(2103621855))
                            {
                                path = ValueConverter.ToText(rows[i][StringTable.Get(2103599849)]);
                                break;
                            }
                        }
                    }
                }
            }
            Telerik.WinControls.UI.RadTreeNode node = this.FindNodeByPath(path);
            if ((node == null))
            {
                return;
            }
            this.RevealNode(node);
            this.Activate();
            this.BringToFront();
        }
    }
    #endregion
}

#endregion
