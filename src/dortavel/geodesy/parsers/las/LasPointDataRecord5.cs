/*
 * Reads and writes the 63-byte layout, the widest one that uses the base head: 20 base bytes, an
 * eight-byte GPS time, three 16-bit colors, then the 29-byte waveform block. It is the
 * LasPointDataRecord3 field list followed by the LasPointDataRecord4 waveform fields.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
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

        internal static LasPointDataRecord5 Parse(ref BinaryReader br)
        {
            LasPointDataRecord5 record = new LasPointDataRecord5();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadByte();
            record.classification = br.ReadByte();
            record.scanAngleRank = br.ReadSByte();
            record.userData = br.ReadByte();
            record.pointSourceId = br.ReadUInt16();
            // After the base fields the order is time, colors, waveform: 20 + 8 + 6 + 29 = 63
            // bytes.
            record.gpsTime = br.ReadDouble();
            record.red = br.ReadUInt16();
            record.green = br.ReadUInt16();
            record.blue = br.ReadUInt16();
            // The one-byte descriptor index sits directly before the 64-bit offset; no padding is
            // read between them.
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
        /// Every field is written with the overload for its declared type, so the byte fields and
        /// the sbyte scan angle rank each give one byte. Changing any field's type changes the
        /// record size and shifts every later field.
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
