/*
 * Handles cell-level editing in a hierarchical grid: finding and revealing rows, wiring
 * context-menu and combo handlers, and writing edited values into value records in the data
 * store's hierarchy table. Edits go through GetOrCreateRecord, which finds or appends a record
 * keyed by group, item code, note, context code and column. RecalculateTotals then climbs the
 * structure table one level per call, summing weighted child values into each parent record and
 * mirroring the sum into the grid. A column picker panel lets the user choose level nodes;
 * SaveSelection turns them into grid columns, stores the column list in a layout record and
 * refreshes cell values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;

public sealed partial class ColumnEditorForm : RadForm
{
    /// <summary>
    /// Reveals the row whose id matches rowId by expanding its ancestors, scrolling to it and
    /// selecting it. The search starts at DataGrid.Rows[0] and descends only through that row's
    /// children. A non-empty columnName also scrolls horizontally and records the target cell in
    /// selectedCell.
    /// </summary>
    public void NavigateToRow(string rowId, string columnName)
    {
        GridViewRowInfo row = FindRowById(ValueConverter.bpc(rowId), DataGrid.Rows[0]);
        Telerik.WinControls.UI.IHierarchicalRow current = row;
        if (row == null) return;
        // Walks up the Parent chain, expanding the row itself and every ancestor that is a
        // GridViewRowInfo, and stops at the first parent of another type.
        while (current is GridViewRowInfo) { ((GridViewRowInfo)current).IsExpanded = true; current = current.Parent; }
        DataGrid.TableElement.ScrollToRow(row);
        DataGrid.GridNavigator.SelectRow(row);
        // An empty columnName skips all column handling. A name that is not a grid column falls
        // back to a fixed column taken from the string table.
        if (columnName != string.Empty && DataGrid.Columns.Contains(columnName)) { DataGrid.TableElement.ScrollToColumn(DataGrid.Columns[columnName].Index); selectedCell = row.Cells[columnName]; }
        else if (columnName != string.Empty) { DataGrid.TableElement.ScrollToColumn(DataGrid.Columns[StringTable.ku(2103635288)].Index); selectedCell = row.Cells[StringTable.ku(2103635288)]; }
        // Sends a StateChanged notification with an empty row array so the table element updates
        // its state.
        DataGrid.TableElement.Update(GridUINotifyAction.StateChanged, new GridViewRowInfo[] { });
    }

    /// <summary>
    /// Does the same reveal-and-select steps as NavigateToRow but leaves columns and selectedCell
    /// untouched.
    /// </summary>
    public void ExpandToRow(string rowId)
    {
        GridViewRowInfo row = FindRowById(ValueConverter.bpc(rowId), DataGrid.Rows[0]);
        Telerik.WinControls.UI.IHierarchicalRow current = row;
        if (row == null) return;
        while (current is GridViewRowInfo) { ((GridViewRowInfo)current).IsExpanded = true; current = current.Parent; }
        DataGrid.TableElement.ScrollToRow(row);
        DataGrid.GridNavigator.SelectRow(row);
    }

    private void InitializeMenus() {
        // Removing the OpenReportForm handlers before adding them keeps a single subscription on
        // these two items if this method runs again.
        editRecordItem.Click -= new EventHandler(OpenReportForm); headerItem.Click -= new EventHandler(OpenReportForm);
        editRecordItem.Click += new EventHandler(OpenReportForm); headerItem.Click += new EventHandler(OpenReportForm);
        // ToTable copies the default view into a new table, so the combo lists a snapshot of
        // elementTable taken at this point.
        formatItem.ComboBoxElement.DataSource = dataStore.elementTable.DefaultView.ToTable();
        formatItem.ComboBoxElement.DisplayMember = StringTable.ku(2103621540); formatItem.ComboBoxElement.ValueMember = StringTable.ku(2103631855);
        formatItem.ComboBoxElement.DropDownStyle = RadDropDownStyle.DropDownList;
        // Both combos share OnComboValueChanged, which tells them apart by their ValueMember.
        formatItem.ComboBoxElement.SelectedIndexChanged += new EventHandler(OnComboValueChanged);
        formatItem.BindingContext = this.BindingContext;
        precisionItem.ComboBoxElement.DataSource = dataStore.unitTable.DefaultView.ToTable();
        precisionItem.ComboBoxElement.DisplayMember = StringTable.ku(2103603581); precisionItem.ComboBoxElement.ValueMember = StringTable.ku(2103603537);
        precisionItem.BindingContext = this.BindingContext;
        precisionItem.ComboBoxElement.DropDownStyle = RadDropDownStyle.DropDownList;
        precisionItem.ComboBoxElement.SelectedIndexChanged += new EventHandler(OnComboValueChanged);
        // These four items share HandleCellMenuAction, which dispatches on each item's Tag.
        editItem.Click += new EventHandler(HandleCellMenuAction); showItem.Click += new EventHandler(HandleCellMenuAction); hideItem.Click += new EventHandler(HandleCellMenuAction); pasteRowItem.Click += new EventHandler(HandleCellMenuAction);
        // All five items share ApplyFactorToCell, which always multiplies the cell by the item's
        // Tag. Each item's effect therefore comes entirely from its Tag value.
        multiplyItem.Click += new EventHandler(ApplyFactorToCell); divideItem.Click += new EventHandler(ApplyFactorToCell); addItem.Click += new EventHandler(ApplyFactorToCell); subtractItem.Click += new EventHandler(ApplyFactorToCell); resetItem.Click += new EventHandler(ApplyFactorToCell);
        for (int i = 0; i < cellContextMenu.Items.Count; i++)
        {
            // Items with zero or one child element get no styling.
            if (cellContextMenu.Items[i].Children.Count <= 1) continue;
            // With more than three child elements, the size and padding go on child 2 and the
            // margin on child 3. With two or three, the same styles go on elements nested inside
            // child 2 at fixed index paths.
            if (cellContextMenu.Items[i].Children.Count > 3)
            {
                cellContextMenu.Items[i].Children[2].MinSize = new System.Drawing.Size(20, 20);
                cellContextMenu.Items[i].Children[2].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                cellContextMenu.Items[i].Children[3].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
            }
            else
            {
                cellContextMenu.Items[i].Children[2].Children[0].Children[0].Children[3].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                cellContextMenu.Items[i].Children[2].Children[0].Children[0].Children[3].MinSize = new System.Drawing.Size(20, 20);
                cellContextMenu.Items[i].Children[2].Children[0].Children[1].Children[0].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
            }
        }
    }

    /// <summary>
    /// Runs only while clearItem is visible and enabled. The context cell is multiplied by the
    /// item's Tag, the result is stored through GetOrCreateRecord, and totals are recomputed up the
    /// hierarchy. Example: a value of 12.5 with Tag 2 becomes 25 in both the cell and the record.
    /// </summary>
    private void ApplyFactorToCell(object sender, EventArgs e)
    {
        if (clearItem.Visibility != ElementVisibility.Visible || clearItem.Enabled == false) return;
        RadMenuItem item = sender as RadMenuItem;
        if (item != null && contextCell != null)
        {
            // The cell changes before the DataRowView check, so an unbound row shows the new value
            // but no record is written.
            contextCell.Value = ValueConverter.bpa(contextCell.Value) * ValueConverter.bpa(item.Tag);
            DataRowView rowView = contextCell.RowInfo.DataBoundItem as DataRowView;
            if (rowView == null) return;
            dataStore.IsEditing = true;
            // The value is read back from the row's cell, not from the product above. Format and
            // precision are passed as null.
            GetOrCreateRecord(ValueConverter.bpc(rowView[StringTable.ku(2103602831)]), dataStore.HierarchyTable, ValueConverter.bpf(rowView[StringTable.ku(2103601203)]), ValueConverter.bpf(rowView[StringTable.ku(2103601172)]), contextCell.ColumnInfo.Name, ValueConverter.bpa(contextCell.RowInfo.Cells[contextCell.ColumnIndex].Value), null, null);
            RecalculateTotals(ValueConverter.bpc(rowView[StringTable.ku(2103602831)]), ledgerTable, dataStore.HierarchyTable, GroupName, contextCell.ColumnInfo.Name);
        }
    }

    /// <summary>
    /// Looks up the existing value record for the context cell and returns if there is none;
    /// nothing is created here. One tag opens a dialog listing that record's main-table rows. The
    /// other tags set a flag column and/or clear the value, then recompute totals.
    /// </summary>
    private void HandleCellMenuAction(object sender, EventArgs e)
    {
        RadMenuItem item = sender as RadMenuItem;
        if (item != null && contextCell != null)
        {
            DataRowView rowView = contextCell.RowInfo.DataBoundItem as DataRowView; if (rowView == null) return;
            dataStore.IsEditing = true;
            string keyColumn = GroupName; ReportBuilder builder = rowLocator; System.Data.DataTable valueTable = dataStore.HierarchyTable;
            DataRow record = builder.FindFirstRow(valueTable, StringTable.ku(2103701621) + GroupName + StringTable.ku(2103701588) + ValueConverter.bpf(rowView[StringTable.ku(2103601203)]) + StringTable.ku(2103601155) + ItemNote + StringTable.ku(2103599646) + ValueConverter.bpf(rowView[StringTable.ku(2103635554)]) + StringTable.ku(2103601276) + contextCell.ColumnInfo.Name + StringTable.ku(2103599985));
            if (record == null) return;
            string recordId = ValueConverter.bpf(record[StringTable.ku(2103703302)]); string action = ValueConverter.bpf(item.Tag);
            if (action == StringTable.ku(2103629596))
            {
                // The RowFilter is set on the shared MainTable view and is not reset after the
                // dialog closes.
                dataStore.MainTable.DefaultView.RowFilter = StringTable.ku(2103635390) + recordId + StringTable.ku(2103599985);
                DataGridForm gridForm = new DataGridForm(); gridForm.SetTitle(dataStore.DefaultOwner); gridForm.SetOwnerName(recordId);
                gridForm.SetKeyColumn(keyColumn); gridForm.SetSourceTable(dataStore.ResultTable); gridForm.SetDataView(dataStore.MainTable.DefaultView);
                gridForm.ShowDialog(); return;
            }
            // BeginEdit and EndEdit bracket the grid's bound row, while the field changes go to
            // the separate hierarchy record.
            rowView.Row.BeginEdit();
            if (action == StringTable.ku(2103629760)) record[StringTable.ku(2103704926)] = false;
            if (action == StringTable.ku(2103629323)) record[StringTable.ku(2103704926)] = true;
            // Both flag actions also clear the value, as does the third tag on its own. In all
            // three cases the cell ends up empty and its parents' totals are recomputed.
            if (action == StringTable.ku(2103602570) || action == StringTable.ku(2103629760) || action == StringTable.ku(2103629323))
            {
                record[StringTable.ku(2103601313)] = DBNull.Value; contextCell.Value = DBNull.Value;
                RecalculateTotals(ValueConverter.bpc(rowView[StringTable.ku(2103602831)]), ledgerTable, dataStore.HierarchyTable, GroupName, contextCell.ColumnInfo.Name);
            }
            rowView.Row.EndEdit();
        }
    }

    /// <summary>
    /// Writes the combo's selected value into the context cell's existing record and returns while
    /// no context cell is set. The target column is chosen by the lower-cased ValueMember. A
    /// missing record means nothing is written.
    /// </summary>
    private void OnComboValueChanged(object sender, EventArgs e)
    {
        RadComboBoxElement comboBox = sender as RadComboBoxElement;
        if (comboBox != null && contextCell != null)
        {
            if (contextCell.RowInfo == null) return;
            DataRowView rowView = contextCell.RowInfo.DataBoundItem as DataRowView; if (rowView == null) return;
            dataStore.IsEditing = true;
            DataRow record = rowLocator.FindFirstRow(dataStore.HierarchyTable, StringTable.ku(2103701621) + GroupName + StringTable.ku(2103701588) + ValueConverter.bpf(rowView[StringTable.ku(2103601203)]) + StringTable.ku(2103601155) + ItemNote + StringTable.ku(2103705001) + ValueConverter.bpf(rowView[StringTable.ku(2103635554)]) + StringTable.ku(2103601276) + contextCell.ColumnInfo.Name + StringTable.ku(2103599985));
            if (record != null)
            {
                if (comboBox.ValueMember.ToLower() == StringTable.ku(2103631855)) record[StringTable.ku(2103637477)] = comboBox.SelectedValue;
                else if (comboBox.ValueMember.ToLower() == StringTable.ku(2103628574)) record[StringTable.ku(2103635461)] = comboBox.SelectedValue;
            }
        }
    }

    /// <summary>
    /// Opens a RecordTreeForm built from contextRow's fields and the menu item's Tag, then sets
    /// parentView so the new form can call back into this one. The form is shown modelessly with
    /// dataStore as owner, and the wait cursor covers construction and Show.
    /// </summary>
    private void OpenReportForm(object sender, EventArgs e)
    {
        RadMenuItem item = sender as RadMenuItem;
        if (item != null && contextRow != null)
        {
            string reportTag = ValueConverter.bpf(item.Tag); DataRow row = contextRow;
            Cursor = Cursors.WaitCursor;
            RecordTreeForm treeForm = new RecordTreeForm(dataStore, ValueConverter.bpf(row[StringTable.ku(2103601203)]), reportTag, dataStore.ItemTable, dataStore.ColumnDefinitions, ValueConverter.bpc(row[StringTable.ku(2103602831)]), ValueConverter.bpc(row[StringTable.ku(2103601290)]), ValueConverter.bpc(row[StringTable.ku(2103601302)]));
            treeForm.parentView = this;
            treeForm.Show(dataStore);
            Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Same as GetOrCreateRecordWithFlag with flag set to false.
    /// </summary>
    public DataRow GetOrCreateRecord(int id, DataTable table, string itemCode, string contextCode, string columnName, object value, object format, object precision)
    { return GetOrCreateRecordWithFlag(id, table, itemCode, contextCode, columnName, value, format, precision, false); }

    /// <summary>
    /// Finds the record matching group, item code, note, context code and column. For one specific
    /// group name an existing record is returned without any field writes. Otherwise a missing
    /// record is appended with a new GUID id and identity fields. Found and new records alike then
    /// get the value, a boolean column set to true and another column set to 0.
    /// </summary>
    public DataRow GetOrCreateRecordWithFlag(int id, DataTable table, string itemCode, string contextCode, string columnName, object value, object format, object precision, bool flag)
    {
        ReportBuilder builder = rowLocator; DataTable searchTable = table;
        DataRow record = builder.FindFirstRow(searchTable, StringTable.ku(2103701621) + GroupName + StringTable.ku(2103701588) + itemCode + StringTable.ku(2103601155) + ItemNote + StringTable.ku(2103705001) + contextCode + StringTable.ku(2103601276) + columnName + StringTable.ku(2103599985));
        if (GroupName.ToLower() == StringTable.ku(2103704960) && record != null) return record;
        if (record == null)
        {
            // The row is added to the table before its fields are filled, so it is already in
            // table.Rows while each field is set.
            record = table.NewRow(); table.Rows.Add(record);
            record[StringTable.ku(2103602831)] = id; record[StringTable.ku(2103703318)] = dataStore.DefaultOwner;
            record[StringTable.ku(2103601203)] = itemCode; record[StringTable.ku(2103601172)] = contextCode; record[StringTable.ku(2103637490)] = columnName;
            record[StringTable.ku(2103593302)] = GroupName; record[StringTable.ku(2103703302)] = Guid.NewGuid().ToString();
            record[StringTable.ku(2103637233)] = ItemName; record[StringTable.ku(2103637185)] = ItemNote;
            // Precision and format are copied only onto new records, and only when
            // ValueConverter.box returns false for them.
            if (ValueConverter.box(precision) == false) record[StringTable.ku(2103635461)] = precision;
            if (ValueConverter.box(format) == false) record[StringTable.ku(2103637477)] = format;
        }
        record[StringTable.ku(2103601313)] = value; record[StringTable.ku(2103704926)] = true; record[StringTable.ku(2103637797)] = 0; return record;
    }

    /// <summary>
    /// Recomputes the parents of node id for one column, then recurses on each parent so the change
    /// propagates upward. Each child value times its weight column is rounded to 2 places and
    /// summed. Example: values 10 and 3.333 with weights 1 and 3 give 10.00 + 10.00 = 20.00.
    /// </summary>
    public void RecalculateTotals(int id, DataTable structureTable, DataTable valueTable, string groupName, string columnName)
    {
        // Rows.Find relies on a primary key on structureTable. An unknown id returns at once,
        // which also ends the recursion.
        DataRow node = structureTable.Rows.Find(id); if (node == null) return;
        string parentKey = ValueConverter.bpf(node[StringTable.ku(2103631611)]);
        // totals and counted live for this call only, but they carry over between all parents
        // handled in the loop below.
        System.Collections.Generic.Dictionary<string, double> totals = new System.Collections.Generic.Dictionary<string, double>();
        System.Collections.Generic.Dictionary<string, bool> counted = new System.Collections.Generic.Dictionary<string, bool>();
        totals[StringTable.ku(2103601313)] = 0d; string valueColumn = StringTable.ku(2103601313);
        System.Data.DataRow[] children = new System.Data.DataRow[] { };
        // Siblings sharing the node's parent key are gathered only when that key is non-blank and
        // differs from a fixed string. Otherwise children stays empty and no parent value is
        // rewritten.
        if (parentKey.Trim() != string.Empty && parentKey.Trim() != StringTable.ku(2103587081)) children = structureTable.Select(StringTable.ku(2103602703) + SqlEscaper.Escape(parentKey) + StringTable.ku(2103599985));
        System.Data.DataRow[] parents = structureTable.Select(StringTable.ku(2103704978) + SqlEscaper.Escape(parentKey) + StringTable.ku(2103599985));
        // Nodes whose code column matches a fixed string first have their row recalculated by the
        // data store.
        if (ValueConverter.bpf(node[StringTable.ku(2103602800)]).ToLower() == StringTable.ku(2103704988)) dataStore.RecalculateRow(id, dataStore.ItemTable, groupName);
        for (int i = 0; i < parents.Length; i++)
        {
            DataRow parent = parents[i];
            DataRow parentRecord = rowLocator.FindFirstRow(valueTable, StringTable.ku(2103701621) + GroupName + StringTable.ku(2103701588) + ValueConverter.bpf(parent[StringTable.ku(2103601203)]) + StringTable.ku(2103702737) + ItemNote + StringTable.ku(2103599646) + ValueConverter.bpf(parent[StringTable.ku(2103635554)]) + StringTable.ku(2103705029) + columnName + StringTable.ku(2103599985));
            // A missing parent record is created with a null value and the parent's format and
            // precision.
            if (parentRecord == null) parentRecord = GetOrCreateRecord(ValueConverter.bpc(parent[StringTable.ku(2103602831)]), valueTable, ValueConverter.bpf(parent[StringTable.ku(2103601203)]), ValueConverter.bpf(parent[StringTable.ku(2103601172)]), columnName, DBNull.Value, parent[StringTable.ku(2103637477)], parent[StringTable.ku(2103635461)]);
            if (parent != null && children.Length > 0)
            {
                parentRecord.BeginEdit();
                valueColumn = StringTable.ku(2103601313); bool hasValue = false;
                for (int j = 0; j < children.Length; j++)
                {
                    DataRow childRecord = rowLocator.FindFirstRow(valueTable, StringTable.ku(2103701621) + GroupName + StringTable.ku(2103705052) + ValueConverter.bpf(children[j][StringTable.ku(2103601203)]) + StringTable.ku(2103702737) + ItemNote + StringTable.ku(2103599646) + ValueConverter.bpf(children[j][StringTable.ku(2103635554)]) + StringTable.ku(2103705029) + columnName + StringTable.ku(2103599985));
                    // counted is keyed by each child's code column, so two children with the same
                    // code contribute only once.
                    if (childRecord != null && !counted.ContainsKey(ValueConverter.bpf(children[j][StringTable.ku(2103602800)])))
                    {
                        counted.Add(ValueConverter.bpf(children[j][StringTable.ku(2103602800)]), true);
                        // A child whose value is empty by box still adds its converted value to
                        // the sum but does not set hasValue.
                        if (!ValueConverter.box(childRecord[StringTable.ku(2103601313)])) hasValue = true;
                        totals[valueColumn] = totals[valueColumn] + Math.Round(ValueConverter.bpa(childRecord[StringTable.ku(2103601313)]) * ValueConverter.bpa(children[j][StringTable.ku(2103578152)]), 2, MidpointRounding.AwayFromZero);
                    }
                }
                // When no counted child had a value, the parent gets DBNull rather than 0, so an
                // empty subtree shows blank.
                if (hasValue) parentRecord[valueColumn] = Math.Round(totals[valueColumn], 2, MidpointRounding.AwayFromZero);
                else parentRecord[valueColumn] = DBNull.Value;
                // When skipGridSync is set, only the records are updated; otherwise the parent's
                // grid cell is found by id and overwritten.
                if (skipGridSync == false)
                { GridViewRowInfo gridRow = FindRowById(ValueConverter.bpc(parent[StringTable.ku(2103602831)]), DataGrid.Rows[0]); if (gridRow != null && gridRow.Cells[columnName] != null) gridRow.Cells[columnName].Value = parentRecord[valueColumn]; }
                parentRecord.EndEdit();
                // Moves up one level. Recursion stops when a node has no parent rows or no
                // gathered siblings.
                RecalculateTotals(ValueConverter.bpc(parent[StringTable.ku(2103602831)]), structureTable, valueTable, groupName, columnName);
            }
        }
    }

    /// <summary>
    /// Pre-order depth-first search: checks this row, then each child in turn before that child's
    /// subtree. Returns the first match, or null.
    /// </summary>
    private GridViewRowInfo FindRowById(int id, GridViewRowInfo row)
    {
        if (ValueConverter.bpc(row.Cells[StringTable.ku(2103602831)].Value) == id) return row;
        for (int i = 0; i < row.ChildRows.Count; i++)
        { if (ValueConverter.bpc(row.ChildRows[i].Cells[StringTable.ku(2103602831)].Value) == id) return row.ChildRows[i]; if (row.ChildRows[i].ChildRows.Count > 0) { GridViewRowInfo found = FindRowById(id, row.ChildRows[i]); if (found != null) return found; } }
        return null;
    }

    /// <summary>
    /// For each non-fixed column, loads the cell from its value record, marks locked cells
    /// read-only, then recurses into the child rows.
    /// </summary>
    private void RefreshCellValues(GridViewRowInfo row)
    {
        // With no dynamic columns, this returns before reaching the child rows too.
        if (fixedColumnCount >= DataGrid.ColumnCount) return;
        System.Data.DataTable valueTable = dataStore.HierarchyTable; DataRowView rowView = row.DataBoundItem as DataRowView;
        string code = ValueConverter.bpf(rowView[StringTable.ku(2103601661)]);
        for (int i = fixedColumnCount; i < DataGrid.ColumnCount; i++)
        {
            // Rows where this flag column is set keep their cell values untouched.
            if (ValueConverter.boy(rowView[StringTable.ku(2103599793)]) == false)
            {
                // A character in the column name is replaced before it goes into the filter
                // string.
                DataRow record = rowLocator.FindFirstRow(valueTable, StringTable.ku(2103601613) + ValueConverter.bpf(rowView[StringTable.ku(2103601203)]) + StringTable.ku(2103601155) + ItemNote + StringTable.ku(2103599646) + ValueConverter.bpf(rowView[StringTable.ku(2103601172)]) + StringTable.ku(2103601252) + GroupName + StringTable.ku(2103601276) + DataGrid.Columns[i].Name.Replace(StringTable.ku(2103599985), StringTable.ku(2103596806)) + StringTable.ku(2103599985));
                // The column name is split on '>' so each part can be matched against the row's
                // code.
                string columnName = DataGrid.Columns[i].Name; char[] separators = new char[] { '>' }; string[] parts = columnName.Split(separators);
                bool locked = rowLocator.MatchesAnyPattern(parts, code);
                if (locked == false) locked = rowLocator.IsExcludedCode(GroupName, ItemName, ValueConverter.bpf(rowView[StringTable.ku(2103602800)]), isAdminUser, dataStore.languageCode == GroupName);
                // Locked cells get a marker tag and become read-only, and their record's column is
                // set to 1. This loop only ever sets ReadOnly to true, never back to false.
                if (locked) { row.Cells[i].Tag = StringTable.ku(2103601236); row.Cells[i].ReadOnly = true; if (record != null) record[StringTable.ku(2103637797)] = 1; }
                // A value is shown only when the record exists, its value is non-empty by box, and
                // another flag column is not set by boy. The value is written as the string from
                // bpf.
                if (record != null && !ValueConverter.box(record[StringTable.ku(2103601313)]) && !ValueConverter.boy(record[StringTable.ku(2103601325)])) row.Cells[i].Value = ValueConverter.bpf(record[StringTable.ku(2103601313)]);
                else row.Cells[i].Value = DBNull.Value;
            }
        }
        for (int j = 0; j < row.ChildRows.Count; j++)
        { RefreshCellValues(row.ChildRows[j]); }
    }

    /// <summary>
    /// For each pending entry, the key's text before the first '@' is the node id. The value, split
    /// on a separator string, supplies the group name and column as parts 0 and 1, so each value
    /// needs at least two parts.
    /// </summary>
    private void ApplyPendingUpdates()
    {
        string[] parts; foreach (System.Collections.Generic.KeyValuePair<string, string> entry in pendingUpdates)
        {
            string value = ValueConverter.bpf(entry.Value); string[] separators = new string[] { StringTable.ku(2103701882) };
            parts = value.Split(separators, StringSplitOptions.None); string key = entry.Key; char[] keySeparators = new char[] { '@' };
            RecalculateTotals(ValueConverter.bpc(key.Split(keySeparators)[0]), ledgerTable, dataStore.HierarchyTable, parts[0], parts[1]);
        }
    }

    /// <summary>
    /// Rebuilds the choice panel from the current dynamic columns plus pending columns not yet in
    /// the grid. It then counts choices whose AccessibleDescription contains a marker; if any are
    /// found the form hides only after a Yes answer, otherwise it hides at once.
    /// </summary>
    private void RebuildColumns(object sender, EventArgs e)
    {
        choicePanel.Controls.Clear();
        addColumnButton.Items.Clear();
        for (int i = fixedColumnCount; i < DataGrid.Columns.Count; i++)
        {
            AddNodeChoices(DataGrid.Columns[i].Name, DataGrid.Columns[i].HeaderText, -1);
        }
        for (int i = 0; i < pendingColumns.Count; i++)
        {
            if (DataGrid.Columns.Contains(pendingColumns[i][0]) == false)
                AddChoiceItem(pendingColumns[i][0], pendingColumns[i][1], -1, StringTable.ku(2103702286));
        }
        int changedCount = 0;
        for (int i = 0; i < choicePanel.Controls.Count; i++)
        {
            if (choicePanel.Controls[i].AccessibleDescription.ToLower().Contains(StringTable.ku(2103704593))) changedCount += 1;
        }
        if (changedCount > 0)
        {
            if (Notifier.AskQuestion(StringTable.ku(2103704673)) == DialogResult.Yes) { this.Hide(); }
        }
        else { this.Hide(); }
    }

    /// <summary>
    /// Checks that every visible level has a selection, adds grid columns for the chosen nodes,
    /// stores the column list in a layout record, refreshes values and collapses the picker.
    /// </summary>
    private void SaveSelection(object sender, EventArgs e)
    {
        bool missingSelection = false;
        for (int i = 1; i < levelTrees.Count; i++)
        {
            if (levelDropDowns[i].Visible)
            {
                // Checkbox trees need a checked node, other trees a selected node; any visible
                // level without one blocks the save.
                if (levelTrees[i].CheckBoxes && levelTrees[i].CheckedNodes.Count <= 0) missingSelection = true;
                else if (!levelTrees[i].CheckBoxes && levelTrees[i].SelectedNodes.Count <= 0) missingSelection = true;
            }
        }
        if (missingSelection) { Notifier.ShowWarning(StringTable.ku(2103704941)); return; }
        // Uses the deepest level, searching from 6 down to 1, that has nodes and checkboxes
        // enabled.
        Telerik.WinControls.UI.CheckedTreeNodeCollection checkedNodes = null; for (int i = 6; i >= 1; i--)
        { if (levelTrees[i].Nodes.Count > 0 && levelTrees[i].CheckBoxes) { checkedNodes = levelTrees[i].CheckedNodes; break; } }
        string headerText = string.Empty;
        if (checkedNodes == null)
        { AddGridColumn(BuildColumnKey(0, out headerText), headerText); }
        else
        {
            for (int i = 0; i < checkedNodes.Count; i++)
            {
                string newColumn = BuildColumnKey(i, out headerText);
                if (newColumn != string.Empty && !DataGrid.Columns.Contains(newColumn)) AddGridColumn(newColumn, headerText);
            }
        }
        // The layout record is found by item name, group and note, and created with a new GUID if
        // missing.
        System.Data.DataRow layoutRow = rowLocator.FindFirstRow(dataStore.HierarchyTable, StringTable.ku(2103702763) + ItemName + StringTable.ku(2103664245) + GroupName + StringTable.ku(2103702737) + ItemNote + StringTable.ku(2103703337)); string columnList = string.Empty;
        if (layoutRow == null)
        {
            layoutRow = dataStore.HierarchyTable.NewRow(); dataStore.HierarchyTable.Rows.Add(layoutRow);
            layoutRow[StringTable.ku(2103703302)] = Guid.NewGuid().ToString(); layoutRow[StringTable.ku(2103601203)] = ItemName; layoutRow[StringTable.ku(2103637148)] = 1; layoutRow[StringTable.ku(2103637185)] = ItemNote;
            layoutRow[StringTable.ku(2103703318)] = dataStore.DefaultOwner; layoutRow[StringTable.ku(2103593302)] = GroupName;
        }
        for (int i = fixedColumnCount; i < DataGrid.ColumnCount; i++)
        {
            columnList = columnList + DataGrid.Columns[i].Name + StringTable.ku(2103606251);
        }
        // Trimming '|' from both ends removes a leading or trailing separator left by the joined
        // list.
        columnList = columnList.Trim(new char[] { '|' });
        layoutRow[StringTable.ku(2103601313)] = columnList;
        // DeferRefresh holds back grid refreshes until the block ends, so the recursive refresh is
        // shown in one update.
        using (DataGrid.DeferRefresh())
        { RefreshCellValues(DataGrid.Rows[0]); }
        SaveColumnLayout();
        dataStore.IsEditing = true;
        pickerPanel.Visible = false;
        applyButton.Enabled = true;
        // 32 is the collapsed grid panel height, also used by HidePanel and AnimatePanelHeight.
        gridPanel.Height = 32;
        for (int i = 1; i <= levelTrees.Count; i++)
        {
            levelTrees[i].Visible = false;
        }
    }

    /// <summary>
    /// Reopens and resets the picker panel in checkbox mode.
    /// </summary>
    private void OnCancelClick(object sender, EventArgs e)
    { ShowPanel(false); }

    /// <summary>
    /// Performs the same collapse steps as the end of SaveSelection, without saving anything.
    /// </summary>
    private void HidePanel(object sender, EventArgs e)
    {
        pickerPanel.Visible = false;
        applyButton.Enabled = true;
        gridPanel.Height = 32;
        for (int i = 1; i <= levelTrees.Count; i++)
        {
            levelTrees[i].Visible = false;
        }
    }

    private void AnimatePanelHeight(object sender, EventArgs e)
    {
        // Each tick grows the panel by 15 until it passes 32 plus the picker height, then clamps
        // to that height and stops its timer. Example: picker 160 gives a target of 192; heights
        // run 47, 62, up to 197, then clamp to 192.
        if (gridPanel.Height <= 32 + pickerPanel.Height) gridPanel.Height += 15;
        else { gridPanel.Height = 32 + pickerPanel.Height; ((System.Windows.Forms.Timer)sender).Stop(); }
    }

    /// <summary>
    /// Resets all six levels and sizes the picker to 60 plus 50 per visible level dropdown; three
    /// visible levels give 210. It then configures checkboxes on the deepest visible level and
    /// starts a 12 ms timer that animates the grid panel open.
    /// </summary>
    private void ShowPanel(bool singleSelection)
    {
        pickerPanel.Visible = true; applyButton.Enabled = false;
        pickerPanel.BringToFront();
        pickerPanel.Height = 60;
        for (int i = 1; i <= 6; i++)
        {
            levelDropDowns[i].Text = string.Empty;
            levelTrees[i].ClearSelection();
            levelTrees[i].SelectedNode = null;
            levelTrees[i].SelectedNodes.Clear();
            // Iterating from the end keeps the indices valid if unchecking a node removes it from
            // CheckedNodes.
            for (int j = levelTrees[i].CheckedNodes.Count - 1; j >= 0; j += -1) { levelTrees[i].CheckedNodes[j].CheckState = ToggleState.Off; }
            if (levelDropDowns[i].Visible) { pickerPanel.Height += 50; }
        }
        if (singleSelection)
        {
            showCheckedButton.Visible = false; showTreeButton.Visible = true; showTreeButton.Left = showCheckedButton.Left;
            for (int i = 6; i >= 1; i--)
            {
                // Only the deepest visible level's CheckBoxes setting changes; shallower levels
                // keep whatever setting they had.
                if (levelDropDowns[i].Visible) { levelTrees[i].CheckBoxes = false; break; }
            }
        }
        else
        {
            showCheckedButton.Visible = true; showTreeButton.Visible = false;
            for (int i = 6; i >= 1; i--)
            {
                if (levelDropDowns[i].Visible) { levelTrees[i].CheckBoxes = true; break; }
            }
        }
        // A new timer starts on each call and is stopped by AnimatePanelHeight once the target
        // height is reached.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 12; timer.Tick += new EventHandler(AnimatePanelHeight); timer.Start();
    }
}
