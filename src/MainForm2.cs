/*
 * Shows stored records in a grid and sends each row's command buttons (edit, delete, open) to
 * editor, browser and report forms, plus buttons that open dialogs, documents and copies of
 * bundled files. Records come from SqlEscaper.LoadRecordTable into the records table, which
 * BindRecords rebinds to the grid and which child editors change in place before the grid is
 * rebound. Selecting or acting on a row first writes that row's folder value through
 * AppSettingsStore.SetLogFolder, and the export, list, backup and delete actions run after that
 * shared setting is written. RequestRegistrationStatus posts encrypted edition, machine and usage
 * data asynchronously. The decrypted XML reply fills importedTable and sets maxDaysUsed,
 * hasMatchingRecord, auto-login and startup state, which OpenRecord reads later to choose between
 * a report dialog and the record browser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using PrjSensysIXBRLRegDLL;

public sealed partial class MainForm2 : RadForm
{
    /// <summary>
    /// Passed by reference as the key to both the encrypt call on the request and the decrypt call
    /// on the reply, so both sides of the exchange use the same key.
    /// </summary>
    private const string RegistrationKey = "REGISTRATION_KEY";

    private System.ComponentModel.IContainer components;
    private Telerik.WinControls.UI.RadPanel radPanel1;
    private Telerik.WinControls.UI.RadPanel radPanel2;
    private Telerik.WinControls.UI.RadPanel radPanel3;
    private Telerik.WinControls.UI.RadPanel radPanel4;
    private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
    private Telerik.WinControls.UI.RadPanel radPanel5;
    private Telerik.WinControls.UI.RadGroupBox actionsGroupBox;
    private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
    private Telerik.WinControls.UI.RadGridView recordsGrid;
    private System.Windows.Forms.ImageList commandImages;
    private Telerik.WinControls.UI.RadGridView radGridView1;
    private Telerik.WinControls.UI.RadButton radButton1;
    private System.Windows.Forms.ImageList imageList1;
    private Telerik.WinControls.UI.RadButton radButton2;
    private Telerik.WinControls.UI.RadButton radButton3;
    private Telerik.WinControls.UI.RadButton radButton4;
    private Telerik.WinControls.UI.RadButton radButton5;
    private Telerik.WinControls.UI.RadPanel radPanel6;
    private Telerik.WinControls.UI.RadButton radButton6;
    private Telerik.WinControls.UI.RadButton radButton7;
    private Telerik.WinControls.UI.RadButton radButton8;
    private Telerik.WinControls.UI.RadButton radButton9;
    private Telerik.WinControls.UI.RadButton radButton10;
    private System.Windows.Forms.LinkLabel websiteLink;
    private System.Windows.Forms.LinkLabel mailLink;
    private Telerik.WinControls.UI.RadLabel configFileLabel;
    private Telerik.WinControls.UI.RadLabel radLabel1;
    private Telerik.WinControls.UI.RadLabel radLabel2;
    private Telerik.WinControls.UI.RadLabel radLabel3;
    private Telerik.WinControls.UI.RadLabel radLabel4;
    private Telerik.WinControls.UI.RadLabel radLabel5;
    private Telerik.WinControls.UI.RadLabel radLabel6;
    private Telerik.WinControls.UI.RadLabel editionLabel;
    private Telerik.WinControls.UI.RadButton radButton11;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.FlowLayoutPanel recordActionsPanel;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
    private System.Windows.Forms.FlowLayoutPanel linksPanel;
    private System.Windows.Forms.LinkLabel linkLabel1;
    private System.Windows.Forms.LinkLabel linkLabel2;
    private System.Windows.Forms.LinkLabel linkLabel3;
    private System.Windows.Forms.LinkLabel linkLabel4;
    private System.Windows.Forms.Panel panel1;
    private Telerik.WinControls.UI.RadButton radButton12;
    private Telerik.WinControls.UI.RadButton radButton13;
    private Telerik.WinControls.UI.RadButton radButton14;
    private System.Windows.Forms.LinkLabel linkLabel5;
    private Telerik.WinControls.UI.RadButton radButton15;
    private System.Windows.Forms.FlowLayoutPanel extraLinksPanel;
    private System.Windows.Forms.LinkLabel linkLabel6;
    private System.Windows.Forms.LinkLabel linkLabel7;
    private System.Windows.Forms.LinkLabel linkLabel8;
    private Telerik.WinControls.UI.RadButton radButton16;
    private Telerik.WinControls.UI.RadPanel usagePanel;
    private Telerik.WinControls.UI.RadLabel radLabel7;
    private Telerik.WinControls.UI.RadLabel radLabel8;
    private Telerik.WinControls.UI.RadLabel radLabel9;
    private Telerik.WinControls.UI.RadLabel radLabel10;
    private System.Windows.Forms.LinkLabel linkLabel9;
    private Telerik.WinControls.UI.RadLabel timeoutDifferenceLabel;
    private Telerik.WinControls.UI.RadLabel connectTimeoutLabel;
    private Telerik.WinControls.UI.RadLabel readTimeoutLabel;
    private Telerik.WinControls.UI.RadLabel radLabel11;
    private Telerik.WinControls.UI.RadButton databaseDownloadButton;
    private System.Windows.Forms.LinkLabel linkLabel10;
    private Telerik.WinControls.UI.RadButton radButton17;
    private System.Windows.Forms.LinkLabel linkLabel11;
    private System.Windows.Forms.LinkLabel linkLabel12;
    private System.Windows.Forms.LinkLabel linkLabel13;
    private System.Windows.Forms.LinkLabel linkLabel14;
    private System.Windows.Forms.LinkLabel linkLabel15;
    private System.Windows.Forms.LinkLabel linkLabel16;
    private System.Windows.Forms.LinkLabel linkLabel17;
    private System.Windows.Forms.LinkLabel linkLabel18;
    private System.Windows.Forms.LinkLabel linkLabel19;
    private System.Windows.Forms.LinkLabel linkLabel20;
    private Telerik.WinControls.UI.RadButton setupDownloadButton;
    private System.Windows.Forms.LinkLabel linkLabel21;
    private Telerik.WinControls.UI.RadLabel selectedRecordLabel;
    private Telerik.WinControls.UI.RadButton radButton18;
    private System.Windows.Forms.LinkLabel updateLink;
    /// <summary>
    /// Created on the first formatting pass from that row's font family and size, then reused for
    /// every cell, so only one bold Font instance is allocated.
    /// </summary>
    private System.Drawing.Font boldFont;
    /// <summary>
    /// Set true once the pointer enters any cell and reset to false by BindRecords; while false,
    /// cell formatting collapses the command buttons and attaches their cursor handlers again.
    /// </summary>
    private bool isHovering;
    /// <summary>
    /// A cell of the row whose command buttons are currently shown; when the pointer enters a
    /// different row, this row's buttons are collapsed and the field moves to the new cell.
    /// </summary>
    private Telerik.WinControls.UI.GridVirtualizedCellElement hoveredCell;
    /// <summary>
    /// When true, OpenRecord skips the report dialog and opens the record browser even if imported
    /// rows exist.
    /// </summary>
    public bool isReportLocked;
    /// <summary>
    /// Set true by ImportRecordRows when an imported row's date range contains its reference date;
    /// while true, OpenRecord skips the report dialog.
    /// </summary>
    public bool hasMatchingRecord;
    /// <summary>
    /// Largest value seen in the second computed day column during import; with no imported rows it
    /// stays 0, which also keeps the report dialog from showing.
    /// </summary>
    public int maxDaysUsed;
    /// <summary>
    /// Backing table for recordsGrid; ReloadRecords replaces it, while the editor form and the
    /// delete command change the same instance in place.
    /// </summary>
    private System.Data.DataTable records = new System.Data.DataTable();
    /// <summary>
    /// Provider used for the scalar usage query in RequestRegistrationStatus; ReloadRecords
    /// replaces it with a new provider.
    /// </summary>
    private IDatabase database = ProviderFactory.CreateProvider();
    /// <summary>
    /// Filled from the registration reply; its columns are created from the first record node, so
    /// the layout of that node decides how later nodes are read.
    /// </summary>
    public System.Data.DataTable importedTable = new System.Data.DataTable();
    /// <summary>
    /// One client for every registration request; each call to RequestRegistrationStatus attaches
    /// another completion handler to it.
    /// </summary>
    private System.Net.WebClient registrationClient = new System.Net.WebClient();

	/// <summary>
	/// The registration request is only sent when AppSettingsStore.IsDebug is true, and it is sent
	/// before the controls exist; its reply is handled later on completion.
	/// </summary>
	public MainForm2()
    {
		if(AppSettingsStore.IsDebug)
		{
			RequestRegistrationStatus();
		}
		InitializeComponent();
		// Appends version text to button captions, so it has to run after InitializeComponent has
		// created those buttons.
		LoadFileVersions();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void MainForm2_Load(object sender, EventArgs e)
    {
        // The update link appears only once the local clock is past a fixed cutoff.
        updateLink.Visible = DateTime.Now > new DateTime(2019, 02, 01);
        Text = AppSettingsStore.BuildRemoteUrl();
        editionLabel.Visible = AppSettingsStore.IsActive;
        configFileLabel.Text = AppSettingsStore.ConfigFileName;
        // RefreshStatusPanel sets editionLabel.Visible in both of its branches, so the value set
        // two lines above does not last past this call.
        RefreshStatusPanel();
        if(AppSettingsStore.IsTrial)
        {
            setupDownloadButton.Visible = false;
        }
        if(AppSettingsStore.IsProfessional)
        {
            databaseDownloadButton.Visible = false;
        }
        // The grid is bound before StartupTasks.Run, so the startup tasks start with records
        // already loaded.
        ReloadRecords();
        StartupTasks.Run();
    }
    private void HeaderPanel_Click(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Replaces the provider and the records table, then rebinds; any form still holding the old
    /// table keeps editing that old instance.
    /// </summary>
    public void ReloadRecords()
    {
		database = ProviderFactory.CreateProvider();
        records = SqlEscaper.LoadRecordTable();
        BindRecords();
    }
    /// <summary>
    /// Clearing DataSource before assigning it again makes the grid rebuild its rows even when the
    /// same table instance is bound, so in-place edits show up. isHovering is reset so the next
    /// formatting pass collapses all command buttons, and the row actions panel is disabled when
    /// the table is empty.
    /// </summary>
    private void BindRecords()
    {
        isHovering = false;
        recordsGrid.DataSource = null;
        recordsGrid.DataSource = records;
        recordsGrid.MasterTemplate.Refresh();
        recordActionsPanel.Enabled = records.Rows.Count > 0;
    }
    /// <summary>
    /// Runs for each cell every time the grid formats it, and cell elements are reused while
    /// scrolling. Removing the handler before adding it keeps each element at one MouseEnter
    /// subscription.
    /// </summary>
    private void RecordsGrid_CellFormatting(object sender, CellFormattingEventArgs e)
    {
        e.CellElement.MouseEnter -= new EventHandler(Cell_MouseEnter);
        e.CellElement.MouseEnter += new EventHandler(Cell_MouseEnter);
        if (boldFont == null)
        {
            boldFont = new Font(e.CellElement.RowElement.Font.FontFamily, e.CellElement.RowElement.Font.Size, FontStyle.Bold);
        }
        e.CellElement.TableElement.BackColor = Color.Transparent;
        e.CellElement.TableElement.ForeColor = Color.FromArgb(21, 66, 139);
        e.CellElement.Font = boldFont;
        e.CellElement.DrawBorder = false;
        // Column 0 gets only the styling above. Every column from index 1 on must be a command
        // column, or the cast below throws. With no images loaded the method stops here, because
        // images 1 to 3 are indexed below.
        if (e.ColumnIndex < 1 || commandImages.Images.Count <= 0)
        {
            return;
        }
        var button = ((Telerik.WinControls.UI.GridCommandCellElement)e.CellElement).CommandButton;
        button.DisplayStyle = DisplayStyle.Image;
        button.ImageAlignment = ContentAlignment.MiddleCenter;
        button.BorderElement.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
        // Until the pointer has entered a cell, buttons start collapsed and Cell_MouseEnter
        // reveals them per row. The handlers are removed before being added again for the same
        // reason as MouseEnter above.
        if (!isHovering)
        {
            button.MouseEnter -= new EventHandler(CommandButton_MouseEnter);
            button.MouseLeave -= new EventHandler(CommandButton_MouseLeave);
            button.MouseEnter += new EventHandler(CommandButton_MouseEnter);
            button.MouseLeave += new EventHandler(CommandButton_MouseLeave);
            button.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
        }
        // This column's button stays hidden and gets a tag; Cell_MouseEnter reads the tag and does
        // not reveal a tagged button.
        if (e.Column.Name == StringTable.Get(2103592051))
        {
            button.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            button.Tag = StringTable.Get(2103475173);
            return;
        }
        // commandImages must hold at least four images, because the branches use indices 1, 2 and
        // 3 and index 0 is never used here.
        if (e.Column.Name == StringTable.Get(2103592114))
        {
            button.Image = commandImages.Images[1];
            button.ToolTipText = StringTable.Get(2103592114);
            return;
        }
        if (e.Column.Name == StringTable.Get(2103663563))
        {
            button.Image = commandImages.Images[2];
            button.ToolTipText = StringTable.Get(2103663563);
            return;
        }
        if (e.Column.Name == StringTable.Get(2103474058))
        {
            button.Image = commandImages.Images[3];
            // Unlike the two branches above, the tooltip comes from a different string entry than
            // the column name.
            button.ToolTipText = StringTable.Get(2103475186);
        }
    }
    /// <summary>
    /// Only reacts when the pointer enters a row other than the one stored in hoveredCell; moving
    /// between cells of the same row changes nothing.
    /// </summary>
    private void Cell_MouseEnter(object sender, EventArgs e)
    {
        isHovering = true;
        var cell = (GridVirtualizedCellElement)sender;
        if (hoveredCell == null || cell.RowElement != hoveredCell.RowElement)
        {
            // The row's children at positions 1 to 4 are taken as the command cells, and child 0
            // of each is its button. For example, when the pointer moves from row A to row B, B's
            // buttons at positions 2 to 4 become Visible (position 1 too unless tagged), A's four
            // buttons are collapsed, and hoveredCell becomes the B cell.
            if (cell.Parent != null && cell.Parent.Children.Count > 3)
            {
                cell.Parent.Children[4].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Visible;
                cell.Parent.Children[3].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Visible;
                cell.Parent.Children[2].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Visible;
                if (ValueConverter.ToText(cell.Parent.Children[1].Children[0].Tag) != StringTable.Get(2103475173))
                {
                    cell.Parent.Children[1].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Visible;
                }
            }
            if (hoveredCell != null && hoveredCell.Parent != null && hoveredCell.Parent.Children.Count > 3)
            {
                hoveredCell.Parent.Children[4].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                hoveredCell.Parent.Children[3].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                hoveredCell.Parent.Children[2].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
                hoveredCell.Parent.Children[1].Children[0].Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            }
            hoveredCell = cell;
        }
    }
    /// <summary>
    /// Reads the id, name and folder of the current row and stores the folder before looking at the
    /// clicked column, so the folder setting changes even when the click lands on the inert first
    /// command column.
    /// </summary>
    private void RecordsGrid_CommandCellClick(object sender, EventArgs e)
    {
        if (recordsGrid.CurrentRow is GridViewDataRowInfo)
        {
            var rowView = recordsGrid.CurrentRow.DataBoundItem as DataRowView;
            var entryId = ValueConverter.ToText(rowView[StringTable.Get(2103681482)]);
            var entryName = ValueConverter.ToText(rowView[StringTable.Get(2103670945)]);
            AppSettingsStore.SetLogFolder(ValueConverter.ToText(rowView[StringTable.Get(2103681497)]));
            if (recordsGrid.CurrentColumn.Name == StringTable.Get(2103592051))
            {
                return;
            }
            if (recordsGrid.CurrentColumn.Name == StringTable.Get(2103592114))
            {
                // The wait cursor covers only building the editor and is reset before the dialog
                // opens.
                Cursor = Cursors.WaitCursor;
                var editor = new EntryEditorForm();
                Cursor = Cursors.Default;
                editor.SetMode(StringTable.Get(2103592127));
                editor.SetEntryId(entryId);
                // The editor gets the same records table instance, so BindRecords after the modal
                // dialog shows whatever it added or changed.
                editor.SetEntryTable(records);
                editor.ShowDialog();
                BindRecords();
                return;
            }
            if (recordsGrid.CurrentColumn.Name == StringTable.Get(2103663563))
            {
                // A row that has child rows cannot be deleted; the warning is shown and nothing is
                // removed.
                if (recordsGrid.CurrentRow.ChildRows.Count > 0)
                {
                    Notifier.ShowWarning(StringTable.Get(2103475154));
                    return;
                }
                if (Notifier.Confirm(StringTable.Get(2103474718)) == DialogResult.Yes)
                {
                    try
                    {
                        // Deletes, recursively, the parent directory of the stored folder path.
                        // For a value like a\b\c that is a\b with everything below it, but with a
                        // trailing separator (a\b\c\) it is a\b\c itself. The row is removed only
                        // after the delete succeeds, so on failure the error is shown and the row
                        // stays.
                        Directory.Delete(Path.GetDirectoryName(AppSettingsStore.GetLogFolder()), true);
                        records.Rows.Remove(((DataRowView)recordsGrid.CurrentRow.DataBoundItem).Row);
                        // The row is removed from the bound table, so the grid updates without a
                        // rebind; only the panel state needs refreshing.
                        recordActionsPanel.Enabled = records.Rows.Count > 0;
                    }
                    catch (Exception ex)
                    {
                        Notifier.ShowError(ex);
                    }
                }
            }
            else if (recordsGrid.CurrentColumn.Name == StringTable.Get(2103474058) && recordsGrid.Rows.Count > 0)
            {
                OpenRecord(entryId, entryName);
            }
        }
    }
    /// <summary>
    /// Opens the current row like the open command, but without checking which column was clicked.
    /// </summary>
    private void RecordsGrid_CellDoubleClick(object sender, GridViewCellEventArgs e)
    {
        if (recordsGrid.CurrentRow != null)
        {
            var rowView = recordsGrid.CurrentRow.DataBoundItem as DataRowView;
            AppSettingsStore.SetLogFolder(ValueConverter.ToText(rowView[StringTable.Get(2103681497)]));
            OpenRecord(ValueConverter.ToText(rowView[StringTable.Get(2103681482)]), ValueConverter.ToText(rowView[StringTable.Get(2103670945)]));
        }
    }
    private void CommandButton_MouseEnter(object sender, EventArgs e)
    {
        recordsGrid.Cursor = Cursors.Hand;
    }
    private void CommandButton_MouseLeave(object sender, EventArgs e)
    {
        recordsGrid.Cursor = Cursors.Default;
    }
    /// <summary>
    /// The parameters receive the row's id and name. Auto-login blocks opening entirely. Next,
    /// unread registration data can show a report instead. Otherwise the browser opens modeless and
    /// the actions group stays disabled until SetActionsEnabled(true) is called.
    /// </summary>
    private void OpenRecord(string userName, string groupName)
    {
        if (AppSettingsStore.GetAutoLogin())
        {
            Notifier.ShowMessage(StringTable.Get(2103474822));
            return;
        }
        // For example, with 3 imported rows, isReportLocked false, maxDaysUsed 12 and
        // hasMatchingRecord false, the report dialog opens modally and the record is not opened.
        // If any imported row covered its reference date, the browser opens instead.
        if (importedTable.Rows.Count > 0 && !isReportLocked && maxDaysUsed > 0 && !hasMatchingRecord)
        {
            var report = new ReportForm2(this);
			report.MaxDaysUsed = maxDaysUsed;
            report.ImportedTable = importedTable;
            report.ShowDialog(this);
            return;
        }
        Cursor = Cursors.WaitCursor;
        var browser = new RecordBrowserForm();
        Cursor = Cursors.Default;
        browser.SetUserName(userName);
        browser.SetGroupName(groupName);
        browser.Text = groupName + StringTable.Get(2103474918);
        browser.Show(this);
        SetActionsEnabled(false);
    }
    /// <summary>
    /// Builds a request from the edition, search text, machine identity and a usage value, encrypts
    /// it and posts it asynchronously. The reply is processed by the completion handler attached
    /// here.
    /// </summary>
    public void RequestRegistrationStatus()
    {
        try
        {
            // The handler cuts the reply at the first occurrence of a marker string, trims it,
            // decrypts it and passes it to ApplyRegistrationResponse. If the marker is missing,
            // IndexOf returns -1 and Substring throws, and the empty catch drops that reply with
            // no change to any state.
            registrationClient.UploadStringCompleted += new System.Net.UploadStringCompletedEventHandler((object sender, System.Net.UploadStringCompletedEventArgs args) =>
            {
				try
				{
					var response = args.Result;
					var key = RegistrationKey;
					var decryptor = new ClsSensysRegClass();
					response = response.Substring(0, response.IndexOf(StringTable.Get(2103461364))).Trim();
					response = ValueConverter.ToText(decryptor.NetDataDecrypt1(ref response, ref key));
					// Releases the COM wrapper right away instead of waiting for finalization; if
					// decryption throws first, this line is not reached.
					System.Runtime.InteropServices.Marshal.ReleaseComObject(decryptor);
					ApplyRegistrationResponse(response);
				}
				catch
				{
				}
            });
            var encryptor = new ClsSensysRegClass();
            var usage = string.Empty;
			ProviderFactory.CreateProvider();
			var query = StringTable.Get(2103474882);
			int count;
			string machine;
			// By default the usage value is the number returned by the scalar query, converted to
			// text.
			count = ValueConverter.ToInt(database.QueryScalar(query));
			usage = count.ToString();
            // The machine identity joins the search text, machine name and user domain with the
            // same separator.
            machine = AppSettingsStore.SearchText + StringTable.Get(2103606251) + ValueConverter.ToText(System.Environment.MachineName) + StringTable.Get(2103606251) + ValueConverter.ToText(System.Environment.UserDomainName);
            // In the network startup state with the data folder on a network path, the usage value
            // is replaced by a fixed prefix plus the current log folder.
            if (AppSettingsStore.GetStartupState() == AppSettingsStore.StartupState.Network && AppSettingsStore.IsNetworkPath(AppSettingsStore.GetDataFolder()))
            {
                usage = StringTable.Get(2103461163) + AppSettingsStore.GetLogFolder();
            }
            var request = StringTable.Get(2103461182) + AppSettingsStore.GetEditionName() + StringTable.Get(2103636916) + AppSettingsStore.SearchText + StringTable.Get(2103461233) + machine + StringTable.Get(2103461200) + usage;
            var key2 = RegistrationKey;
            // A null method makes WebClient send the data with POST. The trailing string is passed
            // only as the user token, which the completion handler does not read. Any exception
            // before this point, such as a failed query, is swallowed and no request is sent.
            registrationClient.UploadStringAsync(new System.Uri(StringTable.Get(2103607023) + AppSettingsStore.RegistryRoot + StringTable.Get(2103461280)), null, ValueConverter.ToText(encryptor.NetDataEncrypt1(ref request, ref key2)), StringTable.Get(2103461348));
        }
        catch
        {
        }
    }
    /// <summary>
    /// Performs the same cut, decrypt, release and apply steps as the handler attached in
    /// RequestRegistrationStatus, and also ignores every failure.
    /// </summary>
    private void RegistrationClient_UploadStringCompleted(object sender, System.Net.UploadStringCompletedEventArgs e)
    {
        try
        {
            var response = e.Result;
            var key = RegistrationKey;
            var decryptor = new PrjSensysIXBRLRegDLL.ClsSensysRegClass();
            response = response.Substring(0, response.IndexOf(StringTable.Get(2103461364))).Trim();
            response = ValueConverter.ToText(decryptor.NetDataDecrypt1(ref response, ref key));
            System.Runtime.InteropServices.Marshal.ReleaseComObject(decryptor);
            ApplyRegistrationResponse(response);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Replies without the marker text are ignored. XmlResolver is null, so loading resolves no
    /// external resources, and malformed XML ends in the empty catch with nothing applied.
    /// </summary>
    private void ApplyRegistrationResponse(string response)
    {
        if (!response.Contains(StringTable.Get(2103461323)))
        {
            return;
        }
        try
        {
            var document = new System.Xml.XmlDocument();
            document.XmlResolver = null;
            document.InnerXml = response;
            var nodes = document.GetElementsByTagName(StringTable.Get(2103461336));
            // Record nodes go to ImportRecordRows, which handles its own errors, so the settings
            // below are still read when import fails.
            ImportRecordRows(nodes);
            nodes = document.GetElementsByTagName(StringTable.Get(2103460913));
            if (nodes != null && nodes.Count > 0)
            {
                // Only the first matching node counts. Its lower-cased text switches auto-login on
                // when it contains the token and off otherwise; if the element is absent, the
                // setting is left alone.
                if (ValueConverter.ToText(nodes[0].InnerText).ToLower().Contains(StringTable.Get(2103471512)))
                {
                    AppSettingsStore.SetAutoLogin(true);
                }
                else
                {
                    AppSettingsStore.SetAutoLogin(false);
                }
            }
            nodes = document.GetElementsByTagName(StringTable.Get(2103636982));
            if (nodes != null && nodes.Count > 0)
            {
                // The same token that turns auto-login on selects the Standard state here. A
                // second token selects Network, and text with neither token leaves the startup
                // state unchanged.
                if (ValueConverter.ToText(nodes[0].InnerText).ToLower().Contains(StringTable.Get(2103471512)))
                {
                    AppSettingsStore.SetStartupState(AppSettingsStore.StartupState.Standard);
                }
                else if (ValueConverter.ToText(nodes[0].InnerText).ToLower().Contains(StringTable.Get(2103686060)))
                {
                    AppSettingsStore.SetStartupState(AppSettingsStore.StartupState.Network);
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Each node's first child holds pipe-separated name=value fields. The first node defines the
    /// columns from the trimmed names, plus two integer day columns appended at the end. Values in
    /// every node are taken by position, so later nodes need at least as many fields, in the same
    /// order.
    /// </summary>
    public void ImportRecordRows(System.Xml.XmlNodeList nodes)
    {
        try
        {
            for (var index = 0; index < nodes.Count; index++)
            {
                var text = nodes[index].ChildNodes[0].InnerText;
                var fields = text.Split('|');
                if (index == 0)
                {
                    for (var fieldIndex = 0; fieldIndex < fields.Length; fieldIndex++)
                    {
                        var columns = importedTable.Columns;
                        var field = fields[fieldIndex];
                        var separator = new char[1] { '=' };
                        // A second call adds the same column names again, which
                        // DataColumnCollection rejects with an exception, so the catch ends that
                        // call before any row is added.
                        columns.Add(field.Split(separator)[0].Trim());
                    }
                    importedTable.Columns.Add(StringTable.Get(2103697214), typeof(int));
                    importedTable.Columns.Add(StringTable.Get(2103697333), typeof(int));
                }
                System.Data.DataRow row = importedTable.NewRow();
                // The day columns come last, so the text fields of the row are already filled when
                // the day differences read them.
                for (var columnIndex = 0; columnIndex < importedTable.Columns.Count; columnIndex++)
                {
                    if (importedTable.Columns[columnIndex].ColumnName == StringTable.Get(2103697214))
                    {
                        // Days from two text fields of the same row, parsed by
                        // ValueConverter.ToDate. TimeSpan.Days truncates toward zero, so a
                        // reference date 10 days and 6 hours after the other date gives 10.
                        row[columnIndex] = (ValueConverter.ToDate(row[StringTable.Get(2103460925)]) - ValueConverter.ToDate(row[StringTable.Get(2103696572)])).Days;
                    }
                    else if (importedTable.Columns[columnIndex].ColumnName == StringTable.Get(2103697333))
                    {
                        // Same calculation against a different start field, and maxDaysUsed keeps
                        // the largest result. It only ever grows, so a row with fewer days never
                        // lowers it.
                        row[columnIndex] = (ValueConverter.ToDate(row[StringTable.Get(2103460925)]) - ValueConverter.ToDate(row[StringTable.Get(2103697273)])).Days;
                        if (maxDaysUsed < ValueConverter.ToInt(row[columnIndex]))
                        {
                            maxDaysUsed = ValueConverter.ToInt(row[columnIndex]);
                        }
                    }
                    else
                    {
                        var targetRow = row;
                        var targetIndex = columnIndex;
                        var field = fields[columnIndex];
                        var separator = new char[1] { '=' };
                        // A field without '=' has no index 1 and throws. The catch then ends the
                        // import, keeping the rows added before it.
                        targetRow[targetIndex] = field.Split(separator)[1].Trim();
                    }
                }
                importedTable.Rows.Add(row);
                // Matches when both bound fields are non-empty and the reference date lies between
                // them, bounds included. hasMatchingRecord is never reset here, so one match stays
                // true.
                if (!ValueConverter.IsEmpty(row[StringTable.Get(2103460877)]) && !ValueConverter.IsEmpty(row[StringTable.Get(2103460967)]) && ValueConverter.ToDate(row[StringTable.Get(2103460877)]) <= ValueConverter.ToDate(row[StringTable.Get(2103460925)]) && ValueConverter.ToDate(row[StringTable.Get(2103460967)]) >= ValueConverter.ToDate(row[StringTable.Get(2103460925)]))
                {
                    hasMatchingRecord = true;
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Enables or disables the whole actions group box at once.
    /// </summary>
    public void SetActionsEnabled(bool enabled)
    {
        actionsGroupBox.Enabled = enabled;
    }
    /// <summary>
    /// Needs a current row. The folder setting is written before the dialog opens, so it matches
    /// the selected row at that point, and the dialog title is that row's column value plus a fixed
    /// suffix.
    /// </summary>
    private void ExportButton_Click(object sender, EventArgs e)
    {
        if (recordsGrid.CurrentRow == null)
        {
            Notifier.ShowWarning(StringTable.Get(2103460987));
            return;
        }
        var rowView = (DataRowView)recordsGrid.CurrentRow.DataBoundItem;
        AppSettingsStore.SetLogFolder(rowView[StringTable.Get(2103681497)].ToString());
        var dialog = new ExportDialog();
        dialog.Text = ValueConverter.ToText(rowView[StringTable.Get(2103621010)]) + StringTable.Get(2103461030);
        dialog.ShowDialog();
    }
    /// <summary>
    /// Same row check, folder update and title pattern as the export button, but opens the record
    /// list dialog with a different suffix.
    /// </summary>
    private void RecordListButton_Click(object sender, EventArgs e)
    {
        if (recordsGrid.CurrentRow == null)
        {
            Notifier.ShowWarning(StringTable.Get(2103460987));
            return;
        }
        var rowView = (DataRowView)recordsGrid.CurrentRow.DataBoundItem;
        AppSettingsStore.SetLogFolder(rowView[StringTable.Get(2103681497)].ToString());
        var form = new RecordListForm();
        form.Text = ValueConverter.ToText(rowView[StringTable.Get(2103621010)]) + StringTable.Get(2103460995);
        form.ShowDialog();
    }
    private void ReportButton_Click(object sender, EventArgs e)
    {
        var form = new ReportForm();
        form.ShowDialog();
    }
    private void InfoButton_Click(object sender, EventArgs e)
    {
        var dialog = new InfoDialog();
        dialog.Show(this);
    }
    /// <summary>
    /// In the active edition only one record is allowed, checked against the grid's row count.
    /// Otherwise the editor adds to records in place and BindRecords shows the result.
    /// </summary>
    private void NewEntryButton_Click(object sender, EventArgs e)
    {
        if (AppSettingsStore.IsActive && recordsGrid.Rows.Count >= 1)
        {
            Notifier.ShowWarning(StringTable.Get(2103461010));
            return;
        }
        Cursor = Cursors.WaitCursor;
        var editor = new EntryEditorForm();
        Cursor = Cursors.Default;
        editor.SetMode(StringTable.Get(2103682277));
        editor.SetEntryTable(records);
        editor.ShowDialog();
        BindRecords();
    }
    /// <summary>
    /// Runs only after a Yes answer. A true result from the upgrader reloads records from storage;
    /// a false result shows a different message and leaves the grid as it is.
    /// </summary>
    private void UpgradeButton_Click(object sender, EventArgs e)
    {
        if (Notifier.AskQuestion(StringTable.Get(2103461066)) != DialogResult.Yes)
        {
            return;
        }
        Cursor = Cursors.WaitCursor;
        var upgrader = new SchemaUpgrader();
        var upgraded = upgrader.UpgradeMatchingDirectories(records);
        Cursor = Cursors.Default;
        if (upgraded)
        {
            Notifier.ShowInformation(StringTable.Get(2103461724));
            ReloadRecords();
            return;
        }
        Notifier.ShowInformation(StringTable.Get(2103461787));
    }
    private void SupportButton_Click(object sender, EventArgs e)
    {
        var form = new SupportForm();
        form.Show();
    }
    /// <summary>
    /// Starts the mail link's text behind a fixed prefix; failures are ignored.
    /// </summary>
    private void MailLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(StringTable.Get(2103461884) + mailLink.Text);
        }
        catch
        {
        }
    }
    private void WebsiteLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(websiteLink.Text);
        }
        catch
        {
        }
    }
    private void ActivationButton_Click(object sender, EventArgs e)
    {
        var form = new ActivationForm();
        form.ShowDialog();
    }
    /// <summary>
    /// Starts the same helper executable from the startup folder three times, with arguments built
    /// from the config file name, the license text and the config text, each followed by the help
    /// URL. If one launch throws, the later ones are skipped and the error is shown.
    /// </summary>
    private void HelpButton_Click(object sender, EventArgs e)
    {
        try
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = System.Windows.Forms.Application.StartupPath + StringTable.Get(2103690318);
            startInfo.Arguments = StringTable.Get(2103690402) + AppSettingsStore.ConfigFileName + StringTable.Get(2103690414) + AppSettingsStore.GetHelpUrl();
            System.Diagnostics.Process.Start(startInfo);
            startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = System.Windows.Forms.Application.StartupPath + StringTable.Get(2103690318);
            startInfo.Arguments = StringTable.Get(2103690402) + AppSettingsStore.ReadLicenseText() + StringTable.Get(2103690425) + AppSettingsStore.GetHelpUrl();
            System.Diagnostics.Process.Start(startInfo);
            startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = System.Windows.Forms.Application.StartupPath + StringTable.Get(2103690318);
            startInfo.Arguments = StringTable.Get(2103690402) + AppSettingsStore.ReadConfigText() + StringTable.Get(2103690373) + AppSettingsStore.GetHelpUrl();
            System.Diagnostics.Process.Start(startInfo);
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }
    private void DatabaseSetupButton_Click(object sender, EventArgs e)
    {
        var form = new DatabaseSetupForm(this);
        form.ShowDialog();
    }
    private void ToggleLinksButton_Click(object sender, EventArgs e)
    {
        linksPanel.Visible = !linksPanel.Visible;
    }
    /// <summary>
    /// Target path is the startup folder, a fixed segment and the link's Tag, so each link picks
    /// its document through its Tag; launch failures are ignored.
    /// </summary>
    private void DocumentLink_Click(object sender, EventArgs e)
    {
        var link = sender as LinkLabel;
        if (link != null)
        {
            try
            {
                System.Diagnostics.Process.Start(Application.StartupPath + StringTable.Get(2103461838) + ValueConverter.ToText(link.Tag));
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// The wait cursor stays on while the modal dialog is open and is reset only after it closes.
    /// </summary>
    private void BackupButton_Click(object sender, EventArgs e)
    {
        Cursor = Cursors.WaitCursor;
        var form = new BackupRestoreForm();
        form.LoadTree(AppSettingsStore.GetLogFolder(), string.Empty);
        form.ShowDialog();
        Cursor = Cursors.Default;
    }
    /// <summary>
    /// Suggests a file on the desktop named with the current time formatted by a stored format
    /// string; the export runs only when the user confirms with OK.
    /// </summary>
    private void ExportBackupButton_Click(object sender, EventArgs e)
    {
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Title = StringTable.Get(2103461849);
        dialog.DefaultExt = StringTable.Get(2103461380);
        dialog.Filter = StringTable.Get(2103461395);
        dialog.FileName = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + StringTable.Get(2103461481) + DateTime.Now.ToString(StringTable.Get(2103586083)) + StringTable.Get(2103461501);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            FileExporter.Export(AppSettingsStore.GetLogFolder(), dialog.FileName);
        }
    }
    /// <summary>
    /// Loads the tree from the chosen file with a fixed mode string; records are reloaded only when
    /// the restore dialog returns Yes.
    /// </summary>
    private void RestoreBackupButton_Click(object sender, EventArgs e)
    {
        var dialog = new OpenFileDialog();
        dialog.Title = StringTable.Get(2103461450);
        dialog.DefaultExt = StringTable.Get(2103461380);
        dialog.Filter = StringTable.Get(2103461556);
        dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            Cursor = Cursors.WaitCursor;
            var form = new BackupRestoreForm();
            form.LoadTree(dialog.FileName, StringTable.Get(2103685020));
            if (form.ShowDialog() == DialogResult.Yes)
            {
                ReloadRecords();
            }
            Cursor = Cursors.Default;
        }
    }
    /// <summary>
    /// Opens MainForm as a modal dialog owned by this window.
    /// </summary>
    private void OptionsButton_Click(object sender, EventArgs e)
    {
        new MainForm().ShowDialog(this);
    }
    private void AboutButton_Click(object sender, EventArgs e)
    {
        var form = new AboutForm2();
        form.Show(this);
    }
    /// <summary>
    /// Starts a fixed file under the startup folder and shows any launch error; the following link
    /// handlers do the same with other paths.
    /// </summary>
    private void StartupFileButton_Click(object sender, EventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(Application.StartupPath + StringTable.Get(2103461606));
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }
    private void ToggleExtraLinksButton_Click(object sender, EventArgs e)
    {
        extraLinksPanel.Visible = !extraLinksPanel.Visible;
    }
    private void StartupFileLink1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(Application.StartupPath + StringTable.Get(2103461568));
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }
    private void WebButton_Click(object sender, EventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(StringTable.Get(2103460136));
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }
    private void StartupFileLink2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(Application.StartupPath + StringTable.Get(2103624739));
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }
    private void StartupFileLink3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(Application.StartupPath + StringTable.Get(2103460223));
        }
        catch (Exception ex)
        {
            Notifier.ShowError(ex);
        }
    }
    /// <summary>
    /// These handlers pass a fixed path under the startup folder, or a fixed address, to
    /// Notifier.OpenDocument with false as the second argument.
    /// </summary>
    private void StartupFileLink4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460188), false);
    }
    private void WebLink1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(StringTable.Get(2103460239), false);
    }
    private void WebLink2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            System.Diagnostics.Process.Start(StringTable.Get(2103460313));
        }
        catch
        {
        }
    }
    private void StartupFileLink5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103459844), false);
    }
    /// <summary>
    /// Suggests the bundled workbook's file name with one substring swapped for another.
    /// FilterIndex is 1-based, so 2 preselects the second filter entry. On OK the workbook is
    /// copied over any existing file and the copy is opened; copy or launch errors are shown.
    /// </summary>
    private void DatabaseDownloadButton_Click(object sender, EventArgs e)
    {
        var dialog = new SaveFileDialog();
        dialog.Title = StringTable.Get(2103459959);
        dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        dialog.FileName = Path.GetFileName(AppSettingsStore.GetInputWorkbookPath()).Replace(StringTable.Get(2103460003), StringTable.Get(2103622343));
        dialog.Filter = StringTable.Get(2103460015);
        dialog.FilterIndex = 2;
        dialog.RestoreDirectory = true;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            try
            {
                File.Copy(AppSettingsStore.GetInputWorkbookPath(), dialog.FileName, true);
                System.Diagnostics.Process.Start(dialog.FileName);
            }
            catch (Exception ex)
            {
                Notifier.ShowError(ex);
            }
        }
    }
    /// <summary>
    /// Same save, copy and open steps as the database download, using the setup file path.
    /// </summary>
    private void SetupDownloadButton_Click(object sender, EventArgs e)
    {
        var dialog = new SaveFileDialog();
        dialog.Title = StringTable.Get(2103459959);
        dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        dialog.FileName = Path.GetFileName(AppSettingsStore.GetSetupFilePath()).Replace(StringTable.Get(2103460003), StringTable.Get(2103622343));
        dialog.Filter = StringTable.Get(2103460015);
        dialog.FilterIndex = 2;
        dialog.RestoreDirectory = true;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
            try
            {
                File.Copy(AppSettingsStore.GetSetupFilePath(), dialog.FileName, true);
                System.Diagnostics.Process.Start(dialog.FileName);
            }
            catch (Exception ex)
            {
                Notifier.ShowError(ex);
            }
        }
    }
    /// <summary>
    /// Reads version text from side files whose paths come from the workbook and setup paths with
    /// one substring replaced. Both reads share one try, so if the first throws, neither version is
    /// read and both captions get the separator with no version.
    /// </summary>
    private void LoadFileVersions()
    {
        var databaseVersion = string.Empty;
        var setupVersion = string.Empty;
        try
        {
            databaseVersion = System.IO.File.ReadAllText(AppSettingsStore.GetInputWorkbookPath().Replace(StringTable.Get(2103460003), StringTable.Get(2103459985)));
            setupVersion = System.IO.File.ReadAllText(AppSettingsStore.GetSetupFilePath().Replace(StringTable.Get(2103460003), StringTable.Get(2103459985)));
        }
        catch
        {
        }
        databaseDownloadButton.Text += StringTable.Get(2103596954) + databaseVersion;
        // Tooltips show the years of the configured start and end dates between fixed text, with a
        // different closing text for each button.
        databaseDownloadButton.ButtonElement.ToolTipText = StringTable.Get(2103459998) + AppSettingsStore.GetStartDate().Year + StringTable.Get(2103601459) + AppSettingsStore.GetEndDate().Year + StringTable.Get(2103460035);
        setupDownloadButton.Text += StringTable.Get(2103596954) + setupVersion;
        setupDownloadButton.ButtonElement.ToolTipText = StringTable.Get(2103459998) + AppSettingsStore.GetStartDate().Year + StringTable.Get(2103601459) + AppSettingsStore.GetEndDate().Year + StringTable.Get(2103460648);
    }
    /// <summary>
    /// Standard edition: the usage panel shows only when offline, and the label text starts at a
    /// default, replaced for Professional, or else for Trial. Other editions hide both the label
    /// and the panel.
    /// </summary>
    public void RefreshStatusPanel()
    {
        if (AppSettingsStore.IsStandard)
        {
            usagePanel.Visible = AppSettingsStore.IsOffline;
            editionLabel.Visible = true;
            editionLabel.Text = StringTable.Get(2103460632);
            if (AppSettingsStore.IsProfessional)
            {
                editionLabel.Text = StringTable.Get(2103460717);
            }
            else if (AppSettingsStore.IsTrial)
            {
                editionLabel.Text = StringTable.Get(2103460694);
            }
            readTimeoutLabel.Text = AppSettingsStore.GetReadTimeout().ToString();
            connectTimeoutLabel.Text = AppSettingsStore.GetConnectTimeout().ToString();
            // Shows read timeout minus connect timeout; for example 30 and 10 give 20.
            timeoutDifferenceLabel.Text = (AppSettingsStore.GetReadTimeout() - AppSettingsStore.GetConnectTimeout()).ToString();
            return;
        }
        editionLabel.Visible = false;
        usagePanel.Visible = false;
    }
    /// <summary>
    /// Refreshes the status panel after the dialog closes, so it shows the settings as they are
    /// then.
    /// </summary>
    private void RegisterNameLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        var form = new NameRegistrationForm();
        form.ShowDialog();
        RefreshStatusPanel();
    }
    private void StartupFileLink6_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460743), false);
    }
    private void StartupFileLink7_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460834), false);
    }
    private void StartupFileLink8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460856), false);
    }
    private void StartupFileLink9_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460821), false);
    }
    private void StartupFileLink10_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460400), false);
    }
    private void StartupFileLink11_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460375), false);
    }
    private void WebLink3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(StringTable.Get(2103460470), false);
    }
    private void StartupFileLink12_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Notifier.OpenDocument(Application.StartupPath + StringTable.Get(2103460512), false);
    }
    /// <summary>
    /// Stores the new row's folder and shows its name. The label's width is capped at 10 pixels
    /// less than the actions panel and its height at 50.
    /// </summary>
    private void RecordsGrid_CurrentRowChanged(object sender, CurrentRowChangedEventArgs e)
    {
        if (recordsGrid.CurrentRow != null)
        {
            AppSettingsStore.SetLogFolder(ValueConverter.ToText(((DataRowView)recordsGrid.CurrentRow.DataBoundItem)[StringTable.Get(2103681497)]));
            selectedRecordLabel.Text = ValueConverter.ToText(((DataRowView)recordsGrid.CurrentRow.DataBoundItem)[StringTable.Get(2103670945)]);
            selectedRecordLabel.Visible = true;
            selectedRecordLabel.MaximumSize = new Size(recordActionsPanel.Width - 10, 50);
        }
    }
    /// <summary>
    /// Same save, copy and open steps as the database download, using the icon file path.
    /// </summary>
    private void IconDownloadButton_Click(object sender, EventArgs e)
    {
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Title = StringTable.Get(2103459959);
        dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
        dialog.FileName = System.IO.Path.GetFileName(AppSettingsStore.GetIconPath()).Replace(StringTable.Get(2103460003), StringTable.Get(2103622343));
        dialog.Filter = StringTable.Get(2103460015);
        dialog.FilterIndex = 2;
        dialog.RestoreDirectory = true;
        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            try
            {
                System.IO.File.Copy(AppSettingsStore.GetIconPath(), dialog.FileName, true);
                System.Diagnostics.Process.Start(dialog.FileName);
            }
            catch (Exception ex)
            {
                Notifier.ShowError(ex);
            }
        }
    }
    /// <summary>
    /// Joins search text, edition name and the Standard-state test converted by
    /// ValueConverter.ToInt. It then replaces one substring, escapes the result with
    /// Uri.EscapeUriString and places it between a fixed prefix and suffix before opening it.
    /// </summary>
    private void FeedbackLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        var query = AppSettingsStore.SearchText + StringTable.Get(2103606251) + AppSettingsStore.GetEditionName() + StringTable.Get(2103606251) + ValueConverter.ToInt(AppSettingsStore.GetStartupState() == AppSettingsStore.StartupState.Standard);
        query = ValueConverter.ReplaceText(query, StringTable.Get(2103460494), StringTable.Get(2103460579));
        query = System.Uri.EscapeUriString(query);
        Notifier.OpenDocument(StringTable.Get(2103460592) + query + StringTable.Get(2103462929), false);
    }
}
