/*
 * Displays a DataTable of report rows in a read-only, filterable grid and lets the user act on
 * them from a bottom button panel. If the owner form is an XbrlEditorForm, it receives the form's
 * requests: navigation on double-click, docking, reopening the report and clearing content on
 * close. Export copies the bound rows into a spreadsheet and saves it as an Excel file. Closing
 * only hides the form, so one instance can be shown again and rebound through BindData.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using CellHorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment;
using FpSpread = FarPoint.Win.Spread.FpSpread;
using SheetView = FarPoint.Win.Spread.SheetView;

public sealed class GridReportForm : RadForm
{
    private IContainer components;
    private RadPanel gridPanel;
    private RadGridView reportGrid;
    private RadPanel buttonPanel;
    private RadLabel hintLinkLabel;
    private RadButton closeButton;
    private RadButton dockButton;
    private RadButton showReportButton;
    private RadButton exportButton;
    private RadLabel hintLabel;
    /// <summary>
    /// Read only in OnFormLoad, where it decides whether the hint labels, dock and show-report
    /// buttons and double-click navigation are enabled.
    /// </summary>
    private bool isInteractive;
    /// <summary>
    /// Null when the owner is not an XbrlEditorForm; the close, dock, show-report and double-click
    /// handlers check for null before using it.
    /// </summary>
    private XbrlEditorForm editorForm;
    private ReportFactory.ReportType reportType;
    /// <summary>
    /// Next sheet row to write during export; reset to 5 on each export so data rows start below
    /// header rows 0 to 4.
    /// </summary>
    private int exportRow;
    private DataTable reportTable = new DataTable();
    /// <summary>
    /// Reused across exports; its sheets are cleared at the start of each export.
    /// </summary>
    private FpSpread spread = new FpSpread();
    private SaveFileDialog saveFileDialog = new SaveFileDialog();
    public GridReportForm(DataTable table, bool interactive, Form owner, ReportFactory.ReportType type)
    {
        InitializeComponent();
        reportTable = table;
        isInteractive = interactive;
        editorForm = owner as XbrlEditorForm;
        reportType = type;
        dockButton.ToolTipTextNeeded += delegate (object tipSender, ToolTipTextNeededEventArgs tipArgs)
        {
            tipArgs.ToolTipText = StringTable.ku(2103677343);
        };
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds ten grid columns, of which only the first four are visible. CellFormatting rebuilds
    /// button children in two columns: an open-file button from item 11 when that path exists, and
    /// copy buttons for items 1 and 3. Export writes a title, two info rows and a column header,
    /// then one row per table row. It widens columns 1 and 2 to at least 350 and names the file
    /// from the owner's output format, detail level, report type and current time.
    /// </summary>
    private void InitializeComponent()
    {
        GridViewTextBoxColumn numberColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn titleColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn messageColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn actionsColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn fileColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn orderColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn elementColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn sectionColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn linkColumn = new GridViewTextBoxColumn();
        GridViewTextBoxColumn contextColumn = new GridViewTextBoxColumn();
        gridPanel = new RadPanel();
        reportGrid = new RadGridView();
        buttonPanel = new RadPanel();
        hintLabel = new RadLabel();
        exportButton = new RadButton();
        showReportButton = new RadButton();
        dockButton = new RadButton();
        hintLinkLabel = new RadLabel();
        closeButton = new RadButton();
        ((ISupportInitialize)gridPanel).BeginInit();
        gridPanel.SuspendLayout();
        ((ISupportInitialize)reportGrid).BeginInit();
        ((ISupportInitialize)reportGrid.MasterTemplate).BeginInit();
        ((ISupportInitialize)buttonPanel).BeginInit();
        buttonPanel.SuspendLayout();
        ((ISupportInitialize)hintLabel).BeginInit();
        ((ISupportInitialize)exportButton).BeginInit();
        ((ISupportInitialize)showReportButton).BeginInit();
        ((ISupportInitialize)dockButton).BeginInit();
        ((ISupportInitialize)hintLinkLabel).BeginInit();
        ((ISupportInitialize)closeButton).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        SuspendLayout();
        gridPanel.Controls.Add(reportGrid);
        gridPanel.Dock = DockStyle.Fill;
        gridPanel.Location = new Point(0, 0);
        gridPanel.Name = StringTable.ku(2103600136);
        gridPanel.Size = new Size(842, 484);
        gridPanel.TabIndex = 0;
        gridPanel.Text = StringTable.ku(2103600136);
        reportGrid.AutoSizeRows = true;
        reportGrid.BackColor = Color.FromArgb(191, 219, 255);
        reportGrid.Cursor = Cursors.Default;
        reportGrid.Dock = DockStyle.Fill;
        reportGrid.Font = new Font(StringTable.ku(2103603341), 8f);
        reportGrid.ForeColor = Color.Black;
        reportGrid.ImeMode = ImeMode.NoControl;
        reportGrid.Location = new Point(0, 0);
        reportGrid.MasterTemplate.AllowAddNewRow = false;
        reportGrid.MasterTemplate.AllowCellContextMenu = false;
        reportGrid.MasterTemplate.AllowDeleteRow = false;
        reportGrid.MasterTemplate.AllowEditRow = false;
        reportGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        numberColumn.EnableExpressionEditor = false;
        numberColumn.FieldName = StringTable.ku(2103594645);
        numberColumn.FormatString = string.Empty;
        numberColumn.HeaderText = StringTable.ku(2103634991);
        numberColumn.MaxWidth = 35;
        numberColumn.MinWidth = 35;
        numberColumn.Name = StringTable.ku(2103635408);
        numberColumn.Width = 35;
        titleColumn.FieldName = StringTable.ku(2103593328);
        titleColumn.HeaderText = StringTable.ku(2103635003);
        titleColumn.Name = StringTable.ku(2103593328);
        titleColumn.Width = 284;
        messageColumn.EnableExpressionEditor = false;
        messageColumn.FieldName = StringTable.ku(2103594711);
        messageColumn.FormatString = string.Empty;
        messageColumn.HeaderText = StringTable.ku(2103678568);
        messageColumn.Multiline = true;
        messageColumn.Name = StringTable.ku(2103678587);
        messageColumn.Width = 390;
        messageColumn.WrapText = true;
        actionsColumn.HeaderText = StringTable.ku(2103678538);
        actionsColumn.Name = StringTable.ku(2103678551);
        actionsColumn.Width = 116;
        fileColumn.FieldName = StringTable.ku(2103593285);
        fileColumn.FormatString = string.Empty;
        fileColumn.HeaderText = StringTable.ku(2103678556);
        fileColumn.IsVisible = false;
        fileColumn.Name = StringTable.ku(2103593285);
        fileColumn.Width = 46;
        orderColumn.EnableExpressionEditor = false;
        orderColumn.FieldName = StringTable.ku(2103593253);
        orderColumn.HeaderText = StringTable.ku(2103593253);
        orderColumn.IsVisible = false;
        orderColumn.Name = StringTable.ku(2103593253);
        orderColumn.Width = 47;
        elementColumn.EnableExpressionEditor = false;
        elementColumn.FieldName = StringTable.ku(2103594730);
        elementColumn.FormatString = string.Empty;
        elementColumn.HeaderText = StringTable.ku(2103678643);
        elementColumn.IsVisible = false;
        elementColumn.Name = StringTable.ku(2103599993);
        elementColumn.Width = 161;
        sectionColumn.FieldName = StringTable.ku(2103602831);
        sectionColumn.FormatString = string.Empty;
        sectionColumn.HeaderText = StringTable.ku(2103602831);
        sectionColumn.IsVisible = false;
        sectionColumn.Name = StringTable.ku(2103602831);
        sectionColumn.Width = 32;
        linkColumn.FieldName = StringTable.ku(2103593230);
        linkColumn.FormatString = string.Empty;
        linkColumn.HeaderText = StringTable.ku(2103678652);
        linkColumn.IsVisible = false;
        linkColumn.Name = StringTable.ku(2103593230);
        linkColumn.Width = 46;
        contextColumn.FieldName = StringTable.ku(2103593240);
        contextColumn.FormatString = string.Empty;
        contextColumn.HeaderText = StringTable.ku(2103593240);
        contextColumn.IsVisible = false;
        contextColumn.Name = StringTable.ku(2103593240);
        contextColumn.Width = 47;
        GridViewColumnCollection gridColumns = reportGrid.MasterTemplate.Columns;
        GridViewDataColumn[] columnArray = new GridViewDataColumn[10];
        columnArray[0] = numberColumn;
        columnArray[1] = titleColumn;
        columnArray[2] = messageColumn;
        columnArray[3] = actionsColumn;
        columnArray[4] = fileColumn;
        columnArray[5] = orderColumn;
        columnArray[6] = elementColumn;
        columnArray[7] = sectionColumn;
        columnArray[8] = linkColumn;
        columnArray[9] = contextColumn;
        gridColumns.AddRange(columnArray);
        reportGrid.MasterTemplate.EnableAlternatingRowColor = true;
        reportGrid.MasterTemplate.EnableFiltering = true;
        reportGrid.Name = StringTable.ku(2103678605);
        reportGrid.RightToLeft = RightToLeft.No;
        reportGrid.RootElement.ForeColor = Color.Black;
        reportGrid.Size = new Size(842, 484);
        reportGrid.TabIndex = 0;
        reportGrid.Text = StringTable.ku(2103602420);
        reportGrid.ToolTipTextNeeded += delegate (object tipSender, ToolTipTextNeededEventArgs tipArgs)
        {
            GridDataCellElement cell = tipSender as GridDataCellElement;
            if (cell != null)
            {
                tipArgs.ToolTipText = cell.Text;
            }
        };
        reportGrid.CellFormatting += delegate (object cellSender, CellFormattingEventArgs cellArgs)
        {
            string filePath = string.Empty;
            string copyText = string.Empty;
            string copyValue = string.Empty;
            if (cellArgs.Column == null)
            {
                return;
            }
            cellArgs.Row.MinHeight = 50;
            DataRowView rowView = cellArgs.Row.DataBoundItem as DataRowView;
            if (rowView == null)
            {
                return;
            }
            if (cellArgs.Column.Name == StringTable.ku(2103593285))
            {
                RadButtonElement openButton = new RadButtonElement();
                cellArgs.CellElement.Children.Clear();
                filePath = string.Empty;
                filePath = rowView.Row.ItemArray[11].ToString();
                if (File.Exists(filePath))
                {
                    if (cellArgs.CellElement.Children.Count <= 1)
                    {
                        openButton.MouseEnter += delegate (object hovered, EventArgs hoverArgs)
                        {
                            reportGrid.Cursor = Cursors.Hand;
                            RadButtonElement button = hovered as RadButtonElement;
                            if (ValueConverter.bpf(button.Tag).Contains(StringTable.ku(2103677760)))
                            {
                                button.ForeColor = Color.Red;
                                button.Font = new Font(button.Font, FontStyle.Regular);
                            }
                        };
                        openButton.MouseLeave += OnOpenFileButtonMouseLeave;
                        openButton.Click += delegate (object clicked, EventArgs clickArgs)
                        {
                            RadButtonElement button = (RadButtonElement)clicked;
                            string path = button.Tag.ToString();
                            if (path != string.Empty)
                            {
                                Process.Start(path);
                            }
                        };
                        cellArgs.CellElement.Children.Add(openButton);
                        openButton.Text = StringTable.ku(2103677748);
                        openButton.Tag = filePath;
                        cellArgs.CellElement.ForeColor = Color.Black;
                        openButton.AutoSize = false;
                        openButton.Size = new Size(TextRenderer.MeasureText(cellArgs.CellElement.Text, cellArgs.CellElement.Font).Width + 20, 20);
                        openButton.TextAlignment = ContentAlignment.MiddleLeft;
                        openButton.ButtonFillElement.NumberOfColors = 1;
                        openButton.ForeColor = Color.Blue;
                        openButton.NotifyParentOnMouseInput = true;
                        openButton.BorderElement.Visibility = ElementVisibility.Collapsed;
                    }
                    else
                    {
                        for (int i = 0; i < cellArgs.CellElement.Children.Count; i++)
                        {
                            if (cellArgs.CellElement.Children[i] is RadButtonElement)
                            {
                                cellArgs.CellElement.Children.RemoveAt(i);
                                break;
                            }
                        }
                        cellArgs.CellElement.Text = string.Empty;
                    }
                }
                else
                {
                    for (int i = 0; i < cellArgs.CellElement.Children.Count; i++)
                    {
                        if (cellArgs.CellElement.Children[i] is RadButtonElement)
                        {
                            cellArgs.CellElement.Children.RemoveAt(i);
                            break;
                        }
                    }
                    cellArgs.CellElement.Text = string.Empty;
                }
            }
            else if (cellArgs.Column.Name == StringTable.ku(2103678551))
            {
                RadButtonElement copyButton = new RadButtonElement();
                cellArgs.CellElement.Children.Clear();
                copyText = string.Empty;
                copyText = rowView.Row.ItemArray[1].ToString();
                if (copyText != string.Empty)
                {
                    copyButton.MouseHover += OnCopyButtonMouseHover;
                    copyButton.MouseLeave += delegate (object left, EventArgs leaveArgs)
                    {
                        reportGrid.Cursor = Cursors.Default;
                        RadButtonElement button = left as RadButtonElement;
                        button.ForeColor = Color.Blue;
                        button.Font = new Font(button.Font, FontStyle.Underline);
                    };
                    copyButton.Click += OnCopyClicked;
                    cellArgs.CellElement.Children.Add(copyButton);
                    copyButton.Text = StringTable.ku(2103677718);
                    copyButton.Tag = copyText;
                    cellArgs.CellElement.ForeColor = Color.Black;
                    copyButton.AutoSize = false;
                    copyButton.Size = new Size(120, 18);
                    copyButton.TextAlignment = ContentAlignment.MiddleLeft;
                    copyButton.ButtonFillElement.NumberOfColors = 1;
                    copyButton.ForeColor = Color.Blue;
                    copyButton.NotifyParentOnMouseInput = true;
                    copyButton.BorderElement.Visibility = ElementVisibility.Collapsed;
                }
                RadButtonElement copyValueButton = new RadButtonElement();
                copyValue = string.Empty;
                copyValue = rowView.Row.ItemArray[3].ToString();
                if (!(copyValue == string.Empty))
                {
                    copyValueButton.MouseHover += OnCopyValueButtonMouseHover;
                    copyValueButton.MouseLeave += delegate (object left, EventArgs leaveArgs)
                    {
                        reportGrid.Cursor = Cursors.Default;
                        RadButtonElement button = left as RadButtonElement;
                        button.ForeColor = Color.Blue;
                        button.Font = new Font(button.Font, FontStyle.Underline);
                    };
                    copyValueButton.Click += delegate (object clicked, EventArgs clickArgs)
                    {
                        RadButtonElement button = (RadButtonElement)clicked;
                        Clipboard.Clear();
                        string text = button.Tag.ToString();
                        if (text != string.Empty)
                        {
                            Clipboard.SetText(text);
                        }
                    };
                    cellArgs.CellElement.Children.Add(copyValueButton);
                    copyValueButton.Text = StringTable.ku(2103677806);
                    copyValueButton.Tag = copyValue;
                    cellArgs.CellElement.ForeColor = Color.Black;
                    copyValueButton.AutoSize = false;
                    copyValueButton.Size = new Size(120, 18);
                    copyValueButton.Location = new Point(0, 25);
                    copyValueButton.TextAlignment = ContentAlignment.MiddleLeft;
                    copyValueButton.ButtonFillElement.NumberOfColors = 1;
                    copyValueButton.ForeColor = Color.Blue;
                    copyValueButton.NotifyParentOnMouseInput = true;
                    copyValueButton.BorderElement.Visibility = ElementVisibility.Collapsed;
                }
            }
        };
        reportGrid.ViewRowFormatting += delegate (object rowSender, RowFormattingEventArgs rowArgs)
        {
            rowArgs.RowElement.Padding = new Padding(1, 2, 1, 2);
            if (rowArgs.RowElement.Children.Count > 2)
            {
                rowArgs.RowElement.Children[2].Padding = new Padding(1, 5, 1, 5);
            }
        };
        reportGrid.RowFormatting += delegate (object rowSender, RowFormattingEventArgs rowArgs)
        {
            rowArgs.RowElement.Padding = new Padding(1, 2, 1, 2);
        };
        buttonPanel.Controls.Add(hintLabel);
        buttonPanel.Controls.Add(exportButton);
        buttonPanel.Controls.Add(showReportButton);
        buttonPanel.Controls.Add(dockButton);
        buttonPanel.Controls.Add(hintLinkLabel);
        buttonPanel.Controls.Add(closeButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Location = new Point(0, 484);
        buttonPanel.Name = StringTable.ku(2103605885);
        buttonPanel.Size = new Size(842, 32);
        buttonPanel.TabIndex = 1;
        hintLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        hintLabel.BackColor = Color.Transparent;
        hintLabel.Location = new Point(2, 14);
        hintLabel.Name = StringTable.ku(2103678623);
        hintLabel.Size = new Size(334, 18);
        hintLabel.TabIndex = 5;
        hintLabel.Text = StringTable.ku(2103678697);
        hintLabel.Visible = false;
        exportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        exportButton.Location = new Point(612, 5);
        exportButton.Name = StringTable.ku(2103632227);
        exportButton.Size = new Size(85, 24);
        exportButton.TabIndex = 4;
        exportButton.Text = StringTable.ku(2103677233);
        exportButton.Click += delegate
        {
            exportRow = 5;
            spread.Sheets.Clear();
            SheetView sheet = new SheetView(StringTable.ku(2103677387));
            spread.Sheets.Add(sheet);
            sheet.Cells[0, 0].Value = StringTable.ku(2103677387);
            sheet.Cells[0, 0].HorizontalAlignment = CellHorizontalAlignment.Center;
            sheet.Cells[0, 0].ColumnSpan = 3;
            sheet.Rows[0].Font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);
            sheet.Cells[1, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sheet.Cells[1, 0].Value = StringTable.ku(2103676965);
            sheet.Cells[1, 1].HorizontalAlignment = CellHorizontalAlignment.Left;
            sheet.Cells[1, 1].Value = editorForm.ReportInfoTable.Rows[0][StringTable.ku(2103670945)];
            sheet.Rows[1].Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
            sheet.Cells[2, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
            sheet.Cells[2, 0].Value = StringTable.ku(2103676984);
            sheet.Cells[2, 1].HorizontalAlignment = CellHorizontalAlignment.Left;
            sheet.Cells[2, 1].Value = ValueConverter.bpl(DateTime.Now).ToString(StringTable.ku(2103676938));
            sheet.Rows[2].Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
            sheet.Cells[4, 0].HorizontalAlignment = CellHorizontalAlignment.Right;
            sheet.Cells[4, 0].Value = StringTable.ku(2103677024);
            sheet.Cells[4, 1].Value = StringTable.ku(2103677040);
            sheet.Cells[4, 2].Value = StringTable.ku(2103676996);
            sheet.Rows[4].Font = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
            for (int i = 0; i < reportTable.Rows.Count; i++)
            {
                sheet.Cells[exportRow, 0].HorizontalAlignment = CellHorizontalAlignment.Right;
                sheet.Cells[exportRow, 0].Value = ValueConverter.bpf(reportTable.Rows[i][StringTable.ku(2103594645)]);
                sheet.Cells[exportRow, 1].Value = ValueConverter.bpf(reportTable.Rows[i][StringTable.ku(2103594730)]);
                sheet.Cells[exportRow, 2].Value = ValueConverter.bpf(reportTable.Rows[i][StringTable.ku(2103594711)]);
                exportRow++;
            }
            sheet.Columns[0].Width = 100f;
            sheet.Columns[1].Width = sheet.Columns[1].GetPreferredWidth();
            sheet.Columns[1].Width = sheet.Columns[1].Width < 350f ? 350f : sheet.Columns[1].Width;
            sheet.Columns[2].Width = sheet.Columns[2].GetPreferredWidth();
            sheet.Columns[2].Width = sheet.Columns[2].Width < 350f ? 350 : (float)500;
            try
            {
                if (Directory.Exists(editorForm.sourceFileName))
                {
                    saveFileDialog.InitialDirectory = editorForm.sourceFileName;
                }
                else
                {
                    saveFileDialog.InitialDirectory = StringTable.ku(2103600455);
                }
                string baseName = editorForm.outputFormat.Replace(StringTable.ku(2103631726), string.Empty).Replace(StringTable.ku(2103576910), string.Empty).Replace(StringTable.ku(2103599810), string.Empty).Replace(StringTable.ku(2103620642), string.Empty).Replace(StringTable.ku(2103620650), string.Empty).Replace(StringTable.ku(2103633151), string.Empty).Replace(StringTable.ku(2103605877), string.Empty).Replace(StringTable.ku(2103599866), string.Empty);
                SaveFileDialog dialog = saveFileDialog;
                string[] nameParts = new string[8];
                nameParts[0] = StringTable.ku(2103677017);
                nameParts[1] = baseName;
                nameParts[2] = StringTable.ku(2103596954);
                nameParts[3] = ((editorForm.DetailLevel == ReportFactory.BuildMode.Consolidated) ? StringTable.ku(2103620608) : StringTable.ku(2103620658));
                nameParts[4] = reportType.ToString();
                nameParts[5] = StringTable.ku(2103596954);
                nameParts[6] = DateTime.Now.ToString(StringTable.ku(2103677100));
                nameParts[7] = StringTable.ku(2103622343);
                dialog.FileName = string.Concat(nameParts);
                saveFileDialog.Filter = StringTable.ku(2103677067);
                if (saveFileDialog.ShowDialog() == DialogResult.OK && saveFileDialog.FileName != string.Empty)
                {
                    spread.SaveExcel(saveFileDialog.FileName);
                    Notifier.ShowInfo(StringTable.ku(2103677182));
                }
            }
            catch (Exception ex)
            {
                Notifier.ShowError(ex);
            }
        };
        showReportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        showReportButton.Location = new Point(701, 5);
        showReportButton.Name = StringTable.ku(2103600152);
        showReportButton.Size = new Size(73, 24);
        showReportButton.TabIndex = 3;
        showReportButton.Text = StringTable.ku(2103677194);
        showReportButton.Visible = false;
        showReportButton.Click += delegate
        {
            if (editorForm != null)
            {
                editorForm.ShowReport(reportType);
            }
        };
        dockButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        dockButton.Location = new Point(551, 5);
        dockButton.Name = StringTable.ku(2103677214);
        dockButton.Size = new Size(57, 24);
        dockButton.TabIndex = 2;
        dockButton.Text = StringTable.ku(2103677288);
        dockButton.Visible = false;
        dockButton.Click += OnDockClicked;
        hintLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        hintLinkLabel.BackColor = Color.Transparent;
        hintLinkLabel.Font = new Font(StringTable.ku(2103602644), 8.25f, FontStyle.Underline);
        hintLinkLabel.ForeColor = Color.Blue;
        hintLinkLabel.Location = new Point(2, -2);
        hintLinkLabel.Name = StringTable.ku(2103635018);
        hintLinkLabel.RootElement.ForeColor = Color.Blue;
        hintLinkLabel.Size = new Size(254, 18);
        hintLinkLabel.TabIndex = 1;
        hintLinkLabel.Text = StringTable.ku(2103677300);
        hintLinkLabel.Visible = false;
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(778, 5);
        closeButton.Name = StringTable.ku(2103603120);
        closeButton.Size = new Size(61, 24);
        closeButton.TabIndex = 0;
        closeButton.Text = StringTable.ku(2103600210);
        closeButton.Click += OnCloseClicked;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = closeButton;
        ClientSize = new Size(842, 516);
        Controls.Add(gridPanel);
        Controls.Add(buttonPanel);
        Name = StringTable.ku(2103677356);
        RootElement.ApplyShapeToControl = true;
        ShowIcon = false;
        Text = StringTable.ku(2103677313);
        ThemeName = StringTable.ku(2103600668);
        FormClosed += OnFormClosed;
        Load += OnFormLoad;
        FormClosing += OnFormClosing;
        ((ISupportInitialize)gridPanel).EndInit();
        gridPanel.ResumeLayout(false);
        ((ISupportInitialize)reportGrid.MasterTemplate).EndInit();
        ((ISupportInitialize)reportGrid).EndInit();
        ((ISupportInitialize)buttonPanel).EndInit();
        buttonPanel.ResumeLayout(false);
        buttonPanel.PerformLayout();
        ((ISupportInitialize)hintLabel).EndInit();
        ((ISupportInitialize)exportButton).EndInit();
        ((ISupportInitialize)showReportButton).EndInit();
        ((ISupportInitialize)dockButton).EndInit();
        ((ISupportInitialize)hintLinkLabel).EndInit();
        ((ISupportInitialize)closeButton).EndInit();
        ((ISupportInitialize)this).EndInit();
        ResumeLayout(false);
    }
    private void OnFormLoad(object sender, EventArgs e)
    {
        BindData(reportTable);
        if (isInteractive)
        {
            hintLinkLabel.Visible = true;
            hintLabel.Visible = true;
            dockButton.Visible = true;
            showReportButton.Visible = true;
            // Attached only when interactive, and only on Load, which does not fire again when the
            // hidden form is reshown.
            reportGrid.CellDoubleClick += delegate (object gridSender, GridViewCellEventArgs cellArgs)
            {
                // Column 4 holds the open-file button, so double-clicks there do not navigate.
                if (cellArgs.ColumnIndex != 4)
                {
                    if (editorForm != null)
                    {
                        // Minimizes only when top-level; once hosted by the owner through docking,
                        // the form is left as it is.
                        if (base.TopLevel)
                        {
                            WindowState = FormWindowState.Minimized;
                        }
                        DataRowView rowView = cellArgs.Row.DataBoundItem as DataRowView;
                        if (rowView == null)
                        {
                            return;
                        }
                        // Picks one of three owner calls: OpenDetailWindow when both the section
                        // and link columns exist and ValueConverter.box is false for the link,
                        // FocusNodeByKey otherwise, and FocusNodeForItem when there is no section
                        // column.
                        if (rowView.Row.Table.Columns.Contains(StringTable.ku(2103602831)))
                        {
                            if (rowView.Row.Table.Columns.Contains(StringTable.ku(2103593230)) && !ValueConverter.box(rowView[StringTable.ku(2103593230)]))
                            {
                                editorForm.OpenDetailWindow(reportType, ValueConverter.bpf(rowView[StringTable.ku(2103593230)]), ValueConverter.bpf(rowView[StringTable.ku(2103593317)]), ValueConverter.bpf(rowView[StringTable.ku(2103593240)]), ValueConverter.bpf(rowView[StringTable.ku(2103602831)]), ValueConverter.bpf(rowView[StringTable.ku(2103593302)]), ValueConverter.bpf(rowView[StringTable.ku(2103594730)]), ValueConverter.bpf(rowView[StringTable.ku(2103593382)]));
                            }
                            else
                            {
                                editorForm.FocusNodeByKey(reportType, ValueConverter.bpf(rowView[StringTable.ku(2103602831)]), ValueConverter.bpf(rowView[StringTable.ku(2103594730)]), ValueConverter.bpf(rowView[StringTable.ku(2103593268)]));
                            }
                        }
                        else
                        {
                            editorForm.FocusNodeForItem(reportType, ValueConverter.bpf(rowView[StringTable.ku(2103594730)]), ValueConverter.bpf(rowView[StringTable.ku(2103593268)]));
                        }
                    }
                }
            };
        }
    }
    /// <summary>
    /// closeButton is also the CancelButton, so Escape takes this path too.
    /// </summary>
    private void OnCloseClicked(object sender, EventArgs e)
    {
        Hide();
        if (editorForm != null)
        {
            editorForm.ClearAndHideContent();
        }
    }
    private void OnDockClicked(object sender, EventArgs e)
    {
        if (editorForm != null)
        {
            // Hidden before the form is handed to the owner, since it cannot be docked again.
            dockButton.Visible = false;
            editorForm.HostFormInDock(this);
        }
    }
    internal void BindData(DataTable table)
    {
        reportTable = table;
        reportGrid.DataSource = table;
        // Sorts ascending by the hidden order column.
        reportGrid.MasterTemplate.SortDescriptors.Add(StringTable.ku(2103593253), ListSortDirection.Ascending);
    }
    private void OnOpenFileButtonMouseLeave(object sender, EventArgs e)
    {
        reportGrid.Cursor = Cursors.Default;
        RadButtonElement button = sender as RadButtonElement;
        if (ValueConverter.bpf(button.Tag).Contains(StringTable.ku(2103677760)))
        {
            button.ForeColor = Color.Blue;
            button.Font = new Font(button.Font, FontStyle.Underline);
        }
    }
    protected void OnCopyClicked(object sender, EventArgs e)
    {
        RadButtonElement button = (RadButtonElement)sender;
        string text = button.Tag.ToString();
        // The clipboard is cleared even for an empty tag, so it ends up empty in that case.
        Clipboard.Clear();
        if (text != string.Empty)
        {
            Clipboard.SetText(text);
        }
    }
    private void OnCopyButtonMouseHover(object sender, EventArgs e)
    {
        reportGrid.Cursor = Cursors.Hand;
        RadButtonElement button = sender as RadButtonElement;
        button.ForeColor = Color.Red;
        button.Font = new Font(button.Font, FontStyle.Regular);
    }
    private void OnCopyValueButtonMouseHover(object sender, EventArgs e)
    {
        reportGrid.Cursor = Cursors.Hand;
        RadButtonElement button = sender as RadButtonElement;
        button.ForeColor = Color.Red;
        button.Font = new Font(button.Font, FontStyle.Regular);
    }
    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
    }
    /// <summary>
    /// Cancelling and hiding keeps the instance and its bound data alive for reuse.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        e.Cancel = true;
        Hide();
    }
}
