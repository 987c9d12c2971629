using PRIRONOR.Model;
namespace PRIRONOR.IDAL
{
    /// <summary>
    /// 接口层
    /// </summary>
    public interface IMT_Link
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        void Add(PRIRONOR.Model.MT_Link model);

        /// <summary>
        /// 更新一条数据
        /// </summary>
        void Update(PRIRONOR.Model.MT_Link model);

        /// <summary>
        /// 删除一条数据
        /// </summary>
        void Delete(int MT_LinkID);

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        PRIRONOR.Model.MT_Link GetModel(int MT_LinkID);
        
        
    }
}
