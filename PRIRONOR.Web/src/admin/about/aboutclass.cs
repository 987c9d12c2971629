/*
 * Adds or edits an "about us" category in the Class table. Every category is stored under channel
 * 6. With no id, BindAddInfo offers only a top-level parent entry. With an id, it loads that
 * class, lists all channel 6 classes in a disabled dropdown and selects the loaded one.
 * ClassAddBtn_Click saves the name and a description cut to 800 by GetLengthAll. It updates when
 * the id is positive, otherwise inserts, then redirects to the list or back to the add page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
namespace PRIRONOR.Web.admin.about
{
    /// <summary>
    /// 关于我们类别
    /// </summary>
    public class aboutclass : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox ChannelID_Text;
        protected DropDownList ParentID_List;
        protected TextBox ClassName_Text;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox ClassDes_Text;
        protected Button ClassAddBtn;
        public string channelBar = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (string.IsNullOrEmpty(Request["id"]))
                {
                    // An empty id means add mode. A non-numeric id goes through the integer
                    // conversion and takes whichever branch that result selects.
                    BindAddInfo(0);
                }
                else
                {
                    try
                    {
                        BindAddInfo(Util.GetStringToInt32(Request["id"]));
                    }
                    catch { }
                }
            }
        }
        public void BindAddInfo(int id)
        {
            try
            {
                if (id == 0)
                {
                    channelBar = "添加关于我们";
                    BindDropDownList(0, ParentID_List);
                }
                else if (id > 0)
                {
                    // The dropdown is only for display while editing. The save handler never reads
                    // it and always stores channel 6.
                    ParentID_List.Enabled = false;
                    PRIRONOR.BLL.MT_Channel mchbll = new PRIRONOR.BLL.MT_Channel();
                    channelBar = "修改关于我们";
                    BindDropDownList(id, ParentID_List);

                    // Fields are assigned for each matching row, so with a duplicate Class_ID the
                    // last row read wins.
                    using (SqlDataReader idr = SqlHelper.ExecuteReader("select Class_ID,Class_Name,Class_Des from Class where Class_ID=" + id))
                    {
                        while (idr.Read())
                        {
                            ClassName_Text.Text = idr[1].ToString();
                            ClassDes_Text.Text = idr[2].ToString();
                            ParentID_List.SelectedValue = idr[0].ToString();
                        }
                    }
                }
            }
            catch { }
        }
        public void BindDropDownList(int channelId, DropDownList dlist)
        {
            try
            {
                if (channelId == 0)
                {
                    dlist.Items.Add(new ListItem("顶级类别", "0"));
                }
                else if (channelId > 0)
                {
                    // The channel is fixed at 6, so channelId only chooses between this list and
                    // the single top-level item.
                    DataTable dt = SqlHelper.ExecuteDataTable("select Class_ID,Class_Name from Class where Channel_ID=" + 6);
                    dlist.Items.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        dlist.Items.Add(new ListItem(dt.Rows[i][1].ToString(), dt.Rows[i][0].ToString()));
                    }
                }
            }
            catch { }
        }
        protected void ClassAddBtn_Click(object sender, EventArgs e)
        {
            try
            {
                int nowReceipt = 0;
                PRIRONOR.BLL.MT_ChannelClass mcbll = new PRIRONOR.BLL.MT_ChannelClass();
                string catename = ClassName_Text.Text;
                string catedis = WebUtility.GetLengthAll(WebUtility.InputText(ClassDes_Text.Text, ClassDes_Text.Text.Length), 800);
                SqlParameter[] parameters = { 
                                     new SqlParameter("@Class_Name",SqlDbType.NVarChar,30),
                                     new SqlParameter("@Class_Des",SqlDbType.NVarChar,1000),
                                     new SqlParameter("@Channel_ID",SqlDbType.Int)
                                 };
                // The raw name is cleaned, and the parameter size truncates it to 30 characters.
                parameters[0].Value = Util.ClearUnSafeString(ClassName_Text.Text);
                parameters[1].Value = Util.ClearUnSafeString(catedis);
                parameters[2].Value = 6;
                // The add/edit choice is made again from the request id, not from what the page
                // loaded.
                if (Util.GetStringToInt32(Request["id"]) > 0)
                {
                    nowReceipt = SqlHelper.ExecuteNonQuery(CommandType.Text, "update Class set Class_Name=@Class_Name,Class_Des=@Class_Des,Channel_ID=@Channel_ID  where Class_ID=" + Util.GetStringToInt32(Request["id"]), parameters);
                    // Zero affected rows, for example an id that matches no class, counts as
                    // failure and sends the user to add mode.
                    if (nowReceipt != 0)
                    {
                        alert.showAndGo("修改类别成功！", "aboutclasslist.aspx?channelID=6");
                    }
                    else
                    {
                        alert.showAndGo("发生异常！修改类别失败！", "aboutclass.aspx?id=0");
                    }
                }
                else
                {
                    nowReceipt = SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into Class(Class_Name,Class_Des,Channel_ID)values(@Class_Name,@Class_Des,@Channel_ID)", parameters);
                    if (nowReceipt != 0)
                    {
                        alert.showAndGo("添加类别成功！", "aboutclasslist.aspx?channelID=6");
                    }
                    else
                    {
                        alert.showAndGo("发生异常！添加类别失败！", "aboutclass.aspx?id=0");
                    }
                }
            }
            catch (SqlException)
            {
                // Only SQL errors show a failure message. Any other exception is swallowed, and
                // the page re-renders without feedback.
                alert.showAndGo("发生异常！保存类别失败！", "aboutclass.aspx?id=0");
            }
            catch { }
        }
    }
}
