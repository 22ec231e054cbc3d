/*
 * Dialog that lets the user pick a column from the editor's column definitions and a period
 * queried from the database. After a confirmation it runs three statements keyed by period, column
 * and defaultOwner. The load handler closes the dialog when the editor is editing or when no
 * periods are found. If the database afterwards reports an empty connection string, both this
 * dialog and the editor are closed.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Telerik.WinControls.UI;
using System.ComponentModel;

public sealed class ReportSelectionForm : RadForm
{
	private IContainer components;
	private RadButton applyButton;
	private RadDropDownList columnDropDown;
	private RadPanel contentPanel;
	private RadLabel periodLabel;
	private RadLabel columnLabel;
	private RadLabel titleLabel;
	private RadPanel buttonPanel;
	private RadButton cancelButton;
	private RadDropDownList periodDropDown;
	private XbrlEditorForm editorForm;
	private DataTable columnDefinitions;
	private DataTable periodTable;
	/// <summary>
	/// connectionPath is static, so its initializer runs before this instance initializer even
	/// though it is declared further down.
	/// </summary>
	private IDatabase database = ProviderFactory.CreateProvider(connectionPath);
	private string defaultOwner = string.Empty;
	private string query = string.Empty;
	/// <summary>
	/// The column key set as ValueMember here is also the key OnFormLoad reads IDs from, so the
	/// column drop-down's SelectedValue is such an ID.
	/// </summary>
	public ReportSelectionForm(XbrlEditorForm editor)
	{
		this.InitializeComponent();
		this.editorForm = editor;
		this.columnDefinitions = editor.ColumnDefinitions;
		this.defaultOwner = editor.DefaultOwner;
		this.columnDropDown.DisplayMember = StringTable.ku(2103601547);
		this.columnDropDown.ValueMember = StringTable.ku(2103592004);
		this.columnDropDown.DataSource = this.columnDefinitions;
	}
	private static string connectionPath = string.Concat(StringTable.ku(2103636138), AppSettingsStore.GetLogFolder(), StringTable.ku(2103636195));
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
		this.applyButton = new RadButton();
		this.columnDropDown = new RadDropDownList();
		this.contentPanel = new RadPanel();
		this.periodDropDown = new RadDropDownList();
		this.periodLabel = new RadLabel();
		this.columnLabel = new RadLabel();
		this.titleLabel = new RadLabel();
		this.buttonPanel = new RadPanel();
		this.cancelButton = new RadButton();
		((System.ComponentModel.ISupportInitialize)this.applyButton).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.columnDropDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.contentPanel).BeginInit();
		this.contentPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.periodDropDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.periodLabel).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.columnLabel).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.titleLabel).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.buttonPanel).BeginInit();
		this.buttonPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.cancelButton).BeginInit();
		((System.ComponentModel.ISupportInitialize)this).BeginInit();
		base.SuspendLayout();
		this.applyButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.applyButton.Location = new System.Drawing.Point(120, 3);
		this.applyButton.Name = StringTable.ku(2103678229);
		this.applyButton.Size = new System.Drawing.Size(130, 24);
		this.applyButton.TabIndex = 0;
		this.applyButton.Text = StringTable.ku(2103678318);
		this.applyButton.Click += new System.EventHandler(this.OnApplyClick);
		this.columnDropDown.DropDownAnimationEnabled = true;
		this.columnDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
		this.columnDropDown.Location = new System.Drawing.Point(126, 34);
		this.columnDropDown.Name = StringTable.ku(2103678282);
		this.columnDropDown.ShowImageInEditorArea = true;
		this.columnDropDown.Size = new System.Drawing.Size(182, 20);
		this.columnDropDown.TabIndex = 0;
		this.columnDropDown.Text = StringTable.ku(2103603499);
		this.contentPanel.Controls.Add(this.periodDropDown);
		this.contentPanel.Controls.Add(this.periodLabel);
		this.contentPanel.Controls.Add(this.columnLabel);
		this.contentPanel.Controls.Add(this.titleLabel);
		this.contentPanel.Controls.Add(this.columnDropDown);
		this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.contentPanel.Location = new System.Drawing.Point(0, 0);
		this.contentPanel.Name = StringTable.ku(2103600136);
		this.contentPanel.Size = new System.Drawing.Size(326, 106);
		this.contentPanel.TabIndex = 2;
		this.periodDropDown.DropDownAnimationEnabled = true;
		this.periodDropDown.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
		this.periodDropDown.Location = new System.Drawing.Point(126, 60);
		this.periodDropDown.Name = StringTable.ku(2103678302);
		this.periodDropDown.ShowImageInEditorArea = true;
		this.periodDropDown.Size = new System.Drawing.Size(182, 20);
		this.periodDropDown.TabIndex = 3;
		this.periodDropDown.Text = StringTable.ku(2103603499);
		this.periodLabel.BackColor = System.Drawing.Color.Transparent;
		this.periodLabel.Location = new System.Drawing.Point(11, 60);
		this.periodLabel.Name = StringTable.ku(2103602032);
		this.periodLabel.Size = new System.Drawing.Size(106, 18);
		this.periodLabel.TabIndex = 2;
		this.periodLabel.Text = StringTable.ku(2103678386);
		this.columnLabel.BackColor = System.Drawing.Color.Transparent;
		this.columnLabel.Location = new System.Drawing.Point(11, 36);
		this.columnLabel.Name = StringTable.ku(2103600956);
		this.columnLabel.Size = new System.Drawing.Size(101, 18);
		this.columnLabel.TabIndex = 2;
		this.columnLabel.Text = StringTable.ku(2103678345);
		this.titleLabel.BackColor = System.Drawing.Color.Transparent;
		this.titleLabel.Location = new System.Drawing.Point(32, 9);
		this.titleLabel.Name = StringTable.ku(2103600923);
		this.titleLabel.Size = new System.Drawing.Size(122, 18);
		this.titleLabel.TabIndex = 1;
		this.titleLabel.Text = StringTable.ku(2103678318);
		this.buttonPanel.Controls.Add(this.cancelButton);
		this.buttonPanel.Controls.Add(this.applyButton);
		this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.buttonPanel.Location = new System.Drawing.Point(0, 106);
		this.buttonPanel.Name = StringTable.ku(2103600221);
		this.buttonPanel.Size = new System.Drawing.Size(326, 30);
		this.buttonPanel.TabIndex = 3;
		this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(254, 3);
		this.cancelButton.Name = StringTable.ku(2103601697);
		this.cancelButton.Size = new System.Drawing.Size(66, 24);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = StringTable.ku(2103601713);
		this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(326, 136);
		base.Controls.Add(this.contentPanel);
		base.Controls.Add(this.buttonPanel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		base.Name = StringTable.ku(2103678432);
		base.RootElement.ApplyShapeToControl = true;
		base.ShowInTaskbar = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		base.Text = StringTable.ku(2103678432);
		base.ThemeName = StringTable.ku(2103600668);
		base.Load += new System.EventHandler(this.OnFormLoad);
		((System.ComponentModel.ISupportInitialize)this.applyButton).EndInit();
		((System.ComponentModel.ISupportInitialize)this.columnDropDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.contentPanel).EndInit();
		this.contentPanel.ResumeLayout(false);
		this.contentPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.periodDropDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.periodLabel).EndInit();
		((System.ComponentModel.ISupportInitialize)this.columnLabel).EndInit();
		((System.ComponentModel.ISupportInitialize)this.titleLabel).EndInit();
		((System.ComponentModel.ISupportInitialize)this.buttonPanel).EndInit();
		this.buttonPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.cancelButton).EndInit();
		((System.ComponentModel.ISupportInitialize)this).EndInit();
		base.ResumeLayout(false);
	}
	/// <summary>
	/// Builds an ID list from every column definition, queries matching periods, and binds them as
	/// ID to "start separator end" text in a Hashtable.
	/// </summary>
	private void OnFormLoad(object sender, System.EventArgs e)
	{
		if (this.editorForm.IsEditing)
		{
			Notifier.ShowWarning(StringTable.ku(2103678462));
			base.Close();
			return;
		}
		string idList = string.Empty;
		string text = string.Empty;
		if (this.columnDefinitions.Rows.Count > 0)
		{
			idList = string.Empty;
			for (int index = 0; index < this.columnDefinitions.Rows.Count; index++)
			{
				// Each ID is escaped and wrapped between two table strings. The trailing commas
				// are trimmed when the list is placed in the query.
				idList = string.Concat(new string[]
				{
					idList,
					StringTable.ku(2103599985),
					SqlEscaper.Escape(ValueConverter.bpf(this.columnDefinitions.Rows[index][StringTable.ku(2103592004)])),
					StringTable.ku(2103677953)
				});
			}
		}
		try
		{
			this.query = string.Empty;
			this.query = StringTable.ku(2103677967) + idList.TrimEnd(new char[]
			{
				','
			}) + StringTable.ku(2103636314);
			this.periodTable = this.database.QueryTable(this.query);
			if (this.periodTable.Rows.Count > 0)
			{
				text = string.Empty;
				Hashtable periods = new Hashtable();
				this.periodDropDown.Items.Clear();
				for (int index = 0; index < this.periodTable.Rows.Count; index++)
				{
					text = ValueConverter.bpf(ValueConverter.bpl(this.periodTable.Rows[index][StringTable.ku(2103592701)]).ToString(StringTable.ku(2103586083)) + StringTable.ku(2103579387) + ValueConverter.bpl(this.periodTable.Rows[index][StringTable.ku(2103591218)]).ToString(StringTable.ku(2103586083)));
					// Hashtable.Add throws on a repeated ID, which ends the fill inside the try
					// before the drop-down is bound.
					periods.Add(ValueConverter.bpf(this.periodTable.Rows[index][StringTable.ku(2103592004)]), text);
				}
				this.periodDropDown.DisplayMember = StringTable.ku(2103601313);
				this.periodDropDown.ValueMember = StringTable.ku(2103678027);
				this.periodDropDown.DataSource = periods;
			}
			else
			{
				// Close is called before the notice, so the message appears without the dialog
				// behind it.
				base.Close();
				Notifier.ShowInfo(StringTable.ku(2103678033));
			}
		}
		catch
		{
		}
	}
	/// <summary>
	/// Reads both selections before asking for confirmation. Answering No leaves the data untouched
	/// and the dialog open.
	/// </summary>
	private void OnApplyClick(object sender, System.EventArgs e)
	{
		string selectedColumn = string.Empty;
		string selectedPeriod = string.Empty;
		selectedColumn = ValueConverter.bpf(this.columnDropDown.SelectedValue);
		selectedPeriod = ValueConverter.bpf(this.periodDropDown.SelectedValue);
		try
		{
			if (Notifier.AskQuestion(StringTable.ku(2103678090)) == System.Windows.Forms.DialogResult.No)
			{
				return;
			}
			this.query = string.Empty;
			// All three statements take the same period, column and owner values, each passed
			// through SqlEscaper. They run in this order and their results are not used.
			this.query = string.Concat(new string[]
			{
				StringTable.ku(2103678150),
				SqlEscaper.Escape(selectedPeriod),
				StringTable.ku(2103678781),
				SqlEscaper.Escape(selectedColumn),
				StringTable.ku(2103678750),
				SqlEscaper.Escape(this.defaultOwner),
				StringTable.ku(2103599985)
			});
			this.database.QueryScalar(this.query);
			this.query = string.Empty;
			this.query = string.Concat(new string[]
			{
				StringTable.ku(2103678841),
				SqlEscaper.Escape(selectedPeriod),
				StringTable.ku(2103678890),
				SqlEscaper.Escape(selectedColumn),
				StringTable.ku(2103678750),
				SqlEscaper.Escape(this.defaultOwner),
				StringTable.ku(2103599985)
			});
			this.database.QueryScalar(this.query);
			this.query = string.Empty;
			this.query = string.Concat(new string[]
			{
				StringTable.ku(2103678853),
				SqlEscaper.Escape(selectedPeriod),
				StringTable.ku(2103678890),
				SqlEscaper.Escape(selectedColumn),
				StringTable.ku(2103678750),
				SqlEscaper.Escape(this.defaultOwner),
				StringTable.ku(2103599985)
			});
			this.database.QueryScalar(this.query);
			if (this.database.GetConnectionString() == string.Empty)
			{
				base.Close();
				Notifier.ShowInfo(StringTable.ku(2103678965));
				Notifier.ShowInfo(StringTable.ku(2103678498));
				// Closed once this dialog's loop has ended: a main form closed inside a modal loop leaves Mono's main loop running.
				this.editorForm.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.editorForm.Close));
			}
		}
		catch (Exception ex)
		{
			Notifier.ShowError(ex);
		}
	}
	/// <summary>
	/// cancelButton also carries DialogResult.Cancel. This explicit Close covers the case where the
	/// form is not shown modally.
	/// </summary>
	private void OnCancelClick(object sender, System.EventArgs e)
	{
		base.Close();
	}
}
