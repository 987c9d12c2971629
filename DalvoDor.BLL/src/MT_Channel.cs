/*
 * Business-layer partial class holding a per-instance channel data-access object.
 */
namespace DalvoDor.BLL
{
    public partial class MT_Channel
    {
        private readonly DalvoDor.IDAL.IMTChannel dal = new DalvoDor.DAL.MTChannel();
    }
}
