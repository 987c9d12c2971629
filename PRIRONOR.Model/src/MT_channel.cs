/*
 * Describes one site channel: its names, type, open flag, note, directory, link, picture and three
 * template names, kept in protected fields behind plain properties. Four constructors fill the
 * same fields in different combinations, with or without an id and with or without a link address.
 * Fields a constructor does not take keep their defaults. Because the class is marked
 * serializable, every field travels with the object, including those only reachable by property.
 */
using System;
namespace PRIRONOR.Model
{
    /// <summary>
    /// Serialization covers every field, so renaming or retyping a field changes the serialized
    /// form.
    /// </summary>
    [Serializable]
	public class MT_channel
	{
		public MT_channel()
		{}
		/// <summary>
		/// Full form without a link address, so linkUrl, picUrl and channelUnits stay null. It and
		/// the ten-argument form that starts with a string differ only in the type of their first
		/// argument, and that type is how the compiler picks between them.
		/// </summary>
		public MT_channel(int id, string channelName, string channelShortNam, int channelType, bool isOpen, string channelNote,string channelDir,string channelDefTemp,string channelLstTemp,string channelCntTemp)
		{
			this._id = id;
			this._channelName = channelName;
			this._channelShortNam = channelShortNam;
			this._channelType = channelType;
			this._isOpen = isOpen;
			this._channelNote = channelNote;
			this._channelDir = channelDir;
			this._channelDefTemp =channelDefTemp;
			this._channelLstTemp =channelLstTemp;
			this._channelCntTemp =channelCntTemp;
		}

        /// <summary>
        /// Takes the link address between channelDir and the template names. All of these are
        /// strings, so passing them out of position still compiles and silently stores the wrong
        /// values.
        /// </summary>
        public MT_channel(int id, string channelName, string channelShortNam, int channelType, bool isOpen, string channelNote, string channelDir, string linkUrl,string channelDefTemp, string channelLstTemp, string channelCntTemp)
        {
            this._id = id;
            this._channelName = channelName;
            this._channelShortNam = channelShortNam;
            this._channelType = channelType;
            this._isOpen = isOpen;
            this._channelNote = channelNote;
            this._channelDir = channelDir;
            // Set through the property rather than the field; the property only stores the value,
            // so the effect is the same.
            this.linkUrl = linkUrl;
            this._channelDefTemp = channelDefTemp;
            this._channelLstTemp = channelLstTemp;
            this._channelCntTemp = channelCntTemp;
        }

		/// <summary>
		/// Has no id parameter, so the new object's id stays 0 until the id property is set.
		/// </summary>
		public MT_channel(string channelName, string channelShortNam, int channelType, bool isOpen, string channelNote, string channelDir, string channelDefTemp, string channelLstTemp, string channelCntTemp)
		{
			this._id =id;
			this._channelName = channelName;
			this._channelShortNam = channelShortNam;
			this._channelType = channelType;
			this._isOpen = isOpen;
			this._channelNote = channelNote;
			this._channelDir = channelDir;
			this._channelDefTemp = channelDefTemp;
			this._channelLstTemp =channelLstTemp;
			this._channelCntTemp =channelCntTemp;
		}

        /// <summary>
        /// Same as the link-taking form above but without the id, which again stays 0 until
        /// assigned.
        /// </summary>
        public MT_channel(string channelName, string channelShortNam, int channelType, bool isOpen, string channelNote, string channelDir, string linkUrl, string channelDefTemp, string channelLstTemp, string channelCntTemp)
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


		public int id
		{
			set{ _id = value;}
			get{return _id;}
		}
		public string channelName
		{
			set{ _channelName = value;}
			get{return _channelName;}
		}
		public string channelShortNam
		{
			set{ _channelShortNam = value;}
			get{return _channelShortNam;}
		}
		public int channelType
		{
			set{ _channelType = value;}
			get{return _channelType;}
		}
		public bool isOpen
		{
			set{ _isOpen = value;}
			get{return _isOpen;}
		}
		public string linkUrl
		{
			set{ _linkUrl = value;}
			get{return _linkUrl;}
		}
		public string channelNote
		{
			set{ _channelNote = value;}
			get{return _channelNote;}
		}
		public string picUrl
		{
			set{ _picUrl = value;}
			get{return _picUrl;}
		}
		public string channelDir
		{
			set{ _channelDir = value;}
			get{return _channelDir;}
		}
		public string channelUnits
		{
			set{ _channelUnits = value;}
			get{return _channelUnits;}
		}
		public string channelDefTemp
		{
			set{ _channelDefTemp = value;}
			get{return _channelDefTemp;}
		}
		public string channelLstTemp
		{
			set{ _channelLstTemp = value;}
			get{return _channelLstTemp;}
		}
		public string channelCntTemp
		{
			set{ _channelCntTemp = value;}
			get{return _channelCntTemp;}
		}
	}
}
