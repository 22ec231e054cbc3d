/*
 * Shows a Telerik grid bound to a DataView that callers supply through the setters. The setters
 * must run before the form loads, because Load does the binding. The settings button hands the
 * form's title, owner, table and view to a SettingsDialog shown modally.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class DataGridForm : RadForm {
	private IContainer components;
	private RadGridView gridView;
	private RadPanel buttonPanel;
	private RadButton settingsButton;
	private RadGridView dataGridView;
	private RadButton cancelButton;
	private DataTable sourceTable;
	private string title;
	private string keyColumn;
	private string ownerName;
	private DataView dataView;
	public DataGridForm() {
		InitializeComponent();
	}
	public DataTable GetSourceTable() {
		return sourceTable;
	}
	public void SetSourceTable(DataTable value) {
		sourceTable = value;
	}
	public string GetTitle() {
		return title;
	}
	public void SetTitle(string value) {
		title = value;
	}
	public string GetKeyColumn() {
		return keyColumn;
	}
	public void SetKeyColumn(string value) {
		keyColumn = value;
	}
	public string GetOwnerName() {
		return ownerName;
	}
	public void SetOwnerName(string value) {
		ownerName = value;
	}
	public DataView GetDataView() {
		return dataView;
	}
	public void SetDataView(DataView value) {
		dataView = value;
	}
	private void OnSettingsButtonClick(object sender, EventArgs e) {
		SettingsDialog dialog = new SettingsDialog();
		dialog.SetTitle(this.GetTitle());
		dialog.SetOwnerName(this.GetOwnerName());
		dialog.SetSourceTable(this.GetSourceTable());
		dialog.SetDataView(this.GetDataView());
		((Form)dialog).ShowDialog();
	}
	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Besides layout, this wires two behaviours. Load turns on row auto-sizing and binds the grid.
	/// UserAddedRow fills any empty fields of a new row with the title, a new GUID, a copy of that
	/// key and the owner name. The GUID is set before the copy, so the copy receives it.
	/// </summary>
	private void InitializeComponent() {
		GridViewTextBoxColumn gridViewTextBoxColumn = new GridViewTextBoxColumn();
		GridViewTextBoxColumn gridViewTextBoxColumn2 = new GridViewTextBoxColumn();
		GridViewTextBoxColumn gridViewTextBoxColumn3 = new GridViewTextBoxColumn();
		GridViewTextBoxColumn gridViewTextBoxColumn4 = new GridViewTextBoxColumn();
		GridViewTextBoxColumn gridViewTextBoxColumn5 = new GridViewTextBoxColumn();
		buttonPanel = new RadPanel();
		cancelButton = new RadButton();
		settingsButton = new RadButton();
		dataGridView = new RadGridView();
		((ISupportInitialize)buttonPanel).BeginInit();
		((Control)buttonPanel).SuspendLayout();
		((ISupportInitialize)cancelButton).BeginInit();
		((ISupportInitialize)settingsButton).BeginInit();
		((ISupportInitialize)dataGridView).BeginInit();
		((ISupportInitialize)dataGridView.MasterTemplate).BeginInit();
		((ISupportInitialize)((Control)this)).BeginInit();
		((Control)this).SuspendLayout();
		((Control)buttonPanel).Controls.Add((Control)cancelButton);
		((Control)buttonPanel).Controls.Add((Control)settingsButton);
		((Control)buttonPanel).Dock = DockStyle.Bottom;
		((Control)buttonPanel).Location = new Point(0, 251);
		((Control)buttonPanel).Name = StringTable.Get(2103600136);
		((Control)buttonPanel).Size = new Size(509, 32);
		((Control)buttonPanel).TabIndex = 0;
		((Control)cancelButton).Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		((Control)cancelButton).Location = new Point(444, 4);
		((Control)cancelButton).Name = StringTable.Get(2103600193);
		((Control)cancelButton).Size = new Size(62, 24);
		((Control)cancelButton).TabIndex = 1;
		((Control)cancelButton).Text = StringTable.Get(2103600210);
		((Control)cancelButton).Click += delegate {
			((Form)this).Close();
		};
		((Control)settingsButton).Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		((Control)settingsButton).Location = new Point(3, 4);
		((Control)settingsButton).Name = StringTable.Get(2103605098);
		((Control)settingsButton).Size = new Size(151, 24);
		((Control)settingsButton).TabIndex = 0;
		((Control)settingsButton).Text = StringTable.Get(2103605114);
		((Control)settingsButton).Click += this.OnSettingsButtonClick;
		((Control)dataGridView).BackColor = Color.FromArgb(191, 219, 255);
		((Control)dataGridView).Cursor = Cursors.Default;
		((Control)dataGridView).Dock = DockStyle.Fill;
		((Control)dataGridView).Font = new Font(StringTable.Get(2103602644), 8.25f);
		((Control)dataGridView).ForeColor = Color.Black;
		((Control)dataGridView).ImeMode = ImeMode.NoControl;
		((Control)dataGridView).Location = new Point(0, 0);
		((GridViewTemplate)dataGridView.MasterTemplate).AllowDragToGroup = false;
		gridViewTextBoxColumn.EnableExpressionEditor = false;
		gridViewTextBoxColumn.FieldName = StringTable.Get(2103605080);
		gridViewTextBoxColumn.FormatString = string.Empty;
		gridViewTextBoxColumn.HeaderText = StringTable.Get(2103605167);
		gridViewTextBoxColumn.Name = StringTable.Get(2103605179);
		gridViewTextBoxColumn.Width = 98;
		gridViewTextBoxColumn2.EnableExpressionEditor = false;
		gridViewTextBoxColumn2.FieldName = StringTable.Get(2103605124);
		gridViewTextBoxColumn2.FormatString = string.Empty;
		gridViewTextBoxColumn2.HeaderText = StringTable.Get(2103605124);
		gridViewTextBoxColumn2.Name = StringTable.Get(2103605136);
		gridViewTextBoxColumn2.Width = 389;
		gridViewTextBoxColumn3.EnableExpressionEditor = false;
		gridViewTextBoxColumn3.FieldName = StringTable.Get(2103605041);
		gridViewTextBoxColumn3.HeaderText = StringTable.Get(2103605217);
		gridViewTextBoxColumn3.IsVisible = false;
		gridViewTextBoxColumn3.Name = StringTable.Get(2103605235);
		gridViewTextBoxColumn4.EnableExpressionEditor = false;
		gridViewTextBoxColumn4.FieldName = StringTable.Get(2103605019);
		gridViewTextBoxColumn4.HeaderText = StringTable.Get(2103605217);
		gridViewTextBoxColumn4.IsVisible = false;
		gridViewTextBoxColumn4.Name = StringTable.Get(2103605191);
		gridViewTextBoxColumn5.EnableExpressionEditor = false;
		gridViewTextBoxColumn5.FieldName = StringTable.Get(2103604998);
		gridViewTextBoxColumn5.HeaderText = StringTable.Get(2103605217);
		gridViewTextBoxColumn5.IsVisible = false;
		gridViewTextBoxColumn5.Name = StringTable.Get(2103605205);
		((GridViewTemplate)dataGridView.MasterTemplate).Columns.AddRange(new GridViewDataColumn[5] {
			gridViewTextBoxColumn,
			gridViewTextBoxColumn2,
			gridViewTextBoxColumn3,
			gridViewTextBoxColumn4,
			gridViewTextBoxColumn5
		});
		((Control)dataGridView).Name = StringTable.Get(2103604777);
		((Control)dataGridView).RightToLeft = RightToLeft.No;
		((VisualElement)((RadControl)dataGridView).RootElement).ForeColor = Color.Black;
		dataGridView.ShowGroupPanel = false;
		((Control)dataGridView).Size = new Size(509, 251);
		((Control)dataGridView).TabIndex = 3;
		dataGridView.UserAddedRow += delegate(object sender, GridViewRowEventArgs e) {
			DataRowView rowView = (DataRowView)e.Row.DataBoundItem;
			if (rowView != null) {
				if (ValueConverter.IsEmpty(rowView[StringTable.Get(2103605041)])) {
					rowView[StringTable.Get(2103605041)] = GetTitle();
				}
				if (ValueConverter.IsEmpty(rowView[StringTable.Get(2103604998)])) {
					rowView[StringTable.Get(2103604998)] = Guid.NewGuid().ToString();
				}
				if (ValueConverter.IsEmpty(rowView[StringTable.Get(2103602525)])) {
					rowView[StringTable.Get(2103602525)] = rowView[StringTable.Get(2103604998)];
				}
				if (ValueConverter.IsEmpty(rowView[StringTable.Get(2103605019)])) {
					rowView[StringTable.Get(2103605019)] = GetOwnerName();
				}
			}
		};
		((ContainerControl)this).AutoScaleDimensions = new SizeF(6f, 13f);
		((ContainerControl)this).AutoScaleMode = AutoScaleMode.Font;
		((Form)this).CancelButton = (IButtonControl)cancelButton;
		((Form)this).ClientSize = new Size(509, 283);
		((Control)this).Controls.Add((Control)dataGridView);
		((Control)this).Controls.Add((Control)buttonPanel);
		((Form)this).MinimizeBox = false;
		((Control)this).Name = StringTable.Get(2103604795);
		base.RootElement.ApplyShapeToControl = true;
		((Form)this).ShowIcon = false;
		((Form)this).ShowInTaskbar = false;
		((Form)this).StartPosition = FormStartPosition.CenterParent;
		((Control)this).Text = StringTable.Get(2103604747);
		base.ThemeName = StringTable.Get(2103600668);
		((Form)this).Load += delegate {
			dataGridView.AutoSizeRows = true;
			dataGridView.DataSource = GetDataView();
		};
		((ISupportInitialize)buttonPanel).EndInit();
		((Control)buttonPanel).ResumeLayout(false);
		((ISupportInitialize)cancelButton).EndInit();
		((ISupportInitialize)settingsButton).EndInit();
		((ISupportInitialize)dataGridView.MasterTemplate).EndInit();
		((ISupportInitialize)dataGridView).EndInit();
		((ISupportInitialize)((Control)this)).EndInit();
		((Control)this).ResumeLayout(false);
	}
}
