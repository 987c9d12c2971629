/*
 * Edits one friendly link chosen by the id request value, using int.Parse for the id and the
 * order. Page_Load reads id on every request so modi_btn_Click sees it, and binds the form only on
 * the first request. modi_btn_Click sends a model built from the form and Id to Update and returns
 * to Link.aspx.
 */
using System;

namespace PRIRONOR.Web.admin.FriendLink
{
    public partial class Link_Modify : PageBase
    {
        public string Id = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                Id = Request["id"].ToString();
            }
            else
            {
                Common.alert.showAndGo("参数传递错误！", "Link.aspx");
            }

            // Binding only on the first request keeps the posted edits for modi_btn_Click.
            if (!Page.IsPostBack)
            {
                BindData(Id);
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData(string _id)
        {
            try
            {
                BLL.MT_Link _MT_LinkDAL = new BLL.MT_Link();

                Model.MT_Link _MT_LinkInfo = new Model.MT_Link();
                // A non-numeric id throws here, and the empty catch leaves the form unfilled.
                _MT_LinkInfo = _MT_LinkDAL.GetModel(int.Parse(_id));

                // Only type 1 ticks the checkbox; other values leave its markup state.
                if (_MT_LinkInfo.MT_Type == 1) { linktype_cb.Checked = true; }
                webname_text.Text = _MT_LinkInfo.MT_WebName;
                url_text.Text = _MT_LinkInfo.MT_Http;
                logo_text.Text = _MT_LinkInfo.MT_Pic;
                webman_text.Text = _MT_LinkInfo.MT_ZhanZhang;
                order_text.Text = _MT_LinkInfo.MT_Order.ToString();
            }
            catch { }
        }

        /// <summary>
        /// 修改
        /// </summary>
        protected void modi_btn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(webname_text.Text) && !string.IsNullOrEmpty(url_text.Text)&&!string.IsNullOrEmpty(Id))
            {
                try
                {
                    Model.MT_Link _MT_LinkInfo = new Model.MT_Link();
                    // A non-numeric Id or order text throws, and the catch shows the failure
                    // message instead of saving; an empty order box gives 0 before int.Parse is
                    // reached.
                    _MT_LinkInfo.MT_LinkID = int.Parse(Id);
                    _MT_LinkInfo.MT_WebName = webname_text.Text;
                    _MT_LinkInfo.MT_Http = url_text.Text;
                    _MT_LinkInfo.MT_Type = linktype_cb.Checked ? 1 : 0;
                    _MT_LinkInfo.MT_Pic = logo_text.Text;
                    _MT_LinkInfo.MT_Order = order_text.Text == "" ? 0 : int.Parse(order_text.Text);
                    _MT_LinkInfo.MT_ZhanZhang = webman_text.Text;

                    BLL.MT_Link _MT_LinkDAL = new BLL.MT_Link();
                    _MT_LinkDAL.Update(_MT_LinkInfo);
                    Common.alert.showAndGo("修改成功！", "Link.aspx");
                }
                catch
                {
                    PRIRONOR.Common.alert.showOnly("修改失败！");
                }
            }
        }
    }
}
