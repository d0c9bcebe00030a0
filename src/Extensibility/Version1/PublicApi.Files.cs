/*
 * Exposes file saving and the resource importer through the public API. Save writes the given
 * stream to a new file under the configured storage root, or under the site's SiteFiles folder
 * when no root is configured. It then hands that file to the caller's callback, and the callback's
 * answer becomes Save's result. DefaultPath reads the configuration again on each access, so a
 * changed root applies to the next save.
 */
using System;
using System.IO;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Configuration;
using Valbeto.Evolution.Controls.ResourceImport;

namespace Valbeto.Evolution.Extensibility.Version1
{
    public static partial class PublicApi
    {
        public static IFiles Files { get; } = new FilesApi();
        public static IPlugins Plugins { get; } = new PluginsApi();
    }

    public class FileStoragePath
    {
        public string DriveRoot { get; set; }
    }

    public class FileSaveArgs
    {
        public FileInfo File { get; set; }
    }

    public interface IFiles
    {
        bool Save(object fileContext, Stream content, Func<FileSaveArgs, bool> saved);
        FileStoragePath DefaultPath { get; }
    }

    public interface IPlugins
    {
        IResourceImport ResourceImport { get; }
    }

    public interface IResourceImport
    {
        void ClearExistingData();
        string ElementPath { get; }
        void Update(ResourceImportSettingsElement settings);
        void ConvertAll();
    }

    public class FilesApi : IFiles
    {
        /// <summary>
        /// The file storage root: the configuration value "file.storageroot", null when unset.
        /// </summary>
        public FileStoragePath DefaultPath
        {
            get
            {
                string root = Settings.TryGetConfigurationValue("file.storageroot");
                return string.IsNullOrEmpty(root) ? null : new FileStoragePath { DriveRoot = root };
            }
        }

        /// <summary>
        /// Stores the content as a new file under the storage root (~/SiteFiles/Uploads when none)
        /// and answers what the callback answers for it.
        /// </summary>
        public bool Save(object fileContext, Stream content, Func<FileSaveArgs, bool> saved)
        {
            // With no root configured, the folder is Uploads under the mapped ~/SiteFiles.
            // Otherwise it is Uploads under the configured root.
            string folder = Path.Combine(DefaultPath == null ? DataStore.MapPath("~/SiteFiles") : DefaultPath.DriveRoot, "Uploads");
            // CreateDirectory does nothing when the folder already exists, so it can run on every
            // save.
            Directory.CreateDirectory(folder);
            // A GUID in "N" form (32 hex digits, no dashes, no extension) names the file, so saves
            // don't reuse a name and no caller-supplied name is used.
            var file = new FileInfo(Path.Combine(folder, Guid.NewGuid().ToString("N")));
            // Copying starts at content's current position. Only the new file's stream is closed
            // here, and that happens before the callback runs.
            using (var stream = file.Create())
                content.CopyTo(stream);
            // The callback's result becomes Save's result, so the callback decides what the caller
            // sees as success.
            return saved(new FileSaveArgs { File = file });
        }
    }

    public class PluginsApi : IPlugins
    {
        public IResourceImport ResourceImport { get; } = new ResourceImporter();
    }
}
