using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace dortavel.geodesy.parsers.ili
{
    public class ILITransformationRule
    {
        bool _readOnly;
        string _calcContext = "reframe";
        string _source = "";
        string _nameInput = "";
        string _nameOutput = "";
        string _fileInput = "";
        string _fileOutput = "";
        string _langId = "";
        string _xmlFile = "";
        public ILITransformationRule(string source, string nameInput, string nameOutput, 
            string fileInput, string fileOutput, string langId, bool readOnly, string xmlFile, string calcContext)
        {
            _calcContext = calcContext;
            _source = source;
            _nameInput = nameInput;
            _nameOutput = nameOutput;
            _fileInput = fileInput;
            _fileOutput = fileOutput;
            _langId = langId;
            _readOnly = readOnly;
            _xmlFile = xmlFile;
        }

        /// <summary>
        /// specify which calculation context the rule belongs to
        /// </summary>
        public string CalculationContext
        {
            get { return _calcContext; }
        }

        /// <summary>
        /// the source of the model
        /// </summary>
        public string Source
        {
            get { return _source; }
        }

        /// <summary>
        /// the name of the model to apply to input data from clipboard or file
        /// </summary>
        public string NameInput
        {
            get { return _nameInput; }
        }

        /// <summary>
        /// the name of the model to apply to output data
        /// </summary>
        public string NameOutput
        {
            get { return _nameOutput; }
        }

        /// <summary>
        /// the file, which provides the data for the data input, usually written into the 
        /// ITF file ...FILE BASKET "..." 
        /// </summary>
        public string FileInput
        {
            get { return _fileInput; }
        }

        /// <summary>
        /// the file, which the transformed data shall be written into
        /// </summary>
        public string FileOutput
        {
            get { return _fileOutput; }
        }

        /// <summary>
        /// the ID of the language the data file is in (usually added at the top of the ITF file ...LANGUAGE "..."
        /// </summary>
        public string LanguageId
        {
            get { return _langId; }
        }

        /// <summary>
        /// specifies whether the model is read-only and can therefore not be deleted without using Delete All button
        /// </summary>
        public bool Readonly
        {
            get { return _readOnly; }
        }

        /// <summary>
        /// specifies the name of the definition file (model file)
        /// </summary>
        public string DefinitionFile
        {
            get { return _xmlFile; }
        }

        /// <summary>
        /// list of existing rule files
        /// </summary>
        static string rulesFileDefault = 
            String.Concat(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                          Path.DirectorySeparatorChar.ToString(),
                          "dortavel",
                          Path.DirectorySeparatorChar.ToString(),
                          "GeoSuite",
                          Path.DirectorySeparatorChar.ToString(),
                          "Transformers",
                          Path.DirectorySeparatorChar.ToString(),
                          "ilimodelnames.xml");


        static string rulesFileLocal =
            String.Concat(dortavel.geodesy.geosuite.transformer.Properties.Settings.Default.DirSettings,
                          Path.DirectorySeparatorChar.ToString(),
                          "ilimodelnames.xml");
        /// <summary>
        /// initialize file paths for model files (xml-files)
        /// </summary>
        /// <param name="xmlFilePath">path to existing model definition file or files, 
        ///                           first filepath shall point to existing XML file,
        ///                           optionally second file path may point to a local file
        ///                           (not globally used to allow for multi-user environment,
        ///                           but locally administered by the user)
        /// </param>
        public static void SetRulesFilePath(string[] xmlFilePath)
        {
            // A null or empty array leaves both paths unchanged; with a single path the local file
            // is made the same as the default file.
            if (xmlFilePath != null && xmlFilePath.Length > 0)
            {
                rulesFileDefault = xmlFilePath[0];
                if (xmlFilePath.Length > 1)
                {
                    rulesFileLocal = xmlFilePath[1];
                }
                else
                {
                    rulesFileLocal = xmlFilePath[0];
                }
            }
        }

        /// <summary>
        /// read rules from local file and default file
        /// </summary>
        /// <returns>list of existing rules for all calculation contexts</returns>
        public static ILITransformationRule[] GetModelRules(string calcContext)
        {
            // read and merge rules from default and local rule file
            List<ILITransformationRule> ret = new System.Collections.Generic.List<ILITransformationRule>();
            // Default rules come first, then local ones; when both paths are the same file every
            // rule is returned twice.
            ret.AddRange(GetModelRulesFromFile(rulesFileDefault, calcContext));
            ret.AddRange(GetModelRulesFromFile(rulesFileLocal, calcContext));
            return ret.ToArray();
        }

        /// <summary>
        /// returns the rules given by nameInput and nameOutput (may include both directions of the given rule)
        /// </summary>
        /// <param name="namesToFind">the model to be found</param>
        /// <param name="xmlFile">the file where the matching models shall be found in</param>
        /// <param name="calcContext">the calculation context they are valid for</param>
        /// <returns>models with given name found in given file as the given calculation context</returns>
        public static ILITransformationRule[] GetModelRules(string[] namesToFind, string xmlFile, string calcContext)
        {
            List<ILITransformationRule> ret = new System.Collections.Generic.List<ILITransformationRule>();
            if (!File.Exists(xmlFile))
            {
                return ret.ToArray();
            }
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFile);
                XmlNodeList l = xmlDoc.GetElementsByTagName("dortavel");
                // The rule file must have exactly one dortavel element whose first children run
                // geodesy, software, interlis, models; any other layout yields an empty result,
                // and a first child that is whitespace or a comment also fails this check.
                if (l.Count == 1
                    && l[0].Name == "dortavel"
                    && l[0].ChildNodes[0].Name == "geodesy"
                    && l[0].ChildNodes[0].ChildNodes[0].Name == "software"
                    && l[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name == "interlis"
                    && l[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name == "models")
                {
                    foreach (XmlNode n in xmlDoc.GetElementsByTagName("model"))
                    {
                        string source = "";
                        string nameInput = "";
                        string nameOutput = "";
                        string fileInput = "";
                        string fileOutput = "";
                        string langId = "de";
                        bool readOnly = false;
                        string tmpCalcContext = "reframe";
                        // The calculation context is taken from the name attribute of the software
                        // element three levels up; if that attribute is missing the lookup throws
                        // and the default "reframe" stays in force.
                        try { tmpCalcContext = n.ParentNode.ParentNode.ParentNode.Attributes["name"].InnerText; }
                        catch (Exception) { }
                        // A null context matches every requested context; otherwise the comparison
                        // ignores case, so "REFRAME" and "reframe" select the same models.
                        if (tmpCalcContext == null || tmpCalcContext.ToLowerInvariant().CompareTo(calcContext.ToLowerInvariant()) == 0)
                        {
                            foreach (XmlNode n2 in n.ChildNodes)
                            {
                                if (n2.Name == "source")
                                {
                                    source = n2.InnerText;
                                }
                                else if (n2.Name == "name")
                                {
                                    // Both the "lv03"/"lv95" and the "input"/"output" spellings of
                                    // the frame attribute are accepted, so files written for
                                    // either context read the same way; a name element without a
                                    // frame attribute throws and empties the whole result.
                                    if (n2.Attributes["frame"].InnerText == "lv03" || n2.Attributes["frame"].InnerText == "input")
                                    {
                                        nameInput = n2.InnerText;
                                    }
                                    else if (n2.Attributes["frame"].InnerText == "lv95" || n2.Attributes["frame"].InnerText == "output")
                                    {
                                        nameOutput = n2.InnerText;
                                    }
                                }
                                else if (n2.Name == "file")
                                {
                                    if (n2.Attributes["frame"].InnerText == "lv03" || n2.Attributes["frame"].InnerText == "input")
                                    {
                                        // Relative file paths are resolved against the folder of
                                        // the rule file, e.g. "data\a.itf" in
                                        // "C:\cfg\ilimodelnames.xml" becomes "C:\cfg\data\a.itf";
                                        // empty and rooted paths are kept unchanged.
                                        if (n2.InnerText != "" && 
                                            !Path.IsPathRooted(n2.InnerText))
                                        {
                                            fileInput = Path.Combine(Path.GetDirectoryName(xmlFile), n2.InnerText);
                                        }
                                        else
                                        {
                                            fileInput = n2.InnerText;
                                        }
                                    }
                                    else if (n2.Attributes["frame"].InnerText == "lv95" || n2.Attributes["frame"].InnerText == "output")
                                    {
                                        if (n2.InnerText != "" && !Path.IsPathRooted(n2.InnerText))
                                        {
                                            fileOutput = Path.Combine(Path.GetDirectoryName(xmlFile), n2.InnerText);
                                        }
                                        else
                                        {
                                            fileOutput = n2.InnerText;
                                        }
                                    }
                                }
                                else if (n2.Name == "langId")
                                {
                                    langId = n2.InnerText;
                                }
                            }
                            // A model is added once per matching name, so a model whose input and
                            // output names both equal one searched name, or that matches two
                            // searched names, appears more than once.
                            foreach (string nameToFind in namesToFind)
                            {
                                if (nameInput.CompareTo(nameToFind) == 0
                                    || nameOutput.CompareTo(nameToFind) == 0)
                                {
                                    // readOnly is never read from the file here, so every rule
                                    // returned by this overload reports Readonly as false.
                                    ret.Add(new ILITransformationRule(source, nameInput, nameOutput,
                                        fileInput, fileOutput, langId, readOnly, xmlFile, tmpCalcContext));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret.ToArray();
        }

        /// <summary>
        /// try gather defined model rules from given xml file path
        /// </summary>
        /// <param name="xmlFile">the absolute path of the xml file with existing rules</param>
        /// <returns>empty list or list containing existing rules</returns>
        private static List<ILITransformationRule> GetModelRulesFromFile(string xmlFile, string calcContext)
        {
            List<ILITransformationRule> ret = new List<ILITransformationRule>();
            if (xmlFile == null || xmlFile == "" || !File.Exists(xmlFile))
            {
                return ret;
            }
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFile);
                XmlNodeList l = xmlDoc.GetElementsByTagName("dortavel");
                // Unlike the name-based lookup, this check stops at the interlis element and does
                // not require models beneath it.
                if (l.Count == 1
                    && l[0].Name == "dortavel"
                    && l[0].ChildNodes[0].Name == "geodesy"
                    && l[0].ChildNodes[0].ChildNodes[0].Name == "software"
                    && l[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name == "interlis")
                {
                    // These values are declared outside the model loop and only readOnly is reset,
                    // so a model lacking an element inherits that value from the previous model in
                    // the file.
                    string source = "";
                    string nameInput = "";
                    string nameOutput = "";
                    string fileInput = "";
                    string fileOutput = "";
                    string langId = "de";
                    bool readOnly = false;
                    foreach (XmlNode n in xmlDoc.GetElementsByTagName("model"))
                    {
                        // The readonly attribute counts as set only for the text "true" in any
                        // case; every other value leaves the rule editable.
                        readOnly = false;
                        if (n.Attributes.GetNamedItem("readonly") != null) {
                            readOnly = n.Attributes["readonly"].InnerText.ToLowerInvariant() == "true";
                        }
                        string tmpCalcContext = "reframe";
                        try { tmpCalcContext = n.ParentNode.ParentNode.ParentNode.Attributes["name"].InnerText; }
                        catch (Exception) { }
                        if (tmpCalcContext == null || tmpCalcContext.ToLowerInvariant().CompareTo(calcContext.ToLowerInvariant()) == 0)
                        {
                            foreach (XmlNode n2 in n.ChildNodes)
                            {
                                if (n2.Name == "source")
                                {
                                    source = n2.InnerText;
                                }
                                else if (n2.Name == "name")
                                {
                                    if (n2.Attributes["frame"].InnerText == "lv03" || n2.Attributes["frame"].InnerText == "input")
                                    {
                                        nameInput = n2.InnerText;
                                    }
                                    else if (n2.Attributes["frame"].InnerText == "lv95" || n2.Attributes["frame"].InnerText == "output")
                                    {
                                        nameOutput = n2.InnerText;
                                    }
                                }
                                else if (n2.Name == "file")
                                {
                                    if (n2.Attributes["frame"].InnerText == "lv03" || n2.Attributes["frame"].InnerText == "input")
                                    {
                                        if (n2.InnerText != "" && !Path.IsPathRooted(n2.InnerText))
                                        {
                                            fileInput = Path.Combine(Path.GetDirectoryName(xmlFile), n2.InnerText);
                                        }
                                        else
                                        {
                                            fileInput = n2.InnerText;
                                        }
                                    }
                                    else if (n2.Attributes["frame"].InnerText == "lv95" || n2.Attributes["frame"].InnerText == "output")
                                    {
                                        if (n2.InnerText != "" && !Path.IsPathRooted(n2.InnerText))
                                        {
                                            fileOutput = Path.Combine(Path.GetDirectoryName(xmlFile), n2.InnerText);
                                        }
                                        else
                                        {
                                            fileOutput = n2.InnerText;
                                        }
                                    }
                                }
                                else if (n2.Name == "langId")
                                {
                                    langId = n2.InnerText;
                                }
                            }
                            // DefinitionFile records the file the rule came from, which
                            // AddModelRule later writes back into.
                            ret.Add(new ILITransformationRule(source, nameInput, nameOutput,
                                fileInput,fileOutput, langId, readOnly, xmlFile, tmpCalcContext));
                        }
                    }
                }
            }
            catch (Exception) { }
            return ret;
        }

        /// <summary>
        /// create rule file if it does not exist (try creating the folder first if it does not exist)
        /// </summary>
        /// <param name="xmlFile">the path of the rule file to create</param>
        /// <returns>false, if errors encountered</returns>
        private static bool CreateModelRulesFile(string xmlFile)
        {
            try
            {
                //Manufacture XmlDocument object 'xmlDoc'...
                XmlDocument xmlDoc = new XmlDocument();
                //'XmlDeclaration' Object is for printing xml declaration data at top head line..
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", ""));
                //Insert root items to 'xmlDoc' Document...
                XmlNode xmlNode = xmlDoc.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "dortavel", null))
                    .AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "geodesy", null))
                    .AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "software", null));
                // A new file always starts with a single "reframe" context; other contexts are
                // added by AddModelRule when first needed.
                XmlAttribute xmlAtt = xmlDoc.CreateAttribute("name");
                xmlAtt.Value = "reframe";
                xmlNode.Attributes.Append(xmlAtt);
                xmlNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "interlis", null))
                    .AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "models", null));
                xmlDoc.Save(xmlFile);
                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// add model rule by inserting XML node if model rule does not exist yet
        /// </summary>
        /// <param name="rule">the rule to be added</param>
        /// <param name="replace">if false, errors out when model rule exists for another file name
        ///      and the user shall be asked about conflicts by the caller.
        ///      if true, simply replaces the existing rule with this rule</param>
        public static bool AddModelRule(ILITransformationRule rule, bool replace)
        {
            // The loop only repeats after an empty rule file has been deleted, so the next pass
            // recreates it; any other error makes the method give up and return false.
            while (true)
            {
                // CreateModelRulesFile is called only for a missing file, and a failure there ends
                // the method with false.
                if (!File.Exists(rule.DefinitionFile) && !CreateModelRulesFile(rule.DefinitionFile))
                {
                    return false;
                }
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(rule.DefinitionFile);
                    XmlNodeList l = xmlDoc.GetElementsByTagName("dortavel");
                    if (l.Count == 1
                        && l[0].Name == "dortavel"
                        && l[0].ChildNodes[0].Name == "geodesy"
                        && l[0].ChildNodes[0].ChildNodes[0].Name == "software"
                        && l[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name == "interlis"
                        && l[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name == "models")
                    {
                        // remove possible old rule for given name pair
                        if (replace)
                        {
                            foreach (XmlNode n in xmlDoc.GetElementsByTagName("model"))
                            {
                                string nameInput = "";
                                string nameOutput = "";
                                bool readOnly = false;

                                if (n.Attributes.GetNamedItem("readonly") != null)
                                {
                                    readOnly = n.Attributes["readonly"].InnerText.ToLowerInvariant() == "true";
                                }
                                string tmpCalcContext = "reframe";
                                try { tmpCalcContext = n.ParentNode.ParentNode.ParentNode.Attributes["name"].InnerText; }
                                catch (Exception) { }
                                // When replacing, only editable models in the rule's context are
                                // considered, and only the first with the same input and output
                                // names is removed.
                                if (tmpCalcContext == null || tmpCalcContext.ToLowerInvariant().CompareTo(rule.CalculationContext.ToLowerInvariant()) == 0)
                                {
                                    foreach (XmlNode n2 in n.ChildNodes)
                                    {
                                        if (n2.Name == "name")
                                        {
                                            // Both the "lv03"/"lv95" and the "input"/"output"
                                            // frames are read here, as in the readers.
                                            if (n2.Attributes["frame"].InnerText == "lv03" || n2.Attributes["frame"].InnerText == "input")
                                            {
                                                nameInput = n2.InnerText;
                                            }
                                            else if (n2.Attributes["frame"].InnerText == "lv95" || n2.Attributes["frame"].InnerText == "output")
                                            {
                                                nameOutput = n2.InnerText;
                                            }
                                        }
                                    }
                                    if (nameInput.CompareTo(rule.NameInput) == 0
                                        && nameOutput.CompareTo(rule.NameOutput) == 0
                                        && !readOnly)
                                    {
                                        n.ParentNode.RemoveChild(n);
                                        // Breaking right after the removal keeps the live node
                                        // list from being walked after it changed.
                                        break;
                                    }
                                }
                            }
                        }

                        // if inputFilePath is absolute, write the path as absolute path
                        //                   is relative, write the path as relative path
                        //                           starting with the path of the config file

                        string relInFile = rule.FileInput;
                        // A rooted path inside the rule file's folder is stored relative to it,
                        // e.g. "C:\cfg\data\a.itf" with the file in "C:\cfg" is written as
                        // "data\a.itf"; the prefix test ignores case.
                        if (Path.IsPathRooted(relInFile)
                            && relInFile.ToLowerInvariant().StartsWith(Path.GetDirectoryName(rule.DefinitionFile).ToLowerInvariant()))
                        {
                            // cut off absolute path part that is identical with folder of definitions file
                            relInFile = relInFile.Substring(Path.GetDirectoryName(rule.DefinitionFile).Length).TrimStart(new char[]{Path.DirectorySeparatorChar});
                        }
                        string relOutFile = rule.FileOutput;
                        if (Path.IsPathRooted(relOutFile)
                            && relOutFile.ToLowerInvariant().StartsWith(Path.GetDirectoryName(rule.DefinitionFile).ToLowerInvariant()))
                        {
                            // cut off absolute path part that is identical with folder of definitions file
                            relOutFile = relOutFile.Substring(Path.GetDirectoryName(rule.DefinitionFile).Length).TrimStart(new char[] { Path.DirectorySeparatorChar });
                        }
                     
                        // do not replace node but insert new node
                        XmlNode xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "model", null);
                        XmlNode xmlSubNode = null;
                        XmlAttribute xmlSubAtt = null;

                        xmlSubNode = xmlDoc.CreateNode(XmlNodeType.Element, "source", null);
                        xmlSubNode.InnerText = rule.Source;
                        xmlNode.AppendChild(xmlSubNode);

                        xmlSubNode = xmlDoc.CreateNode(XmlNodeType.Element, "name", null);
                        xmlSubNode.InnerText = rule.NameInput;
                        xmlSubAtt = xmlDoc.CreateAttribute("frame");
                        // The "reframe" context writes the "lv03"/"lv95" frames and every other
                        // context writes "input"/"output", matching what the readers accept.
                        if (rule.CalculationContext.ToUpper().CompareTo("REFRAME") == 0)
                        {
                            xmlSubAtt.Value = "lv03";
                        }
                        else
                        {
                            xmlSubAtt.Value = "input";
                        }
                        xmlSubNode.Attributes.Append(xmlSubAtt);
                        xmlNode.AppendChild(xmlSubNode);

                        xmlSubNode = xmlDoc.CreateNode(XmlNodeType.Element, "name", null);
                        xmlSubNode.InnerText = rule.NameOutput;
                        xmlSubAtt = xmlDoc.CreateAttribute("frame");
                        if (rule.CalculationContext.ToUpper().CompareTo("REFRAME") == 0)
                        {
                            xmlSubAtt.Value = "lv95";
                        }
                        else
                        {
                            xmlSubAtt.Value = "output";
                        }
                        xmlSubNode.Attributes.Append(xmlSubAtt);
                        xmlNode.AppendChild(xmlSubNode);

                        xmlSubNode = xmlDoc.CreateNode(XmlNodeType.Element, "file", null);
                        xmlSubNode.InnerText = relInFile;
                        xmlSubAtt = xmlDoc.CreateAttribute("frame");
                        if (rule.CalculationContext.ToUpper().CompareTo("REFRAME") == 0)
                        {
                            xmlSubAtt.Value = "lv03";
                        }
                        else
                        {
                            xmlSubAtt.Value = "input";
                        }
                        xmlSubNode.Attributes.Append(xmlSubAtt);
                        xmlNode.AppendChild(xmlSubNode);

                        xmlSubNode = xmlDoc.CreateNode(XmlNodeType.Element, "file", null);
                        xmlSubNode.InnerText = relOutFile;
                        xmlSubAtt = xmlDoc.CreateAttribute("frame");
                        if (rule.CalculationContext.ToUpper().CompareTo("REFRAME") == 0)
                        {
                            xmlSubAtt.Value = "lv95";
                        }
                        else
                        {
                            xmlSubAtt.Value = "output";
                        }
                        xmlSubNode.Attributes.Append(xmlSubAtt);
                        xmlNode.AppendChild(xmlSubNode);


                        xmlSubNode = xmlDoc.CreateNode(XmlNodeType.Element, "langId", null);
                        xmlSubNode.InnerText = rule.LanguageId;
                        xmlNode.AppendChild(xmlSubNode);

                        // insert given node into list of models, if list exists
                        XmlNodeList modelsNodes = xmlDoc.GetElementsByTagName("models");
                        for (int i = 0; i < modelsNodes.Count; i++)
                        {
                            // The model goes into the first models list whose software element
                            // carries the rule's context name, compared without case.
                            if (modelsNodes[i].ParentNode.ParentNode.Attributes["name"].InnerText.ToLower().CompareTo(rule.CalculationContext.ToLower()) == 0)
                            {
                                modelsNodes[i].AppendChild(xmlNode);
                                xmlDoc.Save(rule.DefinitionFile);
                                return true;
                            }
                        }
                        // otherwise insert new item for appropriate context ...
                        XmlNode softwareNode = modelsNodes[0].ParentNode.ParentNode.ParentNode.AppendChild(
                                        xmlDoc.CreateNode(XmlNodeType.Element, "software", null));
                        xmlSubAtt = xmlDoc.CreateAttribute("name");
                        xmlSubAtt.Value = rule.CalculationContext.ToLower();
                        softwareNode.Attributes.Append(xmlSubAtt);

                        softwareNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "interlis", null))
                            .AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "models", null)).AppendChild(xmlNode);

                        xmlDoc.Save(rule.DefinitionFile);
                        return true;
                    }
                    // not the right format
                    throw new Exception();
                }
                catch (Exception)
                {
                    // Only an empty rule file is deleted and created again; any other error ends
                    // the method with false and keeps the rules already stored in the file.
                    try { if (new FileInfo(rule.DefinitionFile).Length == 0) { File.Delete(rule.DefinitionFile); continue; } } // do it again
                    catch (Exception) { }
                    break;
                }
            }
            return false;
        }



        /// <summary>
        /// delete the existing model rule with given name from XML file
        /// </summary>
        /// <param name="deleteNameInput">the name of the input coordinate frame side of the model</param>
        /// <param name="deleteNameOutput">the name of the output coordinate frame side of the model</param>
        /// <param name="xmlFile">the path to the XML file with the existing models (it is saved after deletion)</param>
        public static bool DeleteModelRule(string deleteNameInput, string deleteNameOutput, string xmlFile, string calcContext, bool ignoreReadonly)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlFile);
                XmlNodeList l = xmlDoc.GetElementsByTagName("dortavel");
                if (l.Count == 1
                    && l[0].Name == "dortavel"
                    && l[0].ChildNodes[0].Name == "geodesy"
                    && l[0].ChildNodes[0].ChildNodes[0].Name == "software"
                    && l[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name == "interlis"
                    && l[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].Name == "models")
                {
                    foreach (XmlNode n in xmlDoc.GetElementsByTagName("model"))
                    {
                        string nameInput = "";
                        string nameOutput = "";
                        bool readOnly = false;
                        if (n.Attributes.GetNamedItem("readonly") != null)
                        {
                            readOnly = n.Attributes["readonly"].InnerText.ToLowerInvariant() == "true";
                        }
                        // Deletion, unlike reading, needs the name attribute on the software
                        // element; models without it are never deleted.
                        if (n.ParentNode.ParentNode.ParentNode.Attributes.GetNamedItem("name") != null
                            && n.ParentNode.ParentNode.ParentNode.Attributes["name"].InnerText.ToLower().CompareTo(calcContext.ToLower()) == 0)
                        {
                            foreach (XmlNode n2 in n.ChildNodes)
                            {
                                if (n2.Name == "name")
                                {
                                    // The "transint" context is read with the "input"/"output"
                                    // frames and every other context with "lv03"/"lv95".
                                    if (calcContext.ToLower().CompareTo("transint") == 0)
                                    {
                                        if (n2.Attributes["frame"].InnerText == "input")
                                        {
                                            nameInput = n2.InnerText;
                                        }
                                        else if (n2.Attributes["frame"].InnerText == "output")
                                        {
                                            nameOutput = n2.InnerText;
                                        }
                                    }
                                    else if (n2.Attributes["frame"].InnerText == "lv03")
                                    {
                                        nameInput = n2.InnerText;
                                    }
                                    else if (n2.Attributes["frame"].InnerText == "lv95")
                                    {
                                        nameOutput = n2.InnerText;
                                    }
                                }
                                // The names are compared after every child element, so a match
                                // needs the input name to come before the output name or both to
                                // be set by the time the last name is read; a read-only model is
                                // kept unless ignoreReadonly is set.
                                if (nameInput.CompareTo(deleteNameInput) == 0
                                    && nameOutput.CompareTo(deleteNameOutput) == 0
                                    && 
                                    (!readOnly || ignoreReadonly )
                                    )
                                {
                                    // delete node and update XML file
                                    n.ParentNode.RemoveChild(n);
                                    // The file is saved straight after removing the first match,
                                    // so at most one model is deleted per call.
                                    xmlDoc.Save(xmlFile);
                                    return true;
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // False covers a missing or unreadable file, a wrong layout, no match and a read-only
            // match alike.
            return false;
        }

    }
}
