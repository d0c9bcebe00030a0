using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	/// <summary>
	/// Creates a <see cref="System.Web.UI.WebControls.LinkButton"/> of the provided resource name.
	/// </summary>
	[SupportsEventValidation]
	public class ResourceLinkButton : global::Valbeto.Evolution.Controls.ResourceLinkButton
	{
		#region Properties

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

		#endregion //Properties
	}
}
