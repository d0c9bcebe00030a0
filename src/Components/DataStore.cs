/*
 * Stores whole objects as named XML files under App_Data. MapPath turns a ~/ path into a physical
 * path under the application folder. Load deserializes the named file, or returns a new T when the
 * file is absent, and Save overwrites the file. Both take one shared lock, so within this process
 * a read never overlaps a write.
 */
using System;
using System.IO;
using System.Web.Hosting;
using System.Xml.Serialization;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// Reads and writes one store of the site's data as an XML file in ~/App_Data.
    /// </summary>
    public static class DataStore
    {
        static readonly object SyncRoot = new object();

        public static string MapPath(string virtualPath)
        {
            // Falls back to the app domain's base directory when ASP.NET hosting gives no physical
            // path.
            string root = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
            // Strips the leading "~" and "/" so that Path.Combine does not treat the path as
            // rooted: "~/App_Data/x.xml" becomes the root plus "App_Data" and "x.xml".
            return Path.Combine(root, virtualPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
        }

        public static T Load<T>(string name) where T : new()
        {
            string path = MapPath("~/App_Data/" + name + ".xml");
            lock (SyncRoot)
            {
                if (!File.Exists(path))
                    return new T();
                using (var stream = File.OpenRead(path))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static void Save<T>(string name, T value)
        {
            string path = MapPath("~/App_Data/" + name + ".xml");
            lock (SyncRoot)
            {
                // Creates App_Data on the first save if it is missing.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (var stream = File.Create(path))
                    new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }
    }
}
