/*
 * Lists the current user's filing records in a grid and lets the user add, edit, remove, open,
 * declare, upload into and download from the selected record. LoadFilings builds a query from the
 * stored user name, runs it through a database provider and binds the result. The add, edit and
 * remove handlers call LoadFilings again after their dialog or commands finish, so the grid is
 * re-read. Two bottom buttons share one handler that sets up a checkbox panel from flag columns of
 * the selected row. The panel's Upload and Download buttons read those checkboxes to build
 * comma-joined section lists for a report builder. User and group names are read when the form
 * loads, so they should be set before it is shown.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;


public sealed class RecordBrowserForm : Telerik.WinControls.UI.RadForm
{
    #region variables and properties

    /// <summary>
    /// Filter value for the listing query, and the code handed to every export dialog opened from
    /// this form.
    /// </summary>
    string cUserName;
    /// <summary>
    /// Prefix of every dialog and editor title built here, and the suffix of the list label; a
    /// separator-substituted copy becomes the host title.
    /// </summary>
    string cGroupName;

    public string GetUserName()
    {
        return cUserName;
    }

    public void SetUserName(string value)
    {
        cUserName = value;
    }

    public string GetGroupName()
    {
        return cGroupName;
    }

    public void SetGroupName(string value)
    {
        cGroupName = value;
    }
    #endregion

    /// <summary>
    /// Replaced on every upload and every download, so it only ever holds the builder of the latest
    /// run.
    /// </summary>
    ReportBuilder2 objAlsaVel2019;
    public RecordBrowserForm()
    {
        InitializeComponent();
        // Runs on every construction, before Load fires, so any schema change is in place before
        // the first listing query.
        SchemaUpgrader objUpgrader = new SchemaUpgrader();
        objUpgrader.UpgradeOnce();
    }

    void ListFilingForm_Load(object sender, EventArgs e)
    {
        // Fills the grid as soon as the form is loaded.
        LoadFilings();
    }

    void btnAdd_Click(object sender, EventArgs e)
    {
        // Opens the export dialog in its add mode with the user's code and waits for it to close.
        // It then reloads the list so a record added there appears.
        ExportDialog2 objview = new ExportDialog2();
        objview.SetMode(StringTable.Get(2103592057));
        objview.SetCode(GetUserName());

        objview.Text = cGroupName + StringTable.Get(2103579828);
        objview.ShowDialog(this);
        LoadFilings();
    }

    void btnSubmitFilings_Click(object sender, EventArgs e)
    {
        // With no row selected the click does nothing and shows no message.
        if (RadGridViewPsr.CurrentRow != null)
        {

            ExportDialog2 ForINCFillings = new ExportDialog2();
            ForINCFillings.SetMode(StringTable.Get(2103592127));
            string ECIREPPCode = ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["PSRCode"].Value);



            // A code of 7 characters or fewer is refused with a message before any dialog opens;
            // the delete handler applies the same test.
            if (ECIREPPCode.Length < 8)
            {
                Notifier.fMsgInfo(StringTable.Get(2103579879));
                return;
            }

            // The dialog receives both the record code and the user code. The list is reloaded
            // after the dialog closes, so edits made there show.
            ForINCFillings.SetRecordId(ECIREPPCode);
            ForINCFillings.SetCode(GetUserName());
            ForINCFillings.Text = cGroupName + StringTable.Get(2103579828);
            ForINCFillings.ShowDialog(this);
            LoadFilings();

        }
    }

    void LoadFilings()
    {



        // The label is a fixed prefix from the string table followed by the group name.
        lblLISTFILLINGS.Text =
            StringTable.Get(2103579848) + GetGroupName();


        IDatabase objwdbconn = ProviderFactory.CreateProvider();
        // The query is a table prefix, then the user name passed through FixNullString, then a
        // table suffix. The grid columns bind to the result by FieldName, so the query must return
        // PSRCode, CompanyNumber, CompanyName and the other bound fields.
        string whQry = StringTable.Get(2103579868) +
             ValueConverter.FixNullString(GetUserName()) +

    StringTable.Get(2103579036);
        DataTable dt = objwdbconn.QueryTable(whQry);
        // Assigning a new table replaces the previous source, so each call shows a fresh read
        // rather than appending.
        RadGridViewPsr.DataSource = dt;
    }

    void btnDeletePsr_Click(object sender, EventArgs e)
    {
        // Deletion needs a selected row and a Yes answer to the warning; otherwise nothing
        // happens.
        if (RadGridViewPsr.CurrentRow != null)
        {
            if (Notifier.fMsgWarnYesNo(StringTable.Get(2103592758)) ==
                    DialogResult.Yes)
            {
                string ECIREPPCode = ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["PSRCode"].Value);
                if (ECIREPPCode.Length < 8)
                {
                    Notifier.fMsgInfo(StringTable.Get(2103579879));
                    return;
                }
                IDatabase objwdbconn = ProviderFactory.CreateProvider();

                string whQry = StringTable.Get(2103579073) +
                     ValueConverter.FixNullString(ECIREPPCode) +
            StringTable.Get(2103599985);
                // Three commands run in turn against the same code, each with its own prefix and a
                // shared suffix. A failure does not stop the later ones. iResult keeps the first
                // command's result and is forced to -1 if either later command returns -1. For
                // example, results 1, -1, 0 give -1: the error is shown and the grid is not
                // reloaded.
                int iResult = objwdbconn.ExecuteCommand(whQry);

                whQry = StringTable.Get(2103578677) +
                     ValueConverter.FixNullString(ECIREPPCode) +
            StringTable.Get(2103599985);
                if (objwdbconn.ExecuteCommand(whQry) == -1) iResult = -1;

                whQry = StringTable.Get(2103578734) +
                     ValueConverter.FixNullString(ECIREPPCode) +
            StringTable.Get(2103599985);
                if (objwdbconn.ExecuteCommand(whQry) == -1) iResult = -1;

                // On failure the method returns before LoadFilings, so the grid still shows the
                // row even if some commands succeeded.
                if (iResult == -1)
                {
                    Notifier.fMsgErrorw(StringTable.Get(2103592787));
                    return;
                }
                LoadFilings();
            }
        }
    }

    /// <summary>
    /// Shows the host dialog modally with the row's values. After it closes, the owner's title is
    /// rebuilt and this form closes. The form is expected to have an owner when this runs.
    /// </summary>
    void OpenInHost(string cPSRCode, string cCompanyNumber, string cTitle, string cCompanyName, string cVersion, string cLogFolder)
    {
        ProcessHostForm objHost = new ProcessHostForm(cPSRCode, cCompanyNumber, cTitle, cCompanyName, cVersion, cLogFolder);
        objHost.ShowDialog(this);
        Form ownerForm = this.Owner;
        // The title's substitution reverses the one btnView_Click applied to the group name, while
        // the company name has the substituted text removed instead. The three parts are joined
        // with the same separator string.
        ownerForm.Text = cTitle.Replace(StringTable.Get(2103578786), StringTable.Get(2103596954))
            + StringTable.Get(2103596954)
            + cCompanyName.Replace(StringTable.Get(2103578786), string.Empty)
            + StringTable.Get(2103596954)
            + cVersion;
        // This form closes once the host dialog returns, so the user goes back to the owner form,
        // not to the list.
        this.Close();
    }

    void btnView_Click(object sender, EventArgs e)
    {
        if (RadGridViewPsr.CurrentRow != null)
        {
            // Every early return below resets the cursor before leaving, so none of them leaves
            // the wait cursor showing.
            this.Cursor = Cursors.WaitCursor;
            DataRowView DRPsr = (DataRowView)RadGridViewPsr.CurrentRow.DataBoundItem;
            // Refuses the row when a status column contains a table marker, compared in lower case
            // on both sides, so the match ignores case.
            if (ValueConverter.CheckDBNull(DRPsr[StringTable.Get(2103578792)]).ToLower().Contains(StringTable.Get(2103578755).ToLower()))
            {
                this.Cursor = Cursors.Default;
                Notifier.fMsgInfo(StringTable.Get(2103578858));
                return;
            }

            string cPSRCode = ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["PSRCode"].Value);
            // Scans the open forms from last to first for an editor whose DefaultOwner equals this
            // record code. If one is found it is maximised and focused, so a record is never
            // opened in a second editor from here.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                XbrlEditorForm openEditor = Application.OpenForms[i] as XbrlEditorForm;
                if (openEditor != null && openEditor.DefaultOwner == cPSRCode)
                {
                    openEditor.WindowState = FormWindowState.Maximized;
                    openEditor.BringToFront();
                    openEditor.Activate();
                    this.Cursor = Cursors.Default;
                    return;
                }
            }

            // With a debugger attached the editor opens in-process as a modeless window owned by
            // this form; otherwise the row goes to the host dialog.
            if (Debugger.IsAttached)
            {
                XbrlEditorForm objEditor = new XbrlEditorForm(cPSRCode, ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["CompanyNumber"].Value));
                // The editor is shown only when it reports not dirty right after construction.
                // Otherwise nothing opens, and only the cursor is reset.
                if (!objEditor.isDirty)
                {
                    // Title layout: group name, a table separator, the software version, another
                    // separator, then the company name.
                    objEditor.Text = cGroupName
                        + StringTable.Get(2103579418)
                        + RadGridViewPsr.CurrentRow.Cells["AccountingSoftwareVersion"].Value
                        + StringTable.Get(2103596954)
                        + ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["CompanyName"].Value);
                    objEditor.Show(this);
                    objEditor.BringToFront();
                    objEditor.Activate();
                }
                this.Cursor = Cursors.Default;
                return;
            }

            // Title, company name and version have one separator string replaced by another before
            // being passed on. OpenInHost reverses this for the title when it builds the owner's
            // caption.
            OpenInHost(
                cPSRCode
                , ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["CompanyNumber"].Value)
                , cGroupName.Replace(StringTable.Get(2103596954), StringTable.Get(2103578786))
                , ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["CompanyName"].Value).Replace(StringTable.Get(2103596954), StringTable.Get(2103578786))
                , ValueConverter.CheckDBNull(RadGridViewPsr.CurrentRow.Cells["AccountingSoftwareVersion"].Value).Replace(StringTable.Get(2103596954), StringTable.Get(2103578786))
                , AppSettingsStore.GetLogFolder());
        }
    }

    void btnDeclaration_Click(object sender, EventArgs e)
    {
        if (RadGridViewPsr.CurrentRow != null)
        {
            // The declaration form gets the operating system login name, not the stored user name,
            // along with the row's company name and number.
            DataRowView DRPsr = (DataRowView)RadGridViewPsr.CurrentRow.DataBoundItem;
            RegistrationReportForm objDeclaration = new RegistrationReportForm(Environment.UserName, string.Empty, ValueConverter.CheckDBNull(DRPsr["CompanyName"]), ValueConverter.CheckDBNull(DRPsr["PSR_Number"]), null);
            objDeclaration.ShowDialog(this);
        }
    }

    void RadGridViewPsr_CellDoubleClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
    {
        // Double-clicking a cell behaves exactly like the View button; btnView_Click never reads
        // its sender or event arguments.
        btnView_Click(null, null);
    }

    /// <summary>
    /// Both bottom buttons are wired here and told apart by comparing the sender's Name with
    /// btnShowPsrColumn.Name. One flag column picks the checkbox layout: show button, normal button
    /// on a flagged row, or normal button otherwise. A second flag column then decides whether the
    /// panel opens or the upload starts at once.
    /// </summary>
    void btnShowPsrColumn_Click(object sender, EventArgs e)
    {

        // An empty grid stops here with a message before any panel setup.
        if (RadGridViewPsr.RowCount <= 0)
        {
            Notifier.fMsgInfo(StringTable.Get(2103579558));
            return;
        }

        // These resets run on every click, so label texts and hidden boxes left by an earlier
        // branch do not carry over. The flagged branch makes the four hidden boxes visible again.
        checkBoxBalanceSheet.Text = "New Balance Sheet Data";
        checkBoxProfitLoss.Text = "New Profit and Loss Data";
        checkBoxUpfiles.Text = "Upload XBRL Data (.txt files)";
        checkBoxDirectorsReport.Visible = false;
        checkBoxAuditReport.Visible = false;
        checkBoxDirector.Visible = false;
        checkBoxFaRProvision.Visible = false;



        DataRowView DRPsr = (DataRowView)RadGridViewPsr.CurrentRow.DataBoundItem;


        // Sets the full-size layout. The panel's bottom edge lands 5 pixels below the top of the
        // bottom panel. For example, with panelBottom.Top at 304, the top becomes 304 - 240 + 5 =
        // 69.
        panelxbrl.Visible = true;
        checkBoxPrevFilings.Top = 183;
        panelView.Height = 240;
        panelView.Top = panelBottom.Top - panelView.Height + 5;

        // The sender is cast to RadButton; both wired buttons are RadButtons.
        if (btnShowPsrColumn.Name == ((Telerik.WinControls.UI.RadButton)sender).Name)
        {

            // For the show button, a row with the first flag set gets no panel, only a message.
            // Its prefix depends on whether the sender's name, with a table substring removed,
            // equals "Upload".
            if (ValueConverter.boBoolDBNull(DRPsr[StringTable.Get(2103579197)]) == true)
            {
                panelView.Visible = false;

                string cMsg = string.Empty;
                if (((Telerik.WinControls.UI.RadButton)sender).Name.Replace(StringTable.Get(2103579151), string.Empty) == "Upload")
                {
                    cMsg = StringTable.Get(2103579232);
                }
                else
                {
                    cMsg = StringTable.Get(2103579206);
                }

                Notifier.fMsgInfo(cMsg + StringTable.Get(2103579302));
                return;
            }

            // The panel is placed above whichever button opened it.
            panelView.Left = btnShowPsrColumn.Left;

            // Swaps one table substring for another in two pairs. The other branches apply the
            // reverse swaps, so the labels switch between two wordings depending on the button
            // used.
            ckbPSRBSFS.Text = ckbPSRBSFS.Text.Replace(StringTable.Get(2103579276), StringTable.Get(2103579294)).Replace(StringTable.Get(2103579368), StringTable.Get(2103579387));



            checkBoxBalanceSheet.Text = checkBoxBalanceSheet.Text.Replace(StringTable.Get(2103579276), StringTable.Get(2103579294));
            checkBoxProfitLoss.Text = checkBoxProfitLoss.Text.Replace(StringTable.Get(2103579276), StringTable.Get(2103579294));
            checkBoxGoingConcern.Text = checkBoxGoingConcern.Text.Replace(StringTable.Get(2103579276), StringTable.Get(2103579294));
            checkBoxStatementofCashFlow.Text = checkBoxStatementofCashFlow.Text.Replace(StringTable.Get(2103579276), StringTable.Get(2103579294));
            checkBoxUpfiles.Text = checkBoxUpfiles.Text.Replace(StringTable.Get(2103579276), StringTable.Get(2103579294));


            // Download and Upload sit at the same spot in the panel, so each branch shows exactly
            // one of them. Here Download is shown.
            checkBoxRemoveProfitandLoss.Visible = false;
            checkBoxGoingConcern.Visible = true;
            checkBoxStatementofCashFlow.Visible = true;
            checkBoxUpfiles.Visible = true;
            radBtnUP.Visible = false;
            btnDownload.Visible = true;

        }
        else if (ValueConverter.boBoolDBNull(DRPsr[StringTable.Get(2103579197)]) == true)
        {
            // Flagged row from the normal button: labels come straight from the table, every extra
            // section box is shown, and Upload is offered instead of Download.
            panelView.Left = btnNormalRivision.Left;

            ckbPSRBSFS.Text = ckbPSRBSFS.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276)).Replace(StringTable.Get(2103579387), StringTable.Get(2103579368));

            checkBoxBalanceSheet.Text = StringTable.Get(2103579328);
            checkBoxProfitLoss.Text = StringTable.Get(2103582009);
            checkBoxRemoveProfitandLoss.Text = checkBoxRemoveProfitandLoss.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276));

            checkBoxRemoveProfitandLoss.Visible = true;
            checkBoxGoingConcern.Visible = true;
            checkBoxStatementofCashFlow.Visible = true;
            checkBoxUpfiles.Visible = false;
            checkBoxUpfiles.Text = StringTable.Get(2103582056);
            checkBoxUpfiles.Visible = true;
            radBtnUP.Visible = true;
            btnDownload.Visible = false;
            checkBoxDirectorsReport.Visible = true;
            checkBoxAuditReport.Visible = true;
            checkBoxDirector.Visible = true;
            checkBoxFaRProvision.Visible = true;
        }
        else
        {
            // Unflagged row from the normal button: the reverse substitutions restore the other
            // wording, the remove box is hidden, and Upload is offered.
            panelView.Left = btnNormalRivision.Left;

            ckbPSRBSFS.Text = ckbPSRBSFS.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276)).Replace(StringTable.Get(2103579387), StringTable.Get(2103579368));


            checkBoxBalanceSheet.Text = checkBoxBalanceSheet.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276));
            checkBoxProfitLoss.Text = checkBoxProfitLoss.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276));
            checkBoxGoingConcern.Text = checkBoxGoingConcern.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276));
            checkBoxStatementofCashFlow.Text = checkBoxStatementofCashFlow.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276));
            checkBoxUpfiles.Text = checkBoxUpfiles.Text.Replace(StringTable.Get(2103579294), StringTable.Get(2103579276));


            checkBoxRemoveProfitandLoss.Visible = false;
            checkBoxGoingConcern.Visible = true;
            checkBoxStatementofCashFlow.Visible = true;
            checkBoxUpfiles.Visible = true;
            radBtnUP.Visible = true;
            btnDownload.Visible = false;

        }
        if (RadGridViewPsr.CurrentRow == null)
        {
            Notifier.fMsgErrorw(StringTable.Get(2103582033));
            return;
        }
        var currentRowView = RadGridViewPsr.CurrentRow.DataBoundItem as DataRowView;
        // This column is the one btnUpFile_Click reads as the revised flag. When it is false, the
        // previous-filings box stays hidden for the show button. For the normal button a third
        // flag decides: false means checked but hidden, true means unchecked and left to the user.
        if (ValueConverter.boBoolDBNull(currentRowView[StringTable.Get(2103582096)]) == false)
        {
            checkBoxPrevFilings.Checked = false;
            checkBoxPrevFilings.Visible = false;
            if (btnShowPsrColumn.Name != ((Telerik.WinControls.UI.RadButton)sender).Name)
            {
                if (ValueConverter.boBoolDBNull(currentRowView[StringTable.Get(2103582182)]) == false)
                {
                    checkBoxPrevFilings.Checked = true;
                    checkBoxPrevFilings.Visible = false;
                }
                else
                {
                    checkBoxPrevFilings.Checked = false;
                    checkBoxPrevFilings.Visible = true;
                }


            }

            panelView.Visible = true;
        }
        else
        {
            // A revised row cannot be downloaded through the show button; the message ends the
            // handler with the panel unchanged.
            if (btnShowPsrColumn.Name == ((Telerik.WinControls.UI.RadButton)sender).Name)
            {
                Notifier.fMsgInfo(StringTable.Get(2103582205)); return;
            }

            // When the third flag is false, a revised row skips the panel: the box is forced
            // checked and the upload starts at once. The upload handler collects no sections for
            // revised rows.
            if (ValueConverter.boBoolDBNull(currentRowView[StringTable.Get(2103582182)]) == false)
            {
                checkBoxPrevFilings.Checked = true;
                checkBoxPrevFilings.Visible = false;
                btnUpFile_Click(null, null);
                return;
            }

            // Otherwise a compact panel only 80 pixels high shows just the previous-filings box,
            // moved up to the section list's position. The same formula gives a top of 304 - 80 +
            // 5 = 229 when panelBottom.Top is 304.
            checkBoxPrevFilings.Checked = false;
            checkBoxPrevFilings.Visible = true;
            checkBoxPrevFilings.Top = panelxbrl.Top;
            panelView.Height = 80;
            panelView.Visible = true;
            panelxbrl.Visible = false;
            panelView.Top = panelBottom.Top - panelView.Height + 5;

        }
    }

    void btnUpFile_Click(object sender, EventArgs e)
    {

        // Holding Ctrl while clicking is captured here and passed to Generate as its third
        // argument.
        bool bNormalRevicstion = (Control.ModifierKeys & Keys.Control) == Keys.Control;
        if (RadGridViewPsr.CurrentRow != null)
        {

            DataRowView DRPsr = RadGridViewPsr.CurrentRow.DataBoundItem as DataRowView;


            // Same flag column that chose the layout in btnShowPsrColumn_Click. It selects which
            // table strings each checked section adds.
            bool bPNPLSl = false;
            if (ValueConverter.boBoolDBNull(DRPsr[StringTable.Get(2103579197)]) == true)
            {
                bPNPLSl = true;
            }
            Hashtable htxbrlData = new Hashtable();
            string cUploadPSR = string.Empty;
            string cConfiremPSR = string.Empty;
            // For a revised row the section collection below is skipped entirely. The upload list
            // then stays empty and the hashtable has no entries.
            bool bIsRevized = ValueConverter.boBoolDBNull(DRPsr[StringTable.Get(2103582096)]);

            if (bIsRevized == false)
            {
                // Each checked section appends a piece to the upload list and, except for this
                // first box, a piece to the confirmation list.
                if (ckbPSRBSFS.Checked)
                {
                    cUploadPSR = cUploadPSR + StringTable.Get(2103581752);
                }
                if (checkBoxBalanceSheet.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103581701);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103581771);
                    }
                    else
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103581826);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103581946);
                    }
                }
                // Profit and loss appends the same upload piece on both branches; only its
                // confirmation piece differs.
                if (checkBoxProfitLoss.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103582507);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103582567);
                    }
                    else
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103582507);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103582642);
                    }
                }
                if (checkBoxGoingConcern.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103582689);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103582683);
                    }
                    else
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103582213);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103582346);
                    }
                }
                if (checkBoxStatementofCashFlow.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103582459);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103580936);
                    }
                    else
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103581001);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103581130);
                    }
                }
                if (checkBoxUpfiles.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103580717);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103580783);
                    }
                    else
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103580761);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103580821);
                    }
                }
                // The remaining four sections contribute only on flagged rows; on other rows their
                // checked state is ignored.
                if (checkBoxRemoveProfitandLoss.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103580868);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103581500);
                    }
                }
                if (checkBoxDirectorsReport.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103581507);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103581627);
                    }
                }

                if (checkBoxAuditReport.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103581673);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103581217);
                    }
                }
                if (checkBoxDirector.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103581300);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103581362);
                    }
                }

                if (checkBoxFaRProvision.Checked)
                {
                    if (bPNPLSl == true)
                    {
                        cUploadPSR = cUploadPSR + StringTable.Get(2103581425);
                        cConfiremPSR = cConfiremPSR + StringTable.Get(2103633207);
                    }
                }


                // Strips commas at either end left by the appended pieces, so ",x,y," would become
                // "x,y".
                cUploadPSR = cUploadPSR.Trim(',');
                // The hashtable gets a boolean entry only when this box is checked. The
                // confirmation entry is added only when the list is non-empty after trimming,
                // though the stored value keeps its commas.
                if (ckbPSRBSFS.Checked)
                {
                    htxbrlData[StringTable.Get(2103633256)] =
                        ckbPSRBSFS.Checked;
                }

                if (cConfiremPSR.Trim(',') != string.Empty)
                {
                    htxbrlData[StringTable.Get(2103633270)] = cConfiremPSR;
                }


                // With no section chosen, the user sees a message and no confirmation or file
                // dialog opens.
                if (cUploadPSR == string.Empty)
                {
                    Notifier.fMsgInfo(StringTable.Get(2103633225));
                    return;
                }
            }

            // The confirmation text gains a middle part for non-revised rows only. Answering No
            // ends the upload before any file is chosen.
            if (ckbPSRBSFS.Checked)
            {
                if (Notifier.fMsgYesNo(StringTable.Get(2103633329) +
                        (bIsRevized ? string.Empty : StringTable.Get(2103633354)) +
                        StringTable.Get(2103632940)) ==
                                DialogResult.No)
                {
                    return;
                }
            }
            else if (Notifier.fMsgYesNo(StringTable.Get(2103632915)) == DialogResult.No)
            {
                return;
            }

            // The extra prompt appears only when the third flag is set and the previous-filings
            // box is checked. It quotes the box text with a table substring removed.
            if (ValueConverter.boBoolDBNull(DRPsr[StringTable.Get(2103582182)]) && checkBoxPrevFilings.Checked &&
                Notifier.fMsgYesNo(StringTable.Get(2103633070) +
                        checkBoxPrevFilings.Text.Replace(StringTable.Get(2103633151), string.Empty) +
                        StringTable.Get(2103633095)) ==
                                DialogResult.No)
            {
                return;
            }

            // Cancelling the file dialog ends the upload silently, and no log is shown.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = StringTable.Get(2103633685);
            openFileDialog1.Filter = StringTable.Get(2103633781);
            openFileDialog1.FileName = string.Empty;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string cFileName = openFileDialog1.FileName;
                this.Cursor = Cursors.WaitCursor;
                // The log gathers entries from the run and any exception, and is shown after
                // success or failure alike.
                ExportLog ln = new ExportLog();
                try
                {

                    objAlsaVel2019 = new ReportBuilder2(ValueConverter.CheckDBNull(DRPsr["FinancialPeriod"]), ValueConverter.CheckDBNull(DRPsr[StringTable.Get(2103633793)]), bIsRevized);

                    // Preview is the opposite of the previous-filings box, so an unchecked box
                    // generates in preview mode.
                    objAlsaVel2019.Preview = !checkBoxPrevFilings.Checked;
                    objAlsaVel2019.Generate(
                        ln
                        , cFileName
                        , bNormalRevicstion
                        , ValueConverter.CheckDBNull(DRPsr["CompanyNumber"])
                        , ValueConverter.CheckDBNull(DRPsr["PSRCode"])
                        , false
                        , cUploadPSR
                        , string.Empty
                        , string.Empty
                        , null
                        , htxbrlData
                        );
                    Notifier.fMsgSuccess(StringTable.Get(2103633812));

                }
                catch (Exception ex)
                {
                    // Records the exception message plus the inner message, if any, then reports
                    // the error. Execution continues so the cursor, panel and log steps below
                    // still run.
                    ln.AddEntry(ex.Message + "\n Inner Exception:" + (ex.InnerException != null ? ex.InnerException.Message : string.Empty));
                    Notifier.fMsgError(ex);

                }

                this.Cursor = Cursors.Default;
                panelView.Visible = false;
                ln.ShowLog();
            }

        }
    }

    /// <summary>
    /// Builds the section and file-type lists from the checkboxes, but only for non-revised rows.
    /// It always uses the unflagged strings, and the upload-files section has its own tag. It then
    /// asks for a target file and calls TryImport.
    /// </summary>
    void btnDownloadPSR_Click(object sender, EventArgs e)
    {
        SaveFileDialog objSaveFileDialog = new SaveFileDialog();


        // Default folder and name come from the table; the name ends with the current time in a
        // table format.
        objSaveFileDialog.InitialDirectory = StringTable.Get(2103600455);
        objSaveFileDialog.FileName = StringTable.Get(2103633914) + ValueConverter.CheckDBNull(System.DateTime.Now.ToString(StringTable.Get(2103633875)));
        objSaveFileDialog.Filter = StringTable.Get(2103633446);

        DataRowView DRPsr = RadGridViewPsr.CurrentRow.DataBoundItem as DataRowView;
        string cCompanyNumber = ValueConverter.CheckDBNull(DRPsr["CompanyNumber"]);
        string cPSRCode = ValueConverter.CheckDBNull(DRPsr["PSRCode"]);

        bool bCorrectd = ValueConverter.boBoolDBNull(DRPsr[StringTable.Get(2103582096)]);

        string cTagNam = string.Empty;
        string cFileType = string.Empty;


        if (bCorrectd == false)
        {


            if (ckbPSRBSFS.Checked)
            {
                cTagNam += StringTable.Get(2103581752);

            }
            if (checkBoxBalanceSheet.Checked)
            {
                cTagNam += StringTable.Get(2103581826);
                cFileType += StringTable.Get(2103581946);

            }
            if (checkBoxProfitLoss.Checked)
            {
                cTagNam += StringTable.Get(2103582507);
                cFileType += StringTable.Get(2103582642);

            }

            if (checkBoxGoingConcern.Checked)
            {
                cTagNam += StringTable.Get(2103582213);
                cFileType += StringTable.Get(2103582346);

            }
            if (checkBoxStatementofCashFlow.Checked)
            {
                cTagNam += StringTable.Get(2103581001);
                cFileType += StringTable.Get(2103581130);

            }

            if (checkBoxUpfiles.Checked)
            {
                cTagNam += StringTable.Get(2103633414);
                cFileType += StringTable.Get(2103580821);

            }

            cTagNam = cTagNam.Trim(',');

            if (cTagNam == string.Empty)
            {
                Notifier.fMsgInfo(StringTable.Get(2103633225));
                return;
            }

            // The notice is informational only; the download still continues to the save dialog.
            if (cFileType != string.Empty)
            {
                Notifier.fMsgInfo(StringTable.Get(2103633475));
            }
        }

        if (objSaveFileDialog.ShowDialog() == DialogResult.OK)
        {
            string Filename = string.Empty;
            if (objSaveFileDialog.FileName != string.Empty)
            {

                if (RadGridViewPsr.CurrentRow != null)
                {
                    objAlsaVel2019 = new ReportBuilder2(ValueConverter.CheckDBNull(DRPsr["FinancialPeriod"]), ValueConverter.CheckDBNull(DRPsr[StringTable.Get(2103633793)]), bCorrectd);
                    // On failure the name returned through Filename is appended to the error
                    // message. The panel is hidden whether the call succeeds or not.
                    if (objAlsaVel2019.TryImport(
                        cCompanyNumber
                        , cPSRCode
                        , cTagNam
                        , cFileType
                        , objSaveFileDialog.FileName
                        , bCorrectd
                        , out Filename
                        ))
                    {
                        Notifier.fMsgSuccess(StringTable.Get(2103633561));
                    }
                    else
                    {
                        Notifier.fMsgErrorw(StringTable.Get(2103633663) + Filename);
                    }
                    panelView.Visible = false;
                }

            }
        }
    }

    void radButtonClose_Click(object sender, EventArgs e)
    {
        // Hides the section panel only; the list form stays open.
        panelView.Visible = false;
    }

    void ListFilingForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Re-enables actions on every open MainForm2, whichever way this form is closed.
        for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
        {
            MainForm2 mainForm = Application.OpenForms[i] as MainForm2;
            if (mainForm != null)
            {
                mainForm.SetActionsEnabled(true);
            }
        }
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn7 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn8 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
        this.btnCancel = new Telerik.WinControls.UI.RadButton();
        this.btnAdd = new Telerik.WinControls.UI.RadButton();
        this.btnSubmitFilings = new Telerik.WinControls.UI.RadButton();
        this.btnDeletePsr = new Telerik.WinControls.UI.RadButton();
        this.lblLISTFILLINGS = new Telerik.WinControls.UI.RadLabel();
        this.BtnView = new Telerik.WinControls.UI.RadButton();
        this.btnDeclaration = new Telerik.WinControls.UI.RadButton();
        this.panelBottom = new Telerik.WinControls.UI.RadPanel();
        this.btnShowPsrColumn = new Telerik.WinControls.UI.RadButton();
        this.btnNormalRivision = new Telerik.WinControls.UI.RadButton();
        this.RadPanelPSR = new Telerik.WinControls.UI.RadPanel();
        this.RadGridViewPsr = new Telerik.WinControls.UI.RadGridView();
        this.panelView = new Telerik.WinControls.UI.RadPanel();
        this.btnDownload = new Telerik.WinControls.UI.RadButton();
        this.checkBoxPrevFilings = new System.Windows.Forms.CheckBox();
        this.panelxbrl = new System.Windows.Forms.Panel();
        this.checkBoxAuditReport = new System.Windows.Forms.CheckBox();
        this.checkBoxDirectorsReport = new System.Windows.Forms.CheckBox();
        this.checkBoxRemoveProfitandLoss = new System.Windows.Forms.CheckBox();
        this.checkBoxUpfiles = new System.Windows.Forms.CheckBox();
        this.ckbPSRBSFS = new System.Windows.Forms.CheckBox();
        this.checkBoxBalanceSheet = new System.Windows.Forms.CheckBox();
        this.checkBoxStatementofCashFlow = new System.Windows.Forms.CheckBox();
        this.checkBoxProfitLoss = new System.Windows.Forms.CheckBox();
        this.checkBoxGoingConcern = new System.Windows.Forms.CheckBox();
        this.btnClose = new Telerik.WinControls.UI.RadButton();
        this.radBtnUP = new Telerik.WinControls.UI.RadButton();
        this.checkBoxDirector = new System.Windows.Forms.CheckBox();
        this.checkBoxFaRProvision = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnAdd)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnSubmitFilings)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnDeletePsr)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblLISTFILLINGS)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.BtnView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).BeginInit();
        this.panelBottom.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnShowPsrColumn)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnNormalRivision)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadPanelPSR)).BeginInit();
        this.RadPanelPSR.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RadGridViewPsr)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadGridViewPsr.MasterTemplate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelView)).BeginInit();
        this.panelView.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnDownload)).BeginInit();
        this.panelxbrl.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.radBtnUP)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(546, 6);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(59, 24);
        this.btnCancel.TabIndex = 4;
        this.btnCancel.Text = "&Close";
        this.btnCancel.Click += delegate(object sender, System.EventArgs e) {
        this.Close();
        
    }
    ;
        // 
        // btnAdd
        // 
        this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnAdd.Location = new System.Drawing.Point(350, 6);
        this.btnAdd.Name = "btnAdd";
        this.btnAdd.Size = new System.Drawing.Size(59, 24);
        this.btnAdd.TabIndex = 0;
        this.btnAdd.Text = "Add";
        this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
        // 
        // btnSubmitFilings
        // 
        this.btnSubmitFilings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnSubmitFilings.Location = new System.Drawing.Point(415, 6);
        this.btnSubmitFilings.Name = "btnSubmitFilings";
        this.btnSubmitFilings.Size = new System.Drawing.Size(59, 24);
        this.btnSubmitFilings.TabIndex = 2;
        this.btnSubmitFilings.Text = "Edit";
        this.btnSubmitFilings.Click += new System.EventHandler(this.btnSubmitFilings_Click);
        // 
        // btnDeletePsr
        // 
        this.btnDeletePsr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnDeletePsr.Location = new System.Drawing.Point(482, 6);
        this.btnDeletePsr.Name = "btnDeletePsr";
        this.btnDeletePsr.Size = new System.Drawing.Size(59, 24);
        this.btnDeletePsr.TabIndex = 3;
        this.btnDeletePsr.Text = "Remove";
        this.btnDeletePsr.Click += new System.EventHandler(this.btnDeletePsr_Click);
        // 
        // lblLISTFILLINGS
        // 
        this.lblLISTFILLINGS.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblLISTFILLINGS.Location = new System.Drawing.Point(12, 8);
        this.lblLISTFILLINGS.Name = "lblLISTFILLINGS";
        this.lblLISTFILLINGS.Size = new System.Drawing.Size(2, 2);
        this.lblLISTFILLINGS.TabIndex = 12;
        // 
        // BtnView
        // 
        this.BtnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.BtnView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.BtnView.Location = new System.Drawing.Point(692, 6);
        this.BtnView.Name = "BtnView";
        this.BtnView.Size = new System.Drawing.Size(80, 24);
        this.BtnView.TabIndex = 5;
        this.BtnView.Text = "View";
        this.BtnView.Click += new System.EventHandler(this.btnView_Click);
        // 
        // btnDeclaration
        // 
        this.btnDeclaration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnDeclaration.Location = new System.Drawing.Point(612, 6);
        this.btnDeclaration.Name = "btnDeclaration";
        this.btnDeclaration.Size = new System.Drawing.Size(74, 24);
        this.btnDeclaration.Text = "Declaration";
        this.btnDeclaration.Click += new System.EventHandler(this.btnDeclaration_Click);
        // 
        // panelBottom
        // 
        this.panelBottom.Controls.Add(this.btnShowPsrColumn);
        this.panelBottom.Controls.Add(this.btnNormalRivision);
        this.panelBottom.Controls.Add(this.btnAdd);
        this.panelBottom.Controls.Add(this.btnCancel);
        this.panelBottom.Controls.Add(this.BtnView);
        this.panelBottom.Controls.Add(this.btnDeclaration);
        this.panelBottom.Controls.Add(this.btnSubmitFilings);
        this.panelBottom.Controls.Add(this.btnDeletePsr);
        this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelBottom.Location = new System.Drawing.Point(0, 304);
        this.panelBottom.Name = "panelBottom";
        this.panelBottom.Size = new System.Drawing.Size(775, 35);
        this.panelBottom.TabIndex = 0;
        // 
        // btnShowPsrColumn
        // 
        this.btnShowPsrColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnShowPsrColumn.Location = new System.Drawing.Point(165, 6);
        this.btnShowPsrColumn.Name = "btnShowPsrColumn";
        this.btnShowPsrColumn.Size = new System.Drawing.Size(152, 24);
        this.btnShowPsrColumn.TabIndex = 6;
        this.btnShowPsrColumn.Text = "&SHOW COLUMN";
        this.btnShowPsrColumn.Click += new System.EventHandler(this.btnShowPsrColumn_Click);
        // 
        // btnNormalRivision
        // 
        this.btnNormalRivision.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnNormalRivision.Location = new System.Drawing.Point(7, 6);
        this.btnNormalRivision.Name = "btnNormalRivision";
        this.btnNormalRivision.Size = new System.Drawing.Size(152, 24);
        this.btnNormalRivision.TabIndex = 1;
        this.btnNormalRivision.Text = "NORMAL UPLOAD";
        this.btnNormalRivision.Click += new System.EventHandler(this.btnShowPsrColumn_Click);
        // 
        // RadPanelPSR
        // 
        this.RadPanelPSR.Controls.Add(this.RadGridViewPsr);
        this.RadPanelPSR.Dock = System.Windows.Forms.DockStyle.Fill;
        this.RadPanelPSR.Location = new System.Drawing.Point(0, 0);
        this.RadPanelPSR.Name = "RadPanelPSR";
        this.RadPanelPSR.Size = new System.Drawing.Size(775, 304);
        this.RadPanelPSR.TabIndex = 16;
        // 
        // RadGridViewPsr
        // 
        this.RadGridViewPsr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
        this.RadGridViewPsr.Cursor = System.Windows.Forms.Cursors.Default;
        this.RadGridViewPsr.Dock = System.Windows.Forms.DockStyle.Fill;
        this.RadGridViewPsr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        this.RadGridViewPsr.ForeColor = System.Drawing.Color.Black;
        this.RadGridViewPsr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.RadGridViewPsr.Location = new System.Drawing.Point(0, 0);
        // 
        // 
        // 
        this.RadGridViewPsr.MasterTemplate.AllowAddNewRow = false;
        this.RadGridViewPsr.MasterTemplate.AllowColumnChooser = false;
        this.RadGridViewPsr.MasterTemplate.AllowColumnReorder = false;
        this.RadGridViewPsr.MasterTemplate.AllowDeleteRow = false;
        this.RadGridViewPsr.MasterTemplate.AllowDragToGroup = false;
        this.RadGridViewPsr.MasterTemplate.AllowEditRow = false;
        this.RadGridViewPsr.MasterTemplate.AllowRowReorder = true;
        this.RadGridViewPsr.MasterTemplate.AllowRowResize = false;
        this.RadGridViewPsr.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
        gridViewTextBoxColumn1.FieldName = "PSR_Number";
        gridViewTextBoxColumn1.HeaderText = "ID Number";
        gridViewTextBoxColumn1.Name = "PSR_Number";
        gridViewTextBoxColumn1.ReadOnly = true;
        gridViewTextBoxColumn1.Width = 123;
        gridViewTextBoxColumn2.AllowGroup = false;
        gridViewTextBoxColumn2.EnableExpressionEditor = false;
        gridViewTextBoxColumn2.FieldName = "CompanyName";
        gridViewTextBoxColumn2.HeaderText = "Company Name";
        gridViewTextBoxColumn2.Name = "CompanyName";
        gridViewTextBoxColumn2.ReadOnly = true;
        gridViewTextBoxColumn2.Width = 283;
        gridViewTextBoxColumn3.AllowGroup = false;
        gridViewTextBoxColumn3.EnableExpressionEditor = false;
        gridViewTextBoxColumn3.FieldName = "FinancialPeriod";
        gridViewTextBoxColumn3.HeaderText = "Financial Year";
        gridViewTextBoxColumn3.Name = "FinancialPeriod";
        gridViewTextBoxColumn3.ReadOnly = true;
        gridViewTextBoxColumn3.Width = 155;
        gridViewTextBoxColumn4.AllowGroup = false;
        gridViewTextBoxColumn4.EnableExpressionEditor = false;
        gridViewTextBoxColumn4.FieldName = "AccountingSoftware";
        gridViewTextBoxColumn4.HeaderText = "Accounting Software";
        gridViewTextBoxColumn4.Name = "AccountingSoftware";
        gridViewTextBoxColumn4.ReadOnly = true;
        gridViewTextBoxColumn4.Width = 129;
        gridViewTextBoxColumn5.AllowGroup = false;
        gridViewTextBoxColumn5.EnableExpressionEditor = false;
        gridViewTextBoxColumn5.FieldName = "IXBRLId";
        gridViewTextBoxColumn5.HeaderText = "IXBRLId";
        gridViewTextBoxColumn5.IsVisible = false;
        gridViewTextBoxColumn5.Name = "IXBRLId";
        gridViewTextBoxColumn5.ReadOnly = true;
        gridViewTextBoxColumn5.Width = 100;
        gridViewTextBoxColumn6.AllowGroup = false;
        gridViewTextBoxColumn6.EnableExpressionEditor = false;
        gridViewTextBoxColumn6.FieldName = "PSRCode";
        gridViewTextBoxColumn6.HeaderText = "PSRCode";
        gridViewTextBoxColumn6.IsVisible = false;
        gridViewTextBoxColumn6.Name = "PSRCode";
        gridViewTextBoxColumn6.ReadOnly = true;
        gridViewTextBoxColumn6.Width = 80;
        gridViewTextBoxColumn7.EnableExpressionEditor = false;
        gridViewTextBoxColumn7.FieldName = "CompanyNumber";
        gridViewTextBoxColumn7.HeaderText = "CompanyNumber";
        gridViewTextBoxColumn7.IsVisible = false;
        gridViewTextBoxColumn7.Name = "CompanyNumber";
        gridViewTextBoxColumn7.ReadOnly = true;
        gridViewTextBoxColumn8.EnableExpressionEditor = false;
        gridViewTextBoxColumn8.FieldName = "AccountingSoftwareVersion";
        gridViewTextBoxColumn8.HeaderText = "Accounting Software Version";
        gridViewTextBoxColumn8.Name = "AccountingSoftwareVersion";
        gridViewTextBoxColumn8.Width = 88;
        this.RadGridViewPsr.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
        gridViewTextBoxColumn1,
        gridViewTextBoxColumn2,
        gridViewTextBoxColumn3,
        gridViewTextBoxColumn4,
        gridViewTextBoxColumn5,
        gridViewTextBoxColumn6,
        gridViewTextBoxColumn7,
        gridViewTextBoxColumn8});
        this.RadGridViewPsr.MasterTemplate.EnableGrouping = false;
        this.RadGridViewPsr.MasterTemplate.EnableSorting = false;
        this.RadGridViewPsr.MasterTemplate.ShowFilteringRow = false;
        this.RadGridViewPsr.MasterTemplate.ShowRowHeaderColumn = false;
        this.RadGridViewPsr.Name = "RadGridViewPsr";
        this.RadGridViewPsr.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.RadGridViewPsr.RootElement.ForeColor = System.Drawing.Color.Black;
        this.RadGridViewPsr.ShowGroupPanel = false;
        this.RadGridViewPsr.Size = new System.Drawing.Size(775, 304);
        this.RadGridViewPsr.TabIndex = 0;
        this.RadGridViewPsr.Text = "radGridView1";
        this.RadGridViewPsr.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.RadGridViewPsr_CellDoubleClick);
        // 
        // panelView
        // 
        this.panelView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.panelView.BackColor = System.Drawing.Color.Cornsilk;
        this.panelView.Controls.Add(this.btnDownload);
        this.panelView.Controls.Add(this.checkBoxPrevFilings);
        this.panelView.Controls.Add(this.panelxbrl);
        this.panelView.Controls.Add(this.btnClose);
        this.panelView.Controls.Add(this.radBtnUP);
        this.panelView.Location = new System.Drawing.Point(7, 49);
        this.panelView.Name = "panelView";
        this.panelView.Size = new System.Drawing.Size(340, 257);
        this.panelView.TabIndex = 17;
        this.panelView.Visible = false;
        ((Telerik.WinControls.Primitives.BorderPrimitive)(this.panelView.GetChildAt(0).GetChildAt(1))).Width = 2F;
        // 
        // btnDownload
        // 
        this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
        this.btnDownload.Location = new System.Drawing.Point(207, 227);
        this.btnDownload.Name = "btnDownload";
        this.btnDownload.Size = new System.Drawing.Size(59, 24);
        this.btnDownload.TabIndex = 9;
        this.btnDownload.Text = "Download";
        this.btnDownload.Visible = false;
        this.btnDownload.Click += new System.EventHandler(this.btnDownloadPSR_Click);
        // 
        // checkBoxPrevFilings
        // 
        this.checkBoxPrevFilings.AutoSize = true;
        this.checkBoxPrevFilings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
        this.checkBoxPrevFilings.ForeColor = System.Drawing.Color.Red;
        this.checkBoxPrevFilings.Location = new System.Drawing.Point(18, 206);
        this.checkBoxPrevFilings.Name = "checkBoxPrevFilings";
        this.checkBoxPrevFilings.Size = new System.Drawing.Size(246, 17);
        this.checkBoxPrevFilings.TabIndex = 7;
        this.checkBoxPrevFilings.Text = "Select to Change Client-Side Charges";
        this.checkBoxPrevFilings.UseVisualStyleBackColor = true;
        // 
        // panelxbrl
        // 
        this.panelxbrl.AutoScroll = true;
        this.panelxbrl.BackColor = System.Drawing.Color.Transparent;
        this.panelxbrl.Controls.Add(this.checkBoxFaRProvision);
        this.panelxbrl.Controls.Add(this.checkBoxDirector);
        this.panelxbrl.Controls.Add(this.checkBoxAuditReport);
        this.panelxbrl.Controls.Add(this.checkBoxDirectorsReport);
        this.panelxbrl.Controls.Add(this.checkBoxRemoveProfitandLoss);
        this.panelxbrl.Controls.Add(this.checkBoxUpfiles);
        this.panelxbrl.Controls.Add(this.ckbPSRBSFS);
        this.panelxbrl.Controls.Add(this.checkBoxBalanceSheet);
        this.panelxbrl.Controls.Add(this.checkBoxStatementofCashFlow);
        this.panelxbrl.Controls.Add(this.checkBoxProfitLoss);
        this.panelxbrl.Controls.Add(this.checkBoxGoingConcern);
        this.panelxbrl.Location = new System.Drawing.Point(15, 16);
        this.panelxbrl.Name = "panelxbrl";
        this.panelxbrl.Size = new System.Drawing.Size(314, 178);
        this.panelxbrl.TabIndex = 8;
        // 
        // checkBoxAuditReport
        // 
        this.checkBoxAuditReport.AutoSize = true;
        this.checkBoxAuditReport.Checked = true;
        this.checkBoxAuditReport.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxAuditReport.Location = new System.Drawing.Point(3, 179);
        this.checkBoxAuditReport.Name = "checkBoxAuditReport";
        this.checkBoxAuditReport.Size = new System.Drawing.Size(196, 17);
        this.checkBoxAuditReport.TabIndex = 10;
        this.checkBoxAuditReport.Text = "Audit Report";
        this.checkBoxAuditReport.UseVisualStyleBackColor = true;
        // 
        // checkBoxDirectorsReport
        // 
        this.checkBoxDirectorsReport.AutoSize = true;
        this.checkBoxDirectorsReport.Checked = true;
        this.checkBoxDirectorsReport.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxDirectorsReport.Location = new System.Drawing.Point(3, 157);
        this.checkBoxDirectorsReport.Name = "checkBoxDirectorsReport";
        this.checkBoxDirectorsReport.Size = new System.Drawing.Size(234, 17);
        this.checkBoxDirectorsReport.TabIndex = 9;
        this.checkBoxDirectorsReport.Text = "Directors Report";
        this.checkBoxDirectorsReport.UseVisualStyleBackColor = true;
        // 
        // checkBoxRemoveProfitandLoss
        // 
        this.checkBoxRemoveProfitandLoss.AutoSize = true;
        this.checkBoxRemoveProfitandLoss.Checked = true;
        this.checkBoxRemoveProfitandLoss.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxRemoveProfitandLoss.Location = new System.Drawing.Point(3, 135);
        this.checkBoxRemoveProfitandLoss.Name = "checkBoxRemoveProfitandLoss";
        this.checkBoxRemoveProfitandLoss.Size = new System.Drawing.Size(181, 17);
        this.checkBoxRemoveProfitandLoss.TabIndex = 8;
        this.checkBoxRemoveProfitandLoss.Text = "Include the Revised Profit and Loss Data";
        this.checkBoxRemoveProfitandLoss.UseVisualStyleBackColor = true;
        // 
        // checkBoxUpfiles
        // 
        this.checkBoxUpfiles.AutoSize = true;
        this.checkBoxUpfiles.Checked = true;
        this.checkBoxUpfiles.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxUpfiles.Location = new System.Drawing.Point(3, 113);
        this.checkBoxUpfiles.Name = "checkBoxUpfiles";
        this.checkBoxUpfiles.Size = new System.Drawing.Size(230, 17);
        this.checkBoxUpfiles.TabIndex = 7;
        this.checkBoxUpfiles.Text = "Upload XBRL Data (.txt files)";
        this.checkBoxUpfiles.UseVisualStyleBackColor = true;
        // 
        // ckbPSRBSFS
        // 
        this.ckbPSRBSFS.AutoSize = true;
        this.ckbPSRBSFS.Checked = true;
        this.ckbPSRBSFS.CheckState = System.Windows.Forms.CheckState.Checked;
        this.ckbPSRBSFS.Location = new System.Drawing.Point(3, 3);
        this.ckbPSRBSFS.Name = "ckbPSRBSFS";
        this.ckbPSRBSFS.Size = new System.Drawing.Size(233, 17);
        this.ckbPSRBSFS.TabIndex = 1;
        this.ckbPSRBSFS.Text = "Include the Revised Balance Sheet Data";
        this.ckbPSRBSFS.UseVisualStyleBackColor = true;
        // 
        // checkBoxBalanceSheet
        // 
        this.checkBoxBalanceSheet.AutoSize = true;
        this.checkBoxBalanceSheet.Checked = true;
        this.checkBoxBalanceSheet.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxBalanceSheet.Location = new System.Drawing.Point(3, 25);
        this.checkBoxBalanceSheet.Name = "checkBoxBalanceSheet";
        this.checkBoxBalanceSheet.Size = new System.Drawing.Size(176, 17);
        this.checkBoxBalanceSheet.TabIndex = 0;
        this.checkBoxBalanceSheet.Text = "New Balance Sheet Data";
        this.checkBoxBalanceSheet.UseVisualStyleBackColor = true;
        // 
        // checkBoxStatementofCashFlow
        // 
        this.checkBoxStatementofCashFlow.AutoSize = true;
        this.checkBoxStatementofCashFlow.Checked = true;
        this.checkBoxStatementofCashFlow.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxStatementofCashFlow.Location = new System.Drawing.Point(3, 91);
        this.checkBoxStatementofCashFlow.Name = "checkBoxStatementofCashFlow";
        this.checkBoxStatementofCashFlow.Size = new System.Drawing.Size(228, 17);
        this.checkBoxStatementofCashFlow.TabIndex = 6;
        this.checkBoxStatementofCashFlow.Text = "Statement of cash flow";
        this.checkBoxStatementofCashFlow.UseVisualStyleBackColor = true;
        // 
        // checkBoxProfitLoss
        // 
        this.checkBoxProfitLoss.AutoSize = true;
        this.checkBoxProfitLoss.Checked = true;
        this.checkBoxProfitLoss.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxProfitLoss.Location = new System.Drawing.Point(3, 47);
        this.checkBoxProfitLoss.Name = "checkBoxProfitLoss";
        this.checkBoxProfitLoss.Size = new System.Drawing.Size(185, 17);
        this.checkBoxProfitLoss.TabIndex = 2;
        this.checkBoxProfitLoss.Text = "New Profit and Loss Data";
        this.checkBoxProfitLoss.UseVisualStyleBackColor = true;
        // 
        // checkBoxGoingConcern
        // 
        this.checkBoxGoingConcern.AutoSize = true;
        this.checkBoxGoingConcern.Checked = true;
        this.checkBoxGoingConcern.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxGoingConcern.Location = new System.Drawing.Point(3, 69);
        this.checkBoxGoingConcern.Name = "checkBoxGoingConcern";
        this.checkBoxGoingConcern.Size = new System.Drawing.Size(195, 17);
        this.checkBoxGoingConcern.TabIndex = 5;
        this.checkBoxGoingConcern.Text = "Going concern and basis of preparation";
        this.checkBoxGoingConcern.UseVisualStyleBackColor = true;
        // 
        // btnClose
        // 
        this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnClose.Location = new System.Drawing.Point(270, 227);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(59, 24);
        this.btnClose.TabIndex = 4;
        this.btnClose.Text = "&Close ";
        this.btnClose.Click += new System.EventHandler(this.radButtonClose_Click);
        // 
        // radBtnUP
        // 
        this.radBtnUP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.radBtnUP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
        this.radBtnUP.Location = new System.Drawing.Point(207, 227);
        this.radBtnUP.Name = "radBtnUP";
        this.radBtnUP.Size = new System.Drawing.Size(59, 24);
        this.radBtnUP.TabIndex = 3;
        this.radBtnUP.Text = "Upload";
        this.radBtnUP.Visible = false;
        this.radBtnUP.Click += new System.EventHandler(this.btnUpFile_Click);
        // 
        // checkBoxDirector
        // 
        this.checkBoxDirector.AutoSize = true;
        this.checkBoxDirector.Checked = true;
        this.checkBoxDirector.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxDirector.Location = new System.Drawing.Point(3, 201);
        this.checkBoxDirector.Name = "checkBoxDirector";
        this.checkBoxDirector.Size = new System.Drawing.Size(199, 17);
        this.checkBoxDirector.TabIndex = 11;
        this.checkBoxDirector.Text = "Take the Director from Client";
        this.checkBoxDirector.UseVisualStyleBackColor = true;
        // 
        // checkBoxFaRProvision
        // 
        this.checkBoxFaRProvision.AutoSize = true;
        this.checkBoxFaRProvision.Checked = true;
        this.checkBoxFaRProvision.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxFaRProvision.Location = new System.Drawing.Point(3, 224);
        this.checkBoxFaRProvision.Name = "checkBoxFaRProvision";
        this.checkBoxFaRProvision.Size = new System.Drawing.Size(222, 17);
        this.checkBoxFaRProvision.TabIndex = 12;
        this.checkBoxFaRProvision.Text = "Fixed asset depreciation";
        this.checkBoxFaRProvision.UseVisualStyleBackColor = true;
        // 
        // RecordBrowserForm
        // 
        this.AcceptButton = this.btnAdd;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(775, 339);
        this.Controls.Add(this.panelView);
        this.Controls.Add(this.RadPanelPSR);
        this.Controls.Add(this.panelBottom);
        this.Controls.Add(this.lblLISTFILLINGS);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimizeBox = false;
        this.Name = "RecordBrowserForm";
        // 
        // 
        // 
        this.RootElement.ApplyShapeToControl = true;
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Select Submitted Filings";
        this.Load += new System.EventHandler(this.ListFilingForm_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListFilingForm_FormClosing);
        ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnAdd)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnSubmitFilings)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnDeletePsr)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lblLISTFILLINGS)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.BtnView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelBottom)).EndInit();
        this.panelBottom.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.btnShowPsrColumn)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.btnNormalRivision)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadPanelPSR)).EndInit();
        this.RadPanelPSR.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.RadGridViewPsr.MasterTemplate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RadGridViewPsr)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.panelView)).EndInit();
        this.panelView.ResumeLayout(false);
        this.panelView.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnDownload)).EndInit();
        this.panelxbrl.ResumeLayout(false);
        this.panelxbrl.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.radBtnUP)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    System.ComponentModel.IContainer components;
    Telerik.WinControls.UI.RadButton btnCancel;
    Telerik.WinControls.UI.RadButton btnAdd;
    Telerik.WinControls.UI.RadButton btnSubmitFilings;
    Telerik.WinControls.UI.RadButton btnDeletePsr;
    Telerik.WinControls.UI.RadLabel lblLISTFILLINGS;
    Telerik.WinControls.UI.RadButton BtnView;
    Telerik.WinControls.UI.RadButton btnDeclaration;
    Telerik.WinControls.UI.RadPanel panelBottom;
    Telerik.WinControls.UI.RadPanel RadPanelPSR;
    /// <summary>
    /// Hidden bound columns such as PSRCode and CompanyNumber supply the values the handlers read
    /// from the current row.
    /// </summary>
    Telerik.WinControls.UI.RadGridView RadGridViewPsr;
    /// <summary>
    /// Wired to the same click handler as btnShowPsrColumn and told apart from it only by Name.
    /// </summary>
    Telerik.WinControls.UI.RadButton btnNormalRivision;
    Telerik.WinControls.UI.RadPanel panelView;
    System.Windows.Forms.CheckBox checkBoxProfitLoss;
    System.Windows.Forms.CheckBox ckbPSRBSFS;
    System.Windows.Forms.CheckBox checkBoxBalanceSheet;
    Telerik.WinControls.UI.RadButton btnClose;
    /// <summary>
    /// Placed at the same position as btnDownload, so btnShowPsrColumn_Click makes only one of the
    /// two visible at a time.
    /// </summary>
    Telerik.WinControls.UI.RadButton radBtnUP;
    System.Windows.Forms.CheckBox checkBoxStatementofCashFlow;
    System.Windows.Forms.CheckBox checkBoxGoingConcern;
    /// <summary>
    /// Its checked state drives the builder's Preview setting and the extra confirmation in the
    /// upload handler.
    /// </summary>
    System.Windows.Forms.CheckBox checkBoxPrevFilings;
    /// <summary>
    /// Holds all section checkboxes and is hidden in the compact layout, leaving only the
    /// previous-filings box.
    /// </summary>
    System.Windows.Forms.Panel panelxbrl;
    System.Windows.Forms.CheckBox checkBoxUpfiles;
    Telerik.WinControls.UI.RadButton btnDownload;
    Telerik.WinControls.UI.RadButton btnShowPsrColumn;
    System.Windows.Forms.CheckBox checkBoxRemoveProfitandLoss;
    System.Windows.Forms.CheckBox checkBoxAuditReport;
    System.Windows.Forms.CheckBox checkBoxDirectorsReport;
    System.Windows.Forms.CheckBox checkBoxDirector;
    System.Windows.Forms.CheckBox checkBoxFaRProvision;
}
