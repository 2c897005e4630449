using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace kawagarasu
{
	/// <summary>
	/// 取得した内容の種類ごとの扱い。getInstanceがContent-Typeと内容から選ぶ。
	/// </summary>
	public abstract class CheckType
	{
		protected byte[] body;
		protected string charset;

		public static CheckType getInstance(byte[] body, WebHeaderCollection headers, string charset)
		{
			string contentType = headers == null ? null : headers["Content-Type"];
			if(charset == null || charset.Trim() == string.Empty) {
				Match m = Regex.Match(contentType ?? "", "charset\\s*=\\s*\"?([^\";\\s]+)", RegexOptions.IgnoreCase);
				charset = m.Success ? m.Groups[1].Value : null;
			}
			CheckType ct = getContentType(contentType, body) == ContentType.TextXml ? (CheckType)new CheckTypeTextXml() : new CheckTypeTextHtml();
			ct.body = body;
			ct.charset = charset;
			return ct;
		}

		/// <summary>
		/// Content-Typeから種類を決める。ないか決め手にならない場合は内容の先頭を見る。
		/// </summary>
		static ContentType getContentType(string contentType, byte[] body)
		{
			string type = (contentType ?? "").Split(';')[0].Trim().ToLower();
			if(type == "text/html" || type == "application/xhtml+xml") return ContentType.TextHtml;
			if(type.EndsWith("/xml") || type.EndsWith("+xml")) return ContentType.TextXml;
			string head = Encoding.ASCII.GetString(body, 0, Math.Min(body.Length, 1024)).TrimStart('\uFEFF', '?', ' ', '\t', '\r', '\n');
			if(Regex.IsMatch(head, "<html", RegexOptions.IgnoreCase)) return ContentType.TextHtml;
			if(Regex.IsMatch(head, "^<(\\?xml|rss|feed|rdf:RDF)")) return ContentType.TextXml;
			return type.StartsWith("text/") ? ContentType.OtherText : ContentType.Unknown;
		}

		public Encoding getEncodeing()
		{
			return Util.getEncoding(charset, body);
		}

		public abstract string getEmptyString();

		public abstract bool hasBodyNode();

		public abstract string getBodyNode();
	}

	/// <summary>
	/// HTML(と判別できないテキスト)
	/// </summary>
	public class CheckTypeTextHtml : CheckType
	{
		public override string getEmptyString()
		{
			return string.Empty;
		}

		public override bool hasBodyNode()
		{
			return true;
		}

		public override string getBodyNode()
		{
			return "//body";
		}
	}

	/// <summary>
	/// RSS・AtomなどのXML
	/// </summary>
	public class CheckTypeTextXml : CheckType
	{
		public override string getEmptyString()
		{
			return "<?xml version=\"1.0\"?><empty/>";
		}

		public override bool hasBodyNode()
		{
			return false;
		}

		public override string getBodyNode()
		{
			return null;
		}
	}
}
