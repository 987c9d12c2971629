/*
 * Abstract contract for adding, updating and fetching Config records; subclasses supply the
 * storage.
 */
using DalvoDor.Model;

namespace DalvoDor.IDAL
{
    public abstract class IConfig
    {
        public abstract int UpdateConfig(Config model);

        public abstract Config GetConfig(int configid);

        public abstract int addConfig(Config model);
    }
}
