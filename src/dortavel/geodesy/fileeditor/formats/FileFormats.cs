using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

namespace dortavel.geodesy.fileeditor.formats
{
    /// <summary>
    /// What the program shows of a format before reading it whole.
    /// </summary>
    public class FileFormatSummary
    {
        public string Name { get; internal set; }
        public string Description { get; internal set; }
        /// <summary>The format opens read-only, so no new file of it is made.</summary>
        public bool Readonly { get; internal set; }
        public string[] Extensions { get; internal set; }
    }

    /// <summary>
    /// The group of formats of one template file: its "group" node and a summary of each format.
    /// </summary>
    public class FileFormats
    {
        /// <summary>
        /// MatchExtension: the file has one of the format's extensions; MatchAll: it also reads
        /// without error in the format.
        /// </summary>
        public enum DetectionMode
        {
            MatchExtension = 0,
            MatchAll = 1
        }

        private List<FileFormatSummary> _summaries = new List<FileFormatSummary>();
        private CultureInfo _culture;

        public string TemplateFile { get; private set; }
        public string GroupDescription { get; private set; }
        public bool GroupAvailableForNew { get; private set; }
        public bool GroupAvailableForOpen { get; private set; }

        /// <summary>The extensions of all formats of the group, each once, e.g. ".koo".</summary>
        public string[] FormatExtensions
        {
            get
            {
                List<string> extensions = new List<string>();
                foreach (FileFormatSummary s in _summaries)
                    foreach (string ext in s.Extensions)
                        if (ext != "" && !extensions.Contains(ext)) extensions.Add(ext);
                return extensions.ToArray();
            }
        }

        public void ReadFromTemplate(string templateFile, CultureInfo culture)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(templateFile);
            TemplateFile = templateFile;
            _culture = culture;
            XmlNode xnGroup = doc.DocumentElement.SelectSingleNode("group");
            GroupDescription = FileFormat.GetLocalizedText(xnGroup.SelectSingleNode("description"), culture);
            GroupAvailableForNew = bool.Parse(xnGroup.SelectSingleNode("availableForNew").InnerText);
            GroupAvailableForOpen = bool.Parse(xnGroup.SelectSingleNode("availableForOpen").InnerText);
            foreach (XmlNode xnFormat in doc.DocumentElement.SelectNodes("format"))
            {
                XmlNode xnDescr = xnFormat.SelectSingleNode("description");
                XmlNode xnReadonly = xnFormat.SelectSingleNode("readonly");
                XmlNode xnExt = xnFormat.SelectSingleNode("extension");
                string name = xnFormat.Attributes["name"].InnerText;
                _summaries.Add(new FileFormatSummary()
                {
                    Name = name,
                    Description = xnDescr != null ? FileFormat.GetLocalizedText(xnDescr, culture) : name,
                    Readonly = xnReadonly != null && (ReadonlyMode)Enum.Parse(typeof(ReadonlyMode), xnReadonly.InnerText) != ReadonlyMode.ReadWrite,
                    Extensions = xnExt != null ? xnExt.InnerText.Split(';') : new string[0]
                });
            }
        }

        public FileFormatSummary[] GetFormatsSummaries()
        {
            return _summaries.ToArray();
        }

        public FileFormatSummary GetFormatSummary(string formatName)
        {
            return _summaries.Find(s => s.Name == formatName);
        }

        /// <summary>
        /// Gives the name of the first format of the group (in template order) that the file
        /// matches, or false.
        /// </summary>
        public bool DetectFileFormat(string filename, DetectionMode mode, out string formatName)
        {
            formatName = null;
            string extension = Path.GetExtension(filename);
            foreach (FileFormatSummary summary in _summaries)
            {
                // An extension may hold '?' wildcards, as in the file dialog's filter: ".??o".
                if (Array.Exists(summary.Extensions, ext => ext != "" && Regex.IsMatch(extension, "^" + Regex.Escape(ext).Replace("\\?", ".") + "$", RegexOptions.IgnoreCase))
                    && (mode == DetectionMode.MatchExtension || IsReadable(filename, summary.Name)))
                {
                    formatName = summary.Name;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the file (a text file up to its 100th line) in the format, with the current
        /// culture's decimal separator or else with the other one of "." and ",".
        /// </summary>
        private bool IsReadable(string filename, string formatName)
        {
            FileFormat format = new FileFormat();
            try
            {
                format.ReadFromTemplate(TemplateFile, formatName, _culture);
            }
            catch (Exception)
            {
                return false;
            }
            NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
            for (int attempt = 0; attempt < 2; attempt++)
            {
                FileManager fileMan = new FileManager(ref format, numberFormat);
                FileStream fs = null;
                StreamReader sr = null;
                try
                {
                    if (format.IsXml)
                    {
                        fileMan.ReadXml(filename, _culture);
                        return true;
                    }
                    if (FileManager.OpenFile(filename, ref fs, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, out sr))
                    {
                        for (int line = 0; line < 100 && sr.Peek() >= 0; line++)
                            fileMan.ReadAndParseLine(ref sr, line);
                        // Formats that share an extension (LTOP's .koo) differ in the fixed text of
                        // their header line, e.g. "$$ED".
                        if (format.Header.Count > 0 && fileMan.GetLinesCount() > 0)
                            foreach (FileAttribute attr in format.GetLineTypeByName(format.Header[0].TypeName).Attributes)
                                if (attr.Readonly && attr.DefaultValue != null && !Equals(fileMan.GetAttribute(0, attr.Name), attr.DefaultValue))
                                    return false;
                        return true;
                    }
                    return false;
                }
                catch (Exception) { }
                finally
                {
                    if (sr != null) FileManager.CloseFile(ref fs, ref sr);
                }
                numberFormat = (NumberFormatInfo)numberFormat.Clone();
                numberFormat.NumberDecimalSeparator = numberFormat.NumberDecimalSeparator == "." ? "," : ".";
            }
            return false;
        }
    }

    /// <summary>
    /// The format templates: the XML files of the formats folder.
    /// </summary>
    public static class Templates
    {
        /// <summary>
        /// The folder of the setting DirFormats, else the "formats" folder beside the program.
        /// </summary>
        public static string GetTemplatesDir()
        {
            string dir = Properties.Settings.Default.DirFormats;
            if (dir == null || dir == "" || !Directory.Exists(dir))
                dir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "formats");
            return dir.TrimEnd(Path.DirectorySeparatorChar);
        }

        public static string[] GetTemplatesFiles()
        {
            string[] files = Directory.GetFiles(GetTemplatesDir(), "*.xml");
            Array.Sort(files);
            return files;
        }

        /// <summary>
        /// The first template with a format the file matches (extension and content), with that
        /// format's name; else null.
        /// </summary>
        public static string GetTemplateForFile(string filename, CultureInfo culture, out string formatName)
        {
            foreach (string templateFile in GetTemplatesFiles())
            {
                try
                {
                    FileFormats formats = new FileFormats();
                    formats.ReadFromTemplate(templateFile, culture);
                    if (formats.DetectFileFormat(filename, FileFormats.DetectionMode.MatchAll, out formatName))
                        return templateFile;
                }
                catch (Exception) { }
            }
            formatName = null;
            return null;
        }
    }
}
