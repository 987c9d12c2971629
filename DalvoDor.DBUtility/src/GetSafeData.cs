/*
 * Empty class whose static constructor calls DranoVelDalvodorCXECS.Startup before its first use.
 */
using System.Web;

namespace DalvoDor.DBUtility
{
    public class GetSafeData
    {
        public GetSafeData() { }
        static GetSafeData()
        {
            DranoVelDalvodorCXECS.Startup();
        }
    }
}
