/*
 * Reads and writes the 26-byte layout: the 20 base bytes, then three 16-bit color channels in red,
 * green, blue order.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord2 : LasPointDataRecord0
    {
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;

        /// <summary>
        /// Repeats the base field reads inline. The color reads come straight after the point
        /// source id, since this layout carries no time field.
        /// </summary>
        internal static LasPointDataRecord2 Parse(ref BinaryReader br)
        {
            LasPointDataRecord2 record = new LasPointDataRecord2();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadByte();
            record.classification = br.ReadByte();
            record.scanAngleRank = br.ReadSByte();
            record.userData = br.ReadByte();
            record.pointSourceId = br.ReadUInt16();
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
            bw.Write(scanAngleRank);
            bw.Write(userData);
            bw.Write(pointSourceId);
            // Colors are written last, matching Parse, so a record that was read writes back as
            // the same 26 bytes.
            bw.Write(red);
            bw.Write(green);
            bw.Write(blue);
        }
    }
}
