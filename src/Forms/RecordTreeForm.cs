/*
 * Shows selected rows of a source DataTable as a tree in a grid. The constructor only stores its
 * arguments and clones the table with one extra column. When the form loads, LoadRecords picks
 * rows by mode, filter, link or scope and record, copies them into the clone, adds a parent row
 * per group key it can find, relates rows to parents and binds the result as a self-referencing
 * hierarchy. Grid events colour rows, build tooltips, navigate on double-click and, from a context
 * menu, open another instance of this form for the clicked row. When parentView is set, extra
 * columns mirror the parent grid, and FillParentValues fills them from the editor's
 * HierarchyTable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed class RecordTreeForm : RadForm
{
	private System.ComponentModel.IContainer components;

	private RadGridView recordGrid;

	private RadContextMenu rowContextMenu;

	private RadMenuItem firstModeMenuItem;

	private RadMenuItem secondModeMenuItem;

	private RadPanel footerPanel;

	private RadLabel footerLabel;

	private RadButton closeButton;

	/// <summary>
	/// Used only in the mode that matches the first menu item's tag, and escaped before it goes
	/// into the select expression.
	/// </summary>
	private string filterValue = string.Empty;

	/// <summary>
	/// Compared against the two menu items' Tag values; a form opened from the context menu
	/// receives the clicked item's tag here.
	/// </summary>
	private string viewMode = string.Empty;

	private DataTable sourceTable;

	/// <summary>
	/// Clone of the source schema plus one trailing column; the copy loops stop one column short
	/// because source rows have no value for it.
	/// </summary>
	private DataTable treeTable;

	/// <summary>
	/// Each row of this table yields three grid columns, all named from the same id field but with
	/// different prefixes.
	/// </summary>
	private DataTable valueColumnTable;

	/// <summary>
	/// Rows whose key equals this id are drawn purple and set the window title. In the second mode
	/// they also get 100 in the hidden sort column.
	/// </summary>
	private int recordId;

	private int scopeId;

	/// <summary>
	/// Chooses the select expression only when positive and the first mode is not active; zero or
	/// less falls back to scope and record.
	/// </summary>
	private int linkId;

	private XbrlEditorForm editorForm;

	/// <summary>
	/// Public and not set by the constructor, so a caller must assign it before the form loads for
	/// mirrored columns, parent navigation and value filling to take effect.
	/// </summary>
	public ColumnEditorForm parentView;

	/// <summary>
	/// Set only while a context menu opens on an eligible cell and reset to null on every opening,
	/// so the menu handler never acts on an earlier row.
	/// </summary>
	private GridDataCellElement contextCell;

	public RecordTreeForm(XbrlEditorForm editor, string filter, string mode, DataTable sourceRows, DataTable valueColumns, int record, int scope, int link)
	{
		// Only stores state; nothing is selected or bound until Load runs LoadRecords.
		editorForm = editor;
		filterValue = filter;
		viewMode = mode;
		sourceTable = sourceRows;
		valueColumnTable = valueColumns;
		recordId = record;
		scopeId = scope;
		linkId = link;
		// Clone copies columns but no rows, so column positions match the source and the
		// index-based copying lines up.
		treeTable = sourceRows.Clone();
		treeTable.Columns.Add(StringTable.ku(2103603173));
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Every BeginInit is paired with an EndInit, and layout is resumed only after all properties
	/// are set. The close button both closes on click and is the form's CancelButton, so Escape
	/// also closes. Load is hooked here, which defers building the grid until the form is shown and
	/// the public parentView has had a chance to be set.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		recordGrid = new RadGridView();
		rowContextMenu = new RadContextMenu(components);
		firstModeMenuItem = new RadMenuItem();
		secondModeMenuItem = new RadMenuItem();
		footerPanel = new RadPanel();
		footerLabel = new RadLabel();
		closeButton = new RadButton();
		((System.ComponentModel.ISupportInitialize)recordGrid).BeginInit();
		((System.ComponentModel.ISupportInitialize)recordGrid.MasterTemplate).BeginInit();
		((System.ComponentModel.ISupportInitialize)footerPanel).BeginInit();
		footerPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)footerLabel).BeginInit();
		((System.ComponentModel.ISupportInitialize)closeButton).BeginInit();
		((System.ComponentModel.ISupportInitialize)this).BeginInit();
		SuspendLayout();
		recordGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		recordGrid.Location = new System.Drawing.Point(0, 0);
		recordGrid.Name = StringTable.ku(2103602405);
		recordGrid.ShowGroupPanel = false;
		recordGrid.Size = new System.Drawing.Size(427, 216);
		recordGrid.TabIndex = 0;
		recordGrid.Text = StringTable.ku(2103602420);
		rowContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[2] { firstModeMenuItem, secondModeMenuItem });
		firstModeMenuItem.AccessibleDescription = StringTable.ku(2103602377);
		firstModeMenuItem.AccessibleName = StringTable.ku(2103602377);
		firstModeMenuItem.Name = StringTable.ku(2103602978);
		firstModeMenuItem.Tag = StringTable.ku(2103602993);
		firstModeMenuItem.Text = StringTable.ku(2103602377);
		firstModeMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
		secondModeMenuItem.AccessibleDescription = StringTable.ku(2103603007);
		secondModeMenuItem.AccessibleName = StringTable.ku(2103603007);
		secondModeMenuItem.Name = StringTable.ku(2103602960);
		secondModeMenuItem.Tag = StringTable.ku(2103603040);
		secondModeMenuItem.Text = StringTable.ku(2103603007);
		secondModeMenuItem.Visibility = Telerik.WinControls.ElementVisibility.Visible;
		footerPanel.Controls.Add(footerLabel);
		footerPanel.Controls.Add(closeButton);
		footerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		footerPanel.Location = new System.Drawing.Point(0, 216);
		footerPanel.Margin = new System.Windows.Forms.Padding(0);
		footerPanel.Name = StringTable.ku(2103600136);
		footerPanel.Size = new System.Drawing.Size(427, 20);
		footerPanel.TabIndex = 1;
		((Telerik.WinControls.Primitives.BorderPrimitive)((RadControl)footerPanel).GetChildAt(0).GetChildAt(1)).Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
		footerLabel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom;
		footerLabel.Location = new System.Drawing.Point(-2, 3);
		footerLabel.Name = StringTable.ku(2103600923);
		footerLabel.Size = new System.Drawing.Size(315, 18);
		footerLabel.TabIndex = 1;
		footerLabel.Text = StringTable.ku(2103603053);
		closeButton.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		closeButton.Location = new System.Drawing.Point(377, 2);
		closeButton.Name = StringTable.ku(2103603120);
		closeButton.Size = new System.Drawing.Size(50, 18);
		closeButton.TabIndex = 0;
		closeButton.Text = StringTable.ku(2103600210);
		closeButton.Click += delegate
		{
			Close();
		};
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.CancelButton = closeButton;
		base.ClientSize = new System.Drawing.Size(427, 236);
		base.Controls.Add(recordGrid);
		base.Controls.Add(footerPanel);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
		base.Name = StringTable.ku(2103603079);
		base.RootElement.ApplyShapeToControl = true;
		base.ShowInTaskbar = false;
		base.Text = StringTable.ku(2103603094);
		base.ThemeName = StringTable.ku(2103600668);
		base.Load += delegate
		{
			LoadRecords();
		};
		((System.ComponentModel.ISupportInitialize)recordGrid.MasterTemplate).EndInit();
		((System.ComponentModel.ISupportInitialize)recordGrid).EndInit();
		((System.ComponentModel.ISupportInitialize)footerPanel).EndInit();
		footerPanel.ResumeLayout(false);
		footerPanel.PerformLayout();
		((System.ComponentModel.ISupportInitialize)footerLabel).EndInit();
		((System.ComponentModel.ISupportInitialize)closeButton).EndInit();
		((System.ComponentModel.ISupportInitialize)this).EndInit();
		ResumeLayout(false);
	}

	private void LoadRecords()
	{
		// BeginLoadData suspends notifications and index upkeep while many rows are added;
		// EndLoadData after the loop restores them.
		treeTable.BeginLoadData();
		// dictionary maps a group key to the id of the parent row already copied for it.
		// dictionary2 holds the keys already shown in the second mode.
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		Dictionary<string, bool> dictionary2 = new Dictionary<string, bool>();
		DataRow[] array = null;
		// Three ways to choose rows: the first mode filters by the escaped filter value; otherwise
		// a positive linkId selects by link; otherwise scope and record ids together select the
		// rows.
		if (viewMode == StringTable.ku(2103602993))
		{
			array = sourceTable.Select(StringTable.ku(2103599624) + SqlEscaper.Escape(filterValue) + StringTable.ku(2103603190));
		}
		else if (linkId > 0)
		{
			array = sourceTable.Select(StringTable.ku(2103602749) + linkId + StringTable.ku(2103599985));
		}
		else
		{
			array = sourceTable.Select(StringTable.ku(2103602703) + scopeId + StringTable.ku(2103602787) + recordId);
		}
		for (int i = 0; i < array.Length; i++)
		{
			DataRow dataRow = array[i];
			// In the second mode only the first row for each value of this column is kept; later
			// rows with the same value are skipped before anything is copied.
			if (viewMode == StringTable.ku(2103603040) && dictionary2.ContainsKey(ValueConverter.bpf(dataRow[StringTable.ku(2103602800)])))
			{
				continue;
			}
			if (viewMode == StringTable.ku(2103603040))
			{
				dictionary2.Add(ValueConverter.bpf(dataRow[StringTable.ku(2103602800)]), value: true);
			}
			DataRow dataRow2 = treeTable.NewRow();
			// Stops at Count - 1 to leave out the trailing column added in the constructor, which
			// has no source counterpart.
			for (int columnIndex = 0; columnIndex < treeTable.Columns.Count - 1; columnIndex++)
			{
				dataRow2[columnIndex] = dataRow[columnIndex];
			}
			treeTable.Rows.Add(dataRow2);
			// A group key seen before reuses the stored parent id, so rows sharing a key get a
			// single parent row. For example, three rows with key K cause one lookup and one
			// copied parent, and the second and third rows read its id from the dictionary.
			if (dictionary.ContainsKey(ValueConverter.bpf(dataRow[StringTable.ku(2103602752)])))
			{
				dataRow2[StringTable.ku(2103602768)] = dictionary[ValueConverter.bpf(dataRow[StringTable.ku(2103602752)])];
			}
			else
			{
				DataRow dataRow3 = treeTable.NewRow();
				// The parent is the first source row matching the key. When none matches, nothing
				// is stored, the child keeps the parent value copied from its source row, and the
				// next row with the same key repeats the lookup.
				DataRow dataRow4 = editorForm.DocumentRepository.FindFirstRow(sourceTable, StringTable.ku(2103602849) + SqlEscaper.Escape(ValueConverter.bpf(dataRow2[StringTable.ku(2103602752)])) + StringTable.ku(2103602871));
				if (dataRow4 != null)
				{
					for (int parentColumnIndex = 0; parentColumnIndex < treeTable.Columns.Count - 1; parentColumnIndex++)
					{
						dataRow3[parentColumnIndex] = dataRow4[parentColumnIndex];
					}
					treeTable.Rows.Add(dataRow3);
					dataRow2[StringTable.ku(2103602768)] = dataRow3[StringTable.ku(2103602831)];
					// dictionary.Count therefore counts the distinct group keys that found a
					// parent, which later decides whether value columns are hidden.
					dictionary[ValueConverter.bpf(dataRow[StringTable.ku(2103602752)])] = ValueConverter.bpc(dataRow3[StringTable.ku(2103602831)]);
				}
			}
			if (viewMode == StringTable.ku(2103603040))
			{
				// The selected record gets 100 in the hidden sort column and names the window.
				// Other rows get a marker from the numeric field: -1 and 1 each map to a fixed
				// string, and any other number is shown as its ToString() text.
				if (ValueConverter.bpc(dataRow2[StringTable.ku(2103602831)]) == recordId)
				{
					dataRow2[StringTable.ku(2103602842)] = 100;
					Text = StringTable.ku(2103602922) + ValueConverter.bpf(dataRow2[StringTable.ku(2103602881)]);
				}
				else if (ValueConverter.bpa(dataRow2[StringTable.ku(2103602903)]) == -1.0)
				{
					dataRow2[StringTable.ku(2103601442)] = StringTable.ku(2103601459);
				}
				else if (ValueConverter.bpa(dataRow2[StringTable.ku(2103602903)]) == 1.0)
				{
					dataRow2[StringTable.ku(2103601442)] = StringTable.ku(2103601467);
				}
				else
				{
					dataRow2[StringTable.ku(2103601442)] = ValueConverter.bpa(dataRow2[StringTable.ku(2103602903)]).ToString();
				}
			}
			else if (ValueConverter.bpc(dataRow2[StringTable.ku(2103602831)]) == recordId)
			{
				Text = StringTable.ku(2103601411) + ValueConverter.bpf(dataRow2[StringTable.ku(2103602881)]);
			}
		}
		treeTable.EndLoadData();
		DataSet dataSet = new DataSet();
		dataSet.Tables.Add(treeTable);
		// The relation ties each row's parent column to another row's key column. With
		// AutoGenerateHierarchy the grid nests rows under their parents, and rows whose parent
		// value is empty appear at the top level.
		dataSet.Relations.Add(new DataRelation(StringTable.ku(2103601437), treeTable.Columns[StringTable.ku(2103602831)], treeTable.Columns[StringTable.ku(2103602768)]));
		firstModeMenuItem.Click += OnModeMenuItemClick;
		secondModeMenuItem.Click += OnModeMenuItemClick;
		recordGrid.MasterTemplate.AllowAddNewRow = false;
		recordGrid.MasterTemplate.AllowDragToGroup = false;
		recordGrid.MasterTemplate.EnableFiltering = false;
		// The menu appears only on data cells of the name column whose row has a non-zero sort
		// value; every other target cancels it. The first item is disabled when this form is
		// already in the first mode, and the second follows the row's flag field.
		recordGrid.ContextMenuOpening += delegate(object sender, ContextMenuOpeningEventArgs e)
		{
			contextCell = null;
			GridDataCellElement gridDataCellElement = e.ContextMenuProvider as GridDataCellElement;
			if (gridDataCellElement == null)
			{
				e.Cancel = true;
			}
			else if (gridDataCellElement.ColumnInfo.Name == StringTable.ku(2103602881))
			{
				if (!(gridDataCellElement.RowInfo.DataBoundItem is DataRowView dataRowView2) || ValueConverter.bpc(dataRowView2[StringTable.ku(2103602842)]) == 0)
				{
					e.Cancel = true;
				}
				else
				{
					e.ContextMenu = rowContextMenu.DropDown;
					contextCell = gridDataCellElement;
					firstModeMenuItem.Enabled = viewMode != StringTable.ku(2103602993);
					secondModeMenuItem.Enabled = ValueConverter.boy(dataRowView2[StringTable.ku(2103601484)]);
				}
			}
			else
			{
				e.Cancel = true;
			}
		};
		// The selected record's text is purple. Hot-tracked, current and selected rows drop local
		// fill values so the theme's highlight shows. Other rows are coloured by flags in order:
		// either of the first two gives grey, the next gives pink, and the one that also enables
		// the second menu item gives light cyan. Resetting in the last branch stops a reused row
		// element from keeping another row's colour.
		recordGrid.RowFormatting += delegate(object sender, RowFormattingEventArgs e)
		{
			if (ValueConverter.bpc(e.RowElement.RowInfo.Cells[StringTable.ku(2103602831)].Value) == recordId)
			{
				e.RowElement.ForeColor = Color.Purple;
			}
			else
			{
				e.RowElement.ForeColor = Color.Black;
			}
			if (e.RowElement.RowVisualState == GridRowElement.RowVisualStates.HotTracking || e.RowElement.RowVisualState == GridRowElement.RowVisualStates.Current || e.RowElement.RowVisualState == GridRowElement.RowVisualStates.Selected)
			{
				e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
				e.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
				e.RowElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
			}
			else if (ValueConverter.bpc(e.RowElement.RowInfo.Cells[StringTable.ku(2103599793)].Value) == 1 || ValueConverter.bpc(e.RowElement.RowInfo.Cells[StringTable.ku(2103599746)].Value) == 1)
			{
				e.RowElement.DrawFill = true;
				e.RowElement.NumberOfColors = 1;
				e.RowElement.BackColor = Color.FromArgb(242, 242, 242);
			}
			else if (ValueConverter.bpc(e.RowElement.RowInfo.Cells[StringTable.ku(2103601570)].Value) == 1)
			{
				e.RowElement.DrawFill = true;
				e.RowElement.NumberOfColors = 1;
				e.RowElement.BackColor = Color.FromArgb(254, 236, 244);
			}
			else if (ValueConverter.bpc(e.RowElement.RowInfo.Cells[StringTable.ku(2103601484)].Value) == 1)
			{
				e.RowElement.DrawFill = true;
				e.RowElement.NumberOfColors = 1;
				e.RowElement.BackColor = Color.LightCyan;
			}
			else
			{
				e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
				e.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
				e.RowElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
			}
		};
		// Data cells show their own text. Header tooltips show the header text, except with
		// parentView set and a column index above fixedColumnCount + 2, where the FieldName is
		// shown; mirrored columns carry the parent grid's header text as FieldName and a number as
		// header.
		recordGrid.ToolTipTextNeeded += delegate(object sender, ToolTipTextNeededEventArgs e)
		{
			if (sender is GridDataCellElement)
			{
				e.ToolTipText = ((RadItem)(sender as GridDataCellElement)).Text;
			}
			else if (sender is GridHeaderCellElement)
			{
				GridHeaderCellElement gridHeaderCellElement = sender as GridHeaderCellElement;
				e.ToolTipText = ((parentView == null) ? gridHeaderCellElement.ColumnInfo.HeaderText : ((gridHeaderCellElement.ColumnIndex > parentView.fixedColumnCount + 2) ? gridHeaderCellElement.ColumnInfo.FieldName : gridHeaderCellElement.ColumnInfo.HeaderText));
			}
		};
		// Double-click on the name column or a visible value column navigates. If the parent
		// view's ledger table has a row with this row's key, the parent grid moves there.
		// Otherwise the editor's tree node found by the row's path field is revealed, and nothing
		// happens if none is found.
		recordGrid.CellDoubleClick += delegate(object sender, GridViewCellEventArgs e)
		{
			if (e.Column.Name == StringTable.ku(2103602881) || e.Column.Name.StartsWith(StringTable.ku(2103599756)))
			{
				if (e.Row.DataBoundItem is DataRowView dataRowView2)
				{
					if (parentView != null && parentView.ledgerTable.Rows.Find(ValueConverter.bpc(dataRowView2[StringTable.ku(2103601343)])) != null)
					{
						parentView.NavigateToRow(ValueConverter.bpf(dataRowView2[StringTable.ku(2103601343)]), string.Empty);
					}
					else
					{
						RadTreeNode radTreeNode = editorForm.FindNodeByPath(ValueConverter.bpf(dataRowView2[StringTable.ku(2103599849)]));
						if (radTreeNode != null)
						{
							editorForm.RevealNode(radTreeNode);
						}
					}
				}
			}
		};
		// Columns are declared by hand with names matching the tree table's fields so bound values
		// land in them. Of these ten, only the name column is visible, and it is pinned and 250
		// wide.
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103602831), StringTable.ku(2103602831), StringTable.ku(2103602831));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103602768), StringTable.ku(2103602768), StringTable.ku(2103602768));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103602881), StringTable.ku(2103601519), StringTable.ku(2103602881));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103602752), StringTable.ku(2103602752), StringTable.ku(2103602752));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103602842), StringTable.ku(2103602842), StringTable.ku(2103602842));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103601532), StringTable.ku(2103601532), StringTable.ku(2103601532));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103599793), StringTable.ku(2103599793), StringTable.ku(2103599793));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103599746), StringTable.ku(2103599746), StringTable.ku(2103599746));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103601484), StringTable.ku(2103601484), StringTable.ku(2103601484));
		recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103601570), StringTable.ku(2103601570), StringTable.ku(2103601570));
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602831)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602768)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602881)].ReadOnly = true;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602881)].IsPinned = true;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602881)].Width = 250;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602881)].AllowFiltering = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602881)].AllowSort = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602752)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103602842)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103601532)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103599793)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103599746)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103601484)].IsVisible = false;
		recordGrid.MasterTemplate.Columns[StringTable.ku(2103601570)].IsVisible = false;
		// Rows sort by the sort column first, then by the second hidden field, so the 100 written
		// for the selected record in the second mode places it after rows with smaller values
		// there.
		recordGrid.MasterTemplate.SortDescriptors.Add(StringTable.ku(2103602842), ListSortDirection.Ascending);
		recordGrid.MasterTemplate.SortDescriptors.Add(StringTable.ku(2103601532), ListSortDirection.Ascending);
		// The narrow marker column is added only in the second mode and shares its name with the
		// column the constructor appended to the tree table.
		if (viewMode == StringTable.ku(2103603040))
		{
			recordGrid.MasterTemplate.Columns.Add(StringTable.ku(2103603173), string.Empty, StringTable.ku(2103603173));
			recordGrid.MasterTemplate.Columns[StringTable.ku(2103603173)].MaxWidth = 15;
			recordGrid.MasterTemplate.Columns[StringTable.ku(2103603173)].Width = 15;
			recordGrid.MasterTemplate.Columns[StringTable.ku(2103603173)].TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
		}
		for (int j = 0; j < valueColumnTable.Rows.Count; j++)
		{
			DataRow dataRow5 = valueColumnTable.Rows[j];
			// This is the visible value column; the two that follow use other prefixes with the
			// same id suffix and stay hidden. For example, two rows in the value column table give
			// six grid columns, two of them visible.
			GridViewTextBoxColumn gridViewTextBoxColumn = new GridViewTextBoxColumn(StringTable.ku(2103599756) + ValueConverter.bpf(dataRow5[StringTable.ku(2103601589)]), StringTable.ku(2103599756) + ValueConverter.bpf(dataRow5[StringTable.ku(2103601589)]));
			gridViewTextBoxColumn.HeaderText = ValueConverter.bpf(dataRow5[StringTable.ku(2103601547)]);
			gridViewTextBoxColumn.Width = 50;
			gridViewTextBoxColumn.TextAlignment = ContentAlignment.MiddleRight;
			gridViewTextBoxColumn.AllowResize = true;
			gridViewTextBoxColumn.AutoSizeMode = BestFitColumnMode.HeaderCells;
			gridViewTextBoxColumn.AllowSort = false;
			gridViewTextBoxColumn.ReadOnly = true;
			// With a parent view and fewer than two distinct parents found, value columns are
			// hidden; for example, all rows under one parent group give a Count of 1.
			if (parentView != null && dictionary.Count < 2)
			{
				gridViewTextBoxColumn.IsVisible = false;
			}
			recordGrid.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
			gridViewTextBoxColumn = new GridViewTextBoxColumn(StringTable.ku(2103599775) + ValueConverter.bpf(dataRow5[StringTable.ku(2103601589)]), StringTable.ku(2103599775) + ValueConverter.bpf(dataRow5[StringTable.ku(2103601589)]));
			gridViewTextBoxColumn.IsVisible = false;
			recordGrid.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
			gridViewTextBoxColumn = new GridViewTextBoxColumn(StringTable.ku(2103601561) + ValueConverter.bpf(dataRow5[StringTable.ku(2103601589)]), StringTable.ku(2103601561) + ValueConverter.bpf(dataRow5[StringTable.ku(2103601589)]));
			gridViewTextBoxColumn.IsVisible = false;
			recordGrid.MasterTemplate.Columns.Add(gridViewTextBoxColumn);
		}
		if (parentView != null)
		{
			// Adds one column per parent-grid column after its fixed ones, headed by a 1-based
			// position: the column at index fixedColumnCount is headed "1", the next "2".
			for (int k = parentView.fixedColumnCount; k < parentView.DataGrid.ColumnCount; k++)
			{
				GridViewTextBoxColumn gridViewTextBoxColumn2 = new GridViewTextBoxColumn(parentView.DataGrid.Columns[k].Name);
				gridViewTextBoxColumn2.HeaderText = (k - parentView.fixedColumnCount + 1).ToString();
				gridViewTextBoxColumn2.Width = 50;
				gridViewTextBoxColumn2.TextAlignment = ContentAlignment.MiddleRight;
				gridViewTextBoxColumn2.AllowResize = true;
				gridViewTextBoxColumn2.AutoSizeMode = BestFitColumnMode.HeaderCells;
				gridViewTextBoxColumn2.AllowSort = false;
				gridViewTextBoxColumn2.ReadOnly = true;
				recordGrid.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
				// FieldName is set to the parent's trimmed header text after the column is added;
				// the header tooltip shows this text.
				gridViewTextBoxColumn2.FieldName = parentView.DataGrid.Columns[k].HeaderText.Trim();
			}
		}
		// Without mirrored columns the visible columns are stretched to fill the grid width; with
		// them, columns keep their set widths.
		if (parentView == null)
		{
			recordGrid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
		}
		// DataMember names the table in the DataSet to bind. Binding comes after all columns are
		// declared, and ExpandAll then opens every level.
		recordGrid.DataMember = StringTable.ku(2103601641);
		recordGrid.AutoGenerateHierarchy = true;
		recordGrid.DataSource = dataSet;
		recordGrid.TableElement.ShowSelfReferenceLines = true;
		recordGrid.MasterTemplate.ExpandAll();
		// Mirrored values are filled after binding, since grid rows exist only once the data
		// source is set.
		if (parentView != null)
		{
			for (int l = 0; l < recordGrid.Rows.Count; l++)
			{
				FillParentValues(recordGrid.Rows[l]);
			}
		}
	}

	/// <summary>
	/// Opens a new, non-modal RecordTreeForm for the clicked row, in the mode stored in the clicked
	/// item's Tag, sharing this form's source table, value-column table and owner. The row's own
	/// fields supply the new filter, record, scope and link ids. parentView is not passed on, so
	/// the new form shows no mirrored columns. Returns quietly when the sender is not a menu item,
	/// no cell was captured, or the row is not bound to a DataRowView.
	/// </summary>
	private void OnModeMenuItemClick(object sender, EventArgs e)
	{
		RadMenuItem radMenuItem = sender as RadMenuItem;
		if (radMenuItem == null || contextCell == null)
		{
			return;
		}
		string mode = ValueConverter.bpf(radMenuItem.Tag);
		if (!(contextCell.RowInfo.DataBoundItem is DataRowView dataRowView2))
		{
			return;
		}
		// The wait cursor covers constructing and showing the new form.
		Cursor = Cursors.WaitCursor;
		RecordTreeForm recordTreeForm = new RecordTreeForm(editorForm, ValueConverter.bpf(dataRowView2[StringTable.ku(2103601203)]), mode, sourceTable, valueColumnTable, ValueConverter.bpc(dataRowView2[StringTable.ku(2103602831)]), ValueConverter.bpc(dataRowView2[StringTable.ku(2103601290)]), ValueConverter.bpc(dataRowView2[StringTable.ku(2103601302)]));
		recordTreeForm.Show(base.Owner);
		Cursor = Cursors.Default;
	}

	/// <summary>
	/// Fills the mirrored columns of one grid row. For each column from parentView.fixedColumnCount
	/// + 2 onwards, it looks up the first HierarchyTable row matching this row's fields, the parent
	/// view's ItemNote and GroupName, and the column's name. The found value is written unless
	/// either check on that row rejects it; otherwise the cell is cleared to DBNull.
	/// </summary>
	private void FillParentValues(GridViewRowInfo rowInfo)
	{
		// Uses the same bound as the loop start: with fixedColumnCount 5 and 7 grid columns there
		// is nothing to fill, so the method returns before any lookup.
		if (recordGrid.ColumnCount - 2 <= parentView.fixedColumnCount)
		{
			return;
		}
		DataTable dataTable = editorForm.HierarchyTable;
		DataRowView dataRowView = rowInfo.DataBoundItem as DataRowView;
		// Rows with this flag set, which RowFormatting also shades grey, keep their mirrored cells
		// untouched.
		if (dataRowView == null || ValueConverter.boy(dataRowView[StringTable.ku(2103599793)]))
		{
			return;
		}
		string text = ValueConverter.bpf(dataRowView[StringTable.ku(2103601661)]);
		for (int i = parentView.fixedColumnCount + 2; i < recordGrid.ColumnCount; i++)
		{
			DataRow dataRow = editorForm.DocumentRepository.FindFirstRow(dataTable, StringTable.ku(2103601613) + SqlEscaper.Escape(ValueConverter.bpf(dataRowView[StringTable.ku(2103601203)])) + StringTable.ku(2103601155) + SqlEscaper.Escape(parentView.ItemNote) + StringTable.ku(2103599646) + SqlEscaper.Escape(ValueConverter.bpf(dataRowView[StringTable.ku(2103601172)])) + StringTable.ku(2103601252) + SqlEscaper.Escape(parentView.GroupName) + StringTable.ku(2103601276) + SqlEscaper.Escape(recordGrid.Columns[i].Name) + StringTable.ku(2103599985));
			// The column name is split on '>' into patterns. When any of them matches this row's
			// text field, the cell is tagged and made read-only, whether or not a value is found.
			bool flag = editorForm.DocumentRepository.MatchesAnyPattern(recordGrid.Columns[i].Name.Split('>'), text);
			if (flag)
			{
				rowInfo.Cells[i].Tag = StringTable.ku(2103601236);
				rowInfo.Cells[i].ReadOnly = true;
			}
			if (dataRow != null && !ValueConverter.box(dataRow[StringTable.ku(2103601313)]) && !ValueConverter.boy(dataRow[StringTable.ku(2103601325)]))
			{
				rowInfo.Cells[i].Value = ValueConverter.bpf(dataRow[StringTable.ku(2103601313)]);
			}
			else
			{
				rowInfo.Cells[i].Value = DBNull.Value;
			}
		}
	}
}
