/*
 * Drop-down for picking one activity story style. It is filled from all styles on load and exposes
 * the choice as a string.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Valbeto.Evolution.Extensibility.Version1;

namespace Valbeto.Evolution.Web.ControlPanel.Utility
{
    public partial class ActivityStorySitePreferenceSelector : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is filled only while it is empty, so items already present, such as those
            // restored on postback, are not added twice.
            if (PreferenceSelector.Items.Count == 0)
            {
                var allPreferences = PublicApi.Activities.GetStyles("*");
                if (allPreferences == null)
                    return;

                foreach (var pref in allPreferences)
                {
                    // Text and value are both the style name, which also becomes the item's
                    // tooltip.
                    var item = new ListItem(pref, pref);
                    item.Attributes.Add("title", pref);
                    PreferenceSelector.Items.Add(item);
                }
            }
        }

        public string Preference
        {
            set
            {
                var item = new ListItem(value);
                // ListItem equality compares text and value, which matches the items built in
                // Page_Load. An unknown value, or setting this before the list is filled, leaves
                // the selection unchanged.
                int index = this.PreferenceSelector.Items.IndexOf(item);
                if (index > -1)
                {
                    this.PreferenceSelector.SelectedIndex = index;
                }
            }
            get { return this.PreferenceSelector.SelectedValue; }
        }
    }
}
