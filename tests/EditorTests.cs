using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

public class EditorTests
{
    [Fact]
    public void ViewOpensTheFilingInTheEditorWithItsConceptTreeAndFactSheet()
    {
        // RecordBrowserForm's View, in-process: the editor made for the filing and the company, then shown.
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm(NewFiling(), "C1"))
        {
            Assert.False(editor.isDirty);
            editor.Show();
            RadGridView grid = Field<RadGridView>(editor, "DataGrid");
            System.Windows.Forms.DataGridView view = grid.Controls[0] as System.Windows.Forms.DataGridView;
            // The grid is painted once before the check, so a dialog raised while drawing would be
            // in Texts.
            Ink(view);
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
            // A name with '&' is shown as it is, not as the name without it.
            rows[0]["Value_20182019"] = "Acme Steel & Co";
            // The two counts differ only if the '&' is drawn: "Acme Steel & Co" without its '&' is
            // "Acme Steel  Co", with two spaces, so hiding the '&' would give equal ink.
            int ampersand = Ink(view);
            rows[0]["Value_20182019"] = "Acme Steel  Co";
            Assert.NotEqual(ampersand, Ink(view));
            // The statements are given for both years and their previous-year column is open; company information is current-year only.
            DataRow material = editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0];
            Assert.Equal("2400", material["Value_20172018"]);
            // Linked false marks the previous-year cell as open. The company name's previous-year
            // cell is linked.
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

    [Fact]
    public void BackAndForwardStepThroughTheConceptNodesClickedInTheTree()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm(NewFiling(), "C1"))
        {
            editor.Show();
            RadTreeView tree = Field<RadTreeView>(editor, "treeView");
            // Left clicks on Product details, Cost statement and Quantitative information, as the tree gets them: a press, then a release.
            TreeView view = tree.Controls.OfType<TreeView>().First();
            // Clicked out of tree order, so the history is Product details, Cost statement,
            // Quantitative information. Two backs then land on Product details, and two forwards
            // land on Quantitative information again.
            foreach (int i in new[] { 1, 3, 2 })
            {
                // The point is 5 pixels inside the node's bounds, so the hit test falls on that
                // node.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, view.Nodes[i].Bounds.X + 5, view.Nodes[i].Bounds.Y + 5, 0);
                // OnMouseDown and OnMouseUp are protected on Control, so they are reached through
                // reflection. The press and the release are both sent because the tree selects on
                // the pair.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { click });
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { click });
            }
            Assert.Equal("Quantitative information", tree.SelectedNode.Text);
            // Each press of < or > goes one step.
            foreach (string[] step in new[] { new[] { "backButton", "Cost statement" }, new[] { "backButton", "Product details" }, new[] { "forwardButton", "Cost statement" }, new[] { "forwardButton", "Quantitative information" } })
            {
                Field<RadButton>(editor, step[0]).PerformClick();
                Assert.Equal(step[1], tree.SelectedNode.Text);
            }
        }
    }

    // The filing as ExportDialog2 writes it, with the name of the company and a cost of the previous year; its report id.
    private static string NewFiling()
    {
        TestCompany.Create("Acme Steel", "L27100MH1990PLC012345");
        IDatabase database = ProviderFactory.CreateProvider();
        database.ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code, ProfileType, Scale, ClassificationId) VALUES ('C1', 'Acme Steel', 'L27100MH1990PLC012345', 'INR', 2, 'CA')");
        // Type of statements: Consolidated; the Report row, one ReportPeriod row a chosen period.
        string reportId = Guid.NewGuid().ToString();
        // The text from StringTable ends inside an open quote. The id and the "', " after it close
        // that quote before the remaining values.
        database.ExecuteCommand(StringTable.Get(2103691896) + reportId + "', 'Cost audit 2018-19', 'CA', 'INR', 2, 'Taxonomy/www.mca.gov.in/XBRL/2014/08/31/Taxonomy/CostAudit/in-ca-entry-2014-08-31.xsd', 'C1', 'Output', '2019-05-01', '2018-04-01', '2019-03-31', 'Actual', 'CRA-3', 'Standalone', 'Indirect', 'Consolidated', 0, 0, 0, 1)");
        // Two periods, current and previous, whose ids are the suffixes of the grid's Value_ and
        // Has_ columns.
        foreach (string period in new[] { "20182019", "20172018" })
        {
            database.ExecuteCommand(StringTable.Get(2103693347) + Guid.NewGuid() + "', '" + reportId + "', '" + period + "')");
        }
        database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('F1', '', 'in-ca_NameOfCompany', '20182019', '20182019', 0, '', 'Acme Steel Ltd', '', '" + reportId + "', 'CompanyInformation', '')");
        database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('F2', '', 'in-ca_MaterialCost', '20172018', '20172018', 0, 'INR', '2400', '', '" + reportId + "', 'CostStatement', 'INR')");
        return reportId;
    }

    // The dark pixels of the grid as it paints itself.
    private static int Ink(DataGridView view)
    {
        using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(view.Width, view.Height))
        {
            view.DrawToBitmap(picture, view.ClientRectangle);
            // Pixel i is read at x = i % width and y = i / width, so with a width of 100, i = 250
            // is (50, 2). A brightness under 0.5 counts as ink.
            return Enumerable.Range(0, picture.Width * picture.Height).Count(i => picture.GetPixel(i % picture.Width, i / picture.Width).GetBrightness() < 0.5);
        }
    }

    private static T Field<T>(object owner, string name)
    {
        // An unknown name makes GetField return null, and GetValue then throws
        // NullReferenceException.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }
}
