/*
 * Shows a read-only grid of the source table and, on Add, appends a copy of the selected row to
 * the caller's DataView, then closes with OK. The caller passes the title, owner name, source
 * table and target view through the setters before showing the dialog. The grid binds the source
 * table on Load, and Add reads the other three values when clicked. Only one row is added per
 * opening, because setting DialogResult closes the dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// Picks saved texts (the source table) and adds them to the text rows a DataGridForm shows, filled in for its
// owner the way a row added in that grid is.
public sealed class SettingsDialog : RadForm
{
    private readonly RadGridView sourceGrid = new RadGridView();
    private string title = string.Empty;
    private string ownerName = string.Empty;
    private DataTable sourceTable;
    private DataView dataView;

    public SettingsDialog()
    {
        RadPanel buttonPanel = new RadPanel();
        RadButton addButton = new RadButton();
        RadButton closeButton = new RadButton();
        this.SuspendLayout();
        this.sourceGrid.Dock = DockStyle.Fill;
        this.sourceGrid.ReadOnly = true;
        this.sourceGrid.ShowGroupPanel = false;
        this.sourceGrid.MasterTemplate.AllowAddNewRow = false;
        this.sourceGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Size = new Size(560, 34);
        buttonPanel.Controls.Add(addButton);
        buttonPanel.Controls.Add(closeButton);
        addButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        addButton.Location = new Point(388, 5);
        addButton.Size = new Size(80, 24);
        addButton.Text = "Add";
        addButton.Click += this.OnAddClick;
        closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(474, 5);
        closeButton.Size = new Size(80, 24);
        closeButton.Text = "Close";
        this.CancelButton = closeButton;
        this.ClientSize = new Size(560, 320);
        this.Controls.Add(this.sourceGrid);
        this.Controls.Add(buttonPanel);
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Saved Texts";
        // Binding waits for Load so SetSourceTable may be called after construction; a table set
        // after Load is not shown.
        this.Load += delegate (object sender, EventArgs e)
        {
            this.sourceGrid.DataSource = this.sourceTable;
        };
        this.ResumeLayout(false);
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public void SetOwnerName(string value)
    {
        this.ownerName = value;
    }

    public void SetSourceTable(DataTable value)
    {
        this.sourceTable = value;
    }

    public void SetDataView(DataView value)
    {
        this.dataView = value;
    }

    private void OnAddClick(object sender, EventArgs e)
    {
        // Nothing happens without a target view or a selected row.
        if (this.dataView == null || this.sourceGrid.CurrentRow == null)
        {
            return;
        }
        DataRowView source = this.sourceGrid.CurrentRow.DataBoundItem as DataRowView;
        if (source == null)
        {
            return;
        }
        DataTable target = this.dataView.Table;
        // AddNew starts a new row in the view; the row joins the target table only when EndEdit
        // below commits it.
        DataRowView added = this.dataView.AddNew();
        foreach (DataColumn column in source.Row.Table.Columns)
        {
            // Only columns that exist under the same name in the target and are not read-only are
            // copied; any others keep the new row's defaults.
            if (target.Columns.Contains(column.ColumnName) && !target.Columns[column.ColumnName].ReadOnly)
            {
                added[column.ColumnName] = source[column.ColumnName];
            }
        }
        // The stamps come after the copy, so they override same-named copied values. One Guid
        // fills both id columns, so they hold the same text.
        string id = Guid.NewGuid().ToString();
        SetIfPresent(added, StringTable.Get(2103605041), this.title);
        SetIfPresent(added, StringTable.Get(2103604998), id);
        SetIfPresent(added, StringTable.Get(2103602525), id);
        SetIfPresent(added, StringTable.Get(2103605019), this.ownerName);
        added.EndEdit();
        this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Columns the target table lacks are skipped.
    /// </summary>
    private static void SetIfPresent(DataRowView row, string column, string value)
    {
        if (row.DataView.Table.Columns.Contains(column))
        {
            row[column] = value;
        }
    }
}
