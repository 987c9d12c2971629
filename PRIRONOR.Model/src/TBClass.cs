/*
 * Holds one category with its parent, path, depth, order, description and channel. Reading
 * ClassURL returns the value assigned to it, or else computes a list-page file name from the
 * current date and the category's own id.
 */
using System;
namespace PRIRONOR.Model
{
	public class TBClass
	{
		public TBClass()
		{}
		#region Model
		public TBClass(int class_ID, string class_Name, int parent_ID, string class_Path, int class_Depth, int class_Order, string class_Des,int channel_ID)
		{
			this._class_ID = class_ID;
			this._class_Name = class_Name;
			this._parent_ID = parent_ID;
			this._class_Path = class_Path;
			this._class_Depth = class_Depth;
			this._class_Order = class_Order;
			this._class_Des = class_Des;
			this._channel_ID = channel_ID;
		}



		protected int _class_ID;
		protected string _class_Name;
		protected int _parent_ID;
		protected string _class_Path;
		protected int _class_Depth;
		protected int _class_Order;
		protected string _class_Des;
		protected int _channel_ID;

		public int Class_ID
		{
			set{ _class_ID = value;}
			get{return _class_ID;}
		}
		public string Class_Name
		{
			set{ _class_Name = value;}
			get{return _class_Name;}
		}
		public int Parent_ID
		{
			set{ _parent_ID = value;}
			get{return _parent_ID;}
		}
		public string Class_Path
		{
			set{ _class_Path = value;}
			get{return _class_Path;}
		}
		public int Class_Depth
		{
			set{ _class_Depth = value;}
			get{return _class_Depth;}
		}
		public int Class_Order
		{
			set{ _class_Order = value;}
			get{return _class_Order;}
		}
		public string Class_Des
		{
			set{ _class_Des = value;}
			get{return _class_Des;}
		}
		public int Channel_ID
		{
			set{ _channel_ID = value;}
			get{return _channel_ID;}
		}


		#endregion Model
        private string _classURL;
        public string ClassURL
        {
            // For Class_ID 7 the result is "List", then today's short date, then "-7.html". The
            // date follows the current culture's short pattern, so separators such as slashes may
            // appear, and the name changes when the day changes. A value assigned to _classURL is
            // returned instead when present.
            get { return _classURL ?? string.Format("{0}.html", "List" + DateTime.Now.ToShortDateString() + "-" + Class_ID); }
            set { _classURL = value; }
        }
	}
}
