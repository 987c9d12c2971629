/*
 * Reports the site's open state as plain text from the MT_Config row with id 1. A webOpen value of
 * 1 gives "1", 2 gives the stored webCloseDes text, and any other value gives "0". An empty string
 * means no row was found.
 */
namespace PRIRONOR.Web.httphandler
{
    using PRIRONOR.DBUtility;
    using PRIRONOR.TemplateAction;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Services;

    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1), WebService(Namespace="http://tempuri.org/")]
    public class open_User : IHttpHandler
    {
        public string gets()
        {
            string str = string.Empty;
            using (SqlDataReader reader = SqlHelper.ExecuteReader("select top 1 webOpen,webCloseDes from  MT_Config where id=1"))
            {
                // With top 1 the loop runs at most once, and the using block disposes the reader
                // afterward.
                while (reader.Read())
                {
                    if (Util.GetStringToInt32(reader[0].ToString()) == 1)
                    {
                        str = "1";
                    }
                    else if (Util.GetStringToInt32(reader[0].ToString()) == 2)
                    {
                        // For mode 2 the caller gets the closing description itself instead of a
                        // code.
                        str = reader[1].ToString();
                    }
                    else
                    {
                        str = "0";
                    }
                }
            }
            return str;
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write(this.gets());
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
