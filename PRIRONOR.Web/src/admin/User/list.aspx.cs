/*
 * User_Modi edits one MT_User member record, identified by the uid request value. On first load it
 * fills the grade drop-down from MT_grade. Then, if uid is present, BindData fills every field
 * from that user's row, selecting sex and grade only when the stored value matches an existing
 * list item. getlever must therefore run before BindData. modiBtn_Click runs only after the page
 * validators pass. It writes the fields back through parameters, keeps the current score when the
 * score box is not a whole number, then shows a message and goes to the manage page on success, or
 * back to this page on failure or exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;

namespace PRIRONOR.Web.admin.User
{
    public class User_Modi : PageBase
    {
        protected HtmlForm form1;
        protected Label msg;
        protected Label uName;
        protected DropDownList bdlever;
        protected TextBox score;
        protected TextBox email;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected RadioButtonList sex;
        protected TextBox rname;
        protected TextBox tel;
        protected TextBox addr;
        protected TextBox qq;
        protected TextBox msn;
        protected TextBox borndate;
        protected TextBox fax;
        protected TextBox post;
        protected Button modiBtn;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!Page.IsPostBack)
            {

                // The grade list must be filled before BindData, or the stored grade could not be
                // selected.
                getlever();
                #region 检查参照判断
                // Without uid the form stays empty, and modiBtn_Click, which checks uid too, saves
                // nothing.
                if (!string.IsNullOrEmpty(Request["uid"]))
                {
                    BindData(Request["uid"]);
                }
                #endregion
                #region 清理TEXTBOX文本错误信息
                WebUtility.WebControlOnblur(email);
                WebUtility.WebControlOnblur(rname);
                WebUtility.WebControlOnblur(tel);
                WebUtility.WebControlOnblur(addr);
                WebUtility.WebControlOnblur(qq);
                WebUtility.WebControlOnblur(msn);
                WebUtility.WebControlOnblur(borndate);
                WebUtility.WebControlOnblur(fax);
                WebUtility.WebControlOnblur(post);
                WebUtility.WebControlOnblur(score);
                #endregion
                // Sets the onblur attribute to call the client function checkDateTime, which must
                // exist in the page's script.
                borndate.Attributes.Add("onblur", "checkDateTime(this)");
            }
        }





        public void BindData(string userID)
        {
            #region 绑定表单
            try
            {
                // top 1 limits the read to at most one row. The uid text is turned into an integer
                // before it is joined into the query.
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select  top 1 * from MT_User where u_ID=" + Util.GetStringToInt32(userID) + ""))
                {
                    while (dr.Read())
                    {
                        uName.Text = dr["u_Name"].ToString();
                        email.Text = dr["u_Email"].ToString();
                        // Setting SelectedValue to a value that is not in the list throws.
                        // FindByValue guards against that and leaves the default selection.
                        if (sex.Items.FindByValue(dr["u_Sex"].ToString()) != null) sex.SelectedValue = dr["u_Sex"].ToString();
                        rname.Text = dr["u_RName"].ToString();
                        tel.Text = dr["u_Tel"].ToString();
                        addr.Text = dr["u_Addr"].ToString();
                        qq.Text = dr["u_QQ"].ToString();
                        msn.Text = dr["u_MSN"].ToString();
                        // A null or malformed date gives text that Convert.ToDateTime rejects. The
                        // exception is swallowed and the box stays empty. A valid date is shown in
                        // the server culture's short format.
                        try { borndate.Text = System.Convert.ToDateTime(dr["u_BornDate"].ToString()).ToShortDateString(); }
                        catch { }
                        fax.Text = dr["u_Fax"].ToString();
                        post.Text = dr["u_Post"].ToString();
                        if (bdlever.Items.FindByValue(dr["u_grade"].ToString()) != null) bdlever.SelectedValue = dr["u_grade"].ToString();
                        // Any other failure while reading, such as a missing column, is swallowed
                        // by the catch below, which can leave the form partly filled.
                        score.Text = dr["score"].ToString();
                    }
                }
            }
            catch
            {
            }
            #endregion
        }


        /// <summary>
        /// 获取会员等级
        /// </summary>
        public void getlever()
        {
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select id,gradeName from MT_grade"))
            {
                bdlever.Items.Clear();
                while (dr.Read())
                {
                    // The visible text is cut by GetSomeString with a length of 8. The value is
                    // the grade id, which is what gets stored in u_grade.
                    bdlever.Items.Add(new ListItem(Util.GetSomeString(dr[1].ToString(), 8), dr[0].ToString()));
                }
            }
        }

        protected void modiBtn_Click(object sender, EventArgs e)
        {
            // False when any validator on the page fails, and in that case nothing is written.
            if (this.Page.IsValid)
            {
                #region 处理
                try
                {
                    if (!string.IsNullOrEmpty(Request["uid"]))
                    {
                      

                        //基本资料
                        string strsql = "update MT_User set u_Email=@u_Email,u_Sex=@u_Sex,u_RName=@u_RName,u_Tel=@u_Tel,u_Addr=@u_Addr,"
                            + "u_QQ=@u_QQ,u_MSN=@u_MSN,u_BornDate=@u_BornDate,u_Fax=@u_Fax,u_Post=@u_Post,u_grade=@u_grade,score=ISNULL(@score,score) where u_ID=" + Util.GetStringToInt32(Request["uid"]);

                        string u_Email = email.Text;
                        string u_Sex = sex.SelectedValue;
                        string u_RName = rname.Text;
                        string u_Tel = tel.Text;
                        string u_Addr = addr.Text;
                        string u_QQ = qq.Text;
                        string u_MSN = msn.Text;
                        string u_BornDate = borndate.Text;
                        string u_Post = post.Text;
                        string u_Fax = fax.Text;
                        string u_grade = bdlever.SelectedValue;
                        SqlParameter[] parms = {
                                             new SqlParameter("@u_Email",SqlDbType.NVarChar,50) 
		                                      ,new SqlParameter("@u_Sex",SqlDbType.NVarChar,4)
		                                      ,new SqlParameter("@u_RName",SqlDbType.NVarChar,16)
		                                      ,new SqlParameter("@u_Tel",SqlDbType.NVarChar,25)
		                                      ,new SqlParameter("@u_Addr",SqlDbType.NVarChar,100)  
		                                      ,new SqlParameter("@u_QQ",SqlDbType.NVarChar,25)   
		                                      ,new SqlParameter("@u_MSN",SqlDbType.NVarChar,50)
		                                      ,new SqlParameter("@u_BornDate",SqlDbType.NVarChar,30)
		                                      ,new SqlParameter("@u_Fax",SqlDbType.NVarChar,25)   
		                                      ,new SqlParameter("@u_Post",SqlDbType.NVarChar,25)
                                              ,new SqlParameter("@u_grade",SqlDbType.NVarChar,150)  
                                              ,new SqlParameter("@score",SqlDbType.Int)
											};
                        parms[0].Value = u_Email;
                        parms[1].Value = u_Sex;
                        parms[2].Value = u_RName;
                        parms[3].Value = u_Tel;
                        parms[4].Value = u_Addr;
                        parms[5].Value = u_QQ;
                        parms[6].Value = u_MSN;
                        // The birth date is sent as text, so converting it is left to the
                        // database.
                        parms[7].Value = u_BornDate;
                        parms[8].Value = u_Fax;
                        parms[9].Value = u_Post;
                        parms[10].Value = u_grade;
                        int scoreVal;
                        // "120" stores 120. An empty or non-numeric box such as "abc" sends
                        // DBNull, and ISNULL(@score,score) in the update keeps the stored score.
                        parms[11].Value = int.TryParse(score.Text, out scoreVal) ? (object)scoreVal : DBNull.Value;
                        int Count = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, strsql, parms);
                        // Count is 0 when no user has that id, which leads to the failure message.
                        if (Count > 0)
                        {
                            alert.showAndGo("温馨提示：更新基本资料成功！", "User_Manage.aspx");
                        }
                        else
                        {
                            alert.showAndGo("温馨提示：更新基本资料失败！", "User_Modi.aspx?uid=" + Request["uid"]);
                        }
                    }
                }
                catch
                {
                    // Any exception while building or running the update lands here and sends the
                    // user back to edit the same uid.
                    alert.showAndGo("温馨提示：更新基本资料失败！", "User_Modi.aspx?uid=" + Request["uid"]);
                }
                #endregion
            }

        }
    }
}
