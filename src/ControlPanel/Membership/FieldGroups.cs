/*
 * A control panel page that lists, sorted by name, the user profile field groups that belong to no
 * application. It also offers a helper that evaluates tokens in display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls.Base;
using Valbeto.Evolution.ControlPanel.UI;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class FieldGroups : BaseMembershipPage
    {
        #region aspx controls
        protected Repeater FieldGroupList;
        protected DropDownList AdminGroupList;
        protected IContentFragmentTokenService _tokenService;
        #endregion

        protected override void OnInit(EventArgs e)
        {
            // Resolved in OnInit because ProcessTokens needs it during binding.
            _tokenService = Valbeto.Evolution.Context.Current.Resolve<IContentFragmentTokenService>();
            DataBinding += delegate { BindGrid(); };
            BreadCrumbs = new string[][] {
                new string[] { ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome },
                new string[] { ResourceManager.GetString("userControlPanelHome_Users"), SiteUrls.Instance().ControlPanelMembership },
                new string[] { ResourceManager.GetString("userControlPanelHome_ProfileGroups"), BreadCrumbs.RemoveLast() }
            };
        }

        protected void BindGrid()
        {
            FieldGroupList.DataSource = GetFieldGroups();
            FieldGroupList.DataBind();
        }

        protected IEnumerable<UserProfileFieldGroup> GetFieldGroups()
        {
            // Groups with a non-empty application key are left out. ToArray runs the query once,
            // at bind time.
            return (from f in this.UserProfileService.GetUserFieldGroups()
                    where f.ApplicationKey == string.Empty
                    orderby f.Name
                    select f).ToArray();
        }

        protected string ProcessTokens(string value)
        {
            // The value is both the input and the output, so the result is whatever TryEvaluate
            // writes, whether or not it succeeds.
            _tokenService.TryEvaluate(value, out value);
            return value;
        }
    }
}
