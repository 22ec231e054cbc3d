/*
 * Lists every file under the folder holding the company database, subfolders included, in a
 * read-only grid, and opens a row's file on double-click. The list is built once, when the form
 * loads.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The files kept in the folder of the selected company (its database and what is stored beside it);
// a double-click opens one.
public sealed class RecordListForm : RadForm
{
    private IContainer components;
    private RadGridView filesGrid;
    private RadButton closeButton;

    public RecordListForm()
    {
        InitializeComponent();
    }

    private void RecordListForm_Load(object sender, EventArgs e)
    {
        DataTable files = new DataTable();
        files.Columns.Add("Name");
        files.Columns.Add("Size (KB)", typeof(long));
        files.Columns.Add("Modified", typeof(DateTime));
        files.Columns.Add("Path");
        // The folder is the directory part of the configured database path. When that is empty or
        // does not exist, the grid is bound to the table with its columns but no rows.
        string folder = Path.GetDirectoryName(ValueConverter.ToText(AppSettingsStore.GetLogFolder()));
        if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
        {
            foreach (FileInfo file in new DirectoryInfo(folder).GetFiles("*", SearchOption.AllDirectories))
            {
                // Names are shown relative to the folder, e.g. C:\Data\sub\a.db under C:\Data
                // becomes sub\a.db. Sizes round up to whole kilobytes: 1 byte gives 1, 1024 gives
                // 1 and 1025 gives 2.
                files.Rows.Add(file.FullName.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar), (file.Length + 1023) / 1024, file.LastWriteTime, file.FullName);
            }
        }
        filesGrid.DataSource = files;
        if (filesGrid.Columns.Contains("Path"))
        {
            // The full path stays in the bound row for the double-click handler but is hidden from
            // view.
            filesGrid.Columns["Path"].IsVisible = false;
        }
    }

    private void FilesGrid_CellDoubleClick(object sender, GridViewCellEventArgs e)
    {
        if (filesGrid.CurrentRow != null && filesGrid.CurrentRow.DataBoundItem is DataRowView)
        {
            Notifier.OpenDocument(ValueConverter.ToText(((DataRowView)filesGrid.CurrentRow.DataBoundItem)["Path"]), false);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.filesGrid = new RadGridView();
        this.closeButton = new RadButton();
        ((ISupportInitialize)this.filesGrid).BeginInit();
        ((ISupportInitialize)this.filesGrid.MasterTemplate).BeginInit();
        ((ISupportInitialize)this.closeButton).BeginInit();
        ((ISupportInitialize)this).BeginInit();
        this.SuspendLayout();
        // 
        // filesGrid
        // 
        this.filesGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.filesGrid.Location = new Point(12, 12);
        this.filesGrid.MasterTemplate.AllowAddNewRow = false;
        this.filesGrid.MasterTemplate.AllowDeleteRow = false;
        this.filesGrid.MasterTemplate.AllowEditRow = false;
        this.filesGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
        this.filesGrid.Name = "filesGrid";
        this.filesGrid.ShowGroupPanel = false;
        this.filesGrid.Size = new Size(536, 300);
        this.filesGrid.TabIndex = 0;
        this.filesGrid.CellDoubleClick += new GridViewCellEventHandler(this.FilesGrid_CellDoubleClick);
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Location = new Point(468, 320);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(80, 24);
        this.closeButton.TabIndex = 1;
        this.closeButton.Text = "Close";
        // 
        // RecordListForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(560, 356);
        this.Controls.Add(this.filesGrid);
        this.Controls.Add(this.closeButton);
        this.Name = "RecordListForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Load += new EventHandler(this.RecordListForm_Load);
        ((ISupportInitialize)this.filesGrid.MasterTemplate).EndInit();
        ((ISupportInitialize)this.filesGrid).EndInit();
        ((ISupportInitialize)this.closeButton).EndInit();
        ((ISupportInitialize)this).EndInit();
        this.ResumeLayout(false);
    }
}
