/*
 * Drives the kawagarasu main form through Gui.Run callbacks and checks its page list. It covers
 * startup tabs, adding pages from HTML, feeds, local files and unreachable URLs, saving with
 * authentication checks, OPML and bookmark import, deletion, and the search dialog. Each test
 * works through the g helper. It reads the texts shown in g.Messages and queues dialog answers in
 * g.Answers and file names in g.Files before the click that asks for them. A Server supplies the
 * HTTP pages, and temporary files supply the local ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using kawagarasu;
using Xunit;

namespace Tests
{
	public class PageListTests
	{
		/// <summary>
		/// Holds the title and meta description that become a page's Title and Comment. It is
		/// served both over HTTP and from a temporary file.
		/// </summary>
		const string Html = "<html><head><title>Top page</title><meta name=\"description\" content=\"About us\"></head><body><p>hello</p></body></html>";

		[Fact]
		public void StartOpensTabsAndDefaultGroup()
		{
			Gui.Run(g => {
				// The tab names are compared in order, so tab order matters as well as the names.
				Assert.Equal(new[] {"tabPage", "tabBrowser", "tabConfig", "tabXPath"}, g.Get<TabControl>("tabControl1").TabPages.Cast<TabPage>().Select(t => t.Name));
				Assert.Equal("デフォルトグループ", g.Pages.GroupDef.Rows[0]["GroupName"]);
				Assert.NotNull(g.Checker);
			});
		}

		[Fact]
		public void AddHtmlFeedsFileAndUnreachable()
		{
			using(Server s = new Server()) {
				string html = s.Put("a.html", Html);
				string rss = s.Put("rss.xml", "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>R</title><description>RD</description><link>http://r.example/</link><item><title>i1</title><description>d1</description></item></channel></rss>", "application/rss+xml");
				// The Atom feed is sent as text/plain, so row 2 can only be recognised as a feed
				// from its content. Its expected LinkUrl is the plain link, not the rel=self one.
				string atom = s.Put("atom.xml", "<?xml version=\"1.0\"?><feed xmlns=\"http://www.w3.org/2005/Atom\"><title>A</title><subtitle>AS</subtitle><link rel=\"self\" type=\"application/atom+xml\" href=\"http://a.example/feed\"/><link href=\"http://a.example/\"/><entry><title>e1</title><content>c1</content></entry></feed>", "text/plain");
				string file = Path.GetTempFileName();
				File.WriteAllText(file, Html);
				Gui.Run(g => {
					g.AddUrl(html);
					g.AddUrl(rss);
					g.AddUrl(atom);
					g.AddUrl("file://" + file);
					// Port 1 is expected to refuse connections. AddAnyway keeps the row anyway
					// with an empty Title, and the second shown message is the prompt about adding
					// despite the error.
					g.AddAnyway("http://127.0.0.1:1/none");
					// Adding the same URL again is refused, so six adds leave five rows and the
					// last message names the duplicate.
					g.AddUrl(html);
					DSKS.PageRow[] rows = g.Pages.Page.Rows.Cast<DSKS.PageRow>().ToArray();
					// On failure, the assertion message lists every shown message and stored URL.
					Assert.True(rows.Length == 5, string.Join("|", g.Messages) + string.Join("|", rows.Select(r => r.Url)));
					Assert.Equal(new[] {"Top page", "About us"}, new[] {rows[0].Title, rows[0].Comment});
					// Feeds get CheckXPath set to the item title and description paths joined with
					// |.
					Assert.Equal(new[] {"R", "RD", "http://r.example/", "//item/title|//item/description"}, new[] {rows[1].Title, rows[1].Comment, rows[1].LinkUrl, rows[1].CheckXPath});
					Assert.Equal(new[] {"A", "AS", "http://a.example/", "//entry/title|//entry/content"}, new[] {rows[2].Title, rows[2].Comment, rows[2].LinkUrl, rows[2].CheckXPath});
					Assert.Equal("Top page", rows[3].Title);
					Assert.Equal(new[] {"http://127.0.0.1:1/none", ""}, new[] {rows[4].Url, rows[4].Title});
					Assert.Equal("エラーがありましたが追加しますか？", g.Messages[1]);
					Assert.Equal(html + "は既に登録されています。", g.Messages.Last());
				});
			}
		}

		[Fact]
		public void SaveRefusesIncompleteAuthAndReadsBack()
		{
			Gui.Run(g => {
				g.AddAnyway("http://127.0.0.1:1/p");
				// Basic authentication without a user and password must block saving, so no
				// pages.xml is written until AuthType is cleared.
				g.Pages.Page.Rows[0]["AuthType"] = "Basic認証";
				g.Click("menuSave_Click");
				Assert.Contains("で認証する場合はユーザ・パスワードを設定してください。", g.Messages.Last());
				Assert.False(File.Exists(Gui.BaseDir + "/pages.xml"));
				g.Pages.Page.Rows[0]["AuthType"] = "";
				g.Click("menuSave_Click");
				Assert.True(File.Exists(Gui.BaseDir + "/pages.xml"));
			});
			// The second run, passed false, must find the row saved by the first, both in the data
			// set and in the grid.
			Gui.Run(g => {
				Assert.Equal("http://127.0.0.1:1/p", g.Pages.Page.Rows[0]["Url"]);
				Assert.Equal(1, g.Grid.Rows.Count);
			}, false);
		}

		[Fact]
		public void ImportOpmlAndShiftJisBookmarks()
		{
			string opml = Path.GetTempFileName() + ".opml";
			// There are four outlines, and the one without htmlUrl is skipped, giving 3 imports.
			// T1's text equals its title and yields an empty Comment, while T2's differing text C2
			// becomes its Comment.
			File.WriteAllText(opml, "<opml><body><outline title=\"T1\" text=\"T1\" htmlUrl=\"http://o.example/1\"/><outline title=\"T2\" text=\"C2\" htmlUrl=\"http://o.example/2\"/><outline text=\"no url\"/><outline title=\"T3\" htmlUrl=\"http://o.example/3\"/></body></opml>");
			string bookmarks = Path.GetTempFileName() + ".html";
			// The bookmarks are written as Shift_JIS bytes with no charset declaration. Only the
			// absolute link is imported, not the relative rel.html one.
			File.WriteAllBytes(bookmarks, Encoding.GetEncoding("shift_jis").GetBytes("<DL><DT><A HREF=\"http://b.example/\">日本語のしおり</A><DT><A HREF=\"rel.html\">相対</A></DL>"));
			Gui.Run(g => {
				g.Files.Enqueue(opml);
				g.Click("menuImportOPML_Click");
				g.Files.Enqueue(bookmarks);
				g.Click("menuImportHtml_Click");
				// Importing the OPML file as HTML bookmarks yields zero imports, the third
				// message.
				g.Files.Enqueue(opml);
				g.Click("menuImportHtml_Click");
				Assert.Equal(new[] {"3件インポートしました。", "1件インポートしました。", "0件インポートしました。"}, g.Messages);
				// Row 3 is the bookmark, because rows 0 to 2 come from the OPML import.
				Assert.Equal(new object[] {"T1", "", "T2", "C2", "日本語のしおり"}, new[] {g.Pages.Page.Rows[0]["Title"], g.Pages.Page.Rows[0]["Comment"], g.Pages.Page.Rows[1]["Title"], g.Pages.Page.Rows[1]["Comment"], g.Pages.Page.Rows[3]["Title"]});
			});
		}

		[Fact]
		public void DeleteRemovesRowRecordAndStoredCopy()
		{
			Gui.Run(g => {
				g.AddAnyway("http://127.0.0.1:1/a");
				g.AddAnyway("http://127.0.0.1:1/b");
				// A page's stored copy sits in the data directory, named by the MD5 of its URL
				// plus .html. Deleting the page must remove that copy.
				string copy = g.Form.getDataDir().FullName + "/" + Util.toMd5("http://127.0.0.1:1/a") + ".html";
				File.WriteAllText(copy, "x");
				// With no row selected, the delete button only shows a message.
				g.Click("btnDel_Click");
				Assert.Equal("削除するには表の左をクリックして行を選択する必要があります。", g.Messages.Last());
				g.SelectRow(0);
				g.Click("btnDel_Click");
				Assert.Equal(new object[] {"http://127.0.0.1:1/b"}, g.Pages.Page.Rows.Cast<DSKS.PageRow>().Select(r => r.Url));
				// After row 0 is deleted, ChangedData holds a single record.
				Assert.Equal(1, g.Form.getChangesDataSet().ChangedData.Select().Length);
				Assert.False(File.Exists(copy));
				copy = g.Form.getDataDir().FullName + "/" + Util.toMd5("http://127.0.0.1:1/b") + ".html";
				File.WriteAllText(copy, "x");
				// Deleting through the grid itself must clear the row, its changes record and its
				// stored copy, just as the button does.
				Gui.DeleteRow(g.Grid, 0);
				Assert.Equal(0, g.Pages.Page.Rows.Count + g.Form.getChangesDataSet().ChangedData.Select().Length);
				Assert.False(File.Exists(copy));
			});
		}

		[Fact]
		public void SearchModesAndBadRegex()
		{
			Gui.Run(g => {
				foreach(string u in new[] {"http://x/apple", "http://x/banana", "http://x/apricot"}) g.AddAnyway(u);
				g.Click("menuSearch_Click");
				SearchForm f = g.Get<SearchForm>("searchForm");
				Func<string, Control> c = name => f.Controls.Find(name, true)[0];
				Func<string> search = () => {
					// btnSearch_Click is non-public, so it is invoked by reflection with a null
					// sender and null arguments. The result label's text is returned.
					typeof(SearchForm).GetMethod("btnSearch_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] {null, null});
					return c("lblResult").Text;
				};
				((ComboBox)c("cbxCol")).SelectedIndex = 0;
				c("txtSearchText").Text = "ap";
				// The pattern "ap" matches row 0 (apple) and row 2 (apricot). Searching down from
				// a selected row 0 finds 0, then 2, then wraps back to 0.
				g.SelectRow(0);
				((RadioButton)c("radDown")).Checked = true;
				Assert.Equal("見つかりました。", search());
				Assert.Equal(0, g.Grid.SelectedRows[0].Index);
				Assert.Equal("見つかりました。", search());
				Assert.Equal(2, g.Grid.SelectedRows[0].Index);
				Assert.Equal("見つかりました。", search());
				Assert.Equal(0, g.Grid.SelectedRows[0].Index);
				((RadioButton)c("radFin")).Checked = true;
				// In this mode the search stops at the end, so from row 2 no further match is
				// found.
				search();
				g.SelectRow(2);
				Assert.Equal("見つかりませんでした。", search());
				((RadioButton)c("radConfirm")).Checked = true;
				// This mode asks before restarting from the top, and the queued Yes answer lets it
				// find a match.
				search();
				g.SelectRow(2);
				g.Answers.Enqueue(DialogResult.Yes);
				Assert.Equal("見つかりました。", search());
				Assert.Equal("先頭から検索しますか？", g.Messages.Last());
				((CheckBox)c("cbxReg")).Checked = true;
				// An unparsable pattern leaves the result label empty and shows an error message.
				c("txtSearchText").Text = "(";
				Assert.Equal("", search());
				Assert.StartsWith("正規表現が不正です。", g.Messages.Last());
				f.Close();
				// Closing the form stores the mode last chosen, the confirming one, as SearchMode
				// 1.
				Assert.Equal(1, kawagarasu.Properties.Settings.Default.SearchMode);
			});
		}
	}
}
