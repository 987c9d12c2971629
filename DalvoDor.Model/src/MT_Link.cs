/*
 * Holds one link record in eight private fields, each filled only through its matching write-only
 * property. There are no getters, so values set here can be read back only by code inside the
 * class. A new object starts with null strings and zero integers until its setters are called.
 */
namespace DalvoDor.Model
{
	/// <summary>
	/// MT_Link:实体类
	/// </summary>
    public class MT_Link
    {
        public MT_Link()
		{}

		#region Model
        private int _mt_linkid;
        private string _mt_http;
        private string _mt_webname;
        private string _mt_zhanzhang;
        private int _mt_type;
        private int _mt_order;
        private string _mt_pic;
        /// <summary>
        /// No constructor takes this value; it stays 0 until Webconfig is assigned.
        /// </summary>
        private int _webconfig;
        public int MT_LinkID
        {
            set { this._mt_linkid = value; }
        }
        public string MT_Http
        {
            set { this._mt_http = value; }
        }
        public string MT_WebName
        {
            set { this._mt_webname = value; }
        }
        public string MT_ZhanZhang
        {
            set { this._mt_zhanzhang = value; }
        }
        public int MT_Type
        {
            set { this._mt_type = value; }
        }
        public int MT_Order
        {
            set { this._mt_order = value; }
        }

        public string MT_Pic
        {
            set { this._mt_pic = value; }
        }
        public int Webconfig
        {
            set { this._webconfig = value; }
        }
		#endregion Model

    }
}
