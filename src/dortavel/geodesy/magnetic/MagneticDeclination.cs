using System;
using System.IO;
using System.Text;
using System.Reflection;

using dortavel.geodesy.reframe;
using dortavel.geodesy.resources;

namespace dortavel.geodesy.magnetic
{
	/// <summary>
	/// Class to calculate the Magnetic Declination of a specific point at a given date.
	/// </summary>
	public class MagneticDeclination
	{
		private static object _threadLock = new Object();
		private static bool m_FileAlreadyRead = false;
		/// <summary>
		/// The computation throws outside MINEPOCH..MAXEPOCH because the coefficients below are
		/// only valid for that span.
		/// </summary>
		public static DateTime MAXEPOCH = new DateTime(2023, 1, 1);
		public static DateTime MINEPOCH = new DateTime(2011, 1, 1);
		public static String COEFFUPDATE = "2020 (rev. 19.01.2021)";
		/// <summary>
		/// Each array holds one coefficient per component, indexed 0 declination, 1 inclination, 2
		/// total intensity, matching decl[n].
		/// </summary>
		private static double[] A = { 0.2614413, 62.84642, 47298.32 };
		private static double[] B = { -0.0004855648, 0.008359001, 2.922662 };
		private static double[] C = { 0.003832664, 0.0007432126, 0.5436277 };
		private static double[] b = { -0.0001214138, -0.001689453, 0.0006071656 };
		private static double[] c = { -0.0002553141, -0.00617577, 0.000955744 };
		private static double[] alpha = { 0.09957942, -0.0002120412, 21.68993 };
		private static double[] beta = { 0.02429068, 0.9295507, 0.1455032 };
		private static double[] gamma = { 0.001274119, 0.0, 0.06449961 };
		/// <summary>
		/// Reference epoch: delta_epoch is the time in decimal years since this date.
		/// </summary>
		public static DateTime ORIEPOCH = new DateTime(2003, 6, 1);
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
		private static Header m_Header;
		private static Single[,] m_DeclinationAnomaly;

		/// <summary>
		/// Structure containing all results from the Magnetic Declination calculation.
		/// </summary>
		public struct MagneticDeclinationResult
		{
			public double D;
			public double Mk;
			public double Dk;
			public double I;
			public double F;
			public double X;
			public double Y;
			public double Z;
			public double H;
			public double dD;
			public double dI;
			public double dF;

			public MagneticDeclinationResult(double D, double Mk, double Dk,
				double I, double F,
				double X, double Y, double Z, double H,
				double dD, double dI, double dF)
			{
				this.D = D;
				this.Mk = Mk;
				this.Dk = Dk;
				this.I = I;
				this.F = F;
				this.X = X;
				this.Y = Y;
				this.Z = Z;
				this.H = H;
				this.dD = dD;
				this.dI = dI;
				this.dF = dF;
			}
		}

		/// <summary>Default constructor.</summary>
		public MagneticDeclination() { }

		/// <summary>Computes the magnetic declination for a given point at a given date.
		///  </summary>
		/// <param name="east">East coordinate on the old frame (LV03).</param>
		/// <param name="north">North coordinate on the old frame (LV03).</param>
		/// <param name="epoch">Date for which the declination will be calculated.</param>
		/// <param name="addAnomaly">Boolean value to add or not the local anomaly.</param>
		/// <param name="uncertainAnomalyData">Set to true if the point lies in a region with uncertain anomaly data.</param>
		/// <exception cref="System.IndexOutOfRangeException">The given coordinates are not covered by the underlying grid points.</exception>
		public MagneticDeclinationResult computeDeclination(double east, double north, DateTime epoch, bool addAnomaly, out bool uncertainAnomalyData)
		{
			return ComputeDeclination(east, north, epoch, addAnomaly, out uncertainAnomalyData);
		}

		private static double GetDoubleDate(DateTime date)
		{
			double doubleDate;
			double numberOfDays = (new DateTime(date.Year, 12, 31)).DayOfYear;
			// Day 1 of a 365-day year gives Year + 1/365; Dec 31 gives Year + 1.0, the same value
			// as Jan 1 of the next year plus nothing, so years map onto (Year, Year+1].
			doubleDate = date.Year + date.DayOfYear / numberOfDays;
			return doubleDate;
		}

		/// <summary>Computes the magnetic declination for a given point at a given date.
		///  </summary>
		/// <param name="east">East coordinate on the old frame (LV03).</param>
		/// <param name="north">North coordinate on the old frame (LV03).</param>
		/// <param name="epoch">Date for which the declination will be calculated.</param>
		/// <param name="addAnomaly">Boolean value to add or not the local anomaly.</param>
		/// <param name="uncertainAnomalyData">Set to true if the point lies in a region with uncertain anomaly data.</param>
		/// <exception cref="System.IndexOutOfRangeException">The given coordinates are not covered by the underlying grid points.</exception>
		private static MagneticDeclinationResult ComputeDeclination(
			double east,
			double north,
			DateTime epoch,
			bool addAnomaly,
			out bool uncertainAnomalyData)
		{
			lock (_threadLock)
			{
				double Y = 0;
				double X = 0;

				// Anomaly grid is loaded once under the lock, like the height grids; m_Header then
				// describes that grid.
				if (!m_FileAlreadyRead)
				{
					ReadData(ref m_DeclinationAnomaly, "deklination.grd");
					m_FileAlreadyRead = true;
				}

				// Inclusive bounds, unlike the height grid; no shifted or LV95 input is accepted
				// here, so coordinates must already be LV03.
				if (CheckBorder(ref east, ref north))
				{
					//'Checks if points are in the regions with incoherent data
					if ((east > 580000) && (east < 660000) && (north > 62000) && (north < 110000))
					{
						//' Wengernalp
						uncertainAnomalyData = true;
					}
					else if ((east > 650000) && (east < 690000) && (north > 140000) && (north < 180000))
					{
						// 'Engadin
						uncertainAnomalyData = true;
					}
					else if ((east > 750000) && (east < 820000) && (north > 100000) && (north < 180000))
					{
						// 'Valais
						uncertainAnomalyData = true;
					}
					else
					{
						uncertainAnomalyData = false;
					}
					try
					{
						//' Algorithm to calculate the declination

						double loc_X, loc_Y, delta_epoch, ddeclanom, phase;
						double[] decl = new double[3];
						double[] ddecldate = new double[3];
						double difference;

						// Converts coordinates in LV03
						loc_X = east / 1000 + 0.0001 - 600;
						loc_Y = north / 1000 + 0.0001 - 200;

						delta_epoch = GetDoubleDate(epoch) - GetDoubleDate(ORIEPOCH);
						ddeclanom = 0.0;
						decl = new double[3];
						ddecldate = new double[3];
						phase = Math.PI / 180;

						// Checked inside the try, so an out-of-range date surfaces as
						// IndexOutOfRangeException like a border failure.
						if (epoch < MINEPOCH || epoch > MAXEPOCH)
							throw new IndexOutOfRangeException();
						ddeclanom = 0.0;
						if (addAnomaly)
						{
							GridPos(east, north, out Y, out X);

							int loc1_Y = (int)Math.Floor(Y);
							int loc1_X = (int)Math.Floor(X);
							double dj_ = m_Header.MESY / 1000;
							double di_ = m_Header.MESX / 1000;

							// Offset within a 15-cell block along north and a 23-cell block along
							// east, in kilometres from the nearest block node.
							double j_ = ((loc_Y - m_Header.MINX / 1000) / (15 * di_));
							j_ = 15 * (j_ - System.Math.Floor(j_));
							double i0_j = System.Math.Round(j_);
							double j_ij = (j_ - i0_j) * di_;

							j_ = ((loc_X - m_Header.MINY / 1000) / (23 * dj_));
							j_ = 23 * (j_ - System.Math.Floor(j_));
							double i0_i = System.Math.Round(j_);
							double i_ij = (j_ - i0_i) * dj_;

							// Reads loc1_X + 1 and loc1_Y + 1, so a point on the last grid line
							// throws and is reported as out of range.
							double a0 = m_DeclinationAnomaly[loc1_X, loc1_Y];
							double a1 = (m_DeclinationAnomaly[loc1_X, loc1_Y + 1] - a0) / di_;
							double a2 = ((m_DeclinationAnomaly[loc1_X + 1, loc1_Y] - a0) / dj_) * j_ij;

							// The anomaly grid is in arc minutes; dividing by 60 gives degrees to
							// add to the declination.
							ddeclanom = (-a2 + a1 * i_ij + a0) / 60;
						}

						for (int n = 0; n < 3; n++)
						{
							//            ' Computes Declination
							double gt = (delta_epoch + beta[n] * delta_epoch * delta_epoch) / (1 + gamma[n] * delta_epoch);
							decl[n] = (A[n] + B[n] * loc_Y + C[n] * loc_X + alpha[n] * (1 + b[n] * loc_Y + c[n] * loc_X) * gt);

							//            ' Computes Declination difference within 1 year
							double gt_p = (delta_epoch + 0.5 + beta[n] * (delta_epoch + 0.5) * (delta_epoch + 0.5)) / (1 + gamma[n] * (delta_epoch + 0.5));
							double gt_m = (delta_epoch - 0.5 + beta[n] * (delta_epoch - 0.5) * (delta_epoch - 0.5)) / (1 + gamma[n] * (delta_epoch - 0.5));
							difference = gt_p - gt_m;
							ddecldate[n] = alpha[n] * (1 + b[n] * loc_Y + c[n] * loc_X) * difference;
						}

						double DeclinationM = decl[2] * System.Math.Sin(decl[1] * phase);
						double H = decl[2] * System.Math.Cos(decl[1] * phase);
						double X1 = H * System.Math.Cos(decl[0] * phase);
						double Y2 = H * System.Math.Sin(decl[0] * phase);
						double D = decl[0] + ddeclanom;
						// Meridian convergence in degrees; Dk is declination relative to grid
						// north rather than true north.
						double Mk = (0.57607 * loc_X +
									0.000096500 * loc_Y * loc_X +
									0.000000023 * loc_Y * loc_Y * loc_X -
									0.000000008 * loc_X * loc_X * loc_X) / 60.0;
						double Dk = decl[0] + ddeclanom - Mk;

						return new MagneticDeclinationResult(D, Mk, Dk,
						decl[1], decl[2],
						X1, Y2, DeclinationM, H,
						ddecldate[0], ddecldate[1], ddecldate[2]);
					}
					catch (Exception)
					{
						throw new IndexOutOfRangeException();
					}
				}
				else
					throw new IndexOutOfRangeException();
			}
		}

		/// <summary>
		/// Tries to load a file from the embedded resource binaries.
		/// </summary>
		/// <param name="filename">The resource name of the file to load.</param>
		/// <returns>A <c>Stream</c> object containing the loaded bytes. The caller is responsible to free this object.</returns>
		private static Stream getEmbeddedResource(string filename)
		{
			return resources.binaries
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
					String basePath = Path.GetDirectoryName((Assembly.GetExecutingAssembly()).Location);
					if (File.Exists(Path.Combine(basePath, Reframe.DatasetsFile)))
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
					String dir = Reframe.DatasetsDir;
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

				data = new Single[m_Header.DIMX, m_Header.DIMY];

				for (int y = 0; y < m_Header.DIMY; y++)
					for (int x = 0; x < m_Header.DIMX; x++)
						data[x, y] = binary.ReadSingle();
			}
			catch (FileNotFoundException fnf)
			{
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
			if (Y >= m_Header.MINY &&
				X >= m_Header.MINX &&
				Y <= m_Header.MAXY &&
				X <= m_Header.MAXX)
				return true;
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
			Xgrd = (m_Header.MAXX - X) / gridUnitX;
		}
	}
}
