/*
 * Forwards login-log updates unchanged to a data-access object created for each instance.
 */
namespace DalvoDor.BLL
{
    public partial class MT_loginLog
    {
        private readonly DalvoDor.IDAL.IMT_loginLog dal = new DalvoDor.DAL.MT_loginLog();


        /// <summary>
        /// The model is not checked here.
        /// </summary>
        public void Update(DalvoDor.Model.MT_loginLog model)
        {
            dal.Update(model);
        }
    }
}
