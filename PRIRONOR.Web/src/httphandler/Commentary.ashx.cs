/*
 * Serves one product's comments, one page at a time, as an HTML fragment. ProcessRequest answers
 * only requests that carry a referrer and passes the posted pid to GetComments. GetComments builds
 * a filter, gets one page of rows through PageHelper, and renders each row followed by the pager
 * links.
 */
using System;
using System.Web;
using System.Web.Services;
using PRIRONOR.TemplateAction;
using System.Data;
using System.Text;

namespace PRIRONOR.Web.httphandler
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Commentary : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/html";
            // A request without a Referer header is redirected to the site root and gets no
            // fragment.
            if (context.Request.UrlReferrer != null)
            {
                context.Response.Write(GetComments(context.Request.Form["pid"]));
            }
            else
            {
                context.Response.Redirect("/");
                context.Response.End();
            }
        }
        public string GetComments(string proid)
        {
            StringBuilder str = new StringBuilder();
            string pageLinks = string.Empty;
            // The page number comes from the "page" request value, with 10 rows per page and
            // "datatime" passed as the key column.
            PageHelper pager = new PageHelper("datatime", 10, System.Web.HttpContext.Current.Request["page"]);
            DataTable dt = new DataTable("sondroom");
            string strWhere = " id<>0";
            // If the posted pid does not convert to a positive integer, no query runs and an empty
            // string is returned.
            if (Util.GetStringToInt32(HttpContext.Current.Request.Form["pid"]) > 0)
            {
                // proid is converted to an integer before it is joined into the filter, and only
                // rows with flag 1 are kept.
                strWhere += "and proid=" + Util.GetStringToInt32(proid) + " and flag=1 ";
                dt = pager.PagerByKey("MT_ProCommen", "*", 1, strWhere);

                pageLinks = pager.PageHref("?id=" + proid);

                foreach (DataRow dr in dt.Rows)
                {
                    // The user name is shortened by GetSomeString with 8, and both it and the
                    // comment text are HTML-encoded before insertion.
                    str.Append("<dl style='padding: 5px;'><dt></dt><dd class='lt5_d1' style='line-height:25px; vertical-align:middle; background-color:#fafafa;height:25px;' >&nbsp; &nbsp; 评论人：" + HttpUtility.HtmlEncode(Util.GetSomeString(tblNameList.getusername(Util.GetStringToInt32(dr["uid"].ToString())), 8)) + "</a>&nbsp; &nbsp; 评论时间： " + Util.GetDateDayWeekString(Convert.ToDateTime(dr["datatime"]).ToString("yyyy-MM-dd")) + "<span class='rt'></span></dd><dd  style='padding:15px;color:red' class='lt5_d2'>&nbsp; &nbsp; " + HttpUtility.HtmlEncode(dr["Commendes"].ToString()) + "</dd></dl>");

                }

                str.Append("<div class=\"foot_page\" style='text-align:center;'>" + pageLinks + "</div>");

            }

            return str.ToString();

        }

        public bool IsReusable
        {
            get
            {
                // Returning false tells ASP.NET not to reuse this handler instance for other
                // requests.
                return false;
            }
        }
    }
}
