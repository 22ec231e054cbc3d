// Stand-in for Telerik UI for WinForms: RadTreeView, its nodes, node collections and events, written
// for this project's calls over System.Windows.Forms.TreeView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public enum CheckType { None, CheckBox, RadioButton }

    public class RadTreeNode
    {
        internal readonly TreeNode node;
        private RadTreeNodeCollection nodes;
        private Image image;
        private CheckType checkType;

        public RadTreeNode() { node = new TreeNode { Tag = this }; }
        public RadTreeNode(string text) : this() { node.Text = text; }

        public string Text { get => node.Text; set => node.Text = value; }
        public string Name { get => node.Name; set => node.Name = value; }
        public object Tag { get; set; }
        public object Value { get; set; }
        public string ToolTipText { get => node.ToolTipText; set => node.ToolTipText = value; }
        public Color ForeColor { get => node.ForeColor; set => node.ForeColor = value; }
        public bool Checked { get => node.Checked; set => node.Checked = value; }

        /// <summary>
        /// This stub keeps two states, read from and written to the node's Checked flag; Telerik's
        /// ToggleState also has Indeterminate, which a RadTreeNode can hold.
        /// </summary>
        public ToggleState CheckState
        {
            get => node.Checked ? ToggleState.On : ToggleState.Off;
            set => node.Checked = value == ToggleState.On;
        }

        /// <summary>
        /// RadioButton is stored but draws nothing here. A single CheckBox node turns on check
        /// boxes for every node, because TreeView.CheckBoxes applies to the whole tree. Telerik
        /// draws the check mark or radio button for each node according to its own CheckType.
        /// </summary>
        public CheckType CheckType
        {
            get => checkType;
            set { checkType = value; TreeView?.UpdateCheckBoxes(); }
        }

        public int ImageIndex
        {
            get => node.ImageIndex;
            set { node.ImageIndex = value; node.SelectedImageIndex = value; }
        }

        public Image Image
        {
            get => image;
            set { image = value; TreeView?.ApplyImage(this); }
        }

        public int Index => node.Index;
        public int Level => node.Level;
        public RadTreeNode Parent => node.Parent?.Tag as RadTreeNode;
        public RadTreeNode NextNode => node.NextNode?.Tag as RadTreeNode;

        public RadTreeNode RootNode
        {
            get
            {
                var n = this;
                while (n.Parent != null) n = n.Parent;
                return n;
            }
        }

        public RadTreeNodeCollection Nodes => nodes ?? (nodes = new RadTreeNodeCollection(node.Nodes, () => TreeView));

        public bool Selected
        {
            get => TreeView != null && TreeView.SelectedNode == this;
            set
            {
                var tv = TreeView;
                if (tv == null) return;
                if (value) tv.SelectedNode = this;
                else if (tv.SelectedNode == this) tv.SelectedNode = null;
            }
        }

        internal RadTreeView TreeView => node.TreeView?.Parent as RadTreeView;

        public void Expand() => node.Expand();
        public void EnsureVisible() => node.EnsureVisible();

        public override string ToString() => Text;
    }

    public class RadTreeNodeCollection
    {
        private readonly TreeNodeCollection nodes;
        private readonly Func<RadTreeView> tree;

        internal RadTreeNodeCollection(TreeNodeCollection nodes, Func<RadTreeView> tree)
        {
            this.nodes = nodes;
            this.tree = tree;
        }

        public int Count => nodes.Count;
        public RadTreeNode this[int index] => (RadTreeNode)nodes[index].Tag;

        public void Add(RadTreeNode node)
        {
            nodes.Add(node.node);
            tree()?.Adopt(node);
        }

        public void AddRange(RadTreeNode[] range)
        {
            foreach (var n in range) Add(n);
        }

        public void Insert(int index, RadTreeNode node)
        {
            nodes.Insert(index, node.node);
            tree()?.Adopt(node);
        }

        public void Clear() => nodes.Clear();
    }

    public class SelectedTreeNodeCollection
    {
        private readonly RadTreeView tree;
        internal SelectedTreeNodeCollection(RadTreeView tree) { this.tree = tree; }

        /// <summary>
        /// Holds at most one node in this stub, whereas Telerik's SelectedNodes can hold several
        /// when MultiSelect is on.
        /// </summary>
        public int Count => tree.SelectedNode != null ? 1 : 0;

        public RadTreeNode this[int index]
        {
            get
            {
                if (index != 0 || tree.SelectedNode == null) throw new ArgumentOutOfRangeException(nameof(index));
                return tree.SelectedNode;
            }
        }

        public void Clear() => tree.SelectedNode = null;
    }

    public class CheckedTreeNodeCollection
    {
        private readonly List<RadTreeNode> items = new List<RadTreeNode>();

        internal CheckedTreeNodeCollection(TreeNodeCollection roots) { Collect(roots); }

        private void Collect(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Checked && n.Tag is RadTreeNode r) items.Add(r);
                Collect(n.Nodes);
            }
        }

        public int Count => items.Count;
        public RadTreeNode this[int index] => items[index];
    }

    public class RadTreeViewEventArgs : EventArgs
    {
        internal RadTreeViewEventArgs(RadTreeNode node) { Node = node; }
        public RadTreeNode Node { get; }
    }

    public class RadTreeViewCancelEventArgs : CancelEventArgs
    {
        internal RadTreeViewCancelEventArgs(RadTreeNode node, RadTreeView tree) { Node = node; TreeView = tree; }
        public RadTreeNode Node { get; }
        public RadTreeView TreeView { get; }
    }

    public class RadTreeViewMouseEventArgs : EventArgs
    {
        internal RadTreeViewMouseEventArgs(RadTreeNode node, RadTreeView tree) { Node = node; TreeView = tree; }
        public RadTreeNode Node { get; }
        public RadTreeView TreeView { get; }
    }

    public class TreeViewContextMenuOpeningEventArgs : CancelEventArgs
    {
        internal TreeViewContextMenuOpeningEventArgs(RadTreeNode node) { Node = node; }
        public RadTreeNode Node { get; }
    }

    public delegate void TreeViewContextMenuOpeningEventHandler(object sender, TreeViewContextMenuOpeningEventArgs e);

    public class TreeNodeContentElement : LightVisualElement { }

    public class TreeNodeElement : LightVisualElement
    {
        internal TreeNodeElement() { Children.Add(ContentElement); }
        public TreeNodeContentElement ContentElement { get; } = new TreeNodeContentElement();
    }

    public class TreeNodeFormattingEventArgs : EventArgs
    {
        internal TreeNodeFormattingEventArgs(RadTreeNode node, TreeNodeElement element) { Node = node; NodeElement = element; }
        public RadTreeNode Node { get; }
        public TreeNodeElement NodeElement { get; }
    }

    public delegate void TreeNodeFormattingEventHandler(object sender, TreeNodeFormattingEventArgs e);

    public class RadTreeView : RadControl
    {
        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);
        public delegate void RadTreeViewCancelEventHandler(object sender, RadTreeViewCancelEventArgs e);
        public delegate void TreeViewMouseEventHandler(object sender, RadTreeViewMouseEventArgs e);

        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ShowNodeToolTips = true, BorderStyle = BorderStyle.FixedSingle };
        private readonly RadScrollBarElement hScroll = new RadScrollBarElement();
        private ImageList images;
        private readonly Dictionary<Image, string> imageKeys = new Dictionary<Image, string>();
        private bool checkBoxes, selecting, clickSelecting;
        private RadTreeNode selected;
        private int spacing;
        private TreeNodeFormattingEventHandler nodeFormatting;

        public RadTreeView()
        {
            Nodes = new RadTreeNodeCollection(tree.Nodes, () => this);
            Controls.Add(tree);
            Forward(tree);
            // A click's release selects again what its press selected: that is one selection, raised at the press.
            tree.BeforeSelect += (s, e) =>
            {
                if (selecting || e.Node?.Tag == SelectedNode) return;
                var a = new RadTreeViewCancelEventArgs(e.Node?.Tag as RadTreeNode, this);
                clickSelecting = true;
                try { SelectedNodeChanging?.Invoke(this, a); }
                finally { clickSelecting = false; }
                e.Cancel = a.Cancel;
            };
            tree.AfterSelect += (s, e) =>
            {
                if (selecting || e.Node?.Tag == SelectedNode) return;
                selected = e.Node?.Tag as RadTreeNode;
                SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs(selected));
            };
            tree.MouseDown += (s, e) =>
            {
                var n = tree.GetNodeAt(e.Location);
                // A press selects, as in Telerik, but not on the expander, which only expands.
                if (n != null && (e.Button == MouseButtons.Right || e.Button == MouseButtons.Left && tree.HitTest(e.Location).Location != TreeViewHitTestLocations.PlusMinus))
                    SelectedNode = (RadTreeNode)n.Tag;
                if (n != null) NodeMouseDown?.Invoke(this, new RadTreeViewMouseEventArgs((RadTreeNode)n.Tag, this));
            };
            tree.MouseUp += (s, e) =>
            {
                var n = tree.GetNodeAt(e.Location);
                if (n != null) NodeMouseUp?.Invoke(this, new RadTreeViewMouseEventArgs((RadTreeNode)n.Tag, this));
                if (e.Button != MouseButtons.Right) return;
                var a = new TreeViewContextMenuOpeningEventArgs(n?.Tag as RadTreeNode);
                ContextMenuOpening?.Invoke(this, a);
                if (!a.Cancel && RadContextMenu != null) RadContextMenu.DropDown.Show(tree, e.Location);
            };
            tree.DrawNode += OnDrawNode;
        }

        public event RadTreeViewEventHandler SelectedNodeChanged;
        public event RadTreeViewCancelEventHandler SelectedNodeChanging;
        public event TreeViewMouseEventHandler NodeMouseDown;
        public event TreeViewMouseEventHandler NodeMouseUp;
        public event TreeViewContextMenuOpeningEventHandler ContextMenuOpening;

        public event TreeNodeFormattingEventHandler NodeFormatting
        {
            add { nodeFormatting += value; tree.DrawMode = TreeViewDrawMode.OwnerDrawText; }
            remove { nodeFormatting -= value; if (nodeFormatting == null) tree.DrawMode = TreeViewDrawMode.Normal; }
        }

        public RadTreeNodeCollection Nodes { get; }

        // A control placed on the tree (a header with its Close button) lies over the nodes, as in Telerik.
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != tree) e.Control.BringToFront();
        }

        // Selection raises its events here, also while the tree has no window yet.
        public RadTreeNode SelectedNode
        {
            get
            {
                if (selected != null && selected.node.TreeView != tree) selected = null;
                return selected;
            }
            set
            {
                if (value != null && value.node.TreeView != tree) return;
                if (value == SelectedNode) return;
                var a = new RadTreeViewCancelEventArgs(value, this);
                SelectedNodeChanging?.Invoke(this, a);
                if (a.Cancel) return;
                selected = value;
                selecting = true;
                // Clearing the selection while a click selects a node leaves that selection to go on, as in Telerik.
                try { if (value != null || !clickSelecting) tree.SelectedNode = value?.node; }
                finally { selecting = false; }
                SelectedNodeChanged?.Invoke(this, new RadTreeViewEventArgs(value));
            }
        }

        public SelectedTreeNodeCollection SelectedNodes => new SelectedTreeNodeCollection(this);
        public CheckedTreeNodeCollection CheckedNodes => new CheckedTreeNodeCollection(tree.Nodes);

        public bool CheckBoxes
        {
            get => checkBoxes;
            set { checkBoxes = value; UpdateCheckBoxes(); }
        }

        public bool FullRowSelect { get => tree.FullRowSelect; set => tree.FullRowSelect = value; }
        public bool ShowExpandCollapse { get => tree.ShowPlusMinus; set => tree.ShowPlusMinus = value; }
        public bool ShowRootLines { get => tree.ShowRootLines; set => tree.ShowRootLines = value; }
        /// <summary>
        /// A separate element that is attached to nothing, so changing it has no effect on the tree
        /// shown; in Telerik it is the tree's own horizontal scroll bar.
        /// </summary>
        public RadScrollBarElement HScrollBar => hScroll;
        public RadContextMenu RadContextMenu { get; set; }

        public ImageList ImageList
        {
            get => tree.ImageList;
            set { tree.ImageList = value; images = null; imageKeys.Clear(); }
        }

        public int SpacingBetweenNodes
        {
            get => spacing;
            set { spacing = value; FitItemHeight(); }
        }

        protected override Size DefaultSize => new Size(150, 250);

        public void ClearSelection() => SelectedNode = null;
        public void ExpandAll() => tree.ExpandAll();

        public RadTreeNode Find(string text) => Find(tree.Nodes, text);

        private static RadTreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Text == text) return n.Tag as RadTreeNode;
                var found = Find(n.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitItemHeight(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); tree.Focus(); }

        private void FitItemHeight() => tree.ItemHeight = Math.Max(8, Font.Height + 3 + spacing);

        // Gives a node added to this tree (and its children) what the tree shows of it.
        internal void Adopt(RadTreeNode node)
        {
            if (node.Image != null) ApplyImage(node);
            if (node.CheckType == CheckType.CheckBox) UpdateCheckBoxes();
            for (int i = 0; i < node.Nodes.Count; i++) Adopt(node.Nodes[i]);
        }

        internal void UpdateCheckBoxes()
        {
            bool any = checkBoxes || HasCheckType(tree.Nodes);
            if (tree.CheckBoxes != any) tree.CheckBoxes = any;
        }

        private static bool HasCheckType(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
                if (((RadTreeNode)n.Tag).CheckType == CheckType.CheckBox || HasCheckType(n.Nodes)) return true;
            return false;
        }

        internal void ApplyImage(RadTreeNode node)
        {
            if (images == null)
            {
                images = tree.ImageList;
                if (images == null)
                {
                    images = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
                    images.Images.Add("\u0001", new Bitmap(16, 16));
                    tree.ImageList = images;
                    tree.ImageKey = tree.SelectedImageKey = "\u0001";
                }
            }
            if (node.Image == null) { node.node.ImageKey = node.node.SelectedImageKey = "\u0001"; return; }
            string key;
            if (!imageKeys.TryGetValue(node.Image, out key))
            {
                key = "i" + imageKeys.Count;
                imageKeys[node.Image] = key;
                images.Images.Add(key, node.Image);
            }
            node.node.ImageKey = node.node.SelectedImageKey = key;
        }

        private void OnDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            var rn = e.Node.Tag as RadTreeNode;
            if (rn == null || nodeFormatting == null) { e.DrawDefault = true; return; }
            // Each paint builds a new element and draws only its content's text, colours and font;
            // Telerik recycles node elements between NodeFormatting calls and applies many more of
            // their properties.
            var element = new TreeNodeElement();
            element.ContentElement.Text = e.Node.Text;
            nodeFormatting(this, new TreeNodeFormattingEventArgs(rn, element));
            var content = element.ContentElement;
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            Color back = selected ? SystemColors.Highlight : content.HasBackColor ? content.BackColor : tree.BackColor;
            Color fore = selected ? SystemColors.HighlightText : content.HasForeColor ? content.ForeColor : e.Node.ForeColor.IsEmpty ? tree.ForeColor : e.Node.ForeColor;
            using (var b = new SolidBrush(back)) e.Graphics.FillRectangle(b, e.Bounds);
            var font = content.HasFont ? content.Font : e.Node.NodeFont ?? tree.Font;
            var size = TextRenderer.MeasureText(Markup.Strip(content.Text), font);
            var r = new Rectangle(e.Bounds.X, e.Bounds.Y, Math.Max(e.Bounds.Width, size.Width), e.Bounds.Height);
            Markup.Draw(e.Graphics, content.Text, font, fore, r, ContentAlignment.MiddleLeft);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && images != null && images.Images.ContainsKey("\u0001")) images.Dispose();
            base.Dispose(disposing);
        }
    }
}
