using System.IO;
using System.Web;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    /// <summary>
    /// A command on the site files folder being browsed (the request's CommonKeys.SiteFilePhysicalPath),
    /// which returns to that folder's files page when done.
    /// </summary>
    public abstract class SiteFileCommand : SettingsCommand
    {
        protected static string Folder
        {
            get { return new SiteSettings().SiteFilesDirectory; }
        }

        public override void CloseScript(SettingsCommandPage page)
        {
            page.Response.Redirect(SiteUrls.Instance().SettingsSiteFilesFolder(string.Empty));
        }
    }

    /// <summary>
    /// Creates a folder, named in the message's box, in the folder being browsed.
    /// </summary>
    public class CreateSiteFolderCommand : SiteFileCommand
    {
        public override string Title
        {
            get { return ResourceManager.GetString("SiteFiles_Create"); }
        }

        public override string Message(SettingsCommandPage page)
        {
            return "<label for=\"FolderName\">" + HttpUtility.HtmlEncode(ResourceManager.GetString("SiteFiles_FolderName")) + "</label> <input type=\"text\" id=\"FolderName\" name=\"FolderName\" />";
        }

        public override void Action(SettingsCommandPage page)
        {
            string name = Utility.StripAnyPath(page.Request.Form["FolderName"]);
            if (!string.IsNullOrEmpty(name))
                Directory.CreateDirectory(Globals.GetSiteFilePath(Folder + "/" + name));
        }
    }

    /// <summary>
    /// Deletes the file or folder (with its contents) named by CommonKeys.SiteFileName.
    /// </summary>
    public class DeleteSiteFileCommand : SiteFileCommand
    {
        static string Name
        {
            get { return Utility.StripAnyPath(HttpContext.Current.Request.QueryString[CommonKeys.SiteFileName]) ?? string.Empty; }
        }

        public override string Title
        {
            get { return ResourceManager.GetString("SiteFiles_Delete"); }
        }

        public override string Message(SettingsCommandPage page)
        {
            return HttpUtility.HtmlEncode(ResourceManager.GetString("SiteFiles_DeleteConfirm").Replace("{0}", Name));
        }

        public override void Action(SettingsCommandPage page)
        {
            if (Name.Length == 0)
                return;
            string path = Globals.GetSiteFilePath(Folder + "/" + Name);
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            else if (File.Exists(path))
                File.Delete(path);
        }
    }
}
