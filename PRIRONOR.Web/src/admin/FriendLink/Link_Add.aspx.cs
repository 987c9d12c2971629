/*
 * Adds a friendly link: when the name and URL boxes are filled, add_btn_Click builds an MT_Link
 * model from the form, saves it through the BLL Add and returns to Link.aspx with a message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.Model;
using PRIRONOR.DBUtility;//Please add references

namespace PRIRONOR.Web.admin.FriendLink
{
    public partial class Link_Add : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region 添加

        protected void add_btn_Click(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(webname_text.Text) && !string.IsNullOrEmpty(url_text.Text))
            {
                try
                {
                    MT_Link model = new MT_Link();
                    model.MT_WebName = webname_text.Text;
                    model.MT_Http = url_text.Text;
                    model.MT_Type = linktype_cb.Checked == true ? 1 : 0;
                    model.MT_Pic = logo_text.Text;
                    // The empty check comes first because int.Parse throws on an empty string; "5"
                    // gives 5, while "abc" throws into the catch and the user is asked to check
                    // the input.
                    model.MT_Order = order_text.Text == "" ? 0 : int.Parse(order_text.Text);
                    model.MT_ZhanZhang = webman_text.Text;

                    PRIRONOR.BLL.MT_Link bllLink = new PRIRONOR.BLL.MT_Link();
                    bllLink.Add(model);

                    Common.alert.showAndGo("添加成功！", "Link.aspx");
                }
                catch
                {
                    PRIRONOR.Common.alert.showOnly("添加失败，请检查输入！");
                }
            }

        }
        #endregion
    }
}
