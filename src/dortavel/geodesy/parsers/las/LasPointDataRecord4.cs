/*
 * Reads and writes the 57-byte layout: 20 base bytes, an eight-byte GPS time and a 29-byte
 * waveform block, with no color fields. The waveform block holds a one-byte descriptor index, a
 * 64-bit byte offset and a 32-bit packet size. It ends with a float return location and three
 * floats named xT, yT and zT.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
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

        internal static LasPointDataRecord4 Parse(ref BinaryReader br)
        {
            LasPointDataRecord4 record = new LasPointDataRecord4();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadByte();
            record.classification = br.ReadByte();
            record.scanAngleRank = br.ReadSByte();
            record.userData = br.ReadByte();
            record.pointSourceId = br.ReadUInt16();
            record.gpsTime = br.ReadDouble();
            // The waveform reads start straight after the time, with no padding read between
            // fields: 1 + 8 + 4 + 4 + 12 = 29 bytes, giving 28 + 29 = 57.
            record.wavePacketDescriptorIndex = br.ReadByte();
            record.byteOffsetToWaveformData = br.ReadUInt64();
            record.waveformPacketSize = br.ReadUInt32();
            record.returnPointWaveformLocation = br.ReadSingle();
            record.xT = br.ReadSingle();
            record.yT = br.ReadSingle();
            record.zT = br.ReadSingle();
            return record;
        }

        /// <summary>
        /// Each waveform field is written with the BinaryWriter overload for its declared type, so
        /// it keeps its width: the UInt64 takes eight bytes, and the UInt32 and each float take
        /// four. Changing a field's type would change the record size.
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
