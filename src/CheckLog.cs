using System.Collections.Generic;

namespace kawagarasu
{
	/// <summary>
	/// 最新の更新チェックの結果。複数のチェックスレッドから書き込まれる。
	/// </summary>
	public class CheckLog
	{
		public string Description = "";
		public int TotalCount;
		public int UpdateCount;
		public int ConnectionErrorCount;
		public int TimeoutCount;
		List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();

		/// <summary>
		/// ページのメッセージを記録する。テスト実行のものは記録しない。
		/// </summary>
		public void add(string url, string message, bool isTest)
		{
			if(isTest) return;
			lock(entries) {
				entries.Add(new KeyValuePair<string, string>(url, message));
			}
		}

		public void reset()
		{
			lock(entries) {
				entries.Clear();
			}
			Description = "";
			TotalCount = 0;
			UpdateCount = 0;
			ConnectionErrorCount = 0;
			TimeoutCount = 0;
		}

		public KeyValuePair<string, string>[] getEntries()
		{
			lock(entries) {
				return entries.ToArray();
			}
		}
	}
}
