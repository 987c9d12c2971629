// A stand-in for FredCK.FCKeditorV2.FCKeditor (the FCKeditor.Net rich-text editor control), for this project.
// Written from this site's callers, which use only Value (string get/set): it renders a plain <textarea>
// named by the control's UniqueID, takes the posted text back as Value on postback and keeps Value in
// view state. No editor script is served; pages that post HTML through it still need ValidateRequest="false".
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
    /// <summary>
    /// Rich-text editor control: a textarea whose text posts back as <see cref="Value"/>.
    /// </summary>
    [DefaultProperty("Value")]
    [ValidationProperty("Value")]
    [ToolboxData("<{0}:FCKeditor runat=\"server\"></{0}:FCKeditor>")]
    public class FCKeditor : WebControl, IPostBackDataHandler
    {
        /// <summary>
        /// The edited HTML text; kept in view state, replaced by the posted text on postback.
        /// </summary>
        [DefaultValue("")]
        public string Value
        {
            get { return (string)(ViewState["Value"] ?? string.Empty); }
            set { ViewState["Value"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Textarea; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "20");
            writer.AddAttribute(HtmlTextWriterAttribute.Cols, "80");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // A textarea keeps a leading line break only when another one comes before it.
            writer.WriteLine();
            writer.Write(HttpUtility.HtmlEncode(Value));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Value)
            {
                return false;
            }
            Value = posted;
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
