using System;

namespace dortavel.geodesy.parsers.ltop
{
    /// <summary>
    /// Record of a $$EM file: geographic longitude and latitude as degrees and decimal minutes
    /// packed as DDD.MMmmmm (30.115 is 30° 11.5'), in the column layout of the $$ED record.
    /// Coordinates are handed in and out in decimal degrees.
    /// </summary>
    public class LineEM : LineED
    {
        public LineEM() : base()
        { }

        public override bool GetCoordinates(ref double x, ref double y, ref double z, ref bool only2d)
        {
            if (!base.GetCoordinates(ref x, ref y, ref z, ref only2d))
                return false;
            LTopLine.SexToDecAngle(x, "EM", ref x);
            LTopLine.SexToDecAngle(y, "EM", ref y);
            return true;
        }

        public override void SetCoordinates(Object x, Object y, Object z)
        {
            double lon = 0.0, lat = 0.0;
            LTopLine.DecToSexAngle(Convert.ToDouble(x), "EM", ref lon);
            LTopLine.DecToSexAngle(Convert.ToDouble(y), "EM", ref lat);
            base.SetCoordinates(lon, lat, z);
        }
    }
}
