// Stand-in for the IE DOM interop (mshtml): the members MainForm calls, over HtmlAgilityPack
// nodes of the source that the AxWebBrowser stand-in shows. The selection is the text selected
// in that source view; its element is the innermost element around it.
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HtmlAgilityPack;

namespace mshtml
{
	public interface HTMLDocument
	{
	}

	public interface DispHTMLDocument
	{
		IHTMLSelectionObject selection { get; }
	}

	public interface IHTMLSelectionObject
	{
		object createRange();
	}

	public interface IHTMLTxtRange
	{
		IHTMLElement parentElement();
	}

	public interface IHTMLElement
	{
		IHTMLElement parentElement { get; }
		IHTMLStyle style { get; }
		string outerHTML { get; }
	}

	public interface IHTMLStyle
	{
		string borderColor { get; set; }
		string borderStyle { get; set; }
	}

	public interface IHTMLDOMNode
	{
		IHTMLDOMNode parentNode { get; }
		IHTMLDOMNode previousSibling { get; }
		IHTMLDOMNode nextSibling { get; }
		string nodeName { get; }
		object attributes { get; }
	}

	public interface IHTMLAttributeCollection
	{
		object item(ref object name);
	}

	public interface IHTMLDOMAttribute
	{
		object nodeValue { get; }
	}

	/// <summary>The shown source as a document; selection reads the view's selected text range.</summary>
	public class HtmlSourceDocument : HTMLDocument, DispHTMLDocument, IHTMLSelectionObject, IHTMLTxtRange
	{
		HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
		// An untouched copy for finding positions, as a border set on an element of html lengthens it there.
		HtmlAgilityPack.HtmlDocument shown = new HtmlAgilityPack.HtmlDocument();
		TextBox view;

		public HtmlSourceDocument(string source, TextBox view)
		{
			html.LoadHtml(source);
			shown.LoadHtml(source);
			this.view = view;
		}

		public IHTMLSelectionObject selection {
			get { return this; }
		}

		public object createRange()
		{
			return this;
		}

		/// <summary>
		/// parentElement here returns the innermost element whose source span in the text view
		/// covers the selection, and null when no element covers it. In mshtml the text range works
		/// on the rendered document and always yields an element.
		/// </summary>
		public IHTMLElement parentElement()
		{
			int start = view.SelectionStart;
			int end = start + view.SelectionLength;
			HtmlNode node = shown.DocumentNode;
			bool found = true;
			while(found) {
				found = false;
				foreach(HtmlNode child in node.ChildNodes) {
					if(child.NodeType == HtmlNodeType.Element && child.OuterStartIndex <= start && end <= child.OuterStartIndex + child.OuterLength) {
						node = child;
						found = true;
						break;
					}
				}
			}
			return node.NodeType == HtmlNodeType.Element ? new HtmlNodeElement(html.DocumentNode.SelectSingleNode(node.XPath)) : null;
		}
	}

	/// <summary>One HtmlAgilityPack node; the border set through style is kept in its style attribute.</summary>
	public class HtmlNodeElement : IHTMLElement, IHTMLDOMNode, IHTMLStyle, IHTMLAttributeCollection
	{
		HtmlNode node;

		public HtmlNodeElement(HtmlNode node)
		{
			this.node = node;
		}

		static HtmlNodeElement wrap(HtmlNode n)
		{
			return n == null ? null : new HtmlNodeElement(n);
		}

		public IHTMLElement parentElement {
			get { return node.ParentNode != null && node.ParentNode.NodeType == HtmlNodeType.Element ? wrap(node.ParentNode) : null; }
		}

		public IHTMLDOMNode parentNode {
			get { return wrap(node.ParentNode); }
		}

		public IHTMLDOMNode previousSibling {
			get { return wrap(node.PreviousSibling); }
		}

		public IHTMLDOMNode nextSibling {
			get { return wrap(node.NextSibling); }
		}

		public string nodeName {
			get { return node.NodeType == HtmlNodeType.Element ? node.Name.ToUpper() : node.Name; }
		}

		public object attributes {
			get { return this; }
		}

		public object item(ref object name)
		{
			HtmlAttribute att = node.Attributes[name.ToString()];
			return att == null ? null : new Attribute(att.Value);
		}

		public string outerHTML {
			get { return node.OuterHtml; }
		}

		public IHTMLStyle style {
			get { return this; }
		}

		/// <summary>
		/// borderColor and borderStyle here only edit the style attribute of the parsed source, and
		/// nothing in the view is redrawn. In mshtml, setting them changes the rendered page at
		/// once.
		/// </summary>
		public string borderColor {
			get { return getStyle("border-color"); }
			set { setStyle("border-color", value); }
		}

		public string borderStyle {
			get { return getStyle("border-style"); }
			set { setStyle("border-style", value); }
		}

		string getStyle(string name)
		{
			Match m = Regex.Match(node.GetAttributeValue("style", ""), "(?:^|;)\\s*" + name + "\\s*:\\s*([^;]*)");
			return m.Success ? m.Groups[1].Value.Trim() : "";
		}

		void setStyle(string name, string value)
		{
			string css = Regex.Replace(node.GetAttributeValue("style", ""), "(?:^|;)\\s*" + name + "\\s*:[^;]*", "").Trim(';', ' ');
			if(!String.IsNullOrEmpty(value)) css = (css == "" ? "" : css + ";") + name + ":" + value;
			if(css == "") node.Attributes.Remove("style");
			else node.SetAttributeValue("style", css);
		}

		class Attribute : IHTMLDOMAttribute
		{
			string value;

			public Attribute(string value)
			{
				this.value = value;
			}

			public object nodeValue {
				get { return value; }
			}
		}
	}
}
