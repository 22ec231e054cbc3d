/*
 * Keeps the computed rows of the two item tables in step and styles the grid that shows them.
 * FindRowViews picks one of six DataViews by table name and key column. PropagateRow copies a
 * row's values into the rows linked to it, then rebuilds the totals of the rows its ParentKey
 * points to, and recurses through RecalculateRow so a change climbs every level. The formatting
 * handlers color rows and cells from flag columns and place button elements in cells. Each button
 * carries a pipe-separated Tag that the mouse and click handlers read, and OpenDocumentForm reuses
 * or creates the ColumnEditorForm those clicks open.
 */
using System.Windows.Forms;
using System;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Collections.Generic;
using Telerik.WinControls;

public sealed partial class XbrlEditorForm : RadForm
{
    /// <summary>
    /// Only six table and key pairs are recognised; any other pair, including a different casing of
    /// a name, returns an empty array, so callers simply loop zero times. DataView.FindRows matches
    /// keyValue against the chosen view's own sort key.
    /// </summary>
    public System.Data.DataRowView[] FindRowViews(System.Data.DataTable table, string keyName, string keyValue)
    {
        if (table.TableName == "Items" && keyName == "LinkId")
        {
            return LeftViewByKeyA.FindRows(keyValue);
        }
        else if (table.TableName == "Items" && keyName == "ParentKey")
        {
            return LeftViewByKeyB.FindRows(keyValue);
        }
        else if (table.TableName == "Items" && keyName == "OrderId")
        {
            return LeftViewByKeyC.FindRows(keyValue);
        }
        else if (table.TableName == "GridItems" && keyName == "LinkId")
        {
            return RightViewByKeyA.FindRows(keyValue);
        }
        else if (table.TableName == "GridItems" && keyName == "ParentKey")
        {
            return RightViewByKeyB.FindRows(keyValue);
        }
        else if (table.TableName == "GridItems" && keyName == "OrderId")
        {
            return RightViewByKeyC.FindRows(keyValue);
        }

        return new System.Data.DataRowView[] { };
    }
    /// <summary>
    /// Passes null for the column table, so PropagateRow falls back to ColumnDefinitions;
    /// PropagateRow calls back into this method, which makes the two mutually recursive.
    /// </summary>
    public void RecalculateRow(int id, System.Data.DataTable table, string columnName)
    {
        PropagateRow(id, table, columnName, null);
    }
    /// <summary>
    /// columnName limits work to one column key; an empty string means every column, while null
    /// matches no column, so nothing is copied or summed. Work happens in two phases: first push
    /// this row's values down to rows whose LinkId equals its OrderId, then recompute rows whose
    /// OrderId equals its ParentKey from all rows sharing that ParentKey.
    /// </summary>
    public void PropagateRow(int id, System.Data.DataTable table, string columnName, System.Data.DataTable columns)
    {
        if (columns == null)
        {
            columns = ColumnDefinitions;
        }

        // Rows.Find looks up by the table's primary key; an id with no row ends the call without
        // touching anything.
        System.Data.DataRow row = table.Rows.Find(id);

        if (row == null)
        {
            return;
        }

        // ParentKey names the group this row is summed into; OrderId is the value other rows point
        // at through LinkId.
        string reportId = ValueConverter.bpf(row["ParentKey"]);
        string nameId = ValueConverter.bpf(row["OrderId"]);

        // Both dictionaries are keyed by the value column name and are reset to zero and false for
        // each column of each target before summing.
        Dictionary<string, double> sums = new Dictionary<string, double>();
        Dictionary<string, bool> hasValue = new Dictionary<string, bool>();
        // Recreated per target so that sibling de-duplication by Code and column starts fresh for
        // every target row.
        Dictionary<string, bool> seen;

        System.Data.DataRowView[] contextRows = new System.Data.DataRowView[] { };

        // An empty OrderId, or one equal to this StringTable entry, means the row has no linked
        // copies.
        if (nameId != string.Empty && nameId != StringTable.ku(2103587081))
        {
            contextRows = FindRowViews(table, "LinkId", nameId);
        }

        for (int i = 0; i < columns.Rows.Count; i += 1)
        {
            // Each ColumnKey k names a family of columns: Value_k holds the number, Has_k says
            // whether it is set, and Linked_k, where present, marks a cell that summing leaves
            // alone.
            string column = ValueConverter.bpf(columns.Rows[i]["ColumnKey"]);

            if (columnName != string.Empty && columnName != column)
            {
                continue;
            }

            sums["Value_" + column] = 0;
            hasValue["Value_" + column] = false;

            string factColumn = "Value_" + column;

            // Every linked row takes over this row's number and Has flag for the column.
            for (int j = 0; j < contextRows.Length; j += 1)
            {
                contextRows[j].BeginEdit();
                
                contextRows[j][factColumn] = ValueConverter.bpa(row[factColumn]);
                contextRows[j]["Has_" + column] = ValueConverter.boy(row["Has_" + column]);

                // When the source flag is false the number copied just above is replaced by
                // DBNull, so the linked row shows an empty cell rather than a stale value.
                if (ValueConverter.boy(row["Has_" + column]) == true)
                {
                    contextRows[j][factColumn] = ValueConverter.bpa(row[factColumn]);
                }
                else
                {
                    contextRows[j][factColumn] = System.DBNull.Value;
                }

                // Rows whose Code matches either of these two entries may not hold negatives: a
                // copied -5 becomes DBNull with Has false.
                if (ValueConverter.bpf(contextRows[j]["Code"]).ToLower() == StringTable.ku(2103620257).ToLower() || ValueConverter.bpf(contextRows[j]["Code"]).ToLower() == StringTable.ku(2103620235).ToLower())
                {
                    if (ValueConverter.bpa(contextRows[j][factColumn]) < 0)
                    {
                        contextRows[j]["Has_" + column] = false;
                        contextRows[j][factColumn] = System.DBNull.Value;
                    }
                }

                // GridItems rows are left inside the edit begun above; rows of other tables commit
                // here before recursion reads them.
                if (table.TableName != "GridItems")
                {
                    contextRows[j].EndEdit();
                }

                // Recursing makes the linked row pass its values on to its own links and refresh
                // its own parent totals. The links must not form a cycle, since there is no
                // visited check.
                RecalculateRow(ValueConverter.bpc(contextRows[j]["id"]), table, columnName);
            }
        }

        System.Data.DataRowView[] reportRows = new System.Data.DataRowView[] { };

        // A blank or whitespace-only ParentKey, or one equal to the same StringTable entry, leaves
        // the sibling list empty.
        if (reportId.Trim() != "" && reportId.Trim() != StringTable.ku(2103587081))
        {
            reportRows = FindRowViews(table, "ParentKey", reportId);
        }

        // Looked up even for a blank ParentKey; the empty sibling list then skips the whole block.
        System.Data.DataRowView[] targetRows = FindRowViews(table, "OrderId", reportId);

        // Both lists must be non-empty; without siblings a target keeps whatever values it already
        // had.
        if (targetRows.Length > 0 && reportRows.Length > 0)
        {
            for (int i = 0; i < targetRows.Length; i += 1)
            {
                seen = new Dictionary<string, bool>();

                System.Data.DataRowView target = targetRows[i];

                target.BeginEdit();

                for (int k = 0; k < columns.Rows.Count; k += 1)
                {
                    string column = ValueConverter.bpf(columns.Rows[k]["ColumnKey"]);

                    if (columnName != string.Empty && columnName != column)
                    {
                        continue;
                    }

                    // A target cell flagged Linked_ keeps its current value and is not rebuilt
                    // from siblings.
                    if (target.Row.Table.Columns.Contains("Linked_" + column) == true && ValueConverter.boy(target["Linked_" + column]) == true)
                    {
                        continue;
                    }

                    sums["Value_" + column] = 0;
                    hasValue["Value_" + column] = false;

                    string factColumn = "Value_" + column;

                    // Sums each sibling's value times its Weight, rounding each product to two
                    // places away from zero. For example, 12.3456 × 1 plus 40 × -1 gives 12.35 -
                    // 40 = -27.65. Only siblings with Has set count, and the total is marked as
                    // having a value if any one of them did.
                    for (int j = 0; j < reportRows.Length; j += 1)
                    {
                        // A Code that appears on several siblings is counted only once per column
                        // for this target.
                        if (seen.ContainsKey(ValueConverter.bpf(reportRows[j]["Code"]) + "_" + column) == true)
                        {
                            continue;
                        }

                        seen.Add(ValueConverter.bpf(reportRows[j]["Code"]) + "_" + column, true);

                        if (ValueConverter.boy(reportRows[j]["Has_" + column]) == true)
                        {
                            sums[factColumn] += Math.Round(ValueConverter.bpa(reportRows[j][factColumn]) * ValueConverter.bpa(reportRows[j]["Weight"]), 2, MidpointRounding.AwayFromZero);
                            hasValue[factColumn] = true;
                        }
                    }

                    // A target with this Code also adds the BALANCE of the hierarchy row keyed by
                    // the column. That alone marks the total as present, even when no sibling had
                    // a value.
                    if (ValueConverter.bpf(target["Code"]).ToLower() == StringTable.ku(2103620329).ToLower())
                    {
                        System.Data.DataRow balanceRow = DocumentRepository.FindFirstRow(HierarchyTable, "NMS_NOTES_GAAP_" + column + "_BALANCE");

                        if (balanceRow != null)
                        {
                            sums[factColumn] += Math.Round(ValueConverter.bpa(balanceRow["BALANCE"]), 2, MidpointRounding.AwayFromZero);
                            hasValue[factColumn] = true;
                        }
                    }

                    // With no contributing sibling and no balance the target is cleared to DBNull
                    // with Has false, rather than showing zero.
                    if (hasValue[factColumn] == true)
                    {
                        target[factColumn] = Math.Round(sums[factColumn], 2, MidpointRounding.AwayFromZero);
                        target["Has_" + column] = true;
                    }
                    else
                    {
                        target[factColumn] = System.DBNull.Value;
                        target["Has_" + column] = false;
                    }

                    // The same rule as for linked rows: for these two codes a negative total is
                    // cleared.
                    if (ValueConverter.bpf(target["Code"]).ToLower() == StringTable.ku(2103620257).ToLower() || ValueConverter.bpf(target["Code"]).ToLower() == StringTable.ku(2103620235).ToLower())
                    {
                        if (ValueConverter.bpa(target[factColumn]) < 0)
                        {
                            target[factColumn] = System.DBNull.Value;
                            target["Has_" + column] = false;
                        }
                    }
                }

                if (table.TableName != "GridItems")
                {
                    target.EndEdit();
                }

                // Recomputing the target pushes the new total to its links and up into the next
                // parent level.
                RecalculateRow(ValueConverter.bpc(target["id"]), table, columnName);
            }
        }
    }

    /// <summary>
    /// Checked in order, so the first matching rule wins. Editing, current and selected rows drop
    /// local colors so the theme's selection look shows. Rows flagged in either of the first two
    /// columns get light grey, the next flag gives pink, and the last gives light cyan. Row
    /// elements are reused while scrolling, so every path either sets or resets the local fill;
    /// otherwise one row's color would carry over to another.
    /// </summary>
    private void GridRowFormatting(object sender, RowFormattingEventArgs args)
    {
        if (args.RowElement.RowVisualState == GridRowElement.RowVisualStates.EditingRow || args.RowElement.RowVisualState == GridRowElement.RowVisualStates.CurrentRow || args.RowElement.RowVisualState == GridRowElement.RowVisualStates.SelectedRow)
        {
            args.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
            args.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
            args.RowElement.ResetValue(LightVisualElement.BackColorProperty, ValueResetFlags.Local);
            return;
        }

        if (ValueConverter.bpc(args.RowElement.RowInfo.Cells[StringTable.ku(2103599793)].Value) == 1 || ValueConverter.bpc(args.RowElement.RowInfo.Cells[StringTable.ku(2103599746)].Value) == 1)
        {
            args.RowElement.DrawFill = true;
            args.RowElement.NumberOfColors = 1;
            args.RowElement.BackColor = Color.FromArgb(242, 242, 242);
            return;
        }

        if (ValueConverter.bpc(args.RowElement.RowInfo.Cells[StringTable.ku(2103601570)].Value) == 1)
        {
            args.RowElement.DrawFill = true;
            args.RowElement.NumberOfColors = 1;
            args.RowElement.BackColor = Color.FromArgb(254, 236, 244);
            return;
        }

        if (ValueConverter.bpc(args.RowElement.RowInfo.Cells[StringTable.ku(2103601484)].Value) == 1)
        {
            args.RowElement.DrawFill = true;
            args.RowElement.NumberOfColors = 1;
            args.RowElement.BackColor = Color.LightCyan;
            return;
        }

        args.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
        args.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
        args.RowElement.ResetValue(LightVisualElement.BackColorProperty, ValueResetFlags.Local);
    }

    /// <summary>
    /// Returns without changing the cell in every case.
    /// </summary>
    private void CellFormattingIgnored(object sender, CellFormattingEventArgs args)
    {
        if (args.Column == null)
        {
            return;
        }
    }

    /// <summary>
    /// Handles two kinds of columns: the one named label column, and every Value_ column; other
    /// columns are left untouched. The checks run on each formatting pass for each visible cell, so
    /// buttons are created once and then reused, with their Tag and colors refreshed every time.
    /// </summary>
    private void FormatCellElement(object sender, CellFormattingEventArgs args)
    {
        if (args.Column == null)
        {
            return;
        }

        System.Data.DataRowView rowView = args.Row.DataBoundItem as System.Data.DataRowView;

        if (rowView == null)
        {
            return;
        }

        // The label is bold when the row's highlight flag column is true.
        if (args.Column.Name == StringTable.ku(2103602881))
        {
            if (ValueConverter.boy(rowView[StringTable.ku(2103601484)]) == true)
            {
                args.CellElement.Font = new Font(DataGrid.Font, FontStyle.Bold);
            }
            else
            {
                args.CellElement.Font = new Font(DataGrid.Font, FontStyle.Regular);
            }

            if (rowView != null && ValueConverter.bow(args.CellElement.Text) == false)
            {
                // When Tag ends with the row's Code, ExtractNodeValue gives a background color
                // that wraps the trimmed text in a span. One specific value is swapped for
                // another, and only that swapped value gets a closing span. The Contains check
                // stops a second wrap on later passes. For example, "  Cash" becomes "<html>
                // <span ...>Cash".
                if (ValueConverter.bpf(rowView["Tag"]).EndsWith(ValueConverter.bpf(rowView["Code"])) == true)
                {
                    string nodeValue = ExtractNodeValue(ValueConverter.bpf(rowView["Tag"]), ValueConverter.bpf(rowView["Code"]));

                    if (nodeValue == StringTable.ku(2103599818))
                    {
                        nodeValue = StringTable.ku(2103621194);
                    }

                    if (nodeValue != string.Empty && args.CellElement.Text.Contains("<span style=\"background-color:" + nodeValue + "\">") == false)
                    {
                        args.CellElement.DisableHTMLRendering = false;

                        string text = args.CellElement.Text;
                        string trimmed = args.CellElement.Text.Trim();
                        string html = text.Replace(trimmed, "<span style=\"background-color:" + nodeValue + "\">" + trimmed) + (nodeValue == StringTable.ku(2103621194) ? "</span>" : string.Empty);

                        args.CellElement.Text = "<html>" + html;
                    }
                }

                // Rows with a TotalId get a link-style button as the cell's second child;
                // Children[0] is taken to be the cell's own layout element. The Tag
                // "Total|id|path" is what the mouse handlers test for.
                if (ValueConverter.bpc(rowView["TotalId"]) > 0)
                {
                    RadButtonElement noteButton = null;

                    if (args.CellElement.Children.Count <= 1)
                    {
                        noteButton = new RadButtonElement();

                        noteButton.MouseEnter += OnButtonMouseEnter;
                        noteButton.MouseLeave += OnButtonMouseLeave;
                        noteButton.Click += HandleButtonClick;

                        args.CellElement.Children.Add(noteButton);
                    }
                    else
                    {
                        noteButton = args.CellElement.Children[1] as RadButtonElement;
                    }

                    noteButton.Tag = "Total|" + ValueConverter.bpc(rowView["TotalId"]) + "|" + ValueConverter.bpf(rowView["Path"]);
                    noteButton.Text = args.CellElement.Text;
                    // The cell's own text is made transparent so that only the button's copy of it
                    // is visible.
                    args.CellElement.ForeColor = Color.Transparent;

                    StackLayoutElement stack = args.CellElement.Children[0] as StackLayoutElement;

                    if (stack != null)
                    {
                        stack.ForeColor = Color.Black;
                    }

                    noteButton.AutoSize = false;

                    Size textSize = TextRenderer.MeasureText(args.CellElement.Text, args.CellElement.Font);

                    // The button is sized to the text width plus 20, capped at the column width
                    // less the first child's width. For example, text 150 wide in a 120 column
                    // with a 20 wide child gives 170, capped to 100.
                    int width = textSize.Width + 20;

                    width = width > args.Column.Width - args.CellElement.Children[0].Size.Width ? args.Column.Width - args.CellElement.Children[0].Size.Width : width;

                    noteButton.Size = new Size(width, 20);
                    noteButton.TextAlignment = ContentAlignment.MiddleLeft;
                    noteButton.ButtonFillElement.BackColor = Color.Transparent;
                    noteButton.ButtonFillElement.NumberOfColors = 1;
                    noteButton.ButtonFillElement.GradientStyle = Telerik.WinControls.GradientStyles.Solid;

                    noteButton.Font = new Font(noteButton.Font, FontStyle.Underline);
                        noteButton.ForeColor = Color.Blue;
                    noteButton.NotifyParentOnMouseInput = true;
                    noteButton.BorderElement.Visibility = ElementVisibility.Collapsed;
                }
            }

            // Rows without a TotalId restore black text and drop the first button child found.
            // Cells are recycled across rows, so a link left from another row would otherwise
            // remain.
            if (rowView == null || ValueConverter.bpc(rowView["TotalId"]) <= 0)
            {
                args.CellElement.ForeColor = Color.Black;

                for (int index = 0; index < args.CellElement.Children.Count; index += 1)
                {
                    if (args.CellElement.Children[index] is RadButtonElement)
                    {
                        args.CellElement.Children.RemoveAt(index);
                        return;
                    }
                }
            }
        }
        else if (args.Column.Name.StartsWith("Value_"))
        {
            // Set values get a fill from the row flags, white by default. Linked cells, or rows
            // failing the Tag check, get darker grey. Rows with neither of the two section flags
            // get light grey, and the rest fall back to theme colors.
            if (ValueConverter.boy(rowView[args.Column.Name.Replace("Value_", "Has_")]) == true)
            {
                args.CellElement.DrawFill = true;
                args.CellElement.NumberOfColors = 1;

                if (ValueConverter.bpc(rowView[StringTable.ku(2103601570)]) == 1)
                {
                    args.CellElement.BackColor = Color.FromArgb(254, 236, 244);
                }
                else if (ValueConverter.bpc(rowView[StringTable.ku(2103601484)]) == 1)
                {
                    args.CellElement.BackColor = Color.LightCyan;
                }
                else
                {
                    args.CellElement.BackColor = Color.White;
                }
            }
            else if (ValueConverter.boy(rowView[args.Column.Name.Replace("Value_", "Linked_")]) == true || ValueConverter.box(rowView["Tag"]) == false)
            {
                args.CellElement.DrawFill = true;
                args.CellElement.NumberOfColors = 1;
                args.CellElement.BackColor = Color.FromArgb(220, 220, 220);
            }
            else if (ValueConverter.bpc(rowView[StringTable.ku(2103599793)]) != 1 && ValueConverter.bpc(rowView[StringTable.ku(2103599746)]) != 1)
            {
                args.CellElement.DrawFill = true;
                args.CellElement.NumberOfColors = 1;
                args.CellElement.BackColor = Color.FromArgb(242, 242, 242);
            }
            else
            {
                args.CellElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
                args.CellElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
                args.CellElement.ResetValue(LightVisualElement.BackColorProperty, ValueResetFlags.Local);
            }

            if (ValueConverter.boy(rowView[StringTable.ku(2103601484)]))
            {
                args.CellElement.Font = new Font(DataGrid.Font, FontStyle.Bold);
            }
            else
            {
                args.CellElement.Font = new Font(DataGrid.Font, FontStyle.Regular);
            }

            // Unlinked cells of a flag-kind data type get a single button whose Tag
            // "Note|rowId|column" tells the shared click handler which cell it belongs to. An
            // editor button left by a recycled cell is recognised by its text and removed first.
            // The button is green when the cell holds a value, and the early return keeps the
            // cleanup at the end from removing it.
            if (rowView != null && ValueConverter.boy(rowView[args.Column.Name.Replace("Value_", "Linked_")]) == false && ValueConverter.box(rowView["Tag"]) == true && ReportBuilder.IsFlagKind(ValueConverter.bpf(rowView["DataType"])) == true)
            {
                if (args.CellElement.Children.Count == 1 && args.CellElement.Children[0] is RadButtonElement && ((RadButtonElement)args.CellElement.Children[0]).Text == StringTable.ku(2103622681))
                {
                    args.CellElement.Children.Clear();
                }

                RadButtonElement historyButton = null;

                if (args.CellElement.Children.Count == 0)
                {
                    historyButton = new RadButtonElement();
                    historyButton.Text = StringTable.ku(2103605124);

                    args.CellElement.Children.Add(historyButton);
                    historyButton.MouseEnter += OnButtonMouseEnter;
                    historyButton.MouseLeave += OnButtonMouseLeave;
                    historyButton.Click += HandleButtonClick;
                }
                else
                {
                    historyButton = args.CellElement.Children[0] as RadButtonElement;
                }

                historyButton.Tag = "Note|" + ValueConverter.bpc(rowView["id"]) + "|" + args.Column.Name;

                if (ValueConverter.boy(rowView[args.Column.Name.Replace("Value_", "Has_")]) == true)
                {
                    historyButton.ForeColor = Color.Green;
                }
                else
                {
                    historyButton.ForeColor = Color.Black;
                }

                historyButton.NotifyParentOnMouseInput = true;

                return;
            }

            // Cells whose Context matches this entry get an editor button instead, and any note
            // button a recycled cell carried is removed first.
            if (rowView != null && ValueConverter.bpf(rowView["Context"]).ToLower() == StringTable.ku(2103622727).ToLower() && ValueConverter.boy(rowView[args.Column.Name.Replace("Value_", "Linked_")]) == false)
            {
                if (args.CellElement.Children.Count == 1 && args.CellElement.Children[0] is RadButtonElement && ((RadButtonElement)args.CellElement.Children[0]).Text == StringTable.ku(2103605124))
                {
                    args.CellElement.Children.Clear();
                }

                RadButtonElement editorButton = null;

                if (args.CellElement.Children.Count == 0)
                {
                    editorButton = new RadButtonElement();
                    editorButton.Text = StringTable.ku(2103622681);

                    args.CellElement.Children.Add(editorButton);

                    // The click handler is attached only when the button is created, so it reads
                    // the Tag at click time. The Tag "Sequence|columnKey" is rewritten on every
                    // pass; the first part finds the definition row, and the second becomes the
                    // group passed to OpenDocumentForm.
                    editorButton.Click += (object buttonSender, EventArgs buttonArgs) => {
                        string[] parts = ValueConverter.bpf(((RadButtonElement)buttonSender).Tag).Split('|');
                            System.Data.DataRow definition = DocumentRepository.GetDefinitions().Rows.Find(ValueConverter.bpc(parts[0]));
                            ColumnEditorForm form = OpenDocumentForm(ValueConverter.bpf(definition["Schedule"]), ValueConverter.bpf(definition["ElementId"]), parts[1], false);

                        // A null form means OpenDocumentForm already warned the user. A hidden
                        // form is shown with this form as owner, while a visible one is only
                        // brought forward.
                        if (form != null)
                        {
                            if (form.Visible == true)
                            {
                                form.BringToFront();
                                form.Activate();
                            }
                            else
                            {
                                form.BringToFront();
                                form.Activate();
                                form.Show(this);
                            }
                        }
                    };

                    editorButton.ImageAlignment = ContentAlignment.MiddleCenter;
                    editorButton.Image = ButtonImages.Images[9];

                    editorButton.TextImageRelation = TextImageRelation.ImageBeforeText;
                    editorButton.TextElement.Alignment = ContentAlignment.MiddleLeft;
                }
                else
                {
                    editorButton = args.CellElement.Children[0] as RadButtonElement;
                }

                editorButton.Tag = ValueConverter.bpc(rowView["Sequence"]) + "|" + args.Column.Name.Replace("Value_", string.Empty);                
                editorButton.ForeColor = Color.Black;

                editorButton.NotifyParentOnMouseInput = true;

                return;
            }

            // Any other value cell drops a lone button child left over from a recycled cell.
            if (args.CellElement.Children.Count == 1 && args.CellElement.Children[0] is RadButtonElement)
            {
                args.CellElement.Children.Clear();
            }
        }
    }

    /// <summary>
    /// The hand cursor applies to the whole grid. Only Total link buttons change style, turning red
    /// and regular until the mouse leaves.
    /// </summary>
    private void OnButtonMouseEnter(object sender, System.EventArgs args)
    {
        DataGrid.Cursor = System.Windows.Forms.Cursors.Hand;

        RadButtonElement button = sender as RadButtonElement;

        if (ValueConverter.bpf(button.Tag).Contains("Total|"))
        {
            button.ForeColor = Color.Red;
            button.Font = new Font(button.Font, FontStyle.Regular);
        }
    }

    /// <summary>
    /// Restores the blue underlined look that FormatCellElement gives Total buttons, and the
    /// default grid cursor.
    /// </summary>
    private void OnButtonMouseLeave(object sender, System.EventArgs args)
    {
        DataGrid.Cursor = System.Windows.Forms.Cursors.Default;

        RadButtonElement button = sender as RadButtonElement;

        if (ValueConverter.bpf(button.Tag).Contains("Total|"))
        {
            button.ForeColor = Color.Blue;
            button.Font = new Font(button.Font, FontStyle.Underline);
        }
    }

    /// <summary>
    /// Returns null after a warning when groupName is empty, so callers must check. Only one editor
    /// is reused: the first ColumnEditorForm found scanning from the most recently opened form is
    /// returned unchanged if all three keys match. Otherwise it is reloaded with the new keys and
    /// retitled. A newly created form is returned without being shown, and the caller decides how
    /// to display it.
    /// </summary>
    private ColumnEditorForm OpenDocumentForm(string itemNote, string itemName, string groupName, bool flag)
    {
        if (groupName == string.Empty)
        {
            Notifier.ShowWarning(StringTable.ku(2103622747));
            return null;
        }

        string description;

        for (int i = Application.OpenForms.Count - 1; i >= 0; i += -1)
        {
            ColumnEditorForm openForm = Application.OpenForms[i] as ColumnEditorForm;

            if (openForm != null)
            {
                if (openForm.ItemName == itemName && openForm.GroupName == groupName && openForm.ItemNote == itemNote)
                {
                    return openForm;
                }

                openForm.Reload(this, itemNote, itemName, groupName, flag);

                description = LookupDescription(itemNote);

                openForm.Text = StringTable.ku(2103622788) + description;

                return openForm;
            }
        }

        ColumnEditorForm form = new ColumnEditorForm(this, itemNote, itemName, groupName, flag);

        description = LookupDescription(itemNote);

        // The description is appended only when a label was found, so an unknown key keeps the
        // form's default title.
        if (description != string.Empty)
        {
            form.Text = form.Text + StringTable.ku(2103622813) + description;
        }

        return form;
    }

    /// <summary>
    /// Filters ItemTable on Axis with the key escaped before quoting, and returns the Label of the
    /// first match, or an empty string when none match.
    /// </summary>
    private string LookupDescription(string key)
    {
        string description = string.Empty;

        System.Data.DataRow[] rows = ItemTable.Select("Axis = '" + SqlEscaper.Escape(key) + "'");

        if (rows.Length > 0)
        {
            description = ValueConverter.bpf(rows[0]["Label"]);
        }

        return description;
    }
}
