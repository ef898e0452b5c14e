/*
 * Checks the coordinate libraries against known values: the MathExp expression evaluator, the
 * oblique and transverse Mercator projections, GeorefLib conversions built from the datasets
 * file's transformations, and the Reframe and CGPSref LV95/ETRF93 changes. Angles go into the
 * projections in radians, with longitude before latitude and east before north. The conversions
 * change their ref arguments in place, so the tests reset e, n and h before each call.
 */
using System.Collections;
using System.Globalization;
using System.Threading;
using dortavel.geodesy.georef;
using dortavel.geodesy.georef.Projections;
using dortavel.geodesy.georef.Projections.Mercator;
using dortavel.geodesy.gpsref;
using dortavel.geodesy.reframe;
using Xunit;

namespace GeoSuite.Tests
{
    public class GeorefTests
    {
        [Fact]
        public void MathExpEvaluatesZoneExpressions()
        {
            // The third argument is a count of decimals; results are rounded to it before
            // comparing.
            Assert.Equal(7.0, MathExp.Evaluate("2*3+1"), 9);
            // Degrees, minutes and seconds as a sum: 46 + 0.95 + 0.0024055… = 46.9524055….
            Assert.Equal(46.9524055555, MathExp.Evaluate("46+57/60+8.66/3600"), 8);
            // western Norway east of 3° E lies in zone 32, west of it in zone 31
            Assert.Equal(32.0, MathExp.Evaluate("GetUtmZone(5.3, 60.4)"), 9);
            Assert.Equal(31.0, MathExp.Evaluate("GetUtmZone(2.5, 60.4)"), 9);
        }

        [Fact]
        public void SwissObliqueMercatorRoundTrip()
        {
            var bessel = new Ellipsoid("Bessel 1841", 6377397.155, 6356078.962822);
            // The zone gives the origin as the same degree expressions MathExp evaluates above,
            // with 600000 and 200000, the values the origin maps to below.
            var zones = new ArrayList { new Zone(1, "46+57/60+8.66/3600", "7+26/60+22.5/3600", "600000", "200000", 1.0) };
            var proj = new ObliqueRosenmund("Swiss", "ObliqueRosenmund", new DefaultZone("1", "1"), zones);
            int zone = 1;
            double y = 0, x = 0, lambda = 0, phi = 0;
            // Bern's old observatory is the projection's origin
            Assert.True(proj.GeographicToProjected((7 + 26 / 60.0 + 22.5 / 3600) * System.Math.PI / 180, (46 + 57 / 60.0 + 8.66 / 3600) * System.Math.PI / 180, bessel, ref zone, ref y, ref x));
            Assert.Equal(600000.0, y, 3);
            Assert.Equal(200000.0, x, 3);
            // Projecting back a point about 100 km east and 50 km north of the origin must
            // reproduce it to the millimetre.
            Assert.True(proj.ProjectedToGeographic(700000, 250000, bessel, ref zone, ref lambda, ref phi));
            Assert.True(proj.GeographicToProjected(lambda, phi, bessel, ref zone, ref y, ref x));
            Assert.Equal(700000.0, y, 3);
            Assert.Equal(250000.0, x, 3);
        }

        [Fact]
        public void ComputeGeorefWithTransformationsOfTheDatasetsFile()
        {
            // ComputeGEORef returns 0 on success and -16 on each refusal tested here.
            var lib = new GeorefLib("dortavel GEOREF DLL authorization");
            var lv03 = Transformation.GetTransformationFromFile("CH1903_LV03");
            var etrs89 = Transformation.GetTransformationFromFile("ETRS89");
            // Bern's old observatory in LV03, through the datasets file's FINELTRA(LV03-LV95) step
            double e = 600000, n = 200000, h = 500;
            // e and n come back as longitude and latitude in degrees, as the compared values show.
            Assert.Equal(0, lib.ComputeGEORef(ref e, ref n, ref h, lv03, "PE", etrs89, "ED"));
            Assert.Equal(7.43863, e, 4);
            Assert.Equal(46.95108, n, 4);
            // a point outside the FINELTRA grid is refused, not projected as if it were LV95
            e = 100000; n = 50000; h = 500;
            // The coordinates still hold the input here because a failing call's output is never
            // read.
            Assert.Equal(-16, lib.ComputeGEORef(ref e, ref n, ref h, lv03, "PE", etrs89, "ED"));
            // a step the library does not know fails the conversion instead of being skipped
            lv03.processings.Add(new Transformation.Processing("CHGEO98(LHN95-ELL)", 0, 0));
            e = 600000; n = 200000; h = 500;
            Assert.Equal(-16, lib.ComputeGEORef(ref e, ref n, ref h, lv03, "PE", etrs89, "ED"));

            // the file's dot-formatted numbers (UTM scale factor 0.9996, GRS80 b) read the same under a comma locale
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 0,9996, so a parse that depended on the current culture would misread
            // the file's dot-separated numbers.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The transformation is read again inside the culture change; the one read earlier
                // was parsed under the original culture.
                etrs89 = Transformation.GetTransformationFromFile("ETRS89");
                int zone = 32, outZone = 32;
                e = 7.44; n = 46.95; h = 500;
                // Degrees in, UTM zone 32 out, with both zone arguments passed by ref.
                Assert.Equal(0, lib.ComputeGEORef(ref e, ref n, ref h, etrs89, ref zone, "ED", etrs89, ref outZone, "PE"));
                Assert.Equal(381290.484, e, 3);
                Assert.Equal(5200788.907, n, 3);
            }
            finally
            {
                // The culture is restored in finally so that a failed assertion does not leave
                // de-DE for the tests that follow.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void GpsrefLv95ToEtrf93AndBack()
        {
            var rf = new Reframe();
            double e = 2600000, n = 1200000, h = 500;
            // A round trip: the first call leaves degrees in e and n, and the second starts from
            // them.
            rf.ComputeGpsref(ref e, ref n, ref h, Reframe.ProjectionChange.LV95ToETRF93Geographic);
            Assert.InRange(e, 7.43, 7.45);
            Assert.InRange(n, 46.94, 46.96);
            rf.ComputeGpsref(ref e, ref n, ref h, Reframe.ProjectionChange.ETRF93GeographicToLV95);
            // Two decimals of a metre: the round trip may drift by at most half a centimetre.
            Assert.Equal(2600000.0, e, 2);
            Assert.Equal(1200000.0, n, 2);
            Assert.Equal(500.0, h, 2);
        }

        [Fact]
        public void TransverseMercatorMeridianArcOnGrs80()
        {
            var grs80 = new Ellipsoid("GRS80", 6378137, 6356752.314140347);
            // Central meridian 9, false easting 500000 and scale 0.9996; the point at longitude 9
            // lies on it.
            var zones = new ArrayList { new Zone(32, "0", "9", "500000", "0", 0.9996) };
            var proj = new Transverse("UTM", "Transverse", new DefaultZone("32", "32"), zones);
            int zone = 32;
            double y = 0, x = 0, lambda = 0, phi = 0;
            // on the central meridian the northing is 0.9996 times the meridian arc to 30°, 45° and 60°
            double[] arcs = { 3320113.397845, 4984944.377858, 6654072.819367 };
            for (int i = 0; i < 3; i++)
            {
                Assert.True(proj.GeographicToProjected(9 * System.Math.PI / 180, (30 + 15 * i) * System.Math.PI / 180, grs80, ref zone, ref y, ref x));
                // Here the third argument is an absolute tolerance of 1 cm, unlike the decimal
                // count used elsewhere.
                Assert.Equal(0.9996 * arcs[i], x, 1e-2);
            }
            // Inverting the 60° northing at the false easting must give back 60° to within 1e-7
            // degrees.
            Assert.True(proj.ProjectedToGeographic(500000, 0.9996 * arcs[2], grs80, ref zone, ref lambda, ref phi));
            Assert.Equal(60.0, phi * 180 / System.Math.PI, 1e-7);
        }

        [Fact]
        public void GpsrefReadsPackedSexagesimalInput()
        {
            // 7°26'00" E 46°57'09" N, given in decimal degrees, as D.MMSS and as D.MM
            double e = 7 + 26 / 60.0, n = 46 + 57 / 60.0 + 9 / 3600.0, h = 500;
            CGPSref.ComputeGPSref(ref e, ref n, ref h, CGPSref.ProjectionChange.ETRF93GeographicDeg_to_LV95);
            // Packed D.MMSS: 7.26 means 7°26'00", and 46.5709 means 46°57'09".
            double es = 7.26, ns = 46.5709, hs = 500;
            CGPSref.ComputeGPSref(ref es, ref ns, ref hs, CGPSref.ProjectionChange.ETRF93GeographicDegMinSec_to_LV95);
            // After the call the values are LV95 metres, so 1e-3 compares the three inputs to the
            // millimetre.
            Assert.Equal(e, es, 1e-3);
            Assert.Equal(n, ns, 1e-3);
            // Packed D.MM: 46.5715 means 46°57.15', and 0.15' equals 9", the same point.
            double em = 7.26, nm = 46.5715, hm = 500;
            CGPSref.ComputeGPSref(ref em, ref nm, ref hm, CGPSref.ProjectionChange.ETRF93GeographicDegMin_to_LV95);
            Assert.Equal(e, em, 1e-3);
            Assert.Equal(n, nm, 1e-3);
        }
    }
}
