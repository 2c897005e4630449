/*
 * Drives the two browser views of the main form end to end. The first test checks that the summary
 * tab shows the summary file's source and replaces it on each update. It then checks that
 * double-clicking a target="_blank" link has its new window stopped and its URL passed on. The
 * second test builds XPaths from a text selection in the XPath tab, joins them into a row's check
 * XPath, and confirms that the diff test then keeps only the chosen content.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using kawagarasu;
using Xunit;

namespace Tests
{
	public class BrowserTests
	{
		[Fact]
		public void BrowserTabShowsSummaryReloadsAndSendsNewWindowsOut()
		{
			Gui.Run(g => {
				Directory.CreateDirectory(Gui.BaseDir);
				// The summary file starts as a single link with target="_blank", so
				// menuUpdateBrowser_Click has a link to show and, later, to double-click.
				File.WriteAllText(g.Form.getHtmlPath(), "<a href=\"http://127.0.0.1:1/x\" target=\"_blank\">one</a>");
				AxSHDocVw.AxWebBrowser browser = g.Get<AxSHDocVw.AxWebBrowser>("axWebBrowser1");
				g.Click("menuUpdateBrowser_Click");
				TextBox view = (TextBox)browser.Controls[0];
				Assert.Contains("one", view.Text);
				File.WriteAllText(g.Form.getHtmlPath(), "<p>two</p>");
				g.Click("menuUpdateBrowser_Click");
				// After the file is rewritten, the next update must replace the view's text
				// entirely, so it equals the new source exactly.
				Assert.Equal("<p>two</p>", view.Text);
				File.WriteAllText(g.Form.getHtmlPath(), "<a href=\"http://127.0.0.1:1/x\" target=\"_blank\">one</a>");
				g.Click("menuUpdateBrowser_Click");
				g.Get<TabControl>("tabControl1").SelectTab("tabBrowser");
				// The caret goes inside "one", between "<a " and "</a>". A double-click must land
				// there for the link's href to be read.
				view.Select(view.Text.IndexOf("one"), 0);
				string opened = null;
				bool noShellOpener = false;
				// This handler is added after any the form registered, so it runs last. It records
				// the URL only if an earlier handler set cancel, so a match shows the window was
				// stopped and its URL handed on.
				browser.NewWindow3 += (s, e) => opened = e.cancel ? e.bstrUrl : null;
				try {
					// OnMouseDoubleClick is protected, so reflection calls it to raise the view's
					// MouseDoubleClick as a real double-click would.
					typeof(Control).GetMethod("OnMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(view, new object[] {new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)});
				} catch(System.Reflection.TargetInvocationException ex) {
					// Only a Win32Exception thrown inside the double-click is accepted in place of
					// the recorded URL.
					noShellOpener = ex.InnerException is System.ComponentModel.Win32Exception;
				}
				Assert.True(noShellOpener || opened == "http://127.0.0.1:1/x");
			});
		}

		[Fact]
		public void XPathTabFindsPathsOfSelectionAndUpdatesCheckXPath()
		{
			using(Server s = new Server()) {
				// div#top holds the word "head", which must not reach the diff test once the check
				// XPath is set. "target" sits in the second p of the second div.
				string url = s.Put("x.html", "<html><head><title>X</title></head><body>\n<div id=\"top\">head</div>\n<div class=\"content\"><p>alpha</p><p>target word</p></div>\n</body></html>");
				Gui.Run(g => {
					g.AddUrl(url);
					g.SelectRow(0);
					g.Click("menuShowInXPathBrowser_Click");
					Assert.Equal("tabXPath", g.Get<TabControl>("tabControl1").SelectedTab.Name);
					TextBox view = (TextBox)g.Get<AxSHDocVw.AxWebBrowser>("webBrowserXPath").Controls[0];
					// Selecting the six letters of "target" is expected to pick p[2] inside
					// div[2], the second div under body.
					view.Select(view.Text.IndexOf("target"), 6);
					g.Click("btnSelect_Click");
					Func<string, string> text = name => g.Get<TextBox>(name).Text;
					Assert.Equal("/html/body/div[2]/p[2]", text("txtXPathAbsolute"));
					Assert.Equal("", text("txtXPathRelative"));
					Assert.Equal("<p>target word</p>", g.Get<SourceForm>("sourceForm").Controls[0].Text);
					// Calling the handler with btnAddAbsolute as sender adds the absolute path;
					// the later call with btnAddRelative adds the relative one.
					g.Call("btnAddXPath_Click", g.Get<Button>("btnAddAbsolute"), EventArgs.Empty);
					g.Click("btnSelectUpper_Click");
					Assert.Equal("/html/body/div[2]", text("txtXPathAbsolute"));
					Assert.Equal("//div[@class=\"content\"]", text("txtXPathRelative"));
					Assert.StartsWith("<div class=\"content\"><p>alpha</p><p>target word</p>", g.Get<SourceForm>("sourceForm").Controls[0].Text);
					g.Call("btnAddXPath_Click", g.Get<Button>("btnAddRelative"), EventArgs.Empty);
					// Added paths are joined with "|", XPath's union operator, in the order they
					// were added.
					Assert.Equal("/html/body/div[2]/p[2]|//div[@class=\"content\"]", text("txtXPath"));
					g.Click("btnUpdateXPath_Click");
					Assert.Equal("tabPage", g.Get<TabControl>("tabControl1").SelectedTab.Name);
					// btnUpdateXPath_Click copies the joined path into the row's CheckXPath and
					// switches back to the page list tab.
					Assert.Equal("/html/body/div[2]/p[2]|//div[@class=\"content\"]", g.Pages.Page.Rows[0]["CheckXPath"]);
					g.SelectRow(0);
					g.Click("toolStripMenuItem1_Click");
					string compared = g.Get<TestForm>("testForm").Controls[0].Text;
					// With that union as the check XPath, the diff test keeps the content div's
					// text and drops div#top's "head".
					Assert.Contains("target word", compared);
					Assert.DoesNotContain("head", compared);
				});
			}
		}
	}
}
