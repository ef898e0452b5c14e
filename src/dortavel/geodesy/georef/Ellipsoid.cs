/*
 * Describes a reference ellipsoid by its name and two semi axes, and stores these records in the
 * ellipsoids section of an XML datasets file. The reading methods walk the file with a
 * forward-only XmlTextReader. They remember the most recent start element so that each text node
 * can be assigned to a or b. GetFromFile fetches a single entry, while GetList fills a static list
 * that GetByName searches and ResetCache clears. The writing methods load the whole file into an
 * XmlDocument, change the single ellipsoids element and save the file again. The parameterless
 * overloads take their path from Transformation.GetDatasetsFilename.
 */
using System;
using System.Collections;
using System.Xml;

namespace dortavel.geodesy.georef
{
    /// <summary>
    /// Static information about an <c>Ellipsoid</c> (read and write from/to XML file).
    /// </summary>
    /// <remarks>
    /// <description>
    /// This class describes a <c>Ellipsoid</c> by means of its name and semi axes.
    /// </description>
    /// <seealso cref="dortavel.geodesy.georef.Country"/>
    /// <seealso cref="dortavel.geodesy.georef.Transformation"/>
    /// <seealso cref="dortavel.geodesy.georef.Projections"/>
    /// <seealso cref="dortavel.geodesy.grid.NTv2"/>
    /// </remarks>
    [Serializable]
    public class Ellipsoid
    {
        /// <summary>Name of the ellipsoid</summary>
        public string name;
        /// <summary>Major semi axis</summary>
        public double a;
        /// <summary>Minor semi axis</summary>
        public double b;
        /// <summary>Square of numeric eccentricity</summary>
        public double e2;
       
        /// <summary>
        /// Cache of Ellipsoid objects shared by GetList and GetByName. Null means the file has not
        /// been read yet, or has not been read since ResetCache.
        /// </summary>
        public static ArrayList ellipsoids = null;
        
        /// <summary>
        /// Leaves name null and all numbers 0. e2 is not derived here, so it stays 0 unless it is
        /// set directly.
        /// </summary>
        public Ellipsoid()
        {
        }

        /// <summary>
        /// e2 is derived once, at construction, so later changes to a or b do not update it.
        /// </summary>
        public Ellipsoid(String name, double a, double b)
        {
            this.name = name;
            this.a = a;
            this.b = b;
            // e2 = (a² − b²) / a². Example: a = 5 and b = 4 give (25 − 16) / 25 = 0.36. With a = 0
            // the double division yields NaN or an infinity instead of throwing.
            e2 = (a*a-b*b)/(a*a);
        }

        /// <summary>
        /// Goes through the three-argument constructor, so e2 is recomputed from the axes rather
        /// than taken over.
        /// </summary>
        public Ellipsoid Clone()
        {
            return new Ellipsoid(name,a,b);
        }

        /// <summary>Holt ein spezifiziertes Ellipsoid</summary>
        public static Ellipsoid GetFromFile(String ellipsoidName, String xmlFile)
        {
            // Returns a new Ellipsoid built from the a and b children of the first ellipsoid
            // element whose name attribute equals ellipsoidName exactly, with case counting. It
            // returns null when the name is empty, when no entry matches or when the file cannot
            // be read. Only ellipsoid elements met after an element named references (in any
            // letter case) has started are considered.
            if(ellipsoidName=="")
                return null;
            String proj=null;
            double a=0;
            double b=0;

            // Holds the name of the latest start element, and text nodes are routed by this value.
            // For example, the text inside <a> lands in a.
            String name = "";
            // inRefs turns true at the references element and is never reset. inEllips is true
            // only between the start and the end of the matching ellipsoid.
            bool inRefs = false;
            bool inEllips = false;
            try
            {
                XmlTextReader textReader = new XmlTextReader(xmlFile);
                // With no resolver set, the reader does not fetch external resources that the file
                // refers to.
                textReader.XmlResolver = null;
                while (textReader.Read())
                {
                    switch (textReader.NodeType)
                    {
                        case XmlNodeType.Element: // The node is an element.
                            name = textReader.Name;
                            if (name.ToLower() == "references")
                                inRefs = true;
                            if (name == "ellipsoid" & inRefs)
                            {
                                // A matching "ellipsoid" element without a name attribute throws
                                // here; the outer catch turns that into a null return.
                                if (textReader.GetAttribute("name").ToString() == ellipsoidName)
                                {
                                    inEllips = true;
                                    proj = textReader.GetAttribute("name").ToString();
                                }
                            }
                            break;
                        case XmlNodeType.EndElement: //Display the end of the element.
                            // Reading stops at the end of the matching ellipsoid, or at the end of
                            // the ellipsoids section when nothing matched before it.
                            if (textReader.Name == "ellipsoid" & inEllips)
                            {
                                inEllips = false;
                                goto breakPoint;
                            }
                            if (textReader.Name == "ellipsoids") goto breakPoint; 
                            break;
                        case XmlNodeType.Text: //Display the text in each element.
                            // Only text inside the matching entry counts. Parsing uses the
                            // invariant culture, so the decimal separator is a dot, as in
                            // 6378137.5. A value that cannot be parsed is skipped by the empty
                            // catch and leaves the earlier value in place.
                            if (inEllips)
                            {
                                try
                                {
                                    switch (name)
                                    {
                                        case "a":
                                            a = Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                                            break;
                                        case "b":
                                            b = Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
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
                // proj is still null when no entry matched, so the comparison fails and null is
                // returned. The assignment in the true branch leaves proj as it was.
                if (proj == ellipsoidName) proj = ellipsoidName; else return null;
            } 
            catch (Exception) 
            {
                // A missing file or malformed XML also ends here.
                return null;
            }

            // Reached only when the name was found; an axis missing from the entry is still 0.
            return new Ellipsoid(proj,a,b);
        }
        
        public static ArrayList GetList()
        {
            // Returns the cached list if one exists and otherwise reads the default datasets file.
            // The same list object is handed out on every later call until ResetCache.
            if (ellipsoids == null)
            {
                return GetList(Transformation.GetDatasetsFilename());
            }
            else
            {
                return ellipsoids;
            }

        }
        private static ArrayList GetList(String xmlFile)
        {
            // The cache is replaced before reading, so even a failed read leaves a non-null,
            // possibly partial list that later GetList calls return as is.
            ellipsoids = new ArrayList();

            String name = "";
            String ellipsName = "";
            // a and b are not reset between entries. An entry that lacks one of them gets the
            // value read for the entry before it, or 0 for the first entry.
            double a=0;
            double b=0;

            bool inRefs=false;
            bool inEllips=false;
            try
            {
                XmlTextReader textReader = new XmlTextReader(xmlFile);
                textReader.XmlResolver = null;
                while (textReader.Read())
                {
                    switch (textReader.NodeType)
                    {
                        case XmlNodeType.Element: // The node is an element.
                            name = textReader.Name;
                            // Each ellipsoid element inside the ellipsoids section (in any letter
                            // case) becomes one list entry when its end tag is reached.
                            if (name.ToLower() == "ellipsoids") inRefs = true;
                            else if (name == "ellipsoid" & inRefs)
                            {
                                inEllips = true;
                                // An ellipsoid element without a name attribute throws here, and
                                // the catch below keeps the entries collected up to that point.
                                ellipsName = textReader.GetAttribute("name").ToString();
                            }
                            break;
                        case XmlNodeType.EndElement: //Display the end of the element.
                            if (textReader.Name == "ellipsoid" & inEllips)
                            {
                                ellipsoids.Add (new Ellipsoid( ellipsName,a,b));
                            }
                            // The end of the ellipsoids section stops reading, so the rest of the
                            // file is never parsed.
                            if (textReader.Name == "ellipsoids")
                            {
                                inRefs=false;
                                goto breakPoint; 
                            }
                            break;
                        case XmlNodeType.Text: //Display the text in each element.
                                              if (inEllips)
                                                {
                                                    try
                                                    {
                                                        switch (name)
                                                        {
                                                            case "a":
                                                                a = Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
                                                                break;
                                                            case "b":
                                                                b = Convert.ToDouble(textReader.Value, System.Globalization.CultureInfo.InvariantCulture);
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
                // Read errors are only printed to the console, and the caller gets whatever list
                // was built before the error.
                Console.WriteLine(Ex.Message.ToString());
            }
            return ellipsoids;
        }
        public static void ResetCache()
        {
            // Forces the next GetList or GetByName to read the file again, for example after
            // SetInFile or DeleteInFile has changed it.
            ellipsoids = null;
        }

        public static Ellipsoid GetByName(String name)
        {
            // Names are compared case-insensitively, so a search for "abc" finds an entry named
            // "ABC". The cached instance itself is returned, so changes made to it show in every
            // later lookup. Null is returned when nothing matches.
            if (ellipsoids == null)
            {
                ellipsoids = GetList();
            }

            foreach(Ellipsoid ellips in ellipsoids)
            {
                if (ellips.name.ToLower() == name.ToLower()) return ellips;
            }
            return null;
        }

        public bool SetInFile(Object oldName)
        {
            // Writes to the default datasets file.
            return SetInFile(oldName, Transformation.GetDatasetsFilename());
        }
        public bool SetInFile(Object oldName, String xmlFile)
        {

            // With oldName null, a new ellipsoid element with name, a and b children is appended.
            // Otherwise the first ellipsoid whose name attribute equals oldName.ToString() gets
            // this object's name and axes. The file is saved even when no entry matched. The
            // static cache is not touched here.
            bool ok=false;
            try 
            {
                XmlDocument xmlDoc=new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFile) ;
                XmlNodeList xmlNodeList=xmlDoc.GetElementsByTagName ("ellipsoids") ;
                // Exactly one ellipsoids element is required; zero or several return false without
                // saving.
                if (!(xmlNodeList.Count ==1)) return false;
                if (oldName == null)
                {
                    XmlNode xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "ellipsoid", "");
                    XmlAttribute xmlAtt = xmlDoc.CreateAttribute("name");
                    xmlAtt.InnerText = name;
                    xmlNode.Attributes.Append(xmlAtt);

                    XmlNode xmlNode1 = xmlDoc.CreateNode(XmlNodeType.Element, "a", "");
                    // The invariant culture writes the dot decimal separator that the reading
                    // methods parse.
                    xmlNode1.InnerText = a.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    xmlNode.AppendChild(xmlNode1);

                    xmlNode1 = xmlDoc.CreateNode(XmlNodeType.Element, "b", "");
                    xmlNode1.InnerText = b.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    xmlNode.AppendChild(xmlNode1);
                    
                    xmlNodeList.Item(0).AppendChild(xmlNode);
                    ok=true;
                }
                else
                {
                    foreach (XmlNode xmlNode in xmlNodeList.Item(0).ChildNodes) 
                    {
                        // Only element children named ellipsoid are compared. One of them without
                        // a name attribute throws, and the method then returns false without
                        // saving.
                        if (xmlNode.Name == "ellipsoid" && xmlNode.Attributes["name"].Value == oldName.ToString())
                        {
                            xmlNode.Attributes["name"].Value = name;
                            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
                            {
                                switch (xmlNode.ChildNodes[i].Name)
                                {
                                    case "a":
                                        xmlNode.ChildNodes[i].InnerText = a.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                        break;
                                    case "b":
                                        xmlNode.ChildNodes[i].InnerText = b.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                        // ok is set only when a b child is written. An entry that
                                        // has only an a child therefore reports false even though
                                        // its name and a were rewritten.
                                        ok = true;
                                        break;
                                }
                            }
                            // Stops after the first match, so further entries with the same name
                            // are left unchanged.
                            break;
                        }
                    }
                }
                // Nothing reaches the disk before this call, so an exception earlier in the method
                // leaves the file as it was.
                xmlDoc.Save(xmlFile);
                return ok;
            }
            catch (Exception) 
            {
                return false;
            }
        }

        /// <summary>Duplicate a datum/ellipsoid in table georefsys.xml</summary>
        /// <returns>ok</returns>
        public bool CloneInFile(String newName)
        {
            return CloneInFile(newName, Transformation.GetDatasetsFilename());
        }
        public bool CloneInFile(String newName, String xmlFile)
        {
            // Copies the first ellipsoid element whose name equals this object's name, renames the
            // copy to newName and appends it at the end of the ellipsoids section. True is
            // returned after saving even when no entry matched.
            try 
            {
                XmlDocument xmlDoc=new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFile) ;
                XmlNodeList xmlNodeList=xmlDoc.GetElementsByTagName ("ellipsoids") ;
                if (!(xmlNodeList.Count ==1)) return false;
                foreach (XmlNode xmlNode in xmlNodeList.Item(0).ChildNodes) 
                {
                    if (xmlNode.Name == "ellipsoid" && xmlNode.Attributes["name"].Value == name) 
                    {
                        // XmlNode.Clone copies the attributes and the child elements. The break
                        // right after AppendChild ends the enumeration before the changed child
                        // list is walked any further.
                        XmlNode cloned = xmlNode.Clone();
                        cloned.Attributes["name"].Value = newName;
                        xmlNode.ParentNode.AppendChild(cloned);
                        break;
                    }
                }
                xmlDoc.Save(xmlFile);
                return true;
            }
            catch (Exception) 
            {
                return false;
            }
        }
        public bool DeleteInFile()
        {
            return DeleteInFile(Transformation.GetDatasetsFilename());
        }
        public bool DeleteInFile(String xmlFile)
        {
            // Removes the first ellipsoid element named like this object and saves the file. It
            // returns true only when an element was removed, and the cache is left as it is.
            bool ok=false;
            try 
            {
                XmlDocument xmlDoc=new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlFile) ;
                XmlNodeList xmlNodeList=xmlDoc.GetElementsByTagName ("ellipsoids") ;
                if (!(xmlNodeList.Count ==1)) return false;
                foreach (XmlNode xmlNode in xmlNodeList.Item(0).ChildNodes) 
                {
                    if (xmlNode.Name == "ellipsoid" && xmlNode.Attributes["name"].Value == name) 
                    {
                        xmlNode.ParentNode.RemoveChild(xmlNode);
                        ok=true;
                        // Leaving the loop at once is needed because the child list being
                        // enumerated has just changed.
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

} // namespace dortavel.geodesy.georef
