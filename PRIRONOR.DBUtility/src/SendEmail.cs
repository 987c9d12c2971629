using System.Net;
using System.Net.Mail;
using System.Text;

namespace PRIRONOR.Common
{
    /// <summary>
    /// 通过 SMTP 发送 HTML 邮件
    /// </summary>
    public class SendEmail
    {
        /// <param name="fromEmail">发件人地址</param>
        /// <param name="userName">SMTP 登录名</param>
        /// <param name="password">SMTP 密码</param>
        /// <param name="smtpServer">SMTP 服务器</param>
        /// <param name="toEmail">收件人地址</param>
        public static void Send(string fromEmail, string userName, string password, string smtpServer, string toEmail, string subject, string body)
        {
            using (MailMessage message = new MailMessage(fromEmail, toEmail, subject, body))
            using (SmtpClient client = new SmtpClient(smtpServer))
            {
                message.IsBodyHtml = true;
                message.BodyEncoding = Encoding.UTF8;
                message.SubjectEncoding = Encoding.UTF8;
                client.Credentials = new NetworkCredential(userName, password);
                client.Send(message);
            }
        }
    }
}
