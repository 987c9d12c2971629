/*
 * Admin form that adds or edits one MT_about entry: a name, a body text and a category taken from
 * the Class rows with Channel_ID 6. Page_Load fills the category list first. When an id is in the
 * query, it then loads that row into the controls and switches the heading text held in name.
 * actionbtn_Click rejects a name already used by a different row. It then runs an update when an
 * id is present, or otherwise an insert that returns the new identity. After a successful save the
 * inputs are locked or hidden, and msg shows links to continue or go to abouts.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using System.Data;

namespace PRIRONOR.Web.admin.about
{
    public partial class addabout : PageBase
    {
        #region 添加页面
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)//判断是否为返回提交
            {
                // The symbols in Util.UnSafeSymbol are placed inside square brackets, so the
                // pattern matches any one of them.
                Util.TextBoxOnblurClear(title, "[" + Util.UnSafeSymbol + "]");//去掉不需要的符号。  
                // Bind_list must run before Bind_Edit, because SelectedValue can only pick an item
                // that DBlist already holds.
                Bind_list();               
                if (!string.IsNullOrEmpty(Request["id"]))
                {
                    // int.Parse throws on a non-numeric id, whereas the click handler reads the
                    // same value with GetStringToInt32.
                    Bind_Edit(int.Parse(Request["id"]));
                    name = "修改";
                }
            }
        }


        /// <summary>
        /// Heading text shown by the page. Each request resets it to the add text, and it becomes
        /// the edit text only on a first load that has an id.
        /// </summary>
        public string name = "添加";
        /// <summary>
        /// 绑定要修改的数据
        /// </summary>
        /// <param name="id"></param>
        public void Bind_Edit(int id)
        {
            // An id of 0 or less loads nothing and leaves the form blank.
            if (id > 0)
            {
                using (SqlDataReader dr = SqlHelper.ExecuteReader("select top 1 aboutname,aboutdes,classID from MT_about where id=" + id))
                {
                    while (dr.Read())
                    {
                        title.Text = dr[0].ToString();

                        content.Value = dr[1].ToString();

                        // classID selects the matching category among the items added by
                        // Bind_list.
                        DBlist.SelectedValue = dr[2].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 绑定分类列表
        /// </summary>
        public void Bind_list()
        {
            // Clearing first keeps items from being duplicated if this runs again on the same
            // request.
            DBlist.Items.Clear();
            using (SqlDataReader dr = SqlHelper.ExecuteReader("select Class_ID,Class_Name from Class where Channel_ID=6"))
            {
                while (dr.Read())
                {
                    DBlist.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));
                }
            }
        }

        #region 数据提交

        /// <summary>
        /// 数据提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void actionbtn_Click(object sender, EventArgs e)
        {
            msg.Text = string.Empty;
            if (Page.IsValid)
            {
                if (!string.IsNullOrEmpty(title.Text) && !string.IsNullOrEmpty(content.Value))
                {
                    // In edit mode the row's own id is excluded. For example, saving id 3 with its
                    // unchanged name only clashes if some other row has that name.
                    if (IsExistsFileName(Util.GetStringToInt32(Request["id"]), title.Text))
                    {
                        msg.Text = "此文件名称已经存在了！";
                    }
                    else
                    {
                        // The same three parameters serve both the update branch and the insert
                        // branch.
                        SqlParameter[] param = {
					                           new SqlParameter("@aboutname",SqlDbType.NVarChar,30),
                                               new SqlParameter("@aboutdes",SqlDbType.NText),                  
					                           new SqlParameter("@classID",SqlDbType.Int)					                           
			                                   };
                        param[0].Value = title.Text;

                        param[1].Value = content.Value;

                        // SelectedValue is a string and is converted to Int when the command runs.
                        param[2].Value = DBlist.SelectedValue;
                        if (!string.IsNullOrEmpty(Request["id"]))
                        {
                            int ret = SqlHelper.ExecuteNonQuery(CommandType.Text, "update MT_about set aboutname=@aboutname,aboutdes=@aboutdes,classID=@classID where id=" + int.Parse(Request["id"]), param);
                            if (ret > 0)
                            {
                                msg.Text = "修改成功！<a href='addabout.aspx?id=" + Request["id"] + "'>继续修改</a> <a href='abouts.aspx'>管理</a> ";
                                // Locks or hides the inputs so the saved content is not posted a
                                // second time from this view. The links in msg start a fresh edit
                                // or add.
                                title.Enabled = false;
                                content.Visible = false;
                                actionbtn.Visible = false;
                            }
                            else
                            {
                                msg.Text = "添加失败！";
                            }
                        }
                        else
                        {
                            int newsid = 0;
                            // The batch inserts the row and then selects @@identity, which
                            // ExecuteScalar returns as the first value. For example, identity 12
                            // becomes the string "12" and gives newsid 12. If parsing fails,
                            // newsid stays 0 and the failure text is shown.
                            int.TryParse(SqlHelper.ExecuteScalar(CommandType.Text, "insert into MT_about(aboutname,aboutdes,classID) values(@aboutname,@aboutdes,@classID);select @@identity;", param).ToString(), out newsid);
                            if (newsid > 0)
                            {
                                msg.Text = "添加成功！<a href='addabout.aspx'>继续添加</a> <a href='abouts.aspx'>管理</a> ";
                                title.Enabled = false;
                                content.Visible = false;
                                actionbtn.Visible = false;
                            }
                            else
                            {
                                msg.Text = "添加失败！";
                            }
                        }
                    }
                }
                else
                {
                    msg.Text = "请输入完整信息。";
                }
            }
            else
            {
                // Reached when any validator on the page reports invalid input.
                msg.Text = "暂不能添加信息。";
            }
        }

        #endregion

        #region 检测文件名是否存在
        /// <summary>
        /// 检测文件名是否存在
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>返回值 bool</returns>
        public bool IsExistsFileName(int id, string fileName)
        {
            // An empty name counts as not existing. Any error during the lookup also returns
            // false, so the save goes ahead.
            if (!string.IsNullOrEmpty(fileName))
            {
                try
                {
                    SqlParameter param = new SqlParameter("@aboutname", SqlDbType.NVarChar, 50);
                    param.Value = fileName;
                    string sqltxt = "select top 1 id from MT_about where aboutname=@aboutname and id<>" + id;
                    // When no row matches, ExecuteScalar gives null, which Convert.ToInt32 turns
                    // into 0, meaning "not found".
                    int ret = System.Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, sqltxt, param));
                    return ret > 0 ? true : false;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }
        #endregion
        #endregion
    }
}
