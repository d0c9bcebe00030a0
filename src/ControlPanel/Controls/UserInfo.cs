/*
 * Placeholder control that keeps a user and avatar display options in view state. It offers
 * helpers that build avatar thumbnail URLs and the avatar HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.ControlPanel.Controls
{
	public class UserInfo : PlaceHolder
	{
		public Valbeto.Evolution.Components.User User
		{
			get
			{
				return ViewState["User"] as Valbeto.Evolution.Components.User;
			}
			set
			{
				ViewState["User"] = value;
			}
		}

        public bool IsCloakedUser
        {
            get
            {
                // An unset value reads as cloaked. A stored value is parsed from its string form,
                // and TryParse yields false when that form is not a boolean; a stored true reads
                // as true and a stored false as false.
                var isCloaked = true;
                var cloaked = ViewState["IsCloakedUser"];
                if (cloaked != null)
                    Boolean.TryParse(cloaked.ToString(), out isCloaked);

                return isCloaked;
            }
            set { ViewState["IsCloakedUser"] = value; }
        }

        /// <summary>
        /// The width and height of the avatar image, in pixels.
        /// </summary>
        public int AvatarSize
        {
            // Defaults to 60 when never set.
            get { return ViewState["AvatarSize"] == null ? 60 : (int)ViewState["AvatarSize"]; }
            set { ViewState["AvatarSize"] = value; }
        }

        public AvatarSizeOptions AvatarSizeOption
        {
            get { return ViewState["AvatarSizeOption"] == null ? AvatarSizeOptions.Default : (AvatarSizeOptions)ViewState["AvatarSizeOption"]; }
            set { ViewState["AvatarSizeOption"] = value; }
        }

        /// <summary>
        /// The URL of the avatar's thumbnail for the size option (mini uses the small one).
        /// </summary>
        protected string GetDefaultAvatarImagePath(string url, AvatarSizeOptions option, bool originalWhenMissing)
        {
            // Large and Default map to their own thumbnail sizes. Every other option, such as
            // mini, uses the small thumbnail.
            AvatarThumbnailSizeOpts size = option == AvatarSizeOptions.Large ? AvatarThumbnailSizeOpts.Large : option == AvatarSizeOptions.Default ? AvatarThumbnailSizeOpts.Default : AvatarThumbnailSizeOpts.Small;
            return ThumbnailUtility.GetThumbnailUrl(url, ThumbnailUtility.GetAvatarThumbnailSize(size), originalWhenMissing);
        }

        /// <summary>
        /// The avatar image in a container of the given size, linked to the URL when links are on.
        /// </summary>
        protected string GetAvatarLink(string title, string url, string target, string imageUrl, string largeImageUrl, int containerWidth, string smallImageUrl, int containerHeight, bool enableLink, int imageSize, bool keepRatio, int border)
        {
            // The image is square, since imageSize sets both width and height. The title doubles
            // as alt text and as the link title.
            string image = string.Format("<img src='{0}' alt='{1}' border='{2}' style='width: {3}px; height: {3}px;'>", imageUrl, title, border, imageSize);
            if (enableLink)
                image = string.Format("<a title='{0}' href='{1}' target='{2}'>{3}</a>", title, url, target, image);
            // The container size is independent of the image: imageSize 60 in a 64 by 64 container
            // leaves room around the image.
            return string.Format("<div class='avatar' style='display:inline-block; width: {0}px; height: {1}px;'>{2}</div>", containerWidth, containerHeight, image);
        }


	}
}
