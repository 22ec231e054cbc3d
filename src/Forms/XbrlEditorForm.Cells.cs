/*
 * Links spreadsheet cells to fact rows in ItemTable and keeps the two in step as the user edits
 * properties. A linked cell carries a Hashtable tag holding its contextRef and FactKey, and its
 * row is found by matching column Note_<contextRef> to that FactKey. Per-context columns with the
 * same suffix (Value_, Has_, CellKey_, CellRow_, CellColumn_, Text_) hold the link and the value.
 * Property-grid edits go through OnPropertyValueChanged to the period, precision, scale and unit
 * handlers, which edit the row and, where values move, call RecalculateRow. Cells are addressed by
 * keys of the form sheet_rowN_colM with 1-based numbers, tree node names pack up to fourteen
 * separator-delimited fields, and selected ranges can also be tagged as notes that get one
 * ResultTable row per tagging action.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;
using System.Data;
using FarPoint.Win.Spread;
using AlsaVel;

public sealed partial class XbrlEditorForm : RadForm {

    /// <summary>
    /// Moves a linked fact from its current context suffix to newKey. It copies the value and cell
    /// location to the new suffix, clears the old suffix, and repoints the cell tag. Example: with
    /// contextRef "C1" and newKey "C2", Value_C2 takes Value_C1, Has_C2 becomes true, and Value_C1
    /// becomes DBNull with Has_C1 false. Nothing happens if the tag is missing, its context has no
    /// Note_ column, no row matches, or the key is unchanged.
    /// </summary>
    private void ShiftCellPeriod(string newKey, Cell cell) {
        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
        if (tag != null && ItemTable.Columns.Contains("Note_" + ValueConverter.bpf(tag["contextRef"]))) {
            string oldKey = ValueConverter.bpf(tag["contextRef"]);
            DataRow row = FindFirstRow(ItemTable, "Note_" + oldKey + " = '" + ValueConverter.bpf(tag["FactKey"]) + "'");
            if (row != null) {
                row.BeginEdit();
                ValueConverter.bpf(row["DataType"]);
                if (oldKey != newKey) {
                    row["Value_" + newKey] = row["Value_" + oldKey];
                    row["Has_" + newKey] = true;
                    // The cell already linked under newKey is looked up before CellKey_newKey is
                    // overwritten below. It loses its tag and gets its saved format back, so one
                    // row and key stay linked to at most one cell.
                    Cell previousCell = FindCellByKey(ValueConverter.bpf(row["CellKey_" + newKey]));
                    if (previousCell != null) {
                        System.Collections.Hashtable previousTag = previousCell.Tag as System.Collections.Hashtable;
                        if (previousTag != null) {
                            CellFormat.ApplyTo(previousCell, previousTag["OriginalColor"] as CellFormat);
                        }
                        previousCell.Tag = null;
                    }
                    row["CellKey_" + newKey] = row["CellKey_" + oldKey];
                    row["CellColumn_" + newKey] = row["CellColumn_" + oldKey];
                    row["CellRow_" + newKey] = row["CellRow_" + oldKey];
                    // FactKey is re-read from Note_newKey so that the tag still matches the
                    // Note_<contextRef> filter used by later edits on this cell.
                    tag["FactKey"] = ValueConverter.bpf(row["Note_" + newKey]);
                    tag["contextRef"] = newKey;
                    row["Value_" + oldKey] = System.DBNull.Value;
                    row["Has_" + oldKey] = false;
                    row["CellKey_" + oldKey] = System.DBNull.Value;
                    row["CellColumn_" + oldKey] = System.DBNull.Value;
                    row["CellRow_" + oldKey] = System.DBNull.Value;
                    // Unlike the other callers, this passes an empty string as the context key.
                    RecalculateRow(ValueConverter.bpc(row["id"]), ItemTable, string.Empty);
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// Stores the chosen precision on both the row and the cell tag, because LinkCellToRow later
    /// copies tag["Precision"] into the row. For non-numeric data types both are set to DBNull,
    /// whatever value was chosen.
    /// </summary>
    private void AssignFieldValue(string value, Cell cell) {
        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
        if (tag != null && ItemTable.Columns.Contains("Note_" + ValueConverter.bpf(tag["contextRef"]))) {
            string key = ValueConverter.bpf(tag["contextRef"]);
            DataRow row = FindFirstRow(ItemTable, "Note_" + key + " = '" + ValueConverter.bpf(tag["FactKey"]) + "'");
            if (row != null) {
                row.BeginEdit();
                string elementType = ValueConverter.bpf(row["DataType"]);
                if (ReportBuilder.IsNumericTypeName(elementType)) {
                    row["Precision"] = tag["Precision"] = value;
                } else {
                    row["Precision"] = tag["Precision"] = System.DBNull.Value;
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// Writes the cell's shown value times the scale into Value_&lt;key&gt;. Example: a cell
    /// showing 12 with scale "1000" stores 12000. Because it starts from cell.Value rather than the
    /// stored row value, choosing 1000 again still stores 12000 while the cell text is unchanged.
    /// Non-numeric types leave the row and tag untouched.
    /// </summary>
    private void ScaleCellValue(string scale, Cell cell) {
        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
        if (tag != null && ItemTable.Columns.Contains("Note_" + ValueConverter.bpf(tag["contextRef"]))) {
            string key = ValueConverter.bpf(tag["contextRef"]);
            DataRow row = FindFirstRow(ItemTable, "Note_" + key + " = '" + ValueConverter.bpf(tag["FactKey"]) + "'");
            if (row != null) {
                row.BeginEdit();
                string elementType = ValueConverter.bpf(row["DataType"]);
                if (ReportBuilder.IsNumericTypeName(elementType)) {
                    row["Value_" + key] = (ValueConverter.boz(cell.Value) * ValueConverter.boz(scale));
                    RecalculateRow(ValueConverter.bpc(row["id"]), ItemTable, key);
                    // ScaleId is kept on the tag because LinkCellToRow passes it to FormatValue
                    // when the cell is relinked.
                    tag["ScaleId"] = scale;
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// Numeric types get the unit that DocumentRepository.MapTypeName derives from the element type
    /// and the chosen unit. Other types get an empty string. The tag copy is what LinkCellToRow
    /// writes into UnitType on a relink.
    /// </summary>
    private void ApplyUnitChange(string unit, Cell cell) {
        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
        if (tag != null && ItemTable.Columns.Contains("Note_" + ValueConverter.bpf(tag["contextRef"]))) {
            string key = ValueConverter.bpf(tag["contextRef"]);
            DataRow row = FindFirstRow(ItemTable, "Note_" + key + " = '" + ValueConverter.bpf(tag["FactKey"]) + "'");
            if (row != null) {
                row.BeginEdit();
                string elementType = ValueConverter.bpf(row["DataType"]);
                if (ReportBuilder.IsNumericTypeName(elementType)) {
                    row["UnitType"] = tag["UnitType"] = DocumentRepository.MapTypeName(elementType, unit);
                } else {
                    row["UnitType"] = tag["UnitType"] = string.Empty;
                }
                row.EndEdit();
            }
        }
    }

    /// <summary>
    /// Relies on the tree view's current selection. It finds the ItemTable row whose Code, Context,
    /// Axis, Unit and Tag match the fields parsed from the node name, then marks the node. It links
    /// with indices -1, so CellRow_ and CellColumn_ become 0. It also passes an empty element id,
    /// so CellKey_ is set to empty and the tag's FactKey is not replaced.
    /// </summary>
    private void AddNodeRow(Cell cell, string key) {
        RadTreeNode node = treeView.SelectedNode;
        DataRow row = FindFirstRow(ItemTable, "Code = '" + GetNodeFieldId(node.Name) + "' AND Context = '" + GetNodeContext(node.Name) + "' AND Axis = '" + GetNodeDimension(node.Name) + "' AND Unit = '" + GetNodeUnitId(node.Name) + "' AND Tag = '" + ValueConverter.bpf(node.Tag) + "'");
        SetNodeStyle(node, true);
        LinkCellToRow(row, cell, -1, -1, string.Empty, key);
    }

    /// <summary>
    /// Tags each untagged cell in the selection that holds `cell` (or just that cell) as a note.
    /// All such cells share one new GUID as FactKey. Each cell's format is saved as OriginalColor
    /// before it is highlighted. Cells that already carry a tag are skipped, so existing fact links
    /// stay intact.
    /// </summary>
    private void TagSelectedCells(Cell cell) {
        FarPoint.Win.Spread.Model.CellRange range = GetSelectionForCell(cell);
        string guid = Guid.NewGuid().ToString();
        bool tagged = false;
        for (int rowIndex = range.Row; rowIndex < range.Row + range.RowCount; rowIndex++) {
            for (int columnIndex = range.Column; columnIndex < range.Column + range.ColumnCount; columnIndex++) {
                Cell current = spreadSheet.ActiveSheet.Cells[rowIndex, columnIndex];
                if (current != null) {
                    System.Collections.Hashtable tag = current.Tag as System.Collections.Hashtable;
                    if (tag == null) {
                        tag = new System.Collections.Hashtable();
                        if (tag["OriginalColor"] == null) {
                            tag["OriginalColor"] = CellFormat.FromCell(current);
                        }
                        tag["Type"] = "Note";
                        tag["FactKey"] = guid;
                        current.Tag = tag;
                        // The pale yellow marks note cells. ClearTaggedCells restores the saved
                        // OriginalColor format instead.
                        current.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
                        tagged = true;
                    }
                }
            }
        }
        // One ResultTable row is added per call, and only if at least one cell was newly tagged.
        // The range's clip text becomes the note text.
        if (tagged) {
            AddChangeRow(guid, spreadSheet.ActiveSheet.GetClip(range.Row, range.Column, range.RowCount, range.ColumnCount));
        }
    }

    /// <summary>
    /// Clears every Hashtable tag in the selection, not only those with Type "Note", and restores
    /// each cell's saved format. It then deletes the ResultTable rows whose NoteId is one of the
    /// collected FactKeys. With no tagged cells, the list trims to empty and nothing is deleted.
    /// </summary>
    private void ClearTaggedCells(Cell cell) {
        FarPoint.Win.Spread.Model.CellRange range = GetSelectionForCell(cell);
        string guids = ",";
        for (int rowIndex = range.Row; rowIndex < range.Row + range.RowCount; rowIndex++) {
            for (int columnIndex = range.Column; columnIndex < range.Column + range.ColumnCount; columnIndex++) {
                Cell current = spreadSheet.ActiveSheet.Cells[rowIndex, columnIndex];
                if (current != null) {
                    System.Collections.Hashtable tag = current.Tag as System.Collections.Hashtable;
                    if (tag != null) {
                        // Each key is stored quoted and followed by ", ", and this check adds it
                        // only once. Example: keys A, B, A give ",'A', 'B', ".
                        if (!guids.Contains("'" + ValueConverter.bpf(tag["FactKey"]) + "', ")) {
                            guids = guids + "'" + ValueConverter.bpf(tag["FactKey"]) + "', ";
                        }
                        CellFormat.ApplyTo(current, tag["OriginalColor"] as CellFormat);
                        current.Tag = null;
                    }
                }
            }
        }
        // Trimming commas and spaces removes the leading comma and the trailing ", ". Example:
        // ",'A', 'B', " becomes "'A', 'B'", and the filter becomes NoteId IN ('A', 'B').
        guids = guids.Trim(new char[] {',', ' '});
        if (guids != string.Empty) {
            foreach (System.Data.DataRow row in ResultTable.Select("NoteId IN (" + guids + ")")) {
                row.Delete();
            }
            // AcceptChanges after Delete removes the rows from the table right away, instead of
            // leaving them in the Deleted state.
            ResultTable.AcceptChanges();
        }
    }

    /// <summary>
    /// Links `cell` to `row` under context `key`. The cell must already carry a Hashtable tag,
    /// because its Precision, UnitType, ScaleId and Code entries are read. A different cell
    /// recorded in CellKey_&lt;key&gt; is unlinked first. The row then gets the 1-based location,
    /// precision and unit from the tag, and a value reloaded from the cell.
    /// </summary>
    private void LinkCellToRow(DataRow row, Cell cell, int rowIndex, int columnIndex, string elementId, string key) {
        System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
        Cell linkedCell = FindCellByKey(ValueConverter.bpf(row["CellKey_" + key]));
        // The Equals check stops relinking the same cell from clearing its own tag and value.
        if (linkedCell != null && !linkedCell.Equals(cell)) {
            System.Collections.Hashtable linkedTag = linkedCell.Tag as System.Collections.Hashtable;
            if (linkedTag != null && ItemTable.Columns.Contains("Note_" + ValueConverter.bpf(linkedTag["contextRef"]))) {
                CellFormat.ApplyTo(linkedCell, linkedTag["OriginalColor"] as CellFormat);
                // The displaced cell's row is found through that cell's own contextRef, which may
                // differ from `key`. It is cleared and recalculated under that context, not under
                // `key`.
                DataRow linkedRow = FindFirstRow(ItemTable, "Note_" + ValueConverter.bpf(linkedTag["contextRef"]) + " = '" + ValueConverter.bpf(linkedTag["FactKey"]) + "'");
                linkedCell.Tag = null;
                if (linkedRow != null) {
                    linkedRow.BeginEdit();
                    linkedRow["Value_" + ValueConverter.bpf(linkedTag["contextRef"])] = System.DBNull.Value;
                    linkedRow["Has_" + ValueConverter.bpf(linkedTag["contextRef"])] = false;
                    linkedRow.EndEdit();
                    RecalculateRow(ValueConverter.bpc(linkedRow["id"]), ItemTable, ValueConverter.bpf(linkedTag["contextRef"]));
                }
            }
        }
        if (elementId != string.Empty) {
            tag["FactKey"] = ValueConverter.bpf(row["Note_" + key]);
        }
        row.BeginEdit();
        row["CellKey_" + key] = elementId;
        // The stored position is 1-based. Example: rowIndex 4 is stored as 5, and the -1 passed by
        // AddNodeRow is stored as 0.
        row["CellRow_" + key] = rowIndex + 1;
        row["CellColumn_" + key] = columnIndex + 1;
        row["Has_" + key] = true;
        if (tag["Precision"] == System.DBNull.Value) {
            row["Precision"] = System.DBNull.Value;
        } else {
            row["Precision"] = ValueConverter.bpc(tag["Precision"]);
        }
        row["UnitType"] = ValueConverter.bpf(tag["UnitType"]);
        // Both value columns are cleared first, so an empty cell or a change between flag and
        // non-flag type leaves no stale value behind.
        row["Value_" + key] = System.DBNull.Value;
        row["Text_" + key] = System.DBNull.Value;
        // Flag kinds keep the raw cell text in Text_<key>. Other kinds store the result of
        // FormatValue, which applies rounding, scale and date formatting, in Value_<key>.
        if (!ValueConverter.bow(cell.Value)) {
            if (ReportBuilder.IsFlagKind(ValueConverter.bpf(row["DataType"]))) {
                row["Text_" + key] = ValueConverter.bpf(cell.Value);
            } else {
                row["Value_" + key] = FormatValue(cell.Value, ValueConverter.bpa(tag["ScaleId"]), ValueConverter.bpf(tag["Code"]));
            }
        }
        row.EndEdit();
        RecalculateRow(ValueConverter.bpc(row["id"]), ItemTable, key);
    }

    /// <summary>
    /// NoteId and OwnerId both take the GUID shared by the tagged cells, which is how
    /// ClearTaggedCells finds this row again. ReportId comes from DefaultOwner and NoteOrder is 0.
    /// </summary>
    private void AddChangeRow(string guid, string text) {
        DataRow row = ResultTable.NewRow();
        row["NoteOrder"] = 0;
        row["NoteId"] = guid;
        row["OwnerId"] = guid;
        row["ReportId"] = DefaultOwner;
        row["Note"] = text;
        ResultTable.Rows.Add(row);
    }

    /// <summary>
    /// Returns the first row matched by a DataTable.Select filter, or null if none match. Callers
    /// build the filter by concatenating values inside single quotes.
    /// </summary>
    private DataRow FindFirstRow(DataTable table, string filter) {
        DataRow[] rows = table.Select(filter);
        if (rows != null && rows.Length > 0) {
            return rows[0];
        }
        return null;
    }

    /// <summary>
    /// Adds Top and Left up the parent chain recursively, and adds a parent's total only when it is
    /// positive. Example: a control at (10,5) in a panel at (100,40) in a form at (0,0) gives
    /// (110,45), because the form's zero offsets are skipped.
    /// </summary>
    private Point GetAbsoluteLocation(System.Windows.Forms.Control control) {
        int top = control.Top;
        int left = control.Left;
        if (control.Parent != null) {
            Point parentLocation = GetAbsoluteLocation(control.Parent);
            if (parentLocation.Y > 0) {
                top += parentLocation.Y;
            }
            if (parentLocation.X > 0) {
                left += parentLocation.X;
            }
        }
        return new Point(left, top);
    }

    /// <summary>
    /// Turns the screen cursor position into spread client coordinates and hit-tests it in viewport
    /// 0,0. Returns null when the point is outside the cells, which shows up as a negative row or
    /// column.
    /// </summary>
    private Cell GetCellAtCursor() {
        System.Drawing.Point cursor = spreadSheet.PointToClient(System.Windows.Forms.Cursor.Position);
        FarPoint.Win.Spread.Model.CellRange range = spreadSheet.GetCellFromPixel(0, 0, cursor.X, cursor.Y);
        if (range != null && range.Row > -1 && range.Column > -1) {
            return spreadSheet.ActiveSheet.Cells[range.Row, range.Column];
        }
        return null;
    }

    /// <summary>
    /// Returns the first selection whose inclusive bounds contain the cell, or else a 1×1 range at
    /// the cell. Example: Row 2 with RowCount 3 covers rows 2 to 4.
    /// </summary>
    private FarPoint.Win.Spread.Model.CellRange GetSelectionForCell(Cell cell) {
        FarPoint.Win.Spread.Model.CellRange[] selections = spreadSheet.ActiveSheet.GetSelections();
        for (int i = 0; i < selections.Length; i++) {
            if (selections[i].Column <= cell.Column.Index && selections[i].Column + selections[i].ColumnCount - 1 >= cell.Column.Index && selections[i].Row <= cell.Row.Index && selections[i].Row + selections[i].RowCount - 1 >= cell.Row.Index) {
                return selections[i];
            }
        }
        return new FarPoint.Win.Spread.Model.CellRange(cell.Row.Index, cell.Column.Index, 1, 1);
    }

    /// <summary>
    /// Example: sheet "Sheet1", zero-based row 4 and column 2 give "Sheet1_row5_col3".
    /// FindCellByKey parses this format back.
    /// </summary>
    private string BuildCellKey(Cell cell, string sheetName) {
        return sheetName + "_row" + (cell.Row.Index + 1) + "_col" + (cell.Column.Index + 1);
    }

    /// <summary>
    /// Parses keys in BuildCellKey's format. Trace for "Sheet1_row5_col3": the sheet is "Sheet1",
    /// removing "Sheet1_row" leaves "5_col3", the row is 5-1=4, and the text after "_col" gives
    /// column 3-1=2. Returns null if the key has no "_row", the sheet is not found, or either
    /// number is below 1.
    /// </summary>
    private Cell FindCellByKey(string key) {
        string sheetName = GetSheetName(key);
        if (ValueConverter.bow(sheetName)) {
            return null;
        }
        FarPoint.Win.Spread.SheetView sheet = spreadSheet.Sheets.Find(sheetName);
        if (sheet != null) {
            key = key.Replace(sheetName + "_row", string.Empty);
            int rowIndex = ValueConverter.bpc(key.Substring(0, key.IndexOf("_col"))) - 1;
            key = key.Substring(key.IndexOf("_col") + 4);
            int columnIndex = ValueConverter.bpc(key) - 1;
            if (rowIndex >= 0 && columnIndex >= 0) {
                return sheet.Cells[rowIndex, columnIndex];
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Row and column are 1-based, like the CellRow_ and CellColumn_ columns. Returns an empty
    /// string when the key's sheet is not found.
    /// </summary>
    private string GetCellText(string key, int row, int column) {
        string sheetName = GetSheetName(key);
        FarPoint.Win.Spread.SheetView sheet = spreadSheet.Sheets.Find(sheetName);
        if (sheet != null) {
            Cell cell = sheet.Cells[row - 1, column - 1];
            if (cell != null) {
                return ValueConverter.bpf(cell.Value);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the text before the first "_row", or an empty string if the key has none.
    /// FindCellByKey treats that empty result as "no cell".
    /// </summary>
    private string GetSheetName(string key) {
        string name = key;
        if (name.Contains("_row")) {
            name = name.Substring(0, name.IndexOf("_row"));
            return name;
        }
        return string.Empty;
    }

    /// <summary>
    /// Example: for "Anchor" with row 3, column 4 and key "S_row1_col1", it returns
    /// w.cells(3,4).hlinksfromcell="S"). Any other kind gives kind="key followed by a closing
    /// parenthesis.
    /// </summary>
    private string BuildReferenceText(int row, int column, string kind, string key) {
        if (kind == "Anchor") {
            return "w.cells(" + row + "," + column + ").hlinksfromcell=\"" + GetSheetName(key) + "\")";
        }
        return kind + "=\"" + key + ")";
    }

    /// <summary>
    /// Returns the value's text unchanged when the element is unknown or is neither numeric nor an
    /// option kind. Option kinds become yyyy-MM-dd dates, and a converted year before 1800 yields
    /// an empty string.
    /// </summary>
    private string FormatValue(object value, double scale, string elementKey) {
        string text = ValueConverter.bpf(value);
        DataRow element = DocumentRepository.GetElements().Rows.Find(elementKey);
        if (element == null) {
            return text;
        }
        string elementType = ValueConverter.bpf(element["DataType"]);
        if (ReportBuilder.IsNumericTypeName(elementType)) {
            // Rounding to two places, away from zero, happens before scaling. Example: 12.345 with
            // scale 1000 gives 12.35×1000=12350, and 0.005 gives 0.01×1000=10, not 5.
            text = ValueConverter.bpf(decimal.Round(ValueConverter.boz(text), 2, System.MidpointRounding.AwayFromZero) * ValueConverter.boz(scale));
        } else if (ReportBuilder.IsOptionKind(elementType)) {
            DateTime date;
            if (value is DateTime) {
                text = ((DateTime)value).ToString("yyyy-MM-dd");
            } else {
                date = ValueConverter.bpl(ValueConverter.bpr(text));
                if (date.Year < 1800) {
                    text = string.Empty;
                } else {
                    text = date.ToString("yyyy-MM-dd");
                }
            }
        }
        return text;
    }

    /// <summary>
    /// Runs the node's element through checks in order. At the first failure it stores a message in
    /// cellAddress and returns false. cellAddress is cleared first, so a true result leaves it
    /// empty, and so does the final false for any type other than "Concept". Only an element of
    /// DataType "Concept" that passes every check returns true.
    /// </summary>
    private bool CanEditNode(RadTreeNode node) {
        cellAddress = string.Empty;
        DataRow element = DocumentRepository.GetElements().Rows.Find(GetNodeFieldId(node.Name));
        if (element == null) {
            cellAddress = "Метод возвратил значение nothing";
            return false;
        }
        if (ValueConverter.boy(element["IsAbstract"])) {
            cellAddress = "Не заполнен код элемента.";
            return false;
        }
        if (ValueConverter.bpf(element["DataType"]) == "String") {
            cellAddress = "Неправильно указан тип элемента.";
            return false;
        }
        // Fails when the decimals field converts to true but the sign field does not.
        if (ValueConverter.boy((object)GetNodeDecimals(node.Name)) && !ValueConverter.boy((object)GetNodeSign(node.Name))) {
            cellAddress = "Проставлен только признак TextBlock.";
            return false;
        }
        if (GetNodeLevel(node.Name) > 0) {
            cellAddress = "Признак IsElementValue = false";
            return false;
        }
        // The definition is looked up by the node's sequence field, and this check applies only
        // when a definition exists.
        DataRow definition = DocumentRepository.GetDefinitions().Rows.Find(GetNodeSequence(node.Name));
        if (definition != null && !ValueConverter.box(definition["MemberIds"])) {
            cellAddress = "У периода отключено использование блоков значений показателей";
            return false;
        }
        // Only data types that ReportBuilder.IsKnownKind rejects are checked against the
        // enumerations table.
        if (!ReportBuilder.IsKnownKind(ValueConverter.bpf(element["DataType"]))) {
            DataRow enumeration = DocumentRepository.GetEnumerations().Rows.Find(ValueConverter.bpf(element["DataType"]));
            if (enumeration != null && ReportBuilder.IsContainsKind(ValueConverter.bpf(enumeration["Kind"]))) {
                cellAddress = "Не заполнено поле Документация для типа элемента.";
                return false;
            }
        }
        if (ValueConverter.bpf(element["DataType"]) == "Concept") {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Node names split on the same separator throughout. This getter returns field 0, so a name
    /// without the separator returns itself whole.
    /// </summary>
    private string GetNodeFieldId(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 1) {
            return parts[0];
        }
        return string.Empty;
    }

    /// <summary>
    /// The getters that follow each return one field position (1 through 13). When the name has
    /// fewer fields they return a default: empty for strings, 0 for most integers. Example: a
    /// three-field name gives its second field here and an empty string from GetNodeUnitId.
    /// </summary>
    private string GetNodeContext(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 2) {
            return parts[1];
        }
        return string.Empty;
    }

    private string GetNodeDimension(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 3) {
            return parts[2];
        }
        return string.Empty;
    }

    private string GetNodeUnitId(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 4) {
            return parts[3];
        }
        return string.Empty;
    }

    private string GetNodePart(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 5) {
            return parts[4];
        }
        return string.Empty;
    }

    private int GetNodeSequence(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 6) {
            return ValueConverter.bpc(parts[5]);
        }
        return 0;
    }

    /// <summary>
    /// Unlike the other integer getters, the default here is 1 rather than 0.
    /// </summary>
    private int GetNodeVersion(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 7) {
            return ValueConverter.bpc(parts[6]);
        }
        return 1;
    }

    private int GetNodeOrder(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 8) {
            return ValueConverter.bpc(parts[7]);
        }
        return 0;
    }

    private int GetNodeDecimals(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 9) {
            return ValueConverter.bpc(parts[8]);
        }
        return 0;
    }

    private int GetNodeSign(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 10) {
            return ValueConverter.bpc(parts[9]);
        }
        return 0;
    }

    private int GetNodeLevel(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 11) {
            return ValueConverter.bpc(parts[10]);
        }
        return 0;
    }

    private string GetNodeLabel(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 12) {
            return ValueConverter.bpf(parts[11]);
        }
        return string.Empty;
    }

    private string GetNodeNote(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 13) {
            return ValueConverter.bpf(parts[12]);
        }
        return string.Empty;
    }

    private string GetNodeTitle(string key) {
        string name = key;
        string[] parts;
        string[] separators = new string[] {"】】"};
        parts = name.Split(separators, StringSplitOptions.None);
        if (parts.Length >= 14) {
            return ValueConverter.bpf(parts[13]);
        }
        return string.Empty;
    }

    /// <summary>
    /// Points selectedField.CurrentList at the list matching the grid row's label. Labels other
    /// than Period, Unit, Precision and Scale leave the current list unchanged.
    /// </summary>
    private void OnGridSelectionChanged(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e) {
        if (e.NewSelection.Label == "Period") {
            selectedField.CurrentList = selectedField.PeriodList;
            return;
        }
        if (e.NewSelection.Label == "Unit") {
            selectedField.CurrentList = selectedField.UnitList;
            return;
        }
        if (e.NewSelection.Label == "Precision") {
            selectedField.CurrentList = selectedField.PrecisionList;
            return;
        }
        if (e.NewSelection.Label == "Scale") {
            selectedField.CurrentList = selectedField.ScaleList;
        }
    }

    /// <summary>
    /// Acts only while the details grid shows a FieldInfo. It sends the new PropertyItem value to
    /// the handler for the changed label, always targeting the sheet's active cell.
    /// </summary>
    private void OnPropertyValueChanged(object sender, System.Windows.Forms.PropertyValueChangedEventArgs e) {
        FieldInfo field = detailsGrid.SelectedObject as FieldInfo;
        if (field != null) {
            PropertyItem item = (PropertyItem)e.ChangedItem.Value;
            if (e.ChangedItem.Label == "Period") {
                ShiftCellPeriod(item.Value, spreadSheet.ActiveSheet.ActiveCell);
                return;
            }
            if (e.ChangedItem.Label == "Precision") {
                AssignFieldValue(item.Value, spreadSheet.ActiveSheet.ActiveCell);
                return;
            }
            if (e.ChangedItem.Label == "Scale") {
                ScaleCellValue(item.Value, spreadSheet.ActiveSheet.ActiveCell);
                return;
            }
            if (e.ChangedItem.Label == "Unit") {
                ApplyUnitChange(item.Value, spreadSheet.ActiveSheet.ActiveCell);
            }
        }
    }

    /// <summary>
    /// Filters MainTable's default view to rows owned by the selected field and shows them with
    /// ResultTable in a modal DataGridForm. The filter stays on that shared view after the dialog
    /// closes, and IsEditing is set whatever the user did.
    /// </summary>
    private void OnShowDetailsClick(object sender, System.EventArgs e) {
        if (selectedField != null && !ValueConverter.bow(selectedField.ID)) {
            MainTable.DefaultView.RowFilter = "OwnerId = '" + selectedField.ID + "'";
            DataGridForm form = new DataGridForm();
            form.SetTitle(DefaultOwner);
            form.SetOwnerName(selectedField.ID);
            form.SetSourceTable(ResultTable);
            form.SetDataView(MainTable.DefaultView);
            form.ShowDialog();
            IsEditing = true;
        }
    }

    /// <summary>
    /// Wires the menu handlers and fills both combos from DefaultView.ToTable copies, so later
    /// changes to elementTable or unitTable do not appear without rebinding. The unit combo shows
    /// and returns "code", and the decimal combo shows PrecisionName and returns Decimals.
    /// </summary>
    private void BindMenus() {
        labelCopyMenuItem.Click += HandleOpenReportClick;
        hideItem.Click += HandleOpenReportClick;
        unitComboItem.ComboBoxElement.DataSource = elementTable.DefaultView.ToTable();
        unitComboItem.ComboBoxElement.DisplayMember = "code";
        unitComboItem.ComboBoxElement.ValueMember = "code";
        unitComboItem.ComboBoxElement.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        unitComboItem.ComboBoxElement.SelectedIndexChanged += HandleComboValueChanged;
        unitComboItem.BindingContext = BindingContext;
        decimalComboItem.ComboBoxElement.DataSource = unitTable.DefaultView.ToTable();
        decimalComboItem.ComboBoxElement.DisplayMember = "PrecisionName";
        decimalComboItem.ComboBoxElement.ValueMember = "Decimals";
        decimalComboItem.BindingContext = BindingContext;
        decimalComboItem.ComboBoxElement.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
        decimalComboItem.ComboBoxElement.SelectedIndexChanged += HandleComboValueChanged;
        applyItem.Click += HandleCellMenuItemClick;
        ignoreMenuItem.Click += HandleCellMenuItemClick;
        clearSelectionMenuItem.Click += HandleCellMenuItemClick;
        aboutMenuItem.Click += HandleCellMenuItemClick;
        clearItem.Click += HandleCellMenuItemClick;
        multiplyItem.Click += OnScaleMenuClick;
        divideItem.Click += OnScaleMenuClick;
        percentItem.Click += OnScaleMenuClick;
        factMenuItem.Click += OnScaleMenuClick;
        dimensionMenuItem.Click += OnScaleMenuClick;
        // Adjusts child elements by fixed position. Items with more than three children change
        // children 2 and 3 directly. Items with two or three children reach into nested children
        // under child 2. Items with fewer than two children are left untouched.
        for (int i = 0; i < contextMenu.Items.Count; i++) {
            if (contextMenu.Items[i].Children.Count > 1) {
                if (contextMenu.Items[i].Children.Count > 3) {
                    contextMenu.Items[i].Children[2].MinSize = new System.Drawing.Size(20, 20);
                    contextMenu.Items[i].Children[2].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    contextMenu.Items[i].Children[3].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
                } else {
                    contextMenu.Items[i].Children[2].Children[0].Children[0].Children[3].Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
                    contextMenu.Items[i].Children[2].Children[0].Children[0].Children[3].MinSize = new System.Drawing.Size(20, 20);
                    contextMenu.Items[i].Children[2].Children[0].Children[1].Children[0].Margin = new System.Windows.Forms.Padding(10, 2, 2, 2);
                }
            }
        }
    }

    /// <summary>
    /// Runs only while errorMenuItem is visible and enabled. It multiplies the grid's active cell
    /// value by the clicked item's Tag. Example: column "Value_C1" holding 250 with Tag 0.01 stores
    /// 2.5, and the row is then recalculated under "C1".
    /// </summary>
    private void OnScaleMenuClick(object sender, System.EventArgs e) {
        if (errorMenuItem.Visibility != ElementVisibility.Visible || !errorMenuItem.Enabled) {
            return;
        }
        Telerik.WinControls.UI.RadMenuItem item = sender as Telerik.WinControls.UI.RadMenuItem;
        if (item != null && activeCell != null) {
            DataRowView rowView = activeCell.RowInfo.DataBoundItem as DataRowView;
            if (rowView == null) {
                return;
            }
            IsEditing = true;
            // The context key is the column name with "Value_" removed. For any other column the
            // full name is used as the suffix.
            string key = activeCell.ColumnInfo.Name.Replace("Value_", string.Empty);
            ValueConverter.bpf(rowView["Note_" + key]);
            rowView.Row.BeginEdit();
            rowView["Value_" + key] = (ValueConverter.bpa(rowView["Value_" + key]) * ValueConverter.bpa(item.Tag));
            rowView.Row.EndEdit();
            RecalculateRow(ValueConverter.bpc(rowView["id"]), ItemTable, key);
        }
    }
}
