// Stand-in for Telerik UI for WinForms: list items and their binding, RadDropDownList, RadListControl,
// the old RadComboBoxElement, editor base elements and RadMultiColumnComboBox, written for this
// project's calls over System.Windows.Forms (ComboBox, ListBox).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    public class PositionChangedEventArgs : EventArgs
    {
        internal PositionChangedEventArgs() { }
    }

    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);
}

namespace Telerik.WinControls.UI
{
    public class RadListDataItem
    {
        private string text;
        private bool hasText;
        private object value;
        private bool hasValue;
        internal ListCore Owner;

        public RadListDataItem() { }
        public RadListDataItem(string text) { Text = text; }
        public RadListDataItem(string text, object value) : this(text) { this.value = value; hasValue = true; }

        public object DataBoundItem { get; internal set; }
        public object Tag { get; set; }
        public bool TextWrap { get; set; }

        public string Text
        {
            get => hasText ? text : Owner?.TextOf(this) ?? DataBoundItem?.ToString() ?? string.Empty;
            set { text = value ?? string.Empty; hasText = true; Owner?.Refresh(this); }
        }

        public object Value => hasValue ? value : Owner != null ? Owner.ValueOf(this) : DataBoundItem ?? Text;

        public bool Selected
        {
            get => Owner != null && Owner.SelectedItem == this;
            set { if (value && Owner != null) Owner.SelectedIndex = Owner.Items.IndexOf(this); }
        }

        public override string ToString() => Text;
    }

    public class RadListDataItemCollection
    {
        private readonly List<RadListDataItem> items = new List<RadListDataItem>();
        private readonly ListCore core;

        internal RadListDataItemCollection(ListCore core) { this.core = core; }

        public int Count => items.Count;
        public RadListDataItem this[int index] => items[index];

        public RadListDataItem Add(string text)
        {
            var item = new RadListDataItem(text);
            Add(item);
            return item;
        }

        public void Add(RadListDataItem item) => Insert(items.Count, item);

        public void Insert(int index, RadListDataItem item)
        {
            item.Owner = core;
            items.Insert(index, item);
            core.View.Insert(index, item);
        }

        public void Clear()
        {
            foreach (var i in items) i.Owner = null;
            items.Clear();
            core.View.Clear();
        }

        internal int IndexOf(RadListDataItem item) => items.IndexOf(item);
    }

    // The items, binding and selection behind a drop-down list, a list control or a combo element;
    // View is the item list of the WinForms control that shows them.
    internal sealed class ListCore
    {
        private object dataSource;
        private IBindingList boundList;
        private string displayMember = string.Empty, valueMember = string.Empty;
        private Func<int> getIndex;
        private Action<int> setIndex;
        private int detachedIndex = -1;

        internal ListCore()
        {
            Items = new RadListDataItemCollection(this);
            View = new ArrayList();
            getIndex = () => detachedIndex;
            setIndex = i => { detachedIndex = i; Changed?.Invoke(); };
        }

        internal RadListDataItemCollection Items { get; }
        internal IList View { get; private set; }
        internal event Action Changed;

        internal void Attach(IList view, Func<int> get, Action<int> set)
        {
            int index = getIndex();
            View = view;
            getIndex = get;
            setIndex = set;
            view.Clear();
            for (int i = 0; i < Items.Count; i++) view.Add(Items[i]);
            if (index >= 0 && index < Items.Count) set(index);
        }

        internal void RaiseChanged() => Changed?.Invoke();

        internal object DataSource
        {
            get => dataSource;
            set
            {
                if (boundList != null) boundList.ListChanged -= OnListChanged;
                dataSource = value;
                boundList = (value is IListSource ls ? ls.GetList() : value) as IBindingList;
                if (boundList != null) boundList.ListChanged += OnListChanged;
                Rebind(null);
            }
        }

        internal string DisplayMember
        {
            get => displayMember;
            set { displayMember = value ?? string.Empty; for (int i = 0; i < Items.Count; i++) Refresh(Items[i]); }
        }

        internal string ValueMember
        {
            get => valueMember;
            set => valueMember = value ?? string.Empty;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { if (e.NewIndex >= 0 && e.NewIndex < Items.Count) Refresh(Items[e.NewIndex]); return; }
            Rebind(SelectedValue);
        }

        private void Rebind(object keep)
        {
            Items.Clear();
            IEnumerable list = dataSource is IListSource ls ? ls.GetList() : dataSource is string ? null : dataSource as IEnumerable;
            if (list == null) { SelectedIndex = -1; return; }
            foreach (var o in list) Items.Add(new RadListDataItem { DataBoundItem = o });
            if (keep != null) SelectedValue = keep;
            if (SelectedIndex < 0) SelectedIndex = Items.Count > 0 ? 0 : -1;
        }

        internal void Refresh(RadListDataItem item)
        {
            int i = Items.IndexOf(item);
            if (i >= 0 && i < View.Count) View[i] = item;
        }

        private static object Member(object o, string member)
        {
            if (o == null || string.IsNullOrEmpty(member)) return o;
            var p = TypeDescriptor.GetProperties(o).Find(member, true);
            return p != null ? p.GetValue(o) : null;
        }

        internal string TextOf(RadListDataItem item)
        {
            if (item.DataBoundItem == null) return null;
            var v = Member(item.DataBoundItem, displayMember);
            return v == null || v is DBNull ? string.Empty : v.ToString();
        }

        internal object ValueOf(RadListDataItem item)
        {
            if (item.DataBoundItem == null) return item.Text;
            return string.IsNullOrEmpty(valueMember) ? Member(item.DataBoundItem, displayMember) : Member(item.DataBoundItem, valueMember);
        }

        internal int SelectedIndex
        {
            get => getIndex();
            set
            {
                if (value < -1 || value >= Items.Count) throw new ArgumentOutOfRangeException(nameof(value));
                if (getIndex() != value) setIndex(value);
            }
        }

        internal RadListDataItem SelectedItem
        {
            get { int i = getIndex(); return i >= 0 && i < Items.Count ? Items[i] : null; }
        }

        internal object SelectedValue
        {
            get => SelectedItem?.Value;
            set => SelectedIndex = Find(value);
        }

        internal int Find(object value)
        {
            if (value == null || value is DBNull) return -1;
            for (int i = 0; i < Items.Count; i++)
                if (Same(Items[i].Value, value)) return i;
            return -1;
        }

        private static bool Same(object a, object b) =>
            Equals(a, b) || a != null && b != null && string.Equals(Convert.ToString(a), Convert.ToString(b), StringComparison.Ordinal);
    }

    public class EditorBaseElement : LightVisualElement
    {
        public RadElement EditorElement { get; set; }
        public IEditorManager EditorManager { get; set; }
        public bool Focusable { get; set; } = true;
        public object Value { get; set; }
        public object MinValue { get; set; }
        public object MaxValue { get; set; }
        public object NullValue { get; set; }
        public object DefaultValue { get; set; }
    }

    public interface IEditorManager { }

    public class PopupEditorBaseElement : EditorBaseElement
    {
        public int OwnerOffset { get; set; }
    }

    public class RadDropDownListElement : PopupEditorBaseElement
    {
        private RadDropDownStyle style = RadDropDownStyle.DropDownList;
        internal readonly ListCore Core = new ListCore();
        internal ComboBox Combo;

        internal RadDropDownListElement() { }

        public object DataSource { get => Core.DataSource; set => Core.DataSource = value; }
        public string DisplayMember { get => Core.DisplayMember; set => Core.DisplayMember = value; }
        internal string ValueMember { get => Core.ValueMember; set => Core.ValueMember = value; }

        public RadDropDownStyle DropDownStyle
        {
            get => style;
            set { style = value; ApplyStyle(); }
        }

        // Shows the items in combo and follows its selection.
        internal void Bind(ComboBox combo)
        {
            Combo = combo;
            ApplyStyle();
            Core.Attach(combo.Items, () => combo.SelectedIndex, i => combo.SelectedIndex = i);
        }

        private void ApplyStyle()
        {
            if (Combo != null) Combo.DropDownStyle = style == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
    }

    public class RadDropDownListEditorElement : RadDropDownListElement
    {
        internal RadDropDownListEditorElement() { }
    }

    public class RadListVisualItem : LightVisualElement
    {
        internal RadListVisualItem(RadListDataItem data) { Data = data; Text = data?.Text; }
        public RadListDataItem Data { get; }
    }

    public class RadDropDownList : RadEditorControl
    {
        private readonly ComboBox combo = new ComboBox();
        private readonly RadDropDownListElement element = new RadDropDownListElement();

        public RadDropDownList()
        {
            RootElement.Children.Add(element);
            element.Bind(combo);
            Host(combo);
            combo.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs());
            combo.TextChanged += (s, e) => OnTextChanged(e);
        }

        public event PositionChangedEventHandler SelectedIndexChanged;

        public object DataSource { get => element.DataSource; set => element.DataSource = value; }
        public string DisplayMember { get => element.DisplayMember; set => element.DisplayMember = value; }
        public string ValueMember { get => element.ValueMember; set => element.ValueMember = value; }
        public RadListDataItemCollection Items => element.Core.Items;
        public int SelectedIndex { get => element.Core.SelectedIndex; set => element.Core.SelectedIndex = value; }
        public RadListDataItem SelectedItem => element.Core.SelectedItem;
        public object SelectedValue { get => element.Core.SelectedValue; set => element.Core.SelectedValue = value; }
        public RadDropDownStyle DropDownStyle { get => element.DropDownStyle; set => element.DropDownStyle = value; }
        /// <summary>
        /// Only stored; nothing here reads it, while in Telerik it turns the drop-down's opening
        /// animation on or off.
        /// </summary>
        public bool DropDownAnimationEnabled { get; set; }
        /// <summary>
        /// Only stored; no image is ever drawn in the editor area here, while Telerik shows the
        /// selected item's image there when this is true.
        /// </summary>
        public bool ShowImageInEditorArea { get; set; }

        public override string Text
        {
            get => combo.Text;
            set
            {
                if (combo.DropDownStyle == ComboBoxStyle.DropDownList) { int i = combo.FindStringExact(value); if (i >= 0) combo.SelectedIndex = i; }
                else combo.Text = value;
            }
        }

        protected override Size DefaultSize => new Size(125, 20);

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, combo.PreferredHeight, specified);
        }

        internal override RadItem TipItem => new RadListVisualItem(SelectedItem);
    }

    public class RadListControl : RadControl
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly ListCore core = new ListCore();

        public RadListControl()
        {
            core.Attach(list.Items, () => list.SelectedIndex, i => list.SelectedIndex = i);
            Controls.Add(list);
            Forward(list);
            list.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs());
            list.MouseHover += (s, e) =>
            {
                var p = list.PointToClient(Cursor.Position);
                int i = list.IndexFromPoint(p);
                if (i >= 0 && i < core.Items.Count)
                {
                    var vi = new RadListVisualItem(core.Items[i]);
                    ShowTip(list, vi, vi, null, p);
                }
            };
        }

        public event PositionChangedEventHandler SelectedIndexChanged;

        public RadListDataItemCollection Items => core.Items;
        public RadListDataItem SelectedItem => core.SelectedItem;
        /// <summary>
        /// Only stored; nothing here sorts the items, while Telerik uses this setting when it sorts
        /// the list.
        /// </summary>
        public bool CaseSensitiveSort { get; set; }
        public int ItemHeight { get => list.ItemHeight; set => list.ItemHeight = Math.Max(1, Math.Min(255, value)); }

        protected override Size DefaultSize => new Size(120, 95);
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); list.Focus(); }
    }

    // The old combo element of RadMenuComboItem.
    public class RadComboBoxElement : PopupEditorBaseElement, ISupportInitialize
    {
        private readonly ListCore core = new ListCore();
        private ComboBox combo;
        private RadDropDownStyle style = RadDropDownStyle.DropDown;

        internal RadComboBoxElement()
        {
            core.Changed += () => SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectedIndexChanged;

        public object DataSource { get => core.DataSource; set => core.DataSource = value; }
        public string DisplayMember { get => core.DisplayMember; set => core.DisplayMember = value; }
        public string ValueMember { get => core.ValueMember; set => core.ValueMember = value; }
        public object SelectedValue { get => core.SelectedValue; set => core.SelectedValue = value; }
        /// <summary>
        /// These two are only stored and never drawn, while Telerik uses them for the arrow
        /// button's smallest width and for the color of the null text.
        /// </summary>
        public int ArrowButtonMinWidth { get; set; }
        public Color NullTextColor { get; set; }

        public RadDropDownStyle DropDownStyle
        {
            get => style;
            set
            {
                style = value;
                if (combo != null) combo.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        internal void Bind(ComboBox c)
        {
            combo = c;
            core.Attach(c.Items, () => c.SelectedIndex, i => c.SelectedIndex = i);
            c.SelectedIndexChanged += (s, e) => core.RaiseChanged();
            DropDownStyle = style;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadMultiColumnComboBox : RadEditorControl
    {
        private readonly TextBox box = new TextBox { ReadOnly = true };
        private readonly Button arrow = new Button { Dock = DockStyle.Right, Width = 18, Text = "\u25BE", FlatStyle = FlatStyle.Flat, TabStop = false };
        private ToolStripDropDown popup;

        public RadMultiColumnComboBox()
        {
            EditorControl = new RadGridView();
            Controls.Add(arrow);
            Host(box);
            box.BringToFront();
            arrow.Click += (s, e) => ShowPopup();
            // Here only a double-click picks a row, and the text always comes from the row's first
            // cell. Telerik's control picks a row by ordinary selection and shows the
            // DisplayMember column.
            EditorControl.CellDoubleClick += (s, e) =>
            {
                if (e.Row != null && e.Row.Cells.Count > 0)
                {
                    var v = e.Row.Cells[0].Value;
                    box.Text = v == null || v is DBNull ? string.Empty : v.ToString();
                    OnTextChanged(EventArgs.Empty);
                }
                popup?.Close();
            };
        }

        public RadGridView EditorControl { get; }

        public override string Text { get => box.Text; set => box.Text = value; }

        protected override Size DefaultSize => new Size(125, 20);

        private void ShowPopup()
        {
            if (popup == null)
            {
                var host = new ToolStripControlHost(EditorControl) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
                popup = new ToolStripDropDown { Padding = Padding.Empty };
                popup.Items.Add(host);
            }
            var size = new Size(Math.Max(Width, EditorControl.Width), Math.Max(100, EditorControl.Height));
            popup.Items[0].Size = size;
            popup.Show(this, new Point(0, Height));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) popup?.Dispose();
            base.Dispose(disposing);
        }
    }
}
