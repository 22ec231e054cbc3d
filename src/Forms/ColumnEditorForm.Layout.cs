/*
 * Drives a Telerik grid of hierarchical report rows, laid out as twelve leading columns followed
 * by value columns. ConfigureGrid builds the leading block and stores its size in
 * fixedColumnCount, which several handlers use to tell leading columns from value columns. Editing
 * runs in two steps: HandleEditorRequired picks an editor and fills editorItems from the row's
 * FORMULA kind. HandleCellEditing then either binds those items to a dropdown or cancels the
 * inline edit and opens a ChoiceDialog that writes to the row and its related rows.
 * HandleCollectionChanged stores the value-column order as a pipe-joined string, and the other
 * handlers manage cursor, colour, tooltip, expansion and scroll state.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Resources;

#endregion

public sealed partial class ColumnEditorForm : RadForm
{
    /// <summary>
    /// Shows the move cursor over value-column headers and the default cursor elsewhere. While the
    /// cursor is the resize cursor the method returns at once, so a column resize in progress keeps
    /// its cursor.
    /// </summary>
    private void UpdateResizeCursor(object sender, MouseEventArgs e)
    {
        // Mouse events from anything other than the grid itself reset the cursor.
        if (!(sender is RadGridView))
        {
            DataGrid.Cursor = Cursors.Default;
            return;
        }
        if (DataGrid.Cursor == Cursors.SizeWE)
            return;
        var elementAtPoint = DataGrid.ElementTree.GetElementAtPoint(e.Location);
        if (elementAtPoint == null)
        {
            DataGrid.Cursor = Cursors.Default;
            return;
        }
        // The hit element may be a child of the header cell, so its parent is checked as well, one
        // level up only.
        var gridHeaderCellElement = elementAtPoint as GridHeaderCellElement;
        if (gridHeaderCellElement == null && elementAtPoint.Parent != null)
            gridHeaderCellElement = elementAtPoint.Parent as GridHeaderCellElement;
        // Only headers at or past fixedColumnCount get the move cursor; the leading columns fall
        // through to the default cursor.
        if (gridHeaderCellElement != null && gridHeaderCellElement.ColumnIndex >= fixedColumnCount)
        {
            DataGrid.Cursor = Cursors.SizeAll;
            return;
        }
        DataGrid.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Refreshes rows and layout on every collection change, but writes to the hierarchy table only
    /// when the change is a Move.
    /// </summary>
    private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        DataGrid.TableElement.Update(GridUINotifyAction.RowsChanged);
        RefreshGridLayout();
        if (e.Action != NotifyCollectionChangedAction.Move)
            return;
        // Looks up the row matching the current ItemName, GroupName and ItemNote; each value
        // passes through SqlEscaper.Escape before it is placed inside the quoted filter string.
        var dataRow = rowLocator.FindFirstRow(dataStore.HierarchyTable,
            "Code='" + SqlEscaper.Escape(ItemName) + "'" +
            " and contextRef='" + SqlEscaper.Escape(GroupName) + "'" +
            " and ItemNote='" + SqlEscaper.Escape(ItemNote) + "'");
        var s = string.Empty;
        // With no matching row, a new one is added to the table first and then filled: a fresh
        // GUID as RowId, IsNew set to 1, and the default owner as ReportId.
        if (dataRow == null)
        {
            dataRow = dataStore.HierarchyTable.NewRow();
            dataStore.HierarchyTable.Rows.Add(dataRow);
            dataRow["RowId"] = Guid.NewGuid().ToString();
            dataRow["Code"] = ItemName;
            dataRow["IsNew"] = 1;
            dataRow["ItemNote"] = ItemNote;
            dataRow["ReportId"] = dataStore.DefaultOwner;
            dataRow["contextRef"] = GroupName;
        }
        int index;
        // Joins the names of the value columns in their current order. For value columns named A
        // and B this builds "A|B|", which the trim turns into "A|B"; with no value columns, Value
        // becomes an empty string.
        for (index = fixedColumnCount; index < DataGrid.ColumnCount; index++)
            s += DataGrid.Columns[index].Name + "|";
        s = s.Trim('|');
        dataRow["Value"] = s;
    }
    /// <summary>
    /// Clears templates and columns, sets grid behaviour, adds the leading columns, hides the
    /// data-only ones, then sets sorting and binds the data source.
    /// </summary>
    private void ConfigureGrid()
    {
        DataGrid.Templates.Clear();
        DataGrid.AllowColumnHeaderContextMenu = true;
        DataGrid.AllowCellContextMenu = true;
        DataGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.HeaderCells;
        DataGrid.MasterTemplate.AllowEditRow = true;
        DataGrid.MasterTemplate.EnableSorting = true;
        DataGrid.AutoGenerateColumns = false;
        DataGrid.MasterTemplate.AllowColumnResize = true;
        DataGrid.MasterTemplate.Columns.Clear();
        DataGrid.MasterTemplate.AllowDeleteRow = false;
        DataGrid.MasterTemplate.AllowCellContextMenu = true;
        DataGrid.MasterTemplate.ShowFilteringRow = false;
        DataGrid.MasterTemplate.AllowColumnReorder = false;
        // Of the twelve columns added here, LABEL is the only one left visible. The hidden ones
        // carry row data the handlers read, such as ID, FORMULA and the ISFIXED, ABSTRACT, ISTOTAL
        // and ERROR flags.
        DataGrid.MasterTemplate.Columns.Add("INSTANCE", "INSTANCE", "INSTANCE");
        DataGrid.MasterTemplate.Columns.Add("Cube", "Cube", "Cube");
        DataGrid.MasterTemplate.Columns.Add("ID", "ID", "ID");
        DataGrid.MasterTemplate.Columns.Add("FORMULA", "FORMULA", "FORMULA");
        // The column is named LABEL, which the code uses everywhere, while its header reads
        // "Concepts".
        DataGrid.MasterTemplate.Columns.Add(("LABEL"),
            ("Concepts"), ("LABEL"));
        DataGrid.MasterTemplate.Columns.Add("ROW", "ROW", "ROW");
        DataGrid.MasterTemplate.Columns.Add("COL", "COL", "COL");
        DataGrid.MasterTemplate.Columns.Add("HTML", "HTML", "HTML");
        DataGrid.MasterTemplate.Columns.Add("ISFIXED", "ISFIXED", "ISFIXED");
        DataGrid.MasterTemplate.Columns.Add("ABSTRACT", "ABSTRACT", "ABSTRACT");
        DataGrid.MasterTemplate.Columns.Add("ISTOTAL", "ISTOTAL", "ISTOTAL");
        DataGrid.MasterTemplate.Columns.Add("ERROR", "ERROR", "ERROR");
        // Taken right after the twelve adds and after Columns.Clear, so it is 12. A column added
        // above this line would move the boundary that the editing, cursor and column-order
        // handlers depend on.
        fixedColumnCount = DataGrid.Columns.Count;
        DataGrid.MasterTemplate.Columns["INSTANCE"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["Cube"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["ID"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["FORMULA"].IsVisible = false;
        // Pinned and read-only, so the label stays in view during horizontal scrolling and cannot
        // be edited; sorting and filtering are off for it.
        DataGrid.MasterTemplate.Columns["LABEL"].IsPinned = true;
        DataGrid.MasterTemplate.Columns["LABEL"].ReadOnly = true;
        DataGrid.MasterTemplate.Columns["LABEL"].Width = 350;
        DataGrid.MasterTemplate.Columns["LABEL"].AllowFiltering = false;
        DataGrid.MasterTemplate.Columns["LABEL"].AllowSort = false;
        DataGrid.MasterTemplate.Columns["ROW"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["COL"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["HTML"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["ISFIXED"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["ABSTRACT"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["ISTOTAL"].IsVisible = false;
        DataGrid.MasterTemplate.Columns["ERROR"].IsVisible = false;
        // Rows are ordered by COL and then HTML, both ascending, even though both columns are
        // hidden.
        DataGrid.MasterTemplate.SortDescriptors.Add("COL", ListSortDirection.Ascending);
        DataGrid.MasterTemplate.SortDescriptors.Add("HTML", ListSortDirection.Ascending);
        // Binds to the XBRLInstance table of dataSet. Because AutoGenerateColumns is off, table
        // fields appear only through defined columns, and AutoGenerateHierarchy lets the grid
        // build child levels from the data set.
        DataGrid.DataSource = dataSet;
        DataGrid.DataMember = "XBRLInstance";
        DataGrid.AutoGenerateHierarchy = true;
        DataGrid.TableElement.ShowSelfReferenceLines = true;
        // Reordering was disabled earlier in this method and ends up enabled here; moving a column
        // raises the Move case that HandleCollectionChanged records.
        DataGrid.MasterTemplate.AllowColumnReorder = true;
        DataGrid.AllowColumnReorder = true;
    }

    /// <summary>
    /// Cells whose row has no DataRowView behind it are ignored; otherwise the row's hidden ID,
    /// converted to an int, selects the matching node.
    /// </summary>
    private void HandleCellClick(object sender, GridViewCellEventArgs e)
    {
        var dataItem = e.Row.DataBoundItem as DataRowView;
        if (dataItem == null)
            return;
        dataStore.SelectNodeForRow(ValueConverter.ToInt(dataItem["ID"]));
    }

    /// <summary>
    /// Sets the row's expanded state and, when it has ten or fewer children, the same state on each
    /// direct child. With eleven or more children only the row itself changes, and grandchildren
    /// are never touched.
    /// </summary>
    private void SetRowExpanded(GridViewRowInfo vrow, bool setExpanded1)
    {
        vrow.IsExpanded = setExpanded1;
        if (vrow.ChildRows.Count > 0xA)
            return;
        int index = 0;
        while (index < vrow.ChildRows.Count)
        {
            vrow.ChildRows[index].IsExpanded = setExpanded1;
            ++index;
        }
    }

    /// <summary>
    /// Picks the editor for a value cell from the row's FORMULA kind and leaves editorItems set for
    /// HandleCellEditing to bind to dropdowns. Leading columns keep the grid's default editor.
    /// </summary>
    private void HandleEditorRequired(object sender, EditorRequiredEventArgs e)
    {
        if (DataGrid.CurrentColumn.Index < fixedColumnCount)
            return;
        var currentRow = (GridViewHierarchyRowInfo) DataGrid.CurrentRow;
        // editorItems is emptied before the remaining early returns, so a later dropdown does not
        // show items left over from a previous cell.
        editorItems = new string[0];
        if (currentRow == null)
            return;
        var dataBoundItem = (DataRowView) currentRow.DataBoundItem;
        // Fixed and abstract rows get no custom editor; HandleCellEditing also cancels edits on
        // these rows.
        if (dataBoundItem == null || ValueConverter.ToBool(dataBoundItem["ISFIXED"]) ||
            ValueConverter.ToBool(dataBoundItem["ABSTRACT"]))
        {
            return;
        }
        string str1 = ValueConverter.ToText(dataBoundItem["FORMULA"]);
        // Known kinds are tested in this order: numeric, fixed, option, then a check on the row
        // label, with the icon editor as the fallback.
        if (ReportBuilder.IsKnownKind(str1))
        {
            if (ReportBuilder.IsNumericTypeName(str1))
            {
                var control = new GridSpinEditor();
                // Token and marker kinds always get an unbounded minimum. Their maximum is raised
                // to decimal.MaxValue only when MaxInclusive in the first OptionsTable row is
                // true, and reading Rows[0] requires that table to hold at least one row.
                if (ReportBuilder.IsTokenKind(str1) || ReportBuilder.IsMarkerKind(str1))
                {
                    control.MinValue = decimal.MinValue;
                    if (ValueConverter.ToBool(dataStore.OptionsTable.Rows[0]["MaxInclusive"]))
                        control.MaxValue = decimal.MaxValue;
                    control.DecimalPlaces = 2;
                }
                else
                {
                    control.MaxValue = decimal.MaxValue;
                    control.MinValue = decimal.MinValue;
                    control.DecimalPlaces = 2;
                }
                e.Editor = control;
                e.EditorType = typeof (GridSpinEditor);
                return;
            }
            if (ReportBuilder.IsFixedKind(str1))
            {
                // Fixed kinds offer a two-entry list: an empty entry and "Text".
                editorItems = new string[2]
                {
                    "",
                    "Text"
                };
                e.Editor = new RadDropDownListEditor();
                e.EditorType = typeof (RadDropDownListEditor);
                return;
            }
            if (ReportBuilder.IsOptionKind(str1))
            {
                // Option kinds are edited as dates in year-month-day format.
                var control = new RadDateTimeEditor();
                control.CustomFormat = "yyyy-MM-dd";
                e.Editor = control;
                e.EditorType = typeof (RadDateTimeEditor);
                return;
            }
            // Among known kinds, only the row whose label is exactly "Entity Information
            // [Abstract]" picks from dataStore.TypesTable; any other known kind falls through to
            // the icon editor.
            if (ValueConverter.ToText(dataBoundItem["LABEL"]) == "Entity Information [Abstract]")
            {
                editorItems = dataStore.TypesTable;
                e.Editor = new RadDropDownListEditor();
                e.EditorType = typeof (RadDropDownListEditor);
                return;
            }
            var iconEditor = new IconEditor();
            iconEditor.SetImage(dataStore.IconList.Images[8]);
            e.Editor = iconEditor;
            e.EditorType = typeof (IconEditor);
            return;
        }
        // Unknown kinds are looked up by Value in the enumeration table. With no match the default
        // editor stays; with a match, a dropdown is used when the Type is a contains kind or the
        // formula is "hkex-ed:ListingDocumentRevisionDate".
        var dataRow = rowLocator.FindFirstRow(rowLocator.GetEnumerations(),
            "[Value]='" + SqlEscaper.Escape(str1) + "'");
        if (dataRow == null || !ReportBuilder.IsContainsKind(ValueConverter.ToText(dataRow["Type"])) && !(str1 == "hkex-ed:ListingDocumentRevisionDate"))
            return;
        // That one formula draws its items from dataStore.CategoriesTable. Other formulas split
        // the Document text on commas with empty entries kept, so "A,,B" gives three items with an
        // empty one in the middle.
        if (str1 == "hkex-ed:ListingDocumentRevisionDate")
            editorItems = dataStore.CategoriesTable;
        else
            editorItems = ValueConverter.ToText(dataRow["Document"]).Split(new[] {","},
                StringSplitOptions.None);
        e.Editor = new RadDropDownListEditor();
        e.EditorType = typeof (RadDropDownListEditor);
    }

    /// <summary>
    /// Runs when an edit starts. In value columns it either lets the edit go ahead and binds the
    /// dropdown, or cancels it: outright for locked rows, or in favour of a ChoiceDialog for
    /// residence, code and label kinds.
    /// </summary>
    private void HandleCellEditing(object sender, GridViewCellCancelEventArgs e)
    {
        if (e.Column.Index >= fixedColumnCount)
        {
            // Cells tagged "User Defined" are edited only through the right-click dialog, so the
            // inline edit is cancelled and a message is shown.
            if (ValueConverter.ToText(e.Row.Cells[e.ColumnIndex].Tag) == "User Defined")
            {
                Notifier.ShowMessage("Use right-click custom define dialog to edit value");
                e.Cancel = true;
            }
            else
            {
                string name = e.Column.Name;
                var dataBoundItem = (DataRowView) e.Row.DataBoundItem;
                // Because && binds tighter than ||, a total row is locked only while its ERROR
                // flag is false, so a total row in error stays editable. Fixed, abstract and
                // flag-kind rows are always locked.
                if (dataBoundItem == null || ValueConverter.ToBool(dataBoundItem["ISFIXED"]) ||
                    ValueConverter.ToBool(dataBoundItem["ABSTRACT"]) ||
                    ValueConverter.ToBool(dataBoundItem["ISTOTAL"]) && !ValueConverter.ToBool(dataBoundItem["ERROR"]) ||
                    ReportBuilder.IsFlagKind(ValueConverter.ToText(dataBoundItem["FORMULA"])))
                {
                    e.Cancel = true;
                    return;
                }
                // The inline edit is cancelled and a dialog is shown instead. Either related row
                // from GetResidenceRows may be null, and a null row passes empty text.
                if (ValueConverter.ToText(dataBoundItem["INSTANCE"]).ToString() == "habitualResidence")
                {
                    e.Cancel = true;
                    GridViewRowInfo previousRow;
                    GridViewRowInfo secondRow;
                    GetResidenceRows(e.Row, out previousRow, out secondRow);
                    string str1 = previousRow != null ? ValueConverter.ToText(previousRow.Cells[name].Value) : string.Empty;
                    string str2 = secondRow != null ? ValueConverter.ToText(secondRow.Cells[name].Value) : string.Empty;
                    // The dialog receives the current cell value, then the second row's value,
                    // then the previous row's value, in that order.
                    var edgarXbrlAddress = new ChoiceDialog(ChoiceDialog.EditDialogMode.Residence,
                        ValueConverter.ToText(e.Row.Cells[name].Value), str2, str1);
                    DialogResult dialogResult = edgarXbrlAddress.ShowDialog();
                    Dictionary<string, string> dictionary = edgarXbrlAddress.Results;
                    // Yes or OK writes DateCondColRow to the edited cell and passes it to
                    // GetOrCreateRecord with this row's ID, INSTANCE and Cube and the column name.
                    // Only OK also pushes HColRow to the previous row and WColRow to the second
                    // row; any other result changes nothing.
                    if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK)
                    {
                        e.Row.Cells[name].Value = dictionary["DateCondColRow"];
                        GetOrCreateRecord(ValueConverter.ToInt(dataBoundItem["ID"]), dataStore.HierarchyTable,
                            ValueConverter.ToText(dataBoundItem["INSTANCE"]), ValueConverter.ToText(dataBoundItem["Cube"]), name,
                            dictionary["DateCondColRow"], null, null);
                        if (dialogResult == DialogResult.OK)
                        {
                            if (previousRow != null)
                            {
                                GetOrCreateRecord(ValueConverter.ToInt(previousRow.Cells["ID"].Value), dataStore.HierarchyTable,
                                    ValueConverter.ToText(previousRow.Cells["INSTANCE"].Value),
                                    ValueConverter.ToText(previousRow.Cells["Cube"].Value), name,
                                    dictionary["HColRow"], null, null);
                                previousRow.Cells[name].Value = dictionary["HColRow"];
                            }
                            if (secondRow != null)
                            {
                                GetOrCreateRecord(ValueConverter.ToInt(secondRow.Cells["ID"].Value), dataStore.HierarchyTable,
                                    ValueConverter.ToText(secondRow.Cells["INSTANCE"].Value),
                                    ValueConverter.ToText(secondRow.Cells["Cube"].Value), name,
                                    dictionary["WColRow"], null, null);
                                secondRow.Cells[name].Value = dictionary["WColRow"];
                            }
                        }
                    }
                }
                else if (ReportBuilder.IsCodeKind(ValueConverter.ToText(dataBoundItem["FORMULA"])))
                {
                    // Code kinds follow the same pattern as residence rows, with GetCodeRows
                    // supplying the related rows.
                    e.Cancel = true;
                    GridViewRowInfo ActiveViewRow;
                    GridViewRowInfo secondRow;
                    GetCodeRows(e.Row, out ActiveViewRow, out secondRow);
                    string str1 = ActiveViewRow != null ? ValueConverter.ToText(ActiveViewRow.Cells[name].Value) : string.Empty;
                    string str2 = secondRow != null ? ValueConverter.ToText(secondRow.Cells[name].Value) : string.Empty;
                    var edgarXbrlAddress = new ChoiceDialog(ChoiceDialog.EditDialogMode.Code,
                        ValueConverter.ToText(e.Row.Cells[name].Value), str2, str1);
                    DialogResult dialogResult = edgarXbrlAddress.ShowDialog();
                    Dictionary<string, string> dictionary = edgarXbrlAddress.Results;
                    if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK)
                    {
                        e.Row.Cells[name].Value = dictionary["DateCondColRow"];
                        GetOrCreateRecord(ValueConverter.ToInt(dataBoundItem["ID"]), dataStore.HierarchyTable,
                            ValueConverter.ToText(dataBoundItem["INSTANCE"]), ValueConverter.ToText(dataBoundItem["Cube"]),
                            name,
                            dictionary["DateCondColRow"], null, null);
                        // Editing the "Instrument Type" row stores the chosen value in
                        // dataStore.Selection, which the label-kind branch below passes as its
                        // first ChoiceDialog argument.
                        if (ValueConverter.ToText(dataBoundItem["INSTANCE"]) == ("Instrument Type"))
                            dataStore.Selection = dictionary["DateCondColRow"];
                        if (dialogResult == DialogResult.OK)
                        {
                            if (ActiveViewRow != null)
                            {
                                GetOrCreateRecord(ValueConverter.ToInt(ActiveViewRow.Cells["ID"].Value),
                                    dataStore.HierarchyTable,
                                    ValueConverter.ToText(ActiveViewRow.Cells["INSTANCE"].Value),
                                    ValueConverter.ToText(ActiveViewRow.Cells["Cube"].Value), name,
                                    dictionary["HColRow"], null, null);
                                ActiveViewRow.Cells[name].Value = dictionary["HColRow"];
                            }
                            // The second related row is updated only in the Standard detail level;
                            // in other modes it keeps its old value even after OK.
                            if (secondRow != null && dataStore.DetailLevel == ReportFactory.BuildMode.Standard)
                            {
                                GetOrCreateRecord(ValueConverter.ToInt(secondRow.Cells["ID"].Value),
                                    dataStore.HierarchyTable,
                                    ValueConverter.ToText(secondRow.Cells["INSTANCE"].Value),
                                    ValueConverter.ToText(secondRow.Cells["Cube"].Value), name,
                                    dictionary["WColRow"], null, null);
                                secondRow.Cells[name].Value = dictionary["WColRow"];
                            }
                        }
                    }
                }
                else if (ReportBuilder.IsLabelKind(ValueConverter.ToText(dataBoundItem["FORMULA"])))
                {
                    // Label kinds take up to four related rows from GetLabelRows, and each null
                    // row is read as empty text.
                    e.Cancel = true;
                    GridViewRowInfo previousRow;
                    GridViewRowInfo secondRow;
                    GridViewRowInfo thirdRow;
                    GridViewRowInfo fourthRow;
                    GetLabelRows(e.Row, out previousRow, out secondRow, out thirdRow, out fourthRow);
                    string str1 = previousRow != null ? ValueConverter.ToText(previousRow.Cells[name].Value) : string.Empty;
                    string str2 = secondRow != null ? ValueConverter.ToText(secondRow.Cells[name].Value) : string.Empty;
                    string str3 = thirdRow != null ? ValueConverter.ToText(thirdRow.Cells[name].Value) : string.Empty;
                    string str4 = fourthRow != null ? ValueConverter.ToText(fourthRow.Cells[name].Value) : string.Empty;
                    // The third argument joins the first three related values with pipes. Trim
                    // removes only whitespace, so the values "A", "" and "C" give "A||C".
                    var edgarXbrlAddress = new ChoiceDialog(dataStore.Selection,
                        ValueConverter.ToText(e.Row.Cells[name].Value), str4,
                        (str1 + "|" + str2).Trim() + "|" + str3);
                    DialogResult dialogResult = edgarXbrlAddress.ShowDialog();
                    Dictionary<string, string> dictionary = edgarXbrlAddress.Results;
                    if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK)
                    {
                        e.Row.Cells[name].Value = dictionary["DateCondColRow"];
                        GetOrCreateRecord(ValueConverter.ToInt(dataBoundItem["ID"]), dataStore.HierarchyTable,
                            ValueConverter.ToText(dataBoundItem["INSTANCE"]), ValueConverter.ToText(dataBoundItem["Cube"]),
                            name,
                            dictionary["DateCondColRow"], null, null);
                        if (dialogResult == DialogResult.OK)
                        {
                            if (previousRow != null)
                            {
                                // When the previous row is the only one of the first three related
                                // rows, it receives FColRow, SColRow and ThColRow joined with
                                // pipes, the same packing used for the dialog. Otherwise each
                                // existing row gets its own part.
                                if (secondRow == null && thirdRow == null)
                                {
                                    GetOrCreateRecord(ValueConverter.ToInt(previousRow.Cells["ID"].Value), dataStore.HierarchyTable,
                                        ValueConverter.ToText(previousRow.Cells["INSTANCE"].Value),
                                        ValueConverter.ToText(previousRow.Cells["Cube"].Value), name,
                                        ((dictionary["FColRow"] + "|" + dictionary["SColRow"]).Trim() + "|" +
                                         dictionary["ThColRow"]).Trim(), null, null);
                                    previousRow.Cells[name].Value = ((dictionary["FColRow"] + "|" +
                                                                      dictionary["SColRow"]).Trim() + "|" +
                                                                     dictionary["ThColRow"]).Trim();
                                }
                                else
                                {
                                    GetOrCreateRecord(ValueConverter.ToInt(previousRow.Cells["ID"].Value), dataStore.HierarchyTable,
                                        ValueConverter.ToText(previousRow.Cells["INSTANCE"].Value),
                                        ValueConverter.ToText(previousRow.Cells["Cube"].Value), name,
                                        dictionary["FColRow"], null, null);
                                    previousRow.Cells[name].Value = dictionary["FColRow"];
                                }
                            }
                            if (secondRow != null)
                            {
                                GetOrCreateRecord(ValueConverter.ToInt(secondRow.Cells["ID"].Value), dataStore.HierarchyTable,
                                    ValueConverter.ToText(secondRow.Cells["INSTANCE"].Value),
                                    ValueConverter.ToText(secondRow.Cells["Cube"].Value), name,
                                    dictionary["SColRow"], null, null);
                                secondRow.Cells[name].Value = dictionary["SColRow"];
                            }
                            if (thirdRow != null)
                            {
                                GetOrCreateRecord(ValueConverter.ToInt(thirdRow.Cells["ID"].Value), dataStore.HierarchyTable,
                                    ValueConverter.ToText(thirdRow.Cells["INSTANCE"].Value),
                                    ValueConverter.ToText(thirdRow.Cells["Cube"].Value), name,
                                    dictionary["ThColRow"], null, null);
                                thirdRow.Cells[name].Value = dictionary["ThColRow"];
                            }
                            // The fourth row receives FoColRow; its old value was the dialog's
                            // third argument.
                            if (fourthRow != null)
                            {
                                GetOrCreateRecord(ValueConverter.ToInt(fourthRow.Cells["ID"].Value), dataStore.HierarchyTable,
                                    ValueConverter.ToText(fourthRow.Cells["INSTANCE"].Value),
                                    ValueConverter.ToText(fourthRow.Cells["Cube"].Value), name,
                                    dictionary["FoColRow"], null, null);
                                fourthRow.Cells[name].Value = dictionary["FoColRow"];
                            }
                        }
                    }
                }
                else
                {
                    // Plain cells keep the inline edit. The value before editing is saved in
                    // editValue, and a dropdown editor is bound to editorItems as last set by
                    // HandleEditorRequired.
                    editValue = e.Row.Cells[name].Value;
                    var activeEditor = DataGrid.ActiveEditor as RadDropDownListEditor;
                    if (activeEditor != null)
                    {
                        var editorElement = (RadDropDownListEditorElement) activeEditor.EditorElement;
                        editorElement.DataSource = editorItems;
                        // A DataTable source displays its first column, and a string array shows
                        // its entries as they are. DropDownList style limits input to the listed
                        // items.
                        if (editorItems is DataTable)
                            editorElement.DisplayMember = ((DataTable) editorItems).Columns[0].ColumnName;
                        editorElement.DropDownStyle = RadDropDownStyle.DropDownList;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores the saved vertical scroll value once. It does nothing unless restoreScroll is set,
    /// the saved value is above zero and the bar is not already there. The flag is cleared before
    /// assigning, so later calls do nothing until it is set again.
    /// </summary>
    private void RestoreScrollPosition(object sender, EventArgs e)
    {
        if (!restoreScroll || ((ScrollViewElement<RowsContainerElement>) DataGrid.TableElement).VScrollBar.Value == savedScrollValue ||
            savedScrollValue <= 0)
        {
            return;
        }
        restoreScroll = false;
        ((ScrollViewElement<RowsContainerElement>) DataGrid.TableElement).VScrollBar.Value = savedScrollValue;
    }

    /// <summary>
    /// Colours each row from its hidden flags. Current, selected and open rows clear local fill and
    /// colour so the theme's highlight shows. Otherwise the checks run in order: fixed or abstract
    /// gives light grey, then error gives pale pink, then total gives light cyan, so a total row in
    /// error shows pink.
    /// </summary>
    private void FormatRowColors(object sender, RowFormattingEventArgs e)
    {
        if (e.RowElement.RowVisualState == GridRowElement.RowVisualStates.Current ||
            e.RowElement.RowVisualState == GridRowElement.RowVisualStates.Selected ||
            e.RowElement.RowVisualState == GridRowElement.RowVisualStates.Open)
        {
            e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
            e.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
            e.RowElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
        }
        else if (ValueConverter.ToInt(e.RowElement.RowInfo.Cells["ISFIXED"].Value) == 1 ||
                 ValueConverter.ToInt(e.RowElement.RowInfo.Cells["ABSTRACT"].Value) == 1)
        {
            e.RowElement.DrawFill = true;
            e.RowElement.NumberOfColors = 1;
            e.RowElement.BackColor = Color.FromArgb(242, 242, 242);
        }
        else if (ValueConverter.ToInt(e.RowElement.RowInfo.Cells["ERROR"].Value) == 1)
        {
            e.RowElement.DrawFill = true;
            e.RowElement.NumberOfColors = 1;
            e.RowElement.BackColor = Color.FromArgb(254, 236, 244);
        }
        else if (ValueConverter.ToInt(e.RowElement.RowInfo.Cells["ISTOTAL"].Value) == 1)
        {
            e.RowElement.DrawFill = true;
            e.RowElement.NumberOfColors = 1;
            e.RowElement.BackColor = Color.LightCyan;
        }
        else
        {
            // Rows with no flag also clear local values, because the grid reuses row elements
            // while scrolling and one would otherwise keep another row's colour.
            e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
            e.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
            e.RowElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
        }
    }

    /// <summary>
    /// Sets tooltips for data and header cells and keeps each one up for 20000 ms, that is 20
    /// seconds.
    /// </summary>
    private void ShowCellToolTip(object sender, ToolTipTextNeededEventArgs e)
    {
        ToolTip toolTip = DataGrid.ElementTree.ComponentTreeHandler.Behavior.ToolTip;
        toolTip.AutoPopDelay = 20000;
        if (sender is GridDataCellElement)
        {
            var dataCellElement = sender as GridDataCellElement;
            string strReturn = dataCellElement.Text;
            // For text block values only the part after the last "@" is shown, so "[Text
            // Block]x@y" shows "y". With no "@", LastIndexOf gives -1 and the whole text is kept.
            if (strReturn.StartsWith("[Text Block]"))
                strReturn = strReturn.Substring(strReturn.LastIndexOf("@")+1);
            e.ToolTipText = strReturn;
        }
        else
        {
            // Senders other than data or header cells leave the tooltip text unchanged.
            if (!(sender is GridHeaderCellElement))
                return;
            var headerCellElement = sender as GridHeaderCellElement;
            string text = ((RadElement) headerCellElement).Text;
            e.ToolTipText = text;
        }
    }

}
