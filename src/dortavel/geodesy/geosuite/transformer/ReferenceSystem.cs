using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite.transformer
{
	public class ReferenceSystem
	{
		/// <summary>
		/// Default constructor of class ReferenceSystem
		/// </summary>
		public ReferenceSystem()
		{}
	}

	/// <summary>
	/// Exception class--Indicates have an error about invalid reference system.  
	/// </summary>
	public class InvalidReferenceSystemException : System.Exception
	{
		/// <summary>
		/// The message goes unchanged to Exception.
		/// </summary>
		public InvalidReferenceSystemException(string message) : base(message) {}
	}
}
