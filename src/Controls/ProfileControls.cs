using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Controls
{
    /// <summary>
    /// Renders the evaluated name of its content fragment, kept in view state.
    /// </summary>
    public class ContentFragmentTokenStringControl : Control
    {
        public IContentFragmentToken ContentFragment
        {
            set { ViewState["Text"] = value == null ? null : value.Evaluate(null); }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.WriteEncodedText((string)ViewState["Text"] ?? string.Empty);
        }
    }

    /// <summary>
    /// Writes the page head's script and style references, for a page shown in a modal.
    /// </summary>
    public class RenderHead : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (Page.Header == null)
                return;
            foreach (Control control in Page.Header.Controls)
                if (!(control is HtmlTitle) && !(control is HtmlMeta))
                    control.RenderControl(writer);
        }
    }

    /// <summary>
    /// A repeater whose items are wrapped in an element carrying its client id, for scripts.
    /// </summary>
    public class WrappedRepeater : Repeater
    {
        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            base.Render(writer);
            writer.RenderEndTag();
        }
    }
}
