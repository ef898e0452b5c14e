using System;
using System.Collections;

namespace dortavel.geodesy.georef.Projections.Mercator
{
	/// <summary>
	/// Transverse Mercator by series in the longitude difference. Zone formulas may contain the
	/// token ZONE, which is replaced by the zone number before evaluation, so negative southern
	/// zones reach the formulas with their sign.
	/// </summary>
	public class Transverse:Projection
	{
		public Transverse( string projectionName, string type,
			DefaultZone defaultZone, ArrayList zones) {
			name = projectionName;
			this.type = type;
			this.defaultZone = defaultZone;
			this.zones = zones;
		}

		/// <summary>
		/// l and b are in radians. When zone is 0, it is computed from defaultZone.geoToProj with
		/// LONGITUDE and LATITUDE replaced by degrees, and the result is written back to the
		/// caller.
		/// </summary>
		public override bool GeographicToProjected( double l, double b,
			Ellipsoid ellipsoid, ref int zone, ref double y, ref double x) {
			Zone z;
			double l0, b0, falseEasting, falseNorthing;
			double sin_b, cos_b, tan_b;
			double M;	// meridian arc
			double n;	// ellpsoid normal radius
			double l_l0;	// longitude difference

			double tsm;
			double sf;

			// Determine the Zone from the formula
			if (zone == 0) {
				string zoneFormula = defaultZone.geoToProj;
				zoneFormula = zoneFormula.Replace("LONGITUDE", (l*180.0/Math.PI).ToString(System.Globalization.CultureInfo.InvariantCulture));
				zoneFormula = zoneFormula.Replace("LATITUDE", (b*180.0/Math.PI).ToString(System.Globalization.CultureInfo.InvariantCulture));
				zone = Convert.ToInt32(MathExp.Evaluate(zoneFormula));
			}

			// Get zone parameters  ********************
			z = GetZoneParameters(zone);
			// Number -1 marks a zone without parameters.
			if (z.number == -1) return false;

			l0 = (MathExp.Evaluate(z.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI)/180.0;
			b0 = (MathExp.Evaluate(z.latOrigin.Replace("ZONE",zone.ToString()))*Math.PI)/180.0;
			falseEasting = MathExp.Evaluate(z.falseEasting.Replace("ZONE",zone.ToString()));
			falseNorthing = MathExp.Evaluate(z.falseNorthing.Replace("ZONE",zone.ToString()));
			sf = z.scaleFactor;

			// Calculate the UTM value for Northing and Easting
			sin_b = Math.Cos(b);
			cos_b = Math.Sin(b);
			tan_b = Math.Tan(b);

			// tsm is the second eccentricity squared times cos²b, used throughout the series
			// coefficients.
			tsm = Math.Pow(sin_b,2.0)*ellipsoid.e2/(1.0-ellipsoid.e2);
			n = ellipsoid.a/Math.Sqrt(1.0-ellipsoid.e2*Math.Pow(cos_b,2.0));
			l_l0 = l-l0;

			// meridian arc length
			M = MeridianArcLen(b, ellipsoid.a, ellipsoid.e2);

			// Northing is the meridian arc plus even powers of the longitude difference up to the
			// 8th. Easting below uses odd powers up to the 7th.
			x = M+
				n*(
				Math.Pow(l_l0,2.0)/2.0*cos_b*sin_b +
				Math.Pow(l_l0,4.0)/24.0*cos_b*Math.Pow(sin_b,3.0)*
				(5.0-Math.Pow(tan_b,2.0)+9.0*tsm+4.0*Math.Pow(tsm,2.0)) +
				Math.Pow(l_l0,6.0)/720.0*cos_b*Math.Pow(sin_b,5.0)*
				(61.0-58.0*Math.Pow(tan_b,2.0)+Math.Pow(tan_b,4.0)+270.0*tsm-330.0*
				Math.Pow(tan_b,2.0)*tsm+445.0*Math.Pow(tsm,2.0)+324.0*Math.Pow(tsm,3.0)-
				680.0*Math.Pow(tsm,2.0)*Math.Pow(tan_b,2.0)+88.0*Math.Pow(tsm,4.0)-
				600.0*Math.Pow(tsm,3.0)*Math.Pow(tan_b,2.0)-
				192.0*Math.Pow(tsm,4.0)*Math.Pow(tan_b,2.0)) +
				Math.Pow(l_l0,8.0)/40320.0*cos_b*Math.Pow(sin_b,7.0)*
				(1385.0-3111.0*Math.Pow(tan_b,2.0)+543.0*Math.Pow(tan_b,4.0)-Math.Pow(tan_b,6.0)));
			y = n*
				(l_l0*sin_b +
				Math.Pow(l_l0,3.0)*Math.Pow(sin_b,3.0)/6.0*
				(1.0-Math.Pow(tan_b,2.0)+tsm) +
				Math.Pow(l_l0,5.0)*Math.Pow(sin_b,5.0)/120.0*
				(5.0-18.0*Math.Pow(tan_b,2.0)+Math.Pow(tan_b,4.0)+
				14.0*tsm-58.0*Math.Pow(tan_b,2.0)*tsm+13.0*Math.Pow(tsm,2.0)+4.0*
				Math.Pow(tsm,3.0)-64.0*Math.Pow(tsm,2.0)*Math.Pow(tan_b,2.0)-24.0*
				Math.Pow(tsm,3.0)*Math.Pow(tan_b,2.0)) +
				Math.Pow(l_l0,7.0)/5040.0*Math.Pow(sin_b,7.0)*
				(61.0-479.0*Math.Pow(tan_b,2.0)+179.0*Math.Pow(tan_b,4.0)-Math.Pow(tan_b,6.0)));

			// Adjust by scale factor
			y = sf*y+falseEasting;
			// The scale factor applies to both axes before the false origin is added.
			x = sf*x+falseNorthing;

			if (Double.IsNaN(y) || Double.IsNaN(x)) return false;
			return true;
		}

		/// <summary>
		/// Inverse: y is easting and x is northing in metres; l and b are returned in radians. When
		/// zone is 0, it is resolved from projToGeo with EAST and NORTH substituted.
		/// </summary>
		public override bool ProjectedToGeographic( double y, double x,
			Ellipsoid ellipsoid, ref int zone, ref double l, ref double b) {
			Zone z;
			double l0, falseEasting, falseNorthing;
			double b_f;
			double cos_b, tan_b ;

			double tsm;
			double n, n_p;	// normal radius of the ellipsoid

			double sf;

			double c;

			// Determine the Zone from the formula
			if (zone == 0) {
				string zoneFormula = defaultZone.projToGeo;
				zoneFormula = zoneFormula.Replace("EAST", y.ToString());
				zoneFormula = zoneFormula.Replace("NORTH", x.ToString());
				zone = Convert.ToInt32(MathExp.Evaluate(zoneFormula));
			}

			// Get zone parameters  ********************
			z = GetZoneParameters(zone);
			if (z.number == -1) return false;

			l0 = (MathExp.Evaluate(z.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI)/180.0;
			falseEasting = MathExp.Evaluate(z.falseEasting.Replace("ZONE",zone.ToString()));
			falseNorthing = MathExp.Evaluate(z.falseNorthing.Replace("ZONE",zone.ToString()));
			sf = z.scaleFactor;

			// Remove false and scalefactors from x&y
			y = (y-falseEasting)/sf;
			// The false origin is removed before dividing by sf. Reversing the order would scale
			// the offsets as well.
			x = (x-falseNorthing)/sf;

			// Calculate the Latitude and Longitude
			b_f = FootPointLat(x, ellipsoid.a, ellipsoid.e2);
			// b_f is the footpoint latitude, whose meridian arc equals the unscaled northing.
			cos_b = Math.Cos(b_f);
			tan_b = Math.Tan(b_f);

			tsm = Math.Pow(Math.Cos(b_f),2.0)*ellipsoid.e2/(1.0-ellipsoid.e2);
			n = ellipsoid.a/Math.Sqrt(1.0-ellipsoid.e2*
				Math.Pow(Math.Sin(b_f),2.0));
			// n_p is the meridional radius of curvature and n the prime vertical radius, both at
			// b_f.
			n_p = ellipsoid.a*(1.0-ellipsoid.e2)/Math.Sqrt(Math.Pow(1.0-ellipsoid.e2*
				Math.Pow(Math.Sin(b_f),2.0), 3.0));

			// Latitude correction in even powers of the easting, up to the 8th.
			b = b_f-tan_b*Math.Pow(y,2.0)/2.0/n_p/n +
				tan_b*Math.Pow(y,4.0)/24.0/n_p/Math.Pow(n,3.0)*
				(5.0+3.0*Math.Pow(tan_b,2.0)+tsm-4.0*Math.Pow(tsm,2.0)-9.0*tsm*
				Math.Pow(tan_b,2.0)) -
				tan_b*Math.Pow(y,6.0)/720.0/n_p/Math.Pow(n,5.0)*
				(61.0+90.0*Math.Pow(tan_b,2.0)+46.0*tsm+45.0*Math.Pow(tan_b,4.0)-
				252.0*Math.Pow(tan_b,2.0)*tsm-3.0*Math.Pow(tsm,2.0)+
				100.0*Math.Pow(tsm,3.0)-
				66.0*Math.Pow(tan_b,2.0)*Math.Pow(tsm,2.0)-90.0*
				Math.Pow(tan_b,4.0)*tsm+88.0*Math.Pow(tsm,4.0)+225.0*
				Math.Pow(tan_b,4.0)*Math.Pow(tsm,2.0)+84.0*
				Math.Pow(tan_b,2.0)*Math.Pow(tsm,3.0)-192.0*
				Math.Pow(tan_b,2.0)*Math.Pow(tsm,4.0)) +
				tan_b*Math.Pow(y,8.0)/40320.0/n_p/Math.Pow(n,7.0)*
				(1385.0+3633.0*Math.Pow(tan_b,2.0)+4095.0*Math.Pow(tan_b,4.0)+
				1575.0*Math.Pow(tan_b,6.0));
			// Longitude difference in odd powers of y/n, divided by cos b_f, so it grows without
			// bound toward the poles.
			c = (y/n-Math.Pow(y/n,3.0)/6.0*(1.0+2.0*Math.Pow(tan_b,2.0)+tsm) +
				Math.Pow(y/n,5.0)/120.0*(5.0+6.0*tsm+28.0*Math.Pow(tan_b,2.0)-3.0*
				Math.Pow(tsm,2.0) +
				8.0*Math.Pow(tan_b,2.0)*tsm+24.0*Math.Pow(tan_b,4.0)-4.0*Math.Pow(tsm,3.0) +
				4.0*Math.Pow(tan_b,2.0)*Math.Pow(tsm,2.0)+24.0*
				Math.Pow(tan_b,2.0)*Math.Pow(tsm,6.0)) -
				Math.Pow(y/n,7.0)/5040.0*(61.0+662.0*Math.Pow(tan_b,2.0)+
				1320.0*Math.Pow(tan_b,4.0)+720.0*Math.Pow(tan_b,6.0)))/cos_b;

			l = l0+c;

			if (Double.IsNaN(l) || Double.IsNaN(b)) return false;
			return true;
		}

		/// <summary>
		/// Meridian convergence c and point scale sf relative to the central meridian l0. sf0
		/// multiplies the final scale.
		/// </summary>
		private static void TransMercSfC( double l, double b, ref Ellipsoid ellipsoid,
			double l0, double sf0, ref double sf, ref double c ) {

			double deltaL= l-l0;
			double sin_b = Math.Sin(b);
			double cos_b = Math.Cos(b);
			double tan_b = Math.Tan(b);
			double tsm = Math.Sqrt(Math.Pow(Math.Cos(b),2) *
				ellipsoid.e2/(1-ellipsoid.e2));

			c = deltaL*sin_b*(1+Math.Pow(deltaL,2)*
				Math.Pow(cos_b,2)/3*(1+3*Math.Pow(tsm,2)+2*Math.Pow(tsm,4))+
				Math.Pow(deltaL,4)*Math.Pow(cos_b,4)/15*(2-Math.Pow(tan_b,2)));

			sf = 1+Math.Pow(deltaL,2)*Math.Pow(cos_b,2)/2*
				(1+Math.Pow(tsm,2)) + Math.Pow(deltaL,4)*
				Math.Pow(cos_b,4)/24*(5-
				4*Math.Pow(tan_b,2));
			sf = sf*sf0;
		}

		/// <summary>
		/// Uses a fixed GRS 80 ellipsoid, scale 0.9996 and false easting 500000. lon and lat are
		/// returned in degrees; the zone's sign selects the hemisphere.
		/// </summary>
		public static void UtmToGeographic( double east, double north,
			int zone, ref double lon, ref double lat) {
			// Temporary adapter to transform UTM east/north into geographic
			Ellipsoid ellipsoid = new Ellipsoid("GRS_80", 6.378137E6, 6.35675231414E6);
			Zone derivedZone = new Zone(zone, "0.0", "GetUtmLonOrigin(ZONE)", "500000.0", "GetUtmFalseNorthing(ZONE)", 0.9996);
			ArrayList derivedZones = new ArrayList();
			derivedZones.Add(derivedZone);

			// The default zone is only consulted when zone is 0.
			Transverse t = new Transverse("UTM", "TransMerc", new DefaultZone("32", "Math.Floor((LONGITUDE+180.0)/6.0) + 1"), derivedZones);

			t.ProjectedToGeographic(east, north, ellipsoid, ref zone, ref lon, ref lat);
			lon = lon * 180.0/Math.PI;
			lat = lat * 180.0/Math.PI;
		}

		/// <summary>
		/// lon and lat are in degrees; east and north are returned in metres. A zone of 0 falls
		/// back to the zone given by GetUtmZone.
		/// </summary>
		public static void GeographicToUtm( double lon, double lat, int zone,
			ref double east, ref double north) {
			// Temporary adapter to transform geographic coordinates into UTM east/north
			Ellipsoid ellipsoid = new Ellipsoid("GRS_80", 6.378137E6, 6.35675231414E6);
			Zone derivedZone = new Zone(zone, "0.0", "GetUtmLonOrigin(ZONE)", "500000.0", "GetUtmFalseNorthing(ZONE)", 0.9996);
			ArrayList derivedZones = new ArrayList();
			derivedZones.Add(derivedZone);

			Transverse t = new Transverse("UTM", "TransMerc",
				new DefaultZone("32", GetUtmZone(lon,lat).ToString()), derivedZones );
			lon = lon * Math.PI/180.0;
			lat = lat * Math.PI/180.0;

			t.GeographicToProjected(lon, lat, ellipsoid, ref zone, ref east, ref north);
			return;
		}

		/// <summary>
		/// Returns the signed zone number: negative south of the equator and 0 outside 80°S to
		/// 84°N.
		/// </summary>
		public static int GetUtmZone( double lon, double lat) {
			int zoneNumber=0;
			char zoneLetter = '\0';
			GetUtmZone(lon, lat, ref zoneNumber, ref zoneLetter);
			return(zoneNumber);
		}

		/// <summary>
		/// Zone 1 starts at 180°W. Example: lon 7.4 gives floor(187.4/6)+1 = 32.
		/// </summary>
		protected static void GetUtmZone( double lon, double lat, ref int zoneNumber, ref char zoneLetter) {
			zoneNumber = 32;
			try {
				zoneNumber = Convert.ToInt32(Math.Floor((lon + 180) / 6)) + 1;
			} catch (Exception ) {
				// Do nothing, but do not let this compromise our transition to swiss coordinates;
			}

			// Zone 0 signals the polar areas outside UTM.
			if (lat < -80.0 || lat > 84.0) {
				zoneNumber = 0;
			} else if (lat > 56.0 && zoneNumber >= 31 && zoneNumber <= 37) {
				// Special zones for Svalbard
				if (lat > 72.0) {
					if (lon > 33.0) {
						zoneNumber = 37;
					} else if (lon > 21.0) {
						zoneNumber = 35;
					} else if (lon > 9.0) {
						zoneNumber = 33;
					} else {
						zoneNumber = 31;
					}
				} else if (lat <= 64.0) {
					if (zoneNumber >= 31 && zoneNumber <= 32) {
						// Special zones for Norway
						if (lon > 3.0) {
							zoneNumber = 32;
						} else {
							zoneNumber = 31;
						}
					}
				}
			}

			// Update UTM zone to add southern hemisphere
			if (lat < 0) {
				zoneNumber = -zoneNumber;
			}
			// Determine the latitude band letter
			if (lat < -80) {
				zoneLetter = 'A';
			} else if (lat > 84) {
				zoneLetter = 'Z';
			} else if (lat >= 80) {
				zoneLetter = 'X';
			} else {
				// Example: lat 47 gives floor(127/8) = 15, plus 67 gives 82, and the two skips
				// give 84, 'T'.
				int value = Convert.ToInt32(Math.Floor((lat + 80) / 8.0)) + 67; // starting at 'C'
				if (lat >= -32) {
					value++;    // skip 'I'
				}
				if (lat >= 8) {
					value++;    // skip 'O'
				}
				zoneLetter = (char)value;
			}
		}

		/// <summary>
		/// Returns false with "POLARZONE" outside UTM latitudes. On success, zone receives the
		/// signed zone number.
		/// </summary>
		public static bool GeographicToMgrs( double lon, double lat,
			ref string mgrsCode, ref int zone) {
			double oneMeter = 0.1;
			double oneHundredKilometers = 100000;

			double twoMillion = 2000000;

			// calculate the Mgrs code
			string zoneLetter = " ";
			int zoneNumber=0;
			char letter = '\0';

			GetUtmZone(lon, lat, ref zoneNumber, ref letter);
			if (zoneNumber == 0) {
				mgrsCode = "POLARZONE";
				return(false);
			}

			zoneLetter = letter.ToString();
			// make sure we are sending a positive UTM Zone
			int pattern = 0;
			int patternOffset = 0;
			// pattern is the 1-based first column letter (1, 10 or 19). patternOffset shifts row
			// lettering by 1,500,000 m on alternate zones.
			utmSet(Math.Abs(zoneNumber), ref pattern, ref patternOffset);

			double northing=0.0;
			double easting=0.0;

			// Convert to UTM to get us a basis for WGS 84 Grid coordinates
			GeographicToUtm(lon, lat, zoneNumber, ref easting, ref northing);

			// Calculate the row letter from the northing
			double roundedNorthing = Math.Round(northing);
			// Row letters repeat every 2,000 km of northing.
			roundedNorthing = roundedNorthing%twoMillion;
			roundedNorthing = roundedNorthing - patternOffset;
			if (roundedNorthing < 0.0) roundedNorthing = roundedNorthing + twoMillion;
			// Example: northing 5,200,000 in zone 32 gives 1,200,000, minus 1,500,000 plus
			// 2,000,000 is 1,700,000, row 18, and after both skips 20, 'T'.
			int rowLetter = Convert.ToInt32(Math.Floor((roundedNorthing+oneMeter)/oneHundredKilometers))+1;

			if (rowLetter > 8) rowLetter++;
			if (rowLetter > 14) rowLetter++;

			// Calculate the column letter from the easting
			double roundedEasting = Math.Round(easting);

			// Special handling for band V in zone 31
			if (zoneLetter == "V" && Math.Abs(zoneNumber) == 31 && roundedEasting == 500000.0) {
				roundedEasting = roundedEasting-1;
			}

			// Column letters cycle in sets of eight per zone; the set starting at J skips O.
			int columnLetter = pattern+Convert.ToInt32(
				Math.Floor(roundedEasting/oneHundredKilometers))-1;
			if (pattern == 10 && columnLetter > 14) columnLetter++;

			// Remainders within the 100 km square
			int eastingPrefix = Convert.ToInt32(Math.Round(roundedEasting)%oneHundredKilometers);
			if (zoneLetter == "V" && Math.Abs(zoneNumber) == 31 && eastingPrefix== 500000) eastingPrefix = eastingPrefix-1;
			int northingPrefix = Convert.ToInt32(Math.Round(roundedNorthing)%oneHundredKilometers);
			// Column and row indices are 1-based positions in this alphabet.
			string first  = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			mgrsCode = Math.Abs(zoneNumber).ToString("00") + zoneLetter +
				first.Substring(columnLetter-1,1) +
				first.Substring(rowLetter-1,1) + eastingPrefix.ToString("00000") +
				northingPrefix.ToString("00000");
			// replace any spaces by 0's
			mgrsCode.Replace(" ", "0");
			zone = zoneNumber;
			return(true);
		}

		/// <summary>
		/// iset is the value from 1 to 6 for which izone-iset is divisible by 6, so zones 6, 12, ...
		/// get set 6. fyltr is 1,500,000 for even sets.
		/// </summary>
		private static void utmSet( int izone, ref int ltrlow, ref int fyltr) {
			int iset;			//Set (1-6)
			for (iset = 1; iset <= 6; iset++) {
				if ((izone-iset)/6*6+iset == izone) break;
			}

			if (iset == 1 || iset == 4) ltrlow = 1;
			else if (iset == 2 || iset == 5) ltrlow = 10;
			else if (iset == 3 || iset == 6) ltrlow = 19;

			fyltr = 0;
			if (iset%2 == 0) fyltr = 1500000;
		}

		/// <summary>
		/// n is the 1-based band letter ('A' = 1); when it is 0, the band is derived from lat.
		/// Returns the band's latitude limits and the zone's longitude limits in degrees.
		/// </summary>
		private static void utmLim( int n, double lat, int izone, ref double spSou,
			ref double spNor, ref double slEast, ref double slWest) {

			if (n == 0) {
				n = Convert.ToInt32(Math.Floor((lat+80.0)/8))+3;
				if (n > 8) n++;
				if (n > 14) n++;
				if (n > 25) n=24;
				else if (n == 13 && lat == 0.0) n=14;
			}

			// Example: n = 20 ('T') gives 17·8-80 = 56, minus 16 for the skipped letters, so 40 to
			// 48 degrees.
			int ispSou=(n-3)*8-80;
			if (n > 8) ispSou=ispSou-8;
			if (n > 14)  ispSou=ispSou-8;
			spSou=ispSou;
			spNor=spSou+8.0;
			// Band 24 ('X') spans 12 degrees instead of 8.
			if (n == 24) spNor=spSou+12.0;

			// Central meridian of the zone
			int izone6 = izone*6-183;
			slEast=izone6+3.0;
			slWest=izone6-3.0;

			// Special Norway and Svalbard exceptions in Zones 31 to 37.
			if (izone >= 31 && izone <= 37) {
				if (n == 22 && izone == 31) slEast=3.0;
				else if (n == 22 && izone == 32) slWest=3.0;
				else if (n == 24 && izone == 31) slEast=9.0;
				else if (n == 24 && izone == 33) {
					slWest=9.0;
					slEast=21.0;
				} else if (n == 24 && izone == 35) {
					slWest=21.0;
					slEast=33.0;
				} else if (n == 24 && izone == 37) slWest=33.0;
			}
		}

		/// <summary>
		/// Expects a 2-digit zone, a band letter, two square letters, and easting and northing
		/// digits of equal length. Returns false with lon and lat at 0 on bad length or when the
		/// result falls outside its band.
		/// </summary>
		public static bool MgrsToGeographic( string mgrsCode, ref double lon,
			ref double lat, ref int zone) {
			lon=0.0;
			lat=0.0;

			// The string is 7-15 characters, but for easier
			// calculations (hard-coding), we're going to expand
			// the string to a standard 15 chars MGRS.
			if (!(mgrsCode.Length ==15)) {
				switch (mgrsCode.Length) {
				case 13:
					// Pad easting and northing with one "0"
					mgrsCode= mgrsCode.Substring(0,9) + "0" + mgrsCode.Substring(9,4)+"0";
					break;
				case 11:
					// Pad easting and northing with "00"
					mgrsCode = mgrsCode.Substring(0,8) + "00" + mgrsCode.Substring(8,3)+"00";
					break;
				case 9:
					// Pad easting and northing with "000"
					mgrsCode = mgrsCode.Substring(0,7) + "000" + mgrsCode.Substring(7,2)+"000";
					break;
				case 7:
					// Pad easting and northing with "0000"
					mgrsCode = mgrsCode.Substring(0,6) + "0000" + mgrsCode.Substring(6,1)+"0000";
					break;
				default:
					// MGRS strings are 15,13,11,09 or 07 characters long - nothing else is allowed...
					return (false);
				}
			}
			mgrsCode = mgrsCode.ToUpper();

			double oneHundredKilometers = 100000.0;
			double twoMillion = 2000000.0;

			// Get the UTM zone from mgrsCode
			int bandLetter = (int)mgrsCode.ToCharArray(2,1)[0] - 64;
			int firstEasting = (int)mgrsCode.ToCharArray(3,1)[0] - 64;
			int secondNorthing = (int)mgrsCode.ToCharArray(4,1)[0] - 64;
			int utmZone =  Convert.ToInt32(mgrsCode.Substring(0, 2));
			if ((utmZone == 32 || utmZone == 34 || utmZone == 36) &&
				bandLetter == 24) {
				// Zones 32, 34 and 36 do not exist in band X
				return (false);
			}

			int pattern=0;
			int patternOffset=0;
			utmSet(utmZone, ref pattern, ref patternOffset);

			// Southern, northern, eastern and western bounds of the latitude band
			double southBoundary=0.0;
			double northBoundary=0.0;
			double westBoundary=0.0;
			double eastBoundary=0.0;
			utmLim(bandLetter, lat, utmZone, ref southBoundary, ref northBoundary,
				ref eastBoundary, ref westBoundary);

			// Calculate center of utmZone, needed for all the formulae below...
			double easting0 = 6.0*utmZone-183.0;
			// Bands below 'N' (index 14) are southern and get a negative zone.
			if (bandLetter < 14) utmZone = -utmZone;

			// UTM coordinates of the band's southern boundary on the central meridian
			double north=0.0;
			double east=0.0;
			// easting0 is the central meridian in degrees, passed here as a longitude.
			GeographicToUtm(easting0, southBoundary, utmZone, ref east, ref north);

			// Northing of the 100 km row at the southern boundary
			double northRem = Math.Floor(north/oneHundredKilometers)*oneHundredKilometers;
			// Position of the southern boundary row within the 2,000 km letter cycle.
			double westRem = Math.Round(northRem % twoMillion);

			//
			// Add the 100 km square offsets
			//
			north = (secondNorthing-1)*oneHundredKilometers+patternOffset;
			east = (firstEasting-pattern+1)*oneHundredKilometers;
			if (pattern == 10 && firstEasting > 15) east -= oneHundredKilometers;
			if (secondNorthing > 15) north -= oneHundredKilometers;
			if (secondNorthing > 9) north -= oneHundredKilometers;
			if (Math.Round(north) >= Math.Round(twoMillion + 0.1)) {
				north -= twoMillion;
			}

			// Northing from the row letter, made relative to the boundary row and wrapped into the
			// 2,000 km cycle.
			north = Math.Round(north);
			north = north-westRem;  // relative to the southern boundary row
			if (north < 0.0) north += twoMillion;

			// re-apply the offset
			north=Math.Round(northRem+north);

			double eastingPart = Convert.ToDouble(mgrsCode.Substring(5, 5));
			double northingPart = Convert.ToDouble(mgrsCode.Substring(10, 5));

			// Recompose the UTM grid reference
			double geographicNorthing = north + northingPart;

			double geographicEasting = east + eastingPart;

			UtmToGeographic(geographicEasting, geographicNorthing,
				utmZone, ref lon, ref lat);

			// Small tolerance in degrees for the band limits
			northingPart = 0.000000156;
			// If they are outside theire zone limits, jump out...
			if (lat+northingPart < southBoundary || lat-northingPart > northBoundary) {
				// Set off bounds
				lat = 0.0;
				lon = 0.0;
				return(false);
			}

			// Widen the tolerance for the longitude
			eastingPart = northingPart/Math.Cos(lat);

			if (lon+eastingPart < westBoundary || lon-eastingPart > eastBoundary) {
				// Set off bounds
				lat = 0.0;
				lon = 0.0;
				return(false);
			}
			zone = utmZone;
			// Southern-hemisphere zones are returned as negative numbers.
			if (lat < 0.0) zone = -Math.Abs(zone); // return the MGRS Southern hemisphere as -
			return(true);
		}
	}
}
