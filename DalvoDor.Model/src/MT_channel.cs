/*
 * Holds one channel record, and [Serializable] lets field-based serialization copy every field,
 * the private _webconfig included. Four constructors differ in whether they take an ID and a link
 * URL. None of them sets _picUrl or _channelUnits; those and _webconfig are filled only through
 * their write-only properties. The id property is the only member with a getter, so it is the one
 * value other code can read back.
 */
using System;


namespace DalvoDor.Model
{
    /// <summary>
    /// MT_channel.
    /// </summary>
    [Serializable]
    public class MT_channel
    {
        protected int _id;
        protected string _channelName;
        protected string _channelShortNam;
        protected int _channelType;
        protected bool _isOpen;
        protected string _linkUrl;
        protected string _channelNote;
        protected string _picUrl;
        protected string _channelDir;
        protected string _channelUnits;
        protected string _channelDefTemp;
        protected string _channelLstTemp;
        protected string _channelCntTemp;
        private int _webconfig;

        public MT_channel()
        { }
        #region Model

        /// <summary>
        /// Takes ten parameters starting with an int ID, and leaves _linkUrl null. The int first
        /// parameter is what separates it from the ten-parameter overload that starts with
        /// channelName.
        /// </summary>
        public MT_channel(
        int iD,
        string channelName,
        string channelShortNam,
        int channelType,
        bool isOpen,
        string channelNote,
        string channelDir,
        string channelDefTemp,
        string channelLstTemp,
        string channelCntTemp
        )
        {
            this._id = iD;
            this._channelName = channelName;
            this._channelShortNam = channelShortNam;
            this._channelType = channelType;
            this._isOpen = isOpen;
            this._channelNote = channelNote;
            this._channelDir = channelDir;
            this._channelDefTemp = channelDefTemp;
            this._channelLstTemp = channelLstTemp;
            this._channelCntTemp = channelCntTemp;

        }
        /// <summary>
        /// Same as the first constructor plus linkUrl, placed between channelDir and
        /// channelDefTemp. Callers of these string-heavy overloads must keep that order, because
        /// swapping two string arguments still compiles.
        /// </summary>
        public MT_channel(
        int iD,
        string channelName,
        string channelShortNam,
        int channelType,
        bool isOpen,
        string channelNote,
        string channelDir,
        string linkUrl,
        string channelDefTemp,
        string channelLstTemp,
        string channelCntTemp

            )
        {
            this._id = iD;
            this._channelName = channelName;
            this._channelShortNam = channelShortNam;
            this._channelType = channelType;
            this._isOpen = isOpen;
            this._channelNote = channelNote;
            this._channelDir = channelDir;
            // Goes through the linkUrl setter, which stores into _linkUrl, so the result is the
            // same as assigning the field directly.
            this.linkUrl = linkUrl;
            this._channelDefTemp = channelDefTemp;
            this._channelLstTemp = channelLstTemp;
            this._channelCntTemp = channelCntTemp;
        }
        /// <summary>
        /// Takes no ID and no link URL, so _linkUrl is left null.
        /// </summary>
        public MT_channel(
        string channelName,
        string channelShortNam,
        int channelType,
        bool isOpen,
        string channelNote,
        string channelDir,
        string channelDefTemp,
        string channelLstTemp,
        string channelCntTemp
            )
        {
            // Reads the id property, whose getter returns _id, and writes it back to _id. The
            // field therefore keeps the value it already has, 0 on a fresh object, until id is set
            // afterwards.
            this._id = id;
            this._channelName = channelName;
            this._channelShortNam = channelShortNam;
            this._channelType = channelType;
            this._isOpen = isOpen;
            this._channelNote = channelNote;
            this._channelDir = channelDir;
            this._channelDefTemp = channelDefTemp;
            this._channelLstTemp = channelLstTemp;
            this._channelCntTemp = channelCntTemp;
        }
        /// <summary>
        /// Takes no ID but does take linkUrl; as in the overload above, _id keeps whatever value it
        /// already held.
        /// </summary>
        public MT_channel(
        string channelName,
        string channelShortNam,
        int channelType,
        bool isOpen,
        string channelNote,
        string channelDir,
        string linkUrl,
        string channelDefTemp,
        string channelLstTemp,
        string channelCntTemp

            )
        {
            this._id = id;
            this._channelName = channelName;
            this._channelShortNam = channelShortNam;
            this._channelType = channelType;
            this._isOpen = isOpen;
            this._channelNote = channelNote;
            this._channelDir = channelDir;
            this.linkUrl = linkUrl;
            this._channelDefTemp = channelDefTemp;
            this._channelLstTemp = channelLstTemp;
            this._channelCntTemp = channelCntTemp;
        }
        /// <summary>
        /// 栏目ID
        /// </summary>
        public int id
        {
            // This is the only getter in the class, and the ID-less constructors read through it
            // when they assign _id.
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 栏目名称
        /// </summary>
        public string channelName
        {
            set { _channelName = value; }
        }
        /// <summary>
        /// 栏目简写
        /// </summary>
        public string channelShortNam
        {
            set { _channelShortNam = value; }
        }
        /// <summary>
        /// 栏目类型
        /// </summary>
        public int channelType
        {
            set { _channelType = value; }
        }
        /// <summary>
        /// 是否启用此栏目
        /// </summary>
        public bool isOpen
        {
            set { _isOpen = value; }
        }
        /// <summary>
        /// 链接地址
        /// </summary>
        public string linkUrl
        {
            set { _linkUrl = value; }
        }
        /// <summary>
        /// 栏目介绍
        /// </summary>
        public string channelNote
        {
            set { _channelNote = value; }
        }
        /// <summary>
        /// 栏目图片URL
        /// </summary>
        public string picUrl
        {
            set { _picUrl = value; }
        }
        /// <summary>
        /// 栏目目录名
        /// </summary>
        public string channelDir
        {
            set { _channelDir = value; }
        }
        /// <summary>
        /// 栏单位（个、件等）
        /// </summary>
        public string channelUnits
        {
            set { _channelUnits = value; }
        }
        /// <summary>
        /// Default模版目录地址
        /// </summary>
        public string channelDefTemp
        {
            set { _channelDefTemp = value; }
        }
        /// <summary>
        /// List模版目录地址
        /// </summary>
        public string channelLstTemp
        {
            set { _channelLstTemp = value; }
        }
        /// <summary>
        /// Content模版目录地址
        /// </summary>
        public string channelCntTemp
        {
            set { _channelCntTemp = value; }
        }
        /// <summary>
        /// No constructor takes this value, so it defaults to 0 until set here.
        /// </summary>
        public int Webconfig
        {
            set { this._webconfig = value; }
        }
        #endregion

    }
}
