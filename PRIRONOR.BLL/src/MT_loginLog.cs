/*
 * Passes login-log record operations straight to a data-access object that
 * DataAccess.CreateMT_loginLog supplies when an instance is built, and adds no checks or caching
 * of its own. Every method is a one-line call on that object, so results, nulls and exceptions are
 * exactly those of the data layer.
 */
using System.Data;
using PRIRONOR.Model;
using PRIRONOR.DALFactory;
using PRIRONOR.IDAL;

namespace PRIRONOR.BLL
{
    /// <summary>
    /// 业务逻辑类MT_loginLog 的摘要说明。
    /// </summary>
    public class MT_loginLog
    {
        /// <summary>
        /// Each instance gets its own data-access object from the factory, created when the
        /// instance is constructed.
        /// </summary>
        private readonly IMT_loginLog dal = DataAccess.CreateMT_loginLog();
        public MT_loginLog()
        { }
		#region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return dal.Exists(ID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(PRIRONOR.Model.MT_loginLog model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(PRIRONOR.Model.MT_loginLog model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {

            dal.Delete(ID);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PRIRONOR.Model.MT_loginLog GetModel(int ID)
        {

            return dal.GetModel(ID);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PRIRONOR.Model.MT_loginLog GetModelByCache(int ID)
        {

            // Despite the name, this calls the same uncached dal.GetModel that GetModel calls.
            return dal.GetModel(ID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // The condition string goes to the data layer unchanged; nothing here checks or builds
            // it.
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            // Passes an empty condition to GetList and leaves the data layer to decide what that
            // returns.
            return GetList("");
        }

        #endregion  BasicMethod
    }
}
