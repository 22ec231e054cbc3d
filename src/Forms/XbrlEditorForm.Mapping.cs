/*
 * Lets the user map spreadsheet columns to tagged items by right-clicking a column header, and
 * saves and restores those mappings as two toggle buttons switch between the grid and the entity
 * tree. A header's mapping lives in row 0 of its column header: Tag holds the mapped value and
 * Text holds the label. SnapshotMappings copies every sheet's mappings into cellLabels, keyed by
 * sheet name, and clears the headers before the tree is enabled. Turning the source toggle back on
 * runs ApplyMappings to write them back, then HighlightHeaders marks the headers. The two toggles
 * are kept mutually exclusive, and neither can be switched off by clicking it directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Docking;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using Telerik.WinControls.Data;
using System.Drawing;
using System.Threading; 

public sealed partial class XbrlEditorForm : RadForm
{
    /// <summary>
    /// Acts only on a right-click on a column header while filterToggleButton is on. Every menu
    /// item is enabled first, then any item whose Tag is already mapped on some column of the
    /// active sheet is disabled, so the menu cannot map one tag to two columns.
    /// </summary>
    private void OnSpreadCellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs args) 
    {
        if (args.Button == System.Windows.Forms.MouseButtons.Right && args.ColumnHeader && filterToggleButton.ToggleState == ToggleState.On) 
        {
            activeCell2 = spreadSheet.ActiveSheet.ColumnHeader.Cells[args.Row, args.Column];
            GetAbsoluteLocation(this);
            for (int itemIndex = 0; itemIndex < columnContextMenu.Items.Count; itemIndex++) 
            {
                columnContextMenu.Items[itemIndex].Enabled = true;
            }
            for (int column = 0; column < spreadSheet.ActiveSheet.ColumnCount; column++) 
            {
                string mappedTag = ValueConverter.AsString(spreadSheet.ActiveSheet.ColumnHeader.Cells[0, column].Tag);
                if (!(mappedTag == string.Empty)) {
                    // The bound Count - 1 skips the last menu item, so that item is never
                    // disabled.
                    for (int menuIndex = 0; menuIndex < columnContextMenu.Items.Count - 1; menuIndex++)
                    {
                        if (ValueConverter.AsString(columnContextMenu.Items[menuIndex].Tag) == mappedTag)
                        {
                            columnContextMenu.Items[menuIndex].Enabled = false;
                        }
                    }
                }
            }
            columnContextMenu.Show(System.Windows.Forms.Cursor.Position);
        }
    }

    /// <summary>
    /// activeCell2 is set by the right-click in OnSpreadCellClick, so a click with no prior header
    /// selection does nothing. The item whose tag matches the string-table entry clears the header,
    /// and every other item writes its own tag and text.
    /// </summary>
    private void OnMapMenuItemClick(object sender, System.EventArgs args) 
    {
        Telerik.WinControls.UI.RadMenuItem menuItem = sender as Telerik.WinControls.UI.RadMenuItem;
        if (activeCell2 != null) 
        {
            if (ValueConverter.AsString(menuItem.Tag) == StringTable.Get(2103621187)) 
            {
                ClearHeaderCell(activeCell2);
                return;
            }
            SetHeaderCell(activeCell2, ValueConverter.AsString(menuItem.Tag), menuItem.Text);
        }
    }

    /// <summary>
    /// Snapshotting first stores and clears the header mappings before the tree becomes usable.
    /// </summary>
    private void OnActivateTargetTree(object sender, System.EventArgs args) 
    {
        SnapshotMappings();
        entityTree.Enabled = true;
    }

    private void OnDeactivateTargetTree(object sender, System.EventArgs args) 
    {
        entityTree.Enabled = false;
    }

    /// <summary>
    /// Cancelling a switch to Off while this button has focus stops a direct click from turning it
    /// off, so it goes off only when the other toggle's handler sets it.
    /// </summary>
    private void OnSourceToggleChanging(object sender, Telerik.WinControls.UI.StateChangingEventArgs args) 
    {
        if (filterToggleButton.Focused && args.NewValue == ToggleState.Off) 
        {
            args.Cancel = true;
        }
    }

    private void OnTargetToggleChanging(object sender, Telerik.WinControls.UI.StateChangingEventArgs args) 
    {
        if (fullPathToggle.Focused && args.NewValue == ToggleState.Off) 
        {
            args.Cancel = true;
        }
    }

    /// <summary>
    /// The other toggle's handler is detached while its state is forced to Off. Otherwise
    /// OnSourceToggleChanged would run for that change as well.
    /// </summary>
    private void OnTargetToggleChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args) 
    {
        if (fullPathToggle.ToggleState == ToggleState.On) 
        {
            filterToggleButton.ToggleStateChanged -= new Telerik.WinControls.UI.StateChangedEventHandler(OnSourceToggleChanged);
            filterToggleButton.ToggleState = ToggleState.Off;
            filterToggleButton.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(OnSourceToggleChanged);
        }
    }

    private void OnSourceToggleChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs args) 
    {
        if (filterToggleButton.ToggleState == ToggleState.On) 
        {
            fullPathToggle.ToggleStateChanged -= new Telerik.WinControls.UI.StateChangedEventHandler(OnTargetToggleChanged);
            fullPathToggle.ToggleState = ToggleState.Off;
            fullPathToggle.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(OnTargetToggleChanged);
            // ApplyMappings returns false when nothing was restored, and in that case the headers
            // blink before being highlighted.
            HighlightHeaders(! ApplyMappings());
        }
    }

    private void OnScreenTipNeeded2(object sender, Telerik.WinControls.ScreenTipNeededEventArgs args) 
    {
        args.Delay = 50;
        Telerik.WinControls.UI.RadOffice2007ScreenTipElement screenTip = new Telerik.WinControls.UI.RadOffice2007ScreenTipElement();
        screenTip.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        screenTip.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        screenTip.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        screenTip.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        screenTip.CaptionLabel.Text = StringTable.Get(2103608968);
        screenTip.MainTextLabel.Text = string.Empty;
        screenTip.EnableCustomSize = false;
        args.Item.ScreenTip = screenTip;
    }

    /// <summary>
    /// Rebuilds cellLabels from scratch, adding an empty dictionary for any sheet with no mapped
    /// columns. A sheet name that appears twice keeps only the last sheet's entries.
    /// </summary>
    private void SnapshotMappings() 
    {
        cellLabels = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, string>>();
        for (int sheetIndex = 0; sheetIndex < spreadSheet.Sheets.Count; sheetIndex++) 
        {
            FarPoint.Win.Spread.SheetView sheet = spreadSheet.Sheets[sheetIndex];
            // Removes the yellow left by HighlightHeaders.
            sheet.ColumnHeader.Rows[0].ResetBackColor();
            System.Collections.Generic.Dictionary<int, string> columnMappings = new System.Collections.Generic.Dictionary<int, string>();
            for (int column = 0; column < sheet.Columns.Count; column++) 
            {
                string mappedTag = ValueConverter.AsString(sheet.ColumnHeader.Cells[0, column].Tag);
                if (mappedTag != string.Empty) 
                {
                    // The stored value is the tag, then a string-table separator, then the header
                    // text. ApplyMappings splits on '|' and reads the first two parts, so the tag
                    // and label come back intact only when that separator is '|' and neither part
                    // contains it.
                    columnMappings[column] = mappedTag + StringTable.Get(2103606251) + ValueConverter.AsString(sheet.ColumnHeader.Cells[0, column].Text);
                    ClearHeaderCell(sheet.ColumnHeader.Cells[0, column]);
                }
            }
            cellLabels[sheet.SheetName] = columnMappings;
        }
    }

    /// <summary>
    /// Skips any saved sheet name that no longer resolves to a sheet. For example, the stored entry
    /// "T|Label|x" restores tag "T" and text "Label" and ignores anything after the second part. An
    /// entry with no '|' is skipped and does not count toward the result.
    /// </summary>
    private bool ApplyMappings() 
    {
        bool applied = false;
        FarPoint.Win.Spread.SheetView sheet;
        System.Collections.Generic.Dictionary<int, string> columnMappings;
        string[] parts;
        foreach (string sheetName in cellLabels.Keys) 
        {
            sheet = spreadSheet.Sheets[sheetName];
            if (sheet != null) 
            {
                columnMappings = cellLabels[sheetName];
                foreach (int column in columnMappings.Keys) 
                {
                    string mapping = columnMappings[column];
                    char[] separators = new char[1];
                    separators[0] = '|';
                    parts = mapping.Split(separators);
                    if (parts.Length >= 2) 
                    {
                        SetHeaderCell(sheet.ColumnHeader.Cells[0, column], parts[0], parts[1]);
                        applied = true;
                    }
                }
            }
        }
        return applied;
    }

    /// <summary>
    /// Resets every property that SetHeaderCell sets, so a cleared header looks unmapped again.
    /// </summary>
    private void ClearHeaderCell(FarPoint.Win.Spread.Cell cell) 
    {
        cell.ResetText();
        cell.Tag = null;
        cell.ResetFont();
        cell.ResetForeColor();
        cell.ResetHorizontalAlignment();
        cell.ResetVerticalAlignment();
    }

    /// <summary>
    /// Mapped headers are drawn dark green, bold, and top-left aligned so they stand out from
    /// unmapped ones.
    /// </summary>
    private void SetHeaderCell(FarPoint.Win.Spread.Cell cell, string tag, string text) 
    {
        cell.Text = text;
        cell.Tag = tag;
        cell.ForeColor = System.Drawing.Color.DarkGreen;
        cell.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
        cell.HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
        cell.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Top;
    }

    /// <summary>
    /// With blink set, the active sheet's header row alternates five times, 200 ms apart. It is
    /// yellow on steps 0, 2 and 4, so it ends yellow, and the UI thread is blocked for about one
    /// second. DoEvents lets each color change paint before the sleep.
    /// </summary>
    private void HighlightHeaders(bool blink) 
    {
        if (blink) 
        {
            for (int step = 0; step < 5; step++) 
            {
                if (step % 2 == 0) 
                {
                    spreadSheet.ActiveSheet.ColumnHeader.Rows[0].BackColor = System.Drawing.Color.Yellow;
                }
                else 
                {
                    spreadSheet.ActiveSheet.ColumnHeader.Rows[0].ResetBackColor();
                }
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(200);
            }
        }
        // Every sheet's header row is left yellow whether or not it blinked.
        for (int sheetIndex = 0; sheetIndex < spreadSheet.Sheets.Count; sheetIndex++) 
        {
            spreadSheet.Sheets[sheetIndex].ColumnHeader.Rows[0].BackColor = System.Drawing.Color.Yellow;
        }
    }

    private void OnPlaceholderEvent(object sender, System.EventArgs args) {
    }

    private void OnHelpLinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs args) 
    {
        DetailsDialog dialog = new DetailsDialog();
        dialog.ShowDialog();
    }

    private void OnSecondPlaceholderEvent(object sender, System.EventArgs args) {
    }

    /// <summary>
    /// Pending changes are flushed before the repository is disabled. Reversing the two calls would
    /// disable the repository with changes still unsaved.
    /// </summary>
    private void OnAutoApplyChanged(object sender, System.EventArgs args) 
    {
        if (!autoApplyCheckBox.Checked) 
        {
            FlushPendingChanges();
        }
        DocumentRepository.SetEnabled(autoApplyCheckBox.Checked);
    }

    /// <summary>
    /// Runs the deferred filter reset only when the named tab is selected and a reset is pending.
    /// filterClearing is set before the filter value is emptied so the tree-selection handler,
    /// called here with null args, can tell this path apart. Clearing filterPending afterward makes
    /// the reset happen once.
    /// </summary>
    private void OnFormActivated(object sender, System.EventArgs args) 
    {
        this.Visible = true;
        if (documentTabStrip.SelectedTab.Name == StringTable.Get(2103627230) && filterPending) 
        {
            filterClearing = true;
            activeFilter.Value = string.Empty;
            OnTreeSelectionChanged(treeView, null);
            filterPending = false;
        }
    }
}
