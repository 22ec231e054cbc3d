/*
 * Drives company and filing workflows through the forms' own event handlers, reached by name with
 * Handlers, on a data folder freshly made by TestCompany. NewDataFolder has to run first: it
 * builds the folder, makes it the current directory and returns the record table that
 * CreateCompany hands to the editor form. CreateCompany returns the log-folder setting, which the
 * first test expects to be the new company's database file, and the tests expect Query to read
 * that company's database. Message boxes raised inside a Dialogs scope are collected in its Texts
 * and answered with the result the scope was given.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

// Jobs 1-6 and 18: companies and their filings, through the forms' own handlers on a fresh data folder.
public class CompanyFilingTests
{
    private const string AlphaCode = "5493001KJTIIGC8Y1R12";

    private static DataTable NewDataFolder()
    {
        // The company made here is not in the returned record table: the tests later expect only
        // the companies they create to be listed.
        TestCompany.Create("Unlisted", "00000000000000000000");
        // Setting the current directory makes any relative path the program uses resolve inside
        // the fresh data folder.
        Directory.SetCurrentDirectory(AppSettingsStore.GetDataFolder());
        return SqlEscaper.LoadRecordTable();
    }

    private static string CreateCompany(string name, string code, DataTable records)
    {
        EntryEditorForm form = new EntryEditorForm();
        form.SetMode(StringTable.Get(2103682277));
        // The same table is passed in so the form adds the new company's row to it; callers read
        // that row back as Rows[0].
        form.SetEntryTable(records);
        form.Show();
        Handlers.Field<RadTextBox>(form, "nameTextBox").Text = name;
        Handlers.Field<RadTextBox>(form, "codeTextBox").Text = code;
        Handlers.Run(form, "saveButton_Click");
        form.Dispose();
        // Read after saving: the first test expects it to be the path of the new company's
        // database file inside the company's own folder.
        return AppSettingsStore.GetLogFolder();
    }

    private static ExportDialog2 OpenFiling(string companyId, string reportId)
    {
        ExportDialog2 dialog = new ExportDialog2();
        // A null report id picks one mode string and a given id picks the other, the same one that
        // opens the company editor on an existing entry.
        dialog.SetMode(StringTable.Get(reportId == null ? 2103592057 : 2103592127));
        dialog.SetCode(companyId);
        dialog.SetRecordId(reportId);
        dialog.Show();
        return dialog;
    }

    // Adds a filing as the Add button of the filing list does: the dialog's defaults, of the kind given,
    // with the periods it ticks or with none ticked.
    private static void SaveFiling(string companyId, string kind, bool ticked)
    {
        ExportDialog2 dialog = OpenFiling(companyId, null);
        // The kind is the name of a radio button field on the dialog, such as qButton or
        // factButton.
        Handlers.Field<RadioButton>(dialog, kind).Checked = true;
        foreach (DataRow period in ((DataTable)Handlers.Field<RadGridView>(dialog, "resultGridView").DataSource).Rows)
        {
            // With ticked true each period keeps the tick the dialog gave it by default; with
            // false every tick is cleared. The saved-filing test expects the default ticks to give
            // periods 20172018 and 20182019.
            period["Selected"] = ticked && ValueConverter.ToBool(period["Selected"]);
        }
        Handlers.Run(dialog, "okButtonClick");
        dialog.Dispose();
    }

    private static string CompanyWithFilings(DataTable records, params string[] kinds)
    {
        CreateCompany("Alpha Cost Works Ltd", AlphaCode, records);
        // The new company is the only row in records, because the data folder starts with none
        // listed.
        string companyId = (string)records.Rows[0]["EntryId"];
        // Any message the saves raise is collected by this Dialogs scope and then dropped.
        using (new Dialogs())
        {
            foreach (string kind in kinds)
            {
                SaveFiling(companyId, kind, true);
            }
        }
        return companyId;
    }

    private static DataTable Query(string sql)
    {
        // A new provider for each call; the tests expect its tables to be those of the company
        // created last.
        return ProviderFactory.CreateProvider().QueryTable(sql);
    }

    [Fact]
    public void NewCompanyIsMadeInItsOwnFolderAndDatabase()
    {
        DataTable records = NewDataFolder();

        string file = CreateCompany("Alpha Cost Works Ltd", AlphaCode, records);

        // For example <data folder>/Alpha Cost Works Ltd (5493001KJTIIGC8Y1R12)/<company database
        // name>: the folder name is the company name followed by its code in brackets.
        Assert.Equal(Path.Combine(AppSettingsStore.GetDataFolder(), "Alpha Cost Works Ltd (" + AlphaCode + ")", AppSettingsStore.GetCompanyDatabaseName()), file);
        DataRow listed = SqlEscaper.LoadRecordTable().Rows.Cast<DataRow>().Single();
        Assert.Equal("Alpha Cost Works Ltd", listed["Name"]);
        Assert.Equal(AlphaCode, listed["Code"]);
        Assert.Equal(listed["EntryId"], records.Rows[0]["EntryId"]);
        // With the log folder pointed at the export folder path, a query finds no Company row, so
        // the row written for the company is expected only in the company's own database.
        AppSettingsStore.SetLogFolder(AppSettingsStore.GetExportFolderPath());
        Assert.Empty(Query("SELECT * FROM Company").Rows);
    }

    [Fact]
    public void CompanyIsRefusedWithoutANameAndWithACodeAlreadyListed()
    {
        DataTable records = NewDataFolder();
        CreateCompany("Alpha Cost Works Ltd", AlphaCode, records);
        int folders = Directory.GetDirectories(AppSettingsStore.GetDataFolder()).Length;

        using (Dialogs dialogs = new Dialogs())
        {
            CreateCompany(string.Empty, "335800ZQ6I4E2JZP6S43", records);
            CreateCompany("Alpha Again Ltd", AlphaCode, records);
            // The two refused saves give one message each, in call order, and neither adds a
            // folder or a row to records.
            Assert.Equal(new[] { StringTable.Get(2103682697), StringTable.Get(2103681316) }, dialogs.Texts);
        }
        Assert.Equal(folders, Directory.GetDirectories(AppSettingsStore.GetDataFolder()).Length);
        Assert.Single(records.Rows);
    }

    [Fact]
    public void EditedCompanyIsUpdatedInItsDatabaseAndList()
    {
        DataTable records = NewDataFolder();
        string file = CreateCompany("Alpha Cost Works Ltd", AlphaCode, records);

        EntryEditorForm form = new EntryEditorForm();
        form.SetMode(StringTable.Get(2103592127));
        form.SetEntryId((string)records.Rows[0]["EntryId"]);
        form.SetEntryTable(records);
        form.Show();
        Assert.Equal("Alpha Cost Works Ltd", Handlers.Field<RadTextBox>(form, "nameTextBox").Text);
        Handlers.Field<RadTextBox>(form, "nameTextBox").Text = "Alpha Cost Works Limited";
        Handlers.Run(form, "saveButton_Click");

        // Editing keeps the same database file and changes only the name in its Company row and in
        // the records table.
        Assert.Equal(file, AppSettingsStore.GetLogFolder());
        Assert.Equal("Alpha Cost Works Limited", Query("SELECT Name FROM Company").Rows[0]["Name"]);
        Assert.Equal("Alpha Cost Works Limited", records.Rows[0]["Name"]);
    }

    [Fact]
    public void CompanyWithFilingsIsDeletedOnlyAfterConfirmation()
    {
        DataTable records = NewDataFolder();
        CompanyWithFilings(records, "qButton");
        string file = AppSettingsStore.GetLogFolder();
        MainForm2 main = new MainForm2();
        main.Show();
        RadGridView grid = Handlers.Field<RadGridView>(main, "recordsGrid");
        // The grid's cells live in a DataGridView child; making a cell of the first row current
        // gives the command handler the company row to act on.
        DataGridView cells = grid.Controls.OfType<DataGridView>().Single();
        cells.CurrentCell = cells.Rows[0].Cells[3];

        // Answered No: the handler shows one confirmation and the company's database file stays.
        using (Dialogs dialogs = new Dialogs(DialogResult.No))
        {
            Handlers.Run(main, "RecordsGrid_CommandCellClick");
            Assert.Equal(new[] { StringTable.Get(2103474718) }, dialogs.Texts);
        }
        Assert.True(File.Exists(file));
        using (new Dialogs(DialogResult.Yes))
        {
            Handlers.Run(main, "RecordsGrid_CommandCellClick");
        }
        // Answered Yes: the company's whole folder, the directory holding its database file, is
        // removed and its grid row is gone.
        Assert.False(Directory.Exists(Path.GetDirectoryName(file)));
        Assert.Equal(0, grid.Rows.Count);
        main.Dispose();
    }

    [Fact]
    public void OpenedCompanyListsItsFilings()
    {
        string companyId = CompanyWithFilings(NewDataFolder(), "factButton", "qButton");

        RecordBrowserForm browser = new RecordBrowserForm();
        browser.SetUserName(companyId);
        browser.SetGroupName("Alpha Cost Works Ltd");
        browser.Show();

        DataTable filings = (DataTable)Handlers.Field<RadGridView>(browser, "RadGridViewPsr").DataSource;
        // Sorted, so the order in which the filings were saved does not matter: factButton saves
        // as Fact sheet and qButton as Quick report.
        Assert.Equal(new[] { "Fact sheet", "Quick report" }, filings.Rows.Cast<DataRow>().Select(r => (string)r["AccountingSoftware"]).OrderBy(k => k));
        browser.Dispose();
    }

    [Fact]
    public void FilingIsSavedWithItsTickedPeriodsAndEdited()
    {
        string companyId = CompanyWithFilings(NewDataFolder(), "qButton");
        DataRow filing = Query("SELECT ReportId, Name, ReportPath FROM Report").Rows.Cast<DataRow>().Single();
        // The dialog's default name ends with " - " and the company code.
        Assert.Equal("Cost audit 2018/2019 - " + AlphaCode, filing["Name"]);
        Assert.Equal(new[] { "20172018", "20182019" }, Query("SELECT PeriodId FROM ReportPeriod ORDER BY PeriodId").Rows.Cast<DataRow>().Select(r => (string)r["PeriodId"]));
        // ReportPath is stored with backslashes; replacing them lets the check run with the local
        // path separator.
        Assert.True(Directory.Exists(((string)filing["ReportPath"]).Replace('\\', Path.DirectorySeparatorChar)));

        ExportDialog2 dialog = OpenFiling(companyId, (string)filing["ReportId"]);
        Handlers.Field<RadTextBox>(dialog, "uploadNameText").Text = "Cost audit 2018/2019 revised";
        Handlers.Run(dialog, "okButtonClick");

        Assert.Equal("Cost audit 2018/2019 revised", Query("SELECT Name FROM Report").Rows[0]["Name"]);
        // Saving the edit leaves the two period rows as they were and does not add them again.
        Assert.Equal(2, Query("SELECT * FROM ReportPeriod").Rows.Count);
    }

    [Fact]
    public void FilingWithoutATickedPeriodIsRefused()
    {
        // No kinds are given, so only the company is created.
        string companyId = CompanyWithFilings(NewDataFolder());

        using (Dialogs dialogs = new Dialogs())
        {
            SaveFiling(companyId, "qButton", false);
            Assert.Equal(new[] { StringTable.Get(2103692204) }, dialogs.Texts);
        }
        // The refusal leaves the Report table empty.
        Assert.Empty(Query("SELECT * FROM Report").Rows);
    }

    [Fact]
    public void DeletedFilingLeavesTheList()
    {
        string companyId = CompanyWithFilings(NewDataFolder(), "factButton", "qButton");
        RecordBrowserForm browser = new RecordBrowserForm();
        browser.SetUserName(companyId);
        browser.Show();
        RadGridView grid = Handlers.Field<RadGridView>(browser, "RadGridViewPsr");
        // The first row's PSRCode cell holds the ReportId that the queries below look up.
        grid.CurrentRow = grid.Rows[0];
        string deleted = (string)grid.CurrentRow.Cells["PSRCode"].Value;

        using (new Dialogs(DialogResult.Yes))
        {
            Handlers.Run(browser, "btnDeletePsr_Click");
        }

        // One of the two filings is still listed, and the deleted one has neither a Report row nor
        // period rows left.
        Assert.Equal(1, grid.Rows.Count);
        Assert.Empty(Query("SELECT * FROM Report WHERE ReportId = '" + deleted + "'").Rows);
        Assert.Empty(Query("SELECT * FROM ReportPeriod WHERE ReportId = '" + deleted + "'").Rows);
        browser.Dispose();
    }

    [Fact]
    public void RecordListShowsTheFilesOfTheCompanyFolder()
    {
        CreateCompany("Alpha Cost Works Ltd", AlphaCode, NewDataFolder());

        RecordListForm form = new RecordListForm();
        form.Show();

        DataTable files = (DataTable)Handlers.Field<RadGridView>(form, "filesGrid").DataSource;
        // At this point the company folder holds only its database file, so that name is the only
        // one listed.
        Assert.Equal(new[] { AppSettingsStore.GetCompanyDatabaseName() }, files.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
        form.Dispose();
    }
}
