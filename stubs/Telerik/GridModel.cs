// Stand-in for Telerik UI for WinForms: the RadGridView data model (templates, columns, rows, cells,
// their collections, sort/filter descriptors and the grid's event arguments), written for this
// project's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.Data
{
    /// <summary>
    /// This enum holds only None and IsEqualTo, whereas Telerik's has many more operators, such as
    /// IsLike and IsGreaterThan. The descriptor below also has no PropertyName, unlike Telerik's.
    /// </summary>
    public enum FilterOperator { None, IsEqualTo }

    public class FilterDescriptor
    {
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
        public bool IsFilterEditor { get; set; }
    }

    public class SortDescriptor
    {
        public SortDescriptor(string propertyName, ListSortDirection direction) { PropertyName = propertyName; Direction = direction; }
        public string PropertyName { get; }
        public ListSortDirection Direction { get; }
    }

    public class SortDescriptorCollection : Collection<SortDescriptor>
    {
        internal Action Changed;

        public void Add(string propertyName, ListSortDirection direction) => Add(new SortDescriptor(propertyName, direction));

        protected override void InsertItem(int index, SortDescriptor item) { base.InsertItem(index, item); Changed?.Invoke(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(); }
        protected override void SetItem(int index, SortDescriptor item) { base.SetItem(index, item); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }

    public enum NotifyCollectionChangedAction { Add, Remove, Replace, Move, Reset }

    /// <summary>
    /// These args carry only the action. Telerik's also carry the changed items and their starting
    /// indexes.
    /// </summary>
    public class NotifyCollectionChangedEventArgs : EventArgs
    {
        internal NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action) { Action = action; }
        public NotifyCollectionChangedAction Action { get; }
    }

    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

    public class NotifyCollectionChangingEventArgs : CancelEventArgs
    {
        internal NotifyCollectionChangingEventArgs(NotifyCollectionChangedAction action, int newIndex, int oldIndex)
        {
            Action = action;
            NewStartingIndex = newIndex;
            OldStartingIndex = oldIndex;
        }

        public NotifyCollectionChangedAction Action { get; }
        public int NewStartingIndex { get; }
        public int OldStartingIndex { get; }
    }

    public delegate void NotifyCollectionChangingEventHandler(object sender, NotifyCollectionChangingEventArgs e);
}

namespace Telerik.WinControls.UI
{
    public enum GridViewAutoSizeColumnsMode { None, Fill, HeaderCells }
    public enum BestFitColumnMode { None, HeaderCells, DisplayedCells, AllCells }
    public enum GridUINotifyAction { Reset, RowsChanged, StateChanged }

    public interface IHierarchicalRow
    {
        IHierarchicalRow Parent { get; }
    }

    public interface IGridNavigator
    {
        bool SelectRow(GridViewRowInfo row);
    }

    public interface IContextMenuProvider { }

    public class GridViewTemplate : ISupportInitialize
    {
        internal RadGridView grid;
        private bool allowAddNewRow = true, allowColumnReorder = true, allowColumnResize = true, allowDeleteRow = true,
            allowEditRow = true, allowRowResize = true, enableAlternatingRowColor, showRowHeaderColumn = true;
        private GridViewAutoSizeColumnsMode autoSizeColumnsMode;

        public GridViewTemplate()
        {
            Columns = new GridViewColumnCollection(this);
            SortDescriptors.Changed = () => grid?.OnDataShapeChanged();
        }

        public GridViewColumnCollection Columns { get; }
        public GridViewTemplateCollection Templates { get; } = new GridViewTemplateCollection();
        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();
        public GridDataView DataView => new GridDataView(grid);

        public bool AllowAddNewRow { get => allowAddNewRow; set { allowAddNewRow = value; Apply(); } }
        public bool AllowColumnReorder { get => allowColumnReorder; set { allowColumnReorder = value; Apply(); } }
        public bool AllowColumnResize { get => allowColumnResize; set { allowColumnResize = value; Apply(); } }
        public bool AllowDeleteRow { get => allowDeleteRow; set { allowDeleteRow = value; Apply(); } }
        public bool AllowEditRow { get => allowEditRow; set { allowEditRow = value; Apply(); } }
        public bool AllowRowResize { get => allowRowResize; set { allowRowResize = value; Apply(); } }
        public bool EnableAlternatingRowColor { get => enableAlternatingRowColor; set { enableAlternatingRowColor = value; Apply(); } }
        public bool ShowRowHeaderColumn { get => showRowHeaderColumn; set { showRowHeaderColumn = value; Apply(); } }
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode { get => autoSizeColumnsMode; set { autoSizeColumnsMode = value; Apply(); } }
        public bool AllowCellContextMenu { get; set; } = true;
        public bool AllowColumnHeaderContextMenu { get; set; } = true;
        public bool AllowColumnChooser { get; set; } = true;
        public bool AllowDragToGroup { get; set; } = true;
        public bool AllowRowReorder { get; set; }
        public bool AutoGenerateColumns { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool EnableGrouping { get; set; } = true;
        public bool EnableSorting { get; set; } = true;
        public bool ShowFilteringRow { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }

        public void ExpandAll() => grid?.ExpandAll();
        public void Refresh() => grid?.RefreshAll();

        /// <summary>
        /// BeginInit does nothing in this stub, so each setting changed before EndInit is applied
        /// to the grid at once and then again by EndInit. Telerik's template holds back updates
        /// between BeginInit and EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() => Apply();

        private void Apply() => grid?.ApplySettings();
    }

    public class MasterGridViewTemplate : GridViewTemplate
    {
        internal MasterGridViewTemplate(RadGridView grid) { this.grid = grid; }
    }

    public class GridViewTemplateCollection : Collection<GridViewTemplate>
    {
        public void AddRange(GridViewTemplate[] templates)
        {
            foreach (var t in templates) Add(t);
        }
    }

    public class GridViewColumn
    {
        private string name, fieldName = string.Empty, headerText;
        private int width = 100, minWidth = 5, maxWidth;
        private bool isVisible = true, isPinned, readOnly, allowResize = true, allowSort = true, wrapText;
        private BestFitColumnMode autoSizeMode;
        private ContentAlignment textAlignment = ContentAlignment.MiddleLeft;
        private DataGridViewColumn dgv;

        internal GridViewColumn() { }

        internal GridViewTemplate Owner;
        internal bool AutoGenerated;

        public string Name
        {
            get => string.IsNullOrEmpty(name) ? fieldName : name;
            set { name = value; Apply(); }
        }

        public string FieldName
        {
            get => fieldName;
            set { fieldName = value ?? string.Empty; Apply(); Owner?.grid?.InvalidateData(); }
        }

        public string HeaderText
        {
            get => headerText ?? Name;
            set { headerText = value; Apply(); }
        }

        public int Width
        {
            get => dgv != null && dgv.DataGridView != null ? dgv.Width : width;
            set { width = value; Apply(); }
        }

        public int MinWidth { get => minWidth; set { minWidth = value; Apply(); } }
        public int MaxWidth { get => maxWidth; set { maxWidth = value; Apply(); } }
        public bool IsVisible { get => isVisible; set { isVisible = value; Apply(); } }
        public bool IsPinned { get => isPinned; set { isPinned = value; Apply(); } }
        public bool ReadOnly { get => readOnly; set { readOnly = value; Apply(); } }
        public bool AllowResize { get => allowResize; set { allowResize = value; Apply(); } }
        public bool AllowSort { get => allowSort; set { allowSort = value; Apply(); } }
        public bool WrapText { get => wrapText; set { wrapText = value; Apply(); } }
        public BestFitColumnMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; Apply(); } }
        public ContentAlignment TextAlignment { get => textAlignment; set { textAlignment = value; Apply(); } }
        public bool AllowFiltering { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowHide { get; set; } = true;
        public bool AutoEllipsis { get; set; } = true;
        public bool EnableExpressionEditor { get; set; }
        public string Expression { get; set; }

        public int Index => Owner != null ? Owner.Columns.IndexOf(this) : -1;

        internal virtual DataGridViewColumn CreateDgvColumn() => new DataGridViewColumn(new GridCell());

        internal DataGridViewColumn Dgv
        {
            get
            {
                if (dgv == null) { dgv = CreateDgvColumn(); dgv.Tag = this; Apply(); }
                return dgv;
            }
        }

        internal virtual bool IsReadOnlyColumn => readOnly;

        // Copies the settings onto the DataGridView column that shows this column.
        internal void Apply()
        {
            if (dgv == null) return;
            dgv.Name = Name;
            dgv.HeaderText = HeaderText;
            dgv.MinimumWidth = Math.Max(2, minWidth);
            if (dgv.Width != Clamp(width)) dgv.Width = Clamp(width);
            dgv.Visible = isVisible;
            dgv.ReadOnly = IsReadOnlyColumn;
            dgv.Frozen = isPinned;
            dgv.Resizable = allowResize ? DataGridViewTriState.True : DataGridViewTriState.False;
            dgv.SortMode = allowSort ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
            // In a fill grid the columns share the width; the mode then only serves BestFit, as in Telerik.
            // A pinned column keeps its width: DataGridView refuses a fill grid with a frozen column that would fill.
            var mode = Owner != null && Owner.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnMode.NotSet
                : autoSizeMode == BestFitColumnMode.HeaderCells ? DataGridViewAutoSizeColumnMode.ColumnHeader
                : autoSizeMode == BestFitColumnMode.AllCells ? DataGridViewAutoSizeColumnMode.AllCells
                : autoSizeMode == BestFitColumnMode.DisplayedCells ? DataGridViewAutoSizeColumnMode.DisplayedCells
                : DataGridViewAutoSizeColumnMode.NotSet;
            dgv.AutoSizeMode = isPinned && mode == DataGridViewAutoSizeColumnMode.NotSet ? DataGridViewAutoSizeColumnMode.None : mode;
            dgv.DefaultCellStyle.Alignment = ToGridAlignment(textAlignment);
            dgv.DefaultCellStyle.WrapMode = wrapText ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
            Owner?.grid?.OnColumnPropertyChanged();
        }

        // The user dragged the column edge.
        internal void OnResized()
        {
            if (dgv == null) return;
            if (maxWidth > 0 && dgv.Width > maxWidth) dgv.Width = maxWidth;
            width = dgv.Width;
        }

        internal int Clamp(int w) => Math.Max(Math.Max(2, minWidth), maxWidth > 0 ? Math.Min(maxWidth, w) : w);

        // The width set on the column, which fill mode shares the grid's width by.
        internal int FillWidth => Clamp(width);

        internal static DataGridViewContentAlignment ToGridAlignment(ContentAlignment a) => (DataGridViewContentAlignment)(int)a;
    }

    public class GridViewDataColumn : GridViewColumn
    {
        internal GridViewDataColumn() { }
        public string FormatString { get; set; }
    }

    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn() { }
        public GridViewTextBoxColumn(string fieldName) { Name = fieldName; FieldName = fieldName; }
        public GridViewTextBoxColumn(string uniqueName, string fieldName) { Name = uniqueName; FieldName = fieldName; }

        public bool AcceptsReturn { get; set; }
        public bool AcceptsTab { get; set; }
        public bool Multiline { get; set; }
    }

    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        internal override DataGridViewColumn CreateDgvColumn() => new DataGridViewCheckBoxColumn { ThreeState = false };
    }

    public class GridViewComboBoxColumn : GridViewDataColumn
    {
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
    }

    public class GridViewCommandColumn : GridViewDataColumn
    {
        public string DefaultText { get; set; }
        public bool UseDefaultText { get; set; }
        internal override bool IsReadOnlyColumn => true;
    }

    public class GridViewColumnCollection
    {
        private readonly List<GridViewDataColumn> items = new List<GridViewDataColumn>();
        private readonly GridViewTemplate owner;

        internal GridViewColumnCollection(GridViewTemplate owner) { this.owner = owner; }

        public event NotifyCollectionChangingEventHandler CollectionChanging;
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => items.Count;
        public GridViewDataColumn this[int index] => items[index];

        public GridViewDataColumn this[string name]
        {
            get
            {
                foreach (var c in items) if (string.Equals(c.Name, name, StringComparison.Ordinal)) return c;
                foreach (var c in items) if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) return c;
                return null;
            }
        }

        public void Add(GridViewDataColumn column) => Insert(items.Count, column);

        public GridViewDataColumn Add(string columnName, string headerText, string fieldName)
        {
            var c = new GridViewTextBoxColumn(columnName, fieldName) { HeaderText = headerText };
            Add(c);
            return c;
        }

        public void AddRange(GridViewDataColumn[] columns)
        {
            foreach (var c in columns) Add(c);
        }

        public void Insert(int index, GridViewDataColumn column)
        {
            if (!Changing(NotifyCollectionChangedAction.Add, index, -1)) return;
            column.Owner = owner;
            items.Insert(index, column);
            Done(NotifyCollectionChangedAction.Add, index, -1);
        }

        public bool Contains(string name) => this[name] != null;

        public bool Remove(string name)
        {
            var c = this[name];
            if (c == null) return false;
            RemoveAt(items.IndexOf(c));
            return true;
        }

        internal void RemoveAt(int index)
        {
            if (!Changing(NotifyCollectionChangedAction.Remove, -1, index)) return;
            items[index].Owner = null;
            items.RemoveAt(index);
            Done(NotifyCollectionChangedAction.Remove, -1, index);
        }

        public void Clear()
        {
            if (!Changing(NotifyCollectionChangedAction.Reset, -1, -1)) return;
            foreach (var c in items) c.Owner = null;
            items.Clear();
            Done(NotifyCollectionChangedAction.Reset, -1, -1);
        }

        // Moves a column as the user dragged it; false when a handler refuses the move.
        internal bool Move(int oldIndex, int newIndex)
        {
            if (!Changing(NotifyCollectionChangedAction.Move, newIndex, oldIndex)) return false;
            var c = items[oldIndex];
            items.RemoveAt(oldIndex);
            items.Insert(newIndex, c);
            Done(NotifyCollectionChangedAction.Move, newIndex, oldIndex);
            return true;
        }

        internal int IndexOf(GridViewColumn column) => column is GridViewDataColumn d ? items.IndexOf(d) : -1;

        private bool Changing(NotifyCollectionChangedAction action, int newIndex, int oldIndex)
        {
            if (CollectionChanging == null) return true;
            var a = new NotifyCollectionChangingEventArgs(action, newIndex, oldIndex);
            CollectionChanging(this, a);
            return !a.Cancel;
        }

        private void Done(NotifyCollectionChangedAction action, int newIndex, int oldIndex)
        {
            owner.grid?.OnColumnsChanged();
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action));
        }
    }

    public class GridViewRowInfo : IHierarchicalRow
    {
        internal readonly RadGridView grid;
        internal object item;
        internal GridViewRowInfo parentRow;
        internal readonly List<GridViewRowInfo> children = new List<GridViewRowInfo>();
        internal int level, flatIndex, visibleIndex = -1;
        internal string shapeKey;
        private Dictionary<GridViewColumn, object> unbound;
        private GridViewCellInfoCollection cells;
        private GridViewChildRowCollection childRows;
        private GridRowElement element;
        private bool isExpanded;

        internal GridViewRowInfo(RadGridView grid, object item)
        {
            this.grid = grid;
            this.item = item;
        }

        public object DataBoundItem => item;
        public IHierarchicalRow Parent => parentRow;
        public GridViewCellInfoCollection Cells => cells ?? (cells = new GridViewCellInfoCollection(this));

        public GridViewChildRowCollection ChildRows
        {
            get
            {
                grid?.EnsureBuilt();
                return childRows ?? (childRows = new GridViewChildRowCollection(children));
            }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set { if (isExpanded != value) { isExpanded = value; grid?.OnExpandedChanged(); } }
        }

        internal void SetExpandedQuietly(bool value) => isExpanded = value;

        /// <summary>
        /// IsSelected only mirrors the current row here: it is true just for grid.CurrentRow, and
        /// setting it to false does nothing. In Telerik, selection is kept apart from being
        /// current, and setting false deselects the row.
        /// </summary>
        public bool IsSelected
        {
            get => grid != null && grid.CurrentRow == this;
            set { if (value && grid != null) grid.CurrentRow = this; }
        }

        public int MinHeight { get; set; }

        public void EnsureVisible() => grid?.EnsureRowVisible(this);

        internal GridRowElement Element => element ?? (element = new GridRowElement(this, grid?.TableElement));

        internal DataRow Row
        {
            get
            {
                var r = (item as DataRowView)?.Row;
                return r == null || r.RowState == DataRowState.Deleted ? null : r;
            }
        }

        internal object GetValue(GridViewColumn column)
        {
            if (column == null) return null;
            string field = column.FieldName;
            if (!string.IsNullOrEmpty(field) && item != null)
            {
                var row = Row;
                if (row != null)
                {
                    if (row.Table.Columns.Contains(field))
                        return row.RowState != DataRowState.Detached || row.HasVersion(DataRowVersion.Proposed) ? row[field] : null;
                }
                else if (!(item is DataRowView))
                {
                    var p = TypeDescriptor.GetProperties(item).Find(field, true);
                    if (p != null) return p.GetValue(item);
                }
            }
            object v = null;
            unbound?.TryGetValue(column, out v);
            if (v == null && column is GridViewCommandColumn cmd && cmd.UseDefaultText) return cmd.DefaultText;
            return v;
        }

        internal void SetValue(GridViewColumn column, object value)
        {
            string field = column.FieldName;
            var row = Row;
            if (!string.IsNullOrEmpty(field) && row != null && row.Table.Columns.Contains(field))
            {
                var dc = row.Table.Columns[field];
                row[dc] = ToColumnType(value, dc.DataType);
            }
            else if (!string.IsNullOrEmpty(field) && item != null && !(item is DataRowView) && TypeDescriptor.GetProperties(item).Find(field, true) is PropertyDescriptor p && !p.IsReadOnly)
            {
                p.SetValue(item, value == DBNull.Value ? null : value);
            }
            else
            {
                if (unbound == null) unbound = new Dictionary<GridViewColumn, object>();
                unbound[column] = value;
            }
            grid?.InvalidateRow(this);
        }

        internal static object ToColumnType(object value, Type type)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string s && s.Length == 0 && type != typeof(string)) return DBNull.Value;
            if (type == typeof(string)) return Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
            if (type == typeof(bool) && value is string b) return b == "1" || bool.Parse(b);
            return Convert.ChangeType(value, type, System.Globalization.CultureInfo.CurrentCulture);
        }
    }

    public class GridViewDataRowInfo : GridViewRowInfo
    {
        internal GridViewDataRowInfo(RadGridView grid, object item) : base(grid, item) { }
    }

    public class GridViewHierarchyRowInfo : GridViewDataRowInfo
    {
        internal GridViewHierarchyRowInfo(RadGridView grid, object item) : base(grid, item) { }
    }

    public class GridViewCellInfo
    {
        private readonly GridViewRowInfo row;
        private readonly GridViewColumn column;
        private bool readOnly;

        internal GridViewCellInfo(GridViewRowInfo row, GridViewColumn column)
        {
            this.row = row;
            this.column = column;
        }

        public object Tag { get; set; }

        public object Value
        {
            get => row.GetValue(column);
            set => row.SetValue(column, value);
        }

        public bool ReadOnly
        {
            get => readOnly || column.IsReadOnlyColumn;
            set { readOnly = value; }
        }
    }

    public class GridViewCellInfoCollection
    {
        private readonly GridViewRowInfo row;
        private readonly Dictionary<GridViewColumn, GridViewCellInfo> cells = new Dictionary<GridViewColumn, GridViewCellInfo>();

        internal GridViewCellInfoCollection(GridViewRowInfo row) { this.row = row; }

        private GridViewColumnCollection Columns => row.grid.MasterTemplate.Columns;

        public int Count => Columns.Count;
        public GridViewCellInfo this[int index] => For(Columns[index]);

        public GridViewCellInfo this[string name]
        {
            get
            {
                var c = Columns[name];
                return c == null ? null : For(c);
            }
        }

        internal GridViewCellInfo For(GridViewColumn column)
        {
            GridViewCellInfo cell;
            if (!cells.TryGetValue(column, out cell)) cells[column] = cell = new GridViewCellInfo(row, column);
            return cell;
        }
    }

    /// <summary>
    /// This collection is read-only, with only Count and an indexer over AllRows. Telerik's row
    /// collection also adds and removes rows through methods such as Add, AddNew and Remove.
    /// </summary>
    public class GridViewRowCollection
    {
        private readonly RadGridView grid;
        internal GridViewRowCollection(RadGridView grid) { this.grid = grid; }

        public int Count => grid.AllRows.Count;
        public GridViewRowInfo this[int index] => grid.AllRows[index];
    }

    public class GridViewChildRowCollection
    {
        private readonly List<GridViewRowInfo> rows;
        internal GridViewChildRowCollection(List<GridViewRowInfo> rows) { this.rows = rows; }

        public int Count => rows.Count;
        public GridViewRowInfo this[int index] => rows[index];
    }

    public class GridDataView
    {
        private readonly RadGridView grid;
        internal GridDataView(RadGridView grid) { this.grid = grid; }

        private List<GridViewRowInfo> Rows => grid != null ? grid.RootRows : new List<GridViewRowInfo>();
        public int Count => Rows.Count;
        public GridViewRowInfo this[int index] => Rows[index];
    }

    public class CellFormattingEventArgs : EventArgs
    {
        internal CellFormattingEventArgs(GridCellElement cell, GridViewColumn column, GridViewRowInfo row, int rowIndex)
        {
            CellElement = cell;
            Column = column;
            Row = row;
            RowIndex = rowIndex;
        }

        public GridCellElement CellElement { get; }
        public GridViewColumn Column { get; }
        public GridViewRowInfo Row { get; }
        public int RowIndex { get; }
        public int ColumnIndex => Column.Index;
    }

    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class RowFormattingEventArgs : EventArgs
    {
        internal RowFormattingEventArgs(GridRowElement row) { RowElement = row; }
        public GridRowElement RowElement { get; }
    }

    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);

    public class GridViewCellEventArgs : EventArgs
    {
        internal GridViewCellEventArgs(GridViewRowInfo row, GridViewColumn column, object value)
        {
            Row = row;
            Column = column;
            Value = value;
        }

        public GridViewRowInfo Row { get; }
        public GridViewColumn Column { get; }
        public int ColumnIndex => Column?.Index ?? -1;
        public object Value { get; }
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);

    public delegate void CommandCellClickEventHandler(object sender, GridViewCellEventArgs e);

    public class GridViewCellCancelEventArgs : CancelEventArgs
    {
        internal GridViewCellCancelEventArgs(GridViewRowInfo row, GridViewColumn column)
        {
            Row = row;
            Column = column;
        }

        public GridViewRowInfo Row { get; }
        public GridViewColumn Column { get; }
        public int ColumnIndex => Column?.Index ?? -1;
    }

    public delegate void GridViewCellCancelEventHandler(object sender, GridViewCellCancelEventArgs e);

    public class GridViewRowEventArgs : EventArgs
    {
        internal GridViewRowEventArgs(GridViewRowInfo row) { Row = row; }
        public GridViewRowInfo Row { get; }
    }

    public delegate void GridViewRowEventHandler(object sender, GridViewRowEventArgs e);

    /// <summary>
    /// These args have no CurrentRow or OldRow properties, both of which Telerik's args supply.
    /// </summary>
    public class CurrentRowChangedEventArgs : EventArgs
    {
        internal CurrentRowChangedEventArgs() { }
    }

    public delegate void CurrentRowChangedEventHandler(object sender, CurrentRowChangedEventArgs e);

    public class GridViewBindingCompleteEventArgs : EventArgs
    {
        internal GridViewBindingCompleteEventArgs() { }
    }

    public delegate void GridViewBindingCompleteEventHandler(object sender, GridViewBindingCompleteEventArgs e);

    public class ContextMenuOpeningEventArgs : CancelEventArgs
    {
        internal ContextMenuOpeningEventArgs(IContextMenuProvider provider) { ContextMenuProvider = provider; }
        public IContextMenuProvider ContextMenuProvider { get; }
        public RadDropDownMenu ContextMenu { get; set; }
    }

    public delegate void ContextMenuOpeningEventHandler(object sender, ContextMenuOpeningEventArgs e);

    public class EditorRequiredEventArgs : EventArgs
    {
        internal EditorRequiredEventArgs(Type editorType) { EditorType = editorType; }
        public IInputEditor Editor { get; set; }
        public Type EditorType { get; set; }
    }

    public delegate void EditorRequiredEventHandler(object sender, EditorRequiredEventArgs e);
}
