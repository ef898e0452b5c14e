/*
 * Holds lower and upper bounds for three coordinate axes, for three coordinate differences and for
 * a length. Every bound starts at the matching extreme of double, so a new filter places no limit
 * on any value. IsNull reports whether the filter still has all of these defaults.
 */
using System;

namespace dortavel.geodesy.drawing
{

	[Serializable]
	public class DrawFilter
	{
		#region VARIABLES

		/// <summary>
		/// Each array holds one bound per axis, indexed 0 to 2.
		/// </summary>
		private double[] _coordinatesMin = new double[] { double.MinValue, double.MinValue, double.MinValue };
		private double[] _coordinatesMax = new double[] { double.MaxValue, double.MaxValue, double.MaxValue };
		private double[] _differencesMin = new double[] { double.MinValue, double.MinValue, double.MinValue };
		private double[] _differencesMax = new double[] { double.MaxValue, double.MaxValue, double.MaxValue };
		private double _lengthMin = double.MinValue;
		private double _lengthMax = double.MaxValue;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// The setter stores the caller's array itself, so later edits to that array change the
		/// filter. IsNull reads indices 0 to 2, so an array shorter than three makes it throw.
		/// </summary>
		internal double[] CoordinatesMin
		{
			get { return _coordinatesMin; }
			set { _coordinatesMin = value; }
		}

		internal double[] CoordinatesMax
		{
			get { return _coordinatesMax; }
			set { _coordinatesMax = value; }
		}

		internal double[] DifferencesMin
		{
			get { return _differencesMin; }
			set { _differencesMin = value; }
		}

		internal double[] DifferencesMax
		{
			get { return _differencesMax; }
			set { _differencesMax = value; }
		}

		internal double LengthMin
		{
			get { return _lengthMin; }
			set { _lengthMin = value; }
		}

		internal double LengthMax
		{
			get { return _lengthMax; }
			set { _lengthMax = value; }
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Returns true only when all fourteen bounds still equal their defaults. Narrowing any
		/// single bound makes it false.
		/// </summary>
		internal bool IsNull()
		{
			if (
				_coordinatesMin[0] == double.MinValue &&
				_coordinatesMin[1] == double.MinValue &&
				_coordinatesMin[2] == double.MinValue &&
				_coordinatesMax[0] == double.MaxValue &&
				_coordinatesMax[1] == double.MaxValue &&
				_coordinatesMax[2] == double.MaxValue &&
				_differencesMin[0] == double.MinValue &&
				_differencesMin[1] == double.MinValue &&
				_differencesMin[2] == double.MinValue &&
				_differencesMax[0] == double.MaxValue &&
				_differencesMax[1] == double.MaxValue &&
				_differencesMax[2] == double.MaxValue &&
				_lengthMin == double.MinValue &&
				_lengthMax == double.MaxValue
				)
				return true;

			return false;
		}

		#endregion
	}

}
