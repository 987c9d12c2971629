/*
 * Lists the MT_webadvscroll rows that belong to the adid in the query string, six per page, newest
 * id first, and lets the admin delete them one at a time or in bulk, or open their edit page. Each
 * delete first reads the row's adpicpath and deletes that file under the site root, then deletes
 * the row. Every delete path then rebinds the list from the adid query value. Bind also builds
 * pagertext, the paging links string, which the markup reads.
 */
namespace PRIRONOR.Web.admin.Ad
{
    using PRIRONOR.Common;
    using PRIRONOR.DBUtility;
    using PRIRONOR.Web.Old_App_Code;
    using PRIRONOR.TemplateAction;
    using System;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class ads_index_scroll : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label aditemname;
        protected Label msg;
        protected Repeater msglist;
        protected HtmlInputHidden valuelist;
        protected Button delBtn;
        public void delBtn_OnClick(object sender, EventArgs e)
        {
            try
            {
                // valuelist holds comma-separated ids, possibly with a trailing comma, so "3,7,"
                // becomes ["3","7"]. An empty value yields one empty string, int.Parse throws, and
                // the message appears in msg. A failure partway through leaves the earlier
                // deletions in place.
                string[] strArray = this.valuelist.Value.TrimEnd(new char[] { ',' }).Split(new char[] { ',' });
                for (int i = 0; i < strArray.Length; i++)
                {
                    string id = strArray[i];
                    using (SqlDataReader reader = SqlHelper.ExecuteReader("select top 1 adpicpath from MT_webadvscroll where id=" + int.Parse(id)))
                    {
                        while (reader.Read())
                        {
                            // The file is removed before its row is deleted, while the stored path
                            // can still be read; the path is resolved relative to the site root.
                            Util.DelFile(base.Server.MapPath("~/" + reader[0].ToString()));
                        }
                    }
                    SqlHelper.ExecuteNonQuery("delete from MT_webadvscroll where id=" + int.Parse(id));
                }
            }
            catch (Exception ex)
            {
                this.msg.Text = ex.Message;
            }
            // This runs outside the try, so the list refreshes even after a failed delete; a
            // missing adid makes int.Parse throw here.
            this.Bind(int.Parse(base.Request["adid"]));
        }

        protected void deloptionbtn_Click(object sender, EventArgs e)
        {
            // The row id comes from the clicked LinkButton's CommandArgument.
            string commandArgument = ((LinkButton)sender).CommandArgument;
            if (!string.IsNullOrEmpty(commandArgument))
            {
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select top 1 adpicpath from MT_webadvscroll where id=" + int.Parse(commandArgument)))
                {
                    while (reader.Read())
                    {
                        Util.DelFile(base.Server.MapPath("~/" + reader[0].ToString()));
                    }
                }
                SqlHelper.ExecuteNonQuery("delete from MT_webadvscroll where id=" + int.Parse(commandArgument));
            }
            this.Bind(int.Parse(base.Request["adid"]));
        }

        protected void editoptionbtn_Click(object sender, EventArgs e)
        {
            string commandArgument = ((LinkButton)sender).CommandArgument;
            if (!string.IsNullOrEmpty(commandArgument))
            {
                // Passes B and adid along so the edit page can return to this same list.
                base.Response.Redirect("addads_index_scroll.aspx?id=" + commandArgument + "&B=" + base.Request["B"] + "&adid=" + base.Request["adid"]);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Without adid, nothing is bound and the list stays empty.
            if (!base.IsPostBack && !string.IsNullOrEmpty(base.Request["adid"]))
            {
                this.aditemname.Text = weballname.GetScrollItemNameByID(int.Parse(base.Request["adid"]));
                this.Bind(int.Parse(base.Request["adid"]));
            }
        }

        private void Bind(int adid)
        {
            // Pages on the id column with 6 rows per page; the current page comes from the page
            // query value.
            PageHelper helper = new PageHelper("id", 6, base.Request["page"]);
            this.msglist.DataSource = helper.PagerBySql("select * from MT_webadvscroll where adid=" + adid, " order by id desc");
            this.msglist.DataBind();
            // The paging links keep B and adid, so each page stays filtered to the same adid.
            this.pagertext = helper.PageHref("?B=" + base.Request["B"] + "&adid=" + base.Request["adid"]);
        }

        public string pagertext = string.Empty;
    }
}
