/*
 * Reads and writes the 28-byte layout: the 20 base bytes followed by an eight-byte double GPS
 * time.
 */
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord1 : LasPointDataRecord0
    {
        internal double gpsTime;

        /// <summary>
        /// Repeats the base reads inline instead of calling the base Parse, so any change to the
        /// shared leading fields has to be made in every layout class.
        /// </summary>
        internal static LasPointDataRecord1 Parse(ref BinaryReader br)
        {
            LasPointDataRecord1 record = new LasPointDataRecord1();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadByte();
            record.classification = br.ReadByte();
            record.scanAngleRank = br.ReadSByte();
            record.userData = br.ReadByte();
            record.pointSourceId = br.ReadUInt16();
            record.gpsTime = br.ReadDouble();
            return record;
        }

        /// <summary>
        /// Must keep the same field order as Parse, or a written record will not read back: 20 base
        /// bytes, then the eight-byte time.
        /// </summary>
        internal override void Write(ref BinaryWriter bw)
        {
            bw.Write(x);
            bw.Write(y);
            bw.Write(z);
            bw.Write(intensity);
            bw.Write(flags);
            bw.Write(classification);
            bw.Write(scanAngleRank);
            bw.Write(userData);
            bw.Write(pointSourceId);
            bw.Write(gpsTime);
        }
    }
}
