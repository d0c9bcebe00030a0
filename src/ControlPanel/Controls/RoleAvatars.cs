/*
 * Renders the site's default avatar followed by one image per cached avatar role, as HTML written
 * straight to the output. The default avatar path comes from the site settings: the thumbnail of
 * an uploaded image, else a selected image, else a built-in site image. A role with an uploaded
 * image becomes an image, wrapped in a link when EnableLink is on. A role without one gets an
 * empty inline box of the avatar's size, unless the role ignores avatars. The behaviour flags live
 * in view state, with defaults that apply when a flag is unset.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Configuration;
using Valbeto.Evolution.Controls;

namespace Valbeto.Evolution.ControlPanel.Controls
{
    using Settings = Valbeto.Evolution.Configuration.Settings;

    public class RoleAvatars : UserInfo
    {
        #region Methods

        protected override void Render(HtmlTextWriter writer)
        {
            // A null collection means no role markup at all; the site avatar is then wrapped in a
            // div instead.
            RoleAvatarCollection roles = Valbeto.Evolution.Roles.GetCachedAvatarRoles();

            // Placeholders, in order: title, href, target, image src, width, height.
            const string linkPattern = "<a title='{0}' href='{1}' target='{2}'><img src='{3}' border='0' style='width: {4}px; height: {5}px; vertical-align: middle;'></a>";
            Valbeto.Evolution.Components.SiteSettings settings = Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings;

            string avatarThumbnailPath;
            if (!String.IsNullOrEmpty(settings.DefaultAvatarUploadedUrl))
            {
                avatarThumbnailPath = GetDefaultAvatarImagePath(settings.DefaultAvatarUploadedUrl, AvatarSizeOption, true);
            }
            else
            {
                // The order of fallbacks is: uploaded thumbnail, then the selected default, then
                // the bundled site.png under the site root.
                avatarThumbnailPath = (!String.IsNullOrEmpty(settings.DefaultAvatarSelected)) ? settings.DefaultAvatarSelected : Globals.GetSiteRoot() + "/utility/images/avatars/site.png";
            }

            string avatarGroupsLinks = "";

            if (roles != null)
            {
                const string groupsPattern = "<img src='{0}' width='{1}' height='{2}' alt='{3}' class='group' border='0' style='border: 0px solid white; vertical-align: middle; padding: 0px;'>";
                // With padding on, plain role images shrink by 2 px: AvatarSize 40 gives 38×38.
                // Linked images keep the full 40×40.
                int imagePadding = EnablePadding ? 2 : 0;

                foreach (RoleAvatar roleAvatar in roles)
                {
                    string avatarGroupsLink = "";
                    if (roleAvatar.AvatarUploadedUrl != null && roleAvatar.AvatarUploadedUrl.Length > 0)
                    {
                        // ".jpg" is appended to the uploaded URL, and the role name becomes the
                        // alt text.
                        avatarGroupsLink = string.Format(groupsPattern, roleAvatar.AvatarUploadedUrl + ".jpg", AvatarSize - imagePadding, AvatarSize - imagePadding, roleAvatar.Role.Name);
                        if (EnableLink)
                        {
                            // An empty role web site gives "#", and an empty Target gives "_self".
                            avatarGroupsLinks += string.Format(linkPattern, roleAvatar.Role.Name, (roleAvatar.Role.WebSite == null || roleAvatar.Role.WebSite.Length == 0) ? "#" : roleAvatar.Role.WebSite, (Target == null || Target.Length == 0) ? "_self" : Target, roleAvatar.AvatarUploadedUrl + ".jpg", AvatarSize, AvatarSize);
                        }
                        else
                        {
                            avatarGroupsLinks += avatarGroupsLink;
                        }
                    }
                    else if (roleAvatar.Role.IgnoreAvatar == false)
                    {
                        // A role without an uploaded image still takes up AvatarSize×AvatarSize of
                        // space. Roles that ignore avatars are skipped entirely.
                        avatarGroupsLink = string.Format("<div style='display:inline-block; width: {0}px; height: {1}px; vertical-align: middle;'></div>", AvatarSize, AvatarSize);
                        avatarGroupsLinks += avatarGroupsLink;
                    }
                }
            }
            else
            {
                // The div is opened only when there are no roles, and it is closed right after the
                // site avatar, so it holds only that avatar.
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
            }
            int avatarContainerSize;
            // The container size follows the size option. Any option other than Large, Small or
            // Mini uses the default size.
            switch (this.AvatarSizeOption)
            {
                case AvatarSizeOptions.Large:
                    avatarContainerSize = Settings.GetCommunitySettings().AvatarContainerSizeLarge;
                    break;
                case AvatarSizeOptions.Small:
                    avatarContainerSize = Settings.GetCommunitySettings().AvatarContainerSizeSmall;
                    break;
                case AvatarSizeOptions.Mini:
                    avatarContainerSize = Settings.GetCommunitySettings().AvatarContainerSizeMini;
                    break;
                default:
                    avatarContainerSize = Settings.GetCommunitySettings().AvatarContainerSizeDefault;
                    break;
            }
            // The site avatar is written before any role markup. An empty Target is passed here as
            // an empty string, unlike the "_self" used for role links.
            writer.Write(GetAvatarLink(settings.SiteName, settings.SiteUrl, (Target == null || Target.Length == 0) ? "" : Target, avatarThumbnailPath, avatarThumbnailPath, avatarContainerSize, avatarThumbnailPath, avatarContainerSize, EnableLink, AvatarSize, true, 0));
            if (roles == null)
                writer.RenderEndTag();

            // Role markup always comes after the site avatar, outside the div when one was opened.
            writer.Write(avatarGroupsLinks);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the roleId to display.
        /// </summary>
        /// <value>the roleId</value>
        [Bindable(true), Category("Behavior"), DefaultValue("0"), Description("Gets or sets the roleId to display.")]
        public string RoleID
        {
            // Defaults to "0" when unset.
            get { return ((this.ViewState["RoleID"] == null) ? "0" : (string)this.ViewState["RoleID"]); }
            set
            {
                this.ViewState["RoleID"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable user links.
        /// </summary>
        /// <value>
        /// A boolean value indicating whether or not to enable user links.
        /// </value>
        [Bindable(true), Category("Behavior"), DefaultValue(true), Description("Determine whether the avatar should link to the backing user profile.")]
        public bool EnableLink
        {
            // Unset means true, which matches the declared default.
            get { return ((this.ViewState["EnableLink"] == null) ? true : (bool)this.ViewState["EnableLink"]); }
            set { this.ViewState["EnableLink"] = value; }
        }

        [Bindable(true), Category("Behavior"), DefaultValue(""), Description("Specifies an target destination when the avatar is clicked.")]
        virtual public string Target
        {
            // For role links, an empty target falls back to "_self" in Render.
            get { return ((this.ViewState["Target"] == null) ? "" : (string)this.ViewState["Target"]); }
            set { this.ViewState["Target"] = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable padding.
        /// </summary>
        /// <value>
        /// A boolean value indicating whether or not to enable padding.
        /// </value>
        [Bindable(true), Category("Behavior"), DefaultValue(true), Description("Determine whether the avatars have 2px padding around them or not.")]
        public bool EnablePadding
        {
            // Unset means true, so the 2 px reduction applies by default.
            get { return ((this.ViewState["EnablePadding"] == null) ? true : (bool)this.ViewState["EnablePadding"]); }
            set { this.ViewState["EnablePadding"] = value; }
        }
        #endregion
    }
}
