/*
 * Carries one set of site and company settings as plain properties over protected backing fields,
 * with no checks or conversions on get or set. It can be filled with the parameterless constructor
 * plus setters, or in one step with the long constructor, which takes every value except Webid in
 * a fixed positional order. The fields are protected, so a subclass can change them without going
 * through the properties.
 */
namespace DalvoDor.Model
{
	/// <summary>
	/// 实体类Config 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class Config
	{
        #region Model
        /// <summary>
        /// Webid
        /// </summary>
        public int Webid
        {
            // Webid is the only property backed by a private field and the only one the full
            // constructor leaves alone, so it stays 0 unless this setter is called.
            get { return _webid; }
            set { _webid = value; }
        }
        /// <summary>
        /// 网站名称简写
        /// </summary>
        public string WebName
        {
            get { return _webName; }
            set { _webName = value; }
        }
        /// <summary>
        /// 网站地址
        /// </summary>
        public string WebUrl
        {
            get { return _webUrl; }
            set { _webUrl = value; }
        }
        /// <summary>
        /// 系统安装目录
        /// </summary>
        public string WebInstallDir
        {
            get { return _webInstallDir; }
            set { _webInstallDir = value; }
        }
        /// <summary>
        /// 网站管理员名称
        /// </summary>
        public string WebAdminName
        {
            get { return _webAdminName; }
            set { _webAdminName = value; }
        }
        /// <summary>
        /// 管理员电子邮件
        /// </summary>
        public string WebAdminEmail
        {
            get { return _webAdminEmail; }
            set { _webAdminEmail = value; }
        }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }
        /// <summary>
        /// 单位电话
        /// </summary>
        public string CompanyTel
        {
            get { return _companyTel; }
            set { _companyTel = value; }
        }
        /// <summary>
        /// 单位地址
        /// </summary>
        public string CompanyAddr
        {
            get { return _companyAddr; }
            set { _companyAddr = value; }
        }
        /// <summary>
        /// 邮政编码
        /// </summary>
        public string CompanyPost
        {
            get { return _companyPost; }
            set { _companyPost = value; }
        }
        /// <summary>
        /// 银行账户
        /// </summary>
        public string CompanyBankNo
        {
            get { return _companyBankNo; }
            set { _companyBankNo = value; }
        }
        /// <summary>
        /// 开户银行名称
        /// </summary>
        public string CompanyBankName
        {
            get { return _companyBankName; }
            set { _companyBankName = value; }
        }
        /// <summary>
        /// 网站版权
        /// </summary>
        public string WebCopyRight
        {
            get { return _webCopyRight; }
            set { _webCopyRight = value; }
        }
        /// <summary>
        /// 网站状态(1-开启，2-维护)
        /// </summary>
        public int WebOpen
        {
            // Stored as a plain int with no range check, so any value is accepted and returned as
            // it was set, not only the two listed.
            get { return _webOpen; }
            set { _webOpen = value; }
        }
        /// <summary>
        /// 关闭维护说明
        /// </summary>
        public string WebCloseDes
        {
            get { return _webCloseDes; }
            set { _webCloseDes = value; }
        }
        /// <summary>
        /// 单位传真
        /// </summary>
        public string CompanyFax
        {
            get { return _companyFax; }
            set { _companyFax = value; }
        }
        /// <summary>
        /// QQ and the three properties after it are backed by the last four protected fields, which
        /// the constructor fills from its last four arguments in the same order.
        /// </summary>
        public string QQ
        {
            get { return _qq; }
            set { _qq = value; }
        }
        /// <summary>
        /// moneyper keeps its lower-case name as it stands, and like the other int properties it
        /// reads 0 until it is set.
        /// </summary>
        public int moneyper
        {
            get { return _moneyper; }
            set { _moneyper = value; }
        }
        public string emailsmtp
        {
            get { return _emailsmtp; }
            set { _emailsmtp = value; }
        }
        /// <summary>
        /// The getter returns the stored string unchanged, and nothing in this class encodes or
        /// checks it.
        /// </summary>
        public string emailpwd
        {
            get { return _emailpwd; }
            set { _emailpwd = value; }
        }
        #endregion Model

        #region 构造函数
        /// <summary>
        /// Leaves every string field null and the three int fields, including the one behind Webid,
        /// at 0 until setters are called.
        /// </summary>
        public Config()
		{}
        /// <summary>
        /// The arguments are positional and most of them are strings, so swapping two neighbours,
        /// for example companyTel and companyAddr, still compiles and puts the values in the wrong
        /// fields. Webid is not a parameter, so an object built here has Webid 0.
        /// </summary>
        public Config(string webName, string webUrl, string webInstallDir, string webAdminName, string webAdminEmail, string companyName, string companyTel, string companyAddr, string companyPost, string companyBankNo, string companyBankName, string webCopyRight, int webOpen, string webCloseDes, string companyFax, string qq, int moneyper, string emailsmtp, string emailpwd)
        {
            // Fields are assigned directly, not through the properties, so logic added to a setter
            // later would not run for objects built by this constructor.
            this._webName = webName;
            this._webUrl = webUrl;
            this._webInstallDir = webInstallDir;
            this._webAdminName = webAdminName;
            this._webAdminEmail = webAdminEmail;
            this._companyName = companyName;
            this._companyTel = companyTel;
            this._companyAddr = companyAddr;
            this._companyPost = companyPost;
            this._companyBankNo = companyBankNo;
            this._companyBankName = companyBankName;
            this._webCopyRight = webCopyRight;
            this._webOpen = webOpen;
            this._webCloseDes = webCloseDes;
            this._companyFax = companyFax;
            this._qq = qq;
            this._moneyper = moneyper;
            this._emailsmtp = emailsmtp;
            this._emailpwd = emailpwd;
        }
		#endregion 构造函数
        
        #region 成员
        /// <summary>
        /// 网站名称简写
        /// </summary>
        protected string _webName;
        /// <summary>
        /// 网站地址
        /// </summary>
        protected string _webUrl;
        /// <summary>
        /// 系统安装目录
        /// </summary>
        protected string _webInstallDir;
        /// <summary>
        /// 网站管理员名称
        /// </summary>
        protected string _webAdminName;
        /// <summary>
        /// 管理员电子邮件
        /// </summary>
        protected string _webAdminEmail;
        /// <summary>
        /// 单位名称
        /// </summary>
        protected string _companyName;
        /// <summary>
        /// 单位电话
        /// </summary>
        protected string _companyTel;
        /// <summary>
        /// 单位地址
        /// </summary>
        protected string _companyAddr;
        /// <summary>
        /// 邮政编码
        /// </summary>
        protected string _companyPost;
        /// <summary>
        /// 银行账户
        /// </summary>
        protected string _companyBankNo;
        /// <summary>
        /// 开户银行名称
        /// </summary>
        protected string _companyBankName;
        /// <summary>
        /// 网站版权
        /// </summary>
        protected string _webCopyRight;
        /// <summary>
        /// 网站状态(1-开启，2-维护)
        /// </summary>
        protected int _webOpen;
        /// <summary>
        /// 关闭维护说明
        /// </summary>
        protected string _webCloseDes;
        /// <summary>
        /// 单位传真
        /// </summary>
        protected string _companyFax;
        /// <summary>
        /// Inside this class these four fields are written only by the full constructor and by
        /// their own properties.
        /// </summary>
        protected string _qq;
        protected int _moneyper;
        protected string _emailsmtp;
        protected string _emailpwd;
        /// <summary>
        /// Private, unlike the other fields, so a subclass can reach the id only through the Webid
        /// property.
        /// </summary>
        private int _webid;

        #endregion 成员

	}
}
