using System;
using System.Linq;
using System.IO;
using dortavel.geodesy.parsers.geopackage.Geometry;

namespace dortavel.geodesy.parsers.geopackage
{
    /// <summary>
    /// Extended version of the original SharpMap WKBWriter class to support BE/LE binary encoding type
    /// </summary>
    [Serializable]
    public class WKBWriter
    {
        /// <summary>
        /// Chosen per call by the public Write overload from the geometry's header, so the value
        /// set by the constructor is replaced before any bytes are written.
        /// </summary>
        protected Geometry.ByteOrder encodingType;
        /// <summary>
        /// Fixed prefix of every WKB geometry: one byte-order byte plus a four-byte unsigned
        /// geometry type, 1 + 4 = 5.
        /// </summary>
        protected const int InitCount = 5;

        public WKBWriter() : this(ByteOrder.LittleEndian)
        {}

        /// <summary>
        /// Initializes a new instance of <see cref="WKBWriter"/> with encoding type
        /// </summary>
        /// <param name="encodingType">Specifies the endian encoding be used</param>
        public WKBWriter(ByteOrder encodingType)
        {
            this.encodingType = encodingType;
        }

        /// <summary>
        /// Converts a geometry to well-known binary representation
        /// </summary>
        /// <remarks>
        /// http://www.opengeospatial.org/standards/sfa#basic_rep
        /// </remarks>
        /// <param name="geometry">geometry to write</param>
        public virtual byte[] Write(Geometry.Geometry geometry)
        {
            // Override the encoding type using the big-endian flag provided in the blob header
            encodingType = geometry.GpkgBinaryHeader.BigEndian ? ByteOrder.BigEndian : ByteOrder.LittleEndian;

            // The buffer is sized exactly before writing, so GetBytes and the Write overloads must
            // agree byte for byte; a size too small makes the MemoryStream throw because it cannot
            // grow past a supplied array.
            byte[] buffer = GetBytes(geometry);
            // The MemoryStream wraps the returned array directly, so the bytes land in buffer
            // without a copy back.
            Write(geometry, new MemoryStream(buffer));
            return buffer;
        }

        public virtual void Write(Geometry.Geometry geometry, Stream stream)
        {
            // Held outside the try so the finally block can close it even when writing fails
            // partway.
            BinaryWriter writer = null;
            try
            {
                // BinaryWriter always writes little-endian; big-endian output needs the
                // BEBinaryWriter subclass.
                writer = encodingType == ByteOrder.LittleEndian ? 
                    new BinaryWriter(stream) : new BEBinaryWriter(stream);

                Write(geometry, writer);
            }
            finally
            {
                // Closing the writer also closes the underlying stream, so callers cannot keep
                // using the stream afterwards.
                if (writer != null)  writer.Close();            
            }
        }

        protected void Write(Geometry.Geometry geometry, BinaryWriter writer)
        {
            // Order matters: more specific types must be tested before any base type they derive
            // from, and Curve and Surface come last as general fallbacks.
            if (geometry is Point) Write(geometry as Point, writer);
            else if (geometry is LineString) Write(geometry as LineString, writer);
            else if (geometry is Polygon) Write(geometry as Polygon, writer);
            else if (geometry is MultiPoint) Write(geometry as MultiPoint, writer);
            else if (geometry is MultiLineString) Write(geometry as MultiLineString, writer);
            else if (geometry is MultiPolygon) Write(geometry as MultiPolygon, writer);
            else if (geometry is GeometryCollection) Write(geometry as GeometryCollection, writer);
            else if (geometry is CircularString) Write(geometry as CircularString, writer);
            else if (geometry is CompoundCurve) Write(geometry as CompoundCurve, writer);
            else if (geometry is CurvePolygon) Write(geometry as CurvePolygon, writer);
            else if (geometry is MultiCurve) Write(geometry as MultiCurve, writer);
            else if (geometry is MultiSurface) Write(geometry as MultiSurface, writer);
            else if (geometry is Curve) Write(geometry as Curve, writer);
            else if (geometry is Surface) Write(geometry as Surface, writer);
            else throw new ArgumentException("Geometry not recognized: " + geometry.ToString());            
        }

        protected void WriteByteOrder(BinaryWriter writer)
        {
            // Writes the enum's numeric value as a single byte, so ByteOrder's values must match
            // the WKB byte-order codes.
            writer.Write(Convert.ToByte(encodingType));
        }

        protected void Write(Coordinate coordinate, BinaryWriter writer)
        {
            // Coordinates are written as 8-byte doubles, X then Y.
            writer.Write(coordinate.X);
            writer.Write(coordinate.Y);
            // Only write Z if it is a valid number
            if (!Double.IsNaN(coordinate.Z)) writer.Write(coordinate.Z);
        }
        
        protected void Write(Point point, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // The Z flag of the type code and the coordinate size are both decided from the first
            // coordinate, so a geometry must not mix 2D and 3D points.
            writer.Write((uint)(HasValidCoordinateZ(point) ? WKBGeometryTypes.PointZ : WKBGeometryTypes.Point)); // Geometry type
            Write(point.Coordinate, writer); // Write coordinate            
        }

        /// <summary>
        /// Fallback for a generic Curve, laid out like a LineString: header, point count, vertices.
        /// </summary>
        protected void Write(Curve curve, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(curve) ? WKBGeometryTypes.CurveZ : WKBGeometryTypes.Curve));
            // Write number of Points
            writer.Write(curve.NumPoints);
            // Write vertices
            for (int i = 0; i < curve.GetCoordinates().Length; i++)
                Write(curve.GetCoordinates()[i], writer);
        }

        /// <summary>
        /// Same layout as a LineString, only the geometry type code differs.
        /// </summary>
        protected void Write(CircularString circularString, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(circularString)
                ? WKBGeometryTypes.CircularStringZ
                : WKBGeometryTypes.CircularString));
            // Write number of Points
            writer.Write(circularString.NumPoints);
            // Write vertices
            for (int i = 0; i < circularString.GetCoordinates().Length; i++)
                Write(circularString.GetCoordinates()[i], writer);
        }

        /// <summary>
        /// Each part (a LineString or a CircularString) is written as a full geometry with its own
        /// header through the type dispatch.
        /// </summary>
        protected void Write(CompoundCurve compoundCurve, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(compoundCurve) ? WKBGeometryTypes.CompoundCurveZ : WKBGeometryTypes.CompoundCurve));
            // Write number of LineStrings
            writer.Write(compoundCurve.NumGeometries);
            // Write vertices
            for (int i = 0; i < compoundCurve.GetGeometries().Length; i++)
                Write(compoundCurve.GetGeometries()[i], writer);
        }
            
        /// <summary>
        /// The point count comes from NumPoints while the loop runs over GetCoordinates, so both
        /// must agree in length for the size computed in advance to hold.
        /// </summary>
        protected void Write(LineString lineString, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(lineString) ? WKBGeometryTypes.LineStringZ : WKBGeometryTypes.LineString));
            // Write number of Points
            writer.Write(lineString.NumPoints);
            // Write vertices
            for (int i = 0; i < lineString.GetCoordinates().Length; i++)
                Write(lineString.GetCoordinates()[i], writer);
        }

        /// <summary>
        /// A ring has no byte-order or type header, only its point count and vertices, as WKB
        /// requires inside a polygon.
        /// </summary>
        protected void Write(LinearRing ring, BinaryWriter writer)
        {
            // Write number of Points
            writer.Write(ring.NumPoints);
            // Write vertices
            for (int i = 0; i < ring.GetCoordinates().Length; i++)
                Write(ring.GetCoordinates()[i], writer);
        }

        /// <summary>
        /// Converts a <see cref="Surface"/> to Well Known Binary format
        /// </summary>
        protected void Write(Surface surface, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(surface) ? WKBGeometryTypes.SurfaceZ : WKBGeometryTypes.Surface));
            // Ring count is the exterior ring plus every interior ring.
            writer.Write(surface.NumInteriorRings + 1);
            // The exterior ring must come first, ahead of the interior rings.
            Write(surface.ExteriorRing, writer);
            for (int i = 0; i < surface.NumInteriorRings; i++)
                Write(surface.InteriorRings[i], writer);
        }

        protected void Write(CurvePolygon curvePolygon, BinaryWriter writer)
        {
            // Each member is written as a full geometry with its own header through the type
            // dispatch.
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(curvePolygon) ? WKBGeometryTypes.CurvePolygonZ : WKBGeometryTypes.CurvePolygon));
            // The count written here must match the number of members the loop writes.
            writer.Write(curvePolygon.NumGeometries);
            for (int i = 0; i < curvePolygon.NumGeometries; i++)
                Write(curvePolygon.GetGeometries()[i], writer);
        }

        /// <summary>
        /// Converts a <see cref="Polygon"/> to binary WKB representation
        /// </summary>
        protected void Write(Polygon polygon, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(polygon) ? WKBGeometryTypes.PolygonZ : WKBGeometryTypes.Polygon));
            // Ring count is the exterior ring plus every interior ring; with no holes this is 1.
            writer.Write(polygon.NumInteriorRings + 1);
            // The exterior ring must come first, ahead of the interior rings.
            Write(polygon.ExteriorRing, writer);
            for (int i = 0; i < polygon.NumInteriorRings; i++)
                Write(polygon.InteriorRings[i], writer);
        }

        protected void Write(MultiPoint multiPoint, BinaryWriter writer)
        {
            // Every member Point repeats its own byte-order and type header, which SetByteStream
            // counts at 21 or 29 bytes each.
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(multiPoint) ? WKBGeometryTypes.MultiPointZ : WKBGeometryTypes.MultiPoint));
            // Number of Geometries being held
            writer.Write(multiPoint.NumGeometries);

            // Iterate through and write each Geometry to the stream
            for (int i = 0; i < multiPoint.NumGeometries; i++)
                Write(multiPoint.GetGeometries()[i] as Point, writer);

        }

        /// <summary>
        /// Members can be any curve type, so they go through the general dispatch instead of a
        /// cast.
        /// </summary>
        protected void Write(MultiCurve multiCurve, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(multiCurve) ? WKBGeometryTypes.MultiCurveZ : WKBGeometryTypes.MultiCurve));
            // Number of Geometries being held
            writer.Write(multiCurve.NumGeometries);
            // Iterate through and write each Geometry to the stream
            for (int i = 0; i < multiCurve.NumGeometries; i++)
                Write(multiCurve.GetGeometries()[i], writer);
        }

        protected void Write(MultiLineString multiLineString, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(multiLineString) ? WKBGeometryTypes.MultiLineStringZ : WKBGeometryTypes.MultiLineString));
            // Number of Geometries being held
            writer.Write(multiLineString.NumGeometries);
            // Iterate through and write each Geometry to the stream
            for (int i = 0; i < multiLineString.NumGeometries; i++)
                Write(multiLineString.GetGeometries()[i] as LineString, writer);
        }

        /// <summary>
        /// Members can be any surface type, so they go through the general dispatch instead of a
        /// cast.
        /// </summary>
        protected void Write(MultiSurface multiSurface, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(multiSurface) ? WKBGeometryTypes.MultiSurfaceZ : WKBGeometryTypes.MultiSurface));
            // Number of Geometries being held
            writer.Write(multiSurface.NumGeometries);
            // Iterate through and write each Geometry to the stream
            for (int i = 0; i < multiSurface.NumGeometries; i++)
                Write(multiSurface.GetGeometries()[i], writer);
        }

        protected void Write(MultiPolygon multiPolygon, BinaryWriter writer)
        {
            // A member that is not a Polygon becomes null after the cast.
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(multiPolygon) ? WKBGeometryTypes.MultiPolygonZ : WKBGeometryTypes.MultiPolygon));
            // Number of Geometries being held
            writer.Write(multiPolygon.NumGeometries);
            // Iterate through and write each Geometry to the stream
            for (int i = 0; i < multiPolygon.NumGeometries; i++)
                Write(multiPolygon.GetGeometries()[i] as Polygon, writer);
        }

        protected void Write(GeometryCollection geomCollection, BinaryWriter writer)
        {
            WriteByteOrder(writer); // Write Byte-Order
            // Geometry type
            writer.Write((uint)(HasValidCoordinateZ(geomCollection) ? WKBGeometryTypes.GeometryCollectionZ : WKBGeometryTypes.GeometryCollection));
            // Number of Geometries being held
            writer.Write(geomCollection.NumGeometries);
            // Iterate through and write each Geometry to the stream
            for (int i = 0; i < geomCollection.NumGeometries; i++)
                Write(geomCollection.GetGeometries()[i], writer);
        }

        /// <summary>
        /// Converts a geometry to its Well-Known Binary representation.
        /// </summary>
        /// <param name="geometry">A geometry.</param>
        /// <returns>A byte array.</returns>        
        protected byte[] GetBytes(Geometry.Geometry geometry)
        {
            // Uses the same type order as the write dispatch, so each geometry is sized as the
            // same type it is written as.
            if (geometry is Point) return new byte[SetByteStream(geometry as Point)];
            if (geometry is LineString) return new byte[SetByteStream(geometry as LineString)];
            if (geometry is Polygon) return  new byte[SetByteStream(geometry as Polygon)];
            if (geometry is MultiPoint) return new byte[SetByteStream(geometry as MultiPoint)];
            if (geometry is MultiLineString) return new byte[SetByteStream(geometry as MultiLineString)];
            if (geometry is MultiPolygon) return new byte[SetByteStream(geometry as MultiPolygon)];
            if (geometry is GeometryCollection) return new byte[SetByteStream(geometry as GeometryCollection)];
            if (geometry is CircularString) return new byte[SetByteStream(geometry as CircularString)];
            if (geometry is CompoundCurve) return new byte[SetByteStream(geometry as CompoundCurve)];
            if (geometry is CurvePolygon) return new byte[SetByteStream(geometry as CurvePolygon)];
            if (geometry is MultiCurve) return new byte[SetByteStream(geometry as MultiCurve)];
            if (geometry is MultiSurface) return new byte[SetByteStream(geometry as MultiSurface)];
            if (geometry is Curve) return new byte[SetByteStream(geometry as Curve)];
            if (geometry is Surface) return new byte[SetByteStream(geometry as Surface)]; 
            // Reached only for a geometry type that none of the checks above matches.
            throw new ArgumentException("ShouldNeverReachHere");
        }

        /// <summary>
        /// Retrieve the size of the byte array required to store geometry
        /// </summary>
        /// <param name="geometry"><see cref="Geometry"/> to return the byte array size of</param>
        /// <returns>An integer value representing the byte size of geometry</returns>
        protected virtual int SetByteStream(Geometry.Geometry geometry)
        {
            // Here Curve and Surface are tested before the specific types; each overload called is
            // an exact-type one, so the result depends only on the runtime type.
            if (geometry is Point) return SetByteStream(geometry as Point);
            if (geometry is Curve) return SetByteStream(geometry as Curve);
            if (geometry is LineString) return SetByteStream(geometry as LineString);
            if (geometry is CircularString) return SetByteStream(geometry as CircularString);
            if (geometry is CompoundCurve) return SetByteStream(geometry as CompoundCurve);
            if (geometry is Surface) return SetByteStream(geometry as Surface);
            if (geometry is Polygon) return SetByteStream(geometry as Polygon);
            if (geometry is CurvePolygon) return SetByteStream(geometry as CurvePolygon);
            if (geometry is MultiPoint) return SetByteStream(geometry as MultiPoint);
            if (geometry is MultiLineString) return SetByteStream(geometry as MultiLineString);
            if (geometry is MultiCurve) return SetByteStream(geometry as MultiCurve);
            if (geometry is MultiSurface) return SetByteStream(geometry as MultiSurface);
            if (geometry is MultiPolygon) return SetByteStream(geometry as MultiPolygon);
            if (geometry is GeometryCollection) return SetByteStream(geometry as GeometryCollection);
            throw new ArgumentException("ShouldNeverReachHere");
        }

        protected int SetByteStream(GeometryCollection geometry)
        {
            // Collection header: 5 bytes, then a 4-byte member count, then each member at its own
            // full size.
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            size += geometry.GetGeometries().Sum(SetByteStream);
            return size;
        }

        protected int SetByteStream(MultiSurface geometry)
        {
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            size += geometry.GetGeometries().Sum(SetByteStream);
            return size;
        }

        protected int SetByteStream(MultiPolygon geometry)
        {
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            foreach (Polygon t in geometry.GetGeometries()) size += SetByteStream(t);
            return size;
        }

        protected int SetByteStream(MultiCurve geometry)
        {
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            size += geometry.GetGeometries().Sum(SetByteStream);
            return size;
        }

        protected int SetByteStream(MultiLineString geometry)
        {
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            foreach (LineString t in geometry.GetGeometries()) size += SetByteStream(t);
            return size;
        }

        protected int SetByteStream(MultiPoint geometry)
        {
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            foreach (Point t in geometry.GetGeometries()) size += SetByteStream(t);
            return size;
        }

        protected int SetByteStream(Surface geometry)
        {
            // 16 bytes for X,Y; 24 when Z is written as well.
            int coordinateSize = HasValidCoordinateZ(geometry) ? 24 : 16;
            // 5 header + 4 ring count + 4 point count per ring + points. Example, one 2D ring of 5
            // points: 5 + 4 + 4 + 80 = 93, which is what the writer outputs.
            return InitCount + 4 + (4 * (geometry.NumInteriorRings + 1)) + (geometry.NumPoints * coordinateSize);
        }

        protected int SetByteStream(CurvePolygon geometry)
        {
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            foreach (Geometry.Geometry t in geometry.GetGeometries()) size += SetByteStream(t);
            return size;
        }

        protected int SetByteStream(Polygon geometry)
        {
            int coordinateSize = HasValidCoordinateZ(geometry) ? 24 : 16;
            // Same formula as Surface. Example, a 2D polygon with one hole, 5 and 4 points: 5 + 4
            // + 8 + 144 = 161.
            return InitCount + 4 + (4 * (geometry.NumInteriorRings + 1)) + (geometry.NumPoints * coordinateSize);
        }

        protected int SetByteStream(LineString geometry)
        {
            int coordinateSize = HasValidCoordinateZ(geometry) ? 24 : 16;
            int NumPoints = geometry.NumPoints;
            // Example: a 2D line of 3 points is 5 + 4 + 48 = 57 bytes; in 3D it is 5 + 4 + 72 =
            // 81.
            return InitCount + 4 + (coordinateSize * NumPoints);
        }

        protected int SetByteStream(CircularString geometry)
        {
            int coordinateSize = HasValidCoordinateZ(geometry) ? 24 : 16;
            int NumPoints = geometry.NumPoints;
            return InitCount + 4 + (coordinateSize * NumPoints);
        }

        protected int SetByteStream(CompoundCurve geometry)
        {
            int size = InitCount; // Byte-Order + Geometry type          
            size += 4; // Write number of geometries being held
            // Write the components
            foreach (Geometry.Geometry t in geometry.GetGeometries()) size += SetByteStream(t);
            return size;
        }

        protected int SetByteStream(Curve geometry)
        {
            int coordinateSize = HasValidCoordinateZ(geometry) ? 24 : 16;
            int NumPoints = geometry.NumPoints;
            return InitCount + 4 + (coordinateSize * NumPoints);
        }

        protected int SetByteStream(Point geometry)
        {
            // Byte-Order + Geometry type + coordinate
            return HasValidCoordinateZ(geometry) ? 29 : 21;
        }
        
        private static bool HasValidCoordinateZ(Geometry.Geometry geometry)
        {
            // Only the first coordinate is checked. An empty coordinate array throws here, while a
            // null array counts as 2D.
            return geometry.GetCoordinates() != null && !Double.IsNaN(geometry.GetCoordinates()[0].Z);
        }
    }
}
