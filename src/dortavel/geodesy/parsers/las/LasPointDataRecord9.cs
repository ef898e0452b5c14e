/*
 * Reads and writes the 59-byte layout, which has no colors. It holds the 30-byte head with two
 * flag bytes and a two-byte scan angle, then the same 29-byte waveform block as
 * LasPointDataRecord4.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.las
{
    public class LasPointDataRecord9 : LasPointDataRecord0
    {
        /// <summary>
        /// Hides the base one-byte flags. The base flags and scanAngleRank fields are never set by
        /// this class and stay at their defaults.
        /// </summary>
        internal byte[] flags;
        internal short scanAngle;
        internal double gpsTime;
        internal byte wavePacketDescriptorIndex;
        internal UInt64 byteOffsetToWaveformData;
        internal UInt32 waveformPacketSize;
        internal float returnPointWaveformLocation;
        internal float xT;
        internal float yT;
        internal float zT;

        internal static LasPointDataRecord9 Parse(ref BinaryReader br)
        {
            LasPointDataRecord9 record = new LasPointDataRecord9();
            record.x = br.ReadInt32();
            record.y = br.ReadInt32();
            record.z = br.ReadInt32();
            record.intensity = br.ReadUInt16();
            record.flags = br.ReadBytes(2);
            record.classification = br.ReadByte();
            record.userData = br.ReadByte();
            record.scanAngle = br.ReadInt16();
            record.pointSourceId = br.ReadUInt16();
            record.gpsTime = br.ReadDouble();
            // The waveform block follows the time directly: 1 + 8 + 4 + 4 + 3 × 4 = 29 bytes, so
            // 30 + 29 = 59.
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
        /// Writes the fields in exactly the order Parse reads them. If the flags array does not
        /// hold two bytes, the record no longer spans 59 bytes and every later record in the stream
        /// is shifted.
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
