using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    /// <summary>
    /// Point record layout 7 is layout 6 with red, green and blue channels added after the GPS
    /// time.
    /// </summary>
    public class LasPointDataRecord7 : LasPointDataRecord0
    {
        internal byte[] flags;
        internal short scanAngle;
        internal double gpsTime;
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;

        /// <summary>
        /// Reads the fields in file order, from the reader's current position.
        /// </summary>
        internal static LasPointDataRecord7 Parse(ref BinaryReader br)
        {
            LasPointDataRecord7 pdr0 = new LasPointDataRecord7();
            pdr0.x = br.ReadInt32();
            pdr0.y = br.ReadInt32();
            pdr0.z = br.ReadInt32();
            pdr0.intensity = br.ReadUInt16();
            // These two flag bytes hide the single inherited flags byte.
            pdr0.flags = br.ReadBytes(2);
            pdr0.classification = br.ReadByte();
            pdr0.userData = br.ReadByte();
            pdr0.scanAngle = br.ReadInt16();
            pdr0.pointSourceId = br.ReadUInt16();
            pdr0.gpsTime = br.ReadDouble();
            pdr0.red = br.ReadUInt16();
            pdr0.green = br.ReadUInt16();
            pdr0.blue = br.ReadUInt16();
            return pdr0;
        }

        /// <summary>
        /// Writes the fields in the order Parse reads them, so the written length matches the
        /// length read.
        /// </summary>
        internal override void Write(ref BinaryWriter bw)
        {
            bw.Write(x);
            bw.Write(y);
            bw.Write(z);
            bw.Write(intensity);
            bw.Write(flags);
            bw.Write(classification);
            bw.Write(userData);
            bw.Write(scanAngle);
            bw.Write(pointSourceId);
            bw.Write(gpsTime);
            bw.Write(red);
            bw.Write(green);
            bw.Write(blue);
        }
    }
}
