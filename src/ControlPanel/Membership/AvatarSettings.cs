/*
 * A control panel page for site avatar settings: which avatar sources are allowed, the square
 * avatar size, the cover photo size, and the resizing of selectable avatar images. DataBind fills
 * the form from the current site settings and shows the default avatar. SaveSettings validates the
 * sizes and writes them back. When the avatar size is accepted, it also re-renders at that size
 * each selectable avatar file named in the post. The settings object is read once, changed, and
 * then assigned back as a whole.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Configuration;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using CSContext = Valbeto.Evolution.Components.Context;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public partial class AvatarSettings : BaseMembershipPage
    {
	    #region aspx controls
        protected YesNoRadioButtonList optEnableRemoteAvatars;
        protected YesNoRadioButtonList optEnableUploadedAvatars;
        protected YesNoRadioButtonList optEnableSelectableAvatars;
        protected Repeater selectableAvatars;
        protected TextBox txtAvatarHeight;
        protected TextBox txtAvatarWidth;
        protected TextBox CoverPhotoWidth;
        protected TextBox CoverPhotoHeight;
        protected FileUpload selectablAvatarFileUpload;
        protected ResourceButton uploadButton;
        protected HtmlImage defaultAvatarImage;
        protected ResourceLinkButton btnSave;
	    #endregion

        protected override void OnInit(EventArgs e)
        {
            btnSave.Click += this.btnSave_Click;
            uploadButton.Click += this.uploadButton_Click;
            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_Users"), SiteUrls.Instance().ControlPanelMembership},
                                  new string[] {ResourceManager.GetString("manageUsersForm_membership_profileSettings"), BreadCrumbs.RemoveLast()}
                              };
        }

        override public void DataBind()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;

            string avatarThumbnailPath;
            string coverPhotoThumbnailPath;

            // The preview prefers the uploaded default, then a selected one, then the bundled site
            // image.
            if (!string.IsNullOrEmpty(settings.DefaultAvatarUploadedUrl))
            {
                avatarThumbnailPath = GetDefaultAvatarImagePath(settings.DefaultAvatarUploadedUrl, Valbeto.Evolution.Configuration.Settings.GetCommunitySettings().AvatarThumbnailSizeOption, true);
            }
            else
            {
                avatarThumbnailPath = (!string.IsNullOrEmpty(settings.DefaultAvatarSelected)) ? settings.DefaultAvatarSelected : Globals.GetSiteRoot() + "/utility/images/avatars/site.png";
            }

            if (!string.IsNullOrEmpty(settings.DefaultCoverPhotoUploadedUrl))
            {
                coverPhotoThumbnailPath = GetDefaultCoverPhotoPath(settings.DefaultCoverPhotoUploadedUrl, Valbeto.Evolution.Configuration.Settings.GetCommunitySettings().CoverPhotoThumbnailSizeOption, true);
            }
            else
            {
                coverPhotoThumbnailPath = Globals.GetSiteRoot() + SiteSettings.DefaultCoverPhotoPath;
            }

            defaultAvatarImage.Src = GenerateAbsoluteUrl(avatarThumbnailPath);

            optEnableRemoteAvatars.Value = settings.AvatarLinkEnabled;
            optEnableUploadedAvatars.Value = settings.AvatarUploadEnabled;
            optEnableSelectableAvatars.Value = settings.EnableSelectableAvatars;

            // A null from the yes/no list counts as no, which hides the upload box.
            this.selectablAvatarFileUpload.Visible = optEnableSelectableAvatars.Value ?? false;

            // Both boxes show the single stored size, because avatars are kept square.
            txtAvatarHeight.Text = settings.AvatarSize.ToString();
            txtAvatarWidth.Text = settings.AvatarSize.ToString();
            CoverPhotoHeight.Text = settings.CoverPhotoSize.ToString();
            CoverPhotoWidth.Text = settings.CoverPhotoSize.ToString();

            // The repeater gets one row per value of the thumbnail size enum.
            selectableAvatars.DataSource = System.Enum.GetValues(typeof(AvatarThumbnailSizeOpts));
            selectableAvatars.DataBind();
        }

        protected virtual void SaveSettings()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            settings.AvatarLinkEnabled = optEnableRemoteAvatars.Value ?? false;
            settings.AvatarUploadEnabled = optEnableUploadedAvatars.Value ?? false;
            settings.EnableSelectableAvatars = optEnableSelectableAvatars.Value ?? false;

            selectableAvatars.DataSource = System.Enum.GetValues(typeof(AvatarThumbnailSizeOpts));

            int avatarHeight;
            int avatarWidth;
            int coverPhotoWidth;
            int coverPhotoHeight;

            // TryParse leaves 0 on failure, and the range checks below reject 0.
            bool heightSuccess = int.TryParse(txtAvatarHeight.Text.Trim(), out avatarHeight);
            bool widthSuccess = int.TryParse(txtAvatarWidth.Text.Trim(), out avatarWidth);
            bool coverPhotoWidthSuccess = int.TryParse(CoverPhotoWidth.Text.Trim(), out coverPhotoWidth);
            bool coverPhotoHeightSuccess = int.TryParse(CoverPhotoHeight.Text.Trim(), out coverPhotoHeight);

            // The avatar size is saved only when both values parse, lie within 16–500 and are
            // equal. For example, 48×48 is kept, while 48×64 or 12×12 leaves the old size
            // unchanged.
            if ((widthSuccess && heightSuccess) && (avatarWidth >= 16 && avatarHeight >= 16 && avatarHeight <= 500 && avatarWidth <= 500) && (avatarHeight == avatarWidth))
            {
                settings.AvatarSize = avatarWidth;

                // This cannot throw, because the same trimmed text has already parsed above.
                int requestAvatarMaxHeight = int.Parse(txtAvatarHeight.Text.Trim());
                // Each posted field named selectableAvatarFile_<suffix> refers to a file named
                // selectableAvatar_<suffix>.png in the avatar folder.
                foreach (string key in Request.Form)
                {
                    if (key.StartsWith("selectableAvatarFile_"))
                    {
                        // 21 is the length of the prefix "selectableAvatarFile_".
                        string uploadedAvatarCreationDate = key.Substring(21);
                        // A suffix that is empty, or that contains characters not allowed in file
                        // names, is skipped.
                        if (uploadedAvatarCreationDate.Length == 0 || uploadedAvatarCreationDate.IndexOfAny(Path.GetInvalidFileNameChars()) > -1)
                            continue;
                        string filePath = string.Format("{0}/selectableAvatar_{1}.png", Globals.GetSiteFilePath(SiteFilesSubFolders.Avatars), uploadedAvatarCreationDate);

                        // Only files that exist on disk at the mapped path are resized; missing
                        // ones are ignored.
                        if (System.IO.File.Exists(CSContext.Current.Server.MapPath(filePath)))
                        {
                            filePath = Globals.GetDefaultAvatarPath(SiteFilesSubFolders.Avatars, filePath);

                            int avatarCurrentHeight, avatarCurrentWidth;
                            // The thumbnail is bounded by the requested size on every side. The
                            // bitmap and the stream are disposed after the store saves the PNG to
                            // the same path.
                            using(var bitmap = ThumbnailUtility.CreateThumbnail(filePath, requestAvatarMaxHeight, requestAvatarMaxHeight, requestAvatarMaxHeight, requestAvatarMaxHeight, out avatarCurrentHeight, out avatarCurrentWidth))
                            using(MemoryStream memoryStream = new MemoryStream())
                            {
                                bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                                // Rewinds the stream so the store reads the PNG from its start.
                                memoryStream.Position = 0;
                                FileStore fileStore = CSContext.GetContext().Resolve<IFileSystemService>().GetFileStore();
                                fileStore.Save(memoryStream, filePath, "image/png");
                            }
                        }
                    }
                }
            }

            // The cover photo size is saved when the width is within 16–500 and the height within
            // 120–500. Only the width is stored: 300×150 stores 300.
            if ((coverPhotoWidthSuccess && coverPhotoHeightSuccess) && (coverPhotoWidth >= 16 && coverPhotoHeight >= 120 && coverPhotoHeight <= 500 && coverPhotoWidth <= 500))
            {
                settings.CoverPhotoSize = coverPhotoWidth;
            }

            // Assigning back stores every change made above, including the source flags even when
            // a size was rejected.
            Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;
        }
    }
}
