/*
 * Edits one user-defined template label, chosen by the LabelID query value. On first load it fills
 * the kind list, then fills the form from the stored label. The name is shown without its "{@MT_"
 * and "}" wrapper, and the wrapper is added back when saving. The save button checks that the name
 * is not taken, updates the label and writes the outcome into msg. msgDiv is shown when LabelID is
 * missing or no label kinds exist.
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
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.admin.Templates
{
    public partial class Mo_ModiCusLabel : PageBase
    {
        /// <summary>
        /// These fields start empty on every request and are set only while binding on first load,
        /// so they are empty during postbacks.
        /// </summary>
        public string LabelId = "";
        public string LabelName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {   //设置回车事件触发
                WebUtility.WebControlOnblur(CusLabelName);
                //判断URL参数是否为空
                if (!string.IsNullOrEmpty(Request["LabelID"]))
                {
                    // DataBindLabelKind sets msgDiv again, so its final visibility depends on
                    // whether any kinds were bound.
                    msgDiv.Visible = false;
                    LabelId = Request["LabelID"];
                    DataBind(Request["LabelID"]);

                }
                else
                {
                    // With no LabelID the form is left empty and only the message area shows.
                    msgDiv.Visible = true;
                }
            }
        }

        #region 绑定数据
        /// <summary>
        /// This overload takes the label id. Kinds are bound first so the stored kind can be
        /// matched against the list.
        /// </summary>
        public void DataBind(string _id)
        {
            if (!string.IsNullOrEmpty(_id))
            {
                DataBindLabelKind();

                System.Data.DataSet ds = new System.Data.DataSet();

                try
                {
                    ds = CusLabelDo.GetCusLabel(_id);
                    // When no row matches the id, every field keeps its default value.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        try
                        {
                            // Replace removes every "{@MT_" and every "}" anywhere in the name.
                            // For example, "{@MT_Footer}" is shown as "Footer".
                            CusLabelName.Text = dr["CusLabel_Name"].ToString().Replace("{@MT_", "").Replace("}", "");
                            LabelName = dr["CusLabel_Name"].ToString();
                        }
                        catch 
                        {
                        }
                        CusLabelDes.Text = dr["CusLabel_Des"].ToString();
                        // The stored kind is selected only if it is in the list, because setting
                        // SelectedValue to a missing value throws.
                        if (CusLabelKind.Items.FindByValue(dr["CusLabel_Kind"].ToString()) != null)
                        {
                            CusLabelKind.SelectedValue = dr["CusLabel_Kind"].ToString();
                        }
                        CusLabelContent.Text = dr["CusLabel_Content"].ToString();
                    }
                }
                catch
                {
                }

            }
        }

        public void DataBindLabelKind()//绑定标签类型
        {
            try
            {
                CusLabelKind.DataSource = CusLabelDo.GetLabelKindName();
                CusLabelKind.DataTextField = "CusLabelKind_Name";
                CusLabelKind.DataValueField = "CusLabelKind_ID";
                CusLabelKind.DataBind();
            }
            catch 
            { }
        
            // An empty kind list shows msgDiv, since a label cannot be saved without a kind.
            if(!(CusLabelKind.Items.Count>0))
            {
                msgDiv.Visible = true;
            }
            else
            {
                msgDiv.Visible = false;
            }
        }
        #endregion

        #region 修改
        /// <summary>
        /// Nothing happens, and msg keeps its text, unless LabelID is present, at least one kind
        /// exists, and both name and content are non-empty.
        /// </summary>
        protected void modiBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Request["LabelID"]))
                {
                    if (CusLabelKind.Items.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(CusLabelName.Text) && !string.IsNullOrEmpty(CusLabelContent.Text))
                        {
                            //检查标签名是否已经存在
                            if (!(CusLabelDo.CheckLabelNameSame(Request["LabelID"], "{@MT_" + CusLabelName.Text + "}") == 1))
                            {
                                // The name is wrapped again before saving, so "Footer" is stored
                                // as "{@MT_Footer}". This runs only when CheckLabelNameSame does
                                // not return 1.
                                int _result = CusLabelDo.UpdateCusLabel(Request["LabelID"], "{@MT_" + CusLabelName.Text + "}", CusLabelKind.SelectedValue, CusLabelDes.Text, CusLabelContent.Text);
                                // Any result of -1 or lower is reported as a failure.
                                if (_result > -1)
                                {
                                    // The name is HTML-encoded because msg renders its text as
                                    // markup.
                                    msg.Text = "<font color='red'>操作提示：修改</font><font color='blue'>{@MT_" + HttpUtility.HtmlEncode(CusLabelName.Text) + "}</font><font color='red'>用户自定义标签成功！</font>";
                                }
                                else
                                {
                                    msg.Text = "<font color='red'>操作提示：修改</font><font color='blue'>{@MT_" + HttpUtility.HtmlEncode(CusLabelName.Text) + "}</font><font color='red'>用户自定义标签失败！</font>";
                                }
                            }
                            else
                            {

                                msg.Text = "<font color='red'>温馨提示：对不起！你所修改的</font><font color='blue'>{@MT_" + HttpUtility.HtmlEncode(CusLabelName.Text) + "}</font><font color='red'>用户自定义标签名称已经存在，请另换一个！</font>";

                            }
                        }
                    }
                }
            }
            catch
            { 
                 
            }
        }
        #endregion

        #region 查看
        protected void viewBtn_Click(object sender, EventArgs e)
        {
            // The transfer runs the view page on the server in this same request, so the browser's
            // address does not change.
            Server.Transfer("Mo_ViewModiCusLabel.aspx");
        }
        #endregion
    }
}
