// Stand-in for FarPoint Spread for WinForms: OpenExcel/SaveExcel flags and the Excel file work behind them,
// plus formula calculation. Written for the calls this program makes; .xls and .xlsx are handed on to NPOI.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NpoiCellType = NPOI.SS.UserModel.CellType;
using NpoiHAlign = NPOI.SS.UserModel.HorizontalAlignment;
using NpoiVAlign = NPOI.SS.UserModel.VerticalAlignment;

namespace FarPoint.Excel
{
    [Flags]
    public enum ExcelOpenFlags
    {
        NoFlagsSet = 0,
        DataOnly = 1,
        DocumentCaching = 512,
        DoNotRecalculateAfterLoad = 1024
    }

    [Flags]
    public enum ExcelSaveFlags
    {
        NoFlagsSet = 0,
        UseOOXMLFormat = 64,
        DocumentCaching = 2048
    }

    public sealed class ExcelWarningList : List<string>
    {
    }
}

namespace FarPoint.Win.Spread
{
    internal static class ExcelIO
    {
        internal static IWorkbook Load(string fileName)
        {
            byte[] bytes = File.ReadAllBytes(fileName);
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                if (bytes.Length > 1 && bytes[0] == 'P' && bytes[1] == 'K')
                {
                    return new XSSFWorkbook(stream);
                }
                return new HSSFWorkbook(stream);
            }
        }

        internal static List<SheetView> Read(IWorkbook workbook, bool dataOnly, bool keepSource)
        {
            List<SheetView> sheets = new List<SheetView>();
            Dictionary<string, Font> fonts = new Dictionary<string, Font>();
            IFont defaultFont = workbook.GetFontAt(0);
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                ISheet source = workbook.GetSheetAt(i);
                SheetView sheet = new SheetView(source.SheetName);
                sheet.DefaultLocked = true;
                sheet.Visible = !workbook.IsSheetHidden(i) && !workbook.IsSheetVeryHidden(i);
                sheet.Protect = source.Protect;
                int rowCount = 0;
                int columnCount = 0;
                for (System.Collections.IEnumerator rows = source.GetRowEnumerator(); rows.MoveNext();)
                {
                    IRow row = (IRow)rows.Current;
                    int r = row.RowNum;
                    rowCount = Math.Max(rowCount, r + 1);
                    columnCount = Math.Max(columnCount, (int)row.LastCellNum);
                    if (row.ZeroHeight)
                    {
                        sheet.Line(sheet.RowMap, r, true).Visible = false;
                    }
                    else if (row.Height != source.DefaultRowHeight)
                    {
                        sheet.Line(sheet.RowMap, r, true).Size = row.HeightInPoints / 0.75f;
                    }
                    foreach (ICell cell in row)
                    {
                        object value = ReadValue(cell);
                        string formula = !dataOnly && cell.CellType == NpoiCellType.Formula ? FormulaOf(cell) : null;
                        ICellStyle style = cell.CellStyle;
                        bool unlocked = style != null && !style.IsLocked;
                        if (value == null && formula == null && !unlocked && (dataOnly || style == null || style.Index == 0))
                        {
                            continue;
                        }
                        CellData data = sheet.Get(false, r, cell.ColumnIndex);
                        data.Value = value;
                        data.Formula = formula;
                        if (formula != null)
                        {
                            sheet.FormulaCells.Add(SheetView.Key(r, cell.ColumnIndex));
                        }
                        if (unlocked)
                        {
                            data.Locked = false;
                        }
                        if (!dataOnly && style != null)
                        {
                            ReadStyle(workbook, style, defaultFont, data, fonts);
                        }
                    }
                }
                for (int m = 0; m < source.NumMergedRegions; m++)
                {
                    CellRangeAddress region = source.GetMergedRegion(m);
                    // Only horizontal spans are taken from merged regions. A region spanning
                    // several rows loses its extra rows, and a one-column vertical merge is
                    // dropped entirely. FarPoint's import turns such regions into row spans as
                    // well.
                    if (region.LastColumn > region.FirstColumn)
                    {
                        sheet.Get(false, region.FirstRow, region.FirstColumn).ColumnSpan = region.LastColumn - region.FirstColumn + 1;
                    }
                }
                foreach (KeyValuePair<CellAddress, IComment> comment in source.GetCellComments())
                {
                    sheet.Get(false, comment.Key.Row, comment.Key.Column).Note = comment.Value.String?.String;
                    rowCount = Math.Max(rowCount, comment.Key.Row + 1);
                    columnCount = Math.Max(columnCount, comment.Key.Column + 1);
                }
                for (int c = 0; c < columnCount; c++)
                {
                    LineData column = sheet.Line(sheet.ColumnMap, c, true);
                    column.Size = (float)source.GetColumnWidthInPixels(c);
                    column.Visible = !source.IsColumnHidden(c);
                    ICellStyle columnStyle = source.GetColumnStyle(c);
                    if (columnStyle != null && !columnStyle.IsLocked)
                    {
                        column.Locked = false;
                    }
                }
                sheet.SetSize(rowCount, columnCount);
                if (keepSource)
                {
                    sheet.Source = source;
                    sheet.Edited = new HashSet<long>();
                }
                sheets.Add(sheet);
            }
            return sheets;
        }

        private static string FormulaOf(ICell cell)
        {
            try
            {
                return cell.CellFormula;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static object ReadValue(ICell cell)
        {
            NpoiCellType type = cell.CellType == NpoiCellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case NpoiCellType.Numeric:
                    bool isDate = false;
                    try
                    {
                        isDate = DateUtil.IsCellDateFormatted(cell);
                    }
                    catch (Exception)
                    {
                    }
                    return isDate ? (object)DateUtil.GetJavaDate(cell.NumericCellValue) : cell.NumericCellValue;
                case NpoiCellType.String:
                    return cell.StringCellValue;
                case NpoiCellType.Boolean:
                    return cell.BooleanCellValue;
                case NpoiCellType.Error:
                    return FormulaError.ForInt(cell.ErrorCellValue).String;
                default:
                    return null;
            }
        }

        private static void ReadStyle(IWorkbook workbook, ICellStyle style, IFont defaultFont, CellData data, Dictionary<string, Font> fonts)
        {
            IFont font = style.GetFont(workbook);
            if (font.Index != defaultFont.Index)
            {
                FontStyle fontStyle = (font.IsBold ? FontStyle.Bold : FontStyle.Regular) | (font.IsItalic ? FontStyle.Italic : FontStyle.Regular) | (font.Underline != FontUnderlineType.None ? FontStyle.Underline : FontStyle.Regular);
                string key = font.FontName + "|" + font.FontHeightInPoints + "|" + fontStyle;
                Font drawingFont;
                if (!fonts.TryGetValue(key, out drawingFont))
                {
                    drawingFont = new Font(font.FontName, (float)Math.Max(1, font.FontHeightInPoints), fontStyle, GraphicsUnit.Point);
                    fonts[key] = drawingFont;
                }
                data.Font = drawingFont;
            }
            Color foreColor = font is XSSFFont xssfFont ? ToColor(xssfFont.GetXSSFColor()) : font is HSSFFont hssfFont && workbook is HSSFWorkbook hssf ? ToColor(hssfFont.GetHSSFColor(hssf)) : Color.Empty;
            if (!foreColor.IsEmpty && foreColor.ToArgb() != Color.Black.ToArgb())
            {
                data.ForeColor = foreColor;
            }
            if (style.FillPattern == FillPattern.SolidForeground)
            {
                data.BackColor = ToColor(style.FillForegroundColorColor);
            }
            switch (style.Alignment)
            {
                case NpoiHAlign.Left:
                    data.HAlign = CellHorizontalAlignment.Left;
                    break;
                case NpoiHAlign.Center:
                case NpoiHAlign.CenterSelection:
                    data.HAlign = CellHorizontalAlignment.Center;
                    break;
                case NpoiHAlign.Right:
                    data.HAlign = CellHorizontalAlignment.Right;
                    break;
            }
            if (style.VerticalAlignment == NpoiVAlign.Top)
            {
                data.VAlign = CellVerticalAlignment.Top;
            }
            else if (style.VerticalAlignment == NpoiVAlign.Center)
            {
                data.VAlign = CellVerticalAlignment.Center;
            }
            if (style.WrapText)
            {
                // Any wrapped cell gets a bare edit cell type. The file's number and date formats
                // are never read into cell types, so imported cells show their values in general
                // format. FarPoint's import keeps those formats.
                data.CellType = new EditBaseCellType { WordWrap = true };
            }
            data.TextIndent = style.Indention * 10;
            if (style.BorderLeft != BorderStyle.None || style.BorderTop != BorderStyle.None || style.BorderRight != BorderStyle.None || style.BorderBottom != BorderStyle.None)
            {
                // Every border that is read becomes a thin black line on each side that has one.
                // The border's own line style and color in the file are dropped, unlike FarPoint's
                // import, which keeps them.
                data.Border = new LineBorder(Color.Black, 1, style.BorderLeft != BorderStyle.None, style.BorderTop != BorderStyle.None, style.BorderRight != BorderStyle.None, style.BorderBottom != BorderStyle.None);
            }
        }

        private static Color ToColor(IColor color)
        {
            try
            {
                if (color is ExtendedColor extended && extended.RGB != null && extended.RGB.Length >= 3)
                {
                    byte[] rgb = extended.RGB;
                    int offset = rgb.Length - 3;
                    return Color.FromArgb(rgb[offset], rgb[offset + 1], rgb[offset + 2]);
                }
                if (color is HSSFColor indexed)
                {
                    byte[] triplet = indexed.RGB;
                    return Color.FromArgb(triplet[0], triplet[1], triplet[2]);
                }
            }
            catch (Exception)
            {
            }
            return Color.Empty;
        }

        internal static void Write(FpSpread spread, string fileName, bool ooxml)
        {
            IWorkbook workbook = ooxml ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            StyleMaker styles = new StyleMaker(workbook);
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<ISheet> targets = new List<ISheet>();
            for (int i = 0; i < spread.Sheets.Count; i++)
            {
                targets.Add(workbook.CreateSheet(SafeName(spread.Sheets[i].SheetName, names)));
            }
            int firstVisible = -1;
            for (int i = 0; i < spread.Sheets.Count; i++)
            {
                WriteSheet(workbook, spread.Sheets[i], targets[i], styles, ooxml);
                if (firstVisible < 0 && spread.Sheets[i].Visible)
                {
                    firstVisible = i;
                }
            }
            if (targets.Count == 0)
            {
                workbook.CreateSheet("Sheet1");
            }
            if (firstVisible >= 0)
            {
                int active = spread.ActiveSheet != null && spread.ActiveSheet.Visible ? spread.Sheets.IndexOf(spread.ActiveSheet) : firstVisible;
                workbook.SetActiveSheet(active);
                workbook.SetSelectedTab(active);
                workbook.FirstVisibleTab = firstVisible;
                for (int i = 0; i < spread.Sheets.Count; i++)
                {
                    if (!spread.Sheets[i].Visible)
                    {
                        workbook.SetSheetHidden(i, SheetState.Hidden);
                    }
                }
            }
            Save(workbook, fileName);
        }

        private static void WriteSheet(IWorkbook workbook, SheetView sheet, ISheet target, StyleMaker styles, bool ooxml)
        {
            int maxRows = Math.Min(sheet.RowCount, ooxml ? 1048576 : 65536);
            int maxColumns = Math.Min(sheet.ColumnCount, ooxml ? 16384 : 256);
            bool protect = sheet.Protect && HasLocks(sheet);
            foreach (KeyValuePair<int, LineData> entry in sheet.ColumnMap)
            {
                if (entry.Key >= maxColumns)
                {
                    continue;
                }
                if (entry.Value.Size >= 0)
                {
                    target.SetColumnWidth(entry.Key, Math.Min(255 * 256, (int)(entry.Value.Size / 7f * 256f)));
                }
                if (!entry.Value.Visible)
                {
                    target.SetColumnHidden(entry.Key, true);
                }
            }
            if (protect && !sheet.DefaultLocked)
            {
                for (int c = 0; c < maxColumns; c++)
                {
                    target.SetDefaultColumnStyle(c, styles.Get(sheet, -1, c, null, null));
                }
            }
            foreach (KeyValuePair<int, LineData> entry in sheet.RowMap)
            {
                if (entry.Key >= maxRows)
                {
                    continue;
                }
                IRow row = target.GetRow(entry.Key) ?? target.CreateRow(entry.Key);
                if (entry.Value.Size >= 0)
                {
                    row.HeightInPoints = Math.Min(409f, entry.Value.Size * 0.75f);
                }
                if (!entry.Value.Visible)
                {
                    row.ZeroHeight = true;
                }
                if (entry.Value.Font != null || !entry.Value.BackColor.IsEmpty || !entry.Value.ForeColor.IsEmpty || entry.Value.Locked.HasValue || entry.Value.HAlign.HasValue || entry.Value.VAlign.HasValue)
                {
                    row.RowStyle = styles.Get(sheet, entry.Key, -1, null, null);
                }
            }
            IDrawing drawing = null;
            List<long> spans = new List<long>();
            foreach (KeyValuePair<long, CellData> entry in sheet.CellMap)
            {
                int r = SheetView.RowOf(entry.Key);
                int c = SheetView.ColumnOf(entry.Key);
                if (r >= maxRows || c >= maxColumns)
                {
                    continue;
                }
                CellData data = entry.Value;
                IRow row = target.GetRow(r) ?? target.CreateRow(r);
                ICell cell = row.CreateCell(c);
                if (data.Formula != null)
                {
                    SetFormula(cell, data.Formula, data.Value);
                }
                else
                {
                    SetValue(cell, data.Value);
                }
                cell.CellStyle = styles.Get(sheet, r, c, data, data.Value);
                if (!string.IsNullOrEmpty(data.Note))
                {
                    drawing = drawing ?? target.CreateDrawingPatriarch();
                    AddComment(workbook, drawing, cell, data.Note);
                }
                if (data.ColumnSpan > 1)
                {
                    spans.Add(entry.Key);
                }
            }
            spans.Sort();
            int lastRow = -1;
            int lastColumn = -1;
            foreach (long key in spans)
            {
                int r = SheetView.RowOf(key);
                int c = SheetView.ColumnOf(key);
                if (r == lastRow && c <= lastColumn)
                {
                    continue;
                }
                int end = Math.Min(maxColumns - 1, c + sheet.CellMap[key].ColumnSpan - 1);
                if (end > c)
                {
                    target.AddMergedRegionUnsafe(new CellRangeAddress(r, r, c, end));
                    lastRow = r;
                    lastColumn = end;
                }
            }
            if (protect)
            {
                // Protection is written with an empty password. Cell locks come from StyleMaker,
                // and a sheet with no locked cell, row, column or default is left unprotected even
                // when Protect is set.
                target.ProtectSheet(string.Empty);
            }
        }

        private static bool HasLocks(SheetView sheet)
        {
            if (sheet.DefaultLocked)
            {
                return true;
            }
            foreach (CellData data in sheet.CellMap.Values)
            {
                if (data.Locked == true)
                {
                    return true;
                }
            }
            foreach (LineData line in sheet.RowMap.Values)
            {
                if (line.Locked == true)
                {
                    return true;
                }
            }
            foreach (LineData line in sheet.ColumnMap.Values)
            {
                if (line.Locked == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes back into the loaded workbook only the values, formulas and notes of cells
        /// recorded in Edited. Changes to fonts, colors, borders, sizes, spans or visibility are
        /// not saved, and neither are sheets added to the spread. Sheets removed from the spread
        /// stay in the file. Saving from FarPoint writes the spread's current sheets and
        /// formatting.
        /// </summary>
        internal static void WriteCached(FpSpread spread, IWorkbook workbook, string fileName)
        {
            foreach (SheetView sheet in spread.Sheets.ToList())
            {
                if (sheet.Source == null || sheet.Source.Workbook != workbook || sheet.Edited == null)
                {
                    continue;
                }
                ISheet target = sheet.Source;
                int index = workbook.GetSheetIndex(target);
                if (index >= 0 && target.SheetName != sheet.SheetName)
                {
                    try
                    {
                        workbook.SetSheetName(index, sheet.SheetName);
                    }
                    catch (Exception)
                    {
                    }
                }
                IDrawing drawing = null;
                foreach (long key in sheet.Edited)
                {
                    int r = SheetView.RowOf(key);
                    int c = SheetView.ColumnOf(key);
                    CellData data = sheet.Find(false, r, c);
                    IRow row = target.GetRow(r) ?? target.CreateRow(r);
                    ICell cell = row.GetCell(c) ?? row.CreateCell(c);
                    if (data != null && data.Formula != null)
                    {
                        if (cell.CellType != NpoiCellType.Formula || cell.CellFormula != data.Formula)
                        {
                            SetFormula(cell, data.Formula, data.Value);
                        }
                        continue;
                    }
                    if (cell.CellType == NpoiCellType.Formula)
                    {
                        cell.SetCellType(NpoiCellType.Blank);
                    }
                    SetValue(cell, data?.Value);
                    string note = data?.Note;
                    if (!string.IsNullOrEmpty(note) && cell.CellComment?.String?.String != note)
                    {
                        if (cell.CellComment != null)
                        {
                            cell.CellComment.String = workbook.GetCreationHelper().CreateRichTextString(note);
                        }
                        else
                        {
                            drawing = drawing ?? target.DrawingPatriarch ?? target.CreateDrawingPatriarch();
                            AddComment(workbook, drawing, cell, note);
                        }
                    }
                }
            }
            IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
            for (int i = 0; i < workbook.NumberOfSheets; i++)
            {
                ISheet target = workbook.GetSheetAt(i);
                for (System.Collections.IEnumerator rows = target.GetRowEnumerator(); rows.MoveNext();)
                {
                    foreach (ICell cell in (IRow)rows.Current)
                    {
                        if (cell.CellType == NpoiCellType.Formula)
                        {
                            try
                            {
                                evaluator.EvaluateFormulaCell(cell);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                target.ForceFormulaRecalculation = true;
            }
            Save(workbook, fileName);
        }

        private static void Save(IWorkbook workbook, string fileName)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                workbook.Write(buffer, true);
                File.WriteAllBytes(fileName, buffer.ToArray());
            }
        }

        private static void AddComment(IWorkbook workbook, IDrawing drawing, ICell cell, string note)
        {
            ICreationHelper helper = workbook.GetCreationHelper();
            IClientAnchor anchor = helper.CreateClientAnchor();
            anchor.Col1 = cell.ColumnIndex + 1;
            anchor.Col2 = cell.ColumnIndex + 4;
            anchor.Row1 = cell.RowIndex;
            anchor.Row2 = cell.RowIndex + 4;
            IComment comment = drawing.CreateCellComment(anchor);
            comment.String = helper.CreateRichTextString(note);
            cell.CellComment = comment;
        }

        internal static void SetFormula(ICell cell, string formula, object cached)
        {
            try
            {
                cell.SetCellFormula(formula);
            }
            catch (Exception)
            {
                // A formula that NPOI cannot parse is saved as its cached value. When there is no
                // cached value it is saved as the text "=" plus the formula, so the file holds no
                // live formula there. FarPoint writes such formulas as formulas.
                SetValue(cell, SheetView.IsEmpty(cached) ? "=" + formula : cached);
                return;
            }
            if (cached is string text)
            {
                cell.SetCellValue(text);
            }
            else if (cached is bool flag)
            {
                cell.SetCellValue(flag);
            }
            else if (cached is DateTime date)
            {
                cell.SetCellValue(DateUtil.GetExcelDate(date));
            }
            else if (cached != null && !(cached is DBNull))
            {
                double number;
                if (BaseCellType.TryNumber(cached, out number))
                {
                    cell.SetCellValue(number);
                }
            }
        }

        internal static void SetValue(ICell cell, object value)
        {
            if (value == null || value is DBNull)
            {
                cell.SetCellType(NpoiCellType.Blank);
            }
            else if (value is string text)
            {
                cell.SetCellValue(text.Length > 32767 ? text.Substring(0, 32767) : text);
            }
            else if (value is bool flag)
            {
                cell.SetCellValue(flag);
            }
            else if (value is DateTime date)
            {
                cell.SetCellValue(DateUtil.GetExcelDate(date));
            }
            else
            {
                double number;
                if (BaseCellType.TryNumber(value, out number))
                {
                    cell.SetCellValue(number);
                }
                else
                {
                    cell.SetCellValue(Convert.ToString(value));
                }
            }
        }

        internal static string SafeName(string name, HashSet<string> used)
        {
            string safe = WorkbookUtil.CreateSafeSheetName(string.IsNullOrEmpty(name) ? "Sheet" : name);
            string unique = safe;
            for (int n = 2; used.Contains(unique); n++)
            {
                string suffix = " (" + n + ")";
                unique = (safe.Length + suffix.Length > 31 ? safe.Substring(0, 31 - suffix.Length) : safe) + suffix;
            }
            used.Add(unique);
            return unique;
        }

        private sealed class StyleMaker
        {
            private readonly IWorkbook workbook;
            private readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            private readonly Dictionary<string, IFont> fonts = new Dictionary<string, IFont>();
            private readonly Dictionary<int, short> palette = new Dictionary<int, short>();
            private short nextPaletteIndex = 0x3F;

            internal StyleMaker(IWorkbook workbook)
            {
                this.workbook = workbook;
            }

            internal ICellStyle Get(SheetView sheet, int row, int column, CellData data, object value)
            {
                Font font = row < 0 ? sheet.Line(sheet.ColumnMap, column, false)?.Font : column < 0 ? sheet.Line(sheet.RowMap, row, false)?.Font : sheet.FontAt(row, column);
                Color back = row < 0 ? sheet.Line(sheet.ColumnMap, column, false)?.BackColor ?? Color.Empty : column < 0 ? sheet.Line(sheet.RowMap, row, false).BackColor : sheet.BackColorAt(row, column);
                Color fore = row < 0 ? sheet.Line(sheet.ColumnMap, column, false)?.ForeColor ?? Color.Empty : column < 0 ? sheet.Line(sheet.RowMap, row, false).ForeColor : sheet.ForeColorAt(row, column);
                CellHorizontalAlignment hAlign = row < 0 || column < 0 ? (row < 0 ? sheet.Line(sheet.ColumnMap, column, false)?.HAlign : sheet.Line(sheet.RowMap, row, false).HAlign) ?? CellHorizontalAlignment.General : sheet.HAlignAt(row, column);
                CellVerticalAlignment vAlign = row < 0 || column < 0 ? (row < 0 ? sheet.Line(sheet.ColumnMap, column, false)?.VAlign : sheet.Line(sheet.RowMap, row, false).VAlign) ?? CellVerticalAlignment.General : sheet.VAlignAt(row, column);
                bool locked = row < 0 ? sheet.Line(sheet.ColumnMap, column, false)?.Locked ?? sheet.DefaultLocked : column < 0 ? sheet.Line(sheet.RowMap, row, false).Locked ?? sheet.DefaultLocked : sheet.LockedAt(row, column);
                LineBorder border = data?.Border as LineBorder;
                bool wrap = data?.CellType is EditBaseCellType edit && edit.WordWrap;
                string format = data?.CellType?.ExcelFormat;
                if (format == null && value is DateTime date)
                {
                    format = date.TimeOfDay == TimeSpan.Zero ? "dd/mm/yyyy" : "dd/mm/yyyy hh:mm";
                }
                if (data?.CellType is NumberCellType && value is string)
                {
                    format = null;
                }
                int indent = Math.Min(15, (data?.TextIndent ?? 0) / 10);
                string fontKey = font == null || font == SheetView.DefaultFont ? string.Empty : font.Name + "|" + font.SizeInPoints + "|" + (int)font.Style;
                fontKey += "|" + (fore.IsEmpty ? string.Empty : fore.ToArgb().ToString());
                string borderKey = border == null ? string.Empty : border.Color.ToArgb() + "," + border.Thickness + "," + border.Left + border.Top + border.Right + border.Bottom;
                string key = string.Join(";", fontKey, back.IsEmpty ? string.Empty : back.ToArgb().ToString(), hAlign, vAlign, locked, borderKey, wrap, format, indent);
                ICellStyle style;
                if (styles.TryGetValue(key, out style))
                {
                    return style;
                }
                style = workbook.CreateCellStyle();
                if (fontKey != "|")
                {
                    style.SetFont(MakeFont(font ?? SheetView.DefaultFont, fore, fontKey));
                }
                if (!back.IsEmpty)
                {
                    style.FillPattern = FillPattern.SolidForeground;
                    SetFillColor(style, back);
                }
                style.Alignment = hAlign == CellHorizontalAlignment.Left ? NpoiHAlign.Left : hAlign == CellHorizontalAlignment.Center ? NpoiHAlign.Center : hAlign == CellHorizontalAlignment.Right ? NpoiHAlign.Right : NpoiHAlign.General;
                style.VerticalAlignment = vAlign == CellVerticalAlignment.Top ? NpoiVAlign.Top : vAlign == CellVerticalAlignment.Center ? NpoiVAlign.Center : NpoiVAlign.Bottom;
                style.IsLocked = locked;
                style.WrapText = wrap;
                style.Indention = (short)indent;
                if (format != null)
                {
                    style.DataFormat = workbook.CreateDataFormat().GetFormat(format);
                }
                if (border != null)
                {
                    BorderStyle line = border.Thickness <= 1 ? BorderStyle.Thin : border.Thickness == 2 ? BorderStyle.Medium : BorderStyle.Thick;
                    if (border.Left)
                    {
                        style.BorderLeft = line;
                    }
                    if (border.Top)
                    {
                        style.BorderTop = line;
                    }
                    if (border.Right)
                    {
                        style.BorderRight = line;
                    }
                    if (border.Bottom)
                    {
                        style.BorderBottom = line;
                    }
                    SetBorderColor(style, border.Color);
                }
                styles[key] = style;
                return style;
            }

            private IFont MakeFont(Font font, Color fore, string key)
            {
                IFont made;
                if (fonts.TryGetValue(key, out made))
                {
                    return made;
                }
                made = workbook.CreateFont();
                made.FontName = font.Name;
                made.FontHeightInPoints = font.SizeInPoints;
                made.IsBold = font.Bold;
                made.IsItalic = font.Italic;
                made.Underline = font.Underline ? FontUnderlineType.Single : FontUnderlineType.None;
                if (!fore.IsEmpty)
                {
                    if (made is XSSFFont xssfFont)
                    {
                        xssfFont.SetColor(new XSSFColor(new[] { fore.R, fore.G, fore.B }));
                    }
                    else
                    {
                        made.Color = PaletteIndex(fore);
                    }
                }
                fonts[key] = made;
                return made;
            }

            private void SetFillColor(ICellStyle style, Color color)
            {
                if (style is XSSFCellStyle xssfStyle)
                {
                    xssfStyle.SetFillForegroundColor(new XSSFColor(new[] { color.R, color.G, color.B }));
                }
                else
                {
                    style.FillForegroundColor = PaletteIndex(color);
                }
            }

            private void SetBorderColor(ICellStyle style, Color color)
            {
                if (style is XSSFCellStyle xssfStyle)
                {
                    XSSFColor xssfColor = new XSSFColor(new[] { color.R, color.G, color.B });
                    xssfStyle.SetLeftBorderColor(xssfColor);
                    xssfStyle.SetTopBorderColor(xssfColor);
                    xssfStyle.SetRightBorderColor(xssfColor);
                    xssfStyle.SetBottomBorderColor(xssfColor);
                }
                else
                {
                    short index = PaletteIndex(color);
                    style.LeftBorderColor = index;
                    style.TopBorderColor = index;
                    style.RightBorderColor = index;
                    style.BottomBorderColor = index;
                }
            }

            private short PaletteIndex(Color color)
            {
                short index;
                if (palette.TryGetValue(color.ToArgb(), out index))
                {
                    return index;
                }
                HSSFPalette colors = ((HSSFWorkbook)workbook).GetCustomPalette();
                HSSFColor found = colors.FindColor(color.R, color.G, color.B);
                if (found != null)
                {
                    index = found.Indexed;
                }
                else if (nextPaletteIndex >= 0x20)
                {
                    index = nextPaletteIndex--;
                    colors.SetColorAtIndex(index, color.R, color.G, color.B);
                }
                else
                {
                    index = colors.FindSimilarColor(color.R, color.G, color.B).Indexed;
                }
                palette[color.ToArgb()] = index;
                return index;
            }
        }
    }

    /// <summary>
    /// Formulas are computed by NPOI's evaluator over an .xlsx copy of all sheets, not by
    /// FarPoint's own calculation engine. Results therefore follow NPOI's function set and rules.
    /// </summary>
    internal sealed class CalcEngine
    {
        private readonly FpSpread spread;
        private XSSFWorkbook mirror;
        private IFormulaEvaluator evaluator;
        private Dictionary<SheetView, ISheet> sheets;
        private bool dirty;

        internal CalcEngine(FpSpread spread)
        {
            this.spread = spread;
        }

        internal void Reset()
        {
            mirror = null;
            evaluator = null;
            sheets = null;
            dirty = true;
        }

        internal void MarkCalculated()
        {
            dirty = false;
        }

        internal void ValueChanged(SheetView sheet, int row, int column)
        {
            dirty = true;
            if (mirror == null)
            {
                return;
            }
            ISheet target;
            if (!sheets.TryGetValue(sheet, out target))
            {
                Reset();
                return;
            }
            ICell cell = CellAt(target, row, column);
            if (cell.CellType == NpoiCellType.Formula)
            {
                return;
            }
            SetMirrorValue(cell, sheet.Find(false, row, column)?.Value);
            evaluator.NotifyUpdateCell(cell);
        }

        internal void EnsureCalculated()
        {
            if (dirty)
            {
                Recalculate();
            }
        }

        internal void Recalculate()
        {
            dirty = false;
            List<SheetView> all = spread.Sheets.ToList();
            if (!all.Exists(s => s.FormulaCells.Count > 0))
            {
                return;
            }
            if (mirror == null)
            {
                Build(all);
            }
            foreach (SheetView sheet in all)
            {
                // A sheet with AutoCalculation off is skipped even by this explicit Recalculate,
                // so its formula cells keep their old values.
                if (!sheet.AutoCalculation)
                {
                    continue;
                }
                ISheet target = sheets[sheet];
                foreach (long key in sheet.FormulaCells)
                {
                    ICell cell = target.GetRow(SheetView.RowOf(key))?.GetCell(SheetView.ColumnOf(key));
                    if (cell == null || cell.CellType != NpoiCellType.Formula)
                    {
                        continue;
                    }
                    try
                    {
                        // If evaluation throws, for example on a function NPOI does not implement,
                        // the cell silently keeps its previous value. FarPoint would show an error
                        // value such as #NAME? instead.
                        CellValue result = evaluator.Evaluate(cell);
                        sheet.CellMap[key].Value = FromResult(result);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void Build(List<SheetView> all)
        {
            mirror = new XSSFWorkbook();
            sheets = new Dictionary<SheetView, ISheet>();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (SheetView sheet in all)
            {
                sheets[sheet] = mirror.CreateSheet(ExcelIO.SafeName(sheet.SheetName, names));
            }
            foreach (SheetView sheet in all)
            {
                ISheet target = sheets[sheet];
                foreach (KeyValuePair<long, CellData> entry in sheet.CellMap)
                {
                    if (entry.Value.Formula == null && !SheetView.IsEmpty(entry.Value.Value))
                    {
                        SetMirrorValue(CellAt(target, SheetView.RowOf(entry.Key), SheetView.ColumnOf(entry.Key)), entry.Value.Value);
                    }
                }
            }
            foreach (SheetView sheet in all)
            {
                ISheet target = sheets[sheet];
                foreach (long key in sheet.FormulaCells)
                {
                    CellData data = sheet.CellMap[key];
                    ICell cell = CellAt(target, SheetView.RowOf(key), SheetView.ColumnOf(key));
                    try
                    {
                        cell.SetCellFormula(data.Formula);
                    }
                    catch (Exception)
                    {
                        // A formula the mirror cannot parse is stored there as its last value.
                        // Every later recalculation then leaves that cell, and any formula that
                        // reads it, working from that fixed value.
                        SetMirrorValue(cell, data.Value);
                    }
                }
            }
            evaluator = mirror.GetCreationHelper().CreateFormulaEvaluator();
        }

        private static ICell CellAt(ISheet sheet, int row, int column)
        {
            IRow line = sheet.GetRow(row) ?? sheet.CreateRow(row);
            return line.GetCell(column) ?? line.CreateCell(column);
        }

        private static void SetMirrorValue(ICell cell, object value)
        {
            double number;
            if (value is string text && BaseCellType.TryNumber(text, out number))
            {
                cell.SetCellValue(number);
                return;
            }
            ExcelIO.SetValue(cell, value);
        }

        private static object FromResult(CellValue result)
        {
            switch (result.CellType)
            {
                case NpoiCellType.Numeric:
                    return result.NumberValue;
                case NpoiCellType.String:
                    return result.StringValue;
                case NpoiCellType.Boolean:
                    return result.BooleanValue;
                case NpoiCellType.Error:
                    return FormulaError.ForInt(result.ErrorValue).String;
                default:
                    return null;
            }
        }
    }
}
