/*
 * Holds one georeferencing transformation: codes and descriptions, country, ellipsoid, projection,
 * shift, rotation and scale parameters, an optional NTv2 shift grid and a list of associated
 * programs. These records live in the transformations section of the XML datasets file that
 * Ellipsoid also uses. GetTransformationFromFile streams the file with XmlTextReader to rebuild
 * one full record by name, and only then resolves the ellipsoid, projection and country from the
 * names it read. GetList builds a static cache of lighter TransformationSummary rows that
 * GetNameByDescr searches. SetInFile rewrites a record through an XmlDocument and clears that
 * cache, and GetDatasetsFilename supplies the default path beside the executing assembly.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO; // for reading and for retrieving sub directory names
using System.Reflection; // to obtain current assembly directory



namespace dortavel.geodesy.georef
{
    /// <summary>Static information about a <c>Transformation</c> and built-in transformation (read and write from/to XML file). 
    /// </summary>

    public class Transformation
    {
        /// <summary>Determines wheter the transformation is active or not.</summary>
        public bool active = false;
        /// <summary>Name of the transformation (unique in the XML file). </summary>
        public String name;
        /// <summary>Description of the transformation (shown in dialogs etc.)</summary>
        public String description;
        /// <summary>Code of the reference system that defines the coordinates (e.g. LV03). This information is stored in the swiss grid files for example </summary>
        public String system;
        /// <summary>Country where the transfromation is applicable</summary>
        public Country country;
        /// <summary>Additional comment </summary>
        public String comment;
        /// <summary>Normal coordinate code (e.g. CH1903_LV03). This attribute must be coupled with tge name of the reference system (attribute refsysCode) to yield a unique code. </summary>
        public String coordCode;
        /// <summary>Reference system code (e.g. LT03) </summary>
        public String refsysCode;
        /// <summary>Simple LT OGC Well Known Text</summary>
        public String csWkt;
        /// <summary>Ellipsoid</summary>
        public Ellipsoid ellipsoid;
        /// <summary>Projection</summary>
        public Projections.Projection projection;
        /// <summary>Source of transformation and related acurracy estimate</summary>
        public String source;
        /// <summary>Standard transformation fundamental point in the old reference frame</summary>
        public XYZ fundamentalPoint;
        /// <summary>shifts in x, y, and z directions</summary>
        public XYZ shift;
        /// <summary>rotations about x, y, and z axes</summary>
        public XYZ rotation;
        /// <summary>Ratio minus 1*10e6</summary>
        public double scaleCorr;
        /// <summary>Shift grids according to NADCON and to NTV2</summary>
        public NTv2Grid ntv2Grid;
        /// <summary>List of adjacent programs that are associated with the transformation</summary>
        public ArrayList processings = new ArrayList();

        /// <summary>
        /// Summary cache shared by the GetList overloads and GetNameByDescr. Null means it has to
        /// be read from the file.
        /// </summary>
        private static ArrayList transformations = null;
        /// <summary>
        /// The onlyActive flag of the list currently cached; a GetList call with the other flag
        /// rebuilds the cache. The initial value has no effect while transformations is null.
        /// </summary>
        private static bool lastActiveState = true;

        /// <summary>
        /// Plain value triple used for the fundamental point, the shift and the rotation. Being a
        /// struct, it is copied on every assignment.
        /// </summary>
        public struct XYZ
        {
            /// <summary>x direction </summary>
            public double x;
            /// <summary>y direction</summary>
            public double y;
            /// <summary>z direction</summary>
            public double z;

            public XYZ(double x, double y, double z)
            {
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }
        /// <summary>
        /// Binds one NTv2 grid file to a direction flag. Sense 0 treats the grid's F side as input
        /// and its T side as output, and sense 1 swaps them in every getter below. Copies of the
        /// struct share the same NTv2 object.
        /// </summary>
        public struct NTv2Grid
        {
            /// <summary>Filename with path</summary>
            public String gridfile;
            /// <summary>Computation sense, 0: f->t, 1: t->f</summary>
            public int sense; 
            /// <summary>Name of the system from which the grid actually is derived </summary>
            public String system2;

            /// <summary>
            /// Created in the constructor from gridfile. A default-initialised NTv2Grid leaves it
            /// null.
            /// </summary>
            private dortavel.geodesy.grid.NTv2 grid;

            public NTv2Grid(String gridfile, int sense, String system2)
            {
                this.gridfile = gridfile;
                this.sense = sense;
                this.system2 = system2;
                this.grid = new dortavel.geodesy.grid.NTv2(gridfile);
            }
            /// <summary>Raads the contents of a grid file </summary>
            /// <returns>Status (0 ok)</returns>
            public int LoadGrid()
            {
                // Passes on the status of NTv2.ReadData unchanged.
                return grid.ReadData();
            }
            /// <summary>Perform the transformation for the given point. The grid file actually contains 2 grids. 
            /// On is applied in forward sense, the other one in backward sense, each according to
            /// the order defined in the grid file. We have to compare the type of both datasets in this transformation
            /// with the sense in the grid file.</summary>
            /// <param name="longitude">longitude in radians; will contain transformed value on exit.</param>
            /// <param name="latitude">latitude in radians, will contain transformed value on exit.</param>
            /// <param name="datasetType">0: forward dataset, 1: backward dataset</param>
            /// <returns>Status, 0 OK, 1 out of range</returns>
            public int TransformPoint(ref double longitude, ref double latitude, int datasetType)
            {
                // The dataset index handed to the grid is |datasetType − sense|, so sense 1 flips
                // the choice. Example: with sense 1, datasetType 0 gives 1 and datasetType 1 gives
                // 0. With sense 0, datasetType passes through unchanged.
                return grid.ComputeTransformation(ref longitude, ref latitude, Math.Abs(datasetType-sense));
            }
            public String GetInputSystemName()
            {
                // Sense 0 makes the F system the input, and sense 1 makes the T system the input.
                // The getters for the output name and for the major and minor semi axes follow the
                // same pattern.
                if (sense==0) return grid.GetSystemF();
                return grid.GetSystemT();
            }
            public String GetOutputSystemName()
            {
                if (sense==0) return grid.GetSystemT();
                return grid.GetSystemF();
            }
            public double GetInputMajor()
            {
                if (sense==0) return grid.GetMajorF();
                return grid.GetMajorT();
            }
            public double GetInputMinor()
            {
                if (sense==0) return grid.GetMinorF();
                return grid.GetMinorT();
            }
            public double GetOutputMajor()
            {
                if (sense==0) return grid.GetMajorT();
                return grid.GetMajorF();
            }
            public double GetOutputMinor()
            {
                if (sense==0) return grid.GetMinorT();
                return grid.GetMinorF();
            }
            public String GetSystem2Name()
            {
                return system2;
            }
            public Transformation GetSystem2()
            {
                // Loads the transformation named system2 from the default datasets file. An empty
                // system2 gives null without reading the file.
                if (system2 != "") return Transformation.GetTransformationFromFile(system2);
                return null;
            }
        }
        public struct Processing
        {
            /// <summary>
            /// Links an external program name to a direction and a coordinate format.
            /// GetProcessings selects entries by both numbers.
            /// </summary>
            public String programName;
            public int sense; 
            /// <summary>
            /// 0:northingsEastings, 1:eastingsNorthings, 2:grid, 3:long-lat, 4:ellipso., 5:grid+orthoheight
            /// </summary>
            public int coordFormat;

            public Processing(String programName, int sense, int coordFormat)
            {
                this.programName = programName;
                this.sense = sense;
                this.coordFormat = coordFormat;
            }
        }
        public struct TransformationSummary : IComparable
        {
            /// <summary>
            /// A light row for lists that carries names and the country object but none of the
            /// transformation parameters. CompareTo lets ArrayList.Sort order such rows by
            /// description.
            /// </summary>
            public bool active;
            public String name;
            public String description;
            public String refsys;
            public Country country;
            public String ellipsoid;
            public String projection;
            public TransformationSummary(bool active,String name, String description, String refsys, Country country, String ellipsoid, String projection)
            {
                this.active = active;
                this.name = name;
                this.description = description;
                this.refsys = refsys;
                this.country = country;
                this.ellipsoid = ellipsoid;
                this.projection = projection;
            }
        
// TransformationSummary is a member of the ArrayList which we like to 
        // sort alphabetically by description. 
    /// <summary> Comparison method for sorting</summary>
		public int CompareTo(Object obj)
		{
            // An obj of another type throws InvalidCastException, and null throws
            // NullReferenceException when unboxed. String.CompareTo compares with the current
            // culture.
            TransformationSummary name = (TransformationSummary) obj;
            
            // alphabetical order by description (descriptions should be unique)
            int ret = description.CompareTo(name.description);

            if (ret == 0) ret = description.CompareTo(name.description);

			return ret;
		}
    }
        public Transformation(   bool active,
                                String transfName,
                                String transfDescr,
                                String system,
                                Country country, 
                                String comment,
                                String coordCode,
                                String refsysCode,
                                String csWkt,
                                dortavel.geodesy.georef.Projections.Projection projection,
                                Ellipsoid ellipsoid,
                                String source,
                                XYZ fundamentalPoint,
                                XYZ shift,
                                XYZ rotation,
                                double scaleCorr,
                                NTv2Grid ntv2Grid,
                                ArrayList processings)
        {
            // Stores every argument as given. The processings list is the caller's own object, so
            // the two share it. The XYZ and NTv2Grid structs are copied, but a copied NTv2Grid
            // still refers to the same NTv2 object.
            this.active = active;
            this.name = transfName;
            this.description = transfDescr;
            this.system = system;
            this.country = country;
            this.comment = comment;
            this.coordCode = coordCode;
            this.refsysCode = refsysCode;
            this.csWkt = csWkt;
            this.projection = projection;
            this.ellipsoid = ellipsoid;
            this.source = source;
            this.fundamentalPoint = fundamentalPoint;
            this.shift = shift;
            this.rotation = rotation;
            this.scaleCorr = scaleCorr;
            this.ntv2Grid = ntv2Grid;
            this.processings = processings;
        }

        /// <summary>
        /// Reference fields stay null except processings, which its field initializer sets to an
        /// empty list. SetInFile needs most string fields, country and ellipsoid to be set before
        /// it can succeed.
        /// </summary>
        public Transformation()
        {
        }

        public static String GetDatasetsFilename()
        {
            // The path is computed again on every call from the directory of the executing
            // assembly. Example: an assembly in C:\App gives C:\App\datasets\georefsys.xml. The
            // separator check covers directories that already end in one, such as a drive root.
            String datasetsFile=null;

            Assembly exeAssembly=System.Reflection.Assembly.GetExecutingAssembly();
            String exeDir=Path.GetDirectoryName(exeAssembly.Location);
            if(!exeDir.EndsWith((Path.DirectorySeparatorChar).ToString()))
            {
            exeDir+=Path.DirectorySeparatorChar;
            }
            if(datasetsFile==null)
            {
                datasetsFile = exeDir+@"datasets"+Path.DirectorySeparatorChar+@"georefsys.xml";
            }
            return datasetsFile;
        }

        /// <summary>Get transfromation by name from the datasets file </summary>
        /// <param name="transfName">Name of the transformation (unique in the XML file)</param>
		public static Transformation GetTransformationFromFile(String transfName)
		{
            // Reads from the default datasets file.
            return GetTransformationFromFile(transfName,GetDatasetsFilename());
		}
        public static Transformation GetTransformationFromFile(String transfName, String xmlFile)
        {
            // Returns the transformation element whose name attribute equals transfName exactly,
            // or null when none matches or anything throws. Parsing stops at the end of that
            // element or at the end of the transformations section. Only afterwards are the
            // ellipsoid and projection looked up by name in the same file, and the country through
            // Country.GetByName.
            String name="";
            bool inRefs=false;
            bool inTrans=false;
            // These flags mark an open fundamentalPoint, shift or rotation block. While one of
            // them is set, the x, y and z text fills tx, ty and tz, and the block's end tag turns
            // the three into an XYZ.
            bool inFund = false;
            bool inShift = false;
            bool inRotat = false;
            // tx, ty and tz are shared by all three blocks and are never reset. A block that lacks
            // a component takes that value from the block read before it.
            double tx=0;
            double ty=0;
            double tz=0;
            // A transformation counts as active unless its active attribute is exactly "0".
            bool active=true;

            //Definition of a new transfomation
            String transName="";
            String transDesc="";
            String transSystem="";
            Country transCountry=null;
            String transComment="";
            String ltopCoordCode="";
            String ltopRefsysCode="";
            String csWkt="";

            dortavel.geodesy.georef.Projections.Projection transProjection=null;
            Ellipsoid transEllipsoid=new Ellipsoid();
            String transReference="";
            
            XYZ transFundamentalPoint = new XYZ();
            XYZ transShift = new XYZ();
            XYZ transRotation = new XYZ();
            double transScaleCorr = 0;
            // Placeholder grid with an empty file name and sense -1, kept when the entry has no
            // ntv2Grid element. SetInFile writes no grid element for an empty file name.
            NTv2Grid transGrid = new NTv2Grid("",-1,"");
            int transGridSense=0;
            String transGridSystem2="";
            ArrayList processings = new ArrayList();
            int processingSense=0;
            int processingCoordFormat=0;

            String ellipsoidName="";
            String projectionName="";
            String countryName="";
            try 
            {

                XmlTextReader textReader = new XmlTextReader(xmlFile);
                textReader.XmlResolver = null;
                while (textReader.Read())
                {
                    switch(textReader.NodeType)
                    {
                        case XmlNodeType.Element: // The node is an element.
                            name=textReader.Name;
                            if(name.ToLower()=="transformations")
                                inRefs=true;
                            else if(name=="transformation"& inRefs)
                            {
                                // The name attribute of every transformation element is read here.
                                // One without it throws, and the method returns null even when the
                                // wanted entry comes later.
                                if(textReader.GetAttribute("name").ToString()==transfName)
                                {
                                    transName=transfName;
                                    inTrans=true;
                                    if(textReader.GetAttribute("active")!=null) active=textReader.GetAttribute("active").ToString()!="0"; 
                                }
                            }
                            else if(name=="fundamentalPoint" & inTrans) inFund = true;
                            else if (name == "shift" & inTrans) inShift = true;
                            else if (name == "rotation" & inTrans) inRotat = true;
                            else if (name == "ntv2Grid" & inTrans)
                            {
                                // sense is required on ntv2Grid, and a missing attribute throws
                                // and yields null; system2 is optional. Both are taken at the
                                // start tag because the NTv2Grid is only built when the element's
                                // text arrives.
                                transGridSense = System.Convert.ToInt32(textReader.GetAttribute("sense").ToString());
                                if (textReader.GetAttribute("system2") != null) transGridSystem2 = textReader.GetAttribute("system2").ToString();
                            }
                            else if (name == "processing" & inTrans)
                            {
                                try
                                {
                                    // Convert.ToInt32 turns a missing attribute, which is null,
                                    // into 0. A value that fails to parse is skipped by the catch,
                                    // and that number keeps the value from the previous processing
                                    // element.
                                    processingSense = Convert.ToInt32(textReader.GetAttribute("sense"));
                                    processingCoordFormat = Convert.ToInt32(textReader.GetAttribute("coordFormat"));
                                }
                                catch
                                {
                                }
                            }
                            break;
                        case XmlNodeType.EndElement: //Display the end of the element.
                            // Since only the matching entry sets inTrans, reaching its end tag
                            // means the whole entry has been read and the rest of the file is
                            // skipped.
                            if(textReader.Name=="transformation" & inTrans)
                            {
                                inTrans=false;
                                goto breakPoint;
                            }
                            else if (textReader.Name == "fundamentalPoint" & inTrans)
                            {
                                transFundamentalPoint = new XYZ(tx, ty, tz);
                                inFund = false;
                            }
                            else if (textReader.Name == "shift" & inTrans)
                            {
                                transShift = new XYZ(tx, ty, tz);
                                inShift = false;
                            }
                            else if (textReader.Name == "rotation" & inTrans)
                            {
                                transRotation = new XYZ(tx, ty, tz);
                                inRotat = false;
                            }
                            else if (textReader.Name == "transformations" & inRefs) 
                            {
                                inRefs = false;
                                goto breakPoint; 
                            }
                            break;
                        case XmlNodeType.Text: //Display the text in each element.
                            // Coordinates inside the three blocks are handled first, and all other
                            // text counts only while the matching transformation is open. Numbers
                            // that cannot be parsed are dropped by the empty catches, which leaves
                            // the earlier values in place.
                            if (inFund | inShift | inRotat)
                            {
                                try 
	                            {    
                                     switch (name) 
                                    {
                                        case "x":
                                            tx = System.Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                                            break;
                                        case "y":
                                            ty = System.Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                                            break;
                                        case "z":
                                            tz = System.Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                                            break;
                                    }
                                }
	                            catch
	                            {
	                            }
                            }
                            else if(inTrans)
                            {
                                try
                                {
                                    switch (name)
                                    {
                                        case "description":                    
                                            transDesc = textReader.Value.ToString();
                                            break;
                                        case "system": 
                                            transSystem = textReader.Value.ToString();
                                            break;
                                        case "country": 
                                            countryName = textReader.Value.ToString();
                                            break;
                                        case "source": 
                                            transReference = textReader.Value.ToString();
                                            break;
                                        case "csWkt": 
                                            csWkt = textReader.Value.ToString();
                                            break;
                                        case "comment": 
                                            transComment = textReader.Value.ToString();
                                            break;
                                        case "ltopCoordCode": 
                                            ltopCoordCode = textReader.Value.ToString();
                                            break;
                                        case "ltopRefsysCode": 
                                            ltopRefsysCode = textReader.Value.ToString();
                                            break;
                                        case "ellipsoid": 
                                            ellipsoidName = textReader.Value.ToString();
                                            break;
                                        case "projection": 
                                            projectionName = textReader.Value.ToString();
                                            break;
                                        case "scaleCorr": 
                                            transScaleCorr = System.Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                                            break;
                                        case "ntv2Grid":
                                            //Retrieves the sub-directory "ntv2" in the exe folder
                                            Assembly exeAssembly=System.Reflection.Assembly.GetExecutingAssembly();
                                            String exeDir=Path.GetDirectoryName(exeAssembly.Location);
                                            if(!exeDir.EndsWith((Path.DirectorySeparatorChar).ToString()))
                                            {
                                            exeDir+=Path.DirectorySeparatorChar;
                                            } 
                                            exeDir+=@"ntv2";

                                            // The grid path is the ntv2 folder beside the
                                            // executing assembly plus the file name from the XML,
                                            // joined with a backslash. For example, grid.gsb
                                            // becomes <exe dir>\ntv2\grid.gsb. Building the
                                            // NTv2Grid also creates its NTv2 object for that path.
                                            transGrid = new NTv2Grid(exeDir + "\\" + textReader.Value.ToString(), transGridSense, transGridSystem2);
                                            break;
                                        case "processing":
                                            // Program names are stored in upper case, paired with
                                            // the sense and coordFormat read from this processing
                                            // element's attributes.
                                            processings.Add(new Processing(textReader.Value.ToUpper(), processingSense, processingCoordFormat));
                                            break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            break;
                    }
                }
            breakPoint:
                textReader.Close();
                textReader = null;
                // transName is set only when the wanted entry was found. Otherwise null is
                // returned without resolving anything.
                if (transName == null || transName == "")
                {
                    return null;
                }
                
                // Ellipsoid and projection come from the same xmlFile by the names read.
                // Ellipsoid.GetFromFile returns null for an entry that has no ellipsoid name.
                transEllipsoid=Ellipsoid.GetFromFile(ellipsoidName,xmlFile);
                transProjection=Projections.Projection.GetProjectionFromFile(projectionName,xmlFile);
                transCountry=Country.GetByName(countryName);
                transName = transfName;
                return new Transformation(active, transName, transDesc, transSystem, transCountry, transComment,
                    ltopCoordCode, ltopRefsysCode,csWkt, transProjection, transEllipsoid, transReference,
                    transFundamentalPoint,transShift,transRotation,transScaleCorr,transGrid, processings);
            } 
            catch (Exception) 
            {
                // A missing file, malformed XML, a missing required attribute or an exception from
                // the lookups above all lead to null.
                return null;
            }
        }

        /// <summary>
        /// Returns a list of transformation summaries from the datasets file
        /// </summary>
        /// <param name="onlyActive"></param>
        public static ArrayList GetList(bool onlyActive)
        {
            // The cache is used only when it exists and was built with the same onlyActive value.
            // Example: GetList(true) followed by GetList(false) reads the file twice, and a second
            // GetList(false) then returns the same list object.
            if (transformations == null || !(lastActiveState == onlyActive))
            {
                return GetList(onlyActive, GetDatasetsFilename());
            }
            else
            {
                return transformations;
            }
        }
        public static ArrayList GetList(bool onlyActive, String xmlFile)
        {
            // Rebuilds the static cache from xmlFile, replacing it before reading so that a
            // failure still leaves a partial list for later calls. Each transformation element
            // inside the transformations section (in any letter case) becomes a
            // TransformationSummary at its end tag.
            transformations = new ArrayList();

            String name="";
            String transName="";
            String transDesc="";
            String transSystem="";
            String transCountry="";
            String transEllipsoid="";
            String transProjection="";
            bool inRefs=false;
            bool inTrans=false;
            bool active=true;

            try 
            {
                XmlTextReader textReader = new XmlTextReader(xmlFile);
                textReader.XmlResolver = null;
                while (textReader.Read())
                {
                    switch(textReader.NodeType)
                    {
                        case XmlNodeType.Element: // The node is an element.
                            name=textReader.Name;
                            if(name.ToLower()=="transformations")
                                inRefs=true;
                            else if(name=="transformation"& inRefs)
                            {
                                inTrans=true;
                                // A transformation without a name attribute throws, and the catch
                                // below keeps the summaries built so far.
                                transName=textReader.GetAttribute("name").ToString();
                                if(textReader.GetAttribute("active")!=null) active=textReader.GetAttribute("active").ToString()!="0"; 
                            }
                            break;
                        case XmlNodeType.EndElement: //Display the end of the element.
                            if(textReader.Name=="transformation" & inTrans)
                            {
                                // When onlyActive is true, entries whose active attribute is "0"
                                // are skipped. Country names become Country objects per entry, and
                                // the resets below start the next entry from empty strings and
                                // active = true.
                                if (!onlyActive || active) transformations.Add( new TransformationSummary(active,transName,transDesc,transSystem,Country.GetByName(transCountry),transEllipsoid,transProjection));
                                transName = "";
                                transDesc = "";
                                transCountry = "";
                                transEllipsoid = "";
                                transProjection = "";
                                active = true;
                            }
                            // The end of the section stops reading, so the rest of the file is
                            // never parsed.
                            if(textReader.Name=="transformations")
                            {
                                inRefs=false;
                                goto breakPoint; 
                            }
                            break;
                        case XmlNodeType.Text: //Display the text in each element.
                            if(inTrans)
                            {
                                try
                                {
                                    switch (name)
                                    {
                                       case "description": 
                                            transDesc = textReader.Value.ToString();
                                            break;
                                        case "system": 
                                            transSystem = textReader.Value.ToString();
                                            break;
                                        case "country": 
                                            transCountry = textReader.Value.ToString();
                                            break;
                                        case "ellipsoid": 
                                            transEllipsoid = textReader.Value.ToString();
                                            break;
                                        case "projection": 
                                            transProjection = textReader.Value.ToString();
                                            break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            break;
                    }
                }
                breakPoint:
                    textReader.Close();
                textReader = null;
            } 
            catch (Exception Ex) 
            {
                // Errors are only printed to the console; the partial list stays cached and is
                // returned.
                Console.WriteLine(Ex.Message.ToString());
            }
            // Recorded even after an error, so the next GetList with the same flag returns this
            // list.
            lastActiveState = onlyActive;
            return transformations;
        }
        public static String GetNameByDescr(String description) 
        {
            // Searches whatever summary list is cached and reads the full list only when there is
            // none. After GetList(true), inactive entries are therefore not found. Matching is
            // exact and case-sensitive, and the first match's name, or null, is returned.
            if (transformations==null) GetList(false);
            foreach(TransformationSummary transfSum in transformations)
            {
                if (transfSum.description==description) 
                {
                    return transfSum.name ;
                }
            }
            return null; 
        }
        public ArrayList GetProcessings(int sense, int coordFormat)
        {
            // Returns a new list of the processings whose sense and coordFormat both equal the
            // arguments; it is empty when none match.
            ArrayList processingInstances = new ArrayList();
            foreach (Processing processing in processings)
            {
                if (processing.sense == sense && processing.coordFormat == coordFormat)
                    processingInstances.Add(processing);
            }
            return processingInstances;
        }

        public bool SetInFile()
        {
            // Passes the current name as the old name, so the stored entry with that name is
            // rewritten in place.
            return SetInFile(name);
        }
        public bool SetInFile(Object oldName)
        {
            // An oldName of null appends a new entry; otherwise the entry named oldName.ToString()
            // is replaced.
            return SetInFile(oldName, GetDatasetsFilename());
        }
        public bool SetInFile(Object oldName, String xmlFile)
        {
            // Requires exactly one transformations element. The target is either a newly appended
            // element or the first one named oldName. When no element has that name, xmlNodeT
            // stays null, the attribute append throws and false is returned without saving. The
            // element names written match the ones GetTransformationFromFile reads; for example,
            // coordCode goes to ltopCoordCode.
            try 
            { 
                XmlDocument xmlDoc=new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFile) ;
                XmlNode xmlNodeT=null;
                XmlNode xmlNode=null;
                XmlNode xmlNodeSub=null;
                XmlAttribute xmlAtt;
                XmlNodeList xmlNodeList=xmlDoc.GetElementsByTagName ("transformations") ;
                if (!(xmlNodeList.Count ==1)) return false;
                if (oldName == null) 
                {
                    xmlNodeT = xmlDoc.CreateNode(XmlNodeType.Element, "transformation", "");
                    xmlNodeList.Item(0).AppendChild(xmlNodeT);
                }
                else
                {
                    foreach (XmlNode xmlNodeTSearch in xmlNodeList.Item(0).ChildNodes) 
                    {
                        if (xmlNodeTSearch.Name == "transformation" && xmlNodeTSearch.Attributes["name"].Value == oldName.ToString())
                        {
                            xmlNodeT = xmlNodeTSearch;
                            // RemoveAll clears the attributes as well as the children, so name and
                            // active are added again below.
                            xmlNodeT.RemoveAll();
                            break;
                        }
                    }
                }
                xmlAtt=xmlDoc.CreateAttribute("name");
                xmlAtt.InnerText = name;
                xmlNodeT.Attributes.Append(xmlAtt);
                // active is written only as "0", because an omitted attribute reads back as
                // active.
                if (!active)
                {
                    xmlAtt=xmlDoc.CreateAttribute("active");
                    xmlAtt.InnerText = "0";
                    xmlNodeT.Attributes.Append(xmlAtt);
                }
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "description", "");
                xmlNode.InnerText = description;
                xmlNodeT.AppendChild(xmlNode);
                // Trim on a null string throws, so system, comment, coordCode, refsysCode, csWkt
                // and source must be non-null or the whole save returns false. Blank values are
                // simply left out.
                if (system.Trim() != "")
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "system", "");
                    xmlNode.InnerText = system;
                    xmlNodeT.AppendChild(xmlNode);
                }
                // country and ellipsoid must be set; only their names are stored, not their data.
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "country", "");
                xmlNode.InnerText = country.name;
                xmlNodeT.AppendChild(xmlNode);
                if (comment.Trim() != "")
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "comment", "");
                    xmlNode.InnerText = comment;
                    xmlNodeT.AppendChild(xmlNode);
                }
                if (coordCode.Trim() != "")
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "ltopCoordCode", "");
                    xmlNode.InnerText = coordCode;
                    xmlNodeT.AppendChild(xmlNode);
                }
                if (refsysCode.Trim() != "")
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "ltopRefsysCode", "");
                    xmlNode.InnerText = refsysCode;
                    xmlNodeT.AppendChild(xmlNode);
                }
                if (csWkt.Trim() != "")
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "csWkt", "");
                    xmlNode.InnerText = csWkt;
                    xmlNodeT.AppendChild(xmlNode);
                }
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "ellipsoid", "");
                xmlNode.InnerText = ellipsoid.name;
                xmlNodeT.AppendChild(xmlNode);
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "projection", "");
                // A null projection throws here and is caught, and an empty projection element is
                // written in its place.
                try
                {
                    xmlNode.InnerText = projection.name;
                }
                catch (Exception)
                {
                    xmlNode.InnerText = ""; 
                }
                xmlNodeT.AppendChild(xmlNode);
                if (source.Trim() != "")
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "source", "");
                    xmlNode.InnerText = source;
                    xmlNodeT.AppendChild(xmlNode);
                }
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "fundamentalPoint", "");
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "x", "");
                // The invariant culture writes a dot decimal separator, which the reader parses
                // with the same culture.
                xmlNodeSub.InnerText = fundamentalPoint.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "y", "");
                xmlNodeSub.InnerText = fundamentalPoint.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "z", "");
                xmlNodeSub.InnerText = fundamentalPoint.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeT.AppendChild(xmlNode);
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "shift", "");
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "x", "");
                xmlNodeSub.InnerText = shift.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "y", "");
                xmlNodeSub.InnerText = shift.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "z", "");
                xmlNodeSub.InnerText = shift.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeT.AppendChild(xmlNode);
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "rotation", "");
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "x", "");
                xmlNodeSub.InnerText = rotation.x.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "y", "");
                xmlNodeSub.InnerText = rotation.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeSub = xmlDoc.CreateNode(XmlNodeType.Element, "z", "");
                xmlNodeSub.InnerText = rotation.z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNode.AppendChild(xmlNodeSub);
                xmlNodeT.AppendChild(xmlNode);
                xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "scaleCorr", "");
                xmlNode.InnerText = scaleCorr.ToString(System.Globalization.CultureInfo.InvariantCulture);
                xmlNodeT.AppendChild(xmlNode);
                // Only the file name is stored, and the reader puts the ntv2 folder in front of it
                // again. No element is written for an empty file name, so the reader's placeholder
                // grid produces nothing.
                if (ntv2Grid.gridfile!="")
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "ntv2Grid", "");
                    xmlNode.InnerText = Path.GetFileName(ntv2Grid.gridfile);
                    xmlAtt=xmlDoc.CreateAttribute("sense");
                    xmlAtt.InnerText = ntv2Grid.sense.ToString();
                    xmlNode.Attributes.Append(xmlAtt);
                    xmlAtt=xmlDoc.CreateAttribute("system2");
                    xmlAtt.InnerText = ntv2Grid.system2;
                    xmlNode.Attributes.Append(xmlAtt);
                    xmlNodeT.AppendChild(xmlNode);
                }
                
                foreach (Processing proc in processings)
                {
                    xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "processing", "");
                    xmlNode.InnerText = proc.programName;
                    xmlAtt=xmlDoc.CreateAttribute("sense");
                    xmlAtt.InnerText = proc.sense.ToString();
                    xmlNode.Attributes.Append(xmlAtt);
                    xmlAtt=xmlDoc.CreateAttribute("coordFormat");
                    xmlAtt.InnerText = proc.coordFormat.ToString();
                    xmlNode.Attributes.Append(xmlAtt);
                    xmlNodeT.AppendChild(xmlNode);
                }
                // Nothing reaches the disk before this call, so any earlier failure leaves the
                // file unchanged.
                xmlDoc.Save(xmlFile);
                xmlDoc = null;
                // The summary cache is cleared so that the next GetList reads the saved file.
                ResetCache();
                return true;
            } 
            catch (Exception Ex) 
            {
                Console.WriteLine(Ex.Message.ToString());
                return false;
            }
        }
        public static void ResetCache()
        {
            // Clears only the transformation summaries; Ellipsoid keeps its own cache.
            transformations = null;
        }
        public bool DeleteInFile()
        {
            return DeleteInFile(GetDatasetsFilename());
        }
        public bool DeleteInFile(String xmlFile)
        {
            // Removes the first transformation element named like this object and saves the file.
            // It returns true only when one was removed, and the summary cache is not cleared
            // here.
            bool ok=false;
            try 
            {
                XmlDocument xmlDoc=new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFile) ;
                XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("transformations");
                if (!(xmlNodeList.Count ==1)) return false;
                foreach (XmlNode xmlNode in xmlNodeList.Item(0).ChildNodes)
                {
                    if (xmlNode.Name == "transformation" && xmlNode.Attributes["name"].Value == name)
                    {
                        xmlNode.ParentNode.RemoveChild(xmlNode);
                        ok=true;
                        // Leaving the loop right after RemoveChild avoids walking the child list
                        // that has just changed.
                        break;
                    }
                }
                xmlDoc.Save(xmlFile);
                return ok;
            }
            catch (Exception) 
            {
                return false;
            }
        }
    }
} // endof: namespace dortavel.geodesy.georef
