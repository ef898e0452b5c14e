/*
 * Turns a loaded file's lines into Coordinate records, chosen by format name. Each line whose type
 * name is "coordinate" yields one record with its line index, in file order, and lines of other
 * types are skipped. LTOP formats read attributes by name, with degree, minute and second parts
 * merged into decimal degrees for the geographic ones. Any other format of the coordinate file
 * type reads key attributes. Unsupported formats return false with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.fileeditor.SpecialParsers
{
    public class CoordinateFiles
    {
        /// <summary>
        /// Every branch holds a pending record and adds it when the next coordinate line appears,
        /// then adds the last one after the loop, so a file with no coordinate lines yields an
        /// empty list but still returns true.
        /// </summary>
        public bool ParseFile(ref FileManager fileMan, out List<Coordinate> coordinates)
        {
            coordinates = new List<Coordinate>();

            // Format names are matched exactly, and the LTOP names are tested before the general
            // file-type check further down.
            if ((fileMan.Format.Name.CompareTo("LTOP_PK") == 0) || (fileMan.Format.Name.CompareTo("LTOP_PE") == 0))    
            { 
                //PEs and PKs
                Coordinate curCoords = null;
                for (int i = 0; i < fileMan.Lines.Count; i++)
                {
                    FileLine curLine = fileMan.Lines[i];

                    if (curLine.Type.Name.CompareTo("coordinate") == 0)
                    {
                        if (curCoords != null)
                            coordinates.Add(curCoords);

                        // East, North and Height are passed on as the raw attribute objects,
                        // without numeric conversion. Name, Type and the codes are cast to string.
                        curCoords = new Coordinate(ref fileMan, i, (string)curLine.GetAttributeByName("Name"), (string)curLine.GetAttributeByName("Type"), curLine.GetAttributeByName("East"), curLine.GetAttributeByName("North"), curLine.GetAttributeByName("Height"), (string)curLine.GetAttributeByName("CoordCode"), (string)curLine.GetAttributeByName("EllCode"));
                    }
                }

                if (curCoords != null)
                    coordinates.Add(curCoords);

                return true;
            }
            else if (fileMan.Format.Name.CompareTo("LTOP_3D") == 0)
            {
                //LTOP3D
                Coordinate curCoords = null;
                for (int i = 0; i < fileMan.Lines.Count; i++)
                {
                    FileLine curLine = fileMan.Lines[i];

                    if (curLine.Type.Name.CompareTo("coordinate") == 0)
                    {
                        if (curCoords != null)
                            coordinates.Add(curCoords);

                        // X, Y and Z go into the east, north and height slots of Coordinate, and
                        // SysCode becomes the reference system code.
                        curCoords = new Coordinate(ref fileMan, i, (string)curLine.GetAttributeByName("Name"), (string)curLine.GetAttributeByName("Type"), curLine.GetAttributeByName("X"), curLine.GetAttributeByName("Y"), curLine.GetAttributeByName("Z"), (string)curLine.GetAttributeByName("SysCode"), (string)curLine.GetAttributeByName("EllCode"));
                    }
                }

                if (curCoords != null)
                    coordinates.Add(curCoords);

                return true;
            }
            else if (fileMan.Format.Name.CompareTo("LTOP_ED") == 0 || 
                     fileMan.Format.Name.CompareTo("LTOP_EN") == 0 ||
                     fileMan.Format.Name.CompareTo("LTOP_EM") == 0 ||
                     fileMan.Format.Name.CompareTo("LTOP_EL") == 0)
            {
                Coordinate curCoords = null;
                for (int i = 0; i < fileMan.Lines.Count; i++)
                {
                    FileLine curLine = fileMan.Lines[i];

                    if (curLine.Type.Name.CompareTo("coordinate") == 0)
                    {
                        if (curCoords != null)
                            coordinates.Add(curCoords);

                        // The parts are merged from the smallest up: seconds into minutes, then
                        // minutes into degrees. Example: 7°, 26' and 30" give minutes 26 + 30/60 =
                        // 26.5 and degrees 7 + 26.5/60 ≈ 7.4417. A missing larger part becomes 0
                        // when a smaller part is present. If all three parts are null, the value
                        // stays null. With degrees alone, the raw object is kept unconverted.
                        object lon, lonM, lonS;
                        lon = curLine.GetAttributeByName("LonDeg");
                        lonM = curLine.GetAttributeByName("LonMin");
                        lonS = curLine.GetAttributeByName("LonSec");

                        if (lon == null && (lonM != null || lonS != null))
                            lon = 0.0;
                        if (lonM == null && lonS != null)
                            lonM = 0.0;
                        if (lonS != null)
                            lonM = Convert.ToDouble(lonM) + Convert.ToDouble(lonS) / 60.0;

                        if (lonM != null)
                            lon = Convert.ToDouble(lon) + Convert.ToDouble(lonM) / 60.0;

                        object lat, latM, latS;
                        lat = curLine.GetAttributeByName("LatDeg");
                        latM = curLine.GetAttributeByName("LatMin");
                        latS = curLine.GetAttributeByName("LatSec");

                        if (lat == null && (latM != null || latS != null))
                            lat = 0.0;
                        if (latM == null && latS != null)
                            latM = 0.0;
                        if (latS != null)
                            latM = Convert.ToDouble(latM) + Convert.ToDouble(latS) / 60.0;
                        if (latM != null)
                            lat = Convert.ToDouble(lat) + Convert.ToDouble(latM) / 60.0;

                        curCoords = new Coordinate(ref fileMan, i, (string)curLine.GetAttributeByName("Name"), (string)curLine.GetAttributeByName("Type"), lon, lat, curLine.GetAttributeByName("Height"), (string)curLine.GetAttributeByName("SysCode"), (string)curLine.GetAttributeByName("EllCode"));
                    }
                }

                if (curCoords != null)
                    coordinates.Add(curCoords);

                return true;
            }
            else if (fileMan.Format.FileType == FileType.Coordinates)
            {
                Coordinate curCoords = null;
                for (int i = 0; i < fileMan.Lines.Count; i++)
                {
                    FileLine curLine = fileMan.Lines[i];

                    if (curLine.Type.Name.CompareTo("coordinate") == 0)
                    {
                        if (curCoords != null)
                            coordinates.Add(curCoords);

                        curCoords = new Coordinate(ref fileMan, i, (string)curLine.GetAttributeByKey(KeyAttribute.Ident, true), 
                            null, curLine.GetAttributeByKey(KeyAttribute.CoordE_X_Lon, true), curLine.GetAttributeByKey(KeyAttribute.CoordN_Y_Lat, true), 
                            curLine.GetAttributeByKey(KeyAttribute.CoordH_Z, true), 
                            null, null);
                    }
                }

                if (curCoords != null)
                    coordinates.Add(curCoords);

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Plain holder for one parsed point. The coordinate values stay as objects in whatever
        /// type the parser produced, and SourceFileLine is the index into the source FileManager's
        /// Lines.
        /// </summary>
        public class Coordinate
        {
            /// <summary>
            /// The ref parameter is only read; the record stores the same FileManager reference and
            /// does not take a copy.
            /// </summary>
            public Coordinate(ref FileManager sourceFileMan, int sourceFileLine, string name, string typeOrEpoch, object east, object north, object height, string sysCode, string ellCode)
            {
                this.SourceFileMan = sourceFileMan;
                this.SourceFileLine = sourceFileLine;
                this.Name = name;
                this.TypeOrEpoch = typeOrEpoch;
                this.EastLonX = east;
                this.NorthLatY = north;
                this.HeightZ = height;
                this.RefSysCode = sysCode;
                this.EllipsoidCode = ellCode;
            }

            public FileManager SourceFileMan
            {
                get;
                set;
            }

            public int SourceFileLine
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            public string TypeOrEpoch
            {
                get;
                set;
            }

            public object EastLonX
            {
                get;
                set;
            }

            public object NorthLatY
            {
                get;
                set;
            }

            public object HeightZ
            {
                get;
                set;
            }

            public string RefSysCode
            {
                get;
                set;
            }

            public string EllipsoidCode
            {
                get;
                set;
            }
        }
    }

}
