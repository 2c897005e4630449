namespace kawagarasu
{
	/// <summary>
	/// テンプレートに渡すグループ(名前と出力ファイル名)
	/// </summary>
	public class GroupData
	{
		public string group;
		public string file;
	}

	/// <summary>
	/// テンプレートに渡す更新のあったページ
	/// </summary>
	public class PageData
	{
		public string title;
		public string diff;
		public string updated;
		public string url;
		public string urlOriginal;
		public string group;
		public string checkDatetime;
	}
}
