/*
 * xUnit tests that drive the program's WinForms forms (the filings list, the XBRL editor and its
 * error report) against a database holding one company and one filing, then check what was stored,
 * shown or written. The constructor runs NewFiling, and xUnit builds a new instance for each test,
 * so every test starts from that setup. Upload ticks the named checkboxes, queues a workbook path
 * in Dialogs.Files and invokes the private upload handler, returning the message texts that
 * Dialogs collected. Rows flattens query results into space-joined strings for comparison. Call
 * and Field reach non-public handlers and controls through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using FarPoint.Win.Spread;
using NPOI.SS.UserModel;
using Telerik.WinControls.UI;
using Xunit;

// The filled workbook through the filings list (upload, download), the editor's validation with its error list and
// Excel export of that list, and the XBRL export behind the licence check.
public class WorkbookTests
{
    /// <summary>
    /// Provider returned by NewFiling; Rows queries it, and single tests also run extra SQL through
    /// it directly.
    /// </summary>
    private readonly IDatabase database;

    public WorkbookTests()
    {
        // Runs before each test, so company C1, filing R1 and its two linked periods exist before
        // any test's first Upload.
        database = NewFiling();
    }

    /// <summary>
    /// Uploads the default TestWorkbook and checks the Fact and DimensionValue rows written for
    /// filing R1.
    /// </summary>
    [Fact]
    public void UploadStoresTheValuesOfBothYearsAndTheProductTable()
    {
        // Only ckbPSRBSFS and checkBoxPrevFilings end up ticked; Upload unticks every other
        // checkbox field of the form.
        List<string> texts = Upload(new TestWorkbook().Save(), "ckbPSRBSFS", "checkBoxPrevFilings");

        // The confirmation prompt is the first text recorded, ahead of the success message.
        Assert.Equal("The selected data will replace the data of this filing, including the index sheet. Do you want to continue?", texts[0]);
        Assert.Contains("The data was uploaded.", texts);
        // Each expected string is Code, PeriodId, Axis, Unit, UnitType and Value joined by single
        // spaces, so empty unit columns leave runs of spaces. Company-information facts appear
        // only under 20182019, while statement facts appear under both periods. For example,
        // material cost is 900 for 20172018 and 1000 for 20182019.
        Assert.Equal(new[] {
            "in-ca_CorporateIdentityNumber 20182019 CompanyInformation   " + TestFiling.Cin, "in-ca_CostOfProduction 20172018 CostStatement INR INR 1250",
            "in-ca_CostOfProduction 20182019 CostStatement INR INR 1400", "in-ca_DateOfEndOfReportingPeriod 20182019 CompanyInformation   2019-03-31",
            "in-ca_EmployeeCost 20172018 CostStatement INR INR 350", "in-ca_EmployeeCost 20182019 CostStatement INR INR 400",
            "in-ca_MaterialCost 20172018 CostStatement INR INR 900", "in-ca_MaterialCost 20182019 CostStatement INR INR 1000",
            "in-ca_MembershipNumberOfCostAuditor 20182019 CompanyInformation   12345", "in-ca_NameOfCompany 20182019 CompanyInformation   Acme Cement Ltd",
            "in-ca_NameOfCostAuditor 20182019 CompanyInformation   Rao and Rao", "in-ca_NetSalesRealisation 20172018 ProfitabilityStatement INR INR 4500",
            "in-ca_NetSalesRealisation 20182019 ProfitabilityStatement INR INR 5000", "in-ca_NumberOfMonthsInReportingPeriod 20182019 CompanyInformation pure pure 12" },
            Rows("SELECT Code, PeriodId, Axis, Unit, UnitType, Value FROM Fact WHERE ReportId = 'R1' ORDER BY Code, PeriodId"));
        // The product table is stored as DimensionValue rows keyed by axis#member in ColumnName,
        // with the period id in contextRef, one row per element and year.
        Assert.Equal(new[] {
            "in-ca_ProductOrServiceCode in-ca_ProductAxis#in-ca_ProductOneMember 20172018  25232910 in-ca_ProductAxis in-ca_AllProductsMember",
            "in-ca_ProductOrServiceCode in-ca_ProductAxis#in-ca_ProductOneMember 20182019  25232910 in-ca_ProductAxis in-ca_AllProductsMember",
            "in-ca_ProductOrServiceName in-ca_ProductAxis#in-ca_ProductOneMember 20172018  Portland cement in-ca_ProductAxis in-ca_AllProductsMember",
            "in-ca_ProductOrServiceName in-ca_ProductAxis#in-ca_ProductOneMember 20182019  Portland cement in-ca_ProductAxis in-ca_AllProductsMember",
            "in-ca_QuantityProduced in-ca_ProductAxis#in-ca_ProductOneMember 20172018 pure 10 in-ca_ProductAxis in-ca_AllProductsMember",
            "in-ca_QuantityProduced in-ca_ProductAxis#in-ca_ProductOneMember 20182019 pure 12 in-ca_ProductAxis in-ca_AllProductsMember" },
            Rows("SELECT Code, ColumnName, contextRef, UnitType, Value, ItemName, ItemNote FROM DimensionValue WHERE ReportId = 'R1' ORDER BY Code, contextRef"));
    }

    /// <summary>
    /// Download fills the template from the uploaded facts; the test compares the in-memory spread
    /// with the workbook, because the Excel step itself fails here.
    /// </summary>
    [Fact]
    public void DownloadFillsTheTemplateWithTheUploadedValuesUpToTheExcelStep()
    {
        TestWorkbook workbook = new TestWorkbook();
        Upload(workbook.Save(), "ckbPSRBSFS", "checkBoxPrevFilings");
        // The template file is overwritten below, so its bytes are read first, or null if no file
        // exists, and the finally block puts things back.
        string template = AppSettingsStore.GetInputWorkbookPath();
        byte[] shipped = File.Exists(template) ? File.ReadAllBytes(template) : null;
        Directory.CreateDirectory(Path.GetDirectoryName(template));
        // A TestWorkbook built with true is written over the template path, creating the directory
        // first if needed.
        new TestWorkbook(true).Save(template);
        try
        {
            using (Dialogs dialogs = new Dialogs())
            using (RecordBrowserForm browser = new RecordBrowserForm())
            {
                browser.SetUserName("C1");
                browser.Show();
                Field<CheckBox>(browser, "ckbPSRBSFS").Checked = true;
                // A fresh temporary .xlsx name answers the save dialog that the download opens.
                dialogs.Files.Enqueue(Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xlsx"));
                Call(browser, "btnDownloadPSR_Click");

                // Microsoft Excel, which writes the filled cells into the copy, cannot be started here.
                Assert.StartsWith("The workbook could not be saved: ", dialogs.Texts.Last());
                // The spread held by the browser's objAlsaVel2019 field holds the values filled in
                // before the failed save.
                FpSpread filled = Field<FpSpread>(Field<object>(browser, "objAlsaVel2019"), "spread");
                // Walks every report sheet from FirstReportSheet, every row from index 3 (the
                // fourth row) down, and each column from FirstPeriodColumn through
                // SecondPeriodColumn inclusive.
                for (int s = ReportBuilder2.FirstReportSheet; s < workbook.Book.NumberOfSheets; s++)
                {
                    ISheet sheet = workbook.Book.GetSheetAt(s);
                    for (int r = 3; r <= sheet.LastRowNum; r++)
                    {
                        for (int c = ReportBuilder2.FirstPeriodColumn; c <= ReportBuilder2.SecondPeriodColumn; c++)
                        {
                            ICell cell = sheet.GetRow(r).GetCell(c);
                            // Reads the workbook cell as null, string, DateTime or double. Text
                            // turns DateTime values into yyyy-MM-dd, so dates compare as text.
                            object value = cell == null || cell.CellType == CellType.Blank ? null : cell.CellType == CellType.String ? cell.StringCellValue : DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                            // Both sides go through Text before comparing. The failure message
                            // gives the 1-based row, for example "row 4" for index 3.
                            Assert.True(Text(value) == Text(filled.Sheets.Find(sheet.SheetName).Cells[r, c].Value), sheet.SheetName + " row " + (r + 1) + " column " + c);
                        }
                    }
                }
            }
        }
        finally
        {
            // Restores the template's original bytes, or deletes the test's file if no template
            // existed before.
            if (shipped != null)
            {
                File.WriteAllBytes(template, shipped);
            }
            else
            {
                File.Delete(template);
            }
        }
    }

    /// <summary>
    /// Breaks one rule in the workbook and one in the editor, then checks the error grid and its
    /// Excel export.
    /// </summary>
    [Fact]
    public void ValidationListsTheBrokenRuleAndTheListIsExportedToExcel()
    {
        TestWorkbook workbook = new TestWorkbook();
        // L10 of Company Information holds the cost auditor's membership number (12345 in the
        // default workbook). Here it becomes "123", which has three digits and so breaks the
        // 4-to-6-digit rule.
        workbook.Cell("Company Information", "L10").SetCellValue("123");
        Upload(workbook.Save(), "ckbPSRBSFS", "checkBoxPrevFilings");
        string errors = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xlsx");
        // The period dates in the message come from filing R1's 2018-04-01 to 2019-03-31.
        const string broken = "The membership number must have 4 to 6 digits for the period from 2018-04-01 to 2019-03-31.";
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm("R1", "C1"))
        {
            editor.Show();
            // Refresh opens the GridReportForm, which the next line finds among the open forms.
            Call(editor, "OnRefreshClick");

            // Single throws unless exactly one GridReportForm is open.
            GridReportForm report = Application.OpenForms.OfType<GridReportForm>().Single();
            // Each grid row is read as its Element and Message columns joined by a space; only the
            // membership-number error is listed.
            Assert.Equal(new[] { "in-ca_MembershipNumberOfCostAuditor " + broken }, Field<DataTable>(report, "reportTable").Rows.Cast<DataRow>().Select(row => row["Element"] + " " + row["Message"]));
            // A second rule broken in the editor and validated again: the list exported is the new one.
            DataRow firm = editor.ItemTable.Select("Code = 'in-ca_FirmRegistrationNumberOfCostAuditor'")[0];
            // "12" has two digits, against the six that the firm registration number needs.
            firm["Value_" + TestFiling.Current] = "12";
            // Both the value and the Has_ column of the current period are set on the editor's row
            // before refreshing.
            firm["Has_" + TestFiling.Current] = true;
            Call(editor, "OnRefreshClick");
            // Queued before the click so that the export's save dialog is answered with the errors
            // path.
            dialogs.Files.Enqueue(errors);
            Field<RadButton>(report, "exportButton").PerformClick();
            Assert.Equal("The error list has been exported.", dialogs.Texts.Last());
        }
        // The exported file is read only after the forms are disposed.
        ISheet sheet = WorkbookFactory.Create(errors).GetSheetAt(0);
        // Cell B2 holds the company name.
        Assert.Equal("Acme Cement Ltd", sheet.GetRow(1).GetCell(1).StringCellValue);
        // Row index 5 (the sixth row) is the first error, numbered "1" and ordered ahead of the
        // firm-number error in row index 6.
        Assert.Equal(new[] { "1", "in-ca_MembershipNumberOfCostAuditor", broken }, sheet.GetRow(5).Cells.Select(c => c.StringCellValue));
        Assert.Equal(new[] { "2", "in-ca_FirmRegistrationNumberOfCostAuditor", "The firm registration number must have 6 digits for the period from 2018-04-01 to 2019-03-31." }, sheet.GetRow(6).Cells.Select(c => c.StringCellValue));
    }

    /// <summary>
    /// Validates, tries an export that is refused, then calls the generation method directly and
    /// inspects both XML files it writes.
    /// </summary>
    [Fact]
    public void AfterValidationExportIsRefusedUnregisteredAndTheInstanceBehindTheCheckHoldsTheWorkbooksFacts()
    {
        Upload(new TestWorkbook().Save(), "ckbPSRBSFS", "checkBoxPrevFilings");
        // The first path is for the export, the second for the preview.
        string path = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xml");
        string preview = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xml");
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm("R1", "C1"))
        {
            editor.Show();
            // The Validate button runs the validation once.
            Call(Field<RadSplitButton>(editor, "saveSplitButton"), "OnClick", EventArgs.Empty);
            // Dialogs.Texts holds only the single "no errors" message at this point.
            Assert.Equal(new[] { "No errors were found in the report." }, dialogs.Texts);
            dialogs.Files.Enqueue(path);
            Call(editor, "OnExportClick");
            // The refusal names the company and its CIN, and the next assertion checks that no
            // file was written.
            Assert.Equal("This copy is not registered, so no XBRL instance is generated for Acme Cement Ltd (" + TestFiling.Cin + ").\nRegister the copy with the key issued by the vendor.", dialogs.Texts.Last());
            Assert.False(File.Exists(path));

            // What the export runs once the copy is registered, and the preview that the validation and Open Copy write.
            object type = Call(editor, "ParseStatementType", Field<RadMenuItem>(editor, "saveAsMenuItem").Tag);
            // The same generation method runs with false for the export path and with true for the
            // preview path; both calls must return true.
            Assert.True((bool)Call(editor, "RunReportGeneration", false, type, path));
            Assert.True((bool)Call(editor, "RunReportGeneration", true, type, preview));
        }
        XmlDocument previewInstance = new XmlDocument();
        previewInstance.Load(preview);
        // The preview holds MaterialCost for both years, with the current context first: 1000 for
        // 2018-19 and 900 for 2017-18.
        Assert.Equal(new[] { "D20180401_20190331 1000", "D20170401_20180331 900" },
            previewInstance.DocumentElement.ChildNodes.Cast<XmlNode>().Where(n => n.LocalName == "MaterialCost").Select(n => n.Attributes["contextRef"].Value + " " + n.InnerText));
        XmlDocument instance = new XmlDocument();
        instance.Load(path);
        XmlNamespaceManager ns = new XmlNamespaceManager(instance.NameTable);
        ns.AddNamespace("xbrli", "http://www.xbrl.org/2003/instance");
        // Evaluates an XPath against the exported instance and returns each node's inner text.
        string[] Texts(string path) => instance.SelectNodes(path, ns).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
        // Two plain period contexts, then the same two periods with an _M1 suffix for the
        // product-member contexts.
        Assert.Equal(new[] { "D20180401_20190331", "D20170401_20180331", "D20180401_20190331_M1", "D20170401_20180331_M1" }, Texts("//xbrli:context/@id"));
        // Start and end dates in context order: each period pair appears twice, once for the plain
        // context and once for the _M1 context.
        Assert.Equal(new[] { "2018-04-01", "2019-03-31", "2017-04-01", "2018-03-31", "2018-04-01", "2019-03-31", "2017-04-01", "2018-03-31" }, Texts("//xbrli:period/*"));
        // Both product contexts carry ProductOneMember on ProductAxis.
        Assert.Equal(new[] { "in-ca:ProductOneMember", "in-ca:ProductOneMember" }, Texts("//xbrli:segment/*[@dimension='in-ca:ProductAxis']"));
        // Two units: pure for quantities and months, INR for amounts.
        Assert.Equal(new[] { "xbrli:pure", "iso4217:INR" }, Texts("//xbrli:unit/xbrli:measure"));
        // Company information is reported for the current year only, but for the reporting period's dates, and with what the editor
        // filled in from the company and the filing; this copy is not registered, so the company is named EVALUATION COPY. The
        // statements and the product table are reported for both years.
        Assert.Equal(new[] {
            "CorporateIdentityNumber D20180401_20190331   " + TestFiling.Cin, "NameOfCompany D20180401_20190331   EVALUATION COPY",
            "NatureOfReport D20180401_20190331   Standalone", "ReportingCurrency D20180401_20190331   INR",
            "DateOfStartOfReportingPeriod D20180401_20190331   2018-04-01", "DateOfStartOfReportingPeriod D20170401_20180331   2017-04-01",
            "DateOfEndOfReportingPeriod D20180401_20190331   2019-03-31", "DateOfEndOfReportingPeriod D20170401_20180331   2018-03-31",
            "NumberOfMonthsInReportingPeriod D20180401_20190331 pure 0 12",
            "NameOfCostAuditor D20180401_20190331   Rao and Rao", "MembershipNumberOfCostAuditor D20180401_20190331   12345",
            "MaterialCost D20180401_20190331 INR 0 1000", "MaterialCost D20170401_20180331 INR 0 900", "EmployeeCost D20180401_20190331 INR 0 400",
            "EmployeeCost D20170401_20180331 INR 0 350", "CostOfProduction D20180401_20190331 INR 0 1400", "CostOfProduction D20170401_20180331 INR 0 1250",
            "NetSalesRealisation D20180401_20190331 INR 0 5000", "NetSalesRealisation D20170401_20180331 INR 0 4500",
            "ProductOrServiceCode D20180401_20190331_M1   25232910", "ProductOrServiceCode D20170401_20180331_M1   25232910",
            "ProductOrServiceName D20180401_20190331_M1   Portland cement", "ProductOrServiceName D20170401_20180331_M1   Portland cement",
            "QuantityProduced D20180401_20190331_M1 pure 0 12", "QuantityProduced D20170401_20180331_M1 pure 0 10" },
            instance.DocumentElement.ChildNodes.Cast<XmlNode>().Where(n => n.Prefix == "in-ca").Select(n => n.LocalName + " " + n.Attributes["contextRef"]?.Value + " "
                + n.Attributes["unitRef"]?.Value + " " + n.Attributes["decimals"]?.Value + " " + n.InnerText));
    }

    /// <summary>
    /// Checks that the editor shows the previous year's upload and that two Save passes leave the
    /// same Fact rows.
    /// </summary>
    [Fact]
    public void BothYearsOfAnUploadAreShownInTheEditorAndKeptBySaveAndReopen()
    {
        Upload(new TestWorkbook().Save(), "ckbPSRBSFS", "checkBoxPrevFilings");
        // Rows as Code, PeriodId and Value, ordered the same way as the check after each save.
        string[] stored = Rows("SELECT Code, PeriodId, Value FROM Fact WHERE ReportId = 'R1' ORDER BY Code, PeriodId");
        // The previous-year material cost from the workbook is 900.
        Assert.Contains("in-ca_MaterialCost " + TestFiling.Previous + " 900", stored);
        // What the workbook does not give is filled in from the company and the filing as the editor opens, and saved with the rest.
        string[] saved = stored.Concat(new[] { "in-ca_DateOfEndOfReportingPeriod " + TestFiling.Previous + " 2018-03-31", "in-ca_DateOfStartOfReportingPeriod " + TestFiling.Previous + " 2017-04-01",
            "in-ca_DateOfStartOfReportingPeriod " + TestFiling.Current + " 2018-04-01", "in-ca_NatureOfReport " + TestFiling.Current + " Standalone",
            "in-ca_ReportingCurrency " + TestFiling.Current + " INR" }).OrderBy(r => r, StringComparer.Ordinal).ToArray();

        // View, Save, close; then View and Save again.
        for (int view = 0; view < 2; view++)
        {
            // Each pass opens a new editor on R1, so the second pass reads what the first one
            // saved.
            using (Dialogs dialogs = new Dialogs())
            using (XbrlEditorForm editor = new XbrlEditorForm("R1", "C1"))
            {
                editor.Show();
                // The editor's ItemTable has one row per element, with one Value_ and one Linked_
                // column per period id.
                DataRow material = editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0];
                Assert.Equal("900", material["Value_" + TestFiling.Previous]);
                // After an upload the previous-year value is stored, not linked.
                Assert.Equal(false, material["Linked_" + TestFiling.Previous]);
                // The retention setting is raised to int.MaxValue before each Save.
                AppSettingsStore.SetRetentionDays(int.MaxValue);
                // LaunchBackgroundUpdater is the Save, and its only message is the saved
                // confirmation.
                Call(editor, "LaunchBackgroundUpdater");
                Assert.Equal(new[] { "The facts have been saved." }, dialogs.Texts);
            }
            // Both passes must give the same ordered rows, so a second Save adds no duplicates and
            // drops nothing.
            Assert.Equal(saved, Rows("SELECT Code, PeriodId, Value FROM Fact WHERE ReportId = 'R1' ORDER BY Code, PeriodId"));
        }
    }

    /// <summary>
    /// Adds a one-day period OB linked to R1 and checks that the upload still stores the previous
    /// year under its own period.
    /// </summary>
    [Fact]
    public void WithTheOpeningBalanceDateTheUploadKeepsThePreviousYearAndTheEditorShowsThatDateByItself()
    {
        // The period that the filing form adds for a fact sheet's opening balance, which has no caption.
        database.ExecuteCommand("INSERT INTO Period (PeriodId, StartDate, EndDate) VALUES ('OB', '2018-03-31', '2018-03-31')");
        // Links period OB to filing R1 as RPOB, using the same StringTable prefix as NewFiling's
        // period loop.
        database.ExecuteCommand(StringTable.Get(2103693347) + "RPOB', 'R1', 'OB')");
        Upload(new TestWorkbook().Save(), "ckbPSRBSFS", "checkBoxPrevFilings");
        // The 900 of the previous year is stored only under the Previous period id, not under OB.
        Assert.Equal(new[] { TestFiling.Previous }, Rows("SELECT PeriodId FROM Fact WHERE Code = 'in-ca_MaterialCost' AND Value = '900'"));
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm("R1", "C1"))
        {
            // The editor's columns are captioned 2018-19, then OB's date alone as 31/03/2018, then
            // 2017-18.
            Assert.Equal(new[] { "2018-19", "31/03/2018", "2017-18" }, editor.ColumnDefinitions.Rows.Cast<DataRow>().Select(r => r["Caption"]));
        }
    }

    /// <summary>
    /// Uses the file returned by AppSettingsStore.GetIconPath as the uploaded workbook.
    /// </summary>
    [Fact]
    public void TheSamplesPercentagesAreShownKeptBySaveAndReportedAsFractions()
    {
        // The shipped sample's share of the product in the turnover is shown in the editor and kept by its Save.
        Upload(AppSettingsStore.GetIconPath(), "ckbPSRBSFS", "checkBoxPrevFilings");
        // Temporary path for the generated instance.
        string path = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xml");
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm("R1", "C1"))
        {
            editor.Show();
            DataRow share = editor.ItemTable.Select("Code = 'in-ca_ShareOfProductInTurnover'")[0];
            // Both years show 100 as text in the editor.
            Assert.Equal(new object[] { "100", "100" }, new[] { share["Value_" + TestFiling.Current], share["Value_" + TestFiling.Previous] });
            // Saves before generating, so the later Fact check sees what the editor kept.
            Call(editor, "LaunchBackgroundUpdater");
            object type = Call(editor, "ParseStatementType", Field<RadMenuItem>(editor, "saveAsMenuItem").Tag);
            // Generates with false, as the export does.
            Assert.True((bool)Call(editor, "RunReportGeneration", false, type, path));
        }
        // The stored values stay per cent: 100 in both periods.
        Assert.Equal(new[] { "20172018 100", "20182019 100" }, Rows("SELECT PeriodId, Value FROM Fact WHERE Code = 'in-ca_ShareOfProductInTurnover' ORDER BY PeriodId"));
        // The workbook asks for numbers of per cent; the instance holds fractions.
        XmlDocument instance = new XmlDocument();
        instance.Load(path);
        // Per cent values are reported divided by 100, so 100 becomes 1; the current-year context
        // comes before the previous-year one.
        Assert.Equal(new[] { "CapacityUtilisation D20180401_20190331 0.85", "CapacityUtilisation D20170401_20180331 0.8",
            "ShareOfProductInTurnover D20180401_20190331 1", "ShareOfProductInTurnover D20170401_20180331 1" },
            instance.DocumentElement.ChildNodes.Cast<XmlNode>().Where(n => n.LocalName.EndsWith("Utilisation") || n.LocalName.StartsWith("Share"))
                .Select(n => n.LocalName + " " + n.Attributes["contextRef"].Value + " " + n.InnerText));
    }

    /// <summary>
    /// A second upload with checkBoxBalanceSheet replaces the current year from a changed workbook,
    /// reads a General Information sheet and a hand-built fixed sheet, and must leave the previous
    /// year as the first upload stored it.
    /// </summary>
    [Fact]
    public void ACurrentYearUploadKeepsThePreviousYearAndReadsTheFixedAndGeneralInformationSheets()
    {
        // The first, full upload gives both years their default values.
        Upload(new TestWorkbook().Save(), "ckbPSRBSFS", "checkBoxPrevFilings");
        TestWorkbook workbook = new TestWorkbook();
        // L5 of Cost Statement is the current-year material cost, 1000 by default, now 1100.
        workbook.Cell("Cost Statement", "L5").SetCellValue(1100d);
        // Adds a General Information sheet with one ReportingCurrency row valued INR.
        workbook.DataSheet("General Information", "CompanyInformation", TestWorkbook.Row("in-ca_ReportingCurrency", "", "xbrli:stringitemtype", "Reporting currency", "INR", null));
        // A fixed sheet: element of the table and schedule key (row 2), a key column (C) over the product axis, two data columns (D, E).
        workbook.Book.CreateSheet("BalanceSheet");
        // Each pair is a cell address and its text, laid out as the comment above describes.
        string[][] cells = {
            new[] { "A1", "Products" }, new[] { "F1", "End" }, new[] { "A2", "in-ca_ProductAxis" }, new[] { "B2", "in-ca_AllProductsMember" },
            new[] { "D2", "in-ca_InstalledCapacity" }, new[] { "E2", "in-ca_ShareOfProductInTurnover" }, new[] { "C3", "key" }, new[] { "C4", "in-ca_ProductAxis" },
            new[] { "D5", "xbrli:decimalItemType" }, new[] { "E5", "num:percentItemType" }, new[] { "A6", "[data]" },
            new[] { "C7", "Product 1" }, new[] { "C8", "Product 2" }, new[] { "A9", "End of table" } };
        foreach (string[] cell in cells)
        {
            workbook.Cell("BalanceSheet", cell[0]).SetCellValue(cell[1]);
        }
        // D7 and E7 fill both columns for Product 1. For Product 2 only E8 is filled, so its
        // InstalledCapacity stays empty.
        workbook.Cell("BalanceSheet", "D7").SetCellValue(30d);
        workbook.Cell("BalanceSheet", "E7").SetCellValue(50d);
        workbook.Cell("BalanceSheet", "E8").SetCellValue(40d);

        // Only ckbPSRBSFS and checkBoxBalanceSheet are ticked; checkBoxPrevFilings is not.
        Upload(workbook.Save(), "ckbPSRBSFS", "checkBoxBalanceSheet");

        // The previous-year facts are still those of the first upload: 1250, 350, 900 and 4500.
        Assert.Equal(new[] { "in-ca_CostOfProduction 1250", "in-ca_EmployeeCost 350", "in-ca_MaterialCost 900", "in-ca_NetSalesRealisation 4500" },
            Rows("SELECT Code, Value FROM Fact WHERE PeriodId = '" + TestFiling.Previous + "' ORDER BY Code"));
        // The current-year material cost now holds the changed L5 value.
        Assert.Equal(new[] { "1100" }, Rows("SELECT Value FROM Fact WHERE PeriodId = '" + TestFiling.Current + "' AND Code = 'in-ca_MaterialCost'"));
        // A single ReportingCurrency fact comes from the General Information sheet.
        Assert.Equal(new[] { "INR" }, Rows("SELECT Value FROM Fact WHERE Code = 'in-ca_ReportingCurrency'"));
        // The previous-year product quantity of 10 from the first upload is kept.
        Assert.Equal(new[] { "10" }, Rows("SELECT Value FROM DimensionValue WHERE Code = 'in-ca_QuantityProduced' AND contextRef = '" + TestFiling.Previous + "'"));
        // Product 1 and Product 2 become ProductOneMember and ProductTwoMember. The key row stores
        // both members joined by | under the current period. The empty D8 gives an Amount row with
        // an empty value.
        Assert.Equal(new[] {
            "in-ca_InstalledCapacity in-ca_ProductAxis#in-ca_ProductOneMember Amount 30", "in-ca_InstalledCapacity in-ca_ProductAxis#in-ca_ProductTwoMember Amount ",
            "in-ca_ProductAxis in-ca_ProductAxis#in-ca_ProductOneMember|in-ca_ProductAxis#in-ca_ProductTwoMember  " + TestFiling.Current,
            "in-ca_ShareOfProductInTurnover in-ca_ProductAxis#in-ca_ProductOneMember Amount 50", "in-ca_ShareOfProductInTurnover in-ca_ProductAxis#in-ca_ProductTwoMember Amount 40" },
            Rows("SELECT Code, IFNULL(ColumnName, Value), Context, IFNULL(ColumnSuffix, Value) FROM DimensionValue WHERE Code NOT IN ('in-ca_ProductOrServiceCode', 'in-ca_ProductOrServiceName', 'in-ca_QuantityProduced') ORDER BY Code, ColumnName"));
    }

    /// <summary>
    /// Either the version in Info!B1 is changed, or the Info sheet is removed, which surfaces a
    /// null-reference message.
    /// </summary>
    [Theory]
    [InlineData("AlsaVel-2018.1", "The selected workbook was made from a template version this program does not read. Download the current template and enter the data in it.")]
    [InlineData(null, "Object reference not set to an instance of an object")]
    public void AWorkbookOfAnotherTemplateVersionOrWithoutItsInfoSheetIsRefusedAndNothingIsStored(string version, string error)
    {
        TestWorkbook workbook = new TestWorkbook();
        if (version != null)
        {
            // B1 of the Info sheet holds the template version string that the upload checks.
            workbook.Cell("Info", "B1").SetCellValue(version);
        }
        else
        {
            workbook.Book.RemoveSheetAt(workbook.Book.GetSheetIndex("Info"));
        }

        // Same options as the full upload, so only the workbook differs.
        List<string> texts = Upload(workbook.Save(), "ckbPSRBSFS", "checkBoxPrevFilings");

        Assert.Contains(error, texts);
        Assert.DoesNotContain("The data was uploaded.", texts);
        // The fresh setup has no facts, so any row here would have come from the refused upload.
        Assert.Empty(Rows("SELECT * FROM Fact"));
    }

    /// <summary>
    /// L5 is the current year and M5 the previous one, as the expected period ids show.
    /// </summary>
    [Fact]
    public void TextInANumericCellIsReadAsZeroUnlessItIsAFormattedNumber()
    {
        TestWorkbook workbook = new TestWorkbook();
        // Plain text in the current-year cell is stored as 0.
        workbook.Cell("Cost Statement", "L5").SetCellValue("about a thousand");
        // A number written as text with a thousands separator is read: "1,250.504" is stored as
        // 1250.50.
        workbook.Cell("Cost Statement", "M5").SetCellValue("1,250.504");

        Upload(workbook.Save(), "ckbPSRBSFS", "checkBoxPrevFilings");

        Assert.Equal(new[] { "20172018 1250.50", "20182019 0" }, Rows("SELECT PeriodId, Value FROM Fact WHERE Code = 'in-ca_MaterialCost' ORDER BY PeriodId"));
    }

    // A company and its filing over 2018-19 and 2017-18, made with the SQL of the company and filing dialogs.
    private static IDatabase NewFiling()
    {
        // Creates the company through TestCompany before the Company row is written directly.
        TestCompany.Create("Acme Cement Ltd", TestFiling.Cin);
        IDatabase database = ProviderFactory.CreateProvider();
        // Company C1 carries the test CIN as its Code, which the export messages and instances
        // repeat.
        database.ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code, ProfileType, Scale, ClassificationId) VALUES ('C1', 'Acme Cement Ltd', '" + TestFiling.Cin + "', 'INR', 0, 'CA')");
        // Filing R1 belongs to C1 and covers 2018-04-01 to 2019-03-31; the SQL starts with a
        // StringTable prefix.
        database.ExecuteCommand(StringTable.Get(2103691896) + "R1', 'Cost audit 2018-19', 'CA', 'INR', 0, 'Taxonomy/www.mca.gov.in/XBRL/2014/08/31/Taxonomy/CostAudit/in-ca-entry-2014-08-31.xsd', 'C1', 'Output', '2019-05-01', '2018-04-01', '2019-03-31', 'Actual', 'CRA-3', 'Standalone', 'Indirect', 'Standalone', 0, 0, 0, 0)");
        foreach (string period in new[] { TestFiling.Current, TestFiling.Previous })
        {
            // Links each period to R1 under the id "RP" followed by the period id.
            database.ExecuteCommand(StringTable.Get(2103693347) + "RP" + period + "', 'R1', '" + period + "')");
        }
        return database;
    }

    // The filings list's Upload with the given options ticked and the others not, the workbook chosen in the file
    // dialog; the texts of the messages and dialogs that came up.
    private static List<string> Upload(string file, params string[] options)
    {
        using (Dialogs dialogs = new Dialogs())
        using (RecordBrowserForm browser = new RecordBrowserForm())
        {
            browser.SetUserName("C1");
            browser.Show();
            // Every non-public CheckBox field of the form is set: ticked when its field name is
            // among the options, unticked otherwise. A name that matches no field ticks nothing.
            foreach (FieldInfo option in typeof(RecordBrowserForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(CheckBox)))
            {
                ((CheckBox)option.GetValue(browser)).Checked = options.Contains(option.Name);
            }
            // The upload's file dialog is answered with this path.
            dialogs.Files.Enqueue(file);
            // With no arguments given, Call invokes the handler with a null sender and
            // EventArgs.Empty.
            Call(browser, "btnUpFile_Click");
            // Texts is read before Dialogs is disposed and holds every message of this one upload.
            return dialogs.Texts;
        }
    }

    /// <summary>
    /// Gives workbook values and spread values the same text form: DateTime becomes yyyy-MM-dd, and
    /// everything else goes through ValueConverter.ToStr.
    /// </summary>
    private static string Text(object value)
    {
        return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : ValueConverter.ToStr(value);
    }

    private string[] Rows(string sql)
    {
        // Each row becomes its column values joined by single spaces, so empty values leave
        // consecutive spaces.
        return database.QueryTable(sql).Rows.Cast<DataRow>().Select(row => string.Join(" ", row.ItemArray)).ToArray();
    }

    private static object Call(object target, string method, params object[] arguments)
    {
        // Finds only non-public instance methods by name; if none matches, GetMethod returns null
        // and the Invoke call fails. With no arguments it passes (null, EventArgs.Empty), the
        // sender and args of an event handler.
        return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, arguments.Length > 0 ? arguments : new object[] { null, EventArgs.Empty });
    }

    private static T Field<T>(object target, string name)
    {
        // Reads a non-public instance field declared on the target's runtime type and casts it to
        // T.
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}
