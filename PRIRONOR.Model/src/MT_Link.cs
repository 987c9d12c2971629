/*
 * Holds one partner link record as plain get/set properties over private fields. Nothing is
 * checked or derived, so whatever a caller stores comes back unchanged. A new object starts with
 * zero numbers and null strings.
 */
namespace PRIRONOR.Model
{
	/// <summary>
	/// 实体类MT_Link 。
	/// </summary>
	public class MT_Link
	{
		/// <summary>
		/// Each private field backs exactly one property below, and its name is the lower-cased
		/// form of that property's name.
		/// </summary>
		private int _MT_linkid;
		private string _MT_http;
		private string _MT_webname;
		private string _MT_zhanzhang;
		private int _MT_type;
		private int _MT_order;
		private string _MT_pic;
		public MT_Link()
		{}
		#region Model
		public int MT_LinkID
		{
			set{ _MT_linkid=value;}
			get{return _MT_linkid;}
		}
		public string MT_Http
		{
			set{ _MT_http=value;}
			get{return _MT_http;}
		}
		public string MT_WebName
		{
			set{ _MT_webname=value;}
			get{return _MT_webname;}
		}
		public string MT_ZhanZhang
		{
			set{ _MT_zhanzhang=value;}
			get{return _MT_zhanzhang;}
		}
		public int MT_Type
		{
			set{ _MT_type=value;}
			get{return _MT_type;}
		}
		public int MT_Order
		{
			set{ _MT_order=value;}
			get{return _MT_order;}
		}
		public string MT_Pic
		{
			set{ _MT_pic=value;}
			get{return _MT_pic;}
		}
		#endregion Model

	}
}
