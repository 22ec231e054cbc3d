using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class XbrlEditorForm : RadForm
{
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
			string columnSuffix = this.activeCell.ColumnInfo.Name.Replace("sv", string.Empty);
			string selectedValue = ValueConverter.bpf(dataRowView["sv" + columnSuffix]);
			string command = ValueConverter.bpf(radMenuItem.Tag);
			if (command == "ss")
			{
				this.MainTable.DefaultView.RowFilter = "a='" + selectedValue + "'";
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
				string rawDescription = ValueConverter.bpf(dataRowView["description"]);
				char[] trimChars =
				[
					'|',
					' '
				];
				string description = rawDescription.Trim(trimChars);
				var dataRow = dataRowView.Row;
				while (dataRow is not null && description.Contains("lin"))
				{
					dataRow = dataRow.GetParentRow("parentChild");
					if (dataRow is not null && !ValueConverter.box(dataRow["description"]))
					{
						string parentDescription = ValueConverter.bpf(dataRow["description"]);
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

				var editorForm = this.OpenDocumentForm(ValueConverter.bpf(dataRowView["elementId"]), description, columnSuffix, false);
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

				editorForm.ExpandToRow(ValueConverter.bpf(dataRowView["item_id"]));
				return;
			}
			else
			{
				dataRowView.Row.BeginEdit();
				var itemRow = this.ItemTable.Rows.Find(dataRowView["item_id"]);
				if (command == "sh")
				{
					dataRowView["ss" + columnSuffix] = false;
					itemRow["ss" + columnSuffix] = false;
				}

				if (command == "sr")
				{
					dataRowView["ss" + columnSuffix] = true;
					itemRow["ss" + columnSuffix] = true;
				}

				if (command is "st" or "sh" or "sr")
				{
					dataRowView["sv" + columnSuffix] = DBNull.Value;
					dataRowView["ts" + columnSuffix] = DBNull.Value;
					itemRow["sv" + columnSuffix] = DBNull.Value;
					itemRow["ts" + columnSuffix] = DBNull.Value;
					this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ItemTable, columnSuffix);
					this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ChildTable, columnSuffix);
					bool flag = false;
					for (int i = 0; i < this.ItemTable.Columns.Count; i++)
					{
						if (this.ItemTable.Columns[i].ColumnName.StartsWith("ss") && ValueConverter.boy(dataRowView[this.ItemTable.Columns[i].ColumnName]))
						{
							flag = true;
						}
					}

					this.SetNodeStyleByName(ValueConverter.bpf(dataRowView["parentItemId"]), flag);
				}

				dataRowView.Row.EndEdit();
				return;
			}
		}
	}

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
			var dataRow = this.ItemTable.Rows.Find(dataRowView["item_id"]);
			dataRow.BeginEdit();
			dataRowView.Row.BeginEdit();
			if (radComboBoxElement.ValueMember.ToLower() == "labelwidthunit")
			{
				dataRowView["labelUnit"] = radComboBoxElement.SelectedValue;
				dataRow["labelUnit"] = radComboBoxElement.SelectedValue;
			}
			else if (radComboBoxElement.ValueMember.ToLower() == "itemwidthunit")
			{
				dataRowView["itemUnit"] = radComboBoxElement.SelectedValue;
				dataRow["itemUnit"] = radComboBoxElement.SelectedValue;
			}

			dataRowView.Row.EndEdit();
			dataRow.EndEdit();
		}
	}

	private void HandleOpenReportClick(object? sender, EventArgs? e)
	{
		if (sender is RadMenuItem radMenuItem && this.contextRow is not null)
		{
			string reportName = ValueConverter.bpf(radMenuItem.Tag);
			var dataRow = this.contextRow;
			this.Cursor = Cursors.WaitCursor;
			var recordTreeForm = new RecordTreeForm(this, ValueConverter.bpf(dataRow["elementType"]), reportName, this.ItemTable, this.ColumnDefinitions, ValueConverter.bpc(dataRow["item_id"]), ValueConverter.bpc(dataRow["depletionrowoffset"]), ValueConverter.bpc(dataRow["depletioncoloffset"]));
			recordTreeForm.Show(this);
			this.Cursor = Cursors.Default;
		}
	}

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

		if (gridDataCellElement.ColumnInfo.Name == "ndtextblock")
		{
			e.ContextMenu = this.gridContextMenu.DropDown;
			this.activeCell = gridDataCellElement;
			if (gridDataCellElement.RowInfo.DataBoundItem is not DataRowView dataRowView || ValueConverter.bpc(dataRowView["priority"]) == 0)
			{
				e.Cancel = true;
				return;
			}

			this.contextRow = dataRowView.Row;
			this.hideItem.Enabled = ValueConverter.boy(dataRowView["isTag"]);
			this.clearMenuItem.Enabled = false;
			this.copyMenuItem.Enabled = false;
			this.hideMenuItem.Visibility = ElementVisibility.Collapsed;
			this.SelectedNode = this.FindNodeByPath(ValueConverter.bpf(dataRowView["parentItemId"]));
			if (this.SelectedNode is not null)
			{
				string nodeValue = this.ExtractNodeValue(ValueConverter.bpf(this.SelectedNode.Tag), this.GetNodeFieldId(this.SelectedNode.Name));
				if (nodeValue != string.Empty)
				{
					this.hideMenuItem.Visibility = ElementVisibility.Visible;
					this.copyMenuItem.Enabled = true;
					if (nodeValue != "fs")
					{
						this.clearMenuItem.Enabled = true;
						return;
					}

					return;
				}
			}
		}
		else if (gridDataCellElement.ColumnInfo.Name.StartsWith("sv"))
		{
			if (gridDataCellElement.RowInfo.DataBoundItem is DataRowView rowView && !ValueConverter.boy(rowView["abstract"]) && !ValueConverter.boy(rowView["hidden"]))
			{
				string columnSuffix = gridDataCellElement.ColumnInfo.Name.Replace("sv", string.Empty);
				if (ValueConverter.boy(rowView["locked" + columnSuffix]))
				{
					e.Cancel = true;
					return;
				}

				this.activeCell = gridDataCellElement;
				e.ContextMenu = this.contextMenu.DropDown;
				this.decimalComboItem.ComboBoxElement.SelectedValue = ValueConverter.bpc(rowView["itemUnit"]).ToString();
				this.unitComboItem.ComboBoxElement.SelectedValue = ValueConverter.bpf(rowView["labelUnit"]);
				bool flag = ValueConverter.boy(rowView["ss" + columnSuffix]);
				this.unitComboItem.Enabled = flag;
				this.decimalComboItem.Enabled = flag;
				this.clearItem.Enabled = flag;
				this.aboutMenuItem.Visibility = ElementVisibility.Collapsed;
				this.errorMenuItem.Enabled = flag && ReportBuilder.IsNumericTypeName(ValueConverter.bpf(rowView["elementType"]));
				this.errorMenuItem.Visibility = !ValueConverter.boy(rowView["isTag"]) && ValueConverter.bpc(rowView["chooseDepId"]) <= 0 ? ElementVisibility.Visible : ElementVisibility.Collapsed;
				this.ignoreMenuItem.Visibility = flag ? ElementVisibility.Visible : ElementVisibility.Collapsed;
				this.applyItem.Enabled = flag && (!ValueConverter.boy(rowView["isTag"]) || ValueConverter.boy(rowView["isDimensionMember"]));
				this.clearSelectionMenuItem.Visibility = flag || (ValueConverter.boy(rowView["isTag"]) && !ValueConverter.boy(rowView["isDimensionMember"])) ? ElementVisibility.Collapsed : ElementVisibility.Visible;
				if (!ValueConverter.box(rowView["description"]))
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

	private void HandleEditorRequired(object? sender, EditorRequiredEventArgs e)
	{
		if (!this.DataGrid.CurrentColumn.Name.StartsWith("sv"))
		{
			return;
		}

		var gridViewHierarchyRowInfo = (GridViewHierarchyRowInfo)this.DataGrid.CurrentRow;
		this.currentValue = new string[0];
		if (gridViewHierarchyRowInfo is null)
		{
			return;
		}

		var dataRowView = (DataRowView)gridViewHierarchyRowInfo.DataBoundItem;
		if (dataRowView is null || ValueConverter.boy(dataRowView["abstract"]) || ValueConverter.boy(dataRowView["hidden"]))
		{
			return;
		}

		string typeName = ValueConverter.bpf(dataRowView["depIdType"]);
		if (ReportBuilder.IsKnownKind(typeName))
		{
			if (ReportBuilder.IsNumericTypeName(typeName))
			{
				var gridSpinEditor = new GridSpinEditor();
				if (ReportBuilder.IsTokenKind(typeName) || ReportBuilder.IsMarkerKind(typeName))
				{
					gridSpinEditor.MinValue = decimal.MinValue;
					if (ValueConverter.boy(this.OptionsTable.Rows[0]["maxMultiplicationValue"]))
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
			else if (ValueConverter.bpf(dataRowView["affectSumType"]) == "sum")
			{
				this.currentValue = this.TypesTable;
				e.Editor = new RadDropDownListEditor();
				e.EditorType = typeof(RadDropDownListEditor);
				return;
			}
			else
			{
				var iconEditor = new IconEditor();
				iconEditor.SetImage(this.IconList.Images[8]);
				e.Editor = iconEditor;
				e.EditorType = typeof(IconEditor);
				return;
			}
		}
		else
		{
			var enumerationRow = this.FindFirstRow(this.DocumentRepository.GetEnumerations(), "elementId='" + typeName + "'");
			if (enumerationRow is not null && (ReportBuilder.IsContainsKind(ValueConverter.bpf(enumerationRow["elementType"])) || typeName == "std:ConsolidatedNotConsolidatedAxis"))
			{
				if (typeName == "std:ConsolidatedNotConsolidatedAxis")
				{
					this.currentValue = this.CategoriesTable;
				}
				else
				{
					string dependentTypes = ValueConverter.bpf(enumerationRow["dependentType"]);
					string[] separator =
					[
						";"
					];
					this.currentValue = dependentTypes.Split(separator, StringSplitOptions.None);
				}

				e.Editor = new RadDropDownListEditor();
				e.EditorType = typeof(RadDropDownListEditor);
				return;
			}

			return;
		}
	}

	private void HandleCellValueChanging(object? sender, GridViewCellCancelEventArgs e)
	{
		if (e.Column.Name.StartsWith("sv"))
		{
			var dataRowView = (DataRowView)e.Row.DataBoundItem;
			if (dataRowView is null)
			{
				e.Cancel = true;
				return;
			}

			string columnSuffix = e.Column.Name.Replace("sv", string.Empty);
			if (!ValueConverter.box(dataRowView["description"]) || ValueConverter.bpf(dataRowView["depIdType"]).ToLower().Contains("textblock"))
			{
				e.Cancel = true;
				Notifier.arb(StringTable.ku(2103620584));
				return;
			}

			if (ValueConverter.boy(dataRowView["abstract"]) || ValueConverter.boy(dataRowView["hidden"]) || (ValueConverter.boy(dataRowView["isTag"]) && !ValueConverter.boy(dataRowView["isDimensionMember"])) || ReportBuilder.IsFlagKind(ValueConverter.bpf(dataRowView["depIdType"])))
			{
				e.Cancel = true;
				return;
			}

			if (ValueConverter.boy(dataRowView["locked" + columnSuffix]))
			{
				e.Cancel = true;
				Notifier.arb(StringTable.ku(2103620141));
				return;
			}

			if (ValueConverter.bpf(dataRowView["elementType"]).ToString() == StringTable.ku(2103620123))
			{
				e.Cancel = true;
				DataRow firstRow = null;
				DataRow secondRow = null;
				this.FindSiblingRows(dataRowView.Row, out firstRow, out secondRow);
				string firstValue = (firstRow is not null) ? ValueConverter.bpf(firstRow["sv" + columnSuffix]) : string.Empty;
				string secondValue = (secondRow is not null) ? ValueConverter.bpf(secondRow["sv" + columnSuffix]) : string.Empty;
				var dialog = new ChoiceDialog(ChoiceDialog.EditDialogMode.Balance, ValueConverter.bpf(dataRowView[e.Column.Name]), secondValue, firstValue);
				var dialogResult = dialog.ShowDialog();
				var values = dialog.Results;
				if (dialogResult is DialogResult.Yes or DialogResult.OK)
				{
					dataRowView.BeginEdit();
					dataRowView[e.Column.Name] = values["bal"];
					dataRowView["ss" + columnSuffix] = true;
					dataRowView.EndEdit();
					if (dialogResult == DialogResult.OK)
					{
						if (firstRow is not null)
						{
							firstRow.BeginEdit();
							firstRow["sv" + columnSuffix] = values["dbal"];
							firstRow["ss" + columnSuffix] = true;
							firstRow.EndEdit();
						}

						if (secondRow is not null)
						{
							secondRow.BeginEdit();
							secondRow["sv" + columnSuffix] = values["cbal"];
							secondRow["ss" + columnSuffix] = true;
							secondRow.EndEdit();
						}
					}
				}

				return;
			}
			else if (ReportBuilder.IsCodeKind(ValueConverter.bpf(dataRowView["depIdType"])))
			{
				e.Cancel = true;
				DataRow parentRow = null;
				DataRow childRow = null;
				this.FindParentAndChildRows(dataRowView.Row, out parentRow, out childRow);
				string parentValue = (parentRow is not null) ? ValueConverter.bpf(parentRow["sv" + columnSuffix]) : string.Empty;
				string childValue = (childRow is not null) ? ValueConverter.bpf(childRow["sv" + columnSuffix]) : string.Empty;
				var codeDialog = new ChoiceDialog(ChoiceDialog.EditDialogMode.Duration, ValueConverter.bpf(dataRowView[e.Column.Name]), childValue, parentValue);
				var codeDialogResult = codeDialog.ShowDialog();
				Dictionary<string, string> codeValues = codeDialog.Results;
				if (codeDialogResult is DialogResult.Yes or DialogResult.OK)
				{
					dataRowView.BeginEdit();
					dataRowView[e.Column.Name] = codeValues["bal"];
					dataRowView["ss" + columnSuffix] = true;
					dataRowView.EndEdit();
					if (ValueConverter.bpf(dataRowView["elementType"]) == "monetaryItemType")
					{
						this.Selection = codeValues["bal"];
					}

					if (codeDialogResult == DialogResult.OK)
					{
						if (parentRow is not null)
						{
							parentRow.BeginEdit();
							parentRow["sv" + columnSuffix] = codeValues["dbal"];
							parentRow["ss" + columnSuffix] = true;
							parentRow.EndEdit();
						}

						if (childRow is not null && this.DetailLevel == ReportFactory.BuildMode.Standard)
						{
							childRow.BeginEdit();
							childRow["sv" + columnSuffix] = codeValues["cbal"];
							childRow["ss" + columnSuffix] = true;
							childRow.EndEdit();
						}
					}
				}

				return;
			}
			else if (ReportBuilder.IsLabelKind(ValueConverter.bpf(dataRowView["depIdType"])))
			{
				e.Cancel = true;
				DataRow baseRow = null;
				DataRow middleRow = null;
				DataRow restRow = null;
				DataRow counterRow = null;
				this.FindRelatedRows(dataRowView.Row, out baseRow, out middleRow, out restRow, out counterRow);
				string baseValue = (baseRow is not null) ? ValueConverter.bpf(baseRow["sv" + columnSuffix]) : string.Empty;
				string middleValue = (middleRow is not null) ? ValueConverter.bpf(middleRow["sv" + columnSuffix]) : string.Empty;
				string restValue = (restRow is not null) ? ValueConverter.bpf(restRow["sv" + columnSuffix]) : string.Empty;
				string counterValue = (counterRow is not null) ? ValueConverter.bpf(counterRow["sv" + columnSuffix]) : string.Empty;
				var labelDialog = new ChoiceDialog(this.Selection, ValueConverter.bpf(dataRowView[e.Column.Name]), counterValue, (baseValue + "." + middleValue).Trim() + "." + restValue);
				var labelDialogResult = labelDialog.ShowDialog();
				Dictionary<string, string> labelValues = labelDialog.Results;
				if (labelDialogResult is DialogResult.Yes or DialogResult.OK)
				{
					dataRowView.BeginEdit();
					dataRowView[e.Column.Name] = labelValues["bal"];
					dataRowView["ss" + columnSuffix] = true;
					dataRowView.EndEdit();
					if (labelDialogResult == DialogResult.OK)
					{
						if (baseRow is not null)
						{
							baseRow.BeginEdit();
							if (middleRow is null && restRow is null)
							{
								baseRow["sv" + columnSuffix] = ((labelValues["btdbal"] + "." + labelValues["btmdbal"]).Trim() + "." + labelValues["redbal"]).Trim();
							}
							else
							{
								baseRow["sv" + columnSuffix] = labelValues["btdbal"];
							}

							baseRow["ss" + columnSuffix] = true;
							baseRow.EndEdit();
						}

						if (middleRow is not null)
						{
							middleRow.BeginEdit();
							middleRow["sv" + columnSuffix] = labelValues["btmdbal"];
							middleRow["ss" + columnSuffix] = true;
							middleRow.EndEdit();
						}

						if (restRow is not null)
						{
							restRow.BeginEdit();
							restRow["sv" + columnSuffix] = labelValues["redbal"];
							restRow["ss" + columnSuffix] = true;
							restRow.EndEdit();
						}

						if (counterRow is not null)
						{
							counterRow.BeginEdit();
							counterRow["sv" + columnSuffix] = labelValues["btmcbal"];
							counterRow["ss" + columnSuffix] = true;
							counterRow.EndEdit();
						}
					}
				}

				return;
			}
			else
			{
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

	private void HandleCellValueChanged(object sender, GridViewCellEventArgs e)
	{
		using (var deferRefresh = this.DataGrid.DeferRefresh())
		{
			this.hasChanges = true;
			this.rowOffset = this.DataGrid.TableElement.VScrollBar.Value;
			this.IsEditing = true;
			if (!e.Column.Name.StartsWith("sv"))
			{
				return;
			}

			try
			{
				var dataRowView = e.Row.DataBoundItem as DataRowView;
				var dataRow = this.ItemTable.Rows.Find(dataRowView["item_id"]);
				dataRowView.Row.BeginEdit();
				dataRow.BeginEdit();
				dataRow[e.Column.Name] = dataRowView[e.Column.Name];
				dataRow[e.Column.Name.Replace("sv", "ss")] = true;
				if (ReportBuilder.IsOptionKind(ValueConverter.bpf(dataRowView["depIdType"])))
				{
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
				else if (ReportBuilder.IsSimpleType(ValueConverter.bpf(dataRowView["depIdType"])) && ValueConverter.bpc(this.ScaleList.SelectedItem.Value) > 1 && !ValueConverter.box(dataRowView[e.Column.Name]))
				{
					if (this.editState is null || !this.editState.Equals(dataRowView[e.Column.Name]))
					{
						dataRowView[e.Column.Name] = ValueConverter.bpa(dataRowView[e.Column.Name]) * ValueConverter.bpc(this.ScaleList.SelectedItem.Value);
						dataRow[e.Column.Name] = ValueConverter.bpa(dataRow[e.Column.Name]) * ValueConverter.bpc(this.ScaleList.SelectedItem.Value);
					}
				}

				dataRowView.Row.EndEdit();
				dataRow.EndEdit();
				string sColumn = e.Column.Name.Replace("sv", string.Empty);
				if (ValueConverter.box(dataRowView[e.Column.Name]) && ValueConverter.boy(e.Row.Cells[e.Column.Name.Replace("sv", "ss")].Value))
				{
					e.Row.Cells[e.Column.Name.Replace("sv", "ss")].Value = false;
					dataRowView[e.Column.Name] = DBNull.Value;
					dataRow[e.Column.Name] = DBNull.Value;
					dataRow[e.Column.Name.Replace("sv", "ss")] = false;
					if (this.DocumentRepository.GetEnabled())
					{
						this.formatLookup.Add(ValueConverter.bpf(dataRowView["item_id"]) + '@' + sColumn, sColumn);
					}
					else
					{
						this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ItemTable, sColumn);
						this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ChildTable, sColumn);
					}
				}
				else if (dataRowView[e.Column.Name] != DBNull.Value && !ValueConverter.boy(e.Row.Cells[e.Column.Name.Replace("sv", "ss")].Value))
				{
					e.Row.Cells[e.Column.Name.Replace("sv", "ss")].Value = true;
					this.SetNodeStyleByName(ValueConverter.bpf(dataRowView["parentItemId"]), true);
					if (this.DocumentRepository.GetEnabled())
					{
						this.formatLookup.Add(ValueConverter.bpf(dataRowView["item_id"]) + '@' + sColumn, sColumn);
					}
					else
					{
						this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ItemTable, sColumn);
						this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ChildTable, sColumn);
					}
				}
				else if (ValueConverter.boy(e.Row.Cells[e.Column.Name.Replace("sv", "ss")].Value))
				{
					if (this.DocumentRepository.GetEnabled())
					{
						this.formatLookup.Add(ValueConverter.bpf(dataRowView["item_id"]) + '@' + sColumn, sColumn);
					}
					else
					{
						this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ItemTable, sColumn);
						this.RecalculateRow(ValueConverter.bpc(dataRowView["item_id"]), this.ChildTable, sColumn);
					}
				}
			}
			catch
			{
			}
		}
	}

	private void RestoreScrollPosition(object? sender, EventArgs? e)
	{
		if (this.hasChanges && this.DataGrid.TableElement.VScrollBar.Value != this.rowOffset && this.rowOffset > 0)
		{
			this.hasChanges = false;
			this.DataGrid.TableElement.VScrollBar.Value = this.rowOffset;
		}
	}
}
