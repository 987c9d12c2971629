/*
 * Forwards trade-class adds, deletes and renames, with ids as raw strings, to one static
 * data-access object that all instances share.
 */
namespace DalvoDor.BLL
{
    public partial class Trade_Class
    {
        private static readonly DalvoDor.IDAL.ITrade_Class dal = new DalvoDor.DAL.Trade_Class();
        public void Class_Add(string tradename)
        {
            dal.Class_Add(tradename);
        }
        public void Class_Delete(string tradeid)
        {
            dal.Class_Delete(tradeid);
        }
        /// <summary>
        /// Deletes by a tradesecid, a separate key from Class_Delete's tradeid.
        /// </summary>
        public void ClassSec_Delete(string tradesecid)
        {
            dal.ClassSec_Delete(tradesecid);
        }
        /// <summary>
        /// Ids stay strings and are not parsed here.
        /// </summary>
        public void Class_Update(string tradeid, string tradename)
        {
            dal.Class_Update(tradeid, tradename);
        }
    }
}
