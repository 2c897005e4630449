/*
 * Unit tests for content-type detection, charset choice, namespace prefix removal, password
 * encoding and diff rendering. They call the classes directly, without the form.
 */
using System.Net;
using System.Text;
using DiffPlex;
using kawagarasu;
using Xunit;

namespace Tests
{
	public class RuleTests
	{
		/// <summary>
		/// Sets Content-Type only when one is given, so passing null tests detection from the body
		/// alone.
		/// </summary>
		static CheckType kind(string body, string contentType)
		{
			WebHeaderCollection headers = new WebHeaderCollection();
			if(contentType != null) headers["Content-Type"] = contentType;
			return CheckType.getInstance(Encoding.UTF8.GetBytes(body), headers, null);
		}

		[Fact]
		public void CheckTypeFollowsHeaderThenContent()
		{
			// A feed or HTML Content-Type decides the type even against the body. With
			// octet-stream or no header, the content decides: a BOM with an XML declaration means
			// XML, but an HTML doctype wins over the declaration.
			Assert.IsType<CheckTypeTextXml>(kind("<rss/>", "application/rss+xml"));
			Assert.IsType<CheckTypeTextHtml>(kind("<?xml version=\"1.0\"?><rss/>", "text/html"));
			Assert.IsType<CheckTypeTextXml>(kind("\uFEFF<?xml version=\"1.0\"?><feed/>", "application/octet-stream"));
			Assert.IsType<CheckTypeTextHtml>(kind("<?xml version=\"1.0\"?><!DOCTYPE html><html></html>", null));
			// Plain text is treated as HTML.
			Assert.IsType<CheckTypeTextHtml>(kind("plain words", "text/plain"));
			// The charset parameter of Content-Type sets the encoding.
			Assert.Equal("EUC-JP", kind("x", "text/html; charset=EUC-JP").getEncodeing().WebName.ToUpper());
		}

		[Fact]
		public void EncodingFromCharsetBomDeclarationAndBytes()
		{
			string jp = "日本語のページです";
			// A given charset wins over the bytes: UTF-8 bytes labelled Shift_JIS still give
			// Shift_JIS.
			Assert.Equal(Encoding.GetEncoding("shift_jis").WebName, Util.getEncoding("Shift_JIS", Encoding.UTF8.GetBytes(jp)).WebName);
			// Without a charset, the encoding comes from a UTF-8 BOM, from a meta charset
			// declaration, or from the byte patterns of the Japanese text.
			Assert.Equal("utf-8", Util.getEncoding(null, new byte[] {0xEF, 0xBB, 0xBF, 0x41}).WebName);
			Assert.Equal("euc-jp", Util.getEncoding(null, Encoding.ASCII.GetBytes("<meta charset=\"euc-jp\">")).WebName);
			Assert.Equal("utf-8", Util.getEncoding(null, Encoding.UTF8.GetBytes(jp)).WebName);
			Assert.Equal("shift_jis", Util.getEncoding(null, Encoding.GetEncoding("shift_jis").GetBytes(jp)).WebName);
			Assert.Equal("euc-jp", Util.getEncoding(null, Encoding.GetEncoding("euc-jp").GetBytes(jp)).WebName);
			Assert.Equal(50220, Util.getEncoding(null, Encoding.GetEncoding("iso-2022-jp").GetBytes(jp)).CodePage);
			// An unknown charset name falls back to detection from the bytes.
			Assert.Equal("utf-8", Util.getEncoding("no-such-charset", Encoding.UTF8.GetBytes("abc")).WebName);
		}

		[Fact]
		public void RemovePrefixLetsPlainXPathsMatch()
		{
			// RSS 1.0 puts items in a default namespace and the about attribute under the rdf
			// prefix. After removePrefix, plain XPaths match both.
			string xml = "<?xml version=\"1.0\"?><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\" xmlns=\"http://purl.org/rss/1.0/\"><item rdf:about=\"u\"><title>t</title></item></rdf:RDF>";
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(Util.removePrefix(xml));
			Assert.Equal("t", doc.SelectSingleNode("//item/title").InnerText);
			Assert.Equal("u", doc.SelectSingleNode("//item/@about").Value);
		}

		[Fact]
		public void PasswordEncodingRoundTripsAndPlainValuesAreNotDecoded()
		{
			string enc, plain;
			Assert.True(Util.TryEnc("pass word", out enc));
			Assert.NotEqual("pass word", enc);
			Assert.True(Util.TryDec(enc, out plain));
			Assert.Equal("pass word", plain);
			Assert.False(Util.TryDec("plain", out plain));
			// Plain text, empty input and this well-formed base64 string all fail to decode.
			Assert.False(Util.TryDec("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA=", out plain));
			Assert.False(Util.TryDec("", out plain));
		}

		[Fact]
		public void GenerateKeepsCharacterBudgetAndLinksChangedText()
		{
			kawagarasu.Properties.Settings.Default.IsAddAnchor = true;
			PageCheker checker = new PageCheker(null);
			DiffPlex.Model.DiffResult diff = new Differ().CreateLineDiffs("same\n", "same\nnew link\nsecond line\n", true);
			// A budget of 11 is spent as 8 characters of "new link" plus 3 of "second line", so
			// the <br/> and the line break are not counted.
			Assert.Equal("new link<br/>" + System.Environment.NewLine + "sec", checker.Generate(diff, 11, null));
			// With IsAddAnchor on, an added line found inside a link in the page HTML is wrapped
			// in that link with target _blank, and its inner tags are dropped.
			string html = checker.Generate(diff, 400, "<p>same</p><a href=\"http://l.example/\"><b>new link</b></a>");
			Assert.StartsWith("<a href=\"http://l.example/\" target=\"_blank\">new link</a><br/>", html);
			kawagarasu.Properties.Settings.Default.IsAddAnchor = false;
			Assert.StartsWith("new link<br/>", checker.Generate(diff, 400, "<a href=\"http://l.example/\">new link</a>"));
			// Settings.Default is shared static state, so the flag is restored for later tests.
			kawagarasu.Properties.Settings.Default.IsAddAnchor = true;
		}
	}
}
