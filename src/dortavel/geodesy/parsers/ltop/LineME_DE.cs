using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Auxiliar class to save ME DE information
    /// </summary>
    public class LineME_DE : LTopLine
    {
        #region Attributes
        string  measType			= null;		// 12.2.2.1 - Messtype, MESART 2s
        string  pointName			= null;		// 12.2.2.2 - Punktbezeichnung, NAME 10s
        string  pointType			= null;		// 12.2.2.3 - Punktklasse, ART 4s
        Object  valueMeasured		= null;		// 12.2.2.4 - gemessene Winkel-Richtung, AZ 13d
        Object  valueMS				= null;		// 12.2.2.5 - mittlere Beobachtungsstreuung, MS 6d
        Object  obsGroup			= null;		// 12.2.2.6 - Beobachtungsgruppe, GR 4I
        Object  instrHeight			= null;		// 12.2.2.7 - Instrumentenhöhe, IH 6d
        Object  reflectHeight		= null;		// 12.2.2.8 - Reflektorhöhe, RH 6d
        Object  centerMS			= null;		// 12.2.2.9 - Zentrierspannweite MS, CMS 6d
        #endregion
        
        #region Constructors/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LineME_DE"/> class.
        /// </summary>
        public LineME_DE():base()
        {
            measType = "DE";
        }
        #endregion
        
        #region Methods (parsing)
        /// <summary>
        /// Parses the LineME_DE object
        /// </summary>
        /// <param name="line">The line to be parsed</param>
        public override void ParseLine(string line)
        {
            // Padding to 90 columns lets the fixed Substring calls below succeed on short lines.
            line = line.PadRight(90, ' ');

            measType = line.Substring(0, 2);
            pointName = line.Substring(2, 10);
            pointType = line.Substring(12, 4);
            
            // The angle is split into degrees at 18-22, minutes at 23-26 and seconds at 27-35. Any
            // blank part is treated as 0, so a fully blank field yields 0 instead of null.
            Object degrees = ToDouble(line.Substring(18, 5));
            if (degrees == null)
                degrees = 0;

            Object minutes = ToDouble(line.Substring(23, 4));
            if (minutes == null)
                minutes = 0;

            Object seconds = ToDouble(line.Substring(27, 9));
            if (seconds == null)
                seconds = 0;

            double dAngle = 0;
            // The three parts are combined into one decimal value, so valueMeasured holds a single
            // number, not the separate fields.
            SexToDecAngle(Convert.ToDouble(degrees), Convert.ToDouble(minutes), Convert.ToDouble(seconds), ref dAngle);
            valueMeasured = dAngle;

            valueMS = ToDouble(line.Substring(36, 6));
            obsGroup = ToInt(line.Substring(42, 4));
            instrHeight = ToDouble(line.Substring(46, 6));
            reflectHeight = ToDouble(line.Substring(52, 6));
            centerMS = ToDouble(line.Substring(84, 6));
        }

        /// <summary>
        /// Prints the line back to LTOP format
        /// </summary>
        /// <param name="decPlaces">Decimal places used to format number values</param>
        /// <returns>The LTOP line</returns>
        public override String PrintLine(int decPlaces)
        {
            double degrees = 0;
            double minutes = 0;
            double seconds = 0;

            double dAngle = 0;
            // A null measure is printed as 0, and valueMeasured is set to 0 as a side effect of
            // printing.
            if (valueMeasured != null)
                dAngle = Convert.ToDouble(valueMeasured);
            else
                valueMeasured = 0;

            // The stored decimal angle is split back into degrees, minutes and seconds for the
            // three print columns.
            DecToSexAngle(dAngle, ref degrees, ref minutes, ref seconds);

            // Two blanks after the 14 name and type characters put degrees at column 18, matching
            // ParseLine. The widths 5, 4 and 9 end at column 35, before MS.
            String output = measType + pointName + pointType + "  " + ToString(degrees).PadLeft(5, ' ') +
                ToString(minutes).PadLeft(4, ' ') + ToString(seconds).PadLeft(9, ' ') + ToString(valueMS).PadLeft(6, ' ');
            output += ToString(obsGroup, "0").PadLeft(4, ' ') + ToString(instrHeight).PadLeft(6, ' ') +
                ToString(reflectHeight).PadLeft(6, ' ') + new String(' ', 26) + ToString(centerMS).PadLeft(6, ' ');

            return output;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the Point Attributes
        /// </summary>
        /// <param name="pointName">Identifier</param>
        /// <param name="pointType">Type</param>
        public override void SetPointAttributes(string pointName, string pointType)
        {
            this.pointName = pointName.PadRight(10, ' ');
            this.pointType = pointType.PadRight(4, ' ');
        }

        /// <summary>
        /// Gets the point identifier
        /// </summary>
        /// <returns>The point identifier</returns>
        public override string GetPointID()
        {
            return pointName + pointType;
        }

        /// <summary>
        /// gets the Observation magnitude value
        /// </summary>
        /// <returns>The measurement</returns>
        public override Object GetMeasure()
        {
            return valueMeasured;
        }

        /// <summary>
        /// Sets the measure
        /// </summary>
        /// <param name="measure">the measure</param>
        public override void SetMeasure(Object measure)
        {
            valueMeasured = measure;
        }

        /// <summary>
        /// Sets the measure group
        /// </summary>
        /// <param name="group">the group</param>
        public override void SetMeasureGroup(Object group)
        {
            obsGroup = group;
        }

        /// <summary>
        /// Sets the instrument height
        /// </summary>
        /// <param name="height">the instrument height</param>
        public override void SetInstrumentHeight(Object height)
        {
            instrHeight = height;
        }

        /// <summary>
        /// Sets the reflector height
        /// </summary>
        /// <param name="height">the reflector height</param>
        public override void SetReflectorHeight(Object height)
        {
            reflectHeight = height;
        }
        #endregion
    }
}
