/*
 * Edits the site configuration, including the open or closed switch, its closing message and the
 * moneyper value, and republishes saved values through Application state. On the first request
 * Page_Load attaches blur behaviour and a confirm prompt and InitDataBind fills the form from
 * GetConfig. saveBtn_Click builds a new model from the form and calls UpdateConfig, and only when
 * that reports exactly one row does it copy the values into Application entries. A failed read
 * disables saving, and a failed save shows a message in notice.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.BLL;
using PRIRONOR.Model;

namespace PRIRONOR.Web.admin.Config
{
    public partial class Config : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the posted edits, since Page_Load runs
            // before saveBtn_Click on a postback.
            if (!IsPostBack)
            {
                WebUtility.WebControlOnblur(webName);
                WebUtility.WebControlOnblur(webUrl);
                WebUtility.WebControlOnblur(webInstallDir);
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
                // Returning false from the confirm dialog cancels the submit.
                saveBtn.Attributes.Add("onclick", "javascript:return confirm('确认要更新配置信息吗？')");
                InitDataBind();
            }
        }

        /// <summary>
        /// 网站配置信息
        /// </summary>
        public void InitDataBind()
        {
            try
            {
                // GetConfig is called without an id, and saveBtn_Click sets no Webid on the model
                // it saves.
                PRIRONOR.Model.Config webConfig = new PRIRONOR.BLL.Config().GetConfig();
                webName.Text = webConfig.WebName;
                webUrl.Text = webConfig.WebUrl;
                webInstallDir.Text = webConfig.WebInstallDir;
                webAdminName.Text = webConfig.WebAdminName;
                webAdminEmail.Text = webConfig.WebAdminEmail;
                companyName.Text = webConfig.CompanyName;
                companyTel.Text = webConfig.CompanyTel;
                companyAddr.Text = webConfig.CompanyAddr;
                companyPost.Text = webConfig.CompanyPost;
                companyBankNo.Text = webConfig.CompanyBankNo;
                companyBankName.Text = webConfig.CompanyBankName;
                webCopyRight.Text = webConfig.WebCopyRight;
                // A stored WebOpen with no matching list item makes the SelectedValue setter
                // throw, which lands in the catch and disables saving.
                webOpen.SelectedValue = webConfig.WebOpen.ToString();
                webCloseDes.Text = webConfig.WebCloseDes;
                companyFax.Text = webConfig.CompanyFax;
                QQ.Text = webConfig.QQ;
                // moneyper is shown in the score box, and saveBtn_Click reads it back from there.
                score.Text = webConfig.moneyper.ToString();
                emailsmtp.Text = webConfig.emailsmtp;
                emailpwd.Text = webConfig.emailpwd;
            }
            catch
            {
                // Disabling the button after a failed read stops a partly filled form from being
                // saved over the stored values.
                saveBtn.Enabled = false;
                notice.Visible = true;
                notice.Text = "(温馨提示：抱歉！网站配置信息读取失败！)";
            }
        }

        protected void saveBtn_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                // Four boxes are required here, including webInstallDir; if any is empty or
                // validation fails, the handler returns silently.
                if (!string.IsNullOrEmpty(webName.Text) && !string.IsNullOrEmpty(webUrl.Text) && !string.IsNullOrEmpty(webInstallDir.Text) && !string.IsNullOrEmpty(companyName.Text))
                {
                    try
                    {
                        PRIRONOR.Model.Config webConfig = new PRIRONOR.Model.Config();
                        webConfig.WebName = webName.Text;
                        webConfig.WebUrl = webUrl.Text;
                        webConfig.WebInstallDir = webInstallDir.Text;
                        webConfig.WebAdminName = webAdminName.Text;
                        webConfig.WebAdminEmail = webAdminEmail.Text;
                        webConfig.CompanyName = companyName.Text;
                        webConfig.CompanyTel = companyTel.Text;
                        webConfig.CompanyAddr = companyAddr.Text;
                        webConfig.CompanyPost = companyPost.Text;
                        webConfig.CompanyBankNo = companyBankNo.Text;
                        webConfig.CompanyBankName = companyBankName.Text;
                        webConfig.WebCopyRight = webCopyRight.Text;
                        // A non-numeric selected value throws into the outer catch and shows the
                        // failure message.
                        webConfig.WebOpen = int.Parse(webOpen.SelectedValue);
                        webConfig.WebCloseDes = webCloseDes.Text;
                        webConfig.CompanyFax = companyFax.Text;
                        webConfig.QQ = QQ.Text;
                        webConfig.emailpwd = emailpwd.Text;
                        webConfig.emailsmtp = emailsmtp.Text;
                        // The inner try lets a bad score fall back to 10 instead of failing the
                        // whole save: "25" stores 25, while "abc" or an empty box stores 10.
                        try
                        {
                            webConfig.moneyper = int.Parse(score.Text);
                        }
                        catch
                        {
                            webConfig.moneyper = 10;
                        }
                        // Only a result of exactly 1 counts as success; 0 or any other count shows
                        // the failure message and leaves Application unchanged.
                        if (new PRIRONOR.BLL.Config().UpdateConfig(webConfig) == 1)
                        {
                            // Application entries are updated only after the database write
                            // succeeds, so pages reading them see the saved values; emailpwd and
                            // emailsmtp are saved but not copied into Application.
                            Application["webName"] = webConfig.WebName;
                            Application["webUrl"] = webConfig.WebUrl;
                            Application["webInstallDir"] = webConfig.WebInstallDir;
                            Application["webAdminName"] = webConfig.WebAdminName;
                            Application["webAdminEmail"] = webConfig.WebAdminEmail;
                            Application["companyName"] = webConfig.CompanyName;
                            Application["companyTel"] = webConfig.CompanyTel;
                            Application["companyAddr"] = webConfig.CompanyAddr;
                            Application["companyPost"] = webConfig.CompanyPost;
                            Application["companyBankNo"] = webConfig.CompanyBankNo;
                            Application["companyBankName"] = webConfig.CompanyBankName;
                            Application["webCopyRight"] = webConfig.WebCopyRight;
                            Application["webOpen"] = webConfig.WebOpen;
                            Application["webCloseDes"] = webConfig.WebCloseDes;
                            Application["companyFax"] = webConfig.CompanyFax;
                            Application["QQ"] = webConfig.QQ;
                            Application["moneyper"] = webConfig.moneyper;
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
