using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Auxiliar class to save ME AZ information
    /// </summary>
    public class LineME_AZ : LTopLine
    {
        #region Attributes
        private string   measType		= null;		// 12.2.2.1 - Messtype, MESART 2s
        private string   pointName		= null;		// 12.2.2.2 - Punktbezeichnung, NAME 10s
        private string   pointType		= null;		// 12.2.2.3 - Punktklasse, ART 4s
        private Object   valueMeasured	= null;		// 12.2.2.4 - gemessene Winkel-Richtung, AZ 13d
        private Object   valueMS		= null;			// 12.2.2.5 - mittlere Beobachtungsstreuung, MS 6d
        private Object   obsGroup		= null;		// 12.2.2.6 - Beobachtungsgruppe, GR 4I
        private Object   instrHeight	= null;		// 12.2.2.7 - Instrumentenhöhe, IH 6d
        private Object   reflectHeight	= null;		// 12.2.2.8 - Reflektorhöhe, RH 6d
        private Object   centerMS		= null;		// 12.2.2.9 - Zentrierspannweite MS, CMS 6d
        #endregion
        
        #region Constructors/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LineME_AZ"/> class.
        /// </summary>
        public LineME_AZ():base()
        {
            measType = "AZ";
        }
        #endregion
        
        #region Methods (parsing)
        /// <summary>
        /// Parses the LineME_AZ object
        /// </summary>
        /// <param name="line">The line to be parsed</param>
        public override void ParseLine(string line)
        {
            // Padding to 90 columns lets the Substring calls, up to index 89, succeed on short
            // lines.
            line = line.PadRight(90, ' ');

            measType = line.Substring(0, 2);
            pointName = line.Substring(2, 10);
            pointType = line.Substring(12, 4);
            // Columns 16-22 are not read. The value occupies 13 columns starting at column 23.
            valueMeasured = ToDouble(line.Substring(23, 13));
            valueMS = ToDouble(line.Substring(36, 6));
            obsGroup = ToInt(line.Substring(42, 4));
            instrHeight = ToDouble(line.Substring(46, 6));
            reflectHeight = ToDouble(line.Substring(52, 6));
            // The field at 84-89 is read after a gap of 26 unread columns, 58-83.
            centerMS = ToDouble(line.Substring(84, 6));
        }

        /// <summary>
        /// Prints the line back to LTOP format
        /// </summary>
        /// <param name="decPlaces">Decimal places used to format number values</param>
        /// <returns>The LTOP line</returns>
        public override String PrintLine(int decPlaces)
        {
            // The 7 blanks and later the 26 blanks keep the column layout that ParseLine expects.
            // decPlaces is ignored, and the values use ToString's default format.
            String output = measType + pointName + pointType + new String(' ', 7) + ToString(valueMeasured).PadLeft(13, ' ') +
                ToString(valueMS).PadLeft(6, ' ');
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
