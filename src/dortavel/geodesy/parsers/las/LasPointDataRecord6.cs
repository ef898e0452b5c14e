/*
 * Reads and writes the 30-byte layout whose head differs from the base. It holds two flag bytes,
 * classification, user data, a 16-bit signed scan angle and the point source id, then an
 * eight-byte GPS time.
 */
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord6 : LasPointDataRecord0
    {
        /// <summary>
        /// Hides the base one-byte flags. The base scanAngleRank is neither read nor written here,
        /// so both base fields keep their default values.
        /// </summary>
        internal byte[] flags;
        internal short scanAngle;
        internal double gpsTime;

        internal static LasPointDataRecord6 Parse(ref BinaryReader br)
        {
            LasPointDataRecord6 record = new LasPointDataRecord6();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadBytes(2);
            record.classification = br.ReadByte();
            record.userData = br.ReadByte();
            record.scanAngle = br.ReadInt16();
            record.pointSourceId = br.ReadUInt16();
            record.gpsTime = br.ReadDouble();
            return record;
        }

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
        }
    }
}
