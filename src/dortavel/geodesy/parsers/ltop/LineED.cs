using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Fixed-width record for a geographic point in decimal degrees, with an optional ellipsoidal
    /// height and its own height source.
    /// </summary>
    public class LineED: LTopLine
    {
        private string pointName;
        private string pointType;
        private string pointDate;
        private string order;
        private string map;
        private Object long_d;
        private Object lat_d;
        private string coordSource;
        private Object h;
        private string heightSource;
        private string refsysCode;
        private Object geoidQuote;
        private string geoidSource;
        private string ellipsCode;
        private Object pldETA;
        private Object pldXI;
        private string pldSource;
        private Object pldETA0;
        private Object pldXI0;
        private string pldSource0;
        private string raumtri;
        private Object gpsContNumber;
        private string gpsFlag;
        private Object gpsSession;
        private string reserve;
        public LineED(): base()
        {
        }

        /// <summary>
        /// Column layout, 160 wide: longitude and latitude take 16 characters each from 32 to 64,
        /// then coordSource, then a 10-character height from 68. Every later field sits one column
        /// to the right of its place in Line3D, and the reserve field is 17 characters.
        /// </summary>
        public override void ParseLine(string line)
        {
            line = line.PadRight(160, ' ');

            pointName         = line.Substring(0, 10);                  
            pointType         = line.Substring(10, 4);                 
            pointDate         = line.Substring(14, 8);                    
            order             = line.Substring(22, 4);                
            map               = line.Substring(26, 6);               
                                                                          
            long_d            = ToDouble  (line.Substring(32, 16));             
            lat_d             = ToDouble  (line.Substring(48, 16));                
            coordSource       = line.Substring(64, 4);                
            h                 = ToDouble  (line.Substring(68, 10)); 
            heightSource      = line.Substring(78, 4);               
            refsysCode        = line.Substring(82, 2);                
            geoidQuote        = ToDouble  (line.Substring(84, 8));               
            geoidSource       = line.Substring(92, 4);              
            ellipsCode        = line.Substring(96, 2);              
            pldETA            = ToDouble  (line.Substring(98, 6));              
            pldXI             = ToDouble  (line.Substring(104, 6));               
            pldSource         = line.Substring(110, 4);                
            pldETA0           = ToDouble  (line.Substring(114, 6));                
            pldXI0            = ToDouble  (line.Substring(120, 6));                
            pldSource0        = line.Substring(126, 4);                
            raumtri           = line.Substring(130, 4);                
            gpsContNumber     = ToInt     (line.Substring(134, 3));                
            gpsFlag           = line.Substring(137, 2);               
            gpsSession        = ToInt     (line.Substring(139, 4));                
            reserve           = line.Substring(143, 17);  
         
        }

        public override string PrintLine(int decPlaces)
        {
            string ret = pointName + pointType + pointDate + order + map;
            // Angles are written with 10 decimals in 16 columns. For example, 7.4386249000 fills
            // 12 characters and gets 4 leading spaces.
            ret += ToString (long_d, "0.0000000000").PadLeft(16, ' ') +
                   ToString (lat_d, "0.0000000000"). PadLeft(16, ' ') + 
                   coordSource + ToString(h, "0.0000").PadLeft(10, ' ')
                   + heightSource + refsysCode;

            ret += ToString (geoidQuote, "0.0000").PadLeft(8, ' ') +
                   geoidSource + ellipsCode;
            ret += ToString(pldETA, "0.0").PadLeft(6, ' ') + 
                   ToString(pldXI,  "0.0").PadLeft(6, ' ') + pldSource +
                   ToString(pldETA0,"0.0").PadLeft(6, ' ') + 
                   ToString(pldXI0, "0.0").PadLeft(6, ' ') + pldSource0;
            ret += raumtri + 
                   ToString(gpsContNumber, "0").PadLeft(3, ' ') +
                   gpsFlag + 
                   ToString(gpsSession, "0").PadLeft(4, ' ') +
                   reserve.PadRight(17, ' ');
            return ret;
        }

        public override void SetPointAttributes(string pointName, string pointType, 
                                                string pointDate, string order, string map)
        {
            this.pointName    = pointName.PadRight(10, ' ');
            this.pointType    = pointType.PadRight(4, ' ');
            this.pointDate    = pointDate.PadRight(8, ' ');
            this.order        = order.PadRight(4, ' ');
            this.map          = map.PadRight(6, ' ');
        }
        public override void SetReferenceAttributes(string coordSource, string heightSource, 
                            string refsysCode, Object geoidQuote, string geoidSource, 
                            string ellipsCode)
        {
            this.coordSource  = coordSource.PadLeft(4, ' ');
            this.heightSource = heightSource.PadLeft(4, ' ');
            this.refsysCode   = refsysCode.PadRight(2, ' ');
            this.geoidQuote   = geoidQuote;
            this.geoidSource  = geoidSource.PadLeft(4, ' ');
            this.ellipsCode   = ellipsCode.PadRight(2, ' ');
        }
        public override void SetPLDAttributes(Object pldETA, Object pldXI, string pldSource, 
                                            Object pldETA0, Object pldXI0, string pldSource0)
        {
            this.pldETA       = pldETA;
            this.pldXI        = pldXI;
            this.pldSource    = pldSource.PadLeft(4, ' ');
            this.pldETA0      = pldETA0;
            this.pldXI0       = pldXI0;
            this.pldSource0   = pldSource0.PadLeft(4, ' ');;
        }
        public override void SetGPSVariousAttributes(string raumtri, Object gpsContNumber, 
                                                    string gpsFlag, Object gpsSession, string reserve)
        {
            this.raumtri      = raumtri.PadRight(4, ' ');
            this.gpsContNumber= gpsContNumber;
            this.gpsFlag      = gpsFlag.PadRight(2, ' ');
            this.gpsSession   = gpsSession;
            this.reserve      = reserve.PadRight(17, ' ');
        }

        /// <summary>
        /// Returns true when either deflection pair is complete.
        /// </summary>
        public override bool GetPLDAttributes(ref Object pldETA, ref Object pldXI, 
                                              ref string pldSource, ref Object pldETA0, 
                                              ref Object pldXI0, ref string pldSource0)
        {
            pldETA      = this.pldETA;
            pldXI       = this.pldXI;
            pldSource   = this.pldSource;
            pldETA0     = this.pldETA0;
            pldXI0      = this.pldXI0;
            pldSource0  = this.pldSource0;

            return ((pldETA != null && pldXI != null) ||
                    (pldETA0 != null && pldXI0 != null));
        }
        public override string GetPointID()
        {
            return pointName + pointType;
        }

        public override string GetRefsysCode()
        {
            return refsysCode.Trim();
        }

        public override string GetGeoidSource()
        {
            return geoidSource.Trim();
        }

        public override Object GetGeoidQuote()
        {
            return geoidQuote;
        }

        public override string GetHeightSource()
        {
            return heightSource.Trim();
        }

        /// <summary>
        /// Longitude goes to x and latitude to y. A missing height still counts as a valid
        /// position: only2d is then true and z is left unchanged.
        /// </summary>
        public override bool GetCoordinates(ref double x, ref double y, ref double z, ref bool only2d)
        {
            if (long_d != null && lat_d != null) {
                x = Convert.ToDouble(long_d);
                y = Convert.ToDouble(lat_d);
                if (h != null) {
                    z = Convert.ToDouble(h);
                    only2d = false;
                }
                else {
                    only2d = true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the values without conversion, so x must already be decimal degrees of longitude
        /// and y of latitude.
        /// </summary>
        public override void SetCoordinates(Object x, Object y, Object z)
        {
            long_d = x;
            lat_d = y;
            h = z;
        }

   
        protected override void SetRefsysCode(string code)
        {
            this.refsysCode = code;
        }

        protected override void SetEllipsoidCode(string code)
        {
            this.ellipsCode = code;
        }

        protected override void SetHeightSource(string source)
        {
            this.heightSource = source;
        }

        protected override void SetGeoidSource(string source)
        {
            this.geoidSource = source;
        }

        protected override void SetGeoidQuote(Object quote)
        {
            this.geoidQuote = quote;
        }
        /// <summary>
        /// The 3D target has no height source field, so the height source and height are dropped.
        /// Coordinates are not carried over by any of these conversions.
        /// </summary>
        public override LTopLine To3D()
        {
            Line3D aLine = new Line3D();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, refsysCode, geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        /// <summary>
        /// A new record, so EM and EN records, which derive from this class, become ED records too.
        /// </summary>
        public override LTopLine ToED()
        {
            LineED aLine = new LineED();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, heightSource, refsysCode, geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        public override LTopLine ToEL()
        {
            LineEL aLine = new LineEL();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, heightSource, refsysCode, geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        public override LTopLine ToEM()
        {
            LineEM aLine = new LineEM();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, heightSource, refsysCode, geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        public override LTopLine ToEN()
        {
            LineEN aLine = new LineEN();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, heightSource, refsysCode, geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        public override LTopLine ToPE()
        {
            LinePE aLine = new LinePE();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            // The PE and PK targets receive a blank reference system code and a null extra GPS
            // argument.
            aLine.SetReferenceAttributes(coordSource, heightSource, "  ", geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, null, reserve);

            return aLine;
        }

        public override LTopLine ToPK()
        {
            LinePK aLine = new LinePK();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, heightSource, "  ", geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, null, reserve);

            return aLine;
        }

        /// <summary>
        /// Builds the observation record for the given two-letter type, carrying only the point
        /// name and type. An unrecognised type returns null, so callers must check the result.
        /// </summary>
        public override LTopLine ToME(string type)
        {
            LTopLine aLine = null;
            switch (type) {
                case "LY":
                    aLine = new LineME_LY();
                    break;
                case "LX":
                    aLine = new LineME_LX();
                    break;
                case "LH":
                    aLine = new LineME_LH();
                    break;
                case "YY":
                    aLine = new LineME_YY();
                    break;
                case "XX":
                    aLine = new LineME_XX();
                    break;
                case "EE":
                    aLine = new LineME_EE();
                    break;
                case "NN":
                    aLine = new LineME_NN();
                    break;
                case "HH":
                    aLine = new LineME_HH();
                    break;
                default:
                    return null;
            }
            aLine.SetPointAttributes(pointName, pointType);
            return aLine; 
        }
   }
}
