using System;
using System.Collections;
namespace dortavel.geodesy.parsers.ltop {
    /// <summary>
    /// Klasse zum Verarbeiten von Koordinaten-Messzeilen im LTOP-Format.
    /// </summary>
    public class LineME_EE : LTopLine{
        private string measType;
        private string pointName;
        private string pointType;
        private object valueMeasured;
        private object valueMS;
        private object obsGroup;
        private object instrHeight;
        private object reflectHeight;
        private object centerMS;

        public LineME_EE(){
            measType = "EE";
        }
        public override void ParseLine(string line){
            // Padding to 90 columns lets every fixed Substring below succeed on short lines;
            // without it a line ending before column 90 would throw on the center mean square
            // field.
            line = line.PadRight(90, ' ');
            // 2 characters for the measurement type, fixed 'EE'
            measType = line.Substring(0, 2);
            // 10 characters for the point's name
            pointName = line.Substring(2, 10);
            // 4 characters for the point's type
            pointType = line.Substring(12, 4);
            // 13 characters for the measured value
            valueMeasured = ToDouble(line.Substring(23, 13));
            // 6 characters for the mean square
            valueMS = ToDouble(line.Substring(36, 6));
            // 4 characters for the observation group
            obsGroup = ToInt(line.Substring(42, 4));
            // 6 characters for the instrument height
            instrHeight = ToDouble(line.Substring(46, 6));
            // 6 characters for the reflector height
            reflectHeight = ToDouble(line.Substring(52, 6));
            // 6 characters for the center mean square
            centerMS = ToDouble(line.Substring(84, 6));
        }
        /// <summary>
        /// Writes the record back in the same column layout ParseLine reads, so a parsed line
        /// prints to the same columns. Only the measured value uses decPlaces; with decPlaces 3 the
        /// format is "0.000" and 12.5 prints as "12.500" right-aligned in 13 columns.
        /// </summary>
        public override string PrintLine(int decPlaces) {
            string format = "0." + new String('0', decPlaces);
            // The 7 blank columns cover positions 16 to 22, which ParseLine skips, so the measured
            // value starts again at column 23.
            string line = measType +
                pointName +
                pointType +
                new String(' ', 7) + 
                ToString(valueMeasured, format).PadLeft(13) +
                ToString(valueMS).PadLeft(6);
            // The 26 blank columns cover positions 58 to 83, which ParseLine never reads, so the
            // center mean square lands at column 84 again.
            line = line +
                ToString(obsGroup, "0").PadLeft(4) +
                ToString(instrHeight).PadLeft(6) +
                ToString(reflectHeight).PadLeft(6) +
                new String(' ', 26) + 
                ToString(centerMS).PadLeft(6); return line;
        }
        //################################################
        // Spezielle Set()-Methoden
        public void SetMeasType(string measType){this.measType = measType;}
        //###########################################
        // Shared Operations
        public override object GetMeasure(){return valueMeasured;}
        /// <summary>
        /// The value is stored as given and only converted to double when it is printed or read
        /// back as a coordinate.
        /// </summary>
        public override void SetMeasure(object measure){valueMeasured = measure;}// Beobachtung
		
        /// <summary>
        /// Messgruppe setzen (bei EE uninteressant)
        /// </summary>
        public override void SetMeasureGroup(object group){ obsGroup = group;}
        //###########################################
        public override string GetPointID(){return pointName + pointType;}
            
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
            // An EE record with no measured value defines no point, so the method returns false
            // without reading further lines.
            if(valueMeasured != null)
            {
                x = Convert.ToDouble(valueMeasured);
                //----------------------------------------
                // Folgende Zeile holen
                LTopLine oLine = this.NextLine(ref lines);
                if(oLine != null)
                {
                    // The Y value is taken only from an NN record that comes right after this one
                    // and has the same name and type; the type test compares the full class name
                    // string.
                    if((oLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_NN") && (oLine.GetPointID() == this.GetPointID()))
                    {
                        if(oLine.GetMeasure() != null)
                        {
                            // Once a matching NN record is found the point counts as defined, even
                            // when no HH record follows.
                            y = Convert.ToDouble(oLine.GetMeasure());
                            //----------
                            // nächste Zeile holen (höhen?)
                            LTopLine nxtLine = oLine.NextLine(ref lines);
                            // When no line follows the NN record, z and only2d keep the values the
                            // caller passed in.
                            if(nxtLine != null)
                            {
                                // A following HH record for the same point supplies the height;
                                // any other record makes the point 2D with z set to 0.
                                if((nxtLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_HH") && (this.GetPointID() == nxtLine.GetPointID()))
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
                            // True means X and Y were both read; check only2d to see whether z is
                            // valid.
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
            // On return oLineN is either the matching NN record or null. oLineH is changed only
            // when a matching NN record was found.
            oLineN = this.NextLine(ref lines);
            if(oLineN != null)
            {
                if(oLineN.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_NN" && oLineN.GetPointID() == this.GetPointID())
                {
                    // The HH record is accepted only when it comes right after the NN record and
                    // has the same point ID; otherwise it is set to null.
                    oLineH = oLineN.NextLine(ref lines);
                    if(oLineH != null)
                        if(oLineH.GetType().ToString() != "dortavel.geodesy.parsers.ltop.LineME_HH" || this.GetPointID() != oLineH.GetPointID())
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
            // Padding keeps name and type at 10 and 4 columns so PrintLine and GetPointID stay
            // aligned. Longer values are not cut and will shift every later column.
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
        }

        /// <summary>
        /// Koordinaten ändern
        /// </summary>
        /// <param name="lines">noch nicht abgearbeitete Zeilen (nach der letzten abgearbeiteten)</param>
        public override void SetCoordinates(ref ArrayList lines, object x, object y, object z)
        {
            // X is always written to this record, even when no NN record follows.
            SetMeasure(x);
            //----------
            // nächste Zeile holen
            LTopLine oLine = this.NextLine(ref lines);
            if(oLine != null)
            {
                // Like GetCoordinates this checks the record type and the point ID, so the next NN
                // and HH records get Y and Z only when they belong to this point.
                if((oLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_NN") && (oLine.GetPointID() == this.GetPointID()))
                {
                    oLine.SetMeasure(y);
                    //----------
                    // nächste Zeile holen (höhen?)
                    LTopLine nxtLine = oLine.NextLine(ref lines);
                    if(nxtLine != null)
                    {
                        if((nxtLine.GetType().ToString() == "dortavel.geodesy.parsers.ltop.LineME_HH") && (this.GetPointID() == nxtLine.GetPointID()))
                        {
                            nxtLine.SetMeasure(z);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Installationshöhe des Instruments setzen (bei NN/HH/RI/RA/PZ/PE/LX/LY/LH/EE/EN/ED/HA/HW/PK/PC/NI/NY/NH uninteressant)
        /// </summary>
        public override void SetInstrumentHeight(object height){instrHeight = height;}
        
        /// <summary>
        /// Prismenhöhe setzen (bei NN/HH/RI/RA/PZ/PE/LX/LY/LH/EE/EN/ED/HA/HW/PK/PC/NI/NY/NH uninteressant)
        /// </summary>
        public override void SetReflectorHeight(object height){reflectHeight = height;}

        //###########################################
        // erben die Instanz zu einem anderen Typ
        public override LTopLine ToEL(){
            // Only name and type carry over to the new record; every other attribute is set to
            // empty or null, and the measured value is not copied.
            LineEL newLine = new LineEL();
            newLine.SetPointAttributes(pointName, pointType, "", "", "");            newLine.SetReferenceAttributes("", "", "", null, "", "");
            newLine.SetPLDAttributes(null, null, "", null, null, "");            newLine.SetGPSVariousAttributes("", null, "", null, "");
            return newLine;
        }
        public override LTopLine ToEM(){
            LineEM newLine = new LineEM();
            newLine.SetPointAttributes(pointName, pointType, "", "", "");            newLine.SetReferenceAttributes("", "", "", null, "", "");
            newLine.SetPLDAttributes(null, null, "", null, null, "");            newLine.SetGPSVariousAttributes("", null, "", null, "");
            return newLine;
        }
        public override LTopLine ToED(){
            LineED newLine = new LineED();
            newLine.SetPointAttributes(pointName, pointType, "", "", "");            newLine.SetReferenceAttributes("", "", "", null, "", "");
            newLine.SetPLDAttributes(null, null, "", null, null, "");            newLine.SetGPSVariousAttributes("", null, "", null, "");
            return newLine;
        }
        public override LTopLine ToEN(){
            LineEN newLine = new LineEN();
            newLine.SetPointAttributes(pointName, pointType, "", "", "");            newLine.SetReferenceAttributes("", "", "", null, "", "");
            newLine.SetPLDAttributes(null, null, "", null, null, "");            newLine.SetGPSVariousAttributes("", null, "", null, "");
            return newLine;
        }
        public override LTopLine To3D(){
            Line3D newLine = new Line3D();
            newLine.SetPointAttributes(pointName, pointType, "", "", "");            newLine.SetReferenceAttributes("", "", "", null, "", "");
            newLine.SetPLDAttributes(null, null, "", null, null, "");            newLine.SetGPSVariousAttributes("", null, "", null, "");
            return newLine;
        }
    }
}
