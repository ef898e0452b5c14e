/*
 * Handles the parameters window's context-menu actions for the relative-ellipse and
 * relative-altimetric-error grids, and tests whether a point is observed in the loaded measures.
 * Both add handlers follow one flow: check that coordinates and point names exist, ask for one or
 * two points in AddRelativeEllRectWindow, and, when only the first is given, pair it with each
 * listed point that GetPointsMeasuredFromPoint returns for it. Pairs are appended through the
 * grid's Load...GridLine method, then the last row is shown and selected. IsPointMeasured scans
 * the shared _measuresSessions and _measuresStations arrays and reports plan and height
 * observation separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SourceGrid;
using dortavel.geodesy.fileeditor.SpecialParsers;

namespace dortavel.geodesy.geosuite.transformer.ltop
{
	public partial class ParametersWindow : Form
	{
		#region Methods

		private void ctxtMnuRelEllAdd_Click(object sender, EventArgs e)
		{
			string[] _ptNames = GetPointNames(false, true, true, false);
			// With no coordinates or no selectable names there is nothing to pair, so the user is
			// sent to the datum tab's coordinate file box; this return skips the grid focus at the
			// end.
			if (_coordinates == null || _coordinates.Count == 0 || _ptNames.Length == 0)
			{
				MessageBox.Show(MainForm.LangResx.GetString("para_msgRelativeEllipseNoVarPoint", MainForm.LangCulture).Replace("{TAB}", tabDatum.Text), lblRelativeEllipses.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				tabParameters.SelectedTab = tabDatum;
				cboCoordinateFile.Focus();
				return;
			}

			// The name list is fetched again for the dialog rather than reusing _ptNames, so both
			// come from the same GetPointNames flags.
			AddRelativeEllRectWindow wndAddLine = new AddRelativeEllRectWindow(AddRelativeEllRectWindow.InputMode.Ellipse, GetPointNames(false, true, true, false));
			if (wndAddLine.ShowDialog(this) == DialogResult.OK)
			{
				string point1 = wndAddLine.GetPoint1();
				string point2 = wndAddLine.GetPoint2();

				// Both points are read before Close; a null second point means the user chose only
				// the first one.
				wndAddLine.Close();
				List<string[]> rows = new List<string[]>();
				if (point2 == null)
				{
					// Without measure files no pairs can be derived: only a warning is shown, no
					// row is added, and the grid still gets focus below.
					if (_measuresFiles == null)
					{
						MessageBox.Show(MainForm.LangResx.GetString("para_msgNoMeasFile", MainForm.LangCulture), MainForm.LangResx.GetString("para_lblRelativeEllipses", MainForm.LangCulture).TrimEnd(':'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						List<string> measuredPoints = GetPointsMeasuredFromPoint(point1);
						string[] pts = GetPointNames(false, true, true, false);
						// Example: "PT01      ABC" becomes "PT01\rABC", and "A1" becomes "A1\r"
						// because its padded type part is all blanks.
						for (int j = 0; j < pts.Length; j++)
						{
							// Each name is changed into the same form as the measured-point
							// entries, with the first 10 characters trimmed, then '\r', then
							// characters 10 to 12 trimmed. This makes the Contains checks below
							// compare alike strings.
							pts[j] = pts[j].PadRight(10).Substring(0, 10).TrimEnd() + "\r" + pts[j].PadRight(13).Substring(10).TrimEnd();
						}

						for (int j = 0; j < measuredPoints.Count; j++)
						{
							// Only the new points of the list that point1 was picked from are paired.
							if (pts.Contains(measuredPoints[j]))
							{
								// The stored name drops the trailing '\r', so "A1\r" gives "A1",
								// and any inner '\r' becomes a NUL character, so "PT01\rABC" gives
								// "PT01\0ABC".
								rows.Add(new string[] { point1, measuredPoints[j].TrimEnd('\r').Replace('\r', (char)0) });
							}
						}
					}
				}
				else
				{
					// Both points were picked, so exactly one row is added as chosen.
					rows.Add(new string[] { point1, point2 });
				}

				// When the filter kept nothing the grid and its selection stay unchanged.
				if (rows.Count > 0)
				{
					for (int j = 0; j < rows.Count; j++)
					{
						// Inserting at RowsCount appends a row, so RowsCount - 1 is always the new
						// row that LoadRelEllGridLine fills.
						gridRelEll.Rows.Insert(gridRelEll.RowsCount);
						LoadRelEllGridLine(gridRelEll.RowsCount - 1, new object[] { rows[j][0], rows[j][1] });
					}

					// The last added row is scrolled into view, then the selection is cleared
					// before selecting its column 1 cell, so only that cell ends up selected.
					gridRelEll.ShowCell(new Position(gridRelEll.RowsCount - 1, 1), false);
					gridRelEll.Selection.ResetSelection(false);
					gridRelEll.Selection.SelectCell(new Position(gridRelEll.RowsCount - 1, 1), true);
				}
			}
			// Runs after both OK and Cancel, returning focus to the grid.
			gridRelEll.Focus(true);
		}

		private void ctxtMnuRelErrAltCopy_Click(object sender, EventArgs e)
		{
			DataObject dataOject = new DataObject();
			// The custom format carries a reference to this window next to the plain text set
			// below.
			dataOject.SetData("GeoSuite\\LTOP", this);

			StringBuilder contents = new StringBuilder();
			// r and c always equal j and k; every row, row 0 included, is copied, while column 0
			// is skipped.
			for (int j = 0, r = 0; j < gridRelErrAlt.RowsCount; j++)
			{
				for (int k = 1, c = 1; k < gridRelErrAlt.ColumnsCount; k++)
				{
					contents.Append(gridRelErrAlt[r, c]);
					// Cells are tab-separated and rows CRLF-separated with no trailing separator:
					// two rows of columns 1 and 2 give "a\tb\r\nc\td".
					if (k < gridRelErrAlt.ColumnsCount - 1) contents.Append('\t');
					c++;
				}
				if (j < gridRelErrAlt.RowsCount - 1) contents.Append("\r\n");
				r++;
			}
			dataOject.SetData(typeof(string), contents.ToString());
			// The built object replaces the clipboard content with both formats at once.
			Clipboard.SetDataObject(dataOject);
		}

		/// <summary>
		/// Same flow as the ellipse handler, writing to gridRelErrAlt with the ErrorAltimetry
		/// dialog mode.
		/// </summary>
		private void ctxtMnuRelErrAltAdd_Click(object sender, EventArgs e)
		{
			// The guard uses the same GetPointNames flags as the ellipse handler, while the dialog
			// and the filter below use the third flag false and the fourth true.
			string[] _ptNames = GetPointNames(false, true, true, false);
			if (_coordinates == null || _coordinates.Count == 0 || _ptNames.Length == 0)
			{
				MessageBox.Show(MainForm.LangResx.GetString("para_msgRelativeEllipseNoVarPoint", MainForm.LangCulture).Replace("{TAB}", tabDatum.Text), lblRelativeErrorsAlt.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				tabParameters.SelectedTab = tabDatum;
				cboCoordinateFile.Focus();
				return;
			}

			AddRelativeEllRectWindow wndAddLine = new AddRelativeEllRectWindow(AddRelativeEllRectWindow.InputMode.ErrorAltimetry, GetPointNames(false, true, false, true));
			if (wndAddLine.ShowDialog(this) == DialogResult.OK)
			{
				string point1 = wndAddLine.GetPoint1();
				string point2 = wndAddLine.GetPoint2();

				wndAddLine.Close();
				List<string[]> rows = new List<string[]>();
				if (point2 == null)
				{
					if (_measuresFiles == null)
					{
						MessageBox.Show(MainForm.LangResx.GetString("para_msgNoMeasFile", MainForm.LangCulture), MainForm.LangResx.GetString("para_lblRelativeErrorsAlt", MainForm.LangCulture).TrimEnd(':'), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						List<string> measuredPoints = GetPointsMeasuredFromPoint(point1);

						// Built with the dialog's flags, so only names the dialog could offer are
						// paired.
						string[] pts = GetPointNames(false, true, false, true);
						for (int j = 0; j < pts.Length; j++)
						{
							pts[j] = pts[j].PadRight(10).Substring(0, 10).TrimEnd() + "\r" + pts[j].PadRight(13).Substring(10).TrimEnd();
						}

						for (int j = 0; j < measuredPoints.Count; j++)
						{
							// Only the new points of the list that point1 was picked from are paired.
							if (pts.Contains(measuredPoints[j]))
							{
								// Stored as in the ellipse handler: trailing '\r' removed, inner
								// '\r' turned into a NUL character.
								rows.Add(new string[] { point1, measuredPoints[j].TrimEnd('\r').Replace('\r', (char)0) });
							}
						}
					}
				}
				else
				{
					rows.Add(new string[] { point1, point2 });
				}
 
				if (rows.Count > 0)
				{
					for (int j = 0; j < rows.Count; j++)
					{
						// Appends a row and fills it through LoadRelErrAltGridLine, as for the
						// ellipse grid.
						gridRelErrAlt.Rows.Insert(gridRelErrAlt.RowsCount);
						LoadRelErrAltGridLine(gridRelErrAlt.RowsCount - 1, new object[] { rows[j][0], rows[j][1] });
					}

					gridRelErrAlt.ShowCell(new Position(gridRelErrAlt.RowsCount - 1, 1), false);
					gridRelErrAlt.Selection.ResetSelection(false);
					gridRelErrAlt.Selection.SelectCell(new Position(gridRelErrAlt.RowsCount - 1, 1), true);
				}
			}
			gridRelErrAlt.Focus(true);
		}

		/// <summary>
		/// Convenience overload that discards the matched sessions and stations and keeps only the
		/// two flags.
		/// </summary>
		private bool[] IsPointMeasured(string point1)
		{
			List<MeasuresFile.GnssSession> measuredGnssSessionsPlanWithoutApr;
			List<MeasuresFile.GnssSession> measuredGnssSessionsHeightWithoutApr;
			List<MeasuresFile.TerrestrialStation> measuredGnssStationsWhereTargetInPlanWithoutApr;
			List<MeasuresFile.TerrestrialStation> measuredGnssStationsWhereTargetInHeightWithoutApr;
			return IsPointMeasured(point1, out measuredGnssSessionsPlanWithoutApr, out measuredGnssSessionsHeightWithoutApr, out measuredGnssStationsWhereTargetInPlanWithoutApr, out measuredGnssStationsWhereTargetInHeightWithoutApr);
		}

		private bool[] IsPointMeasured(string point1, out List<MeasuresFile.GnssSession> measGnssPla, out List<MeasuresFile.GnssSession> measGnssAlt, out List<MeasuresFile.TerrestrialStation> measTerrPla, out List<MeasuresFile.TerrestrialStation> measTerrAlt)
		{
			// The out lists are always new, so callers get empty lists, never null, when nothing
			// matches.
			measGnssPla = new List<MeasuresFile.GnssSession>();
			measGnssAlt = new List<MeasuresFile.GnssSession>();
			measTerrPla = new List<MeasuresFile.TerrestrialStation>();
			measTerrAlt = new List<MeasuresFile.TerrestrialStation>();

			// Names are compared as the measures give them (trimmed, as the file editor reads
			// them), with '\r' after the name and before the point type; only entries whose type
			// part is empty match "A1".
			point1 = point1.TrimEnd();
			// Null entries in _measuresSessions are treated as empty session lists.
			for (int i = 0; i < _measuresSessions.Length; i++)
			{
				List<MeasuresFile.GnssSession> gnsSes_l2 = _measuresSessions[i];
				if (gnsSes_l2 == null) gnsSes_l2 = new List<MeasuresFile.GnssSession>();

				for (int j = 0; j < gnsSes_l2.Count; j++)
				{
					#region Plan part

					// Plan keys come from LY and LX measures only, each built as name, '\r', then
					// type, with no type part when the type is null.
					NameGroup<string>[] points_l3 = (from m in gnsSes_l2[j].Measures.ToArray()
					                         where m.PointName != null && (m.ObsType.CompareTo("LY") == 0 || m.ObsType.CompareTo("LX") == 0)
					                         select new NameGroup<string>(m.PointType == null ? m.PointName.ToString() + '\r' : m.PointName.ToString() + '\r' + m.PointType.ToString())).ToArray();
					// A session counts once, however many of its measures match.
					points_l3 = (from m in points_l3 where m.Name.CompareTo(point1 + '\r') == 0 select m).ToArray();
					if (points_l3.Length != 0) measGnssPla.Add(gnsSes_l2[j]);

					#endregion Plan part

					#region Height part

					// The height test repeats the plan test with LH measures, so a session can
					// land in both lists.
					points_l3 = (from m in gnsSes_l2[j].Measures.ToArray()
					             where m.PointName != null && m.ObsType.CompareTo("LH") == 0
					             select new NameGroup<string>(m.PointType == null ? m.PointName.ToString() + '\r' : m.PointName.ToString() + '\r' + m.PointType.ToString())).ToArray();
					points_l3 = (from m in points_l3 where m.Name.CompareTo(point1 + '\r') == 0 select m).ToArray();
					if (points_l3.Length != 0) measGnssAlt.Add(gnsSes_l2[j]);

					#endregion Height part
				}
			}

			// Stations are tested by their own name first; null entries in _measuresStations are
			// skipped as empty.
			for (int i = 0; i < _measuresStations.Length; i++)
			{
				List<MeasuresFile.TerrestrialStation> termSte_l2 = _measuresStations[i];
				if (termSte_l2 == null) termSte_l2 = new List<MeasuresFile.TerrestrialStation>();

				for (int j = 0; j < termSte_l2.Count; j++)
				{
					// The station key is built like the measure keys, so only a station whose type
					// part is empty can equal point1 + '\r'.
					if ((termSte_l2[j].PointType == null ? termSte_l2[j].PointName.ToString() + '\r' : termSte_l2[j].PointName.ToString() + '\r' + termSte_l2[j].PointType.ToString()).CompareTo(point1 + '\r') == 0)
					{
						#region Part where point to extract is the current station

						#region Plan part

						// When the station is the point, one plan-code measure with any target is
						// enough; target names are not compared.
						NameGroup<string>[] points_l3 = (from m in termSte_l2[j].Measures.ToArray()
						                         where m.TargetName != null && (m.ObsType.CompareTo("AZ") == 0 || m.ObsType.CompareTo("AP") == 0 || m.ObsType.CompareTo("RI") == 0 || m.ObsType.CompareTo("RA") == 0 || m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DP") == 0 || m.ObsType.CompareTo("DB") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("DY") == 0 || m.ObsType.CompareTo("DX") == 0 || m.ObsType.CompareTo("YY") == 0 || m.ObsType.CompareTo("XX") == 0 || m.ObsType.CompareTo("DE") == 0 || m.ObsType.CompareTo("DN") == 0 || m.ObsType.CompareTo("EE") == 0 || m.ObsType.CompareTo("NN") == 0)
						                         select new NameGroup<string>(m.TargetType == null ? m.TargetName.ToString() + '\r' : m.TargetName.ToString() + '\r' + m.TargetType.ToString())).ToArray();
						if (points_l3.Length != 0) measTerrPla.Add(termSte_l2[j]);

						#endregion Plan part

						#region Height part

						// DS and DW appear in both code sets, so one such measure puts the station
						// in both the plan and height lists.
						points_l3 = (from m in termSte_l2[j].Measures.ToArray()
						             where m.TargetName != null && (m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("HW") == 0 || m.ObsType.CompareTo("ZD") == 0 || m.ObsType.CompareTo("HA") == 0 || m.ObsType.CompareTo("DH") == 0 || m.ObsType.CompareTo("HH") == 0)
						             select new NameGroup<string>(m.TargetType == null ? m.TargetName.ToString() + '\r' : m.TargetName.ToString() + '\r' + m.TargetType.ToString())).ToArray();
						if (points_l3.Length != 0) measTerrAlt.Add(termSte_l2[j]);

						#endregion Height part
					
						#endregion Part where point to extract is the current station
					}
					else
					{
						#region Part where point to extract is measured from the current station

						#region Plan part

						// When the station is another point, it counts only if a plan-code measure
						// targets point1 with an empty type part.
						NameGroup<string>[] points_l3 = (from m in termSte_l2[j].Measures.ToArray()
						                         where m.TargetName != null && (m.ObsType.CompareTo("AZ") == 0 || m.ObsType.CompareTo("AP") == 0 || m.ObsType.CompareTo("RI") == 0 || m.ObsType.CompareTo("RA") == 0 || m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DP") == 0 || m.ObsType.CompareTo("DB") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("DY") == 0 || m.ObsType.CompareTo("DX") == 0 || m.ObsType.CompareTo("YY") == 0 || m.ObsType.CompareTo("XX") == 0 || m.ObsType.CompareTo("DE") == 0 || m.ObsType.CompareTo("DN") == 0 || m.ObsType.CompareTo("EE") == 0 || m.ObsType.CompareTo("NN") == 0)
						                         select new NameGroup<string>(m.TargetType == null ? m.TargetName.ToString() + '\r' : m.TargetName.ToString() + '\r' + m.TargetType.ToString())).ToArray();
						points_l3 = (from m in points_l3 where m.Name.CompareTo(point1 + '\r') == 0 select m).ToArray();
						if (points_l3.Length != 0) measTerrPla.Add(termSte_l2[j]);

						#endregion Plan part

						#region Height part

						points_l3 = (from m in termSte_l2[j].Measures.ToArray()
						             where m.TargetName != null && (m.ObsType.CompareTo("DS") == 0 || m.ObsType.CompareTo("DW") == 0 || m.ObsType.CompareTo("HW") == 0 || m.ObsType.CompareTo("ZD") == 0 || m.ObsType.CompareTo("HA") == 0 || m.ObsType.CompareTo("DH") == 0 || m.ObsType.CompareTo("HH") == 0)
						             select new NameGroup<string>(m.TargetType == null ? m.TargetName.ToString() + '\r' : m.TargetName.ToString() + '\r' + m.TargetType.ToString())).ToArray();
						// The same target match is applied to the height codes.
						points_l3 = (from m in points_l3 where m.Name.CompareTo(point1 + '\r') == 0 select m).ToArray();
						if (points_l3.Length != 0) measTerrAlt.Add(termSte_l2[j]);

						#endregion Height part
					
						#endregion Part where point to extract is measured from the current station
					}
				}
			}

			// Index 0 is true when any GNSS session or station gives a plan observation, index 1
			// when any gives a height observation.
			return new bool[] { (measGnssPla.Count + measTerrPla.Count) > 0, (measGnssAlt.Count + measTerrAlt.Count) > 0 };
		}

		#endregion Methods
	}
}
