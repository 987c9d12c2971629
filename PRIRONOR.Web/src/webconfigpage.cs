using System;
using System.Web;
using PRIRONOR.TemplateAction;
using System.Text;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web
{
    public class webconfigpage : System.Web.UI.Page
    {
        public int webid = 1;
        /// <summary>
        /// Runs before Load in derived pages, so webid already reflects the request host by the
        /// time Page_Load runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            webid = getwebid(Request.Url.Host);
        }

        public int getwebid(string weburl)
        {

            return WebSite.GetWebSiteID(weburl);
        }

        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="msg">提示信息</param>
        public static void Show_Msg(string msg)
        {
            // msg is placed inside a double-quoted script string. Response.End then stops the
            // request, so no caller code after this call runs.
            HttpContext.Current.Response.Write("<script>alert(\"" + msg + "\");history.back();</script>");
            HttpContext.Current.Response.End();
        }
        /// <summary>
        /// 提示信息
        /// </summary>
        /// <param name="msg">提示信息</param>
        public static void Show_Msg(string msg, string url)
        {
            // Same as above, except that the browser goes to url instead of back in its history.
            HttpContext.Current.Response.Write("<script>alert(\"" + msg + "\");location.href='" + url + "';</script>");
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// 查找区域列表
        /// </summary>
        public static void WriteAreaList()
        {
            // Each province adds its id, then "#", then one option tag per city, then a comma. For
            // example, provinces 1 and 2 give "1#<option…>…,2#<option…>,". Nothing is written when
            // MT_Provice has no rows.
            System.Data.DataTable dt = SqlHelper.ExecuteDataTable("select ProviceId from MT_Provice ");
            if (dt.Rows.Count > 0)
            {
                System.Text.StringBuilder areaList = new System.Text.StringBuilder();
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    areaList.Append(dt.Rows[i][0].ToString() + "#");

                    using (System.Data.SqlClient.SqlDataReader dr = SqlHelper.ExecuteReader("select CityId,CityName from MT_City where ProviceId=" + int.Parse(dt.Rows[i][0].ToString())))
                    {
                        while (dr.Read())
                        {
                            areaList.Append("<option value=\"" + dr[0] + "\">" + dr[1] + "</option>");
                        }
                    }

                    areaList.Append(",");

                }

                string Fn = HttpContext.Current.Server.MapPath("~/temp/secarealist.txt");
                // Trimming removes the final comma, so splitting the text on commas gives one
                // chunk per province.
                string shtml = areaList.ToString().Trim().TrimEnd(',').TrimStart(',');
                Util.WriteFileText(Fn, shtml, false);
            }
        }
    }
}
