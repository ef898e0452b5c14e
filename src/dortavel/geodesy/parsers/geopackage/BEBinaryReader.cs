/*
 * Reads big-endian numbers from a stream by extending BinaryReader. Each override asks ReadExact
 * for exactly 2, 4 or 8 bytes, reverses them, and decodes them with BitConverter. BitConverter
 * reads in host byte order, so the reversal yields the big-endian value on little-endian hosts.
 */
using System;
using System.IO;
using System.Text;

namespace dortavel.geodesy.parsers.geopackage {
    public class BEBinaryReader : BinaryReader {
        public BEBinaryReader(Stream stream)
            : base(stream) {
        }
        public BEBinaryReader(Stream input, Encoding encoding)
            : base(input, encoding) {
        }
        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked for. A 4-byte request served
        /// as 3 bytes and then 1 ends with offset 4. A return of 0 means the stream ended early, so
        /// it throws EndOfStreamException rather than decoding a partly filled buffer.
        /// </summary>
        private void ReadExact(byte[] buffer, int count) {
            int offset = 0;
            while (offset < count) {
                int n = Read(buffer, offset, count - offset);
                if (n == 0) {
                    throw new EndOfStreamException();
                }
                offset += n;
            }
        }
        public override Int16 ReadInt16() {
            byte[] buffer = new byte[2];
            ReadExact(buffer, 2);
            // Example: stream bytes 00 00 01 00 reverse to 00 01 00 00, which ToInt32 on a
            // little-endian host reads as 256, the big-endian value of the input.
            Array.Reverse(buffer);
            return BitConverter.ToInt16(buffer, 0);
        }
        public override UInt16 ReadUInt16() {
            byte[] buffer = new byte[2];
            ReadExact(buffer, 2);
            Array.Reverse(buffer);
            return BitConverter.ToUInt16(buffer, 0);
        }
        public override Int32 ReadInt32() {
            byte[] buffer = new byte[4];
            ReadExact(buffer, 4);
            Array.Reverse(buffer);
            return BitConverter.ToInt32(buffer, 0);
        }
        public override UInt32 ReadUInt32() {
            byte[] buffer = new byte[4];
            ReadExact(buffer, 4);
            Array.Reverse(buffer);
            return BitConverter.ToUInt32(buffer, 0);
        }
        public override Int64 ReadInt64() {
            byte[] buffer = new byte[8];
            ReadExact(buffer, 8);
            Array.Reverse(buffer);
            return BitConverter.ToInt64(buffer, 0);
        }
        public override UInt64 ReadUInt64() {
            byte[] buffer = new byte[8];
            ReadExact(buffer, 8);
            Array.Reverse(buffer);
            return BitConverter.ToUInt64(buffer, 0);
        }
        /// <summary>
        /// Floating-point values get the same byte reversal, so their IEEE bit patterns are read in
        /// big-endian order.
        /// </summary>
        public override Single ReadSingle() {
            byte[] buffer = new byte[4];
            ReadExact(buffer, 4);
            Array.Reverse(buffer);
            return BitConverter.ToSingle(buffer, 0);
        }
        public override Double ReadDouble() {
            byte[] buffer = new byte[8];
            ReadExact(buffer, 8);
            Array.Reverse(buffer);
            return BitConverter.ToDouble(buffer, 0);
        }
    }
}
