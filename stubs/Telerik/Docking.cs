// Stand-in for Telerik UI for WinForms: the docking types (RadDock, tab strips, tool and document
// windows), written for this project's calls: tab strips show their windows as tabs.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI.Docking
{
    public class DockWindow : RadControl
    {
        protected override Size DefaultSize => new Size(200, 200);

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            (Parent as DockTabStrip)?.Invalidate();
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Parent?.Invalidate(); }
    }

    public class ToolWindow : DockWindow { }

    public class DocumentWindow : DockWindow { }

    public class DockTabStrip : SplitPanel
    {
        private DockWindow selected;

        public DockWindow SelectedTab
        {
            get
            {
                if (selected == null || selected.Parent != this)
                    foreach (Control c in Controls)
                        if (c is DockWindow w) { selected = w; break; }
                return selected;
            }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                var r = ClientRectangle;
                return new Rectangle(r.X, r.Y + TabStrip.Height + 1, r.Width, Math.Max(0, r.Height - TabStrip.Height - 1));
            }
        }

        private Control[] Windows()
        {
            var list = new List<Control>();
            foreach (Control c in Controls) if (c is DockWindow) list.Add(c);
            return list.ToArray();
        }

        internal void Select(DockWindow window)
        {
            if (window == null || window == SelectedTab && window.Visible) return;
            selected = window;
            foreach (Control c in Controls) if (c is DockWindow w) w.Visible = w == window;
            Invalidate();
            FindDock()?.RaiseSelectedTabChanged();
        }

        private RadDock FindDock()
        {
            for (var p = Parent; p != null; p = p.Parent) if (p is RadDock d) return d;
            return null;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!(e.Control is DockWindow w)) return;
            w.Dock = DockStyle.Fill;
            w.Visible = w == SelectedTab;
            Invalidate();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (!(e.Control is DockWindow w)) return;
            if (selected == w) selected = null;
            if (SelectedTab != null) SelectedTab.Visible = true;
            Invalidate();
            FindDock()?.RaiseDockWindowClosed(w);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TabStrip.Paint(e.Graphics, this, Windows(), SelectedTab);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (TabStrip.HitTest(this, Windows(), e.Location) is DockWindow w) Select(w);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only releasing the right button over a tab raises ContextMenuDisplaying. This stub
            // never shows a menu afterwards, so a handler's Cancel changes nothing. Telerik's
            // RadDock opens its own tab context menu unless a handler cancels it.
            if (e.Button == MouseButtons.Right && TabStrip.HitTest(this, Windows(), e.Location) != null) FindDock()?.RaiseContextMenuDisplaying();
        }
    }

    public class DocumentTabStrip : DockTabStrip { }

    public class ToolTabStrip : DockTabStrip { }

    public class DocumentContainer : RadSplitContainer { }

    public class DockWindowEventArgs : EventArgs
    {
        internal DockWindowEventArgs(DockWindow window) { DockWindow = window; }
        public DockWindow DockWindow { get; }
    }

    public delegate void DockWindowEventHandler(object sender, DockWindowEventArgs e);

    public class SelectedTabChangedEventArgs : EventArgs
    {
        internal SelectedTabChangedEventArgs() { }
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class ContextMenuDisplayingEventArgs : CancelEventArgs { }

    public delegate void ContextMenuDisplayingEventHandler(object sender, ContextMenuDisplayingEventArgs e);

    public class RadDock : RadSplitContainer
    {
        public event DockWindowEventHandler DockWindowClosed;
        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event ContextMenuDisplayingEventHandler ContextMenuDisplaying;

        internal void RaiseSelectedTabChanged() => SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs());
        internal void RaiseContextMenuDisplaying() => ContextMenuDisplaying?.Invoke(this, new ContextMenuDisplayingEventArgs());
        internal void RaiseDockWindowClosed(DockWindow window) => DockWindowClosed?.Invoke(this, new DockWindowEventArgs(window));
    }
}
