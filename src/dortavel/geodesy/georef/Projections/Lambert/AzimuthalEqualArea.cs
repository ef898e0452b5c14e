/*
 * Converts between projected grid coordinates and geographic coordinates in radians for an
 * ellipsoidal Lambert azimuthal equal-area projection, with y as easting and x as northing. Both
 * directions first settle the zone number, then evaluate that zone's origin, false easting and
 * false northing expressions with ZONE replaced by the number. Each direction recomputes the same
 * ellipsoid constants (q0, qp, b0, rq, d) from the origin latitude, so the forward and inverse
 * results match. Either method returns false when the zone lookup gives number -1 or a result is
 * NaN.
 */
using System;

namespace dortavel.geodesy.georef.Projections.Lambert
{
	public class AzimuthalEqualArea : Projection
	{
		/// <summary>
		/// Stores the inherited fields that GetZoneParameters and the zone formulas read later.
		/// </summary>
		public AzimuthalEqualArea( string projectionName, string type,
			DefaultZone defaultZone, System.Collections.ArrayList zones) {
			name = projectionName;
			this.type = type;
			this.defaultZone = defaultZone;
			this.zones = zones;
		}

		public override bool ProjectedToGeographic( double y, double x,
			Ellipsoid ellipsoid, ref int zone, ref double lambda,
			ref double phi) {
			// Zone 0 means the zone is unknown, so it is computed from the default formula and
			// written back through the ref parameter, letting the caller see which zone was used.
			if (zone == 0) {
				string zoneFormula = defaultZone.projToGeo;
				zoneFormula = zoneFormula.Replace("EAST", y.ToString());
				zoneFormula = zoneFormula.Replace("NORTH", x.ToString());
				zone = Convert.ToInt32(MathExp.Evaluate(zoneFormula));
			}

			// Get zone parameters
			Zone z = GetZoneParameters(zone);
			if (z.number == -1) return false;

			// Define certain projection constants
			double l0 = (MathExp.Evaluate(z.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI)/180.0;
			double p0 = (MathExp.Evaluate(z.latOrigin.Replace("ZONE",zone.ToString()))*Math.PI)/180.0;
			double fe = MathExp.Evaluate(z.falseEasting.Replace("ZONE",zone.ToString()));
			double fn = MathExp.Evaluate(z.falseNorthing.Replace("ZONE",zone.ToString()));

			// Local constants
			double e = Math.Sqrt(ellipsoid.e2);
			// q0 and qp are the authalic q function at the origin latitude and at the pole, and b0
			// = asin(q0/qp) is the origin's authalic latitude; for p0 = 0, q0 is 0, so b0 is 0.
			double q0 = (1.0-ellipsoid.e2) *
				(Math.Sin(p0)/
				(1.0-ellipsoid.e2* Math.Pow(Math.Sin(p0),2.0))-
				Math.Log((1.0-e*Math.Sin(p0))/(1.0+e*Math.Sin(p0)))/(2.0*e));
			double qp = (1.0-ellipsoid.e2) *
				(1.0/(1-ellipsoid.e2)-Math.Log((1-e)/(1+e))/(2.0*e));
			double b0 = Math.Asin(q0/qp);
			double rq = ellipsoid.a*Math.Sqrt(qp/2.0);
			double d = ellipsoid.a*Math.Cos(p0)/
				(Math.Sqrt(1.0-ellipsoid.e2*Math.Pow(Math.Sin(p0),2.0))*
				rq*Math.Cos(b0));

			// Inverse project
			double p = Math.Sqrt(Math.Pow((y-fe)/d,2.0)+Math.Pow(d*(x-fn),2.0));
			// ce is the angular distance from the origin on the authalic sphere; if p exceeds
			// 2·rq, Asin yields NaN and the final check returns false.
			double ce = 2.0*Math.Asin(p/(2.0*rq));

			double b = Math.Asin(Math.Cos(ce)*Math.Sin(b0) +
				d*(x-fn)*Math.Sin(ce)*Math.Cos(b0)/p);
			// This series turns the authalic latitude b back into geodetic latitude, using powers
			// of e up to e^6.
			phi = b + (ellipsoid.e2/3.0+31.0*Math.Pow(e, 4.0)/180.0+
				517.0*Math.Pow(e,6)/5040.0)*Math.Sin(2.0*b) +
				(23.0*Math.Pow(e,4)/360.0 + 251.0*Math.Pow(e,6)/3780.0)*
				Math.Sin(4.0*b)+761.0*Math.Pow(e,6)/45360.0*Math.Sin(6.0*b);

			// Atan2 keeps the quadrant, so lambda may lie up to 180° from l0.
			lambda = l0 + Math.Atan2((y-fe)*Math.Sin(ce),
				(d*p*Math.Cos(b0)*Math.Cos(ce)-d*d*(x-fn)*
				Math.Sin(b0)*Math.Sin(ce)));
			if (Double.IsNaN(lambda) || Double.IsNaN(phi)) return false;
			return true;

		}

		public override bool GeographicToProjected( double lambda, double phi,
			Ellipsoid ellipsoid, ref int zone, ref double y, ref double x) {

			// The zone formula expects degrees, so the radian inputs are converted before
			// substitution.
			if (zone == 0) {
				string zoneFormula = defaultZone.geoToProj;
				zoneFormula = zoneFormula.Replace("LONGITUDE", (lambda*180.0/Math.PI).ToString());
				zoneFormula = zoneFormula.Replace("LATITUDE", (phi*180.0/Math.PI).ToString());
				zone = Convert.ToInt32(MathExp.Evaluate(zoneFormula));
			}
			// Get zone parameters
			Zone z = GetZoneParameters(zone);
			if (z.number == -1) return false;

			// Define certain projection constants
			double l0 = (MathExp.Evaluate(z.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI)/180.0;
			double p0 = (MathExp.Evaluate(z.latOrigin.Replace("ZONE",zone.ToString()))*Math.PI)/180.0;
			double fe = MathExp.Evaluate(z.falseEasting.Replace("ZONE",zone.ToString()));
			double fn = MathExp.Evaluate(z.falseNorthing.Replace("ZONE",zone.ToString()));

			// Local constants
			double e = Math.Sqrt(ellipsoid.e2);
			// q is the same authalic function as q0, evaluated at the input latitude, and b1 below
			// is its authalic latitude.
			double q = (1.0-ellipsoid.e2) *
				(Math.Sin(phi)/
				(1.0-ellipsoid.e2* Math.Pow(Math.Sin(phi),2.0))-
				Math.Log((1.0-e*Math.Sin(phi))/
				(1.0+e*Math.Sin(phi)))/(2.0*e));
			double q0 = (1.0-ellipsoid.e2) *
				(Math.Sin(p0)/
				(1.0-ellipsoid.e2* Math.Pow(Math.Sin(p0),2.0))-
				Math.Log((1.0-e*Math.Sin(p0))/
				(1.0+e*Math.Sin(p0)))/(2.0*e));
			double qp = (1.0-ellipsoid.e2) *
				(1.0/(1-ellipsoid.e2)-Math.Log((1-e)/(1+e))/(2.0*e));
			double b1 = Math.Asin(q/qp);
			double b0 = Math.Asin(q0/qp);
			double rq = ellipsoid.a*Math.Sqrt(qp/2.0);
			double d = ellipsoid.a*Math.Cos(p0)/
				(Math.Sqrt(1.0-ellipsoid.e2*Math.Pow(Math.Sin(p0),2.0))*
				rq*Math.Cos(b0));
			// Here b is a scaled radius, not a latitude: at the origin (lambda = l0, b1 = b0) the
			// denominator is 2, so b = rq, the sine terms vanish, and y and x reduce to fe and fn.
			double b = rq*Math.Sqrt(2.0/
				(1.0+Math.Sin(b0)*Math.Sin(b1)+
				Math.Cos(b0)*Math.Cos(b1)*
				Math.Cos(lambda-l0)));

			// Calculate x and y
			y = fe+b*d*Math.Cos(b1)*
				Math.Sin(lambda-l0);
			x = fn+b/d*(Math.Cos(b0)*Math.Sin(b1)-
				Math.Sin(b0)*Math.Cos(b1)*Math.Cos(lambda-l0));

			if (Double.IsNaN(y) || Double.IsNaN(x)) return false;
			return true;
		}
	}
}
