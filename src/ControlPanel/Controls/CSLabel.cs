/*
 * A web Label exposed through IText, returning itself as the control.
 */
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public class CSLabel : System.Web.UI.WebControls.Label, IText
	{
		public Control Control
		{
			get { return this; }
		}
	}
}
