/*
 * Event handlers for a data-bound Telerik grid whose per-period columns come in families that
 * share a suffix, such as "Value_X", "Text_X", "Has_X" and "Linked_X". HandleContextMenuOpening
 * records the clicked cell in activeCell (and, for the label column, the row in contextRow) and
 * sets up menu items, and the menu and combo handlers then act on that stored state.
 * HandleEditorRequired picks an editor from the row's DataType and leaves its choices in
 * currentValue, which HandleCellValueChanging binds to the active drop-down.
 * HandleCellValueChanged mirrors each committed value into the ItemTable row with the same id,
 * then either recalculates or queues an "id@suffix" key in formatLookup. It also saves the scroll
 * offset that RestoreScrollPosition later puts back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class XbrlEditorForm : RadForm
{
	/// <summary>
	/// Acts on the Tag of the clicked menu item and on the cell stored by HandleContextMenuOpening,
	/// so it does nothing if no cell was recorded. "ss" opens a modal grid filtered by the cell's
	/// value, "ff" opens a document form for the row's member ids, and "st", "sh" and "sr" clear
	/// the cell.
	/// </summary>
	private void HandleCellMenuItemClick(object? sender, EventArgs? e)
	{
		var radMenuItem = sender as RadMenuItem;
		if (radMenuItem is not null && this.activeCell is not null)
		{
			var dataRowView = this.activeCell.RowInfo.DataBoundItem as DataRowView;
			if (dataRowView is null)
			{
				return;
			}

			this.IsEditing = true;
			// Removes "Value_" from the column name, so "Value_2023" gives "2023", the suffix used
			// to reach this column's sibling Text_ and Has_ columns.
			string columnSuffix = this.activeCell.ColumnInfo.Name.Replace("Value_", string.Empty);
			string selectedValue = ValueConverter.bpf(dataRowView["Value_" + columnSuffix]);
			string command = ValueConverter.bpf(radMenuItem.Tag);
			if (command == "ss")
			{
				// The filter is set on MainTable's own DefaultView, which is the same view handed
				// to the dialog below.
				this.MainTable.DefaultView.RowFilter = "OwnerId = '" + selectedValue + "'";
				var gridForm = new DataGridForm();
				gridForm.SetTitle(this.DefaultOwner);
				gridForm.SetOwnerName(selectedValue);
				gridForm.SetKeyColumn(columnSuffix);
				gridForm.SetSourceTable(this.ResultTable);
				gridForm.SetDataView(this.MainTable.DefaultView);
				gridForm.ShowDialog();
				return;
			}
			else if (command == "ff")
			{
				string rawDescription = ValueConverter.bpf(dataRowView["MemberIds"]);
				char[] trimChars =
				[
					'|',
					' '
				];
				// Strips leading and trailing pipes and spaces, so "| lin12 |" becomes "lin12".
				string description = rawDescription.Trim(trimChars);
				var dataRow = dataRowView.Row;
				// Climbs the "ParentChild" relation while the description still contains "lin". A
				// parent replaces the description only when the box check on its MemberIds is
				// false, and the loop stops at the root, where GetParentRow returns null, or at
				// the first description without "lin".
				while (dataRow is not null && description.Contains("lin"))
				{
					dataRow = dataRow.GetParentRow("ParentChild");
					if (dataRow is not null && !ValueConverter.box(dataRow["MemberIds"]))
					{
						string parentDescription = ValueConverter.bpf(dataRow["MemberIds"]);
						char[] parentTrimChars =
						[
							'|',
							' '
						];
						description = parentDescription.Trim(parentTrimChars);
					}
				}

				if (description == string.Empty)
				{
					return;
				}

				// A form that is already visible is only raised and focused, and any other form is
				// shown modelessly with this form as owner. In both cases it is then expanded to
				// this row's id.
				var editorForm = this.OpenDocumentForm(ValueConverter.bpf(dataRowView["Axis"]), description, columnSuffix, false);
				if (editorForm is null)
				{
					return;
				}

				if (editorForm.Visible)
				{
					editorForm.BringToFront();
					editorForm.Activate();
				}
				else
				{
					editorForm.Show(this);
				}

				editorForm.ExpandToRow(ValueConverter.bpf(dataRowView["id"]));
				return;
			}
			else
			{
				// Precondition: the row id must be a primary key in ItemTable, because itemRow is
				// indexed below without a null check. Only the grid row is put in edit mode here.
				dataRowView.Row.BeginEdit();
				var itemRow = this.ItemTable.Rows.Find(dataRowView["id"]);
				// "sh" turns the cell's Has_ flag off and "sr" turns it on, in both tables. "st"
				// leaves the flag as it is, and all three then clear Value_ and Text_.
				if (command == "sh")
				{
					dataRowView["Has_" + columnSuffix] = false;
					itemRow["Has_" + columnSuffix] = false;
				}

				if (command == "sr")
				{
					dataRowView["Has_" + columnSuffix] = true;
					itemRow["Has_" + columnSuffix] = true;
				}

				if (command is "st" or "sh" or "sr")
				{
					dataRowView["Value_" + columnSuffix] = DBNull.Value;
					dataRowView["Text_" + columnSuffix] = DBNull.Value;
					itemRow["Value_" + columnSuffix] = DBNull.Value;
					itemRow["Text_" + columnSuffix] = DBNull.Value;
					// Recalculation runs for this id and suffix first against ItemTable and then
					// against ChildTable.
					this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ItemTable, columnSuffix);
					this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ChildTable, columnSuffix);
					// The flag is true when any Has_ column of ItemTable is true in this grid row,
					// across all suffixes and not just the edited one. It decides the style of the
					// tree node at the row's Path, so the grid's table must carry ItemTable's Has_
					// column names.
					bool flag = false;
					for (int i = 0; i < this.ItemTable.Columns.Count; i++)
					{
						if (this.ItemTable.Columns[i].ColumnName.StartsWith("Has_") && ValueConverter.boy(dataRowView[this.ItemTable.Columns[i].ColumnName]))
						{
							flag = true;
						}
					}

					this.SetNodeStyleByName(ValueConverter.bpf(dataRowView["Path"]), flag);
				}

				dataRowView.Row.EndEdit();
				return;
			}
		}
	}

	/// <summary>
	/// Writes the combo's selection into both the grid row and its ItemTable row. A ValueMember of
	/// "code" (compared in lower case) sets UnitType and "decimals" sets Precision. Any other
	/// ValueMember opens and closes both edits without changing anything.
	/// </summary>
	private void HandleComboValueChanged(object? sender, EventArgs? e)
	{
		var radComboBoxElement = sender as RadComboBoxElement;
		if (radComboBoxElement is not null && this.activeCell is not null)
		{
			var dataRowView = this.activeCell.RowInfo.DataBoundItem as DataRowView;
			if (dataRowView is null)
			{
				return;
			}

			this.IsEditing = true;
			var dataRow = this.ItemTable.Rows.Find(dataRowView["id"]);
			dataRow.BeginEdit();
			dataRowView.Row.BeginEdit();
			if (radComboBoxElement.ValueMember.ToLower() == "code")
			{
				dataRowView["UnitType"] = radComboBoxElement.SelectedValue;
				dataRow["UnitType"] = radComboBoxElement.SelectedValue;
			}
			else if (radComboBoxElement.ValueMember.ToLower() == "decimals")
			{
				dataRowView["Precision"] = radComboBoxElement.SelectedValue;
				dataRow["Precision"] = radComboBoxElement.SelectedValue;
			}

			dataRowView.Row.EndEdit();
			dataRow.EndEdit();
		}
	}

	/// <summary>
	/// Uses the row stored when the label-column menu opened, and the menu item's Tag as the report
	/// name. Show is modeless, so the wait cursor covers only building and showing the form, not
	/// its use.
	/// </summary>
	private void HandleOpenReportClick(object? sender, EventArgs? e)
	{
		if (sender is RadMenuItem radMenuItem && this.contextRow is not null)
		{
			string reportName = ValueConverter.bpf(radMenuItem.Tag);
			var dataRow = this.contextRow;
			this.Cursor = Cursors.WaitCursor;
			var recordTreeForm = new RecordTreeForm(this, ValueConverter.bpf(dataRow["Code"]), reportName, this.ItemTable, this.ColumnDefinitions, ValueConverter.bpc(dataRow["id"]), ValueConverter.bpc(dataRow["OrderId"]), ValueConverter.bpc(dataRow["LinkId"]));
			recordTreeForm.Show(this);
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Clears activeCell and contextRow first so the click handlers never act on a cell from an
	/// earlier menu. The "Label" column gets gridContextMenu, "Value_" columns get contextMenu, and
	/// every other column has its menu cancelled.
	/// </summary>
	private void HandleContextMenuOpening(object? sender, ContextMenuOpeningEventArgs e)
	{
		this.activeCell = null;
		this.contextRow = null;
		var gridDataCellElement = e.ContextMenuProvider as GridDataCellElement;
		if (gridDataCellElement is null)
		{
			e.Cancel = true;
			return;
		}

		// activeCell is stored before the depth check, so on a Depth 0 row the menu is cancelled
		// while activeCell stays set and contextRow stays null.
		if (gridDataCellElement.ColumnInfo.Name == "Label")
		{
			e.ContextMenu = this.gridContextMenu.DropDown;
			this.activeCell = gridDataCellElement;
			if (gridDataCellElement.RowInfo.DataBoundItem is not DataRowView dataRowView || ValueConverter.bpc(dataRowView["Depth"]) == 0)
			{
				e.Cancel = true;
				return;
			}

			this.contextRow = dataRowView.Row;
			// Clear and copy start disabled and hide starts collapsed. They are enabled only when
			// the tree node for the row's Path is found and ExtractNodeValue returns text. For
			// example, a value of "0" shows hide and enables copy but leaves clear disabled.
			this.hideItem.Enabled = ValueConverter.boy(dataRowView["IsGroup"]);
			this.clearMenuItem.Enabled = false;
			this.copyMenuItem.Enabled = false;
			this.hideMenuItem.Visibility = ElementVisibility.Collapsed;
			this.SelectedNode = this.FindNodeByPath(ValueConverter.bpf(dataRowView["Path"]));
			if (this.SelectedNode is not null)
			{
				string nodeValue = this.ExtractNodeValue(ValueConverter.bpf(this.SelectedNode.Tag), this.GetNodeFieldId(this.SelectedNode.Name));
				if (nodeValue != string.Empty)
				{
					this.hideMenuItem.Visibility = ElementVisibility.Visible;
					this.copyMenuItem.Enabled = true;
					if (nodeValue != "0")
					{
						this.clearMenuItem.Enabled = true;
						return;
					}

					return;
				}
			}
		}
		else if (gridDataCellElement.ColumnInfo.Name.StartsWith("Value_"))
		{
			// Abstract and header rows get no menu. Linked_ cells are cancelled before activeCell
			// is set, so the click handlers then see null.
			if (gridDataCellElement.RowInfo.DataBoundItem is DataRowView rowView && !ValueConverter.boy(rowView["IsAbstract"]) && !ValueConverter.boy(rowView["IsHeader"]))
			{
				string columnSuffix = gridDataCellElement.ColumnInfo.Name.Replace("Value_", string.Empty);
				if (ValueConverter.boy(rowView["Linked_" + columnSuffix]))
				{
					e.Cancel = true;
					return;
				}

				this.activeCell = gridDataCellElement;
				e.ContextMenu = this.contextMenu.DropDown;
				// Precision is set as its string form, so a value of 2 selects "2", matching how
				// the combo's values are compared.
				this.decimalComboItem.ComboBoxElement.SelectedValue = ValueConverter.bpc(rowView["Precision"]).ToString();
				this.unitComboItem.ComboBoxElement.SelectedValue = ValueConverter.bpf(rowView["UnitType"]);
				// Whether this cell has a value decides which items are enabled: unit, decimals
				// and clear require it.
				bool flag = ValueConverter.boy(rowView["Has_" + columnSuffix]);
				this.unitComboItem.Enabled = flag;
				this.decimalComboItem.Enabled = flag;
				this.clearItem.Enabled = flag;
				this.aboutMenuItem.Visibility = ElementVisibility.Collapsed;
				this.errorMenuItem.Enabled = flag && ReportBuilder.IsNumericTypeName(ValueConverter.bpf(rowView["DataType"]));
				// The error item is shown only on rows that are not groups and have a TotalId of 0
				// or less. It is enabled only when the cell has a value and the DataType is
				// numeric.
				this.errorMenuItem.Visibility = !ValueConverter.boy(rowView["IsGroup"]) && ValueConverter.bpc(rowView["TotalId"]) <= 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
				this.ignoreMenuItem.Visibility = flag ? ElementVisibility.Visible : ElementVisibility.Collapsed;
				// Apply requires a value on a row that is not a group, or is a list.
				// Clear-selection is shown only when there is no value and the row is not a
				// non-list group, and the MemberIds check below can still collapse it.
				this.applyItem.Enabled = flag && (!ValueConverter.boy(rowView["IsGroup"]) || ValueConverter.boy(rowView["IsList"]));
				this.clearSelectionMenuItem.Visibility = flag || (ValueConverter.boy(rowView["IsGroup"]) && !ValueConverter.boy(rowView["IsList"])) ? ElementVisibility.Collapsed : ElementVisibility.Visible;
				if (!ValueConverter.box(rowView["MemberIds"]))
				{
					this.aboutMenuItem.Visibility = ElementVisibility.Visible;
					this.clearSelectionMenuItem.Visibility = ElementVisibility.Collapsed;
					return;
				}

				return;
			}
			else
			{
				e.Cancel = true;
				return;
			}
		}
		else
		{
			e.Cancel = true;
			return;
		}
	}

	/// <summary>
	/// Chooses the cell editor from the row's DataType. Known kinds get a spin editor (numeric), a
	/// true/false drop-down (fixed), a date editor (option), a TypesTable drop-down when Context is
	/// "sum", or otherwise an icon editor. Other types are looked up among the repository's
	/// enumerations.
	/// </summary>
	private void HandleEditorRequired(object? sender, EditorRequiredEventArgs e)
	{
		if (!this.DataGrid.CurrentColumn.Name.StartsWith("Value_"))
		{
			return;
		}

		var gridViewHierarchyRowInfo = (GridViewHierarchyRowInfo)this.DataGrid.CurrentRow;
		// Reset before the null and row checks so choices from a previous cell never carry over.
		// Non-Value_ columns return before this and keep the old value.
		this.currentValue = new string[0];
		if (gridViewHierarchyRowInfo is null)
		{
			return;
		}

		var dataRowView = (DataRowView)gridViewHierarchyRowInfo.DataBoundItem;
		if (dataRowView is null || ValueConverter.boy(dataRowView["IsAbstract"]) || ValueConverter.boy(dataRowView["IsHeader"]))
		{
			return;
		}

		string typeName = ValueConverter.bpf(dataRowView["DataType"]);
		if (ReportBuilder.IsKnownKind(typeName))
		{
			if (ReportBuilder.IsNumericTypeName(typeName))
			{
				var gridSpinEditor = new GridSpinEditor();
				// Token and marker kinds raise MaxValue to decimal.MaxValue only when the first
				// OptionsTable row has IsRounded true, otherwise the editor keeps its default
				// maximum. OptionsTable must hold at least one row.
				if (ReportBuilder.IsTokenKind(typeName) || ReportBuilder.IsMarkerKind(typeName))
				{
					gridSpinEditor.MinValue = decimal.MinValue;
					if (ValueConverter.boy(this.OptionsTable.Rows[0]["IsRounded"]))
					{
						gridSpinEditor.MaxValue = decimal.MaxValue;
					}

					gridSpinEditor.DecimalPlaces = 2;
				}
				else
				{
					gridSpinEditor.MaxValue = decimal.MaxValue;
					gridSpinEditor.MinValue = decimal.MinValue;
					gridSpinEditor.DecimalPlaces = 2;
				}

				e.Editor = gridSpinEditor;
				e.EditorType = typeof(GridSpinEditor);
				return;
			}
			else if (ReportBuilder.IsFixedKind(typeName))
			{
				// HandleCellValueChanging later binds this array to the drop-down as its
				// DataSource.
				this.currentValue = new string[2]
				{
					"true",
					"false"
				};
				e.Editor = new RadDropDownListEditor();
				e.EditorType = typeof(RadDropDownListEditor);
				return;
			}
			else if (ReportBuilder.IsOptionKind(typeName))
			{
				var radDateTimeEditor = new RadDateTimeEditor();
				radDateTimeEditor.CustomFormat = "yyyy-MM-dd";
				e.Editor = radDateTimeEditor;
				e.EditorType = typeof(RadDateTimeEditor);
				return;
			}
			else if (ValueConverter.bpf(dataRowView["Context"]) == "sum")
			{
				// When currentValue is a DataTable, HandleCellValueChanging uses its first column
				// as the display member.
				this.currentValue = this.TypesTable;
				e.Editor = new RadDropDownListEditor();
				e.EditorType = typeof(RadDropDownListEditor);
				return;
			}
			else
			{
				var iconEditor = new IconEditor();
				// IconList must hold at least nine images for index 8 to exist.
				iconEditor.SetImage(this.IconList.Images[8]);
				e.Editor = iconEditor;
				e.EditorType = typeof(IconEditor);
				return;
			}
		}
		else
		{
			// A drop-down is offered only when a matching enumeration row exists and either its
			// Kind passes IsContainsKind or the type is the consolidated axis. With no match, e is
			// left unchanged.
			var enumerationRow = this.FindFirstRow(this.DocumentRepository.GetEnumerations(), "TypeName='" + typeName + "'");
			if (enumerationRow is not null && (ReportBuilder.IsContainsKind(ValueConverter.bpf(enumerationRow["Kind"])) || typeName == "std:ConsolidatedNotConsolidatedAxis"))
			{
				if (typeName == "std:ConsolidatedNotConsolidatedAxis")
				{
					this.currentValue = this.CategoriesTable;
				}
				else
				{
					string dependentTypes = ValueConverter.bpf(enumerationRow["Choices"]);
					string[] separator =
					[
						"|"
					];
					// Empty entries are kept, so "a|b||c" yields four choices, one of them empty.
					this.currentValue = dependentTypes.Split(separator, StringSplitOptions.None);
				}

				e.Editor = new RadDropDownListEditor();
				e.EditorType = typeof(RadDropDownListEditor);
				return;
			}

			return;
		}
	}

	/// <summary>
	/// Gatekeeper for edits to Value_ cells. Rows whose MemberIds fail the box check, "textblock"
	/// types, and linked cells are refused with a warning, while abstract, header, non-list group
	/// and flag-kind rows are refused silently. Three special types cancel the in-grid edit and use
	/// a ChoiceDialog instead.
	/// </summary>
	private void HandleCellValueChanging(object? sender, GridViewCellCancelEventArgs e)
	{
		if (e.Column.Name.StartsWith("Value_"))
		{
			var dataRowView = (DataRowView)e.Row.DataBoundItem;
			if (dataRowView is null)
			{
				e.Cancel = true;
				return;
			}

			string columnSuffix = e.Column.Name.Replace("Value_", string.Empty);
			if (!ValueConverter.box(dataRowView["MemberIds"]) || ValueConverter.bpf(dataRowView["DataType"]).ToLower().Contains("textblock"))
			{
				e.Cancel = true;
				Notifier.ShowWarning(StringTable.ku(2103620584));
				return;
			}

			if (ValueConverter.boy(dataRowView["IsAbstract"]) || ValueConverter.boy(dataRowView["IsHeader"]) || (ValueConverter.boy(dataRowView["IsGroup"]) && !ValueConverter.boy(dataRowView["IsList"])) || ReportBuilder.IsFlagKind(ValueConverter.bpf(dataRowView["DataType"])))
			{
				e.Cancel = true;
				return;
			}

			if (ValueConverter.boy(dataRowView["Linked_" + columnSuffix]))
			{
				e.Cancel = true;
				Notifier.ShowWarning(StringTable.ku(2103620141));
				return;
			}

			// This type is edited through a Balance-mode dialog that is also shown the two sibling
			// rows' values, passing the second before the first. Yes writes only "bal" to this
			// cell, and OK also writes "dbal" to the first sibling and "cbal" to the second.
			if (ValueConverter.bpf(dataRowView["DataType"]).ToString() == StringTable.ku(2103620123))
			{
				e.Cancel = true;
				DataRow firstRow = null;
				DataRow secondRow = null;
				this.FindSiblingRows(dataRowView.Row, out firstRow, out secondRow);
				string firstValue = (firstRow is not null) ? ValueConverter.bpf(firstRow["Value_" + columnSuffix]) : string.Empty;
				string secondValue = (secondRow is not null) ? ValueConverter.bpf(secondRow["Value_" + columnSuffix]) : string.Empty;
				var dialog = new ChoiceDialog(ChoiceDialog.EditDialogMode.Balance, ValueConverter.bpf(dataRowView[e.Column.Name]), secondValue, firstValue);
				var dialogResult = dialog.ShowDialog();
				var values = dialog.Results;
				if (dialogResult is DialogResult.Yes or DialogResult.OK)
				{
					dataRowView.BeginEdit();
					dataRowView[e.Column.Name] = values["bal"];
					dataRowView["Has_" + columnSuffix] = true;
					dataRowView.EndEdit();
					if (dialogResult == DialogResult.OK)
					{
						if (firstRow is not null)
						{
							firstRow.BeginEdit();
							firstRow["Value_" + columnSuffix] = values["dbal"];
							firstRow["Has_" + columnSuffix] = true;
							firstRow.EndEdit();
						}

						if (secondRow is not null)
						{
							secondRow.BeginEdit();
							secondRow["Value_" + columnSuffix] = values["cbal"];
							secondRow["Has_" + columnSuffix] = true;
							secondRow.EndEdit();
						}
					}
				}

				return;
			}
			else if (ReportBuilder.IsCodeKind(ValueConverter.bpf(dataRowView["DataType"])))
			{
				// Duration-mode dialog over the parent and child values. For "monetaryItemType",
				// the chosen "bal" is stored in Selection, which the label-kind dialog below
				// receives as its first argument. The child row is updated on OK only in Standard
				// detail level.
				e.Cancel = true;
				DataRow parentRow = null;
				DataRow childRow = null;
				this.FindParentAndChildRows(dataRowView.Row, out parentRow, out childRow);
				string parentValue = (parentRow is not null) ? ValueConverter.bpf(parentRow["Value_" + columnSuffix]) : string.Empty;
				string childValue = (childRow is not null) ? ValueConverter.bpf(childRow["Value_" + columnSuffix]) : string.Empty;
				var codeDialog = new ChoiceDialog(ChoiceDialog.EditDialogMode.Duration, ValueConverter.bpf(dataRowView[e.Column.Name]), childValue, parentValue);
				var codeDialogResult = codeDialog.ShowDialog();
				Dictionary<string, string> codeValues = codeDialog.Results;
				if (codeDialogResult is DialogResult.Yes or DialogResult.OK)
				{
					dataRowView.BeginEdit();
					dataRowView[e.Column.Name] = codeValues["bal"];
					dataRowView["Has_" + columnSuffix] = true;
					dataRowView.EndEdit();
					if (ValueConverter.bpf(dataRowView["DataType"]) == "monetaryItemType")
					{
						this.Selection = codeValues["bal"];
					}

					if (codeDialogResult == DialogResult.OK)
					{
						if (parentRow is not null)
						{
							parentRow.BeginEdit();
							parentRow["Value_" + columnSuffix] = codeValues["dbal"];
							parentRow["Has_" + columnSuffix] = true;
							parentRow.EndEdit();
						}

						if (childRow is not null && this.DetailLevel == ReportFactory.BuildMode.Standard)
						{
							childRow.BeginEdit();
							childRow["Value_" + columnSuffix] = codeValues["cbal"];
							childRow["Has_" + columnSuffix] = true;
							childRow.EndEdit();
						}
					}
				}

				return;
			}
			else if (ReportBuilder.IsLabelKind(ValueConverter.bpf(dataRowView["DataType"])))
			{
				e.Cancel = true;
				DataRow baseRow = null;
				DataRow middleRow = null;
				DataRow restRow = null;
				DataRow counterRow = null;
				// The reference string joins the base and middle values, trims whitespace, and
				// appends the rest value. For example, "12", "3" and "4" give "12.3.4".
				this.FindRelatedRows(dataRowView.Row, out baseRow, out middleRow, out restRow, out counterRow);
				string baseValue = (baseRow is not null) ? ValueConverter.bpf(baseRow["Value_" + columnSuffix]) : string.Empty;
				string middleValue = (middleRow is not null) ? ValueConverter.bpf(middleRow["Value_" + columnSuffix]) : string.Empty;
				string restValue = (restRow is not null) ? ValueConverter.bpf(restRow["Value_" + columnSuffix]) : string.Empty;
				string counterValue = (counterRow is not null) ? ValueConverter.bpf(counterRow["Value_" + columnSuffix]) : string.Empty;
				var labelDialog = new ChoiceDialog(this.Selection, ValueConverter.bpf(dataRowView[e.Column.Name]), counterValue, (baseValue + "." + middleValue).Trim() + "." + restValue);
				var labelDialogResult = labelDialog.ShowDialog();
				Dictionary<string, string> labelValues = labelDialog.Results;
				if (labelDialogResult is DialogResult.Yes or DialogResult.OK)
				{
					dataRowView.BeginEdit();
					dataRowView[e.Column.Name] = labelValues["bal"];
					dataRowView["Has_" + columnSuffix] = true;
					dataRowView.EndEdit();
					if (labelDialogResult == DialogResult.OK)
					{
						if (baseRow is not null)
						{
							baseRow.BeginEdit();
							// With no middle or rest row, the base row receives all three parts
							// joined with dots. Otherwise each row receives its own part, and the
							// counter row gets "btmcbal".
							if (middleRow is null && restRow is null)
							{
								baseRow["Value_" + columnSuffix] = ((labelValues["btdbal"] + "." + labelValues["btmdbal"]).Trim() + "." + labelValues["redbal"]).Trim();
							}
							else
							{
								baseRow["Value_" + columnSuffix] = labelValues["btdbal"];
							}

							baseRow["Has_" + columnSuffix] = true;
							baseRow.EndEdit();
						}

						if (middleRow is not null)
						{
							middleRow.BeginEdit();
							middleRow["Value_" + columnSuffix] = labelValues["btmdbal"];
							middleRow["Has_" + columnSuffix] = true;
							middleRow.EndEdit();
						}

						if (restRow is not null)
						{
							restRow.BeginEdit();
							restRow["Value_" + columnSuffix] = labelValues["redbal"];
							restRow["Has_" + columnSuffix] = true;
							restRow.EndEdit();
						}

						if (counterRow is not null)
						{
							counterRow.BeginEdit();
							counterRow["Value_" + columnSuffix] = labelValues["btmcbal"];
							counterRow["Has_" + columnSuffix] = true;
							counterRow.EndEdit();
						}
					}
				}

				return;
			}
			else
			{
				// Saves the pre-edit value so HandleCellValueChanged can skip scaling when the
				// value did not change. The active drop-down is then bound to the choices left by
				// HandleEditorRequired and restricted to its listed items.
				this.editState = dataRowView[e.Column.Name];
				if (this.DataGrid.ActiveEditor is RadDropDownListEditor radDropDownListEditor)
				{
					var radDropDownListEditorElement = (RadDropDownListEditorElement)radDropDownListEditor.EditorElement;
					radDropDownListEditorElement.DataSource = this.currentValue;
					if (this.currentValue is DataTable dataTable)
					{
						radDropDownListEditorElement.DisplayMember = dataTable.Columns[0].ColumnName;
					}

					radDropDownListEditorElement.DropDownStyle = RadDropDownStyle.DropDownList;
				}

				return;
			}
		}
	}

	/// <summary>
	/// Runs inside DeferRefresh so the grid redraws once, when the block is disposed. The change
	/// flag and scroll offset are recorded before the column check, so edits to any column arm
	/// RestoreScrollPosition.
	/// </summary>
	private void HandleCellValueChanged(object sender, GridViewCellEventArgs e)
	{
		using (var deferRefresh = this.DataGrid.DeferRefresh())
		{
			this.hasChanges = true;
			this.rowOffset = this.DataGrid.TableElement.VScrollBar.Value;
			this.IsEditing = true;
			if (!e.Column.Name.StartsWith("Value_"))
			{
				return;
			}

			try
			{
				var dataRowView = e.Row.DataBoundItem as DataRowView;
				var dataRow = this.ItemTable.Rows.Find(dataRowView["id"]);
				dataRowView.Row.BeginEdit();
				dataRow.BeginEdit();
				// The committed value is copied to ItemTable and Has_ is set first, and the
				// branches below may overwrite both.
				dataRow[e.Column.Name] = dataRowView[e.Column.Name];
				dataRow[e.Column.Name.Replace("Value_", "Has_")] = true;
				if (ReportBuilder.IsOptionKind(ValueConverter.bpf(dataRowView["DataType"])))
				{
					// Dates with a year after 1800 are stored as "yyyy-MM-dd". Earlier years, such
					// as year 1, clear the cell in both tables.
					var date = ValueConverter.bpl(e.Value);
					if (date.Year > 1800)
					{
						dataRowView[e.Column.Name] = date.ToString("yyyy-MM-dd");
						dataRow[e.Column.Name] = date.ToString("yyyy-MM-dd");
					}
					else
					{
						dataRowView[e.Column.Name] = DBNull.Value;
						dataRow[e.Column.Name] = DBNull.Value;
					}
				}
				else if (ReportBuilder.IsSimpleType(ValueConverter.bpf(dataRowView["DataType"])) && ValueConverter.bpc(this.ScaleList.SelectedItem.Value) > 1 && !ValueConverter.box(dataRowView[e.Column.Name]))
				{
					// When the selected scale is above 1, a value that differs from editState is
					// multiplied by the scale, so entering 5 at scale 1000 stores 5000. Each table
					// multiplies its own copy.
					if (this.editState is null || !this.editState.Equals(dataRowView[e.Column.Name]))
					{
						dataRowView[e.Column.Name] = ValueConverter.bpa(dataRowView[e.Column.Name]) * ValueConverter.bpc(this.ScaleList.SelectedItem.Value);
						dataRow[e.Column.Name] = ValueConverter.bpa(dataRow[e.Column.Name]) * ValueConverter.bpc(this.ScaleList.SelectedItem.Value);
					}
				}

				dataRowView.Row.EndEdit();
				dataRow.EndEdit();
				string sColumn = e.Column.Name.Replace("Value_", string.Empty);
				// Three outcomes follow. If the box check passes while Has_ is set, the value and
				// flag are cleared. If a value arrives while Has_ is off, the flag is set and the
				// tree node is styled. If Has_ is already set, only recalculation follows. When
				// the repository is enabled, each outcome queues a key such as "42@2023" in
				// formatLookup instead of recalculating at once.
				if (ValueConverter.box(dataRowView[e.Column.Name]) && ValueConverter.boy(e.Row.Cells[e.Column.Name.Replace("Value_", "Has_")].Value))
				{
					e.Row.Cells[e.Column.Name.Replace("Value_", "Has_")].Value = false;
					dataRowView[e.Column.Name] = DBNull.Value;
					dataRow[e.Column.Name] = DBNull.Value;
					dataRow[e.Column.Name.Replace("Value_", "Has_")] = false;
					if (this.DocumentRepository.GetEnabled())
					{
						this.formatLookup.Add(ValueConverter.bpf(dataRowView["id"]) + '@' + sColumn, sColumn);
					}
					else
					{
						this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ItemTable, sColumn);
						this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ChildTable, sColumn);
					}
				}
				else if (dataRowView[e.Column.Name] != DBNull.Value && !ValueConverter.boy(e.Row.Cells[e.Column.Name.Replace("Value_", "Has_")].Value))
				{
					e.Row.Cells[e.Column.Name.Replace("Value_", "Has_")].Value = true;
					this.SetNodeStyleByName(ValueConverter.bpf(dataRowView["Path"]), true);
					if (this.DocumentRepository.GetEnabled())
					{
						this.formatLookup.Add(ValueConverter.bpf(dataRowView["id"]) + '@' + sColumn, sColumn);
					}
					else
					{
						this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ItemTable, sColumn);
						this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ChildTable, sColumn);
					}
				}
				else if (ValueConverter.boy(e.Row.Cells[e.Column.Name.Replace("Value_", "Has_")].Value))
				{
					if (this.DocumentRepository.GetEnabled())
					{
						this.formatLookup.Add(ValueConverter.bpf(dataRowView["id"]) + '@' + sColumn, sColumn);
					}
					else
					{
						this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ItemTable, sColumn);
						this.RecalculateRow(ValueConverter.bpc(dataRowView["id"]), this.ChildTable, sColumn);
					}
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Puts the scrollbar back at the offset saved by HandleCellValueChanged, only when a change is
	/// pending, the position differs and the offset is above 0. Clearing hasChanges limits this to
	/// one restore per change.
	/// </summary>
	private void RestoreScrollPosition(object? sender, EventArgs? e)
	{
		if (this.hasChanges && this.DataGrid.TableElement.VScrollBar.Value != this.rowOffset && this.rowOffset > 0)
		{
			this.hasChanges = false;
			this.DataGrid.TableElement.VScrollBar.Value = this.rowOffset;
		}
	}
}
