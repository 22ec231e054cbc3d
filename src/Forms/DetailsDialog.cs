/*
 * Builds a fixed-size, read-only dialog of name/value lines about the running copy, reading each
 * value once, when the dialog is constructed; nothing is refreshed while it stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

// The details of this copy of the program: version, edition and the folders and database it works with.
public sealed class DetailsDialog : RadForm
{
    public DetailsDialog()
    {
        ListView details = new ListView();
        RadButton closeButton = new RadButton();
        this.SuspendLayout();
        details.Dock = DockStyle.Fill;
        details.FullRowSelect = true;
        // With no headers, the two unnamed columns read as a plain label/value table. Their
        // widths, 150 + 330 = 480, fit inside the 500-pixel client width.
        details.HeaderStyle = ColumnHeaderStyle.None;
        details.View = View.Details;
        details.Columns.Add(string.Empty, 150);
        details.Columns.Add(string.Empty, 330);
        AddLine(details, "Program", Application.ProductName);
        AddLine(details, "Version", Application.ProductVersion);
        AddLine(details, "Product code", AppSettingsStore.GetHelpUrl());
        AddLine(details, "Edition", AppSettingsStore.GetEditionName());
        AddLine(details, "Program folder", Application.StartupPath);
        AddLine(details, "Data folder", AppSettingsStore.GetDataFolder());
        AddLine(details, "Company database", AppSettingsStore.GetLogFolder());
        AddLine(details, "Server", AppSettingsStore.GetServerName());
        closeButton.DialogResult = DialogResult.OK;
        closeButton.Dock = DockStyle.Bottom;
        closeButton.Size = new Size(500, 26);
        closeButton.Text = "Close";
        // The one button serves as both accept and cancel, so Enter and Escape both close the
        // dialog with DialogResult.OK.
        this.AcceptButton = closeButton;
        this.CancelButton = closeButton;
        this.ClientSize = new Size(500, 230);
        this.Controls.Add(details);
        // Docking runs in reverse order of adding, so the button, added last, takes the bottom
        // edge first and the list fills the rest.
        this.Controls.Add(closeButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Details";
        this.ResumeLayout(false);
    }

    /// <summary>
    /// A null value becomes an empty second cell rather than a missing one.
    /// </summary>
    private static void AddLine(ListView list, string name, string value)
    {
        ListViewItem item = new ListViewItem(name);
        item.SubItems.Add(value ?? string.Empty);
        list.Items.Add(item);
    }
}
