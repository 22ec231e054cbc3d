// Stand-in for Telerik UI for WinForms: the visual elements of RadGridView (table, row and cell
// elements handed to the formatting events) and its cell editors, written for this project's calls
// over DataGridView editing controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RowsContainerElement : LightVisualElement { }

    public class ScrollViewElement<T> : LightVisualElement where T : RadElement
    {
        public RadScrollBarElement VScrollBar { get; } = new RadScrollBarElement();
    }

    public class VirtualizedScrollPanel<TItem, TElement> : ScrollViewElement<RowsContainerElement> where TElement : RadElement { }

    public class GridTableElement : VirtualizedScrollPanel<GridViewRowInfo, GridRowElement>
    {
        private readonly RadGridView grid;

        internal GridTableElement(RadGridView grid)
        {
            this.grid = grid;
            VScrollBar.getValue = () => grid.VerticalOffset;
            VScrollBar.setValue = v => grid.VerticalOffset = v;
        }

        public event EventHandler LayoutUpdated;

        public bool ShowSelfReferenceLines { get; set; }

        public int TableHeaderHeight
        {
            get => grid.HeaderHeight;
            set => grid.HeaderHeight = value;
        }

        public void ScrollToColumn(int columnIndex) => grid.ScrollToColumn(columnIndex);
        public void ScrollToRow(GridViewRowInfo row) => grid.ScrollToRow(row);
        /// <summary>
        /// Update ignores both the action and the rows. It calls UpdateView on the grid the same
        /// way for every action, whereas Telerik's table element updates the view according to the
        /// action it is given.
        /// </summary>
        public void Update(GridUINotifyAction action, params GridViewRowInfo[] rows) => grid.UpdateView();

        internal void RaiseLayoutUpdated() => LayoutUpdated?.Invoke(this, EventArgs.Empty);
    }

    public class GridRowElement : LightVisualElement
    {
        public enum RowVisualStates { None, Selected, Current, HotTracking, EditingRow, Open, CurrentRow = Current, SelectedRow = Selected }

        private readonly Dictionary<GridViewColumn, GridCellElement> cells = new Dictionary<GridViewColumn, GridCellElement>();
        private int layoutVersion = -1;

        internal GridRowElement(GridViewRowInfo row, GridTableElement table)
        {
            RowInfo = row;
            Parent = table;
        }

        public GridViewRowInfo RowInfo { get; }

        public RowVisualStates RowVisualState => RowInfo?.grid?.VisualStateOf(RowInfo) ?? RowVisualStates.None;

        internal GridCellElement CellFor(GridViewColumn column)
        {
            GridCellElement cell;
            if (!cells.TryGetValue(column, out cell))
            {
                cell = RowInfo == null ? new GridHeaderCellElement()
                    : column is GridViewCommandColumn ? new GridCommandCellElement()
                    : (GridCellElement)new GridDataCellElement();
                cell.ColumnInfo = column;
                cell.RowElement = this;
                cells[column] = cell;
            }
            return cell;
        }

        // Keeps Children equal to the cells of the visible columns, in their order.
        internal void SyncChildren(List<GridViewColumn> visibleColumns, int version)
        {
            if (layoutVersion == version) return;
            layoutVersion = version;
            Children.Clear();
            foreach (var c in visibleColumns) Children.Add(CellFor(c));
        }
    }

    public class GridCellElement : LightVisualElement, IContextMenuProvider
    {
        internal GridCellElement() { }

        public GridViewColumn ColumnInfo { get; internal set; }
        public GridRowElement RowElement { get; internal set; }
        public int ColumnIndex => ColumnInfo?.Index ?? -1;
        public GridViewRowInfo RowInfo => RowElement?.RowInfo;
        public GridTableElement TableElement => RowElement?.Parent as GridTableElement;

        public object Value
        {
            get => RowInfo != null ? RowInfo.GetValue(ColumnInfo) : ColumnInfo?.HeaderText;
            set { if (RowInfo != null) RowInfo.SetValue(ColumnInfo, value); }
        }
    }

    public class GridVirtualizedCellElement : GridCellElement
    {
        internal GridVirtualizedCellElement() { }
    }

    public class GridDataCellElement : GridVirtualizedCellElement
    {
        internal GridDataCellElement() { }
        internal StackLayoutElement Indent;
    }

    public class GridCommandCellElement : GridDataCellElement
    {
        internal GridCommandCellElement()
        {
            CommandButton = new RadButtonElement();
            Children.Add(CommandButton);
        }

        public RadButtonElement CommandButton { get; }
    }

    public class GridHeaderCellElement : GridVirtualizedCellElement
    {
        internal GridHeaderCellElement()
        {
            Children.Add(new LightVisualElement());
            Children.Add(new LightVisualElement());
        }
    }

    /// <summary>
    /// This interface declares only Value. Telerik's IInputEditor also declares members such as
    /// BeginEdit, EndEdit and Validate, which none of the editors here have.
    /// </summary>
    public interface IInputEditor
    {
        object Value { get; set; }
    }

    public class BaseInputEditor : IInputEditor
    {
        private RadElement element;

        public RadElement EditorElement => element ?? (element = CreateEditorElement());
        public virtual object Value { get; set; }

        protected virtual RadElement CreateEditorElement() => new LightVisualElement();

        internal virtual Type ControlType => typeof(DataGridViewTextBoxEditingControl);
        internal virtual void Attach(Control control, object value) { }
        internal virtual object Read(Control control) => control.Text;
    }

    public class BaseGridEditor : BaseInputEditor { }

    internal sealed class GridTextBoxEditor : BaseGridEditor { }

    public class GridSpinEditor : BaseGridEditor
    {
        public decimal MinValue { get; set; } = decimal.MinValue;
        public decimal MaxValue { get; set; } = decimal.MaxValue;
        public int DecimalPlaces { get; set; }

        internal override Type ControlType => typeof(SpinEditingControl);

        internal override void Attach(Control control, object value)
        {
            var spin = (NumericUpDown)control;
            spin.Minimum = MinValue;
            spin.Maximum = MaxValue;
            spin.DecimalPlaces = DecimalPlaces;
            decimal d;
            spin.Value = decimal.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out d)
                ? Math.Max(MinValue, Math.Min(MaxValue, d)) : Math.Max(MinValue, Math.Min(MaxValue, 0m));
            Value = spin.Value;
        }

        internal override object Read(Control control) => Value = ((NumericUpDown)control).Value;
    }

    public class RadDateTimeEditor : BaseGridEditor
    {
        public string CustomFormat { get; set; }

        internal override Type ControlType => typeof(DateEditingControl);

        internal override void Attach(Control control, object value)
        {
            var picker = (DateTimePicker)control;
            picker.Format = string.IsNullOrEmpty(CustomFormat) ? DateTimePickerFormat.Short : DateTimePickerFormat.Custom;
            picker.CustomFormat = CustomFormat;
            DateTime d;
            if (value is DateTime dt) d = dt;
            else if (!DateTime.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture, DateTimeStyles.None, out d)
                     && !DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                d = DateTime.Today;
            if (d < picker.MinDate) d = picker.MinDate;
            if (d > picker.MaxDate) d = picker.MaxDate;
            picker.Value = d;
            Value = d;
        }

        internal override object Read(Control control) => Value = ((DateTimePicker)control).Value;
    }

    public class RadDropDownListEditor : BaseGridEditor
    {
        protected override RadElement CreateEditorElement() => new RadDropDownListEditorElement();

        internal override Type ControlType => typeof(ListEditingControl);

        internal override void Attach(Control control, object value)
        {
            var element = (RadDropDownListEditorElement)EditorElement;
            element.Bind((ComboBox)control);
            int i = element.Core.Find(value);
            if (i < 0 && value != null)
                for (int k = 0; k < element.Core.Items.Count && i < 0; k++)
                    if (element.Core.Items[k].Text == Convert.ToString(value, CultureInfo.CurrentCulture)) i = k;
            if (i >= 0 || element.Core.Items.Count == 0) element.Core.SelectedIndex = i;
            else if (element.DropDownStyle == RadDropDownStyle.DropDown) control.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
            Value = value;
        }

        internal override object Read(Control control)
        {
            var element = (RadDropDownListEditorElement)EditorElement;
            var item = element.Core.SelectedItem;
            return Value = item != null ? item.Value : control.Text;
        }
    }

    // The DataGridView editing controls behind the editors above.
    internal sealed class SpinEditingControl : NumericUpDown, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public object EditingControlFormattedValue
        {
            get => Value.ToString(CultureInfo.CurrentCulture);
            set { decimal d; if (decimal.TryParse(Convert.ToString(value), out d)) Value = Math.Max(Minimum, Math.Min(Maximum, d)); }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) => EditorKeys.Wants(keyData, dataGridViewWantsInputKey);
        public void PrepareEditingControlForEdit(bool selectAll) { if (selectAll) Select(0, Text.Length); }

        // Telerik's spin editor opens with its text selected, so that what is typed replaces it.
        protected override void OnEnter(EventArgs e) { base.OnEnter(e); BeginInvoke((MethodInvoker)(() => Select(0, Text.Length))); }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }

    internal sealed class DateEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public object EditingControlFormattedValue
        {
            get => Format == DateTimePickerFormat.Custom && !string.IsNullOrEmpty(CustomFormat) ? Value.ToString(CustomFormat) : Value.ToShortDateString();
            set { DateTime d; if (DateTime.TryParse(Convert.ToString(value), out d)) Value = d; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) => EditorKeys.Wants(keyData, dataGridViewWantsInputKey);
        public void PrepareEditingControlForEdit(bool selectAll) { }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }

    internal sealed class ListEditingControl : ComboBox, IDataGridViewEditingControl
    {
        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public object EditingControlFormattedValue
        {
            get => Text;
            set => Text = Convert.ToString(value);
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => Text;
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle style) { Font = style.Font; }
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey) =>
            DroppedDown || EditorKeys.Wants(keyData, dataGridViewWantsInputKey);
        public void PrepareEditingControlForEdit(bool selectAll) { }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }
    }

    internal static class EditorKeys
    {
        internal static bool Wants(Keys keyData, bool gridWants)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Home: case Keys.End:
                    return true;
                default:
                    return !gridWants;
            }
        }
    }

    // The cell of every text, combo and command column: it asks the grid which editor to show.
    internal sealed class GridCell : DataGridViewTextBoxCell
    {
        private RadGridView Grid => DataGridView?.Parent as RadGridView;

        public override Type EditType => Grid?.EditorFor(RowIndex, ColumnIndex)?.ControlType ?? typeof(DataGridViewTextBoxEditingControl);
        public override Type ValueType => typeof(object);

        private static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle style)
        {
            // Mono's text box cell puts its own text box in place of any other editing control.
            if (!OnMono || DataGridView.EditingControl is TextBox) base.InitializeEditingControl(rowIndex, initialFormattedValue, style);
            Grid?.AttachEditor(DataGridView.EditingControl, rowIndex, ColumnIndex);
        }
    }
}
