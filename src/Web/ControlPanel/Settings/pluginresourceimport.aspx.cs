/*
 * Imports plugin resource settings from an uploaded file. A full-page upload is handled in OnInit,
 * where the stored import data is cleared, replaced from the file and converted. The
 * ValidateImport web method serves asynchronous uploads: it clears the same stored data and saves
 * the first usable zip through the files API. It then parses that zip into the import settings and
 * writes JSON results straight to the response.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.Controls;
using Valbeto.Evolution.Controls.ResourceImport;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Globalization;
using Valbeto.Glow;
using ResourceControl = Valbeto.Evolution.ControlPanel.Controls.ResourceControl;

namespace Valbeto.Evolution.Web.ControlPanel.Settings
{
    public partial class PluginResourceImport : Valbeto.Evolution.ControlPanel.UI.BaseToolsPage
    {
        protected HtmlGenericControl LocalLinkArea;
        protected FormLabel FormLabel1;
        protected ResourceControl ResourceControl5;
        /// <summary>
        /// Upload control bound from the page markup; OnInit reads it directly.
        /// </summary>
        protected Valbeto.Glow.FileUpload FileUpload;
        protected LinkButton Save;
        protected ResourceControl ResourceControl2;
        protected ResourceControl ResourceControl3;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Without an uploaded file nothing changes. With one, the existing import data is
            // cleared before the new settings are read, so a failing read leaves the store empty.
            if (!FileUpload.HasFile) return;
            PublicApi.Plugins.ResourceImport.ClearExistingData();
            using (var stream = FileUpload.NativeFile.InputStream)
            {
                var settings = new ResourceImportSettingsElement(PublicApi.Plugins.ResourceImport.ElementPath, stream);

                PublicApi.Plugins.ResourceImport.Update(settings);

                // Conversion runs only after Update has stored the new settings.
                PublicApi.Plugins.ResourceImport.ConvertAll();
            }
        }

        /// <summary>
        /// Static page method that writes JSON objects to the response itself and also returns a
        /// boolean.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static bool ValidateImport(string uploadContext)
        {
            var context = HttpContext.Current;

            // Any exception clears the stored import data again and is rethrown to the caller.
            try
            {
                PublicApi.Plugins.ResourceImport.ClearExistingData();

                foreach (string file in context.Request.Files)
                {
                    var hpf = context.Request.Files[file];
                    // Missing or empty file entries are skipped without writing anything.
                    if ((hpf == null) || (hpf.ContentLength <= 0))
                    {
                        continue;
                    }

                    var fileExtension = new FileInfo(hpf.FileName).Extension;

                    // A non-zip file adds an error object naming the file and the loop moves on,
                    // so several objects can be written. For example, uploading a.txt then b.zip
                    // writes an error for a.txt followed by the success object for b.zip.
                    if (!string.Equals(fileExtension, ".zip", StringComparison.OrdinalIgnoreCase))
                    {
                        context.Response.Write(JsonConvert.SerializeObject(new
                        {
                            success = false,
                            message = GlobalizationWeb.GetString("PluggableGUISettings", "error.invalidFile")+", "+hpf.FileName
                        }));
                        continue;
                    }

                    // Client-facing description of the upload. sizedisplay uses the N format in
                    // the current culture, so 2048 bytes shows as "2,048.00" under en-US.
                    var fileContext = new
                    {
                        optionId = -1,
                        uploadContext = uploadContext,
                        clientFilename = hpf.FileName,
                        serverFileHandle = "",
                        type = fileExtension.ToLower(),
                        size = hpf.ContentLength,
                        sizedisplay = hpf.ContentLength.ToString("N", NumberFormatInfo.CurrentInfo),
                        targetValue = "",
                        filenameExtended = new
                        {
                            icon = "/_theme/icons/ext-default.png",
                            thumbnails = new string[0]
                        }
                    };
                    var uploaded = PublicApi.Files.Save(
                        fileContext, hpf.InputStream,
                        (args) =>
                        {
                            try
                            {
                                // The callback parses the saved file into import settings and
                                // stores them, returning false on any exception. Unlike OnInit,
                                // ConvertAll is not called here.
                                using (var stream = args.File.OpenRead())
                                {
                                    var settings = new ResourceImportSettingsElement(PublicApi.Plugins.ResourceImport.ElementPath, stream);
                                    PublicApi.Plugins.ResourceImport.Update(settings);
                                }

                                return true;
                            }
                            catch
                            {
                                return false;
                            }
                        });

                    if (!uploaded)
                    {
                        context.Response.Write(JsonConvert.SerializeObject(new
                        {
                            success = false,
                            message = GlobalizationWeb.GetString("PluggableGUISettings", "error.invalidFile")
                        }));
                    }
                    else
                    {
                        context.Response.Write(JsonConvert.SerializeObject(new
                        {
                            success = true,
                            file = fileContext
                        }));

                        // The first successful file ends the method with true, and any remaining
                        // files are not read.
                        return uploaded;
                    }
                }

                // Reached when no file was saved successfully, including when the request carried
                // no files at all.
                return false;
            }
            catch
            {
                PublicApi.Plugins.ResourceImport.ClearExistingData();
                throw;
            }
        }
    }
}
