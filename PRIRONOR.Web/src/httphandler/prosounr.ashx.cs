/*
 * Builds an HTML block of products from MT_Pro that have a positive score and flag 1, nine per
 * page. Each item shows an image, a shortened name and the score cost, and links to the product
 * page. ProcessRequest serves the markup only when the request has a referrer, and otherwise
 * redirects to the site root.
 */
namespace PRIRONOR.Web.httphandler
{
    using PRIRONOR.Web.Old_App_Code;
    using PRIRONOR.TemplateAction;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.Services;

    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1), WebService(Namespace="http://tempuri.org/")]
    public class prosounr : IHttpHandler
    {
        public string GetScoreProductList()
        {
            StringBuilder builder = new StringBuilder();
            string str = string.Empty;
            // Pages are keyed on addtime with 9 items each, and the page number comes from the
            // request.
            PageHelper helper = new PageHelper("addtime", 9, HttpContext.Current.Request["page"]);
            DataTable table = new DataTable("sondroom");
            string where = " score>0 and flag=1";
            // All columns are selected because rows are read by name: pro_type, pro_id,
            // pro_picpath and score.
            table = helper.PagerByKey("MT_Pro", "*", 1, where);
            // The pagination base is a bare "?", so page links carry no other query values.
            str = helper.PageTextNumber("?");
            builder.Append("<div class='mt'><h2>兑换专区</h2><div class='extra'></div></div><div class='mc list-h'><ul class='jifen clearfix'>");
            foreach (DataRow row in table.Rows)
            {
                // weballname.GetClassid runs three times per row, once for each link; the visible
                // name is cut to 20 characters.
                builder.Append("<li><a title='" + row["pro_type"].ToString() + "' target='_blank' href='/Product/ProInfo.aspx?id=" + row["pro_id"].ToString() + "&classid=" + weballname.GetClassid(row["pro_id"].ToString()) + "'><img class='p-img' src='" + row["pro_picpath"].ToString() + "'></a><p style='height: 54px; padding-top:15px; overflow: hidden;line-height:17px'><a style='font-size:12px;' title='" + row["pro_type"].ToString() + "' target='_blank' href='/Product/ProInfo.aspx?id=" + row["pro_id"].ToString() + "&classid=" + weballname.GetClassid(row["pro_id"].ToString()) + "'>" + Util.GetSomeString(row["pro_type"].ToString(), 20) + "</a></p><p>现需<strong class='red'>" + row["score"].ToString() + "</strong>积分</p><p><a target='_blank' href='/Product/ProInfo.aspx?id=" + row["pro_id"].ToString() + "&classid=" + weballname.GetClassid(row["pro_id"].ToString()) + "'><img src='/Images/btn_ck.jpg'></a></p></li>");
            }
            builder.Append("</ul></div><div class='Pagination'>" + str + "</div>");
            return builder.ToString();
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // UrlReferrer is null when the request has no Referer header, as with a directly typed
            // address.
            if (context.Request.UrlReferrer != null)
            {
                context.Response.Write(this.GetScoreProductList());
            }
            else
            {
                context.Response.Redirect("/");
                context.Response.End();
            }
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
