/*
 * Login page meant only for requests from the local machine. During OnInit it rewrites the request
 * path to the control panel contents page, then redirects any other client to the site root. On
 * submit it validates the posted credentials and signs in users with administrator, moderator or
 * group moderator level, then sends them to the control panel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Valbeto.Evolution.Web.ControlPanel
{
	public class LocalAccess : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm AdminForm;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.Button submit;
		protected System.Web.UI.WebControls.Label Errors;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}


		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);

			// This is an exact string match, so only the IPv4 loopback address stays and an IPv6
			// loopback address is redirected too. Response.Redirect ends the response, so nothing
			// below runs for those requests.
			if ( Request.UserHostAddress != "127.0.0.1" )
			{
				Response.Redirect( "/" );
			}

			if ( Request.Params[ "submit" ] != null )
			{
				if ( Valbeto.Evolution.Security.Users.ValidateUser( Request.Params[ "username" ], Request.Params[ "password" ] ) )
				{
					Valbeto.Evolution.Components.User user = Valbeto.Evolution.Users.GetUser( Request.Params[ "username" ] );
					// Valid credentials without one of these three levels fall through with no
					// redirect and no message.
					if ( user != null && ( user.HasLevel( Valbeto.Evolution.Components.PermissionLevel.Administrator ) || user.HasLevel( Valbeto.Evolution.Components.PermissionLevel.Moderator ) || user.HasLevel( Valbeto.Evolution.Components.PermissionLevel.GroupModerator ) ) )
					{
						Valbeto.Evolution.Security.Administration.Instance.PerformSuccessfulLogin(user.Username, false);
						Response.Redirect( "/cp/" );
					}
				}
				else
				{
					Errors.Text = "Invalid user";
				}
			}
		
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Context.RewritePath( VirtualPathUtility.ToAbsolute( "~/cp/contents/control-panel.aspx" ) );
		}
		#endregion
	}
}
