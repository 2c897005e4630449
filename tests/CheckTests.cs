/*
 * Runs whole update checks through the main form against a local HTTP server. The tests assert on
 * the shown messages, the summary HTML, the log, the saved history, and the outgoing FTP uploads
 * and mail. Each test serves pages with Server.Put, which returns their URL and can be called
 * again to change a page between checks. Every test runs its steps inside Gui.Run and sets the
 * Settings.Default values it relies on before the check they govern. page wraps a body in a
 * minimal HTML page. summary reads a generated summary file, by default the all-pages file named
 * in the settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using kawagarasu;
using Xunit;
using Settings = kawagarasu.Properties.Settings;

namespace Tests
{
	public class CheckTests
	{
		static string page(string body)
		{
			return "<html><head><title>T</title></head><body>" + body + "</body></html>";
		}

		static string summary(string file = null)
		{
			// Reads from Gui.BaseDir, where checks write their output. Pass a group's file name to
			// read that group's page instead.
			return File.ReadAllText(Gui.BaseDir + "/" + (file ?? Settings.Default.AllPageHtml));
		}

		[Fact]
		public void CheckNowStoresThenReportsNewLinesThenNothing()
		{
			using(Server s = new Server()) {
				string url = s.Put("a.html", page("<p>first line</p>\n"));
				Gui.Run(g => {
					g.AddUrl(url);
					g.Click("menuCheckNow_Click");
					// The first check of a new page counts as an update ("1 update out of 1"). It
					// stores the fetched page in the data folder under the MD5 of its URL.
					Assert.Equal("1件中1件の更新がありました。", g.Messages.Last());
					Assert.True(File.Exists(g.Form.getDataDir().FullName + "/" + Util.toMd5(url) + ".html"));
					s.Put("a.html", page("<p>first line</p>\n<p>added news</p>\n"));
					g.Click("menuCheckNow_Click");
					Assert.Equal("1件中1件の更新がありました。", g.Messages.Last());
					// Only the added line reaches the summary, followed by <br/>; the unchanged
					// first line is left out.
					Assert.Contains("added news<br/>", summary());
					Assert.DoesNotContain("first line", summary());
					// A check that finds updates is expected to switch to the browser tab and show
					// the new summary there.
					Assert.Equal("tabBrowser", g.Get<TabControl>("tabControl1").SelectedTab.Name);
					Assert.Contains("added news", g.Get<AxSHDocVw.AxWebBrowser>("axWebBrowser1").Controls[0].Text);
					g.Click("menuCheckNow_Click");
					// A third check of unchanged content reports that there were no updates.
					Assert.Equal("更新はありませんでした。", g.Messages.Last());
				});
			}
		}

		[Fact]
		public void DiffTestShowsTextThatEachFilterLeaves()
		{
			using(Server s = new Server()) {
				string url = s.Put("f.html", page("<div id=\"menu\">menu text</div>\n<div id=\"main\"><p>keep me</p>\n<p class=\"ad\">ad text</p></div>\n<p>START</p>\n<p>between one</p>\n<p>END</p>\n<p>tail</p>"));
				Gui.Run(g => {
					g.AddUrl(url);
					DSKS.PageRow row = (DSKS.PageRow)g.Pages.Page.Rows[0];
					// test reruns the diff test on row 0 and returns its text, so each call sees
					// the filter fields as they were just set.
					Func<string> test = () => {
						g.SelectRow(0);
						g.Click("toolStripMenuItem1_Click");
						return g.Get<TestForm>("testForm").Controls[0].Text;
					};
					Assert.Contains("menu text", test());
					// The check XPath keeps only div#main, and the exclude XPath then removes the
					// ad paragraph inside it.
					row.CheckXPath = "//div[@id='main']";
					row.CheckExcludeXPath = "//p[@class='ad']";
					string t = test();
					Assert.Contains("keep me", t);
					Assert.DoesNotContain("menu text", t);
					Assert.DoesNotContain("ad text", t);
					row.CheckXPath = "";
					row.CheckExcludeXPath = "";
					// With the XPaths cleared, only the text between the START and END markers is
					// kept, dropping the menu before it and the tail after it.
					row.CheckRangeStart = "START";
					row.CheckRangeEnd = "END";
					t = test();
					Assert.Contains("between one", t);
					Assert.DoesNotContain("tail", t);
					Assert.DoesNotContain("menu text", t);
					// The ignore string removes text as a regex only while IgnoreStrIsReg is set.
					// Read literally, "betw.*one" matches nothing, while the plain word "between"
					// is then ignored without the setting.
					row.CheckIngore = "betw.*one";
					Settings.Default.IgnoreStrIsReg = true;
					Assert.DoesNotContain("between one", test());
					Settings.Default.IgnoreStrIsReg = false;
					Assert.Contains("between one", test());
					row.CheckIngore = "between";
					Assert.DoesNotContain("between one", test());
				});
			}
		}

		[Fact]
		public void FeedItemAddedIsFound()
		{
			using(Server s = new Server()) {
				string item = "<item><title>{0}</title><description>{0} text</description></item>";
				string feed = "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>F</title><link>http://f.example/</link>{0}</channel></rss>";
				// The feed is served with an RSS content type. The second version puts a new item
				// before the old one, so only the new item's description should reach the summary.
				string url = s.Put("rss.xml", string.Format(feed, string.Format(item, "first item")), "application/rss+xml");
				Gui.Run(g => {
					g.AddUrl(url);
					g.Click("menuCheckNow_Click");
					s.Put("rss.xml", string.Format(feed, string.Format(item, "second item") + string.Format(item, "first item")), "application/rss+xml");
					g.Click("menuCheckNow_Click");
					Assert.Equal("1件中1件の更新がありました。", g.Messages.Last());
					Assert.Contains("second item text", summary());
					Assert.DoesNotContain("first item", summary());
				});
			}
		}

		[Fact]
		public void HistoryKeepsMaxCountDropsOldAndAddsBaseUrl()
		{
			using(Server s = new Server()) {
				string url = s.Put("h.html", page("<p>v1</p>"));
				Gui.Run(g => {
					Settings.Default.IsSaveHistory = true;
					// History keeps at most two files, with a retention period of 1. The pre-made
					// file holds "old" and no base tag, so the later assertions show that it was
					// removed.
					Settings.Default.HistoryMaxCount = "2";
					Settings.Default.RetentionPeriod = "1";
					g.AddUrl(url);
					DirectoryInfo history = g.Form.getDataDir().CreateSubdirectory(Util.toMd5(url));
					File.WriteAllText(history.FullName + "/20000101_0000_00000.html", "old");
					// The page changes after each check, so the three checks see v1, vxx and vxxx
					// in turn. The last change, vxxxx, is never fetched.
					for(int i = 2; i <= 4; i++) {
						g.Click("menuCheckNow_Click");
						Thread.Sleep(20);
						s.Put("h.html", page("<p>v" + new string('x', i) + "</p>"));
					}
					// Sorted by name, the two remaining files must each carry a base tag pointing
					// at the server root. The later file holds "vxxx" followed by "<", which rules
					// out vxxxx.
					string[] files = history.GetFiles().OrderBy(f => f.Name).Select(f => File.ReadAllText(f.FullName)).ToArray();
					Assert.Equal(2, files.Length);
					Assert.All(files, f => Assert.Contains("<head><base href=\"" + s.Root.TrimEnd('/') + "\"/>", f));
					Assert.Contains("vxxx<", files[1]);
				});
			}
		}

		[Fact]
		public void GroupPagesWithLinksAreUploadedByFtp()
		{
			// A new temp folder becomes the root of a writable FTP server, and the uploads are
			// read back from it below.
			string remote = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			using(Python ftp = new Python("pyftpdlib -i 127.0.0.1 -p PORT -u user -P pass -d " + remote + " -w"))
			using(Server s = new Server()) {
				string a = s.Put("a.html", page("<p>page a</p>"));
				string b = s.Put("b.html", page("<p>page b</p>"));
				Gui.Run(g => {
					Settings.Default.IsCreateGroupHtml = true;
					Settings.Default.IsFtpUse = true;
					Settings.Default.FtpServer = "127.0.0.1";
					Settings.Default.FtpPort = ftp.Port;
					Settings.Default.FtpUser = "user";
					string pass;
					// The FTP password setting is stored encoded, so the plain password goes
					// through Util.TryEnc first.
					Util.TryEnc("pass", out pass);
					Settings.Default.FtpPassword = pass;
					Settings.Default.FtpRemotePath = "pub";
					g.AddUrl(a);
					g.AddUrl(b);
					DSKS.GroupDefRow group = g.Pages.GroupDef.NewGroupDefRow();
					group.GroupName = "G2";
					group.FileName = "g2.html";
					g.Pages.GroupDef.AddGroupDefRow(group);
					// Only the second page joins group G2. So g2.html must hold page b but not
					// page a, and the all-pages summary must link to g2.html.
					g.Pages.Page.Rows[1]["Group"] = "G2";
					g.Click("menuCheckNow_Click");
					Assert.Equal("2件中2件の更新がありました。", g.Messages.Last());
					Assert.Contains("href=\"g2.html\"", summary());
					Assert.Contains("page b", summary("g2.html"));
					Assert.DoesNotContain("page a", summary("g2.html"));
					// Each generated file must appear under pub on the server with the same text
					// as the local copy.
					foreach(string file in new[] {"index.html", "default.html", "g2.html"}) {
						Assert.Equal(summary(file), File.ReadAllText(remote + "/pub/" + file));
					}
				});
			}
		}

		[Fact]
		public void MailIsSentAndAuthPageAndUnreachablePageAreChecked()
		{
			using(Python smtp = new Python("aiosmtpd -n -l 127.0.0.1:PORT"))
			using(Server s = new Server()) {
				// The page requires Basic authentication with these credentials, so it only checks
				// successfully if the row's user and password are sent.
				string url = s.Put("secret.html", page("<p>members only</p>"), userPass: "user:pw");
				Gui.Run(g => {
					Settings.Default.IsSendMail = true;
					Settings.Default.SmtpServer = "127.0.0.1";
					Settings.Default.SmtpServerPort = smtp.Port;
					Settings.Default.IsUseSmtpServerAuth = false;
					Settings.Default.FromAddress = "from@example.com";
					Settings.Default.ToAddress = "to@example.com";
					Settings.Default.Subject = "Updated pages";
					g.AddUrl(url);
					// Port 1 on localhost is expected to refuse the connection. That produces the
					// single connection error in the expected message.
					g.AddAnyway("http://127.0.0.1:1/down");
					g.Pages.Page.Rows[0]["AuthType"] = "Basic認証";
					g.Pages.Page.Rows[0]["User"] = "user";
					// The password is entered through the grid cell, the same way a user enters
					// it.
					Gui.TypeInCell(g.Grid, 0, MainForm.COL_IDX_PASSWORD, "pw");
					g.Click("menuCheckNow_Click");
					Assert.Equal("2件中1件の更新がありました。接続エラー1件。", g.Messages.Last());
					// Mail may arrive after the check returns, so the SMTP server's output is
					// polled for up to 50 × 100 ms = 5 s.
					for(int i = 0; i < 50 && !smtp.Output.Contains("Updated pages"); i++) Thread.Sleep(100);
					Assert.Contains("Subject: Updated pages", smtp.Output);
					Assert.Contains("secret.html", smtp.Output);
				});
			}
		}

		[Fact]
		public void PageSlowerThanTimeoutIsCountedAsTimeout()
		{
			// The listener is started but never accepts or answers. The system still completes the
			// TCP connection, so the request waits until it times out.
			TcpListener slow = new TcpListener(IPAddress.Loopback, 0);
			slow.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)slow.LocalEndpoint).Port + "/";
			Gui.Run(g => {
				g.AddAnyway("http://127.0.0.1:1/");
				g.Pages.Page.Rows[0]["Url"] = url;
				Settings.Default.Timeout = "1";
				g.Click("menuCheckNow_Click");
				// The listener stays up until the check ends, so the request runs into the timeout
				// rather than a refused connection.
				slow.Stop();
				Assert.Equal("更新はありませんでした。タイムアウト1件。", g.Messages.Last());
				g.Click("menuShowLog_Click");
				Assert.Contains(url + "\tタイムアウト", g.Get<LogForm>("logForm").Controls[0].Text);
			});
		}

		[Fact]
		public void AutomaticCheckShowsBalloonAndSuspends()
		{
			using(Server s = new Server()) {
				// bad.xml is a malformed feed, so its check ends in an error. auto.html counts as
				// updated, giving one update out of two.
				string bad = s.Put("bad.xml", "<rss><channel><item></rss>", "text/xml");
				string url = s.Put("auto.html", page("<p>auto</p>"));
				Gui.Run(g => {
					g.AddAnyway(bad);
					g.AddUrl(url);
					// An interval of 0 hours, one thread and a cleared isSuspended let the checker
					// start a run on its own. Messages are then pumped, at most 300 times, until
					// the tray balloon shows the result.
					Settings.Default.CheckIntervalH = "0";
					Settings.Default.ThreadCount = 1;
					g.Checker.isSuspended = false;
					NotifyIcon icon = g.Get<NotifyIcon>("notifyIcon1");
					for(int i = 0; i < 300 && icon.BalloonTipText != "2件中1件の更新がありました。"; i++) Gui.Pump();
					Assert.Equal("2件中1件の更新がありました。", icon.BalloonTipText);
					g.Click("menuShowLog_Click");
					Assert.Contains(bad + "\tエラーが発生しました。", g.Get<LogForm>("logForm").Controls[0].Text);
					// menuSuspend_Click toggles suspension. The first click suspends and relabels
					// the tray item to "resume updating"; the second click resumes.
					g.Click("menuSuspend_Click");
					Assert.True(g.Checker.isSuspended);
					Assert.Equal("更新を再開する", g.Get<ToolStripMenuItem>("menuSuspend2").Text);
					g.Click("menuSuspend_Click");
					Assert.False(g.Checker.isSuspended);
					// Suspending again at the end stops the checker from starting automatic runs
					// after the test.
					g.Checker.isSuspended = true;
				});
			}
		}

		[Fact]
		public void AdjustedIntervalSkipsUnchangedPageAndLogShowsIt()
		{
			using(Server s = new Server()) {
				string url = s.Put("same.html", page("<p>same</p>"));
				Gui.Run(g => {
					Settings.Default.IsAjustInterval = true;
					g.AddUrl(url);
					// The checker is driven directly: isRunning supplies a counter that runNow
					// then takes, three times over an unchanged page. With interval adjustment on,
					// a later run skips the page as not yet due.
					for(int i = 0; i < 3; i++) {
						int counter;
						CheckResult result;
						g.Checker.isRunning(out counter);
						g.Checker.runNow(false, out result, counter);
					}
					g.Click("menuShowLog_Click");
					string log = g.Get<LogForm>("logForm").Controls[0].Text;
					Assert.Contains(url + "\t更新チェック時間になっていません。", log);
					// The log opens with the run's summary message, here "no updates", ahead of
					// the per-URL lines.
					Assert.StartsWith("更新はありませんでした。", log);
				});
			}
		}
	}
}
