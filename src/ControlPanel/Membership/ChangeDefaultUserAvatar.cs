/*
 * A modal control panel page for managing the site's default user avatar in three ways: an
 * uploaded image, one chosen from a list of selectable avatars, and a linked URL. Each button
 * handler reads the current site settings, changes one field, assigns the settings back and
 * registers the helper's close script. The upload handler stores the file through the file store,
 * builds a thumbnail at a size taken from the community settings, and records the stored file
 * name. Delete removes that file and clears the name. DataBind shows the current default and
 * preselects the stored choices.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;
using Valbeto.Evolution.ControlPanel.UI;
using CSContext = Valbeto.Evolution.Components.Context;

namespace Valbeto.Evolution.ControlPanel.Membership
{
    public class ChangeDefaultUserAvatar : BaseMembershipPage
    {
	    #region aspx controls
        protected FileUpload defaultAvatarFileUpload;
        protected ResourceButton uploadDefaultAvatarButton;
        protected ResourceButton deleteDefaultAvatar;
        protected HtmlImage defaultAvatarImage;
        protected RadioButtonList SelectableAvatars;
        protected ResourceButton UpdateSelectedAvatarButton;
        protected ResourceButton RemoveSelectAvatarButton;
        protected TextBox AvatarUrl;
        protected ResourceButton UpdateLinkedAvatarButton;
        protected ResourceButton RemoveLinkAvatarButton;
        protected StatusMessage Status;
	    #endregion

        protected override void OnInit(EventArgs e)
        {
            uploadDefaultAvatarButton.Click += this._uploadDefaultAvatarButton_Click;
            RemoveSelectAvatarButton.Click += this._removeSelectAvatarButton_Click;
            UpdateSelectedAvatarButton.Click += this._updateSelectedAvatarButton_Click;
            UpdateLinkedAvatarButton.Click += this._updateLinkAvatarButton_Click;
            RemoveLinkAvatarButton.Click += this._removeLinkAvatarButton_Click;
            deleteDefaultAvatar.Click += this._deleteDefaultAvatar_Click;

            BreadCrumbs = new string[][]
                              {
                                  new string[] {ResourceManager.GetString("global_home"), SiteUrls.Instance().ControlPanelHome},
                                  new string[] {ResourceManager.GetString("userControlPanelHome_Users"), SiteUrls.Instance().ControlPanelMembership},
                                  new string[] {ResourceManager.GetString("添加修改用户头像"), BreadCrumbs.RemoveLast()}
                              };
        }

        override public void DataBind()
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            // The preview comes from the global default avatar path, not from the fields bound
            // below.
            defaultAvatarImage.Src = Globals.GetDefaultAvatarPath();

            // The selection changes only when the stored value matches one of the list's items;
            // otherwise the current selection stays.
            if (SelectableAvatars.Items.FindByValue(settings.DefaultAvatarSelected) != null)
            {
                SelectableAvatars.ClearSelection();
                SelectableAvatars.Items.FindByValue(settings.DefaultAvatarSelected).Selected = true;
            }
            AvatarUrl.Text = settings.DefaultAvatarLinked;
        }

        private void _deleteDefaultAvatar_Click(object sender, EventArgs e)
        {
            // When no uploaded default is recorded, nothing happens and no close script runs.
            if (!string.IsNullOrEmpty(Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.DefaultAvatarUploadedUrl))
            {
                try
                {
                    // Store errors are swallowed, so the setting is cleared even when the file
                    // cannot be deleted.
                    CSContext.Current.Resolve<IFileSystemService>().GetFileStore().Delete(Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.DefaultAvatarUploadedUrl);
                }
                catch { }
                SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
                settings.DefaultAvatarUploadedUrl = string.Empty;
                Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;
                // Rebinds so the preview reflects the cleared setting.
                DataBind();

                HtmlHelper.RegisterCloseScript(Page, true, false);
            }
        }

        private void _removeLinkAvatarButton_Click(object sender, EventArgs e)
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            settings.DefaultAvatarLinked = string.Empty;
            Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;

            HtmlHelper.RegisterCloseScript(Page, true, false);
        }

        private void _updateLinkAvatarButton_Click(object sender, EventArgs e)
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            // The text is stored exactly as typed, without trimming.
            settings.DefaultAvatarLinked = AvatarUrl.Text;
            Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;

            HtmlHelper.RegisterCloseScript(Page, true, false);
        }

        private void _updateSelectedAvatarButton_Click(object sender, EventArgs e)
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            // With nothing selected, the stored choice is cleared to an empty string.
            settings.DefaultAvatarSelected = (SelectableAvatars.SelectedIndex > -1) ? SelectableAvatars.SelectedValue : string.Empty;
            Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;

            HtmlHelper.RegisterCloseScript(Page, true, false);
        }

        private void _removeSelectAvatarButton_Click(object sender, EventArgs e)
        {
            SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
            settings.DefaultAvatarSelected = string.Empty;
            // The on-page selection is cleared too, so the list matches the cleared setting.
            SelectableAvatars.ClearSelection();
            Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;

            HtmlHelper.RegisterCloseScript(Page, true, false);
        }

        private void _uploadDefaultAvatarButton_Click(object sender, EventArgs e)
        {
            // A file that can't be read as an image is refused.
            if (defaultAvatarFileUpload.HasFile && ThumbnailUtility.IsImage(defaultAvatarFileUpload.FileContent))
            {
                AvatarThumbnailSizeOpts avatarThumbnailSizeOption = Valbeto.Evolution.Configuration.Settings.GetCommunitySettings().AvatarThumbnailSizeOption;

                // The extension comes from the client's file name. An accepted file is still saved
                // under a .png name.
                string extension = Path.GetExtension(defaultAvatarFileUpload.FileName);
                // The comparison ignores case, so .JPG or .Png pass. Any other extension makes the
                // click do nothing.
                if (extension.Equals(".png", StringComparison.OrdinalIgnoreCase) || extension.Equals(".gif", StringComparison.OrdinalIgnoreCase) || extension.Equals(".jpg", StringComparison.OrdinalIgnoreCase) || extension.Equals(".jpeg", StringComparison.OrdinalIgnoreCase) || extension.Equals(".JPG-large", StringComparison.OrdinalIgnoreCase))
                {
                    // The current time's ticks keep the names of separate uploads distinct.
                    string fileName = Path.Combine(Valbeto.Evolution.Configuration.Settings.GetAvatarUploadPath(), string.Format("defaultAvatar_{0}.png", DateTime.Now.Ticks));
                    // The uploaded bytes are stored unconverted under the .png name, with the
                    // image/png type.
                    CSContext.Current.Resolve<IFileSystemService>().GetFileStore().Save(defaultAvatarFileUpload.FileContent, fileName, "image/png");

                    // 60 is only the starting value; each branch below overwrites it from the
                    // community settings.
                    int thumbnailSizeValue = 60;
                    int avatarCurrentHeight, avatarCurrentWidth;

                    switch (avatarThumbnailSizeOption)
                    {
                        case AvatarThumbnailSizeOpts.Large:
                            // TryParse sets the out value to 0 on failure, so the fallback has to
                            // be assigned afterward. Example: a Large setting of "abc" yields 80.
                            if (int.TryParse(Valbeto.Evolution.Configuration.Settings.GetCommunitySettings().AvatarThumbnailSizeLarge, out thumbnailSizeValue) == false)
                                thumbnailSizeValue = 80;
                            break;

                        case AvatarThumbnailSizeOpts.Small:
                            if (int.TryParse(Valbeto.Evolution.Configuration.Settings.GetCommunitySettings().AvatarThumbnailSizeSmall, out thumbnailSizeValue) == false)
                                thumbnailSizeValue = 30;
                            break;

                        // Any option other than Large and Small uses the default size, with a
                        // fallback of 60.
                        default:
                            if (int.TryParse(Valbeto.Evolution.Configuration.Settings.GetCommunitySettings().AvatarThumbnailSizeDefault, out thumbnailSizeValue) == false)
                                thumbnailSizeValue = 60;
                            break;
                    }

                    // Small thumbnails pass 100 as the second size argument; every other option
                    // passes 0.
                    ThumbnailUtility.CreateThumbnail(fileName, thumbnailSizeValue, avatarThumbnailSizeOption == AvatarThumbnailSizeOpts.Small ? 100 : 0, out avatarCurrentHeight, out avatarCurrentWidth);

                    SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;
                    // Records the file store path, which the delete handler later removes.
                    settings.DefaultAvatarUploadedUrl = fileName;
                    Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings = settings;

                    DataBind();
                    HtmlHelper.RegisterCloseScript(Page, true, false);
                }
            }
        }
    }
}
