/*
 * Exports the loaded file to HTML, CSV, KML or a template-defined format, and converts leveling
 * and triangulation files into other file types. ExportFile branches on the exact format name.
 * HTML reads the SourceGrid control. CSV, KML and the template branch read the lines held in
 * _fileMan and the format held in _fileFmt. The template branch builds a second FileManager from a
 * template, fills it with converted lines and writes it out. CSV, KML and template exports report
 * progress through OnProgressing. The Convert methods wrap _fileMan in PcnivFile or PctriFile and
 * return the warnings those produce.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer;
using SourceGrid;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite;
using SourceGrid.Cells;
using SourceGrid.Exporter;
using dortavel.geodesy.fileeditor.SpecialParsers;


namespace dortavel.geodesy.fileeditor
{
    public partial class GridEdit : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// formatName is matched case-sensitively against "Html", "Csv" and "Kml", and any other
        /// name is treated as a template export. formatTemplate is read only by the template
        /// branch. culture localizes KML captions, the template export and its error message. The
        /// method throws when a KML export is asked of a non-coordinate file or when the format has
        /// no export definition by that name.
        /// </summary>
        public void ExportFile(string filename, string formatTemplate, string formatName, CultureInfo culture, out WarningMessage[] warnings)
        {
            List<WarningMessage> warningList = new List<WarningMessage>();

            //****************
            // HTML-Export
            //****************

            

            if (formatName == "Html")
            {
                // FileMode.Create truncates an existing file of that name, and FileShare.None
                // blocks other opens while it is written.
                FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);

                // The HTML export reads this.grid, not _fileMan, so its output follows the grid's
                // cells and their views rather than the raw line attributes.
                new HTML(SourceGrid.Exporter.ExportHTMLMode.BaseHtml | SourceGrid.Exporter.ExportHTMLMode.GridAllBorder | SourceGrid.Exporter.ExportHTMLMode.GridExportAllView, null, null, fs).Export(this.grid);
                fs.Close();
            }


            //****************
            // CSV-Export
            //****************
            else if (formatName == "Csv")
            {
                // The file is created or truncated exactly as in the HTML branch.
                FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                // Encoding.Default is the system's ANSI code page on .NET Framework and UTF-8 on
                // .NET Core.
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
                
                //Alle Zeilen des File Manager durchgehen
                for (int i = 0; i < _fileMan.Lines.Count; i++)
                {
                    // Each file line becomes one CSV row and no header row is written. Rows from
                    // line types with different attribute lists therefore differ in width and
                    // column meaning.
                    FileLine line = _fileMan.Lines[i];

                    //Alle Attribute der Zeile durchgehen
                    for (int j = 0; j < line.Attributes.Length; j++)
                    {
                        //Attribut soll nicht ausgeschlossen sein
                        FileAttribute fileAttr = null;
                        // Index j can run past the line type's attribute list. The exception is
                        // swallowed and fileAttr stays null, which drops that value from the row.
                        try
                        {
                            fileAttr = line.Type.Attributes[j];
                        }
                        catch (Exception) { }
                        //Die Space Attribute kommen daher nicht in die Csv-Datei
                        if (fileAttr != null && fileAttr.Visibility != Visibility.Hidden)
                        {
                            //Wert im Attribut vorhanden (Achtung: die Space-Attribute enthalten Leerzeichen-Strings!)
                            if (line.Attributes[j] != null)
                            {
                                //Seperator-Aufbau ist immer Attribut; + dann Zeilenumbruch
                                sw.Write(line.Attributes[j].ToString() + ";");
                                   
                                    
                            }
                            //Kein Wert im Attribut
                            else
                            {
                                // An empty value still writes its separator so later columns stay
                                // aligned. For example, the values A, null and C give "A;;C;",
                                // with the trailing separator this scheme always produces.
                                sw.Write(";");
                            }
                        }

                    }
                    //Zeilenumbruch nur ein Mal setzen
                    sw.Write("\r\n");  
                    
                    // The percentage is computed in integer arithmetic before conversion. With 3
                    // lines it reports 33, 66 and 100, and the last line always reports 100.
                    OnProgressing(new ProgressEventArgs(Convert.ToInt32(100 * (i + 1) / _fileMan.Lines.Count)));

                }                


                // The writer is closed before the stream so its buffered text is flushed into the
                // file.
                sw.Close();
                fs.Close();
            }


            //****************
            // KML-Export
            //****************
            else if (formatName == "Kml")
            {
                //Nur Koordinatendateien erlauben
                if (_fileFmt.FileType == FileType.Coordinates || _fileFmt.FileType == FileType.CoordinateDifferences)
                {
                    //KML-Document anlegen
                    KmlDocument kml = new KmlDocument();
                    // The value -1 means the vector scale has not been asked for yet. After the
                    // first prompt it holds the entered scale, or 0 if the user cancelled, so the
                    // dialog appears at most once per export.
                    double vectorScale = -1.0;

                    //Alle Zeilen durchgehen
                    for (int li = 0; li < _fileMan.Lines.Count; li++)
                    {
                        // The same index li is later used to find the geometry and the grid row,
                        // so file lines and grid rows must correspond by position.
                        FileLine line = _fileMan.Lines[li];

                        //GEOMETRY
                        Geometry g = _fileMan.GetGeometry(li);
                        // Lines without geometry add nothing to the KML but still count toward
                        // progress.
                        if (g != null)
                        {
                            // Only the first point of the geometry is exported. Any further points
                            // are ignored.
                            Point[] gPoints = g.GetPoints();
                            Point pt = null;

                            // Any failure inside this block is swallowed by the catch at its end,
                            // so the line is silently left out of the KML.
                            try
                            {
                                if (gPoints != null && gPoints.Length > 0)
                                {
                                    pt = gPoints[0];
                                    
                                    //Transformation in geografische Koordinaten für KML
                                    ReframeSettings settings = new ReframeSettings();

                                    // The input frame follows the line's content type. CoordPK and
                                    // every unlisted type fall back to detecting the frame from
                                    // the point's E and N values.
                                    switch (line.Type.ContentType)
                                    {
                                        case FileLineType.LineContentType.Coord3D:
                                            settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93; break;
                                        case FileLineType.LineContentType.CoordED:
                                            settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D; break;
                                        case FileLineType.LineContentType.CoordEM:
                                            settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DM; break;
                                        case FileLineType.LineContentType.CoordEL:
                                            settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_DMS; break;
                                        case FileLineType.LineContentType.CoordEN:
                                            settings.InputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_G; break;
                                        case FileLineType.LineContentType.CoordPK:
                                        default:
                                            settings.InputPlaFrame = ReframeTransformer.DetectPlanimetricFrame(pt.E, pt.N); break;
                                    }

                                    // Every point and vector end is converted to ETRF93_D,
                                    // whatever the input frame was.
                                    settings.OutputPlaFrame = ReframeSettings.PlanimetricFrame.ETRF93_D;
                                    ReframeTransformer tr = new ReframeTransformer(settings);
                                    Point ptOut = null;

                                    // A null result is turned into an exception. The outer catch
                                    // absorbs it, so that line is skipped without a warning.
                                    tr.Execute(pt, 0, true, out ptOut);
                                    if (ptOut == null)
                                    {
                                        throw new Exception();
                                    }

                                    

                                    // ID-Attribut
                                    string ident = Convert.ToString(line.GetAttributeByKey(KeyAttribute.Ident, false));
                                    // The point is rebuilt from the line's Ident attribute value
                                    // and the transformed E and N. The transformed H is not passed
                                    // to this constructor.
                                    ptOut = new Point(line.GetAttributeByKey(KeyAttribute.Ident, false), ptOut.E, ptOut.N);

                                    //Attribute der Zeile in Liste; in KML als Objektbenutzerdaten
                                    List<string[]> attrList = new List<string[]>();

                                    // Each non-hidden, non-empty attribute becomes a caption/value
                                    // pair that is attached to the KML point as user data.
                                    for (int i = 0; i < line.Attributes.Length; i++)
                                    {
                                        //Attribut soll nicht ausgeschlossen sein
                                        FileAttribute fileAttr = null;
                                        try
                                        {
                                            // An out-of-range index is swallowed here as in the
                                            // CSV branch, leaving fileAttr null.
                                            fileAttr = line.Type.Attributes[i];
                                        }
                                        catch (Exception) { }
                                        // Unlike the CSV branch, attributes without a type entry
                                        // (fileAttr null) are kept. Only attributes explicitly
                                        // marked Hidden are dropped.
                                        if (fileAttr == null || fileAttr.Visibility != Visibility.Hidden)
                                        {

                                            // Null values and values whose text is empty are
                                            // omitted entirely, not written as empty pairs.
                                            if (line.Attributes[i] != null && line.Attributes[i].ToString() != "")
                                            {
                                                //Attributwert bestimmen
                                                string shownValue = "";
                                                try
                                                {
                                                    // When fileAttr is null, this dereference throws and
                                                    // the catch below uses the raw ToString() text
                                                    // instead.
                                                    if (fileAttr.DataType == DataType.Bool)
                                                    {
                                                        if ((bool)line.Attributes[i])
                                                        {
                                                            // Yes and No come from _culture, the control's
                                                            // culture, whereas the captions further down use the
                                                            // culture argument.
                                                            shownValue = LangResx.GetString("grid_msgYes", _culture);
                                                        }
                                                        else
                                                        {
                                                            shownValue = LangResx.GetString("grid_msgNo", _culture);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Non-boolean values come from the grid cell that
                                                        // shows this attribute, so the KML carries the
                                                        // grid's formatted text. A missing cell or a null
                                                        // Value falls through to the raw attribute text.
                                                        int row = GetGridRowFromFileLine(li);
                                                        int col = GetGridColumnFromFileAttr(li, fileAttr.Description);
                                                        shownValue = grid[row, col].Value.ToString();

                                                    }

                                                }
                                                catch (Exception) { shownValue = line.Attributes[i].ToString(); }



                                                //Attributbezeichnung bestimmen
                                                string caption = fileAttr != null ? fileAttr.Description : "";


                                                //KML-Sonderbehandlung für MTR-File
                                                if (fileAttr != null && (_fileFmt.Name == "CSV" || _fileFmt.Name.StartsWith("TXT_")))
                                                {
                                                    //Ident-Attribut
                                                    if (fileAttr.Key == KeyAttribute.Ident)
                                                    {
                                                        // Only formats named exactly "CSV" or starting with
                                                        // "TXT_" get these localized captions. Every other
                                                        // format keeps the attribute's Description, or an
                                                        // empty caption when fileAttr is null. The Ident
                                                        // caption applies whatever the input frame is.
                                                        caption = LangResx.GetString("kml_msgId", culture);
                                                    }
                                                    //LV03-Koordinaten
                                                    else if (settings.InputPlaFrame == ReframeSettings.PlanimetricFrame.LV03_M)
                                                    {

                                                        // LV03_M is never set by the switch above and can
                                                        // only come from frame detection. In this branch the
                                                        // E key takes the Y caption and the N key takes the
                                                        // X caption.
                                                        if (fileAttr.Key == KeyAttribute.CoordE_X_Lon)
                                                        {
                                                            caption = LangResx.GetString("kml_msgYLv03", culture);
                                                        }
                                                        else if (fileAttr.Key == KeyAttribute.CoordN_Y_Lat)
                                                        {
                                                            caption = LangResx.GetString("kml_msgXLv03", culture);
                                                        }
                                                        else if (fileAttr.Key == KeyAttribute.CoordH_Z)
                                                        {
                                                            caption = LangResx.GetString("kml_msgHLv03", culture);
                                                        }
                                                    }
                                                    //LV95-Koordinaten
                                                    else if (settings.InputPlaFrame == ReframeSettings.PlanimetricFrame.LV95)
                                                    {
                                                        // LV95 is likewise reached only through frame
                                                        // detection on CoordPK or unlisted line types.
                                                        if (fileAttr.Key == KeyAttribute.CoordE_X_Lon)
                                                        {
                                                            caption = LangResx.GetString("kml_msgE", culture);
                                                        }
                                                        else if (fileAttr.Key == KeyAttribute.CoordN_Y_Lat)
                                                        {
                                                            caption = LangResx.GetString("kml_msgN", culture);
                                                        }
                                                        else if (fileAttr.Key == KeyAttribute.CoordH_Z)
                                                        {
                                                            caption = LangResx.GetString("kml_msgH", culture);
                                                        }

                                                    }
                                                    //XYZ-Koordinaten
                                                    else if (settings.InputPlaFrame == ReframeSettings.PlanimetricFrame.ETRF93)
                                                    {
                                                        // ETRF93 is set for Coord3D lines, so their E, N and
                                                        // H keys are captioned X, Y and Z.
                                                        if (fileAttr.Key == KeyAttribute.CoordE_X_Lon)
                                                        {
                                                            caption = LangResx.GetString("kml_msgX", culture);
                                                        }
                                                        else if (fileAttr.Key == KeyAttribute.CoordN_Y_Lat)
                                                        {
                                                            caption = LangResx.GetString("kml_msgY", culture);
                                                        }
                                                        else if (fileAttr.Key == KeyAttribute.CoordH_Z)
                                                        {
                                                            caption = LangResx.GetString("kml_msgZ", culture);
                                                        }

                                                    }
                                                    //ansonsten als Lon/Lat/H interpretieren
                                                    else
                                                    {
                                                        // All remaining frames, including the ETRF93_D, _DM,
                                                        // _DMS and _G inputs, take longitude and latitude
                                                        // captions.
                                                        if (fileAttr.Key == KeyAttribute.CoordE_X_Lon)
                                                        {
                                                            caption = LangResx.GetString("kml_msgLon", culture);
                                                        }
                                                        else if (fileAttr.Key == KeyAttribute.CoordN_Y_Lat)
                                                        {
                                                            caption = LangResx.GetString("kml_msgLat", culture);
                                                        }
                                                        // This is a separate if rather than an else-if. A
                                                        // key can match only one of the three tests, so the
                                                        // result is unchanged.
                                                        if (fileAttr.Key == KeyAttribute.CoordH_Z)
                                                        {
                                                            caption = LangResx.GetString("kml_msgHLv03", culture);
                                                        }
                                                    }
                                                }

                                                // Each pair is ordered caption first, then value, as
                                                // KmlDocument receives it.
                                                attrList.Add(new string[] { caption, shownValue });
                                            }
                                        }
                                    }

                                    // Punkt hinzufügen
                                    kml.AddPoint(ptOut, attrList.ToArray());

                                    //Für Differenzfiles Vektor-Linien hinzufügen
                                    if (_fileFmt.FileType == FileType.CoordinateDifferences)
                                    {
                                        // Only the first difference vector is used below.
                                        Point[] gVectors = g.GetDifferenceVectors();
                                        try
                                        {
                                            //Skalierungsfaktor für Linienlänge abfragen
                                            if (vectorScale == -1)
                                            {
                                                // The dialog buttons are localized with _culture,
                                                // while the prompt text uses the culture argument.
                                                InputBox input = new InputBox(LangResx.GetString("inpu_btnOk", _culture), LangResx.GetString("inpu_btnCancel", _culture));
                                                bool scaleEntered = false;
                                                // The prompt is pre-filled with the last stored
                                                // scale. OK with unparseable text shows the dialog
                                                // again, and any other result ends the loop.
                                                while (input.ShowDialog(LangResx.GetString("fileexp_msgKmlScale", culture).Replace("\\n", "\n"), "KML",Properties.Settings.Default.LastKmlVectorScale.ToString(), false, false) == DialogResult.OK)
                                                {
                                                    // TryParse uses the current culture. A zero or
                                                    // negative entry is accepted and stored, but then no
                                                    // vector lines are drawn because of the check
                                                    // further down.
                                                    if (double.TryParse(input.InputText, out vectorScale))
                                                    {
                                                        Properties.Settings.Default.LastKmlVectorScale = vectorScale;
                                                        scaleEntered = true;
                                                        break;
                                                    }
                                                }
                                                // Cancelling stores 0, which turns vectors off for
                                                // the rest of this export and pre-fills 0 next time.
                                                if (!scaleEntered)
                                                {
                                                    vectorScale = 0;
                                                    Properties.Settings.Default.LastKmlVectorScale = 0;
                                                }
                                                // The settings are saved whether a scale was entered
                                                // or the prompt was cancelled.
                                                Properties.Settings.Default.Save();
                                            }

                                            // The end point is the start point plus the scaled
                                            // vector. For example, with E 2600000, a vector E of
                                            // 0.004 and a scale of 500, the end E is 2600002. H is
                                            // scaled the same way.
                                            if (gVectors != null && gVectors.Length > 0 && vectorScale > 0)
                                            {
                                                //Endpunkt der Vektorlinie bestimmen
                                                Point endPt = new Point(pt.E + vectorScale * gVectors[0].E, pt.N + vectorScale * gVectors[0].N, pt.H + vectorScale * gVectors[0].H);
                                                Point endPtOut = null;

                                                //Transformation in geografische Koordinaten für KML
                                                tr.Execute(endPt, 0, true, out endPtOut);
                                                // A failed end-point transform is caught by the
                                                // inner catch. The point itself was already added,
                                                // so only its vector line is missing.
                                                if (endPtOut == null)
                                                {
                                                    throw new Exception();
                                                }
                                                // The vector line shares the point's caption/value
                                                // pairs and is built with the same transformer and
                                                // input frame.
                                                kml.AddLine(ptOut, endPtOut, attrList.ToArray());
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                        }

                                    }

                                }

                            }
                            catch (Exception ex)
                            {
                            }

                        }

                        // Progress reaches at most 95 during the loop, leaving the rest for
                        // writing the file. For example, 4 lines report 23, 47, 71 and 95.
                        OnProgressing(new ProgressEventArgs(Convert.ToInt32(95 * (li + 1) / _fileMan.Lines.Count)));
                    }

                    //KML-File zurückschreiben
                    kml.WriteFile(filename);
                    kml = null;


                    // 100 is reported only after the KML file has been written.
                    OnProgressing(new ProgressEventArgs(100));

                }
                else
                {
                    // The cursor is reset before throwing so it does not remain in whatever state
                    // the caller set.
                    Cursor.Current = Cursors.Default;
                    // Files whose type is neither coordinates nor coordinate differences get a
                    // plain Exception with no message.
                    throw new Exception();
                }

            }



            //*****************
            // Normaler Export
            //*****************
            else
            {
                // The export definition is looked up by formatName among those of the currently
                // loaded format.
                FileExport def = _fileFmt.GetExportDefinition(formatName);
                if (def != null)
                {
                    FileFormat newFormat = new FileFormat();

                    // The target format is read from formatTemplate, and the culture argument is
                    // passed along.
                    newFormat.ReadFromTemplate(formatTemplate, formatName, culture);

                    //Export-File mit File-Manager erstellen
                    FileManager newFileMan = new FileManager(ref newFormat, CultureInfo.CurrentCulture.NumberFormat);
                 
                    //Damit ein Fortschrittsbalken gezeichnet wird
                    newFileMan.ProgressingEvent += new GridEdit.ProgressingEventHandler(FileManager_ProgressingEvent);

                    // CreateFile builds the template's initial lines, and its progress reaches
                    // this control through the handler registered above. After the last line is
                    // removed, the remaining count becomes head, the number of template lines in
                    // front of the exported ones.
                    newFileMan.CreateFile();

                    // Den End-Of-File entfernen. Wird beim Zurückschreiben
                    // automatisch wieder hinzugefügt.
                    newFileMan.Lines.RemoveAt(newFileMan.Lines.Count - 1);

                    // Zähler der Zeilenanzahl Zielformat
                    int head = newFileMan.Lines.Count;

                    // Neue Zeile erstellen, Variablen exportieren
                    for (int i = 0; i < _fileMan.Lines.Count; i++)
                    {
                        FileLine line = _fileMan.Lines[i];
                        
                        // The export definition maps the source line type's name to an output line
                        // type name. A name the new format does not know yields null, and that
                        // source line is dropped.
                        ExportLineType exportLine = def.GetExportLineType(line.Type.Name);
                        FileLineType newLineType = newFileMan.Format.GetLineTypeByName(exportLine.OutputLineType);


                        // Zeilen, die exportiert werden, der neuen Datei hinzufügen
                        if (newLineType != null)
                        {
                            // The source FileManager converts line i into the target line type.
                            // The result is appended after the template lines.
                            FileLine newLine = _fileMan.ExportLine(i, exportLine, ref newLineType, false);
                            newFileMan.Lines.Add(newLine);
                        }
                        // Progress uses the same integer percentage as the CSV branch.
                        OnProgressing(new ProgressEventArgs(Convert.ToInt32(100 * (i + 1) / _fileMan.Lines.Count)));


                    }

                    // Temporäre Zeilen entfernen
                    ArrayList idx = new ArrayList();
                    // p walks the exported lines, starting at the first one after the template
                    // lines.
                    int p = head;
                    for (int i = 0; i < head; i++)
                    {
                        // Pairing stops at the first template line whose type differs from the
                        // next exported line, or when exported lines run out. For example, with
                        // template [H1, H2] and exported [H1', D, D], only H1 is replaced.
                        if (p >= newFileMan.Lines.Count || newFileMan.Lines[i].Type != newFileMan.Lines[p].Type)
                        {
                            break;
                        }
                        else
                        {
                            // A matching exported line overwrites its template placeholder with a
                            // copy, and its position is recorded so it can be removed from the
                            // tail.
                            newFileMan.Lines[i] = newFileMan.Lines[p].Copy();
                            idx.Add(p);
                            p++;
                        }
                    }

                    // Removing in descending order keeps the recorded indices valid. Deleting a
                    // lower index first would shift the later ones.
                    for (int i = idx.Count - 1; i >= 0; i--)
                    {
                        newFileMan.Lines.RemoveAt((int)idx[i]);
                    }

                    // The export is written with the culture argument, while the FileManager was
                    // built with the current culture's number format.
                    newFileMan.WriteFile(filename, culture);

                    newFileMan = null;


                    
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    // The error names the current format's template file by replacing {FILE} in
                    // the localized message.
                    throw new FileFormatParsingException(LangResx.GetString("filefmt_msgFormatError", culture).Replace("{FILE}", _fileFmt.TemplateFile));
                }
            }
            warnings = warningList.ToArray();
        }


        //********************************
        // Formatzconversionen
        //********************************
        public WarningMessage[] ConvertNivToDat(string filename)
        {
            // PcnivFile works on the current FileManager passed by reference, together with the
            // control's culture.
            PcnivFile nivFile = new PcnivFile(ref _fileMan, _culture);
            WarningMessage[] warnings = null;

            try
            {
                // Every exception, including cancellation, is swallowed, and the method still
                // returns normally.
                nivFile.ToLnausDatFile(filename, out warnings);
            }
            catch { }

            // The result stays null unless ToLnausDatFile assigned warnings before returning or
            // throwing, so callers must handle null.
            return warnings;
        }



        public WarningMessage[] ConvertTriSeqToLtopMes(string filename)
        {
            // The triangulation wrapper is built the same way as the leveling one.
            PctriFile triFile = new PctriFile(ref _fileMan, _culture);
            WarningMessage[] warnings = null;

            try
            {
                // The conversion is chosen by exact format name. Any other format writes nothing
                // and returns null.
                if (_fileFmt.Name.CompareTo("PCTRI2_TRI") == 0)
                {
                    triFile.SeqToLtopMesFile(filename, out warnings);
                }
                else if (_fileFmt.Name.CompareTo("PCTRI_SEQUENZ") == 0)
                {
                    triFile.TriSeqToLtopMesFile(filename, out warnings);
                }
                
            }
            catch (Exception ex)
            {
                // The check compares the exact type, so subclasses of OperationCanceledException
                // are swallowed like any other error.
                if (ex.GetType() == typeof(OperationCanceledException))
                {
                    // Only cancellation is rethrown so the caller can tell it apart. Other
                    // failures just return whatever warnings were set.
                    throw ex;
                }
            }

            return warnings;

        }

        public WarningMessage[] ConvertTriSeqToTriMeas(string filename)
        {
            PctriFile triFile = new PctriFile(ref _fileMan, _culture);
            WarningMessage[] warnings = null;

            try
            {
                // The sequence is converted without checking the format name, unlike
                // ConvertTriSeqToLtopMes.
                triFile.TriSeqToTriMeasFile(filename, out warnings);
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(OperationCanceledException))
                {
                    throw ex;
                }
            }

            // The result can be null, as in the other conversions, if the conversion threw before
            // assigning warnings.
            return warnings;

        }

    }
        
}
