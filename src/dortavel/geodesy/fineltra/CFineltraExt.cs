using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Text;

using dortavel.geodesy.reframe;

namespace dortavel.geodesy.fineltra
{

	/// <summary>
	/// This class can be used for coordinate transformation between LV03 (EPSG 21781) and LV95 (EPSG 2056) 
	/// using the Fineltra method (complement to the approximation formula).
	/// </summary>
	/// <remarks>
	/// The class must be able to load a file named "CHENyx06.bin" (by default) that defines the triangles used by the FINELTRA method.
	/// The file must be delivered using the "Distribution method" as described in Reframe documentation.
	/// </remarks>

	public class CFineltraExt
	{
		static readonly object _threadLock = new object();

		/// <summary>Structure to store the extents of the LV03 and LV95 coordinates in [m]</summary>
		struct CoordExtents
		{
			public static double LV03MinY;
			public static double LV03MaxY;
			public static double LV03MinX;
			public static double LV03MaxX;
			public static double LV95MinY;
			public static double LV95MaxY;
			public static double LV95MinX;
			public static double LV95MaxX;
		};

		/// <summary>Structure to define Triangle</summary>
		struct Triangle
		{
			public string TIN;
			public string T1;
			public string T2;
			public string T3;
			public double YL1;
			public double XL1;
			public double YL2;
			public double XL2;
			public double YL3;
			public double XL3;
			public double YG1;
			public double XG1;
			public double YG2;
			public double XG2;
			public double YG3;
			public double XG3;
		};

		/// <summary>Structure for the spatial index</summary>
		struct SpatialIndex
		{
			public int[] indextriangle;
		}

		/// <summary>Structure to define the rectangles used in the approximate search</summary>
		struct Rectangle
		{
			public double maxXRect;
			public double minXRect;
			public double maxYRect;
			public double minYRect;
		}

		/// <summary>Structure for archive file .dat (including point number and date)</summary>
		struct binPoint
		{
			public string name;
			public double e;
			public double n;
			public string yearAdd;
		}

		private static bool m_FileAlreadyRead = false;
		private static Triangle[] m_alltriangle;
		private static SpatialIndex[,] m_spatialindex;
		private static Rectangle m_rectangle;
		private static double[] m_surf = null;
		private static int m_DIMY;
		private static int m_DIMX;
		private static double SIZERECTANGLE = 0;
		private static int NT;

		/// <summary>Compute coordinate transformation using the Fineltra method (complement to the approximation formula)</summary>
		/// <param name="east">The easting coordinate</param>
		/// <param name="north">The northing coordinate</param>
		/// <param name="forwardTransformation">'true' if forward transformation, 'false' if reverse transformation</param>
		/// <overloads>computeFineltra</overloads>
		/// <returns>The easting and northing coordinates are changed in place with the transformed values</returns>
		/// <remarks>If the transformation is applied using a point outside the grid, all the parameters of the helmert transformation are applied (binary mode only)</remarks>
		/// <remarks>Requires a Swiss National Grid coordinate reference system</remarks>
		/// <pre>The forward transformation means LV03 to LV95 (the east and north parameters are in LV03)</pre>
		/// <pre>The reverse transformation means LV95 to LV03 (the east and north parameters are in LV95)</pre>
		/// <seealso cref="Reframe.Transform"/>
		public void computeFineltra(ref double east, ref double north, bool forwardTransformation)
		{
			// Compute Fineltra method
			ComputeFineltra(ref east, ref north, forwardTransformation);
		}

		/// <summary>Function used to compute Fineltra transformation</summary>
		/// <param name="east">The easting</param>
		/// <param name="north">The northing</param>
		/// <param name="forwardTransformation">forwardTransformation</param>
		/// <returns>The result of the transformation: easting and northing are replaced with new values</returns>
		/// <remarks>
		/// You can bypass the "Reframe" class as this function ask for paramters of triangles in binary format.
		/// The transformation just use the Fineltra complement (no approximation formula). It is designed to be used with "Reframe" class.
		/// </remarks>
		private static void ComputeFineltra(ref double east, ref double north, bool forwardTransformation)
		{
			// All state is static and shared, including m_surf, which is written by the triangle
			// search and read by the interpolation, so the whole load-search-interpolate sequence
			// must stay inside one lock.
			lock (_threadLock)
			{
				int indextriangle;
				double gridy = 0.0;
				double gridx = 0.0;
				// None the rectangles list for the spatial index are filled
				m_rectangle = new Rectangle();

				// Lazy one-time initialisation. The order matters: extents are needed by
				// DimensionGrid, and the grid size must be known before the index is read or
				// built. EndOfFineltraExtInit sets the flag only after all these steps succeed.
				if (!m_FileAlreadyRead)
				{
					// Read of the file of triangle (default is CHENyx06.bin)
					if (ReadInputFineltra() != 0)
					{
						throw new FileLoadException("FINELTRA dataset file (CHENyx06.bin) could not be read");
					}
					// Search min and max values on X and Y
					GetCoordExtents();
					// Grid dimension calculation
					DimensionGrid();
					// Read spatial index
					ReadSpatialIndexBin();
					// Sets file read flag and check LV03 LV95 correct order
					EndOfFineltraExtInit();
				}
				
				// Range checks use the mesh bounding box of the input frame; a point inside the
				// box but in no triangle is still handled by the IndexOutOfRangeException path.
				if (forwardTransformation && east >= CoordExtents.LV03MinY && east <= CoordExtents.LV03MaxY && north >= CoordExtents.LV03MinX && north <= CoordExtents.LV03MaxX)
				{
					// Find grid's positions
					GridPosLV03(east, north, out gridy, out gridx);

					// Perform the fineltra if the coordinate is in the grid, otherwise perform classical tranformation
					try
					{
						// Approximate research of the triangle in which the coordinate         
						indextriangle = ApproximateSearchLV03(gridy, gridx, east, north);

						// Perform transformation LV03 in LV95
						PerformFineltraLV03toLV95(ref east, ref north, m_alltriangle[indextriangle]);
					}
					catch (IndexOutOfRangeException)
					{
						// The search reports every miss, including a grid cell outside the index
						// arrays, as IndexOutOfRangeException, and this converts it to the fixed
						// offset.
						ApplyOutTtnOffset(ref east, ref north, forwardTransformation);
					}
				}

				else if (!forwardTransformation && east >= CoordExtents.LV95MinY && east <= CoordExtents.LV95MaxY && north >= CoordExtents.LV95MinX && north <= CoordExtents.LV95MaxX)
				{
					// Find grid's positions
					GridPosLV95(east, north, out gridy, out gridx);

					// Perform the fineltra if the coordinate is in the grid, otherwise perform classical tranformation
					try
					{
						// Approximate research of the triangle in which the coordinate
						indextriangle = ApproximateSearchLV95(gridy, gridx, east, north);

						// Perform transformation LV95 in LV03
						PerformFineltraLV95toLV03(ref east, ref north, m_alltriangle[indextriangle]);
					}
					catch (IndexOutOfRangeException)
					{
						ApplyOutTtnOffset(ref east, ref north, forwardTransformation);
					}
				}

				else
				{
					// Points outside the mesh extents of the input frame get the fixed offset
					// instead of interpolation.
					ApplyOutTtnOffset(ref east, ref north, forwardTransformation);
				}
			}
		}

		/// <summary>
		/// Searches the min and max values on X and Y of all triangles in LV03 and LV95
		/// </summary>
		private static void GetCoordExtents()
		{
			if (m_alltriangle != null)
			{
				// Seeded from the first vertex so that min and max start inside the data; an empty
				// triangle array would throw here.
				CoordExtents.LV03MinY = m_alltriangle[0].YL1;
				CoordExtents.LV03MaxY = m_alltriangle[0].YL1;
				CoordExtents.LV03MinX = m_alltriangle[0].XL1;
				CoordExtents.LV03MaxX = m_alltriangle[0].XL1;
				CoordExtents.LV95MinY = m_alltriangle[0].YG1;
				CoordExtents.LV95MaxY = m_alltriangle[0].YG1;
				CoordExtents.LV95MinX = m_alltriangle[0].XG1;
				CoordExtents.LV95MaxX = m_alltriangle[0].XG1;
				foreach (Triangle t in m_alltriangle)
				{
					// The else-if is correct only because min and max start at an actual vertex
					// value: a value cannot be both below the min and above the max.
					if (t.YL1 < CoordExtents.LV03MinY) CoordExtents.LV03MinY = t.YL1;
					else if (t.YL1 > CoordExtents.LV03MaxY) CoordExtents.LV03MaxY = t.YL1;
					if (t.YL2 < CoordExtents.LV03MinY) CoordExtents.LV03MinY = t.YL2;
					else if (t.YL2 > CoordExtents.LV03MaxY) CoordExtents.LV03MaxY = t.YL2;
					if (t.YL3 < CoordExtents.LV03MinY) CoordExtents.LV03MinY = t.YL3;
					else if (t.YL3 > CoordExtents.LV03MaxY) CoordExtents.LV03MaxY = t.YL3;

					if (t.XL1 < CoordExtents.LV03MinX) CoordExtents.LV03MinX = t.XL1;
					else if (t.XL1 > CoordExtents.LV03MaxX) CoordExtents.LV03MaxX = t.XL1;
					if (t.XL2 < CoordExtents.LV03MinX) CoordExtents.LV03MinX = t.XL2;
					else if (t.XL2 > CoordExtents.LV03MaxX) CoordExtents.LV03MaxX = t.XL2;
					if (t.XL3 < CoordExtents.LV03MinX) CoordExtents.LV03MinX = t.XL3;
					else if (t.XL3 > CoordExtents.LV03MaxX) CoordExtents.LV03MaxX = t.XL3;

					if (t.YG1 < CoordExtents.LV95MinY) CoordExtents.LV95MinY = t.YG1;
					else if (t.YG1 > CoordExtents.LV95MaxY) CoordExtents.LV95MaxY = t.YG1;
					if (t.YG2 < CoordExtents.LV95MinY) CoordExtents.LV95MinY = t.YG2;
					else if (t.YG2 > CoordExtents.LV95MaxY) CoordExtents.LV95MaxY = t.YG2;
					if (t.YG3 < CoordExtents.LV95MinY) CoordExtents.LV95MinY = t.YG3;
					else if (t.YG3 > CoordExtents.LV95MaxY) CoordExtents.LV95MaxY = t.YG3;

					if (t.XG1 < CoordExtents.LV95MinX) CoordExtents.LV95MinX = t.XG1;
					else if (t.XG1 > CoordExtents.LV95MaxX) CoordExtents.LV95MaxX = t.XG1;
					if (t.XG2 < CoordExtents.LV95MinX) CoordExtents.LV95MinX = t.XG2;
					else if (t.XG2 > CoordExtents.LV95MaxX) CoordExtents.LV95MaxX = t.XG2;
					if (t.XG3 < CoordExtents.LV95MinX) CoordExtents.LV95MinX = t.XG3;
					else if (t.XG3 > CoordExtents.LV95MaxX) CoordExtents.LV95MaxX = t.XG3;
				}
			}
		}

		/// <summary>
		/// Uses the out-of-grid offsets to apply offset transformation
		/// </summary>
		/// <param name="east">The easting coordinate</param>
		/// <param name="north">The northing coordinate</param>
		/// <param name="forwardTransformation">'true' if forward transformation, 'false' if reverse transformation</param>
		/// <returns>The easting and northing coordinates are changed in place with the transformed values</returns>
		/// <remarks>Requires a Swiss National Grid coordinate reference system</remarks>
		/// <pre>The forward transformation means LV03 to LV95 (the east and north parameters are in LV03)</pre>
		/// <pre>The reverse transformation means LV95 to LV03 (the east and north parameters are in LV95)</pre>
		private static void ApplyOutTtnOffset(ref double east, ref double north, bool forwardTransformation)
		{
			// Out-of-grid offsets setting
			if (outTtnOffsetE == 0 && outTtnOffsetN == 0)
			{
				// Both offsets zero is treated as "not configured", so a genuine zero offset
				// cannot be used.
				throw new ArgumentException("Offset values have not been defined");
			}

			// Perform transformation in classical tranformation using Ttn offsets
			if (forwardTransformation)
			{
				// Forward adds and reverse subtracts the same offset, so a forward step followed
				// by a reverse step returns the input exactly.
				east += outTtnOffsetE;
				north += outTtnOffsetN;
			}
			else
			{
				east -= outTtnOffsetE;
				north -= outTtnOffsetN;
			}
		}

        /// <summary>
        /// Gets a stream of embedded resources
        /// </summary>
        /// <param name="filename">the file name of the resource</param>
        /// <returns>a stream representing the file</returns>
        private static Stream getEmbeddedResource(string filename)
        {
            return resources.binaries.getEmbeddedResource(filename);
        }

		/// <summary>
		/// Function used to read the file of the Fineltra definition (default as CHENyx06)
		/// </summary>
		/// <returns>
		/// 0: The file parameters of Fineltra have been read normally <br/>
		///	-2: An error occurred while opening the file (file not found) <br/>
		/// -3: An error occurred while reading the file (invalid file)
		/// </returns>
		private static int ReadInputFineltra()
		{
			Stream m_FileInputFineltra = null;
			string fileName;
			try
			{
				//Read the triangle file CHENyx06.bin
				if (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile)))
				{
					try
					{
						// load the dataset from the embedded resources
						m_FileInputFineltra = getEmbeddedResource("CHENyx06.bin");
					}
					catch (Exception)
					{
					}
				}
				// Reached also when the resource lookup threw or returned null; the FileStream may
				// throw FileNotFoundException, which maps to -2.
				if (m_FileInputFineltra == null)
				{
					// get the data files in a directory configured by DatasetsDir or in 'datasets' folder relative to the assembly path
					fileName = Path.Combine(Reframe.DatasetsDir ?? Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),"datasets"), "CHENyx06.bin");
					m_FileInputFineltra = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
			}
			catch (FileNotFoundException fe)
			{
				Console.WriteLine(fe.ToString());
				return -2;
			}
			catch (Exception)
			{
				return -3;
			}
			if (m_FileInputFineltra != null)
			{
				int result = ReadInputFineltra(m_FileInputFineltra);
				m_FileInputFineltra.Close();
				return result;
			}
			else
			{
				return -3;
			}
		}

		/// <summary>
		/// Function used to read the file of the Fineltra definition (default as CHENyx06)
		/// </summary>
		/// <returns>
		/// 0: The file parameters of Fineltra have been read normally <br/>
		///	-2: An error occurred while opening the file (file not found) <br/>
		/// -3: An error occurred while reading the file (invalid file)
		/// </returns>
		private static int ReadInputFineltra(Stream fs)
		{
			char[] TruingsGitterDefinition;

			BinaryReader rd = null;
			try
			{
				// Read the triangle file
				rd = new BinaryReader(fs, Encoding.ASCII);

				// The header is four 80-character records; only the first is checked, and it must
				// start with "COMPILED FILE" as written by ConvertAsciiToBinaryBin.
				TruingsGitterDefinition = rd.ReadChars(80);
				string type = new string(TruingsGitterDefinition);
				if (type.Substring(0, 13) != "COMPILED FILE")
				{
					return -3;
				}
				TruingsGitterDefinition = rd.ReadChars(80);
				TruingsGitterDefinition = rd.ReadChars(80);
				TruingsGitterDefinition = rd.ReadChars(80);

				// NT triangles follow. Each record holds a 6-char name, three 14-char vertex names
				// and two Int32 fields that are skipped here: 48 + 8 = 56 bytes, assuming
				// single-byte ASCII characters.
				NT = rd.ReadInt32();

				// Define table of triangle
				m_alltriangle = new Triangle[NT];

				// TIN and positions of triangles
				for (int j = 0; j < NT; j++)
				{
					TruingsGitterDefinition = rd.ReadChars(6);
					m_alltriangle[j].TIN = new string(TruingsGitterDefinition);
					TruingsGitterDefinition = rd.ReadChars(14);
					m_alltriangle[j].T1 = new string(TruingsGitterDefinition);
					TruingsGitterDefinition = rd.ReadChars(14);
					m_alltriangle[j].T2 = new string(TruingsGitterDefinition);
					TruingsGitterDefinition = rd.ReadChars(14);
					m_alltriangle[j].T3 = new string(TruingsGitterDefinition);

					rd.ReadInt32();
					rd.ReadInt32();
				}

				// LV03 points
				for (int jt1 = 0; jt1 < NT; jt1++)
				{
					m_alltriangle[jt1].YL1 = rd.ReadDouble();
					m_alltriangle[jt1].XL1 = rd.ReadDouble();
					m_alltriangle[jt1].YL2 = rd.ReadDouble();
					m_alltriangle[jt1].XL2 = rd.ReadDouble();
					m_alltriangle[jt1].YL3 = rd.ReadDouble();
					m_alltriangle[jt1].XL3 = rd.ReadDouble();
				}

				// LV95 points
				for (int jt2 = 0; jt2 < NT; jt2++)
				{
					m_alltriangle[jt2].YG1 = rd.ReadDouble();
					m_alltriangle[jt2].XG1 = rd.ReadDouble();
					m_alltriangle[jt2].YG2 = rd.ReadDouble();
					m_alltriangle[jt2].XG2 = rd.ReadDouble();
					m_alltriangle[jt2].YG3 = rd.ReadDouble();
					m_alltriangle[jt2].XG3 = rd.ReadDouble();
				}
			}
			catch (FileNotFoundException f)
			{
				Console.WriteLine(f.ToString());
				return -2;
			}
			catch (Exception)
			{
				return -3;
			}
			finally
			{
				if (rd != null)
					rd.Close();
			}

			return 0;
		}

		/// <summary>
		/// Clears the table of the triangle
		/// </summary>
		private static void ClearInputFineltra()
		{
			m_FileAlreadyRead = false;
		}

		/// <summary>
		/// Allows user to load a dataset from a file into the memory
		/// </summary>
		/// <param name="nameOrFile">"CHENyx06" for the default dataset, otherwise path and name of the file to load</param>
		/// <param name="summary">a summary about the file loaded as array of objects <br/>
		/// - minimal easting value in LV03 coordinates [m] (double)<br/>
		/// - minimal northing value in LV03 coordinates [m] (double)<br/>
		/// - maximal easting value in LV03 coordinates [m] (double)<br/>
		/// - maximal northing value in LV03 coordinates [m] (double)<br/>
		/// - number of triangles (integer)<br/>
		/// - last modification date and time of the file (date)<br/>
		/// </param>
		private static void LoadDataset(string nameOrFile, ref object[] summary)
		{
			// Fixed timestamp reported for the bundled dataset, because it has no file date to
			// read.
			DateTime nowTime = new DateTime(2007, 03, 29);
			ClearInputFineltra();
			// Any name other than "CHENyx06" is treated as a file path. LoadDatasetFile sets
			// m_FileAlreadyRead, so the default load below is skipped.
			if (nameOrFile != "CHENyx06")
			{
				LoadDatasetFile(nameOrFile);
				nowTime = File.GetLastWriteTime(nameOrFile);
			}
			m_rectangle = new Rectangle();
			if (!m_FileAlreadyRead)
			{
				ReadInputFineltra();
				GetCoordExtents();
				DimensionGrid();
				ReadSpatialIndexBin();
				EndOfFineltraExtInit();
			}
			// Order: min east, min north, max east, max north in LV03, triangle count, file date.
			summary = new object[6];
			summary[0] = CoordExtents.LV03MinY;
			summary[1] = CoordExtents.LV03MinX;
			summary[2] = CoordExtents.LV03MaxY;
			summary[3] = CoordExtents.LV03MaxX;
			summary[4] = NT;
			summary[5] = nowTime;
		}

		/// <summary>
		/// Allows user to load a dataset from a file into the memory
		/// </summary>
		/// <param name="datasetFile">a FINELTRA archive (.DAT), a FINELTRA binary file (.BIN) or calculation task.</param>
		private static void LoadDatasetFile(string datasetFile)
		{
			string binFile, sidxFile;
			bool IsFreshBin = false;

			m_FileAlreadyRead = false;

			binFile = datasetFile;
			sidxFile = datasetFile + ".sidx";

			while (true)
			{
				if (!File.Exists(datasetFile)) throw new FileNotFoundException(datasetFile + " not found");

				// Non-.bin input is treated as ASCII with a 4-character extension (e.g. ".dat");
				// the .bin path is made by replacing those last 4 characters.
				if (Path.GetExtension(datasetFile).ToLower() != ".bin")
				{
					binFile = datasetFile.Substring(0, datasetFile.Length - 4) + ".bin";
					sidxFile = binFile + ".sidx";
					if (File.Exists(binFile))
					{
						DateTime timeBin = File.GetLastWriteTime(binFile);
						DateTime timeDat = File.GetLastWriteTime(datasetFile);
						TimeSpan date_diff = timeBin.Subtract(timeDat);
						// A .bin that is the same age or newer than the .dat is reused. Otherwise
						// it is rebuilt, and the old .sidx is deleted so that a stale index cannot
						// be read against new triangles.
						if (date_diff.TotalSeconds >= 0)
						{
							IsFreshBin = true;
						}
						else
						{
							ConvertAsciiToBinaryBin(datasetFile, binFile);
							if (File.Exists(sidxFile))
							{
								try
								{
									File.Delete(sidxFile);
								}
								catch (Exception)
								{
									throw new AccessViolationException("Spatial index file could not be overwritten (" + Path.GetFileName(sidxFile) + ")");
								}
							}
						}
					}
					else
					{
						ConvertAsciiToBinaryBin(datasetFile, binFile);
						if (File.Exists(sidxFile))
						{
							try
							{
								File.Delete(sidxFile);
							}
							catch (Exception)
							{
								throw new AccessViolationException("Spatial index file could not be overwritten (" + Path.GetFileName(sidxFile) + ")");
							}
						}
					}
				}

				// The loop only repeats when a reused .bin fails to parse: it is deleted and the
				// next pass regenerates it from the .dat. A failing freshly converted or
				// user-given .bin throws instead.
				if (ReadInputFineltra(new FileStream(binFile, FileMode.Open, FileAccess.Read)) < 0)
				{
					if (!IsFreshBin)
					{
						throw new FileLoadException("Invalid FINELTRA binary (BIN) file");
					}
					else
					{
						try
						{
							File.Delete(binFile);
							IsFreshBin = false;
						}
						catch (Exception)
						{
							throw new AccessViolationException("FINELTRA binary (BIN) file could not be overwritten (" + Path.GetFileName(binFile) + ")");
						}
					}
				}
				else
				{
					break;
				}
			}

			GetCoordExtents();
			DimensionGrid();
			// The .sidx file is reused only if it is no older than the .bin; otherwise it is
			// rebuilt and written again.
			if (File.Exists(sidxFile))
			{
				DateTime timeSidx = File.GetLastWriteTime(sidxFile);
				DateTime timeDat = File.GetLastWriteTime(binFile);
				TimeSpan date_diff = timeSidx.Subtract(timeDat);
				if (date_diff.TotalSeconds >= 0)
				{
					ReadSpatialIndexFromFile(new FileStream(sidxFile, FileMode.Open, FileAccess.Read));
					EndOfFineltraExtInit();
				}
				else
				{
					BuildSpatialIndexFile(sidxFile);
					EndOfFineltraExtInit();
				}
			}
			else
			{
				BuildSpatialIndexFile(sidxFile);
				EndOfFineltraExtInit();
			}
		}

		private static void EndOfFineltraExtInit()
		{
			// Allocated here because FindTriangle writes into m_surf; initialisation is only
			// complete once this exists.
			m_surf = new double[3];
			m_FileAlreadyRead = true;
			GetCoordExtents();
			// check if LV03 and LV95 extent overlap
			if ((CoordExtents.LV03MinX <= CoordExtents.LV95MaxX) && (CoordExtents.LV03MaxX >= CoordExtents.LV95MinX)
				&& (CoordExtents.LV03MinY <= CoordExtents.LV95MaxY) && (CoordExtents.LV03MaxY >= CoordExtents.LV95MinY))
				throw new InternalBufferOverflowException("Transformation direction cannot be determined automatically: overlap between input and output systems extents");
		}

		/// <summary>
		/// Reads an ASCII FINELTRA file and copies all defined triangles to a binary file.
		/// Triangles coordinates defined in different frames are matched and then copied as being part of the same triangle.
		/// </summary>
		/// <param name="asciiFile">Path and name of the input ASCII file.</param>
		/// <param name="binFile">Path and name of the output binary file.</param>
		/// <exception cref="IOException">Invalid ASCII FINELTRA file</exception>
		private static void ConvertAsciiToBinaryBin(string asciiFile, string binFile)
		{
			FileStream inputFile = null;
			FileStream outputFile = null;
			StreamReader reader = null;
			BinaryWriter writer = null;
			UTF8Encoding enc = new UTF8Encoding(false);
			// opens ASCII file and reads it
			try
			{
				inputFile = new FileStream(asciiFile, FileMode.Open, FileAccess.Read);
				reader = new StreamReader(inputFile, enc);
			}
			catch (Exception)
			{
				throw new FileLoadException("Invalid FINELTRA ASCII (DAT) file");
			}
			// opens BIN file and writes it
			try
			{
				outputFile = new FileStream(binFile, FileMode.Create, FileAccess.ReadWrite);
				writer = new BinaryWriter(outputFile, enc);
			}
			catch (Exception)
			{
				reader.Close(); inputFile.Close();
				throw new AccessViolationException();
			}
			// reads and writes the COMPILED FILE header
			byte[] headerCompiled;
			string line;
			UTF8Encoding temp = new UTF8Encoding();
			// The header record is 13 + 67 = 80 bytes, matching the 80-character records that
			// ReadInputFineltra reads.
			headerCompiled = temp.GetBytes("COMPILED FILE" + new string(' ', 67));
			writer.Write(headerCompiled);
			// reads the three information lines
			for (int i = 0; i < 3; i++)
			{
				// Every info line is padded or cut to exactly 80 characters, keeping the binary
				// header at four fixed 80-byte records.
				line = reader.ReadLine().PadRight(80, ' ').Substring(0, 80);
				if (i == 2)
				{
					if (line.Substring(0, 30).ToUpper() != "DREIECKSVERMASCHUNGSDEFINITION")
					{
						reader.Close(); inputFile.Close(); writer.Close(); outputFile.Close();
						throw new FileLoadException("Invalid FINELTRA ASCII header: 'DREIECKSVERMASCHUNGSDEFINITION' missing");
					}
				}
				writer.Write(temp.GetBytes(line));
			}
			// reads and writes triangles definition
			ArrayList defTriangles = new ArrayList();
			int countTriangle = 0;
			// Triangle lines run until a "-999" line. A line with a year in columns 57-60 is kept
			// only if that year is later than the current year, while lines with no year are
			// always kept.
			while (true)
			{
				// Padding to 67 keeps the fixed-column Substring calls below in range for short
				// lines.
				line = reader.ReadLine().PadRight(67, ' ');
				if (line.Substring(0, 4) == "-999") break;
				if (line.Substring(57, 4).Trim() != "")
				{
					int year = Convert.ToInt32(line.Substring(57, 4).Trim());
					DateTime time = DateTime.Now;
					if (year > time.Year)
					{
						defTriangles.Add(line);
						countTriangle++;
					}
				}
				else
				{
					defTriangles.Add(line);
					countTriangle++;
				}
			}
			writer.Write(countTriangle);
			string name, a, b, c, d, e;
			foreach (string triangle in defTriangles)
			{
				name = triangle.Substring(0, 6);
				a = triangle.Substring(7, 14);
				b = triangle.Substring(22, 14);
				c = triangle.Substring(37, 14);
				d = triangle.Substring(52, 4).Trim();
				e = triangle.Substring(57, 4).Trim();
				writer.Write(temp.GetBytes(name));
				writer.Write(temp.GetBytes(a));
				writer.Write(temp.GetBytes(b));
				writer.Write(temp.GetBytes(c));
				// Convert.ToInt32(null) returns 0, so empty fields are written as 0 and each
				// record keeps its fixed 56-byte size.
				if (d != "") writer.Write(Convert.ToInt32(d)); else writer.Write(Convert.ToInt32(null));
				if (e != "") writer.Write(Convert.ToInt32(e)); else writer.Write(Convert.ToInt32(null));
			}
			// reads and writes points definition
			line = reader.ReadLine().PadRight(4, ' ');
			if (line.Substring(0, 4) != "$$PK")
			{
				reader.Close(); inputFile.Close(); writer.Close(); outputFile.Close();
				throw new FileLoadException("Invalid FINELTRA ASCII file: input '$$PK' missing");
			}
			inputFrameName = line.Substring(4, line.Length - 4).Trim();
			Hashtable InputFramePoints = new Hashtable();
			binPoint oneBinPoint = new binPoint();
			while (true)
			{
				line = reader.ReadLine().PadRight(44, ' ');
				if (line.Substring(0, 4) == "-999") break;
				oneBinPoint.name = line.Substring(0, 14);
				oneBinPoint.e = Convert.ToDouble(line.Substring(15, 12));
				oneBinPoint.n = Convert.ToDouble(line.Substring(27, 12));
				oneBinPoint.yearAdd = line.Substring(40, 4).Trim();
				if (oneBinPoint.yearAdd == "") oneBinPoint.yearAdd = null;
				try
				{
					// For a duplicate point name, the entry with the larger year wins; an empty
					// year converts to 0, so any dated entry replaces an undated one.
					InputFramePoints.Add(oneBinPoint.name, oneBinPoint);
				}
				catch (ArgumentException)
				{
					binPoint old = (binPoint)InputFramePoints[oneBinPoint.name];
					if (Convert.ToInt32(oneBinPoint.yearAdd) > Convert.ToInt32(old.yearAdd))
					{
						InputFramePoints[oneBinPoint.name] = oneBinPoint;
					}
				}
			}
			line = reader.ReadLine().PadRight(4, ' ');
			if (line.Substring(0, 4) != "$$PK")
			{
				reader.Close(); inputFile.Close(); writer.Close(); outputFile.Close();
				throw new FileLoadException("Invalid FINELTRA ASCII file: output '$$PK' missing");
			}
			outputFrameName = line.Substring(4, line.Length - 4).Trim();
			Hashtable OutputFramePoints = new Hashtable();
			// The output point list runs to end of file; it has no "-999" terminator.
			while (reader.Peek() > 0)
			{
				line = reader.ReadLine().PadRight(44, ' ');
				oneBinPoint.name = line.Substring(0, 14);
				oneBinPoint.e = Convert.ToDouble(line.Substring(15, 12));
				oneBinPoint.n = Convert.ToDouble(line.Substring(27, 12));
				oneBinPoint.yearAdd = line.Substring(40, 4).Trim();
				if (oneBinPoint.yearAdd == "") oneBinPoint.yearAdd = null;
				try
				{
					OutputFramePoints.Add(oneBinPoint.name, oneBinPoint);
				}
				catch (ArgumentException)
				{
					binPoint old = (binPoint)OutputFramePoints[oneBinPoint.name];
					if (Convert.ToInt32(oneBinPoint.yearAdd) > Convert.ToInt32(old.yearAdd))
					{
						OutputFramePoints[oneBinPoint.name] = oneBinPoint;
					}
				}
			}
			// Triangle vertices are looked up by their exact 14-character names. A missing name
			// yields null, and the unboxing cast throws, which is reported as an inconsistency.
			try
			{
				binPoint A, B, C;
				foreach (string triangle in defTriangles)
				{
					a = triangle.Substring(7, 14);
					b = triangle.Substring(22, 14);
					c = triangle.Substring(37, 14);
					A = (binPoint)InputFramePoints[a];
					B = (binPoint)InputFramePoints[b];
					C = (binPoint)InputFramePoints[c];
					writer.Write(A.e); writer.Write(A.n);
					writer.Write(B.e); writer.Write(B.n);
					writer.Write(C.e); writer.Write(C.n);
				}
				foreach (string triangle in defTriangles)
				{
					a = triangle.Substring(7, 14);
					b = triangle.Substring(22, 14);
					c = triangle.Substring(37, 14);
					A = (binPoint)OutputFramePoints[a];
					B = (binPoint)OutputFramePoints[b];
					C = (binPoint)OutputFramePoints[c];
					writer.Write(A.e); writer.Write(A.n);
					writer.Write(B.e); writer.Write(B.n);
					writer.Write(C.e); writer.Write(C.n);
				}
			}
			catch (Exception)
			{
				reader.Close(); inputFile.Close(); writer.Close(); outputFile.Close();
				throw new FileLoadException("Invalid FINELTRA ASCII file: inconsistancy in triangles or points definition ");
			}
			// closes
			reader.Close(); inputFile.Close();
			writer.Close(); outputFile.Close();
		}

		/// <summary>
		/// Creates and writes the default spatial index from the triangles loaded in memory as an external file.
		/// </summary>
		/// <param name="output">The output filename</param>
		private static void BuildSpatialIndexFile(string output)
		{
			// The grid is indexed [north cell, east cell], matching the [x, y] order used in
			// ApproximateSearch.
			m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
			CreateSpatialIndex();
			WriteSpatialIndexToFile(output);
		}

		/// <summary>Writes and external spatial index file on disk</summary>
		/// <param name="outputfile">The output file</param>
		private static void WriteSpatialIndexToFile(string outputfile)
		{
			FileStream fst = null;
			BinaryWriter bwt = null;
			try
			{
				fst = new FileStream(outputfile, FileMode.Create);
				bwt = new BinaryWriter(fst, Encoding.ASCII);

				// File layout: DIMX, DIMY, then for each cell in x-major order a count followed by
				// that many triangle indices.
				bwt.Write(m_DIMX);
				bwt.Write(m_DIMY);
				for (int i = 0; i < m_DIMX; i++)
				{
					for (int j = 0; j < m_DIMY; j++)
					{
						bwt.Write(m_spatialindex[i, j].indextriangle.Length);
						for (int k = 0; k < m_spatialindex[i, j].indextriangle.Length; k++)
						{
							bwt.Write(m_spatialindex[i, j].indextriangle[k]);
						}
					}
				}
			}
			catch (Exception)
			{
				if (bwt != null) bwt.Close();
				if (fst != null) fst.Close();
				throw new AccessViolationException("Spatial index file could not be written (" + Path.GetFileName(outputfile) + ")");
			}
			bwt.Close();
			fst.Close();
		}


		/// <summary>
		/// Reads the spatial index file CHENyx06_sidx.bin
		/// </summary>
		private static void ReadSpatialIndexBin()
		{
			Stream inputFile = null;
			string sidxPath;
			try
			{
				if (File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Reframe.DatasetsFile)))
				{
					try
					{
						// load the spatial index from the embedded resources
						inputFile = getEmbeddedResource("CHENyx06_sidx.bin");
					}
					catch (Exception)
					{
					}
				}
				if (inputFile == null)
				{
					sidxPath = Path.Combine(Reframe.DatasetsDir ?? Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "datasets"), "CHENyx06_sidx.bin");
					inputFile = new FileStream(sidxPath, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
			}
			catch (FileNotFoundException)
			{
				m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
				CreateSpatialIndex();
			}
			catch (ArgumentNullException)
			{
				m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
				CreateSpatialIndex();
			}
			catch (Exception)
			{
				if (inputFile != null) inputFile.Close();
				throw new FileLoadException("Invalid spatial index file");
			}
			if (inputFile != null)
			{
				ReadSpatialIndexFromFile(inputFile);
				inputFile.Close();
			}
		}

		/// <summary>
		/// Reads the spatial index from a binary file.
		/// </summary>
		/// <param name="fs">The file or stream to read</param>
		/// <exception cref="IOException">Invalid or Corrupted Spatial Index File</exception>
		private static void ReadSpatialIndexFromFile(Stream fs)
		{
			BinaryReader r = null;
			try
			{
				r = new BinaryReader(fs, Encoding.ASCII);

				int nbx = r.ReadInt32();
				int nby = r.ReadInt32();

				// An index made for different grid dimensions is rejected, because the cells would
				// not match the current extents.
				if (nbx == m_DIMX && nby == m_DIMY)
				{
					m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
					int tmp;
					int[] rectTri;

					for (int i = 0; i < m_DIMX; i++)
					{
						for (int j = 0; j < m_DIMY; j++)
						{
							tmp = r.ReadInt32();
							rectTri = new int[tmp];
							for (int k = 0; k < tmp; k++)
							{
								rectTri[k] = r.ReadInt32();
							}
							m_spatialindex[i, j].indextriangle = rectTri;
						}
					}
				}
				else
				{
					if (r != null) r.Close();
					throw new FileLoadException("Invalid spatial index file");
				}
			}
			catch (FileNotFoundException)
			{
				m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
				CreateSpatialIndex();
			}
			catch (ArgumentNullException)
			{
				m_spatialindex = new SpatialIndex[m_DIMX, m_DIMY];
				CreateSpatialIndex();
			}
			catch (Exception)
			{
				if (r != null) r.Close();
				throw new FileLoadException("Invalid spatial index file");
			}
			if (r != null) r.Close();
		}

		/// <summary>
		/// Determines if the coordinates passed are LV95 or not
		/// </summary>
		/// <param name="east">Easting coordinate</param>
		/// <param name="north">Northing coordinate</param>
		/// <returns>True if LV95 coordinates</returns>
		private static bool IsLV95(double east, double north)
		{
			// LV95 east lies in [2e6, 3e6) and north in [1e6, 2e6).
			if ((2E+6 <= east) && (east < 3E+6) && (1E+6 <= north) && (north < 2E+6))
			{
				return true;
			}
			return false;
		}

		private static void DimensionGrid()
		{
			// Initialize size of rectangle to 10km because of the creation of the spatial index grid bin
			SIZERECTANGLE = 10000;
			// Calculate the number of rectangles and dimension of the grid
			while (1 == 1)
			{
				// Example: a 348 km east span gives ceil(348000 / 10000) = 35 columns.
				m_DIMY = (int)Math.Ceiling((CoordExtents.LV03MaxY - CoordExtents.LV03MinY) / SIZERECTANGLE);
				m_DIMX = (int)Math.Ceiling((CoordExtents.LV03MaxX - CoordExtents.LV03MinX) / SIZERECTANGLE);
				if ((m_DIMY != 0) && (m_DIMX != 0)) break;
				SIZERECTANGLE /= 10;
			}
		}

		/// <summary>Find the grid position</summary>
		/// <param name="Y"></param>
		/// <param name="X"></param>
		/// <param name="Ygrd"></param>
		/// <param name="Xgrd"></param>
		private static void GridPosLV95(double Y, double X, out double Ygrd, out double Xgrd)
		{
			// Result is in cell units relative to the LV95 minimum. The index is built from LV95
			// bounding boxes, but ApproximateSearchLV03 uses LV03-based positions with the same
			// cell size.
			Ygrd = (Y - CoordExtents.LV95MinY) / SIZERECTANGLE;
			Xgrd = (X - CoordExtents.LV95MinX) / SIZERECTANGLE;
		}

		/// <summary>Function used to find grids coordinates</summary>
		/// <param name="Y"></param>
		/// <param name="X"></param>
		/// <param name="Ygrd"></param>
		/// <param name="Xgrd"></param>
		private static void GridPosLV03(double Y, double X, out double Ygrd, out double Xgrd)
		{
			Ygrd = (Y - CoordExtents.LV03MinY) / SIZERECTANGLE;
			Xgrd = (X - CoordExtents.LV03MinX) / SIZERECTANGLE;
		}

		/// <summary>Approximate research of a rectangle (northing and easting coordiante should be ok)</summary>
		/// <param name="triangle">Triangle</param>
		/// <returns>Bounding rectangle of the triangle in grid units</returns>
		private static Rectangle CreateRectangle(Triangle triangle)
		{
			double maxX = 0, minX = 0, maxY = 0, minY = 0;

			minX = Math.Min(triangle.XG1, triangle.XG2);
			maxX = Math.Max(triangle.XG1, triangle.XG2);
			minX = Math.Min(triangle.XG3, minX);
			maxX = Math.Max(triangle.XG3, maxX);

			minY = Math.Min(triangle.YG1, triangle.YG2);
			maxY = Math.Max(triangle.YG1, triangle.YG2);
			minY = Math.Min(triangle.YG3, minY);
			maxY = Math.Max(triangle.YG3, maxY);

			// Writes into the shared m_rectangle and returns a copy of it.
			GridPosLV95(minY, minX, out m_rectangle.minYRect, out m_rectangle.minXRect);
			GridPosLV95(maxY, maxX, out m_rectangle.maxYRect, out m_rectangle.maxXRect);

			return m_rectangle;
		}

		/// <summary>Create the spatial index</summary>
		private static void CreateSpatialIndex()
		{
			Rectangle triangleRect;
			ArrayList TriangleContained = new ArrayList();
			// Parsing of each square segmenting plans
			for (int x = 0; x < m_DIMX; x++)
			{
				for (int y = 0; y < m_DIMY; y++)
				{
					// Cost is DIMX * DIMY * NT rectangle builds, which is why the index is cached
					// in a file.
					for (int i = 0; i < NT; i++)
					{
						triangleRect = CreateRectangle(m_alltriangle[i]);
						// Testing if the triangle is in here
						if ((((triangleRect.maxXRect >= x) && (triangleRect.maxXRect <= (x + 1))) || ((triangleRect.minXRect >= x) && (triangleRect.minXRect <= (x + 1))) || ((triangleRect.minXRect <= x) && (triangleRect.maxXRect >= (x + 1)))))
						{
							if ((((triangleRect.maxYRect >= y) && (triangleRect.maxYRect <= (y + 1))) || ((triangleRect.minYRect >= y) && (triangleRect.minYRect <= (y + 1))) || ((triangleRect.minYRect <= y) && (triangleRect.maxYRect >= (y + 1)))))
							{
								TriangleContained.Add(i);
							}
						}
					}

					m_spatialindex[x, y].indextriangle = new int[TriangleContained.Count];
					TriangleContained.CopyTo(m_spatialindex[x, y].indextriangle, 0);
					TriangleContained.Clear();
				}
			}

		}

		/// <summary>Find the grid then perform the researches</summary>
		private static int ApproximateSearchLV95(double gridy, double gridx, double Y, double X)
		{
			// A point exactly on the maximum extent floors to DIMX or DIMY, which is outside the
			// array and ends in the offset fallback.
			int y = (int)Math.Floor(gridy);
			int x = (int)Math.Floor(gridx);

			try
			{
				// Every error is rethrown as IndexOutOfRangeException, so ComputeFineltra can
				// apply the offset.
				if (m_spatialindex[x, y].indextriangle == null) throw new IndexOutOfRangeException();

				for (int j = 0; j < m_spatialindex[x, y].indextriangle.Length; j++)
				{
					// if a triangle is found, return the index of this triangle
					if (FindTriangleLV95(Y, X, (m_alltriangle[m_spatialindex[x, y].indextriangle[j]])))
					{
						return m_spatialindex[x, y].indextriangle[j];
					}
				}

				// No triangle contains the point
				throw new IndexOutOfRangeException();
			}
			catch (Exception)
			{
				// External point
				throw new IndexOutOfRangeException();
			}
		}

		/// <summary>Find the grid then perform the researches</summary>
		private static int ApproximateSearchLV03(double gridy, double gridx, double Y, double X)
		{
			int y = (int)Math.Floor(gridy);
			int x = (int)Math.Floor(gridx);

			try
			{
				if (m_spatialindex[x, y].indextriangle == null) throw new IndexOutOfRangeException();

				for (int j = 0; j < m_spatialindex[x, y].indextriangle.Length; j++)
				{
					// if a triangle is find
					if (FindTriangleLV03(Y, X, (m_alltriangle[m_spatialindex[x, y].indextriangle[j]])))
					{
						return m_spatialindex[x, y].indextriangle[j];
					}
				}

				// No triangle contains the point
				throw new IndexOutOfRangeException();
			}
			catch (Exception)
			{
				// External point
				throw new IndexOutOfRangeException();
			}
		}

		private static void PerformFineltraLV95toLV03(ref double YP, ref double XP, Triangle triangle)
		{
			double yl1 = triangle.YL1, yl2 = triangle.YL2, yl3 = triangle.YL3;
			double xl1 = triangle.XL1, xl2 = triangle.XL2, xl3 = triangle.XL3;

			// Compute north and east value in LV03 or LV95
			YP = (yl1 * m_surf[0] + yl2 * m_surf[1] + yl3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
			XP = (xl1 * m_surf[0] + xl2 * m_surf[1] + xl3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
		}

		private static void PerformFineltraLV03toLV95(ref double YP, ref double XP, Triangle triangle)
		{
			double ygsh1 = triangle.YG1, ygsh2 = triangle.YG2, ygsh3 = triangle.YG3;
			double xgsh1 = triangle.XG1, xgsh2 = triangle.XG2, xgsh3 = triangle.XG3;

			// Compute north and east value in LV03 or LV95
			YP = (ygsh1 * m_surf[0] + ygsh2 * m_surf[1] + ygsh3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
			XP = (xgsh1 * m_surf[0] + xgsh2 * m_surf[1] + xgsh3 * m_surf[2]) / (m_surf[0] + m_surf[1] + m_surf[2]);
		}

		/// <summary>Function to find the good triangle (valid in LV95 - LV03)</summary>
		/// <param name="YP"></param>
		/// <param name="XP"></param>
		/// <param name="triangle"></param>
		/// <returns></returns>
		private static bool FindTriangleLV95(double YP, double XP, Triangle triangle)
		{
			double yl1 = triangle.YG1, yl2 = triangle.YG2, yl3 = triangle.YG3;
			double xl1 = triangle.XG1, xl2 = triangle.XG2, xl3 = triangle.XG3;

			// Find the triangle which contains the point
			m_surf[0] = XP * (yl3 - yl2) + xl2 * (YP - yl3) + xl3 * (yl2 - YP);
			m_surf[1] = XP * (yl1 - yl3) + xl3 * (YP - yl1) + xl1 * (yl3 - YP);
			m_surf[2] = XP * (yl2 - yl1) + xl1 * (YP - yl2) + xl2 * (yl1 - YP);

			// The triangle is found
			if ((m_surf[0] >= 0) && (m_surf[1] >= 0) && (m_surf[2] >= 0))
			{
				return true;
			}

			// Try the next triangle
			return false;
		}

		/// <summary>Function to find the good triangle (valid in LV95 - LV03)</summary>
		/// <param name="YP"></param>
		/// <param name="XP"></param>
		/// <param name="triangle"></param>
		/// <returns></returns>
		private static bool FindTriangleLV03(double YP, double XP, Triangle triangle)
		{
			double yl1 = triangle.YL1, yl2 = triangle.YL2, yl3 = triangle.YL3;
			double xl1 = triangle.XL1, xl2 = triangle.XL2, xl3 = triangle.XL3;

			// Find the triangle which contains the point
			m_surf[0] = XP * (yl3 - yl2) + xl2 * (YP - yl3) + xl3 * (yl2 - YP);
			m_surf[1] = XP * (yl1 - yl3) + xl3 * (YP - yl1) + xl1 * (yl3 - YP);
			m_surf[2] = XP * (yl2 - yl1) + xl1 * (YP - yl2) + xl2 * (yl1 - YP);

			// The triangle is found
			if ((m_surf[0] >= 0) && (m_surf[1] >= 0) && (m_surf[2] >= 0))
			{
				return true;
			}
			// Try the next triangle
			return false;
		}

		private static string inputFrameName = "";
		private static string outputFrameName = "";

		/// <summary>Used to store out-of-grid offset</summary>
		private static double outTtnOffsetE = 0.0, outTtnOffsetN = 0.0;

	}
}
