/*
 * Controls that get their text from globalization resources and keep their settings in view state,
 * so the settings survive postbacks. ResourceControl renders the looked-up text itself, optionally
 * put through a format string and wrapped in a titled span. The two button types instead copy the
 * resource into Text at pre-render, so whenever ResourceName is set the resource overrides any
 * Text set earlier. CodeStringControl is only a text box set to multi-line.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.Controls
{
    /// <summary>
    /// Writes the text of a resource, put in Format when one is set, with ToolTip as its title.
    /// </summary>
    public class ResourceControl : Control
    {
        public virtual string ResourceName
        {
            // Falls back to an empty string, while ResourceFile below stays null when unset; both
            // go straight to GlobalizationWeb.GetString.
            get { return (string)ViewState["ResourceName"] ?? string.Empty; }
            set { ViewState["ResourceName"] = value; }
        }

        public virtual string ResourceFile
        {
            get { return (string)ViewState["ResourceFile"]; }
            set { ViewState["ResourceFile"] = value; }
        }

        public string Format
        {
            get { return (string)ViewState["Format"]; }
            set { ViewState["Format"] = value; }
        }

        public string ToolTip
        {
            get { return (string)ViewState["ToolTip"]; }
            set { ViewState["ToolTip"] = value; }
        }

        protected string GetResourceValue(string format, string toolTip)
        {
            string text = GlobalizationWeb.GetString(ResourceFile, ResourceName);
            // The format takes the resource text as its argument {0}: format "({0})" with text
            // "Save" gives "(Save)".
            if (!string.IsNullOrEmpty(format))
                text = string.Format(format, text);
            // Only the tool tip is encoded, as an attribute; the text goes in as it is, so with
            // tool tip "Hint" the result above becomes <span title="Hint">(Save)</span>.
            return string.IsNullOrEmpty(toolTip) ? text : string.Format("<span title=\"{0}\">{1}</span>", HttpUtility.HtmlAttributeEncode(toolTip), text);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(GetResourceValue(Format, ToolTip));
        }
    }

    /// <summary>
    /// A button whose text is a resource.
    /// </summary>
    public class ResourceButton : Button
    {
        public string ResourceName
        {
            get { return (string)ViewState["ResourceName"]; }
            set { ViewState["ResourceName"] = value; }
        }

        public virtual string ResourceFile
        {
            get { return (string)ViewState["ResourceFile"]; }
            set { ViewState["ResourceFile"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            // Done at pre-render so the resource text replaces Text set in markup or in earlier
            // events; an empty ResourceName leaves Text as it was.
            if (!string.IsNullOrEmpty(ResourceName))
                Text = GlobalizationWeb.GetString(ResourceFile, ResourceName);
            base.OnPreRender(e);
        }
    }

    /// <summary>
    /// A link button whose text is a resource.
    /// </summary>
    public class ResourceLinkButton : LinkButton
    {
        public string ResourceName
        {
            get { return (string)ViewState["ResourceName"]; }
            set { ViewState["ResourceName"] = value; }
        }

        public virtual string ResourceFile
        {
            get { return (string)ViewState["ResourceFile"]; }
            set { ViewState["ResourceFile"] = value; }
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(ResourceName))
                Text = GlobalizationWeb.GetString(ResourceFile, ResourceName);
            base.OnPreRender(e);
        }
    }

    /// <summary>
    /// A multi-line box for markup that the site writes into its pages as it is.
    /// </summary>
    public class CodeStringControl : TextBox
    {
        public CodeStringControl()
        {
            TextMode = TextBoxMode.MultiLine;
        }
    }
}
