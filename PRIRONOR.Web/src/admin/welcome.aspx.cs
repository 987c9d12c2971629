/*
 * Admin dashboard that, on first load, fills public strings with counts from MT_Cart, MT_User and
 * MT_Msg, plus a site summary from SystemLabel. SystemLabel.GetSysInfo is called before WebName,
 * WebUrl and WebComTel are read for sysweb.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PRIRONOR.DBUtility;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.admin
{
    /// <summary>
    /// 管理工作台
    /// </summary>
    public class welcome : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;

        public string sysweb = string.Empty;
         public string orderno = string.Empty;
        public string orders = string.Empty;
        public string order = string.Empty;
        public string vipuser = string.Empty;
        public string users = string.Empty;
        public string userMsg = string.Empty;
        public string typename = "免费版";
        /// <summary>
        /// Set when the page object is created, as yyyy-MM-dd on the server clock.
        /// </summary>
        public string times = DateTime.Now.ToString("yyyy-MM-dd");
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindData();
                SystemLabel.GetSysInfo();
                sysweb = SystemLabel.WebName + ",网址："+SystemLabel.WebUrl+",公司名称："+SystemLabel.WebComTel;
            }
        }
      /// <summary>
      /// 获取客户端IP
      /// </summary>
        public string getIp()
        {
                  // When a Via header is present, the first entry of X-Forwarded-For is returned;
                  // otherwise REMOTE_ADDR is used. If Via is present but X-Forwarded-For is
                  // missing, the Split call throws and the catch returns UserHostAddress.
                  try
                  {

                            if (System.Web.HttpContext.Current.Request.ServerVariables["HTTP_VIA"] != null)
                            {
                         string tempip = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

                                       return tempip.Split(',')[0];

                                }

                                else
                                {
                                        return System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];

                                }

                            }

                      catch

                           {
                                        return System.Web.HttpContext.Current.Request.UserHostAddress;

                                }

                   }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void BindData()
        {

            // orderno counts carts with cart_IsPay 0 and isfa 0; orders counts the same with
            // cart_IsPay 1.
            orderno = SqlHelper.ExecuteScalar("select count(cart_ID) from MT_Cart where cart_IsPay=0 and isfa=0").ToString();
            orders = SqlHelper.ExecuteScalar("select count(cart_ID) from MT_Cart where cart_IsPay=1 and isfa=0").ToString();
            // The Dateadd/Datediff pair truncates a datetime to midnight, so this count and users
            // cover rows added on the database server's current day.
            order = SqlHelper.ExecuteScalar("select count(cart_ID) from MT_Cart where Dateadd(day,Datediff(day,0, cart_AddDate),0)=Dateadd(day,Datediff(day,0, getdate()),0)").ToString();
            vipuser = SqlHelper.ExecuteScalar("select count(u_ID) from MT_User").ToString();
            users = SqlHelper.ExecuteScalar("select count(u_ID) from MT_User where Dateadd(day,Datediff(day,0, u_AddDate),0)=Dateadd(day,Datediff(day,0, getdate()),0)").ToString();
            // A message counts here when msg_BackDes is null or has zero length.
            userMsg = SqlHelper.ExecuteScalar("select count(msg_ID) from MT_Msg where isnull(datalength(msg_BackDes),0) =0").ToString();

        }
    }
}
