using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	/// <summary>
	/// Placeholder that carries a user and a cloaking flag across postbacks in view state.
	/// </summary>
	public class UserInfo : PlaceHolder
	{
		public Valbeto.Evolution.Components.User User
		{
			get
			{
				return ViewState["User"] as Valbeto.Evolution.Components.User;
			}
			set
			{
				ViewState["User"] = value;
			}
		}

        public bool IsCloakedUser
        {
            get
            {
                var isCloaked = true;
                var cloaked = ViewState["IsCloakedUser"];
                if (cloaked != null)
                    Boolean.TryParse(cloaked.ToString(), out isCloaked);

                return isCloaked;
            }
            set { ViewState["IsCloakedUser"] = value; }
        }


	}
}
