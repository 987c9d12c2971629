/*
 * Serves a five-character verification code as a GIF image on each page load. Page_Load first
 * calls GenerateCheckCode, which builds the code from cryptographic random bytes and adds it to
 * the response as the CheckCode cookie. It then passes the same string to CreateCheckCodeImage,
 * which draws it over random silver lines and colored dots and writes the encoded image as the
 * response body.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.IO; 
 
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
 
namespace PRIRONOR.Web.admin.tools
{
    public class checkcode : System.Web.UI.Page
    { 
         
        protected void Page_Load(object sender, EventArgs e)
        {   
            CreateCheckCodeImage(GenerateCheckCode());
        }

        /// <summary>
        /// 产生验证码字符串
        /// </summary>
        /// <returns></returns>
        private string GenerateCheckCode()//生成验证码
        {
            int number;//数字
            char code;//代码
            string checkCode = String.Empty;

            System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create();
            byte[] buffer = new byte[4];

            for (int i = 0; i < 5; i++)//长度为5的验证码
            {
                random.GetBytes(buffer);
                // Masking with int.MaxValue clears the sign bit, so the value is never negative
                // and the modulo offsets below stay in range.
                number = BitConverter.ToInt32(buffer, 0) & int.MaxValue;
                 
                // The low bit picks digit or letter and the rest picks which one: 42 is even and
                // gives '0' + 21 % 10 = '1', while 37 is odd and gives 'A' + 18 % 26 = 'S'.
                if (number % 2 == 0)
                    code = (char)('0' + (char)((number / 2) % 10));
                else
                    code = (char)('A' + (char)((number / 2) % 26));

                checkCode += code;//验证码
            }
            // The string that gets drawn is also sent as the CheckCode cookie on this response.
            Response.Cookies.Add(new HttpCookie("CheckCode", checkCode));

            return checkCode;
        }

        private void CreateCheckCodeImage(string checkCode)//验证code 的图片
        {
            // Empty or whitespace input writes no image and leaves the response as it is.
            if (checkCode == null || checkCode.Trim() == String.Empty)
                return;

            // Width allows 12.5 pixels per character, rounded up: five characters give 62.5, so 63
            // pixels, at a fixed height of 22.
            System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)Math.Ceiling((checkCode.Length * 12.5)), 22);
            Graphics g = Graphics.FromImage(image);
           
            try
            {
                //生成随机生成器
                Random random = new Random();

                //清空图片背景色
                g.Clear(Color.White);

                //画图片的背景噪音线
                for (int i = 0; i < 25; i++)
                {
                    int x1 = random.Next(image.Width);//宽度
                    int x2 = random.Next(image.Width);
                    int y1 = random.Next(image.Height);//高度
                    int y2 = random.Next(image.Height);

                    using (Pen linePen = new Pen(Color.Silver))
                        g.DrawLine(linePen, x1, y1, x2, y2);//划线 x 的长度 y 的高度 颜色 
                }

                using (Font font = new System.Drawing.Font("Arial", 12, (FontStyle.Bold | FontStyle.Italic)))
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.Blue, Color.DarkRed, 1.2f, true))
                    g.DrawString(checkCode, font, brush, 2, 2);//字体

                //画图片的前景噪音点
                for (int i = 0; i < 100; i++)
                {
                    int x = random.Next(image.Width);
                    int y = random.Next(image.Height);

                    // SetPixel overwrites single pixels, including ones inside the text, with a
                    // random color.
                    image.SetPixel(x, y, Color.FromArgb(random.Next()));//背景色
                }
                    //画图片的边框线
                using (Pen borderPen = new Pen(Color.Silver))
                    g.DrawRectangle(borderPen, 0, 0, image.Width - 1, image.Height - 1);
                
                // The bitmap is encoded to GIF in memory, then the buffered content is cleared and
                // replaced with the image bytes under a GIF content type.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                Response.ClearContent();
                Response.ContentType = "image/Gif";
                Response.BinaryWrite(ms.ToArray());
            }
            finally
            {
                // Releasing in finally frees the Graphics and Bitmap even when drawing or saving
                // throws.
                g.Dispose();
                image.Dispose();
            }
        }
      
    }
}
