/*
 * Reads an INTERLIS 1 transfer file, guided by the model in an ILI1File, into an ordered list of
 * Content entries that together reproduce the file's text. Coordinate words are parsed into
 * numbers, and their text is replaced by placeholders such as {$E$}, {$N$} and {$H$}. The calls go
 * in this order: OpenFile for reading, ParseFile, GetCoordinates, then SetCoordinates with points
 * in the same order, OpenFile for writing, SaveFile and CloseFile. SaveFile writes the entries
 * back and puts the formatted numbers into the placeholders. All reading helpers share one
 * StreamReader and the lineId counter, and the line terminator found in the first header line is
 * used for every stored line.
 */
namespace dortavel.geodesy.parsers.ili
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using dortavel.geodesy.geosuite.transformer;

    /// <summary>
    /// One instance holds the parsed entries of one file, its open streams, its counters and its
    /// line terminator. Every reading method advances the same StreamReader, so they only produce
    /// correct entries when called in the sequence ParseFile drives.
    /// </summary>
    public class ITF1File
    {
        /// <summary>
        /// Raised through OnProgressing while words are read, and only when the raw percentage has
        /// moved by at least 5 since the last report.
        /// </summary>
        public event ProgressingEventHandler Progressing;
        /// <summary>
        /// Carries the file name and a percentage; OnProgressing builds a new instance with the
        /// rescaled percentage before raising the event.
        /// </summary>
        public class InterlisProcessingEventArgs : EventArgs
        {
            public InterlisProcessingEventArgs(string filename, int percent)
            {
                _filename = filename;
                _percent = percent;
            }

            public string Filename
            {
                get { return _filename; }
            }
            public int Percent
            {
                get { return _percent; }
            }
            private string _filename = null;
            private int _percent;
        }
        public delegate void ProgressingEventHandler(object sender, InterlisProcessingEventArgs e);

        /// <summary>
        /// String entries are written back verbatim, Point entries hold coordinates with
        /// placeholder text, Extents holds the six-number header box, and ModelName marks the MODL
        /// line that SaveFile can rewrite.
        /// </summary>
        private enum ContentType
        {
            String,
            Point,
            Extents,
            ModelName
        };
        /// <summary>
        /// One entry of _contents. Data is a string for String and ModelName entries, a
        /// CoordinatesData for Extents, and for Point either a CoordinatesData or an object[] whose
        /// elements are CoordinatesData or strings. Every construction in this class fills ObjectId
        /// from the lineId counter, or copies another entry's ObjectId.
        /// </summary>
        private class Content
        {
            internal Content(ContentType type, object data, int objectId)
            {
                _type = type;
                _data = data;
                _objectId = objectId;
            }
            internal ContentType Type
            {
                get { return _type; }
            }
            internal object Data
            {
                get { return _data; }
                set { _data = value; }
            }
            internal int ObjectId
            {
                get { return _objectId; }
            }
            private ContentType _type;
            private object _data;
            private int _objectId;
        }
        /// <summary>
        /// LineData is the line text with coordinate words replaced by placeholders. Coordinates
        /// holds E, N, H (six values for extents). Formats gives one numeric format string per
        /// coordinate for SaveFile; a null format makes double.ToString use its general format.
        /// </summary>
        private class CoordinatesData
        {
            internal CoordinatesData(string lineData, double[] coordinates, string[] formats)
            {
                _lineData = lineData;
                _coordinates = coordinates;
                _formats = formats;
            }
            internal string LineData
            {
                get { return _lineData; }
                set { _lineData = value; }
            }
            internal double[] Coordinates
            {
                get { return _coordinates; }
                set { _coordinates = value; }
            }
            internal string[] Formats
            {
                get { return _formats; }
            }
            private string _lineData;
            private double[] _coordinates;
            private string[] _formats;
        }
        /// <summary>
        /// When true, each MODL, TOPI and TABL tag read is echoed to the console.
        /// </summary>
        public bool verbose = false;
        protected string fileName;
        protected string contentDescription;
        protected string transferName;
        protected string modelName;
        /// <summary>
        /// Supplies the model lookups, the format flag compared with "FIX", and the codeContinue
        /// and codeUndefined markers used while splitting lines.
        /// </summary>
        protected ILI1File modelFile = null;
        /// <summary>
        /// Replaced by the terminator detected on the first header line, then appended to every
        /// stored text so SaveFile reproduces the source's line endings.
        /// </summary>
        protected string lineTerminator = "\r\n";

        /// <summary>
        /// Entries in file order. SaveFile writes them in this order, and GetCoordinates and
        /// SetCoordinates walk it the same way, which is what lets a point array be matched back to
        /// its entries by position.
        /// </summary>
        private ArrayList _contents = new ArrayList();
        /// <summary>
        /// Reset in ParseFile and incremented for each OBJE line of a table with geometry.
        /// </summary>
        private int objectId = 0;
        /// <summary>
        /// Incremented for every line break consumed by GetNextWord and the GetStringUntilEOL
        /// variants, and stamped on each new Content as its ObjectId.
        /// </summary>
        private int lineId = 0;
        /// <summary>
        /// _prevPercent is the last raw percentage reported. Reported values are _basePercent plus
        /// the raw value times _percentFactor; for example base 50 and factor 0.5 turn a raw 40
        /// into 70.
        /// </summary>
        private int _prevPercent = 0;
        private int _basePercent = 0;
        private double _percentFactor = 1.0;
        /// <summary>
        /// If this is true when ParseFile finishes, it throws outOfDomainExtents after the reader
        /// is closed.
        /// </summary>
        protected bool outOfBoundsError = false;

        /// <summary>
        /// Only the reader pair is created when the file is opened with FileMode.Open; any other
        /// mode creates only the writer pair.
        /// </summary>
        private FileStream fsr = null;
        private FileStream fsw = null;
        private StreamReader sr = null;
        private StreamWriter sw = null;

        /// <summary>
        /// Only stores the path and the model; no stream is opened until OpenFile is called.
        /// </summary>
        public ITF1File(string filename, ref ILI1File iliFile)
        {
            fileName = filename;
            modelFile = iliFile;
        }

        public void OpenFile(FileMode fm, FileAccess fa)
        {
            OpenFile(fileName, fm, fa);
        }

        /// <summary>
        /// Reads and writes in ISO-8859-1, falling back to Encoding.Unicode (UTF-16) if that
        /// encoding cannot be obtained. To write, pass a mode other than Open, such as
        /// FileMode.Create, so that sw exists for SaveFile.
        /// </summary>
        public void OpenFile(string filename, FileMode fm, FileAccess fa)
        {
            Encoding encoding = null;
            try
            {
                encoding = System.Text.Encoding.GetEncoding("iso-8859-1");
            }
            catch (Exception)
            {
                encoding = System.Text.Encoding.Unicode;
            }
            if (fm == FileMode.Open)
            {
                fsr = new FileStream(filename, fm, fa);
                sr = new StreamReader(fsr, encoding);
            }
            else
            {
                fsw = new FileStream(filename, fm, fa);
                sw = new StreamWriter(fsw, encoding);
            }
        }

        /// <summary>
        /// Closes whichever of the four streams exist. The fields keep their references afterwards,
        /// and closing the StreamWriter is what flushes the text written by SaveFile.
        /// </summary>
        public void CloseFile()
        {
            if (sr != null)
            {
                sr.Close();
            }
            if (fsr != null)
            {
                fsr.Close();
            }
            if (sw != null)
            {
                sw.Close();
            }
            if (fsw != null)
            {
                fsw.Close();
            }
        }

        /// <summary>
        /// Opens the file, reads the header just far enough to return the name after MODL, and
        /// closes the file in the finally block whatever happens. The isAdalinOneOne argument is
        /// not read in this method.
        /// </summary>
        public string GetInterlisModelName(bool isAdalinOneOne)
        {
            string modelNameOut = null;
            try
            {
                OpenFile(FileMode.Open, FileAccess.Read);

                string line = "";
                // The first word must be SCNT; reading the rest of that line also sets
                // lineTerminator.
                if (GetNextWord() != "SCNT")
                {
                    throw new Exception("SCNT tag missing");
                }
                GetStringUntilEOLAndDetectLineTerminator();
                // Header lines are skipped until one starts with "////" or "MTID". PadRight(4)
                // lets short lines, such as "" (which becomes four spaces), be compared without
                // Substring throwing.
                do
                {
                    line = GetStringUntilEOL(false);
                } while (line.PadRight(4).Substring(0, 4) != "////" && line.PadRight(4).Substring(0, 4) != "MTID");
                // After a "////" line, reading continues to the MTID line. An empty line, which
                // GetStringUntilEOL also returns at end of stream, stops with an MTID-missing
                // error.
                if (line.PadRight(4).Substring(0, 4) != "MTID")
                {
                    do
                    {
                        line = GetStringUntilEOL(false);
                        if (line == "")
                        {
                            throw new Exception("msgInterlisTagMissing", new Exception("MTID"));
                        }
                    } while (line.PadRight(4, ' ').Substring(0, 4) != "MTID");
                }

                if (GetNextWord() != "MODL")
                {
                    throw new Exception("msgInterlisTagMissing", new Exception("MODL"));
                }
                // The model name is the rest of the MODL line, trimmed.
                modelNameOut = GetStringUntilEOL(true).Trim();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CloseFile();
            }

            return modelNameOut;
        }

        /// <summary>
        /// Needs the file opened for reading. It copies the header into String entries, reads the
        /// model name, resolves the model through modelFile, and hands the body to ParseModel. It
        /// then checks the closing ENDE and closes the reader. The isAdalinOneOne flag turns the
        /// first header line into an Extents entry.
        /// </summary>
        public void ParseFile(bool isAdalinOneOne)
        {
            string line = "";

            // _contents is not cleared here, so a second call appends to the entries already held.
            objectId = 0;
            lineId = 0;

            if (GetNextWord() != "SCNT")
            {
                throw new Exception("SCNT tag missing");
            }
            // The first header line both fixes lineTerminator and starts contentDescription.
            contentDescription = GetStringUntilEOLAndDetectLineTerminator();
            _contents.Add(new Content(ContentType.String, "SCNT" + lineTerminator, lineId));
            // In this mode the header line becomes an Extents entry when it holds four numbers;
            // otherwise GetAdalinCoordsExtents returns it as text with the terminator already
            // added.
            if (isAdalinOneOne)
            {
                _contents.Add(this.GetAdalinCoordsExtents(contentDescription));
            }
            else
            {
                _contents.Add(new Content(ContentType.String, contentDescription + lineTerminator, lineId));
            }
            // Every header line is stored, including the one that ends the loop. Only lines before
            // the "////" or MTID line are joined into contentDescription, always with CRLF between
            // them.
            do
            {
                line = GetStringUntilEOL(false);
                _contents.Add(new Content(ContentType.String, line + lineTerminator, lineId));
                if (line.PadRight(4).Substring(0, 4) == "////" || line.PadRight(4).Substring(0, 4) == "MTID")
                    break;
                contentDescription += "\r\n" + line;
            } while (true);
            // Lines after "////" up to MTID are stored as text; an empty line or end of stream
            // raises msgInterlisTagMissing for MTID.
            if (line.PadRight(4).Substring(0, 4) != "MTID")
            {
                do
                {
                    line = GetStringUntilEOL(false);
                    _contents.Add(new Content(ContentType.String, line + lineTerminator, lineId));
                    if (line == "")
                    {
                        throw new Exception("msgInterlisTagMissing", new Exception("MTID"));
                    }
                } while (line.PadRight(4, ' ').Substring(0, 4) != "MTID");
            }
            // The transfer name is everything after the first five characters, trimmed; "MTID  T1"
            // gives "T1".
            transferName = line.Substring(5, line.Length - 5).Trim();

            if (GetNextWord() != "MODL")
            {
                throw new Exception("msgInterlisTagMissing", new Exception("MODL"));
            }
            modelName = GetStringUntilEOL(true).Trim();
            // Stored as a ModelName entry so that SaveFile can write the name held in modelName,
            // which SetModelName may change, instead of this text.
            _contents.Add(new Content(ContentType.ModelName, "MODL " + modelName + lineTerminator, lineId));
            if (verbose == true)
            {
                Console.WriteLine("MODL " + modelName);
            }

            Model model = null;
            // The model must exist in the ILI1File, or parsing stops with msgInterlisIliModelError
            // carrying the name.
            if (modelFile.GetModelByName(modelName, ref model) == false)
            {
                throw new Exception("msgInterlisIliModelError", new Exception(modelName));
            }

            // ParseModel reads everything up to and including EMOD.
            ParseModel(ref model);

            if (GetNextWord() != "ENDE")
            {
                throw new Exception("msgInterlisTagMissing", new Exception("ENDE"));
            }
            _contents.Add(new Content(ContentType.String, "ENDE" + lineTerminator, lineId));
            // The reader is closed here and sr becomes null, so no reading helper can run again
            // until OpenFile is called. SaveFile needs a separate OpenFile in a writing mode.
            sr.Close();
            sr = null;
            fsr.Close();

            if (outOfBoundsError)
            {
                throw new Exception("outOfDomainExtents");
            }
        }

        /// <summary>
        /// Builds one Point per CoordinatesData found in Point entries, in entry order, each
        /// carrying its entry's ObjectId. Elements of an object[] entry come out in array order.
        /// Extents entries are not included.
        /// </summary>
        public Point[] GetCoordinates(int maxObjectsProcessed, out bool objectsCountLimited)
        {
            ArrayList coords = new ArrayList();
            objectsCountLimited = false;

            for (int i = 0; i < _contents.Count; i++)
            {
                Content content = (Content)_contents[i];
                if (content != null && content.Type == ContentType.Point)
                {
                    // ObjectId holds the lineId value, so the limit applies to the line position.
                    // With a limit of 1000, the first Point entry stamped 1000 or higher stops the
                    // walk and sets the flag.
                    if (content.ObjectId >= maxObjectsProcessed)
                    {
                        objectsCountLimited = true;
                        break;
                    }
                    if (content.Data.GetType() == typeof(CoordinatesData))
                    {
                        CoordinatesData cd = (CoordinatesData)content.Data;
                        Point pt = new Point(content.ObjectId, cd.Coordinates[0], cd.Coordinates[1], cd.Coordinates[2]);
                        coords.Add(pt);
                    }
                    else if (content.Data.GetType() == typeof(object[]))
                    {
                        object[] data = (object[])content.Data;
                        for (int j = 0; j < data.Length; j++)
                        {
                            if (data[j].GetType() == typeof(CoordinatesData))
                            {
                                CoordinatesData cd = (CoordinatesData)data[j];
                                Point pt = new Point(content.ObjectId, cd.Coordinates[0], cd.Coordinates[1], cd.Coordinates[2]);
                                coords.Add(pt);
                            }
                        }
                    }
                }
            }
            return coords.ToArray(typeof(Point)) as Point[];
        }

        /// <summary>
        /// Copies E, N, H from the array back into each coordinate set in the same order
        /// GetCoordinates produced them. The array must hold at least one point per set, or an
        /// IndexOutOfRangeException is thrown; a limited GetCoordinates result is shorter than
        /// that.
        /// </summary>
        public void SetCoordinates(Point[] points)
        {
            int pointIndex = 0;
            for (int i = 0; i < _contents.Count; i++)
            {
                Content content = (Content)_contents[i];
                if (content != null && content.Type == ContentType.Point)
                {
                    if (content.Data.GetType() == typeof(CoordinatesData))
                    {
                        CoordinatesData cd = (CoordinatesData)content.Data;
                        cd.Coordinates = new double[] { points[pointIndex].E, points[pointIndex].N, points[pointIndex].H };
                        content.Data = cd;
                        pointIndex++;
                    }
                    else if (content.Data.GetType() == typeof(object[]))
                    {
                        object[] data = (object[])content.Data;
                        // Counts the sets inside one object[] entry. With two sets starting at
                        // pointIndex k, they take points k and k+1, and pointIndex then advances
                        // by 2.
                        int indexCorrection = 0;
                        for (int j = 0; j < data.Length; j++)
                        {
                            if (data[j].GetType() == typeof(CoordinatesData))
                            {
                                CoordinatesData cd = (CoordinatesData)data[j];
                                cd.Coordinates = new double[] { points[pointIndex + indexCorrection].E, points[pointIndex + indexCorrection].N, points[pointIndex + indexCorrection].H };
                                data[j] = cd;
                                indexCorrection++;
                            }
                        }
                        content.Data = data;
                        pointIndex += indexCorrection;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list itself, so later changes by the caller or by this class are seen
        /// by both.
        /// </summary>
        public ArrayList GetContents()
        {
            return _contents;
        }

        /// <summary>
        /// Replaces the list outright; SaveFile, GetCoordinates and SetCoordinates then work on the
        /// new list.
        /// </summary>
        public void SetContents(ArrayList fileContents)
        {
            _contents = fileContents;
        }

        /// <summary>
        /// Reads the first Extents entry as a minimum point (indices 0 to 2) and a maximum point
        /// (indices 3 to 5). Returns null when no header was turned into extents.
        /// </summary>
        public Point[] GetExtents()
        {
            for (int i = 0; i < _contents.Count; i++)
            {
                Content content = (Content)_contents[i];
                if (content != null && content.Type == ContentType.Extents)
                {
                    CoordinatesData cd = (CoordinatesData)content.Data;
                    Point min = new Point(cd.Coordinates[0], cd.Coordinates[1], cd.Coordinates[2]);
                    Point max = new Point(cd.Coordinates[3], cd.Coordinates[4], cd.Coordinates[5]);
                    return new Point[] { min, max };
                }
            }
            return null;
        }

        /// <summary>
        /// Writes into the first Extents entry's arrays in place. If the argument does not hold
        /// exactly two points, or there is no Extents entry, nothing changes and no error is
        /// raised.
        /// </summary>
        public void SetExtents(Point[] points)
        {
            if (points.Length == 2)
            {
                for (int i = 0; i < _contents.Count; i++)
                {
                    Content content = (Content)_contents[i];
                    if (content != null && content.Type == ContentType.Extents)
                    {
                        CoordinatesData cd = (CoordinatesData)content.Data;
                        cd.Coordinates[0] = points[0].E;
                        cd.Coordinates[1] = points[0].N;
                        cd.Coordinates[2] = points[0].H;
                        cd.Coordinates[3] = points[1].E;
                        cd.Coordinates[4] = points[1].N;
                        cd.Coordinates[5] = points[1].H;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ParseFile also assigns this field, so SaveFile writes whichever value was set last in
        /// the MODL line.
        /// </summary>
        public void SetModelName(string modelName)
        {
            this.modelName = modelName;
        }

        /// <summary>
        /// Reads words until EMOD. Each TOPI starts a topic that must exist in the model, and its
        /// TABL sections are handed to ParseTable until ETOP. Any other word is stored with the
        /// rest of its line. ParseTable reports control conditions through exceptions whose message
        /// starts with "****", which this method turns into loop control.
        /// </summary>
        private void ParseModel(ref Model model)
        {
            string word = "";
            string itfTopicName = "";
            string itfTableName = "";

            do
            {
                word = GetNextWord();
                if (word == "TOPI")
                {
                    itfTopicName = GetStringUntilEOL(true).Trim();
                    _contents.Add(new Content(ContentType.String, "TOPI " + itfTopicName + lineTerminator, lineId));
                    if (verbose == true)
                    {
                        Console.WriteLine("TOPI " + itfTopicName);
                    }

                    Topic topic = null;
                    // GetTopicByName fills topic; when it fails, the whole parse stops with
                    // msgInterlisIliModelError for the topic name.
                    if (modelFile.GetTopicByName(itfTopicName, ref model, ref topic) == true)
                    {
                        topic.GetTables();
                        int tableIndex = 0;
                        do // loop for multiple TABL
                        {
                            word = GetNextWord();
                            if (word == "TABL")
                            {
                                itfTableName = GetStringUntilEOL(true).Trim(); // avoid spaces after table name
                                _contents.Add(new Content(ContentType.String, "TABL " + itfTableName + lineTerminator, lineId));
                                // Repeats while ParseTable reports that it has read the TABL
                                // header of a different table; the table is looked up again by the
                                // current name on each pass.
                                do
                                {
                                    Table table = topic.GetTableByName(itfTableName);
                                    try
                                    {
                                        ParseTable(itfTableName, ref table);
                                        tableIndex++;
                                    }
                                    catch (Exception ex)
                                    {
                                        // "****ETOP" means ParseTable reached the end of the topic
                                        // and ends the table loop. "****TABL" means the table was
                                        // not found in the model. Any other "****Name" is the name
                                        // of a table whose header was already read, so the loop
                                        // retries with that name; "****Roads" continues with
                                        // "Roads".
                                        if (ex.Message.PadRight(4, ' ').Substring(0, 4) == "****")
                                        {
                                            if (ex.Message == "****ETOP")
                                            {
                                                word = "ETOP";
                                                break;
                                            }
                                            else if (ex.Message == "****TABL")
                                            {
                                                throw new Exception("msgInterlisIliTableError", new Exception(itfTableName));
                                            }
                                            else
                                            {
                                                tableIndex++;
                                                itfTableName = ex.Message.Substring(4, ex.Message.Length - 4);
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            throw ex;
                                        }
                                    }
                                    // Leaves the retry loop after a table is parsed without a
                                    // "****" signal.
                                    break;
                                } while (true);
                            }
                            else if (word != "ETOP")
                            {
                                throw new Exception("msgInterlisTableTagMissing", new Exception(itfTopicName));
                            }
                        } while (word != "ETOP"); // loop for multiple TABL
                        _contents.Add(new Content(ContentType.String, "ETOP" + lineTerminator, lineId));
                    }
                    else
                    {
                        throw new Exception("msgInterlisIliModelError", new Exception(itfTopicName));
                    }
                }
                else if (word != "EMOD")
                {
                    // Model-level words other than TOPI, such as an EMOD that is not yet reached,
                    // are copied with the rest of their line.
                    _contents.Add(new Content(ContentType.String, word + " " + GetStringUntilEOL(true) + lineTerminator, lineId));
                }
            } while (word != "EMOD");
            _contents.Add(new Content(ContentType.String, "EMOD" + lineTerminator, lineId));
        }

        /// <summary>
        /// Called after the TABL line has been stored. A table with geometry attributes works
        /// through GetGeometryTablesCount sections. The section named like the table holds the OBJE
        /// rows; each section named Table_Attribute holds the vertices of one line attribute. A
        /// table without geometry is copied line by line up to ETAB.
        /// </summary>
        private void ParseTable(string itfTableName, ref Table table)
        {
            string line = "";

            bool isPolygon = false;

            // This message becomes msgInterlisIliTableError in ParseModel.
            if (table == null)
            {
                throw new Exception("****TABL");
            }

            ArrayList geomAttrs = table.ContainsGeometry();
            int geomTablesCount = table.GetGeometryTablesCount();
            if (geomAttrs != null && geomTablesCount > 0)
            {
                Attribute geomAttr = null;
                for (int iGeomTables = 0; iGeomTables < geomTablesCount; )
                {
                    // ParseModel read only the first section's TABL header, so each later
                    // section's header is read here. Only one word of the name is read. ETOP
                    // instead ends the topic through "****ETOP".
                    if (iGeomTables > 0)
                    {
                        string word = GetNextWord();
                        if (word == "TABL")
                        {
                            itfTableName = GetNextWord();
                            _contents.Add(new Content(ContentType.String, "TABL " + itfTableName + lineTerminator, lineId));
                        }
                        else if (word == "ETOP")
                        {
                            throw new Exception("****ETOP");
                        }
                        else
                        {
                            throw new Exception("msgInterlisTagMissing", new Exception(itfTableName));
                        }
                    }

                    // The main table: each logical line is dispatched on its first four characters
                    // until the ETAB line, which is stored too.
                    if (itfTableName == table.GetName())
                    {
                        if (verbose == true)
                        {
                            Console.WriteLine("TABL " + itfTableName);
                        }

                        do
                        {
                            line = GetLogicalLine();
                            Content content = null;

                            string keyword = line.PadRight(0, ' ').Substring(0, 4);
                            switch (keyword)
                            {
                                // Every POINT or AREA attribute is extracted from the same OBJE
                                // line. When the table has several geometry attributes, the
                                // placeholders are numbered by their position in contents, for
                                // example {$E1$} for the second set. line is replaced by that
                                // text, so each later set's LineData builds on the earlier
                                // placeholders and the last set holds them all.
                                case "OBJE":
                                    {
                                        objectId++;
                                        isPolygon = false;

                                        List<Content> contents = new List<Content>();
                                        for (int iGeom = 0; iGeom < geomAttrs.Count; iGeom++)
                                        {
                                            geomAttr = (Attribute)geomAttrs[iGeom];
                                            if (geomAttr.GetDomain().GetGeometry() == "POINT" ||
                                                geomAttr.GetDomain().GetGeometry() == "AREA") // only point coordinates must be transformed
                                            {
                                                Content coordSet = ExtractCoords(line, ref table, ref geomAttr, false);
                                                if (geomAttrs.Count > 1 &&
                                                    coordSet.Data.GetType() == typeof(CoordinatesData))
                                                {
                                                    CoordinatesData coords = (CoordinatesData)coordSet.Data;
                                                    coords.LineData = ((CoordinatesData)coordSet.Data).LineData.Replace("{$E$}", "{$E" + contents.Count + "$}").Replace("{$N$}", "{$N" + contents.Count + "$}").Replace("{$H$}", "{$H" + contents.Count + "$}");
                                                    line = ((CoordinatesData)coordSet.Data).LineData;
                                                }
                                                contents.Add(coordSet);
                                            }
                                        }
                                        // One set is stored directly. Several sets become one
                                        // Point entry holding their Data in an object[]. No set at
                                        // all leaves content null, so the raw line is stored as
                                        // text below.
                                        if (contents.Count == 1)
                                        {
                                            content = contents[0];
                                        }
                                        else if (contents.Count > 1)
                                        {
                                            object[] coords = new object[contents.Count];
                                            for (int i = 0; i < contents.Count; i++)
                                            {
                                                coords[i] = contents[i].Data;
                                            }
                                            content = new Content(ContentType.Point, coords, contents[0].ObjectId);
                                        }
                                        break;
                                    }
                                // Vertex lines read their coordinates starting at word 1. They
                                // belong to the POLYLINE attribute, or to POLITEM after an AREA or
                                // POLY line in the same object.
                                case "STPT":
                                case "ARCP":
                                case "LIPT":
                                    {
                                        if (!isPolygon)
                                        {
                                            geomAttr = table.GetGeomAttributeByType("POLYLINE");
                                        }
                                        else
                                        {
                                            geomAttr = table.GetGeomAttributeByType("POLITEM");
                                        }
                                        if (geomAttr != null)
                                        {
                                            content = ExtractCoords(line, ref table, ref geomAttr, true);
                                        }
                                        break;
                                    }
                                // Switches vertex handling to the polygon attribute until the next
                                // OBJE line clears the flag.
                                case "AREA":
                                case "POLY":
                                    {
                                        isPolygon = true;
                                        break;
                                    }
                                // SYMB and TEXT reuse the geometry attribute chosen last by an
                                // OBJE or vertex line, with coordinates at word 2 or 3 as set in
                                // the ExtractCoords overload. Before any such line they are stored
                                // as plain text.
                                case "SYMB":
                                case "TEXT":
                                    {
                                        if (geomAttr != null)
                                        {
                                            content = ExtractCoords(line, ref geomAttr, keyword);
                                        }
                                        break;
                                    }
                            }

                            // Before a line is stored, FIX data is turned into single-line free
                            // format by FixToFreeLine. Other formats only have the "\n " joint
                            // inserted by GetLogicalLine in front of CONT changed back to
                            // "\nCONT". The terminator is appended in both cases.
                            if (content != null)
                            {
                                if (content.Type == ContentType.String)
                                {
                                    if (modelFile.format == "FIX")
                                    {
                                        content.Data = this.FixToFreeLine((string)content.Data) + lineTerminator;
                                    }
                                    else
                                    {
                                        content.Data = ((string)content.Data).Replace("\n CONT", "\nCONT") + lineTerminator;
                                    }
                                }
                                else if (content.Data.GetType() == typeof(CoordinatesData))
                                {
                                    CoordinatesData cdata = (CoordinatesData)content.Data;
                                    if (modelFile.format == "FIX")
                                    {
                                        cdata.LineData = this.FixToFreeLine(cdata.LineData) + lineTerminator;
                                    }
                                    else
                                    {
                                        cdata.LineData = cdata.LineData.Replace("\n CONT", "\nCONT") + lineTerminator;
                                    }
                                    content.Data = cdata;
                                }
                                else if (content.Data.GetType() == typeof(object[]))
                                {
                                    // Only the last CoordinatesData is normalised, because its
                                    // LineData carries every placeholder and it is the only text
                                    // SaveFile writes for this entry.
                                    CoordinatesData cdata = null;
                                    object[] data = (object[])content.Data;
                                    for (int i = data.Length - 1; i >= 0; i--)
                                    {
                                        if (data[i].GetType() == typeof(CoordinatesData))
                                        {
                                            cdata = (CoordinatesData)data[i];
                                            if (modelFile.format == "FIX")
                                            {
                                                cdata.LineData = this.FixToFreeLine(cdata.LineData) + lineTerminator;
                                            }
                                            else
                                            {
                                                cdata.LineData = cdata.LineData.Replace("\n CONT", "\nCONT") + lineTerminator;
                                            }
                                            data[i] = cdata;
                                            content.Data = data;
                                            break;
                                        }
                                    }
                                    // No element held coordinates, so the first element's text is
                                    // stored as a String entry in place of the Point entry.
                                    if (cdata == null)
                                    {
                                        string data1 = data[0].ToString();
                                        if (modelFile.format == "FIX")
                                        {
                                            data1 = this.FixToFreeLine(data1) + lineTerminator;
                                        }
                                        else
                                        {
                                            data1 = data1.Replace("\n CONT", "\nCONT") + lineTerminator;
                                        }
                                        content = new Content(ContentType.String, data1, content.ObjectId);
                                    }
                                }
                                _contents.Add(content);
                            }
                            else
                            {
                                if (modelFile.format == "FIX")
                                {
                                    _contents.Add(new Content(ContentType.String, FixToFreeLine(line) + lineTerminator, lineId));
                                }
                                else
                                {
                                    _contents.Add(new Content(ContentType.String, line.Replace("\n CONT", "\nCONT") + lineTerminator, lineId));
                                }
                            }
                        } while (line.PadRight(4, ' ').Substring(0, 4) != "ETAB");
                        iGeomTables++;
                    }
                    else
                    {
                        // A helper section must be named after the table plus "_" and an attribute
                        // name. For table "Roads", "Roads_Axis" matches, with "Axis" as the
                        // attribute.
                        if (itfTableName.PadRight(table.GetName().Length + 1, ' ').Substring(0, table.GetName().Length + 1) == table.GetName() + "_")
                        {
                            if (verbose == true)
                            {
                                Console.WriteLine("TABL " + itfTableName);
                            }
                            string geomAttrName = itfTableName.Substring(table.GetName().Length + 1, itfTableName.Length - table.GetName().Length - 1);
                            if (table.GetAttributeByName(geomAttrName) != null)
                            {
                                // A null result means the attribute exists but is not a geometry
                                // attribute, and the section is copied line by line.
                                geomAttr = table.GetGeomAttributeByName(geomAttrName, true);
                                if (geomAttr != null)
                                {
                                    // Line-type geometry sections have their STPT, ARCP and LIPT
                                    // lines extracted with coordinates at word 1. An empty logical
                                    // line, including end of stream, raises
                                    // msgInterlisEmptyLineOrEOF. Other geometry kinds are copied
                                    // physical line by physical line.
                                    switch (geomAttr.GetDomain().GetGeometry())
                                    {
                                        case "POLYLINE":
                                        case "SURFACE":
                                        case "AREA":
                                            {
                                                do
                                                {
                                                    line = GetLogicalLine();
                                                    if (line != "")
                                                    {
                                                        Content content = null;
                                                        List<Content> contents = new List<Content>();
                                                        string keyword = line.PadRight(4, ' ').Substring(0, 4);
                                                        switch (keyword)
                                                        {
                                                            case "STPT":
                                                            case "ARCP":
                                                            case "LIPT":
                                                                {
                                                                    content = ExtractCoords(line, ref table, ref geomAttr, true);
                                                                    break;
                                                                }
                                                        }

                                                        if (content != null)
                                                        {
                                                            if (content.Type == ContentType.String)
                                                            {
                                                                if (modelFile.format == "FIX")
                                                                {
                                                                    content.Data = this.FixToFreeLine((string)content.Data) + lineTerminator;
                                                                }
                                                                else
                                                                {
                                                                    content.Data = ((string)content.Data).Replace("\n CONT", "\nCONT") + lineTerminator;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                CoordinatesData cdata = (CoordinatesData)content.Data;
                                                                if (modelFile.format == "FIX")
                                                                {
                                                                    cdata.LineData = this.FixToFreeLine(cdata.LineData) + lineTerminator;
                                                                }
                                                                else
                                                                {
                                                                    cdata.LineData = cdata.LineData.Replace("\n CONT", "\nCONT") + lineTerminator;
                                                                }
                                                                content.Data = cdata;
                                                            }
                                                            _contents.Add(content);
                                                        }
                                                        else
                                                        {
                                                            if (modelFile.format == "FIX")
                                                            {
                                                                _contents.Add(new Content(ContentType.String, FixToFreeLine(line) + lineTerminator, lineId));
                                                            }
                                                            else
                                                            {
                                                                _contents.Add(new Content(ContentType.String, line.Replace("\n CONT", "\nCONT") + lineTerminator, lineId));
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        throw new Exception("msgInterlisEmptyLineOrEOF", new Exception(itfTableName));
                                                    }
                                                } while (line.PadRight(4, ' ').Substring(0, 4) != "ETAB");
                                                break;
                                            }
                                        default:
                                            {
                                                do
                                                {
                                                    line = GetStringUntilEOL(true);
                                                    if (modelFile.format == "FIX")
                                                    {
                                                        _contents.Add(new Content(ContentType.String, FixToFreeLine(line) + lineTerminator, lineId));
                                                    }
                                                    else
                                                    {
                                                        _contents.Add(new Content(ContentType.String, line.Replace("\n CONT", "\nCONT") + lineTerminator, lineId));
                                                    }
                                                } while (line.PadRight(4, ' ').Substring(0, 4) != "ETAB");
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    do
                                    {
                                        line = GetStringUntilEOL(false);
                                        if (modelFile.format == "FIX")
                                        {
                                            _contents.Add(new Content(ContentType.String, FixToFreeLine(line) + lineTerminator, lineId));
                                        }
                                        else
                                        {
                                            _contents.Add(new Content(ContentType.String, line.Replace("\n CONT", "\nCONT") + lineTerminator, lineId));
                                        }
                                    } while (line.PadRight(4, ' ').Substring(0, 4) != "ETAB");
                                }
                            }
                            else
                            {
                                // The section belongs to no attribute of this table. Sending its
                                // name back as "****Name" makes ParseModel restart with that name
                                // as a table of its own.
                                throw new Exception("****" + itfTableName);
                            }
                        }
                        else
                        {
                            // A section not prefixed with this table's name starts another table,
                            // handled by ParseModel the same way.
                            throw new Exception("****" + itfTableName);
                        }
                        iGeomTables++;
                    }
                }
            }
            else
            {
                // Tables without geometry are copied by logical line. An empty line is stored as
                // an empty text line, unless the stream is exhausted, which raises
                // msgInterlisEmptyLineOrEOF.
                do
                {
                    line = GetLogicalLine();
                    if (line == "" && sr.Peek() < 0)
                    {
                        throw new Exception("msgInterlisEmptyLineOrEOF", new Exception(itfTableName));
                    }
                    if (modelFile.format == "FIX")
                    {
                        _contents.Add(new Content(ContentType.String, FixToFreeLine(line) + lineTerminator, lineId));
                    }
                    else
                    {
                        _contents.Add(new Content(ContentType.String, line.Replace("\n CONT", "\nCONT") + lineTerminator, lineId));
                    }
                } while (line.PadRight(4, ' ').Substring(0, 4) != "ETAB");
            }
        }

        /// <summary>
        /// On an OBJE line, the east word sits two words after the table's attribute index,
        /// skipping the keyword and the word after it. Vertex lines start at word 1, right after
        /// the keyword.
        /// </summary>
        private Content ExtractCoords(string line, ref Table table, ref Attribute geomAttr, bool isVertex)
        {
            int xIndex = 0;
            if (!isVertex)
            {
                xIndex = table.GetAttributeIndex(geomAttr) + 2;
            }
            else
            {
                xIndex = 1; // after OBJE
            }

            return this.ExtractCoordsAtIndex(line, ref geomAttr, xIndex);
        }

        /// <summary>
        /// Word positions count from 0 at the keyword: TEXT puts east at word 3, SYMB at word 2,
        /// and any other keyword at word 1.
        /// </summary>
        private Content ExtractCoords(string line, ref Attribute geomAttr, string entityType)
        {
            int xIndex = 0;
            switch (entityType)
            {
                case "TEXT":
                    {
                        xIndex = 3;
                        break;
                    }
                case "SYMB":
                    {
                        xIndex = 2;
                        break;
                    }
                default:
                    {
                        xIndex = 1;
                        break;
                    }
            }

            return this.ExtractCoordsAtIndex(line, ref geomAttr, xIndex);
        }

        /// <summary>
        /// Walks the line character by character, counting non-empty words. The word at index gives
        /// east, the next gives north, and for COORD3 domains the one after gives height. Those
        /// words are replaced in the text by {$E$}, {$N$} and {$H$}, and the values and domain
        /// formats go into a Point entry. A non-numeric or "@" east word, or a non-numeric north
        /// word, returns the unchanged line as a String entry.
        /// </summary>
        private Content ExtractCoordsAtIndex(string line, ref Attribute geomAttr, int index)
        {
            double xCoord = 0.0;
            double yCoord = 0.0;
            double zCoord = 0.0;
            int eastPos = 0;
            int northPos = 0;
            int heightPos = 0;
            string currWord = "";
            string eastStrFormat = null;
            string northStrFormat = null;
            string heightStrFormat = null;
            int attributeIndex = 0;
            string lineOut = "";

            for (int i = 0; i < line.Length; i++)
            {
                currWord += line.Substring(i, 1);
                lineOut += line.Substring(i, 1);
                // A word ends at a space, a tab or the last character. currWord then still holds
                // the trailing separator, which Trim removes in comparisons and the double parse
                // accepts as trailing white space.
                if (line.Substring(i, 1) == " " || line.Substring(i, 1) == "\t" || i == line.Length - 1) // end of word
                {
                    if (currWord.Trim() != "")
                    {
                        attributeIndex++;
                        // An undefined value of two undefined codes stops the scan. The result is
                        // a Point entry with coordinates 0, 0, 0, null formats and no
                        // placeholders, so SaveFile writes the line unchanged while GetCoordinates
                        // still returns a point for it.
                        if (currWord.Trim() == modelFile.codeUndefined + modelFile.codeUndefined)
                        {
                            lineOut = line;
                            break;
                        }
                        else if (currWord.Trim() == modelFile.codeContinue || currWord.Trim() == "CONT") // continue of the line - go ahead without increasing the attr index
                        {
                            attributeIndex--;
                        }
                        else if (attributeIndex - 1 == index) // current word is X coord
                        {
                            // i is the separator after the word, so i - 1 is the word's last
                            // character, which ReplaceAttributeInString expects.
                            eastPos = i - 1;
                            if (currWord.Trim() != "@")
                            {
                                try
                                {
                                    xCoord = Convert.ToDouble(currWord, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                    lineOut = line;
                                    return new Content(ContentType.String, lineOut, lineId);
                                }
                            }
                            else
                            {
                                lineOut = line;
                                return new Content(ContentType.String, lineOut, lineId);
                            }
                        }
                        else if (attributeIndex - 1 == index + 1) // current word is Y coord
                        {
                            // A word that ends the line has no separator after it, so its last
                            // character is i itself.
                            if (i == line.Length - 1) // 2D OOLINE
                            {
                                northPos = i;
                            }
                            else
                            {
                                northPos = i - 1;
                            }

                            try
                            {
                                yCoord = Convert.ToDouble(currWord, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                lineOut = line;
                                return new Content(ContentType.String, lineOut, lineId);
                            }

                            // For "LIPT 600000.000 200000.000", eastPos is 14 and northPos 25.
                            // Replacing east gives "LIPT {$E$} 200000.000", five characters
                            // shorter, so northPos moves to 20 and the north replacement yields
                            // "LIPT {$E$} {$N$}".
                            if (geomAttr.GetDomain().GetType().ToString() == "dortavel.geodesy.parsers.ili.COORD2")
                            {
                                zCoord = 0d;
                                COORD2 domain = (COORD2)geomAttr.GetDomain();
                                eastStrFormat = domain.GetEastFormat();
                                northStrFormat = domain.GetNorthFormat();
                                heightStrFormat = null;
                                lineOut = ReplaceAttributeInString(line, "{$E$}", eastPos);
                                if (lineOut.Length != line.Length)
                                {
                                    northPos += lineOut.Length - line.Length;
                                }
                                lineOut = ReplaceAttributeInString(lineOut, "{$N$}", northPos);
                                break;
                            }
                        }
                        else if (attributeIndex - 1 == index + 2 && geomAttr.GetDomain().GetType().ToString() == "dortavel.geodesy.parsers.ili.COORD3") // current word is Z coord
                        {
                            if (i == line.Length - 1) // 3D OOLINE
                            {
                                heightPos = i;
                            }
                            else
                            {
                                heightPos = i - 1;
                            }

                            // A height that does not parse stays as text with no {$H$} placeholder
                            // and a null format, so a new height given through SetCoordinates is
                            // not written.
                            bool ignoreHeight = false;
                            try
                            {
                                zCoord = Convert.ToDouble(currWord, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                zCoord = 0.0;
                                ignoreHeight = true;
                            }
                            COORD3 domain = (COORD3)geomAttr.GetDomain();
                            eastStrFormat = domain.GetEastFormat();
                            northStrFormat = domain.GetNorthFormat();
                            lineOut = ReplaceAttributeInString(line, "{$E$}", eastPos);
                            if (lineOut.Length != line.Length)
                            {
                                northPos += lineOut.Length - line.Length;
                            }
                            lineOut = ReplaceAttributeInString(lineOut, "{$N$}", northPos);
                            // The line lengths are compared after both earlier replacements, so
                            // heightPos shifts by their combined change.
                            if (lineOut.Length != line.Length)
                            {
                                heightPos += lineOut.Length - line.Length;
                            }
                            if (!ignoreHeight)
                            {
                                heightStrFormat = domain.GetHeightFormat();
                                lineOut = ReplaceAttributeInString(lineOut, "{$H$}", heightPos);
                            }
                            else
                            {
                                heightStrFormat = null;
                            }
                            break;
                        }
                        currWord = "";
                    }
                }
            }
            // Reached after a break or at the end of the line. When the domain is neither COORD2
            // nor COORD3, the values are kept but lineOut is the whole original line with no
            // placeholders.
            CoordinatesData data = new CoordinatesData(lineOut, new double[] { xCoord, yCoord, zCoord }, 
                new string[] { eastStrFormat, northStrFormat, heightStrFormat });
            return new Content(ContentType.Point, data, lineId);
        }

        /// <summary>
        /// Splits the header line into words after turning tabs into spaces and collapsing
        /// whitespace. Four numbers become min E, min N, max E and max N, with heights 0, as an
        /// Extents entry. A line with trailing whitespace splits into five words, and any failed
        /// parse leaves the line as text.
        /// </summary>
        private Content GetAdalinCoordsExtents(string line)
        {
            double[] coords = new double[6];
            string[] words = KeepOnly1Space(line.Replace("\t", " ")).Split(new char[] { ' ' });
            if (words.Length == 4)
            {
                try
                {
                    coords[0] = Convert.ToDouble(words[0], CultureInfo.InvariantCulture);
                    coords[1] = Convert.ToDouble(words[1], CultureInfo.InvariantCulture);
                    coords[2] = 0.0;
                    coords[3] = Convert.ToDouble(words[2], CultureInfo.InvariantCulture);
                    coords[4] = Convert.ToDouble(words[3], CultureInfo.InvariantCulture);
                    coords[5] = 0.0;
                    string eastFormat = null;
                    // The format keeps as many decimals as the source word: "600000.125" gives
                    // "0.000", "-12.5" gives "0.0" once the sign is dropped, and "600000" gives
                    // "0". The min format is reused for max.
                    string value = words[0].Replace("-", "");
                    if (value.IndexOf(".") >= 0)
                    {
                        eastFormat = "0." + new string('0', value.Length - value.IndexOf(".") - 1);
                    }
                    else
                    {
                        eastFormat = "0";
                    }
                    string northFormat = null;
                    value = words[1].Replace("-", "");
                    if (value.IndexOf(".") >= 0)
                    {
                        northFormat = "0." + new string('0', value.Length - value.IndexOf(".") - 1);
                    }
                    else
                    {
                        northFormat = "0";
                    }
                    CoordinatesData data = new CoordinatesData(line, coords, new string[] { eastFormat, northFormat, "0", eastFormat, northFormat, "0" });
                    return new Content(ContentType.Extents, data, lineId);
                }
                catch (Exception) { }
            }
            // The text carries its line terminator on this path, like the String content added in
            // the else branch of ParseFile.
            return new Content(ContentType.String, line + lineTerminator, lineId);
        }

        /// <summary>
        /// Writes every entry to sw in list order and needs OpenFile in a writing mode first. It
        /// does not close or flush, so CloseFile must follow for the StreamWriter to write its
        /// buffered text.
        /// </summary>
        public void SaveFile()
        {
            for (int i = 0; i < _contents.Count; i++)
            {
                Content content = (Content)_contents[i];
                switch (content.Type)
                {
                    case ContentType.ModelName:
                        {
                            // modelName is set by ParseFile, so after a parse this branch writes
                            // "MODL " plus the current name trimmed at the end; the stored text is
                            // used only while it is null.
                            if (modelName != null)
                            {
                                sw.Write("MODL " + modelName.TrimEnd() + lineTerminator);
                            }
                            else
                            {
                                sw.Write((string)content.Data);
                            }
                            break;
                        }
                    case ContentType.String:
                        {
                            sw.Write((string)content.Data);
                            break;
                        }
                    // Writes only min E, min N, max E and max N, each with its own format, two
                    // spaces in front and three between them. The heights at indices 2 and 5 are
                    // never written.
                    case ContentType.Extents:
                        {
                            CoordinatesData data = (CoordinatesData)content.Data;
                            sw.Write("  " +
                                data.Coordinates[0].ToString(data.Formats[0], CultureInfo.InvariantCulture) +
                                "   " +
                                data.Coordinates[1].ToString(data.Formats[1], CultureInfo.InvariantCulture) +
                                "   " +
                                data.Coordinates[3].ToString(data.Formats[3], CultureInfo.InvariantCulture) +
                                "   " +
                                data.Coordinates[4].ToString(data.Formats[4], CultureInfo.InvariantCulture) + lineTerminator
                            );
                            break;
                        }
                    case ContentType.Point:
                        {
                            if (content.Data.GetType() == typeof(CoordinatesData))
                            {
                                CoordinatesData data = (CoordinatesData)content.Data;
                                if (data.LineData.IndexOf("{$E$}") > -1)
                                {
                                    sw.Write(data.LineData.Replace("{$E$}", data.Coordinates[0].ToString(data.Formats[0], CultureInfo.InvariantCulture)).Replace("{$N$}",
                                        data.Coordinates[1].ToString(data.Formats[1], CultureInfo.InvariantCulture)).Replace("{$H$}", data.Coordinates[2].ToString(data.Formats[2], CultureInfo.InvariantCulture)));
                                }
                                else if (data.LineData.IndexOf("{$E") > -1 && data.LineData.IndexOf("{$N") > -1)
                                {
                                    int index = data.LineData.IndexOf("{$E") + 3;
                                    string suffix = data.LineData.Substring(index, data.LineData.IndexOf("$}") - data.LineData.IndexOf("{$E") - 3);
                                    sw.Write(data.LineData.Replace("{$E" + suffix + "$}", data.Coordinates[0].ToString(data.Formats[0], CultureInfo.InvariantCulture)).Replace("{$N" + suffix + "$}",
                                        data.Coordinates[1].ToString(data.Formats[1], CultureInfo.InvariantCulture)).Replace("{$H" + suffix + "$}", data.Coordinates[2].ToString(data.Formats[2], CultureInfo.InvariantCulture)));
                                }
                                else
                                {
                                    // No placeholders at all, as for undefined or unparsed
                                    // coordinates: the stored text is written unchanged.
                                    sw.Write(data.LineData);
                                }
                            }
                            else if (content.Data.GetType() == typeof(object[]))
                            {
                                // The last CoordinatesData holds every numbered placeholder. Each
                                // element j then fills {$Ej$}, {$Nj$} and {$Hj$}, matching the
                                // numbers ParseTable gave as it appended the sets in the same
                                // order.
                                object[] data = (object[])content.Data;
                                string lineData = "";
                                for (int j = data.Length - 1; j >= 0; j--)
                                {
                                    if (data[j].GetType() == typeof(CoordinatesData))
                                    {
                                        lineData = ((CoordinatesData)data[j]).LineData;
                                        break;
                                    }
                                }
                                for (int j = 0; j < data.Length; j++)
                                {
                                    if (data[j].GetType() == typeof(CoordinatesData))
                                    {
                                        CoordinatesData cdata = (CoordinatesData)data[j];
                                        lineData = lineData.Replace("{$E" + j + "$}", cdata.Coordinates[0].ToString(cdata.Formats[0], CultureInfo.InvariantCulture)).Replace("{$N" + j + "$}",
                                            cdata.Coordinates[1].ToString(cdata.Formats[1], CultureInfo.InvariantCulture)).Replace("{$H" + j + "$}", cdata.Coordinates[2].ToString(cdata.Formats[2], CultureInfo.InvariantCulture));
                                    }
                                }
                                sw.Write(lineData);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// lastIndexOfString is the index of a word's last character. The scan goes back to the
        /// nearest space or tab, and everything after it up to that index is replaced by attribute.
        /// Without an earlier separator the word is taken to start at 0, so the text before it is
        /// dropped.
        /// </summary>
        private string ReplaceAttributeInString(string line, string attribute, int lastIndexOfString)
        {
            string result = "";
            int attrStart = 0;

            for (int k = lastIndexOfString - 1; k >= 0; k--)
            {
                if (line.Substring(k, 1).CompareTo(new string(' ', 1)) == 0 || line.Substring(k, 1).CompareTo(new string('\t', 1)) == 0)
                {
                    attrStart = k + 1;
                    break;
                }
            }
            if (attrStart > 0)
            {
                result += line.Substring(0, attrStart);
            }

            result += attribute;

            if (lastIndexOfString < line.Length - 1)
            {
                result += line.Substring(lastIndexOfString + 1, line.Length - lastIndexOfString - 1);
            }

            return result;
        }

        /// <summary>
        /// Returns the characters up to an LF, a CR or a CR LF pair, consuming the break without
        /// returning it and without changing lineId. At end of stream it returns whatever was
        /// gathered.
        /// </summary>
        private string ReadLine()
        {
            int c;
            string word = "";

            while (sr.Peek() >= 0)
            {
                c = sr.Read();
                if (c == 10)
                {
                    return word;
                }
                else if (c == 13)
                {
                    if (sr.Peek() == 10)
                    {
                        c = sr.Read();
                    }
                    return word;
                }
                else
                {
                    word += ((char)c).ToString();
                }
            }
            return word;
        }

        /// <summary>
        /// Skips spaces, tabs and line breaks before a word and returns the word, or "" at end of
        /// stream. Each break adds one to lineId, with CR LF and LF CR each counted once. Words
        /// starting with "!!" or "//" are treated as comments: the rest of their line is skipped
        /// unless the word already ended at a break, and the next word is read.
        /// </summary>
        private string GetNextWord()
        {
            string word;
            int c;
            do // not comment
            {
                word = "";
                c = 0;
                while (sr.Peek() >= 0)
                {
                    c = sr.Read();
                    if (c == 32) // space
                    {
                        if (word != "")
                        {
                            break;
                        }
                    }
                    else if (c == 9) // tab
                    {
                        if (word != "")
                        {
                            break;
                        }
                    }
                    else if (c == 10) // LF
                    {
                        lineId++;
                        if (sr.Peek() == 13)
                        {
                            c = sr.Read();
                        }
                        if (word != "")
                        {
                            break;
                        }
                    }
                    else if (c == 13) // CR
                    {
                        lineId++;
                        if (sr.Peek() == 10)
                        {
                            c = sr.Read();
                        }
                        if (word != "")
                        {
                            break;
                        }
                    }
                    else
                    {
                        word += ((char)c).ToString();
                    }
                }
                if (word.Length > 1 && (word.Substring(0, 2) == "!!" || word.Substring(0, 2) == "//")) // comment
                {
                    if (c != 10 && c != 13) // not encountered EOL in previous loop
                    {
                        GetStringUntilEOL(false);
                    }
                }
                else
                {
                    break; // not comment
                }
            } while (true);
            // The percentage is the byte position over the stream length. The reader's buffering
            // moves the byte position ahead of the characters actually consumed.
            OnProgressing(new InterlisProcessingEventArgs(fileName, Convert.ToInt32(100.0 * (double)sr.BaseStream.Position / (double)sr.BaseStream.Length)));
            return word;
        }

        /// <summary>
        /// The delimiter is consumed but not included in the result; without it the rest of the
        /// stream is returned.
        /// </summary>
        private string GetStringUntil(char delimiter)
        {
            string word = "";
            int c;

            while (sr.Peek() >= 0)
            {
                c = sr.Read();
                if (c == delimiter)
                {
                    break;
                }
                else
                {
                    word += ((char)c).ToString();
                }
            }
            return word;
        }

        /// <summary>
        /// Returns the text of the current line. A leading LF on an empty line is skipped, but a CR
        /// or CR LF ends the read even with no text, returning "". The argument has no effect on
        /// this.
        /// </summary>
        private string GetStringUntilEOL(bool ignoreEmpty)
        {
            // The argument is overwritten here, so every caller gets the behaviour in which a CR
            // on an empty line ends the read.
            ignoreEmpty = false;
            string word = "";
            int c;

            while (sr.Peek() >= 0)
            {
                c = sr.Read();
                if (c == 10) // LF
                {
                    lineId++;
                    if (word != "")
                    {
                        break;
                    }
                }
                else if (c == 13) // CR
                {
                    lineId++;
                    if (sr.Peek() == 10)
                    {
                        c = sr.Read();
                    }
                    if (word != "")
                    {
                        break;
                    }
                    else
                    {
                        if (ignoreEmpty == false)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    word += ((char)c).ToString();
                }
            }
            return word;
        }

        /// <summary>
        /// Reads one line like GetStringUntilEOL, but sets lineTerminator from each break it sees:
        /// "\n" for LF, "\r\n" for CR LF and "\r" for CR alone. Breaks that come before any text
        /// are skipped, and the break ending the text decides the value.
        /// </summary>
        private string GetStringUntilEOLAndDetectLineTerminator()
        {
            string word = "";
            int c;

            while (sr.Peek() >= 0)
            {
                c = sr.Read();
                if (c == 10) // LF
                {
                    lineId++;
                    this.lineTerminator = ("\n");
                    if (word != "")
                    {
                        break;
                    }
                }
                else if (c == 13) // CR
                {
                    lineId++;
                    if (sr.Peek() == 10)
                    {
                        this.lineTerminator = ("\r\n");
                        c = sr.Read();
                    }
                    else
                    {
                        this.lineTerminator = ("\r");
                    }
                    if (word != "")
                    {
                        break;
                    }
                }
                else
                {
                    word += ((char)c).ToString();
                }
            }
            return word;
        }

        /// <summary>
        /// While the line's last character equals codeContinue, the next physical line is appended
        /// after "\n ". ParseTable later turns that joint back into "\nCONT", or FixToFreeLine
        /// folds it away for FIX data.
        /// </summary>
        private string GetLogicalLine()
        {
            string logicalLine = GetStringUntilEOL(false);
            if (logicalLine != "")
            {
                // An empty continuation line leaves the text ending in a space, which ends the
                // loop.
                while (logicalLine.Substring(logicalLine.Length - 1, 1) == modelFile.codeContinue)
                {
                    logicalLine += "\n " + GetStringUntilEOL(false);
                }
            }
            return logicalLine;
        }

        /// <summary>
        /// Drops the continuation code that precedes each joint and every "CONT", and turns tabs
        /// into spaces. KeepOnly1Space then collapses spaces and line breaks, so a multi-line
        /// logical line becomes one line.
        /// </summary>
        private string FixToFreeLine(string line)
        {
            line = line.Replace(modelFile.codeContinue + "\n", "\n");
            line = line.Replace("CONT", "");
            line = line.Replace("\t", " ");
            line = KeepOnly1Space(line);
            return line;
        }

        /// <summary>
        /// Leading spaces, CRs and LFs are dropped, and each later run of them becomes one space,
        /// including a trailing one; "  a \r\n b" gives "a b". Tabs are not treated as whitespace
        /// here.
        /// </summary>
        private string KeepOnly1Space(string text)
        {
            string result = "";

            for (int i = 0; i < text.Length; i++)
            {
                if (text.Substring(i, 1) != " " && text.Substring(i, 1).CompareTo(new string('\n', 1)) != 0 && text.Substring(i, 1).CompareTo(new string('\r', 1)) != 0)
                {
                    result += text.Substring(i, 1);
                }
                else if (result.Length > 0 &&
                    result.Substring(result.Length - 1, 1) != " ")
                {
                    result += " ";
                }
            }
            return result;
        }

        internal void OnProgressing(InterlisProcessingEventArgs e)
        {
            if (this.Progressing != null)
            {
                // Compares raw percentages in either direction. The stored value is raw, and the
                // value reported is rescaled; with base 20 and factor 0.5, a raw 60 is reported as
                // 50.
                if (Math.Abs(e.Percent - _prevPercent) >= 5)
                {
                    _prevPercent = e.Percent;
                    this.Progressing(this, new InterlisProcessingEventArgs(e.Filename, _basePercent + Convert.ToInt32(e.Percent * _percentFactor)));
                }
            }
        }

        /// <summary>
        /// Set before parsing so that several files or phases can share one progress range, for
        /// example base 0 and factor 0.5 for the first half.
        /// </summary>
        public void SetProgressSettings(int basePercent, double percentFactor)
        {
            _basePercent = basePercent;
            _percentFactor = percentFactor;
        }
    }
}
