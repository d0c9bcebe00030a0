/*
 * Adapts a web Literal to IText by passing Visible and Text through to it and exposing the literal
 * as its control.
 */
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    public class LiteralWrapper : IText
    {
        System.Web.UI.WebControls.Literal LiteralControl;

        /// <summary>
        /// The constructor is internal to the assembly; TextControlHelper creates these wrappers
        /// from existing literals.
        /// </summary>
        internal LiteralWrapper(System.Web.UI.WebControls.Literal literal)
        {
            LiteralControl = literal;
        }

		public bool Visible
		{
            get { return LiteralControl.Visible; }
            set { LiteralControl.Visible = value; }
		}

		public string Text
		{
            get { return LiteralControl.Text; }
            set { LiteralControl.Text = value; }
		}

        public Control Control
        {
            get { return LiteralControl; }
        }

    }
}
