/*
 * Reads and writes the 34-byte layout: 20 base bytes, an eight-byte GPS time, then three 16-bit
 * colors.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord3 : LasPointDataRecord0
    {
        internal double gpsTime;
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;

        internal static LasPointDataRecord3 Parse(ref BinaryReader br)
        {
            LasPointDataRecord3 record = new LasPointDataRecord3();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadByte();
            record.classification = br.ReadByte();
            record.scanAngleRank = br.ReadSByte();
            record.userData = br.ReadByte();
            record.pointSourceId = br.ReadUInt16();
            // The time comes before the colors. All reads are positional, so swapping the two
            // would misread every field after them.
            record.gpsTime = br.ReadDouble();
            record.red = br.ReadUInt16();
            record.green = br.ReadUInt16();
            record.blue = br.ReadUInt16();
            return record;
        }

        /// <summary>
        /// Mirrors Parse field by field: 20 + 8 + 6 = 34 bytes per record, with nothing written
        /// between fields.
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
            bw.Write(red);
            bw.Write(green);
            bw.Write(blue);
        }
    }
}
