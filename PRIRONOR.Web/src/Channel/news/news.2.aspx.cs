/*
 * Lists channel 3 news one page at a time. Page_Load reads the page number and narrows strWhere by
 * the keywords and arid parameters. On the first request it passes the filter to BindData, which
 * fetches the page through DBUtility.Pager, binds renewslist and builds the page links in
 * ShowPageText.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using PRIRONOR.TemplateAction;
using PRIRONOR.Web.Old_App_Code;

namespace PRIRONOR.Web.Channel.news
{
    public class news : System.Web.UI.Page
    {

        /// <summary>
        /// Base filter for every listing. Page_Load appends clauses to it, so each added clause
        /// must begin with a space and "and".
        /// </summary>
        public string strWhere = " channelID=3 and stateNow=1";
        public int pageIndexNow = 1;
        public string ShowPageText = string.Empty;

        /// <summary>
        /// This initializer reads WebName before Page_Load calls SystemLabel.GetSysInfo; Page_Load
        /// assigns it again after that call.
        /// </summary>
        public string webname = SystemLabel.WebName;
        public string like = string.Empty;
        public string getkey = "商城资讯";

        protected void Page_Load(object sender, EventArgs e)
        {

            SystemLabel.GetSysInfo();
            webname = SystemLabel.WebName;
            like = SystemLabel.GetImagesNews(4);

            if (Request.QueryString["page"] != null)
            {
                try
                {
                    // A value that is not a whole number throws here and falls back to page 1; a
                    // missing page parameter also means page 1.
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch { pageIndexNow = 1; }
            }
            else
            { pageIndexNow = 1; }

            if (!string.IsNullOrEmpty(Request["keywords"]))
            {
                getkey = Util.ClearUnSafeString(Util.GetSomeString(Request["keywords"], 6));


                // The keyword is URL-decoded, passed through ClearUnSafeString and has its single
                // quotes doubled before it goes inside the LIKE pattern.
                strWhere = strWhere + " and title like '%" + Util.ClearUnSafeString(Server.UrlDecode(Request["keywords"])).Replace("'", "''") + "%'";
            }
            if (!string.IsNullOrEmpty(Request["arid"]))
            {
                // When both keywords and arid are present, the class name set here replaces the
                // keyword heading.
                getkey = weballname.ClassName(Util.GetStringToInt32(Request["arid"]));


                strWhere = strWhere + " and classID=" + Util.GetStringToInt32(Request["arid"]) + "";
            }



            if (!IsPostBack)
            {

                BindData(strWhere);

            }
        }
        public void BindData(string Where)
        {
            DBUtility.Pager Pager = new DBUtility.Pager();
            renewslist.DataSource = Pager.PageSelect(DBUtility.SqlHelper.ConnectionStringLocalTransaction, "MT_Article", "articleID,title,classID,classID,createTime", "articleID", 20, pageIndexNow, 1, Where);
            renewslist.DataBind();
            if (renewslist.Items.Count > 0)
            {
                // The page links carry keywords and arid again, so later pages keep the same
                // filter.
                ShowPageText = Pager.PageText("news.aspx?keywords=" + Server.UrlEncode(Request["keywords"]) + "&arid=" + Server.UrlEncode(Request["arid"]));
            }
            else
            {
                ShowPageText = "<font color='red' >提示：暂无任何信息！</font>";
            }
        }

        public string GetDes(string str, int num)
        {
            try
            {
                // If InputText throws, the text is returned unchanged.
                str = WebUtility.InputText(str, num);
            }
            catch { }

            return str;
        }

        protected PRIRONOR.Web.controls.allHead allHead1;
        protected Repeater renewslist;
        protected PRIRONOR.Web.controls.allBottom allBottom1;
    }

}
