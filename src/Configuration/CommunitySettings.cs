/*
 * Gives fixed avatar sizes. Every property returns a constant, so a new instance, as
 * Settings.GetCommunitySettings makes, holds no state.
 */
using Valbeto.Evolution.Components;

namespace Valbeto.Evolution.Configuration
{
    /// <summary>
    /// Avatar thumbnail and container sizes of the community.
    /// </summary>
    public class CommunitySettings
    {
        public AvatarThumbnailSizeOpts AvatarThumbnailSizeOption { get { return AvatarThumbnailSizeOpts.Default; } }
        /// <summary>
        /// Cover photos use the large option and avatars the default one.
        /// </summary>
        public AvatarThumbnailSizeOpts CoverPhotoThumbnailSizeOption { get { return AvatarThumbnailSizeOpts.Large; } }
        /// <summary>
        /// The large, small and default thumbnail sizes are strings that match the containers of
        /// 80, 30 and 60. The mini container of 16 has no thumbnail size.
        /// </summary>
        public string AvatarThumbnailSizeLarge { get { return "80"; } }
        public string AvatarThumbnailSizeSmall { get { return "30"; } }
        public string AvatarThumbnailSizeDefault { get { return "60"; } }
        public int AvatarContainerSizeLarge { get { return 80; } }
        public int AvatarContainerSizeSmall { get { return 30; } }
        public int AvatarContainerSizeMini { get { return 16; } }
        public int AvatarContainerSizeDefault { get { return 60; } }
    }
}
