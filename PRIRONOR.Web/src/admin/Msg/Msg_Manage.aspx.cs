/*
 * Admin list of MT_Msg messages, filtered by the flag query value into messages with or without
 * msg_BackDes and shown four per page. On the first request two query-string actions are handled
 * before binding: setting msg_Flag of one message to the numeric action value, or deleting a
 * message when action is "del". Each action redirects back to the referring page. A missing or
 * non-numeric flag shows an alert that sends the user to flag=0.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using PRIRONOR.DBUtility;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin.Msg
{
    public partial class Msg_Manage : PageBase
    {
        public string strWhere = "";
        public int pageIndexNow = 1;
        public string ShowPageText = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // flag=1 lists messages that have msg_BackDes set; any other number, for example 0
                // or 5, lists those without it.
                if (!string.IsNullOrEmpty(Request["flag"]))
                {
                    try
                    {
                        int _flag = int.Parse(Request["flag"]);
                        if (_flag == 1)
                        {
                            strWhere = " msg_BackDes is  not null";
                        }
                        else
                        {
                            strWhere = " msg_BackDes is null";
                        }
                    }
                    catch
                    {
                        alert.showAndGo("参数传递错误！该信息不存在！", "Msg_Manage.aspx?flag=0");
                    }
                }
                else
                {
                    alert.showAndGo("参数传递错误！该信息不存在！", "Msg_Manage.aspx?flag=0");
                }

                // When action is "del", int.Parse throws on it and the empty catch skips this
                // update, which leaves that case to the delete branch below.
                if (!string.IsNullOrEmpty(Request["flag"]) && !string.IsNullOrEmpty(Request["action"]) && !string.IsNullOrEmpty(Request["id"]))
                {
                    try
                    {
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "update MT_Msg set  msg_Flag="+int.Parse(Request["action"]) +" where msg_ID=" +int.Parse(Request["id"]));
                        // Response.Redirect ends this request, so the list is drawn by the
                        // follow-up request rather than by this one.
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    {
                    }
                }


                if (!string.IsNullOrEmpty(Request["delid"]) && Request["action"] =="del")
                {
                    try
                    {
                        // The id is parsed as an integer before it is put into the SQL text; a
                        // non-numeric delid throws and is ignored.
                        SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from  MT_Msg  where msg_ID=" + int.Parse(Request["delid"]));
                        Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
                    }
                    catch
                    {
                    }
                }


                //分页处理
                if (Request.QueryString["page"] != null)
                {
                    try
                    {
                        // A non-numeric page value falls back to page 1.
                        pageIndexNow = System.Convert.ToInt32(Request.QueryString["page"]);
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
                // This calls the class's own DataBind(string) overload, not Control.DataBind().
                DataBind(strWhere);
            }
        }
        public void DataBind(string Where)
        {
           
              Pager objPage = new Pager();
              // Reads page pageIndexNow of MT_Msg, keyed on msg_ID, with 4 rows per page and the
              // flag-based filter.
              msglist.DataSource = objPage.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Msg", "*", "msg_ID", 4, pageIndexNow, 1, Where);
              msglist.DataBind();
              // The paging links carry the current flag, so moving between pages keeps the same
              // filter.
              ShowPageText = objPage.PageText("Msg_Manage.aspx?flag=" + Request["flag"]);
         }

    }
}
