using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.fileeditor
{
    /// <summary>
    /// Compares two coordinate files point by point and gathers the per-point differences and
    /// warnings about points found in only one file. Warnings and differences build up over
    /// repeated Compare calls on the same instance.
    /// </summary>
    public class FileComparer
    {
        /// <summary>
        /// Structure which stores the coordinate differences
        /// </summary>
        public struct CoordinatesDifferences
        {
            private int _line; // line id in the source (first) file
            private FileLineType.LineContentType _lineType;
            private string _ident;             // ident of the point
            private object[] _coordSource;     // source coordinates [0] = E, [1] = N, [2] = H
            /// <summary>
            /// Entries stay null when the dimension of either point has no planimetry or no height,
            /// and the writer then leaves that field empty.
            /// </summary>
            private object[] _coordDiff;       // difference vector [0] = dE, [1] = dN, [2] = dH

            public CoordinatesDifferences(int line, FileLineType.LineContentType lineType, string ident, object[] coordSource, object[] coordDifferences)
            {
                _line = line;
                _lineType = lineType;
                _ident = ident;
                _coordSource = coordSource;
                _coordDiff = coordDifferences;
            }

            internal int LineId => _line;

            public FileLineType.LineContentType LineContentType => _lineType;

            public string Ident => _ident;

            public object[] SourceCoordinates => _coordSource;

            public object[] Differences => _coordDiff;
        }

        FileManager _file1; // source file
        FileManager _file2; // file to compare: "difference" file or target file
        CultureInfo _language;
        List<CoordinatesDifferences> _differences = new List<CoordinatesDifferences>(); // differences list
        List<WarningMessage> _warnings = new List<WarningMessage>();

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="file1"></param>
        /// <param name="file2"></param>
        /// <param name="language"></param>
        internal FileComparer(ref FileManager file1, ref FileManager file2, CultureInfo language)
        {
            _file1 = file1;
            _file2 = file2;
            _language = language;

        }

        /// <summary>
        /// Function to compare 2 files
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="translations"></param>
        /// <returns></returns>
        internal WarningMessage[] Compare(int mode, double[] translations, string outputWindowName)
        {
            // Mode 1 gives target plus translated source; any other mode gives target minus
            // translated source. For example, E1=100, translation 0.5 and E2=101 give 201.5 in
            // mode 1 and 0.5 otherwise.
            double coeff = -1;
            if (mode == 1) // comparison between original file (file1) and target file (file2)
                coeff = 1;

            // if formats are different
            if (_file1.Format.Name.CompareTo(_file2.Format.Name) != 0)
                _warnings.Add(new WarningMessage(MessageType.FileFormatError, 
                    GridEdit.LangResx.GetString("filecmp_msgFormatDifferent", _language)
                    .Replace("{FILE1}", _file1.Path)
                    .Replace("{FILE2}", _file2.Path),
                    outputWindowName));

            // Get the geometries of the points of the two files
            Geometry[] geom1 = _file1.GetGeometries(false);
            Geometry[] geom2 = _file2.GetGeometries(false);

            // Store the geometries of the two files by using the number of the line as a key for the first file
            Hashtable geom1Hash = new Hashtable();
            // Store also all values in a list to have unique keys (to deal with duplicates)
            List<object> geom1HashKeys = new List<object>();
            for (int i = 0; i < geom1.Length; i++)
            {
                // get the geometry's points
                Point[] pts = null;
                if (geom1[i] != null)
                    pts = geom1[i].GetPoints();
                // if geometry does not exist or there is more than 1 point for the key (like in ENU) => ignore
                if (pts == null || pts.Length != 1)
                {
                    // Fixed header rows and measure files legitimately have no single-point
                    // geometry, so they are skipped without a warning.
                    if (i >= _file1.Format.FixedRows && _file1.Format.FileType != FileType.Measures)
                        _warnings.Add(new WarningMessage(MessageType.GeometryMissing,
                            GridEdit.LangResx.GetString("filecmp_msgGeometryMissing", _language)
                            .Replace("{FILE}", _file1.Path),
                            outputWindowName, MessageSource.Processing, GridEdit.LangResx.GetString("filecmp_msgComparison", _language), importance: MessageImportance.Warning, id: i));
                    continue;
                }
                // ENU: no identifier => line content = key
                else if (_file1.Format.Name.CompareTo("ENU") == 0 || _file2.Format.Name.CompareTo("ENU") == 0)
                {
                    // The key is the boxed int line index, and the value is the same index.
                    geom1Hash.Add(i, i);
                    geom1HashKeys.Add(i);
                    continue;
                }
                else if (pts[0].Id == null) // no identifier, impossible to compare
                {
                    _warnings.Add(new WarningMessage(MessageType.GeometryMissing,
                            GridEdit.LangResx.GetString("filecmp_msgIdentMissing", _language)
                            .Replace("{FILE}", _file1.Path),
                            outputWindowName, MessageSource.Processing, GridEdit.LangResx.GetString("filecmp_msgComparison", _language), importance: MessageImportance.Warning, id: i));
                    continue;
                }

                // Create a key: the identifier of the point
                else if (!geom1Hash.ContainsKey(pts[0].Id)) // NOT existing yet
                {
                    geom1Hash.Add(pts[0].Id, i); // add
                    geom1HashKeys.Add(pts[0].Id);
                }
                else // ALREADY exists => add a suffix to the key for an unique key value
                {
                    // Repeated identifiers get the suffixes _1, _2, and so on, in file order.
                    // Matching by key then pairs the n-th duplicate in one file with the n-th in
                    // the other.
                    int dupCount = 0;
                    string newKey = null;
                    do
                    {
                        dupCount++;
                        // add a number at the end of the key, the only formatting possible is the number
                        newKey = pts[0].Id + "_$duplicate$_" + dupCount;
                    }
                    while (geom1Hash.ContainsKey(newKey)); // if number of duplicates more than 1, count one more time

                    geom1Hash.Add(newKey, i);
                    geom1HashKeys.Add(newKey);
                }
            }
            // Do the same for the geometries of the second file
            Hashtable geom2Hash = new Hashtable();
            List<object> geom2HashKeys = new List<object>();
            for (int i = 0; i < geom2.Length; i++)
            {
                // get the geometry's points
                Point[] pts = null;
                if (geom2[i] != null)
                    pts = geom2[i].GetPoints();
                // if geometry does not exist or there is more than 1 point for the key (like in ENU) => ignore
                if (pts == null || pts.Length != 1)
                {
                    if (i >= _file2.Format.FixedRows && _file2.Format.FileType != FileType.Measures)
                        _warnings.Add(new WarningMessage(MessageType.GeometryMissing,
                            GridEdit.LangResx.GetString("filecmp_msgGeometryMissing", _language)
                            .Replace("{FILE}", _file2.Path),
                            outputWindowName, MessageSource.Processing, GridEdit.LangResx.GetString("filecmp_msgComparison", _language), importance: MessageImportance.Warning, id: i));
                    continue;
                }
                // ENU: no identifier => line content = key
                else if (_file1.Format.Name.CompareTo("ENU") == 0 || _file2.Format.Name.CompareTo("ENU") == 0)
                {
                    geom2Hash.Add(i, i);
                    geom2HashKeys.Add(i);
                    continue;
                }
                else if (pts[0].Id == null) // no identifier, impossible to compare
                {
                    _warnings.Add(new WarningMessage(MessageType.GeometryMissing,
                            GridEdit.LangResx.GetString("filecmp_msgIdentMissing", _language)
                            .Replace("{FILE}", _file2.Path),
                            outputWindowName, MessageSource.Processing, GridEdit.LangResx.GetString("filecmp_msgComparison", _language), importance: MessageImportance.Warning, id: i));
                    continue;
                }

                // Create a key: the identifier of the point
                else if (!geom2Hash.ContainsKey(pts[0].Id)) // NOT existing yet
                {
                    geom2Hash.Add(pts[0].Id, i); // add
                    geom2HashKeys.Add(pts[0].Id);
                }
                else // ALREADY exists => add a suffix to the key for an unique key value
                {
                    int dupCount = 0;
                    string newKey = null;
                    do
                    {
                        dupCount++;
                        // add a number at the end of the key, the only formatting possible is the number
                        newKey = pts[0].Id + "_$duplicate$_" + dupCount;
                    }
                    while (geom2Hash.ContainsKey(newKey)); // if number of duplicates more than 1, count one more time

                    geom2Hash.Add(newKey, i);
                    geom2HashKeys.Add(newKey);

                }
            }

            // Start the comparison: first loop on the first file (source file)
            foreach (object i in geom1HashKeys)
            {
                int fileLine = -1;
                string name = null;
                Geometry ptg1 = null;
                Geometry ptg2 = null;
                try
                {
                    // Failures here are swallowed; name then stays null and the point is skipped
                    // below.
                    fileLine = (int)geom1Hash[i]; // Line index of the geometry of the point in the file (the value is the Key of the hashtable)
                    ptg1 = geom1[fileLine]; // Get the geometry
                    if (ptg1 != null && ptg1.GetPoints()[0].Id != null)
                        name = geom1[fileLine].GetPoints()[0].Id.ToString(); // Get the name of the point to output a potential warning message
                    else
                        name = i.ToString();
                }
                catch (Exception) { }

                // Existing in the second file (the target file)
                if (geom2Hash.ContainsKey(i))
                    ptg2 = geom2[(int)geom2Hash[i]];
                //not existing in the second file (the target file) => do not update, user information
                else
                {
                    _warnings.Add(new WarningMessage(MessageType.PointNotFound,
                        GridEdit.LangResx.GetString("filecmp_msgPointNotCommon", _language)
                        .Replace("{FILE}", _file1.Path)
                        .Replace("{NAME}", name.ToString().TrimEnd()),
                        outputWindowName,
                        MessageSource.Processing,
                        GridEdit.LangResx.GetString("filecmp_msgComparison", _language),
                        importance: MessageImportance.Warning, id: fileLine));
                }

                if (ptg1 != null && ptg2 != null && name != null)
                {
                    // Difference storage
                    object[] dataSource = new object[3] { null, null, null };
                    object[] dataTarget = new object[3] { null, null, null };
                    // Get the points
                    try
                    {
                        Point pt1 = ptg1.GetPoints()[0];
                        Point pt2 = ptg2.GetPoints()[0];

                        // E and EH both carry planimetry, so E/N are filled only when both points
                        // have it. Heights are handled separately below under the same rule.
                        if ((pt1.GetDimension() == Dimension.Position_2D || pt1.GetDimension() == Dimension.PositionAndHeight_3D)
                            && (pt2.GetDimension() == Dimension.Position_2D || pt2.GetDimension() == Dimension.PositionAndHeight_3D))
                        {
                            if (_file1.Format.FileType == FileType.Coordinates || _file1.Format.FileType == FileType.Measures)
                            {
                                dataSource[0] = pt1.E + translations[0];
                                dataSource[1] = pt1.N + translations[1];
                                dataTarget[0] = pt2.E + coeff * (pt1.E + translations[0]);
                                dataTarget[1] = pt2.N + coeff * (pt1.N + translations[1]);
                            }
                            else if (_file1.Format.FileType == FileType.CoordinateDifferences)
                            {
                                dataSource[0] = pt1.E + translations[0];
                                dataSource[1] = pt1.N + translations[1];
                                // For difference files the vectors are compared, but the source
                                // columns still come from the point coordinates.
                                Point[] ptdif1 = ptg1.GetDifferenceVectors();
                                Point[] ptdif2 = ptg2.GetDifferenceVectors();
                                dataTarget[0] = ptdif2[0].E + coeff * (ptdif1[0].E + translations[0]);
                                dataTarget[1] = ptdif2[0].N + coeff * (ptdif1[0].N + translations[1]);
                            }
                        }

                        if ((pt1.GetDimension() == Dimension.Height_1D || pt1.GetDimension() == Dimension.PositionAndHeight_3D)
                            && (pt2.GetDimension() == Dimension.Height_1D || pt2.GetDimension() == Dimension.PositionAndHeight_3D))
                        {
                            if (_file1.Format.FileType == FileType.Coordinates || _file1.Format.FileType == FileType.Measures)
                            {
                                dataSource[2] = pt1.H + translations[2]; ;
                                dataTarget[2] = pt2.H + coeff * (pt1.H + translations[2]);
                            }
                            else if (_file1.Format.FileType == FileType.CoordinateDifferences)
                            {
                                dataSource[2] = pt1.H + translations[2];
                                Point[] ptdif1 = ptg1.GetDifferenceVectors();
                                Point[] ptdif2 = ptg2.GetDifferenceVectors();
                                dataTarget[2] = ptdif2[0].H + coeff * (ptdif1[0].H + translations[2]);
                            }
                        }

                        // The content type of the source line is stored so that the output file
                        // can tag each record with it.
                        FileLineType.LineContentType type = _file1.Lines[fileLine].Type.ContentType;
                        _differences.Add(new CoordinatesDifferences(fileLine, type, name, dataSource, dataTarget));
                    }
                    catch (Exception) { continue; }
                }
            }

            // Comparison has been done from the file1: what's the point of geom2 hash is not serving in the original file => warning
            foreach (object i in geom2HashKeys)
            {
                // Duplicate keys carry the suffix, so the warning text shows the suffixed name.
                int key = (int)geom2Hash[i];

                // the point stored in geom2hash is not existing in geom1
                if (!geom1Hash.ContainsKey(i))
                {
                    _warnings.Add(new WarningMessage(MessageType.PointNotFound,
                        GridEdit.LangResx.GetString("filecmp_msgPointNotCommon", _language)
                        .Replace("{FILE}", _file2.Path)
                        .Replace("{NAME}", Convert.ToString(i).TrimEnd()),
                        outputWindowName,
                        MessageSource.Processing,
                        GridEdit.LangResx.GetString("filecmp_msgComparison", _language),
                        importance: MessageImportance.Warning, id: key));
                }
            }

            geom1 = null;
            geom2 = null;
            geom1HashKeys = null;
            geom2HashKeys = null;
            geom1Hash = null;
            geom2Hash = null;

            return _warnings.ToArray();
        }

        /// <summary>
        /// Get the comparison result (list of differences)
        /// </summary>
        public CoordinatesDifferences[] GetDifferences()
        {
            return _differences.ToArray();
        }

        /// <summary>
        /// Writes comparison results in a txt file
        /// </summary>
        /// <param name="filename">Output filename</param>
        /// <returns>True if success, false otherwise</returns>
        internal bool WriteDifferencesFile(string filename)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // readers out while it is being written.
                fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs);
            }
            catch (Exception)
            {
                try
                {
                    if (sw != null)
                        sw.Close();

                    if (fs != null)
                        fs.Close();
                }
                catch { }

                try
                {
                    // A partly created output file is removed so that a failed call leaves nothing
                    // behind.
                    if (File.Exists(filename))
                        File.Delete(filename);
                }
                catch { }

                return false;
            }

            foreach (CoordinatesDifferences data in _differences)
            {
                // Characters 5-6 of the enum name are used as the record tag. This throws if a
                // name is shorter than seven characters.
                string line = data.LineContentType.ToString().Substring(5, 2) + ";";

                // ident
                if (data.Ident != null) // Ident is rarely null, use for ENU files
                    line += data.Ident + ";";
                else
                    line += ";";

                // Each record has eight fields separated by ';', always in this order: tag, ident,
                // E, N, H, dE, dN, dH. Missing values leave the field empty, so every record has
                // the same column count.
                if (data.SourceCoordinates[0] != null)
                    line += data.SourceCoordinates[0].ToString();
                line += ";";
                if (data.SourceCoordinates[1] != null)
                    line += data.SourceCoordinates[1].ToString();
                line += ";";
                if (data.SourceCoordinates[2] != null)
                    line += data.SourceCoordinates[2].ToString();
                line += ";";

                if (data.Differences[0] != null)
                    line += data.Differences[0].ToString();
                line += ";";
                if (data.Differences[1] != null)
                    line += data.Differences[1].ToString();
                line += ";";
                if (data.Differences[2] != null)
                    line += data.Differences[2].ToString();
                line += ";";

                sw.WriteLine(line);
            }

            sw.Close();
            fs.Close();

            return true;
        }
    }
}
