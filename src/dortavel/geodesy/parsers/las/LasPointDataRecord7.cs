/*
 * Reads and writes the 36-byte layout: the 30-byte head of the two-byte-flags layouts followed by
 * three 16-bit colors.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord7 : LasPointDataRecord0
    {
        /// <summary>
        /// Write outputs this array as it stands, so it must hold exactly two bytes. If it is null,
        /// Write throws ArgumentNullException, and a short read at the end of the stream leaves it
        /// holding fewer bytes.
        /// </summary>
        internal byte[] flags;
        internal short scanAngle;
        internal double gpsTime;
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;

        internal static LasPointDataRecord7 Parse(ref BinaryReader br)
        {
            LasPointDataRecord7 record = new LasPointDataRecord7();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadBytes(2);
            record.classification = br.ReadByte();
            record.userData = br.ReadByte();
            // The scan angle is read after user data, not after classification as in the base
            // layout, and it takes two bytes.
            record.scanAngle = br.ReadInt16();
            record.pointSourceId = br.ReadUInt16();
            record.gpsTime = br.ReadDouble();
            record.red = br.ReadUInt16();
            record.green = br.ReadUInt16();
            record.blue = br.ReadUInt16();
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
            bw.Write(red);
            bw.Write(green);
            bw.Write(blue);
        }
    }
}
