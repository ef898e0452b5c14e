using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using Point = System.Drawing.Point;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using dortavel.geodesy.fileeditor;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.ltop;
using dortavel.geodesy.fileeditor.formats;
using SpecialParsers = dortavel.geodesy.fileeditor.SpecialParsers;
using dortavel.geodesy.geosuite.transformer.lnaus;
using WeifenLuo.WinFormsUI.Docking;
using Range = SourceGrid.Range;
using EpochDefinition = dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile.EpochDefinition;
using TerrestrialStation = dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile.TerrestrialStation;
using TerrestrialMeasure = dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile.TerrestrialMeasure;
using GnssSession = dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile.GnssSession;

namespace dortavel.geodesy.geosuite
{
	public partial class MainForm : System.Windows.Forms.Form
	{
        
        #region Custom functions

        private bool SetLtopFreeAdjustDefInMeasFile(ref LtopSettings ltopSettings)
        {
            List<EpochDefinition> epochDefs = new List<EpochDefinition>();
            List<TerrestrialStation> terrStations = new List<TerrestrialStation>();
            List<GnssSession> gnssSessions = new List<GnssSession>();

            string stationName;
            string targetName;
            string lineId;
            double newValue;

            if (ltopSettings.AdjustmentConfiguration.GetFreeAdjustmentParametersPlanimetry(out stationName, out targetName, out lineId, out newValue))
            {
                FileFormat format = new FileFormat();
                format.ReadFromTemplate(Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + "ltop.xml", "LTOP_ME", Program.Options.LangCulture);
                FileManager manager = new FileManager(ref format, CultureInfo.CurrentCulture.NumberFormat);
                manager.ReadFile(ltopSettings.MeasuresFile, Program.Options.LangCulture);
                new SpecialParsers.MeasuresFile().ParseFile(ref manager, out epochDefs, out terrStations, out gnssSessions);
                
                TerrestrialStation optimalStationLibe = null;
                TerrestrialMeasure optimalObsLibe = null;
                
                List<object[]> nonOptimalClosureObs = new List<object[]>();
                
                for (int i = 0; i < terrStations.Count; i++)
                {
                    // Only azimuth observations (AZ or AP) whose standard deviation is exactly "F"
                    // are collected. These are the fixed orientations that decide the free
                    // adjustment.
                    TerrestrialMeasure[] azimuthObs = (from obs in terrStations[i].Measures where ((obs.ObsType.CompareTo("AZ") == 0 || obs.ObsType.CompareTo("AP") == 0) && obs.StdDev != null && obs.StdDev.ToString().Trim().CompareTo("F") == 0) select obs).ToArray();
                    // The station key is the point name padded to 10 characters plus the point
                    // type, with trailing blanks cut. For example, "P1" with type "A" gives "P1
                    // A". stationName from the settings must use the same layout or nothing
                    // matches.
                    string stationNameGo = (terrStations[i].PointName.PadRight(10) + (terrStations[i].PointType == null ? "" : terrStations[i].PointType)).TrimEnd();
                    
                    for (int j = 0; j < azimuthObs.Length; j++)
                    {
                        // Only the type part is trimmed on the target side, so the name must still
                        // sit in its 10-character field. A match marks the observation to update.
                        // Every other fixed azimuth is queued to be commented out.
                        if (stationNameGo.CompareTo(stationName) == 0 && (azimuthObs[j].TargetName.PadRight(10) + (azimuthObs[j].TargetType == null ? "" : azimuthObs[j].TargetType).Trim()).CompareTo(targetName) == 0)
                        {
                            // station is current station and target is current target - update obs
                            optimalStationLibe = terrStations[i];
                            optimalObsLibe = azimuthObs[j];
                        }
                        else
                        {
                            // make comment to exclude non-optimal obs
                            nonOptimalClosureObs.Add(new object[] { terrStations[i], azimuthObs[j] });
                        }
                    }
                }
                
                // -1 means no insert position has been chosen yet. It is replaced either by the
                // slot after the header or by the slot after the chosen station.
                int newObsPos = -1;
                // Number of station lines inserted above the existing observations.
                int insertedLines = 0;

                // A new or updated observation is written only when the settings supply both a
                // line id and a numeric value. Without them, the method only comments out the
                // other fixed azimuths.
                if (lineId != null && !double.IsNaN(newValue))
                {
                    // search for station with any LibE observation
                    TerrestrialStation[] optStations = (from st in terrStations where (st.PointName.PadRight(10) + (st.PointType == null ? "" : st.PointType)).TrimEnd().CompareTo(stationName) == 0 select st).ToArray();
                    
                    if (optStations.Length > 0)
                    {
                        foreach (TerrestrialStation station in optStations)
                        {
                            // Preference order among stations of that name: first one that already
                            // holds an azimuth (AZ/AP), then one with a direction (RI/RA), then
                            // simply the first.
                            if ((from mea in station.Measures where (mea.ObsType.CompareTo("AZ") == 0 || mea.ObsType.CompareTo("AP") == 0) select mea).ToArray().Length >= 1)
                            {
                                optimalStationLibe = station;
                                break;
                            }
                        }
                        if (optimalStationLibe == null)
                        {
                            foreach (TerrestrialStation station in optStations)
                            {
                                if ((from mea in station.Measures where (mea.ObsType.CompareTo("RI") == 0 || mea.ObsType.CompareTo("RA") == 0) select mea).ToArray().Length >= 1)
                                {
                                    optimalStationLibe = station;
                                    break;
                                }
                            }
                        }
                    }
                    
                    if (optimalStationLibe == null && optStations.Length > 0)
                    {
                        optimalStationLibe = optStations[0];
                    }
                    
                    // no station found: insert a new station line after the file header
                    if (optimalStationLibe == null)
                    {
                        // Walks the leading title, comment and EpochDefinition lines. newObsPos
                        // ends up just after the last of them, so the new station follows the file
                        // header.
                        for (int i = 0; i < manager.GetLinesCount(); i++)
                        {
                            string lineType = manager.GetLineType(i);
                            if (lineType.CompareTo("title") != 0 && lineType.CompareTo("comment") != 0 && lineType.CompareTo("EpochDefinition") != 0)
                            {
                                break;
                            }
                            newObsPos = i + 1;
                        }

                        // stationName is split back into its fields. Characters 0–9 are the name
                        // and 10–13 the type. For example, "P1        A" gives "P1" and "A".
                        manager.InsertLine(newObsPos, "terrstation", new object[] { "ST", stationName.PadRight(10).Substring(0, 10).TrimEnd(), stationName.PadRight(14).Substring(10, 4).TrimEnd() });
                        // The new observation goes directly below the station line just inserted.
                        newObsPos++;
                        insertedLines = 1;
                    }
                }
                
                // remove comment lines for closure obs that are nonoptimal but shall be updated
                List<int> delLines = new List<int>();
                if (nonOptimalClosureObs.Count > 0)
                {
                    for (int i = 0; i < nonOptimalClosureObs.Count; i++)
                    {
                        TerrestrialStation station = (TerrestrialStation)nonOptimalClosureObs[i][0];
                        TerrestrialMeasure closureObs = (TerrestrialMeasure)nonOptimalClosureObs[i][1];
                        // Current index of the observation, shifted by an inserted station line and
                        // by the lines removed for earlier observations.
                        int obsLine = closureObs.SourceFileLine + insertedLines - delLines.Count;
                        
                        // A comment ending in " GeoSuite)" directly above the observation marks a
                        // line this routine handled earlier. That marker and the observation line
                        // are both dropped.
                        if (manager.GetLineType(obsLine - 1) == "comment" && manager.GetAttribute(obsLine - 1, "Text").ToString().EndsWith(" GeoSuite)"))
                        {
                            // remove comment & 'old' line
                            delLines.Add(closureObs.SourceFileLine - 1);
                            delLines.Add(closureObs.SourceFileLine);
                            // The higher line is removed first so that obsLine - 1 still
                            // addresses the marker comment.
                            manager.RemoveLine(obsLine);
                            manager.RemoveLine(obsLine - 1);
                        }
                        else
                        {
                            // comment line at its current position obsLine
                            string lineContent = manager.GetLineText(obsLine);
                            // The observation text is turned into a "**" comment at the same index
                            // and the original, now one line lower, is removed. The line count
                            // does not change, so SourceFileLine of later observations stays
                            // valid.
                            manager.InsertLine(obsLine, "comment", new object[] { "**", lineContent });
                            manager.RemoveLine(obsLine + 1);
                        }
                    }
                }
                
                // change optimal terrestrial measure
                if (lineId != null && !double.IsNaN(newValue))
                {
                    // No fixed azimuth to the wanted target existed, so a new observation line is
                    // inserted.
                    if (optimalObsLibe == null) // no existing obs found to update - insert new obs
                    {
                        if (newObsPos == -1)
                        {
                            // Without an earlier insert position, the observation goes directly
                            // after the chosen station's line.
                            newObsPos = optimalStationLibe.SourceFileLine + 1;
                        }
                        
                        // compensate possibly removed comments in front of newObsPos
                        for (int i = 0; i < delLines.Count; i++)
                        {
                            if (delLines[i] >= newObsPos)
                            {
                                break;
                            }
                            newObsPos--;
                        }
                        
                        // The target string uses the same 10+4 character layout as stationName.
                        // The standard deviation is written as "F" to make this observation the
                        // fixed one.
                        manager.InsertLine(newObsPos, "TerrestrialObservation", new object[] { lineId, targetName.PadRight(10).Substring(0, 10).TrimEnd(), targetName.PadRight(14).Substring(10, 4).TrimEnd(), newValue, "F" });
                    }
                    else // update existing obs
                    {
                        // The existing line is edited in place, so its position only needs the
                        // deletion shift computed first.
                        // compensate possibly removed comments in front of newObsPos
                        newObsPos = optimalObsLibe.SourceFileLine;
                        for (int i = 0; i < delLines.Count; i++)
                        {
                            if (delLines[i] >= optimalObsLibe.SourceFileLine)
                            {
                                break;
                            }
                            newObsPos--;
                        }

                        manager.SetAttribute(newObsPos, "LineId", lineId);
                        manager.SetAttribute(newObsPos, "Measure", newValue);
                        manager.SetAttribute(newObsPos, "RMS", "F");
                    }
                    // insert comment line
                    if ((newObsPos == 0 || manager.GetLineType(newObsPos - 1) != "comment") || (manager.GetLineType(newObsPos - 1) == "comment" && !manager.GetAttribute(newObsPos - 1, "Text").ToString().EndsWith(" GeoSuite)")))
                    {
                        manager.InsertLine(newObsPos, "comment", new object[] { "**", Program.LangResx.GetString("main_msgLtopFreeAdjDef", Program.Options.LangCulture).Replace("{TYPE}", lineId) });
                    }
                }
                
                // Only a window already showing the measures file needs a reload after the write.
                FileWindow fw = GetFileWindowByFile(ltopSettings.MeasuresFile);
                
                if (fw != null)
                {
                    // disable file change notification because we assume that file won't change externally shortly afterwards
                    fw.EnableFileNotifications(false);
                }
                
                // write file by parsing it with manager
                manager.WriteFile(ltopSettings.MeasuresFile, Program.Options.LangCulture);
                
                // we want to make sure that changes to mea-file are shown in MainForm
                if (fw != null)
                {
                    // reload the file, avoiding file changed notification by our own and reenabling file change notification
                    fw.ReloadFile();
                    fw.EnableFileNotifications(true);
                }
            }
            // Returns true also when the settings define no free adjustment parameters and the
            // file is left untouched.
            return true;
        }

        /// <summary>
        /// Compares two GeoSuite filevindows or external files in tabular view and stores 
        /// the result in an output file or on an FileWindow object
        /// </summary>
        /// <param name="comparisons">Array en Compare-File pairs to compare
        /// First dimension must be even, the index pairs 2*i and 2*i+1 contain the two
        /// inputFiles to compare</param>
        /// <param name="comparisonMode">Mode of comparison. 1 point by point 2 differences to means</param>
        /// <param name="computeMeans">Flag wether overall mean difference shall be computed and shown</param>
        /// <param name="translations">An array containing translation in X, Y, Z for at least one translation</param>
        /// <param name="outputFile">The outputFile to write the differences to, or null for a temporary file</param>
        /// <param name="outputWindow">The outputFileWindow to add the comparison results to, or null</param>
        /// <returns>Array containing window or null for every comparison, tabs order corresponds to comparison File Pairs in "comparisons"</returns>
        internal FileWindow[] ExecuteFileComparison(FileWindow[,] comparisons, int comparisonMode, bool computeMeans, double[] translations, string outputFile, FileWindow outputWindow, bool openResultAsTemp)
        {
            // Convenience overload for a single output file and window. It wraps them into
            // one-element arrays for the general overload.
            string[] outputWindowNames = null;
            string[] outputFiles = null;
            FileWindow[] outputWindows = new FileWindow[] { outputWindow };
            if (outputFile != null)
            {
                outputFiles = new string[] { outputFile };
            }

            return ExecuteFileComparison(
                comparisons,
                comparisonMode,
                computeMeans,
                translations,
                outputWindowNames,
                null,
                outputFiles,
                outputWindows,
                openResultAsTemp);
        }

        /// <summary>
        /// Compares two GeoSuite filevindows or external files in tabular view and store 
        /// the result in an output file or in a FileWindow object. The rows will be written to or created in outputWindow
        /// </summary>
        /// <param name="comparisons">Array en Compare-File pairs to compare
        ///     First dimension must be even, the index pairs 2*i and 2*i+1 contain the two
        ///     inputFiles to compare</param>
        /// <param name="comparisonMode">Mode of comparison. 1 point by point 2 differences to means</param>
        /// <param name="computeMeans">Flag wether overall mean difference shall be computed and shown</param>
        /// <param name="translations">An array containing translation in X, Y, Z for at least one translation</param>
        /// <param name="outputFiles">
        ///     The outputFiles to write the differences to. Where no entry is given, a new temporary file will be written. May be Null to create a new temp File for every new comparison</param>
        /// <param name="outputWindows">The outputFileWindows to add the comparison results to. A null entry gets a new fileWindow. May be Null to create a new fileWindow for every new comparison</param>
        /// <returns>Array containing window or null for every comparison, tabs order corresponds to comparison File Pairs in "comparisons"</returns>
        internal FileWindow[] ExecuteFileComparison(FileWindow[,] comparisons, int comparisonMode, bool computeMeans, double[] translations, string[] outputWindowNames, FileProcessor fileProc, string[] outputFiles, FileWindow[] outputWindows, bool openResultsAsTemp)
        {
            // comparisons is a [n,2] array, so Length / 2 is the number of pairs. If the caller's
            // window array does not have exactly one slot per pair, it is replaced and all its
            // entries are ignored.
            if (outputWindows == null || outputWindows.Length != comparisons.Length / 2)
            {
                outputWindows = new FileWindow[comparisons.Length / 2];
            }

            // Mean differences are grouped by point ident across all comparisons, so one point
            // compared in several pairs is averaged into a single row.
            Dictionary<string, List<FileComparer.CoordinatesDifferences>> differences = new Dictionary<string, List<FileComparer.CoordinatesDifferences>>();

            for (int i = 0; i < comparisons.Length / 2; i++)
            {
                string windowName = null;
                if (outputWindowNames == null)
                {
                    // Without given names, the window is titled "file0<=>file1". A file name is
                    // preferred over the window name where a file exists.
                    string comparisonFile0Name = comparisons[i, 0].WindowName;
                    if (comparisons[i, 0].Filename != null)
                    {
                        comparisonFile0Name = Path.GetFileName(comparisons[i, 0].Filename);
                    }
                    string comparisonFile1Name = comparisons[i, 1].WindowName;
                    if (comparisons[i, 1].Filename != null)
                    {
                        comparisonFile1Name = Path.GetFileName(comparisons[i, 1].Filename);
                    }

                    windowName = comparisonFile0Name + "<=>" + comparisonFile1Name;
                }
                else
                {
                    windowName = outputWindowNames[i];
                }

                // Only newly created windows get a unique name. A window passed in keeps the
                // requested title even if it is already used.
                if (outputWindows[i] == null)
                {
                    outputWindows[i] = new FileWindow(this);
                    windowName = GetNewWindowName(windowName);
                }

                outputWindows[i].Text = windowName;

                string outputFile = null;

                // When outputFiles is null or shorter than the pair count, the remaining pairs
                // write to temporary files.
                if (outputFiles != null && i < outputFiles.Length)
                {
                    outputFile = outputFiles[i];
                }
                else
                {
                    outputFile = Program.GetTempFile();
                }

                WarningMessage[] warnings = null;

                FileComparer.CoordinatesDifferences[] differenceMeans = null;
                if (computeMeans)
                {
                    // A non-null empty array asks Compare to return per-point means. It stays null
                    // when computeMeans is false, and then nothing is aggregated.
                    differenceMeans = new FileComparer.CoordinatesDifferences[] { };
                }
                // Both inputs must be non-empty. Otherwise no comparison runs, and warnings and
                // means keep their initial values.
                if (Output.FileIsNotEmpty(comparisons[i, 0].ToString()) && Output.FileIsNotEmpty(comparisons[i, 1].ToString()))
                {
                    // Any window still showing the target output file is closed before the file is
                    // overwritten.
                    FileWindow oldComparisonWindow = GetFileWindowByFile(outputFile);
                    if (oldComparisonWindow != null)
                    {
                        oldComparisonWindow.Close();
                    }

                    warnings = comparisons[i, 0].Compare(comparisons[i, 1], comparisonMode, translations, outputFile, windowName, ref differenceMeans);
                }

                if (differenceMeans != null)
                {
                    for (int j = 0; j < differenceMeans.Length; j++)
                    {
                        if (!differences.ContainsKey(differenceMeans[j].Ident))
                        {
                            differences.Add(differenceMeans[j].Ident, new List<FileComparer.CoordinatesDifferences>());
                        }
                        differences[differenceMeans[j].Ident].Add(differenceMeans[j]);
                    }
                }

                // For the LNAUS processor, the differences file is rewritten by its transformer,
                // and its warnings replace those from Compare.
                if (fileProc != null && fileProc.Description == "LNAUS")
                {
                    List<WarningMessage> ww = new List<WarningMessage>();
                    (fileProc.Transformers[0] as LnausTransformer).WriteDifferencesFile(outputFile, comparisons[i, 1].Filename, ref ww);
                    warnings = ww.ToArray();
                }

                //Events
                FileComparison_Terminated(this, new ComparisonEventArgs(
                   comparisons[i, 0].Filename,
                   comparisons[i, 1].Filename,
                   comparisons[i, 0], comparisons[i, 1],
                   outputFile,
                   outputWindows[i],
                   comparisonMode,
                   computeMeans,
                   translations,
                   100,
                   warnings), fileProc, openResultsAsTemp);
            }

            // The means window appears only when at least one pair produced means.
            if (differences.Count > 0)
            {
                // generate result file for means
                string meansFile = Program.GetTempFile();
                if (GenerateAndWriteMeansFile(ref differences, meansFile))
                {
                    string windowName = Program.LangResx.GetString("comp_cboMode2", Program.Options.LangCulture);
                    string formatFile = Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + "internal.xml";
                    OpenFileAsTemp(meansFile, formatFile, "GeoSuite_DIFF", windowName, true, null);
                }
            }

            return outputWindows;
        }

        /// <summary>
        /// Writes one semicolon-separated line per ident: record code; ident; reference X; Y; Z;
        /// mean dX; dY; dZ; with empty fields for missing values. Returns false only when the file
        /// cannot be created, after trying to delete any partial file.
        /// </summary>
        private bool GenerateAndWriteMeansFile(ref Dictionary<string, List<FileComparer.CoordinatesDifferences>> differences, string filename)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs);
            }
            catch (Exception)
            {
                try
                {
                    if (sw != null)
                        sw.Close();
                    if (fs != null)
                        fs.Close();
                }
                catch
                {
                }
                
                try
                {
                    if (File.Exists(filename))
                        File.Delete(filename);
                }
                catch
                {
                }

                return false;
            }
            
            foreach (KeyValuePair<string, List<FileComparer.CoordinatesDifferences>> kvpair in differences)
            {
                double refX = double.NaN;
                double refY = double.NaN;
                double refZ = double.NaN;
                
                // The reference coordinates come from the first difference recorded for the ident.
                // A null component stays NaN. Since NaN plus any mean remains NaN, that coordinate
                // field is written empty.
                if (((object[])kvpair.Value[0].SourceCoordinates)[0] != null)
                    refX = (double)((object[])kvpair.Value[0].SourceCoordinates)[0];
                if (((object[])kvpair.Value[0].SourceCoordinates)[1] != null)
                    refY = (double)((object[])kvpair.Value[0].SourceCoordinates)[1];
                if (((object[])kvpair.Value[0].SourceCoordinates)[2] != null)
                    refZ = (double)((object[])kvpair.Value[0].SourceCoordinates)[2];

                // store ref. values here and add means to it at the end
                
                string ident = kvpair.Key;
                double diffX = 0.0;
                double diffY = 0.0;
                double diffZ = 0.0;
                int countX = 0;
                int countY = 0;
                int countZ = 0;

                foreach (FileComparer.CoordinatesDifferences singleDifference in kvpair.Value)
                {
                    // The counters grow even when a component is null, so a missing difference
                    // adds 0 to the sum but still counts in the divisor.
                    if (((object[])singleDifference.Differences)[0] != null)
                        diffX += (double)((object[])singleDifference.Differences)[0];
                    countX++;
                    if (((object[])singleDifference.Differences)[1] != null)
                        diffY += (double)((object[])singleDifference.Differences)[1];
                    countY++;
                    if (((object[])singleDifference.Differences)[2] != null)
                        diffZ += (double)((object[])singleDifference.Differences)[2];
                    countZ++;
                }
                if (countX > 0)
                {
                    // The sum is divided by twice the count. For example, differences 0.04 and
                    // 0.02 give 0.06 / 4 = 0.015, which is also added to the reference value.
                    diffX /= countX * 2;
                    refX += diffX;
                }
                if (countY > 0)
                {
                    diffY /= countY * 2;
                    refY += diffY;
                }
                if (countZ > 0)
                {
                    diffZ /= countZ * 2;
                    refZ += diffZ;
                }

                // Characters 5 and 6 of the LineContentType name form the record code. The name
                // must therefore have at least 7 characters, or Substring throws.
                string line = kvpair.Value[0].LineContentType.ToString().Substring(5, 2) + ";";

                if (ident != null)
                    line += ident + ";";
                else
                    line += ";";

                // Numbers are formatted with the current culture, so the decimal separator follows
                // the system settings.
                if (!double.IsNaN(refX))
                    line += refX.ToString();
                line += ";";
                if (!double.IsNaN(refY))
                    line += refY.ToString();
                line += ";";
                if (!double.IsNaN(refZ))
                    line += refZ.ToString();
                line += ";";

                if (countX > 0)
                    line += diffX.ToString();
                line += ";";
                if (countY > 0)
                    line += diffY.ToString();
                line += ";";
                if (countZ > 0)
                    line += diffZ.ToString();
                line += ";";

                sw.WriteLine(line);
            }

            sw.Close();
            fs.Close();

            return true;
        }
        
        /// <summary>
        /// Remove a file from the recent files list
        /// </summary>
		private void RemoveFromRecentFiles(string filename)
		{
            // The recent lists can be null before anything was ever stored. The menu is rebuilt
            // only when an entry could have changed.
            if (Properties.Settings.Default.RecentFiles != null)
            {
                Properties.Settings.Default.RecentFiles.Remove(filename);
                WriteRecentFilesToMenu();
            }
		}

        /// <summary>
        /// Remove a file from the recent projects list
        /// </summary>
        private void RemoveFromRecentProjects(string filename)
        {
	        if (Properties.Settings.Default.RecentProjects != null)
	        {
                Properties.Settings.Default.RecentProjects.Remove(filename);
                WriteRecentProjectsToMenu();
            }
        }
        
        /// <summary>
        /// get the filename which may be used to calculate output filenames for new files
        /// </summary>
        /// <returns>The filename of the current FileWindow - which means of the one that was activated last</returns>
        internal string GetActiveFilename()
        {
            FileWindow fileWindow = GetActiveFileWindow();
            if (fileWindow != null)
            {
                return fileWindow.Filename;
            }
            return null;
        }

        /// <summary>
        /// Get the windowname or title of the last selected window by fetching
        /// the last selected FileWindow and returning its title
        /// </summary>
        /// <returns>The name of the currently active window or NullPointer if no window open or selected</returns>
        private string GetActiveWindowName()
        {
            FileWindow fileWindow = GetActiveFileWindow();
            if (fileWindow != null)
            {
                return fileWindow.WindowName;
            }
            return null;
        }

        /// <summary>
        /// Get a window in the DockPanel based on a purpose name that the resulting window will have
        /// The new window will have the same name as the input argument IF it does not
        /// exist yet as window. Otherwise the name will be appended with a numbered suffix
        /// </summary>
        /// <param name="purposeName">A windows title name that is returned IF not already used</param>
        /// <returns>The best purposeName as a free window title in the dockPanel</returns>
        internal string GetNewWindowName(string purposeName)
        {
            // Returns the name unchanged if free. Otherwise it returns the first free suffix from
            // _2 upward. For example, if "a" and "a_2" are taken, the result is "a_3".
            if (GetFileWindowByName(purposeName) == null)
                return purposeName;

            int counter = 2;

            while (GetFileWindowByName(purposeName + "_" + counter) != null)
            {
                counter++;
            }
            return purposeName + "_" + counter;
        }

        /// <summary>
        /// checks for FileWindow documents of DockingPanels containing the same file
        /// </summary>
        /// <param name="closeDuplicates">close duplicate windows</param>
        /// <param name="currentFile">Window object of the file to be checked</param>
        /// <returns>true if file is multiple opened</returns>
        private bool CheckMultiOpenedFiles(bool closeDuplicates, ref FileWindow currentFile)
        {
            bool MultiMessageShown = false;
            List<FileWindow> duplicatedWindows = new List<FileWindow>();

            foreach (IDockContent docWindow in dockPanel.Documents)
            {
                FileWindow otherWindow = null;

                // Only documents of exactly type FileWindow are compared. Derived types and other
                // dock contents are skipped.
                if (docWindow.DockHandler.Form.GetType() == typeof(FileWindow))
                {
                    otherWindow = (FileWindow)docWindow.DockHandler.Form;
                }

                // Windows are equal by Filename, so two unsaved windows with null filenames also
                // count as duplicates.
                if (otherWindow != null && otherWindow != currentFile && currentFile.Filename == otherWindow.Filename)
                {
                    MultiMessageShown = true;

                    // Without closing, the first duplicate found is enough to return true.
                    if (!closeDuplicates)
                        break;

                    duplicatedWindows.Add(otherWindow);
                }
            }

            // use reverse loop because the list will be changed while iterating, this would cause problems on forward loop
            for (int i = duplicatedWindows.Count - 1; i >= 0; i--)
            {
                duplicatedWindows[i].Dispose();
            }

            return MultiMessageShown;
        }

        /// <summary>
        /// Checks whether a file is already open
        /// </summary>
        /// <param name="filename">The filename to check if already open</param>
        private bool LockOpenedFile(string filename, bool locked)
        {
            // True when any window already shows this file. The locked argument has no effect
            // here.
            if (GetFileWindowByFile(filename) != null)
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Resets the toolbar to its laout prior to last closure of GeoSuite
		/// </summary>
		private void RestoreTsLayout()
		{
            // Each saved entry has the form "name,visible,x,y", as written by SaveTsLayout.
            if (Properties.Settings.Default.ToolStrips != null && Properties.Settings.Default.ToolStrips.Count > 0)
            {
                tsPanel.Controls.Clear();

                tsPanel.SuspendLayout();

                for (int i = 0; i < tsPanel.Controls.Count; i++)
                {
                    //move Controls out of display - cannot set Visible to false, 
                    //because Settings won't be saved when visible=false
                    tsPanel.Controls[i].Location = new Point(-5000, -5000);
                }
                // Lets pending layout messages run before the strips are re-parented and joined.
                Application.DoEvents();

                // The strips are re-attached to the panel after Clear, so that Join and the
                // location pass below can find them in tsPanel.Controls.
                tsTools.Parent = tsPanel;
                tsCalc.Parent = tsPanel;
                tsGridEdit.Parent = tsPanel;
                tsProject.Parent = tsPanel;
                tsView.Parent = tsPanel;
                tsStandard.Parent = tsPanel;

                //join the tsPanel.Controls in full length from top according to saved Settings
                for (int i = 0; i < Properties.Settings.Default.ToolStrips.Count; i++)
                {
                    string[] parts = ((string)Properties.Settings.Default.ToolStrips[i]).Split(new char[] { ',' });

                    if (parts[0] == "tsTools")
                    {
                        if (mnuCalc.Visible)
                        {
                            // Every Join puts the strip on the top row. The entry joined last
                            // therefore ends up uppermost before the saved locations are applied.
                            tsPanel.Join(tsTools, 0);  //here the controls get reorganized - put on top
                            // The second field is 1 for visible and 0 for hidden. Any other
                            // non-numeric text makes int.Parse throw.
                            tsTools.Visible = (int.Parse(parts[1]) == 1);
                        }
                    }
                    else if (parts[0] == "tsCalc")
                    {
                        if (mnuCalc.Visible)
                        {
                            tsPanel.Join(tsCalc, 0);
                            tsCalc.Visible = (int.Parse(parts[1]) == 1);
                        }
                    }
                    else if (parts[0] == "tsGridEdit")
                    {
                        tsPanel.Join(tsGridEdit, 0);
                        tsGridEdit.Visible = (int.Parse(parts[1]) == 1);
                    }
                    else if (parts[0] == "tsProject")
                    {
                        // The project strip is restored only when both its menu and its toolbar
                        // menu entry are visible.
                        if (mnuProject.Visible)
                        {
                            if (mnuViewTbProject.Visible == true)
                            {
                                tsPanel.Join(tsProject, 0);
                                tsProject.Visible = (int.Parse(parts[1]) == 1); ;
                            }
                        }
                    }
                    else if (parts[0] == "tsView")
                    {
                        tsPanel.Join(tsView, 0);
                        tsView.Visible = (int.Parse(parts[1]) == 1);
                    }
                    else if (parts[0] == "tsStandard")
                    {
                        tsPanel.Join(tsStandard, 0);
                        tsStandard.Visible = (int.Parse(parts[1]) == 1);
                    }
                }

                //finally move the toolstrips where the user left them - twice, so all Controls have final location
                for (int k = 0; k < 2; k++)
                {
                    for (int i = Properties.Settings.Default.ToolStrips.Count - 1; i >= 0; i--)
                    {
                        for (int j = 0; j < tsPanel.Controls.Count; j++)
                        {
                            string[] parts = ((string)Properties.Settings.Default.ToolStrips[i]).Split(new char[] { ',' });
                            if (tsPanel.Controls[j].Name == parts[0])
                            {
                                // Fields 2 and 3 are the X and Y coordinates saved from Location.
                                tsPanel.Controls[j].Location = new Point(int.Parse(parts[2]), int.Parse(parts[3]));
                                break;
                            }
                        }
                    }
                }

                tsPanel.ResumeLayout();
            }
            else
            {
                // No saved layout: default order with the project strip hidden.
                tsPanel.Controls.Clear();
                tsPanel.Join(tsTools, 0);
                tsTools.Visible = true;
                if (mnuCalc.Visible)
                {
                    tsPanel.Join(tsCalc, 0);
                }
                tsCalc.Visible = true;
                tsPanel.Join(tsGridEdit, 0);
                tsGridEdit.Visible = true;
                if (mnuProject.Visible == true)
                {
                    tsPanel.Join(tsProject, 0);
                }
                tsProject.Visible = false;
                tsPanel.Join(tsView, 0);
                tsView.Visible = true;
                tsPanel.Join(tsStandard, 0);
                tsStandard.Visible = true;
            }

            // tbPanel keeps shrinking on Mono -> workaround
            if (Program.RunningOnMono())
	            tsPanel.Height += 200;
        }
        
        /// <summary>
        /// Saves the current toolbar layout in Properties.Settings
        /// </summary>
        private void SaveTsLayout()
        {
            string layout = "";
            string tmp = "";
            StringCollection layoutCollection = new StringCollection();

            tmp = "tsStandard";
            // A strip counts as visible only while it is still docked in tsPanel. A strip dragged
            // elsewhere is saved as hidden.
            if (tsStandard.Visible == true && tsStandard.Parent == tsPanel)
                tmp += ",1";
            else
                tmp += ",0";
            tmp += "," + tsStandard.Location.X.ToString() + "," + tsStandard.Location.Y.ToString();
            layoutCollection.Add(tmp);
            layout += tmp + "\n";

            tmp = "tsProject";
            if (tsProject.Visible == true && tsProject.Parent == tsPanel)
                tmp += ",1";
            else
                tmp += ",0";
            tmp += "," + tsProject.Location.X.ToString() + "," + tsProject.Location.Y.ToString();
            layoutCollection.Add(tmp);
            layout += tmp + "\n";

            tmp = "tsView";
            if (tsView.Visible == true && tsView.Parent == tsPanel)
                tmp += ",1";
            else
                tmp += ",0";
            tmp += "," + tsView.Location.X.ToString() + "," + tsView.Location.Y.ToString();
            layoutCollection.Add(tmp);
            layout += tmp + "\n";

            tmp = "tsGridEdit";
            if (tsGridEdit.Visible == true && tsGridEdit.Parent == tsPanel)
                tmp += ",1";
            else
                tmp += ",0";
            tmp += "," + tsGridEdit.Location.X.ToString() + "," + tsGridEdit.Location.Y.ToString();
            layoutCollection.Add(tmp);
            layout += tmp + "\n";

            tmp = "tsCalc";
            if (tsCalc.Visible == true && tsCalc.Parent == tsPanel)
                tmp += ",1";
            else
                tmp += ",0";
            tmp += "," + tsCalc.Location.X.ToString() + "," + tsCalc.Location.Y.ToString();
            layoutCollection.Add(tmp);
            layout += tmp + "\n";

            tmp = "tsTools";
            if (tsTools.Visible == true && tsTools.Parent == tsPanel)
                tmp += ",1";
            else
                tmp += ",0";
            tmp += "," + tsTools.Location.X.ToString() + "," + tsTools.Location.Y.ToString();
            layoutCollection.Add(tmp);
            layout += tmp + "\n";

            // Only the in-memory setting is replaced. It is persisted when the settings are saved.
            Properties.Settings.Default.ToolStrips = layoutCollection;
        }

        /// <summary>
        /// Updates the RecentFiles-Submenus with new information
        /// </summary>
        private void WriteRecentFilesToMenu()
		{
			if (Properties.Settings.Default.RecentFiles != null && Properties.Settings.Default.RecentFiles.Count > 0)
			{
				mnuFileRecentFiles.DropDownItems.Clear();
                tsStdOpen.DropDownItems.Clear();
				
                int j = 1;
				// The newest file is at the end of the list, so the loop runs backwards and shows
				// the newest first. At most 10 entries are numbered 1–10 in both menus.
				for (int i = Properties.Settings.Default.RecentFiles.Count - 1; i >= 0 ; i--)
				{
                    if (j <= 10) 
                    {
                        ToolStripMenuItem mnuEntry = new ToolStripMenuItem();
                        // The "&" makes the number a keyboard mnemonic in the main menu. The
                        // toolbar drop-down shows the plain number.
                        mnuEntry.Text = "&" + j.ToString() + " " + Properties.Settings.Default.RecentFiles[i];
                        mnuEntry.Tag = Properties.Settings.Default.RecentFiles[i];
                        mnuEntry.Click += new EventHandler(this.mnuFileRecentFile_Click);
                        mnuFileRecentFiles.DropDownItems.Add(mnuEntry);

                        mnuEntry = new ToolStripMenuItem();
                        mnuEntry.Text = "" + j.ToString() + " " + Properties.Settings.Default.RecentFiles[i];
                        mnuEntry.Tag = Properties.Settings.Default.RecentFiles[i];
                        mnuEntry.Click += new EventHandler(this.mnuFileRecentFile_Click);
                        tsStdOpen.DropDownItems.Add(mnuEntry);
                        
                        j++;
                    }
                    else if (j > 20) 
                    {
                        Properties.Settings.Default.RecentFiles.RemoveAt(i);
                    }
				}

                mnuFileRecentFiles.Enabled = true;
			}
			else
			{
                // An empty or missing list leaves the submenu disabled and its old items in place.
                mnuFileRecentFiles.Enabled = false;
			}
		}
        
        #endregion
	}
}
