using System;
using System.Data;
using System.Reflection;

namespace kawagarasu
{
	/// <summary>
	/// 型付きテーブルの元。行はTRowで、コピーは同じ型の列のないテーブルから作る。
	/// </summary>
	public abstract class TypedTable<TRow> : DataTable where TRow : DataRow
	{
		const BindingFlags Ctor = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		protected TypedTable(string name, bool withColumns)
		{
			TableName = name;
			if(withColumns) addColumns();
		}

		protected abstract void addColumns();

		protected override DataTable CreateInstance()
		{
			return (DataTable)Activator.CreateInstance(GetType(), Ctor, null, new object[] {false}, null);
		}

		protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
		{
			return (DataRow)Activator.CreateInstance(typeof(TRow), Ctor, null, new object[] {builder}, null);
		}

		protected override Type GetRowType()
		{
			return typeof(TRow);
		}
	}

	/// <summary>
	/// ページ一覧(Page)とグループ定義(GroupDef)の型付きデータセット。
	/// Page の列の並びは MainForm.COL_IDX_* の番号どおり。
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlRoot("DSKS")]
	public class DSKS : DataSet
	{
		PageDataTable tablePage;
		GroupDefDataTable tableGroupDef;

		public DSKS()
		{
			DataSetName = "DSKS";
			tablePage = new PageDataTable();
			tableGroupDef = new GroupDefDataTable();
			Tables.Add(tablePage);
			Tables.Add(tableGroupDef);
		}

		public PageDataTable Page {
			get { return tablePage; }
		}

		public GroupDefDataTable GroupDef {
			get { return tableGroupDef; }
		}

		public class PageDataTable : TypedTable<PageRow>
		{
			public PageDataTable() : this(true)
			{
			}

			PageDataTable(bool withColumns) : base("Page", withColumns)
			{
			}

			protected override void addColumns()
			{
				foreach(string name in new string[] {"Url", "Title", "Group", "Comment", "LinkUrl", "CheckXPath", "CheckExcludeXPath",
					"CheckRangeStart", "CheckRangeEnd", "CheckIngore", "AuthType", "User", "Password", "PasswordValue", "CharSet"}) {
					Columns.Add(name, typeof(string)).DefaultValue = name == "CharSet" ? (object)DBNull.Value : "";
				}
				Columns["Url"].Unique = true;
			}

			public PageRow NewPageRow()
			{
				return (PageRow)NewRow();
			}

			public void AddPageRow(PageRow row)
			{
				Rows.Add(row);
			}
		}

		public class PageRow : DataRow
		{
			internal PageRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Url { get { return (string)this["Url"]; } set { this["Url"] = value; } }
			public string Title { get { return (string)this["Title"]; } set { this["Title"] = value; } }
			public string Group { get { return (string)this["Group"]; } set { this["Group"] = value; } }
			public string Comment { get { return (string)this["Comment"]; } set { this["Comment"] = value; } }
			public string LinkUrl { get { return (string)this["LinkUrl"]; } set { this["LinkUrl"] = value; } }
			public string CheckXPath { get { return (string)this["CheckXPath"]; } set { this["CheckXPath"] = value; } }
			public string CheckExcludeXPath { get { return (string)this["CheckExcludeXPath"]; } set { this["CheckExcludeXPath"] = value; } }
			public string CheckRangeStart { get { return (string)this["CheckRangeStart"]; } set { this["CheckRangeStart"] = value; } }
			public string CheckRangeEnd { get { return (string)this["CheckRangeEnd"]; } set { this["CheckRangeEnd"] = value; } }
			public string CheckIngore { get { return (string)this["CheckIngore"]; } set { this["CheckIngore"] = value; } }
			public string AuthType { get { return (string)this["AuthType"]; } set { this["AuthType"] = value; } }
			public string User { get { return (string)this["User"]; } set { this["User"] = value; } }
			public string PasswordValue { get { return (string)this["PasswordValue"]; } set { this["PasswordValue"] = value; } }
			public string CharSet { get { return (string)this["CharSet"]; } set { this["CharSet"] = value; } }

			public bool IsCharSetNull()
			{
				return IsNull("CharSet");
			}
		}

		public class GroupDefDataTable : TypedTable<GroupDefRow>
		{
			public GroupDefDataTable() : this(true)
			{
			}

			GroupDefDataTable(bool withColumns) : base("GroupDef", withColumns)
			{
			}

			protected override void addColumns()
			{
				Columns.Add("GroupName", typeof(string)).Unique = true;
				Columns.Add("FileName", typeof(string));
				Columns.Add("no", typeof(int)).AutoIncrement = true;
			}

			public GroupDefRow NewGroupDefRow()
			{
				return (GroupDefRow)NewRow();
			}

			public void AddGroupDefRow(GroupDefRow row)
			{
				Rows.Add(row);
			}
		}

		public class GroupDefRow : DataRow
		{
			internal GroupDefRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string GroupName { get { return (string)this["GroupName"]; } set { this["GroupName"] = value; } }
			public string FileName { get { return (string)this["FileName"]; } set { this["FileName"] = value; } }
		}
	}
}
