/*
 * Reads and writes one shapefile record. It reads a header holding the record number and content
 * length in big-endian, then the shape type in little-endian. A content object chosen by the shape
 * type parses the rest. Any bytes skipped to reach the indexed offset, and any left after the
 * content, are kept so WriteToFile emits the same bytes around the content. Lengths are counted in
 * 16-bit words, as the format counts them. The remaining accessors forward to the content object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.parsers.shp
{
    public class ShpRecord
    {
        private BinaryReader br;
        private BinaryWriter bw;

        private int number;
        private int contentLength;
        /// <summary>
        /// Counts the words consumed by this record, including the header, skipped leading bytes
        /// and unread trailing bytes.
        /// </summary>
        private int readLength;
        /// <summary>
        /// Holds -1 until ParseRecord reads the shape type.
        /// </summary>
        private int shapeType = -1;

        private ShpRecordContent content;

        /// <summary>
        /// Holds the bytes between the reader's position and the indexed offset, replayed before
        /// the header on write.
        /// </summary>
        private byte[] startOffset;
        /// <summary>
        /// Holds the content bytes the shape object did not read, kept in blocks and replayed after
        /// the content on write.
        /// </summary>
        private List<byte[]> endOffset;

        public ShpRecord(ref BinaryReader br)
        {
            this.br = br;
        }

        /// <summary>
        /// Reverses byte order to convert between the file's big-endian header integers and
        /// BitConverter's host order. Applying it twice gives back the input. Example on a
        /// little-endian host: 1 becomes 16777216.
        /// </summary>
        static private int SwapInt32(int intVal)
        {
            byte[] bytes = new byte[4];
            byte[] revBytes = new byte[4];
            bytes = BitConverter.GetBytes(intVal);
            for (int i = 0; i <= 3; i++)
                revBytes[i] = bytes[3 - i];

            return BitConverter.ToInt32(revBytes, 0);
        }

        /// <summary>
        /// Applies the same byte reversal to 64-bit values.
        /// </summary>
        static private Int64 SwapInt64(Int64 intVal)
        {
            byte[] bytes = BitConverter.GetBytes(intVal);
            Array.Reverse(bytes, 0, bytes.Length);
            Int64 outVal = BitConverter.ToInt64(bytes, 0);
            return outVal;
        }

        /// <summary>
        /// Reads a record at the reader's position, or at the offset from the index record when one
        /// is given, and returns the words consumed.
        /// </summary>
        internal int ParseRecord(ShxFile.ShxRecord shxRec)
        {
            int offsetPos = 0;

            if (shxRec != null)
            {
                // The index offset is in 16-bit words, so doubling gives the byte position.
                offsetPos = shxRec.offset * 2;
                if (br.BaseStream.Position != offsetPos)
                {
                    int missingBytes = offsetPos - Convert.ToInt32(br.BaseStream.Position);
                    // The gap is read and kept rather than skipped, so writing reproduces it.
                    startOffset = br.ReadBytes(Convert.ToInt32(missingBytes));
                    readLength += missingBytes / 2;
                    br.BaseStream.Position = offsetPos;
                }
            }

            // Number and length are big-endian. The length counts content words and excludes this
            // 4-word header.
            number = ShpRecord.SwapInt32(br.ReadInt32());
            contentLength = ShpRecord.SwapInt32(br.ReadInt32());
            readLength += 4;

            // Unlike the header integers, the shape type is little-endian.
            shapeType = br.ReadInt32();
            readLength += 2;

            // A shape type with no case here leaves content null, and the whole body is then kept
            // as trailing bytes.
            switch (shapeType)
            {
                case (int)ShpShape.Null:
                    {
                        content = new ShpNull();
                        break;
                    }
                case (int)ShpShape.Point:
                    {
                        content = new ShpPoint();
                        break;
                    }
                case (int)ShpShape.Multipoint:
                    {
                        content = new ShpMultiPoint();
                        break;
                    }
                case (int)ShpShape.Polyline:
                    {
                        content = new ShpPolyLine();
                        break;
                    }
                case (int)ShpShape.Polygon:
                    {
                        content = new ShpPolygon();
                        break;
                    }
                case (int)ShpShape.PointM:
                    {
                        content = new ShpPointM();
                        break;
                    }
                case (int)ShpShape.MultipointM:
                    {
                        content = new ShpMultiPointM();
                        break;
                    }
                case (int)ShpShape.PolylineM:
                    {
                        content = new ShpPolyLineM();
                        break;
                    }
                case (int)ShpShape.PolygonM:
                    {
                        content = new ShpPolygonM();
                        break;
                    }
                case (int)ShpShape.PointZ:
                    {
                        content = new ShpPointZ();
                        break;
                    }
                case (int)ShpShape.MultipointZ:
                    {
                        content = new ShpMultiPointZ();
                        break;
                    }
                case (int)ShpShape.PolylineZ:
                    {
                        content = new ShpPolyLineZ();
                        break;
                    }
                case (int)ShpShape.PolygonZ:
                    {
                        content = new ShpPolygonZ();
                        break;
                    }
                case (int)ShpShape.MultiPatch:
                    {
                        content = new ShpMultiPatch();
                        break;
                    }
            }

            if (content != null)
            {
                // The content's own count starts after the shape type, whose 2 words were added
                // above.
                readLength += content.ParseRecordContent(ref br, contentLength);
            }

            // The record's full size is the 4 header words plus contentLength, and whatever the
            // content did not read is kept. Example: contentLength 48 with content returning 40
            // gives 48 + 4 - 46 = 6 words, read as 12 bytes.
            int missingContent = contentLength + 4 - readLength;
            if (missingContent > 0)
            {
                endOffset = new List<byte[]>();

                if (2 * missingContent <= Int32.MaxValue)
                {
                    endOffset.Add(br.ReadBytes(Convert.ToInt32(2 * missingContent)));
                }
                else
                {
                    int missingBytes = missingContent;
                    while (missingBytes > 0)
                    {
                        int blockSize = 2000000000;
                        if (missingBytes < blockSize)
                            blockSize = missingBytes;

                        endOffset.Add(br.ReadBytes(Convert.ToInt32(blockSize)));
                        missingBytes -= blockSize;
                    }
                }

                readLength += missingContent;
            }
            return readLength;
        }

        public double[] GetBounds()
        {
            // Assumes content is set, which needs a shape type that matched a case when parsing.
            return content.GetBounds();
        }

        public void SetBounds(double[] box)
        {
            content.SetBounds(box);
        }

        public dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            if (content != null)
                return content.GetCoordinates();

            return null;
        }

        public void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] points)
        {
            content.SetCoordinates(points);
        }

        public int WriteToFile(ref BinaryWriter bw)
        {
            // Writes the layout ParseRecord read: leading bytes, swapped number and length, shape
            // type, content, trailing bytes. The stored contentLength is written as read, even
            // after edits.
            this.bw = bw;

            if (startOffset != null)
                this.bw.Write(startOffset);

            this.bw.Write(SwapInt32(number));
            this.bw.Write(SwapInt32(contentLength));
            this.bw.Write(shapeType);

            if (content != null)
                content.WriteToFile(ref this.bw);

            if (endOffset != null)
            {
                for (int i = 0; i < endOffset.Count; i++)
                {
                    this.bw.Write(endOffset[i]);
                }
            }

            return 0;
        }

        public int WriteToLog(ref StreamWriter sw)
        {
            sw.WriteLine("\tRecord number: \t" + number.ToString());
            sw.WriteLine("\tRecord contentLength: \t" + contentLength.ToString());
            sw.WriteLine("\tRecord shapeType: \t" + shapeType.ToString());

            // Prints the extents as xmin, xmax, ymin, ymax, zmin, zmax from the eight-slot layout.
            double[] bounds = GetBounds();
            sw.WriteLine("\tRecord extents: \t" +
                bounds[0].ToString() + ", " + bounds[2].ToString() + ", " +
                bounds[1].ToString() + ", " + bounds[3].ToString() + ", " +
                bounds[4].ToString() + ", " + bounds[5].ToString());

            content.WriteToLog(ref sw);

            return 0;
        }

        public int WriteToKML(ref StreamWriter sw, int id, string title, string description)
        {
            content.WriteToKML(ref sw, id, title, description);
            return 0;
        }
    }
}
