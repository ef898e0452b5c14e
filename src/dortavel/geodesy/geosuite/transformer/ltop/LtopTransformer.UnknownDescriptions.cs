/*
 * Reads two fixed-column text files from a base folder and turns each unknown number listed in
 * them into an LtopUnknown with a localized, readable description. UNBL.txt fills the unknownsPla
 * dictionary and UNBH.txt fills unknownsAlt. Both files are split into blocks: a header line whose
 * first character selects the block's kind, a count line, then that many data lines. Descriptions
 * come from resource templates whose {DESCR}, {NUM} and {NAME} placeholders are filled from the
 * data line, from the stochastic-model groups in LtopSettings, from the terrestrial stations or
 * from the GNSS session XML nodes.
 */
namespace dortavel.geodesy.geosuite.transformer.ltop
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using System.Resources;
    using System.Reflection;
    using System.IO;
    using System.Xml;
    using System.Linq;
    using dortavel.geodesy.fileeditor;

    public partial class LtopTransformer : Transformer
    {
        /// <summary>
        /// Both out dictionaries are created before either file is opened, so callers always get
        /// non-null, possibly empty, dictionaries even when a file is missing or unreadable. The
        /// ref parameters are only read here, never reassigned. Keys are the unknown numbers taken
        /// from the first six columns of each data line.
        /// </summary>
        private void GetUnknowDescrFromNum(string basePath, ref List<dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile.TerrestrialStation> terrestrialStations, ref XmlNode[] gnssSettingsPla, ref XmlNode[] gnssSettingsAlt, out Dictionary<int, LtopUnknown> unknownsPla, out Dictionary<int, LtopUnknown> unknownsAlt)
        {
            // Both file names are fixed and resolved against basePath. A missing file is skipped
            // by the File.Exists checks below rather than treated as an error.
            string unbl = Path.Combine(basePath, "UNBL.txt");
            string unbh = Path.Combine(basePath, "UNBH.txt");

            unknownsPla = new Dictionary<int, LtopUnknown>();
            unknownsAlt = new Dictionary<int, LtopUnknown>();

            // Every description template and label below is looked up here by key with
            // MainForm.LangCulture. Most keys are built as a prefix plus the block letter, so
            // block "C" in UNBL.txt reads the "unknownPlaC" entry.
            ResourceManager ErrorManager = new ResourceManager(@"dortavel.geodesy.geosuite.transformer.ltop.Localization.LtopError", Assembly.GetExecutingAssembly());

            // Both variables are declared outside the try so the finally block can close whatever
            // was opened before a failure.
            FileStream fs = null;
            StreamReader sr = null;
            if (File.Exists(unbl))
            {
                try
                {
                    // The file is opened read-only and shares read access, so other readers of the
                    // same file are not blocked.
                    fs = new FileStream(unbl, FileMode.Open, FileAccess.Read, FileShare.Read);
                    sr = new StreamReader(fs);

                    #region Lecture fichier UNBL.txt

                    // The loop bound reads exactly sixteen blocks in order. Any exception, for
                    // example ReadLine returning null at end of file or a bad number, jumps to the
                    // outer catch, which ends reading but keeps the entries already added.
                    for (int i=0; i<=15; i++)
                    {
                        // Only the first character of the header line matters. An empty header
                        // line makes Substring throw, which ends reading of the whole file.
                        string fileStart = sr.ReadLine().Substring(0, 1);

                        // The count line says how many data lines follow. A count of zero skips
                        // straight to the next header line.
                        int count = int.Parse(sr.ReadLine().Trim());
                        for (int j = 0; j < count; j++)
                        {
                            string line = sr.ReadLine();
                            // Columns 0 to 5 hold the unknown number, padded with spaces, so "
                            // 17" yields 17. Dictionary.Add throws on a repeated number, and that
                            // also ends reading through the outer catch.
                            int unknownNum = int.Parse(line.Substring(0, 6).Trim());
                            // A header letter with no case below still has its data lines read,
                            // which keeps the block structure aligned, but adds nothing.
                            switch (fileStart)
                            {
                                case "A":
                                case "B":
                                    // Blocks A and B carry two unknown numbers per line, in
                                    // columns 0-5 and 6-11, followed from column 12 by a text that
                                    // both numbers share.
                                    int secondUnknownNum = int.Parse(line.Substring(6, 6).Trim());
                                    // Both entries of the pair get the same template and the same
                                    // description text, so they read identically in the output.
                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Coordinate, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture).Replace("{DESCR}", line.Substring(12).Trim())));
                                    unknownsPla.Add(secondUnknownNum, new LtopUnknown(secondUnknownNum, LtopUnknownType.Coordinate, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture).Replace("{DESCR}", line.Substring(12).Trim())));
                                    break;

                                case "C":
                                    // Blocks C and D hold a group identifier after column 6 rather
                                    // than an unknown number in the second field.
                                    string scaleCorr = line.Substring(6).Trim();
                                    string descrScaleCorr = "";
                                    // The loop collects the 1-based positions of every distance
                                    // group whose ScaleCorr equals this identifier. For example,
                                    // if groups at indexes 0 and 2 match, the text becomes "1,3,".
                                    for (int number = 0; number < this.LtopSettings.StochasticModel.GroupsDistancesArray.Length; number++)
                                    {
                                        if (this.LtopSettings.StochasticModel.GroupsDistancesArray[number].ScaleCorr == scaleCorr)
                                        {
                                            descrScaleCorr += (number + 1).ToString() + ",";
                                        }
                                    }
                                    // The trailing comma is trimmed and the separators are
                                    // widened, so "1,3," becomes "1, 3" for {DESCR], and {NUM}
                                    // receives the identifier itself. If no group matches, {DESCR}
                                    // becomes empty.
                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture).Replace("{DESCR}", descrScaleCorr.TrimEnd(',').Replace(",", ", ")).Replace("{NUM}", scaleCorr.ToString())));
                                    break;

                                case "D":
                                    // Same scheme as block C, but it matches on each distance
                                    // group's AddConst instead of ScaleCorr.
                                    string addConst = line.Substring(6).Trim();
                                    string descrAddConst = "";
                                    for (int number = 0; number < this.LtopSettings.StochasticModel.GroupsDistancesArray.Length; number++)
                                    {
                                        if (this.LtopSettings.StochasticModel.GroupsDistancesArray[number].AddConst == addConst)
                                        {
                                            descrAddConst += (number + 1).ToString() + ",";
                                        }
                                    }
                                    // The result is formatted exactly like block C, with the
                                    // 1-based group list in {DESCR} and the identifier in {NUM}.
                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture).Replace("{DESCR}", descrAddConst.TrimEnd(',').Replace(",", ", ")).Replace("{NUM}", addConst.ToString())));
                                    break;

                                case "E":
                                    // A fixed trailing phrase is removed from the text after
                                    // column 6 before parsing, leaving only the 1-based station
                                    // index.
                                    int station = int.Parse(line.Substring(6).Replace(". Station im Messfile mit Richtungsmessungen", "").Trim());
                                    // The index counts only stations that have direction measures,
                                    // so it is mapped through this filtered list and not through
                                    // terrestrialStations directly.
                                    List<dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile.TerrestrialStation> highAziStation = new List<dortavel.geodesy.fileeditor.SpecialParsers.MeasuresFile.TerrestrialStation>();
                                    for (int k = 0; k < terrestrialStations.Count; k++)
                                    {
                                        // A station qualifies when at least one of its measures
                                        // has a TargetName and an ObsType equal to "RI". The
                                        // grouping and counting only check that such a measure
                                        // exists.
                                        if (terrestrialStations[k].Measures.Where(m => { return m.TargetName != null && m.ObsType != null && m.ObsType.CompareTo("RI") == 0; }).Select(m => { return new { m.ObsType }; }).GroupBy(m => { return m.ObsType; }).Select(g => { return new { Key = g.Key, Count = g.Count() }; }).ToList().Count > 0)
                                        {
                                            highAziStation.Add(terrestrialStations[k]);
                                        }
                                    }
                                    // An index outside the filtered list makes
                                    // highAziStation[station - 1] throw, and the catch below then
                                    // writes a placeholder description instead of aborting the
                                    // file.
                                    try
                                    {
                                        // The point name is padded to ten characters before the
                                        // point type is appended, then trailing blanks are
                                        // trimmed. Name "P1" with type "A" gives "P1        A",
                                        // and with a null type it gives just "P1".
                                        string stationNum = (highAziStation[station - 1].PointName.PadRight(10) + (highAziStation[station - 1].PointType == null ? "" : highAziStation[station - 1].PointType)).TrimEnd();
                                        // The station key is also passed as addInfo tagged "ST",
                                        // together with the readable description.
                                        unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture).Replace("{DESCR}", stationNum), addInfo: new string[] { "ST", stationNum }));
                                    }
                                    catch (Exception)
                                    {
                                        // The fallback shows "?" followed, in parentheses, by the
                                        // localized number label and the raw index, so the unknown
                                        // still appears in the dictionary.
                                        unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture).Replace("{DESCR}", "? (" + ErrorManager.GetString("number" + fileStart, MainForm.LangCulture) + " " + station.ToString() + ")")));
                                    }
                                    break;

                                case "F":
                                    // Block F matches the identifier against the azimuth groups'
                                    // Unknown field instead of the distance groups.
                                    string azimuth = line.Substring(6).Trim();
                                    string descrAzimuth = "";
                                    for (int number = 0; number < this.LtopSettings.StochasticModel.GroupsAzimuthsArray.Length; number++)
                                    {
                                        if (this.LtopSettings.StochasticModel.GroupsAzimuthsArray[number].Unknown == azimuth)
                                        {
                                            descrAzimuth += (number+1).ToString() + ",";
                                        }
                                    }
                                    // The azimuth list is formatted like the distance blocks:
                                    // 1-based positions joined with ", " in {DESCR} and the
                                    // identifier in {NUM}.
                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture).Replace("{DESCR}", descrAzimuth.TrimEnd(',').Replace(",", ", ")).Replace("{NUM}", azimuth.ToString())));
                                    break;

                                case "G":
                                    // paramNum is declared in this case and reused by the later cases,
                                    // because all cases of a switch share one scope.
                                    int paramNum = int.Parse(line.Substring(6).Trim());
                                    // Blocks G to J look up the GNSS session that owns this
                                    // transformation parameter number. Any failure inside the
                                    // search, such as a session with no transParam child (the [0]
                                    // index throws) or no name attribute, falls through to the
                                    // catch.
                                    try
                                    {
                                        // Each session node is expected to contain a transParam
                                        // element. Its child named for the block, here dy, carries
                                        // the parameter number in a "number" attribute.
                                        for (int i1 = 0; i1 < gnssSettingsPla.Length; i1++)
                                        {
                                            XmlNode[] nodes = gnssSettingsPla[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "dy").ToArray();
                                            // Sessions without this child or without the attribute
                                            // are skipped rather than treated as errors.
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                // The first session whose parameter number matches
                                                // wins, because the break leaves the session loop.
                                                // If no session matches, no entry is added for unknownNum
                                                // at all.
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsPla[i1].Attributes["name"].InnerText;
                                                    // A matching session gives a Measure-type unknown
                                                    // whose text is the block template, a comma and the
                                                    // localized session label with the session name. The
                                                    // name is also passed as addInfo tagged "SL".
                                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        // The catch adds a Parameter-type entry that shows the raw
                                        // parameter number instead of a session name. Only one Add
                                        // can run per line, because a successful Add is followed
                                        // at once by break.
                                        unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break;

                                case "H":
                                    // Block H repeats the block G search, but it matches the dx
                                    // child of each session's transParam.
                                    paramNum = int.Parse(line.Substring(6).Trim());
                                    try
                                    {
                                        for (int i1 = 0; i1 < gnssSettingsPla.Length; i1++)
                                        {
                                            // The [0] index picks the first transParam child. If a
                                            // session has none, the exception is caught below.
                                            XmlNode[] nodes = gnssSettingsPla[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "dx").ToArray();
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsPla[i1].Attributes["name"].InnerText;
                                                    // The entry is built the same way as in block G,
                                                    // with the block letter choosing the template.
                                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        // This fallback works the same way as block G's, showing
                                        // the parameter number.
                                        unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break;

                                case "I":
                                    paramNum = int.Parse(line.Substring(6).Trim());
                                    try
                                    {
                                        for (int i1 = 0; i1 < gnssSettingsPla.Length; i1++)
                                        {
                                            XmlNode[] nodes = gnssSettingsPla[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "rot").ToArray();
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsPla[i1].Attributes["name"].InnerText;
                                                    // If no session has a matching rot number, no entry
                                                    // is added, just as in block G.
                                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break;

                                case "J":
                                    // Block J matches the scale child of transParam, within the
                                    // gnssSettingsPla sessions.
                                    paramNum = int.Parse(line.Substring(6).Trim());
                                    try
                                    {
                                        for (int i1 = 0; i1 < gnssSettingsPla.Length; i1++)
                                        {
                                            XmlNode[] nodes = gnssSettingsPla[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "scale").ToArray();
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsPla[i1].Attributes["name"].InnerText;
                                                    unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        // This fallback follows the same pattern as the three
                                        // blocks before it, with the same Parameter type.
                                        unknownsPla.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownPla" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break;
                            }
                        }
                    }

                    #endregion
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The reader is closed before its underlying stream. Errors during closing are
                    // ignored so they cannot hide the dictionaries already built.
                    try
                    {
                        if (sr != null) sr.Close();
                        if (fs != null) fs.Close();
                    }
                    catch
                    {
                    }
                }
            }

            // Resetting both variables makes the second finally block close only objects opened
            // for UNBH.txt. If opening that file throws, there is nothing left to close.
            fs = null;
            sr = null;
            if (File.Exists(unbh))
            {
                try
                {
                    fs = new FileStream(unbh, FileMode.Open, FileAccess.Read, FileShare.Read);
                    sr = new StreamReader(fs);

                    #region Lecture fichier UNBH.txt

                    // UNBH.txt has six blocks instead of sixteen. Parsing stops in the same way as
                    // for UNBL.txt, through the outer catch, on a missing line or a bad number.
                    for (int i=0; i<=5; i++)
                    {
                        string fileStart = sr.ReadLine().Substring(0, 1);

                        int count = int.Parse(sr.ReadLine().Trim());
                        for (int j = 0; j < count; j++)
                        {
                            string line = sr.ReadLine();
                            // descr is used only by blocks A and B. The remaining blocks build
                            // their text from templates and session names.
                            string descr = "";
                            int unknownNum = int.Parse(line.Substring(0, 6).Trim());
                            switch (fileStart)
                            {
                                case "A":
                                case "B":
                                    // In this file, blocks A and B have one unknown per line, with
                                    // the description starting at column 6.
                                    descr = line.Substring(6).Trim();
                                    // These entries are typed Parameter, while the UNBL.txt A and
                                    // B entries are typed Coordinate.
                                    unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture).Replace("{DESCR}", descr)));
                                    break;
                                     
                                case "C":
                                    // paramNum is declared in case C and reused by cases D to F,
                                    // since all cases of this switch also share one scope.
                                    int paramNum = int.Parse(line.Substring(6).Trim());
                                    try
                                    {
                                        // The search runs over gnssSettingsAlt with the same node
                                        // layout as the UNBL.txt blocks, matching the dh child
                                        // here.
                                        for (int i1 = 0; i1 < gnssSettingsAlt.Length; i1++)
                                        {
                                            XmlNode[] nodes = gnssSettingsAlt[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "dh").ToArray();
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsAlt[i1].Attributes["name"].InnerText;
                                                    // The template keys here use the "unknownAlt"
                                                    // prefix, and the entry goes into unknownsAlt.
                                                    unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        // This fallback shows the raw parameter number when the
                                        // session search throws.
                                        unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break;

                                case "D":
                                    // Block D matches the rx child of each altitude session's
                                    // transParam.
                                    paramNum = int.Parse(line.Substring(6).Trim());
                                    try
                                    {
                                        for (int i1 = 0; i1 < gnssSettingsAlt.Length; i1++)
                                        {
                                            XmlNode[] nodes = gnssSettingsAlt[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "rx").ToArray();
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsAlt[i1].Attributes["name"].InnerText;
                                                    // Because of the break, only the first session whose
                                                    // rx number matches is used.
                                                    unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break; 
                                    
                                case "E":
                                    // Block E matches the ry child.
                                    paramNum = int.Parse(line.Substring(6).Trim());
                                    try
                                    {
                                        for (int i1 = 0; i1 < gnssSettingsAlt.Length; i1++)
                                        {
                                            XmlNode[] nodes = gnssSettingsAlt[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "ry").ToArray();
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsAlt[i1].Attributes["name"].InnerText;
                                                    unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        // A session missing its transParam or its name attribute
                                        // routes here instead of ending the file.
                                        unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break; 
                                    
                                case "F":
                                    // Block F matches the scale child, using the altitude session
                                    // list rather than the planimetric one.
                                    paramNum = int.Parse(line.Substring(6).Trim());
                                    try
                                    {
                                        for (int i1 = 0; i1 < gnssSettingsAlt.Length; i1++)
                                        {
                                            XmlNode[] nodes = gnssSettingsAlt[i1].ChildNodes.Cast<XmlNode>().ToArray().Where(node => { return node.Name == "transParam"; }).ToArray()[0].ChildNodes.Cast<XmlNode>().ToArray().Where(subnode => subnode.Name == "scale").ToArray();
                                            if (nodes.Length > 0 && nodes[0].Attributes["number"] != null)
                                            {
                                                int numSetting = int.Parse(nodes[0].Attributes["number"].InnerText);
                                                if (paramNum == numSetting)
                                                {
                                                    string sessionName = gnssSettingsAlt[i1].Attributes["name"].InnerText;
                                                    // If no session matches, the unknown number gets no
                                                    // entry in unknownsAlt.
                                                    unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Measure, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("session", MainForm.LangCulture).Replace("{NAME}", sessionName), addInfo: new string[] { "SL", sessionName }));
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                        unknownsAlt.Add(unknownNum, new LtopUnknown(unknownNum, LtopUnknownType.Parameter, ErrorManager.GetString("unknownAlt" + fileStart, MainForm.LangCulture) + ", " + ErrorManager.GetString("number", MainForm.LangCulture).Replace("{NUM}", paramNum.ToString())));
                                    }
                                    break;
                            }
                        }
                    }

                    #endregion
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Closing works the same way as for UNBL.txt, with close errors ignored.
                    try
                    {
                        if (sr != null) sr.Close();
                        if (fs != null) fs.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
