/*
 * Manages back-end administrator accounts by passing every call to an Adminstrator object from
 * DataAccess.CreateAdminInstance. It covers adding, listing, fetching by id, updating, checking
 * names and logging in.
 */
using System.Collections.Generic;
using PRIRONOR.Model;
using PRIRONOR.IDAL;
using PRIRONOR.DALFactory;

namespace PRIRONOR.BLL
{
    /// <summary>
    /// 后台管理员管理类
    /// </summary>
    public class AdminManager
    {
        private Adminstrator Idal = DataAccess.CreateAdminInstance();

        public int AddAdmin(MT_admin _info)
        {
            return Idal.AddAdmin(_info);
        }

        /// <summary>
        /// 获取管理员成员列表
        /// </summary>
        /// <returns></returns>
        public IList<MT_admin> GetAdministrators()
        {
            return Idal.GetAdministrators();
        }

        public bool IsUserNameExists(string name)
        {
            return Idal.IsUserNameExists(name);
        }

        /// <summary>
        /// This overload also passes an id, and how that id is used is up to the data layer.
        /// </summary>
        public bool IsUserNameExists(string name, int id)
        {
            return Idal.IsUserNameExists(name, id);
        }

        /// <summary>
        /// 根据编号返回管理员信息
        /// </summary>
        /// <param name="id">管理员编号</param>
        /// <returns></returns>
        public MT_admin GetAdministratorById(int id)
        {
            return Idal.GetAdministratorById(id);
        }

        public int Update(int Id, MT_admin __Info)
        {
            return Idal.Update(Id,__Info);
        }

        /// <summary>
        /// The user name and password go to the data layer as given, and the boolean it returns is
        /// the login result.
        /// </summary>
        public bool Login(string username, string password)
        {
            return Idal.Login(username,password);
        }

    }
}
