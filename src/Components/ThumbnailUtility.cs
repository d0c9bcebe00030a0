using System;
using System.Linq;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// Scaled copies of images.
    /// </summary>
    public static class ThumbnailUtility
    {
        static readonly string[] thumbnailExtensions = { ".png", ".gif", ".jpg", ".jpeg", ".bmp" };

        public static bool IsSupportedThumbnailExtension(string extension)
        {
            return thumbnailExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
        }
    }
}
