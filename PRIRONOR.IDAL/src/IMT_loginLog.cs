using System.Data;
using PRIRONOR.Model;
namespace PRIRONOR.IDAL
{
	/// <summary>
	/// 接口层MT_loginLog
	/// </summary>
	public interface IMT_loginLog
	{
		
        /// <summary>
		/// 得到最大ID
		/// </summary>
        int GetMaxId();
        /// <summary>
		/// 是否存在该记录
		/// </summary>
        bool Exists(int ID);

        /// <summary>
        /// 增加一条数据
        /// </summary>
        int Add(PRIRONOR.Model.MT_loginLog model);

        /// <summary>
        /// 更新一条数据
        /// </summary>
        void Update(PRIRONOR.Model.MT_loginLog model);
        /// <summary>
        /// 删除一条数据
        /// </summary>
        void Delete(int ID);
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        PRIRONOR.Model.MT_loginLog GetModel(int ID);
        /// <summary>
        /// 获得数据列表
        /// </summary>
        System.Data.DataSet GetList(string strWhere);
	}
}
