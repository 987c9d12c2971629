/*
 * Gives each manager its own administrator data-access object when constructed.
 */
namespace DalvoDor.BLL
{
    public partial class AdminManager
    {
        private readonly DalvoDor.IDAL.Adminstrator dal = new DalvoDor.DAL.Adminstrator();
    }
}
