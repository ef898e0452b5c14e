/*
 * Holds one line type of a format template as ParseXml reads it: the settings come from the child
 * elements of a "lineType" node, and each "attribute" child becomes a FileAttribute appended in
 * document order. The lookups search that attribute list in order, and Copy gives a line type
 * whose list can gain or lose attributes without touching the original's.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace dortavel.geodesy.fileeditor.formats
{
    /// <summary>
    /// The attributes of a line type, in template order: an ArrayList whose indexer gives the
    /// FileAttribute itself.
    /// </summary>
    internal class FileAttributeList : ArrayList
    {
        /// <summary>
        /// Hides the ArrayList indexer so callers get a FileAttribute without a cast; an object
        /// that is not a FileAttribute, added through the untyped Add, makes the getter throw
        /// InvalidCastException.
        /// </summary>
        public new FileAttribute this[int index]
        {
            get { return (FileAttribute)base[index]; }
            set { base[index] = value; }
        }
    }

    /// <summary>
    /// A type of line of a file format (a "lineType" node of a format template): how a line of this
    /// type is recognised, split into attributes and shown in the grid.
    /// </summary>
    public class FileLineType
    {
        /// <summary>
        /// ParseXml reads this value with Enum.Parse, so the template may give the member's name
        /// (case-sensitive) or its number.
        /// </summary>
        public enum LineContentType
        {
            Text = 0,
            Measure = 1,
            CoordPK = 2,
            CoordPE = 3,
            CoordEN = 4,
            CoordED = 5,
            CoordEM = 6,
            CoordEL = 7,
            Coord3D = 8,
            PointNewChanged = 9
        }

        /// <summary>
        /// How a line is recognised as of this type: None matches every line.
        /// </summary>
        public enum LineIdType
        {
            None = 0,
            LineNumber = 1,
            RegExp = 2,
            Length = 3,
            AttributesCount = 4,
            XmlNode = 5
        }

        internal FileAttributeList Attributes { get; set; } = new FileAttributeList();
        public string Name { get; set; }
        public string Description { get; set; }
        public string TooltipText { get; set; }
        public LineContentType ContentType { get; set; } = LineContentType.Text;
        public LineIdType IdType { get; set; } = LineIdType.None;
        public string IdValue { get; set; }
        public bool MainType { get; set; }
        public bool Hidden { get; set; }
        public int Length { get; set; }
        public string AttributeSeparator { get; set; }
        public bool IgnoreDuplicatedAttributeSeparator { get; set; }
        public bool KeepAttributePaddingAndFormatAtSave { get; set; }
        public int MinimalColumnWidth { get; set; }
        public string[] XmlPath { get; set; }
        public bool InsertableByUser { get; set; } = true;
        public bool RemovableByUser { get; set; } = true;
        /// <summary>
        /// Without template settings, a line type may occur any number of times, from zero up.
        /// </summary>
        public int MinimumOccurence { get; set; }
        public int MaximumOccurence { get; set; } = Int32.MaxValue;
        public bool ExternalReference { get; set; }
        public bool ExternalReferenceStopReading { get; set; }

        /// <summary>
        /// Returns the first attribute with that name in template order, so a duplicated name hides
        /// the later one; null when none matches.
        /// </summary>
        internal FileAttribute GetAttributeByName(string name)
        {
            foreach (FileAttribute attr in Attributes)
                if (attr.Name == name) return attr;
            return null;
        }

        /// <summary>
        /// Compares with == and returns the first match in template order, or null.
        /// </summary>
        internal FileAttribute GetAttributeByKey(KeyAttribute key)
        {
            foreach (FileAttribute attr in Attributes)
                if (attr.Key == key) return attr;
            return null;
        }

        /// <summary>
        /// The copy has its own attribute list holding the same attribute definitions.
        /// </summary>
        internal FileLineType Copy()
        {
            // MemberwiseClone copies every property, so the copy shares the XmlPath array; the
            // FileAttribute objects are shared too, so changing one through the copy changes the
            // original, while adding or removing attributes does not.
            FileLineType copy = (FileLineType)MemberwiseClone();
            copy.Attributes = new FileAttributeList();
            copy.Attributes.AddRange(Attributes);
            return copy;
        }

        /// <summary>
        /// Reads a "lineType" node: one child element per member (as in the attribute definitions),
        /// and its "attribute" children.
        /// </summary>
        internal void ParseXml(XmlNode xnLineType, CultureInfo culture)
        {
            // A node without a name attribute throws NullReferenceException here; parse errors
            // below (FormatException, or ArgumentException from Enum.Parse) also propagate and
            // leave the line type partly filled.
            Name = xnLineType.Attributes["name"].InnerText;
            // Children are read in document order: an element given twice overrides the earlier
            // value, and unknown names, comments and text nodes fall through the switch unused.
            foreach (XmlNode xnNode in xnLineType.ChildNodes)
            {
                string text = xnNode.InnerText;
                switch (xnNode.Name)
                {
                    case "description": Description = FileFormat.GetLocalizedText(xnNode, culture); break;
                    // A literal backslash followed by n in the template text becomes a line break.
                    case "tooltip": TooltipText = FileFormat.GetLocalizedText(xnNode, culture).Replace("\\n", "\n"); break;
                    case "contentType": ContentType = (LineContentType)Enum.Parse(typeof(LineContentType), text); break;
                    case "idType": IdType = (LineIdType)Enum.Parse(typeof(LineIdType), text); break;
                    case "idValue": IdValue = text; break;
                    case "mainType": MainType = bool.Parse(text); break;
                    case "hidden": Hidden = bool.Parse(text); break;
                    case "length": Length = int.Parse(text); break;
                    case "attributeSeparator": AttributeSeparator = text; break;
                    case "ignoreDuplicatedSeparator": IgnoreDuplicatedAttributeSeparator = bool.Parse(text); break;
                    case "keepPaddingAtSave": KeepAttributePaddingAndFormatAtSave = bool.Parse(text); break;
                    // The width is given per ten points of the main font and scaled to it: 25 with
                    // a 9-point font gives 22.5, which Convert.ToInt32 rounds to the even 22.
                    case "minColWidth": MinimalColumnWidth = Convert.ToInt32(float.Parse(text, CultureInfo.InvariantCulture) * Properties.Settings.Default.FormatFontMain.SizeInPoints / 10f); break;
                    // A path "a\b\c" becomes the steps a, b and c.
                    case "xmlPath": XmlPath = text.Split('\\'); break;
                    case "insertable": InsertableByUser = bool.Parse(text); break;
                    case "removable": RemovableByUser = bool.Parse(text); break;
                    case "minOccurence": MinimumOccurence = int.Parse(text); break;
                    case "maxOccurence": MaximumOccurence = int.Parse(text); break;
                    // Any externalReference element sets ExternalReference; only the exact text
                    // stopReading also sets ExternalReferenceStopReading.
                    case "externalReference":
                        ExternalReference = true;
                        ExternalReferenceStopReading = text == "stopReading";
                        break;
                    case "attribute":
                        FileAttribute attr = new FileAttribute();
                        attr.ParseXml(xnNode, culture);
                        Attributes.Add(attr);
                        break;
                }
            }
            // Without a description element the name serves as the description.
            if (Description == null) Description = Name;
        }
    }
}
