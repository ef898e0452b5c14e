/*
 * Holds one point record in the 20-byte base layout and moves it to and from a BinaryReader or
 * BinaryWriter. Both always use little-endian order, and the fields are read and written in one
 * fixed sequence. Each other layout class derives from it, hides Parse with its own static Parse
 * and overrides Write. All of them share the integer x, y and z fields and the coordinate methods
 * here.
 */
using System;
using System.IO;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord0
    {
        internal int x;
        internal int y;
        internal int z;
        internal UInt16 intensity;
        internal byte flags;
        internal byte classification;
        internal sbyte scanAngleRank;
        internal byte userData;
        internal UInt16 pointSourceId;
        /// <summary>
        /// Bytes of the record beyond those its layout reads (extra bytes); LasFile keeps them.
        /// </summary>
        internal byte[] extraBytes;

        /// <summary>
        /// Reads 4 + 4 + 4 + 2 + 1 + 1 + 1 + 1 + 2 = 20 bytes and advances the reader it is given.
        /// A stream that ends early throws EndOfStreamException.
        /// </summary>
        internal static LasPointDataRecord0 Parse(ref BinaryReader br)
        {
            LasPointDataRecord0 record = new LasPointDataRecord0();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadByte();
            record.classification = br.ReadByte();
            record.scanAngleRank = br.ReadSByte();
            record.userData = br.ReadByte();
            record.pointSourceId = br.ReadUInt16();
            return record;
        }
        internal virtual void Write(ref BinaryWriter bw)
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
        }

        /// <summary>
        /// Returns the stored integers as they are; no scale or offset is applied here.
        /// </summary>
        public Point GetCoordinates()
        {
            return new Point((double)x, (double)y, (double)z);
        }

        public void SetCoordinates(Point point)
        {
            // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4. Convert.ToInt32
            // throws OverflowException when the value is outside the Int32 range.
            x = Convert.ToInt32(Math.Round(point.E));
            y = Convert.ToInt32(Math.Round(point.N));
            z = Convert.ToInt32(Math.Round(point.H));
        }
    }
}
