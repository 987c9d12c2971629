namespace PRIRONOR.Web.httphandler
{
    using PRIRONOR.DBUtility;
    using PRIRONOR.TemplateAction;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Services;

    [WebService(Namespace="http://tempuri.org/")]
    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    public class topName : IHttpHandler
    {
        public string getusername()
        {
            string str = string.Empty;
            string str2 = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(Util.GetCookie("username")) && !string.IsNullOrEmpty(Util.GetCookie("userid")))
                {
                    str2 = Util.GetCookie("username") + " ";
                }
            }
            catch
            {
                str2 = string.Empty;
            }
            return str2;
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write(this.getusername());
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
