/*
 * A control panel page for the site files folder. It lists the folders and files of the configured
 * directory, builds folder links and an up link, and uploads new files there. Upload builds the
 * target path from the configured directory and the uploaded name, commits the upload and rebinds.
 * Known upload errors show their message, and other errors are logged. Binding builds the grid
 * first, because the grid decides whether the folder links are shown at all.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Controls;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using Valbeto.Glow;
using ResourceLinkButton = Valbeto.Evolution.ControlPanel.Controls.ResourceLinkButton;

namespace Valbeto.Evolution.ControlPanel.Settings
{
    public class FilesPage : BaseSettingsPage
    {
	    #region aspx controls
        protected Repeater FileGrid;
        protected Href NavigateUpFolder;
        protected Literal FolderLinks;
        protected Valbeto.Glow.FileUpload SiteFileUpload;
        protected ResourceLinkButton btnUpload;
        protected Literal StatusMessage;
        protected ModalLink NewFolder;
        protected PlaceHolder ManageFilesPlaceholder;
	    #endregion

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            btnUpload.Click += new EventHandler(btnUpload_Click);
        }

        void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (SiteFileUpload.HasFile)
                {
                    string fileName = SiteFileUpload.FileName;

                    // The directory and the file name are joined with exactly one slash: "docs/"
                    // or "docs" plus a.png both give docs/a.png.
                    if (Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory.EndsWith("/"))
                    {
                        fileName = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory + Utility.StripAnyPath(fileName);
                    }
                    else
                    {
                        fileName = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory + "/" + Utility.StripAnyPath(fileName);
                    }

                    // The upload's temporarily saved files are committed to the site file path of
                    // that name.
                    SiteFileUpload.CommitTemporarilySavedFilesByExtension(Globals.GetSiteFilePath(fileName));
                }

                DataBind();
            }
            catch (FileExistsException err)
            {
                // Messages are HTML-encoded because they go into a literal.
                StatusMessage.Text = Server.HtmlEncode(err.Message + " " + Valbeto.Evolution.Globalization.GlobalizationHelper.GetString("ControlPanel_SiteFiles_OverWrightPrevented"));
            }
            catch (FileTypeException err)
            {
                StatusMessage.Text = Server.HtmlEncode(err.Message);
            }
            catch (Exception exception)
            {
                try
                {
                    // Failures while logging are swallowed, so the message below is still shown.
                    Core.ILogger logger = Valbeto.Evolution.Context.Current.Resolve<Core.ILogger>();
                    if (logger != null)
                        logger.LogException(exception);
                }
                catch { }

                StatusMessage.Text = Server.HtmlEncode(TryGetExceptionMessage(exception));
            }
        }

        public override void DataBind()
        {
            BuildFileGrid();
            // Hidden by default; it is shown below only when there is a parent folder to go up to.
            NavigateUpFolder.Visible = false;

            // BuildFileGrid sets this placeholder's visibility, so an empty root folder stops here
            // with no folder links.
            if (!ManageFilesPlaceholder.Visible)
            {
                return;
            }

            FolderMatrixBuilder builder = new FolderMatrixBuilder();
            builder.RootFolderName = ResourceManager.GetString("SiteFiles_Root");
            builder.PathParameterName = CommonKeys.SiteFilePhysicalPath;
            builder.UrlFormat = Globals.GetSiteUrls().UrlFormat(SiteUrls.Settings_SiteFiles);

            if (Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory != null && Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory.Length > 0)
            {
                string path = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory;
                // A trailing slash is dropped so that the last '/' separates the parent: a/b/
                // becomes a/b, whose parent is a.
                if (path.EndsWith("/"))
                    path = path.Remove(path.Length - 1, 1);

                builder.CurrentDirectory = Globals.GetSiteFilePath(path);
                FolderLinks.Text = builder.Build();

                int index = path.LastIndexOf('/');
                // A path with no '/' gets no up link.
                if (index > -1)
                {
                    path = path.Substring(0, index);

                    // The up link first points at the root. A non-empty parent then replaces the
                    // URL and the tooltip: a/b links to a, while /a links to the root.
                    NavigateUpFolder.ToolTip = string.Empty;
                    NavigateUpFolder.Url = string.Format(Globals.GetSiteUrls().UrlFormat(SiteUrls.Settings_SiteFiles), "");
                    NavigateUpFolder.ToolTip = ResourceManager.GetString("SiteFiles_Root");

                    if (path.Length > 0)
                    {
                        NavigateUpFolder.Url = string.Format(Globals.GetSiteUrls().UrlFormat(SiteUrls.Settings_SiteFiles), path);
                        NavigateUpFolder.ToolTip = path;
                    }

                    NavigateUpFolder.Visible = true;
                }
            }
            else
            {
                builder.CurrentDirectory = Globals.GetSiteFilePath(string.Empty);
                FolderLinks.Text = builder.Build();
            }

            NewFolder.NavigateUrl = Globals.GetSiteUrls().SettingsSiteFilesCreate();
            NewFolder.HeaderText = ResourceManager.GetString("SiteFiles_Create");
        }

        private void BuildFileGrid()
        {
            // With no configured directory, the root of the site files folder is listed.
            string currentDirectory = Globals.GetSiteFilePath(String.Empty);
            string adminPath = String.Empty;

            if (Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory != null && Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory.Length > 0)
            {
                // get the directory path, remove "/" at the end
                adminPath = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory;
                currentDirectory = Globals.GetSiteFilePath(adminPath);

                if (adminPath.EndsWith("/"))
                    adminPath = adminPath.Remove(adminPath.Length - 1, 1);
            }

            System.IO.DirectoryInfo currentFolder = new System.IO.DirectoryInfo(currentDirectory);

            // Columns default to the string type, so each value is stored as text: true becomes
            // "True", and a folder's size becomes "-1".
            DataTable fileGridDataTable = new DataTable();
            fileGridDataTable.Columns.Add(new DataColumn("IsFolder"));
            fileGridDataTable.Columns.Add(new DataColumn("IsImage"));
            fileGridDataTable.Columns.Add(new DataColumn("FileSize"));
            fileGridDataTable.Columns.Add(new DataColumn("FileName"));
            fileGridDataTable.Columns.Add(new DataColumn("FullFileName"));
            fileGridDataTable.Columns.Add(new DataColumn("CssClasses"));
            fileGridDataTable.Columns.Add(new DataColumn("FileDate"));
            fileGridDataTable.Columns.Add(new DataColumn("Delete"));

            foreach (System.IO.DirectoryInfo directory in currentFolder.GetDirectories())
            {
                DataRow directoryRow = fileGridDataTable.NewRow();
                // Folder rows: not an image, size -1, class "container", and the last column
                // repeats the name.
                directoryRow.ItemArray = new object[] { true, false, -1, directory.Name, directory.FullName, "container", directory.CreationTimeUtc, directory.Name };
                fileGridDataTable.Rows.Add(directoryRow);
            }

            foreach (System.IO.FileInfo file in currentFolder.GetFiles())
            {
                string cssClasses = "file";

                // Each allowed extension that matches adds a class: photo.JPG with "jpg" allowed
                // gets "file file-jpg".
                foreach (string extension in Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesAllowedExtensions)
                {
                    if (file.Extension.Equals("." + extension, StringComparison.OrdinalIgnoreCase))
                    {
                        cssClasses = cssClasses + " file-" + extension.TrimStart('.').ToLower();
                    }
                }

                DataRow fileRow = fileGridDataTable.NewRow();
                // Whether a file counts as an image depends only on its extension.
                fileRow.ItemArray = new object[] { false, ThumbnailUtility.IsSupportedThumbnailExtension(file.Extension), file.Length, file.Name, file.FullName, cssClasses, file.CreationTimeUtc, file.Name };
                fileGridDataTable.Rows.Add(fileRow);
            }

            FileGrid.DataSource = fileGridDataTable;
            FileGrid.DataBind();

            // Shown when the folder has any entry or a directory is configured; only an empty root
            // folder hides it.
            ManageFilesPlaceholder.Visible = (currentFolder.GetFiles().Length > 0 || currentFolder.GetDirectories().Length > 0) || Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory != null && Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesDirectory.Length > 0;
        }
    }
}
