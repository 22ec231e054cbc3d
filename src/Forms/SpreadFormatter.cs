using FarPoint.Win.Spread;

// Puts the column headers of an opened workbook back to plain letters: no mapping tags, texts or colours left from
// the file, so that periods can be mapped onto the columns.
public static class SpreadFormatter
{
    public static void FixHeader(FpSpread spread)
    {
        for (int sheetIndex = 0; sheetIndex < spread.Sheets.Count; sheetIndex++)
        {
            SheetView sheet = spread.Sheets[sheetIndex];
            sheet.ColumnHeader.Rows[0].ResetBackColor();
            for (int column = 0; column < sheet.ColumnCount; column++)
            {
                Cell cell = sheet.ColumnHeader.Cells[0, column];
                cell.ResetText();
                cell.Tag = null;
                cell.ResetFont();
                cell.ResetForeColor();
                cell.ResetHorizontalAlignment();
                cell.ResetVerticalAlignment();
            }
        }
    }
}
