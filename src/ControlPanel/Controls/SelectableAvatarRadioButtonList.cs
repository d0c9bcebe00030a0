using System;
using System.Web;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    /// <summary>
    /// The selectable avatars, each shown as its image, their URLs as the values.
    /// </summary>
    public class SelectableAvatarRadioButtonList : RadioButtonList
    {
        protected override void OnInit(EventArgs e)
        {
            foreach (string avatar in ThumbnailUtility.GetSelectableAvatars())
            {
                string url = Globals.GetSiteRoot() + avatar.TrimStart('~');
                Items.Add(new ListItem(string.Format("<img src=\"{0}\" alt=\"\" />", HttpUtility.HtmlAttributeEncode(url)), url));
            }
            base.OnInit(e);
        }
    }
}
