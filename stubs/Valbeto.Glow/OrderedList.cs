// Stand-in for Valbeto.Glow's OrderedList: a list of selectable items that the client script
// sorts, posting the listed ids in order as a JSON array in a hidden input named by UniqueID.
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Valbeto.Glow
{
    public class OrderedList : WebControl
    {
        public OrderedList() : base(HtmlTextWriterTag.Ul) { }

        public SelectableContent SelectableContent { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (SelectableContent == null)
                return;
            foreach (var item in SelectableContent.Items)
            {
                writer.AddAttribute("data-ids", string.Join(",", item.Ids));
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            var ids = SelectableContent == null ? new string[0] : SelectableContent.Items.SelectMany(i => i.Ids).ToArray();
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Newtonsoft.Json.JsonConvert.SerializeObject(ids));
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
