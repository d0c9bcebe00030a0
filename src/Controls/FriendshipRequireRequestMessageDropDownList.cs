/*
 * Lists every RequireRequestMessageTypes member as a drop-down item during init, before the base
 * init runs.
 */
using System;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Configuration;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.Controls
{
    /// <summary>
    /// The friend request message requirements, their numbers as the values.
    /// </summary>
    public class FriendshipRequireRequestMessageDropDownList : DropDownList
    {
        protected override void OnInit(EventArgs e)
        {
            // The item text is the resource "friendship_requestMessage_" plus the member's name,
            // and the value is the member's number as a string.
            foreach (RequireRequestMessageTypes type in Enum.GetValues(typeof(RequireRequestMessageTypes)))
                Items.Add(new ListItem(GlobalizationWeb.GetString(null, "friendship_requestMessage_" + type), ((int)type).ToString()));
            base.OnInit(e);
        }
    }
}
