/*
 * Reads and writes the 38-byte layout: the 30-byte head, then four 16-bit channels in red, green,
 * blue, near-infrared order.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord8 : LasPointDataRecord0
    {
        internal byte[] flags;
        internal short scanAngle;
        internal double gpsTime;
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;
        internal UInt16 nir;

        internal static LasPointDataRecord8 Parse(ref BinaryReader br)
        {
            LasPointDataRecord8 record = new LasPointDataRecord8();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            // The head here is 22 bytes before the time. Two flag bytes and a two-byte scan angle
            // replace the base one-byte flags and one-byte scan angle rank, so it comes to 12 + 2
            // + 2 + 1 + 1 + 2 + 2.
            record.flags = br.ReadBytes(2);
            record.classification = br.ReadByte();
            record.userData = br.ReadByte();
            record.scanAngle = br.ReadInt16();
            record.pointSourceId = br.ReadUInt16();
            record.gpsTime = br.ReadDouble();
            record.red = br.ReadUInt16();
            record.green = br.ReadUInt16();
            record.blue = br.ReadUInt16();
            record.nir = br.ReadUInt16();
            return record;
        }

        /// <summary>
        /// Mirrors Parse: 22 + 8 + 4 × 2 = 38 bytes, and the flags array must hold two bytes to
        /// keep that size.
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
            bw.Write(nir);
        }
    }
}
