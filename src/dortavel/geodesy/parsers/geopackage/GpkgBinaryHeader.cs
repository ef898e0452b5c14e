/*
 * Parses and writes the header that comes before the WKB body of a GeoPackage geometry blob: two
 * magic bytes, a version byte, a flags byte, a four-byte SRS id and an optional envelope of
 * doubles. Read decodes the flags first, because the byte-order bit chooses which extent reader
 * runs and the envelope bits fix how many doubles follow. Write emits the stored flags byte as it
 * is and replays the same layout, so a header that is read and written back keeps its byte order
 * and envelope shape. The extent arrays stay null until Read fills them.
 */
using System;
using System.IO;

namespace dortavel.geodesy.parsers.geopackage
{
    public class GpkgBinaryHeader
    {
        byte _version = 0;

        /// <summary>
        /// The raw flags byte is kept for Write; the decoded fields below come from it in ReadFlags
        /// and are never re-encoded, so they must stay consistent with it.
        /// </summary>
        byte _flags = 0;
        bool _flagExtended = false;
        bool _flagEmpty = false;
        /// <summary>
        /// True when flag bit 0 is 0; then the SRS id and every envelope double are stored
        /// big-endian.
        /// </summary>
        bool _flagBigEndian = false;

        /// <summary>
        /// 0 ==> no envelope
        /// 1 ==> XY
        /// 2 ==> XYZ
        /// 3 ==> XYM
        /// 4 ==> XYZM
        /// </summary>
        
        int _flagEnvelope = 0;

        int _srs_id = 0;
        /// <summary>
        /// Holds four doubles in stream order when an envelope is present and is empty otherwise;
        /// the Z and M ranges hold either two doubles or none.
        /// </summary>
        double[] _extent = null;
        double[] _zrange = null;
        double[] _mrange = null;
        /// <summary>
        /// Read replaces these default bytes with the first two bytes of the stream as they are.
        /// </summary>
        byte[] _magic = new byte[2] { 0x47, 0x50 };

        public enum OrdinatesEnum : int
        {
            None = 0,
            XY = 1,
            XYZ = 2,
            XYM = 3,
            XYZM = 4
        }

        /// <summary>
        /// Counts the fixed 8 bytes (magic 2, version 1, flags 1, SRS id 4) plus 8 per envelope
        /// double, so an XYZ header gives 8 + 32 + 16 + 0 = 56; it needs the arrays that Read sets,
        /// since they start null.
        /// </summary>
        public int GetByteLength()
        {
            return 8 + _extent.Length * 8 + _zrange.Length * 8 + _mrange.Length * 8;
        }

        /// <summary>
        /// Consumes the header from the reader's current position and leaves the reader on the
        /// first WKB byte, where callers continue reading.
        /// </summary>
        public static GpkgBinaryHeader Read(BinaryReader reader)
        {
            GpkgBinaryHeader header = new GpkgBinaryHeader();
            
            header._magic = reader.ReadBytes(2);
            header._version = reader.ReadByte();
            header._flags = reader.ReadByte();
            // The flags must be decoded before the SRS id, because both the byte order and the
            // envelope kind come from this byte.
            ReadFlags(header._flags, out header._flagExtended, out header._flagEmpty, out header._flagEnvelope, out header._flagBigEndian);

            if (header._flagBigEndian)
            {
                ReadBESridExtent(reader, header);
            }
            else
            {
                ReadSridExtent(reader, header);
            }

            return header;
        }

        /// <summary>
        /// Bit layout from high to low: bits 7 and 6 must be 0, bit 5 is extended, bit 4 is empty,
        /// bits 3 to 1 give the envelope kind and bit 0 gives the byte order; for example 0x05
        /// gives (5 &gt;&gt; 1) &amp; 7 = 2 (XYZ), little-endian and not empty.
        /// </summary>
        private static void ReadFlags(byte flags, out bool flagExtended, out bool flagEmpty, out int flagEnvelope, out bool flagBigEndian)
        {
            int magicBit7 = (flags >> 7) & 1;
            int magicBit6 = (flags >> 6) & 1;
            if(magicBit7 != 0 || magicBit6 != 0)
            {
                throw new GeoPackageException("Unexpected GeoPackage Geometry flags. Flag bit 7 and 6 should both be 0, 7=" + magicBit7 + ", 6="+magicBit6);
            }

            int extendedBit5 = (flags >> 5) & 1;
            flagExtended = extendedBit5 == 1;

            int flagBit4 = (flags >> 4) & 1;
            flagEmpty = flagBit4 == 1;

            // The mask keeps three bits, so the values 5 to 7 can occur here and are rejected
            // below.
            int flagBit3to1 = (flags >> 1) & 7;
            flagEnvelope = flagBit3to1;
            if(flagBit3to1 > 4)
            {
                throw new GeoPackageException("Unexpected GeoPackage Geometry flags. Envelope contents indicator must be between 0 and 4. Actual: " + flagBit3to1);
            }

            int flagBit0 = flags & 1;
            // A set bit 0 means little-endian; a clear bit means big-endian.
            flagBigEndian = (flagBit0 == 0);
        }

        /// <summary>
        /// Writes the stored flags byte instead of rebuilding it, so the byte order and envelope
        /// chosen by the writers match the ones Read saw.
        /// </summary>
        public static void Write(BinaryWriter writer, GpkgBinaryHeader header)
        {
            writer.Write(header._magic);
            writer.Write(header._version);
            writer.Write(header._flags);
            if(header._flagBigEndian)
            {
                WriteBESridExtent(writer, header);
            }
            else
            {
                WriteSridExtent(writer, header);
            }
        }
        
        /// <summary>
        /// On the little-endian path BinaryReader already decodes in that order, so values are used
        /// as read. With no envelope all three arrays become empty rather than null, which
        /// GetByteLength and the writers depend on.
        /// </summary>
        private static void ReadSridExtent(BinaryReader reader, GpkgBinaryHeader header)
        {
            header._srs_id = reader.ReadInt32();

            OrdinatesEnum ordinates = header.Ordinates;
            if (ordinates == OrdinatesEnum.None)
            {
                header._extent = new double[0];
                header._zrange = new double[0];
                header._mrange = new double[0];
                return;
            }
            // The four XY values come first, then the Z range, then the M range, so XYZM reads 4 +
            // 2 + 2 doubles.
            header._extent = new double[] { reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble() };
            
            if(ordinates == OrdinatesEnum.XYZ || ordinates == OrdinatesEnum.XYZM)
            {
                header._zrange = new double[] { reader.ReadDouble(), reader.ReadDouble() };
            }
            else
            {
                header._zrange = new double[0];
            }

            if(ordinates == OrdinatesEnum.XYM || ordinates == OrdinatesEnum.XYZM)
            {
                header._mrange = new double[] { reader.ReadDouble(), reader.ReadDouble() };
            }
            else
            {
                header._mrange = new double[0];
            }
        }

        /// <summary>
        /// Each value is read in little-endian order and then byte-reversed, which gives its
        /// big-endian reading; the layout is otherwise identical to ReadSridExtent.
        /// </summary>
        private static void ReadBESridExtent(BinaryReader reader, GpkgBinaryHeader header)
        {
            header._srs_id = SwapByteOrder(reader.ReadInt32());

            OrdinatesEnum ordinates = header.Ordinates;
            if (ordinates == OrdinatesEnum.None)
            {
                header._extent = new double[0];
                header._zrange = new double[0];
                header._mrange = new double[0];
                return;
            }
            header._extent = new double[] { 
                SwapByteOrder(reader.ReadDouble()),
                SwapByteOrder(reader.ReadDouble()), 
                SwapByteOrder(reader.ReadDouble()), 
                SwapByteOrder(reader.ReadDouble()) 
            };

            if (ordinates == OrdinatesEnum.XYZ || ordinates == OrdinatesEnum.XYZM)
            {
                header._zrange = new double[] { 
                    SwapByteOrder(reader.ReadDouble()), 
                    SwapByteOrder(reader.ReadDouble()) 
                };
            }
            else
            {
                header._zrange = new double[0];
            }

            if (ordinates == OrdinatesEnum.XYM || ordinates == OrdinatesEnum.XYZM)
            {
                header._mrange = new double[] { 
                    SwapByteOrder(reader.ReadDouble()), 
                    SwapByteOrder(reader.ReadDouble()) 
                };
            }
            else
            {
                header._mrange = new double[0];
            }
        }

        /// <summary>
        /// Writes only the parts the envelope kind calls for; the arrays must hold at least 4, 2
        /// and 2 values for the parts used, or indexing throws.
        /// </summary>
        private static void WriteSridExtent(BinaryWriter writer, GpkgBinaryHeader header)
        {
            writer.Write(header._srs_id);

            if (header.Ordinates != OrdinatesEnum.None)
            {
                for (int i = 0; i < 4; i++)
                {
                    writer.Write(header._extent[i]);
                }

                if (header.Ordinates == OrdinatesEnum.XYZ || header.Ordinates == OrdinatesEnum.XYZM)
                {
                    writer.Write(header._zrange[0]);
                    writer.Write(header._zrange[1]);
                }

                if (header.Ordinates == OrdinatesEnum.XYM || header.Ordinates == OrdinatesEnum.XYZM)
                {
                    writer.Write(header._mrange[0]);
                    writer.Write(header._mrange[1]);
                }
            }
        }

        /// <summary>
        /// Each value is byte-reversed before BinaryWriter writes it little-endian, so it lands in
        /// the stream in big-endian order, mirroring ReadBESridExtent.
        /// </summary>
        private static void WriteBESridExtent(BinaryWriter writer, GpkgBinaryHeader header)
        {
            writer.Write(SwapByteOrder(header._srs_id));

            if (header.Ordinates != OrdinatesEnum.None)
            {
                for (int i = 0; i < 4; i++)
                {
                    writer.Write(SwapByteOrder(header._extent[i]));
                }

                if (header.Ordinates == OrdinatesEnum.XYZ || header.Ordinates == OrdinatesEnum.XYZM)
                {
                    writer.Write(SwapByteOrder(header._zrange[0]));
                    writer.Write(SwapByteOrder(header._zrange[1]));
                }

                if (header.Ordinates == OrdinatesEnum.XYM || header.Ordinates == OrdinatesEnum.XYZM)
                {
                    writer.Write(SwapByteOrder(header._mrange[0]));
                    writer.Write(SwapByteOrder(header._mrange[1]));
                }
            }
        }

        internal enum GeoPackageBinaryType : byte
        {
            Standard = 0,
            Extended = 1
        }

        /// <summary>
        /// Applying the reversal twice restores the value, which keeps the big-endian read and
        /// write paths symmetric.
        /// </summary>
        private static int SwapByteOrder(int val)
        {
            var bytes = BitConverter.GetBytes(val);
            Array.Reverse(bytes);
            return BitConverter.ToInt32(bytes, 0);
        }

        private static double SwapByteOrder(double val)
        {
            var bytes = BitConverter.GetBytes(val);
            Array.Reverse(bytes);
            return BitConverter.ToDouble(bytes, 0);
        }

        /// <summary>
        /// Maps the envelope codes 0 to 4 onto the enum; ReadFlags already rejects 5 to 7, so the
        /// default branch is reached only if the field holds some other value.
        /// </summary>
        public OrdinatesEnum Ordinates
        {
            get
            {
                switch (_flagEnvelope)
                {
                    case 0: return OrdinatesEnum.None;
                    case 1: return OrdinatesEnum.XY;
                    case 2: return OrdinatesEnum.XYZ;
                    case 3: return OrdinatesEnum.XYM;
                    case 4: return OrdinatesEnum.XYZM;
                    default: throw new Exception("Invalid extent flags");
                }
            }
        }

        /// <summary>
        /// Gives the number of coordinate dimensions, not the number of envelope doubles: XY gives
        /// 2, XYZ and XYM both give 3, XYZM gives 4 and no envelope gives 0.
        /// </summary>
        internal int NumOrdinates
        {
            get
            {
                switch (_flagEnvelope)
                {
                    case 0: return 0;
                    case 1: return 2;
                    case 2:
                    case 3: return 3;
                    case 4: return 4;
                    default: throw new Exception();
                }
            }
        }

        /// <summary>
        /// Reflects flag bit 4 alone; the WKB body is not examined.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return _flagEmpty;
            }
        }

        public bool BigEndian
        {
            get
            {
                return _flagBigEndian;
            }
        }

        public byte[] Magic
        {
            get
            {
                return _magic;
            }
        }

        public byte Version
        {
            get
            {
                return _version;
            }
        }

        public int SrsId
        {
            get
            {
                return _srs_id;
            }
        }

        /// <summary>
        /// Returns the internal array itself, so changing its elements changes what Write emits.
        /// </summary>
        public double[] Extent
        {
            get
            {
                return _extent;
            }
        }

        public double[] ZRange
        {
            get
            {
                return _zrange;
            }
        }

        public double[] MRange
        {
            get
            {
                return _mrange;
            }
        }
    }
}
