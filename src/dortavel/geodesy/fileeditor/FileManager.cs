/*
 * Loads a geodetic data file into an ordered list of typed lines described by a FileFormat, lets
 * callers edit, search, sort and convert them, and writes them back as text or XML. Text input
 * runs OpenFile, ReadLine and then ParseLine, which picks a line type and converts fields with
 * ToType. XML input runs ReadXml into the recursive ParseXmlNode. Output runs WriteFile,
 * WriteLine, GetLine and the string renderers, or WriteXml with GetOrCreateParentNode. Lines of an
 * external-reference type keep only a source line number, so WriteFile backs up the source before
 * recreating the target and GetLine then copies their raw text from that backup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.drawing;
using System.Threading;

namespace dortavel.geodesy.fileeditor
{
    public class FileManager
    {
        public delegate void ProgressingEventHandler(object sender, ProgressEventArgs e);

        private FileFormat _format;
        private string _path;
        private List<FileLine> _lines;
        private System.Globalization.NumberFormatInfo _numFormat;
        /// <summary>
        /// Temporary copy of the source file made by WriteFile when external-reference lines exist.
        /// GetLine reads raw text ranges from it. WriteFile tries to delete it in its finally
        /// block, so outside a write this field is null or names a file WriteFile has tried to
        /// delete.
        /// </summary>
        private string _externalBackup;
        /// <summary>
        /// Static, so every FileManager shares one counter. Both OpenFile overloads reset it to 0,
        /// and each ReadLine call adds twice the number of characters read, terminators excluded,
        /// so a 10-character line adds 20. ReadFile divides it by the file's byte length to get
        /// progress.
        /// </summary>
        private static long readBytes = 0;
        /// <summary>
        /// Appended after every line by WriteLine. It starts as CRLF. ReadFile replaces it with the
        /// terminator detected on the first line, or with the one forced by the OsHandling setting.
        /// </summary>
        private string _lineTerminator = "\r\n";
        /// <summary>
        /// Used only during WriteXml, which recreates it on each call. It maps a child line type
        /// name to the LineAttributeAsLineType that says under which written node lines of that
        /// type must nest.
        /// </summary>
        private Hashtable _nodesAsLineType;
        /// <summary>
        /// One-based source line numbers of every line read whose type is an external reference;
        /// ReadFile only appends to it. GetLine walks consecutive numbers in it to find how far a
        /// collapsed run of reference lines extends, and WriteFile makes the backup when it is
        /// non-empty.
        /// </summary>
        private List<int> _externalRefLines = new List<int>();

        public FileFormat Format
        {
            get { return _format; }
            set { this._format = value; }
        }

        /// <summary>
        /// Number format that ToType passes to Double.Parse; the constructor sets it and nothing
        /// changes it.
        /// </summary>
        internal System.Globalization.NumberFormatInfo NumericalFormat
        {
            get { return _numFormat; }
        }

        public string Path
        {
            get { return _path; }
            set { this._path = value; }
        }

        public List<FileLine> Lines
        {
            get { return _lines; }
            set { this._lines = value; }
        }

        /// <summary>
        /// Returns 0 when the list has been set to null through Lines, where GetLinesCount would
        /// throw instead.
        /// </summary>
        public int Length
        {
            get
            {
                if (_lines != null)
                    return _lines.Count;
                return 0;
            }
        }

        internal string LineTerminator
        {
            get { return _lineTerminator; }
            set { _lineTerminator = value; }
        }

        /// <summary>
        /// Starts with an empty line list and no path; Path stays null until ReadFile, ReadXml or a
        /// first WriteFile sets it. The format object is stored by reference, so later changes to
        /// that FileFormat affect this manager.
        /// </summary>
        public FileManager(ref FileFormat format, System.Globalization.NumberFormatInfo numFormat)
        {
            _format = format;
            _path = null;
            _lines = new List<FileLine>();
            _numFormat = numFormat;
        }

        #region some methods
        /// <summary>
        /// Builds the skeleton of a new file after any existing lines: one empty line per header
        /// entry that names a line type, in header order, then one line of the format's default
        /// line type. Header entries without a type name add nothing.
        /// </summary>
        internal void CreateFile()
        {
            foreach (HeaderLine header in _format.Header)
            {
                if (header.TypeName != null)
                {
                    FileLineType lineTypeByName = _format.GetLineTypeByName(header.TypeName);
                    _lines.Add(new FileLine(ref lineTypeByName));
                }
            }
            FileLineType mainLineType = _format.GetDefaultLineType();
            _lines.Add(new FileLine(ref mainLineType));
        }

        public void ReadFile(string file, System.Globalization.CultureInfo culture)
        {
            if (_format == null)
                throw new IOException();

            FileStream file_stream = null;
            StreamReader stream_reader = null;

            _path = file;
            _lines = new List<FileLine>();

            // One-based physical line number. ParseLine compares it with LineNumber identifiers
            // and stores it as the only attribute of external-reference lines.
            int fileLineCount = 1;
            if (OpenFile(_path, ref file_stream, FileMode.Open, FileAccess.Read, FileShare.Read, out stream_reader))
            {
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                try
                {
                    // The file's byte length is the denominator for the progress percentage
                    // computed from readBytes.
                    FileInfo fi = new FileInfo(_path);
                    long totalToRead = fi.Length;

                    //with NetbKit files, the 1st line must be read 
                    //to detect the line terminator! 
                    _lines.Add(ParseLine(ReadLine(ref stream_reader, out this._lineTerminator), fileLineCount));
                    // The first line is parsed with the terminator-detecting ReadLine and is added
                    // without the external-reference handling used in the loop below. OsHandling
                    // values 1, 2 and 3 then force CRLF, LF or CR for later writes, whatever was
                    // detected. A value of 0, or any other value, keeps the detected terminator.
                    switch (Properties.Settings.Default.OsHandling)
                    {
                        case 1:
                            this._lineTerminator = "\r\n";
                            break;
                        case 2:
                            //unix
                            this._lineTerminator = "\n";
                            break;
                        case 3:
                            this._lineTerminator = "\r";
                            break;
                        case 0:
                            /*automatic (not implemented, is default)*/
                            break;
                        default:
                            /*automatic (not implemented, is default)*/
                            break;
                    }

                    // Every remaining line goes through ParseLine. Reading stops at the end of the
                    // stream, or at the first line whose type is marked to stop reading.
                    while (stream_reader.Peek() >= 0)
                    {
                        fileLineCount++;
                        FileLine line = ParseLine(ReadLine(ref stream_reader), fileLineCount);

                        // ParseLine gave reference lines a single attribute holding their line
                        // number. Every such number is recorded here, including the numbers of
                        // lines in a run that the next step drops.
                        if (line.Type.ExternalReference)
                        {
                            //store the beginning for 2nd step!
                            _externalRefLines.Add((int)line.Attributes[0]);
                        }

                        if (!line.Type.ExternalReference ||
                            (_lines.Count > 0 && _lines[_lines.Count - 1] != null && !_lines[_lines.Count - 1].Type.ExternalReference))
                        {
                            _lines.Add(line);
                        }

                        // A stop-reading type ends parsing here. GetLine later copies everything
                        // from this line to the end of the backup, and progress jumps to 100.
                        if (line.Type.ExternalReferenceStopReading)
                        {
                            //stop reading!
                            OnProgressing(new ProgressEventArgs(100));
                            break;
                        }
                        else
                        {
                            // The arithmetic is done on longs before the conversion; for example,
                            // 500 counted bytes of a 2000-byte file gives 25.
                            OnProgressing(new ProgressEventArgs(Convert.ToInt32((100 * readBytes) / totalToRead)));
                        }
                    }
                }
                catch (Exception)
                {
                    // The normal close below is skipped on this path, so the cursor is restored
                    // and the file closed before rethrowing. The caught exception's details are
                    // not carried into the new one.
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    CloseFile(ref file_stream, ref stream_reader);
                    // The message comes from the GridEdit resources in the requested culture, with
                    // {FILE} replaced by the path.
                    throw new FileParsingException(dortavel.geodesy.fileeditor.GridEdit.LangResx.GetString("fileman_msgFileParsingError", culture).Replace("{FILE}", _path), (fileLineCount - 1));
                }

                CloseFile(ref file_stream, ref stream_reader);
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
                throw new IOException();
        }

        /// <summary>
        /// Requires an XML format and an existing file. The XmlRoot names are joined into an
        /// absolute XPath, for example a and b give /a/b. Each child of that node becomes lines for
        /// every XmlNode line type whose IdValue equals the child's element name, so a child
        /// matching two line types is parsed twice. Without an XmlRoot no lines are loaded, and a
        /// missing root node throws and is wrapped like any parse error. fileLineCount never
        /// advances, so the reported line is always 0.
        /// </summary>
        internal void ReadXml(string file, System.Globalization.CultureInfo culture)
        {
            if (_format == null || !_format.IsXml)
                throw new IOException();

            if (!File.Exists(file))
                throw new IOException();

            XmlDocument xmlFi = new XmlDocument();
            int fileLineCount = 1;

            _path = file;
            _lines = new List<FileLine>();

            try
            {
                //get or create line objects from xml document
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Load reads the whole document at once, and this method raises no progress
                // events.
                xmlFi.Load(file);

                //set the root node
                if (_format.XmlRoot != null && _format.XmlRoot.Length > 0)
                {
                    //get the root node
                    string xpathToRoot = "";
                    foreach (string nodeName in _format.XmlRoot)
                        xpathToRoot += "/" + nodeName;

                    XmlNode root = xmlFi.SelectSingleNode(xpathToRoot);
                    if (root != null)
                    {
                        //loop over all child nodes
                        foreach (XmlNode childNode in root.ChildNodes)
                        {
                            //but only the configured nodes are used as lines in a file.
                            foreach (FileLineType lineType in _format.LineTypes)
                            {
                                if (lineType.IdType == FileLineType.LineIdType.XmlNode && lineType.IdValue.CompareTo(childNode.Name) == 0)
                                {
                                    // ParseXmlNode returns the line for this node followed by its
                                    // nested child lines; all of them are appended in document
                                    // order.
                                    _lines.AddRange(ParseXmlNode(childNode, lineType));
                                }
                            }
                        }
                    }
                    else
                        throw new Exception();
                }

                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception)
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                throw new FileParsingException(dortavel.geodesy.fileeditor.GridEdit.LangResx.GetString("fileman_msgFileParsingError", culture).Replace("{FILE}", _path), (fileLineCount - 1));
            }
        }

        /// <summary>
        /// Turns one XML node into lines: first the line of fileLineType with its attribute values,
        /// then, recursively, lines for child nodes of the types named by NodeAsLineType
        /// attributes. The parent line is left out when the type has a NodeAsLineType attribute and
        /// only one attribute in total, so a type whose single attribute lists child types acts as
        /// a pure container. With two or more attributes, or with no NodeAsLineType attribute, the
        /// parent line is kept.
        /// </summary>
        internal FileLine[] ParseXmlNode(XmlNode fileLineNode, FileLineType fileLineType)
        {
            List<FileLine> xmlList = new List<FileLine>();

            //a programmed file line can have following child lines. 
            //here are the nodes stored
            List<XmlNode> childNodes = new List<XmlNode>();
            List<string> childNodeXLineTypeChilds = new List<string>();

            //loop over the attributes of the file line type and set the attributes of the file line type
            object[] arrAttr = new object[fileLineType.Attributes.Count];
            for (int currAttrId = 0; currAttrId < arrAttr.Length; currAttrId++)
            {
                FileAttribute currAttr = fileLineType.Attributes[currAttrId];
                // Attributes of DataType.Null get no lookup and a null value.
                if (currAttr.DataType != DataType.Null)
                {
                    XmlNode attr = null;
                    if (currAttr.XmlType == XmlType.Element)
                    {
                        // Builds a relative path such as ./pos/E for XmlPath pos and Name E. With
                        // an empty XmlPath the text is .//E, and the Replace turns it into ./E, so
                        // only direct children are searched rather than all descendants.
                        string xpath = "./" + String.Join("/", currAttr.XmlPath) + "/" + currAttr.Name;
                        attr = fileLineNode.SelectSingleNode(xpath.Replace("//", "/"));
                    }
                    else if (currAttr.XmlType == XmlType.Attribute)
                    {
                        // Without a path, the attribute is read from the line node itself. With a
                        // path, it is read from the first node the joined path selects; a missing
                        // node leaves attr null, so the default handling below applies.
                        if (currAttr.XmlPath.Length == 0)
                        {
                            attr = fileLineNode.Attributes.GetNamedItem(currAttr.Name);
                        }
                        else
                        {
                            XmlNode attrNode = fileLineNode.SelectSingleNode(String.Join("/", currAttr.XmlPath));
                            if (attrNode != null) attr = attrNode.Attributes.GetNamedItem(currAttr.Name);
                        }

                    }
                    else if (currAttr.XmlType == XmlType.NodeAsLineType)
                    {
                        //check later before return!!! to insert this as single node into the main array
                        childNodes.Add(fileLineNode);
                        // The line node itself is queued together with the pipe-separated child
                        // type names, and the nested lines are collected after all attributes.
                        // attr stays null, so this slot takes the default value or the type's
                        // empty value.
                        childNodeXLineTypeChilds.Add(currAttr.XmlChildLineTypeName);
                    }

                    // InnerText gives the element's concatenated text, or the value of an XML
                    // attribute. It is converted to the attribute's data type.
                    if (attr != null)
                    {
                        arrAttr[currAttrId] = ToType(attr.InnerText, currAttr.DataType);
                    }
                    else
                        if (currAttr.DefaultValue != null)
                        {
                            // A default may contain {UID}, which is replaced by the current time
                            // down to hundredths of a second. The 10 ms pause before each stamp
                            // moves the clock on, so successive stamps from this loop are less
                            // likely to repeat.
                            string replacedText = currAttr.DefaultValue;
                            if (replacedText.IndexOf("{UID}") > -1)
                            {
                                System.Threading.Thread.Sleep(10);
                                replacedText = replacedText.Replace("{UID}", DateTime.Now.ToString("ddMMyyyyHHmmssff"));
                            }
                            arrAttr[currAttrId] = ToType(replacedText, currAttr.DataType);
                        }
                        else
                        {
                            // With neither a value nor a default, ToType yields the type's empty
                            // value: null for numbers and dates, false for Bool, and an empty
                            // string otherwise.
                            arrAttr[currAttrId] = ToType(null, currAttr.DataType);
                        }
                }
                else
                {
                    arrAttr[currAttrId] = null;

                }
            }

            //ignore the line if it is a parent node. ONLY the last child element should be the line added!!!
            if (childNodes.Count == 0 || arrAttr.Length > 1)
                xmlList.Add(new FileLine(ref fileLineType, arrAttr));

            //add child nodes to the main list seperately
            for (int childNodeId = 0; childNodeId < childNodes.Count; childNodeId++)
            {
                // Entries with an empty child type list are skipped.
                if (childNodes[childNodeId] != null && childNodeXLineTypeChilds[childNodeId] != "")
                {
                    // Each candidate name is resolved to its line type and keyed by IdValue, the
                    // element name a child node must have. Hashtable.Add throws if two candidates
                    // share an IdValue, and that aborts the whole ReadXml.
                    string[] candidateLTNames = childNodeXLineTypeChilds[childNodeId].Split('|');
                    Hashtable candidateLTs = new Hashtable();

                    string xpathFilter = "";
                    foreach (string candidateLTName in candidateLTNames)
                    {
                        FileLineType candidateLT = this._format.GetLineTypeByName(candidateLTName);
                        candidateLTs.Add(candidateLT.IdValue, candidateLT);
                        // Builds an XPath union with one branch per candidate, for example
                        // ./obs/A|./obs/B| for XmlPath obs and ids A and B; the trailing pipe is
                        // then dropped. An empty XmlPath yields .//A, which matches A elements at
                        // any depth below the node.
                        xpathFilter += "./" + String.Join("/", candidateLT.XmlPath) + "/" + candidateLT.IdValue + "|";
                    }
                    xpathFilter = xpathFilter.TrimEnd('|');

                    // SelectNodes returns matches in document order. Each match is parsed
                    // recursively with its own type, so deeper nesting is flattened into this same
                    // list.
                    foreach (XmlNode cn in childNodes[childNodeId].SelectNodes(xpathFilter))
                    {
                        //child nodes can produce multiple entries. However they are resolved 
                        //at the higher level by a recursive call. 
                        if (candidateLTs.ContainsKey(cn.Name))
                        {
                            xmlList.AddRange(ParseXmlNode(cn, (FileLineType)candidateLTs[cn.Name]));
                        }
                    }
                    candidateLTs.Clear();
                }
            }

            return xmlList.ToArray();
        }

        /// <summary>
        /// Writes every line in list order with the stored terminator, creating or truncating
        /// filename. When external-reference lines exist, the current source path is first copied
        /// to a temporary file. This copy must be made before the target is opened, because the
        /// target may be the source itself, and FileMode.Create would empty it before GetLine
        /// copies the referenced text.
        /// </summary>
        public void WriteFile(string filename, System.Globalization.CultureInfo culture)
        {
            if (filename == null)
                throw new IOException();

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            FileStream file_stream = null;
            StreamWriter stream_writer = null;

            if (_externalRefLines.Count > 0)
            {
                _externalBackup = System.IO.Path.GetTempFileName();

                //create a backup
                try
                {
                    File.Copy(_path, _externalBackup, true);
                }
                catch (Exception)
                {
                    // A backup failure stops the save before the target is touched.
                    throw new IOException("External reference error!");
                }
            }

            // Declared outside the loop so the catch blocks can report the zero-based index of the
            // line being written.
            int i = 0;
            if (OpenFile(filename, ref file_stream, FileMode.Create, FileAccess.Write, FileShare.None, out stream_writer))
            {
                try
                {
                    for (i = 0; i < _lines.Count; i++)
                    {
                        // WriteLine renders the line through GetLine, so reference lines read the
                        // backup at this point.
                        WriteLine(ref stream_writer, i);
                        // Progress counts finished lines; for example, the third of four lines
                        // gives 75.
                        OnProgressing(new ProgressEventArgs(Convert.ToInt32((100 * (i + 1)) / _lines.Count)));
                    }
                }
                catch (NullReferenceException)
                {
                    // GetLine turns failures to read referenced lines from the backup into
                    // NullReferenceException, so this branch gives them a dedicated message. Any
                    // other null dereference while writing also lands here.
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    throw new FileWritingException(dortavel.geodesy.fileeditor.GridEdit.LangResx.GetString("fileman_msgFileWritingReferenceError", culture).Replace("{FILE}", filename), i);
                }
                catch (Exception)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    throw new FileWritingException(dortavel.geodesy.fileeditor.GridEdit.LangResx.GetString("fileman_msgFileWritingError", culture).Replace("{FILE}", filename), i);
                }
                finally
                {
                    //clean copy
                    if (_externalRefLines.Count > 0)
                    {
                        try
                        {
                            // Pending window messages are processed before the backup is deleted.
                            // A failed delete is ignored and leaves the temporary file behind.
                            Application.DoEvents();
                            File.Delete(_externalBackup);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Closing the writer flushes its buffer; until then the file may be incomplete on
                // disk.
                CloseFile(ref file_stream, ref stream_writer);

                // Only a manager without a path adopts filename, so saving under a new name keeps
                // Path pointing at the file that was read.
                if (_path == null)
                    _path = filename;

                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            else
                throw new IOException();
        }

        /// <summary>
        /// Builds a new XML document from the lines and saves it to filename. Lines whose type is
        /// not identified by XML node name are skipped but still counted for progress. this._format
        /// supplies the root path, while fileFmt is only searched for child line types when
        /// placeholder nodes are inserted. A NodeAsLineType attribute on one line registers that
        /// later lines of the named types nest under that line's node.
        /// </summary>
        internal void WriteXml(FileFormat fileFmt, string filename, System.Globalization.CultureInfo culture)
        {
            if (filename == null)
                throw new IOException();

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            XmlDocument xmlFo = new XmlDocument();
            XmlNode xmlRootNode = null;
            _nodesAsLineType = new Hashtable();
            // Maps each registered child type name to whether a line of that type has been placed
            // since its parent was written. Entries still false lead to placeholder nodes.
            Hashtable childLineType2write = new Hashtable();

            // The root chain is created from the document itself, for example XmlRoot a and b
            // gives <a><b/></a>, and the innermost node is returned.
            xmlRootNode = GetOrCreateParentNode(ref xmlFo, xmlRootNode, this._format.XmlRoot);

            int i = 0;
            try
            {
                for (i = 0; i < _lines.Count; i++)
                {
                    FileLine currFileLine = _lines[i];
                    if (currFileLine.Type.IdType == FileLineType.LineIdType.XmlNode)
                    {
                        // Lines are appended under the current root unless a registered parent
                        // node applies.
                        XmlNode xmlParentNode = xmlRootNode;

                        //check if there is a "node as line type" 
                        //defined with the node name of the 
                        //current line
                        if (_nodesAsLineType.ContainsKey(currFileLine.Type.Name))
                        {
                            // The current type was registered by an earlier parent line, so the
                            // line nests under that parent's node. An extra element named after
                            // the parent's attribute is added unless the type's XmlPath already
                            // starts with that name. For an attribute named Points, XmlPath Points
                            // adds nothing extra, while XmlPath Pt gives parent/Points.
                            LineAttributeAsLineType lineAttrAsLineType = (LineAttributeAsLineType)_nodesAsLineType[currFileLine.Type.Name];

                            //remove the line type child
                            childLineType2write[currFileLine.Type.Name] = true;
                            List<String> xpathNodes = new List<String>();
                            if (currFileLine.Type.XmlPath == null || currFileLine.Type.XmlPath[0].CompareTo(lineAttrAsLineType.LineAttributeName) != 0)
                            {
                                xpathNodes.Add(lineAttrAsLineType.LineAttributeName);
                            }
                            xmlParentNode = GetOrCreateParentNode(ref xmlFo, lineAttrAsLineType.XmlParentNode, xpathNodes.ToArray());
                        }

                        // Each pass handles one pending child type and then breaks out of the
                        // foreach, because assigning to childLineType2write while enumerating it
                        // would invalidate the enumerator. The do loop repeats until a full pass
                        // finds nothing pending.
                        bool childNotYetInserted = false;
                        do
                        {
                            childNotYetInserted = false;
                            foreach (DictionaryEntry childLT in childLineType2write)
                            {
                                if ((bool)childLT.Value == false)
                                {
                                    string childLTName = childLT.Key.ToString();
                                    //foreach possible child line type - insert empty nodes if any
                                    foreach (FileLineType currLT in fileFmt.LineTypes)
                                    {
                                        if (childLTName == currLT.Name)
                                        {
                                            // This reassigns xmlRootNode, so lines written later
                                            // without a registered parent go under this node
                                            // instead of the root built at the start. When the
                                            // current line's path leads to a node with a different
                                            // name, the pending type's own path is created under
                                            // the parent as an empty placeholder.
                                            xmlRootNode = GetOrCreateParentNode(ref xmlFo, xmlParentNode, currFileLine.Type.XmlPath);
                                            if (xmlRootNode.Name != xmlParentNode.Name)
                                            {
                                                GetOrCreateParentNode(ref xmlFo, xmlParentNode, currLT.XmlPath);
                                                break; //foreach (FileLineType 
                                            }
                                        }
                                    }
                                    // The entry is marked done whether or not a placeholder was
                                    // created, so each pending type is handled once per
                                    // registration.
                                    childLineType2write[childLTName] = true;
                                    childNotYetInserted = true;
                                    break; //foreach (DictionaryEntry childLT 
                                }
                            }
                        } while (childNotYetInserted); //if not all possible children of the parent node are in the output document, insert empty nodes recursively

                        //final xml node lines
                        xmlParentNode = GetOrCreateParentNode(ref xmlFo, xmlParentNode, currFileLine.Type.XmlPath);

                        // Each written line becomes an element named after its type's IdValue,
                        // holding its attributes as child elements or XML attributes.
                        XmlNode lineNode = xmlFo.CreateElement(currFileLine.Type.IdValue);
                        xmlParentNode.AppendChild(lineNode);
                        for (int j = 0; j < currFileLine.Type.Attributes.Count; j++)
                        {
                            FileAttribute currAttr = currFileLine.Type.Attributes[j];
                            // ToUnformattedString renders null values as the EmptyString marker
                            // and numbers with the attribute's rounding, without fixed-width
                            // padding.
                            string value = ToUnformattedString(currFileLine.Attributes[j], currAttr);

                            switch (currAttr.XmlType)
                            {
                                case XmlType.Element:
                                    // Element values go into a child element below the line node,
                                    // along the attribute's own XmlPath. XmlName, when set,
                                    // replaces Name as the element name.
                                    XmlNode parentNode = GetOrCreateParentNode(ref xmlFo, lineNode, currAttr.XmlPath);
                                    string xmlName = currAttr.Name;
                                    if (currAttr.XmlName != null) xmlName = currAttr.XmlName;

                                    XmlNode xmlEl = xmlFo.CreateElement(xmlName);
                                    // InnerText is used, so the value is escaped as text and not
                                    // parsed as markup.
                                    xmlEl.InnerText = value;
                                    parentNode.AppendChild(xmlEl);
                                    break;
                                case XmlType.Attribute:
                                    xmlName = currAttr.Name;
                                    if (currAttr.XmlName != null) xmlName = currAttr.XmlName;

                                    XmlAttribute xmlAttr = xmlFo.CreateAttribute(xmlName);
                                    xmlAttr.InnerText = value;
                                    // The attribute is attached to the node at the attribute's
                                    // XmlPath below the line node, or to the line node itself when
                                    // the path is empty.
                                    GetOrCreateParentNode(ref xmlFo, lineNode, currAttr.XmlPath).Attributes.Append(xmlAttr);
                                    break;
                                case XmlType.NodeAsLineType:
                                    // Each pipe-separated child type is registered against this
                                    // line's node. An earlier registration of the same name is
                                    // dropped first because Hashtable.Add rejects duplicate keys,
                                    // so later lines of that type nest under the most recent
                                    // parent.
                                    foreach (string nodeNameAsLT in currAttr.XmlChildLineTypeName.Split('|'))
                                    {
                                        if (_nodesAsLineType.ContainsKey(nodeNameAsLT))
                                        {
                                            _nodesAsLineType.Remove(nodeNameAsLT);
                                            childLineType2write.Remove(nodeNameAsLT);
                                        }

                                        _nodesAsLineType.Add(nodeNameAsLT, new LineAttributeAsLineType(currFileLine.Type.IdValue, currAttr.Name, nodeNameAsLT, ref lineNode));
                                        childLineType2write.Add(nodeNameAsLT, false);
                                    }
                                    break;
                            }
                        }
                    }
                    OnProgressing(new ProgressEventArgs(Convert.ToInt32((100 * (i + 1)) / _lines.Count)));
                }

                // The file is written only after all lines were built, so a failure leaves any
                // existing file at that path unchanged.
                xmlFo.Save(filename);
            }
            catch (Exception)
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                throw new FileWritingException(dortavel.geodesy.fileeditor.GridEdit.LangResx.GetString("fileman_msgFileWritingError", culture).Replace("{FILE}", filename), i);
            }
        }

        /// <summary>
        /// Walks xmlPath from xmlRootNode, reusing or creating one element per non-empty segment,
        /// and returns the last node reached. An existing segment resolves to its last matching
        /// child, so new content joins the most recently created group: starting from &lt;r&gt;
        /// with two &lt;g&gt; children, the path g, p yields the second &lt;g&gt;'s &lt;p&gt;,
        /// created if missing. A null or empty path returns the start node unchanged.
        /// </summary>
        private XmlNode GetOrCreateParentNode(ref XmlDocument xmlDoc, XmlNode xmlRootNode, string[] xmlPath)
        {
            if (xmlPath != null && xmlPath.Length > 0)
            {
                //create the parent node 
                foreach (string currParentName in xmlPath)
                {
                    if (currParentName != null && currParentName != "")
                    {
                        // With no start node, the segment becomes the document element; an
                        // XmlDocument accepts only one element at its top level.
                        if (xmlRootNode == null)
                        {
                            xmlRootNode = xmlDoc.AppendChild(xmlDoc.CreateElement(currParentName));
                        }
                        else
                        {
                            // The segment name is used as a relative XPath, so it selects direct
                            // child elements with that name.
                            XmlNodeList matchingParents = xmlRootNode.SelectNodes(currParentName);
                            if (matchingParents.Count == 0)
                            {
                                xmlRootNode = xmlRootNode.AppendChild(xmlDoc.CreateElement(currParentName));
                            }
                            else
                                xmlRootNode = matchingParents.Item(matchingParents.Count - 1);
                        }
                    }
                }
                return xmlRootNode;
            }
            else
            {
                if (xmlRootNode != null) return xmlRootNode;
                else return null;
            }
        }

        /// <summary>
        /// Rebuilds line lineId with the same-named line type of outputFileFormat. ExportLine first
        /// copies attributes whose names match. Values are then copied by key for writable keyed
        /// attributes that the old type also has, skipping the three coordinate keys. Last, the
        /// geometry read from the old line is applied through SetGeometry, so coordinates reach the
        /// new line the same way geometry edits do.
        /// </summary>
        public void ReplaceLine(int lineId, ref FileFormat outputFileFormat)
        {
            FileLineType currentFileLineType = _lines[lineId].Type;
            FileLineType newLineType = outputFileFormat.GetLineTypeByName(currentFileLineType.Name);
            ExportLineType exportLineDef = new ExportLineType(currentFileLineType.Name, currentFileLineType.Name,
                                    ExportLinkType.SameAttributeNames, false, new List<ExportAttribute>());
            // replaceReadonly is false, so readonly attributes of the new type keep their initial
            // values.
            FileLine newlyCreatedLine = this.ExportLine(lineId, exportLineDef, ref newLineType, false);
            Geometry g = this.GetGeometry(lineId);

            //transfer all old values to the new line settings at this point
            for (int attIndex = 0; attIndex < newlyCreatedLine.Type.Attributes.Count; attIndex++)
            {
                FileAttribute newAtt = newlyCreatedLine.Type.Attributes[attIndex];
                if (
                    newAtt.Key != KeyAttribute.None
                    && !newAtt.Readonly
                    && newAtt.Key != KeyAttribute.CoordE_X_Lon
                    && newAtt.Key != KeyAttribute.CoordN_Y_Lat
                    && newAtt.Key != KeyAttribute.CoordH_Z
                    && currentFileLineType.GetAttributeByKey(newAtt.Key) != null
                    )
                    newlyCreatedLine.SetAttributeByKey(newAtt.Key, this.ToType(this._lines[lineId].GetAttributeByKey(newAtt.Key, true), newAtt.DataType));
            }

            // The list entry must be replaced before SetGeometry runs, because SetGeometry looks
            // the line up by index.
            this._lines[lineId] = newlyCreatedLine;
            this.SetGeometry(lineId, ref g);
        }

        /// <summary>
        /// Creates a line of exportLineType filled from line lineId according to the export link
        /// type. Readonly target attributes are left as created unless replaceReadonly is true.
        /// Every transferred value is converted to the target attribute's data type with ToType.
        /// </summary>
        internal FileLine ExportLine(int lineId, ExportLineType exportLineDef, ref FileLineType exportLineType, bool replaceReadonly)
        {
            FileLine fileLine = _lines[lineId];
            FileLine newLine = new FileLine(ref exportLineType);
            for (int attId = 0; attId < newLine.Type.Attributes.Count; attId++)
            {
                FileAttribute newAttr = newLine.Type.Attributes[attId];
                if (replaceReadonly || !newAttr.Readonly)
                {
                    ExportAttribute exportAttr = null;
                    switch (exportLineDef.LinkType)
                    {
                        case ExportLinkType.KeyAttributes:
                            // Values are matched by key attribute, so differently named attributes
                            // with the same key still transfer.
                            if (newAttr.Key != KeyAttribute.None && fileLine.Type.GetAttributeByKey(newAttr.Key) != null)
                            {
                                newLine.SetAttributeByKey(newAttr.Key, ToType(fileLine.GetAttributeByKey(newAttr.Key, true), newAttr.DataType));
                            }
                            break;
                        case ExportLinkType.CorrespondanceList:
                            exportAttr = exportLineDef.GetAttributeByName(newAttr.Name);

                            // A value that starts with { and ends with } names one source
                            // attribute, whose value is copied. Anything else is a template whose
                            // placeholders are replaced by source values as text.
                            if (exportAttr.Value != null)
                            {
                                if (exportAttr.Value.StartsWith("{") && exportAttr.Value.EndsWith("}"))
                                {
                                    string fromName = exportAttr.Value.TrimStart('{').TrimEnd('}');
                                    if (fileLine.Type.GetAttributeByName(fromName) != null)
                                    {
                                        newLine.SetAttributeByName(newAttr.Name, ToType(fileLine.GetAttributeByName(fromName), newAttr.DataType));
                                    }
                                }
                                else
                                {
                                    string value = exportAttr.Value;
                                    // Splitting at } isolates each placeholder. For the template
                                    // {E}/{N} the pieces are {E, /{N and an empty one, which yield
                                    // the names E and N. Placeholders for missing or null
                                    // attributes become empty text.
                                    string[] attFromNames = exportAttr.Value.Split('}');
                                    foreach (string from in attFromNames)
                                    {
                                        if (from.IndexOf('{') > -1)
                                        {
                                            string fromName = from.Substring(from.IndexOf('{') + 1);

                                            value = value.Replace("{" + fromName + "}", (string)this.ToType(fileLine.GetAttributeByName(fromName), DataType.String));
                                        }
                                    }

                                    //process mathematical expression
                                    if (exportLineDef.UseMathExpr)
                                    {
                                        // With UseMathExpr the filled template is evaluated, so
                                        // for H equal to 412 the template {H}+0.5 becomes 412+0.5
                                        // and evaluates to 412.5.
                                        value = GridEdit.EvaluateMathExpression(value).ToString();
                                    }
                                    newLine.SetAttributeByName(newAttr.Name, ToType(value, newAttr.DataType));
                                }
                            }
                            break;
                        case ExportLinkType.SameAttributeNames:
                            //a readonly attribute cannot be transfered (even not when replaceReadonly = true. It is to set explicitely)
                            if (fileLine.Type.GetAttributeByName(newAttr.Name) != null)
                            {
                                newLine.SetAttributeByName(newAttr.Name, ToType(fileLine.GetAttributeByName(newAttr.Name), newAttr.DataType));
                            }
                            break;
                    }
                }
            }
            return newLine;
        }

        /// <summary>
        /// The copy shares the same line list object, so edits through either manager affect both.
        /// The recorded external-reference numbers and the backup path are not carried over.
        /// </summary>
        public FileManager Copy()
        {
            return new FileManager(ref this._format, this._numFormat) { _path = this._path, _lines = this._lines, _lineTerminator = _lineTerminator };
        }

        /// <summary>
        /// Joins the first rendered string of each line, with trailing whitespace trimmed and a
        /// newline after each. Any exception ends the loop and returns the text built so far. This
        /// happens, for example, when an external-reference line cannot be read because no backup
        /// exists.
        /// </summary>
        public override string ToString()
        {
            string content = "";
            try
            {
                for (int i = 0; i < _lines.Count; i++)
                {
                    string[] line = GetLine(i);
                    if (line != null)
                        content += line[0].TrimEnd(new char[0]) + "\n";
                }
            }
            catch (Exception)
            {
            }
            return content;
        }

        internal void Sort(bool ascending, int column)
        {
            // Sorts the whole list. An empty list gives lastRow -1, and nothing happens.
            Sort(ascending, column, 0, this._lines.Count - 1);
        }

        /// <summary>
        /// Sorts rows firstRow to lastRow by the given column, but only within runs of consecutive
        /// lines that share a type name, since a column index means different things per type.
        /// Example for types A A B B B over rows 0 to 4: rows 0 and 1 are sorted together, then
        /// rows 2 to 4. The loop runs one step past lastRow without adding anything there.
        /// </summary>
        internal void Sort(bool ascending, int column, int firstRow, int lastRow)
        {
            ArrayList arrFile = new ArrayList();
            ArrayList arrToSort = new ArrayList();
            int arrFiStart = firstRow;

            for (int currRow = firstRow; currRow <= lastRow + 1; currRow++)
            {
                // A row closes its run when it is lastRow or when the next line has another type
                // name. The closing row is added, and the run is sorted and written back starting
                // at arrFiStart.
                if (currRow == lastRow || (currRow < this._lines.Count - 1 && _lines[currRow].Type.Name != _lines[currRow + 1].Type.Name))
                {
                    arrFile.Add(this._lines[currRow]);
                    arrToSort.Add(_lines[currRow].Attributes[column]);

                    FileLine[] fiArrData = null;
                    try
                    {
                        fiArrData = arrFile.ToArray(typeof(FileLine)) as FileLine[];
                        // Array.Sort orders the lines by the matching key array. It is not stable,
                        // so lines with equal keys may change their relative order. The key type
                        // is taken from the closing row's attribute definition.
                        switch (_lines[currRow].Type.Attributes[column].DataType)
                        {
                            case DataType.Bool:
                                ReplaceNulls(ref arrToSort, 0);
                                Array.Sort((bool[])arrToSort.ToArray(typeof(bool)), fiArrData);
                                break;
                            case DataType.Int32:
                                // Empty cells become 0, or 0.0 for doubles below, so the
                                // conversion to a typed number array meets no nulls.
                                ReplaceNulls(ref arrToSort, 0);
                                Array.Sort((int[])arrToSort.ToArray(typeof(int)), fiArrData);
                                break;
                            case DataType.Double:
                                ReplaceNulls(ref arrToSort, 0.0);
                                Array.Sort((double[])arrToSort.ToArray(typeof(double)), fiArrData);
                                break;
                            case DataType.DoubleOrF:
                                ReplaceNulls(ref arrToSort, 0.0);
                                // DoubleOrF columns may hold the text F. If the double conversion
                                // fails, the keys are tried as strings instead.
                                try
                                {
                                    Array.Sort((double[])arrToSort.ToArray(typeof(double)), fiArrData);
                                }
                                catch (Exception)
                                {
                                    //mixed doubles and F: with only doubles possible!
                                    Array.Sort((string[])arrToSort.ToArray(typeof(string)), fiArrData);
                                }
                                break;
                            case DataType.Date:
                            case DataType.DateTime:
                            case DataType.Time:
                                Array.Sort((DateTime[])arrToSort.ToArray(typeof(DateTime)), fiArrData);
                                break;
                            case DataType.String:
                            case DataType.StringList:
                            case DataType.EditableStringList:
                                Array.Sort((string[])arrToSort.ToArray(typeof(string)), fiArrData);
                                break;
                        }

                        // Descending order is the ascending result written back in reverse.
                        if (ascending)
                        {
                            for (int i = 0; i < fiArrData.Length; i++)
                            {
                                this._lines[arrFiStart + i] = fiArrData[i];
                            }
                        }
                        else
                        {
                            for (int i = 0; i < fiArrData.Length; i++)
                            {
                                this._lines[arrFiStart + i] = fiArrData[fiArrData.Length - i - 1];
                            }
                        }

                        // A fresh run starts on the row after the one that closed the previous
                        // run.
                        arrFile = new ArrayList();
                        arrToSort = new ArrayList();
                        arrFiStart = currRow + 1;
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    if (currRow < this._lines.Count)
                    {
                        arrFile.Add(this._lines[currRow]);
                        arrToSort.Add(_lines[currRow].Attributes[column]);
                    }
                }

            }
        }

        /// <summary>
        /// Replaces, in place, null entries and entries whose text form is empty with replaceVal.
        /// </summary>
        private void ReplaceNulls(ref ArrayList values, object replaceVal)
        {
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i] == null || values[i].ToString() == "")
                {
                    values[i] = replaceVal;
                }
            }
        }

        /// <summary>
        /// Returns the indices of lines of the named type whose attributes attrNames all equal the
        /// attrValues at the same positions, compared by their ToString text; a null value matches
        /// only a null attribute. With an empty attrNames array no line is returned, since a match
        /// is recorded only when the last condition passes. Example: names Ident and Code with
        /// values 12 and A match a line whose Ident is the int 12 and whose Code is A.
        /// </summary>
        public int[] FindLine(string lineTypeName, string[] attrNames, object[] attrValues)
        {
            List<int> lineIds = new List<int>();
            for (int lineId = 0; lineId < this.Lines.Count; lineId++)
            {
                FileLine theLine = this.Lines[lineId];
                if (theLine.Type.Name.CompareTo(lineTypeName) == 0)
                {
                    for (int attrId = 0; attrId < attrNames.Length; attrId++)
                    {
                        string attrName = attrNames[attrId];
                        object attrValue = theLine.GetAttributeByName(attrName);
                        if (
                            (attrValues[attrId] == null && attrValue == null) ||
                            (attrValues[attrId] != null && attrValue != null && attrValues[attrId].ToString().CompareTo(attrValue.ToString()) == 0))
                        {

                            // Reaching the last condition without a break means every earlier
                            // condition matched.
                            if (attrId == attrNames.Length - 1)
                            {
                                lineIds.Add(lineId);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            return lineIds.ToArray();
        }

        /// <summary>
        /// Returns the indices of lines of the named type whose rendered text starts with
        /// lineContent, so fixed-width padding and number formatting count in the comparison.
        /// </summary>
        public int[] FindLine(string lineTypeName, string lineContent)
        {
            List<int> lineIds = new List<int>();
            for (int lineId = 0; lineId < this.Lines.Count; lineId++)
            {
                if ((this.Lines[lineId].Type.Name.CompareTo(lineTypeName) == 0) && (this.GetLineText(lineId).StartsWith(lineContent)))
                {
                    lineIds.Add(lineId);
                }
            }
            return lineIds.ToArray();
        }
        #endregion

        #region some events
        /// <summary>
        /// Raised with a percentage by ReadFile, WriteFile and WriteXml.
        /// </summary>
        public event GridEdit.ProgressingEventHandler ProgressingEvent;
        protected virtual void OnProgressing(ProgressEventArgs e)
        {
            if (ProgressingEvent != null)
                ProgressingEvent(this, e);
        }
        #endregion

        #region some file stream methods
        /// <summary>
        /// Opens an existing file for reading with a StreamReader. Returns false when the file is
        /// missing, when the stream cannot be opened, or when the reader cannot be created; in the
        /// last case the stream is closed again. The caller owns both objects and closes them with
        /// CloseFile. A successful open resets the shared readBytes counter.
        /// </summary>
        public static bool OpenFile(string filename, ref FileStream fs, FileMode fm, FileAccess fa, FileShare fsh,
                                    out StreamReader sr)
        {
            sr = null;
            if (File.Exists(filename))
            {
                try
                {
                    fs = new FileStream(filename, fm, fa, fsh);
                }
                catch (Exception)
                {
                    return false;
                }
                Encoding inputEncoding = null;
                try
                {
                    // ISO-8859-1 maps every byte to one character, so no byte fails to decode.
                    // Unicode is used only if that encoding is unavailable.
                    inputEncoding = System.Text.Encoding.GetEncoding("iso-8859-1");
                }
                catch (Exception)
                {
                    inputEncoding = System.Text.Encoding.Unicode;
                }
                try
                {
                    sr = new StreamReader(fs, inputEncoding);
                }
                catch
                {
                    fs.Close();
                    return false;
                }
                readBytes = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the output stream and writer with the same encoding choice as the reader
        /// overload, so characters read from a file are written back as the same bytes. Only a null
        /// or empty name is refused up front, since FileMode.Create makes missing files. A
        /// successful open also resets readBytes.
        /// </summary>
        public static bool OpenFile(string filename, ref FileStream fs, FileMode fm, FileAccess fa, FileShare fsh, out StreamWriter sw)
        {
            sw = null;
            if (filename != null && filename != "")
            {
                try
                {
                    fs = new FileStream(filename, fm, fa, fsh);
                }
                catch (Exception)
                {
                    return false;
                }

                Encoding outputEncoding = null;
                try
                {
                    outputEncoding = System.Text.Encoding.GetEncoding("iso-8859-1");
                }
                catch (Exception)
                {
                    outputEncoding = System.Text.Encoding.Unicode;
                }

                try
                {
                    sw = new StreamWriter(fs, outputEncoding);
                }
                catch
                {
                    fs.Close();
                    return false;
                }
                readBytes = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes only the stream; the overloads below call it after closing their reader or
        /// writer.
        /// </summary>
        internal static void CloseFile(ref FileStream fs)
        {
            fs.Close();
        }

        /// <summary>
        /// Closing the reader also closes its stream, and the extra Close on the FileStream
        /// afterwards does nothing. Errors while closing the reader are ignored.
        /// </summary>
        public static void CloseFile(ref FileStream fs, ref StreamReader sr)
        {
            try
            {
                sr.Close();
            }
            catch (Exception)
            {
            }
            CloseFile(ref fs);
        }

        /// <summary>
        /// The writer must be closed before the stream, because closing it flushes the buffered
        /// text into the stream. Closing the stream first would lose that text.
        /// </summary>
        public static void CloseFile(ref FileStream fs, ref StreamWriter sw)
        {
            try
            {
                sw.Close();
            }
            catch (Exception)
            {
            }
            CloseFile(ref fs);
        }
        #endregion

        #region read and write methods
        /// <summary>
        /// Reads characters up to LF, CR or CRLF and returns them without the terminator, which is
        /// consumed. A CR not followed by LF ends the line and leaves the next character unread. At
        /// the end of the stream it returns the characters read so far, or an empty string.
        /// Example: ab, CR, LF, cd returns ab and then cd.
        /// </summary>
        internal static string ReadLine(ref StreamReader sr)
        {
            int c;
            string line = "";
            while (sr.Peek() >= 0)
            {
                c = sr.Read();

                if (c == 10)
                    break;
                if (c == 13)
                {
                    // Peek lets a lone CR end the line without consuming the first character of
                    // the next one.
                    if (sr.Peek() != 10)
                        break;
                    c = sr.Read();
                    break;
                }
                line += ((char)c).ToString();
            }
            readBytes += line.Length * 2;
            return line;
        }

        /// <summary>
        /// Follows the same reading rules, but also reports the terminator that ended the line: LF,
        /// CR or CRLF. CRLF is reported when the stream ends before any terminator. Example: x
        /// followed by LF returns x and LF.
        /// </summary>
        internal static string ReadLine(ref StreamReader sr, out string lineTerminator)
        {
            int c;
            string line = "";
            lineTerminator = "\r\n";
            while (sr.Peek() >= 0)
            {
                c = sr.Read();

                if (c == 10)
                {
                    lineTerminator = "\n";
                    break;
                }
                if (c == 13)
                {
                    if (sr.Peek() == 10)
                    {
                        lineTerminator = "\r\n";
                        c = sr.Read();
                        break;
                    }
                    else lineTerminator = "\r";
                    break;
                }
                line += ((char)c).ToString();
            }
            readBytes += line.Length * 2;
            return line;
        }


        /// <summary>
        /// Reads a specified file with its own stream and parses a specified line id
        /// warning: beginning with line id 0
        /// </summary>
        /// <param name="sr">the stream reader of the file (opened)</param>
        /// <param name="lineId">the id of the file line beginning with 0</param>
        /// <returns>the percentage of progress (just in order to be implemented in external applications)</returns>
        public int ReadAndParseLine(ref StreamReader sr, int lineId)
        {
            // lineId is zero-based while ParseLine expects the one-based physical number, hence
            // the + 1.
            FileLine currFileLine = ParseLine(ReadLine(ref sr), lineId + 1);
            // Pads the list with nulls until index lineId exists. With 2 lines and lineId 4, c
            // runs from 1 to 3 and adds three nulls, giving 5 entries. An existing entry is simply
            // replaced.
            if (_lines.Count < (lineId + 1))
                for (int c = (_lines.Count - 1); c < lineId; c++)
                    _lines.Add(null);
            _lines[lineId] = currFileLine;
            // Progress comes from the stream's byte position, rounded down. Because the reader
            // buffers ahead, the position can be beyond the bytes of the parsed line.
            return Convert.ToInt32(Math.Floor(((double)(100 * (sr.BaseStream.Position)) / ((double)sr.BaseStream.Length))));
        }

        /// <summary>
        /// Chooses a line type for one line of text and converts its fields into typed values. The
        /// type is the only one when the format has a single type; otherwise it is the first type,
        /// in declared order, whose identifier matches; otherwise it is the main line type.
        /// Reference lines keep just their number. Other lines are split at the type's separator or
        /// cut at fixed positions.
        /// </summary>
        private FileLine ParseLine(string line, int number)
        {
            FileLineType lineType = null;
            //--------------------------------
            //determine line type
            //--------------------------------
            if (line == null)
            {
                // A null line yields a FileLine with neither a type nor attributes.
                return new FileLine(ref lineType, null);
            }

            // Without line types no FileLine is built, and the caller receives null.
            if (_format.LineTypes.Count == 0)
                return null;
            else if (_format.LineTypes.Count == 1)
            {
                // With a single type no identification is done, and every line gets that type.
                lineType = (FileLineType)_format.LineTypes[0];
            }
            else
            {
                foreach (FileLineType ithLineType in _format.LineTypes)
                {
                    switch (ithLineType.IdType)
                    {
                        case FileLineType.LineIdType.LineNumber: //split "|"
                            // IdValue lists one-based line numbers separated by pipes; for
                            // example, 1|2 matches the first two lines. The break leaves only this
                            // inner loop, and the check after the switch stops the outer one.
                            foreach (string lineNr in ithLineType.IdValue.Split('|'))
                            {
                                if (number == Convert.ToInt32(lineNr))
                                {
                                    lineType = ithLineType;
                                    break;
                                }
                            }
                            break;
                        case FileLineType.LineIdType.RegExp:
                            // Regex.IsMatch finds the pattern anywhere in the line unless the
                            // pattern anchors itself.
                            if (Regex.IsMatch(line, ithLineType.IdValue))
                            {
                                lineType = ithLineType;
                            }
                            break;
                        case FileLineType.LineIdType.Length:
                            // Matches on the exact character count of the line, without its
                            // terminator.
                            if (line.Length == Int32.Parse(ithLineType.IdValue))
                            {
                                lineType = ithLineType;
                            }
                            break;
                        case FileLineType.LineIdType.AttributesCount:
                            // Collapsing doubled separators rewrites line itself, so later types
                            // see the collapsed text and the fields are extracted from it.
                            // Example: a;;b with separator ; becomes a;b and counts 2 fields.
                            if (ithLineType.IgnoreDuplicatedAttributeSeparator)
                            {
                                while (line.IndexOf(ithLineType.AttributeSeparator + ithLineType.AttributeSeparator) > -1)
                                {
                                    line = line.Replace(ithLineType.AttributeSeparator + ithLineType.AttributeSeparator,
                                                      ithLineType.AttributeSeparator);
                                }
                            }
                            // Every character of the separator string splits the line, and the
                            // resulting field count must equal IdValue.
                            if (line.Split(ithLineType.AttributeSeparator.ToString().ToCharArray()).Length == Int32.Parse(ithLineType.IdValue))
                            {
                                lineType = ithLineType;
                            }
                            break;
                        default:
                            // Any other identifier kind matches unconditionally, so such a type
                            // catches every line that reaches it.
                            lineType = ithLineType;
                            break;
                    }

                    if (lineType != null)
                        break;
                }
            }

            if (lineType == null)
            {
                // Unidentified lines fall back to the main line type. If the format has none, the
                // FileLine gets a null type and the raw text as its only attribute.
                lineType = _format.GetMainLineType();
                if (lineType == null) return new FileLine(ref lineType, new object[] { line });
            }
            //--------------------------------
            //extract line attributes
            //--------------------------------
            object[] lineAttrs = null;

            if (lineType.ExternalReference)
            {
                // Only the one-based line number is kept. GetLine later copies the raw text of
                // this line, and of any following reference lines, from the backup.
                lineAttrs = new object[] { number };
            }
            else
            {
                lineAttrs = new object[lineType.Attributes.Count];
                // Padding to the type's length lets fixed positions near the end be cut even from
                // short lines. A length of 0 leaves the text unchanged.
                line = line.PadRight(lineType.Length);

                if (lineType.AttributeSeparator != null && lineType.AttributeSeparator != "")
                {
                    if (lineType.IgnoreDuplicatedAttributeSeparator)
                    {
                        while (line.IndexOf(lineType.AttributeSeparator + lineType.AttributeSeparator) > -1)
                        {
                            line = line.Replace(lineType.AttributeSeparator + lineType.AttributeSeparator,
                                              lineType.AttributeSeparator);
                        }
                    }

                    // Splitting with the attribute count as the limit leaves any further
                    // separators in the last field: with separator ; and 3 attributes, a;b;c;d
                    // gives a, b and c;d. If fewer fields are found, the remaining values stay
                    // null and end up as the type's empty value.
                    string[] lineAttrsStr = line.Split(lineType.AttributeSeparator.ToCharArray(), lineAttrs.Length);
                    // Separator characters at the end of the last field are trimmed, so a;b; with
                    // 2 attributes and no padding gives a and b.
                    if (lineAttrsStr[lineAttrsStr.Length - 1] != null && lineAttrsStr[lineAttrsStr.Length - 1].ToString().EndsWith(lineType.AttributeSeparator))
                    {
                        lineAttrsStr[lineAttrsStr.Length - 1] = lineAttrsStr[lineAttrsStr.Length - 1].ToString().TrimEnd(lineType.AttributeSeparator.ToCharArray());
                    }
                    lineAttrsStr.CopyTo(lineAttrs, 0);

                    for (int i = 0; i < lineAttrs.Length; i++)
                    {
                        // A field equal to the attribute's EmptyString marker is treated as having
                        // no value.
                        if (lineType.Attributes[i].EmptyString != null && lineAttrs[i] != null &&
                            lineAttrs[i].ToString().CompareTo(lineType.Attributes[i].EmptyString) == 0)
                        {
                            lineAttrs[i] = null;
                        }

                        // Date and time fields with a DataFormat must match it exactly under the
                        // current culture; a mismatch throws and fails the read. Every other field
                        // goes through ToType.
                        if (lineAttrs[i] != null &&
                            (lineType.Attributes[i].DataType == DataType.Date ||
                            lineType.Attributes[i].DataType == DataType.DateTime ||
                            lineType.Attributes[i].DataType == DataType.Time) &&
                            lineType.Attributes[i].DataFormat != null)
                        {
                            lineAttrs[i] = DateTime.ParseExact(lineAttrs[i].ToString(),
                                    lineType.Attributes[i].DataFormat,
                                    System.Globalization.CultureInfo.CurrentCulture);
                        }
                        else
                        {
                            lineAttrs[i] = ToType(lineAttrs[i], lineType.Attributes[i].DataType);
                        }

                    }
                }
                else
                {
                    for (int i = 0; i < lineAttrs.Length; i++)
                    {
                        if (lineType.Attributes[i].DataType != DataType.Null)
                        {

                            // ValueStartIndex is one-based, and a ValueLength of 0 means up to the
                            // end of the line. For example, start 5 with length 0 on a
                            // 20-character line reads indices 4 to 19.
                            int start = lineType.Attributes[i].ValueStartIndex - 1;
                            int length = lineType.Attributes[i].ValueLength;
                            if (length == 0)
                            {
                                length = line.Length - start;
                            }

                            string val = "";
                            if (length >= 0)
                            {
                                // Padding to start + length keeps Substring in range when the line
                                // is shorter than the field.
                                val = line.PadRight(start + length).Substring(start, length);
                            }

                            // TrimStart with an empty array removes leading whitespace.
                            if (lineType.Attributes[i].TrimLeft) val = val.TrimStart(new char[0]);

                            if (lineType.Attributes[i].EmptyString != null && val != null &&
                                val.CompareTo(lineType.Attributes[i].EmptyString) == 0)
                            {
                                val = null;
                            }

                            // Scaling is skipped when the value is empty, or when the attribute is
                            // flexible and the text already holds a decimal separator after its first character.
                            // Otherwise the digits are always read as scaled.
                            if (val != null && (!lineType.Attributes[i].FloatDecimalPositionFlexible || (val.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) <= 0)))
                            {
                                // Assuming the current culture's decimal separator is a point: a
                                // positive FloatDecimalPosition puts a separator after that many
                                // characters and turns spaces in the fraction into zeros. With
                                // position 4, 1234567 becomes 1234.567; with position 3, two
                                // spaces then -12 becomes -.12 and then -0.12. A negative position
                                // instead prefixes 0, the separator and that many zeros, so
                                // position -2 turns 123 into 0.00123.
                                if (lineType.Attributes[i].FloatDecimalPosition > 0)
                                {
                                    //decimal position of > 0 means that the value is scaled towards decimals
                                    val = val.Substring(0, lineType.Attributes[i].FloatDecimalPosition).TrimEnd(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()) + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + (val).Substring(lineType.Attributes[i].FloatDecimalPosition).Replace(" ", "0");
                                    val = val.Trim().Replace("-" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "-0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                    // A bare leading separator gets a 0, so three spaces then 12
                                    // at position 3 becomes .12 and then 0.12.
                                    if (val.StartsWith(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
                                    {
                                        val = "0" + val;
                                    }
                                    else if (val.EndsWith(" " + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) && !val.StartsWith(" "))
                                    {
                                        // Text that ends in a space and the separator loses both.
                                        // For example, 1 followed by a space at position 2, with
                                        // nothing after, is read as 1.
                                        val = val.TrimEnd(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray());
                                        val = val.TrimEnd(' ');
                                    }
                                }
                                else if (lineType.Attributes[i].FloatDecimalPosition < 0)
                                {
                                    //decimal position of < 0 means that the value is scaled 1:10 towards decimals

                                    val = "0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + new string('0', Math.Abs(lineType.Attributes[i].FloatDecimalPosition)) + (val).Replace(" ", "0");
                                    if (val.StartsWith("-"))
                                    {
                                        val = "-" + val.Replace("-", "");
                                    }
                                }
                            }
                            // TrimRight removes trailing whitespace after scaling.
                            if (lineType.Attributes[i].TrimRight && val != null) val = val.TrimEnd(new char[0]);

                            if ((lineType.Attributes[i].DataType == DataType.Date ||
                                lineType.Attributes[i].DataType == DataType.DateTime ||
                                lineType.Attributes[i].DataType == DataType.Time) && lineType.Attributes[i].DataFormat != null)
                            {
                                lineAttrs[i] = DateTime.ParseExact(val, lineType.Attributes[i].DataFormat, System.Globalization.CultureInfo.CurrentCulture);
                            }
                            else
                            {
                                lineAttrs[i] = ToType(val, lineType.Attributes[i].DataType);
                            }

                        }
                        else
                        {
                            // DataType.Null fields carry no value.
                            lineAttrs[i] = null;
                        }
                    }

                }
            }

            return new FileLine(ref lineType, lineAttrs);
        }

        /// <summary>
        /// A null value is treated as empty text, so it gets its type's empty value. Any other
        /// value is converted from its ToString form.
        /// </summary>
        internal object ToType(object value, DataType dataType)
        {
            if (value == null) return ToType("", dataType);
            else return ToType(value.ToString(), dataType);
        }

        /// <summary>
        /// Converts text to the value kind of dataType. Blank text gives null for numbers and
        /// dates, false for Bool and an empty string for everything else. Double text is parsed
        /// with the constructor's NumberFormatInfo, so that format must accept the separator
        /// ParseLine inserts from the current culture.
        /// </summary>
        private object ToType(string value, DataType dataType)
        {
            if (value == null || value.Trim() == "")
            {
                switch (dataType)
                {
                    case DataType.Double:
                    case DataType.Int32:
                    case DataType.DoubleOrF:
                        return null;
                    case DataType.Bool:
                        return false;
                    case DataType.Date:
                    case DataType.DateTime:
                    case DataType.Time:
                        return null;
                    default:
                        return "";
                }
            }
            else
                switch (dataType)
                {
                    case DataType.Double:
                        // A lone point is read as 0.0. Other text that does not parse throws, and
                        // ReadFile reports that as a parse error.
                        if (value.Trim() == ".") return 0.0;
                        else return Double.Parse(value.Trim(),_numFormat);
                    // DoubleOrF keeps the text F, and any other unparsable text, as a trimmed
                    // string instead of failing.
                    case DataType.DoubleOrF:
                        try
                        {
                            if (value.Trim() == ".") return 0.0;
                            else if (value.Trim().CompareTo("F") == 0) return "F";
                            else
                                return Double.Parse(value.Trim(), _numFormat);
                        }
                        catch (Exception)
                        {
                            return value.Trim();
                        }
                    case DataType.Int32:
                        try
                        {
                            // Unparsable integers become null rather than failing the read.
                            return Int32.Parse(value.Trim());
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    case DataType.Bool:
                        try
                        {
                            // true and false match in any letter case. Otherwise the text must be
                            // an integer, with non-zero meaning true, so 2 gives true and yes
                            // gives false.
                            if (value.ToLower().CompareTo("true") == 0)
                                return true;
                            else if (value.ToLower().CompareTo("false") == 0)
                                return false;
                            else return Convert.ToBoolean(Int32.Parse(value.Trim()));
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    case DataType.Date:
                    case DataType.DateTime:
                    case DataType.Time:
                        try
                        {
                            // Without a DataFormat, dates are parsed with the current culture's
                            // conventions.
                            return DateTime.Parse(value);
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    default:
                        // Text types keep the value exactly as given, untrimmed.
                        return value;
                }
        }

        /// <summary>
        /// Renders one value as a fixed-width field of ValueLength characters. This is used for
        /// lines without a separator and for lines with KeepAttributePaddingAndFormatAtSave. Values
        /// longer than the width are cut at the end unless ValueLength is 0. Right alignments pad
        /// on the left; other alignments pad on the right.
        /// </summary>
        private string ToPaddedString(object value, FileAttribute fileAttr)
        {
            // Null, or empty text when an EmptyString marker exists, gives the marker aligned to
            // the width, or blanks when no marker is defined.
            if (value == null || (fileAttr.EmptyString != null && value.ToString() == ""))
            {
                if (fileAttr.EmptyString != null)
                {
                    if (fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.MiddleRight || fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.TopRight ||
                        fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.BottomRight)
                        return fileAttr.EmptyString.PadLeft(fileAttr.ValueLength);
                    else return fileAttr.EmptyString.PadRight(fileAttr.ValueLength);
                }
                else
                    return new string(' ', fileAttr.ValueLength);
            }

            string val = "";
            char leftChar = ' ';
            switch (fileAttr.DataType)
            {
                case DataType.Double:
                    // PadLeftWith0 fills numeric fields with zeros instead of spaces.
                    if (fileAttr.PadLeftWith0 && fileAttr.ValueLength > 0)
                        leftChar = '0';

                    // unscaledFormat means writing the number with an explicit separator. The
                    // scaled layouts below give way to it when the value does not fit.
                    bool unscaledFormat = (fileAttr.FloatDecimalPosition == 0);

                    // A positive FloatDecimalPosition writes the integer part into that many
                    // characters and the fraction into the rest, with no separator; ParseLine
                    // reads this layout back. Example with position 4, width 7, rounding 3 and
                    // value 12.5: 12.500 gives the integer part 12 padded to four characters and
                    // the fraction 500 trimmed to 5 and padded to three characters, so the field
                    // is two spaces, 125 and two spaces.
                    if (fileAttr.FloatDecimalPosition > 0)
                    {
                        //Value is presented on a desired scale and decimals are the fractionary part
                        if (fileAttr.Rounding >= 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0." + new string('0', fileAttr.Rounding)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        }
                        else if (fileAttr.Rounding == 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0");
                        }

                        //=> exceed the character range ==> recalculate without decimals
                        //=> exceed the integer area ==> recalculate without decimals
                        if (val.ToString().Length > (fileAttr.ValueLength + 1) || 
                            val.Substring(0, val.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)).Length > fileAttr.FloatDecimalPosition)
                        {
                            // Too many characters overall, or more integer digits than
                            // FloatDecimalPosition allows, switch to the unscaled form.
                            unscaledFormat = true;
                        }
                        else
                        {
                            //=> exceed the area before the decimals
                            int intPartMaxChars = fileAttr.FloatDecimalPosition;
                            int decPartMaxChars = fileAttr.ValueLength - fileAttr.FloatDecimalPosition;

                            // Dropping the 0 of -0. saves one integer character, so -0.25 keeps
                            // its sign in a one-character integer part. ParseLine restores the 0
                            // when reading.
                            val = val.Replace("-0" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "-" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                            string intPartStr = val.Substring(0, val.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)).PadLeft(intPartMaxChars, leftChar);
                            val = intPartStr.Substring(intPartStr.Length - intPartMaxChars, intPartMaxChars) + (
                                val.Substring(val.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) + 1)
                                .TrimEnd('0')
                                .PadRight(decPartMaxChars, leftChar)
                                .Substring(0, decPartMaxChars));
                            val = val.Substring(0, fileAttr.ValueLength);
                        }
                    }
                    else if (fileAttr.FloatDecimalPosition < 0)
                    {
                        //Value is presented on a desired scale and decimals are even higher!
                        if (fileAttr.Rounding >= 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0." + new string('0', fileAttr.Rounding)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        }
                        else if (fileAttr.Rounding == 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0");
                        }

                        //=> exceed the decimals
                        if (val.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) > 0)
                        {
                            // A negative FloatDecimalPosition keeps only the digits after the
                            // separator, skipping as many leading fraction digits as the
                            // position's magnitude. Position -2, rounding 5 and value 0.00123 give
                            // 0.00123 and then 123, padded to the width. ParseLine puts the
                            // skipped zeros back.
                            val = val.Substring(val.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) + 1 + Math.Abs(fileAttr.FloatDecimalPosition)).PadRight(fileAttr.ValueLength, leftChar);

                        }

                        //=> exceed the character range ==> recalculate without decimals
                        if (fileAttr.FloatDecimalPositionFlexible && val.Length > fileAttr.ValueLength)
                        { unscaledFormat = true; }
                        else val = val.Substring(0, fileAttr.ValueLength);
                    }

                    // The unscaled form writes a fixed number of decimals when Rounding is 0 or
                    // more, left-padded to the width. A negative Rounding writes ValueLength
                    // decimals and cuts the text to the width.
                    if (unscaledFormat)
                    {

                        if (fileAttr.Rounding >= 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0." + new string('0', fileAttr.Rounding)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).PadLeft(fileAttr.ValueLength, leftChar);
                        }
                        else if (fileAttr.Rounding == 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0").PadLeft(fileAttr.ValueLength, leftChar);
                        }
                        else
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0." + new string('0', fileAttr.ValueLength)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Substring(0, fileAttr.ValueLength);
                        }
                    }
                    break;
                // DoubleOrF uses only the unscaled forms. A value that is not a number, such as F,
                // is written left-aligned as text.
                case DataType.DoubleOrF:
                    if (fileAttr.PadLeftWith0 && fileAttr.ValueLength > 0)
                        leftChar = '0';
                    try
                    {
                        if (fileAttr.Rounding >= 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0." + new string('0', fileAttr.Rounding)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).PadLeft(fileAttr.ValueLength, leftChar);
                        }
                        else if (fileAttr.Rounding == 0)
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0").PadLeft(fileAttr.ValueLength, leftChar);
                        }
                        else
                        {
                            double dbl = Double.Parse(value.ToString());
                            val = dbl.ToString("0." + new string('0', fileAttr.ValueLength)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Substring(0, fileAttr.ValueLength);
                        }
                    }
                    catch (Exception)
                    {
                        val = value.ToString().PadRight(fileAttr.ValueLength);
                    }
                    break;
                case DataType.Bool:
                case DataType.Int32:
                    if (fileAttr.PadLeftWith0 && fileAttr.ValueLength > 0)
                        leftChar = '0';
                    try
                    {
                        // The value must be a boxed int or bool. A cast failure leaves the field empty.
                        val = (value is bool ? ((bool)value ? 1 : 0) : (int)value).ToString("0").PadLeft(fileAttr.ValueLength, leftChar);
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case DataType.Date:
                    // Dates use DataFormat when set, otherwise the current culture's short date,
                    // and are then padded according to the alignment. The time types below follow
                    // the same pattern.
                    if (fileAttr.DataFormat != null)
                    {
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    }
                    else
                        val = ((DateTime)value).ToShortDateString();

                    if (fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.MiddleRight || fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.TopRight ||
                        fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.BottomRight)
                        val = val.PadLeft(fileAttr.ValueLength);
                    else
                        val = val.PadRight(fileAttr.ValueLength);
                    break;
                case DataType.DateTime:
                    if (fileAttr.DataFormat != null)
                    {
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    }
                    else
                        val = ((DateTime)value).ToShortDateString() + " " + ((DateTime)value).ToShortTimeString();

                    if (fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.MiddleRight || fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.TopRight ||
                        fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.BottomRight)
                        val = val.PadLeft(fileAttr.ValueLength);
                    else
                        val = val.PadRight(fileAttr.ValueLength);
                    break;
                case DataType.Time:
                    if (fileAttr.DataFormat != null)
                    {
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    }
                    else
                        val = ((DateTime)value).ToShortTimeString();

                    if (fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.MiddleRight || fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.TopRight ||
                        fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.BottomRight)
                        val = val.PadLeft(fileAttr.ValueLength);
                    else
                        val = val.PadRight(fileAttr.ValueLength);
                    break;
                // Text and other types use their ToString form, aligned to the width.
                default:
                    if (fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.MiddleRight || fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.TopRight ||
                        fileAttr.TextAlignment == DevAge.Drawing.ContentAlignment.BottomRight)
                        val = value.ToString().PadLeft(fileAttr.ValueLength);
                    else
                        val = value.ToString().PadRight(fileAttr.ValueLength);
                    break;
            }
            // A ValueLength of 0 means unlimited width, so the final cut is skipped.
            if (fileAttr.ValueLength > 0 && val.Length > fileAttr.ValueLength)
                val = val.Substring(0, fileAttr.ValueLength);
            return val;
        }

        /// <summary>
        /// Renders a value without padding, for separated lines and for XML output. Null, or empty
        /// text when an EmptyString marker exists, gives the marker or an empty string. Numbers use
        /// Rounding decimals with the current culture's separator when Rounding is 0 or more, and
        /// the default ToString form otherwise.
        /// </summary>
        internal string ToUnformattedString(object value, FileAttribute fileAttr)
        {
            if (value == null || (fileAttr.EmptyString != null && value.ToString() == ""))
            {
                if (fileAttr.EmptyString != null)
                    return fileAttr.EmptyString;
                else return "";
            }

            string val = "";
            switch (fileAttr.DataType)
            {
                case DataType.Double:
                    if (fileAttr.Rounding >= 0)
                    {
                        val = ((double)value).ToString("0." + new string('0', fileAttr.Rounding)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    }
                    else if (fileAttr.Rounding == 0)
                    {
                        val = ((double)value).ToString("0");
                    }
                    else
                    {
                        //=== most decimal points
                        val = ((double)value).ToString();
                    }

                    break;
                // A DoubleOrF value holding the text F fails the cast and is written as that text.
                case DataType.DoubleOrF:
                    try
                    {
                        if (fileAttr.Rounding >= 0)
                        {
                            val = ((double)value).ToString("0." + new string('0', fileAttr.Rounding)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        }
                        else if (fileAttr.Rounding == 0)
                        {
                            val = ((double)value).ToString("0");
                        }
                        else
                        {
                            //=== most decimal points
                            val = ((double)value).ToString();
                        }
                    }
                    catch (Exception)
                    {
                        val = value.ToString();
                    }
                    break;
                case DataType.Bool:
                case DataType.Int32:
                    // Bool values are written as 1 or 0, so they read back through ToType's
                    // integer rule.
                    if (value.GetType() == typeof(bool))
                        if ((bool)value) val = "1";
                        else val = "0";
                    else
                        val = ((int)value).ToString("0");
                    break;
                // Dates use DataFormat when set, otherwise the current culture's short date, short
                // time, or both.
                case DataType.Date:
                    if (fileAttr.DataFormat != null)
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    else
                        val = ((DateTime)value).ToShortDateString();
                    break;
                case DataType.DateTime:
                    if (fileAttr.DataFormat != null)
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    else
                        val = ((DateTime)value).ToShortDateString() + " " + ((DateTime)value).ToShortTimeString();
                    break;
                case DataType.Time:
                    if (fileAttr.DataFormat != null)
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    else
                        val = ((DateTime)value).ToShortTimeString();
                    break;
                default:
                    val = value.ToString();
                    break;
            }
            return val;
        }

        /// <summary>
        /// Renders a value for display rather than for a file. Null gives an empty string, and
        /// numbers use Decimals instead of Rounding. A negative Decimals writes ten decimals and
        /// trims the trailing zeros, so 2.5 shows as 2.5.
        /// </summary>
        internal string ToString(object value, FileAttribute fileAttr)
        {
            if (value == null)
                return "";

            string val = "";
            switch (fileAttr.DataType)
            {
                case DataType.Double:
                    if (fileAttr.Decimals >= 0)
                        val = ((double)value).ToString("0." + new string('0', fileAttr.Decimals)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                    else
                    {
                        //=== most decimal points
                        val = ((double)value).ToString("0." + new string('0', 10)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).TrimEnd('0');
                    }
                    break;
                case DataType.DoubleOrF:
                    try
                    {
                        if (fileAttr.Decimals >= 0)
                            val = ((double)value).ToString("0." + new string('0', fileAttr.Decimals)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        else
                        {
                            //=== most decimal points
                            val = ((double)value).ToString("0." + new string('0', 10)).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).TrimEnd('0');
                        }
                    }
                    catch (Exception)
                    {
                        val = value.ToString();
                    }
                    break;
                case DataType.Bool:
                case DataType.Int32:
                    // Bool shows as 1 or 0, and integers as plain digits.
                    val = (value is bool ? ((bool)value ? 1 : 0) : (int)value).ToString("0");
                    break;
                case DataType.Date:
                    if (fileAttr.DataFormat != null)
                    {
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    }
                    else
                        val = ((DateTime)value).ToShortDateString();
                    break;
                case DataType.DateTime:
                    if (fileAttr.DataFormat != null)
                    {
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    }
                    else
                        val = ((DateTime)value).ToShortDateString() + " " + ((DateTime)value).ToShortTimeString();
                    break;
                case DataType.Time:
                    if (fileAttr.DataFormat != null)
                    {
                        val = ((DateTime)value).ToString(fileAttr.DataFormat);
                    }
                    else
                        val = ((DateTime)value).ToShortTimeString();
                    break;
                default:
                    val = value.ToString();
                    break;
            }
            return val;
        }

        public int GetLinesCount()
        {
            return this.Lines.Count;
        }

        /// <summary>
        /// Returns only the first rendered string; for a collapsed run of reference lines, that is
        /// the first raw line of the run.
        /// </summary>
        public string GetLineText(int lineId)
        {
            //return flat string
            string[] strs = GetLine(lineId);
            return strs[0];
        }

        /// <summary>
        /// Renders line lineId as one or more strings. A reference line yields the raw source lines
        /// it stands for, copied from the backup. Any other line yields one string built from its
        /// attributes, either joined with the separator or placed at fixed positions.
        /// </summary>
        private string[] GetLine(int lineId)
        {
            FileLine fileLine = _lines[lineId];

            string flatLine = "";

            if (fileLine.Type.ExternalReference)
            {
                // The reference run starts at the stored one-based line number and extends over
                // consecutive numbers recorded during reading. For recorded numbers 10, 11 and 12,
                // readTo climbs from 11 to 13 and is then set back to 12. A stop-reading type
                // instead copies to the end of the file.
                int readFrom = (int)fileLine.Attributes[0];
                int readTo = readFrom + 1;

                if (fileLine.Type.ExternalReferenceStopReading)
                {
                    readTo = int.MaxValue;
                }
                else
                {
                    while (_externalRefLines.Contains(readTo))
                    {
                        readTo++;
                    }
                    readTo--;
                }

                try
                {
                    // Only WriteFile makes the backup, so outside a write it normally no longer
                    // exists and the read fails. A null result becomes one empty string.
                    string[] lines = ReadExternalFileLines(this._externalBackup, readFrom, readTo);
                    if (lines != null) return lines;
                    else return new string[] { "" };
                }
                catch (Exception ex)
                {
                    // Failures are rethrown as NullReferenceException, with the caught exception
                    // as the inner exception; WriteFile maps this to its reference-error message.
                    throw new NullReferenceException(ex.Message, ex);
                }
            }
            else
            {

                string[] strAttrs = new string[fileLine.Attributes.Length];
                // Fixed-width lines, and separated lines marked to keep padding, use the padded
                // renderer. Other separated lines use the bare one.
                if (fileLine.Type.AttributeSeparator == null || fileLine.Type.KeepAttributePaddingAndFormatAtSave)
                {
                    for (int i = 0; i < fileLine.Attributes.Length; i++)
                    {
                        strAttrs[i] = ToPaddedString(fileLine.Attributes[i], fileLine.Type.Attributes[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < fileLine.Attributes.Length; i++)
                    {
                        strAttrs[i] = ToUnformattedString(fileLine.Attributes[i], fileLine.Type.Attributes[i]);
                    }
                }

                //check, wether a line separator is used
                if (fileLine.Type.AttributeSeparator != null)
                {
                    // Fields are joined with the separator between them and none after the last.
                    for (int i = 0; i < fileLine.Attributes.Length; i++)
                    {
                        flatLine += strAttrs[i];
                        if (i < fileLine.Attributes.Length - 1)
                            flatLine += fileLine.Type.AttributeSeparator;
                    }
                }
                else
                {
                    //the fixed space is much longer than the specified value as it is possible to be out of range during export
                    if (fileLine.Type.Length > 0)
                        flatLine = new string(' ', fileLine.Type.Length);
                    else
                        flatLine = new string(' ', 1000);

                    // Fixed-width fields are spliced into a blank line of the type's length, or of
                    // 1000 characters when no length is set. A field starting at 5 with length 3
                    // keeps characters 0 to 3, inserts the field and resumes at index 7.
                    // Null-typed fields leave their blanks.
                    for (int i = 0; i < fileLine.Attributes.Length; i++)
                    {
                        if (fileLine.Type.Attributes[i].DataType != DataType.Null)
                        {
                            try
                            {
                                flatLine = flatLine.Substring(0, fileLine.Type.Attributes[i].ValueStartIndex - 1)
                                                + strAttrs[i]
                                                + flatLine.Substring(fileLine.Type.Attributes[i].ValueStartIndex - 1 + fileLine.Type.Attributes[i].ValueLength);
                            }
                            catch (Exception)
                            {
                                // When a field reaches past the current line, the line is padded
                                // to the type's length and the splice is tried again. If it still
                                // does not fit, the exception propagates.
                                flatLine = flatLine.PadRight(fileLine.Type.Length);
                                flatLine = flatLine.Substring(0, fileLine.Type.Attributes[i].ValueStartIndex - 1)
                                                + strAttrs[i]
                                                + flatLine.Substring(fileLine.Type.Attributes[i].ValueStartIndex - 1 + fileLine.Type.Attributes[i].ValueLength);
                            }
                        }
                    }
                }

                // A set length cuts the result to that many characters. Without one, trailing
                // whitespace of the 1000-character line is trimmed.
                if (fileLine.Type.Length > 0)
                {
                    if (flatLine.Length > fileLine.Type.Length)
                        flatLine = flatLine.Substring(0, fileLine.Type.Length);
                }
                else
                {
                    flatLine = flatLine.TrimEnd(new char[0]);
                }

                return new string[] { flatLine };

            }

        }

        /// <summary>
        /// Opens path on its own and returns lines firstLineId to lastLineId, both one-based.
        /// Passing int.MaxValue as the last line reads up to the end of the file; with a finite
        /// last line, positions beyond the end come back as empty strings. Throws IOException when
        /// the file cannot be opened, including when path is null.
        /// </summary>
        private string[] ReadExternalFileLines(string path, int firstLineId, int lastLineId)
        {
            List<string> lines = new List<string>();

            FileStream file_stream = null;
            StreamReader stream_reader = null;

            if (OpenFile(path, ref file_stream, FileMode.Open, FileAccess.Read, FileShare.Read, out stream_reader))
            {
                //read from the beginning to the starting line
                int currLineId = 1;

                //read the header lines - not of interest
                for (; currLineId < firstLineId; currLineId++)
                {
                    // Lines before the range are read and discarded, for example nine of them when
                    // the range starts at 10.
                    ReadLine(ref stream_reader);
                }

                while (currLineId <= lastLineId)
                {
                    lines.Add(ReadLine(ref stream_reader));
                    currLineId++;

                    // Only the open-ended read stops at the end of the stream; without this check
                    // it would keep looping up to int.MaxValue.
                    if (lastLineId == int.MaxValue && stream_reader.Peek() < 0)
                        break;
                }

                FileManager.CloseFile(ref file_stream, ref stream_reader);
                return lines.ToArray();
            }
            else
                throw new IOException();
        }

        public object GetAttribute(int lineId, string attrName)
        {
            return this._lines[lineId].GetAttributeByName(attrName);
        }

        public object GetAttribute(int lineId, KeyAttribute attrKey, bool unique)
        {
            return this._lines[lineId].GetAttributeByKey(attrKey, unique);
        }

        /// <summary>
        /// Null when the line's type has no attribute of that name.
        /// </summary>
        public string GetAttributeDescr(int lineId, string attrName)
        {
            FileAttribute fileAttr = this._lines[lineId].Type.GetAttributeByName(attrName);
            if (fileAttr != null)
                return fileAttr.Description;
            return null;
        }

        public void SetAttribute(int lineId, string attrName, object attrValue)
        {
            this._lines[lineId].SetAttributeByName(attrName, attrValue);
        }

        public string GetLineType(int lineId)
        {
            return this._lines[lineId].Type.Name;
        }

        /// <summary>
        /// With ignoreNonGeometric false, every line contributes one entry, null where it has no
        /// geometry, so array indices equal line indices. With true, nulls are dropped and the
        /// indices no longer line up.
        /// </summary>
        public Geometry[] GetGeometries(bool ignoreNonGeometric)
        {
            List<Geometry> geoms = new List<Geometry>();
            for (int lineId = 0; lineId < _lines.Count; lineId++)
            {
                Geometry geom = GetGeometry(lineId);
                if (geom != null || !ignoreNonGeometric)
                {
                    geoms.Add(geom);
                }
            }
            return geoms.ToArray();
        }

        /// <summary>
        /// Builds a point for line lineId from its key coordinate attributes, with the coordinate
        /// type and unit chosen by the line's content type. Measure lines give a point only in the
        /// LTOP_ME format, where a Y observation is combined with the X and height observations
        /// that follow it. Other content types, and any failure while combining observations, give
        /// null.
        /// </summary>
        public Geometry GetGeometry(int lineId)
        {
            FileLine fileLine = _lines[lineId];
            object ident = fileLine.GetAttributeByKey(KeyAttribute.Ident, false);

            CoordinatesType c = CoordinatesType.Undefined;
            Unit u = Unit.Undefined;

            // Coord3D is geocentric in metres; CoordED, CoordEL and CoordEM are geographic in gon;
            // CoordEN is geographic in degrees; CoordPK and CoordPE are projected in metres.
            switch (fileLine.Type.ContentType)
            {
                //+++++ 1 +++++ get line for coordinates!
                case FileLineType.LineContentType.Coord3D:
                    c = CoordinatesType.Geocentric;
                    u = Unit.Meter;
                    break;
                case FileLineType.LineContentType.CoordED:
                    c = CoordinatesType.Geographic;
                    u = Unit.Gon;
                    break;
                case FileLineType.LineContentType.CoordEL:
                    c = CoordinatesType.Geographic;
                    u = Unit.Gon;
                    break;
                case FileLineType.LineContentType.CoordEM:
                    c = CoordinatesType.Geographic;
                    u = Unit.Gon;
                    break;
                case FileLineType.LineContentType.CoordEN:
                    c = CoordinatesType.Geographic;
                    u = Unit.Degree;
                    break;
                case FileLineType.LineContentType.CoordPK:
                case FileLineType.LineContentType.CoordPE:
                    c = CoordinatesType.Projected;
                    u = Unit.Meter;
                    break;

                //+++++ 2 +++++ get line for type "Beobachtung"
                case FileLineType.LineContentType.Measure:
                    if (_format.Name.CompareTo("LTOP_ME") == 0)
                    {
                        try
                        {
                            int lineLocation = -1;
                            if (fileLine.Type.Name.CompareTo("GnssObservation") == 0)
                            {
                                object lineIdAttr = fileLine.GetAttributeByName("LineId");
                                if (lineIdAttr != null && lineIdAttr.ToString().ToUpperInvariant().CompareTo("LY") == 0)
                                {
                                    c = CoordinatesType.Projected;
                                    u = Unit.Meter;

                                    object valueY = fileLine.GetAttributeByName("Measure");
                                    // The X partner is searched from the next line and the height
                                    // partner from the line after that, each allowing lines of
                                    // type comment in between. Both must be found, or no point is
                                    // built.
                                    FileLine obsLine = GetFollowingLine(lineId + 1, "GnssObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "LX" }, out lineLocation);
                                    if (obsLine != null)
                                    {
                                        object valueX = obsLine.GetAttributeByName("Measure");
                                        FileLine obsLineH = GetFollowingLine(lineId + 2, "GnssObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "LH" }, out lineLocation);
                                        if (obsLineH != null)
                                        {
                                            object valueH = obsLineH.GetAttributeByName("Measure");
                                            return new Geometry(new Point(ident, new object[] { valueY, valueX, valueH }), c, u);
                                        }
                                    }
                                }
                            }
                            else if (fileLine.Type.Name.CompareTo("TerrestrialObservation") == 0)
                            {
                                object lineIdAttr = fileLine.GetAttributeByName("LineId");
                                // YY with XX and HH, like LY with LX and LH, gives projected
                                // metres. EE with NN and HH gives geographic values in gon.
                                if (lineIdAttr != null && lineIdAttr.ToString().ToUpperInvariant().CompareTo("YY") == 0)
                                {
                                    c = CoordinatesType.Projected;
                                    u = Unit.Meter;

                                    object valueY = fileLine.GetAttributeByName("Measure");
                                    FileLine obsLine = GetFollowingLine(lineId + 1, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "XX" }, out lineLocation);
                                    if (obsLine != null)
                                    {
                                        object valueX = obsLine.GetAttributeByName("Measure");
                                        FileLine obsLineH = GetFollowingLine(lineId + 2, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "HH" }, out lineLocation);
                                        if (obsLineH != null)
                                        {
                                            object valueH = obsLineH.GetAttributeByName("Measure");
                                            return new Geometry(new Point(ident, new object[] { valueY, valueX, valueH }), c, u);
                                        }
                                    }
                                }
                                else if (lineIdAttr != null && lineIdAttr.ToString().ToUpperInvariant().CompareTo("EE") == 0)
                                {
                                    c = CoordinatesType.Geographic;
                                    u = Unit.Gon;

                                    object valueY = fileLine.GetAttributeByName("Measure");
                                    FileLine obsLine = GetFollowingLine(lineId + 1, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "NN" }, out lineLocation);
                                    if (obsLine != null)
                                    {
                                        object valueX = obsLine.GetAttributeByName("Measure");
                                        FileLine obsLineH = GetFollowingLine(lineId + 2, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "HH" }, out lineLocation);
                                        if (obsLineH != null)
                                        {
                                            object valueH = obsLineH.GetAttributeByName("Measure");
                                            return new Geometry(new Point(ident, new object[] { valueY, valueX, valueH }), c, u);
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception)
                        { }
                    }
                    return null;

                //no geometry
                default:
                    return null;

            }

            // Coordinate-difference files add a second point holding the three difference values.
            if (this._format.FileType == FileType.CoordinateDifferences)
            {
                return new Geometry(new Point(ident, new object[] { 
                    fileLine.GetAttributeByKey(KeyAttribute.CoordE_X_Lon, true), 
                    fileLine.GetAttributeByKey(KeyAttribute.CoordN_Y_Lat, true), 
                    fileLine.GetAttributeByKey(KeyAttribute.CoordH_Z, true) }),
                new Point(ident, new object[] {
                    fileLine.GetAttributeByKey(KeyAttribute.Diff_CoordE_X_Lon, true), 
                    fileLine.GetAttributeByKey(KeyAttribute.Diff_CoordN_Y_Lat, true), 
                    fileLine.GetAttributeByKey(KeyAttribute.Diff_CoordH_Z, true)
                }), c, u);
            }
            else
                return new Geometry(new Point(ident, new object[] { 
                    fileLine.GetAttributeByKey(KeyAttribute.CoordE_X_Lon, true), 
                    fileLine.GetAttributeByKey(KeyAttribute.CoordN_Y_Lat, true), 
                    fileLine.GetAttributeByKey(KeyAttribute.CoordH_Z, true) }), c, u);

        }

        //gets the line started from line id to the next with the specified 
        //line type name. can have multiple attribute conditions. 
        //if out line id has a value > -1, the procedure terminates
        private FileLine GetFollowingLine(
            int searchStartLineId,
            string matchLineTypeName,
            string[] ignoreLineTypeNames,
            string[] attrCondNames,
            object[] attrCondValues,
            out int lineId)
        {
            // Scans forward from searchStartLineId. A line of the wanted type is returned if it
            // satisfies the attribute conditions, compared as case-insensitive text; a wanted-type
            // line that fails them is passed over. A line of another type ends the search unless
            // its type is listed in ignoreLineTypeNames. Example: after an LY line, a comment line
            // then an LX line finds the LX line, while a line of any other type in between ends
            // the search with null.
            for (int currLine = searchStartLineId; currLine < _lines.Count; currLine++)
            {
                //se if it is the type to search for
                FileLine fileLine = _lines[currLine];
                if (fileLine.Type.Name.CompareTo(matchLineTypeName) == 0)
                {
                    //found
                    if (attrCondNames != null && attrCondNames.Length > 0)
                    {
                        // Condition names and values must pair up; otherwise nothing is found.
                        if (attrCondValues == null || attrCondNames.Length != attrCondValues.Length)
                        {
                            lineId = -1;
                            return null;
                        }

                        //check the attribute
                        bool isMatching = true;
                        for (int attrId = 0; attrId < attrCondNames.Length; attrId++)
                        {
                            // Convert.ToString turns null into an empty string, so a missing
                            // attribute matches an empty condition value.
                            if (String.Compare(Convert.ToString(fileLine.GetAttributeByName(attrCondNames[attrId])), Convert.ToString(attrCondValues[attrId]), StringComparison.OrdinalIgnoreCase) != 0)
                            {
                                isMatching = false;
                                break;
                            }
                        }

                        //all matches
                        if (isMatching)
                        {
                            lineId = currLine;
                            return fileLine;
                        }
                    }
                    else
                    {
                        lineId = currLine;
                        return fileLine;
                    }
                }
                else
                {
                    //allow other lines to be in between (yes or no?)
                    if (ignoreLineTypeNames == null || ignoreLineTypeNames.Length == 0)
                    {
                        lineId = -1;
                        return null;
                    }

                    bool isOmitted = false;
                    foreach (string omitLT in ignoreLineTypeNames)
                    {
                        if (fileLine.Type.Name.CompareTo(omitLT) == 0)
                        {
                            isOmitted = true;
                            break;
                        }
                    }
                    if (!isOmitted)
                    {
                        lineId = -1;
                        return null;
                    }

                }
            }

            lineId = -1;
            return null;
        }

        /// <summary>
        /// Returns metadata for coordinate lines that have a geometry: a two-character type code, a
        /// coordinate code and a source code. When the format's name is LTOP_ followed by the type
        /// code, the other two codes are read from the line's attributes; otherwise fixed defaults
        /// apply. Other lines, including Measure lines, and formats without a name get an empty
        /// LtopMetadata.
        /// </summary>
        public LtopMetadata GetMetadata(int lineId)
        {
            Geometry geomObj = this.GetGeometry(lineId);
            if (geomObj != null && _format.Name != null)
            {
                string type, code, precCode;
                switch (this._lines[lineId].Type.ContentType)
                {
                    case FileLineType.LineContentType.Coord3D:
                        type = "3D";
                        if (_format.Name.CompareTo("LTOP_3D") == 0)
                        {
                            code = (string)this.GetAttribute(lineId, "EllCode");
                            precCode = (string)this.GetAttribute(lineId, "SourceAlt");
                        }
                        else
                        {
                            code = "EF";
                            precCode = "GRS80";
                        }
                        return new LtopMetadata(geomObj, type, code, precCode);
                    case FileLineType.LineContentType.CoordED:
                        type = "ED";
                        if (_format.Name.CompareTo("LTOP_ED") == 0)
                        {
                            code = (string)this.GetAttribute(lineId, "EllCode");
                            precCode = (string)this.GetAttribute(lineId, "SourceAlt");
                        }
                        else
                        {
                            code = "EF";
                            precCode = "GRS80";
                        }
                        return new LtopMetadata(geomObj, type, code, precCode);
                    case FileLineType.LineContentType.CoordEL:
                        type = "EL";
                        if (_format.Name.CompareTo("LTOP_EL") == 0)
                        {
                            code = (string)this.GetAttribute(lineId, "EllCode");
                            precCode = (string)this.GetAttribute(lineId, "SourceAlt");
                        }
                        else
                        {
                            code = "EF";
                            precCode = "GRS80";
                        }
                        return new LtopMetadata(geomObj, type, code, precCode);
                    case FileLineType.LineContentType.CoordEM:
                        type = "EM";
                        if (_format.Name.CompareTo("LTOP_EM") == 0)
                        {
                            code = (string)this.GetAttribute(lineId, "EllCode");
                            precCode = (string)this.GetAttribute(lineId, "SourceAlt");
                        }
                        else
                        {
                            code = "EF";
                            precCode = "GRS80";
                        }
                        return new LtopMetadata(geomObj, type, code, precCode);
                    case FileLineType.LineContentType.CoordEN:
                        type = "EN";
                        if (_format.Name.CompareTo("LTOP_EN") == 0)
                        {
                            code = (string)this.GetAttribute(lineId, "EllCode");
                            precCode = (string)this.GetAttribute(lineId, "SourceAlt");
                        }
                        else
                        {
                            code = "EF";
                            precCode = "GRS80";
                        }
                        return new LtopMetadata(geomObj, type, code, precCode);
                    case FileLineType.LineContentType.CoordPE:
                        type = "PE";
                        if (_format.Name.CompareTo("LTOP_PE") == 0)
                        {
                            code = (string)this.GetAttribute(lineId, "CoordCode");
                            precCode = (string)this.GetAttribute(lineId, "SourceAlt");

                            //add projection zone
                            if (code != null && code.CompareTo("TM") == 0 && this.GetAttribute(lineId, "ProjZone") != null)
                            {
                                // A TM projection code gets the ProjZone value appended, so zone
                                // 32 makes TM32.
                                string zone = Convert.ToString(this.GetAttribute(lineId, "ProjZone"));
                                code += zone;
                            }
                        }
                        else
                        {
                            code = "";
                            precCode = "BESSEL";
                        }
                        return new LtopMetadata(geomObj, type, code, precCode);
                    case FileLineType.LineContentType.CoordPK:
                        type = "PK";
                        if (_format.Name.CompareTo("LTOP_PK") == 0)
                        {
                            code = (string)this.GetAttribute(lineId, "CoordCode");
                            precCode = (string)this.GetAttribute(lineId, "SourceAlt");

                            //add projection zone
                            if (code != null && code.CompareTo("TM") == 0 && this.GetAttribute(lineId, "ProjZone") != null)
                            {
                                string zone = Convert.ToString(this.GetAttribute(lineId, "ProjZone"));
                                code += zone;
                            }
                        }
                        else
                        {
                            code = "";
                            precCode = "";
                        }

                        return new LtopMetadata(geomObj, type, code, precCode);
                    default:
                        return new LtopMetadata();
                }
            }
            else return new LtopMetadata();
        }

        /// <summary>
        /// Inserts a new line of the named type at index previousLineId, before the line currently
        /// there: with 3, the new line becomes index 3 and the old one moves to 4. A value of -1
        /// also inserts at 0. Unknown types and too many values throw. A shorter value array is
        /// copied into a full-length array, leaving the trailing attributes null; a full-length
        /// array is passed to the FileLine as is.
        /// </summary>
        public void InsertLine(int previousLineId, string lineTypeName, object[] attrValues)
        {
            FileLineType lt = this._format.GetLineTypeByName(lineTypeName);
            if (lt == null)
            {
                throw new Exception("Unknown line type name (" + lineTypeName + ")");
            }
            if (attrValues.Length > lt.Attributes.Count)
            {
                throw new Exception("Too many attributes");
            }

            object[] arrAttrs = null;
            if (attrValues.Length < lt.Attributes.Count)
            {
                arrAttrs = new object[lt.Attributes.Count];
                for (int attrId = 0; attrId < attrValues.Length; attrId++)
                {
                    arrAttrs[attrId] = attrValues[attrId];
                }
            }
            else
            {
                arrAttrs = attrValues;
            }


            FileLine newln = new FileLine(ref lt, arrAttrs);

            if (previousLineId == -1) previousLineId = 0;
            this.Lines.Insert(previousLineId, newln);
        }

        /// <summary>
        /// Indices of all later lines drop by one.
        /// </summary>
        public void RemoveLine(int lineId)
        {
            this.Lines.RemoveAt(lineId);
        }

        /// <summary>
        /// Writes the first point of geomObj back into line lineId. Coordinate lines set E and N
        /// for 2D and 3D points and clear them otherwise; they set the height for 1D and 3D points
        /// and clear it otherwise, so applying a 2D point removes an existing height. LTOP_ME
        /// Measure lines update the Measure values of the Y line and of its X and height partners.
        /// Other lines are left unchanged.
        /// </summary>
        public void SetGeometry(int lineId, ref Geometry geomObj)
        {
            FileLine theLine = this._lines[lineId];
            switch (theLine.Type.ContentType)
            {
                //+++++ 1 +++++ get line for coordinates!
                case FileLineType.LineContentType.Coord3D:
                case FileLineType.LineContentType.CoordED:
                case FileLineType.LineContentType.CoordEL:
                case FileLineType.LineContentType.CoordEM:
                case FileLineType.LineContentType.CoordEN:
                case FileLineType.LineContentType.CoordPK:
                case FileLineType.LineContentType.CoordPE:

                    Point[] pt = geomObj.GetPoints();
                    double[] vals = pt[0].GetCoordinates();
                    Dimension dim = pt[0].GetDimension();

                    if (dim == Dimension.Position_2D || dim == Dimension.PositionAndHeight_3D)
                    {
                        theLine.SetAttributeByKey(KeyAttribute.CoordE_X_Lon, vals[0]);
                        theLine.SetAttributeByKey(KeyAttribute.CoordN_Y_Lat, vals[1]);
                    }
                    else
                    {
                        theLine.SetAttributeByKey(KeyAttribute.CoordE_X_Lon, null);
                        theLine.SetAttributeByKey(KeyAttribute.CoordN_Y_Lat, null);
                    }
                    if (dim == Dimension.Height_1D || dim == Dimension.PositionAndHeight_3D)
                    {
                        theLine.SetAttributeByKey(KeyAttribute.CoordH_Z, vals[2]);
                    }
                    else
                    {
                        theLine.SetAttributeByKey(KeyAttribute.CoordH_Z, null);
                    }
                    break;

                //+++++ 2 +++++ get line for type "Beobachtung"
                case FileLineType.LineContentType.Measure:
                    // Partners are located the same way as in GetGeometry. Without the X partner
                    // nothing is written, and any exception is ignored.
                    if (_format.Name.CompareTo("LTOP_ME") == 0)
                    {
                        //there is an optional inline connected polygon line to this simple artefplus line! 
                        //where the x and y coordinate of the measured point is stored additionally in other lines
                        pt = geomObj.GetPoints();
                        vals = pt[0].GetCoordinates();
                        dim = pt[0].GetDimension();

                        try
                        {
                            if (theLine.Type.Name.CompareTo("GnssObservation") == 0)
                            {
                                object lineIdAttr = theLine.GetAttributeByName("LineId");
                                if (lineIdAttr != null && lineIdAttr.ToString().ToUpperInvariant().CompareTo("LY") == 0)
                                {

                                    int obsLineIdY = lineId;
                                    int obsLineIdX = -1;
                                    int obsLineIdH = -1;

                                    FileLine obsLine = GetFollowingLine(lineId + 1, "GnssObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "LX" }, out obsLineIdX);
                                    if (obsLine != null && obsLineIdX > -1)
                                    {
                                        // Y goes into this line and X into its partner. The height
                                        // is written only if the height partner is also found.
                                        if (dim == Dimension.Position_2D || dim == Dimension.PositionAndHeight_3D)
                                        {
                                            this.SetAttribute(obsLineIdY, "Measure", vals[0]);
                                            this.SetAttribute(obsLineIdX, "Measure", vals[1]);
                                        }
                                        if (dim == Dimension.Height_1D || dim == Dimension.PositionAndHeight_3D)
                                        {
                                            FileLine obsLineH = GetFollowingLine(lineId + 2, "GnssObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "LH" }, out obsLineIdH);
                                            if (obsLineH != null && obsLineIdH > -1)
                                            {
                                                this.SetAttribute(obsLineIdH, "Measure", vals[2]);
                                            }
                                        }
                                    }

                                    return;
                                }
                            }
                            else if (theLine.Type.Name.CompareTo("TerrestrialObservation") == 0)
                            {
                                object lineIdAttr = theLine.GetAttributeByName("LineId");
                                if (lineIdAttr != null && lineIdAttr.ToString().ToUpperInvariant().CompareTo("YY") == 0)
                                {

                                    int obsLineIdY = lineId;
                                    int obsLineIdX = -1;
                                    int obsLineIdH = -1;

                                    FileLine obsLine = GetFollowingLine(lineId + 1, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "XX" }, out obsLineIdX);
                                    if (obsLine != null && obsLineIdX > -1)
                                    {
                                        if (dim == Dimension.Position_2D || dim == Dimension.PositionAndHeight_3D)
                                        {
                                            this.SetAttribute(obsLineIdY, "Measure", vals[0]);
                                            this.SetAttribute(obsLineIdX, "Measure", vals[1]);
                                        }
                                        if (dim == Dimension.Height_1D || dim == Dimension.PositionAndHeight_3D)
                                        {
                                            FileLine obsLineH = GetFollowingLine(lineId + 2, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "HH" }, out obsLineIdH);
                                            if (obsLineH != null && obsLineIdH > -1)
                                            {
                                                this.SetAttribute(obsLineIdH, "Measure", vals[2]);
                                            }
                                        }
                                    }

                                    return;
                                }
                                else if (lineIdAttr != null && lineIdAttr.ToString().ToUpperInvariant().CompareTo("EE") == 0)
                                {

                                    int obsLineIdY = lineId;
                                    int obsLineIdX = -1;
                                    int obsLineIdH = -1;

                                    FileLine obsLine = GetFollowingLine(lineId + 1, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "NN" }, out obsLineIdX);
                                    if (obsLine != null && obsLineIdX > -1)
                                    {
                                        if (dim == Dimension.Position_2D || dim == Dimension.PositionAndHeight_3D)
                                        {
                                            this.SetAttribute(obsLineIdY, "Measure", vals[0]);
                                            this.SetAttribute(obsLineIdX, "Measure", vals[1]);
                                        }
                                        if (dim == Dimension.Height_1D || dim == Dimension.PositionAndHeight_3D)
                                        {
                                            FileLine obsLineH = GetFollowingLine(lineId + 2, "TerrestrialObservation", new string[] { "comment" }, new string[] { "LineId" }, new string[] { "HH" }, out obsLineIdH);
                                            if (obsLineH != null && obsLineIdH > -1)
                                            {
                                                this.SetAttribute(obsLineIdH, "Measure", vals[2]);
                                            }
                                        }
                                    }

                                    return;
                                }
                            }

                        }
                        catch (Exception)
                        { }


                    }
                    break;

                //no attributes to set!
                default:
                    return;
            }
        }

        /// <summary>
        /// Returns drawing objects for line lineId, but only in coordinate and
        /// coordinate-difference files: a square point, plus a vector for difference files. Coord3D
        /// values pass through the reframe transformer from LV03_M to LV95, CoordEN from ETRF93_G
        /// to LV95, and CoordED, CoordEM and CoordEL from ETRF93_D to LV95. CoordPK and CoordPE are
        /// drawn as stored. Any failure simply leaves that object out.
        /// </summary>
        public DrawEntity[] GetDrawingEntites(int lineId)
        {
            List<DrawEntity> list = new List<DrawEntity>();

            FileLine fileLine = _lines[lineId];
            object ident = fileLine.GetAttributeByKey(KeyAttribute.Ident, false);
            object attrX = null;
            object attrY = null;
            object attrZ = null;
            double x = 0;
            double y = 0;
            double z = 0;

            if (
                this.Format.FileType == FileType.Coordinates || this.Format.FileType == FileType.CoordinateDifferences)
            {
                DrawPoint drawingPt = null;
                switch (fileLine.Type.ContentType)
                {
                    //+++++ 1 +++++ get line for coordinates!
                    case FileLineType.LineContentType.Coord3D:
                        try
                        {
                            attrX = fileLine.GetAttributeByKey(KeyAttribute.CoordE_X_Lon, true);
                            attrY = fileLine.GetAttributeByKey(KeyAttribute.CoordN_Y_Lat, true);
                            attrZ = fileLine.GetAttributeByKey(KeyAttribute.CoordH_Z, true);
                            if ((attrX != null && attrY != null) || attrZ != null)
                            {
                                x = Convert.ToDouble(attrX);
                                y = Convert.ToDouble(attrY);
                                z = Convert.ToDouble(attrZ);

                                dortavel.geodesy.geosuite.transformer.reframe.ReframeTransformer reframeTransformer
                                    = new geosuite.transformer.reframe.ReframeTransformer(
                                        new geosuite.transformer.reframe.ReframeSettings()
                                        {
                                            InputPlaFrame = geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.LV03_M,
                                            OutputPlaFrame = geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.LV95
                                        });
                                // Execute returns the transformed point through its out parameter,
                                // and its E, N and H become the drawn position.
                                Point pt2 = null;
                                ((Transformer)reframeTransformer).Execute(new Point(x, y, z), 0, true, out pt2);

                                drawingPt = new DrawPoint(lineId, Convert.ToString(ident), pt2.E, pt2.N, pt2.H, DrawPoint.PointSymbol.Square);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case FileLineType.LineContentType.CoordEN:
                    case FileLineType.LineContentType.CoordED:
                    case FileLineType.LineContentType.CoordEM:
                    case FileLineType.LineContentType.CoordEL:
                        try
                        {
                            attrX = fileLine.GetAttributeByKey(KeyAttribute.CoordE_X_Lon, true);
                            attrY = fileLine.GetAttributeByKey(KeyAttribute.CoordN_Y_Lat, true);
                            attrZ = fileLine.GetAttributeByKey(KeyAttribute.CoordH_Z, true);
                            if ((attrX != null && attrY != null) || attrZ != null)
                            {

                                x = Convert.ToDouble(attrX);
                                y = Convert.ToDouble(attrY);
                                z = Convert.ToDouble(attrZ);

                                dortavel.geodesy.geosuite.transformer.reframe.ReframeSettings rs = new geosuite.transformer.reframe.ReframeSettings();
                                if (fileLine.Type.ContentType == FileLineType.LineContentType.CoordEN)
                                    rs.InputPlaFrame = geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.ETRF93_G;
                                else
                                    rs.InputPlaFrame = geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.ETRF93_D;
                                
                                rs.OutputPlaFrame = geosuite.transformer.reframe.ReframeSettings.PlanimetricFrame.LV95;
                                geosuite.transformer.reframe.ReframeTransformer reframeTransformer = new geosuite.transformer.reframe.ReframeTransformer(rs);

                                Point pt2 = null;
                                ((Transformer)reframeTransformer).Execute(new Point(x, y, z), 0, true, out pt2);
                                rs = null;
                                drawingPt = new DrawPoint(lineId, Convert.ToString(ident), pt2.E, pt2.N, pt2.H, DrawPoint.PointSymbol.Square);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    case FileLineType.LineContentType.CoordPK:
                    case FileLineType.LineContentType.CoordPE:
                        try
                        {
                            attrX = fileLine.GetAttributeByKey(KeyAttribute.CoordE_X_Lon, true);
                            attrY = fileLine.GetAttributeByKey(KeyAttribute.CoordN_Y_Lat, true);
                            attrZ = fileLine.GetAttributeByKey(KeyAttribute.CoordH_Z, true);
                            if ((attrX != null && attrY != null) || attrZ != null)
                            {
                                x = Convert.ToDouble(attrX);
                                y = Convert.ToDouble(attrY);
                                z = Convert.ToDouble(attrZ);
                                drawingPt = new DrawPoint(lineId, Convert.ToString(ident), x, y, z, DrawPoint.PointSymbol.Square);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    //+++++ 2 +++++ get line for type "Beobachtung"
                    case FileLineType.LineContentType.Measure:
                    default:
                        break;
                }

                if (drawingPt != null)
                {
                    list.Add(drawingPt);

                    // The vector needs all three difference values; a value that fails conversion
                    // leaves only the point in the list.
                    if (this.Format.FileType == FileType.CoordinateDifferences)
                    {
                        DrawVector vec = null;
                        try
                        {
                            double diffX = Convert.ToDouble(fileLine.GetAttributeByKey(KeyAttribute.Diff_CoordE_X_Lon, true));
                            double diffY = Convert.ToDouble(fileLine.GetAttributeByKey(KeyAttribute.Diff_CoordN_Y_Lat, true));
                            double diffZ = Convert.ToDouble(fileLine.GetAttributeByKey(KeyAttribute.Diff_CoordH_Z, true));
                            vec = new DrawVector(lineId, null, x, y, z, diffX, diffY, diffZ);
                            list.Add(vec);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns the first drawing object whose runtime type is exactly geometryType, so a
        /// subclass instance does not match. Returns null when none matches.
        /// </summary>
        public DrawEntity GetDrawingEntity(Type geometryType, int lineId)
        {
            foreach (DrawEntity ent in this.GetDrawingEntites(lineId))
            {
                if (geometryType.Equals(ent.GetType()))
                {
                    return ent;
                }
            }
            return null;
        }

        public void WriteLine(ref StreamWriter sw, int lineId)
        {
            WriteLine(ref sw, lineId, this._lineTerminator);
        }

        /// <summary>
        /// Writes every string GetLine returns, each followed by the terminator, so a collapsed
        /// reference run is written back as all of its source lines.
        /// </summary>
        private void WriteLine(ref StreamWriter sw, int lineId, string lineTerminator)
        {
            string[] lineStr = GetLine(lineId);
            if (lineStr != null)
            {
                for (int i = 0; i < lineStr.Length; i++)
                {
                    sw.Write(lineStr[i] + lineTerminator);
                }
            }
        }
        #endregion

        /// <summary>
        /// Records, during WriteXml, that lines of one child line type nest under a given written
        /// node. The stored attribute name also names a wrapper element created below that node.
        /// </summary>
        private class LineAttributeAsLineType
        {
            private string _lineName;
            private string _attrName;
            private string _childLineType;
            private XmlNode _xmlParentNode;

            internal string FileLineName { get { return _lineName; } }
            internal string LineAttributeName { get { return _attrName; } }
            internal string ChildLineTypeName { get { return _childLineType; } }
            internal XmlNode XmlParentNode { get { return _xmlParentNode; } }

            internal LineAttributeAsLineType(string lineName, string attrName, string childLineType, ref XmlNode xmlParentNode)
            {
                _lineName = lineName;
                _attrName = attrName;
                _childLineType = childLineType;
                _xmlParentNode = xmlParentNode;
            }
        }
    }
}
