/*
 * Writes the lines of a FileManager as a fixed-column ASCII text file, using one converter per
 * line type that returns the finished text of one or more records. The converters share counters:
 * a title resets the block number and each header increments it. A start line resets the station
 * and asphalt counters, each station line increments them and an end line writes them, so lines
 * must come in that order for the numbers to fit. The last instrument name persists across the
 * file, and the instrument XML is loaded once and kept. A failing converter throws an exception
 * whose message is its record code, which ToLnausDatFile turns into a warning.
 */
namespace dortavel.geodesy.fileeditor.SpecialParsers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml;

    using static dortavel.geodesy.fileeditor.GridEdit;

    using dortavel.geodesy.fileeditor.formats;
    using dortavel.geodesy.geosuite.transformer;

    /// <summary>
    /// Klasse f?r das Parsen von Nivellements-Daten ins Lnaus-Austauchdateiformat
    /// </summary>
    internal class PcnivFile
    {
        private FileManager _fileMan;
        private XmlDocument _instrFile;
        private string _instrumentName;
        private int _blockId;
        private int _statId;
        private int _asphaltCount;

        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        #region constructors
        internal PcnivFile(ref FileManager fileMan, CultureInfo culture)
        {
            _fileMan = fileMan;
            _culture = culture;
        }
        #endregion

        /// <summary>
        /// Writes lines in FileManager order. Line types missing from the switch write nothing but
        /// still count for the line index used in warnings. A failing line does not stop the
        /// export: it is reported and the loop goes on.
        /// </summary>
        internal void ToLnausDatFile(String filename, out WarningMessage[] warnings)
        {
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            var messages = new List<WarningMessage>();

            try
            {
                fileStream = new FileStream(filename, FileMode.Create);
                // Encoding.ASCII replaces every character outside ASCII with '?'.
                streamWriter = new StreamWriter(fileStream, Encoding.ASCII);
            }
            catch
            {
                // The exception carries an empty file name and no original cause.
                throw new FileWritingException("", 0);
            }

            int i = 0;
            foreach (FileLine l in _fileMan.Lines)
            {
                try
                {
                    switch (l.Type.Name)
                    {
                        case "title":
                            streamWriter.Write(this.ConvertLn(l));
                            break;
                        case "header1":
                            streamWriter.Write(this.Convert1(l));
                            break;
                        case "start11":
                            streamWriter.Write(this.Convert11(l));
                            break;
                        case "station21":
                            streamWriter.Write(this.Convert21(l));
                            break;
                        case "end31":
                            streamWriter.Write(this.Convert31(l));
                            break;
                        case "correction32":
                            streamWriter.Write(this.Convert32(l));
                            break;
                        case "comment41":
                            streamWriter.Write(this.Convert41(l));
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The {LINE} placeholder receives the exception message, which for the
                    // converters is the failing record code such as 21; i is the zero-based index
                    // of the line.
                    messages.Add(new WarningMessage(MessageType.FileContentError, LangResx.GetString("pcni_msgExportError", _culture).Replace("{LINE}", ex.Message),
                        null, MessageSource.Open, null, MessageImportance.Error, i));
                    // The file also gets a line holding just that message between spaces, in place
                    // of the failed record.
                    streamWriter.Write(" " + ex.Message + " \n");
                }
                i++;
            }

            if (streamWriter != null)
                streamWriter.Close();
            if (fileStream != null)
                fileStream.Close();
            warnings = messages.ToArray();
        }

        private string ConvertLn(FileLine line)
        {
            // A title starts a new section, so block numbering restarts at 1 with the next header.
            // The title is padded or cut to exactly 36 characters, and the date uses the current
            // culture's short format. This method has no try of its own, so a missing title
            // reports the runtime's message instead of a record code.
            _blockId = 0;
            return "LN  " + line.Attributes[1].ToString().PadRight(36).Substring(0, 36) + "GeoSuite " + DateTime.Now.ToShortDateString() + "\n";
        }

        private string Convert1(FileLine line)
        {
            // Builds records 0 to 3 into one string and returns it only when all parts succeed, so
            // a failure writes nothing for this line. Changes already made to _blockId and
            // _instrumentName still remain.
            string result = "";
            try
            {
                // Record 0 is written only when the instrument differs from the previous header's.
                // _instrumentName starts null, so the first header always writes it.
                if (line.Attributes[2].ToString() != _instrumentName)
                {
                    _instrumentName = line.Attributes[2].ToString();
                    // The ':' in the dd:MM:yyyy pattern is the culture's time separator
                    // placeholder, not a literal colon.
                    result += " 0 " +
                        (this.GetInstrumentTypeById(_instrumentName) + ":").PadRight(9) +
                        ((DateTime)line.Attributes[1]).ToString("dd:MM:yyyy") +
                        "\n";
                }
            }
            catch (Exception)
            {
                throw new Exception("0");
            }

            try
            {
                _blockId++;
                // The casts unbox and need exactly a DateTime in attribute 1. Attributes 3 and 4
                // are padded to two columns, attribute 5 is padded or cut to three characters
                // after '$', and 6 and 7 are appended as they are.
                result += " 1 " +
                    _blockId.ToString() + " " +
                    ((DateTime)line.Attributes[1]).Month.ToString().PadLeft(2) +
                    ((DateTime)line.Attributes[1]).Day.ToString("00") + "  " +
                    ((DateTime)line.Attributes[1]).Year.ToString("0000") + "  " +
                    _instrumentName.PadRight(4) +
                    line.Attributes[3].ToString().PadLeft(2) +
                    line.Attributes[4].ToString().PadLeft(2) +
                    "   $" + NullToString(line.Attributes[5]).PadRight(3).Substring(0, 3) +
                    line.Attributes[6].ToString() +
                    line.Attributes[7].ToString() + "\n";
            }
            catch (Exception)
            {
                throw new Exception("1");
            }

            string s = "";

            try
            {
                s = NullToString(line.Attributes[11]);
                // Attributes 8 and 9 must be boxed doubles; each is multiplied by 10 and rounded
                // to an integer, so 1.2 gives "12", padded to "12  ". Only the first nine
                // characters of the attribute 11 text go into record 2.
                result += " 2 " +
                    ((Double)line.Attributes[8] * 10.0).ToString("0").PadRight(4) +
                    ((Double)line.Attributes[9] * 10.0).ToString("0").PadRight(4) +
                    line.Attributes[10].ToString().PadRight(3) + "$" +
                    s.PadRight(9).Substring(0, 9) + "\n";
            }
            catch (Exception)
            {
                throw new Exception("2");
            }

            try
            {
                // Text beyond nine characters continues in record 3, padded to 18 but not cut.
                if (s.Length > 9)
                {
                    result += " 3 $" + s.Substring(9, s.Length - 9).PadRight(18) + "\n";
                }
            }
            catch (Exception)
            {
                throw new Exception("3");
            }

            return result;
        }

        private string Convert11(FileLine line)
        {
            // Starting a section resets the counters that Convert21 increments and Convert31
            // writes.
            _statId = 0;
            _asphaltCount = 0;
            try
            {
                // Attribute 7 must be a boxed int. Attributes 4 and 5 go through Convert.ToInt32,
                // so any convertible numeric type works and null becomes 0.
                return
                    " 11  " +
                    line.Attributes[6].ToString().PadLeft(2) +
                    ((Int32)line.Attributes[7]).ToString("00") + "  " +
                    line.Attributes[2].ToString() +
                    line.Attributes[3].ToString().PadRight(2) + "  " +
                    Convert.ToInt32(line.Attributes[4]).ToString("00") +
                    Convert.ToInt32(line.Attributes[5]).ToString("00") +
                    "  0   $" + NullToString(line.Attributes[1]) + "\n";
            }
            catch (Exception)
            {
                throw new Exception("11");
            }
        }

        private string Convert21(FileLine line)
        {
            double d90, dm90, d180, dm180;
            
            // These conversions sit outside the try, so a null becomes 0 and a non-numeric value
            // throws with the runtime's message instead of the code 21.
            d90 = Convert.ToDouble(line.Attributes[5]);
            dm90 = Convert.ToDouble(line.Attributes[6]);
            d180 = Convert.ToDouble(line.Attributes[7]);
            dm180 = Convert.ToDouble(line.Attributes[8]);

            // When both dm values are zero they are replaced by d90 and d180, so their fraction
            // columns repeat those of the main values.
            if (dm90 == 0.0 && dm180 == 0.0)
            {
                dm90 = d90;
                dm180 = d180;
            }

            try
            {
                // The station number counts station lines since the last start line; a line whose
                // attribute 2 trims to "A" also counts as asphalt.
                _statId++;
                if (line.Attributes[2].ToString().Trim() == "A")
                {
                    _asphaltCount++;
                }

                string result =
                    " 21  " +
                    _statId.ToString().PadRight(2) + " ";

                // Each value is multiplied by 10 and split into whole and fraction parts. For
                // example, d90 = 1.23456 gives 12.3456, written as "12", two spaces, then the
                // fraction × 10000 as "3456". Attribute 3 comes before it, padded to two columns.
                if (d90 >= 0)
                {
                    result += line.Attributes[3].ToString().PadLeft(2) +
                        Math.Floor(d90 * 10.0).ToString("00") + "  " +
                        ((d90 * 10.0 - Math.Floor(d90 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }
                else
                {
                    // Negative values round toward zero instead. For -1.23456 a minus sign
                    // precedes attribute 3, padded to three columns, then "12" is written, and the
                    // fraction keeps its sign as "-3456".
                    result += ("-" + line.Attributes[3].ToString()).PadLeft(3) +
                        Math.Abs(Math.Ceiling(d90 * 10.0)).ToString("00") + "  " +
                        ((d90 * 10.0 - Math.Ceiling(d90 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }

                if (d180 >= 0)
                {
                    result += line.Attributes[4].ToString().PadLeft(2) +
                        Math.Floor(d180 * 10.0).ToString("00") + "  " +
                        ((d180 * 10.0 - Math.Floor(d180 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }
                else
                {
                    result += ("-" + line.Attributes[4].ToString()).PadLeft(3) +
                        Math.Abs(Math.Ceiling(d180 * 10.0)).ToString("00") + "  " +
                        ((d180 * 10.0 - Math.Ceiling(d180 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }

                // For the dm values only the fraction digits are written, dm180 before dm90.
                if (dm180 >= 0)
                {
                    result += ((dm180 * 10.0 - Math.Floor(dm180 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }
                else
                {
                    result += ((dm180 * 10.0 - Math.Ceiling(dm180 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }

                if (dm90 >= 0)
                {
                    result += ((dm90 * 10.0 - Math.Floor(dm90 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }
                else
                {
                    result += ((dm90 * 10.0 - Math.Ceiling(dm90 * 10.0)) * 10000.0).ToString("0000") + "  ";
                }

                // Attributes 9 and 10 are multiplied by 10 and rounded, as in record 2 of
                // Convert1.
                result +=
                    (Convert.ToDouble(line.Attributes[9]) * 10.0).ToString("0").PadRight(4) + " " +
                    (Convert.ToDouble(line.Attributes[10]) * 10.0).ToString("0").PadRight(4) + "\n";
                return result;
            }
            catch (Exception)
            {
                throw new Exception("21");
            }
        }

        private string Convert31(FileLine line)
        {
            try
            {
                // Same layout as Convert11 up to attributes 4 and 5, followed by the section's
                // station and asphalt counts; for example, 12 stations with 3 asphalt give "12"
                // then "03".
                return
                    " 31  " +
                    line.Attributes[6].ToString().PadLeft(2) +
                    ((Int32)line.Attributes[7]).ToString("00") + "  " +
                    line.Attributes[2].ToString() +
                    line.Attributes[3].ToString().PadRight(2) + "  " +
                    Convert.ToInt32(line.Attributes[4]).ToString("00") +
                    Convert.ToInt32(line.Attributes[5]).ToString("00") +
                    " " + _statId.ToString().PadLeft(2) + _asphaltCount.ToString("00").PadRight(2) +
                    "   $" + NullToString(line.Attributes[1]) + "\n";
            }
            catch (Exception)
            {
                throw new Exception("31");
            }
        }

        private string Convert32(FileLine line)
        {
            try
            {
                // Attributes 1 and 2 are padded to two columns each, followed by fixed zeros, and
                // the attribute 3 text is padded or cut to ten characters.
                return
                    " 32  " +
                    line.Attributes[1].ToString().PadLeft(2) +
                    line.Attributes[2].ToString().PadLeft(2) + "0 0 0 $" +
                    NullToString(line.Attributes[3]).PadRight(10).Substring(0, 10) + "\n";
            }
            catch (Exception)
            {
                throw new Exception("32");
            }
        }

        private string Convert41(FileLine line)
        {
            try
            {
                // A comment longer than 18 characters also gets a record 42 carrying the
                // characters from index 18 on, padded to 18.
                string zus = NullToString(line.Attributes[1]);
                var result = " 41  " + zus.PadRight(18) + "\n";
                if (zus.Length > 18)
                {
                    result += " 42  " + zus.Substring(18, zus.Length - 18).PadRight(18) + "\n";
                }
                return result;
            }
            catch
            {
                throw new Exception("41");
            }
        }

        #region Helper

        /// <summary>
        /// Loads instruments.xml on first use from the configured folder, or from the running
        /// assembly's folder when the file is absent there. It then returns the lnausId of the
        /// level element whose id attribute equals id. Every failure or miss returns the
        /// NIVELLIERTYP? placeholder, which then appears in record 0.
        /// </summary>
        private string GetInstrumentTypeById(string id)
        {
            if (_instrFile == null)
            {
                try
                {
                    string folder = Properties.Settings.Default.DirInstruments.TrimEnd(Path.DirectorySeparatorChar);
                    string filename = folder + Path.DirectorySeparatorChar + "instruments.xml";
                    if (!File.Exists(filename))
                    {
                        folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).TrimEnd(Path.DirectorySeparatorChar);
                        filename = folder + Path.DirectorySeparatorChar + "instruments.xml";
                    }
                    // The document is assigned before Load, so after a failed Load later calls
                    // search an empty document and return the placeholder without retrying.
                    _instrFile = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities the file
                    // references.
                    _instrFile.XmlResolver = null;
                    _instrFile.Load(filename);
                }
                catch
                {
                    return "NIVELLIERTYP?";
                }
            }
           
            try
            {
                foreach (XmlNode instrumentNode in _instrFile.GetElementsByTagName("level"))
                {
                    XmlNode idNode = instrumentNode.Attributes.GetNamedItem("id");
                    if (idNode == null)
                    {
                        continue;
                    }
                    // The first matching level with an lnausId descendant wins; a match without
                    // one lets the search continue.
                    if (idNode.InnerText == id)
                    {
                        var lnNode = instrumentNode.SelectSingleNode("descendant::lnausId");
                        if (lnNode != null)
                        {
                            return lnNode.InnerText;
                        }
                    }
                }

                return "NIVELLIERTYP?";
            }
            catch
            {
            }
            return "NIVELLIERTYP?";
        }

        /// <summary>
        /// Lets optional attributes be padded and cut like empty text.
        /// </summary>
        private static string NullToString(object value)
        {
            if (value == null)
            {
                return "";
            }
            return value.ToString();
        }
        #endregion
    }
}
