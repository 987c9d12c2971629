/*
 * Holds one class record, and [Serializable] covers all ten fields. The constructor fills the
 * eight protected fields, while classURL and _webconfig are filled only through ClassURL and
 * Webconfig. Every property is write-only, so the protected values can be read only by this class
 * or its subclasses.
 */
using System;

namespace DalvoDor.Model
{
	/// <summary>
	/// TBClass.
	/// </summary>
	[Serializable]
	public class TBClass
	{
        protected int _class_ID;
        protected string _class_Name;
        protected int _parent_ID;
        protected string _class_Path;
        protected int _class_Depth;
        protected int _class_Order;
        protected int _class_sort;
        protected int _channel_ID;
        private string classURL;
        private int _webconfig;

        public TBClass()
		{}
		#region Model
        #region Property

        /// <summary>
        /// Copies the arguments as given, with no checks. Agreement between Parent_ID, Class_Path
        /// and Class_Depth, or among the order values, is left to whoever builds the object.
        /// </summary>
        public TBClass(int class_ID, string class_Name, int parent_ID, string class_Path, int class_Depth, int class_Order, int class_sort, int channel_ID)
        {
            this._class_ID = class_ID;
            this._class_Name = class_Name;
            this._parent_ID = parent_ID;
            this._class_Path = class_Path;
            this._class_Depth = class_Depth;
            this._class_Order = class_Order;
            this._class_sort = class_sort;
            this._channel_ID = channel_ID;
        }
        public int Class_ID
        {
            set { this._class_ID = value; }
        }
        public string Class_Name
        {
            set { this._class_Name = value; }
        }
        public int Parent_ID
        {
            set { this._parent_ID = value; }
        }
        public string Class_Path
        {
            set { this._class_Path = value; }
        }
        public int Class_Depth
        {
            set { this._class_Depth = value; }
        }
        public int Class_Order
        {
            set { this._class_Order = value; }
        }
        /// <summary>
        /// Unlike its neighbours, this property is named in lower case; it sets _class_sort, a
        /// field separate from _class_Order.
        /// </summary>
        public int class_sort
        {
            set { this._class_sort = value; }
        }
        public int Channel_ID
        {
            set { this._channel_ID = value; }
        }

        public int Webconfig
        {
            set { this._webconfig = value; }
        }
        public string ClassURL
        {
            set { this.classURL = value; }
        }
        #endregion
        #endregion Model

    }
}
