using System.ComponentModel;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	/// <summary>
    /// Creates a <see cref="System.Web.UI.WebControls.Button"/> of the provided resource name.
	/// </summary>
	[SupportsEventValidation]
	public class ResourceButton : global::Valbeto.Evolution.Controls.ResourceButton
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
