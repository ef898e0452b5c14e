using System;
using System.Text;
using System.IO;
using System.Reflection;
using dortavel.geodesy.reframe;

namespace dortavel.geodesy.chgeo.v04r
{
    /// <summary>
    /// This is the main-class of the geoid model CHGeo2004
    /// </summary>
    public class CGeoid
    {
        private static Object _threadLock = new Object();

        /// <summary>
        /// Header of the data area
        /// </summary>
        private struct Header
        {
            public double MINY;
            public double MAXY;
            public double MINX;
            public double MAXX;
            public double MESY;
            public double MESX;

            public int DIMY;
            public int DIMX;

            public byte UNIT;
        };

        /// <summary>
        /// member information of the data part
        /// </summary>
        static Header m_Header;
        static float[,] m_Geoid;
        static bool m_FileAlreadyRead = false;

        /// <summary>
        /// Switches which can be used in the computeGeoid function
        /// </summary>
        public enum HeightTransformation
        {
            LHN95toEllipsoid = 0,
            EllipsoidtoLHN95 = 1,
            ComputeQuoteOnly = 2
        }

        /* Default-Constructor */
        public CGeoid()
        {
        }

        /// <summary>
        ///  A method of transforms heights with respect to LN02 to heights with respect to WGS84 and in reverse 
        /// </summary>
        /// <returns>The seperation between ellipsoid and geoid.</returns>
        /// <param name="height">Height of the given coordinates.</param>
        /// <param name="east">Easting or X in LV95 .</param>
        /// <param name="north">Northing or Y in LV95 .</param>
        /// <param name="transformation">The use transformation.</param>
        public double computeGeoid(ref double height, double east, double north, HeightTransformation transformation)
        {
            return ComputeGeoid(ref height, east, north, transformation);
        } //End of computeGeoid

        /// <summary>
        /// A method of transforms heights with respect to LN02 to heights with respect to WGS84 and in reverse.
        ///  The Height and the Coordinates will be changed within.
        /// </summary>
        /// <param name="east">Easting or X in LV95 .</param>
        /// <param name="north">Northing or Y in LV95 .</param>
        /// <param name="height">Height or ellipsoid height of the given coordinates.</param>
        /// <param name="transformation">The use transformation.</param>
        public static double ComputeGeoid(ref double height, double east, double north, HeightTransformation transformation)
        {
            // One lock guards the lazily loaded static grid and header. Every read of m_Geoid or
            // m_Header must happen inside it.
            lock (_threadLock)
            {

                double GridY = 0;
                double GridX = 0;

                // The flag is set only after a successful load, so a failed ReadData is retried on
                // the next call.
                if (!m_FileAlreadyRead)
                {
                    ReadData(ref m_Geoid, "CHGEO04.grd");
                    m_FileAlreadyRead = true;
                }

                // CheckBorder may rewrite east and north, by shifting LV03 into LV95 or applying
                // the LV95-to-LV03 fine transform, before the grid position is computed.
                if (CheckBorder(ref east, ref north))
                {
                    try
                    {
                        GridPos(east, north, out GridY, out GridX);

                        int h;
                        double resGeoid = BiQuadratic(m_Geoid, GridY, GridX);
                        double undulation = resGeoid;

                        // Ellipsoid-to-LHN95 subtracts the undulation and LHN95-to-ellipsoid adds
                        // it. Example: with N = 49.5 and h = 500.0, the ellipsoidal height becomes
                        // 549.5.
                        if (transformation == HeightTransformation.EllipsoidtoLHN95)
                            h = -1;
                        else
                            h = 1;

                        if (transformation != HeightTransformation.ComputeQuoteOnly)
                            height = height + h * resGeoid;

                        return undulation;
                    }
                    catch (Exception)
                    {
                        // Any interpolation failure, including an index past the grid edge, is
                        // reported as IndexOutOfRangeException.
                        throw new System.IndexOutOfRangeException();
                    }
                }
                else
                    throw new System.IndexOutOfRangeException();
            }
        } // End of ComputeGeoid

        /// <summary>
        /// A method of loading the grid data of the embedded resource  in Release
        /// </summary>
        private static Stream getEmbeddedResource(String filename)
        {
            return (Stream)dortavel.geodesy.resources.binaries.getEmbeddedResource(filename);
        }

        /// <summary>
        /// A method of loading the grid data of a file
        /// </summary>
        private static void ReadData(ref float[,] data, string filename)
        {
            Stream input = null;
            BinaryReader inData = null;
            try
            {
                // The embedded resource is tried only when the datasets marker file exists next to
                // the assembly. Otherwise, or if that load fails, the grid is read from disk.
                if (File.Exists(Path.Combine(Path.GetDirectoryName(
                    Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile)))
                {
                    try
                    {
                        input = getEmbeddedResource(filename);
                    }
                    catch (Exception)
                    {
                        input = null;
                    }

                }

                if (input == null)
                {
                    // Reframe.DatasetsDir overrides the folder. When it is null, the "datasets"
                    // folder beside the assembly is used.
                    String path = Reframe.DatasetsDir;
                    if (path == null)
                        path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "datasets");

                    path = Path.Combine(path, filename);
                    input = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                // The file layout is little-endian: six doubles, then two Int32 values (DIMY,
                // DIMX), then one unit byte, then DIMY*DIMX floats with X varying fastest.
                inData = new BinaryReader(input, Encoding.ASCII);

                m_Header.MINY = inData.ReadDouble();
                m_Header.MAXY = inData.ReadDouble();
                m_Header.MINX = inData.ReadDouble();
                m_Header.MAXX = inData.ReadDouble();
                m_Header.MESY = inData.ReadDouble();
                m_Header.MESX = inData.ReadDouble();

                m_Header.DIMY = inData.ReadInt32();
                m_Header.DIMX = inData.ReadInt32();

                m_Header.UNIT = inData.ReadByte();

                data = new float[m_Header.DIMX, m_Header.DIMY];

                for (int Y = 0; Y < m_Header.DIMY; Y++)
                    for (int X = 0; X < m_Header.DIMX; X++)
                    {
                        data[X, Y] = inData.ReadSingle();
                    }
            }
            catch (System.IO.FileNotFoundException e)
            {
                // A missing file propagates unchanged. Any other failure becomes FileLoadException
                // here, whereas the 1998 model throws IndexOutOfRangeException in the same case.
                throw e;
            }
            catch
            {
                throw new System.IO.FileLoadException();
            }
            finally
            {
                if (inData != null)
                    inData.Close();
                if (input != null)
                    input.Close();
            }
        } // End of readData

        /// <summary>
        /// Check the border of the LV95 coordinates
        /// </summary>
        /// <returns>Is true if x/y is in the area</returns>
        /// <param name="Y">Y in LV95.</param>
        /// <param name="X">X in LV95 .</param>
        private static bool CheckBorder(ref double Y, ref double X)
        {
            // This test is strict on all four sides, so points exactly on the header bounds fall
            // through to the other checks.
            if (Y > m_Header.MINY && X > m_Header.MINX && Y < m_Header.MAXY && X < m_Header.MAXX)
                return true;

            // An input that fits the header box after subtracting 600000/200000 is taken as LV03
            // and shifted to LV95.
            if (Y > m_Header.MINY - 600000 && X > m_Header.MINX - 200000 && Y < m_Header.MAXY - 600000 && X < m_Header.MAXX - 200000)
            {
                Y = Y + 600000;
                X = X + 200000;
                return true;
            }

            try
            {
                return CheckLV95(ref Y, ref X);
            }
            catch (Exception)
            {
                // Any failure inside the fine transformation is reported as "outside" rather than
                // thrown.
                return false;
            }
        } // End of checkBorder

        /// <summary>
        /// Checking if the given Coordinates are in Swiss LV95 , Fine Transformation from LV95 to LV03
        /// </summary>
        /// <returns>True, if the coordinates are in Swiss LV95 </returns>
        /// <param name="east">Easting or X in LV95 .</param>
        /// <param name="north">Northing or Y in LV95 .</param>
        private static bool CheckLV95(ref double east, ref double north)
        {
            if (fineltra.CFineltra.CheckBorderLV95(east, north))
            {
                fineltra.CFineltra.ComputeFineltra(ref east, ref north, fineltra.CFineltra.FineltraTransformation.LV95toLV03);
                return true;
            }
            else
                return false;
        } // End CheckLV95

        /// <summary>
        /// A method of converting the LV95 coordinates to grid position
        /// </summary>
        /// <param name="Y">Y in LV95.</param>
        /// <param name="X">X in LV95 .</param>
        /// <param name="Ygrd">Y in grid.</param>
        /// <param name="Xgrd">X in grid.</param>
        private static void GridPos(double Y, double X, out double Ygrd, out double Xgrd)
        {
            // The spacing is derived from the extents and node counts, not from MESY/MESX.
            double Ygmes = (m_Header.MAXY - m_Header.MINY) / (m_Header.DIMY - 1);
            double Xgmes = (m_Header.MAXX - m_Header.MINX) / (m_Header.DIMX - 1);

            Ygrd = (Y - m_Header.MINY) / Ygmes;
            // X is counted from MAXX downward, so grid column 0 lies at the maximum X.
            Xgrd = (m_Header.MAXX - X) / Xgmes;
        } // End of GridPos

        /// <summary>
        /// Double quadratic interpolation.
        /// </summary>
        /// <param name="grid">Gridpoint of the datasets Geoid.</param>
        /// <param name="Ypos">Direction Y in LV95.</param>
        /// <param name="Xpos">Direction X in LV95 .</param>
        private static double BiQuadratic(float[,] grid, double Ypos, double Xpos)
        {
            int Xg, Yg;
            double Xt, Yt;
            double[] A = new double[9];
            double[] B = new double[9];


            // The nearest node is pulled off the edges so that its 3x3 neighbourhood stays inside
            // the array. A point further out triggers the catch below.
            Xg = (int)Math.Round(Xpos);
            Yg = (int)Math.Round(Ypos);

            if (Xg == 0)
                Xg = 1;

            if (Xg == m_Header.DIMX - 1)
                Xg = m_Header.DIMX - 2;

            if (Yg == 0)
                Yg = 1;

            if (Yg == m_Header.DIMY - 1)
                Yg = m_Header.DIMY - 2;

            Xt = Xpos - Xg;
            Yt = Ypos - Yg;
            try
            {
                // A[0] is the centre. A[1] through A[8] go around it counter-clockwise, starting
                // at X-1.
                A[0] = grid[Xg, Yg];
                A[1] = grid[Xg - 1, Yg];
                A[2] = grid[Xg - 1, Yg + 1];
                A[3] = grid[Xg, Yg + 1];
                A[4] = grid[Xg + 1, Yg + 1];
                A[5] = grid[Xg + 1, Yg];
                A[6] = grid[Xg + 1, Yg - 1];
                A[7] = grid[Xg, Yg - 1];
                A[8] = grid[Xg - 1, Yg - 1];

                // The B values are the biquadratic coefficients through the nine nodes, and they
                // reproduce every node exactly. At Xt = Yt = 0 the result is A[0].
                B[0] = A[0];
                B[1] = (A[5] - A[1]) / 2;
                B[2] = (A[3] - A[7]) / 2;
                B[3] = (A[4] - A[2] + A[8] - A[6]) / 4;
                B[4] = (A[1] + A[5]) / 2 - A[0];
                B[5] = (A[3] + A[7]) / 2 - A[0];
                B[6] = (A[1] - A[5]) / 2 + (A[4] - A[2] - A[8] + A[6]) / 4;
                B[7] = (A[7] - A[3]) / 2 + (A[2] + A[4] - A[6] - A[8]) / 4;
                B[8] = A[0] - (A[1] + A[3] + A[5] + A[7]) / 2 + (A[2] + A[4] + A[6] + A[8]) / 4;

                return B[0] + B[1] * Xt + B[2] * Yt + B[3] * Xt * Yt + B[4] * Xt * Xt +
                            B[5] * Yt * Yt + B[6] * Xt * Yt * Yt + B[7] * Xt * Xt * Yt + B[8] * Xt * Xt * Yt * Yt;
            }
            catch (Exception)
            {
                throw new System.IndexOutOfRangeException();
            }
        } // End of BiQuadratic


    } // End of Class CGeoid

} // End of Namespace dortavel.geodesy.chgeo.v04r
