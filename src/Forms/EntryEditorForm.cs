/*
 * Provides the editor for a single entry. When the form loads, it sets the title and, depending on
 * the mode string, fills the lookup dropdowns and may read an existing row into the controls. Save
 * checks the inputs, builds an insert or update statement from table strings and control values,
 * and runs it on the provider. When the provider's GetConnectionString returns empty, the save
 * counts as a success: the change is copied into the caller's entry table and the form closes;
 * otherwise that value is shown as an error. Callers must set the mode, ids and entry table before
 * the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class EntryEditorForm : RadForm
{
    /// <summary>
    /// Created when the form is constructed; saving a new entry replaces it with a fresh provider,
    /// and the rest of that save, including the final status check, uses the replacement.
    /// </summary>
    private IDatabase database = ProviderFactory.CreateProvider();

    #region **Constructors**
    /// <summary>
    /// InitializeComponent has to run before anything touches the controls; the schema upgrader
    /// then runs on every construction of the form.
    /// </summary>
    public EntryEditorForm()
    {
        InitializeComponent();
        SchemaUpgrader upgrader = new SchemaUpgrader();
        upgrader.UpgradeOnce();
    }
    #endregion **Constructors**
    #region **Properties**
    /// <summary>
    /// Starts as null, and both Load and Save call StartsWith on it, so SetMode must be called
    /// before the form is shown.
    /// </summary>
    private string mode;
    public string GetMode()
    {
        return mode;
    }
    public void SetMode(string value)
    {
        mode = value;
    }

    /// <summary>
    /// Starts as empty. The getter passes it through ValueConverter.ToText and Trim, so padded ids
    /// come back trimmed, and LoadLookups treats an empty result as meaning no current entry.
    /// </summary>
    private string entryId = string.Empty;
    public string GetEntryId()
    {
        return ValueConverter.ToText(entryId).Trim();
    }
    public void SetEntryId(string value)
    {
        entryId = value;
    }

    /// <summary>
    /// LoadLookups locks the parent dropdown to this value whenever it is not equal to
    /// string.Empty.
    /// </summary>
    private string parentId;
    public string GetParentId()
    {
        return parentId;
    }
    public void SetParentId(string value)
    {
        parentId = value;
    }
    /// <summary>
    /// Supplied by the caller. Save checks it for duplicate codes and then adds or edits its rows
    /// so it stays in step with what was written to the database.
    /// </summary>
    private System.Data.DataTable entryTable;
    public System.Data.DataTable GetEntryTable()
    {
        return entryTable;
    }
    public void SetEntryTable(System.Data.DataTable value)
    {
        entryTable = value;
    }
    #endregion **Properties**

    #region **Events**
    /// <summary>
    /// The window title is chosen by a prefix test on the mode, and the logo path is preset to the
    /// host name, which LoadEntry may overwrite. In one mode the log folder is set and the parent
    /// controls are hidden; in another LoadEntry runs after LoadLookups, because setting
    /// SelectedValue needs the dropdowns to be bound first. Any other mode leaves the dropdowns
    /// empty.
    /// </summary>
    private void EntryEditorForm_Load(object sender, EventArgs e)
    {
        Text = GetMode().StartsWith(StringTable.Get(2103592051)) ? StringTable.Get(2103682190) : StringTable.Get(2103682224);
        logoPathTextBox.Text = AppSettingsStore.GetHostName();
        if (GetMode() == StringTable.Get(2103682277))
        {
            AppSettingsStore.SetLogFolder(AppSettingsStore.GetExportFolderPath());
            LoadLookups();
            parentDropDown.Visible = false;
            parentLabel.Visible = false;
        }
        if (GetMode() == StringTable.Get(2103592127))
        {
            LoadLookups();
            LoadEntry();
        }
    }

    /// <summary>
    /// Binds each dropdown to its own query result. The display and value members are set before
    /// DataSource so the binding uses the right columns.
    /// </summary>
    private void LoadLookups()
    {
        string sql = StringTable.Get(2103682295);
        // When an entry is being edited, the parent query gets an extra clause built from the
        // escaped entry id.
        if (GetEntryId() != string.Empty)
        {
            sql = sql + StringTable.Get(2103682851) + ValueConverter.ToSqlText(GetEntryId()) + StringTable.Get(2103599985);
        }
        DataTable parents = database.QueryTable(sql);
        // A row whose value column is empty goes in at index 0, so the first choice means no
        // parent, and Save treats an empty SelectedValue that way.
        DataRow blankRow = parents.NewRow();
        blankRow[StringTable.Get(2103621010)] = StringTable.Get(2103608963);
        blankRow[StringTable.Get(2103662269)] = string.Empty;
        parents.Rows.InsertAt(blankRow, 0);
        parentDropDown.DisplayMember = StringTable.Get(2103670945);
        parentDropDown.ValueMember = StringTable.Get(2103662269);
        parentDropDown.DataSource = parents;
        if (GetParentId() != string.Empty)
        {
            parentDropDown.Enabled = false;
            parentDropDown.SelectedValue = GetParentId();
        }

        // Five fixed items are added, with index 0 selected; Save writes an empty string whenever
        // index 0 is still chosen. Calling this method twice would add the items twice.
        addressTypeDropDown.Items.Add(StringTable.Get(2103584998));
        addressTypeDropDown.Items.Add(StringTable.Get(2103682873));
        addressTypeDropDown.Items.Add(StringTable.Get(2103682822));
        addressTypeDropDown.Items.Add(StringTable.Get(2103682835));
        addressTypeDropDown.Items.Add(StringTable.Get(2103682847));
        addressTypeDropDown.SelectedIndex = 0;

        sql = StringTable.Get(2103692868);
        DataTable classifications = database.QueryTable(sql);
        classificationDropDown.DisplayMember = StringTable.Get(2103692968);
        classificationDropDown.ValueMember = StringTable.Get(2103692991);
        classificationDropDown.DataSource = classifications;

        sql = StringTable.Get(2103682927);
        DataTable profileTypes = database.QueryTable(sql);
        profileTypeDropDown.DisplayMember = StringTable.Get(2103618092);
        profileTypeDropDown.ValueMember = StringTable.Get(2103631855);
        profileTypeDropDown.DataSource = profileTypes;

        sql = StringTable.Get(2103683040);
        DataTable scales = database.QueryTable(sql);
        // Three rows are put ahead of the queried rows at indexes 0, 1 and 2, with values 100, 0
        // and 2; selecting value 2 afterwards picks the third of these by default.
        DataRow scaleRow = scales.NewRow();
        scaleRow[StringTable.Get(2103628603)] = StringTable.Get(2103691633);
        scaleRow[StringTable.Get(2103628574)] = 100;
        scales.Rows.InsertAt(scaleRow, 0);
        scaleRow = scales.NewRow();
        scaleRow[StringTable.Get(2103628603)] = StringTable.Get(2103628657);
        scaleRow[StringTable.Get(2103628574)] = 0;
        scales.Rows.InsertAt(scaleRow, 1);
        scaleRow = scales.NewRow();
        scaleRow[StringTable.Get(2103628603)] = StringTable.Get(2103628624);
        scaleRow[StringTable.Get(2103628574)] = 2;
        scales.Rows.InsertAt(scaleRow, 2);
        scaleDropDown.DisplayMember = StringTable.Get(2103618066);
        scaleDropDown.ValueMember = StringTable.Get(2103631367);
        scaleDropDown.DataSource = scales;
        scaleDropDown.SelectedValue = 2;
    }

    /// <summary>
    /// Reads the first row of the entry query for the current id; if the query returns no rows,
    /// Rows[0] throws. Every column passes through ValueConverter before reaching a control.
    /// </summary>
    private void LoadEntry()
    {
        string sql = StringTable.Get(2103682578) + ValueConverter.ToSqlText(GetEntryId()) + StringTable.Get(2103599985);
        DataTable table = database.QueryTable(sql);
        DataRow row = table.Rows[0];
        nameTextBox.Text = ValueConverter.ToText(row[StringTable.Get(2103670945)]);
        parentDropDown.SelectedValue = ValueConverter.ToText(row[StringTable.Get(2103682624)]);
        codeTextBox.Text = ValueConverter.ToText(row[StringTable.Get(2103631704)]);
        referenceTextBox.Text = ValueConverter.ToText(row[StringTable.Get(2103670941)]);
        addressTypeDropDown.SelectedValue = ValueConverter.ToText(row[StringTable.Get(2103682649)]);
        addressTextBox.Text = ValueConverter.ToText(row[StringTable.Get(2103671019)]);
        classificationDropDown.SelectedValue = ValueConverter.ToText(row[StringTable.Get(2103692853)]);
        profileTypeDropDown.SelectedValue = ValueConverter.ToText(row[StringTable.Get(2103631668)]);
        scaleDropDown.SelectedValue = ValueConverter.ToText(row[StringTable.Get(2103631630)]);
        logoPathTextBox.Text = ValueConverter.ToText(row[StringTable.Get(2103633793)]);
        // Business is set to the opposite so that exactly one radio button ends up checked; each
        // change raises entityType_CheckedChanged.
        organizationRadioButton.Checked = ValueConverter.ToBool(row[StringTable.Get(2103682732)]);
        businessRadioButton.Checked = !organizationRadioButton.Checked;
    }

    /// <summary>
    /// Checks run in order (name, code, code length against the account setting, logo path) and
    /// each failure shows a warning and returns before any SQL is run.
    /// </summary>
    private void saveButton_Click(object sender, EventArgs e)
    {
        var sql = string.Empty;
        string name = nameTextBox.Text;
        // Holds either a fixed table string or the escaped parent value wrapped in two copies of
        // the same table string, so it drops into either statement unchanged.
        string parentCode = ValueConverter.IsEmpty(parentDropDown.SelectedValue) ? StringTable.Get(2103682748) : StringTable.Get(2103599985) + ValueConverter.ToSqlText(Convert.ToString(parentDropDown.SelectedValue)) + StringTable.Get(2103599985);
        if (name == string.Empty)
        {
            Notifier.ShowWarning(StringTable.Get(2103682697));
            return;
        }
        if (codeTextBox.Text == string.Empty)
        {
            Notifier.ShowWarning(StringTable.Get(2103682792));
            return;
        }
        // A code shorter than 20 characters is accepted only when an account is set; for example,
        // a 12-character code with an empty account is rejected, while a 20-character code always
        // passes this check.
        if (codeTextBox.Text.Length < 20 && ValueConverter.ToText(AppSettingsStore.GetAccount()) == string.Empty)
        {
            Notifier.ShowWarning(StringTable.Get(2103682757));
            return;
        }
        // A blank path skips the check. A path containing the marker string is checked as written;
        // any other path is looked up under the startup folder joined with a separator string.
        if (logoPathTextBox.Text.Trim() != string.Empty)
        {
            if (logoPathTextBox.Text.Contains(StringTable.Get(2103631719)))
            {
                if (!File.Exists(logoPathTextBox.Text))
                {
                    Notifier.ShowWarning(StringTable.Get(2103692056));
                    return;
                }
            }
            else
            {
                if (!File.Exists(Application.StartupPath + StringTable.Get(2103631726) + logoPathTextBox.Text))
                {
                    Notifier.ShowWarning(StringTable.Get(2103692056));
                    return;
                }
            }
        }
        if (GetMode().StartsWith(StringTable.Get(2103592051)))
        {
            // A match on the escaped code in the in-memory table is treated as a duplicate, and
            // the entry is not inserted.
            if (GetEntryTable().Select(StringTable.Get(2103662242) + SqlEscaper.Escape(codeTextBox.Text) + StringTable.Get(2103599985)).Length > 0)
            {
                Notifier.ShowWarning(StringTable.Get(2103681316));
                return;
            }
            string identifier = string.Empty;
            // On failure the out parameter holds the message to show instead of an identifier.
            if (!SqlEscaper.TryCreateIdentifier(name, codeTextBox.Text, out identifier))
            {
                Notifier.ShowWarning(identifier);
                return;
            }
            AppSettingsStore.SetLogFolder(identifier);
            database = ProviderFactory.CreateProvider();

            // The new Guid is stored through SetEntryId, so the insert statement and the in-memory
            // row both use the same id.
            Guid newId = Guid.NewGuid();
            SetEntryId(newId.ToString());

            // An address type at index 0 becomes an empty string, the classification goes through
            // ToSqlQuotedOrNull, and the organization flag goes through ToSqlValue.
            sql = StringTable.Get(2103681297) + GetEntryId() + StringTable.Get(2103585409) + ValueConverter.ToSqlText(name) + StringTable.Get(2103636342) + parentCode + StringTable.Get(2103620073) +
                  ValueConverter.ToSqlText(Convert.ToString(profileTypeDropDown.SelectedValue)) + StringTable.Get(2103636342) + ValueConverter.ToSqlValue(scaleDropDown.SelectedValue)
                  + StringTable.Get(2103620073) + ValueConverter.ToSqlText(logoPathTextBox.Text) + StringTable.Get(2103585409) + ValueConverter.ToSqlText(codeTextBox.Text) + StringTable.Get(2103585409)
                  + ValueConverter.ToSqlText(referenceTextBox.Text) + StringTable.Get(2103585409) + ValueConverter.ToSqlText(addressTextBox.Text) + StringTable.Get(2103585409) +
                  (addressTypeDropDown.SelectedIndex > 0 ? ValueConverter.ToSqlText(addressTypeDropDown.SelectedItem.Text) : string.Empty) + StringTable.Get(2103636342) +
                  ValueConverter.ToSqlQuotedOrNull(classificationDropDown.SelectedValue)
                  + StringTable.Get(2103603319) + ValueConverter.ToSqlValue(organizationRadioButton.Checked) + StringTable.Get(2103636314);
            database.ExecuteCommand(sql);
            // Only after a successful insert is a row with the id, name, code and identifier added
            // to the caller's table.
            if (database.GetConnectionString() == string.Empty)
            {
                DataRow newRow = GetEntryTable().NewRow();
                newRow[StringTable.Get(2103681482)] = GetEntryId();
                newRow[StringTable.Get(2103662254)] = name;
                newRow[StringTable.Get(2103631704)] = codeTextBox.Text;
                newRow[StringTable.Get(2103681497)] = identifier;
                GetEntryTable().Rows.Add(newRow);
            }
        }
        else
        {
            DataTable entries = GetEntryTable();
            // The filter is built from the escaped current id and code; any match stops the save
            // with the same duplicate warning used for new entries.
            if (entries.Select(StringTable.Get(2103681060) + SqlEscaper.Escape(GetEntryId()) + StringTable.Get(2103681086) + SqlEscaper.Escape(codeTextBox.Text) + StringTable.Get(2103599985)).Length > 0)
            {
                Notifier.ShowWarning(StringTable.Get(2103681316));
                return;
            }
            sql = StringTable.Get(2103681036) + ValueConverter.ToSqlText(name) + StringTable.Get(2103681147) + parentCode +
                  StringTable.Get(2103681105) + ValueConverter.ToSqlText(Convert.ToString(profileTypeDropDown.SelectedValue)) + StringTable.Get(2103694375) +
                  ValueConverter.ToSqlValue(scaleDropDown.SelectedValue) +
                  StringTable.Get(2103694397) + ValueConverter.ToSqlText(logoPathTextBox.Text) + StringTable.Get(2103681192) + ValueConverter.ToSqlText(codeTextBox.Text) +
                  StringTable.Get(2103681210) + ValueConverter.ToSqlText(referenceTextBox.Text) + StringTable.Get(2103681156) + ValueConverter.ToSqlText(addressTextBox.Text) +
                  StringTable.Get(2103681178) + (addressTypeDropDown.SelectedIndex > 0 ? ValueConverter.ToSqlText(addressTypeDropDown.SelectedItem.Text) : string.Empty) +
                  StringTable.Get(2103681265) + ValueConverter.ToSqlQuotedOrNull(classificationDropDown.SelectedValue) + StringTable.Get(2103681224) +
                  ValueConverter.ToSqlValue(organizationRadioButton.Checked) + StringTable.Get(2103681246) + ValueConverter.ToSqlText(GetEntryId()) + StringTable.Get(2103599985);
            database.ExecuteCommand(sql);
            // After a successful update, a second command keyed by the id runs, and then the
            // matching in-memory row gets the new name and code. If no row matches, the table is
            // left unchanged.
            if (database.GetConnectionString() == string.Empty)
            {
                sql = StringTable.Get(2103681844) + ValueConverter.ToSqlText(GetEntryId()) + StringTable.Get(2103657230);
                database.ExecuteCommand(sql);
                DataRow[] rows = GetEntryTable().Select(StringTable.Get(2103681734) + SqlEscaper.Escape(GetEntryId()) + StringTable.Get(2103599985));
                if (rows != null && rows.Length > 0)
                {
                    rows[0][StringTable.Get(2103662254)] = name;
                    rows[0][StringTable.Get(2103631704)] = codeTextBox.Text;
                }
            }
        }
        // A non-empty value here is shown as an error and the form stays open; otherwise it
        // closes.
        if (database.GetConnectionString() != string.Empty)
        {
            Notifier.ShowError(database.GetConnectionString());
            return;
        }
        Close();
    }

    /// <summary>
    /// Fills the name and address from a web lookup by code. An empty or whitespace code is
    /// rejected before any call is made.
    /// </summary>
    private void findButton_Click(object sender, EventArgs e)
    {
        if (codeTextBox.Text.Trim() == string.Empty)
        {
            Notifier.ShowWarning(StringTable.Get(2103681755));
            return;
        }

        int count = 0;
        Cursor = Cursors.WaitCursor;
        var lei = new Dictionary<string, string> { { StringTable.Get(2103590966), string.Empty }, { StringTable.Get(2103590948), string.Empty } };
        // Retries until the first key comes back non-empty, with at most six calls: count goes 1
        // through 6, and the break happens once it passes 5. A null reply is replaced by empty
        // values so the key lookup keeps working; a reply that lacks either key throws.
        while (lei[StringTable.Get(2103590966)] == string.Empty)
        {
            lei = WebServiceClient.LookupByCode(codeTextBox.Text);
            if (lei == null)
            {
                lei = new Dictionary<string, string> { { StringTable.Get(2103590966), string.Empty }, { StringTable.Get(2103590948), string.Empty } };
            }
            count++;
            if (count > 5)
            {
                break;
            }
        }
        if (lei != null)
        {
            nameTextBox.Text = lei[StringTable.Get(2103590966)];
            addressTextBox.Text = lei[StringTable.Get(2103590948)];
            if (nameTextBox.Text == string.Empty && addressTextBox.Text == string.Empty)
            {
                Notifier.ShowWarning(StringTable.Get(2103684404));
            }
        }
        else
        {
            Notifier.ShowWarning(StringTable.Get(2103684404));
        }
        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Builds the same kind of screen tip as the find button's handler, with a 100 ms delay, a
    /// caption from the string table and an empty main text.
    /// </summary>
    private void addButton_ScreenTipNeeded(object sender, ScreenTipNeededEventArgs e)
    {
        e.Delay = 100;
        var screenTip = new RadOffice2007ScreenTipElement();
        screenTip.CaptionLabel.Margin = new Padding(3);
        screenTip.MainTextLabel.ImageAlignment = ContentAlignment.MiddleCenter;
        screenTip.MainTextLabel.Margin = new Padding(1, 0, 1, 0);
        screenTip.MainTextLabel.Padding = new Padding(0, 0, 0, 3);
        string text =
            StringTable.Get(2103695644);
        screenTip.CaptionLabel.Text = text;
        screenTip.MainTextLabel.Text = string.Empty;
        screenTip.EnableCustomSize = false;
        e.Item.ScreenTip = screenTip;
    }

    /// <summary>
    /// Both radio buttons share this handler, so it runs on both uncheck and check. Because it
    /// reads only businessRadioButton, both calls produce the same state. The non-business branch
    /// selects index 1, so the classification list needs at least two rows.
    /// </summary>
    private void entityType_CheckedChanged(object sender, EventArgs e)
    {
        if (businessRadioButton.Checked)
        {
            codeLabel.Text = StringTable.Get(2103684370);
            findButton.Visible = true;
            classificationDropDown.SelectedIndex = 0;
        }
        else
        {
            classificationDropDown.SelectedIndex = 1;
            codeLabel.Text = StringTable.Get(2103684449);
            findButton.Visible = false;
        }
    }
    #endregion **Events**
}
