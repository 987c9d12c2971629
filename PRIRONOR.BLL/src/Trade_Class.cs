/*
 * Manages a two-level tree of trade categories, parent classes and their child classes, with
 * separate add, select, update and delete calls for each level. All methods forward to one shared
 * data-access object from the factory, except classList, which builds the concrete data-layer
 * class directly.
 */
using System.Collections.Generic;
using System.Data;
using PRIRONOR.DALFactory;
using PRIRONOR.IDAL;

namespace PRIRONOR.BLL
{
    /// <summary>
    /// Trade_Class 的摘要说明
    /// </summary>
    public class Trade_Class
    {

        /// <summary>
        /// Because this field is static, every instance shares one data-access object that is
        /// created once for the type.
        /// </summary>
        private static readonly ITrade_Class dal = DataAccess.CreateTrade_Class();
        public Trade_Class()
        {

        }

        /// <summary>
        /// 增加母类
        /// </summary>
        /// <param name="_className">类别名称</param>
        public void Class_Add(string _className)
        {
            // The name is passed on unchanged; no duplicate check happens here.
            dal.Class_Add(_className);
        }

        /// <summary>
        /// 增加子类
        /// </summary>
        /// <param name="_className">类别名称</param>
        /// <param name="_parentClassId">父类编号</param>
        public void Class_Add(string _className, string _parentClassId)
        {
            // The overload with a parent id adds a child class, while the one-argument overload
            // adds a parent class.
            dal.Class_Add(_className,_parentClassId);
        }

        /// <summary>
        /// 初始化母类
        /// </summary>
        /// <returns>母类类别列表</returns>
        public DataSet Class_Select()
        {
            return dal.Class_Select();
        }
        /// <summary>
        /// 初始化子类
        /// </summary>
        /// <param name="_parentClassId">父类编号</param>
        /// <returns>子类类型列表</returns>
        public DataSet Class_Select(string _parentClassId)
        {
            // Given a parent id, this returns that parent's child classes; the overload without an
            // id returns the parent classes.
            return dal.Class_Select(_parentClassId);
        }

        /// <summary>
        /// 删除母类
        /// </summary>
        /// <param name="_classId">要删除的母类编号</param>
        public void Class_Delete(string _classId)
        {
            dal.Class_Delete(_classId);
        }

        /// <summary>
        /// 删除子类
        /// </summary>
        /// <param name="_classId">要删除的子类编号</param>
        public void ClassSec_Delete(string _classId)
        {
            // Children have their own delete and update calls, so Class_Delete and Class_Update
            // are for parents only.
            dal.ClassSec_Delete(_classId);
        }

        /// <summary>
        /// 编辑母类
        /// </summary>
        /// <param name="_classId">编号</param>
        /// <param name="_className">类别名</param>
        public void Class_Update(string _classId, string _className)
        {
            dal.Class_Update(_classId,_className);
        }

        /// <summary>
        /// 编辑子类
        /// </summary>
        /// <param name="_classId">编号</param>
        /// <param name="_className">类别名</param>
        public void ClassSec_Update(string _classId, string _className)
        {
            dal.ClassSec_Update(_classId, _className);
        }

        /// <summary>
        /// 显示分类表ID相应的名字
        /// </summary>
        /// <param name="_id">ID</param>
        /// <param name="_type">父类为p，子类为s</param>
        /// <returns></returns>
        public string ShowTradeClassName(string _id, string _type)
        {
            return dal.ShowTradeClassName(_id, _type);
        }
        /// <summary>
        /// 获取分类列表
        /// </summary>
        /// <param name="pid">父ID</param>
        /// <param name="cid">子ID</param>
        public List<PRIRONOR.Model.TBClass> classList(int pid, int cid)
        {
            // Unlike the other methods, this does not go through the factory, so it always uses
            // PRIRONOR.DAL.Trade_Class whatever the factory would supply.
            PRIRONOR.DAL.Trade_Class tClass = new PRIRONOR.DAL.Trade_Class();
            List<PRIRONOR.Model.TBClass> mTBClass = tClass.classList(pid, cid);
            return mTBClass;
        }
    }
}
