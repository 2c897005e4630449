using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace kawagarasu
{
	/// <summary>
	/// グループの追加・名前変更・削除とHTMLファイル名の編集。
	/// OKで反映し、名前を変えたグループのページは新しい名前に、削除したグループのページは空のグループにする。
	/// </summary>
	public class GroupEditForm : Form
	{
		DSKS ds;
		string allPageHtml;
		DataGridView grid = new DataGridView();

		public GroupEditForm(DSKS ds, string allPageHtml)
		{
			this.ds = ds;
			this.allPageHtml = allPageHtml;
			Text = "グループ編集";
			Size = new Size(480, 320);
			grid.Dock = DockStyle.Fill;
			grid.Columns.Add("GroupName", "グループ名");
			grid.Columns.Add("FileName", "HTMLファイル名");
			// 行のTagに元のグループ名を持ち、名前を変えたグループのページを追えるようにする
			foreach(DataRow row in ds.GroupDef.Select("", "no")) {
				grid.Rows[grid.Rows.Add(row["GroupName"], row["FileName"])].Tag = row["GroupName"];
			}
			Button btnOk = new Button();
			btnOk.Name = "btnOk";
			btnOk.Text = "OK";
			btnOk.Click += new EventHandler(btnOk_Click);
			Button btnCancel = new Button();
			btnCancel.Text = "キャンセル";
			btnCancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.FlowDirection = FlowDirection.RightToLeft;
			buttons.Height = 32;
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOk);
			Controls.Add(grid);
			Controls.Add(buttons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		void btnOk_Click(object sender, EventArgs e)
		{
			grid.EndEdit();
			HashSet<string> names = new HashSet<string>();
			HashSet<string> files = new HashSet<string>();
			foreach(DataGridViewRow row in grid.Rows) {
				if(row.IsNewRow) continue;
				string name = row.Cells[0].Value as string;
				string file = row.Cells[1].Value as string;
				if(String.IsNullOrEmpty(name) || String.IsNullOrEmpty(file)) {
					MessageBox.Show("グループ名とHTMLファイル名を入力してください。");
					return;
				}
				if(file == allPageHtml) {
					MessageBox.Show(file + " は全てのページを表示するHTMLのファイル名のため使用できません。");
					return;
				}
				if(names.Contains(name) || files.Contains(file)) {
					MessageBox.Show("グループ名とHTMLファイル名は重複できません。");
					return;
				}
				names.Add(name);
				files.Add(file);
			}
			if(names.Count == 0) {
				MessageBox.Show("グループを1つ以上登録してください。");
				return;
			}
			Dictionary<string, string> renamed = new Dictionary<string, string>();
			foreach(DataGridViewRow row in grid.Rows) {
				if(row.Tag != null) renamed[(string)row.Tag] = (string)row.Cells[0].Value;
			}
			foreach(DSKS.PageRow page in ds.Page.Select()) {
				if(page.IsNull("Group")) continue;
				string newName;
				page.Group = renamed.TryGetValue(page.Group, out newName) ? newName : "";
			}
			foreach(DataRow row in ds.GroupDef.Select()) {
				row.Delete();
			}
			ds.GroupDef.AcceptChanges();
			foreach(DataGridViewRow row in grid.Rows) {
				if(row.IsNewRow) continue;
				DSKS.GroupDefRow def = ds.GroupDef.NewGroupDefRow();
				def.GroupName = (string)row.Cells[0].Value;
				def.FileName = (string)row.Cells[1].Value;
				ds.GroupDef.AddGroupDefRow(def);
			}
			DialogResult = DialogResult.OK;
		}
	}
}
