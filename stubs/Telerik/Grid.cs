// Stand-in for Telerik UI for WinForms: RadGridView, written for this project's calls over a
// DataGridView in virtual mode: binding to DataTable/DataView/DataSet (+DataMember), a
// self-referencing tree of rows, sorting, formatting events with cell and row elements, cell
// children (buttons, hosted header controls), command cells, editing with editors, context menus
// and tool tips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadGridView : RadControl
    {
        private const int IndentStep = 16;

        private readonly GridHost dgv = new GridHost();
        private readonly List<GridViewRowInfo> all = new List<GridViewRowInfo>();
        private readonly List<GridViewRowInfo> roots = new List<GridViewRowInfo>();
        private readonly List<GridViewRowInfo> visible = new List<GridViewRowInfo>();
        private readonly List<GridViewColumn> visibleColumns = new List<GridViewColumn>();
        private readonly GridViewRowInfo headerRow;
        private readonly GridRowElement headerElement;
        private readonly List<Control> hosted = new List<Control>();
        private readonly Dictionary<Control, RadHostItem> hostItems = new Dictionary<Control, RadHostItem>();
        private readonly Dictionary<Control, int> hostWidths = new Dictionary<Control, int>();
        private readonly Timer tipTimer = new Timer { Interval = 500 };
        private Dictionary<object, GridViewRowInfo> byKey = new Dictionary<object, GridViewRowInfo>();
        private object dataSource;
        private string dataMember = string.Empty;
        private IList list;
        private IBindingList boundList;
        private DataRelation selfRelation;
        private bool dirty, viewStale, syncing, adding, syncPosted, autoGenerateHierarchy, readOnly, autoSizeRows;
        private int suspend, formatting, columnVersion, hotRow = -1;
        private GridViewRowInfo current, pendingRow;
        private GridViewColumn currentColumn;
        private DataRowView pendingNew;
        private BaseInputEditor activeEditor, cellEditor;
        private Point editorCell = new Point(-1, -1);
        private RadElement hoverElement;
        private Point tipCell = new Point(-1, -2);

        public RadGridView()
        {
            MasterTemplate = new MasterGridViewTemplate(this);
            TableElement = new GridTableElement(this);
            RootElement.Children.Add(TableElement);
            headerRow = new GridViewRowInfo(this, null);
            headerElement = new GridRowElement(null, TableElement);
            Rows = new GridViewRowCollection(this);
            GridNavigator = new Navigator(this);

            dgv.Dock = DockStyle.Fill;
            dgv.VirtualMode = true;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.MultiSelect = false;
            dgv.ShowCellToolTips = false;
            dgv.RowHeadersWidth = 24;
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgv.BackgroundColor = SystemColors.Window;
            dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dgv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            Controls.Add(dgv);
            Forward(dgv);

            dgv.CellValueNeeded += OnCellValueNeeded;
            dgv.CellValuePushed += OnCellValuePushed;
            dgv.CellFormatting += OnCellFormatting;
            dgv.CellPainting += OnCellPainting;
            dgv.RowPrePaint += OnRowPrePaint;
            dgv.CurrentCellChanged += OnCurrentCellChanged;
            dgv.CellBeginEdit += OnCellBeginEdit;
            dgv.CellEndEdit += OnCellEndEdit;
            dgv.CellParsing += OnCellParsing;
            dgv.CellClick += OnCellClick;
            dgv.CellDoubleClick += OnCellDoubleClick;
            dgv.CellMouseClick += OnCellMouseClick;
            dgv.CellMouseEnter += OnCellMouseEnter;
            dgv.CellMouseLeave += OnCellMouseLeave;
            dgv.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (dgv.IsCurrentCellDirty && dgv.CurrentCell is DataGridViewCheckBoxCell) dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            dgv.MouseMove += OnGridMouseMove;
            dgv.MouseLeave += (s, e) => Hover(null);
            dgv.MouseClick += OnGridMouseClick;
            dgv.MouseUp += OnGridMouseUp;
            dgv.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            // The inner grid's conversion and commit errors are dropped here without notice.
            // Telerik's RadGridView reports such errors through its DataError event.
            dgv.DataError += (s, e) => e.ThrowException = false;
            dgv.UserDeletingRow += OnUserDeletingRow;
            dgv.NewRowNeeded += OnNewRowNeeded;
            dgv.RowValidated += OnRowValidated;
            dgv.RowLeave += OnRowLeave;
            dgv.Leave += (s, e) => { if (pendingRow != null && dgv.EndEdit()) CommitNewRow(); };
            dgv.CancelRowEdit += OnCancelRowEdit;
            dgv.RowHeightInfoNeeded += (s, e) =>
            {
                if (e.RowIndex < visible.Count && visible[e.RowIndex].MinHeight > e.Height) e.Height = visible[e.RowIndex].MinHeight;
            };
            dgv.ColumnWidthChanged += (s, e) =>
            {
                if (!syncing && dgv.AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill) (e.Column.Tag as GridViewColumn)?.OnResized();
                PositionHosted();
            };
            dgv.ColumnDisplayIndexChanged += (s, e) => PositionHosted();
            dgv.ColumnHeadersHeightChanged += (s, e) => PositionHosted();
            dgv.Scroll += (s, e) => PositionHosted();
            dgv.Resize += (s, e) => PositionHosted();
            dgv.Layout += (s, e) => TableElement.RaiseLayoutUpdated();
            tipTimer.Tick += OnTipTimer;
            ApplySettings();
        }

        public MasterGridViewTemplate MasterTemplate { get; }
        public GridTableElement TableElement { get; }
        public GridTableElement GridElement => TableElement;
        public IGridNavigator GridNavigator { get; }
        public GridViewRowCollection Rows { get; }
        public GridViewColumnCollection Columns => MasterTemplate.Columns;
        public GridViewTemplateCollection Templates => MasterTemplate.Templates;
        public int ColumnCount => Columns.Count;
        public int RowCount => AllRows.Count;
        public IInputEditor ActiveEditor => activeEditor;
        /// <summary>
        /// ShowGroupPanel and EnableFastScrolling only store their values, and nothing else in the
        /// stub reads them. No grouping panel is ever drawn, whereas Telerik draws one above the
        /// rows while ShowGroupPanel is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; }
        public bool EnableFastScrolling { get; set; }

        public event CellFormattingEventHandler CellFormatting;
        public event CellFormattingEventHandler ViewCellFormatting;
        public event RowFormattingEventHandler RowFormatting;
        public event RowFormattingEventHandler ViewRowFormatting;
        public event GridViewCellEventHandler CellClick;
        public event GridViewCellEventHandler CellDoubleClick;
        public event GridViewCellEventHandler CellEndEdit;
        public event GridViewCellEventHandler CellValueChanged;
        public event GridViewCellCancelEventHandler CellBeginEdit;
        public event CommandCellClickEventHandler CommandCellClick;
        public event CurrentRowChangedEventHandler CurrentRowChanged;
        public event ContextMenuOpeningEventHandler ContextMenuOpening;
        public event EditorRequiredEventHandler EditorRequired;
        public event GridViewRowEventHandler UserAddedRow;
        public event GridViewBindingCompleteEventHandler DataBindingComplete;

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; Bind(); }
        }

        public string DataMember
        {
            get => dataMember;
            set { dataMember = value ?? string.Empty; if (dataSource != null) Bind(); }
        }

        /// <summary>
        /// Turning this on makes the stub use only a relation from the bound table to itself, shown
        /// as an indented tree in the first visible column. Relations to other tables of a DataSet
        /// add no child levels here, while Telerik's AutoGenerateHierarchy builds a child template
        /// from the DataSet's relations.
        /// </summary>
        public bool AutoGenerateHierarchy
        {
            get => autoGenerateHierarchy;
            set { autoGenerateHierarchy = value; if (dataSource != null) Bind(); }
        }

        public bool AutoGenerateColumns
        {
            get => MasterTemplate.AutoGenerateColumns;
            set => MasterTemplate.AutoGenerateColumns = value;
        }

        public bool AllowCellContextMenu { get => MasterTemplate.AllowCellContextMenu; set => MasterTemplate.AllowCellContextMenu = value; }
        public bool AllowColumnHeaderContextMenu { get => MasterTemplate.AllowColumnHeaderContextMenu; set => MasterTemplate.AllowColumnHeaderContextMenu = value; }
        public bool AllowColumnReorder { get => MasterTemplate.AllowColumnReorder; set => MasterTemplate.AllowColumnReorder = value; }
        public bool EnableSorting { get => MasterTemplate.EnableSorting; set => MasterTemplate.EnableSorting = value; }

        public bool ReadOnly
        {
            get => readOnly;
            set { readOnly = value; ApplySettings(); }
        }

        public bool AutoSizeRows
        {
            get => autoSizeRows;
            set { autoSizeRows = value; ApplySettings(); }
        }

        public GridViewRowInfo CurrentRow
        {
            get
            {
                EnsureBuilt();
                return current;
            }
            set
            {
                EnsureBuilt();
                if (value != null && (value.grid != this || value.item == null)) return;
                if (value != null && value.visibleIndex < 0) RevealQuietly(value);
                SetCurrent(value);
                SyncNow();
                PlaceCurrentCell();
            }
        }

        public GridViewColumn CurrentColumn => currentColumn != null && currentColumn.Owner == MasterTemplate ? currentColumn
            : visibleColumns.Count > 0 ? visibleColumns[0] : null;

        public IDisposable DeferRefresh()
        {
            suspend++;
            return new Resumer(this);
        }

        protected override Size DefaultSize => new Size(240, 150);

        internal List<GridViewRowInfo> AllRows { get { EnsureBuilt(); return all; } }
        internal List<GridViewRowInfo> RootRows { get { EnsureBuilt(); return roots; } }

        // ---------------------------------------------------------------- binding

        private void Bind()
        {
            if (boundList != null) boundList.ListChanged -= OnListChanged;
            DataTable table;
            list = ResolveList(out table);
            boundList = list as IBindingList;
            if (boundList != null) boundList.ListChanged += OnListChanged;
            selfRelation = null;
            if (autoGenerateHierarchy && table != null)
                foreach (DataRelation r in table.ChildRelations)
                    if (r.ChildTable == table) { selfRelation = r; break; }
            pendingNew = null;
            pendingRow = null;
            GenerateColumns();
            Build();
            SetCurrent(visible.Count > 0 ? visible[0] : null);
            ApplySettings();
            SyncView();
            FormatHeaders();
            DataBindingComplete?.Invoke(this, new GridViewBindingCompleteEventArgs());
        }

        private IList ResolveList(out DataTable table)
        {
            table = null;
            switch (dataSource)
            {
                case null:
                    return null;
                case DataSet ds:
                    table = !string.IsNullOrEmpty(dataMember) && ds.Tables.Contains(dataMember) ? ds.Tables[dataMember]
                        : ds.Tables.Count > 0 ? ds.Tables[0] : null;
                    return table?.DefaultView;
                case DataTable t:
                    table = t;
                    return t.DefaultView;
                case DataView v:
                    table = v.Table;
                    return v;
                case IListSource ls:
                    return ls.GetList();
                default:
                    return dataSource as IList;
            }
        }

        private PropertyDescriptorCollection ItemProperties()
        {
            if (list is ITypedList typed) return typed.GetItemProperties(null);
            return list != null && list.Count > 0 && list[0] != null ? TypeDescriptor.GetProperties(list[0]) : null;
        }

        private void GenerateColumns()
        {
            if (!MasterTemplate.AutoGenerateColumns) return;
            var props = ItemProperties();
            for (int i = Columns.Count - 1; i >= 0; i--)
                if (Columns[i].AutoGenerated && (props == null || props.Find(Columns[i].FieldName, true) == null)) Columns.RemoveAt(i);
            if (props == null) return;
            foreach (PropertyDescriptor p in props)
            {
                bool exists = false;
                for (int i = 0; i < Columns.Count && !exists; i++)
                    exists = string.Equals(Columns[i].FieldName, p.Name, StringComparison.OrdinalIgnoreCase) || string.Equals(Columns[i].Name, p.Name, StringComparison.OrdinalIgnoreCase);
                if (exists) continue;
                GridViewDataColumn c = p.PropertyType == typeof(bool) ? new GridViewCheckBoxColumn() : (GridViewDataColumn)new GridViewTextBoxColumn();
                c.FieldName = p.Name;
                c.AutoGenerated = true;
                Columns.Add(c);
            }
        }

        private static object KeyOf(object item) => (item as DataRowView)?.Row ?? item;

        internal void EnsureBuilt()
        {
            if (dirty) Build();
        }

        // Makes the row list, the tree and the visible (expanded) rows from the bound list.
        private void Build()
        {
            dirty = false;
            var map = new Dictionary<object, GridViewRowInfo>();
            all.Clear();
            roots.Clear();
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var it = list[i];
                    if (it == null || pendingNew != null && it == pendingNew) continue;
                    var key = KeyOf(it);
                    GridViewRowInfo r;
                    if (map.ContainsKey(key) || !byKey.TryGetValue(key, out r)) r = new GridViewHierarchyRowInfo(this, it);
                    r.item = it;
                    r.children.Clear();
                    r.parentRow = null;
                    map[key] = r;
                    all.Add(r);
                }
            }
            byKey = map;
            var sorts = MasterTemplate.SortDescriptors;
            if (sorts.Count > 0)
            {
                var order = new Dictionary<GridViewRowInfo, int>();
                for (int i = 0; i < all.Count; i++) order[all[i]] = i;
                all.Sort((a, b) =>
                {
                    int c = CompareRows(a, b);
                    return c != 0 ? c : order[a].CompareTo(order[b]);
                });
            }
            for (int i = 0; i < all.Count; i++) all[i].flatIndex = i;
            if (selfRelation != null)
            {
                foreach (var r in all)
                {
                    DataRow parent = null;
                    try
                    {
                        var row = r.Row;
                        if (row != null && row.RowState != DataRowState.Detached) parent = row.GetParentRow(selfRelation);
                    }
                    catch (Exception e) when (e is DataException || e is ArgumentException) { }
                    GridViewRowInfo p;
                    if (parent != null && byKey.TryGetValue(parent, out p) && p != r) { r.parentRow = p; p.children.Add(r); }
                    else roots.Add(r);
                }
                BreakCycles();
            }
            else roots.AddRange(all);
            foreach (var r in all) r.shapeKey = ShapeKey(r);
            if (current != null && (current.item == null || !byKey.TryGetValue(KeyOf(current.item), out var same) || same != current))
                current = null;
            RebuildVisible();
            viewStale = true;
        }

        // Rows whose parents form a ring never reach a root; show them at the top.
        private void BreakCycles()
        {
            var seen = new HashSet<GridViewRowInfo>();
            var stack = new Stack<GridViewRowInfo>(roots);
            while (stack.Count > 0)
            {
                var r = stack.Pop();
                if (!seen.Add(r)) continue;
                foreach (var c in r.children) stack.Push(c);
            }
            foreach (var r in all)
            {
                if (seen.Contains(r)) continue;
                r.parentRow?.children.Remove(r);
                r.parentRow = null;
                roots.Add(r);
                var s = new Stack<GridViewRowInfo>();
                s.Push(r);
                while (s.Count > 0)
                {
                    var x = s.Pop();
                    if (!seen.Add(x)) continue;
                    foreach (var c in x.children) s.Push(c);
                }
            }
        }

        private int CompareRows(GridViewRowInfo a, GridViewRowInfo b)
        {
            foreach (var d in MasterTemplate.SortDescriptors)
            {
                int c = CompareValues(SortValue(a, d.PropertyName), SortValue(b, d.PropertyName));
                if (c != 0) return d.Direction == ListSortDirection.Descending ? -c : c;
            }
            return 0;
        }

        private object SortValue(GridViewRowInfo r, string name)
        {
            var col = Columns[name];
            if (col != null) return r.GetValue(col);
            var row = r.Row;
            return row != null && row.Table.Columns.Contains(name) ? row[name] : null;
        }

        private static int CompareValues(object x, object y)
        {
            bool nx = x == null || x is DBNull, ny = y == null || y is DBNull;
            if (nx || ny) return nx == ny ? 0 : nx ? -1 : 1;
            if (x.GetType() == y.GetType() && x is IComparable cx) return cx.CompareTo(y);
            double dx, dy;
            if (double.TryParse(Convert.ToString(x, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out dx)
                && double.TryParse(Convert.ToString(y, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out dy))
                return dx.CompareTo(dy);
            return string.Compare(Convert.ToString(x, CultureInfo.CurrentCulture), Convert.ToString(y, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        // What decides a row's place: its parent key and its sort values.
        private string ShapeKey(GridViewRowInfo r)
        {
            if (selfRelation == null && MasterTemplate.SortDescriptors.Count == 0) return null;
            var sb = new System.Text.StringBuilder();
            var row = r.Row;
            if (selfRelation != null && row != null && row.RowState != DataRowState.Detached)
                foreach (var c in selfRelation.ChildColumns) sb.Append(row[c]).Append('\u0001');
            foreach (var d in MasterTemplate.SortDescriptors) sb.Append(SortValue(r, d.PropertyName)).Append('\u0001');
            return sb.ToString();
        }

        private void RebuildVisible()
        {
            foreach (var r in visible) r.visibleIndex = -1;
            visible.Clear();
            foreach (var r in all) r.visibleIndex = -1;
            foreach (var r in roots) AddVisible(r, 0);
        }

        private void AddVisible(GridViewRowInfo r, int level)
        {
            r.level = level;
            r.visibleIndex = visible.Count;
            visible.Add(r);
            if (!r.IsExpanded) return;
            foreach (var c in r.children) AddVisible(c, level + 1);
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (adding) return;
            if (e.ListChangedType == ListChangedType.ItemChanged && !dirty)
            {
                if (e.NewIndex >= 0 && list != null && e.NewIndex < list.Count)
                {
                    GridViewRowInfo r;
                    if (byKey.TryGetValue(KeyOf(list[e.NewIndex]), out r))
                    {
                        if (r.shapeKey != ShapeKey(r)) dirty = true;
                        else { InvalidateRow(r); return; }
                    }
                    else dirty = true;
                }
            }
            else if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted
                     || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
            {
                if (formatting == 0) dgv.Invalidate();
                return;
            }
            else dirty = true;
            PostSync();
        }

        // Brings the DataGridView up to date once the current burst of changes is over.
        private void PostSync()
        {
            viewStale = true;
            if (suspend > 0 || syncPosted || !IsHandleCreated) return;
            syncPosted = true;
            BeginInvoke(new Action(() =>
            {
                syncPosted = false;
                if (suspend == 0 && !IsDisposed) SyncNow();
            }));
        }

        private void SyncNow()
        {
            EnsureBuilt();
            if (viewStale && suspend == 0) SyncView();
        }

        private void ViewChanged()
        {
            viewStale = true;
            if (suspend == 0) SyncView();
        }

        // Makes the DataGridView show the visible rows and the current row; a disposed grid, as Telerik's, keeps
        // its data and shows nothing.
        private void SyncView()
        {
            if (IsDisposed) return;
            EnsureBuilt();
            viewStale = false;
            syncing = true;
            try
            {
                int count = visible.Count + (dgv.AllowUserToAddRows ? 1 : 0);
                if (dgv.RowCount != count)
                {
                    if (dgv.IsCurrentCellInEditMode) dgv.CancelEdit();
                    if (count == 0) dgv.Rows.Clear();
                    else dgv.RowCount = count;
                }
                for (int i = 0; i < Columns.Count; i++)
                {
                    var c = Columns[i];
                    if (!c.AllowSort || c.Dgv.SortMode == DataGridViewColumnSortMode.NotSortable) continue;
                    var d = MasterTemplate.SortDescriptors.FirstOrDefault(x => x.PropertyName == c.Name);
                    c.Dgv.HeaderCell.SortGlyphDirection = d == null ? SortOrder.None : d.Direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
                }
                PlaceCurrentCell();
            }
            finally { syncing = false; }
            dgv.Invalidate();
            TableElement.RaiseLayoutUpdated();
        }

        private void PlaceCurrentCell()
        {
            bool was = syncing;
            syncing = true;
            try
            {
                if (current == null || current.visibleIndex < 0 || current.visibleIndex >= dgv.RowCount)
                {
                    if (dgv.CurrentCell != null && dgv.CurrentCell.RowIndex < visible.Count) dgv.CurrentCell = null;
                    return;
                }
                var col = CurrentColumn;
                int ci = col != null && col.IsVisible && col.Dgv.Index >= 0 ? col.Dgv.Index : FirstDisplayedColumnIndex();
                if (ci < 0) return;
                if (dgv.CurrentCell == null || dgv.CurrentCell.RowIndex != current.visibleIndex)
                    dgv.CurrentCell = dgv[ci, current.visibleIndex];
            }
            catch (InvalidOperationException) { }
            catch (ArgumentException) { }
            finally { syncing = was; }
        }

        private int FirstDisplayedColumnIndex() => FirstVisibleColumn?.Dgv.Index ?? -1;

        private void SetCurrent(GridViewRowInfo row)
        {
            if (row == current) return;
            var old = current;
            current = row;
            if (old != null) InvalidateRow(old);
            if (row != null) InvalidateRow(row);
            // The grid passes neither the old nor the new row to these arguments, so handlers must
            // read CurrentRow from the grid. Telerik's CurrentRowChangedEventArgs carry both rows
            // as OldRow and CurrentRow.
            CurrentRowChanged?.Invoke(this, new CurrentRowChangedEventArgs());
        }

        private void RevealQuietly(GridViewRowInfo row)
        {
            for (var p = row.parentRow; p != null; p = p.parentRow) p.SetExpandedQuietly(true);
            RebuildVisible();
            viewStale = true;
        }

        internal void OnExpandedChanged()
        {
            if (dirty) return;
            RebuildVisible();
            ViewChanged();
        }

        internal void ExpandAll()
        {
            EnsureBuilt();
            foreach (var r in all) r.SetExpandedQuietly(true);
            RebuildVisible();
            ViewChanged();
        }

        internal void EnsureRowVisible(GridViewRowInfo row)
        {
            EnsureBuilt();
            RevealQuietly(row);
            ViewChanged();
            ScrollToRow(row);
        }

        internal void RefreshAll()
        {
            dirty = true;
            Build();
            SyncView();
            FormatHeaders();
        }

        internal void InvalidateData()
        {
            dirty = true;
            PostSync();
        }

        internal void OnDataShapeChanged()
        {
            dirty = true;
            PostSync();
        }

        internal void InvalidateRow(GridViewRowInfo row)
        {
            if (formatting > 0 || suspend > 0 || row.visibleIndex < 0 || row.visibleIndex >= dgv.RowCount) return;
            dgv.InvalidateRow(row.visibleIndex);
        }

        internal void UpdateView()
        {
            SyncNow();
            FormatHeaders();
            dgv.Invalidate();
        }

        internal bool SelectRow(GridViewRowInfo row)
        {
            CurrentRow = row;
            return current == row;
        }

        internal GridRowElement.RowVisualStates VisualStateOf(GridViewRowInfo row)
        {
            if (row == current) return dgv.IsCurrentCellInEditMode ? GridRowElement.RowVisualStates.EditingRow : GridRowElement.RowVisualStates.Current;
            if (row.visibleIndex >= 0 && row.visibleIndex == hotRow) return GridRowElement.RowVisualStates.HotTracking;
            return GridRowElement.RowVisualStates.None;
        }

        private sealed class Resumer : IDisposable
        {
            private RadGridView grid;
            internal Resumer(RadGridView grid) { this.grid = grid; }

            public void Dispose()
            {
                if (grid == null) return;
                var g = grid;
                grid = null;
                if (--g.suspend == 0)
                {
                    g.SyncNow();
                    g.dgv.Invalidate();
                }
            }
        }

        private sealed class Navigator : IGridNavigator
        {
            private readonly RadGridView grid;
            internal Navigator(RadGridView grid) { this.grid = grid; }
            public bool SelectRow(GridViewRowInfo row) => grid.SelectRow(row);
        }

        // ---------------------------------------------------------------- columns and settings

        internal void OnColumnsChanged()
        {
            SyncColumns();
            FormatHeaders();
        }

        internal void OnColumnPropertyChanged()
        {
            columnVersion++;
            visibleColumns.Clear();
            for (int i = 0; i < Columns.Count; i++) if (Columns[i].IsVisible) visibleColumns.Add(Columns[i]);
            if (formatting == 0) dgv.Invalidate();
        }

        private void SyncColumns()
        {
            bool was = syncing;
            syncing = true;
            try
            {
                for (int i = dgv.Columns.Count - 1; i >= 0; i--)
                    if (!(dgv.Columns[i].Tag is GridViewColumn c) || c.Owner != MasterTemplate) dgv.Columns.RemoveAt(i);
                for (int i = 0; i < Columns.Count; i++)
                {
                    var dc = Columns[i].Dgv;
                    int at = dgv.Columns.IndexOf(dc);
                    if (at == i) continue;
                    if (at >= 0) dgv.Columns.RemoveAt(at);
                    dgv.Columns.Insert(Math.Min(i, dgv.Columns.Count), dc);
                }
                for (int i = 0; i < Columns.Count; i++)
                {
                    try { if (Columns[i].Dgv.DisplayIndex != i) Columns[i].Dgv.DisplayIndex = i; }
                    catch (InvalidOperationException) { }
                }
            }
            finally { syncing = was; }
            FillWeights();
            OnColumnPropertyChanged();
        }

        // In fill mode the columns share the width in proportion to their set widths.
        private void FillWeights()
        {
            if (dgv.AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.Fill || Columns.Count == 0) return;
            long sum = 0;
            for (int i = 0; i < Columns.Count; i++) sum += Math.Max(1, Columns[i].FillWidth);
            double scale = Math.Min(1.0, 60000.0 / Math.Max(1, sum));
            for (int i = 0; i < Columns.Count; i++) Columns[i].Dgv.FillWeight = (float)Math.Max(1.0, Columns[i].FillWidth * scale);
        }

        // Applies the template's switches to the DataGridView.
        internal void ApplySettings()
        {
            var t = MasterTemplate;
            bool editable = !readOnly && t.AllowEditRow;
            dgv.ReadOnly = !editable;
            dgv.AllowUserToOrderColumns = t.AllowColumnReorder;
            dgv.AllowUserToResizeColumns = t.AllowColumnResize;
            dgv.AllowUserToResizeRows = t.AllowRowResize;
            dgv.AllowUserToDeleteRows = editable && t.AllowDeleteRow && boundList != null && boundList.AllowRemove;
            // The row for adding is the DataGridView's extra row after the last data row, and it
            // is withheld while a self relation builds a tree. Telerik places its new-row line at
            // the top of the grid by default.
            bool add = editable && t.AllowAddNewRow && boundList != null && boundList.AllowNew && selfRelation == null;
            if (dgv.AllowUserToAddRows != add)
            {
                syncing = true;
                try { dgv.AllowUserToAddRows = add; }
                finally { syncing = false; }
                viewStale = true;
            }
            dgv.RowHeadersVisible = t.ShowRowHeaderColumn;
            dgv.AutoSizeColumnsMode = t.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill
                : t.AutoSizeColumnsMode == GridViewAutoSizeColumnsMode.HeaderCells ? DataGridViewAutoSizeColumnsMode.ColumnHeader
                : DataGridViewAutoSizeColumnsMode.None;
            dgv.AlternatingRowsDefaultCellStyle.BackColor = t.EnableAlternatingRowColor ? Color.FromArgb(242, 242, 242) : Color.Empty;
            dgv.AutoSizeRowsMode = autoSizeRows ? DataGridViewAutoSizeRowsMode.DisplayedCells : DataGridViewAutoSizeRowsMode.None;
            if (autoSizeRows) dgv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            FillWeights();
            if (viewStale && suspend == 0 && list != null) SyncView();
        }

        internal int HeaderHeight
        {
            get => dgv.ColumnHeadersHeight;
            set
            {
                dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                dgv.ColumnHeadersHeight = Math.Max(4, Math.Min(32768, value));
            }
        }

        internal int VerticalOffset
        {
            get => dgv.VerticalScrollingOffset;
            set
            {
                SyncNow();
                if (visible.Count == 0) return;
                int idx = Math.Max(0, Math.Min(visible.Count - 1, value / Math.Max(1, dgv.RowTemplate.Height)));
                try { dgv.FirstDisplayedScrollingRowIndex = idx; }
                catch (InvalidOperationException) { }
            }
        }

        internal void ScrollToRow(GridViewRowInfo row)
        {
            SyncNow();
            if (row == null || row.visibleIndex < 0 || row.visibleIndex >= dgv.RowCount) return;
            try
            {
                if (!dgv.Rows[row.visibleIndex].Displayed) dgv.FirstDisplayedScrollingRowIndex = row.visibleIndex;
            }
            catch (InvalidOperationException) { }
        }

        internal void ScrollToColumn(int index)
        {
            if (index < 0 || index >= Columns.Count) return;
            var c = Columns[index];
            if (!c.IsVisible || c.IsPinned) return;
            try { dgv.FirstDisplayedScrollingColumnIndex = c.Dgv.Index; }
            catch (InvalidOperationException) { }
        }

        private GridViewColumn ColumnOf(int dgvIndex) =>
            dgvIndex >= 0 && dgvIndex < dgv.Columns.Count ? dgv.Columns[dgvIndex].Tag as GridViewColumn : null;

        private GridViewRowInfo RowAt(int index) =>
            index >= 0 && index < visible.Count ? visible[index] : index == visible.Count ? pendingRow : null;

        private bool Hierarchical => selfRelation != null;

        private GridViewColumn FirstVisibleColumn => visibleColumns.Count > 0 ? visibleColumns[0] : null;

        private static int IndentWidth(GridViewRowInfo row) => (row.level + 1) * IndentStep;

        private GridCellElement CellElement(GridViewRowInfo row, GridViewColumn col)
        {
            var el = row.Element;
            el.SyncChildren(visibleColumns, columnVersion);
            return el.CellFor(col);
        }

        private GridHeaderCellElement HeaderCell(GridViewColumn col)
        {
            headerElement.SyncChildren(visibleColumns, columnVersion);
            return (GridHeaderCellElement)headerElement.CellFor(col);
        }

        internal override void OnElementChanged(RadElement element)
        {
            if (element == TableElement)
            {
                if (TableElement.HasBackColor)
                {
                    var c = TableElement.BackColor.A == 255 ? TableElement.BackColor : (Parent?.BackColor ?? SystemColors.Window);
                    if (c.A == 255 && dgv.BackgroundColor != c) dgv.BackgroundColor = c;
                }
                if (TableElement.HasForeColor && TableElement.ForeColor.A > 0 && dgv.DefaultCellStyle.ForeColor != TableElement.ForeColor)
                    dgv.DefaultCellStyle.ForeColor = TableElement.ForeColor;
                return;
            }
            if (element == RootElement) { base.OnElementChanged(element); return; }
            if (formatting > 0 || suspend > 0) return;
            dgv.Invalidate();
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            dgv.DefaultCellStyle.ForeColor = ForeColor;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (BackColor.A == 255) dgv.BackgroundColor = BackColor;
        }

        protected override void OnCursorChanged(EventArgs e)
        {
            base.OnCursorChanged(e);
            dgv.Cursor = Cursor;
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); dgv.Focus(); }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (viewStale || dirty) SyncNow();
        }

        // ---------------------------------------------------------------- cells: values and formatting

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            EnsureBuilt();
            var row = RowAt(e.RowIndex);
            var col = ColumnOf(e.ColumnIndex);
            if (row == null || col == null) return;
            object v = row.GetValue(col);
            if (col is GridViewCheckBoxColumn) e.Value = ToBool(v);
            else e.Value = v;
        }

        private static bool ToBool(object v)
        {
            if (v == null || v is DBNull) return false;
            if (v is bool b) return b;
            var s = Convert.ToString(v, CultureInfo.InvariantCulture);
            bool r;
            return bool.TryParse(s, out r) ? r : s != "0" && s.Length > 0;
        }

        private static string FormatValue(GridViewColumn col, object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (col is GridViewDataColumn d && !string.IsNullOrEmpty(d.FormatString))
            {
                try { return string.Format(CultureInfo.CurrentCulture, d.FormatString, value); }
                catch (FormatException) { }
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private void OnRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= visible.Count) return;
            var el = visible[e.RowIndex].Element;
            el.SyncChildren(visibleColumns, columnVersion);
            formatting++;
            try
            {
                var a = new RowFormattingEventArgs(el);
                RowFormatting?.Invoke(this, a);
                ViewRowFormatting?.Invoke(this, a);
            }
            finally { formatting--; }
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= visible.Count) return;
            var row = visible[e.RowIndex];
            var col = ColumnOf(e.ColumnIndex);
            if (col == null) return;
            var cell = CellElement(row, col);
            bool indent = Hierarchical && col == FirstVisibleColumn;
            formatting++;
            try
            {
                cell.Text = FormatValue(col, row.GetValue(col));
                if (indent && cell is GridDataCellElement d)
                {
                    if (d.Indent == null) d.Indent = new StackLayoutElement();
                    if (d.Indent.Parent != d) d.Children.Insert(0, d.Indent);
                    d.Indent.Size = new Size(IndentWidth(row), dgv.RowTemplate.Height);
                }
                var a = new CellFormattingEventArgs(cell, col, row, row.flatIndex);
                CellFormatting?.Invoke(this, a);
                ViewCellFormatting?.Invoke(this, a);
            }
            finally { formatting--; }
            Style(e.CellStyle, row.Element);
            Style(e.CellStyle, cell);
            if (indent) e.CellStyle.Padding = new Padding(IndentWidth(row), 0, 0, 0);
            if (!(col is GridViewCheckBoxColumn))
            {
                e.Value = cell.DisableHTMLRendering ? cell.Text : Markup.Strip(cell.Text);
                e.FormattingApplied = true;
            }
        }

        private static void Style(DataGridViewCellStyle style, LightVisualElement el)
        {
            if (el.HasBackColor && el.BackColor.A > 0 && !(el.HasDrawFill && !el.DrawFill)) style.BackColor = el.BackColor;
            if (el.HasForeColor && el.ForeColor.A > 0) style.ForeColor = el.ForeColor;
            if (el.HasFont) style.Font = el.Font;
        }

        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0 || e.RowIndex >= visible.Count) return;
            var row = visible[e.RowIndex];
            var col = ColumnOf(e.ColumnIndex);
            if (col == null) return;
            var cell = CellElement(row, col);
            bool indent = Hierarchical && col == FirstVisibleColumn;
            bool command = cell is GridCommandCellElement;
            bool markup = !cell.DisableHTMLRendering && Markup.IsMarkup(cell.Text);
            bool hidden = cell.HasForeColor && cell.ForeColor.A == 0;
            int own = (command ? 1 : 0) + (cell is GridDataCellElement dc && dc.Indent != null && dc.Indent.Parent == cell ? 1 : 0);
            bool children = cell.Children.Count > own;
            // Text with '&' is painted here, as it is: the inner grid would take '&' as a mnemonic prefix and drop it.
            bool ampersand = !markup && cell.Text != null && cell.Text.Contains("&");
            if (!(indent || command || markup || hidden || children || ampersand)) return;

            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            var g = e.Graphics;
            var r = e.CellBounds;
            using (var back = new SolidBrush(selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor)) g.FillRectangle(back, r);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            var saved = g.Save();
            g.SetClip(Rectangle.Intersect(r, e.ClipBounds));
            Color fore = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            Font font = e.CellStyle.Font ?? dgv.Font;
            int x = r.X;
            if (indent)
            {
                x = r.X + IndentWidth(row);
                if (row.children.Count > 0)
                {
                    var box = new Rectangle(r.X + row.level * IndentStep + 3, r.Y + (r.Height - 9) / 2, 9, 9);
                    using (var pen = new Pen(SystemColors.ControlDark))
                    {
                        g.FillRectangle(SystemBrushes.Window, box);
                        g.DrawRectangle(pen, box);
                        g.DrawLine(pen, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                        if (!row.IsExpanded) g.DrawLine(pen, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                    }
                }
            }
            if (command)
            {
                var button = ((GridCommandCellElement)cell).CommandButton;
                if (string.IsNullOrEmpty(button.Text) && !string.IsNullOrEmpty(cell.Text)) button.Text = cell.Text;
                button.Paint(g, Rectangle.Inflate(r, -2, -2), font, fore);
            }
            else
            {
                var tr = new Rectangle(x + 2, r.Y, Math.Max(0, r.Right - x - 4), r.Height);
                if (!hidden)
                {
                    if (markup) Markup.Draw(g, cell.Text, font, fore, tr, col.TextAlignment);
                    else TextRenderer.DrawText(g, cell.Text, font, tr, fore, Markup.Flags(col.TextAlignment) | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
                        | (col.WrapText || autoSizeRows ? 0 : TextFormatFlags.SingleLine));
                }
                int cx = x;
                foreach (var child in cell.Children)
                {
                    if (!(child is RadButtonElement b) || !b.IsShown) continue;
                    var bf = b.HasFont ? b.Font : font;
                    int w = b.AutoSize || b.Size.Width <= 0 ? TextRenderer.MeasureText(b.Text, bf).Width + 8 : b.Size.Width;
                    int h = b.AutoSize || b.Size.Height <= 0 ? bf.Height + 4 : b.Size.Height;
                    h = Math.Min(h, r.Height - 2);
                    int y = b.Location.Y > 0 ? r.Y + b.Location.Y : r.Y + (r.Height - h) / 2;
                    var br = new Rectangle(cx + b.Location.X, y, Math.Max(0, Math.Min(w, r.Right - cx)), h);
                    b.Paint(g, br, bf, fore);
                    cx = br.Right + 2;
                }
            }
            g.Restore(saved);
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
            e.Handled = true;
        }

        // ---------------------------------------------------------------- header cells and hosted controls

        private void FormatHeaders()
        {
            formatting++;
            try
            {
                foreach (var col in visibleColumns.ToArray())
                {
                    var h = HeaderCell(col);
                    h.Text = col.HeaderText;
                    ViewCellFormatting?.Invoke(this, new CellFormattingEventArgs(h, col, headerRow, -1));
                }
            }
            finally { formatting--; }
            SyncHosted();
        }

        private void SyncHosted()
        {
            var want = new Dictionary<Control, RadHostItem>();
            foreach (var col in visibleColumns)
                foreach (var child in HeaderCell(col).Children)
                    if (child is RadHostItem hi && hi.HostedControl != null) want[hi.HostedControl] = hi;
            foreach (var c in hosted.ToArray())
            {
                if (want.ContainsKey(c)) continue;
                hosted.Remove(c);
                hostItems.Remove(c);
                hostWidths.Remove(c);
                dgv.Controls.Remove(c);
                c.Dispose();
            }
            foreach (var pair in want)
            {
                hostItems[pair.Key] = pair.Value;
                if (hosted.Contains(pair.Key)) continue;
                hosted.Add(pair.Key);
                hostWidths[pair.Key] = pair.Key.Width;
                dgv.Controls.Add(pair.Key);
            }
            PositionHosted();
        }

        private void PositionHosted()
        {
            foreach (var c in hosted)
            {
                var item = hostItems[c];
                var h = item.Parent as GridHeaderCellElement;
                if (h?.ColumnInfo == null || h.ColumnInfo.Dgv.Index < 0) { c.Visible = false; continue; }
                var rect = dgv.GetCellDisplayRectangle(h.ColumnInfo.Dgv.Index, -1, false);
                c.Visible = rect.Width > 0 && item.IsShown;
                if (!c.Visible) continue;
                c.Location = new Point(rect.X + (int)item.PositionOffset.Width, rect.Y + (int)item.PositionOffset.Height);
                c.Width = Math.Max(10, Math.Min(hostWidths[c], rect.Width - (int)item.PositionOffset.Width));
                c.BringToFront();
            }
        }

        // ---------------------------------------------------------------- current row, clicks, mouse

        private void OnCurrentCellChanged(object sender, EventArgs e)
        {
            if (!dgv.IsCurrentCellInEditMode) ForgetEditor();
            if (syncing) return;
            var cell = dgv.CurrentCell;
            if (cell != null && ColumnOf(cell.ColumnIndex) is GridViewColumn c) currentColumn = c;
            SetCurrent(cell != null && cell.RowIndex >= 0 && cell.RowIndex < visible.Count ? visible[cell.RowIndex] : null);
        }

        private GridViewCellEventArgs CellArgs(int rowIndex, int columnIndex, out GridCellElement element)
        {
            element = null;
            var row = rowIndex >= 0 && rowIndex < visible.Count ? visible[rowIndex] : null;
            var col = ColumnOf(columnIndex);
            if (row == null || col == null) return null;
            element = CellElement(row, col);
            return new GridViewCellEventArgs(row, col, row.GetValue(col));
        }

        private void OnCellClick(object sender, DataGridViewCellEventArgs e)
        {
            GridCellElement element;
            var a = CellArgs(e.RowIndex, e.ColumnIndex, out element);
            if (a == null) return;
            currentColumn = a.Column;
            CellClick?.Invoke(this, a);
            if (element is GridCommandCellElement cmd && cmd.CommandButton.IsShown) CommandCellClick?.Invoke(cmd, a);
        }

        private void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            GridCellElement element;
            var a = CellArgs(e.RowIndex, e.ColumnIndex, out element);
            if (a != null) CellDoubleClick?.Invoke(this, a);
        }

        private void OnCellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!Hierarchical || e.Button != MouseButtons.Left || e.RowIndex < 0 || e.RowIndex >= visible.Count) return;
            if (ColumnOf(e.ColumnIndex) != FirstVisibleColumn) return;
            var row = visible[e.RowIndex];
            int gx = row.level * IndentStep;
            if (row.children.Count > 0 && e.X >= gx && e.X < gx + IndentStep) row.IsExpanded = !row.IsExpanded;
        }

        private void OnCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != hotRow)
            {
                int old = hotRow;
                hotRow = e.RowIndex;
                if (old >= 0 && old < dgv.RowCount) dgv.InvalidateRow(old);
                if (hotRow >= 0 && hotRow < dgv.RowCount) dgv.InvalidateRow(hotRow);
            }
            GridCellElement element;
            var a = CellArgs(e.RowIndex, e.ColumnIndex, out element);
            if (a != null)
            {
                element.RaiseMouseEnter(EventArgs.Empty);
                (element as GridCommandCellElement)?.CommandButton.RaiseMouseEnter(EventArgs.Empty);
            }
            tipCell = new Point(e.ColumnIndex, e.RowIndex);
            tipTimer.Stop();
            if (e.ColumnIndex >= 0) tipTimer.Start();
        }

        private void OnCellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            GridCellElement element;
            var a = CellArgs(e.RowIndex, e.ColumnIndex, out element);
            if (a != null)
            {
                element.RaiseMouseLeave(EventArgs.Empty);
                (element as GridCommandCellElement)?.CommandButton.RaiseMouseLeave(EventArgs.Empty);
            }
            tipTimer.Stop();
            if (Behavior.HasToolTip) Behavior.ToolTip.Hide(dgv);
        }

        private void OnTipTimer(object sender, EventArgs e)
        {
            tipTimer.Stop();
            var col = ColumnOf(tipCell.X);
            if (col == null) return;
            RadItem element;
            string text;
            if (tipCell.Y == -1)
            {
                element = HeaderCell(col);
                text = element.ToolTipText;
            }
            else if (tipCell.Y >= 0 && tipCell.Y < visible.Count)
            {
                var cell = CellElement(visible[tipCell.Y], col);
                element = cell;
                text = cell is GridCommandCellElement cmd ? cmd.CommandButton.ToolTipText : cell.ToolTipText;
            }
            else return;
            ShowTip(dgv, element, element, text, dgv.PointToClient(Cursor.Position));
        }

        private RadElement ChildAt(Point p, out GridCellElement cellElement)
        {
            cellElement = null;
            var hit = dgv.HitTest(p.X, p.Y);
            if (hit.Type == DataGridViewHitTestType.ColumnHeader && ColumnOf(hit.ColumnIndex) is GridViewColumn hc)
            {
                cellElement = HeaderCell(hc);
                return null;
            }
            if (hit.Type != DataGridViewHitTestType.Cell || hit.RowIndex >= visible.Count) return null;
            var col = ColumnOf(hit.ColumnIndex);
            if (col == null) return null;
            cellElement = CellElement(visible[hit.RowIndex], col);
            for (int i = cellElement.Children.Count - 1; i >= 0; i--)
            {
                var c = cellElement.Children[i];
                if (c is RadButtonElement && c.IsShown && c.Bounds.Contains(p) && !(cellElement is GridCommandCellElement)) return c;
            }
            return null;
        }

        internal override RadElement ElementAt(Point p)
        {
            GridCellElement cell;
            var child = ChildAt(p, out cell);
            return child ?? cell;
        }

        private void Hover(RadElement element)
        {
            if (element == hoverElement) return;
            hoverElement?.RaiseMouseLeave(EventArgs.Empty);
            hoverElement = element;
            if (element == null) return;
            element.RaiseMouseEnter(EventArgs.Empty);
            element.RaiseMouseHover(EventArgs.Empty);
        }

        private void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            GridCellElement cell;
            Hover(ChildAt(e.Location, out cell));
        }

        private void OnGridMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            GridCellElement cell;
            ChildAt(e.Location, out cell)?.RaiseClick(EventArgs.Empty);
        }

        private void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) { SyncColumnOrder(); return; }
            if (e.Button != MouseButtons.Right) return;
            var hit = dgv.HitTest(e.X, e.Y);
            IContextMenuProvider provider;
            if (hit.Type == DataGridViewHitTestType.Cell && hit.RowIndex < visible.Count && ColumnOf(hit.ColumnIndex) is GridViewColumn col)
            {
                if (!MasterTemplate.AllowCellContextMenu) return;
                currentColumn = col;
                CurrentRow = visible[hit.RowIndex];
                provider = CellElement(visible[hit.RowIndex], col);
            }
            else if (hit.Type == DataGridViewHitTestType.ColumnHeader && ColumnOf(hit.ColumnIndex) is GridViewColumn hcol)
            {
                if (!MasterTemplate.AllowColumnHeaderContextMenu) return;
                provider = HeaderCell(hcol);
            }
            else return;
            var a = new ContextMenuOpeningEventArgs(provider);
            ContextMenuOpening?.Invoke(this, a);
            if (!a.Cancel && a.ContextMenu != null) a.ContextMenu.Show(dgv, e.Location);
        }

        // After the user drags a column: the same move in Columns, unless a handler refuses it.
        private void SyncColumnOrder()
        {
            if (!dgv.AllowUserToOrderColumns || Columns.Count < 2) return;
            var shown = dgv.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Select(c => c.Tag as GridViewColumn).ToList();
            for (int i = 0; i < Columns.Count && i < shown.Count; i++)
            {
                if (shown[i] == Columns[i]) continue;
                int oldIndex = Columns.IndexOf(shown[i]), newIndex = i;
                var trial = Enumerable.Range(0, Columns.Count).Select(k => (GridViewColumn)Columns[k]).ToList();
                trial.RemoveAt(oldIndex);
                trial.Insert(newIndex, shown[i]);
                if (!trial.SequenceEqual(shown))
                {
                    oldIndex = i;
                    newIndex = shown.IndexOf(Columns[i]);
                }
                if (!Columns.Move(oldIndex, newIndex)) SyncColumns();
                return;
            }
        }

        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            var col = ColumnOf(e.ColumnIndex);
            if (col == null || !MasterTemplate.EnableSorting || !col.AllowSort) return;
            var sorts = MasterTemplate.SortDescriptors;
            var d = sorts.FirstOrDefault(x => x.PropertyName == col.Name);
            sorts.Clear();
            if (d == null) sorts.Add(col.Name, ListSortDirection.Ascending);
            else if (d.Direction == ListSortDirection.Ascending) sorts.Add(col.Name, ListSortDirection.Descending);
            SyncNow();
        }

        // ---------------------------------------------------------------- editing

        // The editor for the current cell, asked for once through EditorRequired (the DataGridView
        // may want its type before or after CellBeginEdit).
        internal BaseInputEditor EditorFor(int rowIndex, int columnIndex)
        {
            var cur = dgv.CurrentCell;
            if (cur == null || rowIndex >= 0 && cur.RowIndex != rowIndex || cur.ColumnIndex != columnIndex) return activeEditor;
            rowIndex = cur.RowIndex;
            if (editorCell.X == columnIndex && editorCell.Y == rowIndex && cellEditor != null) return cellEditor;
            editorCell = new Point(columnIndex, rowIndex);
            var col = ColumnOf(columnIndex);
            if (col == null || col is GridViewCheckBoxColumn || col is GridViewCommandColumn) return cellEditor = null;
            var a = new EditorRequiredEventArgs(typeof(GridTextBoxEditor));
            EditorRequired?.Invoke(this, a);
            var editor = a.Editor as BaseInputEditor;
            if (editor == null && a.Editor == null && a.EditorType != null && typeof(BaseInputEditor).IsAssignableFrom(a.EditorType))
                editor = (BaseInputEditor)Activator.CreateInstance(a.EditorType, true);
            return cellEditor = editor ?? new GridTextBoxEditor();
        }

        private void ForgetEditor()
        {
            activeEditor = cellEditor = null;
            editorCell = new Point(-1, -1);
        }

        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            activeEditor = null;
            var col = ColumnOf(e.ColumnIndex);
            var row = RowAt(e.RowIndex);
            if (col == null || col is GridViewCommandColumn || row != null && row.Cells.For(col).ReadOnly) { e.Cancel = true; ForgetEditor(); return; }
            activeEditor = EditorFor(e.RowIndex, e.ColumnIndex);
            var c = new GridViewCellCancelEventArgs(row, col);
            CellBeginEdit?.Invoke(this, c);
            if (c.Cancel) { e.Cancel = true; ForgetEditor(); }
        }

        internal void AttachEditor(Control control, int rowIndex, int columnIndex)
        {
            var col = ColumnOf(columnIndex);
            var row = RowAt(rowIndex);
            if (control is TextBox box && col is GridViewTextBoxColumn t)
            {
                box.Multiline = t.Multiline;
                box.AcceptsReturn = t.AcceptsReturn;
                box.AcceptsTab = t.AcceptsTab;
            }
            activeEditor?.Attach(control, row?.GetValue(col));
        }

        private void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (activeEditor == null || dgv.EditingControl == null) return;
            e.Value = activeEditor.Read(dgv.EditingControl);
            e.ParsingApplied = true;
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            var col = ColumnOf(e.ColumnIndex);
            if (col == null) return;
            if (e.RowIndex == visible.Count && pendingRow == null) OnNewRowNeeded(this, null);
            var row = RowAt(e.RowIndex);
            if (row == null) return;
            try { row.SetValue(col, e.Value); }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException || ex is DataException)
            {
                return;
            }
            CellValueChanged?.Invoke(this, new GridViewCellEventArgs(row, col, row.GetValue(col)));
        }

        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            var col = ColumnOf(e.ColumnIndex);
            var row = RowAt(e.RowIndex);
            ForgetEditor();
            if (col != null) CellEndEdit?.Invoke(this, new GridViewCellEventArgs(row, col, row?.GetValue(col)));
        }

        private void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The inner grid's own deletion is always cancelled, and only items that are
            // DataRowView objects are deleted, by DataRowView.Delete. The uncommitted new row is
            // never deleted this way. Items of other bound lists stay in place, whereas Telerik
            // removes the row from any list that allows removal.
            e.Cancel = true;
            var row = RowAt(e.Row.Index);
            if (row?.item is DataRowView drv && row != pendingRow) drv.Delete();
        }

        private void OnNewRowNeeded(object sender, DataGridViewRowEventArgs e)
        {
            if (boundList == null || pendingRow != null) return;
            adding = true;
            try { pendingNew = boundList.AddNew() as DataRowView; }
            finally { adding = false; }
            pendingRow = new GridViewHierarchyRowInfo(this, pendingNew) { visibleIndex = visible.Count };
        }

        private void OnRowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (pendingRow == null || e.RowIndex != visible.Count) return;
            if (IsHandleCreated) BeginInvoke(new Action(CommitNewRow));
            else CommitNewRow();
        }

        // Mono's DataGridView leaves a row without validating it, and passes through the new row on its way to the next
        // cell of the same row: the new row is committed once the current cell has left it.
        private void OnRowLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (pendingRow != null && IsHandleCreated) BeginInvoke(new Action(() => { if (dgv.CurrentCellAddress.Y != visible.Count) OnRowValidated(sender, e); }));
        }

        private void CommitNewRow()
        {
            var row = pendingRow;
            var drv = pendingNew;
            if (row == null) return;
            pendingRow = null;
            pendingNew = null;
            if (drv == null) return;
            adding = true;
            try { drv.EndEdit(); }
            catch (Exception ex) when (ex is DataException || ex is ArgumentException)
            {
                drv.CancelEdit();
                return;
            }
            finally { adding = false; }
            byKey[drv.Row] = row;
            dirty = true;
            Build();
            SetCurrent(row);
            ViewChanged();
            UserAddedRow?.Invoke(this, new GridViewRowEventArgs(row));
        }

        private void OnCancelRowEdit(object sender, QuestionEventArgs e)
        {
            if (pendingNew == null) return;
            adding = true;
            try { pendingNew.CancelEdit(); }
            finally { adding = false; }
            pendingNew = null;
            pendingRow = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (boundList != null) boundList.ListChanged -= OnListChanged;
                tipTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private sealed class GridHost : DataGridView
        {
            internal GridHost() { DoubleBuffered = true; }
        }
    }
}
