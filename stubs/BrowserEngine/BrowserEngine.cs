// Stand-in for the web browser engine of Mono's System.Windows.Forms.WebBrowser. Mono's WebBrowser hands its work to
// an engine (Gecko or WebKit); neither is served for this system, and without one WebBrowser.Navigate does nothing.
// Mono loads this assembly (named "mono-webkit", type Mono.WebKit.WebBrowser) as its engine when the environment
// variable MONO_BROWSER_ENGINE is "webkit". It shows no page: a navigation fetches the address with an HTTP GET and
// keeps the reply (or the error, as a browser's error page) as the document's text (WebBrowser.DocumentText), then
// reports Navigated and DocumentCompleted on the thread that navigated. An address without a scheme is taken as
// http, as a browser does. Only that is implemented; the other members of the engine's interfaces throw.
using System;
using System.IO;
using System.Net;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    /// <summary>
    /// Shown pages are never drawn, and the events whose handlers are dropped below never fire. A
    /// real engine raises them as the user and the page act.
    /// </summary>
    public sealed class WebBrowser : IWebBrowser, INavigation
    {
        private LoadCommitedEventHandler loadCommited;
        private LoadFinishedEventHandler loadFinished;
        private Page document;
        private int navigation;

        /// <summary>
        /// No view is created and nothing is drawn into the handle, so the control's area stays
        /// blank and the width and height are ignored. A real engine embeds its browser window in
        /// that handle.
        /// </summary>
        bool IWebBrowser.Load(IntPtr handle, int width, int height) => true;
        bool IWebBrowser.Initialized => true;
        IDocument IWebBrowser.Document => document;
        INavigation IWebBrowser.Navigation => this;
        /// <summary>
        /// Stored but never read: a navigation goes to the network whatever this is set to. A real
        /// engine in offline mode does not fetch from the network.
        /// </summary>
        bool IWebBrowser.Offline { get; set; }
        /// <summary>
        /// Shutdown and Stop only advance the counter, so a reply that arrives later is dropped in
        /// Go's callback. The HTTP request itself still runs to its end, whereas a real engine
        /// aborts the load.
        /// </summary>
        void IWebBrowser.Shutdown() => Interlocked.Increment(ref navigation);
        void IWebBrowser.FocusIn(FocusOption focus) { }
        void IWebBrowser.FocusOut() { }
        void IWebBrowser.Activate() { }
        void IWebBrowser.Deactivate() { }
        void IWebBrowser.Resize(int width, int height) { }
        event LoadCommitedEventHandler IWebBrowser.LoadCommited { add { loadCommited += value; } remove { loadCommited -= value; } }
        event LoadFinishedEventHandler IWebBrowser.LoadFinished { add { loadFinished += value; } remove { loadFinished -= value; } }

        void INavigation.Go(string url) => Go(url);
        /// <summary>
        /// The load flags are dropped, so this acts exactly like Go(url). A real engine applies the
        /// flags to the load.
        /// </summary>
        void INavigation.Go(string url, LoadFlags flags) => Go(url);
        void INavigation.Stop() => Interlocked.Increment(ref navigation);

        private void Go(string url)
        {
            string address = url.Contains("://") ? url : "http://" + url;
            int current = Interlocked.Increment(ref navigation);
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                string text = Fetch(address);
                SendOrPostCallback done = ignored =>
                {
                    if (current != navigation)
                    {
                        return;
                    }
                    document = new Page(text);
                    loadCommited?.Invoke(this, new LoadCommitedEventArgs(address));
                    loadFinished?.Invoke(this, new LoadFinishedEventArgs(address));
                };
                if (context != null)
                {
                    context.Post(done, null);
                }
                else
                {
                    done(null);
                }
            });
        }

        private static string Fetch(string address)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = System.Text.Encoding.UTF8;
                    // Every reply is kept as a string, whatever its content type, so an image or a
                    // file download becomes text in DocumentText. A real engine would show the
                    // image or hand the file on.
                    return client.DownloadString(address);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (System.Exception ex)
            {
                return "<html><head><title>Navigation canceled</title></head><body>The page could not be displayed: " + WebUtility.HtmlEncode(ex.Message) + "</body></html>";
            }
        }

        IWindow IWebBrowser.Window { get => throw new NotSupportedException(); }
        /// <summary>
        /// A handler added to this event or to any of the events below is discarded. Key, mouse,
        /// focus, alert, progress, status, security, context-menu, navigation-request and
        /// new-window notices therefore never reach WebBrowser.
        /// </summary>
        event NodeEventHandler IWebBrowser.KeyDown { add { } remove { } }
        event NodeEventHandler IWebBrowser.KeyPress { add { } remove { } }
        event NodeEventHandler IWebBrowser.KeyUp { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseClick { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseDoubleClick { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseDown { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseEnter { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseLeave { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseMove { add { } remove { } }
        event NodeEventHandler IWebBrowser.MouseUp { add { } remove { } }
        event EventHandler IWebBrowser.Focus { add { } remove { } }
        event CreateNewWindowEventHandler IWebBrowser.CreateNewWindow { add { } remove { } }
        event AlertEventHandler IWebBrowser.Alert { add { } remove { } }
        event LoadStartedEventHandler IWebBrowser.LoadStarted { add { } remove { } }
        event ProgressChangedEventHandler IWebBrowser.ProgressChanged { add { } remove { } }
        event StatusChangedEventHandler IWebBrowser.StatusChanged { add { } remove { } }
        event SecurityChangedEventHandler IWebBrowser.SecurityChanged { add { } remove { } }
        event ContextMenuEventHandler IWebBrowser.ContextMenuShown { add { } remove { } }
        event NavigationRequestedEventHandler IWebBrowser.NavigationRequested { add { } remove { } }
        void IWebBrowser.Render(byte[] data) => throw new NotSupportedException();
        void IWebBrowser.Render(string html) => throw new NotSupportedException();
        void IWebBrowser.Render(string html, string uri, string contentType) => throw new NotSupportedException();
        void IWebBrowser.ExecuteScript(string script) => throw new NotSupportedException();
        bool INavigation.CanGoBack { get => throw new NotSupportedException(); }
        bool INavigation.CanGoForward { get => throw new NotSupportedException(); }
        int INavigation.HistoryCount { get => throw new NotSupportedException(); }
        bool INavigation.Back() => throw new NotSupportedException();
        bool INavigation.Forward() => throw new NotSupportedException();
        void INavigation.Home() => throw new NotSupportedException();
        void INavigation.Reload() => throw new NotSupportedException();
        void INavigation.Reload(ReloadOption option) => throw new NotSupportedException();
        void INavigation.Go(int index) => throw new NotSupportedException();
        void INavigation.Go(int index, bool relative) => throw new NotSupportedException();
    }

    // The document of the last navigation: the reply's text, which is both the document and its element.
    internal sealed class Page : IDocument, IElement
    {
        private string html;

        internal Page(string html)
        {
            this.html = html;
        }

        IElement IDocument.DocumentElement => this;
        /// <summary>
        /// Returns the reply exactly as fetched, and a set only replaces that string. A real engine
        /// serializes this from its parsed DOM, and a set changes the live page.
        /// </summary>
        string IElement.OuterHTML { get => html; set => html = value; }

        IElement IDocument.Active { get => throw new NotSupportedException(); }
        string IDocument.ActiveLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        IElementCollection IDocument.Anchors { get => throw new NotSupportedException(); }
        IElementCollection IDocument.Applets { get => throw new NotSupportedException(); }
        string IDocument.Background { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        string IDocument.BackColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        IElement IDocument.Body { get => throw new NotSupportedException(); }
        string IDocument.Charset { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        string IDocument.Cookie { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        IDocumentType IDocument.DocType { get => throw new NotSupportedException(); }
        string IDocument.Domain { get => throw new NotSupportedException(); }
        string IDocument.ForeColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        IElementCollection IDocument.Forms { get => throw new NotSupportedException(); }
        IElementCollection IDocument.Images { get => throw new NotSupportedException(); }
        IDOMImplementation IDocument.Implementation { get => throw new NotSupportedException(); }
        string IDocument.LinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        IElementCollection IDocument.Links { get => throw new NotSupportedException(); }
        IStylesheetList IDocument.Stylesheets { get => throw new NotSupportedException(); }
        string IDocument.Title { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        string IDocument.Url { get => throw new NotSupportedException(); }
        string IDocument.VisitedLinkColor { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        IWindow IDocument.Window { get => throw new NotSupportedException(); }
        event EventHandler IDocument.LoadStopped { add { } remove { } }
        IAttribute IDocument.CreateAttribute(string name) => throw new NotSupportedException();
        IElement IDocument.CreateElement(string tagName) => throw new NotSupportedException();
        IElement IDocument.GetElementById(string id) => throw new NotSupportedException();
        IElement IDocument.GetElement(int x, int y) => throw new NotSupportedException();
        IElementCollection IDocument.GetElementsByTagName(string id) => throw new NotSupportedException();
        void IDocument.Write(string text) => throw new NotSupportedException();
        string IDocument.InvokeScript(string script) => throw new NotSupportedException();
        int IDocument.GetHashCode() => throw new NotSupportedException();
        IAttributeCollection INode.Attributes { get => throw new NotSupportedException(); }
        INodeList INode.ChildNodes { get => throw new NotSupportedException(); }
        INode INode.FirstChild { get => throw new NotSupportedException(); }
        INode INode.LastChild { get => throw new NotSupportedException(); }
        string INode.LocalName { get => throw new NotSupportedException(); }
        INode INode.Next { get => throw new NotSupportedException(); }
        IDocument INode.Owner { get => throw new NotSupportedException(); }
        INode INode.Parent { get => throw new NotSupportedException(); }
        INode INode.Previous { get => throw new NotSupportedException(); }
        NodeType INode.Type { get => throw new NotSupportedException(); }
        string INode.Value { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        IntPtr INode.AccessibleObject { get => throw new NotSupportedException(); }
        event NodeEventHandler INode.Click { add { } remove { } }
        event NodeEventHandler INode.DoubleClick { add { } remove { } }
        event NodeEventHandler INode.KeyDown { add { } remove { } }
        event NodeEventHandler INode.KeyPress { add { } remove { } }
        event NodeEventHandler INode.KeyUp { add { } remove { } }
        event NodeEventHandler INode.MouseDown { add { } remove { } }
        event NodeEventHandler INode.MouseEnter { add { } remove { } }
        event NodeEventHandler INode.MouseLeave { add { } remove { } }
        event NodeEventHandler INode.MouseMove { add { } remove { } }
        event NodeEventHandler INode.MouseOver { add { } remove { } }
        event NodeEventHandler INode.MouseUp { add { } remove { } }
        event NodeEventHandler INode.OnFocus { add { } remove { } }
        event NodeEventHandler INode.OnBlur { add { } remove { } }
        INode INode.InsertBefore(INode newChild, INode refChild) => throw new NotSupportedException();
        INode INode.ReplaceChild(INode newChild, INode oldChild) => throw new NotSupportedException();
        INode INode.RemoveChild(INode child) => throw new NotSupportedException();
        INode INode.AppendChild(INode child) => throw new NotSupportedException();
        void INode.FireEvent(string eventName) => throw new NotSupportedException();
        int INode.GetHashCode() => throw new NotSupportedException();
        bool INode.Equals(object obj) => throw new NotSupportedException();
        void INode.AttachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        void INode.DetachEventHandler(string eventName, EventHandler handler) => throw new NotSupportedException();
        void INode.AttachEventHandler(string eventName, global::System.Delegate handler) => throw new NotSupportedException();
        void INode.DetachEventHandler(string eventName, global::System.Delegate handler) => throw new NotSupportedException();
        IElementCollection IElement.All { get => throw new NotSupportedException(); }
        IElementCollection IElement.Children { get => throw new NotSupportedException(); }
        int IElement.ClientWidth { get => throw new NotSupportedException(); }
        int IElement.ClientHeight { get => throw new NotSupportedException(); }
        int IElement.ScrollHeight { get => throw new NotSupportedException(); }
        int IElement.ScrollWidth { get => throw new NotSupportedException(); }
        int IElement.ScrollLeft { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        int IElement.ScrollTop { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        int IElement.OffsetHeight { get => throw new NotSupportedException(); }
        int IElement.OffsetWidth { get => throw new NotSupportedException(); }
        int IElement.OffsetLeft { get => throw new NotSupportedException(); }
        int IElement.OffsetTop { get => throw new NotSupportedException(); }
        IElement IElement.OffsetParent { get => throw new NotSupportedException(); }
        string IElement.InnerText { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        string IElement.InnerHTML { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        string IElement.OuterText { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        string IElement.Style { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        int IElement.TabIndex { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        string IElement.TagName { get => throw new NotSupportedException(); }
        bool IElement.Disabled { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        global::System.IO.Stream IElement.ContentStream { get => throw new NotSupportedException(); }
        IElement IElement.AppendChild(IElement child) => throw new NotSupportedException();
        void IElement.Blur() => throw new NotSupportedException();
        void IElement.Focus() => throw new NotSupportedException();
        bool IElement.HasAttribute(string name) => throw new NotSupportedException();
        string IElement.GetAttribute(string name) => throw new NotSupportedException();
        IElementCollection IElement.GetElementsByTagName(string id) => throw new NotSupportedException();
        int IElement.GetHashCode() => throw new NotSupportedException();
        void IElement.ScrollIntoView(bool alignWithTop) => throw new NotSupportedException();
        void IElement.SetAttribute(string name, string value) => throw new NotSupportedException();
    }
}
