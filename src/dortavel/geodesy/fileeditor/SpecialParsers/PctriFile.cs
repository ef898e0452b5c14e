/*
 * Converts the lines held by a FileManager into two output formats: LTop measurement files of type
 * "$$ME" and a nested XML project. The two LTop exports read the lines once, keep direction,
 * zenith and distance lines in separate buffers for the current station, and flush them through
 * WriteStationLines when the next station starts and again after the loop. Conversion steps signal
 * bad data by throwing an Exception whose message is a tag ("ST", "RI", "ZD", "DS"). The loop
 * catches it, records a warning with the line index, and puts a comment line into the buffer that
 * tag names, so the gap shows up in its place in the output. The XML export creates one station
 * element with a single measure set per station line and adds each measure line to it as a
 * numbered target.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using dortavel.geodesy.parsers;
using dortavel.geodesy.parsers.ltop;

namespace dortavel.geodesy.fileeditor.SpecialParsers {
	/// <summary>
	/// Holds the source file manager and the culture used for the dialog and for warning texts.
	/// </summary>
	class PctriFile {
		private FileManager _fileMan;
		private CultureInfo _culture = CultureInfo.CurrentUICulture;

		/// <summary>
		/// Only the reference held at construction time is stored, so a later reassignment of the
		/// caller's variable does not reach _fileMan.
		/// </summary>
		internal PctriFile(ref FileManager fileMan, CultureInfo culture) {
			_fileMan = fileMan;
			_culture = culture;
		}


		#region "Pctri SEQ to LTop MES Export"
		/// <summary>
		/// Shows the export dialog; cancelling throws OperationCanceledException, and a failed save
		/// throws FileWritingException. Bad source lines do not stop the export: they become
		/// warnings and comment lines.
		/// </summary>
		internal void SeqToLtopMesFile(string filename, out geodesy.geosuite.transformer.WarningMessage[] warnings) {
			List<geodesy.geosuite.transformer.WarningMessage> warningMessages = new List<geosuite.transformer.WarningMessage>();

			PctriExportWindow frm = new PctriExportWindow(_culture);
			if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				// Index 0 gives H=true, V=true; 1 gives H only; 2 gives V only; 3 gives both, and
				// the station branch then alternates them. In ConvertTarget the H flag enables
				// direction and zenith lines, and the V flag enables distance lines.
				bool measTypeH = (frm.cboMeasTypes.SelectedIndex < 2 || frm.cboMeasTypes.SelectedIndex > 2);
				bool measTypeV = (frm.cboMeasTypes.SelectedIndex == 0 || frm.cboMeasTypes.SelectedIndex > 1);
				// Index 0 exports only values that are present; 1 uses the value 1 where a value
				// is missing; 2 sets both flags, so every exported value becomes 1.
				bool measDistAnyway = (frm.cboExportValues.SelectedIndex > 0);
				bool measDistAlways1 = (frm.cboExportValues.SelectedIndex == 2);

				string groupDir = null;
				// A blank entry leaves the group null. Otherwise it is right-aligned to width 4,
				// so "7" becomes "   7", while longer text is kept whole.
				if (frm.txtGroupDir.Text.Trim() != "") {
					groupDir = frm.txtGroupDir.Text.Trim().PadLeft(4);
				}
				
				string groupDist = null;
				if (frm.txtGroupDist.Text.Trim() != "") {
					groupDist = frm.txtGroupDist.Text.Trim().PadLeft(4);
				}
				parsers.ltop.LTopParser ltopFile = new parsers.ltop.LTopParser();
				ltopFile.SetFileType("$$ME");
				ltopFile.SetTitle(System.IO.Path.GetFileNameWithoutExtension(_fileMan.Path));

				int index = 0;
				List<string> stationNames = new List<string>();
				LTopLine lineStation = null;
				List<LTopLine> linesH = new List<LTopLine>();
				List<LTopLine> linesV = new List<LTopLine>();
				List<LTopLine> linesD = new List<LTopLine>();

				foreach (FileLine line in _fileMan.Lines) {
					try {
						switch (line.Type.Name) {
							case "projectData":
								break;
							case "station":
								if (lineStation != null) {
									WriteStationLines(ref ltopFile, lineStation, ref linesH, ref linesV, ref linesD, groupDir, groupDist);
								}
								// The previous station's buffers are flushed first, so buffered
								// targets always belong to the station read before them.
								ConvertStation(ref  ltopFile, line, out lineStation);
								// For mode 3 the occurrences of this station name seen so far are
								// counted, including this one. An odd count selects directions and
								// zenith, and an even count selects distances. For the stations A,
								// B, A, both A and B get directions first, and the second A gets
								// distances.
								if (frm.cboMeasTypes.SelectedIndex == 3) {
									string stationName = NullToString(line.GetAttributeByName("name"));
									stationNames.Add(stationName);
									if (stationNames.FindAll(delegate(string name) { return (name.CompareTo(stationName) == 0); }).Count % 2 != 0) {
										measTypeH = true; measTypeV = false;
									} else {
										measTypeH = false; measTypeV = true;
									}
								}
								break;
							case "target":
								LTopLine targetH = null;
								LTopLine targetV = null;
								LTopLine targetD = null;
								// Each target can produce up to three lines; a null output means
								// that kind was disabled or had no value.
								ConvertTarget(ref ltopFile, line, measTypeH, measTypeV, measDistAlways1, measDistAnyway, out targetH, out targetV, out targetD);
								if (targetH != null) {
									linesH.Add(targetH);
								}
								if (targetV != null) {
									linesV.Add(targetV);
								}
								if (targetD != null) {
									linesD.Add(targetD);
								}
								break;
							case "measuresSet":
								break;
							case "weatherStation":
								break;
							case "measure":
								break;
						}
					} catch (Exception pError) {
						warningMessages.Add(new geosuite.transformer.WarningMessage(geosuite.transformer.MessageType.FileContentError, 
							GridEdit.LangResx.GetString("pctr_msgExportError", _culture).Replace("{LINE}", pError.Message), 
							null, geosuite.transformer.MessageSource.Processing, 
                            null, geosuite.transformer.MessageImportance.Information, index));
						LineComment newLine = new LineComment();
						newLine.SetComment(pError.Message + " " + line.GetAttributeByName("name"));
						switch (pError.Message) {
							case "ST":
								lineStation = newLine;
								break;
							case "RI":
								linesH.Add(newLine);
								break;
							case "ZD":
								linesV.Add(newLine);
								break;
							case "DS":
								linesD.Add(newLine);
								break;
							default:
								ltopFile.Lines.Add(newLine);
								break;
						}
					}
					index++;
				}
				// Flushes the last station, which no following station line would otherwise write
				// out.
				if (lineStation != null) {
					WriteStationLines(ref ltopFile, lineStation, ref linesH, ref linesV, ref linesD, groupDir, groupDist);
				}

				// The dialog is disposed only after the loop, because the loop reads cboMeasTypes
				// while the lines are processed.
				frm.Dispose();
				try {
					ltopFile.SaveFile(filename, geodesy.parsers.ltop.LTopParser.FileTypes.LevelType0);
				} catch {
					throw new FileWritingException("", 0);
				}
			} else {
				frm.Dispose();
				throw new OperationCanceledException();
			}
			// Reached only when the save succeeds; if an exception is thrown, the warnings are not
			// returned.
			warnings = warningMessages.ToArray();
		}

		/// <summary>
		/// Writes at most three blocks, each headed by its own copy of the station line: directions
		/// with groupDir, zenith with no group, and distances with groupDist. An empty buffer
		/// writes no block. For example, 2 RI, 0 ZD and 1 DS give ST(groupDir), RI, RI,
		/// ST(groupDist), DS. The buffers are then cleared so the next station starts empty.
		/// </summary>
		private void WriteStationLines(ref geodesy.parsers.ltop.LTopParser ltopFile, LTopLine lineStation, 
			                           ref List<LTopLine> linesH, ref List<LTopLine> linesV, ref List<LTopLine> linesD, 
			                           string groupDir, string groupDist) {

			if (linesH.Count > 0) {
				// A copy is made so that setting this block's group does not change the header
				// used by the other blocks.
				LTopLine newlineStation = lineStation.DeepCopy();
				newlineStation.SetMeasureGroup(groupDir);
				ltopFile.Lines.Add(newlineStation);
				ltopFile.Lines.AddRange(linesH);
			}
			if (linesV.Count > 0) {
                LTopLine newlineStation = lineStation.DeepCopy();
				newlineStation.SetMeasureGroup(null);
				ltopFile.Lines.Add(newlineStation);
				ltopFile.Lines.AddRange(linesV);
			}
			if (linesD.Count > 0) {
                LTopLine newlineStation = lineStation.DeepCopy();
				newlineStation.SetMeasureGroup(groupDist); 
				ltopFile.Lines.Add(newlineStation);
				ltopFile.Lines.AddRange(linesD);
			}
			linesH.Clear();
			linesV.Clear();
			linesD.Clear();
		}

		/// <summary>
		/// Splits the point number into its first 10 characters and the next 4, each trimmed at the
		/// end. "ABCDEFGHIJ12" gives "ABCDEFGHIJ" and "12", "P1" gives "P1" and "", and characters
		/// after the 14th are dropped. Any failure is rethrown as "ST".
		/// </summary>
		private void ConvertStation(ref geodesy.parsers.ltop.LTopParser ltopFile, FileLine line, out LTopLine lineStation) {
			geodesy.parsers.ltop.LineME_ST newLine = null;
			try {
				string pointNumber = NullToString(line.Attributes[0]);
				newLine = new geodesy.parsers.ltop.LineME_ST();
				newLine.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
			} catch (Exception) { // invalid data
				throw new Exception("ST");
			}
			lineStation = newLine;
		}

		/// <summary>
		/// Reads attribute 2 as the direction, 3 as the zenith angle, 4 as the distance and 5 as
		/// the distance flag. The type variable follows the current stage, so a failure is reported
		/// as RI, ZD or DS. The caller adds lines only after a successful return, so if the ZD
		/// stage fails, the RI line already built is dropped as well.
		/// </summary>
		private void ConvertTarget(ref geodesy.parsers.ltop.LTopParser ltopFile, FileLine line, bool exportHV, bool exportD, bool valueAlways1, bool value1IfUndefined, 
			                       out LTopLine lineH, out LTopLine lineV, out LTopLine lineD) {
			lineH = null;
			lineV = null;
			lineD = null;

			string type = "RI";
			try {
				string pointNumber = NullToString(line.Attributes[0]);

				if (exportHV) {
					double horizDir = double.NaN;
					// With the value 12.5 present, options 0 and 1 give 12.5 and option 2 gives 1.
					// With the value missing, option 0 leaves NaN and no line is made, while
					// options 1 and 2 give 1.
					if (line.Attributes[2] != null && !valueAlways1) {
						horizDir = Convert.ToDouble(line.Attributes[2]);
					} else if (value1IfUndefined) {
						horizDir = 1;
					}
					if (!double.IsNaN(horizDir)) {
						geodesy.parsers.ltop.LineME_RI newLine = new geodesy.parsers.ltop.LineME_RI();
						newLine.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
						newLine.SetMeasure(horizDir);
						lineH = newLine;
					}
					type = "ZD";
					double vertAngle = double.NaN;
					if (line.Attributes[3] != null && !valueAlways1) {
                        vertAngle = Convert.ToDouble(line.Attributes[3]);
					} else if (value1IfUndefined) {
						vertAngle = 1;
					}
					if (!double.IsNaN(vertAngle)) {
						geodesy.parsers.ltop.LineME_ZD newLine = new geodesy.parsers.ltop.LineME_ZD();
						newLine.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
						newLine.SetMeasure(vertAngle);
						lineV = newLine;
					}
				}
				type = "DS";
				// A distance is exported only when the V flag is set and attribute 5 converts to
				// true; a flag that cannot be converted throws here and is reported as "DS".
				if (exportD && line.Attributes[5] != null && Convert.ToBoolean(line.Attributes[5])) {
					double dist = double.NaN;
					if (line.Attributes[4] != null && !valueAlways1) {
						dist = Convert.ToDouble(line.Attributes[4]);
					} else if (value1IfUndefined) {
						dist = 1;
					}
					if (!double.IsNaN(dist)) {
						geodesy.parsers.ltop.LineME_DS newLine = new geodesy.parsers.ltop.LineME_DS();
						newLine.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
						newLine.SetMeasure(dist);
						lineD = newLine;
					}
				}
			} catch (Exception) { // invalid data
				throw new Exception(type);
			}
		}

		/// <summary>
		/// Turns null into an empty string, so a missing point number yields empty name parts
		/// instead of an exception.
		/// </summary>
		private static string NullToString(object value) {
			if (value == null) return "";
			return value.ToString();
		}
		#endregion

		#region "Pctri SEQ to Pctri TRI"
		/// <summary>
		/// Builds the path dortavel/geodesy/software/pctri/project with properties and data nodes,
		/// then saves it. A failing line adds an Information warning with its index. Any other
		/// failure, the save included, adds one Error warning with index -1 instead of throwing.
		/// </summary>
		internal void TriSeqToTriMeasFile(string filename, out geodesy.geosuite.transformer.WarningMessage[] warnings) {
			List<geodesy.geosuite.transformer.WarningMessage> warningMessages = new List<geosuite.transformer.WarningMessage>();
			try {
				XmlDocument xmldoc = new XmlDocument();
				XmlNode projectNode = xmldoc.AppendChild(xmldoc.CreateElement("dortavel")).
					AppendChild(xmldoc.CreateElement("geodesy")).
					AppendChild(xmldoc.CreateElement("software")).
					AppendChild(xmldoc.CreateElement("pctri")).
					AppendChild(xmldoc.CreateElement("project"));

				XmlNode propertiesNode = projectNode.AppendChild(xmldoc.CreateElement("properties"));
				XmlNode dataNode = projectNode.AppendChild(xmldoc.CreateElement("data"));

				XmlElement creationTime = xmldoc.CreateElement("creationTime");
				// Local time as day.month.year hour:minute.
				creationTime.InnerText = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
				propertiesNode.AppendChild(creationTime);

				XmlNode stationsParent = dataNode.AppendChild(xmldoc.CreateElement("stations"));

				XmlElement stationNode = null;
				XmlElement targetsNode = null;
				int i = 0;
				int targetCounter = 0;
				// A running clock for ids; every station and measure set moves it 10 ms forward
				// before it is formatted.
				DateTime idTime = DateTime.Now;
				foreach (FileLine line in _fileMan.Lines) {
					try {
						// A line before any station line also opens a station, with an empty name,
						// instrument height and measure mode, so early measures still have a
						// targets element.
						if (line.Type.Name == "station" || stationNode == null) {
							stationNode = xmldoc.CreateElement("station");
							XmlAttribute id = xmldoc.CreateAttribute("id");
							// The id is built from the export's start time down to hundredths of a
							// second, each id one hundredth later than the one before, so no two
							// are alike.
							id.InnerText = (idTime = idTime.AddMilliseconds(10)).ToString("ddMMyyyyHHmmssff");
							stationNode.Attributes.Append(id);
							id = xmldoc.CreateAttribute("name");
							if (line.Type.Name == "station") {
								id.InnerText = line.GetAttributeByName("Name").ToString();
							}
							stationNode.Attributes.Append(id);

							XmlElement newNode = xmldoc.CreateElement("creationTime");
							newNode.InnerText = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
							stationNode.AppendChild(newNode);
							newNode = xmldoc.CreateElement("modificationTime");
							newNode.InnerText = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
							stationNode.AppendChild(newNode);

							newNode = xmldoc.CreateElement("horizDir0");
							newNode.InnerText = "-1";
							stationNode.AppendChild(newNode);

							targetsNode = xmldoc.CreateElement("targets");
							stationNode.AppendChild(targetsNode);

							XmlNode measuresSetsParent = xmldoc.CreateElement("measuresSets");
							XmlElement measuresSetNode = xmldoc.CreateElement("measuresSet");
							id = xmldoc.CreateAttribute("id");
							id.InnerText = (idTime = idTime.AddMilliseconds(10)).ToString("ddMMyyyyHHmmssff");
							measuresSetNode.Attributes.Append(id);

							id = xmldoc.CreateAttribute("name");
							id.InnerText = "1";
							measuresSetNode.Attributes.Append(id);

							newNode = xmldoc.CreateElement("creationTime");
							newNode.InnerText = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
							measuresSetNode.AppendChild(newNode);
							newNode = xmldoc.CreateElement("modificationTime");
							newNode.InnerText = DateTime.Now.ToString("dd.MM.yyyy HH:mm");
							measuresSetNode.AppendChild(newNode);

							newNode = xmldoc.CreateElement("status");
							newNode.InnerText = "1";
							measuresSetNode.AppendChild(newNode);

							newNode = xmldoc.CreateElement("instrHeight");
							if (line.Type.Name == "station") {
								newNode.InnerText = line.GetAttributeByName("I").ToString();
							}
							measuresSetNode.AppendChild(newNode);

							newNode = xmldoc.CreateElement("comment");
							measuresSetNode.AppendChild(newNode);
							newNode = xmldoc.CreateElement("operatorName");
							measuresSetNode.AppendChild(newNode);
							newNode = xmldoc.CreateElement("theodoliteNum");
							measuresSetNode.AppendChild(newNode);
							newNode = xmldoc.CreateElement("distomatNum");
							measuresSetNode.AppendChild(newNode);

							newNode = xmldoc.CreateElement("prismExcMgmt");
							newNode.InnerText = "0";
							measuresSetNode.AppendChild(newNode);

							// "H+V+D" maps to 0, "H+V" to 1 and "D" to 2; any other mode leaves
							// the element empty.
							newNode = xmldoc.CreateElement("measMode");
							if (line.Type.Name == "station") {
								switch (line.GetAttributeByName("MeasMode").ToString()) {
									case "H+V+D":
										newNode.InnerText = "0";
										break;
									case "H+V":
										newNode.InnerText = "1";
										break;
									case "D":
										newNode.InnerText = "2";
										break;
								}
							}
							measuresSetNode.AppendChild(newNode);

							newNode = xmldoc.CreateElement("measures");
							measuresSetNode.AppendChild(newNode);

							measuresSetsParent.AppendChild(measuresSetNode);
							stationNode.AppendChild(measuresSetsParent);
							stationsParent.AppendChild(stationNode);
							// Restarting the counter numbers the targets 1, 2, 3… within each
							// station.
							targetCounter = 0;
						}
						// Each value element gets text only when its attribute is non-null; a
						// missing value leaves the element empty.
						if (line.Type.Name == "measure") {
							targetCounter++;
							XmlElement targetNode = xmldoc.CreateElement("target");
							XmlAttribute id = xmldoc.CreateAttribute("name");
							id.InnerText = targetCounter.ToString();
							targetNode.Attributes.Append(id);

							XmlElement valueNode = xmldoc.CreateElement("source");
							valueNode.InnerText = "0";
							targetNode.AppendChild(valueNode);
							valueNode = xmldoc.CreateElement("horizDir");
							object value = line.GetAttributeByName("horizDir");
							if (value != null) valueNode.InnerText = value.ToString();
							targetNode.AppendChild(valueNode);
							valueNode = xmldoc.CreateElement("vertAngle");
							value = line.GetAttributeByName("vertAngle");
							if (value != null) valueNode.InnerText = value.ToString();
							targetNode.AppendChild(valueNode);
							valueNode = xmldoc.CreateElement("distance");
							value = line.GetAttributeByName("distance");
							if (value != null) valueNode.InnerText = value.ToString();

							// The flag is set as an attribute on the distance element: "1" or
							// "true" in any letter case gives "1", and "yes" or a missing value
							// gives "0".
							id = xmldoc.CreateAttribute("measure");
							value = line.GetAttributeByName("measure");
							if (value != null) {
								if (value.ToString() == "1" || value.ToString().ToLower() == "true") {
									id.InnerText = "1";
								} else {
									id.InnerText = "0";
								}
							} else {
								id.InnerText = "0";
							}
							valueNode.Attributes.Append(id);
							targetNode.AppendChild(valueNode);

							valueNode = xmldoc.CreateElement("reflHeight");
							value = line.GetAttributeByName("reflHeight");
							if (value != null) valueNode.InnerText = value.ToString();
							targetNode.AppendChild(valueNode);

							valueNode = xmldoc.CreateElement("prismId");
							value = line.GetAttributeByName("prismId");
							if (value != null) valueNode.InnerText = value.ToString();
							targetNode.AppendChild(valueNode);

							targetsNode.AppendChild(targetNode);
						}
					} catch (Exception pError) {
						warningMessages.Add(new geosuite.transformer.WarningMessage(geosuite.transformer.MessageType.FileContentError,
							GridEdit.LangResx.GetString("pctr_msgExportSeqError", _culture).Replace("{LINE}", pError.Message),
							null,geosuite.transformer.MessageSource.Processing, 
							null, geosuite.transformer.MessageImportance.Information, i));
					}
					i++;
				}
				xmldoc.Save(filename);
			} catch (Exception) {
				warningMessages.Add(new geosuite.transformer.WarningMessage(geosuite.transformer.MessageType.FileContentError,
							GridEdit.LangResx.GetString("fileman_msgFileWritingError", _culture).Replace("{FILE}", filename),
							null, geosuite.transformer.MessageSource.Processing,
							null, geosuite.transformer.MessageImportance.Error, -1));
			}
			warnings = warningMessages.ToArray();
		}
		#endregion

		#region "Pctri TRI Old to LTop MES Export"
		/// <summary>
		/// Works like the dialog export but without a dialog or measure groups. It reads the
		/// measure mode from each station line and uses other attribute positions: station 1 is the
		/// point, 2 the instrument height and 3 the mode; measure 0 is the point, 1 the direction,
		/// 2 the zenith, 3 the distance, 4 the distance flag and 5 the reflector height.
		/// </summary>
		internal void TriSeqToLtopMesFile(string filename, out geodesy.geosuite.transformer.WarningMessage[] warnings) {
			List<geodesy.geosuite.transformer.WarningMessage> warningMessages = new List<geosuite.transformer.WarningMessage>();

			// Both kinds stay enabled until a station gives a mode, and a mode carries over to
			// later stations that have none.
			bool measTypeH = true;
			bool measTypeV = true;

			geodesy.parsers.ltop.LTopParser ltopFile = new geodesy.parsers.ltop.LTopParser();
			ltopFile.SetFileType("$$ME");
			ltopFile.SetTitle(System.IO.Path.GetFileNameWithoutExtension(_fileMan.Path));

			int index = 0;
			LTopLine lineStation = null;
			List<LTopLine> linesH = new List<LTopLine>();
			List<LTopLine> linesV = new List<LTopLine>();
			List<LTopLine> linesD = new List<LTopLine>();

			foreach (FileLine line in _fileMan.Lines) {
				try {
					LTopLine targetH;
					LTopLine targetV;
					LTopLine targetD;
					switch (line.Type.Name) {
						case "station":
							if (lineStation != null) {
								WriteStationLines(ref ltopFile, lineStation, ref linesH, ref linesV, ref linesD, null, null);
							}
							LineME_ST lineStationNew = null;
							try { // define measure types
								string pointNumber = NullToString(line.Attributes[1]);
								lineStationNew = new LineME_ST();
								lineStationNew.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
								lineStationNew.SetInstrumentHeight(line.Attributes[2]);
								if (line.Attributes[3] != null) {
									string measType = line.Attributes[3].ToString();
									// "H+V+D" enables both kinds, "H+V" only directions and
									// zenith, and "D" only distances. Any other text disables
									// both, so that station's measures produce no lines.
									measTypeH = (measType.CompareTo("H+V+D") == 0 || measType.CompareTo("H+V") == 0);
									measTypeV = (measType.CompareTo("H+V+D") == 0 || measType.CompareTo("D") == 0);
								}
							} catch (Exception) { // invalid data
								throw new Exception("ST");
							}
							lineStation = lineStationNew;
							break;
						case "measure":
							targetH = null;
							targetV = null;
							targetD = null;
							string type = "RI";
							try {
								string pointNumber = NullToString(line.Attributes[0]);
								if (measTypeH) { //  export measures H and V
									double horizDir = double.NaN;
									if (line.Attributes[1] != null) {
										horizDir = Convert.ToDouble(line.Attributes[1]);
									}
									if (!double.IsNaN(horizDir)) {
										LineME_RI newLine = new LineME_RI();
										newLine.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
										newLine.SetMeasure(horizDir);
										targetH = newLine;
									}
									type = "ZD";
									double vertAngle = double.NaN;
									if (line.Attributes[2] != null) {
										vertAngle = Convert.ToDouble(line.Attributes[2]);
									}
									if (!double.IsNaN(vertAngle)) {
										LineME_ZD newLine = new LineME_ZD();
										newLine.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
										newLine.SetMeasure(vertAngle);
										// Only the zenith and distance lines carry the reflector
										// height; direction lines do not.
										newLine.SetReflectorHeight(line.Attributes[5]);
										targetV = newLine;
									}
								}
								type = "DS";
								if (measTypeV && line.Attributes[4] != null && Convert.ToBoolean(line.Attributes[4])) { // export measure D
									double dist = double.NaN;
									if (line.Attributes[3] != null) {
										dist = Convert.ToDouble(line.Attributes[3]);
									}
									if (!double.IsNaN(dist)) {
										LineME_DS newLine = new LineME_DS();
										newLine.SetPointAttributes(pointNumber.PadRight(10).Substring(0, 10).TrimEnd(), pointNumber.PadRight(14).Substring(10, 4).TrimEnd());
										newLine.SetMeasure(dist);
										newLine.SetReflectorHeight(line.Attributes[5]);
										targetD = newLine;
									}
								}
							} catch (Exception) { // invalid data
								throw new Exception(type);
							}
							// The buffers receive lines only after the whole conversion succeeds;
							// a failure adds only the tagged comment.
							if (targetH != null) {
								linesH.Add(targetH);
							}
							if (targetV != null) {
								linesV.Add(targetV);
							}
							if (targetD != null) {
								linesD.Add(targetD);
							}
							break;
					}
				} catch (Exception pError) {
					warningMessages.Add(new geosuite.transformer.WarningMessage(geosuite.transformer.MessageType.FileContentError,
						GridEdit.LangResx.GetString("pctr_msgExportError", _culture).Replace("{LINE}", pError.Message),
						null, geosuite.transformer.MessageSource.Processing,
						null, geosuite.transformer.MessageImportance.Information, index));
					LineComment newLine = new LineComment();
					newLine.SetComment(pError.Message + " " + line.GetAttributeByName("name"));
					switch (pError.Message) {
						case "ST":
							lineStation = newLine;
							break;
						case "RI":
							linesH.Add(newLine);
							break;
						case "ZD":
							linesV.Add(newLine);
							break;
						case "DS":
							linesD.Add(newLine);
							break;
						default:
							ltopFile.Lines.Add(newLine);
							break;
					}
				}
				index++;
			}
			if (lineStation != null) {
				WriteStationLines(ref ltopFile, lineStation, ref linesH, ref linesV, ref linesD, null, null);
			}
			// Any save failure is replaced by FileWritingException, so the warnings are returned
			// only when the save succeeds.
			try {
				ltopFile.SaveFile(filename, geodesy.parsers.ltop.LTopParser.FileTypes.LevelType0);
			} catch {
				throw new FileWritingException("", 0);
			}
			warnings = warningMessages.ToArray();
		}
		#endregion
	}
}
