using System;
using System.Xml;

namespace dortavel.geodesy.geosuite.transformer
{
	/// <summary>
	/// Base of the settings (datasets) of every module; saved with the BinaryFormatter as .dat/.glt
	/// files by Serialization.
	/// </summary>
	[Serializable]
	public abstract class TransformerSettings : IComparable, TransSettingsAbstract
	{
		private string _datasetName;

		/// <summary>
		/// 0 when both settings are equal, else -1.
		/// </summary>
		public abstract int CompareTo(object obj);

		public abstract override string ToString();

		/// <summary>
		/// The module that runs these settings; it has a public constructor taking them.
		/// </summary>
		public abstract Type GetTransformerType();

		public virtual string GetDatasetName()
		{
			return _datasetName;
		}

		public virtual void SetDatasetName(string datasetName)
		{
			_datasetName = datasetName;
		}

		/// <summary>
		/// Text of the settings for the log file.
		/// </summary>
		public virtual string ToDetailedString(int padLeft, int lineWidth, bool writeFullPaths)
		{
			return ToString();
		}

		public virtual XmlNode ToXml()
		{
			return null;
		}

		/// <summary>
		/// Global translation E, N, H of the transformation (zeros by default).
		/// </summary>
		public virtual double[] GetCoordinatesOffset()
		{
			return new double[3];
		}

		/// <summary>
		/// Use on raster images: -1 not usable, from 0 usable (1: one image at a time only).
		/// </summary>
		public virtual int CompatibilityWithRasterTransformation
		{
			get { return -1; }
		}
	}
}
