/*
 * Reads, writes and exports shapefile main (.shp) files. ParseFile opens the file, decodes the
 * 100-byte header, optionally loads the sibling .dbf into a DataTable and the sibling .shx record
 * entries, then reads ShpRecord objects into Records until the words consumed reach the header's
 * file length. WriteFile, WriteToLog and WriteToKml each open a target through OpenFile and emit
 * the header plus the parsed records; KML output pairs record i with dbf row i for its name and
 * description. The reader, writer and fileReadLength fields are shared, so OpenFile must come
 * before ReadHeader, ReadNextRecord, WriteHeader or WriteRecord when these are called directly.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Text;
using System.Collections;

namespace dortavel.geodesy.parsers.shp
{
    public class ShpFile
    {
        /// <summary>
        /// Path given to the constructor; ParseFile opens it and derives the .dbf and .shx names
        /// from it with Path.ChangeExtension.
        /// </summary>
        string shpFile;
        /// <summary>
        /// The fields are declared xmin, xmax, ymin, ymax, but ParseHeader and WriteHeader move
        /// them in file order xmin, ymin, xmax, ymax.
        /// </summary>
        public struct ShpHeader
        {
            public int fileCode;
            public int fileLength;
            public int version;
            public int shapeType;
            public double xmin;
            public double xmax;
            public double ymin;
            public double ymax;
            public double zmin;
            public double zmax;
            public double mmin;
            public double mmax;
        }

        ShpHeader shpHeader;
        ArrayList ShpRecords = new ArrayList();
        /// <summary>
        /// Stays null when attributes were not requested or the .dbf could not be read;
        /// AttributesToKml then falls back to record numbers.
        /// </summary>
        private DataTable dbfDataTable;
        /// <summary>
        /// Null when no .shx file exists next to the .shp or it failed to parse; records are then
        /// read without index entries.
        /// </summary>
        ShxFile shxFile;

        /// <summary>
        /// Running count of 16-bit words consumed so far (header plus records), compared against
        /// shpHeader.fileLength, which uses the same unit.
        /// </summary>
        int fileReadLength;
        FileStream fsr;
        FileStream fsw;
        BinaryReader br;
        BinaryWriter bw;

        public int PercentRead
        {
            get
            {
                // Before a header is read the length is 0, so this returns 0 instead of dividing
                // by zero; with fileLength 1000 and 250 words read it returns 25.
                if (shpHeader.fileLength == 0) return 0;
                return Convert.ToInt32(100.0 * fileReadLength / (double)shpHeader.fileLength);
            }
        }

        /// <summary>
        /// The header as read; WriteFile writes it back, bounds included.
        /// </summary>
        public ShpHeader Header { get { return shpHeader; } set { shpHeader = value; } }

        /// <summary>
        /// The records (ShpRecord) read by ParseFile, in file order.
        /// </summary>
        public ArrayList Records { get { return ShpRecords; } }

        public ShpFile(string shpFile)
        {
            this.shpFile = shpFile;
        }
        /// <summary>
        /// Reverses the four bytes, so 0x01020304 becomes 0x04030201 on either machine byte order;
        /// used for the big-endian header integers.
        /// </summary>
        private static int SwapInt32(int intVal)
        {
            // swap from big endian to little endian or vice versa

            byte[] bytes, newBytes;
            bytes = new byte[4];
            newBytes = new byte[4];

            bytes = BitConverter.GetBytes(intVal);
            for (int i = 0; i <= 3; i++)
            {
                newBytes[i] = bytes[3 - i];
            }
            return BitConverter.ToInt32(newBytes, 0);
        }
        /// <summary>
        /// Same swap via Array.Reverse for unsigned 32-bit and 64-bit values.
        /// </summary>
        private static uint SwapUInt32(uint intVal)
        {
            // swap from big endian to little endian or vice versa

            byte[] bytes;
            bytes = BitConverter.GetBytes(intVal);
            Array.Reverse(bytes, 0, bytes.Length);

            return BitConverter.ToUInt32(bytes, 0);
        }

        private static Int64 SwapInt64(Int64 intVal)
        {
            // swap from big endian to little endian or vice versa

            byte[] bytes;
            bytes = BitConverter.GetBytes(intVal);
            Array.Reverse(bytes, 0, bytes.Length);

            return BitConverter.ToInt64(bytes, 0);
        }

        public void OpenFile(FileMode fm, FileAccess fa)
        {
            OpenFile(shpFile, fm, fa);
        }

        /// <summary>
        /// Only FileMode.Open sets up the read pair (fsr, br); every other mode sets up the write
        /// pair (fsw, bw), so a read and a write stream can be open at once.
        /// </summary>
        public void OpenFile(string filename, FileMode fm, FileAccess fa)
        {
            if (fm == FileMode.Open)
            {
                this.fsr = new FileStream(filename, fm, fa);
                this.br = new BinaryReader(fsr);
            }
            else
            {
                this.fsw = new FileStream(filename, fm, fa);
                this.bw = new BinaryWriter(fsw);
            }
        }

        /// <summary>
        /// Closes whichever readers and writers were opened; fields left null are skipped.
        /// </summary>
        public void CloseFile()
        {
            if (br != null)
                br.Close();
            if (fsr != null)
                fsr.Close();

            if (bw != null)
                bw.Close();
            if (fsw != null)
                fsw.Close();
        }

        /// <summary>
        /// Returns 0 on success, -1 if the file cannot be opened, -3 if the header fails and -4 if
        /// record parsing fails; the file is closed on every path after opening.
        /// </summary>
        public int ParseFile(bool readAttributes)
        {
            int ret = 0;

            try
            {
                this.OpenFile(FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                return -1;
            }
            br = new BinaryReader(fsr);

            ret = ParseHeader();
            if (ret != 0)
            {
                br.Close();
                CloseFile();
                return ret;
            }

            #region " Parse dbf attributes from layer dbf "
            // A missing or unreadable .dbf does not fail the parse; it just switches attribute
            // reading off.
            if (readAttributes)
            {
                string dbfFile = Path.ChangeExtension(shpFile, ".dbf");
                try
                {
                    dbfDataTable = DbfFile.ReadDBF(dbfFile);
                }
                catch (Exception) { dbfDataTable = null; readAttributes = false; }
            }
            #endregion

            // if the .shx file is available, we read the record byte offsets from it
            string shxFilename = Path.ChangeExtension(shpFile, ".shx");
            // The .shx is optional; any failure while reading it leaves shxFile null rather than
            // aborting.
            try
            {
                if (File.Exists(shxFilename))
                {
                    this.shxFile = new ShxFile(shxFilename);
                    this.shxFile.ParseFile();
                }
            }
            catch (Exception)
            {
                this.shxFile = null;
            }
            #region " parse records from binary file "
            // Index entries are matched to records by position, so entry 0 goes with the first
            // record read.
            ShxFile.ShxRecord[] shxRecords = null;
            if (this.shxFile != null)
                shxRecords = this.shxFile.ShxRecords.ToArray();

            ret = ParseRecords(readAttributes, ref shxRecords);
            br.Close();
            CloseFile();
            return ret;
            #endregion
        }

        /// <summary>
        /// Writes the header exactly as stored, including fileLength and bounds, followed by each
        /// record; returns -1 on open failure, -3 for the header, or -4 or the first nonzero code a
        /// record returns.
        /// </summary>
        public int WriteFile(string filename)
        {
            int ret = 0;

            try
            {
                this.OpenFile(filename, FileMode.Create, FileAccess.Write);
            }
            catch (Exception)
            {
                return -1;
            }
            bw = new BinaryWriter(fsw);

            ret = WriteHeader();
            if (ret != 0)
            {
                bw.Close();
                CloseFile();
                return ret;
            }

            ret = WriteRecords();
            if (ret != 0)
            {
                bw.Close();
                CloseFile();
                return ret;
            }

            bw.Close();
            CloseFile();
            return 0;

        }

        /// <summary>
        /// Writes the header fields as tab-separated text lines, then lets each record append its
        /// own lines; returns -1 if the target cannot be created.
        /// </summary>
        public int WriteToLog(string filename)
        {
            try
            {
                this.OpenFile(filename, FileMode.Create, FileAccess.Write);
            }
            catch (Exception)
            {
                return -1;
            }
            StreamWriter logWriter = new StreamWriter(fsw);

            logWriter.WriteLine("fileCode: \t" + shpHeader.fileCode.ToString());
            logWriter.WriteLine("fileLength: \t" + shpHeader.fileLength.ToString());
            logWriter.WriteLine("version: \t" + shpHeader.version.ToString());
            logWriter.WriteLine("shapeType: \t" + shpHeader.shapeType.ToString());
            logWriter.WriteLine("xmin: \t" + shpHeader.xmin.ToString() + " \tymin: \t" + shpHeader.ymin.ToString());
            logWriter.WriteLine("xmax: \t" + shpHeader.xmax.ToString() + " \tymax: \t" + shpHeader.ymax.ToString());
            logWriter.WriteLine("zmin: \t" + shpHeader.zmin.ToString() + " \tzmax: \t" + shpHeader.zmax.ToString());
            logWriter.WriteLine("mmin: \t" + shpHeader.mmin.ToString() + " \tmmax: \t" + shpHeader.mmax.ToString());

            foreach (ShpRecord rec in ShpRecords)
            {
                rec.WriteToLog(ref logWriter);
            }

            logWriter.Close();
            CloseFile();
            return 0;
        }

        /// <summary>
        /// Emits a KML 2.2 document whose placemarks are numbered from 1 in record order, each
        /// named and described from the dbf row with the same index.
        /// </summary>
        public int WriteToKml(string filename, string filetitle)
        {
            try
            {
                this.OpenFile(filename, FileMode.Create, FileAccess.Write);
            }
            catch (Exception)
            {
                return -1;
            }
            StreamWriter logWriter = new StreamWriter(fsw);
            logWriter.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            logWriter.Write("<kml xmlns=\"http://www.opengis.net/kml/2.2\">\r\n");
            logWriter.Write("<Document>\r\n");
            logWriter.Write("  <name>" + filetitle + "</name>\r\n");
            string name, description;
            int i = 0;
            name = "";
            description = "";
            foreach (ShpRecord rec in ShpRecords)
            {
                // The same zero-based index i selects the dbf row, while the record itself is
                // passed i+1.
                AttributesToKml(i, out name, out description);
                rec.WriteToKML(ref logWriter, (i+1), name, description);
                i++;
            }

            logWriter.Write("</Document>\r\n");
            logWriter.Write("</kml>\r\n");

            logWriter.Close();
            CloseFile();
            return 0;

        }
        /// <summary>
        /// Builds an HTML table of every column of dbf row `record` as the description and picks a
        /// name column; without a table or row, description becomes empty and name becomes the
        /// 1-based record number.
        /// </summary>
        private void AttributesToKml(int record, out string name, out string description)
        {
            name = null;
            description = null;
            if (this.dbfDataTable != null && this.dbfDataTable.Rows.Count > record)
            {
                description = "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">";
                for (int col = 0; col < this.dbfDataTable.Columns.Count; col++)
                {
                    string colName = this.dbfDataTable.Columns[col].Caption;
                    string strVal = GetDbfAttribute(record, col);
                    description = description + "<tr><td>" + colName.ToUpper() + ":&nbsp;&nbsp;</td><td>" + strVal + "</td></tr>";
                    // Priority: a name/nom/nome column always wins, even over an earlier pick;
                    // number variants are taken only if nothing is chosen yet, and id/guid last.
                    // Columns ID then NAME yield the NAME value; NUMBER then ID yield the NUMBER
                    // value.
                    if (colName.ToLower().CompareTo("name") == 0 || colName.ToLower().CompareTo("nom") == 0 || colName.ToLower().CompareTo("nome") == 0)
                        name = strVal;
                    else if (name == null && (colName.ToLower().CompareTo("number") == 0 || colName.ToLower().CompareTo("nummer") == 0 || colName.ToLower().CompareTo("numero") == 0 || colName.ToLower().CompareTo("numéro") == 0))
                        name = strVal;
                    else if (name == null && (colName.ToLower().CompareTo("id") == 0 || colName.ToLower().CompareTo("guid") == 0))
                        name = strVal;
                }
                description = description + "</table>";
            }
            // Matches the 1-based number WriteToKml gives the record, so row 4 with no name column
            // is named "5".
            if (name == null)
                name = (record + 1).ToString();
            if (description == null)
                description = "";
        }
        /// <summary>
        /// Formats one dbf cell as text; decimal, double and float columns use the column's
        /// "Decimals" extended property, and any exception while reading or formatting yields null.
        /// </summary>
        private string GetDbfAttribute(int row, int col)
        {
            try
            {
                object val = this.dbfDataTable.Rows[row][col];
                int decimals = (int)this.dbfDataTable.Columns[col].ExtendedProperties["Decimals"];
                // With Decimals = 2 the format is "0.00", so 3.14159 prints "3.14"; with 0 it
                // stays "0" and prints "3".
                string format = "0";
                if (decimals > 0)
                    format = format + "." + new string('0', decimals);
                if (val == null)
                    return "";

                if (this.dbfDataTable.Columns[col].DataType == typeof(decimal))
                    return ((decimal)val).ToString(format);
                else if (this.dbfDataTable.Columns[col].DataType == typeof(double) || this.dbfDataTable.Columns[col].DataType == typeof(float))
                    return Convert.ToDouble(val).ToString(format);
                else
                    return val.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes a fixed WKT definition as ASCII for one of six case-insensitive projection keys;
        /// an unknown key or any I/O exception returns false.
        /// </summary>
        public static bool WritePrjFile(string filename, string projection)
        {
            try
            {
                FileStream files = new FileStream(filename, System.IO.FileMode.Create);
                StreamWriter prjWriter = new StreamWriter(files, Encoding.ASCII);

                switch (projection.ToLower())
                {
                    case "ch1903":
                        prjWriter.Write("PROJCS[\"CH1903_LV03\",GEOGCS[\"GCS_CH1903\",DATUM[\"D_CH1903\",SPHEROID[\"Bessel_1841\",6377397.155,299.1528128]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Hotine_Oblique_Mercator_Azimuth_Center\"],PARAMETER[\"False_Easting\",600000.0],PARAMETER[\"False_Northing\",200000.0],PARAMETER[\"Scale_Factor\",1.0],PARAMETER[\"Azimuth\",90.0],PARAMETER[\"Longitude_Of_Center\",7.439583333333333],PARAMETER[\"Latitude_Of_Center\",46.95240555555556],UNIT[\"Meter\",1.0]]\r\n");
                        break;
                    case "ch1903+":
                        prjWriter.Write("PROJCS[\"CH1903+_LV95\",GEOGCS[\"GCS_CH1903+\",DATUM[\"D_CH1903+\",SPHEROID[\"Bessel_1841\",6377397.155,299.1528128]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Hotine_Oblique_Mercator_Azimuth_Center\"],PARAMETER[\"False_Easting\",2600000.0],PARAMETER[\"False_Northing\",1200000.0],PARAMETER[\"Scale_Factor\",1.0],PARAMETER[\"Azimuth\",90.0],PARAMETER[\"Longitude_Of_Center\",7.439583333333333],PARAMETER[\"Latitude_Of_Center\",46.95240555555556],UNIT[\"Meter\",1.0]]\r\n");
                        break;
                    case "etrs89":
                        prjWriter.Write("GEOGCS[\"GCS_ETRS_1989\",DATUM[\"D_ETRS_1989\",SPHEROID[\"GRS_1980\",6378137.0,298.257222101]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]\r\n");
                        break;
                    case "wgs84":
                        prjWriter.Write("GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.017453292519943295]]\r\n");
                        break;
                    case "utm31":
                        prjWriter.Write("PROJCS[\"ETRS_1989_UTM_Zone_31N\",GEOGCS[\"GCS_ETRS_1989\",DATUM[\"D_ETRS_1989\",SPHEROID[\"GRS_1980\",6378137.0,298.257222101]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"False_Easting\",500000.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\",3.0],PARAMETER[\"Scale_Factor\",0.9996],PARAMETER[\"Latitude_Of_Origin\",0.0],UNIT[\"Meter\",1.0]]\r\n");
                        break;
                    case "utm32":
                        prjWriter.Write("PROJCS[\"ETRS_1989_UTM_Zone_32N\",GEOGCS[\"GCS_ETRS_1989\",DATUM[\"D_ETRS_1989\",SPHEROID[\"GRS_1980\",6378137.0,298.257222101]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"False_Easting\",500000.0],PARAMETER[\"False_Northing\",0.0],PARAMETER[\"Central_Meridian\",9.0],PARAMETER[\"Scale_Factor\",0.9996],PARAMETER[\"Latitude_Of_Origin\",0.0],UNIT[\"Meter\",1.0]]\r\n");
                        break;
                    default:
                        return false;
                }

                prjWriter.Close();
                files.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies a prepared WKT file from the cswkt folder beside the executing assembly to
        /// outputFile, overwriting it; any failure returns false.
        /// </summary>
        public static bool CopyPrjFile(string outputFile, string csWkt)
        {
            try
            {
                string filepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (!filepath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    filepath += Path.DirectorySeparatorChar.ToString();
                filepath = filepath + "cswkt\\" + csWkt;
                File.Copy(filepath, outputFile, true);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads one record from the current reader position while the header length says words
        /// remain or the stream still has data; returns null otherwise. Needs OpenFile and
        /// ReadHeader first.
        /// </summary>
        public ShpRecord ReadNextRecord(ShxFile.ShxRecord shxRec)
        {
            if ((shpHeader.fileLength > 0 && fileReadLength < shpHeader.fileLength) || br.PeekChar() > -1)
            {
                ShpRecord rec = new ShpRecord(ref br);
                fileReadLength += rec.ParseRecord(shxRec);
                return rec;
            }
            return null;
        }

        public void ParseAndWriteOnTheFly(string outputFilename, string[] transformations, int[] flags)
        {
            // Reads from br and writes to bw, so both a read and a write stream must already be
            // open.
            ShpRecord rec = new ShpRecord(ref br);
            rec.WriteToFile(ref bw);
        }

        /// <summary>
        /// Fills shpHeader from the current reader position; returns -3 after logging to the
        /// console if the stream ends or fails.
        /// </summary>
        private int ParseHeader()
        {
            try
            {
                shpHeader = new ShpHeader();
                shpHeader.fileCode = ShpFile.SwapInt32(br.ReadInt32());
                // Bytes 4-23 are five integers that are read only to advance past them.
                for (int i = 0; i < 5; i++)
                    ShpFile.SwapInt32(br.ReadInt32());

                // The file code and file length are big-endian and need swapping; version, shape
                // type and the eight doubles are little-endian, which BinaryReader reads directly.
                shpHeader.fileLength = ShpFile.SwapInt32(br.ReadInt32());
                shpHeader.version = br.ReadInt32();
                shpHeader.shapeType = br.ReadInt32();
                shpHeader.xmin = br.ReadDouble();
                shpHeader.ymin = br.ReadDouble();
                shpHeader.xmax = br.ReadDouble();
                shpHeader.ymax = br.ReadDouble();
                shpHeader.zmin = br.ReadDouble();
                shpHeader.zmax = br.ReadDouble();
                shpHeader.mmin = br.ReadDouble();
                shpHeader.mmax = br.ReadDouble();
                // The 100-byte header counts as 50 16-bit words.
                fileReadLength += 50;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message.ToString() + " !");
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// Any parse error is ignored here; the returned struct then holds whatever was read before
        /// the failure.
        /// </summary>
        public ShpHeader ReadHeader()
        {
            ParseHeader();
            return shpHeader;
        }

        /// <summary>
        /// Each ParseRecord call returns the words it consumed, which drives the loop to the
        /// header's fileLength; an exception stops parsing with -4, but records already added stay
        /// in Records.
        /// </summary>
        private int ParseRecords(bool readAttributes, ref ShxFile.ShxRecord[] shxRecords)
        {
            try
            {
                int recordIndex = 0;
                while (fileReadLength < shpHeader.fileLength)
                {
                    ShpRecord rec = new ShpRecord(ref br);
                    ShxFile.ShxRecord shxRec = null;
                    // When the .shx lists fewer entries than the .shp has records, the extra
                    // records get a null entry.
                    if (shxRecords != null && shxRecords.Length > recordIndex)
                        shxRec = shxRecords[recordIndex];
                    fileReadLength += rec.ParseRecord(shxRec);
                    ShpRecords.Add(rec);
                    recordIndex++;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message.ToString() + " !");
                return -4;
            }
            return 0;
        }

        public int WriteHeader()
        {
            return WriteHeader(shpHeader);
        }

        /// <summary>
        /// Mirrors ParseHeader's byte layout, swapping file code and length to big-endian and
        /// writing the five skipped integers as zero.
        /// </summary>
        public int WriteHeader(ShpHeader shpHeader)
        {
            try
            {
                bw.Write(ShpFile.SwapInt32(shpHeader.fileCode));
                for (int i = 0; i < 5; i++)
                    bw.Write(ShpFile.SwapInt32(0));
                bw.Write(ShpFile.SwapInt32(shpHeader.fileLength));
                bw.Write(shpHeader.version);
                bw.Write(shpHeader.shapeType);
                bw.Write(shpHeader.xmin);
                bw.Write(shpHeader.ymin);
                bw.Write(shpHeader.xmax);
                bw.Write(shpHeader.ymax);
                bw.Write(shpHeader.zmin);
                bw.Write(shpHeader.zmax);
                bw.Write(shpHeader.mmin);
                bw.Write(shpHeader.mmax);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message.ToString() + " !");
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// Stops at the first record that returns a nonzero code and passes that code through;
        /// exceptions become -4.
        /// </summary>
        private int WriteRecords()
        {
            try
            {
                foreach (ShpRecord rec in ShpRecords)
                {
                    int ret = rec.WriteToFile(ref bw);
                    if (ret != 0)
                        return ret;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message.ToString() + " !");
                return -4;
            }
            return 0;
        }

        /// <summary>
        /// Needs a write stream opened through OpenFile with a mode other than FileMode.Open.
        /// </summary>
        public void WriteRecord(ShpRecord shpRec)
        {
            shpRec.WriteToFile(ref bw);
        }
    }
}
