// Stand-in for the MapTools ShapeLib wrapper (not served by NuGet), with the members that GeoSuite's triangle network
// export calls. They call the C functions of the same names in shapelib, Debian's libshp (package libshp2).
using System;
using System.Runtime.InteropServices;

namespace MapTools
{
    public static class ShapeLib
    {
        private const string Library = "libshp.so.2";

        public enum ShapeType
        {
            Point = 1,
            Polygon = 5
        }

        public enum DBFFieldType
        {
            FTString = 0
        }

        /// <summary>Creates the .shp and .shx files; returns IntPtr.Zero on failure.</summary>
        [DllImport(Library)]
        public static extern IntPtr SHPCreate(string pszShapeFile, ShapeType shpType);

        /// <summary>A shape of nVertices vertices (padfZ may be null); SHPDestroyObject frees it.</summary>
        [DllImport(Library)]
        public static extern IntPtr SHPCreateSimpleObject(ShapeType shpType, int nVertices, double[] padfX, double[] padfY, double[] padfZ);

        /// <summary>Writes the shape at index iShape (-1 appends); returns the index written.</summary>
        [DllImport(Library)]
        public static extern int SHPWriteObject(IntPtr hSHP, int iShape, IntPtr psObject);

        [DllImport(Library)]
        public static extern void SHPDestroyObject(IntPtr psObject);

        [DllImport(Library)]
        public static extern void SHPClose(IntPtr hSHP);

        /// <summary>Creates the .dbf file; returns IntPtr.Zero on failure.</summary>
        [DllImport(Library)]
        public static extern IntPtr DBFCreate(string pszDBFFile);

        /// <summary>Adds a field; returns its index, or -1 on failure.</summary>
        [DllImport(Library)]
        public static extern int DBFAddField(IntPtr hDBF, string pszFieldName, DBFFieldType eType, int nWidth, int nDecimals);

        [DllImport(Library)]
        public static extern int DBFWriteStringAttribute(IntPtr hDBF, int iShape, int iField, string pszFieldValue);

        [DllImport(Library)]
        public static extern void DBFClose(IntPtr hDBF);
    }
}
