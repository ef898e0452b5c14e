using System;
using System.Globalization;

namespace dortavel.geodesy.parsers.ili
{
	/// <summary>
	/// DOMAIN Name = type; A domain keeps its type text; a geometry domain (COORD2, COORD3, or a
	/// line or surface built on one) also names its geometry type: POINT, POLYLINE, SURFACE, AREA
	/// or POLITEM.
	/// </summary>
	public class Domain
	{
		protected string name;
		protected Domain extendedDomain;
		protected string definition;
		protected string geometry;

		public Domain() { }

		public Domain(string name, Domain extendedDomain) : this(name, extendedDomain, null) { }

		public Domain(string name, Domain extendedDomain, string definition)
		{
			this.name = name;
			this.extendedDomain = extendedDomain;
			this.definition = definition;
		}

		public string GetName() { return name; }

		public void SetName(string name) { this.name = name; }

		/// <summary>
		/// The geometry type, or null for a domain that is no geometry.
		/// </summary>
		public string GetGeometry() { return geometry; }

		public void SetGeometry(string geometry) { this.geometry = geometry; }

		/// <summary>
		/// A copy that can be renamed or given another geometry type on its own.
		/// </summary>
		public Domain Duplicate() { return (Domain)MemberwiseClone(); }

		/// <summary>
		/// The number format that keeps the decimals of a bound as written: "600000.000" gives
		/// "0.000", "600000" gives "0". A bound that is no number throws.
		/// </summary>
		protected static string GetFormat(string bound)
		{
			Convert.ToDouble(bound, CultureInfo.InvariantCulture);
			string digits = bound.Replace("-", "");
			return digits.IndexOf(".") >= 0 ? "0." + new String('0', digits.Length - digits.IndexOf(".") - 1) : "0";
		}
	}

	/// <summary>
	/// COORD2 xmin ymin xmax ymax: plane coordinates, written with the decimals of the bounds.
	/// </summary>
	public class COORD2 : Domain
	{
		protected string eastFormat;
		protected string northFormat;

		public COORD2(string name, string geometry, string xmin, string xmax, string ymin, string ymax) : base(name, null)
		{
			this.geometry = geometry;
			eastFormat = GetFormat(xmin);
			GetFormat(xmax);
			northFormat = GetFormat(ymin);
			GetFormat(ymax);
		}

		public string GetEastFormat() { return eastFormat; }

		public string GetNorthFormat() { return northFormat; }
	}

	/// <summary>
	/// COORD3 xmin ymin zmin xmax ymax zmax: coordinates with height.
	/// </summary>
	public class COORD3 : COORD2
	{
		protected string heightFormat;

		public COORD3(string name, string geometry, string xmin, string xmax, string ymin, string ymax, string zmin, string zmax) : base(name, geometry, xmin, xmax, ymin, ymax)
		{
			heightFormat = GetFormat(zmin);
			GetFormat(zmax);
		}

		public string GetHeightFormat() { return heightFormat; }
	}
}
