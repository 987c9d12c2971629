using System.Collections.Generic;
using PRIRONOR.Model;

namespace PRIRONOR.IDAL
{
    /// <summary>
    /// 管理员接口类
    /// </summary>
    public abstract class Adminstrator
    {
        /// <summary>
        /// 添加
        /// </summary>
        public abstract int AddAdmin(MT_admin _info);


        /// <summary>
        /// 查询
        /// </summary>
        public abstract IList<MT_admin> GetAdministrators();

        /// <summary>
        /// 是否存在登录名
        /// </summary>
        public abstract bool IsUserNameExists(string name);

        /// <summary>
        /// 是否存在登录名
        /// </summary>
        public abstract bool IsUserNameExists(string name, int id);


        /// <summary>
        /// 更新
        /// </summary>
        public abstract int Update(int Id, MT_admin __Info);


        /// <summary>
        /// 查询
        /// </summary>
        public abstract MT_admin GetAdministratorById(int id);

        /// <summary>
        /// 登录
        /// </summary>
        public abstract bool Login(string username, string password);
    }
}
