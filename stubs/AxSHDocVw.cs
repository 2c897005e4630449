// Stand-in for the IE WebBrowser ActiveX control (AxSHDocVw), which no machine here has: a
// control that shows, as plain text, the source of what it navigates to (a file path or an
// http URL). Document gives the mshtml stand-in over that source and its text selection.
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class DWebBrowserEvents2_NewWindow3Event
	{
		public bool cancel;
		public string bstrUrl;
	}

	public class DWebBrowserEvents2_StatusTextChangeEvent
	{
		public string text;

		public DWebBrowserEvents2_StatusTextChangeEvent(string text)
		{
			this.text = text;
		}
	}

	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
	}

	public delegate void DWebBrowserEvents2_NewWindow3EventHandler(object sender, DWebBrowserEvents2_NewWindow3Event e);
	public delegate void DWebBrowserEvents2_StatusTextChangeEventHandler(object sender, DWebBrowserEvents2_StatusTextChangeEvent e);
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	public class AxWebBrowser : UserControl, ISupportInitialize
	{
		TextBox view = new TextBox();
		mshtml.HtmlSourceDocument document;

		public event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
		public event DWebBrowserEvents2_StatusTextChangeEventHandler StatusTextChange;
		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxWebBrowser()
		{
			view.Multiline = true;
			view.ReadOnly = true;
			view.HideSelection = false;
			view.ScrollBars = ScrollBars.Both;
			view.WordWrap = false;
			view.Dock = DockStyle.Fill;
			view.MouseDoubleClick += new MouseEventHandler(view_DoubleClick);
			Controls.Add(view);
		}

		/// <summary>A double-click on a link that opens a new window (target="_blank") asks for that window.</summary>
		void view_DoubleClick(object sender, MouseEventArgs e)
		{
			int start = view.Text.LastIndexOf("<a ", Math.Min(view.SelectionStart, Math.Max(view.Text.Length - 1, 0)), StringComparison.OrdinalIgnoreCase);
			int end = start < 0 ? -1 : view.Text.IndexOf("</a>", start, StringComparison.OrdinalIgnoreCase);
			if(end < view.SelectionStart) return;
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(view.Text.Substring(start, end - start), "^<a [^>]*?href=\"([^\"]*)\"[^>]*target=\"_blank\"");
			if(!m.Success || NewWindow3 == null) return;
			// Navigate here downloads synchronously and raises StatusTextChange and
			// DocumentComplete before it returns, unlike the ActiveX control, which loads
			// asynchronously and raises them later. A failed download shows the exception message
			// as the page text.
			DWebBrowserEvents2_NewWindow3Event args = new DWebBrowserEvents2_NewWindow3Event();
			args.bstrUrl = m.Groups[1].Value;
			// A cancel that a handler sets is never read back, unlike the control, where setting
			// it stops the new window from opening.
			NewWindow3(this, args);
		}

		public AxHost.State OcxState { get; set; }

		public string LocationURL { get; private set; }

		public object Document {
			get { return document; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Navigate(string url)
		{
			string source;
			try {
				using(WebClient wc = new WebClient()) {
					byte[] data = wc.DownloadData(url);
					source = kawagarasu.Util.getEncoding(null, data).GetString(data);
				}
			} catch(Exception ex) {
				source = ex.Message;
			}
			view.Text = source.Replace("\r\n", "\n").Replace("\n", "\r\n");
			document = new mshtml.HtmlSourceDocument(view.Text, view);
			LocationURL = url;
			if(StatusTextChange != null) StatusTextChange(this, new DWebBrowserEvents2_StatusTextChangeEvent(url));
			if(DocumentComplete != null) DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent());
		}

		public override void Refresh()
		{
			if(LocationURL != null) Navigate(LocationURL);
			base.Refresh();
		}
	}
}
