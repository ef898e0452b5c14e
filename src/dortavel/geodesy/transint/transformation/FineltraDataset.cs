/*
 * Loads a FINELTRA triangle network from text or compiled binary form and transforms points by the
 * triangle that contains them. ReadFromFile picks the reader by the first 13 bytes. The text
 * reader keeps only the triangles and points valid at the requested year, and a text file naming
 * at most one distinct year is then written out as a binary file beside it. After loading, one
 * Index per system splits the corners' extents into square cells that list candidate triangles.
 * Transform looks up a cell in the source system and maps the point with barycentric weights onto
 * the target corners. ReadFromFile must succeed before Transform, the extents or GetSpatialIndex
 * are used, since they read the indices it builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using dortavel.geodesy.transint.util;

namespace dortavel.geodesy.transint.transformation
{
    /// <summary>
    /// A FINELTRA triangular network: triangles whose corners are known in two systems; a point
    /// inside a triangle is transformed by the affine transformation its three corners define.
    /// Files are the FINELTRA ASCII format (three header lines, the third starting with
    /// DREIECKSVERMASCHUNGSDEFINITION; triangle lines "name corner1 corner2 corner3" in columns
    /// 1-6, 8-21, 23-36 and 38-51 with optional first and last years in 53-56 and 58-61, ended by
    /// -999; "$$PK system 1" and its points, name in 1-14, E in 16-27, N in 28-39, optional year
    /// in 41-44, ended by -999; "$$PK system 2" and its points to the end) or the compiled binary
    /// file (*.bin) that the REFRAME library reads. A dataset without years is compiled to the
    /// .bin file of the same name when it is read.
    /// </summary>
    public class FineltraDataset
    {
        /// <summary>
        /// YL and XL hold E and N of the corners in system 1, YG and XG those in system 2; the
        /// names keep the padding of their fixed-width columns, 6 and 14 characters.
        /// </summary>
        public struct Triangle
        {
            public string TIN;
            public string T1, T2, T3;
            public double YL1, XL1, YL2, XL2, YL3, XL3;
            public double YG1, XG1, YG2, XG2, YG3, XG3;
        }

        /// <summary>
        /// triangleIndex holds positions in the triangle array; once built it is never null, only
        /// empty for a cell no triangle meets.
        /// </summary>
        public struct SpatialIndex
        {
            public int[] triangleIndex;
        }

        private Triangle[] _triangles = new Triangle[0];
        private readonly string[] _header = new string[3];
        /// <summary>
        /// [0] is for system 1 and [1] for system 2; ReadFromFile fills both only after the
        /// triangles have been read.
        /// </summary>
        private readonly Index[] _indices = new Index[2];

        public string FileTitle { get; private set; }
        public string[] FileDescription { get; private set; }
        public string InputSystemName { get; private set; }
        public string OutputSystemName { get; private set; }
        /// <summary>Min E, min N, max E, max N of the corners in system 1.</summary>
        public double[] CoordinatesExtentsSystem1 { get { return _indices[0].Extents; } }
        public double[] CoordinatesExtentsSystem2 { get { return _indices[1].Extents; } }
        /// <summary>First and last year the dataset names, null when it names none.</summary>
        public int[] Years { get; private set; }

        public FineltraDataset()
        {
            FileTitle = "";
            FileDescription = new string[0];
            InputSystemName = "";
            OutputSystemName = "";
        }

        /// <summary>Reads the network valid now; errmsg tells why it could not be read, else null.</summary>
        public void ReadFromFile(string file, out string errmsg)
        {
            ReadFromFile(file, 0, out errmsg);
        }

        /// <summary>Reads the network valid at a year (0 for now).</summary>
        public void ReadFromFile(string file, int year, out string errmsg)
        {
            errmsg = null;
            try
            {
                // A file shorter than 13 bytes leaves the rest of the buffer zero, so it never
                // matches and is read as text.
                byte[] start = new byte[13];
                using (FileStream fs = File.OpenRead(file))
                {
                    fs.Read(start, 0, 13);
                }
                if (Encoding.ASCII.GetString(start) == "COMPILED FILE")
                {
                    ReadBinary(file);
                }
                else
                {
                    // A year of 0 or below means the current calendar year, so the year filters in
                    // ReadAscii always compare against a positive year.
                    ReadAscii(file, year > 0 ? year : DateTime.Now.Year);
                    // The compiled form stores no years, so only a file naming no year or a single
                    // one is compiled; the binary file holds the triangles and points selected for
                    // this reading. IO and permission failures are ignored so that reading still
                    // succeeds.
                    if (Years == null || Years[0] == Years[1])
                    {
                        try
                        {
                            WriteBinary(Path.ChangeExtension(file, ".bin"));
                        }
                        catch (IOException) { }
                        catch (UnauthorizedAccessException) { }
                    }
                }
                // An empty network is an error, so Index always has at least one triangle to size
                // its cells from.
                if (_triangles.Length == 0)
                {
                    throw new FileLoadException("no triangle defined.");
                }
                // Both systems are indexed so that Transform can search in either direction.
                for (int s = 0; s < 2; s++)
                {
                    _indices[s] = new Index(_triangles, s == 1);
                }
            }
            catch (Exception e)
            {
                // Every failure, including a bad format or a missing file, ends here with a
                // message that carries the file name.
                errmsg = "\"" + file + "\": " + e.Message;
            }
        }

        public Triangle[] GetTriangles()
        {
            // This is the stored array itself, not a copy; changing corners through it does not
            // rebuild the search cells.
            return _triangles;
        }

        /// <summary>
        /// The cells of the triangle search in system 1, [row from the south, column from the
        /// west], each with the triangles its area meets.
        /// </summary>
        public SpatialIndex[,] GetSpatialIndex(out double x0, out double y0, out int cellCountX, out int cellCountY, out double cellSize)
        {
            // Only system 1's cells are exposed; x0 and y0 are the south-west corner of cell
            // [0,0].
            Index index = _indices[0];
            x0 = index.Extents[0];
            y0 = index.Extents[1];
            cellCountX = index.Cells.GetLength(1);
            cellCountY = index.Cells.GetLength(0);
            cellSize = index.CellSize;
            return index.Cells;
        }

        /// <summary>
        /// Transforms a point from system 1 to 2 (forward) or back. False, and the point
        /// unchanged, when no triangle holds it.
        /// </summary>
        internal bool Transform(ref double e, ref double n, bool forward)
        {
            Index index = _indices[forward ? 0 : 1];
            // Floor is used rather than a cast, so a point just west or south of the extents gives
            // -1 and is rejected instead of being truncated into cell 0.
            int col = (int)Math.Floor((e - index.Extents[0]) / index.CellSize);
            int row = (int)Math.Floor((n - index.Extents[1]) / index.CellSize);
            if (row < 0 || col < 0 || row >= index.Cells.GetLength(0) || col >= index.Cells.GetLength(1))
            {
                return false;
            }
            // Only triangles whose bounding box meets the cell are tested. The first one holding
            // the point wins, so a point on a shared edge takes the triangle listed first in that
            // cell.
            foreach (int t in index.Cells[row, col].triangleIndex)
            {
                double[] from = Corners(_triangles[t], !forward), to = Corners(_triangles[t], forward);
                // Taking the ratio of signed areas makes the weights correct whichever way the
                // corners run.
                double area = Cross(from);
                double[] l = new double[3];
                for (int k = 0; k < 3; k++)
                {
                    // Replacing corner k with the point gives the sub-triangle opposite that
                    // corner; its share of the area is corner k's barycentric weight, and the
                    // three weights sum to 1.
                    double[] p = (double[])from.Clone();
                    p[2 * k] = e;
                    p[2 * k + 1] = n;
                    l[k] = Cross(p) / area;
                }
                // The tolerance lets points on an edge or a corner count as inside despite
                // rounding. Example: corners (0,0), (10,0), (0,10) and the point (2,3) give area
                // 100 and weights 50/100, 20/100 and 30/100, so 0.5, 0.2 and 0.3.
                if (l[0] >= -1e-12 && l[1] >= -1e-12 && l[2] >= -1e-12)
                {
                    // The same weights applied to the target corners give the affine map fixed by
                    // the three corner pairs; a point at corner 1 has weights 1, 0, 0 and lands
                    // exactly on that corner's target.
                    e = l[0] * to[0] + l[1] * to[2] + l[2] * to[4];
                    n = l[0] * to[1] + l[1] * to[3] + l[2] * to[5];
                    return true;
                }
            }
            return false;
        }

        /// <summary>Corners E1, N1, E2, N2, E3, N3 in system 1 or 2.</summary>
        private static double[] Corners(Triangle t, bool system2)
        {
            return system2 ? new double[] { t.YG1, t.XG1, t.YG2, t.XG2, t.YG3, t.XG3 } : new double[] { t.YL1, t.XL1, t.YL2, t.XL2, t.YL3, t.XL3 };
        }

        /// <summary>Twice the signed area of the triangle E1, N1, E2, N2, E3, N3.</summary>
        private static double Cross(double[] p)
        {
            // Example: (0,0), (1,0), (0,1) gives 1*1 - 0*0 = 1, positive for counter-clockwise
            // corners and negative for clockwise ones.
            return (p[2] - p[0]) * (p[5] - p[1]) - (p[4] - p[0]) * (p[3] - p[1]);
        }

        private void ReadAscii(string file, int year)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            for (int i = 0; i < 3; i++)
            {
                _header[i] = lines[i];
            }
            // The line is upper-cased first, so the keyword matches in any letter case.
            if (!lines[2].ToUpperInvariant().StartsWith("DREIECKSVERMASCHUNGSDEFINITION"))
            {
                throw new FileLoadException("header 'DREIECKSVERMASCHUNGSDEFINITION' missing.");
            }
            SetHeader(lines[0], lines[1]);
            List<int> years = new List<int>();
            List<string[]> triangles = new List<string[]>();
            int l = 3;
            for (; lines[l].Trim() != "-999"; l++)
            {
                // Padding to 61 characters keeps every Substring below in range for short lines,
                // and missing year columns then read as blanks.
                string line = lines[l].PadRight(61);
                // Years are recorded for every triangle line, kept or not, so Years spans the
                // whole file.
                int from = Year(line.Substring(52, 4), years), until = Year(line.Substring(57, 4), years);
                // A blank year sets no bound; the first year is inclusive and the last exclusive.
                // Example: a triangle for 1995 to 2010 is kept for 2005 and 2009 but not for 2010.
                if ((from == 0 || from <= year) && (until == 0 || until > year))
                {
                    // The corner names stay padded to 14 characters, so they compare equal to the
                    // 14-character point names read below; the match is exact, spaces and case
                    // included.
                    triangles.Add(new string[] { line.Substring(0, 6), line.Substring(7, 14), line.Substring(22, 14), line.Substring(37, 14) });
                }
            }
            Dictionary<string, double[]>[] points = new Dictionary<string, double[]>[2];
            for (int s = 0; s < 2; s++)
            {
                // Steps past the -999 line that ended the previous block onto the expected $$PK
                // line.
                l++;
                if (l >= lines.Length || !lines[l].StartsWith("$$PK"))
                {
                    throw new FileLoadException("'$$PK' of system " + (s + 1) + " missing.");
                }
                if (s == 0) InputSystemName = lines[l].Substring(4).Trim(); else OutputSystemName = lines[l].Substring(4).Trim();
                points[s] = new Dictionary<string, double[]>();
                for (l++; l < lines.Length && lines[l].Trim() != "-999"; l++)
                {
                    if (lines[l].Trim() == "") continue;
                    // Padding to 44 keeps the name, coordinate and year columns in range.
                    string line = lines[l].PadRight(44);
                    int added = Year(line.Substring(40, 4), years);
                    double e, n;
                    if (!CoordinatesFile.TryParse(line.Substring(15, 12), out e) || !CoordinatesFile.TryParse(line.Substring(27, 12), out n))
                    {
                        throw new FileLoadException("invalid point line " + (l + 1) + ".");
                    }
                    double[] known;
                    string name = line.Substring(0, 14);
                    // A point is used only if its year is not after the requested one. A later
                    // line for the same name replaces an earlier one unless the earlier has a
                    // later year. Example: P listed for 1990 and 2005 gets the 2005 coordinates
                    // for 2010 and the 1990 ones for 2000. A point listed only for 2015 is absent
                    // for 2010.
                    if (added <= year && (!points[s].TryGetValue(name, out known) || known[2] <= added))
                    {
                        points[s][name] = new double[] { e, n, added };
                    }
                }
            }
            years.Sort();
            // The smallest and largest year met, or null when none was given.
            Years = years.Count > 0 ? new int[] { years[0], years[years.Count - 1] } : null;
            List<Triangle> result = new List<Triangle>();
            foreach (string[] t in triangles)
            {
                double[][] c = new double[6][];
                for (int k = 0; k < 6; k++)
                {
                    // k from 0 to 2 takes the three corners from system 1 and k from 3 to 5 the
                    // same names from system 2, so every corner must exist in both systems.
                    if (!points[k / 3].TryGetValue(t[1 + k % 3], out c[k]))
                    {
                        throw new FileLoadException("point '" + t[1 + k % 3].Trim() + "' of triangle '" + t[0].Trim() + "' missing in system " + (k / 3 + 1) + ".");
                    }
                }
                result.Add(new Triangle
                {
                    TIN = t[0], T1 = t[1], T2 = t[2], T3 = t[3],
                    YL1 = c[0][0], XL1 = c[0][1], YL2 = c[1][0], XL2 = c[1][1], YL3 = c[2][0], XL3 = c[2][1],
                    YG1 = c[3][0], XG1 = c[3][1], YG2 = c[4][0], XG2 = c[4][1], YG3 = c[5][0], XG3 = c[5][1]
                });
            }
            _triangles = result.ToArray();
        }

        /// <summary>
        /// Blank or non-numeric text reads as 0, meaning no year, and is not recorded.
        /// </summary>
        private static int Year(string text, List<int> years)
        {
            int year;
            if (!int.TryParse(text.Trim(), out year)) return 0;
            years.Add(year);
            return year;
        }

        private void SetHeader(string title, string description)
        {
            FileTitle = title.Trim();
            // Only the second header line is kept as the description; a blank one gives an empty
            // array.
            FileDescription = description.Trim() == "" ? new string[0] : new string[] { description.Trim() };
        }

        private void ReadBinary(string file)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(file), Encoding.ASCII))
            {
                // Skips the 80-byte COMPILED FILE record that ReadFromFile has already recognised.
                r.ReadBytes(80);
                for (int i = 0; i < 3; i++)
                {
                    _header[i] = Encoding.ASCII.GetString(r.ReadBytes(80));
                }
                SetHeader(_header[0], _header[1]);
                Years = null;
                // The count, the name records, the system 1 corners and the system 2 corners
                // follow in the order WriteBinary writes them.
                Triangle[] triangles = new Triangle[r.ReadInt32()];
                for (int t = 0; t < triangles.Length; t++)
                {
                    triangles[t].TIN = Encoding.ASCII.GetString(r.ReadBytes(6));
                    triangles[t].T1 = Encoding.ASCII.GetString(r.ReadBytes(14));
                    triangles[t].T2 = Encoding.ASCII.GetString(r.ReadBytes(14));
                    triangles[t].T3 = Encoding.ASCII.GetString(r.ReadBytes(14));
                    // Two integers follow each name record; WriteBinary writes them as 0, and they
                    // are skipped here.
                    r.ReadInt32();
                    r.ReadInt32();
                }
                for (int t = 0; t < triangles.Length; t++)
                {
                    triangles[t].YL1 = r.ReadDouble(); triangles[t].XL1 = r.ReadDouble();
                    triangles[t].YL2 = r.ReadDouble(); triangles[t].XL2 = r.ReadDouble();
                    triangles[t].YL3 = r.ReadDouble(); triangles[t].XL3 = r.ReadDouble();
                }
                for (int t = 0; t < triangles.Length; t++)
                {
                    triangles[t].YG1 = r.ReadDouble(); triangles[t].XG1 = r.ReadDouble();
                    triangles[t].YG2 = r.ReadDouble(); triangles[t].XG2 = r.ReadDouble();
                    triangles[t].YG3 = r.ReadDouble(); triangles[t].XG3 = r.ReadDouble();
                }
                _triangles = triangles;
            }
        }

        /// <summary>The compiled layout: header records of 80 characters, triangles, corners in system 1, then in system 2.</summary>
        private void WriteBinary(string file)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(file), Encoding.ASCII))
            {
                w.Write(Encoding.ASCII.GetBytes("COMPILED FILE".PadRight(80)));
                foreach (string line in _header)
                {
                    // Each header line is padded or cut to exactly 80 characters, so the fixed
                    // 80-byte reads in ReadBinary stay aligned.
                    w.Write(Encoding.ASCII.GetBytes(line.PadRight(80).Substring(0, 80)));
                }
                w.Write(_triangles.Length);
                foreach (Triangle t in _triangles)
                {
                    // With names at their column widths of 6, 14, 14 and 14 characters, each
                    // triangle takes 48 bytes, matching the fixed reads in ReadBinary.
                    w.Write(Encoding.ASCII.GetBytes(t.TIN + t.T1 + t.T2 + t.T3));
                    w.Write(0);
                    w.Write(0);
                }
                // All system 1 corners come first, then all system 2 corners, each as E, N pairs.
                for (int s = 0; s < 2; s++)
                {
                    foreach (Triangle t in _triangles)
                    {
                        foreach (double v in Corners(t, s == 1)) w.Write(v);
                    }
                }
            }
        }

        /// <summary>Square cells over the extents of one system, each listing the triangles whose bounding box meets it.</summary>
        private class Index
        {
            /// <summary>
            /// Extents start at the opposite limits, so the first corner sets every extent.
            /// </summary>
            public readonly double[] Extents = new double[] { double.MaxValue, double.MaxValue, double.MinValue, double.MinValue };
            public readonly double CellSize;
            public readonly SpatialIndex[,] Cells;

            public Index(Triangle[] triangles, bool system2)
            {
                foreach (Triangle t in triangles)
                {
                    double[] c = Corners(t, system2);
                    for (int k = 0; k < 6; k++)
                    {
                        Extents[k % 2] = Math.Min(Extents[k % 2], c[k]);
                        Extents[2 + k % 2] = Math.Max(Extents[2 + k % 2], c[k]);
                    }
                }
                // Roughly the square root of the triangle count in cells per side: 10 triangles
                // give 4.
                int perSide = (int)Math.Ceiling(Math.Sqrt(triangles.Length));
                // The longer side sets the square cell size; the 1e-6 floor avoids a zero size
                // when all corners coincide.
                CellSize = Math.Max(Math.Max(Extents[2] - Extents[0], Extents[3] - Extents[1]) / perSide, 1e-6);
                // The plus one gives the maximum coordinate, which divides to a whole cell count,
                // a cell of its own. Example: E from 0 to 1000 and N from 0 to 500 with size 250
                // give 5 columns and 3 rows.
                int cols = (int)Math.Floor((Extents[2] - Extents[0]) / CellSize) + 1;
                int rows = (int)Math.Floor((Extents[3] - Extents[1]) / CellSize) + 1;
                List<int>[,] cells = new List<int>[rows, cols];
                for (int i = 0; i < triangles.Length; i++)
                {
                    double[] c = Corners(triangles[i], system2);
                    // A triangle is listed in every cell its bounding box touches, so a cell can
                    // list triangles that do not reach it; the barycentric test in Transform
                    // filters those out.
                    int c0 = (int)((Math.Min(c[0], Math.Min(c[2], c[4])) - Extents[0]) / CellSize), c1 = (int)((Math.Max(c[0], Math.Max(c[2], c[4])) - Extents[0]) / CellSize);
                    int r0 = (int)((Math.Min(c[1], Math.Min(c[3], c[5])) - Extents[1]) / CellSize), r1 = (int)((Math.Max(c[1], Math.Max(c[3], c[5])) - Extents[1]) / CellSize);
                    for (int r = r0; r <= r1; r++)
                    {
                        for (int col = c0; col <= c1; col++)
                        {
                            if (cells[r, col] == null) cells[r, col] = new List<int>();
                            cells[r, col].Add(i);
                        }
                    }
                }
                Cells = new SpatialIndex[rows, cols];
                for (int r = 0; r < rows; r++)
                {
                    for (int col = 0; col < cols; col++)
                    {
                        // Cells no triangle meets get an empty array, so Transform can loop over
                        // any cell without a null check.
                        Cells[r, col].triangleIndex = cells[r, col] != null ? cells[r, col].ToArray() : new int[0];
                    }
                }
            }
        }
    }
}
