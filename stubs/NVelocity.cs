// Stand-in for the NVelocity template engine (no package of it is served here): a small
// interpreter of the Velocity subset that template.vm and template_mail.vm use:
// $name, $!name, $name.member, #if($name), #foreach($x in $list) and #end.
// Templates are read from the working directory.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Commons.Collections
{
	/// <summary>Engine settings; the stand-in reads none.</summary>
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
		static readonly Regex directive = new Regex(@"#(foreach|if)\(([^)]*)\)|#end\b");
		static readonly Regex reference = new Regex(@"\$(!?)([A-Za-z_]\w*(?:\.[A-Za-z_]\w*)*)");
		List<object> nodes = new List<object>();

		class Block
		{
			public string kind;
			public string arg;
			public List<object> body = new List<object>();
		}

		internal Template(string source)
		{
			int pos = 0;
			parse(source, ref pos, nodes);
		}

		public void Merge(VelocityContext context, TextWriter writer)
		{
			render(nodes, new Dictionary<string, object>(context.values), writer);
		}

		/// <summary>Reads text and blocks into list up to the end or the next #end.</summary>
		static void parse(string src, ref int pos, List<object> list)
		{
			while(pos < src.Length) {
				Match m = directive.Match(src, pos);
				int at = m.Success ? m.Index : src.Length;
				list.Add(src.Substring(pos, at - pos));
				pos = at + m.Length;
				if(m.Groups[1].Value == "") return;
				Block b = new Block();
				b.kind = m.Groups[1].Value;
				b.arg = m.Groups[2].Value.Trim();
				parse(src, ref pos, b.body);
				list.Add(b);
			}
		}

		static void render(List<object> list, Dictionary<string, object> scope, TextWriter w)
		{
			foreach(object node in list) {
				string text = node as string;
				if(text != null) {
					w.Write(reference.Replace(text, delegate(Match m) {
						object value = resolve(m.Groups[2].Value, scope);
						return value != null ? value.ToString() : m.Groups[1].Value == "!" ? "" : m.Value;
					}));
					continue;
				}
				Block b = (Block)node;
				if(b.kind == "if") {
					object v = resolve(b.arg.TrimStart('$'), scope);
					if(v != null && !false.Equals(v)) render(b.body, scope, w);
					continue;
				}
				Match fm = Regex.Match(b.arg, @"^\$(\w+)\s+in\s+\$(\S+)$");
				IEnumerable items = fm.Success ? resolve(fm.Groups[2].Value, scope) as IEnumerable : null;
				if(items == null) continue;
				Dictionary<string, object> inner = new Dictionary<string, object>(scope);
				foreach(object item in items) {
					inner[fm.Groups[1].Value] = item;
					render(b.body, inner, w);
				}
			}
		}

		/// <summary>The value of name.member.… in scope, or null.</summary>
		static object resolve(string path, Dictionary<string, object> scope)
		{
			string[] parts = path.Split('.');
			object v;
			scope.TryGetValue(parts[0], out v);
			for(int i = 1; i < parts.Length && v != null; i++) {
				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
				PropertyInfo p = v.GetType().GetProperty(parts[i], flags);
				FieldInfo f = v.GetType().GetField(parts[i], flags);
				v = p != null ? p.GetValue(v, null) : f != null ? f.GetValue(v) : null;
			}
			return v;
		}
	}
}

namespace NVelocity.App
{
	public class VelocityEngine
	{
		/// <summary>
		/// The settings passed in are ignored here, whereas the real engine applies them, for
		/// instance where its resource loader looks for templates.
		/// </summary>
		public void Init(Commons.Collections.ExtendedProperties props)
		{
		}

		public NVelocity.Template GetTemplate(string name)
		{
			// The name is opened as a file path relative to the working directory and read as
			// UTF-8, whereas the real engine finds the template through its configured resource
			// loaders.
			return new NVelocity.Template(File.ReadAllText(name, Encoding.UTF8));
		}
	}
}
