/*
 * A web Literal exposed through IText, returning itself as the control.
 */
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public class CSLiteral : System.Web.UI.WebControls.Literal, IText
	{
		public Control Control
		{
			get { return this; }
		}
	}
}
