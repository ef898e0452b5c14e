using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    /// <summary>
    /// Point record layout 5 is layout 3 (GPS time and colour) followed by the waveform packet
    /// fields. It keeps the single flags byte of layouts 0 to 5.
    /// </summary>
    public class LasPointDataRecord5 : LasPointDataRecord0
    {
        internal double gpsTime;
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;
        internal byte wavePacketDescriptorIndex;
        internal UInt64 byteOffsetToWaveformData;
        internal UInt32 waveformPacketSize;
        internal float returnPointWaveformLocation;
        internal float xT;
        internal float yT;
        internal float zT;

        /// <summary>
        /// Reads the fields in file order, so the sequence must match the format exactly.
        /// </summary>
        internal static LasPointDataRecord5 Parse(ref BinaryReader br)
        {
            LasPointDataRecord5 pdr0 = new LasPointDataRecord5();
            pdr0.x = br.ReadInt32();
            pdr0.y = br.ReadInt32();
            pdr0.z = br.ReadInt32();
            pdr0.intensity = br.ReadUInt16();
            // Stores into the inherited single flags byte, unlike layouts 6 to 10.
            pdr0.flags = br.ReadByte();
            pdr0.classification = br.ReadByte();
            pdr0.scanAngleRank = br.ReadSByte();
            pdr0.userData = br.ReadByte();
            pdr0.pointSourceId = br.ReadUInt16();
            pdr0.gpsTime = br.ReadDouble();
            pdr0.red = br.ReadUInt16();
            pdr0.green = br.ReadUInt16();
            pdr0.blue = br.ReadUInt16();
            // The waveform fields are copied through unchanged. The byte offset and packet size
            // refer to waveform data elsewhere in the file, so reprojection does not touch them.
            pdr0.wavePacketDescriptorIndex = br.ReadByte();
            pdr0.byteOffsetToWaveformData = br.ReadUInt64();
            pdr0.waveformPacketSize = br.ReadUInt32();
            pdr0.returnPointWaveformLocation = br.ReadSingle();
            pdr0.xT = br.ReadSingle();
            pdr0.yT = br.ReadSingle();
            pdr0.zT = br.ReadSingle();
            return pdr0;
        }

        /// <summary>
        /// Writes the fields in the order Parse reads them. The waveform fields are copied through
        /// exactly as they were read.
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
            bw.Write(wavePacketDescriptorIndex);
            bw.Write(byteOffsetToWaveformData);
            bw.Write(waveformPacketSize);
            bw.Write(returnPointWaveformLocation);
            bw.Write(xT);
            bw.Write(yT);
            bw.Write(zT);
        }
    }
}
