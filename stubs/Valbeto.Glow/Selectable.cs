// Stand-in for Valbeto.Glow's selectable family: SelectableBoxCollection and
// SelectableGroupCollection (items with a text and their ids) and SelectableBoxDropDown (a select
// of the items, class "group-list").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace Valbeto.Glow
{
    public class SelectableItem
    {
        public string Text;
        public string[] Ids;
    }

    public abstract class SelectableContent
    {
        protected SelectableContent(IEnumerable<SelectableItem> items)
        {
            Items = items.ToList();
        }

        public IList<SelectableItem> Items { get; private set; }
    }

    public class SelectableBoxCollection<T> : SelectableContent
    {
        public SelectableBoxCollection(IEnumerable<T> items, Func<T, string> text, Func<T, string[]> ids)
            : base(items.Select(i => new SelectableItem { Text = text(i), Ids = ids(i) })) { }
    }

    public class SelectableGroupCollection<T> : SelectableContent
    {
        public SelectableGroupCollection(IEnumerable<T> items, Func<T, string> text, Func<T, string[]> ids)
            : base(items.Select(i => new SelectableItem { Text = text(i), Ids = ids(i) })) { }
    }

    public class SelectableBoxDropDown : Control
    {
        public SelectableBoxDropDown(string id)
        {
            ID = id;
        }

        public SelectableContent SelectableContent { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "group-list");
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            foreach (var item in SelectableContent == null ? new SelectableItem[0] : SelectableContent.Items)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Ids.FirstOrDefault() ?? string.Empty);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
