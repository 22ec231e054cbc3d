// Stand-in for FarPoint Spread for WinForms: the FpSpread control (sheet collection, events, a painted grid
// with editing, the workbook calls). Written for the calls this program makes; Excel files are handed on to NPOI.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Excel;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// Imitates FarPoint Spread's FpSpread control as a self-painted WinForms grid.
    /// SheetViewCollection owns the sheets and calls back into the control whenever the set
    /// changes. Mouse and key handlers move the active cell and the selection, and open a TextBox
    /// or ComboBox editor over the cell. EndEdit writes the editor's text back as a formula or as
    /// text, then raises Change. The Excel methods pass files through ExcelIO and the calc engine.
    /// </summary>
    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);
    public delegate void EnterCellEventHandler(object sender, EnterCellEventArgs e);
    public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
    public delegate void EditorNotifyEventHandler(object sender, EditorNotifyEventArgs e);
    public delegate void HyperLinkClickedEventHandler(object sender, HyperLinkClickedEventArgs e);
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
    }

    public sealed class CellClickEventArgs : CellEventArgs
    {
        public CellClickEventArgs(int row, int column, MouseButtons button, bool columnHeader) : base(row, column)
        {
            Button = button;
            ColumnHeader = columnHeader;
        }

        public MouseButtons Button { get; }
        public bool ColumnHeader { get; }
    }

    public sealed class EnterCellEventArgs : CellEventArgs
    {
        public EnterCellEventArgs(int row, int column) : base(row, column)
        {
        }
    }

    public sealed class ChangeEventArgs : CellEventArgs
    {
        public ChangeEventArgs(int row, int column) : base(row, column)
        {
        }
    }

    public sealed class EditorNotifyEventArgs : CellEventArgs
    {
        public EditorNotifyEventArgs(int row, int column) : base(row, column)
        {
        }
    }

    public sealed class HyperLinkClickedEventArgs : CellEventArgs
    {
        public HyperLinkClickedEventArgs(int row, int column) : base(row, column)
        {
        }
    }

    public sealed class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public sealed class SheetViewCollection
    {
        private readonly FpSpread owner;
        private readonly List<SheetView> sheets = new List<SheetView>();

        internal SheetViewCollection(FpSpread owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return sheets.Count; }
            set
            {
                while (sheets.Count > Math.Max(0, value))
                {
                    Remove(sheets[sheets.Count - 1]);
                }
                while (sheets.Count < value)
                {
                    Add(new SheetView("Sheet" + (sheets.Count + 1)));
                }
            }
        }

        public SheetView this[int index] => sheets[index];

        public SheetView this[string name] => Find(name);

        public SheetView Find(string name)
        {
            return sheets.Find(s => string.Equals(s.SheetName, name, StringComparison.OrdinalIgnoreCase));
        }

        public void Add(SheetView sheet)
        {
            if (sheet == null)
            {
                throw new ArgumentNullException(nameof(sheet));
            }
            if (sheets.Contains(sheet))
            {
                return;
            }
            if (sheet.Owner != null && sheet.Owner != owner)
            {
                sheet.Owner.Sheets.Remove(sheet);
            }
            sheet.Owner = owner;
            sheets.Add(sheet);
            owner.OnSheetsChanged();
        }

        public void Remove(SheetView sheet)
        {
            if (sheet != null && sheets.Remove(sheet))
            {
                sheet.Owner = null;
                owner.OnSheetsChanged();
            }
        }

        public void Clear()
        {
            foreach (SheetView sheet in sheets)
            {
                sheet.Owner = null;
            }
            sheets.Clear();
            owner.OnSheetsChanged();
        }

        internal int IndexOf(SheetView sheet) => sheets.IndexOf(sheet);

        internal List<SheetView> ToList() => new List<SheetView>(sheets);

        internal void ReplaceAll(IEnumerable<SheetView> replacement)
        {
            foreach (SheetView sheet in sheets)
            {
                sheet.Owner = null;
            }
            sheets.Clear();
            foreach (SheetView sheet in replacement)
            {
                sheet.Owner = owner;
                sheets.Add(sheet);
            }
            owner.OnSheetsChanged();
        }
    }

    public sealed class FpSpread : Control
    {
        private const int TabStripHeight = 22;
        private const int TabButtonWidth = 16;
        private readonly VScrollBar verticalBar = new VScrollBar();
        private readonly HScrollBar horizontalBar = new HScrollBar();
        private readonly Dictionary<string, Font> zoomFonts = new Dictionary<string, Font>();
        private int activeSheetIndex;
        private float zoomFactor = 1f;
        private Control editor;
        private int editRow;
        private int editColumn;
        private bool endingEdit;
        private bool selecting;
        private int anchorRow;
        private int anchorColumn;
        private int downRow = -1;
        private int downColumn = -1;
        private bool downHeader;
        private int firstTab;

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            Calc = new CalcEngine(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            verticalBar.Scroll += (s, e) => ScrollTo(verticalBar.Value, -1);
            horizontalBar.Scroll += (s, e) => ScrollTo(-1, horizontalBar.Value);
            Controls.Add(verticalBar);
            Controls.Add(horizontalBar);
        }

        public event CellClickEventHandler CellClick;
        public event EnterCellEventHandler EnterCell;
        public event ChangeEventHandler Change;
        public event EditorNotifyEventHandler EditChange;
        public event HyperLinkClickedEventHandler HyperLinkClicked;
        public event ErrorEventHandler Error;

        public SheetViewCollection Sheets { get; }
        /// <summary>
        /// TabStripInsertTab and AllowDragDrop are only stored here, and nothing in this control
        /// reads them. In Spread, the first shows an extra tab for inserting a new sheet, and the
        /// second allows dragging and dropping cell ranges.
        /// </summary>
        public bool TabStripInsertTab { get; set; }
        public bool AllowDragDrop { get; set; }

        internal CalcEngine Calc { get; }
        internal NPOI.SS.UserModel.IWorkbook SourceWorkbook { get; private set; }

        public int ActiveSheetIndex
        {
            get
            {
                if (Sheets.Count == 0)
                {
                    return -1;
                }
                int index = Math.Min(activeSheetIndex, Sheets.Count - 1);
                if (Sheets[index].Visible)
                {
                    return index;
                }
                for (int step = 1; step < Sheets.Count; step++)
                {
                    if (index + step < Sheets.Count && Sheets[index + step].Visible)
                    {
                        return index + step;
                    }
                    if (index - step >= 0 && Sheets[index - step].Visible)
                    {
                        return index - step;
                    }
                }
                return index;
            }
            set
            {
                EndEdit(true);
                activeSheetIndex = Math.Max(0, value);
                UpdateScrollBars();
                Invalidate();
            }
        }

        public SheetView ActiveSheet => Sheets.Count == 0 ? null : Sheets[ActiveSheetIndex];

        public float ZoomFactor
        {
            get { return zoomFactor; }
            set
            {
                EndEdit(true);
                zoomFactor = Math.Max(0.1f, Math.Min(4f, value));
                zoomFonts.Clear();
                UpdateScrollBars();
                Invalidate();
            }
        }

        public bool OpenExcel(string fileName) => OpenExcel(fileName, ExcelOpenFlags.NoFlagsSet, null);

        public bool OpenExcel(string fileName, ExcelOpenFlags openFlags) => OpenExcel(fileName, openFlags, null);

        /// <summary>
        /// Only the DocumentCaching, DataOnly and DoNotRecalculateAfterLoad flags are read here, so
        /// any other ExcelOpenFlags value has no effect, unlike Spread, which honours its other
        /// open flags. The warningList argument is also ignored, so it never receives load
        /// warnings, whereas Spread adds them to it.
        /// </summary>
        public bool OpenExcel(string fileName, ExcelOpenFlags openFlags, ExcelWarningList warningList)
        {
            EndEdit(false);
            NPOI.SS.UserModel.IWorkbook workbook = ExcelIO.Load(fileName);
            bool caching = (openFlags & ExcelOpenFlags.DocumentCaching) != 0;
            bool dataOnly = (openFlags & ExcelOpenFlags.DataOnly) != 0;
            List<SheetView> loaded = ExcelIO.Read(workbook, dataOnly, caching);
            SourceWorkbook = caching ? workbook : null;
            Sheets.ReplaceAll(loaded);
            int active = workbook.ActiveSheetIndex;
            activeSheetIndex = active >= 0 && active < loaded.Count && loaded[active].Visible ? active : Math.Max(0, loaded.FindIndex(s => s.Visible));
            Calc.Reset();
            if (dataOnly || (openFlags & ExcelOpenFlags.DoNotRecalculateAfterLoad) != 0)
            {
                Calc.MarkCalculated();
            }
            else
            {
                Calc.Recalculate();
            }
            UpdateScrollBars();
            Invalidate();
            return true;
        }

        public bool SaveExcel(string fileName) => SaveExcel(fileName, ExcelSaveFlags.NoFlagsSet);

        /// <summary>
        /// Only DocumentCaching and UseOOXMLFormat are read here, so any other ExcelSaveFlags value
        /// has no effect, unlike Spread, which applies its other save flags.
        /// </summary>
        public bool SaveExcel(string fileName, ExcelSaveFlags saveFlags)
        {
            EndEdit(true);
            Calc.EnsureCalculated();
            if ((saveFlags & ExcelSaveFlags.DocumentCaching) != 0 && SourceWorkbook != null)
            {
                ExcelIO.WriteCached(this, SourceWorkbook, fileName);
            }
            else
            {
                ExcelIO.Write(this, fileName, (saveFlags & ExcelSaveFlags.UseOOXMLFormat) != 0);
            }
            return true;
        }

        /// <summary>
        /// This stub can only write a PDF file. It throws NotSupportedException unless
        /// PrintInfo.PrintToPdf is set, whereas Spread's PrintSheet also prints to a printer.
        /// </summary>
        public void PrintSheet(SheetView sheet)
        {
            EndEdit(true);
            PrintInfo info = sheet.PrintInfo ?? new PrintInfo();
            if (!info.PrintToPdf)
            {
                throw new NotSupportedException("Only printing to a PDF file (PrintInfo.PrintToPdf) is supported.");
            }
            PdfPrinter.Write(sheet, info, string.IsNullOrEmpty(info.PdfFileName) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), sheet.SheetName + ".pdf") : info.PdfFileName);
        }

        /// <summary>
        /// rowViewportIndex and columnViewportIndex are ignored here, because this control has a
        /// single viewport. Spread resolves the pixel within the given viewport.
        /// </summary>
        public CellRange GetCellFromPixel(int rowViewportIndex, int columnViewportIndex, int x, int y)
        {
            int row;
            int column;
            bool header;
            if (HitCell(x, y, out row, out column, out header) && !header)
            {
                return new CellRange(row, column, 1, 1);
            }
            return new CellRange(-1, -1, 0, 0);
        }

        internal void OnSheetsChanged()
        {
            firstTab = 0;
            Calc.Reset();
            UpdateScrollBars();
            Invalidate();
        }

        internal void OnSheetChanged(SheetView sheet)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            if (sheet == ActiveSheet)
            {
                UpdateScrollBars();
            }
            Invalidate();
        }

        internal void OnActiveCellMoved(SheetView sheet)
        {
            if (sheet != ActiveSheet)
            {
                return;
            }
            EnsureVisible(sheet.ActiveRow, sheet.ActiveColumn);
            Invalidate();
            EnterCell?.Invoke(this, new EnterCellEventArgs(sheet.ActiveRow, sheet.ActiveColumn));
        }

        private float HeaderHeight => SheetView.DefaultRowHeight * zoomFactor;
        private float RowHeaderWidth => 40f * zoomFactor;
        private int GridRight => Math.Max(0, ClientSize.Width - verticalBar.Width);
        private int GridBottom => Math.Max(0, ClientSize.Height - TabStripHeight);

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            verticalBar.SetBounds(GridRight, 0, verticalBar.Width, GridBottom);
            int tabWidth = ClientSize.Width / 2;
            horizontalBar.SetBounds(tabWidth, GridBottom, Math.Max(0, GridRight - tabWidth), TabStripHeight);
            UpdateScrollBars();
        }

        private void UpdateScrollBars()
        {
            SheetView sheet = ActiveSheet;
            if (sheet == null)
            {
                verticalBar.Enabled = horizontalBar.Enabled = false;
                return;
            }
            verticalBar.Enabled = sheet.RowCount > 1;
            verticalBar.Minimum = 0;
            verticalBar.LargeChange = Math.Max(1, (int)((GridBottom - HeaderHeight) / (SheetView.DefaultRowHeight * zoomFactor)));
            verticalBar.Maximum = Math.Max(0, sheet.RowCount - 1) + verticalBar.LargeChange - 1;
            verticalBar.Value = Math.Min(sheet.TopRow, Math.Max(0, sheet.RowCount - 1));
            int scrollable = Math.Max(0, sheet.ColumnCount - sheet.FrozenColumnCount);
            horizontalBar.Enabled = scrollable > 1;
            horizontalBar.Minimum = 0;
            horizontalBar.LargeChange = Math.Max(1, (int)((GridRight - RowHeaderWidth) / (SheetView.DefaultColumnWidth * zoomFactor)));
            horizontalBar.Maximum = Math.Max(0, scrollable - 1) + horizontalBar.LargeChange - 1;
            horizontalBar.Value = Math.Min(Math.Max(0, sheet.LeftColumn - sheet.FrozenColumnCount), Math.Max(0, scrollable - 1));
        }

        private void ScrollTo(int topRow, int leftScroll)
        {
            SheetView sheet = ActiveSheet;
            if (sheet == null)
            {
                return;
            }
            EndEdit(true);
            if (topRow >= 0)
            {
                sheet.TopRow = Math.Max(0, Math.Min(topRow, Math.Max(0, sheet.RowCount - 1)));
            }
            if (leftScroll >= 0)
            {
                sheet.LeftColumn = sheet.FrozenColumnCount + Math.Max(0, Math.Min(leftScroll, Math.Max(0, sheet.ColumnCount - sheet.FrozenColumnCount - 1)));
            }
            UpdateScrollBars();
            Invalidate();
        }

        private List<KeyValuePair<int, RectangleF>> VisibleColumns(SheetView sheet)
        {
            List<KeyValuePair<int, RectangleF>> columns = new List<KeyValuePair<int, RectangleF>>();
            float x = RowHeaderWidth;
            int frozen = Math.Min(sheet.FrozenColumnCount, sheet.ColumnCount);
            for (int c = 0; c < sheet.ColumnCount && x < GridRight; c++)
            {
                if (c == frozen)
                {
                    c = Math.Max(c, sheet.LeftColumn);
                    if (c >= sheet.ColumnCount)
                    {
                        break;
                    }
                }
                if (!sheet.ColumnVisible(c))
                {
                    continue;
                }
                float width = sheet.ColumnWidth(c) * zoomFactor;
                columns.Add(new KeyValuePair<int, RectangleF>(c, new RectangleF(x, 0, width, HeaderHeight)));
                x += width;
            }
            return columns;
        }

        private List<KeyValuePair<int, RectangleF>> VisibleRows(SheetView sheet)
        {
            List<KeyValuePair<int, RectangleF>> rows = new List<KeyValuePair<int, RectangleF>>();
            float y = HeaderHeight;
            for (int r = sheet.TopRow; r < sheet.RowCount && y < GridBottom; r++)
            {
                if (!sheet.RowVisible(r))
                {
                    continue;
                }
                float height = sheet.RowHeight(r) * zoomFactor;
                rows.Add(new KeyValuePair<int, RectangleF>(r, new RectangleF(0, y, RowHeaderWidth, height)));
                y += height;
            }
            return rows;
        }

        private Font Zoomed(Font font)
        {
            string key = font.Name + "|" + font.SizeInPoints + "|" + (int)font.Style;
            Font zoomed;
            if (!zoomFonts.TryGetValue(key, out zoomed))
            {
                zoomed = new Font(font.FontFamily, Math.Max(1f, font.SizeInPoints * zoomFactor), font.Style, GraphicsUnit.Point);
                zoomFonts[key] = zoomed;
            }
            return zoomed;
        }

        private RectangleF CellBounds(SheetView sheet, int row, int column, List<KeyValuePair<int, RectangleF>> rows, List<KeyValuePair<int, RectangleF>> columns)
        {
            int rowIndex = rows.FindIndex(p => p.Key == row);
            int columnIndex = columns.FindIndex(p => p.Key == column);
            if (rowIndex < 0 || columnIndex < 0)
            {
                return RectangleF.Empty;
            }
            RectangleF bounds = new RectangleF(columns[columnIndex].Value.X, rows[rowIndex].Value.Y, columns[columnIndex].Value.Width, rows[rowIndex].Value.Height);
            int span = sheet.SpanAt(row, column);
            for (int i = columnIndex + 1; i < columns.Count && columns[i].Key < column + span; i++)
            {
                bounds.Width += columns[i].Value.Width;
            }
            return bounds;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            SheetView sheet = ActiveSheet;
            g.FillRectangle(SystemBrushes.Control, 0, 0, ClientSize.Width, ClientSize.Height);
            if (sheet != null)
            {
                g.SetClip(new RectangleF(0, 0, GridRight, GridBottom));
                g.FillRectangle(SystemBrushes.Window, 0, 0, GridRight, GridBottom);
                List<KeyValuePair<int, RectangleF>> columns = VisibleColumns(sheet);
                List<KeyValuePair<int, RectangleF>> rows = VisibleRows(sheet);
                foreach (KeyValuePair<int, RectangleF> row in rows)
                {
                    PaintRow(g, sheet, row.Key, row.Value, columns);
                }
                PaintHeaders(g, sheet, rows, columns);
                g.ResetClip();
            }
            PaintTabs(g);
        }

        private void PaintRow(Graphics g, SheetView sheet, int row, RectangleF rowBounds, List<KeyValuePair<int, RectangleF>> columns)
        {
            int coveredUntil = -1;
            for (int i = 0; i < columns.Count; i++)
            {
                int column = columns[i].Key;
                if (i == 0 || columns[i - 1].Key != column - 1 && column > 0)
                {
                    int anchor = sheet.SpanAnchor(row, column);
                    coveredUntil = anchor >= 0 ? anchor + sheet.SpanAt(row, anchor) - 1 : -1;
                }
                if (column <= coveredUntil)
                {
                    continue;
                }
                int span = sheet.SpanAt(row, column);
                coveredUntil = column + span - 1;
                RectangleF bounds = new RectangleF(columns[i].Value.X, rowBounds.Y, columns[i].Value.Width, rowBounds.Height);
                for (int j = i + 1; j < columns.Count && columns[j].Key <= coveredUntil; j++)
                {
                    bounds.Width += columns[j].Value.Width;
                }
                PaintCell(g, sheet, row, column, bounds);
            }
        }

        private void PaintCell(Graphics g, SheetView sheet, int row, int column, RectangleF bounds)
        {
            Color back = sheet.BackColorAt(row, column);
            if (!back.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(back))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            CellRange selection = sheet.Selection;
            if (selection != null && row >= selection.Row && row < selection.Row + selection.RowCount && column >= selection.Column && column < selection.Column + selection.ColumnCount)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
                {
                    g.FillRectangle(brush, bounds);
                }
            }
            g.DrawRectangle(Pens.LightGray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            CellData data = sheet.Find(false, row, column);
            if (data?.Border is LineBorder border)
            {
                using (Pen pen = new Pen(border.Color, Math.Max(1, border.Thickness)))
                {
                    if (border.Left)
                    {
                        g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
                    }
                    if (border.Top)
                    {
                        g.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
                    }
                    if (border.Right)
                    {
                        g.DrawLine(pen, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
                    }
                    if (border.Bottom)
                    {
                        g.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
                    }
                }
            }
            if (data != null && (data.HasData || data.CellType is HyperLinkCellType))
            {
                string text = sheet.DisplayText(row, column);
                object value = data.Value;
                CellHorizontalAlignment hAlign = sheet.HAlignAt(row, column);
                CellVerticalAlignment vAlign = sheet.VAlignAt(row, column);
                bool hyperlink = data.CellType is HyperLinkCellType;
                Font font = Zoomed(sheet.FontAt(row, column));
                if (hyperlink)
                {
                    font = Zoomed(new Font(font, font.Style | FontStyle.Underline));
                }
                Color fore = hyperlink ? Color.Blue : sheet.ForeColorAt(row, column);
                using (StringFormat format = new StringFormat())
                using (SolidBrush brush = new SolidBrush(fore.IsEmpty ? SystemColors.WindowText : fore))
                {
                    bool number = value is double || value is int || value is decimal || value is float || value is long;
                    format.Alignment = hAlign == CellHorizontalAlignment.Center ? StringAlignment.Center : hAlign == CellHorizontalAlignment.Right || hAlign == CellHorizontalAlignment.General && number ? StringAlignment.Far : StringAlignment.Near;
                    format.LineAlignment = vAlign == CellVerticalAlignment.Top ? StringAlignment.Near : vAlign == CellVerticalAlignment.Center ? StringAlignment.Center : StringAlignment.Far;
                    format.Trimming = StringTrimming.None;
                    if (!(data.CellType is EditBaseCellType edit && edit.WordWrap))
                    {
                        format.FormatFlags = StringFormatFlags.NoWrap;
                    }
                    float indent = data.TextIndent * zoomFactor;
                    RectangleF textBounds = new RectangleF(bounds.X + 2 + indent, bounds.Y + 1, Math.Max(1, bounds.Width - 4 - indent), Math.Max(1, bounds.Height - 2));
                    g.DrawString(text, font, brush, textBounds, format);
                }
            }
            if (row == sheet.ActiveRow && column == sheet.ActiveColumn && Focused)
            {
                using (Pen pen = new Pen(Color.Black, 2))
                {
                    g.DrawRectangle(pen, bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2);
                }
            }
        }

        private void PaintHeaders(Graphics g, SheetView sheet, List<KeyValuePair<int, RectangleF>> rows, List<KeyValuePair<int, RectangleF>> columns)
        {
            LineData headerRow = sheet.Line(sheet.HeaderRowMap, 0, false);
            Color headerBack = headerRow != null && !headerRow.BackColor.IsEmpty ? headerRow.BackColor : SystemColors.Control;
            using (SolidBrush back = new SolidBrush(headerBack))
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
            {
                g.FillRectangle(SystemBrushes.Control, 0, 0, RowHeaderWidth, HeaderHeight);
                foreach (KeyValuePair<int, RectangleF> column in columns)
                {
                    RectangleF bounds = column.Value;
                    CellData data = sheet.Find(true, 0, column.Key);
                    g.FillRectangle(back, bounds);
                    g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                    Font font = Zoomed(data?.Font ?? headerRow?.Font ?? SheetView.DefaultFont);
                    Color fore = data != null && !data.ForeColor.IsEmpty ? data.ForeColor : SystemColors.ControlText;
                    using (SolidBrush brush = new SolidBrush(fore))
                    {
                        g.DrawString(data?.Text ?? SheetView.ColumnLetters(column.Key), font, brush, bounds, format);
                    }
                }
                Font rowFont = Zoomed(SheetView.DefaultFont);
                foreach (KeyValuePair<int, RectangleF> row in rows)
                {
                    g.FillRectangle(SystemBrushes.Control, row.Value);
                    g.DrawRectangle(SystemPens.ControlDark, row.Value.X, row.Value.Y, row.Value.Width, row.Value.Height);
                    g.DrawString((row.Key + 1).ToString(), rowFont, SystemBrushes.ControlText, row.Value, format);
                }
            }
        }

        private List<KeyValuePair<int, Rectangle>> TabBounds()
        {
            List<KeyValuePair<int, Rectangle>> tabs = new List<KeyValuePair<int, Rectangle>>();
            int x = 2 + 2 * TabButtonWidth;
            int skipped = 0;
            for (int i = 0; i < Sheets.Count; i++)
            {
                if (!Sheets[i].Visible || skipped++ < firstTab)
                {
                    continue;
                }
                int width = TextRenderer.MeasureText(Sheets[i].SheetName ?? string.Empty, Font).Width + 16;
                tabs.Add(new KeyValuePair<int, Rectangle>(i, new Rectangle(x, GridBottom, width, TabStripHeight - 2)));
                x += width;
            }
            return tabs;
        }

        private void PaintTabs(Graphics g)
        {
            g.SetClip(new Rectangle(0, GridBottom, Math.Max(0, horizontalBar.Left), TabStripHeight));
            ControlPaint.DrawScrollButton(g, 0, GridBottom, TabButtonWidth, TabStripHeight, ScrollButton.Left, firstTab > 0 ? ButtonState.Normal : ButtonState.Inactive);
            ControlPaint.DrawScrollButton(g, TabButtonWidth, GridBottom, TabButtonWidth, TabStripHeight, ScrollButton.Right, ButtonState.Normal);
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
            {
                foreach (KeyValuePair<int, Rectangle> tab in TabBounds())
                {
                    bool active = tab.Key == ActiveSheetIndex;
                    g.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.ControlLight, tab.Value);
                    g.DrawRectangle(SystemPens.ControlDark, tab.Value);
                    using (Font font = new Font(Font, active ? FontStyle.Bold : FontStyle.Regular))
                    {
                        g.DrawString(Sheets[tab.Key].SheetName, font, SystemBrushes.ControlText, tab.Value, format);
                    }
                }
            }
            g.ResetClip();
        }

        private bool HitCell(int x, int y, out int row, out int column, out bool columnHeader)
        {
            row = -1;
            column = -1;
            columnHeader = false;
            SheetView sheet = ActiveSheet;
            if (sheet == null || x < RowHeaderWidth || x >= GridRight || y >= GridBottom || y < 0)
            {
                return false;
            }
            foreach (KeyValuePair<int, RectangleF> entry in VisibleColumns(sheet))
            {
                if (x >= entry.Value.Left && x < entry.Value.Right)
                {
                    column = entry.Key;
                }
            }
            if (column < 0)
            {
                return false;
            }
            if (y < HeaderHeight)
            {
                row = 0;
                columnHeader = true;
                return true;
            }
            foreach (KeyValuePair<int, RectangleF> entry in VisibleRows(sheet))
            {
                if (y >= entry.Value.Top && y < entry.Value.Bottom)
                {
                    row = entry.Key;
                }
            }
            if (row < 0)
            {
                return false;
            }
            int anchor = sheet.SpanAnchor(row, column);
            if (anchor >= 0)
            {
                column = anchor;
            }
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EndEdit(true);
            Focus();
            downRow = downColumn = -1;
            if (e.Y >= GridBottom)
            {
                // The arrows left of the tabs scroll them while the last one is cut off, as FarPoint's tab strip buttons do.
                List<KeyValuePair<int, Rectangle>> tabs = TabBounds();
                if (e.X < TabButtonWidth)
                {
                    firstTab = Math.Max(0, firstTab - 1);
                }
                else if (e.X < 2 * TabButtonWidth && tabs.Count > 0 && tabs[tabs.Count - 1].Value.Right > horizontalBar.Left)
                {
                    firstTab++;
                }
                Invalidate();
                foreach (KeyValuePair<int, Rectangle> tab in tabs)
                {
                    if (tab.Value.Contains(e.Location))
                    {
                        ActiveSheetIndex = tab.Key;
                    }
                }
                return;
            }
            int row;
            int column;
            bool header;
            if (!HitCell(e.X, e.Y, out row, out column, out header))
            {
                return;
            }
            downRow = row;
            downColumn = column;
            downHeader = header;
            if (!header && (e.Button == MouseButtons.Left || !InSelection(row, column)))
            {
                anchorRow = row;
                anchorColumn = column;
                selecting = e.Button == MouseButtons.Left;
                MoveActiveCell(row, column, false);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int row;
            int column;
            bool header;
            if (selecting && HitCell(e.X, e.Y, out row, out column, out header) && !header)
            {
                SetSelection(row, column);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            selecting = false;
            SheetView sheet = ActiveSheet;
            if (downRow < 0 || sheet == null)
            {
                return;
            }
            int row = downRow;
            int column = downColumn;
            downRow = -1;
            CellClick?.Invoke(this, new CellClickEventArgs(row, column, e.Button, downHeader));
            if (!downHeader && e.Button == MouseButtons.Left && sheet.Find(false, row, column)?.CellType is HyperLinkCellType)
            {
                HyperLinkClicked?.Invoke(this, new HyperLinkClickedEventArgs(row, column));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int row;
            int column;
            bool header;
            if (HitCell(e.X, e.Y, out row, out column, out header) && !header)
            {
                BeginEdit(row, column, null);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SheetView sheet = ActiveSheet;
            if (sheet != null)
            {
                ScrollTo(sheet.TopRow - Math.Sign(e.Delta) * 3, -1);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Enter:
                case Keys.Tab:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            SheetView sheet = ActiveSheet;
            if (sheet == null || e.Handled)
            {
                return;
            }
            int row = sheet.ActiveRow;
            int column = sheet.ActiveColumn;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    row = NextVisibleRow(sheet, row, -1);
                    break;
                case Keys.Down:
                case Keys.Enter:
                    row = NextVisibleRow(sheet, row, 1);
                    break;
                case Keys.Left:
                    column = NextVisibleColumn(sheet, column, -1);
                    break;
                case Keys.Right:
                case Keys.Tab:
                    column = NextVisibleColumn(sheet, column, e.Shift ? -1 : 1);
                    break;
                case Keys.PageUp:
                    row = Math.Max(0, row - verticalBar.LargeChange);
                    break;
                case Keys.PageDown:
                    row = Math.Min(Math.Max(0, sheet.RowCount - 1), row + verticalBar.LargeChange);
                    break;
                case Keys.Home:
                    column = 0;
                    break;
                case Keys.F2:
                    BeginEdit(row, column, null);
                    e.Handled = true;
                    return;
                case Keys.Delete:
                    if (Editable(sheet, row, column))
                    {
                        sheet.Cells[row, column].Formula = string.Empty;
                        sheet.Cells[row, column].Value = null;
                        Change?.Invoke(this, new ChangeEventArgs(row, column));
                    }
                    e.Handled = true;
                    return;
                default:
                    return;
            }
            e.Handled = true;
            anchorRow = row;
            anchorColumn = column;
            MoveActiveCell(row, column, !e.Shift);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            SheetView sheet = ActiveSheet;
            if (sheet != null && !e.Handled && !char.IsControl(e.KeyChar))
            {
                BeginEdit(sheet.ActiveRow, sheet.ActiveColumn, e.KeyChar.ToString());
                e.Handled = true;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        private static int NextVisibleRow(SheetView sheet, int row, int step)
        {
            for (int r = row + step; r >= 0 && r < sheet.RowCount; r += step)
            {
                if (sheet.RowVisible(r))
                {
                    return r;
                }
            }
            return row;
        }

        private static int NextVisibleColumn(SheetView sheet, int column, int step)
        {
            for (int c = column + step; c >= 0 && c < sheet.ColumnCount; c += step)
            {
                if (sheet.ColumnVisible(c) && sheet.SpanAnchor(sheet.ActiveRow, c) < 0)
                {
                    return c;
                }
            }
            return column;
        }

        private bool InSelection(int row, int column)
        {
            CellRange selection = ActiveSheet?.Selection;
            return selection != null && row >= selection.Row && row < selection.Row + selection.RowCount && column >= selection.Column && column < selection.Column + selection.ColumnCount;
        }

        private void SetSelection(int row, int column)
        {
            SheetView sheet = ActiveSheet;
            int top = Math.Min(anchorRow, row);
            int left = Math.Min(anchorColumn, column);
            int right = Math.Max(anchorColumn + sheet.SpanAt(anchorRow, anchorColumn) - 1, column + sheet.SpanAt(row, column) - 1);
            sheet.Selection = new CellRange(top, left, Math.Abs(anchorRow - row) + 1, right - left + 1);
        }

        private void MoveActiveCell(int row, int column, bool resetSelection)
        {
            SheetView sheet = ActiveSheet;
            if (resetSelection)
            {
                anchorRow = row;
                anchorColumn = column;
            }
            SetSelection(row, column);
            if (row != sheet.ActiveRow || column != sheet.ActiveColumn)
            {
                sheet.SetActiveCell(row, column, false);
            }
            else
            {
                Invalidate();
            }
        }

        private void EnsureVisible(int row, int column)
        {
            SheetView sheet = ActiveSheet;
            if (sheet == null || !IsHandleCreated)
            {
                return;
            }
            if (row < sheet.TopRow)
            {
                sheet.TopRow = row;
            }
            else
            {
                List<KeyValuePair<int, RectangleF>> rows = VisibleRows(sheet);
                while (rows.Count > 0 && sheet.TopRow < row && (rows.FindIndex(p => p.Key == row) < 0 || rows.Find(p => p.Key == row).Value.Bottom > GridBottom))
                {
                    sheet.TopRow++;
                    rows = VisibleRows(sheet);
                }
            }
            if (column >= sheet.FrozenColumnCount)
            {
                if (column < sheet.LeftColumn)
                {
                    sheet.LeftColumn = column;
                }
                else
                {
                    List<KeyValuePair<int, RectangleF>> columns = VisibleColumns(sheet);
                    while (columns.Count > 0 && sheet.LeftColumn < column && (columns.FindIndex(p => p.Key == column) < 0 || columns.Find(p => p.Key == column).Value.Right > GridRight))
                    {
                        sheet.LeftColumn++;
                        columns = VisibleColumns(sheet);
                    }
                }
            }
            UpdateScrollBars();
        }

        private static bool Editable(SheetView sheet, int row, int column) => !(sheet.Protect && sheet.LockedAt(row, column));

        private void BeginEdit(int row, int column, string initialText)
        {
            SheetView sheet = ActiveSheet;
            if (sheet == null || !Editable(sheet, row, column))
            {
                return;
            }
            EndEdit(true);
            EnsureVisible(row, column);
            RectangleF bounds = CellBounds(sheet, row, column, VisibleRows(sheet), VisibleColumns(sheet));
            if (bounds.IsEmpty)
            {
                return;
            }
            CellData data = sheet.Find(false, row, column);
            string text = initialText ?? (data?.Formula != null ? "=" + data.Formula : data?.CellType is NumberCellType || data?.CellType == null ? BaseCellType.FormatGeneral(data?.Value) : sheet.DisplayText(row, column));
            if (data?.CellType is ComboBoxCellType combo)
            {
                ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
                box.Items.AddRange(combo.Items ?? new string[0]);
                editor = box;
            }
            else
            {
                editor = new TextBox { BorderStyle = BorderStyle.None };
            }
            editRow = row;
            editColumn = column;
            editor.Font = Zoomed(sheet.FontAt(row, column));
            editor.Text = text;
            editor.Bounds = Rectangle.Round(new RectangleF(bounds.X + 1, bounds.Y + 1, bounds.Width - 1, bounds.Height - 1));
            editor.TextChanged += (s, e) => EditChange?.Invoke(this, new EditorNotifyEventArgs(editRow, editColumn));
            editor.KeyDown += OnEditorKeyDown;
            editor.Leave += (s, e) => EndEdit(true);
            Controls.Add(editor);
            editor.Focus();
            if (editor is TextBox textBox)
            {
                textBox.SelectionStart = textBox.Text.Length;
            }
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                EndEdit(false);
                Focus();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                EndEdit(true);
                Focus();
                SheetView sheet = ActiveSheet;
                int row = e.KeyCode == Keys.Enter ? NextVisibleRow(sheet, sheet.ActiveRow, 1) : sheet.ActiveRow;
                int column = e.KeyCode == Keys.Tab ? NextVisibleColumn(sheet, sheet.ActiveColumn, 1) : sheet.ActiveColumn;
                MoveActiveCell(row, column, true);
                e.Handled = true;
            }
        }

        private void EndEdit(bool commit)
        {
            if (editor == null || endingEdit)
            {
                return;
            }
            endingEdit = true;
            try
            {
                Control closing = editor;
                editor = null;
                SheetView sheet = ActiveSheet;
                if (commit && sheet != null)
                {
                    Cell cell = sheet.Cells[editRow, editColumn];
                    string text = closing.Text;
                    try
                    {
                        if (text.StartsWith("=") && text.Length > 1)
                        {
                            cell.Formula = text.Substring(1);
                        }
                        else
                        {
                            cell.Formula = string.Empty;
                            cell.Text = text;
                        }
                        Change?.Invoke(this, new ChangeEventArgs(editRow, editColumn));
                    }
                    catch (Exception ex)
                    {
                        Error?.Invoke(this, new ErrorEventArgs(ex.Message));
                    }
                }
                Controls.Remove(closing);
                closing.Dispose();
                Invalidate();
            }
            finally
            {
                endingEdit = false;
            }
        }
    }
}
