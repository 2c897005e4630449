using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace kawagarasu
{
    partial class SearchForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radDown = new System.Windows.Forms.RadioButton();
            this.radUp = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radLoop = new System.Windows.Forms.RadioButton();
            this.radFin = new System.Windows.Forms.RadioButton();
            this.radConfirm = new System.Windows.Forms.RadioButton();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblResult = new System.Windows.Forms.Label();
            this.cbxIgnoreCi = new System.Windows.Forms.CheckBox();
            this.cbxReg = new System.Windows.Forms.CheckBox();
            this.txtSearchText = new System.Windows.Forms.TextBox();
            this.cbxCol = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radDown);
            this.groupBox1.Controls.Add(this.radUp);
            this.groupBox1.Location = new System.Drawing.Point(196, 53);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(130, 43);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "検索方法";
            // 
            // radDown
            // 
            this.radDown.AutoSize = true;
            this.radDown.Checked = global::kawagarasu.Properties.Settings.Default.SearchUp;
            this.radDown.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::kawagarasu.Properties.Settings.Default, "SearchUp", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radDown.Location = new System.Drawing.Point(73, 18);
            this.radDown.Name = "radDown";
            this.radDown.Size = new System.Drawing.Size(45, 16);
            this.radDown.TabIndex = 1;
            this.radDown.TabStop = true;
            this.radDown.Text = "下へ";
            this.radDown.UseVisualStyleBackColor = true;
            this.radDown.CheckedChanged += new System.EventHandler(this.valueChanged);
            // 
            // radUp
            // 
            this.radUp.AutoSize = true;
            this.radUp.Location = new System.Drawing.Point(6, 18);
            this.radUp.Name = "radUp";
            this.radUp.Size = new System.Drawing.Size(45, 16);
            this.radUp.TabIndex = 0;
            this.radUp.Text = "上へ";
            this.radUp.UseVisualStyleBackColor = true;
            this.radUp.CheckedChanged += new System.EventHandler(this.valueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radLoop);
            this.groupBox2.Controls.Add(this.radFin);
            this.groupBox2.Controls.Add(this.radConfirm);
            this.groupBox2.Location = new System.Drawing.Point(196, 102);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(190, 46);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "最後まで検索した場合";
            // 
            // radLoop
            // 
            this.radLoop.AutoSize = true;
            this.radLoop.Checked = true;
            this.radLoop.Location = new System.Drawing.Point(6, 19);
            this.radLoop.Name = "radLoop";
            this.radLoop.Size = new System.Drawing.Size(52, 16);
            this.radLoop.TabIndex = 0;
            this.radLoop.TabStop = true;
            this.radLoop.Text = "ループ";
            this.radLoop.UseVisualStyleBackColor = true;
            this.radLoop.CheckedChanged += new System.EventHandler(this.valueChanged);
            // 
            // radFin
            // 
            this.radFin.AutoSize = true;
            this.radFin.Location = new System.Drawing.Point(126, 19);
            this.radFin.Name = "radFin";
            this.radFin.Size = new System.Drawing.Size(47, 16);
            this.radFin.TabIndex = 2;
            this.radFin.Text = "終了";
            this.radFin.UseVisualStyleBackColor = true;
            this.radFin.CheckedChanged += new System.EventHandler(this.valueChanged);
            // 
            // radConfirm
            // 
            this.radConfirm.AutoSize = true;
            this.radConfirm.Location = new System.Drawing.Point(73, 18);
            this.radConfirm.Name = "radConfirm";
            this.radConfirm.Size = new System.Drawing.Size(47, 16);
            this.radConfirm.TabIndex = 1;
            this.radConfirm.Text = "確認";
            this.radConfirm.UseVisualStyleBackColor = true;
            this.radConfirm.CheckedChanged += new System.EventHandler(this.valueChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(372, 9);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "次を検索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(372, 38);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 122);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(0, 12);
            this.lblResult.TabIndex = 8;
            // 
            // cbxIgnoreCi
            // 
            this.cbxIgnoreCi.AutoSize = true;
            this.cbxIgnoreCi.Checked = global::kawagarasu.Properties.Settings.Default.SearchIgnoreCase;
            this.cbxIgnoreCi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxIgnoreCi.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::kawagarasu.Properties.Settings.Default, "SearchIgnoreCase", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbxIgnoreCi.Location = new System.Drawing.Point(12, 80);
            this.cbxIgnoreCi.Name = "cbxIgnoreCi";
            this.cbxIgnoreCi.Size = new System.Drawing.Size(147, 16);
            this.cbxIgnoreCi.TabIndex = 5;
            this.cbxIgnoreCi.Text = "大文字・小文字を同一視";
            this.cbxIgnoreCi.UseVisualStyleBackColor = true;
            this.cbxIgnoreCi.CheckedChanged += new System.EventHandler(this.valueChanged);
            // 
            // cbxReg
            // 
            this.cbxReg.AutoSize = true;
            this.cbxReg.Checked = global::kawagarasu.Properties.Settings.Default.SearchRegx;
            this.cbxReg.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::kawagarasu.Properties.Settings.Default, "SearchRegx", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbxReg.Location = new System.Drawing.Point(12, 53);
            this.cbxReg.Name = "cbxReg";
            this.cbxReg.Size = new System.Drawing.Size(72, 16);
            this.cbxReg.TabIndex = 4;
            this.cbxReg.Text = "正規表現";
            this.cbxReg.UseVisualStyleBackColor = true;
            this.cbxReg.CheckedChanged += new System.EventHandler(this.valueChanged);
            // 
            // txtSearchText
            // 
            this.txtSearchText.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::kawagarasu.Properties.Settings.Default, "SearchText", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.txtSearchText.Location = new System.Drawing.Point(143, 13);
            this.txtSearchText.Name = "txtSearchText";
            this.txtSearchText.Size = new System.Drawing.Size(217, 19);
            this.txtSearchText.TabIndex = 1;
            this.txtSearchText.Text = global::kawagarasu.Properties.Settings.Default.SearchText;
            this.txtSearchText.TextChanged += new System.EventHandler(this.valueChanged);
            this.txtSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchText_KeyDown);
            // 
            // cbxCol
            // 
            this.cbxCol.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::kawagarasu.Properties.Settings.Default, "SearchType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.cbxCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCol.FormattingEnabled = true;
            this.cbxCol.Items.AddRange(new object[] {
            "URL",
            "タイトル",
            "グループ",
            "コメント",
            "リンクURL",
            "更新チェックXPath",
            "除外XPath",
            "更新チェック開始文字列",
            "更新チェック終了文字列",
            "無視文字列"});
            this.cbxCol.Location = new System.Drawing.Point(12, 12);
            this.cbxCol.Name = "cbxCol";
            this.cbxCol.Size = new System.Drawing.Size(121, 20);
            this.cbxCol.TabIndex = 0;
            this.cbxCol.Text = global::kawagarasu.Properties.Settings.Default.SearchType;
            this.cbxCol.SelectedValueChanged += new System.EventHandler(this.valueChanged);
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 161);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.cbxIgnoreCi);
            this.Controls.Add(this.cbxReg);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtSearchText);
            this.Controls.Add(this.cbxCol);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.Text = "検索";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchForm_FormClosing);
            this.Shown += new System.EventHandler(this.SearchForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchForm_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ComboBox cbxCol;
        private TextBox txtSearchText;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private CheckBox cbxReg;
        private CheckBox cbxIgnoreCi;
        private RadioButton radDown;
        private RadioButton radUp;
        private RadioButton radLoop;
        private RadioButton radFin;
        private RadioButton radConfirm;
        private Button btnSearch;
        private Button btnClose;
        private Label lblResult;
    }
}
