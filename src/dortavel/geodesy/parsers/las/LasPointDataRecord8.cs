using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    /// <summary>
    /// Point record layout 8 is layout 7 plus a near-infrared channel written after blue.
    /// </summary>
    public class LasPointDataRecord8 : LasPointDataRecord0
    {
        internal byte[] flags;
        internal short scanAngle;
        internal double gpsTime;
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;
        internal UInt16 nir;

        /// <summary>
        /// Reads the fields in file order, from the reader's current position.
        /// </summary>
        internal static LasPointDataRecord8 Parse(ref BinaryReader br)
        {
            LasPointDataRecord8 pdr0 = new LasPointDataRecord8();
            pdr0.x = br.ReadInt32();
            pdr0.y = br.ReadInt32();
            pdr0.z = br.ReadInt32();
            pdr0.intensity = br.ReadUInt16();
            // Assumes the stream holds both flag bytes. A short read gives a shorter array, and
            // the record is then written back short.
            pdr0.flags = br.ReadBytes(2);
            pdr0.classification = br.ReadByte();
            pdr0.userData = br.ReadByte();
            pdr0.scanAngle = br.ReadInt16();
            pdr0.pointSourceId = br.ReadUInt16();
            pdr0.gpsTime = br.ReadDouble();
            pdr0.red = br.ReadUInt16();
            pdr0.green = br.ReadUInt16();
            pdr0.blue = br.ReadUInt16();
            pdr0.nir = br.ReadUInt16();
            return pdr0;
        }

        /// <summary>
        /// Writes the fields in the order that Parse reads them.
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
