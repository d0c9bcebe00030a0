using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	/// <summary>
	/// Hyperlink whose text comes from a localized resource when no explicit text is set.
	/// </summary>
	public class Href : HyperLink
	{
		protected override void Render(HtmlTextWriter writer)
		{

            base.Render(writer);
		}

		public string Url
		{
			get { return NavigateUrl; }
			set { NavigateUrl = value; }
		}

		#region ResourceControl specific stuff

		/// <summary>
		/// Gets or sets the name of the resource to display.
		/// </summary>
		[
		Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		Description("Gets or sets the name of the resource to display.")
		]
		public virtual string ResourceName
		{
			get
			{
				string baseName = (string) ViewState[ "ResourceName" ];
				return (baseName != null) ? baseName : string.Empty;
			}
			set
			{
				if( value != null )
				{
					// We need to remove .0 as a culture indicator or the resource manager complains
					value = value.Replace( ".0", string.Empty );
				}

				ViewState[ "ResourceName" ] = value;
			}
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
        #endregion

        protected override void OnPreRender(EventArgs e)
        {
            // An explicit Text always wins; the resource lookup runs only when Text is null or
            // empty.
            if (string.IsNullOrEmpty(this.Text))
                Text = GlobalizationWeb.GetString(this.ResourceFile, this.ResourceName);

            base.OnPreRender(e);
        }
    }
}
