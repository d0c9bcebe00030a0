using System;
using System.IO;
using System.Text;
using System.Web;

namespace Valbeto.Evolution.Components
{
    /// <summary>
    /// The trail of links from the site files root to the current folder: "Root / a / b".
    /// </summary>
    public class FolderMatrixBuilder
    {
        public string RootFolderName { get; set; }

        /// <summary>
        /// The query string name that carries a folder's path when UrlFormat has no {0}.
        /// </summary>
        public string PathParameterName { get; set; }

        public string UrlFormat { get; set; }

        /// <summary>
        /// The physical path of the current folder, under Globals.GetSiteFilePath("").
        /// </summary>
        public string CurrentDirectory { get; set; }

        public string Build()
        {
            string root = Globals.GetSiteFilePath(string.Empty);
            string relative = CurrentDirectory.Length > root.Length ? CurrentDirectory.Substring(root.Length) : string.Empty;

            StringBuilder html = new StringBuilder(Link(RootFolderName, string.Empty));
            string path = string.Empty;
            foreach (string folder in relative.Split(new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                path += "/" + folder;
                html.Append(" / ").Append(Link(folder, path));
            }
            return html.ToString();
        }

        string Link(string text, string path)
        {
            string url = UrlFormat.Contains("{0}")
                ? string.Format(UrlFormat, HttpUtility.UrlEncode(path))
                : UrlFormat + (UrlFormat.Contains("?") ? "&" : "?") + PathParameterName + "=" + HttpUtility.UrlEncode(path);
            return string.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(url), HttpUtility.HtmlEncode(text));
        }
    }
}
