/*
 * Shows the registration form template only when the request carries a non-empty action value;
 * otherwise it sends the browser to the terms page under the application's install directory. The
 * credit script follows the form, and nothing is written on postbacks.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIRONOR.TemplateAction;
namespace PRIRONOR.Web.User
{
    public class Reg : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Request[...] searches the query string, form, cookies and server variables, so
                // any non-empty value passes. For example, Reg.aspx?action=1 renders the form,
                // while a missing or empty action leads to the redirect.
                if (!string.IsNullOrEmpty(Request["action"]))
                {
                    Response.Write(TemplateDo.GetAnalysisContent(7, 1));
                }
                else
                {
                    // Application["webInstallDir"] must be set and must end with a slash; for
                    // example, "/site/" gives "/site/User/RegRead.aspx". Response.Redirect ends
                    // the response, so the script below is written only after the form.
                    Response.Redirect(HttpContext.Current.Application["webInstallDir"].ToString() + "User/RegRead.aspx");
                }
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
}
