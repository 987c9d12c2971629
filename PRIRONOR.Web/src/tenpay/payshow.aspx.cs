/*
 * Handles the payment return request. Md5Pay checks the query string and its signature, and when
 * Retcode is 0 and Status is 3, the matching MT_Cart order is marked paid. Only when that update
 * changes a row is the order amount converted through SystemLabel.Getmoneytype and added to the
 * buyer's score, so a repeated return for an already paid order adds no score. Every outcome ends
 * in webconfigpage.Show_Msg with a status text and the path /.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PRIRONOR.TemplateAction;
using PRIRONOR.DBUtility;
using PRIRONOR.Web.controls;
using PRIRONOR.Web.Old_App_Code;
using PRIRONOR.Model;
namespace PRIRONOR.Web.tenpay
{
    public class payshow : System.Web.UI.Page
    {
        protected HtmlForm Form1;

        private void Page_Load(object sender, EventArgs e)
        {
            string info = "";

            Md5Pay resHandler = new Md5Pay();
            string strSql = string.Empty;
            ///判断签名及结果
            if (resHandler.GetPayValueFromUrl(Request.QueryString, out info))  //获取从银行过来的数据，验证发过来的签名是否合法
            {
                
                if (resHandler.Retcode == 0)
                {
                    // int.Parse throws when Status is not numeric, and nothing in this method
                    // catches the exception.
                    if (int.Parse(resHandler.Status) == 3)
                    {
                        //支付成功
                        strSql = "update MT_Cart set cart_IsPay=1 where cart_OrderNo='"+Util.ClearUnSafeString(resHandler.Mch_vno)+"' and isnull(cart_IsPay,0)<>1";
                        int rows = SqlHelper.ExecuteNonQuery(strSql);
                        info = "支付成功";
                        // GetSysInfo is called before SystemLabel.webmoneyper is read for the
                        // score conversion below.
                        SystemLabel.GetSysInfo();

                        // The isnull(cart_IsPay,0)<>1 condition makes rows 0 for an order that was
                        // already paid, which skips the score loop.
                        if (rows > 0)
                        using (SqlDataReader dr = SqlHelper.ExecuteReader("select cart_Amount,cart_UID from MT_Cart where cart_OrderNo='"+Util.ClearUnSafeString(resHandler.Mch_vno)+"'"))
                        {
                            while (dr.Read())
                            {
                                SqlHelper.ExecuteNonQuery("update MT_User set score=score+" + SystemLabel.Getmoneytype(Convert.ToDouble(dr[0]), SystemLabel.webmoneyper) + " where u_ID=" + Util.GetStringToInt32(dr[1].ToString()));
                            }
                        }
                    }
                    else
                    {
                        //支付失败或者异常
                        info = "异常错误";
                    }
                }
                else
                {
                    info = "支付失败";
                }
            }
            else
            {
                info = "认证签名失败";
            }
            webconfigpage.Show_Msg(info, "/");
        }

        /// <summary>
        /// Page_Load runs only because InitializeComponent attaches it to Load here.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
