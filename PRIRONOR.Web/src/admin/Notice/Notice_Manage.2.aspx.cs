/*
 * Lists MT_Notice rows 15 per page in the notice Repeater and deletes notices, either one by the
 * noticeId query value or several from a comma-separated hidden field. Page_Load reads the page
 * number first, so BindData and both delete paths use it. A single delete runs before BindData,
 * and both delete paths rebind so the list no longer shows the removed rows. For a multi-delete,
 * the image files referenced in each notice's content are removed from disk before its row is
 * deleted.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.Model;
using PRIRONOR.BLL;
using Util = PRIRONOR.TemplateAction.Util;

namespace PRIRONOR.Web.admin.Notice
{
    public partial class Notice_Manage : PageBase
    {
        
        /// <summary>
        /// A 1-based page number from the page query value. A non-numeric value makes Convert
        /// throw, and the catch falls back to 1.
        /// </summary>
        public int pageIndexNow = 1;//默认为第一页
        public string ShowPageText = String.Empty;
        public string texts = String.Empty;
        /// <summary>
        /// Passed to PageSelect as the filter. Nothing in this class assigns it, so it stays empty.
        /// </summary>
        public string Where = String.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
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
            if (!IsPostBack)
            {
                // A missing noticeId is null, which passes the != "" test, so the delete depends
                // on action=del.
                if (Request["noticeId"] != "" && Request["action"] == "del")
                {
                    DelBind();
                }
                // Runs after any delete, so the list is bound twice on a delete request.
                BindData();
            }
           
        }

        public void BindData()
        {
            PRIRONOR.DBUtility.Pager myPage = new PRIRONOR.DBUtility.Pager();
            DataSet dataset = new DataSet();
            //根据页码获得记录集
            dataset = myPage.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_Notice", "*", "MT_ID", 15, pageIndexNow, 1, Where);
            //绑定到Repeater
            notice.DataSource = dataset;
            notice.DataBind();
            // An empty page sets the "no records" text instead of building pager links.
            if (dataset.Tables[0].Rows.Count > 0)
            {
                ShowPageText = myPage.PageText("Notice_Manage.aspx");
                // With one page or fewer, the pager text is cleared so no pager is shown.
                if (myPage.PageCount <= 1) ShowPageText = String.Empty;
            }
            else
            {
                texts = "未找到相关记录";
            }
        }

        //删除单条
        public void DelBind()
        {
            try
            {
                // The id passes through Util.GetStringToInt32 and the result is joined into the
                // statement. A failure skips the rebind, but Page_Load binds anyway.
                SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Notice where MT_ID=" + Util.GetStringToInt32(Request["noticeId"]), null);
                BindData();
            }
            catch { }
        }
        //删除多条
        public void delBtn_OnClick(Object sender, EventArgs e)
        {
            try
            {
                // Trailing commas are trimmed before splitting, so "3,8," gives ids "3" and "8".
                string[] valuelist_value = valuelist.Value.TrimEnd(',').Split(',');
                // Records whether any single id failed, so one bad row does not stop the rest.
                bool failed = false;
                for (int i = 0; i < valuelist_value.Length; i++)
                {
                    string id = valuelist_value[i];
                    try
                    {


                    //删除文件
                    using (SqlDataReader da = SqlHelper.ExecuteReader("select MT_Content from MT_Notice where MT_ID=" + Util.GetStringToInt32(id).ToString()))
                    {
                        while (da.Read())
                        {
                            // The result is split on commas. Each piece gets a "~" prefix and is
                            // mapped to a disk path for deletion.
                            string pic = Util.GetImgSrcListByString(da[0].ToString());

                            foreach (string s in pic.Split(','))
                            {
                                string hs = s;
                                Util.DelFile(Server.MapPath("~" + hs));
                            }

                        }
                    }



                    // The row is deleted after its files, inside the same per-id try, so a file
                    // error skips this id's row delete.
                    string NoticeSql = "delete from MT_Notice where MT_ID=" + Util.GetStringToInt32(id).ToString();
                    SqlHelper.ExecuteNonQuery(NoticeSql);
                    }
                    catch { failed = true; }
                }
                // Rebinds before the outcome is checked, so the partial-failure alert appears over
                // a current list.
                BindData();
                if (failed)
                {
                    alert.showOnly("部分记录删除失败");
                    return;
                }
                // After a full success, the browser goes back to the referring page, or to this
                // page's path when no referrer is sent.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
            }
            catch { }
        }
        //截取字符串
        public string CutString(string str)
        {
            // Shortens text with WebUtility.GetLengthAll at length 22 and appends "..." in every
            // case.
            return WebUtility.GetLengthAll(str, 22) + "...";
        }

    }
}
