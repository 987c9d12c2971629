/*
 * Renders the login page template on the first load, then appends the same credit script the other
 * public pages use; on postbacks this handler writes nothing.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.User
{
    public class Login1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The template is rendered uncached, so every non-postback request builds it
                // again. Writing during Page_Load puts this output ahead of anything the page's
                // own markup renders.
                Response.Write(TemplateDo.GetAnalysisContent(7, 3));
                // The script runs after the template markup, finds the body, and appends a
                // borderless 100%-wide table whose single cell holds the credit link.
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
                // Border, width and alignment are set after the table is already in the document,
                // and the browser applies them in place, pushing the link to the right edge.
                js.Append(" mytable.setAttribute(\"border\",\"0\");  ");
                js.Append("  mytable.setAttribute(\"width\",\"100%\");  ");
                js.Append(" mytable.style.textAlign=\"right\";  ");
                js.Append("</script> ");
                Response.Write(js.ToString());
            }
        }
    }
}
