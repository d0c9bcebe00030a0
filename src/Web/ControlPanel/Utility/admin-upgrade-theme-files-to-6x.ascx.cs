/*
 * Control panel tool that upgrades theme files and their database entries, reloads themes, tells
 * the cluster to refresh themes and returns to the themes page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Extensibility.Api.Version1;
using Valbeto.Evolution.Extensibility.UI.Version1;
using Valbeto.Evolution.Themes;
using Valbeto.Evolution.Themes.Utility;
using Exception = System.Exception;

namespace Valbeto.Evolution.Web.ControlPanel.Utility
{
    public partial class UpgradeThemeFilesTo6 : BaseToolsPage
    {

        public UpgradeThemeFilesTo6()
        {

        }

        protected void update_Click(object sender, EventArgs e)
        {
            // Order matters: files are upgraded before the database entries, and themes are loaded
            // only after both.
            themes_startup themeSettingsUpgrader = new themes_startup();
            themeSettingsUpgrader.Theme_UpgradeFiles();
            themeSettingsUpgrader.Theme_UpgradeDatabaseEntries();
            themeSettingsUpgrader.LoadThemes();

            Valbeto.Evolution.Administration.Servers.LoadBalanced.RefreshClusterEvent refreshEvent = new Valbeto.Evolution.Administration.Servers.LoadBalanced.RefreshClusterEvent();
            // The event is fired with RefreshThemes set, so the cluster refresh covers themes.
            refreshEvent.RefreshThemes = true;
            Valbeto.Evolution.Administration.Servers.LoadBalanced.RefreshCluster.Fire(refreshEvent);

            // Response.Redirect ends the response, so nothing placed after it would run.
            Response.Redirect(ResolveUrl("~/cp/contents/themes.aspx"));
        }
    }
}
