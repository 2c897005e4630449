/*
 * Tests the editing features of the main form: the group editor, copying and pasting page rows
 * through the clipboard, clearing update data, the settings tab, and the masked password column.
 * It also covers the tray icon, exit prompts and the version box. Dialogs opened by a click are
 * driven by actions queued on g.Dialogs, and questions by answers queued on g.Answers. Shown
 * messages are read back from g.Messages. SaveAfterGroupEditLetsExitWithoutQuestion runs Main in a
 * separate mono process and judges it only by its printed output and the saved pages.xml.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using kawagarasu;
using Xunit;
using Settings = kawagarasu.Properties.Settings;

namespace Tests
{
	public class EditTests
	{
		[Fact]
		public void GroupEditAddsRenamesAndDeletesThroughItsGrid()
		{
			Gui.Run(g => {
				g.AddAnyway("http://127.0.0.1:1/a");
				g.AddAnyway("http://127.0.0.1:1/b");
				// Naming the new group's file index.html is rejected because that name belongs to
				// the all-pages HTML. The second OK, with g2.html, is accepted.
				g.Dialogs.Enqueue(f => {
					DataGridView grid = Gui.Field<DataGridView>(f, "grid");
					Gui.TypeInCell(grid, 1, 0, "G2");
					Gui.TypeInCell(grid, 1, 1, "index.html");
					Gui.Press(f, "btnOk_Click");
					Gui.TypeInCell(grid, 1, 1, "g2.html");
					Gui.Press(f, "btnOk_Click");
				});
				g.Click("menuEditGroup_Click");
				Assert.Contains("全てのページを表示するHTMLのファイル名のため使用できません。", g.Messages.Last());
				// Groups are read sorted by their no column: the default group first, then G2.
				Assert.Equal(new object[] {"デフォルトグループ", "G2"}, g.Pages.GroupDef.Select("", "no").Select(r => r["GroupName"]));
				g.Pages.Page.Rows[1]["Group"] = "G2";
				// Renaming the first group to Main and deleting G2, which page 1 uses, must leave
				// both pages in Main.
				g.Dialogs.Enqueue(f => {
					DataGridView grid = Gui.Field<DataGridView>(f, "grid");
					Gui.TypeInCell(grid, 0, 0, "Main");
					Gui.DeleteRow(grid, 1);
					Gui.DeleteRow(grid, grid.NewRowIndex);
					Gui.Press(f, "btnOk_Click");
				});
				g.Click("menuEditGroup_Click");
				Assert.Equal(new object[] {"Main"}, g.Pages.GroupDef.Select().Select(r => r["GroupName"]));
				Assert.Equal(new object[] {"Main", "Main"}, g.Pages.Page.Rows.Cast<DataRow>().Select(r => r["Group"]));
			});
		}

		[Fact]
		public void CopyAndPasteSettingsThroughClipboard()
		{
			Gui.Run(g => {
				g.AddAnyway("http://127.0.0.1:1/a");
				g.Click("menuCopyToClipboard_Click");
				string text = Clipboard.GetText();
				Assert.StartsWith("URL\tタイトル\tグループ", text);
				// The second line of the copied text is the single page row. Per the check below,
				// fields 1, 3, 4 and 13 are the title, comment, link URL and character set.
				string[] fields = text.Split(new[] {"\r\n", "\n"}, StringSplitOptions.None)[1].Split('\t');
				fields[1] = "New title";
				fields[3] = "note";
				fields[4] = "http://127.0.0.1:1/link";
				fields[13] = "EUC-JP";
				Clipboard.SetDataObject(string.Join("\t", fields));
				g.Click("menuPasteFromClipboard_Click");
				Assert.Equal("貼り付けました。", g.Messages.Last());
				Assert.Equal(new object[] {"New title", "note", "http://127.0.0.1:1/link", "EUC-JP"}, new[] {"Title", "Comment", "LinkUrl", "CharSet"}.Select(n => g.Pages.Page.Rows[0][n]));
				// A line with only two fields does not match the column count. It is refused with
				// a message saying the item count on that line does not match.
				Clipboard.SetDataObject("http://127.0.0.1:1/zz\tt");
				g.Click("menuPasteFromClipboard_Click");
				Assert.EndsWith("行目の項目数が合いません。", g.Messages.Last());
			});
		}

		[Fact]
		public void ClearUpdateInfoDropsDeletedPagesAndClearsOthers()
		{
			Gui.Run(g => {
				g.AddAnyway("http://127.0.0.1:1/a");
				ChangesDataSet.ChangedDataDataTable changes = g.Form.getChangesDataSet().ChangedData;
				((ChangesDataSet.ChangedDataRow)changes.Rows[0]).Diff = "old diff";
				// A change row for a URL that no page has must be dropped by the clear. The page's
				// own row stays, with its Diff emptied.
				ChangesDataSet.ChangedDataRow orphan = changes.NewChangedDataRow();
				orphan.Url = "http://gone/";
				orphan.UpdateDT = DateTime.Now;
				changes.AddChangedDataRow(orphan);
				string copy = g.Form.getDataDir().FullName + "/" + Util.toMd5("http://127.0.0.1:1/a") + ".html";
				File.WriteAllText(copy, "x");
				// Editing the title marks the page list as unsaved, and that flag must still be
				// set after the clear.
				Gui.TypeInCell(g.Grid, 0, MainForm.COL_IDX_TITLE, "edited");
				g.Click("menuClearUpdateDate_Click");
				Assert.True(g.Get<bool>("pageDefChanged"));
				Assert.Equal(new object[] {"http://127.0.0.1:1/a"}, changes.Select().Select(r => r["Url"]));
				Assert.True(changes.Rows[0].IsNull("Diff"));
				// The clear also deletes the page's stored copy and writes changes.xml.
				Assert.False(File.Exists(copy));
				Assert.True(File.Exists(Gui.BaseDir + "/changes.xml"));
			});
		}

		[Fact]
		public void SettingsValidateApplyCancelAndStorePasswordsEncoded()
		{
			Gui.Run(g => {
				Func<string, Control> c = name => g.Form.Controls.Find(name, true)[0];
				ComboBox timeout = (ComboBox)c("cmbTimeout");
				// Moving the timeout choice one step on, wrapping to the first item, changes a
				// setting and so enables Apply.
				timeout.SelectedIndex = (timeout.SelectedIndex + 1) % timeout.Items.Count;
				Assert.True(c("btnConfigApply").Enabled);
				((CheckBox)c("cbxFtpUse")).Checked = true;
				// Apply refuses each enabled feature whose fields are missing or invalid, with a
				// message for each. The order tested is FTP without its fields, mail without its
				// fields, then a proxy port that is not a number.
				g.Click("btnApply_Click");
				Assert.Equal("FTPを使用する場合は、FTPに関する項目を全てを入力してください。", g.Messages.Last());
				foreach(string[] kv in new[] {new[] {"txtFtpServer", "127.0.0.1"}, new[] {"txtFtpUser", "u"}, new[] {"txtFtpPassword", "ftp-secret"}, new[] {"txtFtpRemotePath", "pub"}}) c(kv[0]).Text = kv[1];
				((CheckBox)c("cbxSendMail")).Checked = true;
				g.Click("btnApply_Click");
				Assert.Equal("メール送信する場合は、関連項目を入力してください。", g.Messages.Last());
				((CheckBox)c("cbxSendMail")).Checked = false;
				((CheckBox)c("cbxUseProxy")).Checked = true;
				c("txtProxyPort").Text = "x";
				g.Click("btnApply_Click");
				Assert.Equal("プロキシを使用する場合は、関する項目を正しく入力してください。", g.Messages.Last());
				((CheckBox)c("cbxUseProxy")).Checked = false;
				c("txtProxyPort").Text = "8080";
				c("txtCharSize").Text = "123";
				g.Click("btnApply_Click");
				Assert.Equal("123", Settings.Default.CharSize);
				Assert.Equal(timeout.Text, Settings.Default.Timeout);
				// The stored FTP password is encoded, and Util.TryDec gives back the typed text.
				Assert.NotEqual("ftp-secret", Settings.Default.FtpPassword);
				string plain;
				Assert.True(Util.TryDec(Settings.Default.FtpPassword, out plain) && plain == "ftp-secret");
				c("txtCharSize").Text = "999";
				// Cancel restores the fields from the last applied settings and disables Apply
				// again.
				g.Click("btnConfigCancel_Click");
				Assert.Equal("123", c("txtCharSize").Text);
				Assert.False(c("btnConfigApply").Enabled);
			});
			// A second run, with false as Gui.Run's second argument, shows the saved FTP password
			// decoded in its text box.
			Gui.Run(g => {
				Assert.Equal("ftp-secret", g.Form.Controls.Find("txtFtpPassword", true)[0].Text);
			}, false);
		}

		[Fact]
		public void GridMasksPasswordAndStoresItEncoded()
		{
			Gui.Run(g => {
				g.AddAnyway("http://127.0.0.1:1/a");
				DataGridView grid = g.Grid;
				Gui.TypeInCell(grid, 0, MainForm.COL_IDX_PASSWORD, "page-secret");
				Assert.Equal(MainForm.COL_IDX_PASSWORD, grid.CurrentCell.ColumnIndex);
				Assert.NotEqual(0, grid.HorizontalScrollingOffset);
				DSKS.PageRow row = (DSKS.PageRow)g.Pages.Page.Rows[0];
				string plain;
				// The Password column holds only a mask, while PasswordValue holds the encoded
				// text. Starting an edit on the cell shows the plain text again.
				Assert.Equal("********", row["Password"]);
				Assert.True(Util.TryDec(row.PasswordValue, out plain) && plain == "page-secret");
				grid.CurrentCell = grid.Rows[0].Cells[MainForm.COL_IDX_PASSWORD];
				grid.BeginEdit(true);
				Assert.Equal("page-secret", grid.Rows[0].Cells[MainForm.COL_IDX_PASSWORD].Value);
			});
		}

		[Fact]
		public void MinimizeHidesToTrayAndExitAsksWhenUnsaved()
		{
			Gui.Run(g => {
				g.Form.WindowState = FormWindowState.Minimized;
				Gui.Pump();
				// Hiding can take several passes of the message loop after minimizing, so up to 20
				// more pumps are allowed.
				for(int i = 0; i < 20 && g.Form.Visible; i++) Gui.Pump();
				Assert.False(g.Form.Visible);
				Assert.True(g.Get<NotifyIcon>("notifyIcon1").Visible);
				g.Click("notifyIcon1_Click");
				Assert.True(g.Form.Visible);
				g.AddAnyway("http://127.0.0.1:1/a");
				// The queued Yes answers the question "not saved; call off the exit?", so the form
				// should stay open.
				g.Answers.Enqueue(DialogResult.Yes);
				g.Click("menuQuit_Click");
				Assert.Equal("保存されていません。終了を取り止めますか？", g.Messages.Last());
			});
		}

		/// <summary>Run by the test below: group edit, save and exit through the menus; prints what exit asks.</summary>
		static void Main()
		{
			Gui.Run(g => {
				g.Dialogs.Enqueue(f => {
					Gui.TypeInCell(Gui.Field<DataGridView>(f, "grid"), 0, 0, "Main");
					Gui.Press(f, "btnOk_Click");
				});
				g.Click("menuEditGroup_Click");
				g.Click("menuSave_Click");
				g.Answers.Enqueue(DialogResult.Yes);
				g.Click("menuQuit_Click");
				Console.WriteLine(g.Messages.Last());
			});
			// The process always ends here with exit code 1. The test reads only the printed text
			// and pages.xml, never the exit code.
			Environment.Exit(1);
		}

		[Fact]
		public void SaveAfterGroupEditLetsExitWithoutQuestion()
		{
			// Runs this assembly's Main under mono and reads everything it prints. Once the group
			// edit has been saved, no "not saved" question may appear, and pages.xml must hold the
			// renamed group.
			Process p = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(EditTests).Assembly.Location + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.DoesNotContain("保存されていません。", output);
			Assert.Contains("<GroupName>Main</GroupName>", File.ReadAllText(Gui.BaseDir + "/pages.xml"));
		}

		[Fact]
		public void VersionBoxShowsAssemblyVersion()
		{
			Gui.Run(g => {
				g.Click("menuVersion_Click");
				// The version box's message must equal the main assembly's version string.
				Assert.Equal(typeof(MainForm).Assembly.GetName().Version.ToString(), g.Messages.Last());
			});
		}
	}
}
