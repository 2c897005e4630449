using System;
using System.Data;

namespace kawagarasu
{
	/// <summary>
	/// ページごとの更新情報(ChangedData)の型付きデータセット。
	/// 列の並びは MainForm.COL_IDX_UPDATE などの番号どおり。
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlRoot("ChangesDataSet")]
	public class ChangesDataSet : DataSet
	{
		ChangedDataDataTable tableChangedData;

		public ChangesDataSet()
		{
			DataSetName = "ChangesDataSet";
			tableChangedData = new ChangedDataDataTable();
			Tables.Add(tableChangedData);
		}

		public ChangedDataDataTable ChangedData {
			get { return tableChangedData; }
		}

		public class ChangedDataDataTable : TypedTable<ChangedDataRow>
		{
			public ChangedDataDataTable() : this(true)
			{
			}

			ChangedDataDataTable(bool withColumns) : base("ChangedData", withColumns)
			{
			}

			protected override void addColumns()
			{
				Columns.Add("Url", typeof(string)).Unique = true;
				Columns.Add("UpdateDT", typeof(DateTime));
				Columns.Add("Diff", typeof(string));
				Columns.Add("ContentLength", typeof(int));
				Columns.Add("Group", typeof(string));
				Columns.Add("CheckDatetime", typeof(string));
				Columns.Add("NextCheckLong", typeof(long));
				Columns.Add("NoUpdateCount", typeof(int));
			}

			public ChangedDataRow NewChangedDataRow()
			{
				return (ChangedDataRow)NewRow();
			}

			public void AddChangedDataRow(ChangedDataRow row)
			{
				Rows.Add(row);
			}
		}

		public class ChangedDataRow : DataRow
		{
			internal ChangedDataRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Url { get { return (string)this["Url"]; } set { this["Url"] = value; } }
			public DateTime UpdateDT { get { return (DateTime)this["UpdateDT"]; } set { this["UpdateDT"] = value; } }
			public string Diff { get { return (string)this["Diff"]; } set { this["Diff"] = value; } }
			public int ContentLength { get { return (int)this["ContentLength"]; } set { this["ContentLength"] = value; } }
			public string Group { get { return (string)this["Group"]; } set { this["Group"] = value; } }
			public string CheckDatetime { get { return (string)this["CheckDatetime"]; } set { this["CheckDatetime"] = value; } }
			public long NextCheckLong { get { return (long)this["NextCheckLong"]; } set { this["NextCheckLong"] = value; } }
			public int NoUpdateCount { get { return (int)this["NoUpdateCount"]; } set { this["NoUpdateCount"] = value; } }

			public bool IsNoUpdateCountNull() { return IsNull("NoUpdateCount"); }
			public bool IsNextCheckLongNull() { return IsNull("NextCheckLong"); }
			public void SetContentLengthNull() { this["ContentLength"] = DBNull.Value; }
			public void SetDiffNull() { this["Diff"] = DBNull.Value; }
			public void SetNextCheckLongNull() { this["NextCheckLong"] = DBNull.Value; }
			public void SetCheckDatetimeNull() { this["CheckDatetime"] = DBNull.Value; }
			public void SetNoUpdateCountNull() { this["NoUpdateCount"] = DBNull.Value; }
		}
	}
}
