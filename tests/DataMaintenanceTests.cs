/*
 * Runs the main window's data jobs against a company database that CreateCompany builds, then
 * checks what each job leaves in the database and on disk. Forms are driven by reading their
 * private controls through Field and then pressing or filling those controls. Restore repeats the
 * restore form's steps for a chosen zip. Each Dialogs is created before the click whose message
 * boxes it answers. Its queued answers go to those boxes in the order they open, so Texts[1] is
 * the text of the second box.
 */
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Telerik.WinControls.UI;
using Xunit;

// The data maintenance jobs of the main window: templates, bring forward, backup and restore, export,
// data folder, statement tables and taxonomies.
public class DataMaintenanceTests
{
    /// <summary>
    /// Reads a non-public instance field by name through reflection and casts it. The flags list
    /// NonPublic only, so public fields are not found. A wrong name leaves GetField with null, and
    /// the call then throws.
    /// </summary>
    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>
    /// Makes the test company file and fills its database with company CO1, its two reports R1 and
    /// R2, and two period rows, both on R1. The backup tests compress the returned file path.
    /// </summary>
    private static string CreateCompany()
    {
        string file = TestCompany.Create("Acme Steel", "L27100MH1990PLC012345");
        IDatabase database = ProviderFactory.CreateProvider();
        database.ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code) VALUES ('CO1', 'Acme Steel', 'L27100MH1990PLC012345')");
        // R2 lets the report count show which copy of the database is live: the restore test
        // deletes it to leave 1, and restoring the backup brings the count back to 2.
        database.ExecuteCommand("INSERT INTO Report (ReportId, CompanyId, Name, PeriodStart) VALUES ('R1', 'CO1', 'Cost audit 2018-19', '2018-04-01'), ('R2', 'CO1', 'Cost audit 2017-18', '2017-04-01')");
        database.ExecuteCommand("INSERT INTO ReportPeriod (ReportPeriodId, ReportId, PeriodId) VALUES ('P1', 'R1', '20182019'), ('P2', 'R1', '20172018')");
        return file;
    }

    // What the main window does with a chosen backup file: the restore form's tree, its first node, OK.
    private static BackupRestoreForm Restore(string zip)
    {
        BackupRestoreForm form = new BackupRestoreForm();
        // Loads the archive's companies into radTreeView1. An archive with no company database
        // gives an empty tree, as the last restore test checks.
        form.LoadTree(zip, StringTable.Get(2103685020));
        form.Show();
        RadTreeView tree = Field<RadTreeView>(form, "radTreeView1");
        // With an empty tree no node is selected, and OK is pressed all the same.
        if (tree.Nodes.Count > 0)
        {
            tree.SelectedNode = tree.Nodes[0];
        }
        Field<RadButton>(form, "radButton1").PerformClick();
        // Returned so the caller can check its DialogResult, which is Yes after a restore that
        // went through.
        return form;
    }

    [Fact]
    public void ShippedTemplatesShowTheirVersionAndTheSampleUploads()
    {
        // Only the company rows are needed here; the file path it returns is ignored.
        CreateCompany();
        MainForm2 main = new MainForm2();
        // The two download buttons carry the version of the shipped workbooks in their text.
        Assert.Equal("Input workbook 2019.3", Field<RadButton>(main, "databaseDownloadButton").Text);
        Assert.Equal("Setup workbook 2019.3", Field<RadButton>(main, "setupDownloadButton").Text);

        // Loads the setup workbook, then the file named by GetIconPath, into report R1 of company
        // CO1 for period 20182019. The count of 38 below covers the facts of both calls together.
        new ReportBuilder2("20182019", string.Empty, false).Generate(new ExportLog(), AppSettingsStore.GetSetupFilePath(), false, "CO1", "R1", false, "Index", string.Empty, string.Empty, null, new Hashtable());
        new ReportBuilder2("20182019", string.Empty, false).Generate(new ExportLog(), AppSettingsStore.GetIconPath(), false, "CO1", "R1", false, "Index", string.Empty, string.Empty, null, new Hashtable());

        IDatabase database = ProviderFactory.CreateProvider();
        Assert.Equal(38L, database.QueryScalar("SELECT COUNT(*) FROM Fact WHERE ReportId = 'R1'"));
        // Company information is given for the current year only: the sample leaves its previous-year cells empty and locked.
        Assert.Equal(0L, database.QueryScalar("SELECT COUNT(*) FROM Fact WHERE Axis = 'CompanyInformation' AND PeriodId = '20172018'"));
        // Current-year and previous-year cells land under their own PeriodId, 20182019 and
        // 20172018, with values compared as text.
        Assert.Equal("2019-03-31", database.QueryScalar("SELECT Value FROM Fact WHERE Code = 'in-ca_DateOfEndOfReportingPeriod' AND PeriodId = '20182019'"));
        Assert.Equal("7400000", database.QueryScalar("SELECT Value FROM Fact WHERE Code = 'in-ca_NetSalesRealisation' AND PeriodId = '20172018'"));
    }

    [Fact]
    public void BringForwardCopiesTheCompaniesOfThePreviousVersionOnce()
    {
        CreateCompany();
        MainForm2 main = new MainForm2();
        // Fills the window's records table, whose row count shows below whether a company was
        // added.
        main.ReloadRecords();
        RadButton upgradeButton = Field<RadButton>(main, "radButton2");
        // The first box gets Yes and the second gets OK; Texts[1] is the text of that second box.
        using (Dialogs dialogs = new Dialogs(DialogResult.Yes, DialogResult.OK))
        {
            upgradeButton.PerformClick();
            Assert.Equal("No companies of a previous version were found.", dialogs.Texts[1]);
        }

        // An older company database is placed under GetDefaultLogFolder, in a folder named after
        // the company, with GetDefaultPort as its file name. The finally block deletes that whole
        // folder tree so later tests find no old companies.
        string old = Path.Combine(AppSettingsStore.GetDefaultLogFolder(), "Old Mills", AppSettingsStore.GetDefaultPort());
        Directory.CreateDirectory(Path.GetDirectoryName(old));
        try
        {
            SqlEscaper.CreateDatabase(old, Path.Combine(Application.StartupPath, "Database", "CompanyDatabase.sql"));
            IDatabase source = ProviderFactory.CreateProvider("Data Source=" + old + ";");
            // The Version setting is given an older value, so the database reads as one from a
            // previous version.
            source.ExecuteCommand("UPDATE Settings SET SettingValue = '2018.1.0' WHERE SettingKey = 'Version'");
            source.ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code) VALUES ('OLD1', 'Old Mills', 'U17110GJ2001PTC039876')");
            source.ExecuteCommand("INSERT INTO Report (ReportId, CompanyId, Name) VALUES ('OR1', 'OLD1', 'Cost audit 2017-18')");
            source.ExecuteCommand("INSERT INTO ReportPeriod (ReportPeriodId, ReportId, PeriodId) VALUES ('OP1', 'OR1', '20172018')");
            source.ExecuteCommand("INSERT INTO Fact (FactId, ReportId, PeriodId, contextRef, Code, Value) VALUES ('F1', 'OR1', '20172018', '20172018', 'in-ca_CostOfSales', '6700000')");
            source.ExecuteCommand("INSERT INTO FactNote (NoteId, ReportId, Note) VALUES ('N1', 'OR1', 'Includes freight')");

            // Two clicks, each answered Yes then OK. The first brings the company forward. The
            // second, at Texts[3], finds nothing left to bring, so a company is copied only once.
            using (Dialogs dialogs = new Dialogs(DialogResult.Yes, DialogResult.OK, DialogResult.Yes, DialogResult.OK))
            {
                upgradeButton.PerformClick();
                Assert.Equal("The companies of the previous version were brought forward.", dialogs.Texts[1]);
                // Two rows: the company CreateCompany made and the one brought forward.
                Assert.Equal(2, Field<DataTable>(main, "records").Rows.Count);
                upgradeButton.PerformClick();
                Assert.Equal("No companies of a previous version were found.", dialogs.Texts[3]);
            }
            // The copy lives in the folder SqlEscaper.CompanyFolder gives for the company's name
            // and code. It keeps the fact and the note, and gains a ReportPeriod row for 20182019
            // where the source had only 20172018.
            IDatabase copy = ProviderFactory.CreateProvider("Data Source=" + Path.Combine(SqlEscaper.CompanyFolder("Old Mills", "U17110GJ2001PTC039876"), AppSettingsStore.GetCompanyDatabaseName()) + ";");
            Assert.Equal("6700000", copy.QueryScalar("SELECT Value FROM Fact WHERE ReportId = 'OR1'"));
            Assert.Equal("Includes freight", copy.QueryScalar("SELECT Note FROM FactNote WHERE ReportId = 'OR1'"));
            Assert.Equal(1L, copy.QueryScalar("SELECT COUNT(*) FROM ReportPeriod WHERE ReportId = 'OR1' AND PeriodId = '20182019'"));
        }
        finally
        {
            Directory.Delete(AppSettingsStore.GetDefaultLogFolder(), true);
        }
    }

    [Fact]
    public void ABackupRestoresADeletedCompanyWithItsFilings()
    {
        // The returned file path is where the restored record must point again.
        string file = CreateCompany();
        string zip = Path.Combine(AppSettingsStore.GetDataFolder(), "Acme backup.zip");
        using (Dialogs dialogs = new Dialogs())
        {
            // Export writes the zip and shows one box naming it. No answers are queued, so Dialogs
            // closes that box with OK.
            FileExporter.Export(file, zip);
            Assert.Equal(new[] { "The company is backed up to " + zip }, dialogs.Texts);
        }
        // Deleting the company's folder removes it from the record table, as the next assert
        // checks. The restore therefore has to bring back both the file and its record.
        Directory.Delete(Path.GetDirectoryName(file), true);
        Assert.Empty(SqlEscaper.LoadRecordTable().Rows);

        using (Dialogs dialogs = new Dialogs())
        {
            // With no queued answers, every box is closed with OK, and the restore form itself
            // ends with DialogResult Yes.
            Assert.Equal(DialogResult.Yes, Restore(zip).DialogResult);
        }
        DataTable records = SqlEscaper.LoadRecordTable();
        Assert.Equal("Acme Steel", records.Rows[0]["Name"]);
        // The restored record points at the same path the company file had before it was deleted.
        Assert.Equal(file, records.Rows[0]["DatabasePath"]);
        Assert.Equal(2L, ProviderFactory.CreateProvider().QueryScalar("SELECT COUNT(*) FROM Report WHERE CompanyId = 'CO1'"));
    }

    [Fact]
    public void RestoreAsksBeforeReplacingAndRefusesWhatIsNoCompanyBackup()
    {
        string file = CreateCompany();
        string zip = Path.Combine(AppSettingsStore.GetDataFolder(), "Acme backup.zip");
        // The zip holds the database as it is now, with both reports. Deleting R2 afterwards
        // leaves the live database with one report, so the report count shows which copy is in
        // place.
        ZipBackup.CompressFile(file, zip);
        IDatabase database = ProviderFactory.CreateProvider();
        database.ExecuteCommand("DELETE FROM Report WHERE ReportId = 'R2'");

        // Abort answers the question whether to replace the existing company, and OK closes the
        // message after it. The live database must keep its single report.
        using (Dialogs dialogs = new Dialogs(DialogResult.Abort, DialogResult.OK))
        {
            Restore(zip);
            Assert.Equal("The Selected XBRL is not added to library.", dialogs.Texts[1]);
        }
        Assert.Equal(1L, database.QueryScalar("SELECT COUNT(*) FROM Report"));

        string backups = Application.StartupPath + "/Backup/";
        // Counted before the restore, so the asserts below can check that replacing the company
        // saves exactly one new zip in the Backup folder.
        int before = Directory.GetFiles(backups).Length;
        using (Dialogs dialogs = new Dialogs(DialogResult.Yes, DialogResult.OK))
        {
            Assert.Equal(DialogResult.Yes, Restore(zip).DialogResult);
        }
        Assert.Equal(2L, database.QueryScalar("SELECT COUNT(*) FROM Report"));
        string[] saved = Directory.GetFiles(backups, "AlsaVel_Acme Steel (L27100MH1990PLC012345) *.zip");
        Assert.Equal(before + 1, Directory.GetFiles(backups).Length);
        // The saved zips are removed so the Backup folder does not grow from one run to the next.
        foreach (string old in saved)
        {
            File.Delete(old);
        }

        // Dropping one of its tables leaves a database without the expected layout. The restore of
        // its zip then shows one box only and restores nothing.
        database.ExecuteCommand("DROP TABLE AlsaVel");
        ZipBackup.CompressFile(file, zip);
        using (Dialogs dialogs = new Dialogs())
        {
            Restore(zip);
            Assert.Equal(new[] { "XBRL is not in standard format" }, dialogs.Texts);
        }

        // A zip of the SQL script rather than a database gives a tree with no nodes, so there is
        // nothing to restore.
        ZipBackup.CompressFile(Path.Combine(Application.StartupPath, "Database", "CompanyDatabase.sql"), zip);
        BackupRestoreForm form = new BackupRestoreForm();
        form.LoadTree(zip, StringTable.Get(2103685020));
        Assert.Equal(0, Field<RadTreeView>(form, "radTreeView1").Nodes.Count);
    }

    [Fact]
    public void ExportXbrlListsTheCompaniesAndCompressesTheChosenOne()
    {
        string file = CreateCompany();
        BackupRestoreForm form = new BackupRestoreForm();
        // With the log folder and an empty second argument, the tree lists the companies found
        // there, with the company's name as a node's text.
        form.LoadTree(AppSettingsStore.GetLogFolder(), string.Empty);
        RadTreeNode node = Field<RadTreeView>(form, "radTreeView1").Nodes[0];
        Assert.Equal("Acme Steel", node.Text);

        string xbrl = Path.Combine(AppSettingsStore.GetDataFolder(), "Acme.xbrl");
        // The node's Tag, passed through ValueConverter.bpf, gives the path that CompressFile
        // packs; CompressFile returns true here.
        Assert.True(ZipBackup.CompressFile(ValueConverter.bpf(node.Tag), xbrl));
        using (ZipFile archive = new ZipFile(xbrl))
        {
            // SharpZipLib's entry Size is the uncompressed length, so equal sizes show that the
            // zip holds the whole database file.
            Assert.Equal(new FileInfo(file).Length, archive[0].Size);
        }
    }

    [Fact]
    public void DataFolderSetupRefusesAFolderThatDoesNotExist()
    {
        CreateCompany();
        string folder = AppSettingsStore.GetDataFolder();
        // The form is opened on a new main window and starts with the current data folder in its
        // path box.
        DatabaseSetupForm form = new DatabaseSetupForm(new MainForm2());
        form.Show();
        RadTextBox path = Field<RadTextBox>(form, "tb_Ausgabepfad");
        Assert.Equal(folder, path.Text);

        // A subfolder that was never created must be refused with one message; the old data folder
        // is kept and the form stays open.
        path.Text = Path.Combine(folder, "missing");
        using (Dialogs dialogs = new Dialogs())
        {
            Field<RadButton>(form, "radButton2").PerformClick();
            Assert.Equal(new[] { "Kein gültiger Pfad angegeben am angeforderten Speicherort." }, dialogs.Texts);
        }
        Assert.Equal(folder, AppSettingsStore.GetDataFolder());
        Assert.True(form.Visible);
    }

    [Fact]
    public void StatementTablesKeepTheTickedForms()
    {
        CreateCompany();
        ReportForm form = new ReportForm();
        form.Show();
        // Unticking the second row and pressing OK stores the choice. A new form then shows the
        // first row still ticked and the second not.
        Field<RadGridView>(form, "mappingGrid").Rows[1].Cells["Selected"].Value = false;
        Field<RadButton>(form, "okButton").PerformClick();

        ReportForm again = new ReportForm();
        again.Show();
        RadGridView grid = Field<RadGridView>(again, "mappingGrid");
        Assert.True(ValueConverter.ToBoolean(grid.Rows[0].Cells["Selected"].Value));
        Assert.False(ValueConverter.ToBoolean(grid.Rows[1].Cells["Selected"].Value));
    }

    [Fact]
    public void TaxonomyListNeedsSqlServerSoOkChangesNothing()
    {
        CreateCompany();
        ExportDialog dialog = new ExportDialog();
        dialog.Show();
        // The taxonomy grid stays empty here. Pressing OK then closes the dialog and leaves one
        // active ProfileType row, as before.
        Assert.Equal(0, Field<RadGridView>(dialog, "dtTaxanomy").Rows.Count);
        Field<RadButton>(dialog, "cmdOk").PerformClick();
        Assert.False(dialog.Visible);
        Assert.Equal(1L, ProviderFactory.CreateProvider().QueryScalar("SELECT COUNT(*) FROM ProfileType WHERE IsActive = 1"));
    }
}
