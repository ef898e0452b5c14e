/*
 * Loads, edits and saves a project that lives in one folder: an XML .gsp file named after the
 * folder, with history.dat, warnings.dat and drawing.dat beside it and data files and calculation
 * folders below it. ReadProjectFolder fills the files, calculations and windows lists from the
 * XML. Save writes the same element layout back, turning absolute paths into folder-relative ones
 * with GetRelativeFilePath, which GetAbsoluteFilePath resolves again on reading. In between, the
 * lists are the shared state: AddFile, RenameFile, ReplaceCalculation and the other methods change
 * them together with the files on disk, while the .gsp is rewritten only by Save. ZipFolder and
 * UnzipFolder pack and restore a whole project folder as a zip archive.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.lnaus;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.geosuite.project {
	internal class ProjectFolder {
		/// <summary>
		/// True for a project created without a folder; SetProjectFolder gives it a path but leaves
		/// this flag set.
		/// </summary>
		private bool _temporary;
		/// <summary>
		/// Project root folder without a trailing separator; every relative path in the .gsp is
		/// resolved against it, and it is null for a temporary or closed project.
		/// </summary>
		private string _path;
		/// <summary>
		/// Version text read from the .gsp, or "0.0.0" when a read project has no version element;
		/// Save writes the running build's version, not this value.
		/// </summary>
		private string _version;
		/// <summary>
		/// Last change time, kept in the .gsp as DateTime ticks.
		/// </summary>
		private DateTime _lastChange;
		/// <summary>
		/// Drawing display settings, set only by Save and written to drawing.dat when not null.
		/// </summary>
		private dortavel.geodesy.drawing.DisplaySettings _drawing;

		/// <summary>
		/// Data files of the project, each with its absolute path inside the project, the path it
		/// was added from, an optional format template and a file type.
		/// </summary>
		private List<File> _files = new List<File>();
		/// <summary>
		/// Calculations in list order; GetNewCalculationFolder numbers a new folder from the last
		/// entry.
		/// </summary>
		private List<Calculation> _calculations = new List<Calculation>();
		/// <summary>
		/// Windows restored from the .gsp; Save writes windows from its own argument, not from this
		/// list.
		/// </summary>
		private List<ProjectWindow> _windows = new List<ProjectWindow>();
		/// <summary>
		/// Replaced by Save when it gets a non-null list, then written to history.dat.
		/// </summary>
		private List<HistoryWindow.HistoryOperation> _historyOperations = new List<HistoryWindow.HistoryOperation>();
		/// <summary>
		/// Replaced by Save when it gets a non-null list, then written to warnings.dat.
		/// </summary>
		private List<WarningMessage> _warningMessages = new List<WarningMessage>();

		#region members

		internal bool IsTemporary {
			get { return _temporary; }
		}

		internal string FolderPath {
			get { return _path; }
		}

		internal string Version {
			get { return _version; }
		}

		internal DateTime LastChange {
			get { return _lastChange; }
		}

		/// <summary>
		/// The list getters hand out the live lists, so a caller changing them changes the state
		/// that Save writes.
		/// </summary>
		internal List<File> Files {
			get { return _files; }
		}

		internal List<Calculation> Calculations {
			get { return _calculations; }
		}

		internal List<ProjectWindow> Windows {
			get { return _windows; }
		}

		internal List<HistoryWindow.HistoryOperation> HistoryOperations {
			get { return _historyOperations; }
		}

		internal List<WarningMessage> WarningMessages {
			get { return _warningMessages; }
		}

		#endregion

		#region construction

		/// <summary>
		/// Creates a temporary project with no folder; Save and the path methods combine paths with
		/// _path, so they need a folder set with SetProjectFolder first.
		/// </summary>
		internal ProjectFolder() {
			this._temporary = true;
			this._path = null;
			this._version = Program.GetBuildVersion();
			this._lastChange = DateTime.Now;
		}

		/// <summary>
		/// Opens an existing project folder; "0.0.0" and the current time are defaults that stay
		/// when the .gsp lacks version or lastChange, and ReadProjectFolder may throw IOException
		/// or ProjectReadingException.
		/// </summary>
		internal ProjectFolder(string path) {
			this._temporary = false;
			this._path = path;
			this._version = "0.0.0";
			this._lastChange = DateTime.Now;
			this.ReadProjectFolder();
		}

		/// <summary>
		/// Reads in a fixed order: the .gsp XML, then history.dat, then warnings.dat. The .gsp is
		/// named after the folder itself, so folder "C:\Proj\Alpha" is read from
		/// "C:\Proj\Alpha\Alpha.gsp".
		/// </summary>
		private void ReadProjectFolder() {
			try {
				//Get gsp-Project File
				XmlDocument doc = new XmlDocument();
				string name = new DirectoryInfo(_path).Name;
				doc.Load(_path + Path.DirectorySeparatorChar + name + ".gsp");

				// The chain dortavel/geodesy/software/geodedit/project is followed through each
				// level's first child node, as Save builds it; if any name differs the whole XML
				// part is skipped without error and the lists stay empty, while history and
				// warnings still load.
				XmlNode node = doc.ChildNodes[0];
				if (node.Name == "dortavel") {
					node = node.ChildNodes[0];
					if (node.Name == "geodesy") {
						node = node.ChildNodes[0];
						if (node.Name == "software") {
							node = node.ChildNodes[0];
							if (node.Name == "geodedit") {
								XmlNode project = node.ChildNodes[0];
								if (project.Name == "project") {
									// descendant:: searches the whole subtree below project, so
									// the properties, files and calculations sections must each
									// occur exactly once there; zero or several make this throw,
									// which ends as ProjectReadingException.
									XmlNodeList propertiesNodes = project.SelectNodes("descendant::properties");
									if (propertiesNodes.Count == 1) {
										foreach (XmlNode curNode in propertiesNodes.Item(0).ChildNodes) {
											switch (curNode.Name) {
												case "version":
													this._version = curNode.InnerText;
													break;
												case "lastChange":
													// lastChange is stored as DateTime ticks, the format
													// Save writes with Ticks.ToString().
													this._lastChange = new DateTime(long.Parse(curNode.InnerText));
													break;
											}
										}
									} else {
										throw new Exception();
									}

									// Files
									XmlNodeList filesNodes = project.SelectNodes("descendant::files");
									if (filesNodes.Count == 1) {
										XmlNode filesNode = filesNodes.Item(0);
										XmlNodeList fileNodes = filesNode.SelectNodes("descendant::file");
										foreach (XmlNode fileNode in fileNodes) {
											string path = null;
											string originalPath = null;
											string formatTemplate = null;
											// Missing child elements leave these defaults; type
											// holds the integer value of the FileType enum.
											FileType type = FileType.Unknown;

											foreach (XmlNode curNode in fileNode.ChildNodes) {
												switch (curNode.Name) {
													case "path":
														path = this.GetAbsoluteFilePath(curNode.InnerText);
														break;
													case "origin":
														originalPath = this.GetAbsoluteFilePath(curNode.InnerText);
														break;
													case "template":
														// Template paths are stored relative to the
														// templates folder; AbsolutePath turns "..\name"
														// back into a path inside that folder and returns
														// any other text unchanged.
														formatTemplate = AbsolutePath(curNode.InnerText, Templates.GetTemplatesDir() + Path.DirectorySeparatorChar);
														break;
													case "type":
														type = (FileType)int.Parse(curNode.InnerText);
														break;
												}
											}
											this._files.Add(new File(path, originalPath, formatTemplate, type));
										}
									} else {
										throw new Exception();
									}

									// Calculations
									XmlNodeList calculationsNodes = project.SelectNodes("descendant::calculations");
									if (calculationsNodes.Count == 1) {
										XmlNode calculationsNode = calculationsNodes.Item(0);
										XmlNodeList calculationNodes = calculationsNode.SelectNodes("descendant::calculation");
										foreach (XmlNode calculationNode in calculationNodes) {
											string id = null;
											string calcName = null;
											string type = null;
											// A calculation without a lastExec element gets the
											// current time.
											DateTime lastExec = System.DateTime.Now;
											string settingsFolder = "";

											List<string> inputFiles = new List<string>();
											List<string> outputFiles = new List<string>();
											List<string> reportFiles = new List<string>();
											List<string> commandFiles = new List<string>();
											List<KeyValuePair<string, string>> calcDependencies = new List<KeyValuePair<string, string>>();

											foreach (XmlNode curNode in calculationNode.ChildNodes) {
												switch (curNode.Name) {
													case "id":
														id = curNode.InnerText;
														break;
													case "name":
														calcName = curNode.InnerText;
														break;
													case "type":
														type = curNode.InnerText;
														break;
													case "lastExec":
														lastExec = new DateTime(long.Parse(curNode.InnerText));
														break;
													case "folder":
														settingsFolder = this.GetAbsoluteFilePath(curNode.InnerText);
														break;
													case "inputFiles":
														foreach (XmlNode inputFileNode in curNode.ChildNodes) {
															inputFiles.Add(this.GetAbsoluteFilePath(inputFileNode.InnerText));
														}
														break;
													case "outputFiles":
														foreach (XmlNode outputFileNode in curNode.ChildNodes) {
															outputFiles.Add(this.GetAbsoluteFilePath(outputFileNode.InnerText));
														}
														break;
													case "reportFiles":
														foreach (XmlNode reportFileNode in curNode.ChildNodes) {
															reportFiles.Add(this.GetAbsoluteFilePath(reportFileNode.InnerText));
														}
														break;
													case "commandFiles":
														foreach (XmlNode commandFileNode in curNode.ChildNodes) {
															commandFiles.Add(this.GetAbsoluteFilePath(commandFileNode.InnerText));
														}
														break;
													case "calculationDependencies":
														foreach (XmlNode calcDependencyNode in curNode.ChildNodes) {
															// Each dependency element needs a name attribute,
															// which becomes the pair's Key; its text, a path, is
															// kept as written without GetAbsoluteFilePath,
															// matching Save, which writes dependency values
															// unchanged.
															calcDependencies.Add(new KeyValuePair<string, string>(calcDependencyNode.Attributes["name"].Value, calcDependencyNode.InnerText));
														}
														break;
												}
											}
											// The trailing null fills the Calculation
											// constructor's last parameter, the one
											// ReplaceCalculation calls fileProcObjId.
											this._calculations.Add(new Calculation(id, calcName, type, lastExec, settingsFolder, inputFiles.ToArray(), outputFiles.ToArray(), reportFiles.ToArray(), commandFiles.ToArray(), calcDependencies, null));
										}
									} else {
										throw new Exception();
									}

									//Windows
									XmlNodeList windowsNodes = project.SelectNodes("descendant::windows");
									// The windows section is optional: no section adds no windows,
									// and only more than one throws.
									if (windowsNodes.Count == 1) {
										XmlNode windowsNode = windowsNodes.Item(0);
										XmlNodeList windowNodes = windowsNode.SelectNodes("descendant::window");
										foreach (XmlNode windowNode in windowNodes) {
											string handle = null;
											string file = null;
											string template = null;
											bool readOnly = false;
											bool active = false;
											foreach (XmlNode curNode in windowNode.ChildNodes) {
												switch (curNode.Name) {
													case "id":
														handle = curNode.InnerText;
														break;
													case "file":
														// Save writes window files outside the project
														// folder as absolute paths and those inside as
														// relative ones, so rooted text is kept as it is.
														if (Path.IsPathRooted(curNode.InnerText)) {
															file = curNode.InnerText;
														} else {
															file = this.GetAbsoluteFilePath(curNode.InnerText);
														}
														break;
													case "template":
														// Only the template file name is stored; the path is
														// rebuilt inside the templates folder.
														template = Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + curNode.InnerText;
														break;
													case "locked":
														readOnly = bool.Parse(curNode.InnerText);
														break;
												}
											}
											// The active attribute exists only on the window Save
											// marked as activated.
											if (windowNode.Attributes.GetNamedItem("active") != null) {
												active = bool.Parse(windowNode.Attributes["active"].InnerText);
											}
											this._windows.Add(new ProjectWindow(handle, file, template, readOnly, active));
										}
									} else if (windowsNodes.Count > 1) {
										throw new Exception();
									}
								}
							}
						}
					}
				}

				// get History
				string historyFile = this._path + Path.DirectorySeparatorChar + "history.dat";
				if (System.IO.File.Exists(historyFile)) {
					// The list from the field initializer stays empty when history.dat does not
					// exist.
					this._historyOperations = Serialization.GetSettingFromFile<List<HistoryWindow.HistoryOperation>>(historyFile);
				}

				// get Warnings
				string warningsFile = this._path + Path.DirectorySeparatorChar + "warnings.dat";
				if (System.IO.File.Exists(warningsFile)) {
					this._warningMessages = Serialization.GetSettingFromFile<List<WarningMessage>>(warningsFile);
				}
			} catch (IOException ioExc) {
				// I/O errors such as a missing .gsp reach the caller unchanged; any other failure,
				// including the exceptions thrown above for wrong section counts and parse errors,
				// becomes a ProjectReadingException with a localized message naming the folder.
				throw ioExc;
			} catch (Exception) {
				throw new ProjectReadingException(Program.LangResx.GetString("file_msgFileOpenError", Program.Options.LangCulture).Replace("{FILE}", this._path));
			}
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Only changes the folder; nothing is read from it, and the lists keep their absolute
		/// paths, so a later Save writes them relative to the new folder.
		/// </summary>
		internal void SetProjectFolder(string folderPath) {
			this._path = folderPath;
		}

		/// <summary>
		/// Stores a FileProcessorBackup under the name "&lt;output base name&gt;_proc" in the
		/// output file's folder, e.g. output "C:\P\calc\T\0001\res.csv" gives "res_proc" in
		/// "C:\P\calc\T\0001"; RenameFile and RenameCalcOutputFiles move this side file as
		/// "&lt;base&gt;_proc.dat". A null processor writes nothing.
		/// </summary>
		internal void SaveCalcFileProcessor(FileProcessor fileProc) {
			if (fileProc == null) { return; }
			string outputFile = fileProc.OutputFile;

			FileProcessorBackup fileProcBackup = new FileProcessorBackup(fileProc.Id, fileProc.Description, fileProc.Filename, fileProc.FileFormatOptions, outputFile, fileProc.LogFile, fileProc.DrawingFile);
			Serialization.SetSettingToFile(Path.GetFileNameWithoutExtension(outputFile) + "_proc", fileProcBackup, Path.GetDirectoryName(outputFile));
		}

		/// <summary>
		/// Same as the overload above, but with an explicit output path in place of
		/// fileProc.OutputFile; a null argument writes nothing.
		/// </summary>
		internal void SaveCalcFileProcessor(FileProcessor fileProc, string outputfile) {
			if (fileProc == null || outputfile == null) { return; }

			FileProcessorBackup fileProcBackup = new FileProcessorBackup(fileProc.Id, fileProc.Description, fileProc.Filename, fileProc.FileFormatOptions, outputfile, fileProc.LogFile, fileProc.DrawingFile);
			Serialization.SetSettingToFile(Path.GetFileNameWithoutExtension(outputfile) + "_proc", fileProcBackup, Path.GetDirectoryName(outputfile));
		}

		/// <summary>
		/// Reads the "&lt;output base name&gt;_proc" backup from the calculation's settings folder,
		/// rebuilds the calculation's Transformer from its settings file and turns the backup into
		/// a FileProcessor bound to the calculation id; any exception gives null.
		/// </summary>
		internal FileProcessor GetCalcFileProcessor(string outputfile, ref Calculation calculation) {
			try {
				FileProcessorBackup fileProcBackup = Serialization.GetSettingFromFile<FileProcessorBackup>(Path.GetFileNameWithoutExtension(outputfile) + "_proc", calculation.SettingsFolder);
				string id = calculation.Id;
				Transformer transformer = GetTransformer(calculation);
				return fileProcBackup.ToFileProcessor(id, ref transformer);
			} catch (System.Exception) {

				return null;
			}
		}

		/// <summary>
		/// Builds the whole .gsp from the current lists and the given window state, then writes the
		/// .gsp, drawing.dat, history.dat and warnings.dat in that order. It returns false with one
		/// message when the .gsp cannot be written or another exception occurs; failures of the
		/// three .dat files only add localized messages to warnings and still return true. Drawing
		/// settings, history and warnings are replaced in memory before the .gsp is written, so
		/// they change even when false is returned.
		/// </summary>
		internal bool Save(List<HistoryWindow.HistoryOperation> historyOperations, List<WarningMessage> warningMessages, MainForm.FileWindowProperties[] fileWindows, bool drawingOpened, drawing.DisplaySettings drawingSettings, out string[] warnings) {
			List<string> warningsList = new List<string>();
			try {
				// open project file
				XmlDocument docProject = new XmlDocument();
				// This element chain is the one ReadProjectFolder walks by first child, so the two
				// must stay in step.
				XmlNode projectNode = docProject.AppendChild(docProject.CreateElement("dortavel")).
					AppendChild(docProject.CreateElement("geodesy")).
					AppendChild(docProject.CreateElement("software")).
					AppendChild(docProject.CreateElement("geodedit")).
					AppendChild(docProject.CreateElement("project"));
				XmlNode propertiesNode = projectNode.AppendChild(docProject.CreateElement("properties"));
				// Sections go under data, beside properties; the reader finds them with
				// descendant:: queries, so this extra level does not affect it.
				XmlNode dataNode = projectNode.AppendChild(docProject.CreateElement("data"));

				// version
				XmlElement versionElement = docProject.CreateElement("version");
				versionElement.InnerText = Program.GetBuildVersion();
				propertiesNode.AppendChild(versionElement);

				// last Change
				XmlElement lastChangeElement = docProject.CreateElement("lastChange");
				// Stored as ticks so the reader can rebuild the exact DateTime with new
				// DateTime(long).
				lastChangeElement.InnerText = DateTime.Now.Ticks.ToString();
				propertiesNode.AppendChild(lastChangeElement);

				// files
				XmlElement filesElement = docProject.CreateElement("files");
				for (int i = 0; i < this._files.Count; i++) {
					XmlElement fileElement = docProject.CreateElement("file");

					XmlElement pathElement = docProject.CreateElement("path");
					// Data file paths are stored relative to the project folder, e.g.
					// "C:\P\data\a.txt" in project "C:\P" becomes "data\a.txt".
					pathElement.InnerText = this.GetRelativeFilePath(this._files[i].Path);
					fileElement.AppendChild(pathElement);

					pathElement = docProject.CreateElement("origin");
					// The origin is written as stored; on reading, GetAbsoluteFilePath leaves a
					// rooted path as it is, because Path.Combine returns a rooted second argument
					// unchanged.
					pathElement.InnerText = this._files[i].OriginalPath;
					fileElement.AppendChild(pathElement);

					if (this._files[i].FormatTemplate != null) {
						pathElement = docProject.CreateElement("template");
						// Stored relative to the templates folder, e.g. "<templates>\x.tpl"
						// becomes "..\x.tpl"; files without a template get no element and read
						// back with a null template.
						pathElement.InnerText = RelativePath(this._files[i].FormatTemplate, Templates.GetTemplatesDir() + Path.DirectorySeparatorChar);
						fileElement.AppendChild(pathElement);
					}

					pathElement = docProject.CreateElement("type");
					// The enum is written as its integer value, which the reader casts back to
					// FileType.
					pathElement.InnerText = Convert.ToInt32(this._files[i].FileType).ToString();
					fileElement.AppendChild(pathElement);

					filesElement.AppendChild(fileElement);
				}
				dataNode.AppendChild(filesElement);

				// calculations
				XmlElement calculationsElement = docProject.CreateElement("calculations");
				for (int i = 0; i < this._calculations.Count; i++) {
					XmlElement calculationElement = docProject.CreateElement("calculation");

					XmlElement idElement = docProject.CreateElement("id");
					idElement.InnerText = this._calculations[i].Id;
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("name");
					idElement.InnerText = this._calculations[i].Name;
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("type");
					idElement.InnerText = this._calculations[i].Type;
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("lastExec");
					idElement.InnerText = this._calculations[i].LastExecution.Ticks.ToString();
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("folder");
					// The settings folder and the input, output, report and command paths are
					// stored relative to the project folder; dependency values below are stored as
					// they are.
					idElement.InnerText = this.GetRelativeFilePath(this._calculations[i].SettingsFolder);
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("inputFiles");
					foreach (string inputFile in this._calculations[i].InputFiles) {
						string file = this.GetRelativeFilePath(inputFile);
						XmlElement inputFileElement = docProject.CreateElement("inputFile");
						inputFileElement.InnerText = file;
						idElement.AppendChild(inputFileElement);
					}
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("outputFiles");
					// A null output, report, command or dependency list writes an empty element,
					// which reads back as empty.
					if (this._calculations[i].OutputFiles != null) {
						foreach (string outputFile in this._calculations[i].OutputFiles) {
							string file = this.GetRelativeFilePath(outputFile);
							XmlElement outputFileElement = docProject.CreateElement("outputFile");
							outputFileElement.InnerText = file;
							idElement.AppendChild(outputFileElement);
						}
					}
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("reportFiles");
					if (this._calculations[i].ReportFiles != null) {
						foreach (string reportFile in this._calculations[i].ReportFiles) {
							string file = this.GetRelativeFilePath(reportFile);
							XmlElement reportFileElement = docProject.CreateElement("reportFile");
							reportFileElement.InnerText = file;
							idElement.AppendChild(reportFileElement);
						}
					}
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("commandFiles");
					if (this._calculations[i].CommandFiles != null) {
						foreach (string commandFile in this._calculations[i].CommandFiles) {
							string file = this.GetRelativeFilePath(commandFile);
							XmlElement commandFileElement = docProject.CreateElement("commandFile");
							commandFileElement.InnerText = file;
							idElement.AppendChild(commandFileElement);
						}
					}
					calculationElement.AppendChild(idElement);

					idElement = docProject.CreateElement("calculationDependencies");
					if (this._calculations[i].CalculationDependencies != null) {
						foreach (KeyValuePair<string, string> calcDependency in this._calculations[i].CalculationDependencies) {
							string file = calcDependency.Value;
							XmlElement calcDependencyElement = docProject.CreateElement("calculationDependency");
							calcDependencyElement.InnerText = file;
							XmlAttribute nameAttribute = docProject.CreateAttribute("name");
							nameAttribute.InnerText = calcDependency.Key;
							calcDependencyElement.Attributes.Append(nameAttribute);
							idElement.AppendChild(calcDependencyElement);
						}
					}
					calculationElement.AppendChild(idElement);

					calculationsElement.AppendChild(calculationElement);
				}
				dataNode.AppendChild(calculationsElement);

				// The windows section is written only when some window is open; ReadProjectFolder
				// accepts it missing.
				if ((fileWindows != null && fileWindows.Length > 0) || drawingOpened) {
					// windows
					XmlElement windowsElement = docProject.CreateElement("windows");
					for (int i = 0; fileWindows != null && i < fileWindows.Length; i++) {
						// Windows without a file name are left out.
						if (fileWindows[i].Filename != null) {
							XmlElement windowElement = docProject.CreateElement("window");

							if (fileWindows[i].IsActivated) {
								XmlAttribute isActivatedAttribute = docProject.CreateAttribute("active");
								isActivatedAttribute.InnerText = "true";
								windowElement.Attributes.Append(isActivatedAttribute);
							}

							XmlElement idElement = docProject.CreateElement("id");
							idElement.InnerText = fileWindows[i].Handle;
							windowElement.AppendChild(idElement);

							idElement = docProject.CreateElement("file");
							// Files under the project folder are stored relative, others absolute;
							// the reader tells them apart with Path.IsPathRooted.
							if (fileWindows[i].Filename.StartsWith(this.FolderPath)) {
								idElement.InnerText = this.GetRelativeFilePath(fileWindows[i].Filename);
							} else {
								idElement.InnerText = fileWindows[i].Filename;
							}
							windowElement.AppendChild(idElement);

							idElement = docProject.CreateElement("template");
							// Only the template's file name is kept; the reader rebuilds the path
							// inside the templates folder.
							idElement.InnerText = Path.GetFileName(fileWindows[i].Template);
							windowElement.AppendChild(idElement);

							idElement = docProject.CreateElement("locked");
							idElement.InnerText = fileWindows[i].IsLocked.ToString();
							windowElement.AppendChild(idElement);

							windowsElement.AppendChild(windowElement);
						}
					}

					// drawing
					if (drawingOpened) {
						// The drawing gets a window entry with the id "CAD" and no file, template
						// or locked element, so it reads back with null file and template.
						XmlElement windowElement = docProject.CreateElement("window");

						XmlElement idElement = docProject.CreateElement("id");
						idElement.InnerText = "CAD";
						windowElement.AppendChild(idElement);

						windowsElement.AppendChild(windowElement);
					}
					dataNode.AppendChild(windowsElement);
				}
				this._drawing = drawingSettings;

				if (historyOperations != null) { this._historyOperations = historyOperations; }
				if (warningMessages != null) { this._warningMessages = warningMessages; }

				//General: Try to save the project
				string name = new DirectoryInfo(_path).Name;
				try {
					docProject.Save(this._path + Path.DirectorySeparatorChar + name + ".gsp");
				} catch (Exception) {
					warnings = new string[] { Program.LangResx.GetString("proj_msgFileSaveXmlError", Program.Options.LangCulture).Replace("{FILE}", Path.DirectorySeparatorChar + name + ".gsp") };
					return false;
				}

				//second: drawing settings
				if (this._drawing != null) {
					try {
						string filePath = this._path + Path.DirectorySeparatorChar + "drawing.dat";
						// Each .dat file is deleted before it is written again; a failure adds a
						// localized warning and the next file is still tried.
						if (System.IO.File.Exists(filePath)) {
							System.IO.File.Delete(filePath);
						}
						drawing.Serialization.SetSettingToFile(filePath, this._drawing);
					} catch (Exception) {
						warningsList.Add(Program.LangResx.GetString("proj_msgFileSaveDrawingError", Program.Options.LangCulture).Replace("{FILE}", Path.DirectorySeparatorChar + "drawing.dat"));
					}
				}

				//General: Try to save history
				try {
					string filePath = this._path + Path.DirectorySeparatorChar + "history.dat";
					if (System.IO.File.Exists(filePath)) {
						System.IO.File.Delete(filePath);
					}
					Serialization.SetSettingToFile(filePath, this._historyOperations);
				} catch (Exception) {
					warningsList.Add(Program.LangResx.GetString("proj_msgFileSaveHistoryError", Program.Options.LangCulture).Replace("{FILE}", Path.DirectorySeparatorChar + "history.dat"));
				}

				//General: Try to save warnings
				try {
					string filePath = this._path + Path.DirectorySeparatorChar + "warnings.dat";
					if (System.IO.File.Exists(filePath)) {
						System.IO.File.Delete(filePath);
					}
					Serialization.SetSettingToFile(filePath, this._warningMessages);
				} catch (Exception) {
					warningsList.Add(Program.LangResx.GetString("proj_msgFileSaveWarningsError", Program.Options.LangCulture).Replace("{FILE}", Path.DirectorySeparatorChar + "warnings.dat"));
				}

				docProject = null;

				warnings = warningsList.ToArray();
				return true;
			} catch (Exception exc) {
				warnings = new string[] { exc.Message };
				return false;
			}
		}

		/// <summary>
		/// Packs the project folder, subfolders and empty directories included, into zipFile, then
		/// extracts that archive again into a new folder under the program's temp directory, which
		/// is added to Program.TemporaryDirectories. A missing project folder or any exception
		/// gives false and resets the wait cursor.
		/// </summary>
		internal bool ZipFolder(string zipFile) {
			try {
				if (Directory.Exists(this.FolderPath)) {
					Application.UseWaitCursor = true;
					FastZip zip = new FastZip();
					zip.CreateEmptyDirectories = true;
					zip.CreateZip(zipFile, this.FolderPath, true, null);

					Application.DoEvents();

					// The temp folder is named after the base name of a fresh temp file name,
					// inside Program.GetTempDirectory().
					string tempDir = Program.GetTempDirectory() + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(Program.GetTempFile());
					Program.TemporaryDirectories.Add(tempDir);

					Application.UseWaitCursor = true;
					Application.DoEvents();

					zip = new FastZip();
					zip.CreateEmptyDirectories = true;
					zip.ExtractZip(zipFile, tempDir, null);
					Application.UseWaitCursor = false;
					return true;
				}
			} catch (Exception) {
				Application.UseWaitCursor = false;
			}
			return false;
		}

		/// <summary>
		/// Restores a project archive into a subfolder of destinationFolder named after the
		/// archive's .gsp entry. The archive must hold history.dat, warnings.dat and a .gsp entry;
		/// otherwise, or on any exception, the result is false with outputProjectFile null. On
		/// success outputProjectFile is the restored .gsp, e.g. entry "Alpha.gsp" and destination
		/// "C:\Restore" give "C:\Restore\Alpha\Alpha.gsp".
		/// </summary>
		internal static bool UnzipFolder(string zipFile, string destinationFolder, out string outputProjectFile) {
			outputProjectFile = null;
			try {
				if (System.IO.File.Exists(zipFile)) {
					Application.UseWaitCursor = true;
					bool hasHistoryFile = false;
					bool hasWarningsFile = false;
					string projectFile = null;

					using (FileStream fs = new FileStream(zipFile, FileMode.Open, FileAccess.Read)) {
						using (ZipFile zf = new ZipFile(fs)) {
							// Entries are matched by their full names, so history.dat and
							// warnings.dat count only at the archive root; the scan stops once all
							// three are found, and the .gsp kept is the last one seen until then.
							foreach (ZipEntry ze in zf) {
								if (!ze.IsDirectory) {
									if (ze.Name == "history.dat") {
										hasHistoryFile = true;
									} else if (ze.Name == "warnings.dat") {
										hasWarningsFile = true;
									} else if (ze.Name.EndsWith(".gsp")) {
										projectFile = ze.Name;
									}
								}

								if (hasHistoryFile && hasWarningsFile && projectFile != null) {
									break;
								}
							}
						}
					}

					Application.UseWaitCursor = false;
					if (!hasHistoryFile || !hasWarningsFile || projectFile == null) {
						return false;
					}

					// baseFolder is the full destination path with exactly one trailing separator,
					// so the prefix check below matches whole folder names: "C:\Restore\" is not a
					// prefix of "C:\RestoreX\Alpha".
					string baseFolder = Path.GetFullPath(destinationFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
					// The project folder name is the .gsp entry name up to ".gsp", e.g.
					// "Alpha.gsp" gives "Alpha".
					destinationFolder = Path.Combine(destinationFolder, projectFile.Substring(0, projectFile.IndexOf(".gsp")));
					// A project name whose combined path resolves outside destinationFolder, for
					// example through ".." segments or a rooted name, is refused with false before
					// anything is deleted or extracted.
					if (!Path.GetFullPath(destinationFolder).StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase)) {
						return false;
					}

					// if any folder in temp with the same name exists, delete it first
					if (Directory.Exists(destinationFolder)) {
						// An existing target folder is replaced only after the user agrees;
						// declining returns true with outputProjectFile still null, and so does
						// cancelling after a failed delete. Retry loops until both
						// Directory.Delete and the re-creation succeed.
						if (MessageBox.Show(Program.LangResx.GetString("proj_msgRestoreReplace", Program.Options.LangCulture).Replace("{DIR}", destinationFolder).Replace("\\n", "\n"), Program.LangResx.GetString("proj_ctxtMnuProjRestore", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
							bool deleteSuccess = false;
							while (deleteSuccess == false) {
								try {
									Directory.Delete(destinationFolder, true);
									Application.DoEvents();

									Directory.CreateDirectory(destinationFolder);
									deleteSuccess = true;
								} catch (Exception) {
									if (MessageBox.Show(Program.LangResx.GetString("main_msgDirectoryDeleteError", Program.Options.LangCulture).Replace("{DIR}", destinationFolder).Replace("\\n", "\n"), Program.LangResx.GetString("proj_ctxtMnuProjRestore", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry) {
										deleteSuccess = false;
									} else {
										return true;
									}
								}
							}
						} else {
							return true;
						}
					}

					Application.UseWaitCursor = true;
					Application.DoEvents();

					FastZip zip = new FastZip();
					zip.RestoreAttributesOnExtract = true;
					zip.RestoreDateTimeOnExtract = true;
					zip.CreateEmptyDirectories = true;
					zip.ExtractZip(zipFile, destinationFolder, null);
					Application.UseWaitCursor = false;

					outputProjectFile = Path.Combine(destinationFolder, projectFile);
					return true;
				}
			} catch (Exception) {
				Application.UseWaitCursor = false;
			}
			return false;
		}

		/// <summary>
		/// Resets path, version and time as for a new temporary project; the lists and the
		/// temporary flag keep their values.
		/// </summary>
		internal void Close() {
			this._path = null;
			this._version = Program.GetBuildVersion();
			this._lastChange = DateTime.Now;
		}

		/// <summary>
		/// Registers a data file and returns its project entry, or null when nothing was added. A
		/// file from outside the project folder is copied into "&lt;project&gt;\data"; if that name
		/// is taken by a file the project does not know, a number is added, e.g. "pts.csv" becomes
		/// "pts_2.csv", then "pts_3.csv". A file already in the project is replaced only when
		/// forceReplaceIfExists is set or the user agrees after a last-write-time comparison.
		/// </summary>
		internal File AddFile(string path, string template, FileType type, bool forceReplaceIfExists) {
			File file = null;
			string realfile = path;
			// A plain text prefix test: a path counts as inside the project when its directory
			// text begins with the folder path.
			if (!Path.GetDirectoryName(path).StartsWith(this._path)) {
				realfile = Path.Combine(this._path, "data" + Path.DirectorySeparatorChar + Path.GetFileName(path));
			}

			// The data folder is created only when the file is to be copied there.
			if (realfile.CompareTo(path) != 0 && !Directory.Exists(Path.GetDirectoryName(realfile))) {
				Directory.CreateDirectory(Path.GetDirectoryName(realfile));
			}

			// Checked against the source path both as a project path and as an original path, so a
			// re-added outside file is found by its origin.
			bool fileIsInProject = this.IsFileInProject(path, false, true);
			// Numbering is used only for a clash with a file that is not registered; a registered
			// file keeps its name so it can be replaced.
			if (realfile != path && !fileIsInProject && System.IO.File.Exists(realfile)) {
				for (int i = 2; i < int.MaxValue; i++) {
					realfile = Path.Combine(this._path, "data" + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(path) + "_" + i.ToString() + Path.GetExtension(path));
					if (!System.IO.File.Exists(realfile)) { break; }
				}
			}

			// Forced or new files are copied, and any old entry for the target path removed,
			// before the new entry is added; a copy error shows a message and returns null.
			if (forceReplaceIfExists == true || fileIsInProject == false) {
				//ADD file directly
				try {
					//copy file to destination
					if (path != realfile) { System.IO.File.Copy(path, realfile, true); }

					//delete project entry if it already exists
					if (fileIsInProject) {
						this.RemoveFile(realfile);
					}

					//add project entry
					file = new File(realfile, path, template, type);
					this._files.Add(file);
				} catch (Exception) {
					MessageBox.Show(Program.LangResx.GetString("proj_msgFileAddError", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{INPUT}", path).Replace("{OUTPUT}", realfile), Program.LangResx.GetString("proj_tsAdd", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return null;
				}
			} else {
				// Otherwise the copy in the project is compared with the source by last write
				// time: a newer source asks with Yes as default, an older source asks with No as
				// default, and equal times change nothing. No and equal times both return null,
				// since file stays null.
				DateTime sourceFile = System.IO.File.GetLastWriteTime(path);
				DateTime destFile = System.IO.File.GetLastWriteTime(realfile);
				if (sourceFile > destFile) {
					// overwrite
					DialogResult answer = MessageBox.Show(Program.LangResx.GetString("proj_msgFileAddReplaceOlder", Program.Options.LangCulture).Replace("{FILE}", path).Replace("{OLD}", destFile.ToShortDateString() + " " + destFile.ToShortTimeString()).Replace("{NEW}", sourceFile.ToShortDateString() + " " + sourceFile.ToShortTimeString()), Program.LangResx.GetString("proj_tsAdd", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					switch (answer) {
						case DialogResult.No:
							break;
						case DialogResult.Yes:
							try {
								System.IO.File.Copy(path, realfile, true);
								this.RemoveFile(realfile);
								file = new File(realfile, path, template, type);
								this._files.Add(file);
							} catch (Exception) {
								MessageBox.Show(Program.LangResx.GetString("proj_msgFileAddError", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{INPUT}", path).Replace("{OUTPUT}", realfile), Program.LangResx.GetString("proj_tsAdd", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return null;
							}
							break;
						case DialogResult.Cancel:
							return null;
					}
				} else if (sourceFile < destFile) {
					// overwrite?
					DialogResult answer = MessageBox.Show(Program.LangResx.GetString("proj_msgFileAddReplaceNewer", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{FILE}", path).Replace("{OLD}", sourceFile.ToShortDateString() + " " + sourceFile.ToShortTimeString()).Replace("{NEW}", destFile.ToShortDateString() + " " + destFile.ToShortTimeString()), Program.LangResx.GetString("proj_tsAdd", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
					switch (answer) {
						case DialogResult.No:
							break;
						case DialogResult.Yes:
							try {
								System.IO.File.Copy(path, realfile, true);
								this.RemoveFile(realfile);
								file = new File(realfile, path, template, type);
								this._files.Add(file);
							} catch (Exception) {
								MessageBox.Show(Program.LangResx.GetString("proj_msgFileAddError", Program.Options.LangCulture).Replace("\\n", "\n").Replace("{INPUT}", path).Replace("{OUTPUT}", realfile), Program.LangResx.GetString("proj_tsAdd", Program.Options.LangCulture).TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return null;
							}
							break;
						case DialogResult.Cancel:
							return null;
					}
				}
			}
			return file;
		}

		/// <summary>
		/// Exact, case-sensitive match on the stored path; the first match wins and a null path
		/// gives null.
		/// </summary>
		internal File GetFile(string path) {
			if (path == null) { return null; }
			for (int i = 0; i < this._files.Count; i++) {
				if (this._files[i].Path == path) {
					return this._files[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Same lookup as GetFile, but on the path the file was added from.
		/// </summary>
		internal File GetFileByOriginalPath(string originalPath) {
			if (originalPath == null) { return null; }
			for (int i = 0; i < this._files.Count; i++) {
				if (this._files[i].OriginalPath == originalPath) {
					return this._files[i];
				}
			}
			return null;
		}

		internal KeyValuePair<Calculation, FileVersion[]>[] GetCalcFileVersion(string[] filePaths) {
			List<KeyValuePair<Calculation, FileVersion[]>> versionCalcList = new List<KeyValuePair<Calculation, FileVersion[]>>();
			for (int c = 0; c < this.Calculations.Count; c++) {
				List<FileVersion> filesList = new List<FileVersion>();
				if (this.Calculations[c].InputFiles != null) {
					for (int i = 0; i < this.Calculations[c].InputFiles.Length; i++) {
						if (this.Calculations[c].InputFiles[i] != null) {
							for (int f = 0; f < filePaths.Length; f++) {
								if (this.Calculations[c].InputFiles[i] == filePaths[f]) {
									//return backup input file
									try {
										string backupFilePath = Path.Combine(Path.Combine(this.Calculations[c].SettingsFolder, "backup"), (i + 1).ToString() + "_" + Path.GetFileName(filePaths[f]));
										filesList.Add(new FileVersion(Program.LangResx.GetString("calc_msgDepCalcInput", Program.Options.LangCulture), backupFilePath));
									} catch (Exception) { }
								}
							}
						}
					}
				}

				if (this.Calculations[c].CalculationDependencies != null) {
					for (int i = 0; i < this.Calculations[c].CalculationDependencies.Count; i++) {
						if (this.Calculations[c].CalculationDependencies[i].Value != null) {
							for (int f = 0; f < filePaths.Length; f++) {
								if (this.Calculations[c].CalculationDependencies[i].Value == filePaths[f]) {
									try {
										string backupFileName = this.Calculations[c].CalculationDependencies[i].Key + Path.GetExtension(this.Calculations[c].CalculationDependencies[i].Value);
										string backupFilePath = Path.Combine(Path.Combine(this.Calculations[c].SettingsFolder, "backup"), backupFileName);
										// The label resource is looked up as "calc_msgDep" plus
										// the dependency key.
										filesList.Add(new FileVersion(Program.LangResx.GetString("calc_msgDep" + this.Calculations[c].CalculationDependencies[i].Key, Program.Options.LangCulture), backupFilePath));
									} catch (Exception) { }
								}
							}
						}
					}
				}

				if (filesList.Count > 0) {
					versionCalcList.Add(new KeyValuePair<Calculation, FileVersion[]>(this.Calculations[c], filesList.ToArray()));
				}
			}
			return versionCalcList.ToArray();
		}

		/// <summary>
		/// Moves a project file entry from oldpath to newpath and rewrites every calculation
		/// reference to it. The entry is re-added through AddFile with forced replacement, and
		/// newpath is set to the path AddFile actually used, which differs when the file lands in
		/// the data folder. If AddFile returns null the method returns at once, before calculations
		/// are touched. The old file is deleted from disk and its entry removed; the result is true
		/// when anything changed.
		/// </summary>
		internal bool RenameFile(string oldpath, ref string newpath) {
			bool hasToBeChanged = false;

			// files
			for (int i = 0; i < this._files.Count; i++) {
				if (this._files[i].Path == oldpath) {
					File newFile = this.AddFile(newpath, this._files[i].FormatTemplate, this._files[i].FileType, true);
					if (newFile == null) { return hasToBeChanged; }
					newpath = newFile.Path;
					// a new name that differs only in case is the same file on Windows: it is not deleted
					if (string.Compare(oldpath, newpath, StringComparison.OrdinalIgnoreCase) != 0) {
						try { System.IO.File.Delete(oldpath); } catch (Exception) { }
					}
					this.RemoveFile(oldpath);
					hasToBeChanged = true;
				}
			}

			// calculations
			for (int c = 0; c < this._calculations.Count; c++) {
				if (this._calculations[c].InputFiles != null) {
					for (int i = 0; i < this._calculations[c].InputFiles.Length; i++) {
						if (this._calculations[c].InputFiles[i] == oldpath) {
							this._calculations[c].InputFiles[i] = newpath;
							hasToBeChanged = true;
						}
					}
				}

				if (this._calculations[c].OutputFiles != null) {
					for (int i = 0; i < this._calculations[c].OutputFiles.Length; i++) {
						if (this._calculations[c].OutputFiles[i] == oldpath) {
							this._calculations[c].OutputFiles[i] = newpath;
							hasToBeChanged = true;

							//rename fileProcessorObj
							string oldFileProcObj = Path.Combine(Path.GetDirectoryName(oldpath), Path.GetFileNameWithoutExtension(oldpath) + "_proc.dat");
							if (System.IO.File.Exists(oldFileProcObj)) {
								string newFileProcObj = Path.Combine(Path.GetDirectoryName(newpath), Path.GetFileNameWithoutExtension(newpath) + "_proc.dat");
								try { System.IO.File.Move(oldFileProcObj, newFileProcObj); } catch (Exception) { }
							}
						}
					}
				}

				if (this._calculations[c].ReportFiles != null) {
					for (int i = 0; i < this._calculations[c].ReportFiles.Length; i++) {
						if (this._calculations[c].ReportFiles[i] == oldpath) {
							this._calculations[c].ReportFiles[i] = newpath;
							hasToBeChanged = true;
						}
					}
				}

				if (this._calculations[c].CalculationDependencies != null) {
					for (int i = 0; i < this._calculations[c].CalculationDependencies.Count; i++) {
						if (this._calculations[c].CalculationDependencies[i].Value == oldpath) {
							this._calculations[c].CalculationDependencies[i] = new KeyValuePair<string, string>(this._calculations[c].CalculationDependencies[i].Key, newpath);
							hasToBeChanged = true;
						}
					}
				}
			}
			return hasToBeChanged;
		}

		/// <summary>
		/// Renames every output and report file of the calculation with calcId to newBaseName,
		/// keeping each file's folder and extension, e.g. "...\0003\out.csv" with "final" becomes
		/// "...\0003\final.csv". Each moved pair is returned as {old, new}; files that could not be
		/// moved are listed in errors and keep their old entry.
		/// </summary>
		internal List<string[]> RenameCalcOutputFiles(string calcId, string newBaseName, out string[] errors) {
			List<string[]> renamedFiles = new List<string[]>();
			List<string> filesWithErrors = new List<string>();

			for (int c = 0; c < this._calculations.Count; c++) {
				if (this._calculations[c].Id == calcId) {
					if (this._calculations[c].OutputFiles != null) {
						for (int i = 0; i < this._calculations[c].OutputFiles.Length; i++) {
							string oldFile = this._calculations[c].OutputFiles[i];
							string newFile = Path.Combine(Path.GetDirectoryName(this._calculations[c].OutputFiles[i]), newBaseName + Path.GetExtension(this._calculations[c].OutputFiles[i]));
							// Files that already have the target name are skipped.
							if (oldFile != newFile) {
								try {
									System.IO.File.Move(oldFile, newFile);
									this._calculations[c].OutputFiles[i] = newFile;
									renamedFiles.Add(new string[] { oldFile, newFile });
								} catch (System.Exception) {
									filesWithErrors.Add(oldFile);
								}
								//rename fileProcessorObj
								string oldFileProcObj = Path.Combine(Path.GetDirectoryName(oldFile), Path.GetFileNameWithoutExtension(oldFile) + "_proc.dat");
								if (System.IO.File.Exists(oldFileProcObj)) {
									string newFileProcObj = Path.Combine(Path.GetDirectoryName(newFile), Path.GetFileNameWithoutExtension(newFile) + "_proc.dat");
									try { System.IO.File.Move(oldFileProcObj, newFileProcObj); } catch (Exception) { }
								}
							}
						}
					}

					if (this._calculations[c].ReportFiles != null) {
						for (int i = 0; i < this._calculations[c].ReportFiles.Length; i++) {
							// Path.Combine returns the report path unchanged when it is already
							// rooted, so absolute report paths are moved as stored.
							string oldFile = Path.Combine(this._path, this._calculations[c].ReportFiles[i]);
							string newFile = Path.Combine(Path.GetDirectoryName(this._calculations[c].ReportFiles[i]), newBaseName + Path.GetExtension(this._calculations[c].ReportFiles[i]));
							if (oldFile != newFile) {
								try {
									System.IO.File.Move(oldFile, newFile);
									this._calculations[c].ReportFiles[i] = newFile;
									renamedFiles.Add(new string[] { oldFile, newFile });
								} catch (System.Exception) {
									filesWithErrors.Add(oldFile);
								}
							}
						}
					}
				}
			}
			errors = filesWithErrors.ToArray();
			return renamedFiles;
		}

		/// <summary>
		/// Removes only the first entry whose path matches exactly; the file on disk is left alone.
		/// </summary>
		internal void RemoveFile(string path) {
			if (this._files != null) {
				for (int i = 0; i < this._files.Count; i++) {
					if (this._files[i].Path == path) {
						this._files.Remove(this._files[i]);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Tells whether a path is a registered data file; includeOriginalPath also matches the
		/// path a file was added from, and includeCalculations also matches any calculation's log,
		/// output, report or dependency path. Input files of calculations are not checked.
		/// </summary>
		internal bool IsFileInProject(string path, bool includeCalculations, bool includeOriginalPath) {
			for (int c = 0; c < this._files.Count; c++) {
				if (this._files[c].Path == path) {
					return true;
				} else if (includeOriginalPath && this._files[c].OriginalPath == path) {
					return true;
				}
			}

			if (includeCalculations) {
				for (int c = 0; c < this._calculations.Count; c++) {
					if (this._calculations[c].LogPath != null) {
						if (this._calculations[c].LogPath == path) { return true; }
					}

					if (this._calculations[c].OutputFiles != null) {
						for (int i = 0; i < this._calculations[c].OutputFiles.Length; i++) {
							if (this._calculations[c].OutputFiles[i] != null) {
								if (this._calculations[c].OutputFiles[i] == path) { return true; }
							}
						}
					}

					if (this._calculations[c].ReportFiles != null) {
						for (int i = 0; i < this._calculations[c].ReportFiles.Length; i++) {
							if (this._calculations[c].ReportFiles[i] != null) {
								if (this._calculations[c].ReportFiles[i] == path) { return true; }
							}
						}
					}

					if (this._calculations[c].CalculationDependencies != null) {
						for (int i = 0; i < this._calculations[c].CalculationDependencies.Count; i++) {
							if (this._calculations[c].CalculationDependencies[i].Value != null) {
								if (this._calculations[c].CalculationDependencies[i].Value == path) { return true; }
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Classifies a path by the roles it plays: the type stored for the data file is the
		/// starting value, and each matching calculation role overwrites it, so the last match
		/// found wins. Calculations that use the path as input or dependency are collected in
		/// inputCalcIds, and the calculation that produced it is returned in outputCalcId, or null
		/// if none.
		/// </summary>
		internal FileType GetProjectFileType(string path, out string[] inputCalcIds, out string outputCalcId) {
			FileType fileType = FileType.Unknown;
			List<string> inputCalcIdsList = new List<string>();
			outputCalcId = null;
			for (int i = 0; i < this._files.Count; i++) {
				if (this._files[i].Path == path) {
					fileType = this._files[i].FileType;
					break;
				}
			}

			// which file? input, output, ...
			for (int c = 0; c < this._calculations.Count; c++) {
				if (this._calculations[c].InputFiles != null) {
					for (int i = 0; i < this._calculations[c].InputFiles.Length; i++) {
						if (this._calculations[c].InputFiles[i] != null && this._calculations[c].InputFiles[i] == path) {
							// Inputs of an "LTOP" calculation count as measurements; inputs of
							// every other calculation count as coordinates.
							if (this._calculations[c].Type == "LTOP") {
								fileType = FileType.Measures;
							} else {
								fileType = FileType.Coordinates;
							}
							inputCalcIdsList.Add(this._calculations[c].Id); //can also be the result of another calculation
							break;
						}
					}
				}

				if (this._calculations[c].LogPath != null) {
					if (this._calculations[c].LogPath == path) {
						fileType = FileType.CalculationLog;
						outputCalcId = this._calculations[c].Id;
						// A log match ends the search over all calculations, not just this one.
						break;
					}
				}

				if (this._calculations[c].OutputFiles != null) {
					for (int i = 0; i < this._calculations[c].OutputFiles.Length; i++) {
						if (this._calculations[c].OutputFiles[i] != null) {
							if (this._calculations[c].OutputFiles[i] == path) {
								fileType = FileType.Coordinates;
								outputCalcId = this._calculations[c].Id;
								break;
							}
						}
					}
				}

				if (this._calculations[c].ReportFiles != null) {
					for (int i = 0; i < this._calculations[c].ReportFiles.Length; i++) {
						if (this._calculations[c].ReportFiles[i] != null) {
							if (this._calculations[c].ReportFiles[i] == path) {
								fileType = FileType.CalculationProtocol;
								outputCalcId = this._calculations[c].Id;
								break;
							} else if (Path.GetExtension(path) == ".html" && this._calculations[c].ReportFiles[i] != null && this._calculations[c].Type.Split(',')[0].EndsWith("LnausTransformer")) { //take also other checkreports produced by lnaustransformer
								string checktableName = null;
								if (this._calculations[c].ReportFiles[i].LastIndexOf(LnausTransformer.ExtFascHtml) > 0) {
									checktableName = this._calculations[c].ReportFiles[i].Substring(0, this._calculations[c].ReportFiles[i].LastIndexOf(LnausTransformer.ExtFascHtml));
								} else if (this._calculations[c].ReportFiles[i].LastIndexOf(LnausTransformer.ExtProtHtml) > 0) {
									checktableName = this._calculations[c].ReportFiles[i].Substring(0, this._calculations[c].ReportFiles[i].LastIndexOf(LnausTransformer.ExtProtHtml));
								} else {
									break;
								}
								if (checktableName == Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path))) {
									fileType = FileType.CalculationProtocol;
									outputCalcId = this._calculations[c].Id;
									break;
								}
							}
						}
					}
				}

				if (this._calculations[c].CalculationDependencies != null) {
					for (int i = 0; i < this._calculations[c].CalculationDependencies.Count; i++) {
						if (this._calculations[c].CalculationDependencies[i].Value != null) {
							if (this._calculations[c].CalculationDependencies[i].Value == path) {
								fileType = FileType.CalculationSettings;
								inputCalcIdsList.Add(this._calculations[c].Id);
								break;
							}
						}
					}
				}

				if (this._calculations[c].DifferencesFiles != null) {
					for (int i = 0; i < this._calculations[c].DifferencesFiles.Length; i++) {
						if (this._calculations[c].DifferencesFiles[i] != null) {
							if (this._calculations[c].DifferencesFiles[i] == path) {
								fileType = FileType.CoordinateDifferences;
								outputCalcId = this._calculations[c].Id;
								break;
							}
						}
					}
				}
			}

			inputCalcIds = inputCalcIdsList.ToArray();

			return fileType;
		}

		#region File Paths

		/// <summary>
		/// The project folder is passed as absolutePath and the file as relativeTo, so RelativePath
		/// yields the folder part and the file name is added: for project "C:\P" and
		/// "C:\P\data\a.txt" RelativePath returns "data\" and the result is "data\a.txt".
		/// </summary>
		internal string GetRelativeFilePath(string absFilepath) {
			return RelativePath(this._path + Path.DirectorySeparatorChar, absFilepath) + Path.GetFileName(absFilepath);
		}

		/// <summary>
		/// Path.Combine keeps a rooted relFilepath as it is, so absolute entries in the .gsp load
		/// unchanged.
		/// </summary>
		internal string GetAbsoluteFilePath(string relFilepath) {
			return Path.Combine(this._path, relFilepath);
		}

		#endregion

		#region Calculations

		/// <summary>
		/// Builds "&lt;project&gt;\calc\&lt;transformer name&gt;\NNNN", where NNNN is one more than
		/// the number in the last calculation's settings folder name, padded to four digits: a last
		/// folder "...\0007" gives "0008", and a project without calculations gives "0001". That
		/// folder name must be a number, or int.Parse throws; the folder is not created here.
		/// </summary>
		internal string GetNewCalculationFolder(string calcTransformerName) {
			string folderPath = this.FolderPath + Path.DirectorySeparatorChar + "calc" + Path.DirectorySeparatorChar + calcTransformerName + Path.DirectorySeparatorChar;
			int maxCalCount = 0;
			if (this._calculations.Count > 0) {
				maxCalCount = int.Parse(new DirectoryInfo(this._calculations[this._calculations.Count - 1].SettingsFolder).Name);
			}
			return folderPath + (maxCalCount + 1).ToString("0000");
		}

		/// <summary>
		/// Adds a calculation with no files yet and returns the Id the Calculation constructor
		/// assigns.
		/// </summary>
		internal string AddCalculation(string name, string type, DateTime lastExec, string settingsFolder, TransformerSettings settings) {
			Calculation calc = new Calculation(name, type, lastExec, settingsFolder, settings, null, null, null, null, null, null);
			this._calculations.Add(calc);
			return calc.Id;
		}

		internal Calculation GetCalculation(string id) {
			for (int i = 0; i < this._calculations.Count; i++) {
				if (this._calculations[i].Id == id) {
					return this._calculations[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Swaps the calculation with the given id for one built from the arguments; an unknown id
		/// does nothing. Output, report and command files the old calculation had but the new one
		/// lacks are removed from the project file list, not from disk. With the
		/// ProjectArchiveFiles setting on, input and dependency files are copied into
		/// "&lt;settingsFolder&gt;\backup" under the names GetCalcFileVersion expects; failed
		/// copies are ignored, and inputFiles must not be null then.
		/// </summary>
		internal void ReplaceCalculation(string id, string name, string type, DateTime lastExec, string settingsFolder, string[] inputFiles, string[] outputFiles, string[] reportFiles, string[] commandFiles, List<KeyValuePair<string, string>> calcDependencies, string fileProcObjId) {
			for (int i = 0; i < this._calculations.Count; i++) {
				if (this._calculations[i].Id == id) {
					Calculation c = new Calculation(id, name, type, lastExec, settingsFolder, inputFiles, outputFiles, reportFiles, commandFiles, calcDependencies, fileProcObjId);

					List<string> oldOutputFilesList = new List<string>();
					if (this._calculations[i].OutputFiles != null) { oldOutputFilesList.AddRange(this._calculations[i].OutputFiles); }
					List<string> oldReportFilesList = new List<string>();
					if (this._calculations[i].ReportFiles != null) { oldReportFilesList.AddRange(this._calculations[i].ReportFiles); }
					List<string> oldCommandFilesList = new List<string>();
					if (this._calculations[i].CommandFiles != null) { oldCommandFilesList.AddRange(this._calculations[i].CommandFiles); }

					List<string> outputFilesList = new List<string>();
					if (outputFiles != null) { outputFilesList.AddRange(outputFiles); }
					List<string> reportFilesList = new List<string>();
					if (reportFiles != null) { reportFilesList.AddRange(reportFiles); }
					List<string> commandFilesList = new List<string>();
					if (commandFiles != null) { commandFilesList.AddRange(commandFiles); }

					//remove old output files from project
					for (int j = 0; j < oldOutputFilesList.Count; j++) {
						if (!outputFilesList.Contains(oldOutputFilesList[j])) {
							this.RemoveFile(oldOutputFilesList[j]);
						}
					}
					//remove old report files from project
					for (int j = 0; j < oldReportFilesList.Count; j++) {
						if (!reportFilesList.Contains(oldReportFilesList[j])) {
							this.RemoveFile(oldReportFilesList[j]);
						}
					}
					//remove old command files from project
					for (int j = 0; j < oldCommandFilesList.Count; j++) {
						if (!commandFilesList.Contains(oldCommandFilesList[j])) {
							this.RemoveFile(oldCommandFilesList[j]);
						}
					}

					//replace calculation with new calculation
					this._calculations[i] = c;

					//copy files to a backup location
					if (Properties.Settings.Default.ProjectArchiveFiles) {
						string backupFolderPath = Path.Combine(settingsFolder, "backup");

						//create subfolder for backup
						if (!Directory.Exists(backupFolderPath)) {
							try { Directory.CreateDirectory(backupFolderPath); } catch (System.Exception) { }
						}

						//copy input files to backup folder
						for (int i2 = 0; i2 < inputFiles.Length; i2++) {
							try {
								string origFilePath = inputFiles[i2];
								// Position-based name, e.g. the first input "C:\P\data\pts.csv" is
								// copied to "backup\1_pts.csv", so equal file names at different
								// positions do not overwrite each other.
								string backupFilePath = Path.Combine(backupFolderPath, (i2 + 1).ToString() + "_" + Path.GetFileName(origFilePath));
								if (origFilePath != backupFilePath) {
									System.IO.File.Copy(origFilePath, backupFilePath, true);
								}
							} catch (System.Exception) { }
						}

						//copy calcDependency files to backup folder
						if (calcDependencies != null) {
							for (int i2 = 0; i2 < calcDependencies.Count; i2++) {
								try {
									string origFilePath = calcDependencies[i2].Value;
									// Dependency copies are named by key plus the source extension
									// and overwrite the previous backup.
									string backupFilePath = Path.Combine(backupFolderPath, calcDependencies[i2].Key + Path.GetExtension(origFilePath));
									if (origFilePath != backupFilePath) {
										System.IO.File.Copy(origFilePath, backupFilePath, true);
									}
								} catch (System.Exception) { }
							}
						}
					}

					break;
				}
			}
		}

		/// <summary>
		/// Removes the first calculation with this id; its files and folder stay on disk.
		/// </summary>
		internal void RemoveCalculation(string id) {
			for (int i = 0; i < this._calculations.Count; i++) {
				if (this._calculations[i].Id == id) {
					this._calculations.Remove(this._calculations[i]);
					return;
				}
			}
		}

		/// <summary>
		/// Creates the calculation's Transformer from the assembly-qualified type name in
		/// calc.Type, passing the deserialized settings file to its constructor; a missing settings
		/// file or any exception gives null.
		/// </summary>
		internal Transformer GetTransformer(Calculation calc) {
			try {
				Type transformerType = System.Type.GetType(calc.Type);

				TransformerSettings settings = null;
				if (!System.IO.File.Exists(calc.SettingsPath)) {
					return null;
				}
				settings = Serialization.GetSettingFromFile<TransformerSettings>(calc.SettingsPath);
				return (Transformer)Activator.CreateInstance(transformerType, settings);
			} catch (Exception) {
			}

			return null;
		}

		/// <summary>
		/// Returns the log text read with the system default encoding, or null when the log is
		/// missing, the id is unknown or reading fails.
		/// </summary>
		internal string GetLog(string id) {
			try {
				Calculation c = this.GetCalculation(id);
				if (System.IO.File.Exists(c.LogPath)) {
					return System.IO.File.ReadAllText(c.LogPath, Encoding.Default);
				}
			} catch (Exception) {
			}
			return null;
		}

		#endregion Calculations

		/// <summary>
		/// Returns the path from absolutePath to the directory of relativeTo: segments are compared
		/// by exact text from the start, one "..\" is added per remaining non-empty segment of
		/// absolutePath, then the remaining folders of relativeTo follow; with no common first
		/// segment absolutePath is returned as is. Example: "C:\T\x.tpl" against "C:\T\" splits
		/// into [C:, T, x.tpl] and [C:, T, ""]; the common root ends at T, x.tpl adds "..\", and
		/// appending the file name gives "..\x.tpl".
		/// </summary>
		private static string RelativePath(string absolutePath, string relativeTo) {
			//check if relativeTo is a file and adapt to its directory
			if (Path.GetDirectoryName(relativeTo) == "") {
				//it's the root (X:\)
				relativeTo = Path.GetPathRoot(relativeTo);
			} else {
				// A trailing separator makes GetDirectoryName return the folder itself, so "C:\T\"
				// stays "C:\T\", while a file path loses its file name.
				relativeTo = Path.GetDirectoryName(relativeTo) + Path.DirectorySeparatorChar;
			}

			string[] absoluteDirectories = absolutePath.Split(Path.DirectorySeparatorChar);
			string[] relativeDirectories = relativeTo.Split(Path.DirectorySeparatorChar);

			//Get the shortest of the two paths
			int length = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;

			//Use to determine where in the loop we exited
			int lastCommonRoot = -1;
			int index;

			//Find common root
			for (index = 0; index < length; index++) {
				// The comparison is case-sensitive, so paths that differ only in letter case stop
				// sharing a root at that segment.
				if (absoluteDirectories[index] == relativeDirectories[index]) {
					lastCommonRoot = index;
				} else {
					break;
				}
			}

			//If we didn't find a common prefix then just return the absolutePath
			if (lastCommonRoot == -1) {
				return absolutePath;
			}

			//Build up the relative path
			StringBuilder relativePath = new StringBuilder();

			//Add on the ..
			for (index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++) {
				if (absoluteDirectories[index].Length > 0) {
					relativePath.Append(".." + Path.DirectorySeparatorChar);
				}
			}

			//Add on the folders
			for (index = lastCommonRoot + 1; index < relativeDirectories.Length - 1; index++) {
				relativePath.Append(relativeDirectories[index] + Path.DirectorySeparatorChar);
			}
			relativePath.Append(relativeDirectories[relativeDirectories.Length - 1]);
			relativePath.Append(Path.GetFileName(absolutePath));

			return relativePath.ToString();
		}

		/// <summary>
		/// Undoes RelativePath for a single "..\" prefix by replacing it with the directory of
		/// relativeTo, e.g. "..\x.tpl" against "C:\T\" gives "C:\T\x.tpl". Text without that
		/// prefix, such as an absolute path, is returned unchanged.
		/// </summary>
		private static string AbsolutePath(string relativePath, string relativeTo) {
			if (relativePath.StartsWith(".." + Path.DirectorySeparatorChar)) {
				if (Path.GetDirectoryName(relativeTo) == "") {
					//it's the root (X:\)
					relativeTo = Path.GetPathRoot(relativeTo);
				} else {
					relativeTo = Path.GetDirectoryName(relativeTo);
				}
				if (!relativeTo.EndsWith(Path.DirectorySeparatorChar.ToString())) {
					relativeTo = relativeTo + Path.DirectorySeparatorChar;
				}

				// Drops the three characters of the "..\" prefix.
				relativePath = relativePath.Substring(3);

				return relativeTo + relativePath;
			}
			return relativePath;
		}
		#endregion

		#region structs and enums
		/// <summary>
		/// Read-only description of a window restored from the .gsp: its id, file, template, locked
		/// state and whether it was active.
		/// </summary>
		internal struct ProjectWindow {
			private string _handle;
			private string _file;
			private string _template;
			private bool _readonly;
			private bool _active;

			internal ProjectWindow(string handle, string file, string template, bool readOnly, bool active) {
				this._handle = handle;
				this._file = file;
				this._template = template;
				this._readonly = readOnly;
				this._active = active;
			}

			internal string Handle {
				get { return this._handle; }
			}

			internal string Filename {
				get { return this._file; }
			}

			internal string FormatTemplate {
				get { return this._template; }
			}

			internal bool ReadOnly {
				get { return this._readonly; }
			}

			internal bool Active {
				get { return this._active; }
			}
		}

		/// <summary>
		/// Pairs a localized label with the path of a backup copy, in the form GetCalcFileVersion
		/// returns them.
		/// </summary>
		internal struct FileVersion {
			internal string FileType;
			internal string Path;

			public FileVersion(string fileType, string path) {
				this.FileType = fileType;
				this.Path = path;
			}
		}

		internal enum ProjectFileType {
			InputFile,
			OutputFile,
			ReportFile,
			LogFile,
			Dependancy,
			Undefined
		}
		#endregion
	}
}
