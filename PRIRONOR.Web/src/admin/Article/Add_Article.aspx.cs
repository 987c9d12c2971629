/*
 * Serves the admin form that adds one article to a channel. On the first GET, Page_Load attaches
 * client-side script hooks to the inputs and calls BindAllData. BindAllData fills the channel
 * list, preselects the channelID from the query string, and sets default source, hits and dates,
 * along with caseName and the three custom-field labels. On submit, addArtBtn_Click checks the
 * required fields and, when the picture box is ticked, takes an uploaded thumbnail or a typed
 * path. It then passes every field as a string to BLL.MT_Article.AddArticle and sends the browser
 * back to this page with the original query values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace PRIRONOR.Web.admin.Article
{
    public class Add_Article : PageBase
    {
        protected HtmlForm form1;
        protected DropDownList channelId_droplist;
        protected DropDownList classId_droplist;
        protected HtmlInputHidden classId_droplistVal;
        protected TextBox title_text;
        protected TextBox subtitle_text;
        protected TextBox author_text;
        protected TextBox inputerl_text;
        protected TextBox artFrom_text;
        protected TextBox artUrl_text;
        protected TextBox artDes_text;
        protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;
        protected TextBox artKeyword_text;
        protected TextBox hits_text;
        protected TextBox createDate_text;
        protected TextBox modiDate_text;
        protected CheckBox isPic_text;
        protected TextBox picPath;
        protected FileUpload FileUpload1;
        protected CheckBox isTop_cbox;
        protected CheckBox isTj_cbox;
        protected CheckBox stateNow_lable;
        protected Label cus1msg;
        protected TextBox cus1;
        protected Label cus2msg;
        protected TextBox cus2;
        protected Label cus3msg;
        protected TextBox cus3;
        protected Button addArtBtn;

        /// <summary>
        /// channelId_temp and classId_temp hold the raw channelID and Class_ID query values on
        /// every request, postbacks included, so the redirects after saving return to the same
        /// channel and class.
        /// </summary>
        public string channelId_temp = "";
        public string classId_temp = "";
        public string caseName = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            // Request[...] gives null for an absent key; BindAllData then falls back to the
            // default caseName, and a null value clears the channel selection instead of setting
            // it.
            channelId_temp = Request["channelID"];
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

                // These hooks call page scripts by name; a false result from checkVal cancels the
                // button's postback, so addArtBtn_Click runs only after the client check passes.
                classId_droplist.Attributes.Add("onchange", "onChangeVal()");
                channelId_droplist.Attributes.Add("onchange", "load(this.options[this.selectedIndex].value)");

                hits_text.Attributes.Add("onblur", "isNumber(this.value)");
                addArtBtn.Attributes.Add("onclick", "return checkVal();");
                createDate_text.Attributes.Add("onblur", "checkDateTime(this)");
                modiDate_text.Attributes.Add("onblur", "checkDateTime(this)");

                
                // Runs only on the first GET, so values typed into the form are not overwritten on
                // postback.
                BindAllData(channelId_temp, classId_temp);
            }
        }
        /// <summary>
        /// Fills the form in three separate try blocks, so a failure in one leaves the others to
        /// run.
        /// </summary>
        public void BindAllData(string _channelId, string _classId)
        {
            try
            {
                // int.Parse throws on a missing or non-numeric channelID; that exception and an
                // empty or null bz value both give the default caseName.
                caseName = PRIRONOR.DBUtility.SqlHelper.ExecuteScalar(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction,
                    CommandType.Text,"select bz from MT_InforChannel where MT_ID=" + int.Parse(_channelId)) as string;
                if (string.IsNullOrEmpty(caseName))
                {
                    caseName = "信息";
                }
            }
            catch
            {
                caseName = "信息";
            }
            try
            {
                string sql = "SELECT Count(0) FROM MT_InforChannel";
                int _counts = Convert.ToInt32(DBUtility.SqlHelper.ExecuteScalar(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, sql));
                if (_counts == 0)
                {
                    // With no channels, the message and the channel page path go to showAndGo, and
                    // the source, hits and date defaults below are still filled.
                    PRIRONOR.Common.alert.showAndGo("对不起!目前暂无任何频道存在，请先添加频道后再添加信息！", "../InforChannel/ChannelAnd.aspx");
                }
                else
                {
                    BindDropDownList_Channel();

                    // A null id passes this test and clears the selection.
                    // ListControl.SelectedValue throws for a value not in the list, such as
                    // channel 5, which is left out of the list. That exception skips the source,
                    // hits and date defaults.
                    if (_channelId != "")
                    {
                        channelId_droplist.SelectedValue = _channelId;
                    }


                }

                // If Application["webName"] is missing, the exception leaves hits and both dates
                // empty as well.
                artFrom_text.Text = Application["webName"].ToString();
                hits_text.Text = "1";
                createDate_text.Text = DateTime.Now.ToShortDateString();
                modiDate_text.Text = DateTime.Now.ToShortDateString();

            }
            catch
            {
            }
            try
            {
                // The labels use Request["channelID"] directly; if the first lookup throws, the
                // other two are skipped and the labels keep their markup text.
                cus1msg.Text = new BLL.MT_Article().GetCusColName(Request["channelID"], "CusCol1");
                cus2msg.Text = new BLL.MT_Article().GetCusColName(Request["channelID"], "CusCol2");
                cus3msg.Text = new BLL.MT_Article().GetCusColName(Request["channelID"], "CusCol3");
            }
            catch
            { }


        }
        public void BindDropDownList_Channel()
        {
            try
            {
                // Channel 5 is left out of the list; items show MT_Name and carry MT_ID, and any
                // exception leaves the list unbound.
                channelId_droplist.DataSource = DBUtility.SqlHelper.ExecuteDataSet(DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "SELECT * FROM MT_InforChannel where MT_ID<>5");
                channelId_droplist.DataTextField = "MT_Name";
                channelId_droplist.DataValueField = "MT_ID";
                channelId_droplist.DataBind();
            }
            catch
            {


            }

        }

        /// <summary>
        /// Saves the new article from the posted form.
        /// </summary>
        protected void addArtBtn_Click(object sender, EventArgs e)
        {

            try
            {
                // This alert does not stop the method; the content check in the next test means
                // nothing is saved in that case.
                if (FCKeditor1.Value == "")
                {
                    PRIRONOR.Common.alert.show("请输入信息内容！");
                }

                // The class id comes from the hidden field classId_droplistVal, not from
                // classId_droplist. The title is not required here, and if any of these five
                // values is empty the method ends with no message.
                if (channelId_droplist.SelectedValue != ""
                && classId_droplistVal.Value != ""
                && artDes_text.Text != ""
                && artKeyword_text.Text != "" && FCKeditor1.Value != "")
                {

                    if (isPic_text.Checked)//当包含图片的时候
                    {
                        // A chosen file takes precedence over a typed path; its stored name is
                        // prefixed with the channel's picture-name front.
                        if (!string.IsNullOrEmpty(FileUpload1.FileName))
                        {

                            string _perFix = new BLL.MT_Channel().GetPicNameFront(channelId_droplist.SelectedValue);
                            string _picResult = PRIRONOR.DBUtility.UploadFile.UploadPicFile(FileUpload1, "ArtUploadPic", _perFix, Convert.ToInt32(PRIRONOR.DBUtility.UploadFile.ArticleMaxSize));

                            // Any occurrence of "error" in the result counts as failure; otherwise
                            // the returned string becomes the saved picture path.
                            if (_picResult.IndexOf("error") == -1)//没有error，正确
                            {
                                picPath.Text = _picResult;
                            }
                            else
                            {
                                PRIRONOR.Common.alert.show("上传失败！" + _picResult);
                                return;
                            }
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(picPath.Text) == true)
                            {
                                PRIRONOR.Common.alert.show("你设置该信息为：包含缩略图片，但你当前尚未选择所要上传的图片或直接在 [缩略图片路径]中输入指定图片路径，请检查！");
                                return;
                            }
                        }
                    }


                    BLL.MT_Article _Bll = new BLL.MT_Article();

                    // Argument order matters: cus1 sits between the inputer and the keywords, cus2
                    // and cus3 follow the picture flag, and the check boxes become "1" or "0". The
                    // picture path is passed only when the box is ticked; otherwise "" is passed.
                    int _intRes = _Bll.AddArticle(channelId_droplist.SelectedValue,//所属频道- ID
                        classId_droplistVal.Value,//所属栏目- ID
                        title_text.Text,//标题
                        subtitle_text.Text,//副标题
                        author_text.Text,// 作者
                        artFrom_text.Text,//来源
                        artUrl_text.Text,//来源网址
                        inputerl_text.Text,//输入人
                        cus1.Text,//自定义属性1
                        artKeyword_text.Text,// 关键词
                        hits_text.Text,//点击数
                        artDes_text.Text,// 摘要
                        createDate_text.Text,//创建时间
                        modiDate_text.Text,//更新时间
                        isTop_cbox.Checked ? "1" : "0",//是否置顶
                        isTj_cbox.Checked ? "1" : "0",// 是否被推荐
                        FCKeditor1.Value,// 正文
                        isPic_text.Checked ? "1" : "0",//是否包含图片
                        cus2.Text,//自定义属性2
                        cus3.Text,
                        stateNow_lable.Checked ? "1" : "0",
                        isPic_text.Checked ? picPath.Text : "");


                    // Only a result of 1 counts as success. Both outcomes reload with the original
                    // query values, not with the channel picked in the list.
                    if (_intRes == 1)
                    {
                        PRIRONOR.Common.alert.showAndGo("添加信息成功！",
                            "Add_Article.aspx?channelID=" + channelId_temp + "&Class_ID=" + classId_temp);
                    }
                    else
                    {
                        PRIRONOR.Common.alert.showAndGo("出现异常！添加信息失败！",
                            "Add_Article.aspx?channelID=" + channelId_temp + "&Class_ID=" + classId_temp);
                    }


                }


            }
            catch
            {
                // An exception shows this alert without a redirect, so the posted form stays on
                // screen.
                PRIRONOR.Common.alert.show("出现异常！添加信息失败！");
            }


        }
    }
}
