/*
 * Displays one localized string, looked up by resource file and name, inside the outer tag that
 * WebControl renders (a span unless overridden). Both names persist in view state.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.ControlPanel.Controls.Base
{
	public partial class ResourceLabel : WebControl
	{
		protected override ControlCollection CreateControlCollection()
		{
			return new LiteralControlCollection(this);
		}
		
		/// <summary>
		/// Gets or sets the name of the resource file.
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		DefaultValue((string)null),
		Description("Gets or sets the name of the resource file.")
		]
		public virtual string ResourceFile
		{
			get
			{
				return (string) ViewState[ "ResourceFile" ];
			}
			set
			{
				ViewState[ "ResourceFile" ] = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the resource to dispaly.
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		Description("Gets or sets the name of the resource to dispaly.")
		]
		public virtual string ResourceName
		{
			get
			{
				string baseName = (string) ViewState[ "ResourceName" ];
				// An unset name reads as an empty string rather than null, so the lookup never
				// receives a null name.
				return (baseName != null) ? baseName : string.Empty;
			}
			set
			{
				ViewState[ "ResourceName" ] = value;
			}
		}

		protected override void RenderContents( HtmlTextWriter writer)
		{
			// The text is fetched at render time, so changing either property at any point before
			// rendering changes the output.
			string text = GlobalizationWeb.GetString(this.ResourceFile, this.ResourceName);

            writer.Write(text);
		}

        
     }
}
