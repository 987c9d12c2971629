using System;
namespace DalvoDor.Model
{
	/// <summary>
	/// 实体类MT_Article 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class MT_Article
	{
        #region Model
        /// <summary>
        /// articleID
        /// </summary>
        public int articleID
        {
            set { _articleID = value; }
        }
        /// <summary>
        /// channelID
        /// </summary>
        public int channelID
        {
            set { _channelID = value; }
        }
        /// <summary>
        /// classID
        /// </summary>
        public int classID
        {
            set { _classID = value; }
        }
        /// <summary>
        /// title
        /// </summary>
        public string title
        {
            set { _title = value; }
        }
        /// <summary>
        /// sub_title
        /// </summary>
        public string subTitle
        {
            set { _subTitle = value; }
        }
        /// <summary>
        /// author
        /// </summary>
        public string author
        {
            set { _author = value; }
        }
        /// <summary>
        /// copy_from
        /// </summary>
        public string copyFrom
        {
            set { _copyFrom = value; }
        }
        /// <summary>
        /// link_url
        /// </summary>
        public string linkUrl
        {
            set { _linkUrl = value; }
        }
        /// <summary>
        /// inputer
        /// </summary>
        public string inputer
        {
            set { _inputer = value; }
        }
        /// <summary>
        /// cus_col1
        /// </summary>
        public string cusCol1
        {
            set { _cusCol1 = value; }
        }
        /// <summary>
        /// key_word
        /// </summary>
        public string keyWord
        {
            set { _keyWord = value; }
        }
        /// <summary>
        /// hits
        /// </summary>
        public int hits
        {
            set { _hits = value; }
        }
        /// <summary>
        /// article_instr
        /// </summary>
        public string articleInstr
        {
            set { _articleInstr = value; }
        }
        /// <summary>
        /// update_time
        /// </summary>
        public DateTime updateTime
        {
            set { _updateTime = value; }
        }
        /// <summary>
        /// create_time
        /// </summary>
        public DateTime createTime
        {
            set { _createTime = value; }
        }
        /// <summary>
        /// onTop
        /// </summary>
        public bool onTop
        {
            set { _onTop = value; }
        }
        /// <summary>
        /// elite
        /// </summary>
        public bool elite
        {
            set { _elite = value; }
        }
        /// <summary>
        /// content
        /// </summary>
        public string content
        {
            set { _content = value; }
        }
        /// <summary>
        /// isPic
        /// </summary>
        public bool isPic
        {
            set { _isPic = value; }
        }
        /// <summary>
        /// cus_col2
        /// </summary>
        public string cusCol2
        {
            set { _cusCol2 = value; }
        }
        /// <summary>
        /// cus_col3
        /// </summary>
        public string cusCol3
        {
            set { _cusCol3 = value; }
        }
        /// <summary>
        /// state_now
        /// </summary>
        public int stateNow
        {
            set { _stateNow = value; }
        }
        /// <summary>
        /// picTitle
        /// </summary>
        public string picTitle
        {
            set { _picTitle = value; }
        }
        public string PicPath
        {
            set { picPath = value; }
        }

        public string ArticleUrl
        {
            set { articleUrl = value; }
        }

        public int Webconfig
        {
            set { this._webconfig = value; }
        }

        #endregion Model
        #region 构造函数
        public MT_Article()
		{}
        public MT_Article(int articleID, int channelID, int classID, string title, string subTitle, string author, string copyFrom, string linkUrl, string inputer, string cusCol1, string keyWord, int hits, string articleInstr, DateTime createTime, DateTime updateTime, bool onTop, bool elite, string content, bool isPic, string cusCol2, string cusCol3, int stateNow, string picTitle)
        {
            this._articleID = articleID;
            this._channelID = channelID;
            this._classID = classID;
            this._title = title;
            this._subTitle = subTitle;
            this._author = author;
            this._copyFrom = copyFrom;
            this._linkUrl = linkUrl;
            this._inputer = inputer;
            this._cusCol1 = cusCol1;
            this._keyWord = keyWord;
            this._hits = hits;
            this._articleInstr = articleInstr;
            this._updateTime = updateTime;
            this._createTime = createTime;
            this._onTop = onTop;
            this._elite = elite;
            this._content = content;
            this._isPic = isPic;
            this._cusCol2 = cusCol2;
            this._cusCol3 = cusCol3;
            this._stateNow = stateNow;
            this._picTitle = picTitle;
        }
		/// <summary>
		/// 构造一个实体对象
		/// </summary>
        public MT_Article(int articleID,string  title)
		{
			this._articleID = articleID;
			this._title = title;
		}
		
		#endregion 构造函数
        #region 成员
        /// <summary>
        /// articleID
        /// </summary>
        protected int _articleID;
        /// <summary>
        /// channelID
        /// </summary>
        protected int _channelID;
        /// <summary>
        /// classID
        /// </summary>
        protected int _classID;
        /// <summary>
        /// title
        /// </summary>
        protected string _title;
        /// <summary>
        /// sub_title
        /// </summary>
        protected string _subTitle;
        /// <summary>
        /// author
        /// </summary>
        protected string _author;
        /// <summary>
        /// copy_from
        /// </summary>
        protected string _copyFrom;
        /// <summary>
        /// link_url
        /// </summary>
        protected string _linkUrl;
        /// <summary>
        /// inputer
        /// </summary>
        protected string _inputer;
        /// <summary>
        /// cus_col1
        /// </summary>
        protected string _cusCol1;
        /// <summary>
        /// key_word
        /// </summary>
        protected string _keyWord;
        /// <summary>
        /// hits
        /// </summary>
        protected int _hits;
        /// <summary>
        /// article_instr
        /// </summary>
        protected string _articleInstr;
        /// <summary>
        /// update_time
        /// </summary>
        protected DateTime _updateTime;
        /// <summary>
        /// create_time
        /// </summary>
        protected DateTime _createTime;
        /// <summary>
        /// onTop
        /// </summary>
        protected bool _onTop;
        /// <summary>
        /// elite
        /// </summary>
        protected bool _elite;
        /// <summary>
        /// content
        /// </summary>
        protected string _content;
        /// <summary>
        /// isPic
        /// </summary>
        protected bool _isPic;
        /// <summary>
        /// cus_col2
        /// </summary>
        protected string _cusCol2;
        /// <summary>
        /// cus_col3
        /// </summary>
        protected string _cusCol3;
        /// <summary>
        /// state_now
        /// </summary>
        protected int _stateNow;
        /// <summary>
        /// picTitle
        /// </summary>
        protected string _picTitle;
        private string picPath;
        private string articleUrl;
        private int _webconfig;
        #endregion
	}
}
