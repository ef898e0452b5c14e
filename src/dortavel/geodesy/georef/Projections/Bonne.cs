/*
 * Converts between geographic coordinates in radians and projected easting/northing for one zone,
 * on the given ellipsoid. Both directions follow the same path. They resolve the zone, either the
 * one the caller gives or one evaluated from the default-zone expression. They read the zone's
 * origin and false offsets as evaluated expressions, then use Projection's meridian arc and foot
 * point helpers. ProjectedToGeographic inverts the formulas that GeographicToProjected applies.
 */
using System;

namespace dortavel.geodesy.georef.Projections
{
	/// <summary>

	/// Summary description for Bonne.

	/// </summary>
	public class Bonne:Projection
	{
		public Bonne(string projectionName, string type, DefaultZone defaultZone, System.Collections.ArrayList zones)
		{
			name = projectionName;
			this.type = type;
			this.defaultZone = defaultZone;
			this.zones = zones;
		}

		public override bool ProjectedToGeographic(double y, double x, Ellipsoid ellipsoid, ref int zone, ref double lambda, ref double phi)
		{
			Zone zoneData;
			double	L0, phi1;
			double	FE,FN,x_F,y_F;
			double	a, MX, Sp, M,SG;
			double N1;
			double V2;

			// A zone of 0 means choose one: EAST and NORTH in the default-zone expression are
			// replaced by the easting and northing, and the evaluated result is written back
			// through ref zone.
			if (zone == 0)
			{
				string valEval = defaultZone.projToGeo.Replace("EAST", System.Convert.ToString(y)).Replace("NORTH", System.Convert.ToString(x));
				zone = System.Convert.ToInt32(MathExp.Evaluate(valEval));
			}

			// With several zones an unknown number gives the sentinel -1 and the method fails;
			// with one zone that zone is used whatever number was given.
			zoneData = GetZoneParameters(zone);
			if (zoneData.number == -1)
				return false;
			
			L0   = MathExp.Evaluate(zoneData.lonOrigin) * Math.PI/180;
			phi1 = MathExp.Evaluate(zoneData.latOrigin) * Math.PI/180;
			FE	 = MathExp.Evaluate(zoneData.falseEasting);
			FN	 = MathExp.Evaluate(zoneData.falseNorthing);
			
			// y carries easting and x northing, so x_F and y_F are offsets from the false origin.
			x_F	 = y - FE;
			y_F	 = x - FN;
			
			N1  = Math.Cos(phi1)   / Math.Sqrt(1.0 - ellipsoid.e2 * Math.Pow(Math.Sin(phi1),  2));

			a   = Math.Sign(phi1) * Math.Sqrt(x_F * x_F + Math.Pow(ellipsoid.a * N1 / Math.Sin(phi1) - y_F, 2));

			MX  = Projection.MeridianArcLen(phi1, ellipsoid.a, ellipsoid.e2);
			// For example, at the false origin x_F = y_F = 0, so for any nonzero origin latitude a
			// equals a·N1/sin(phi1), M reduces to MX, the foot point is phi1 and lambda below is
			// L0.
			M   = ellipsoid.a * N1 / Math.Sin(phi1) + MX - a;
			SG  = Projection.MeridianArcLen(Math.PI/2, ellipsoid.a, ellipsoid.e2);

			Sp  = Math.PI*M / (2*SG);

			phi   = Projection.FootPointLat(M, ellipsoid.a, ellipsoid.e2);

			V2  = Math.Cos(phi)	 / Math.Sqrt(1.0 - ellipsoid.e2 * Math.Pow(Math.Sin(phi),  2));

			// Guards the division by a·V2; lambda then falls back to the origin longitude.
			if (V2 != 0)
				 lambda  = L0 +  a * Math.Atan(Math.Sign(phi1) * x_F / (Math.Sign(phi1) * (ellipsoid.a * N1 / Math.Sin(phi1) - y_F))) / (ellipsoid.a * V2) ;
			else lambda =  L0;

			// A zero origin latitude divides by sin(0) and turns the results into NaN, which is
			// reported as false.
			if (double.IsNaN(lambda) || double.IsNaN(phi))
				return false;
			else
				return true;
		}

		public override bool GeographicToProjected(double lambda, double phi, Ellipsoid ellipsoid, ref int zone, ref double y, ref double x)
		{
			Zone zoneData;
			double L0, phi1;
			double FE, FN;
			double Hp, Am,M,X;
			double V1;
			double N2;
			
			if (zone == 0)
			{
				// Longitude and latitude are substituted in degrees, although the method works in
				// radians.
				string valEval = defaultZone.geoToProj.Replace("LONGITUDE", System.Convert.ToString(lambda*180/Math.PI)).Replace("LATITUDE", System.Convert.ToString(phi*180/Math.PI));
				zone = System.Convert.ToInt32(MathExp.Evaluate(valEval));
			}
			zoneData = GetZoneParameters(zone);
			if (zoneData.number == -1)
				return false;
	
			L0   = MathExp.Evaluate(zoneData.lonOrigin) * Math.PI/180;
			phi1 = MathExp.Evaluate(zoneData.latOrigin) * Math.PI/180;
			FE	 = MathExp.Evaluate(zoneData.falseEasting);
			FN = MathExp.Evaluate(zoneData.falseNorthing);
			
			V1  = Math.Cos(phi)    / Math.Sqrt(1.0 - ellipsoid.e2 * Math.Pow(Math.Sin(phi),  2));
			N2  = Math.Cos(phi1)   / Math.Sqrt(1.0 - ellipsoid.e2 * Math.Pow(Math.Sin(phi1),  2));

			Hp  = Projection.MeridianArcLen(phi , ellipsoid.a, ellipsoid.e2);
			Am  = Projection.MeridianArcLen(phi1, ellipsoid.a, ellipsoid.e2);
			// For example, at phi = phi1 and lambda = L0, Hp equals Am and X is 0, so y = FE and x
			// = a·N2/sin(phi1) − M + FN = FN.
			M   = ellipsoid.a * N2 / Math.Sin(phi1) + Am - Hp;
			X   = (ellipsoid.a * V1 * (lambda - L0)) / M;

			y   = M * Math.Sin(X) + FE;
			x   = ellipsoid.a * N2 / Math.Sin(phi1) - M * Math.Cos(X) +  FN;

			if (double.IsNaN(y) || double.IsNaN(x))
				return false;
			else
				return true;
		}
	}
}
