using System;
using System.IO;
using System.Text;
using System.Reflection;

namespace dortavel.geodesy.htrans
{
	/// <summary>
	/// Class to compute height transformations between LN02 and LHN95.
	/// </summary>
	public class CHtrans
	{
		/// <summary>
		/// Enumeration containing all supported height transformations. 
		/// </summary>
		public enum HeightTransformation
		{
			/// <summary>Transformation from LN02 to LHN95.</summary>
			LN02toLHN95,
			/// <summary>Transformation from LHN95 to LN02.</summary>
			LHN95toLN02
		};

		/// <summary>
		/// One lock guards the lazy load and every read of the shared grids and header, so
		/// concurrent callers never see a half-filled grid.
		/// </summary>
		private static object _threadLock = new object();
		/// <summary>
		/// Set only after all three grids have loaded; if a load throws, the next call retries from
		/// the start.
		/// </summary>
		private static bool m_FileAlreadyRead = false;
		private struct Header
		{
			public Double MINY;
			public Double MAXY;
			public Double MINX;
			public Double MAXX;
			public Double MESY;
			public Double MESX;
			public int DIMY;
			public int DIMX;
			public byte UNIT;
		};
		/// <summary>
		/// Shared by all three grids: each ReadData call overwrites it, so the values in use are
		/// those of the last file read, and the code relies on the three grids having identical
		/// extents and dimensions.
		/// </summary>
		private static Header m_Header;
		private static Single[,] m_Bougan;
		private static Single[,] m_NormLN02;
		private static Single[,] m_Korrektur;
		private const double SCHWERE = 980000.0;

		/// <summary>Default constructor.</summary>
		public CHtrans() { }

		/// <summary>Computes the height transformation for a given point from LN02 to LHN95 or from LHN95 to LN02.
		///  </summary>
		/// <param name="height">Antiquated height (in metres) from LN02 or new height (in metres) from LHN95.</param>
		/// <param name="east">East coordinate on the old frame (LV03).</param>
		/// <param name="north">North coordinate on the old frame (LV03).</param>
		/// <param name="transformation">Type of transformation (LN02toLHN95 or LHN95toLN02).</param>
		/// <exception cref="System.IndexOutOfRangeException">The given coordinates are not covered by the underlying grid points.</exception>
		public void computeHtrans(ref double height, double east, double north, HeightTransformation transformation)
		{
			ComputeHtrans(ref height, east, north, transformation);
		}

		/// <summary>Computes the height transformation for a given point from LN02 to LHN95 or from LHN95 to LN02.
		///  </summary>
		/// <param name="height">Antiquated height (in metres) from LN02 or new height (in metres) from LHN95.</param>
		/// <param name="east">East coordinate on the old frame (LV03).</param>
		/// <param name="north">North coordinate on the old frame (LV03).</param>
		/// <param name="transformation">Type of transformation (LN02toLHN95 or LHN95toLN02).</param>
		/// <exception cref="System.IndexOutOfRangeException">
		/// Thrown when the given coordinates are not covered by the underlying grid points.
		/// </exception>
		private static void ComputeHtrans(ref double height, double east, double north, HeightTransformation transformation)
		{
            lock (_threadLock)
            {
                // Temporary Y position within the grid (units = grid lines)
                double Y = 0;
                // Temporary X position within the grid (units = grid lines)
                double X = 0;

                // Grids are loaded once per process on first use, inside the lock, so later calls
                // pay no file cost.
                if (!m_FileAlreadyRead)
                {
                    ReadData(ref m_Korrektur, "korrektur.grd");
                    ReadData(ref m_NormLN02, "norm-ln02.grd");
                    // Read last, so its header is the one that stays in m_Header and drives
                    // CheckBorder and GridPos.
                    ReadData(ref m_Bougan, "bougan.grd");

                    m_FileAlreadyRead = true;
                }

                // CheckBorder may rewrite east and north into the grid's frame, so GridPos must
                // use the values after this call.
                if (CheckBorder(ref east, ref north))
                {
                    // Any failure during interpolation, including an index past the grid edge, is
                    // reported to callers as IndexOutOfRangeException.
                    try
                    {
                        GridPos(east, north, out Y, out X);
                        // Bi-Quadratic interpolation of Norm-LN02 at position (Y,X)
                        double hnorm = BiQuadratic(m_NormLN02, Y, X);
                        // Bi-Quadratic interpolation of Bougan at position (Y,X)
                        double hbougan = BiQuadratic(m_Bougan, Y, X);
                        // Bi-Quadratic interpolation of Korrektur at position (Y,X)
                        double hkorr = BiQuadratic(m_Korrektur, Y, X);
                        int signdeltah;
                        if (transformation == HeightTransformation.LHN95toLN02) signdeltah = -1;
                        else signdeltah = 1;
                        // The correction term depends on the input height itself: with hbougan 100
                        // and height 1000, the gravity part is 100 * 1000 / 980000, about 0.102 m.
                        // The reverse direction applies the same correction with the opposite
                        // sign, using the given height rather than iterating.
                        height = height + signdeltah * (hnorm - hkorr - hbougan * height / SCHWERE);
                    }
                    catch (Exception)
                    {
                        throw new System.IndexOutOfRangeException();
                    }
                }
                else
                    throw new System.IndexOutOfRangeException();
            }
		}

		/// <summary>
		/// Tries to load a file from the embedded resource binaries.
		/// </summary>
		/// <param name="filename">The resource name of the file to load.</param>
		/// <returns>A <c>Stream</c> object containing the loaded bytes. The caller is responsible to free this object.</returns>
		private static Stream getEmbeddedResource(string filename)
		{
			return dortavel.geodesy.resources.binaries
				.getEmbeddedResource(filename);
		}

		/// <summary>Reads a data file and stores the data in a multidimensional array.</summary>
		/// <param name="data">Array to load the file.</param>
		/// <param name="filename">Filename of the data file.</param>
		private static void ReadData(ref Single[,] data, string filename)
		{
			Stream inputSource = null;
			BinaryReader binary = null;

			try
			{
				// At first try if the embedded datasets should be used 
				// in case that the regular file should overwrite it.
				{
					// The existence of the datasets file next to the assembly decides whether
					// embedded resources are tried; a failed embedded lookup falls back to the
					// directory silently.
					String basePath = Path.GetDirectoryName((Assembly.GetExecutingAssembly()).Location);
					if (File.Exists(Path.Combine(basePath, geodesy.reframe.Reframe.DatasetsFile)))
					{
						try
						{
							inputSource = getEmbeddedResource(filename);
						}
						catch (Exception)
						{}
                    }
                }
                // If the embedded resource dataset was not used, let the reference free code use the datsets dir
                // to read the datafiles from.
                if (inputSource == null)
				{
					String dir = geodesy.reframe.Reframe.DatasetsDir;
					// A null DatasetsDir means a "datasets" folder beside the executing assembly.
					if (dir == null)
					{
                        String basePath = Path.GetDirectoryName((Assembly.GetExecutingAssembly()).Location);
						dir = Path.Combine(basePath, "datasets");
                    }
                    String fullpath = Path.Combine(dir, filename);
					inputSource = new FileStream(fullpath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

				binary = new BinaryReader(inputSource, Encoding.ASCII);

				m_Header.MINY = binary.ReadDouble();
				m_Header.MAXY = binary.ReadDouble();
				m_Header.MINX = binary.ReadDouble();
				m_Header.MAXX = binary.ReadDouble();
				m_Header.MESY = binary.ReadDouble();
				m_Header.MESX = binary.ReadDouble();
				m_Header.DIMY = binary.ReadInt32();
				m_Header.DIMX = binary.ReadInt32();
				m_Header.UNIT = binary.ReadByte();

				// Stored as [x, y] although the file is row-major by y: each row of DIMX floats is
				// one y line.
				data = new Single[m_Header.DIMX, m_Header.DIMY];

				for (int y = 0; y < m_Header.DIMY; y++)
					for (int x = 0; x < m_Header.DIMX; x++)
						data[x, y] = binary.ReadSingle();
			}
			catch (FileNotFoundException fnf)
			{
				// A missing file is rethrown as is so callers can tell it apart from a corrupt or
				// truncated file, which becomes FileLoadException.
				throw fnf;
			}
			catch (Exception)
			{
				throw new FileLoadException();
			}
			finally 
			{
				if (binary != null) 
					binary.Close();
				if (inputSource != null)
					inputSource.Close();
			}
		}

		/// <summary>Checks whether specified coordinates are contained in the grid or not.</summary>
		/// <param name="Y">Y coordinate.</param>
		/// <param name="X">X coordinate.</param>
		/// <returns>True if the coordinates ar contained in the grid.</returns>
		private static bool CheckBorder(ref double Y, ref double X)
		{
			// Strict inequalities: points exactly on the grid border are rejected.
			if (Y > m_Header.MINY &&
				X > m_Header.MINX &&
				Y < m_Header.MAXY &&
				X < m_Header.MAXX)
				return true;
			else if (Y > m_Header.MINY - 600000 &&
				X > m_Header.MINX - 200000 &&
				Y < m_Header.MAXY - 600000 &&
				X < m_Header.MAXX - 200000)
			{
				Y = Y + 600000;
				X = X + 200000;
				return true;
			}
			try
			{
				// Otherwise the coordinates are tried as LV95 and transformed to LV03 by
				// CFineltra; if that throws, a plain 2000000/1000000 shift is tried instead.
				return CheckLV95(ref Y, ref X);
			}
			catch (Exception)
			{
				if (Y > (m_Header.MINY + 2000000) &&
				X > (m_Header.MINX + 1000000) &&
				Y < (m_Header.MAXY + 2000000) &&
				X < (m_Header.MAXX + 1000000))
				{
					Y = Y - 2000000;
					X = X - 1000000;
					return true;
				}
				else return false;
			}

		}

		/// <summary>Performs a CheckBorder on LV95, and if successfull, transforms coordinates from LV95 to LV03</summary>
		/// <param name="east">Y coordinate.</param>
		/// <param name="north">X coordinate.</param>
		/// <returns>True if the coordinates are contained in the grid.</returns>
		private static Boolean CheckLV95(ref double east, ref double north)
		{
			// On success east and north are replaced by LV03 values, which the caller then uses
			// for the grid lookup.
			if (geodesy.fineltra.CFineltra.CheckBorderLV95(east, north))
			{
				geodesy.fineltra.CFineltra.ComputeFineltra(ref east, ref north, geodesy.fineltra.CFineltra.FineltraTransformation.LV95toLV03);
				return true;
			}
			return false;
		}

		/// <summary>Computes the position in grid lines for the given coordinates.</summary>
		/// <param name="Y">Y coordinate.</param>
		/// <param name="X">X coordinate.</param>
		/// <param name="Ygrd">Position of the Y coordinate in the grid, expressed in grid lines. Output parameter.</param>
		/// <param name="Xgrd">Position of the X coordinate in the grid, expressed in grid lines. Output parameter.</param>
		private static void GridPos(double Y, double X, out double Ygrd, out double Xgrd)
		{
			double gridUnitY = (m_Header.MAXY - m_Header.MINY) / (m_Header.DIMY - 1);
			double gridUnitX = (m_Header.MAXX - m_Header.MINX) / (m_Header.DIMX - 1);
			Ygrd = (Y - m_Header.MINY) / gridUnitY;
			// X counts from MAXX downwards, so grid line 0 is the northern edge. DIMY or DIMX of 1
			// would divide by zero.
			Xgrd = (m_Header.MAXX - X) / gridUnitX;
		}

		/// <summary>Computes the height transformation through a bi-quadratic interpolation for a given point.
		/// The point has to be surrounded by other grid points.</summary>
		/// <param name="grid">Multidimensional array containing the data.</param>
		/// <param name="Ypos">Position of the Y coordinate in the grid, expressed in grid lines.</param>
		/// <param name="Xpos">Position of the X coordinate in the grid, expressed in grid lines.</param>
		private static double BiQuadratic(float[,] grid, double Ypos, double Xpos)
		{
			int x, y;
			double u, v;
			double[] m = new double[9];
			double[] a = new double[9];

			x = (int)Math.Round(Xpos);
			y = (int)Math.Round(Ypos);

			// The 3x3 stencil needs a neighbour on every side, so a centre on the outer line is
			// moved one line in; u and v then exceed 0.5 and the polynomial extrapolates.
			if (x == 0) x = 1;
			if (x == m_Header.DIMX - 1) x = m_Header.DIMX - 2;
			if (y == 0) y = 1;
			if (y == m_Header.DIMY - 1) y = m_Header.DIMY - 2;

			// u and v are offsets from the centre node, normally within -0.5..0.5.
			u = Xpos - x;
			v = Ypos - y;

			m[0] = grid[x, y];
			m[1] = grid[x - 1, y];
			m[2] = grid[x - 1, y + 1];
			m[3] = grid[x, y + 1];
			m[4] = grid[x + 1, y + 1];
			m[5] = grid[x + 1, y];
			m[6] = grid[x + 1, y - 1];
			m[7] = grid[x, y - 1];
			m[8] = grid[x - 1, y - 1];

			a[0] = m[0];
			// Coefficients of the biquadratic through the nine nodes, from central differences:
			// a[1] and a[2] are first derivatives, a[4] and a[5] second derivatives, a[3] the
			// mixed term.
			a[1] = ((m[5] - m[1]) / 2);
			a[2] = ((m[3] - m[7]) / 2);
			a[3] = ((m[4] - m[2] + m[8] - m[6]) / 4);
			a[4] = ((m[1] + m[5]) / 2 - m[0]);
			a[5] = ((m[3] + m[7]) / 2 - m[0]);
			a[6] = ((m[1] - m[5]) / 2 + (m[4] - m[2] - m[8] + m[6]) / 4);
			a[7] = ((m[7] - m[3]) / 2 + (m[2] + m[4] - m[6] - m[8]) / 4);
			a[8] = m[0] - (m[1] + m[3] + m[5] + m[7]) / 2 + (m[2] + m[4] + m[6] + m[8]) / 4;

			return a[0] + a[1] * u + a[2] * v + a[3] * u * v + a[4] * u * u + a[5] * v * v + a[6] * u * v * v + a[7] * u * u * v + a[8] * u * u * v * v;

		}
	}
}
