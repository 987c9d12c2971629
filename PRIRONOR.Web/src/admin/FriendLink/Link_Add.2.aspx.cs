/*
 * Adds a friendly link: add_btn_Click checks that the name and URL boxes are filled, builds an
 * MT_Link model from the form, passes it to the BLL Add and then alerts and goes to Link.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.BLL;
using PRIRONOR.TemplateAction;
using PRIRONOR.Model;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.FriendLink
{
    public partial class Link_Add : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void add_btn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(webname_text.Text) && !string.IsNullOrEmpty(url_text.Text))
            {
                try
                {

                    PRIRONOR.Model.MT_Link model = new PRIRONOR.Model.MT_Link();
                    model.MT_WebName = webname_text.Text;
                    model.MT_Http = url_text.Text;
                    model.MT_Type = this.linktype_cb.Checked == true ? 1 : 0;
                    model.MT_Pic = logo_text.Text; ;
                    // An empty order box gives 0, and any other text is converted by
                    // Util.GetStringToInt32.
                    model.MT_Order = order_text.Text == "" ? 0 : Util.GetStringToInt32(order_text.Text);
                    model.MT_ZhanZhang = webman_text.Text;
                    PRIRONOR.BLL.MT_Link modelb = new PRIRONOR.BLL.MT_Link();
                    modelb.Add(model);
                    alert.showAndGo("添加成功！", "Link.aspx");

                }
                catch
                {
                    // Any exception while building or adding the link shows this alert and the
                    // page stays where it is.
                    alert.showOnly("添加失败！");
                }
            }
        }
    }
}
