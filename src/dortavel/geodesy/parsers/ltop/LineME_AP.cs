using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Auxiliar class to save ME AP information
    /// </summary>
    public class LineME_AP : LTopLine
    {
        #region Attributes
        string measType		= null;		// 17.2.2.1 - Messtype, MESART 2s
        string pointName	= null;		// 17.2.2.2 - Punktbezeichnung, NAME 10s
        string pointType	= null;		// 17.2.2.3 - Punktklasse, ART 4s
        Object valueMeasured= null;		// 17.2.2.4 - gemessene Winkel-Richtung, AZ 13d
        Object valueMS		= null;		// 17.2.2.5 - mittlere Beobachtungsstreuung, MS 6d
        Object obsGroup		= null;		// 17.2.2.6 - Beobachtungsgruppe, GR 4I
        Object instrHeight	= null;		// 17.2.2.7 - Instrumentenhöhe, IH 6d
        Object reflectHeight= null;		// 17.2.2.8 - Reflektorhöhe, RH 6d
        Object centerMS		= null;		// 17.2.2.9 - Zentrierspannweite MS, CMS 6d
        #endregion
        
        #region Constructors/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LineME_AP"/> class.
        /// </summary>
        public LineME_AP() : base()
        {
            measType = "AP";
        }
        #endregion
        
        #region Methods (parsing)
        /// <summary>
        /// Parses the LineME_AP object
        /// </summary>
        /// <param name="line">The line to be parsed</param>
        public override void ParseLine(string line)
        {
            // Padding to 90 columns covers the last field, at 84-89, so short lines parse without
            // exceptions.
            line = line.PadRight(90, ' ');

            measType = line.Substring(0, 2);
            pointName = line.Substring(2, 10);
            pointType = line.Substring(12, 4);
            // Columns 16-22 are skipped. The measured value takes 13 columns at 23-35.
            valueMeasured = ToDouble(line.Substring(23, 13));
            valueMS = ToDouble(line.Substring(36, 6));
            obsGroup = ToInt(line.Substring(42, 4));
            instrHeight = ToDouble(line.Substring(46, 6));
            reflectHeight = ToDouble(line.Substring(52, 6));
            // Columns 58-83 are not read, and PrintLine writes them back as 26 blanks.
            centerMS = ToDouble(line.Substring(84, 6));
        }

        /// <summary>
        /// Prints the line back to LTOP format
        /// </summary>
        /// <param name="decPlaces">Decimal places used to format number values</param>
        /// <returns>The LTOP line</returns>
        public override String PrintLine(int decPlaces)
        {
            // The 7 blanks restore columns 16-22 so that the value lands at column 23 again,
            // matching ParseLine. Without them, every later field would shift left.
            String output = measType + pointName + pointType + new String(' ', 7) +
                ToString(valueMeasured).PadLeft(13, ' ') + ToString(valueMS).PadLeft(6, ' ');
            output += ToString(obsGroup, "0").PadLeft(4, ' ') + ToString(instrHeight).PadLeft(6, ' ') +
                ToString(reflectHeight).PadLeft(6, ' ') + new String(' ', 26) + ToString(centerMS).PadLeft(6, ' ');

            return output;
        }
        #endregion

        #region Methods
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
