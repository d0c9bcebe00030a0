using System.IO;

namespace Valbeto.Evolution.Components
{
    public interface IFileSystemService
    {
        FileStore GetFileStore();
    }

    public class FileSystemService : IFileSystemService
    {
        public FileStore GetFileStore()
        {
            return new FileStore();
        }
    }

    /// <summary>
    /// Saves and deletes files under the site by their ~/ paths.
    /// </summary>
    public class FileStore
    {
        /// <summary>
        /// Writes the stream from its current position, creating the folder when missing.
        /// </summary>
        public void Save(Stream content, string path, string contentType)
        {
            string physicalPath = DataStore.MapPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(physicalPath));
            using (var file = File.Create(physicalPath))
                content.CopyTo(file);
        }

        public void Delete(string path)
        {
            File.Delete(DataStore.MapPath(path));
        }
    }
}
