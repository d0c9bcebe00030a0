using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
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

        /// <summary>
        /// Whether the stream holds an image that can be read; the stream is rewound.
        /// </summary>
        public static bool IsImage(Stream stream)
        {
            try
            {
                using (Image.FromStream(stream))
                    return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            finally
            {
                stream.Position = 0;
            }
        }

        /// <summary>
        /// Writes a PNG copy of the image at the ~/ path, scaled down to fit a square of the size,
        /// at GetThumbnailPath(path, size); a quality of 100 or more draws it with high-quality
        /// bicubic interpolation.
        /// </summary>
        public static void CreateThumbnail(string path, int size, int quality, out int height, out int width)
        {
            using (Bitmap thumbnail = Scale(path, size, size, 1, 1, quality >= 100 ? InterpolationMode.HighQualityBicubic : InterpolationMode.Bilinear))
            using (var stream = new MemoryStream())
            {
                height = thumbnail.Height;
                width = thumbnail.Width;
                thumbnail.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                new FileStore().Save(stream, GetThumbnailPath(path, size), "image/png");
            }
        }

        /// <summary>
        /// The image at the ~/ path scaled down to fit the maximum size, keeping its proportions,
        /// then stretched where needed to the minimum size.
        /// </summary>
        public static Bitmap CreateThumbnail(string path, int maxWidth, int maxHeight, int minWidth, int minHeight, out int height, out int width)
        {
            Bitmap thumbnail = Scale(path, maxWidth, maxHeight, minWidth, minHeight, InterpolationMode.HighQualityBicubic);
            height = thumbnail.Height;
            width = thumbnail.Width;
            return thumbnail;
        }

        static Bitmap Scale(string path, int maxWidth, int maxHeight, int minWidth, int minHeight, InterpolationMode mode)
        {
            using (Image source = Image.FromStream(new MemoryStream(File.ReadAllBytes(DataStore.MapPath(path)))))
            {
                double scale = Math.Min(1, Math.Min((double)maxWidth / source.Width, (double)maxHeight / source.Height));
                var thumbnail = new Bitmap(Math.Max(minWidth, (int)Math.Round(source.Width * scale)), Math.Max(minHeight, (int)Math.Round(source.Height * scale)));
                using (Graphics graphics = Graphics.FromImage(thumbnail))
                {
                    graphics.InterpolationMode = mode;
                    graphics.DrawImage(source, 0, 0, thumbnail.Width, thumbnail.Height);
                }
                return thumbnail;
            }
        }

        /// <summary>
        /// Where the scaled copy of the size is kept: beside the image, the size added to its name.
        /// </summary>
        public static string GetThumbnailPath(string path, int size)
        {
            return Path.ChangeExtension(path, null) + "_" + size + ".png";
        }

        /// <summary>
        /// The URL of the image's scaled copy of the size; the image's own URL when asked and that
        /// copy does not exist.
        /// </summary>
        public static string GetThumbnailUrl(string path, int size, bool originalWhenMissing)
        {
            string thumbnail = GetThumbnailPath(path, size);
            if (originalWhenMissing && !File.Exists(DataStore.MapPath(thumbnail)))
                thumbnail = path;
            return Globals.GetSiteRoot() + thumbnail.TrimStart('~');
        }

        /// <summary>
        /// The avatar thumbnail size of the option in the community settings; 80 for large, 30
        /// for small and 60 otherwise when the setting does not parse.
        /// </summary>
        public static int GetAvatarThumbnailSize(AvatarThumbnailSizeOpts option)
        {
            var community = Valbeto.Evolution.Configuration.Settings.GetCommunitySettings();
            int size;
            if (option == AvatarThumbnailSizeOpts.Large)
                return int.TryParse(community.AvatarThumbnailSizeLarge, out size) ? size : 80;
            if (option == AvatarThumbnailSizeOpts.Small)
                return int.TryParse(community.AvatarThumbnailSizeSmall, out size) ? size : 30;
            return int.TryParse(community.AvatarThumbnailSizeDefault, out size) ? size : 60;
        }

        /// <summary>
        /// The ~/ paths of the selectable avatars, oldest first.
        /// </summary>
        public static string[] GetSelectableAvatars()
        {
            string folder = Globals.GetSiteFilePath(SiteFilesSubFolders.Avatars);
            string physicalFolder = DataStore.MapPath(folder);
            if (!Directory.Exists(physicalFolder))
                return new string[0];
            return Directory.GetFiles(physicalFolder, "selectableAvatar_*.png").Select(f => folder + "/" + Path.GetFileName(f)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }
    }
}
