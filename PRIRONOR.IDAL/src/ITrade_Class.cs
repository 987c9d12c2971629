using System.Data;
using PRIRONOR.Model;

namespace PRIRONOR.IDAL
{
    /// <summary>
    /// 贸易模块的接口。
    /// </summary>
    public interface ITrade_Class
    {
        /// <summary>
        /// 添加主类。
        /// </summary>
        /// <param name="_className">父类名</param>
        void Class_Add(string _className);

        /// <summary>
        /// 添加子类。
        /// </summary>
        /// <param name="_className">子类名</param>
        /// <param name="_parentClassId">父类id</param>
        void Class_Add(string _className, string _parentClassId);

        /// <summary>
        /// 查询父类。
        /// </summary>
        /// <returns>查询的父类</returns>
        DataSet Class_Select();

        /// <summary>
        /// 查询子类。
        /// </summary>
        /// <param name="_parentClassId">父类id</param>
        /// <returns>查询的子类</returns>
        DataSet Class_Select(string _parentClassId);

        /// <summary>
        /// 删除父类。
        /// </summary>
        /// <param name="_classId">父类Id</param>
        void Class_Delete(string _classId);

        /// <summary>
        /// 删除子类。
        /// </summary>
        /// <param name="_classId">子类的Id</param>
        void ClassSec_Delete(string _classId);

        /// <summary>
        /// 更新父类。
        /// </summary>
        /// <param name="_classId">父类Id</param>
        /// <param name="_className">类名</param>
        void Class_Update(string _classId, string _className);

        /// <summary>
        /// 更新子类。
        /// </summary>
        /// <param name="_classId">子类Id</param>
        /// <param name="_className">类名</param>
        void ClassSec_Update(string _classId, string _className);

        /// <summary>
        /// 获得类名。
        /// </summary>
        /// <param name="_id">父类Id</param>
        /// <param name="_type">子类类型</param>
        /// <returns>类名</returns>
        string ShowTradeClassName(string _id, string _type);
    }
}
