using System;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    public partial class SettingsCommandPage
    {
        /// <summary>
        /// Hides the breadcrumb trail, which a command shown in a modal window does not need.
        /// </summary>
        private string HiddenCSS()
        {
            return "document.write('<style type=\"text/css\">.breadcrumbs { display: none; }</style>');";
        }

        /// <summary>
        /// Makes the element with the id raise its dispatch-message event when clicked.
        /// </summary>
        private void DispatchMessage(string message)
        {
            AddFooterScript("DispatchMessage_" + message, "DispatchMessage('" + message + "');");
        }

        /// <summary>
        /// Runs the command's action, then its close script.
        /// </summary>
        protected void OK_Button_Click(object sender, EventArgs e)
        {
            SettingsCommand command = Command();
            if (command == null)
                return;

            command.Action(this);
            command.CloseScript(this);
        }
    }
}
