using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Record of a $$PE file: projected east/north coordinates, in the column layout of the $$PK
    /// record (coordinate code and zone number included).
    /// </summary>
    public class LinePE : LinePK
    {
        public LinePE() : base()
        { }
    }
}
