/*
 * Starts an online payment for one cart of the signed-in user. It reads the MT_Cart row that
 * matches v_oid and the userid cookie, and copies its seller, amount, description and order number
 * into an Md5Pay object. It takes the key and account from the MT_PayOnLine row matched by
 * pay_Name, then asks Md5Pay for a URL. Success redirects there. Otherwise the returned text is
 * shown in an alert and the browser goes back. Page_Load is attached to Load through
 * InitializeComponent during OnInit.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Data.SqlClient;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.Old_App_Code;

namespace PRIRONOR.Web.tenpay
{
    public partial class md5_pay : System.Web.UI.Page
    {
        protected HtmlForm form1;
        Md5Pay md5pay = new Md5Pay();
        int userid = 0;
        int ruserid = 0;


        private void Page_Load(object sender, System.EventArgs e)
        {
            int ProductId = 0;
            if (!string.IsNullOrEmpty(Request["v_oid"])) {

                ProductId = Util.GetStringToInt32(Request["v_oid"]); 
            }
            
            // Show_Msg ends the response, so a missing or non-positive v_oid stops the request
            // here.
            if (ProductId <= 0)
            {
                webconfigpage.Show_Msg("参数无效！");
            }

            // The cart id goes into the SQL text while the user id is a parameter. A cart owned by
            // another user returns no row, and md5pay keeps whatever values it had.
            using (SqlDataReader dr = SqlHelper.ExecuteReader(System.Data.CommandType.Text, "select * from MT_Cart where cart_ID=" + Util.GetStringToInt32(Request["v_oid"]) + " and cart_UID=@uid", new SqlParameter("@uid", Util.GetStringToInt32(Util.GetCookie("userid")))))
            {
                while (dr.Read())
                {
                    md5pay.Mch_name = dr["suser"].ToString();
                    md5pay.Date = System.DateTime.Now.ToString("yyyyMMdd");
                    md5pay.Mch_price = Convert.ToDouble(dr["cart_Amount"]);
                    md5pay.Transport_desc = "见网站详细";
                    md5pay.Transport_fee = 0;
                    md5pay.Mch_desc = dr["cart_Des"].ToString();
                    md5pay.Need_buyerinfo = 2;
                    md5pay.Mch_type = 1;
                    md5pay.Mch_vno = dr["cart_OrderNo"].ToString();
                    md5pay.Attach = "CreateIdeal";
                    userid = Util.GetStringToInt32(dr["cart_UID"].ToString());
                    ruserid = Util.GetStringToInt32(dr["cart_UID"].ToString());
                }
            }
            string pay_type = "SELECT * FROM MT_PayOnLine where pay_Name='财付通' ";
            try
            {
                using (SqlDataReader dr1 = SqlHelper.ExecuteReader(pay_type))
                {
                    while (dr1.Read())
                    {
                        md5pay.Key = dr1["pay_MiYao"].ToString();
                        md5pay.Chnid = dr1["pay_ZhangHao"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // After this error text is written, the code still goes on to request a pay URL.
                Response.Write("查询财付通时出错！" + ex.Message);
            }

            string url = "";
            // On failure, the out value carries the message instead of a URL and is HTML-encoded
            // before it goes into the alert.
            if (!md5pay.GetPayUrl(out url))
            {
                webconfigpage.Show_Msg(Server.HtmlEncode(url));
            }
            else
            {

                Response.Redirect(url);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
