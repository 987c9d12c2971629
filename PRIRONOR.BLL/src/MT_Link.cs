/*
 * Adds, updates, deletes and fetches friendly links by passing each call to a data-access object,
 * and adds no checks of its own.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.DALFactory;
using PRIRONOR.IDAL;
using PRIRONOR.Model;

namespace PRIRONOR.BLL
{
    /// <summary>
    /// 友情链接
    /// </summary>
    public class MT_Link
    {
        /// <summary>
        /// Because this field is static, one data-access object from DataAccess.CreateMT_Link is
        /// created once and shared by every instance.
        /// </summary>
        private static readonly IMT_Link dal = DataAccess.CreateMT_Link();

        public MT_Link()
        {

        }

        /// <summary>
        /// 增加一条链接数据
        /// </summary>
        public void Add(PRIRONOR.Model.MT_Link model)
        {
            dal.Add(model);
            return;
        }
        /// <summary>
        /// 更新一条链接数据
        /// </summary>
        public void Update(PRIRONOR.Model.MT_Link model)
        {
            dal.Update(model);
        }
        /// <summary>
        /// 删除一条链接数据
        /// </summary>
        public void Delete(int MT_LinkID)
        {
            dal.Delete(MT_LinkID);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public PRIRONOR.Model.MT_Link GetModel(int MT_LinkID)
        {
            return dal.GetModel(MT_LinkID);
        }
    }
}
