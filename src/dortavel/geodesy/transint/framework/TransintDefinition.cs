/*
 * Reads one TRANSINT dataset from an XML tree into public fields that the rest of the program
 * reads directly. The constructor takes the first transformer element of type transint at or below
 * the given node. It then fills the general settings, the optional support point list, and the
 * transformation and interpolation sections. A missing section leaves its flag false and its
 * fields at their defaults. Text and Number do every lookup by relative XPath, so a missing
 * element reads as null text or as 0, while number text that cannot be parsed throws a
 * FormatException naming its path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace dortavel.geodesy.transint.framework
{
    /// <summary>
    /// A TRANSINT dataset as read from its XML definition
    /// (dortavel/geodesy/software/transformers/transformer[@type='transint']). Mean errors are in
    /// m, rotations in gon and scales in mm/km, as the parameters window writes them.
    /// </summary>
    public class TransintDefinition
    {
        /// <summary>
        /// One entry of supportPoints. Mean errors whose elements are missing read as 0.
        /// </summary>
        public class SupportPoint
        {
            public string Name;
            public bool Active;
            public double InputMeanError;
            public double OutputMeanError;
        }

        public string Name;
        public bool WriteReport = true;
        public double InputMeanError;
        public double OutputMeanError;
        public string InputPointsFile;
        public string OutputPointsFile;
        /// <summary>Null when the dataset lists none: all common points of both files are used.</summary>
        public List<SupportPoint> SupportPoints;

        public bool Transform;
        public int ParametersCount;
        public bool ParametersFixed;
        /// <summary>
        /// These two-element defaults remain when there is no transformation section; with one, all
        /// three arrays are replaced by values read from unknown, 0 where an element is missing.
        /// </summary>
        public double[] Translations = new double[2];
        public double[] Rotations = new double[2];
        public double[] Scales = new double[2];
        public double Robust;
        public double Tolerance;
        /// <summary>Null when the origin is the centre of gravity of the support points.</summary>
        public double[] InputOrigin;
        public double[] OutputOrigin;

        public bool Interpolate;
        /// <summary>0 TRANSINT, 1 Shepard, 2 grid, 3 FINELTRA.</summary>
        public int Method;
        /// <summary>
        /// The default of 2 remains when interpolation is absent or has no powerParameter element.
        /// </summary>
        public double Power = 2;
        public double D0;
        public double Radius;
        public int MinSupportPoints;
        /// <summary>
        /// -1 marks that no nodalFunction element was given.
        /// </summary>
        public int NodalFunction = -1;
        public int NQ;
        public int NW;
        public string GridFile;
        public int GridFunction;
        public string NetworkFile;
        public int Sense;
        public int Year;
        /// <summary>Shift for points outside the grid or network, null when there is none.</summary>
        public double[] OutsideTranslation;

        public TransintDefinition(XmlNode definition)
        {
            // descendant-or-self lets the caller pass either the transformer element itself or any
            // ancestor; the first match in document order is used.
            XmlNode t = definition.SelectSingleNode("descendant-or-self::transformer[@type='transint']");
            if (t == null)
            {
                throw new ArgumentException("No TRANSINT dataset in the definition");
            }
            Name = t.Attributes["name"] != null ? t.Attributes["name"].Value : "";
            // A missing writeReport gives null from Text, which differs from "0", so the report
            // stays on; only the exact text 0 turns it off.
            WriteReport = Text(t, "writeReport") != "0";
            InputMeanError = Number(t, "inputMeanError/planimetry");
            OutputMeanError = Number(t, "outputMeanError/planimetry");
            InputPointsFile = Text(t, "inputPointsFile");
            OutputPointsFile = Text(t, "outputPointsFile");
            // An empty supportPoints element still yields an empty, non-null list, so null alone
            // means the element is absent.
            if (t.SelectSingleNode("supportPoints") != null)
            {
                SupportPoints = new List<SupportPoint>();
                foreach (XmlNode p in t.SelectNodes("supportPoints/supportPoint"))
                {
                    SupportPoint sp = new SupportPoint();
                    sp.Name = Text(p, "name").Trim();
                    // Any letter case of false deactivates the point: False and FALSE both do,
                    // while a missing attribute or any other value keeps it active.
                    sp.Active = p.Attributes["active"] == null || p.Attributes["active"].Value.ToLowerInvariant() != "false";
                    sp.InputMeanError = Number(p, "inputMeanError/planimetry");
                    sp.OutputMeanError = Number(p, "outputMeanError/planimetry");
                    SupportPoints.Add(sp);
                }
            }

            XmlNode tr = t.SelectSingleNode("transformation");
            Transform = tr != null;
            if (Transform)
            {
                XmlNode unknown = tr.SelectSingleNode("unknown");
                ParametersCount = Convert.ToInt32(unknown.Attributes["number"].Value);
                // The presence of translation1 is what marks the parameters as fixed rather than
                // estimated; its value may still be 0.
                ParametersFixed = unknown.SelectSingleNode("translation1") != null;
                Translations = new double[] { Number(unknown, "translation1"), Number(unknown, "translation2") };
                Rotations = new double[] { Number(unknown, "rotation1"), Number(unknown, "rotation2") };
                Scales = new double[] { Number(unknown, "scale1"), Number(unknown, "scale2") };
                Robust = Number(tr, "robustCoefficient/planimetry");
                Tolerance = Number(tr, "tolerance/planimetry");
                // Each origin is read or left null on its own, so one can be given while the other
                // is not.
                InputOrigin = Origin(tr.SelectSingleNode("inputOrigin"));
                OutputOrigin = Origin(tr.SelectSingleNode("outputOrigin"));
            }

            XmlNode it = t.SelectSingleNode("interpolation");
            Interpolate = it != null;
            if (Interpolate)
            {
                // The position in this list gives Method's code; matching is exact and
                // case-sensitive, so a missing or unlisted method text gives -1.
                Method = Array.IndexOf(new string[] { "TRANSINT", "SHEPARD", "GRID", "FINELTRA" }, Text(it, "method"));
                if (it.SelectSingleNode("powerParameter") != null)
                {
                    Power = Number(it, "powerParameter");
                }
                D0 = Number(it, "d0");
                Radius = Number(it, "radius");
                // The casts truncate toward zero: 3.7 gives 3 and -1.5 gives -1, and missing
                // elements give 0.
                MinSupportPoints = (int)Number(it, "minSupportPoints");
                NodalFunction = it.SelectSingleNode("nodalFunction") != null ? (int)Number(it, "nodalFunction") : -1;
                NQ = (int)Number(it, "nq");
                NW = (int)Number(it, "nw");
                GridFile = Text(it, "gridFile");
                GridFunction = (int)Number(it, "function");
                NetworkFile = Text(it, "networkFile");
                Sense = (int)Number(it, "sense");
                Year = (int)Number(it, "year");
                XmlNode outside = it.SelectSingleNode("outsideTranslation");
                if (outside != null)
                {
                    OutsideTranslation = new double[] { Number(outside, "e"), Number(outside, "n") };
                }
            }
        }

        /// <summary>
        /// Returns null, not an empty string, for a missing element; InnerText joins all text below
        /// the element.
        /// </summary>
        private static string Text(XmlNode node, string path)
        {
            XmlNode n = node.SelectSingleNode(path);
            return n != null ? n.InnerText : null;
        }

        /// <summary>
        /// The settings write numbers in the current culture; the invariant one is tried next.
        /// A missing element reads as 0.
        /// </summary>
        private static double Number(XmlNode node, string path)
        {
            string text = Text(node, path);
            double value;
            // Empty or whitespace-only text counts as a missing element.
            if (text == null || text.Trim() == "")
            {
                return 0;
            }
            // Example: in a comma-decimal culture such as de-DE, 1,5 parses at the first attempt
            // as 1.5. There, 1.5 fails because Float allows no group separators, and it then
            // parses with the invariant culture.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ||
                double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            throw new FormatException("Invalid number in the TRANSINT definition (" + path + "): " + text);
        }

        private static double[] Origin(XmlNode node)
        {
            // E comes before N, both read through Number, so a missing coordinate becomes 0.
            return node == null ? null : new double[] { Number(node, "e"), Number(node, "n") };
        }
    }
}
