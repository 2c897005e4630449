/*
 * Checks a list of web pages for changes and publishes what changed. run loops forever on a
 * background thread and calls runNow. runNow copies the page table, fills pageQueue and starts
 * form.ThreadCount copies of check. Each worker dequeues rows and calls diff, which downloads the
 * page, reduces it to comparable text, diffs it against the copy saved in the data directory, and
 * on changes saves the new bytes and updates the matching ChangedData row. Workers report progress
 * through stepQueue, which runNow drains into form.step while pumping UI events. Afterwards runNow
 * renders HTML reports with NVelocity, optionally uploads them by FTP, mails the all-pages report
 * and leaves a summary in checkLog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Xml.XPath;
using System.Collections;
using System.Windows.Forms;
using DiffPlex;
using DiffPlex.Model;
using HtmlAgilityPack;
using Starksoft.Net.Ftp;

namespace kawagarasu
{
	/// <summary>
	/// One instance per form. It holds per-run state (the queues, skipInfo, checkDatetime,
	/// progressCount) that runNow resets and worker threads share. runNow holds the static lockObj
	/// for the whole run, so runs never overlap.
	/// </summary>
	public class PageCheker
	{
		MainForm form;
		/// <summary>
		/// Number of rows started in the current run. Workers increment it under threadLockObject,
		/// run resets it to zero before each runNow, and it is used only for console progress
		/// lines.
		/// </summary>
		int progressCount;
		/// <summary>
		/// Static, so it is shared by every instance. runNow holds it for a whole run, and
		/// IsRunning also takes it, so that getter waits until an active run releases it.
		/// </summary>
		private static Object lockObj = new Object();
		public static bool IsRunning
		{
			get
			{
				lock (lockObj)
				{
					return false;
				}
			}
		}

		private Object counterLock = new Object();
		/// <summary>
		/// Set true by runNow after the ticket test and cleared in its finally block; returned by
		/// isRunning.
		/// </summary>
		private bool _isRunning;
		private int lockCounter;
		/// <summary>
		/// Hands out a ticket: under counterLock it increments lockCounter and returns the new
		/// value through the out parameter. runNow later goes ahead only if no newer ticket was
		/// issued in between. For example, if callers take tickets 5 and 6, runNow with 5 returns
		/// Running at once, while runNow with 6 does the check.
		/// </summary>
		public bool isRunning(out int lockCounter)
		{
			lock (counterLock)
			{
				// Resetting before the increment makes the counter wrap to 1 instead of
				// overflowing to int.MinValue.
				if (this.lockCounter == int.MaxValue)
				{
					this.lockCounter = 0;
				}
				this.lockCounter++;
				lockCounter = this.lockCounter;
			}
			return _isRunning;
		}

		/// <summary>
		/// When true, run skips starting a check but still waits out the interval as usual.
		/// </summary>
		public bool isSuspended;
		/// <summary>
		/// Counters and messages for the current run, shared by all workers and reset at the start
		/// of each runNow.
		/// </summary>
		public CheckLog checkLog = new CheckLog();
		public PageCheker(MainForm form)
		{
			this.form = form;
		}

		/// <summary>
		/// Formatted start time of the current run, set by runNow. It is written to every
		/// ChangedData row updated in that run and passed to the report templates.
		/// </summary>
		private string checkDatetime = "";
		/// <summary>
		/// -1 makes run use form.getInterval() as milliseconds. Any other value is read as ticks
		/// and divided by 10000 to get milliseconds.
		/// </summary>
		private long nextCheckInterval = -1;
		/// <summary>
		/// Rows of the page-table copy. runNow fills it, and every check worker drains it
		/// concurrently under a lock on the queue itself.
		/// </summary>
		private Queue<DSKS.PageRow> pageQueue = new Queue<DSKS.PageRow>();
		/// <summary>
		/// One entry per finished row. Workers enqueue and runNow dequeues, so only the runNow
		/// thread advances the progress display.
		/// </summary>
		private Queue<bool> stepQueue = new Queue<bool>();

		/// <summary>
		/// Maps a URL to its NextCheckLong ticks. runNow loads it only for automatic runs with
		/// interval adjustment, before any worker starts; diff then only reads it and skips URLs
		/// whose time is still in the future.
		/// </summary>
		private Dictionary<string, long> skipInfo = new Dictionary<string, long>();

		/// <summary>
		/// Doubles single quotes so that a URL or group name can sit inside a quoted
		/// DataTable.Select filter; for example it's becomes it''s. Null is returned as null.
		/// </summary>
		private static string escapeFilterValue(string value)
		{
			if (value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Worker loop started by runNow through BeginInvoke. It takes rows until the queue is
		/// empty. Count is re-tested inside the lock because another worker may take the last row
		/// between the outer test and the lock. Each worker uses its own Differ.
		/// </summary>
		private void check(DirectoryInfo di, bool sync, Dictionary<string, FileInfo> dic, int maxLineSize, bool isPageGroupSettingUpdated)
		{
			DiffPlex.IDiffer differ = new Differ();
			while (pageQueue.Count > 0)
			{
				DSKS.PageRow row = null;
				lock (pageQueue)
				{
					if (pageQueue.Count > 0)
					{
						row = pageQueue.Dequeue();
					}
					else
					{
						break;
					}
				}
				try
				{
					// Deleted rows are not checked, and TotalCount is lowered for each one. The
					// summary and the all-connection-errors test in runNow therefore compare
					// against rows actually processed.
					if (row.RowState == DataRowState.Deleted)
					{
						lock (threadLockObject)
						{
							checkLog.TotalCount--;
						}
						continue;
					}
					// The shared counter is copied under the lock, so the console line written by
					// diff shows this row's own position.
					int progressCountLocal = 0;
					lock (threadLockObject)
					{
						progressCount++;
						progressCountLocal = progressCount;
					}
					diff(row, sync, false, di, dic, maxLineSize, isPageGroupSettingUpdated, differ, progressCountLocal);
				}
				catch (Exception ex)
				{
					// In automatic runs diff rethrows unexpected errors to this point, where they
					// are logged against the URL; the worker then moves on to the next row.
					checkLog.add(row.Url, "エラーが発生しました。" + ex.Message, false);
				}
				finally
				{
					// Done in finally so that every dequeued row, whether deleted, failed or
					// checked, advances the progress display exactly once.
					lock (stepQueue)
					{
						stepQueue.Enqueue(true);
					}
				}
			}
		}
		/// <summary>
		/// Runs the extraction for one row with isTest set. In that mode no stored copy is read,
		/// the Content-Length and Last-Modified headers are ignored, nothing is saved, and the
		/// filtered new text is returned. dic is null here; the test path never reads it. skipInfo
		/// is still consulted, so a pending skip returns null.
		/// </summary>
		public string diffTest(DSKS.PageRow row)
		{
			return diff(row, true, true, form.getDataDir(), null, 0, false, new Differ(), 0);
		}
		/// <summary>
		/// Guards the checkLog counters and progressCount, which worker threads update
		/// concurrently.
		/// </summary>
		private object threadLockObject = new object();
		/// <summary>
		/// Fetches one page and compares it with the stored copy named by the MD5 of its URL.
		/// Steps: skip test, download, optional Content-Length shortcut, decoding and filtering via
		/// CheckType, then an XML or HTML path that narrows both sides to the configured region and
		/// strips tags and ignored text; finally a DiffPlex line diff decides. In test mode it
		/// returns the new text; otherwise it returns null and records results in checkLog, the
		/// data directory and ChangedData.
		/// </summary>
		private string diff(DSKS.PageRow row, bool sync, bool isTest, DirectoryInfo di, Dictionary<string, FileInfo> dic, int maxLineSize, bool isPageGroupSettingUpdated, DiffPlex.IDiffer differ, int progressCountLocal)
		{
			string url = null;

			bool isUpdated = false;
			WebClient2 web = null;
			int idx = 0;
			CheckType checkType;
			bool isSkip = false;
			try
			{
				url = row.Url;
				// skipInfo is filled only for automatic runs with interval adjustment, so manual
				// runs never skip here. isSkip keeps the finally block from moving the next check
				// time again.
				if (skipInfo.ContainsKey(url))
				{
					long nextCheckLong = skipInfo[url];
					if (nextCheckLong > DateTime.Now.Ticks)
					{
						isSkip = true;
						checkLog.add(url, "更新チェック時間になっていません。次のチェック時刻は「" + new DateTime(skipInfo[url]) + "」です。", isTest);
						return null;
					}
				}

				web = new WebClient2();
				// TimeoutSec is in seconds and the property takes milliseconds; for example 30
				// becomes 30000.
				web.Timeout = form.TimeoutSec * 1000;
				// The case-insensitive prefix test also matches https. Other schemes get no
				// User-Agent header and skip the header checks below.
				bool isHttp = url.ToLower().StartsWith("http");
				if (isHttp)
				{
					web.Headers[HttpRequestHeader.UserAgent] = form.UserAgent;
				}

				// Any non-empty auth type turns on credentials. The stored password is first
				// decoded with Util.TryDec; if decoding fails, the stored value is used as it is.
				if (getCellValue(row, MainForm.COL_IDX_AUTH_TYPE) != string.Empty)
				{
					// パスワードは他の保存するパスワードと同じく符号化して保存されている(PasswordValue)
					string password;
					if (!Util.TryDec(getCellValue(row, MainForm.COL_IDX_PASSWORD_VALUE), out password))
					{
						password = getCellValue(row, MainForm.COL_IDX_PASSWORD_VALUE);
					}
					web.Credentials = new NetworkCredential(getCellValue(row, MainForm.COL_IDX_USER), password);
				}
				// The stored copy is the MD5 of the URL plus .html in the data directory, so a URL
				// maps to the same file on every run. The history folder below uses the same hash.
				string md5 = Util.toMd5(url);
				String fileName = md5 + ".html";
				String filePath = di.FullName + @"\" + fileName;
				int contentLength = 0;
				Byte[] webBuf = null;
				// Defaults to now. Only in non-test HTTP checks is it replaced by a parseable
				// Last-Modified header. It becomes UpdateDT and the history file name.
				DateTime lastModified = DateTime.Now;

				try
				{
					webBuf = web.DownloadData(url);
					// An empty body returns before any comparison, so an empty response never
					// replaces the stored copy. The finally block still treats the page as
					// unchanged.
					if (webBuf.Length == 0)
					{
						checkLog.add(url, "ページの内容がありません。", isTest);
						return null;
					}

					if (isHttp && !isTest)
					{
						// If the Content-Length header equals the ContentLength stored for this
						// URL in ChangedData, the page counts as unchanged without a diff; for
						// example, stored 15320 and header 15320 return here. A missing header, no
						// stored row or a null value falls through to the full comparison.
						if (form.isCheckContentLength())
						{
							int parseInt = 0;
							if (int.TryParse(web.ResponseHeaders[HttpResponseHeader.ContentLength], out parseInt))
							{
								contentLength = parseInt;
								DataRow[] rows = form.getChangesDataSet().ChangedData.Select(String.Format("url='{0}'", escapeFilterValue(url)));
								if (rows != null && rows.Length > 0)
								{
									object tmpContentLength = rows[0][MainForm.COL_IDX_CONTENT_LENGTH];
									if (tmpContentLength != null && tmpContentLength != DBNull.Value)
									{
										if ((int)tmpContentLength == parseInt)
										{
											checkLog.add(url, "ページのサイズに変更がありません。" + parseInt + "バイト。", isTest);
											return null;
										}
									}
								}
							}
						}

						DateTime tmpLastModified;
						if (DateTime.TryParse(web.ResponseHeaders[HttpResponseHeader.LastModified], out tmpLastModified))
						{
							lastModified = tmpLastModified;
						}
					}
				}
				catch (Exception ex)
				{
					// Any exception in this try block, including from the Content-Length lookup,
					// is counted here. Timeouts and other failures are counted separately, and
					// runNow uses ConnectionErrorCount to detect a run where every page failed.
					lock (threadLockObject)
					{
						if ((ex as WebException)?.Status == WebExceptionStatus.Timeout)
						{
							checkLog.TimeoutCount++;
							checkLog.add(url, "タイムアウト", isTest);
						}
						else
						{
							checkLog.ConnectionErrorCount++;
							checkLog.add(url, "接続エラー。" + ex.Message, isTest);
						}
					}
					// Only manual runs with warnings enabled show a dialog. Automatic runs write
					// to the console, so the background loop never waits on a message box.
					if (sync && !this.form.IsNoWarnCheckNow)
					{
						MessageBox.Show(string.Format("{0} のデータ取得でエラーが起きました。\n{1}", url, ex.Message), "かわがらす");
					}
					else
					{
						Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
					}
					return null;
				}

				Byte[] localFileBuf = null;
				if (!isTest)
				{
					// A missing or zero-length stored file leaves localFileBuf null. oldStr then
					// stays the type's empty string, so the whole page counts as new. The length
					// read is the size recorded in dic at the start of the run.
					if (dic.ContainsKey(fileName) && dic[fileName].Length != 0)
					{
						using (FileStream fl = new FileStream(filePath, FileMode.Open))
						{
							localFileBuf = new Byte[dic[fileName].Length];
							fl.Read(localFileBuf, 0, localFileBuf.Length);
						}
					}
				}

				// CheckType chooses XML or HTML handling and the encoding from the bytes, the
				// response headers and the row's CharSet override. The same encoding decodes both
				// the old and the new bytes, so they compare alike.
				checkType = CheckType.getInstance(webBuf, web.ResponseHeaders, row.IsCharSetNull() ? null : row.CharSet);
				Encoding encoding = checkType.getEncodeing();
				string newStr = encoding.GetString(webBuf);
				string oldStr = checkType.getEmptyString();
				if (localFileBuf != null)
				{
					oldStr = encoding.GetString(localFileBuf);
				}

				oldStr = this.filterOut(oldStr, checkType);
				newStr = this.filterOut(newStr, checkType);

				string originalHtml = null;

				// XML path: parse both sides (the stored copy, or the type's empty document when
				// there is none) and empty the excluded nodes. Then either cut the serialized XML
				// at the start and end markers or join the text of the target nodes. Finally strip
				// escaped tags, real tags and ignored text.
				if (checkType is CheckTypeTextXml)
				{
					XmlDocument oldXmlDoc = null;

					// removePrefix is applied to both sides before LoadXml. A parse failure goes
					// to the outer catch.
					newStr = Util.removePrefix(newStr);
					XmlDocument newXmlDoc = new XmlDocument();
					newXmlDoc.LoadXml(newStr);

					if (oldStr != string.Empty)
					{
						oldXmlDoc = new XmlDocument();
						oldXmlDoc.LoadXml(Util.removePrefix(oldStr));
					}
					else
					{
						oldXmlDoc = new XmlDocument();
						oldXmlDoc.LoadXml(checkType.getEmptyString());
					}

					string exceptXpath = getCellValue(row, MainForm.COL_IDX_CHECK_EXCLUDE_XPATH);
					if (exceptXpath != string.Empty)
					{
						try
						{
							if (newXmlDoc != null)
							{
								// RemoveAll drops the children and attributes of each matched node
								// but keeps the element, so excluded parts end up equal on both
								// sides.
								foreach (XmlNode node in newXmlDoc.SelectNodes(exceptXpath))
								{
									node.RemoveAll();
								}
							}
							if (oldXmlDoc != null)
							{
								foreach (XmlNode node in oldXmlDoc.SelectNodes(exceptXpath))
								{
									node.RemoveAll();
								}
							}
						}
						catch (XPathException ex)
						{
							if (sync && !this.form.IsNoWarnCheckNow)
							{
								MessageBox.Show(string.Format("{0}のXPath {1} の実行でエラーが起きました。\n{2}", url, exceptXpath, ex.Message), "かわがらす");
							}
							else
							{
								Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
							}
							checkLog.add(url, string.Format("XPath {0} の実行でエラーが起きました。\n{1}", exceptXpath, ex.Message), isTest);
							return null;
						}
					}

					string checkTargetXpath = getCellValue(row, MainForm.COL_IDX_CHECK_XPATH);
					if (checkTargetXpath == string.Empty)
					{
						string checkStrStart = getCellValue(row, MainForm.COL_IDX_CHECK_START);
						string checkStrEnd = getCellValue(row, MainForm.COL_IDX_CHECK_END);
						newStr = newXmlDoc.InnerXml;
						oldStr = oldXmlDoc.InnerXml;
						// The start marker keeps text from its first occurrence, then the end
						// marker cuts before its first occurrence in what remains. A marker
						// missing on one side leaves that side uncut. For example, start <item>
						// and end </channel> turn <rss><item>a</item></channel> into
						// <item>a</item>.
						if (checkStrStart != string.Empty)
						{
							idx = newStr.IndexOf(checkStrStart);
							if (idx != -1)
							{
								newStr = newStr.Substring(idx);
							}
							idx = oldStr.IndexOf(checkStrStart);
							if (idx != -1)
							{
								oldStr = oldStr.Substring(idx);
							}
						}
						if (checkStrEnd != string.Empty)
						{
							idx = newStr.IndexOf(checkStrEnd);
							if (idx != -1)
							{
								newStr = newStr.Substring(0, idx);
							}
							idx = oldStr.IndexOf(checkStrEnd);
							if (idx != -1)
							{
								oldStr = oldStr.Substring(0, idx);
							}
						}
					}
					else
					{
						try
						{
							if (newXmlDoc != null)
							{
								StringBuilder newSb = new StringBuilder();
								// Each matched node's text becomes its own line, so the line diff
								// compares node by node.
								foreach (XmlNode node in newXmlDoc.SelectNodes(checkTargetXpath))
								{
									newSb.AppendLine(node.InnerText);
								}
								newStr = newSb.ToString();
							}
							else
							{
								newStr = newXmlDoc.InnerText;
							}

							if (oldXmlDoc != null)
							{
								StringBuilder oldSb = new StringBuilder();
								foreach (XmlNode node in oldXmlDoc.SelectNodes(checkTargetXpath))
								{
									oldSb.AppendLine(node.InnerText);
								}
								oldStr = oldSb.ToString();
							}
							else
							{
								oldStr = oldXmlDoc.InnerText;
							}
						}
						catch (XPathException ex)
						{
							if (sync && !this.form.IsNoWarnCheckNow)
							{
								MessageBox.Show(string.Format("{0}のXPath {1} の実行でエラーが起きました。\n{2}", url, checkTargetXpath, ex.Message), "かわがらす");
							}
							else
							{
								Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
							}
							checkLog.add(url, string.Format("XPath {0} の実行でエラーが起きました。\n{1}", checkTargetXpath, ex.Message), isTest);
							return null;
						}
					}

					// Escaped tags such as &lt;b&gt; are removed before real tags. The lazy
					// pattern removes each tag separately, and Singleline lets a tag span lines.
					oldStr = Regex.Replace(oldStr, "&lt;.*?&gt;", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
					newStr = Regex.Replace(newStr, "&lt;.*?&gt;", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
					oldStr = Regex.Replace(oldStr, "<.*?>", string.Empty, RegexOptions.Singleline);
					newStr = Regex.Replace(newStr, "<.*?>", string.Empty, RegexOptions.Singleline);
					// Ignore text is removed after the tags, so its patterns match visible text
					// rather than markup.
					oldStr = removeIgnoreString(oldStr, getCellValue(row, MainForm.COL_IDX_IGNORE), form.isRegIgnoreStr());
					newStr = removeIgnoreString(newStr, getCellValue(row, MainForm.COL_IDX_IGNORE), form.isRegIgnoreStr());
				}
				else
				{
					// HTML path: parse with HtmlAgilityPack and start from the type's body node
					// when it has one. Then drop excluded nodes, narrow to the markers or the
					// target XPath, remove style and script, and strip tags, ignored text and
					// comments.
					HtmlAgilityPack.HtmlDocument newDoc = new HtmlAgilityPack.HtmlDocument();
					HtmlAgilityPack.HtmlDocument oldDoc = new HtmlAgilityPack.HtmlDocument();
					newDoc.LoadHtml(newStr);
					oldDoc.LoadHtml(oldStr);

					HtmlNode newNode = null;
					HtmlNode oldNode = null;

					// Errors from the body XPath are swallowed; a failed or empty selection falls
					// back to the whole document node.
					try
					{
						if (checkType.hasBodyNode())
						{
							newNode = newDoc.DocumentNode.SelectSingleNode(checkType.getBodyNode());
						}
					}
					catch { }
					if (newNode == null)
					{
						newNode = newDoc.DocumentNode;
					}

					try
					{
						if (checkType.hasBodyNode())
						{
							oldNode = oldDoc.DocumentNode.SelectSingleNode(checkType.getBodyNode());
						}
					}
					catch { }
					if (oldNode == null)
					{
						oldNode = oldDoc.DocumentNode;
					}

					string exceptXpath = getCellValue(row, MainForm.COL_IDX_CHECK_EXCLUDE_XPATH);
					if (exceptXpath != string.Empty)
					{
						try
						{
							// Both collections are selected before anything is removed.
							// SelectNodes returns null rather than an empty collection when
							// nothing matches, hence the null checks.
							HtmlNodeCollection newNdCol = newNode.SelectNodes(exceptXpath);
							HtmlNodeCollection oldNdCol = oldNode.SelectNodes(exceptXpath);
							if (newNdCol != null)
							{
								foreach (HtmlNode node in newNdCol)
								{
									node.Remove();
								}
							}
							if (oldNdCol != null)
							{
								foreach (HtmlNode node in oldNdCol)
								{
									node.Remove();
								}
							}
						}
						catch (XPathException ex)
						{
							if (sync && !this.form.IsNoWarnCheckNow)
							{
								MessageBox.Show(string.Format("{0}のXPath {1} の実行でエラーが起きました。\n{2}", url, exceptXpath, ex.Message), "かわがらす");
							}
							else
							{
								Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
							}
							checkLog.add(url, string.Format("XPath {0} の実行でエラーが起きました。\n{1}", exceptXpath, ex.Message), isTest);
							return null;
						}
					}

					string checkTargetXpath = getCellValue(row, MainForm.COL_IDX_CHECK_XPATH);
					if (checkTargetXpath == string.Empty)
					{
						string checkStrStart = getCellValue(row, MainForm.COL_IDX_CHECK_START);
						string checkStrEnd = getCellValue(row, MainForm.COL_IDX_CHECK_END);
						// The markers work on raw inner HTML, so a marker may be tag text. The cut
						// pieces are parsed again, so style and script removal and InnerHtml below
						// work on the trimmed fragment.
						if (checkStrStart != string.Empty || checkStrEnd != string.Empty)
						{
							newStr = newNode.InnerHtml;
							oldStr = oldNode.InnerHtml;
							if (checkStrStart != string.Empty)
							{
								idx = newStr.IndexOf(checkStrStart);
								if (idx != -1)
								{
									newStr = newStr.Substring(idx);
								}
								idx = oldStr.IndexOf(checkStrStart);
								if (idx != -1)
								{
									oldStr = oldStr.Substring(idx);
								}
							}
							if (checkStrEnd != string.Empty)
							{
								idx = newStr.IndexOf(checkStrEnd);
								if (idx != -1)
								{
									newStr = newStr.Substring(0, idx);
								}
								idx = oldStr.IndexOf(checkStrEnd);
								if (idx != -1)
								{
									oldStr = oldStr.Substring(0, idx);
								}
							}
							newDoc = new HtmlAgilityPack.HtmlDocument();
							oldDoc = new HtmlAgilityPack.HtmlDocument();
							newDoc.LoadHtml(newStr);
							oldDoc.LoadHtml(oldStr);
							newNode = newDoc.DocumentNode;
							oldNode = oldDoc.DocumentNode;
						}
					}
					else
					{
						try
						{
							HtmlNodeCollection newNdCol = newNode.SelectNodes(checkTargetXpath);
							HtmlNodeCollection oldNdCol = oldNode.SelectNodes(checkTargetXpath);

							if (newNdCol != null)
							{
								// A single match is used in place. Several matches are gathered
								// under a new body element in source order.
								if (newNdCol.Count == 1)
								{
									newNode = newNdCol[0];
								}
								else
								{
									HtmlNode bodyNode = HtmlAgilityPack.HtmlNode.CreateNode("<body></body>");
									SortedDictionary<int, HtmlNode> orderMap = new SortedDictionary<int, HtmlNode>();
									foreach (HtmlNode node in newNdCol)
									{
										orderMap.Add(node.Line * 100000 + node.LinePosition, node);
									}
									HtmlTextNode tNode = bodyNode.OwnerDocument.CreateTextNode();
									tNode.Text = "\n";
									foreach (HtmlNode node in orderMap.Values)
									{
										bodyNode.AppendChild(tNode);
										bodyNode.AppendChild(node);
									}
									newNode = bodyNode;
								}
							}
							if (oldNdCol != null)
							{
								if (oldNdCol.Count == 1)
								{
									oldNode = oldNdCol[0];
								}
								else
								{
									HtmlNode bodyNode = HtmlAgilityPack.HtmlNode.CreateNode("<body></body>");
									SortedDictionary<int, HtmlNode> orderMap = new SortedDictionary<int, HtmlNode>();
									foreach (HtmlNode node in oldNdCol)
									{
										orderMap.Add(node.Line * 100000 + node.LinePosition, node);
									}
									HtmlTextNode tNode = bodyNode.OwnerDocument.CreateTextNode();
									tNode.Text = "\n";
									foreach (HtmlNode node in orderMap.Values)
									{
										bodyNode.AppendChild(tNode);
										bodyNode.AppendChild(node);
									}
									oldNode = bodyNode;
								}
							}
						}
						catch (XPathException ex)
						{
							if (sync && !this.form.IsNoWarnCheckNow)
							{
								MessageBox.Show(string.Format("{0}のXPath {1} の実行でエラーが起きました。\n{2}", url, checkTargetXpath, ex.Message), "かわがらす");
							}
							else
							{
								Console.WriteLine(ex.Message + "\n" + ex.StackTrace);
							}
							checkLog.add(url, string.Format("XPath {0} の実行でエラーが起きました。\n{1}", checkTargetXpath, ex.Message), isTest);
							return null;
						}
					}
					// Style and script elements are removed from both sides before the text is
					// taken, so their content does not enter the comparison.
					HtmlNodeCollection styleNdCol = newNode.SelectNodes("//style|//script");
					if (styleNdCol != null)
					{
						foreach (HtmlNode node in styleNdCol)
						{
							node.Remove();
						}
					}
					styleNdCol = oldNode.SelectNodes("//style|//script");
					if (styleNdCol != null)
					{
						foreach (HtmlNode node in styleNdCol)
						{
							node.Remove();
						}
					}
					oldStr = Regex.Replace(oldNode.InnerHtml, "<.*?>", string.Empty, RegexOptions.Singleline);
					// Keeps the new side's markup after narrowing and style and script removal.
					// Generate uses it to turn changed link texts back into anchors.
					originalHtml = newNode.InnerHtml;
					newStr = Regex.Replace(originalHtml, "<.*?>", string.Empty, RegexOptions.Singleline);
					
					oldStr = removeIgnoreString(oldStr, getCellValue(row, MainForm.COL_IDX_IGNORE), form.isRegIgnoreStr());
					newStr = removeIgnoreString(newStr, getCellValue(row, MainForm.COL_IDX_IGNORE), form.isRegIgnoreStr());
					oldStr = Regex.Replace(oldStr, "<!--.*?-->", string.Empty, RegexOptions.Singleline);
					newStr = Regex.Replace(newStr, "<!--.*?-->", string.Empty, RegexOptions.Singleline);
				}

				// Test mode stops here and returns the filtered text a normal run would compare.
				// The finally block skips its updates because isTest is set.
				if (isTest)
				{
					return newStr;
				}

				// The line diff ignores whitespace, and any diff block marks the page as updated.
				// The page is saved only if Generate yields visible text, so changes confined to
				// blank or tag-only lines leave the stored copy and ChangedData unchanged.
				// isUpdated is still set in that case, so the finally block does not push back the
				// next check.
				DiffResult lineDiff = differ.CreateLineDiffs(oldStr, newStr, true);
				IList<DiffBlock> lines = lineDiff.DiffBlocks;
				if (lines.Count > 0)
				{
					isUpdated = true;
					string diffStr = Generate(lineDiff, maxLineSize, originalHtml);
					if (diffStr.Length > 0)
					{
						// The raw downloaded bytes, not the filtered text, replace the stored
						// copy, so the next run filters both sides the same way.
						using (FileStream fs = new FileStream(filePath, FileMode.Create))
						{
							fs.Write(webBuf, 0, webBuf.Length);
						}

						if (form.IsSaveHistory)
						{
							// History copies go into a subfolder named by the URL's MD5, one file
							// per update, named from lastModified in yyyyMMdd_HHmm_ssfff form so
							// that names sort in time order.
							DirectoryInfo childDi = new DirectoryInfo(di.FullName + @"\" + md5);
							if (!childDi.Exists)
							{
								childDi.Create();
							}


							using (FileStream fs = new FileStream(di.FullName + @"\" + md5 + @"\" + lastModified.ToString("yyyyMMdd_HHmm_ssfff") + ".html", FileMode.Create))
							{
								Byte[] writeBuf = webBuf;
								// Applies only to HTML, with base rewriting on, when the page has
								// no base href. A base tag is inserted right after the first
								// <head> (6 is that tag's length), so relative links in the saved
								// copy resolve against the page's location.
								if (checkType is CheckTypeTextHtml && form.IsRewriteBaseUrl)
								{
									string writeStr = encoding.GetString(webBuf);
									Regex reg = new Regex("<base[ ]*href=", RegexOptions.IgnoreCase | RegexOptions.Singleline);
									if (!reg.IsMatch(writeStr))
									{
										int insertIdx = writeStr.IndexOf("<head>", StringComparison.CurrentCultureIgnoreCase);
										if (insertIdx != -1)
										{
											string baseUrl = url;
											if (!url.EndsWith("/"))
											{
												int cnt = 0;
												int tIndex = 0;
												while (true)
												{
													tIndex = url.IndexOf('/', tIndex);
													if (tIndex == -1)
													{
														break;
													}
													tIndex++;
													cnt++;
												}

												if (cnt <= 2)
												{
													baseUrl += "/";
												}
												else
												{
													int lastSlashIdx = url.LastIndexOf('/');
													if (url.IndexOf('.', lastSlashIdx) != -1)
													{
														baseUrl = baseUrl.Substring(0, lastSlashIdx);
													}
												}
											}
											writeBuf = encoding.GetBytes(writeStr.Insert(insertIdx + 6, "<base href=\"" + baseUrl + "\"/>"));
										}
									}
								}
								fs.Write(writeBuf, 0, writeBuf.Length);
							}

							// A negative HistoryMaxCount or RetentionPeriod turns that rule off.
							// The sorted file names follow time order, so the first keys are the
							// oldest files.
							if (form.HistoryMaxCount >= 0 || form.RetentionPeriod >= 0)
							{
								FileInfo[] fiArray = childDi.GetFiles("*.html");
								SortedDictionary<string, FileInfo> sorted = new SortedDictionary<string, FileInfo>();
								foreach (FileInfo fi in fiArray)
								{
									sorted[fi.Name] = fi;
								}
								if (form.HistoryMaxCount >= 0)
								{
									if (fiArray.Length > form.HistoryMaxCount)
									{
										// Deletes the oldest fiArray.Length minus HistoryMaxCount
										// files; for example, 12 files with a maximum of 10 lose
										// the two oldest. The file just written is counted too.
										// Deleted names leave sorted, so the retention loop does
										// not see them again.
										for (int i = 0; i < fiArray.Length - form.HistoryMaxCount; i++)
										{
											var enumerator = sorted.Keys.GetEnumerator();
											enumerator.MoveNext();
											var key = enumerator.Current;
											sorted[key].Delete();
											sorted.Remove(key);
										}
									}
								}
								if (form.RetentionPeriod >= 0)
								{
									// The cutoff name is now minus RetentionPeriod days in the
									// same format. Files whose names sort before it are deleted,
									// and the loop stops at the first newer one; for example, a
									// period of 30 keeps the last 30 days.
									DateTime retentionPeriodFromDt = DateTime.Now.AddDays(-1 * form.RetentionPeriod);
									string retentionPeriodTargetFileName = retentionPeriodFromDt.ToString("yyyyMMdd_HHmm_ssfff") + ".html";
									foreach (string key in sorted.Keys)
									{
										if (retentionPeriodTargetFileName.CompareTo(key) <= 0)
										{
											break;
										}
										sorted[key].Delete();
									}
								}
							}
						}

						// ChangedData is shared with the form and the other workers, so the row is
						// found or created under its SyncRoot. A URL seen for the first time gets
						// a new row.
						lock (form.getChangesDataSet().ChangedData.Rows.SyncRoot)
						{
							DataRow[] drArr = form.getChangesDataSet().ChangedData.Select(String.Format("url='{0}'", escapeFilterValue(url)));
							if (drArr == null || drArr.Length == 0)
							{
								ChangesDataSet.ChangedDataRow newRow = form.getChangesDataSet().ChangedData.NewChangedDataRow();
								newRow.Url = url;
								newRow.UpdateDT = lastModified;
								newRow.NextCheckLong = 0;
								newRow.Group = row.Group;
								newRow.NoUpdateCount = 0;
								form.getChangesDataSet().ChangedData.AddChangedDataRow(newRow);
								drArr = new System.Data.DataRow[] { newRow };
							}

							foreach (DataRow cdr in drArr)
							{
								ChangesDataSet.ChangedDataRow changedDataRow = (ChangesDataSet.ChangedDataRow)cdr;
								changedDataRow.UpdateDT = lastModified;
								changedDataRow.NextCheckLong = lastModified.Ticks;
								changedDataRow.Diff = diffStr;
								changedDataRow[MainForm.COL_IDX_GROUP_CHANGES] = row.Group;
								// Stores the Content-Length header when it was read, otherwise the
								// body size. The Content-Length shortcut compares against this
								// value on the next check.
								if (contentLength == 0)
								{
									changedDataRow.ContentLength = webBuf.Length;
								}
								else
								{
									changedDataRow.ContentLength = contentLength;
								}
								changedDataRow.CheckDatetime = checkDatetime;
								// NextCheckLong ends at 0 and NoUpdateCount at 0, so an updated
								// page is due again on the next run and its backoff restarts.
								changedDataRow.NextCheckLong = 0;
								changedDataRow.NoUpdateCount = 0;
							}

							lock (threadLockObject)
							{
								checkLog.UpdateCount++;
							}
						}
					}
				}
				else
				{
					checkLog.add(url, "変更はありませんでした。", isTest);
				}
			}
			catch (Exception ex)
			{
				// Manual runs, including diffTest, show a dialog and count the row as handled.
				// Automatic runs rethrow to check, which logs the error against the URL.
				if (sync) {
					MessageBox.Show(
						"エラーが発生しました。\r\n" + ex.Message,
						"かわがらす");
				}
				else
				{
					throw ex;
				}
			}
			finally
			{
				// Runs for every outcome except an update: skips, errors, empty bodies and
				// unchanged pages. Under the ChangedData lock it copies the page's group when
				// group settings changed and, in automatic runs with interval adjustment, pushes
				// back the next check.
				if (!isTest && !isUpdated)
				{
					lock (form.getChangesDataSet().ChangedData.Rows.SyncRoot)
					{
						foreach (DataRow cdr in form.getChangesDataSet().ChangedData.Select(string.Format("url='{0}'", escapeFilterValue(url))))
						{
							ChangesDataSet.ChangedDataRow changedDataRow = (ChangesDataSet.ChangedDataRow)cdr;
							if (isPageGroupSettingUpdated)
							{
								changedDataRow[MainForm.COL_IDX_GROUP_CHANGES] = row.Group;
							}

							if (form.IsAjustInterval && !sync && !isSkip)
							{
								// A null count starts at 1. NoUpdateCount then grows by one per
								// unchanged run up to AjustIntervalTo. The next check is set to
								// now plus the interval in milliseconds times that count, minus 60
								// seconds (600000000 ticks). For example, an interval of 600000 ms
								// and a count of 3 give now plus 29 minutes.
								if (changedDataRow.IsNoUpdateCountNull())
								{
									changedDataRow.NoUpdateCount = 1;
								}

								if (kawagarasu.Properties.Settings.Default.AjustIntervalTo > changedDataRow.NoUpdateCount)
								{
									changedDataRow.NoUpdateCount++;
								}

								if (changedDataRow.IsNextCheckLongNull())
								{
									changedDataRow.NextCheckLong = 0;
								}

								changedDataRow.NextCheckLong = DateTime.Now.Ticks + form.getInterval() * 10000L * changedDataRow.NoUpdateCount - 600000000L;
							}
						}
					}
				}
				// Console progress line in the form position/total time URL, written for every
				// row, including skipped and failed ones.
				Console.WriteLine("{0}/{1} {2} {3}", progressCountLocal, checkLog.TotalCount, DateTime.Now, url);
			}
			return null;
		}

		/// <summary>
		/// Removes the head element, script and noscript blocks and, for non-XML types, CDATA
		/// sections and rdf:RDF blocks from the raw text before parsing. XML keeps its CDATA and
		/// RDF content. Lazy matching removes each block separately.
		/// </summary>
		private string filterOut(string str, CheckType checkType)
		{
			str = Regex.Replace(str, "<head>.*?</head>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
			str = Regex.Replace(str, "<(no)?script.*?</(no)?script>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
			if (!(checkType is CheckTypeTextXml))
			{
				str = Regex.Replace(str, @"<!\[CDATA\[.*?\]\]>", string.Empty, RegexOptions.Singleline);
				str = Regex.Replace(str, "<rdf:RDF.*?</rdf:RDF>", string.Empty, RegexOptions.Singleline);
			}
			return str;
		}

		/// <summary>
		/// Background loop that never returns. It takes a ticket and, unless a run is active or
		/// checks are suspended, calls runNow, records the finish time in settings and shows any
		/// summary. It then polls every 10 seconds until the interval has passed. After a
		/// ConnectionError result it leaves the wait after one 10-second sleep, so the check is
		/// retried soon. Exceptions are printed and the loop continues.
		/// </summary>
		public void run()
		{
			while (true)
			{
				try
				{
					Console.WriteLine("#開始");

					CheckResult result = CheckResult.Running;
					int lockCounter;
					if (!this.isRunning(out lockCounter))
					{
						if (!isSuspended)
						{
							progressCount = 0;
							string message = this.runNow(false, out result, lockCounter);

							Properties.Settings.Default.LastCheckTime = DateTime.Now.ToString();
							if (message != null)
							{
								this.form.showMessage(message);
							}
						}
					}
					else
					{
						result = CheckResult.Running;
					}

					Console.WriteLine("#終了");
					long start = DateTime.Now.Ticks;

					Console.WriteLine("今：" + new DateTime(start, DateTimeKind.Local));
					int interval;
					long end;
					long now;
					// The interval is read again on every pass, so a changed setting takes effect
					// during the wait. For example, 600000 ms sets the end 6000000000 ticks after
					// start.
					do
					{
						if (this.nextCheckInterval == -1)
						{
							interval = form.getInterval();
						}
						else
						{
							interval = (int)this.nextCheckInterval / 10000;
						}
						end = start + interval * 10000L;
						Console.WriteLine("#interval: " + interval);
						Console.WriteLine("終了時刻：" + new DateTime(end, DateTimeKind.Local));
						Thread.Sleep(10000);
						if (result == CheckResult.ConnectionError)
						{
							break;
						}
						now = DateTime.Now.Ticks;
					} while (end >= now);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.Message + ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// Matches the signature of check, so that check can be started on the thread pool with
		/// BeginInvoke.
		/// </summary>
		delegate void ThreadMethodDelegate(DirectoryInfo di, bool sync, Dictionary<string, FileInfo> dic, int maxLineSize, bool isPageGroupSettingUpdated);
		/// <summary>
		/// Runs one full check. It returns the summary only when something was updated, otherwise
		/// null; result reports Running, ConnectionError, NoUpdated or Updated. A call whose ticket
		/// was superseded returns Running without doing anything. Otherwise lockObj is held for the
		/// whole run.
		/// </summary>
		public string runNow(bool sync, out CheckResult result, int lockCounter)
		{

			lock (counterLock)
			{
				if (lockCounter != this.lockCounter)
				{
					result = CheckResult.Running;
					return null;
				}
			}

			lock (lockObj)
			{
				checkLog.reset();
				checkDatetime = DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒");
				try
				{
					if (sync)
					{
						checkLog.Description = "更新チェック中";
					}
					else
					{
						checkLog.Description = "自動チェック中...";
						form.resetStep(0, checkLog.Description);
					}

					_isRunning = true;
					// A DNS lookup of a fixed host name serves as an online test. If it fails,
					// nothing is checked, and run retries after one 10-second wait.
					try
					{
						System.Net.Dns.GetHostEntry("www.google.com");
					}
					catch (Exception)
					{
						result = CheckResult.ConnectionError;
						checkLog.Description = "インターネットに接続できません。接続後再実行してください。";
						if (sync)
						{
							MessageBox.Show(checkLog.Description, "かわがらす");
						}
						return null;
					}
					// Both queues are cleared so that leftovers from an earlier run cannot affect
					// this one.
					stepQueue.Clear();

					pageQueue.Clear();
					// Lists the stored .html copies once per run, so workers can test whether a
					// copy exists and read its size without scanning the directory.
					DirectoryInfo di = form.getDataDir();
					Dictionary<string, FileInfo> dic = new Dictionary<string, FileInfo>();
					foreach (FileInfo fi in di.GetFiles())
					{
						if (fi.Name.EndsWith(".html"))
						{
							dic[fi.Name] = fi;
						}
					}

					IDiffer differ = new Differ();
					int maxLineSize = form.getCharSize();
					// Starts from all page rows; check lowers the count for each deleted row.
					checkLog.TotalCount = form.getDataSource().Page.Rows.Count;

					DSKS.PageDataTable targetPageDataTable = null;
					DSKS.GroupDefDataTable targetGroupDefDataTable = null;

					// Workers read copies of the page and group tables, taken under the form's
					// locks, so UI edits during the run do not disturb the queue or the reports.
					lock (form.getDataSource().Page.Rows.SyncRoot)
					{
						targetPageDataTable = (DSKS.PageDataTable)form.getDataSource().Page.Copy();
						lock (form.getDataSource().GroupDef.Rows.SyncRoot) {
							targetGroupDefDataTable = (DSKS.GroupDefDataTable)form.getDataSource().GroupDef.Copy();
						}
					}
					foreach (DSKS.PageRow row in targetPageDataTable.Rows)
					{
						pageQueue.Enqueue(row);
					}
					form.resetStep(pageQueue.Count, null);

					// Called before the workers start. Its result makes diff copy each row's group
					// onto its ChangedData row even when the page is unchanged.
					bool isPageGroupSettingUpdated = form.checkPageSetting();
					skipInfo.Clear();
					// Only positive NextCheckLong values are loaded. 0 marks a page that is due
					// now, which is what an update sets.
					if (this.form.IsAjustInterval && !sync)
					{
						lock (form.getChangesDataSet().ChangedData.Rows.SyncRoot)
						{
							foreach (DataRow r in form.getChangesDataSet().ChangedData.Select())
							{
								ChangesDataSet.ChangedDataRow row = (ChangesDataSet.ChangedDataRow)r;
								if (!row.IsNextCheckLongNull() && row.NextCheckLong > 0)
								{
									skipInfo[row.Url] = row.NextCheckLong;
								}
							}
						}
					}

					// One worker per configured thread, all draining the same pageQueue.
					ThreadMethodDelegate[] delegates = new ThreadMethodDelegate[form.ThreadCount];
					IAsyncResult[] results = new IAsyncResult[delegates.Length];
					for (int i = 0; i < delegates.Length; i++)
					{
						delegates[i] = check;
						results[i] = delegates[i].BeginInvoke(di, sync, dic, maxLineSize, isPageGroupSettingUpdated, null, null);
					}

					// Waits for each worker in turn on the calling thread. Meanwhile it turns
					// stepQueue entries into form.step calls and pumps messages with DoEvents so
					// the window stays responsive.
					foreach (IAsyncResult r in results)
					{
						do
						{
							// Only this thread dequeues, so an entry seen by the Count test is
							// still there when it is taken.
							while (stepQueue.Count > 0)
							{
								lock (stepQueue)
								{
									stepQueue.Dequeue();
								}
								form.step();
							}
							if (!r.IsCompleted)
							{
								Application.DoEvents();
							}
						}
						while (!r.IsCompleted);
					}
					for (int i = 0; i < delegates.Length; i++)
					{
						// EndInvoke completes each asynchronous call and rethrows any exception
						// that escaped a worker.
						delegates[i].EndInvoke(results[i]);
					}

					// Reports, FTP upload and mail happen only when at least one page was updated
					// in this run.
					if (checkLog.UpdateCount > 0)
					{
						try
						{
							NVelocity.App.VelocityEngine velocityEngine = new NVelocity.App.VelocityEngine();
							Commons.Collections.ExtendedProperties props = new Commons.Collections.ExtendedProperties();
							velocityEngine.Init(props);

							NVelocity.Template template = velocityEngine.GetTemplate("template.vm");
							NVelocity.VelocityContext context = new NVelocity.VelocityContext();

							Dictionary<string, string> groupDic = new Dictionary<string, string>();
							// Collects the distinct group names of the copied pages. Select()
							// without arguments returns current rows only, so deleted pages are
							// left out.
							foreach (DataRow row in targetPageDataTable.Select())
							{
								string group = (string)row[MainForm.COL_IDX_GROUP];
								groupDic[group] = group;
							}

							List<GroupData> groups = new List<GroupData>();
							// The first entry is the all-pages report, written to
							// form.AllPageHtml. Per-group reports follow only when grouping is on
							// and there are at least two groups; each group's file name is the
							// second column of its GroupDef row.
							GroupData groupData = new GroupData();
							groupData.file = form.AllPageHtml;
							groupData.group = "全て";
							groups.Add(groupData);
							if (form.IsCreateGroupByPage)
							{
								if (groupDic.Count > 1)
								{
									foreach (string key in groupDic.Keys)
									{
										groupData = new GroupData();
										groupData.group = key;
										groupData.file = (string)targetGroupDefDataTable.Select(String.Format("GroupName = '{0}'", escapeFilterValue(key)))[0][1];
										groups.Add(groupData);
									}
								}
							}

							string mailBodySrc = null;
							lock (form.getChangesDataSet().ChangedData.Rows.SyncRoot)
							{
								for (int j = 0; j < groups.Count; j++)
								{
									groupData = groups[j];

									ArrayList changesArray = new ArrayList();

									string filter;
									// The first report uses an empty filter and lists every
									// changed row; the others filter on their group.
									if (j == 0)
									{
										filter = "";
									}
									else
									{
										filter = String.Format("Group = '{0}'", escapeFilterValue(groupData.group));
									}

									// CheckDatetime is the formatted run time stored as a string,
									// so the sort orders it as text, with UpdateDT as the
									// tie-breaker.
									foreach (DataRow r in form.getChangesDataSet().ChangedData.Select(filter, form.IsOrderNew ? "CheckDatetime desc,UpdateDT desc" : "CheckDatetime asc, UpdateDT asc"))
									{
										ChangesDataSet.ChangedDataRow crow = (ChangesDataSet.ChangedDataRow)r;

										PageData changedData = new PageData();
										string url = getCellValue(crow, MainForm.COL_IDX_URL);
										bool isDeletedUrl = true;
										String originalUrl = null;
										// A changed row whose URL no longer has a live page row is
										// left out of the reports. For a live row, the title and
										// an optional link URL come from the page row.
										foreach (DataRow row in targetPageDataTable.Select(String.Format("url='{0}'", escapeFilterValue(url))))
										{
											if (row.RowState != DataRowState.Deleted)
											{
												isDeletedUrl = false;
												changedData.title = getCellValue(row, MainForm.COL_IDX_TITLE);
												originalUrl = getCellValue(row, MainForm.COL_IDX_LINK_URL);
											}
										}

										if (!isDeletedUrl)
										{
											changedData.diff = getCellValue(crow, MainForm.COL_IDX_DIFF);
											DateTime dt = (DateTime)crow[MainForm.COL_IDX_UPDATE];
											changedData.updated = dt.ToString();
											if (originalUrl != null && originalUrl != string.Empty)
											{
												url = originalUrl;
											}
											changedData.urlOriginal = url;
											// The update ticks are appended to the link, so each
											// update produces a distinct URL. For example, path/
											// becomes path/#?ticks and path?a=1 becomes
											// path?a=1&ticks.
											if (url.EndsWith("/"))
											{
												url = url + "#";
											}
											if (url.Contains("?"))
											{
												url = url + "&" + dt.Ticks;
											}
											else
											{
												url = url + "?" + dt.Ticks;
											}
											changedData.url = url;
											changedData.group = getCellValue(crow, MainForm.COL_IDX_GROUP_CHANGES);
											changedData.checkDatetime = getCellValue(crow, MainForm.COL_IDX_CHECK_DATETIME);
											changesArray.Add(changedData);
										}
									}
									if (j == 0)
									{
										context.Put("isTopPage", true);
									}
									else
									{
										context.Put("isTopPage", false);
									}
									// All reports share one context, and these values are replaced
									// for each group before it is merged.
									context.Put("rows", changesArray);
									context.Put("group", groupData.group);
									context.Put("groups", groups);
									context.Put("charset", form.getOutputEncodingName());
									context.Put("IsShowGroupLink", form.IsShowGroupLink);
									context.Put("IsOrderNew", this.form.IsOrderNew);
									context.Put("checkDatetime", this.checkDatetime);

									// Each report overwrites its file in the base directory,
									// written in the configured output encoding.
									using (StreamWriter writer =
										new StreamWriter(new FileStream(form.getBaseDir() + "\\" + groupData.file, FileMode.Create), form.getOutputEncoding()))
									{
										template.Merge(context, writer);
									}

									// メール用
									if (kawagarasu.Properties.Settings.Default.IsSendMail && (form.AllPageHtml == groupData.file))
									{
										// The mail body is rendered from template_mail.vm with the
										// context of the report whose file is the all-pages file.
										using (StringWriter sw = new StringWriter())
										{
											NVelocity.Template templateMail = velocityEngine.GetTemplate("template_mail.vm");
											templateMail.Merge(context, sw);
											mailBodySrc = sw.ToString();
										}
									}
								}
							}

							// FTP送信
							try
							{
								// Uploads every report file to FtpRemotePath, creating that
								// directory first if it is missing. The stored password is decoded
								// as for pages. The connection is closed in finally, and any
								// failure is reported without stopping the mail step.
								if (kawagarasu.Properties.Settings.Default.IsFtpUse)
								{
									FtpClient ftpClient = new FtpClient(kawagarasu.Properties.Settings.Default.FtpServer, kawagarasu.Properties.Settings.Default.FtpPort);
									if (kawagarasu.Properties.Settings.Default.FtpAscii)
									{
										ftpClient.FileTransferType = TransferType.Ascii;
									}
									else
									{
										ftpClient.FileTransferType = TransferType.Binary;
									}
									if (kawagarasu.Properties.Settings.Default.FtpPassive)
									{
										ftpClient.DataTransferMode = TransferMode.Passive;
									}
									else
									{
										ftpClient.DataTransferMode = TransferMode.Active;
									}

									try
									{
										string password = null;
										if (!Util.TryDec(kawagarasu.Properties.Settings.Default.FtpPassword, out password))
										{
											password = kawagarasu.Properties.Settings.Default.FtpPassword;
										}
										ftpClient.Open(kawagarasu.Properties.Settings.Default.FtpUser, password);

										if (!ftpClient.Exists(kawagarasu.Properties.Settings.Default.FtpRemotePath))
										{
											ftpClient.MakeDirectory(kawagarasu.Properties.Settings.Default.FtpRemotePath);
										}

										ftpClient.ChangeDirectory(kawagarasu.Properties.Settings.Default.FtpRemotePath);

										foreach (GroupData r in groups)
										{
											ftpClient.PutFile(form.getBaseDir() + "\\" + r.file, r.file, FileAction.Create);
										}


									}
									finally
									{
										//終了処理
										ftpClient.Close();
									}
								}
							}
							catch (Exception ex)
							{
								checkLog.Description = "FTPに失敗しました。\n" + ex.Message + "\n" + ex.StackTrace;
								if (sync)
								{
									MessageBox.Show(checkLog.Description, "かわがらす");
								}
								else
								{
									Console.WriteLine(checkLog.Description);
								}
							}

							// メール送信
							try
							{
								// Sent only when a mail body was rendered above. Credentials and
								// SSL follow the settings.
								if (mailBodySrc != null)
								{
									SmtpClient client = new SmtpClient();
									client.Host = kawagarasu.Properties.Settings.Default.SmtpServer;
									client.Port = kawagarasu.Properties.Settings.Default.SmtpServerPort;
									if (kawagarasu.Properties.Settings.Default.IsUseSmtpServerAuth)
									{
										string smtpPassword = null;
										if (!Util.TryDec(kawagarasu.Properties.Settings.Default.SmtpPassword, out smtpPassword))
										{
											smtpPassword = kawagarasu.Properties.Settings.Default.SmtpPassword;
										}

										client.Credentials = new NetworkCredential(kawagarasu.Properties.Settings.Default.SmtpUser, smtpPassword);
									}
									if (kawagarasu.Properties.Settings.Default.IsUseSSL)
									{
										client.EnableSsl = true;
									}

									MailMessage message = new MailMessage();

									message.BodyEncoding = Encoding.GetEncoding(50220);
									message.From = new MailAddress(kawagarasu.Properties.Settings.Default.FromAddress);
									message.To.Add(new MailAddress(kawagarasu.Properties.Settings.Default.ToAddress));
									message.Subject = kawagarasu.Properties.Settings.Default.Subject;
									message.IsBodyHtml = kawagarasu.Properties.Settings.Default.IsHtmlMail;
									message.Body = mailBodySrc;

									client.Send(message);
								}

							}
							catch (System.Exception ex)
							{
								checkLog.Description = "メール送信に失敗しました。\n" + ex.Message + "\n" + ex.StackTrace;
								if (sync)
								{
									MessageBox.Show(checkLog.Description, "かわがらす");
								}
								else
								{
									Console.WriteLine(checkLog.Description);
								}
							}
						}
						catch (System.Exception ex)
						{
							// A failure while building the reports skips FTP and mail for this
							// run, but the summary below is still computed.
							checkLog.Description = "HTML出力に失敗しました\n" + ex.Message + "\n" + ex.StackTrace;
							if (sync)
							{
								MessageBox.Show(checkLog.Description, "かわがらす");
							}
							else
							{
								Console.WriteLine(checkLog.Description);
							}
						}

						// When every counted page failed to connect, the result is
						// ConnectionError, so run retries after 10 seconds, and saveData is not
						// called.
						if (checkLog.TotalCount == checkLog.ConnectionErrorCount && checkLog.TotalCount > 0)
						{
							result = CheckResult.ConnectionError;
							checkLog.Description = "全て接続エラーでした。";
							if (sync)
							{
								MessageBox.Show(checkLog.Description, "かわがらす");
							}
							return null;
						}

						if (checkLog.UpdateCount == 0)
						{
							result = CheckResult.NoUpdated;
							if (checkLog.ConnectionErrorCount > 0 && checkLog.TimeoutCount > 0)
							{
								checkLog.Description = string.Format("更新はありませんでした。接続エラー{0}件、タイムアウト{1}件。", checkLog.ConnectionErrorCount, checkLog.TimeoutCount);
							}
							else if (checkLog.ConnectionErrorCount > 0)
							{
								checkLog.Description = string.Format("更新はありませんでした。接続エラー{0}件。", checkLog.ConnectionErrorCount);
							}
							else if (checkLog.TimeoutCount > 0)
							{
								checkLog.Description = string.Format("更新はありませんでした。タイムアウト{0}件。", checkLog.TimeoutCount);
							}
							else
							{
								checkLog.Description = string.Format("更新はありませんでした。");
							}
							if (sync)
							{
								MessageBox.Show(checkLog.Description, "かわがらす");
							}
							return null;
						}
						// saveData is called only on this path, after updates were recorded.
						result = CheckResult.Updated;
					    form.saveData();
						
						// The summary gives the total and the number of updates, plus
						// connection-error and timeout counts when they are nonzero. For example,
						// 20 pages with 3 updates and 1 timeout use the third message.
						if (checkLog.ConnectionErrorCount > 0 && checkLog.TimeoutCount > 0)
						{
							checkLog.Description = string.Format("{0}件中{1}件の更新がありました。接続エラー{2}件、タイムアウト{3}件。", checkLog.TotalCount, checkLog.UpdateCount, checkLog.ConnectionErrorCount, checkLog.TimeoutCount);
						}
						else if (checkLog.ConnectionErrorCount > 0)
						{
							checkLog.Description = string.Format("{0}件中{1}件の更新がありました。接続エラー{2}件。", checkLog.TotalCount, checkLog.UpdateCount, checkLog.ConnectionErrorCount);
						}
						else if (checkLog.TimeoutCount > 0)
						{
							checkLog.Description = string.Format("{0}件中{1}件の更新がありました。タイムアウト{2}件。", checkLog.TotalCount, checkLog.UpdateCount, checkLog.TimeoutCount);
						}
						else
						{

							checkLog.Description = string.Format("{0}件中{1}件の更新がありました。", checkLog.TotalCount, checkLog.UpdateCount);
						}
						if (sync)
						{
							MessageBox.Show(checkLog.Description, "かわがらす");
						}

						return checkLog.Description;
					}
					else
					{
						// No updates in this run: the description reports only the failure counts,
						// and no summary text is returned to run.
						result = CheckResult.NoUpdated;
						if (checkLog.ConnectionErrorCount > 0 && checkLog.TimeoutCount > 0)
						{
							checkLog.Description = string.Format("更新はありませんでした。接続エラー{0}件、タイムアウト{1}件。", checkLog.ConnectionErrorCount, checkLog.TimeoutCount);
						}
						else if (checkLog.ConnectionErrorCount > 0)
						{
							checkLog.Description = string.Format("更新はありませんでした。接続エラー{0}件。", checkLog.ConnectionErrorCount);
						}
						else if (checkLog.TimeoutCount > 0)
						{
							checkLog.Description = string.Format("更新はありませんでした。タイムアウト{0}件。", checkLog.TimeoutCount);
						}
						else
						{
							checkLog.Description = string.Format("更新はありませんでした。");
						}
						if (sync)
						{
							MessageBox.Show(checkLog.Description, "かわがらす");
						}
						return null;
					}

				}
				finally
				{
					// Runs on every exit after the ticket test, including the early returns above.
					// It clears _isRunning and resets the progress display to the final
					// description.
					_isRunning = false;

					form.resetStep(0, checkLog.Description);
				}
			}
		}

		/// <summary>
		/// With regex on, every match of the pattern is removed wherever it occurs; an invalid
		/// pattern throws to diff's outer catch. Otherwise whole lines containing the text are
		/// dropped and the rest are rejoined with AppendLine, which adds a trailing newline. For
		/// example, ignore text PV: turns a, PV: 12, b into a and b. Null or empty ignore text
		/// returns the input unchanged.
		/// </summary>
		private string removeIgnoreString(string old, string ignore, bool isreg)
		{
			if (ignore == null || ignore == string.Empty)
			{
				return old;
			}
			if (isreg)
			{
				return Regex.Replace(old, ignore, "");
			}
			else
			{
				StringReader reader = new StringReader(old);
				StringBuilder newSb = new StringBuilder();
				string line = null;
				while ((line = reader.ReadLine()) != null)
				{
					if (!line.Contains(ignore))
					{
						newSb.AppendLine(line);
					}
				}
				return newSb.ToString();
			}
		}
		/// <summary>
		/// Escapes only angle brackets; ampersands and quotes are left as they are.
		/// </summary>
		private static string encodeText(string text)
		{
			return text.Replace("<", "&lt;").Replace(">", "&gt;");
		}

		/// <summary>
		/// Null and DBNull both come back as the empty string, which is why callers compare with
		/// string.Empty to mean unset.
		/// </summary>
		private string getCellValue(DataRow row, int idx)
		{
			string str = string.Empty;
			object obj = row[idx];
			if (obj != null && obj != DBNull.Value)
			{
				str = obj.ToString();
			}
			return str;
		}



		/// <summary>
		/// Builds the HTML fragment stored as Diff from changed and inserted lines of the new text
		/// only; deleted lines never appear. Each line has its tags stripped and is trimmed of
		/// spaces, full-width spaces and tabs. Empty and &amp;nbsp; lines are skipped, and the rest
		/// are escaped and end with &lt;br/&gt;. Total characters are capped at maxLineSize: the
		/// line that crosses the cap is cut to fit and ends the output.
		/// </summary>
		public string Generate(DiffResult lineDiff, int maxLineSize, string newOriginalHtml)
		{
			Regex tagsRegex = new Regex("<.*?>", RegexOptions.Singleline);
			StringBuilder sb = new StringBuilder();

			int changeCount = 0;
			string changeStr = null;

			int curLen = 0;
			int changeLen = 0;
			bool isOver = false;
			foreach (DiffBlock block in lineDiff.DiffBlocks)
			{
				for (int i = 0; i < Math.Min(block.DeleteCountA, block.InsertCountB); i++)
				{
					changeStr = lineDiff.PiecesNew[i + block.InsertStartB];
					if (changeStr != string.Empty)
					{
						changeStr = tagsRegex.Replace(changeStr, "");
						changeStr = changeStr.Trim(new char[] { ' ', '　', '\t' });
						if (changeStr != string.Empty && !changeStr.Equals("&nbsp;", StringComparison.OrdinalIgnoreCase))
						{
							changeLen = changeStr.Length;
							// For example, maxLineSize 100 with 95 characters used and a
							// 12-character line appends the first 5 characters without <br/> and
							// stops both loops and the block loop.
							if (curLen + changeLen > maxLineSize)
							{
								sb.Append(encodeText(changeStr.Substring(0, maxLineSize - curLen)));
								isOver = true;
								break;
							}
							else
							{
								sb.AppendLine(encodeText(changeStr) + "<br/>");
								curLen += changeLen;
							}
						}
					}
					changeCount++;
				}
				if (isOver)
				{
					break;
				}

				if (block.DeleteCountA > block.InsertCountB)
				{
					continue;
				}

				for (int i = block.DeleteCountA; i < block.InsertCountB; i++)
				{
					changeStr = lineDiff.PiecesNew[i + block.InsertStartB];
					if (changeStr != string.Empty)
					{
						changeStr = tagsRegex.Replace(changeStr, "");
						changeStr = changeStr.Trim(new char[] { ' ', '　', '\t' });
						if (changeStr != string.Empty && !changeStr.Equals("&nbsp;", StringComparison.OrdinalIgnoreCase))
						{
							changeLen = changeStr.Length;
							if (curLen + changeLen > maxLineSize)
							{
								sb.Append(encodeText(changeStr.Substring(0, maxLineSize - curLen)));
								isOver = true;
								break;
							}
							else
							{
								sb.AppendLine(encodeText(changeStr) + "<br/>");
								curLen += changeLen;
							}
						}
					}
					changeCount++;
				}
				if (isOver)
				{
					break;
				}
			}


			/***
			 * 差分にリンクを追加
			 * 新しくチェックしたHTMLからaのリンクだけもらってきて、差分の文字が
			 * リンクであれば対応するリンクを当てはめる。
			 * かなり雑に、差分をただの文字列とみて実装するので、差分にHTMLのタグが
			 * 混ざっていてリンクだけコピーしている場合は、それがレイアウトのタグで
			 * あっても置換されてしまう可能性がある。。
			 * ***/
			if (kawagarasu.Properties.Settings.Default.IsAddAnchor)
			{
				// XPath関係なく、全部のaとる
				HtmlAgilityPack.HtmlDocument hDoc = null;
				// With IsAddAnchor on and the original HTML available, each distinct link text
				// whose href starts with http maps to a rebuilt anchor. The anchor keeps only href
				// and target=_blank and has its text tag-stripped and escaped. The first anchor
				// with a given text wins.
				SortedDictionary<string, string> copyAnchorMap = null;
				if (newOriginalHtml != null && newOriginalHtml != string.Empty)
				{
					hDoc = new HtmlAgilityPack.HtmlDocument();
					hDoc.LoadHtml(newOriginalHtml);
					copyAnchorMap = new SortedDictionary<string, string>();
					if (hDoc.DocumentNode != null)
					{
						HtmlNodeCollection aNodes = hDoc.DocumentNode.SelectNodes("//a");
						if (aNodes != null)
						{
							foreach (HtmlNode aElem in aNodes)
							{
								string key = aElem.InnerText;
								if (key != string.Empty && !copyAnchorMap.ContainsKey(key) && aElem.Attributes.Contains("href") && aElem.Attributes["href"].Value.StartsWith("http"))
								{
									string href = aElem.Attributes["href"].Value;
									aElem.Attributes.RemoveAll();
									aElem.Attributes.Append("href", href.Replace("\"", "&quot;"));
									aElem.Attributes.Append("target", "_blank");
									aElem.InnerHtml = encodeText(Regex.Replace(aElem.InnerHtml, "<.*?>", string.Empty, RegexOptions.Singleline));
									copyAnchorMap[key] = aElem.OuterHtml;
								}
							}
						}

						// 差分で置き換えるアンカーで、他のアンカーの文字列を含んでしまうアンカーを消す
						List<string> keyList = new List<string>();
						List<string> valList = new List<string>();
						List<string> removeList = new List<string>();

						foreach (string key in copyAnchorMap.Keys)
						{
							keyList.Add(key);
							valList.Add(copyAnchorMap[key]);
						}

						// Keys are sorted, and for each key only the anchors after it are checked.
						// A key whose text appears inside a later anchor's markup is dropped, so
						// that replacement cannot rewrite the later anchor once it is inserted.
						// For example, with News and News archive, News is dropped.
						for (int i = 0; i < keyList.Count; i++)
						{
							for (int j = i + 1; j < valList.Count; j++)
							{
								if (valList[j].Contains(keyList[i]))
								{
									removeList.Add(keyList[i]);
									break;
								}
							}
						}

						foreach (string s in removeList)
						{
							copyAnchorMap.Remove(s);
						}

						// 差分のリンクを全て置き換え
						foreach (string key in copyAnchorMap.Keys)
						{
							// Plain text replacement across the whole fragment: every occurrence
							// of a link text, even inside a longer word, becomes the anchor
							// markup.
							sb.Replace(key, copyAnchorMap[key]);
						}
					}
				}
			}
			return sb.ToString();
		}
	}
}
