using System;
using System.Collections.Generic;
using System.Xml;

namespace dortavel.geodesy.fileeditor.formats
{
    /// <summary>
    /// A method the program calls instead of the template export or import: the type's full name,
    /// the method name and the arguments that follow the file name.
    /// </summary>
    internal class FormatFunction
    {
        internal string ObjectName { get; private set; }
        internal string MethodName { get; private set; }
        internal string[] Arguments { get; private set; }

        internal FormatFunction(XmlNode xnFunction)
        {
            if (xnFunction == null) return;
            ObjectName = xnFunction.Attributes["object"].InnerText;
            MethodName = xnFunction.Attributes["method"].InnerText;
            List<string> arguments = new List<string>();
            foreach (XmlNode xnArg in xnFunction.SelectNodes("argument")) arguments.Add(xnArg.InnerText);
            Arguments = arguments.ToArray();
        }
    }

    /// <summary>
    /// The value of an output attribute: "{Name}" copies the input attribute, any other text is a
    /// template in which each "{Name}" is replaced.
    /// </summary>
    internal class ExportAttribute
    {
        internal string Name { get; private set; }
        internal string Value { get; private set; }

        internal ExportAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// How the lines of one input line type become lines of an output line type.
    /// </summary>
    internal class ExportLineType
    {
        internal string InputLineType { get; private set; }
        internal string OutputLineType { get; private set; }
        internal ExportLinkType LinkType { get; private set; }
        internal bool UseMathExpr { get; private set; }
        private List<ExportAttribute> _attributes;

        internal ExportLineType(string inputLineType, string outputLineType, ExportLinkType linkType, bool useMathExpr, List<ExportAttribute> attributes)
        {
            InputLineType = inputLineType;
            OutputLineType = outputLineType;
            LinkType = linkType;
            UseMathExpr = useMathExpr;
            _attributes = attributes;
        }

        /// <summary>
        /// An output attribute the definition does not list gets no value.
        /// </summary>
        internal ExportAttribute GetAttributeByName(string name)
        {
            return _attributes.Find(a => a.Name == name) ?? new ExportAttribute(name, null);
        }
    }

    /// <summary>
    /// An "export" node of a format: the output format (name, template and file dialog filter),
    /// and either a function or one "line" node per exported line type.
    /// </summary>
    internal class FileExport
    {
        internal string OutputFormatName { get; private set; }
        internal string OutputFormatTemplate { get; private set; }
        internal string OutputFormatFilter { get; private set; }
        internal FormatFunction ExportFunction { get; private set; }
        private ExportLinkType _linkType;
        private List<ExportLineType> _lines = new List<ExportLineType>();

        internal FileExport(XmlNode xnExport)
        {
            OutputFormatName = xnExport.Attributes["name"].InnerText;
            OutputFormatTemplate = xnExport.Attributes["template"]?.InnerText ?? "";
            OutputFormatFilter = xnExport.Attributes["filter"]?.InnerText ?? "";
            ExportFunction = new FormatFunction(xnExport.SelectSingleNode("function"));
            _linkType = ParseLink(xnExport);
            foreach (XmlNode xnLine in xnExport.SelectNodes("line"))
            {
                List<ExportAttribute> attributes = new List<ExportAttribute>();
                foreach (XmlNode xnAttr in xnLine.SelectNodes("attribute"))
                    attributes.Add(new ExportAttribute(xnAttr.Attributes["name"].InnerText, xnAttr.InnerText));
                string input = xnLine.Attributes["input"].InnerText;
                _lines.Add(new ExportLineType(input, xnLine.Attributes["output"]?.InnerText ?? input, ParseLink(xnLine),
                    xnLine.Attributes["mathExpr"] != null && bool.Parse(xnLine.Attributes["mathExpr"].InnerText), attributes));
            }
        }

        private ExportLinkType ParseLink(XmlNode xnNode)
        {
            return xnNode.Attributes["link"] == null ? _linkType : (ExportLinkType)Enum.Parse(typeof(ExportLinkType), xnNode.Attributes["link"].InnerText);
        }

        /// <summary>
        /// A line type the export does not list goes to the output line type of the same name,
        /// linked as the export says.
        /// </summary>
        internal ExportLineType GetExportLineType(string inputLineType)
        {
            return _lines.Find(l => l.InputLineType == inputLineType)
                ?? new ExportLineType(inputLineType, inputLineType, _linkType, false, new List<ExportAttribute>());
        }
    }

    /// <summary>
    /// An "import" node of a format: the input format (name, template and file dialog filter) and
    /// the function that imports it, if any.
    /// </summary>
    internal class FileImport
    {
        internal string InputFormatName { get; private set; }
        internal string InputFormatTemplate { get; private set; }
        internal string InputFormatFilter { get; private set; }
        internal FormatFunction ImportFunction { get; private set; }

        internal FileImport(XmlNode xnImport)
        {
            InputFormatName = xnImport.Attributes["name"].InnerText;
            InputFormatTemplate = xnImport.Attributes["template"]?.InnerText ?? "";
            InputFormatFilter = xnImport.Attributes["filter"]?.InnerText ?? "";
            ImportFunction = new FormatFunction(xnImport.SelectSingleNode("function"));
        }
    }
}
