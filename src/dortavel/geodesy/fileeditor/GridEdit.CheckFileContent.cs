/*
 * Checks the editor's current file for content problems and gathers them as warnings, without
 * changing the file. The file type in _fileFmt picks the parser. CoordinateFiles reads coordinate
 * files into point rows. MeasuresFile reads measure files into epoch definitions, GNSS sessions
 * and terrestrial stations, each with its own measure rows. A series of independent checks then
 * run over these rows, and each check appends localized WarningMessage entries to one shared list.
 * The planimetry and altimetry flags switch on the checks for horizontal and height data. The
 * method returns whether parsing succeeded, and hands back the collected warnings through the out
 * parameter.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Serialization;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.fileeditor.SpecialParsers;

namespace dortavel.geodesy.fileeditor
{
	public partial class GridEdit : System.Windows.Forms.UserControl
	{
		//Check the file's content
		//==========================================================================
		public bool CheckFileContent(bool planimetry, bool altimetry, out WarningMessage[] warnings) {
			
			// Stays false for an unsupported file type, so the method then returns false with an
			// empty warnings array.
			bool success = false;
			// Every check appends to this single list, in the order the checks run, and it becomes
			// the warnings output at the end.
			List<WarningMessage> messages = new List<WarningMessage>();

			//Coordinate file
			if (_fileFmt.FileType == FileType.Coordinates) {
				
				// The parser fills coords with one entry per file row, and each entry keeps its
				// zero-based SourceFileLine for the messages.
				CoordinateFiles fileContent = new CoordinateFiles();
				List<CoordinateFiles.Coordinate> coords = null;
				// _fileMan is passed by ref to the parser, and the checks below run only when it
				// reports success.
				success = fileContent.ParseFile(ref _fileMan, out coords);
				if (success == true) {
					
					//Control of empty lines
					int[] sourceEmptyLines = new int[0];
					// Each check sits in its own try with an empty catch, so a failing query skips
					// only that check. Messages already added stay in the list and the later
					// checks still run.
					try {
						// A row counts as empty only when all seven parsed fields are null. If
						// this query throws, sourceEmptyLines stays an empty array, and no later
						// check filters anything out.
						sourceEmptyLines = coords.Where(c => c.Name == null && c.TypeOrEpoch == null && c.EastLonX == null && c.NorthLatY == null && c.HeightZ == null && c.RefSysCode == null && c.EllipsoidCode == null).Select(c => c.SourceFileLine).ToArray();
						for (int i = 0; i < sourceEmptyLines.Length; i++) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("coor_msgEmptyLineError", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceEmptyLines[i]));
						}
					}
					catch (Exception) {}

					//Control of missing names
					int[] sourceMissingNames;
					try {
						// A name that is null or whose ToString is an empty string counts as
						// missing.
						sourceMissingNames = coords.Where(c => c.Name == null || c.Name.ToString() == "").Select(c => c.SourceFileLine).ToArray();
						for (int i = 0; i < sourceMissingNames.Length; i++) {
							// Lines already reported as empty are skipped, so a blank row gets one
							// empty-line warning instead of one per missing field.
							if (!sourceEmptyLines.Contains(sourceMissingNames[i])) {
								messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("coor_msgNameMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceMissingNames[i]));
							}
						}
					}
					catch (Exception) {}
					
					//Control of missing planimetry
					if (planimetry == true) {
						int[] sourceMissingPlaniElem;
						try {
							// Planimetry is reported missing only when both EastLonX and NorthLatY
							// are null; a row with just one of them set is not flagged here.
							sourceMissingPlaniElem = coords.Where(c => c.EastLonX == null && c.NorthLatY == null).Select(c => c.SourceFileLine).ToArray();
							for (int i = 0; i < sourceMissingPlaniElem.Length; i++) {
								if (!sourceEmptyLines.Contains(sourceMissingPlaniElem[i])) {
									messages.Add(new WarningMessage(MessageType.PlanimetryMissing, _langResx.GetString("coor_msgPlanimetryMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceMissingPlaniElem[i]));
								}
							}
						}
						catch (Exception) {}
					}

					//Control of missing altimetry
					if (altimetry == true) {
						int[] sourceMissingAltiElem;
						try {
							// Any row without HeightZ is flagged, unless it is in the empty-line
							// set.
							sourceMissingAltiElem = coords.Where(c => c.HeightZ == null).Select(c => c.SourceFileLine).ToArray();
							for (int i = 0; i < sourceMissingAltiElem.Length; i++) {
								if (!sourceEmptyLines.Contains(sourceMissingAltiElem[i])) {
									messages.Add(new WarningMessage(MessageType.AltimetryMissing, _langResx.GetString("coor_msgAltimetryMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceMissingAltiElem[i]));
								}
							}
						}
						catch (Exception) {}
					}
					
					//Control of duplicated coordinates
					try {
						// Rows are grouped by name plus TypeOrEpoch, joined with a carriage
						// return, so the same name with different types is not a duplicate. For
						// example, "P1"/"A" gives key "P1\rA", and "P1" with a null type gives
						// "P1\r". Only groups of two or more rows are kept.
						var duplicates = coords.Where(c => c.Name != null).Select(c => new { Name = c.TypeOrEpoch == null ? c.Name.ToString() + "\r" : c.Name.ToString() + "\r" + c.TypeOrEpoch.ToString(), SourceFileLine = c.SourceFileLine }).GroupBy(c => c.Name).Select(g => new { Key = g.Key, Count = g.Count(), SourceFileLines = g.Select(c => c.SourceFileLine).ToArray() }).Where(g => g.Count > 1).ToArray();
						foreach (var duplicate in duplicates) {
							// Splitting on '\r' always yields two parts, because the key always
							// contains one separator. The second part is an empty string when the
							// type was null.
							string[] name = duplicate.Key.ToString().Split('\r');
							int[] sourceLines = duplicate.SourceFileLines;
							string lines = "";
							for (int i = 0; i < sourceLines.Length; i++) {
								// SourceFileLine is zero-based, so one is added for display. For
								// example, rows 4 and 9 build "5, 10, ", and the trim below turns
								// that into "5, 10".
								lines += (sourceLines[i] + 1).ToString() + ", ";
							}

							lines = lines.TrimEnd(' ', ',');
							// With no type the name shows as "P1". With type "A" it shows as "P1"
							// ("A"). The first line of the group becomes the message's main line,
							// and all the group's lines are attached as related lines.
							messages.Add(new WarningMessage(MessageType.Duplicate, _langResx.GetString("coor_msgDuplicateError", _culture).Replace("{NAME}", (name[1].CompareTo("") == 0 ? "\"" + name[0] + "\"" : "\"" + name[0] + "\" (\"" + name[1] + "\")")).Replace("{LINES}", lines), _fileMan.Path, MessageSource.Input, _langResx.GetString("warn_msgLines", _culture) + " " + lines, MessageImportance.Warning, sourceLines[0], sourceLines));
						}
					}
					catch (Exception) {}
						
					// Dropping these references inside the success branch ends their use; the
					// lists themselves are cleared after the branch.
					sourceEmptyLines = null;
				}
				
				// The clear and null run after the success branch, whatever the parse result.
				coords.Clear();
				coords = null;
			}
			//Measure file
			else if (_fileFmt.FileType == FileType.Measures) {
				
				// The measure parser fills three separate lists, and each of the checks below
				// works on one of them.
				MeasuresFile fileContent = new MeasuresFile();
				List<MeasuresFile.EpochDefinition> epochDefs = null;
				List<MeasuresFile.TerrestrialStation> terrStation = null;
				List<MeasuresFile.GnssSession> gnssSessions = null;
				// All three lists come from one parse call, and the checks below run only if that
				// call succeeds.
				success = fileContent.ParseFile(ref _fileMan, out epochDefs, out terrStation, out gnssSessions);
				
				if (success == true) {

					//Control of empty lines in epoch definitions
					int[] sourceEpochEmptyLines = new int[0];
					try {
						// An epoch definition row is empty when both Name and Comment are null.
						sourceEpochEmptyLines = epochDefs.Where(c => c.Name == null && c.Comment == null).Select(c => c.SourceFileLine).ToArray();
						for (int i = 0; i < sourceEpochEmptyLines.Length; i++) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgEmptyLineError", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceEpochEmptyLines[i]));
						}
					}
					catch (Exception) {}

					//Control of missing epoch def names
					int[] sourceEpochMissingNames;
					try {
						// These lines are reported only when they are not already in the epoch
						// empty-line set.
						sourceEpochMissingNames = epochDefs.Where(c => c.Name == null || c.Name.ToString() == "").Select(c => c.SourceFileLine).ToArray();
						for (int i = 0; i < sourceEpochMissingNames.Length; i++) {
							if (!sourceEpochEmptyLines.Contains(sourceEpochMissingNames[i])) {
								messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgEpochNameMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceEpochMissingNames[i]));
							}
						}
					}
					catch (Exception) {}
					
					//Control of duplicated epoch definitions
					try {
						// Epoch definitions are grouped on Name alone, so two definitions with the
						// same name are reported once, listing all their lines.
						var duplicates = epochDefs.Where(c => c.Name != null).Select(c => new { Name = c.Name, SourceFileLine = c.SourceFileLine }).GroupBy(c => c.Name).Select(g => new { Key = g.Key, Count = g.Count(), SourceFileLines = g.Select(c => c.SourceFileLine).ToArray() }).Where(g => g.Count > 1).ToArray();
						foreach (var duplicate in duplicates) {
							string name = duplicate.Key.ToString();
							int[] sourceLines = duplicate.SourceFileLines;
							string lines = "";
							for (int i = 0; i < sourceLines.Length; i++) {
								lines += (sourceLines[i] + 1).ToString() + ", ";
							}
							
							lines = lines.TrimEnd(' ', ',');
							// Unlike the coordinate message, the name goes into {NAME} without
							// quotes.
							messages.Add(new WarningMessage(MessageType.Duplicate, _langResx.GetString("meas_msgEpochDuplicateError", _culture).Replace("{NAME}", name).Replace("{LINES}", lines), _fileMan.Path, MessageSource.Input, _langResx.GetString("warn_msgLines", _culture) + " " + lines, MessageImportance.Warning, sourceLines[0], sourceLines));
						}
					}
					catch (Exception) {}
						
					sourceEpochEmptyLines = null;

					
					//Control of GNSS Measures
					int[] sourceGnssEmptyLines = new int[0];
					try {
						//Control of empty lines
						sourceGnssEmptyLines = gnssSessions.Where(m => m.Name == null && m.Epoch == null && m.Comment == null && m.StdDev == null).Select(m => m.SourceFileLine).ToArray();
						for (int i = 0; i < sourceGnssEmptyLines.Length; i++) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgEmptyLineError", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceGnssEmptyLines[i]));
						}
					}
					catch (Exception) {}

					//Control of missing session definition
					int[] sourceGnssMissingDef;
					try {
						// These rows carry the "\r$$MISSING" marker as Name and have every other
						// field null. They get the session-missing message and are not filtered
						// against the empty-line set.
						sourceGnssMissingDef = gnssSessions.Where(m => (m.Name != null && m.Name.CompareTo("\r$$MISSING") == 0) && m.Epoch == null && m.Comment == null && m.StdDev == null).Select(m => m.SourceFileLine).ToArray();
						for (int i = 0; i < sourceGnssMissingDef.Length; i++) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgSessionMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceGnssMissingDef[i]));
						}
					}
					catch (Exception) {}

					//Control of missing session def names
					int[] sourceGnssMissingNames;
					try {
						// A null Name is always flagged. An empty Name is flagged only when Epoch,
						// Comment and StdDev are all set, so an empty name on a partly filled row
						// is not reported here.
						sourceGnssMissingNames = gnssSessions.Where(m => m.Name == null || (m.Name.ToString() == "" && (m.Epoch != null && m.Comment != null && m.StdDev != null))).Select(m => m.SourceFileLine).ToArray();
						for (int i = 0; i < sourceGnssMissingNames.Length; i++) {
							if (!sourceGnssEmptyLines.Contains(sourceGnssMissingNames[i])) {								
								messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgSessionNameMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceGnssMissingNames[i]));
							}
						}
					}
					catch (Exception) {}
					
					// This loop runs once for each GNSS session and checks that session's own
					// measure list.
					for (int s = 0; s < gnssSessions.Count; s++) {
						List<MeasuresFile.GnssMeasure> gnssMeasures = gnssSessions[s].Measures;
						string sessionName = "";
						// The marker name is shown as an empty session name, so the message text
						// never displays the marker.
						if (gnssSessions[s].Name != null && gnssSessions[s].Name.CompareTo("\r$$MISSING") != 0) { sessionName = gnssSessions[s].Name.ToString(); }

						// A session with no measures gets a missing warning, and one with more
						// than 500 gets an out-of-bounds warning. Exactly 500 measures passes.
						if (gnssMeasures.Count == 0) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgGnssNoMeasure", _culture).Replace("{NAME}", sessionName.TrimEnd()), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, gnssSessions[s].SourceFileLine));
						}
						else if (gnssMeasures.Count > 500) {
							messages.Add(new WarningMessage(MessageType.ValueOutOfBounds, _langResx.GetString("meas_msgGnssTooManyMeasures", _culture).Replace("{NAME}", sessionName.TrimEnd()), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, gnssSessions[s].SourceFileLine));
						}

						//Control of empty lines
						int[] sourceEmptyLinesGnssMeas = new int[0];
						try {
							// A measure row is empty when point name, point type, observation
							// type, coordinate value and standard deviation are all null.
							sourceEmptyLinesGnssMeas = gnssMeasures.Where(m => m.PointName == null && m.PointType == null && m.ObsType == null && m.CoordValue == null && m.StdDev == null).Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceEmptyLinesGnssMeas.Length; i++) {
								messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgEmptyLineError", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceEmptyLinesGnssMeas[i]));
							}
						}
						catch (Exception) {}
						
						//Control of missing names
						try {
							int[] sourceGnssMissingNameM = gnssMeasures.Where(m => m.PointName == null || m.PointName.ToString() == "").Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceGnssMissingNameM.Length; i++) {
								if (!sourceEmptyLinesGnssMeas.Contains(sourceGnssMissingNameM[i])) {
									messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgPointNameMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceGnssMissingNameM[i]));
								}
							}
						}
						catch (Exception) {}
						
						//Control of missing Obs Type
						try {
							int[] sourceGnssMissingObsType = gnssMeasures.Where(m => m.ObsType == null || m.ObsType.ToString() == "").Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceGnssMissingObsType.Length; i++) {
								if (!sourceEmptyLinesGnssMeas.Contains(sourceGnssMissingObsType[i])) {
									messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgGnssObsTypeMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceGnssMissingObsType[i]));
								}
							}
						}
						catch (Exception) {}
						
						//Control of missing observations
						try {
							// Only CoordValue being null counts as a missing observation; an
							// empty-string value is not tested.
							int[] sourceGnssMissingObs = gnssMeasures.Where(m => m.CoordValue == null).Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceGnssMissingObs.Length; i++) {
								if (!sourceEmptyLinesGnssMeas.Contains(sourceGnssMissingObs[i])) {
									messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgGnssObsMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceGnssMissingObs[i]));
								}
							}
						}
						catch (Exception) {}
					
						//Control of duplicated setup in GNSS measures
						try {
							// The key is point name plus point type, together with the observation
							// type. So one point measured as LY and as LX is not a duplicate, but
							// two LY rows for the same point are.
							var duplicates = gnssMeasures.Where(m => m.PointName != null).Select(m => new { Name = m.PointType == null ? m.PointName.ToString() + "\r" : m.PointName.ToString() + "\r" + m.PointType.ToString(), ObsType = m.ObsType, SourceFileLine = m.SourceFileLine }).GroupBy(m => new { Name = m.Name, ObsType = m.ObsType }).Select(g => new { Key = g.Key, Count = g.Count(), SourceFileLines = g.Select(c => c.SourceFileLine).ToArray() }).Where(g => g.Count > 1).ToArray();
							foreach (var duplicate in duplicates) {
								string[] name = duplicate.Key.Name.ToString().Split('\r');
								int[] sourceLines = duplicate.SourceFileLines;
								string lines = "";
								for (int i = 0; i < sourceLines.Length; i++) {
									lines += (sourceLines[i] + 1).ToString() + ", ";
								}

								lines = lines.TrimEnd(' ', ',');
								// {TYPE} gets the shared observation type, and the name is shown
								// without quotes, with the point type in parentheses when there is
								// one.
								messages.Add(new WarningMessage(MessageType.Duplicate, _langResx.GetString("meas_msgGnssDuplicateError", _culture).Replace("{TYPE}", duplicate.Key.ObsType.ToString()).Replace("{NAME}", (name[1].CompareTo("") == 0 ? name[0] : name[0] + " (" + name[1] + ")")).Replace("{LINES}", lines), _fileMan.Path, MessageSource.Input, _langResx.GetString("warn_msgLines", _culture) + " " + lines, MessageImportance.Warning, sourceLines[0], sourceLines));
							}
						}
						catch (Exception) {}
						
						
						// Each entry is a pair of observation type and row count. The list starts
						// empty, so if the query throws, every type check below reports its type
						// as missing.
						List<object[]> sessionMeasTypes = new List<object[]>();
						try {
							// Rows without a point name or observation type are left out of the
							// counts.
							sessionMeasTypes = gnssMeasures.Where(m => m.PointName != null && m.ObsType != null).Select(m => new { ObsType = m.ObsType }).GroupBy(m => m.ObsType).Select(g => new object[] { g.Key, g.Count() }).ToList();
						} catch (Exception) {}
						
						if (planimetry == true) {
							//missing LY
							int nrLy = 0;
							try {
								// The count is taken from the single group whose type is exactly
								// "LY", and it is unboxed from the object array as an int.
								object[][] typeLyFound = sessionMeasTypes.Where(t => t[0].ToString().CompareTo("LY") == 0).ToArray();
								if (typeLyFound.Count() > 0) {
									nrLy = (int)typeLyFound[0][1];
								}
								else {
									// The warning points at the session's own line, not at any
									// measure row.
									messages.Add(new WarningMessage(MessageType.PlanimetryMissing, _langResx.GetString("meas_msgGnssNoMeasureOfType", _culture).Replace("{NAME}", sessionName.TrimEnd()).Replace("{TYPE}", "LY"), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, gnssSessions[s].SourceFileLine));
								}
							}
							catch (Exception) {}

							//missing LX
							int nrLx = 0;
							try {
								object[][] typeLxFound = sessionMeasTypes.Where(t => t[0].ToString().CompareTo("LX") == 0).ToArray();
								if (typeLxFound.Count() > 0) {
									nrLx = (int)typeLxFound[0][1];
								}
								else {
									messages.Add(new WarningMessage(MessageType.PlanimetryMissing, _langResx.GetString("meas_msgGnssNoMeasureOfType", _culture).Replace("{NAME}", sessionName.TrimEnd()).Replace("{TYPE}", "LX"), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, gnssSessions[s].SourceFileLine));
								}
							}
							catch (Exception) {}

							//LY and LX count mismatch per point
							if (nrLy > 0 && nrLx > 0) {
								try {
									// Rows are grouped per point, by name plus type, and LY and LX
									// rows are counted inside each group. A point with 2 LY and 1
									// LX rows is reported with {NB_LY}=2 and {NB_LX}=1, while a
									// point with equal counts is skipped.
									var lyLxMismatch = gnssMeasures.Where(m => m.PointName != null && m.ObsType != null).Select(m => new { PointNameType = m.PointType == null ? m.PointName.ToString() + "\r" : m.PointName.ToString() + "\r" + m.PointType.ToString(), ObsType = m.ObsType, SourceFileLine = m.SourceFileLine }).GroupBy(m => m.PointNameType).Select(g => new { Key = g.Key, NrLy = g.Count(m => m.ObsType.CompareTo("LY") == 0), NrLx = g.Count(m => m.ObsType.CompareTo("LX") == 0), SourceFileLines = g.Select(m => m.SourceFileLine).ToArray() }).Where(t => t.NrLy != t.NrLx).ToList();

									for (int i = 0; i < lyLxMismatch.Count; i++) {
										string[] name = lyLxMismatch[i].Key.ToString().Split('\r');
										int[] sourceLines = lyLxMismatch[i].SourceFileLines;
										string sourceFileLines = "";
										for (int k = 0; k < sourceLines.Length; k++) {
											sourceFileLines += (sourceLines[k] + 1).ToString() + ", ";
										}

										sourceFileLines = sourceFileLines.TrimEnd(' ', ',');
										// The main line is the session's line, and the point's own
										// rows are attached as related lines. The line list goes
										// only into the details text, not into the message
										// template.
										messages.Add(new WarningMessage(MessageType.PlanimetryMissing, _langResx.GetString("meas_msgGnssDiffNumberLyLx", _culture).Replace("{NAME}", (name[1].CompareTo("") == 0 ? "\"" + name[0] + "\"" : "\"" + name[0] + "\" (\"" + name[1] + "\")")).Replace("{NB_LY}", lyLxMismatch[i].NrLy.ToString()).Replace("{NB_LX}", lyLxMismatch[i].NrLx.ToString()), _fileMan.Path, MessageSource.Input, _langResx.GetString("warn_msgLines", _culture) + " " + sourceFileLines, MessageImportance.Warning, gnssSessions[s].SourceFileLine, sourceLines));
									}
								}
								catch (Exception) { }
							}
						}

						//Control of altimetry

						if (altimetry == true) {
							//missing LH
							object[][] typeLhFound = sessionMeasTypes.Where(t => t[0].ToString().CompareTo("LH") == 0).ToArray();
							// The LH check has no try block, and its warning is added only when no
							// LH group exists.
							if (typeLhFound.Count() > 0) {
								int nrLh = (int)typeLhFound[0][1];
							}
							else {
								messages.Add(new WarningMessage(MessageType.AltimetryMissing, _langResx.GetString("meas_msgGnssNoMeasureOfType", _culture).Replace("{NAME}", sessionName.TrimEnd()).Replace("{TYPE}", "LH"), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, gnssSessions[s].SourceFileLine));
							}
						}
						
						sourceEmptyLinesGnssMeas = null;
						sessionMeasTypes = null;
					}
					sourceGnssEmptyLines = null;
									
					//Control of empty lines in stations
					int[] sourceEmptyLinesStation = new int[0];
					try {
						// A station row counts as empty only when all nine of its header fields
						// are null.
						sourceEmptyLinesStation = terrStation.Where(m => m.PointName == null && m.PointType == null && m.Weather == null && m.GenStdDevDirections == null && m.GenGroup == null && m.InstrHeight == null && m.FieldComputer == null && m.OperatorDate == null && m.CenteringErr == null).Select(m => m.SourceFileLine).ToArray();
						for (int i = 0; i < sourceEmptyLinesStation.Length; i++) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgEmptyLineError", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceEmptyLinesStation[i]));
						}
					}
					catch (Exception) {}
					
					//Control of missing station defintions
					try {
						// As with GNSS sessions, a station carrying the marker as PointName with
						// all other fields null gets the station-missing message.
						int[] sourceStMissingDef = terrStation.Where(m => (m.PointName != null && m.PointName.CompareTo("\r$$MISSING") == 0) && m.PointType == null && m.Weather == null && m.GenStdDevDirections == null && m.GenGroup == null && m.InstrHeight == null && m.FieldComputer == null && m.OperatorDate == null && m.CenteringErr == null).Select(m => m.SourceFileLine).ToArray();
						for (int i = 0; i < sourceStMissingDef.Length; i++) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgStationMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceStMissingDef[i]));
						}
					}
					catch (Exception) {}

					//Control of missing station names
					try {
						int[] sourceStMissingNames = terrStation.Where(m => m.PointName == null || m.PointName.ToString() == "").Select(m => m.SourceFileLine).ToArray();
						for (int i = 0; i < sourceStMissingNames.Length; i++) {
							if (!sourceEmptyLinesStation.Contains(sourceStMissingNames[i])) {
								messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgStationNameMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceStMissingNames[i]));
							}
						}
					}
					catch (Exception) {}
					
					// Fictive-direction lines are collected across every station and checked once,
					// after the station loop.
					List<int> sourceAziFictiveFound = new List<int>();
					for (int s = 0; s < terrStation.Count; s++) {
						List<MeasuresFile.TerrestrialMeasure> terrMeasures = terrStation[s].Measures;
						string stationName = "";
						if (terrStation[s].PointName != null && terrStation[s].PointName.CompareTo("\r$$MISSING") != 0) { stationName = terrStation[s].PointName.ToString(); }
						// The point type is added in parentheses. For example, "S1" with type "T"
						// gives "S1 (T)". With the name missing it gives " (T)", and TrimEnd keeps
						// that leading space.
						if (terrStation[s].PointType != null && terrStation[s].PointType.ToString() != "") { stationName = stationName + " (" + terrStation[s].PointType.ToString() + ")"; }

						// The same limits as for GNSS sessions apply: zero measures is a missing
						// warning, and more than 500 is an out-of-bounds warning.
						if (terrMeasures.Count == 0) {
							messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgTerrNoMeasure", _culture).Replace("{NAME}", stationName.TrimEnd()), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, terrStation[s].SourceFileLine));
						}
						else if (terrMeasures.Count > 500) {
							messages.Add(new WarningMessage(MessageType.ValueOutOfBounds, _langResx.GetString("meas_msgTerrTooManyMeasures", _culture).Replace("{NAME}", stationName.TrimEnd()), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, terrStation[s].SourceFileLine));
						}
						
						//Control of empty lines
						int[] sourceEmptyLinesTerrMeas = new int[0];
						try {
							sourceEmptyLinesTerrMeas = terrMeasures.Where(m => m.ObsType == null && m.TargetName == null && m.TargetType == null && m.MeasValue == null && m.StdDev == null && m.Group == null && m.InstrHeight == null && m.TargetHeight == null && m.CenteringErr == null).Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceEmptyLinesTerrMeas.Length; i++) {
								messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgEmptyLineError", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceEmptyLinesTerrMeas[i]));
							}
						}
						catch (Exception) {}
						
						//Control of missing names
						try {
							int[] sourceTerrMissingNames = terrMeasures.Where(m => m.TargetName == null || m.TargetName.ToString() == "").Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceTerrMissingNames.Length; i++) {
								if (!sourceEmptyLinesTerrMeas.Contains(sourceTerrMissingNames[i])) {
									messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgPointNameMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceTerrMissingNames[i]));
								}
							}
						}
						catch (Exception) {}
						
						//Control of missing Obs Type
						try {
							int[] sourceTerrMissingObsType = terrMeasures.Where(m => m.ObsType == null || m.ObsType == "").Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceTerrMissingObsType.Length; i++) {
								if (!sourceEmptyLinesTerrMeas.Contains(sourceTerrMissingObsType[i])) {
									messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgTerrObsTypeMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceTerrMissingObsType[i]));
								}
							}
						}
						catch (Exception) {}
						
						//Control of missing observations
						try {
							int[] sourceTerrMissingObs = terrMeasures.Where(m => m.MeasValue == null).Select(m => m.SourceFileLine).ToArray();
							for (int i = 0; i < sourceTerrMissingObs.Length; i++) {
								if (!sourceEmptyLinesTerrMeas.Contains(sourceTerrMissingObs[i])) {
									messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgTerrObsMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceTerrMissingObs[i]));
								}
							}
						}
						catch (Exception) {}
						
						//Control of duplicated setup in terrestrial measures
						try {
							// Duplicates are keyed on target name plus target type, together with
							// the observation type, the same way as for GNSS measures.
							var duplicates = terrMeasures.Where(m => m.TargetName != null).Select(m => new { Name = m.TargetType == null ? m.TargetName.ToString() + "\r" : m.TargetName.ToString() + "\r" + m.TargetType.ToString(), ObsType = m.ObsType, SourceFileLine = m.SourceFileLine }).GroupBy(m => new { Name = m.Name, ObsType = m.ObsType }).Select(g => new { Key = g.Key, Count = g.Count(), SourceFileLines = g.Select(c => c.SourceFileLine).ToArray() }).Where(g => g.Count > 1).ToArray();
							foreach (var duplicate in duplicates) {
								string[] name = duplicate.Key.Name.ToString().Split('\r');
								int[] sourceLines = duplicate.SourceFileLines;
								string lines = "";
								for (int i = 0; i < sourceLines.Length; i++) {
									lines += (sourceLines[i] + 1).ToString() + ", ";
								}

								lines = lines.TrimEnd(' ', ',');
								messages.Add(new WarningMessage(MessageType.Duplicate, _langResx.GetString("meas_msgTerrDuplicateError", _culture).Replace("{TYPE}", duplicate.Key.ObsType.ToString()).Replace("{NAME}", (name[1].CompareTo("") == 0 ? name[0] : name[0] + " (" + name[1] + ")")).Replace("{LINES}", lines), _fileMan.Path, MessageSource.Input, _langResx.GetString("warn_msgLines", _culture) + " " + lines, MessageImportance.Warning, sourceLines[0], sourceLines));
							}
						}
						catch (Exception) {}
						
						
						
						// Observation types are counted per station, over rows with a target name
						// and an observation type, as pairs of type and count.
						var stationMeas = terrMeasures.Where(m => m.TargetName != null && m.ObsType != null).Select(m => new { ObsType = m.ObsType }).GroupBy(m => m.ObsType).Select(g => new object[] { g.Key, g.Count() }).ToList();

						//Control of planimetry
						if (planimetry == true) {
							//missing directions
							object[][] typeAZranFound = stationMeas.Where(t => (t[0].ToString().CompareTo("AZ") == 0 || t[0].ToString().CompareTo("AP") == 0) || t[0].ToString().CompareTo("RI") == 0 || t[0].ToString().CompareTo("RA") == 0).ToArray();
							int nrAZRangFound = 0;
							if (typeAZranFound.Count() > 0) {
								nrAZRangFound = (int)typeAZranFound[0][1];
							}
							
							//missing distances
							object[][] typeDistHorFound = stationMeas.Where(t => (t[0].ToString().CompareTo("DS") == 0 || t[0].ToString().CompareTo("DP") == 0) || t[0].ToString().CompareTo("DB") == 0 || t[0].ToString().CompareTo("DW") == 0).ToArray();
							int nrDistHorFound = 0;
							if (typeDistHorFound.Count() > 0) {
								nrDistHorFound = (int)typeDistHorFound[0][1];
							}
							
							//missing delta or X - Y - N - E
							object[][] typeDeltaHorFound = stationMeas.Where(t => (t[0].ToString().CompareTo("DY") == 0 || t[0].ToString().CompareTo("DX") == 0) || t[0].ToString().CompareTo("YY") == 0 || t[0].ToString().CompareTo("XX") == 0 || t[0].ToString().CompareTo("DE") == 0 || t[0].ToString().CompareTo("DN") == 0 || t[0].ToString().CompareTo("EE") == 0 || t[0].ToString().CompareTo("NN") == 0).ToArray();
							int nrDeltaHorFound = 0;
							if (typeDeltaHorFound.Count() > 0) {
								nrDeltaHorFound = (int)typeDeltaHorFound[0][1];
							}
							
							// The DH/HH types are looked at only when there are no directions,
							// distances or horizontal deltas. The station is flagged only if DH/HH
							// are absent too.
							if (nrAZRangFound + nrDistHorFound + nrDeltaHorFound == 0) {
								//missing DH or HH
								object[][] typeDhFound = stationMeas.Where(t => (t[0].ToString().CompareTo("DH") == 0 || t[0].ToString().CompareTo("HH") == 0)).ToArray();
								int nrDh = 0;
								if (typeDhFound.Count() > 0) {
									nrDh = (int)typeDhFound[0][1];
								}
								
								if (nrDh == 0) {
									messages.Add(new WarningMessage(MessageType.PlanimetryMissing, _langResx.GetString("meas_msgTerrNoMeasurePlanimetry", _culture).Replace("{NAME}", stationName.TrimEnd()), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, terrStation[s].SourceFileLine));
								}
							}
							
							
							//hasFictive directions
							try {
								// Rows whose StdDev, after trimming, is exactly "F" are recorded.
								// This happens only when planimetry checks are on.
								sourceAziFictiveFound.AddRange(terrMeasures.Where(m => (m.TargetName != null && m.ObsType != null && m.StdDev != null && m.StdDev.ToString().Trim().CompareTo("F") == 0)).Select(m => new { SourceFileLine = m.SourceFileLine }).Select(m => m.SourceFileLine).ToArray());
							}
							catch (Exception) {}
						}

						//Control of altimetry

						if (altimetry == true) {
							
							//missing DS or DW
							object[][] typeAltiFound = stationMeas.Where(t => (t[0].ToString().CompareTo("DS") == 0 || t[0].ToString().CompareTo("DW") == 0)).ToArray();
							int nrAlti = 0;
							if (typeAltiFound.Count() > 0) {
								nrAlti = (int)typeAltiFound[0][1];
							}

							//missing HW or ZD or HA
							typeAltiFound = stationMeas.Where(t => (t[0].ToString().CompareTo("HW") == 0 || t[0].ToString().CompareTo("ZD") == 0 || t[0].ToString().CompareTo("HA") == 0)).ToArray();
							int nrAlti2 = 0;
							if (typeAltiFound.Count() > 0) {
								nrAlti2 = (int)typeAltiFound[0][1];
							}

							//missing DH or HH
							typeAltiFound = stationMeas.Where(t => (t[0].ToString().CompareTo("DH") == 0 || t[0].ToString().CompareTo("HH") == 0)).ToArray();
							int nrAlti3 = 0;
							if (typeAltiFound.Count() > 0) {
								nrAlti3 = (int)typeAltiFound[0][1];
							}

							// A station is flagged only when all three height families are absent.
							if (nrAlti + nrAlti2 + nrAlti3 == 0) {
								messages.Add(new WarningMessage(MessageType.PlanimetryMissing, _langResx.GetString("meas_msgTerrNoMeasureAltimetry", _culture).Replace("{NAME}", stationName.TrimEnd()), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, terrStation[s].SourceFileLine));
							}
							
							
							
							//missing instrument height
							try {
								// Per-row instrument heights are looked at only when the station
								// line itself has none. Then each DS, DW, HW, ZD or HA row without
								// its own height is flagged.
								if (terrStation[s].InstrHeight == null) {
									int[] sourceMissingHiAltiObs = terrMeasures.Where(m => (m.ObsType != null && (m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("HW") == 0 || m.ObsType.CompareTo("ZD") == 0 || m.ObsType.CompareTo("HA") == 0)) && m.InstrHeight == null).Select(m => m.SourceFileLine).ToArray();
									for (int i = 0; i < sourceMissingHiAltiObs.Length; i++) {
										if (!sourceEmptyLinesTerrMeas.Contains(sourceMissingHiAltiObs[i])) {
											messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgTerrHiMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceMissingHiAltiObs[i]));
										}
									}
								}
							}
							catch (Exception) {}
							//missing target height
							try {
								// The target-height check runs whether or not the station has a
								// height, for the same five observation types.
								int[] sourceMissingHsAltiObs = terrMeasures.Where(m => (m.ObsType != null && (m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("HW") == 0 || m.ObsType.CompareTo("ZD") == 0 || m.ObsType.CompareTo("HA") == 0)) && m.TargetHeight == null).Select(m => m.SourceFileLine).ToArray();
								for (int i = 0; i < sourceMissingHsAltiObs.Length; i++) {
									if (!sourceEmptyLinesTerrMeas.Contains(sourceMissingHsAltiObs[i])) {
										messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgTerrHsMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceMissingHsAltiObs[i]));
									}
								}
							}
							catch (Exception) {}

							//different Hi In station
							try {
								// The instrument heights of the height-related rows are grouped by
								// value, so the number of groups is the number of distinct heights
								// in use.
								var differentHiInStation = terrMeasures.Where(m => (m.ObsType != null && (m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("HW") == 0 || m.ObsType.CompareTo("ZD") == 0 || m.ObsType.CompareTo("HA") == 0)) && m.InstrHeight != null).Select(m => new { Hi = m.InstrHeight, SourceFileLine = m.SourceFileLine }).GroupBy(m => m.Hi).Select(g => new { Key = g.Key, Count = g.Count(), SourceFileLines = g.Select(c => c.SourceFileLine).ToArray() }).ToArray();
								// Two or more distinct heights give one conflict message. For
								// example, 1.5 and 1.6 yield "1.5000 ,1.6000" in {VALUES}, with
								// all involved lines in {LINES}.
								if (differentHiInStation.Length > 1) {
									string sourceValues = "";
									string sourceFileLines = "";
									List<int> sourceLines = new List<int>();
									for (int i = 0; i < differentHiInStation.Length; i++) {
										// The group key is unboxed as a double, so InstrHeight
										// must hold a double when set.
										double hiValue = (double)differentHiInStation[i].Key;
										sourceValues += hiValue.ToString("0.0000") + " ,";
										for (int k = 0; k < differentHiInStation[i].Count; k++) {
											int lineFound = differentHiInStation[i].SourceFileLines[k];
											sourceFileLines += (lineFound + 1).ToString() + ", ";
											sourceLines.Add(lineFound);
										}
									}
									
									sourceValues = sourceValues.TrimEnd(' ', ',');
									sourceFileLines = sourceFileLines.TrimEnd(' ', ',');
									messages.Add(new WarningMessage(MessageType.ValuesConflict, _langResx.GetString("meas_msgTerrDiffHiInStation", _culture).Replace("{VALUES}", sourceValues).Replace("{LINES}", sourceFileLines), _fileMan.Path, MessageSource.Input, _langResx.GetString("warn_msgLines", _culture) + " " + sourceFileLines, MessageImportance.Warning, sourceLines.ToArray()[0], sourceLines.ToArray()));
								}
								else if (differentHiInStation.Length == 1 && terrStation[s].InstrHeight != null) {
									// When there is one distinct row height and it differs from
									// the station's own height, a conflict is reported. The
									// station line is put first in both the line text and the
									// related lines.
									if ((double)differentHiInStation[0].Key != (double)terrStation[s].InstrHeight) {
										string lineList = "";
										List<int> sourceLines = new List<int>();
										for (int i = 0; i < differentHiInStation.Length; i++) {
											for (int k = 0; k < differentHiInStation[i].Count; k++) {
												int lineFound = differentHiInStation[i].SourceFileLines[k];
												lineList += (lineFound + 1).ToString() + ", ";
												sourceLines.Add(lineFound);
											}
										}
										lineList = (terrStation[s].SourceFileLine + 1).ToString() + ", " + lineList.TrimEnd(' ', ',');
										sourceLines.Insert(0, terrStation[s].SourceFileLine);
										
										messages.Add(new WarningMessage(MessageType.ValuesConflict, _langResx.GetString("meas_msgTerrDiffHiStationTarget", _culture).Replace("{HI_ST}", ((double)terrStation[s].InstrHeight).ToString("0.0000")).Replace("{HI_PT}", ((double)differentHiInStation[0].Key).ToString("0.0000")), _fileMan.Path, MessageSource.Input, _langResx.GetString("warn_msgLines", _culture) + " " + lineList, MessageImportance.Warning, sourceLines.ToArray()[0], sourceLines.ToArray()));
									}
								}
								else if (differentHiInStation.Length == 0 && terrStation[s].InstrHeight == null && (nrAlti + nrAlti2) > 0) {
									messages.Add(new WarningMessage(MessageType.ValueMissing, _langResx.GetString("meas_msgTerrHiMissing", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, terrStation[s].SourceFileLine));
								}
							}
							catch (Exception) {}
						}
						
						sourceEmptyLinesTerrMeas = null;
						stationMeas = null;
					}
					//Control of fictive directions
					if (sourceAziFictiveFound.Count > 1) {
						messages.Add(new WarningMessage(MessageType.Duplicate, _langResx.GetString("meas_msgTerrTooManyFictiveAzi", _culture), _fileMan.Path, MessageSource.Input, null, MessageImportance.Warning, sourceAziFictiveFound[0], sourceAziFictiveFound.ToArray()));
					}
					sourceEmptyLinesStation = null;
				}
				
				
				// The three parsed lists are cleared and released after the checks, whatever the
				// parse result.
				epochDefs.Clear();
				epochDefs = null;
				terrStation.Clear();
				terrStation = null;
				gnssSessions.Clear();
				gnssSessions = null;
			}
			else {
				// File types other than coordinates and measures are not checked and report
				// failure.
				success = false;
			}
			
			// The warnings come back in the order the checks ran, not sorted by file line.
			warnings = messages.ToArray();
			return success;
		}
	}
}
