/*
 * Converts between projected coordinates and longitude/latitude in radians for a Lambert conformal
 * conic projection with two standard parallels, using parameters stored per zone. Both directions
 * first resolve a zone number. When the caller passes zone 0, they evaluate the default-zone
 * expression and write the result back through the ref argument. They then fetch that zone's
 * parameter expressions and evaluate each one after putting the zone number in place of ZONE. Both
 * directions derive the same n, Larg and R_0 from the ellipsoid, so a change to one must be
 * mirrored in the other. An unknown zone or a NaN result makes either method return false.
 */
using System;
using System.Collections;

namespace dortavel.geodesy.georef.Projections.Lambert 
{
	/// <summary>
	/// Conformal Conic Projection Class
	/// </summary>
	public class ConformalConic_Secant : Projection
		
	{
		#region Constructor
		/// <summary>
		/// Standard Constructor for a Conformal Conic Secant Projection
		/// </summary>
		/// <param name="projectionName">Name by which the projection will be referenced</param>
		/// <param name="type">Type of the projection</param>
		/// <param name="defaultZone">Type of the zone</param>
		/// <param name="zones">Zones of the projection</param>
		public ConformalConic_Secant(string projectionName,string type,DefaultZone defaultZone,ArrayList zones)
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
			if (zone == 0)
			{
					// Zone 0 means the zone must be derived: EAST is replaced by the y argument
					// and NORTH by x, and the evaluated value is converted to an int and written
					// back to the caller's zone.
					string tmp = this.defaultZone.projToGeo;
					tmp = tmp.Replace("EAST",y.ToString());
					tmp = tmp.Replace("NORTH",x.ToString());
					zone = Convert.ToInt32(MathExp.Evaluate(tmp));
				
			}
			Zone zoneParameters = GetZoneParameters(zone);
			// A returned number of -1 marks a zone with no parameters; lambda and phi are then
			// left untouched.
			if (zoneParameters.number == -1)
				return false; 
			double lambda_0 =MathExp.Evaluate(zoneParameters.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			double phi_0	=MathExp.Evaluate(zoneParameters.latOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			// The standard parallels are evaluated as plain expressions with no ZONE substitution,
			// unlike the origin and false offsets.
			double phi_1=MathExp.Evaluate(zoneParameters.upperParallel)*Math.PI/180.0;
			double phi_2=MathExp.Evaluate(zoneParameters.lowerParallel)*Math.PI/180.0;
			double FE       =MathExp.Evaluate(zoneParameters.falseEasting.Replace("ZONE",zone.ToString()));
			double FN       =MathExp.Evaluate(zoneParameters.falseNorthing.Replace("ZONE",zone.ToString()));
			// phi0 and phi1 are the two parallels that define the cone; phi2, taken from the
			// zone's latitude of origin, only sets the origin radius R_0.
			double phi1 = phi_1;
			double phi2 = phi_0;
			double phi0 = phi_2;

			double e=Math.Sqrt(ellipsoid.e2);
			// Each psi is the isometric latitude 0.5*(ln((1+sinφ)/(1-sinφ)) - e*ln((1+e sinφ)/(1-e
			// sinφ))), and each R is sqrt(1-e²sin²φ), so a*cosφ/R is the radius of that parallel.
			double psi0    = 0.5*(Math.Log((1+ Math.Sin(phi0))/(1 - Math.Sin(phi0)))-e*Math.Log((1+e*Math.Sin(phi0))/(1 - e*Math.Sin(phi0))));
			double R0      = Math.Sqrt(1-ellipsoid.e2*Math.Pow(Math.Sin(phi0),2.0));
			double psi1    = 0.5*(Math.Log((1+ Math.Sin(phi1))/(1 - Math.Sin(phi1)))-e*Math.Log((1+e*Math.Sin(phi1))/(1 - e*Math.Sin(phi1))));
			double R1      = Math.Sqrt(1-ellipsoid.e2*Math.Pow(Math.Sin(phi1),2.0));
			double psi2    = 0.5*(Math.Log((1+ Math.Sin(phi2))/(1 - Math.Sin(phi2)))-e*Math.Log((1+e*Math.Sin(phi2))/(1 - e*Math.Sin(phi2))));
			// If the two standard parallels coincide, both the logarithm and psi1-psi0 are zero,
			// so n is NaN and the method ends by returning false.
			double n       = Math.Log(R1*Math.Cos(phi0)/(R0*Math.Cos(phi1)))/(psi1-psi0);
			// Larg is the constant for which the cone radius at isometric latitude psi is
			// Larg*exp(-psi*n); R_0 is that radius at the origin latitude.
			double Larg     = ellipsoid.a* Math.Cos(phi0)*Math.Exp(psi0*n)/(R0*n);
			double R_0     = Larg/Math.Exp(psi2*n);
			// yprime and xprime place the point relative to the cone apex, and dividing the apex
			// angle by n turns it back into a longitude offset.
			double yprime  = R_0-x+FN;
			double xprime  = FE-y;
			double katan = Math.Atan(xprime/yprime);
			lambda  = lambda_0 - katan/n;
			double R       = Math.Sqrt(yprime*yprime+xprime*xprime);
			// Inverting R = Larg*exp(-psi*n) gives the isometric latitude, and latin starts at
			// tanh(psi), which is the exact sine of latitude on a sphere.
			double psi     = Math.Log(Larg/R)/n;
			double latin    = (Math.Exp(2*psi)-1)/(Math.Exp(2*psi)+1);
			double oldlat;
			int maxiter=100000;
			for (int iter = 0;iter < maxiter;iter ++)
			{
				// Newton iteration on s = sin(latitude): oldlat is the isometric-latitude error
				// and lat_corr is its derivative 1/(1-s²) - e²/(1-e²s²); the loop stops when a
				// step falls below 1e-14 or after maxiter steps.
				oldlat = 0.5*(Math.Log((1+latin)/(1-latin))-e*Math.Log((1+e*latin)/(1-e*latin)))-psi;
				double lat_corr = 1/(1-Math.Pow(latin,2))-(ellipsoid.e2 / (1- ellipsoid.e2 * Math.Pow(latin,2.0)));
				latin = latin + (-oldlat)/lat_corr;
				if (Math.Abs((-oldlat)/lat_corr)<1e-14)
				{
					break;
				}
			}
			// If latin has left [-1, 1], Asin yields NaN and the method returns false.
			phi = Math.Asin(latin);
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
			if (zone == 0)
			{
				// This is the same zone resolution, but here the expression receives degrees, so a
				// lambda of π/4 is written in as 45.
				string tmp = this.defaultZone.geoToProj;
				tmp = tmp.Replace("LONGITUDE",(lambda*180.0/Math.PI).ToString());
				tmp = tmp.Replace("LATITUDE",(phi*180.0/Math.PI).ToString());
				zone = Convert.ToInt32(MathExp.Evaluate(tmp));
			}
			Zone zoneParameters = GetZoneParameters(zone);
			if (zoneParameters.number == -1)
				return false; 
			double lambda_0 =MathExp.Evaluate(zoneParameters.lonOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			double phi_0	=MathExp.Evaluate(zoneParameters.latOrigin.Replace("ZONE",zone.ToString()))*Math.PI/180.0;
			double phi_1    =MathExp.Evaluate(zoneParameters.upperParallel)*Math.PI/180.0;
			double phi_2    =MathExp.Evaluate(zoneParameters.lowerParallel)*Math.PI/180.0;
			double FE       =MathExp.Evaluate(zoneParameters.falseEasting.Replace("ZONE",zone.ToString()));
			double FN       =MathExp.Evaluate(zoneParameters.falseNorthing.Replace("ZONE",zone.ToString()));
			double phi1 = phi_1;
			double phi2 = phi_0;
			double phi0 = phi_2;
			double e=Math.Sqrt(ellipsoid.e2);

			double psi0    = 0.5*(Math.Log((1+ Math.Sin(phi0))/(1 - Math.Sin(phi0)))-e*Math.Log((1+e*Math.Sin(phi0))/(1 - e*Math.Sin(phi0))));
			double R0      = Math.Sqrt(1-ellipsoid.e2*Math.Pow(Math.Sin(phi0),2.0));
			double psi1    = 0.5*(Math.Log((1+ Math.Sin(phi1))/(1 - Math.Sin(phi1)))-e*Math.Log((1+e*Math.Sin(phi1))/(1 - e*Math.Sin(phi1))));
			double R1      = Math.Sqrt(1-ellipsoid.e2*Math.Pow(Math.Sin(phi1),2.0));
			double psi2    = 0.5*(Math.Log((1+ Math.Sin(phi2))/(1 - Math.Sin(phi2)))-e*Math.Log((1+e*Math.Sin(phi2))/(1 - e*Math.Sin(phi2))));
			double n       = Math.Log(R1*Math.Cos(phi0)/(R0*Math.Cos(phi1)))/(psi1-psi0);
			double Larg     = ellipsoid.a* Math.Cos(phi0)*Math.Exp(psi0*n)/(R0*n);
			double R_0     = Larg/Math.Exp(psi2*n);
			// The point's isometric latitude gives the cone radius R, and the longitude offset
			// times n gives the apex angle. At the origin, R equals R_0 and alpha is 0, so the
			// result is exactly (FE, FN).
			double psi     = 0.5*(Math.Log((1+ Math.Sin(phi))/(1 - Math.Sin(phi)))-e*Math.Log((1+e*Math.Sin(phi))/(1 - e*Math.Sin(phi))));
			double R       = Larg/Math.Exp(psi*n);
			double alpha   = (lambda_0 - lambda)*n;
			y = FE - R * Math.Sin(alpha);
			x = R_0 + FN - R*Math.Cos(alpha);
			if (Double.IsNaN(y)||Double.IsNaN(x))
				return false;
			else
				return true;
		}
		#endregion

	}
}
