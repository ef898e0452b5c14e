/*
 * Prepares and launches a calculation for one transformer: it first runs checks specific to the
 * transformer and collects warnings, then starts one FileProcessor per input file. For LTOP it
 * compares the coordinates file and the measures file against the datum and the stochastic model.
 * Each warning is shown in the warnings window and handed to the transformer. For each file it
 * settles unsaved editor windows, reuses or creates the project calculation, and builds the
 * output, log and drawing paths. It then registers the processor in _processings and attaches it
 * to one result window. With several files, the processors run on background threads. The result
 * tells the caller whether the run was started (OK), cancelled, or aborted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using File = System.IO.File;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using dortavel.geodesy.geosuite.Properties;
using dortavel.geodesy.geosuite.project;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.transint;
using Settings = dortavel.geodesy.geosuite.Properties.Settings;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.topometric;
using dortavel.geodesy.geosuite.transformer.lnaus;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using SpecialParsers = dortavel.geodesy.fileeditor.SpecialParsers;
using dortavel.geodesy.parsers.ltop;

namespace dortavel.geodesy.geosuite
{
	/// <summary>
	/// Main window of GeoSuite.
	/// </summary>
	public partial class MainForm : Form
	{
		/// <summary>
		/// transObj is passed by ref and may be reassigned inside the method. A null calcObj makes
		/// the first file create a new calculation in the project, and later files reuse it. A
		/// non-null toEditProcessingId is given to every FileProcessor started here.
		/// </summary>
		internal DialogResult RunCalculation(ref Transformer transObj, dortavel.geodesy.geosuite.project.Calculation calcObj, string toEditProcessingId)
		{
			// Do pre-processing
			List<WarningMessage> warnings = new List<WarningMessage>();
			// For the LTOP and LNAUS branches below, files[0] is the file written into the
			// transformer settings.
			string[] files = transObj.GetSelectedFiles();	//null if no files are required: object is not processed but directly added to Calculation Results
			CalculationResultWindow resWindow = new CalculationResultWindow(this, transObj, calcObj);
			// Reading Handle makes the result window create its native handle now, before any
			// processor is attached to it and possibly run on a background thread.
			IntPtr handler = resWindow.Handle;
			// The transformer kind is chosen by an exact match on its ToString() name, not by its
			// type.
			if (transObj.ToString().CompareTo("TRANSINT") == 0)
				((TransintTransformer)transObj).ForcePostProcessing();
			else if (transObj.ToString().CompareTo("LTOP") == 0)
			{
				LtopTransformer ltop = (LtopTransformer)transObj;
				LtopSettings transSettings = ((LtopSettings)ltop.TransformerSettings);
				transSettings.MeasuresFile = files[0];	//dummy file created by GeoSuite
				transObj = ltop;
				
				//Check for missing LV95 coordinates or geoid quotes (if requested)
				string ltopPath = transSettings.Datum.CoordinatesFilePath;
				// The coordinate and height checks run only when the datum's coordinates file
				// exists; otherwise no such warnings are produced.
				if (File.Exists(ltopPath))
				{
					LTopParser ltopParser = new LTopParser();
					// A non-zero result from ParseFile skips every point check and adds a single
					// FileContentError warning instead.
					if (ltopParser.ParseFile(ltopPath) == 0)
					{
						List<LTopLine> kooLines = ltopParser.Lines.Cast<LTopLine>().ToList();
						// Names are trimmed and then padded to 10 characters so they match the
						// datum point names, which Contains compares exactly; for example "P1"
						// becomes "P1" followed by eight spaces.
						string[] kooPointNames = kooLines.Select(c => c.GetPointID().TrimEnd().PadRight(10)).ToArray();
						
						//Fixed LV95 coordinates
						string[] ctrlPts = transSettings.Datum.ControlPointsNames[0].Where(c => !kooPointNames.Contains(c)).ToArray();
						// Index 0 of ControlPointsNames holds planimetric points and index 1 holds
						// height points. Each name missing from the coordinates file gives one
						// warning.
						for (int i = 0; i < ctrlPts.Length; i++)
							warnings.Add(new WarningMessage(MessageType.PlanimetryMissing, Program.LangResx.GetString("main_msgCalcLtopCtrlPtCoordMissing", Program.Options.LangCulture).Replace("{NAME}", ctrlPts[i].TrimEnd()), null, MessageSource.Input));

						//Fixed LN02 height
						ctrlPts = transSettings.Datum.ControlPointsNames[1].Where(c => !kooPointNames.Contains(c)).ToArray();
						for (int i = 0; i < ctrlPts.Length; i++)
							warnings.Add(new WarningMessage(MessageType.AltimetryMissing, Program.LangResx.GetString("main_msgCalcLtopCtrlPtHeightMissing", Program.Options.LangCulture).Replace("{NAME}", ctrlPts[i].TrimEnd()), null, MessageSource.Input));

						//Variable LV95 coordinates
						string[] varPts = transSettings.Datum.VariablePointsNames[0].Where(c => !kooPointNames.Contains(c)).ToArray();
						for (int i = 0; i < varPts.Length; i++)
							warnings.Add(new WarningMessage(MessageType.PlanimetryMissing, Program.LangResx.GetString("main_msgCalcLtopVarPtCoordMissing", Program.Options.LangCulture).Replace("{NAME}", varPts[i].TrimEnd()), null, MessageSource.Input));

						//Variable LN02 height
						varPts = transSettings.Datum.VariablePointsNames[1].Where(c => !kooPointNames.Contains(c)).ToArray();
						for (int i = 0; i < varPts.Length; i++)
							warnings.Add(new WarningMessage(MessageType.AltimetryMissing, Program.LangResx.GetString("main_msgCalcLtopVarPtHeightMissing", Program.Options.LangCulture).Replace("{NAME}", varPts[i].TrimEnd()), null, MessageSource.Input));

						//Check vertical deviations and geoid quotes
						if (transSettings.FunctionalModel.ConsiderVerDevGeoidQuotes)
						{
							// These are shared ref buffers for GetPLDAttributes. Only its boolean
							// result is used to decide whether a point is missing values.
							object eta = null, xi = null, eta0 = null, xi0 = null;
							string source = null, source0 = null;
							
							//Vertical deviations
							var ptsNotOk = kooLines.Where(c => c.GetType() == typeof(LinePK) && !c.GetPLDAttributes(ref eta, ref xi, ref source, ref eta0, ref xi0, ref source0)).Select(c => new object[] { c.GetPointID().TrimEnd().PadRight(10), kooLines.IndexOf(c) }).ToArray();
							// Only LinePK lines are checked. Each entry pairs the padded name with
							// the line's index in kooLines, and that index is passed to the
							// Error-level warning.
							foreach (var pt in ptsNotOk)
								warnings.Add(new WarningMessage(MessageType.ValueMissing, Program.LangResx.GetString("main_msgCalcLtopVertDevMissing", Program.Options.LangCulture).Replace("{NAME}", pt[0].ToString().TrimEnd()), null, MessageSource.Input, null, MessageImportance.Error, (int)pt[1]));
							
							//Geoid quotes
							ptsNotOk = kooLines.Where(c => c.GetType() == typeof(LinePK) && (c as LinePK).GetGeoidQuote() == null).Select(c => new object[] { c.GetPointID().TrimEnd().PadRight(10), kooLines.IndexOf(c) }).ToArray();
							// A LinePK whose GetGeoidQuote() returns null gets an Error-level
							// warning with its line index.
							foreach (var pt in ptsNotOk)
								warnings.Add(new WarningMessage(MessageType.ValueMissing, Program.LangResx.GetString("main_msgCalcLtopGeoidQuoteMissing", Program.Options.LangCulture).Replace("{NAME}", pt[0].ToString().TrimEnd()), null, MessageSource.Input, null, MessageImportance.Error, (int)pt[1]));
						}
					}
					else	//Warning a error in the K file
						warnings.Add(new WarningMessage(MessageType.FileContentError, Program.LangResx.GetString("main_msgConvertKooError", Program.Options.LangCulture), null, MessageSource.Input));
				}
				
				//Get group usage count
				if (files != null)
				{
					// Single-element arrays let ParseFile write its out results into element 0, so
					// the station loop below runs exactly once.
					List<SpecialParsers.MeasuresFile.EpochDefinition>[] epochs = new List<SpecialParsers.MeasuresFile.EpochDefinition>[1];	// Epoch definitions
					List<SpecialParsers.MeasuresFile.TerrestrialStation>[] tStations = new List<SpecialParsers.MeasuresFile.TerrestrialStation>[1];	// Terrestrial station
					List<SpecialParsers.MeasuresFile.GnssSession>[] gnssSessions = new List<SpecialParsers.MeasuresFile.GnssSession>[1];	// GNSS sessions
					// These three lists collect the group ids used by the measures, one list per
					// observation family. They are deduplicated and sorted before each id is
					// checked against the stochastic model.
					List<string> dirGroups = new List<string>();
					List<string> dstGroups = new List<string>();
					List<string> aziGroups = new List<string>();
					// MeasuresFile was set to files[0] above; if that file is absent, the lists
					// stay empty and no group warnings appear.
					if (File.Exists(transSettings.MeasuresFile))
					{
						// Any exception while reading or parsing, including a double.Parse failure
						// below, ends the scan silently. The groups collected up to that point are
						// still checked.
						try
						{
							FileFormat measFormat = new FileFormat();
							// The measures file is read with the "LTOP_ME" format from the
							// ltop.xml template in the templates directory.
							measFormat.ReadFromTemplate(Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + "ltop.xml", "LTOP_ME", Program.Options.LangCulture);
							FileManager measMan = new FileManager(ref measFormat, CultureInfo.CurrentCulture.NumberFormat);
							measMan.ReadFile(transSettings.MeasuresFile, Program.Options.LangCulture);
							SpecialParsers.MeasuresFile measParser = new SpecialParsers.MeasuresFile();
							measParser.ParseFile(ref measMan, out epochs[0], out tStations[0], out gnssSessions[0]);
							for (int i = 0; i < tStations.Length; i++)
							{
								// These are the distinct non-blank generic group values of the
								// stations; they are treated as distance groups at the add to
								// dstGroups below.
								string[] genGroups = tStations[i].Where(st => st.GenGroup != null && st.GenGroup.ToString().Trim() != "")
									.GroupBy(gr => gr.GenGroup).Select(lst => new { Result = lst.Key, Count = lst.Count() }).ToArray()
									.Select(gr => (string)gr.Result).ToArray();	//If generic group not null, not empty string

								for (int j = 0; j < tStations[i].Count; j++)
								{
									// && binds tighter than ||, so a null StdDev always passes.
									// Otherwise it must be neither "F" nor 9999, and the "F" test
									// short-circuits before double.Parse. For example, "F" and
									// "9999" are excluded, while "1.5" is kept.
									string[] measDirGroups = tStations[i][j].Measures.Where(obs => obs.Group != null && obs.Group.ToString().Trim() != "" && (obs.ObsType.CompareTo("RI") == 0 || obs.ObsType.CompareTo("RA") == 0)
										&& (obs.StdDev == null || obs.StdDev.ToString().Trim().CompareTo("F") != 0 && double.Parse(obs.StdDev.ToString()) != 9999d))
										.GroupBy(gr => gr.Group).Select(lst => new { Result = lst.Key }).ToArray().Select(val => (string)val.Result).ToArray(); //If direction measure with not null group number
									// The same filter applies to the distance types DS, DP, DB and
									// DW.
									string[] measDstGroups =  tStations[i][j].Measures.Where(obs => obs.Group != null && obs.Group.ToString().Trim() != "" && (obs.ObsType.CompareTo("DS") == 0 || obs.ObsType.CompareTo("DP") == 0 || obs.ObsType.CompareTo("DB") == 0 || obs.ObsType.CompareTo("DW") == 0)
										&& (obs.StdDev == null || obs.StdDev.ToString().Trim().CompareTo("F") != 0 && double.Parse(obs.StdDev.ToString()) != 9999d))
										.GroupBy(gr => gr.Group).Select(lst => new { Result = lst.Key }).ToArray().Select(val => (string)val.Result).ToArray(); //If distance measure with not null group number
									// The same filter applies to the azimuth types AZ and AP.
									string[] measAziGroups = tStations[i][j].Measures.Where(obs => obs.Group != null && obs.Group.ToString().Trim() != "" && (obs.ObsType.CompareTo("AZ") == 0 || obs.ObsType.CompareTo("AP") == 0)
										&& (obs.StdDev == null || obs.StdDev.ToString().Trim().CompareTo("F") != 0 && double.Parse(obs.StdDev.ToString()) != 9999d))
										.GroupBy(gr => gr.Group).Select(lst => new { Result = lst.Key }).ToArray().Select(val => (string)val.Result).ToArray(); //If azimuth measure with not null group number

									dirGroups.AddRange(measDirGroups);
									dstGroups.AddRange(measDstGroups);
									aziGroups.AddRange(measAziGroups);
									// Generic groups are appended for every station, so duplicates
									// pile up until the Distinct calls below.
									dstGroups.AddRange(genGroups);
								}
								// Duplicates collected from all stations are removed once the
								// station list has been scanned.
								dirGroups = dirGroups.Distinct().ToList();
								dstGroups = dstGroups.Distinct().ToList();
								aziGroups = aziGroups.Distinct().ToList();
							}
						}
						catch (Exception)
						{
						}
					}
					// The sort only orders the warnings; string comparison puts "10" before "2".
					dirGroups.Sort();
					aziGroups.Sort();
					dstGroups.Sort();
					for (int i = 0; i < dirGroups.Count; i++)
					{
						// The as cast yields null when no direction group has this id. A StdDev of
						// 0 counts as undefined, so both cases warn.
						LtopSettings.LtopStochastic.DirectionGroupsParameters? grou = transSettings.StochasticModel.GetDirectionGroupById(dirGroups[i]) as LtopSettings.LtopStochastic.DirectionGroupsParameters?;
						if (grou != null && grou.Value.StdDev != 0)	//if stdDev is defined (and not 0 which is the default), the group is considered as defined
							continue;
						else
							warnings.Add(new WarningMessage(MessageType.ObjectNotFound, Program.LangResx.GetString("main_msgCalcLtopDirGroupMissing", Program.Options.LangCulture).Replace("{NUMBER}", dirGroups[i]), null, MessageSource.Input, "LTOP", MessageImportance.Warning));
					}
					for (int i = 0; i < aziGroups.Count; i++)
					{
						// Azimuth groups follow the same rule as direction groups: they must exist
						// with a non-zero StdDev.
						LtopSettings.LtopStochastic.AzimuthsGroupsParameters? grou = transSettings.StochasticModel.GetAzimuthGroupById(aziGroups[i]) as LtopSettings.LtopStochastic.AzimuthsGroupsParameters?;
						if (grou != null && grou.Value.StdDev != 0)   //if stdDev is defined (and not 0 which is the default), the group is considered as defined
							continue;
						else
							warnings.Add(new WarningMessage(MessageType.ObjectNotFound, Program.LangResx.GetString("main_msgCalcLtopAziGroupMissing", Program.Options.LangCulture).Replace("{NUMBER}", aziGroups[i]), null, MessageSource.Input, "LTOP", MessageImportance.Warning));
					}
					for (int i = 0; i < dstGroups.Count; i++)
					{
						LtopSettings.LtopStochastic.DistancesGroupsParameters? grou = transSettings.StochasticModel.GetDistanceGroupById(dstGroups[i]) as LtopSettings.LtopStochastic.DistancesGroupsParameters?;
						// A distance group counts as defined only if at least one of A, B or C is
						// non-zero; for example A=0, B=0, C=0 warns.
						if (grou != null && (grou.Value.A != 0 || grou.Value.B != 0 || grou.Value.C != 0))	//if A or B or C is defined (and not 0 which is the default), the group is considered as defined
							continue;
						else
							warnings.Add(new WarningMessage(MessageType.ObjectNotFound, Program.LangResx.GetString("main_msgCalcLtopDistGroupMissing", Program.Options.LangCulture).Replace("{NUMBER}", dstGroups[i]), null, MessageSource.Input, "LTOP", MessageImportance.Warning));
					}
				}
			}
			else if (transObj.ToString().CompareTo("LNAUS") == 0)
			{
				// For LNAUS, files[0] becomes the input file, and the settings are written back to
				// the transformer.
				LnausTransformer lnaus = (LnausTransformer)transObj;
				LnausSettings settings = (LnausSettings)lnaus.TransformerSettings;
				settings.Files.InputFile = files[0];	//dummy file created by GeoSuite
				transObj.TransformerSettings = settings;
				// The settings are also serialized into the project folder's default dataset when
				// a project window exists.
				if (ProjectWindow != null)
					Serialization.SetSettingToFile(lnaus.GetDefaultProjectDataset(), settings, ProjectWindow.ProjectFolder.FolderPath);
			}
				
			// When the transformer needs no selected files, the calculation's stored input files
			// are used instead.
			if (files == null)
				files = calcObj.InputFiles;
			if (files != null)
			{
				// Each file is handled independently; a return inside this loop stops the files
				// after it, but processors already started keep running.
				for (int i = 0; i < files.Length; i++)
				{
					string toPreProcessFilename = null;
					string inputFilename = null;
					string outputFilename = null;
					string format = null;
					
					// Check for unsaved changes
					FileWindow fw = GetFileWindow(files[i]);
					// A file open in an editor may have no path or may hold unsaved edits that
					// must be settled before processing.
					if (fw != null)
					{
						toPreProcessFilename = fw.Filename;
						// A null Filename means the window was never saved; the user chooses to
						// save, use a temporary copy, or stop.
						if (fw.Filename == null)
                        {
							switch (MessageBox.Show(this, Program.LangResx.GetString("main_msgCalcUnsavedFile", Program.Options.LangCulture).Replace("{FILE}", fw.ToString()).Replace("\\n", "\n"), transObj.ToString(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
                            {
                                case DialogResult.Yes:
                                    // If the save fails, the whole run aborts.
                                    if (SaveFile()) { toPreProcessFilename = fw.Filename; break; }
                                    else return DialogResult.Abort;
                                case DialogResult.No:
                                    // The content goes to a temporary file. The template's
                                    // extension is appended when the format has no header lines,
                                    // and the window is then pointed at that temporary name.
                                    toPreProcessFilename = Program.GetTempFile();
                                    if (fw.Template != null)
                                    {
                                        FileFormat formt = new FileFormat();
                                        formt.ReadFromTemplate(fw.Template, fw.Format, Program.Options.LangCulture);
                                        if (formt.Header == null || formt.Header.Count == 0)   //Not txt
                                            toPreProcessFilename += formt.Extension;
                                    }
                                    fw.SaveFile(toPreProcessFilename, true);
                                    fw.SetTemporaryFilename(toPreProcessFilename);
                                    break;
                                case DialogResult.Cancel:
                                    return DialogResult.Abort;
                            }
                        }
						
						// Cancel here returns Cancel rather than Abort. Yes saves in place, and No
						// processes the version on disk.
						if (fw.UnsavedChanges())	// File modified
                        {
							DialogResult sav = MessageBox.Show(this, Program.LangResx.GetString("main_msgCalcUnsavedChanges", Program.Options.LangCulture).Replace("{FILE}", fw.ToString()).Replace("\\n", "\n"), transObj.ToString(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
							if (sav == DialogResult.Cancel)
								return DialogResult.Cancel;
							if (sav == DialogResult.Yes)
								fw.SaveFile();
						}
					}
					else
						toPreProcessFilename = files[i];
					
					// Get Calc parameters
					string calcID = null;
					// Once a calculation is created, calcObj is no longer null, so later files in
					// the loop reuse the same calculation.
					if (calcObj != null)
						calcID = calcObj.Id;
					else if (_projectWindow.ProjectFolder != null)   // Create a new calculation in the project
					{
						string calcFolder = (ProjectWindow.ProjectFolder).GetNewCalculationFolder(transObj.ToString());
						// The type is stored as its full name followed by the assembly name,
						// together with the current time, folder and settings.
						calcID = _projectWindow.AddCalculation(transObj.ToString(), transObj.GetType()?.ToString() + ", " + transObj.GetType().Assembly.GetName().Name, DateTime.Now, calcFolder, transObj.TransformerSettings);
						calcObj = _projectWindow.ProjectFolder.GetCalculation(calcID);
						// Create settings and log folders
						try
						{
							// A failure to create the folder is ignored; later writes into it may
							// then fail.
							Directory.CreateDirectory(calcFolder);
						}
						catch (Exception) { }
					}
					else
						return DialogResult.Abort;
					// The project is marked as changed once per processed file.
					ProjectWindow.AddUnsavedChange();

					// Create temp and out files
					string extension = Path.GetExtension(toPreProcessFilename);
					// Example: "net.mes" with transformer "LTOP" becomes
					// SettingsFolder\net_LTOP.res; other transformers keep the input file's
					// extension.
					if (transObj.GetType() == typeof(LtopTransformer) || transObj.GetType() == typeof(LnausTransformer))
						extension = ".res";
					outputFilename = calcObj.SettingsFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(toPreProcessFilename) + "_" + transObj + extension;
					// For LNAUS, the output path is replaced by the result file name from its
					// settings, placed in the settings folder.
					if (transObj.GetType() == typeof(LnausTransformer))	//LNAUS
					{
						LnausSettings lnausSettings = (LnausSettings)transObj.TransformerSettings;
						outputFilename = calcObj.SettingsFolder + Path.DirectorySeparatorChar + Path.GetFileName(lnausSettings.Files.ResultFile);
						// If the path lies outside the project but contains "\calc", the part from
						// the last "calc\" is rebased onto the project folder. For example,
						// D:\old\calc\c1\r.res becomes <project>\calc\c1\r.res.
						if (!outputFilename.StartsWith(ProjectWindow.ProjectFolder.FolderPath) && outputFilename.Contains("\\calc"))
							outputFilename = Path.Combine(ProjectWindow.ProjectFolder.FolderPath, outputFilename.Substring(outputFilename.LastIndexOf("calc\\")));
					}

					// Get log file
					string logFilename = null;
					// calcObj may be null here only if the earlier branches let execution reach
					// this point without setting it.
					if (calcObj != null)
						logFilename = calcObj.LogPath;
					
					// Search for K file in the same directory of the file to pre-process
					if (transObj.GetType() == typeof(LtopTransformer))
					{
						LtopSettings settings = (LtopSettings)((LtopTransformer)transObj).TransformerSettings;
						// LTOP reads a coordinates file with the datum's file name, looked up in
						// the same directory as the file being pre-processed.
						inputFilename = Path.Combine(Path.GetDirectoryName(toPreProcessFilename), Path.GetFileName(settings.Datum.CoordinatesFilePath));
					}

					// Variable drawing file : only if the setting button is clicked on
					string calcDrawingFilename = null;
					// A drawing is produced only when the user setting is on and a calculation
					// exists, and never for LNAUS.
					if (Settings.Default.DrawCalcSettings && calcObj != null && transObj.ToString().CompareTo("LNAUS") != 0)
						calcDrawingFilename = calcObj.DrawingPath;

					// The same warning objects are retagged with the current output file and added
					// again for each file of the run.
					for (int j = 0; j < warnings.Count; j++)
					{
						warnings[j].File = outputFilename;
						_warnWindow.AddMessage(warnings[j], true);
					}
					
					if (warnings.Count > 0)
						transObj.SetPreProcessingWarnings(warnings.ToArray());
					
					//List of successive tranformers used for a workflow
					List<Transformer> chainTransformers = new List<Transformer>() { transObj.Clone() };
					
					// Arguments include the result-in-editor flag taken from the transformer, the
					// log and drawing paths, the calculation id and the language culture.
					FileProcessor fileProc = new FileProcessor(transObj.ToString(), toPreProcessFilename, inputFilename, null, outputFilename, transObj.DoOpenResultInEditor(), chainTransformers, logFilename, calcDrawingFilename, calcID, Program.Options.LangCulture, false);
					if (toEditProcessingId != null)
						fileProc.SetId(toEditProcessingId);
					// The progress and termination handlers are attached before the processor is
					// started, so no event is missed.
					fileProc.Progressing += new FileProcessor.ProgressingEventHandler(FileProcessor_Progressing);
					fileProc.Terminated += new FileProcessor.TerminatedEventHandler(FileProcessor_Terminated);
					// _processings keeps every started processor; the result window is attached to
					// the same processor.
					_processings.Add(fileProc);
					resWindow.AttachFileProcessor(ref fileProc, false, true);
					// With several files, each processor runs on its own background thread named
					// after its file, and this method does not wait for them. A single file runs
					// synchronously on the caller's thread.
					if (files.Length > 1)	// Multi-thread
					{
						Thread thread = new Thread(fileProc.Run);
						thread.Name = toPreProcessFilename;
						thread.IsBackground = true;
						fileProc.Thread = thread;
						thread.Start();
					}
					else
						fileProc.Run();	// Single-thread
				}
			}

			// OK is returned even while background processors are still running, and also when
			// there were no files to process.
			return DialogResult.OK;
		}
	}
}
