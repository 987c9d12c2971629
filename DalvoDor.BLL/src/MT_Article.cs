/*
 * Business-layer partial class holding a per-instance article data-access object.
 */
namespace DalvoDor.BLL
{
    public partial class MT_Article
    {
        private readonly DalvoDor.IDAL.IMTArticle dal = new DalvoDor.DAL.MTArticle();
    }
}
