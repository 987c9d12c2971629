/*
 * Lists every MT_phydion row in the dlist repeater, with an edit link per row from getvides. A
 * first request carrying action=Del and delid deletes that row, then redirects to the referrer or
 * this page's path, so the reloaded list no longer shows it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction; 
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Phybution
{
    public partial class phylist : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();

                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"]=="Del")
                {
                    DelAction(Request["delid"]);
                    Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                }
            }
        }

        public void BindData()
        {
            // Any database error is swallowed, leaving the repeater unbound and the list empty.
            try
            {
              dlist.DataSource =  SqlHelper.ExecuteDataSet("select * from MT_phydion");
              dlist.DataBind();
    
            }catch{}
        }

        public string getvides(string id)
        {
            string ad = "";
            // Only a positive numeric id gets an edit link to phyadd.aspx; anything else yields an
            // empty string.
            if (Util.GetStringToInt32(id) > 0)
            {
                ad = " <a href='phyadd.aspx?id=" + Util.GetStringToInt32(id) + "'><img src=\"../images/edit.gif\" title=\"编辑此信息\" alt=\"编辑\" border=\"0\" /></a>&nbsp;&nbsp;"
                     ;
            }
            else
            {
                ad = "";
            }
            return ad;
        }

        public void DelAction(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                  // The id is converted to an integer before it joins the SQL, so one row is
                  // deleted by id.
                  SqlHelper.ExecuteNonQuery( "delete from MT_phydion where id="+      Util.GetStringToInt32(id));

            }
        }
  
    }
}
