// Stand-in for Valbeto.Glow's LookUpTextBox: a text box for looking up values, which renders
// its selected items and keeps their values, joined by the delimiter, in a hidden field
// named <UniqueID>_rawValue. Its client part (suggestions while typing) is in glow.js.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Valbeto.Glow
{
    public class LookUpTextBoxItem
    {
        public LookUpTextBoxItem(string value, string suggestedHtml, string selectedHtml)
        {
            Value = value;
            SuggestedHtml = suggestedHtml;
            SelectedHtml = selectedHtml;
        }

        public string Value { get; private set; }
        public string SuggestedHtml { get; private set; }
        public string SelectedHtml { get; private set; }
    }

    public class LookUpTextBoxItemCollection : List<LookUpTextBoxItem>
    {
    }

    public class LookUpTextBox : WebControl
    {
        readonly LookUpTextBoxItemCollection items = new LookUpTextBoxItemCollection();

        public LookUpTextBox() : base(HtmlTextWriterTag.Span)
        {
            ValueDelimiter = ',';
        }

        public LookUpTextBoxItemCollection Items { get { return items; } }
        public string TextBoxCssClass { get; set; }
        public string OnChangeClientFunction { get; set; }
        public char ValueDelimiter { get; set; }
        public bool EnableDuplicates { get; set; }
        public int MaximumSelections { get; set; }
        public string OnClientChange { get; set; }
        public string OnClientCallback { get; set; }
        public string OnClientClear { get; set; }
        public string OnClientLookUp { get; set; }
        public string NoValueText { get; set; }

        /// <summary>The name of the box's client script.</summary>
        public string SourceName { get { return "lookuptextbox"; } }

        /// <summary>The prefix of the ids of the box's client-side elements.</summary>
        public string GetPrefix()
        {
            return ClientID + "_";
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            string[][] events = { new[] { "data-onchange", OnClientChange }, new[] { "data-oncallback", OnClientCallback }, new[] { "data-onclear", OnClientClear }, new[] { "data-onlookup", OnClientLookUp } };
            foreach (var e in events)
                if (e[1] != null) writer.AddAttribute(e[0], e[1]);
            // the client script asks the callback of the control that holds the box
            Control host = Parent;
            while (host != null && !(host is ICallbackEventHandler))
                host = host.Parent;
            if (host != null)
                writer.AddAttribute("data-callbackid", host.UniqueID);
            writer.AddAttribute("data-delimiter", ValueDelimiter.ToString());
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"text\" name=\"{0}\" id=\"{1}text\" class=\"{2}\" />", UniqueID, GetPrefix(), HttpUtility.HtmlAttributeEncode(TextBoxCssClass ?? ""));
            writer.Write("<input type=\"hidden\" name=\"{0}_rawValue\" value=\"{1}\" />", UniqueID, HttpUtility.HtmlAttributeEncode(string.Join(ValueDelimiter.ToString(), items.ConvertAll(i => i.Value))));
            if (items.Count == 0)
                writer.Write("<span class=\"novalue\">{0}</span>", HttpUtility.HtmlEncode(NoValueText));
            foreach (var item in items)
                writer.Write("<span class=\"selected\">{0}</span>", item.SelectedHtml);
        }
    }
}
