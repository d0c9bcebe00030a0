using System.ComponentModel;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	/// <summary>
    /// Creates HTML content using the provided resource name.
	/// </summary>
	public class ResourceControl : global::Valbeto.Evolution.Controls.ResourceControl
	{
		#region Properties

		/// <summary>
		/// Gets or sets the name of the resource to display.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue(""),
		Description("Gets or sets the name of the resource to display.")]
		override public string ResourceName
		{
			get { return base.ResourceName; }
			set { base.ResourceName = value; }
		}

		/// <summary>
		/// Gets or sets the name of the resource file.  This will reset the application's
		/// cached <see cref="Valbeto.Glow.Resources.ResourceManager">resource manager</see>.
		/// </summary>
		[Bindable(true),
		Category("Appearance"),
		DefaultValue("ControlPanelResources.xml"),
		Description("Gets or sets the name of the resource file.")]
		override public string ResourceFile
		{
			get { return base.ResourceFile; }
			set { base.ResourceFile = value; }
		}

		protected virtual string GetText
		{
			get { return GetResourceValue(Format, ToolTip); }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write(GetText);
		}
		#endregion //Properties
	}
}
