using System.ComponentModel;
using System.Web.UI;
using Valbeto.Evolution.ControlPanel.Controls.Base;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	/// <summary>
	/// Creates a <see cref="Valbeto.Evolution.ControlPanel.Controls.StatusMessage.StatusMessage"/> tag.
	/// </summary>
    public class StatusMessage : Valbeto.Evolution.ControlPanel.Controls.Base.StatusMessage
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
    /// <summary>
    /// Marker subclass with no behaviour of its own.
    /// </summary>
    public class ConfigOKStatusMessage : StatusMessage
    {
    }
    /// <summary>
    /// Marker subclass with no behaviour of its own.
    /// </summary>
    public class FileOnlyStatusMessage : StatusMessage
    {
    }
}
