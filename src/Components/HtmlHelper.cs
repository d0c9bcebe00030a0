using System.Web.UI;

namespace Valbeto.Evolution.Components
{
    public static class HtmlHelper
    {
        public static void RegisterCloseScript(Page page, bool refreshParent, bool closeModal)
        {
            RegisterCloseScript(page, refreshParent, closeModal, false);
        }

        /// <summary>
        /// Registers the script that closes a modal page, reloading the page that opened it when
        /// asked, and handing it true as the modal's result when asked.
        /// </summary>
        public static void RegisterCloseScript(Page page, bool refreshParent, bool closeModal, bool returnValue)
        {
            string script = (refreshParent ? "window.parent.location.reload();" : "")
                + (closeModal ? "if (window.parent && window.parent.closeModal) window.parent.closeModal(" + (returnValue ? "true" : "") + ");" : "");
            ScriptManager.RegisterStartupScript(page, typeof(HtmlHelper), "CloseScript", script, true);
        }
    }
}
