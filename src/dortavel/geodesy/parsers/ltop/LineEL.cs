/*
 * Parses and writes one 160-column record holding longitude and latitude as separate degree,
 * minute and second fields, plus an optional height. ParseLine and the Set... methods fill the
 * same fields, and PrintLine writes them back in column order. GetCoordinates and SetCoordinates
 * convert between the split angle fields and single decimal values through LTopLine's angle
 * helpers. The To... methods copy the shared attributes into other record types, and ToME starts a
 * record whose type is chosen by a two-letter code.
 */
using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Class to handle l-top standard records for geographic coordinates in degrees, minutes and seconds.
    /// Type: EL   
    /// </summary>
    public class LineEL: LTopLine
    {
        /// <summary>
        /// Text fields keep their padded column width, and the getters trim them.
        /// </summary>
        private string pointName;
        private string pointType;
        private string pointDate;
        private string order;
        private string map;
        /// <summary>
        /// Each angle is held as degrees, minutes and seconds. After ParseLine, degrees and minutes
        /// come from ToInt; after SetCoordinates, all three are doubles.
        /// </summary>
        private Object long_d;
        private Object long_m;
        private Object long_s;
        private Object lat_d;
        private Object lat_m;
        private Object lat_s;
        private string coordSource;
        /// <summary>
        /// The height is optional; a null height makes GetCoordinates report a 2D point.
        /// </summary>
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

        public LineEL(): base()
        {
        }

        /// <summary>
        /// Fields are read by fixed offsets, so input must follow the EL layout exactly; a field
        /// shifted by one column is read as part of its neighbour.
        /// </summary>
        public override void ParseLine(string line)
        {
            // Padding to 160 columns keeps every Substring below inside the string, even for short
            // input.
            line = line.PadRight(160, ' ');

            pointName         = line.Substring(0, 10);                  
            pointType         = line.Substring(10, 4);                 
            pointDate         = line.Substring(14, 8);                    
            order             = line.Substring(22, 4);                
            map               = line.Substring(26, 6);               
                                                                          
            // Longitude uses columns 32-49 (degrees 5, minutes 3, seconds 10), and latitude uses
            // 50-67 with the same widths.
            long_d            = ToInt     (line.Substring(32,5));                  
            long_m            = ToInt     (line.Substring(37,3)); 
            // Minutes and seconds default to zero when absent, so a degrees-only angle such as "
            // 7" converts as 7 degrees 0 minutes 0 seconds. Degrees are left null, which
            // GetCoordinates treats as no position.
            if (long_m == null) {
                long_m = 0;
            }
            long_s            = ToDouble  (line.Substring(40,10)); 
            if (long_s == null) {
                long_s = 0.0;
            }
            lat_d             = ToInt     (line.Substring(50,5));                  
            lat_m             = ToInt     (line.Substring(55,3)); 
            if (lat_m == null) {
                lat_m = 0;
            }
            lat_s             = ToDouble  (line.Substring(58,10));
            if (lat_s == null) {
                lat_s = 0.0;
            }
            coordSource       = line.Substring(68, 4);                
            // The 10-column height and its 4-column source at 82-85 shift every later field 5
            // columns to the right of the Line3D layout.
            h                 = ToDouble  (line.Substring(72, 10)); 
            heightSource      = line.Substring(82, 4);               
            refsysCode        = line.Substring(86, 2);                
            geoidQuote        = ToDouble  (line.Substring(88, 8));               
            geoidSource       = line.Substring(96, 4);              
            ellipsCode        = line.Substring(100, 2);              
            pldETA            = ToDouble  (line.Substring(102, 6));              
            pldXI             = ToDouble  (line.Substring(108, 6));               
            pldSource         = line.Substring(114, 4);                
            pldETA0           = ToDouble  (line.Substring(118, 6));                
            pldXI0            = ToDouble  (line.Substring(124, 6));                
            pldSource0        = line.Substring(130, 4);                
            raumtri           = line.Substring(134, 4);                
            gpsContNumber     = ToInt     (line.Substring(138, 3));                
            gpsFlag           = line.Substring(141, 2);               
            gpsSession        = ToInt     (line.Substring(143, 4));                
            // The reserve is 13 columns here, not 18, so the record still ends at column 160.
            reserve           = line.Substring(147, 13);                        
         
        }

        /// <summary>
        /// Rebuilds the line in ParseLine's column order, reformatting the numbers to fixed
        /// decimals.
        /// </summary>
        public override string PrintLine(int decPlaces)
        {
            string ret = pointName + pointType + pointDate + order + map;
            // Degrees and minutes print without decimals, and seconds print with six decimals in
            // 10 columns; for example, long_s 12.3456 becomes " 12.345600".
            ret += ToString(long_d, "0").PadLeft(5, ' ') +
                   ToString(long_m, "0").PadLeft(3, ' ') + 
                   ToString(long_s, "0.000000").PadLeft(10, ' ') +
                   ToString(lat_d, "0").PadLeft(5, ' ') + 
                   ToString(lat_m, "0").PadLeft(3, ' ') + 
                   ToString(lat_s, "0.000000").PadLeft(10, ' ') +
                   coordSource + 
                   ToString(h, "0.0000").PadLeft(10, ' ') + 
                   heightSource + refsysCode;

            // The geoid quote prints with four decimals in 8 columns; for example, 48.2 becomes "
            // 48.2000".
            ret += ToString (geoidQuote, "0.0000").PadLeft(8, ' ') +
                   geoidSource + ellipsCode;
             // Each deflection value prints with one decimal in 6 columns; for example, -3.2 gives
             // "  -3.2".
             ret += ToString(pldETA, "0.0").PadLeft(6, ' ') + 
                   ToString(pldXI,  "0.0").PadLeft(6, ' ') + pldSource +
                   ToString(pldETA0,"0.0").PadLeft(6, ' ') + 
                   ToString(pldXI0, "0.0").PadLeft(6, ' ') + pldSource0;
            ret += raumtri + 
                   ToString(gpsContNumber, "0").PadLeft(3, ' ') +
                   gpsFlag + 
                   ToString(gpsSession, "0").PadLeft(4, ' ') +
                   reserve.PadRight(13, ' ');
            return ret;
        }

        public override void SetPointAttributes(string pointName, string pointType, 
                                                string pointDate, string order, string map)
        {
            // Point fields are left-aligned to 10, 4, 8, 4 and 6 columns. Longer text is kept
            // whole and widens the record.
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
            // The height source is right-aligned like the other source codes, so "B" becomes "
            // B".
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
            this.pldSource0   = pldSource0.PadLeft(4, ' ');
        }

        public override void SetGPSVariousAttributes(string raumtri, Object gpsContNumber, 
                                            string gpsFlag, Object gpsSession, string reserve)
        {
            // raumtri and gpsFlag are left-aligned, and reserve is padded to the 13 columns that
            // ParseLine reads.
            this.raumtri      = raumtri.PadRight(4, ' ');
            this.gpsContNumber= gpsContNumber;
            this.gpsFlag      = gpsFlag.PadRight(2, ' ');
            this.gpsSession   = gpsSession;
            this.reserve      = reserve.PadRight(13, ' ');
        }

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

            // Returns true when either eta/xi pair is fully present. All six ref values are
            // assigned regardless.
            return ((pldETA != null && pldXI != null) ||
                    (pldETA0 != null && pldXI0 != null));
        }
        public override string GetPointID()
        {
            return pointName + pointType;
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
            // Trimming drops the column padding, so "   A" is returned as "A".
            return heightSource.Trim();
        }

        public override string GetRefsysCode()
        {
            return refsysCode.Trim();
        }

        /// <summary>
        /// The protected setters in this class store values without padding, so callers must supply
        /// the full column width to keep PrintLine aligned.
        /// </summary>
        protected override void SetEllipsoidCode(string code)
        {
            this.ellipsCode = code;
        }

        protected override void SetHeightSource(string source)
        {
            this.heightSource = source;
        }

        public override bool GetCoordinates(ref double x, ref double y, ref double z, ref bool only2d)
        {
            // A position needs both degree fields; after ParseLine, minutes and seconds are never
            // null because of its defaults. Longitude is written to x and latitude to y.
            if (long_d != null && lat_d != null) {
                LTopLine.SexToDecAngle(Convert.ToDouble(long_d), Convert.ToDouble(long_m), Convert.ToDouble(long_s), ref x);
                LTopLine.SexToDecAngle(Convert.ToDouble(lat_d), Convert.ToDouble(lat_m), Convert.ToDouble(lat_s), ref y);

                // Without a height, z is left as the caller passed it, and only2d tells the caller
                // not to use it.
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

        public override void SetCoordinates(Object x, Object y, Object z)
        {
            // The same d, m and s locals serve both angles. Each DecToSexAngle call overwrites all
            // three, so nothing carries over from longitude to latitude.
            double d = 0.0, m = 0.0, s = 0.0;

            // x is taken as longitude and y as latitude, matching the order GetCoordinates returns
            // them in.
            LTopLine.DecToSexAngle(Convert.ToDouble(x), ref d, ref m, ref s);
            long_d = d;
            long_m = m;
            long_s = s;
            LTopLine.DecToSexAngle(Convert.ToDouble(y), ref d, ref m, ref s);
            lat_d = d;
            lat_m = m;
            lat_s = s;
            // z is stored unchanged; passing null marks the point as 2D for GetCoordinates.
            h = z;
        }

        protected override void SetRefsysCode(string code)
        {
            this.refsysCode = code;
        }

        protected override void SetGeoidSource(string source)
        {
            this.geoidSource = source;
        }

        protected override void SetGeoidQuote(Object quote)
        {
            this.geoidQuote = quote;
        }
        public override LTopLine To3D()
        {
            // Only shared attributes are copied, and the height source is dropped because Line3D's
            // setter has no such argument. Coordinates are not transferred and must be set on the
            // result.
            Line3D aLine = new Line3D();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, refsysCode, geoidQuote, geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;

        }
        public override LTopLine ToED()
        {
            LineED aLine = new LineED();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            // Unlike To3D, the height source is passed on here, in the second argument position
            // that Line3D fills with blanks.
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
            // PE and PK targets receive a blank two-character reference-system code and a null
            // fifth argument in their GPS setter.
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
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, null,reserve);
 
            return aLine;
        }

        /// <summary>
        /// Returns null for any type not listed, including a null type, so callers must check the
        /// result. Matching is exact and case-sensitive.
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
            // Only point name and type are copied to the new record; coordinates and all other
            // attributes are not.
            aLine.SetPointAttributes(pointName, pointType);
            return aLine; 
        }
   }
}
