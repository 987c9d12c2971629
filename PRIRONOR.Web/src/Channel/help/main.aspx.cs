/*
 * Builds the help channel page. On first load, BindData fills two repeaters from the Class rows
 * whose Channel_ID is 4, and the second repeater gets at most five of those rows. guide and
 * gethelp each return a string of list items linking to info.aspx for one class's articles, newest
 * articleID first. webname is read from SystemLabel after GetSysInfo runs, and this happens on
 * every request, postbacks included.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;

namespace PRIRONOR.Web.Channel.help
{
    public partial class main : webconfigpage
    {
        /// <summary>
        /// Reset on each request and set again in Page_Load before any rendering.
        /// </summary>
        public string webname = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            PRIRONOR.TemplateAction.SystemLabel.GetSysInfo();
            webname = PRIRONOR.TemplateAction.SystemLabel.WebName;
            // The repeaters are bound only on the first request, so postbacks do not query Class
            // again.
            if (!IsPostBack)
            {
                BindData();
            }
        }

        public void BindData()
        {

            // reshelp gets every channel 4 class, while rehelplist gets only the first five rows
            // of the same query.
            reshelp.DataSource = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name,Parent_ID,Channel_ID from Class where Channel_ID=4");
            reshelp.DataBind();
            rehelplist.DataSource = SqlHelper.ExecuteDataTable("select top 5 Class_ID,Class_Name,Parent_ID,Channel_ID from Class where Channel_ID=4 ");
            rehelplist.DataBind();
        }

        /// <summary>
        /// 用户指南
        /// </summary>
        /// <param name="classid">分类ID</param>
        public string guide(int classid)
        {

            StringBuilder sbg = new StringBuilder();
            // guide keeps only the seven newest articles and passes 5 to GetSomeString. gethelp
            // lists all of the class's articles and passes 15.
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 7 articleID, title from MT_Article where classID=" + classid + " order by articleID desc"))
            {
                while (dr.Read())
                {
                    // dr[0] is articleID and becomes the helpid query value. dr[1] is the title.
                    sbg.Append("<li><a target='_blank' href='info.aspx?helpid=" + dr[0] + "'>" + Util.GetSomeString(dr[1].ToString(), 5) + "</a></li>");
                }

            }
            return sbg.ToString();
        }


        /// <summary>
        /// 帮助文章列表
        /// </summary>
        /// <param name="classid">分类ID</param>
        public string gethelp(int classid)
        {
            StringBuilder sbg = new StringBuilder();
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select articleID, title from MT_Article where classID=" + classid + " order by articleID desc"))
            {
                while (dr.Read())
                {
                    sbg.Append("<li><a target='_blank' href='info.aspx?helpid=" + dr[0] + "'>" + Util.GetSomeString(dr[1].ToString(), 15) + "</a></li>");
                }
            }
            return sbg.ToString();
        }

    }
}
