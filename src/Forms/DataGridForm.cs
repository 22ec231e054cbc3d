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
		((Form)(object)dialog).ShowDialog();
	}
	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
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
		((Control)(object)buttonPanel).SuspendLayout();
		((ISupportInitialize)cancelButton).BeginInit();
		((ISupportInitialize)settingsButton).BeginInit();
		((ISupportInitialize)dataGridView).BeginInit();
		((ISupportInitialize)dataGridView.MasterTemplate).BeginInit();
		((ISupportInitialize)((Control)(object)this)).BeginInit();
		((Control)(object)this).SuspendLayout();
		((Control)(object)buttonPanel).Controls.Add((Control)(object)cancelButton);
		((Control)(object)buttonPanel).Controls.Add((Control)(object)settingsButton);
		((Control)(object)buttonPanel).Dock = DockStyle.Bottom;
		((Control)(object)buttonPanel).Location = new Point(0, 251);
		((Control)(object)buttonPanel).Name = StringTable.Get(2103600136);
		((Control)(object)buttonPanel).Size = new Size(509, 32);
		((Control)(object)buttonPanel).TabIndex = 0;
		((Control)(object)cancelButton).Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		((Control)(object)cancelButton).Location = new Point(444, 4);
		((Control)(object)cancelButton).Name = StringTable.Get(2103600193);
		((Control)(object)cancelButton).Size = new Size(62, 24);
		((Control)(object)cancelButton).TabIndex = 1;
		((Control)(object)cancelButton).Text = StringTable.Get(2103600210);
		((Control)(object)cancelButton).Click += delegate {
			((Form)(object)this).Close();
		};
		((Control)(object)settingsButton).Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		((Control)(object)settingsButton).Location = new Point(3, 4);
		((Control)(object)settingsButton).Name = StringTable.Get(2103605098);
		((Control)(object)settingsButton).Size = new Size(151, 24);
		((Control)(object)settingsButton).TabIndex = 0;
		((Control)(object)settingsButton).Text = StringTable.Get(2103605114);
		((Control)(object)settingsButton).Click += this.OnSettingsButtonClick;
		((Control)(object)dataGridView).BackColor = Color.FromArgb(191, 219, 255);
		((Control)(object)dataGridView).Cursor = Cursors.Default;
		((Control)(object)dataGridView).Dock = DockStyle.Fill;
		((Control)(object)dataGridView).Font = new Font(StringTable.Get(2103602644), 8.25f);
		((Control)(object)dataGridView).ForeColor = Color.Black;
		((Control)(object)dataGridView).ImeMode = ImeMode.NoControl;
		((Control)(object)dataGridView).Location = new Point(0, 0);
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
		((Control)(object)dataGridView).Name = StringTable.Get(2103604777);
		((Control)(object)dataGridView).RightToLeft = RightToLeft.No;
		((VisualElement)((RadControl)(object)dataGridView).RootElement).ForeColor = Color.Black;
		dataGridView.ShowGroupPanel = false;
		((Control)(object)dataGridView).Size = new Size(509, 251);
		((Control)(object)dataGridView).TabIndex = 3;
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
		((ContainerControl)(object)this).AutoScaleDimensions = new SizeF(6f, 13f);
		((ContainerControl)(object)this).AutoScaleMode = AutoScaleMode.Font;
		((Form)(object)this).CancelButton = (IButtonControl)(object)cancelButton;
		((Form)(object)this).ClientSize = new Size(509, 283);
		((Control)(object)this).Controls.Add((Control)(object)dataGridView);
		((Control)(object)this).Controls.Add((Control)(object)buttonPanel);
		((Form)(object)this).MinimizeBox = false;
		((Control)(object)this).Name = StringTable.Get(2103604795);
		base.RootElement.ApplyShapeToControl = true;
		((Form)(object)this).ShowIcon = false;
		((Form)(object)this).ShowInTaskbar = false;
		((Form)(object)this).StartPosition = FormStartPosition.CenterParent;
		((Control)(object)this).Text = StringTable.Get(2103604747);
		base.ThemeName = StringTable.Get(2103600668);
		((Form)(object)this).Load += delegate {
			dataGridView.AutoSizeRows = true;
			dataGridView.DataSource = GetDataView();
		};
		((ISupportInitialize)buttonPanel).EndInit();
		((Control)(object)buttonPanel).ResumeLayout(false);
		((ISupportInitialize)cancelButton).EndInit();
		((ISupportInitialize)settingsButton).EndInit();
		((ISupportInitialize)dataGridView.MasterTemplate).EndInit();
		((ISupportInitialize)dataGridView).EndInit();
		((ISupportInitialize)((Control)(object)this)).EndInit();
		((Control)(object)this).ResumeLayout(false);
	}
}
