/*
 * Edits one friendly link chosen by the id request value. The page class is not partial and
 * declares its controls as fields itself. Page_Load reads id on every request, so Id is set again
 * before modi_btn_Click runs, and on the first request BindData fills the form from GetModel.
 * modi_btn_Click builds a new MT_Link with that id from the form, passes it to Update and goes
 * back to Link.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using PRIRONOR.BLL;
using PRIRONOR.Common;
using PRIRONOR.Model;

namespace PRIRONOR.Web.admin.FriendLink
{
    public class Link_Modify : PageBase
    {
        protected HtmlForm form1;
        protected HtmlInputCheckBox linktype_cb;
        protected TextBox webname_text;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox url_text;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox logo_text;
        protected TextBox webman_text;
        protected TextBox order_text;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected Button modi_btn;

        /// <summary>
        /// Default kept when no id arrives; Page_Load replaces it on each request that carries one.
        /// </summary>
        public string Id = "0";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!string.IsNullOrEmpty(Request["id"]))
            {
                Id = Request["id"].ToString();
            }
            else
            {
                alert.showAndGo("参数传递错误！", "Link.aspx");
            }
            if (!Page.IsPostBack)
            {
                // Binding only on the first request keeps the posted edits from being overwritten
                // before the click handler reads them.
                BindData(Id);
            }
        }

        /// <summary>
        /// 绑定编辑内容
        /// </summary>
        public void BindData(string _id)
        {
            // Any failure in the lookup or the binding is swallowed, leaving the form as the
            // markup defines it.
            try
            {
                PRIRONOR.BLL.MT_Link bll = new PRIRONOR.BLL.MT_Link();
                PRIRONOR.Model.MT_Link model = new PRIRONOR.Model.MT_Link();
                model = bll.GetModel(Util.GetStringToInt32(_id));

                // Only type 1 ticks the checkbox; any other value leaves it in its markup state.
                if (model.MT_Type==1)
                    linktype_cb.Checked=true;
                webname_text.Text = model.MT_WebName;
                url_text.Text = model.MT_Http;
                logo_text.Text = model.MT_Pic;
                webman_text.Text = model.MT_ZhanZhang;
                order_text.Text = model.MT_Order.ToString();

            }
            catch
            {
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        protected void modi_btn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(webname_text.Text) && !string.IsNullOrEmpty(url_text.Text) && !string.IsNullOrEmpty(Id))
            {
                try
                {
                    PRIRONOR.Model.MT_Link model = new PRIRONOR.Model.MT_Link();
                    model.MT_LinkID = Util.GetStringToInt32(Id);
                    model.MT_WebName = webname_text.Text;
                    model.MT_Http = url_text.Text;
                    model.MT_Type = linktype_cb.Checked ? 1 : 0;
                    model.MT_Pic = logo_text.Text;
                    // An empty order box saves 0, and any other text goes through
                    // Util.GetStringToInt32.
                    model.MT_Order = order_text.Text == "" ? 0 : Util.GetStringToInt32(order_text.Text);
                    model.MT_ZhanZhang = webman_text.Text;



                    PRIRONOR.BLL.MT_Link bll = new PRIRONOR.BLL.MT_Link();
                    // Update receives a model built only from the form and Id, not one read back
                    // through GetModel.
                    bll.Update(model);

                    alert.showAndGo("修改成功！", "Link.aspx");
                }
                catch
                {
                    alert.showOnly("修改失败！");
                }
            }
        }
    }
}
