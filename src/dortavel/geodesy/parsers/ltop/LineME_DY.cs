using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Auxiliar class to save ME DY information
    /// </summary>
    public class LineME_DY : LTopLine
    {
        #region Attributes
        string   measType	    = null;		// 14.2.2.1 - Zwei Zeichen Messtype, MESART 2s
        string   pointName		= null;		// 14.2.2.2 - Punktbezeichnung, NAME 10s
        string   pointType		= null;		// 14.2.2.3 - Evtl. Punktklasse, ART 4s
        Object   valueMeasured	= null;		// 14.2.2.4 - ？, DY 13d
        Object   valueMS		= null;		// 14.2.2.5 - mittlere Beobachtungsstreuung, MS 6d
        Object   obsGroup		= null;		// 14.2.2.6 - Beobachtungsgruppe, GR 4I
        Object   instrHeight	= null;		// 14.2.2.7 - Instrumentenhöhe, IH 6d
        Object   reflectHeight	= null;		// 14.2.2.8 - Reflektorhöhe, RH 6d
        Object   centerMS		= null;		// 14.2.2.9 - Zentrierspannweite MS, CMS 6d
        #endregion
        
        #region Constructors/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LineME_DY"/> class.
        /// </summary>
        public LineME_DY():base()
        {
            measType = "DY";
        }
        #endregion
        
        #region Methods (parsing)
        /// <summary>
        /// Parses the LineME_DY object
        /// </summary>
        /// <param name="line">The line to be parsed</param>
        public override void ParseLine(string line)
        {
            // Padding to 90 columns lets every Substring below succeed on short lines.
            line = line.PadRight(90, ' ');

            measType = line.Substring(0, 2);
            pointName = line.Substring(2, 10);
            pointType = line.Substring(12, 4);
            // The value is read from columns 23-35. Columns 16-22 are not read.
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
            // The 7 blanks keep the value at column 23 so the printed line parses back. decPlaces
            // is ignored.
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
