/*
 * Passes link models unchanged to one static data-access object that all instances share.
 */
namespace DalvoDor.BLL
{
    public partial class MT_Link
    {
        private static readonly DalvoDor.IDAL.IMT_Link dal = new DalvoDor.DAL.MT_Link();

        /// <summary>
        /// Nothing is checked here before the call.
        /// </summary>
        public void Add(DalvoDor.Model.MT_Link model)
        {
            dal.Add(model);
        }
        public void Update(DalvoDor.Model.MT_Link model)
        {
            dal.Update(model);
        }
    }
}
