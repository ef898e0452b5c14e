using System;

namespace dortavel.geodesy.gpsref
{
	/// <summary>
	/// Class providing transformations between geocentric, geographic and Swiss projected coordinates.
	/// </summary>
	public class CGlobalTransformation
	{
		/// <summary>
		/// One lock serialises all conversions and guards the one-time projection constants below.
		/// </summary>
		private static object _threadLock = new object();
		private static bool swissProjInitDone = false;
		private static double E;
		private static double R;
		private static double alpha;
		private static double b0;
		private static double K;
		private const double DELTAX = 674.374;
		private const double DELTAY = 15.056;
		private const double DELTAZ = 405.346;
		private const double BIGSEMIAXE_BESSEL = 6377397.155;
		private const double SMALLSEMIAXE_BESSEL = 6356078.962822;
		private const double E2_BESSEL = 0.006674372230614;
		private const double BIGSEMIAXE_WGS84 = 6378137.000;
		private const double SMALLSEMIAXE_WGS84 = 6356752.314245;
		private const double BIGSEMIAXE_GRS80 = 6378137.000;
		private const double SMALLSEMIAXE_GRS80 = 6356752.31414;
		private const double EASTFALSINGLV95 = 2600000.0;
		private const double NORTHFALSINGLV95 = 1200000.0;
		private const double EASTFALSINGLV03 = 600000.0;
		private const double NORTHFALSINGLV03 = 200000.0;
		private const double B0 = 169028.66;
		private const double L0 = 26782.5;

		/// <summary>Default constructor</summary>
		public CGlobalTransformation() {}

		/// <summary>Transforms CHTRF to 1903+ geocentric cartesian coordinates and vice versa</summary>
		/// <param name="X">X in geocentric coordinates</param>
		/// <param name="Y">Y in geocentric coordinates</param>
		/// <param name="Z">Z in geocentric coordinates</param>
		internal static void ChtrfTo1903Plus(ref double X, ref double Y, ref double Z)
		{
			// Pure translation between the frames; no rotation or scale is applied, so the two
			// methods are exact inverses.
			X = X - DELTAX;
			Y = Y - DELTAY;
			Z = Z - DELTAZ;
		}
		internal static void Plus1903ToChtrf(ref double X, ref double Y, ref double Z)
		{
			X = X + DELTAX;
			Y = Y + DELTAY;
			Z = Z + DELTAZ;
		}

		/// <summary>Calculates latitude, longitude and height out of X, Y, Z in geocentric coordinates</summary>
		/// <param name="X">X in geocentric coordinates</param>
		/// <param name="Y">Y in geocentric coordinates</param>
		/// <param name="Z">Z in geocentric coordinates</param>
		/// <param name="ellipsoid">string containing the name of the ellipsoide (WGS84 or BESSEL)</param>
		/// <param name="lat">Corresponding latitude on ellipsoid identified by "ellipsoid"</param>
		/// <param name="lon">Corresponding longitude on ellipsoid identified by "ellipsoid"</param>
		/// <param name="height">Corresponding ellipsoidal height on ellipsoid identified by "ellipsoid"</param>
		internal static void GeocentricToGeographic(double X, double Y, double Z, string ellipsoid, ref double lat, ref double lon, ref double height)
		{
			lock (_threadLock)
			{
				double A = 0;
				double B = 0;

				CheckEllipsoid(ellipsoid, ref A, ref B);
				double latp = Math.Atan(Z / Math.Sqrt(X * X + Y * Y));
				double e2 = (A * A - B * B) / (A * A);
				double latp_prec, S, h = 0;
				// Iterates latitude until it changes by under 1e-11 rad; the loop cap only stops
				// non-convergence.
				for (int i = 0; i < 100000; i++)
				{
					latp_prec = latp;

					S = A / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(latp), 2));
					h = (Math.Sqrt(X * X + Y * Y) / Math.Cos(latp)) - S;
					latp = Math.Atan((Z / Math.Sqrt(X * X + Y * Y)) / (1 - S * e2 / (S + h)));

					if (Math.Abs(latp - latp_prec) < 1E-11)
						break;
				}
				lat = latp;
				// Atan(Y/X) is only correct for X > 0; X = 0 yields infinity and then ±pi/2.
				lon = (Math.Atan((Y / X)));
				height = (h);
			}
		}

		/// <summary>Calculates X, Y, Z in geocentric coordinates out of latitude, longitude and height</summary>
		/// <param name="lat">Latitude on ellipsoid identified by "ellipsoid"</param>
		/// <param name="lon">Longitude on ellipsoid identified by "ellipsoid"</param>
		/// <param name="h">ellipsoidal height on ellipsoid identified by "ellipsoid"</param>
		/// <param name="ellipsoid">string containing the name of the ellipsoide (WGS84 or BESSEL)</param>
		///<param name="X">X in geocentric coordinates</param>
		///<param name="Y">Y in geocentric coordinates</param>
		///<param name="Z">Z in geocentric coordinates</param>
		internal static void GeographicToGeocentric(double lat, double lon, double h, string ellipsoid, ref double X, ref double Y, ref double Z)
		{
			lock (_threadLock)
			{
				double A = 0;
				double B = 0;

				// The returned flag is ignored; an unknown ellipsoid leaves A and B at 0, making
				// e2 NaN and all outputs NaN.
				CheckEllipsoid(ellipsoid, ref A, ref B);

				double e2 = (A * A - B * B) / (A * A);
				double N = A / Math.Sqrt(1 - e2 * Math.Pow(Math.Sin(lat), 2));

				X = (N + h) * Math.Cos(lat) * Math.Cos(lon);
				Y = (N + h) * Math.Cos(lat) * Math.Sin(lon);
				Z = (N * (1 - e2) + h) * Math.Sin(lat);
			}
		}

		/// <summary>Transforms spherical coordinates (latitude and longitude in radian) in the CH1903 reference system</summary>
		/// <param name="lat">Latitude on ellipsoid identified by "ellipsoid"</param>
		/// <param name="lon">Longitude on ellipsoid identified by "ellipsoid"</param>
		/// <param name="east">Resulting east value in LV95.</param>
		/// <param name="north">Resulting north value in LV95.</param>
		internal static void GeographicToSwissLV95(double lat, double lon, ref double east, ref double north)
		{
			lock (_threadLock)
			{
				// Projection constants depend only on the Bessel ellipsoid and the fixed origin
				// latitude, so they are computed once and shared by both directions.
				if (!swissProjInitDone)
				{
					double lati = 0.8194740686761219;

					E = Math.Sqrt(E2_BESSEL);
					R = BIGSEMIAXE_BESSEL * Math.Sqrt(1 - E2_BESSEL) / (1 - E2_BESSEL * Math.Pow(Math.Sin(lati), 2));
					alpha = Math.Sqrt(1 + Math.Pow(Math.Cos(lati), 4) * E2_BESSEL / (1 - E2_BESSEL));
					b0 = Math.Asin(Math.Sin(lati) / alpha);
					// 0.78539816339744827 is pi/4; the same constant K must be used by the inverse
					// for the two transforms to round-trip.
					K = Math.Log(Math.Tan(0.78539816339744827 + b0 / 2)) -
						alpha * Math.Log(Math.Tan(0.78539816339744827 + lati / 2)) +
						Math.Log((1 + E * Math.Sin(lati)) / (1 - E * Math.Sin(lati))) * alpha * E / 2;
					swissProjInitDone = true;
				}

				double c = (alpha * Math.Log(Math.Tan(Math.PI / 4 + lat / 2))) - (alpha * E / 2)
					   * Math.Log((1 + E * Math.Sin(lat)) / (1 - E * Math.Sin(lat))) + K;
				double w = 2 * (Math.Atan(Math.Pow(Math.E, c)) - Math.PI / 4);
				// Longitude is taken relative to the projection origin's longitude, the same
				// constant used in the inverse.
				double d = alpha * (lon - 0.12984522414316146);

				double variableA = (Math.Atan(Math.Sin(d) / (Math.Sin(b0) * Math.Tan(w) + Math.Cos(b0) * Math.Cos(d))));
				double variableB = (Math.Asin(Math.Cos(b0) * Math.Sin(w) - Math.Sin(b0) * Math.Cos(w) * Math.Cos(d)));
				east = (R * variableA + EASTFALSINGLV95);
				// North is the Mercator-type ordinate of the oblique sphere, offset by the LV95
				// false northing.
				north = (R / 2 * Math.Log((1 + Math.Sin(variableB)) / (1 - Math.Sin(variableB))) + NORTHFALSINGLV95);
			}
		}

		/// <summary>Transforms CH1903 (East, North) coordinates to spherical coordinates (latitude and longitude in radian)</summary>
		/// <param name="east">East value in CH1903 reference system</param>
		///<param name="north">North value in CH1903 reference system</param>
		/// <param name="lat">Resulting latitude in radian.</param>
		/// <param name="lon">Resulting longitude in radian.</param>
		internal static void SwissLV95ToGeographic(double east, double north, ref double lat, ref double lon)
		{
			lock (_threadLock)
			{
				if (!swissProjInitDone)
				{
					double lati = 0.8194740686761219;

					E = Math.Sqrt(E2_BESSEL);
					R = BIGSEMIAXE_BESSEL * Math.Sqrt(1 - E2_BESSEL) / (1 - E2_BESSEL * Math.Pow(Math.Sin(lati), 2));
					alpha = Math.Sqrt(1 + Math.Pow(Math.Cos(lati), 4) * E2_BESSEL / (1 - E2_BESSEL));
					b0 = Math.Asin(Math.Sin(lati) / alpha);
					K = Math.Log(Math.Tan(0.78539816339744827 + b0 / 2)) - alpha * Math.Log(Math.Tan(0.78539816339744827 + lati / 2)) +
						Math.Log((1 + E * Math.Sin(lati)) / (1 - E * Math.Sin(lati))) * alpha * E / 2;
					swissProjInitDone = true;
				}

				double ri = east - EASTFALSINGLV95;
				double rj = north - NORTHFALSINGLV95;

				double rlat;
				double rlon;
				double rlatl = ri / R;
				double c = 2 * (Math.Atan(Math.Pow(Math.E, rj / R)) - Math.PI / 4);
				double rc = Math.Asin(Math.Cos(b0) * Math.Sin(c) + Math.Sin(b0) * Math.Cos(c) * Math.Cos(rlatl));
				double rw = Math.Atan(Math.Sin(rlatl) / (Math.Cos(b0) * Math.Cos(rlatl) - Math.Sin(b0) * Math.Tan(c)));
				rlon = 0.12984522414316146 + rw / alpha;

				double r;
				double rd = rc;
				// Fixed-point iteration from spherical to ellipsoidal latitude, stopping once the
				// change falls under 1e-13 rad.
				for (int I = 0; I < 100000; I++)
				{
					r = rd;
					double ra = (Math.Log(Math.Tan(Math.PI / 4 + rc / 2)) - K) / alpha +
							   E * Math.Log(Math.Tan(Math.PI / 4 + Math.Asin(E * Math.Sin(rd)) / 2));
					rd = 2 * Math.Atan(Math.Pow(Math.E, ra)) - Math.PI / 2;

					if (Math.Abs(rd - r) < 1E-13)
						break;
				}
				rlat = rd;
				lat = (rlat);
				lon = (rlon);
			}
		}

		/// <summary>Gets Ellispoid properties</summary>
		/// <param name="ellipsoid">Contains the name of the ellipsoide</param>
		/// <param name="a">Big axis of the ellipsoide</param>
		/// <param name="b">small axis of the ellipsoide</param>
		/// <returns>true if the ellipsoid is known, otherwise false</returns>
		private static bool CheckEllipsoid(string ellipsoid, ref double a, ref double b)
		{
			bool CheckEllipsoid;
			// Matching ignores case; a null name throws.
			switch (ellipsoid.ToLower())
			{
				case "bessel":
					{
						a = BIGSEMIAXE_BESSEL;
						b = SMALLSEMIAXE_BESSEL;
						CheckEllipsoid = true;
						break;
					}
				case "wgs84":
					{
						a = BIGSEMIAXE_WGS84;
						b = SMALLSEMIAXE_WGS84;
						CheckEllipsoid = true;
						break;
					}
				case "grs80":
					{
						a = BIGSEMIAXE_GRS80;
						b = SMALLSEMIAXE_GRS80;
						CheckEllipsoid = true;
						break;
					}
				default:
					{
						return false;
					}
			}
			return CheckEllipsoid;
		}
	}
}
