/*
 * Shows the registration terms template on the first load, followed by the credit script. Reg.aspx
 * redirects visitors here when they arrive without an action value.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.User
{
    public class RegRead : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The template is built on every first load, with no cache. Postbacks skip both
                // this and the script below.
                Response.Write(TemplateDo.GetAnalysisContent(7, 2));
                // The script is appended after the terms markup so the body exists when the script
                // runs. It adds a single-cell table containing the credit link as the body's last
                // element.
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
                // The styling is applied after the table is attached: no border, full width, text
                // aligned right.
                js.Append(" mytable.setAttribute(\"border\",\"0\");  ");
                js.Append("  mytable.setAttribute(\"width\",\"100%\");  ");
                js.Append(" mytable.style.textAlign=\"right\";  ");
                js.Append("</script> ");
                Response.Write(js.ToString());
            }
        }
    }
}
