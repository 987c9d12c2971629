/*
 * Edits the single site-configuration record with id 1, including an uploaded logo image. On the
 * first request Page_Load attaches blur behaviour and a confirm prompt, then InitDataBind copies
 * the stored record into the form and keeps the logo path in the hidden field picflie.
 * saveBtn_Click builds a fresh model from the form, takes the logo path from a new upload or else
 * from picflie, and passes the model to UpdateConfig. After a successful update it writes an empty
 * string to CacheTxt/webconfig.txt, and each outcome is reported in notice.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.BLL;
using PRIRONOR.Model;
using System.Text;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.Config
{
    public partial class Config : PageBase
    {
        /// <summary>
        /// Text put into lbldir instead of an image tag when the record has no logo path.
        /// </summary>
        public string pic = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request matters because Page_Load runs before
            // saveBtn_Click, so rebinding on a postback would replace the edited values with the
            // stored ones before they are saved.
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(webName);
                WebUtility.WebControlOnblur(webUrl);
                WebUtility.WebControlOnblur(webAdminName);
                WebUtility.WebControlOnblur(webAdminEmail);
                WebUtility.WebControlOnblur(companyName);
                WebUtility.WebControlOnblur(companyTel);
                WebUtility.WebControlOnblur(companyAddr);
                WebUtility.WebControlOnblur(companyPost);
                WebUtility.WebControlOnblur(companyBankNo);
                WebUtility.WebControlOnblur(companyBankName);
                WebUtility.WebControlOnblur(companyFax);
                WebUtility.WebControlOnblur(QQ);
                WebUtility.WebControlOnblur(emailpwd);
                WebUtility.WebControlOnblur(emailsmtp);


                // When the user cancels the confirm dialog, the handler returns false and the
                // browser does not submit the form.
                saveBtn.Attributes.Add("onclick", "javascript:return confirm('确认要更新配置信息吗？')");

                InitDataBind();
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void InitDataBind()
        {
            try
            {
                // Record 1 is also the one saveBtn_Click writes back, since it sets Webid to 1.
                PRIRONOR.Model.Config config = new PRIRONOR.BLL.Config().GetConfig(1);
                webName.Text = config.WebName;
                webUrl.Text = config.WebUrl;
                webAdminName.Text = config.WebAdminName;
                webAdminEmail.Text = config.WebAdminEmail;
                companyName.Text = config.CompanyName;
                companyTel.Text = config.CompanyTel;
                companyAddr.Text = config.CompanyAddr;
                companyPost.Text = config.CompanyPost;
                companyBankNo.Text = config.CompanyBankNo;
                companyBankName.Text = config.CompanyBankName;
                webCopyRight.Text = config.WebCopyRight;
                companyFax.Text = config.CompanyFax;
                QQ.Text = config.QQ;
                emailsmtp.Text = config.emailsmtp;
                emailpwd.Text = config.emailpwd;
                if(!string.IsNullOrEmpty(config.WebInstallDir))
                {
                    // The logo is shown as a fixed 225 by 61 image built from the stored path.
                    lbldir.Text = "<img height='61px' width='225px' src='" + config.WebInstallDir + "'/>";
                }
                else
                {
                    lbldir.Text = pic;
                }

                // The hidden field carries the current logo path through the postback, so a save
                // without a new upload keeps the existing logo.
                picflie.Value = config.WebInstallDir;
            }
            catch
            {
                // Disabling the button after a failed read stops the unfilled form from being
                // saved over the stored record.
                saveBtn.Enabled = false;
                notice.Visible = true;
                notice.Text = "(温馨提示：抱歉！网站配置信息读取失败！)";
            }
        }

        /// <summary>
        /// 更新配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void saveBtn_Click(object sender, EventArgs e)
        {
            // Validators are checked first; if they fail, or any of the three required boxes is
            // empty, the handler returns without any message.
            if (Page.IsValid)
            {
                if (!string.IsNullOrEmpty(webName.Text.ToString()) && !string.IsNullOrEmpty(webUrl.Text.ToString()) && !string.IsNullOrEmpty(companyName.Text.ToString()))
                {
                    try
                    {
                        PRIRONOR.Model.Config config = new PRIRONOR.Model.Config();
                        config.Webid = 1;
                        config.WebName = webName.Text.ToString();
                        config.WebUrl = webUrl.Text.ToString();
                        if (!string.IsNullOrEmpty(fliedir.FileName.ToString()))
                        {
                            // A chosen file is uploaded under /Images with the Logo argument and
                            // the size limit read from UploadFile.PrintMaxSize, and the returned
                            // value becomes the new logo path.
                            config.WebInstallDir = UploadFile.UploadPicFileLong(fliedir, "/Images", "Logo", Convert.ToInt32(UploadFile.PrintMaxSize)); ;
                        }
                        else
                        {
                            config.WebInstallDir = picflie.Value;
                        }

                        config.WebAdminName = webAdminName.Text.ToString();
                        config.WebAdminEmail = webAdminEmail.Text.ToString();
                        config.CompanyName = companyName.Text.ToString();
                        config.CompanyTel = companyTel.Text.ToString();
                        config.CompanyAddr = companyAddr.Text.ToString();
                        config.CompanyPost = companyPost.Text.ToString();
                        config.CompanyBankNo = companyBankNo.Text.ToString();
                        config.CompanyBankName = companyBankName.Text.ToString();
                        config.WebCopyRight = webCopyRight.Text.ToString();
                        config.CompanyFax = companyFax.Text.ToString();
                        config.QQ = QQ.Text;
                        config.emailpwd = emailpwd.Text;
                        config.emailsmtp = emailsmtp.Text;

                        // Any positive result counts as success; a result of zero and any
                        // exception both show the same failure message.
                        if (new PRIRONOR.BLL.Config().UpdateConfig(config) > 0)
                        {
                            // The empty string is written to this file only after a successful
                            // update.
                            fileHelper.WriteTextFile(Server.MapPath("~/CacheTxt/webconfig.txt"), "", false, false, Encoding.Default);
                            notice.Visible = true;
                            notice.Text = "(温馨提示：网站配置信息更新成功！)";
                        }
                        else
                        {
                            notice.Visible = true;
                            notice.Text = "(温馨提示：抱歉！网站配置信息更新失败！)";
                        }
                    }
                    catch
                    {
                        notice.Visible = true;
                        notice.Text = "(温馨提示：抱歉！网站配置信息更新失败！)";
                    }
                }
            }

        }
    }
}
