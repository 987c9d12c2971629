using System.Web;
namespace DalvoDor.BLL
{
    public partial class Cookie
    {
    }
}
