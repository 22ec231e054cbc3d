using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Telerik.WinControls.UI;
using Xunit;

public class EditorTests
{
    [Fact]
    public void ViewOpensTheFilingInTheEditorWithItsConceptTreeAndFactSheet()
    {
        TestCompany.Create("Acme Steel", "L27100MH1990PLC012345");
        IDatabase database = ProviderFactory.CreateProvider();
        database.ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code, ProfileType, Scale, ClassificationId) VALUES ('C1', 'Acme Steel', 'L27100MH1990PLC012345', 'INR', 2, 'CA')");
        // The filing as ExportDialog2 writes it (Type of statements: Consolidated): the Report row, one ReportPeriod row a chosen period.
        string reportId = Guid.NewGuid().ToString();
        database.ExecuteCommand(StringTable.Get(2103691896) + reportId + "', 'Cost audit 2018-19', 'CA', 'INR', 2, 'Taxonomy/www.mca.gov.in/XBRL/2014/08/31/Taxonomy/CostAudit/in-ca-entry-2014-08-31.xsd', 'C1', 'Output', '2019-05-01', '2018-04-01', '2019-03-31', 'Actual', 'CRA-3', 'Standalone', 'Indirect', 'Consolidated', 0, 0, 0, 1)");
        foreach (string period in new[] { "20182019", "20172018" })
        {
            database.ExecuteCommand(StringTable.Get(2103693347) + Guid.NewGuid() + "', '" + reportId + "', '" + period + "')");
        }
        database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('F1', '', 'in-ca_NameOfCompany', '20182019', '20182019', 0, '', 'Acme Steel Ltd', '', '" + reportId + "', 'CompanyInformation', '')");
        database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('F2', '', 'in-ca_MaterialCost', '20172018', '20172018', 0, 'INR', '2400', '', '" + reportId + "', 'CostStatement', 'INR')");

        // RecordBrowserForm's View, in-process: the editor made for the filing and the company, then shown.
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1"))
        {
            Assert.False(editor.isDirty);
            editor.Show();
            RadGridView grid = Field<RadGridView>(editor, "DataGrid");
            System.Windows.Forms.DataGridView view = grid.Controls[0] as System.Windows.Forms.DataGridView;
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(view.Width, view.Height))
            {
                view.DrawToBitmap(picture, view.ClientRectangle);
            }
            Assert.Empty(dialogs.Texts);

            RadTreeView tree = Field<RadTreeView>(editor, "treeView");
            Assert.Equal(new[] { "Company information", "Product details", "Quantitative information", "Cost statement", "Profitability statement" },
                Enumerable.Range(0, tree.Nodes.Count).Select(i => tree.Nodes[i].Text));
            Assert.Equal("Name of the company", tree.Nodes[0].Nodes[1].Text);
            Assert.Equal(4, tree.Nodes[3].Nodes.Count);

            Assert.Equal("2018-19", grid.Columns["Value_20182019"].HeaderText);
            Assert.Equal("2017-18", grid.Columns["Value_20172018"].HeaderText);
            DataRow[] rows = editor.ChildTable.Select("Label = 'Name of the company'");
            Assert.Equal(1, editor.ChildTable.Select("Label = 'Company information'").Length);
            Assert.Equal("Acme Steel Ltd", rows[0]["Value_20182019"]);
            Assert.Equal(true, rows[0]["Has_20182019"]);
            // The statements are given for both years and their previous-year column is open; company information is current-year only.
            DataRow material = editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0];
            Assert.Equal("2400", material["Value_20172018"]);
            Assert.Equal(false, material["Linked_20172018"]);
            Assert.Equal(true, rows[0]["Linked_20172018"]);
            // What the filing has no fact for is filled in from the company and the filing: the CIN, the nature of the report,
            // and the reporting period's dates, which are given for the previous year too.
            Assert.Equal("L27100MH1990PLC012345", editor.ItemTable.Select("Code = 'in-ca_CorporateIdentityNumber'")[0]["Value_20182019"]);
            Assert.Equal("Consolidated", editor.ItemTable.Select("Code = 'in-ca_NatureOfReport'")[0]["Value_20182019"]);
            DataRow start = editor.ItemTable.Select("Code = 'in-ca_DateOfStartOfReportingPeriod'")[0];
            Assert.Equal("2017-04-01", start["Value_20172018"]);
            Assert.Equal(false, start["Linked_20172018"]);
            Assert.Equal(19, grid.Rows.Count);
        }
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }
}
