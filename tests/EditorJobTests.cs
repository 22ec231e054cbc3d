using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Telerik.WinControls.UI;
using Xunit;

// The editor's jobs on a filing of a test company, through the editor's own handlers as its buttons, menus and
// drops call them.
public class EditorJobTests
{
    private const string Current = "20182019";

    [Fact]
    public void CellsDroppedOnTheWorkbookAreTaggedAndANonNumberInANumericCellIsTakenAsZero()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current, "20172018"))
        {
            FpSpread spread = Field<FpSpread>(editor, "spreadSheet");
            spread.OpenExcel(Workbook(), (FarPoint.Excel.ExcelOpenFlags)1024);
            SelectSideNodes(editor, Current, "INR", "0", "1");

            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);
            Drop(editor, "in-ca_DirectExpenses", spread, 3, 1);
            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);

            DataRow material = editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0];
            Assert.Equal("1200", material["Value_" + Current]);
            Assert.Equal(true, material["Has_" + Current]);
            Assert.Equal(2, material["CellRow_" + Current]);
            Assert.Equal("0", editor.ItemTable.Select("Code = 'in-ca_DirectExpenses'")[0]["Value_" + Current]);
            Assert.Equal("1200", editor.ItemTable.Select("Code = 'in-ca_CostOfProduction'")[0]["Value_" + Current]);
            Assert.NotNull(spread.Sheets[0].Cells[1, 1].Tag);
            Assert.Empty(dialogs.Texts);
        }
    }

    [Fact]
    public void ClearTagsOnADroppedCellClearsItsFactAndItsColour()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            FpSpread spread = Field<FpSpread>(editor, "spreadSheet");
            spread.OpenExcel(Workbook(), (FarPoint.Excel.ExcelOpenFlags)1024);
            SelectSideNodes(editor, Current, "INR", "0", "1");
            System.Drawing.Color colour = spread.Sheets[0].Cells[1, 1].BackColor;
            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);

            ContextMenuStrip menu = Field<ContextMenuStrip>(editor, "contextMenuStrip");
            ToolStripItem clearTags = menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Clear Tags");
            Call(editor, "OnMenuItemClicked", menu, new ToolStripItemClickedEventArgs(clearTags));

            DataRow material = editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0];
            Assert.Equal(false, material["Has_" + Current]);
            Assert.Equal(DBNull.Value, material["Value_" + Current]);
            Assert.Null(spread.Sheets[0].Cells[1, 1].Tag);
            Assert.Equal(colour, spread.Sheets[0].Cells[1, 1].BackColor);
            Assert.Empty(dialogs.Texts);
        }
    }

    [Fact]
    public void ADropOnAColumnThatNoPeriodIsMappedToTagsNothing()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            FpSpread spread = Field<FpSpread>(editor, "spreadSheet");
            spread.OpenExcel(Workbook(), (FarPoint.Excel.ExcelOpenFlags)1024);
            SelectSideNodes(editor, Current, "INR", "0", "1");
            Field<RadToggleButton>(editor, "filterToggleButton").ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;

            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);

            Assert.Equal(new[] { "No column of this sheet is mapped to a period. Map a period to a column header first." }, dialogs.Texts);
            Assert.Equal(false, editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0]["Has_" + Current]);
            Assert.Null(spread.Sheets[0].Cells[1, 1].Tag);
        }
    }

    [Fact]
    public void SaveStoresTheEditedFactsAndTheDecimalsAppliedToAllAmounts()
    {
        using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            SetValue(editor, "in-ca_EmployeeCost", "600");
            SelectionForm decimals = new SelectionForm(editor.unitTable, editor.DefaultOwner, editor);
            decimals.Show();
            Field<RadDropDownList>(decimals, "cboAddinLists").SelectedIndex = 2;
            Field<RadButton>(decimals, "btnOk").PerformClick();
            AppSettingsStore.SetRetentionDays(int.MaxValue);
            Call(editor, "LaunchBackgroundUpdater");

            DataTable facts = ProviderFactory.CreateProvider().QueryTable("SELECT Code, Value, Precision FROM Fact WHERE Code = 'in-ca_EmployeeCost'");
            Assert.Equal("600", facts.Rows[0]["Value"]);
            Assert.Equal(2L, facts.Rows[0]["Precision"]);
            Assert.Equal(new[] { "Are you sure you want to overwrite the selected add-in?", "The facts have been saved." }, dialogs.Texts);
        }
    }

    [Fact]
    public void CopyPeriodOffersOnlyThePeriodsOfTheFilingAndCopiesTheValues()
    {
        using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
        using (XbrlEditorForm editor = OpenEditor(Current, "20172018"))
        {
            ProviderFactory.CreateProvider().ExecuteCommand("INSERT INTO Period (PeriodId, StartDate, EndDate, Caption) VALUES ('20162017', '2016-04-01', '2017-03-31', '2016-17')");
            SetValue(editor, "in-ca_MaterialCost", "900");
            Call(editor, "LaunchBackgroundUpdater");
            editor.IsEditing = false;
            ReportSelectionForm copy = new ReportSelectionForm(editor);
            copy.Show();
            RadDropDownList periods = Field<RadDropDownList>(copy, "periodDropDown");
            Assert.Equal(new[] { "20172018", "20182019" }, Enumerable.Range(0, periods.Items.Count).Select(i => ValueConverter.ToText(periods.Items[i].Value)).OrderBy(p => p));
            Field<RadDropDownList>(copy, "columnDropDown").SelectedValue = "20172018";
            periods.SelectedValue = Current;
            Field<RadButton>(copy, "applyButton").PerformClick();

            Assert.Equal("900", ProviderFactory.CreateProvider().QueryScalar("SELECT Value FROM Fact WHERE Code = 'in-ca_MaterialCost' AND PeriodId = '20172018'"));
            Assert.Contains("The values were copied.", dialogs.Texts);
        }
    }

    [Fact]
    public void ExportToExcelWritesTheFactsAndTheStatementsViewSavesWithoutLosingThem()
    {
        using (Dialogs dialogs = new Dialogs(DialogResult.OK, DialogResult.Yes))
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            SetValue(editor, "in-ca_MaterialCost", "1200");
            DateTime start = DateTime.Now.AddSeconds(-1);
            Call(editor, "OnRecalculateClick");
            // The workbook is handed to the desktop's program for .xlsx files; where there is none, the error names it.
            string export = dialogs.Texts.Select(t => t.Split('\n').Last()).FirstOrDefault(File.Exists)
                ?? Directory.GetFiles(Path.GetTempPath(), "Facts_*.xlsx").Where(f => File.GetLastWriteTime(f) >= start).OrderBy(f => f).Last();
            using (FileStream file = File.OpenRead(export))
            {
                ISheet sheet = WorkbookFactory.Create(file).GetSheetAt(0);
                IRow row = Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).First(r => r != null && r.GetCell(0)?.ToString() == "Material cost");
                Assert.Equal("1200", row.GetCell(1).ToString());
            }

            int rows = editor.ItemTable.Rows.Count;
            Call(editor, "OnOpenPanelClick");
            ReportViewForm statements = Application.OpenForms.OfType<ReportViewForm>().Single();
            Field<FpSpread>(statements, "spread").Sheets["Balance Sheet"].Cells[4, 11].Value = 750;
            Field<RadButton>(statements, "saveButton").PerformClick();
            statements.Close();
            Assert.Equal(rows, editor.ItemTable.Rows.Count);
            Assert.Equal("750", editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0]["Value_" + Current].ToString());
            Assert.Equal("750", editor.ItemTable.Select("Code = 'in-ca_CostOfProduction'")[0]["Value_" + Current].ToString());
            Call(editor, "LaunchBackgroundUpdater");
            Assert.Equal("750", ProviderFactory.CreateProvider().QueryScalar("SELECT Value FROM Fact WHERE Code = 'in-ca_MaterialCost'"));
            Assert.Contains("Save the values of the statements to the report?", dialogs.Texts);
        }
    }

    [Fact]
    public void SearchFindsAConceptAndACalculationOpensOnItsTotal()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            Field<RadTextBox>(editor, "filePathTextBox").Text = "employee";
            Call(editor, "RunSearch");
            Assert.Equal("Employee cost", Field<RadTreeView>(editor, "treeView").SelectedNode.Text);

            typeof(XbrlEditorForm).GetField("contextRow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, editor.ItemTable.Select("Code = 'in-ca_CostOfProduction'")[0]);
            Call(editor, "HandleOpenReportClick", Field<RadMenuItem>(editor, "hideItem"));
            RecordTreeForm calculation = Application.OpenForms.OfType<RecordTreeForm>().Single();
            Assert.Equal("Calculation: Cost of production", calculation.Text);
            Assert.Subset(Field<DataTable>(calculation, "treeTable").Rows.Cast<DataRow>().Select(r => r["Label"].ToString()).ToHashSet(), new[] { "Material cost", "Employee cost", "Direct expenses", "Cost of production" }.ToHashSet());
            calculation.Close();
            Assert.Empty(dialogs.Texts);
        }
    }

    [Fact]
    public void SaveWorkbookWritesTheMappingSheetsIntoTheOpenedWorkbook()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            string path = Workbook();
            typeof(XbrlEditorForm).GetField("exportPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, path);
            FpSpread spread = Field<FpSpread>(editor, "spreadSheet");
            spread.OpenExcel(path, (FarPoint.Excel.ExcelOpenFlags)1024);
            SelectSideNodes(editor, Current, "INR", "0", "1");
            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);
            Field<RadButton>(editor, "saveWorkbookButton").PerformClick();

            using (FileStream file = File.OpenRead(path))
            {
                IWorkbook book = new XSSFWorkbook(file);
                Assert.Equal(new[] { "Cost statement", "Element Mapping", "Cell Mapping", "Period Mapping", "Note Mapping", "Unit Mapping" },
                    Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
                ISheet mapping = book.GetSheet("Cell Mapping");
                Assert.Equal("in-ca_NameOfCompany", mapping.GetRow(0).GetCell(4).ToString());
                // The cell tagged in this session is written with its place in the workbook.
                IRow tagged = Enumerable.Range(0, mapping.LastRowNum + 1).Select(mapping.GetRow).Single(r => r.GetCell(4).ToString() == "in-ca_MaterialCost");
                Assert.Contains("Cost statement_row2_col2", tagged.GetCell(12).ToString());
                Assert.Equal("Cell", tagged.GetCell(15).ToString());
            }
        }
    }

    [Fact]
    public void OptionsShowTheFilingsSettingsAndDetailsTheProgramsFolders()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            Call(editor, "OnOptionsClick");
            Call(editor, "OnHelpLinkClicked", null, new LinkLabelLinkClickedEventArgs(null));
            Assert.Equal(2, dialogs.Texts.Count);
        }
    }

    // A filing of a test company over the given periods, made as ExportDialog2 makes it, opened as View opens it.
    private static XbrlEditorForm OpenEditor(params string[] periods)
    {
        TestCompany.Create("Acme Steel", "L27100MH1990PLC012345");
        IDatabase database = ProviderFactory.CreateProvider();
        database.ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code, ProfileType, Scale, ClassificationId) VALUES ('C1', 'Acme Steel', 'L27100MH1990PLC012345', 'INR', 2, 'CA')");
        string reportId = Guid.NewGuid().ToString();
        database.ExecuteCommand(StringTable.Get(2103691896) + reportId + "', 'Cost audit 2018-19', 'CA', 'INR', 2, 'Taxonomy/www.mca.gov.in/XBRL/2014/08/31/Taxonomy/CostAudit/in-ca-entry-2014-08-31.xsd', 'C1', 'Output', '2019-05-01', '2018-04-01', '2019-03-31', 'Actual', 'CRA-3', 'Standalone', 'Indirect', 'Standalone', 0, 0, 0, 1)");
        foreach (string period in periods)
        {
            database.ExecuteCommand(StringTable.Get(2103693347) + Guid.NewGuid() + "', '" + reportId + "', '" + period + "')");
        }
        database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('F1', '', 'in-ca_NameOfCompany', '" + Current + "', '" + Current + "', 0, '', 'Acme Steel Ltd', '', '" + reportId + "', 'CompanyInformation', '')");
        XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1");
        Assert.False(editor.isDirty);
        editor.Show();
        return editor;
    }

    // A workbook a user fills: labels in column A, this year's amounts in column B ("n/a" where there is none).
    private static string Workbook()
    {
        string path = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xlsx");
        XSSFWorkbook book = new XSSFWorkbook();
        ISheet sheet = book.CreateSheet("Cost statement");
        object[][] rows = { new object[] { "Cost statement", "2018-19" }, new object[] { "Material cost", 1200d }, new object[] { "Employee cost", 600d }, new object[] { "Direct expenses", "n/a" } };
        for (int r = 0; r < rows.Length; r++)
        {
            IRow row = sheet.CreateRow(r);
            row.CreateCell(0).SetCellValue((string)rows[r][0]);
            if (rows[r][1] is double)
            {
                row.CreateCell(1).SetCellValue((double)rows[r][1]);
            }
            else
            {
                row.CreateCell(1).SetCellValue((string)rows[r][1]);
            }
        }
        using (FileStream file = File.Create(path))
        {
            book.Write(file);
        }
        return path;
    }

    // The period, unit, decimals and scale chosen in the side trees before a concept is dropped.
    private static void SelectSideNodes(XbrlEditorForm editor, string period, string unit, string decimals, string scale)
    {
        string[] keys = { period, unit, decimals, scale };
        string[] trees = { "entityTree", "fourthLevelTree", "conceptTree", "scaleTree" };
        for (int i = 0; i < trees.Length; i++)
        {
            RadTreeView tree = Field<RadTreeView>(editor, trees[i]);
            tree.SelectedNode = Enumerable.Range(0, tree.Nodes.Count).Select(n => tree.Nodes[n]).First(n => n.Name == keys[i]);
        }
    }

    // A concept of the tree dragged onto a cell of the workbook: the tree's mouse-down, then the drop on the cell.
    private static void Drop(XbrlEditorForm editor, string code, FpSpread spread, int row, int column)
    {
        RadTreeView tree = Field<RadTreeView>(editor, "treeView");
        RadTreeNode node = FindNode(tree.Nodes, code);
        tree.SelectedNode = node;
        typeof(XbrlEditorForm).GetField("activeTarget", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, DragMode.link);
        typeof(XbrlEditorForm).GetMethod("CanEditNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { node });
        spread.ActiveSheet.SetActiveCell(row, column, false);
        Call(editor, "OnSpreadDragDrop", null, new DragEventArgs(null, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
    }

    private static RadTreeNode FindNode(RadTreeNodeCollection nodes, string code)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            RadTreeNode node = nodes[i];
            if (node.Name.StartsWith(code + "】】"))
            {
                return node;
            }
            RadTreeNode found = FindNode(node.Nodes, code);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // A value typed into the fact grid: the grid's row of the item takes it, and the item row behind it.
    private static void SetValue(XbrlEditorForm editor, string code, string value)
    {
        DataRow row = editor.ItemTable.Select("Code = '" + code + "'")[0];
        row["Value_" + Current] = value;
        row["Has_" + Current] = true;
        editor.IsEditing = true;
    }

    private static void Call(object target, string handler, object sender = null, EventArgs e = null)
    {
        MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
        method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { sender, e ?? EventArgs.Empty });
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }
}
