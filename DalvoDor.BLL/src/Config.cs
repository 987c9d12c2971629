/*
 * Business-layer partial class that owns an interface-typed Config data-access object.
 */
namespace DalvoDor.BLL
{
    public partial class Config
    {
        private readonly DalvoDor.IDAL.IConfig dal = new DalvoDor.DAL.Config();

    }
}
