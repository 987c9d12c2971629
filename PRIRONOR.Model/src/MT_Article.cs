/*
 * Carries one article: its ids, titles, author and source, link, inputer, three custom columns,
 * keywords, hit count, summary, times, flags, body, state and picture title. It also holds a page
 * address and a picture path that no constructor sets. A long constructor fills every other stored
 * field, while a short one sets only the id and title and leaves the rest at their defaults.
 */
using System;
namespace PRIRONOR.Model
{
	public class MT_Article
	{
		public MT_Article()
		{}
        /// <summary>
        /// Takes twenty-three positional arguments. createTime comes before updateTime in the
        /// parameter list, and several neighbours share the string or bool type, so a reordered
        /// call compiles and stores values in the wrong fields.
        /// </summary>
        public MT_Article(int articleID, int channelID, int classID, string title, string subTitle, string author, string copyFrom, string linkUrl, string inputer,
            string cusCol1, string keyWord, int hits, string articleInstr, DateTime createTime, DateTime updateTime, bool onTop, bool elite, string content, 
            bool isPic, string cusCol2, string cusCol3, int stateNow, string picTitle)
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
        /// Sets only the id and title. Other numbers stay 0, flags false, strings null and both
        /// times DateTime.MinValue, so callers must not treat those as real values.
        /// </summary>
        public MT_Article(int articleID, string title)
        {
            this._articleID = articleID;
            this._title = title;
        }
		protected int _articleID;
		protected int _channelID;
		protected int _classID;
		protected string _title;
		protected string _subTitle;
		protected string _author;
		protected string _copyFrom;
		protected string _linkUrl;
		protected string _inputer;
		protected string _cusCol1;
		protected string _keyWord;
		protected int _hits;
		protected string _articleInstr;
		protected DateTime _updateTime;
		protected DateTime _createTime;
		/// <summary>
		/// onTop and elite are independent flags, so both can be true at once.
		/// </summary>
		protected bool _onTop;
		protected bool _elite;
		protected string _content;
		protected bool _isPic;
		protected string _cusCol2;
		protected string _cusCol3;
		protected int _stateNow;
		protected string _picTitle;

        /// <summary>
        /// ArticleUrl and PicPath are set by neither constructor; they stay null unless assigned
        /// through their properties.
        /// </summary>
        private string _ArticleUrl;
        private string _picPath;
        public string PicPath 
        {
            get { return _picPath; }
            set { _picPath = value; }
        }
        public string ArticleUrl
        {
            get { return _ArticleUrl; }
            set { _ArticleUrl = value; }
        }

		public int articleID
		{
			set{ _articleID = value;}
			get{return _articleID;}
		}
		public int channelID
		{
			set{ _channelID = value;}
			get{return _channelID;}
		}
		public int classID
		{
			set{ _classID = value;}
			get{return _classID;}
		}
		public string title
		{
			set{ _title = value;}
			get{return _title;}
		}
		public string subTitle
		{
			set{ _subTitle = value;}
			get{return _subTitle;}
		}
		public string author
		{
			set{ _author = value;}
			get{return _author;}
		}
		public string copyFrom
		{
			set{ _copyFrom = value;}
			get{return _copyFrom;}
		}
		public string linkUrl
		{
			set{ _linkUrl = value;}
			get{return _linkUrl;}
		}
		public string inputer
		{
			set{ _inputer = value;}
			get{return _inputer;}
		}
		public string cusCol1
		{
			set{ _cusCol1 = value;}
			get{return _cusCol1;}
		}
		public string keyWord
		{
			set{ _keyWord = value;}
			get{return _keyWord;}
		}
		/// <summary>
		/// hits is an int with no bounds check, so the setter stores any value, including a
		/// negative one.
		/// </summary>
		public int hits
		{
			set{ _hits = value;}
			get{return _hits;}
		}
		public string articleInstr
		{
			set{ _articleInstr = value;}
			get{return _articleInstr;}
		}
		public DateTime updateTime
		{
			set{ _updateTime = value;}
			get{return _updateTime;}
		}
		public DateTime createTime
		{
			set{ _createTime = value;}
			get{return _createTime;}
		}
		public bool onTop
		{
			set{ _onTop = value;}
			get{return _onTop;}
		}
		public bool elite
		{
			set{ _elite = value;}
			get{return _elite;}
		}
		public string content
		{
			set{ _content = value;}
			get{return _content;}
		}
		/// <summary>
		/// isPic is separate from picTitle and PicPath, so setting one does not change the others.
		/// </summary>
		public bool isPic
		{
			set{ _isPic = value;}
			get{return _isPic;}
		}
		public string cusCol2
		{
			set{ _cusCol2 = value;}
			get{return _cusCol2;}
		}
		public string cusCol3
		{
			set{ _cusCol3 = value;}
			get{return _cusCol3;}
		}
		/// <summary>
		/// stateNow is a bare int code, and this class gives its values no meaning.
		/// </summary>
		public int stateNow
		{
			set{ _stateNow = value;}
			get{return _stateNow;}
		}
		public string picTitle
		{
			set{ _picTitle = value;}
			get{return _picTitle;}
		}
	}
}
