/*
 * Converts one GeoPackage geometry blob into a Geometry and back: Read parses the header, decodes
 * the rest as WKB and attaches the header, SRS id and object id.
 */
using System.IO;
using dortavel.geodesy.parsers.geopackage.Geometry;

namespace dortavel.geodesy.parsers.geopackage
{
    class GpkgStandardBinary
    {
        public static Geometry.Geometry Read(BinaryReader reader, WKBReader wkbReader, object objId)
        {
            GpkgBinaryHeader gpkgBinary = GpkgBinaryHeader.Read(reader);
            // Takes every byte from the end of the header to the end of the stream, so the stream
            // must hold exactly one blob and support Length and Position.
            byte[] geometryBlob = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position));
            Geometry.Geometry geometry = wkbReader.Read(geometryBlob);
            geometry.ObjectId = objId;
            geometry.SrsId = gpkgBinary.SrsId;
            geometry.GpkgBinaryHeader = gpkgBinary;
            return geometry;
        }

        public static void Write( BinaryWriter writer, GpkgBinaryHeader gpkgHeader, byte[] geometryBlob)
        {
            GpkgBinaryHeader.Write(writer, gpkgHeader);
            writer.Write(geometryBlob);
        }
    }
}
