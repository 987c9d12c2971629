/*
 * Runs the admin page that adds an article to a channel. Page_Load reads channelID and Class_ID
 * from the request and sets a heading word for channels 3 and 4. On first load it wires
 * client-side checks to the form and calls BindAllData to fill the channel and class lists and the
 * default values. addArtBtn_Click hands every field to MT_Article.AddArticle, then redirects to
 * the channel's article list on success or back to this page on failure.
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
using PRIRONOR.Common;
using PRIRONOR.Model;
using PRIRONOR.BLL;
using PRIRONOR.TemplateAction;
using Util = PRIRONOR.TemplateAction.Util;

namespace PRIRONOR.Web.admin.Article
{
    public partial class Add_Article : PageBase
    {
        /// <summary>
        /// Loaded with GetConfig(1) each time the page object is created, which is once per
        /// request; it supplies the default source name.
        /// </summary>
        private PRIRONOR.Model.Config _InitObj = new PRIRONOR.BLL.Config().GetConfig(1);
        public string channelId_temp = string.Empty;
        public string classId_temp = string.Empty;
        public string caseName = string.Empty;
        /// <summary>
        /// Empty for any channel other than 3 or 4.
        /// </summary>
        public string classname = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            channelId_temp = Request["channelID"];
            if (Util.GetStringToInt32(channelId_temp) == 3)
            {
                classname = "新闻";
            }
            else if (Util.GetStringToInt32(channelId_temp) == 4)
            {
                classname = "帮助中心";
            }
            classId_temp = Request["Class_ID"];

            if (!this.Page.IsPostBack)
            {

                WebUtility.WebControlOnblur(title_text);
                WebUtility.WebControlOnblur(subtitle_text);
                WebUtility.WebControlOnblur(author_text);

                WebUtility.WebControlOnblur(artFrom_text);
                WebUtility.WebControlOnblur(artUrl_text);
                WebUtility.WebControlOnblur(artKeyword_text);
                WebUtility.WebControlOnblur(hits_text);
                WebUtility.WebControlOnblur(createDate_text);
				WebUtility.WebControlOnblur(modiDate_text);
				WebUtility.WebControlOnblur(inputerl_text);
				WebUtility.WebControlOnblur(cus1);
				WebUtility.WebControlOnblur(cus2);
				WebUtility.WebControlOnblur(cus3);

                channelId_droplist.Attributes.Add("onchange", "load(this.options[this.selectedIndex].value)");
                hits_text.Attributes.Add("onblur", "isNumber(this.value)");
                // A false result from checkVal cancels the button's submit in the browser.
                addArtBtn.Attributes.Add("onclick", "return checkVal();");
                createDate_text.Attributes.Add("onblur", "checkDateTime(this)");
                modiDate_text.Attributes.Add("onblur", "checkDateTime(this)");
                BindAllData(channelId_temp, classId_temp);
            }

        }
        //绑定数据
        public void BindAllData(string _channelId, string _classId)
        {
            #region 绑定频道的名称
            try
            {
                // A missing channel row gives null and a NULL bz gives DBNull, whose cast throws.
                // Both cases fall back to the default word.
                caseName = (string)SqlHelper.ExecuteScalar("select bz from MT_InforChannel where MT_ID=" + Util.GetStringToInt32(_channelId));
                if (String.IsNullOrEmpty(caseName)) caseName = "信息";
            }
            catch { caseName = "信息"; }
            #endregion

            #region 初为返回成功与否所需变量
            String sql;
            int i;
            #endregion

            try
            {

                sql = "SELECT Count(0) FROM MT_InforChannel";
                // A channel count of zero sends the user to the channel-add page instead of
                // binding the list.
                i = Convert.ToInt32(SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql, null));
                if (i == 0)
                {
                    alert.showAndGo("对不起!目前暂无任何频道存在，请先添加频道后再添加信息！", "InforChannel/ChannelAnd.aspx");
                }
                else
                {
                    BindDropDownList_Channel();
                    // FindByValue guards the preselection, so a channel id that is not in the list
                    // leaves the default selection.
                    if (_channelId != "" && channelId_droplist.Items.FindByValue(_channelId) != null)
                    {
                        channelId_droplist.SelectedValue = _channelId;
                    }
                }
                // Default values: the source is the site name, hits is 1, and both dates are
                // today's short date in the server culture. Any exception in this block is
                // swallowed, which can leave the list and these defaults partly set.
                artFrom_text.Text = _InitObj.WebName;
                hits_text.Text = "1";
                createDate_text.Text = DateTime.Now.ToShortDateString();
                modiDate_text.Text = DateTime.Now.ToShortDateString();
            }
            catch { }

            #region 绑定自定义字段名
            try
            {
                // Labels for the three custom fields are looked up with the raw channelID request
                // value.
                cus1msg.Text = new PRIRONOR.BLL.MT_Article().GetCusColName(Request["channelID"], "CusCol1");
                cus2msg.Text = new PRIRONOR.BLL.MT_Article().GetCusColName(Request["channelID"], "CusCol2");
                cus3msg.Text = new PRIRONOR.BLL.MT_Article().GetCusColName(Request["channelID"], "CusCol3");
            }
            catch { }
            #endregion

            #region 绑定二级分类
            // Outside any try, so a failure here propagates out of BindAllData. Lists only the
            // channel's top-level classes (Parent_ID 0), and the list is cleared first so repeated
            // calls do not duplicate items.
            DataTable dt1 = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name from Class where Channel_ID=" + Util.GetStringToInt32(Request["channelID"]) + " and Parent_ID=0 " );
            //二级分类
            classId_droplist.Items.Clear();
            for (int j = 0; j < dt1.Rows.Count; j++)
            {
                classId_droplist.Items.Add(new ListItem(dt1.Rows[j][1].ToString(), dt1.Rows[j][0].ToString()));
            }
            #endregion


        }

        //绑定栏目
        public void BindDropDownList_Channel()
        {
            try
            {
                // Lists every channel except MT_ID 5, shown by MT_Name with MT_ID as the value.
                channelId_droplist.DataSource = SqlHelper.ExecuteDataSet("SELECT * FROM MT_InforChannel where MT_ID<>5");
                channelId_droplist.DataTextField = "MT_Name";
                channelId_droplist.DataValueField = "MT_ID";
                channelId_droplist.DataBind();
            }
            catch { }
        }
        //添加信息
        protected void addArtBtn_Click(object sender, EventArgs e)
        {

            #region 取检查信息
            try
            {
                // An empty editor shows an alert but does not return; the condition below then
                // skips the insert.
                if (FCKeditor1.Value == "")
                {
                    alert.show("请输入信息内容！");
                }

                // Channel, description, keywords and content are required here; other fields,
                // including the title, may be empty.
                if (channelId_droplist.SelectedValue != "" && artDes_text.Text != "" && artKeyword_text.Text != "" && FCKeditor1.Value != "")
                {

                    PRIRONOR.BLL.MT_Article art = new PRIRONOR.BLL.MT_Article();
                    // Arguments are positional, so their order must match AddArticle's parameters;
                    // checkboxes become "1" or "0".
                    int i = art.AddArticle(channelId_droplist.SelectedValue.ToString(), classId_droplist.SelectedValue, title_text.Text.ToString(), subtitle_text.Text.ToString(), author_text.Text.ToString(), artFrom_text.Text.ToString(), artUrl_text.Text.ToString(), inputerl_text.Text.ToString(), cus1.Text.ToString(), artKeyword_text.Text.ToString(), hits_text.Text.ToString(), artDes_text.Text.ToString(), createDate_text.Text.ToString(), modiDate_text.Text.ToString(), isTop_cbox.Checked ? "1" : "0", isTj_cbox.Checked ? "1" : "0", FCKeditor1.Value.ToString(), "1", cus2.Text.ToString(), cus3.Text.ToString(), stateNow_lable.Checked ? "1" : "0", "");
                    if (i == 1)
                    {
                        // The message wording and the redirect target follow the channelID from
                        // the request, not the channel picked in the list.
                        if (channelId_temp == "3")
                        {
                            alert.showAndGo("'恭喜！ 添加新闻信息成功!转到新闻列表", "Article_Manage.aspx?channelID=" + channelId_temp);
                        }
                        else
                        {
                            alert.showAndGo("'恭喜！ 添加帮助信息成功!转到帮助列表", "Article_Manage.aspx?channelID=" + channelId_temp);
                        }
                    }
                    else
                    {
                        alert.showAndGo("出现异常！添加信息失败！", "Add_Article.aspx?channelID=" + channelId_temp);
                    }
                }
            }
            catch { alert.show("出现异常！添加信息失败！"); }
            #endregion
        }
    }
}
