using System.Data.SqlClient;
using PRIRONOR.Model;

namespace PRIRONOR.IDAL
{
    /// <summary>
    /// 系统设置接口
    /// </summary>
    public abstract class IConfig
    {
        /// <summary>
        /// 更新系统设置
        /// </summary>
        /// <param name="_obj">系统设置模型</param>
        /// <returns>传递的参数</returns>
        public abstract int UpdateConfig(Config _obj);


        /// <summary>
        /// 得到系统设置的详细信息
        /// </summary>
        /// <returns>查询结果集</returns>
        public abstract Config GetConfig();
    }
}
