// Stand-in for the NVelocity template engine (no package of it is served here): a small
// interpreter of the Velocity subset that template.vm and template_mail.vm use:
// $name, $!name, ${name}, $name.member, #foreach($x in $list), #if / #elseif / #else, #end
// and ## comments. Conditions take $refs, "strings", true/false, !, ==, !=, && and ||.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Commons.Collections
{
	/// <summary>Engine settings; "file.resource.loader.path" names the template folder.</summary>
	public class ExtendedProperties : Hashtable
	{
	}
}

namespace NVelocity
{
	public class VelocityContext
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public object Put(string key, object value)
		{
			values[key] = value;
			return value;
		}
	}

	public class Template
	{
		static readonly Regex directive = new Regex(@"##[^\n]*\n?|#\{?(foreach|if|elseif|else|end)\b\}?");
		static readonly Regex reference = new Regex(@"\$(!?)(\{)?([A-Za-z_]\w*(?:\.[A-Za-z_]\w*)*)(?(2)\})");
		List<object> nodes;

		class Block
		{
			public string kind;
			public string arg;
			public List<object> body = new List<object>();
			public List<object> otherwise;
		}

		internal Template(string source)
		{
			int pos = 0;
			string end;
			nodes = parse(source, ref pos, out end);
			if(end != null) throw new FormatException("#" + end + " without a block");
		}

		public void Merge(VelocityContext context, TextWriter writer)
		{
			render(nodes, new Dictionary<string, object>(context.values), writer);
		}

		static List<object> parse(string src, ref int pos, out string end)
		{
			List<object> list = new List<object>();
			end = null;
			while(pos < src.Length) {
				Match m = directive.Match(src, pos);
				if(!m.Success) {
					list.Add(src.Substring(pos));
					pos = src.Length;
					break;
				}
				list.Add(src.Substring(pos, m.Index - pos));
				pos = m.Index + m.Length;
				string kind = m.Groups[1].Value;
				if(kind == "") continue;
				if(kind == "end" || kind == "else" || kind == "elseif") {
					end = kind;
					return list;
				}
				list.Add(parseBlock(kind, src, ref pos));
			}
			return list;
		}

		static Block parseBlock(string kind, string src, ref int pos)
		{
			Block b = new Block();
			b.kind = kind;
			b.arg = readArgs(src, ref pos);
			string end;
			b.body = parse(src, ref pos, out end);
			if(end == "else") {
				b.otherwise = parse(src, ref pos, out end);
			} else if(end == "elseif") {
				b.otherwise = new List<object>();
				b.otherwise.Add(parseBlock("if", src, ref pos));
				end = "end";
			}
			if(end != "end") throw new FormatException("#" + kind + " without #end");
			return b;
		}

		static string readArgs(string src, ref int pos)
		{
			int open = src.IndexOf('(', pos);
			int depth = 0;
			for(int i = open; i >= 0 && i < src.Length; i++) {
				if(src[i] == '(') depth++;
				else if(src[i] == ')' && --depth == 0) {
					pos = i + 1;
					return src.Substring(open + 1, i - open - 1).Trim();
				}
			}
			throw new FormatException("unclosed ( in directive");
		}

		static void render(List<object> list, Dictionary<string, object> scope, TextWriter w)
		{
			foreach(object node in list) {
				string text = node as string;
				if(text != null) {
					w.Write(reference.Replace(text, delegate(Match m) {
						object v;
						if(resolve(m.Groups[3].Value, scope, out v) && v != null) return toText(v);
						return m.Groups[1].Value == "!" ? "" : m.Value;
					}));
					continue;
				}
				Block b = (Block)node;
				if(b.kind == "if") {
					render(isTrue(b.arg, scope) ? b.body : b.otherwise ?? new List<object>(), scope, w);
					continue;
				}
				Match fm = Regex.Match(b.arg, @"^\$(\w+)\s+in\s+(.+)$");
				IEnumerable items = fm.Success ? value(fm.Groups[2].Value, scope) as IEnumerable : null;
				if(items == null || items is string) continue;
				Dictionary<string, object> inner = new Dictionary<string, object>(scope);
				int count = 0;
				foreach(object item in items) {
					inner[fm.Groups[1].Value] = item;
					inner["velocityCount"] = ++count;
					render(b.body, inner, w);
				}
			}
		}

		static string toText(object v)
		{
			return v is bool ? ((bool)v ? "true" : "false") : v.ToString();
		}

		static bool resolve(string path, Dictionary<string, object> scope, out object v)
		{
			string[] parts = path.Split('.');
			if(!scope.TryGetValue(parts[0], out v)) return false;
			for(int i = 1; i < parts.Length; i++) {
				if(v == null) return false;
				IDictionary dic = v as IDictionary;
				if(dic != null) {
					v = dic[parts[i]];
					continue;
				}
				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
				PropertyInfo p = v.GetType().GetProperty(parts[i], flags);
				FieldInfo f = p == null ? v.GetType().GetField(parts[i], flags) : null;
				if(p == null && f == null) return false;
				v = p != null ? p.GetValue(v, null) : f.GetValue(v);
			}
			return true;
		}

		static object value(string token, Dictionary<string, object> scope)
		{
			token = token.Trim();
			if(token.StartsWith("$")) {
				object v;
				return resolve(token.TrimStart('$', '!', '{').TrimEnd('}'), scope, out v) ? v : null;
			}
			if(token.Length >= 2 && (token[0] == '"' || token[0] == '\'') && token[token.Length - 1] == token[0]) {
				return token.Substring(1, token.Length - 2);
			}
			if(token == "true" || token == "false") return token == "true";
			return token;
		}

		static bool isTrue(string expr, Dictionary<string, object> scope)
		{
			foreach(string or in Regex.Split(expr, @"\|\|")) {
				bool all = true;
				foreach(string and in Regex.Split(or, "&&")) {
					all &= term(and.Trim().TrimStart('(').TrimEnd(')').Trim(), scope);
				}
				if(all) return true;
			}
			return false;
		}

		static bool term(string t, Dictionary<string, object> scope)
		{
			if(t.StartsWith("!") && !t.StartsWith("!=")) return !term(t.Substring(1).Trim(), scope);
			Match m = Regex.Match(t, "^(.*?)(==|!=)(.*)$");
			if(m.Success) {
				object a = value(m.Groups[1].Value, scope);
				object b = value(m.Groups[3].Value, scope);
				bool eq = a == null ? b == null : b != null && toText(a) == toText(b);
				return m.Groups[2].Value == "==" ? eq : !eq;
			}
			object v = value(t, scope);
			return v != null && !(v is bool && !(bool)v);
		}
	}
}

namespace NVelocity.App
{
	public class VelocityEngine
	{
		string path = ".";

		public void Init(Commons.Collections.ExtendedProperties props)
		{
			if(props["file.resource.loader.path"] != null) path = props["file.resource.loader.path"].ToString();
		}

		public NVelocity.Template GetTemplate(string name)
		{
			return new NVelocity.Template(File.ReadAllText(Path.Combine(path, name), Encoding.UTF8));
		}
	}
}
