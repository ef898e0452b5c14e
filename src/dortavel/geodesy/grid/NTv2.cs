using System;
using System.IO;
using System.Text;

namespace dortavel.geodesy.grid
{
	/// <summary>
	/// Transformation NTv2
	    ///
	///	HEADER:
	///	NUM_OREC    ; Number of overview records = 11
	///	NUM_SREC    ; Number of subgrid records = 11
	///	NUM_FILE    ; Number of subgrid files
	///	GS_TYPE     ; Grid shift type, "SECONDS" or "MINUTES"
	///	VERSION     ; Version number of the datafile
	///	SYSTEM_F    ; Name of the reference frame for source coordinates
	///	SYSTEM_T    ; Name of the reference frame for target coordinates
	///	MAJOR_F     ; Semi-major axis of the ellipsoid for source coordinates
	///	MINOR_F     ; Semi-minor axis of the ellipsoid for source coordinates
	///	MAJOR_T     ; Semi-major axis of the ellipsoid for target coordinates
	///	MINOR_T     ; Semi-minor axis of the ellipsoid for target coordinates
	///
	/// SUBGRIDS:
	///	SUB_NAME    ; Name of the subgrid
	///	PARENT      ; Name of the parent grid, or "null"
	///	CREATED     ; Creation date YYYYMMDD
	///	UPDATED     ; Update date YYYYMMDD
	///	S_LAT       ; Latitude of the south edge
	///	N_LAT       ; Latitude of the north edge
	///	E_LONG      ; Longitude of the east edge
	///	W_LONG      ; Longitude of the west edge
	///	LAT_INC     ; Grid interval in the latitude direction
	///	LONG_INC    ; Grid interval in the longitude direction
	///	GS_COUNT    ; Total number of nodes (rows * columns)
	///
	///	NODES:
	///	Data for the subgrids follows immediately after the head
	/// subgrids. Nodes are ordered from south to north (increasing
	/// Latitudes), and from east to west (increasing Longitudes).
	/// The first node corresponds to the southwest corner of the
	/// grid.
	/// </summary>
	public class NTv2
	{
		/// <summary>
		/// Static, so calls serialise across all NTv2 instances, not only per file.
		/// </summary>
		static object _threadLock = new object();
		private string gridfile;

		private bool m_FileAlreadyRead = false;

		private int num_orec;
		private int num_srec;
		private int num_file;
		private string gs_type;
		private string version;
		private string system_f;
		private string system_t;
		private double major_f;
		private double minor_f;
		private double major_t;
		private double minor_t;

		private SubGrid[] sub_grids;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="gridfile">File + Path eg. "D:\\ntv2\\GSB.gsb"</param>
		/// 
		public NTv2( string gridfile )
		{
			this.gridfile = gridfile;
		}///\


		/// <summary>
		/// Method to read data from GSB-file
		/// </summary>
		/// <returns>
		/// -1 = File not found
		///  0 = OK
		///  > 0 = a failure occured in reading
		/// </returns>
		public int ReadData()
		{
			if( File.Exists( gridfile ) )
			{

				// Counts the records read so far; on failure the returned number tells which
				// record was bad, and it stays above 0 so it never reads as success.
				int count = 1;
				FileStream fs = null;
				BinaryReader reader = null;

				try
				{

					fs = new FileStream( gridfile, FileMode.Open, FileAccess.Read, FileShare.Read );
					reader = new BinaryReader( fs );

					// Nr. of overview records
					char[] record_type = reader.ReadChars( 8 );
					// Every record is an 8 character label followed by an 8 byte value; labels are
					// padded with spaces, so the comparisons must include the trailing blanks.
					if( new String( record_type ) != "NUM_OREC" )
					{

						return count;
					}
					num_orec = reader.ReadInt32();

					// Integer Filler
					reader.ReadInt32();
					count++;

					// Nr. of subgrids
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "NUM_SREC" )
					{

						return count;
					}
					num_srec = reader.ReadInt32();

					// Integer Filler
					reader.ReadInt32();
					count++;

					// Nr. of grid shift files
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "NUM_FILE" )
					{

						return count;
					}
					num_file = reader.ReadInt32();

					// Integer Filler
					reader.ReadInt32();
					sub_grids = new SubGrid[ num_file ];
					count++;

					// Grid shift type
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "GS_TYPE " )
					{

						return count;
					}
					gs_type = new String( reader.ReadChars( 8 ) );
					// Only seconds are accepted, because later code converts degrees to and from
					// arc seconds with a fixed factor of 3600.
					if( gs_type != "SECONDS " )
					{

						return count;
					}
					count++;

					// Version number
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "VERSION " )
					{

						return count;
					}
					version = new String( reader.ReadChars( 8 ) );
					count++;

					// System f (source)
					record_type = reader.ReadChars( 8 );
					string rt_f = new String( record_type );
					// Both the SYSTEM_ and DATUM_ label spellings are accepted for the source and
					// target frame names.
					if( rt_f != "SYSTEM_F" && rt_f != "DATUM_F " )
					{

						return count;
					}
					system_f = new String( reader.ReadChars( 8 ) );
					count++;

					// System t (target)
					record_type = reader.ReadChars( 8 );
					string rt_t = new String( record_type );
					if( rt_t != "SYSTEM_T" && rt_t != "DATUM_T " )
					{

						return count;
					}
					system_t = new String( reader.ReadChars( 8 ) );
					count++;

					// Semi-major axis of the ellipsoid f (source)
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "MAJOR_F " )
					{

						return count;
					}
					major_f = reader.ReadDouble();
					count++;

					// Semi-minor axis of the ellipsoid f (source)
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "MINOR_F " )
					{

						return count;
					}
					minor_f = reader.ReadDouble();
					count++;

					// Semi-major axis of the ellipsoid t (target)
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "MAJOR_T " )
					{

						return count;
					}
					major_t = reader.ReadDouble();
					count++;

					// Semi-minor axis of the ellipsoid t (target)
					record_type = reader.ReadChars( 8 );
					if( new String( record_type ) != "MINOR_T " )
					{

						return count;
					}
					minor_t = reader.ReadDouble();
					count++;

					// Subgrid count is taken from NUM_FILE; NUM_SREC is read but not used to size
					// or check anything.
					sub_grids = new SubGrid[ num_file ];
					for( int i = 0; i < num_file; i++ )
					{

						// subname
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "SUB_NAME" )
						{

							return count;
						}
						string sub_name = new String( reader.ReadChars( 8 ) );
						count++;

						// parent
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "PARENT  " )
						{

							return count;
						}
						string parent = new String( reader.ReadChars( 8 ) );
						count++;

						// created
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "CREATED " )
						{

							return count;
						}
						string created = new String( reader.ReadChars( 8 ) );
						count++;

						// updated
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "UPDATED " )
						{

							return count;
						}
						string updated = new String( reader.ReadChars( 8 ) );
						count++;

						// s_lat
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "S_LAT   " )
						{

							return count;
						}
						double s_lat = reader.ReadDouble();
						count++;

						// n_lat
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "N_LAT   " )
						{

							return count;
						}
						double n_lat = reader.ReadDouble();
						count++;

						// e_long
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "E_LONG  " )
						{

							return count;
						}
						double e_long = reader.ReadDouble();
						count++;

						// w_long
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "W_LONG  " )
						{

							return count;
						}
						double w_long = reader.ReadDouble();
						count++;

						// lat_inc
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "LAT_INC " )
						{

							return count;
						}
						double lat_inc = reader.ReadDouble();
						count++;

						// long_inc
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "LONG_INC" )
						{

							return count;
						}
						double long_inc = reader.ReadDouble();
						count++;

						// gs_count
						record_type = reader.ReadChars( 8 );
						if( new String( record_type ) != "GS_COUNT" )
						{

							return count;
						}
						int gs_count = reader.ReadInt32();
						// Int32 filler
						reader.ReadInt32();
						count++;

						// lat_shift und lon_shift
						NodeValues[] node_values = new NodeValues[ gs_count ];
						double lat_shift = 0.0;
						double lon_shift = 0.0;
						double lat_err = 0.0;
						double lon_err = 0.0;
							
						// Each node holds four 4 byte floats: latitude shift, longitude shift and
						// their two accuracies, in that order.
						for( int j = 0; j < gs_count; j++ )
						{
							lat_shift = reader.ReadSingle();
							lon_shift = reader.ReadSingle();
							lat_err = reader.ReadSingle();
							lon_err = reader.ReadSingle();
							node_values[ j ] = new NodeValues( lat_shift, lon_shift, lat_err, lon_err);
						}

						sub_grids[ i ] = new SubGrid( sub_name, parent, created, updated, s_lat, n_lat, e_long, w_long,							
						lat_inc, long_inc, gs_count,node_values);
					}

					// END
					record_type = reader.ReadChars( 8 );
					// The END record closes the file; a missing END fails the read even if all
					// nodes loaded.
					if( new String( record_type ) != "END     " )
					{

						return count;
					}

					// Filler
					reader.ReadDouble();
					count++;

					reader.Close();
					fs.Close();

					return 0;
				}
				catch( Exception )
				{
					
					if( reader != null )
						reader.Close();

					if( fs != null )
						fs.Close();
					
					return count;
				}
			}
			else
			{

				// no File
				return -1;
			}
		}///\


		#region getter

		/// <summary>
		/// Get the System f
		/// director data information
		/// </summary>
		/// <returns></returns>
		public string GetSystemF()
		{
			return system_f;
		}///\

		/// <summary>
		/// Get the System t
		/// indirect data information
		/// </summary>
		/// <returns></returns>
		public string GetSystemT()
		{
			return system_t;
		}///\


		/// <summary>
		/// Get the Version
		/// </summary>
		/// <returns></returns>
		public string GetVersion()
		{
			return version;
		}///\

		/// <summary>
		/// Get the Major f
		/// </summary>
		/// <returns></returns>
		public double GetMajorF()
		{
			return major_f;
		}///\

		/// <summary>
		/// Get the Minor f
		/// </summary>
		/// <returns></returns>
		public double GetMinorF()
		{
			return minor_f;
		}///\

		/// <summary>
		/// Get the Major t
		/// </summary>
		/// <returns></returns>
		public double GetMajorT()
		{
			return major_t;
		}///\

		/// <summary>
		/// Get the Minor t
		/// </summary>
		/// <returns></returns>
		public double GetMinorT()
		{
			return minor_t;
		}///\

		#endregion

		/// <summary>
		/// Make a grid containing all the gridpoints as xyz-file. The LV95 geographic coordinates as well as the
		/// corresponding WGS84 geographic coordinates are in the gridfile.
		/// </summary>
		/// <param name="subGridId">Sub gird id</param>
		/// <param name="filename"></param>
		public void ToXYZ(int subGridId, string filename)
		{
			// Data is loaded once per instance; a failed read leaves the flag unset, so a later
			// call tries again.
			if (!m_FileAlreadyRead)
			{
				if (ReadData() != 0)
				{
					return; 
				}
				m_FileAlreadyRead = true;
			}

			FileStream fs = new FileStream( filename, FileMode.Create );			
			StreamWriter sw = new StreamWriter( fs, Encoding.Unicode);

            // In this NTv2 grid node longitute values from right to left.
			try
			{
				// Starts at the east edge and south edge; NTv2 longitudes grow westward, so adding
				// long_inc moves west.
				double lon = sub_grids[subGridId].e_long;
				double lat = sub_grids[subGridId].s_lat;
				double lon_new = 0.0;
				double lat_new = 0.0;
				// Nodes per row, e.g. east 0, west 3600 and increment 30 give 1 + 3600/30 = 121
				// columns.
				int columns = Convert.ToInt32(1 + (sub_grids[subGridId].w_long - sub_grids[subGridId].e_long)/sub_grids[subGridId].long_inc);
				int lines = Convert.ToInt32(1 + (sub_grids[subGridId].n_lat - sub_grids[subGridId].s_lat)/sub_grids[subGridId].lat_inc); 
				int col = 1;
				int line = 1;
				sw.WriteLine("ID Lon Lat Lon1 Lat1 Lon2 Lat2 Lon3 Lat3 Line Col");
				for (int j = 0; j < sub_grids[subGridId].gs_count; j++)
				{
					NodeValues nodeVals = sub_grids[subGridId].GetNode(j);
					lon_new = lon + nodeVals.GetLonShift();
					lat_new = lat + nodeVals.GetLatShift();
					// Longitudes are negated on output to turn the west-positive file values into
					// east-positive ones, and divided by 3600 for degrees.
					sw.WriteLine(j + " " + (-lon/3600.0).ToString("0.000000") + " " + (lat/3600.0).ToString("0.000000") + 
						" " + (-lon_new/3600.0).ToString("0.000000") + " " + (lat_new/3600.0).ToString("0.000000") + 
						" " + (-lon).ToString("0.000000") + " " + lat.ToString("0.000000") +
						" " + (-lon_new).ToString("0.000000") + " " + lat_new.ToString("0.000000") + 
						" " + line.ToString() + " " + col.ToString());
					// After the last column of a row the walk returns to the east edge and moves
					// one row north, matching the file's node order.
					if (col == columns)
					{
						line++;
						col = 1;
						lon = sub_grids[subGridId].e_long;
						lat = lat + sub_grids[subGridId].lat_inc;
					}
					else
					{
						lon = lon+sub_grids[subGridId].long_inc;
						col++;
					}						
				}
			}
			catch(Exception){}
			sw.Close();
			fs.Close();
		}///\

		#region computaion

		/// <summary>
		/// Test whether node in grid or not.
		/// </summary>
		/// <param name="longitude">given longitude</param>
		/// <param name="latitude">given latitude</param>
		private int CheckBorder(double longitude, double latitude)
		{
			int grid = -1;

			for (int j = 0; j < num_file; j++)
			{
				// A point on a shared edge matches more than one subgrid; the loop keeps the last
				// match found before it stops.
				if( sub_grids[ j ].e_long <= longitude &&
					sub_grids[ j ].w_long >= longitude &&
					sub_grids[ j ].s_lat  <= latitude &&
					sub_grids[ j ].n_lat  >= latitude )
				{
					grid = j;
				}
				else if (grid > j)
				{
					return grid;
				}
			}

			return grid;
		}///\


		/// <summary>
		/// Determine the position of the node(bottom left) in the grid.
		/// </summary>
		/// <param name="lon"></param>
		/// <param name="lat"></param>
		/// <param name="grid_col"></param>
		/// <param name="grid_line"></param>
		private void GridPos(double lon, double lat, int subGrid, ref int grid_col, ref int grid_line)
		{
			// Abs turns the westward distance from the east edge into a positive column index,
			// since longitudes here are west-positive.
			grid_col = Convert.ToInt32( Math.Floor( Math.Abs(( sub_grids[subGrid].e_long - lon ) / sub_grids[ subGrid ].long_inc ) ) );
			grid_line = Convert.ToInt32( Math.Floor( ( lat - sub_grids[ subGrid ].s_lat ) / sub_grids[ subGrid ].lat_inc ) );
		}///\


		/// <summary>
		/// Compute the change in ellipsoidal coordinates due to a datum shift.
		/// @param longitude is the initial longitude of the point (in radians)
		///			, and is set to the final value on the return
		/// @param latitude is the initial latitude of the point (in radians),
		///			and is set to the final value on the return
		/// @param flag is how the transformation is to be applied, indirect: flag=0,
		///			direct : flag=1.
		/// </summary>
		/// <returns>
		/// -2 = coordinates outside the grid
		/// -1 = File not found
		///  0 = OK
		///  > 0 = a failure occured in reading
		/// </returns>
		public int ComputeTransformation(ref double longitude, ref double latitude, int flag)
		{			
			lock (_threadLock)
			{

			int grid_col=0; // Grid column
			int grid_line=0; // Grid line
			int reader_error=0;

			if (!m_FileAlreadyRead)
			{
				reader_error = ReadData();
				if( reader_error != 0 ) { return reader_error; }
				m_FileAlreadyRead = true;
			}

			// The sign is flipped because the grid counts longitude positive westward; e.g. 0.1
			// rad east becomes about -20626.48 arc seconds.
			longitude = longitude * (-3600.0*180.0/Math.PI); // from rad to arc sec
			latitude = latitude * (3600.0*180.0/Math.PI); // from rad to arc sec!!!!!!

			// Returns -1 when no subgrid contains the point, which leads to the -2 result below.
			int subGrid = CheckBorder(longitude, latitude);
			if (subGrid > -1) // in grid
			{
				GridPos(longitude, latitude, subGrid, ref grid_col, ref grid_line);
				double lon_corr;
				double lat_corr;
				BiLinear(subGrid, grid_col, grid_line, longitude, latitude, out lon_corr, out lat_corr);
				// Sign(flag - 0.5) is +1 for flag 1 and -1 for flag 0, so the same correction is
				// subtracted for one direction and added for the other.
				longitude = longitude - Math.Sign(flag-0.5) * lon_corr;
				latitude = latitude - Math.Sign(flag-0.5) * lat_corr;
				// Converts back with the same sign flip, so the caller gets east-positive radians
				// again.
				longitude = longitude * (-Math.PI/(3600.0*180.0)); // from arc sec to rad
				latitude = latitude * (Math.PI/(3600.0*180.0)); // from arc sec to rad
				return 0;
			}
			else // No gridnodes at given coordinates.
			{		
				return -2;
			}
			}//end tread
		}///\


		/// <summary>
		/// Bi-linear interpolate to compute the shifts.
		/// </summary>
		/// <param name="subGridId"></param>
		/// <param name="grid_col"></param>
		/// <param name="grid_line"></param>
		/// <param name="lon_p"></param>
		/// <param name="lat_p"></param>
		/// <param name="lon_corr"></param>
		/// <param name="lat_corr"></param>
		private void BiLinear(int subGridId, int grid_col, int grid_line, double lon_p, double lat_p, 
			out double lon_corr, out double lat_corr)
		{
			// Q01 is the node at the cell's south-east corner, Q11 one column west, Q02 one row
			// north, Q12 both.
			grid_col = Math.Min(grid_col, sub_grids[subGridId].c_count - 2);
			grid_line = Math.Min(grid_line, sub_grids[subGridId].l_count - 2);
			NodeValues Q12 = sub_grids[subGridId].GetNode(grid_col+1, grid_line+1);
			NodeValues Q02 = sub_grids[subGridId].GetNode(grid_col, grid_line+1);
			NodeValues Q11 = sub_grids[subGridId].GetNode(grid_col+1, grid_line);
			NodeValues Q01 = sub_grids[subGridId].GetNode(grid_col, grid_line);

			double lat_1 = sub_grids[subGridId].s_lat+grid_line*sub_grids[subGridId].lat_inc;
			double lat_2 = lat_1+sub_grids[subGridId].lat_inc;
			double lon_1 = sub_grids[subGridId].e_long+grid_col*sub_grids[subGridId].long_inc;
			double lon_2 = lon_1+sub_grids[subGridId].long_inc;

			// Fractions run from 0 to 1 across the cell, e.g. a point 10 seconds north of a row
			// with 30 second spacing gives lat_rel 1/3.
			double lat_rel = (lat_p - lat_1)/(lat_2-lat_1);
			double lon_rel = (lon_p - lon_1)/(lon_2-lon_1);

			// Bi-linear interpolation to compute the shifts.
			lon_corr = Q01.GetLonShift()+(Q02.GetLonShift()-Q01.GetLonShift())*lat_rel+(Q11.GetLonShift()-Q01.GetLonShift())*lon_rel+(Q01.GetLonShift()-Q02.GetLonShift()+Q12.GetLonShift()-Q11.GetLonShift())*lat_rel*lon_rel;
			lat_corr = Q01.GetLatShift()+(Q02.GetLatShift()-Q01.GetLatShift())*lat_rel+(Q11.GetLatShift()-Q01.GetLatShift())*lon_rel+(Q01.GetLatShift()-Q02.GetLatShift()+Q12.GetLatShift()-Q11.GetLatShift())*lat_rel*lon_rel;
		}///\

		#endregion

		#region inner classes
		
		private class NodeValues
		{
			private double lat_shift_val;
			private double long_shift_val;
			private double lat_shift_acc;
			private double long_shift_acc;
            public NodeValues(double lat_shift_val, double long_shift_val,
				double lat_shift_acc, double long_shift_acc)
			{
				this.lat_shift_val = lat_shift_val;
				this.long_shift_val = long_shift_val;
				this.lat_shift_acc = lat_shift_acc;
				this.long_shift_acc = long_shift_acc;
		
			}///\

			public double GetLatShift()
			{
				return lat_shift_val;
			}

			public double GetLonShift()
			{
				return long_shift_val;
			}
		}


		private class SubGrid
		{			
			private string sub_name;
			private string parent;
			private string created;
			private string updated;

			public double s_lat;
			public double n_lat;
			public double e_long;
			public double w_long;
			public double lat_inc;
			public double long_inc;
			public int l_count;
			public int c_count;
			public double gs_count;

			private NodeValues[] node_values;

			public SubGrid(string sub_name, string parent , string created , string updated,
				double s_lat , double n_lat, double e_long, double w_long, double lat_inc,
				double long_inc, double gs_count, NodeValues[] node_values)
			{
				this.sub_name = sub_name;
				this.parent = parent;
				this.created = created;
				this.updated = updated;
				this.s_lat = s_lat;
				this.n_lat = n_lat;
				this.e_long = e_long;
				this.w_long = w_long;
				this.lat_inc = lat_inc;
				this.long_inc = long_inc;
				// Rows and columns are rebuilt from the bounds, e.g. 1 + (n - s)/inc;
				// Convert.ToInt32 rounds, so small float errors in the bounds don't lose a row.
				this.l_count = Convert.ToInt32(1+(n_lat-s_lat)/lat_inc);
				this.c_count = Convert.ToInt32(1+(w_long-e_long)/long_inc);
				this.gs_count = gs_count;
				this.node_values = node_values;
			}///\


			/// <summary>
			/// grid_col und grid_line starten bei 0 (null) !!
			/// </summary>
			/// <param name="grid_col"></param>
			/// <param name="grid_line"></param>
			/// <returns></returns>
			public NodeValues GetNode(int grid_col, int grid_line)
			{
				// Nodes are stored row by row from the south, each row running from the east edge
				// westward, so the index is column plus row times columns per row.
				return node_values[grid_col + grid_line * this.c_count];
			}///\

			public NodeValues GetNode(int cellId)
			{					
				return node_values[cellId];
			}
		}

		#endregion
	}///\
}///\
