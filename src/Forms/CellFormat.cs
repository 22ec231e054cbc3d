/*
 * CellFormat copies a Spread cell's border and back color into an object that ApplyTo can later
 * write back to any cell.
 */
using FarPoint.Win;
using System.Drawing;

public sealed class CellFormat
{
    private IBorder border = null;
    private Color backColor = Color.Gray;

    public CellFormat()
    {
    }

    public static CellFormat FromCell(FarPoint.Win.Spread.Cell cell) {
        CellFormat format = new CellFormat();
        format.border = cell.Border;
        format.backColor = cell.BackColor;
        return format;
    }

    /// <summary>
    /// A null format leaves the cell unchanged.
    /// </summary>
    public static void ApplyTo(FarPoint.Win.Spread.Cell cell, CellFormat format) {
        if (!(format == null)) {
            cell.Border = format.border;
            cell.BackColor = format.backColor;
        }
    }
  }
