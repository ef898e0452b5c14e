/*
 * Reads country entries and their per-language texts from the datasets XML file named by
 * Transformation.GetDatasetsFilename(), caches them in a static list, and writes single entries
 * back to that file. GetList fills the cache on first use with a forward-only reader, and
 * GetByName and GetNameByText search that cached list. SetInFile and DeleteInFile edit the file
 * through a loaded XmlDocument and never touch the cache, so a caller must use ResetCache to see
 * those changes. All file operations require exactly one countries element.
 */
using System;
using System.Collections;
using System.Xml;

namespace dortavel.geodesy.georef
{
    /// <summary>
    /// Administrative Klasse für Ländereinträge im RegelwerkGR.XML
    /// </summary>
    public class Country
    {
        /// <summary>
        /// Vereinfachter Text für die abgekürzte Webstruktur
        /// </summary>
        public string name;

        /// <summary>
        /// Liste der Ländernamen in der RegelwerkGR.XML, wird beim ersten Zugriff gefüllt
        /// </summary>
        public static ArrayList countries;

        /// <summary>
        /// Liste der Übersetzungen der Ländernamen aus der RegelwerkGR.XML, meist verkürzt (Switzerland -> CH)
        /// </summary>
        public ArrayList translations = null;

        /// <summary>
        /// Initialisierter (leerer) Konstruktor
        /// </summary>
        public Country() { }
        /// <summary>
        /// Stores the given list itself as the translations, so changes the caller makes to that
        /// list show up in this Country.
        /// </summary>
        public Country(string name, ArrayList translations)
        {
            this.name = name;
            this.translations = translations;
        }

        /// <summary>
        /// Liest die Länderliste aus der RegelwerkGR.xml aus und speichert die Daten in die statische Membervariable
        /// </summary>
        /// <returns>Liste aller Länder</returns>
        public static ArrayList GetList()
        {
            // The cache stays non-null once a read has started, so this reads the file only once
            // until ResetCache runs, even when that read failed part way.
            if (countries == null)
                return GetList(Transformation.GetDatasetsFilename());
            else
                return countries;
        }
        /// <summary>
        /// Walks the XML as a stream and tracks state in flags: the element name seen last becomes
        /// the language of the next text node, so a country child element such as en holding the
        /// text Switzerland yields a Translation with lang "en" and text "Switzerland".
        /// </summary>
        private static ArrayList GetList(string xmlFile)
        {
            // The static field is replaced before reading, so if an exception stops the read, the
            // entries added so far stay cached.
            countries =new ArrayList();
            string node_name="",countryName="";
            ArrayList translation = new ArrayList();
            bool in_countries = false, in_country=false;

            try
            {
                XmlTextReader r = new XmlTextReader(xmlFile);
                r.XmlResolver = null;
                while (r.Read())
                {
                    switch (r.NodeType)
                    {
                        case XmlNodeType.Element:
                            node_name = r.Name;
                            if (node_name.ToLower() == "countries") in_countries = true;
                            else if (node_name == "country" & in_countries)
                            {
                                in_country = true;
                                // A country element without a name attribute throws here; the
                                // outer catch ends the whole read, and only the countries added
                                // before it are kept.
                                countryName = (r.GetAttribute("name")).ToString();
                                translation = new ArrayList();
                            }
                            break;

                        case XmlNodeType.EndElement:
                            if (r.Name == "country" & in_country)
                            {
                                // Each country is added when its end tag is reached, together with
                                // every text collected since its start tag.
                                countries.Add(new Country(countryName, translation));
                            }
                            if (r.Name == "countries")
                            {
                                in_countries = false;
                                // Reading stops at the first closing countries tag, so any later
                                // countries section is never read.
                                goto breakout;
                            }
                            break;

                        case XmlNodeType.Text:
                            if (in_country)
                            {
                                try
                                {
                                    Translation t = new Translation();
                                    t.lang = node_name;
                                    t.text = r.Value.ToString();
                                    translation.Add(t);
                                }
                                catch
                                { }
                            }
                            break;
                    }
                }
            breakout:
                r.Close();
                r = null;
            }
            catch (Exception exp)
            {
                // Errors are only written to the console; the caller gets back whatever list was
                // built.
                Console.WriteLine(exp.Message.ToString());
            }
            return countries;
        }

        /// <summary>
        /// Forces the next GetList, GetByName or GetNameByText call to read the file again.
        /// </summary>
        public static void ResetCache()
        {
            countries = null;
        }

        /// <summary>
        /// Compares names without regard to case and returns the first match, or null if none
        /// matches.
        /// </summary>
        public static Country GetByName(string name)
        {
            if (countries == null)
                countries = GetList();
            foreach (Country l in countries)
                if (l.name.ToLower() == name.ToLower())
                    return l;
            return null;
        }

        /// <summary>
        /// The language is lowercased but the stored lang is not, so only lowercase element names
        /// in the file can match; returns an empty string if none match.
        /// </summary>
        public string GetText(string lang)
        {
            foreach (Translation t in translations)
                if (t.lang == lang.ToLower())
                    return t.text;
            return "";
        }

        /// <summary>
        /// Reverse lookup: the text must match exactly, the language as in GetText; returns the
        /// name of the first country that matches, or an empty string.
        /// </summary>
        public static String GetNameByText(string text, string lang)
        {
            if (countries == null)
                countries = GetList();
            foreach (Country l in countries)
                foreach (Translation t in l.translations)
                    if (t.lang == lang.ToLower() && t.text == text)
                        return l.name;
            return "";
        }

        public struct Translation
        {
            public string lang;
            public string text;

            public Translation(string lang, string text)
            {
                this.lang = lang;
                this.text = text;
            }

        }

        /// <summary>
        /// Writes to the default datasets file; oldName null means add a new entry, otherwise it is
        /// the name of the entry to replace.
        /// </summary>
        public bool SetInFile(object oldName)
        {
            return SetInFile(oldName, Transformation.GetDatasetsFilename());
        }

        /// <summary>
        /// Datensatz speichern
        /// </summary>
        public bool SetInFile(object oldName, string xmlFile)
        {
            bool returnValue = false;
            try
            {
                XmlDocument d = new XmlDocument();
                d.XmlResolver = null;
                d.Load(xmlFile);
                XmlNodeList NL = d.GetElementsByTagName("countries");
                // Zero or several countries elements leave the file unsaved and return false.
                if (NL.Count != 1)
                    return false;
                if (oldName == null)
                {
                    // neuen Datensatz schreiben
                    XmlNode n;
                    XmlAttribute attrN;
                    // A new entry always gets en, de and fr children, filled with an empty string
                    // where this Country has no text for that language.
                    n = d.CreateNode(XmlNodeType.Element, "country", "");
                    attrN = d.CreateAttribute("name");
                    attrN.InnerText = this.name;
                    n.Attributes.Append(attrN);
                    XmlNode xn = d.CreateNode(XmlNodeType.Element, "en", "");
                    xn.InnerText = GetText("en");
                    n.AppendChild(xn);
                    xn = d.CreateNode(XmlNodeType.Element, "de", "");
                    xn.InnerText = GetText("de");
                    n.AppendChild(xn);
                    xn = d.CreateNode(XmlNodeType.Element, "fr", "");
                    xn.InnerText = GetText("fr");
                    n.AppendChild(xn);
                    NL.Item(0).AppendChild(n);
                    returnValue = true;
                }
                else
                {
                    // Datensatz aendern
                    foreach (XmlNode n in NL.Item(0).ChildNodes)
                    {
                        // Only direct children of countries are searched, and only the first whose
                        // name equals oldName.ToString() is changed.
                        if (n.Name == "country" && n.Attributes["name"].Value == oldName.ToString())
                        {
                            n.Attributes["name"].Value = this.name;
                            // Only existing en, de and fr children are updated; no missing ones
                            // are added, and other children are left as they are.
                            for (int i = 0; i < n.ChildNodes.Count; i++)
                            {
                                switch (n.ChildNodes[i].Name)
                                {
                                    case "en":
                                        n.ChildNodes[i].InnerText = GetText("en");
                                        break;
                                    case "de":
                                        n.ChildNodes[i].InnerText = GetText("de");
                                        break;
                                    case "fr":
                                        n.ChildNodes[i].InnerText = GetText("fr");
                                        // In the update branch, true is returned only when the
                                        // matched entry has a fr child.
                                        returnValue = true;
                                        break;
                                }
                            }
                            break;
                        }
                    }
                }
                // The file is saved even when no entry matched, and false is then returned.
                d.Save(xmlFile);
                return returnValue;
            }
            catch (Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Datensatz löschen
        /// </summary>
        public bool DeleteInFile()
        {
            return DeleteInFile(Transformation.GetDatasetsFilename());
        }
        /// <summary>
        /// Removes the first country child of countries whose name attribute equals this.name
        /// exactly, matching case.
        /// </summary>
        public bool DeleteInFile(string xmlFile)
        {
            bool returnValue = false;
            try
            {
                XmlDocument d = new XmlDocument();
                d.XmlResolver = null;
                d.Load(xmlFile);
                XmlNodeList NL = d.GetElementsByTagName("countries");
                if (NL.Count != 1)
                    return false;
                foreach (XmlNode n in NL.Item(0).ChildNodes)
                {
                    if (n.Name == "country" && n.Attributes["name"].Value == name)
                    {
                        n.ParentNode.RemoveChild(n);
                        returnValue = true;
                        // Leaving the loop right after RemoveChild means it does not keep
                        // iterating a child list that has just changed.
                        break;
                    }
                }
                // The file is saved whether or not an entry was removed; the return value tells
                // which.
                d.Save(xmlFile);
                return returnValue;
            }
            catch (Exception )
            {
                return false;
            }
        }
    }
}
