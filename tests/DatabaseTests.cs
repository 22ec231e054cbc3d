/*
 * Checks the provider that ProviderFactory.CreateProvider returns for a new test company: plain
 * commands, queries and batch updates, and how it reports failure. On failure it returns -1 from
 * ExecuteCommand and null from QueryTable and QueryScalar. It also keeps the error text where
 * GetConnectionString reads, which is empty until a command fails.
 */
using System.Collections;
using System.Data;
using Xunit;

public class DatabaseTests
{
    [Fact]
    public void ShippedSettingsGiveTheSqlCeProviderThatRunsOnANewCompanyDatabase()
    {
        TestCompany.Create("Acme Steel", "L27100MH1990PLC012345");
        IDatabase database = ProviderFactory.CreateProvider();
        Assert.IsType<SqlCeDatabase>(database);

        Assert.Equal(1, database.ExecuteCommand("INSERT INTO Period (PeriodId, StartDate, EndDate, Caption) VALUES ('20202021', '2020-04-01', '2021-03-31', 'FY 2020-21')"));
        DataTable periods = database.QueryTable("SELECT * FROM Period WHERE PeriodId = '20202021'");
        Assert.Equal("FY 2020-21", periods.Rows[0]["Caption"]);
        Assert.Equal(1L, database.QueryScalar("SELECT COUNT(*) FROM Period WHERE StartDate = '2020-04-01'"));

        DataTable cells = new DataTable();
        cells.Columns.Add("CellRef");
        cells.Columns.Add("CellText");
        cells.Rows.Add("Sheet1!R2C3", "Revenue");
        cells.Rows.Add("Sheet1!R3C3", "Cost");
        // One UpdateTable call on the two-row table returns 1 yet stores both rows under document
        // DOC1.
        Assert.Equal(1, database.UpdateTable(cells, "DOC1", new Hashtable()));
        Assert.Equal(2L, database.QueryScalar("SELECT COUNT(*) FROM Cell WHERE DocumentId = 'DOC1'"));
        Assert.Equal(string.Empty, database.GetConnectionString());

        // A failed command returns -1 instead of throwing, and GetConnectionString then names the
        // failing table.
        Assert.Equal(-1, database.ExecuteCommand("INSERT INTO NoSuchTable VALUES (1)"));
        Assert.Contains("NoSuchTable", database.GetConnectionString());
        Assert.Null(database.QueryTable("SELECT * FROM NoSuchTable"));
        Assert.Null(database.QueryScalar("SELEC 1"));
    }

    [Fact]
    public void UpgradeOnceLeavesAnOlderCompanyDatabaseAtTheProgramVersion()
    {
        TestCompany.Create("Old Mills", "U17110GJ2001PTC039876");
        IDatabase database = ProviderFactory.CreateProvider();
        database.ExecuteCommand("UPDATE Settings SET SettingValue = '2018.1.0' WHERE SettingKey = 'Version'");

        new SchemaUpgrader().UpgradeOnce();

        // After UpgradeOnce the Version setting equals AppSettingsStore.ConfigFileName, whatever
        // older value it held.
        Assert.Equal(AppSettingsStore.ConfigFileName, database.QueryScalar("SELECT SettingValue FROM Settings WHERE SettingKey = 'Version'"));
    }
}
