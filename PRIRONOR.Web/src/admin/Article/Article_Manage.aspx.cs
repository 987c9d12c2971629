/*
 * Lists articles in the articles repeater, 20 per page. The list is filtered by channelID and
 * Class_ID from the query string, and by action=SH, which keeps only rows with stateNow=1. A GET
 * request can also act on one article named by articleId: it is deleted when actionDel=del, or
 * flagged through MT_Article.Action_Article when action and typeId are also given. BindDatas fills
 * the public fields channelBar, caseName and ShowPageText, and the helper methods format values
 * for display. delBtn deletes every id in the hidden comma-separated list valuelist and then
 * returns to the referring page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.BLL;
using PRIRONOR.Common;
using PRIRONOR.Model;


namespace PRIRONOR.Web.admin.Article
{
    public class Article_Manage : PageBase
    {
        protected HtmlForm form1;
        protected Repeater articles;
        protected HtmlInputHidden valuelist;
        protected Button delBtn;

        public string channelID = "";
        public string classID = "";
        public string channelBar = "";
        /// <summary>
        /// A 1-based page number taken from the page query value; it falls back to 1 when that
        /// value is missing or not a number.
        /// </summary>
        public int pageIndexNow = 1;              //页数
        public string ShowPageText = "";          //分页效果
        public string action = "";
        public string caseName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if(Request.QueryString["page"] != null)
            {
                try
                {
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
            // Request[...] returns null for an absent key, so this test passes and channelID
            // becomes null; the later IsNullOrEmpty checks treat null and empty alike.
            if(Request["channelID"] != "")
            {
                channelID = Request.QueryString["channelID"];
            }
            if(Request["Class_ID"] != "")
            {
                classID = Request.QueryString["Class_ID"];
            }
            if(Request["action"] != "")
            {
                action = Request.QueryString["action"];
            }

            if (!this.Page.IsPostBack)
            {
                // The list is bound once before any action and again after each action, so the
                // display reflects the change.
                BindDatas();

                // int.Parse only checks that articleId is numeric; a non-numeric id throws, and
                // the deletion is skipped.
                if (!string.IsNullOrEmpty(Request["articleId"]) && Request["actionDel"] == "del")
                {
                    try
                    {
                        int i = int.Parse(Request["articleId"]);
                        Action_Articles(Request["articleId"]);
                        BindDatas();
                    }
                    catch { }
                }

                string _id = Request["articleId"];
                string _action = Request["action"];
                string _typeId = Request["typeId"];
                // articleId, action and typeId must all be present; the same action value also
                // drives the SH filter in InitBindData.
                if (!string.IsNullOrEmpty(Request["articleId"]) && !string.IsNullOrEmpty(Request["action"]) && !string.IsNullOrEmpty(Request["typeId"]))
                {
                    try
                    {
                        int i = int.Parse(Request["articleId"]);
                        Action_Article(Request["articleId"], Request["action"], Request["typeId"]);
                        BindDatas();
                    }
                    catch { }
                }
            }
        }

        //绑定频道栏目结构
        public void BindDatas()
        {
            PRIRONOR.BLL.MT_Channel bll = new PRIRONOR.BLL.MT_Channel();
            channelBar = bll.ChannelNavigation(channelID, "article");

            InitBindData(channelID,classID);

            caseName = new PRIRONOR.BLL.MT_Channel().GetChannelCaseName(channelID);
        }

        //初始化文章内容
        public void InitBindData(string _channelId, string _classId)
        {
            try
            {
                Pager ps = new Pager();

                string _where = "";

                // The class filter applies only together with a channel, and both ids are parsed
                // to int before being joined into the WHERE clause. For example, channelID=3,
                // Class_ID=12 and action=SH give "channelID=3 AND classID=12 AND stateNow=1". A
                // non-numeric id throws, and the catch leaves the repeater unbound and shows the failure alert.
                if (!string.IsNullOrEmpty(_channelId))
                {
                    _where = " channelID=" + int.Parse(_channelId);
                    if (!string.IsNullOrEmpty(_classId))
                    {
                        _where += "  AND  classID=" + int.Parse(_classId);
                    }
                }
                if (action == "SH")
                {
                    if (!string.IsNullOrEmpty(_where))
                    {
                        _where += "  AND stateNow=1";
                    }
                    else
                    {
                        _where = "  stateNow=1";
                    }
                }

                // Reads the rows of pageIndexNow from MT_article, keyed on articleID, with a page
                // size of 20, using the filter built above.
                articles.DataSource = ps.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_article", "*", "articleID", 20, pageIndexNow, 1, _where);
                this.articles.DataBind();
                // Paging links carry the channel and class ids, URL-encoded.
                ShowPageText = ps.PageText("Article_Manage.aspx?channelID=" + HttpUtility.UrlEncode(channelID) + "&Class_ID=" + HttpUtility.UrlEncode(classID));
            }
            catch
            {
                alert.show("出现异常！数据加载失败！");
            }
        }


        //改变类型
        public string changeBoolString(bool valParam, string writeStr, string writeStrOther)
        {
            return valParam ? writeStr : writeStrOther;
        }

        //处理
        public string dealSpaceVal(string str)
        {
            return string.IsNullOrEmpty(str) ? "匿名" : str;
        }

        //返回值判断
        public string changeIntString(int valParam, string writeStr, string writeStrOther)
        {
            // Only exactly 1 maps to writeStr; 0, 2 or a negative value maps to writeStrOther.
            return (valParam == 1) ? writeStr : writeStrOther;
        }

        //删除
        public string ShowDel(string _id)
        {
            string str = "";
            if (!string.IsNullOrEmpty(_id))
            {
                // The listed ids get empty text, so no delete label appears for them; every other
                // non-empty id gets the label.
                if (_id != "4" && _id != "8" && _id != "9" && _id != "11" && _id != "12" && _id != "13" && _id != "29")
                {
                    str = "删除";
                }
            }
            return str;
        }

        //截取字符串
        public string CutString(string str)
        {
            // The ellipsis is added whatever GetLengthAll returns.
            return WebUtility.GetLengthAll(str, 12) + "...";
        }

        //显示频道or类别
        public string retChannelOrClass(string classId,string channelId,string typeId)
        {
            string s = "";
            string link = "";
            try
            {
                // typeId "ch" links to the channel name; any other value links to the class, and
                // class id "0" shows the top-level label without a lookup.
                if (typeId == "ch")
                {
                    PRIRONOR.BLL.MT_Channel mc = new PRIRONOR.BLL.MT_Channel();
                    string strSql = "Select MT_Name from MT_InforChannel where MT_id=" + int.Parse(channelId);
                    s = SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strSql, null).ToString();
                    link = "<a href='Article_Manage.aspx?channelID="+HttpUtility.UrlEncode(channelId)+"'><font color='gray'>"+HttpUtility.HtmlEncode(s)+"</font></a>";
                }
                else
                {
                    if (classId == "0")
                    {
                        s = "顶级类别";
                    }
                    else
                    {
                        PRIRONOR.BLL.MT_ChannelClass mc = new PRIRONOR.BLL.MT_ChannelClass();

                        s = mc.GetSingleClassInfo(classId).Class_Name.ToString();
                    }
                    link = "<a href='Article_Manage.aspx?channelID=" + HttpUtility.UrlEncode(channelId) + "&Class_ID="+HttpUtility.UrlEncode(classId)+"'><font color='gray'>" + HttpUtility.HtmlEncode(s) + "</font></a>";
                }
            }
            catch { }
            // Any exception above, such as a non-numeric channelId, leaves link empty.
            return link;
        }


        //批量删除
        public void delBtn_OnClick(object sender, EventArgs e)
        {
            try
            {
                // valuelist holds ids such as "5,9,14". Empty entries are skipped and each id is
                // parsed to int before it goes into the delete; a non-numeric entry throws, the
                // loop stops there, the earlier deletions stand, no redirect happens and the
                // failure alert is shown.
                string[] idArr = valuelist.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < idArr.Length; i++)
                {
                    string id = idArr[i];
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text,"delete from MT_Article where articleID=" + int.Parse(id), null);
                    BindDatas();
                }
                BindDatas();
                // Goes back to the referring page, which reloads with its own query string.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch
            {
                alert.show("出现异常！删除失败！");
            }
        }

        //文章置顶、推荐等
        public void Action_Article(string articleId, string action, string typeId)
        {
            // If any of the three values is empty, nothing happens.
            if (!string.IsNullOrEmpty(articleId) && !string.IsNullOrEmpty(action) && !string.IsNullOrEmpty(typeId))
            {
                PRIRONOR.BLL.MT_Article mb = new PRIRONOR.BLL.MT_Article();
                try
                {
                    mb.Action_Article(articleId, action, typeId);
                }
                catch { }
            }
        }

        //删除文章
        public void Action_Articles(string articleId)
        {
            try
            {
                if (!string.IsNullOrEmpty(articleId))
                {
                    PRIRONOR.BLL.MT_Article mb = new PRIRONOR.BLL.MT_Article();

                    // Any result other than 1 shows the failure alert, and so does an exception.
                    if (mb.Del_Article(articleId) != 1)
                    {
                        alert.show("出现异常！删除失败！");
                    }
                }
            }
            catch
            {
                alert.show("出现异常！删除失败！");
            }
        }
    }
}
