/*
 * Holds one workflow template's ID, name, description and default flag as plain get/set properties
 * with no checks. An instance is either built empty and filled property by property, or filled all
 * at once through the four-argument constructor.
 */
namespace PRIRONOR.TemplateAction
{
    /// <summary>
    /// 流程模板
    /// </summary>
    public class TemplateModel
    {
        private int _tp_id;

        private string _tp_name;

        private string _tp_des;

        private int _tp_isdefault;

        /// <summary>
        /// Leaves the ID and flag at 0 and the strings null, so a new instance counts as
        /// non-default until TP_IsDefault is set.
        /// </summary>
        public TemplateModel()
        { }

        /// <summary>
        /// ID
        /// </summary>
        public int TP_ID
        {
            get { return _tp_id; }
            set { _tp_id = value; }
        }

       /// <summary>
       /// 流程名称
       /// </summary>
        public string TP_Name
        {
            get { return _tp_name; }
            set { _tp_name = value; }
        }

        /// <summary>
        ///流程描述
        /// </summary>
        public string TP_Des
        {
            get { return _tp_des; }
            set { _tp_des = value; }
        }

        /// <summary>
        /// 是否为默认
        /// 0为非默认 1为默认
        /// 必须要有一个为默认的模板
        /// 否则不能建立流程模板
        /// </summary>
        public int TP_IsDefault
        {
            get { return _tp_isdefault; }
            set { _tp_isdefault = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_TP_ID"></param>
        /// <param name="_TP_Name"></param>
        /// <param name="_TP_Des"></param>
        /// <param name="_TP_IsDefault"></param>
        public  TemplateModel(int _TP_ID,string _TP_Name,string _TP_Des,int _TP_IsDefault)
        {
            // Assigns through the properties, which store each value unchanged.
            this.TP_ID=_TP_ID;
            this.TP_Name=_TP_Name;
            this.TP_Des=_TP_Des;
            this.TP_IsDefault=_TP_IsDefault;
        }
    }
}
