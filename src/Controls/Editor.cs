using System.Web.UI.WebControls;

namespace Valbeto.Evolution.Controls
{
    /// <summary>
    /// A multi-line text box for HTML.
    /// </summary>
    public class Editor : TextBox
    {
        public Editor()
        {
            TextMode = TextBoxMode.MultiLine;
        }

        public string Html
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
