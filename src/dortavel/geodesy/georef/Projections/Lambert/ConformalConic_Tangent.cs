using System;
using System.Collections;

namespace dortavel.geodesy.georef.Projections.Lambert 
{
	/// <summary>
	/// Summary description for ConformalConic_Tangent.
	/// </summary>
	public class ConformalConic_Tangent : Projection
		
	{
		#region Constructor
		/// <summary>
		/// Standard Constructor for a Conformal Conic Tangent Projection
		/// </summary>
		/// <param name="projectionName">Name by which the projection will be referenced</param>
		/// <param name="type">Type of the projection</param>
		/// <param name="defaultZone">Type of the zone</param>
		/// <param name="zones">Zones of the projection</param>
		public ConformalConic_Tangent(string projectionName,string type,DefaultZone defaultZone,ArrayList zones)
		{
			name=projectionName;
			this.type=type;
			this.defaultZone=defaultZone;
			this.zones=zones;

		}
		#endregion

		#region ProjectedToGeographic
		/// <summary>
		/// Allows to convert projected coordinates in geographic coordinates
		/// </summary>
		/// <param name="y">Projected coordinate Y</param>
		/// <param name="x">Projected coordinate X</param>
		/// <param name="ellipsoid">Ellipsoid used</param>
		/// <param name="zone">Zone associated with the projected coordinates</param>
		/// <param name="lambda">Calculated longitude</param>
		/// <param name="phi">Calculated latitude</param>
		public override bool ProjectedToGeographic(double y, double x, Ellipsoid ellipsoid,ref int zone, ref double lambda, ref double phi)
		{
			// A zone of 0 asks for the default zone: its expression gets EAST replaced by y and
			// NORTH by x, and the evaluated result is written back through the ref parameter.
			if (zone == 0)
			{
				string tmp = this.defaultZone.projToGeo;
				tmp = tmp.Replace("EAST",y.ToString());
				tmp = tmp.Replace("NORTH",x.ToString());
				zone = Convert.ToInt32(MathExp.Evaluate(tmp));			
			}
			Zone zoneParameters = GetZoneParameters(zone);
			// A zone number of -1 from GetZoneParameters means the zone is unknown; lambda and phi
			// are then left untouched.
			if (zoneParameters.number == -1)
				return false; 
			// The "ZONE" placeholder lets one parameter expression serve every numbered zone; the
			// result is converted from degrees to radians.
			double lambda_0 = MathExp.Evaluate(zoneParameters.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			double phi_0	= MathExp.Evaluate(zoneParameters.latOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			double FE       = MathExp.Evaluate(zoneParameters.falseEasting.Replace("ZONE",zone.ToString()));
			double FN       = MathExp.Evaluate(zoneParameters.falseNorthing.Replace("ZONE",zone.ToString()));
			double k_0 =zoneParameters.scaleFactor;
			double e   = Math.Sqrt(ellipsoid.e2);
			double sin_phi_0 = Math.Sin(phi_0);
			double R_0 = ellipsoid.a/ Math.Sqrt(1 - ellipsoid.e2 * Math.Sin(phi_0)* Math.Sin(phi_0));
			// n is the cone radius at the origin parallel, k0*N0*cot(phi0); an origin latitude of
			// 0 divides by zero.
			double n   = k_0*R_0*Math.Cos(phi_0) / sin_phi_0;
			double X =  y-FE;
			// Y is measured from the cone apex, which lies n above the false northing.
			double Y =  -x+FN+n;
			double eta0 = Math.Atan2(Math.Abs(X),Y);
			double r =   Math.Sqrt(Y*Y + X*X);
			double psi_0 = e/2*Math.Log((1+e*Math.Sin(phi_0))/(1-e*Math.Sin(phi_0)));
			double psi_p =  Math.Tan(Math.PI/4.0 - phi_0/2.0);
			// Inverts the radius to an isometric-latitude term, then undoes the origin offsets.
			double psi  = Math.Exp((1/sin_phi_0) * Math.Log(r/n) + Math.Log(psi_p) + psi_0);
			phi   = -2*Math.Atan2(psi,1) + Math.PI/2;
			double phi_1=0;
			// The fixed-point iteration on latitude exits once two successive values differ
			// by at most 1e-10 rad, or once the latitude is NaN.
			for (int i=0;;i++)
			{
				phi_1 = phi;
				phi   = Math.PI/2 - 2*Math.Atan2(psi* Math.Exp(e/2*Math.Log((1-e*Math.Sin(phi_1))/(1+e*Math.Sin(phi_1)))),1);
				if (Math.Abs(phi_1-phi)<=1.0E-10 || Double.IsNaN(phi))
					break;
			}
			// A point on the central meridian (X = 0) keeps lambda_0 and avoids X/|X| = 0/0.
			if (X == 0 )
				lambda = lambda_0 ;
			else 
				lambda = lambda_0 +( X/Math.Abs(X))*eta0 / sin_phi_0;
			// NaN from a log or sqrt of an out-of-range value marks the conversion as failed.
			if (Double.IsNaN(lambda)||Double.IsNaN(phi))
				return false;
			else
				return true;
		}
		#endregion

		#region GeographicToProjected
		/// <summary>
		/// Allows to convert geographic coordinates in projected coordinates.
		/// </summary>
		/// <param name="lambda">Longitude</param>
		/// <param name="phi">Latitude</param>
		/// <param name="ellipsoid">Ellipsoid parameters</param>
		/// <param name="zone">Zone where the point is located</param>
		/// <param name="y">Calculated projected coordinate</param> 
		/// <param name="x">Calculated projected coordinate</param>
		public override bool GeographicToProjected(double lambda, double phi, Ellipsoid ellipsoid, ref int zone, ref double y, ref double x)
		{
			// The default-zone expression takes longitude and latitude in degrees, so the radian
			// inputs are converted first.
			if (zone == 0)
			{
				string tmp = this.defaultZone.geoToProj;
				tmp = tmp.Replace("LONGITUDE",(lambda*180.0/Math.PI).ToString());
				tmp = tmp.Replace("LATITUDE",(phi*180.0/Math.PI).ToString());
				zone = Convert.ToInt32(MathExp.Evaluate(tmp));
			}
			Zone zoneParameters = GetZoneParameters(zone);
			if (zoneParameters.number == -1)
				return false; 
			double lambda_0 = MathExp.Evaluate(zoneParameters.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			double phi_0	= MathExp.Evaluate(zoneParameters.latOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			double FE       = MathExp.Evaluate(zoneParameters.falseEasting.Replace("ZONE",zone.ToString()));
			double FN       = MathExp.Evaluate(zoneParameters.falseNorthing.Replace("ZONE",zone.ToString()));
			double k_0      = zoneParameters.scaleFactor;
			double e        = Math.Sqrt(ellipsoid.e2);
			double sin_phi_0 = Math.Sin(phi_0);
			double R_0      = ellipsoid.a/ Math.Sqrt(1 - ellipsoid.e2 * Math.Sin(phi_0)* Math.Sin(phi_0));			
			double n        = k_0*R_0*Math.Cos(phi_0)/ sin_phi_0;
			double psi_p    = Math.Tan(Math.PI/4.0 - phi/2.0);
			double psi      = e/2*Math.Log((1+e*Math.Sin(phi))/(1-e*Math.Sin(phi)));
			double psi_p_0  = Math.Tan(Math.PI/4.0 - phi_0/2.0);
			double psi_0    = e/2*Math.Log((1+e*Math.Sin(phi_0))/(1-e*Math.Sin(phi_0)));
			// rho is the distance from the cone apex; at phi = phi_0 the exponent is 0, so rho =
			// n.
			double rho      = n * Math.Exp( (sin_phi_0) * (Math.Log(psi_p) + psi  - Math.Log(psi_p_0) - psi_0));
			// Meridian convergence: the longitude offset is scaled by sin(phi_0), the cone
			// constant of the tangent cone.
			double eta      = sin_phi_0 * (lambda - lambda_0);
			y  = FE + rho* Math.Sin(eta) ;
			x = FN + n - rho* Math.Cos(eta);

			if (Double.IsNaN(y)||Double.IsNaN(x))
				return false;
			else
				return true;
		}
		#endregion

	}
}
