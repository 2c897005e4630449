/*
 * Main window of a page-update checker: a grid of watched pages bound to the DSKS dataset, a
 * settings tab, a browser tab showing the generated list page and a tab for building XPath
 * expressions. MainForm_Shown loads pages.xml and changes.xml from a folder under local
 * application data, fills the settings tab from application settings and starts a PageCheker on
 * its own thread. That thread reads configuration through the public getters and properties and
 * reports progress through step, resetStep and showMessage, which marshal to the UI thread. Page
 * rows are written by menuSave_Click, change records by saveData.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using System.Data;
using AxSHDocVw;
using mshtml;

namespace kawagarasu
{

	public class MainForm : Form
	{
		/// <summary>
		/// Column positions in dataGridView1, in the order the designer adds the columns. They also
		/// index DataRows of the Page table in menuSave_Click and menuEditGroup_Click, and fields
		/// of a pasted clipboard line in menuPasteFromClipboard_Click, where field position equals
		/// column number for positions 0 to 11.
		/// </summary>
		public const int COL_IDX_URL=0;
		public const int COL_IDX_TITLE=1;
		public const int COL_IDX_GROUP=2;
		public const int COL_IDX_COMMENT=3;
		public const int COL_IDX_LINK_URL=4;
		public const int COL_IDX_CHECK_XPATH=5;
		public const int COL_IDX_CHECK_EXCLUDE_XPATH=6;
		public const int COL_IDX_CHECK_START=7;
		public const int COL_IDX_CHECK_END=8;
		public const int COL_IDX_IGNORE=9;
		public const int COL_IDX_AUTH_TYPE=10;
		public const int COL_IDX_USER=11;
		public const int COL_IDX_PASSWORD=12;
		public const int COL_IDX_PASSWORD_VALUE=13;
		public const int COL_IDX_CHARSET=14;

		public const int COL_IDX_UPDATE=1;
		public const int COL_IDX_DIFF=2;
		public const int COL_IDX_CONTENT_LENGTH=3;
		public const int COL_IDX_GROUP_CHANGES=4;
		public const int COL_IDX_CHECK_DATETIME=5;
		public const int COL_IDX_NEXT_CHECK_LONG=6;
		public const int COL_IDX_NO_UPDATE_COUNT=7;

		/// <summary>
		/// Grid columns written by menuCopyToClipboard_Click, in field order. COL_IDX_PASSWORD is
		/// left out and COL_IDX_PASSWORD_VALUE takes position 12, so the copied password is the
		/// stored PasswordValue rather than the masked cell, and CharSet lands at position 13. It
		/// must keep the same length and order as CopyDataName, since pasting checks field counts
		/// against CopyDataName.Length.
		/// </summary>
		int[] CopyDataIndex = {
			COL_IDX_URL,
			COL_IDX_TITLE,
			COL_IDX_GROUP,
			COL_IDX_COMMENT,
			COL_IDX_LINK_URL,
			COL_IDX_CHECK_XPATH,
			COL_IDX_CHECK_EXCLUDE_XPATH,
			COL_IDX_CHECK_START,
			COL_IDX_CHECK_END,
			COL_IDX_IGNORE,
			COL_IDX_AUTH_TYPE,
			COL_IDX_USER,
			COL_IDX_PASSWORD_VALUE,
			COL_IDX_CHARSET
		};

		/// <summary>
		/// Header line of the clipboard format, one name per entry of CopyDataIndex. Pasting skips
		/// the first line only when its first field equals the first name here.
		/// </summary>
		string[] CopyDataName = {
			"URL",
			"タイトル",
			"グループ",
			"コメント",
			"リンクURL",
			"更新チェックXPath",
			"除外XPath",
			"更新チェック開始文字列",
			"更新チェック終了文字列",
			"無視文字列",
			"認証種類",
			"ユーザ",
			"パスワード",
			"文字コード"
		};

		/// <summary>
		/// Used with Invoke so the checker thread can call getCharSize, step, resetStep and
		/// showMessage and have them run on the UI thread.
		/// </summary>
		private delegate int getLineSizeDelegate();
		private delegate void step2Delegate();
		private delegate void resetStepDelegate(int maximum, string msg);
		private delegate void showMessageDelegate(string msg);

		SearchForm searchForm;
		/// <summary>
		/// Runs the periodic checks; created in MainForm_Shown and null before that, which
		/// menuSuspend_Click tests for.
		/// </summary>
		PageCheker pageChecker;
		/// <summary>
		/// Set by grid edits and cleared by a save or at the end of loading; terminate asks before
		/// exiting while it is set.
		/// </summary>
		bool pageDefChanged = false;
		/// <summary>
		/// Set when a page cell or the group list changes; checkPageSetting returns it and clears
		/// it.
		/// </summary>
		bool isPageGroupSettingUpdated = false;
		LogForm logForm;
		TestForm testForm;
		/// <summary>
		/// Grid row whose page was opened in the XPath browser; btnUpdateXPath_Click writes the
		/// built XPath back into it.
		/// </summary>
		DataGridViewRow lastSelectedRow;
		/// <summary>
		/// Element currently outlined in red in the XPath browser, with the border colour and style
		/// it had before, so showXPath can put them back when another element is chosen.
		/// </summary>
		IHTMLElement oldSelectedElement;
		string oldBorderColor;
		string oldBorderStyle;
		SourceForm sourceForm;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem menuFile;
		private System.Windows.Forms.ToolStripMenuItem menuQuit;
		private System.Windows.Forms.TextBox txtUrl;
		private System.Windows.Forms.Button btnAdd;
		private DSKS dSKS;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.BindingSource pageBindingSource;
		private System.Windows.Forms.ToolStripMenuItem menuSave;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage;
		private System.Windows.Forms.TabPage tabConfig;
		private System.Windows.Forms.TabPage tabBrowser;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtIntervalH;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbIntervalM;
		private System.Windows.Forms.Button btnConfigApply;
		private System.Windows.Forms.Button btnConfigCancel;
		private System.Windows.Forms.ToolStripMenuItem menuCheckNow;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox cbxIgnoreStrIsReg;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ToolStripMenuItem menuUpdateBrowser;
		private System.Windows.Forms.ContextMenuStrip contextMenuNotifyIcon;
		private System.Windows.Forms.ToolStripMenuItem menuShowForm;
		private System.Windows.Forms.ToolStripMenuItem menuShowPage;
		private System.Windows.Forms.ToolStripMenuItem menuExit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuImportOPML;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TextBox txtCharSize;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cmbEncoding;
		private ChangesDataSet changesDataSet1;
		private System.Windows.Forms.CheckBox cbxCheckContentLength;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox cbxFtpPassive;
		private System.Windows.Forms.TextBox txtFtpPort;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox txtFtpPassword;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtFtpUser;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtFtpServer;
		private System.Windows.Forms.CheckBox cbxFtpUse;
		private System.Windows.Forms.CheckBox cbxFtpAscii;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtFtpRemotePath;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.BindingSource groupBindingSource;
		private System.Windows.Forms.ToolStripMenuItem menuEditGroup;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox txtAllPageHtml;
		private System.Windows.Forms.CheckBox cbxCreateGroupHtml;
		private System.Windows.Forms.CheckBox cbxShowGroupLink;
		private System.Windows.Forms.ToolStripMenuItem menuHelp;
		private System.Windows.Forms.ToolStripMenuItem menuVersion;
		private System.Windows.Forms.ToolStripMenuItem menuSupport;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem menuClearUpdateDate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox cmbTimeout;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ToolStripMenuItem menuEdit;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem menuCopyToClipboard;
		private System.Windows.Forms.ToolStripMenuItem menuPasteFromClipboard;
		private System.Windows.Forms.Button btnDel;
		private System.Windows.Forms.ToolStripMenuItem menuDelete;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox cbxNoWarnCheckNow;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox cmbThreadCount;
		private System.Windows.Forms.ToolStripMenuItem menuDisp;
		private System.Windows.Forms.ToolStripMenuItem menuShowLog;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.TabPage tabXPath;
		private System.Windows.Forms.ToolStripMenuItem menuShowInXPathBrowser;
		private System.Windows.Forms.TextBox txtXPath;
		private System.Windows.Forms.TextBox txtXPathRelative;
		private System.Windows.Forms.TextBox txtXPathAbsolute;
		private System.Windows.Forms.Button btnSelect;
		private System.Windows.Forms.Button btnAddAbsolute;
		private AxSHDocVw.AxWebBrowser webBrowserXPath;
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
		private System.Windows.Forms.Button btnAddRelative;
		private System.Windows.Forms.Button btnSelectUpper;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Button btnUpdateXPath;
		private System.Windows.Forms.ToolStripMenuItem menuCheckNowToolbarIcon;
		private System.Windows.Forms.CheckBox cbxOrderNew;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox txtRetentionPeriod;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.TextBox txtHistoryMaxCount;
		private System.Windows.Forms.CheckBox cbxSaveHistory;
		private System.Windows.Forms.CheckBox cbxRewriteBaseUrl;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox txtUserAgent;
		private System.Windows.Forms.ToolStripMenuItem menuOpenHistoryFolder;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.TextBox txtSubject;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox txtToAddress;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.TextBox txtFromAddress;
		private System.Windows.Forms.CheckBox cbxUseSSL;
		private System.Windows.Forms.CheckBox cbxUseSmtpServerAuth;
		private System.Windows.Forms.TextBox txtSmtpServerPort;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox txtSmtpPassword;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox txtSmtpUser;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.TextBox txtSmtpServer;
		private System.Windows.Forms.CheckBox cbxSendMail;
		private System.Windows.Forms.CheckBox cbxAsHtmlMail;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.TextBox txtAjustIntervalTo;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.CheckBox cbxAjustInterval;
		private System.Windows.Forms.ToolStripMenuItem menuSuspend;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem menuSuspend2;
		private System.Windows.Forms.CheckBox cbxAddAnchor;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.TextBox txtProxyUser;
		private System.Windows.Forms.TextBox txtProxyAddress;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.TextBox txtProxyPort;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.CheckBox cbxUseProxy;
		private System.Windows.Forms.TextBox txtProxyPassword;
		private System.Windows.Forms.DataGridViewTextBoxColumn urlDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn titleDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn Group;
		private System.Windows.Forms.DataGridViewTextBoxColumn commentDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn LinkUrl;
		private System.Windows.Forms.DataGridViewTextBoxColumn CheckXPathDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn CheckExcludeXPath;
		private System.Windows.Forms.DataGridViewTextBoxColumn checkRangeStartDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn checkRangeEndDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn checkIngoreDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn AuthType;
		private System.Windows.Forms.DataGridViewTextBoxColumn User;
		private System.Windows.Forms.DataGridViewTextBoxColumn Password;
		private System.Windows.Forms.DataGridViewTextBoxColumn PasswordValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn CharSet;
		private System.Windows.Forms.ToolStripMenuItem menuSearch;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem menuImportHtml;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.menuImportHtml = new System.Windows.Forms.ToolStripMenuItem();
			this.menuImportOPML = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuClearUpdateDate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSearch = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuCopyToClipboard = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPasteFromClipboard = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDisp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShowLog = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCheckNow = new System.Windows.Forms.ToolStripMenuItem();
			this.menuUpdateBrowser = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSuspend2 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuVersion = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSupport = new System.Windows.Forms.ToolStripMenuItem();
			this.txtUrl = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.urlDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.titleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Group = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.groupBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dSKS = new kawagarasu.DSKS();
			this.commentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.LinkUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CheckXPathDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CheckExcludeXPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.checkRangeStartDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.checkRangeEndDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.checkIngoreDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AuthType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.User = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Password = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PasswordValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CharSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShowInXPathBrowser = new System.Windows.Forms.ToolStripMenuItem();
			this.menuOpenHistoryFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.pageBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuShowForm = new System.Windows.Forms.ToolStripMenuItem();
			this.menuShowPage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuCheckNowToolbarIcon = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuSuspend = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage = new System.Windows.Forms.TabPage();
			this.btnDel = new System.Windows.Forms.Button();
			this.tabBrowser = new System.Windows.Forms.TabPage();
			this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			this.tabConfig = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.txtProxyPassword = new System.Windows.Forms.TextBox();
			this.label32 = new System.Windows.Forms.Label();
			this.label35 = new System.Windows.Forms.Label();
			this.txtProxyUser = new System.Windows.Forms.TextBox();
			this.txtProxyAddress = new System.Windows.Forms.TextBox();
			this.label33 = new System.Windows.Forms.Label();
			this.txtProxyPort = new System.Windows.Forms.TextBox();
			this.label34 = new System.Windows.Forms.Label();
			this.cbxUseProxy = new System.Windows.Forms.CheckBox();
			this.cbxAddAnchor = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label30 = new System.Windows.Forms.Label();
			this.txtAjustIntervalTo = new System.Windows.Forms.TextBox();
			this.label29 = new System.Windows.Forms.Label();
			this.cbxAjustInterval = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtIntervalH = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbIntervalM = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.cbxAsHtmlMail = new System.Windows.Forms.CheckBox();
			this.txtSubject = new System.Windows.Forms.TextBox();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.txtToAddress = new System.Windows.Forms.TextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.txtFromAddress = new System.Windows.Forms.TextBox();
			this.cbxUseSSL = new System.Windows.Forms.CheckBox();
			this.cbxUseSmtpServerAuth = new System.Windows.Forms.CheckBox();
			this.txtSmtpServerPort = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.txtSmtpPassword = new System.Windows.Forms.TextBox();
			this.label25 = new System.Windows.Forms.Label();
			this.txtSmtpUser = new System.Windows.Forms.TextBox();
			this.label26 = new System.Windows.Forms.Label();
			this.txtSmtpServer = new System.Windows.Forms.TextBox();
			this.cbxSendMail = new System.Windows.Forms.CheckBox();
			this.label21 = new System.Windows.Forms.Label();
			this.txtUserAgent = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbxRewriteBaseUrl = new System.Windows.Forms.CheckBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.txtRetentionPeriod = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.txtHistoryMaxCount = new System.Windows.Forms.TextBox();
			this.cbxSaveHistory = new System.Windows.Forms.CheckBox();
			this.cbxOrderNew = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.cmbThreadCount = new System.Windows.Forms.ComboBox();
			this.cbxNoWarnCheckNow = new System.Windows.Forms.CheckBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.cmbTimeout = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cbxShowGroupLink = new System.Windows.Forms.CheckBox();
			this.label15 = new System.Windows.Forms.Label();
			this.txtAllPageHtml = new System.Windows.Forms.TextBox();
			this.cbxCreateGroupHtml = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label10 = new System.Windows.Forms.Label();
			this.txtFtpRemotePath = new System.Windows.Forms.TextBox();
			this.cbxFtpAscii = new System.Windows.Forms.CheckBox();
			this.cbxFtpPassive = new System.Windows.Forms.CheckBox();
			this.txtFtpPort = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.txtFtpPassword = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtFtpUser = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtFtpServer = new System.Windows.Forms.TextBox();
			this.cbxFtpUse = new System.Windows.Forms.CheckBox();
			this.cbxIgnoreStrIsReg = new System.Windows.Forms.CheckBox();
			this.cbxCheckContentLength = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtCharSize = new System.Windows.Forms.TextBox();
			this.cmbEncoding = new System.Windows.Forms.ComboBox();
			this.btnConfigCancel = new System.Windows.Forms.Button();
			this.btnConfigApply = new System.Windows.Forms.Button();
			this.tabXPath = new System.Windows.Forms.TabPage();
			this.btnUpdateXPath = new System.Windows.Forms.Button();
			this.btnAddRelative = new System.Windows.Forms.Button();
			this.btnSelectUpper = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.btnAddAbsolute = new System.Windows.Forms.Button();
			this.btnSelect = new System.Windows.Forms.Button();
			this.txtXPath = new System.Windows.Forms.TextBox();
			this.txtXPathRelative = new System.Windows.Forms.TextBox();
			this.txtXPathAbsolute = new System.Windows.Forms.TextBox();
			this.webBrowserXPath = new AxSHDocVw.AxWebBrowser();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.changesDataSet1 = new kawagarasu.ChangesDataSet();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dSKS)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageBindingSource)).BeginInit();
			this.contextMenuNotifyIcon.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage.SuspendLayout();
			this.tabBrowser.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).BeginInit();
			this.tabConfig.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabXPath.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.webBrowserXPath)).BeginInit();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.changesDataSet1)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuDisp,
            this.menuCheckNow,
            this.menuUpdateBrowser,
            this.menuSuspend2,
            this.menuHelp});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(887, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSave,
            this.toolStripSeparator7,
            this.menuImportHtml,
            this.menuImportOPML,
            this.toolStripSeparator2,
            this.menuClearUpdateDate,
            this.toolStripSeparator3,
            this.menuQuit});
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new System.Drawing.Size(66, 20);
			this.menuFile.Text = "ファイル(&F)";
			// 
			// menuSave
			// 
			this.menuSave.Name = "menuSave";
			this.menuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.menuSave.Size = new System.Drawing.Size(174, 22);
			this.menuSave.Text = "保存(&S)";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuImportHtml
			// 
			this.menuImportHtml.Name = "menuImportHtml";
			this.menuImportHtml.Size = new System.Drawing.Size(174, 22);
			this.menuImportHtml.Text = "HTMLをインポートする";
			this.menuImportHtml.Click += new System.EventHandler(this.menuImportHtml_Click);
			// 
			// menuImportOPML
			// 
			this.menuImportOPML.Name = "menuImportOPML";
			this.menuImportOPML.Size = new System.Drawing.Size(174, 22);
			this.menuImportOPML.Text = "OPMLをインポートする";
			this.menuImportOPML.Click += new System.EventHandler(this.menuImportOPML_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(171, 6);
			// 
			// menuClearUpdateDate
			// 
			this.menuClearUpdateDate.Name = "menuClearUpdateDate";
			this.menuClearUpdateDate.Size = new System.Drawing.Size(174, 22);
			this.menuClearUpdateDate.Text = "更新データをクリアする";
			this.menuClearUpdateDate.Click += new System.EventHandler(this.menuClearUpdateDate_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(171, 6);
			// 
			// menuQuit
			// 
			this.menuQuit.Name = "menuQuit";
			this.menuQuit.Size = new System.Drawing.Size(174, 22);
			this.menuQuit.Text = "終了(&X)";
			this.menuQuit.Click += new System.EventHandler(this.menuQuit_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSearch,
            this.toolStripSeparator6,
            this.menuDelete,
            this.menuEditGroup,
            this.toolStripSeparator4,
            this.menuCopyToClipboard,
            this.menuPasteFromClipboard});
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new System.Drawing.Size(56, 20);
			this.menuEdit.Text = "編集(&E)";
			// 
			// menuSearch
			// 
			this.menuSearch.Name = "menuSearch";
			this.menuSearch.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.menuSearch.Size = new System.Drawing.Size(231, 22);
			this.menuSearch.Text = "検索(&F)";
			this.menuSearch.Click += new System.EventHandler(this.menuSearch_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(228, 6);
			// 
			// menuDelete
			// 
			this.menuDelete.Name = "menuDelete";
			this.menuDelete.Size = new System.Drawing.Size(231, 22);
			this.menuDelete.Text = "削除(&D)";
			this.menuDelete.ToolTipText = "行を選択（表の一番左をクリック）してこのメニューを選択してください。";
			this.menuDelete.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// menuEditGroup
			// 
			this.menuEditGroup.Name = "menuEditGroup";
			this.menuEditGroup.Size = new System.Drawing.Size(231, 22);
			this.menuEditGroup.Text = "グループ編集(&G)";
			this.menuEditGroup.Click += new System.EventHandler(this.menuEditGroup_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(228, 6);
			// 
			// menuCopyToClipboard
			// 
			this.menuCopyToClipboard.Name = "menuCopyToClipboard";
			this.menuCopyToClipboard.Size = new System.Drawing.Size(231, 22);
			this.menuCopyToClipboard.Text = "クリップボードにデータをコピーする";
			this.menuCopyToClipboard.Click += new System.EventHandler(this.menuCopyToClipboard_Click);
			// 
			// menuPasteFromClipboard
			// 
			this.menuPasteFromClipboard.Name = "menuPasteFromClipboard";
			this.menuPasteFromClipboard.Size = new System.Drawing.Size(231, 22);
			this.menuPasteFromClipboard.Text = "クリップボードのデータで入れ替える";
			this.menuPasteFromClipboard.Click += new System.EventHandler(this.menuPasteFromClipboard_Click);
			// 
			// menuDisp
			// 
			this.menuDisp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuShowLog});
			this.menuDisp.Name = "menuDisp";
			this.menuDisp.Size = new System.Drawing.Size(57, 20);
			this.menuDisp.Text = "表示(&V)";
			// 
			// menuShowLog
			// 
			this.menuShowLog.Name = "menuShowLog";
			this.menuShowLog.Size = new System.Drawing.Size(224, 22);
			this.menuShowLog.Text = "最新のチェック結果ログを表示(&L)";
			this.menuShowLog.Click += new System.EventHandler(this.menuShowLog_Click);
			// 
			// menuCheckNow
			// 
			this.menuCheckNow.Name = "menuCheckNow";
			this.menuCheckNow.Size = new System.Drawing.Size(94, 20);
			this.menuCheckNow.Text = "今すぐチェック(&U)";
			this.menuCheckNow.Click += new System.EventHandler(this.menuCheckNow_Click);
			// 
			// menuUpdateBrowser
			// 
			this.menuUpdateBrowser.Name = "menuUpdateBrowser";
			this.menuUpdateBrowser.Size = new System.Drawing.Size(93, 20);
			this.menuUpdateBrowser.Text = "ブラウザ更新(&B)";
			this.menuUpdateBrowser.Click += new System.EventHandler(this.menuUpdateBrowser_Click);
			// 
			// menuSuspend2
			// 
			this.menuSuspend2.Name = "menuSuspend2";
			this.menuSuspend2.Size = new System.Drawing.Size(117, 20);
			this.menuSuspend2.Text = "更新を一時停止する";
			this.menuSuspend2.Click += new System.EventHandler(this.menuSuspend_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuVersion,
            this.menuSupport});
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Size = new System.Drawing.Size(62, 20);
			this.menuHelp.Text = "ヘルプ(&H)";
			// 
			// menuVersion
			// 
			this.menuVersion.Name = "menuVersion";
			this.menuVersion.Size = new System.Drawing.Size(150, 22);
			this.menuVersion.Text = "バージョン(&V)";
			this.menuVersion.Click += new System.EventHandler(this.menuVersion_Click);
			// 
			// menuSupport
			// 
			this.menuSupport.Name = "menuSupport";
			this.menuSupport.Size = new System.Drawing.Size(150, 22);
			this.menuSupport.Text = "サポートサイト(&S)";
			this.menuSupport.Click += new System.EventHandler(this.menuSupport_Click);
			// 
			// txtUrl
			// 
			this.txtUrl.AllowDrop = true;
			this.txtUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtUrl.Location = new System.Drawing.Point(3, 7);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.Size = new System.Drawing.Size(711, 19);
			this.txtUrl.TabIndex = 0;
			this.txtUrl.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtUrl_DragDrop);
			this.txtUrl.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtUrl_DragEnter);
			this.txtUrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUrl_KeyDown);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAdd.Location = new System.Drawing.Point(720, 5);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(75, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "追加";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridView1.AutoGenerateColumns = false;
			this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView1.ColumnHeadersHeight = 28;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.urlDataGridViewTextBoxColumn,
            this.titleDataGridViewTextBoxColumn,
            this.Group,
            this.commentDataGridViewTextBoxColumn,
            this.LinkUrl,
            this.CheckXPathDataGridViewTextBoxColumn,
            this.CheckExcludeXPath,
            this.checkRangeStartDataGridViewTextBoxColumn,
            this.checkRangeEndDataGridViewTextBoxColumn,
            this.checkIngoreDataGridViewTextBoxColumn,
            this.AuthType,
            this.User,
            this.Password,
            this.PasswordValue,
            this.CharSet});
			this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
			this.dataGridView1.DataSource = this.pageBindingSource;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle6;
			this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			this.dataGridView1.Location = new System.Drawing.Point(0, 32);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridView1.RowTemplate.Height = 21;
			this.dataGridView1.Size = new System.Drawing.Size(876, 386);
			this.dataGridView1.TabIndex = 3;
			this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
			this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
			this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
			this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
			this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
			this.dataGridView1.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridView1_UserDeletingRow);
			// 
			// urlDataGridViewTextBoxColumn
			// 
			this.urlDataGridViewTextBoxColumn.DataPropertyName = "Url";
			this.urlDataGridViewTextBoxColumn.HeaderText = "URL";
			this.urlDataGridViewTextBoxColumn.Name = "urlDataGridViewTextBoxColumn";
			this.urlDataGridViewTextBoxColumn.ReadOnly = true;
			this.urlDataGridViewTextBoxColumn.Width = 150;
			// 
			// titleDataGridViewTextBoxColumn
			// 
			this.titleDataGridViewTextBoxColumn.DataPropertyName = "Title";
			this.titleDataGridViewTextBoxColumn.HeaderText = "タイトル";
			this.titleDataGridViewTextBoxColumn.Name = "titleDataGridViewTextBoxColumn";
			this.titleDataGridViewTextBoxColumn.Width = 150;
			// 
			// Group
			// 
			this.Group.DataPropertyName = "Group";
			this.Group.DataSource = this.groupBindingSource;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Group.DefaultCellStyle = dataGridViewCellStyle3;
			this.Group.DisplayMember = "GroupName";
			this.Group.HeaderText = "グループ";
			this.Group.Name = "Group";
			this.Group.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.Group.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.Group.ValueMember = "GroupName";
			this.Group.Width = 120;
			// 
			// groupBindingSource
			// 
			this.groupBindingSource.DataMember = "GroupDef";
			this.groupBindingSource.DataSource = this.dSKS;
			// 
			// dSKS
			// 
			this.dSKS.DataSetName = "DSKS";
			this.dSKS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// commentDataGridViewTextBoxColumn
			// 
			this.commentDataGridViewTextBoxColumn.DataPropertyName = "Comment";
			this.commentDataGridViewTextBoxColumn.HeaderText = "コメント";
			this.commentDataGridViewTextBoxColumn.Name = "commentDataGridViewTextBoxColumn";
			this.commentDataGridViewTextBoxColumn.Width = 150;
			// 
			// LinkUrl
			// 
			this.LinkUrl.DataPropertyName = "LinkUrl";
			this.LinkUrl.HeaderText = "リンクURL";
			this.LinkUrl.Name = "LinkUrl";
			this.LinkUrl.ToolTipText = "チェックするURLと開くURLが違う場合にはこちらに入力してください";
			// 
			// CheckXPathDataGridViewTextBoxColumn
			// 
			this.CheckXPathDataGridViewTextBoxColumn.DataPropertyName = "CheckXPath";
			this.CheckXPathDataGridViewTextBoxColumn.HeaderText = "更新チェックXPath";
			this.CheckXPathDataGridViewTextBoxColumn.Name = "CheckXPathDataGridViewTextBoxColumn";
			this.CheckXPathDataGridViewTextBoxColumn.ToolTipText = "「更新チェックXPath」と「更新チェック開始・終了文字」を両方入力した場合、XPathが優先されます。";
			// 
			// CheckExcludeXPath
			// 
			this.CheckExcludeXPath.DataPropertyName = "CheckExcludeXPath";
			this.CheckExcludeXPath.HeaderText = "除外XPath";
			this.CheckExcludeXPath.Name = "CheckExcludeXPath";
			this.CheckExcludeXPath.ToolTipText = "指定されたXPathでマッチした箇所を除去した後更新チェックをします。";
			// 
			// checkRangeStartDataGridViewTextBoxColumn
			// 
			this.checkRangeStartDataGridViewTextBoxColumn.DataPropertyName = "CheckRangeStart";
			this.checkRangeStartDataGridViewTextBoxColumn.HeaderText = "更新チェック開始文字列";
			this.checkRangeStartDataGridViewTextBoxColumn.Name = "checkRangeStartDataGridViewTextBoxColumn";
			this.checkRangeStartDataGridViewTextBoxColumn.ToolTipText = "指定された文字を含む文字以降がチェック対象となります。";
			// 
			// checkRangeEndDataGridViewTextBoxColumn
			// 
			this.checkRangeEndDataGridViewTextBoxColumn.DataPropertyName = "CheckRangeEnd";
			this.checkRangeEndDataGridViewTextBoxColumn.HeaderText = "更新チェック終了文字列";
			this.checkRangeEndDataGridViewTextBoxColumn.Name = "checkRangeEndDataGridViewTextBoxColumn";
			this.checkRangeEndDataGridViewTextBoxColumn.ToolTipText = "指定された文字列より前がチェック対象となります。";
			// 
			// checkIngoreDataGridViewTextBoxColumn
			// 
			this.checkIngoreDataGridViewTextBoxColumn.DataPropertyName = "CheckIngore";
			this.checkIngoreDataGridViewTextBoxColumn.HeaderText = "無視文字列";
			this.checkIngoreDataGridViewTextBoxColumn.Name = "checkIngoreDataGridViewTextBoxColumn";
			// 
			// AuthType
			// 
			this.AuthType.DataPropertyName = "AuthType";
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.AuthType.DefaultCellStyle = dataGridViewCellStyle4;
			this.AuthType.HeaderText = "認証種類";
			this.AuthType.Items.AddRange(new object[] {
            "",
            "Basic認証",
            "Digest認証"});
			this.AuthType.Name = "AuthType";
			// 
			// User
			// 
			this.User.DataPropertyName = "User";
			dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.User.DefaultCellStyle = dataGridViewCellStyle5;
			this.User.HeaderText = "ユーザ";
			this.User.Name = "User";
			// 
			// Password
			// 
			this.Password.DataPropertyName = "Password";
			dataGridViewCellStyle2.NullValue = null;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Password.DefaultCellStyle = dataGridViewCellStyle2;
			this.Password.HeaderText = "パスワード";
			this.Password.Name = "Password";
			// 
			// PasswordValue
			// 
			this.PasswordValue.DataPropertyName = "PasswordValue";
			this.PasswordValue.HeaderText = "PasswordValue";
			this.PasswordValue.Name = "PasswordValue";
			this.PasswordValue.Visible = false;
			// 
			// CharSet
			// 
			this.CharSet.DataPropertyName = "CharSet";
			this.CharSet.HeaderText = "文字コード";
			this.CharSet.Name = "CharSet";
			this.CharSet.ToolTipText = "文字化けする場合に設定してください。shift_jis,utf-8,EUC-JP,iso-2022-jpなどを指定可能。";
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.menuShowInXPathBrowser,
            this.menuOpenHistoryFolder});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(207, 70);
			this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(206, 22);
			this.toolStripMenuItem1.Text = "テスト";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// menuShowInXPathBrowser
			// 
			this.menuShowInXPathBrowser.Name = "menuShowInXPathBrowser";
			this.menuShowInXPathBrowser.Size = new System.Drawing.Size(206, 22);
			this.menuShowInXPathBrowser.Text = "XPath調査用ブラウザで表示";
			this.menuShowInXPathBrowser.Click += new System.EventHandler(this.menuShowInXPathBrowser_Click);
			// 
			// menuOpenHistoryFolder
			// 
			this.menuOpenHistoryFolder.Enabled = false;
			this.menuOpenHistoryFolder.Name = "menuOpenHistoryFolder";
			this.menuOpenHistoryFolder.Size = new System.Drawing.Size(206, 22);
			this.menuOpenHistoryFolder.Text = "履歴フォルダを開く";
			this.menuOpenHistoryFolder.Click += new System.EventHandler(this.menuOpenHistoryFolder_Click);
			// 
			// pageBindingSource
			// 
			this.pageBindingSource.DataMember = "Page";
			this.pageBindingSource.DataSource = this.dSKS;
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.BalloonTipTitle = "かわがらす";
			this.notifyIcon1.ContextMenuStrip = this.contextMenuNotifyIcon;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "かわがらす";
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.menuShowPage_Click);
			// 
			// contextMenuNotifyIcon
			// 
			this.contextMenuNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuShowForm,
            this.menuShowPage,
            this.menuCheckNowToolbarIcon,
            this.toolStripSeparator1,
            this.menuSuspend,
            this.toolStripSeparator5,
            this.menuExit});
			this.contextMenuNotifyIcon.Name = "contextMenuStrip1";
			this.contextMenuNotifyIcon.Size = new System.Drawing.Size(171, 126);
			// 
			// menuShowForm
			// 
			this.menuShowForm.Name = "menuShowForm";
			this.menuShowForm.Size = new System.Drawing.Size(170, 22);
			this.menuShowForm.Text = "かわがらすを表示する";
			this.menuShowForm.Click += new System.EventHandler(this.notifyIcon1_Click);
			// 
			// menuShowPage
			// 
			this.menuShowPage.Name = "menuShowPage";
			this.menuShowPage.Size = new System.Drawing.Size(170, 22);
			this.menuShowPage.Text = "ブラウザで表示する";
			this.menuShowPage.Click += new System.EventHandler(this.menuShowPage_Click);
			// 
			// menuCheckNowToolbarIcon
			// 
			this.menuCheckNowToolbarIcon.Name = "menuCheckNowToolbarIcon";
			this.menuCheckNowToolbarIcon.Size = new System.Drawing.Size(170, 22);
			this.menuCheckNowToolbarIcon.Text = "今すぐチェック";
			this.menuCheckNowToolbarIcon.Click += new System.EventHandler(this.menuCheckNow_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
			// 
			// menuSuspend
			// 
			this.menuSuspend.Name = "menuSuspend";
			this.menuSuspend.Size = new System.Drawing.Size(170, 22);
			this.menuSuspend.Text = "更新を一時停止する";
			this.menuSuspend.Click += new System.EventHandler(this.menuSuspend_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(167, 6);
			// 
			// menuExit
			// 
			this.menuExit.Name = "menuExit";
			this.menuExit.Size = new System.Drawing.Size(170, 22);
			this.menuExit.Text = "終了";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage);
			this.tabControl1.Controls.Add(this.tabBrowser);
			this.tabControl1.Controls.Add(this.tabConfig);
			this.tabControl1.Controls.Add(this.tabXPath);
			this.tabControl1.Location = new System.Drawing.Point(0, 24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(887, 444);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage
			// 
			this.tabPage.Controls.Add(this.btnDel);
			this.tabPage.Controls.Add(this.dataGridView1);
			this.tabPage.Controls.Add(this.btnAdd);
			this.tabPage.Controls.Add(this.txtUrl);
			this.tabPage.Location = new System.Drawing.Point(4, 22);
			this.tabPage.Name = "tabPage";
			this.tabPage.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage.Size = new System.Drawing.Size(879, 418);
			this.tabPage.TabIndex = 0;
			this.tabPage.Text = "ページ一覧";
			this.tabPage.UseVisualStyleBackColor = true;
			// 
			// btnDel
			// 
			this.btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDel.Location = new System.Drawing.Point(798, 5);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(75, 23);
			this.btnDel.TabIndex = 2;
			this.btnDel.Text = "削除";
			this.toolTip1.SetToolTip(this.btnDel, "行を選択（表の一番左をクリック）してこのボタンを押してください。");
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// tabBrowser
			// 
			this.tabBrowser.Controls.Add(this.axWebBrowser1);
			this.tabBrowser.Location = new System.Drawing.Point(4, 22);
			this.tabBrowser.Name = "tabBrowser";
			this.tabBrowser.Padding = new System.Windows.Forms.Padding(3);
			this.tabBrowser.Size = new System.Drawing.Size(879, 418);
			this.tabBrowser.TabIndex = 2;
			this.tabBrowser.Text = "ブラウザ";
			this.tabBrowser.UseVisualStyleBackColor = true;
			// 
			// axWebBrowser1
			// 
			this.axWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWebBrowser1.Enabled = true;
			this.axWebBrowser1.Location = new System.Drawing.Point(3, 3);
			this.axWebBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowser1.OcxState")));
			this.axWebBrowser1.Size = new System.Drawing.Size(873, 412);
			this.axWebBrowser1.TabIndex = 0;
			this.axWebBrowser1.NewWindow3 += new AxSHDocVw.DWebBrowserEvents2_NewWindow3EventHandler(this.axWebBrowser1_NewWindow3);
			this.axWebBrowser1.StatusTextChange += new AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEventHandler(this.axWebBrowser1_StatusTextChange);
			// 
			// tabConfig
			// 
			this.tabConfig.Controls.Add(this.panel1);
			this.tabConfig.Controls.Add(this.btnConfigCancel);
			this.tabConfig.Controls.Add(this.btnConfigApply);
			this.tabConfig.Location = new System.Drawing.Point(4, 22);
			this.tabConfig.Name = "tabConfig";
			this.tabConfig.Padding = new System.Windows.Forms.Padding(3);
			this.tabConfig.Size = new System.Drawing.Size(879, 418);
			this.tabConfig.TabIndex = 1;
			this.tabConfig.Text = "設定";
			this.tabConfig.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.Controls.Add(this.groupBox6);
			this.panel1.Controls.Add(this.cbxAddAnchor);
			this.panel1.Controls.Add(this.groupBox5);
			this.panel1.Controls.Add(this.groupBox4);
			this.panel1.Controls.Add(this.label21);
			this.panel1.Controls.Add(this.txtUserAgent);
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.cbxOrderNew);
			this.panel1.Controls.Add(this.label13);
			this.panel1.Controls.Add(this.cmbThreadCount);
			this.panel1.Controls.Add(this.cbxNoWarnCheckNow);
			this.panel1.Controls.Add(this.label12);
			this.panel1.Controls.Add(this.label11);
			this.panel1.Controls.Add(this.cmbTimeout);
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.cbxIgnoreStrIsReg);
			this.panel1.Controls.Add(this.cbxCheckContentLength);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.txtCharSize);
			this.panel1.Controls.Add(this.cmbEncoding);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(876, 380);
			this.panel1.TabIndex = 0;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.txtProxyPassword);
			this.groupBox6.Controls.Add(this.label32);
			this.groupBox6.Controls.Add(this.label35);
			this.groupBox6.Controls.Add(this.txtProxyUser);
			this.groupBox6.Controls.Add(this.txtProxyAddress);
			this.groupBox6.Controls.Add(this.label33);
			this.groupBox6.Controls.Add(this.txtProxyPort);
			this.groupBox6.Controls.Add(this.label34);
			this.groupBox6.Controls.Add(this.cbxUseProxy);
			this.groupBox6.Location = new System.Drawing.Point(8, 123);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(701, 89);
			this.groupBox6.TabIndex = 8;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "プロキシ設定";
			// 
			// txtProxyPassword
			// 
			this.txtProxyPassword.Location = new System.Drawing.Point(445, 61);
			this.txtProxyPassword.Name = "txtProxyPassword";
			this.txtProxyPassword.PasswordChar = '*';
			this.txtProxyPassword.Size = new System.Drawing.Size(236, 19);
			this.txtProxyPassword.TabIndex = 13;
			this.txtProxyPassword.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label32
			// 
			this.label32.AutoSize = true;
			this.label32.Location = new System.Drawing.Point(391, 63);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(52, 12);
			this.label32.TabIndex = 12;
			this.label32.Text = "パスワード";
			// 
			// label35
			// 
			this.label35.AutoSize = true;
			this.label35.Location = new System.Drawing.Point(6, 60);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(35, 12);
			this.label35.TabIndex = 10;
			this.label35.Text = "ユーザ";
			// 
			// txtProxyUser
			// 
			this.txtProxyUser.Location = new System.Drawing.Point(67, 60);
			this.txtProxyUser.Name = "txtProxyUser";
			this.txtProxyUser.Size = new System.Drawing.Size(237, 19);
			this.txtProxyUser.TabIndex = 11;
			this.txtProxyUser.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// txtProxyAddress
			// 
			this.txtProxyAddress.Location = new System.Drawing.Point(67, 34);
			this.txtProxyAddress.Name = "txtProxyAddress";
			this.txtProxyAddress.Size = new System.Drawing.Size(310, 19);
			this.txtProxyAddress.TabIndex = 7;
			this.toolTip1.SetToolTip(this.txtProxyAddress, "空欄の場合は、24時間チェックします。\r\n\r\n8-12,13-18 としたら8時～12時と13時～18時の間だけチェックします。\r\n8-12,18,20 としたら8時～12時と18時、20時の間だけチェックします。\r\n");
			this.txtProxyAddress.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label33
			// 
			this.label33.AutoSize = true;
			this.label33.Location = new System.Drawing.Point(391, 39);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(33, 12);
			this.label33.TabIndex = 9;
			this.label33.Text = "ポート";
			// 
			// txtProxyPort
			// 
			this.txtProxyPort.Location = new System.Drawing.Point(445, 36);
			this.txtProxyPort.Name = "txtProxyPort";
			this.txtProxyPort.Size = new System.Drawing.Size(47, 19);
			this.txtProxyPort.TabIndex = 8;
			this.txtProxyPort.Text = "8080";
			this.txtProxyPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtProxyPort.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label34
			// 
			this.label34.AutoSize = true;
			this.label34.Location = new System.Drawing.Point(6, 37);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(41, 12);
			this.label34.TabIndex = 7;
			this.label34.Text = "アドレス";
			// 
			// cbxUseProxy
			// 
			this.cbxUseProxy.AutoSize = true;
			this.cbxUseProxy.Location = new System.Drawing.Point(6, 18);
			this.cbxUseProxy.Name = "cbxUseProxy";
			this.cbxUseProxy.Size = new System.Drawing.Size(114, 16);
			this.cbxUseProxy.TabIndex = 5;
			this.cbxUseProxy.Text = "プロキシを使用する";
			this.cbxUseProxy.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxAddAnchor
			// 
			this.cbxAddAnchor.AutoSize = true;
			this.cbxAddAnchor.Checked = true;
			this.cbxAddAnchor.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxAddAnchor.Location = new System.Drawing.Point(310, 101);
			this.cbxAddAnchor.Name = "cbxAddAnchor";
			this.cbxAddAnchor.Size = new System.Drawing.Size(142, 16);
			this.cbxAddAnchor.TabIndex = 7;
			this.cbxAddAnchor.Text = "更新内容にリンクをつける";
			this.cbxAddAnchor.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label30);
			this.groupBox5.Controls.Add(this.txtAjustIntervalTo);
			this.groupBox5.Controls.Add(this.label29);
			this.groupBox5.Controls.Add(this.cbxAjustInterval);
			this.groupBox5.Controls.Add(this.label1);
			this.groupBox5.Controls.Add(this.txtIntervalH);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Controls.Add(this.label2);
			this.groupBox5.Controls.Add(this.cmbIntervalM);
			this.groupBox5.Location = new System.Drawing.Point(309, 4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(487, 90);
			this.groupBox5.TabIndex = 6;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "更新チェック間隔に関する設定";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Location = new System.Drawing.Point(124, 68);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(132, 12);
			this.label30.TabIndex = 4;
			this.label30.Text = "倍までチェック間隔を伸ばす";
			// 
			// txtAjustIntervalTo
			// 
			this.txtAjustIntervalTo.Location = new System.Drawing.Point(71, 64);
			this.txtAjustIntervalTo.Name = "txtAjustIntervalTo";
			this.txtAjustIntervalTo.Size = new System.Drawing.Size(47, 19);
			this.txtAjustIntervalTo.TabIndex = 3;
			this.txtAjustIntervalTo.Text = "10";
			this.txtAjustIntervalTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtAjustIntervalTo.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label29
			// 
			this.label29.AutoSize = true;
			this.label29.Location = new System.Drawing.Point(36, 68);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(29, 12);
			this.label29.TabIndex = 2;
			this.label29.Text = "最大";
			// 
			// cbxAjustInterval
			// 
			this.cbxAjustInterval.AutoSize = true;
			this.cbxAjustInterval.Location = new System.Drawing.Point(15, 43);
			this.cbxAjustInterval.Name = "cbxAjustInterval";
			this.cbxAjustInterval.Size = new System.Drawing.Size(229, 16);
			this.cbxAjustInterval.TabIndex = 0;
			this.cbxAjustInterval.Text = "更新頻度によりチェック間隔を自動調整する";
			this.cbxAjustInterval.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "更新チェック間隔";
			// 
			// txtIntervalH
			// 
			this.txtIntervalH.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txtIntervalH.Location = new System.Drawing.Point(148, 16);
			this.txtIntervalH.Name = "txtIntervalH";
			this.txtIntervalH.Size = new System.Drawing.Size(38, 19);
			this.txtIntervalH.TabIndex = 1;
			this.txtIntervalH.Text = "6";
			this.txtIntervalH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtIntervalH.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(192, 19);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 12);
			this.label3.TabIndex = 2;
			this.label3.Text = "時間";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(280, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(17, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "分";
			// 
			// cmbIntervalM
			// 
			this.cmbIntervalM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIntervalM.FormattingEnabled = true;
			this.cmbIntervalM.Items.AddRange(new object[] {
            "00",
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59"});
			this.cmbIntervalM.Location = new System.Drawing.Point(227, 16);
			this.cmbIntervalM.Name = "cmbIntervalM";
			this.cmbIntervalM.Size = new System.Drawing.Size(47, 20);
			this.cmbIntervalM.TabIndex = 3;
			this.cmbIntervalM.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.cbxAsHtmlMail);
			this.groupBox4.Controls.Add(this.txtSubject);
			this.groupBox4.Controls.Add(this.label28);
			this.groupBox4.Controls.Add(this.label27);
			this.groupBox4.Controls.Add(this.txtToAddress);
			this.groupBox4.Controls.Add(this.label22);
			this.groupBox4.Controls.Add(this.txtFromAddress);
			this.groupBox4.Controls.Add(this.cbxUseSSL);
			this.groupBox4.Controls.Add(this.cbxUseSmtpServerAuth);
			this.groupBox4.Controls.Add(this.txtSmtpServerPort);
			this.groupBox4.Controls.Add(this.label23);
			this.groupBox4.Controls.Add(this.label24);
			this.groupBox4.Controls.Add(this.txtSmtpPassword);
			this.groupBox4.Controls.Add(this.label25);
			this.groupBox4.Controls.Add(this.txtSmtpUser);
			this.groupBox4.Controls.Add(this.label26);
			this.groupBox4.Controls.Add(this.txtSmtpServer);
			this.groupBox4.Controls.Add(this.cbxSendMail);
			this.groupBox4.Location = new System.Drawing.Point(8, 392);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(648, 285);
			this.groupBox4.TabIndex = 18;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "メール設定";
			// 
			// cbxAsHtmlMail
			// 
			this.cbxAsHtmlMail.AutoSize = true;
			this.cbxAsHtmlMail.Checked = true;
			this.cbxAsHtmlMail.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxAsHtmlMail.Location = new System.Drawing.Point(266, 18);
			this.cbxAsHtmlMail.Name = "cbxAsHtmlMail";
			this.cbxAsHtmlMail.Size = new System.Drawing.Size(132, 16);
			this.cbxAsHtmlMail.TabIndex = 1;
			this.cbxAsHtmlMail.Text = "HTMLメールとして送信";
			this.cbxAsHtmlMail.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// txtSubject
			// 
			this.txtSubject.Location = new System.Drawing.Point(182, 249);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.Size = new System.Drawing.Size(423, 19);
			this.txtSubject.TabIndex = 17;
			this.txtSubject.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label28
			// 
			this.label28.AutoSize = true;
			this.label28.Location = new System.Drawing.Point(16, 252);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(29, 12);
			this.label28.TabIndex = 16;
			this.label28.Text = "件名";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point(16, 227);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(54, 12);
			this.label27.TabIndex = 14;
			this.label27.Text = "Toアドレス";
			// 
			// txtToAddress
			// 
			this.txtToAddress.Location = new System.Drawing.Point(182, 224);
			this.txtToAddress.Name = "txtToAddress";
			this.txtToAddress.Size = new System.Drawing.Size(423, 19);
			this.txtToAddress.TabIndex = 15;
			this.txtToAddress.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(16, 203);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(67, 12);
			this.label22.TabIndex = 12;
			this.label22.Text = "Fromアドレス";
			// 
			// txtFromAddress
			// 
			this.txtFromAddress.Location = new System.Drawing.Point(182, 200);
			this.txtFromAddress.Name = "txtFromAddress";
			this.txtFromAddress.Size = new System.Drawing.Size(423, 19);
			this.txtFromAddress.TabIndex = 13;
			this.txtFromAddress.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxUseSSL
			// 
			this.cbxUseSSL.AutoSize = true;
			this.cbxUseSSL.Location = new System.Drawing.Point(18, 175);
			this.cbxUseSSL.Name = "cbxUseSSL";
			this.cbxUseSSL.Size = new System.Drawing.Size(96, 16);
			this.cbxUseSSL.TabIndex = 11;
			this.cbxUseSSL.Text = "SSLを使用する";
			this.cbxUseSSL.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxUseSmtpServerAuth
			// 
			this.cbxUseSmtpServerAuth.AutoSize = true;
			this.cbxUseSmtpServerAuth.Checked = true;
			this.cbxUseSmtpServerAuth.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxUseSmtpServerAuth.Location = new System.Drawing.Point(18, 68);
			this.cbxUseSmtpServerAuth.Name = "cbxUseSmtpServerAuth";
			this.cbxUseSmtpServerAuth.Size = new System.Drawing.Size(160, 16);
			this.cbxUseSmtpServerAuth.TabIndex = 4;
			this.cbxUseSmtpServerAuth.Text = "SMTPサーバ認証を使用する";
			this.cbxUseSmtpServerAuth.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// txtSmtpServerPort
			// 
			this.txtSmtpServerPort.Location = new System.Drawing.Point(182, 148);
			this.txtSmtpServerPort.Name = "txtSmtpServerPort";
			this.txtSmtpServerPort.Size = new System.Drawing.Size(47, 19);
			this.txtSmtpServerPort.TabIndex = 10;
			this.txtSmtpServerPort.Text = "25";
			this.txtSmtpServerPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtSmtpServerPort.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(16, 120);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(52, 12);
			this.label23.TabIndex = 7;
			this.label23.Text = "パスワード";
			// 
			// label24
			// 
			this.label24.AutoSize = true;
			this.label24.Location = new System.Drawing.Point(16, 151);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(33, 12);
			this.label24.TabIndex = 9;
			this.label24.Text = "ポート";
			// 
			// txtSmtpPassword
			// 
			this.txtSmtpPassword.Location = new System.Drawing.Point(182, 117);
			this.txtSmtpPassword.Name = "txtSmtpPassword";
			this.txtSmtpPassword.PasswordChar = '*';
			this.txtSmtpPassword.Size = new System.Drawing.Size(423, 19);
			this.txtSmtpPassword.TabIndex = 8;
			this.txtSmtpPassword.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label25
			// 
			this.label25.AutoSize = true;
			this.label25.Location = new System.Drawing.Point(16, 95);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(35, 12);
			this.label25.TabIndex = 5;
			this.label25.Text = "ユーザ";
			// 
			// txtSmtpUser
			// 
			this.txtSmtpUser.Location = new System.Drawing.Point(182, 92);
			this.txtSmtpUser.Name = "txtSmtpUser";
			this.txtSmtpUser.Size = new System.Drawing.Size(423, 19);
			this.txtSmtpUser.TabIndex = 6;
			this.txtSmtpUser.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label26
			// 
			this.label26.AutoSize = true;
			this.label26.Location = new System.Drawing.Point(16, 49);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(65, 12);
			this.label26.TabIndex = 2;
			this.label26.Text = "SMTPサーバ";
			// 
			// txtSmtpServer
			// 
			this.txtSmtpServer.Location = new System.Drawing.Point(182, 46);
			this.txtSmtpServer.Name = "txtSmtpServer";
			this.txtSmtpServer.Size = new System.Drawing.Size(423, 19);
			this.txtSmtpServer.TabIndex = 3;
			this.txtSmtpServer.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxSendMail
			// 
			this.cbxSendMail.AutoSize = true;
			this.cbxSendMail.Location = new System.Drawing.Point(18, 18);
			this.cbxSendMail.Name = "cbxSendMail";
			this.cbxSendMail.Size = new System.Drawing.Size(188, 16);
			this.cbxSendMail.TabIndex = 0;
			this.cbxSendMail.Text = "更新があった場合、メール送信する";
			this.cbxSendMail.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(3, 269);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(142, 12);
			this.label21.TabIndex = 14;
			this.label21.Text = "更新チェック時のUser-Agent";
			// 
			// txtUserAgent
			// 
			this.txtUserAgent.Location = new System.Drawing.Point(174, 266);
			this.txtUserAgent.Name = "txtUserAgent";
			this.txtUserAgent.Size = new System.Drawing.Size(548, 19);
			this.txtUserAgent.TabIndex = 15;
			this.txtUserAgent.Text = "Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/5.0)";
			this.txtUserAgent.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbxRewriteBaseUrl);
			this.groupBox3.Controls.Add(this.label19);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Controls.Add(this.txtRetentionPeriod);
			this.groupBox3.Controls.Add(this.label18);
			this.groupBox3.Controls.Add(this.txtHistoryMaxCount);
			this.groupBox3.Controls.Add(this.cbxSaveHistory);
			this.groupBox3.Location = new System.Drawing.Point(7, 290);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(408, 89);
			this.groupBox3.TabIndex = 16;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "履歴保存設定";
			// 
			// cbxRewriteBaseUrl
			// 
			this.cbxRewriteBaseUrl.AutoSize = true;
			this.cbxRewriteBaseUrl.Checked = true;
			this.cbxRewriteBaseUrl.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxRewriteBaseUrl.Location = new System.Drawing.Point(18, 64);
			this.cbxRewriteBaseUrl.Name = "cbxRewriteBaseUrl";
			this.cbxRewriteBaseUrl.Size = new System.Drawing.Size(167, 16);
			this.cbxRewriteBaseUrl.TabIndex = 6;
			this.cbxRewriteBaseUrl.Text = "保存時に基準URLを追加する";
			this.toolTip1.SetToolTip(this.cbxRewriteBaseUrl, "HTMLから画像・CSSを相対パスで参照している場合、Base URLを設定しないと参照できない。");
			this.cbxRewriteBaseUrl.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(222, 42);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(53, 12);
			this.label19.TabIndex = 3;
			this.label19.Text = "保存期間";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(352, 42);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(17, 12);
			this.label20.TabIndex = 5;
			this.label20.Text = "日";
			// 
			// txtRetentionPeriod
			// 
			this.txtRetentionPeriod.Location = new System.Drawing.Point(280, 38);
			this.txtRetentionPeriod.Name = "txtRetentionPeriod";
			this.txtRetentionPeriod.Size = new System.Drawing.Size(66, 19);
			this.txtRetentionPeriod.TabIndex = 4;
			this.txtRetentionPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtRetentionPeriod.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(16, 44);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(77, 12);
			this.label18.TabIndex = 1;
			this.label18.Text = "最大保存件数";
			// 
			// txtHistoryMaxCount
			// 
			this.txtHistoryMaxCount.Location = new System.Drawing.Point(99, 39);
			this.txtHistoryMaxCount.Name = "txtHistoryMaxCount";
			this.txtHistoryMaxCount.Size = new System.Drawing.Size(81, 19);
			this.txtHistoryMaxCount.TabIndex = 2;
			this.txtHistoryMaxCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtHistoryMaxCount.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxSaveHistory
			// 
			this.cbxSaveHistory.AutoSize = true;
			this.cbxSaveHistory.Location = new System.Drawing.Point(18, 18);
			this.cbxSaveHistory.Name = "cbxSaveHistory";
			this.cbxSaveHistory.Size = new System.Drawing.Size(100, 16);
			this.cbxSaveHistory.TabIndex = 0;
			this.cbxSaveHistory.Text = "履歴を保存する";
			this.cbxSaveHistory.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxOrderNew
			// 
			this.cbxOrderNew.AutoSize = true;
			this.cbxOrderNew.Checked = true;
			this.cbxOrderNew.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxOrderNew.Location = new System.Drawing.Point(8, 222);
			this.cbxOrderNew.Name = "cbxOrderNew";
			this.cbxOrderNew.Size = new System.Drawing.Size(138, 16);
			this.cbxOrderNew.TabIndex = 9;
			this.cbxOrderNew.Text = "新しいもの順に出力する";
			this.cbxOrderNew.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(308, 223);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(51, 12);
			this.label13.TabIndex = 10;
			this.label13.Text = "スレッド数";
			// 
			// cmbThreadCount
			// 
			this.cmbThreadCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbThreadCount.FormattingEnabled = true;
			this.cmbThreadCount.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50"});
			this.cmbThreadCount.Location = new System.Drawing.Point(398, 218);
			this.cmbThreadCount.Name = "cmbThreadCount";
			this.cmbThreadCount.Size = new System.Drawing.Size(47, 20);
			this.cmbThreadCount.TabIndex = 11;
			this.toolTip1.SetToolTip(this.cmbThreadCount, "更新チェックを平行して実行する数");
			this.cmbThreadCount.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxNoWarnCheckNow
			// 
			this.cbxNoWarnCheckNow.AutoSize = true;
			this.cbxNoWarnCheckNow.Checked = true;
			this.cbxNoWarnCheckNow.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxNoWarnCheckNow.Location = new System.Drawing.Point(266, 244);
			this.cbxNoWarnCheckNow.Name = "cbxNoWarnCheckNow";
			this.cbxNoWarnCheckNow.Size = new System.Drawing.Size(258, 16);
			this.cbxNoWarnCheckNow.TabIndex = 13;
			this.cbxNoWarnCheckNow.Text = "「今すぐチェック」の時、警告ダイアログを表示しない";
			this.cbxNoWarnCheckNow.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(270, 97);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(17, 12);
			this.label12.TabIndex = 7;
			this.label12.Text = "秒";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(5, 97);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(58, 12);
			this.label11.TabIndex = 5;
			this.label11.Text = "タイムアウト";
			// 
			// cmbTimeout
			// 
			this.cmbTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTimeout.FormattingEnabled = true;
			this.cmbTimeout.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20"});
			this.cmbTimeout.Location = new System.Drawing.Point(174, 93);
			this.cmbTimeout.Name = "cmbTimeout";
			this.cmbTimeout.Size = new System.Drawing.Size(90, 20);
			this.cmbTimeout.TabIndex = 5;
			this.cmbTimeout.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cbxShowGroupLink);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.txtAllPageHtml);
			this.groupBox2.Controls.Add(this.cbxCreateGroupHtml);
			this.groupBox2.Location = new System.Drawing.Point(435, 290);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(361, 101);
			this.groupBox2.TabIndex = 17;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "グループ設定";
			// 
			// cbxShowGroupLink
			// 
			this.cbxShowGroupLink.AutoSize = true;
			this.cbxShowGroupLink.Checked = true;
			this.cbxShowGroupLink.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxShowGroupLink.Location = new System.Drawing.Point(18, 75);
			this.cbxShowGroupLink.Name = "cbxShowGroupLink";
			this.cbxShowGroupLink.Size = new System.Drawing.Size(172, 16);
			this.cbxShowGroupLink.TabIndex = 3;
			this.cbxShowGroupLink.Text = "グループ同士のリンクを表示する";
			this.cbxShowGroupLink.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(16, 49);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(194, 12);
			this.label15.TabIndex = 1;
			this.label15.Text = "全てページを表示するHTMLのファイル名";
			// 
			// txtAllPageHtml
			// 
			this.txtAllPageHtml.Location = new System.Drawing.Point(216, 46);
			this.txtAllPageHtml.Name = "txtAllPageHtml";
			this.txtAllPageHtml.Size = new System.Drawing.Size(133, 19);
			this.txtAllPageHtml.TabIndex = 2;
			this.txtAllPageHtml.Text = "index.html";
			this.toolTip1.SetToolTip(this.txtAllPageHtml, "使用するグループが1つしかない場合はこのファイルのみ作成します。");
			this.txtAllPageHtml.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxCreateGroupHtml
			// 
			this.cbxCreateGroupHtml.AutoSize = true;
			this.cbxCreateGroupHtml.Location = new System.Drawing.Point(18, 18);
			this.cbxCreateGroupHtml.Name = "cbxCreateGroupHtml";
			this.cbxCreateGroupHtml.Size = new System.Drawing.Size(170, 16);
			this.cbxCreateGroupHtml.TabIndex = 0;
			this.cbxCreateGroupHtml.Text = "グループごとにHTMLを作成する";
			this.cbxCreateGroupHtml.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.txtFtpRemotePath);
			this.groupBox1.Controls.Add(this.cbxFtpAscii);
			this.groupBox1.Controls.Add(this.cbxFtpPassive);
			this.groupBox1.Controls.Add(this.txtFtpPort);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.txtFtpPassword);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.txtFtpUser);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.txtFtpServer);
			this.groupBox1.Controls.Add(this.cbxFtpUse);
			this.groupBox1.Location = new System.Drawing.Point(8, 682);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(648, 208);
			this.groupBox1.TabIndex = 19;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "FTP設定";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(16, 182);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(158, 12);
			this.label10.TabIndex = 11;
			this.label10.Text = "サーバ上のファイル置くディレクトリ";
			// 
			// txtFtpRemotePath
			// 
			this.txtFtpRemotePath.Location = new System.Drawing.Point(182, 179);
			this.txtFtpRemotePath.Name = "txtFtpRemotePath";
			this.txtFtpRemotePath.Size = new System.Drawing.Size(423, 19);
			this.txtFtpRemotePath.TabIndex = 12;
			this.txtFtpRemotePath.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxFtpAscii
			// 
			this.cbxFtpAscii.AutoSize = true;
			this.cbxFtpAscii.Checked = true;
			this.cbxFtpAscii.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxFtpAscii.Location = new System.Drawing.Point(182, 152);
			this.cbxFtpAscii.Name = "cbxFtpAscii";
			this.cbxFtpAscii.Size = new System.Drawing.Size(134, 16);
			this.cbxFtpAscii.TabIndex = 10;
			this.cbxFtpAscii.Text = "ASCIIモードで転送する";
			this.cbxFtpAscii.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxFtpPassive
			// 
			this.cbxFtpPassive.AutoSize = true;
			this.cbxFtpPassive.Checked = true;
			this.cbxFtpPassive.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxFtpPassive.Location = new System.Drawing.Point(18, 152);
			this.cbxFtpPassive.Name = "cbxFtpPassive";
			this.cbxFtpPassive.Size = new System.Drawing.Size(151, 16);
			this.cbxFtpPassive.TabIndex = 9;
			this.cbxFtpPassive.Text = "PASSIVEモードを使用する";
			this.cbxFtpPassive.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// txtFtpPort
			// 
			this.txtFtpPort.Location = new System.Drawing.Point(182, 127);
			this.txtFtpPort.Name = "txtFtpPort";
			this.txtFtpPort.Size = new System.Drawing.Size(47, 19);
			this.txtFtpPort.TabIndex = 8;
			this.txtFtpPort.Text = "21";
			this.txtFtpPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtFtpPort.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 99);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(52, 12);
			this.label8.TabIndex = 5;
			this.label8.Text = "パスワード";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 130);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(33, 12);
			this.label9.TabIndex = 7;
			this.label9.Text = "ポート";
			// 
			// txtFtpPassword
			// 
			this.txtFtpPassword.Location = new System.Drawing.Point(182, 96);
			this.txtFtpPassword.Name = "txtFtpPassword";
			this.txtFtpPassword.PasswordChar = '*';
			this.txtFtpPassword.Size = new System.Drawing.Size(423, 19);
			this.txtFtpPassword.TabIndex = 6;
			this.txtFtpPassword.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 74);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(35, 12);
			this.label7.TabIndex = 3;
			this.label7.Text = "ユーザ";
			// 
			// txtFtpUser
			// 
			this.txtFtpUser.Location = new System.Drawing.Point(182, 71);
			this.txtFtpUser.Name = "txtFtpUser";
			this.txtFtpUser.Size = new System.Drawing.Size(423, 19);
			this.txtFtpUser.TabIndex = 4;
			this.txtFtpUser.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 49);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 12);
			this.label6.TabIndex = 1;
			this.label6.Text = "FTPサーバ";
			// 
			// txtFtpServer
			// 
			this.txtFtpServer.Location = new System.Drawing.Point(182, 46);
			this.txtFtpServer.Name = "txtFtpServer";
			this.txtFtpServer.Size = new System.Drawing.Size(423, 19);
			this.txtFtpServer.TabIndex = 2;
			this.txtFtpServer.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxFtpUse
			// 
			this.cbxFtpUse.AutoSize = true;
			this.cbxFtpUse.Location = new System.Drawing.Point(18, 18);
			this.cbxFtpUse.Name = "cbxFtpUse";
			this.cbxFtpUse.Size = new System.Drawing.Size(315, 16);
			this.cbxFtpUse.TabIndex = 0;
			this.cbxFtpUse.Text = "更新があった場合、作成されたファイルをFTPサーバに送信する";
			this.cbxFtpUse.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxIgnoreStrIsReg
			// 
			this.cbxIgnoreStrIsReg.AutoSize = true;
			this.cbxIgnoreStrIsReg.Checked = true;
			this.cbxIgnoreStrIsReg.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxIgnoreStrIsReg.Location = new System.Drawing.Point(7, 8);
			this.cbxIgnoreStrIsReg.Name = "cbxIgnoreStrIsReg";
			this.cbxIgnoreStrIsReg.Size = new System.Drawing.Size(169, 16);
			this.cbxIgnoreStrIsReg.TabIndex = 0;
			this.cbxIgnoreStrIsReg.Text = "無視文字列に正規表現を使う";
			this.cbxIgnoreStrIsReg.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// cbxCheckContentLength
			// 
			this.cbxCheckContentLength.AutoSize = true;
			this.cbxCheckContentLength.Checked = true;
			this.cbxCheckContentLength.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxCheckContentLength.Location = new System.Drawing.Point(7, 244);
			this.cbxCheckContentLength.Name = "cbxCheckContentLength";
			this.cbxCheckContentLength.Size = new System.Drawing.Size(220, 16);
			this.cbxCheckContentLength.TabIndex = 12;
			this.cbxCheckContentLength.Text = "内容比較前にサイズが違うかをチェックする";
			this.cbxCheckContentLength.CheckedChanged += new System.EventHandler(this.config_Changed);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 37);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(129, 12);
			this.label4.TabIndex = 1;
			this.label4.Text = "変更分を表示する文字数";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 68);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 12);
			this.label5.TabIndex = 2;
			this.label5.Text = "出力HTMLの文字コード";
			// 
			// txtCharSize
			// 
			this.txtCharSize.Location = new System.Drawing.Point(217, 34);
			this.txtCharSize.Name = "txtCharSize";
			this.txtCharSize.Size = new System.Drawing.Size(47, 19);
			this.txtCharSize.TabIndex = 3;
			this.txtCharSize.Text = "400";
			this.txtCharSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtCharSize.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// cmbEncoding
			// 
			this.cmbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbEncoding.FormattingEnabled = true;
			this.cmbEncoding.Items.AddRange(new object[] {
            "UTF-8",
            "Shift_JIS",
            "iso-2022-jp",
            "EUC-JP"});
			this.cmbEncoding.Location = new System.Drawing.Point(174, 64);
			this.cmbEncoding.Name = "cmbEncoding";
			this.cmbEncoding.Size = new System.Drawing.Size(90, 20);
			this.cmbEncoding.TabIndex = 4;
			this.cmbEncoding.TextChanged += new System.EventHandler(this.config_Changed);
			// 
			// btnConfigCancel
			// 
			this.btnConfigCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnConfigCancel.Enabled = false;
			this.btnConfigCancel.Location = new System.Drawing.Point(386, 386);
			this.btnConfigCancel.Name = "btnConfigCancel";
			this.btnConfigCancel.Size = new System.Drawing.Size(75, 23);
			this.btnConfigCancel.TabIndex = 0;
			this.btnConfigCancel.Text = "キャンセル";
			this.btnConfigCancel.UseVisualStyleBackColor = true;
			this.btnConfigCancel.Click += new System.EventHandler(this.btnConfigCancel_Click);
			// 
			// btnConfigApply
			// 
			this.btnConfigApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnConfigApply.Enabled = false;
			this.btnConfigApply.Location = new System.Drawing.Point(467, 386);
			this.btnConfigApply.Name = "btnConfigApply";
			this.btnConfigApply.Size = new System.Drawing.Size(75, 23);
			this.btnConfigApply.TabIndex = 1;
			this.btnConfigApply.Text = "適用";
			this.btnConfigApply.UseVisualStyleBackColor = true;
			this.btnConfigApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// tabXPath
			// 
			this.tabXPath.Controls.Add(this.btnUpdateXPath);
			this.tabXPath.Controls.Add(this.btnAddRelative);
			this.tabXPath.Controls.Add(this.btnSelectUpper);
			this.tabXPath.Controls.Add(this.label17);
			this.tabXPath.Controls.Add(this.label16);
			this.tabXPath.Controls.Add(this.label14);
			this.tabXPath.Controls.Add(this.btnAddAbsolute);
			this.tabXPath.Controls.Add(this.btnSelect);
			this.tabXPath.Controls.Add(this.txtXPath);
			this.tabXPath.Controls.Add(this.txtXPathRelative);
			this.tabXPath.Controls.Add(this.txtXPathAbsolute);
			this.tabXPath.Controls.Add(this.webBrowserXPath);
			this.tabXPath.Location = new System.Drawing.Point(4, 22);
			this.tabXPath.Name = "tabXPath";
			this.tabXPath.Size = new System.Drawing.Size(879, 418);
			this.tabXPath.TabIndex = 3;
			this.tabXPath.Text = "XPath調査用ブラウザ";
			this.tabXPath.UseVisualStyleBackColor = true;
			// 
			// btnUpdateXPath
			// 
			this.btnUpdateXPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUpdateXPath.Location = new System.Drawing.Point(704, 53);
			this.btnUpdateXPath.Name = "btnUpdateXPath";
			this.btnUpdateXPath.Size = new System.Drawing.Size(166, 23);
			this.btnUpdateXPath.TabIndex = 13;
			this.btnUpdateXPath.Text = "「更新チェックXPath」を更新する";
			this.btnUpdateXPath.UseVisualStyleBackColor = true;
			this.btnUpdateXPath.Click += new System.EventHandler(this.btnUpdateXPath_Click);
			// 
			// btnAddRelative
			// 
			this.btnAddRelative.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddRelative.Location = new System.Drawing.Point(815, 28);
			this.btnAddRelative.Name = "btnAddRelative";
			this.btnAddRelative.Size = new System.Drawing.Size(55, 23);
			this.btnAddRelative.TabIndex = 12;
			this.btnAddRelative.Text = "追加";
			this.btnAddRelative.UseVisualStyleBackColor = true;
			this.btnAddRelative.Click += new System.EventHandler(this.btnAddXPath_Click);
			// 
			// btnSelectUpper
			// 
			this.btnSelectUpper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectUpper.Enabled = false;
			this.btnSelectUpper.Location = new System.Drawing.Point(767, 3);
			this.btnSelectUpper.Name = "btnSelectUpper";
			this.btnSelectUpper.Size = new System.Drawing.Size(42, 48);
			this.btnSelectUpper.TabIndex = 11;
			this.btnSelectUpper.Text = "ひとつ上を選択";
			this.btnSelectUpper.UseVisualStyleBackColor = true;
			this.btnSelectUpper.Click += new System.EventHandler(this.btnSelectUpper_Click);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 53);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(35, 12);
			this.label17.TabIndex = 10;
			this.label17.Text = "XPath";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(3, 28);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(68, 12);
			this.label16.TabIndex = 9;
			this.label16.Text = "任意子ノード";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(4, 3);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 12);
			this.label14.TabIndex = 8;
			this.label14.Text = "絶対パス";
			// 
			// btnAddAbsolute
			// 
			this.btnAddAbsolute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAddAbsolute.Location = new System.Drawing.Point(815, 3);
			this.btnAddAbsolute.Name = "btnAddAbsolute";
			this.btnAddAbsolute.Size = new System.Drawing.Size(55, 23);
			this.btnAddAbsolute.TabIndex = 5;
			this.btnAddAbsolute.Text = "追加";
			this.btnAddAbsolute.UseVisualStyleBackColor = true;
			this.btnAddAbsolute.Click += new System.EventHandler(this.btnAddXPath_Click);
			// 
			// btnSelect
			// 
			this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelect.Location = new System.Drawing.Point(704, 3);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(57, 48);
			this.btnSelect.TabIndex = 4;
			this.btnSelect.Text = "選択したHTMLのXPath";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// txtXPath
			// 
			this.txtXPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtXPath.Location = new System.Drawing.Point(80, 53);
			this.txtXPath.Name = "txtXPath";
			this.txtXPath.Size = new System.Drawing.Size(618, 19);
			this.txtXPath.TabIndex = 3;
			// 
			// txtXPathRelative
			// 
			this.txtXPathRelative.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtXPathRelative.Location = new System.Drawing.Point(80, 28);
			this.txtXPathRelative.Name = "txtXPathRelative";
			this.txtXPathRelative.Size = new System.Drawing.Size(618, 19);
			this.txtXPathRelative.TabIndex = 2;
			// 
			// txtXPathAbsolute
			// 
			this.txtXPathAbsolute.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtXPathAbsolute.Location = new System.Drawing.Point(80, 3);
			this.txtXPathAbsolute.Name = "txtXPathAbsolute";
			this.txtXPathAbsolute.Size = new System.Drawing.Size(618, 19);
			this.txtXPathAbsolute.TabIndex = 1;
			// 
			// webBrowserXPath
			// 
			this.webBrowserXPath.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.webBrowserXPath.Enabled = true;
			this.webBrowserXPath.Location = new System.Drawing.Point(3, 78);
			this.webBrowserXPath.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("webBrowserXPath.OcxState")));
			this.webBrowserXPath.Size = new System.Drawing.Size(873, 337);
			this.webBrowserXPath.TabIndex = 7;
			this.webBrowserXPath.NewWindow3 += new AxSHDocVw.DWebBrowserEvents2_NewWindow3EventHandler(this.axWebBrowser1_NewWindow3);
			this.webBrowserXPath.StatusTextChange += new AxSHDocVw.DWebBrowserEvents2_StatusTextChangeEventHandler(this.axWebBrowser1_StatusTextChange);
			this.webBrowserXPath.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(this.webBrowserXPath_DocumentComplete);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 471);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(887, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
			this.toolStripProgressBar1.Step = 1;
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// changesDataSet1
			// 
			this.changesDataSet1.DataSetName = "ChangesDataSet";
			this.changesDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(171, 6);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(887, 493);
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.statusStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "かわがらす";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.ClientSizeChanged += new System.EventHandler(this.MainForm_ClientSizeChanged);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dSKS)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pageBindingSource)).EndInit();
			this.contextMenuNotifyIcon.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage.ResumeLayout(false);
			this.tabPage.PerformLayout();
			this.tabBrowser.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axWebBrowser1)).EndInit();
			this.tabConfig.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabXPath.ResumeLayout(false);
			this.tabXPath.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.webBrowserXPath)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.changesDataSet1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainForm()
		{
			//
			// 必須なコードです。
			//
			InitializeComponent();
			// Mono raises SizeChanged but not ClientSizeChanged when the window is minimized.
			this.SizeChanged += delegate { if(Visible) MainForm_ClientSizeChanged(this, EventArgs.Empty); };
			// Mono's grid removes rows on the Delete key without raising UserDeletingRow.
			this.dataGridView1.KeyDown += delegate(object sender, KeyEventArgs e) { if(e.KeyCode == Keys.Delete) foreach(DataGridViewRow row in dataGridView1.SelectedRows) dataGridView1_UserDeletingRow(sender, new DataGridViewRowCancelEventArgs(row)); };
			// Mono's drop-down lists raise SelectedIndexChanged but not TextChanged on a new selection.
			foreach(ComboBox box in new ComboBox[] {cmbIntervalM, cmbEncoding, cmbTimeout, cmbThreadCount}) box.SelectedIndexChanged += config_Changed;

		}

		//
		// アプリケーションイベントハンドラ
		//

		/// <summary>
		/// フォームが表示されたあと
		/// </summary>
		void MainForm_Shown(object sender, EventArgs e)
		{
			// Upgrade runs only while IsUpgraded is false; setting and saving the flag right after
			// keeps it to a single run for this settings store.
			if(!global::kawagarasu.Properties.Settings.Default.IsUpgraded) {
				global::kawagarasu.Properties.Settings.Default.Upgrade();
				global::kawagarasu.Properties.Settings.Default.IsUpgraded=true;
				global::kawagarasu.Properties.Settings.Default.Save();
			}

			// Every data file of the form lives under this folder; nothing is created at this
			// point.
			string basePath = getBaseDir();

			// DataSet1復元
			FileInfo pageXml = new FileInfo(basePath+"\\pages.xml");
			XmlSerializer serializer;
 
			// Without pages.xml the empty dSKS made by the designer is kept.
			if(pageXml.Exists) {
				serializer = new XmlSerializer(typeof(DSKS));
				// readSavedPageData runs before dSKS is replaced, while dSKS is still the empty
				// designer instance whose serialized schema it splices into the saved text.
				dSKS = (DSKS)serializer.Deserialize(new StringReader(readSavedPageData(pageXml.FullName)));
				if(dSKS.GroupDef.Rows.Count==0) {
					DSKS.GroupDefRow row=dSKS.GroupDef.NewGroupDefRow();
					row.GroupName="デフォルトグループ";
					row.FileName="default.html";
					dSKS.GroupDef.AddGroupDefRow(row);
					dSKS.AcceptChanges();
				}
			}
			// Also reached when there is no pages.xml, so from here on GroupDef holds at least one
			// row, which DefaultGroup needs to avoid an index error. AcceptChanges keeps this
			// default row from counting as an unsaved change in terminate.
			if(dSKS.GroupDef.Rows.Count==0) {
				DSKS.GroupDefRow row=dSKS.GroupDef.NewGroupDefRow();
				row.GroupName="デフォルトグループ";
				row.FileName="default.html";
				dSKS.GroupDef.AddGroupDefRow(row);
				dSKS.AcceptChanges();
			}
			// Both binding sources point at the designer's dataset until here; once dSKS is
			// replaced they must be rebound or the grid would keep showing the empty one.
			groupBindingSource.DataSource = dSKS;
			pageBindingSource.DataSource = dSKS;
			// DataSet2復元
			FileInfo changeXml = new FileInfo(basePath+"\\changes.xml");
			if(changeXml.Exists) {
				serializer = new XmlSerializer(typeof(ChangesDataSet));
				// Same schema-splicing load as for pages.xml; without the file the designer's
				// empty ChangesDataSet is used.
				changesDataSet1 = (ChangesDataSet)serializer.Deserialize(new StringReader(readSavedChangedData(changeXml.FullName)));
			}

			// Filling the controls raises their TextChanged and CheckedChanged events, which
			// enable the apply and cancel buttons through config_Changed, so the next two lines
			// turn them off again.
			resetShownConfig();

			btnConfigApply.Enabled = false;
			btnConfigCancel.Enabled = false;

			// Shows the last generated list page if the file exists.
			navigateHtml();

			pageChecker=new PageCheker(this);
			// The checker thread is not marked as a background thread; terminate ends the process
			// with Environment.Exit.
			Thread thread =new Thread(new ThreadStart(pageChecker.run));
			thread.Start();

			// Cleared after loading so terminate only counts edits made from now on.
			pageDefChanged = false;

		}

		/// <summary>
		/// 作業ディレクトリを返す
		/// </summary>
		public string getBaseDir()
		{
			// Paths are joined with a backslash here and everywhere else in the form, so they
			// assume Windows separators.
			return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)+"\\kawagarasu";
		}

		/// <summary>
		/// データディレクトリを返す
		/// </summary>
		/// <returns>データディレクトリ</returns>
		public DirectoryInfo getDataDir()
		{
			// Created on demand, parent folders included, so callers can write or delete history
			// files without checking first.
			DirectoryInfo di=new DirectoryInfo(getBaseDir()+"\\data");
			if(!di.Exists) {
				di.Create();
			}
			return di;
		}

		/// <summary>
		/// リンク一覧ページを返す
		/// </summary>
		/// <returns>リンク一覧ページ、ない場合は空のファイルを作成する</returns>
		public FileInfo getUpdatedListPage()
		{
			// The file name comes from settings, e.g. index.html gives the base folder plus
			// \index.html. A missing file is created empty and its stream closed at once so no
			// handle stays open.
			FileInfo fi = new FileInfo(getBaseDir()+"\\"+AllPageHtml);
			if(!fi.Exists) {
				fi.Create().Close();
			}
			return fi;
		}

		/// <summary>
		/// ページ情報データセットを返す
		/// </summary>
		public DSKS getDataSource()
		{
			return dSKS;
		}

		/// <summary>
		/// 更新情報データセットを返す
		/// </summary>
		public ChangesDataSet getChangesDataSet()
		{
			return changesDataSet1;
		}

		/// <summary>
		/// 1行に書くHTMLの文字数を返す
		/// </summary>
		/// <returns>1行に書くHTMLの文字数</returns>
		public int getCharSize()
		{
			// Invoke blocks the calling thread until the UI thread has run getCharSize and handed
			// back its boxed int.
			if(InvokeRequired) {
				return (int)Invoke(new getLineSizeDelegate(getCharSize));
			}

			int charSize = 400;
			int.TryParse(global::kawagarasu.Properties.Settings.Default.CharSize, out charSize);
			return charSize;
		}

		/// <summary>
		/// 吹き出しアイコンを表示する
		/// </summary>
		/// <param name="msg">表示する文字列</param>
		public void showMesage2(string msg)
		{
			// The balloon is asked to stay up to 5000 ms; its title comes from BalloonTipTitle set
			// in the designer.
			notifyIcon1.BalloonTipText=msg;
			notifyIcon1.ShowBalloonTip(5000);
		}

		/// <summary>
		/// メッセージを表示する
		/// </summary>
		/// <param name="msg">表示する文字列</param>
		public void showMessage(string msg)
		{
			// Invoke is synchronous, so the calling thread waits until the balloon has been
			// requested.
			if(InvokeRequired) {
				Invoke(new showMessageDelegate(showMesage2),msg);
			}
		}

		/// <summary>
		/// リンク一覧のパスを返す。
		/// </summary>
		/// <returns>リンク一覧ファイルへのパス</returns>
		public string getHtmlPath()
		{
			// Same path as getUpdatedListPage, but the file is not created here.
			return getBaseDir() + "\\" + AllPageHtml;
		}

		/// <summary>
		/// 正規表現を使うかどうかを返す。
		/// </summary>
		public bool isRegIgnoreStr()
		{
			return global::kawagarasu.Properties.Settings.Default.IgnoreStrIsReg;
		}

		/// <summary>
		/// チェックするインターバルを返す。
		/// </summary>
		/// <returns>インターバル、ミリ秒</returns>
		public int getInterval()
		{
			// TryParse writes 0 into its out argument when parsing fails, so an unparsable hour
			// is set back to the default 6.
			int hour = 6;
			int min = 0;
			int.TryParse(global::kawagarasu.Properties.Settings.Default.CheckIntervalM, out min);
			if(!int.TryParse(global::kawagarasu.Properties.Settings.Default.CheckIntervalH, out hour)) hour = 6;
			// For CheckIntervalH "6" and CheckIntervalM "30": 6*3600*1000 + 30*60*1000 =
			// 21,600,000 + 1,800,000 = 23,400,000 ms. The product is an int, so hours above 596 go
			// past int.MaxValue.
			return hour * 3600 * 1000 + min * 60 * 1000;
		}

		/// <summary>
		/// デーブルデータ等を退避する。
		/// </summary>
		public void saveData()
		{
			// 保存
			changesDataSet1.AcceptChanges();
			// Rows deleted by deleteRow or menuClearUpdateDate_Click are dropped for good by the
			// AcceptChanges just before this.
			String basePath = getBaseDir();
			DirectoryInfo di = new DirectoryInfo(basePath);
			// Create does nothing when the folder exists; FileMode.Create then truncates an
			// existing changes.xml before the dataset is written.
			di.Create();
			using (FileStream fs = new FileStream (basePath+"\\changes.xml", FileMode.Create)) {
				XmlSerializer serializer = new XmlSerializer(typeof(ChangesDataSet));
				serializer.Serialize(fs, changesDataSet1);
			}
		}

		/// <summary>
		/// 文字コードを返す
		/// </summary>
		public Encoding getOutputEncoding()
		{
			// Encoding.GetEncoding throws if the stored name is unknown; the choices in
			// cmbEncoding are UTF-8, Shift_JIS, iso-2022-jp and EUC-JP.
			return Encoding.GetEncoding(getOutputEncodingName());
		}

		/// <summary>
		/// 文字コードの名前を返す
		/// </summary>
		public string getOutputEncodingName()
		{
			return global::kawagarasu.Properties.Settings.Default.Encoding;
		}

		/// <summary>
		/// Content-Lengthのチェックをするかどうかを返す
		/// </summary>
		public bool isCheckContentLength()
		{
			return global::kawagarasu.Properties.Settings.Default.IsCheckContentLength;
		}

		/// <summary>
		/// Advances the status-bar progress by one step (Step is 1) from any thread.
		/// </summary>
		public void step()
		{
			if(this.InvokeRequired) {
				this.Invoke(new step2Delegate(step2));
			} else {
				step2();
			}
		}

		/// <summary>
		/// DoEvents lets the form repaint while menuCheckNow_Click keeps the UI thread busy with
		/// the check.
		/// </summary>
		void step2()
		{
			this.toolStripProgressBar1.PerformStep();
			Application.DoEvents();
		}

		/// <summary>
		/// Starts a new progress run from any thread; menuCheckNow_Click passes the page count as
		/// maximum.
		/// </summary>
		public void resetStep(int maximum, string msg)
		{
			if(this.InvokeRequired) {
				this.Invoke(new resetStepDelegate(resetStepInternal), maximum, msg);
			} else {
				resetStepInternal(maximum, msg);
			}
		}


		/// <summary>
		/// Value is always reset to 0; a maximum of 0 or less keeps the old Maximum and a null msg
		/// keeps the label, so resetStep(0, null) only empties the bar.
		/// </summary>
		void resetStepInternal(int maximum, string msg)
		{
			toolStripProgressBar1.Value=0;
			if(maximum>0) {
				toolStripProgressBar1.Maximum=maximum;
			}
			if(msg!=null) {
				toolStripStatusLabel1.Text=msg;
			}
		}

		string DefaultGroup{
			get {
				// Select with an empty filter returns every GroupDef row sorted by the no column,
				// and column 0 of the first one is taken. With no rows this throws, which
				// MainForm_Shown prevents by adding a default group.
				return (string)dSKS.GroupDef.Select("","no")[0][0];
			}
		}


		public string AllPageHtml {
			get {
				return global::kawagarasu.Properties.Settings.Default.AllPageHtml;
			}
		}

		public int TimeoutSec {
			get {
				int timeoutSec;
				// Empty or non-numeric Timeout text gives 5 seconds.
				if(!int.TryParse(global::kawagarasu.Properties.Settings.Default.Timeout, out timeoutSec)) timeoutSec=5;
				return timeoutSec;
			}
		}

		public bool checkPageSetting() {
			// Read-and-clear: each batch of page or group changes is reported to one caller once,
			// and a second call right after returns false.
			bool updated=isPageGroupSettingUpdated;
			isPageGroupSettingUpdated=false;
			return updated;

		}

		public bool IsCreateGroupByPage {
			get {
				return global::kawagarasu.Properties.Settings.Default.IsCreateGroupHtml;
			}
		}

		public bool IsShowGroupLink {
			get {
				return global::kawagarasu.Properties.Settings.Default.IsShowGroupLink;
			}
		}

		public bool IsNoWarnCheckNow {
			get {
				return global::kawagarasu.Properties.Settings.Default.IsNoWarnCheckNow;
			}
		}

		public int ThreadCount {
			get {
				return global::kawagarasu.Properties.Settings.Default.ThreadCount;
			}
		}

		public bool IsOrderNew {
			get {
				return global::kawagarasu.Properties.Settings.Default.IsOrderNew;
			}
		}


		public string UserAgent {
			get {
				return global::kawagarasu.Properties.Settings.Default.UserAgent;
			}
		}

		public bool IsSaveHistory {
			get {
				return global::kawagarasu.Properties.Settings.Default.IsSaveHistory;
			}
		}

		public int HistoryMaxCount {
			get {
				int hisMaxCount;
				// Empty or non-numeric text yields -1 instead of a count.
				if(!int.TryParse(global::kawagarasu.Properties.Settings.Default.HistoryMaxCount, out hisMaxCount)) hisMaxCount=-1;
				return hisMaxCount;
			}
		}

		public int RetentionPeriod {
			get {
				int retentionPeriod;
				// As with HistoryMaxCount, unparsable text gives -1.
				if(!int.TryParse(global::kawagarasu.Properties.Settings.Default.RetentionPeriod, out retentionPeriod)) retentionPeriod=-1;
				return retentionPeriod;
			}
		}

		public bool IsRewriteBaseUrl {
			get {
				return global::kawagarasu.Properties.Settings.Default.IsRewriteBaseUrl;
			}
		}

		public bool IsAjustInterval {
			get {
				return global::kawagarasu.Properties.Settings.Default.IsAjustInterval;
			}
		}

		/// <summary>
		/// 追加ボタン
		/// </summary>
		void btnAdd_Click(object sender, EventArgs e)
		{
			// Fetches the page once to fill in title, comment, LinkUrl and CheckXPath, then adds a
			// Page row and an initial change record. Network and parsing failures ask whether to
			// add the page anyway with whatever fields were filled so far.
			WebClient wc = new WebClient2();
			string url=null;
			byte[] responseBin=null;
			string title="";
			string comment="";
			string checkXPath="";
			string link="";

			bool hasError=false;
			try {
				url = txtUrl.Text;
				// Empty input returns before any request or row is made.
				if(url=="") return;
				Regex reg = new Regex("^(http:|https:|ftp:|file:)",RegexOptions.IgnoreCase);
				if(!reg.IsMatch(url)) url="http://"+url;

				// リンク先のタイトルを取得する
				responseBin = wc.DownloadData(url);
				// CheckType.getInstance is given the body and the response headers; the object it
				// returns supplies the encoding that decodes the body, and its type decides
				// whether the body is read as HTML or as a feed.
				CheckType ct = CheckType.getInstance(responseBin, wc.ResponseHeaders, null);
				string responseString=ct.getEncodeing().GetString(responseBin);
				if(ct is CheckTypeTextHtml) {
					HtmlDocument doc = new HtmlDocument();
					doc.LoadHtml(responseString);
					try {
						// Without a title element SelectSingleNode returns null, and the resulting
						// exception falls back to the URL as title.
						title = doc.DocumentNode.SelectSingleNode("//title").InnerText;
						title=Util.escapeHtml(title);
					} catch {
						title = url;
					}
					try {
						// Any missing piece on this path, no description meta or no content
						// attribute, leaves the comment empty.
						comment = doc.DocumentNode.SelectSingleNode("//meta[@name='description']").Attributes["content"].Value;
						comment=Util.escapeHtml(comment);
					} catch {
						comment = "";
					}
				} else if(ct is CheckTypeTextXml) {
					// フィードの場合は、フィードのタイトル、サブタイトル・リンク、全文を取得する。
					XmlDocument doc = new XmlDocument();
					// A null resolver stops the XML parser from fetching external DTDs or entities
					// named in the downloaded feed.
					doc.XmlResolver = null;
					doc.LoadXml(responseString);
					XmlElement doce = doc.DocumentElement;
					if(doce != null) {
						string prefix = null;
						XmlNode area = null;
						string xPath = null;
						Dictionary<string, string> namespaceSet = new Dictionary<string, string>();
						// Collects the namespace declarations on the root element only, keyed by
						// URI, so a URI declared twice keeps its last prefix; declarations on
						// inner elements are not seen.
						foreach(XmlAttribute att in doce.Attributes){
							if(att.Prefix=="xmlns") {
								namespaceSet[att.Value] = att.LocalName;
							}else if(att.Name=="xmlns") {
								// XPath 1.0 cannot match elements of a default namespace without a
								// prefix, so the default namespace is bound to this fixed prefix,
								// which is stripped again before an XPath is stored.
								namespaceSet[att.Value] = "xxxxxxx";
							}
						}
						XmlNamespaceManager nsm = new XmlNamespaceManager(doc.NameTable);
						foreach(string uri in namespaceSet.Keys){
							nsm.AddNamespace(namespaceSet[uri], uri);
						}
						// RSS 1.0 is recognised by its namespace URI, RSS 2.0 by a root element
						// named rss; for RSS 2.0 without that namespace the prefix is empty and
						// getTagName gives bare names.
						if(namespaceSet.ContainsKey("http://purl.org/rss/1.0/") || doce.LocalName == "rss") {
							// RSS1・2の場合
							if(namespaceSet.ContainsKey("http://purl.org/rss/1.0/")) {
								prefix = namespaceSet["http://purl.org/rss/1.0/"];
							}else{
								prefix = "";
							}
							// feed > titleを取得する
							xPath = "//"+getTagName(prefix, "channel") + "/" + getTagName(prefix, "title");
							area = doce.SelectSingleNode(xPath, nsm);
							if(area!=null) title=area.InnerXml;
							// feed > subtitleを取得する
							xPath = "//"+getTagName(prefix, "channel") + "/" + getTagName(prefix, "description");
							area = doce.SelectSingleNode(xPath, nsm);
							if(area!=null) comment=area.InnerXml;
							// feed > linkを取得する
							xPath = "//"+getTagName(prefix, "channel") + "/" + getTagName(prefix, "link");
							area = doce.SelectSingleNode(xPath, nsm);
							if(area!=null) link=area.InnerXml;
							// feed > entry > content or summary を取得する
							xPath = "//"+getTagName(prefix, "item")+"/"+getTagName(prefix, "title")+"|"+
								"//"+getTagName(prefix, "item")+"/"+getTagName(prefix, "description");
							area = doce.SelectSingleNode(xPath, nsm);
							// Set only when at least one item title or description exists. The
							// stored text drops the fixed prefix, e.g. the RSS 1.0 union becomes
							// //item/title|//item/description.
							if(area!=null) checkXPath=xPath.Replace("xxxxxxx:","");
						} else if(namespaceSet.ContainsKey("http://www.w3.org/2005/Atom")) {
							// Atomの場合
							prefix = namespaceSet["http://www.w3.org/2005/Atom"];
							// feed > titleを取得する
							xPath = "//"+getTagName(prefix, "feed") + "/" + getTagName(prefix, "title");
							area = doce.SelectSingleNode(xPath, nsm);
							if(area!=null) title=area.InnerXml;
							// feed > subtitleを取得する
							xPath = "//"+getTagName(prefix, "feed") + "/" + getTagName(prefix, "subtitle");
							area = doce.SelectSingleNode(xPath, nsm);
							if(area!=null) comment=area.InnerXml;
							// feed > linkを取得する
							xPath = "//"+getTagName(prefix, "feed") + "/" + getTagName(prefix, "link");
							// Takes the href of the first feed-level link whose type is absent or
							// text/html; a link without href throws inside the try and the loop
							// moves on to the next one.
							foreach(XmlNode n in doce.SelectNodes(xPath, nsm)){
								XmlNode node=n.SelectSingleNode("@type", nsm);
								if(node==null || node.Value=="text/html") {
									try{
										link=n.Attributes["href"].Value;
										break;
									}catch{}
								}
							}
							if(area!=null) comment=area.InnerXml;
							// feed > entry > content or summary を取得する
							xPath = "//"+getTagName(prefix, "entry")+"/"+getTagName(prefix, "title")+"|"+
								"//"+getTagName(prefix, "entry")+"/"+getTagName(prefix, "content");
							area = doce.SelectSingleNode(xPath, nsm);
							// Same rule as in the RSS branch, with entry title or content.
							if(area!=null) checkXPath=xPath.Replace("xxxxxxx:","");
						}
					}
				}
			} catch(WebException ex) {
				// A 401 response is not counted as an error: no message is shown and the page is
				// added with empty title, comment and checks.
				if(ex.Response is System.Net.HttpWebResponse) {
					System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)ex.Response;
					if(response.StatusCode!=System.Net.HttpStatusCode.Unauthorized) {
						string msg = ex.Message + "\n" + ex.StackTrace;
						Console.WriteLine(msg);
						MessageBox.Show(ex.Message, "かわがらす");
						hasError=true;
					}
				} else {
					string msg = ex.Message + "\n" + ex.StackTrace;
					Console.WriteLine(msg);
					MessageBox.Show(ex.Message, "かわがらす");
					hasError=true;
				}

			} catch(Exception ex) {
				string msg = ex.Message + "\n" + ex.StackTrace;
				Console.WriteLine(msg);
				// Any other failure, such as a malformed feed or URL, shows a generic
				// could-not-connect message.
				MessageBox.Show(url + " に接続できませんでした。","かわがらす");
				hasError=true;
			}
			// After an error the user decides; any answer but Yes adds nothing.
			if(hasError && MessageBox.Show("エラーがありましたが追加しますか？","かわがらす",MessageBoxButtons.YesNo)!=DialogResult.Yes) {
				return;
			}
			DSKS ds = dSKS;
			try {
				DSKS.PageRow page=ds.Page.NewPageRow();
				page.Url=url;
				page.Title=title;
				page.Comment=comment;
				page.CheckXPath=checkXPath;
				page.Group=DefaultGroup;
				page.LinkUrl=link;
				// A ConstraintException from AddPageRow is reported as the URL already being
				// registered, and txtUrl then keeps the typed text.
				ds.Page.AddPageRow(page);
				txtUrl.Clear();
			} catch(ConstraintException) {
				MessageBox.Show(url + "は既に登録されています。");
			}

			// 更新情報
			try {
				// The change record takes the current time as its update time; if adding it breaks
				// a constraint it is skipped without a message.
				ChangesDataSet.ChangedDataRow row = changesDataSet1.ChangedData.NewChangedDataRow();
				row.Url=url;
				row.UpdateDT=DateTime.Now;
				changesDataSet1.ChangedData.AddChangedDataRow(row);
			} catch(ConstraintException) {
			}
		}

		string getTagName(string prefix, string localName)
		{
			// An empty prefix gives the bare name, e.g. ("", "title") gives title and ("atom",
			// "title") gives atom:title.
			if(prefix == String.Empty) {
				return localName;
			} else {
				return prefix+":"+localName;
			}
		}

		/// <summary>
		/// 保存メニューを選択したとき
		/// </summary>
		void menuSave_Click(object sender, EventArgs e)
		{
			// EndEdit pushes a cell still being edited into its row before the check and the
			// write.
			dataGridView1.EndEdit();
			dSKS.AcceptChanges();
			// AcceptChanges runs before this check, so even when the check fails the dataset shows
			// no pending changes; pageDefChanged stays true and terminate still warns. The filter
			// finds pages with an authentication type but no user or stored password.
			DataRow[] errRows = dSKS.Page.Select("AUTHTYPE <> '' AND (USER = '' OR PASSWORDVALUE = '')");
			if(errRows.Length>0) {
				// Only the first offending page is named, by the value at COL_IDX_TITLE of its
				// DataRow.
				MessageBox.Show(string.Format("「{0}」\nで認証する場合はユーザ・パスワードを設定してください。",errRows[0][COL_IDX_TITLE]));
				return;
			}

			// 保存
			String basePath = getBaseDir();
			DirectoryInfo di = new DirectoryInfo(basePath);
			di.Create();
			// FileMode.Create overwrites pages.xml with schema and rows in the layout
			// readSavedPageData expects when loading.
			using (FileStream fs = new FileStream (basePath+"\\pages.xml", FileMode.Create)) {
				XmlSerializer serializer = new XmlSerializer(typeof(DSKS));
				serializer.Serialize(fs, dSKS);
			}
			pageDefChanged = false;
		}


		/// <summary>
		/// ウィンドウを閉じようとした時
		/// </summary>
		void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close only minimises, which MainForm_ClientSizeChanged turns into hiding to
			// the tray; closes for any other reason, such as a system shutdown, go to terminate.
			if(e.CloseReason == CloseReason.UserClosing){
				e.Cancel = true;
				WindowState = FormWindowState.Minimized;
			}else{
				terminate();
			}
		}

		/// <summary>
		/// ページ情報を保存したXMLファイルを読み込む
		/// </summary>
		string readSavedPageData(string path)
		{
			string ret = null;
			// FileMode.Open throws when the file is missing; MainForm_Shown calls this only after
			// checking Exists.
			using(StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open))) {
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(sr.ReadToEnd());
				// DataSet1＋XMLスキーマを文字列にする
				XmlSerializer serializer = new XmlSerializer(typeof(DSKS));
				StringWriter sw = new StringWriter();
				// Serializing the current dataset yields XML in the same layout as the saved file,
				// whose first child holds the schema the running code defines.
				serializer.Serialize(sw, dSKS);
				sw.Flush();
				string p = sw.ToString();
				XmlDocument prgDoc = new XmlDocument();
				prgDoc.LoadXml(p);
				// DocumentElementのFirstChildのInnerXmlを、DataSet1＋XMLスキーマに置き換える
				doc.DocumentElement.FirstChild.InnerXml=prgDoc.DocumentElement.FirstChild.InnerXml;
				// Only the schema child is copied from the current dataset and the saved rows are
				// kept as they are, so they are read back against the running code's schema rather
				// than the one stored in the file.
				ret = doc.OuterXml;
			}
			return ret;
		}

		/// <summary>
		/// 状態を保存したXMLファイルを読み込む
		/// </summary>
		string readSavedChangedData(string path)
		{
			string ret = null;
			using(StreamReader sr = new StreamReader(new FileStream(path, FileMode.Open))) {
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(sr.ReadToEnd());
				// DataSet1＋XMLスキーマを文字列にする
				XmlSerializer serializer = new XmlSerializer(typeof(ChangesDataSet));
				StringWriter sw = new StringWriter();
				serializer.Serialize(sw, changesDataSet1);
				sw.Flush();
				string p = sw.ToString();
				XmlDocument prgDoc = new XmlDocument();
				prgDoc.LoadXml(p);
				// DocumentElementのFirstChildのInnerXmlを、DataSet1＋XMLスキーマに置き換える
				doc.DocumentElement.FirstChild.InnerXml=prgDoc.DocumentElement.FirstChild.InnerXml;
				// Same splice for changes.xml, with the ChangesDataSet schema.
				ret = doc.OuterXml;
			}
			return ret;
		}


		/// <summary>
		/// 設定を復元する。
		/// </summary>
		void resetShownConfig()
		{
			string setting;
			// Empty or null stored values leave the control's designer default, e.g. 6 hours; the
			// fields further down are copied as stored.
			if((setting = global::kawagarasu.Properties.Settings.Default.CheckIntervalM)!=null && setting.Length!=0) {
				cmbIntervalM.Text=setting;
			}
			if((setting = global::kawagarasu.Properties.Settings.Default.CheckIntervalH)!=null && setting.Length!=0) {
				txtIntervalH.Text=setting;
			}
			if((setting = global::kawagarasu.Properties.Settings.Default.CharSize)!=null && setting.Length!=0) {
				txtCharSize.Text=setting;
			}
			if((setting = global::kawagarasu.Properties.Settings.Default.Encoding)!=null && setting.Length!=0) {
				cmbEncoding.Text=setting;
			}
			cbxIgnoreStrIsReg.Checked = global::kawagarasu.Properties.Settings.Default.IgnoreStrIsReg;
			cbxCheckContentLength.Checked = global::kawagarasu.Properties.Settings.Default.IsCheckContentLength;

			cbxFtpAscii.Checked = global::kawagarasu.Properties.Settings.Default.FtpAscii;
			cbxFtpPassive.Checked = global::kawagarasu.Properties.Settings.Default.FtpPassive;
			string ftpPass = null;
			// Stored passwords go through Util.TryDec; a value that does not decrypt is shown as
			// stored, so plain-text values are still accepted. SMTP and proxy passwords below
			// follow the same rule.
			if(!Util.TryDec(global::kawagarasu.Properties.Settings.Default.FtpPassword, out ftpPass)) {
				ftpPass = global::kawagarasu.Properties.Settings.Default.FtpPassword;
			}
			txtFtpPassword.Text=ftpPass;
			txtFtpPort.Text=global::kawagarasu.Properties.Settings.Default.FtpPort.ToString();
			txtFtpRemotePath.Text=global::kawagarasu.Properties.Settings.Default.FtpRemotePath;
			txtFtpServer.Text=global::kawagarasu.Properties.Settings.Default.FtpServer;
			txtFtpUser.Text=global::kawagarasu.Properties.Settings.Default.FtpUser;
			cbxFtpUse.Checked = global::kawagarasu.Properties.Settings.Default.IsFtpUse;

			string smtpPass;
			if(!Util.TryDec(global::kawagarasu.Properties.Settings.Default.SmtpPassword, out smtpPass)) {
				smtpPass = global::kawagarasu.Properties.Settings.Default.SmtpPassword;
			}
			txtSmtpServer.Text=global::kawagarasu.Properties.Settings.Default.SmtpServer;
			txtSmtpServerPort.Text=global::kawagarasu.Properties.Settings.Default.SmtpServerPort.ToString();
			txtFromAddress.Text=global::kawagarasu.Properties.Settings.Default.FromAddress;
			txtToAddress.Text=global::kawagarasu.Properties.Settings.Default.ToAddress;
			txtSubject.Text=global::kawagarasu.Properties.Settings.Default.Subject;
			cbxUseSmtpServerAuth.Checked = global::kawagarasu.Properties.Settings.Default.IsUseSmtpServerAuth;
			txtSmtpUser.Text=global::kawagarasu.Properties.Settings.Default.SmtpUser;
			txtSmtpPassword.Text=smtpPass;
			cbxSendMail.Checked = global::kawagarasu.Properties.Settings.Default.IsSendMail;
			cbxUseSSL.Checked = global::kawagarasu.Properties.Settings.Default.IsUseSSL;
			cbxAsHtmlMail.Checked = global::kawagarasu.Properties.Settings.Default.IsHtmlMail;

			cbxShowGroupLink.Checked = global::kawagarasu.Properties.Settings.Default.IsShowGroupLink;
			cbxCreateGroupHtml.Checked = global::kawagarasu.Properties.Settings.Default.IsCreateGroupHtml;
			txtAllPageHtml.Text=global::kawagarasu.Properties.Settings.Default.AllPageHtml;

			cmbTimeout.Text=global::kawagarasu.Properties.Settings.Default.Timeout;

			cbxNoWarnCheckNow.Checked = global::kawagarasu.Properties.Settings.Default.IsNoWarnCheckNow;
			cmbThreadCount.Text=global::kawagarasu.Properties.Settings.Default.ThreadCount.ToString();

			cbxOrderNew.Checked = global::kawagarasu.Properties.Settings.Default.IsOrderNew;
			txtUserAgent.Text=global::kawagarasu.Properties.Settings.Default.UserAgent;
			cbxSaveHistory.Checked=global::kawagarasu.Properties.Settings.Default.IsSaveHistory;
			txtHistoryMaxCount.Text=global::kawagarasu.Properties.Settings.Default.HistoryMaxCount;
			txtRetentionPeriod.Text=global::kawagarasu.Properties.Settings.Default.RetentionPeriod;
			cbxRewriteBaseUrl.Checked=global::kawagarasu.Properties.Settings.Default.IsRewriteBaseUrl;
			cbxAjustInterval.Checked = global::kawagarasu.Properties.Settings.Default.IsAjustInterval;
			txtAjustIntervalTo.Text=global::kawagarasu.Properties.Settings.Default.AjustIntervalTo.ToString();
			cbxAddAnchor.Checked=global::kawagarasu.Properties.Settings.Default.IsAddAnchor;
			cbxUseProxy.Checked = global::kawagarasu.Properties.Settings.Default.IsUseProxy;
			txtProxyAddress.Text=global::kawagarasu.Properties.Settings.Default.ProxyAddoress;
			txtProxyPort.Text=global::kawagarasu.Properties.Settings.Default.ProxyPort.ToString();
			txtProxyUser.Text=global::kawagarasu.Properties.Settings.Default.ProxyUser;
			string proxyPassword;
			if(!Util.TryDec(global::kawagarasu.Properties.Settings.Default.ProxyPassword, out proxyPassword)) {
				proxyPassword = global::kawagarasu.Properties.Settings.Default.ProxyPassword;
			}
			txtProxyPassword.Text=proxyPassword;

			// The proxy is applied from the stored settings, not from the controls just filled.
			doProxySetting();
		}

		/// <summary>
		/// タスクトレイのアイコンをクリック
		/// </summary>
		void notifyIcon1_Click(object sender, EventArgs e)
		{
			this.Visible = true;
			// The tray icon is hidden only when coming back from minimised; ShowInTaskbar is
			// restored in either case.
			if( WindowState == FormWindowState.Minimized ){
				WindowState = FormWindowState.Normal;
				// タスクトレイのアイコンを消す
				notifyIcon1.Visible = false;
			}
			// ウィンドウを最前面に持って来る
			this.Activate();
			// タスクバー上に元に戻す
			this.ShowInTaskbar = true;
		}

		/// <summary>
		/// ウィンドウのサイズが変更された
		/// </summary>
		void MainForm_ClientSizeChanged(object sender, EventArgs e)
		{
			// 最小化の場合
			if( WindowState == FormWindowState.Minimized ){
				// フォームを非表示にする
				this.Hide();
				// Minimising hides the form and leaves only the tray icon; the tray menu's show
				// item restores it through notifyIcon1_Click.
				notifyIcon1.Visible = true;
				// タスクバー上から消す
				this.ShowInTaskbar = false;
			}
		}
		/// <summary>
		/// 終了メニュー
		/// </summary>
		void menuQuit_Click(object sender, EventArgs e)
		{
			terminate();
		}

		/// <summary>
		/// タスクトレイメニュー＞終了
		/// </summary>
		void menuExit_Click(object sender, EventArgs e)
		{
			terminate();
		}

		void terminate()
		{
			// Asks only when page data has unsaved changes; answering Yes cancels the exit.
			if(dSKS.Page.DataSet.HasChanges() || dSKS.GroupDef.DataSet.HasChanges() || pageDefChanged) {
				if(MessageBox.Show("保存されていません。終了を取り止めますか？","かわがらす",MessageBoxButtons.YesNo)==DialogResult.Yes) {
					return;
				}
			}
			// 保存
			saveData();
			// 終了
			notifyIcon1.Visible = false;
			// saveData writes only changes.xml, so unsaved page edits are not written when the
			// user goes on to exit. Environment.Exit ends every thread, the checker included.
			System.Environment.Exit(0);
		}

		/// <summary>
		/// Validates the enabled FTP, mail and proxy groups, then copies every control into the
		/// application settings, saves them and applies the proxy at once. A failed check shows a
		/// message and stores nothing.
		/// </summary>
		void btnApply_Click(object sender, EventArgs e) {
			int ftpPort = 21;
			if(cbxFtpUse.Checked) {
				// Ports must parse as int and be 0 or more. When FTP is off its fields are not
				// checked and the port stays 21, which is what gets stored; mail and proxy do the
				// same with 25 and 8080.
				if(txtFtpServer.Text == string.Empty ||
					txtFtpUser.Text == string.Empty ||
					txtFtpPassword.Text == string.Empty ||
					txtFtpPort.Text == string.Empty ||
					!int.TryParse(txtFtpPort.Text, out ftpPort) || ftpPort <0
					|| txtFtpRemotePath.Text == string.Empty)
				{
					MessageBox.Show("FTPを使用する場合は、FTPに関する項目を全てを入力してください。");
					return;
				}
			}
			int smtpPort = 25;
			if(cbxSendMail.Checked) {
				if(txtSmtpServer.Text == string.Empty ||
					txtSmtpServerPort.Text == string.Empty ||
					txtFromAddress.Text == string.Empty ||
					txtToAddress.Text == string.Empty ||
					txtSubject.Text == string.Empty ||
					!int.TryParse(txtSmtpServerPort.Text, out smtpPort) || smtpPort <0
					|| (cbxUseSmtpServerAuth.Checked && (txtSmtpUser.Text == string.Empty || txtSmtpPassword.Text == string.Empty)))
				{
					MessageBox.Show("メール送信する場合は、関連項目を入力してください。");
					return;
				}
			}
			int proxyPort = 8080;
			if(cbxUseProxy.Checked) {
				if(txtProxyAddress.Text == string.Empty ||
					txtProxyPort.Text == string.Empty ||
					!int.TryParse(txtProxyPort.Text, out proxyPort) || proxyPort <0
					)
				{
					MessageBox.Show("プロキシを使用する場合は、関する項目を正しく入力してください。");
					return;
				}
			}
			global::kawagarasu.Properties.Settings.Default.IsFtpUse = cbxFtpUse.Checked;
			global::kawagarasu.Properties.Settings.Default.FtpAscii = cbxFtpAscii.Checked;
			global::kawagarasu.Properties.Settings.Default.FtpPassive = cbxFtpPassive.Checked;

			string ftpPass = null;
			// Passwords are stored as Util.TryEnc output when it succeeds, else as typed, which
			// the TryDec fallback in resetShownConfig reads back either way.
			if(!Util.TryEnc(txtFtpPassword.Text, out ftpPass)) {
				ftpPass = txtFtpPassword.Text;
			}
			global::kawagarasu.Properties.Settings.Default.FtpPassword=ftpPass;
			global::kawagarasu.Properties.Settings.Default.FtpPort=ftpPort;
			global::kawagarasu.Properties.Settings.Default.FtpRemotePath=txtFtpRemotePath.Text;
			global::kawagarasu.Properties.Settings.Default.FtpServer=txtFtpServer.Text;
			global::kawagarasu.Properties.Settings.Default.FtpUser=txtFtpUser.Text;

			string smtpPass = null;
			if(!Util.TryEnc(txtSmtpPassword.Text, out smtpPass)) {
				smtpPass = txtSmtpPassword.Text;
			}
			global::kawagarasu.Properties.Settings.Default.SmtpServer=txtSmtpServer.Text;
			global::kawagarasu.Properties.Settings.Default.SmtpServerPort=smtpPort;
			global::kawagarasu.Properties.Settings.Default.FromAddress=txtFromAddress.Text;
			global::kawagarasu.Properties.Settings.Default.ToAddress=txtToAddress.Text;
			global::kawagarasu.Properties.Settings.Default.Subject=txtSubject.Text;
			global::kawagarasu.Properties.Settings.Default.IsUseSmtpServerAuth = cbxUseSmtpServerAuth.Checked;
			global::kawagarasu.Properties.Settings.Default.SmtpUser=txtSmtpUser.Text;
			global::kawagarasu.Properties.Settings.Default.SmtpPassword=smtpPass;
			global::kawagarasu.Properties.Settings.Default.IsSendMail = cbxSendMail.Checked;
			global::kawagarasu.Properties.Settings.Default.IsUseSSL = cbxUseSSL.Checked;
			global::kawagarasu.Properties.Settings.Default.IsHtmlMail = cbxAsHtmlMail.Checked;

			global::kawagarasu.Properties.Settings.Default.IsUseProxy = cbxUseProxy.Checked;
			global::kawagarasu.Properties.Settings.Default.ProxyAddoress=txtProxyAddress.Text;
			global::kawagarasu.Properties.Settings.Default.ProxyPort=proxyPort;
			global::kawagarasu.Properties.Settings.Default.ProxyUser=txtProxyUser.Text;
			string proxyPass = null;
			if(!Util.TryEnc(txtProxyPassword.Text, out proxyPass)) {
				proxyPass = txtProxyPassword.Text;
			}
			global::kawagarasu.Properties.Settings.Default.ProxyPassword=proxyPass;

			global::kawagarasu.Properties.Settings.Default.CheckIntervalH=txtIntervalH.Text;
			global::kawagarasu.Properties.Settings.Default.CheckIntervalM=cmbIntervalM.Text;
			global::kawagarasu.Properties.Settings.Default.IgnoreStrIsReg = cbxIgnoreStrIsReg.Checked;
			global::kawagarasu.Properties.Settings.Default.IsCheckContentLength = cbxCheckContentLength.Checked;
			global::kawagarasu.Properties.Settings.Default.CharSize=txtCharSize.Text;
			global::kawagarasu.Properties.Settings.Default.Encoding=cmbEncoding.Text;
			global::kawagarasu.Properties.Settings.Default.IsShowGroupLink = cbxShowGroupLink.Checked;
			global::kawagarasu.Properties.Settings.Default.IsCreateGroupHtml = cbxCreateGroupHtml.Checked;
			global::kawagarasu.Properties.Settings.Default.AllPageHtml=txtAllPageHtml.Text;
			global::kawagarasu.Properties.Settings.Default.Timeout=cmbTimeout.Text;
			global::kawagarasu.Properties.Settings.Default.IsNoWarnCheckNow = cbxNoWarnCheckNow.Checked;

			global::kawagarasu.Properties.Settings.Default.IsOrderNew = cbxOrderNew.Checked;
			// cmbThreadCount lists 1 to 50; int.Parse throws on empty Text.
			global::kawagarasu.Properties.Settings.Default.ThreadCount=int.Parse(cmbThreadCount.Text);
			global::kawagarasu.Properties.Settings.Default.UserAgent=txtUserAgent.Text;
			global::kawagarasu.Properties.Settings.Default.IsSaveHistory=cbxSaveHistory.Checked;
			global::kawagarasu.Properties.Settings.Default.HistoryMaxCount=txtHistoryMaxCount.Text;
			global::kawagarasu.Properties.Settings.Default.RetentionPeriod=txtRetentionPeriod.Text;
			global::kawagarasu.Properties.Settings.Default.IsRewriteBaseUrl=cbxRewriteBaseUrl.Checked;
			global::kawagarasu.Properties.Settings.Default.IsAjustInterval = cbxAjustInterval.Checked;
			int i;
			// An unparsable multiplier keeps the stored AjustIntervalTo.
			if(int.TryParse(txtAjustIntervalTo.Text, out i)){
				global::kawagarasu.Properties.Settings.Default.AjustIntervalTo=i;
			}
			global::kawagarasu.Properties.Settings.Default.IsAddAnchor=cbxAddAnchor.Checked;

			btnConfigApply.Enabled = false;
			btnConfigCancel.Enabled = false;
			// The buttons are disabled before Save and the proxy reapplied after, so a new proxy
			// takes effect without a restart.
			global::kawagarasu.Properties.Settings.Default.Save();

			doProxySetting();
		}

		void doProxySetting() {
			// Sets the process-wide default proxy used by WebRequest-based requests, from the
			// stored settings.
			if(global::kawagarasu.Properties.Settings.Default.IsUseProxy) {
				System.Net.WebProxy proxySettings =
					new System.Net.WebProxy(global::kawagarasu.Properties.Settings.Default.ProxyAddoress,
					global::kawagarasu.Properties.Settings.Default.ProxyPort);

				// プロキシのユーザが設定されているならプロキシの資格を設定
				if(global::kawagarasu.Properties.Settings.Default.ProxyUser != String.Empty) {
					string proxyPassword;
					// If the stored proxy password does not decrypt, the text currently in
					// txtProxyPassword is used instead.
					if(!Util.TryDec(global::kawagarasu.Properties.Settings.Default.ProxyPassword, out proxyPassword)) {
						proxyPassword=txtProxyPassword.Text;
					}

					proxySettings.Credentials = new System.Net.NetworkCredential(
						global::kawagarasu.Properties.Settings.Default.ProxyUser,
						proxyPassword);
				}
				System.Net.GlobalProxySelection.Select=proxySettings;
			}else {
				// With the proxy off, the default proxy is set to null.
				System.Net.GlobalProxySelection.Select=null;
			}
		}

		void menuCheckNow_Click(object sender, EventArgs e)
		{
			int checkingIdx;
			// isRunning reports whether the checker thread is in the middle of a run and the index
			// it is at; that index is passed on to runNow.
			if(pageChecker.isRunning(out checkingIdx)) {
				MessageBox.Show("更新チェック中のため実行できません。", "かわがらす");
				return;
			}
			menuCheckNow.Enabled=false;
			// DoEvents lets the disabled menu repaint before the whole form is disabled for the
			// run.
			Application.DoEvents();
			this.Enabled=false;
			try {
				resetStep(dSKS.Page.Rows.Count, "更新チェック中");
				CheckResult result;
				// The check runs within this call; the list page is reloaded and its tab shown
				// unless the result is ConnectionError.
				pageChecker.runNow(true, out result, checkingIdx);
				if(result!=CheckResult.ConnectionError) {
					axWebBrowser1.Navigate(getHtmlPath());
					tabControl1.SelectTab("tabBrowser");
				}

			}finally {
				// finally re-enables the form and the menu even if the check throws.
				this.Enabled=true;
				menuCheckNow.Enabled=true;
				resetStep(0, null);
			}
		}
		void navigateHtml()
		{
			string path = getHtmlPath();
			FileInfo fi  = new FileInfo(path);
			if(fi.Exists) {
				axWebBrowser1.Navigate(path);
			}
		}

		void menuUpdateBrowser_Click(object sender, EventArgs e)
		{
			// Before anything has loaded LocationURL is empty, so the list page is navigated to
			// instead of refreshing an empty view.
			if(String.IsNullOrEmpty(axWebBrowser1.LocationURL)) {
				navigateHtml();
			} else {
				axWebBrowser1.Refresh();
			}
		}

		void menuShowPage_Click(object sender, EventArgs e)
		{
			// Opens the list file with its associated program through the shell.
			Process.Start(getHtmlPath());
		}

		void menuImportOPML_Click(object sender, EventArgs e)
		{
			openFileDialog1.Title="OPMLファイルを開く";
			if(openFileDialog1.ShowDialog()==DialogResult.OK) {
				// Only outlines directly under /opml/body are read, so outlines nested in folders
				// are not imported. Each needs htmlUrl and title, text becomes the comment, and
				// all go into the default group.
				using(FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open)) {
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.Load(fs);
					XmlAttribute htmlUrl=null;
					XmlAttribute title=null;
					XmlAttribute comment=null;
					int importCount=0;

					// DefaultGroup is looked up once for the whole import.
					string group=DefaultGroup;
					foreach(XmlNode n in doc.DocumentElement.SelectNodes("/opml/body/outline", new XmlNamespaceManager(doc.NameTable))) {
						htmlUrl=n.Attributes["htmlUrl"];
						title=n.Attributes["title"];
						comment=n.Attributes["text"];
						if(htmlUrl!=null && title!=null) {
							// An outline without a text attribute is added without a comment.
							if(addPageRow(htmlUrl.Value, title.Value, comment==null ? null : comment.Value, group)) {
								importCount++;
							}
						}
					}
					// The count leaves out outlines skipped for missing attributes and URLs
					// refused by addPageRow.
					MessageBox.Show(importCount + "件インポートしました。");
				}
			}
		}

		/// <summary>
		/// HTMLファイルインポートメニューが選択された時。
		/// </summary>
		void menuImportHtml_Click(object sender, EventArgs e)
		{
			openFileDialog1.Title="HTMLファイルを開く";
			if(openFileDialog1.ShowDialog()==DialogResult.OK) {
				HtmlDocument doc =  new HtmlDocument();
				string src=null;
				using(FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open)) {

					byte[] buff = new byte[fs.Length];
					fs.Read(buff, 0, buff.Length);
					// Util.getEncoding is given no header and chooses the encoding from the file's
					// bytes.
					Encoding encoding = Util.getEncoding(null,buff);
					src=encoding.GetString(buff);
					buff=null;
				}
				doc.LoadHtml(src);
				int importCount=0;
				HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//a") ?? new HtmlNodeCollection(doc.DocumentNode);
				string group=DefaultGroup;
				// Only absolute links with these schemes are imported, so relative hrefs are
				// skipped; the link text becomes the title.
				Regex reg = new Regex("^(http:|https:|ftp:|file:)",RegexOptions.IgnoreCase);
				// SelectNodes returns null when the document has no a elements; an empty collection
				// stands in for it.
				foreach(HtmlNode n in nodes){
					if(n.Attributes.Contains("href")) {
						string href = n.Attributes["href"].Value;
						if(reg.IsMatch(href) && addPageRow(href, n.InnerText, null, group)) {
							importCount++;
						}
					}
				}
				MessageBox.Show(importCount + "件インポートしました。");
			}
		}

		/// <summary>
		/// Adds one page to dSKS and reports whether it was accepted; a ConstraintException, which
		/// btnAdd_Click reports as an already registered URL, returns false without a message.
		/// Unlike btnAdd_Click no change record is created.
		/// </summary>
		bool addPageRow(string url, string title, string comment, string group)
		{
			DSKS.PageRow page=dSKS.Page.NewPageRow();
			page.Url=url;
			page.Title=Util.escapeHtml(title);
			// A comment equal to the title is stored empty, e.g. an OPML outline whose text and
			// title are both News.
			if(comment!=null && title==comment) {
				comment="";
			} else {
				comment=Util.escapeHtml(comment);
			}
			page.Comment=comment;
			page.Group=group;
			try {
				dSKS.Page.AddPageRow(page);
				return true;
			} catch(ConstraintException) {
			}
			return false;
		}

		void config_Changed(object sender, EventArgs e)
		{
			// Shared by every settings control, including the combo SelectedIndexChanged hooks
			// added in the constructor.
			btnConfigApply.Enabled = true;
			btnConfigCancel.Enabled = true;
		}

		void btnConfigCancel_Click(object sender, EventArgs e)
		{
			// Reloading from settings fires config_Changed again, so the buttons are disabled
			// after it.
			resetShownConfig();
			btnConfigApply.Enabled = false;
			btnConfigCancel.Enabled = false;
		}

		void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex -1 is the header row.
			if(e.RowIndex==-1) return;
			if(e.ColumnIndex==COL_IDX_URL) {
				DataGridView grid = (DataGridView)sender;
				// Only the URL column reacts; the URL is opened with its associated program.
				System.Diagnostics.Process.Start((string)grid.Rows[e.RowIndex].Cells[COL_IDX_URL].Value);
			}
		}

		/// <summary>
		/// 行削除
		/// </summary>
		void dataGridView1_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			// Only the change record and history go here; the Page row itself is removed by the
			// grid after this event.
			deleteRow((string)e.Row.Cells[COL_IDX_URL].Value);
		}

		void deleteRow(string url)
		{
			// Held while change rows and history files are removed and changes.xml rewritten;
			// menuClearUpdateDate_Click takes the same lock.
			lock(changesDataSet1.ChangedData.Rows.SyncRoot) {
				// 関連情報を削除
				DirectoryInfo di = getDataDir();
				// Single quotes are doubled for the filter syntax, e.g. a'b becomes 'a''b'; a null
				// URL is matched as the empty string.
				foreach(DataRow locdr in changesDataSet1.ChangedData.Select(string.Format("url='{0}'", (url ?? "").Replace("'", "''")))) {
					// レコード削除
					locdr.Delete();
					// 履歴削除
					string f = Util.toMd5(url) + ".html";
					// The history file is named by Util.toMd5 of the URL plus .html, inside the
					// data folder.
					string path = di.FullName+"\\"+f;
					System.IO.FileInfo fi = new System.IO.FileInfo(path);
					if(fi.Exists) {
						fi.Delete();
					}
				}
				// 保存
				saveData();
			}
		}

		void btnDel_Click(object sender, EventArgs e)
		{
			int delCount=0;
			// Only rows selected through the row header count; a selected cell alone deletes
			// nothing and leads to the message below.
			foreach(DataGridViewRow row in dataGridView1.SelectedRows) {
				string url = (string)row.Cells[COL_IDX_URL].Value;
				// Removing the bound item from the binding source deletes the Page row. deleteRow
				// then removes its change record and history file.
				pageBindingSource.Remove(row.DataBoundItem);
				deleteRow(url);
				delCount++;
			}
			if(delCount==0) {
				MessageBox.Show("削除するには表の左をクリックして行を選択する必要があります。");
			}
		}

		void axWebBrowser1_NewWindow3(object sender, DWebBrowserEvents2_NewWindow3Event e)
		{
			// Every new-window request from either embedded browser is cancelled; permitted URLs
			// open in the system's default handler instead.
			e.cancel = true;
			if(isOpenableUrl(e.bstrUrl)) {
				Process.Start(e.bstrUrl);
			}
		}

		/// <summary>
		/// 新しいウィンドウで開くURLとして扱えるかを返す
		/// </summary>
		bool isOpenableUrl(string url)
		{
			Uri uri;
			// Only absolute URLs are considered, and http, https and ftp always pass.
			if(String.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return false;
			if(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp) return true;
			// 登録済みのページのURLならば開く
			string escaped = url.Replace("'", "''");
			// Any other scheme, such as file, passes only when the exact URL is stored as some
			// page's Url or LinkUrl.
			return dSKS.Page.Select(String.Format("url='{0}' OR LinkUrl='{0}'", escaped)).Length > 0;
		}

		void axWebBrowser1_StatusTextChange(object sender, DWebBrowserEvents2_StatusTextChangeEvent e)
		{
			toolStripStatusLabel1.Text = e.text;
		}

		void txtUrl_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData must equal Enter alone, so Shift+Enter or Ctrl+Enter do not add.
			if(e.KeyData == Keys.Enter) {
				btnAdd_Click(null, null);
			}
		}

		void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			// The Password column shows a mask; when editing starts it is replaced by the
			// decrypted PasswordValue, or emptied when there is none. A value that does not
			// decrypt is shown as stored.
			if(e.ColumnIndex == COL_IDX_PASSWORD) {
				object o = ((DataGridView)sender).Rows[e.RowIndex].Cells[COL_IDX_PASSWORD_VALUE].Value;
					if(o==DBNull.Value || o.ToString()==String.Empty) {
						((DataGridView)sender).Rows[e.RowIndex].Cells[COL_IDX_PASSWORD].Value="";
						return;
					}

					string pass = null;
					if(!Util.TryDec((string)o, out pass)) {
						pass = (string)o;
					}
					((DataGridView)sender).Rows[e.RowIndex].Cells[COL_IDX_PASSWORD].Value=pass;
			}
		}

		void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// On leaving the cell the typed text is stored through Util.TryEnc into the hidden
			// PasswordValue and the visible cell becomes eight asterisks; an empty entry clears
			// both. menuSave_Click checks PasswordValue, not this cell.
			if(e.ColumnIndex==COL_IDX_PASSWORD) {
				object o = dataGridView1.Rows[e.RowIndex].Cells[COL_IDX_PASSWORD].Value;
				if(o==DBNull.Value || o==null || o.ToString()==String.Empty) {
					dataGridView1.Rows[e.RowIndex].Cells[COL_IDX_PASSWORD_VALUE].Value="";
					dataGridView1.Rows[e.RowIndex].Cells[COL_IDX_PASSWORD].Value="";
					return;
				}
				string pass = null;
				if(!Util.TryEnc((string)o, out pass)) {
					pass = (string)o;
				}
				dataGridView1.Rows[e.RowIndex].Cells[COL_IDX_PASSWORD_VALUE].Value=pass;
				dataGridView1.Rows[e.RowIndex].Cells[COL_IDX_PASSWORD].Value="********";
			}
		}

		void menuEditGroup_Click(object sender, EventArgs e)
		{
			GroupEditForm group = new GroupEditForm(dSKS, AllPageHtml);
			if(group.ShowDialog() == DialogResult.OK) {
				string defaultGroup = DefaultGroup;
				// Pages left with an empty or null group after the dialog are moved to the first
				// group in no order.
				foreach(DataRow row in dSKS.Page.Select("Group = '' OR Group is null")) {
					row[COL_IDX_GROUP]=defaultGroup;
				}
				// Tells the checker through checkPageSetting that groups changed.
				isPageGroupSettingUpdated=true;
			}
		}

		void menuSupport_Click(object sender, EventArgs e)
		{
			Process.Start("http://www.support-site.example/");
		}

		void menuVersion_Click(object sender, EventArgs e)
		{
			// Shows the version of the executing assembly.
			MessageBox.Show(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
		}

		void menuClearUpdateDate_Click(object sender, EventArgs e)
		{
			// For every change record: drops it if its URL is no longer a page, otherwise only
			// nulls its check fields; the history file goes in both cases and changes.xml is
			// rewritten.
			lock(changesDataSet1.ChangedData.Rows.SyncRoot) {
				DirectoryInfo di = getDataDir();
				foreach(DataRow dr in changesDataSet1.ChangedData.Select("")) {
					ChangesDataSet.ChangedDataRow cddr = (ChangesDataSet.ChangedDataRow)dr;
					string url = cddr.Url;
					bool isDelete = true;
					// The loop only tests whether any page row matches; finding one keeps the
					// record.
					foreach(DSKS.PageRow page in dSKS.Page.Select(String.Format("url='{0}'", (url ?? "").Replace("'", "''")))) {
						isDelete = false;
						break;
					}
					if(isDelete) {
						// 削除されたリンクならレコード削除
						cddr.Delete();
					} else {
						// 削除されたリンクでないならば更新チェック関連の情報だけを削除
						cddr.SetContentLengthNull();
						cddr.SetDiffNull();
						cddr.SetNextCheckLongNull();
						cddr.SetCheckDatetimeNull();
						cddr.SetContentLengthNull();
						cddr.SetNoUpdateCountNull();
					}

					// 履歴削除
					string f = Util.toMd5(url) + ".html";
					string path = di.FullName+"\\"+f;
					System.IO.FileInfo fi = new System.IO.FileInfo(path);
					if(fi.Exists) {
						fi.Delete();
					}
				}
				// 保存
				saveData();
			}
		}

		void menuCopyToClipboard_Click(object sender, EventArgs e)
		{
			// Builds tab-separated text: a header line from CopyDataName, then one line per grid
			// row in CopyDataIndex order.
			StringBuilder sb = new StringBuilder();
			bool first = true;
			foreach(string n in CopyDataName) {
				if(first) first = false;
				else sb.Append('\t');
				sb.Append(n);
			}
			sb.AppendLine();
			foreach(DataGridViewRow row in dataGridView1.Rows) {
				first = true;
				foreach(int colIdx in CopyDataIndex) {
					object val = row.Cells[colIdx].Value;
					// Null cells become empty fields; DBNull also prints as an empty string
					// through ToString.
					if(val==null) {
						val="";
					}
					if(first) first = false;
					else sb.Append('\t');
					string s = val.ToString();
					// Values with CRLF are quoted with inner quotes doubled, e.g. a"b CRLF c
					// becomes "a""b CRLF c", which TextFieldParser reads back as one field when
					// pasting.
					if(s.Contains("\r\n")) {
						s = "\"" + s.Replace("\"","\"\"") + "\"";
					}
					sb.Append(s);
				}
				sb.AppendLine();
			}
			Clipboard.SetDataObject(sb.ToString());
		}

		void menuPasteFromClipboard_Click(object sender, EventArgs e)
		{
			// Replaces editable fields of existing pages from tab-separated clipboard text and
			// never adds or removes pages. Every line is parsed and checked before any page
			// changes, so a paste refused by these checks leaves the data as it was.
			try {
				bool first=true;
				Microsoft.VisualBasic.FileIO.TextFieldParser parser =
					new Microsoft.VisualBasic.FileIO.TextFieldParser(new StringReader(Clipboard.GetText()));
				parser.Delimiters = new string[]{"\t"};
				parser.TextFieldType=Microsoft.VisualBasic.FileIO.FieldType.Delimited;
				Dictionary<string, object[]> pastedRows = new Dictionary<string, object[]>();
				while(!parser.EndOfData) {
					string[] rows = parser.ReadFields();
					if(first) {
						first=false;
						// The first line is skipped as a header only when its first field is
						// exactly the first CopyDataName entry.
						if(rows[0]==CopyDataName[0]) continue;
					}
					// Each line must have exactly as many fields as CopyDataName, 14.
					if(rows.Length!=CopyDataName.Length) {
						MessageBox.Show(parser.LineNumber+"行目の項目数が合いません。");
						return;
					}
					DSKS.PageRow[] prs =
						(DSKS.PageRow[])dSKS.Page.Select(String.Format("url='{0}'", (rows[0] ?? "").Replace("'", "''")));
					if(prs.Length==0) {
						MessageBox.Show(rows[0] + " のデータが存在しません。");
						return;
					}
					// Keyed by URL, so a URL repeated in the clipboard keeps its last line and
					// counts once.
					pastedRows[rows[0]] = new object[]{rows, prs[0]};
				}
				// The distinct URLs must match the grid's row count, e.g. pasting 9 lines while 10
				// pages are shown is refused.
				if(dataGridView1.Rows.Count != pastedRows.Count) {
					MessageBox.Show("データ件数が合いません。");
					return;
				}
				Dictionary<string, string> groupNames = new Dictionary<string, string>();
				foreach(DSKS.GroupDefRow group in dSKS.GroupDef.Rows) {
					groupNames[group.GroupName]=group.GroupName;
				}
				Dictionary<string, string> authTypeNames = new Dictionary<string, string>();
				foreach(string authType in AuthType.Items) {
					authTypeNames[authType]=authType;
				}
				foreach(string url in pastedRows.Keys) {
					object[] data = pastedRows[url];
					string[] row = (string[])data[0];
					DSKS.PageRow page = (DSKS.PageRow)data[1];
					// A group or auth type not in the current lists leaves the page's value
					// unchanged; the other fields are overwritten as given.
					if(groupNames.ContainsKey(row[COL_IDX_GROUP])) {
						page.Group=row[COL_IDX_GROUP];
					}
					page.Title=row[COL_IDX_TITLE];
					page.Comment=row[COL_IDX_COMMENT];
					page.LinkUrl=row[COL_IDX_LINK_URL];
					page.CheckXPath=row[COL_IDX_CHECK_XPATH];
					page.CheckExcludeXPath=row[COL_IDX_CHECK_EXCLUDE_XPATH];
					page.CheckRangeStart=row[COL_IDX_CHECK_START];
					page.CheckRangeEnd=row[COL_IDX_CHECK_END];
					page.CheckIngore=row[COL_IDX_IGNORE];
					if(authTypeNames.ContainsKey(row[COL_IDX_AUTH_TYPE])) {
						page.AuthType=row[COL_IDX_AUTH_TYPE];
					}
					page.User=row[COL_IDX_USER];
					// Field 12 holds the PasswordValue copied out by menuCopyToClipboard_Click, so
					// it is written back to PasswordValue as is.
					page.PasswordValue=row[COL_IDX_PASSWORD];
					// CharSet sits at field position 13, not at its grid column 14, so its
					// position is looked up in CopyDataIndex.
					page.CharSet=row[Array.IndexOf(CopyDataIndex, COL_IDX_CHARSET)];
				}
				MessageBox.Show("貼り付けました。");
			} catch(Exception ex) {
				Console.WriteLine(ex.Message+"\r\n"+ex.StackTrace);
				MessageBox.Show("貼り付けに失敗しました。"+ex.Message);
			}
		}

		void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Picked up by the checker through checkPageSetting.
			isPageGroupSettingUpdated = true;
			// AcceptChanges after each edit clears the DataSet's change tracking. pageDefChanged
			// is what terminate then relies on to spot unsaved edits.
			// Mono resets the grid's rows on AcceptChanges, so it runs once the edit is over,
			// without telling the grid, which would go back to the first column.
			BeginInvoke(new MethodInvoker(delegate { pageBindingSource.RaiseListChangedEvents = false; dSKS.AcceptChanges(); pageBindingSource.RaiseListChangedEvents = true; }));
			pageDefChanged = true;
		}

		/// <summary>
		/// Handling the event, even with an empty body, stops the grid from showing its default
		/// error dialog for bad cell values.
		/// </summary>
		void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		void menuShowLog_Click(object sender, EventArgs e)
		{
			// One log window is reused until disposed, and refilled from the checker's log on
			// every opening.
			if(logForm == null || logForm.IsDisposed) {
				logForm = new LogForm();
			}
			logForm.setup(pageChecker.checkLog);
			logForm.Show();
		}

		void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if(dataGridView1.SelectedRows.Count>0) {
				string url = dataGridView1.SelectedRows[0].Cells[COL_IDX_URL].Value.ToString();
				// The row comes from a copy of the Page table, so diffTest gets a row outside
				// dSKS.
				DSKS.PageRow[] prs = (DSKS.PageRow[])dSKS.Page.Copy().Select(String.Format("url = '{0}'", url.Replace("'", "''")));
				if(prs.Length == 1) {
					// diffTest returns null on failure.
					string t=pageChecker.diffTest(prs[0]);
					if(t==null) {
						MessageBox.Show("失敗","かわがらす");
						return;
					}
					if(testForm == null || testForm.IsDisposed) {
						testForm = new TestForm();
					}
					StringReader sr = new StringReader(t);
					StringBuilder sb = new StringBuilder();
					string line;
					// Lines that are empty or hold only spaces and tabs are dropped before
					// display.
					Regex reg = new Regex("^[ \\t]*$");
					while((line = sr.ReadLine()) != null) {
						if(!reg.IsMatch(line)) {
							sb.AppendLine(line);
						}
					}
					testForm.setText(sb.ToString());
					testForm.Show();
				}
			}
		}

		void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			toolStripMenuItem1.Enabled=dataGridView1.SelectedRows.Count>0;
			menuShowInXPathBrowser.Enabled=toolStripMenuItem1.Enabled;
			bool hisdir = false;
			// The history folder item is enabled only when history saving is on and a folder named
			// by Util.toMd5 of the selected URL exists in the data folder.
			if(IsSaveHistory && dataGridView1.SelectedRows.Count>0) {
				string url = dataGridView1.SelectedRows[0].Cells[COL_IDX_URL].Value.ToString();
				hisdir=new DirectoryInfo(getDataDir()+"\\"+Util.toMd5(url)).Exists;
			}
			menuOpenHistoryFolder.Enabled=hisdir;
		}

		void menuShowInXPathBrowser_Click(object sender, EventArgs e)
		{
			if(dataGridView1.SelectedRows.Count>0) {
				txtXPathAbsolute.Clear();
				txtXPathRelative.Clear();
				txtXPath.Clear();
				string url = dataGridView1.SelectedRows[0].Cells[COL_IDX_URL].Value.ToString();
				DSKS.PageRow[] prs = (DSKS.PageRow[])dSKS.Page.Copy().Select(String.Format("url = '{0}'", url.Replace("'", "''")));
				if(prs.Length == 1) {
					// Remembered so btnUpdateXPath_Click can write the XPath back into this row.
					lastSelectedRow=dataGridView1.SelectedRows[0];
					webBrowserXPath.Navigate(prs[0].Url);
					tabControl1.SelectTab("tabXPath");
				}
			}
		}
		void webBrowserXPath_DocumentComplete(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			// A new document means the outlined element is gone, so its saved style is dropped
			// rather than restored.
			oldSelectedElement = null;
			oldBorderColor=null;
			oldBorderStyle=null;
			btnSelectUpper.Enabled=false;
		}
		void btnSelect_Click(object sender, EventArgs e)
		{
			try {
				HTMLDocument doc = (HTMLDocument)webBrowserXPath.Document;
				if(doc == null) return;

				// The element is the parent of the current text selection; any failure is only
				// written to the console.
				IHTMLSelectionObject sel = ((DispHTMLDocument)doc).selection;
				IHTMLTxtRange range = (IHTMLTxtRange)sel.createRange();
				IHTMLElement el = range.parentElement();
				IHTMLDOMNode node = (IHTMLDOMNode)el;
				showXPath(node, el);

			} catch(Exception ex) {
				Console.WriteLine(ex.Message);
			}
		}
		void btnSelectUpper_Click(object sender, EventArgs e)
		{
			if(oldSelectedElement != null) {
				// At the root parentElement is null, and showXPath then clears the fields.
				IHTMLElement el = oldSelectedElement.parentElement;
				IHTMLDOMNode node = (IHTMLDOMNode)el;
				showXPath(node, el);
			}
		}

		void showXPath(IHTMLDOMNode node, IHTMLElement el)
		{
			if(oldSelectedElement != null) {
				try {
					// The previous element's border is restored first; a failure there is only
					// logged.
					oldSelectedElement.style.borderColor=oldBorderColor;
					oldSelectedElement.style.borderStyle=oldBorderStyle;
				} catch(Exception ex) {
					Console.WriteLine(ex.Message);
				}
			}
			if(node==null || el==null) {
				txtXPathAbsolute.Clear();
				txtXPathRelative.Clear();
				oldSelectedElement = null;
				oldBorderColor=null;
				oldBorderStyle=null;
				btnSelectUpper.Enabled=false;
				return;
			}
			// The current border is saved before the red outline below overwrites it.
			oldBorderColor=el.style.borderColor;
			oldBorderStyle=el.style.borderStyle;
			oldSelectedElement = el;
			List<string> xpath = new List<string>();
			// findParent fills the list from the root down, e.g. html, body, div[2], p, which is
			// joined to /html/body/div[2]/p.
			findParent(node, xpath);
			StringBuilder sb = new StringBuilder();
			foreach(string s in xpath){
				sb.Append('/');
				sb.Append(s);
			}
			txtXPathAbsolute.Text=sb.ToString();
			IHTMLAttributeCollection atts = (IHTMLAttributeCollection)node.attributes;
			object key = "id";
			IHTMLDOMAttribute id = (IHTMLDOMAttribute)atts.item(ref key);
			key = "class";
			IHTMLDOMAttribute clazz = (IHTMLDOMAttribute)atts.item(ref key);
			// An id is preferred over a class, e.g. <div id="main" class="x"> gives
			// //div[@id="main"]; with neither the relative field is cleared.
			if(id!=null && id.nodeValue!=null) {
				txtXPathRelative.Text = "//"+node.nodeName.ToLower()+"[@id=\""+id.nodeValue+"\"]";
			}else if(clazz!=null && clazz.nodeValue!=null) {
				txtXPathRelative.Text = "//"+node.nodeName.ToLower()+"[@class=\""+clazz.nodeValue+"\"]";
			}else {
				txtXPathRelative.Clear();
			}
			if(sourceForm==null || sourceForm.IsDisposed) {
				sourceForm = new SourceForm();
			}
			// The element's HTML is also shown in the source window, which is reused unless
			// disposed.
			sourceForm.setText(el.outerHTML);
			sourceForm.Show();

			el.style.borderColor="red";
			el.style.borderStyle="solid";
			btnSelectUpper.Enabled=true;

		}

		void findParent(IHTMLDOMNode child, List<string> xpath)
		{
			IHTMLDOMNode parent = child.parentNode;
			// Stops at the node without a parent, the document itself, so the path starts at its
			// root element.
			if(parent==null) {
				return;
			}

			string nodeName = child.nodeName;
			int index = 1;
			// XPath positions are 1-based and count only earlier siblings with the same node name.
			// An only such sibling gets no index, e.g. the third div among its siblings gives
			// "div[3]" and the first of several "div[1]".
			IHTMLDOMNode n = child;
			while((n=n.previousSibling)!=null) {
				if(nodeName==n.nodeName){
					index++;
				}
			}
			// When no earlier sibling shares the name, the later siblings are scanned; n ends null
			// only if none of them shares it either, and then no index is written.
			for(n=child.nextSibling; index==1 && n!=null && nodeName!=n.nodeName; n=n.nextSibling) {}
			if(index == 1 && n == null) {
				xpath.Insert(0, child.nodeName.ToLower());
			} else {
				xpath.Insert(0, child.nodeName.ToLower()+"["+index+"]");
			}
			findParent(parent, xpath);
		}

		void menuShowSourceCode_Click(object sender, EventArgs e)
		{
			try {
				HTMLDocument doc = (HTMLDocument)webBrowserXPath.Document;
				if(doc == null) return;

				IHTMLSelectionObject sel = ((DispHTMLDocument)doc).selection;
				IHTMLTxtRange range = (IHTMLTxtRange)sel.createRange();
				IHTMLElement el = range.parentElement();
				if(sourceForm==null || sourceForm.IsDisposed) {
					sourceForm = new SourceForm();
				}
				HtmlDocument html = new HtmlDocument();
				html.OptionOutputAsXml=true;
				html.LoadHtml(el.outerHTML);
				sourceForm.setText(html.DocumentNode.WriteContentTo());
				sourceForm.Show();

			} catch(Exception ex) {
				Console.WriteLine(ex.Message);
			}

		}

		void btnAddXPath_Click(object sender, EventArgs e)
		{
			string xpath=null;
			// Both add buttons share this handler; the button name picks the source field.
			if(((Button)sender).Name == "btnAddAbsolute") {
				xpath=txtXPathAbsolute.Text;
			} else {
				xpath=txtXPathRelative.Text;
			}
			xpath=xpath.Trim();
			if(xpath!= string.Empty) {
				string path = txtXPath.Text.Trim();
				if(path == String.Empty) {
					path = xpath;
				} else {
					// Paths are joined as an XPath union, e.g. adding //div[@id="a"] to
					// /html/body/p gives /html/body/p|//div[@id="a"].
					path = path + "|" + xpath;
				}
				txtXPath.Text=path;
			}
		}

		void btnUpdateXPath_Click(object sender, EventArgs e)
		{
			// Index is -1 once the row has left the grid, e.g. after deletion, and nothing is
			// written then.
			if(lastSelectedRow!=null && lastSelectedRow.Index!=-1) {
				// Setting the cell value raises CellValueChanged like an edit, so the page
				// definitions are marked as changed.
				lastSelectedRow.Cells[COL_IDX_CHECK_XPATH].Value=txtXPath.Text;
				tabControl1.SelectTab("tabPage");
			}
		}

		void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Commits the cell at once, so a choice in a combo cell reaches the row and raises
			// CellValueChanged without leaving the cell.
			dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		void menuOpenHistoryFolder_Click(object sender, EventArgs e)
		{
			if(dataGridView1.SelectedRows.Count>0) {
				string url = dataGridView1.SelectedRows[0].Cells[COL_IDX_URL].Value.ToString();
				// Opens the page's history folder through the shell.
				Process.Start(getDataDir()+"\\"+Util.toMd5(url));
			}
		}

		void menuSuspend_Click(object sender, EventArgs e)
		{
			if(pageChecker!=null) {
				bool isSuspended;
				// Toggles the checker's isSuspended flag; the tray and main menu items get the
				// same text, naming the action the next click performs.
				if(!pageChecker.isSuspended) {
					menuSuspend.Text="更新を再開する";
					menuSuspend2.Text="更新を再開する";
					isSuspended=true;
				}else {
					menuSuspend.Text="更新を一時停止する";
					menuSuspend2.Text="更新を一時停止する";
					isSuspended=false;
				}
				pageChecker.isSuspended=isSuspended;
			}
		}

		void menuSearch_Click(object sender, EventArgs e)
		{
			// Only one search window exists at a time, owned by this form.
			if(searchForm ==null || searchForm.IsDisposed) {
				searchForm = new SearchForm();
				searchForm.Show(this);
			} else {
				searchForm.Focus();
			}
		}

		/// <summary>
		/// Called by the search window. Selects the next row whose cell in colIdx contains text, or
		/// matches it as a regex, and returns a status message. Starts at the row of the first
		/// selected cell and skips that row unless the search conditions changed. When the first
		/// pass finds nothing, mode 0 restarts from the other end silently, mode 1 asks first, and
		/// any other mode does not restart.
		/// </summary>
		public string search(int colIdx, string text, bool forward, int mode, bool reg, bool ignci, bool searchConditionChanged)
		{
			if(dataGridView1.Rows.Count==0) return "";
			DataGridViewRow startRow;
			if(dataGridView1.SelectedCells.Count>0) {
				startRow=dataGridView1.SelectedCells[0].OwningRow;
			} else {
				startRow=dataGridView1.Rows[0];
			}
			if(startRow==null || startRow.Index==-1) return "";

			int rowCount=dataGridView1.Rows.Count;
			int add = forward?+1:-1;
			Regex r = null;
			try {
				// An invalid pattern is reported and the search ends with an empty status.
				r = reg?new Regex(text, ignci?RegexOptions.IgnoreCase:RegexOptions.None):null;
			} catch(ArgumentException ex) {
				MessageBox.Show("正規表現が不正です。"+ex.Message);
				return "";
			}
			int srcRowIdx = startRow.Index;
			for(int idx=0; idx<2;idx++) {
				int i = srcRowIdx;
				while(forward?i<rowCount:i>-1) {
					if(searchConditionChanged || startRow.Index!=i) {
						object oValue = dataGridView1.Rows[i].Cells[colIdx].Value;
						if(oValue!=null && oValue!=DBNull.Value) {
							// Cell values are cast to string, so colIdx must name a text column.
							string value = (string)oValue;
							if((reg && r.IsMatch(value)) ||
								(!reg && !ignci && value.IndexOf(text)!=-1) ||
								(!reg && ignci &&  value.IndexOf(text, StringComparison.InvariantCultureIgnoreCase)!=-1))
							{
								foreach(DataGridViewRow r2 in dataGridView1.SelectedRows) {
									r2.Selected=false;
								}
								dataGridView1.Rows[i].Selected=true;
								// CurrentCell moves to column 0 so the grid scrolls to the match.
								dataGridView1.CurrentCell=dataGridView1.Rows[i].Cells[0];
								return "見つかりました。";
							}
						}
					}
					i+=add;
				}
				if(idx==0){
					if(mode!=1 || MessageBox.Show(forward?"先頭から検索しますか？":"末尾から検索しますか", "", MessageBoxButtons.YesNo) != DialogResult.Yes){
						if(mode!=0)continue;
					}
					srcRowIdx=(forward?0:rowCount-1);
				}
			}
			return "見つかりませんでした。";
		}

		void txtUrl_DragDrop(object sender, DragEventArgs e)
		{
			// Dropped text becomes the URL and is added at once, with the same checks and prompts
			// as the add button.
			string url = (string)e.Data.GetData(DataFormats.Text);
			txtUrl.Text=url;
			btnAdd_Click(null, null);
		}

		void txtUrl_DragEnter(object sender, DragEventArgs e)
		{
			// Only drags carrying text are accepted.
			if(e.Data.GetDataPresent(DataFormats.Text)) {
				e.Effect = DragDropEffects.All;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}
	}
}
