/*
 * Converts between grid and geographic coordinates in radians for an oblique Mercator projection
 * built on a conformal sphere, with y as easting and x as northing. It takes no zone number: the
 * parameterless GetZoneParameters call supplies the origin, and the zone argument is left
 * untouched. Both directions derive the same constants c, p0c, k0 and K from the origin latitude,
 * so those expressions must stay identical for round trips to agree.
 */
using System;

namespace dortavel.geodesy.georef.Projections.Mercator
{
	public class ObliqueRosenmund : Projection
	{
		public ObliqueRosenmund( string projectionName, string type,
			DefaultZone defaultZone, System.Collections.ArrayList zones) {
			name = projectionName;
			this.type = type;
			this.defaultZone = defaultZone;
			this.zones = zones;
		}

		public override bool ProjectedToGeographic( double y, double x,
			Ellipsoid ellipsoid, ref int zone, ref double lambda,
			ref double phi)
		{
			// Transform grid coordinates to geographic coordinates

			double pio4 = Math.Atan(1.0);
			double e = Math.Sqrt(ellipsoid.e2);

			// Get zone parameters
			Zone z = GetZoneParameters();
			if (z.number == -1) return false;

			// Define the projection constants
			double l0 = (MathExp.Evaluate(z.lonOrigin)*Math.PI)/180.0;
			double p0 = (MathExp.Evaluate(z.latOrigin)*Math.PI)/180.0;
			// c scales longitudes from the ellipsoid onto the sphere, and k0 is the conformal
			// sphere's radius, the geometric mean of the meridian and normal radii at p0.
			double c = Math.Sqrt(1.0+ellipsoid.e2/
				(1.0-ellipsoid.e2)*Math.Pow(Math.Cos(p0),4));
			double p0c = Math.Asin(Math.Sin(p0)/c);	// center latitude
			double k0 = ellipsoid.a *
				Math.Sqrt(1.0-ellipsoid.e2)/
				(1.0-ellipsoid.e2*Math.Pow(Math.Sin(p0),2));

			// Normalize input
			y = y - MathExp.Evaluate(z.falseEasting);
			x = x - MathExp.Evaluate(z.falseNorthing);

			// Inverse projection (modified version of EPSG form)
			double g1 = y/k0;
			// (e1-1)/(e1+1) equals tanh(x/k0), which is sin H, undoing the forward northing; x = 0
			// gives H = 0.
			double e1 = Math.Exp(x*2.0/k0);
			double H = Math.Asin((e1-1.0)/(e1+1.0));
			// L and H are longitude and latitude in the rotated frame where the origin sits on the
			// equator; Atan keeps L within ±90°.
			double L = Math.Atan(Math.Cos(H)*Math.Sin(g1)/
				(-Math.Sin(p0c)*Math.Sin(H) +
				Math.Cos(p0c)*Math.Cos(H)*Math.Cos(g1)));
			double p1 = Math.Asin(Math.Cos(p0c)*Math.Sin(H) +
				Math.Sin(p0c)*Math.Cos(H)*Math.Cos(g1));

			// K shifts isometric latitude between ellipsoid and sphere so that p0 maps exactly
			// onto p0c.
			double K = Math.Log(Math.Tan(pio4+p0c/2.0))
				-c*Math.Log(Math.Tan(pio4+p0/2.0))
				+c*e/2.0*Math.Log((1.0+e*Math.Sin(p0))/
				(1.0-e*Math.Sin(p0)));

			// Iterate for trial value of latitude
			phi = p1; // trial value of latitude
			// Fixed-point iteration recomputes the ellipsoidal isometric latitude from the
			// previous phi; it stops once successive values differ by less than 1e-14 rad, or
			// after 100000 passes, keeping the last value.
			for (int i=0; i<100000; i++) {
				double p2 = (Math.Log(Math.Tan(pio4+p1/2.0))-K)/c +
					e/2.0*Math.Log((1+e*Math.Sin(phi))/(1-e*Math.Sin(phi)));
				double p3 = (Math.Atan(Math.Exp(p2))-pio4)*2.0;

				if (Math.Abs(p3-phi) < 10E-15 ) {
					break;
				}
				phi = p3;
			}
			// Dividing by c undoes the forward scaling D = c·(lambda − l0).
			lambda = L/c + l0;

			if ((Double.IsNaN(lambda))||(Double.IsNaN(phi))) return false;
			return true;
		}

		public override bool GeographicToProjected( double lambda, double phi,
			Ellipsoid ellipsoid, ref int zone, ref double y, ref double x) {
			// Transform geographic coordinates to grid coordinates

			double pio4 = Math.Atan(1.0);
			double e = Math.Sqrt(ellipsoid.e2);

			// Get zone parameters
			Zone z = GetZoneParameters();
			if (z.number == -1) return false;

			// Define the projection constants
			double l0 = (MathExp.Evaluate(z.lonOrigin)*Math.PI)/180.0;
			double p0 = (MathExp.Evaluate(z.latOrigin)*Math.PI)/180.0;
			double c = Math.Sqrt(1.0+ellipsoid.e2/(1.0-ellipsoid.e2)*Math.Pow(Math.Cos(p0),4));
			double p0c = Math.Asin(Math.Sin(p0)/c);	// center latitude
			double k0 = ellipsoid.a * Math.Sqrt(1.0-ellipsoid.e2)/(1.0-ellipsoid.e2*Math.Pow(Math.Sin(p0),2));

			// Local constants
			double K = Math.Log(Math.Tan(pio4+p0c/2.0)) - c * Math.Log(Math.Tan(pio4+p0/2.0)) + c*e/2.0*Math.Log((1.0+e*Math.Sin(p0))/(1.0-e*Math.Sin(p0)));

			// Forward projection (EPSG form)
			double S = c*Math.Log(Math.Tan(pio4+phi/2.0)) -
				c*e/2.0*Math.Log((1.0+e*Math.Sin(phi))/(1.0-e*Math.Sin(phi))) + K;
			// S is the isometric latitude on the sphere, and 2·(atan(exp S) − π/4) turns it into
			// the spherical latitude p1; at phi = p0, K makes p1 equal p0c.
			double p1 = (Math.Atan(Math.Exp(S))-pio4)*2.0;
			double D = c*(lambda-l0);
			double L = Math.Atan(
				Math.Sin(D)/(Math.Sin(p0c)*Math.Tan(p1)+
				Math.Cos(p0c)*Math.Cos(D)));
			// At the origin D = 0 and p1 = p0c, so L and H are both 0 and the outputs reduce to
			// the false easting and northing.
			double H = Math.Asin(Math.Cos(p0c)*Math.Sin(p1) -
				Math.Sin(p0c)*Math.Cos(p1)*Math.Cos(D));
			y = k0 * L;
			// This is k0·atanh(sin H), the Mercator northing of H.
			x = k0/2.0 * Math.Log((1.0+Math.Sin(H))/(1.0-Math.Sin(H)));

			// Denormalize output
			y = y + MathExp.Evaluate(z.falseEasting);
			x = x + MathExp.Evaluate(z.falseNorthing);

			if (Double.IsNaN(y) || Double.IsNaN(x)) return false;
			return true;
		}
	}
}
