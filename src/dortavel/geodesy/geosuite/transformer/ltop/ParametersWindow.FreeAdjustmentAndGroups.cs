/*
 * Holds part of the LTOP parameter window: a routine that writes the planimetric free adjustment
 * definition into a copy of the measures file, and the event handlers for the free adjustment,
 * import/export, reset and group/correction grid controls. The measures file routine parses the
 * source file, finds existing fixed ("F") azimuth or angle observations, comments out or removes
 * those that no longer match the GUI, and then edits or inserts the current definition before
 * writing the output file. The free adjustment handlers show, hide and lock controls to match the
 * selected mode. They use the shared field _prevAdjFreeModePla so the scale group prompt fires
 * only on entry into the two-point mode. The grid handlers find the target grid from the context
 * menu or the active control and keep column 0 as a running row index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;

using dortavel.geodesy.fileeditor;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.fileeditor.SpecialParsers;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
	/// <summary>
	/// Parameter file window
	/// </summary>
	public partial class ParametersWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set or remove the free adjustment definition line in the measures file
		/// </summary>
		/// <param name="freeAdjDef">Free adjustment settings</param>
		/// <param name="sourceMesFile">Path of original measures file</param>
		/// <param name="destMesFile">Path of output measures file</param>
		/// <returns>False if an error occurred; otherwise, true</returns>
		private bool SetLtopFreeAdjustDefInMeasFile(LtopSettings.LtopAdjustment.FreeAdjustDef freeAdjDef, string sourceMesFile, string destMesFile)
		{
			List<MeasuresFile.EpochDefinition> epochDefs = new List<MeasuresFile.EpochDefinition>();
			List<MeasuresFile.TerrestrialStation> terrStations = new List<MeasuresFile.TerrestrialStation>();
			List<MeasuresFile.GnssSession> gnssSessions = new List<MeasuresFile.GnssSession>();

			// Only the fixed point and fictive azimuth mode writes anything; every other mode leaves the file untouched
			// and reports success without writing destMesFile.
			if (freeAdjDef.FreeDefinitionModePlanimetry != LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi)
				return true;

			// Only the first fixed point is used. Station keys have the form "name padded to 10
			// chars + point type" with trailing white space trimmed, e.g. "A1" of type "X" gives
			// "A1        X".
			string stationNamePla = freeAdjDef.FixedPointName[0];
			string stationNamePlaRef = freeAdjDef.RefAziPointName;
			string freeAdjTypeAziPla = freeAdjDef.RefAziType;
			double freeAdjValueAziPla = freeAdjDef.RefAziValue;

			#region Extract epoch data
			FileFormat mesFileFormat = new FileFormat();
			// Loads the LTOP_ME line layout from ltop.xml in the templates directory; line types
			// such as "comment", "terrstation" and "TerrestrialObservation" used below come from
			// the file manager built with it.
			mesFileFormat.ReadFromTemplate(Templates.GetTemplatesDir() + Path.DirectorySeparatorChar + "ltop.xml", "LTOP_ME", MainForm.LangCulture);
			FileManager mesFileMgr = new FileManager(ref mesFileFormat, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
			mesFileMgr.ReadFile(sourceMesFile, MainForm.LangCulture);

			// Of the parsed data only the terrestrial stations are used. Their SourceFileLine
			// values are positions in the file as read, before any line is inserted or removed
			// below.
			new MeasuresFile().ParseFile(ref mesFileMgr, out epochDefs, out terrStations, out gnssSessions);
			#endregion

			#region Find current terrestrial adjust def (if any)
			MeasuresFile.TerrestrialStation terrStFreeDef = null;
			MeasuresFile.TerrestrialMeasure terrObsFreeDef = null;
			List<object[]> terrStationsOtherObs = new List<object[]>();
			for (int i1 = 0; i1 < terrStations.Count; i1++)
			{
				// Selects this station's AZ and AP observations whose standard deviation reads
				// "F", meaning the value is fixed, as this routine writes its definitions.
				MeasuresFile.TerrestrialMeasure[] stObs = terrStations[i1].Measures.Where(obs => ((obs.ObsType.CompareTo("AZ") == 0 || obs.ObsType.CompareTo("AP") == 0) && obs.StdDev != null && obs.StdDev.ToString().Trim().CompareTo("F") == 0)).ToArray();
				string stNamePlaTmp = (terrStations[i1].PointName.PadRight(10) + (terrStations[i1].PointType == null ? "" : terrStations[i1].PointType)).TrimEnd(new char[0]);
				for (int i2 = 0; i2 < stObs.Length; i2++)
				{
					// The target key pads the name to 10 chars and appends the trimmed target
					// type, matching the format of RefAziPointName. If several observations match,
					// the last one found is kept.
					if (stNamePlaTmp.CompareTo(stationNamePla) == 0 && (stObs[i2].TargetName.PadRight(10) + (stObs[i2].TargetType == null ? "" : stObs[i2].TargetType).Trim()).CompareTo(stationNamePlaRef) == 0)
					{ //Found same station+target as adjustment from GUI
						terrStFreeDef = terrStations[i1];
						terrObsFreeDef = stObs[i2];
					}
					else
						terrStationsOtherObs.Add(new object[] { terrStations[i1], stObs[i2] });
				}
			}
			#endregion

			#region Find terrestrial station & observation where to insert adjust def (if needed)
			// Stays -1 until a position is known; the insert step then falls back to the line
			// after the chosen station.
			int insertAtLine = -1;
			// Station lines inserted above the existing observations.
			int insertedLines = 0;
			// A definition is placed only when an azimuth type is set and the value is a number;
			// otherwise the file only has stale definitions cleaned up.
			if (freeAdjTypeAziPla != null && !double.IsNaN(freeAdjValueAziPla))
			{
				// Stations whose key equals the fixed point. Preference is the first one holding
				// an AZ or AP observation, then one holding RI or RA, then simply the first.
				MeasuresFile.TerrestrialStation[] tsSameName = terrStations.Where(st => (st.PointName.PadRight(10) + (st.PointType == null ? "" : st.PointType)).TrimEnd(new char[0]).CompareTo(stationNamePla) == 0).ToArray();
				if (tsSameName.Length > 0)
				{
					// This loop can replace a station already set by the matching search above.
					foreach (MeasuresFile.TerrestrialStation TerrStationSameName in tsSameName)
					{ //Add adjust def next to an azimut or a angle or a distance observation on this station
						if (TerrStationSameName.Measures.Where(m => m.ObsType.CompareTo("AZ") == 0 || m.ObsType.CompareTo("AP") == 0).ToArray().Length >= 1)
						{
							terrStFreeDef = TerrStationSameName;
							break;
						}
					}
					if (terrStFreeDef == null)
					{ //Add adjust def next to terrestrial station but not next to azimut or a angle or a distance observation
						foreach (MeasuresFile.TerrestrialStation TerrStationSameName in tsSameName)
						{
							if (TerrStationSameName.Measures.Where(m => m.ObsType.CompareTo("RI") == 0 || m.ObsType.CompareTo("RA") == 0).ToArray().Length >= 1)
							{
								terrStFreeDef = TerrStationSameName;
								break;
							}
						}
					}
					if (terrStFreeDef == null && tsSameName.Length > 0)
						terrStFreeDef = tsSameName[0];
				}

				if (terrStFreeDef == null)
				{ //Insert before measures (keep in first lines with epoch infos if any)
					// Walks the leading block of title, comment and EpochDefinition lines and
					// leaves insertAtLine one past its last line. E.g. title at 0, comment at 1, a
					// station at 2 gives insertAtLine = 2.
					for (int i = 0; i < mesFileMgr.GetLinesCount(); i++)
					{
						string lineType = mesFileMgr.GetLineType(i);
						if (lineType.CompareTo("title") != 0 && lineType.CompareTo("comment") != 0 && lineType.CompareTo("EpochDefinition") != 0)
							break;

						insertAtLine = i + 1;
					}

					object[] terrObsMesFileLine = new object[3];
					terrObsMesFileLine[0] = "ST";
					// PadRight(14) keeps Substring from throwing on short keys; characters 0 to 9
					// are the name and 10 to 13 the point type.
					terrObsMesFileLine[1] = stationNamePla.PadRight(10).Substring(0, 10).TrimEnd(new char[0]); //Pad and trim: deal with too short lines
					terrObsMesFileLine[2] = stationNamePla.PadRight(14).Substring(10, 4).TrimEnd(new char[0]);
					mesFileMgr.InsertLine(insertAtLine, "terrstation", terrObsMesFileLine);
					// The observation will go directly under the new station line. insertedLines =
					// 1 shifts every parsed line number below by one.
					insertAtLine++;
					insertedLines = 1;
				}
			}
			#endregion

			#region Previous adjust def observations deletion by GUI
			// Comment lines ending with this tag are treated as markers of a definition written
			// earlier; the comment insert step checks the same tag before adding a new marker.
			string prevGuiTag = " GeoSuite)";
			// Holds parse-time line numbers of removed lines, in the order they were removed. The
			// later loops stop at the first entry at or past their target, so they rely on this
			// order being ascending.
			List<int> linesToDel = new List<int>();
			if (terrStationsOtherObs.Count > 0)
			{
				for (int i = 0; i < terrStationsOtherObs.Count; i++)
				{
					MeasuresFile.TerrestrialMeasure termObsRef = (MeasuresFile.TerrestrialMeasure)terrStationsOtherObs[i][1];
					// Its current line: shifted down by an inserted station line and up by the lines
					// removed above it.
					int obsLine = termObsRef.SourceFileLine + insertedLines - linesToDel.Count;
					if (mesFileMgr.GetLineType(obsLine - 1) == "comment" && mesFileMgr.GetAttribute(obsLine - 1, "Text").ToString().EndsWith(prevGuiTag))
					{ //Remove comment & adjust def if matching
						linesToDel.Add(termObsRef.SourceFileLine - 1);
						linesToDel.Add(termObsRef.SourceFileLine);
						// The observation is removed before its comment so that obsLine - 1 still
						// points at the comment.
						mesFileMgr.RemoveLine(obsLine);
						mesFileMgr.RemoveLine(obsLine - 1);
					}
					else
					{ //Make inactive if other observation
						// The line is swapped for a "**" comment holding its old text, so the line
						// count and later positions stay unchanged and nothing is added to
						// linesToDel.
						string prevInactObsLine = mesFileMgr.GetLineText(obsLine);
						mesFileMgr.InsertLine(obsLine, "comment", new object[] { "**", prevInactObsLine });
						mesFileMgr.RemoveLine(obsLine + 1);
					}
				}
			}
			#endregion

			if (freeAdjTypeAziPla != null && !double.IsNaN(freeAdjValueAziPla))
			{
				#region Edit / insert free adjust def
				if (terrObsFreeDef == null)
				{ //Insert
					if (insertAtLine == -1)
						insertAtLine = terrStFreeDef.SourceFileLine + 1;

					for (int i = 0; i < linesToDel.Count; i++)
					{
						if (linesToDel[i] >= insertAtLine)
							break;

						insertAtLine--;
					}

					// Values for a new TerrestrialObservation: observation type, target name and
					// target type split from the 10+4 key, the azimuth value, and "F" as standard
					// deviation to fix it.
					object[] termObsData = new object[5];
					termObsData[0] = freeAdjTypeAziPla; //AzimuthObservation
					termObsData[1] = stationNamePlaRef.PadRight(10).Substring(0, 10).TrimEnd(new char[0]); //Pad and trim: deal with too short lines
					termObsData[2] = stationNamePlaRef.PadRight(14).Substring(10, 4).TrimEnd(new char[0]);
					termObsData[3] = freeAdjValueAziPla; //mesFile converter converts back to source unit for azimuth & angle
					termObsData[4] = "F";
					mesFileMgr.InsertLine(insertAtLine, "TerrestrialObservation", termObsData);
				}
				else
				{ //Edit adjustement line
					// A matched observation implies its station was found, so no station line was
					// inserted here and only removed lines shift its position.
					insertAtLine = terrObsFreeDef.SourceFileLine;
					for (int i = 0; i < linesToDel.Count; i++)
					{ //Keep epoch inserted previously at the LTOP GUI start
						if (linesToDel[i] >= terrObsFreeDef.SourceFileLine)
							break;

						insertAtLine--;
					}

					// Updates type, value and standard deviation in place. insertAtLine now holds
					// the definition's current line, and the next step adds the tagged marker
					// comment above it unless one is already there.
					mesFileMgr.SetAttribute(insertAtLine, "LineId", freeAdjTypeAziPla);
					mesFileMgr.SetAttribute(insertAtLine, "Measure", freeAdjValueAziPla); //mesFile converter converts back to source unit for azimuth & angle
					mesFileMgr.SetAttribute(insertAtLine, "RMS", "F");
				}

				//Insert comment
				if (insertAtLine == 0 || mesFileMgr.GetLineType(insertAtLine - 1) != "comment" || (mesFileMgr.GetLineType(insertAtLine - 1) == "comment" && !mesFileMgr.GetAttribute(insertAtLine - 1, "Text").ToString().EndsWith(" GeoSuite)")))
					mesFileMgr.InsertLine(insertAtLine, "comment", new object[] { "**", MainForm.LangResx.GetString("para_msgLtopFreeAdjDef", MainForm.LangCulture).Replace("{TYPE}", freeAdjTypeAziPla) });
				#endregion
			}

			//Write file
			mesFileMgr.WriteFile(destMesFile, MainForm.LangCulture);
			// Reached after the output file is written; exceptions raised while reading, parsing
			// or writing are not caught here and pass to the caller.
			return true;
		}

		private void cboReciprocalHandling_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The reciprocal factor can be edited only in unilateral mode.
			lblReciprocalFactor.Enabled = (cboReciprocalHandling.SelectedIndex == (int)LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Unilateral);
			txtReciprocalFactor.Enabled = (cboReciprocalHandling.SelectedIndex == (int)LtopSettings.LtopStochastic.ReciprocalHeightDiffMode.Unilateral);
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			// Restarts the window with default settings: only the dataset name is carried over
			// before the parent reopens the dataset.
			Hide();
			LtopSettings settingsDefault = new LtopSettings();
			settingsDefault.DatasetName = txtDataset.Text;
			Close();
			_parent.OpenDataset(settingsDefault, false);
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = MainForm.LangResx.GetString("para_msgImportDatFile", MainForm.LangCulture);
			dlg.Filter = MainForm.LangResx.GetString("para_msgImportDatFileFilter", MainForm.LangCulture);
			dlg.RestoreDirectory = false;
			dlg.Multiselect = false;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				LtopSettings settingsNew = new LtopSettings();
				// Imported values go to the GUI only; nothing is saved until the user exports or
				// confirms.
				settingsNew.FromDat(dlg.FileName);
				if (txtDataset.Enabled == false)
					settingsNew.DatasetName = null; //Keep previous name if not editable

				//Copy settings to GUI
				SetSettingsToGui(settingsNew);
			}
		}

		#region Context menus
		private void ctxtMnuRelEll_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Clear is offered only when the grid has rows beyond header row 0; the three handlers
			// below apply the same rule to their grids.
			ctxtMnuRelEllClear.Enabled = (gridRelEll.RowsCount > 1);
		}

		private void ctxtMnuRelRect_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ctxtMnuRelRectClear.Enabled = (gridRelRect.RowsCount > 1);
		}

		private void ctxtMnuRelErrAlt_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ctxtMnuRelErrAltClear.Enabled = (gridRelErrAlt.RowsCount > 1);
		}

		private void ctxtMnuRelReliabilityAlt_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ctxtMnuRelReliabilityAltClear.Enabled = (gridRelReliabilityAlt.RowsCount > 1);
		}
		#endregion

		#region Free adjustment
		private void cboFreeFixedPtAlt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The altimetric fixed point is applied only for a free adjustment in fixed-point mode
			// with measures file generation checked.
			if (cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free && cboAdjFreeModeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt && chkAdjFreeMesGen.Checked)
				SetFreeAdjStAlt(cboFreeFixedPtAlt.SelectedItem);
		}

		private void lblFreeNote_Click(object sender, System.EventArgs e)
		{
			// Takes the user to the datum tab and the coordinate file box.
			tabParameters.SelectedTab = tabDatum;
			cboCoordinateFile.Focus();
		}

		private void cboAdjFreeModePla_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool isFreeAdj = (cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free);

			// Evaluated before the switch below changes the planimetric combo's visibility, so it
			// reflects the state at the time of the event.
			lblFreeNote.Visible = (cboFreeFixedPtPla.Visible && cboFreeFixedPtAlt.Visible);

			if (isFreeAdj && chkAdjFreeMesGen.Checked)
			{
				switch (cboAdjFreeModePla.SelectedIndex)
				{
					case ((int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi):
						// This is the only mode that SetLtopFreeAdjustDefInMeasFile writes to the
						// measures file, so writing it is forced on and the checkbox is locked.
						chkFreeAdjMesFile.Checked = true;
						chkFreeAdjMesFile.Enabled = false;
						cboFreeFixedPtPla.Visible = true;
						cboFreeFixedPtPla.Enabled = true;
						cboFreeAziPt.Visible = true;
						cboFreeAziPt.Enabled = true;
						cboFreeAziType.Visible = true;
						cboFreeAziType.Enabled = true;
						txtFreeAziValue.Visible = true;
						txtFreeAziValue.Enabled = true;
						lblFreeAziTypeVal.Visible = true;
						lblFreeFixedPt.Text = MainForm.LangResx.GetString("para_lblFreeFixedPt", MainForm.LangCulture);
						lblFreeAziPt.Text = MainForm.LangResx.GetString("para_lblFreeAziPt", MainForm.LangCulture);
						lblFreeNotePla.Visible = false;
						break;
					case ((int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale):
						chkFreeAdjMesFile.Enabled = true;
						cboFreeFixedPtPla.Visible = true;
						cboFreeFixedPtPla.Enabled = true;
						cboFreeAziPt.Visible = true;
						cboFreeAziPt.Enabled = true;
						cboFreeAziType.Visible = false;
						cboFreeAziType.Enabled = false;
						txtFreeAziValue.Visible = false;
						txtFreeAziValue.Enabled = false;
						lblFreeAziTypeVal.Visible = false;
						// The mode uses two fixed points: the azimuth point combo becomes the
						// second one, and both labels get " 1:" or " 2:" by replacing the colon of
						// the resource text.
						lblFreeFixedPt.Text = MainForm.LangResx.GetString("para_lblFreeFixedPt", MainForm.LangCulture).Replace(":", " 1:");
						lblFreeAziPt.Text = MainForm.LangResx.GetString("para_lblFreeFixedPt", MainForm.LangCulture).Replace(":", " 2:");
						lblFreeNotePla.Visible = false;

						// The scale-group prompt is shown only when switching into FixedPtsAndScale
						// from another mode, not each time the event fires while already in that
						// mode.
						if (_prevAdjFreeModePla != (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale)
						{
							List<int> unknowScaleGroups = new List<int>();
							List<int> knowScaleGroups = new List<int>();
							string unknowScaleGroupsName = "";
							// Scans distance group rows below the header. A white column 3 cell
							// marks an editable scale group: null or "0" counts as unknown, any
							// other value is taken as a known group id. The name list collects
							// every editable row, set or not.
							for (int i = 1; i < gridGroupsDist.RowsCount; i++)
							{
								if (gridGroupsDist[i, 3].View.BackColor == Color.White)
								{ //Cell is not grey
									if (gridGroupsDist[i, 3].Value == null || gridGroupsDist[i, 3].Value.ToString() == "0")
										unknowScaleGroups.Add(i);
									else
										knowScaleGroups.Add((int)gridGroupsDist[i, 3].Value);

									unknowScaleGroupsName += i + ",";
								}
							}

							if (unknowScaleGroups.Count > 0 && chkAdjFreeMesGen.Enabled && chkAdjFreeMesGen.Checked)
							{
								// The resource text has literal "\n" pairs turned into line breaks
								// and {GROUP} replaced by the comma-separated row list.
								if (MessageBox.Show(MainForm.LangResx.GetString("para_msgFreeAdjScaleUnknownAuto", MainForm.LangCulture).Replace("\\n", "\n").Replace("{GROUP}", unknowScaleGroupsName.TrimEnd(new[] { ',' })), MainForm.LangResx.GetString("para_lblCorrScale", MainForm.LangCulture).TrimEnd(new[] { ':' }), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
								{
									try
									{
										// Each unknown row gets its own row number as group id, or
										// the smallest positive id not yet used. E.g. rows 1 and 2
										// unknown and row 3 in group 1: row 1 gets 2 and row 2
										// gets 3.
										foreach (int unkGroup in unknowScaleGroups)
										{
											if (!knowScaleGroups.Contains(unkGroup))
											{
												gridGroupsDist[unkGroup, 3].Value = unkGroup;
												knowScaleGroups.Add(unkGroup);
											}
											else
											{
												int searchId = 1;
												while (knowScaleGroups.Contains(searchId))
													searchId++;

												gridGroupsDist[unkGroup, 3].Value = searchId;
												knowScaleGroups.Add(searchId);
											}
										}

										// Clears column 1 of every scale correction row, then
										// switches tabs to show the distance groups.
										for (int i = 1; i < gridCorrScale.RowsCount; i++)
											gridCorrScale[i, 1].Value = null;

										tabParameters.SelectedTab = tabStochastic;
										tabStoch.SelectedTab = tabStochPla;
										tabGroups.SelectedTab = tabGroupsDist;
									}
									catch (Exception)
									{
									}
								}
							}
							else if (chkAdjFreeMesGen.Enabled && chkAdjFreeMesGen.Checked)
							{
								// Reached when no editable group lacks a scale group id.
								MessageBox.Show(MainForm.LangResx.GetString("para_msgFreeAdjScaleUnknownManual", MainForm.LangCulture).Replace("\\n", "\n"), MainForm.LangResx.GetString("para_lblCorrScale", MainForm.LangCulture).TrimEnd(new[] { ':' }), MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
						// Records the mode so the prompt above is not repeated while this mode
						// stays selected.
						_prevAdjFreeModePla = (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale;
						break;
				}
			}
			else
				chkFreeAdjMesFile.Enabled = true;
		}

		private void cboAdjFreeModeAlt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free && chkAdjFreeMesGen.Checked)
			{
				if (cboAdjFreeModeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.AltimetricDefinitionMode.FixedPt)
				{
					cboFreeFixedPtAlt.Visible = true;
					cboFreeFixedPtAlt.Enabled = true;
					lblFreeNoteAlt.Visible = false;
				}
			}

			// The shared note shows only when both fixed point combos are visible.
			lblFreeNote.Visible = (cboFreeFixedPtPla.Visible && cboFreeFixedPtAlt.Visible);
		}

		private void cboFreeAziPt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cboFreeAziPt.Text != "" && chkAdjFreeMesGen.Checked)
			{
				// In fictive azimuth mode only the fixed point is passed; in two-point mode both
				// combos are passed as fixed points.
				if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtAndFictiveAzi)
					SetFreeAdjStPla(new[] { cboFreeFixedPtPla.Text });
				else if (cboAdjFreeModePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.FreeAdjustDef.PlanimetricDefinitionMode.FixedPtsAndScale)
					SetFreeAdjStPla(new[] { cboFreeFixedPtPla.Text, cboFreeAziPt.Text });
			}
		}
		#endregion

		#region Save dat
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			if (CheckFormInputs())
			{
				SaveFileDialog dlg = new SaveFileDialog();
				// Suggests "<dataset>.dat" with spaces as underscores, only when the dataset name
				// is editable and not empty.
				if (txtDataset.Enabled && txtDataset.Text != "")
					dlg.FileName = txtDataset.Text.Replace(" ", "_") + ".dat";

				dlg.Title = MainForm.LangResx.GetString("para_msgExportDatFile", MainForm.LangCulture);
				dlg.Filter = MainForm.LangResx.GetString("para_msgExportDatFileFilter", MainForm.LangCulture);
				dlg.OverwritePrompt = true;

				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// Exports with the first measures file, the coordinate file box text and a
					// result file named after the chosen .dat file with a .res extension. A false
					// return shows a save error.
					if (GetSettingsFromGui().ToDat(dlg.FileName, _measuresFiles[0], cboCoordinateFile.Text, Path.GetFileNameWithoutExtension(dlg.FileName) + ".res", true) == false)
						MessageBox.Show(MainForm.LangResx.GetString("main_msgFileSaveError", MainForm.LangCulture), MainForm.LangResx.GetString("main_msgError", MainForm.LangCulture), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		#endregion

		#region Groups & corrections grids
		private void ctxtMnuGroupCopy_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				ContextMenuStrip owner = item.Owner as ContextMenuStrip;
				Grid gridSel = null;
				// The grid is taken from the menu's source control, else the active control; the
				// exact type check excludes subclasses of Grid. The same lookup starts each grid
				// handler below.
				if (owner != null && owner.SourceControl != null && owner.SourceControl.GetType() == typeof(Grid))
					gridSel = (Grid)owner.SourceControl;
				else if (this.ActiveControl.GetType() == typeof(Grid))
					gridSel = (Grid)this.ActiveControl;
				else
					return;

				//Copy cells
				DataObject dataObj = new DataObject();
				// Besides the plain text, the form itself is stored under a custom clipboard
				// format.
				dataObj.SetData("GeoSuite\\LTOP", this);
				StringBuilder clpSb = new StringBuilder();
				// Copies every row including header row 0 but skips index column 0, appending each
				// cell object's string form. Cells are tab-separated and rows CRLF-separated, with
				// no trailing line break.
				for (int row = 0; row < gridSel.RowsCount; row++)
				{
					for (int col = 1; col < gridSel.ColumnsCount; col++)
					{
						clpSb.Append(gridSel[row, col]);
						if (col < gridSel.ColumnsCount - 1)
							clpSb.Append('\t');
					}

					//Line return (excepted last one)
					if (row < gridSel.RowsCount - 1)
						clpSb.Append("\r\n");
				}
				dataObj.SetData(typeof(string), clpSb.ToString());
				Clipboard.SetDataObject(dataObj);
			}
		}

		private void ctxtMnuGroupAdd_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				ContextMenuStrip owner = item.Owner as ContextMenuStrip;
				Grid gridSel = null;
				if (owner != null && owner.SourceControl != null && owner.SourceControl.GetType() == typeof(Grid))
					gridSel = (Grid)owner.SourceControl;
				else if (this.ActiveControl.GetType() == typeof(Grid))
					gridSel = (Grid)this.ActiveControl;
				else
					return;

				// Appends a row at the end and fills it with the per-grid defaults (nulls and zero
				// doubles), then scrolls to, selects and focuses column 1 of that row.
				gridSel.Rows.Insert(gridSel.RowsCount);
				if (gridSel == gridGroupsAzi)
					LoadGroupsAziGridLine(gridSel.RowsCount - 1, new object[] { null, null });
				else if (gridSel == gridGroupsDir)
					LoadGroupsDirGridLine(gridSel.RowsCount - 1, new object[] { null, null, null });
				else if (gridSel == gridGroupsDist)
					LoadGroupsDistGridLine(gridSel.RowsCount - 1, new object[] { null, null, null, null, 0d, 0d, 0d });
				else if (gridSel == gridCorrAdd)
					LoadCorrAddGridLine(gridSel.RowsCount - 1, new object[] { null, 0d });
				else if (gridSel == gridCorrScale)
					LoadCorrScaleGridLine(gridSel.RowsCount - 1, new object[] { null, null });

				gridSel.ShowCell(new Position(gridSel.RowsCount - 1, 1), false);
				gridSel.Selection.ResetSelection(false);
				gridSel.Selection.SelectCell(new Position(gridSel.RowsCount - 1, 1), true);
				gridSel.Focus(true);
			}
		}

		private void ctxtMnuGroupIns_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				ContextMenuStrip owner = item.Owner as ContextMenuStrip;
				Grid gridSel = null;
				if (owner != null && owner.SourceControl != null && owner.SourceControl.GetType() == typeof(Grid))
					gridSel = (Grid)owner.SourceControl;
				else if (this.ActiveControl.GetType() == typeof(Grid))
					gridSel = (Grid)this.ActiveControl;
				else
					return;

				// Goes on only when a single column is selected or the selected columns start at
				// index column 0.
				int[] colIndices = gridSel.Selection.GetSelectionRegion().GetColumnsIndex();
				if (colIndices == null)
					return;
				if ((colIndices.Length == 0 || colIndices[0] != 0) && colIndices.Length != 1)
					return;

				gridSel.SuspendLayout();
				int[] rowIndices = gridSel.Selection.GetSelectionRegion().GetRowsIndex();
				// Inserts from the last selected row to the first so earlier indices stay valid.
				// E.g. rows 2 and 4 selected: insert at 4, then at 2, so the old rows move to 3
				// and 6.
				for (int i = rowIndices.Length - 1; i >= 0; i--)
				{
					gridSel.Rows.Insert(rowIndices[i]);
					if (gridSel == gridGroupsAzi)
						LoadGroupsAziGridLine(rowIndices[i], new object[] { null, null });
					else if (gridSel == gridGroupsDir)
						LoadGroupsDirGridLine(rowIndices[i], new object[] { null, null, null });
					else if (gridSel == gridGroupsDist)
						LoadGroupsDistGridLine(rowIndices[i], new object[] { null, null, null, null, 0d, 0d, 0d });
					else if (gridSel == gridCorrAdd)
						LoadCorrAddGridLine(rowIndices[i], new object[] { null, 0d });
					else if (gridSel == gridCorrScale)
						LoadCorrScaleGridLine(rowIndices[i], new object[] { null, null });
				}

				//Update indexes
				for (int i = rowIndices[0]; i < gridSel.RowsCount; i++)
					gridSel[i, 0].Value = i.ToString();
				gridSel.ResumeLayout();
			}
		}

		private void ctxtMnuGroupDel_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				ContextMenuStrip owner = item.Owner as ContextMenuStrip;
				Grid gridSel = null;
				if (owner != null && owner.SourceControl != null && owner.SourceControl.GetType() == typeof(Grid))
					gridSel = (Grid)owner.SourceControl;
				else if (this.ActiveControl.GetType() == typeof(Grid))
					gridSel = (Grid)this.ActiveControl;
				else
					return;

				int[] colIndices = gridSel.Selection.GetSelectionRegion().GetColumnsIndex();
				if (colIndices == null)
					return;
				if ((colIndices.Length == 0 || colIndices[0] != 0) && colIndices.Length != 1)
					return;

				gridSel.SuspendLayout();
				int[] rowIndices = gridSel.Selection.GetSelectionRegion().GetRowsIndex();
				// Removes from the last selected row backwards so indices stay valid, and keeps
				// any row whose column 1 cell is a column header.
				for (int i = rowIndices.Length - 1; i >= 0; i--)
				{
					if (gridSel[rowIndices[i], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
						gridSel.Rows.Remove(rowIndices[i]);
				}

				//Update indexes
				for (int i = rowIndices[0]; i < gridSel.RowsCount; i++)
					gridSel[i, 0].Value = i.ToString();
				gridSel.ResumeLayout();
			}
		}

		private void ctxtMnuGroupClear_Click(object sender, System.EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item != null)
			{
				ContextMenuStrip owner = item.Owner as ContextMenuStrip;
				Grid gridSel = null;
				if (owner != null && owner.SourceControl != null && owner.SourceControl.GetType() == typeof(Grid))
					gridSel = (Grid)owner.SourceControl;
				else if (this.ActiveControl.GetType() == typeof(Grid))
					gridSel = (Grid)this.ActiveControl;
				else
					return;

				string groupType = "";
				if (gridSel == gridGroupsAzi)
					groupType = MainForm.LangResx.GetString("para_tabGroupAzi", MainForm.LangCulture);
				else if (gridSel == gridGroupsDir)
					groupType = MainForm.LangResx.GetString("para_tabGroupDir", MainForm.LangCulture);
				else if (gridSel == gridGroupsDist)
					groupType = MainForm.LangResx.GetString("para_tabGroupDist", MainForm.LangCulture);
				else if (gridSel == gridCorrAdd)
					groupType = MainForm.LangResx.GetString("para_lblCorrAdd", MainForm.LangCulture).TrimEnd(new[] { ':' });
				else if (gridSel == gridCorrScale)
					groupType = MainForm.LangResx.GetString("para_lblCorrScale", MainForm.LangCulture).TrimEnd(new[] { ':' });

				// The confirmation names the grid's group or correction type.
				if (MessageBox.Show(this, MainForm.LangResx.GetString("para_msgClearGroups", MainForm.LangCulture).Replace("{TYPE}", groupType), item.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					if (gridSel == gridGroupsAzi)
					{
						InitGroupsAziGrid();
						// Re-initialising the grid resets its content, and -1 clears the stored
						// scroll position; the same pattern is used for each grid below.
						_previousScrollGroupsAzi = -1; //Reinit scroll
					}
					else if (gridSel == gridGroupsDir)
					{
						InitGroupsDirGrid();
						_previousScrollGroupsDir = -1; //Reinit scroll
					}
					else if (gridSel == gridGroupsDist)
					{
						InitGroupsDistGrid();
						_previousScrollGroupsDist = -1; //Reinit scroll
					}
					else if (gridSel == gridCorrAdd)
					{
						InitCorrAddGrid();
						_previousScrollCorrAdd = -1; //Reinit scroll
					}
					else if (gridSel == gridCorrScale)
					{
						InitCorrScaleGrid();
						_previousScrollCorrScale = -1; //Reinit scroll
					}
				}
			}
		}
		#endregion
	}
}
