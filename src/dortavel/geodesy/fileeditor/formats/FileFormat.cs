using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace dortavel.geodesy.fileeditor.formats
{
    /// <summary>
    /// An entry of a format's header: a new file starts with one line of each typed entry.
    /// </summary>
    internal class HeaderLine
    {
        internal string TypeName { get; set; }
    }

    /// <summary>
    /// The names of the program's menu items that apply to a format.
    /// </summary>
    internal class ContextualFunctions
    {
        internal string[] ActiveControls { get; set; } = new string[0];
    }

    /// <summary>
    /// A file format, read from one "format" node of a format template (an XML file in
    /// <see cref="Templates.GetTemplatesDir"/>).
    /// </summary>
    public class FileFormat
    {
        public string Name { get; private set; }
        public string Description { get; private set; }
        public FileType FileType { get; private set; }
        /// <summary>The file extensions, separated by ';', e.g. ".koo;.txt".</summary>
        public string Extension { get; private set; } = "";
        public string TemplateFile { get; private set; }
        public bool IsXml { get; private set; }
        internal string[] XmlRoot { get; private set; }
        internal List<HeaderLine> Header { get; private set; } = new List<HeaderLine>();
        public List<FileLineType> LineTypes { get; private set; } = new List<FileLineType>();
        public int FixedRows { get; private set; }
        internal ColumnHeadersMode ColumnHeadersMode { get; private set; }
        internal ClipboardPasteMode ClipboardPasteMode { get; private set; }
        internal ReadonlyMode OpenAsReadonly { get; private set; }
        internal FileExport[] ExportDefinitions { get; private set; } = new FileExport[0];
        internal FileImport[] ImportDefinitions { get; private set; } = new FileImport[0];
        internal ContextualFunctions ContextualFunctions { get; private set; } = new ContextualFunctions();

        /// <summary>
        /// The number of grid columns the widest line type needs: hidden attributes take a column
        /// only in the main line type, and an attribute takes as many columns as it spans.
        /// </summary>
        public int ColumnsCount
        {
            get
            {
                int count = 0;
                foreach (FileLineType lineType in LineTypes)
                {
                    int columns = 0;
                    foreach (FileAttribute attr in lineType.Attributes)
                        if (lineType.MainType || attr.Visibility != Visibility.Hidden) columns += attr.ColumnSpan;
                    count = Math.Max(count, columns);
                }
                return count;
            }
        }

        /// <summary>
        /// Reads the format named formatName from the template file; texts are taken in the
        /// culture's language.
        /// </summary>
        public void ReadFromTemplate(string templateFile, string formatName, CultureInfo culture)
        {
            XmlNode xnFormat = null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(templateFile);
                foreach (XmlNode node in doc.DocumentElement.SelectNodes("format"))
                    if (node.Attributes["name"].InnerText == formatName) xnFormat = node;
            }
            catch (Exception) { }
            if (xnFormat == null)
                throw new FileFormatParsingException(GridEdit.LangResx.GetString("filefmt_msgFormatError", culture).Replace("{FILE}", templateFile));

            TemplateFile = templateFile;
            Name = formatName;
            List<FileExport> exports = new List<FileExport>();
            List<FileImport> imports = new List<FileImport>();
            foreach (XmlNode xnNode in xnFormat.ChildNodes)
            {
                string text = xnNode.InnerText;
                switch (xnNode.Name)
                {
                    case "description": Description = GetLocalizedText(xnNode, culture); break;
                    case "fileType": FileType = (FileType)Enum.Parse(typeof(FileType), text); break;
                    case "extension": Extension = text; break;
                    case "xmlRoot": IsXml = true; XmlRoot = text.Split('\\'); break;
                    case "fixedRows": FixedRows = int.Parse(text); break;
                    case "columnHeadersMode": ColumnHeadersMode = (ColumnHeadersMode)Enum.Parse(typeof(ColumnHeadersMode), text); break;
                    case "clipboardPasteMode": ClipboardPasteMode = (ClipboardPasteMode)Enum.Parse(typeof(ClipboardPasteMode), text); break;
                    case "readonly": OpenAsReadonly = (ReadonlyMode)Enum.Parse(typeof(ReadonlyMode), text); break;
                    case "contextualFunctions": ContextualFunctions.ActiveControls = text.Split('|'); break;
                    case "header":
                        foreach (XmlNode xnLine in xnNode.SelectNodes("line"))
                            Header.Add(new HeaderLine() { TypeName = xnLine.Attributes["type"].InnerText });
                        break;
                    case "lineType":
                        FileLineType lineType = new FileLineType();
                        lineType.ParseXml(xnNode, culture);
                        LineTypes.Add(lineType);
                        break;
                    case "export": exports.Add(new FileExport(xnNode)); break;
                    case "import": imports.Add(new FileImport(xnNode)); break;
                }
            }
            if (Description == null) Description = Name;
            ExportDefinitions = exports.ToArray();
            ImportDefinitions = imports.ToArray();
        }

        public FileLineType GetLineTypeByName(string name)
        {
            return LineTypes.Find(lt => lt.Name == name);
        }

        public FileLineType GetLineTypeByDescription(string description)
        {
            return LineTypes.Find(lt => lt.Description == description);
        }

        public FileLineType GetMainLineType()
        {
            return LineTypes.Find(lt => lt.MainType);
        }

        /// <summary>
        /// The type of a line the user adds to a new file: the main line type, else the first one.
        /// </summary>
        public FileLineType GetDefaultLineType()
        {
            FileLineType main = GetMainLineType();
            return main != null || LineTypes.Count == 0 ? main : LineTypes[0];
        }

        /// <summary>
        /// The line types holding one of the given contents, in template order.
        /// </summary>
        public FileLineType[] GetLineTypesByContent(bool onlyInsertableByUser, params FileLineType.LineContentType[] contentTypes)
        {
            return LineTypes.FindAll(lt => (!onlyInsertableByUser || lt.InsertableByUser) && Array.IndexOf(contentTypes, lt.ContentType) > -1).ToArray();
        }

        /// <summary>
        /// The line types (name, description), in template order.
        /// </summary>
        public Dictionary<string, string> GetLineTypes(bool onlyInsertableByUser)
        {
            Dictionary<string, string> lineTypes = new Dictionary<string, string>();
            foreach (FileLineType lt in LineTypes)
                if (!onlyInsertableByUser || lt.InsertableByUser) lineTypes.Add(lt.Name, lt.Description);
            return lineTypes;
        }

        internal FileExport GetExportDefinition(string outputFormatName)
        {
            return Array.Find(ExportDefinitions, e => e.OutputFormatName == outputFormatName);
        }

        /// <summary>
        /// A text of a template: either the node's text, or one child per language named by its
        /// two-letter code (the culture's language, else the first child).
        /// </summary>
        internal static string GetLocalizedText(XmlNode xnNode, CultureInfo culture)
        {
            if (!xnNode.HasChildNodes || xnNode.FirstChild.NodeType == XmlNodeType.Text) return xnNode.InnerText;
            XmlNode xnLang = xnNode.SelectSingleNode(culture.TwoLetterISOLanguageName.ToLower());
            return (xnLang ?? xnNode.FirstChild).InnerText;
        }
    }
}
