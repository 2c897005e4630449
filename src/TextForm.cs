using System.Drawing;
using System.Windows.Forms;

namespace kawagarasu
{
	/// <summary>
	/// 文字列を読み取り専用で表示するウィンドウ。TestForm・SourceForm・LogFormの元。
	/// </summary>
	public class TextForm : Form
	{
		protected TextBox txtText = new TextBox();

		public TextForm(string title)
		{
			Text = title;
			Size = new Size(640, 480);
			txtText.Multiline = true;
			txtText.ReadOnly = true;
			txtText.ScrollBars = ScrollBars.Both;
			txtText.WordWrap = false;
			txtText.Dock = DockStyle.Fill;
			Controls.Add(txtText);
		}

		public void setText(string text)
		{
			txtText.Text = (text ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
		}
	}

	/// <summary>
	/// 「テスト」で比較対象となる文字列を表示する
	/// </summary>
	public class TestForm : TextForm
	{
		public TestForm() : base("テスト結果")
		{
		}
	}

	/// <summary>
	/// XPath調査用ブラウザで選択した要素のHTMLを表示する
	/// </summary>
	public class SourceForm : TextForm
	{
		public SourceForm() : base("ソース")
		{
		}
	}

	/// <summary>
	/// 最新のチェック結果ログを表示する
	/// </summary>
	public class LogForm : TextForm
	{
		public LogForm() : base("最新のチェック結果ログ")
		{
		}

		public void setup(CheckLog log)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.AppendLine(log.Description);
			sb.AppendLine();
			foreach(System.Collections.Generic.KeyValuePair<string, string> entry in log.getEntries()) {
				sb.AppendLine(entry.Key + "\t" + entry.Value);
			}
			setText(sb.ToString());
		}
	}
}
