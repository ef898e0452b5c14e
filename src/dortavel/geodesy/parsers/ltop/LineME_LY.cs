using System;
using System.Collections;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von LX/LY/LH Messzeilen im LTOP-Format.
    /// </summary>
    public class LineME_LY : LTopLine{
        private string measType;
        private string pointName;
        private string pointType;
        private object coordMeasured;
        private object coordMS;

        public LineME_LY(){
            measType = "LY";
        }
        public override void ParseLine(string line){
            line = line.PadRight(90, ' ');
            // 2 characters for the measurement type, fixed 'LY'
            measType = line.Substring(0, 2);
            // 10 characters for the point's name
            pointName = line.Substring(2, 10);
            // 4 characters for the point's type
            pointType = line.Substring(12, 4);
            // 13 characters for the measured coordinate (2-dimensional Gauss-X, Y unknown)
            coordMeasured = ToDouble(line.Substring(23, 13));
            // 6 characters for the mean square
            coordMS = ToDouble(line.Substring(36, 6));
        }
        public override string PrintLine(int decPlaces) {
            // The printed line is 42 columns long; the 7 blank columns put the coordinate back at
            // column 23.
            string format = "0." + new String('0', decPlaces); 			string line = measType + pointName + pointType + new String(' ', 7) +  ToString(coordMeasured, format).PadLeft(13) + ToString(coordMS).PadLeft(6);  return line;
        }  //################################################
        // Spezielle Set()-Methoden
        public void SetMeasType(string measType){this.measType = measType;}
        //###########################################
        // Shared Operations
        public override object GetMeasure(){return coordMeasured;}
        public override void SetMeasure(object measure){coordMeasured = measure;}

        //###########################################
        public override string GetPointID(){return pointName + pointType;}
        //###########################################
        /// <summary>
        /// Messungs-Koordinaten abfragen
        /// </summary>
        /// <param name="lines">noch nicht abgearbeitete Zeilen (nach der letzten abgearbeiteten)</param>
        /// <param name="x">Wert X</param>
        /// <param name="y">Wert Y</param>
        /// <param name="z">Wert Z</param>
        /// <param name="only2d">2D gemessen x/y? true=nur x/y/false=x/y/z</param>
        /// <returns>Punkt wurde definiert</returns>
        public override bool GetCoordinates(ref ArrayList lines, ref double x, ref double y, ref double z, ref bool only2d)
        {
            // Here LY is the first record of a triple: its own value becomes x, the following LX
            // value becomes y, and an LH value becomes z.
            if(coordMeasured != null)
            {
                x = Convert.ToDouble(coordMeasured);
                //----------------------------------------
                // Folgende Zeile holen
                LTopLine oLine = this.NextLine(ref lines);
                if(oLine != null)
                {
                    // The LX record must come right after this one and have the same point ID, or
                    // the point counts as undefined.
                    if((oLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_LX") && (this.GetPointID() == oLine.GetPointID()))
                    {
                        if(oLine.GetMeasure() != null)
                        {
                            y = Convert.ToDouble(oLine.GetMeasure());
                            //----------
                            // nächste Zeile holen (höhen?)
                            LTopLine nxtLine = oLine.NextLine(ref lines);
                            // When no line follows the LX record, z and only2d keep the caller's
                            // values.
                            if(nxtLine != null)
                            {
                                // Any record other than a matching LH record makes the point 2D
                                // with z set to 0.
                                if((nxtLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_LH") && (this.GetPointID() == nxtLine.GetPointID()))
                                {
                                    if(nxtLine.GetMeasure() != null)
                                    {
                                        only2d = false;
                                        z = Convert.ToDouble(nxtLine.GetMeasure());
                                    }
                                    else
                                    {
                                        only2d = true;
                                        z = 0;
                                    }
                                }
                                else
                                {
                                    only2d = true;
                                    z = 0;
                                }
                            }
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
        
        /// <summary>
        /// N/H-Richtungs-Zeilen abfragen/zurückgeben
        /// </summary>
        /// <param name="lines">noch nicht abgearbeitete Zeilen (nach der letzten abgearbeiteten)</param>
        /// <param name="oLineN">ME_NN-Zeile bzw. ungesetzt</param>
        /// <param name="oLineH">ME_HH-Zeile bzw. ungesetzt</param>
        public override void GetNHLines(ref ArrayList lines, ref LTopLine oLineN, ref LTopLine oLineH)
        {
            // oLineN is the matching LX record or null; oLineH is changed only when LX matched.
            oLineN = this.NextLine(ref lines);
            if(oLineN != null)
            {
                if(oLineN.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_LX" && oLineN.GetPointID() == this.GetPointID())
                {
                    // The LH record is accepted only when it comes right after the LX record and
                    // has the same point ID.
                    oLineH = oLineN.NextLine(ref lines);
                    if(oLineH != null)
                        if(oLineH.GetType().ToString() != "dortavel.geodesy.parsers.ltop.LineME_LH" || this.GetPointID() != oLineH.GetPointID())
                            oLineH = null;
                }
                else
                    oLineN = null;
            }
        }
        
        /// <summary>
        /// Punkt-Attribute setzen
        /// </summary>
        /// <param name="pointName">Punktname</param>
        /// <param name="pointType">Punkt-Typ</param>
        public override void SetPointAttributes(string pointName, string pointType){
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
        }

        /// <summary>
        /// Koordinaten ändern
        /// </summary>
        /// <param name="lines">noch nicht abgearbeitete Zeilen (nach der letzten abgearbeiteten)</param>
        public override void SetCoordinates(ref ArrayList lines, object x, object y, object z) {
            // The record types and point IDs are checked here, so the next LX and LH records are
            // overwritten only when they belong to the same point.
            SetMeasure(x);
            //----------
            // nächste Zeile holen
            LTopLine oLine = this.NextLine(ref lines);
            if(oLine != null)
            {
                if(oLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_LX" && this.GetPointID() == oLine.GetPointID()){
                    oLine.SetMeasure(y);
                    //----------
                    // nächste Zeile holen (höhen?)
                    LTopLine nxtLine = oLine.NextLine(ref lines);
                    if(nxtLine != null){
                        if(nxtLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_LH" && this.GetPointID() == nxtLine.GetPointID()){
                            nxtLine.SetMeasure(z);
                        }
                    }
                }
            }
        }
        //###########################################
        // erben die Instanz zu einem anderen Typ
        public override LTopLine ToPK(){
            // Only name and type are carried over; every other attribute starts empty or null, and
            // the coordinate is not copied.
            LinePK newLine = new LinePK();
            newLine.SetPointAttributes(pointName, pointType, "", "", "");
            newLine.SetReferenceAttributes("", "", "", null, "", "");
            newLine.SetPLDAttributes(null, null, "", null, null, "");
            newLine.SetGPSVariousAttributes("", null, "", null, null, "");
            return newLine;
        }
        public override LTopLine ToPE(){
            LinePE newLine = new LinePE();
            newLine.SetPointAttributes(pointName, pointType, "", "", "");
            newLine.SetReferenceAttributes("", "", "", null, "", "");
            newLine.SetPLDAttributes(null, null, "", null, null, "");
            newLine.SetGPSVariousAttributes("", null, "", null, null, "");
            return newLine;
        }
    }
}
