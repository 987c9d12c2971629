/*
 * Fills the brandlist DataList with every row of MT_TradeClass_Sec on the first GET and shows the
 * HTML-encoded "kindname" request value in the kind label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PRIRONOR.Web.Product
{
    public partial class PrintBrand : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindDataHc(Request["classid"]);
                BindDataBrandPrint();
                // HtmlEncode keeps markup in the query value from being rendered as HTML inside
                // the label.
                kind.Text = HttpUtility.HtmlEncode(Request["kindname"]);
            }
        }

        public void BindDataHc(string kindid)

        {

        }

        public void BindDataBrandPrint()
        {
            try
            {            
                // On any exception the list is left unbound and the page renders without it.
                brandlist.DataSource = PRIRONOR.DBUtility.SqlHelper.ExecuteDataSet(PRIRONOR.DBUtility.SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from   MT_TradeClass_Sec ");
                brandlist.DataBind();
            }
            catch { }

        }
    }
}
