/*
 * Serves the home page markup from the application cache, filling it from the template on a miss,
 * and does so only on the first load, not on postbacks. After the markup it writes a script that
 * builds a borderless, full-width table with one right-aligned credit cell and appends it to the
 * body, so the credit ends up below the template content.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web
{
    public class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Bind();
            }
        }
        public void Bind()
        {
            // A miss rebuilds the entry. The entry is evicted when CacheTxt/WebIndex.txt changes
            // or sixty minutes after insertion, and TimeSpan.Zero means reads never extend that
            // time. Example: an entry filled at 10:00 is rebuilt on the first request after 11:00.
            if (Cache["keyIndex"] == null)
            {
                Cache.Insert("keyIndex", TemplateDo.GetAnalysisContent(1, 1), new System.Web.Caching.CacheDependency(Server.MapPath("CacheTxt/WebIndex.txt")), DateTime.Now.AddMinutes(60), TimeSpan.Zero);
            }
            Response.Write(Cache["keyIndex"]);
            // The script is emitted after the template so the body element exists when item(0)
            // looks it up.
            System.Text.StringBuilder js = new System.Text.StringBuilder();
            js.Append("<script type=\"text/javascript\">");
            js.Append("var mybody=document.getElementsByTagName(\"body\").item(0);   ");
            js.Append(" mytable = document.createElement(\"TABLE\");       ");
            js.Append("   mytablebody = document.createElement(\"TBODY\");     ");
            js.Append("   mycurrent_row=document.createElement(\"TR\");             ");
            js.Append("  mycurrent_cell=document.createElement(\"TD\");  ");
            js.Append("  mycurrent_cell.style.backgroundColor=\"#ffffff\";  ");
            js.Append("   mycurrent_cell.innerHTML=\"<a href='http://www.vendor.example' target='_blank'>示例公司免费提供</a>\";    ");
            js.Append("  currenttext=document.createTextNode(\"\");                ");
            js.Append("  mycurrent_cell.appendChild(currenttext);                  ");
            js.Append("  mycurrent_row.appendChild(mycurrent_cell);    ");
            js.Append(" mytablebody.appendChild(mycurrent_row);        ");
            js.Append("  mytable.appendChild(mytablebody);         ");
            js.Append("  mybody.appendChild(mytable);          ");
            js.Append(" mytable.setAttribute(\"border\",\"0\");  ");
            js.Append("  mytable.setAttribute(\"width\",\"100%\");  ");
            js.Append(" mytable.style.textAlign=\"right\";  ");
            js.Append("</script> ");
            Response.Write(js.ToString());
        }
    }
}
