/*
 * Reads and updates the site settings record by passing each call to a data-access object from
 * DataAccess.CreateMTConfig.
 */
using PRIRONOR.DALFactory;
using PRIRONOR.IDAL;

namespace PRIRONOR.BLL
{
    public class Config
    {
        private IConfig IDAL = DataAccess.CreateMTConfig();

        public int UpdateConfig(PRIRONOR.Model.Config _obj)
        {
            return IDAL.UpdateConfig(_obj);
        }

        public PRIRONOR.Model.Config GetConfig()
        {
            return IDAL.GetConfig();
        }
    }
}
