/*
 * Drives column editing in the grid. It covers a context menu for data cells, a popup panel
 * listing columns that can be added, header buttons that collapse or widen columns, picking a
 * source and a target column to copy values between, and saving a renamed column from the level
 * picker trees. In the choice flow, AddColumnChoice or RebuildColumnChoices clears choicePanel,
 * AddNodeChoices and AddChoiceItem fill it with item panels tagged by column name,
 * LayoutChoicePanel sizes and places it, and SelectChoice inserts the picked column. Column layout
 * is saved by joining the names of the non-fixed columns into one HierarchyTable record field and
 * then calling SaveColumnLayout. The handlers share contextCell, contextRow, selectedColumnIndex,
 * sourceColumnIndex and targetColumnIndex, and they skip columns below fixedColumnCount.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;

public sealed partial class ColumnEditorForm : RadForm
{
	/// <summary>
	/// Picks the menu to show for the clicked element, or cancels the menu. One named column gets
	/// the header menu. Other non-fixed data cells get the cell menu, with each item enabled or
	/// shown from the row's flags and from whether a HierarchyTable record exists for that row and
	/// column.
	/// </summary>
	private void OnContextMenuOpening(object sender, ContextMenuOpeningEventArgs e)
	{
		// Both fields are cleared first so that a cancelled opening does not leave a cell or row
		// from an earlier right-click in place.
		contextCell = null;
		contextRow = null;
		GridDataCellElement cell = e.ContextMenuProvider as GridDataCellElement;
		if (cell == null)
		{
			e.Cancel = true;
			return;
		}
		if (cell.ColumnInfo.Name == StringTable.ku(2103602881))
		{
			DataRowView headerRowView = cell.RowInfo.DataBoundItem as DataRowView;
			// contextRow keeps the underlying DataRow for the header menu's handlers.
			contextRow = headerRowView.Row;
			e.ContextMenu = headerContextMenu.DropDown;
			headerItem.Enabled = ValueConverter.boy(headerRowView[StringTable.ku(2103601484)]);
		}
		else
		{
			if (cell.ColumnInfo.Index < fixedColumnCount)
			{
				e.Cancel = true;
				return;
			}
			DataRowView rowView = cell.RowInfo.DataBoundItem as DataRowView;
			// Rows with no DataRowView, or with either of the two flags set, get no menu at all.
			if ((rowView == null) || ValueConverter.boy(rowView[StringTable.ku(2103599793)]) || ValueConverter.boy(rowView[StringTable.ku(2103599746)]))
			{
				e.Cancel = true;
				return;
			}
			contextCell = cell;
			e.ContextMenu = cellContextMenu.DropDown;
			ReportBuilder builder = rowLocator;
			DataTable table = dataStore.HierarchyTable;
			// The filter combines GroupName, two row values, ItemNote and the clicked column's
			// name, so it looks up the record for this exact cell.
			DataRow record = builder.FindFirstRow(table, StringTable.ku(2103701621) + GroupName + StringTable.ku(2103701588) + ValueConverter.bpf(rowView[StringTable.ku(2103601203)]) + StringTable.ku(2103601155) + ItemNote + StringTable.ku(2103599646) + ValueConverter.bpf(rowView[StringTable.ku(2103635554)]) + StringTable.ku(2103601276) + contextCell.ColumnInfo.Name + StringTable.ku(2103599985));
			// The record counts only when it exists and ValueConverter.box returns false for the
			// tested field.
			bool hasRecord = ((record != null) && !ValueConverter.box(record[StringTable.ku(2103601313)]));
			formatItem.Enabled = hasRecord;
			precisionItem.Enabled = hasRecord;
			pasteRowItem.Enabled = hasRecord;
			// Clearing also needs the row's type name to be numeric.
			clearItem.Enabled = hasRecord && ReportBuilder.IsNumericTypeName(ValueConverter.bpf(rowView[StringTable.ku(2103618343)]));
			clearItem.Visibility = ((!ValueConverter.boy(rowView[StringTable.ku(2103601484)])) && (ValueConverter.bpc(rowView[StringTable.ku(2103620473)]) <= 0) ? ElementVisibility.Visible : ElementVisibility.Collapsed);
			showItem.Visibility = (hasRecord && (!ValueConverter.boy(rowView[StringTable.ku(2103601484)]) || ValueConverter.boy(rowView[StringTable.ku(2103601570)])) ? ElementVisibility.Visible : ElementVisibility.Collapsed);
			editItem.Enabled = hasRecord && (!ValueConverter.boy(rowView[StringTable.ku(2103601484)]) || ValueConverter.boy(rowView[StringTable.ku(2103601570)]));
			// Hide appears only when there is no record and the row is not in the "first flag set,
			// second flag unset" state. For example, no record with the first flag false gives
			// Visible, while any record gives Collapsed.
			hideItem.Visibility = ((hasRecord || (ValueConverter.boy(rowView[StringTable.ku(2103601484)]) && !ValueConverter.boy(rowView[StringTable.ku(2103601570)]))) ? ElementVisibility.Collapsed : ElementVisibility.Visible);
			if (record != null)
			{
				// The precision is passed through bpc and then ToString, so the combo receives the
				// integer as a string.
				precisionItem.ComboBoxElement.SelectedValue = ValueConverter.bpc(record[StringTable.ku(2103635461)]).ToString();
				formatItem.ComboBoxElement.SelectedValue = ValueConverter.bpf(record[StringTable.ku(2103637477)]);
			}
			// A read-only cell never offers hide, whatever the previous step decided.
			if (contextCell.RowInfo.Cells[contextCell.ColumnIndex].ReadOnly)
			{
				hideItem.Visibility = ElementVisibility.Collapsed;
			}
		}
	}

	/// <summary>
	/// The button Tag starts with a column index followed by '|'. Each line of that column's header
	/// text is matched to the tree with the same 1-based level, and the matching node is selected.
	/// For example, header "A\nB" selects "A" in level 1 and "B" in level 2. Levels with no
	/// dropdown are skipped.
	/// </summary>
	private void ApplyHeaderSelections(object sender, EventArgs e)
	{
		RadButton button = (RadButton)sender;
		ShowPanel(true);
		string tag = ValueConverter.bpf(button.Tag);
		// A tag with no '|' makes IndexOf return -1, and Substring then throws
		// ArgumentOutOfRangeException.
		int columnIndex = ValueConverter.bpc(tag.Substring(0, tag.IndexOf('|')));
		selectedColumnIndex = columnIndex;
		if (columnIndex >= fixedColumnCount)
		{
			string headerText = DataGrid.Columns[columnIndex].HeaderText;
			string[] levels = headerText.Trim().Split('\n');
			for (int i = 0; i < levels.Length; i++)
			{
				string level = levels[i];
				if (levelDropDowns.ContainsKey(i + 1))
				{
					RadDropDownList dropDown = levelDropDowns[i + 1];
					RadTreeView tree = levelTrees[i + 1];
					RadTreeNode node = tree.Find(level);
					if (node != null)
					{
						node.Selected = true;
						dropDown.Text = node.Text;
					}
				}
			}
		}
	}

	/// <summary>
	/// The button's Text acts as the toggle state, and Tag holds the column name. One state locks
	/// resizing and shrinks the column to 18 pixels with image 2. The other restores resizing, a
	/// width of 100 and image 1. The tooltip changes in both branches.
	/// </summary>
	private void ToggleColumnCollapse(object sender, EventArgs e)
	{
		RadButton button = (RadButton)sender;
		if (button.Text == StringTable.ku(2103601459))
		{
			button.ButtonElement.ToolTipText = StringTable.ku(2103701847);
			button.Text = StringTable.ku(2103601467);
			button.Image = iconList.Images[2];
			GridViewColumn column = DataGrid.Columns[ValueConverter.bpf(button.Tag)];
			if (column != null)
			{
				column.AllowResize = false;
				DataGrid.Columns[ValueConverter.bpf(button.Tag)].Width = 18;
			}
		}
		else
		{
			button.ButtonElement.ToolTipText = StringTable.ku(2103701705);
			GridViewColumn column = DataGrid.Columns[ValueConverter.bpf(button.Tag)];
			if (column != null)
			{
				column.AllowResize = true;
				DataGrid.Columns[ValueConverter.bpf(button.Tag)].Width = 100;
			}
			button.Text = StringTable.ku(2103601459);
			button.Image = iconList.Images[1];
		}
	}

	/// <summary>
	/// The button Tag is "position|header|name". Choices derived from that one column are offered.
	/// If none result, a single placeholder is shown before the panel is laid out under the button.
	/// </summary>
	private void AddColumnChoice(object sender, EventArgs e)
	{
		RadButton button = (RadButton)sender;
		choicePanel.Controls.Clear();
		string[] parts = ValueConverter.bpf(button.Tag).Split('|');
		int position = ValueConverter.bpc(parts[0]);
		string headerText = parts[1].Trim();
		string columnName = parts[2].Trim();
		AddNodeChoices(columnName, headerText, position);
		if (choicePanel.Controls.Count <= 0)
		{
			// The placeholder's name equals the value AddChoiceItem compares before creating a
			// button, so the placeholder gets no button.
			AddChoiceItem(StringTable.ku(2103621187), StringTable.ku(2103702307), -1, string.Empty);
		}
		LayoutChoicePanel(button);
	}

	/// <summary>
	/// Rebuilds the whole choice list for the add-column button from every non-fixed column and
	/// from pending columns.
	/// </summary>
	private void RebuildColumnChoices(object sender, EventArgs e)
	{
		choicePanel.Controls.Clear();
		addColumnButton.Items.Clear();
		for (int i = fixedColumnCount; i < DataGrid.Columns.Count; i++)
		{
			// The position is the column index negated. For column 5, -5 later means "append" in
			// SelectChoice, and Math.Abs recovers 5 for level choices.
			AddNodeChoices(DataGrid.Columns[i].Name, DataGrid.Columns[i].HeaderText, -1 * i);
		}
		for (int j = 0; j < pendingColumns.Count; j++)
		{
			// Each pending entry is a pair of name and header, and it is offered only while no
			// grid column has that name.
			if (!DataGrid.Columns.Contains(pendingColumns[j][0]))
			{
				AddChoiceItem(pendingColumns[j][0], pendingColumns[j][1], -1, StringTable.ku(2103702286));
			}
		}
		if (choicePanel.Controls.Count <= 0)
		{
			AddChoiceItem(StringTable.ku(2103621187), StringTable.ku(2103702300), -1, string.Empty);
		}
		LayoutChoicePanel(addColumnButton);
	}

	/// <summary>
	/// Walks the header's levels. Where a node's parent Tag is truthy, a sibling column is offered
	/// with that one level swapped for its parent. At the same time, parentName and parentHeader
	/// collect the swaps across all levels, and that combined parent column is offered at the end.
	/// </summary>
	private void AddNodeChoices(string columnName, string headerText, int position)
	{
		headerText = headerText.Trim();
		string[] levels = headerText.Split('\n');
		string parentHeader = headerText;
		string parentName = columnName;
		for (int i = 0; i < levels.Length; i++)
		{
			// Header line i is looked up in the tree keyed i + 1, matching the 1-based level keys
			// used by ApplyHeaderSelections.
			RadTreeNode node = levelTrees[i + 1].Find(levels[i]);
			if ((node != null) && (node.Parent != null) && ValueConverter.boy(node.Parent.Tag))
			{
				string kind = StringTable.ku(2103597126);
				// The kind switches to the second value when roleTable has a matching row for the
				// parent node, the tree Tag and ItemName. All three values pass through
				// SqlEscaper.
				if (dataStore.roleTable.Select(StringTable.ku(2103577021) + SqlEscaper.Escape(node.Parent.Name) + StringTable.ku(2103576972) + SqlEscaper.Escape(ValueConverter.bpf(levelTrees[i + 1].Tag)) + StringTable.ku(2103577063) + SqlEscaper.Escape(ItemName) + StringTable.ku(2103599985)).Length > 0)
				{
					kind = StringTable.ku(2103702414);
				}
				// string.Replace swaps every occurrence, so a node name that also appears
				// elsewhere in the column name is replaced there too. The sibling swaps only this
				// level, while parentName and parentHeader keep earlier swaps.
				string siblingName = columnName.Replace(node.Name, node.Parent.Name);
				parentHeader = parentHeader.Replace(node.Text, node.Parent.Text);
				parentName = parentName.Replace(node.Name, node.Parent.Name);
				if (!DataGrid.Columns.Contains(siblingName))
				{
					string siblingHeader = headerText.Replace(node.Text, node.Parent.Text);
					AddChoiceItem(siblingName, siblingHeader, position, kind);
				}
			}
			// A mapping choice is considered only when footnoteTable has no row for this node,
			// tree Tag and ItemName.
			if ((node != null) && (dataStore.footnoteTable.Select(StringTable.ku(2103577081) + SqlEscaper.Escape(node.Name) + StringTable.ku(2103576972) + SqlEscaper.Escape(ValueConverter.bpf(levelTrees[i + 1].Tag)) + StringTable.ku(2103577063) + SqlEscaper.Escape(ItemName) + StringTable.ku(2103599985)).Length <= 0))
			{
				DataRow[] mappings = rowLocator.GetMappings().Select(StringTable.ku(2103576670) + SqlEscaper.Escape(ItemName) + StringTable.ku(2103576750) + SqlEscaper.Escape(ItemNote + StringTable.ku(2103576910) + node.Name) + StringTable.ku(2103599985));
				if (mappings.Length > 0)
				{
					bool alreadyShown = false;
					for (int j = 0; j < mappings.Length; j++)
					{
						// The break only leaves the inner loop. The flag stays true, so one mapped
						// field found in any non-fixed column name is enough to suppress the
						// choice.
						for (int k = fixedColumnCount; k < DataGrid.ColumnCount; k++)
						{
							if (DataGrid.Columns[k].Name.Contains(ValueConverter.bpf(mappings[j][StringTable.ku(2103593004)])))
							{
								alreadyShown = true;
								break;
							}
						}
					}
					if (!alreadyShown)
					{
						// An empty column name bypasses AddChoiceItem's duplicate check, so
						// several such entries can be listed.
						AddChoiceItem(string.Empty, node.Text, position, StringTable.ku(2103702431));
					}
				}
			}
		}
		if (!DataGrid.Columns.Contains(parentName))
		{
			bool listed = false;
			// Prevents a second entry for the same parent column in the current panel.
			for (int l = 0; l < choicePanel.Controls.Count; l++)
			{
				if (ValueConverter.bpf(choicePanel.Controls[l].Tag) == parentName)
				{
					listed = true;
				}
			}
			if (!listed)
			{
				AddChoiceItem(parentName, parentHeader, position, string.Empty);
			}
		}
	}

	/// <summary>
	/// Adds one item panel to choicePanel, made of a caption label, a one-pixel bottom separator
	/// and, except for the placeholder, a button. A non-empty name already present in a panel Tag
	/// is ignored.
	/// </summary>
	private void AddChoiceItem(string columnName, string headerText, int position, string kind)
	{
		for (int i = 0; i < choicePanel.Controls.Count; i++)
		{
			if ((columnName != string.Empty) && (ValueConverter.bpf(choicePanel.Controls[i].Tag) == columnName))
			{
				return;
			}
		}
		choicePanel.FlowDirection = FlowDirection.TopDown;
		choicePanel.WrapContents = false;
		// The negative Left keeps the panel beside the visible form area until LayoutChoicePanel
		// sets its location.
		choicePanel.Left = -500;
		choicePanel.Visible = true;
		choicePanel.AutoScroll = true;
		RadPanel itemPanel = new RadPanel();
		itemPanel.Tag = columnName;
		itemPanel.Padding = new Padding(0);
		itemPanel.Margin = new Padding(0);
		itemPanel.AutoSize = true;
		itemPanel.PanelElement.Children[1].Visibility = ElementVisibility.Collapsed;
		choicePanel.Controls.Add(itemPanel);
		// The kind is kept on the item panel itself.
		itemPanel.AccessibleDescription = kind;
		RadLabel label = new RadLabel();
		label.Location = new Point(0, 0);
		label.Padding = new Padding(3);
		string caption = headerText;
		string kindLabel = string.Empty;
		if (kind == StringTable.ku(2103597126))
		{
			kindLabel = StringTable.ku(2103702514);
		}
		else if (kind == StringTable.ku(2103702431))
		{
			kindLabel = StringTable.ku(2103702056);
		}
		else if (kind == StringTable.ku(2103702414))
		{
			kindLabel = StringTable.ku(2103702127);
		}
		else if (kind == StringTable.ku(2103702286))
		{
			kindLabel = StringTable.ku(2103702099);
		}
		// The caption is rewritten when it contains the marker text or a kind is given. It gets a
		// prefix, then the kind label and a separator when there is a kind, and the marker is
		// replaced.
		if (caption.Contains(StringTable.ku(2103703467)) || (kind != string.Empty))
		{
			caption = StringTable.ku(2103622658) + ((kind != string.Empty) ? (kindLabel + StringTable.ku(2103702149)) : string.Empty) + caption.Replace(StringTable.ku(2103703467), StringTable.ku(2103702168));
		}
		label.Text = caption;
		// The label is added to the form first, its size is copied to itemPanel, and then adding
		// it to itemPanel moves it out of the form's collection.
		Controls.Add(label);
		itemPanel.Height = label.Height;
		itemPanel.Width = label.Width;
		itemPanel.Controls.Add(label);
		Label separator = new Label();
		separator.AutoSize = false;
		separator.Height = 1;
		separator.Left = 0;
		separator.BackColor = Color.Gray;
		separator.Dock = DockStyle.Bottom;
		// This Tag lets LayoutChoicePanel find the separator and remove it from the last item.
		separator.Tag = StringTable.ku(2103702215);
		itemPanel.Controls.Add(separator);
		if (columnName != StringTable.ku(2103621187))
		{
			RadButton addButton = new RadButton();
			addButton.Text = StringTable.ku(2103702221);
			addButton.Name = columnName;
			if (kind == StringTable.ku(2103702431))
			{
				addButton.Tag = position;
				addButton.Text = StringTable.ku(2103702232);
				addButton.Visible = position < 0;
			}
			else
			{
				// SelectChoice splits this tag on '|' and reads the header from part 0 and the
				// position from part 1.
				addButton.Tag = headerText + StringTable.ku(2103606251) + position;
			}
			addButton.Click += SelectChoice;
			itemPanel.Controls.Add(addButton);
			addButton.Left = 5;
			addButton.Top = itemPanel.Height;
			addButton.Size = new Size(50, 18);
			// The button sits at the label's bottom edge, and the panel grows by the button height
			// plus 6 pixels.
			itemPanel.Height += addButton.Height + 6;
		}
	}

	/// <summary>
	/// Removes the last item's separator and widens every item to the widest one. The height is
	/// capped at the form height minus 100; for example, items of 30, 30 and 30 pixels give 95 on a
	/// form at least 195 high. The panel goes above addColumnButton or 18 pixels below any other
	/// anchor, shifted left when it would pass the form's right edge.
	/// </summary>
	private void LayoutChoicePanel(Control anchor)
	{
		int maxWidth = 0;
		int totalHeight = 0;
		// Indexing Count - 1 needs at least one item, which both callers ensure by adding a
		// placeholder when nothing else was added.
		for (int i = 0; i < choicePanel.Controls[choicePanel.Controls.Count - 1].Controls.Count; i++)
		{
			if (ValueConverter.bpf(choicePanel.Controls[choicePanel.Controls.Count - 1].Controls[i].Tag) == StringTable.ku(2103702215))
			{
				choicePanel.Controls[choicePanel.Controls.Count - 1].Controls.Remove(choicePanel.Controls[choicePanel.Controls.Count - 1].Controls[i]);
			}
		}
		for (int j = 0; j < choicePanel.Controls.Count; j++)
		{
			maxWidth = ((maxWidth <= choicePanel.Controls[j].Width) ? choicePanel.Controls[j].Width : maxWidth);
			totalHeight += choicePanel.Controls[j].Height;
		}
		for (int k = 0; k < choicePanel.Controls.Count; k++)
		{
			choicePanel.Controls[k].Width = maxWidth;
		}
		choicePanel.Height = ((totalHeight + 5 > Height - 100) ? (Height - 100) : (totalHeight + 5));
		// Another 20 pixels are added when the vertical scrollbar is visible, so it does not cover
		// the items.
		choicePanel.Width = maxWidth + 5 + (choicePanel.VerticalScroll.Visible ? 20 : 0);
		if (anchor == addColumnButton)
		{
			Point buttonLocation = GetFormLocation(addColumnButton);
			choicePanel.Location = new Point(buttonLocation.X, buttonLocation.Y - choicePanel.Height);
			choicePanel.Left = ((choicePanel.Left + choicePanel.Width > Width) ? (Width - choicePanel.Width - 10) : choicePanel.Left);
			choicePanel.Visible = true;
		}
		else
		{
			Point anchorLocation = GetFormLocation(anchor);
			choicePanel.Location = new Point(anchorLocation.X, anchorLocation.Y + 18);
			choicePanel.Left = ((choicePanel.Left + choicePanel.Width > Width) ? (Width - choicePanel.Width - 10) : choicePanel.Left);
		}
		choicePanel.Visible = true;
		choicePanel.BringToFront();
		choicePanel.Focus();
	}

	/// <summary>
	/// Handles a choice button. Level-kind buttons open level choices for the absolute column
	/// index. Otherwise the column is inserted, its item is removed, the panel is hidden once
	/// empty, and the layout record is updated and saved.
	/// </summary>
	private void SelectChoice(object sender, EventArgs e)
	{
		RadButton button = sender as RadButton;
		if (button.Text.ToLower().Contains(StringTable.ku(2103704868)))
		{
			AddLevelChoices(Math.Abs(ValueConverter.bpc(button.Tag)));
			return;
		}
		string[] parts = ValueConverter.bpf(button.Tag).Split('|');
		int position = ValueConverter.bpc(parts[1]);
		// A negative position appends with -1; otherwise the column goes right after the source
		// column. For example, "Header|3" inserts at 4 and "Header|-5" appends.
		InsertGridColumn(button.Name, parts[0], (position < 0) ? (-1) : (position + 1));
		choicePanel.Controls.Remove(button.Parent);
		if (choicePanel.Controls.Count <= 0)
		{
			choicePanel.Visible = false;
		}
		ReportBuilder builder = rowLocator;
		DataTable table = dataStore.HierarchyTable;
		DataRow record = builder.FindFirstRow(table, StringTable.ku(2103599624) + ItemName + StringTable.ku(2103664245) + GroupName + StringTable.ku(2103702737) + ItemNote + StringTable.ku(2103703337));
		// When no layout record exists for ItemName, GroupName and ItemNote, one is created with a
		// new GUID, a fixed value of 1 and dataStore.DefaultOwner.
		if (record == null)
		{
			record = dataStore.HierarchyTable.NewRow();
			dataStore.HierarchyTable.Rows.Add(record);
			record[StringTable.ku(2103703302)] = Guid.NewGuid().ToString();
			record[StringTable.ku(2103601203)] = ItemName;
			record[StringTable.ku(2103637148)] = 1;
			record[StringTable.ku(2103637185)] = ItemNote;
			record[StringTable.ku(2103703318)] = dataStore.DefaultOwner;
			record[StringTable.ku(2103593302)] = GroupName;
		}
		string columnNames = "";
		for (int i = fixedColumnCount; i < DataGrid.ColumnCount; i++)
		{
			columnNames = columnNames + DataGrid.Columns[i].Name + StringTable.ku(2103606251);
		}
		// Names of all non-fixed columns in grid order, joined by the separator string. Trim('|')
		// strips '|' from both ends.
		columnNames = columnNames.Trim('|');
		record[StringTable.ku(2103601313)] = columnNames;
		SaveColumnLayout();
	}

	/// <summary>
	/// Pending updates are applied first. One tag value clears the source with -1; otherwise the
	/// index before '|' becomes the source. The table element is then notified so cell state is
	/// redrawn.
	/// </summary>
	private void SetSourceColumn(object sender, EventArgs e)
	{
		ApplyPendingUpdates();
		RadButton button = (RadButton)sender;
		string tag = ValueConverter.bpf(button.Tag);
		if (tag == StringTable.ku(2103701554))
		{
			sourceColumnIndex = -1;
			DataGrid.TableElement.Update(GridUINotifyAction.StateChanged);
		}
		else
		{
			int columnIndex = ValueConverter.bpc(tag.Substring(0, tag.IndexOf('|')));
			sourceColumnIndex = columnIndex;
			DataGrid.TableElement.Update(GridUINotifyAction.StateChanged);
		}
	}

	/// <summary>
	/// Records the target column and opens the value panel 18 pixels below the button, pulled left
	/// so it stays inside the form.
	/// </summary>
	private void ShowValuePanel(object sender, EventArgs e)
	{
		RadButton button = (RadButton)sender;
		string tag = ValueConverter.bpf(button.Tag);
		int columnIndex = ValueConverter.bpc(tag.Substring(0, tag.IndexOf('|')));
		targetColumnIndex = columnIndex;
		Point buttonLocation = GetFormLocation(button);
		valuePanel.Visible = true;
		valuePanel.Top = buttonLocation.Y + 18;
		valuePanel.Left = ((buttonLocation.X + valuePanel.Width > Width) ? (Width - valuePanel.Width) : buttonLocation.X);
	}

	private void CommitValueFromPanel(object sender, EventArgs e)
	{
		// The copy starts at the first top-level row and covers only that row and its descendants,
		// through recursion.
		ApplyCopyToRows(DataGrid.Rows[0]);
		valuePanel.Visible = false;
		targetColumnIndex = -1;
	}

	/// <summary>
	/// Copies the source cell into the target cell for this row when none of the skip rules apply,
	/// writes the value to HierarchyTable through GetOrCreateRecord, and then recurses into the
	/// child rows.
	/// </summary>
	private void ApplyCopyToRows(GridViewRowInfo row)
	{
		DataRowView rowView = row.DataBoundItem as DataRowView;
		bool skip = false;
		if (ValueConverter.boy(rowView[StringTable.ku(2103599793)]) || row.Cells[targetColumnIndex].ReadOnly)
		{
			skip = true;
		}
		// Without overwrite, a target cell whose value fails ValueConverter.box is left alone.
		if (!ValueConverter.box(row.Cells[targetColumnIndex].Value) && !overwriteCheck.Checked)
		{
			skip = true;
		}
		if (skipInvalidCheck.Checked && !ReportBuilder.IsNumericTypeName(ValueConverter.bpf(rowView[StringTable.ku(2103704883)])))
		{
			skip = true;
		}
		// Without overwrite, rows failing the box check on this field, or with the flag set, are
		// also skipped.
		if (!overwriteCheck.Checked && (!ValueConverter.box(rowView[StringTable.ku(2103631611)]) || ValueConverter.boy(rowView[StringTable.ku(2103601484)])))
		{
			skip = true;
		}
		if (!skip && (sourceColumnIndex >= 0))
		{
			row.Cells[targetColumnIndex].Value = row.Cells[sourceColumnIndex].Value;
			string value = ValueConverter.bpf(row.Cells[sourceColumnIndex].Value);
			// For flag kinds, the stored value is taken from the source cell's HierarchyTable
			// record, when one exists, instead of the displayed cell value.
			if (ReportBuilder.IsFlagKind(ValueConverter.bpf(rowView[StringTable.ku(2103592428)])))
			{
				DataRow record = rowLocator.FindFirstRow(dataStore.HierarchyTable, StringTable.ku(2103701621) + GroupName + StringTable.ku(2103701588) + ValueConverter.bpf(rowView[StringTable.ku(2103601203)]) + StringTable.ku(2103601155) + ItemNote + StringTable.ku(2103599646) + ValueConverter.bpf(rowView[StringTable.ku(2103601172)]) + StringTable.ku(2103601276) + DataGrid.Columns[sourceColumnIndex].Name + StringTable.ku(2103599985));
				if (record != null)
				{
					value = ValueConverter.bpf(record[StringTable.ku(2103617755)]);
				}
			}
			GetOrCreateRecord(ValueConverter.bpc(rowView[StringTable.ku(2103602831)]), dataStore.HierarchyTable, ValueConverter.bpf(rowView[StringTable.ku(2103601203)]), ValueConverter.bpf(rowView[StringTable.ku(2103601172)]), DataGrid.Columns[targetColumnIndex].Name, value, rowView[StringTable.ku(2103637477)], rowView[StringTable.ku(2103635461)]);
		}
		for (int i = 0; i < row.ChildRows.Count; i++)
		{
			ApplyCopyToRows(row.ChildRows[i]);
		}
	}

	/// <summary>
	/// Closes the value panel and clears the target so no copy remains pending.
	/// </summary>
	private void HideValuePanel(object sender, EventArgs e)
	{
		targetColumnIndex = -1;
		valuePanel.Visible = false;
	}

	/// <summary>
	/// Saves the level picker's choice as the selected column's new name and header. A fixed column
	/// only closes the picker. A name already present in the grid, even on the column being edited,
	/// is rejected, and so is a visible level with nothing checked or selected. Otherwise
	/// HierarchyTable rows, the column and the layout record are updated.
	/// </summary>
	private void SaveColumnEdit(object sender, EventArgs e)
	{
		ApplyPendingUpdates();
		if (selectedColumnIndex < fixedColumnCount)
		{
			pickerPanel.Visible = false;
			DataGrid.Enabled = true;
			gridPanel.Enabled = true;
			return;
		}
		string headerText = "";
		// BuildColumnKey returns the new column name and sets headerText through the out
		// parameter.
		string columnName = BuildColumnKey(0, out headerText);
		if (DataGrid.Columns.Contains(columnName))
		{
			Notifier.ShowWarning(StringTable.ku(2103704892));
			return;
		}
		bool missingSelection = false;
		for (int i = 1; i <= levelTrees.Count; i++)
		{
			if (levelDropDowns[i].Visible)
			{
				// Checkbox trees need a checked node, and other trees need a selected node.
				if (levelTrees[i].CheckBoxes && levelTrees[i].CheckedNodes.Count <= 0)
				{
					missingSelection = true;
				}
				else if ((!levelTrees[i].CheckBoxes) && levelTrees[i].SelectedNodes.Count <= 0)
				{
					missingSelection = true;
				}
			}
		}
		if (missingSelection)
		{
			Notifier.ShowWarning(StringTable.ku(2103704941));
			return;
		}
		pickerPanel.Visible = false;
		applyButton.Enabled = true;
		gridPanel.Height = 32;
		for (int j = 1; j <= levelTrees.Count; j++)
		{
			levelTrees[j].Visible = false;
		}
		DataTable table = dataStore.HierarchyTable;
		// The rows are selected with the old column name, so this step must run before the column
		// is renamed.
		DataRow[] columnRows = table.Select(StringTable.ku(2103701755) + SqlEscaper.Escape(DataGrid.Columns[selectedColumnIndex].Name) + StringTable.ku(2103664245) + SqlEscaper.Escape(GroupName) + StringTable.ku(2103601155) + SqlEscaper.Escape(ItemNote) + StringTable.ku(2103618459));
		foreach (DataRow columnRow in columnRows)
		{
			columnRow[StringTable.ku(2103637490)] = columnName;
		}
		DataGrid.Columns[selectedColumnIndex].HeaderText = headerText;
		DataGrid.Columns[selectedColumnIndex].Name = columnName;
		ReportBuilder builder = rowLocator;
		DataTable hierarchyTable = dataStore.HierarchyTable;
		DataRow record = builder.FindFirstRow(hierarchyTable, StringTable.ku(2103599624) + ItemName + StringTable.ku(2103664245) + GroupName + StringTable.ku(2103702737) + ItemNote + StringTable.ku(2103703078));
		if (record == null)
		{
			record = dataStore.HierarchyTable.NewRow();
			dataStore.HierarchyTable.Rows.Add(record);
			record[StringTable.ku(2103703302)] = Guid.NewGuid().ToString();
			record[StringTable.ku(2103601203)] = ItemName;
			record[StringTable.ku(2103637148)] = 1;
			record[StringTable.ku(2103637185)] = ItemNote;
			record[StringTable.ku(2103703318)] = dataStore.DefaultOwner;
			record[StringTable.ku(2103593302)] = GroupName;
		}
		string columnNames = "";
		for (int l = fixedColumnCount; l < DataGrid.ColumnCount; l++)
		{
			columnNames = columnNames + DataGrid.Columns[l].Name + StringTable.ku(2103606251);
		}
		columnNames = columnNames.Trim('|');
		record[StringTable.ku(2103601313)] = columnNames;
		// IsEditing is set before the layout is saved.
		dataStore.IsEditing = true;
		SaveColumnLayout();
		// DeferRefresh groups the grid's redraws while RefreshCellValues walks from the first row.
		using (DataGrid.DeferRefresh())
		{
			RefreshCellValues(DataGrid.Rows[0]);
		}
	}
}
