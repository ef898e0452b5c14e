using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    /// <summary>
    /// Point record layout 4 is layout 1 (GPS time) followed by the waveform packet fields.
    /// </summary>
    public class LasPointDataRecord4 : LasPointDataRecord0
    {
        internal double gpsTime;
        internal byte wavePacketDescriptorIndex;
        internal UInt64 byteOffsetToWaveformData;
        internal UInt32 waveformPacketSize;
        internal float returnPointWaveformLocation;
        internal float xT;
        internal float yT;
        internal float zT;

        /// <summary>
        /// Reads the fields in file order. The waveform block starts right after the GPS time
        /// because this layout has no colour channels.
        /// </summary>
        internal static LasPointDataRecord4 Parse(ref BinaryReader br)
        {
            LasPointDataRecord4 pdr0 = new LasPointDataRecord4();
            pdr0.x = br.ReadInt32();
            pdr0.y = br.ReadInt32();
            pdr0.z = br.ReadInt32();
            pdr0.intensity = br.ReadUInt16();
            // Stores into the inherited single flags byte.
            pdr0.flags = br.ReadByte();
            pdr0.classification = br.ReadByte();
            pdr0.scanAngleRank = br.ReadSByte();
            pdr0.userData = br.ReadByte();
            pdr0.pointSourceId = br.ReadUInt16();
            pdr0.gpsTime = br.ReadDouble();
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
        /// Writes the fields in the order Parse reads them, so the record keeps its stored length.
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
