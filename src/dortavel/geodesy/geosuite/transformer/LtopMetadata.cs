/*
 * Bundles a Geometry with format, position-code and height-code strings in an immutable struct:
 * the constructor stores all four as given, and read-only properties return them, with FormatName
 * exposing the format field.
 */
namespace dortavel.geodesy.geosuite.transformer
{
	public struct LtopMetadata
	{
		#region Fields

		private Geometry _geometry;
		private string _format;
		private string _positionCode;
		private string _heightCode;
		#endregion

		#region Constructors

		public LtopMetadata(Geometry geometry, string format, string posCode, string heightCode) 
		{
			_geometry = geometry;
			_format = format;
			_positionCode = posCode;
			_heightCode = heightCode;
		}

		#endregion

		#region Properties

		public Geometry Geometry
		{
			get { return _geometry; }
		}

		public string FormatName
		{
			get { return _format; }
		}

		public string PositionCode
		{
			get { return _positionCode; }
		}

		public string HeightCode
		{
			get { return _heightCode; }
		}
		#endregion
	}
}
