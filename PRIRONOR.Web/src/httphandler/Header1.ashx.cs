/*
 * Accepts a posted product comment and answers with plain text: "1" on success, or a message
 * saying why it was refused. Checks run in order: a Referer must be present, then a product id,
 * then non-empty content, then a login cookie, then at least one order of that product by the
 * user, then a captcha match against the CheckCode cookie. Only after all pass is the comment
 * inserted, and the product's points rise by the posted score only if this user has no earlier
 * comment from the same IP.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using PRIRONOR.TemplateAction;
using PRIRONOR.Common;
using PRIRONOR.DBUtility;

namespace PRIRONOR.Web.httphandler {
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class comments_p : IHttpHandler {
        public void ProcessRequest(HttpContext context) {
            context.Response.ContentType = "text/html";
            //防止下载
            if (context.Request.UrlReferrer != null) {

                string proid_v = context.Request.Form["proid_v"];
                // Content is filtered with Util.UnSafeSymbol and the captcha code with the pattern
                // [^0-9a-zA-Z_], which matches anything but letters, digits and underscore.
                string content_v = Util.ClearUnSafeString(context.Request.Form["content_v"], Util.UnSafeSymbol);
                string code_v = Util.ClearUnSafeString(context.Request.Form["NS_Code_V"], @"[^0-9a-zA-Z_]");
                string score_v = context.Request.Form["score_v"];

                if (!string.IsNullOrEmpty(proid_v)) {
                    int num = 0;
                    if (!string.IsNullOrEmpty(content_v)) {
                        // Either cookie is enough to pass; only both empty counts as not logged
                        // in.
                        if (string.IsNullOrEmpty(Util.GetCookie("username")) && string.IsNullOrEmpty(Util.GetCookie("userid"))) {
                            context.Response.Write("提示：请登录后再评论！");
                        } else {
                            SqlParameter[] orderParameter = {
                                                            new SqlParameter("@uid", SqlDbType.NVarChar, 50),
                                                            new SqlParameter("@pid", SqlDbType.NVarChar, 50)
                                                       };
                            // A null userid cookie is sent as DBNull, which equals no o_UID in
                            // SQL, so the count is 0 and the purchase check fails.
                            orderParameter[0].Value = (object)Util.GetCookie("userid") ?? DBNull.Value;
                            orderParameter[1].Value = proid_v;
                            int allcount = (int)SqlHelper.ExecuteScalar(CommandType.Text, "select count(o_ID) from MT_Order where o_UID=@uid and o_PID=@pid", orderParameter);

                            if (allcount == 0) {
                                context.Response.Write("提示：请购买后再评论！");
                            } else {
                                // The comparison ignores case, so "ab12" matches a stored "AB12".
                                if (string.Compare(Util.GetCookie("CheckCode"), code_v, true) != 0) {
                                    context.Response.Write("提示：验证码错误");
                                } else {
                                    int userid = Util.GetStringToInt32(Util.GetCookie("userid"));
                                    string userName = Util.ClearUnSafeString(Util.GetCookie("username"), Util.UnSafeSymbol);
                                    SqlParameter Parameter1 = new SqlParameter("@ip", SqlDbType.NVarChar, 50);
                                    Parameter1.Value = context.Request.UserHostAddress;

                                    // Counts earlier comments by this user from this IP; any match
                                    // sets num to 0, so only the first comment from a user and IP
                                    // pair adds points, e.g. score_v 5 adds 5 the first time and 0
                                    // after.
                                    int count = (int)SqlHelper.ExecuteScalar(CommandType.Text, "select top 1 count(id) from MT_ProCommen where uid=" + userid + " and userip=@ip", new SqlParameter[] { Parameter1 });
                                    if (count > 0) {
                                        num = 0;
                                    } else {
                                        num = Util.GetStringToInt32(score_v);
                                    }
                                    SqlParameter[] parameter = {
                                                                new SqlParameter("@proid", SqlDbType.Int),
                                                                new SqlParameter("@uid", SqlDbType.Int), 
                                                                new SqlParameter("@Commendes", SqlDbType.NVarChar, 100),
                                                                new SqlParameter("@userip", SqlDbType.NVarChar, 50)
                                                           };
                                    parameter[0].Value = proid_v;
                                    parameter[1].Value = userid;
                                    parameter[2].Value = content_v;
                                    parameter[3].Value = (object)context.Request.UserHostAddress ?? DBNull.Value;
                                    // New comments are stored with flag 1, and the points update
                                    // runs only when the insert affected a row.
                                    if (SqlHelper.ExecuteNonQuery(CommandType.Text, "insert into MT_ProCommen(proid,uid,Commendes,flag,userip)values(@proid,@uid,@Commendes,1,@userip)", parameter) > 0) {
                                        SqlParameter[] proParameter = {
                                                                    new SqlParameter("@proid", SqlDbType.NVarChar, 50)
                                                               };
                                        proParameter[0].Value = proid_v;
                                        SqlHelper.ExecuteNonQuery(CommandType.Text, "update MT_Pro set points=points+" + num + " where pro_id=@proid", proParameter);
                                        // Success is signalled by the bare text 1, distinct from
                                        // every message above.
                                        context.Response.Write("1");
                                    } else {
                                        context.Response.Write("提示：发表评论失败！");
                                    }
                                }
                            }
                        }

                    } else {
                        context.Response.Write("提示：请输入评论内容！");
                    }
                } else {
                    context.Response.Write("提示：此作品不能进行评论！");
                }
            } else {
                context.Response.Redirect("/");
                context.Response.End();
            }
        }

        public bool IsReusable {
            get {
                // Returning false makes ASP.NET create a new handler instance for each request.
                return false;
            }
        }
    }
}
