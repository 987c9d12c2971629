/*
 * Two admin link buttons overwrite fixed-text files under ~/CacheTxt, one for the home page and
 * one for the message list, and show the result in the msg label.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.admin.CacheAction
{
    public partial class CacheAction : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void cacheIndexBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The text is written with the system default encoding. Any exception from the
                // write shows the failure message instead of the success message.
                fileHelper.WriteTextFile(Server.MapPath("~/CacheTxt/WebIndex.txt"), "My Home cache!", false, false, System.Text.Encoding.Default);
                msg.Text = "清除首页缓存成功！";
            }
            catch 
            {
                msg.Text = "抱歉！清除首页缓存失败！";  
            }
        }

        protected void cacheMsgBtn_Click(object sender, EventArgs e)
        {
            try
            {
                fileHelper.WriteTextFile(Server.MapPath("~/CacheTxt/MsgIndex.txt"), "My Msg cache!", false, false, System.Text.Encoding.Default);
                msg.Text = "清除在线留言缓存成功！";
            }
            catch
            {
                msg.Text = "抱歉！清除在线留言缓存失败！";
            }
        }
    }
}
