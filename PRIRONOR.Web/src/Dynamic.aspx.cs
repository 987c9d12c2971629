/*
 * Writes a stored dynamic page straight into the response, then appends a script that adds a
 * right-aligned footer table holding a link to the end of the body. The page ID is the first
 * '&'-separated segment of the raw query string, so "Dynamic.aspx?25&x=1" loads page 25. Content
 * comes from TemplateDo.GetDynamicPage and goes through GetStringData.GetResultStr before it is
 * written.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.TemplateAction;
using System.Text;

namespace PRIRONOR.Web
{
    public partial class Dynamic : System.Web.UI.Page
    {

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindData();
            }

        }
        public void BindData()
        {
            int newsID = 0;
            // The raw query string is used, not a name=value parameter, so the ID is whatever
            // precedes the first '&'.
            string requestStr = Request.ServerVariables["QUERY_STRING"];
            try
            {
                // A missing, empty or non-numeric segment, such as "abc&x", throws here and leaves
                // newsID at 0.
                newsID = int.Parse(requestStr.Split('&')[0]);
            }
            catch
            {
                newsID = 0;
            }
            // ID 0 is treated as "no page", and nothing is written to the response.
            if (newsID != 0)
            {
                #region
                DataSet ds = new DataSet();
                // Any failure while loading or writing is swallowed, so the response simply ends
                // without the content or footer.
                try
                {
                    ds = TemplateDo.GetDynamicPage("DynamicPage_Content", newsID.ToString());
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is used, even if the query returns several.
                        DataRow dr = ds.Tables[0].Rows[0];
                        GetStringData GetStr = new GetStringData();
                        // The stored content is written directly with Response.Write rather than
                        // through controls, so it forms the page output itself.
                        Response.Write(GetStr.GetResultStr(dr["DynamicPage_Content"].ToString()));
                        //插入广告
                        StringBuilder sb_footerAD = new StringBuilder();
                        // The script builds a one-cell table in the DOM and appends it as the last
                        // child of body, so the link appears after the stored content.
                        sb_footerAD.Append("<script type=\"text/javascript\">");
                        sb_footerAD.Append("var mybody=document.getElementsByTagName(\"body\").item(0);   ");
                        sb_footerAD.Append(" mytable = document.createElement(\"TABLE\");       ");
                        sb_footerAD.Append("   mytablebody = document.createElement(\"TBODY\");     ");
                        sb_footerAD.Append("   mycurrent_row=document.createElement(\"TR\");             ");
                        sb_footerAD.Append("  mycurrent_cell=document.createElement(\"TD\");  ");
                        sb_footerAD.Append("  mycurrent_cell.style.backgroundColor=\"#ffffff\";  ");
                        sb_footerAD.Append("   mycurrent_cell.innerHTML=\"<a href='http://www.vendor.example' target='_blank'>示例科技免费提供</a>\";    ");
                        
                        // An empty text node is appended after the link's HTML and adds nothing
                        // visible.
                        sb_footerAD.Append("  currenttext=document.createTextNode(\"\");                ");
                        sb_footerAD.Append("  mycurrent_cell.appendChild(currenttext);                  ");
                        sb_footerAD.Append("  mycurrent_row.appendChild(mycurrent_cell);    ");
                        sb_footerAD.Append(" mytablebody.appendChild(mycurrent_row);        ");
                        sb_footerAD.Append("  mytable.appendChild(mytablebody);         ");
                        sb_footerAD.Append("  mybody.appendChild(mytable);          ");
                        sb_footerAD.Append(" mytable.setAttribute(\"border\",\"0\");  ");
                        sb_footerAD.Append("  mytable.setAttribute(\"width\",\"100%\");  ");
                        sb_footerAD.Append(" mytable.style.textAlign=\"right\";  ");
                        sb_footerAD.Append("</script> ");
                        Response.Write(sb_footerAD.ToString());
                    }
                }
                catch
                {

                }
                #endregion
            }
        }
        #endregion


    }
}
