/*
 * Builds an xlsx workbook in memory with the input template's layout, for tests to change and
 * save. The constructor adds six hidden helper sheets, then Index, Info and a hidden TextBlocks,
 * then three data sheets and the product table. Each of these has a marker in A1, a header row,
 * and item rows that keep code, schedule, unit and type in hidden columns and put the label and
 * the two years' values in K, L and M. With blank set, the value cells are left empty but keep
 * their unlocked style. Tests edit cells through Cell, then call Save.
 */
using System;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

// An input workbook as ReportBuilder2.Generate reads it (the layout of the shipped input template): the helper
// sheets, Index, Info and TextBlocks, then from the tenth sheet on the data sheets and the product table; filled in,
// or blank as the template that the download fills.
internal sealed class TestWorkbook
{
    public readonly XSSFWorkbook Book = new XSSFWorkbook();
    /// <summary>
    /// Unlocked styles mark the cells a user fills in, and date adds the dd/mm/yyyy display for
    /// DateTime values.
    /// </summary>
    private readonly ICellStyle input;
    private readonly ICellStyle date;
    private readonly bool blank;

    public TestWorkbook(bool blank = false)
    {
        this.blank = blank;
        input = Book.CreateCellStyle();
        input.IsLocked = false;
        date = Book.CreateCellStyle();
        date.IsLocked = false;
        date.DataFormat = Book.CreateDataFormat().GetFormat("dd/mm/yyyy");
        foreach (string helper in new[] { "Links", "TableCells", "TableSheets", "Scripts", "Lists", "member" })
        {
            Book.CreateSheet(helper);
            // NumberOfSheets - 1 is the index of the sheet just created.
            Book.SetSheetHidden(Book.NumberOfSheets - 1, SheetState.Hidden);
        }
        ISheet index = Book.CreateSheet("Index");
        Set(index, 1, 0, "Cost Audit Report: data input template");
        Set(index, 2, 0, "Financial year 2018/2019");
        ISheet info = Book.CreateSheet("Info");
        Set(info, 0, 0, "Template version");
        Set(info, 0, 1, "AlsaVel-2019.3");
        Set(info, 0, 2, "Template");
        Book.CreateSheet("TextBlocks");
        Book.SetSheetHidden(Book.NumberOfSheets - 1, SheetState.Hidden);

        // Six helper sheets plus Index, Info and TextBlocks come first, so this sheet gets index
        // 9.
        DataSheet("Company Information", "CompanyInformation",
            Row("in-ca_CorporateIdentityNumber", "", "xbrli:stringitemtype", "Corporate identity number", TestFiling.Cin, null),
            Row("in-ca_NameOfCompany", "", "xbrli:stringitemtype", "Name of the company", "Acme Cement Ltd", null),
            Row("in-ca_DateOfEndOfReportingPeriod", "", "xbrli:dateitemtype", "Date of end of the reporting period", new DateTime(2019, 3, 31), null),
            Row("in-ca_NumberOfMonthsInReportingPeriod", "pure", "xbrli:integeritemtype", "Number of months in the reporting period", 12d, null),
            Row("in-ca_NameOfCostAuditor", "", "xbrli:stringitemtype", "Name of the cost auditor", "Rao and Rao", null),
            Row("in-ca_MembershipNumberOfCostAuditor", "", "xbrli:stringitemtype", "Membership number of the cost auditor", "12345", null));
        DataSheet("Cost Statement", "CostStatement",
            Row("in-ca_MaterialCost", "INR", "xbrli:monetaryitemtype", "Material cost", 1000d, 900d),
            Row("in-ca_EmployeeCost", "INR", "xbrli:monetaryitemtype", "Employee cost", 400d, 350d),
            Row("in-ca_CostOfProduction", "INR", "xbrli:monetaryitemtype", "Cost of production", 1400d, 1250d));
        DataSheet("Profitability Statement", "ProfitabilityStatement",
            Row("in-ca_NetSalesRealisation", "INR", "xbrli:monetaryitemtype", "Net sales realisation", 5000d, 4500d));

        // The product table: member row (axis, E = member, the member over the column pair), header row, items.
        ISheet products = Book.CreateSheet("Product Details");
        Set(products, 0, 0, "DimensionSheet");
        Set(products, 1, 0, "in-ca_ProductAxis");
        Set(products, 2, 0, "in-ca_AllProductsMember");
        Set(products, 2, 10, "Product details");
        Set(products, 3, 0, "in-ca_ProductAxis");
        Set(products, 3, 4, "member");
        Set(products, 3, 10, "Products or services");
        // The product name heads both year columns, and merging L4:M4 makes it one cell over the
        // pair.
        Set(products, 3, 11, blank ? null : "Product 1").CellStyle = input;
        products.AddMergedRegion(new CellRangeAddress(3, 3, 11, 12));
        Header(products, 4);
        Item(products, 5, "in-ca_ProductOrServiceCode", "ProductDetails", "", "in-ca-types:cetacodeitemtype", "CETA code of the product or service", "25232910", "25232910");
        Item(products, 6, "in-ca_ProductOrServiceName", "ProductDetails", "", "xbrli:stringitemtype", "Name of the product or service", "Portland cement", "Portland cement");
        Item(products, 7, "in-ca_QuantityProduced", "ProductDetails", "pure", "xbrli:decimalitemtype", "Quantity produced", 12d, 10d);
        Hide(products);
    }

    /// <summary>
    /// NPOI's GetSheet returns null for an unknown name, and Cell would then fail on it.
    /// </summary>
    public ISheet Sheet(string name)
    {
        return Book.GetSheet(name);
    }

    // The cell at an Excel address (e.g. "L5") of a sheet.
    public ICell Cell(string sheet, string address)
    {
        // For example, "L5" gives Row 4 and Col 11 (zero-based), which is the current-year value
        // of a data sheet's first item.
        CellReference reference = new CellReference(address);
        // A missing row or cell is created, so even reading through Cell adds empty cells to the
        // sheet.
        IRow row = Sheet(sheet).GetRow(reference.Row) ?? Sheet(sheet).CreateRow(reference.Row);
        return row.GetCell(reference.Col) ?? row.CreateCell(reference.Col);
    }

    public string Save()
    {
        return Save(Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xlsx"));
    }

    public string Save(string file)
    {
        using (FileStream stream = File.Create(file))
        {
            Book.Write(stream);
        }
        return file;
    }

    /// <summary>
    /// Fields go in the order code, unit, type, label, current, previous, and DataSheet reads them
    /// back by index.
    /// </summary>
    public static object[] Row(string code, string unit, string type, string label, object current, object previous)
    {
        return new[] { code, unit, type, label, current, previous };
    }

    /// <summary>
    /// This method is public, so a test can add another data sheet, which lands after the product
    /// table.
    /// </summary>
    public void DataSheet(string name, string schedule, params object[][] rows)
    {
        ISheet sheet = Book.CreateSheet(name);
        Set(sheet, 0, 0, "DataSheet");
        Set(sheet, 2, 10, name);
        Header(sheet, 3);
        for (int i = 0; i < rows.Length; i++)
        {
            Item(sheet, 4 + i, (string)rows[i][0], schedule, (string)rows[i][1], (string)rows[i][2], (string)rows[i][3], rows[i][4], rows[i][5]);
        }
        Hide(sheet);
    }

    private void Header(ISheet sheet, int row)
    {
        string[] titles = { "Code", "Axis", "Context", "Unit", "DataType" };
        for (int c = 0; c < titles.Length; c++)
        {
            Set(sheet, row, c, titles[c]);
        }
        Set(sheet, row, 10, "Title");
        Set(sheet, row, 11, "Current year");
        Set(sheet, row, 12, "Previous year");
    }

    private void Item(ISheet sheet, int row, string code, string schedule, string unit, string type, string label, object current, object previous)
    {
        Set(sheet, row, 0, code);
        Set(sheet, row, 1, schedule);
        Set(sheet, row, 3, unit);
        Set(sheet, row, 4, type);
        Set(sheet, row, 10, label);
        // The style is set even when blank, so the template keeps its input cells; a DateTime
        // value gets the date format.
        Set(sheet, row, 11, blank ? null : current).CellStyle = current is DateTime ? date : input;
        Set(sheet, row, 12, blank ? null : previous).CellStyle = previous is DateTime ? date : input;
    }

    private static void Hide(ISheet sheet)
    {
        // Columns A to J hold the machine-read part, so hiding them leaves only the title and
        // values visible.
        for (int c = 0; c < 10; c++)
        {
            sheet.SetColumnHidden(c, true);
        }
    }

    private static ICell Set(ISheet sheet, int row, int column, object value)
    {
        ICell cell = (sheet.GetRow(row) ?? sheet.CreateRow(row)).CreateCell(column);
        // Doubles become numeric cells, DateTime a date value and strings text, while null leaves
        // the cell empty. Any other type, such as int, fails the string cast, which is why numbers
        // are written as 12d.
        if (value is double)
        {
            cell.SetCellValue((double)value);
        }
        else if (value is DateTime)
        {
            cell.SetCellValue((DateTime)value);
        }
        else if (value != null)
        {
            cell.SetCellValue((string)value);
        }
        return cell;
    }
}
