/*
 * Turns a supported text control into an IText wrapper, so callers can set text and visibility the
 * same way on labels and literals.
 */
using System;
using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    public class TextControlHelper
    {
        public static IText CreateLiteral(System.Web.UI.WebControls.Literal lit)
        {
            return new LiteralWrapper(lit);
        }

        public static IText CreateLabel(System.Web.UI.WebControls.Label label)
        {
            return new LabelWrapper(label);
        }

        public static IText Create(Control cntrl)
        {
            // The more specific resource types are tested first, so they get their own wrappers
            // even if they also derive from Literal or Label.
            if (typeof(ResourceLabel).IsAssignableFrom(cntrl.GetType()))
            {
                return new ResourceLabelWrapper(cntrl);
            }
            else if (typeof(ResourceControl).IsAssignableFrom(cntrl.GetType()))
            {
                return new ResourceLiteralWrapper(cntrl);
            }
            else if (typeof(System.Web.UI.WebControls.Literal).IsAssignableFrom(cntrl.GetType()))
            {
                return new LiteralWrapper((System.Web.UI.WebControls.Literal)cntrl);
            }
            else if (typeof(System.Web.UI.WebControls.Label).IsAssignableFrom(cntrl.GetType()))
            {
                return new LabelWrapper((System.Web.UI.WebControls.Label)cntrl);
            }

            // Any other control type, such as a TextBox, ends here. A null control throws earlier,
            // at GetType.
            throw new ArgumentException("control must be Valbeto.Glow.ControlPanel.Controls.ResourceLabel or Literal, Valbeto.Glow.ControlPanel.Controls.ResourceLiteral or Literal or System.Web.UI.WebControls.Literal, or System.Web.UI.WebControls.Label");
        }
    }
}
