using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Record of a $$EN file: geographic longitude and latitude in decimal gons, in the column
    /// layout of the $$ED record. LTopParser converts between degrees and gons (factor 10/9).
    /// </summary>
    public class LineEN : LineED
    {
        public LineEN() : base()
        { }
    }
}
