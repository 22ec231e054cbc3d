public sealed partial class ExportDialog2 : Telerik.WinControls.UI.RadForm
{
    /// <summary>
    /// Mode value set by the caller through SetMode. The Load handler compares it with one table
    /// string to load a stored record, and okButtonClick compares it with that value and one other
    /// to choose between updateAction and newAction.
    /// </summary>
    private string FormAction;
    /// <summary>
    /// Id of the record being created or edited. okButtonClick replaces it with a fresh Guid in new
    /// mode before anything is written, so newAction and insertAction share the same id.
    /// </summary>
    private string FileID;
    /// <summary>
    /// Code passed in through SetCode and spliced into the queries in initCbx, targetVerify,
    /// newAction and updateAction.
    /// </summary>
    private string CompanyId;

    /// <summary>
    /// Provider created once per dialog instance, before the constructor body runs, and shared by
    /// every query and command below.
    /// </summary>
    private IDatabase db = ProviderFactory.CreateProvider();

    /// <summary>
    /// Text read from the first row of the query in initCbx. It stays empty until initCbx has run,
    /// so updateTarget builds upload names without it if called earlier.
    /// </summary>
    private string NetworkSetUp = string.Empty;

    /// <summary>
    /// The caller is expected to call SetMode, SetRecordId and SetCode before the dialog is shown,
    /// because the Load handler reads all three through initCbx, loadRecord and refreshButton2func.
    /// </summary>
    public ExportDialog2()
    {
        // Must come first, since the msg panel and every control used below are created here.
        InitializeComponent();
        // The msg panel with the message text and its file picker is only shown for one account
        // value. For that account the form gets a fixed height of 684.
        if (AppSettingsStore.GetAccount() == StringTable.Get(2103692837))
        {
            this.msg.Visible = true;
            this.Height = 684;
        }
        else
        {
            this.msg.Visible = false;
            // For other accounts the hidden panel's height (43 in the designer) is taken off the
            // form, so the bottom-docked button panel moves up and leaves no empty band.
            this.Height -= this.msg.Height;
        }
    }

    public string GetMode()
    {
        return FormAction;
    }

    public void SetMode(string data)
    {
        FormAction = data;
    }

    public string GetRecordId()
    {
        return FileID;
    }

    public void SetRecordId(string data)
    {
        FileID = data;
    }

    public string GetCode()
    {
        return CompanyId;
    }

    public void SetCode(string data)
    {
        CompanyId = data;
    }

    /// <summary>
    /// Lets the user pick a file for the message text box. The chosen full path later has to pass
    /// the file-exists check in targetVerify.
    /// </summary>
    private void removeButtonClick(object sender, System.EventArgs e)
    {
        System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
        ofd.Title = StringTable.Get(2103600423);
        // Opens in the program's own folder, the same folder targetVerify uses to resolve names
        // that lack the path marker.
        ofd.InitialDirectory = System.Windows.Forms.Application.StartupPath;
        ofd.Filter = StringTable.Get(2103600446);
        // FilterIndex is 1-based, so this preselects the second filter pair of the filter string.
        ofd.FilterIndex = 2;
        ofd.RestoreDirectory = true;
        if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            msgText.Text = ofd.FileName;
        }

        // Brings the dialog back to the front after the file dialog closes. browseButton does the
        // same after its folder picker.
        this.BringToFront();
        this.Activate();
    }

    /// <summary>
    /// Fills every list on the form and derives the default upload name and output path. It is
    /// called from the Load handler before the license checks call updateTarget and before
    /// refreshButton2func. It assumes the code query returns at least one row, because it reads
    /// Rows[0] without checking the count.
    /// </summary>
    private void initCbx()
    {
        string strSQL = string.Empty;
        // Each list binds to a queried table through its own display and value columns.
        strSQL = StringTable.Get(2103692868);
        System.Data.DataTable typeTable = this.db.QueryTable(strSQL);
        this.trasDropDownList.DisplayMember = StringTable.Get(2103692968);
        this.trasDropDownList.ValueMember = StringTable.Get(2103692991);
        this.trasDropDownList.DataSource = typeTable;
        strSQL = StringTable.Get(2103692945);
        System.Data.DataTable languageTable = this.db.QueryTable(strSQL);
        this.languageDropDownList.DisplayMember = StringTable.Get(2103618092);
        this.languageDropDownList.ValueMember = StringTable.Get(2103631855);
        this.languageDropDownList.DataSource = languageTable;
        strSQL = StringTable.Get(2103691572);
        System.Data.DataTable reportTypeTable = this.db.QueryTable(strSQL);
        // Three fixed entries are inserted at positions 0, 1 and 2 ahead of the queried rows,
        // carrying the values 100, 0 and 2 in that order. This way they always head the list
        // whatever the query returns.
        System.Data.DataRow row = reportTypeTable.NewRow();
        row[StringTable.Get(2103628603)] = StringTable.Get(2103691633);
        row[StringTable.Get(2103628574)] = 100;
        reportTypeTable.Rows.InsertAt(row, 0);
        row = reportTypeTable.NewRow();
        row[StringTable.Get(2103628603)] = StringTable.Get(2103628657);
        row[StringTable.Get(2103628574)] = 0;
        reportTypeTable.Rows.InsertAt(row, 1);
        row = reportTypeTable.NewRow();
        row[StringTable.Get(2103628603)] = StringTable.Get(2103628624);
        row[StringTable.Get(2103628574)] = 2;
        reportTypeTable.Rows.InsertAt(row, 2);
        this.reportTypeDropDownList.DisplayMember = StringTable.Get(2103618066);
        this.reportTypeDropDownList.ValueMember = StringTable.Get(2103631367);
        this.reportTypeDropDownList.DataSource = reportTypeTable;
        // Preselects the entry whose value matches a fixed table string. The Load handler
        // overrides it in edit mode with the stored value.
        this.reportTypeDropDownList.SelectedValue = StringTable.Get(2103624128);
        // These lists hold plain items rather than bound rows. Each one starts at index 0, which
        // newAction and updateAction rely on when they read SelectedItem.Text.
        this.filterDropDown1.Items.Add(StringTable.Get(2103584712));
        this.filterDropDown1.Items.Add(StringTable.Get(2103691645));
        this.filterDropDown1.SelectedIndex = 0;
        this.sideDropDown2.Items.Add(StringTable.Get(2103619328));
        this.sideDropDown2.Items.Add(StringTable.Get(2103618690));
        this.sideDropDown2.SelectedIndex = 0;
        this.sideDropDown3.Items.Add(StringTable.Get(2103619127));
        this.sideDropDown3.Items.Add(StringTable.Get(2103619472));
        this.sideDropDown3.SelectedIndex = 0;
        this.filterDropDown2.Items.Add(StringTable.Get(2103578438));
        this.filterDropDown2.Items.Add(StringTable.Get(2103578603));
        this.filterDropDown2.Items.Add(StringTable.Get(2103619238));
        this.filterDropDown2.SelectedIndex = 0;
        this.filterDropDown3.Items.Add(StringTable.Get(2103631839));
        this.filterDropDown3.Items.Add(StringTable.Get(2103631402));
        this.filterDropDown3.Items.Add(StringTable.Get(2103628860));
        this.filterDropDown3.Items.Add(StringTable.Get(2103631419));
        this.filterDropDown3.Items.Add(StringTable.Get(2103628924));
        this.filterDropDown3.Items.Add(StringTable.Get(2103628974));
        this.filterDropDown3.Items.Add(StringTable.Get(2103628948));
        this.filterDropDown3.SelectedIndex = 0;

        // Looks up the row for the current code. Its columns supply NetworkSetUp, the path segment
        // and the default transfer and language selections.
        strSQL = StringTable.Get(2103691602) + this.GetCode() + StringTable.Get(2103599985);
        System.Data.DataTable dt = this.db.QueryTable(strSQL);
        NetworkSetUp = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103631704)]).Trim();
        // Same upload-name rules as updateTarget: "from year", "to year" and NetworkSetUp,
        // followed by one of two suffixes for fact and pro and no suffix for q. With none of the
        // three checked, the text is left unchanged.
        if (this.factButton.Checked)
        {
            object[] parts = new object[7];
            parts[0] = StringTable.Get(2103691648);
            parts[1] = AppSettingsStore.GetStartDate().Year;
            parts[2] = StringTable.Get(2103601459);
            parts[3] = AppSettingsStore.GetEndDate().Year;
            parts[4] = StringTable.Get(2103575724);
            parts[5] = NetworkSetUp;
            parts[6] = StringTable.Get(2103691662);
            this.uploadNameText.Text = string.Concat(parts).Trim();
        }
        else if (this.qButton.Checked)
        {
            object[] parts = new object[6];
            parts[0] = StringTable.Get(2103691648);
            parts[1] = AppSettingsStore.GetStartDate().Year;
            parts[2] = StringTable.Get(2103601459);
            parts[3] = AppSettingsStore.GetEndDate().Year;
            parts[4] = StringTable.Get(2103575724);
            parts[5] = NetworkSetUp;
            this.uploadNameText.Text = string.Concat(parts).Trim();
        }
        else if (this.proButton.Checked)
        {
            object[] parts = new object[7];
            parts[0] = StringTable.Get(2103691648);
            parts[1] = AppSettingsStore.GetStartDate().Year;
            parts[2] = StringTable.Get(2103601459);
            parts[3] = AppSettingsStore.GetEndDate().Year;
            parts[4] = StringTable.Get(2103575724);
            parts[5] = NetworkSetUp;
            parts[6] = StringTable.Get(2103691672);
            this.uploadNameText.Text = string.Concat(parts).Trim();
        }

        // The default output folder joins a prefix, a column of the code row and the start and end
        // years. cleanPath then drops characters that are invalid in file names.
        object[] pathParts = new object[6];
        pathParts[0] = StringTable.Get(2103691759);
        pathParts[1] = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103621010)]);
        pathParts[2] = StringTable.Get(2103691723);
        pathParts[3] = AppSettingsStore.GetStartDate().Year;
        pathParts[4] = StringTable.Get(2103601459);
        pathParts[5] = AppSettingsStore.GetEndDate().Year;
        this.pathText.Text = this.cleanPath(string.Concat(pathParts));
        // Defaults taken from the code row. In edit mode the Load handler sets these lists again
        // afterwards from the stored record.
        this.trasDropDownList.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103692853)]);
        this.languageDropDownList.SelectedValue = ValueConverter.ToText(dt.Rows[0][StringTable.Get(2103631668)]);
    }

    /// <summary>
    /// Removes every character that GetInvalidFileNameChars reports, except backslash and colon, so
    /// a drive and folder path survives. For example, on Windows "C:\Out\a*b?|c" becomes
    /// "C:\Out\abc". Forward slashes are removed as well.
    /// </summary>
    private string cleanPath(string path)
    {
        char[] invalidChars = System.IO.Path.GetInvalidFileNameChars();
        for (int i = 0; i < invalidChars.Length; i++)
        {
            // Keeping backslash and colon is what lets a whole directory path, rather than a
            // single file name, pass through this filter.
            if (invalidChars[i] != '\\' && invalidChars[i] != ':')
            {
                path = path.Replace(invalidChars[i].ToString(), string.Empty);
            }
        }

        return path;
    }

    /// <summary>
    /// Saves the dialog in this order: validate, ensure the output folder, write the main record,
    /// then rewrite the selected grid rows, and finally close.
    /// </summary>
    private void okButtonClick(object sender, System.EventArgs e)
    {
        // When validation fails, nothing is written and the dialog stays open; targetVerify has
        // already shown the reason.
        if (!this.targetVerify())
        {
            return;
        }

        string strPath;
        // Any exception from cleaning the path or creating the folder is caught and ignored, so
        // saving goes on even when the folder could not be created.
        try
        {
            strPath = this.cleanPath(this.pathText.Text).Replace('\\', System.IO.Path.DirectorySeparatorChar);
            if (!System.IO.Directory.Exists(strPath))
            {
                System.IO.Directory.CreateDirectory(strPath);
            }
        }
        catch
        {
        }

        // In new mode the record id is replaced before newAction runs, so the main row and the
        // rows written by insertAction share this Guid.
        if (GetMode() == StringTable.Get(2103592057))
        {
            this.SetRecordId(System.Guid.NewGuid().ToString());
        }

        bool blnUpdate = false;
        if (GetMode() == StringTable.Get(2103592057))
        {
            blnUpdate = this.newAction();
        }
        else if (GetMode() == StringTable.Get(2103592127))
        {
            blnUpdate = this.updateAction();
        }

        // newAction and updateAction return true when the provider's GetConnectionString() is not
        // empty. In that case that text is shown as an error, and the dialog returns before
        // insertAction and Close.
        if (blnUpdate)
        {
            Notifier.ShowError(this.db.GetConnectionString());
            return;
        }

        // Runs in both modes; it first removes the rows already linked to this record id.
        this.insertAction();
        // The confirmation message is only shown when the fact option is selected; the dialog
        // closes either way.
        if (factButton.Checked)
        {
            Notifier.ShowInfo(StringTable.Get(2103691728));
        }

        this.Close();
    }

    /// <summary>
    /// Runs the checks in a fixed order and stops at the first failure, after showing its message.
    /// Only the last check queries the database.
    /// </summary>
    private bool targetVerify()
    {
        // The end date must be strictly later than the start date. With both set to the same day
        // and time, the check fails.
        if (periodDateTime2.Value <= periodDateTime1.Value)
        {
            Notifier.ShowError(StringTable.Get(2103691447));
            return false;
        }

        if (uploadNameText.Text == string.Empty)
        {
            Notifier.ShowError(StringTable.Get(2103691493));
            return false;
        }

        if (msgText.Text == string.Empty)
        {
            Notifier.ShowError(StringTable.Get(2103691467));
            return false;
        }

        System.DateTime st = this.periodDateTime1.Value;
        // Both years must be 1980 or later. The designer's MinDate of tick 0 would otherwise allow
        // earlier dates.
        if (st.Year < 1980 || this.periodDateTime2.Value.Year < 1980)
        {
            Notifier.ShowError(StringTable.Get(2103692079));
            return false;
        }

        // Empty text was already rejected above, so the else branch only catches text made of
        // whitespace, such as "   ".
        if (this.msgText.Text.Trim() != string.Empty)
        {
            // Text that contains the marker string is checked as a full path. Any other text is
            // looked up under the startup folder, joined by a separator string.
            if (this.msgText.Text.Contains(StringTable.Get(2103631719)))
            {
                if (!System.IO.File.Exists(this.msgText.Text))
                {
                    Notifier.ShowInfo(StringTable.Get(2103692056));
                    return false;
                }
            }
            else if (
                !System.IO.File.Exists(
                    System.Windows.Forms.Application.StartupPath + StringTable.Get(2103631726) + this.msgText.Text))
            {
                Notifier.ShowInfo(StringTable.Get(2103692056));
                return false;
            }
        }
        else
        {
            // Reached only for whitespace-only text, as noted above.
            Notifier.ShowError(StringTable.Get(2103692102));
            return false;
        }

        // At least one grid row must have its check column set. The loop reads the bound
        // DataRowView of every row, not the cell value.
        bool blnCheck = false;
        for (int i = 0; i < this.resultGridView.Rows.Count; i++)
        {
            System.Data.DataRowView drv = this.resultGridView.Rows[i].DataBoundItem as System.Data.DataRowView;
            if (ValueConverter.ToBool(drv[StringTable.Get(2103689796)]))
            {
                blnCheck = true;
            }
        }

        if (!blnCheck)
        {
            Notifier.ShowError(StringTable.Get(2103692204));
            return false;
        }

        // Looks for another record with the same upload name under the same code, leaving out the
        // current record id. Any match blocks saving.
        string[] parts = new string[7];
        parts[0] = StringTable.Get(2103692174);
        parts[1] = ValueConverter.ToSqlText(this.uploadNameText.Text);
        parts[2] = StringTable.Get(2103692237);
        parts[3] = this.GetCode();
        parts[4] = StringTable.Get(2103691812);
        parts[5] = this.GetRecordId();
        parts[6] = StringTable.Get(2103599985);
        string strSQL = string.Concat(parts);
        if (this.db.QueryTable(strSQL).Rows.Count > 0)
        {
            Notifier.ShowError(StringTable.Get(2103691783));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes the main record in new mode as one statement joined from 41 pieces, with table
    /// strings between the values. It returns the provider's error flag, as described in
    /// okButtonClick.
    /// </summary>
    private bool newAction()
    {
        string strSQL;
        object[] parts = new object[41];
        parts[0] = StringTable.Get(2103691896);
        parts[1] = this.GetRecordId();
        parts[2] = StringTable.Get(2103585409);
        parts[3] = ValueConverter.ToSqlText(this.uploadNameText.Text);
        parts[4] = StringTable.Get(2103585409);
        parts[5] = this.trasDropDownList.SelectedValue;
        parts[6] = StringTable.Get(2103585409);
        parts[7] = this.languageDropDownList.SelectedValue;
        parts[8] = StringTable.Get(2103636342);
        parts[9] = ValueConverter.ToSqlValue(this.reportTypeDropDownList.SelectedValue);
        parts[10] = StringTable.Get(2103620073);
        parts[11] = ValueConverter.ToSqlText(this.msgText.Text);
        parts[12] = StringTable.Get(2103585409);
        parts[13] = this.GetCode();
        parts[14] = StringTable.Get(2103585409);
        parts[15] = ValueConverter.ToSqlText(this.pathText.Text);
        parts[16] = StringTable.Get(2103662690);
        // The creation time comes from the local clock and shares its format string with the two
        // period dates.
        parts[17] = System.DateTime.Now.ToString(StringTable.Get(2103661384));
        parts[18] = StringTable.Get(2103662696);
        parts[19] = periodDateTime1.Value.ToString(StringTable.Get(2103661384));
        parts[20] = StringTable.Get(2103662696);
        parts[21] = periodDateTime2.Value.ToString(StringTable.Get(2103661384));
        parts[22] = StringTable.Get(2103694764);
        // SelectedItem is never null here only because initCbx selected index 0 in each of these
        // lists.
        parts[23] = this.filterDropDown3.SelectedItem.Text;
        parts[24] = StringTable.Get(2103585409);
        parts[25] = ValueConverter.ToSqlText(this.sideDropDown2.SelectedItem.Text);
        parts[26] = StringTable.Get(2103585409);
        parts[27] = ValueConverter.ToSqlText(this.sideDropDown3.SelectedItem.Text);
        parts[28] = StringTable.Get(2103585409);
        parts[29] = ValueConverter.ToSqlText(this.filterDropDown2.SelectedItem.Text);
        parts[30] = StringTable.Get(2103585409);
        parts[31] = ValueConverter.ToSqlText(this.filterDropDown1.SelectedItem.Text);
        parts[32] = StringTable.Get(2103636342);
        // The three option buttons and the two check boxes are stored through ToSqlValue. Load
        // reads them back with ToBool.
        parts[33] = ValueConverter.ToSqlValue(proButton.Checked);
        parts[34] = StringTable.Get(2103603319);
        parts[35] = ValueConverter.ToSqlValue(reportTypeBox.Checked);
        parts[36] = StringTable.Get(2103603319);
        parts[37] = ValueConverter.ToSqlValue(onlyZeroBox.Checked);
        parts[38] = StringTable.Get(2103694778);
        parts[39] = ValueConverter.ToSqlValue(factButton.Checked);
        parts[40] = StringTable.Get(2103636314);
        strSQL = string.Concat(parts);

        this.db.ExecuteCommand(strSQL);
        return !ValueConverter.IsEmpty(this.db.GetConnectionString());
    }

    /// <summary>
    /// Rewrites the stored record in edit mode from the current fields, keyed by the record id, and
    /// then runs a second command for the same id.
    /// </summary>
    private bool updateAction()
    {
        string strSQL;
        object[] parts = new object[37];
        parts[0] = StringTable.Get(2103694720);
        parts[1] = ValueConverter.ToSqlText(this.uploadNameText.Text);
        parts[2] = StringTable.Get(2103694835);
        parts[3] = this.trasDropDownList.SelectedValue;
        parts[4] = StringTable.Get(2103694793);
        parts[5] = this.languageDropDownList.SelectedValue;
        parts[6] = StringTable.Get(2103694375);
        parts[7] = ValueConverter.ToSqlValue(this.reportTypeDropDownList.SelectedValue);
        parts[8] = StringTable.Get(2103694397);
        parts[9] = ValueConverter.ToSqlText(this.msgText.Text);
        parts[10] = StringTable.Get(2103694357);
        parts[11] = ValueConverter.ToSqlText(this.pathText.Text);
        parts[12] = StringTable.Get(2103694446);
        parts[13] = this.GetCode();
        parts[14] = StringTable.Get(2103694401);
        parts[15] = periodDateTime1.Value.ToString(StringTable.Get(2103661384));
        parts[16] = StringTable.Get(2103661406);
        parts[17] = periodDateTime2.Value.ToString(StringTable.Get(2103661384));
        parts[18] = StringTable.Get(2103694427);
        parts[19] = ValueConverter.ToSqlText(this.filterDropDown3.SelectedItem.Text);
        parts[20] = StringTable.Get(2103694504);
        parts[21] = ValueConverter.ToSqlText(this.sideDropDown2.SelectedItem.Text);
        parts[22] = StringTable.Get(2103694525);
        parts[23] = ValueConverter.ToSqlText(this.sideDropDown3.SelectedItem.Text);
        parts[24] = StringTable.Get(2103694482);
        parts[25] = ValueConverter.ToSqlText(this.filterDropDown2.SelectedItem.Text);
        parts[26] = StringTable.Get(2103694567);
        parts[27] = ValueConverter.ToSqlText(this.filterDropDown1.SelectedItem.Text);
        parts[28] = StringTable.Get(2103694590);
        parts[29] = ValueConverter.ToSqlValue(proButton.Checked);
        parts[30] = StringTable.Get(2103694545);
        parts[31] = ValueConverter.ToSqlValue(reportTypeBox.Checked);
        parts[32] = StringTable.Get(2103695145);
        parts[33] = ValueConverter.ToSqlValue(onlyZeroBox.Checked);
        parts[34] = StringTable.Get(2103695106);
        parts[35] = ValueConverter.ToSqlText(this.GetRecordId());
        parts[36] = StringTable.Get(2103599985);
        strSQL = string.Concat(parts);

        // Both commands run on the shared provider. The returned flag reflects the provider state
        // after the second one.
        this.db.ExecuteCommand(strSQL);

        strSQL = StringTable.Get(2103695134) + this.GetRecordId() + StringTable.Get(2103599985);
        this.db.ExecuteCommand(strSQL);
        return !ValueConverter.IsEmpty(this.db.GetConnectionString());
    }

    /// <summary>
    /// Fetches the stored record by id. The Load handler only reads Rows[0] when the table has
    /// rows.
    /// </summary>
    private System.Data.DataTable loadRecord()
    {
        string strSQL = StringTable.Get(2103693577) +
                        ValueConverter.ToSqlText(this.GetRecordId()) + StringTable.Get(2103599985);
        return this.db.QueryTable(strSQL);
    }

    /// <summary>
    /// Replaces the rows linked to this record id with one row for each checked grid row, each with
    /// its own new Guid.
    /// </summary>
    private void insertAction()
    {
        string colNames = string.Empty;
        // Each checked row's id column is wrapped in two table strings and appended to one running
        // text.
        for (int i = 0; i < this.resultGridView.Rows.Count; i++)
        {
            if (ValueConverter.ToBool(this.resultGridView.Rows[i].Cells[StringTable.Get(2103689796)].Value))
            {
                colNames = colNames + StringTable.Get(2103599985) +
                           ValueConverter.ToText(this.resultGridView.Rows[i].Cells[StringTable.Get(2103592004)].Value) + StringTable.Get(2103636342);
            }
        }

        // The text is trimmed of commas at both ends and split on commas. With nothing checked it
        // stays empty, and the insert loop is skipped.
        colNames = colNames.Trim(',');
        string[] arr = colNames.Split(',');
        // This delete always runs, so unchecking every row would leave the record with no linked
        // rows. targetVerify blocks that case before okButtonClick gets here.
        string strSQL = StringTable.Get(2103693794) +
                        ValueConverter.ToSqlText(this.GetRecordId()) + StringTable.Get(2103599985);
        this.db.ExecuteCommand(strSQL);
        if (colNames != string.Empty)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                string[] parts = new string[7];
                parts[0] = StringTable.Get(2103693347);
                parts[1] = System.Guid.NewGuid().ToString();
                parts[2] = StringTable.Get(2103585409);
                parts[3] = ValueConverter.ToSqlText(this.GetRecordId());
                parts[4] = StringTable.Get(2103636342);
                parts[5] = ValueConverter.ToText(arr[i]);
                parts[6] = StringTable.Get(2103636314);
                strSQL = string.Concat(parts);
                this.db.ExecuteCommand(strSQL);
            }
        }
    }

    /// <summary>
    /// Binds the grid to the full table and decides which rows start checked. In edit mode the
    /// checks come from the stored links; otherwise they come from dates.
    /// </summary>
    private void refreshButton2func()
    {
        // Rows already linked to the current record id, used only in edit mode.
        string strSQL = StringTable.Get(2103693383) +
                        ValueConverter.ToSqlText(this.GetRecordId()) + StringTable.Get(2103599786);
        System.Data.DataTable selectedTable = this.db.QueryTable(strSQL);
        string strSQL2 = StringTable.Get(2103693445);
        System.Data.DataTable allTable = this.db.QueryTable(strSQL2);
        string id;
        // With the fact option selected, the filtered view is tested. If no row passes the filter,
        // one row is inserted with a new IdGenerator id and two dates parsed from a table string,
        // and the table is queried again so that row appears in the grid.
        if (this.factButton.Checked)
        {
            allTable.DefaultView.RowFilter = StringTable.Get(2103694167);
            if (allTable.DefaultView.Count <= 0)
            {
                id = IdGenerator.NewId();
                string[] parts = new string[7];
                parts[0] = StringTable.Get(2103694220);
                parts[1] = id;
                parts[2] = StringTable.Get(2103662690);
                parts[3] = ValueConverter.ToDate(StringTable.Get(2103694294)).ToString(StringTable.Get(2103661384));
                parts[4] = StringTable.Get(2103662696);
                parts[5] = ValueConverter.ToDate(StringTable.Get(2103694294)).ToString(StringTable.Get(2103661384));
                parts[6] = StringTable.Get(2103662710);
                strSQL = string.Concat(parts);
                this.db.ExecuteCommand(strSQL);
            }

            // The filter is cleared on the old table, and the reload below replaces it.
            allTable.DefaultView.RowFilter = string.Empty;
            strSQL2 = StringTable.Get(2103693445);
            allTable = this.db.QueryTable(strSQL2);
        }

        // Edit mode: a row is checked when its id equals the linked id of any selected row, by
        // comparing every pair of rows (n times m comparisons).
        if (this.GetMode() == StringTable.Get(2103592127))
        {
            if (selectedTable.Rows.Count > 0)
            {
                for (int i = 0; i < allTable.Rows.Count; i++)
                {
                    for (int j = 0; j < selectedTable.Rows.Count; j++)
                    {
                        string rowId = ValueConverter.ToText(allTable.Rows[i][StringTable.Get(2103592004)]);
                        id = ValueConverter.ToText(selectedTable.Rows[j][StringTable.Get(2103693861)]);
                        if (rowId == id)
                        {
                            allTable.Rows[i][StringTable.Get(2103689796)] = true;
                        }
                    }
                }
            }

            this.resultGridView.DataSource = allTable;
            return;
        }

        // New mode queries the table again, so the table from the fact branch is not reused here.
        strSQL = StringTable.Get(2103693445);
        allTable = this.db.QueryTable(strSQL);
        for (int i = 0; i < allTable.Rows.Count; i++)
        {
            System.DateTime dt = ValueConverter.ToDate(allTable.Rows[i][StringTable.Get(2103621473)]);
            // A row starts checked when its date equals the start date or exactly one year
            // earlier. With a start of 2021-04-01, rows dated 2021-04-01 and 2020-04-01 are
            // checked and 2019-04-01 is not. The test is an exact DateTime match, so the time of
            // day counts too.
            if (dt != AppSettingsStore.GetStartDate())
            {
                if (dt != AppSettingsStore.GetStartDate().AddYears(-1))
                {
                    continue;
                }
            }

            allTable.Rows[i][StringTable.Get(2103689796)] = true;
        }

        this.resultGridView.DataSource = allTable;
    }

    /// <summary>
    /// Screen tip for tipButton: a caption from the table, an empty main text and default sizing,
    /// shown after 100 ms.
    /// </summary>
    private void screenTipNeeded(object sender, Telerik.WinControls.ScreenTipNeededEventArgs e)
    {
        e.Delay = 100;
        Telerik.WinControls.UI.RadOffice2007ScreenTipElement element = new Telerik.WinControls.UI.RadOffice2007ScreenTipElement();
        element.CaptionLabel.Margin = new System.Windows.Forms.Padding(3);
        element.MainTextLabel.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
        element.MainTextLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
        element.MainTextLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
        string strCaption = StringTable.Get(2103630384);
        element.CaptionLabel.Text = strCaption;
        element.MainTextLabel.Text = string.Empty;
        element.EnableCustomSize = false;
        e.Item.ScreenTip = element;
    }

    /// <summary>
    /// The designer wires this to qButton and proButton only. All three radio buttons sit in the
    /// form's own control collection, so leaving or entering either of them raises it, and that
    /// covers moves to and from the fact option too.
    /// </summary>
    private void factButtonCheckedChanged(object sender, System.EventArgs e)
    {
        this.updateTarget();
    }

    /// <summary>
    /// Because one switch can raise two events, this may run twice. Each run reads the current
    /// Checked values, so the later call wins. The fact option takes precedence over q, and any
    /// other state, including none checked, takes the last branch.
    /// </summary>
    private void updateTarget()
    {
        // Target text, message text and upload name follow the selected option. NetworkSetUp must
        // already be filled by initCbx.
        if (this.factButton.Checked)
        {
            this.targetNameLable.Text = AppSettingsStore.GetAssemblyName();
            this.msgText.Text = AppSettingsStore.GetAssemblyName();
            this.filterDropDown1.Enabled = true;
            this.filterDropDown2.Enabled = true;
            object[] parts = new object[7];
            parts[0] = StringTable.Get(2103691648);
            parts[1] = AppSettingsStore.GetStartDate().Year;
            parts[2] = StringTable.Get(2103601459);
            parts[3] = AppSettingsStore.GetEndDate().Year;
            parts[4] = StringTable.Get(2103575724);
            parts[5] = NetworkSetUp;
            parts[6] = StringTable.Get(2103691662);
            this.uploadNameText.Text = string.Concat(parts).Trim();
        }
        else if (this.qButton.Checked)
        {
            this.targetNameLable.Text = AppSettingsStore.GetHostName();
            this.msgText.Text = AppSettingsStore.GetHostName();
            this.filterDropDown1.Enabled = true;
            this.filterDropDown2.Enabled = true;
            object[] parts = new object[6];
            parts[0] = StringTable.Get(2103691648);
            parts[1] = AppSettingsStore.GetStartDate().Year;
            parts[2] = StringTable.Get(2103601459);
            parts[3] = AppSettingsStore.GetEndDate().Year;
            parts[4] = StringTable.Get(2103575724);
            parts[5] = NetworkSetUp;
            this.uploadNameText.Text = string.Concat(parts).Trim();
        }
        else
        {
            this.targetNameLable.Text = AppSettingsStore.GetDefaultHost();
            this.msgText.Text = AppSettingsStore.GetDefaultHost();
            // Only the last branch disables the first two filter lists; the fact and q branches
            // enable them again.
            this.filterDropDown1.Enabled = false;
            this.filterDropDown2.Enabled = false;
            object[] parts = new object[7];
            parts[0] = StringTable.Get(2103691648);
            parts[1] = AppSettingsStore.GetStartDate().Year;
            parts[2] = StringTable.Get(2103601459);
            parts[3] = AppSettingsStore.GetEndDate().Year;
            parts[4] = StringTable.Get(2103575724);
            parts[5] = NetworkSetUp;
            parts[6] = StringTable.Get(2103691672);
            this.uploadNameText.Text = string.Concat(parts).Trim();
        }
    }

    /// <summary>
    /// The report-type list and the details link start hidden in the designer. They are shown only
    /// while this box is checked.
    /// </summary>
    private void reportTypeBoxCheckedChanged(object sender, System.EventArgs e)
    {
        reportTypeDropDownList.Visible = reportTypeBox.Checked;
        detailsLink.Visible = reportTypeBox.Checked;
    }
}
