/*
 * Stores correction grids and ordered sets of them, moves them through a binary GeoSuite file, a
 * text node list or a pair of ESRI ASCII grids, and interpolates corrections from them.
 * InterpolationGridSet.Interpolate asks each grid in turn, and InterpolationGridItem.Interpolate
 * builds one-dimensional Lagrange weights with Weights in each direction and returns null outside
 * the grid or on no-data nodes. A single grid reads and writes its binary file through a one-grid
 * set, because the file header belongs to the set. The set header and each grid's Write and Read
 * must keep the same field order, or later fields are read from the wrong bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace dortavel.geodesy.transint.transformation
{
    /// <summary>
    /// A regular grid of corrections (dE, dN[, dH]) at its nodes, from the lower left node at
    /// CellSize spacing, stored row by row from south to north. It is read and written as a
    /// GeoSuite grid (*.gsg, see InterpolationGridSet) or written as a text list of its nodes.
    /// </summary>
    public class InterpolationGridItem
    {
        private string _name = "";
        private string _description = "";
        private DateTime _date = DateTime.Now;
        private string _fileName = "";
        /// <summary>
        /// Interpolation function of this grid; 0 lets InterpolationGridSet.Interpolate fall back
        /// to the function its caller passes.
        /// </summary>
        private int _function;
        private int _dimension;
        private double[] _lowerLeft = new double[2];
        private double _cellSize;
        private int _cols;
        private int _rows;
        /// <summary>
        /// One array per node, indexed r * _cols + c with row 0 at the south, each holding
        /// _dimension components.
        /// </summary>
        private double[][] _values;

        public InterpolationGridItem()
        {
        }

        /// <summary>
        /// A grid over the perimeter (emin, nmin, emax, nmax): the nodes reach or pass its upper
        /// right corner, one correction per node, rows from south to north and columns from west
        /// to east. Only the first dimension components of each correction are kept.
        /// </summary>
        public InterpolationGridItem(string name, string description, double[] perimeter, double cellSize, int interpolationFunction, int dimension, ref List<double[]> corrections)
        {
            _name = name ?? "";
            _description = description ?? "";
            _function = interpolationFunction;
            _dimension = dimension;
            _lowerLeft = new double[] { perimeter[0], perimeter[1] };
            _cellSize = cellSize;
            // Ceiling makes the last node reach or pass the east edge: from 0 to 1050 at 100,
            // ceil(10.5) + 1 = 12 columns with nodes 0 to 1100; an exact 1000 gives 11 columns
            // ending at 1000.
            _cols = Convert.ToInt32(Math.Ceiling((perimeter[2] - perimeter[0]) / cellSize)) + 1;
            _rows = Convert.ToInt32(Math.Ceiling((perimeter[3] - perimeter[1]) / cellSize)) + 1;
            // The caller must supply exactly one correction per node, ordered row by row from
            // south to north and west to east within a row.
            if (corrections.Count != _cols * _rows)
            {
                throw new ArgumentException("The grid has " + (_cols * _rows) + " nodes but " + corrections.Count + " corrections were given");
            }
            _values = new double[corrections.Count][];
            for (int k = 0; k < corrections.Count; k++)
            {
                _values[k] = new double[dimension];
                // Array.Copy throws when a correction has fewer than dimension components; extra
                // components are dropped.
                Array.Copy(corrections[k], _values[k], dimension);
            }
        }

        /// <summary>
        /// Keeps the given arrays themselves rather than copies, with an empty name and description
        /// and function 0.
        /// </summary>
        internal InterpolationGridItem(double[] lowerLeft, double cellSize, int cols, int rows, double[][] values)
        {
            _lowerLeft = lowerLeft;
            _cellSize = cellSize;
            _cols = cols;
            _rows = rows;
            _values = values;
            // A grid without nodes is taken as two-dimensional.
            _dimension = values.Length > 0 ? values[0].Length : 2;
        }

        public string GridName { get { return _name; } }
        public string GridDescription { get { return _description; } }
        public DateTime GridDefinitionDate { get { return _date; } }
        /// <summary>The file the grid was written to or read from.</summary>
        public string FileName { get { return _fileName; } }
        public double CellSize { get { return _cellSize; } }
        /// <summary>0 unspecified, 1 bilinear, 2 biquadratic, 3 bicubic.</summary>
        public int InterpolationFunction { get { return _function; } }
        /// <summary>
        /// A copy, so callers cannot move the grid through the returned array.
        /// </summary>
        public double[] LowerLeftCorner { get { return (double[])_lowerLeft.Clone(); } }
        /// <summary>
        /// The last node, not the perimeter given to the constructor: 12 columns at 100 from 0 give
        /// 1100.
        /// </summary>
        public double[] UpperRightCorner { get { return new double[] { _lowerLeft[0] + (_cols - 1) * _cellSize, _lowerLeft[1] + (_rows - 1) * _cellSize }; } }

        public void SetMetadata(string name, string description, DateTime date, string fileName)
        {
            _name = name ?? "";
            _description = description ?? "";
            _date = date;
            _fileName = fileName ?? "";
        }

        /// <summary>Reads a GeoSuite grid file that holds this one grid.</summary>
        public void ReadFromFile(string file)
        {
            InterpolationGridSet set = new InterpolationGridSet();
            set.ReadFromBinaryFile(file);
            // A file with several grids is rejected here instead of silently taking one of them.
            if (set.SubItemsCount != 1)
            {
                throw new FileLoadException("\"" + file + "\": not a single grid but a set of " + set.SubItemsCount + " grids");
            }
            InterpolationGridItem item = set.GetSubItem(0);
            // Takes over the arrays of the grid just read; that grid is discarded, so nothing else
            // shares them.
            Copy(item);
        }

        /// <summary>Writes the grid: format 1 GeoSuite grid (*.gsg), 2 text lines "E N dE dN ...".</summary>
        public void WriteToFile(string file, int format)
        {
            if (format == 1)
            {
                // Set before writing, so the stored grid records the file it was written to.
                _fileName = file;
                // The wrapping set takes the grid's name and description and gets the current time
                // as its date.
                InterpolationGridSet set = new InterpolationGridSet(_name, _description);
                InterpolationGridItem self = this;
                // AddGridItem takes its argument by ref, and this cannot be passed by ref, hence
                // the local.
                set.AddGridItem(ref self);
                set.WriteToGeosuiteGrid(file);
                return;
            }
            // Any format other than 1 writes text, overwriting an existing file.
            using (StreamWriter sw = new StreamWriter(file, false, Encoding.ASCII))
            {
                sw.WriteLine("# " + _name + " " + _description);
                for (int r = 0; r < _rows; r++)
                {
                    for (int c = 0; c < _cols; c++)
                    {
                        StringBuilder line = new StringBuilder();
                        // Invariant culture keeps the decimal point independent of the machine's
                        // locale; coordinates get 3 decimals, corrections 5.
                        line.Append((_lowerLeft[0] + c * _cellSize).ToString("0.000", CultureInfo.InvariantCulture));
                        line.Append(" ").Append((_lowerLeft[1] + r * _cellSize).ToString("0.000", CultureInfo.InvariantCulture));
                        // The node at row r, column c; rows come out from south to north.
                        foreach (double v in _values[r * _cols + c])
                        {
                            line.Append(" ").Append(v.ToString("0.00000", CultureInfo.InvariantCulture));
                        }
                        sw.WriteLine(line.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The field order here must match Read; strings are length-prefixed and the date is stored
        /// as ticks.
        /// </summary>
        internal void Write(BinaryWriter w)
        {
            w.Write(_name);
            w.Write(_description);
            w.Write(_date.Ticks);
            w.Write(_fileName);
            w.Write(_function);
            w.Write(_dimension);
            w.Write(_lowerLeft[0]);
            w.Write(_lowerLeft[1]);
            w.Write(_cellSize);
            w.Write(_cols);
            w.Write(_rows);
            foreach (double[] node in _values)
            {
                // Each node writes all its components, while Read takes _dimension per node, so
                // every node must have exactly _dimension values for the file to read back.
                foreach (double v in node) w.Write(v);
            }
        }

        internal static InterpolationGridItem Read(BinaryReader r)
        {
            InterpolationGridItem item = new InterpolationGridItem();
            item._name = r.ReadString();
            item._description = r.ReadString();
            item._date = new DateTime(r.ReadInt64());
            item._fileName = r.ReadString();
            item._function = r.ReadInt32();
            item._dimension = r.ReadInt32();
            item._lowerLeft = new double[] { r.ReadDouble(), r.ReadDouble() };
            item._cellSize = r.ReadDouble();
            item._cols = r.ReadInt32();
            item._rows = r.ReadInt32();
            // Checked before the node array is allocated, so a corrupt header fails early instead
            // of sizing a nonsense array.
            if (item._cellSize <= 0 || item._cols < 1 || item._rows < 1 || item._dimension < 1)
            {
                throw new FileLoadException("Invalid grid definition");
            }
            item._values = new double[item._cols * item._rows][];
            for (int k = 0; k < item._values.Length; k++)
            {
                item._values[k] = new double[item._dimension];
                for (int d = 0; d < item._dimension; d++) item._values[k][d] = r.ReadDouble();
            }
            return item;
        }

        private void Copy(InterpolationGridItem item)
        {
            // Copies references, so this grid and the source share the corner and value arrays
            // afterwards.
            _name = item._name; _description = item._description; _date = item._date; _fileName = item._fileName;
            _function = item._function; _dimension = item._dimension; _lowerLeft = item._lowerLeft;
            _cellSize = item._cellSize; _cols = item._cols; _rows = item._rows; _values = item._values;
        }

        /// <summary>
        /// Interpolated correction at a point with the function (1 bilinear, 2 biquadratic,
        /// 3 bicubic: Lagrange polynomials through 2, 3 or 4 nodes in each direction, the window
        /// kept inside the grid). Null when the point lies outside or touches a node without value.
        /// </summary>
        internal double[] Interpolate(double e, double n, int function)
        {
            // Position in cell units from the lower left node: with the corner at 0 and cells of
            // 100, e = 250 gives u = 2.5.
            double u = (e - _lowerLeft[0]) / _cellSize, v = (n - _lowerLeft[1]) / _cellSize;
            // The 1e-9 cell tolerance lets points on the outer nodes, up to rounding, still count
            // as inside.
            if (u < -1e-9 || v < -1e-9 || u > _cols - 1 + 1e-9 || v > _rows - 1 + 1e-9)
            {
                return null;
            }
            // Nodes per direction: function 1, 2, 3 give 2, 3, 4, and 0 or below is taken as
            // bilinear; a grid only one node wide or high drops to order 1, the nearest node.
            int order = Math.Min(Math.Max(function, 1) + 1, Math.Min(_cols, _rows));
            int c0, r0;
            double[] wu = Weights(u, order, _cols, out c0), wv = Weights(v, order, _rows, out r0);
            double[] result = new double[_dimension];
            for (int j = 0; j < wv.Length; j++)
            {
                for (int i = 0; i < wu.Length; i++)
                {
                    double w = wu[i] * wv[j];
                    // Zero weights are skipped because 0 times a NaN no-data value is still NaN;
                    // on a node itself, missing neighbours therefore do not void the result.
                    if (w == 0) continue;
                    double[] node = _values[(r0 + j) * _cols + c0 + i];
                    for (int d = 0; d < _dimension; d++) result[d] += w * node[d];
                }
            }
            foreach (double value in result)
            {
                // A no-data node with non-zero weight makes the whole correction null, so the set
                // goes on to its next grid.
                if (double.IsNaN(value)) return null;
            }
            return result;
        }

        private static double[] Weights(double u, int order, int count, out int start)
        {
            if (order < 2)
            {
                // Order 1 takes the nearest node, its index rounded and clamped into the grid.
                start = Math.Min(Math.Max((int)Math.Round(u), 0), count - 1);
                return new double[] { 1 };
            }
            // The window is centred on u: order 4 at u = 2.5 starts at floor 2.5 - 1 = 1, nodes 1
            // to 4; order 3 at u = 2.4 starts at round 2.4 - 1 = 1, nodes 1 to 3.
            start = order % 2 == 0 ? (int)Math.Floor(u) - (order / 2 - 1) : (int)Math.Round(u) - (order - 1) / 2;
            // Clamping shifts the window inward near an edge instead of reaching past it: order 4
            // at u = 0.3 would start at -1 and starts at 0.
            start = Math.Min(Math.Max(start, 0), count - order);
            double[] w = new double[order];
            for (int i = 0; i < order; i++)
            {
                w[i] = 1;
                for (int k = 0; k < order; k++)
                {
                    // Lagrange basis with nodes at start + k, so node spacing differences reduce
                    // to i - k: order 2, start 2, u = 2.5 give 0.5 and 0.5; the weights sum to 1,
                    // and on a node that node alone gets 1.
                    if (k != i) w[i] *= (u - (start + k)) / (double)(i - k);
                }
            }
            return w;
        }
    }

    /// <summary>
    /// A set of interpolation grids in priority order: a point takes its correction from the
    /// first grid that covers it. The GeoSuite grid file (*.gsg) is binary: the text
    /// "GeoSuite interpolation grid", the set's name, description and date, the number of grids,
    /// then each grid with its metadata, interpolation function, number of components, lower left
    /// node, cell size, columns, rows and the node values row by row from the south.
    /// </summary>
    public class InterpolationGridSet
    {
        /// <summary>
        /// First string in every file; ReadFromBinaryFile rejects a file that does not start with
        /// it.
        /// </summary>
        private const string Signature = "GeoSuite interpolation grid";

        /// <summary>
        /// The first four values match the item codes 0 to 3; Various is only reported by
        /// InterpolFunction.
        /// </summary>
        public enum InterpolationFunction { Unspecified, Bilinear, Biquadratic, Bicubic, Various }

        private string _name = "";
        private string _description = "";
        private DateTime _date = DateTime.Now;
        /// <summary>
        /// List order is priority order for Interpolate.
        /// </summary>
        private readonly List<InterpolationGridItem> _items = new List<InterpolationGridItem>();

        public InterpolationGridSet()
        {
        }

        public InterpolationGridSet(string name, string description)
        {
            _name = name ?? "";
            _description = description ?? "";
        }

        public string GridName { get { return _name; } }
        public string GridDescription { get { return _description; } }
        public DateTime GridDefinitionDate { get { return _date; } }
        public int SubItemsCount { get { return _items.Count; } }

        /// <summary>
        /// These bounds and cell sizes are 0 for an empty set.
        /// </summary>
        public double MinCellSize { get { return Extreme(i => i.CellSize, Math.Min); } }
        public double MaxCellSize { get { return Extreme(i => i.CellSize, Math.Max); } }
        /// <summary>
        /// Bounding box of all grids, corner by corner, not the area any single grid covers.
        /// </summary>
        public double[] LowerLeftCorner { get { return new double[] { Extreme(i => i.LowerLeftCorner[0], Math.Min), Extreme(i => i.LowerLeftCorner[1], Math.Min) }; } }
        public double[] UpperRightCorner { get { return new double[] { Extreme(i => i.UpperRightCorner[0], Math.Max), Extreme(i => i.UpperRightCorner[1], Math.Max) }; } }

        /// <summary>The function all grids define, or Various when they differ.</summary>
        public InterpolationFunction InterpolFunction
        {
            get
            {
                // An empty set reports Unspecified.
                int function = _items.Count > 0 ? _items[0].InterpolationFunction : 0;
                foreach (InterpolationGridItem item in _items)
                {
                    if (item.InterpolationFunction != function) return InterpolationFunction.Various;
                }
                return (InterpolationFunction)function;
            }
        }

        public InterpolationGridItem GetSubItem(int index)
        {
            return _items[index];
        }

        public void AddGridItem(ref InterpolationGridItem item)
        {
            // Stores the given grid itself, so later changes to it show in the set.
            _items.Add(item);
        }

        public void SetMetadata(string name, string description, DateTime date)
        {
            _name = name ?? "";
            _description = description ?? "";
            _date = date;
        }

        public void ReadFromBinaryFile(string file)
        {
            // UTF-8 matches the writer, which the length-prefixed strings depend on.
            using (BinaryReader r = new BinaryReader(File.OpenRead(file), Encoding.UTF8))
            {
                try
                {
                    // Every failure below, including a truncated file and Read's definition check,
                    // surfaces as a FileLoadException naming the file.
                    if (r.ReadString() != Signature)
                    {
                        throw new FileLoadException();
                    }
                    _name = r.ReadString();
                    _description = r.ReadString();
                    _date = new DateTime(r.ReadInt64());
                    int count = r.ReadInt32();
                    // Grids are replaced only after the header has been read; a failure after that
                    // point leaves the new header fields and the grids read so far.
                    _items.Clear();
                    for (int i = 0; i < count; i++)
                    {
                        _items.Add(InterpolationGridItem.Read(r));
                    }
                }
                catch (Exception e)
                {
                    throw new FileLoadException("\"" + file + "\": not a GeoSuite grid file.", e);
                }
            }
        }

        public void WriteToGeosuiteGrid(string file)
        {
            // File.Create overwrites an existing file.
            using (BinaryWriter w = new BinaryWriter(File.Create(file), Encoding.UTF8))
            {
                w.Write(Signature);
                w.Write(_name);
                w.Write(_description);
                w.Write(_date.Ticks);
                w.Write(_items.Count);
                foreach (InterpolationGridItem item in _items)
                {
                    item.Write(w);
                }
            }
        }

        /// <summary>
        /// Imports a grid from two ESRI ASCII grids of the same geometry, one with the east and
        /// one with the north corrections (ncols, nrows, xllcorner/xllcenter, yllcorner/yllcenter,
        /// cellsize, optional NODATA_value, then the rows from north to south). The values stand
        /// at the cell centres; no-data cells leave the points around them outside the grid.
        /// </summary>
        public void ReadFromAsciiFiles(string eastingFile, string northingFile)
        {
            double[] llE, llN;
            double sizeE, sizeN;
            int colsE, rowsE, colsN, rowsN;
            double[] east = ReadAsciiGrid(eastingFile, out llE, out sizeE, out colsE, out rowsE);
            double[] north = ReadAsciiGrid(northingFile, out llN, out sizeN, out colsN, out rowsN);
            // Geometry must match exactly, as doubles, for the two files to be paired node by
            // node.
            if (colsE != colsN || rowsE != rowsN || sizeE != sizeN || llE[0] != llN[0] || llE[1] != llN[1])
            {
                throw new FileLoadException("The easting and northing grids do not have the same extents and cell size.");
            }
            double[][] values = new double[east.Length][];
            for (int k = 0; k < east.Length; k++)
            {
                // Either component may be NaN where its file had no data.
                values[k] = new double[] { east[k], north[k] };
            }
            _items.Clear();
            // Replaces every grid with the imported one, which has no name and function 0.
            _items.Add(new InterpolationGridItem(llE, sizeE, colsE, rowsE, values));
        }

        private static double[] ReadAsciiGrid(string file, out double[] lowerLeft, out double cellSize, out int cols, out int rows)
        {
            Dictionary<string, double> header = new Dictionary<string, double>();
            List<double> data = new List<double>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] tokens = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // A line of exactly two tokens starting with a letter is a header entry; any other
                // line, including a two-value data row, is data.
                if (tokens.Length == 2 && char.IsLetter(tokens[0][0]))
                {
                    // Lower-casing makes NCOLS and ncols the same key; a repeated key keeps its
                    // last value.
                    header[tokens[0].ToLowerInvariant()] = double.Parse(tokens[1], CultureInfo.InvariantCulture);
                    continue;
                }
                foreach (string token in tokens)
                {
                    data.Add(double.Parse(token, CultureInfo.InvariantCulture));
                }
            }
            if (!header.ContainsKey("ncols") || !header.ContainsKey("nrows") || !header.ContainsKey("cellsize"))
            {
                throw new FileLoadException("\"" + file + "\": ncols, nrows or cellsize missing.");
            }
            // The cast truncates any fractional part of the header value.
            cols = (int)header["ncols"];
            rows = (int)header["nrows"];
            cellSize = header["cellsize"];
            // Values stand at cell centres, so a corner origin moves half a cell in: xllcorner
            // 1000 with cellsize 100 puts the first node at 1050; with xllcenter the value is used
            // as is, and with neither key the dictionary lookup throws KeyNotFoundException.
            double half = header.ContainsKey("xllcorner") ? cellSize / 2 : 0;
            lowerLeft = new double[] { (header.ContainsKey("xllcorner") ? header["xllcorner"] : header["xllcenter"]) + half,
                                       (header.ContainsKey("yllcorner") ? header["yllcorner"] : header["yllcenter"]) + half };
            if (data.Count != cols * rows)
            {
                throw new FileLoadException("\"" + file + "\": " + data.Count + " values for " + cols + " x " + rows + " cells.");
            }
            // Without NODATA_value NaN is the marker, and since NaN equals nothing, no value is
            // replaced.
            double noData = header.ContainsKey("nodata_value") ? header["nodata_value"] : double.NaN;
            double[] values = new double[data.Count];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    // Files list rows from north to south; flipping puts row 0 at the south, so
                    // with 3 rows r = 0 reads the file's last row.
                    double v = data[(rows - 1 - r) * cols + c];
                    values[r * cols + c] = v == noData ? double.NaN : v;
                }
            }
            return values;
        }

        /// <summary>
        /// Correction from the first grid covering the point, with its own interpolation function
        /// or, where it defines none, the given one. Null outside all grids.
        /// </summary>
        internal double[] Interpolate(double e, double n, int function)
        {
            foreach (InterpolationGridItem item in _items)
            {
                // A grid's own function wins; only grids with function 0 use the caller's.
                double[] result = item.Interpolate(e, n, item.InterpolationFunction > 0 ? item.InterpolationFunction : function);
                if (result != null) return result;
            }
            return null;
        }

        private double Extreme(Func<InterpolationGridItem, double> value, Func<double, double, double> pick)
        {
            // An empty set yields 0.
            if (_items.Count == 0) return 0;
            double result = value(_items[0]);
            foreach (InterpolationGridItem item in _items) result = pick(result, value(item));
            return result;
        }
    }
}
