/*
 * Loads the input files of a Lnaus adjustment into the dialog's adjustment settings and keeps the
 * dialog's filter controls and measurement grid in step with them. Most parsers take their path
 * from an argument or a combo box, return false when it is blank, and call
 * InitializeAdjustmentSettings so that _adjustmentSettings exists. They also turn any exception
 * into a logged error and a false result rather than throwing. The topology, instrument,
 * calibration (text and XML), fascicle and selection parsers build a fresh list and assign it only
 * after the whole input was read, so a failing file leaves the previous list in place; the
 * protocol parser instead appends to a list its caller owns. The instrument and calibration
 * parsers then rebuild the filter combo boxes, and the epoch box must be filled before the
 * level-pole box because the latter filters by the selected epoch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using SourceGrid;
using System.Text;
using dortavel.geodesy.fileeditor;
using System.Reflection;
using System.Xml;
using Settings = dortavel.geodesy.fileeditor.Properties.Settings;
using System.Text.RegularExpressions;
using System.Linq;
using static dortavel.geodesy.geosuite.transformer.lnaus.LnausSettings.LnausAdjustment;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// Provides the dialog interface for editing Lnaus parameters
    /// </summary>
    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        /// <summary>
        /// Column 2 holds a row's acceptance check box. When the row's column 5 tooltip parses as a
        /// non-zero number, checking the box paints the row yellow and unchecking paints it white.
        /// A zero or non-numeric tooltip leaves the colour as it is. The method always returns
        /// true.
        /// </summary>
        bool GridMeasSel_OnValueChanged(SourceGrid.Grid grid, Position cellPosition, bool fileReload)
        {
            if (cellPosition.Column == 2)
            {
                double dAmount = 0;

                if (double.TryParse(grid[cellPosition.Row, 5].ToolTipText, out dAmount))
                {
                    if (dAmount != 0)
                    {
                        if ((bool)grid[cellPosition.Row, 2].Value)
                        {
                            CellClickEvent.SetBackColorOfRow(grid, cellPosition.Row, Color.Yellow);
                        }
                        else
                        {
                            CellClickEvent.SetBackColorOfRow(grid, cellPosition.Row, Color.White);
                        }
                    }
                }
            }

            // When fileReload is true the change comes from loading a file, so neither the
            // settings flag nor the file state is touched; otherwise the flag is copied into
            // AcceptedMeas and the selection file is marked modified.
            if (!fileReload)
            {
                UpdateSettingsAcceptedMeasures(grid, cellPosition);
                cboMeasSelFile.Tag = FileState.Modified;
            }
            return true;
        }

        /// <summary>
        /// Updates the setting accepted measures.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="cellPos">The cell position which has to be updated</param>
        private void UpdateSettingsAcceptedMeasures(SourceGrid.Grid grid, Position cellPos)
        {
            List<AdjSettings.AcceptedMeasures> listAccMeas = _adjustmentSettings.AcceptedMeas;

            // The row is matched to a list entry by its number in column 1, so that number must
            // exist in AcceptedMeas; otherwise the -99 sentinel reaches the indexer below, which
            // throws an ArgumentOutOfRangeException that this method does not catch.
            int iInd = GetIndexElementFromListAcceptedMeasures(grid, cellPos);

            if (cellPos.Column == 2)
            {
                listAccMeas[iInd].Accepted = (bool)grid[cellPos.Row, 2].Value;
            }
        }

        /// <summary>
        /// Gets the index element from list accepted measures.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="cellPos">The cell position for which the index has to be determined.</param>
        /// <returns></returns>
        private int GetIndexElementFromListAcceptedMeasures(SourceGrid.Grid grid, Position cellPos)
        {
            List<AdjSettings.AcceptedMeasures> listAccMeas = _adjustmentSettings.AcceptedMeas;
            // -99 is the not-found sentinel, returned both for a column other than 2 and for a
            // number absent from the list.
            int retIndex = -99;

            if (cellPos.Column == 2)
            {
                int iNumber = (int)grid[cellPos.Row, 1].Value; // in SpecialGrid the value is converted from string to int

                // Linear search over AcceptedMeas; with duplicate numbers the first matching entry
                // wins.
                for (int i = 0; i < listAccMeas.Count; i++)
                {
                    if (iNumber == listAccMeas[i].Number)
                    {
                        retIndex = i;
                        break;
                    }
                }
            }
            else
            {
                return -99;
            }

            return retIndex;
        }

        /// <summary>
        /// Initializes the adjustment settings.
        /// </summary>
        private void InitializeAdjustmentSettings()
        {
            // A missing settings object and a null AdjustmentSettings are both routed into the
            // catch by throwing, so every failure ends in the same initialization path.
            try
            {
                if (!SettingsLnausExists()) throw new Exception();
                _adjustmentSettings = GetSettingsLnaus().AdjustmentSettings;

                if (_adjustmentSettings == null)
                    throw new Exception();
            }
            catch (Exception ex)
            {
                // Initialize if not exists
                Output.WriteWarning(true, "getter for object LnausSettings.AdjustmentSettings failed: " + ex.Message, ex.StackTrace);
                
                // A fresh AdjSettings is attached to the existing LnausSettings when there is one,
                // or to a new LnausSettings, and stored back with SetSettingsLnaus so that later
                // GetSettingsLnaus calls see it.
                _adjustmentSettings = new AdjSettings();
                // Initialize LnausSetting if not exists
                LnausSettings ls = GetSettingsLnaus();
                if (ls == null)
                {
                    ls = new LnausSettings();
                }

                // Initialize AdjSettings in LnausSetting
                ls.AdjustmentSettings = _adjustmentSettings;
                SetSettingsLnaus(ls);
            }
        }

        /// <summary>
        /// Parses the topology file, which contains the levels, it's LTOP-Points and Metadata of these points.
        /// </summary>
        private bool ParseTopologyFile()
        {
            FileStream fileStrm = null;
            StreamReader streamRdr = null;
            bool bResult = false;

            string filepath = cboTopologyFile.Text;

            // A combo box holding only whitespace returns false (not parsed) without touching the
            // settings.
            if (filepath.Trim().Length == 0)
            {
                return bResult;
            }

            InitializeAdjustmentSettings();

            try
            {
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                fileStrm = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                streamRdr = new StreamReader(fileStrm, Encoding.Default);

                List<AdjSettings.VerticalControlPoints> controlPoints = new List<AdjSettings.VerticalControlPoints>();

                // Counts only the lines turned into control points and starts at 1 because of the
                // pre-increment below, so the third data line gets index 3 however many comment
                // lines precede it.
                int iLevelIndex = 0;
                while (streamRdr.Peek() > -1)
                {
                    // Padding to 46 characters keeps every fixed-column read below in range, since
                    // the last field ends at column 45 (42 + 4).
                    string line = streamRdr.ReadLine().PadRight(46);

                    // Lines starting with '.* STF', '#' or '$$HH' are skipped. Every other line,
                    // blank ones included, must hold a numeric height difference at columns 18-27.
                    if (!line.StartsWith(".* STF"))
                    {
                        if (!line.StartsWith("#"))
                        {
                            if (!line.StartsWith("$$HH"))
                            {
                                string stflrs, nloop, stnbnd, stf, geoInfoA, geoInfoB, geoInfoC, geoInfoD;
                                double dHeightDiff;

                                stflrs = line.Substring(0, 3).Trim();
                                nloop = line.Substring(4, 4).Trim();
                                stnbnd = line.Substring(9, 3).Trim();
                                stf = line.Substring(13, 4).Trim();
                                // double.Parse uses the current culture and throws on a blank or
                                // non-numeric field, which aborts the whole file. ControlPoints
                                // then keeps its old list, because the new list is only assigned
                                // after the loop.
                                dHeightDiff = double.Parse(line.Substring(18, 10).Trim());
                                geoInfoA = line.Substring(29, 3).Trim();
                                

                                geoInfoB = line.Substring(33, 4).Trim();
                                geoInfoC = line.Substring(38, 3).Trim();
                                geoInfoD = line.Substring(42, 4).Trim();

                                AdjSettings.VerticalControlPoints VertCP;


                                // If anything follows column 29, the four geo info fields are
                                // kept; otherwise the shorter constructor is used, so a line
                                // ending after the height difference yields a point without geo
                                // info.
                                if (line.Substring(29, line.Length - 29).Trim().Length > 0)
                                {
                                    VertCP = new AdjSettings.VerticalControlPoints(stflrs, nloop, stnbnd, stf, dHeightDiff, geoInfoA, geoInfoB, geoInfoC, geoInfoD, ++iLevelIndex);
                                }
                                else
                                {
                                    VertCP = new AdjSettings.VerticalControlPoints(stflrs, nloop, stnbnd, stf, dHeightDiff, ++iLevelIndex);
                                }
                                controlPoints.Add(VertCP);
                            }
                        }
                    }
                }

                _adjustmentSettings.ControlPoints = controlPoints;
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                bResult = true;
            }
            finally
            {
                // Closing the reader also closes its stream; the second Close covers the case
                // where the FileStream was opened but the reader was never created.
                if (streamRdr != null)
                {
                    streamRdr.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
            }

            // bResult marks an error, so true comes back only when the loop ran to the end without
            // an exception.
            return !bResult;
        }

        /// <summary>
        /// Parses the instrument correction file, this correction contains a time of start, a time of end which are relevant together with a correction value.
        /// Instrument id and such a correction are combined as unique. If messuring or calibrating is happend at a time where more then one correction is valid, the later one is applied.
        /// </summary>
        public bool ParseInstrumentFile(string filename)
        {
            FileStream fileStrm = null;
            StreamReader streamRdr = null;
            bool bResult = false;

            string filepath;
            // A null filename means the path comes from the instrument correction combo box, which
            // is what the parameterless overload passes.
            if (filename == null)
            {
                filepath = cboCorrFileInstr.Text;
            }
            else
            {
                filepath = filename;
            }

            if (filepath.Trim().Length == 0)
            {
                return bResult;
            }

            InitializeAdjustmentSettings();

            try
            {
                fileStrm = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                streamRdr = new StreamReader(fileStrm, Encoding.Default);

                List<AdjSettings.CorrInstrument> listCorrInstr = new List<AdjSettings.CorrInstrument>();

                while (streamRdr.Peek() > -1)
                {
                    // Padding to 45 characters keeps the correction read at columns 38 to 44 in
                    // range.
                    string line = streamRdr.ReadLine().PadRight(45);

                    int id;
                    // Only lines whose first two characters parse as an integer instrument id are
                    // data lines; headers and blank lines fail this test and are skipped.
                    if (int.TryParse(line.Substring(0, 2), out id))
                    {
                        // The ten-character date field must give year, month and day as its first
                        // three whitespace-separated entries. Leading whitespace would produce an
                        // empty first entry, int.Parse would throw, and the whole file would fail.
                        string[] dateVFrom = line.Substring(4, 10).Split();
                        int hVFrom;
                        // A missing or non-numeric start hour or minute falls back to the default
                        // start time from CorrInstrument instead of failing the line.
                        if (!int.TryParse(line.Substring(14, 2), out hVFrom))
                        {
                            hVFrom = AdjSettings.CorrInstrument.GetDefaultTimeOfStartHours();
                        }
                        int mVFrom;
                        if (!int.TryParse(line.Substring(16, 2), out mVFrom))
                        {
                            mVFrom = AdjSettings.CorrInstrument.GetDefaultTimeOfStartMin();
                        }
                        DateTime dtFrom = new DateTime(int.Parse(dateVFrom[0]), int.Parse(dateVFrom[1]), int.Parse(dateVFrom[2]), hVFrom, mVFrom, 0);


                        string[] dateVTo = line.Substring(20, 10).Split();
                        int hVTo;
                        // The end hour and minute fall back to the CorrInstrument default end time
                        // in the same way when those columns are not numeric.
                        if (!int.TryParse(line.Substring(30, 2), out hVTo))
                        {
                            hVTo = AdjSettings.CorrInstrument.GetDefaultTimeOfEndHours();
                        }
                        int mVTo;
                        if (!int.TryParse(line.Substring(32, 2), out mVTo))
                        {
                            mVTo = AdjSettings.CorrInstrument.GetDefaultTimeOfEndMin();
                        }
                        DateTime dtTo = new DateTime(int.Parse(dateVTo[0]), int.Parse(dateVTo[1]), int.Parse(dateVTo[2]), hVTo, mVTo, 0);


                        // The correction is read from seven characters at column 38; a non-numeric
                        // value throws and the whole file is reported as failed.
                        double correction = double.Parse(line.Substring(38, 7));

                        // No name is passed here, so the entry carries only the instrument id.
                        AdjSettings.CorrInstrument insCorrItem = new AdjSettings.CorrInstrument(id, null, dtFrom, dtTo, correction);
                        listCorrInstr.Add(insCorrItem);
                    }
                }

                _adjustmentSettings.CorrInstruments = listCorrInstr;
                // Passing false replaces the instrument filter items with the ids from this file
                // instead of merging them with the current items.
                UpdateFilterOptionInstr(listCorrInstr, false);
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                bResult = true;
            }
            finally
            {
                if (streamRdr != null)
                {
                    streamRdr.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
            }

            return !bResult;
        }

        /// <summary>
        /// Parses the instrument correction file, this correction contains a time of start, a time of end which are relevant together with a correction value.
        /// Instrument id and such a correction are combined as unique. If messuring or calibrating is happend at a time where more then one correction is valid, the later one is applied.
        /// </summary>
        private bool ParseInstrumentFile()
        {
          // Parses the file named in the instrument correction combo box.
          return ParseInstrumentFile(null);
        }

        /// <summary>
        /// Rebuilds the instrument filter from the distinct InstrId values, optionally merged with
        /// the items already shown. The items are ordered with Array.Sort's default comparison, and
        /// the previous selection is put back afterwards.
        /// </summary>
        private void UpdateFilterOptionInstr(List<AdjSettings.CorrInstrument> listInstr, bool addToExistingItems)
        {

            List<object> insItems = new List<object>();
            object selItem = cboInstr.SelectedItem;

            if (addToExistingItems)
            {
                object[] oldInst = new object[cboInstr.Items.Count];
                cboInstr.Items.CopyTo(oldInst, 0);
                insItems.AddRange(oldInst);
            }

            for (int j = 0; j < listInstr.Count; j++)
            {
                // Contains on the object list removes duplicate ids, including ids already present
                // when merging.
                if (!insItems.Contains(listInstr[j].InstrId))
                {
                    insItems.Add(listInstr[j].InstrId);
                }
            }

            object[] objInst = insItems.ToArray();
            Array.Sort(objInst);
            cboInstr.Items.Clear();
            cboInstr.Items.AddRange(objInst);

            // The SelectedIndexChanged handler is detached while the old item is reselected, so
            // that restoring the selection does not run cboInstr_SelectedIndexChanged.
            if (selItem != null)
            {
                this.cboInstr.SelectedIndexChanged -= new System.EventHandler(this.cboInstr_SelectedIndexChanged);
                cboInstr.SelectedItem = selItem;
                this.cboInstr.SelectedIndexChanged += new System.EventHandler(this.cboInstr_SelectedIndexChanged);
            }
        }

        private bool ParseCalibrOrInstrFile()
        {
            // A calibration path ending in '.lat' is read as fixed-column text. Any other value,
            // including a blank one, goes to the XML reader, which falls back to the default
            // instruments file when the box is blank.
            if (cboCalibrFileLevelPoles.Text != null && cboCalibrFileLevelPoles.Text.Trim().Length > 0 && cboCalibrFileLevelPoles.Text.EndsWith(".lat"))
            {
                return ParseCalibrFile(null);
            }
            else
            {
                return ParseInstrFileXML();
            }
        }

        /// <summary>
        /// Parses the calibration file, which contains the Levelpoles and Calibrations of these.
        /// </summary>
        public bool ParseCalibrFile(string filename)
        {
            FileStream fileStrm = null;
            StreamReader streamRdr = null;
            bool bResult = false;

            string filepath;
            if (filename == null)
            {
                filepath = cboCalibrFileLevelPoles.Text;
            }
            else
            {
                filepath = filename;
            }

            if (filepath.Trim().Length == 0)
            {
                return bResult;
            }

            InitializeAdjustmentSettings();

            try
            {
                fileStrm = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                streamRdr = new StreamReader(fileStrm, Encoding.Default);

                List<AdjSettings.CalibrLevelPole> listCalibr = new List<AdjSettings.CalibrLevelPole>();

                // Holds the value of the most recent 'LN:' line, so calibration lines before the
                // first such line get 0.
                double dItemDouble = 0;

                while (streamRdr.Peek() > -1)
                {
                    // Padding to 37 characters keeps both the 'LN:' value read and the calibration
                    // columns in range.
                    string line = streamRdr.ReadLine().PadRight(37);

                    // An "LN:" line sets the value stored with all following calibration lines
                    // until the next such line; the value is read from columns 33 to 36.
                    if (line.StartsWith("LN:"))
                    {
                        // The line is padded to 37 characters, so this four-character read
                        // starting at 33 is always in range.
                        dItemDouble = int.Parse(line.Substring(33, 4));
                    }

                    int id;
                    // An 'LN:' line is not also read as calibration data, because 'LN' does not
                    // parse as an integer id.
                    if (int.TryParse(line.Substring(0, 2), out id))
                    {
                        double date;
                        double scale, dilatation, offset;

                        // The three numeric fields sit at columns 4-9, 12-17 and 20-25; any
                        // non-numeric one throws and fails the whole file.
                        date = double.Parse(line.Substring(4, 6));
                        dilatation = double.Parse(line.Substring(12, 6));
                        offset = double.Parse(line.Substring(20, 6));

                        AdjSettings.CalibrLevelPole insCorrItem = new AdjSettings.CalibrLevelPole(dItemDouble, id, null, offset, date, dilatation);
                        listCalibr.Add(insCorrItem);
                    }
                }

                _adjustmentSettings.CalibrLevelPoles = listCalibr;
                // Refreshes the epoch filter, which in turn refreshes the level-pole filter for
                // the newly selected epoch.
                UpdateFilterOptionCalibr(listCalibr);
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                bResult = true;
            }
            finally
            {
                if (streamRdr != null)
                {
                    streamRdr.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
            }

            return !bResult;
        }

        /// <summary>
        /// Fills the epoch filter with the distinct Epoch values in sorted order and selects the
        /// last one. With no calibrations, SelectedIndex becomes -1 and nothing is selected.
        /// </summary>
        private void UpdateFilterOptionCalibr(List<AdjSettings.CalibrLevelPole> listCalibr)
        {

            List<object> insItems = new List<object>();

            for (int j = 0; j < listCalibr.Count; j++)
            {
                if (!insItems.Contains(listCalibr[j].Epoch))
                {
                    insItems.Add(listCalibr[j].Epoch);
                }
            }

            object[] objCalibr = insItems.ToArray();
            Array.Sort(objCalibr);
            cboEpoch.Items.Clear();
            cboEpoch.Items.AddRange(objCalibr);

            // The handler is detached during the selection so that this programmatic change does
            // not run cboEpoch_SelectedIndexChanged.
            cboEpoch.SelectedIndexChanged -= new System.EventHandler(this.cboEpoch_SelectedIndexChanged);
            cboEpoch.SelectedIndex = cboEpoch.Items.Count - 1;
            cboEpoch.SelectedIndexChanged += new System.EventHandler(this.cboEpoch_SelectedIndexChanged);

            // The epoch box can be used only when epoch selection is switched on and there is more
            // than one epoch to choose from.
            cboEpoch.Enabled = ((chkLevelPoleEpochSel.Checked && (cboEpoch.Items.Count > 1)));
            // Must run after the epoch was selected, because the level-pole list is filtered by
            // cboEpoch.Text.
            UpdateFilterOptionLevelPole(listCalibr);
        }

        /// <summary>
        /// Lists each level pole as its id, three spaces and its name, taking only calibrations
        /// whose Epoch.ToString() equals the epoch box text. Poles without a name, as from the
        /// '.lat' reader, show the id followed by spaces.
        /// </summary>
        private void UpdateFilterOptionLevelPole(List<AdjSettings.CalibrLevelPole> listCalibr)
        {
            List<object> insItems = new List<object>();

            for (int j = 0; j < listCalibr.Count; j++)
            {
                if (!insItems.Contains(listCalibr[j].LevelPoleId + "   " + listCalibr[j].LevelPoleName))
                {
                    if (cboEpoch.Text == listCalibr[j].Epoch.ToString())
                    {
                        insItems.Add(listCalibr[j].LevelPoleId + "   " + listCalibr[j].LevelPoleName);
                    }
                }
            }

            object[] objCalibr = insItems.ToArray();
            Array.Sort(objCalibr);
            cboLevelPole.Items.Clear();
            cboLevelPole.Items.AddRange(objCalibr);
        }

        /// <summary>
        /// Parses the instrument file.
        /// </summary>
        /// <param name="listLevelPoles"></param>
        /// <returns>true, if operation has succeed; false, if an error occured.</returns>
        internal bool ParseInstrFileXML(ref List<AdjSettings.CalibrLevelPole> listLevelPoles)
        {
            bool isError = false;
            
            string sFilepath = cboCalibrFileLevelPoles.Text;
            // A blank calibration combo box falls back to the instruments.xml path from
            // GetInstrumentsFilePath.
            if (sFilepath.Trim().Length == 0)
            {
                sFilepath = GetInstrumentsFilePath();
            }

            if (sFilepath == null)
            {
                if (Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(this._parent, "para_msgInputLevelPoleFileError"), ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload.Text.TrimEnd('.'), MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                {
                    // Levelpole Combobox and AmbientTemperature option is disabled
                    cboCalibrFileLevelPoles.Items.RemoveAt(0);
                    SetAdjTypeCorrLevelPoleComboBoxItems();
                    cboAdjTypeCorrLevelPole.SelectedIndex = GetIndexComboBox(cboAdjTypeCorrLevelPole, 0);
                    GetSettingsLnaus().AdjustmentSettings.CorrLevelPoleType = 0;

                    // Reset filechoser
                    return CheckStateReloadFile(cboCalibrFileLevelPoles.Text, ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridReload, btnLevelPolesReload);
                }
            }
            
            Output.WriteInfo(_debug, "calibration values in file " + sFilepath + " is used");
            InitializeAdjustmentSettings();

            List<AdjSettings.CalibrLevelPole> listCalibr = new List<AdjSettings.CalibrLevelPole>();

            try
            {
                XmlDocument xDoc = new XmlDocument();
                // With XmlResolver set to null, the document does not resolve external DTDs or
                // entities while loading.
                xDoc.XmlResolver = null;
                xDoc.Load(sFilepath);
                // Each 'staff' element is one level pole, read from its 'id' attribute, its first
                // descendant 'name' and the 'epoch' elements under its first descendant
                // 'calibration'. A staff without 'id' or 'name' makes GetNamedItem or
                // SelectSingleNode return null, the following InnerText throws, and the whole file
                // fails.
                foreach (XmlNode nodeStaff in xDoc.GetElementsByTagName("staff"))
                {
                    // These values are declared per staff, not per epoch. An epoch lacking a
                    // scale, dilatation or offset element therefore reuses the value from the
                    // previous epoch of the same staff, or 0 for the first epoch. An element that
                    // is present but not numeric gives 0.
                    int id = 0;
                    double date = 0;
                    double scale = 0;
                    double dilatation = 0;
                    double offset = 0;
                    
                    // An unparsable id becomes 0, because TryParse sets its out value to 0 on
                    // failure.
                    int.TryParse(nodeStaff.Attributes.GetNamedItem("id").InnerText, out id);
                    
                    string lpName = nodeStaff.SelectSingleNode("descendant::name").InnerText;
                    
                    XmlNode nodeCalib = nodeStaff.SelectSingleNode("descendant::calibration");
                    
                    // A staff without a calibration element adds nothing to the list.
                    if (nodeCalib != null)
                    {
                        foreach (XmlNode nodeEpoch in nodeCalib.SelectNodes("descendant::epoch"))
                        {
                            double.TryParse(nodeEpoch.Attributes.GetNamedItem("date").InnerText, out date);

                            XmlNode nodeScale = nodeEpoch.SelectSingleNode("descendant::scale");
                            if (nodeScale != null)
                            {  
                                double.TryParse(nodeScale.InnerText, out scale);
                            }
                            
                            XmlNode nodeDilat = nodeEpoch.SelectSingleNode("descendant::dilatation");
                            if (nodeDilat != null)
                            {   
                                double.TryParse(nodeDilat.InnerText, out dilatation);
                            }
                            
                            XmlNode nodeOffset = nodeEpoch.SelectSingleNode("descendant::offset");
                            if (nodeOffset != null)
                            {
                                double.TryParse(nodeOffset.InnerText, out offset);
                            }

                            AdjSettings.CalibrLevelPole insCorrItem = new AdjSettings.CalibrLevelPole(date, id, lpName, offset, scale, dilatation);
                            listCalibr.Add(insCorrItem);
                        }
                    }    
                }
               
                _adjustmentSettings.CalibrLevelPoles = listCalibr;

                // The result goes back through the ref parameter only when the caller passed a
                // non-null list. The caller's reference is then replaced by the parsed list rather
                // than its list being filled.
                if (listLevelPoles != null)
                {
                    listLevelPoles = listCalibr;
                }

                // Refreshes the epoch and level-pole filters from the XML calibrations.
                UpdateFilterOptionCalibr(listCalibr);
            
            }
            
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                isError = true;
            }
            return !isError;
        }

        private bool ParseInstrFileXML()
        {
            // Passing null means the parsed list is only stored in the settings and not handed
            // back.
            List<AdjSettings.CalibrLevelPole> listLevelPoles = null;
            return ParseInstrFileXML(ref listLevelPoles);
        }

        /// <summary>
        /// Looks for instruments.xml in the configured instruments folder and otherwise in the
        /// folder of the executing assembly. The fallback path is returned without checking that it
        /// exists, so a missing file shows up later as a load error.
        /// </summary>
        internal static string GetInstrumentsFilePath()
        {
            // TrimEnd removes a trailing separator, so the joined path never contains two
            // separators in a row.
            string sPath = Settings.Default.DirInstruments.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar.ToString() + "instruments.xml";

            if (!File.Exists(sPath))
            {
                sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar.ToString() + "instruments.xml";
            }
            return sPath;
        }

        /// <summary>
        /// Is calling the right function, which parses filename (.fas or .sel) in dependence of its ending
        /// </summary>
        /// <returns>Returns true, if file could be parsed or false if an error occured.</returns>
        private bool ParseFascicleOrSelFile()
        {
            // Only a name ending exactly in '.fas', compared case-sensitively, is read as a
            // fascicle. Every other name, a blank one included, goes to the selection parser,
            // which returns false for a blank path.
            if (cboMeasSelFile.Text.EndsWith(".fas"))
            {
                return ParseFascicleFile(null);
            }
            else
            {
                return ParseMeasSelFile(null);
            }
        }

        /// <summary>
        /// Is calling the right function, which parses filename (.fas or .sel) in dependence of its ending
        /// </summary>
        /// <returns>Returns true, if file could be parsed or false if an error occured.</returns>
        public bool ParseFascicleOrSelFile(string filename)
        {
            // A null filename uses the measurement combo box; otherwise the extension, compared
            // case-sensitively with '.fas', picks the parser.
            if (filename == null)
            {
                return ParseFascicleOrSelFile();
            }
            else
            {
                if (Path.GetExtension(filename) == ".fas")
                {
                    return ParseFascicleFile(filename);
                }
                else
                {
                    return ParseMeasSelFile(filename);
                }
            }
        }

        /// <summary>
        /// Parses the measurement fascicle file.
        /// </summary>
        private bool ParseFascicleFile(string filename)
        {
            FileStream fileStrm = null;
            StreamReader streamRdr = null;
            bool bResult = false;

            string filepath;
            if (filename == null)
            {
                filepath = cboMeasSelFile.Text;
            }
            else
            {
                filepath = filename;
            }

            if (filepath.Trim().Length == 0)
            {
                return bResult;
            }

            InitializeAdjustmentSettings();

            try
            {
                fileStrm = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                streamRdr = new StreamReader(fileStrm, Encoding.Default);

                List<AdjSettings.AcceptedMeasures> listAccMeas = new List<AdjSettings.AcceptedMeasures>();

                // listPrevKp records each point read with its value from columns 71-77, so a point
                // that appears again can take back its latest value. listPrevKmKpKm holds the
                // accepted measurements of the current batch, and listRejMeas the rejected ones.
                List<object[]> listPrevKp = new List<object[]>();
                List<object[]> listPrevKmKpKm = new List<object[]>();
                List<object[]> listRejMeas = new List<object[]>();

                // pointP is the point that opens the current batch and pointR the point that
                // closes it; lineCntNotToSkip counts the measurement lines seen since the batch
                // was opened.
                string pointP = null;
                string pointR = null;
                int measNum = 0;

                int lineCntNotToSkip = 0;
                double gonKp = 0;

                int defectDateCode = 0;

                // Three-character codes at column 1 that mark a point line.
                string[] measStartNames = new string[] { "T0V", "T0H", "T1V", "T2V", "T3V", "T3H", "T4V", "T4H", "T5V", "T5H", "H1H", "H1V", "H2V", "H2H", "H3H", "H4V", "H4H", "H5V", "D1V", "D1H", "D2V", "D2H", "D3V", "D3H" };

                while (streamRdr.Peek() > -1)
                {
                    // Padding to 124 characters keeps every fixed-column read in range, the
                    // furthest being the nine characters at column 97.
                    string line = streamRdr.ReadLine().PadRight(124);

                    if (line.StartsWith("+HLS"))
                    {
                        Console.WriteLine();
                    }

                    // Before any batch is open, only point lines are used: a known code at column
                    // 1 or a number at column 97. Once open, a line must be a point line or carry
                    // an integer in the four characters at maximalWidthCheckBoxCell, which is kept
                    // in measNum. The two tests below skip all other lines.
                    double gonCheck;
                    double gonKmKpKm;

                    // Is the measurement a measurement to adjust?
                    if (!(measStartNames.Contains(line.Substring(1, 3)) || pointP != null || double.TryParse(line.Substring(97, 9), out gonCheck)))
                    {
                        continue;
                    }

                    // Is there an Kp with measurements
                    // or is there something called T0V, T0H, T1V ....
                    // or is there a value in the column 97 bis 105
                    if (!((pointP == null || int.TryParse(line.Substring(maximalWidthCheckBoxCell, 4), out measNum) || measStartNames.Contains(line.Substring(1, 3)) || double.TryParse(line.Substring(97, 9), out gonCheck))))
                    {
                        continue;
                    }

                    // is it a new batch with measurements?
                    if (pointP == null && measNum == 0)
                    {
                        pointP = line.Substring(1, 8).Trim();
                        gonKp = double.Parse(line.Substring(71, 7));
                        listPrevKp.Add(new object[] { pointP, gonKp });
                        continue;
                    }

                    // A point line before any measurement of the batch replaces the opening point
                    // and takes its most recent value from listPrevKp, searched backwards, or
                    // keeps the current gonKp if the point is unknown. A point line after
                    // measurements closes the batch as pointR.
                    if (measStartNames.Contains(line.Substring(1, 3)) || double.TryParse(line.Substring(97, 9), out gonCheck))
                    {       
                        if (lineCntNotToSkip == 0)
                        {
                            pointP = line.Substring(1, 8).Trim();
                            //find PrevKp in List
                            for(int i = listPrevKp.Count -1; i >= 0; i--)
                            {
                                if((string) listPrevKp[i][0] == pointP)
                                {
                                    gonKp = (double) listPrevKp[i][1];
                                    break;
                                }
                            }
                            continue;
                        }
                        else
                        {
                            pointR = line.Substring(1, 8).Trim();
                            // A closing point with a number at column 71 is recorded so it can be
                            // found when it later opens a batch; if that field is not numeric,
                            // TryParse leaves gonKp at 0.
                            if (double.TryParse(line.Substring(71, 7), out gonKp))
                            {
                                listPrevKp.Add(new object[] { pointR, gonKp });
                            }
                            
                        }
                    }

                    // Closing a batch turns each rejected measurement still pending into an
                    // AcceptedMeasures entry tied to the opening and closing points. These are the
                    // only entries this parser adds, so accepted measurement lines never appear in
                    // AcceptedMeas. The closing point then opens the next batch and all batch
                    // state is cleared.
                    if (pointR != null)
                    {
                        for (int i = 0; i < listRejMeas.Count; i++)
                        {
                            // setup AcceptedMeasures obj
                            AdjSettings.AcceptedMeasures insAccMeasItem = new AdjSettings.AcceptedMeasures((int)listRejMeas[i][0],
                                (bool)listRejMeas[i][1],
                                                                                                            (bool)listRejMeas[i][2],
                                                                                                            (string)listRejMeas[i][3],
                                                                                                            pointR,
                                                                                                            (double)listRejMeas[i][4],
                                                                                                            (double)listRejMeas[i][5],
                                                                                                            (string)listRejMeas[i][6],
                                                                                                            (int)listRejMeas[i][7]);

                            listAccMeas.Add(insAccMeasItem);
                        }
                        pointP = pointR;
                        pointR = null;
                        measNum = 0;
                        lineCntNotToSkip = 0;
                        listRejMeas.Clear();
                        listPrevKmKpKm.Clear();
                    }

                    // Column 64 marked with * and column 65 with A (automatically detected) or O (operator detected) mark a rejected measurement.
                    else if (line.Substring(64, 1) != "*" && line.Substring(65, 1) != "A")
                    {
                        // An accepted line reads both value columns at once (18 characters from
                        // column 32), so a value in either the plus or the minus column is found.
                        // A blank field throws and fails the whole file.
                        gonKmKpKm = double.Parse(line.Substring(32, 18));

                        // An accepted measurement removes earlier rejected ones on the same point
                        // that carry the '*' mark without the 'A' mark and have the same sign;
                        // entries marked 'A' stay. Example: a rejected '*' line with +0.5 followed
                        // by an accepted +0.3 on the same point leaves nothing pending, while a
                        // rejected -0.5 would stay.
                        for (int j = listRejMeas.Count - 1; j >= 0; j--)
                        {
                            if ((listRejMeas[j][3].ToString() == pointP) && (bool)listRejMeas[j][2] == true)
                            {
                                if ((bool)listRejMeas[j][1] == false && Math.Sign((double)listRejMeas[j][4]) == Math.Sign(gonKmKpKm))
                                {
                                        listRejMeas.RemoveAt(j);
                                }
                                
                            }
                        }
                            // Accepted measurements are kept only for the sign check of rejected
                            // lines that follow in the same batch.
                            listPrevKmKpKm.Add(new object[] { measNum, false, false, pointP, gonKmKpKm, gonKp });
                            lineCntNotToSkip += 1;
                        continue;
                    }

                    // Rejected measurement: it is kept unless an accepted measurement on the same point with the same sign exists.
                    else
                    {
                        lineCntNotToSkip += 1;
                        string doubleSign;

                        // A value in columns 32-40 is labelled '+' and one in columns 41-49 '-'.
                        // With neither, the value is 0 and the label 'unknown', and Math.Sign of 0
                        // then matches only an accepted value of exactly 0.
                        if (double.TryParse(line.Substring(32, 9), out gonKmKpKm))
                        {
                            doubleSign = "+";
                        }
                        else if (double.TryParse(line.Substring(41, 9), out gonKmKpKm))
                        {
                            doubleSign = "-";
                        }
                        else
                        {
                            doubleSign = "unknown";
                        }   
                        var unknowHand = line.Substring(65, 1) == "A";
                        var unknownDoBE = line.Substring(64, 1) == "*";

                        // The two characters at column 29 must form an integer; otherwise
                        // int.Parse throws and the whole file fails.
                        defectDateCode = int.Parse(line.Substring(29, 2));

                        // Entry layout, shared with the batch-closing code above: number, 'A'
                        // mark, '*' mark, opening point, value, point value, sign label, code from
                        // column 29.
                        listRejMeas.Add(new object[] { measNum, unknowHand, unknownDoBE, pointP, gonKmKpKm, gonKp, doubleSign, defectDateCode });

                        // The rejected line is dropped again at once if an earlier accepted
                        // measurement of the batch on the same point has the same sign, whatever
                        // marks that rejected line carries.
                        for (int j = 0; j < listPrevKmKpKm.Count; j++)
                        {
                            if (listPrevKmKpKm[j][3].ToString() == pointP && Math.Sign((double)listPrevKmKpKm[j][4]) == Math.Sign(gonKmKpKm))
                            {
                                listRejMeas.RemoveAt(listRejMeas.Count - 1);
                                break;
                            }
                        }
                    }
                }

                // Rejected measurements of a batch that is not closed before the end of the file
                // are not added. The option to include rejected measurements is offered only after
                // a fascicle was read.
                _adjustmentSettings.AcceptedMeas = listAccMeas;
                chkInclRejectedMeas.Enabled = true;
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                bResult = true;
            }
            finally
            {
                if (streamRdr != null)
                {
                    streamRdr.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
            }

            return !bResult;
        }


        /// <summary>
        /// Parses the measurement selection file.
        /// </summary>
        private bool ParseMeasSelFile(string filename)
        {
            FileStream fileStrm = null;
            StreamReader streamRdr = null;
            bool bResult = false;

            string filepath;
            if (filename == null)
            {
                filepath = cboMeasSelFile.Text;
            }
            else
            {
                filepath = filename;
            }

            if (filepath.Trim().Length == 0)
            {
                return bResult;
            }

            InitializeAdjustmentSettings();

            try
            {
                fileStrm = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                streamRdr = new StreamReader(fileStrm, Encoding.Default);
                
                List<AdjSettings.AcceptedMeasures> listAccMeas = new List<AdjSettings.AcceptedMeasures>();
                while (streamRdr.Peek() > -1)
                {
                    int index;
                    // Each line is expected to hold one measurement number; blank, non-numeric and
                    // 0 lines are ignored, since TryParse yields 0 for them.
                    int.TryParse(streamRdr.ReadLine(), out index);

                    if (index != 0)
                    {
                        // Selection entries carry only the number; point names are empty and
                        // values are 0.
                        AdjSettings.AcceptedMeasures insAccMeasItem = new AdjSettings.AcceptedMeasures(index, true, false, "", "", 0, 0);
                        listAccMeas.Add(insAccMeasItem);
                    }
                }
                
                _adjustmentSettings.AcceptedMeas = listAccMeas;
                // A selection file has no rejected measurements, so the option to include them is
                // switched off and cleared.
                chkInclRejectedMeas.Enabled = false;
                chkInclRejectedMeas.Checked = false;
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                bResult = true;
            }
            finally
            {
                if (streamRdr != null)
                {
                    streamRdr.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
            }

            return !bResult;
        }

        /// <summary>
        /// Clears a text box and marks it yellow when its text contains an ASCII letter, is longer
        /// than one character and not a number in the current culture, or is at most one character
        /// without a digit or sign. A lone '+' or '-' therefore passes, so a sign can be typed
        /// first. '1e5' is rejected for its letter although double.TryParse accepts it, and an
        /// empty box is marked yellow.
        /// </summary>
        private void CheckNumericValueOfTextBox(object sender)
        {
            TextBox txtBox = (TextBox)sender;
            string strText = txtBox.Text;

            Regex regCharsLetter = new Regex(@"[a-zA-Z]");
            Regex regCharsNumeric = new Regex(@"[0-9+-]");

            double d;
            if (regCharsLetter.IsMatch(txtBox.Text) || (!double.TryParse(txtBox.Text, out d) && txtBox.Text.Length > 1) || ((txtBox.Text.Length <= 1) && (!regCharsNumeric.IsMatch(txtBox.Text))))
            {
                txtBox.Text = null;
                txtBox.BackColor = Color.Yellow;
            }
            else
            {
                txtBox.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Normalizes a text box's number. An empty box is left alone and a non-number is cleared
        /// and marked yellow; otherwise the box is matched by Name to choose a format and, for
        /// three of the boxes, to drop the sign.
        /// </summary>
        private void SetNumericValueOfTextBox(object sender)
        {
            TextBox txtBox = (TextBox)sender;

            if (txtBox.Text.Length == 0)
            {
                return;
            }

            double d;
            string format = null;

            // value should be converted into a double value
            if (!double.TryParse(txtBox.Text, out d))
            {
                txtBox.Text = null;
                txtBox.BackColor = Color.Yellow;
                return;
            }

            // standard deviation of leveling
            if (txtBox.Name == txtStdDevLeveling.Name)
            {
                // Example: -0.01234 in the leveling box becomes 0.0123 after Math.Abs and the
                // four-decimal format.
                format = "0.0000";
                d = Math.Abs(d); // convert to a positive value
            }
            // standard deviation of the height
            else if (txtBox.Name == txtStdDevLtop.Name)
            {
                format = "0.0";
                d = Math.Abs(d); // convert to a positive value
            }
            else if (txtBox.Name == txtSinkingPerSolidPos.Name)
            {
                // The sinking boxes keep their sign and round to one decimal, so -2.46 becomes
                // -2.5.
                format = "0.0";
            }
            else if (txtBox.Name == txtSinkingPerAsphaltPos.Name)
            {
                format = "0.0";
            }
            else if (txtBox.Name == txtLimitPoint.Name)
            {
                format = "0.";
                d = Math.Abs(d); // convert to a positive value
            }

            // Boxes not matched above keep a null format, which gives the general format, so their
            // text is only normalized.
            txtBox.Text = d.ToString(format);
        }

        /// <summary>
        /// Parses the protocol file.
        /// </summary>
        private bool ParseProtocolFile(ref List<AdjSettings.CorrInstrument> listLevelTests, bool optionAutoCompleteIsClicked)
        {
            FileStream fileStrm = null;
            StreamReader streamRdr = null;
            bool bResult = false;

            // When called on behalf of the auto-complete option while that option is unchecked,
            // nothing is read and false is returned.
            if (optionAutoCompleteIsClicked && !chkAutoCompleteCorrInstr.Checked)
			{
               return bResult;
            }

            // The path comes from the stored settings; a blank path or a missing file also returns
            // false without reading.
            string filepath = GetSettingsLnaus().Files.MeasureProtFile;
            if (filepath.Trim().Length == 0 || ! System.IO.File.Exists(filepath))
            {
                return bResult;
            }

            InitializeAdjustmentSettings();

            try
            {
                fileStrm = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                streamRdr = new StreamReader(fileStrm, Encoding.Default);

                while (streamRdr.Peek() > -1)
                {
                    // Padding to 75 characters keeps the temperature read at columns 61-69 in
                    // range.
                    string line = streamRdr.ReadLine().PadRight(75);

                    string[] dateV = line.Substring(22, 10).Split();

                    int t;
                    // A line counts as data only when the year, month and day and the hour and
                    // minute at columns 33 and 36 all parse as integers; other lines are skipped.
                    if (int.TryParse(dateV[0], out t) && int.TryParse(dateV[1], out t) && int.TryParse(dateV[2], out t) && int.TryParse(line.Substring(33, 2), out t) && int.TryParse(line.Substring(36, 2), out t))
                    {
                        // The id and temperature are parsed without a check, so a non-numeric
                        // value there throws and fails the parse. Items added before that point
                        // stay in the caller's list.
                        int id = int.Parse(line.Substring(18, 2));

                        string name = line.Substring(0, 16).Trim();

                        double temperature = double.Parse(line.Substring(61, 9));

                        int yyyy = int.Parse(dateV[0]);
                        int mm = int.Parse(dateV[1]);
                        int dd = int.Parse(dateV[2]);

                        int hV = int.Parse(line.Substring(33, 2));
                        int mV = int.Parse(line.Substring(36, 2));

                        // Validity spans the observation day from the CorrInstrument default start
                        // time to the default end time, while the observation time comes from the
                        // line itself.
                        DateTime dtFrom = new DateTime(yyyy, mm, dd, AdjSettings.CorrInstrument.GetDefaultTimeOfStartHours(), AdjSettings.CorrInstrument.GetDefaultTimeOfStartMin(), 0);
                        DateTime dtTo = new DateTime(yyyy, mm, dd, AdjSettings.CorrInstrument.GetDefaultTimeOfEndHours(), AdjSettings.CorrInstrument.GetDefaultTimeOfEndMin(), 0);
                        DateTime dtObservation = new DateTime(yyyy, mm, dd, hV, mV, 0);

                        AdjSettings.CorrInstrument insCorrItem = new AdjSettings.CorrInstrument(id, name, dtFrom, dtTo, dtObservation, temperature);
                        // Items are appended to the caller's list, which must be non-null. Unlike
                        // the other parsers, nothing is stored in _adjustmentSettings.
                        listLevelTests.Add(insCorrItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Output.WriteError(true, ex.Message, ex.StackTrace);
                bResult = true;
            }
            finally
            {
                if (streamRdr != null)
                {
                    streamRdr.Close();
                }
                if (fileStrm != null)
                {
                    fileStrm.Close();
                }
            }

            return !bResult;
        }

        /// <summary>
        /// Parses the protocol file.
        /// </summary>
        /// <param name="listLevelTests"></param>
        /// <returns>true, if parse-operation has succeed; false, if an error occured.</returns>
        private bool ParseProtocolFile(ref List<AdjSettings.CorrInstrument> listLevelTests)
        {
            // Passes true, so the auto-complete check box decides whether the file is read.
            return ParseProtocolFile(ref listLevelTests, true);
        }
    }
}
