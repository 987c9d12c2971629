/*
 * Writes the message board's main template on the first load, without caching, and follows it with
 * a script that adds a right-aligned credit row at the end of the body. Postbacks get neither the
 * template nor the script.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.Msg
{
    public class index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Output goes straight into the response during Page_Load, so it comes before any
                // markup the page renders itself.
                Response.Write(TemplateDo.GetAnalysisContent(4, 1));
                // The script stays after the template because it looks up the body through
                // item(0), which needs the body element parsed by the time the script executes.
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
                // These attributes still take effect after insertion: the credit row spans the
                // full width with no border.
                js.Append(" mytable.setAttribute(\"border\",\"0\");  ");
                js.Append("  mytable.setAttribute(\"width\",\"100%\");  ");
                js.Append(" mytable.style.textAlign=\"right\";  ");
                js.Append("</script> ");
                Response.Write(js.ToString());
            }
        }
    }
}
