/*
 * Drives the cost-audit editor on a filing that NewFiling writes into a new test company. It
 * imitates user steps by reaching private controls and handlers through Field and Call. Drop tags
 * a workbook cell with a concept from the tree, ClickCellMenu picks an item from a fact cell's
 * menu, and SetValue types a value. Each result is read back from ItemTable, whose per-period
 * columns end in a period id, from the database after LaunchBackgroundUpdater saves, or from files
 * read with NPOI. Two tests run the editor as the main form of its own STA thread's message loop.
 * Each Dialogs must be created before the step whose boxes it answers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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
    /// <summary>
    /// Period ids of the filing's two years. ItemTable names its per-period columns by suffixing
    /// them, for example Value_20182019, Has_20182019 and CellRow_20182019.
    /// </summary>
    private const string Current = "20182019";
    private const string Previous = "20172018";

    [Fact]
    public void CellsDroppedOnTheWorkbookAreTaggedAndANonNumberInANumericCellIsTakenAsZero()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current, Previous))
        {
            // The workbook's Cost statement sheet is opened and the side trees are set to the
            // current period, INR, decimals 0 and scale 1, so each drop below tags for 20182019.
            FpSpread spread = OpenWorkbookToTag(editor, Workbook());

            // Row 1, column 1 is cell B2, which holds 1200; row 3 holds the text n/a.
            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);
            Drop(editor, "in-ca_DirectExpenses", spread, 3, 1);
            // The same concept dropped on the same cell again leaves the value at 1200, not
            // doubled.
            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);

            DataRow material = editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0];
            Assert.Equal("1200", material["Value_" + Current]);
            Assert.Equal(true, material["Has_" + Current]);
            // CellRow is one-based: the drop on row index 1 records row 2.
            Assert.Equal(2, material["CellRow_" + Current]);
            // The n/a text on a numeric concept is taken as 0, so cost of production totals 1200 +
            // 0 = 1200; employee cost is not yet tagged for this year.
            Assert.Equal("0", editor.ItemTable.Select("Code = 'in-ca_DirectExpenses'")[0]["Value_" + Current]);
            Assert.Equal("1200", editor.ItemTable.Select("Code = 'in-ca_CostOfProduction'")[0]["Value_" + Current]);
            // The tagged cell now carries a Tag object, which Clear Tags removes in the next test.
            Assert.NotNull(spread.Sheets[0].Cells[1, 1].Tag);

            // The statements' previous-year column is open: a cell tagged for 2017-18 keeps its value and adds to that year's total.
            SelectSideNodes(editor, Previous, "INR", "0", "1");
            // With the period tree on 20172018, row 2 (600) goes to the previous year only. That
            // year's total is 600, since nothing else is tagged for it.
            Drop(editor, "in-ca_EmployeeCost", spread, 2, 1);
            Assert.Equal("600", editor.ItemTable.Select("Code = 'in-ca_EmployeeCost'")[0]["Value_" + Previous]);
            Assert.Equal("600", editor.ItemTable.Select("Code = 'in-ca_CostOfProduction'")[0]["Value_" + Previous]);
            // No box opened during any of these drops.
            Assert.Empty(dialogs.Texts);
        }
    }

    [Fact]
    public void ClearTagsOnADroppedCellClearsItsFactAndItsColour()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            FpSpread spread = OpenWorkbookToTag(editor, Workbook());
            // The colour before the drop, kept to check that clearing the tag puts it back.
            System.Drawing.Color colour = spread.Sheets[0].Cells[1, 1].BackColor;
            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);

            ContextMenuStrip menu = Field<ContextMenuStrip>(editor, "contextMenuStrip");
            // The Clear Tags item is found by its text, and its click goes through the editor's
            // OnMenuItemClicked handler as the menu would raise it.
            ToolStripItem clearTags = menu.Items.Cast<ToolStripItem>().First(i => i.Text == "Clear Tags");
            Call(editor, "OnMenuItemClicked", menu, new ToolStripItemClickedEventArgs(clearTags));

            DataRow material = editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0];
            Assert.Equal(false, material["Has_" + Current]);
            // Once cleared, the fact has no value: Has_ is false and Value_ is DBNull.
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
            FpSpread spread = OpenWorkbookToTag(editor, Workbook());
            // With the filter toggle on, a drop needs a column of the sheet mapped to a period.
            // None is mapped, so the drop is refused with one message and nothing is tagged.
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
            // SetValue writes the item row and sets IsEditing, as typing into the grid would.
            SetValue(editor, "in-ca_EmployeeCost", "600");
            // The decimals dialog is opened on the editor's unit table and report id; index 2 of
            // its list is stored below as Precision 2.
            SelectionForm decimals = new SelectionForm(editor.unitTable, editor.DefaultOwner, editor);
            decimals.Show();
            Field<RadDropDownList>(decimals, "cboDecimals").SelectedIndex = 2;
            Field<RadButton>(decimals, "btnOk").PerformClick();
            AppSettingsStore.SetRetentionDays(int.MaxValue);
            // The save runs through LaunchBackgroundUpdater, and the database is queried as soon
            // as it returns.
            Call(editor, "LaunchBackgroundUpdater");

            DataTable facts = ProviderFactory.CreateProvider().QueryTable("SELECT Code, Value, Precision FROM Fact WHERE Code = 'in-ca_EmployeeCost'");
            Assert.Equal("600", facts.Rows[0]["Value"]);
            Assert.Equal(2L, facts.Rows[0]["Precision"]);
            // The single Yes answers the overwrite question; the save message that follows is
            // closed with OK.
            Assert.Equal(new[] { "Are you sure you want to overwrite the selected add-in?", "The facts have been saved." }, dialogs.Texts);
        }
    }

    [Fact]
    public void CopyPeriodCopiesTheValuesThatTheColumnShowsAndTheEditorItClosesEndsItsMessageLoop()
    {
        string reportId = NewFiling(Current, Previous);
        IDatabase database = ProviderFactory.CreateProvider();
        // Period 20162017 exists in the Period table but not in the filing, and the offered list
        // leaves it out: only the filing's two periods appear.
        database.ExecuteCommand("INSERT INTO Period (PeriodId, StartDate, EndDate, Caption) VALUES ('20162017', '2016-04-01', '2017-03-31', '2016-17')");
        // One current-year amount, 900, is the value to copy into the previous-year column.
        database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('F2', '', 'in-ca_MaterialCost', '" + Current + "', '" + Current + "', 0, 'INR', '900', '', '" + reportId + "', 'CostStatement', 'INR')");
        string[] offered = null;
        List<string> texts = null;
        Exception error = null;
        // Mode B of Program.Main: the editor is the main form of its process's message loop; Tools > Copy Period opens the dialog.
        Thread process = new Thread(() =>
        {
            try
            {
                using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
                {
                    // The copy dialog is filled the first time it opens. The offered period ids
                    // are recorded sorted, the previous year is chosen as the column, and the
                    // current year as the period to copy from.
                    dialogs.Forms[typeof(ReportSelectionForm)] = copy =>
                    {
                        RadDropDownList periods = Field<RadDropDownList>(copy, "periodDropDown");
                        offered = Enumerable.Range(0, periods.Items.Count).Select(i => ValueConverter.ToText(periods.Items[i].Value)).OrderBy(p => p).ToArray();
                        Field<RadDropDownList>(copy, "columnDropDown").SelectedValue = Previous;
                        periods.SelectedValue = Current;
                        // Apply is pressed through BeginInvoke, so the click runs after the timer
                        // tick that filled the dialog has returned.
                        copy.BeginInvoke(new MethodInvoker(Field<RadButton>(copy, "applyButton").PerformClick));
                    };
                    XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1");
                    // OnDialogClick is queued once the editor is shown, so it runs inside the loop
                    // that Application.Run starts.
                    editor.Shown += (sender, e) => editor.BeginInvoke(new MethodInvoker(() => Call(editor, "OnDialogClick")));
                    // Application.Run returns only when the editor closes itself after the copy.
                    // Texts are taken before Dialogs is disposed.
                    Application.Run(editor);
                    texts = dialogs.Texts;
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
        });
        // A background STA thread can host Windows Forms and does not keep the test process alive
        // if its loop never ends.
        process.IsBackground = true;
        process.SetApartmentState(ApartmentState.STA);
        process.Start();
        // Join returns false if the editor's loop is still running after 60 seconds. The thread is
        // then aborted and the assert below fails with its message.
        bool ended = process.Join(TimeSpan.FromSeconds(60));
        if (!ended)
        {
            process.Abort();
        }
        Assert.True(ended, "The editor closed by Copy Period left its message loop running.");
        Assert.Null(error);
        Assert.Equal(new[] { Previous, Current }, offered);
        // The first text, which is the copy dialog's own, is skipped. The Yes answers the replace
        // question, and the last box says the filing closes.
        Assert.Equal(new[] { "The values of the selected column will be replaced. Continue?", "The values were copied.", "The filing will now close. Open it again to see the copied values." }, texts.Skip(1));
        Assert.Equal("900", database.QueryScalar("SELECT Value FROM Fact WHERE Code = 'in-ca_MaterialCost' AND PeriodId = '" + Previous + "'"));
        // Company information is given for the current year only, so it is not copied into the previous year.
        Assert.Equal(0L, database.QueryScalar("SELECT COUNT(*) FROM Fact WHERE Axis = 'CompanyInformation' AND PeriodId = '" + Previous + "'"));

        // Opened again, the copied value is shown in its column and the next Save keeps it.
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1"))
        {
            editor.Show();
            Assert.Equal("900", editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0]["Value_" + Previous]);
            AppSettingsStore.SetRetentionDays(int.MaxValue);
            Call(editor, "LaunchBackgroundUpdater");
            // With changes not yet saved, Copy Period asks for them to be saved first.
            SetValue(editor, "in-ca_MaterialCost", "950");
            Call(editor, "OnDialogClick");
            Assert.Equal("Save the changes of the report first, then copy the period.", dialogs.Texts.Last());
        }
        // The 950 was never saved, so the previous year still holds the copied 900.
        Assert.Equal("900", database.QueryScalar("SELECT Value FROM Fact WHERE Code = 'in-ca_MaterialCost' AND PeriodId = '" + Previous + "'"));
    }

    [Fact]
    public void AnErrorNoHandlerCatchesIsShownInTheEditorsProcessWhichGoesOnAfterIgnore()
    {
        string reportId = NewFiling(Current, Previous);
        List<string> shown = new List<string>();
        Exception error = null;
        // Mode B of Program.Main: the editor is the main form of its process's message loop; an error ends the handler it came from.
        Thread process = new Thread(() =>
        {
            try
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1");
                    // When the ThreadExceptionDialog opens, the action records whether the editor
                    // is still visible and whether one of the dialog's labels reads Access denied,
                    // then answers Ignore.
                    dialogs.Forms[typeof(ThreadExceptionDialog)] = dialog =>
                    {
                        // FirstOrDefault gives null when no label matches, so the entry would end
                        // in a blank instead of the expected text.
                        shown.Add(editor.Visible + " " + dialog.Controls.OfType<Label>().Select(l => l.Text).FirstOrDefault(t => t == "Access denied"));
                        dialog.DialogResult = DialogResult.Ignore;
                        dialog.Close();
                        // Ignore: the editor goes on; then its loop is ended.
                        editor.BeginInvoke(new MethodInvoker(() => { shown.Add("Then " + editor.Visible); Application.ExitThread(); }));
                    };
                    // A press of the mouse on the editor, as the display hands it to the message queue, to a handler that fails.
                    editor.MouseDown += (sender, e) => { throw new UnauthorizedAccessException("Access denied"); };
                    // Msg and XplatUI are internal types of the Windows Forms assembly, found by
                    // name; PostMessage is picked by its four parameter types.
                    Type message = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
                    MethodInfo post = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { typeof(IntPtr), message, typeof(IntPtr), typeof(IntPtr) }, null);
                    // Once the editor is shown, a mouse-press message is posted to its handle. It
                    // arrives through the message loop, so the throwing MouseDown handler runs
                    // there and the loop shows the error dialog.
                    editor.Shown += (sender, e) => post.Invoke(null, new object[] { editor.Handle, Enum.ToObject(message, 0x201), IntPtr.Zero, IntPtr.Zero });
                    Application.Run(editor);
                    // Disposed on its own thread, after its loop has ended.
                    editor.Dispose();
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
        });
        process.IsBackground = true;
        process.SetApartmentState(ApartmentState.STA);
        process.Start();
        // If the loop never ends within 20 seconds, ended is false and the assert below fails.
        bool ended = process.Join(TimeSpan.FromSeconds(20));
        Assert.Null(error);
        Assert.True(ended);
        // Two entries in order: the editor was visible when the dialog showed the error, and still
        // visible after Ignore.
        Assert.Equal(new[] { "True Access denied", "Then True" }, shown);
    }

    [Fact]
    public void ExportToExcelWritesTheFactsAndTheStatementsViewSavesWithoutLosingThem()
    {
        // OK and Yes go to the first two boxes; any later box is closed with OK.
        using (Dialogs dialogs = new Dialogs(DialogResult.OK, DialogResult.Yes))
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            SetValue(editor, "in-ca_MaterialCost", "1200");
            // Taken one second early, so a file written in the same second still counts as new.
            DateTime start = DateTime.Now.AddSeconds(-1);
            Call(editor, "OnRecalculateClick");
            // The workbook is handed to the desktop's program for .xlsx files; where there is none, the error names it.
            string export = dialogs.Texts.Select(t => t.Split('\n').Last()).FirstOrDefault(File.Exists)
                ?? Directory.GetFiles(Path.GetTempPath(), "Facts_*.xlsx").Where(f => File.GetLastWriteTime(f) >= start).OrderBy(f => f).Last();
            // The export is found either as the last line of a box text that names an existing
            // file, or as the newest Facts_*.xlsx in the temp folder written since start.
            using (FileStream file = File.OpenRead(export))
            {
                ISheet sheet = WorkbookFactory.Create(file).GetSheetAt(0);
                // The first row whose column A reads Material cost must show 1200 in column B.
                IRow row = Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow).First(r => r != null && r.GetCell(0)?.ToString() == "Material cost");
                Assert.Equal("1200", row.GetCell(1).ToString());
            }

            // The row count is kept to check that opening and saving the statements view adds no
            // item rows.
            int rows = editor.ItemTable.Rows.Count;
            Call(editor, "OnOpenPanelClick");
            ReportViewForm statements = Application.OpenForms.OfType<ReportViewForm>().Single();
            SheetView balance = Field<FpSpread>(statements, "spread").Sheets["Balance Sheet"];
            // The Balance Sheet row is found by the text Material cost in column 10, and its
            // amount in column 11 is replaced with 750.
            int first = Enumerable.Range(0, balance.RowCount).First(r => ValueConverter.ToText(balance.Cells[r, 10].Value) == "Material cost");
            balance.Cells[first, 11].Value = 750;
            // Save writes the typed 750 back. The question whether to save the statements' values
            // is among the box texts checked at the end.
            Field<RadButton>(statements, "saveButton").PerformClick();
            statements.Close();
            // The view opened again shows the typed value in the sheet's first data row.
            Call(editor, "OnOpenPanelClick");
            statements = Application.OpenForms.OfType<ReportViewForm>().Single();
            Assert.Equal("750", ValueConverter.ToText(Field<FpSpread>(statements, "spread").Sheets["Balance Sheet"].Cells[first, 11].Value));
            statements.Close();
            Assert.Equal(rows, editor.ItemTable.Rows.Count);
            // Material cost and the cost-of-production total both read 750; nothing else is set
            // for this year, so 750 alone makes the total.
            Assert.Equal("750", editor.ItemTable.Select("Code = 'in-ca_MaterialCost'")[0]["Value_" + Current].ToString());
            Assert.Equal("750", editor.ItemTable.Select("Code = 'in-ca_CostOfProduction'")[0]["Value_" + Current].ToString());
            Call(editor, "LaunchBackgroundUpdater");
            // After the save, the database holds 750 for material cost.
            Assert.Equal("750", ProviderFactory.CreateProvider().QueryScalar("SELECT Value FROM Fact WHERE Code = 'in-ca_MaterialCost'"));
            Assert.Contains("Save the values of the statements to the report?", dialogs.Texts);
        }
    }

    [Fact]
    public void AddColumnsInTheDetailsOfATableKeepsItsLayoutThroughLaterSaves()
    {
        string reportId;
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            // DefaultOwner is the filing's report id, kept for the queries made after the editor
            // is disposed.
            reportId = editor.DefaultOwner;
            ColumnEditorForm details = OpenProductDetails(editor);
            // Apply is pressed before the member tree of the product axis is read.
            Field<RadButton>(details, "applyButton").PerformClick();
            // The member list of the product axis: both products checked, Add Columns.
            RadTreeView members = Field<RadTreeView>(details, "levelTree1");
            Assert.Equal(1, members.Nodes.Count);
            Assert.Equal("All products [domain]", members.Nodes[0].Text);
            for (int i = 0; i < members.Nodes[0].Nodes.Count; i++)
            {
                members.Nodes[0].Nodes[i].CheckState = Telerik.WinControls.Enumerations.ToggleState.On;
            }
            RadButton addColumns = Field<RadButton>(details, "showCheckedButton");
            // Checks the layout: the top of Add Columns is at or below the bottom of the member
            // label list.
            Assert.True(addColumns.Top >= Field<RadDropDownList>(details, "memberLabelDropDown").Bottom, "Add Columns lies under the member list.");
            addColumns.PerformClick();
            // Add Columns adds one value column per checked member after the fixed columns, headed
            // with the member's label.
            Assert.Equal(new[] { "Product 1 [member]", "Product 2 [member]" }, ValueColumns(details).Select(c => c.HeaderText).ToArray());

            // A quantity typed into the first product's column, as the grid's editor ends.
            RadGridView grid = details.DataGrid;
            // The details grid's current row is set to the quantity. The inner DataGridView's
            // current cell then moves to the first product's column on that same row.
            grid.CurrentRow = DetailsRow(details, "in-ca_QuantityProduced");
            DataGridView cells = grid.Controls.OfType<DataGridView>().Single();
            cells.CurrentCell = cells.Rows[cells.CurrentCell.RowIndex].Cells["in-ca_ProductOneMember"];
            // BeginEdit, a typed text and EndEdit imitate the grid's own editor, so the value is
            // committed as a user's entry would be.
            cells.BeginEdit(true);
            cells.EditingControl.Text = "125";
            cells.EndEdit();

            // OK hides the details. Two saves in a row must both report success, and the second
            // must keep the layout.
            Field<RadButton>(details, "okButton").PerformClick();
            Call(editor, "LaunchBackgroundUpdater");
            Call(editor, "LaunchBackgroundUpdater");
            // OK hides the details; disposed, they leave no details of this editor for the next one to reuse.
            details.Dispose();
            Assert.Equal(new[] { "The facts have been saved.", "The facts have been saved." }, dialogs.Texts);
        }
        DataTable saved = ProviderFactory.CreateProvider().QueryTable("SELECT Code, ColumnName, Value FROM DimensionValue WHERE ReportId = '" + reportId + "' AND contextRef = '" + Current + "' ORDER BY Code");
        // Sorted by Code, the axis row comes first. Its ColumnName is empty, hence the two spaces,
        // and its Value lists the chosen members joined by |. The quantity 125 follows, under the
        // first product's column.
        Assert.Equal(new[] { "in-ca_ProductAxis#in-ca_AllProductsMember  in-ca_ProductOneMember|in-ca_ProductTwoMember", "in-ca_QuantityProduced in-ca_ProductOneMember 125" },
            saved.Rows.Cast<DataRow>().Select(r => r["Code"] + " " + r["ColumnName"] + " " + r["Value"]).ToArray());

        // Viewed again: the details show the columns and the value.
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1"))
        {
            editor.Show();
            ColumnEditorForm details = OpenProductDetails(editor);
            // Reopened, the value columns come back by member name, in their saved order.
            Assert.Equal(new[] { "in-ca_ProductOneMember", "in-ca_ProductTwoMember" }, ValueColumns(details).Select(c => c.Name).ToArray());
            Assert.Equal("125", DetailsRow(details, "in-ca_QuantityProduced").Cells["in-ca_ProductOneMember"].Value);
            details.Dispose();
            // Preview XBRL Instance: the quantity's context names its product on the product axis.
            string path = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xml");
            // RunReportGeneration, invoked with false, the cost-audit type and the temp path,
            // writes the instance there and returns true.
            Assert.True((bool)editor.GetType().GetMethod("RunReportGeneration", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { false, ReportFactory.ReportType.CostAudit, path }));
            System.Xml.XmlDocument instance = new System.Xml.XmlDocument();
            instance.Load(path);
            string context = instance.GetElementsByTagName("in-ca:QuantityProduced")[0].Attributes["contextRef"].Value;
            // The context is found by the id that the fact's contextRef names. Its explicitMember
            // carries the axis as dimension and the member as its text.
            System.Xml.XmlNode member = instance.SelectSingleNode("//*[@id='" + context + "']//*[local-name()='explicitMember']");
            Assert.Equal("in-ca:ProductAxis in-ca:ProductOneMember", member.Attributes["dimension"].Value + " " + member.InnerText);

            // The second product's column dragged before the first: the table's layout keeps the new order.
            details = OpenProductDetails(editor);
            object columns = details.DataGrid.Columns;
            // The columns collection's internal Move takes the second value column, at
            // fixedColumnCount + 1, to fixedColumnCount. With three fixed columns, the columns at
            // 4 and 3 swap places.
            columns.GetType().GetMethod("Move", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(columns, new object[] { details.fixedColumnCount + 1, details.fixedColumnCount });
            Field<RadButton>(details, "okButton").PerformClick();
            Call(editor, "LaunchBackgroundUpdater");
            details.Dispose();
        }
        // The axis row's stored order follows the move: ProductTwoMember before ProductOneMember.
        Assert.Equal("in-ca_ProductTwoMember|in-ca_ProductOneMember", ProviderFactory.CreateProvider().QueryScalar("SELECT Value FROM DimensionValue WHERE ReportId = '" + reportId + "' AND Code = 'in-ca_ProductAxis#in-ca_AllProductsMember'"));
    }

    [Fact]
    public void TheDetailsOfTheProductTableSaveATypedCetaCodeAndListTheTypesOfSale()
    {
        string reportId;
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            reportId = editor.DefaultOwner;
            ColumnEditorForm details = OpenProductDetails(editor);
            // Only the first product is checked, so a single value column is added.
            Field<RadButton>(details, "applyButton").PerformClick();
            Field<RadTreeView>(details, "levelTree1").Nodes[0].Nodes[0].CheckState = Telerik.WinControls.Enumerations.ToggleState.On;
            Field<RadButton>(details, "showCheckedButton").PerformClick();

            // The code cell of the first product opens the code's dialog; the code is typed there, All Rows.
            dialogs.Forms[typeof(ChoiceDialog)] = code =>
            {
                Field<RadTextBox>(code, "valueBox").Text = "72083990";
                ((RadButton)code.AcceptButton).PerformClick();
            };
            // On the code row, BeginEdit opens ChoiceDialog, which the action above fills and
            // accepts. Its title, Code, becomes the first box text.
            details.DataGrid.CurrentRow = DetailsRow(details, "in-ca_ProductOrServiceCode");
            DataGridView cells = details.DataGrid.Controls.OfType<DataGridView>().Single();
            cells.CurrentCell = cells.Rows[cells.CurrentCell.RowIndex].Cells["in-ca_ProductOneMember"];
            cells.BeginEdit(true);
            // The type of sale is chosen from the list of its type.
            details.DataGrid.CurrentRow = DetailsRow(details, "in-ca_TypeOfSale");
            cells.CurrentCell = cells.Rows[cells.CurrentCell.RowIndex].Cells["in-ca_ProductOneMember"];
            cells.BeginEdit(true);
            // On the type-of-sale row, the editing control is a ComboBox that lists the three
            // types of sale in this order.
            Assert.Equal(new[] { "Domestic", "Export", "Captive" }, ((ComboBox)cells.EditingControl).Items.Cast<object>().Select(i => i.ToString()));
            // The edit is cancelled, so no type of sale is stored.
            cells.CancelEdit();

            Field<RadButton>(details, "okButton").PerformClick();
            Call(editor, "LaunchBackgroundUpdater");
            details.Dispose();
            Assert.Equal(new[] { "Code", "The facts have been saved." }, dialogs.Texts);
        }
        // The typed code is stored under the first product's column.
        Assert.Equal("72083990", ProviderFactory.CreateProvider().QueryScalar("SELECT Value FROM DimensionValue WHERE ReportId = '" + reportId + "' AND Code = 'in-ca_ProductOrServiceCode' AND ColumnName = 'in-ca_ProductOneMember'"));
    }

    [Fact]
    public void DecimalsOverriddenForTheTickedTablesReachTheirAmountsOnly()
    {
        string reportId = NewFiling(Current);
        // Amounts of two tables saved with two decimals, and a value in the details of the product table.
        IDatabase database = ProviderFactory.CreateProvider();
        // Two amounts, one in the cost statement and one in the profitability statement, both with
        // Precision 2.
        foreach (string[] fact in new[] { new[] { "in-ca_EmployeeCost", "CostStatement" }, new[] { "in-ca_NetSalesRealisation", "ProfitabilityStatement" } })
        {
            database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('" + fact[0] + "', '', '" + fact[0] + "', '" + Current + "', '" + Current + "', 2, 'INR', '600', '', '" + reportId + "', '" + fact[1] + "', 'INR')");
        }
        database.ExecuteCommand("INSERT INTO DimensionValue (RowId, ReportId, Code, ColumnName, contextRef, Value) VALUES ('R1', '" + reportId + "', 'in-ca_QuantityProduced', 'in-ca_ProductOneMember', '" + Current + "', '125')");
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1"))
        {
            editor.Show();
            SelectionForm decimals = new SelectionForm(editor.unitTable, editor.DefaultOwner, editor);
            decimals.Show();
            // Setting IsChecked is followed by the radio's click handler, called as a press would
            // call it, before the tables tree is read.
            Field<RadRadioButton>(decimals, "rdoTickedTables").IsChecked = true;
            Call(decimals, "rdoTickedTables_Click");
            RadTreeView tables = Field<RadTreeView>(decimals, "trvTables");
            RadTreeNode[] boxes = Enumerable.Range(0, tables.Nodes.Count).Select(i => tables.Nodes[i]).ToArray();
            // The tree lists the filing's five tables in this order.
            Assert.Equal(new[] { "Company information", "Product details", "Quantitative information", "Cost statement", "Profitability statement" }, boxes.Select(n => n.Text));
            // Only Cost statement is ticked. With list index 1 chosen, its amount gets Precision 0
            // while the profitability amount keeps 2.
            boxes.Single(n => n.Text == "Cost statement").Checked = true;
            Field<RadDropDownList>(decimals, "cboDecimals").SelectedIndex = 1;
            Field<RadButton>(decimals, "btnOk").PerformClick();
            Call(editor, "LaunchBackgroundUpdater");
            Assert.Equal(new[] { "The facts have been saved." }, dialogs.Texts);
        }
        DataTable facts = database.QueryTable("SELECT Code, Precision FROM Fact WHERE Code IN ('in-ca_EmployeeCost', 'in-ca_NetSalesRealisation') ORDER BY Code");
        Assert.Equal(new[] { "in-ca_EmployeeCost 0", "in-ca_NetSalesRealisation 2" }, facts.Rows.Cast<DataRow>().Select(r => r["Code"] + " " + r["Precision"]));
    }

    [Fact]
    public void ATextBlockNoteTypedOnAFactIsSavedAndShownAgain()
    {
        string reportId;
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            reportId = editor.DefaultOwner;
            // The note typed into the new row of the Text Block dialog, then the focus leaves the grid for Close.
            OnTextBlock(editor, form =>
            {
                // The grid's first child control is the DataGridView that holds the cells.
                DataGridView view = (DataGridView)Field<RadGridView>(form, "dataGridView").Controls[0];
                view.CurrentCell = view.Rows[view.NewRowIndex].Cells[1];
                view.Rows[view.NewRowIndex].Cells[1].Value = "Turnover includes excise duty.";
                // OnLeave is invoked on the DataGridView through reflection, as focus moving to
                // Close would raise it.
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { EventArgs.Empty });
            });
            // This Dialogs answers only the box of the save.
            using (new Dialogs())
            {
                Call(editor, "LaunchBackgroundUpdater");
            }
        }
        // The note is stored with OwnerId equal to the value of the company-name fact that
        // NewFiling inserted.
        Assert.Equal("Acme Steel Ltd", ProviderFactory.CreateProvider().QueryScalar("SELECT OwnerId FROM FactNote WHERE ReportId = '" + reportId + "' AND Note = 'Turnover includes excise duty.'"));

        using (XbrlEditorForm editor = new XbrlEditorForm(reportId, "C1"))
        {
            editor.Show();
            int shown = -1;
            // Reopened, the notes dialog shows one row, the saved note.
            OnTextBlock(editor, form => shown = Field<RadGridView>(form, "dataGridView").Rows.Count);
            Assert.Equal(1, shown);
        }
    }

    [Fact]
    public void SearchFindsAConceptAndACalculationOpensOnItsTotal()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            RadTextBox search = Field<RadTextBox>(editor, "filePathTextBox");
            // filePathTextBox takes the search text.
            search.Text = "turbine";
            // A word that matches no concept: one box reports it, and only the match list is
            // disabled.
            Call(editor, "RunSearch");
            // A miss disables the match list only: the search box, Find and the search options stay within reach.
            Assert.False(Field<RadDropDownList>(editor, "matchDropDown").Enabled);
            Assert.True(search.Enabled && Field<RadButton>(editor, "browseButton").Enabled && Field<RadButton>(editor, "searchOptionsButton").Enabled);
            search.Text = "employee";
            Call(editor, "RunSearch");
            // A match selects the concept's node in the tree and enables the match list.
            Assert.Equal("Employee cost", Field<RadTreeView>(editor, "treeView").SelectedNode.Text);
            Assert.True(Field<RadDropDownList>(editor, "matchDropDown").Enabled);

            // contextRow is set to the item row of cost of production before the hideItem command
            // opens that row's calculation.
            typeof(XbrlEditorForm).GetField("contextRow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, editor.ItemTable.Select("Code = 'in-ca_CostOfProduction'")[0]);
            Call(editor, "HandleOpenReportClick", Field<RadMenuItem>(editor, "hideItem"));
            RecordTreeForm calculation = Application.OpenForms.OfType<RecordTreeForm>().Single();
            Assert.Equal("Calculation: Cost of production", calculation.Text);
            // Assert.Subset takes the superset first, so the calculation's labels must include all
            // four.
            Assert.Subset(Field<DataTable>(calculation, "treeTable").Rows.Cast<DataRow>().Select(r => r["Label"].ToString()).ToHashSet(), new[] { "Material cost", "Employee cost", "Direct expenses", "Cost of production" }.ToHashSet());
            calculation.Close();
            Assert.Equal(new[] { "No matching items were found." }, dialogs.Texts);
        }
    }

    [Fact]
    public void SaveWorkbookWritesTheMappingSheetsIntoTheOpenedWorkbook()
    {
        using (Dialogs dialogs = new Dialogs())
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            string path = Workbook();
            // exportPath is set to the workbook itself, so Save Workbook writes into that file.
            typeof(XbrlEditorForm).GetField("exportPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, path);
            FpSpread spread = OpenWorkbookToTag(editor, path);
            Drop(editor, "in-ca_MaterialCost", spread, 1, 1);
            Field<RadButton>(editor, "saveWorkbookButton").PerformClick();

            using (FileStream file = File.OpenRead(path))
            {
                IWorkbook book = new XSSFWorkbook(file);
                // The data sheet stays first, followed by the five mapping sheets in this order.
                Assert.Equal(new[] { "Cost statement", "Element Mapping", "Cell Mapping", "Period Mapping", "Note Mapping", "Unit Mapping" },
                    Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetName));
                ISheet mapping = book.GetSheet("Cell Mapping");
                // The first fact of the filing: the CIN, filled in from the company.
                Assert.Equal("in-ca_CorporateIdentityNumber", mapping.GetRow(0).GetCell(4).ToString());
                // The cell tagged in this session is written with its place in the workbook.
                IRow tagged = Enumerable.Range(0, mapping.LastRowNum + 1).Select(mapping.GetRow).Single(r => r.GetCell(4).ToString() == "in-ca_MaterialCost");
                // Column 12 holds the cell's place: the drop on row index 1 and column index 1 is
                // written one-based as row2_col2 of the Cost statement sheet. Column 15 holds its
                // kind, Cell.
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
            // The options handler and the link handler each open one box, closed with OK, and
            // their two texts are counted.
            Call(editor, "OnOptionsClick");
            Call(editor, "OnHelpLinkClicked", null, new LinkLabelLinkClickedEventArgs(null));
            Assert.Equal(2, dialogs.Texts.Count);
        }
    }

    [Fact]
    public void OptionsStayOpenAfterAValueTheyRefuseAndWriteTheOkdValuesToTheFilingsRow()
    {
        using (XbrlEditorForm editor = OpenEditor(Current))
        {
            // The options form shows the filing's settings as rows of an Option and Value table.
            HelpForm options = new HelpForm(editor);
            DataTable rows = Field<DataTable>(options, "options");
            // OK is the single RadButton whose text is OK among the buttons of the form's panels.
            RadButton ok = options.Controls.OfType<RadPanel>().SelectMany(p => p.Controls.OfType<RadButton>()).Single(b => b.Text == "OK");
            Action<string, string> set = (option, value) => rows.Select("Option = '" + option + "'")[0]["Value"] = value;
            int closings = 0, closingsAfterError = -1;
            List<string> errors = null;
            // FormClosing is counted, so the test can tell that the refused OK never began to
            // close the form.
            options.FormClosing += (sender, e) => closings++;
            // The edits and both presses of OK run in Shown, inside the modal loop that ShowDialog
            // starts.
            options.Shown += (sender, e) =>
            {
                set("Name", "Cost audit 2018-19 (revised)");
                set("Scale", "abc");
                // This Dialogs exists only around the first OK, so it records just the error box.
                using (Dialogs dialogs = new Dialogs())
                {
                    ok.PerformClick();
                    errors = dialogs.Texts;
                }
                closingsAfterError = closings;
                set("Scale", "3");
                // With Scale a number, the second OK closes the form and ShowDialog returns OK.
                ok.PerformClick();
            };
            Assert.Equal(DialogResult.OK, options.ShowDialog());

            Assert.Equal(new[] { "Scale: Input string was not in a correct format." }, errors);
            Assert.Equal(0, closingsAfterError);
            DataRow filing = ProviderFactory.CreateProvider().QueryTable("SELECT Name, Scale FROM Report WHERE ReportId = '" + editor.DefaultOwner + "'").Rows[0];
            Assert.Equal("Cost audit 2018-19 (revised)", filing["Name"]);
            // Scale is read back as a long, 3.
            Assert.Equal(3L, filing["Scale"]);
        }
    }

    // A filing of a test company over the given periods, made as ExportDialog2 makes it, opened as View opens it.
    private static XbrlEditorForm OpenEditor(params string[] periods)
    {
        XbrlEditorForm editor = new XbrlEditorForm(NewFiling(periods), "C1");
        // The editor starts with no unsaved changes.
        Assert.False(editor.isDirty);
        editor.Show();
        return editor;
    }

    // The filing with the name of the company given for the current year; its report id.
    private static string NewFiling(params string[] periods)
    {
        // Makes the test company, then adds company row C1 with scale 2 and classification CA.
        TestCompany.Create("Acme Steel", "L27100MH1990PLC012345");
        IDatabase database = ProviderFactory.CreateProvider();
        database.ExecuteCommand("INSERT INTO Company (CompanyId, Name, Code, ProfileType, Scale, ClassificationId) VALUES ('C1', 'Acme Steel', 'L27100MH1990PLC012345', 'INR', 2, 'CA')");
        string reportId = Guid.NewGuid().ToString();
        // The report row: the command begins with text from StringTable, followed by the new id
        // and the report's remaining values. The id is a new Guid, so each call makes a distinct
        // filing.
        database.ExecuteCommand(StringTable.Get(2103691896) + reportId + "', 'Cost audit 2018-19', 'CA', 'INR', 2, 'Taxonomy/www.mca.gov.in/XBRL/2014/08/31/Taxonomy/CostAudit/in-ca-entry-2014-08-31.xsd', 'C1', 'Output', '2019-05-01', '2018-04-01', '2019-03-31', 'Actual', 'CRA-3', 'Standalone', 'Indirect', 'Standalone', 0, 0, 0, 1)");
        foreach (string period in periods)
        {
            // One ReportPeriod row per period id passed, each with its own Guid.
            // OpenEditor(Current) makes a one-year filing and OpenEditor(Current, Previous) a
            // two-year one.
            database.ExecuteCommand(StringTable.Get(2103693347) + Guid.NewGuid() + "', '" + reportId + "', '" + period + "')");
        }
        // The only fact is the company name for the current year on the CompanyInformation axis.
        // Its value is what the Text Block test finds as the note's OwnerId.
        database.ExecuteCommand("INSERT INTO Fact (FactId, Tag, Code, PeriodId, contextRef, Precision, UnitType, Value, Context, ReportId, Axis, Unit) VALUES ('F1', '', 'in-ca_NameOfCompany', '" + Current + "', '" + Current + "', 0, '', 'Acme Steel Ltd', '', '" + reportId + "', 'CompanyInformation', '')");
        return reportId;
    }

    // A workbook a user fills: labels in column A, this year's amounts in column B ("n/a" where there is none).
    private static string Workbook()
    {
        // A unique temp path, so no two tests share a workbook.
        string path = Path.Combine(Path.GetTempPath(), "alsavel-test-" + Guid.NewGuid().ToString("N") + ".xlsx");
        XSSFWorkbook book = new XSSFWorkbook();
        ISheet sheet = book.CreateSheet("Cost statement");
        // Row 0 is the header. Rows 1 to 3 are material cost 1200, employee cost 600 and direct
        // expenses n/a, so drops on rows 1, 2 and 3 of column 1 hit them.
        object[][] rows = { new object[] { "Cost statement", "2018-19" }, new object[] { "Material cost", 1200d }, new object[] { "Employee cost", 600d }, new object[] { "Direct expenses", "n/a" } };
        for (int r = 0; r < rows.Length; r++)
        {
            IRow row = sheet.CreateRow(r);
            row.CreateCell(0).SetCellValue((string)rows[r][0]);
            // Doubles are written as numeric cells and strings as text cells, so n/a reaches the
            // editor as text.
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
    // The workbook opened in the editor, with the current period, the unit and the decimals chosen that a drop needs.
    private static FpSpread OpenWorkbookToTag(XbrlEditorForm editor, string path)
    {
        FpSpread spread = Field<FpSpread>(editor, "spreadSheet");
        spread.OpenExcel(path, (FarPoint.Excel.ExcelOpenFlags)1024);
        SelectSideNodes(editor, Current, "INR", "0", "1");
        return spread;
    }

    private static void SelectSideNodes(XbrlEditorForm editor, string period, string unit, string decimals, string scale)
    {
        // keys[i] is the node name looked for in trees[i]: the period in entityTree, the unit in
        // fourthLevelTree, the decimals in conceptTree and the scale in scaleTree.
        string[] keys = { period, unit, decimals, scale };
        string[] trees = { "entityTree", "fourthLevelTree", "conceptTree", "scaleTree" };
        for (int i = 0; i < trees.Length; i++)
        {
            RadTreeView tree = Field<RadTreeView>(editor, trees[i]);
            // Only top-level nodes are searched, and First throws when no node has the name.
            tree.SelectedNode = Enumerable.Range(0, tree.Nodes.Count).Select(n => tree.Nodes[n]).First(n => n.Name == keys[i]);
        }
    }

    // A concept of the tree dragged onto a cell of the workbook: the tree's mouse-down, then the drop on the cell.
    private static void Drop(XbrlEditorForm editor, string code, FpSpread spread, int row, int column)
    {
        RadTreeView tree = Field<RadTreeView>(editor, "treeView");
        RadTreeNode node = FindNode(tree.Nodes, code);
        tree.SelectedNode = node;
        // Setting activeTarget to DragMode.link and running CanEditNode on the node make up the
        // tree's mouse-down part of the drag.
        typeof(XbrlEditorForm).GetField("activeTarget", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(editor, DragMode.link);
        typeof(XbrlEditorForm).GetMethod("CanEditNode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { node });
        spread.ActiveSheet.SetActiveCell(row, column, false);
        // The DragEventArgs carries no data object, so the drop works from the selected node,
        // activeTarget and the active cell set above.
        Call(editor, "OnSpreadDragDrop", null, new DragEventArgs(null, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
    }

    private static RadTreeNode FindNode(RadTreeNodeCollection nodes, string code)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            RadTreeNode node = nodes[i];
            // A node's Name starts with the concept code followed by 】】, so a code that is the
            // prefix of a longer code does not match. The search is depth-first and returns null
            // when nothing matches.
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

    // A right click on the item's cell of this year in the fact grid, then the item of the menu that opens.
    private static void ClickCellMenu(XbrlEditorForm editor, string code, string item)
    {
        RadGridView grid = Field<RadGridView>(editor, "DataGrid");
        // The grid row is found by the Code of the DataRowView it is bound to.
        GridViewRowInfo row = Enumerable.Range(0, grid.Rows.Count).Select(i => grid.Rows[i]).First(r => ((DataRowView)r.DataBoundItem)["Code"].Equals(code));
        // CellElement is internal and reached by reflection; it gives the cell of this year's
        // value column.
        object cell = typeof(RadGridView).GetMethod("CellElement", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { row, grid.Columns["Value_" + Current] });
        // ContextMenuOpeningEventArgs is built through its non-public constructor, which takes the
        // cell element.
        object opening = Activator.CreateInstance(typeof(ContextMenuOpeningEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { cell }, null);
        // The opening handler runs before the item's click, the order in which a right click and a
        // menu choice come.
        Call(editor, "HandleContextMenuOpening", grid, (EventArgs)opening);
        Call(editor, "HandleCellMenuItemClick", Field<RadMenuItem>(editor, item));
    }

    // Details... on the product code of the product table: the details editor of its rows.
    private static ColumnEditorForm OpenProductDetails(XbrlEditorForm editor)
    {
        RadTreeView tree = Field<RadTreeView>(editor, "treeView");
        // The second top-level node of the concept tree is selected before the cell menu is used.
        tree.SelectedNode = tree.Nodes[1];
        // After aboutMenuItem is clicked, the details editor is open.
        ClickCellMenu(editor, "in-ca_ProductOrServiceCode", "aboutMenuItem");
        // Single throws if a details form from an earlier open is still in OpenForms, which is why
        // the tests dispose each one.
        return Application.OpenForms.OfType<ColumnEditorForm>().Single();
    }

    private static GridViewColumn[] ValueColumns(ColumnEditorForm details)
    {
        // Returns the columns from fixedColumnCount to the end; with 3 fixed columns out of 5,
        // those are indices 3 and 4.
        return Enumerable.Range(details.fixedColumnCount, details.DataGrid.Columns.Count - details.fixedColumnCount).Select(i => details.DataGrid.Columns[i]).ToArray();
    }

    private static GridViewRowInfo DetailsRow(ColumnEditorForm details, string code)
    {
        // Row 0 of the details grid is the table's row. Its ChildRows hold one row per concept,
        // found by Code.
        GridViewRowInfo table = details.DataGrid.Rows[0];
        return Enumerable.Range(0, table.ChildRows.Count).Select(i => table.ChildRows[i]).First(r => ((DataRowView)r.DataBoundItem)["Code"].Equals(code));
    }

    // Text Block... on the company's name: what the user does in the notes dialog, then its Close.
    private static void OnTextBlock(XbrlEditorForm editor, Action<DataGridForm> user)
    {
        DataGridForm shown = null;
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 })
        {
            // The timer ticks inside the notes dialog's own loop while the menu click waits on it.
            // The shown check makes the action and the Close happen once only.
            timer.Tick += (sender, e) =>
            {
                DataGridForm form = Application.OpenForms.OfType<DataGridForm>().FirstOrDefault(f => f.Visible);
                if (form == null || shown != null)
                {
                    return;
                }
                shown = form;
                user(form);
                // cancelButton is the dialog's Close.
                Field<RadButton>(form, "cancelButton").PerformClick();
            };
            timer.Start();
            ClickCellMenu(editor, "in-ca_NameOfCompany", "applyItem");
        }
        // Fails when no notes dialog became visible before the menu click returned.
        Assert.NotNull(shown);
    }

    // A value typed into the fact grid: the grid's row of the item takes it, and the item row behind it.
    private static void SetValue(XbrlEditorForm editor, string code, string value)
    {
        DataRow row = editor.ItemTable.Select("Code = '" + code + "'")[0];
        // The value is written for the current year only, with Has_ set so the item counts as
        // given.
        row["Value_" + Current] = value;
        row["Has_" + Current] = true;
        // With IsEditing set, the editor has edits pending, as after typing.
        editor.IsEditing = true;
    }

    private static void Call(object target, string handler, object sender = null, EventArgs e = null)
    {
        // Finds private instance handlers only; a wrong name gives a null method and a
        // NullReferenceException. Exceptions thrown by the handler arrive wrapped in
        // TargetInvocationException.
        MethodInfo method = target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
        // A handler with no parameters is invoked with none. Any other handler gets the sender and
        // the event args, with EventArgs.Empty when none are given.
        method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { sender, e ?? EventArgs.Empty });
    }

    private static T Field<T>(object owner, string name)
    {
        // Finds public as well as non-public instance fields, so public members such as the
        // editor's own fields are read the same way.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }
}
