/*
 * Parses and writes one fixed-width 160-column record of Cartesian X, Y and Z coordinates,
 * splitting the line into text and numeric fields and rebuilding it in the same column layout.
 * ParseLine and the Set... methods fill the same private fields, so a line can be read from a file
 * or built field by field before PrintLine concatenates it again. Text fields are kept padded to
 * their column width, which is why the getters trim them. The To... methods copy the shared
 * attributes into other record types through those types' setters.
 */
using System;

namespace dortavel.geodesy.parsers.ltop
{
    public class Line3D: LTopLine
    {
        /// <summary>
        /// Text fields keep their full column width including padding; after ParseLine or
        /// SetPointAttributes, pointName is 10 characters.
        /// </summary>
        private string pointName;
        private string pointType;
        private string pointDate;
        private string order;
        private string map;
        /// <summary>
        /// x, y and z hold boxed numbers or null; a null in any of them makes GetCoordinates report
        /// that no position is present.
        /// </summary>
        private Object x;
        private Object y;
        private Object z;
        private string coordSource;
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

        public Line3D(): base()
        {
        }

        /// <summary>
        /// Fields are cut at fixed column offsets. A short line is accepted because of the padding
        /// below, but anything past column 159 of a longer line is ignored.
        /// </summary>
        public override void ParseLine(string line)
        {
            // Padding to 160 columns keeps every Substring below inside the string, so missing
            // trailing fields are read as blanks instead of throwing.
            line = line.PadRight(160, ' ');

            pointName         = line.Substring(0, 10);
            pointType         = line.Substring(10, 4);
            pointDate         = line.Substring(14, 8);
            order             = line.Substring(22, 4);
            map               = line.Substring(26, 6);
                                           
            // Each coordinate takes 15 columns: X at 32-46, Y at 47-61 and Z at 62-76. The later
            // offsets follow on directly and end with the 18-column reserve at 142-159.
            x                 = ToDouble  (line.Substring(32, 15));                 
            y                 = ToDouble  (line.Substring(47, 15));      
            z                 = ToDouble  (line.Substring(62, 15));                   
            coordSource       = line.Substring(77, 4);                
            refsysCode        = line.Substring(81, 2);                
            geoidQuote        = ToDouble  (line.Substring(83, 8));               
            geoidSource       = line.Substring(91, 4);              
            ellipsCode        = line.Substring(95, 2);              
            pldETA            = ToDouble  (line.Substring(97, 6));              
            pldXI             = ToDouble  (line.Substring(103, 6));               
            pldSource         = line.Substring(109, 4);                
            pldETA0           = ToDouble  (line.Substring(113, 6));                
            pldXI0            = ToDouble  (line.Substring(119, 6));                
            pldSource0        = line.Substring(125, 4);                
            raumtri           = line.Substring(129, 4);                
            gpsContNumber     = ToInt     (line.Substring(133, 3));                
            gpsFlag           = line.Substring(136, 2);               
            gpsSession        = ToInt     (line.Substring(138, 4));                
            reserve           = line.Substring(142, 18);  
        }

        /// <summary>
        /// Rebuilds the line in the same field order and widths that ParseLine reads.
        /// </summary>
        public override string PrintLine(int decPlaces)
        {
            // The five point fields are already padded, so together they fill columns 0-31 without
            // further formatting.
            string ret = pointName + pointType + pointDate + order + map;

            // Coordinates are right-aligned with five decimals; for example, 2600000.5 becomes
            // "2600000.50000" padded to 15 columns. PadLeft never shortens text, so a wider value
            // pushes every later field to the right.
            ret += ToString (x, "0.00000").PadLeft(15, ' ') + 
                   ToString (y, "0.00000").PadLeft(15, ' ') +
                   ToString (z, "0.00000").PadLeft(15, ' ') +
                   coordSource + refsysCode;
            // The geoid quote gets four decimals in 8 columns; for example, 47.5 becomes "
            // 47.5000".
            ret += ToString (geoidQuote, "0.0000").PadLeft(8, ' ') +
                   geoidSource + ellipsCode;
            // Deflection values get one decimal in 6 columns; for example, 2.4 prints as "   2.4".
            ret += ToString(pldETA, "0.0").PadLeft(6, ' ') + 
                   ToString(pldXI,  "0.0").PadLeft(6, ' ') + pldSource +
                   ToString(pldETA0,"0.0").PadLeft(6, ' ') + 
                   ToString(pldXI0, "0.0").PadLeft(6, ' ') + pldSource0;
            // Integer fields print without decimals, gpsContNumber in 3 columns and gpsSession in
            // 4.
            ret += raumtri + 
                   ToString(gpsContNumber, "0").PadLeft(3, ' ') +
                   gpsFlag + 
                   ToString(gpsSession, "0").PadLeft(4, ' ') +
                   reserve.PadRight(18, ' ');
            return ret;
        }

        public override void SetPointAttributes(string pointName, string pointType, 
                                                string pointDate, string order, string map)
        {
            // Point fields are left-aligned to 10, 4, 8, 4 and 6 columns. Longer text is kept
            // whole and widens the printed record.
            this.pointName    = pointName.PadRight(10, ' ');
            this.pointType    = pointType.PadRight(4, ' ');
            this.pointDate    = pointDate.PadRight(8, ' ');
            this.order        = order.PadRight(4, ' ');
            this.map          = map.PadRight(6, ' ');
        }
        public override void SetReferenceAttributes(string coordSource, string refsysCode,
                                            Object geoidQuote, string geoidSource, string ellipsCode)
        {
            // Source codes are right-aligned with PadLeft, unlike the code fields, so "A" becomes
            // "   A".
            this.coordSource  = coordSource.PadLeft(4, ' ');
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
            // raumtri and gpsFlag are left-aligned, and reserve is padded to the full 18 columns
            // that ParseLine reads.
            this.raumtri      = raumtri.PadRight(4, ' ');
            this.gpsContNumber= gpsContNumber;
            this.gpsFlag      = gpsFlag.PadRight(2, ' ');
            this.gpsSession   = gpsSession;
            this.reserve      = reserve.PadRight(18, ' ');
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

            // Returns true when at least one eta/xi pair is complete; for example, pldETA and
            // pldXI set with pldETA0 null still gives true. The ref values are assigned in either
            // case.
            return ((pldETA != null && pldXI != null) ||
                    (pldETA0 != null && pldXI0 != null));
        }
        public override string GetPointID()
        {
            // Both parts keep their padding, so a parsed line gives a 14-character ID such as "P17
            // " + "A   ".
            return pointName + pointType;
        }
        public override string GetGeoidSource()
        {
            // Trimming removes the column padding, so "  G1" is returned as "G1".
            return geoidSource.Trim();
        }
        public override Object GetGeoidQuote()
        {
            return geoidQuote;
        }
        public override string GetRefsysCode()
        {
            return refsysCode.Trim();
        }

        /// <summary>
        /// All three coordinates must be present. Otherwise the ref arguments are left unchanged
        /// and false is returned. A 3D record never sets only2d to true.
        /// </summary>
        public override bool GetCoordinates(ref double x, ref double y, ref double z, ref bool only2d)
        {
            if (this.x != null && this.y != null && this.z != null) {
                x = Convert.ToDouble(this.x);
                y = Convert.ToDouble(this.y);
                z = Convert.ToDouble(this.z);
                only2d = false;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Values are stored as given, without conversion or padding; a null in any of them makes
        /// GetCoordinates return false.
        /// </summary>
        public override void SetCoordinates(Object x, Object y, Object z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }


        /// <summary>
        /// These protected setters store the code without the 2-column padding that
        /// SetReferenceAttributes applies, so the caller must pass a full-width code to keep
        /// PrintLine's columns aligned.
        /// </summary>
        protected override void SetRefsysCode(string code)
        {
            this.refsysCode = code;
        }

        protected override void SetEllipsoidCode(string code)
        {
            this.ellipsCode = code;
        }

        protected override void SetGeoidQuote(Object quote)
        {
            this.geoidQuote = quote;
        }
        public override LTopLine ToED()
        {
            // Only shared attributes are copied, with a blank 4-column height source because this
            // record has none. Coordinates are not transferred, so the caller must set them on the
            // returned line.
            LineED aLine = new LineED();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, "    ", 
                                         refsysCode, geoidQuote, 
                                         geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;

        }
        public override LTopLine ToEL()
        {
            // Same copy as ToED, into the degree/minute/second record; the position must be set on
            // the result separately.
            LineEL aLine = new LineEL();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, "    ", 
                                         refsysCode, geoidQuote, 
                                         geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        public override LTopLine ToEM()
        {
            LineEM aLine = new LineEM();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, "    ", 
                                         refsysCode, geoidQuote, 
                                         geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        public override LTopLine ToEN()
        {
            LineEN aLine = new LineEN();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, "    ", 
                                         refsysCode, geoidQuote, 
                                         geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, reserve);

            return aLine;
        }

        public override LTopLine ToPE()
        {
            // PE and PK targets receive a blank two-character reference-system code and a
            // six-argument GPS setter whose fifth argument is null, with reserve passed last.
            LinePE aLine = new LinePE();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, "    ", 
                                         "  ", geoidQuote, 
                                         geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, null, reserve);

            return aLine;
        }

        public override LTopLine ToPK()
        {
            LinePK aLine = new LinePK();
            aLine.SetPointAttributes(pointName, pointType, pointDate, order, map);
            aLine.SetReferenceAttributes(coordSource, "    ", 
                                         "  ", geoidQuote, 
                                         geoidSource, ellipsCode);
            aLine.SetPLDAttributes(pldETA, pldXI, pldSource, pldETA0, pldXI0, pldSource0);
            aLine.SetGPSVariousAttributes(raumtri, gpsContNumber, gpsFlag, gpsSession, null, reserve);

            return aLine;
        }
   }
}
