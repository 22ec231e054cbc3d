// Stand-in for FarPoint Spread for WinForms: PrintInfo and PrintSheet, which writes the sheet as a plain PDF file.
// Written for the calls this program makes (printing to PDF only); Excel files are handed on to NPOI elsewhere.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// Writes a sheet's used range as a PDF file. Write finds the rows and visible columns that
    /// hold data and converts column widths from pixels to points, scaling them to fit one A4
    /// portrait page width. It builds each page's drawing operators in a StringBuilder, using Box
    /// for boxes and Text with Escape for text. Assemble then wraps the pages with a catalog, two
    /// Helvetica fonts and a cross-reference table.
    /// </summary>
    public enum PrintHeader { Show, Hide }

    public sealed class PrintInfo
    {
        public PrintHeader ShowRowHeader { get; set; }
        public PrintHeader ShowColumnHeader { get; set; }
        public bool ShowGrid { get; set; } = true;
        public bool ShowShadows { get; set; } = true;
        public bool ShowBorder { get; set; } = true;
        public bool PrintToPdf { get; set; }
        public bool ShowPrintDialog { get; set; }
        public string PdfFileName { get; set; }
    }

    internal static class PdfPrinter
    {
        private const float PageWidth = 595f;
        private const float PageHeight = 842f;
        private const float Margin = 36f;

        /// <summary>
        /// Unlike Spread, this stub has no margin, orientation or page-size settings, and it never
        /// reads ShowShadows, ShowBorder, ShowPrintDialog or PrintToPdf.
        /// </summary>
        internal static void Write(SheetView sheet, PrintInfo info, string fileName)
        {
            int lastRow = Math.Min(sheet.RowCount, sheet.GetLastNonEmptyRow(NonEmptyItemFlag.Data) + 1);
            int lastColumn = 0;
            foreach (KeyValuePair<long, CellData> entry in sheet.CellMap)
            {
                if (entry.Value.HasData && SheetView.RowOf(entry.Key) < lastRow)
                {
                    lastColumn = Math.Max(lastColumn, SheetView.ColumnOf(entry.Key) + Math.Max(1, entry.Value.ColumnSpan));
                }
            }
            lastColumn = Math.Min(lastColumn, sheet.ColumnCount);
            List<int> columns = new List<int>();
            float total = info.ShowRowHeader == PrintHeader.Show ? 30f : 0f;
            for (int c = 0; c < lastColumn; c++)
            {
                if (sheet.ColumnVisible(c))
                {
                    columns.Add(c);
                    total += sheet.ColumnWidth(c) * 0.75f;
                }
            }
            // Columns never continue onto further pages here. A sheet wider than the page is
            // shrunk, text included, whereas Spread prints the extra columns on more pages.
            float scale = total > PageWidth - 2 * Margin ? (PageWidth - 2 * Margin) / total : 1f;
            float rowHeaderWidth = info.ShowRowHeader == PrintHeader.Show ? 30f * scale : 0f;
            float headerHeight = info.ShowColumnHeader == PrintHeader.Show ? 15f * scale : 0f;
            List<StringBuilder> pages = new List<StringBuilder>();
            StringBuilder page = null;
            float y = 0;
            for (int r = 0; r < lastRow || page == null; r++)
            {
                float height = r < lastRow ? sheet.RowHeight(r) * 0.75f * scale : 0f;
                if (page == null || y + height > PageHeight - Margin)
                {
                    page = new StringBuilder();
                    pages.Add(page);
                    y = Margin;
                    if (headerHeight > 0)
                    {
                        float x = Margin + rowHeaderWidth;
                        foreach (int c in columns)
                        {
                            float width = sheet.ColumnWidth(c) * 0.75f * scale;
                            Box(page, x, y, width, headerHeight, Color.Empty, true);
                            Text(page, SheetView.ColumnLetters(c), x, y, width, headerHeight, 8f * scale, false, CellHorizontalAlignment.Center, 0);
                            x += width;
                        }
                        y += headerHeight;
                    }
                }
                if (r >= lastRow || !sheet.RowVisible(r))
                {
                    continue;
                }
                if (rowHeaderWidth > 0)
                {
                    Box(page, Margin, y, rowHeaderWidth, height, Color.Empty, true);
                    Text(page, (r + 1).ToString(CultureInfo.InvariantCulture), Margin, y, rowHeaderWidth, height, 8f * scale, false, CellHorizontalAlignment.Center, 0);
                }
                float left = Margin + rowHeaderWidth;
                int coveredUntil = -1;
                for (int i = 0; i < columns.Count; i++)
                {
                    int c = columns[i];
                    float width = sheet.ColumnWidth(c) * 0.75f * scale;
                    if (c <= coveredUntil)
                    {
                        left += width;
                        continue;
                    }
                    int span = sheet.SpanAt(r, c);
                    coveredUntil = c + span - 1;
                    float spanWidth = width;
                    for (int j = i + 1; j < columns.Count && columns[j] <= coveredUntil; j++)
                    {
                        spanWidth += sheet.ColumnWidth(columns[j]) * 0.75f * scale;
                    }
                    Box(page, left, y, spanWidth, height, sheet.BackColorAt(r, c), info.ShowGrid);
                    CellData data = sheet.Find(false, r, c);
                    if (data != null && data.HasData)
                    {
                        Font font = sheet.FontAt(r, c);
                        bool wrap = data.CellType is EditBaseCellType edit && edit.WordWrap;
                        Text(page, sheet.DisplayText(r, c), left, y, spanWidth, height, font.SizeInPoints * scale, font.Bold, sheet.HAlignAt(r, c), data.TextIndent * 0.75f * scale, wrap);
                    }
                    left += width;
                }
                y += height;
            }
            File.WriteAllBytes(fileName, Assemble(pages));
        }

        private static string N(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

        private static void Box(StringBuilder page, float x, float top, float width, float height, Color fill, bool stroke)
        {
            float bottom = PageHeight - top - height;
            if (!fill.IsEmpty && fill.ToArgb() != Color.White.ToArgb())
            {
                page.Append(N(fill.R / 255f)).Append(' ').Append(N(fill.G / 255f)).Append(' ').Append(N(fill.B / 255f)).Append(" rg ");
                page.Append(N(x)).Append(' ').Append(N(bottom)).Append(' ').Append(N(width)).Append(' ').Append(N(height)).Append(" re f\n");
            }
            if (stroke)
            {
                page.Append("0.75 G 0.3 w ").Append(N(x)).Append(' ').Append(N(bottom)).Append(' ').Append(N(width)).Append(' ').Append(N(height)).Append(" re S\n");
            }
        }

        private static void Text(StringBuilder page, string text, float x, float top, float width, float height, float size, bool bold, CellHorizontalAlignment align, float indent, bool wrap = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            size = Math.Max(4f, size);
            List<string> lines = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                if (!wrap)
                {
                    lines.Add(paragraph);
                    continue;
                }
                string line = string.Empty;
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && candidate.Length * size * 0.5f > width - indent - 4)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }
                lines.Add(line);
            }
            float leading = size * 1.15f;
            float baseline = PageHeight - top - Math.Max(size, (height - leading * lines.Count) / 2f + size);
            page.Append("0 g\n");
            foreach (string line in lines)
            {
                float estimate = line.Length * size * 0.5f;
                float left = align == CellHorizontalAlignment.Right ? x + width - estimate - 2 : align == CellHorizontalAlignment.Center ? x + (width - estimate) / 2 : x + 2 + indent;
                page.Append("BT /").Append(bold ? "F2 " : "F1 ").Append(N(size)).Append(" Tf ").Append(N(left)).Append(' ').Append(N(baseline)).Append(" Td (").Append(Escape(line)).Append(") Tj ET\n");
                baseline -= leading;
            }
        }

        private static string Escape(string text)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in text)
            {
                if (ch == '(' || ch == ')' || ch == '\\')
                {
                    escaped.Append('\\').Append(ch);
                }
                else if (ch < 32 || ch > 255)
                {
                    // Text uses only the cell font's size and boldness, drawn in plain or bold
                    // Helvetica, so characters outside Latin-1 print as '?'. Spread draws with the
                    // cell's own font.
                    escaped.Append(ch < 32 ? ' ' : '?');
                }
                else if (ch > 126)
                {
                    escaped.Append('\\').Append(Convert.ToString(ch, 8).PadLeft(3, '0'));
                }
                else
                {
                    escaped.Append(ch);
                }
            }
            return escaped.ToString();
        }

        private static byte[] Assemble(List<StringBuilder> pages)
        {
            List<string> objects = new List<string>();
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < pages.Count; i++)
            {
                kids.Append(5 + 2 * i).Append(" 0 R ");
            }
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                string content = pages[i].ToString();
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + N(PageWidth) + " " + N(PageHeight) + "] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (6 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "endstream");
            }
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
            {
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
