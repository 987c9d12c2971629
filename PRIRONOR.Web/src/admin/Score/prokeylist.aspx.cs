/*
 * Lists MT_prokey rows in pages with an optional keyword filter, and deletes rows. Page_Load reads
 * the page number and keyword, appends a like clause to strWhere and binds the Repeater through
 * DBUtility.Pager. On the first request it also deletes the row named by delid and binds again.
 * The delete button removes each id listed in the hidden valuelist field, and the search button
 * redirects with the keyword in the query string so later paging keeps the filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Score
{
    public class prokeylist : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox keyword;
        protected Button searchBtn;
        protected Repeater prolist;
        protected HtmlInputHidden valuelist;
        protected Button delBtn;

        /// <summary>
        /// Starts as a condition true for every row with a nonzero id, so further filters can
        /// always be appended with " and ".
        /// </summary>
        public string strWhere = " id<>0";
        public int pageIndexNow = 1;
        public string ShowPageText = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
       
            // A missing page value, or one Convert.ToInt32 cannot parse, leaves the page at 1.
            if (Request.QueryString["page"] != null)
            {
                try
                {
                    pageIndexNow = Convert.ToInt32(Request.QueryString["page"]);
                }
                catch
                {
                    pageIndexNow = 1;
                }
            }
            else
            {
                pageIndexNow = 1;
            }

            string _keywords = PRIRONOR.TemplateAction.Util.ClearUnSafeString(Server.UrlDecode(Request["keyword"]));

            if (!string.IsNullOrEmpty(_keywords))
            {


                // Single quotes are doubled, so a keyword such as o'k becomes o''k inside the SQL
                // string literal.
                strWhere += " and  prokey like '%" + _keywords.Replace("'", "''") + "%' ";
            
            }




            // Binding on every request, postbacks included, repopulates the Repeater before any
            // button handler runs.
            BindData(strWhere);

            if (!this.Page.IsPostBack)
            {

                if (!string.IsNullOrEmpty(Request["delid"]))
                {

                    try
                    {
                        string Did = Request["delid"].ToString();
                        Pro_Del(Did);


                    }
                    catch
                    { 
                    
                    
                    }
                }
                // Binding again after the delid delete makes the list leave out the row just
                // removed.
                BindData(strWhere);

            }
        }

        /// <summary>
        /// 删除指定关键词
        /// </summary>
        /// <param name="_id"></param>
        public void Pro_Del(string _id)
        {
            try
            {

                if (!string.IsNullOrEmpty(_id))
                {


                    DBUtility.SqlHelper.ExecuteNonQuery(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_prokey where id=" + Util.GetStringToInt32(_id), null);


                }

            }
            catch 
            { 
            
            }
        }



        public void delBtn_OnClick(object sender, System.EventArgs e)
        {
            try
            {

                // A value such as 3,7,12, loses its trailing comma and splits into three ids, each
                // deleted by its own statement; afterwards the browser returns to the referring
                // page or to this page's path.
                string tids = valuelist.Value.TrimEnd(',');
                string[] ids = tids.Split(',');

                for (int i = 0; i < ids.Length; i++)
                {
                    string _tid = ids[i];
                    SqlHelper.ExecuteNonQuery("delete from MT_prokey where id=" + Util.GetStringToInt32(_tid)); 

                }
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);

            }
            catch
            { 
            
            
            }
        }

        protected void searchBtn_Click(object sender, EventArgs e)
        {
            string linkstr = "prokeylist.aspx?keyword=" + Server.UrlEncode(keyword.Text);
            Response.Redirect(linkstr);
        }

        public void BindData(string Where)
        {
            try
            {
                DBUtility.Pager pager = new DBUtility.Pager();
                DataSet ds = new DataSet();
                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_prokey", "*", "Number", 15, pageIndexNow, 1, Where);
                prolist.DataSource = ds;
                prolist.DataBind();
                int number = Convert.ToInt32(SqlHelper.ExecuteScalar("select count(id) from MT_prokey where " + Where));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Paging links point back to prokeylist.aspx with the encoded keyword, and
                    // they are blanked when there is only one page.
                    ShowPageText = pager.PageText("prokeylist.aspx?keyword=" + Server.UrlEncode(Request["keyword"]));
                    if (!(pager.PageCount > 1))
                    {
                        ShowPageText = string.Empty;
                    }
                }
                else
                {
                    // When the current page has no rows, the not-found text is shown in place of
                    // the pager.
                    ShowPageText = "抱歉，未找到相应的关键词";
                }
            }
            catch { }
        }
    }
  
}
