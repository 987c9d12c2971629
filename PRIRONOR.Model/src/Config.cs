namespace PRIRONOR.Model
{
	public class Config
	{
		public Config()
		{}

        /// <summary>
        /// Arguments are positional and mostly strings, so their order must match this list
        /// exactly. For example, companyFax and qq come after webCloseDes rather than beside the
        /// other company fields, and a misplaced string still compiles.
        /// </summary>
        public Config( string webName, string webUrl, string webInstallDir, string webAdminName, string webAdminEmail,
            string companyName, string companyTel, string companyAddr, string companyPost, string companyBankNo, 
            string companyBankName, string webCopyRight, int webOpen, string webCloseDes, string companyFax, string qq,
            int moneyper, string emailsmtp, string emailpwd)
		{
			 
			_webName= webName;
			_webUrl= webUrl;
			_webInstallDir= webInstallDir;
			_webAdminName= webAdminName;
			_webAdminEmail= webAdminEmail;
			_companyName= companyName;
			_companyTel= companyTel;
			_companyAddr= companyAddr;
			_companyPost= companyPost;
			_companyBankNo= companyBankNo;
			_companyBankName= companyBankName;
			_webCopyRight= webCopyRight;
			_webOpen= webOpen;
			_webCloseDes= webCloseDes;
			_companyFax= companyFax;
			_qq = qq;
			_moneyper= moneyper;
			_emailsmtp= emailsmtp;
			_emailpwd= emailpwd;
		}

		#region Model
		protected string _webName;
		protected string _webUrl;
		protected string _webInstallDir;
		protected string _webAdminName;
		protected string _webAdminEmail;
		protected string _companyName;
		protected string _companyTel;
		protected string _companyAddr;
		protected string _companyPost;
		protected string _companyBankNo;
		protected string _companyBankName;
		protected string _webCopyRight;
		/// <summary>
		/// webOpen is an int, not a bool. This class gives its values no meaning and does no range
		/// check, so readers see whatever the caller stored.
		/// </summary>
		protected int _webOpen;
		protected string _webCloseDes;
		protected string _companyFax;
		protected string _qq;
		protected int _moneyper;
		protected string _emailsmtp;
		protected string _emailpwd;

 
		public string WebName
		{
			set{ _webName=value;}
			get{return _webName;}
		}
		public string WebUrl
		{
			set{ _webUrl=value;}
			get{return _webUrl;}
		}
		public string WebInstallDir
		{
			set{ _webInstallDir=value;}
			get{return _webInstallDir;}
		}
		public string WebAdminName
		{
			set{ _webAdminName=value;}
			get{return _webAdminName;}
		}
		public string WebAdminEmail
		{
			set{ _webAdminEmail=value;}
			get{return _webAdminEmail;}
		}
		public string CompanyName
		{
			set{ _companyName=value;}
			get{return _companyName;}
		}
		public string CompanyTel
		{
			set{ _companyTel=value;}
			get{return _companyTel;}
		}
		public string CompanyAddr
		{
			set{ _companyAddr=value;}
			get{return _companyAddr;}
		}
		public string CompanyPost
		{
			set{ _companyPost=value;}
			get{return _companyPost;}
		}
		public string CompanyBankNo
		{
			set{ _companyBankNo=value;}
			get{return _companyBankNo;}
		}
		public string CompanyBankName
		{
			set{ _companyBankName=value;}
			get{return _companyBankName;}
		}
		public string WebCopyRight
		{
			set{ _webCopyRight=value;}
			get{return _webCopyRight;}
		}
		public int WebOpen
		{
			set{ _webOpen=value;}
			get{return _webOpen;}
		}
		public string WebCloseDes
		{
			set{ _webCloseDes=value;}
			get{return _webCloseDes;}
		}
		public string CompanyFax
		{
			set{ _companyFax=value;}
			get{return _companyFax;}
		}
		public string QQ
		{
			set{ _qq=value;}
			get{return _qq;}
		}
		/// <summary>
		/// moneyper, emailsmtp and emailpwd keep the field's lower-case names, unlike the other
		/// properties, so callers must use that exact casing.
		/// </summary>
		public int moneyper
		{
			set{ _moneyper=value;}
			get{return _moneyper;}
		}
		public string emailsmtp
		{
			set{ _emailsmtp=value;}
			get{return _emailsmtp;}
		}
		public string emailpwd
		{
			set{ _emailpwd=value;}
			get{return _emailpwd;}
		}
		#endregion Model

	}
}
