namespace dortavel.geodesy.georef.Projections
{
	/// <summary>

	/// Summary description for Zone.

	/// </summary>
	public struct Zone
	{
		/// <summary>
		/// Numéro de la zone.
		/// </summary>
		public int number;

		/// <summary>
		/// Latitude.
		/// </summary>
		public string latOrigin;

		/// <summary>
		/// Longitude.
		/// </summary>
		public string lonOrigin;

		public string upperParallel;

		public string lowerParallel;

		/// <summary>
		/// Fausse Est.
		/// </summary>
		public string falseEasting;

		/// <summary>
		/// Fausse Nord.
		/// </summary>
		public string falseNorthing;

		/// <summary>
		/// Facteur d'échelle.
		/// </summary>
		public double	scaleFactor;


		/// <summary>

		/// Constructeur.

		/// </summary>

		public Zone(int number, string latOrigin, string lonOrigin, string falseEasting, string falseNorthing, double scaleFactor) 
		{
			this.number		= number;
			this.latOrigin	= latOrigin;
			this.lonOrigin	= lonOrigin;
			// This constructor is for single-origin projections; the standard parallels get the
			// neutral string "0.0".
			this.upperParallel = "0.0";
			this.lowerParallel = "0.0";
			this.falseEasting = falseEasting;
			this.falseNorthing= falseNorthing;
			this.scaleFactor = scaleFactor;
		}

		/// <summary>
		/// Constructeur.
		/// </summary>
		public Zone(int number, string latOrigin, string lonOrigin, string upperParallel, string lowerParallel, string falseEasting, string falseNorthing) 
		{
			this.number		= number;
			this.latOrigin	= latOrigin;
			this.lonOrigin	= lonOrigin;
			this.upperParallel = upperParallel;
			this.lowerParallel = lowerParallel;
			this.falseEasting = falseEasting;
			this.falseNorthing= falseNorthing;
			// Secant-cone zones carry no scale factor; 1.0 keeps the field neutral.
			this.scaleFactor = 1.0;
		}

		/// <summary>
		/// Clone l'objet Zone.
		/// </summary>
		public Zone Clone()
		{
			// The 7-argument constructor forces scaleFactor to 1.0, so it is copied back
			// explicitly to keep the clone exact.
			return new Zone(number, latOrigin, lonOrigin, upperParallel, lowerParallel, falseEasting, falseNorthing) {scaleFactor = scaleFactor};
		}
	}
}
