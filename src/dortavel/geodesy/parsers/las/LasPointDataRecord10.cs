/*
 * Reads and writes the 67-byte layout: a 30-byte head in the two-byte-flags arrangement, then red,
 * green, blue and near-infrared (eight bytes), then a 29-byte waveform block. Its head differs
 * from the base layout in two ways. A two-byte flags array follows intensity, and the scan angle
 * is a two-byte signed value placed after the user data byte.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord10 : LasPointDataRecord0
    {
        /// <summary>
        /// Hides the base one-byte flags, which this class never sets, so that field stays zero.
        /// Write emits whatever length this array has, so it must hold two bytes to keep the record
        /// at 67 bytes.
        /// </summary>
        internal byte[] flags;
        /// <summary>
        /// Two bytes in layouts 6 to 10, stored after the user data byte.
        /// </summary>
        internal Int16 scanAngle;
        internal double gpsTime;
        internal UInt16 red;
        internal UInt16 green;
        internal UInt16 blue;
        internal UInt16 nir;
        internal byte wavePacketDescriptorIndex;
        internal UInt64 byteOffsetToWaveformData;
        internal UInt32 waveformPacketSize;
        internal float returnPointWaveformLocation;
        internal float xT;
        internal float yT;
        internal float zT;

        internal static LasPointDataRecord10 Parse(ref BinaryReader br)
        {
            LasPointDataRecord10 record = new LasPointDataRecord10();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            // Unlike the other reads, ReadBytes returns fewer than two bytes when the stream ends
            // instead of throwing.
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
            // Waveform block: 1 + 8 + 4 + 4 + 3 × 4 = 29 bytes, which brings the record to 30 + 8
            // + 29 = 67.
            record.wavePacketDescriptorIndex = br.ReadByte();
            record.byteOffsetToWaveformData = br.ReadUInt64();
            record.waveformPacketSize = br.ReadUInt32();
            record.returnPointWaveformLocation = br.ReadSingle();
            record.xT = br.ReadSingle();
            record.yT = br.ReadSingle();
            record.zT = br.ReadSingle();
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
            bw.Write(nir);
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
