/*
 * Abstract data-access contract for administrator accounts held as MT_admin: adding, listing,
 * fetching by id, updating, login and user-name checks. Concrete subclasses supply the storage.
 */
using System.Collections.Generic;
using DalvoDor.Model;

namespace DalvoDor.IDAL
{
   public abstract class Adminstrator
    {
        public abstract int AddAdmin(MT_admin model);

        public abstract IList<MT_admin> GetAdministrators();

        public abstract bool IsUserNameExists(string name);

        /// <summary>
        /// Overload that adds an int id to the name check.
        /// </summary>
        public abstract bool IsUserNameExists(string name, int id);
        /// <summary>
        /// 更新用户的基本信息
        /// </summary>
        /// <returns></returns>
        public abstract int Update(int id, MT_admin model);

        public abstract MT_admin GetAdministratorById(int id);



        //管理员登陆验证
        public abstract int Login(string name, string pwd);
    }
}
