using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace dortavel.geodesy.parsers.las
{
    /// <summary>
    /// ASPRS LAS file, versions 1.0 to 1.4: the public header block, the variable length records,
    /// the point data records (layouts 0 to 10), and what follows the points (waveform data,
    /// extended variable length records), which is handed on unchanged. One instance reads
    /// (FileMode.Open) or writes (any other mode).
    /// </summary>
    public class LasFile
    {
        /// <summary>
        /// Public header block. The block is written back as it was read, with the fields below
        /// set into it at their places.
        /// </summary>
        public struct LasHeader
        {
            internal byte[] raw;
            public byte versionMajor;
            public byte versionMinor;
            public ushort headerSize;
            public uint offsetToPointData;
            public uint numberOfVariableLengthRecords;
            public byte pointDataRecordFormat;
            public ushort pointDataRecordLength;
            public uint legacyNumberOfPointRecords;
            public double xScaleFactor, yScaleFactor, zScaleFactor;
            public double xOffset, yOffset, zOffset;
            public double maxX, minX, maxY, minY, maxZ, minZ;
            public ulong startOfWaveformDataPacketRecord;
            public ulong startOfFirstExtendedVariableLengthRecord;
            public ulong numberOfPointRecords;

            /// <summary>
            /// The 64-bit count of a 1.4 header, else the legacy count.
            /// </summary>
            public ulong NumberOfPointRecords
            {
                get { return headerSize >= 375 ? numberOfPointRecords : legacyNumberOfPointRecords; }
            }
        }

        /// <summary>
        /// Variable length record: 54 bytes of header (user id of 16 characters, record id, length
        /// of the data, description of 32 characters), then the data.
        /// </summary>
        public struct VariableLengthRecord
        {
            public ushort reserved;
            public string userId;
            public ushort recordId;
            public ushort recordLengthAfterHeader;
            public string description;
            public byte[] data;

            public void SetData(byte[] data)
            {
                this.data = data;
                recordLengthAfterHeader = Convert.ToUInt16(data.Length);
            }
        }

        private string path;
        private FileStream fs;
        private BinaryReader br;
        private BinaryWriter bw;
        private int pointDataRecordLength;

        public LasFile(string path)
        {
            this.path = path;
        }

        public void OpenFile(FileMode fm)
        {
            if (fm == FileMode.Open)
            {
                fs = new FileStream(path, fm, FileAccess.Read, FileShare.Read);
                br = new BinaryReader(fs);
            }
            else
            {
                fs = new FileStream(path, fm, FileAccess.Write);
                bw = new BinaryWriter(fs);
            }
        }

        public void CloseFile()
        {
            if (br != null) br.Close();
            if (bw != null) bw.Close();
            if (fs != null) fs.Close();
        }

        public void GetWriter(out BinaryWriter writer)
        {
            writer = bw;
        }

        public LasHeader ReadHeader()
        {
            LasHeader h = new LasHeader();
            br.BaseStream.Position = 0;
            byte[] start = br.ReadBytes(96);
            h.headerSize = BitConverter.ToUInt16(start, 94);
            h.raw = new byte[h.headerSize];
            start.CopyTo(h.raw, 0);
            br.ReadBytes(h.headerSize - 96).CopyTo(h.raw, 96);

            BinaryReader r = new BinaryReader(new MemoryStream(h.raw));
            r.BaseStream.Position = 24;
            h.versionMajor = r.ReadByte();
            h.versionMinor = r.ReadByte();
            r.BaseStream.Position = 96;
            h.offsetToPointData = r.ReadUInt32();
            h.numberOfVariableLengthRecords = r.ReadUInt32();
            h.pointDataRecordFormat = r.ReadByte();
            h.pointDataRecordLength = r.ReadUInt16();
            h.legacyNumberOfPointRecords = r.ReadUInt32();
            r.BaseStream.Position = 131;
            h.xScaleFactor = r.ReadDouble(); h.yScaleFactor = r.ReadDouble(); h.zScaleFactor = r.ReadDouble();
            h.xOffset = r.ReadDouble(); h.yOffset = r.ReadDouble(); h.zOffset = r.ReadDouble();
            h.maxX = r.ReadDouble(); h.minX = r.ReadDouble();
            h.maxY = r.ReadDouble(); h.minY = r.ReadDouble();
            h.maxZ = r.ReadDouble(); h.minZ = r.ReadDouble();
            if (h.headerSize >= 235)
                h.startOfWaveformDataPacketRecord = r.ReadUInt64();
            if (h.headerSize >= 375)
            {
                h.startOfFirstExtendedVariableLengthRecord = r.ReadUInt64();
                r.ReadUInt32();
                h.numberOfPointRecords = r.ReadUInt64();
            }
            pointDataRecordLength = h.pointDataRecordLength;
            return h;
        }

        public void WriteHeader(LasHeader h)
        {
            byte[] raw = (byte[])h.raw.Clone();
            BinaryWriter w = new BinaryWriter(new MemoryStream(raw));
            w.Seek(96, SeekOrigin.Begin);
            w.Write(h.offsetToPointData);
            w.Seek(131, SeekOrigin.Begin);
            w.Write(h.xScaleFactor); w.Write(h.yScaleFactor); w.Write(h.zScaleFactor);
            w.Write(h.xOffset); w.Write(h.yOffset); w.Write(h.zOffset);
            w.Write(h.maxX); w.Write(h.minX);
            w.Write(h.maxY); w.Write(h.minY);
            w.Write(h.maxZ); w.Write(h.minZ);
            if (h.headerSize >= 235)
                w.Write(h.startOfWaveformDataPacketRecord);
            if (h.headerSize >= 375)
                w.Write(h.startOfFirstExtendedVariableLengthRecord);
            bw.Write(raw);
        }

        /// <summary>
        /// Reads the records that follow the header; the bytes between the last record and the
        /// point data come back in remainBytesAfterHeader. The reader then stands at the first point.
        /// </summary>
        public List<VariableLengthRecord> ReadVariableLengthRecords(ref LasHeader header, out List<byte> remainBytesAfterHeader)
        {
            List<VariableLengthRecord> vlrs = new List<VariableLengthRecord>();
            br.BaseStream.Position = header.headerSize;
            for (uint i = 0; i < header.numberOfVariableLengthRecords; i++)
            {
                VariableLengthRecord vlr = new VariableLengthRecord();
                vlr.reserved = br.ReadUInt16();
                vlr.userId = Encoding.ASCII.GetString(br.ReadBytes(16));
                vlr.recordId = br.ReadUInt16();
                vlr.recordLengthAfterHeader = br.ReadUInt16();
                vlr.description = Encoding.ASCII.GetString(br.ReadBytes(32));
                vlr.data = br.ReadBytes(vlr.recordLengthAfterHeader);
                vlrs.Add(vlr);
            }
            remainBytesAfterHeader = new List<byte>(br.ReadBytes((int)(header.offsetToPointData - br.BaseStream.Position)));
            return vlrs;
        }

        public void WriteVariableLengthRecords(ref List<VariableLengthRecord> vlrs, ref List<byte> remainBytesAfterHeader)
        {
            foreach (VariableLengthRecord vlr in vlrs)
            {
                bw.Write(vlr.reserved);
                bw.Write(Encoding.ASCII.GetBytes(vlr.userId.PadRight(16, '\0').Substring(0, 16)));
                bw.Write(vlr.recordId);
                bw.Write(vlr.recordLengthAfterHeader);
                bw.Write(Encoding.ASCII.GetBytes(vlr.description.PadRight(32, '\0').Substring(0, 32)));
                if (vlr.data != null) bw.Write(vlr.data);
            }
            bw.Write(remainBytesAfterHeader.ToArray());
        }

        /// <summary>
        /// Reads the next point in the given layout, with the bytes the header's record length
        /// holds beyond it; null at the end of the file or for an unknown layout.
        /// </summary>
        public LasPointDataRecord0 ReadNextPointDataRecord(byte pointDataRecordFormat)
        {
            long start = br.BaseStream.Position;
            if (start + pointDataRecordLength > br.BaseStream.Length)
                return null;
            LasPointDataRecord0 record;
            switch (pointDataRecordFormat)
            {
                case 0: record = LasPointDataRecord0.Parse(ref br); break;
                case 1: record = LasPointDataRecord1.Parse(ref br); break;
                case 2: record = LasPointDataRecord2.Parse(ref br); break;
                case 3: record = LasPointDataRecord3.Parse(ref br); break;
                case 4: record = LasPointDataRecord4.Parse(ref br); break;
                case 5: record = LasPointDataRecord5.Parse(ref br); break;
                case 6: record = LasPointDataRecord6.Parse(ref br); break;
                case 7: record = LasPointDataRecord7.Parse(ref br); break;
                case 8: record = LasPointDataRecord8.Parse(ref br); break;
                case 9: record = LasPointDataRecord9.Parse(ref br); break;
                case 10: record = LasPointDataRecord10.Parse(ref br); break;
                default: return null;
            }
            int extra = pointDataRecordLength - (int)(br.BaseStream.Position - start);
            if (extra > 0)
                record.extraBytes = br.ReadBytes(extra);
            return record;
        }

        public void WritePointDataRecord(LasPointDataRecord0 record)
        {
            record.Write(ref bw);
            if (record.extraBytes != null)
                bw.Write(record.extraBytes);
        }

        /// <summary>
        /// Everything from the reader's place (after the last point) to the end of the file.
        /// </summary>
        public List<byte> ReadExtendedVariableLengthRecordsAndWaveformData()
        {
            return new List<byte>(br.ReadBytes((int)(br.BaseStream.Length - br.BaseStream.Position)));
        }

        public void ReadAndWriteExtendedVariableLengthRecordsAndWaveformData(ref BinaryWriter writer)
        {
            writer.Flush();
            br.BaseStream.CopyTo(writer.BaseStream);
        }

        public void WriteExtendedVariableLengthRecordsAndWaveformData(ref List<byte> data)
        {
            bw.Write(data.ToArray());
        }

        // EPSG reference systems the transformers name as output (GetOutputReferenceSystemId).
        private const string Degree = "PRIMEM[\"Greenwich\",0,AUTHORITY[\"EPSG\",\"8901\"]],UNIT[\"degree\",0.0174532925199433,AUTHORITY[\"EPSG\",\"9122\"]]";
        private const string Metre = "UNIT[\"metre\",1,AUTHORITY[\"EPSG\",\"9001\"]],AXIS[\"Easting\",EAST],AXIS[\"Northing\",NORTH]";
        private const string Bessel = "SPHEROID[\"Bessel 1841\",6377397.155,299.1528128,AUTHORITY[\"EPSG\",\"7004\"]],TOWGS84[674.374,15.056,405.346,0,0,0,0]";
        private const string Etrs89 = "GEOGCS[\"ETRS89\",DATUM[\"European_Terrestrial_Reference_System_1989\",SPHEROID[\"GRS 1980\",6378137,298.257222101,AUTHORITY[\"EPSG\",\"7019\"]],TOWGS84[0,0,0,0,0,0,0],AUTHORITY[\"EPSG\",\"6258\"]]," + Degree + ",AUTHORITY[\"EPSG\",\"4258\"]]";

        private static string GetName(int refSysId)
        {
            switch (refSysId)
            {
                case 2056: return "CH1903+ / LV95";
                case 21781: return "CH1903 / LV03";
                case 21782: return "CH1903 / LV03C-G";
                case 25831: return "ETRS89 / UTM zone 31N";
                case 25832: return "ETRS89 / UTM zone 32N";
                case 4258: return "ETRS89";
                case 4327: return "WGS 84 (geographic 3D)";
                default: return null;
            }
        }

        private static bool IsProjected(int refSysId)
        {
            return refSysId > 20000;
        }

        /// <summary>
        /// GeoTIFF key directory (record 34735) for the EPSG system: header {1, 1, 0, number of
        /// keys}, then {key, 0, 1, value} per key. Null for a system not known here.
        /// </summary>
        public static ushort[] GetGeoKeyDirectoryTag(int refSysId)
        {
            if (GetName(refSysId) == null)
                return null;
            if (IsProjected(refSysId))  // model type projected, raster type area, projected system, linear and vertical unit metre
                return new ushort[] { 1, 1, 0, 5, 1024, 0, 1, 1, 1025, 0, 1, 1, 3072, 0, 1, (ushort)refSysId, 3076, 0, 1, 9001, 4099, 0, 1, 9001 };
            // model type geographic, raster type area, geographic system, angular unit degree
            return new ushort[] { 1, 1, 0, 4, 1024, 0, 1, 2, 1025, 0, 1, 1, 2048, 0, 1, (ushort)refSysId, 2054, 0, 1, 9102 };
        }

        /// <summary>
        /// GeoTIFF double parameters (record 34736): the key directory names the system by its EPSG
        /// code, so there are none. Null for a system not known here.
        /// </summary>
        public static double[] GetGeoDoubleParamsTag(int refSysId)
        {
            return GetName(refSysId) == null ? null : new double[0];
        }

        /// <summary>
        /// GeoTIFF ASCII parameters (record 34737): the system's name, '|'-terminated.
        /// </summary>
        public static string GetGeoAsciiParamsTag(int refSysId)
        {
            string name = GetName(refSysId);
            return name == null ? null : name + "|";
        }

        /// <summary>
        /// OGC WKT of the system (record 2112). Null for a system not known here.
        /// </summary>
        public static string GetOgcWkt(int refSysId)
        {
            string name = GetName(refSysId);
            string authority = ",AUTHORITY[\"EPSG\",\"" + refSysId + "\"]]";
            switch (refSysId)
            {
                case 2056:
                case 21781:
                case 21782:
                    string geogcs = refSysId == 2056
                        ? "GEOGCS[\"CH1903+\",DATUM[\"CH1903+\"," + Bessel + ",AUTHORITY[\"EPSG\",\"6150\"]]," + Degree + ",AUTHORITY[\"EPSG\",\"4150\"]]"
                        : "GEOGCS[\"CH1903\",DATUM[\"CH1903\"," + Bessel + ",AUTHORITY[\"EPSG\",\"6149\"]]," + Degree + ",AUTHORITY[\"EPSG\",\"4149\"]]";
                    int falseEasting = refSysId == 2056 ? 2600000 : refSysId == 21781 ? 600000 : 0;
                    int falseNorthing = refSysId == 2056 ? 1200000 : refSysId == 21781 ? 200000 : 0;
                    return "PROJCS[\"" + name + "\"," + geogcs + ",PROJECTION[\"Hotine_Oblique_Mercator_Azimuth_Center\"],PARAMETER[\"latitude_of_center\",46.95240555555556],PARAMETER[\"longitude_of_center\",7.439583333333333],PARAMETER[\"azimuth\",90],PARAMETER[\"rectified_grid_angle\",90],PARAMETER[\"scale_factor\",1],PARAMETER[\"false_easting\"," + falseEasting + "],PARAMETER[\"false_northing\"," + falseNorthing + "]," + Metre + authority;
                case 25831:
                case 25832:
                    return "PROJCS[\"" + name + "\"," + Etrs89 + ",PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",0],PARAMETER[\"central_meridian\"," + (refSysId == 25831 ? 3 : 9) + "],PARAMETER[\"scale_factor\",0.9996],PARAMETER[\"false_easting\",500000],PARAMETER[\"false_northing\",0]," + Metre + authority;
                case 4258:
                    return Etrs89;
                case 4327:
                    return "GEOGCS[\"" + name + "\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563,AUTHORITY[\"EPSG\",\"7030\"]],AUTHORITY[\"EPSG\",\"6326\"]]," + Degree + authority;
                default:
                    return null;
            }
        }
    }
}
