using System;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// Error in a parameter grid or its controllers.
	/// </summary>
	public class GridBaseException : Exception
	{
		public GridBaseException(string message) : base("GridBaseException !! " + message) { }

		public GridBaseException(object obj, string message) : base("GridBaseException, " + obj.GetType().Name + " !! " + message) { }
	}
}
