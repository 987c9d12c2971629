/*
 * Writes a second message board template on the first load and then the credit script that appends
 * a full-width, right-aligned link row to the body. Postbacks write nothing.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.Msg
{
    public class Msg : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Unlike the home page, no cache is used here, so the template content is
                // regenerated on each first load. It is written before the page's own markup
                // renders.
                Response.Write(TemplateDo.GetAnalysisContent(4, 2));
                // This has to follow the template output, because the script reaches the body with
                // getElementsByTagName and item(0) and adds its table as the body's last child.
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
                // The width of 100% combined with right text alignment places the link flush with
                // the right edge.
                js.Append("  mytable.setAttribute(\"width\",\"100%\");  ");
                js.Append(" mytable.style.textAlign=\"right\";  ");
                js.Append("</script> ");
                Response.Write(js.ToString());
            }
        }
    }
}
