// Stand-in for Telerik UI for WinForms: context menus, menu items (plain, combo, separator) and the
// drop-down and split buttons, written for this project's calls over ContextMenuStrip/ToolStripItem.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadItemOwnerCollection
    {
        private readonly List<RadItem> items = new List<RadItem>();
        private readonly ToolStripItemCollection target;

        internal RadItemOwnerCollection(ToolStripItemCollection target) { this.target = target; }

        public int Count => items.Count;
        public RadItem this[int index] => items[index];

        public void Add(RadItem item)
        {
            items.Add(item);
            // Only menu items reach the ToolStrip. Any other RadItem is counted and indexed here
            // but never shown, while Telerik displays any RadItem added to an owner collection.
            if (target != null && item is RadMenuItemBase m) target.Add(m.ToolItem);
        }

        public void AddRange(RadItem[] range)
        {
            foreach (var i in range) Add(i);
        }

        public void Clear()
        {
            items.Clear();
            target?.Clear();
        }
    }

    public abstract class RadMenuItemBase : RadButtonItem, IElementOwner
    {
        internal RadMenuItemBase()
        {
            owner = this;
        }

        internal abstract ToolStripItem ToolItem { get; }

        public RadItemOwnerCollection Items => items ?? (items = new RadItemOwnerCollection((ToolItem as ToolStripDropDownItem)?.DropDownItems));
        private RadItemOwnerCollection items;

        internal void Hook()
        {
            ToolItem.Click += (s, e) => RaiseClick(e);
            ToolItem.MouseEnter += (s, e) => RaiseMouseEnter(e);
            ToolItem.MouseLeave += (s, e) => RaiseMouseLeave(e);
            ToolItem.MouseHover += (s, e) => RaiseMouseHover(e);
        }

        Control IElementOwner.OwnerControl => ToolItem.Owner;

        void IElementOwner.OnElementChanged(RadElement element)
        {
            if (element != this) return;
            var t = ToolItem;
            if (!(t is ToolStripSeparator) && !(t is ToolStripComboBox)) t.Text = Markup.Strip(Text);
            t.Enabled = Enabled;
            t.Available = Visibility == ElementVisibility.Visible;
            t.ToolTipText = ToolTipText;
            if (Image != null || t.Image != null) t.Image = Image;
            if (Image == null && ImageIndex >= 0 && t.ImageIndex != ImageIndex) t.ImageIndex = ImageIndex;
            t.Name = Name;
            t.AccessibleName = AccessibleName;
            t.AccessibleDescription = AccessibleDescription;
        }

        internal void Sync() => Changed();
    }

    public class RadMenuItem : RadMenuItemBase
    {
        private readonly ToolStripMenuItem item = new ToolStripMenuItem();

        public RadMenuItem() { Hook(); }
        public RadMenuItem(string text, object tag) : this() { Text = text; Tag = tag; }

        internal override ToolStripItem ToolItem => item;
    }

    public class RadMenuSeparatorItem : RadMenuItemBase
    {
        private readonly ToolStripSeparator item = new ToolStripSeparator();
        internal override ToolStripItem ToolItem => item;
    }

    public class RadMenuComboItem : RadMenuItemBase
    {
        private readonly ToolStripComboBox item = new ToolStripComboBox();

        public RadMenuComboItem()
        {
            GC.SuppressFinalize(item);
            ComboBoxElement = new RadComboBoxElement();
            ComboBoxElement.Bind(item.ComboBox);
            Children.Add(ComboBoxElement);
            Hook();
        }

        internal override ToolStripItem ToolItem => item;
        public RadComboBoxElement ComboBoxElement { get; }

        public BindingContext BindingContext
        {
            get => item.ComboBox.BindingContext;
            set => item.ComboBox.BindingContext = value;
        }
    }

    public class RadDropDownMenu : ContextMenuStrip
    {
        internal RadDropDownMenu()
        {
            RadItems = new RadItemOwnerCollection(Items);
        }

        internal RadItemOwnerCollection RadItems { get; }
    }

    public class RadContextMenu : Component
    {
        public RadContextMenu()
        {
            DropDown.Closing += (s, e) => DropDownClosing?.Invoke(this, e);
        }

        public RadContextMenu(IContainer container) : this() { container?.Add(this); }

        public event CancelEventHandler DropDownClosing;

        public RadDropDownMenu DropDown { get; } = new RadDropDownMenu();
        public RadItemOwnerCollection Items => DropDown.RadItems;

        public ImageList ImageList
        {
            get => DropDown.ImageList;
            set => DropDown.ImageList = value;
        }

        public void Show(Point screenLocation) => DropDown.Show(screenLocation);

        protected override void Dispose(bool disposing)
        {
            if (disposing) DropDown.Dispose();
            base.Dispose(disposing);
        }
    }

    public class RadDropDownButtonElement : RadItem
    {
        internal Control hostControl;

        internal RadDropDownButtonElement()
        {
            Children.Add(ActionButton);
            Children.Add(ButtonSeparator);
            Children.Add(ArrowButton);
        }

        internal RadItem ActionButton { get; } = new RadItem();
        public RadItem ArrowButton { get; } = new RadItem();
        public RadItem ButtonSeparator { get; } = new RadItem();

        public override string Text
        {
            get => hostControl != null ? hostControl.Text : base.Text;
            set { if (hostControl != null) hostControl.Text = value; else base.Text = value; }
        }
    }

    public class RadDropDownButton : RadControl
    {
        private const int ArrowWidth = 16;
        private readonly RadDropDownMenu menu = new RadDropDownMenu();
        private bool hover;

        public RadDropDownButton()
        {
            DropDownButtonElement = new RadDropDownButtonElement { hostControl = this };
            RootElement.Children.Add(DropDownButtonElement);
            SetStyle(ControlStyles.StandardClick | ControlStyles.Selectable, true);
        }

        public RadDropDownButtonElement DropDownButtonElement { get; }
        public RadItemOwnerCollection Items => menu.RadItems;
        /// <summary>
        /// Setting this does not repaint, unlike the ImageList setter below, so a new index shows
        /// only on the next paint. Telerik redraws the button when its image changes.
        /// </summary>
        public int ImageIndex { get; set; } = -1;

        public ImageList ImageList
        {
            get => menu.ImageList;
            set { menu.ImageList = value; Invalidate(); }
        }

        protected override Size DefaultSize => new Size(140, 24);

        internal bool OnArrow(Point p) => DropDownButtonElement.ArrowButton.IsShown && p.X >= Width - ArrowWidth;

        internal void ShowMenu()
        {
            if (menu.Items.Count > 0) menu.Show(this, new Point(0, Height));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && ClientRectangle.Contains(e.Location) && OnArrow(e.Location)) ShowMenu();
        }

        protected override void OnClick(EventArgs e)
        {
            var p = PointToClient(Cursor.Position);
            if (OnArrow(p) && ClientRectangle.Contains(p)) return;
            base.OnClick(e);
            AfterClick();
        }

        internal virtual void AfterClick() => ShowMenu();

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnMouseEnter(EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var r = ClientRectangle;
            using (var b = new SolidBrush(hover && Enabled ? SystemColors.ControlLight : SystemColors.Control)) g.FillRectangle(b, r);
            ControlPaint.DrawBorder(g, r, SystemColors.ControlDarkDark, ButtonBorderStyle.Solid);
            var el = DropDownButtonElement;
            int arrow = el.ArrowButton.IsShown ? ArrowWidth : 0;
            var tr = new Rectangle(4, 0, Width - arrow - 8, Height);
            var list = ImageList;
            if (list != null && ImageIndex >= 0 && ImageIndex < list.Images.Count)
            {
                var img = list.Images[ImageIndex];
                g.DrawImage(img, 4, (Height - img.Height) / 2, img.Width, img.Height);
                tr = new Rectangle(img.Width + 8, 0, Math.Max(0, Width - arrow - img.Width - 12), Height);
            }
            Color fore = !Enabled ? SystemColors.GrayText : el.HasForeColor ? el.ForeColor : ForeColor;
            TextRenderer.DrawText(g, Text, Font, tr, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (arrow == 0) return;
            int x = Width - ArrowWidth;
            if (el.ButtonSeparator.IsShown)
                using (var pen = new Pen(SystemColors.ControlDark)) g.DrawLine(pen, x, 3, x, Height - 4);
            int cx = x + ArrowWidth / 2, cy = Height / 2;
            using (var b = new SolidBrush(fore))
                g.FillPolygon(b, new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) menu.Dispose();
            base.Dispose(disposing);
        }
    }

    public class RadSplitButton : RadDropDownButton
    {
        public RadItem DefaultItem { get; set; }

        internal override void AfterClick() => DefaultItem?.RaiseClick(EventArgs.Empty);
    }
}
