using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace dortavel.geodesy.parsers.shp
{
    /// <summary>
    /// Reads the dBase attribute table (.dbf) of a shape file. Row n belongs to shape record n,
    /// deleted rows included; each column carries its number of decimals as the extended property
    /// "Decimals".
    /// </summary>
    public static class DbfFile
    {
        public static DataTable ReadDBF(string dbfFile)
        {
            using (BinaryReader br = new BinaryReader(File.OpenRead(dbfFile)))
            {
                Encoding enc = Encoding.GetEncoding("iso-8859-1");
                DataTable table = new DataTable(Path.GetFileNameWithoutExtension(dbfFile));
                br.ReadBytes(4);
                int numRecords = br.ReadInt32();
                int headerLength = br.ReadInt16();
                br.ReadBytes(22);
                // Field descriptors of 32 bytes each, up to the 0x0D terminator: name, type, width, decimals.
                var widths = new System.Collections.Generic.List<int>();
                for (byte[] descriptor = br.ReadBytes(32); descriptor.Length == 32 && descriptor[0] != 0x0D; descriptor = br.ReadBytes(32))
                {
                    string name = Encoding.ASCII.GetString(descriptor, 0, 11).Split('\0')[0];
                    char type = (char)descriptor[11];
                    DataColumn column = table.Columns.Add(name, type == 'N' || type == 'F' ? typeof(double) : typeof(string));
                    column.ExtendedProperties["Decimals"] = (int)descriptor[17];
                    widths.Add(descriptor[16]);
                }
                br.BaseStream.Position = headerLength;
                for (int r = 0; r < numRecords; r++)
                {
                    br.ReadByte(); // deletion flag
                    DataRow row = table.NewRow();
                    for (int c = 0; c < widths.Count; c++)
                    {
                        string text = enc.GetString(br.ReadBytes(widths[c])).Trim();
                        double value;
                        if (table.Columns[c].DataType == typeof(string))
                            row[c] = text;
                        else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                            row[c] = value;
                    }
                    table.Rows.Add(row);
                }
                return table;
            }
        }
    }
}
