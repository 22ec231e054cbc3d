/*
 * Links report cells to editor windows, shows a label that follows the cursor while dragging tree
 * nodes, keeps a back/forward history of tree nodes, exports a filtered copy of ItemTable to a
 * spreadsheet file, finds related DataRows through a parent/child relation, and builds mapped
 * copies of the item and hierarchy tables. Most methods read the shared ItemTable and
 * ColumnDefinitions tables, and filter them with Select expressions whose user-supplied parts go
 * through SqlEscaper.Escape. History state is navigationHistory plus historyIndex: PushHistory
 * appends and cuts off forward entries, OnNavigationClick moves the index, and ClearHistory resets
 * both. The drag label is shown by BeginNodeDrag, moved by UpdateDragLabel on each drag-over, and
 * hidden by dragTimer once no mouse button is held.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

public sealed partial class XbrlEditorForm : RadForm
{
    /// <summary>
    /// Fills in rowId and valueId when the caller passes them empty, by searching ItemTable, then
    /// opens or reuses an editor through OpenDocumentForm and passes it the entity, parent and
    /// member context. A visible editor is moved to the target row and brought forward; a hidden
    /// one is shown with this form as owner.
    /// </summary>
    public void OpenDetailWindow(ReportFactory.ReportType reportType, string elementName, string valueId, string entityText, string rowId, string formName, string parentName, string memberText)
    {
        // The wait cursor stays on through both table searches and the editor setup, and is set
        // back to the default at the end of the method.
        this.Cursor = Cursors.WaitCursor;

        DataRow elementRow, candidate;
        DataRow[] elementRows;
        DataRow valueRow;
        ColumnEditorForm editor;

        //获取选定的行
        if (rowId == string.Empty)
        {
            // Only the first matching element row is used; one of its columns then limits which
            // child rows under parentName qualify.
            elementRow = DocumentRepository.FindFirstRow(ItemTable, StringTable.Get(2103622507) + SqlEscaper.Escape(elementName) + StringTable.Get(2103574879));
            if (elementRow != null)
            {
                // The filter is made of five pieces: fixed fragments around the escaped parent
                // name and the escaped column value of elementRow, joined by string.Concat into
                // one Select expression.
                string[] filter = new string[5];
                filter[0] = StringTable.Get(2103599624);
                filter[1] = SqlEscaper.Escape(parentName);
                filter[2] = StringTable.Get(2103618435);
                filter[3] = SqlEscaper.Escape(ValueConverter.ToText(elementRow[StringTable.Get(2103631499)]));
                filter[4] = StringTable.Get(2103622524);
                foreach (DataRow row in ItemTable.Select(string.Concat(filter)))
                {
                    candidate = row;
                    // For CostCompliance only rows that pass IsComplianceItem qualify; every other
                    // report type skips this check, and CostAudit has its own check on the next
                    // test.
                    if (reportType != ReportFactory.ReportType.CostCompliance || CostRules.IsComplianceItem(ValueConverter.ToText(candidate[StringTable.Get(2103621839)])))
                    {
                        if (reportType != ReportFactory.ReportType.CostAudit || CostRules.IsAuditItem(ValueConverter.ToText(candidate[StringTable.Get(2103621839)])))
                        {
                            // When that column matches the fixed value and memberText names a
                            // member, the candidate is replaced by a lookup under the first member
                            // instead of parentName; for example ",A,B," trims to "A,B" and splits
                            // to "A".
                            if (ValueConverter.ToText(candidate[StringTable.Get(2103593603)]).ToLower() == StringTable.Get(2103617620))
                            {
                                if (memberText.Trim(new char[] { ',' }).Length > 0)
                                {
                                    candidate = DocumentRepository.FindFirstRow(ItemTable, StringTable.Get(2103599624) + SqlEscaper.Escape(memberText.Trim(new char[] { ',' }).Split(',')[0]) + StringTable.Get(2103618435) + SqlEscaper.Escape(ValueConverter.ToText(elementRow[StringTable.Get(2103631499)])) + StringTable.Get(2103622524));
                                }
                            }
                            // The replacement lookup can return null; the loop then stops and
                            // rowId stays empty.
                            if (candidate == null)
                                break;
                            // Only the first qualifying candidate is used, so rowId comes from the
                            // first row that passes the report-type checks.
                            rowId = ValueConverter.ToText(candidate[StringTable.Get(2103602831)]);
                            break;
                        }
                    }
                }
            }
        }

        //获取值选定的行
        if (valueId == string.Empty)
        {
            // valueId is searched for only in the two cost report types; for any other type an
            // empty valueId goes to OpenDocumentForm unchanged.
            if (reportType == ReportFactory.ReportType.CostCompliance || reportType == ReportFactory.ReportType.CostAudit)
            {
                // Unlike the rowId search, every row matching the element name is tried, in turn,
                // until a valueId is found.
                elementRows = ItemTable.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(elementName) + StringTable.Get(2103599985));
                foreach (DataRow row in elementRows)
                {
                    // The inner break leaves only the inner loop; this check skips the remaining
                    // element rows once valueId has been set.
                    if (row != null && valueId == string.Empty)
                    {
                        string[] filter = new string[5];
                        filter[0] = StringTable.Get(2103599624);
                        filter[1] = SqlEscaper.Escape(parentName);
                        filter[2] = StringTable.Get(2103618435);
                        filter[3] = SqlEscaper.Escape(ValueConverter.ToText(row[StringTable.Get(2103631499)]));
                        filter[4] = StringTable.Get(2103599985);
                        foreach (DataRow item in ItemTable.Select(string.Concat(filter)))
                        {
                            valueRow = item;
                            if (reportType != ReportFactory.ReportType.CostCompliance || CostRules.IsComplianceItem(ValueConverter.ToText(valueRow[StringTable.Get(2103621839)])))
                            {
                                if (reportType != ReportFactory.ReportType.CostAudit || CostRules.IsAuditItem(ValueConverter.ToText(valueRow[StringTable.Get(2103621839)])))
                                {
                                    if (ValueConverter.ToText(valueRow[StringTable.Get(2103593603)]).ToLower() == StringTable.Get(2103617620))
                                    {
                                        if (memberText.Trim(new char[] { ',' }).Length > 0)
                                        {
                                            valueRow = DocumentRepository.FindFirstRow(ItemTable, StringTable.Get(2103599624) + SqlEscaper.Escape(memberText.Trim(new char[] { ',' }).Split(',')[0]) + StringTable.Get(2103618435) + SqlEscaper.Escape(ValueConverter.ToText(row[StringTable.Get(2103631499)])) + StringTable.Get(2103622524));
                                        }
                                    }

                                    // A null replacement here moves on to the next child row
                                    // instead of stopping the search, unlike the rowId search
                                    // above.
                                    if (valueRow != null)
                                    {
                                        // valueId takes the same column that built the parent
                                        // filter, not the column that rowId is read from.
                                        valueId = ValueConverter.ToText(valueRow[StringTable.Get(2103631499)]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // OpenDocumentForm can return null; nothing is then opened, but the cursor is still reset
        // below.
        editor = OpenDocumentForm(valueId, elementName, formName, true);
        if (editor != null)
        {
            // Spaces and commas are trimmed from both ends before the two replacements run, and an
            // empty result falls back to a fixed entity name.
            entityText = entityText.Trim(new char[] { ' ', ',' }).Replace(StringTable.Get(2103595717), StringTable.Get(2103606950)).Replace(StringTable.Get(2103584325), StringTable.Get(2103596954));
            editor.EntityName = entityText == string.Empty ? StringTable.Get(2103602881) : entityText;
            editor.TargetRowId = rowId;
            editor.ParentName = parentName;
            editor.OpenedFromLink = true;
            editor.MemberText = memberText.Replace(StringTable.Get(2103599810), StringTable.Get(2103593171)).Trim(new char[] { ' ', ',' });
            // A visible editor already shows the document, so it only moves to TargetRowId, which
            // was set just above; calling Show again is kept for editors that are hidden.
            if (editor.Visible == true)
            {
                editor.NavigateToRow(editor.TargetRowId, editor.EntityName);
                editor.Activate();
                editor.BringToFront();
            }
            else
            {
                editor.Show(this);
            }
        }

        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Only the first hosted control is resized, so it always fills checkFlowPanel when the panel
    /// changes size.
    /// </summary>
    void OnContentPanelResize(Object sender, EventArgs e)
    {
        if (checkFlowPanel.Controls.Count > 0)
            checkFlowPanel.Controls[0].Size = checkFlowPanel.Size;
    }

    /// <summary>
    /// Closing any other dock window leaves the hosted content in place.
    /// </summary>
    void OnDockWindowClosed(object sender, DockWindowEventArgs e)
    {
        if (e.DockWindow == this.dockWindow)
            ClearAndHideContent();
    }

    /// <summary>
    /// The first hosted control is disposed before the collection is cleared, because Clear only
    /// removes controls and does not dispose them.
    /// </summary>
    public void ClearAndHideContent()
    {
        if (this.checkFlowPanel.Controls.Count > 0)
        {
            this.checkFlowPanel.Controls[0].Dispose();
            this.checkFlowPanel.Controls.Clear();
        }
        this.dockWindow.Hide();
    }

    void OnSelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
    {
        // Any change of the selected tab toggles the side panel.
        ToggleSidePanel();
    }

    /// <summary>
    /// Sets a 150 ms interval before delayTimer ticks, then starts it.
    /// </summary>
    void RestartHoverTimer()
    {
        delayTimer.Interval = 150;
        delayTimer.Start();
    }

    /// <summary>
    /// Only a left-button press starts a drag. DoDragDrop blocks until the drop ends, so the label
    /// update and dragTimer start run after it returns. delayTimer is stopped either way.
    /// </summary>
    void BeginNodeDrag(object sender, System.EventArgs e)
    {
        if (MouseButtons == System.Windows.Forms.MouseButtons.Left)
        {
            dragLabel.Visible = true;
            DoDragDrop(treeView.SelectedNode, DragDropEffects.Move);
            UpdateDragLabel();
            dragTimer.Start();
        }
        delayTimer.Stop();
    }

    /// <summary>
    /// Sets the label text for the current drag mode, then places it 10 pixels right of and below
    /// the cursor. In element mode with no cell address, the text joins the selected node of each
    /// tree, using empty text for trees with no selection; the full-path toggle adds the entity
    /// tree's node.
    /// </summary>
    void UpdateDragLabel()
    {
        if (activeTarget == DragMode.Element)
        {
            if (cellAddress == string.Empty)
            {
                if (fullPathToggle.ToggleState == ToggleState.On)
                    dragLabel.Text = StringTable.Get(2103622538) + treeView.SelectedNode.Text + StringTable.Get(2103622554) + (entityTree.SelectedNode != null ? entityTree.SelectedNode.Text : string.Empty) + StringTable.Get(2103622641) + (fourthLevelTree.SelectedNode != null ? fourthLevelTree.SelectedNode.Text : string.Empty) + StringTable.Get(2103622602) + (conceptTree.SelectedNode != null ? conceptTree.SelectedNode.Text : string.Empty) + StringTable.Get(2103622182) + (scaleTree.SelectedNode != null ? scaleTree.SelectedNode.Text : string.Empty) + StringTable.Get(2103622146);
                else
                    dragLabel.Text = StringTable.Get(2103622538) + treeView.SelectedNode.Text + StringTable.Get(2103622159) + (fourthLevelTree.SelectedNode != null ? fourthLevelTree.SelectedNode.Text : string.Empty) + StringTable.Get(2103622602) + (conceptTree.SelectedNode != null ? conceptTree.SelectedNode.Text : string.Empty) + StringTable.Get(2103622182) + (scaleTree.SelectedNode != null ? scaleTree.SelectedNode.Text : string.Empty) + StringTable.Get(2103622146);
            }
            else
                dragLabel.Text = StringTable.Get(2103622318) + cellAddress + StringTable.Get(2103622146);
        }
        else if (activeTarget == DragMode.Entity)
        {
            dragLabel.Text = entityTree.SelectedNode.Text;
        }
        else if (activeTarget == DragMode.FourthLevel)
        {
            dragLabel.Text = fourthLevelTree.SelectedNode.Text;
        }
        else if (activeTarget == DragMode.Concept)
        {
            dragLabel.Text = conceptTree.SelectedNode.Text;
        }
        else if (activeTarget == DragMode.Scale)
        {
            dragLabel.Text = scaleTree.SelectedNode.Text;
        }

        // The cursor position is in screen coordinates; subtracting the form's absolute location
        // turns it into a position inside the form for Top and Left.
        Point radPoint = GetAbsoluteLocation(this);

        dragLabel.Top = Cursor.Position.Y + 10 - radPoint.Y;
        dragLabel.Left = Cursor.Position.X + 10 - radPoint.X;
    }

    void OnDragTimerTick(object sender, System.EventArgs e)
    {
        // The tick polls the mouse state; once every button is up, it hides the label and stops
        // polling.
        if (MouseButtons == System.Windows.Forms.MouseButtons.None)
        {
            dragLabel.Visible = false;
            dragTimer.Stop();
        }
    }

    void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e)
    {
        // Drag-over fires again and again during a drag, so the label keeps following the cursor.
        UpdateDragLabel();
    }

    /// <summary>
    /// Both buttons are enabled first and then disabled at the ends. A Tag equal to the fixed value
    /// moves back; any other Tag moves forward.
    /// </summary>
    void OnNavigationClick(object sender, System.EventArgs e)
    {
        forwardButton.Enabled = true;
        backButton.Enabled = true;
        string direction = ValueConverter.ToText(((Telerik.WinControls.UI.RadButton)sender).Tag);
        RadTreeNode tn = null;
        if (direction == StringTable.Get(2103627420))
            historyIndex--;
        else
            historyIndex++;
        // With 3 entries at index 2, forward gives 3, which is clamped to 2 and disables forward;
        // at index 1, back gives 0 and disables back.
        if (historyIndex >= navigationHistory.Count - 1)
        {
            historyIndex = navigationHistory.Count - 1;
            forwardButton.Enabled = false;
        }
        if (historyIndex <= 0)
        {
            historyIndex = 0;
            backButton.Enabled = false;
        }
        tn = navigationHistory[historyIndex];
        // filterClearing is set before RevealNode runs for the stored node; a null entry leaves
        // the tree selection unchanged.
        filterClearing = true;
        if (tn != null)
        {
            RevealNode(tn);
        }
    }

    //添加到历史结点
    void PushHistory(RadTreeNode node)
    {
        // Any entries after the current position are dropped before the append, as in browser
        // history; for example, 5 entries at index 2 lose indices 3 and 4, and the append leaves 4
        // entries at index 3.
        if (navigationHistory.Count > 0)
        {
            if (historyIndex < navigationHistory.Count - 1 && historyIndex >= 0)
            {
                navigationHistory.RemoveRange(historyIndex + 1, navigationHistory.Count - (historyIndex + 1));
            }
        }
        navigationHistory.Add(node);
        historyIndex = navigationHistory.Count - 1;
        // Back is enabled even when this is the only entry; pressing it clamps the index to 0 and
        // disables back again.
        forwardButton.Enabled = false;
        backButton.Enabled = true;
    }

    public void ClearHistory()
    {
        // The index resets to 0 even though the list is now empty.
        navigationHistory.Clear();
        historyIndex = 0;
        forwardButton.Enabled = false;
        backButton.Enabled = false;
    }

    /// <summary>
    /// Builds a filtered copy of ItemTable, marks rows that have matching descendants, lays out the
    /// surviving rows as an indented sheet, saves it to a timestamped file in the temp folder and
    /// opens that file.
    /// </summary>
    public void ExportToExcel()
    {
        // The file name is the temp path, a fixed prefix, the current time in a fixed format and a
        // fixed extension, so repeated exports do not reuse one name.
        string fileName = Path.GetTempPath() + StringTable.Get(2103622387) + System.DateTime.Now.ToString(StringTable.Get(2103639593)) + StringTable.Get(2103622343);

        DataTable table = new DataTable();
        DataRow[] rows = null;
        string filter = string.Empty;

        // Working on a copy keeps the deletions and the added column out of ItemTable.
        table = ItemTable.Copy();

        // Each column definition adds one fragment built from its key; the last five characters
        // are then cut off before the closing fragment is appended, and that cut only runs when at
        // least one definition exists.
        for (int i = 0; i < ColumnDefinitions.Rows.Count; i++)
        {
            filter = filter + StringTable.Get(2103599775) + ValueConverter.ToText(ColumnDefinitions.Rows[i][StringTable.Get(2103592004)]) + StringTable.Get(2103622348);
        }
        if (filter.Length > 0)
        {
            filter = filter.Substring(0, filter.Length - 5);
        }
        filter += StringTable.Get(2103608610);

        // Deleted rows stay in Rows until AcceptChanges, and reading a field from one throws, so
        // each deletion pass is committed before the rows are scanned by index again.
        rows = table.Select(filter);
        for (int j = 0; j < rows.GetLength(0); j++)
        {
            rows[j].Delete();
        }
        table.AcceptChanges();

        // The new marker column starts false on every row; rows whose flag column is true also get
        // the bold/error column set.
        table.Columns.Add(StringTable.Get(2103608632), typeof(Boolean));
        for (int i = 0; i < table.Rows.Count; i++)
        {
            table.Rows[i][StringTable.Get(2103608632)] = false;

            if (ValueConverter.ToBoolean(table.Rows[i][StringTable.Get(2103599746)]))
            {
                table.Rows[i][StringTable.Get(2103599793)] = true;
            }
        }

        table.AcceptChanges();
        int found = 0;

        // For flagged rows not yet marked, the recursive count looks below the row's id; a nonzero
        // count marks it, and the recursion also marks each child whose subtree has a match.
        for (int i = 0; i < table.Rows.Count; i++)
        {
            if (ValueConverter.ToBoolean(table.Rows[i][StringTable.Get(2103617932)]) && ValueConverter.ToBoolean(table.Rows[i][StringTable.Get(2103608632)]) == false)
            {
                found = CountMatchingDescendants(table, ValueConverter.ToInt32(table.Rows[i][StringTable.Get(2103608585)]));
                if (found > 0)
                    table.Rows[i][StringTable.Get(2103608632)] = true;
            }
        }
        table.AcceptChanges();

        // A second filter selects the rows to remove once marking is done; only rows outside it
        // reach the sheet.
        rows = table.Select(StringTable.Get(2103608596));
        for (int j = 0; j < rows.GetLength(0); j++)
        {
            rows[j].Delete();
        }
        table.AcceptChanges();

        FarPoint.Win.Spread.FpSpread spread = new FarPoint.Win.Spread.FpSpread();
        spread.Sheets.Count = 1;
        SheetView sheet = spread.Sheets[0];
        sheet.Protect = false;
        // Rows are written in the order of this sort on the DefaultView, not in the table's own
        // order.
        table.DefaultView.Sort = StringTable.Get(2103608701);

        // Two rows are reserved for the title and header; the count grows later because each
        // level-0 row adds a blank row.
        sheet.Rows.Count = table.DefaultView.Count + 2;
        sheet.Rows[0].Font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
        sheet.Cells[0, 0].Value = ValueConverter.ToText(ReportInfoTable.Rows[0][StringTable.Get(2103621010)]);
        sheet.Cells[0, 0].ColumnSpan = 3;

        sheet.Rows[1].Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
        int col = 0;
        sheet.Cells[1, col].Value = StringTable.Get(2103621533);
        for (int i = 0; i < ColumnDefinitions.Rows.Count; i++)
        {
            sheet.Cells[1, ++col].Value = ValueConverter.ToText(ColumnDefinitions.Rows[i][StringTable.Get(2103608658)]);
        }
        sheet.Cells[1, ++col].Value = StringTable.Get(2103635461);
        sheet.Cells[1, ++col].Value = StringTable.Get(2103637477);
        // The span is set again once the column count is known; with 3 column definitions, col
        // ends at 5 (name, three values, two trailing columns), so the title spans 6 columns.
        sheet.Cells[0, 0].ColumnSpan = col + 1;

        int rowIndex = 2;
        int level;
        bool isError;
        DataRow unitRow;
        float fontSize;

        for (int i = 0; i < table.DefaultView.Count; i++)
        {
            col = 0;
            level = ValueConverter.ToInt32(table.DefaultView[i][StringTable.Get(2103602842)]);
            // A level-0 row leaves a blank row above it, so a level-0 first row lands at index 3,
            // not 2.
            if (level == 0)
                rowIndex++;

            if (sheet.Rows.Count < rowIndex + 1)
                sheet.Rows.Count = rowIndex + 1;

            isError = ValueConverter.ToBoolean(table.DefaultView[i][StringTable.Get(2103599793)]);

            // The indent is 8 per hierarchy level, so level 2 is indented 16.
            sheet.Cells[rowIndex, col].TextIndent = 8 * level;
            sheet.SetText(rowIndex, col, ValueConverter.ToText(table.DefaultView[i][StringTable.Get(2103602881)]));

            for (int j = 0; j < ColumnDefinitions.Rows.Count; j++)
            {
                // Each value comes from the column whose name is a fixed prefix plus the
                // definition's key, in the same order as the header row.
                sheet.SetText(rowIndex, ++col, ValueConverter.ToText(table.DefaultView[i][StringTable.Get(2103599756) + ValueConverter.ToText(ColumnDefinitions.Rows[j][StringTable.Get(2103592004)])]));
            }

            // When the unit lookup finds nothing, col still moves on so the last column stays
            // aligned with its header.
            unitRow = FindFirstRow(unitTable, StringTable.Get(2103608736) + SqlEscaper.Escape(ValueConverter.ToText(table.DefaultView[i][StringTable.Get(2103635461)])) + StringTable.Get(2103599985));
            if (unitRow != null)
                sheet.Cells[rowIndex, ++col].Value = ValueConverter.ToText(unitRow[StringTable.Get(2103603581)]);
            else
                col++;

            sheet.Cells[rowIndex, ++col].Value = ValueConverter.ToText(table.DefaultView[i][StringTable.Get(2103637477)]);

            // Font size drops by one per level and stops at 8.5: level 2 gives 10, level 4 gives
            // 8, which is raised to 8.5; rows flagged as errors are bold.
            fontSize = 12 - level;
            fontSize = fontSize < 8.5f ? 8.5f : fontSize;
            sheet.Rows[rowIndex].Font = new Font(FontFamily.GenericSansSerif, fontSize, isError ? FontStyle.Bold : FontStyle.Regular);
            rowIndex++;
        }

        // One width is set per written column: 400 for the name and 100 for each value column and
        // the two trailing columns.
        sheet.Columns[0].Width = 400;
        col = 0;
        for (int j = 0; j < ColumnDefinitions.Rows.Count; j++)
        {
            sheet.Columns[++col].Width = 100;
        }
        sheet.Columns[++col].Width = 100;
        sheet.Columns[++col].Width = 100;

        spread.SaveExcel(fileName);
        Notifier.OpenFile(fileName, false);
    }

    /// <summary>
    /// Returns the number of rows matching the first filter under parentId, plus the recursive
    /// counts of the child rows that the second filter selects under the same id; a child whose
    /// subtree count is nonzero gets the marker column set. For example, 2 direct matches and one
    /// child whose subtree has 3 return 5, and that child is marked. parentId is an int, so it is
    /// concatenated without escaping.
    /// </summary>
    public int CountMatchingDescendants(DataTable table, int parentId)
    {
        DataRow[] matches = null;
        DataRow[] children = null;

        matches = table.Select(StringTable.Get(2103608761) + parentId + StringTable.Get(2103608610));
        children = table.Select(StringTable.Get(2103608761) + parentId + StringTable.Get(2103608713));

        int found = 0;

        int total = 0;
        for (int i = 0; i < children.Length; i++)
        {
            found = CountMatchingDescendants(table, ValueConverter.ToInt32(children[i][StringTable.Get(2103608585)]));
            if (found > 0)
            {
                children[i][StringTable.Get(2103608632)] = true;
            }

            total += found;
        }

        return matches.Length + total;
    }

    void OnZoomChanged(object sender, System.EventArgs e)
    {
        // The trackbar value is used as an index into scaleFactors, so its range must stay inside
        // that array.
        spreadSheet.ZoomFactor = scaleFactors[zoomTrackBar.Value];
    }

    void OnZoomButtonClick(object sender, System.EventArgs e)
    {
        // The trackbar is placed 15 pixels left of previousButton and focused so it can be used at
        // once.
        zoomTrackBar.Left = previousButton.Left - 15;
        zoomTrackBar.Visible = true;
        zoomTrackBar.BringToFront();
        zoomTrackBar.Focus();
    }

    /// <summary>
    /// Looks up a pipe-separated name list in ParentRelations under a key built from the parent's
    /// and the row's names joined by a fixed separator, then scans the parent's children, which
    /// include the row itself. A sibling whose name is in the list and contains the fixed
    /// substring, compared in lower case, becomes firstRow; a sibling equal to the fixed name
    /// becomes secondRow. With no parent or an empty list, both outputs stay null.
    /// </summary>
    public void FindParentAndChildRows(DataRow row, out DataRow firstRow, out DataRow secondRow)
    {
        DataRow parentRow = row.GetParentRow(StringTable.Get(2103601437));
        firstRow = null;
        secondRow = null;
        if (parentRow == null)
        {
            return;
        }
        DataRow[] siblings = parentRow.GetChildRows(StringTable.Get(2103601437));
        string names = string.Empty;
        ParentRelations.TryGetValue(ValueConverter.ToText(parentRow[StringTable.Get(2103601203)]) + StringTable.Get(2103599866) + ValueConverter.ToText(row[StringTable.Get(2103601203)]), out names);
        if (ValueConverter.IsEmpty(names))
            return;
        string[] parts = names.Split('|');
        // Each sibling is checked against the list until its first equal part; the scan stops
        // early once both outputs are set, so if several siblings qualify for one output before
        // that, the later one wins.
        for (int i = 0; i < siblings.Length; i++)
        {
            for (int j = 0; j < parts.Length; j++)
            {
                if (parts[j] == ValueConverter.ToText(siblings[i][StringTable.Get(2103601203)]))
                {
                    if (parts[j].ToLower().Contains(StringTable.Get(2103608800)))
                    {
                        firstRow = siblings[i];
                        break;
                    }
                    if (parts[j] == StringTable.Get(2103608819))
                    {
                        secondRow = siblings[i];
                        break;
                    }
                    break;
                }
            }
            if (firstRow != null && secondRow != null)
                break;
        }
    }

    /// <summary>
    /// Scans the parent's children for two fixed names without any relation lookup; a missing
    /// parent or name leaves the matching output null, and a later duplicate overwrites an earlier
    /// one until both are found.
    /// </summary>
    public void FindSiblingRows(DataRow row, out DataRow firstRow, out DataRow secondRow)
    {
        DataRow parentRow = row.GetParentRow(StringTable.Get(2103601437));
        firstRow = null;
        secondRow = null;
        if (parentRow == null)
        {
            return;
        }
        DataRow[] siblings = parentRow.GetChildRows(StringTable.Get(2103601437));
        for (int i = 0; i < siblings.Length; i++)
        {
            if (ValueConverter.ToText(siblings[i][StringTable.Get(2103601203)]) == StringTable.Get(2103608796))
            {
                firstRow = siblings[i];
            }

            if (ValueConverter.ToText(siblings[i][StringTable.Get(2103601203)]) == StringTable.Get(2103608325))
            {
                secondRow = siblings[i];
            }

            if (firstRow != null && secondRow != null)
                break;
        }
    }

    /// <summary>
    /// Uses the same key scheme as FindParentAndChildRows, but with ChildRelations. A part equal to
    /// a sibling's name can set firstRow or fourthRow; a part that instead holds a sibling's name
    /// followed by the key separator points into that sibling's children, which can fill firstRow,
    /// secondRow and thirdRow.
    /// </summary>
    public void FindRelatedRows(DataRow row, out DataRow firstRow, out DataRow secondRow, out DataRow thirdRow, out DataRow fourthRow)
    {
        firstRow = null;
        secondRow = null;
        thirdRow = null;
        fourthRow = null;

        DataRow parentRow = row.GetParentRow(StringTable.Get(2103601437));
        if (parentRow == null)
        {
            return;
        }

        DataRow[] siblings = parentRow.GetChildRows(StringTable.Get(2103601437));

        string names = string.Empty;
        ChildRelations.TryGetValue(ValueConverter.ToText(parentRow[StringTable.Get(2103601203)]) + StringTable.Get(2103599866) + ValueConverter.ToText(row[StringTable.Get(2103601203)]), out names);
        if (ValueConverter.IsEmpty(names))
            return;
        string[] parts = names.Split('|');
        for (int i = 0; i < siblings.Length; i++)
        {
            for (int j = 0; j < parts.Length; j++)
            {
                // An exact match always breaks out of the parts loop, so the containment test
                // below is never reached for that sibling.
                if (parts[j] == ValueConverter.ToText(siblings[i][StringTable.Get(2103601203)]))
                {
                    if (parts[j] == StringTable.Get(2103608423))
                    {
                        firstRow = siblings[i];
                        break;
                    }
                    if (parts[j] == StringTable.Get(2103608386))
                    {
                        fourthRow = siblings[i];
                        break;
                    }
                    break;
                }
                // The child search runs only while firstRow is still null, and it stops the parts
                // loop for this sibling whether or not a child matched.
                if (parts[j].Contains(ValueConverter.ToText(siblings[i][StringTable.Get(2103601203)]) + StringTable.Get(2103599866)) && firstRow == null)
                {
                    DataRow[] children = siblings[i].GetChildRows(StringTable.Get(2103601437));

                    for (int k = 0; k < children.Length; k++)
                    {
                        if (ValueConverter.ToText(children[k][StringTable.Get(2103601203)]) == StringTable.Get(2103608480))
                        {
                            firstRow = children[k];
                        }
                        else if (ValueConverter.ToText(children[k][StringTable.Get(2103601203)]) == StringTable.Get(2103608448))
                        {
                            secondRow = children[k];
                        }
                        else if (ValueConverter.ToText(children[k][StringTable.Get(2103601203)]) == StringTable.Get(2103608551))
                        {
                            thirdRow = children[k];
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Several rows can share the id; the first row's path is the default, but the first row whose
    /// other column differs from the fixed value is preferred. No node found for the path means
    /// nothing is revealed.
    /// </summary>
    public void SelectNodeForRow(int rowId)
    {
        DataRow[] dataRows;
        dataRows = ItemTable.Select(StringTable.Get(2103622425) + rowId);
        if (dataRows.Length > 0)
        {
            string path = ValueConverter.ToText(dataRows[0][StringTable.Get(2103599849)]);
            if (dataRows.Length > 1)
            {
                for (int i = 0; i < dataRows.Length; i++)
                {
                    if (ValueConverter.ToText(dataRows[i][StringTable.Get(2103627304)]) != StringTable.Get(2103621855))
                    {
                        path = ValueConverter.ToText(dataRows[i][StringTable.Get(2103599849)]);
                        break;
                    }
                }
            }

            RadTreeNode node = FindNodeByPath(path);
            if (node == null)
                return;
            RevealNode(node);
        }
    }

    /// <summary>
    /// Returns a renamed copy of ItemTable in which four generic columns exist. With a column
    /// suffix, the suffixed columns are renamed in the copy only; otherwise empty columns are added
    /// and the flag column is bool.
    /// </summary>
    private DataTable BuildTreeTable(bool skipMapping, DataTable hierarchy)
    {
        DataTable result = ItemTable.Copy();
        result.TableName = StringTable.Get(2103621399);
        if (columnSuffix != string.Empty)
        {
            result.Columns[StringTable.Get(2103599756) + columnSuffix].ColumnName = StringTable.Get(2103608512);
            result.Columns[StringTable.Get(2103601561) + columnSuffix].ColumnName = StringTable.Get(2103608532);
            result.Columns[StringTable.Get(2103592414) + columnSuffix].ColumnName = StringTable.Get(2103609133);
            result.Columns[StringTable.Get(2103599775) + columnSuffix].ColumnName = StringTable.Get(2103609093);
        }
        else
        {
            result.Columns.Add(StringTable.Get(2103608512));
            result.Columns.Add(StringTable.Get(2103608532));
            result.Columns.Add(StringTable.Get(2103609133));
            result.Columns.Add(StringTable.Get(2103609093), typeof(bool));
        }

        if (!skipMapping)
        {
            // Unless mapping is skipped, each source row whose ActiveKey flag is true writes its
            // value into the matching result rows that are not yet flagged; the flag check keeps a
            // later source from overwriting an earlier one.
            DataRow[] activeRows = ItemTable.Select(StringTable.Get(2103609112) + ActiveKey + StringTable.Get(2103609258));
            List<int> changedIds = new List<int>();
            DataRow sourceRow;
            DataRow[] targets;
            for (int i = 0; i < activeRows.Length; i++)
            {
                sourceRow = activeRows[i];
                if (ValueConverter.ToBoolean(sourceRow[StringTable.Get(2103599775) + ActiveKey]))
                {
                    targets = result.Select(StringTable.Get(2103599624) + SqlEscaper.Escape(ValueConverter.ToText(sourceRow[StringTable.Get(2103601203)])) + StringTable.Get(2103609269) + SqlEscaper.Escape(ValueConverter.ToText(sourceRow[StringTable.Get(2103601172)])) + StringTable.Get(2103599985));
                    for (int j = 0; j < targets.Length; j++)
                    {
                        if (!ValueConverter.ToBoolean(targets[j][StringTable.Get(2103609093)]))
                        {
                            targets[j].BeginEdit();
                            changedIds.Add(ValueConverter.ToInt32(targets[j][StringTable.Get(2103602831)]));
                            // Each mapped row gets a fresh Guid string, so no two mapped rows
                            // share that value.
                            targets[j][StringTable.Get(2103608532)] = Guid.NewGuid().ToString();
                            targets[j][StringTable.Get(2103608512)] = ValueConverter.ToNumber(sourceRow[StringTable.Get(2103599756) + ActiveKey]);
                            targets[j][StringTable.Get(2103609093)] = true;
                            targets[j].EndEdit();
                        }
                    }
                }
            }

            // Propagation runs only after every mapping edit, once per changed id, against the
            // copy and the hierarchy passed in; AcceptChanges then commits all edits.
            for (int i = 0; i < changedIds.Count; i++)
            {
                PropagateRow(changedIds[i], result, StringTable.Get(2103621399), hierarchy);
            }
            result.AcceptChanges();
        }
        return result;
    }

    /// <summary>
    /// Returns HierarchyTable itself, not a copy, when mapping is skipped or the option flag is
    /// set, so a caller's edits in that case change the shared table. Otherwise rows tagged with
    /// columnSuffix are retagged with the tree table's name in a copy.
    /// </summary>
    private DataTable BuildHierarchyTable(bool skipMapping, DataTable source)
    {
        DataTable result = HierarchyTable;
        if (!skipMapping && !ValueConverter.ToBoolean(OptionsTable.Rows[0][StringTable.Get(2103609235)]))
        {
            result = HierarchyTable.Copy();
            for (int i = 0; i < result.Rows.Count; i++)
            {
                if (ValueConverter.ToText(result.Rows[i][StringTable.Get(2103609318)]) == columnSuffix)
                {
                    result.Rows[i][StringTable.Get(2103609318)] = StringTable.Get(2103621399);
                }
            }

            // One helper editor, owned by this form, serves every call below; its caption, name
            // and note are set to the source row's values before each call.
            ColumnEditorForm editor = new ColumnEditorForm(true, this, string.Empty, string.Empty, StringTable.Get(2103621399));
            DataRow[] sourceRows = result.Select(StringTable.Get(2103609334) + SqlEscaper.Escape(ActiveKey) + StringTable.Get(2103599985));
            List<string[]> pending = new List<string[]>();
            DataRow sourceRow;
            DataRow[] matches;
            for (int i = 0; i < sourceRows.Length; i++)
            {
                sourceRow = sourceRows[i];
                matches = result.Select(StringTable.Get(2103608837) + SqlEscaper.Escape(ValueConverter.ToText(sourceRow[StringTable.Get(2103601203)]))
                    + StringTable.Get(2103601252) + SqlEscaper.Escape(ActiveKey)
                    + StringTable.Get(2103601155) + SqlEscaper.Escape(ValueConverter.ToText(sourceRow[StringTable.Get(2103637185)]))
                    + StringTable.Get(2103609269) + SqlEscaper.Escape(ValueConverter.ToText(sourceRow[StringTable.Get(2103601172)]))
                    + StringTable.Get(2103601276) + SqlEscaper.Escape(ValueConverter.ToText(sourceRow[StringTable.Get(2103608933)]))
                    + StringTable.Get(2103599985));
                for (int j = 0; j < matches.Length; j++)
                {
                    // Ids and source fields are kept so that totals are recalculated in a second
                    // pass, after all records have been created or found.
                    pending.Add(new string[]
                    {
                        ValueConverter.ToText(matches[j][StringTable.Get(2103602831)]),
                        ValueConverter.ToText(sourceRow[StringTable.Get(2103637233)]),
                        ValueConverter.ToText(sourceRow[StringTable.Get(2103637185)]),
                        ValueConverter.ToText(sourceRow[StringTable.Get(2103608933)])
                    });
                    editor.ItemCaption = editor.ItemName = ValueConverter.ToText(sourceRow[StringTable.Get(2103637233)]);
                    editor.ItemNote = ValueConverter.ToText(sourceRow[StringTable.Get(2103637185)]);
                    editor.GetOrCreateRecord(ValueConverter.ToInt32(matches[j][StringTable.Get(2103602831)]), result, ValueConverter.ToText(sourceRow[StringTable.Get(2103601203)]), ValueConverter.ToText(matches[j][StringTable.Get(2103601172)]), ValueConverter.ToText(sourceRow[StringTable.Get(2103608933)]), sourceRow[StringTable.Get(2103601313)], sourceRow[StringTable.Get(2103637477)], sourceRow[StringTable.Get(2103635461)]);
                }
            }

            for (int k = 0; k < pending.Count; k++)
            {
                editor.ItemCaption = editor.ItemName = pending[k][1];
                editor.ItemNote = pending[k][2];
                editor.RecalculateTotals(ValueConverter.ToInt32(pending[k][0]), ItemTable, result, StringTable.Get(2103621399), pending[k][3]);
            }
            result.AcceptChanges();
        }
        return result;
    }

    /// <summary>
    /// For each label pair, when any source row carries a flag for a column definition, target rows
    /// with an empty value there get 0 and the flag. BeginLoadData and EndLoadData wrap these bulk
    /// edits, and RecalculateRow runs afterwards for each changed id; a row changed for several
    /// columns is recalculated once per entry.
    /// </summary>
    private void LoadRelatedData(DataTable table)
    {
        labelLookup = LookupTables.BuildMapA();
        table.BeginLoadData();
        List<int> changedIds = new List<int>();
        DataRow[] sourceRows, targetRows;
        string suffix;
        bool hasValue;
        foreach (KeyValuePair<string, string> pair in labelLookup)
        {
            sourceRows = table.Select(StringTable.Get(2103600011) + SqlEscaper.Escape(pair.Value) + StringTable.Get(2103599985));
            targetRows = table.Select(StringTable.Get(2103600011) + SqlEscaper.Escape(pair.Key) + StringTable.Get(2103608949));
            for (int i = 0; i < ColumnDefinitions.Rows.Count; i++)
            {
                suffix = ValueConverter.ToText(ColumnDefinitions.Rows[i][StringTable.Get(2103592004)]);
                hasValue = false;
                for (int j = 0; j < sourceRows.Length; j++)
                {
                    if (ValueConverter.ToBoolean(sourceRows[j][StringTable.Get(2103599775) + suffix]))
                    {
                        hasValue = true;
                        break;
                    }
                }
                if (hasValue)
                {
                    for (int k = 0; k < targetRows.Length; k++)
                    {
                        if (ValueConverter.IsEmpty(targetRows[k][StringTable.Get(2103599756) + suffix]))
                        {
                            targetRows[k][StringTable.Get(2103599756) + suffix] = 0;
                            targetRows[k][StringTable.Get(2103599775) + suffix] = true;
                            changedIds.Add(ValueConverter.ToInt32(targetRows[k][StringTable.Get(2103602831)]));
                        }
                    }
                }
            }
        }
        table.EndLoadData();

        for (int i = 0; i < changedIds.Count; i++)
        {
            RecalculateRow(changedIds[i], table, string.Empty);
        }
        table.AcceptChanges();
    }

    /// <summary>
    /// Adds one menu item per column definition, taking the text and value from two columns, then a
    /// final item with fixed text and value; all share OnMapMenuItemClick. Nothing is cleared
    /// first, so a second call adds duplicate items.
    /// </summary>
    private void BuildContextMenu()
    {
        DataRow row;
        RadMenuItem item;
        for (int i = 0; i < ColumnDefinitions.Rows.Count; i++)
        {
            row = ColumnDefinitions.Rows[i];
            item = new RadMenuItem(ValueConverter.ToText(row[StringTable.Get(2103601547)]), ValueConverter.ToText(row[StringTable.Get(2103601589)]));
            item.Click += new EventHandler(OnMapMenuItemClick);
            columnContextMenu.Items.Add(item);
        }
        RadMenuItem allItem = new RadMenuItem(StringTable.Get(2103608963), StringTable.Get(2103621187));
        allItem.Click += new EventHandler(OnMapMenuItemClick);
        columnContextMenu.Items.Add(allItem);
    }
}
