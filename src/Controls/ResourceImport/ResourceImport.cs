using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Valbeto.Evolution.Components;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.Controls.ResourceImport
{
    /// <summary>
    /// One resource of an import: ~/Languages/&lt;Culture&gt;/&lt;File&gt;, resource Name.
    /// </summary>
    public class ImportedResource
    {
        public string Culture { get; set; }
        public string File { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// The resources of a zip: the files &lt;elementPath&gt;/&lt;culture&gt;/&lt;file&gt;.xml. A stream that
    /// is not a zip, or a zip without such files, is refused.
    /// </summary>
    public class ResourceImportSettingsElement
    {
        public ResourceImportSettingsElement(string elementPath, Stream zip)
        {
            var entryName = new Regex("^" + Regex.Escape(elementPath) + @"/([A-Za-z]{2,3}(?:-[A-Za-z0-9]+)*)/([\w.\-]+\.xml)$", RegexOptions.IgnoreCase);
            Resources = new List<ImportedResource>();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Read, true))
                foreach (var entry in archive.Entries)
                {
                    var match = entryName.Match(entry.FullName.Replace('\\', '/'));
                    if (!match.Success) continue;
                    using (var stream = entry.Open())
                        Resources.AddRange(XDocument.Load(stream).Root.Elements("resource").Select(r => new ImportedResource
                        {
                            Culture = match.Groups[1].Value,
                            File = match.Groups[2].Value,
                            Name = (string)r.Attribute("name"),
                            Value = r.Value
                        }));
                }
            if (Resources.Count == 0)
                throw new InvalidDataException("The zip holds no resource files.");
        }

        public List<ImportedResource> Resources { get; private set; }
    }

    /// <summary>
    /// The pending import (~/App_Data/ResourceImport.xml) and its conversion into the site's resource files.
    /// </summary>
    public class ResourceImporter : IResourceImport
    {
        const string Store = "ResourceImport";

        public string ElementPath { get { return "Languages"; } }

        public void ClearExistingData()
        {
            DataStore.Save(Store, new List<ImportedResource>());
        }

        /// <summary>
        /// Adds the element's resources to the pending ones, replacing those of the same name.
        /// </summary>
        public void Update(ResourceImportSettingsElement settings)
        {
            var pending = DataStore.Load<List<ImportedResource>>(Store);
            pending.RemoveAll(p => settings.Resources.Any(r => r.Culture == p.Culture && r.File == p.File && r.Name == p.Name));
            pending.AddRange(settings.Resources);
            DataStore.Save(Store, pending);
        }

        /// <summary>
        /// Writes each pending resource into its resource file, creating the file when missing.
        /// </summary>
        public void ConvertAll()
        {
            foreach (var file in DataStore.Load<List<ImportedResource>>(Store).GroupBy(r => Path.Combine(GlobalizationWeb.LanguagesPath, r.Culture, r.File)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                var document = File.Exists(file.Key) ? XDocument.Load(file.Key) : new XDocument(new XElement("resources"));
                foreach (var resource in file)
                {
                    var element = document.Root.Elements("resource").FirstOrDefault(e => (string)e.Attribute("name") == resource.Name);
                    if (element == null)
                        document.Root.Add(element = new XElement("resource", new XAttribute("name", resource.Name)));
                    element.Value = resource.Value;
                }
                document.Save(file.Key);
            }
        }
    }
}
