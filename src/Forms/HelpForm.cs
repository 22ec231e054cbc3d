/*
 * Shows the first row of the editor's options table as editable name and value text pairs, and
 * writes the edited ones back on OK. The constructor copies each column of that row into a local
 * two-column table and marks it unchanged, so edits are the only modified rows. OK converts each
 * edited text to its column's type, stores it in the editor's row and adds it to one UPDATE of the
 * filing's Report row. The dialog closes only after every conversion and the update succeed.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The options of the filing open in the editor (its row of settings), one per line; OK writes the changed values
// back to the editor's row and to the filing's row in the company database, and closes only when all were taken.
public sealed class HelpForm : RadForm
{
    private readonly XbrlEditorForm editor;
    private readonly DataTable options = new DataTable();
    private readonly RadGridView optionsGrid = new RadGridView();

    public HelpForm(XbrlEditorForm owner)
    {
        this.editor = owner;
        // Both columns are strings, so a value's type is checked only on OK, against the source
        // column.
        this.options.Columns.Add("Option", typeof(string));
        this.options.Columns.Add("Value", typeof(string));
        DataTable source = owner.OptionsTable;
        if (source != null && source.Rows.Count > 0)
        {
            foreach (DataColumn column in source.Columns)
            {
                // Only row 0 is read; dates become yyyy-MM-dd text and other values
                // invariant-culture text, the same forms OK parses back.
                object value = source.Rows[0][column];
                this.options.Rows.Add(column.ColumnName, value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
        // Marks the loaded rows Unchanged, so the OK loop skips options the user left alone.
        this.options.AcceptChanges();
        RadPanel buttonPanel = new RadPanel();
        RadButton okButton = new RadButton();
        RadButton cancelButton = new RadButton();
        this.SuspendLayout();
        this.optionsGrid.Dock = DockStyle.Fill;
        this.optionsGrid.ShowGroupPanel = false;
        this.optionsGrid.MasterTemplate.AllowAddNewRow = false;
        this.optionsGrid.MasterTemplate.AllowDeleteRow = false;
        this.optionsGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        this.optionsGrid.DataSource = this.options;
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Size = new Size(480, 34);
        buttonPanel.Controls.Add(okButton);
        buttonPanel.Controls.Add(cancelButton);
        okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        okButton.Location = new Point(308, 5);
        okButton.Size = new Size(80, 24);
        okButton.Text = "OK";
        okButton.Click += this.OnOkClick;
        cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(394, 5);
        cancelButton.Size = new Size(80, 24);
        cancelButton.Text = "Cancel";
        this.CancelButton = cancelButton;
        this.ClientSize = new Size(480, 420);
        this.Controls.Add(this.optionsGrid);
        this.Controls.Add(buttonPanel);
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Options";
        this.ResumeLayout(false);
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        DataTable source = this.editor.OptionsTable;
        if (source == null || source.Rows.Count == 0)
        {
            // With no source row there is nothing to write, so the dialog just closes.
            this.DialogResult = DialogResult.OK;
            return;
        }
        DataRow target = source.Rows[0];
        string assignments = string.Empty;
        foreach (DataRow option in this.options.Rows)
        {
            if (option.RowState != DataRowState.Modified)
            {
                continue;
            }
            DataColumn column = source.Columns[ValueConverter.ToText(option["Option"])];
            string text = ValueConverter.ToText(option["Value"]).Trim();
            try
            {
                // Empty text becomes DBNull. Otherwise invariant parsing applies, so "12.5" typed
                // for a decimal column gives 12.5 whatever the machine's culture.
                object value = text == string.Empty ? DBNull.Value : Convert.ChangeType(text, column.DataType, CultureInfo.InvariantCulture);
                target[column] = value;
                // Each assignment joins the SET list, such as "Rate = '12.5', Notes = NULL"; dates
                // are written back in yyyy-MM-dd form.
                assignments += (assignments == string.Empty ? string.Empty : ", ") + column.ColumnName + " = " + (value is DBNull ? "NULL"
                    : "'" + ValueConverter.ToSqlText(value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : Convert.ToString(value, CultureInfo.InvariantCulture)) + "'");
            }
            catch (Exception error)
            {
                Notifier.ShowError(ValueConverter.ToText(option["Option"]) + ": " + error.Message);
                // Returning keeps the dialog open, but the options converted before this one are
                // already in the editor's row and not yet in the database.
                return;
            }
        }
        if (assignments != string.Empty)
        {
            IDatabase database = ProviderFactory.CreateProvider();
            // A negative count from ExecuteCommand counts as failure and keeps the dialog open.
            if (database.ExecuteCommand("UPDATE Report SET " + assignments + " WHERE ReportId = '" + ValueConverter.ToSqlText(this.editor.DefaultOwner) + "'") < 0)
            {
                Notifier.ShowError(database.GetConnectionString());
                return;
            }
            // After a successful update the edits count as saved, so pressing OK again sends no
            // repeat UPDATE.
            this.options.AcceptChanges();
        }
        this.DialogResult = DialogResult.OK;
    }
}
