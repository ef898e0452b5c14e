using System;
using System.Collections;

namespace dortavel.geodesy.georef
{
	public class GeorefLib
	{
		private bool unlocked = false;
		/// <summary>
		/// Each public overload sets this flag and computeMgrs before delegating, because the
		/// private ComputeGEORef reads them from the instance instead of taking them as arguments.
		/// </summary>
		private bool transformVertDefl = false;

		// variables used for MGRS computing
		// 0 = no mgrs
		// 1 = get geographic coordinates from mgrs
		// 2 = get mgrs from geographic coordinates
		private int computeMgrs = 0;
		public int lastUtmZone = 0;

		public GeorefLib()
		{
		}

		public GeorefLib(string id)
		{
			// Only this exact identifier unlocks the instance; the default constructor leaves it
			// locked.
			unlocked = (id == "dortavel GEOREF DLL authorization");
		}

		private static double rho = 45 / System.Math.Atan(1);

		/// <summary>
		/// Centesimal seconds per radian: 400 gon × 10000 cc / 2π = 2000000/π ≈ 636619.77.
		/// Rotations and deflections are held in cc, so dividing by this turns 1 cc into about
		/// 1.571e-6 rad.
		/// </summary>
		private static double rhocc = 500000 / System.Math.Atan(1);

		/**
		 * OVERLOAD 1 (GES)
		 * 
		 */
		public int ComputeGEORef(ref double east_lon_x, ref double north_lat_y,
			ref double height_z, Transformation inputTransform, string inputFormat,
			Transformation outputTransform, string outputFormat)
		{
			string mgrsCode = null;
			
			// no MGRS, no transformation of the deviation of vertical
			this.computeMgrs = 0;
			int inputZone = 0;
			int outputZone = 0;
			object eta = null;
			object xi = null;
			object eta0 = null;
			object xi0 = null;
			this.transformVertDefl = false;
			return ComputeGEORef(ref east_lon_x, ref north_lat_y, ref height_z, ref mgrsCode, inputTransform, ref inputZone, inputFormat,
				ref eta, ref xi, ref eta0, ref xi0, outputTransform, ref outputZone, outputFormat);
		}

		/**
		 * OVERLOAD 2 (PE->ED, ED->PE)
		 * 
		 */
		public int ComputeGEORef(ref double east_lon_x, ref double north_lat_y, ref double height_z,
			Transformation inputTransform, ref int inputZone, string inputFormat,
			Transformation outputTransform, ref int outputZone, string outputFormat)
		{
			string mgrsCode = null;
			
			// no MGRS, no transformation of the deviation of vertical
			this.computeMgrs = 0;
			object eta = null;
			object xi = null;
			object eta0 = null;
			object xi0 = null;
			this.transformVertDefl = false;
			return  ComputeGEORef(ref east_lon_x, ref north_lat_y, ref height_z, ref mgrsCode, inputTransform, ref inputZone, inputFormat, 
				ref eta, ref xi, ref eta0, ref xi0, outputTransform, ref outputZone, outputFormat);
		}

		/**
		 * OVERLOAD 3 
		 * 
		 */
		public int ComputeGEORef(ref double east_lon_x, ref double north_lat_y, ref double height_z,
			Transformation inputTransform, ref int inputZone, string inputFormat, 
			ref object eta, ref object xi, ref object eta0, ref object xi0,
			Transformation outputTransform, ref int outputZone, string outputFormat)
		{	
			string mgrsCode = null;

			// no MGRS and transform normal and deviation of vertical
			this.computeMgrs = 0;
			this.transformVertDefl = true;
			return ComputeGEORef(ref east_lon_x, ref north_lat_y, ref height_z, ref mgrsCode, inputTransform, ref inputZone, inputFormat,
				ref eta, ref xi, ref eta0, ref xi0, outputTransform, ref outputZone, outputFormat);
		}

		/**
		 * OVERLOAD 4 (LV95 ->MGRS)
		 * 
		 */
		public int ComputeGEORef(double east_lon_x, double north_lat_y, ref string mgrsCode, 
			Transformation inputTransform, ref int inputZone, string inputFormat)
		{
			// geographic -> MGRS
			computeMgrs = 2;
			// Height enters as 0 and the coordinates are passed by value, so only mgrsCode and
			// inputZone reach the caller. The output side reuses the input transformation with
			// format ED.
			double height_z = 0;
			mgrsCode = null;
			int outputZone = 0;

			// no transformation of the deviation of vertical
			object eta = null;
			object xi = null;
			object eta0 = null;
			object xi0 = null;
			this.transformVertDefl = false;

			return ComputeGEORef(ref east_lon_x, ref north_lat_y, ref height_z, ref mgrsCode, inputTransform, ref inputZone, inputFormat,
				ref eta, ref xi, ref eta0, ref xi0, inputTransform, ref outputZone, "ED");
		}

		/**
		 * OVERLOAD 5 (MGRS-> LV95)
		 * 
		 */
		public int ComputeGEORef(string mgrsCode, ref double east_lon_x, ref double north_lat_y,  
			Transformation outputTransform, ref int outputZone, string outputFormat)
		{
			// MGRS -> geographic
			computeMgrs = 1;
			// The input side reuses outputTransform with format ED, and both the zone and the
			// height start at 0.
			int inputZone = 0;
			double height_z = 0;

			// no transformation of the deviation of vertical
			object eta = null;
			object xi = null;
			object eta0 = null;
			object xi0 = null;
			this.transformVertDefl = false;

			return ComputeGEORef(ref east_lon_x, ref north_lat_y, ref height_z, ref mgrsCode, outputTransform, ref inputZone, "ED",
				ref eta, ref xi, ref eta0, ref xi0, outputTransform, ref outputZone, outputFormat);
		}

		/// <summary>
		/// Computes GEOREF for geocentric coordinates and geoid quotes
		/// </summary>
		/// <param name="x">Geocentric coordinate X</param>
		/// <param name="y">Geocentric coordinate Y</param>
		/// <param name="z">Geocentric coordinate Z</param>
		/// <param name="geoidQuote">Geoid quote</param>
		/// <param name="inputTransform">Input transformation</param>
		/// <param name="inputZone">Input zone</param>
		/// <param name="outputTransform">Output transformation</param>
		/// <param name="outputZone">Output zone</param>
		/// <returns>Error code</returns>
		public int ComputeGEORef(double x, double y, double z, ref double geoidQuote, Transformation inputTransform, ref int inputZone, Transformation outputTransform, ref int outputZone)
		{
			// Only geoidQuote and the zone refs reach the caller; the longitude and latitude found
			// here stay local. geoidQuote replaces the ellipsoidal height from step 1 as the
			// height passed on.
			double lon = 0;
			double lat = 0;
			double height = 0;

			/* 1) Move from geocentric coordinates to geographic coordinates */
			GeocentricToGeographic(x, y, z, 0, 0, 0, inputTransform.ellipsoid, ref lon, ref lat, ref height);

			object eta = null;
			object xi = null;
			object eta0 = null;
			object xi0 = null;
			this.transformVertDefl = false;

			string mgrsCode = null;

			/* 2) No MGRS involved */
			this.computeMgrs = 0;

			// Converted back to degrees because the private overload reads "ED" input and turns it
			// into radians again.
			lon *= 180 / System.Math.PI;
			lat *= 180 / System.Math.PI;

			return ComputeGEORef(ref lon, ref lat, ref geoidQuote, ref mgrsCode, inputTransform, ref inputZone, "ED",
					ref eta, ref xi, ref eta0, ref xi0, outputTransform, ref outputZone, "ED");
		}

		/// <summary>
		/// Computes GEOREF
		/// </summary>
		/// <param name="east_lon_x">x (east/longitude) or X (geocentric) value</param>
		/// <param name="north_lat_y">y (north/latitude) or Y (geocentric) value</param>
		/// <param name="height_z">z (height) or Z (geocentric) value</param>
		/// <param name="mgrsCode">MGRS value</param>
		/// <param name="inputTransform">Information about the first transformation</param>
		/// <param name="inputZone">Information about the first zone</param>
		/// <param name="inputFormat">Possible values: PE, ED, EN, 3D</param>
		/// <param name="outputTransform">Information about the second transformation</param>
		/// <param name="outputZone">Information about the second zone</param>
		/// <param name="outputFormat">Possible values: PE, ED, EN, 3D</param>
		/// <returns>Return an error if the process hasn't ended without errors</returns>
		private int ComputeGEORef(ref double east_lon_x, ref double north_lat_y, ref double height_z, ref string mgrsCode,
			Transformation inputTransform, ref int inputZone, string inputFormat, 
			ref object eta, ref object xi, ref object eta0, ref object xi0,
			Transformation outputTransform, ref int outputZone, string outputFormat)
		{

			// An instance built without the exact authorization identifier returns -99 from every
			// conversion.
			if (!unlocked) return -99;

			// ************** 1) CHECK PARAMETERS ***************

			double lon = east_lon_x;
			double lat = north_lat_y;

			double geoLon = east_lon_x;
			double geoLat = north_lat_y;
			double geoHeight = height_z;

			double x = east_lon_x;
			double y = north_lat_y;
			double z = height_z;


			switch (inputFormat)
			{
				case "PE":
					// A PE format whose transformation has no projection returns -13.
					if (inputTransform.projection == null) return -13;
					break;
				case "ED":
					break;
				case "EN":
					break;
				case "3D":
					break;
				default:
					return -2;
			}

			if (inputTransform == null || inputTransform.name == "") return -1;

			switch (outputFormat)
			{
				case "PE": 
					if (outputTransform != null && outputTransform.projection == null) return -13;
					break;
				case "ED":
					break;
				case "EN":
					break;
				case "3D":
					break;
				default:
					return -4;
			}

			if (outputTransform == null || outputTransform.name == "") return -3;

			// skip calculations if possible
			if (inputTransform == outputTransform && inputFormat == outputFormat
				&& this.computeMgrs == 0)
			{
				return -5;
			}

			// A grid on both sides is refused with -14; the grid branch below handles exactly one
			// grid.
			if (inputTransform.ntv2Grid.gridfile != "" && outputTransform.ntv2Grid.gridfile != "")
			{
				return -14;
			}

			if (inputFormat == "PE")
			{
				// Processings are picked by side (0 input, 1 output) and stage (0 projected, 1
				// geographic, 2 geocentric). The input side runs projected, geographic, geocentric
				// in that order, and the output side runs them in reverse. A failed step ends the
				// conversion with -16.
				if (! RunProcessings(inputTransform.GetProcessings(0, 0), ref lon, ref lat, ref geoHeight)) return -16;

				if (! inputTransform.projection.ProjectedToGeographic(lon, lat, 
					inputTransform.ellipsoid, ref inputZone, ref geoLon, ref geoLat)) return -11;
			}

			// get coordinates from mgrs
			if (this.computeMgrs == 1)
			{
				// MgrsToGeographic fills geoLon and geoLat. Overload 5 pairs this with input
				// format "ED", so the degree conversion below applies to its result.
				if (! Projections.Mercator.Transverse.MgrsToGeographic(mgrsCode, 
					ref geoLon, ref geoLat, ref inputZone)) return -7;
			}

			// transform non radians-format
			if (inputFormat == "ED")
			{
				// ED means degrees and EN gon; all internal work is in radians. Example: 45° gives
				// 0.7854 rad, and 100 gon gives π/2.
				geoLon = geoLon * System.Math.PI / 180;
				geoLat = geoLat * System.Math.PI / 180;
			}
			else if (inputFormat == "EN")
			{
				geoLon = geoLon * System.Math.PI / 200;
				geoLat = geoLat * System.Math.PI / 200;
			}

			// run processings
			if (inputFormat == "ED" || inputFormat == "EN" || inputFormat == "PE")
			{
				if (! RunProcessings(inputTransform.GetProcessings(0, 1), ref geoLon, ref geoLat, ref geoHeight)) return -16;
			}

			// NTv2 from
			if (inputTransform.ntv2Grid.gridfile != "" || outputTransform.ntv2Grid.gridfile != "")
			{
				string systemName = "";
				if (inputTransform.ntv2Grid.gridfile != "")
					systemName = inputTransform.ntv2Grid.GetSystem2Name();
				else
					systemName = outputTransform.ntv2Grid.GetSystem2Name();

				// The grid's target system is cached in a static field shared by all instances. It
				// is reloaded only when a different System2 name is asked for, and -15 is returned
				// if it cannot be loaded.
				if (ntv2Transform == null || ntv2Transform.name != systemName)
				{
					ntv2Transform = Transformation.GetTransformationFromFile(systemName);

					if (ntv2Transform == null)
						return -15;
				}

				// The grid works on geographic coordinates, so geocentric input is first converted
				// on the input ellipsoid.
				if (inputFormat == "3D")
					GeocentricToGeographic(x, y, z, 0, 0, 0, inputTransform.ellipsoid, 
						ref geoLon, ref geoLat, ref geoHeight);

				// Position before any grid shift. The deflection and height steps below start from
				// it, because the grid only moves longitude and latitude.
				double lon0 = geoLon;
				double lat0 = geoLat;
				double outputHeight = 0;

				int computingErrorCode = 0;
				if (inputTransform.ntv2Grid.gridfile != "")
				{
					computingErrorCode = inputTransform.ntv2Grid.TransformPoint(ref geoLon, ref geoLat, 0);
					if (computingErrorCode == -2) return -9;

					// The grid leads into its own System2. When that datum differs from the output
					// in any Helmert parameter, the shifted point still goes through CTRS to reach
					// the output datum.
					if (ntv2Transform.fundamentalPoint.x != outputTransform.fundamentalPoint.x
						|| ntv2Transform.fundamentalPoint.y != outputTransform.fundamentalPoint.y
						|| ntv2Transform.fundamentalPoint.z != outputTransform.fundamentalPoint.z
						|| ntv2Transform.shift.x != outputTransform.shift.x
						|| ntv2Transform.shift.y != outputTransform.shift.y
						|| ntv2Transform.shift.z != outputTransform.shift.z
						|| ntv2Transform.rotation.x != outputTransform.rotation.x
						|| ntv2Transform.rotation.y != outputTransform.rotation.y
						|| ntv2Transform.rotation.z != outputTransform.rotation.z
						|| ntv2Transform.scaleCorr != outputTransform.scaleCorr)
					{
						GeographicToGeocentric(geoLon, geoLat, geoHeight, 
							ntv2Transform.ellipsoid, 0, 0, 0, ref x, ref y, ref z);
						
						GeocentricToCtrs(ref x, ref y, ref z, 
							ref ntv2Transform);

						CtrsToGeocentric(ref x, ref y, ref z, 
							ref outputTransform);

						GeocentricToGeographic(x, y, z, 0, 0, 0,
							outputTransform.ellipsoid, ref geoLon, ref geoLat, ref outputHeight);
					}
				}
				else if (outputTransform.ntv2Grid.gridfile != "")
				{
					// Mirror case: the point is first brought from the input datum into the grid's
					// System2, then the grid is applied with direction 1.
					if (ntv2Transform.fundamentalPoint.x != inputTransform.fundamentalPoint.x
						|| ntv2Transform.fundamentalPoint.y != inputTransform.fundamentalPoint.y
						|| ntv2Transform.fundamentalPoint.z != inputTransform.fundamentalPoint.z
						|| ntv2Transform.shift.x != inputTransform.shift.x
						|| ntv2Transform.shift.y != inputTransform.shift.y
						|| ntv2Transform.shift.z != inputTransform.shift.z
						|| ntv2Transform.rotation.x != inputTransform.rotation.x
						|| ntv2Transform.rotation.y != inputTransform.rotation.y
						|| ntv2Transform.rotation.z != inputTransform.rotation.z
						|| ntv2Transform.scaleCorr != inputTransform.scaleCorr)
					{
						GeographicToGeocentric(geoLon, geoLat, geoHeight, 
							inputTransform.ellipsoid, 0, 0, 0, ref x, ref y, ref z);

						GeocentricToCtrs(ref x, ref y, ref z, 
							ref inputTransform);
						
						CtrsToGeocentric(ref x, ref y, ref z, 
							ref ntv2Transform);

						GeocentricToGeographic(x, y, z, 0, 0, 0,
							ntv2Transform.ellipsoid, 
							ref geoLon, ref geoLat, ref outputHeight);
					}

					computingErrorCode = outputTransform.ntv2Grid.TransformPoint(
						ref geoLon, ref geoLat, 1);

					if (computingErrorCode == -2) return -9;

				}

				// deviation of vertical transformation (from the input position)
				if (this.transformVertDefl)
				{
					// Deflections go from the unshifted input position through CTRS to the shifted
					// output position.
					GeographicToGeocentric(lon0, lat0, geoHeight, 
						inputTransform.ellipsoid, 0, 0, 0, ref x, ref y, ref z);

					GeocentricToCtrs(ref x, ref y, ref z, ref inputTransform);
					
					double lonCTRS = 0;
					double latCTRS = 0;
					double h = 0;
					GeocentricToGeographic(x, y, z, 0, 0, 0, 
						ellipsoidCtrs, ref lonCTRS, ref latCTRS, ref h);

					GeorefLib.vertDeflLocToCtrs(ref eta, ref xi, ref eta0, ref xi0, lon0, lat0, lonCTRS, latCTRS,
						inputTransform.rotation.x, inputTransform.rotation.y, inputTransform.rotation.z);

					GeorefLib.vertDeflCtrsToLoc(ref eta, ref xi, ref eta0, ref xi0, lonCTRS, latCTRS, geoLon, geoLat, 
						outputTransform.rotation.x, outputTransform.rotation.y, outputTransform.rotation.z);
				}

				// transform height
				double x_h = 0;
				double y_h = 0;
				double z_h = 0;

				GeographicToGeocentric(lon0, lat0, geoHeight, 
					inputTransform.ellipsoid, 0, 0, 0, ref x_h, ref y_h, ref z_h);

				GeocentricToCtrs(ref x_h, ref y_h, ref z_h, ref inputTransform);

				CtrsToGeocentric(ref x_h, ref y_h, ref z_h, ref outputTransform);

				GeocentricToGeographic(x_h, y_h, z_h, 0, 0, 0, 
					outputTransform.ellipsoid, ref lon0, ref lat0, ref geoHeight);

				// 3D output is rebuilt from the shifted position and the height derived through
				// the Helmert path.
				if (outputFormat == "3D")
				{
					GeographicToGeocentric(geoLon, geoLat, geoHeight, 
						outputTransform.ellipsoid, 0, 0, 0, ref x, ref y, ref z);

					east_lon_x = x;
					north_lat_y = y;
					height_z = z;
				}
				else
				{
					east_lon_x = geoLon;
					north_lat_y = geoLat;
					height_z = geoHeight;
				} 

			}
			else
			{
				// geodetic to geocentric
				if (inputFormat == "ED" || inputFormat == "EN" || inputFormat == "PE")
				{
					GeographicToGeocentric(geoLon, geoLat, geoHeight, 
						inputTransform.ellipsoid, 0, 0, 0, ref x, ref y, ref z);
				}
            
				// Ellips to CTRS
				if (! RunProcessings(inputTransform.GetProcessings(0, 2), 
					ref x, ref y, ref z)) return -16;

				GeocentricToCtrs(ref x, ref y, ref z, ref inputTransform);

				// Deviation of normal
				double lonCtrs = 0;
				double latCtrs = 0;
				double heightCtrs = 0;
				if (this.transformVertDefl)
				{
					GeocentricToGeographic(x, y, z, 0, 0, 0, 
						ellipsoidCtrs, ref lonCtrs, ref latCtrs, ref heightCtrs);
					if (inputFormat == "3D")
					{
						// transformation previous from cartesian coordinates
						GeocentricToGeographic(east_lon_x, north_lat_y, height_z, 0, 0, 0, 
							inputTransform.ellipsoid, ref geoLon, ref geoLat, ref geoHeight);
					}
					GeorefLib.vertDeflLocToCtrs(ref eta, ref xi, ref eta0, ref xi0, geoLon, geoLat, lonCtrs, latCtrs,
						inputTransform.rotation.x, inputTransform.rotation.y, inputTransform.rotation.z);
				}

				// CTRS -> output system
				CtrsToGeocentric(ref x, ref y, ref z, ref outputTransform);

				// Ellips from CTRS
				if (! RunProcessings(outputTransform.GetProcessings(1, 2), 
					ref x, ref y, ref z)) return -16;

				// These are final for 3D output; the geographic and projected formats overwrite
				// them below.
				east_lon_x = x;
				north_lat_y = y;
				height_z = z;

				if (outputFormat == "ED" || outputFormat == "EN" || outputFormat == "PE")
				{
					GeocentricToGeographic(x, y, z, 0, 0, 0, 
						outputTransform.ellipsoid, ref geoLon, ref geoLat, ref geoHeight);

					if (this.transformVertDefl)
						GeorefLib.vertDeflCtrsToLoc(ref eta, ref xi, ref eta0, ref xi0, lonCtrs, latCtrs, geoLon, geoLat, 
							outputTransform.rotation.x, outputTransform.rotation.y, outputTransform.rotation.z);

				}
				else if (this.transformVertDefl && outputFormat == "3D")
				{
					// transformation previous from cartesian coordinates
					GeocentricToGeographic(x, y, z, 0, 0, 0, 
						outputTransform.ellipsoid, ref geoLon, ref geoLat, ref geoHeight);

					GeorefLib.vertDeflCtrsToLoc(ref eta, ref xi, ref eta0, ref xi0, lonCtrs, latCtrs, geoLon, geoLat, 
						outputTransform.rotation.x, outputTransform.rotation.y, outputTransform.rotation.z);
				}
			}

			// compute outputs to requested formats
			if (outputFormat == "ED" || outputFormat == "EN" || outputFormat == "PE")
			{
				// Runs while the values are still in radians. For PE, geoLon and geoLat stay in
				// radians, and that is what GeographicToProjected receives.
				if (! RunProcessings(outputTransform.GetProcessings(1, 1), 
					ref geoLon, ref geoLat, ref geoHeight)) return -16;

				// transform radians-->non radians format
				if (outputFormat == "ED")
				{
					geoLon = geoLon * 180 / System.Math.PI;
					geoLat = geoLat * 180 / System.Math.PI;
				}
				else if (outputFormat == "EN")
				{
					geoLon = geoLon * 200 / System.Math.PI;
					geoLat = geoLat * 200 / System.Math.PI;
				}

				east_lon_x = geoLon;
				north_lat_y = geoLat;
				height_z = geoHeight;
			}

			if (outputFormat == "PE")
			{
				if (! outputTransform.projection.GeographicToProjected(geoLon, geoLat,
					outputTransform.ellipsoid, ref outputZone, ref lon, ref lat)) return -12;

				if (! RunProcessings(outputTransform.GetProcessings(1, 0), ref lon, ref lat, ref geoHeight)) return -16;

				// switch output values
				east_lon_x = lon;
				north_lat_y = lat;
				height_z = geoHeight;
			}

			// Every MGRS request arrives here with ED output, so GeographicToMgrs receives
			// degrees.
			if (this.computeMgrs == 2)
			{
				if (! Projections.Mercator.Transverse.GeographicToMgrs(geoLon, geoLat, ref mgrsCode, 
					ref outputZone)) return -6;
			}

			// OK
			return 0;
		}
		
		/// <summary>
		/// Returns the whole list of possible calculation items
		/// </summary>
		public static string[] GetCalculationItems()
		{
			// These are the same names as the cases in RunProcessings; keep the two lists in step.
			return new string[] {"FINELTRA(LV03-LV95)", "FINELTRA(LV95-LV03)",
									"CHGEO2004(LHN95-ELL)", "CHGEO2004(ELL-LHN95)",
									"HTRANS(LN02-LHN95)", "HTRANS(LHN95-LN02)"};
		}
		
		/// <summary>
		/// Runs a list of processings
		/// </summary>
		private bool RunProcessings(ArrayList procList, 
			ref double east_lon_x, ref double north_lat_y, ref double height_z)
		{
			// Nothing runs on a locked instance or an empty list, and both count as success.
			if (procList.Count == 0 || !unlocked) return true;

			// set flag
			bool isOk = true;
            dortavel.geodesy.reframe.Reframe rfLib = new dortavel.geodesy.reframe.Reframe();

            // An unknown name, a step that throws or one that reports failure (e.g. a point
            // outside the FINELTRA grid) marks the result false, but the remaining steps still run
            // on the coordinates as that step left them.
            foreach (Transformation.Processing proc in procList)
            {
                try
                {
                    switch (proc.programName)
                    {
                        // The FINELTRA items switch between LV03 and LV95 and keep LN02 heights.
                        // The CHGEO2004 and HTRANS items keep LV03 planimetry and change only the
                        // height frame.
                        case "FINELTRA(LV03-LV95)":
                            isOk &= rfLib.ComputeReframe(ref east_lon_x, ref north_lat_y, ref height_z,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV95,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LN02,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LN02);
                            break;

                        case "FINELTRA(LV95-LV03)":
                            isOk &= rfLib.ComputeReframe(ref east_lon_x, ref north_lat_y, ref height_z,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV95,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LN02,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LN02);
                            break;

                        case "CHGEO2004(LHN95-ELL)":
                            isOk &= rfLib.ComputeReframe(ref east_lon_x, ref north_lat_y, ref height_z,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LHN95,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.Ellipsoid);
                            break;

                        case "CHGEO2004(ELL-LHN95)":
                            isOk &= rfLib.ComputeReframe(ref east_lon_x, ref north_lat_y, ref height_z,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.Ellipsoid,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LHN95);
                            break;

                        case "HTRANS(LN02-LHN95)":
                            isOk &= rfLib.ComputeReframe(ref east_lon_x, ref north_lat_y, ref height_z,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LN02,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LHN95);
                            break;

                        case "HTRANS(LHN95-LN02)":
                            isOk &= rfLib.ComputeReframe(ref east_lon_x, ref north_lat_y, ref height_z,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.PlanimetricFrame.LV03_Military,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LHN95,
                                dortavel.geodesy.reframe.Reframe.AltimetricFrame.LN02);
                            break;

                        default:
                            isOk = false;
                            break;
                    }
                }
                catch
                {
                    isOk = false;
                }
            }

            rfLib = null;

			return isOk;
		}

        
		/// <summary>
		/// Converts geographic coordinates to geocentric coordinates
		/// </summary>
		/// <param name="l">East / longitude value to convert</param>
		/// <param name="b">North / latitude value to convert</param>
		/// <param name="h">Height value to convert</param>
		/// <param name="ellipsoid">Parameters of the ellipsoid</param>
		/// <param name="x0">X0 value</param>
		/// <param name="y0">Y0 value</param>
		/// <param name="z0">Z0 value</param>
		/// <param name="x">Calculated x value returned</param>
		/// <param name="y">Calculated y value returned</param>
		/// <param name="z">Calculated z value returned</param>
		private static void GeographicToGeocentric(double l, double b, double h, Ellipsoid ellipsoid, double x0, double y0, double z0, ref double x, ref double y, ref double z)
		{
			// N is the prime-vertical radius of curvature, and the angles are in radians. Example:
			// b = 0, l = 0, h = 0 gives x = a and y = z = 0. At b = π/2, z = a·sqrt(1−e2), the
			// semi-minor axis.
			double N = ellipsoid.a / Math.Sqrt(1 - ellipsoid.e2 * (Math.Sin(b) * Math.Sin(b)));

			x = x0 + (N + h) * Math.Cos(b) * Math.Cos(l);
			y = y0 + (N + h) * Math.Cos(b) * Math.Sin(l);
			z = z0 + (N * (1 - ellipsoid.e2) + h) * Math.Sin(b);
		}

		/// <summary>
		/// Converts geocentric coordinates to geographic coordinates
		/// </summary>
		/// <param name="x">X value to convert</param>
		/// <param name="y">Y value to convert</param>
		/// <param name="z">Z value to convert</param>
		/// <param name="x0">X0 value</param>
		/// <param name="y0">Y0 value</param>
		/// <param name="z0">Z0 value</param>
		/// <param name="ellipsoid">Parameters of the ellipsoid</param>
		/// <param name="l">Calculated l value returned</param>
		/// <param name="b">Calculated b value returned</param>
		/// <param name="h">Calculated h value returned</param>
		private static void GeocentricToGeographic(double x, double y, double z, double x0, double y0, double z0, Ellipsoid ellipsoid, ref double l, ref double b, ref double h)
		{
			double x_ = x - x0;
			double y_ = y - y0;
			double z_ = z - z0;
			// Starting with b_new = 1 and hold = 0 makes the first denominator 1 − e2, so the
			// first latitude is atan(z/(p(1−e2))). After that, b_new holds N and the term becomes
			// N·e2/(N+h).
			double bold = 0, b_new = 1, hold = 0;
			const double prec = 0.00000000001;
			const double prec_h = 0.00001;
			const int itermax = 100000;
			double N;

			for (int iter = 0; iter < itermax; iter++)
			{
				b = Math.Atan(z_ / Math.Sqrt(x_*x_ + y_*y_) / (1 - b_new * ellipsoid.e2 / (b_new + hold) ));
				N = ellipsoid.a / Math.Sqrt(1 - ellipsoid.e2 * (Math.Sin(b) * Math.Sin(b)));
				h = Math.Sqrt(x_*x_ + y_*y_)/Math.Cos(b) - N;
				// The loop stops once the height changes by less than 0.01 mm and the latitude by
				// less than 1e-11 rad, about 0.06 mm on the ground. After 100000 passes the last
				// values stand.
				if (Math.Abs(h - hold) < prec_h && Math.Abs(b - bold) < prec)
				{
					break;
				}
				else
				{
					hold = h;
					bold = b;
					b_new = N;
				}
			}
			// Longitude comes straight from Atan2, in radians within −π..π, independent of the
			// iteration.
			l = Math.Atan2(y_,x_);
		}

		/// <summary>
		/// Converts geocentric coordinates into CTRS coordinates with respect to a Transformation
		/// </summary>
		/// <param name="x">X value to convert</param>
		/// <param name="y">Y value to convert</param>
		/// <param name="z">Z value to convert</param>
		/// <param name="transform">Parameters of the transformation</param>
		private static void GeocentricToCtrs(ref double x, ref double y, ref double z, ref Transformation transform)
		{
			// Seven-parameter similarity about the fundamental point. The point is reduced to the
			// fundamental point, scaled by 1 + scaleCorr ppm, rotated by angles given in cc, and
			// then the shift and the point are added back. Example: scaleCorr 2 on a 100 km vector
			// adds 0.2 m.
			double[] vectFrom = new double[3];

			vectFrom[0] = x - transform.fundamentalPoint.x;
			vectFrom[1] = y - transform.fundamentalPoint.y;
			vectFrom[2] = z - transform.fundamentalPoint.z;

			// skale
			vectFrom[0] *= 1 + transform.scaleCorr * 0.000001;
			vectFrom[1] *= 1 + transform.scaleCorr * 0.000001;
			vectFrom[2] *= 1 + transform.scaleCorr * 0.000001;

			double[] vect = RotateVector(transform.rotation.x / rhocc, 
				transform.rotation.y / rhocc, 
				transform.rotation.z / rhocc, vectFrom, false);

			//shift
			x = vect[0] + transform.shift.x + transform.fundamentalPoint.x;
			y = vect[1] + transform.shift.y + transform.fundamentalPoint.y;
			z = vect[2] + transform.shift.z + transform.fundamentalPoint.z;
		}

		/// <summary>
		/// Converts CTRS coordinates into geocentric coordinates with respect to a Transformation
		/// </summary>
		/// <param name="x">X value to convert</param>
		/// <param name="y">Y value to convert</param>
		/// <param name="z">Z value to convert</param>
		/// <param name="transform">Parameters of the transformation</param>
		private static void CtrsToGeocentric(ref double x, ref double y, ref double z, ref Transformation transform)
		{
			// Inverse of GeocentricToCtrs, so the steps run in the opposite order: the shift comes
			// off first, then the transposed rotation, then the scale is divided out. Any other
			// order breaks the round trip.
			double[] vectFrom = new double[3];

			vectFrom[0] = x - transform.fundamentalPoint.x;
			vectFrom[1] = y - transform.fundamentalPoint.y;
			vectFrom[2] = z - transform.fundamentalPoint.z;

			//shift
			vectFrom[0] -= transform.shift.x;
			vectFrom[1] -= transform.shift.y;
			vectFrom[2] -= transform.shift.z;

			double[] vect = RotateVector(transform.rotation.x / rhocc, 
				transform.rotation.y / rhocc,
				transform.rotation.z / rhocc, vectFrom, true);


			// skale
			vect[0] /= 1 + transform.scaleCorr * 0.000001;
			vect[1] /= 1 + transform.scaleCorr * 0.000001;
			vect[2] /= 1 + transform.scaleCorr * 0.000001;

			x = vect[0] + transform.fundamentalPoint.x;
			y = vect[1] + transform.fundamentalPoint.y;
			z = vect[2] + transform.fundamentalPoint.z;

		}

		/// <summary>
		/// Rotates a vector given its rotation parameters
		/// </summary>
		/// <param name="omega">Omega parameter</param>
		/// <param name="phi">Phi parameter</param>
		/// <param name="kappa">Kappa parameter</param>
		/// <param name="vect">The vector</param>
		/// <param name="reverse">If set to true, reverse the calculation</param>
		/// <returns>Rotated vector</returns>
		private static double[] RotateVector(double omega, double phi, double kappa, double[] vect, bool reverse)
		{
			double ll, mm, nn;
			double l, m, n;
			double o, p, q;

			// The reverse branch swaps rows and columns, so it applies the transpose of the
			// forward matrix. For a rotation the transpose is the inverse, which lets
			// CtrsToGeocentric undo GeocentricToCtrs exactly.
			if (! reverse)
            {
                ll = System.Math.Cos(phi) * System.Math.Cos(kappa);
                mm = -System.Math.Cos(omega) * System.Math.Sin(kappa) + System.Math.Sin(omega) * System.Math.Sin(phi) * System.Math.Cos(kappa);
                nn = System.Math.Sin(omega) * System.Math.Sin(kappa) + System.Math.Cos(omega) * System.Math.Sin(phi) * System.Math.Cos(kappa);
                l = System.Math.Cos(phi) * System.Math.Sin(kappa);
                m = System.Math.Cos(omega) * System.Math.Cos(kappa) + System.Math.Sin(omega) * System.Math.Sin(phi) * System.Math.Sin(kappa);
                n = -System.Math.Sin(omega) * System.Math.Cos(kappa) + System.Math.Cos(omega) * System.Math.Sin(phi) * System.Math.Sin(kappa);
                o = -System.Math.Sin(phi);
                p = System.Math.Sin(omega) * System.Math.Cos(phi);
                q = System.Math.Cos(omega) * System.Math.Cos(phi);
            }
			else
            {
                ll = System.Math.Cos(phi) * System.Math.Cos(kappa);
                l = -System.Math.Cos(omega) * System.Math.Sin(kappa) + System.Math.Sin(omega) * System.Math.Sin(phi) * System.Math.Cos(kappa);
                o = System.Math.Sin(omega) * System.Math.Sin(kappa) + System.Math.Cos(omega) * System.Math.Sin(phi) * System.Math.Cos(kappa);
                mm = System.Math.Cos(phi) * System.Math.Sin(kappa);
                m = System.Math.Cos(omega) * System.Math.Cos(kappa) + System.Math.Sin(omega) * System.Math.Sin(phi) * System.Math.Sin(kappa);
                p = -System.Math.Sin(omega) * System.Math.Cos(kappa) + System.Math.Cos(omega) * System.Math.Sin(phi) * System.Math.Sin(kappa);
                nn = -System.Math.Sin(phi);
                n = System.Math.Sin(omega) * System.Math.Cos(phi);
                q = System.Math.Cos(omega) * System.Math.Cos(phi);
            }

			double[] V = new double[3];

			V[0] = vect[0] * ll + vect[1] * mm + vect[2] * nn;
			V[1] = vect[0] * l  + vect[1] * m  + vect[2] * n;
			V[2] = vect[0] * o  + vect[1] * p  + vect[2] * q;

			return V;
		}
		/// <summary>
		/// Used only to read CTRS positions for the deflection steps; the CTRS Helmert conversions
		/// themselves take no ellipsoid.
		/// </summary>
		private static Ellipsoid ellipsoidCtrs = new Ellipsoid("CTRS", 6378137, 6356752.2982);
		private static Transformation ntv2Transform = null;

		//************** DEVIATION OF NORMAL ********************
		/**
		 * Convert vertical deviation from a LOCAL GEODETIC REFERENCE(LocG) to CTRS
		 *
		 * @param eta
		 * @param xi
		 * @param eta0
		 * @param xi0
		 * @param lambdaLoc
		 * @param phiLoc
		 * @param lambdaCtrs
		 * @param phiCtrs
		 * @param rx
		 * @param ry
		 * @param rz
		 */
		private static void vertDeflLocToCtrs(ref object eta, ref object xi, ref object eta0, ref object xi0, double lambdaLoc, double phiLoc, double lambdaCtrs, double phiCtrs, 
			double rx, double ry, double rz) 
		{
			if (eta != null && xi != null)
			{
				try
				{
					double eta_ = Convert.ToDouble(eta)/rhocc;
					double xi_ = Convert.ToDouble(xi)/rhocc;

					// The value computed from the input eta is stored back in eta, and the one
					// from xi in xi.
					double xi_ctrs = (lambdaLoc - lambdaCtrs + eta_/Math.Cos(phiLoc) + Math.Sin(phiLoc)/Math.Cos(phiLoc)*(Math.Cos(lambdaLoc)*(rx/rhocc) + Math.Sin(lambdaLoc)*(ry/rhocc)) - rz/rhocc)*Math.Cos(phiCtrs);
					double eta_ctrs = xi_ + phiLoc - phiCtrs - Math.Sin(lambdaLoc)*(rx/rhocc) + Math.Cos(lambdaLoc)*(ry/rhocc);
					eta = xi_ctrs*rhocc;
					xi = eta_ctrs*rhocc;
				}
				catch (Exception) 
				{
					// nothing
				} 
			}

			// eta0 and xi0 go through the same formulas at the same positions, independently of
			// the first pair.
			if (eta0 != null && xi0 != null)
			{
				try 	
				{
					double eta0_ = Convert.ToDouble(eta0)/rhocc;
					double xi0_ = Convert.ToDouble(xi0)/rhocc;
					double xi0_ctrs = (lambdaLoc - lambdaCtrs + eta0_/Math.Cos(phiLoc) + Math.Sin(phiLoc)/Math.Cos(phiLoc)*
						(Math.Cos(lambdaLoc)*(rx/rhocc) + Math.Sin(lambdaLoc)*(ry/rhocc)) -rz/rhocc)*Math.Cos(phiCtrs);
					double eta0_ctrs = xi0_ + phiLoc - phiCtrs - Math.Sin(lambdaLoc)*(rx/rhocc) + Math.Cos(lambdaLoc)*(ry/rhocc);
					eta0 = xi0_ctrs*rhocc;
					xi0 = eta0_ctrs*rhocc;
				}
				catch (Exception) 
				{
					// nothing
				} 
			}
		}

		/**
		 * Convert vertical deviation from CTRS to LOCAL GEODETIC REFERENCE
		 * 
		 * @param eta
		 * @param xi
		 * @param eta0
		 * @param xi0
		 * @param lambdaCtrs
		 * @param phiCtrs
		 * @param lambdaLoc
		 * @param phiLoc
		 * @param rx
		 * @param ry
		 * @param rz
		 */
		private static void vertDeflCtrsToLoc(ref object eta, ref object xi, ref object eta0, ref object xi0, double lambdaCtrs, double phiCtrs, double lambdaLoc, double phiLoc,
			double rx, double ry, double rz) 
		{
			// Inverse of vertDeflLocToCtrs, with the same cc units and the same rules for null and
			// unreadable values.
			if (eta != null && xi != null)
			{
				try 
				{
					double eta_ = Convert.ToDouble(eta)/rhocc;
					double xi_ = Convert.ToDouble(xi)/rhocc;
					double xi_loc = ( lambdaCtrs - lambdaLoc + eta_/Math.Cos(phiCtrs))*Math.Cos(phiLoc)-Math.Sin(phiLoc)*
						(Math.Cos(lambdaLoc)*(rx/rhocc) + Math.Sin(lambdaLoc)*(ry/rhocc)) + Math.Cos(phiLoc)*(rz/rhocc);
					double eta_loc = phiCtrs - phiLoc + xi_ + Math.Sin(lambdaLoc)*(rx/rhocc) - Math.Cos(lambdaLoc)*(ry/rhocc);
					eta = xi_loc*rhocc;
					xi = eta_loc*rhocc;
				}
				catch (Exception) 
				{
					// nothing
				} 
			}

			if (eta0 != null && xi0 != null)
			{
				try 
				{
					double eta0_ = Convert.ToDouble(eta0)/rhocc;
					double xi0_ = Convert.ToDouble(xi0)/rhocc;
					double xi0_loc = (lambdaCtrs - lambdaLoc + eta0_/Math.Cos(phiCtrs))*Math.Cos(phiLoc) - 
						Math.Sin(phiLoc)*(Math.Cos(lambdaLoc)*(rx/rhocc) + Math.Sin(lambdaLoc)*(ry/rhocc)) + 
						Math.Cos(phiLoc)*(rz/rhocc);

					double eta0_loc = phiCtrs - phiLoc + xi0_ + Math.Sin(lambdaLoc)*(rx/rhocc) - Math.Cos(lambdaLoc)*(ry/rhocc);
					eta0 = xi0_loc*rhocc;
					xi0 = eta0_loc*rhocc;
				}
				catch (Exception) 
				{
					// nothing
				} 
			}
		}
	}
}
