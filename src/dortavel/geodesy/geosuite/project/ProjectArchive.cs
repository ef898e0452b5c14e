/*
 * Keeps a project's file references, calculations, editor windows, history and warning lists in
 * memory, backed by one ZIP archive at _zipfile. Opening an existing archive extracts its
 * project.xml entry to a scratch file beside the archive, walks the
 * dortavel/geodesy/software/geodedit/project element chain to fill the lists, then deserializes
 * the history.dat and warnings.dat entries. Save rebuilds that XML from the in-memory state,
 * writes it to the same scratch path and hands it to SaveZip on a new thread, which recreates the
 * archive from the XML plus every referenced file. Migrate instead writes the state into a folder
 * tree with input and calc subfolders and a .gsp project file. The ExtractZip and ExtractZipTo
 * overloads read single entries back out, both while loading and when SaveZip needs a copy of a
 * file that has vanished from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using System.Text;
using System.Windows.Forms;

using dortavel.geodesy.log;
using dortavel.geodesy.drawing;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.fileprocessor.fileObject;
using dortavel.geodesy.geosuite.fileprocessor.fileReference;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using Serialization = dortavel.geodesy.geosuite.transformer.Serialization;

namespace dortavel.geodesy.geosuite.project
{
    /// <summary>
    /// ProjectArchive
    /// </summary>
    /// 
    internal class ProjectArchive
    {
        /// <summary>
        /// Project path as opened or set through SetFilename; it stays null for a project that was
        /// never saved, and Close uses that null to decide whether the archive is a temporary file
        /// it should delete.
        /// </summary>
        private string _filename;
        /// <summary>
        /// Path of the archive that is read and rewritten; "_zipfile + .xml" is the scratch path
        /// for the project XML, shared by ReadProjectFile, Save and Close.
        /// </summary>
        private string _zipfile;
        /// <summary>
        /// Build version read from properties/version; a project opened from a file keeps "0.0.0"
        /// when that element is absent.
        /// </summary>
        private string _version;
        private DateTime _lastChange;
        /// <summary>
        /// The list properties below hand out these live lists, so changes a caller makes through
        /// them are what Save and SaveZip later write.
        /// </summary>
        private List<File> _files = new List<File>();
        private List<Calculation> _calculations = new List<Calculation>();
        private List<ProjectWindow> _windows = new List<ProjectWindow>();
        private List<HistoryWindow.HistoryOperation> _historyOperations = new List<HistoryWindow.HistoryOperation>();
        private List<WarningMessage> _warningMessages = new List<WarningMessage>();
        /// <summary>
        /// Set only by Save, from its drawingSettings argument; SaveZip and Migrate write a
        /// drawing.dat entry or file only while it is non-null.
        /// </summary>
        private DisplaySettings _drawing;

        internal string Filename { get { return _filename; } }
        internal string Version { get { return _version; } }
        internal DateTime LastChange { get { return _lastChange; } }
        internal List<File> Files { get { return _files; } }
        internal List<Calculation> Calculations { get { return _calculations; } }
        internal List<ProjectWindow> Windows { get { return _windows; } }
        internal List<HistoryWindow.HistoryOperation> HistoryOperations { get { return _historyOperations; } }
        internal List<WarningMessage> WarningMessages { get { return _warningMessages; } }
        
        /// <summary>
        /// Controls extraction onto an existing non-empty target: Replace always overwrites,
        /// NoReplace keeps the target, ReplaceIfNewest overwrites only when the archive entry's
        /// date is later than the target's last write time.
        /// </summary>
        internal enum ExtractMode
        {
            Replace, NoReplace, ReplaceIfNewest
        }

        /// <summary>
        /// Immutable description of one editor window from the project XML windows section;
        /// ReadProjectFile creates these and Migrate writes them back out with remapped file paths.
        /// </summary>
        internal struct ProjectWindow
        {
            private string _handle;
            private string _file;
            private string _template;
            private Boolean _readonly;
            private Boolean _active;

            internal ProjectWindow(string handle, string file, string template, Boolean readOnly, Boolean active)
            {
                _handle = handle;
                _file = file;
                _template = template;
                _readonly = readOnly;
                _active = active;
            }

            internal string Handle { get { return _handle; } }
            internal string Filename { get { return _file; } }
            internal string FormatTemplate { get { return _template; } }
            internal Boolean ReadOnly { get { return _readonly; } }
            internal Boolean Active { get { return _active; } }
        }

        /// <summary>
        /// Open an empty ProjectArchive in "new" mode
        /// </summary>
        internal ProjectArchive()
        {
            _filename = null;
            // A new project gets a temporary archive path, so Save can write an archive before any
            // real filename exists.
            _zipfile = Program.GetTempFile();
            _version = Program.GetBuildVersion();
            _lastChange = DateTime.Now;
        }

        /// <summary>
        /// Open a ProjectArchive with the specified ZIP file
        /// </summary>
        /// <param name="filename"></param>
        internal ProjectArchive(string filename)
        {
            // An opened project reads from and writes to the same path it was opened from.
            _filename = filename;
            _zipfile = filename;
            _version = "0.0.0";
            _lastChange = DateTime.Now;
            // Parsing runs inside the constructor, so a damaged or unreadable archive makes
            // construction itself throw an IOException or ProjectReadingException.
            ReadProjectFile();
        }

        /// <summary>
        /// Analyzes the project XML file and extract its properties
        /// </summary>
        private void ReadProjectFile()
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, loading the XML fetches no external DTDs or entities.
                xDoc.XmlResolver = null;
                // The two-argument ExtractZip uses Replace mode and lets exceptions from opening
                // the archive escape, so a missing or locked archive surfaces here through the
                // IOException catch below.
                ExtractZip("project.xml", _zipfile + ".xml");
                xDoc.Load(_zipfile + ".xml");
                // Each level takes only the first child node and checks its name; if any name
                // differs, the whole project section is skipped without an error and only history
                // and warnings are loaded.
                XmlNode dortavelNode = xDoc.ChildNodes[0];
                if (dortavelNode.Name == "dortavel")
                {
                    dortavelNode = dortavelNode.ChildNodes[0];
                    if (dortavelNode.Name == "geodesy")
                    {
                        dortavelNode = dortavelNode.ChildNodes[0];
                        if (dortavelNode.Name == "software")
                        {
                            dortavelNode = dortavelNode.ChildNodes[0];
                            if (dortavelNode.Name == "geodedit")
                            {
                                XmlNode nodeProject = dortavelNode.ChildNodes[0];
                                if (nodeProject.Name == "project")
                                {
                                    // descendant:: matches at any depth below project, so exactly
                                    // one properties element must exist anywhere beneath it; zero
                                    // or several throw, and the catch below turns that into a
                                    // ProjectReadingException.
                                    XmlNodeList ldata = nodeProject.SelectNodes("descendant::properties");
                                    if (ldata.Count == 1)
                                    {
                                        foreach (XmlNode ln in ldata.Item(0).ChildNodes)
                                        {
                                            switch (ln.Name)
                                            {
                                                case "version":
                                                    _version = ln.InnerText;
                                                    break;
                                                case "lastChange":
                                                    // lastChange holds DateTime.Ticks as a decimal
                                                    // string, as Save and Migrate write it; text that is
                                                    // not a number makes long.Parse throw and the load
                                                    // fail.
                                                    _lastChange = new DateTime(long.Parse(ln.InnerText));
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception();
                                    }
                                    //
                                    // files search
                                    //
                                    XmlNodeList lfile = nodeProject.SelectNodes("descendant::files");
                                    // Unlike windows, the files and calculations sections are
                                    // mandatory: exactly one of each must be present.
                                    if (lfile.Count == 1)
                                    {
                                        lfile = lfile.Item(0).SelectNodes("descendant::file");
                                        foreach (XmlNode ln in lfile)
                                        {
                                            string lpath = null;
                                            string lorig = null;
                                            string ltemplate = null;
                                            // A file element without a type child keeps the enum
                                            // value 0.
                                            FileType ltype = 0;
                                            foreach (XmlNode ln2 in ln.ChildNodes)
                                            {
                                                switch (ln2.Name)
                                                {
                                                    case "path": 
                                                        lpath = ln2.InnerText;
                                                        break;
                                                    case "original":
                                                        lorig = ln2.InnerText;
                                                        break;
                                                    case "template":
                                                        string templatePath = ln2.InnerText;
                                                        // Templates are stored relative to the templates
                                                        // folder; AbsolutePath rebuilds only values that
                                                        // start with "..\", and any other text is kept as it
                                                        // is.
                                                        ltemplate = AbsolutePath(templatePath, Templates.GetTemplatesDir() + Path.DirectorySeparatorChar);
                                                        break;
                                                    case "type":
                                                        // The stored integer is cast straight to FileType,
                                                        // so an unknown number becomes an undeclared enum
                                                        // value rather than an error.
                                                        ltype = (FileType) int.Parse(ln2.InnerText);
                                                        break;
                                                }
                                            }
                                            // Missing path, original or template children reach
                                            // the File constructor as null.
                                            File lfileObj = new File(lpath, lorig, ltemplate, ltype);
                                            _files.Add(lfileObj);
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception();
                                    }
                                    //
                                    // calculations search
                                    //
                                    XmlNodeList lcalc = nodeProject.SelectNodes("descendant::calculations");
                                    if (lcalc.Count == 1)
                                    {
                                        lcalc = lcalc.Item(0).SelectNodes("descendant::calculation");
                                        foreach (XmlNode ln in lcalc)
                                        {
                                            string lid = null;
                                            string lname = null;
                                            string ltype = null;
                                            // A calculation without lastExec gets the load time as
                                            // its last execution.
                                            DateTime llastexec = DateTime.Now;
                                            string lfolder = "";
                                            List<string> linput = new List<string>();
                                            List<string> loutput = new List<string>();
                                            List<string> lreport = new List<string>();
                                            List<string> lcommands = new List<string>();
                                            // Dependencies load with an empty key: only each
                                            // child's text, the dependency path, is read, and no
                                            // name attribute is looked at.
                                            List<KeyValuePair<string, string>> lcalcdependencies = new List<KeyValuePair<string, string>>();
                                            foreach (XmlNode ln2 in ln.ChildNodes)
                                            {
                                                switch (ln2.Name)
                                                {
                                                    case "id":
                                                        lid = ln2.InnerText;
                                                        break;
                                                    case "name":
                                                        lname = ln2.InnerText;
                                                        break;
                                                    case "type":
                                                        ltype = ln2.InnerText;
                                                        break;
                                                    case "lastExec":
                                                        llastexec = new DateTime(long.Parse(ln2.InnerText));
                                                        break;
                                                    case "folder":
                                                        lfolder = ln2.InnerText;
                                                        break;
                                                    case "inputFiles":
                                                        foreach (XmlNode ln3 in ln2.ChildNodes)
                                                        {
                                                            linput.Add(ln3.InnerText);
                                                        }
                                                        break;
                                                    case "outputFiles":
                                                        foreach (XmlNode ln3 in ln2.ChildNodes)
                                                        {
                                                            loutput.Add(ln3.InnerText);
                                                        }
                                                        break;
                                                    case "reportFiles":
                                                        foreach (XmlNode ln3 in ln2.ChildNodes)
                                                        {
                                                            lreport.Add(ln3.InnerText);
                                                        }
                                                        break;
                                                    case "commandFiles":
                                                        foreach (XmlNode ln3 in ln2.ChildNodes)
                                                        {
                                                            lcommands.Add(ln3.InnerText);
                                                        }
                                                        break;
                                                    case "calculationDependencies":
                                                        foreach (XmlNode ln3 in ln2.ChildNodes)
                                                        {
                                                            // Every child of calculationDependencies is taken,
                                                            // whatever its element name.
                                                            lcalcdependencies.Add(new KeyValuePair<string, string>("", ln3.InnerText));
                                                        }
                                                        break;
                                                }
                                            }
                                            // The stored id is passed through so the calculation
                                            // keeps its identity, which SaveZip and GetTransformer
                                            // use to name archive entries.
                                            _calculations.Add(new Calculation(lid, lname, ltype, llastexec, lfolder, linput.ToArray(), loutput.ToArray(), lreport.ToArray(), lcommands.ToArray(), lcalcdependencies, null));
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception();
                                    }
                                    //
                                    // windows search
                                    //
                                    XmlNodeList lwin = nodeProject.SelectNodes("descendant::windows");
                                    // The windows section is optional: none yields an empty window
                                    // list, while more than one throws like the other sections.
                                    if (lwin.Count == 1)
                                    {
                                        lwin = lwin.Item(0).SelectNodes("descendant::window");
                                        foreach (XmlNode ln in lwin)
                                        {
                                            string lhandle = null;
                                            string lwinfile = null;
                                            string ltemplate = null;
                                            bool lreadonly = false;
                                            bool lactive = false;
                                            foreach (XmlNode ln2 in ln.ChildNodes)
                                            {
                                                switch (ln2.Name)
                                                {
                                                    case "id":
                                                        lhandle = ln2.InnerText;
                                                        break;
                                                    case "file":
                                                        lwinfile = ln2.InnerText;
                                                        break;
                                                    case "template":
                                                        ltemplate = ln2.InnerText;
                                                        break;
                                                    case "locked":
                                                        lreadonly = bool.Parse(ln2.InnerText);
                                                        break;
                                                }
                                            }
                                            // Only windows marked with an active attribute become
                                            // active; bool.Parse accepts "true" or "false" in any
                                            // letter case and throws on anything else.
                                            if (ln.Attributes.GetNamedItem("active") != null)
                                            {
                                                lactive = bool.Parse(ln.Attributes["active"].InnerText);
                                            }
                                            // The drawing window that Save stores has only an id
                                            // child, so it loads here with null file and template.
                                            _windows.Add(new ProjectWindow(lhandle, lwinfile, ltemplate, lreadonly, lactive));
                                        }
                                    }
                                    else if (lwin.Count > 1)
                                    {
                                        throw new Exception();
                                    }
                                }
                            }
                        }
                    }
                }

                // load HistoryOperations
                string histTempFile = Program.GetTempFile();
                if (ExtractZip("history.dat", histTempFile))
                {
                    _historyOperations = Serialization.GetSettingFromFile<List<HistoryWindow.HistoryOperation>>(histTempFile);
                }

                // load WarningMessages
                string warnTempFile = Program.GetTempFile();
                if (ExtractZip("warnings.dat", warnTempFile))
                {
                    _warningMessages = Serialization.GetSettingFromFile<List<WarningMessage>>(warnTempFile);
                }


            }
            catch (IOException ioe)
            {
                throw ioe;
            }
            catch (Exception)
            {
                // impossible to open the XML project file
                throw new ProjectReadingException(Program.LangResx.GetString("file_msgFileOpenError", Program.Options.LangCulture).Replace("{FILE}", _zipfile));
            }
            // Reached only when loading succeeded; it forces a full collection and waits for
            // pending finalizers before returning.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        
        /// <summary>
        /// Changes the file path of the project
        /// </summary>
        /// <param name="filename">new path</param>
        internal void SetFilename(string filename)
        {
            // Both paths move together, so the next SaveZip writes at the new location and Close
            // no longer deletes that archive because _filename is now set.
            _filename = filename;
            _zipfile = filename;
        }

        private static bool IsInsideFolder(string path, string folder)
        {
            // Both paths pass through GetFullPath so ".." segments collapse, and the folder gets
            // exactly one trailing separator so a sibling such as "calc2" does not count as inside
            // "calc". Example: folder "D:\P\calc" and path "D:\P\calc\..\x\0001" give
            // "D:\P\x\0001", which does not start with "D:\P\calc\", so the result is false.
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // The comparison ignores letter case.
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        private string GetRelativeFilePath(string baseProjectPath, string absFilepath)
        {
            // RelativePath yields the folder part relative to the project folder and the file name
            // is appended here. Example: base "C:\P" and file "C:\P\input\a.txt" give "input\"
            // plus "a.txt"; file "C:\Other\b.txt" gives "..\Other\" plus "b.txt".
            return RelativePath(baseProjectPath + Path.DirectorySeparatorChar, absFilepath)
                + Path.GetFileName(absFilepath);
        }

        /// <summary>
        /// Migrate an old ZIP project to the GeoSuite 1.5 folder project style
        /// </summary>
        /// <param name="baseProjectPath"></param>
        /// <returns></returns>
        internal bool Migrate(string baseProjectPath)
        {
            // Any exception while creating folders, copying calculations or saving the .gsp file
            // makes Migrate return false; drawing, history and warnings are written only after
            // that phase succeeds.
            try
            {
                // Create folders if needed
                if (!Directory.Exists(baseProjectPath))
                {
                    Directory.CreateDirectory(baseProjectPath);
                }

                string inputDir = Path.Combine(baseProjectPath, "input");
                if (!Directory.Exists(inputDir))
                {
                    Directory.CreateDirectory(inputDir);
                }

                string calcDir = Path.Combine(baseProjectPath, "calc");
                if (!Directory.Exists(calcDir))
                {
                    Directory.CreateDirectory(calcDir);
                }

                // Create new empty project file
                XmlDocument projFile = new XmlDocument();

                // Same element chain that Save writes and ReadProjectFile expects; the lists go
                // under data, which ReadProjectFile still finds through its descendant:: searches.
                XmlNode nodeDortavel = projFile.AppendChild(projFile.CreateElement("dortavel"));
                XmlNode nodeGeodesy = nodeDortavel.AppendChild(projFile.CreateElement("geodesy"));
                XmlNode nodeSoftware = nodeGeodesy.AppendChild(projFile.CreateElement("software"));
                XmlNode nodeGeodedit = nodeSoftware.AppendChild(projFile.CreateElement("geodedit"));
                XmlNode nodeProject = nodeGeodedit.AppendChild(projFile.CreateElement("project"));
                XmlNode nodeProperties = nodeProject.AppendChild(projFile.CreateElement("properties"));
                XmlNode nodeData = nodeProject.AppendChild(projFile.CreateElement("data"));

                XmlElement nodeVersion = projFile.CreateElement("version");
                nodeVersion.InnerText = Program.GetBuildVersion();
                nodeProperties.AppendChild(nodeVersion);

                XmlElement nodeLastChange = projFile.CreateElement("lastChange");
                nodeLastChange.InnerText = DateTime.Now.Ticks.ToString();
                nodeProperties.AppendChild(nodeLastChange);

                // Calculations
                List<int> migratedFileIndex = new List<int>();
                Dictionary<string, string> migratedFilePaths = new Dictionary<string, string>();
                for (int i = 0; i < _calculations.Count; i++)
                {
                    // Each calculation gets calc\<Name>\<NNNN>, NNNN being its 1-based position
                    // padded to four digits; the calculation at i = 0 named "Grid" goes to
                    // "<base>\calc\Grid\0001".
                    string projCalcPath = Path.Combine(baseProjectPath, "calc" + Path.DirectorySeparatorChar + _calculations[i].Name) + Path.DirectorySeparatorChar + (i + 1).ToString("0000");
                    // A name containing ".." segments could resolve outside the calc folder; such
                    // a calculation throws, ending the migration with false.
                    if (!IsInsideFolder(projCalcPath, calcDir))
                    {
                        throw new Exception("Calculation folder is outside of the project folder!");
                    }
                    if (!Directory.Exists(projCalcPath))
                    {
                        Directory.CreateDirectory(projCalcPath);
                    }
                    string projCalcPathInput = Path.Combine(projCalcPath, "input");
                    if (!Directory.Exists(projCalcPathInput))
                    {
                        Directory.CreateDirectory(projCalcPathInput);
                    }

                    // Input files
                    int j = 0;
                    foreach (string file in _calculations[i].InputFiles)
                    {
                        string realpath = null;
                        int linkedFile = -1;
                        //
                        // search for linked file object (reference!)
                        //
                        for (int k = 0; k < _files.Count; k++)
                        {
                            // Paths are compared case-insensitively and the first match wins; null
                            // entries, left behind by earlier output, report or dependency
                            // handling, are skipped.
                            if ((_files[k] != null) && (file.ToLower().CompareTo(_files[k].Path.ToLower()) == 0))
                            {
                                realpath = _files[k].Path;
                                linkedFile = k;
                                break;
                            }
                        }
                        //
                        // alway store a copy of the file in the file input folder
                        // 
                        try
                        {
                            // Each input is copied into the project input folder by file name; the
                            // equality test leaves a file that already sits at its destination
                            // untouched.
                            string d = Path.Combine(inputDir, Path.GetFileName(file));
                            if (file != d)
                            {
                                System.IO.File.Copy(file, d, true);
                            }
                            realpath = d;
                        }
                        catch (Exception) { }

                        //
                        // store also a copy in the calculation input folder
                        //
                        try
                        {
                            // The per-calculation copy is prefixed with the input's 1-based
                            // position: a second input "pts.csv" becomes "2_pts.csv" in the
                            // calculation's input folder.
                            string d2 = Path.Combine(projCalcPathInput, ((j + 1).ToString() + "_" + Path.GetFileName(file)));
                            if (file != d2)
                            {
                                System.IO.File.Copy(file, d2, true);
                            }

                            // This copy becomes the reference only when the project-level copy
                            // failed and no file record supplied a path.
                            if (realpath == null)
                            {
                                realpath = d2;
                            }
                        }
                        catch (Exception) { }

                        // The calculation's input entry now holds a path relative to the project
                        // folder, as GetRelativeFilePath produces it.
                        _calculations[i].InputFiles[j] = GetRelativeFilePath(baseProjectPath, realpath);

                        // When several calculations use the same file, the first mapping recorded
                        // is kept.
                        if (!migratedFilePaths.ContainsKey(file))
                        {
                            migratedFilePaths.Add(file, realpath);
                        }

                        // update linkedFile if needed
                        if (linkedFile > -1)
                        {
                            // The matching file record is rebuilt with the new relative path and
                            // its old path as original, keeping template and type.
                            _files[linkedFile] = new File(_calculations[i].InputFiles[j], file, _files[linkedFile].FormatTemplate, _files[linkedFile].FileType);
                            migratedFileIndex.Add(linkedFile);
                        }

                        j++;
                    }
                    // Output files
                    j = 0;
                    // Outputs are copied straight into the calculation folder without a position
                    // prefix, and any matching file record is set to null so the files section
                    // written below omits it.
                    foreach (string file in _calculations[i].OutputFiles)
                    {
                        int linkedFile = -1;
                        //
                        // search for linked file object (reference!)
                        //
                        for (int k = 0; k < _files.Count; k++)
                        {
                            if ((_files[k] != null) && (file.ToLower().CompareTo(_files[k].Path.ToLower()) == 0))
                            {
                                linkedFile = k;
                                break;
                            }
                        }
                        //
                        // store copy in the project calculation folder
                        // 
                        string relpath = file;
                        try
                        {
                            string d = Path.Combine(projCalcPath, Path.GetFileName(file));
                            relpath = d;
                            if (file != d)
                            {
                                System.IO.File.Copy(file, d, true);
                            }
                        }
                        catch (Exception) { }

                        _calculations[i].OutputFiles[j] = GetRelativeFilePath(baseProjectPath, relpath);

                        if (!migratedFilePaths.ContainsKey(file))
                        {
                            migratedFilePaths.Add(file, relpath);
                        }

                        // update linkedFile if needed
                        if (linkedFile > -1)
                        {
                            _files[linkedFile] = null;
                            migratedFileIndex.Add(linkedFile);
                        }

                        j++;
                    }
                    // Report files
                    j = 0;
                    // Reports follow the same steps as outputs: copied into the calculation
                    // folder, stored relative, and any file record nulled.
                    foreach (string file in _calculations[i].ReportFiles)
                    {
                        int linkedFile = -1;
                        //
                        // search for linked file object (reference!)
                        //
                        for (int k = 0; k < _files.Count; k++)
                        {
                            if ((_files[k] != null) && (file.ToLower().CompareTo(_files[k].Path.ToLower()) == 0))
                            {
                                linkedFile = k;
                                break;
                            }
                        }
                        //
                        // store a copy in the project calculation folder
                        // 
                        string relpath = file;
                        try
                        {
                            string d = Path.Combine(projCalcPath, Path.GetFileName(file));
                            relpath = d;
                            if (file != d)
                            {
                                System.IO.File.Copy(file, d, true);
                            }
                        }
                        catch (Exception) { }

                        _calculations[i].ReportFiles[j] = GetRelativeFilePath(baseProjectPath, relpath);

                        if (!migratedFilePaths.ContainsKey(file))
                        {
                            migratedFilePaths.Add(file, relpath);
                        }

                        // update linkedFile if needed
                        if (linkedFile > -1)
                        {
                            _files[linkedFile] = null;
                            migratedFileIndex.Add(linkedFile);
                        }

                        j++;
                    }
                    // Calculation dependencies
                    j = 0;
                    // Dependencies are rebuilt with names assigned from their extension and
                    // position, replacing the empty keys that ReadProjectFile loads.
                    List<KeyValuePair<string, string>> newCalcDeps = new List<KeyValuePair<string,string>>();
                    foreach (KeyValuePair<string, string> calcDep in _calculations[i].CalculationDependencies)
                    {
                        string realpath = calcDep.Value;
                        int linkedFile = -1;

                        for (int k = 0; k < _files.Count; k++)
                        {
                            if ((_files[k] != null) && (calcDep.Value.ToLower().CompareTo(_files[k].Path.ToLower()) == 0))
                            {
                                realpath = _files[k].Path;
                                linkedFile = k;
                                break;
                            }
                        }
                        //
                        // store copy in the project input folder
                        // 
                        try
                        {
                            // As with inputs, each dependency is first copied into the project
                            // input folder; on failure realpath keeps the linked record's path or
                            // the dependency's own value.
                            string d = Path.Combine(inputDir, Path.GetFileName(calcDep.Value));
                            if (calcDep.Value != d)
                            {
                                System.IO.File.Copy(calcDep.Value, d, true);
                            }

                            realpath = d;
                        }
                        catch (Exception) { }

                        //
                        // copy source files also in the calculation input folder
                        //
                        bool updateZip = true;
                        string newCalcDepName = "";
                        try
                        {
                            string destFile = null;
                            // ".dat" and ".bin" become FineltraFile and ".gsg" GridFile; any other
                            // extension is named by position, the first dependency (j == 0)
                            // InputSupportPointsFile and later ones OutputSupportPointsFile.
                            // Example: "pts.csv" at j = 1 is copied to
                            // "<calc>\input\OutputSupportPointsFile.csv".
                            string ext = Path.GetExtension(calcDep.Value);
                            switch (ext.ToLower())
                            {
	                            case ".dat":
                                case ".bin":
                                    newCalcDepName = "FineltraFile";
                                    // For these three extensions updateZip turns false, so a
                                    // matching file record is dropped instead of rewritten.
                                    updateZip = false;
                                    break;
                                case ".gsg":
                                    newCalcDepName = "GridFile";
                                    updateZip = false;
                                    break;
                                default:
                                    if (j == 0)
                                    {
                                        newCalcDepName = "InputSupportPointsFile";
                                    } 
                                    else
                                    {
                                        newCalcDepName = "OutputSupportPointsFile";
                                    }
                                    break;
                            }
                            destFile = Path.Combine(projCalcPathInput, newCalcDepName + ext);
                            // Unlike the other copies, an existing destination here is kept rather
                            // than overwritten.
                            if ((calcDep.Value != destFile) && (!System.IO.File.Exists(destFile)))
                            {
                                System.IO.File.Copy(calcDep.Value, destFile, true);
                            }
                        }
                        catch (Exception) { }

                        // newCalcDepName stays "" only when an exception is thrown before the
                        // switch assigns it.
                        newCalcDeps.Add(new KeyValuePair<string, string>(newCalcDepName, realpath));

                        // update linkedFile if needed
                        if (linkedFile > -1)
                        {
                            if (updateZip)
                            {
                                _files[linkedFile] = new File(GetRelativeFilePath(baseProjectPath, realpath), calcDep.Value, _files[linkedFile].FormatTemplate, _files[linkedFile].FileType);
                            }
                            else
                            {
                                _files[linkedFile] = null;
                            }
                            migratedFileIndex.Add(linkedFile);
                        }

                        j++;
                    }
                    // The calculation's own dependency list is cleared and refilled in place
                    // rather than replaced.
                    _calculations[i].CalculationDependencies.Clear();
                    _calculations[i].CalculationDependencies.AddRange(newCalcDeps);

                    // Extract calculation settings
                    if (!ExtractZip("calculations/" + _calculations[i].Id + ".dat", projCalcPath + @"\" + "calculation.dat"))
                    {
                        throw new Exception("Calculation settings could not be migrated!");
                    }

                    // The new settings folder is recorded before the folder element is written,
                    // since that element is built from SettingsFolder.
                    _calculations[i].SetSettingsFolder(projCalcPath);

                    // Extract calculation log
                    ExtractZip("calculations/" + _calculations[i].Id + ".log", projCalcPath + @"\" + "calculation.log");
                }
                // save all other remaining files
                for (int i = 0; i < _files.Count; i++)
                {
                    if (!migratedFileIndex.Contains(i))
                    {
                        string fileNewPath = Path.Combine(inputDir, Path.GetFileName(_files[i].Path));
                        try
                        {
                            if (_files[i].Path != fileNewPath)
                            {
                                System.IO.File.Copy(_files[i].Path, fileNewPath, true);
                            }
                        }
                        catch (Exception) { }
                        _files[i] = new File(GetRelativeFilePath(baseProjectPath, fileNewPath), _files[i].Path, _files[i].FormatTemplate, _files[i].FileType);
                        migratedFilePaths.Add(_files[i].Path, fileNewPath);
                    }
                }

                //
                // Save project file
                //
                XmlElement nodeFiles = projFile.CreateElement("files");
                for (int i = 0; i < _files.Count; i++)
                {
                    if (_files[i] != null)
                    {
                        XmlElement nodeFile = projFile.CreateElement("file");

                        XmlElement nodeFilePath = projFile.CreateElement("path");
                        nodeFilePath.InnerText = _files[i].Path;
                        nodeFile.AppendChild(nodeFilePath);

                        XmlElement nodeFileOrigin = projFile.CreateElement("origin");
                        nodeFileOrigin.InnerText = _files[i].OriginalPath;
                        nodeFile.AppendChild(nodeFileOrigin);

                        if (_files[i].FormatTemplate != null)
                        {
                            XmlElement nodeFileTemplate = projFile.CreateElement("template");
                            // The template is stored relative to the templates folder; see
                            // RelativePath for how "..\x.tpl" arises and AbsolutePath for how it
                            // is read back.
                            nodeFileTemplate.InnerText = RelativePath(_files[i].FormatTemplate, Templates.GetTemplatesDir() + Path.DirectorySeparatorChar);
                            nodeFile.AppendChild(nodeFileTemplate);
                        }

                        XmlElement nodeFileType = projFile.CreateElement("type");
                        nodeFileType.InnerText = Convert.ToInt32(_files[i].FileType).ToString();
                        nodeFile.AppendChild(nodeFileType);

                        nodeFiles.AppendChild(nodeFile);
                    }
                }
                nodeData.AppendChild(nodeFiles);

                XmlElement nodeCalculations = projFile.CreateElement("calculations");
                for (int i = 0; i < _calculations.Count; i++)
                {
                    XmlElement nodeCalculation = projFile.CreateElement("calculation");

                    XmlElement nodeCalcId = projFile.CreateElement("id");
                    nodeCalcId.InnerText = _calculations[i].Id;
                    nodeCalculation.AppendChild(nodeCalcId);

                    XmlElement nodeCalcName = projFile.CreateElement("name");
                    nodeCalcName.InnerText = _calculations[i].Name;
                    nodeCalculation.AppendChild(nodeCalcName);

                    XmlElement nodeCalcType = projFile.CreateElement("type");
                    nodeCalcType.InnerText = _calculations[i].Type;
                    nodeCalculation.AppendChild(nodeCalcType);

                    XmlElement nodeCalcLastExec = projFile.CreateElement("lastExec");
                    nodeCalcLastExec.InnerText = _calculations[i].LastExecution.Ticks.ToString();
                    nodeCalculation.AppendChild(nodeCalcLastExec);

                    XmlElement nodeCalcFolder = projFile.CreateElement("folder");
                    // The calculation folder is written relative to the project folder: base
                    // "C:\P" and folder "C:\P\calc\Grid\0001" give "calc\Grid\0001\".
                    nodeCalcFolder.InnerText = RelativePath(baseProjectPath + Path.DirectorySeparatorChar, _calculations[i].SettingsFolder + Path.DirectorySeparatorChar);
                    nodeCalculation.AppendChild(nodeCalcFolder);

                    XmlElement nodeCalcInputFiles = projFile.CreateElement("inputFiles");
                    int j = 0;
                    foreach (string inFile in _calculations[i].InputFiles)
                    {
                        XmlElement nodeCalcInputFile = projFile.CreateElement("inputFile");
                        nodeCalcInputFile.InnerText = inFile;
                        nodeCalcInputFiles.AppendChild(nodeCalcInputFile);
                        j++;
                    }
                    nodeCalculation.AppendChild(nodeCalcInputFiles);

                    XmlElement nodeCalcOutputFiles = projFile.CreateElement("outputFiles");
                    if (_calculations[i].OutputFiles != null)
                    {
                        foreach (string outFile in _calculations[i].OutputFiles)
                        {
                            XmlElement nodeCalcOutputFile = projFile.CreateElement("outputFile");
                            nodeCalcOutputFile.InnerText = outFile;
                            nodeCalcOutputFiles.AppendChild(nodeCalcOutputFile);
                        }
                    }
                    nodeCalculation.AppendChild(nodeCalcOutputFiles);

                    XmlElement nodeCalcReportFiles = projFile.CreateElement("reportFiles");
                    if (_calculations[i].ReportFiles != null)
                    {
                        foreach (string reportFile in _calculations[i].ReportFiles)
                        {
                            XmlElement nodeCalcReportFile = projFile.CreateElement("reportFile");
                            nodeCalcReportFile.InnerText = reportFile;
                            nodeCalcReportFiles.AppendChild(nodeCalcReportFile);
                        }
                    }
                    nodeCalculation.AppendChild(nodeCalcReportFiles);

                    XmlElement nodeCalcCalcDependencies = projFile.CreateElement("calculationDependencies");
                    if (_calculations[i].CalculationDependencies != null)
                    {
                        foreach (KeyValuePair<string, string> calcDependence in _calculations[i].CalculationDependencies)
                        {
                            // Dependencies here keep their assigned name in a name attribute, with
                            // the migrated path as text.
                            string relCalcDependencePath = calcDependence.Value;
                            XmlElement nodeCalcCalcDependence = projFile.CreateElement("calculationDependency");
                            nodeCalcCalcDependence.InnerText = relCalcDependencePath;
                            XmlAttribute nodeAttributeCalcDependenceName = projFile.CreateAttribute("name");
                            nodeAttributeCalcDependenceName.InnerText = calcDependence.Key;
                            nodeCalcCalcDependence.Attributes.Append(nodeAttributeCalcDependenceName);
                            nodeCalcCalcDependencies.AppendChild(nodeCalcCalcDependence);
                        }
                    }
                    nodeCalculation.AppendChild(nodeCalcCalcDependencies);

                    nodeCalculations.AppendChild(nodeCalculation);
                }
                nodeData.AppendChild(nodeCalculations);

                XmlElement nodeWindows = projFile.CreateElement("windows");
                if (_windows != null)
                {
                    for (int i = 0; i < _windows.Count; i++)
                    {
                        XmlElement nodeWindow = projFile.CreateElement("window");
                        if (_windows[i].Active)
                        {
                            XmlAttribute nodeAttributeActive = projFile.CreateAttribute("active");
                            nodeAttributeActive.InnerText = "true";
                            nodeWindow.Attributes.Append(nodeAttributeActive);
                        }
                        XmlElement nodeWindowHandle = projFile.CreateElement("id");
                        nodeWindowHandle.InnerText = _windows[i].Handle;
                        nodeWindow.AppendChild(nodeWindowHandle);
                        XmlElement nodeWindowFile = projFile.CreateElement("file");
                        // Windows that showed a migrated file are pointed at its new location,
                        // expressed relative to the project folder; other windows keep their
                        // stored text.
                        if ((_windows[i].Filename != null) && (migratedFilePaths.ContainsKey(_windows[i].Filename)))
                        {
                            nodeWindowFile.InnerText = GetRelativeFilePath(baseProjectPath, migratedFilePaths[_windows[i].Filename]);
                        }
                        else
                        {
                            nodeWindowFile.InnerText = _windows[i].Filename;
                        }
                        nodeWindow.AppendChild(nodeWindowFile);
                        XmlElement nodeWindowTemplate = projFile.CreateElement("template");
                        // Only the template's file name is kept, not its folder.
                        nodeWindowTemplate.InnerText = Path.GetFileName(_windows[i].FormatTemplate);
                        nodeWindow.AppendChild(nodeWindowTemplate);
                        XmlElement nodeWindowLocked = projFile.CreateElement("locked");
                        nodeWindowLocked.InnerText = _windows[i].ReadOnly.ToString();
                        nodeWindow.AppendChild(nodeWindowLocked);
                        nodeWindows.AppendChild(nodeWindow);
                    }
                    nodeData.AppendChild(nodeWindows);
                }


                // The project file takes the folder's own name: "D:\Work\Survey" produces
                // "D:\Work\Survey\Survey.gsp".
                string newProjFilename = (new DirectoryInfo(baseProjectPath).Name) + ".gsp";
                projFile.Save(baseProjectPath + Path.DirectorySeparatorChar + newProjFilename);
            }
            catch (Exception)
            {
                return false;
            }

            // These three writes each ignore their own failure, so Migrate returns true once the
            // project file itself is saved.
            if (_drawing != null)
            {
                try
                {
                    dortavel.geodesy.drawing.Serialization.SetSettingToFile<DisplaySettings>(Path.Combine(baseProjectPath, "drawing.dat"), _drawing);
                }
                catch (Exception) {}
            }

            try
            {
                Serialization.SetSettingToFile<List<HistoryWindow.HistoryOperation>>(Path.Combine(baseProjectPath, "history.dat"), _historyOperations);
            }
            catch (Exception) { }

            try
            {
                Serialization.SetSettingToFile<List<WarningMessage>>(Path.Combine(baseProjectPath, "warnings.dat"), _warningMessages);
            }
            catch (Exception) { }

            return true;
        }

        /// <summary>
        /// Saves the general information of the project in an XML file and serialize the calculation settings
        /// </summary>
        /// <param name="historyOperations">History operations to store</param>
        /// <param name="warningMessages">Warning messages to store</param>
        /// <param name="fileWindows">Opened file windows</param>
        /// <param name="drawingOpened">Is the drawing window opened</param>
        /// <param name="drawingSettings">Drawing settings to store</param>
        internal void Save(List<HistoryWindow.HistoryOperation> historyOperations, List<WarningMessage> warningMessages , MainForm.FileWindowProperties[] fileWindows, bool drawingOpened, DisplaySettings drawingSettings)
        {
            // Failures while building or writing the XML are shown in an error box and not
            // rethrown, so a caller cannot tell from the return that Save failed.
            try
            {
                XmlDocument xDoc = new XmlDocument();

                XmlNode nodeDortavel = xDoc.AppendChild(xDoc.CreateElement("dortavel"));
                XmlNode nodeGeodesy = nodeDortavel.AppendChild(xDoc.CreateElement("geodesy"));
                XmlNode nodeSoftware = nodeGeodesy.AppendChild(xDoc.CreateElement("software"));
                XmlNode nodeGeodedit = nodeSoftware.AppendChild(xDoc.CreateElement("geodedit"));
                XmlNode nodeProject = nodeGeodedit.AppendChild(xDoc.CreateElement("project"));
                XmlNode nodeProperties = nodeProject.AppendChild(xDoc.CreateElement("properties"));
                XmlNode nodeData = nodeProject.AppendChild(xDoc.CreateElement("data"));

                XmlElement nodeVersion = xDoc.CreateElement("version");
                nodeVersion.InnerText = Program.GetBuildVersion();
                nodeProperties.AppendChild(nodeVersion);

                XmlElement nodeLastChange = xDoc.CreateElement("lastChange");
                nodeLastChange.InnerText = DateTime.Now.Ticks.ToString();
                nodeProperties.AppendChild(nodeLastChange);

                XmlElement nodeFiles = xDoc.CreateElement("files");
                for (int i = 0; i < _files.Count; i++)
                {
                    XmlElement nodeFile = xDoc.CreateElement("file");

                    XmlElement nodeFilePath = xDoc.CreateElement("path");
                    // Save writes no original element, so files written this way load back with a
                    // null original path.
                    nodeFilePath.InnerText = _files[i].Path;
                    nodeFile.AppendChild(nodeFilePath);

                    if (_files[i].FormatTemplate != null)
                    {
                        XmlElement nodeFileTemplate = xDoc.CreateElement("template");
                        // Traced in RelativePath: "C:\App\Templates\x.tpl" against
                        // "C:\App\Templates\" is stored as "..\x.tpl".
                        nodeFileTemplate.InnerText = RelativePath(_files[i].FormatTemplate, Templates.GetTemplatesDir() + Path.DirectorySeparatorChar);
                        nodeFile.AppendChild(nodeFileTemplate);
                    }

                    XmlElement nodeFileType = xDoc.CreateElement("type");
                    nodeFileType.InnerText = Convert.ToInt32(_files[i].FileType).ToString();
                    nodeFile.AppendChild(nodeFileType);

                    nodeFiles.AppendChild(nodeFile);
                }
                nodeData.AppendChild(nodeFiles);

                XmlElement nodeCalculations = xDoc.CreateElement("calculations");
                for (int i = 0; i < _calculations.Count; i++)
                {
                    XmlElement nodeCalculation = xDoc.CreateElement("calculation");

                    XmlElement nodeCalcId = xDoc.CreateElement("id");
                    nodeCalcId.InnerText = _calculations[i].Id;
                    nodeCalculation.AppendChild(nodeCalcId);

                    XmlElement nodeCalcName = xDoc.CreateElement("name");
                    nodeCalcName.InnerText = _calculations[i].Name;
                    nodeCalculation.AppendChild(nodeCalcName);

                    XmlElement nodeCalcType = xDoc.CreateElement("type");
                    nodeCalcType.InnerText = _calculations[i].Type;
                    nodeCalculation.AppendChild(nodeCalcType);

                    XmlElement nodeCalcLastExec = xDoc.CreateElement("lastExec");
                    nodeCalcLastExec.InnerText = _calculations[i].LastExecution.Ticks.ToString();
                    nodeCalculation.AppendChild(nodeCalcLastExec);

                    XmlElement nodeCalcFolder = xDoc.CreateElement("folder");
                    // SettingsFolder is written as it stands, whereas Migrate writes it relative
                    // to the project folder.
                    nodeCalcFolder.InnerText = _calculations[i].SettingsFolder;
                    nodeCalculation.AppendChild(nodeCalcFolder);

                    XmlElement nodeCalcInputFiles = xDoc.CreateElement("inputFiles");
                    foreach (string inFile in _calculations[i].InputFiles)
                    {
                        XmlElement nodeCalcInputFile = xDoc.CreateElement("inputFile");
                        nodeCalcInputFile.InnerText = inFile;
                        nodeCalcInputFiles.AppendChild(nodeCalcInputFile);
                    }
                    nodeCalculation.AppendChild(nodeCalcInputFiles);

                    XmlElement nodeCalcOutputFiles = xDoc.CreateElement("outputFiles");
                    if (_calculations[i].OutputFiles != null)
                    {
                        foreach (string outFile in _calculations[i].OutputFiles)
                        {
                            XmlElement nodeCalcOutputFile = xDoc.CreateElement("outputFile");
                            nodeCalcOutputFile.InnerText = outFile;
                            nodeCalcOutputFiles.AppendChild(nodeCalcOutputFile);
                        }
                    }
                    nodeCalculation.AppendChild(nodeCalcOutputFiles);

                    XmlElement nodeCalcReportFiles = xDoc.CreateElement("reportFiles");
                    if (_calculations[i].ReportFiles != null)
                    {
                        foreach (string reportFile in _calculations[i].ReportFiles)
                        {
                            XmlElement nodeCalcReportFile = xDoc.CreateElement("reportFile");
                            nodeCalcReportFile.InnerText = reportFile;
                            nodeCalcReportFiles.AppendChild(nodeCalcReportFile);
                        }
                    }
                    nodeCalculation.AppendChild(nodeCalcReportFiles);

                    XmlElement nodeCalcCommandFiles = xDoc.CreateElement("commandFiles");
                    if (_calculations[i].CommandFiles != null)
                    {
                        foreach (string commandFile in _calculations[i].CommandFiles)
                        {
                            XmlElement nodeCalcCommandFile = xDoc.CreateElement("commandFile");
                            nodeCalcCommandFile.InnerText = commandFile;
                            nodeCalcCommandFiles.AppendChild(nodeCalcCommandFile);
                        }
                    }
                    nodeCalculation.AppendChild(nodeCalcCommandFiles);

                    XmlElement nodeCalcCalcDependencies = xDoc.CreateElement("calculationDependencies");
                    if (_calculations[i].CalculationDependencies != null)
                    {
                        foreach (KeyValuePair<string, string> calcDependence in _calculations[i].CalculationDependencies)
                        {
                            XmlElement nodeCalcCalcDependence = xDoc.CreateElement("calculationDependency");
                            // Only the dependency path is written, so its key reloads as empty in
                            // ReadProjectFile.
                            nodeCalcCalcDependence.InnerText = calcDependence.Value;
                            nodeCalcCalcDependencies.AppendChild(nodeCalcCalcDependence);
                        }
                    }
                    nodeCalculation.AppendChild(nodeCalcCalcDependencies);

                    nodeCalculations.AppendChild(nodeCalculation);
                }
                nodeData.AppendChild(nodeCalculations);


                // The windows element is written only when there is a file window or the drawing
                // is open; ReadProjectFile accepts its absence.
                if ((fileWindows != null && fileWindows.Length > 0) || drawingOpened)
                {
                    XmlElement nodeWindows = xDoc.CreateElement("windows");
                    for (int i = 0; i < fileWindows.Length; i++)
                    {
                        // Windows without a filename, meaning unsaved new documents, are not
                        // recorded.
                        if (fileWindows[i].Filename != null) // do not save "new/open" file window
                        {
                            XmlElement nodeWindow = xDoc.CreateElement("window");
                            if (fileWindows[i].IsActivated)
                            {
                                XmlAttribute nodeAttributeActive = xDoc.CreateAttribute("active");
                                nodeAttributeActive.InnerText = "true";
                                nodeWindow.Attributes.Append(nodeAttributeActive);
                            }
                            XmlElement nodeWindowHandle = xDoc.CreateElement("id");
                            nodeWindowHandle.InnerText = fileWindows[i].Handle;
                            nodeWindow.AppendChild(nodeWindowHandle);
                            XmlElement nodeWindowFile = xDoc.CreateElement("file");
                            nodeWindowFile.InnerText = fileWindows[i].Filename;
                            nodeWindow.AppendChild(nodeWindowFile);
                            XmlElement nodeWindowTemplate = xDoc.CreateElement("template");
                            nodeWindowTemplate.InnerText = fileWindows[i].Template;
                            nodeWindow.AppendChild(nodeWindowTemplate);
                            XmlElement nodeWindowLocked = xDoc.CreateElement("locked");
                            nodeWindowLocked.InnerText = fileWindows[i].IsLocked.ToString();
                            nodeWindow.AppendChild(nodeWindowLocked);
                            nodeWindows.AppendChild(nodeWindow);
                        }
                    }

                    // The open drawing is recorded as a window whose only child is the id "CAD".
                    if (drawingOpened)
                    {
                        XmlElement nodeWindow = xDoc.CreateElement("window");
                        XmlElement nodeWindowCadHandle = xDoc.CreateElement("id");
                        nodeWindowCadHandle.InnerText = "CAD";
                        nodeWindow.AppendChild(nodeWindowCadHandle);
                        nodeWindows.AppendChild(nodeWindow);
                    }

                    nodeData.AppendChild(nodeWindows);
                }

                // The drawing settings are replaced even with null, which stops the next SaveZip
                // from writing drawing.dat; history and warnings are replaced only when given,
                // otherwise the previous lists are saved again.
                _drawing = drawingSettings;

                if (historyOperations != null)
                {
                    _historyOperations = historyOperations;
                }

                if (warningMessages != null)
                {
                    _warningMessages = warningMessages;
                }

                // The XML goes to the scratch path; SaveZip adds it as project.xml and deletes it
                // afterwards.
                xDoc.Save(_zipfile + ".xml");

                // The thread is not joined: Save returns as soon as it starts, and the archive is
                // written later on that thread, which reads this instance's fields while it runs.
                Thread SaveZipThread = new Thread(SaveZip);
                SaveZipThread.Start(_zipfile + ".xml");

                // release memory
                xDoc = null;
            }
            catch (Exception eee)
            {
                MessageBox.Show(eee.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Delete the temporary ZIP project file if the project has never been saved on the disk
        /// </summary>
        internal void Close()
        {
            // The scratch XML is always removed; errors during deletion are ignored.
            if (System.IO.File.Exists(_zipfile + ".xml"))
                try { System.IO.File.Delete(_zipfile + ".xml"); }
                catch { }

            // Only an archive that was never given a real filename, the temporary one made by the
            // parameterless constructor, is deleted.
            if (_filename == null && System.IO.File.Exists(_zipfile))
                try { System.IO.File.Delete(_zipfile); }
                catch { }
        }

        /// <summary>
        /// Add a file reference to a file from outside the project
        /// </summary>
        /// <param name="path">Path to the outside file</param>
        /// <param name="template">Template used with the file</param>
        /// <param name="type">FileType (input or output)</param>
        /// <param name="replaceIfExists">Replace the file if already present (based on the path)</param>
        /// <returns>True if adding succeeded</returns>
        internal bool AddFile(string path, string template, FileType type, bool replaceIfExists)
        {
            // With replaceIfExists false the file is always appended, even when the same path is
            // already listed; with true it is added only when IsFileInProject finds no
            // case-insensitive match, and false is returned otherwise without changing anything.
            if (!replaceIfExists || !IsFileInProject(path))
            {
                // A file added here has no original path.
                File file = new File(path, null, template, type);
                _files.Add(file);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a file reference, according to its path
        /// </summary>
        /// <param name="path">File path</param>
        /// <returns>File object, null if not found</returns>
        internal File GetFile(string path)
        {
            for (int i = 0; i < _files.Count; i++)
            {
                // The comparison is exact and case-sensitive, unlike IsFileInProject and
                // GetFileByPath.
                if (_files[i].Path == path)
                {
                    return _files[i];
                }
            }
            return null;
        }


        /// <summary>
        /// Rename a file in the project by replacing its path by a new one
        /// </summary>
        /// <param name="oldpath">File original path</param>
        /// <param name="newpath">File new path</param>
        /// <param name="saveZip">Save the project once renamed</param>
        /// <returns>True in case of success</returns>
        internal bool RenameFile(string oldpath, string newpath, bool saveZip)
        {
            bool succeeded = false;
            for (int i = 0; i < _files.Count; i++)
            {
                // File records are matched exactly by path: the new path is added with the old
                // record's template and type, then RemoveFile drops the first record with the old
                // path.
                if (_files[i].Path == oldpath)
                {
                    AddFile(newpath, _files[i].FormatTemplate, _files[i].FileType, true);
                    RemoveFile(oldpath, true);
                    succeeded = true;
                }
            }
            for (int i = 0; i < _calculations.Count; i++)
            {
                // Calculation references are matched case-insensitively; InputFiles and
                // OutputFiles are read without a null check, so every calculation must carry both
                // arrays.
                for (int j = 0; j < _calculations[i].InputFiles.Length; j++)
                {
                    if (_calculations[i].InputFiles[j].ToLowerInvariant() == oldpath.ToLowerInvariant())
                    {
                        _calculations[i].InputFiles[j] = newpath;
                        succeeded = true;
                    }
                }
                for (int j = 0; j < _calculations[i].OutputFiles.Length; j++)
                {
                    if (_calculations[i].OutputFiles[j].ToLowerInvariant() == oldpath.ToLowerInvariant())
                    {
                        _calculations[i].OutputFiles[j] = newpath;
                        succeeded = true;
                    }
                }
                if (_calculations[i].ReportFiles != null)
                {
                    for (int j = 0; j < _calculations[i].ReportFiles.Length; j++)
                    {
                        if (_calculations[i].ReportFiles[j].ToLowerInvariant() == oldpath.ToLowerInvariant())
                        {
                            _calculations[i].ReportFiles[j] = newpath;
                            succeeded = true;
                        }
                    }
                }
                if (_calculations[i].CalculationDependencies != null)
                {
                    for (int j = 0; j < _calculations[i].CalculationDependencies.Count; j++)
                    {
                        if (_calculations[i].CalculationDependencies[j].Value.ToLowerInvariant() == oldpath.ToLowerInvariant())
                        {
                            // A KeyValuePair cannot be modified, so a new pair with the same key
                            // and the new path replaces the old one.
                            _calculations[i].CalculationDependencies[j] = new KeyValuePair<string, string>(_calculations[i].CalculationDependencies[j].Key, newpath);
                            succeeded = true;
                        }
                    }
                }
            }
            // True when any file record or calculation reference changed.
            return succeeded;
        }

        /// <summary>
        /// Remove a file
        /// </summary>
        /// <param name="originalPath"></param>
        /// <param name="saveZip"></param>
        internal void RemoveFile(string originalPath, bool saveZip)
        {
            if (_files != null)
            {
                for (int i = 0; i < _files.Count; i++)
                {
                    // Only the first record with exactly this path is removed, and the method
                    // returns straight after.
                    if (_files[i].Path == originalPath)
                    {
                        _files.Remove(_files[i]);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Test if the file is in the project
        /// </summary>
        /// <param name="path">File path to test</param>
        /// <returns>Is the file in the project ?</returns>
        internal bool IsFileInProject(string path)
        {
            // Matching ignores letter case and covers file records, calculation logs, outputs and
            // reports, but not inputs or dependencies; OutputFiles is read without a null check.
            path = path.ToLowerInvariant();
            for (int i = 0; i < _files.Count; i++)
                if (_files[i].Path.ToLowerInvariant() == path)
                    return true;
            for (int i = 0; i < _calculations.Count; i++)
            {
                if (_calculations[i].LogPath != null && _calculations[i].LogPath.ToLowerInvariant() == path) return true;
                for (int j = 0; j < _calculations[i].OutputFiles.Length; j++)
                    if (_calculations[i].OutputFiles[j] != null && _calculations[i].OutputFiles[j].ToLowerInvariant() == path) return true;
                if (_calculations[i].ReportFiles != null)
                {
                    for (int j = 0; j < _calculations[i].ReportFiles.Length; j++)
                        if (_calculations[i].ReportFiles[j] != null && _calculations[i].ReportFiles[j].ToLowerInvariant() == path) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the first record whose path matches case-insensitively, or -1 when
        /// none does.
        /// </summary>
        internal int GetFileByPath(string path)
        {
            path = path.ToLowerInvariant();
            for (int i = 0; i < _files.Count; i++)
                if (_files[i].Path.ToLowerInvariant().CompareTo(path) == 0)
                    return i;
            return -1;
        }

        /// <summary>
        /// Adds a calculation to the project
        /// Templates used are implicit in the transformer settings
        /// </summary>
        /// <param name="name">Name of the calculation</param>
        /// <param name="type">Transformer type</param>
        /// <param name="lastExec">Last execution timestamp</param>
        /// <param name="settings">Additional parameters of the calculation</param>
        /// <param name="inputFiles">Paths of input files</param>
        /// <param name="outputFiles">Paths of output files</param>
        /// <param name="reportFiles">Paths of report files</param>
        /// <returns></returns>
        internal string AddCalculation(string name, string type, DateTime lastExec, string settingsFolder, TransformerSettings settings, string[] inputFiles, string[] outputFiles, string[] reportFiles, string[] commandFiles, List<KeyValuePair<string, string>> calcDependencies, string fileProcObjId)
        {
            Calculation calc = new Calculation(name, type, lastExec, settingsFolder, settings, inputFiles, outputFiles, reportFiles, commandFiles, calcDependencies, fileProcObjId);
            _calculations.Add(calc);
            // The returned id is the one the new Calculation carries; ReplaceCalculation,
            // RemoveCalculation and GetLog find it again by that id.
            return calc.Id;
        }

        /// <summary>
        /// Returns a calculation, based on its unique identifier
        /// </summary>
        /// <param name="id">Unique identifier</param>
        /// <returns>The wanted instance of the calculation</returns>
        internal Calculation GetCalculation(string id)
        {
            for (int i = 0; i < _calculations.Count; i++)
            {
                if (_calculations[i].Id == id)
                {
                    return _calculations[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces a calculation of the project by the given parameters
        /// </summary>
        /// <param name="id">Unique identifier of the calculation</param>
        /// <param name="name">Name of the calculation</param>
        /// <param name="type">Transformer type</param>
        /// <param name="lastExec">Last execution timestamp</param>
        /// <param name="inputFiles">Paths of input files</param>
        /// <param name="outputFiles">Paths of output files</param>
        /// <param name="reportFiles">Paths of report files</param>
        internal void ReplaceCalculation(string id, string name, string type, DateTime lastExec, string settingsFolder, string[] inputFiles, string[] outputFiles, string[] reportFiles, string[] commandFiles, List<KeyValuePair<string, string>> calcDependencies, string fileProcObjId)
        {
            for (int i = 0; i < _calculations.Count; i++)
            {
                // The replacement keeps the old id and position; an unknown id changes nothing.
                if (_calculations[i].Id == id)
                {
                    Calculation calc = new Calculation(id, name, type, lastExec, settingsFolder, inputFiles, outputFiles, reportFiles, commandFiles, calcDependencies, fileProcObjId);
                    _calculations[i] = calc;
                    return;
                }
            }
        }

        /// <summary>
        /// Remove a calculation from the project
        /// </summary>
        /// <param name="id">Unique identifier of the calculation</param>
        internal void RemoveCalculation(string id)
        {
            for (int i = 0; i < _calculations.Count; i++)
            {
                if (_calculations[i].Id == id)
                {
                    // Only the first calculation with this id is removed.
                    _calculations.Remove(_calculations[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the transformer program object of the calculation
        /// </summary>
        /// <param name="calc"></param>
        /// <returns></returns>
        internal Transformer GetTransformer(Calculation calc)
        {
            try
            {
                // calc.Type is a type name resolved by reflection; the transformer type must have
                // a constructor taking a single TransformerSettings.
                Type transformerType = Type.GetType(calc.Type);
                TransformerSettings settings = null;

                if (!System.IO.File.Exists(calc.SettingsPath))
                {
                    // When the settings file is absent from disk it is restored from the archive
                    // entry "calculations/<Id>.dat" before deserializing.
                    ExtractZip("calculations/" + calc.Id + ".dat", calc.SettingsPath);
                }
                settings = Serialization.GetSettingFromFile<TransformerSettings>(calc.SettingsPath);
                return (Transformer)Activator.CreateInstance(transformerType, new object[] { settings });
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Returns the log message associated with the calculation
        /// </summary>
        /// <param name="id">Unique identifier of the calculation</param>
        /// <returns>Log message</returns>
        internal string GetLog(string id)
        {
            try
            {
                // search instance
                Calculation calc = GetCalculation(id);

                // An unknown id leaves calc null and the resulting exception ends in the empty
                // catch, so the method returns null.
                if (!System.IO.File.Exists(calc.LogPath))
                {
                    // The log is absent at this point, so the ReplaceIfNewest test in ExtractZip
                    // does not skip the copy.
                    ExtractZip("calculations/" + id + ".log", calc.LogPath, ExtractMode.ReplaceIfNewest);
                    Application.DoEvents();
                }
                if (System.IO.File.Exists(calc.LogPath))
                {
                    return System.IO.File.ReadAllText(calc.LogPath);
                }
            }
            catch (Exception) { }
            return null;
        }



        /// <summary>
        /// Produces a path built from the folder part of relativeTo, relative to absolutePath.
        /// Example: absolutePath "C:\App\Templates\x.tpl" and relativeTo "C:\App\Templates\" split
        /// into ["C:","App","Templates","x.tpl"] and ["C:","App","Templates",""]; the common root
        /// ends at index 2, "x.tpl" adds one "..\", no folders follow, and the file name "x.tpl" is
        /// appended, giving "..\x.tpl".
        /// </summary>
        private static string RelativePath(string absolutePath, string relativeTo)
        {
            // When relativeTo has no folder part its root is used instead; otherwise it is cut
            // back to its folder plus a trailing separator, so a file name at its end plays no
            // part.
            if (Path.GetDirectoryName(relativeTo) == "")
            {
                relativeTo = Path.GetPathRoot(relativeTo);
            }
            else
            {
                relativeTo = Path.GetDirectoryName(relativeTo) + Path.DirectorySeparatorChar;
            }
            string[] absoluteDirectories = absolutePath.Split(Path.DirectorySeparatorChar);
            string[] relativeDirectories = relativeTo.Split(Path.DirectorySeparatorChar);

            //Get the shortest of the two paths
            int length = absoluteDirectories.Length < relativeDirectories.Length ? 
                                absoluteDirectories.Length : relativeDirectories.Length;

            //Use to determine where in the loop we exited
            int lastCommonRoot = -1;
            int index;

            //Find common root
            for (index = 0; index < length; index++)
            {
                // Segments are compared exactly, so paths differing only in letter case share no
                // root from that segment on.
                if (absoluteDirectories[index] == relativeDirectories[index])
                    lastCommonRoot = index;
                else
                    break;
            }

            //If we didn't find a common prefix then return the absolute path
            if (lastCommonRoot == -1)
            {
                // No shared first segment means no relative form exists, and absolutePath is
                // returned unchanged.
                return absolutePath;
            }

            //Build up the relative path
            StringBuilder relativePath = new StringBuilder();

            //Add on the ..
            for (index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++)
            {
                // One "..\" for each non-empty segment of absolutePath after the common root,
                // counting a trailing file name as well.
                if (absoluteDirectories[index].Length > 0) relativePath.Append(".." + Path.DirectorySeparatorChar);
            }

            //Add on the folders
            for (index = lastCommonRoot + 1; index < relativeDirectories.Length - 1; index++)
            {
                relativePath.Append(relativeDirectories[index] + Path.DirectorySeparatorChar);
            }
            // When relativeTo ends with a separator its last segment is empty, so nothing is added
            // here.
            relativePath.Append(relativeDirectories[relativeDirectories.Length - 1]);
            // Path.GetFileName of absolutePath is empty when it ends with a separator, as in
            // GetRelativeFilePath's calls.
            relativePath.Append(Path.GetFileName(absolutePath));

            return relativePath.ToString();
        }

        /// <summary>
        /// Reverses the template form of RelativePath: "..\x.tpl" against "C:\App\Templates\" gives
        /// folder "C:\App\Templates", a trailing separator is added, the leading "..\" is dropped
        /// and the result is "C:\App\Templates\x.tpl". Only one leading "..\" is handled; other
        /// input comes back unchanged.
        /// </summary>
        private static string AbsolutePath(string relativePath, string relativeTo)
        {
            if (relativePath.StartsWith(".." + Path.DirectorySeparatorChar))
            {
                if (Path.GetDirectoryName(relativeTo) == "")
                {
                    relativeTo = Path.GetPathRoot(relativeTo);
                }
                else
                {
                    relativeTo = Path.GetDirectoryName(relativeTo);
                }
                if (!relativeTo.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    relativeTo = relativeTo + Path.DirectorySeparatorChar;
                }
                // The prefix is three characters because the directory separator is one character
                // long.
                relativePath = relativePath.Substring(3); // remove the leading ..\
                return relativeTo + relativePath;
                
            }
            else
            {
                return relativePath;
            }
        }
    
        /// <summary>
        /// Saves all the project informations in a ZIP file archive
        /// **CALL ME IN A THREAD !**
        /// </summary>
        private void SaveZip(object xmlFile)
        {
            // xmlFile is the scratch XML path that Save passes when it starts the thread.
            if (_zipfile == null)
                return;

            // Create a copy of the former archive if exists
            string tempsrc = Program.GetTempFile();
            try
            {
                if (System.IO.File.Exists(_zipfile))
                    System.IO.File.Copy(_zipfile, tempsrc, true);
            }
            catch (Exception) { }

            string tempfile = null;
            string entityName = null;
            List<string> filesToAdd = new List<string>();
            List<string> entityNames = new List<string>();
            List<string> tempfilesToDelete = new List<string>();

            // Add the project file to the input
            entityName = "project.xml";
            filesToAdd.Add(xmlFile.ToString());
            entityNames.Add(entityName);
            tempfilesToDelete.Add(xmlFile.ToString());

            //
            // add input files
            //
            if (Properties.Settings.Default.ProjectAutoAddFiles)
            {
                foreach (File f in _files)
                {
                    tempfile = f.Path;
                    entityName = "files/" + ZipEntryCleanName(tempfile);
                    if (filesToAdd.IndexOf(tempfile) == -1)
                    {
                        filesToAdd.Add(tempfile);
                        entityNames.Add(entityName);
                    }
                }
            }

            //
            // add calculations source files
            //
            foreach (Calculation c in _calculations)
            {
                tempfile = c.SettingsPath;
                entityName = "calculations/" + c.Id + ".dat";
                // Settings and logs are queued for every calculation without a duplicate check.
                filesToAdd.Add(tempfile);
                entityNames.Add(entityName);

                // calculation dependent files, storage limited to 25Mo (cf. max. grid DLL file size)
                if (c.CalculationDependencies != null)
                {
                    for (int i = 0; i < c.CalculationDependencies.Count; i++)
                    {
                        KeyValuePair<string, string> calcDependency = c.CalculationDependencies[i];
                        tempfile = calcDependency.Value;
                        if (System.IO.File.Exists(tempfile))
                        {
                            // Sizes are in thousands of bytes: a 30,000,000-byte dependency gives
                            // 30000, which is not below 25000, so it is not archived; dependencies
                            // missing from disk are skipped here too.
                            long sizeKo = (new System.IO.FileInfo(tempfile).Length / 1000);
                            if (filesToAdd.IndexOf(tempfile) == -1 && sizeKo < 25000)
                            {
                                entityName = entityName = "files/" + ZipEntryCleanName(tempfile);
                                filesToAdd.Add(tempfile);
                                entityNames.Add(entityName);
                            }
                        }
                    }
                }


                tempfile = c.LogPath;
                entityName = "calculations/" + c.Id + ".log";
                filesToAdd.Add(tempfile);
                entityNames.Add(entityName);

                if (c.ReportFiles != null)
                {
                    for (int i = 0; i < c.ReportFiles.Length; i++)
                    {
                        tempfile = c.ReportFiles[i];
                        if (filesToAdd.IndexOf(tempfile) == -1)
                        {
                            // Report entries are named by calculation id and index, so the first
                            // report of calculation X becomes "calculations/X_0.html"; outputs use
                            // the same scheme with ".out".
                            entityName = "calculations/" + c.Id + "_" + i.ToString() + ".html";
                            filesToAdd.Add(tempfile);
                            entityNames.Add(entityName);
                        }
                    }
                }
                if (c.OutputFiles != null)
                {
                    for (int i = 0; i < c.OutputFiles.Length; i++)
                    {
                        tempfile = c.OutputFiles[i];
                        if (filesToAdd.IndexOf(tempfile) == -1)
                        {
                            entityName = "calculations/" + c.Id + "_" + i.ToString() + ".out";
                            filesToAdd.Add(tempfile);
                            entityNames.Add(entityName);
                        }
                    }
                }
            }

            //
            // serialize Drawing settings
            //
            if (_drawing != null)
            {
                // Serialized settings go to temporary files, which are listed for deletion once
                // the archive is written.
                tempfile = Program.GetTempFile();
                dortavel.geodesy.drawing.Serialization.SetSettingToFile<DisplaySettings>(tempfile, _drawing);
                entityName = "drawing.dat";
                filesToAdd.Add(tempfile);
                entityNames.Add(entityName);
                tempfilesToDelete.Add(tempfile);
            }

            //
            // store history
            //
            string tempFileHistOp = Program.GetTempFile();
            Serialization.SetSettingToFile<List<HistoryWindow.HistoryOperation>>(tempFileHistOp, _historyOperations);
            entityName = "history.dat";
            filesToAdd.Add(tempFileHistOp);
            entityNames.Add(entityName);
            tempfilesToDelete.Add(tempFileHistOp);

            //
            // store warningmessages
            //
            string tempFileWarnings = Program.GetTempFile();
            Serialization.SetSettingToFile<List<WarningMessage>>(tempFileWarnings, _warningMessages);
            entityName = "warnings.dat";
            filesToAdd.Add(tempFileWarnings);
            entityNames.Add(entityName);
            tempfilesToDelete.Add(tempFileWarnings);


            //
            // check that all filesToAdd exists, otherwise extract the zipped version
            //
            for (int fi = filesToAdd.Count - 1; fi >= 0; fi--)
            {
                // Relative paths, such as those Migrate stores, are dropped from the archive.
                if (!Path.IsPathRooted(filesToAdd[fi])) // external reference => not added
                {
                    filesToAdd.RemoveAt(fi);
                    entityNames.RemoveAt(fi);
                }
                else if (!System.IO.File.Exists(filesToAdd[fi]))
                {
                    string tempExtract = Program.GetTempFile();

                    // The entry name itself is passed as filepath; ExtractZipTo matches it because
                    // cleaning leaves a name like "calculations/X.dat" unchanged.
                    if (ExtractZipTo(entityNames[fi], tempExtract, ExtractMode.Replace) && System.IO.File.Exists(tempExtract))
                    {
                        filesToAdd[fi] = tempExtract;
                    }
                    else
                    {
                        // Abort, Retry and Ignore are offered, with Ignore as the default button.
                        switch (MessageBox.Show(Program.LangResx.GetString("proj_msgFileSaveError", Program.Options.LangCulture).Replace("{FILE}", filesToAdd[fi]).Replace("\\n", "\n"),
                                                    Program.LangResx.GetString("log_msgProjectSave", Program.Options.LangCulture),
                                                    MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3))
                        {
                            case DialogResult.Retry:
                                {
                                    // check the same file again
                                    fi++;
                                    continue;
                                }

                            case DialogResult.Abort:
                                {
                                    // Abort stops before the archive is recreated, so the old
                                    // archive stays as it was.
                                    return;
                                }

                            case DialogResult.Ignore:
                                {
                                    filesToAdd.RemoveAt(fi);
                                    entityNames.RemoveAt(fi);
                                    break;
                                }
                        }
                    }
                }
            }


            FileStream fileStream = null;
            ZipOutputStream zipStream = null;
            //
            // Store the project
            // 
            while (true)
            {
                try
                {
                    fileStream = System.IO.File.Create(_zipfile);
                    zipStream = new ZipOutputStream(fileStream);
                }
                catch (Exception)
                {
                    if (MessageBox.Show(Program.LangResx.GetString("proj_msgCreateError", Program.Options.LangCulture).Replace("{FILE}", _zipfile).Replace("\\n", "\n"), 
                        Program.LangResx.GetString("log_msgProjectSave", Program.Options.LangCulture), MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                    {
                        try { System.IO.File.Copy(tempsrc, _zipfile, true); }
                        catch (Exception) { }
                        if (zipStream != null) zipStream.Close();
                        if (fileStream != null) fileStream.Close();
                        return;
                    }
                    else { continue; }
                }
                break;
            }


            // Names the file being written when an error occurs; "?" means none had been opened
            // yet.
            string currentFile = "?";
            try
            {
                byte[] buffer = new byte[4096];

                // Define compression level (0-9)
                zipStream.SetLevel(7);
                zipStream.UseZip64 = UseZip64.Off;
                for (int i = 0; i < filesToAdd.Count; i++)
                {
                    currentFile = filesToAdd[i];
                    ZipEntry zipEntry = new ZipEntry(entityNames[i]);
                    // Each entry is stamped with the save time, which ExtractZip in
                    // ReplaceIfNewest mode compares with the target file's last write time.
                    zipEntry.DateTime = System.DateTime.Now; // date info flags surface
                    zipStream.PutNextEntry(zipEntry);
                    buffer = new byte[4096];

                    using (FileStream fileSourceStream = System.IO.File.OpenRead(filesToAdd[i]))
                    {
                        StreamUtils.Copy(fileSourceStream, zipStream, buffer);
                    }
                    zipStream.CloseEntry();
                }
                // With IsStreamOwner set, closing the zip stream also closes the underlying file
                // stream.
                zipStream.IsStreamOwner = true; // close the given stream on disposing the zipstream
                zipStream.Close();
            }
            catch (Exception)
            {
                // The error text names the archive and the file being written; the backup copy of
                // the old archive is then restored.
                MessageBox.Show(Program.LangResx.GetString("proj_msgWriteError", Program.Options.LangCulture).Replace("{FILE}", _zipfile) + "\n" +
                                Program.LangResx.GetString("warn_colMsgSource", Program.Options.LangCulture) + ": " + currentFile,
                                Program.LangResx.GetString("log_msgProjectSave", Program.Options.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Error);
                fileStream.Close();
                try { System.IO.File.Copy(tempsrc, _zipfile, true); }
                catch (Exception) { }
            }
            fileStream.Close();


            // delete temporary source files
            for (int i = 0; i < tempfilesToDelete.Count; i++)
            {
                if (System.IO.File.Exists(tempfilesToDelete[i]))
                    try { System.IO.File.Delete(tempfilesToDelete[i]); }
                    catch (Exception) { }
            }

            // delete old archive
            if (System.IO.File.Exists(tempsrc))
                try { System.IO.File.Delete(tempsrc); }
                catch (Exception) { }

            // free memory
            entityNames.Clear(); entityNames = null;
            filesToAdd.Clear(); filesToAdd = null;
            tempfilesToDelete.Clear(); tempfilesToDelete = null;
        }

        /// <summary>
        /// Extract a given entry of the archive to the specified file
        /// **ZIP library does not supports UTF8 !! so only ASCII file can be extracted**
        /// </summary>
        /// <param name="entityName">Name of the entry in the archive</param>
        /// <param name="outputfile">Output path of the extracted file</param>
        /// <returns>Operation are successfull</returns>
        private bool ExtractZip(string entityName, string outputfile)
        {
            // Replace mode always overwrites the target.
            return ExtractZip(entityName, outputfile, ExtractMode.Replace);
        }


        /// <summary>
        /// Looks for an entry whose name matches entityName exactly, case included, and copies the
        /// first one found; exceptions from opening the archive propagate after the finally block
        /// closes it.
        /// </summary>
        private bool ExtractZip(string entityName, string outputfile, ExtractMode mode)
        {
            // extract files and folders
            ZipFile tempZip = null;
            try
            {
                tempZip = new ZipFile(System.IO.File.OpenRead(_zipfile));
                foreach (ZipEntry zipEntry in tempZip)
                {
                    if( zipEntry.IsFile
                        && zipEntry.Name == entityName)
                    {
                        // Only an existing target with content can block extraction; an empty file
                        // is always overwritten.
                        if (mode != ExtractMode.Replace && System.IO.File.Exists(outputfile) && (new FileInfo(outputfile).Length > 0))
                        {
                            if (mode == ExtractMode.NoReplace)
                            {
                                break;
                            }
                            // don't extract unless newest
                            if (mode == ExtractMode.ReplaceIfNewest &&
                                zipEntry.DateTime.CompareTo(System.IO.File.GetLastWriteTime(outputfile)) <= 0)
                            {
                                break;
                            }
                        }
                        byte[] streambytes = new byte[4096];
                        using (Stream zipStream = tempZip.GetInputStream(zipEntry))
                        using (FileStream newOutputFileStream = System.IO.File.Create(outputfile))
                        {
                            StreamUtils.Copy(zipStream, newOutputFileStream, streambytes);
                            // Processes pending window messages before the output file is closed.
                            Application.DoEvents(); // safety release
                        }
                        break;
                    }
                }
                // The result only reports whether the output file exists, so a target that already
                // existed counts as success even when the entry was missing or skipped.
                return System.IO.File.Exists(outputfile);
            }
            finally
            {
                if (tempZip != null)
                {
                    // Marking the archive as owner of its stream makes Close also close the
                    // FileStream opened above.
                    tempZip.IsStreamOwner = true;
                    tempZip.Close();
                }
            }
        }

        /// <summary>
        /// Extract a given file to its original path
        /// **ZIP library does not supports UTF8 !! so only ASCII file can be extracted**
        /// </summary>
        /// <param name="filepath">Path of the file in the archive (relative, for example: file.ext)</param>
        /// <returns>Operation are successfull</returns>
        internal bool ExtractZip(string filepath)
        {
            // Without an output path the entry is written back to filepath itself.
            return ExtractZipTo(filepath, null, ExtractMode.Replace);
        }

        /// <summary>
        /// Extract a given file to its original path
        /// **ZIP library does not supports UTF8 !! so only ASCII file can be extracted**
        /// </summary>
        /// <param name="filepath">Path of the file in the archive (relative, for example: file.ext)</param>
        /// <param name="mode">Extract mode if the file already exists</param>
        /// <returns>Operation are successfull</returns>
        internal bool ExtractZip(string filepath, ExtractMode mode)
        {
            return ExtractZipTo(filepath, null, mode);
        }

        /// <summary>
        /// Extract a given file to a specified path
        /// </summary>
        /// <param name="filepath">Path of the file in the archive</param>
        /// <param name="outputfile">Output path of the extracted file</param>
        /// <param name="mode">Extract mode if the file already exists</param>
        /// <returns>Operation are successfull</returns>
        internal bool ExtractZipTo(string filepath, string outputfile, ExtractMode mode)
        {
            // cancel if the ZIP file does not exists
            if (_zipfile == null || !System.IO.File.Exists(_zipfile))
            {
                return false;
            }

            // set the output file name if not specified
            if (outputfile == null)
            {
                outputfile = filepath;
            }

            bool success = false;

            // open the ZIP file
            ZipFile tempZip = null;
            try
            {
                tempZip = new ZipFile(System.IO.File.OpenRead(_zipfile));

                foreach (ZipEntry zipEntry in tempZip)
                {
                    // find the entry
                    if (zipEntry.IsFile)
                    {
                        // The existing-file test looks at filepath, not outputfile, and runs on
                        // the first file entry before its name is compared, so when it skips, no
                        // entry at all is extracted.
                        if (mode != ExtractMode.Replace && System.IO.File.Exists(filepath) && (new FileInfo(filepath).Length > 0))
                        {
                            if (mode == ExtractMode.NoReplace)
                            {
                                break;
                            }
                            // don't extract unless newest
                            if (mode == ExtractMode.ReplaceIfNewest &&
                                zipEntry.DateTime.CompareTo(System.IO.File.GetLastWriteTime(filepath)) <= 0)
                            {
                                break;
                            }
                        }
                        // found ??
                        string zipEntryName = zipEntry.Name;
                        // An entry matches under the cleaned path alone or with a "files/" or
                        // "calculations/" prefix, the forms SaveZip writes; "C:\Data\a.txt"
                        // matches "files/C/Data/a.txt".
                        if (zipEntryName == ZipEntryCleanName(filepath) ||
                            zipEntryName == ("files/" + ZipEntryCleanName(filepath)) ||
                            zipEntryName == ("calculations/" + ZipEntryCleanName(filepath)))
                        {
                            // write the file to memorystream
                            byte[] streambytes = new byte[4096];
                            Stream zipStream = tempZip.GetInputStream(zipEntry);

                            try
                            {
                                // The target folder is created when missing; any error while
                                // creating or writing ends the search, and the result below still
                                // reports whether the output exists.
                                if (!Directory.Exists(Path.GetDirectoryName(outputfile)))
                                {
                                    Directory.CreateDirectory(Path.GetDirectoryName(outputfile));
                                }

                                using (FileStream newOutputFileStream = System.IO.File.Create(outputfile))
                                {
                                    StreamUtils.Copy(zipStream, newOutputFileStream, streambytes);
                                }
                            }
                            catch (Exception) { break; }
                            break;
                        }
                    }
                }
                success = System.IO.File.Exists(outputfile);
            }
            catch (Exception) { }
            finally
            {
                if (tempZip != null)
                {
                    tempZip.IsStreamOwner = true;
                    tempZip.Close();
                }
            }

            return success;
        }

        /// <summary>
        /// Turns a path into an archive entry name. "C:\Data\a.txt" is rooted, so the colon goes,
        /// giving "C\Data\a.txt", then backslashes become slashes: "C/Data/a.txt". A UNC path
        /// "\\srv\share\f.txt" collapses to "\srv\share\f.txt", becomes "/srv/share/f.txt", and
        /// loses its leading slash: "srv/share/f.txt". Null gives the empty string.
        /// </summary>
        private static string ZipEntryCleanName(string name)
        {
            if (name == null)
            {
                return string.Empty;
            }

            if (Path.IsPathRooted(name))
            {
                // remove the unwanted directory separator char and its following directory separator
                name = name.Replace(":", "").Replace(@"\\", @"\");
            }
            name = name.Replace(@"\", "/");

            // Strip off any leading slashes for a rooted path.
            while (name.Length > 0 && name[0] == '/')
            {
                name = name.Remove(0,1);
            }
            return name;
        }
    }
}
