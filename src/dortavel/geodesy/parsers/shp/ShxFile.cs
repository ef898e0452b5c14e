/*
 * Reads and writes the shapefile index (.shx) file, which holds a fixed-size entry per shape in
 * the main file. ParseFile opens the file, decodes the same 100-byte header layout the .shp uses,
 * then reads ShxRecord entries into ShxRecords until the words consumed reach the header's file
 * length. Each entry is a big-endian offset and content length read in 4 words (8 bytes), so a
 * file with three entries has a length of 50 + 12 = 62 words. WriteHeader and WriteRecords write
 * the same layout back through a writer opened with OpenFile.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace dortavel.geodesy.parsers.shp
{
    public class ShxFile
    {
        private string shxFile;

        public struct ShxHeader
        {
            // file header length 100 byte
            public int fileCode;			// Bytes 0-3	- big endian wert: 9994
            public int fileLength;			// Bytes 24-27	- big endian wert: Lnge des Shapefiles dieselbe Wert wie in der SHP-Datei
            public int version;				// Bytes 28-31	- little endian wert: 1000
            public int shapeType;			// Bytes 32-35	- little endian wert: Typ der Geometrie
            public double xmin;				// Bytes 36-43	- double wert
            public double xmax;				// Bytes 52-59	- double wert
            public double ymin;				// Bytes 44-51	- double wert
            public double ymax;				// Bytes 60-67	- double wert
            public double zmin;				// Bytes 68-75	- double wert
            public double zmax;				// Bytes 76-83	- double wert
            public double mmin;				// Bytes 84-91	- double wert
            public double mmax;				// Bytes 92-99	- double wert
        }

        #region " Parse .shx file components "

        /// <summary>
        /// Entries in file order; ShpFile pairs entry i with the i-th record of the .shp.
        /// </summary>
        public List<ShxRecord> ShxRecords = new List<ShxRecord>();
        private ShxHeader shxHeader;

        /// <summary>
        /// One index entry; it keeps the shared reader and reads from its current position, so
        /// entries must be parsed in file order.
        /// </summary>
        public class ShxRecord
        {
            private BinaryReader br;
            public int contentLength;
            /// <summary>
            /// Words read by this entry; starts at 0, so a single ParseRecord call returns 4.
            /// </summary>
            private int readLength;
            public int offset;

            public ShxRecord(ref BinaryReader br) { this.br = br; }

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

            internal int ParseRecord()
            {
                // Both integers are big-endian, each 4 bytes or 2 words.
                offset = ShxRecord.SwapInt32(br.ReadInt32());
                this.readLength += 2;
                contentLength = ShxRecord.SwapInt32(br.ReadInt32());
                this.readLength += 2;

                return this.readLength;
            }
        }
        #endregion

        /// <summary>
        /// Words consumed so far, header included; compared with shxHeader.fileLength to stop the
        /// record loop.
        /// </summary>
        int fileReadLength;
        FileStream fsr;
        FileStream fsw;
        BinaryReader br;
        BinaryWriter bw;

        public ShxFile(string shxFile)
        {
            this.shxFile = shxFile;
        }

        public void OpenFile(FileMode fm, FileAccess fa)
        {
            OpenFile(shxFile, fm, fa);
        }

        /// <summary>
        /// Only FileMode.Open creates the reader; every other mode creates the writer.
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
        /// Returns 0 on success, -1 if opening fails, -3 for a bad header and -4 for a record
        /// error; the file is closed before returning on every path after opening.
        /// </summary>
        public int ParseFile()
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

            ret = ParseRecords();
            br.Close();
            CloseFile();
            return ret;
        }

        /// <summary>
        /// Same layout as the .shp header: bytes 4-23 are read only to skip them, and only file
        /// code and length are byte-swapped. Errors return -3 without logging.
        /// </summary>
        private int ParseHeader()
        {
            try
            {
                shxHeader = new ShxHeader();
                shxHeader.fileCode = ShxFile.SwapInt32(br.ReadInt32());
                for (int i = 0; i < 5; i++)
                    ShxFile.SwapInt32(br.ReadInt32());

                shxHeader.fileLength = ShxFile.SwapInt32(br.ReadInt32());
                shxHeader.version = br.ReadInt32();
                shxHeader.shapeType = br.ReadInt32();
                shxHeader.xmin = br.ReadDouble();
                shxHeader.ymin = br.ReadDouble();
                shxHeader.xmax = br.ReadDouble();
                shxHeader.ymax = br.ReadDouble();
                shxHeader.zmin = br.ReadDouble();
                shxHeader.zmax = br.ReadDouble();
                shxHeader.mmin = br.ReadDouble();
                shxHeader.mmax = br.ReadDouble();
                // The 100-byte header counts as 50 16-bit words.
                this.fileReadLength += 50;
            }
            catch (Exception)
            {
                return -3;
            }
            return 0;
        }

        public ShxHeader ReadHeader()
        {
            ParseHeader();
            return shxHeader;
        }

        public int WriteHeader()
        {
            return WriteHeader(shxHeader);
        }

        /// <summary>
        /// Writes the five skipped integers as zero; needs a writer opened through OpenFile with a
        /// non-Open mode.
        /// </summary>
        public int WriteHeader(ShxHeader shxHeader)
        {
            try
            {
                bw.Write(ShxFile.SwapInt32(shxHeader.fileCode));
                for (int i = 0; i < 5; i++)
                    bw.Write(ShxFile.SwapInt32(0));
                bw.Write(ShxFile.SwapInt32(shxHeader.fileLength));
                bw.Write(shxHeader.version);
                bw.Write(shxHeader.shapeType);
                bw.Write(shxHeader.xmin);
                bw.Write(shxHeader.ymin);
                bw.Write(shxHeader.xmax);
                bw.Write(shxHeader.ymax);
                bw.Write(shxHeader.zmin);
                bw.Write(shxHeader.zmax);
                bw.Write(shxHeader.mmin);
                bw.Write(shxHeader.mmax);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message.ToString() + " !");
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// Exceptions, such as reaching end of stream before fileLength, stop with -4; entries read
        /// until then remain in ShxRecords.
        /// </summary>
        public int ParseRecords()
        {
            try
            {
                while (this.fileReadLength < this.shxHeader.fileLength)
                {
                    ShxRecord shxRec = new ShxRecord(ref br);
                    this.fileReadLength += shxRec.ParseRecord();
                    this.ShxRecords.Add(shxRec);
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
        /// Writes each entry's offset and content length back as big-endian integers, matching
        /// ParseRecord; the header must be written first to keep the layout.
        /// </summary>
        public int WriteRecords()
        {
            try
            {
                foreach (ShxRecord shxRec in ShxRecords)
                {
                    this.bw.Write(ShxFile.SwapInt32(shxRec.offset));
                    this.bw.Write(ShxFile.SwapInt32(shxRec.contentLength));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message.ToString() + " !");
                return -3;
            }
            return 0;
        }
    }
}
