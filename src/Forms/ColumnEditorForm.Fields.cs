/*
 * Loads one table into the column editor and keeps the state its other pieces share. Reload takes
 * the owner's rows that belong to the current item note and copies them into a local table, builds
 * up to six axis trees from the same rows, then adds a grid column for each name in the saved
 * layout. A column's name joins the member names of its axes with '>', and its header joins their
 * texts with line breaks, so the number of header lines follows the number of axes. The level
 * dictionaries tie each axis number from 1 to 6 to its tree, drop-down and label, and
 * InitializeEditorControls must fill them before anything is loaded. New columns all pass through
 * InsertGridColumn, which records them in pendingColumns, and the row helpers map the owner's data
 * rows to grid rows by their id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

// The column editor's controls and state, its constructors, the loading of one table's rows, levels and column
// layout, and the column helpers the other pieces call.
public sealed partial class ColumnEditorForm : RadForm
{
    private System.ComponentModel.IContainer components;
    public RadGridView DataGrid;
    private GridViewTemplate childTemplate;
    private RadPanel gridPanel;
    private RadPanel pickerPanel;
    private RadPanel gridHostPanel;
    private RadPanel bottomPanel;
    private RadPanel valuePanel;
    private RadPanel levelHeaderPanel1;
    private RadPanel levelHeaderPanel2;
    private RadPanel levelHeaderPanel3;
    private RadPanel levelHeaderPanel4;
    private RadPanel levelHeaderPanel5;
    private RadPanel levelHeaderPanel6;
    private RadButton closeEditButton;
    private RadButton removeMemberButton;
    private RadButton addMemberButton;
    private RadButton applyButton;
    private RadButton deleteTemplateButton;
    private RadButton narrowColumnsButton;
    private RadButton widthButton;
    private RadButton okButton;
    private RadButton orderButton;
    private RadButton resetWidthsButton;
    private RadButton valueCloseButton;
    private RadButton valueOkButton;
    private RadButton levelCloseButton1;
    private RadButton levelCloseButton2;
    private RadButton levelCloseButton3;
    private RadButton levelCloseButton4;
    private RadButton levelCloseButton5;
    private RadButton levelCloseButton6;
    private RadButton showTreeButton;
    private RadButton showCheckedButton;
    private RadDropDownButton addColumnButton;
    private RadDropDownButton loadTemplateButton;
    private RadDropDownList schemaRefDropDown;
    private RadDropDownList balanceTypeDropDown;
    private RadDropDownList periodTypeDropDown;
    private RadDropDownList memberLabelDropDown;
    private RadDropDownList sourceDropDown;
    private RadDropDownList archetypeDropDown;
    private RadLabel defaultLabel;
    private RadLabel titleLabel;
    private RadLabel loadDefaultLabel;
    private RadContextMenu cellContextMenu;
    private RadContextMenu headerContextMenu;
    private RadContextMenu treeContextMenu;
    private RadMenuComboItem formatItem;
    private RadMenuComboItem precisionItem;
    private RadMenuItem clearItem;
    private RadMenuItem copyRowsItem;
    private RadMenuItem cutRowsItem;
    private RadMenuItem pasteRowsItem;
    private RadMenuItem pasteMultipleItem;
    private RadMenuItem pasteReplaceItem;
    private RadMenuItem moveUpItem;
    private RadMenuItem editItem;
    private RadMenuItem showItem;
    private RadMenuItem hideItem;
    private RadMenuItem collapseAllItem;
    private RadMenuItem headerItem;
    private RadMenuItem editRecordItem;
    private RadMenuItem pasteRowItem;
    private RadMenuItem multiplyItem;
    private RadMenuItem divideItem;
    private RadMenuItem addItem;
    private RadMenuItem subtractItem;
    private RadMenuItem resetItem;
    private RadMenuSeparatorItem firstSeparatorItem;
    private RadMenuSeparatorItem secondSeparatorItem;
    private RadTreeView levelTree1;
    private RadTreeView levelTree2;
    private RadTreeView levelTree3;
    private RadTreeView levelTree4;
    private RadTreeView levelTree5;
    private RadTreeView levelTree6;
    private Label schemaRefLabel;
    private Label periodTypeLabel;
    private Label balanceTypeLabel;
    private Label editMemberLabel;
    private Label memberLabel;
    private Label archetypeLabel;
    private Label sourceLabel;
    private Label levelHeaderLabel1;
    private Label levelHeaderLabel2;
    private Label levelHeaderLabel3;
    private Label levelHeaderLabel4;
    private Label levelHeaderLabel5;
    private Label levelHeaderLabel6;
    private CheckBox overwriteCheck;
    private CheckBox skipInvalidCheck;
    private FlowLayoutPanel choicePanel;
    private ImageList menuImageList;
    private ImageList iconList;
    private ImageList treeImageList;

    /// <summary>
    /// The owning editor: it supplies the item and hierarchy tables and its IsEditing flag is
    /// raised on every change made here.
    /// </summary>
    private XbrlEditorForm dataStore;
    private ReportBuilder rowLocator;
    public string GroupName = string.Empty;
    public string ItemName = string.Empty;
    public string ItemNote = string.Empty;
    public string ItemCaption = string.Empty;
    public string EntityName = string.Empty;
    public string ParentName = string.Empty;
    public string MemberText = string.Empty;
    public string TargetRowId = string.Empty;
    public bool OpenedFromLink;
    /// <summary>
    /// Columns before this index are the fixed row columns; value-column loops and valid insert
    /// positions start at it.
    /// </summary>
    public int fixedColumnCount;
    /// <summary>
    /// A copy of the owner's rows for this item note; edits to it do not touch the owner's table.
    /// </summary>
    public DataTable ledgerTable;
    /// <summary>
    /// Holds only ledgerTable and the relation that ties it to itself; LoadLedger empties and
    /// rebuilds both on each load.
    /// </summary>
    private DataSet dataSet = new DataSet();
    private GridDataCellElement contextCell;
    private DataRow contextRow;
    private GridViewCellInfo selectedCell;
    /// <summary>
    /// Axis number (1 to 6) to its member tree; InitializeEditorControls fills it once, and
    /// LoadLevels reuses the same six trees on each load.
    /// </summary>
    private Dictionary<int, RadTreeView> levelTrees = new Dictionary<int, RadTreeView>();
    private Dictionary<int, RadDropDownList> levelDropDowns = new Dictionary<int, RadDropDownList>();
    private Dictionary<int, Label> levelLabels = new Dictionary<int, Label>();
    /// <summary>
    /// Name and header of each column added through InsertGridColumn, at most one entry per name;
    /// Reload empties it.
    /// </summary>
    private List<string[]> pendingColumns = new List<string[]>();
    private Dictionary<string, string> pendingUpdates = new Dictionary<string, string>();
    /// <summary>
    /// -1 means no column is chosen; Reload puts all three indexes back to -1.
    /// </summary>
    private int selectedColumnIndex = -1;
    private int sourceColumnIndex = -1;
    private int targetColumnIndex = -1;
    private string sourceGroupName = string.Empty;
    private int savedScrollValue;
    private bool restoreScroll;
    private object editorItems;
    private object editValue;
    private bool skipGridSync;
    private string isAdminUser = string.Empty;
    /// <summary>
    /// The largest number of header lines among the value columns, set by RefreshGridLayout.
    /// </summary>
    private int headerLineCount = 1;

    public ColumnEditorForm(XbrlEditorForm owner, string itemNote, string itemName, string groupName, bool flag)
    {
        // InitializeComponent has to run first because InitializeEditorControls reads the
        // designer's controls, and both must run before Reload, whose LoadLevels looks up all six
        // level dictionaries.
        this.InitializeComponent();
        this.InitializeEditorControls();
        this.dataStore = owner;
        this.rowLocator = owner.DocumentRepository;
        this.InitializeMenus();
        this.Reload(owner, itemNote, itemName, groupName, flag);
        // Jumping to the target row waits until the form is shown, so the grid has rows to search;
        // it only happens for an editor opened from a link with a row id.
        this.Shown += delegate (object sender, EventArgs e)
        {
            if (this.OpenedFromLink && this.TargetRowId != string.Empty)
            {
                this.NavigateToRow(this.TargetRowId, this.EntityName);
            }
        };
    }

    // An editor that is never shown: it only finds, creates and totals the value records of a group.
    public ColumnEditorForm(bool computeOnly, XbrlEditorForm owner, string itemNote, string itemName, string groupName)
    {
        // No designer controls are created here and the level dictionaries stay empty, so Reload
        // and every method that touches the grid or the trees would fail on an editor built this
        // way.
        this.skipGridSync = computeOnly;
        this.dataStore = owner;
        this.rowLocator = owner.DocumentRepository;
        this.ItemNote = itemNote;
        this.ItemName = itemName;
        this.ItemCaption = itemName;
        this.GroupName = groupName;
        this.isAdminUser = itemNote;
    }

    protected override void Dispose(bool disposing)
    {
        // The designer's container is disposed only on an explicit dispose, not from a finalizer.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    // Shows another table (or the same one again) in this editor.
    public void Reload(XbrlEditorForm owner, string itemNote, string itemName, string groupName, bool flag)
    {
        this.dataStore = owner;
        this.rowLocator = owner.DocumentRepository;
        this.ItemNote = itemNote;
        this.ItemName = itemName;
        this.ItemCaption = itemName;
        this.GroupName = groupName;
        // The source group starts out equal to the shown group on every reload.
        this.sourceGroupName = groupName;
        this.isAdminUser = itemNote;
        this.OpenedFromLink = flag;
        // Column choices from the previous table would point at wrong columns, so they are cleared
        // along with the pending column list and updates.
        this.selectedColumnIndex = -1;
        this.sourceColumnIndex = -1;
        this.targetColumnIndex = -1;
        this.pendingColumns.Clear();
        this.pendingUpdates.Clear();
        // Pop-up panels left open on the previous table are hidden.
        this.choicePanel.Visible = false;
        this.valuePanel.Visible = false;
        this.pickerPanel.Visible = false;
        this.titleLabel.Text = itemName;
        // The order matters: the ledger rows and the axis trees must exist before the grid is
        // built, and LoadColumnLayout needs both the grid and the trees, because it turns each
        // saved name into header text through the trees.
        this.LoadLedger();
        this.LoadLevels();
        this.BuildGrid();
        this.LoadColumnLayout();
    }

    // The rows of the table: the editor's rows of this dimension, related to themselves by parent id, with the
    // names the grid binds to.
    private void LoadLedger()
    {
        // Relations are removed before tables so that the tables they join can be dropped.
        this.dataSet.Relations.Clear();
        this.dataSet.Tables.Clear();
        // Clone copies only the owner's columns, and ImportRow then copies the values of each
        // accepted row.
        this.ledgerTable = this.dataStore.ItemTable.Clone();
        this.ledgerTable.TableName = "XBRLInstance";
        this.ledgerTable.BeginLoadData();
        foreach (DataRow row in this.dataStore.ItemTable.Rows)
        {
            // Deleted rows are skipped because their values cannot be read, and axis and member
            // rows are left out because they feed the level trees and not the grid.
            if (row.RowState != DataRowState.Deleted && ValueConverter.ToText(row[StringTable.ku(2103631499)]) == this.ItemNote && !IsLevelRow(row))
            {
                this.ledgerTable.ImportRow(row);
            }
        }
        this.ledgerTable.EndLoadData();
        // Pairs of an upper-case name the grid binds to and the table column it reads, such as COL
        // and HTML, which OnOrderClick sorts by.
        string[,] aliases = new string[,]
        {
            { "INSTANCE", StringTable.ku(2103601203) }, { "Cube", StringTable.ku(2103601172) }, { "ID", StringTable.ku(2103602831) },
            { "FORMULA", StringTable.ku(2103592428) }, { "LABEL", StringTable.ku(2103602881) }, { "ROW", StringTable.ku(2103602842) },
            { "COL", StringTable.ku(2103601532) }, { "HTML", StringTable.ku(2103599849) }, { "ISFIXED", StringTable.ku(2103599793) },
            { "ABSTRACT", StringTable.ku(2103599746) }, { "ISTOTAL", StringTable.ku(2103601484) }, { "ERROR", StringTable.ku(2103601570) }
        };
        for (int i = 0; i < aliases.GetLength(0); i++)
        {
            // An alias is added only when the table lacks it and has its source. It is an
            // expression column, so it always shows the source's current value.
            if (!this.ledgerTable.Columns.Contains(aliases[i, 0]) && this.ledgerTable.Columns.Contains(aliases[i, 1]))
            {
                DataColumn source = this.ledgerTable.Columns[aliases[i, 1]];
                this.ledgerTable.Columns.Add(aliases[i, 0], source.DataType, "[" + source.ColumnName + "]");
            }
        }
        this.dataSet.Tables.Add(this.ledgerTable);
        // Ties each row's id to the parent column of other rows, so the grid can show child rows
        // beneath their parents; constraints are off, so a parent id with no matching row does not
        // throw.
        this.dataSet.Relations.Add(new DataRelation(StringTable.Get(2103601437), this.ledgerTable.Columns[StringTable.ku(2103602831)], this.ledgerTable.Columns[StringTable.ku(2103602768)], false));
    }

    /// <summary>
    /// A row is an axis or member row if either of two different columns holds the matching type,
    /// compared without regard to case.
    /// </summary>
    private static bool IsLevelRow(DataRow row)
    {
        return ValueConverter.ToText(row[StringTable.ku(2103592428)]).ToLower() == "domaintypedimension" || ValueConverter.ToText(row[StringTable.ku(2103593603)]).ToLower() == "domainitem";
    }

    // The axes of the table (up to six), each with its members as a tree: the columns are built from them.
    private void LoadLevels()
    {
        for (int i = 1; i <= 6; i++)
        {
            // All six levels are reset first, so axes of the previous table do not stay visible
            // when the new one has fewer.
            this.levelTrees[i].Nodes.Clear();
            this.levelTrees[i].Tag = null;
            this.levelTrees[i].Visible = false;
            this.levelDropDowns[i].Visible = false;
            this.levelDropDowns[i].Text = string.Empty;
            this.levelLabels[i].Visible = false;
        }
        // The owner's rows are read in table order, so an axis row must come before its member
        // rows.
        DataRow[] rows = this.dataStore.ItemTable.Select("[" + StringTable.ku(2103631499) + "]='" + SqlEscaper.Escape(this.ItemNote) + "'");
        Dictionary<string, RadTreeNode> nodesById = new Dictionary<string, RadTreeNode>();
        int level = 0;
        foreach (DataRow row in rows)
        {
            string id = ValueConverter.ToText(row[StringTable.ku(2103602831)]);
            string parentId = ValueConverter.ToText(row[StringTable.ku(2103602768)]);
            if (ValueConverter.ToText(row[StringTable.ku(2103592428)]).ToLower() == "domaintypedimension")
            {
                // Axes past the sixth are ignored, and any of their members that follow go onto
                // the sixth tree.
                if (level >= 6)
                {
                    continue;
                }
                level++;
                this.levelTrees[level].Tag = ValueConverter.ToText(row[StringTable.ku(2103601203)]);
                this.levelLabels[level].Text = ValueConverter.ToText(row[StringTable.ku(2103602881)]);
                this.levelLabels[level].Visible = true;
                this.levelDropDowns[level].Visible = true;
                // An axis id maps to null, so a member whose parent is the axis itself falls
                // through to the root placement below.
                nodesById[id] = null;
                this.levelTrees[level].Nodes.Clear();
                this.levelTrees[level].Name = id;
                continue;
            }
            if (ValueConverter.ToText(row[StringTable.ku(2103593603)]).ToLower() != "domainitem")
            {
                continue;
            }
            RadTreeNode node = new RadTreeNode(ValueConverter.ToText(row[StringTable.ku(2103602881)]));
            node.Name = ValueConverter.ToText(row[StringTable.ku(2103601203)]);
            // The tag holds whether the member is a total, read as a boolean.
            node.Tag = ValueConverter.ToBool(row[StringTable.ku(2103601484)]);
            nodesById[id] = node;
            RadTreeNode parent;
            // A member whose parent is a member already read becomes that member's child node.
            if (nodesById.TryGetValue(parentId, out parent) && parent != null)
            {
                parent.Nodes.Add(node);
            }
            else
            {
                // The first pass, at the current level, always matches, so a member without a
                // known member parent becomes a root of the latest axis tree. With no axis read
                // yet (level 0), the loop does not run and the node is not placed in any tree.
                for (int i = level; i >= 1; i--)
                {
                    if (this.levelTrees[i].Name == parentId || i == level)
                    {
                        this.levelTrees[i].Nodes.Add(node);
                        break;
                    }
                }
            }
        }
        for (int i = 1; i <= level; i++)
        {
            this.levelTrees[i].ExpandAll();
        }
    }

    // The saved column list of the table in this group, shown as the grid's value columns.
    private void LoadColumnLayout()
    {
        // The layout record is the first hierarchy row matching the item name, group and item
        // note, each one escaped before it goes into the filter.
        DataRow layout = this.rowLocator.FindFirstRow(this.dataStore.HierarchyTable, StringTable.ku(2103599624) + SqlEscaper.Escape(this.ItemName) + StringTable.ku(2103664245) + SqlEscaper.Escape(this.GroupName) + StringTable.ku(2103702737) + SqlEscaper.Escape(this.ItemNote) + StringTable.ku(2103703337));
        if (layout != null)
        {
            // Column names are separated by '|' and empty entries are dropped; for example
            // "a>b||c>d" gives the two columns "a>b" and "c>d".
            string[] names = ValueConverter.ToText(layout[StringTable.ku(2103601313)]).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; i++)
            {
                this.AddGridColumn(names[i], this.BuildHeaderText(names[i]));
            }
        }
        this.RefreshGridLayout();
        if (this.DataGrid.Rows.Count > 0)
        {
            // Values are filled in from the first grid row under one deferred refresh, so the grid
            // redraws once rather than once per cell.
            using (this.DataGrid.DeferRefresh())
            {
                this.RefreshCellValues(this.DataGrid.Rows[0]);
            }
        }
    }

    /// <summary>
    /// Each '&gt;'-separated part is replaced by the text of the first tree node with that name,
    /// looking through levels 1 to 6, and the parts are joined by line breaks. For example
    /// "a&gt;x", where only "a" is a node with the text "Assets", gives "Assets\nx": a part that
    /// has no node is kept as it is.
    /// </summary>
    private string BuildHeaderText(string columnName)
    {
        string[] parts = columnName.Split('>');
        string header = string.Empty;
        for (int i = 0; i < parts.Length; i++)
        {
            string text = parts[i];
            for (int level = 1; level <= 6; level++)
            {
                RadTreeNode node = FindNodeByName(this.levelTrees[level].Nodes, parts[i]);
                if (node != null)
                {
                    text = node.Text;
                    break;
                }
            }
            header = header + (i > 0 ? "\n" : string.Empty) + text;
        }
        return header;
    }

    /// <summary>
    /// Depth-first search in which a node comes before its children; the first node with that name
    /// is returned, or null if none has it.
    /// </summary>
    private static RadTreeNode FindNodeByName(RadTreeNodeCollection nodes, string name)
    {
        for (int i = 0; i < nodes.Count; i++)
        {
            if (nodes[i].Name == name)
            {
                return nodes[i];
            }
            RadTreeNode found = FindNodeByName(nodes[i].Nodes, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    // The key and header of a new column from the members chosen on each level; on the level with check boxes
    // the index picks the checked member.
    private string BuildColumnKey(int index, out string headerText)
    {
        string key = string.Empty;
        headerText = string.Empty;
        // Only levels whose drop-down is visible count, which are the levels LoadLevels filled
        // with an axis.
        for (int i = 1; i <= this.levelTrees.Count; i++)
        {
            if (!this.levelDropDowns[i].Visible)
            {
                continue;
            }
            RadTreeView tree = this.levelTrees[i];
            RadTreeNode node = null;
            if (tree.CheckBoxes)
            {
                // With check boxes, index chooses among the checked members, and an index past
                // their count ends the key.
                node = index < tree.CheckedNodes.Count ? tree.CheckedNodes[index] : null;
            }
            else if (tree.SelectedNodes.Count > 0)
            {
                node = tree.SelectedNodes[0];
            }
            else
            {
                node = tree.SelectedNode;
            }
            // A visible level with no chosen member gives an empty key and header, so
            // InsertGridColumn then adds nothing.
            if (node == null)
            {
                headerText = string.Empty;
                return string.Empty;
            }
            // For example, members named "a" and "b" on two axes with the texts "Cash" and
            // "Current" give the key "a>b" and the header "Cash\nCurrent".
            key = key + (key.Length > 0 ? ">" : string.Empty) + node.Name;
            headerText = headerText + (headerText.Length > 0 ? "\n" : string.Empty) + node.Text;
        }
        return key;
    }

    private void AddGridColumn(string name, string headerText)
    {
        this.InsertGridColumn(name, headerText, -1);
    }

    private void InsertGridColumn(string name, string headerText, int position)
    {
        // An empty name or a name already in the grid is ignored, so duplicates never get a second
        // column.
        if (name == string.Empty || this.DataGrid.Columns.Contains(name))
        {
            return;
        }
        GridViewTextBoxColumn column = new GridViewTextBoxColumn(name);
        column.HeaderText = headerText;
        column.Width = 100;
        column.WrapText = true;
        column.AllowSort = false;
        column.TextAlignment = ContentAlignment.MiddleRight;
        // The position is used only when it falls among the value columns; -1, as passed by
        // AddGridColumn, or any other position outside that range appends the column at the end.
        if (position >= this.fixedColumnCount && position < this.DataGrid.Columns.Count)
        {
            this.DataGrid.Columns.Insert(position, column);
        }
        else
        {
            this.DataGrid.Columns.Add(column);
        }
        bool known = false;
        // The name is recorded only once, even when a column with that name was removed from the
        // grid and is later added again.
        for (int i = 0; i < this.pendingColumns.Count; i++)
        {
            if (this.pendingColumns[i][0] == name)
            {
                known = true;
            }
        }
        if (!known)
        {
            this.pendingColumns.Add(new string[] { name, headerText });
        }
    }

    // Adds, after the column at the index, a column for each mapped member of the members in its header.
    private void AddLevelChoices(int columnIndex)
    {
        // Only value columns that exist can be expanded; fixed columns and indexes past the end do
        // nothing.
        if (columnIndex < this.fixedColumnCount || columnIndex >= this.DataGrid.ColumnCount)
        {
            return;
        }
        string columnName = this.DataGrid.Columns[columnIndex].Name;
        string headerText = this.DataGrid.Columns[columnIndex].HeaderText.Trim();
        string[] levels = headerText.Split('\n');
        int position = columnIndex + 1;
        for (int i = 0; i < levels.Length && i < 6; i++)
        {
            // Header line i is looked up in the tree of level i + 1; a line with no node is
            // skipped.
            RadTreeNode node = this.levelTrees[i + 1].Find(levels[i]);
            if (node == null)
            {
                continue;
            }
            // Mapping rows are filtered by the item name and by the item note joined with the
            // node's name, each escaped before it goes into the filter.
            DataRow[] mappings = this.rowLocator.GetMappings().Select(StringTable.ku(2103576670) + SqlEscaper.Escape(this.ItemName) + StringTable.ku(2103576750) + SqlEscaper.Escape(this.ItemNote + StringTable.ku(2103576910) + node.Name) + StringTable.ku(2103599985));
            for (int j = 0; j < mappings.Length; j++)
            {
                string member = ValueConverter.ToText(mappings[j][StringTable.ku(2103593004)]);
                // The new column's name and header swap the node's name and text for the mapped
                // member. Names that are empty or already in the grid are skipped.
                string name = columnName.Replace(node.Name, member);
                if (member != string.Empty && !this.DataGrid.Columns.Contains(name))
                {
                    // position is incremented after each insert, so the new columns stay in
                    // mapping order directly after the source column.
                    this.InsertGridColumn(name, headerText.Replace(node.Text, member), position++);
                }
            }
        }
        this.choicePanel.Visible = false;
        this.SaveColumnLayout();
        if (this.DataGrid.Rows.Count > 0)
        {
            using (this.DataGrid.DeferRefresh())
            {
                this.RefreshCellValues(this.DataGrid.Rows[0]);
            }
        }
    }

    // Where a control is, in the form's client coordinates (the pop-up panels are placed there).
    private Point GetFormLocation(Control control)
    {
        Point location = control.Location;
        // Adds the offsets of each parent up to, but not including, the form. For example, a
        // control at (5, 5) inside a panel at (10, 20) on the form gives (15, 25).
        for (Control parent = control.Parent; parent != null && parent != this; parent = parent.Parent)
        {
            location.Offset(parent.Left, parent.Top);
        }
        return location;
    }

    // After the column list was written back into the layout record: the editor has changes, the header grows with
    // the deepest column.
    private void SaveColumnLayout()
    {
        this.dataStore.IsEditing = true;
        this.RefreshGridLayout();
    }

    private void RefreshGridLayout()
    {
        // Starts at one line, so a grid without value columns still has a header of one line.
        int lines = 1;
        for (int i = this.fixedColumnCount; i < this.DataGrid.Columns.Count; i++)
        {
            int count = this.DataGrid.Columns[i].HeaderText.Trim().Split('\n').Length;
            lines = count > lines ? count : lines;
        }
        this.headerLineCount = lines;
        // Twenty pixels for each header line plus 30; for example, three lines give a header
        // height of 90.
        this.DataGrid.GridElement.TableHeaderHeight = this.headerLineCount * 20 + 30;
    }

    private void InitializeGridTemplate()
    {
        this.childTemplate = new GridViewTemplate();
        // Columns are not generated from the data source; only the columns this form adds appear
        // in the child template.
        this.childTemplate.AutoGenerateColumns = false;
        this.childTemplate.AllowDragToGroup = false;
    }

    private DataRow BoundRow(GridViewRowInfo row)
    {
        // Gives null for a null row and for a row that is not bound to a DataRowView.
        DataRowView view = row == null ? null : row.DataBoundItem as DataRowView;
        return view == null ? null : view.Row;
    }

    private GridViewRowInfo FindGridRow(DataRow row)
    {
        // With no grid rows, or no data row, there is nothing to search.
        if (row == null || this.DataGrid.Rows.Count == 0)
        {
            return null;
        }
        // The search starts from the first grid row and matches the row's id, read as an integer.
        return this.FindRowById(ValueConverter.ToInt(row[StringTable.ku(2103602831)]), this.DataGrid.Rows[0]);
    }

    /// <summary>
    /// The owner picks the related data rows, and each is mapped to its grid row; any that are not
    /// shown in the grid come back as null.
    /// </summary>
    private void GetResidenceRows(GridViewRowInfo row, out GridViewRowInfo previous, out GridViewRowInfo second)
    {
        DataRow first;
        DataRow other;
        this.dataStore.FindSiblingRows(this.BoundRow(row), out first, out other);
        previous = this.FindGridRow(first);
        second = this.FindGridRow(other);
    }

    private void GetCodeRows(GridViewRowInfo row, out GridViewRowInfo previous, out GridViewRowInfo second)
    {
        DataRow first;
        DataRow other;
        this.dataStore.FindParentAndChildRows(this.BoundRow(row), out first, out other);
        previous = this.FindGridRow(first);
        second = this.FindGridRow(other);
    }

    private void GetLabelRows(GridViewRowInfo row, out GridViewRowInfo first, out GridViewRowInfo second, out GridViewRowInfo third, out GridViewRowInfo fourth)
    {
        DataRow a;
        DataRow b;
        DataRow c;
        DataRow d;
        this.dataStore.FindRelatedRows(this.BoundRow(row), out a, out b, out c, out d);
        first = this.FindGridRow(a);
        second = this.FindGridRow(b);
        third = this.FindGridRow(c);
        fourth = this.FindGridRow(d);
    }

    // A click on the grid closes the pop-up panels.
    private void HandleGridClick(object sender, EventArgs e)
    {
        this.choicePanel.Visible = false;
    }

    // The button of a text cell: the value is edited in a window of its own.
    private void HandleFlagButtonClick(object sender, EventArgs e)
    {
        // The tag of the cell's button holds fields split by a separator: the row id (with a
        // prefix), the column name, and two values that GetOrCreateRecord needs. A tag with fewer
        // than four fields is ignored.
        string[] parts = ValueConverter.ToText(((RadElement)sender).Tag).Split(new string[] { StringTable.Get(2103606251) }, StringSplitOptions.None);
        if (parts.Length < 4)
        {
            return;
        }
        int id = ValueConverter.ToInt(parts[0].Replace(StringTable.Get(2103622763), string.Empty));
        GridViewRowInfo gridRow = this.DataGrid.Rows.Count > 0 ? this.FindRowById(id, this.DataGrid.Rows[0]) : null;
        // When the row is not in the grid, the record is created with a database null as its
        // current value.
        object current = gridRow != null ? gridRow.Cells[parts[1]].Value : DBNull.Value;
        // The value record is looked up in the owner's hierarchy table, and created if it is
        // missing.
        DataRow record = this.GetOrCreateRecord(id, this.dataStore.HierarchyTable, parts[2], parts[3], parts[1], current, null, null);
        RowEditForm editForm = new RowEditForm(record, StringTable.ku(2103601313), true);
        editForm.Text = this.Text;
        // Only when the dialog ends with OK is the record's value copied back into the cell and
        // the owner marked as edited; Cancel leaves both as they were.
        if (editForm.ShowDialog(this) == DialogResult.OK)
        {
            if (gridRow != null)
            {
                gridRow.Cells[parts[1]].Value = record[StringTable.ku(2103601313)];
            }
            this.dataStore.IsEditing = true;
        }
    }

    // Widens the value columns (the narrow button's counterpart).
    private void OnWidthClick(object sender, EventArgs e)
    {
        this.Cursor = Cursors.WaitCursor;
        // Each value column gets 50 pixels more, for example from 100 to 150, and can be resized
        // by the user afterwards; fixed columns keep their width.
        for (int i = this.fixedColumnCount; i < this.DataGrid.Columns.Count; i++)
        {
            this.DataGrid.Columns[i].AllowResize = true;
            this.DataGrid.Columns[i].Width = this.DataGrid.Columns[i].Width + 50;
        }
        this.Cursor = Cursors.Default;
    }

    // Puts the rows back in the table's own order after the user sorted them by a column.
    private void OnOrderClick(object sender, EventArgs e)
    {
        // The user's sort is cleared first; sorting by the COL alias and then by the HTML alias,
        // which LoadLedger added, restores the table's order.
        this.DataGrid.MasterTemplate.SortDescriptors.Clear();
        this.DataGrid.MasterTemplate.SortDescriptors.Add("COL", System.ComponentModel.ListSortDirection.Ascending);
        this.DataGrid.MasterTemplate.SortDescriptors.Add("HTML", System.ComponentModel.ListSortDirection.Ascending);
    }

    // The parts of the form that the pieces use and the designer does not make: the level lookups, the scaling and
    // record items of the cell menu, the tree buttons of the member picker.
    private void InitializeEditorControls()
    {
        RadTreeView[] trees = new RadTreeView[] { this.levelTree1, this.levelTree2, this.levelTree3, this.levelTree4, this.levelTree5, this.levelTree6 };
        RadDropDownList[] dropDowns = new RadDropDownList[] { this.memberLabelDropDown, this.sourceDropDown, this.archetypeDropDown, this.schemaRefDropDown, this.balanceTypeDropDown, this.periodTypeDropDown };
        Label[] labels = new Label[] { this.memberLabel, this.sourceLabel, this.archetypeLabel, this.schemaRefLabel, this.balanceTypeLabel, this.periodTypeLabel };
        RadButton[] closeButtons = new RadButton[] { this.levelCloseButton1, this.levelCloseButton2, this.levelCloseButton3, this.levelCloseButton4, this.levelCloseButton5, this.levelCloseButton6 };
        // Level n is linked to the n-th tree, drop-down, label and close button of these arrays,
        // in this order.
        for (int i = 0; i < trees.Length; i++)
        {
            // The level is copied into a variable declared inside the loop, so each handler keeps
            // its own level number instead of sharing the loop counter.
            int level = i + 1;
            this.levelTrees[level] = trees[i];
            this.levelDropDowns[level] = dropDowns[i];
            this.levelLabels[level] = labels[i];
            dropDowns[i].MouseDown += delegate (object sender, MouseEventArgs e)
            {
                this.ShowLevelTree(level);
            };
            trees[i].SelectedNodeChanged += delegate (object sender, RadTreeViewEventArgs e)
            {
                this.ShowLevelChoice(level);
            };
            closeButtons[i].Click += delegate (object sender, EventArgs e)
            {
                this.levelTrees[level].Visible = false;
                this.ShowLevelChoice(level);
            };
        }
        // The picker's own buttons sit left of its Add button, where the scaled form has put that one.
        this.showTreeButton = new RadButton();
        this.showTreeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // Placed one button width plus six pixels to the left of the Add button, at the same
        // height and size.
        this.showTreeButton.Bounds = new Rectangle(this.addMemberButton.Left - this.addMemberButton.Width - 6, this.addMemberButton.Top, this.addMemberButton.Width, this.addMemberButton.Height);
        this.showTreeButton.Text = "Change";
        this.showTreeButton.Click += this.SaveColumnEdit;
        this.showCheckedButton = new RadButton();
        this.showCheckedButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // The Add Columns button gets the same bounds as the Change button, so both take up the
        // same place in the picker.
        this.showCheckedButton.Bounds = this.showTreeButton.Bounds;
        this.showCheckedButton.Text = "Add Columns";
        this.showCheckedButton.Click += this.SaveSelection;
        this.pickerPanel.Controls.Add(this.showTreeButton);
        this.pickerPanel.Controls.Add(this.showCheckedButton);
        // The tag of each scale item is the factor applied to a value: 1000, 0.001, 100, 0.01 and
        // -1 to change the sign.
        this.multiplyItem = CreateMenuItem("x 1,000", "1000");
        this.divideItem = CreateMenuItem("/ 1,000", "0.001");
        this.addItem = CreateMenuItem("x 100", "100");
        this.subtractItem = CreateMenuItem("/ 100", "0.01");
        this.resetItem = CreateMenuItem("Change Sign", "-1");
        // The designer's subitems of this item are replaced by the five scale items.
        this.clearItem.Items.Clear();
        this.clearItem.Items.AddRange(new RadItem[] { this.multiplyItem, this.divideItem, this.addItem, this.subtractItem, this.resetItem });
        this.clearItem.Text = "Scale";
        this.editItem.Tag = StringTable.ku(2103629596);
        this.editItem.Text = "Text Block...";
        this.showItem.Tag = StringTable.ku(2103629323);
        this.showItem.Text = "Report as Nil";
        this.hideItem.Tag = StringTable.ku(2103629760);
        this.hideItem.Text = "Do Not Report";
        this.pasteRowItem = CreateMenuItem("Clear Value", StringTable.ku(2103602570));
        this.cellContextMenu.Items.Add(this.pasteRowItem);
        this.headerItem.Tag = StringTable.ku(2103603040);
        this.headerItem.Text = "Show Calculation";
        this.editRecordItem = CreateMenuItem("Show Members", StringTable.ku(2103602993));
        this.headerContextMenu.Items.Add(this.editRecordItem);
    }

    // Blank placeholders for the images of the designer's image lists.
    private static void AddBlankImages(ImageList list, int count)
    {
        // Each image is a blank 16 by 16 bitmap, the same size the list is set to.
        list.ImageSize = new Size(16, 16);
        for (int i = 0; i < count; i++)
        {
            list.Images.Add(new Bitmap(16, 16));
        }
    }

    private static RadMenuItem CreateMenuItem(string text, string tag)
    {
        RadMenuItem item = new RadMenuItem();
        item.Text = text;
        item.Tag = tag;
        return item;
    }

    private void ShowLevelTree(int level)
    {
        RadTreeView tree = this.levelTrees[level];
        RadDropDownList dropDown = this.levelDropDowns[level];
        // The tree opens just below its drop-down, in form coordinates, as wide as the drop-down
        // and 220 pixels high; it is brought to the front so other panels do not cover it.
        Point location = this.GetFormLocation(dropDown);
        tree.Location = new Point(location.X, location.Y + dropDown.Height);
        tree.Size = new Size(dropDown.Width, 220);
        tree.Visible = true;
        tree.BringToFront();
        tree.Focus();
    }

    private void ShowLevelChoice(int level)
    {
        RadTreeView tree = this.levelTrees[level];
        string text = string.Empty;
        // With check boxes, the drop-down shows the checked members' texts separated by commas;
        // otherwise it shows the selected member, or nothing if no member is selected.
        if (tree.CheckBoxes)
        {
            for (int i = 0; i < tree.CheckedNodes.Count; i++)
            {
                text = text + (i > 0 ? ", " : string.Empty) + tree.CheckedNodes[i].Text;
            }
        }
        else if (tree.SelectedNode != null)
        {
            text = tree.SelectedNode.Text;
        }
        this.levelDropDowns[level].Text = text;
    }
}
