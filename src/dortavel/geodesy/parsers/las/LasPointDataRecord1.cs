using System.IO;

namespace dortavel.geodesy.parsers.las
{
    /// <summary>
    /// Point record layout 1 is layout 0 with an eight-byte GPS time appended.
    /// </summary>
    public class LasPointDataRecord1 : LasPointDataRecord0
    {
        internal double gpsTime;

        /// <summary>
        /// Reads the fields in file order, from the reader's current position.
        /// </summary>
        internal static LasPointDataRecord1 Parse(ref BinaryReader br)
        {
            LasPointDataRecord1 pdr0 = new LasPointDataRecord1();
            pdr0.x = br.ReadInt32();
            pdr0.y = br.ReadInt32();
            pdr0.z = br.ReadInt32();
            pdr0.intensity = br.ReadUInt16();
            pdr0.flags = br.ReadByte();
            pdr0.classification = br.ReadByte();
            pdr0.scanAngleRank = br.ReadSByte();
            pdr0.userData = br.ReadByte();
            pdr0.pointSourceId = br.ReadUInt16();
            pdr0.gpsTime = br.ReadDouble();
            return pdr0;
        }

        /// <summary>
        /// Writes the fields in the order Parse reads them.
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
