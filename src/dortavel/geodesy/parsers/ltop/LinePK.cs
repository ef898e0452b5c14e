using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Auxiliar class to save Pkts' information
    /// </summary>
    public class LinePK : LTopLine
    {
	    #region Attributes
	    private string   pointName	   = null;	//  1 - Punktbezeichnung, NAME 10s
	    private string   pointType	   = null;	//  2 - Punktklasse, ART 4s       
	    private string   pointDate	   = null;	//  3 - (Echt: Registrierdatum Datenbank)  (=JA, dann ausfüllen: Mutationskode, TT.MM.JJJJ)
	    private string   order		   = null;	//  5 - Kreis/Ordnung  05 Anomale Lage, 06 bis 08 (Netzkategorien), A#, P#, T#, Z#, D#, G#, E#, B#, K2, K3, K5, S5, Kn flächenhaft
	    private string   map		   = null;	// 14 - Karte
	    private Object   e			   = null;	// 20 - Ostwert E oder Längengrad in Alpha-Dezimalen, EKOOR 12d
	    private Object   n			   = null;	// 21 - Nordwert N oder Breitengrad in Alpha-Dezimalen, NKOOR 12d
	    private string   coordSource   = null;	// 22 - Herkunft der Koordinaten, HK 4s
	    private Object   h			   = null;	// 23 - Höhenwert H oder Höhe ohne Referenzflächenanschluss in Alpha-Dezimalen, HOEHE 10d
	    private string   heightSource  = null;	// 24 - Herkunft der Höhe, HH 4s
	    private string   coordCode     = null;	// 25 - Art der Koordinaten, ECODE, NCODE 2s
	    private Object   geoidQuote	   = null;	// 26 - Geoidundulation, INVH 8d
	    private string   geoidSource   = null;	// 27 - Herkunft der Geoidundulation, INVH 4s
	    private string   ellipsCode    = null;	// 29 - Herkunft Ellipsoidparameter, ELLIP 2I
	    private Object   pldETA		   = null;	// 31 - Taufehler in ETA, ETAF 6d
	    private Object   pldXI		   = null;	// 32 - Taufehler in XI, XIF 6d	
	    private string   pldSource	   = null;	// 33 - Herkunft Lagegenauigkeit, NEK 4s 
	    private Object   pldETA0	   = null;	// 34 - Taufehler in ETA, ETAF 6d
	    private Object   pldXI0		   = null;	// 35 - Taufehler in XI, XIF 6d	
	    private string   pldSource0    = null;	// 36 - Herkunft Lagegenauigkeit, NEK 4s 
	    private string   raumtri	   = null;	// 37 - Klasse räumliche Triangulation, MLASS 4s	  	
	    private Object   gpsContNumber  = null;	// 41 - Anzahl beteiligte Kontrollpunkte bei Gauss-Krüger-Abbildung, NG 3I
	    private string   gpsFlag	   = null;	// 42 - GPS-Markierung, 01=Arealkontrolle, 02=Arealbereviation,03=Arealneubestimmung, MARK 2I
	    private Object   gpsSession	   = null;	// 44 - GPS-Beobachtungssitzung, STNR 4I
	    private Object   zoneNumber	   = null;	// 45 - Zonennummer bei Gauss-Krüger-Abbildung, ZNR 3I
	    private string   reserve	   = null;	// 49 - Reserve 22s
	    #endregion
	    
	    #region Constructors/Destructor
	    /// <summary>
	    /// Initializes a new instance of the <see cref="LinePK"/> class.
	    /// </summary>
	    public LinePK():base()
	    { }
	    #endregion
	    
	    #region Methods (parsing)
	    /// <summary>
	    /// Parses the LinePK object
	    /// </summary>
	    /// <param name="line">The line to be parsed</param>
        public override void ParseLine(string line)
        {
            // Padding to 160 columns lets every Substring below run on short or truncated lines.
            // Missing trailing fields read as blanks instead of throwing
            // ArgumentOutOfRangeException.
            line = line.PadRight(160, ' ');

            pointName = line.Substring(0, 10);
            pointType = line.Substring(10, 4);
            pointDate = line.Substring(14, 8);
            order = line.Substring(22, 4);
            map = line.Substring(26, 6);
            e = ToDouble(line.Substring(32, 12));
            n = ToDouble(line.Substring(44, 12));
            coordSource = line.Substring(56, 4);
            h = ToDouble(line.Substring(60, 10));
            heightSource = line.Substring(70, 4);
            coordCode = line.Substring(74, 2);
            geoidQuote = ToDouble(line.Substring(76, 8));
            geoidSource = line.Substring(84, 4);
            ellipsCode = line.Substring(88, 2);
            pldETA = ToDouble(line.Substring(90, 6));
            pldXI = ToDouble(line.Substring(96, 6));
            pldSource = line.Substring(102, 4);
            pldETA0 = ToDouble(line.Substring(106, 6));
            pldXI0 = ToDouble(line.Substring(112, 6));
            pldSource0 = line.Substring(118, 4);
            raumtri = line.Substring(122, 4);
            // Count, session and zone are integer fields of 3, 4 and 3 columns, starting at 126,
            // 131 and 135.
            gpsContNumber = ToInt(line.Substring(126, 3));
            gpsFlag = line.Substring(129, 2);
            gpsSession = ToInt(line.Substring(131, 4));
            zoneNumber = ToInt(line.Substring(135, 3));
            // Reserve takes the last 22 columns, 138-159, so the parsed record spans exactly 160
            // characters.
            reserve = line.Substring(138, 22);
        }

        /// <summary>
        /// Prints the line back to LTOP format
        /// </summary>
        /// <param name="decPlaces">Decimal places used to format number values</param>
        /// <returns>The LTOP line</returns>
        public override String PrintLine(int decPlaces)
        {
            // Builds a custom numeric format with decPlaces zeros after the point. For example,
            // decPlaces 3 gives "0.000", so 1234.5 prints as "1234.500". Coordinates, height and
            // geoid use this format.
            String decPlacesFormat = "0." + new String('0', decPlaces);

            // String fields are concatenated as stored. Column alignment depends on the Set...
            // methods or ParseLine having already padded them to their widths.
            String output = pointName + pointType + pointDate + order + map;
            output += ToString(e, decPlacesFormat).PadLeft(12, ' ') + ToString(n, decPlacesFormat).PadLeft(12, ' ') + coordSource +
                ToString(h, decPlacesFormat).PadLeft(10, ' ') + heightSource;
            output += coordCode + ToString(geoidQuote, decPlacesFormat).PadLeft(8, ' ') + geoidSource + ellipsCode;
            // Deflection values always print with one decimal in 6 columns, regardless of
            // decPlaces.
            output += ToString(pldETA, "0.0").PadLeft(6, ' ') + ToString(pldXI, "0.0").PadLeft(6, ' ') + pldSource +
                ToString(pldETA0, "0.0").PadLeft(6, ' ') + ToString(pldXI0, "0.0").PadLeft(6, ' ') + pldSource0;
            // Reserve is right-padded to 18 here, not to its stored width of 22. Stored values are
            // 22 long after parsing or SetGPSVariousAttributes, and PadRight never shortens, so
            // the output keeps 22 columns.
            output += raumtri + ToString(gpsContNumber, "0").PadLeft(3, ' ') + gpsFlag + ToString(gpsSession, "0").PadLeft(4, ' ') +
                ToString(zoneNumber, "0").PadLeft(3, ' ') + reserve.PadRight(18, ' ');

            return output;
        }
	    #endregion

        #region Methods
        /// <summary>
        /// Sets line data
        /// </summary>
        /// <param name="pointName">Point Name</param>
        /// <param name="pointType">Point Type</param>
        /// <param name="pointDate">Point Date</param>
        /// <param name="order">order</param>
        /// <param name="map">Map</param>
        public override void SetPointAttributes(string pointName, string pointType, string pointDate, string order, string map)
        {
            // Text fields are left-aligned with trailing blanks. A value longer than its width is
            // not cut and will shift every later column. A null argument throws.
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
            this.pointDate = pointDate.PadRight(8, ' ');
            this.order = order.PadRight(4, ' ');
            this.map = map.PadRight(6, ' ');
        }

        /// <summary>
        /// Sets line data
        /// </summary>
        /// <param name="coordSource">Coordinates source</param>
        /// <param name="heightSource">Height source</param>
        /// <param name="coordCode">Coordinates code</param>
        /// <param name="geoidQuote">Geoid quote</param>
        /// <param name="geoidSource">Geoid source</param>
        /// <param name="ellipsCode">Ellipsoid code</param>
        public override void SetReferenceAttributes(string coordSource, string heightSource, string coordCode, Object geoidQuote,
            string geoidSource, string ellipsCode)
        {
            // Source fields are right-aligned, using PadLeft, while the code fields are
            // left-aligned, using PadRight. The printed line keeps whichever alignment is chosen
            // here.
            this.coordSource = coordSource.PadLeft(4, ' ');
            this.heightSource = heightSource.PadLeft(4, ' ');
            this.coordCode = coordCode.PadRight(2, ' ');
            this.geoidQuote = geoidQuote;
            this.geoidSource = geoidSource.PadLeft(4, ' ');
            this.ellipsCode = ellipsCode.PadRight(2, ' ');
        }

        /// <summary>
        /// Sets line data PLD attributes
        /// </summary>
        /// <param name="pldETA">PLD ETA</param>
        /// <param name="pldXI">PLD XI</param>
        /// <param name="pldSource">PLD source</param>
        /// <param name="pldETA0">PLD ETA0</param>
        /// <param name="pldXI0">PLD XI0</param>
        /// <param name="pldSource0">PLD source 0</param>
        public override void SetPLDAttributes(Object pldETA, Object pldXI, string pldSource, Object pldETA0, Object pldXI0, string pldSource0)
        {
            // Numeric values are stored as given, null included, and are formatted only when
            // PrintLine runs.
            this.pldETA = pldETA;
            this.pldXI = pldXI;
            this.pldSource = pldSource.PadLeft(4, ' ');
            this.pldETA0 = pldETA0;
            this.pldXI0 = pldXI0;
            this.pldSource0 = pldSource0.PadLeft(4, ' ');
        }

        /// <summary>
        /// Sets line data various GPS attributes
        /// </summary>
        /// <param name="raumtri">Raum Triangulation</param>
        /// <param name="gpsContNumber">GPS cont Number</param>
        /// <param name="gpsFlag">GPS Flag</param>
        /// <param name="gpsSession">GPS Session</param>
        /// <param name="zoneNumber">Zone Number</param>
        /// <param name="reserve">Reserved field</param>
        public override void SetGPSVariousAttributes(string raumtri, Object gpsContNumber, string gpsFlag,
            Object gpsSession, Object zoneNumber, string reserve)
        {
            this.raumtri = raumtri.PadRight(4, ' ');
            this.gpsContNumber = gpsContNumber;
            this.gpsFlag = gpsFlag.PadRight(2, ' ');
            this.gpsSession = gpsSession;
            this.zoneNumber = zoneNumber;
            this.reserve = reserve.PadRight(22, ' ');
        }

        /// <summary>
        /// Gets the PLD attributes
        /// </summary>
        /// <param name="pldETA">PLD ETA</param>
        /// <param name="pldXI">PLD XI</param>
        /// <param name="pldSource">PLD Source</param>
        /// <param name="pldETA0">PLD ETA 0</param>
        /// <param name="pldXI0">PLD XI 0</param>
        /// <param name="pldSource0">PLD Source 0</param>
        /// <returns><c>true</c> if there is PLD valid data</returns>
        public override bool GetPLDAttributes(ref Object pldETA, ref Object pldXI, ref string pldSource, ref Object pldETA0,
            ref Object pldXI0, ref string pldSource0)
        {
            pldETA = this.pldETA;
            pldXI = this.pldXI;
            pldSource = this.pldSource;
            pldETA0 = this.pldETA0;
            pldXI0 = this.pldXI0;
            pldSource0 = this.pldSource0;

            // Returns true when at least one ETA/XI pair has both values present. A pair with only
            // one of its two values does not count.
            return ((pldETA != null) && (pldXI != null)) || ((pldETA0 != null) && (pldXI0 != null));
        }

        /// <summary>
        /// Gets the point identifier
        /// </summary>
        /// <returns>The point identifier</returns>
        public override string GetPointID()
        {
            // The identifier is the padded name followed by the padded type, 14 characters in
            // total. Comparisons therefore depend on the trailing blanks.
            return pointName + pointType;
        }

        /// <summary>
        /// Gets the coordinate code
        /// </summary>
        /// <returns>The coordinate code</returns>
        public override string GetCoordCode()
        {
            // Trimmed, so callers get the bare code without column padding.
            return coordCode.Trim();
        }

        /// <summary>
        /// Gets the geoid's model source
        /// </summary>
        /// <returns>The geoid's model source</returns>
        public override string GetGeoidSource()
        {
            return geoidSource.Trim();
        }

        /// <summary>
        /// Gets the geoid's quota
        /// </summary>
        /// <returns>The geoid's quota</returns>
        public override Object GetGeoidQuote()
        {
            return geoidQuote;
        }

        /// <summary>
        /// Gets the height source
        /// </summary>
        /// <returns>The height source</returns>
        public override string GetHeightSource()
        {
            return heightSource.Trim();
        }

        /// <summary>
        /// Gets the zone number
        /// </summary>
        /// <returns>The zone number</returns>
        public override Object GetZone()
        {
            return zoneNumber;
        }

        /// <summary>
        /// Gets the coordinates
        /// </summary>
        /// <param name="x">the X coordinate</param>
        /// <param name="y">the Y coordinate</param>
        /// <param name="z">the Z coordinate</param>
        /// <param name="only2d">if set to <c>true</c> it's a 2D coordinate</param>
        /// <returns><c>true</c> if it has valid coordinates</returns>
        public override bool GetCoordinates(ref double x, ref double y, ref double z, ref bool only2d)
        {
            // Both E and N must be present, otherwise false is returned and the ref arguments are
            // left untouched. z is written only when a height exists, and only2d reports which
            // case occurred.
            if ((e != null) && (n != null))
            {
                x = Convert.ToDouble(e);
                y = Convert.ToDouble(n);

                if (h != null)
                {
                    z = Convert.ToDouble(h);
                    only2d = false;
                }
                else
                    only2d = true;

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Sets the coordinates
        /// </summary>
        /// <param name="x">the X coordinate</param>
        /// <param name="y">the Y coordinate</param>
        /// <param name="z">the Z coordinate</param>
        public override void SetCoordinates(Object x, Object y, Object z)
        {
            // Values are stored without conversion. Null clears a coordinate, so GetCoordinates
            // will then report none or a 2D point.
            e = x;
            n = y;
            h = z;
        }

        /// <summary>
        /// Sets the coordinate code
        /// </summary>
        /// <param name="code">The coordinate code</param>
        protected override void SetCoordCode(string code)
        {
            // Unlike the public setters, these protected setters store the value without padding.
            // Callers must supply field-width text, or the columns shift in PrintLine.
            coordCode = code;
        }

        /// <summary>
        /// Sets the geoid source
        /// </summary>
        /// <param name="source">The source</param>
        protected override void SetGeoidSource(string source)
        {
            geoidSource = source;
        }

        /// <summary>
        /// Sets the geoid quote
        /// </summary>
        /// <param name="quote">The quote</param>
        protected override void SetGeoidQuote(Object quote)
        {
            geoidQuote = quote;
        }

        /// <summary>
        /// Sets the ellipsoid code
        /// </summary>
        /// <param name="code">the code</param>
        protected override void SetEllipsoidCode(string code)
        {
            ellipsCode = code;
        }

        /// <summary>
        /// Sets the height source
        /// </summary>
        /// <param name="source">the source</param>
        protected override void SetHeightSource(string source)
        {
            heightSource = source;
        }

        /// <summary>
        /// Sets the zone number
        /// </summary>
        /// <param name="zone">the zone</param>
        protected override void SetZone(Object zone)
        {
            zoneNumber = zone;
        }

        /// <summary>
        /// Transforms this line to a 3D line
        /// </summary>
        /// <returns>The 3D line</returns>
        public override LTopLine To3D()
        {
            // Height source, zone number and the coordinate code are not handed to the 3D line.
            // The coordinate code becomes two blanks.
            Line3D newLine = new Line3D();
            newLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            newLine.SetReferenceAttributes(coordSource, "  ", geoidQuote, geoidSource, ellipsCode);
            newLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            newLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return newLine;
        }

        /// <summary>
        /// Transforms this line to an Ellipsoidal line
        /// </summary>
        /// <returns>The Ellipsoidal line</returns>
        public override LTopLine ToED()
        {
            LineED newLine = new LineED();
            newLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            // The conversions to ED, EL, EM and EN keep the height source, blank the coordinate
            // code and drop the zone. Only ToPE keeps the coordinate code and the zone.
            newLine.SetReferenceAttributes(coordSource, heightSource, "  ", geoidQuote, geoidSource, ellipsCode);
            newLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            newLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return newLine;
        }

        /// <summary>
        /// Transforms this line to a Cartesian line
        /// </summary>
        /// <returns>The Cartesian line</returns>
        public override LTopLine ToEL()
        {
            LineEL newLine = new LineEL();
            newLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            newLine.SetReferenceAttributes(coordSource, heightSource, "  ", geoidQuote, geoidSource, ellipsCode);
            newLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            newLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return newLine;
        }

        /// <summary>
        /// Transforms this line to a Military line
        /// </summary>
        /// <returns>The Military line</returns>
        public override LTopLine ToEM()
        {
            LineEM newLine = new LineEM();
            newLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            newLine.SetReferenceAttributes(coordSource, heightSource, "  ", geoidQuote, geoidSource, ellipsCode);
            newLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            newLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return newLine;
        }

        /// <summary>
        /// Transforms this line to a Geographic line
        /// </summary>
        /// <returns>The Geographic line</returns>
        public override LTopLine ToEN()
        {
            LineEN newLine = new LineEN();
            newLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            newLine.SetReferenceAttributes(coordSource, heightSource, "  ", geoidQuote, geoidSource, ellipsCode);
            newLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            newLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return newLine;
        }

        /// <summary>
        /// Transforms this line to a Projectes line
        /// </summary>
        /// <returns>The Projectes line</returns>
        public override LTopLine ToPE()
        {
            LinePE newLine = new LinePE();
            newLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            newLine.SetReferenceAttributes(coordSource, heightSource, coordCode, geoidQuote, geoidSource, ellipsCode);
            newLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            newLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, zoneNumber, reserve);

            return newLine;
        }

        /// <summary>
        /// Transforms this line into a new Observation Line of the DataArray
        /// </summary>
        /// <param name="type">the Measurement type</param>
        /// <returns>The new line</returns>
        public override LTopLine ToME(String type)
        {
            // Only these eight observation types are supported. Any other type returns null, so
            // callers must check for null.
            LTopLine newLine = null;

            switch (type)
            {
                case "LY":
                    newLine = new LineME_LY();
                    break;

                case "LX":
                    newLine = new LineME_LX();
                    break;

                case "LH":
                    newLine = new LineME_LH();
                    break;

                case "YY":
                    newLine = new LineME_YY();
                    break;

                case "XX":
                    newLine = new LineME_XX();
                    break;

                case "EE":
                    newLine = new LineME_EE();
                    break;

                case "NN":
                    newLine = new LineME_NN();
                    break;

                case "HH":
                    newLine = new LineME_HH();
                    break;

                default:
                    return null;
            }

            // The new observation line gets only the point's name and type. All measurement fields
            // keep the defaults of that class.
            newLine.SetPointAttributes(pointName, pointType);

            return newLine;
        }
        #endregion
    }
}
