/*
 * Converts a coordinate pair between the LV03 and LV95 frames by interpolating inside a
 * triangulated network. Each triangle carries corners in both frames. The public entry calls
 * ComputeFineltra, which holds a static lock for the whole call. On the first call it loads the
 * triangles, sizes a fixed grid, and then loads a per-cell triangle index or builds one. Each call
 * then checks the border, maps the point to a grid cell and searches that cell's triangles. The
 * search fills the shared m_surf weights, which the interpolation step reads next with the other
 * frame's corners. convertAsciiToBinaryBin writes the binary layout that ReadInputFineltra reads.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Reflection;
using dortavel.geodesy.reframe;

namespace dortavel.geodesy.fineltra
{
    /// <remarks>
    /// This class is not safe for concurrent use by different threads.  
    /// </remarks>
    public class CFineltra
    {
        /// <summary>
        /// Describes the direction of a fineltra transformation
        /// </summary>
        public enum FineltraTransformation { 
            /// <summary>
            /// Transform LV03 <tt>(east-600000, north-200000)</tt> to LV95 <tt>(east, north)</tt> coordinates.
            /// </summary>
            LV03toLV95,
            /// <summary>
            /// Transform LV95 <tt>(east, north)</tt> to LV03 <tt>(east-600000, north-200000)</tt> coordinates.
            /// </summary>
            LV95toLV03
        }
        #region Private structural variables

        /// <summary>
        /// One network triangle. TIN, T1, T2 and T3 are fixed-width texts from the file. The L
        /// corners are the ones the LV03 search tests and the LV95-to-LV03 interpolation outputs.
        /// The G corners play the same two roles for the other direction.
        /// </summary>
        private struct Triangle
        {
            public string TIN;
            public string T1, T2, T3;
            public double YL1, XL1, YL2, XL2, YL3, XL3;
            public double YG1, XG1, YG2, XG2, YG3, XG3;
        }

        /// <summary>
        /// Triangle bounding box expressed in grid-cell units, not metres, as produced by
        /// CreateRectangle through GridPosLV95.
        /// </summary>
        private struct Rectangle
        {
            public double maxXRect, minXRect, maxYRect, minYRect;
        }

        /// <summary>
        /// Indices into m_alltriangle of every triangle whose bounding box touches one grid cell.
        /// </summary>
        private struct SpatialIndex
        {
            public int[] indextriangle;
        }

        /// <summary>
        /// Point record used only while converting the text network into the binary file.
        /// </summary>
        private struct binPoint
        {
            public string name;
            public double e, n;
            public string yearAdd;
        }

        // A private class/object to synchronize threads
        private static object _threadLock = new object();
        #endregion

        #region Private Brahms routine variables

        /// <summary>
        /// All triangles, loaded once and shared by every instance.
        /// </summary>
        private static Triangle[] m_alltriangle;
        /// <summary>
        /// Grid of triangle lists, dimensioned [m_DIMX, m_DIMY]. The first index follows the north
        /// (X) axis and the second the east (Y) axis.
        /// </summary>
        private static SpatialIndex[,] m_spatialindex;
        /// <summary>
        /// Scratch box written by CreateRectangle and reset at the start of each ComputeFineltra
        /// call.
        /// </summary>
        private static Rectangle m_rectangle;
        /// <summary>
        /// Three sub-triangle areas left by the last FindTriangle call. PerformFineltra reads them
        /// as interpolation weights.
        /// </summary>
        private static double[] m_surf;

        /// <summary>
        /// Grid cell edge in metres, set by DimensionGrid.
        /// </summary>
        private static double SIZERECTANGLE = 0.0;
        /// <summary>
        /// Grid cell counts along east (m_DIMY) and north (m_DIMX), and NT, the triangle count read
        /// from the file.
        /// </summary>
        private static int m_DIMY, m_DIMX, NT;

        // Variables to reset at startup
        private static bool m_FileAlreadyRead = false;

        /// <summary>
        /// Bounds of the covered area in LV03 values, with Y as east and X as north. The LV95
        /// bounds elsewhere equal these plus the two falsing offsets.
        /// </summary>
        private const double MINY = 460000.0;
        private const double MINX = 42000.0;
        private const double MAXY = 868000.0;
        private const double MAXX = 322000.0;
        /// <summary>
        /// Offsets between the frames. For example, LV95 east 2600000 corresponds to LV03 east
        /// 600000.
        /// </summary>
        private const double EASTFALSING = 2000000.0;
        private const double NORTHFALSING = 1000000.0;

        #endregion
        #region Public methods
        /// <summary>
        /// The instance method shares all static data, so every instance uses the same loaded
        /// network. The result replaces east and north, and the return value tells whether a
        /// triangle was found.
        /// </summary>
        public bool computeFineltra(ref double east, ref double north, FineltraTransformation transformationSense) {
            // east, north are input values (eastp, northp) and also the output values (x,y)
            return ComputeFineltra(ref east, ref north, transformationSense);
        }
        #endregion

        #region Private methods
        internal static bool ComputeFineltra(ref double east, ref double nord, FineltraTransformation transformationSense)
        {


            // lock: only one thread should read input and create the spatial index
            lock (_threadLock)
            {

                // The lock is required here because m_surf and m_rectangle are shared scratch
                // state that the search and interpolation steps pass between each other.
                int IndexTriangle;
                double Ygrd = 0.0, Xgrd = 0.0;
                m_rectangle = new Rectangle();

                // Read the binary files input only once, the first time must be the dimension of the grid
                if (!m_FileAlreadyRead) {
                    
                    // Order matters here. DimensionGrid must run before the index is read, because
                    // the index file is checked against m_DIMX and m_DIMY. The triangles must be
                    // loaded before any fallback index build. The flag is set only after every
                    // step succeeds, so a throwing load is retried on the next call.
                    ReadInputFineltra();
                    DimensionGrid();
                    ReadSpatialIndexBin();
                    m_surf = new double[3];
                    m_FileAlreadyRead = true;
                }


                // Switch from a direction to the other
                if (transformationSense == FineltraTransformation.LV95toLV03) {


                    // On success, east and nord are overwritten with the LV03 values interpolated
                    // from the L corners. Outside the border or without a matching triangle, only
                    // the falsing offsets are removed and false is returned.
                    if (CheckBorderLV95(east, nord)) {
                        // Calculate the position in the grid
                        GridPosLV95(east, nord, out Ygrd, out Xgrd);

                        // Seek the triangle in which the point is located
                        try {
                            // ApproximateSearchLV95 reports every lookup failure as
                            // IndexOutOfRangeException, which is the only exception caught below.
                            IndexTriangle = ApproximateSearchLV95(Ygrd, Xgrd, east, nord);
                            // Perform fineltra
                            PerformFineltraLV95toLV03(out east, out nord, m_alltriangle[IndexTriangle]);
                            return true;

                        }
                        catch (IndexOutOfRangeException) {
                            // Fallback shift. For example, 2600000 / 1200000 becomes 600000 /
                            // 200000.
                            east = (east - EASTFALSING);
                            nord = (nord - NORTHFALSING);
                            return false;
                        }

                    }
                    else {
                        east = (east - EASTFALSING);
                        nord = (nord - NORTHFALSING);
                        return false;
                    }

                }
                else {
                    // Input here is full LV03 values, tested against MINY..MAXY and MINX..MAXX. On
                    // failure, 600000 / 200000 becomes 2600000 / 1200000 without any network
                    // correction.
                    if (CheckBorderLV03(east, nord)) {

                        // Calculate the position in the grid
                        GridPosLV03(east, nord, out Ygrd, out Xgrd);

                        // Seek the triangle in which the point is located
                        try {
                            IndexTriangle = ApproximateSearchLV03(Ygrd, Xgrd, east, nord);

                            // Perform fineltra
                            PerformFineltraLV03toLV95(out east, out nord, m_alltriangle[IndexTriangle]);
                            return true;
                        }
                        catch (IndexOutOfRangeException) {
                            east = (east + EASTFALSING);
                            nord = (nord + NORTHFALSING);
                            return false;
                        }
                    }
                    else {
                        east = (east + EASTFALSING);
                        nord = (nord + NORTHFALSING);
                        return false;
                    }
                } //end else

            }
            // End lock statement
        }

        private static Stream getEmbeddedResource(String filename) {
            // Delegates to resources.binaries, which is not part of this class.
            return resources.binaries.getEmbeddedResource(filename);
        }

        private static void ReadInputFineltra()
        {
            // file huge, read it one time

            Stream fs = null;
            // The embedded resource is tried only when a file named Reframe.DatasetsFile sits
            // beside the assembly. Any error from that attempt leaves fs null and falls through to
            // the dataset directory.
            try { 

                // read binary
                //
                if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile))) {
                    try {
                        fs = getEmbeddedResource("CHENyx06.bin");
                    }
                    catch (Exception) {
                        // discard
                    }
                }

                if (fs == null) {
                    // Uses Reframe.DatasetsDir when set, otherwise a "datasets" folder beside the
                    // executing assembly.
                    String datasetdir = Reframe.DatasetsDir;
                    if (datasetdir == null) {
                        datasetdir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "datasets");
                    }
                    datasetdir = Path.Combine(datasetdir, "CHENyx06.bin");
                    fs = new FileStream(datasetdir, FileMode.Open, FileAccess.Read, FileShare.Read);
                }


            }
            catch (FileNotFoundException e) {
                // A missing file is printed to the console and rethrown without its message. Any
                // other failure becomes FileLoadException.
                Console.WriteLine(e.ToString());
                throw new FileNotFoundException();

            }
            catch {
                throw new FileLoadException();
            }


            // read internal datastructure
            if (fs != null) {

                // Closing after the parse releases the file handle, since the stream is only
                // needed once.
                ReadInputFineltra(fs);
                fs.Close();
            }
            else {
                throw new FileLoadException();
            }

        }

        private static void ReadInputFineltra(Stream fs)
        {

            Char[] temp;
            BinaryReader br = null;

            try {

                
                br = new BinaryReader(fs, Encoding.ASCII);

                // Layout: four 80-character text lines, an Int32 count, NT name records, then NT
                // blocks of L corners and NT blocks of G corners. A stream shorter than the header
                // makes Substring throw, which ends as FileLoadException.
                temp = br.ReadChars(80);
                string filecontrol = new string(temp);

                if (filecontrol.Substring(0, 13) != "COMPILED FILE") {
                    throw new FileLoadException("Incorrect file header");
                }


                // The three lines copied from the text source's header carry no data the reader
                // uses.
                temp = br.ReadChars(80);
                temp = br.ReadChars(80);
                temp = br.ReadChars(80);

                // Every later loop depends on this count, so a wrong value misaligns every record
                // after it.
                NT = br.ReadInt32();
                m_alltriangle = new Triangle[NT];

                for (int i = 0; i < NT; i++) {

                    // Name record: 6 characters of TIN, then three 14-character point names. This
                    // mirrors the widths that convertAsciiToBinaryBin writes.
                    temp = br.ReadChars(6);
                    m_alltriangle[i].TIN = new string(temp);
                    temp = br.ReadChars(14);
                    m_alltriangle[i].T1 = new string(temp);
                    temp = br.ReadChars(14);
                    m_alltriangle[i].T2 = new string(temp);
                    temp = br.ReadChars(14);
                    m_alltriangle[i].T3 = new string(temp);
                    // The two integers are the two 4-character fields that the converter wrote per
                    // triangle. They are skipped here.
                    br.ReadInt32();
                    br.ReadInt32();
                }
                for (int i = 0; i < NT; i++) {
                    // The first coordinate block comes from the converter's first point section
                    // and fills the L corners.
                    m_alltriangle[i].YL1 = br.ReadDouble();
                    m_alltriangle[i].XL1 = br.ReadDouble();
                    m_alltriangle[i].YL2 = br.ReadDouble();
                    m_alltriangle[i].XL2 = br.ReadDouble();
                    m_alltriangle[i].YL3 = br.ReadDouble();
                    m_alltriangle[i].XL3 = br.ReadDouble();

                }

                for (int i = 0; i < NT; i++) {
                    // The second block comes from the second point section and fills the G
                    // corners, which the LV95 search and the spatial index use.
                    m_alltriangle[i].YG1 = br.ReadDouble();
                    m_alltriangle[i].XG1 = br.ReadDouble();
                    m_alltriangle[i].YG2 = br.ReadDouble();
                    m_alltriangle[i].XG2 = br.ReadDouble();
                    m_alltriangle[i].YG3 = br.ReadDouble();
                    m_alltriangle[i].XG3 = br.ReadDouble();

                }


            }
            catch (FileNotFoundException e) {
                Console.WriteLine(e.ToString());
                throw new FileNotFoundException();
            }
            catch {
                throw new FileLoadException();
            }
            finally {

                if (br != null)
                    br.Close();

            }
        }

        /// <summary>
        /// Turns the text network into the binary layout. Return codes: 0 on success, -1 if the
        /// input cannot be opened, -4 if the output cannot be created, -2 if a section marker or
        /// the third header line is wrong, and -3 if writing the corner coordinates fails.
        /// </summary>
        private static int convertAsciiToBinaryBin(String asciiFile, String binFile) {

            FileStream fs = null;
            FileStream fsasc = null;

            StreamReader sr  = null;
            BinaryWriter bww = null;

            System.Text.UTF8Encoding enca = new System.Text.UTF8Encoding(false);
            
            try {
                fsasc = new FileStream(asciiFile, FileMode.Open, FileAccess.Read);
                sr = new StreamReader(fsasc, enca);
            }
            catch (Exception) {
                return -1;
            }

            try {
                fs = new FileStream(binFile, FileMode.Create, FileAccess.ReadWrite);
                bww = new BinaryWriter(fs, enca);
            }
            catch (Exception) {
                sr.Close();
                fsasc.Close();
                return -4;
            }
            

            String temp;

            Byte[] tempb;
            UTF8Encoding tempencoding = new UTF8Encoding();
            // The reader checks only the first 13 characters, but the header must occupy exactly
            // 80 bytes to keep the following lines aligned.
            tempb = tempencoding.GetBytes("COMPILED FILE".PadRight(80));
            bww.Write(tempb, 0, 80);

            for (int i = 1; i <= 3; ++i) {

                // Each header line is padded or cut to exactly 80 characters to match the reader's
                // ReadChars(80). Only the third line is validated, and the check ignores case.
                temp = sr.ReadLine().PadRight(80).Substring(0, 80);
                if (i == 3 && temp.Substring(0, 30).ToUpper() != "DREIECKSVERMASCHUNGSDEFINITION") {
                    sr.Close();
                    fsasc.Close();
                    bww.Close();
                    fs.Close();
                    return -2;
                }

                tempb = tempencoding.GetBytes(temp);
                bww.Write(tempb);
            }

            ArrayList al = new ArrayList();
            int triangleCount = 0;

            while (true) {

                // Padding to 67 keeps the column reads at 52 and 57 from throwing on short lines.
                // A line starting with -999 ends the triangle list.
                temp = sr.ReadLine().PadRight(67);

                if (temp.Substring(0, 4) == "-999")
                    break;

                // A triangle is kept when the four-character field at column 57 is blank, or when
                // its number is greater than the current calendar year. So the kept set depends on
                // the day the conversion runs.
                if (temp.Substring(57, 4).Trim() != "") {
                    int yearAdd = System.Convert.ToInt32(temp.Substring(57, 4).Trim());
                    DateTime dtm = System.DateTime.Now;
                    if (yearAdd > dtm.Year) {
                        al.Add(temp);
                        ++triangleCount;
                    }
                }
                else {
                    al.Add(temp);
                    ++triangleCount;
                }
            }

            // The count is known only after filtering, and the reader needs it before the records.
            bww.Write(triangleCount);

            String tin;
            String t1;
            String t2;
            String t3;
            String temp5;
            String temp6;

            foreach (String str in al) {
                // Fixed columns: TIN at 0 to 5, and the three point names at 7, 22 and 37, each 14
                // wide. The same columns are re-read below to look up the corners.
                tin = str.Substring(0, 6);
                t1 = str.Substring(7, 14);
                t2 = str.Substring(22, 14);
                t3 = str.Substring(37, 14);
                temp5 = str.Substring(52, 4).Trim();
                temp6 = str.Substring(57, 4).Trim();

                bww.Write(tempencoding.GetBytes(tin));
                bww.Write(tempencoding.GetBytes(t1));
                bww.Write(tempencoding.GetBytes(t2));
                bww.Write(tempencoding.GetBytes(t3));

                // A blank field is written as 0, so every record keeps the same byte length.
                if (temp5 != "")
                    bww.Write(System.Convert.ToInt32(temp5));
                else
                    bww.Write(System.Convert.ToInt32(null));
                if (temp6 != "")
                    bww.Write(System.Convert.ToInt32(temp6));
                else
                    bww.Write(System.Convert.ToInt32(null));

            }

            // $$PUNKTE
            temp = sr.ReadLine().PadRight(4);

            // A line starting with $$PK must open the first point section.
            if (temp.Substring(0, 4) != "$$PK") {
                sr.Close();
                fsasc.Close();
                bww.Close();
                fs.Close();
                return -2;
            }

            // read the double coordinate starting points
            Hashtable hms = new Hashtable();
            binPoint temppb = new binPoint();

            while (true) {

                temp = sr.ReadLine().PadRight(44);

                if (temp.Substring(0, 4) == "-999")
                    break;

                // Point line columns: name at 0 to 13, east at 15 to 26, north at 27 to 38, and a
                // year at 40 to 43. A blank year becomes null.
                temppb.name = temp.Substring(0, 14);
                temppb.e = System.Convert.ToDouble(temp.Substring(15, 12));
                temppb.n = System.Convert.ToDouble(temp.Substring(27, 12));
                temppb.yearAdd = temp.Substring(40, 4).Trim();
                if (temppb.yearAdd == "")
                    temppb.yearAdd = null;

                // Reusing temppb is harmless because storing a struct in the Hashtable boxes a
                // copy. For a duplicate name, the entry with the larger year number wins, and a
                // null year converts to 0.
                try {
                    hms.Add(temppb.name, temppb);
                }
                catch (ArgumentException) {
                    binPoint newtemppb = (binPoint)hms[temppb.name];
                    if (System.Convert.ToInt32(temppb.yearAdd) > System.Convert.ToInt32(newtemppb.yearAdd))
                        hms[temppb.name] = temppb;
                }

            }

            temp = sr.ReadLine().PadRight(4);

            if (temp.Substring(0, 4) != "$$PK") {
                sr.Close();
                fsasc.Close();
                bww.Close();
                fs.Close();
                return -2;
            }

            // read the single coordinate points
            Hashtable hms2 = new Hashtable();

            // The second section runs to the end of the stream, where Peek returns -1. It has no
            // -999 terminator.
            while (sr.Peek() > 0) {

                temp = sr.ReadLine().PadRight(44);
                temppb.name = temp.Substring(0, 14);
                temppb.e = System.Convert.ToDouble(temp.Substring(15, 12));
                temppb.n = System.Convert.ToDouble(temp.Substring(27, 12));
                temppb.yearAdd = temp.Substring(40, 4).Trim();
                if (temppb.yearAdd == "")
                    temppb.yearAdd = null;

                try {
                    hms2.Add(temppb.name, temppb);
                }
                catch (ArgumentException) {
                    binPoint newtemppb = (binPoint)hms2[temppb.name];
                    if (System.Convert.ToInt32(temppb.yearAdd) > System.Convert.ToInt32(newtemppb.yearAdd))
                        hms2[temppb.name] = temppb;
                }
            }

            binPoint temppb1;
            binPoint temppb2;
            binPoint temppb3;

            // A name missing from a section makes the Hashtable return null. Unboxing null into
            // binPoint throws, which yields -3.
            try {
                foreach (String str in al) {
                    t1 = str.Substring(7, 14);
                    t2 = str.Substring(22, 14);
                    t3 = str.Substring(37, 14);

                    // Corners come from the first section here, and the reader loads them as the L
                    // block.
                    temppb1 = (binPoint)hms[t1];
                    temppb2 = (binPoint)hms[t2];
                    temppb3 = (binPoint)hms[t3];

                    bww.Write(temppb1.e);
                    bww.Write(temppb1.n);
                    bww.Write(temppb2.e);
                    bww.Write(temppb2.n);
                    bww.Write(temppb3.e);
                    bww.Write(temppb3.n);

                }
                foreach (String str in al) {
                    t1 = str.Substring(7, 14);
                    t2 = str.Substring(22, 14);
                    t3 = str.Substring(37, 14);

                    // Corners come from the second section here, and the reader loads them as the
                    // G block.
                    temppb1 = (binPoint)hms2[t1];
                    temppb2 = (binPoint)hms2[t2];
                    temppb3 = (binPoint)hms2[t3];

                    bww.Write(temppb1.e);
                    bww.Write(temppb1.n);
                    bww.Write(temppb2.e);
                    bww.Write(temppb2.n);
                    bww.Write(temppb3.e);
                    bww.Write(temppb3.n);

                }

            }

            catch (Exception) {
                sr.Close();
                fsasc.Close();
                bww.Close();
                fs.Close();
                return -3;
            }

            sr.Close();
            fsasc.Close();
            bww.Close();
            fs.Close();
            return 0;
        }
        
        private static void ReadSpatialIndexBin()
        {

            Stream fs = null;
            try {

                // The source selection mirrors ReadInputFineltra, using the index file name
                // instead.
                if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile))) {
                    try {
                        fs = getEmbeddedResource("CHENyx06_sidx.bin");
                    }
                    catch (Exception) {
                        // discard
                    }
                }

                if (fs == null) {
                    String datasetdir = Reframe.DatasetsDir;
                    if (datasetdir == null) {
                        datasetdir = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "datasets");
                    }
                    datasetdir = Path.Combine(datasetdir, "CHENyx06_sidx.bin");
                    fs = new FileStream(datasetdir, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            

            }
            catch (FileNotFoundException) {
                // A missing index file is not an error: the index is rebuilt from the triangles,
                // at a cost of one bounding-box test per triangle for every cell.
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();

            }
            catch (ArgumentNullException) {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();

            }

            catch {
                // Any other failure closes the stream and surfaces as FileLoadException.
                if (fs != null)
                    fs.Close();
                throw new FileLoadException("Spatial index could not be loaded");
            }


            // read internal datastructure
            if (fs != null) {
                ReadSpatialIndexFromFile(fs);
                fs.Close();
            }

        }

        private static void ReadSpatialIndexFromFile(Stream fs)
        {

            BinaryReader br = null;

            try {

                br = new BinaryReader(fs, Encoding.ASCII);

                // The stored dimensions must equal the grid from DimensionGrid. A mismatch throws
                // inside the try, and the catch-all rethrows it as "Spatial index could not be
                // loaded".
                int DIMX = br.ReadInt32();
                int DIMY = br.ReadInt32();

                if (DIMX == m_DIMX && DIMY == m_DIMY) {

                    m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                    int cnt;
                    int[] temparr;

                    // Cells are stored with the north index i as the outer loop and the east index
                    // j as the inner loop. Each cell holds an Int32 count followed by that many
                    // triangle indices.
                    for (int i = 0; i < m_DIMX; ++i)
                        for (int j = 0; j < m_DIMY; ++j) {
                            cnt = br.ReadInt32();
                            temparr = new int[cnt];
                            for (int k = 0; k < cnt; ++k)
                                temparr[k] = br.ReadInt32();

                            m_spatialindex[i, j].indextriangle = temparr;

                        }
                }
                else {
                    throw new FileLoadException("Spatial index file doesn't matches current triangular network");

                }

            }
            catch (FileNotFoundException) {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();

            }
            catch (ArgumentNullException) {
                m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
                CreateSpatialIndex();

            }
            catch {
                throw new FileLoadException("Spatial index could not be loaded");
            }

            if (br != null)
                br.Close();

        }



        private static bool IsLV95(double east, double north)
        {

            // True for east in [2000000, 3000000) and north in [1000000, 2000000). The lower
            // bounds are inclusive and the upper bounds exclusive.
            if (east >= EASTFALSING && east < 3000000.0 && north >= NORTHFALSING && north < 2000000.0)
                return true;
            else
                return false; //wrong it can be LV03 but LV95 has not been found
       }

        private static void DimensionGrid()
        {

            // first attempt at 10km
            SIZERECTANGLE = 10000;

            // Starts with 10 km cells and divides by ten only while a dimension comes out zero.
            // With these bounds the first pass gives m_DIMY = ceil(40.8) = 41 and m_DIMX = 28, so
            // the loop stops at once.
            while (true) {
                m_DIMY = (Int32)Math.Ceiling((MAXY - MINY) / SIZERECTANGLE);
                m_DIMX = (Int32)Math.Ceiling((MAXX - MINX) / SIZERECTANGLE);

                if (m_DIMY != 0 && m_DIMX != 0)
                    break;

                SIZERECTANGLE /= 10.0;
            }

        }

        private static void GridPosLV95(double Y, double X, out double Ygrd, out double Xgrd)
        {
            // These origins equal MINX and MINY plus the falsing offsets, so LV95 and LV03 points
            // map into the same grid. For example, east 2600000 and north 1200000 give Ygrd 14 and
            // Xgrd 15.8.
            double xmincoord = 1042000.0;
            double ymincoord = 2460000.0;

            Ygrd = (Y - ymincoord) / SIZERECTANGLE;
            Xgrd = (X - xmincoord) / SIZERECTANGLE;
        }

        private static void GridPosLV03(double Y, double X, out double Ygrd, out double Xgrd)
        {
            // LV03 is assumed to be already decreased by the falsing values
            Ygrd = (Y - MINY) / SIZERECTANGLE;
            // For example, 600000 / 200000 gives Ygrd 14 and Xgrd 15.8, the same cell as the LV95
            // example.
            Xgrd = (X - MINX) / SIZERECTANGLE;
        }

        public static bool CheckBorderLV03(double Y, double X)
        {
            // Bounds are inclusive on both sides, in full LV03 values.
            if (Y >= MINY && X >= MINX && Y <= MAXY && X <= MAXX)
                return true;
            else
                return false;
        }

        public static bool CheckBorderLV03ZI(double Y, double X)
        {
            // The same box with 600000 and 200000 removed: Y in [-140000, 268000] and X in
            // [-158000, 122000].
            if (Y >= (MINY - 600000.0) && X >= (MINX - 200000.0) && Y <= (MAXY - 600000.0) && X <= (MAXX - 200000.0))
                return true;
            else
                return false;
        }

        public static bool CheckBorderLV95(double Y, double X)
        {
            // The LV03 bounds plus EASTFALSING and NORTHFALSING, all inclusive.
            double yminlv95 = 2460000.0;
            double xminlv95 = 1042000.0;
            double ymaxlv95 = 2868000.0;
            double xmaxlv95 = 1322000.0;

            if (Y >= yminlv95 && X >= xminlv95 && Y <= ymaxlv95 && X <= xmaxlv95)
                return true;
            else
                return false;
        }

        private static Rectangle CreateRectangle(Triangle triangle)
        {

            double minx, maxx, miny, maxy;

            // The box spans the G corners, so cells are filled by LV95 position. The same cells
            // serve LV03 lookups, which use the L corners.
            minx = Math.Min(triangle.XG1, triangle.XG2);
            maxx = Math.Max(triangle.XG1, triangle.XG2);
            minx = Math.Min(triangle.XG3, minx);
            maxx = Math.Max(triangle.XG3, maxx);

            miny = Math.Min(triangle.YG1, triangle.YG2);
            maxy = Math.Max(triangle.YG1, triangle.YG2);
            miny = Math.Min(triangle.YG3, miny);
            maxy = Math.Max(triangle.YG3, maxy);

            // Writes into the shared m_rectangle, which is a struct, so the caller receives a
            // copy.
            GridPosLV95(miny, minx, out m_rectangle.minYRect, out m_rectangle.minXRect);
            GridPosLV95(maxy, maxx, out m_rectangle.maxYRect, out m_rectangle.maxXRect);

            return m_rectangle;
        }

        private static void CreateSpatialIndex()
        {

            Rectangle tempRectangle;

            ArrayList temparr = new ArrayList();

            for (int i = 0; i < m_DIMX; ++i)
                for (int j = 0; j < m_DIMY; ++j) {

                    for (int k = 0; k < NT; ++k) {

                        tempRectangle = CreateRectangle(m_alltriangle[k]);

                        // A triangle is listed in cell (i, j) when its box overlaps [i, i+1] in X
                        // and [j, j+1] in Y. Either a box edge lies in the span or the box covers
                        // it. The bounds are inclusive, so a box from 15.2 to 16.4 is listed for i
                        // = 15 and i = 16 but not for i = 14.
                        if ((tempRectangle.maxXRect >= i && tempRectangle.maxXRect <= i + 1) || (tempRectangle.minXRect >= i && tempRectangle.minXRect <= i + 1) || (tempRectangle.minXRect <= i && tempRectangle.maxXRect >= i + 1)) {
                            if ((tempRectangle.maxYRect >= j && tempRectangle.maxYRect <= j + 1) || (tempRectangle.minYRect >= j && tempRectangle.minYRect <= j + 1) || (tempRectangle.minYRect <= j && tempRectangle.maxYRect >= j + 1))
                                temparr.Add(k);
                        }

                    }

                    // The list is copied into a fixed array and cleared for reuse by the next
                    // cell.
                    m_spatialindex[i, j].indextriangle = new int[temparr.Count];
                    temparr.CopyTo(m_spatialindex[i, j].indextriangle, 0);
                    temparr.Clear();
                }


        }

        private static int ApproximateSearchLV95(double gridy, double gridx, double Y, double X)
        {

            // The cell is the floor of the grid position, indexed [north, east]. For example, (14,
            // 15.8) selects m_spatialindex[15, 14].
            int irel = (int)Math.Floor(gridy);
            int jrel = (int)Math.Floor(gridx);
            try {

                if (m_spatialindex[jrel, irel].indextriangle == null) {
                    throw new IndexOutOfRangeException();
                }

                // Returns the first listed triangle that contains the point. FindTriangleLV95
                // leaves m_surf set for that triangle.
                for (int ii = 0; ii < m_spatialindex[jrel, irel].indextriangle.Length; ++ii) {
                    if (FindTriangleLV95(Y, X, m_alltriangle[m_spatialindex[jrel, irel].indextriangle[ii]]))
                        return m_spatialindex[jrel, irel].indextriangle[ii];
                }

                throw new IndexOutOfRangeException();

            }
            catch (Exception) {
                // A negative or too-large cell, a null list or no match all become
                // IndexOutOfRangeException. ComputeFineltra turns that into a false result.
                throw new IndexOutOfRangeException();
            }
        }

        private static int ApproximateSearchLV03(double gridy, double gridx, double Y, double X)
        {
            int irel = (int)Math.Floor(gridy);
            int jrel = (int)Math.Floor(gridx);

            try {

                if (m_spatialindex[jrel, irel].indextriangle == null) {
                    throw new IndexOutOfRangeException();
                }

                for (int ii = 0; ii < m_spatialindex[jrel, irel].indextriangle.Length; ++ii) {
                    // Tests the L corners against the same cell lists built from G bounding boxes.
                    if (FindTriangleLV03(Y, X, m_alltriangle[m_spatialindex[jrel, irel].indextriangle[ii]]))
                        return m_spatialindex[jrel, irel].indextriangle[ii];
                }

                throw new IndexOutOfRangeException();

            }
            catch (Exception) {
                throw new IndexOutOfRangeException();
            }
        }

        private static void PerformFineltraLV95toLV03(out double YP, out double XP, Triangle triangle)
        {

            double YS = triangle.YL1, YS1 = triangle.YL2, YS2 = triangle.YL3;
            double XS = triangle.XL1, XS1 = triangle.XL2, XS2 = triangle.XL3;

            // Barycentric interpolation with the m_surf weights from the immediately preceding
            // search, applied to the L corners. For weights 50, 20 and 30 (sum 100), the result is
            // 0.5·Y1 + 0.2·Y2 + 0.3·Y3.
            YP = (YS * m_surf[0] + YS1 * m_surf[1] + YS2 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
            XP = (XS * m_surf[0] + XS1 * m_surf[1] + XS2 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
        }

        private static void PerformFineltraLV03toLV95(out double YP, out double XP, Triangle triangle)
        {

            double YS = triangle.YG1, YS1 = triangle.YG2, YS2 = triangle.YG3;
            double XS = triangle.XG1, XS1 = triangle.XG2, XS2 = triangle.XG3;

            // Same interpolation as the reverse direction, but it outputs the G corners.
            YP = (YS * m_surf[0] + YS1 * m_surf[1] + YS2 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
            XP = (XS * m_surf[0] + XS1 * m_surf[1] + XS2 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);

        }

        private static bool FindTriangleLV95(double YP, double XP, Triangle triangle)
        {
            double YS = triangle.YG1, YS1 = triangle.YG2, YS2 = triangle.YG3;
            double XS = triangle.XG1, XS1 = triangle.XG2, XS2 = triangle.XG3;

            // Each entry is twice the signed area of the sub-triangle formed by the point and the
            // other two corners. For corners (Y, X) = (0, 0), (10, 0) and (0, 10) and point (2,
            // 3), the entries are 50, 20 and 30. They sum to 100, twice the triangle's area.
            m_surf[0] = ((XP) * (YS2 - YS1) + (XS1) * (YP - YS2) + (XS2) * (YS1 - YP));
            m_surf[1] = ((XP) * (YS - YS2) + (XS2) * (YP - YS) + (XS) * (YS2 - YP));
            m_surf[2] = ((XP) * (YS1 - YS) + (XS) * (YP - YS1) + (XS1) * (YS - YP));

            // Requires all three entries to be zero or positive, so a point on an edge counts as
            // inside. The first such triangle in the cell list wins.
            if (m_surf[0] >= 0.0 && m_surf[1] >= 0.0 && m_surf[2] >= 0.0)
                return true;
            else
                return false;
        }

        private static bool FindTriangleLV03(double YP, double XP, Triangle triangle)
        {
            // Same test against the L corners. The m_surf values computed here are what
            // PerformFineltraLV03toLV95 applies to the G corners.
            double YS = triangle.YL1, YS1 = triangle.YL2, YS2 = triangle.YL3;
            double XS = triangle.XL1, XS1 = triangle.XL2, XS2 = triangle.XL3;

            m_surf[0] = ((XP) * (YS2 - YS1) + (XS1) * (YP - YS2) + (XS2) * (YS1 - YP));
            m_surf[1] = ((XP) * (YS - YS2) + (XS2) * (YP - YS) + (XS) * (YS2 - YP));
            m_surf[2] = ((XP) * (YS1 - YS) + (XS) * (YP - YS1) + (XS1) * (YS - YP));

            if (m_surf[0] >= 0.0 && m_surf[1] >= 0.0 && m_surf[2] >= 0.0)
                return true;
            else
                return false;
        }
        

        #endregion

    }
}
