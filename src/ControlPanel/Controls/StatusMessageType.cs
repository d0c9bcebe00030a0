/*
 * Lists the two kinds of status message that a page can show.
 */
namespace Valbeto.Evolution.ControlPanel.Controls
{
    public enum StatusMessageType
    {
        Success,
        Error
    }
}
