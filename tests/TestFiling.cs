using System;
using System.Data;
using System.IO;
using Xunit;

// A filing of a test company: a report over the current and the previous year with the fact rows a test writes,
// read back as the tables the editor hands to the report builder (items by period, dimensional values, periods).
internal sealed class TestFiling
{
    /// <summary>
    /// Period ids name the two years of the filing: 20182019 is 2018-19, the current one, and
    /// 20172018 is the year before.
    /// </summary>
    public const string Current = "20182019";
    public const string Previous = "20172018";
    public const string Cin = "L26942MH1990PLC012345";
    /// <summary>
    /// These are the current year's bounds, the same as the report's PeriodStart and PeriodEnd; the
    /// validator is given them.
    /// </summary>
    public static readonly DateTime Start = new DateTime(2018, 4, 1);
    public static readonly DateTime End = new DateTime(2019, 3, 31);
    public readonly IDatabase Database;
    /// <summary>
    /// One counter serves facts and dimensional values, so FactId and RowId stay unique: F1, D2, F3
    /// and so on.
    /// </summary>
    private int rows;

    public TestFiling()
    {
        TestCompany.Create("Acme Cement", Cin);
        Database = ProviderFactory.CreateProvider();
        Execute("INSERT INTO Company (CompanyId, Name, ProfileType, Scale, Code) VALUES ('C1', 'Acme Cement', 'INR', 0, '" + Cin + "')");
        Execute("INSERT INTO Report (ReportId, CompanyId, Name, PeriodStart, PeriodEnd) VALUES ('R1', 'C1', 'Cost audit 2018-19', '2018-04-01', '2019-03-31')");
        // SortOrder puts the current year first. Periods orders by it, so the builder sees
        // 20182019 before 20172018.
        Execute("INSERT INTO ReportPeriod (ReportPeriodId, ReportId, PeriodId, SortOrder) VALUES ('P1', 'R1', '" + Current + "', 0), ('P2', 'R1', '" + Previous + "', 1)");
    }

    // A fact row as SqlCeDatabase.SaveTables writes it: contextRef = period, Axis = the schedule of the element.
    public void Fact(string code, string period, string value)
    {
        // The value is written as text, as given. A code with no Element row fails in Element
        // before anything is inserted.
        Execute("INSERT INTO Fact (FactId, ReportId, PeriodId, contextRef, Code, Tag, Context, Axis, Value) VALUES ('F" + (++rows) + "', 'R1', '" + period + "', '" + period
            + "', '" + code + "', '" + code + "', '', '" + Element(code)["Schedule"] + "', '" + value + "')");
    }

    // A dimensional value as ReportBuilder2 reads it from a dimension sheet: ColumnName = member path, ItemName = axis.
    public void Member(string code, string period, string member, string value)
    {
        Execute("INSERT INTO DimensionValue (RowId, ReportId, Code, ColumnName, Context, contextRef, Value, ItemName, ItemNote) VALUES ('D" + (++rows) + "', 'R1', '" + code
            + "', 'in-ca_ProductAxis#" + member + "', '', '" + period + "', '" + value + "', 'in-ca_ProductAxis', 'in-ca_AllProductsMember')");
    }

    public string Generate(ReportFactory.ReportType type, bool preview)
    {
        string path, message;
        Assert.True(TryGenerate(type, preview, AppSettingsStore.GetEntrySchemaPath(), out path, out message), message);
        return path;
    }

    // The call of XbrlEditorForm.RunReportGeneration: the builder of the current period writes the instance (a preview
    // for the validators) of the filing's tables.
    public bool TryGenerate(ReportFactory.ReportType type, bool preview, string schema, out string path, out string message)
    {
        path = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xml");
        return ReportFactory.Create(Current).GenerateReport(preview, Items(), Database.QueryTable("SELECT * FROM DimensionValue WHERE ReportId = 'R1'"), Periods(),
            null, null, schema, string.Empty, type, false, path, out message);
    }

    // The call of XbrlEditorForm.ShowReport: the validator of the report type over the preview instance.
    public ReportValidator3 Validator(ReportFactory.ReportType type)
    {
        return ReportFactory.CreateValidator(AppSettingsStore.GetEntrySchemaPath(), string.Empty, Generate(type, true), Start, End, type);
    }

    private DataTable Periods()
    {
        return Database.QueryTable("SELECT p.PeriodId, p.StartDate, p.EndDate FROM ReportPeriod rp JOIN Period p ON p.PeriodId = rp.PeriodId WHERE rp.ReportId = 'R1' ORDER BY rp.SortOrder");
    }

    // One row an element, its Value_/Has_/Text_ columns a period, with the element's properties beside.
    private DataTable Items()
    {
        DataTable items = new DataTable();
        foreach (string column in new[] { "id", "Code", "Tag", "Context", "Axis", "UnitType", "Precision", "IsAbstract", "ElementType", "DataType" })
        {
            items.Columns.Add(column);
        }
        foreach (string period in new[] { Current, Previous })
        {
            items.Columns.Add("Value_" + period);
            items.Columns.Add("Text_" + period);
            items.Columns.Add("Has_" + period, typeof(bool));
        }
        foreach (DataRow fact in Database.QueryTable("SELECT * FROM Fact WHERE ReportId = 'R1'").Rows)
        {
            // The first fact of a code adds its row, with id counting from 1, and facts of other
            // periods fill their own columns. Has_ stays DBNull, not false, for a period with no
            // fact.
            DataRow[] found = items.Select("Code = '" + fact["Code"] + "'");
            DataRow item = found.Length > 0 ? found[0] : items.Rows.Add(items.Rows.Count + 1, fact["Code"], fact["Tag"], fact["Context"], fact["Axis"]);
            DataRow element = Element((string)fact["Code"]);
            item["IsAbstract"] = element["IsAbstract"];
            item["ElementType"] = element["ElementType"];
            item["DataType"] = element["DataType"];
            item["Value_" + fact["PeriodId"]] = fact["Value"];
            item["Has_" + fact["PeriodId"]] = true;
        }
        return items;
    }

    private static DataRow Element(string code)
    {
        // Rows[0] throws IndexOutOfRangeException when no element has this id.
        return ProviderFactory.CreateProvider(true).QueryTable("SELECT * FROM Element WHERE ElementId = '" + code + "'").Rows[0];
    }

    private void Execute(string sql)
    {
        // Every statement must change at least one row. The message names the statement and the
        // database it ran on.
        Assert.True(Database.ExecuteCommand(sql) > 0, sql + ": " + Database.GetConnectionString());
    }
}
