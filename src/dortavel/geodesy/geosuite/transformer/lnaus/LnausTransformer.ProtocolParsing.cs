/*
 * Reads the fixed-column text sections of a leveling report into record objects, and builds the
 * HTML table-row openings and error-section rows used to display those records. Each parse method
 * takes a StreamReader positioned inside one section and the caller's current line by ref. It
 * reads lines padded to 124 characters, cuts fields at fixed columns, and stops at a section
 * marker or after a fixed number of lines, leaving the last line read in the ref argument. Any
 * exception is logged together with that line, and the method returns false. Letter error codes
 * are turned into a numeric ErrType: below 100 is an error and 100 or more is a warning. The same
 * step increments static counters that every instance shares, and the row-header builders later
 * choose colours from ErrType.
 */
namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using dortavel.geodesy.geosuite.transformer;

    public partial class LnausTransformer : TransformAdapter, TransformAbstract 
    {
        /// <summary>
        /// Picks the opening tag for a position-measure row from its ErrType. Undefined is tested
        /// first, so it always gets the plain row even if its numeric value is below 100. Codes 0–4
        /// from SetErrorType get the pink error colour, and 100–102 get yellow. The leading newline
        /// puts each row on its own line in the HTML.
        /// </summary>
        private string GetLineHeader(ProtocolPosMeasures record)
        {
            string lineHeader;
            if (record.ErrType == (int)ErrorWarningTypeOfMeasure.Undefined)
            {
                lineHeader = "\n\t<tr>";
            }
            else if (record.ErrType < 100)
            {
                lineHeader = "\n\t<tr bgcolor=#FFE1E1>";
            }
            else
            {
                lineHeader = "\n\t<tr bgcolor=\"yellow\">";
            }
            return lineHeader;
        }

        /// <summary>
        /// Same colour rule as the measure overload, but the row has no leading newline and an
        /// undefined summary row is styled with the "header" class rather than left plain.
        /// </summary>
        private string GetLineHeader(ProtocolPosSum record)
        {
            string lineHeader;
            if (record.ErrType == (int)ErrorWarningTypeOfMeasure.Undefined)
            {
                lineHeader = "\t<tr class=\"header\">";
            }
            else if (record.ErrType < 100)
            {
                lineHeader = "\t<tr bgcolor=#FFE1E1>";
            }
            else
            {
                lineHeader = "\t<tr bgcolor=\"yellow\">";
            }
            return lineHeader;
        }

        /// <summary>
        /// Observation rows have extra cases when ErrType is Undefined. A zero observation comes
        /// first, then an "A" in Are, then membership in the rejected-id list from the adjustment
        /// settings. Only the green and yellow cases emit an id attribute, for example MeasId 42
        /// gives id="MeasId42".
        /// </summary>
        private string GetLineHeader(ProtocolObservations record)
        {
            string lineHeader;
            // Fetched on every call. A null or empty array is handled below by treating the row as
            // not rejected.
            int[] matches = this.LnausSettings.AdjustmentSettings.GetRejectedMeasId();
            if (record.ErrType == (int)ErrorWarningTypeOfMeasure.Undefined)
            {
                // Tested before Are and the rejected list, so a row whose Observation is exactly
                // 0.0 is cyan even if it is also rejected or marked "A".
                if (record.Observation == 0.0)
                {
                    lineHeader = "\n\t<tr bgcolor=\"cyan\">";
                }
                else if (record.Are != null && record.Are.Contains("A"))
                {
                    lineHeader = "\n\t<tr bgcolor=#00FF00 id=\"MeasId" + record.MeasId.ToString() + "\">";
                }
                else if ((matches != null) && (matches.Length != 0) && matches.Contains<int>(record.MeasId))
                {
                    lineHeader = "\n\t<tr bgcolor=\"yellow\" id=\"MeasId" + record.MeasId.ToString() + "\">";
                }
                else
                {
                    lineHeader = "\n\t<tr>";
                }
            }
            else if (record.ErrType < 100)
            {
                lineHeader = "\n\t<tr bgcolor=#FFE1E1>";
            }
            else
            {
                lineHeader = "\n\t<tr bgcolor=\"yellow\">";
            }
            return lineHeader;
        }

        /// <summary>
        /// Builds one complete error-section row of six cells, followed by emptyRecord exactly as
        /// given. Text fields go through HtmlEncode, and the kilometrage uses the caller's
        /// numericFormat. Cells use the "number" class, and the direction cell is right-aligned
        /// with the "warning" class.
        /// </summary>
        private string GetDataLineErrSection(ProtocolErrorSections record, string numericFormat, string emptyRecord)
        {
            return "\t<tr bgcolor=#FFE1E1>\n\t\t<td class=\"number\">" + record.ObjId.ToString() + "</td>\n\t\t<td class=\"number\">" + HtmlEncode(record.StartingPoint) + "</td>\n\t\t<td class=\"number\">" + HtmlEncode(record.EndPoint) + "</td>\n\t\t<td class=\"number\">" + record.Kilometrage.ToString(numericFormat) + "</td>\n\t\t<td class=\"number\">" + HtmlEncode(record.Operator) + "</td>\n\t\t<td align=\"right\" class=\"warning\">" + HtmlEncode(record.Direction.ToString()) + "</td>\n" + emptyRecord;
        }

        /// <summary>
        /// Gives the same six cells as GetDataLineErrSection, but every cell is centred rather than
        /// class-styled. The starting-point cell has a leading space before the encoded text.
        /// </summary>
        private string GetDataLineErrSect(ProtocolErrorSections record, string numericFormat, string emptyRecord)
        {
            return "\t<tr bgcolor=#FFE1E1>\n\t\t<td align=\"center\">" + record.ObjId.ToString() + "</td>\n\t\t<td align=\"center\"> " + HtmlEncode(record.StartingPoint) + "</td>\n\t\t<td align=\"center\">" + HtmlEncode(record.EndPoint) + "</td>\n\t\t<td align=\"center\">" + record.Kilometrage.ToString(numericFormat) + "</td>\n\t\t<td align=\"center\">" + HtmlEncode(record.Operator) + "</td>\n\t\t<td align=\"center\" class=\"warning\">" + HtmlEncode(record.Direction.ToString()) + "</td>\n" + emptyRecord;
        }

        /// <summary>
        /// Reads the two-character error fields at columns 112–113 and 116–117 of a block-1 or
        /// block-3 observation line. The line is padded to 124, so both Substring calls stay in
        /// range. The sign characters then map to ErrType 5 for "+", 6 for "-" and 7 for both, and
        /// the matching ProtocolObservations counter is incremented.
        /// </summary>
        private void SetErrorCode(ref ProtocolObservations obs, string line)
        {
            string errCode1 = line.Substring(112, 2);
            // An all-blank field is normalised to two spaces, so the later Trim tests and the join
            // below treat it the same as any other blank field.
            if (errCode1.Trim().Length == 0)
            {
                errCode1 = "  ";
            }
            string errCode2 = line.Substring(116, 2);
            if (errCode2.Trim().Length == 0)
            {
                errCode2 = "  ";
            }
            // ErrCode is written only when at least one field has text. For example "A " and "  "
            // join to "A    " and trim to "A". When both are blank, ErrCode keeps whatever value
            // it already had.
            if ((errCode1.Trim().Length > 0) || (errCode2.Trim().Length > 0))
            {
                obs.ErrCode = (errCode1 + " " + errCode2).Trim();
            }
            // "+" and "-" are tested anywhere in the joined code. A code holding both signs takes
            // ErrType 7 and increments only the combined counter, not the two single-sign
            // counters.
            if (obs.ErrCode.Contains("+"))
            {
                if (obs.ErrCode.Contains("-"))
                {
                    obs.ErrType = 7;
                    ProtocolObservations.CounterErrorMissingObsPosAndNeg += 1;
                }
                else
                {
                    obs.ErrType = 5;
                    ProtocolObservations.CounterErrorMissingObsPositive += 1;
                }
            }
            else if (obs.ErrCode.Contains("-"))
            {
                obs.ErrType = 6;
                ProtocolObservations.CounterErrorMissingObsNegative += 1;
            }
        }

        /// <summary>
        /// Maps the letters in a record's ErrCode to a numeric ErrType. It branches on the runtime
        /// type T, and for any T other than the three listed types it does nothing. The letters are
        /// read from the component's own ErrCode property. Codes 0–4 are errors and 100–102 are
        /// warnings, which matches the below-100 test in GetLineHeader.
        /// </summary>
        private void SetErrorType<T>(string errCode, T component)
        {
            if (typeof(T) == typeof(ProtocolObservations))
            {
                ProtocolObservations comp = ConvertObject<ProtocolObservations>(component);
                // Each letter is tested independently in the order C, F, L, R, E, T. Every letter
                // found increments its own counter, but ErrType ends up as the last match. For
                // example "CE" gives ErrType 100 and increments both CounterErrorC and
                // CounterWarningE.
                if (comp.ErrCode.Contains("C"))
                {
                    comp.ErrType = 0;
                    ProtocolObservations.CounterErrorC += 1;
                }
                if (comp.ErrCode.Contains("F"))
                {
                    comp.ErrType = 1;
                    ProtocolObservations.CounterErrorF += 1;
                }
                if (comp.ErrCode.Contains("L"))
                {
                    comp.ErrType = 2;
                    ProtocolObservations.CounterErrorL += 1;
                }
                if (comp.ErrCode.Contains("R"))
                {
                    comp.ErrType = 3;
                    ProtocolObservations.CounterErrorR += 1;
                }
                if (comp.ErrCode.Contains("E"))
                {
                    comp.ErrType = 100;
                    ProtocolObservations.CounterWarningE += 1;
                }
                if (comp.ErrCode.Contains("T"))
                {
                    comp.ErrType = 101;
                    ProtocolObservations.CounterWarningT += 1;
                }
                // Z is checked last, so it overrides every earlier letter. A code that begins with
                // "#" makes Z an error (ErrType 4); otherwise Z is a warning (ErrType 102).
                if (!comp.ErrCode.Contains("Z"))
                {
                    return;
                }
                if (comp.ErrCode.StartsWith("#"))
                {
                    comp.ErrType = 4;
                    ProtocolObservations.CounterErrorZ += 1;
                    return;
                }
                comp.ErrType = 102;
                ProtocolObservations.CounterWarningZ += 1;
                return;
            }
            // Uses the same letter rules as for observations, but summary rows increment the
            // static counters on ProtocolPositionings, not those on ProtocolObservations.
            if (typeof(T) == typeof(ProtocolPosSum))
            {
                ProtocolPosSum sum2 = ConvertObject<ProtocolPosSum>(component);
                if (sum2.ErrCode.Contains("C"))
                {
                    sum2.ErrType = 0;
                    ProtocolPositionings.CounterErrorC += 1;
                }
                if (sum2.ErrCode.Contains("F"))
                {
                    sum2.ErrType = 1;
                    ProtocolPositionings.CounterErrorF += 1;
                }
                if (sum2.ErrCode.Contains("L"))
                {
                    sum2.ErrType = 2;
                    ProtocolPositionings.CounterErrorL += 1;
                }
                if (sum2.ErrCode.Contains("R"))
                {
                    sum2.ErrType = 3;
                    ProtocolPositionings.CounterErrorR += 1;
                }
                if (sum2.ErrCode.Contains("E"))
                {
                    sum2.ErrType = 100;
                    ProtocolPositionings.CounterWarningE += 1;
                }
                if (sum2.ErrCode.Contains("T"))
                {
                    sum2.ErrType = 101;
                    ProtocolPositionings.CounterWarningT += 1;
                }
                if (!sum2.ErrCode.Contains("Z"))
                {
                    return;
                }
                if (sum2.ErrCode.StartsWith("#"))
                {
                    sum2.ErrType = 4;
                    ProtocolPositionings.CounterErrorZ += 1;
                    return;
                }
                sum2.ErrType = 102;
                ProtocolPositionings.CounterWarningZ += 1;
                return;
            }
            // Position measures get the same ErrType mapping, but no counters are incremented for
            // them.
            if (typeof(T) == typeof(ProtocolPosMeasures))
            {
                ProtocolPosMeasures measure = ConvertObject<ProtocolPosMeasures>(component);
                if (measure.ErrCode.Contains("C"))
                {
                    measure.ErrType = 0;
                }
                if (measure.ErrCode.Contains("F"))
                {
                    measure.ErrType = 1;
                }
                if (measure.ErrCode.Contains("L"))
                {
                    measure.ErrType = 2;
                }
                if (measure.ErrCode.Contains("R"))
                {
                    measure.ErrType = 3;
                }
                if (measure.ErrCode.Contains("E"))
                {
                    measure.ErrType = 100;
                }
                if (measure.ErrCode.Contains("T"))
                {
                    measure.ErrType = 101;
                }
                if (!measure.ErrCode.Contains("Z"))
                {
                    return;
                }
                if (measure.ErrCode.StartsWith("#"))
                {
                    measure.ErrType = 4;
                }
                else
                {
                    measure.ErrType = 102;
                }
            }
        }

        /// <summary>
        /// Walks the measurement protocol pages until the end marker. A new ProtocolPositionings
        /// starts at each "MESSPROTOKOLLSEITE" header, and the previous one is added to listPos
        /// only when the next header appears. The page still open when the loop ends is added after
        /// the loop. Returns false after logging the first exception. Objects already added stay in
        /// listPos.
        /// </summary>
        private bool ParseMeasInProt(StreamReader sr, ref List<ProtocolPositionings> listPos, ref string line)
        {
            bool errorOccurred = false;
            try
            {
                ProtocolPositionings posObj = null;
                int pageNbr;
                // On the first pass no line is read; the line handed in by the caller is processed
                // as-is. That lets the page-header line that led the caller here open the first
                // page.
                int lineLimiter = 0;

                while (sr.Peek() > -1)
                {
                    if (lineLimiter == 0)
                    {
                        lineLimiter++;
                    }
                    else
                    {
                        // Padding to 124 characters keeps every fixed-column Substring below
                        // inside the string. Without it, a short line would throw and stop the
                        // whole section.
                        line = sr.ReadLine().PadRight(124);
                        if (line.Contains("ENDE DER PROTOKOLL-VERARBEITUNG"))
                        {
                            break;
                        }
                        // A TrimStart call with an empty char array trims whitespace. Frame lines
                        // ("+", "_", "-", "|"), the corrections caption and blank lines are
                        // skipped. This filter applies only to lines read here, not to the first
                        // line passed in.
                        if (line.StartsWith("+") || line.TrimStart(new char[0]).StartsWith("_") || line.TrimStart(new char[0]).StartsWith("-") || line.TrimStart(new char[0]).StartsWith("|") || line.Contains("VERWENDETE KORREKTIONEN:") || (line.Trim().Length == 0))
                        {
                            continue;
                        }
                    }
                    if (line.Contains("MESSPROTOKOLLSEITE"))
                    {
                        if (posObj != null)
                        {
                            listPos.Add(posObj);
                        }
                        // The title is cut from columns 47–94. The page number is the 8 characters
                        // that follow the last "MESSPROTOKOLLSEITE", and int.Parse accepts the
                        // spaces around it.
                        posObj = new ProtocolPositionings
                        {
                            Title = line.Substring(47, 48).Trim(),
                            PageOfProtocol = int.Parse(line.Substring(line.LastIndexOf("MESSPROTOKOLLSEITE") + "MESSPROTOKOLLSEITE".Length, 8))
                        };
                    }
                    else if (line.Contains("STRECKE:"))
                    {
                        // Requires that a page header was seen first, because otherwise posObj is
                        // null and the exception ends the parse with false. The final Replace
                        // removes each pair of spaces, so a run of three spaces becomes one and a
                        // run of four becomes none.
                        posObj.Section = line.Trim().Replace("LN  ", "LN ").Replace("STRECKE:", ", STRECKE:").Replace("VON:", "; VON: ").Replace("NACH:", " -> NACH: ").Replace("  ", string.Empty);
                    }
                    else if (line.Contains("MESSTYP:"))
                    {
                        // Columns 66–67 hold the measurement type. It is compared with the name of
                        // MeasType.T when the level-test section is reached.
                        posObj.MeasureType = line.Substring(66, 2).Trim();
                        posObj.Header = line.Trim().Replace(". ", ".0").Replace("-RICHTUNG:", "RICHTUNG: ").Replace("MESSTYP:", " MESSTYP: ").Replace("LATTEN", " LATTEN").Replace("NR:", "NR: ").Replace("  ", string.Empty);
                    }
                    else if (line.Contains("F.P.(START):"))
                    {
                        posObj.FP_start = line.Trim().Replace(", -NR:", " NR: ").Replace(", -TEMP[o]:", " TEMP[°C]:").Replace("; WETTER:", " WETTER:").Replace("LATTEN", " LATTEN").Replace("BEOB:", "BEOB: ").Replace("KM:", " : KM:").Replace(", ", ",").Replace("  ", string.Empty);
                        // The fields are split on ':'. For a line shaped like "F.P.(START): 12 KM:
                        // 4.5 BEOB: ab", StartPoint is "12" (text before the last "KM" in part 1),
                        // Kilometrage is 4.5 and Operator is "AB". double.Parse uses the current
                        // culture.
                        posObj.StartPoint = line.Split(new char[] { ':' })[1].Substring(0, line.Split(new char[] { ':' })[1].LastIndexOf("KM")).Trim();
                        posObj.Kilometrage = double.Parse(line.Split(new char[] { ':' })[2].TrimStart(new char[0]).Split(new char[] { ' ' })[0]);
                        posObj.Operator = line.Split(new char[] { ':' })[3].TrimStart(new char[0]).Split(new char[] { ' ' })[0].ToUpper();
                    }
                    else if (line.Contains("F.P.(ENDE):"))
                    {
                        posObj.FP_end = line.Trim().Replace(", -NR:", " NR:").Replace(", -TEMP[o]:", " TEMP[°C]:").Replace("; UP(A,B):", " UP(A,B):").Replace("LATTEN", " LATTEN").Replace("KM:", " : KM:").Replace(", ", ",").Replace("ZEIT: ", "ZEIT:").Replace("  ", string.Empty);
                        // The end point is cut the same way as the start point. Setting FP_end
                        // also switches later numeric lines from measure rows to the summary row.
                        posObj.EndPoint = line.Split(new char[] { ':' })[1].Substring(0, line.Split(new char[] { ':' })[1].LastIndexOf("KM")).Trim();
                    }
                    else if (int.TryParse(line.Substring(3, 3), out pageNbr))
                    {
                        // Lines with a number in columns 3–5 are position measures while a start
                        // line has been seen and no end line yet, and summary data after that.
                        // Only columns 3–4 are stored as CounterPos.
                        if (posObj.FP_start != null && posObj.FP_end == null)
                        {
                            // These fields use Parse, so a blank or malformed value in any of them
                            // throws. That aborts the section and returns false.
                            ProtocolPosMeasures metricObj = new ProtocolPosMeasures
                            {
                                CounterPos = int.Parse(line.Substring(3, 2)),
                                ObsType = line.Substring(11, 1),
                                LevelPoleId = int.Parse(line.Substring(17, 2)),
                                ObsH1 = double.Parse(line.Substring(22, 7)),
                                CorrH1 = double.Parse(line.Substring(30, 3)),
                                ObsH2 = double.Parse(line.Substring(34, 7)),
                                CorrH2 = double.Parse(line.Substring(42, 3)),
                                DH = double.Parse(line.Substring(46, 8))
                            };

                            // DH_M, DiffH and DiffDist are optional. A blank field fails TryParse,
                            // and the property keeps its default.
                            double DH_M;
                            if (double.TryParse(line.Substring(55, 10), out DH_M))
                            {
                                metricObj.DH_M = DH_M;
                            }

                            double diffH;
                            if (double.TryParse(line.Substring(66, 9), out diffH))
                            {
                                metricObj.DiffH = diffH;
                            }

                            metricObj.CorrLG = double.Parse(line.Substring(76, 8));
                            metricObj.Dist = double.Parse(line.Substring(85, 9));

                            double diffDist;
                            if (double.TryParse(line.Substring(95, 8), out diffDist))
                            {
                                metricObj.DiffDist = diffDist;
                            }

                            // The error code in columns 104–109 is classified at once, so ErrType
                            // is ready before GetLineHeader renders the row.
                            metricObj.ErrCode = line.Substring(104, 6).Trim();
                            this.SetErrorType<ProtocolPosMeasures>(metricObj.ErrCode, metricObj);
                            posObj.Measures.Add(metricObj);
                        }
                        else
                        {
                            // Every summary line overwrites the single Summary object of the page,
                            // so if a page has several such lines, the last one is kept.
                            posObj.Summary.NumberOfPos = int.Parse(line.Substring(3, 2));
                            posObj.Summary.DH_H1 = double.Parse(line.Substring(9, 9));
                            posObj.Summary.DH_H2 = double.Parse(line.Substring(20, 9));
                            posObj.Summary.Corr = double.Parse(line.Substring(31, 8));
                            posObj.Summary.DH_Corr = double.Parse(line.Substring(40, 9));
                            posObj.Summary.DH_Diff = double.Parse(line.Substring(51, 9));
                            posObj.Summary.DH_Tol = double.Parse(line.Substring(61, 9));
                            posObj.Summary.SumDist = double.Parse(line.Substring(71, 9));
                            posObj.Summary.DiffDist = double.Parse(line.Substring(81, 9));
                            posObj.Summary.ErrCode = line.Substring(104, 6).Trim();
                            this.SetErrorType<ProtocolPosSum>(posObj.Summary.ErrCode, posObj.Summary);
                        }

                    }
                    else if (line.Contains("AUSWERTUNG DER NIVELLIERPROBE"))
                    {
                        // The level-test block is parsed only on pages whose measurement type is
                        // T. On other pages the caption line is ignored.
                        if (posObj.MeasureType == ProtocolPositionings.MeasType.T.ToString())
                        {
                            // Reads up to six further lines directly from the stream. These lines
                            // skip the frame filter and the end-marker test, and the ref line is
                            // updated with each one.
                            for (int n = 0; sr.Peek() > -1 && n < 6; n++)
                            {
                                line = sr.ReadLine().PadRight(124);

                                int instrId;
                                // A two-digit instrument id in columns 18–19 marks a data line.
                                // Later data lines within the six overwrite LevelTestSum.
                                if (int.TryParse(line.Substring(18, 2), out instrId))
                                {
                                    posObj.LevelTestSum.InstrType = line.Substring(0, 17).Trim();
                                    posObj.LevelTestSum.InstrId = int.Parse(line.Substring(18, 2));
                                    int year = int.Parse(line.Substring(22, 4));
                                    int month = int.Parse(line.Substring(27, 2));
                                    int day = int.Parse(line.Substring(30, 2));
                                    int hour = int.Parse(line.Substring(33, 2));
                                    int minute = int.Parse(line.Substring(36, 2));
                                    // The test time is built from year 22–25, month 27–28, day
                                    // 30–31, hour 33–34 and minute 36–37. An out-of-range value
                                    // makes the constructor throw, which ends the parse with
                                    // false.
                                    DateTime time = new DateTime(year, month, day, hour, minute, 0);
                                    posObj.LevelTestSum.DateOfTest = time;
                                    posObj.LevelTestSum.Temp = double.Parse(line.Substring(39, 6));
                                    posObj.LevelTestSum.DH = double.Parse(line.Substring(46, 6));
                                    posObj.LevelTestSum.Diff = double.Parse(line.Substring(53, 7));
                                    posObj.LevelTestSum.Tilt = double.Parse(line.Substring(61, 7));
                                }
                            }
                        }
                    }
                }
                // A page is added only when the next header appears, so the last open page must be
                // added here after the end marker or end of stream.
                if (posObj != null)
                {
                    listPos.Add(posObj);
                }
            }
            catch (Exception exception)
            {
                // The message includes the offending line. Because line is passed by ref, the
                // caller also sees it.
                Output.WriteError(true, exception.Message + "\n   parsed line : " + line, exception.StackTrace);
                errorOccurred = true;
            }
            return !errorOccurred;
        }

        /// <summary>
        /// Reads observation lines until the "STATISTIK (LINIE UND ZWEIGE):" marker, which stays in
        /// the ref line for the caller. Each candidate line becomes one ProtocolObservations with a
        /// BlockId: 0 for a section title, 1 for a point observation row, 2 for a full measurement
        /// row and 3 for a row that has a value at columns 32–40 but no number at columns 10–11.
        /// Returns false after logging the first exception. Entries added before the failure stay
        /// in listObs.
        /// </summary>
        private bool ParseObsInFasc(StreamReader sr, ref List<ProtocolObservations> listObs, ref string line)
        {
            bool errorOccurred = false;
            try
            {
                double height = 0.0;
                double diffHR = 0.0;
                double value = 0.0;
                double obsSum = 0.0;
                int i = 0;
                int measId = 0;
                // Three-character codes that, found at columns 1–3, mark a line as an observation
                // row (block 1).
                string[] cmpValues = new string[] { 
                    "T0V", "T0H", "T1V", "T2V", "T3V", "T3H", "T4V", "T4H", "T5V", "T5H", "H1H", "H1V", "H2V", "H2H", "H3H", "H4V", "H4H", "H5V", "D1V", "D1H", 
                    "D2V", "D2H", "D3V", "D3H"
                 };
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine().PadRight(124);
                    if (line.Contains("STATISTIK (LINIE UND ZWEIGE):"))
                    {
                        break;
                    }
                    // A line is a candidate if any one of these tests holds. The tests are the
                    // code list, a number at 24–27, a trimmed length of 71, a trailing "+" or "-",
                    // or a number at 97–105. Lines starting with "#" or "+" are always excluded.
                    // The TryParse calls here only filter; their out values are set again below.
                    if ((cmpValues.Contains(line.Substring(1, 3)) ||
                        double.TryParse(line.Substring(24, 4), out height) || 
                        (line.TrimEnd(new char[0]).Length == 71) || 
                        line.TrimEnd(new char[0]).EndsWith("+") || line.TrimEnd(new char[0]).EndsWith("-") || 
                        double.TryParse(line.Substring(97, 9), out obsSum)) && 
                        (!line.StartsWith("#") && !line.StartsWith("+")))
                    {
                        ProtocolObservations obs = new ProtocolObservations();
                        // The block tests run in a fixed order and the first match wins. A line
                        // that has both a code and a number at 24–27 is block 1, not 2. If no test
                        // matches, BlockId keeps the value the constructor gave it.
                        if (cmpValues.Contains(line.Substring(1, 3)) || double.TryParse(line.Substring(97, 9), out obsSum))
                        {
                            obs.BlockId = 1;
                        }
                        else if (double.TryParse(line.Substring(24, 4), out height) && 
                            int.TryParse(line.Substring(120, 4), out measId))
                        {
                            obs.BlockId = 2;
                        }
                        else if (double.TryParse(line.Substring(24, 4), out height) && 
                            (line.TrimEnd(new char[0]).Length == 28))
                        {
                            obs.BlockId = 0;
                        }
                        else if (double.TryParse(line.Substring(32, 9), out diffHR) && 
                            !int.TryParse(line.Substring(10, 2), out i))
                        {
                            obs.BlockId = 3;
                        }

                        int blockId = obs.BlockId;
                        if (blockId == 0)
                        {
                            // Block 0 is a title line. The section name is in columns 1–23, and
                            // the kilometrage in 24–27 is known to parse because of the test
                            // above.
                            obs.TitleSection = line.Substring(1, 23).Trim();
                            obs.Kilometrage = double.Parse(line.Substring(24, 4));
                        }
                        else if (blockId == 1) // obs
                        {
                            // All four numeric fields are optional. value is reused, so each
                            // property is assigned only when its own field parses, and unparsed
                            // properties keep their defaults.
                            obs.Point = line.Substring(1, 8).TrimEnd(new char[0]);

                            if (double.TryParse(line.Substring(72, 6), out value))
                            {
                                obs.Sum = value;
                            }

                            if (double.TryParse(line.Substring(79, 10), out value))
                            {
                                obs.Observation = value;
                            }

                            if (double.TryParse(line.Substring(91, 5), out value))
                            {
                                obs.AltitudeCorr = value;
                            }

                            if (double.TryParse(line.Substring(97, 9), out value))
                            {
                                obs.AltitudeAdj = value;
                            }

                            // Looks back at no more than the last two entries. With five entries,
                            // j is 4 and then 3, and the loop stops at j = 2 because 5 - 2 > 2.
                            // The look-back also stops at a block-2 entry or at the first block-1
                            // entry found.
                            for (int j = listObs.Count - 1; j >= 0; j--)
                            {
                                if ((listObs.Count - j) > 2 || listObs[j].BlockId == 2)
                                    break;
                                if (listObs[j].BlockId == 1)
                                {
                                    // A row whose sum, observation and altitude correction are all
                                    // below -9000, and which repeats the point of the previous
                                    // block-1 row, is marked Ignore. It is still added to the
                                    // list.
                                    if (!obs.Ignore && (obs.Sum < -9000.0) && (obs.Observation < -9000.0) && 
                                        (obs.AltitudeCorr < -9000.0) && (obs.Point == listObs[j].Point))
                                    {
                                        obs.Ignore = true;
                                    }
                                    break;
                                }
                            }

                            // The Fixed marker is stored only when columns 106–110 contain "*".
                            if (line.Substring(106, 5).Contains("*"))
                            {
                                obs.Fixed = line.Substring(106, 5).Trim();
                            }

                            this.SetErrorCode(ref obs, line);
                        }
                        else if (blockId == 2)
                        {
                            // Block 2 holds date, operator, instrument, kilometrage and position
                            // count. Most fields use Parse, so a blank integer column throws and
                            // ends the section with false.
                            obs.Day = line.Substring(10, 3).Trim();
                            obs.Month = line.Substring(13, 2).Trim();
                            obs.Operator = line.Substring(16, 3).Trim().ToUpper();
                            obs.InstrId = int.Parse(line.Substring(20, 2));
                            obs.Kilometrage = double.Parse(line.Substring(24, 4));
                            obs.PosN = int.Parse(line.Substring(29, 2));

                            // diffHR is reused for MeasH and MeasR. Each property is set only if
                            // its own column parses.
                            if (double.TryParse(line.Substring(32, 9), out diffHR))
                            {
                                obs.MeasH = diffHR;
                            }

                            if (double.TryParse(line.Substring(41, 9), out diffHR))
                            {
                                obs.MeasR = diffHR;
                            }

                            obs.Sk = int.Parse(line.Substring(52, 2));
                            obs.V = int.Parse(line.Substring(55, 3));
                            obs.Sinkr = line.Substring(59, 4).Trim();
                            obs.Are = line.Substring(64, 2).Trim();
                            obs.Dist = int.Parse(line.Substring(68, 4));
                            // The page is read at columns 107 to 109 and the MeasId at 121 to 123.
                            // The error code at 125 lies past the 124-character padding, so the
                            // line is padded further before it is read.
                            obs.Page = int.Parse(line.Substring(107, 3));
                            obs.MeasId = int.Parse(line.Substring(121, 3));
                            obs.ErrCode = line.PadRight(131).Substring(125, 6).Trim();
                            this.SetErrorType<ProtocolObservations>(obs.ErrCode, obs);
                        }
                        else if (blockId == 3)
                        {
                            // Block 3 shares the column layout of block 2 from column 29 onward
                            // and adds Up and Asph. Its error code comes from the sign fields via
                            // SetErrorCode, not from column 125.
                            obs.PosN = int.Parse(line.Substring(29, 2));
                            if (double.TryParse(line.Substring(32, 9), out diffHR))
                            {
                                obs.MeasH = diffHR;
                            }
                            obs.Up = int.Parse(line.Substring(43, 2));
                            obs.Asph = int.Parse(line.Substring(47, 2));
                            obs.Sk = int.Parse(line.Substring(52, 2));
                            obs.V = int.Parse(line.Substring(55, 3));
                            obs.Sinkr = line.Substring(59, 4).Trim();
                            obs.Dist = int.Parse(line.Substring(68, 4));
                            this.SetErrorCode(ref obs, line);
                        }

                        // Entries are added only when BlockId is non-negative, and that includes
                        // all four assigned blocks.
                        if (obs.BlockId >= 0)
                        {
                            listObs.Add(obs);
                        }        
                    }
                }
            }
            catch (Exception exception)
            {
                Output.WriteError(true, exception.Message + "\n   parsed line : " + line, exception.StackTrace);
                errorOccurred = true;
            }
            return !errorOccurred;
        }


        /// <summary>
        /// Fills statisticObj from the next 12 non-blank lines that do not start with "+". The
        /// count of accepted lines picks the field, so the parse depends on the exact order of
        /// lines in the report. If the stream ends early, the remaining fields are left unchanged
        /// and the method still returns true.
        /// </summary>
        private bool ParseStatisticInFasc(StreamReader sr, ref ProtocolStatistic statisticObj, ref string line)
        {
            bool errorOccurred = false;
            int lineLimiter = 0;
            try
            {
                // lineLimiter counts accepted lines, not lines read. Frame and blank lines are
                // read and discarded without using up one of the 12 slots.
                while ((sr.Peek() > -1) && (lineLimiter < 12))
                {
                    line = sr.ReadLine().PadRight(124);
                    if ((line.Trim().Length != 0) && !(line.Substring(0, 1) == "+"))
                    {
                        lineLimiter++;
                        switch (lineLimiter)
                        {
                            case 1:
                                // The first four lines share one layout, with a count in columns
                                // 58–61 and a value in 69–78.
                                statisticObj.SumUncorr_count = int.Parse(line.Substring(58, 4));
                                statisticObj.SumUncorr_value = double.Parse(line.Substring(69, 10));
                                break;

                            case 2:
                                statisticObj.SumCorr_count = int.Parse(line.Substring(58, 4));
                                statisticObj.SumCorr_value = double.Parse(line.Substring(69, 10));
                                break;

                            case 3:
                                statisticObj.SumCorrWithAsph_count = int.Parse(line.Substring(58, 4));
                                statisticObj.SumCorrWithAsph_value = double.Parse(line.Substring(69, 10));
                                break;

                            case 4:
                                statisticObj.SumCorrWithoutAsph_count = int.Parse(line.Substring(58, 4));
                                statisticObj.SumCorrWithoutAsph_value = double.Parse(line.Substring(69, 10));
                                break;

                            case 5:
                                // Dots are removed before int.Parse, so a grouped count such as
                                // "1.234" is read as 1234.
                                statisticObj.CountUP = int.Parse(line.Substring(57, 6).Replace(".", ""));
                                statisticObj.CountAsph = int.Parse(line.Substring(64, 6).Replace(".", ""));
                                break;

                            case 6:
                                // Both a-priori values sit next to each other on the same line, at
                                // columns 55–60 and 61–66.
                                statisticObj.MF_aPriori_UP = double.Parse(line.Substring(55, 6));
                                statisticObj.MF_aPriori_Asph = double.Parse(line.Substring(61, 6));
                                break;

                            case 7:
                                statisticObj.MF_aPost_UP = double.Parse(line.Substring(55, 6));
                                break;

                            case 8:
                                // The accepted count, rejected count and outlier percentage all
                                // come from one line, at columns 25–31, 61–66 and 87–91.
                                statisticObj.CountAcceptedObs = int.Parse(line.Substring(25, 7));
                                statisticObj.CountRejectedObs = int.Parse(line.Substring(61, 6));
                                statisticObj.OutlierPercentage = double.Parse(line.Substring(87, 5));
                                break;

                            case 9:
                                statisticObj.CountUnknownDH = int.Parse(line.Substring(25, 7));
                                break;

                            case 10:
                                // The variance field is parsed as an integer from columns 25–31. A
                                // decimal value there would throw and end the section with false.
                                statisticObj.Variance = int.Parse(line.Substring(25, 7));
                                break;

                            case 11:
                                statisticObj.SumPVV = double.Parse(line.Substring(23, 9));
                                break;

                            case 12:
                                statisticObj.MF_aPost = double.Parse(line.Substring(23, 9));
                                break;

                            default:
                                lineLimiter++;
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Output.WriteError(true, exception.Message + "\n   parsed line : " + line, exception.StackTrace);
                errorOccurred = true;
            }
            return !errorOccurred;
        }

        /// <summary>
        /// Uses the same counted-line scheme as the statistic parse, but with 8 lines. Each
        /// accepted line fills one field from the 13-character column range 44–56. The method
        /// returns false only when a parse throws; a stream that ends early leaves the remaining
        /// fields unchanged.
        /// </summary>
        private bool ParseErrorAnalysisInFasc(StreamReader sr, ref ProtocolErrorAnalysis errAnalysisObj, ref string line)
        {
            bool failed = false;
            int lineLimiter = 0;
            try
            {
                while ((sr.Peek() > -1) && (lineLimiter < 8))
                {
                    line = sr.ReadLine().PadRight(124);
                    if ((line.Trim().Length != 0) && !(line.Substring(0, 1) == "+"))
                    {
                        lineLimiter++;
                        switch (lineLimiter)
                        {
                            case 1:
                                errAnalysisObj.CountLevelingSections = int.Parse(line.Substring(44, 13));
                                break;

                            case 2:
                                errAnalysisObj.SumMeasH = double.Parse(line.Substring(44, 13));
                                break;

                            case 3:
                                errAnalysisObj.SumMeasR = double.Parse(line.Substring(44, 13));
                                break;

                            case 4:
                                errAnalysisObj.SumMeasM = double.Parse(line.Substring(44, 13));
                                break;

                            case 5:
                                errAnalysisObj.SumDiff = double.Parse(line.Substring(44, 13));
                                break;

                            case 6:
                                errAnalysisObj.SumDist = double.Parse(line.Substring(44, 13));
                                break;

                            case 7:
                                errAnalysisObj.SumQ = double.Parse(line.Substring(44, 13));
                                break;

                            case 8:
                                errAnalysisObj.MF_aPost_1KM = double.Parse(line.Substring(44, 13));
                                break;

                            default:
                                lineLimiter++;
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Output.WriteError(true, exception.Message + "\n   parsed line : " + line, exception.StackTrace);
                failed = true;
            }
            return !failed;
        }

        /// <summary>
        /// Faulty-section lines hold up to two entries side by side. The left entry has its
        /// kilometrage at column 37 and the right entry at column 82. Each entry that is present
        /// is taken, the left one first.
        /// </summary>
        private bool ParseErrSectInFasc(StreamReader sr, ref List<ProtocolErrorSections> listErr, ref string line)
        {
            bool errorOccurred = false;
            try
            {
                double kilometrage = 0.0;
                // Reads until "ENDE DER FASZIKEL-BERECHNUNG", which stays in the ref line. Any
                // line without a number at 37–40 or 82–85 is skipped.
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine().PadRight(124);
                    if (line.Contains("ENDE DER FASZIKEL-BERECHNUNG"))
                    {
                        break;
                    }
                    
                    if (double.TryParse(line.Substring(37, 4), out kilometrage) || double.TryParse(line.Substring(82, 4), out kilometrage))
                    {
                        ProtocolErrorSections item = new ProtocolErrorSections();
                        // The left entry is tested first, so a line holding both entries starts in
                        // case 0. This TryParse also leaves the left kilometrage in the shared
                        // variable.
                        if (double.TryParse(line.Substring(37, 4), out kilometrage))
                        {                          
                            item.BlockId = 0;                          
                        }
                        else if (double.TryParse(line.Substring(82, 4), out kilometrage))
                        {
                            item.BlockId = 1;
                        }

                        switch (item.BlockId)
                        {
                            case 0:
                                item.ObjId = int.Parse(line.Substring(4, 3));
                                item.StartingPoint = line.Substring(11, 8).Trim();
                                item.EndPoint = line.Substring(24, 8).Trim();
                                // The left kilometrage must be stored before the next TryParse,
                                // because that call overwrites the shared variable with the right
                                // entry's value.
                                item.Kilometrage = kilometrage;
                                item.Operator = line.Substring(43, 3).Trim().ToUpper();
                                item.Direction = line.Substring(49, 1)[0];
                                // a right entry beside it is taken too
                                if (!double.TryParse(line.Substring(82, 4), out kilometrage))
                                {
                                    break;
                                }
                                listErr.Add(item);
                                item = new ProtocolErrorSections();
                                item.BlockId = 1;
                                goto case 1;

                            case 1:
                                // The right entry mirrors the left one, shifted by 46 columns for
                                // the id, points, operator and direction and by 45 for the
                                // kilometrage. Direction is the single character at column 94.
                                item.ObjId = int.Parse(line.Substring(50, 3));
                                item.StartingPoint = line.Substring(57, 8).Trim();
                                item.EndPoint = line.Substring(70, 8).Trim();
                                item.Kilometrage = kilometrage;
                                item.Operator = line.Substring(88, 3).Trim().ToUpper();
                                item.Direction = line.Substring(94, 1)[0];
                                break;
                        }
                       
                        // This adds either the only entry on the line or the right entry of a
                        // pair, so a two-entry line gives exactly two list items, left before
                        // right.
                        if (item.BlockId >= 0)
                        {
                            listErr.Add(item);                        
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Output.WriteError(true, exception.Message + "\n   parsed line : " + line, exception.StackTrace);
                errorOccurred = true;
            }
            return !errorOccurred;
        }

        private static bool _debug = true;

        private partial class ProtocolObservations
        {
            private bool _ignore;
            private string _titleSection;
            private string _point;
            private string _fixed;
            private string _day;
            private string _month;
            private string _operator;
            private int _instrId;
            private double _kilometrage;
            private int _posN;
            private int _up;
            private int _asph;
            private int _sk;
            private int _v;
            private string _sinkr;
            private string _are;
            private int _dist;
            private int _page;
            private int _measId;
            /// <summary>
            /// These static counters are shared by every ProtocolObservations instance.
            /// SetErrorCode and SetErrorType only ever increment them, so the totals keep growing
            /// across parses unless something assigns them through the setters.
            /// </summary>
            private static int _counterErrorC;
            private static int _counterErrorF;
            private static int _counterErrorL;
            private static int _counterErrorR;
            private static int _counterErrorZ;
            private static int _counterWarningE;
            private static int _counterWarningT;
            private static int _counterWarningZ;
            private static int _counterMissingObsPositive;
            private static int _counterMissingObsNegative;
            private static int _counterMissingObsPosAndNeg;

            internal static int CounterErrorC
            {
                get
                {
                    return _counterErrorC;
                }
                set
                {
                    _counterErrorC = value;
                }
            }

            internal static int CounterErrorF
            {
                get
                {
                    return _counterErrorF;
                }
                set
                {
                    _counterErrorF = value;
                }
            }

            internal static int CounterErrorL
            {
                get
                {
                    return _counterErrorL;
                }
                set
                {
                    _counterErrorL = value;
                }
            }

            internal static int CounterErrorR
            {
                get
                {
                    return _counterErrorR;
                }
                set
                {
                    _counterErrorR = value;
                }
            }

            internal static int CounterErrorZ
            {
                get
                {
                    return _counterErrorZ;
                }
                set
                {
                    _counterErrorZ = value;
                }
            }

            /// <summary>
            /// The three missing-observation counters are incremented by SetErrorCode from the "+"
            /// and "-" sign fields. The letter counters are incremented by SetErrorType.
            /// </summary>
            internal static int CounterErrorMissingObsPositive
            {
                get
                {
                    return _counterMissingObsPositive;
                }
                set
                {
                    _counterMissingObsPositive = value;
                }
            }

            internal static int CounterErrorMissingObsNegative
            {
                get
                {
                    return _counterMissingObsNegative;
                }
                set
                {
                    _counterMissingObsNegative = value;
                }
            }

            internal static int CounterErrorMissingObsPosAndNeg
            {
                get
                {
                    return _counterMissingObsPosAndNeg;
                }
                set
                {
                    _counterMissingObsPosAndNeg = value;
                }
            }

            internal static int CounterWarningE
            {
                get
                {
                    return _counterWarningE;
                }
                set
                {
                    _counterWarningE = value;
                }
            }

            internal static int CounterWarningT
            {
                get
                {
                    return _counterWarningT;
                }
                set
                {
                    _counterWarningT = value;
                }
            }

            internal static int CounterWarningZ
            {
                get
                {
                    return _counterWarningZ;
                }
                set
                {
                    _counterWarningZ = value;
                }
            }

            /// <summary>
            /// Set by ParseObsInFasc: 0 is a title line, 1 a point observation, 2 a full
            /// measurement row and 3 the shorter row read at columns 29–79. The add step keeps only
            /// non-negative values.
            /// </summary>
            internal int BlockId
            {
                get
                {
                    return this._blockId;
                }
                set
                {
                    this._blockId = value;
                }
            }

            /// <summary>
            /// True when the row repeats the previous block-1 point with sum, observation and
            /// altitude correction all below -9000.
            /// </summary>
            internal bool Ignore
            {
                get
                {
                    return this._ignore;
                }
                set
                {
                    this._ignore = value;
                }
            }

            internal string TitleSection
            {
                get
                {
                    return this._titleSection;
                }
                set
                {
                    this._titleSection = value;
                }
            }

            internal string Point
            {
                get
                {
                    return this._point;
                }
                set
                {
                    this._point = value;
                }
            }

            internal double Sum
            {
                get
                {
                    return this._sum;
                }
                set
                {
                    this._sum = value;
                }
            }

            internal double Observation
            {
                get
                {
                    return this._observation;
                }
                set
                {
                    this._observation = value;
                }
            }

            internal double AltitudeCorr
            {
                get
                {
                    return this._altitudeCorr;
                }
                set
                {
                    this._altitudeCorr = value;
                }
            }

            internal double AltitudeAdj
            {
                get
                {
                    return this._altitudeAdj;
                }
                set
                {
                    this._altitudeAdj = value;
                }
            }

            /// <summary>
            /// Holds the trimmed text of columns 106–110 when it contains "*"; otherwise it is left
            /// unset.
            /// </summary>
            internal string Fixed
            {
                get
                {
                    return this._fixed;
                }
                set
                {
                    this._fixed = value;
                }
            }

            /// <summary>
            /// Day and Month hold the trimmed raw text of columns 10–12 and 13–14 of a block-2
            /// line; neither is parsed as a number.
            /// </summary>
            internal string Day
            {
                get
                {
                    return this._day;
                }
                set
                {
                    this._day = value;
                }
            }

            internal string Month
            {
                get
                {
                    return this._month;
                }
                set
                {
                    this._month = value;
                }
            }

            /// <summary>
            /// Block-2 lines store the operator from columns 16–18, trimmed and upper-cased.
            /// </summary>
            internal string Operator
            {
                get
                {
                    return this._operator;
                }
                set
                {
                    this._operator = value;
                }
            }
        }
    }
}
