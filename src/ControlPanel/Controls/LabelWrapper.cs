/*
 * Adapts a web Label to IText by passing Visible and Text through to it and exposing it as the
 * control.
 */
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    public class LabelWrapper : IText
    {
        System.Web.UI.WebControls.Label LabelControl;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a wrapper.
        /// </summary>
        internal LabelWrapper(System.Web.UI.WebControls.Label label)
        {
            LabelControl = label;
        }

		public bool Visible
		{
			get { return LabelControl.Visible; }
            set { LabelControl.Visible = value; }
		}

		public string Text
		{
            get { return LabelControl.Text; }
            set { LabelControl.Text = value; }
		}

        public Control Control
        {
            get { return LabelControl; }
        }
    }
}
