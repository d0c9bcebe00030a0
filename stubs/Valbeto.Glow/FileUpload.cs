// Stand-in for Valbeto.Glow's FileUpload control: a file input whose posted file is saved
// where the page says, refusing an existing file or an extension the site does not allow.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using Valbeto.Evolution.Components;

namespace Valbeto.Glow
{
    public class FileUpload : Control
    {
        public HttpPostedFile NativeFile
        {
            get { return Page == null ? null : Page.Request.Files[UniqueID]; }
        }

        public bool HasFile
        {
            get { return NativeFile != null && !string.IsNullOrEmpty(NativeFile.FileName); }
        }

        public string FileName
        {
            get { return HasFile ? Path.GetFileName(NativeFile.FileName) : string.Empty; }
        }

        /// <summary>
        /// Saves the posted file at the physical path.
        /// </summary>
        public void CommitTemporarilySavedFilesByExtension(string path)
        {
            string extension = Path.GetExtension(path).TrimStart('.');
            if (!Valbeto.Evolution.Configuration.Settings.SystemCurrentSettings.SiteFilesAllowedExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                throw new FileTypeException(string.Format("Files of type \"{0}\" are not allowed.", extension));
            if (File.Exists(path))
                throw new FileExistsException(string.Format("The file \"{0}\" already exists.", Path.GetFileName(path)));
            NativeFile.SaveAs(path);
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (Page.Form != null)
                Page.Form.Enctype = "multipart/form-data";
            base.OnPreRender(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"file\" name=\"{0}\" id=\"{1}\" />", UniqueID, ClientID);
        }
    }
}
