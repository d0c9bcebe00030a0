/*
 * Contract for controls that expose visibility, a text value and their underlying Control.
 */
namespace Valbeto.Evolution.ControlPanel.Controls
{
    public interface IText
    {
        bool Visible { get; set; }
        string Text { get; set; }
        System.Web.UI.Control Control { get; }
    }
}
