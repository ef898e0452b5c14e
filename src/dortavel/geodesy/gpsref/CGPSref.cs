/*
 * Converts a point between ETRF93 or WGS84 (geocentric, or geographic in decimal degrees, packed
 * degree-minute-second, packed degree-minute or gon) and LV95 by chaining CGlobalTransformation
 * calls, and offers public bounding-box tests for several coordinate areas. ComputeGPSref does its
 * work under one static lock and picks a direction from the sign of the enum value. Going to LV95,
 * it converts angles to radians, builds geocentric coordinates on the input ellipsoid, applies
 * ChtrfTo1903Plus, returns to geographic on the bessel ellipsoid and projects to LV95. Going back,
 * it first checks the LV95 range and then runs the mirror chain, ending on grs80 or wgs84.
 */
using System;

namespace dortavel.geodesy.gpsref
{
    /// <summary>
    /// This is the main-class of the GPS reference transformation
    /// </summary>
    public class CGPSref
    {
        private const double MINY = 460000;
        private const double MINX = 42000;
        private const double MAXY = 868000;
        private const double MAXX = 322000;

        /// <summary>
        /// Shared by every ComputeGPSref call, so only one transformation runs at a time; the
        /// scratch variables and the CGlobalTransformation calls inside it are never interleaved.
        /// </summary>
        private static Object _threadLock = new Object();

        /// <summary>
        /// Switches which can be used in the computeGPSref function
        /// </summary>
        public enum ProjectionChange
        {
            /// <summary>
            /// Positive values select a conversion into LV95, and ComputeGPSref tests only the sign
            /// to pick the direction, so new members must keep that sign convention.
            /// </summary>
            ETRF93Geocentric_to_LV95 = 1,
            ETRF93GeographicDegMinSec_to_LV95 = 2,
            ETRF93GeographicDegMin_to_LV95 = 3,
            ETRF93GeographicDeg_to_LV95 = 4,
            ETRF93GeographicGon_to_LV95 = 5,
            /// <summary>
            /// Unlike the other forward members, this one writes only east and north and leaves the
            /// caller's height as it was passed in.
            /// </summary>
            ETRF93GeographicDeg_to_LV95_WithoutHeightChange = 40,

            /// <summary>
            /// WGS84 members mirror the ETRF93 ones; their geographic cases build geocentric
            /// coordinates on the wgs84 ellipsoid instead of grs80.
            /// </summary>
            WGS84Geocentric_to_LV95 = 11,
            WGS84GeographicDegMinSec_to_LV95 = 12,
            WGS84GeographicDegMin_to_LV95 = 13,
            WGS84GeographicDeg_to_LV95 = 14,
            WGS84GeographicGon_to_LV95 = 15,


            /// <summary>
            /// Negative values convert out of LV95; each is the negation of the matching forward
            /// member, e.g. -4 mirrors 4.
            /// </summary>
            LV95_to_ETRF93Geocentric = -1,
            LV95_to_ETRF93GeographicDegMinSec = -2,
            LV95_to_ETRF93GeographicDegMin = -3,
            LV95_to_ETRF93GeographicDeg = -4,
            LV95_to_ETRF93GeographicGon = -5,
            LV95_to_ETRF93GeographicDeg_WithoutHeightChange = -40,

            LV95_to_WGS84Geocentric = -11,
            LV95_to_WGS84GeographicDegMinSec = -12,
            LV95_to_WGS84GeographicDegMin = -13,
            LV95_to_WGS84GeographicDeg = -14,
            LV95_to_WGS84GeographicGon = -15
        };

        /* Default-Constructor */
        public CGPSref()
        {
        }

        /// <summary>
        ///  A method of transforming Coordinates from ETRS93 to LV95 Coordinates and in reverse.
        ///  The Height and the Coordinates will be changed within.
        /// </summary>
        /// <param name="east">Easting or Longtitude or X in ETRS93 or LV95 Coordinates</param>
        /// <param name="north">Northing or Latitude or Y in ETRS93 or LV95 Coordinates</param>
        /// <param name="height">Height or ellipsoid height of the given Coordinates in ETRS93 or LV95 Coordinates</param>
        /// <param name="transformation">The use transformation.</param>
        internal static void ComputeGPSref(ref double east, ref double north, ref double height, ProjectionChange transformation)
        {
            lock (_threadLock)
            {

                // Scratch values whose meaning changes per case. In the reverse branch E ends up
                // holding latitude and H longitude, despite their names, because
                // SwissLV95ToGeographic and the geographic calls take latitude first.
                double X = 0.0, Y = 0.0, Z = 0.0, E = 0.0, N = 0.0, H = 0.0;

                // Value 0 and other negative values not listed below fall into the reverse branch;
                // after the LV95 check no case matches and the coordinates come back unchanged.
                if (transformation > 0)
                {
                    // Packed sexagesimal input (D.MMSS or D.MM) is turned into decimal degrees
                    // first, so the DegMinSec and DegMin members can share the decimal-degree path.
                    if (transformation == ProjectionChange.ETRF93GeographicDegMinSec_to_LV95 || transformation == ProjectionChange.WGS84GeographicDegMinSec_to_LV95)
                    {
                        // Each call reads east or north by value and writes the decimal result
                        // back into the same variable, so the input is overwritten before the
                        // switch runs.
                        SexToDecAngle(east, "EL", ref east);
                        SexToDecAngle(north, "EL", ref north);
                    }
                    else if (transformation == ProjectionChange.ETRF93GeographicDegMin_to_LV95 || transformation == ProjectionChange.WGS84GeographicDegMin_to_LV95)
                    {
                        SexToDecAngle(east, "EM", ref east);
                        SexToDecAngle(north, "EM", ref north);
                    }

                    // A positive value with no case here leaves east, north and height exactly as
                    // the conversion above left them.
                    switch (transformation)
                    {
                        case ProjectionChange.ETRF93Geocentric_to_LV95:

                            // Geocentric input needs no ellipsoid step: the datum shift acts on X,
                            // Y, Z in place, and the result is read back as bessel geographic
                            // coordinates.
                            CGlobalTransformation.ChtrfTo1903Plus(ref east, ref north, ref height);
                            CGlobalTransformation.GeocentricToGeographic(east, north, height, "bessel", ref X, ref Y, ref Z);
                            CGlobalTransformation.GeographicToSwissLV95(X, Y, ref east, ref north);
                            // The output height is the ellipsoidal height on bessel, taken from
                            // the geographic step.
                            height = Z;
                            break;
                        // Runs the same calls as the ETRF93 geocentric case above, so both produce
                        // identical results for the same input.
                        case ProjectionChange.WGS84Geocentric_to_LV95:

                            CGlobalTransformation.ChtrfTo1903Plus(ref east, ref north, ref height);
                            CGlobalTransformation.GeocentricToGeographic(east, north, height, "bessel", ref X, ref Y, ref Z);
                            CGlobalTransformation.GeographicToSwissLV95(X, Y, ref east, ref north);
                            height = Z;
                            break;
                        // The DegMinSec and DegMin members share the decimal-degree path; their
                        // packed input was converted to decimal degrees above.
                        case ProjectionChange.ETRF93GeographicDegMinSec_to_LV95:
                        case ProjectionChange.ETRF93GeographicDegMin_to_LV95:
                        case ProjectionChange.ETRF93GeographicDeg_to_LV95:

                            // east carries longitude and north latitude; GeographicToGeocentric
                            // takes latitude first, hence Y before X in the call below.
                            X = DegToRadAngle(east);
                            Y = DegToRadAngle(north);
                            Z = height;

                            // east, north and height are reused to hold the geocentric X, Y, Z
                            // until GeographicToSwissLV95 overwrites east and north with the LV95
                            // result.
                            CGlobalTransformation.GeographicToGeocentric(Y, X, Z, "grs80", ref east, ref north, ref height);
                            CGlobalTransformation.ChtrfTo1903Plus(ref east, ref north, ref height);
                            CGlobalTransformation.GeocentricToGeographic(east, north, height, "bessel", ref Y, ref X, ref Z);
                            CGlobalTransformation.GeographicToSwissLV95(Y, X, ref east, ref north);
                            height = Z;

                            break;
                        // Same chain as the decimal-degree case, but through the separate E, N, H
                        // scratch values, so height is never written.
                        case ProjectionChange.ETRF93GeographicDeg_to_LV95_WithoutHeightChange:

                            X = DegToRadAngle(east);
                            Y = DegToRadAngle(north);
                            Z = height;

                            CGlobalTransformation.GeographicToGeocentric(Y, X, Z, "grs80", ref E, ref N, ref H);
                            CGlobalTransformation.ChtrfTo1903Plus(ref E, ref N, ref H);
                            CGlobalTransformation.GeocentricToGeographic(E, N, H, "bessel", ref Y, ref X, ref Z);
                            CGlobalTransformation.GeographicToSwissLV95(Y, X, ref E, ref N);

                            east = E;
                            north = N;

                            break;
                        case ProjectionChange.ETRF93GeographicGon_to_LV95:
                            {
                                // Gon input differs from the degree case only in its conversion:
                                // 100 gon becomes π/2 radians.
                                X = GonToRadAngle(east);
                                Y = GonToRadAngle(north);
                                Z = height;

                                CGlobalTransformation.GeographicToGeocentric(Y, X, Z, "grs80", ref east, ref north, ref height);
                                CGlobalTransformation.ChtrfTo1903Plus(ref east, ref north, ref height);
                                CGlobalTransformation.GeocentricToGeographic(east, north, height, "bessel", ref Y, ref X, ref Z);
                                CGlobalTransformation.GeographicToSwissLV95(Y, X, ref east, ref north);
                                height = Z;

                                break;
                            }
                        case ProjectionChange.WGS84GeographicDegMinSec_to_LV95:
                        case ProjectionChange.WGS84GeographicDegMin_to_LV95:
                        case ProjectionChange.WGS84GeographicDeg_to_LV95:
                            {

                                X = DegToRadAngle(east);
                                Y = DegToRadAngle(north);
                                Z = height;

                                // Same chain as the ETRF93 degree case except that the geocentric
                                // coordinates are built on the wgs84 ellipsoid.
                                CGlobalTransformation.GeographicToGeocentric(Y, X, Z, "wgs84", ref east, ref north, ref height);
                                CGlobalTransformation.ChtrfTo1903Plus(ref east, ref north, ref height);
                                CGlobalTransformation.GeocentricToGeographic(east, north, height, "bessel", ref Y, ref X, ref Z);
                                CGlobalTransformation.GeographicToSwissLV95(Y, X, ref east, ref north);
                                height = Z;

                                break;
                            }
                        case ProjectionChange.WGS84GeographicGon_to_LV95:
                            {
                                X = GonToRadAngle(east);
                                Y = GonToRadAngle(north);
                                Z = height;

                                CGlobalTransformation.GeographicToGeocentric(Y, X, Z, "wgs84", ref east, ref north, ref height);
                                CGlobalTransformation.ChtrfTo1903Plus(ref east, ref north, ref height);
                                CGlobalTransformation.GeocentricToGeographic(east, north, height, "bessel", ref Y, ref X, ref Z);
                                CGlobalTransformation.GeographicToSwissLV95(Y, X, ref east, ref north);
                                height = Z;

                                break;
                            }
                    }
                }
                else
                {
                    // Only the reverse branch checks its input range; forward inputs are passed on
                    // without a check.
                    if (!IsLV95(east, north))
                        throw new ArgumentOutOfRangeException("Input coordinates are not LV95");

                    switch (transformation)
                    {
                        case ProjectionChange.LV95_to_ETRF93Geocentric:

                            // Original values are copied first because east, north and height are
                            // only written once the chain has finished.
                            X = east;
                            Y = north;
                            Z = height;

                            // Output order is latitude into E and longitude into H; both then feed
                            // GeographicToGeocentric on bessel, and Plus1903ToChtrf applies the
                            // inverse of the forward datum shift.
                            CGlobalTransformation.SwissLV95ToGeographic(X, Y, ref E, ref H);
                            CGlobalTransformation.GeographicToGeocentric(E, H, Z, "bessel", ref X, ref Y, ref N);
                            CGlobalTransformation.Plus1903ToChtrf(ref X, ref Y, ref N);

                            // Geocentric output: X, Y and the third component in N go straight to
                            // east, north and height.
                            east = X;
                            north = Y;
                            height = N;

                            break;
                        // The packed DegMinSec and DegMin members share this case, so they return
                        // decimal degrees like the plain degree member.
                        case ProjectionChange.LV95_to_ETRF93GeographicDegMinSec:
                        case ProjectionChange.LV95_to_ETRF93GeographicDegMin:
                        case ProjectionChange.LV95_to_ETRF93GeographicDeg:

                            X = east;
                            Y = north;
                            Z = height;

                            CGlobalTransformation.SwissLV95ToGeographic(X, Y, ref E, ref H);
                            CGlobalTransformation.GeographicToGeocentric(E, H, Z, "bessel", ref X, ref Y, ref N);
                            CGlobalTransformation.Plus1903ToChtrf(ref X, ref Y, ref N);
                            // The shifted geocentric point becomes grs80 geographic values, again
                            // latitude in E, longitude in H and height in Z.
                            CGlobalTransformation.GeocentricToGeographic(X, Y, N, "grs80", ref E, ref H, ref Z);
                            H = RadToDegAngle(H);
                            E = RadToDegAngle(E);

                            // Longitude from H goes to east and latitude from E to north,
                            // restoring the caller's east/north order.
                            east = H;
                            north = E;
                            height = Z;

                            break;
                        // Same as the decimal-degree case, but height keeps the caller's input
                        // value.
                        case ProjectionChange.LV95_to_ETRF93GeographicDeg_WithoutHeightChange:

                            X = east;
                            Y = north;
                            Z = height;

                            CGlobalTransformation.SwissLV95ToGeographic(X, Y, ref E, ref H);
                            CGlobalTransformation.GeographicToGeocentric(E, H, Z, "bessel", ref X, ref Y, ref N);
                            CGlobalTransformation.Plus1903ToChtrf(ref X, ref Y, ref N);
                            CGlobalTransformation.GeocentricToGeographic(X, Y, N, "grs80", ref E, ref H, ref Z);
                            H = RadToDegAngle(H);
                            E = RadToDegAngle(E);

                            east = H;
                            north = E;

                            break;
                        case ProjectionChange.LV95_to_ETRF93GeographicGon:
                            X = east;
                            Y = north;
                            Z = height;

                            CGlobalTransformation.SwissLV95ToGeographic(X, Y, ref E, ref H);
                            CGlobalTransformation.GeographicToGeocentric(E, H, Z, "bessel", ref X, ref Y, ref N);
                            CGlobalTransformation.Plus1903ToChtrf(ref X, ref Y, ref N);
                            CGlobalTransformation.GeocentricToGeographic(X, Y, N, "grs80", ref E, ref H, ref Z);
                            // Gon output: π/2 radians becomes 100 gon.
                            H = RadToGonAngle(H);
                            E = RadToGonAngle(E);

                            east = H;
                            north = E;
                            height = Z;

                            break;
                        // Same calls as the ETRF93 geocentric case, so both reverse geocentric
                        // members give the same result.
                        case ProjectionChange.LV95_to_WGS84Geocentric:

                            X = east;
                            Y = north;
                            Z = height;

                            CGlobalTransformation.SwissLV95ToGeographic(X, Y, ref E, ref H);
                            CGlobalTransformation.GeographicToGeocentric(E, H, Z, "bessel", ref X, ref Y, ref N);
                            CGlobalTransformation.Plus1903ToChtrf(ref X, ref Y, ref N);

                            east = X;
                            north = Y;
                            height = N;

                            break;
                        case ProjectionChange.LV95_to_WGS84GeographicDegMinSec:
                        case ProjectionChange.LV95_to_WGS84GeographicDegMin:
                        case ProjectionChange.LV95_to_WGS84GeographicDeg:

                            X = east;
                            Y = north;
                            Z = height;

                            CGlobalTransformation.SwissLV95ToGeographic(X, Y, ref E, ref H);
                            CGlobalTransformation.GeographicToGeocentric(E, H, Z, "bessel", ref X, ref Y, ref N);
                            CGlobalTransformation.Plus1903ToChtrf(ref X, ref Y, ref N);
                            // Final geographic step on the wgs84 ellipsoid instead of grs80; the
                            // rest matches the ETRF93 degree case.
                            CGlobalTransformation.GeocentricToGeographic(X, Y, N, "wgs84", ref E, ref H, ref Z);
                            H = RadToDegAngle(H);
                            E = RadToDegAngle(E);

                            east = H;
                            north = E;
                            height = Z;

                            break;
                        case ProjectionChange.LV95_to_WGS84GeographicGon:

                            X = east;
                            Y = north;
                            Z = height;

                            CGlobalTransformation.SwissLV95ToGeographic(X, Y, ref E, ref H);
                            CGlobalTransformation.GeographicToGeocentric(E, H, Z, "bessel", ref X, ref Y, ref N);
                            CGlobalTransformation.Plus1903ToChtrf(ref X, ref Y, ref N);
                            CGlobalTransformation.GeocentricToGeographic(X, Y, N, "wgs84", ref E, ref H, ref Z);
                            H = RadToGonAngle(H);
                            E = RadToGonAngle(E);

                            east = H;
                            north = E;
                            height = Z;

                            break;
                    }

                }
            }
        } //End ComputeGPSref

        /// <summary>
        /// Half-open ranges: east in [2,000,000, 3,000,000) and north in [1,000,000, 2,000,000).
        /// For example, 2,600,000/1,200,000 passes, while a six-digit pair such as 600,000/200,000
        /// fails.
        /// </summary>
        private static bool IsLV95(double east, double nord)
        {
            const double minLV95east = 2000000;
            const double maxLV95east = 3000000;
            const double minLV95north = 1000000;
            const double maxLV95north = 2000000;

            if (east >= minLV95east && east < maxLV95east && nord >= minLV95north && nord < maxLV95north)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Takes separate parts, e.g. 46°, 30', 36" gives 46 + (36/60 + 30)/60 = 46 + 30.6/60 =
        /// 46.51.
        /// </summary>
        private static void SexToDecAngle(double deg, double min, double sec, ref double dec)
        { 
            dec = deg + ( ( sec/60.0 + min )/60.0 );
        } // End of sexToDecAngle

        /// <summary>
        /// Any format other than "EL" or "EM" leaves d, m and s at zero, so dec becomes 0.
        /// </summary>
        private static void SexToDecAngle(double dms, string format, ref double dec)
        {
            double d = 0;
            double m = 0;
            double s = 0;
    
            if (format == "EL")
            {
                // Example for "EL": 46.3036 gives d=46, m=30 and s=36, so dec is 46.51. The split
                // works in decimal arithmetic, so that 7.26 gives 26 minutes and not 25 minutes
                // and 100 seconds.
                decimal packed = (decimal)dms;
                d = (double)Math.Floor(packed);
                m = (double)Math.Floor((packed - (decimal)d) * 100);
                s = (double)(((packed - (decimal)d) * 100 - (decimal)m) * 100);
            }
            else if (format == "EM")
            {
                // "EM" reads D.MM in double arithmetic, e.g. 7.30 gives d = 7 and m close to 30,
                // so dec is about 7.5.
                d = Math.Floor(dms);
                m = (dms - d) * 100;
                s = 0;
            }

            // Shared by both formats; for "EM" the seconds term is zero.
            dec = d + m / 60 + s / 3600;
        } // End of sexToDecAngle

        private static double RadToDegAngle(double rad)
		{
            // Example: π radians gives 180 degrees.
            return rad * 180.0 / Math.PI;
        } // End of RadToDegAngle

        private static double DegToRadAngle(double deg)
		{
            // Used for both degree-based forward inputs, including the packed formats once they
            // have been converted to decimal degrees.
            return deg * Math.PI / 180.0;
        } // End of DegToRadAngle
    
        private static double RadToGonAngle(double rad)
		{
            // A full half turn, π radians, gives 200 gon.
            return rad * 200.0 / Math.PI;
        } // End of RadToGonAngle

        private static double GonToRadAngle(double gon)
		{
            // Example: 200 gon gives π radians.
            return gon * Math.PI / 200.0;
        } // End of GonToRadAngle

        private static bool CheckBorder(ref double X, ref double Y)
		{
            // Returns false for every input and never changes X or Y.
            return false;
        } // End of CheckBorder

        private static bool CheckLV95(ref double east, ref double north)
        {
            // If CFineltra reports the point inside its LV95 border, east and north are converted
            // in place from LV95 to LV03 and true is returned; otherwise both stay unchanged and
            // false is returned.
            if (dortavel.geodesy.fineltra.CFineltra.CheckBorderLV95(east, north))
            {
                dortavel.geodesy.fineltra.CFineltra.ComputeFineltra(ref east, ref north, fineltra.CFineltra.FineltraTransformation.LV95toLV03);
                return true;
            }
            return false;
        } // End of CheckLV95

        /// <summary>
        ///  A method of checking if the coordinate is in the area (4.4.2008)
        /// </summary>
        /// <param name="east">Easting or X Coordinate</param>
        /// <param name="north">Northing or Y Coordinate</param>
        public static bool CheckUTM31(double east, double north)
        {
            // Inclusive bounds. Easting is expected in an eight-digit form, between 31,500,000 and
            // 31,999,000.
            const double minUTM31_E = 31500000;
            const double maxUTM31_E = 31999000;
            const double minUTM31_N = 4900000;
            const double maxUTM31_N = 5400000;


            // A point that passes the first test also passes the second, so the result is set by
            // the second alone: northing from 4,900,000 up to 54,000,000 inclusive.
            if ((east >= minUTM31_E && north >= minUTM31_N &&
                 east <= maxUTM31_E && north <= maxUTM31_N) ||
                (east >= minUTM31_E && north >= minUTM31_N &&
                 east <= maxUTM31_E && north <= maxUTM31_N * 10))
                return true;

            return false;
        } // End of CheckUTM31

        /// <summary>
        ///  A method of checking if the coordinate is in the area (4.4.2008)
        /// </summary>
        /// <param name="east">Easting or X Coordinate</param>
        /// <param name="north">Northing or Y Coordinate</param>
        public static bool CheckUTM32(double east, double north)
        {
            // Two boxes are accepted: six-digit eastings from 200,000 to 800,000, or the same
            // range shifted up by 32,000,000.
            const double minUTM32_E1 = 200000;
            const double maxUTM32_E1 = 800000;
            const double minUTM32_N1 = 4900000;
            const double maxUTM32_N1 = 5400000;
            const double minUTM32_E2 = 32200000;
            const double maxUTM32_E2 = 32800000;
            const double minUTM32_N2 = 4900000;
            const double maxUTM32_N2 = 5400000;

            // Both boxes allow northing up to 5,400,000 × 10 = 54,000,000. For example,
            // 600,000/5,200,000 and 32,600,000/5,200,000 pass, while 900,000/5,200,000 fails.
            if ((east >= minUTM32_E1 && north >= minUTM32_N1 &&
                 east <= maxUTM32_E1 && north <= maxUTM32_N1 * 10) ||
                (east >= minUTM32_E2 && north >= minUTM32_N2 &&
                 east <= maxUTM32_E2 && north <= maxUTM32_N2 * 10))
                return true;

            return false;
        } // End of CheckUTM32

        /// <summary>
        ///  A method of checking if the coordinate is in the area (Schweiz:1-10m, Deutschland:10-1000m, Karte im ETRF93_ED.pdf)
        /// </summary>
        /// <param name="east">Easting or X Coordinate</param>
        /// <param name="north">Northing or Y Coordinate</param>
        public static bool CheckETRF93_3D(double east, double north)
        {
            // Inclusive box test on the raw values passed in; the method does no conversion of its
            // own.
            const double minETRF93_3D_E = 4197000;
            const double maxETRF93_3D_E = 4456000;
            const double minETRF93_3D_N = 414000;
            const double maxETRF93_3D_N = 845000;

            if (east >= minETRF93_3D_E && north >= minETRF93_3D_N &&
                east <= maxETRF93_3D_E && north <= maxETRF93_3D_N)
                return true;

            return false;
        } // End of CheckETRF93_3D

        /// <summary>
        ///  A method of checking if the coordinate is in the area (Erdenoberflaeche, Karte im DHDN_ED.pdf)
        /// </summary>
        /// <param name="east">Easting or X Coordinate</param>
        /// <param name="north">Northing or Y Coordinate</param>
        public static bool CheckETRF93_ED(double east, double north)
        {
            // Bounds sit in the range of degree values, e.g. 7.5/46.8 lies inside and gives true;
            // edges count as inside.
            const double minETRF93_ED_E = 3.5;
            const double maxETRF93_ED_E = 13.5;
            const double minETRF93_ED_N = 44.5;
            const double maxETRF93_ED_N = 48.5;

            if (east >= minETRF93_ED_E && north >= minETRF93_ED_N &&
                east <= maxETRF93_ED_E && north <= maxETRF93_ED_N)
                return true;

            return false;
        } // End of CheckETRF93_ED

        /// <summary>
        ///  A method of checking if the coordinate is in the area (Erdnormalewhoehe, Karte im DHDN_EN.pdf)
        /// </summary>
        /// <param name="east">Easting or X Coordinate</param>
        /// <param name="north">Northing or Y Coordinate</param>
        public static bool CheckETRF93_EN(double east, double north)
        {
            // Inclusive box further north than the ED box: 7.5/46.8 fails here because north is
            // below 49.4, while 10.0/51.0 passes.
            const double minETRF93_EN_E = 3.9;
            const double maxETRF93_EN_E = 15.0;
            const double minETRF93_EN_N = 49.4;
            const double maxETRF93_EN_N = 53.9;

            if (east >= minETRF93_EN_E && north >= minETRF93_EN_N &&
                east <= maxETRF93_EN_E && north <= maxETRF93_EN_N)
                return true;

            return false;
        } // End of CheckETRF93_EN

    } // End of public class CGPSref

} //End of Namespace dortavel.geodesy.gpsref
