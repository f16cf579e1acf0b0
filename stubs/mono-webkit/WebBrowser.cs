// Stand-in for the HTML engine behind System.Windows.Forms.WebBrowser (on Windows: Internet Explorer).
// Debian's Mono has none (no gluezilla), so Document stays null and DocumentText reads back "".
// Mono.WebBrowser.Manager loads this assembly (mono-webkit.dll beside the program) when
// MONO_BROWSER_ENGINE=webkit. It renders nothing: it holds the page's HTML text and hands it back.
// One object is the engine, its navigation, its document and the document's <html> element.
using System;
using System.Collections;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

#pragma warning disable 67
namespace Mono.WebKit
{
	public class WebBrowser : IWebBrowser, IDocument, IElement, INavigation
	{
		string html = "";

		// the page text; setting it finishes loading (WinForms' Document works only after LoadFinished)
		public string OuterHTML {
			get { return html; }
			set { html = value ?? ""; if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs("about:blank")); }
		}
		/// <summary>
		/// Only the "HTML" tag finds anything, and then only this object; a browser's DOM returns
		/// every element of that tag in the page.
		/// </summary>
		public IElementCollection GetElementsByTagName(string id) {
			Elements list = new Elements();
			if (id.ToUpperInvariant() == "HTML") list.Add(this);
			return list;
		}
		// going to about:blank (HtmlDocument.OpenNew) empties the page
		public void Go(string url, LoadFlags flags) { OuterHTML = ""; }
		public void Go(string url) { Go(url, LoadFlags.None); }
		public bool Load(IntPtr handle, int width, int height) { return true; }
		public IDocument Document => this;
		public INavigation Navigation => this;
		public IElement DocumentElement => this;
		public IElement Body => this;
		public IDocument Owner => this;
		public string InnerHTML { get => html; set => OuterHTML = value; }
		/// <summary>
		/// Gives back the stored HTML with its tags, where a browser's InnerText gives the page's
		/// text without markup.
		/// </summary>
		public string InnerText { get => html; set => OuterHTML = value; }
		public string OuterText { get => html; set => OuterHTML = value; }
		public void Write(string text) { OuterHTML = html + text; }
		public string TagName => "HTML";
		public string LocalName => "html";
		public string Url => "about:blank";
		public bool Initialized => true;
		public System.IO.Stream ContentStream => new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(html));

		// the rest does nothing
		public void Shutdown() { } public void Activate() { } public void Deactivate() { } public void Resize(int w, int h) { }
		public void Render(byte[] data) { } public void Render(string h) { } public void Render(string h, string uri, string type) { }
		public void ExecuteScript(string script) { } public void FocusIn(FocusOption focus) { } public void FocusOut() { }
		public IWindow Window => null; public bool Offline { get => false; set { } }
		public void Go(int index) { } public void Go(int index, bool relative) { } public bool Back() => false; public bool Forward() => false;
		public void Home() { } public void Stop() { }
		// WebBrowser.Refresh (called whenever a modal dialog disables the form) forgets the document until a reload finishes
		public void Reload() { OuterHTML = html; } public void Reload(ReloadOption option) { OuterHTML = html; }
		public bool CanGoBack => false; public bool CanGoForward => false; public int HistoryCount => 0;
		/// <summary>
		/// Title is always empty here, whatever &lt;title&gt; the stored HTML holds, and setting it
		/// is ignored.
		/// </summary>
		public string Title { get => ""; set { } } public string Charset { get => "utf-8"; set { } } public string Cookie { get => ""; set { } }
		public string ActiveLinkColor { get => ""; set { } } public string BackColor { get => ""; set { } } public string Background { get => ""; set { } }
		public string ForeColor { get => ""; set { } } public string LinkColor { get => ""; set { } } public string VisitedLinkColor { get => ""; set { } }
		public string Domain => ""; public IElement Active => null; public IDocumentType DocType => null;
		public IElementCollection Anchors => new Elements(); public IElementCollection Applets => new Elements();
		public IElementCollection Forms => new Elements(); public IElementCollection Images => new Elements();
		public IElementCollection Links => new Elements(); public IElementCollection All => new Elements();
		public IElementCollection Children => new Elements(); public INodeList ChildNodes => new Elements();
		public IDOMImplementation Implementation => null; public IStylesheetList Stylesheets => null;
		public IAttribute CreateAttribute(string name) => throw new NotSupportedException();
		public IElement CreateElement(string tagName) => throw new NotSupportedException();
		/// <summary>
		/// GetElementById always gives null, where a browser's DOM returns the element whose id
		/// matches.
		/// </summary>
		public IElement GetElement(int x, int y) => null; public IElement GetElementById(string id) => null;
		public string InvokeScript(string script) => "";
		public bool Disabled { get => false; set { } } public string Style { get => ""; set { } } public int TabIndex { get => 0; set { } }
		public int ClientHeight => 0; public int ClientWidth => 0; public int OffsetHeight => 0; public int OffsetLeft => 0;
		public int OffsetTop => 0; public int OffsetWidth => 0; public IElement OffsetParent => null; public int ScrollHeight => 0;
		public int ScrollWidth => 0; public int ScrollLeft { get => 0; set { } } public int ScrollTop { get => 0; set { } }
		void IElement.Focus() { } public void Blur() { } public void ScrollIntoView(bool alignWithTop) { }
		public string GetAttribute(string name) => null; public bool HasAttribute(string name) => false; public void SetAttribute(string name, string value) { }
		public NodeType Type => NodeType.Element; public string Value { get => null; set { } } public IntPtr AccessibleObject => IntPtr.Zero;
		public IAttributeCollection Attributes => null; public INode FirstChild => null; public INode LastChild => null;
		public INode Next => null; public INode Previous => null; public INode Parent => null;
		public IElement AppendChild(IElement child) => throw new NotSupportedException();
		public INode AppendChild(INode child) => throw new NotSupportedException();
		public INode InsertBefore(INode newChild, INode refChild) => throw new NotSupportedException();
		public INode RemoveChild(INode child) => throw new NotSupportedException();
		public INode ReplaceChild(INode newChild, INode oldChild) => throw new NotSupportedException();
		public void AttachEventHandler(string name, Delegate handler) { } public void AttachEventHandler(string name, EventHandler handler) { }
		public void DetachEventHandler(string name, Delegate handler) { } public void DetachEventHandler(string name, EventHandler handler) { }
		public void FireEvent(string eventName) { }
		public event EventHandler Focus, LoadStopped;
		public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove,
			MouseUp, Click, DoubleClick, MouseOver, OnBlur, OnFocus;
		public event AlertEventHandler Alert;
		public event ContextMenuEventHandler ContextMenuShown;
		public event CreateNewWindowEventHandler CreateNewWindow;
		public event LoadCommitedEventHandler LoadCommited;
		public event LoadFinishedEventHandler LoadFinished;
		public event LoadStartedEventHandler LoadStarted;
		public event NavigationRequestedEventHandler NavigationRequested;
		public event ProgressChangedEventHandler ProgressChanged;
		public event SecurityChangedEventHandler SecurityChanged;
		public event StatusChangedEventHandler StatusChanged;
	}

	// the list GetElementsByTagName hands back
	class Elements : ArrayList, IElementCollection
	{
		IElement IElementCollection.this[int i] { get => (IElement)base[i]; set => base[i] = value; }
		INode INodeList.this[int i] { get => (INode)base[i]; set => base[i] = value; }
	}
}
