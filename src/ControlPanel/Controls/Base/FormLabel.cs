/*
 * Renders a plain HTML label element whose attributes and text come from view state. When no
 * literal text is set, the text comes from a localized resource instead. Every property
 * round-trips through view state, so it survives postbacks.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.ControlPanel.Controls.Base
{
	public class FormLabel : Control
	{
		#region Properties

		public string ControlToLabel
		{
			get
			{
				return ( string ) this.ViewState[ "ControlToLabel" ];
			}
			set
			{
				this.ViewState[ "ControlToLabel" ] = value;
			}
		}

		public string CssClass
		{
			get
			{
				return ( string ) this.ViewState[ "CssClass" ];
			}
			set
			{
				this.ViewState[ "CssClass" ] = value;
			}
		}

		public string Text
		{
			get
			{
				return ( string ) this.ViewState[ "Text" ];
			}
			set
			{
				this.ViewState[ "Text" ] = value;
			}
		}

		public string ResourceName
		{
			get
			{
				return ( string ) this.ViewState[ "ResourceName" ];
			}
			set
			{
				this.ViewState[ "ResourceName" ] = value;
			}
		}

		public virtual string ResourceFile
		{
			get
			{
				return ( string ) ViewState[ "ResourceFile" ];
			}
			set
			{
				ViewState[ "ResourceFile" ] = value;
			}
		}

		#endregion

		#region Control methods

		protected override void Render( HtmlTextWriter writer )
		{
			writer.Write( "<label" );

			// ControlToLabel is written exactly as given, so it must already be the target
			// element's client-side id, not a server ID that ASP.NET would rewrite.
			if( this.ControlToLabel != null )
			{
				writer.Write( @" for=""{0}""", this.ControlToLabel );
			}

			if( this.CssClass != null )
			{
				writer.Write( @" class=""{0}""", this.CssClass );
			}

			writer.Write( ">" );

			// Only a null Text falls back to the resource lookup. Either way a colon is appended,
			// so Text "Name" with ControlToLabel "txtName" renders as <label
			// for="txtName">Name:</label>.
			if( this.Text != null )
			{
				writer.Write( "{0}:", this.Text );
			}
			else
			{
                writer.Write("{0}:", GetResourceString());
			}

			writer.Write( "</label>" );
		}

		/// <summary>
		/// Resolves the fallback text from ResourceFile and ResourceName as they are read from view
		/// state; either may be null if it was never set.
		/// </summary>
		protected string GetResourceString()
		{
            return GlobalizationWeb.GetString(this.ResourceFile, this.ResourceName);
		}

        #endregion
    }
}
