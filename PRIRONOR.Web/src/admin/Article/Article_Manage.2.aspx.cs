/*
 * Lists articles 20 per page for the admin screen. Page_Load reads page, channelID, Class_ID,
 * keyword and action from the request, and BindDatas builds the channel bar, binds the filtered
 * page of MT_article to the articles repeater and looks up caseName. On a first GET, articleId
 * with actionDel=del deletes that article along with the image files its content refers to.
 * articleId with action and typeId instead passes a flag change to MT_Article.Action_Article, and
 * either path rebinds afterwards. The public helpers turn row values into text and links,
 * delBtn_OnClick deletes each id in the hidden valuelist and returns to the referring page, and
 * searchBtn_Click redirects with the keyword.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.BLL;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
using PRIRONOR.Model;
using System.Data.SqlClient;
using System.Data;

namespace PRIRONOR.Web.admin.Article
{
    public partial class Article_Manage : PageBase
    {
        /// <summary>
        /// channelID, classID, search and action hold request values and become null when their
        /// keys are absent; the filters test them with IsNullOrEmpty.
        /// </summary>
        public string channelID = string.Empty;
        public string classID = string.Empty;
        public string channelBar = string.Empty;
        /// <summary>
        /// The 1-based page number goes to Pager unchecked, so "0" or "-3" are passed through as
        /// given.
        /// </summary>
        public int pageIndexNow = 1;
        public string ShowPageText = string.Empty;
        public string search = string.Empty;
        public string action = string.Empty;
        public string caseName = string.Empty;
        /// <summary>
        /// classname is set only for channel 3 (news) and channel 4 (help center); other channels
        /// leave it empty.
        /// </summary>
        public string classname = string.Empty;
        protected global::System.Web.UI.WebControls.Repeater articles;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden valuelist;
        protected global::System.Web.UI.WebControls.TextBox keyword;
        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender">引发事件对象</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws a FormatException for "abc" and an OverflowException for a
            // value beyond int range, and both fall back to page 1.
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
            // Request[...] searches the query string, form, cookies and server variables, but the
            // value kept comes from QueryString alone; an absent key gives null, which passes the
            // != "" test.
            if (Request["channelID"] != "")
            {
                channelID = Request.QueryString["channelID"];
                if (Util.GetStringToInt32(channelID) == 3)
                {
                    classname = "新闻";
                }
                else if (Util.GetStringToInt32(channelID) == 4)
                {
                    classname = "帮助中心";
                }
            }
            if (Request["keyword"] != "")
            {
                search = Request["keyword"];
            }
            if (Request["Class_ID"] != "")
            {
                classID = Request.QueryString["Class_ID"];
            }
            if (Request["action"] != "")
            {
                action = Request.QueryString["action"];
            }
            if (!Page.IsPostBack)
            {
                // The list is bound before any action and bound again after each one, so the page
                // shows the result.
                BindDatas();

                // Deletion by GET goes through Action_Articles, which removes the content's image
                // files before the row.
                if (!string.IsNullOrEmpty(Request["articleId"]) && Request["actionDel"] == "del")
                {
                    //针对删除进行的类型划分
                    try
                    {
                        int articleId = Util.GetStringToInt32(Request["articleId"]);
                        //删除文章及其内容中的所有图片
                        Action_Articles(Request["articleId"]);
                        BindDatas();
                    }
                    catch { }
                }
                string str_article = Request["articleId"];
                string str_action = Request["action"];
                string str_type = Request["typeId"];
                // A flag change needs all three values; the same action value also drives the SH
                // filter in InitBindData.
                if (!string.IsNullOrEmpty(Request["articleId"]) && !string.IsNullOrEmpty(Request["action"]) && !string.IsNullOrEmpty(Request["typeId"]))
                {
                    //针对传过来的各种ID进行的类型划分
                    try
                    {
                        int articleId = Util.GetStringToInt32(Request["articleId"]);
                        Action_Article(Request["articleId"], Request["action"], Request["typeId"]);
                        BindDatas();
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// DataBind 方法
        /// </summary>
        public void BindDatas()
        {
            MT_Channel mtc = new MT_Channel();
            // caseName is looked up after the list is bound, so a failure in the list does not
            // stop it.
            channelBar = mtc.ChannelNavigation(channelID, "article");
            InitBindData(channelID, classID);
            caseName = new MT_Channel().GetChannelCaseName(channelID);
        }
        /// <summary>
        /// 显示信息
        /// </summary>
        public void InitBindData(string _channelId, string _classId)
        {
            // Builds the WHERE clause step by step. For example, channelID=3, Class_ID=12, keyword
            // Tom's and action=SH give " channelID=3  AND  classID=12 and title like '%Tom''s%'
            // AND stateNow=1". The class filter applies only together with a channel.
            try
            {
                Pager pager = new Pager();
                string strwhere = "";
                if (!string.IsNullOrEmpty(_channelId))
                {
                    //将前台的栏目ID隐藏域的值赋予we_webChannel栏目ID的条件
                    strwhere = " channelID=" + Util.GetStringToInt32(_channelId);
                    if (!string.IsNullOrEmpty(_classId))
                    {
                        strwhere = strwhere + "  AND  classID=" + Util.GetStringToInt32(_classId) + "";
                    }
                }

                if (!string.IsNullOrEmpty(search))
                {
                    // Doubling apostrophes keeps the keyword inside the quoted LIKE literal; the "
                    // and" joiner is added only when an earlier condition exists.
                    strwhere = strwhere + (string.IsNullOrEmpty(strwhere) ? "" : " and") + " title like '%" + search.Replace("'", "''") + "%'";
                }
                if (action == "SH")
                {
                    //筛选出审核栏目
                    if (!string.IsNullOrEmpty(strwhere))
                    {
                        strwhere = strwhere + "  AND stateNow=1";
                    }
                    else
                    {
                        strwhere = "  stateNow=1";
                    }
                }
                DataSet ds = new DataSet();
                #region 得到表结构
                // Passes the table MT_article, all columns, the key articleID, a page size of 20,
                // the current page, the value 1 and the filter to Pager.
                ds = pager.PageSelect(SqlHelper.ConnectionStringLocalTransaction, "MT_article", "*", "articleID", 20, this.pageIndexNow, 1, strwhere);
                articles.DataSource = ds;
                articles.DataBind();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The paging links carry the channel, class, keyword and action, URL-encoded,
                    // so the filters persist from page to page; with one page or fewer, the links
                    // are cleared.
                    this.ShowPageText = pager.PageText("Article_Manage.aspx?channelID=" + HttpUtility.UrlEncode(channelID) + "&Class_ID=" + HttpUtility.UrlEncode(classID) + "&keyword=" + HttpUtility.UrlEncode(search) + "&action=" + HttpUtility.UrlEncode(action));
                    if (!(pager.PageCount > 1))
                    {
                        this.ShowPageText = string.Empty;
                    }
                }
                else
                {
                    // When the filter matches no rows, the pager text is replaced by this message.
                    this.ShowPageText = "未找到相关记录";
                }
                #endregion
            }
            catch
            {
                alert.show("出现异常！数据加载失败！");
            }
        }

        /// <summary>
        ///  根据不同的字符变为另外的字符
        /// </summary>
        /// <param name="valParam">指定作判断的变量</param>
        /// <param name="writeStr">布尔值为真时写入的字符</param>
        /// <param name="writeStrOther">布尔值为假时写入的字符</param>
        /// <returns></returns>
        public string changeBoolString(bool valParam, string writeStr, string writeStrOther)
        {
            /*
            * 根据是否已经审核转换文字链接
            */
            if (valParam)
            {
                return writeStr;
            }
            else
            {
                return writeStrOther;
            }
        }
        /// <summary>
        /// 根据匿名为不同的字符变为另外的字符
        /// </summary>
        /// <param name="str">指定作判断的变量</param>
        /// <returns></returns>
        public string dealSpaceVal(string str)
        {
            /*
            * 根据匿名为不同的字符变为另外的字符
            */

            if (!string.IsNullOrEmpty(str))
            {
                return str;
            }
            else
            {
                return "匿名";
            }
        }
        /// <summary>
        /// 删除是否为固定栏目
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        public string ShowDel(string _id)
        {
            string strResult = "";
            // 判断【id编号(ID)为4、8、9、11、12、13、29栏目不允许删除】
            if (!string.IsNullOrEmpty(_id))
            {
                // Every id in this list gets empty text, so no delete label shows for it; any
                // other non-empty id gets the label, and a null or empty id gets "".
                if (_id != "4" && _id != "8" && _id != "9" && _id != "11" && _id != "12" && _id != "13" && _id != "29")
                {
                    strResult = "删除";
                }
            }
            return strResult;
        }

        /// <summary>
        /// 根据不同的字符变为另外的字符
        /// </summary>
        /// <param name="valParam">指定作判断的变量</param>
        /// <param name="writeStr">布尔值为一时写入的字符</param>
        /// <param name="writeStrOther">布尔值为零时写入的字符</param>
        /// <returns></returns>
        public string changeIntString(int valParam, string writeStr, string writeStrOther)
        {
            /*
                * 根据焦点新闻为1或0转换文字
                */
            if (valParam == 1)
            {
                return writeStr;
            }
            else
            {
                return writeStrOther;
            }
        }

        #region 截字符串

        /// <summary>
        /// 截字符串
        /// </summary>
        /// <returns></returns>
        public string CutString(string str, string id)
        {
            string url = "";
            // The link target depends on Request["channelID"], not on the article: channel 3 links
            // to the news page, channel 4 to the help page, and any other channel returns "". The
            // title attribute holds the full HTML-encoded text, while the shown text is cut by
            // GetLengthAll to length 10 and always ends with "...".
            if (Util.GetStringToInt32(Request["channelID"]) > 0)
            {
                if (Util.GetStringToInt32(Request["channelID"]) == 3)
                {
                    url = "<a style=\"margin-left:10px;\" target='_blank' href='/Channel/news/newsinfo.html?arid=" + Util.GetStringToInt32(id) + "' title='" + HttpUtility.HtmlEncode(str) + "'>" + HttpUtility.HtmlEncode(WebUtility.GetLengthAll(str, 10)) + "...</a>";
                }
                else if (Util.GetStringToInt32(Request["channelID"]) == 4)
                {
                    url = "<a style=\"margin-left:10px;\" target='_blank' href='/Channel/help/info.aspx?helpid=" + Util.GetStringToInt32(id) + "' title='" + HttpUtility.HtmlEncode(str) + "'>" + HttpUtility.HtmlEncode(WebUtility.GetLengthAll(str, 10)) + "...</a>";
                }
            }
            return url;
        }

        #endregion

        #region  辅助方法
        /// <summary>
        /// 根据一个频道的ID和栏目的ID获取频道的名字或者栏目的名字
        /// </summary>
        /// <param name="channelId">频道id</param>
        /// <param name="classId">栏目id</param>
        /// <returns>String</returns>
        public string retChannelOrClass(string classId, string channelId, string typeId)
        {
            string channelorclass = "";
            //链接
            string alink = "";
            try
            {
                //判断获取的是频道名字还是栏目的名字
                if (typeId == "ch")
                {
                    MT_Channel mtc = new MT_Channel();
                    string channelNameSql = "Select MT_Name from MT_InforChannel where MT_id=" + Util.GetStringToInt32(channelId);
                    channelorclass = (SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, channelNameSql, null)).ToString();
                    alink = "<a href='Article_Manage.aspx?channelID=" + channelId + "'><font color='gray'>" + channelorclass + "</font></a>";
                }
                else
                {
                    //判断是否为顶级栏目
                    if (classId == "0")
                    {
                        channelorclass = "顶级类别";
                    }
                    else
                    {
                        PRIRONOR.BLL.MT_ChannelClass mtcDal = new BLL.MT_ChannelClass();
                        channelorclass = mtcDal.GetSingleClassInfo(classId).Class_Name.ToString();
                    }
                    alink = "<a href='Article_Manage.aspx?channelID=" + channelId + "&Class_ID=" + classId + "'><font color='gray'>" + channelorclass + "</font></a>";
                }
            }
            catch { }
            // Any exception in the lookups leaves the link empty.
            return alink;
        }

        #endregion

        #region 删除共用方法 ++++

        /// <summary>
        /// 删除管理文章或者删除管理图片方法
        /// </summary>
        /// <param name="sender">引发事件对象</param>
        /// <param name="e">参数</param>
        public void delBtn_OnClick(object sender, EventArgs e)
        {





            try
            {

                // valuelist holds ids such as "5,9,14,"; TrimEnd drops the trailing comma, so the
                // split gives three ids.
                string valuelstInput = valuelist.Value; string id;
                char[] charSp = { ',' };
                string[] channelArry = valuelstInput.TrimEnd(charSp).Split(charSp);
                string imgsrc, imgpath;
                for (int i = 0; i < channelArry.Length; i++)
                {
                    id = channelArry[i];
                    using (SqlDataReader drimgsrc = SqlHelper.ExecuteReader(CommandType.Text, "select content from MT_Article where articleID=" + Util.GetStringToInt32(id) + "", null))
                    {
                        while (drimgsrc.Read())
                        {
                            // The image sources in the content are split on commas and each is
                            // mapped under the site root. Each file deletion has its own empty
                            // catch, so a missing file does not stop the row delete.
                            imgsrc = Util.GetImgSrcListByString(drimgsrc[0].ToString());
                            string[] imgsrcList = imgsrc.Split(charSp);
                            for (int j = 0; j < imgsrcList.Length; j++)
                            {
                                imgpath = imgsrcList[j];
                                try { Util.DelFile(Server.MapPath("~" + imgpath)); } catch { }
                            }
                        }
                    }
                    // The row is deleted after its files, and the list is rebound after each id
                    // and once more at the end.
                    SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "delete from MT_Article where articleID=" + Util.GetStringToInt32(id) + "", null);
                    BindDatas();
                }
                BindDatas();
                // Returns to the referring page, or to this page's path when the request has no
                // Referer header.
                Response.Redirect(Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : Request.Path);
               
            }
            catch { }
        }
        #endregion
        #region
        /// <summary>
        /// 对传过来值进行操作方法
        /// </summary>
        /// <param name="articleId">传过来的文章id</param>
        /// <param name="action">对应文章的几个选项操作</param>
        /// <param name="typeId">操作类型</param>
        public void Action_Article(string articleId, string action, string typeId)
        {
            // Nothing happens unless all three values are non-empty; an exception from the
            // business layer shows the failure alert.
            if ((!string.IsNullOrEmpty(articleId)) && (!string.IsNullOrEmpty(action)) && (!string.IsNullOrEmpty(typeId)))
            {
                PRIRONOR.BLL.MT_Article ma = new PRIRONOR.BLL.MT_Article();
                try
                {
                    ma.Action_Article(articleId, action, typeId);
                }
                catch { alert.show("出现异常！操作失败！"); }
            }
        }
        #endregion

        #region 文章删除方法
        /// <summary>
        /// 文章删除方法
        /// </summary>
        /// <param name="articleId">指定文章的ID</param>
        public void Action_Articles(string articleId)
        {
            // The image files are deleted with no catch of their own, so a failed file deletion
            // jumps to the outer catch, which leaves the row in place and shows no alert.
            // Del_Article returning anything but 1 shows the failure alert.
            try
            {
                if (!string.IsNullOrEmpty(articleId))
                {
                    string imgsrc, imgpath;
                    char[] charSp = { ',' };
                    using (SqlDataReader drimgsrc = SqlHelper.ExecuteReader(CommandType.Text, "select content from MT_Article where articleID=" + Util.GetStringToInt32(articleId) + "", null))
                    {
                        while (drimgsrc.Read())
                        {
                            imgsrc = Util.GetImgSrcListByString(drimgsrc[0].ToString());
                            string[] imgsrcList = imgsrc.Split(charSp);
                            for (int j = 0; j < imgsrcList.Length; j++)
                            {
                                imgpath = imgsrcList[j];
                                Util.DelFile(Server.MapPath("~" + imgpath));
                            }
                        }
                    }
                    PRIRONOR.BLL.MT_Article ma = new PRIRONOR.BLL.MT_Article();
                    if (ma.Del_Article(articleId) != 1)
                    {
                        alert.show("出现异常！删除失败！");
                    }
                }
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// 搜索文章
        /// </summary>
        /// <param name="sender">引发事件对象</param>
        /// <param name="e">参数</param>
        protected void searchBtn_Click(object sender, EventArgs e)
        {
            // The first parameter also starts with "&", giving for example
            // "Article_Manage.aspx?&channelID=3&keyword=abc". Class_ID, action and page are not
            // carried, so the search starts at page 1 across the whole channel.
            string uri = "Article_Manage.aspx?";
            if (!string.IsNullOrEmpty(Request.QueryString["channelID"]))
            {
                uri = uri + "&channelID=" + HttpUtility.UrlEncode(Request.QueryString["channelID"]);
            }

            if (!string.IsNullOrEmpty(keyword.Text))
            {
                // The keyword is passed through Util.ClearUnSafeString before it is URL-encoded.
                uri = uri + "&keyword=" + Server.UrlEncode(Util.ClearUnSafeString(keyword.Text));
            }
            Response.Redirect(uri);
        }
    }
}
