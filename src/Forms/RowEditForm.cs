/*
 * Shows one multiline text box seeded from a single DataRow cell. On OK it writes the trimmed text
 * back, storing an empty text as DBNull and keeping an optional flag column in step; Cancel leaves
 * the row untouched.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// Edits the text of one row in one column (a note or a text block). The column is a period of the editor's item
// table (its value column and its has-value flag), or, with directColumn, the named column itself.
public sealed class RowEditForm : RadForm
{
    private readonly DataRow row;
    private readonly string valueColumn;
    private readonly string flagColumn;
    private readonly RadTextBox textBox = new RadTextBox();

    public RowEditForm(DataRow row, string columnName, bool directColumn)
    {
        this.row = row;
        // Without directColumn, both names are a fixed StringTable prefix followed by the given
        // column name. With directColumn the flag name is empty, which OnOkClick reads as no flag.
        this.valueColumn = directColumn ? columnName : StringTable.Get(2103599756) + columnName;
        this.flagColumn = directColumn ? string.Empty : StringTable.Get(2103599775) + columnName;
        RadPanel buttonPanel = new RadPanel();
        RadButton okButton = new RadButton();
        RadButton cancelButton = new RadButton();
        this.SuspendLayout();
        this.textBox.AcceptsReturn = true;
        this.textBox.AcceptsTab = true;
        this.textBox.Dock = DockStyle.Fill;
        this.textBox.Multiline = true;
        this.textBox.ScrollBars = ScrollBars.Vertical;
        // A missing value column opens the editor empty instead of throwing.
        this.textBox.Text = row.Table.Columns.Contains(this.valueColumn) ? ValueConverter.ToText(row[this.valueColumn]) : string.Empty;
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Size = new Size(520, 34);
        buttonPanel.Controls.Add(okButton);
        buttonPanel.Controls.Add(cancelButton);
        okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(348, 5);
        okButton.Size = new Size(80, 24);
        okButton.Text = "OK";
        okButton.Click += this.OnOkClick;
        cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(434, 5);
        cancelButton.Size = new Size(80, 24);
        cancelButton.Text = "Cancel";
        // With no accept button, Enter inserts a line break in the text box instead of closing the
        // dialog.
        this.AcceptButton = null;
        this.CancelButton = cancelButton;
        this.ClientSize = new Size(520, 300);
        this.Controls.Add(this.textBox);
        this.Controls.Add(buttonPanel);
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Runs on the OK click, before the dialog closes with OK. When the value column is missing it
    /// returns without writing, yet the dialog still closes as OK.
    /// </summary>
    private void OnOkClick(object sender, EventArgs e)
    {
        if (!this.row.Table.Columns.Contains(this.valueColumn))
        {
            return;
        }
        string text = this.textBox.Text.Trim();
        // BeginEdit suspends the row's change events until EndEdit, so the value and flag are
        // committed as one edit.
        this.row.BeginEdit();
        this.row[this.valueColumn] = text == string.Empty ? (object)DBNull.Value : text;
        if (this.flagColumn != string.Empty && this.row.Table.Columns.Contains(this.flagColumn))
        {
            // The flag is true exactly when the trimmed text is non-empty; for example, a text of
            // only spaces stores DBNull and false.
            this.row[this.flagColumn] = text != string.Empty;
        }
        this.row.EndEdit();
    }
}
