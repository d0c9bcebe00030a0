using System.Web.UI;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    /// <summary>
    /// Lets a ResourceLabel be used through IText; its text is its resource name.
    /// </summary>
    public class ResourceLabelWrapper : IText
    {
        readonly ResourceLabel label;

        internal ResourceLabelWrapper(Control control)
        {
            label = (ResourceLabel)control;
        }

        public bool Visible
        {
            get { return label.Visible; }
            set { label.Visible = value; }
        }

        public string Text
        {
            get { return label.ResourceName; }
            set { label.ResourceName = value; }
        }

        public Control Control
        {
            get { return label; }
        }
    }

    /// <summary>
    /// Lets a ResourceControl be used through IText; its text is its resource name.
    /// </summary>
    public class ResourceLiteralWrapper : IText
    {
        readonly ResourceControl literal;

        internal ResourceLiteralWrapper(Control control)
        {
            literal = (ResourceControl)control;
        }

        public bool Visible
        {
            get { return literal.Visible; }
            set { literal.Visible = value; }
        }

        public string Text
        {
            get { return literal.ResourceName; }
            set { literal.ResourceName = value; }
        }

        public Control Control
        {
            get { return literal; }
        }
    }
}
