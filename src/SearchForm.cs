/*
 * Find dialog that searches a column of its owner MainForm. Each combo-box label maps to one of
 * the owner's column indices, and the chosen column, text and options are passed to
 * MainForm.search, whose returned string is shown in lblResult. A flag records whether any input
 * changed since the last search and is sent with each call. The end-of-search mode is restored
 * from settings when the form is shown and saved when it closes. Owner must be a MainForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace kawagarasu
{
    public partial class SearchForm : Form
    {
        /// <summary>
        /// Set by valueChanged on any input edit, sent to search, then reset.
        /// </summary>
        bool searchConditionChanged;
        /// <summary>
        /// Keys must match the cbxCol item texts exactly, or the search is refused.
        /// </summary>
        Dictionary<string, int> cols = new Dictionary<string, int>();

        public SearchForm()
        {
            InitializeComponent();

            cols["URL"] = MainForm.COL_IDX_URL;
            cols["タイトル"] = MainForm.COL_IDX_TITLE;
            cols["グループ"] = MainForm.COL_IDX_GROUP;
            cols["コメント"] = MainForm.COL_IDX_COMMENT;
            cols["リンクURL"] = MainForm.COL_IDX_LINK_URL;
            cols["更新チェックXPath"] = MainForm.COL_IDX_CHECK_XPATH;
            cols["除外XPath"] = MainForm.COL_IDX_CHECK_EXCLUDE_XPATH;
            cols["更新チェック開始文字列"] = MainForm.COL_IDX_CHECK_START;
            cols["更新チェック終了文字列"] = MainForm.COL_IDX_CHECK_END;
            cols["無視文字列"] = MainForm.COL_IDX_IGNORE;
        }

        private void SearchForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                Close();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // If Owner is not a MainForm the cast throws, and with no owner mf is null.
            MainForm mf = (MainForm)Owner;

            if (!cols.ContainsKey(cbxCol.Text))
            {
                MessageBox.Show("検索対象を選択してください。");
                cbxCol.Focus();
                return;
            }

            string searchText = txtSearchText.Text;
            if (searchText == string.Empty)
            {
                MessageBox.Show("検索文字列を入力してください。");
                txtSearchText.Focus();
                return;
            }

            int col = cols[cbxCol.Text];
            bool down = radDown.Checked;
            // Encoding: 0 loops, 1 confirms, 2 finishes, the same numbers stored in SearchMode.
            int last = 0;
            if (radConfirm.Checked) last = 1;
            else if (radFin.Checked) last = 2;
            bool reg = cbxReg.Checked;
            bool ig = cbxIgnoreCi.Checked;

            lblResult.Text = mf.search(col, searchText, down, last, reg, ig, searchConditionChanged);
            // Later clicks report unchanged conditions until an input changes again.
            searchConditionChanged = false;
        }

        private void SearchForm_Shown(object sender, EventArgs e)
        {
            // The end-of-search radios have no data binding, so the setting is applied by hand.
            switch (Properties.Settings.Default.SearchMode)
            {
                case 1:
                    radConfirm.Checked = true;
                    break;
                case 2:
                    radFin.Checked = true;
                    break;
                default:
                    radLoop.Checked = true;
                    break;
            }
        }

        private void SearchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            int mode = 0;
            if (radFin.Checked) mode = 2;
            else if (radConfirm.Checked) mode = 1;
            Properties.Settings.Default.SearchMode = mode;
        }

        private void txtSearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Enter runs the same search; the handler ignores its arguments.
                btnSearch_Click(null, null);
            }
        }

        private void valueChanged(object sender, EventArgs e)
        {
            searchConditionChanged = true;
            // Clears a result that no longer matches the conditions.
            lblResult.Text = "";
        }
    }
}
