/*
 * Lists every activity story style in a repeater for managing default preferences.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Extensibility.Version1;

namespace Valbeto.Evolution.Web.ControlPanel.Settings
{
    public partial class ManageActivityStoryDefaultPreferences : UserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            // The repeater is bound only on the first request; on postback it is recreated from
            // view state. A null result leaves it unbound.
            if (!IsPostBack)
            {
                var allPreferences = PublicApi.Activities.GetStyles("*");
                if (allPreferences != null)
                {
                    PreferencesRepeater.DataSource = allPreferences;
                    PreferencesRepeater.DataBind();
                }
            }

            base.OnLoad(e);
        }
    }
}
