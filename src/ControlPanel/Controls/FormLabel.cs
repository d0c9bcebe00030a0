using System.Web.UI;
using Valbeto.Evolution.ControlPanel.Controls.Base;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    /// <summary>
    /// Creates an HTML <label> tag of the provided resource name.
    /// </summary>
    public class FormLabel : Valbeto.Evolution.ControlPanel.Controls.Base.FormLabel
    {

        public FormLabel() { }
    }
}
