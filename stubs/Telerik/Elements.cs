// Stand-in for Telerik UI for WinForms: the element model (RadObject, RadElement, visual elements,
// primitives, element tree, screen tips, simple HTML-like text), written for this project's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum ElementVisibility { Visible, Hidden, Collapsed }
    public enum ValueResetFlags { None = 0, Local = 1 }
    public enum RadAutoSizeMode { Auto, FitToAvailableSize, WrapAroundChildren }
    public enum BorderBoxStyle { SingleBorder, FourBorders, OuterInnerBorders }
    public enum GradientStyles { Solid, Linear }
    public enum DisplayStyle { None, Text, Image, ImageAndText }
    public enum RadDropDownStyle { DropDown, DropDownList }

    public sealed class RadProperty
    {
        internal RadProperty(string name) { Name = name; }
        internal string Name { get; }
        public override string ToString() => Name;
    }

    // Receives change notices from the elements of one control.
    internal interface IElementOwner
    {
        Control OwnerControl { get; }
        void OnElementChanged(RadElement element);
    }

    public class RadObject
    {
        private Dictionary<RadProperty, object> locals;

        internal bool HasLocal(RadProperty p) => locals != null && locals.ContainsKey(p);

        internal T GetLocal<T>(RadProperty p, T fallback)
        {
            object v;
            return locals != null && locals.TryGetValue(p, out v) ? (T)v : fallback;
        }

        internal void SetLocal(RadProperty p, object value)
        {
            if (locals == null) locals = new Dictionary<RadProperty, object>();
            locals[p] = value;
            OnLocalChanged(p);
        }

        /// <summary>
        /// The flags argument is ignored here and the local value is always the one removed;
        /// Telerik's ResetValue clears only the value sources that the flags select.
        /// </summary>
        public void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if (locals != null && locals.Remove(property)) OnLocalChanged(property);
        }

        internal virtual void OnLocalChanged(RadProperty p) { }
    }

    public class RadElement : RadObject
    {
        private RadElementCollection children;
        private string text = string.Empty;
        private ElementVisibility visibility;
        private bool enabled = true;
        private Size size;
        private Padding margin, padding;
        private SizeF positionOffset;
        internal IElementOwner owner;

        public RadElementCollection Children => children ?? (children = new RadElementCollection(this));
        public RadElement Parent { get; internal set; }
        public object Tag { get; set; }
        public string Name { get; set; }
        public Point Location { get; set; }
        public Size MinSize { get; set; }
        public bool StretchVertically { get; set; }
        public bool AutoSize { get; set; } = true;
        public ContentAlignment Alignment { get; set; }
        public RadAutoSizeMode AutoSizeMode { get; set; }
        public bool NotifyParentOnMouseInput { get; set; }
        public bool CanFocus { get; set; }

        public event EventHandler Click;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event EventHandler MouseHover;

        internal IElementOwner Owner => owner ?? Parent?.Owner;
        internal Rectangle Bounds { get; set; }

        public virtual string Text
        {
            get => text;
            set { value = value ?? string.Empty; if (text != value) { text = value; Changed(); } }
        }

        public virtual ElementVisibility Visibility
        {
            get => visibility;
            set { if (visibility != value) { visibility = value; Changed(); } }
        }

        public virtual bool Enabled
        {
            get => enabled;
            set { if (enabled != value) { enabled = value; Changed(); } }
        }

        public Size Size
        {
            get => size;
            set { size = value; Changed(); }
        }

        public Padding Margin { get => margin; set { margin = value; Changed(); } }
        public Padding Padding { get => padding; set { padding = value; Changed(); } }
        public SizeF PositionOffset { get => positionOffset; set { positionOffset = value; Changed(); } }

        public RadElement GetChildAt(int index) => Children[index];

        public void BringToFront()
        {
            if (Parent == null) return;
            var list = Parent.Children;
            list.MoveToEnd(this);
        }

        public bool Focus()
        {
            var c = Owner?.OwnerControl;
            return c != null && c.Focus();
        }

        internal bool IsShown => visibility == ElementVisibility.Visible;

        internal void Changed() => Owner?.OnElementChanged(this);
        internal override void OnLocalChanged(RadProperty p) => Changed();

        internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
        internal void RaiseMouseEnter(EventArgs e) => MouseEnter?.Invoke(this, e);
        internal void RaiseMouseLeave(EventArgs e) => MouseLeave?.Invoke(this, e);
        internal void RaiseMouseHover(EventArgs e) => MouseHover?.Invoke(this, e);

        internal RadElement HitTest(Point p)
        {
            if (!IsShown) return null;
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                var hit = Children[i].HitTest(p);
                if (hit != null) return hit;
            }
            return Bounds.Contains(p) ? this : null;
        }
    }

    public class RadElementCollection : IEnumerable<RadElement>
    {
        private readonly RadElement owner;
        private readonly List<RadElement> items = new List<RadElement>();

        internal RadElementCollection(RadElement owner) { this.owner = owner; }

        public int Count => items.Count;
        public RadElement this[int index] => items[index];

        public void Add(RadElement element)
        {
            if (element.Parent != null && element.Parent != owner) element.Parent.Children.Remove(element);
            items.Remove(element);
            element.Parent = owner;
            items.Add(element);
            owner.Changed();
        }

        internal void Insert(int index, RadElement element)
        {
            if (element.Parent != null) element.Parent.Children.Remove(element);
            element.Parent = owner;
            items.Insert(Math.Min(index, items.Count), element);
            owner.Changed();
        }

        internal void Remove(RadElement element)
        {
            if (items.Remove(element)) { element.Parent = null; owner.Changed(); }
        }

        public void RemoveAt(int index)
        {
            items[index].Parent = null;
            items.RemoveAt(index);
            owner.Changed();
        }

        public void Clear()
        {
            foreach (var e in items) e.Parent = null;
            items.Clear();
            owner.Changed();
        }

        internal void MoveToEnd(RadElement element)
        {
            if (items.Remove(element)) items.Add(element);
        }

        public IEnumerator<RadElement> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class VisualElement : RadElement
    {
        public static readonly RadProperty BackColorProperty = new RadProperty("BackColor");
        internal static readonly RadProperty ForeColorProperty = new RadProperty("ForeColor");
        internal static readonly RadProperty FontProperty = new RadProperty("Font");
        private SmoothingMode smoothingMode = SmoothingMode.AntiAlias;

        public Color BackColor
        {
            get => GetLocal(BackColorProperty, Color.Empty);
            set => SetLocal(BackColorProperty, value);
        }

        public Color ForeColor
        {
            get => GetLocal(ForeColorProperty, Color.Empty);
            set => SetLocal(ForeColorProperty, value);
        }

        public Font Font
        {
            get => GetLocal<Font>(FontProperty, null) ?? (Parent as VisualElement)?.Font ?? Owner?.OwnerControl?.Font ?? Control.DefaultFont;
            set => SetLocal(FontProperty, value);
        }

        public SmoothingMode SmoothingMode { get => smoothingMode; set { smoothingMode = value; Changed(); } }

        internal bool HasBackColor => HasLocal(BackColorProperty);
        internal bool HasForeColor => HasLocal(ForeColorProperty);
        internal bool HasFont => HasLocal(FontProperty);
    }

    public class RadItem : VisualElement
    {
        private string toolTipText;
        public string ToolTipText { get => toolTipText; set { toolTipText = value; Changed(); } }
        public RadElement ScreenTip { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
    }

    public class RootRadElement : VisualElement
    {
        public bool ApplyShapeToControl { get; set; }
    }

    public class RadHostItem : RadItem
    {
        public RadHostItem(Control c) { HostedControl = c; }
        public Control HostedControl { get; }
    }

    public abstract class ElementShape { }

    /// <summary>
    /// This stub has no Radius and rounds nothing, while Telerik's RoundRectShape clips an element
    /// to a rounded rectangle with a configurable radius.
    /// </summary>
    public class RoundRectShape : ElementShape { }

    public interface IComponentTreeHandler
    {
        ComponentBehavior Behavior { get; }
    }

    public class ComponentBehavior
    {
        private ToolTip toolTip;
        internal ComponentBehavior() { }
        public ToolTip ToolTip => toolTip ?? (toolTip = new ToolTip { ShowAlways = true });
        internal bool HasToolTip => toolTip != null;
    }

    public class RadElementTree
    {
        internal readonly Control control;
        internal RadElementTree(Control control) { this.control = control; }
        public IComponentTreeHandler ComponentTreeHandler => control as IComponentTreeHandler;
        public RadElement GetElementAtPoint(Point point) => (control as RadControl)?.ElementAt(point);
    }

    public class ComponentThemableElementTree : RadElementTree
    {
        internal ComponentThemableElementTree(Control control) : base(control) { }
    }

    public sealed class RadTypeResolver
    {
        private RadTypeResolver() { }
        public static RadTypeResolver Instance { get; } = new RadTypeResolver();
        /// <summary>
        /// Setting this flag changes nothing in this stub; in Telerik it makes the type resolver
        /// look up types in the current assembly.
        /// </summary>
        public bool ResolveTypesInCurrentAssembly { get; set; }
    }

    public class ScreenTipNeededEventArgs : EventArgs
    {
        internal ScreenTipNeededEventArgs(RadItem item) { Item = item; }
        public RadItem Item { get; }
        public int Delay { get; set; } = 500;
    }

    public delegate void ScreenTipNeededEventHandler(object sender, ScreenTipNeededEventArgs e);

    public class ToolTipTextNeededEventArgs : EventArgs
    {
        internal ToolTipTextNeededEventArgs(string text) { ToolTipText = text; }
        public string ToolTipText { get; set; }
    }

    public delegate void ToolTipTextNeededEventHandler(object sender, ToolTipTextNeededEventArgs e);

    public class TextChangingEventArgs : CancelEventArgs
    {
        internal TextChangingEventArgs() { }
    }

    public delegate void TextChangingEventHandler(object sender, TextChangingEventArgs e);

    // Draws text that may hold the small HTML-like markup the program writes
    // (<html>, <b>, <i>, <u>, <br>, <span style="color/background-color">, <color=...>).
    internal static class Markup
    {
        private sealed class Run
        {
            public string Text;
            public FontStyle Style;
            public Color Fore, Back;
            public bool Break;
        }

        private static readonly Regex Tag = new Regex("<(/?)([a-zA-Z]+)([^>]*)>", RegexOptions.Compiled);

        /// <summary>
        /// Any text containing "&lt;b&gt;" counts as markup here, not only text that starts with
        /// "&lt;html&gt;" as in Telerik's HTML-like rendering. Tags are also matched without regard
        /// to case.
        /// </summary>
        internal static bool IsMarkup(string text) =>
            text != null && (text.StartsWith("<html>", StringComparison.OrdinalIgnoreCase) || text.IndexOf("<b>", StringComparison.OrdinalIgnoreCase) >= 0);

        internal static string Strip(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('<') < 0) return text ?? string.Empty;
            return System.Net.WebUtility.HtmlDecode(Tag.Replace(text.Replace("<br>", "\n"), string.Empty));
        }

        private static List<Run> Parse(string text, Color fore)
        {
            var runs = new List<Run>();
            var styles = new Stack<FontStyle>(); styles.Push(FontStyle.Regular);
            var fores = new Stack<Color>(); fores.Push(fore);
            var backs = new Stack<Color>(); backs.Push(Color.Empty);
            int pos = 0;
            foreach (Match m in Tag.Matches(text))
            {
                if (m.Index > pos) Add(runs, text.Substring(pos, m.Index - pos), styles.Peek(), fores.Peek(), backs.Peek());
                pos = m.Index + m.Length;
                bool close = m.Groups[1].Value == "/";
                string name = m.Groups[2].Value.ToLowerInvariant();
                string attrs = m.Groups[3].Value;
                if (name == "br") { runs.Add(new Run { Break = true }); continue; }
                if (name == "b" || name == "i" || name == "u")
                {
                    FontStyle s = name == "b" ? FontStyle.Bold : name == "i" ? FontStyle.Italic : FontStyle.Underline;
                    if (close) { if (styles.Count > 1) styles.Pop(); }
                    else styles.Push(styles.Peek() | s);
                }
                else if (name == "span" || name == "color" || name == "font")
                {
                    if (close)
                    {
                        if (fores.Count > 1) fores.Pop();
                        if (backs.Count > 1) backs.Pop();
                        continue;
                    }
                    Color f = fores.Peek(), b = backs.Peek();
                    var bm = Regex.Match(attrs, "background-color\\s*:\\s*([#\\w]+)", RegexOptions.IgnoreCase);
                    if (bm.Success) b = ToColor(bm.Groups[1].Value, b);
                    var fm = Regex.Match(attrs, "(?<!-)color\\s*[:=]\\s*\"?([#\\w]+)", RegexOptions.IgnoreCase);
                    if (fm.Success) f = ToColor(fm.Groups[1].Value, f);
                    fores.Push(f); backs.Push(b);
                }
            }
            if (pos < text.Length) Add(runs, text.Substring(pos), styles.Peek(), fores.Peek(), backs.Peek());
            return runs;
        }

        private static void Add(List<Run> runs, string s, FontStyle style, Color fore, Color back)
        {
            s = System.Net.WebUtility.HtmlDecode(s);
            var lines = s.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0) runs.Add(new Run { Break = true });
                if (lines[i].Length > 0) runs.Add(new Run { Text = lines[i], Style = style, Fore = fore, Back = back });
            }
        }

        private static Color ToColor(string value, Color fallback)
        {
            try
            {
                var c = ColorTranslator.FromHtml(value);
                return c.IsEmpty ? fallback : c;
            }
            catch (Exception) { return fallback; }
        }

        private sealed class Piece
        {
            public string Text;
            public Font Font;
            public Color Fore, Back;
            public Rectangle Rect;
            public int Line;
        }

        // Lays the runs out in lines no wider than maxWidth (0: no limit).
        private static List<Piece> Layout(string text, Font font, Color fore, int maxWidth, out List<int> lineWidths, out int height)
        {
            var pieces = new List<Piece>();
            lineWidths = new List<int> { 0 };
            int x = 0, line = 0, lineH = font.Height;
            foreach (var r in Parse(text, fore))
            {
                if (r.Break) { line++; x = 0; lineWidths.Add(0); continue; }
                var f = r.Style == font.Style ? font : new Font(font, r.Style);
                foreach (Match w in Regex.Matches(r.Text, "\\S+\\s*|\\s+"))
                {
                    int ww = Width(w.Value, f);
                    if (maxWidth > 0 && x > 0 && x + ww > maxWidth) { line++; x = 0; lineWidths.Add(0); }
                    pieces.Add(new Piece { Text = w.Value, Font = f, Fore = r.Fore, Back = r.Back, Line = line, Rect = new Rectangle(x, line * lineH, ww, lineH) });
                    x += ww;
                    lineWidths[line] = x;
                }
            }
            height = (line + 1) * lineH;
            return pieces;
        }

        // Text width that counts trailing spaces, which measuring alone drops.
        private static int Width(string s, Font f)
        {
            string core = s.TrimEnd();
            int w = core.Length > 0 ? TextRenderer.MeasureText(core, f, Size.Empty, TextFormatFlags.NoPadding).Width : 0;
            int spaces = s.Length - core.Length;
            if (spaces > 0)
                w += spaces * Math.Max(1, TextRenderer.MeasureText("x x", f, Size.Empty, TextFormatFlags.NoPadding).Width
                                           - TextRenderer.MeasureText("xx", f, Size.Empty, TextFormatFlags.NoPadding).Width);
            return w;
        }

        internal static Size Measure(string text, Font font, int maxWidth = 0)
        {
            if (!IsMarkup(text))
                return TextRenderer.MeasureText(text ?? string.Empty, font, new Size(maxWidth > 0 ? maxWidth : int.MaxValue, int.MaxValue), TextFormatFlags.WordBreak);
            List<int> widths;
            int h;
            Layout(text, font, Color.Black, maxWidth, out widths, out h);
            int w = 0;
            foreach (var lw in widths) w = Math.Max(w, lw);
            return new Size(w + 4, h + 2);
        }

        internal static void Draw(Graphics g, string text, Font font, Color fore, Rectangle bounds, ContentAlignment align)
        {
            if (string.IsNullOrEmpty(text)) return;
            if (!IsMarkup(text))
            {
                TextRenderer.DrawText(g, text, font, bounds, fore, Flags(align) | TextFormatFlags.EndEllipsis);
                return;
            }
            List<int> widths;
            int h;
            var pieces = Layout(text, font, fore, bounds.Width, out widths, out h);
            int top = bounds.Y;
            if (IsMiddle(align)) top += (bounds.Height - h) / 2;
            else if (IsBottom(align)) top += bounds.Height - h;
            foreach (var p in pieces)
            {
                int left = bounds.X;
                if (IsCenter(align)) left += (bounds.Width - widths[p.Line]) / 2;
                else if (IsRight(align)) left += bounds.Width - widths[p.Line];
                var r = new Rectangle(left + p.Rect.X, top + p.Rect.Y, p.Rect.Width, p.Rect.Height);
                if (!p.Back.IsEmpty)
                    using (var b = new SolidBrush(p.Back)) g.FillRectangle(b, r);
                TextRenderer.DrawText(g, p.Text, p.Font, r.Location, p.Fore, TextFormatFlags.NoPadding);
            }
        }

        internal static TextFormatFlags Flags(ContentAlignment a)
        {
            var f = TextFormatFlags.WordBreak;
            if (IsCenter(a)) f |= TextFormatFlags.HorizontalCenter;
            else if (IsRight(a)) f |= TextFormatFlags.Right;
            if (IsMiddle(a)) f |= TextFormatFlags.VerticalCenter;
            else if (IsBottom(a)) f |= TextFormatFlags.Bottom;
            return f;
        }

        private static bool IsCenter(ContentAlignment a) => a == ContentAlignment.TopCenter || a == ContentAlignment.MiddleCenter || a == ContentAlignment.BottomCenter;
        private static bool IsRight(ContentAlignment a) => a == ContentAlignment.TopRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.BottomRight;
        private static bool IsMiddle(ContentAlignment a) => a == ContentAlignment.MiddleLeft || a == ContentAlignment.MiddleCenter || a == ContentAlignment.MiddleRight;
        private static bool IsBottom(ContentAlignment a) => a == ContentAlignment.BottomLeft || a == ContentAlignment.BottomCenter || a == ContentAlignment.BottomRight;
    }
}

namespace Telerik.WinControls.Primitives
{
    public class BasePrimitive : VisualElement { }

    public class FillPrimitive : BasePrimitive
    {
        /// <summary>
        /// These gradient settings are plain stored values that raise no change notice and are
        /// never read when painting, so only BackColor shows. In Telerik, a linear GradientStyle
        /// blends the extra colors, up to NumberOfColors of them.
        /// </summary>
        public Color BackColor2 { get; set; }
        public Color BackColor3 { get; set; }
        public GradientStyles GradientStyle { get; set; }
        public int NumberOfColors { get; set; } = 1;
    }

    public class BorderPrimitive : BasePrimitive
    {
        private float width = 1f;
        public BorderBoxStyle BoxStyle { get; set; }
        public float Width { get => width; set { width = value; Changed(); } }
        public float LeftWidth { get; set; } = 1f;
        public float TopWidth { get; set; } = 1f;
        public float RightWidth { get; set; } = 1f;
        public float BottomWidth { get; set; } = 1f;
        public Color LeftColor { get; set; }
        public Color TopColor { get; set; }
        public Color RightColor { get; set; }
        public Color BottomColor { get; set; }

        // Draws this border around r, honouring visibility, colours and widths.
        internal void Paint(Graphics g, Rectangle r, Color fallback)
        {
            if (!IsShown) return;
            Color main = HasForeColor ? ForeColor : fallback;
            if (BoxStyle == BorderBoxStyle.FourBorders)
            {
                Side(g, LeftColor, main, LeftWidth, r.Left, r.Top, r.Left, r.Bottom - 1);
                Side(g, TopColor, main, TopWidth, r.Left, r.Top, r.Right - 1, r.Top);
                Side(g, RightColor, main, RightWidth, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                Side(g, BottomColor, main, BottomWidth, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                return;
            }
            int w = Math.Max(1, (int)Math.Round(Width));
            using (var pen = new Pen(main, w) { Alignment = PenAlignment.Inset })
                g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
        }

        private static void Side(Graphics g, Color c, Color fallback, float w, int x1, int y1, int x2, int y2)
        {
            if (w <= 0) return;
            using (var pen = new Pen(c.IsEmpty ? fallback : c, w)) g.DrawLine(pen, x1, y1, x2, y2);
        }
    }

    public class TextPrimitive : BasePrimitive
    {
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
    }
}

namespace Telerik.WinControls.UI
{
    using Telerik.WinControls.Primitives;

    public class LightVisualElement : RadItem
    {
        public static readonly RadProperty DrawFillProperty = new RadProperty("DrawFill");
        public static readonly RadProperty NumberOfColorsProperty = new RadProperty("NumberOfColors");
        internal static readonly RadProperty DrawBorderProperty = new RadProperty("DrawBorder");

        public bool DrawFill { get => GetLocal(DrawFillProperty, false); set => SetLocal(DrawFillProperty, value); }
        public bool DrawBorder { get => GetLocal(DrawBorderProperty, true); set => SetLocal(DrawBorderProperty, value); }
        public int NumberOfColors { get => GetLocal(NumberOfColorsProperty, 1); set => SetLocal(NumberOfColorsProperty, value); }
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public bool DisableHTMLRendering { get; set; } = true;

        internal bool HasDrawFill => HasLocal(DrawFillProperty);
        internal bool HasDrawBorder => HasLocal(DrawBorderProperty);
    }

    public class StackLayoutElement : LightVisualElement { }

    public class RadButtonItem : RadItem
    {
        private Image image;
        public Image Image { get => image; set { image = value; Changed(); } }
        public int ImageIndex { get; set; } = -1;
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.ImageAndText;
        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public TextImageRelation TextImageRelation { get; set; } = TextImageRelation.Overlay;
    }

    public class RadButtonElement : RadButtonItem
    {
        private readonly FillPrimitive fill = new FillPrimitive();
        private readonly BorderPrimitive border = new BorderPrimitive();
        private readonly TextPrimitive textElement = new TextPrimitive();
        internal Control hostControl;

        public RadButtonElement()
        {
            Children.Add(fill);
            Children.Add(border);
            Children.Add(textElement);
        }

        public FillPrimitive ButtonFillElement => fill;
        public BorderPrimitive BorderElement => border;
        public TextPrimitive TextElement => textElement;

        public override string Text
        {
            get => hostControl != null ? hostControl.Text : base.Text;
            set { if (hostControl != null) hostControl.Text = value; else base.Text = value; }
        }

        // Paints the button as a small element inside a grid cell or a header.
        internal void Paint(Graphics g, Rectangle r, Font font, Color fore)
        {
            if (!IsShown) return;
            Bounds = r;
            if (fill.HasBackColor && fill.BackColor.A > 0)
                using (var b = new SolidBrush(fill.BackColor)) g.FillRectangle(b, r);
            else if (!fill.HasBackColor && border.IsShown && Image == null)
                ButtonRenderer.DrawButton(g, r, System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            bool face = !fill.HasBackColor && border.IsShown && Image == null;
            if (face && !HasForeColor) fore = SystemColors.ControlText;
            if (Image != null && DisplayStyle != DisplayStyle.Text)
            {
                // The image is always centred in r. ImageAlignment and TextImageRelation are not
                // read, unlike Telerik, which places the image and the text according to them.
                var ir = new Rectangle(r.X + (r.Width - Image.Width) / 2, r.Y + (r.Height - Image.Height) / 2, Image.Width, Image.Height);
                g.DrawImage(Image, ir);
            }
            // Markup is stripped and the text is drawn on a single line with an ellipsis, so
            // HTML-like formatting never shows in this button. ImageAndText draws the text over
            // the centred image.
            if (DisplayStyle != DisplayStyle.Image && !string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(g, Markup.Strip(Text), HasFont ? Font : font, r, HasForeColor ? ForeColor : fore,
                    Markup.Flags(TextAlignment) & ~TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }

    public class RadScreenTipElement : RadItem
    {
        public bool EnableCustomSize { get; set; }
    }

    public class RadOffice2007ScreenTipElement : RadScreenTipElement
    {
        public RadOffice2007ScreenTipElement()
        {
            Children.Add(CaptionLabel);
            Children.Add(MainTextLabel);
        }

        public LightVisualElement CaptionLabel { get; } = new LightVisualElement();
        public LightVisualElement MainTextLabel { get; } = new LightVisualElement();
    }

    public class RadScrollBarElement : RadItem
    {
        internal Func<int> getValue;
        internal Action<int> setValue;
        private int value;

        public int Value
        {
            get => getValue != null ? getValue() : value;
            // Value is not checked against any range here, and no value-change event is raised.
            set { if (setValue != null) setValue(value); else this.value = value; }
        }
    }
}
