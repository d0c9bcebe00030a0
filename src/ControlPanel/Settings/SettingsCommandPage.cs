/*
 * A confirmation page that runs a pluggable settings command. The query string names a
 * SettingsCommand type, which is created by reflection and supplies the title, the message and the
 * button texts; it also provides the action and the close script. Init fills the page from the
 * command and adds client script so that the cancel button dispatches a message.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.UI;

namespace Valbeto.Evolution.ControlPanel.Settings
{
	public abstract class SettingsCommand
	{
        /// <summary>
        /// These defaults are resource strings. A subclass may override them, and empty text leaves
        /// the button's markup text.
        /// </summary>
        public virtual string OK {
            get { return ResourceManager.GetString("global_ok"); }
        }

        public virtual string Cancel {
            get { return ResourceManager.GetString("global_cancel"); }
        }

        public virtual string Title {
            get { return ResourceManager.GetString("SettingsCommand_Title"); }
        }

        public virtual void CloseScript(SettingsCommandPage page) {
            HtmlHelper.RegisterCloseScript(page, false, true, true);
        }

        public abstract string Message(SettingsCommandPage page);
        public abstract void Action(SettingsCommandPage page);
    }

    public partial class SettingsCommandPage : BaseSettingsPage
    {
	    #region aspx controls
        protected Literal CommandMessage;
        protected Button OK_Button;
        protected HtmlInputButton Cancel_Button;
	    #endregion

        protected SettingsCommand Command() {
            SettingsCommand command = null;

            // Type.GetType is told not to throw, so an unknown name, or a type that is not a
            // command, gives null.
            Type type = Type.GetType(QueryStringDecode(CommonKeys.SettingsCommand, String.Empty), false);

            if(type != null && typeof(SettingsCommand).IsAssignableFrom(type))
                command = Activator.CreateInstance(type) as SettingsCommand;

            return command;
        }

        override protected void OnInit(EventArgs e)
        {
            PreLoadCache = false;

            SettingsCommand command = Command();

            // With no command, the page keeps its markup defaults.
            if(command == null)
                return;

            Title = command.Title;

            // The message is inserted as HTML, without encoding.
            CommandMessage.Text = "<p>" + command.Message(this) + "</p>";

            if (command.OK != null && command.OK.Length > 0)
                OK_Button.Text = command.OK;

            if (command.Cancel != null && command.Cancel.Length > 0)
                Cancel_Button.Value = command.Cancel;

            AddFooterScript("CSS_Hide", HiddenCSS());
            AddFooterScript("DispatchMessage",
"function DispatchMessage(message) { \n" +
"\tvar property = 'data-dispatchmessage-' + message; \n" +
"\tvar element = $('#' + message); \n" +
"\tif (!element.length) { \n" +
"\t\telement = $('[' + property + '=\"true\"]');\n" +
"\t} \n" +
"\telement.bind('click', function() {\n" +
"\t\tMessageTarget().trigger({\n" +
"\t\t\ttype: 'dispatch-message',\n" +
"\t\t\tmessageName: message\n" +
"\t\t});\n" +
"\t});\n" +
"}\n");

            Cancel_Button.Attributes["data-dispatchmessage-cancel"] = "true";
            DispatchMessage(Cancel_Button.ClientID);
        }
    }
}
