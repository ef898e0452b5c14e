/*
 * Converts two plain-text results of a levelling-line calculation, the measurement protocol and
 * the fascicle, into HTML reports. Each writer opens the text file for reading and creates the
 * HTML file. It writes the shared page header, then reads line by line. On recognised marker lines
 * it writes fixed HTML blocks or passes the reader to a parser, which consumes the following lines
 * and returns, by reference, the line it stopped on. Parsed records and the static error counters
 * of the record classes fill the tables, and a closing marker line ends the page. Any exception is
 * logged, becomes one error message and makes the writer return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public partial class LnausTransformer : TransformAdapter, TransformAbstract
    {
        //------------------------------------------------------------------//
        private bool WriteMeasProtocolFileHtml(string protFile, string protFileHtml, out Transformer.TransformerWarningEventArgs[] errors, MainForm form)
        {
            // Only the catch block below adds to this list, so it holds either nothing or the
            // single file-save error; it leaves the method through the errors out parameter.
            List<Transformer.TransformerWarningEventArgs> warnings = new List<Transformer.TransformerWarningEventArgs>();

            // The streams are declared outside the try so the finally block can close whichever
            // ones were opened before a failure. A null stream here means its constructor never
            // ran.
            FileStream filePro = null;
            FileStream fileHtml = null;
            StreamReader swPro = null;
            StreamWriter swHtml = null;
            // Only the catch block sets this flag; the method returns its negation.
            bool errOccured = false;
            // Makes sure that only the first line containing MESSPROTOKOLLSEITE starts the
            // measurement tables. Later page lines with the same word skip that block and reach
            // only the end-marker check.
            bool handledProtPos = false;
            // Local alias for the settings; the title branch may write CalcDescription through it.
            LnausSettings data = this.LnausSettings;

            try
            {
                // Lese-Strom (Protokoll-File)
                filePro = new FileStream(protFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                swPro = new StreamReader(filePro, Encoding.Default);

                // Schreib-Strom (Html-File)
                fileHtml = new FileStream(protFileHtml, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                swHtml = new StreamWriter(fileHtml);

                string html = null;
                // The header must come first: it writes the doctype, the head with the inline
                // style sheet, and the opening body tag that all later blocks rely on.
                this.WriteHeaderToHTML(swHtml, form);

                // Peek returns -1 at the end of the stream. The parse method called inside the
                // loop reads from the same reader, so the loop continues after whatever lines that
                // parser consumed.
                while (swPro.Peek() > -1)
                {
                    // PadRight pads lines shorter than 124 characters with spaces and leaves
                    // longer lines unchanged. This variable may later be replaced by the parser
                    // through its ref argument.
                    string line = swPro.ReadLine().PadRight(124);
                    // The branches are exclusive, and a line is handled by the first marker it
                    // contains. The two calibration branches below also require CorrLevelPoleType
                    // or CorrInstrType to be above 0. When that value is 0, the marker line falls
                    // through to the final branch, where neither inner check matches and nothing
                    // is written for it.
                    if (line.Contains("LINIENAUSWERTUNG:"))
                    {   // Titelzeile im PRO-File gefunden!
                        // Order matters for the page layout: the title block first, then the file
                        // list, then the configuration, all written when the title line is met.
                        this.WriteTitleToHTML(line, swHtml, form);
                        this.WriteFilesToHTML(swHtml, form);
                        this.WriteConfigurationToHTML(swHtml, form);
                        // The description is copied from the title line only when it is null,
                        // empty or whitespace. For example, "   " trims to length 0 and is
                        // replaced, while any earlier non-blank description is kept.
                        if (data.CalcDescription == null || data.CalcDescription.Trim().Length == 0) { data.CalcDescription = line.TrimEnd(); }
                    }
                    else if (line.Contains("VERWENDETE MIREN-EICHWERTE:") && data.AdjustmentSettings.CorrLevelPoleType > 0)
                    {   // Die Lattenmeter-Eichwerte im PRO-File gefunden!
                        // Table "Verwendete Mirkenkorrektur ..."
                        this.WriteCalibrationLevelPolesToHTML(swHtml, form);
                    }
                    else if (line.Contains("VERWENDETE INSTRUMENTEN-EICHWERTE:") && data.AdjustmentSettings.CorrInstrType > 0)
                    {   // Die Instrument-Tilt im PRO-File gefunden!
                        // Table "Verwendete Instrumentenkorrektur ..."
                        this.WriteLevelTestsToHTML(swHtml, form);
                    }
                    else
                    {
                        // The marker alone is not enough: handledProtPos must still be false. It
                        // is set before parsing, so even a failed parse blocks a second attempt.
                        if (line.Contains("MESSPROTOKOLLSEITE") && !handledProtPos)
                        {   // Messprotokoll-Positionen im PRO-File gefunden!
                            // Table "Messdaten ..."
                            handledProtPos = true;
                            // Filled by ParseMeasInProt; each entry is one protocol section with
                            // its measures and summary.
                            List<ProtocolPositionings> listProtPos = new List<ProtocolPositionings>();
                            // The tables are written only when parsing succeeds and returns at
                            // least one entry. Either way, line now holds the line the parser left
                            // behind, and the end-marker check further down tests that line.
                            if (this.ParseMeasInProt(swPro, ref listProtPos, ref line) && listProtPos.Count > 0)
                            {   // Messprotokoll-Positionen verarbeiten
                                // Selects the entries that carry level-test results. If there are
                                // none, the whole "Nivellierproben" block, including its div, is
                                // left out.
                                List<ProtocolPositionings> listProtPosNivTests = ProtocolPositionings.GetLevelTests(listProtPos);
                                if (listProtPosNivTests.Count > 0)
                                {   // Write Table "Auswertung der Nivellierproben"
                                    // The block opens a div with class nobreak and a title
                                    // paragraph; it is written right away, before the table string
                                    // is built.
                                    html = "<div id=\"block_levelTests\" class=\"nobreak\">\n" + "<p id=\"levelTests\" class=\"title2\">" +
                                          HtmlEncode("Auswertung der Nivellierproben") + "</p>\n";
                                    swHtml.Write(html);

                                    // The header has nine named columns followed by an unnamed
                                    // tenth one, matching the cells each row below adds.
                                    html = "<table class=\"sortierbar\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
                                         "<thead>\n\t<tr>\n" +
                                         "\t\t<th width=\"15%\" align=\"left\">" + HtmlEncode("Instrument Typ") + "</th>\n" +
                                         "\t\t<th width=\"10%\" align=\"center\">" + HtmlEncode("Instr. Nr.") + "</th>\n" +
                                         "\t\t<th width=\"15%\" align=\"center\">" + HtmlEncode("Datum, Zeit") + "</th>\n" +
                                         "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("Beob.") + "</th>\n" +
                                         "\t\t<th width=\"12%\" align=\"center\">" + HtmlEncode("Temp. [" + "°" + "C" + "]") + "</th>\n" +
                                         "\t\t<th width=\"9%\" align=\"center\">" + HtmlEncode("DH [mm]") + "</th>\n" +
                                         "\t\t<th width=\"10%\" align=\"center\">" + HtmlEncode("DR-DV [m]") + "</th>\n" +
                                         "\t\t<th width=\"12%\" align=\"center\">" + HtmlEncode("Schiefe [ppm]") + "</th>\n" +
                                         "\t\t<th width=\"12%\" align=\"center\">" + HtmlEncode("Fehler Code") + "</th>\n" +
                                         "\t\t<th></th>\n\t</tr>\n</thead>";

                                    // The rows are appended to the same string as the header, and
                                    // the whole table is written in one call after the loop.
                                    html += _initTableBody;
                                    foreach (ProtocolPositionings pProt in listProtPosNivTests)
                                    {
                                        // A row is highlighted yellow when the absolute tilt
                                        // reaches the instrument's tilt limit; otherwise
                                        // GetLineHeader picks the row style from the summary. For
                                        // example, with a limit of 20, a tilt of -25.3 gives 25.3
                                        // >= 20 and a yellow row, while 19.9 uses the summary's
                                        // header.
                                        if (Math.Abs(pProt.LevelTestSum.Tilt) >= LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument.GetLimitOfTilt())
                                        { html += "\t<tr bgcolor=\"yellow\">"; }
                                        else { html += GetLineHeader(pProt.Summary); }

                                        // Only Operator is HTML-encoded here; the instrument type
                                        // and the numbers are inserted as they are. The date is
                                        // formatted as day.month.year hour:minute. Temperature
                                        // gets one decimal, DH and Diff get two.
                                        html += "\n\t\t<td align=\"left\">" + pProt.LevelTestSum.InstrType + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.LevelTestSum.InstrId.ToString() + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.LevelTestSum.DateOfTest.ToString("dd.MM.yyyy HH:mm") + "</td>\n" +
                                                "\t\t<td align=\"center\">" + HtmlEncode(pProt.Operator) + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.LevelTestSum.Temp.ToString(_numericFormat1Digit) + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.LevelTestSum.DH.ToString(_numericFormat2Digits) + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.LevelTestSum.Diff.ToString(_numericFormat2Digits) + "</td>\n";

                                        // This uses the same comparison as the row colour, so a
                                        // yellow row always has its bold tilt cell marked with the
                                        // warning class, and a plain row never does.
                                        if (Math.Abs(pProt.LevelTestSum.Tilt) >= LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument.GetLimitOfTilt())
                                        { html += "\t\t<td align=\"center\" class=\"warning\"><b>" + pProt.LevelTestSum.Tilt.ToString(_numericFormat2Digits) + "</b></td>\n"; }
                                        else { html += "\t\t<td align=\"center\"><b>" + pProt.LevelTestSum.Tilt.ToString(_numericFormat2Digits) + "</b></td>\n"; }

                                        // The error-code cell always carries the warning class,
                                        // even when the code is empty.
                                        html += "\t\t<td align=\"center\" class=\"warning\">" + HtmlEncode(pProt.Summary.ErrCode) + "</td>\n";
                                        html += _emptyRecord;
                                    }
                                    html += _endTableBody;
                                    html += _endTable;

                                    // The level-test table is written as one string once all rows
                                    // are built.
                                    swHtml.Write(html);
                                }

                                // Write Table "Nivellierte Streckenabschnitte (Linie und Zweige)"
                                List<ProtocolPositionings> listProtPosNivPoles = ProtocolPositionings.GetLevelSections(listProtPos);
                                // GetLevelSections selects the sections that are listed with their
                                // measurements. With none, the block and its div are skipped
                                // entirely.
                                if (listProtPosNivPoles.Count > 0)
                                {
                                    html = "<div id=\"block_levelingSections\" class=\"nobreak\">\n" + "<p id=\"levelingSections\" class=\"title2\">" +
                                          HtmlEncode("Nivellierte Streckenabschnitte (Linie und Zweige)") + "</p>\n";
                                    swHtml.Write(html);

                                    // Each section produces three pieces written in turn: an info
                                    // block, the measurement table, and a one-row summary table.
                                    for (int i = 0; i < listProtPosNivPoles.Count; i++)
                                    {
                                        // The grey title row gets the id "ProtId" plus the
                                        // protocol page number. The "Seite" links in the
                                        // special-setup table further down point at this id.
                                        ProtocolPositionings pProt = listProtPosNivPoles[i];

                                        // Abschnitt Info
                                        html = "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
                                              "\t<tr bgcolor=\"gray\" id=\"ProtId" + pProt.PageOfProtocol.ToString() + "\">\n" +
                                              "\t\t<td width=\"40%\"><b>" + HtmlEncode(pProt.Title) + "</b></td>\n" +
                                              "\t</tr>\n</table><br />\n";
                                        // Section, Header, FP_start and FP_end each fill one
                                        // encoded row in a second list table, which is closed with
                                        // a break after the last row.
                                        html += "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
                                              "\t<tr>\n\t\t<td width=\"40%\"><b>" + HtmlEncode(pProt.Section) + "</b></td>\n" +
                                              "\t</tr>\n";
                                        html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(pProt.Header) + "</td>\n" + "\t</tr>\n";
                                        html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(pProt.FP_start) + "</td>\n" + "\t</tr>\n";
                                        html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(pProt.FP_end) + "</td>\n" + "\t</tr>\n</table><br />\n";
                                        // The info block is flushed before the measurement table
                                        // is assembled in a fresh string.
                                        swHtml.Write(html);

                                        // Abschnitt Messdaten
                                        // Abschnitt Kopf
                                        html = "<table class=\"sortierbar\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n<thead>\n" +
                                              "\t<tr>\n" +
                                              "\t\t<th width=\"7%\" align=\"center\">" + HtmlEncode("Stat.") + "<br />Nr.</th>\n" +
                                              "\t\t<th width=\"4%\" align=\"center\">" + HtmlEncode("Messtyp") + "<br />" + "&nbsp;" + "</th>\n" +
                                              "\t\t<th width=\"7%\" align=\"center\">" + HtmlEncode("Latten") + "<br />Nr.</th>\n" +
                                              "\t\t<th width=\"4%\" align=\"center\">" + HtmlEncode("Abl. 1") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                              "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Korr. 1") + "<br /><font style=\"font-weight: normal;\">[mm/100]</font></th>\n" +
                                              "\t\t<th width=\"4%\" align=\"center\">" + HtmlEncode("Abl. 2") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                              "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Korr. 2") + "<br /><font style=\"font-weight: normal;\">[mm/100]</font></th>\n" +
                                              "\t\t<th width=\"3%\" align=\"center\">" + HtmlEncode("DH") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                              "\t\t<th width=\"7%\" align=\"center\">" + HtmlEncode("DH Mittel") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                              "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("DH Diff.") + "<br /><font style=\"font-weight: normal;\">[mm/100]</font></th>\n" +
                                              "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Korr. L/G") + "<br /><font style=\"font-weight: normal;\">[mm/100]</font></th>\n" +
                                              "\t\t<th width=\"3%\" align=\"center\">" + HtmlEncode("Dist.") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                              "\t\t<th width=\"4%\" align=\"center\">" + HtmlEncode("D-Diff.") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                              "\t\t<th width=\"4%\" align=\"center\">" + HtmlEncode("Fehler") + "<br />Code</th>\n" +
                                              "\t</tr>\n</thead>";

                                        // Abschnitt Positionings
                                        html += _initTableBody.Replace(">\n", ">");
                                        // The header just built has 14 columns. The body opener
                                        // has its tag-ending newlines removed because every row
                                        // added below begins with its own newline.
                                        foreach (ProtocolPosMeasures pMeasure in pProt.Measures)
                                        {
                                            // GetLineHeader opens the row, and its styling depends
                                            // on the individual measurement.
                                            html += GetLineHeader(pMeasure);
                                            // These are the first eight of 14 cells. Readings and
                                            // DH use three decimals and corrections none. Neither
                                            // ObsType nor the numbers are encoded.
                                            html += "\n\t\t<td align=\"center\">" + pMeasure.CounterPos.ToString() + "</td>\n" +
                                                    "\t\t<td align=\"center\">" + pMeasure.ObsType + "</td>\n" +
                                                    "\t\t<td align=\"center\">" + pMeasure.LevelPoleId.ToString() + "</td>\n" +
                                                    "\t\t<td align=\"center\">" + pMeasure.ObsH1.ToString(_numericFormat3Digits) + "</td>\n" +
                                                    "\t\t<td align=\"center\">" + pMeasure.CorrH1.ToString(_numericFormat0Digit) + "</td>\n" +
                                                    "\t\t<td align=\"center\">" + pMeasure.ObsH2.ToString(_numericFormat3Digits) + "</td>\n" +
                                                    "\t\t<td align=\"center\">" + pMeasure.CorrH2.ToString(_numericFormat0Digit) + "</td>\n" +
                                                    "\t\t<td align=\"center\">" + pMeasure.DH.ToString(_numericFormat3Digits) + "</td>";
                                            // DH_M, DiffH and DiffDist are shown only for
                                            // observations whose type string equals ObsType.R.
                                            // Every other type gets an empty cell instead, so each
                                            // row still has 8 + 2 + 2 + 1 + 1 = 14 cells, matching
                                            // the header.
                                            if (pMeasure.ObsType == ProtocolPositionings.ObsType.R.ToString())
                                            { html += "\n\t\t<td align=\"center\">" + pMeasure.DH_M.ToString(_numericFormat3Digits) + "</td>"; }
                                            else { html += "\n\t\t<td colspan=\"1\"></td>"; }
                                            // Same rule as above for the height-difference column:
                                            // a value only for type R, otherwise an empty
                                            // placeholder cell.
                                            if (pMeasure.ObsType == ProtocolPositionings.ObsType.R.ToString())
                                            { html += "\n\t\t<td align=\"center\">" + pMeasure.DiffH.ToString(_numericFormat0Digit) + "</td>"; }
                                            else { html += "\n\t\t<td colspan=\"1\"></td>"; }
                                            html += "\n\t\t<td align=\"center\">" + pMeasure.CorrLG.ToString(_numericFormat0Digit) + "</td>";
                                            html += "\n\t\t<td align=\"center\">" + pMeasure.Dist.ToString(_numericFormat1Digit) + "</td>";
                                            // Same rule for the distance difference, which is
                                            // formatted with one decimal when present.
                                            if (pMeasure.ObsType == ProtocolPositionings.ObsType.R.ToString())
                                            { html += "\n\t\t<td align=\"center\">" + pMeasure.DiffDist.ToString(_numericFormat1Digit) + "</td>"; }
                                            else { html += "\n\t\t<td colspan=\"1\"></td>"; }
                                            // The closing tr is written here explicitly. This
                                            // differs from the level-test rows, which never add
                                            // one themselves.
                                            html += "\n\t\t<td align=\"center\" class=\"warning\">" + HtmlEncode(pMeasure.ErrCode) + "</td>\n\t</tr>";
                                        }
                                        // The tbody is closed with a literal string; the table
                                        // itself is closed by _endTableInBlock.
                                        html += "\n</tbody>\n";

                                        // Abschnitt Summenzeile
                                        html += _endTableInBlock;
                                        // The measurement table of this section is written before
                                        // its summary is built.
                                        swHtml.Write(html);

                                        // The summary header has ten columns and is followed by
                                        // exactly one data row taken from pProt.Summary.
                                        html = "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n<thead>\n" +
                                             "\t<tr>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("Anz. Stat.") + "<br />" + "&nbsp;" + "</th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("DH 1") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("DH 2") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("Korr.") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("DH-Korr.") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("DH-Diff.") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("DH-Tol.") + "<br /><font style=\"font-weight: normal;\">[cm]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("Summe-D") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("Diff.-D") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                             "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("Fehler Code") + "<br />" + "&nbsp;" + "</th>\n" +
                                             "\t</tr>\n</thead>";

                                        html += _initTableBody;
                                        // The summary row's styling comes from the summary object
                                        // itself.
                                        html += GetLineHeader(pProt.Summary);
                                        html += "\n\t\t<td align=\"center\">" + pProt.Summary.NumberOfPos.ToString() + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.Summary.DH_H1.ToString(_numericFormat3Digits) + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.Summary.DH_H2.ToString(_numericFormat3Digits) + "</td>";
                                        // The correction cell is plain when the absolute value is
                                        // below 1 and carries the warning class otherwise. For
                                        // example, 0.4 is plain, while -1.0 is marked because 1.0
                                        // is not below 1.
                                        if (Math.Abs(pProt.Summary.Corr) < 1) { html += "\n\t\t<td align=\"center\">" + pProt.Summary.Corr.ToString(_numericFormat3Digits) + "</td>"; }
                                        else { html += "\n\t\t<td align=\"center\" class=\"warning\">" + pProt.Summary.Corr.ToString(_numericFormat3Digits) + "</td>"; }
                                        // The corrected height difference is the only bold value
                                        // in the summary row. Distances use one decimal, heights
                                        // three.
                                        html += "\n\t\t<td align=\"center\"><b>" + pProt.Summary.DH_Corr.ToString(_numericFormat3Digits) + "</b></td>" +
                                              "\n\t\t<td align=\"center\">" + pProt.Summary.DH_Diff.ToString(_numericFormat3Digits) + "</td>" +
                                              "\n\t\t<td align=\"center\">" + pProt.Summary.DH_Tol.ToString(_numericFormat3Digits) + "</td>" +
                                              "\n\t\t<td align=\"center\">" + pProt.Summary.SumDist.ToString(_numericFormat1Digit) + "</td>" +
                                              "\n\t\t<td align=\"center\">" + pProt.Summary.DiffDist.ToString(_numericFormat1Digit) + "</td>";
                                        html += "\n\t\t<td align=\"center\" class=\"warning\">" + HtmlEncode(pProt.Summary.ErrCode) + "</td>\n\t</tr>";
                                        html += "\n</tbody>\n";

                                        // Abschnitt Endzeile
                                        html += _endTableInBlock;
                                        swHtml.Write(html);
                                    }
                                    // Closes the levelling-sections div once, after the last
                                    // section has been written.
                                    html = "</div>\n";
                                    swHtml.Write(html);
                                }

                                // Write Table "Warnungen, Fehler und Hinweise"
                                if (ProtocolPositionings.CounterErrorC > 0 || ProtocolPositionings.CounterErrorF > 0 ||
                                    ProtocolPositionings.CounterErrorL > 0 || ProtocolPositionings.CounterErrorR > 0 ||
                                    ProtocolPositionings.CounterErrorZ > 0 || ProtocolPositionings.CounterWarningE > 0 ||
                                    ProtocolPositionings.CounterWarningT > 0 || ProtocolPositionings.CounterWarningZ > 0)
                                {
                                    // The eight counters are static fields on ProtocolPositionings
                                    // that are filled during parsing. The warnings block is
                                    // written only when at least one of them is positive.
                                    this.WriteWarningsHeaderToHTML(swHtml, form);

                                    // Each positive counter adds one row with its code, a type
                                    // label, the count and a description. The errors (C, F, L, R,
                                    // Z) come first with a pink background, and the warnings (E,
                                    // T, Z) follow in yellow.
                                    html = String.Empty;
                                    if (ProtocolPositionings.CounterErrorC > 0)
                                    {
                                        html += "\n\t<tr bgcolor=#FFE1E1>\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("# C #") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Error") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterErrorC.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("LATTENTEMPERATUR AUSSERHALB " +
                                              "ANNAHMEBEREICH") + "</td>\n" + "\t</tr>";
                                    }
                                    // Code F counts gross errors, meaning a station or
                                    // whole-section DH difference above twice the tolerance. The
                                    // lighter case is counted by warning T.
                                    if (ProtocolPositionings.CounterErrorF > 0)
                                    {
                                        html += "\n\t<tr bgcolor=#FFE1E1>\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("# F #") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Error") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterErrorF.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("GROBER FEHLER: DIFFERENZ DER DH " +
                                              "EINER STATION ODER DH DES GANZEN ABSCHNITTS > 2 * TOLERANZ") + "</td>\n" +
                                              "\t</tr>";
                                    }
                                    if (ProtocolPositionings.CounterErrorL > 0)
                                    {
                                        html += "\n\t<tr bgcolor=#FFE1E1>\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("# L #") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Error") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterErrorL.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("FALSCHE LATTENNUMMER (BEI START, " +
                                              "ENDE ODER STATION) ODER FALSCHER AUFSTELLCODE BEI INVERSER ABLESUNG") + "</td>\n" +
                                              "\t</tr>";
                                    }
                                    if (ProtocolPositionings.CounterErrorR > 0)
                                    {
                                        html += "\n\t<tr bgcolor=#FFE1E1>\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("# R #") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Error") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterErrorR.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("FALSCHE RECORD-REIHENFOLGE IN " +
                                              "BEOB.-FILE") + "</td>\n" + "\t</tr>";
                                    }
                                    // The error "# Z #" and the warning "* Z *" share a letter but
                                    // count different things: more than one sighting in the end
                                    // zone of the staff, versus a single such sighting.
                                    if (ProtocolPositionings.CounterErrorZ > 0)
                                    {
                                        html += "\n\t<tr bgcolor=#FFE1E1>\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("# Z #") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Error") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterErrorZ.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("ANZ. ZIELUNGEN IM LATTEN-ENDBEREICH > 1") +
                                              "</td>\n" + "\t</tr>";
                                    }
                                    // Warning rows use the label "Warn" and a yellow background,
                                    // unlike the error rows above.
                                    if (ProtocolPositionings.CounterWarningE > 0)
                                    {
                                        html += "\n\t<tr bgcolor=\"yellow\">\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("* E *") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Warn") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterWarningE.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("MIRENEICHWERT FEHLT FUER DIE " +
                                              "BETR. LATTENNUMMER") + "</td>\n" + "\t</tr>";
                                    }
                                    if (ProtocolPositionings.CounterWarningT > 0)
                                    {
                                        html += "\n\t<tr bgcolor=\"yellow\">\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("* T *") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Warn") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterWarningT.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("MESS-TOLERANZ: DIFFERENZ DER DH " +
                                              "EINER STATION ODER DH DES GANZEN ABSCHNITTS AUSSERHALB TOLERANZWERT") + "</td>\n" +
                                              "\t</tr>";
                                    }
                                    if (ProtocolPositionings.CounterWarningZ > 0)
                                    {
                                        html += "\n\t<tr bgcolor=\"yellow\">\n\t\t<td align=\"center\" class=\"warning\">" +
                                              HtmlEncode("* Z *") + "</td>\n" + "\t\t<td align=\"center\">" + HtmlEncode("Warn") +
                                              "</td>\n" + "\t\t<td align=\"center\">" + ProtocolPositionings.CounterWarningZ.ToString() +
                                              "</td>\n" + "\t\t<td align=\"left\">" + HtmlEncode("ZIELUNG IM LATTEN-ENDBEREICH " +
                                              "(OBEN/UNTEN)") + "</td>\n" + "\t</tr>";
                                    }

                                    // This string closes the tbody, the table and the div that
                                    // WriteWarningsHeaderToHTML is expected to have left open.
                                    html += "\n</tbody>\n</table><br />\n</div>\n";
                                    // Right after the table is written, the static counters are
                                    // reset so a later calculation starts from zero. The reset
                                    // sits inside this branch, which runs only when some counter
                                    // was positive.
                                    swHtml.Write(html);

                                    // fuer die neue Berechnung die counters muessen neu intilaisiert werden.
                                    ProtocolPositionings.InitCounter();
                                }

                                // Write Table "Streckenabschnitte mit spez. Lattenaufstellung"
                                List<ProtocolPositionings> listProtPosCorLevelSection = ProtocolPositionings.GetLevelSectionsWithCorr(listProtPos);
                                // Lists the sections with a special staff setup together with
                                // their correction. If none exist, no block is written.
                                if (listProtPosCorLevelSection.Count > 0)
                                {
                                    html = "<div id=\"block_corrLevelingSections\" class=\"nobreak\">\n" + "<p id=\"corrLevelingSections\" class=\"title2\">" +
                                          HtmlEncode("Streckenabschnitte mit spez. Lattenaufstellung") + "</p>\n";
                                    swHtml.Write(html);

                                    // The header has six named columns and an empty seventh one;
                                    // each row below also ends with an empty cell to match.
                                    html = "<table class=\"sortierbar\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
                                          "<thead>\n\t<tr>\n" +
                                          "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Von") + "</th>\n" +
                                          "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Nach") + "</th>\n" +
                                          "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("KM") + "</th>\n" +
                                          "\t\t<th width=\"5%\" align=\"center\">" + HtmlEncode("Beob.") + "</th>\n" +
                                          "\t\t<th width=\"12%\" align=\"center\">" + HtmlEncode("Korr. [cm]") + "</th>\n" +
                                          "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Seite") + "</th>\n" +
                                          "\t\t<th></th>\n\t</tr>\n</thead>";

                                    html += _initTableBody;
                                    // Start and end points and the operator are encoded. The
                                    // correction is shown bold with three decimals. The page
                                    // number becomes a link to the "ProtId" row of the same page
                                    // in the levelling-sections block.
                                    foreach (ProtocolPositionings pProt in listProtPosCorLevelSection)
                                    {
                                        html += "\t<tr>\n" +
                                                "\t\t<td align=\"center\">" + HtmlEncode(pProt.StartPoint) + "</td>\n" +
                                                "\t\t<td align=\"center\">" + HtmlEncode(pProt.EndPoint) + "</td>\n" +
                                                "\t\t<td align=\"center\">" + pProt.Kilometrage.ToString(_numericFormat1Digit) + "</td>\n" +
                                                "\t\t<td align=\"center\">" + HtmlEncode(pProt.Operator) + "</td>\n" +
                                                "\t\t<td align=\"center\"><b>" + pProt.Summary.Corr.ToString(_numericFormat3Digits) + "</b></td>\n" +
                                                "\t\t<td align=\"center\"><a href=\"#ProtId" + pProt.PageOfProtocol.ToString() + "\">" +
                                                pProt.PageOfProtocol.ToString() + "</a></td>\n" +
                                                "\t\t<td></td>\n\t</tr>\n";
                                    }
                                    // The body and table are closed with the shared fragments, and
                                    // the table is written in one call.
                                    html += _endTableBody;
                                    html += _endTable;

                                    swHtml.Write(html);
                                }
                            }
                        }
                        // This check sits inside the final branch, so it runs for ordinary lines
                        // and also for the line a measurement parse left behind. A line caught by
                        // one of the three marker branches above is never tested here.
                        if (line.Contains("ENDE DER PROTOKOLL-VERARBEITUNG"))
                        {
                            // Closes the body and html tags opened by the header. If the end line
                            // never appears, the file ends without them.
                            html = "</body>\n</html>";
                            swHtml.Write(html);
                        }
                    }
                }
            }
            catch (Exception exec)
            {
                // The exception text and stack trace go to the program's error output before the
                // user-facing message is built.
                Output.WriteError(true, exec.Message, exec.StackTrace);
                // The user sees one error-level calculation problem: the translated save-error
                // text, with {FILE} replaced by the HTML path rather than the source path.
                warnings.Add(new Transformer.TransformerWarningEventArgs(this, null, MessageType.CalculationProblem, MessageImportance.Error,
                                                             MainWindowBase.TranslateTextUI(form, "main_msgFileSaveError").Replace(
                                                             "{FILE}", protFileHtml), -1));
                // Any exception in reading, parsing or writing ends the whole conversion; nothing
                // after the failing line is processed.
                errOccured = true;
            }
            finally
            {
                // The finally block closes the streams in every case. Closing the writer flushes
                // its buffer, so HTML written before a failure stays on disk. Closing a FileStream
                // that its reader or writer has already closed has no further effect.
                if (swPro != null) swPro.Close();
                if (filePro != null) filePro.Close();
                if (swHtml != null) swHtml.Close();
                if (fileHtml != null) fileHtml.Close();
            }
            // The out parameter is assigned after the finally block, so a successful run returns
            // an empty array, not null.
            errors = warnings.ToArray();
            // The return value is true unless the catch block ran.
            return !errOccured;
        }

        //------------------------------------------------------------------//
        private bool WriteFascicleFileHtml(string fascFile, string fascFileHtml, out Transformer.TransformerWarningEventArgs[] errors, MainForm form)
        {
            // As in the protocol writer, the only entry this list can receive is the save error
            // from the catch block.
            List<Transformer.TransformerWarningEventArgs> warnings = new List<Transformer.TransformerWarningEventArgs>();

            FileStream fileFas = null;
            FileStream fileHtml = null;
            StreamReader srFas = null;
            StreamWriter swHtml = null;
            // The method's result is the negation of this flag, which only the catch block sets.
            bool errOccured = false;

            try
            {
                // Lese-Strom (Faszikel-File)
                fileFas = new FileStream(fascFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // The fascicle is decoded with Encoding.Default, just like the protocol file.
                srFas = new StreamReader(fileFas, Encoding.Default);

                // Schreib-Strom (Html-File)
                fileHtml = new FileStream(fascFileHtml, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                swHtml = new StreamWriter(fileHtml);

                string html = null;
                // The header, with its style sheet, script reference and opening body tag, comes
                // before any fascicle content.
                this.WriteHeaderToHTML(swHtml, form);

                // The parsers called below read from srFas too, so each loop pass continues after
                // the lines they consumed.
                while (srFas.Peek() > -1)
                {
                    // Short lines are padded to 124 characters; the parsers may later replace this
                    // value through their ref argument.
                    string line = srFas.ReadLine().PadRight(124);
                    // The title line starts a chain that uses consecutive lines: title, file list
                    // and configuration, then the observations table with its warnings, then
                    // optionally the statistics.
                    if (line.Contains("LINIENAUSWERTUNG:"))
                    {   // Titelzeile im FAS-File gefunden: die Beobachtungen folgen bis zur Statistik
                        this.WriteTitleToHTML(line, swHtml, form);
                        this.WriteFilesToHTML(swHtml, form);
                        this.WriteConfigurationToHTML(swHtml, form);

                        // Table "Beobachtungen und ausgeglichene Hoehen"
                        List<ProtocolObservations> listObs = new List<ProtocolObservations>();
                        // The static observation counters are zeroed before parsing, so the
                        // warnings table further down counts only this fascicle's observations.
                        ProtocolObservations.InitCounter();
                        // The parser consumes the observation lines and leaves in line the line it
                        // stopped on. The table is built only on success with at least one record.
                        if (this.ParseObsInFasc(srFas, ref listObs, ref line) && listObs.Count > 0)
                        {
                            // The observations block opens a div without the nobreak class, since
                            // this table can span many pages.
                            html = "<div id=\"block_observations\">\n" + "<p id=\"observations\" class=\"title2\">" +
                                 HtmlEncode("Beobachtungen und ausgeglichene Höhen") + "</p>\n";
                            // The header has 19 columns; every row type below fills exactly 19.
                            html += "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n<thead>\n" +
                                  "\t<tr>\n" +
                                  "\t\t<th align=\"left\">" + HtmlEncode("Punkt") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Datum") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Beob.") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Instr.") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("KM") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Stat.") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("DH Hin") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("DH Rück") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("V") + "<br /><font style=\"font-weight: normal;\">[mm/100]</font></th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Sinkr.") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Ausr.") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Dist.") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Seite") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Mess-Nr.") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("KM-Summe") + "</th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("DH Mittel") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Korr.") + "<br /><font style=\"font-weight: normal;\">[mm]</font></th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Höhe") + "<br /><font style=\"font-weight: normal;\">[m]</font></th>\n" +
                                  "\t\t<th align=\"center\">" + HtmlEncode("Fehler") + "<br />Code</th>\n" +
                                  "\t</tr>\n</thead>";
                            // The newlines after the body opener's tags are removed because each
                            // row begins with its own newline.
                            html += _initTableBody.Replace(">\n", ">");
                            foreach (ProtocolObservations obs in listObs)
                            {
                                // A point repeated without values only marks the start of the next section.
                                if (obs.Ignore)
                                {
                                    continue;
                                }
                                // A section title becomes one grey row that spans all 19 columns.
                                // It then skips the row styling and error-code cell used by the
                                // data rows.
                                if (obs.BlockId == (int)ProtocolObservations.BlockType.TitleSection)
                                {
                                    html += "\n\t<tr bgcolor=\"gray\">\n\t\t<td colspan=\"19\"><b>" + HtmlEncode(obs.TitleSection) + "</b>, KM " +
                                          obs.Kilometrage.ToString(_numericFormat1Digit) + "</td>\n\t</tr>";
                                    continue;
                                }
                                // GetLineHeader opens the row for both start/end points and
                                // measures, with styling taken from the observation.
                                html += GetLineHeader(obs);
                                // Start or end point row: one point cell, 13 empty columns, four
                                // value cells and the error code make 1 + 13 + 4 + 1 = 19. Values
                                // the fascicle left empty come back as blank cells through
                                // GetValueInFasc.
                                if (obs.BlockId == (int)ProtocolObservations.BlockType.StartEndPoint)
                                {
                                    html += "\n\t\t<td align=\"left\"><b>" + HtmlEncode(obs.Point) + "</b> " + HtmlEncode(obs.Fixed) + "</td>" +
                                          "\n\t\t<td colspan=\"13\"></td>" +
                                          "\n\t\t<td align=\"center\">" + GetValueInFasc(obs.Sum, _numericFormat3Digits) + "</td>" +
                                          "\n\t\t<td align=\"center\">" + GetValueInFasc(obs.Observation, _numericFormat5Digits) + "</td>" +
                                          "\n\t\t<td align=\"center\">" + GetValueInFasc(obs.AltitudeCorr, _numericFormat1Digit) + "</td>" +
                                          "\n\t\t<td align=\"center\"><b>" + GetValueInFasc(obs.AltitudeAdj, _numericFormat4Digits) + "</b></td>";
                                }
                                else
                                {
                                    // Measures of a section (BlockId 2 with date, 3 without).
                                    html += "\n\t\t<td></td>";
                                    // Only the Measure block type carries date, operator,
                                    // instrument and kilometrage. The other measure rows get one
                                    // four-column empty cell in their place.
                                    if (obs.BlockId == (int)ProtocolObservations.BlockType.Measure)
                                    {
                                        html += "\n\t\t<td align=\"center\">" + HtmlEncode(obs.Day + "." + obs.Month) + "</td>" +
                                              "\n\t\t<td align=\"center\">" + HtmlEncode(obs.Operator) + "</td>" +
                                              "\n\t\t<td align=\"center\">" + obs.InstrId.ToString() + "</td>" +
                                              "\n\t\t<td align=\"center\">" + obs.Kilometrage.ToString(_numericFormat1Digit) + "</td>";
                                    }
                                    else
                                    {
                                        // This placeholder spans the same four columns that a
                                        // dated measure fills with separate cells.
                                        html += "\n\t\t<td colspan=\"4\"></td>";
                                    }
                                    // Seven cells follow. The height differences go through
                                    // GetValueInFasc and use five decimals, while V and Dist are
                                    // written with the default ToString.
                                    html += "\n\t\t<td align=\"center\">" + obs.PosN.ToString() + "</td>" +
                                          "\n\t\t<td align=\"center\">" + GetValueInFasc(obs.MeasH, _numericFormat5Digits) + "</td>" +
                                          "\n\t\t<td align=\"center\">" + GetValueInFasc(obs.MeasR, _numericFormat5Digits) + "</td>" +
                                          "\n\t\t<td align=\"center\">" + obs.V.ToString() + "</td>" +
                                          "\n\t\t<td align=\"center\">" + HtmlEncode(obs.Sinkr) + "</td>" +
                                          "\n\t\t<td align=\"center\">" + HtmlEncode(obs.Are) + "</td>" +
                                          "\n\t\t<td align=\"center\">" + obs.Dist.ToString() + "</td>";
                                    // Page and measure number also exist only for the Measure
                                    // type; other measures get a two-column gap.
                                    if (obs.BlockId == (int)ProtocolObservations.BlockType.Measure)
                                    {
                                        html += "\n\t\t<td align=\"center\">" + obs.Page.ToString() + "</td>" +
                                              "\n\t\t<td align=\"center\">" + obs.MeasId.ToString() + "</td>";
                                    }
                                    else
                                    {
                                        html += "\n\t\t<td colspan=\"2\"></td>";
                                    }
                                    // The last four data columns stay empty for measures, giving 1
                                    // + 4 + 7 + 2 + 4 + 1 = 19 cells with the error code.
                                    html += "\n\t\t<td colspan=\"4\"></td>";
                                }
                                // Every row that was not skipped ends with the error code in a
                                // warning-class cell and its closing tr.
                                html += "\n\t\t<td align=\"center\" class=\"warning\">" + HtmlEncode(obs.ErrCode) + "</td>\n\t</tr>";
                            }
                            html += "\n</tbody>\n";
                            html += _endTable;
                            // The observations table is written before the warnings string is
                            // assembled.
                            swHtml.Write(html);

                            // Write Table "Warnungen, Fehler und Hinweise"
                            html = GetWarningLineFasc("# C #", ProtocolObservations.CounterErrorC, "LATTENTEMPERATUR AUSSERHALB ANNAHMEBEREICH") +
                                 GetWarningLineFasc("# F #", ProtocolObservations.CounterErrorF, "GROBER FEHLER: DIFFERENZ DER DH EINER STATION ODER DH DES GANZEN ABSCHNITTS > 2 * TOLERANZ") +
                                 GetWarningLineFasc("# L #", ProtocolObservations.CounterErrorL, "FALSCHE LATTENNUMMER (BEI START, ENDE ODER STATION) ODER FALSCHER AUFSTELLCODE BEI INVERSER ABLESUNG") +
                                 GetWarningLineFasc("# R #", ProtocolObservations.CounterErrorR, "FALSCHE RECORD-REIHENFOLGE IN BEOB.-FILE") +
                                 GetWarningLineFasc("# Z #", ProtocolObservations.CounterErrorZ, "ANZ. ZIELUNGEN IM LATTEN-ENDBEREICH > 1") +
                                 GetWarningLineFasc("+", ProtocolObservations.CounterErrorMissingObsPositive, "BEOBACHTUNG NUR HIN") +
                                 GetWarningLineFasc("-", ProtocolObservations.CounterErrorMissingObsNegative, "BEOBACHTUNG NUR RUECK") +
                                 GetWarningLineFasc("+ -", ProtocolObservations.CounterErrorMissingObsPosAndNeg, "HIN- UND RUECKBEOBACHTUNG AUSSERHALB TOLERANZ") +
                                 GetWarningLineFasc("* E *", ProtocolObservations.CounterWarningE, "MIRENEICHWERT FEHLT FUER DIE BETR. LATTENNUMMER") +
                                 GetWarningLineFasc("* T *", ProtocolObservations.CounterWarningT, "MESS-TOLERANZ: DIFFERENZ DER DH EINER STATION ODER DH DES GANZEN ABSCHNITTS AUSSERHALB TOLERANZWERT") +
                                 GetWarningLineFasc("* Z *", ProtocolObservations.CounterWarningZ, "ZIELUNG IM LATTEN-ENDBEREICH (OBEN/UNTEN)");
                            // Each GetWarningLineFasc call returns an empty string for a zero
                            // count. So when all eleven counters are zero, the string is empty,
                            // and neither the header nor the table is written.
                            if (html.Length > 0)
                            {
                                this.WriteWarningsHeaderToHTML(swHtml, form);
                                // The string closes the tbody, table and div that follow the
                                // warnings header.
                                swHtml.Write(html + "\n</tbody>\n</table><br />\n</div>\n");
                            }
                        }

                        // Write Table "Statistik (Linie und Zweige)"
                        ProtocolStatistic statistic = new ProtocolStatistic();
                        // The short-circuit means the statistics parser runs only when the current
                        // line, which is the one the observation parser stopped on, holds the
                        // statistics marker. This check runs even when observation parsing failed.
                        if (line.Contains("STATISTIK (LINIE UND ZWEIGE):") && this.ParseStatisticInFasc(srFas, ref statistic, ref line))
                        {
                            // The statistics table opens with the shared _initTable fragment right
                            // after the block title.
                            html = "<div id=\"block_statistic\" class=\"nobreak\">\n" + "<p id=\"statistic\" class=\"title2\">" +
                                 HtmlEncode("Statistik (Linie und Zweige)") + "</p>\n" + _initTable;
                            // Each statistics row shows a label, then a count, then a value with
                            // five decimals in the second and third columns.
                            html += GetStatisticLineFasc("Summe DH unkorrigiert (Anzahl, Wert [m])", statistic.SumUncorr_count.ToString(), statistic.SumUncorr_value.ToString(_numericFormat5Digits));
                            html += GetStatisticLineFasc("Summe DH korrigiert (Anzahl, Wert [m])", statistic.SumCorr_count.ToString(), statistic.SumCorr_value.ToString(_numericFormat5Digits));
                            html += GetStatisticLineFasc("Summe DH korrigiert mit Asphalt (Anzahl, Wert [m])", statistic.SumCorrWithAsph_count.ToString(), statistic.SumCorrWithAsph_value.ToString(_numericFormat5Digits));
                            html += GetStatisticLineFasc("Summe DH korrigiert ohne Asphalt (Anzahl, Wert [m])", statistic.SumCorrWithoutAsph_count.ToString(), statistic.SumCorrWithoutAsph_value.ToString(_numericFormat5Digits));
                            html += GetStatisticLineFasc("Anzahl Umstellpunkte (UP, Asphalt-UP)", statistic.CountUP.ToString(), statistic.CountAsph.ToString());
                            html += GetStatisticLineFasc("Mittlerer Fehler a priori (UP, Asphalt-UP) [mm]", statistic.MF_aPriori_UP.ToString(_numericFormat2Digits), statistic.MF_aPriori_Asph.ToString(_numericFormat2Digits));
                            // An empty second value leaves the third column empty for statistics
                            // that have only one figure.
                            html += GetStatisticLineFasc("Mittlerer Fehler a posteriori (UP) [mm]", statistic.MF_aPost_UP.ToString(_numericFormat2Digits), "");
                            html += GetStatisticLineFasc("Beobachtungen (angenommen, verworfen)", statistic.CountAcceptedObs.ToString(), statistic.CountRejectedObs.ToString());
                            html += GetStatisticLineFasc("Ausreisser [%]", statistic.OutlierPercentage.ToString(_numericFormat1Digit), "");
                            html += GetStatisticLineFasc("Anzahl unbekannte Höhen", statistic.CountUnknownDH.ToString(), "");
                            // Variance is written with the default ToString, without a fixed
                            // decimal count.
                            html += GetStatisticLineFasc("Überbestimmung", statistic.Variance.ToString(), "");
                            html += GetStatisticLineFasc("Summe PVV", statistic.SumPVV.ToString(_numericFormat3Digits), "");
                            html += GetStatisticLineFasc("Mittlerer Fehler a posteriori [mm]", statistic.MF_aPost.ToString(_numericFormat3Digits), "");
                            // The statistics table is closed and written as one string.
                            html += _endTable;
                            swHtml.Write(html);
                        }
                    }
                    else if (line.Contains("FEHLERANALYSE"))
                    {   // Table "Fehleranalyse aus Hin- und Rueckmessung"
                        // This branch is reached only for lines without the title marker, because
                        // the chain tests that marker first.
                        ProtocolErrorAnalysis errAnalysis = new ProtocolErrorAnalysis();
                        // Rows are written only if the error-analysis parser succeeds. Either way
                        // it may move line forward for the end check below.
                        if (this.ParseErrorAnalysisInFasc(srFas, ref errAnalysis, ref line))
                        {
                            html = "<div id=\"block_errorAnalysis\" class=\"nobreak\">\n" + "<p id=\"errorAnalysis\" class=\"title2\">" +
                                 HtmlEncode("Fehleranalyse aus Hin- und Rückmessung") + "</p>\n" + _initTable;
                            // Every row here has a single value; sums of height differences use
                            // five decimals, differences two, and distances three.
                            html += GetStatisticLineFasc("Anzahl Nivellementsabschnitte", errAnalysis.CountLevelingSections.ToString(), "");
                            html += GetStatisticLineFasc("Summe DH Hin [m]", errAnalysis.SumMeasH.ToString(_numericFormat5Digits), "");
                            html += GetStatisticLineFasc("Summe DH Rück [m]", errAnalysis.SumMeasR.ToString(_numericFormat5Digits), "");
                            html += GetStatisticLineFasc("Summe DH Mittel [m]", errAnalysis.SumMeasM.ToString(_numericFormat5Digits), "");
                            html += GetStatisticLineFasc("Summe Differenzen Hin-Rück [mm]", errAnalysis.SumDiff.ToString(_numericFormat2Digits), "");
                            html += GetStatisticLineFasc("Summe Distanzen [km]", errAnalysis.SumDist.ToString(_numericFormat3Digits), "");
                            html += GetStatisticLineFasc("Summe [dd/R] [mm²/km]", errAnalysis.SumQ.ToString(_numericFormat3Digits), "");
                            html += GetStatisticLineFasc("Mittlerer Fehler a posteriori für 1 km [mm]", errAnalysis.MF_aPost_1KM.ToString(_numericFormat3Digits), "");
                            html += _endTable;
                            swHtml.Write(html);
                        }
                    }
                    else if (line.Contains("FEHLERHAFTE ABSCHNITTE"))
                    {   // Tables "Fehlerhafte Abschnitte" of the line and of the branches
                        // Erroneous sections are parsed once and then split into line and branch
                        // groups.
                        List<ProtocolErrorSections> listErr = new List<ProtocolErrorSections>();
                        if (this.ParseErrSectInFasc(srFas, ref listErr, ref line) && listErr.Count > 0)
                        {
                            // Index 0 holds the sections of the line and index 1 those of the
                            // branches. The titles array is matched to blocks by that same index.
                            List<ProtocolErrorSections>[] blocks = new List<ProtocolErrorSections>[] { ProtocolErrorSections.GetErrorSectionsLinie(listErr), ProtocolErrorSections.GetErrorSectionsZweig(listErr) };
                            string[] titles = new string[] { "Fehlerhafte Abschnitte (Linie)", "Fehlerhafte Abschnitte (Zweige)" };
                            for (int i = 0; i < blocks.Length; i++)
                            {
                                // A group with no sections gets no div and no table.
                                if (blocks[i].Count == 0)
                                {
                                    continue;
                                }
                                // The index in the ids gives errorSections0 for the line and
                                // errorSections1 for the branches, so both blocks can appear on
                                // one page with distinct ids.
                                html = "<div id=\"block_errorSections" + i.ToString() + "\" class=\"nobreak\">\n" + "<p id=\"errorSections" + i.ToString() + "\" class=\"title2\">" +
                                     HtmlEncode(titles[i]) + "</p>\n";
                                // The sortable table and its head come from shared fragments; the
                                // six named headers are followed by _emptyColumn.
                                html += _initSortTable + _initTableHead + "\t<tr>\n" +
                                      "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Nr.") + "</th>\n" +
                                      "\t\t<th width=\"12%\" align=\"center\">" + HtmlEncode("Von") + "</th>\n" +
                                      "\t\t<th width=\"12%\" align=\"center\">" + HtmlEncode("Nach") + "</th>\n" +
                                      "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("KM") + "</th>\n" +
                                      "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Beob.") + "</th>\n" +
                                      "\t\t<th width=\"8%\" align=\"center\">" + HtmlEncode("Richtung") + _emptyColumn + _endTableHead;
                                html += _initTableBody;
                                foreach (ProtocolErrorSections errSect in blocks[i])
                                {
                                    // Each section row is built by GetDataLineErrSection, which is
                                    // given the one-decimal format and the empty-record fragment.
                                    html += GetDataLineErrSection(errSect, _numericFormat1Digit, _emptyRecord);
                                }
                                // Each group's table is closed and written before moving on to the
                                // next group.
                                html += _endTableBody + _endTable;
                                swHtml.Write(html);
                            }
                        }
                    }
                    // As in the protocol, the end line closes the body and html tags.
                    if (line.Contains("ENDE DER FASZIKEL-BERECHNUNG"))
                    {
                        // This check is outside the if chain, so it runs for every line, including
                        // one left behind by any of the parsers. Without such a line, the body and
                        // html tags stay unclosed.
                        html = "</body>\n</html>";
                        swHtml.Write(html);
                    }
                }
            }
            catch (Exception exec)
            {
                // Exception message and stack trace are logged first; the user message is built
                // afterwards.
                Output.WriteError(true, exec.Message, exec.StackTrace);
                // The message names the HTML target file, using the same translated key as in the
                // protocol writer.
                warnings.Add(new Transformer.TransformerWarningEventArgs(this, null, MessageType.CalculationProblem, MessageImportance.Error,
                                                             MainWindowBase.TranslateTextUI(form, "main_msgFileSaveError").Replace(
                                                             "{FILE}", fascFileHtml), -1));
                errOccured = true;
            }
            finally
            {
                // Both streams are closed whatever happened, and the writer's flush keeps the
                // partial HTML.
                if (srFas != null) srFas.Close();
                if (fileFas != null) fileFas.Close();
                if (swHtml != null) swHtml.Close();
                if (fileHtml != null) fileHtml.Close();
            }
            // Assigned after the finally block, so the caller always receives an array, which is
            // empty on success.
            errors = warnings.ToArray();
            return !errOccured;
        }

        /// <summary>
        /// A value the fascicle leaves empty is kept at -9999 by the parser and written as an empty cell.
        /// </summary>
        private static string GetValueInFasc(double value, string numericFormat)
        {
            // The cut-off is -9000, so any value below it is blank. For example, -9999 gives "",
            // while -8999.5 and 0 are formatted with the given format.
            return value < -9000.0 ? "" : value.ToString(numericFormat);
        }

        /// <summary>
        /// One row of the warnings table; codes starting with '*' are warnings, all others errors. Nothing when the count is 0.
        /// </summary>
        private static string GetWarningLineFasc(string code, int count, string description)
        {
            // A zero count produces no row at all, which lets callers concatenate every code and
            // test the total length.
            if (count == 0)
            {
                return "";
            }
            // Only a leading asterisk makes a warning. "* T *" becomes a yellow "Warn" row, while
            // "# F #", "+", "-" and "+ -" all become pink "Error" rows.
            bool warning = code.StartsWith("*");
            return "\n\t<tr bgcolor=" + (warning ? "\"yellow\"" : "#FFE1E1") + ">\n\t\t<td align=\"center\" class=\"warning\">" + HtmlEncode(code) + "</td>\n" +
                   "\t\t<td align=\"center\">" + HtmlEncode(warning ? "Warn" : "Error") + "</td>\n" +
                   "\t\t<td align=\"center\">" + count.ToString() + "</td>\n" +
                   "\t\t<td align=\"left\">" + HtmlEncode(description) + "</td>\n\t</tr>";
        }

        /// <summary>
        /// Only the label is HTML-encoded; the callers pass both values already formatted, or as
        /// "". Widths split the row into 40 %, 15 % and the rest.
        /// </summary>
        private static string GetStatisticLineFasc(string label, string value1, string value2)
        {
            return "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(label) + "</td>\n\t\t<td width=\"15%\">" + value1 + "</td>\n\t\t<td>" + value2 + "</td>\n\t</tr>\n";
        }

        //------------------------------------------------------------------//
        private void WriteHeaderToHTML(StreamWriter sw, MainForm form)
        {
            // lines stays null if the style sheet cannot be read; file is set before reading, so
            // the script path below still has a directory.
            string[] lines = null;
            string file = null;
            try
            {
                // The style sheet is looked up in a "report" folder under the installation
                // directory given by Transformer.GetInstallDir.
                file = Transformer.GetInstallDir() + "report" + Path.DirectorySeparatorChar + "dortavel.css";
                // ReadAllLines throws if the file is missing or unreadable. The catch only logs
                // it, and the page is then written with an empty style block.
                lines = File.ReadAllLines(file);
            }
            catch (Exception exec) { Output.WriteError(true, exec.Message, exec.StackTrace); }

            // The page declares XHTML 1.0 Transitional, an iso-8859-1 content type and IE=11
            // compatibility mode before the inline style block starts.
            string html = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n<!-- dortavel GeoSuite Report 1.0 -->\n" +
                        "<head>\n\t<title>dortavel LNAUS</title>\n\t<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\" />\n" +
                        "\t<meta http-equiv=\"X-UA-Compatible\" content=\"IE=11\" >\n\t<style type=\"text/css\">\n";
            // Every style-sheet line is copied into the head, indented by two tabs; nothing is
            // copied when reading failed.
            if (lines != null) { for (int i = 0; i < lines.Length; i++) { html += "\t\t" + lines[i] + "\n"; } }
            // The script reference is an absolute path to TableSort.js in the same folder as the
            // style sheet. The string also closes the head and opens the body that the end markers
            // later close.
            html += "\t</style>\n<script type=\"text/javascript\" src=\"" + Path.Combine(Path.GetDirectoryName(file), "TableSort.js") + "\"></script>\n</head>\n\n<body>\n";

            string appName = null;
            object[] objAttrs = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
                                                                typeof(System.Reflection.AssemblyProductAttribute), false);
            // The product name is a fixed string.
            appName = "dortavel LNAUS (GeoSuite)";
            System.Reflection.Assembly verApp = System.Reflection.Assembly.GetEntryAssembly();
            string appVersion = verApp.GetName().Version.Major.ToString() + "." + verApp.GetName().Version.Minor.ToString();
            // The lowercase two-letter UI language code is passed as both arguments, and the
            // returned company name is HTML-encoded.
            string customer = HtmlEncode(Transformer.GetCustomerCompanyName(form.GetLanguage().TwoLetterISOLanguageName.ToLower(), form.GetLanguage().TwoLetterISOLanguageName.ToLower()));
            // An empty company name is replaced by the translated html_dortavel text.
            if (customer == "") { customer = MainWindowBase.TranslateTextUI(form, "html_dortavel"); }

            // The location is not encoded. A non-empty value such as "X" becomes "X, " so that it
            // runs straight into the date and time.
            string location = Transformer.GetCustomerCompanyLocation(form.GetLanguage().TwoLetterISOLanguageName.ToLower(), form.GetLanguage().TwoLetterISOLanguageName.ToLower());
            if (location != "") { location = location + ", "; }
            // The header table has two rows: product and version on the left with location,
            // current short date and time on the right, then the customer on the left with the
            // current user name on the right.
            html += "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
                  "\t<tr>\n\t\t<td width=\"50%\" align=\"left\">" + appName + " " + appVersion + "</td>\n" +
                  "\t\t<td width=\"50%\" align=\"right\">" + location + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "</td>\n" +
                  "\t</tr>\n" +
                  "\t<tr>\n\t\t<td align=\"left\">" + customer + "</td>\n" +
                  "\t\t<td align=\"right\">" + Environment.UserName + "</td>\n" +
                  "\t</tr>\n</table><br />\n";
            // The whole header, from the doctype to the first table, is written in one call.
            sw.Write(html);
        }
        //------------------------------------------------------------------//
        private void WriteTitleToHTML(string line, StreamWriter sw, MainForm form)
        {   // Titelzeile im PRO-File gefunden!
            // The title block opens the block_param div with the translated html_title caption and
            // a one-column list table.
            string html = "<div id=\"block_param\">\n<p id=\"param\" class=\"title2\">" + MainWindowBase.TranslateTextUI(form, "html_title") + "</p>\n" +
                        "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n";
            // The title line is inserted with trailing padding removed and without HTML encoding.
            html += "\t<tr>\n\t\t<td width=\"40%\">" + line.TrimEnd() + "</td>\n\t</tr>\n";
            // The title table is closed with _endTable before the file list and configuration
            // follow.
            html += _endTable;
            sw.Write(html);
        }


        //------------------------------------------------------------------//
    }
}
