namespace kawagarasu.Properties
{
	/// <summary>
	/// ユーザ設定。既定値は画面の初期値に合わせてある。
	/// </summary>
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default {
			get {
				return defaultInstance;
			}
		}

		/// <summary>
		/// Monoは読んだだけの既定値を空で保存するため、全ての値を設定し直してから保存する。
		/// </summary>
		public override void Save()
		{
			lock(this) {
				foreach(global::System.Configuration.SettingsProperty property in Properties) {
					this[property.Name] = this[property.Name];
				}
				base.Save();
			}
		}

		/// <summary>
		/// チェックスレッドと画面から同時に使われる。MonoのSynchronizedは排他しないためここで排他する。
		/// </summary>
		public override object this[string propertyName] {
			get {
				lock(this) {
					return base[propertyName];
				}
			}
			set {
				lock(this) {
					base[propertyName] = value;
				}
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsUpgraded {
			get {
				return ((bool)(this["IsUpgraded"]));
			}
			set {
				this["IsUpgraded"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IgnoreStrIsReg {
			get {
				return ((bool)(this["IgnoreStrIsReg"]));
			}
			set {
				this["IgnoreStrIsReg"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsCheckContentLength {
			get {
				return ((bool)(this["IsCheckContentLength"]));
			}
			set {
				this["IsCheckContentLength"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool FtpAscii {
			get {
				return ((bool)(this["FtpAscii"]));
			}
			set {
				this["FtpAscii"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool FtpPassive {
			get {
				return ((bool)(this["FtpPassive"]));
			}
			set {
				this["FtpPassive"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsFtpUse {
			get {
				return ((bool)(this["IsFtpUse"]));
			}
			set {
				this["IsFtpUse"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsUseSmtpServerAuth {
			get {
				return ((bool)(this["IsUseSmtpServerAuth"]));
			}
			set {
				this["IsUseSmtpServerAuth"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsSendMail {
			get {
				return ((bool)(this["IsSendMail"]));
			}
			set {
				this["IsSendMail"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsUseSSL {
			get {
				return ((bool)(this["IsUseSSL"]));
			}
			set {
				this["IsUseSSL"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsHtmlMail {
			get {
				return ((bool)(this["IsHtmlMail"]));
			}
			set {
				this["IsHtmlMail"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsShowGroupLink {
			get {
				return ((bool)(this["IsShowGroupLink"]));
			}
			set {
				this["IsShowGroupLink"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsCreateGroupHtml {
			get {
				return ((bool)(this["IsCreateGroupHtml"]));
			}
			set {
				this["IsCreateGroupHtml"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsNoWarnCheckNow {
			get {
				return ((bool)(this["IsNoWarnCheckNow"]));
			}
			set {
				this["IsNoWarnCheckNow"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsOrderNew {
			get {
				return ((bool)(this["IsOrderNew"]));
			}
			set {
				this["IsOrderNew"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsSaveHistory {
			get {
				return ((bool)(this["IsSaveHistory"]));
			}
			set {
				this["IsSaveHistory"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsRewriteBaseUrl {
			get {
				return ((bool)(this["IsRewriteBaseUrl"]));
			}
			set {
				this["IsRewriteBaseUrl"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsAjustInterval {
			get {
				return ((bool)(this["IsAjustInterval"]));
			}
			set {
				this["IsAjustInterval"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool IsAddAnchor {
			get {
				return ((bool)(this["IsAddAnchor"]));
			}
			set {
				this["IsAddAnchor"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool IsUseProxy {
			get {
				return ((bool)(this["IsUseProxy"]));
			}
			set {
				this["IsUseProxy"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool SearchUp {
			get {
				return ((bool)(this["SearchUp"]));
			}
			set {
				this["SearchUp"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool SearchIgnoreCase {
			get {
				return ((bool)(this["SearchIgnoreCase"]));
			}
			set {
				this["SearchIgnoreCase"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool SearchRegx {
			get {
				return ((bool)(this["SearchRegx"]));
			}
			set {
				this["SearchRegx"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("21")]
		public int FtpPort {
			get {
				return ((int)(this["FtpPort"]));
			}
			set {
				this["FtpPort"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("25")]
		public int SmtpServerPort {
			get {
				return ((int)(this["SmtpServerPort"]));
			}
			set {
				this["SmtpServerPort"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("5")]
		public int ThreadCount {
			get {
				return ((int)(this["ThreadCount"]));
			}
			set {
				this["ThreadCount"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("10")]
		public int AjustIntervalTo {
			get {
				return ((int)(this["AjustIntervalTo"]));
			}
			set {
				this["AjustIntervalTo"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("8080")]
		public int ProxyPort {
			get {
				return ((int)(this["ProxyPort"]));
			}
			set {
				this["ProxyPort"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("0")]
		public int SearchMode {
			get {
				return ((int)(this["SearchMode"]));
			}
			set {
				this["SearchMode"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("6")]
		public string CheckIntervalH {
			get {
				return ((string)(this["CheckIntervalH"]));
			}
			set {
				this["CheckIntervalH"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("00")]
		public string CheckIntervalM {
			get {
				return ((string)(this["CheckIntervalM"]));
			}
			set {
				this["CheckIntervalM"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("400")]
		public string CharSize {
			get {
				return ((string)(this["CharSize"]));
			}
			set {
				this["CharSize"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("UTF-8")]
		public string Encoding {
			get {
				return ((string)(this["Encoding"]));
			}
			set {
				this["Encoding"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string FtpPassword {
			get {
				return ((string)(this["FtpPassword"]));
			}
			set {
				this["FtpPassword"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string FtpRemotePath {
			get {
				return ((string)(this["FtpRemotePath"]));
			}
			set {
				this["FtpRemotePath"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string FtpServer {
			get {
				return ((string)(this["FtpServer"]));
			}
			set {
				this["FtpServer"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string FtpUser {
			get {
				return ((string)(this["FtpUser"]));
			}
			set {
				this["FtpUser"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SmtpServer {
			get {
				return ((string)(this["SmtpServer"]));
			}
			set {
				this["SmtpServer"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string FromAddress {
			get {
				return ((string)(this["FromAddress"]));
			}
			set {
				this["FromAddress"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string ToAddress {
			get {
				return ((string)(this["ToAddress"]));
			}
			set {
				this["ToAddress"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string Subject {
			get {
				return ((string)(this["Subject"]));
			}
			set {
				this["Subject"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SmtpUser {
			get {
				return ((string)(this["SmtpUser"]));
			}
			set {
				this["SmtpUser"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SmtpPassword {
			get {
				return ((string)(this["SmtpPassword"]));
			}
			set {
				this["SmtpPassword"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("index.html")]
		public string AllPageHtml {
			get {
				return ((string)(this["AllPageHtml"]));
			}
			set {
				this["AllPageHtml"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("10")]
		public string Timeout {
			get {
				return ((string)(this["Timeout"]));
			}
			set {
				this["Timeout"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; Trident/5.0)")]
		public string UserAgent {
			get {
				return ((string)(this["UserAgent"]));
			}
			set {
				this["UserAgent"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string HistoryMaxCount {
			get {
				return ((string)(this["HistoryMaxCount"]));
			}
			set {
				this["HistoryMaxCount"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string RetentionPeriod {
			get {
				return ((string)(this["RetentionPeriod"]));
			}
			set {
				this["RetentionPeriod"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string ProxyAddoress {
			get {
				return ((string)(this["ProxyAddoress"]));
			}
			set {
				this["ProxyAddoress"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string ProxyUser {
			get {
				return ((string)(this["ProxyUser"]));
			}
			set {
				this["ProxyUser"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string ProxyPassword {
			get {
				return ((string)(this["ProxyPassword"]));
			}
			set {
				this["ProxyPassword"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string SearchText {
			get {
				return ((string)(this["SearchText"]));
			}
			set {
				this["SearchText"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("URL")]
		public string SearchType {
			get {
				return ((string)(this["SearchType"]));
			}
			set {
				this["SearchType"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string LastCheckTime {
			get {
				return ((string)(this["LastCheckTime"]));
			}
			set {
				this["LastCheckTime"] = value;
			}
		}
	}
}
