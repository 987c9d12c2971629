/*
 * Business-layer partial class holding a per-instance channel-class data-access object.
 */
namespace DalvoDor.BLL
{
    public partial class MT_ChannelClass
    {
        private readonly DalvoDor.IDAL.IMTChannelClass dal = new DalvoDor.DAL.MTChannelClass();
    }
}
