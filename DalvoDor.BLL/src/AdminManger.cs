namespace DalvoDor.BLL
{
    public partial class AdminManger
    {
        private readonly DalvoDor.IDAL.Adminstrator dal = new DalvoDor.DAL.Adminstrator();
    }
}
