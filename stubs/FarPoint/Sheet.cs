// Stand-in for FarPoint Spread for WinForms: the sheet model (sheets, cells, rows, columns, column header, borders).
// Written for the calls this program makes; Excel files are handed on to NPOI (see Excel.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win
{
    public interface IBorder
    {
    }

    public sealed class LineBorder : IBorder
    {
        public LineBorder(Color color, int thickness) : this(color, thickness, true, true, true, true)
        {
        }

        public LineBorder(Color color, int thickness, bool left, bool top, bool right, bool bottom)
        {
            Color = color;
            Thickness = thickness;
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        internal Color Color { get; }
        internal int Thickness { get; }
        internal bool Left { get; }
        internal bool Top { get; }
        internal bool Right { get; }
        internal bool Bottom { get; }
    }
}

namespace FarPoint.Win.Spread.Model
{
    public sealed class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int Row { get; }
        public int Column { get; }
        public int RowCount { get; }
        public int ColumnCount { get; }
    }
}

namespace FarPoint.Win.Spread
{
    public enum CellHorizontalAlignment { General, Left, Center, Right }

    /// <summary>
    /// This stub's enum has no Bottom member, unlike Spread's CellVerticalAlignment, which has one.
    /// </summary>
    public enum CellVerticalAlignment { General, Top, Center }

    public enum NonEmptyItemFlag { Data = 1 }

    internal sealed class CellData
    {
        internal object Value;
        internal string Formula;
        internal string Note;
        internal object Tag;
        internal string Text;
        internal bool? Locked;
        internal BaseCellType CellType;
        internal int ColumnSpan = 1;
        internal Color BackColor;
        internal Color ForeColor;
        internal Font Font;
        internal IBorder Border;
        internal CellHorizontalAlignment? HAlign;
        internal CellVerticalAlignment? VAlign;
        internal int TextIndent;

        internal bool HasData => Formula != null || !SheetView.IsEmpty(Value);
    }

    internal sealed class LineData
    {
        internal float Size = -1;
        internal bool Visible = true;
        internal Font Font;
        internal Color BackColor;
        internal Color ForeColor;
        internal bool? Locked;
        internal CellHorizontalAlignment? HAlign;
        internal CellVerticalAlignment? VAlign;
    }

    public sealed class SheetView
    {
        internal const float DefaultRowHeight = 20f;
        internal const float DefaultColumnWidth = 60f;
        internal static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 8.25f);

        internal readonly Dictionary<long, CellData> CellMap = new Dictionary<long, CellData>();
        internal readonly Dictionary<long, CellData> HeaderMap = new Dictionary<long, CellData>();
        internal readonly Dictionary<int, LineData> RowMap = new Dictionary<int, LineData>();
        internal readonly Dictionary<int, LineData> ColumnMap = new Dictionary<int, LineData>();
        internal readonly Dictionary<int, LineData> HeaderRowMap = new Dictionary<int, LineData>();
        internal readonly HashSet<long> FormulaCells = new HashSet<long>();
        internal FpSpread Owner;
        internal NPOI.SS.UserModel.ISheet Source;
        internal HashSet<long> Edited;
        internal bool DefaultLocked;
        internal int ActiveRow;
        internal int ActiveColumn;
        internal CellRange Selection;
        internal int TopRow;
        internal int LeftColumn;

        private int dataVersion;
        private int measuredVersion = -1;
        private int lastDataRow;
        private int lastDataColumn;
        private string sheetName;
        private bool visible = true;
        private int rowCount = 500;
        private int columnCount = 26;

        public SheetView() : this("Sheet1")
        {
        }

        public SheetView(string sheetName)
        {
            this.sheetName = sheetName;
            Protect = true;
            AutoCalculation = true;
            PrintInfo = new PrintInfo();
        }

        public string SheetName
        {
            get { return sheetName; }
            set
            {
                if (sheetName == value)
                {
                    return;
                }
                sheetName = value;
                Owner?.OnSheetsChanged();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                Owner?.OnSheetChanged(this);
            }
        }

        public bool Protect { get; set; }
        public bool AutoCalculation { get; set; }
        public PrintInfo PrintInfo { get; set; }

        public int FrozenColumnCount
        {
            get { return frozen; }
            set
            {
                frozen = Math.Max(0, value);
                Owner?.OnSheetChanged(this);
            }
        }
        private int frozen;

        public int RowCount
        {
            get { return rowCount; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }
                if (value < rowCount)
                {
                    DropBeyond(value, true);
                }
                rowCount = value;
                Owner?.OnSheetChanged(this);
            }
        }

        public int ColumnCount
        {
            get { return columnCount; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }
                if (value < columnCount)
                {
                    DropBeyond(value, false);
                }
                columnCount = value;
                Owner?.OnSheetChanged(this);
            }
        }

        public Cells Cells => new Cells(this, false);
        public Rows Rows => new Rows(this, false);
        public Columns Columns => new Columns(this);
        public ColumnHeader ColumnHeader => new ColumnHeader(this);
        public int NonEmptyRowCount => GetLastNonEmptyRow(NonEmptyItemFlag.Data) + 1;
        public int NonEmptyColumnCount => GetLastNonEmptyColumn(NonEmptyItemFlag.Data) + 1;
        public Cell ActiveCell => new Cell(this, false, ActiveRow, ActiveColumn);

        /// <summary>
        /// The flag argument is ignored in this stub: it always counts only cells that hold a value
        /// or a formula. Spread uses the flag to choose which kinds of content make a row or column
        /// count as non-empty. GetLastNonEmptyColumn below is the same.
        /// </summary>
        public int GetLastNonEmptyRow(NonEmptyItemFlag flag)
        {
            MeasureData();
            return lastDataRow;
        }

        public int GetLastNonEmptyColumn(NonEmptyItemFlag flag)
        {
            MeasureData();
            return lastDataColumn;
        }

        private void MeasureData()
        {
            if (measuredVersion == dataVersion)
            {
                return;
            }
            lastDataRow = -1;
            lastDataColumn = -1;
            foreach (KeyValuePair<long, CellData> entry in CellMap)
            {
                if (entry.Value.HasData)
                {
                    lastDataRow = Math.Max(lastDataRow, RowOf(entry.Key));
                    lastDataColumn = Math.Max(lastDataColumn, ColumnOf(entry.Key));
                }
            }
            measuredVersion = dataVersion;
        }

        public void SetActiveCell(int row, int column, bool clearSelection)
        {
            ActiveRow = Math.Max(0, row);
            ActiveColumn = Math.Max(0, column);
            if (clearSelection)
            {
                Selection = null;
            }
            Owner?.OnActiveCellMoved(this);
        }

        /// <summary>
        /// This stub keeps at most one selection, so this gives zero or one range. Spread can
        /// return several ranges when more than one block is selected.
        /// </summary>
        public CellRange[] GetSelections()
        {
            return Selection == null ? new CellRange[0] : new[] { Selection };
        }

        public string GetClip(int row, int column, int rowCount, int columnCount)
        {
            StringBuilder text = new StringBuilder();
            for (int r = row; r < row + rowCount; r++)
            {
                for (int c = column; c < column + columnCount; c++)
                {
                    if (c > column)
                    {
                        text.Append('\t');
                    }
                    text.Append(DisplayText(r, c));
                }
                text.Append("\r\n");
            }
            return text.ToString();
        }

        public void SetText(int row, int column, string value)
        {
            Cells[row, column].Text = value;
        }

        internal void SetSize(int rows, int columns)
        {
            dataVersion++;
            rowCount = rows;
            columnCount = columns;
        }

        internal static long Key(int row, int column) => ((long)row << 32) | (uint)column;
        internal static int RowOf(long key) => (int)(key >> 32);
        internal static int ColumnOf(long key) => (int)(key & 0xFFFFFFFF);

        internal static bool IsEmpty(object value) => value == null || value is DBNull || (value is string s && s.Length == 0);

        internal CellData Find(bool header, int row, int column)
        {
            CellData data;
            (header ? HeaderMap : CellMap).TryGetValue(Key(row, column), out data);
            return data;
        }

        internal CellData Get(bool header, int row, int column)
        {
            Dictionary<long, CellData> map = header ? HeaderMap : CellMap;
            long key = Key(row, column);
            CellData data;
            if (!map.TryGetValue(key, out data))
            {
                data = new CellData();
                map[key] = data;
                if (!header && row >= rowCount)
                {
                    rowCount = row + 1;
                }
                if (column >= columnCount)
                {
                    columnCount = column + 1;
                }
            }
            return data;
        }

        internal LineData Line(Dictionary<int, LineData> map, int index, bool create)
        {
            LineData data;
            if (!map.TryGetValue(index, out data) && create)
            {
                data = new LineData();
                map[index] = data;
            }
            return data;
        }

        internal void OnValueSet(bool header, int row, int column)
        {
            if (!header)
            {
                dataVersion++;
                Edited?.Add(Key(row, column));
                Owner?.Calc.ValueChanged(this, row, column);
            }
            Owner?.OnSheetChanged(this);
        }

        internal void OnFormulaSet(int row, int column, bool hasFormula)
        {
            long key = Key(row, column);
            dataVersion++;
            if (hasFormula)
            {
                FormulaCells.Add(key);
            }
            else
            {
                FormulaCells.Remove(key);
            }
            Edited?.Add(key);
            Owner?.Calc.Reset();
            Owner?.OnSheetChanged(this);
        }

        internal void EnsureCalculated()
        {
            if (Owner != null && AutoCalculation)
            {
                Owner.Calc.EnsureCalculated();
            }
        }

        internal object ValueAt(int row, int column)
        {
            CellData data = Find(false, row, column);
            if (data == null)
            {
                return null;
            }
            if (data.Formula != null)
            {
                EnsureCalculated();
            }
            return data.Value;
        }

        internal string DisplayText(int row, int column)
        {
            CellData data = Find(false, row, column);
            if (data == null)
            {
                return string.Empty;
            }
            object value = ValueAt(row, column);
            return data.CellType != null ? data.CellType.Format(value) : BaseCellType.FormatGeneral(value);
        }

        internal bool LockedAt(int row, int column)
        {
            CellData data = Find(false, row, column);
            if (data != null && data.Locked.HasValue)
            {
                return data.Locked.Value;
            }
            LineData line = Line(RowMap, row, false);
            if (line != null && line.Locked.HasValue)
            {
                return line.Locked.Value;
            }
            line = Line(ColumnMap, column, false);
            if (line != null && line.Locked.HasValue)
            {
                return line.Locked.Value;
            }
            return DefaultLocked;
        }

        internal float RowHeight(int row)
        {
            LineData line = Line(RowMap, row, false);
            return line == null || line.Size < 0 ? DefaultRowHeight : line.Size;
        }

        internal float ColumnWidth(int column)
        {
            LineData line = Line(ColumnMap, column, false);
            return line == null || line.Size < 0 ? DefaultColumnWidth : line.Size;
        }

        internal bool RowVisible(int row)
        {
            LineData line = Line(RowMap, row, false);
            return line == null || line.Visible;
        }

        internal bool ColumnVisible(int column)
        {
            LineData line = Line(ColumnMap, column, false);
            return line == null || line.Visible;
        }

        internal Font FontAt(int row, int column)
        {
            CellData data = Find(false, row, column);
            LineData rowLine = Line(RowMap, row, false);
            LineData columnLine = Line(ColumnMap, column, false);
            return data?.Font ?? rowLine?.Font ?? columnLine?.Font ?? DefaultFont;
        }

        internal Color BackColorAt(int row, int column)
        {
            CellData data = Find(false, row, column);
            if (data != null && !data.BackColor.IsEmpty)
            {
                return data.BackColor;
            }
            LineData line = Line(RowMap, row, false);
            if (line != null && !line.BackColor.IsEmpty)
            {
                return line.BackColor;
            }
            line = Line(ColumnMap, column, false);
            return line != null ? line.BackColor : Color.Empty;
        }

        internal Color ForeColorAt(int row, int column)
        {
            CellData data = Find(false, row, column);
            if (data != null && !data.ForeColor.IsEmpty)
            {
                return data.ForeColor;
            }
            LineData line = Line(RowMap, row, false);
            if (line != null && !line.ForeColor.IsEmpty)
            {
                return line.ForeColor;
            }
            line = Line(ColumnMap, column, false);
            return line != null ? line.ForeColor : Color.Empty;
        }

        internal CellHorizontalAlignment HAlignAt(int row, int column)
        {
            return Find(false, row, column)?.HAlign ?? Line(RowMap, row, false)?.HAlign ?? Line(ColumnMap, column, false)?.HAlign ?? CellHorizontalAlignment.General;
        }

        internal CellVerticalAlignment VAlignAt(int row, int column)
        {
            return Find(false, row, column)?.VAlign ?? Line(RowMap, row, false)?.VAlign ?? Line(ColumnMap, column, false)?.VAlign ?? CellVerticalAlignment.General;
        }

        internal int SpanAt(int row, int column)
        {
            CellData data = Find(false, row, column);
            return data == null ? 1 : Math.Max(1, data.ColumnSpan);
        }

        internal int SpanAnchor(int row, int column)
        {
            for (int c = column - 1; c >= 0 && column - c < 512; c--)
            {
                CellData data = Find(false, row, c);
                if (data != null && data.ColumnSpan > 1)
                {
                    return c + data.ColumnSpan > column ? c : -1;
                }
            }
            return -1;
        }

        internal static string ColumnLetters(int column)
        {
            string label = string.Empty;
            for (int n = column + 1; n > 0; n = (n - 1) / 26)
            {
                label = (char)('A' + (n - 1) % 26) + label;
            }
            return label;
        }

        internal float PreferredHeight(int row)
        {
            float height = DefaultRowHeight;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                for (int column = 0; column < columnCount; column++)
                {
                    CellData data = Find(false, row, column);
                    if (data == null || !data.HasData)
                    {
                        continue;
                    }
                    float width = 0;
                    for (int c = column; c < column + Math.Max(1, data.ColumnSpan); c++)
                    {
                        width += ColumnWidth(c);
                    }
                    bool wrap = data.CellType is EditBaseCellType edit && edit.WordWrap;
                    SizeF size = wrap
                        ? graphics.MeasureString(DisplayText(row, column), FontAt(row, column), Math.Max(1, (int)(width - data.TextIndent - 4)))
                        : graphics.MeasureString(DisplayText(row, column), FontAt(row, column));
                    height = Math.Max(height, (float)Math.Ceiling(size.Height) + 2);
                }
            }
            return height;
        }

        internal float PreferredWidth(int column)
        {
            float width = 0;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                foreach (KeyValuePair<long, CellData> entry in CellMap)
                {
                    if (ColumnOf(entry.Key) == column && entry.Value.HasData && entry.Value.ColumnSpan <= 1)
                    {
                        int row = RowOf(entry.Key);
                        width = Math.Max(width, graphics.MeasureString(DisplayText(row, column), FontAt(row, column)).Width + entry.Value.TextIndent + 4);
                    }
                }
            }
            return (float)Math.Ceiling(width);
        }

        private void DropBeyond(int limit, bool rows)
        {
            List<long> gone = new List<long>();
            foreach (long key in CellMap.Keys)
            {
                if ((rows ? RowOf(key) : ColumnOf(key)) >= limit)
                {
                    gone.Add(key);
                }
            }
            foreach (long key in gone)
            {
                CellMap.Remove(key);
                FormulaCells.Remove(key);
            }
            dataVersion++;
            if (gone.Count > 0)
            {
                Owner?.Calc.Reset();
            }
        }
    }

    public sealed class Cells
    {
        private readonly SheetView sheet;
        private readonly bool header;

        internal Cells(SheetView sheet, bool header)
        {
            this.sheet = sheet;
            this.header = header;
        }

        public SheetView Parent => sheet;

        public Cell this[int row, int column]
        {
            get
            {
                if (row < 0 || column < 0)
                {
                    throw new ArgumentOutOfRangeException(row < 0 ? nameof(row) : nameof(column));
                }
                return new Cell(sheet, header, row, column);
            }
        }
    }

    public sealed class Cell
    {
        private readonly SheetView sheet;
        private readonly bool header;
        private readonly int row;
        private readonly int column;

        internal Cell(SheetView sheet, bool header, int row, int column)
        {
            this.sheet = sheet;
            this.header = header;
            this.row = row;
            this.column = column;
        }

        private CellData Data => sheet.Find(header, row, column);
        private CellData Edit() => sheet.Get(header, row, column);

        public Cells Parent => new Cells(sheet, header);
        public Row Row => new Row(sheet, header, row);
        public Column Column => new Column(sheet, column);

        public object Value
        {
            get { return header ? Data?.Value : sheet.ValueAt(row, column); }
            set
            {
                Edit().Value = value is DBNull ? null : value;
                sheet.OnValueSet(header, row, column);
            }
        }

        public string Text
        {
            get
            {
                if (header)
                {
                    return Data?.Text ?? SheetView.ColumnLetters(column);
                }
                return sheet.DisplayText(row, column);
            }
            set
            {
                if (header)
                {
                    Edit().Text = value;
                    sheet.OnValueSet(true, row, column);
                    return;
                }
                CellData data = Edit();
                data.Value = data.CellType != null ? data.CellType.Parse(value) : BaseCellType.ParseGeneral(value);
                sheet.OnValueSet(false, row, column);
            }
        }

        public string Formula
        {
            get { return Data?.Formula ?? string.Empty; }
            set
            {
                string formula = (value ?? string.Empty).Trim();
                if (formula.StartsWith("="))
                {
                    formula = formula.Substring(1);
                }
                if (formula.Length == 0 && Data?.Formula == null)
                {
                    return;
                }
                Edit().Formula = formula.Length == 0 ? null : formula;
                if (!header)
                {
                    sheet.OnFormulaSet(row, column, formula.Length > 0);
                }
            }
        }

        public string Note
        {
            get { return Data?.Note; }
            set
            {
                Edit().Note = value;
                sheet.OnValueSet(header, row, column);
            }
        }

        public object Tag
        {
            get { return Data?.Tag; }
            set { Edit().Tag = value; }
        }

        public bool Locked
        {
            get { return header ? Data?.Locked ?? false : sheet.LockedAt(row, column); }
            set
            {
                Edit().Locked = value;
                Changed();
            }
        }

        public Color BackColor
        {
            get { return Data?.BackColor ?? Color.Empty; }
            set
            {
                Edit().BackColor = value;
                Changed();
            }
        }

        public Color ForeColor
        {
            get { return Data?.ForeColor ?? Color.Empty; }
            set
            {
                Edit().ForeColor = value;
                Changed();
            }
        }

        public Font Font
        {
            get { return Data?.Font; }
            set
            {
                Edit().Font = value;
                Changed();
            }
        }

        public IBorder Border
        {
            get { return Data?.Border; }
            set
            {
                Edit().Border = value;
                Changed();
            }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return Data?.HAlign ?? CellHorizontalAlignment.General; }
            set
            {
                Edit().HAlign = value;
                Changed();
            }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { return Data?.VAlign ?? CellVerticalAlignment.General; }
            set
            {
                Edit().VAlign = value;
                Changed();
            }
        }

        public BaseCellType CellType
        {
            get { return Data?.CellType; }
            set
            {
                Edit().CellType = value;
                Changed();
            }
        }

        public int ColumnSpan
        {
            get { return Data?.ColumnSpan ?? 1; }
            set
            {
                Edit().ColumnSpan = Math.Max(1, value);
                Changed();
            }
        }

        public int TextIndent
        {
            get { return Data?.TextIndent ?? 0; }
            set
            {
                Edit().TextIndent = value;
                Changed();
            }
        }

        public void ResetFormula() => Formula = string.Empty;

        public void ResetText()
        {
            CellData data = Data;
            if (data == null)
            {
                return;
            }
            if (header)
            {
                data.Text = null;
                Changed();
            }
            else
            {
                Value = null;
            }
        }

        public void ResetBackColor() => Reset(d => d.BackColor = Color.Empty);
        public void ResetForeColor() => Reset(d => d.ForeColor = Color.Empty);
        public void ResetFont() => Reset(d => d.Font = null);
        public void ResetHorizontalAlignment() => Reset(d => d.HAlign = null);
        public void ResetVerticalAlignment() => Reset(d => d.VAlign = null);

        public override bool Equals(object obj)
        {
            Cell other = obj as Cell;
            return other != null && other.sheet == sheet && other.header == header && other.row == row && other.column == column;
        }

        public override int GetHashCode() => (row * 397) ^ column ^ (header ? 0x40000000 : 0) ^ sheet.GetHashCode();

        public override string ToString() => Convert.ToString(Value, CultureInfo.CurrentCulture) ?? string.Empty;

        private void Reset(Action<CellData> reset)
        {
            CellData data = Data;
            if (data != null)
            {
                reset(data);
                Changed();
            }
        }

        private void Changed() => sheet.Owner?.OnSheetChanged(sheet);
    }

    public sealed class Rows
    {
        private readonly SheetView sheet;
        private readonly bool header;

        internal Rows(SheetView sheet, bool header)
        {
            this.sheet = sheet;
            this.header = header;
        }

        public int Count
        {
            // The column header always has exactly one row in this stub, and setting Count on it
            // is ignored. In Spread the number of column header rows can be changed.
            get { return header ? 1 : sheet.RowCount; }
            set
            {
                if (!header)
                {
                    sheet.RowCount = value;
                }
            }
        }

        public Row this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                return new Row(sheet, header, index);
            }
        }
    }

    public sealed class Row
    {
        private readonly SheetView sheet;
        private readonly bool header;

        internal Row(SheetView sheet, bool header, int index)
        {
            this.sheet = sheet;
            this.header = header;
            Index = index;
        }

        public int Index { get; }

        private LineData Data(bool create) => sheet.Line(header ? sheet.HeaderRowMap : sheet.RowMap, Index, create);

        public Font Font
        {
            get { return Data(false)?.Font ?? SheetView.DefaultFont; }
            set { Data(true).Font = value; Changed(); }
        }

        public Color BackColor
        {
            get { return Data(false)?.BackColor ?? Color.Empty; }
            set { Data(true).BackColor = value; Changed(); }
        }

        public Color ForeColor
        {
            get { return Data(false)?.ForeColor ?? Color.Empty; }
            set { Data(true).ForeColor = value; Changed(); }
        }

        public float Height
        {
            get
            {
                if (!header)
                {
                    return sheet.RowHeight(Index);
                }
                LineData data = Data(false);
                return data == null || data.Size < 0 ? SheetView.DefaultRowHeight : data.Size;
            }
            set { Data(true).Size = Math.Max(0, value); Changed(); }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { return Data(false)?.VAlign ?? CellVerticalAlignment.General; }
            set { Data(true).VAlign = value; Changed(); }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return Data(false)?.HAlign ?? CellHorizontalAlignment.General; }
            set { Data(true).HAlign = value; Changed(); }
        }

        public bool Locked
        {
            get { return Data(false)?.Locked ?? sheet.DefaultLocked; }
            set { Data(true).Locked = value; Changed(); }
        }

        public bool Visible
        {
            get { return Data(false)?.Visible ?? true; }
            set { Data(true).Visible = value; Changed(); }
        }

        public float GetPreferredHeight() => header ? SheetView.DefaultRowHeight : sheet.PreferredHeight(Index);

        public void ResetBackColor()
        {
            LineData data = Data(false);
            if (data != null)
            {
                data.BackColor = Color.Empty;
                Changed();
            }
        }

        private void Changed() => sheet.Owner?.OnSheetChanged(sheet);
    }

    public sealed class Columns
    {
        private readonly SheetView sheet;

        internal Columns(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.ColumnCount;

        public Column this[int index]
        {
            get
            {
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(index));
                }
                return new Column(sheet, index);
            }
        }
    }

    public sealed class Column
    {
        private readonly SheetView sheet;

        internal Column(SheetView sheet, int index)
        {
            this.sheet = sheet;
            Index = index;
        }

        public int Index { get; }
        public string Label => SheetView.ColumnLetters(Index);

        public float Width
        {
            get { return sheet.ColumnWidth(Index); }
            set
            {
                sheet.Line(sheet.ColumnMap, Index, true).Size = Math.Max(0, value);
                sheet.Owner?.OnSheetChanged(sheet);
            }
        }

        public bool Visible
        {
            get { return sheet.ColumnVisible(Index); }
            set
            {
                sheet.Line(sheet.ColumnMap, Index, true).Visible = value;
                sheet.Owner?.OnSheetChanged(sheet);
            }
        }

        public float GetPreferredWidth() => sheet.PreferredWidth(Index);
    }

    public sealed class ColumnHeader
    {
        private readonly SheetView sheet;

        internal ColumnHeader(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Cells Cells => new Cells(sheet, true);
        public Rows Rows => new Rows(sheet, true);
    }
}
