/*
 * Regenerates static HTML pages from templates. BindData fills indexpagelist with the default
 * templates of the default template programme, keyed by TemplateDo.GetFixedPageKey, and fills
 * pagelist with the pages of MT_DynamicPage. The generate button packs the choices into an action
 * query string of dynamic ids, a '|', then fixed keys, and redirects. The next first-load request
 * hides the form and runs UpdateAction, which writes each chosen fixed page through CreateHtml and
 * each dynamic page into ~/Dynamic, then reloads until only the completion message remains.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.admin.Templates
{
    public class mainpage : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl loading;
        protected Label updatemsg;
        protected LinkButton close;
        protected Label msg;
        protected LinkButton selectall;
        protected LinkButton selectunsome;
        protected CheckBoxList indexpagelist;
        protected CheckBoxList pagelist;
        protected CheckBoxList CheckBoxLists;
        protected Button actionbtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
                if (!string.IsNullOrEmpty(Request["action"]))
                {
                    // Clearing the inline display value lets the loading element show while
                    // generation runs in this request.
                    loading.Style.Add("display", "");
                    actionbtn.Visible = false;
                    indexpagelist.Visible = false;
                    pagelist.Visible = false;
                    UpdateAction(Request["action"]);
                }

            }

        }

        protected void actionbtn_Click(object sender, EventArgs e)
        {
            string actionid = string.Empty;

            if (!string.IsNullOrEmpty(Util.GetCheckBoxListVal(pagelist)))
            {
                // Dynamic page ids come first, then '|', then fixed keys; UpdateAction splits on
                // that '|' in the same order.
                actionid = Util.GetCheckBoxListVal(pagelist) + "|" + Util.GetCheckBoxListVal(indexpagelist);
            }
            else
            {
                actionid = Util.GetCheckBoxListVal(indexpagelist);

            }

            // When neither list has a selection, an alert is registered instead of redirecting.
            if (!string.IsNullOrEmpty(actionid.TrimEnd(',').TrimStart('|')))
            {

                Response.Redirect("mainpage.aspx?action=" + actionid);
            }
            else
            {

                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "dokey", " <script>alert('请选择生成项！');</script>");
            }


        }


        /// <summary>
        /// 生成项绑定
        /// </summary>
        public void BindData()
        {

            indexpagelist.Items.Clear();
            using (SqlDataReader dr = DBUtility.SqlHelper.ExecuteReader("select Mo_ID,Mo_Name,Mo_Type,Mo_Channel from MT_templates mo ,MT_TemplateProgramme tp where mo.Mo_Tp=tp.TP_ID  and mo.Mo_IsDefault=1 and tp.TP_IsDefault=1"))
            {
                while (dr.Read())
                {

                    // Mo_Channel and Mo_Type are cast straight to int to build the key, and that
                    // key is what UpdateAction searches for names such as index or news.
                    indexpagelist.Items.Add(new ListItem(dr[1].ToString(), TemplateDo.GetFixedPageKey((int)dr[3], (int)dr[2])));
                }

            }

            pagelist.Items.Clear();
            using (SqlDataReader dr = DBUtility.SqlHelper.ExecuteReader("select DynamicPage_ID,DynamicPage_Name from MT_DynamicPage"))
            {
                while (dr.Read())
                {
                    pagelist.Items.Add(new ListItem(dr[1].ToString(), dr[0].ToString()));


                }
            }

        }

        protected void close_Click(object sender, EventArgs e)
        {
            Response.Redirect("mainpage.aspx");
        }
        /// <summary>
        /// 更新页面
        /// </summary>
        /// <param name="pageList"></param>
        public void UpdateAction(string pageList)
        {
            if (!string.IsNullOrEmpty(pageList))
            {

                string indexpage = string.Empty;
                string pagelist = string.Empty;


                // Without a '|', the whole value is treated as fixed keys and no dynamic page is
                // built.
                if (pageList.Contains("|"))
                {
                    indexpage = pageList.Split('|')[1].Trim().TrimEnd(',').TrimStart(',');
                    pagelist = pageList.Split('|')[0];
                }
                else
                {
                    indexpage = pageList.Trim().TrimEnd(',').TrimStart(',');
                }



                if (!string.IsNullOrEmpty(indexpage))
                {
                    // Keys are matched by substring and each check is independent, so several
                    // pages can be generated in one pass; a list holding newsinfo also passes the
                    // news check and rebuilds both pages.
                    if (indexpage.Contains("index"))
                    {

                        CreateHtml("", "index");
                    }
                    if (indexpage.Contains("Login"))
                    {

                        CreateHtml("User", "Login");
                    }
                    if (indexpage.Contains("Reg"))
                    {

                        CreateHtml("User", "Reg");
                    }
                    if (indexpage.Contains("integral"))
                    {

                        CreateHtml("", "integral");
                    }

                    if (indexpage.Contains("news"))
                    {

                        CreateHtml("Channel/news", "news");
                    }
                    if (indexpage.Contains("newsinfo"))
                    {

                        CreateHtml("Channel/news", "newsinfo");
                    }
                }



                    if (!string.IsNullOrEmpty(pagelist))
                    {

                        // Runs once, before any selected dynamic page is written.
                        Util.DelFilesByDirectory(Server.MapPath("~/Dynamic"));
                        for (int i = 0; i < pagelist.Split(',').Length; i++)
                        {



                            // Each id is converted to an integer before it reaches the SQL, and
                            // only rows with flag 1 produce a file.
                            using (SqlDataReader dr = DBUtility.SqlHelper.ExecuteReader("select DynamicPage_ID,DynamicPage_Name,Dykindid,DynamicPage_Content,DynamicPage_Date from MT_DynamicPage where flag=1 and DynamicPage_ID=" + Util.GetStringToInt32(pagelist.Split(',')[i])))
                            {
                                string Pagecontent = string.Empty;
                                while (dr.Read())
                                {


                                    // SystemLabel.pid is assigned before GetResultStr, so anything
                                    // reading it while the content is rendered sees the current
                                    // page id.
                                    SystemLabel.pid = int.Parse(dr[0].ToString());
                                    GetStringData Pr = new GetStringData();
                                    Pagecontent = Pr.GetResultStr(dr[3].ToString());
                                    // The file name is the page date in yyyyMMddmm form, where mm
                                    // is minutes, followed by the page id, so the name changes
                                    // when the stored date does.
                                    Util.WriteFileText(Server.MapPath("~/Dynamic/" + Convert.ToDateTime(dr[4]).ToString("yyyyMMddmm") + dr[0].ToString() + ".html"), Pagecontent, false);


                                }
                            }
                        }

                    }


                // After dynamic pages are written, the browser reloads with only their ids and no
                // '|'. On that pass the ids land in indexpage and match no fixed key, pagelist
                // stays empty, and the completion branch runs.
                if (!string.IsNullOrEmpty(pagelist))
                {


                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "dokey", " <script>location.href='mainpage.aspx?action=" + HttpUtility.UrlEncode(pagelist) + "';</script>");

                }
                else
                {

                    close.Visible = true;
                    updatemsg.Text = "<img src='/admin/images/success.gif' />  网站页面信息更新完成！";
                    // The meta refresh returns to the plain selection page after one second.
                    Response.Write("<meta http-equiv='refresh' content='1;URL=mainpage.aspx'>");

                }

            }
        }
        protected void updateuserrightinfobtn_Click(object sender, EventArgs e)
        {
            // Writes the current time into usergonggaocache.txt under ~/temp, then alerts that the
            // update finished.
            Util.WriteFileText(Server.MapPath("~/temp/usergonggaocache.txt"), DateTime.Now.ToString(), false);
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "dokey", " <script>alert('系统提示：更新完毕！');</script>");
        }

        /// <summary>
        /// 生成CreateDir文件目录下的fileName文件
        /// </summary>
        public void CreateHtml(string CreateDir, string fileName)
        {
            GetStringData GetStr = new GetStringData();

            // An empty CreateDir writes to the site root, otherwise the file goes into that
            // folder; for example ("User", "Login") targets ~/User/Login.html. Empty analysed
            // content writes nothing.
            string content = TemplateDo.GetAnalysisContents(fileName);
            if (!string.IsNullOrEmpty(content))
            {

                Util.WriteFileText(Server.MapPath("~/" + (string.IsNullOrEmpty(CreateDir) ? "" : CreateDir + "/") + fileName + ".html"), content, false);


            }
        }
        /// <summary>
        /// 反选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void selectunsome_Click(object sender, EventArgs e)
        {


            // Inverts every item's selection in both lists; the items persist across postbacks
            // because BindData only rebuilds them on the first request.
            for (int i = 0; i < pagelist.Items.Count; i++)
            {
                if (!pagelist.Items[i].Selected)

                    pagelist.Items[i].Selected = true; else pagelist.Items[i].Selected = false;


            }

            for (int i = 0; i < indexpagelist.Items.Count; i++)
            {
                if (!indexpagelist.Items[i].Selected)

                    indexpagelist.Items[i].Selected = true; else indexpagelist.Items[i].Selected = false;


            }
        }
        /// <summary>
        /// 全选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void selectall_Click(object sender, EventArgs e)
        {


            // Selects every item in both lists.
            for (int i = 0; i < pagelist.Items.Count; i++)
            {


                pagelist.Items[i].Selected = true;


            }

            for (int i = 0; i < indexpagelist.Items.Count; i++)
            {

                indexpagelist.Items[i].Selected = true;

            }
        }

    }
}
