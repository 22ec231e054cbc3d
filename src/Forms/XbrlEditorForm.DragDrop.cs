/*
 * Maps taxonomy tree nodes onto spreadsheet cells by drag and drop, and keeps the trees, the
 * spreadsheet, the details grids and the data grid in step. A left press on the main tree, or a
 * release on a leaf of one of the four auxiliary trees, sets activeTarget and clears cellAddress.
 * Dragging over the sheet then moves the active cell under the cursor, and the drop runs
 * ApplyMapping. ApplyMapping either links the selected main-tree node to cells through AssignCell,
 * or applies a period, unit, precision or scale to every selected cell. Each mapped cell keeps its
 * mapping in a Hashtable Tag. RefreshFieldInfo reads that Tag back for display, and ClearCells and
 * ClearCellMapping undo it in the cell, ItemTable and MainTable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AlsaVel;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Drawing;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;

public sealed partial class XbrlEditorForm : RadForm
{
	/// <summary>
	/// Compares the value's text with four fixed strings in turn, using exact, case-sensitive
	/// string equality, and returns the first matching ReportType; any other text, including a
	/// match that differs only in case or spacing, falls through to General.
	/// </summary>
	private ReportFactory.ReportType ParseStatementType(object value)
	{
		if (value.ToString() == StringTable.ku(2103625903))
		{
			return ReportFactory.ReportType.BalanceSheet;
		}

		if (value.ToString() == StringTable.ku(2103625980))
		{
			return ReportFactory.ReportType.PL;
		}

		if (value.ToString() == StringTable.ku(2103630820))
		{
			return ReportFactory.ReportType.CostAudit;
		}

		if (value.ToString() == StringTable.ku(2103621452))
		{
			return ReportFactory.ReportType.CostCompliance;
		}

		return ReportFactory.ReportType.General;
	}

	/// <summary>
	/// Called repeatedly while a drag is over the sheet; Move keeps the drop allowed, and the cell
	/// under the cursor becomes the active cell so ApplyMapping on drop works on that cell. Outside
	/// any cell the previous active cell stays active.
	/// </summary>
	private void OnSpreadDragOver(object sender, DragEventArgs e)
	{
		UpdateDragLabel();

		e.Effect = DragDropEffects.Move;
		Cell cell = GetCellAtCursor();

		if (cell != null)
			spreadSheet.ActiveSheet.SetActiveCell(cell.Row.Index, cell.Column.Index, false);
	}

	private void OnSpreadDragDrop(object sender, DragEventArgs e)
	{
		// The tree mouse handlers clear cellAddress before a drag starts, so only those drags get
		// here; any other value of cellAddress makes the drop do nothing.
		if (cellAddress == string.Empty)
		{
			IsEditing = true;
			Cursor = Cursors.WaitCursor;
			ApplyMapping();
			Cursor = Cursors.Default;
		}
	}

	private void OnSpreadEnterCell(object sender, EnterCellEventArgs e)
	{
		RefreshFieldInfo();
	}

	/// <summary>
	/// Rebuilds selectedField from the active cell's Tag. A fresh FieldInfo is created each time,
	/// so an untagged cell, or a tag whose definition key is not found, shows an empty object in
	/// detailsGrid rather than the previous cell's data.
	/// </summary>
	private void RefreshFieldInfo()
	{
		Cell cell = spreadSheet.ActiveSheet.ActiveCell;

		// With no active cell detailsGrid is left showing whatever it showed before.
		if (cell == null)
			return;
		System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
		selectedField = new FieldInfo();
		if (tag != null)
		{
			// Rows.Find searches by primary key, so the definitions table must have one or the
			// call throws.
			DataRow definition = DocumentRepository.GetDefinitions().Rows.Find(ValueConverter.bpc(tag[StringTable.ku(2103617949)]));
			if (definition != null)
			{
				selectedField.ID = ValueConverter.bpf(tag[StringTable.ku(2103621467)]);
				selectedField.ElementName = ValueConverter.bpf(definition[StringTable.ku(2103599993)]);
				selectedField.Location = BuildCellKey(cell, spreadSheet.ActiveSheet.SheetName);

				selectedField.DisplayName = ValueConverter.bpf(definition[StringTable.ku(2103602881)]);
				// The four lookups below follow one pattern: the tag stores the chosen key, a
				// lookup table supplies its display text, and PropertyItem pairs them as text then
				// key. When the key is missing from the table, both parts are empty strings so the
				// grid still gets a value.
				DataRow lookup = ColumnDefinitions.Rows.Find(ValueConverter.bpf(tag[StringTable.ku(2103593302)]));
				if (lookup != null)
				{
					selectedField.Period = new PropertyItem(ValueConverter.bpf(lookup[StringTable.ku(2103601547)]), ValueConverter.bpf(tag[StringTable.ku(2103593302)]));
				}
				else
				{
					selectedField.Period = new PropertyItem(string.Empty, string.Empty);
				}
				//单位
				lookup = elementTable.Rows.Find(ValueConverter.bpf(tag[StringTable.ku(2103637477)]));
				if (lookup != null)
				{
					selectedField.Unit = new PropertyItem(ValueConverter.bpf(lookup[StringTable.ku(2103621540)]), ValueConverter.bpf(tag[StringTable.ku(2103637477)]));
				}
				else
				{
					selectedField.Unit = new PropertyItem(string.Empty, string.Empty);
				}
				//精度
				lookup = unitTable.Rows.Find(ValueConverter.bpc(tag[StringTable.ku(2103635461)]));
				if (lookup != null)
				{
					selectedField.Precision = new PropertyItem(ValueConverter.bpf(lookup[StringTable.ku(2103603581)]), ValueConverter.bpf(tag[StringTable.ku(2103635461)]));
				}
				else
				{
					selectedField.Precision = new PropertyItem(string.Empty, string.Empty);
				}

				lookup = scaleTable.Rows.Find(ValueConverter.bpc(tag[StringTable.ku(2103624285)]));
				if (lookup != null)
				{
					selectedField.Scale = new PropertyItem(ValueConverter.bpf(lookup[StringTable.ku(2103631864)]), ValueConverter.bpf(tag[StringTable.ku(2103624285)]));
				}
				else
				{
					selectedField.Scale = new PropertyItem(string.Empty, string.Empty);
				}
				// The option lists come from form fields, so every cell's dropdowns offer the same
				// choices.
				selectedField.PeriodList = conceptItems;
				selectedField.UnitList = labelItems;
				selectedField.PrecisionList = precisionItems;
				selectedField.ScaleList = referenceItems;
				// BuildElementDefinition also rewrites formulaTextBox, so selecting a cell changes
				// that box as a side effect.
				selectedField.ElementDetails = BuildElementDefinition(definition);
			}
		}

		detailsGrid.SelectedObject = selectedField;
	}

	/// <summary>
	/// Copies the columns of a definition row into a new ElementDefinition and writes a text
	/// summary of the element into formulaTextBox. The three flag properties hold the lower-cased
	/// text of the ValueConverter.boy result. A null row returns an empty ElementDefinition and
	/// leaves formulaTextBox as it was.
	/// </summary>
	public ElementDefinition BuildElementDefinition(DataRow row)
	{
		ElementDefinition definition = new ElementDefinition();

		if (row != null)
		{
			definition.Abstract = ValueConverter.boy(row[StringTable.ku(2103599793)]).ToString().ToLower();
			definition.Balance = ValueConverter.bpf(row[StringTable.ku(2103621557)]);
			definition.DataType = ValueConverter.bpf(row[StringTable.ku(2103592428)]);
			definition.ElementID = ValueConverter.bpf(row[StringTable.ku(2103577870)]);
			definition.ElementName = ValueConverter.bpf(row[StringTable.ku(2103599993)]);
			definition.ElemType = ValueConverter.bpf(row[StringTable.ku(2103593603)]);
			definition.Nillable = ValueConverter.boy(row[StringTable.ku(2103621511)]).ToString().ToLower();
			definition.ParentTuple = ValueConverter.bpf(row[StringTable.ku(2103631515)]);
			definition.PeriodType = ValueConverter.bpf(row[StringTable.ku(2103598487)]);

			definition.TupleChild = ValueConverter.boy(row[StringTable.ku(2103593644)]).ToString().ToLower();
			definition.DisplayName = ValueConverter.bpf(row[StringTable.ku(2103602881)]);
			definition.LabelRole = ValueConverter.bpf(row[StringTable.ku(2103601172)]);

			// The summary starts with the display name plus a separator; a second column is added,
			// with its own prefix and separator, only when ValueConverter.box returns false for
			// its text.
			string text = ValueConverter.bpf(row[StringTable.ku(2103602881)]) + StringTable.ku(2103621520);

			if (!ValueConverter.box(ValueConverter.bpf(row[StringTable.ku(2103621533)])))
			{
				text += StringTable.ku(2103621619) + ValueConverter.bpf(row[StringTable.ku(2103621533)]) + StringTable.ku(2103621520);
			}

			if (formulaTable != null)
			{
				// The element ID passes through three Replace calls and then SqlEscaper.Escape
				// before it goes into the DataTable.Select filter, and the filter is closed by the
				// same closing string used in the other filters of this class.
				DataRow[] references = formulaTable.Select(StringTable.ku(2103621574) + SqlEscaper.Escape(ValueConverter.bpf(row[StringTable.ku(2103577870)])
					.Replace(StringTable.ku(2103596943), StringTable.ku(2103598636))
					.Replace(StringTable.ku(2103596990), StringTable.ku(2103598627))
					.Replace(StringTable.ku(2103598713), StringTable.ku(2103598703)))
					+ StringTable.ku(2103599985));

				// The heading string is added once, and only when at least one formula row
				// matched.
				if (references.Length > 0)
					text += StringTable.ku(2103621594);

				for (int index = 0; index < references.Length; index++)
				{
					// Each formula's text has one string removed and another replaced, is trimmed,
					// and is then followed by the replacement string, which separates the entries.
					text += ValueConverter.bpf(references[index][StringTable.ku(2103621171)]).Replace(StringTable.ku(2103621127), string.Empty)
			.Replace(StringTable.ku(2103590934), StringTable.ku(2103590942)).Trim()
			  + StringTable.ku(2103590942);
				}
			}

			// Each relation adds one line. Numbers appear only when there is more than one: three
			// relations get 1, 2 and 3 after the label, while a single relation gets no number.
			DataRow[] relations = DocumentRepository.GetRelations().Select(StringTable.ku(2103599972) + SqlEscaper.Escape(definition.ElementID) + StringTable.ku(2103599985));
			int position;
			for (position = 0; position < relations.Length; position++)
			{
				string current = text;
				text = current + StringTable.ku(2103621135) + (relations.Length > 1 ? (position + 1).ToString() : string.Empty) + StringTable.ku(2103621150) + ValueConverter.bpf(relations[position][StringTable.ku(2103621220)]) + StringTable.ku(2103621520);
			}

			// Trim drops the separator left after the last appended part.
			formulaTextBox.Text = text.Trim();
		}
		return definition;
	}

	/// <summary>
	/// Finds the node by its stored path and styles it like SetNodeStyle; a path that matches no
	/// node is ignored. ClearCells and AssignCell pass the path kept in a cell's Tag, so the node
	/// of a removed mapping goes back to black.
	/// </summary>
	private void SetNodeStyleByName(string path, bool linked)
	{
		RadTreeNode node = FindNodeByPath(path);

		if (node != null)
		{
			if (linked)
			{
				node.ForeColor = Color.FromArgb(0, 0, 150);
				node.ToolTipText = StringTable.ku(2103621236);
			}
			else
			{
				node.ForeColor = Color.Black;
				node.ToolTipText = StringTable.ku(2103621187);
			}
		}
	}

	/// <summary>
	/// The node must not be null. Linked nodes are drawn dark blue, 0,0,150, with one tooltip;
	/// unlinked ones are black with another.
	/// </summary>
	private void SetNodeStyle(RadTreeNode node, bool linked)
	{
		if (linked)
		{
			node.ForeColor = Color.FromArgb(0, 0, 150);
			node.ToolTipText = StringTable.ku(2103621236);
		}
		else
		{
			node.ForeColor = Color.Black;
			node.ToolTipText = StringTable.ku(2103621187);
		}
	}

	/// <summary>
	/// Runs whenever a node is formatted. For nodes with a non-blank Tag it puts the value taken
	/// from the Tag in front of the node text. Only the displayed content changes, so e.Node.Text
	/// itself stays unprefixed.
	/// </summary>
	private void OnTreeNodeFormatting(object sender, TreeNodeFormattingEventArgs e)
	{
		if (ValueConverter.bpf(e.Node.Tag).Trim() != string.Empty)
		{
			string value = ExtractNodeValue(ValueConverter.bpf(e.Node.Tag), GetNodeFieldId(e.Node.Name));

			if (value != string.Empty)
			{
				// One particular stored value is shown with a different display string;
				// OnTreeContextMenuOpening uses the same value to keep the clear item disabled.
				if (value == StringTable.ku(2103599818))
					value = StringTable.ku(2103621194);

				e.NodeElement.ContentElement.Text = StringTable.ku(2103621213) + value + StringTable.ku(2103621306) + e.Node.Text;
			}
		}
	}

	/// <summary>
	/// Takes the part of the trimmed tag after the last '&gt;'; a tag with no '&gt;' is used whole.
	/// If that part holds the marker string followed by fieldId, every such occurrence is removed
	/// and the rest returned, otherwise the result is empty. Example: with part "xyz" and marker
	/// plus fieldId equal to "y", the result is "xz".
	/// </summary>
	public string ExtractNodeValue(string tag, string fieldId)
	{
		tag = tag.Trim();

		string source = tag;
		string[] parts = source.Split('>');
		string value;
		value = parts[parts.Length - 1];
		if (value.Contains(StringTable.ku(2103599810) + fieldId))
		{
			value = value.Replace(StringTable.ku(2103599810) + fieldId, string.Empty);
		}
		else
		{
			value = string.Empty;
		}
		return value;
	}

	/// <summary>
	/// Drops are accepted over the tree and the drag label is kept current.
	/// </summary>
	private void OnTreeDragOver(object sender, DragEventArgs e)
	{
		e.Effect = DragDropEffects.Move;
		UpdateDragLabel();
	}

	/// <summary>
	/// Attached to controls that must not accept a drop, so the cursor shows no drop allowed.
	/// </summary>
	private void OnTreeDragRefuse(object sender, DragEventArgs e)
	{
		e.Effect = DragDropEffects.None;
	}

	/// <summary>
	/// Root nodes and blank areas get no menu. Copy and clear are shown but disabled by default,
	/// and hide is collapsed. A node whose Tag yields a value enables copy and shows hide; clear is
	/// enabled as well unless the value is the special one also handled in OnTreeNodeFormatting.
	/// </summary>
	private void OnTreeContextMenuOpening(object sender, TreeViewContextMenuOpeningEventArgs e)
	{
		if (e.Node == null || e.Node.Level == 0)
		{
			e.Cancel = true;
			return;
		}
		SelectedNode = e.Node;
		copyMenuItem.Visibility = ElementVisibility.Visible;
		clearMenuItem.Visibility = ElementVisibility.Visible;
		clearMenuItem.Enabled = false;
		copyMenuItem.Enabled = false;
		hideMenuItem.Visibility = ElementVisibility.Collapsed;
		string value = ExtractNodeValue(ValueConverter.bpf(SelectedNode.Tag), GetNodeFieldId(SelectedNode.Name));

		if (value != string.Empty)
		{
			copyMenuItem.Enabled = true;
			hideMenuItem.Visibility = ElementVisibility.Visible;
			if (value != StringTable.ku(2103599818))
			{
				clearMenuItem.Enabled = true;
			}
		}

		// GetNodeDecimals is read from the node name, so hideItem depends on the node's decimals
		// setting, not on the extracted value.
		hideItem.Enabled = ValueConverter.boy(GetNodeDecimals(e.Node.Name));

		// contextRow keeps the ItemTable row whose path matches this node, or null, for the menu's
		// item handlers to use.
		DataRow row = FindFirstRow(ItemTable, StringTable.ku(2103618215) + BuildNodePath(e.Node) + StringTable.ku(2103599985));
		contextRow = row;
	}

	private void OnTreeContextMenuClosing(object sender, CancelEventArgs e)
	{
	}

	/// <summary>
	/// Reads the static Control.MouseButtons state, not the event's button. A left press while the
	/// sheet is visible prepares a link drag: clearing cellAddress lets OnSpreadDragDrop run, and
	/// link mode makes ApplyMapping attach the selected node. A right press only records the node
	/// for the context menu.
	/// </summary>
	private void OnTreeMouseDown(object sender, RadTreeViewMouseEventArgs e)
	{
		if (MouseButtons == MouseButtons.Left)
		{
			if (spreadSheet.Visible)
			{
				cellAddress = string.Empty;
				activeTarget = DragMode.link;
				CanEditNode(e.Node);
				RestartHoverTimer();
			}
		}
		else
		{
			if (MouseButtons == MouseButtons.Right)
			{
				SelectedNode = e.Node;
			}
		}
	}

	/// <summary>
	/// Keeps the rest of the form in step with the main tree's selection. The details panel is
	/// opened when the sheet is visible and hidden when it is not.
	/// </summary>
	private void OnTreeSelectionChanged(object sender, RadTreeViewEventArgs e)
	{
		if (FormBorderStyle == FormBorderStyle.None)
		{
			Visible = true;
		}
		treeView.HScrollBar.Value = 0;
		Cursor = Cursors.WaitCursor;
		if (spreadSheet.Visible && bottomSplitPanel.Collapsed)
		{
			bottomSplitPanel.Collapsed = false;
			detailsPage.Item.Visibility = ElementVisibility.Visible;
		}
		else if (!spreadSheet.Visible)
		{
			bottomSplitPanel.Collapsed = true;
			detailsPage.Item.Visibility = ElementVisibility.Collapsed;
		}
		if (treeView.SelectedNode != null)
		{
			// filterClearing suppresses exactly one history entry and is reset right after, so the
			// next selection is recorded again.
			if (!filterClearing)
				PushHistory(treeView.SelectedNode);
			filterClearing = false;

			// The definition key comes from the node name, and elementPropertyGrid shows the
			// result; an unknown key gives an empty ElementDefinition.
			DataRow definition = DocumentRepository.GetDefinitions().Rows.Find(GetNodeSequence(treeView.SelectedNode.Name));
			elementPropertyGrid.SelectedObject = BuildElementDefinition(definition);

			if (DataGrid.Visible && DataGrid.DataSource != null)
			{
				// The grid is filtered by the dimension of the root node, so selecting any node
				// under a root filters by that root's dimension.
				string dimension = string.Empty;
				if (treeView.SelectedNode.Parent == null)
				{
					dimension = GetNodeDimension(treeView.SelectedNode.Name);
				}
				else
				{
					dimension = GetNodeDimension(treeView.SelectedNode.RootNode.Name);
				}

				// The grid is reloaded only when the filter has to change. If setting the filter
				// throws, the grid is still reloaded and the row reselected under the existing
				// filter.
				if (ValueConverter.bpf(activeFilter.Value) != dimension)
				{
					try
					{
						activeFilter.Value = dimension;
						ReloadGrid();
						SelectGridRowForNode();
					}
					catch (Exception)
					{
						ReloadGrid();
						SelectGridRowForNode();
					}
				}
				else
				{
					// With the filter unchanged, only child nodes move the grid selection, and not
					// while the right button is down.
					if (treeView.SelectedNode.Parent != null && MouseButtons != MouseButtons.Right)
					{
						SelectGridRowForNode();
					}
				}
			}
		}
		Cursor = Cursors.Default;
	}

	/// <summary>
	/// Finds the grid row matching the selected tree node by child indexes. Walking up, it collects
	/// each node's index until the root, with the deepest first. Example: root, then A at index 2,
	/// then B at index 0, gives [0, 2]. The row walk then starts at the grid's first top-level row,
	/// which stands for the root, and goes to child 2, which is expanded, then to its child 0,
	/// which is selected.
	/// </summary>
	private void SelectGridRowForNode()
	{
		List<int> indexes = new List<int>();
		RadTreeNode node = treeView.SelectedNode;

		while (node.Parent != null)
		{
			indexes.Add(node.Index);
			node = node.Parent;
			if (node == treeView.SelectedNode.RootNode)
				break;
		}
		GridViewRowInfo row = DataGrid.MasterTemplate.DataView[0];
		for (int level = indexes.Count - 1; level >= 0; level--)
		{
			// An index beyond the available child rows leaves the walk at the current row, so the
			// closest existing ancestor is selected instead.
			if (indexes[level] < (row.ChildRows.Count))
				row = row.ChildRows[indexes[level]];

			if (row != null && level > 0)
				row.IsExpanded = true;
		}
		if (row != null)
		{
			row.IsSelected = true;
			row.EnsureVisible();
			DataGrid.GridNavigator.SelectRow(row);
			DataGrid.TableElement.ScrollToRow(row);
		}
	}

	/// <summary>
	/// Drops are allowed over the data grid, as over the tree.
	/// </summary>
	private void OnGridDragOver(object sender, DragEventArgs e)
	{
		e.Effect = DragDropEffects.Move;
		UpdateDragLabel();
	}

	/// <summary>
	/// Attached where the grid must refuse drops.
	/// </summary>
	private void OnGridDragRefuse(object sender, DragEventArgs e)
	{
		e.Effect = DragDropEffects.None;
	}

	/// <summary>
	/// Parent nodes are ignored, so only a leaf release starts a drag. Each of the four auxiliary
	/// trees selects its own DragMode; another tree keeps the previous mode but still clears
	/// cellAddress and restarts the hover timer.
	/// </summary>
	private void OnTreeMouseUp(object sender, RadTreeViewMouseEventArgs e)
	{
		if (e.Node.Nodes.Count > 0)
		{
			return;
		}

		cellAddress = string.Empty;

		if (e.TreeView == entityTree)
		{
			activeTarget = DragMode.period;
		}
		else if (e.TreeView == fourthLevelTree)
		{
			activeTarget = DragMode.unit;
		}
		else if (e.TreeView == conceptTree)
		{
			activeTarget = DragMode.precision;
		}
		else if (e.TreeView == scaleTree)
		{
			activeTarget = DragMode.scale;
		}
		RestartHoverTimer();
	}

	/// <summary>
	/// Makes the auxiliary trees act as single-leaf pickers: parent nodes cannot be selected. Both
	/// handlers are detached while the old selection is cleared and its images reset, so clearing
	/// does not re-enter this handler. They are attached again afterwards.
	/// </summary>
	private void OnNodeSelecting(object sender, RadTreeViewCancelEventArgs e)
	{
		if (e.Node.Nodes.Count > 0)
		{
			e.Cancel = true;
			return;
		}

		SubscribeNodeSelection(true, e.TreeView);

		var treeview = e.TreeView;
		if (treeview != null)
		{
			for (int i = 0; i < treeview.SelectedNodes.Count; i++)
			{
				treeview.SelectedNodes[i].Image = ButtonImages.Images[0];
			}
			treeview.SelectedNodes.Clear();
		}

		SubscribeNodeSelection(false, e.TreeView);
		return;
	}

	private void OnNodeSelected(object sender, RadTreeViewEventArgs e)
	{
		// Image index 1 marks the chosen leaf, and OnNodeSelecting puts index 0 back on the nodes
		// it unselects.
		e.Node.Image = ButtonImages.Images[1];
	}

	/// <summary>
	/// True removes both handlers and false adds them. Every removal must be followed by an
	/// addition, or the tree stops updating its node images.
	/// </summary>
	private void SubscribeNodeSelection(bool detach, RadTreeView tree)
	{
		if (detach)
		{
			tree.SelectedNodeChanging -= OnNodeSelecting;
			tree.SelectedNodeChanged -= OnNodeSelected;
			return;
		}

		tree.SelectedNodeChanging += OnNodeSelecting;
		tree.SelectedNodeChanged += OnNodeSelected;
	}

	/// <summary>
	/// Opening the menu outside a cell is cancelled; otherwise the cell under the cursor becomes
	/// active so the menu's actions use it. All three items start disabled. An untagged cell allows
	/// only insert. A tagged cell allows context when its status entry equals the value AssignCell
	/// writes, and remove when it equals another value.
	/// </summary>
	private void OnCellMenuOpening(object sender, CancelEventArgs e)
	{
		Cell cell = GetCellAtCursor();

		if (cell == null)
		{
			e.Cancel = true;
			return;
		}
		spreadSheet.ActiveSheet.SetActiveCell(cell.Row.Index, cell.Column.Index, false);

		System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
		insertMenuItem.Enabled = false;
		contextMenuItem.Enabled = false;
		removeMenuItem.Enabled = false;

		if (tag == null)
		{
			insertMenuItem.Enabled = true;
			return;
		}
		if (ValueConverter.bpf(tag[StringTable.ku(2103629944)]) == StringTable.ku(2103627688))
		{
			contextMenuItem.Enabled = true;
		}

		if (ValueConverter.bpf(tag[StringTable.ku(2103629944)]) == StringTable.ku(2103605124))
		{
			removeMenuItem.Enabled = true;
		}
	}

	/// <summary>
	/// Picks the action by the clicked item's Name; items with other names do nothing.
	/// </summary>
	private void OnMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (e.ClickedItem.Name == StringTable.ku(2103626341))
		{
			ClearCells();
			return;
		}

		if (e.ClickedItem.Name == StringTable.ku(2103626425))
		{
			ClearTaggedCells(spreadSheet.ActiveSheet.ActiveCell);
			return;
		}

		if (e.ClickedItem.Name == StringTable.ku(2103626326))
		{
			TagSelectedCells(spreadSheet.ActiveSheet.ActiveCell);
		}
	}

	/// <summary>
	/// The clicked item's Tag is the period. One sentinel tag is ignored, and it is also left out
	/// of the bolding in ApplyMapping. With replace false, an untagged cell is mapped at once,
	/// while a tagged cell makes AssignCell show cellMenu to ask first.
	/// </summary>
	private void OnCellMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (ValueConverter.bpf(e.ClickedItem.Tag) != StringTable.ku(2103587081))
		{
			AssignCell(null, spreadSheet.ActiveSheet.ActiveCell, ValueConverter.bpf(e.ClickedItem.Tag), false);
		}
	}

	/// <summary>
	/// The period comes from cellMenu.Tag, which AssignCell sets before showing cellMenu. One item
	/// overwrites the existing mapping, with replace true, and another adds a node row for that
	/// period instead.
	/// </summary>
	private void OnPeriodMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (ValueConverter.bpf(e.ClickedItem.Tag) == StringTable.ku(2103629483))
		{
			AssignCell(null, spreadSheet.ActiveSheet.ActiveCell, ValueConverter.bpf(cellMenu.Tag), true);
			return;
		}

		if (ValueConverter.bpf(e.ClickedItem.Tag) == StringTable.ku(2103602570))
		{
			AddNodeRow(spreadSheet.ActiveSheet.ActiveCell, ValueConverter.bpf(cellMenu.Tag));
		}
	}

	/// <summary>
	/// Runs on drop. In link mode the selected main-tree node must match an ItemTable row found by
	/// five node attributes, or nothing happens. With the filter toggle on, the active row is
	/// mapped in every column whose header carries a period. With it off, the active cell is mapped
	/// for the entity tree's period. Other modes change each cell in the selection.
	/// </summary>
	private void ApplyMapping()
	{
		RadTreeNode node = treeView.SelectedNode;
		if (activeTarget == DragMode.link)
		{
			filterPending = true;
			if (filterToggleButton.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
			{
				// The toggle-on path reads periods from the column headers, so here only the unit
				// and precision trees need a selection.
				if (fourthLevelTree.SelectedNode == null || conceptTree.SelectedNode == null)
				{
					Notifier.ShowWarning(StringTable.ku(2103621261));
					return;
				}
				Cell activeCell = spreadSheet.ActiveSheet.ActiveCell;
				DataRow row = FindFirstRow(ItemTable, StringTable.ku(2103599624) + GetNodeFieldId(node.Name)
					+ StringTable.ku(2103599646) + GetNodeContext(node.Name)
					+ StringTable.ku(2103599734) + GetNodeDimension(node.Name)
					+ StringTable.ku(2103599694) + GetNodeUnitId(node.Name)
					+ StringTable.ku(2103617731) + ValueConverter.bpf(node.Tag) + StringTable.ku(2103599985));
				if (row == null)
				{
					return;
				}

				bool assigned = false;
				for (int column = 0; column < spreadSheet.ActiveSheet.ColumnCount; column++)
				{
					string period = string.Empty;

					// The header's first-row Tag holds the period of that column; columns where
					// ValueConverter.box is true for that Tag, or whose period is empty, are
					// skipped.
					if (!ValueConverter.box(spreadSheet.ActiveSheet.ColumnHeader.Cells[0, column].Tag))
					{
						period = ValueConverter.bpf(spreadSheet.ActiveSheet.ColumnHeader.Cells[0, column].Tag);
						if (period != string.Empty)
						{
							assigned = true;
							AssignCell(row, spreadSheet.ActiveSheet.Cells[activeCell.Row.Index, column], period, true);
						}
					}
				}

				// No column had a period, so nothing was mapped; the headers are highlighted so
				// the user can see they need periods.
				if (!assigned)
				{
					dragLabel.Visible = false;
					Notifier.ShowWarning(StringTable.ku(2103621327));
					HighlightHeaders(true);
				}
			}
			else
			{
				if (entityTree.SelectedNode == null || fourthLevelTree.SelectedNode == null || conceptTree.SelectedNode == null)
				{
					Notifier.ShowWarning(StringTable.ku(2103621261));
					return;
				}

				string period = entityTree.SelectedNode.Name;

				var itemRow = FindFirstRow(ItemTable, StringTable.ku(2103599624) + GetNodeFieldId(node.Name)
					+ StringTable.ku(2103599646) + GetNodeContext(node.Name)
					+ StringTable.ku(2103599734) + GetNodeDimension(node.Name)
					+ StringTable.ku(2103599694) + GetNodeUnitId(node.Name)
					+ StringTable.ku(2103617731) + ValueConverter.bpf(node.Tag) + StringTable.ku(2103599985));
				if (itemRow == null)
				{
					return;
				}

				Cell activeCell = spreadSheet.ActiveSheet.ActiveCell;
				// Looks up the cell already linked to this item for the chosen period, using the
				// key stored in the item row's period column.
				Cell linkedCell = FindCellByKey(ValueConverter.bpf(itemRow[StringTable.ku(2103630134) + period]));

				// The item is already linked elsewhere for this period, so the user picks from
				// periodMenu instead. Items other than the sentinel and the current period are
				// bolded, and the method returns before AcceptChanges.
				if (linkedCell != null && !linkedCell.Equals(activeCell))
				{
					for (int index = 0; index < periodMenu.Items.Count; index++)
					{
						if (ValueConverter.bpf(periodMenu.Items[index].Tag) != StringTable.ku(2103587081) && ValueConverter.bpf(periodMenu.Items[index].Tag) != period)
						{
							periodMenu.Items[index].Font = new Font(periodMenu.Items[index].Font, FontStyle.Bold);
						}
						else
						{
							periodMenu.Items[index].Font = new Font(periodMenu.Items[index].Font, FontStyle.Regular);
						}
					}
					periodMenu.Show(System.Windows.Forms.Cursor.Position);
					return;
				}

				// replace is true only when the active cell already holds this same link, so
				// remapping it goes through without the confirmation menu.
				AssignCell(itemRow, activeCell, entityTree.SelectedNode.Name, linkedCell != null && linkedCell.Equals(activeCell));
			}
		}
		else
		{
			// Example: a selection of rows 3 to 4 and columns 1 to 2 changes four cells, each with
			// the selected node of the tree matching activeTarget.
			var rect = GetSelectionForCell(spreadSheet.ActiveSheet.ActiveCell);
			for (int row = rect.Row; row < rect.Row + rect.RowCount; row++)
			{
				for (int column = rect.Column; column < rect.Column + rect.ColumnCount; column++)
				{
					Cell act = spreadSheet.ActiveSheet.Cells[row, column];
					if (act != null)
					{
						if (activeTarget == DragMode.period)
						{
							ShiftCellPeriod(entityTree.SelectedNode.Name, act);
						}
						else if (activeTarget == DragMode.unit)
						{
							ApplyUnitChange(fourthLevelTree.SelectedNode.Name, act);
						}
						else if (activeTarget == DragMode.precision)
						{
							AssignFieldValue(conceptTree.SelectedNode.Name, act);
						}
						else if (activeTarget == DragMode.scale)
						{
							ScaleCellValue(scaleTree.SelectedNode.Name, act);
						}
					}
				}
			}
		}
		// Commits MainTable changes; the early returns above skip it.
		MainTable.AcceptChanges();
	}

	/// <summary>
	/// Links one cell to the main tree's selected node for a period. A null row is looked up with
	/// the same five-part filter as ApplyMapping. A cell that is already mapped is only changed
	/// when replace is true; otherwise cellMenu is shown holding the period and nothing is changed.
	/// </summary>
	private void AssignCell(DataRow row, Cell cell, string period, bool replace)
	{
		RadTreeNode node = treeView.SelectedNode;
		if (row == null)
		{
			row = FindFirstRow(ItemTable, StringTable.ku(2103599624) + GetNodeFieldId(node.Name)
			 + StringTable.ku(2103599646) + GetNodeContext(node.Name)
			 + StringTable.ku(2103599734) + GetNodeDimension(node.Name)
			 + StringTable.ku(2103599694) + GetNodeUnitId(node.Name)
			 + StringTable.ku(2103617731) + ValueConverter.bpf(node.Tag) + StringTable.ku(2103599985));
		}
		if (row == null)
		{
			return;
		}

		System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
		if (tag == null)
		{
			tag = new System.Collections.Hashtable();
		}
		else
		{
			if (!replace)
			{
				periodMenu.Hide();
				cellMenu.Tag = period;
				cellMenu.Show(Cursor.Position);
				return;
			}

			// Before the old Tag is overwritten, its row links are cleared and its node is drawn
			// unlinked, so the old node no longer looks mapped.
			ClearCellMapping(tag);
			SetNodeStyleByName(ValueConverter.bpf(tag[StringTable.ku(2103599849)]), false);
		}

		// The cell's format is saved only the first time, so ClearCells brings back the original
		// look even after several remaps.
		if (tag[StringTable.ku(2103629928)] == null)
		{
			tag[StringTable.ku(2103629928)] = CellFormat.FromCell(cell);
		}
		tag[StringTable.ku(2103617949)] = GetNodeSequence(node.Name);
		tag[StringTable.ku(2103601203)] = GetNodeFieldId(node.Name);
		tag[StringTable.ku(2103601172)] = GetNodeContext(node.Name);
		tag[StringTable.ku(2103631499)] = GetNodeDimension(node.Name);
		tag[StringTable.ku(2103631515)] = GetNodeUnitId(node.Name);
		tag[StringTable.ku(2103600086)] = ValueConverter.bpf(node.Tag);
		tag[StringTable.ku(2103599849)] = BuildNodePath(node);

		string part = GetNodePart(node.Name);
		// For numeric types, unit, precision and scale come from the selected nodes of the
		// auxiliary trees, each only where ValueConverter.bow holds for the stored entry. Other
		// types get a DBNull precision and an empty unit, while scale is left as it was.
		if (ReportBuilder.IsNumericTypeName(part))
		{
			if (ValueConverter.bow(tag[StringTable.ku(2103637477)]))
			{
				tag[StringTable.ku(2103637477)] = DocumentRepository.MapTypeName(part, fourthLevelTree.SelectedNode.Name);
			}

			if (ValueConverter.bow(tag[StringTable.ku(2103635461)]))
			{
				tag[StringTable.ku(2103635461)] = DocumentRepository.AdjustLength(part, ValueConverter.bpc(conceptTree.SelectedNode.Name));
			}

			if (ValueConverter.bow(tag[StringTable.ku(2103624285)]))
			{
				tag[StringTable.ku(2103624285)] = ValueConverter.bpc(scaleTree.SelectedNode.Name);
			}
		}
		else
		{
			tag[StringTable.ku(2103635461)] = System.DBNull.Value;
			tag[StringTable.ku(2103637477)] = string.Empty;
		}

		tag[StringTable.ku(2103593302)] = period;
		// This status value is the one OnCellMenuOpening checks to enable contextMenuItem.
		tag[StringTable.ku(2103629944)] = StringTable.ku(2103627688);

		cell.Tag = tag;
		cell.BackColor = Color.FromArgb(244, 163, 51);
		SetNodeStyle(node, true);
		// LinkCellToRow records the link using the sheet name and cell key, and RefreshFieldInfo
		// then shows the new mapping.
		LinkCellToRow(row, cell, cell.Row.Index, cell.Column.Index, BuildCellKey(cell, spreadSheet.ActiveSheet.SheetName), period);
		RefreshFieldInfo();
	}

	/// <summary>
	/// Removes mappings from every cell in the active selection. Because &amp;&amp; binds tighter
	/// than ||, a single cell is cleared without asking, while a larger range needs a Yes answer.
	/// Untagged cells are skipped; tagged ones get their saved format back and lose their Tag.
	/// </summary>
	private void ClearCells()
	{
		CellRange range = GetSelectionForCell(spreadSheet.ActiveSheet.ActiveCell);

		if ((range.RowCount == 1 && range.ColumnCount == 1) || (range.RowCount > 1 || range.ColumnCount > 1) && Notifier.AskQuestion(StringTable.ku(2103619914)) == DialogResult.Yes)
		{
			for (int row = range.Row; row < range.Row + range.RowCount; row++)
			{
				for (int column = range.Column; column < range.Column + range.ColumnCount; column++)
				{
					Cell cell = spreadSheet.ActiveSheet.Cells[row, column];
					if (cell != null)
					{
						System.Collections.Hashtable tag = cell.Tag as System.Collections.Hashtable;
						if (tag != null)
						{
							CellFormat.ApplyTo(cell, tag[StringTable.ku(2103629928)] as CellFormat);
							ClearCellMapping(tag);
							SetNodeStyleByName(ValueConverter.bpf(tag[StringTable.ku(2103599849)]), false);
							cell.Tag = null;
						}
					}
				}
			}
		}
		// Runs even when the question was declined.
		MainTable.AcceptChanges();
	}

	/// <summary>
	/// Undoes one cell's mapping in the data. The period stored in the tag names period-specific
	/// ItemTable columns; if that column is missing, the method returns before touching either
	/// table.
	/// </summary>
	private void ClearCellMapping(System.Collections.Hashtable tag)
	{
		string period = ValueConverter.bpf(tag[StringTable.ku(2103593302)]);
		if (!ItemTable.Columns.Contains(StringTable.ku(2103601561) + period))
		{
			return;
		}
		DataRow row = FindFirstRow(ItemTable, StringTable.ku(2103601561) + period
			+ StringTable.ku(2103619987) + ValueConverter.bpf(tag[StringTable.ku(2103621467)]) + StringTable.ku(2103599985));
		if (row != null)
		{
			// BeginEdit and EndEdit group the three column resets into one change before the row
			// is recalculated.
			row.BeginEdit();
			row[StringTable.ku(2103599775) + period] = false;
			row[StringTable.ku(2103630134) + period] = System.DBNull.Value;
			row[StringTable.ku(2103599756) + period] = System.DBNull.Value;
			row.EndEdit();
			RecalculateRow(ValueConverter.bpc(row[StringTable.ku(2103602831)]), ItemTable, string.Empty);
		}
		// Every MainTable row matching the tag's ID is deleted. Delete only marks rows as deleted,
		// and AcceptChanges then removes them from the table.
		foreach (DataRow mapped in MainTable.Select(StringTable.ku(2103635390) + SqlEscaper.Escape(ValueConverter.bpf(tag[StringTable.ku(2103621467)])) + StringTable.ku(2103599985)))
		{
			mapped.Delete();
		}
		MainTable.AcceptChanges();
	}
}
