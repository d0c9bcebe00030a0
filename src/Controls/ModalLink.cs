using System.Web;
using System.Web.UI;

namespace Valbeto.Evolution.Controls
{
    /// <summary>
    /// A link that opens a page meant for a modal window, with HeaderText as its title and text.
    /// </summary>
    public class ModalLink : Control
    {
        public string NavigateUrl
        {
            get { return (string)ViewState["NavigateUrl"] ?? string.Empty; }
            set { ViewState["NavigateUrl"] = value; }
        }

        public string HeaderText
        {
            get { return (string)ViewState["HeaderText"] ?? string.Empty; }
            set { ViewState["HeaderText"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<a id=\"{0}\" href=\"{1}\" title=\"{2}\">{3}</a>", ClientID, HttpUtility.HtmlAttributeEncode(NavigateUrl), HttpUtility.HtmlAttributeEncode(HeaderText), HttpUtility.HtmlEncode(HeaderText));
        }
    }
}
