using System.Web.UI;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.ControlPanel.UI
{
    /// <summary>
    /// The base of the membership user controls.
    /// </summary>
    public class BaseMembershipControl : UserControl
    {
        protected IUserProfileService UserProfileService
        {
            get { return Valbeto.Evolution.Context.Current.Resolve<IUserProfileService>(); }
        }
    }
}
