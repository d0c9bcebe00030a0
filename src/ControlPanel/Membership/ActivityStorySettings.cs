using System;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class ActivityStorySettings : BaseMembershipPage
    {
	    #region aspx controls
        /// <summary>
        /// Page with no settings of its own yet; DataBind and SaveSettings are empty.
        /// </summary>
        protected ResourceLinkButton btnSave;
	    #endregion

        protected override void OnInit(EventArgs e)
        {
            btnSave.Click += this.btnSave_Click;
            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_Users"), SiteUrls.Instance().ControlPanelMembership},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_UserAccounts"), BreadCrumbs.RemoveLast()}
                              };
        }

        /// <summary>
        /// Nothing to bind.
        /// </summary>
        override public void DataBind()
        {
        }

        /// <summary>
        /// Nothing to save.
        /// </summary>
        protected virtual void SaveSettings()
        {
        }
    }
}
