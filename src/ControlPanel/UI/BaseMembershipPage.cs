/*
 * Gives membership pages the profile service from the shared Context and query-string reads that
 * fall back to a default. It also adds a status-message binding that sets a type, and helpers for
 * avatar, cover-photo and absolute URLs.
 */
using System;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.ControlPanel.Controls;

namespace Valbeto.Evolution.ControlPanel.UI
{
    /// <summary>
    /// The base of the membership pages.
    /// </summary>
    public class BaseMembershipPage : BaseSettingsPage
    {
        protected Valbeto.Evolution.Components.IUserProfileService UserProfileService
        {
            get { return Valbeto.Evolution.Context.Current.Resolve<Valbeto.Evolution.Components.IUserProfileService>(); }
        }

        /// <summary>
        /// A missing or unparsable value gives the default. bool.TryParse accepts only true or
        /// false, in any letter case, so "1" or "yes" gives defaultValue.
        /// </summary>
        protected bool QueryStringBoolDecode(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Request.QueryString[key], out value) ? value : defaultValue;
        }

        protected Guid QueryStringGuidDecode(string key, Guid defaultValue)
        {
            Guid value;
            return Guid.TryParse(Request.QueryString[key], out value) ? value : defaultValue;
        }

        /// <summary>
        /// The type is set first. The base overload then sets the resource name and makes the
        /// message visible.
        /// </summary>
        protected void BindStatusMessage(Controls.Base.StatusMessage message, string resourceName, StatusMessageType type)
        {
            message.MessageType = type;
            BindStatusMessage(message, resourceName);
        }

        /// <summary>
        /// Both image helpers map the option to a size and ask ThumbnailUtility for that
        /// thumbnail's URL, passing originalWhenMissing through.
        /// </summary>
        protected string GetDefaultAvatarImagePath(string url, AvatarThumbnailSizeOpts option, bool originalWhenMissing)
        {
            return ThumbnailUtility.GetThumbnailUrl(url, ThumbnailUtility.GetAvatarThumbnailSize(option), originalWhenMissing);
        }

        protected string GetDefaultCoverPhotoPath(string url, AvatarThumbnailSizeOpts option, bool originalWhenMissing)
        {
            return ThumbnailUtility.GetThumbnailUrl(url, ThumbnailUtility.GetAvatarThumbnailSize(option), originalWhenMissing);
        }

        /// <summary>
        /// The path as an absolute URL on the request's host.
        /// </summary>
        protected string GenerateAbsoluteUrl(string path)
        {
            return new Uri(Request.Url, ResolveUrl(path)).AbsoluteUri;
        }
    }
}
