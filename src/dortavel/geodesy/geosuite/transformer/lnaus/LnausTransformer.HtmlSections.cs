/*
 * Builds sections of an HTML report from the current LnausSettings and turns the fascicle and
 * measurement protocol outputs into HTML files. Each Write…ToHTML method builds one section as a
 * string, a titled div with a table, and writes it to the given StreamWriter in one call. Labels
 * mostly come from MainWindowBase.TranslateTextUI for the form, and most values pass through
 * HtmlEncode before they are inserted. VerifyHtmlFiles runs the requested HTML conversions and
 * reports whether all of them succeeded.
 */
using System;
using System.IO;


namespace dortavel.geodesy.geosuite.transformer.lnaus
{
	public partial class LnausTransformer : TransformAdapter, TransformAbstract
	{
        #region private functions for HTML
               
        /// <summary>
        /// Writes the table of the files used and produced by the adjustment.
        /// </summary>
        /// <param name="sw">The Streamwrite to the file</param>
		private void WriteFilesToHTML(System.IO.StreamWriter sw, MainForm form)
        {
            // All thirteen paths are encoded here, before any flag is checked, so even paths whose
            // rows are skipped below go through HtmlEncode.
            LnausSettings settings = LnausSettings;
            string optionFile = HtmlEncode(settings.Files.OptionFile);
            string inputFile = HtmlEncode(settings.Files.InputFile);
            string topologyFile = HtmlEncode(settings.Files.TopologyFile);
            string levelTestsFile = HtmlEncode(settings.Files.LevelTestsFile);
            string calibrLevelPoleFile = HtmlEncode(settings.Files.CalibrLevelPoleFile);
            string measSelectionFile = HtmlEncode(settings.Files.MeasSelFileLnaus);
            string interpolFile = HtmlEncode(settings.Files.InterpolFile);
            string measProtFile = HtmlEncode(settings.Files.MeasureProtFile);
            string fascFile = HtmlEncode(settings.Files.FascicleFile);
            string resultFile = HtmlEncode(settings.Files.ResultFile);
            string ltopFile = HtmlEncode(settings.Files.LtopMeasFile);
            string plotFile = HtmlEncode(settings.Files.PlotFile);
            string identFile = HtmlEncode(settings.Files.ProcessFile);

            // The option, measurement and control file rows are written on every call; each later
            // row depends on a setting or result flag.
            string html = "<div id=\"block_files\">\n" +
                          "<p id=\"files\" class=\"title2\">" + MainWindowBase.TranslateTextUI(form, "html_files")+ "</p>\n" +
              "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
              "\t<tr>\n\t\t<td width=\"40%\">OPTIONENFILE</td>\n\t\t<td>" + optionFile + "</td>\n\t</tr>\n" +
              "\t<tr>\n\t\t<td width=\"40%\">MESSFILE</td>\n\t\t<td>" + inputFile + "</td>\n\t</tr>\n" +
              "\t<tr>\n\t\t<td width=\"40%\">STEUERFILE</td>\n\t\t<td>" + topologyFile + "</td>\n\t</tr>\n";

            // A correction type of 0 leaves the instrument file out of the table, and any positive
            // value lists it; the pole and selection rows below follow the same rule.
            if (settings.AdjustmentSettings.CorrInstrType > 0)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">INSTR.-FILE</td>\n\t\t<td>" + levelTestsFile + "</td>\n\t</tr>\n";
            }

            if (settings.AdjustmentSettings.CorrLevelPoleType > 0)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">LATTENFILE</td>\n\t\t<td>" + calibrLevelPoleFile + "</td>\n\t</tr>\n";
            }
            
            if (settings.AdjustmentSettings.SelectionType > 0)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">SEL.-FILE</td>\n\t\t<td>" + measSelectionFile + "</td>\n\t</tr>\n";
            }

            // Only interpolation mode 3 lists the interpolation file, so other nonzero modes leave
            // it out.
            if (settings.AdjustmentSettings.InterpolAltType == 3)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">INTERPOL.-FILE</td>\n\t\t<td>" + interpolFile + "</td>\n\t</tr>\n";
            }


            // Output file rows follow the Results flags one to one and always keep this order,
            // whichever flags are set.
            if (settings.Results.ProtFile)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">PROTOKOLLFILE</td>\n\t\t<td>" + measProtFile + "</td>\n\t</tr>\n";
            }

            if (settings.Results.FascFile)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">FASZIKELFILE</td>\n\t\t<td>" + (fascFile) + "</td>\n\t</tr>\n";
            }

            if (settings.Results.ResFile)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">RESFILE</td>\n\t\t<td>" + resultFile + "</td>\n\t</tr>\n";
            }

            if (settings.Results.LtopFile)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">LTOPFILE</td>\n\t\t<td>" + ltopFile + "</td>\n\t</tr>\n";
            }

            if (settings.Results.PlotFile)
            {
                html += "\t<tr>\n\t\t<td width=\"40%\">PLOTFILE</td>\n\t\t<td>" + plotFile + "</td>\n\t</tr>\n";     
            }

            if (settings.Results.ReportProcessFile)
            {
                // The path from ProcessFile is shown under the LOGFILE label.
                html += "\t<tr>\n\t\t<td width=\"40%\">LOGFILE</td>\n\t\t<td>" + identFile + "</td>\n\t</tr>\n";
            }
            
            html += _endTable;

                // The section is built fully in memory and written in one Write call, so if
                // building it throws, nothing of this section reaches the writer.
                sw.Write(html);
        }

		private void WriteConfigurationToHTML(System.IO.StreamWriter sw, MainForm form)
		{
            LnausSettings settings = LnausSettings;
            int optionIndex;
            string html = "<div id=\"block_adjust\" class=\"nobreak\">\n" +
                "<p id=\"adjust\" class=\"title2\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_grpAdjType")) + "</p>\n" +
              "<table class=\"list\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n";

            // Each adjustment setting is an integer used directly as an index into its
            // LnausOptions name table, so it must lie within that table's range. The row label is
            // the translated form label with trailing colons trimmed, so "Typ:" becomes "Typ".
            optionIndex = settings.AdjustmentSettings.AdjustmentType;
            html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_lblAdjTypeOut").TrimEnd(':')) + "</td>\n\t\t<td>" + HtmlEncode(LnausOptions.BEROP[optionIndex]) + "</td>\n\t</tr>\n";

            optionIndex = settings.AdjustmentSettings.InterpolAltType;
            html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_lblAdjTypeInt").TrimEnd(':')) + "</td>\n\t\t<td>" + HtmlEncode(LnausOptions.HOEOP[optionIndex]) + "</td>\n\t</tr>\n";

            optionIndex = settings.AdjustmentSettings.SinkingType;
            html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_lblAdjTypeSink").TrimEnd(':')) + "</td>\n\t\t<td>" + HtmlEncode(LnausOptions.SINK[optionIndex]) + "</td>\n\t</tr>\n";

            optionIndex = settings.AdjustmentSettings.SelectionType;
            html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_lblAdjTypeSel").TrimEnd(':')) + "</td>\n\t\t<td>" + HtmlEncode(LnausOptions.IOPSEL[optionIndex]) + "</td>\n\t</tr>\n";

            optionIndex = settings.AdjustmentSettings.CorrInstrType;
            html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_lblAdjTypeCorrInstr").TrimEnd(':')) + "</td>\n\t\t<td>" + HtmlEncode(LnausOptions.OPTZ[optionIndex]) + "</td>\n\t</tr>\n";

            optionIndex = settings.AdjustmentSettings.CorrLevelPoleType;
            html += "\t<tr>\n\t\t<td width=\"40%\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_lblAdjTypeCorrLevelPole").TrimEnd(':')) + "</td>\n\t\t<td>" + HtmlEncode(LnausOptions.LATK[optionIndex]) + "</td>\n\t</tr>\n";

            html += _endTable;

                sw.Write(html);
		}

		private void WriteCalibrationLevelPolesToHTML(System.IO.StreamWriter sw, MainForm form)
		{
            string epochText = null;
            string epoch = null;
            LnausSettings settings = LnausSettings; 

            // Epoch text and value are set only when at least one calibrated pole exists. A null
            // or empty list leaves epoch null, and the code below then adds neither the title
            // suffix nor the table body.
            if (settings.AdjustmentSettings.CalibrLevelPoles != null && settings.AdjustmentSettings.CalibrLevelPoles.Count > 0)
            {
                epochText = MainWindowBase.TranslateTextUI(form, "para_chkLevelPoleEpochSel");
                // Keeps the text after the first '/' and appends ": ", so "A/B" gives "B: ". If
                // there is no '/', IndexOf returns -1, the substring starts at 0 and the whole
                // text is kept.
                epochText = epochText.Substring(epochText.IndexOf('/') + 1) + ": ";

                // The epoch shown for the whole section comes from the first pole only.
                epoch = settings.AdjustmentSettings.CalibrLevelPoles[0].Epoch.ToString();
            }

            string html = "<div id=\"block_levelPoles\" class=\"nobreak\">\n" +
              "<p id=\"levelPoles\" class=\"title2\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_grpCalibrLevelPoles"));
              if (epoch != null)
              {
                html += "," + HtmlEncode(epochText) + epoch + "</p>\n";
              }
              html += "<table class=\"sortierbar\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
              "<thead>\n" +
              "\t<tr>\n\t\t<th width=\"10%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCalibrLevelPoles" + 1)) + "</th>\n" +
              "\t\t<th width=\"18%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCalibrLevelPoles" + 2)) + "</th>\n" +
              "\t\t<th width=\"18%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCalibrLevelPoles" + 3)) + "</th>\n" +
              "\t\t<th width=\"18%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCalibrLevelPoles" + 4)) + "</th>\n" +
              "\t\t<th></th>\n\t</tr>\n" +
              "</thead>";

            // epoch is non-null exactly when the pole list has entries, so this test also serves
            // as the emptiness check for the loop.
            if (epoch != null)
            {

                html += _initTableBody;
                foreach (LnausSettings.LnausAdjustment.AdjSettings.CalibrLevelPole pole in settings.AdjustmentSettings.CalibrLevelPoles)
                {
                    // Each row writes the id and three values formatted with
                    // _numericFormat2Digits, then an empty fifth cell to match the unlabeled
                    // header column.
                    html += "\t<tr>\n" +
                      "\t\t<td align=\"center\">" + pole.LevelPoleId.ToString() + "</td>\n" +
                      "\t\t<td align=\"center\">" + pole.Scale.ToString(_numericFormat2Digits) + "</td>\n" +
                      "\t\t<td align=\"center\">" + pole.Dilatation.ToString(_numericFormat2Digits) + "</td>\n" +
                      "\t\t<td align=\"center\">" + pole.Offset.ToString(_numericFormat2Digits) + "</td>\n" +
                      "\t\t<td></td>\n\t</tr>\n";
                }
                html += _endTableBody;
            }

            html += _endTable;

                sw.Write(html);
		}

        private void WriteLevelTestsToHTML(System.IO.StreamWriter sw, MainForm form)
        {
            LnausSettings settings = LnausSettings;

            string html = "<div id=\"block_levelTests\" class=\"nobreak\">\n" +
              "<p id=\"levelTests\" class=\"title2\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_grpCorrInstr")) + "</p>\n";

            html += "<table class=\"sortierbar\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
              "<thead>\n" +
              "\t<tr>\n\t\t<th width=\"10%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCorrInstr" + 1)) + "</th>\n" +
              "\t\t<th width=\"18%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCorrInstr" + 2)) + "</th>\n" +
              "\t\t<th width=\"18%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCorrInstr" + 3)) + "</th>\n" +
              "\t\t<th width=\"18%\" align=\"center\">" + HtmlEncode(MainWindowBase.TranslateTextUI(form, "para_colGridCorrInstr" + 4)) + "</th>\n" +
              "\t\t<th></th>\n\t</tr>\n" +
              "</thead>";

            // With no instrument records, the header is still written but no body is opened.
            if (settings.AdjustmentSettings.CorrInstruments != null && settings.AdjustmentSettings.CorrInstruments.Count > 0)
            {
                html += _initTableBody;
                foreach (LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument corrInstr in settings.AdjustmentSettings.CorrInstruments)
                {							
					// A row is highlighted when the tilt magnitude reaches the limit from
					// GetLimitOfTilt, or when the tilt is exactly zero. With a limit of 5, for
					// example, tilts of 5, -7 and 0 are flagged and 4.9 is not.
					if (Math.Abs(corrInstr.InstrTilt) >= LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument.GetLimitOfTilt() || corrInstr.InstrTilt == 0)
                    {
                        html += "\t<tr bgcolor=\"yellow\">";
                    }
                    else
                    {
                        html += "\t<tr>";
                    }

                    html += "\n" +
                      "\t\t<td align=\"center\">" + corrInstr.InstrId.ToString() + "</td>\n" +
                      "\t\t<td align=\"center\">" + corrInstr.DateTimeOfStart.ToString("dd.MM.yyyy HH:mm") + "</td>\n" +
                      "\t\t<td align=\"center\">" + corrInstr.DateTimeOfEnd.ToString("dd.MM.yyyy HH:mm") + "</td>\n";

                    // This is the same test as for the row colour, so the yellow row and the
                    // warning class on the tilt cell always appear together. Changing one
                    // condition without the other would split them.
                    if (Math.Abs(corrInstr.InstrTilt) >= LnausSettings.LnausAdjustment.AdjSettings.CorrInstrument.GetLimitOfTilt() || corrInstr.InstrTilt == 0)
                    {
                        html += "\t\t<td align=\"center\" class=\"warning\">" + corrInstr.InstrTilt.ToString(_numericFormat2Digits) + "</td>\n";
                    }
                    else
                    {
                        html += "\t\t<td align=\"center\">" + corrInstr.InstrTilt.ToString(_numericFormat2Digits) + "</td>\n";
                    }

                    // The row string built above has four cells and no closing tag; _emptyRecord
                    // is appended after it.
                    html += _emptyRecord;
                }
                html += _endTableBody;
            }

            html += _endTable;

                sw.Write(html);
        }

        /// <summary>
        /// writes head of massages.
        /// messages will written later on
        /// </summary>
        /// <param name="sw">The Streamwrite to the file</param>
        private void WriteWarningsHeaderToHTML(System.IO.StreamWriter sw, MainForm form)
        {
            // The title is inserted as translated, while the column headings below are fixed
            // German text that is not looked up.
            string html = "<div id=\"block_errors\" class=\"nobreak\">\n" +
                "<p id=\"errors\" class=\"title2\">" + MainWindowBase.TranslateTextUI(form, "html_warn") + "</p>\n";

            // The div, table and tbody are all left open here, so the code that later writes the
            // messages must also close them.
            html += "<table class=\"sortierbar\" width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"3\">\n" +
              "<thead>\n" +
              "\t<tr>\n\t\t" +
              "<th width=\"5%\" align=\"center\" style=\"padding-bottom: 0px; border-bottom: 0px none white;\">" + HtmlEncode("Fehler Code") + "</th>\n" +
              "\t\t<th width=\"4%\" align=\"center\" style=\"padding-bottom: 0px; border-bottom: 0px none white;\">" + HtmlEncode("Fehler Typ") + "</th>\n" +
              "\t\t<th width=\"3%\" align=\"center\" style=\"padding-bottom: 0px; border-bottom: 0px none white;\">" + HtmlEncode("Anzahl") + "</th>\n" +
              "\t\t<th width=\"30%\" align=\"left\" style=\"padding-bottom: 0px; border-bottom: 0px none white;\">" + HtmlEncode("Beschreibung") + "</th>\n" +
              "\t</tr>\n" +
              "</thead>\n" +
              "<tbody class=\"nobreak\">";

            sw.Write(html);
        }
        #endregion

		private bool VerifyHtmlFiles(string fascFile, string protFile, LnausSettings settings, MainForm form)
		{
            Transformer.TransformerWarningEventArgs[] warnings = null;
            // Each HTML path keeps the source directory and base name and replaces the extension,
            // so dir/run.fas becomes dir/run followed by ExtFascHtml. Both paths are built even
            // when that output is not requested.
            string htmlFascFile =  System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fascFile), System.IO.Path.GetFileNameWithoutExtension(fascFile) + ExtFascHtml);
            string htmlProtFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(protFile), System.IO.Path.GetFileNameWithoutExtension(protFile) + ExtProtHtml);
            bool success = false;
            
            // success stays false unless a requested conversion sets it, which is why requesting
            // neither output returns false.
            if (settings.Results.FascFile)
            {
                success = WriteFascicleFileHtml(fascFile, htmlFascFile, out warnings, form);
            }
            if (settings.Results.ProtFile)
            {
                // The protocol conversion is the left operand, so it runs whenever it is
                // requested, even after a failed fascicle conversion. The right side then takes
                // the fascicle result into account only when that output was requested: with
                // protocol only, the result is the protocol result alone.
                success = WriteMeasProtocolFileHtml(protFile, htmlProtFile, out warnings, form) && (success || !settings.Results.FascFile);
            }
            // The result is true only when every requested conversion succeeded, and is false
            // when neither output was requested.
            return success;
		}
	}
}
