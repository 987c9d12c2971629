/*
 * Shows a points-exchange form for one product and, on submit, deducts the user's points and
 * records the exchange. Page_Load reads the product row on every request to fill the stock label,
 * unit score and hidden fields. On first load it also fills the recipient fields, the quantity and
 * the user's balance, then shows quantity times unit score as the cost. getred renders the user's
 * saved addresses as radio buttons named raddess. btnadd_Click1 reads the chosen raddess back,
 * reloads the product, checks stock, limit and balance, then runs a guarded score decrement
 * followed by an insert into MT_Integral.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.DBUtility;
using PRIRONOR.Common;
using PRIRONOR.TemplateAction;

namespace PRIRONOR.Web.Product
{
    public partial class addscore : System.Web.UI.Page
    {
        /// <summary>
        /// id holds the current user id, num the product's unit score as an integer, and no the
        /// total points for the chosen quantity; a page instance lives for one request, so each is
        /// recomputed per request.
        /// </summary>
        int id = 0; int num = 0; int no = 0;
        /// <summary>
        /// name gets pro_type and nums gets the unit score as text.
        /// </summary>
        public string name = string.Empty;
        public string nums = string.Empty;
        public string pid = string.Empty;
        /// <summary>
        /// Sto gets proLiit, which btnadd_Click1 treats as a per-exchange quantity limit where 0 or
        /// less means no limit.
        /// </summary>
        public string Sto = string.Empty;
        /// <summary>
        /// tyonam is the spec label built from the typeid query value and stored with the exchange
        /// record.
        /// </summary>
        public string tyonam = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Passes the pattern [^0-9-] to Util for the phone box; the pattern matches any
            // character other than a digit or hyphen.
            Util.TextBoxOnblurClear(txtphon, "[^0-9-]");
            pid = Request.QueryString["proid"];
            // Product fields load on every request, postbacks included, so the markup and the
            // click handler see them; a pid converting to 0 or less skips the query and leaves
            // them empty.
            if (Util.GetStringToInt32(pid) > 0)
            {
                pid = WebUtility.replaceStr(pid);
                // Columns are read by position: 0 pro_id, 1 pro_type, 2 score, 3 Stock, 4 proLiit;
                // reordering this select list changes what every reader below gets.
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select pro_id,pro_type,score,Stock,proLiit from MT_Pro where pro_id=" + Util.GetStringToInt32(pid)))
                {
                    while (reader.Read())
                    {
                        // Only a Stock value of exactly "0" counts as out of stock; any other
                        // text, empty included, shows the in-stock label.
                        if (reader[3].ToString() == "0")
                        {
                            labnum.Text = "缺货";
                        }
                        else
                        {
                            labnum.Text = "<font style='color:#4598D2;'>有货</font>";
                        }
                        
                        name = reader[1].ToString();
                        num = Util.GetStringToInt32(reader[2].ToString());
                        lblpro.Text = reader[2].ToString();
                        nums = reader[2].ToString();
                        // The unit score and the limit are also rendered into the hidden inputs
                        // Hidcbox and hiddes.
                        Hidcbox.Value = nums;
                        Sto = reader[4].ToString();
                        hiddes.Value = Sto;
                        htddid.Value = reader[0].ToString();
                    }
                }
            }
            if (!string.IsNullOrEmpty(Request["typeid"]))
            {
                // typeid is URL-decoded and given a spec prefix; Page_Load runs before the button
                // handler, so this value is ready when the exchange record is inserted.
                tyonam ="规格："+ Server.UrlDecode(Request["typeid"]);
            }
            // Contact fields, quantity and balance are set only on first load, so values the user
            // edits survive postbacks instead of being overwritten.
            if (!IsPostBack)
            {

                // A userid cookie converting to a positive number counts as logged in; otherwise
                // the user is sent to the login page with the current URL as the return target.
                if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
                {
                    using (SqlDataReader reader = SqlHelper.ExecuteReader("select top 1 u_Tel,u_Addr,u_RName from MT_User where u_ID=" + Util.GetStringToInt32(Util.GetCookie("userid"))))
                    {
                        while (reader.Read())
                        {
                            txtname.Text = reader[2].ToString(); txtphon.Text = reader[0].ToString(); txttest.Text = reader[1].ToString();
                        }
                    }
                    // Later readers overwrite earlier ones: profile data first, then the default
                    // address (flag=1), then an address picked by dessid, so the most specific
                    // source wins.
                    using (SqlDataReader reader = SqlHelper.ExecuteReader("select id,uname,uphont,uades,uemail from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid")) + " and flag=1"))
                    {
                        while (reader.Read())
                        {
                            txtname.Text = reader[1].ToString(); txtphon.Text = reader[2].ToString(); txttest.Text = reader[3].ToString();
                        }
                    }
                    pid = Request["proid"];
                    if (Util.GetStringToInt32(pid) > 0)
                    {
                        pid = WebUtility.replaceStr(pid);
                        using (SqlDataReader reader = SqlHelper.ExecuteReader("select pro_id,pro_type,score,Stock,proLiit from MT_Pro where pro_id=" + Util.GetStringToInt32(pid)))
                        {
                            while (reader.Read())
                            {

                                if (reader[3].ToString() == "0")
                                {
                                    labnum.Text = "缺货";
                                }
                                else
                                {
                                    labnum.Text = "<font style='color:#4598D2;'>有货</font>";
                                }
                                name = reader[1].ToString();
                                num = Util.GetStringToInt32(reader[2].ToString());
                                lblpro.Text = reader[2].ToString();
                                nums = reader[2].ToString();
                                Hidcbox.Value = nums;
                                Sto = reader[4].ToString();

                                hiddes.Value = Sto;
                                htddid.Value = reader[0].ToString();
                            }
                        }
                    }
                    if (Util.GetStringToInt32(Request["dessid"]) > 0)
                    {
                        // The uid parameter limits the lookup to addresses owned by the cookie's
                        // user, so a dessid pointing at another user's row returns nothing and the
                        // fields keep their earlier values.
                        using (SqlDataReader reader = SqlHelper.ExecuteReader(CommandType.Text, "select id,uname,uphont,uades,uemail from escdress where id=@id and uid=@uid", new SqlParameter("@id", Util.GetStringToInt32(Request["dessid"])), new SqlParameter("@uid", Util.GetStringToInt32(Util.GetCookie("userid")))))
                        {
                            while (reader.Read())
                            {
                                txtname.Text = reader[1].ToString(); txtphon.Text = reader[2].ToString(); txttest.Text = reader[3].ToString();
                            }
                        }
                    }
                    string productSum = Request["productSum"];
                    if (!string.IsNullOrEmpty(productSum))
                    {
                        productSum = WebUtility.replaceStr(productSum);
                        // A quantity that converts to 0 or throws falls back to 1, and a missing
                        // productSum also gives 1.
                        try
                        {
                            int productSumInt = Util.GetStringToInt32(productSum);
                            if (productSumInt == 0)
                            {
                                productSum = "1";
                            }
                        }
                        catch
                        {
                            productSum = "1";
                        }
                        txtnum.Value = productSum;
                    }
                    else
                    {
                        productSum = "1";
                        txtnum.Value = productSum;
                    }
                    id = Util.GetStringToInt32(Util.GetCookie("userid"));
                    using (SqlDataReader reader = SqlHelper.ExecuteReader("select score from MT_User where u_ID=" + id))
                    {
                        while (reader.Read())
                        {
                            // lblusers keeps the balance read here across postbacks through view
                            // state, and btnadd_Click1 compares the cost against this figure.
                            lblusers.Text = reader[0].ToString();
                        }
                    }
                }
                else
                {
                    alert.showAndGo("提示！请登录后兑换！", "/User/Login.html?url=" + Request.RawUrl.ToString());
                }
                // Cost is quantity times unit score, e.g. quantity 3 at 200 points each gives 600.
                no = Util.GetStringToInt32(txtnum.Value) * Util.GetStringToInt32(lblpro.Text);
                lblsc.Text = "需要积分" + no.ToString();
            }

        }

        #region 输出选择地址
        /// <summary>
        /// Builds the address radio list for the logged-in user. The row with flag 1 is prechecked,
        /// ids run Rad1, Rad2 and so on in read order, and each value is the address id that
        /// btnadd_Click1 reads back from the raddess form field. With no rows, or no login, hidcar
        /// is set to "0".
        /// </summary>
        public string getred()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int i = 0;
            if (Util.GetStringToInt32(Util.GetCookie("userid")) > 0)
            {
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select id,uphont,flag,uname,uades from escdress where uid=" + Util.GetStringToInt32(Util.GetCookie("userid"))))
                {
                    while (reader.Read())
                    {
                        i += 1;
                        if (Util.GetStringToInt32(reader[2].ToString()) == 1)
                        {
                            sb.Append("<input onclick=\"getclose()\" checked=\"checked\"  id=\"Rad" + i + "\" name=\"raddess\" value='" + reader[0].ToString() + "' type=\"radio\" /> 收货人：" + reader[3].ToString() + "&nbsp;&nbsp;地址：<span>" + reader[4].ToString() + "&nbsp;&nbsp;电话：" + Util.GetSomeString(reader[1].ToString(), 30) + "</span><br/>");
                        }
                        else
                        {
                            sb.Append("<input onclick=\"getclose()\"  id=\"Rad" + i + "\" name=\"raddess\" type=\"radio\" value=\"" + reader[0].ToString() + "\"/> 收货人：" + reader[3].ToString() + "&nbsp;&nbsp;地址：<span>" + reader[4].ToString() + "&nbsp;&nbsp;电话：" + Util.GetSomeString(reader[1].ToString(), 30) + "</span><br/>");
                        }
                    }
                }
            }
            if (i == 0)
            {
                hidcar.Value = "0";
            }
            return sb.ToString();
        }
        #endregion

        #region 兑换按钮
        protected void btnadd_Click1(object sender, EventArgs e)
        {
            pid = Request["proid"];
            string stock = string.Empty;
            // A chosen radio replaces the text boxes with that saved address, again limited to the
            // current user's rows.
            if (Util.GetStringToInt32(Request.Form["raddess"]) != 0)
            {
                using (SqlDataReader reader = SqlHelper.ExecuteReader(CommandType.Text, "select id,uname,uphont,uades,uemail from escdress where id=@id and uid=@uid", new SqlParameter("@id", Util.GetStringToInt32(Request.Form["raddess"])), new SqlParameter("@uid", Util.GetStringToInt32(Util.GetCookie("userid")))))
                {
                    while (reader.Read())
                    {
                        txtname.Text = reader[1].ToString(); txtphon.Text = reader[2].ToString(); txttest.Text = reader[3].ToString();
                    }
                }
            }
            if (Util.GetStringToInt32(pid) > 0)
            {
                pid = WebUtility.replaceStr(pid);
                // The product is reloaded so stock and limit are checked against current data;
                // stock is captured only in this pass.
                using (SqlDataReader reader = SqlHelper.ExecuteReader("select pro_id,pro_type,score,Stock,proLiit from MT_Pro where pro_id=" + Util.GetStringToInt32(pid)))
                {
                    while (reader.Read())
                    {
                        name = reader[1].ToString();
                        num = Util.GetStringToInt32(reader[2].ToString());
                        lblpro.Text = reader[2].ToString();
                        nums = reader[2].ToString();
                        htddid.Value = reader[0].ToString();
                        Sto = reader[4].ToString();
                        stock = reader[3].ToString();
                    }
                }
            }
            if (Util.GetStringToInt32(txtnum.Value) > 0)
            {
                // Rejects when Stock is "0" or when a positive limit is exceeded, e.g. limit 2
                // with quantity 3; a limit of 0 never blocks.
                if (stock == "0" || (Util.GetStringToInt32(Sto) > 0 && Util.GetStringToInt32(txtnum.Value) > Util.GetStringToInt32(Sto)))
                {
                    alert.showOnly("提示：库存不足或超过限购数量");
                    return;
                }
                no = Util.GetStringToInt32(txtnum.Value) * Util.GetStringToInt32(lblpro.Text);
                // This first check uses the balance held in lblusers; the update below adds
                // score>=@no, so the decrement succeeds only if the stored balance still covers
                // the cost at write time.
                if (Util.GetStringToInt32(lblusers.Text) >= no)
                {
                    id = Util.GetStringToInt32(Util.GetCookie("userid"));
                    // Zero affected rows means the balance was short or no user row matched, and
                    // no exchange record is written.
                    if (SqlHelper.ExecuteNonQuery(CommandType.Text, "update MT_User set score=score-@no where u_ID=@uid and score>=@no", new SqlParameter("@no", no), new SqlParameter("@uid", id)) > 0)
                    {
                        SqlParameter[] parameter = {
                                                    new SqlParameter("@proid", (object)htddid.Value),
                                                    new SqlParameter("@uid", (object)id),
                                                    new SqlParameter("@integral", (object)no.ToString()),
                                                    new SqlParameter("@num", (object)txtnum.Value),
                                                    new SqlParameter("@photo", (object)Util.ClearUnSafeString(txtphon.Text)),
                                                    new SqlParameter("@tests", (object)Util.ClearUnSafeString(txttest.Text)),
                                                    new SqlParameter("@Rname", (object)txtname.Text),
                                                    new SqlParameter("@ptyoe", (object)tyonam)
                                               };
                        // The record is inserted only after the deduction succeeded; integral
                        // stores the total cost and num the quantity text as entered.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into MT_Integral(proid,uid,integral,num,photo,tests,Rname,ptyoe)values(@proid,@uid,@integral,@num,@photo,@tests,@Rname,@ptyoe)", parameter);
                        alert.showAndGo("兑换成功! 返回积分兑换首页", "/integral.html");
                    }
                    else
                    {
                        alert.showOnly("提示：兑换失败");
                    }
                }
                else
                {
                    lblsc.Text = "需要积分" + no.ToString();
                    alert.showOnly("提示：你的积分不足");
                }
            }
            else
            {
                // A quantity converting to 0 or less is reset to 1 before the message is shown.
                txtnum.Value = "1";
                alert.showOnly("提示:数量不能小于1");
            }
        }
        #endregion
    }
}
