using System;
using System.Drawing.Imaging;
using System.IO;
using Valbeto.Evolution.Components;
using CSContext = Valbeto.Evolution.Components.Context;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class AvatarSettings
    {
        /// <summary>
        /// Saves, then shows what was stored.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveSettings();
            DataBind();
        }

        /// <summary>
        /// Stores the posted image as a selectable avatar, a PNG of the avatar size named by the
        /// time; files that are not images of a supported type are ignored.
        /// </summary>
        private void uploadButton_Click(object sender, EventArgs e)
        {
            if (!selectablAvatarFileUpload.HasFile || !ThumbnailUtility.IsSupportedThumbnailExtension(Path.GetExtension(selectablAvatarFileUpload.FileName)) || !ThumbnailUtility.IsImage(selectablAvatarFileUpload.FileContent))
                return;

            string filePath = string.Format("{0}/selectableAvatar_{1}.png", Globals.GetSiteFilePath(SiteFilesSubFolders.Avatars), DateTime.Now.Ticks);
            FileStore fileStore = CSContext.Current.Resolve<IFileSystemService>().GetFileStore();
            fileStore.Save(selectablAvatarFileUpload.FileContent, filePath, "image/png");

            int size = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.AvatarSize, height, width;
            using (var bitmap = ThumbnailUtility.CreateThumbnail(filePath, size, size, size, size, out height, out width))
            using (var memoryStream = new MemoryStream())
            {
                bitmap.Save(memoryStream, ImageFormat.Png);
                memoryStream.Position = 0;
                fileStore.Save(memoryStream, filePath, "image/png");
            }
        }
    }
}
