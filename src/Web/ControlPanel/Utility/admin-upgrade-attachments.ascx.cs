/*
 * Control panel tool that starts the attachment upgrade. A first visit after core configuration
 * records the upgrade as done is sent to the exception page. Clicking upgrade checks that a
 * default file path exists, then starts a task process.
 */
using System;
using System.IO;
using System.Security.Principal;
using Valbeto.Evolution.Configuration;
using Valbeto.Evolution.Extensibility.Api.Version1;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Globalization;
using Valbeto.Evolution.Security;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Evolution.Controls;
using Valbeto.Glow;
using Valbeto.Glow.Reporting;
using Valbeto.Glow.Reporting.Versioning28;
using SystemWebForm = System.Web.UI.HtmlControls;

namespace Valbeto.Evolution.Web.ControlPanel.Utility
{
	public partial class UpgradeAttachments : BaseToolsPage
	{
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the exact string "True" counts. A missing setting becomes an empty string
                // and reads as not done.
                var upgradeAttachmentsHappened = string.Equals(PublicApi.CoreConfig.Get("UpgradeAttachmentsHappened") ?? string.Empty, bool.TrueString);
                if (upgradeAttachmentsHappened)
                {
                    Response.Redirect("~/cp/?controls=exception&message=" + Server.UrlEncode(GlobalizationWeb.GetString("Wikis_Tools", "upgradeAttachmentOccurred")));
                }
            }
        }

		protected void UpgradeClick(object sender, EventArgs e)
		{
			// A missing default path or drive root stops here, with an error that includes the
			// configured readers and writers settings.
			var pathEmpty = PublicApi.Files.DefaultPath == null || string.IsNullOrEmpty(PublicApi.Files.DefaultPath.DriveRoot);
			if (pathEmpty)
			{
				var subs = new System.Collections.Generic.Dictionary<string, string>();
				subs.Add("file.readersallowed", PublicApi.CoreConfig.Get("file.readersallowed"));
				subs.Add("file.writersallowed", PublicApi.CoreConfig.Get("file.writersallowed"));
				this.DisplayException(GlobalizationWeb.GetString("Wikis_Tools", "upgradeAttachmentPathError", subs));
				return;
			}

            // The first delegate switches Csv to file mode when it is not already. The third
            // delegate receives data and an exception, logs the exception's message and redirects
            // to the exception page.
            new TaskProcess(delegate
            {
                if (Csv.WriteMode != Csv.SaveMode.File)
                    Csv.WriteMode = Csv.SaveMode.File;
                return null;
            },
                            delegate { return null; },
                            delegate(object data, Exception ex)
                                {
                                    Tracing.Log(ex.Message, ex);

                                    // redirect
                                    Response.Redirect("~/cp/?controls=exception&message=" + Server.UrlEncode(GlobalizationWeb.GetString("Wikis_Tools", "upgradeAttachmentOccurred")));
                                }).BeginExecute();
		}
	}
}
