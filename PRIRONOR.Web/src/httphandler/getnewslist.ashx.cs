/*
 * Builds an HTML fragment that lists one page of articles from MT_Article, limited to channelID 3
 * with stateNow 1, and writes it as plain text. A classid or keywords request value can narrow the
 * list. GetNewsList reads the request through HttpContext.Current and builds a SQL where clause
 * and a link query string side by side. PageHelper uses the where clause to fetch twenty rows and
 * the query string to build page links. ProcessRequest only writes that markup.
 */
namespace PRIRONOR.Web.httphandler
{
    using PRIRONOR.Web.Old_App_Code;
    using PRIRONOR.TemplateAction;
    using System;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.Services;

    [WebService(Namespace="http://tempuri.org/")]
    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    public class getnewslist : IHttpHandler
    {
        public string GetNewsList()
        {
            // Base filter that every request gets; later conditions are appended as " and ..." so
            // this leading clause must stay first.
            string where = " channelID=3 and stateNow=1";
            string heading = "商城资讯";
            string pageLinks = string.Empty;
            string query = string.Empty;
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(HttpContext.Current.Request["classid"]))
            {
                // The raw classid goes into the link query, but the where clause gets the value
                // returned by Util.GetStringToInt32, so only that integer reaches the SQL text.
                query = query + "&classid=" + HttpContext.Current.Request["classid"];
                where = where + " and classID=" + Util.GetStringToInt32(HttpContext.Current.Request["classid"]);
                // The heading becomes the class name, unless a keywords value later overwrites it.
                heading = weballname.ClassName(Util.GetStringToInt32(HttpContext.Current.Request["classid"]));
            }
            if (!string.IsNullOrEmpty(HttpContext.Current.Request["keywords"]))
            {
                // The keyword is URL-decoded and passed through Util.ClearUnSafeString, then
                // single quotes are doubled for the LIKE literal, so O'Neil becomes title like
                // '%O''Neil%'.
                query = query + "&keywords=" + HttpContext.Current.Request["keywords"];
                where = where + " and title like '%" + Util.ClearUnSafeString(HttpContext.Current.Server.UrlDecode(HttpContext.Current.Request["keywords"])).Replace("'", "''") + "%'";
                heading = Util.ClearUnSafeString(Util.GetSomeString(HttpContext.Current.Request["keywords"], 6));
            }
            // Pages are keyed on articleID with 20 rows each, and the page number comes straight
            // from the request.
            PageHelper helper = new PageHelper("articleID", 20, HttpContext.Current.Request["page"]);
            DataTable table = new DataTable("sondroom");
            // This result replaces the empty table built on the previous line.
            table = helper.PagerByKey("MT_Article", "articleID,title,classID,createTime", 1, where);
            // Page links carry the same filters, so classid=5 alone yields a base of
            // "?&classid=5".
            pageLinks = helper.PageHref("?" + query);
            builder.Append("<div id='newlist' class='news_list'> <div class='news_list_t'><h3>" + heading + "</h3><div class='page_t'><a href='?'>全部资讯</a></div> </div><div class='news_list_m'><h4><span>发表时间</span>标题</h4><ul>");
            foreach (DataRow row in table.Rows)
            {
                // Columns are read by position in the select-list order: 0 articleID, 1 title, 2
                // classID, 3 createTime; the shown title is cut to 25 characters (0x19) and the
                // class name to 8.
                builder.Append("<li><div><a title='" + row[1].ToString() + "' target='_blank' href='newsinfo.html?arid=" + row[0].ToString() + "'>" + Util.GetSomeString(row[1].ToString(), 0x19) + "</a>&nbsp; [<a href='?classid=" + row[2].ToString() + "' style='color: Red'>" + Util.GetSomeString(weballname.ClassName(Convert.ToInt32(row[2].ToString())), 8) + "</a>]</div><span>" + Convert.ToDateTime(row[3]).ToString("yyyy-MM-dd") + "</span><div class='line'></div></li>");
            }
            // An empty page still gets one centred message item, so the ul is never left empty.
            if (table.Rows.Count == 0)
            {
                builder.Append("<li style='text-align:center'>未找到相关记录</li>");
            }
            builder.Append("</ul></div><div class='page_t'>" + pageLinks + "</div></div>");
            return builder.ToString();
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write(this.GetNewsList());
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
