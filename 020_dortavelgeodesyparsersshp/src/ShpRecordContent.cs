using System.IO;
using dortavel.geodesy.geosuite.transformer;

namespace dortavel.geodesy.parsers.shp
{
    public class ShpRecordContent
    {
        protected BinaryReader br;
        protected BinaryWriter bw;

        protected int readLength;

        public ShpRecordContent()
        { }

        protected void ParseBoundingBox(ref double[] box)
        {
            var xmin = br.ReadDouble();
            var ymin = br.ReadDouble();
            var xmax = br.ReadDouble();
            var ymax = br.ReadDouble();

            box[0] = xmin;
            box[1] = ymin;
            box[2] = xmax;
            box[3] = ymax;

            readLength += 16;
        }

        protected void ParseBoundingRange(ref double[] box)
        {
            var rmin = br.ReadDouble();
            var rmax = br.ReadDouble();

            box[0] = rmin;
            box[1] = rmax;

            readLength += 8;
        }

        protected void ParsePoint(ref Point pt)
        {
            pt.x = br.ReadDouble();
            pt.y = br.ReadDouble();

            readLength += 8;
        }

        protected void ParsePointM(ref Point pt)
        {
            pt.x = br.ReadDouble();
            pt.y = br.ReadDouble();
            pt.m = br.ReadDouble();

            readLength += 12;
        }

        protected void ParsePointZ(ref Point pt)
        {
            pt.x = br.ReadDouble();
            pt.y = br.ReadDouble();
            pt.z = br.ReadDouble();
            pt.m = br.ReadDouble();

            readLength += 16;
        }

        public virtual dortavel.geodesy.geosuite.transformer.Point[] GetCoordinates()
        {
            return null;
        }

        public virtual void SetCoordinates(dortavel.geodesy.geosuite.transformer.Point[] points)
        {}

        protected void WriteBoundingBox(ref double[] box)
        {
            bw.Write(box[0]);
            bw.Write(box[1]);
            bw.Write(box[2]);
            bw.Write(box[3]);
        }

        protected void WriteBoundingRange(ref double[] box)
        {
            bw.Write(box[0]);
            bw.Write(box[1]);
        }

        protected void WritePoint(Point pt)
        {
            bw.Write(pt.x);
            bw.Write(pt.y);
        }

        protected void WritePointM(Point pt)
        {
            bw.Write(pt.x);
            bw.Write(pt.y);
            bw.Write(pt.m);
        }

        protected void WritePointZ(Point pt, bool writeM)
        {
            bw.Write(pt.x);
            bw.Write(pt.y);
            bw.Write(pt.z);
            if (writeM)
                bw.Write(pt.m);
        }

        protected bool IsClockwisePolygon(Point[] polygon)
        {
            double area = 0;

            for (int i = 0; i < polygon.Length - 1; i++)
            {
                area += (polygon[i + 1].x - polygon[i].x) * (polygon[i + 1].y + polygon[i].y);
            }

            if (area > 0)
                return true;

            return false;
        }

        public virtual int ParseRecordContent(ref BinaryReader br, int contentLength)
        {
            return 0;
        }

        public virtual int WriteToFile(ref BinaryWriter bw)
        {
            return 0;
        }

        public virtual void WriteToLog(ref StreamWriter sw)
        {}

        public virtual void WriteToKML(ref StreamWriter sw, int id, string name, string description)
        {}

        public virtual double[] GetBounds()
        {
            return new double[8];
        }

        public virtual void SetBounds(double[] box)
        {}
    }
}
