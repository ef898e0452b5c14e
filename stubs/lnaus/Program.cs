// Stand-in for LNAUS.exe, the outside levelling-adjustment program (a Windows program that is not part of this
// repository). LnausTransformer starts it in the output folder as
//     lnaus.exe -f <option file> -e *<bin folder>*
// This is no copy of that program. It reads the option file and the input files the code writes (the measurement
// file as the file editor's PCNIV export writes it, the topology file .stf, the selection file .sel), adjusts the levelled
// height differences of the runs by least squares (weights from the a-priori error per station, MFAPRI) and writes
// the process log (.log), measurement protocol (.pro), fascicle (.fas) and result file (.res) in the fixed-column
// layouts that LnausTransformer and ParametersWindow parse. Level pole, instrument, sinking and interpolation
// corrections are not applied; the protocol says so.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace lnaus
{
    /// <summary>One set-up of a run: readings and sight distances in metres.</summary>
    class Station
    {
        /// <summary>
        /// Number is the station number of record 21; BackStaff and ForeStaff come from the leading
        /// digits of the first back and fore readings (see Reading), and the staff numbers of the
        /// second readings are discarded.
        /// </summary>
        internal int Number, BackStaff, ForeStaff;
        /// <summary>
        /// All six values are in metres: Reading returns metres, and the sight distances are read
        /// in tenths of a metre and divided by 10.
        /// </summary>
        internal double Back1, Back2, Fore1, Fore2, BackDist, ForeDist;
        /// <summary>
        /// The first height difference, from the first pair of readings. Example: Back1 1.2000 and
        /// Fore1 0.8000 give 0.4000 m; the height rises from the back to the fore staff.
        /// </summary>
        internal double Dh1 { get { return Back1 - Fore1; } }
        internal double Dh2 { get { return Back2 - Fore2; } }
        /// <summary>
        /// The station's height difference is the mean of the two readings pairs: Dh1 0.4000 and
        /// Dh2 0.4002 give 0.4001.
        /// </summary>
        internal double Dh { get { return (Dh1 + Dh2) / 2.0; } }
    }

    /// <summary>One levelling run from a start to an end point (records 11, 21..., 31 of the measurement file).</summary>
    class Run
    {
        /// <summary>
        /// Id is the run's 1-based place among the start records read, counted before incomplete
        /// runs are dropped. Section is the 1-based section index set in Adjust. Month and Day come
        /// from the MMDD start date, and Asphalt comes from the end record.
        /// </summary>
        internal int Id, Section, Month, Day, Year, Instrument, Asphalt;
        internal string From, To, Operator = "", EndTime = "";
        /// <summary>
        /// Residual is the adjusted height difference (To minus From) minus the observed Dh. It is
        /// set only for runs whose two points are connected to a fixed point.
        /// </summary>
        internal double Temperature, Residual;
        /// <summary>
        /// Forward is false when the run goes opposite to the first run of its section. Rejected is
        /// set by CheckSection and keeps the run out of the propagation and the adjustment.
        /// </summary>
        internal bool Forward = true, Rejected;
        /// <summary>
        /// One of "", "* T *" or "# F #", set by CheckSection.
        /// </summary>
        internal string ErrCode = "";
        internal List<Station> Stations = new List<Station>();
        /// <summary>
        /// The summed station means give the height of To minus the height of From, in metres.
        /// </summary>
        internal double Dh { get { return Stations.Sum(s => s.Dh); } }
        /// <summary>
        /// The sum of all back and fore sight distances, in metres; the protocol and the fascicle
        /// divide it by 1000 for km.
        /// </summary>
        internal double Length { get { return Stations.Sum(s => s.BackDist + s.ForeDist); } }
        /// <summary>The height difference in the direction of its section.</summary>
        internal double OrientedDh { get { return Forward ? Dh : -Dh; } }
    }

    class Point
    {
        /// <summary>
        /// Topology points get Id = Nbident + Number; points known only from the runs keep the
        /// run's point string as Id.
        /// </summary>
        internal string Id, Nbident = "", Number = "", Sign = "", Description = "";
        /// <summary>
        /// Height is the input height (0 for new points) and is overwritten with the adjusted
        /// height. Provisional is the approximate height the adjustment corrects.
        /// </summary>
        internal double Height, Provisional;
        /// <summary>
        /// Fixed means a nonzero topology height, or the start point chosen when there is none.
        /// Known means reached from a fixed point through accepted runs.
        /// </summary>
        internal bool Fixed, Known;
    }

    static class Program
    {
        /// <summary>
        /// Numbers are parsed and written with a decimal point whatever the machine's culture.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>The files are plain text without a byte order mark.</summary>
        static readonly Encoding Output = new UTF8Encoding(false);
        /// <summary>
        /// Keys are the first 20 characters of an option line, trimmed; the values are the rest,
        /// trimmed.
        /// </summary>
        static readonly Dictionary<string, string> Options = new Dictionary<string, string>();
        /// <summary>
        /// The folder of the option file; FileOption resolves every file option against it.
        /// </summary>
        static string _dir;
        /// <summary>
        /// Opened in Main before Adjust runs; Log writes through it, so it must not be called
        /// before that.
        /// </summary>
        static StreamWriter _log;

        static int Main(string[] args)
        {
            int f = Array.IndexOf(args, "-f");
            // "-f" as the last argument, with no file after it, also ends with exit code 2.
            if (f < 0 || f + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: lnaus -f <option file> [-e *<bin folder>*]");
                return 2;
            }
            string optFile = Path.GetFullPath(args[f + 1]);
            _dir = Path.GetDirectoryName(optFile);
            // Blank lines are skipped, and a key given twice keeps its last value. Example: "LOG"
            // padded to 20 columns and then "run.log" gives key LOG and value run.log.
            foreach (string line in File.ReadAllLines(optFile, Encoding.Default))
            {
                if (line.Trim().Length > 0)
                    Options[line.Substring(0, Math.Min(20, line.Length)).Trim()] = line.Length > 20 ? line.Substring(20).Trim() : "";
            }
            // The using block closes the log on both the error return and the normal end.
            using (_log = new StreamWriter(FileOption("LOG", "lnaus.log"), false, Output))
            {
                Log("LNAUS (STAND-IN): START, OPTIONENFILE " + optFile);
                try
                {
                    // Any exception from Adjust, including parse errors of the input files and a
                    // singular normal system, ends up here. It is logged and gives exit code 1
                    // without the final log line.
                    Adjust();
                }
                catch (Exception e)
                {
                    Log("FEHLER: " + e.Message);
                    return 1;
                }
                Log("ENDE DER VERARBEITUNG");
            }
            // Exit code 0 only after Adjust has written all three output files.
            return 0;
        }

        static void Log(string text)
        {
            _log.WriteLine(text);
            // Flushing each line keeps every message written before a failure in the file.
            _log.Flush();
        }

        static string FileOption(string key, string fallback)
        {
            string value;
            // A missing or empty value falls back to the default name. Path.Combine returns a
            // rooted value unchanged, so absolute paths bypass _dir.
            if (!Options.TryGetValue(key, out value) || value.Length == 0)
                value = fallback;
            return Path.Combine(_dir, value);
        }

        /// <summary>An option number: the value before the colon ("2:LN:Standard" gives 2).</summary>
        static int IntOption(string key, int fallback)
        {
            string value;
            int number;
            // A missing key, or text before the first colon that is not an integer, gives the
            // fallback.
            return Options.TryGetValue(key, out value) && int.TryParse(value.Split(':')[0], NumberStyles.Integer, Inv, out number) ? number : fallback;
        }

        static double DoubleOption(string key, double fallback)
        {
            string value;
            double number;
            // The invariant culture is tried first and then the current culture, so "0,0045" can
            // still parse on a machine whose decimal separator is a comma.
            if (Options.TryGetValue(key, out value) && (double.TryParse(value, NumberStyles.Float, Inv, out number) || double.TryParse(value, out number)))
                return number;
            return fallback;
        }

        /// <summary>The value right-aligned in the width, with as many of the decimals as fit.</summary>
        static string Fit(double value, int width, int decimals)
        {
            string text = value.ToString("F" + decimals, Inv);
            // Decimals are dropped until the text fits. Example: Fit(12345.678, 7, 3) tries
            // "12345.678" (9 characters), then "12345.68" (8), then "12345.7" (7, fits). If it is
            // still too wide at 0 decimals, the text is returned wider than the width.
            while (text.Length > width && decimals > 0)
                text = value.ToString("F" + --decimals, Inv);
            return text.PadLeft(width);
        }

        /// <summary>Appends the text at the column (the columns of a line are filled from left to right).</summary>
        static StringBuilder Put(this StringBuilder line, int column, string text)
        {
            // Columns count from 0, so Put(1, ...) leaves one leading space. If the line is
            // already past the column, the text is appended right away, so a field that is too
            // wide pushes every later field to the right.
            if (line.Length < column)
                line.Append(' ', column - line.Length);
            return line.Append(text);
        }

        static string Cut(string text, int width)
        {
            // Always exactly width characters: longer text is cut and shorter text is padded on
            // the right.
            return text.Length > width ? text.Substring(0, width) : text.PadRight(width);
        }

        #region Input

        /// <summary>
        /// Reads the measurement file: "LN" title, 1 (date, instrument, observer), 2 (temperature), 11 (start point),
        /// 21 (station), 31 (end point); the other records are not used.
        /// </summary>
        static List<Run> ReadMeasurements(string file, out string title)
        {
            List<Run> runs = new List<Run>();
            title = "";
            Run run = null;
            // The year, instrument, observer and temperature carry over to every following run
            // until the next record 1 or 2; the year defaults to the current year.
            int year = DateTime.Now.Year, instrument = 0;
            string observer = "";
            double temperature = 0;
            foreach (string line in File.ReadAllLines(file, Encoding.Default))
            {
                string[] tokens = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // The title record is checked before the split so that its text is never taken as
                // a record number; up to 36 characters from column 4 are kept.
                if (line.StartsWith("LN"))
                {
                    title = line.Length > 4 ? Cut(line.Substring(4), 36).Trim() : "";
                    continue;
                }
                if (tokens.Length == 0)
                    continue;
                switch (tokens[0])
                {
                    case "1":
                        // Record 1 must match this exact column layout: a 4-digit year, a
                        // 4-character instrument and a 2-character observer. When it does not
                        // match, the previous values stay.
                        Match m = Regex.Match(line, @"^ 1 \d+ .{4}  (\d{4})  (.{4})(.{2})");
                        if (m.Success)
                        {
                            year = int.Parse(m.Groups[1].Value, Inv);
                            // An instrument field that is not a number sets instrument to 0,
                            // because TryParse writes 0 on failure.
                            int.TryParse(m.Groups[2].Value.Trim(), out instrument);
                            observer = m.Groups[3].Value.Trim();
                        }
                        break;
                    case "2":
                        if (tokens.Length > 1)
                            double.TryParse(tokens[1], NumberStyles.Float, Inv, out temperature);
                        // The record holds tenths of a degree: 215 gives 21.5.
                        temperature /= 10.0;
                        break;
                    case "11":
                        // Token 2 is the start point and token 3 is the MMDD start date: 1204
                        // gives month 12 and day 4. A new record 11 before a record 31 leaves the
                        // previous run without an end point, so it is dropped at the end.
                        int startDate = int.Parse(tokens[3], Inv);
                        run = new Run { Id = runs.Count + 1, From = tokens[2], Month = startDate / 100, Day = startDate % 100, Year = year, Instrument = instrument, Operator = observer, Temperature = temperature };
                        runs.Add(run);
                        break;
                    case "21":
                        if (run == null)
                            throw new Exception("STATION OHNE STARTPUNKT: " + line.Trim());
                        Station station = new Station { Number = int.Parse(tokens[1], Inv) };
                        // Token layout: 1 station number, 2 and 3 first back reading, 4 and 5
                        // first fore reading, 6 second fore rest, 7 second back rest, 8 and 9 back
                        // and fore distance. The second readings reuse the staff and decimetres of
                        // tokens 2 and 4.
                        station.Back1 = Reading(tokens[2], tokens[3], out station.BackStaff);
                        station.Fore1 = Reading(tokens[4], tokens[5], out station.ForeStaff);
                        int staff;
                        station.Fore2 = Reading(tokens[4], tokens[6], out staff);
                        station.Back2 = Reading(tokens[2], tokens[7], out staff);
                        // Distances are written in tenths of a metre: 254 gives 25.4 m.
                        station.BackDist = double.Parse(tokens[8], Inv) / 10.0;
                        station.ForeDist = double.Parse(tokens[9], Inv) / 10.0;
                        run.Stations.Add(station);
                        break;
                    case "31":
                        if (run == null)
                            throw new Exception("ENDPUNKT OHNE STARTPUNKT: " + line.Trim());
                        run.To = tokens[2];
                        // The end time is given as HHMM without leading zeros: "930" becomes
                        // "0930" and then "09:30".
                        run.EndTime = tokens[1].PadLeft(4, '0').Insert(2, ":");
                        // Only the last two characters of token 4 count: "12345" gives 45.
                        run.Asphalt = int.Parse(tokens[4].Substring(Math.Max(0, tokens[4].Length - 2)), Inv);
                        // Clearing the run makes any station or end record before the next start
                        // record throw.
                        run = null;
                        break;
                }
            }
            // Incomplete runs are dropped without renumbering, so the run Ids can have gaps.
            return runs.Where(r => r.To != null && r.Stations.Count > 0).ToList();
        }

        /// <summary>
        /// A reading written as staff number and whole decimetres ("112": staff 1, 12 dm; "-105": inverse staff 1) and
        /// the rest in 1/10000 dm.
        /// </summary>
        static double Reading(string staffAndDecimetres, string rest, out int staff)
        {
            bool inverse = staffAndDecimetres.StartsWith("-");
            string digits = staffAndDecimetres.TrimStart('-');
            int.TryParse(digits.Substring(0, Math.Max(0, digits.Length - 2)), out staff);
            // Example: Reading("112", "3456") gives staff 1 and 12 dm, so (12 + 0.3456) / 10 =
            // 1.23456 m. The sign of the rest is ignored; only a leading "-" on the first token
            // negates the value. A two-digit first token gives staff 0.
            double value = (int.Parse(digits.Substring(digits.Length - 2), Inv) + Math.Abs(int.Parse(rest, Inv)) / 10000.0) / 10.0;
            return inverse ? -value : value;
        }

        /// <summary>The topology file: ident (0-2), number (4-7), sign (9-11), description (13-16), height (18-27; 0 = new point).</summary>
        static List<Point> ReadTopology(string file)
        {
            List<Point> points = new List<Point>();
            // A missing topology file gives no points, so every point comes from the runs and
            // Adjust fixes the first start point.
            if (!File.Exists(file))
                return points;
            foreach (string raw in File.ReadAllLines(file, Encoding.Default))
            {
                if (raw.StartsWith(".* STF") || raw.StartsWith("#") || raw.StartsWith("$$HH") || raw.Trim().Length == 0)
                    continue;
                // Padding to 46 characters keeps the Substring calls below from failing on short
                // lines.
                string line = raw.PadRight(46);
                Point point = new Point { Nbident = line.Substring(0, 3).Trim(), Number = line.Substring(4, 4).Trim(), Sign = line.Substring(9, 3).Trim(), Description = line.Substring(13, 4).Trim() };
                point.Id = point.Nbident + point.Number;
                // The height field must hold a number (0 for a new point); a blank or invalid
                // field throws and ends the run with exit code 1.
                point.Height = double.Parse(line.Substring(18, 10), NumberStyles.Float, Inv);
                // A real height of exactly 0.0 is therefore treated as a new point.
                point.Fixed = point.Height != 0.0;
                points.Add(point);
            }
            return points;
        }

        #endregion

        static void Adjust()
        {
            string title;
            // A missing measurement file throws from ReadAllLines and ends with exit code 1.
            List<Run> runs = ReadMeasurements(FileOption("INFILE", "lnaus.inp"), out title);
            List<Point> points = ReadTopology(FileOption("STF", "lnaus.stf"));
            Log("MESSFILE: " + runs.Count + " MESSUNGEN, " + runs.Sum(r => r.Stations.Count) + " STATIONEN");
            Log("STEUERFILE: " + points.Count + " PUNKTE, " + points.Count(p => p.Fixed) + " FESTPUNKTE");
            if (runs.Count == 0)
                throw new Exception("KEINE MESSUNGEN");
            foreach (Run run in runs)
            {
                foreach (string id in new[] { run.From, run.To })
                {
                    if (!points.Any(p => p.Id == id))
                        points.Add(new Point { Id = id, Nbident = Cut(id.Length > 4 ? id.Substring(0, id.Length - 4) : "", 3).Trim(), Number = id.Length > 4 ? id.Substring(id.Length - 4) : id });
                }
            }
            if (!points.Any(p => p.Fixed))
            {
                // With no fixed point the first start point is held at its height, which is 0
                // because it is not fixed, so all heights are relative to it.
                Point first = points.First(p => p.Id == runs[0].From);
                first.Fixed = true;
                Log("KEIN FESTPUNKT: " + first.Id + " WIRD FESTGEHALTEN");
            }

            // The a-priori error per station (MFAPRI, cm) gives the weights; sections are the runs between the same two points.
            double sigma = DoubleOption("MFAPRI", 0.0045) / 100.0;
            if (sigma <= 0)
                sigma = 0.0045 / 100.0;
            List<List<Run>> sections = new List<List<Run>>();
            foreach (Run run in runs)
            {
                // A section holds every run between the same two points in either direction;
                // section numbers follow the order in which sections first appear.
                List<Run> section = sections.FirstOrDefault(s => (s[0].From == run.From && s[0].To == run.To) || (s[0].From == run.To && s[0].To == run.From));
                if (section == null)
                    sections.Add(section = new List<Run>());
                section.Add(run);
                run.Section = sections.IndexOf(section) + 1;
                // The first run of each section is always forward; a run is forward when it starts
                // where that first run starts.
                run.Forward = section[0].From == run.From;
            }
            HashSet<int> accepted = new HashSet<int>();
            string selFile = FileOption("ISEL", "lnaus.sel");
            // The selection file is read only when the number before IOPSEL's first colon is above
            // 0. It holds one run Id per line; lines that are not integers are skipped.
            if (IntOption("IOPSEL", 0) > 0 && File.Exists(selFile))
            {
                foreach (string line in File.ReadAllLines(selFile))
                {
                    int id;
                    if (int.TryParse(line.Trim(), out id))
                        accepted.Add(id);
                }
            }
            // The checks run before the propagation, so rejected runs give no provisional heights
            // and stay out of the normal equations.
            foreach (List<Run> section in sections)
                CheckSection(section, sigma, accepted);

            // Provisional heights along the accepted runs, from the fixed points on.
            foreach (Point point in points)
            {
                point.Known = point.Fixed;
                point.Provisional = point.Height;
            }
            List<Run> used = runs.Where(r => !r.Rejected).ToList();
            // Passes repeat until one pass changes nothing; each pass gives a height to points one
            // run away from a known point. Example: fixed A at 100.000 and run A to B with Dh 1.5
            // give B a provisional height of 101.500. The run order decides which path sets a
            // point first, and the adjustment corrects the rest.
            for (bool changed = true; changed;)
            {
                changed = false;
                foreach (Run run in used)
                {
                    Point from = points.First(p => p.Id == run.From), to = points.First(p => p.Id == run.To);
                    if (from.Known && !to.Known)
                        to.Provisional = from.Provisional + run.Dh;
                    else if (to.Known && !from.Known)
                        from.Provisional = to.Provisional - run.Dh;
                    else
                        continue;
                    from.Known = to.Known = changed = true;
                }
            }
            // These points keep their input height, are no unknowns and are left out of the result
            // file.
            foreach (Point point in points.Where(p => !p.Known))
                Log("PUNKT OHNE VERBINDUNG ZU EINEM FESTPUNKT: " + point.Id);
            // Propagation makes both ends of a run known together, so this drops only the runs of
            // groups that have no fixed point.
            used = used.Where(r => points.First(p => p.Id == r.From).Known && points.First(p => p.Id == r.To).Known).ToList();

            // Least squares: unknowns are the heights of the new points, each run is an observation of their difference.
            List<Point> unknowns = points.Where(p => p.Known && !p.Fixed).ToList();
            int u = unknowns.Count;
            double[,] normal = new double[u, u];
            double[] rhs = new double[u];
            foreach (Run run in used)
            {
                Point from = points.First(p => p.Id == run.From), to = points.First(p => p.Id == run.To);
                // The variance of a run grows with its number of stations. Example: 4 stations
                // with sigma 0.000045 m give a variance of 8.1e-9 m² and a weight of about 1.2e8.
                double weight = 1.0 / (run.Stations.Count * sigma * sigma);
                // The unknowns are corrections to the provisional heights, so each run observes
                // the correction at To minus the correction at From, equal to this misclosure.
                double misclosure = run.Dh - (to.Provisional - from.Provisional);
                // Index -1 marks a fixed point, whose terms drop out. A run between two fixed
                // points adds nothing to the matrix but still counts in used.Count. Example: a
                // single run from fixed A to B gives normal[B,B] = w and rhs[B] = w·misclosure, so
                // B's correction equals the misclosure.
                int[] index = { unknowns.IndexOf(from), unknowns.IndexOf(to) };
                double[] coefficient = { -1.0, 1.0 };
                for (int i = 0; i < 2; i++)
                {
                    if (index[i] < 0)
                        continue;
                    rhs[index[i]] += weight * coefficient[i] * misclosure;
                    for (int j = 0; j < 2; j++)
                    {
                        if (index[j] >= 0)
                            normal[index[i], index[j]] += weight * coefficient[i] * coefficient[j];
                    }
                }
            }
            // Solve changes normal and rhs in place. With no unknowns it returns an empty array,
            // and no heights are changed.
            double[] x = Solve(normal, rhs);
            foreach (Point point in points)
                point.Height = point.Fixed || !point.Known ? point.Height : point.Provisional + x[unknowns.IndexOf(point)];
            double pvv = 0;
            // Residuals are computed for rejected runs too so they can be reported, but only runs
            // in used add to pvv.
            foreach (Run run in runs.Where(r => points.First(p => p.Id == r.From).Known && points.First(p => p.Id == r.To).Known))
            {
                run.Residual = points.First(p => p.Id == run.To).Height - points.First(p => p.Id == run.From).Height - run.Dh;
                if (used.Contains(run))
                    pvv += run.Residual * run.Residual / (run.Stations.Count * sigma * sigma);
            }
            int redundancy = used.Count - u;
            // The redundancy is the number of observations minus the unknowns. s0 is the ratio of
            // the a-posteriori to the a-priori error, and 0 when there is no redundancy.
            double s0 = redundancy > 0 ? Math.Sqrt(pvv / redundancy) : 0.0;
            Log("AUSGLEICHUNG: " + u + " UNBEKANNTE, " + used.Count + " BEOBACHTUNGEN, " + runs.Count(r => r.Rejected) + " VERWORFEN, MF A POSTERIORI " + s0.ToString("F3", Inv));

            // An IRUND outside 0 to 5 falls back to 3 decimals for the heights.
            int decimals = IntOption("IRUND", 3);
            if (decimals < 0 || decimals > 5)
                decimals = 3;
            Stats stats = new Stats { Sigma = sigma, Pvv = pvv, S0 = s0, Redundancy = redundancy, Unknowns = u, Decimals = decimals };
            // Each file is logged only after it has been written, so the log shows how far the
            // output got before a failure.
            WriteProtocol(FileOption("MPROT", "lnaus.pro"), title, runs, sigma);
            Log("PROTOKOLLFILE GESCHRIEBEN");
            WriteFascicle(FileOption("FASZ", "lnaus.fas"), title, sections, points, stats);
            Log("FASZIKELFILE GESCHRIEBEN");
            WriteResults(FileOption("RESF", "lnaus.res"), title, points, decimals);
            Log("RESULTATFILE GESCHRIEBEN");
        }

        /// <summary>
        /// Marks the runs of a section: with three runs or more, the one farthest from the mean of the others is rejected
        /// ("A") when it lies outside 3 sigma, unless the selection file accepts it; forward and back runs that differ by
        /// more than 3 sigma get "* T *", by more than 6 sigma "# F #".
        /// </summary>
        static void CheckSection(List<Run> section, double sigma, HashSet<int> accepted)
        {
            if (section.Count >= 3)
            {
                Run worst = null;
                // The start value makes only a ratio above 3 a candidate; at most one run per
                // section is rejected, the one with the largest ratio.
                double worstRatio = 3.0;
                foreach (Run run in section)
                {
                    List<Run> others = section.Where(r => r != run).ToList();
                    // Both sides are taken in the section's direction, so back runs are compared
                    // with their sign reversed.
                    double deviation = Math.Abs(run.OrientedDh - others.Average(r => r.OrientedDh));
                    // The denominator is the standard deviation of a run minus the mean of the
                    // others. Example: three runs of 4 stations each give sigma·sqrt(4 + 4/2) =
                    // sigma·sqrt(6).
                    double ratio = deviation / (sigma * Math.Sqrt(run.Stations.Count + others.Average(r => (double)r.Stations.Count) / others.Count));
                    if (ratio > worstRatio && !accepted.Contains(run.Id))
                    {
                        worst = run;
                        worstRatio = ratio;
                    }
                }
                if (worst != null)
                    worst.Rejected = true;
            }
            List<Run> forward = section.Where(r => r.Forward && !r.Rejected).ToList(), back = section.Where(r => !r.Forward && !r.Rejected).ToList();
            // Sections run in only one direction, or whose runs of one direction are all rejected,
            // keep the code "".
            if (forward.Count == 0 || back.Count == 0)
                return;
            // Forward and back height differences have opposite signs, so their sum is the
            // misclosure: 1.2345 plus -1.2340 gives 0.0005 m.
            double difference = Math.Abs(forward.Average(r => r.Dh) + back.Average(r => r.Dh));
            double tolerance = 3.0 * sigma * Math.Sqrt(forward.Average(r => (double)r.Stations.Count) + back.Average(r => (double)r.Stations.Count));
            // The "# F #" limit is twice the 3-sigma tolerance, that is 6 sigma.
            string code = difference > 2.0 * tolerance ? "# F #" : difference > tolerance ? "* T *" : "";
            // Rejected runs keep the code "".
            foreach (Run run in forward.Concat(back))
                run.ErrCode = code;
        }

        /// <summary>Gauss elimination with row pivoting; a singular system leaves the unknowns at 0.</summary>
        static double[] Solve(double[,] a, double[] b)
        {
            int n = b.Length;
            double[] x = new double[n];
            // Partial pivoting picks the row at or below the diagonal with the largest absolute
            // value in column c. A pivot under 1e-12 throws, so a singular system ends the program
            // with exit code 1.
            for (int c = 0; c < n; c++)
            {
                int pivot = c;
                for (int r = c + 1; r < n; r++)
                {
                    if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c]))
                        pivot = r;
                }
                if (Math.Abs(a[pivot, c]) < 1e-12)
                    throw new Exception("NORMALGLEICHUNGEN SINGULAER");
                // Whole rows of the matrix and the matching entries of b are swapped together, so
                // the equations stay the same.
                for (int k = 0; k < n; k++)
                {
                    double t = a[c, k];
                    a[c, k] = a[pivot, k];
                    a[pivot, k] = t;
                }
                double tb = b[c];
                b[c] = b[pivot];
                b[pivot] = tb;
                for (int r = c + 1; r < n; r++)
                {
                    double factor = a[r, c] / a[c, c];
                    // k starts at c because the columns to the left are already zero below the
                    // diagonal.
                    for (int k = c; k < n; k++)
                        a[r, k] -= factor * a[c, k];
                    b[r] -= factor * b[c];
                }
            }
            // Back substitution runs from the last row up, using the x values already found.
            for (int r = n - 1; r >= 0; r--)
            {
                double sum = b[r];
                for (int k = r + 1; k < n; k++)
                    sum -= a[r, k] * x[k];
                x[r] = sum / a[r, r];
            }
            return x;
        }

        class Stats
        {
            internal double Sigma, Pvv, S0;
            internal int Redundancy, Unknowns, Decimals;
        }

        #region Output

        /// <summary>The measurement protocol: one page per run, its stations (back "R" and fore "V" rows) and the run's sums.</summary>
        static void WriteProtocol(string file, string title, List<Run> runs, double sigma)
        {
            using (StreamWriter sw = new StreamWriter(file, false, Output))
            {
                sw.WriteLine(" LNAUS (STAND-IN)   LINIENAUSWERTUNG: " + title);
                sw.WriteLine();
                // LATK and OPTZ only add a note; no staff or instrument correction is made.
                if (IntOption("LATK", 0) > 0)
                    sw.WriteLine(" VERWENDETE MIREN-EICHWERTE: KEINE KORREKTUR ANGEBRACHT");
                if (IntOption("OPTZ", 0) > 0)
                    sw.WriteLine(" VERWENDETE INSTRUMENTEN-EICHWERTE: KEINE KORREKTUR ANGEBRACHT");
                // The km of a run's start is the total length of the runs before it, in file
                // order.
                double chainage = 0.0;
                foreach (Run run in runs)
                {
                    sw.WriteLine(new StringBuilder().Put(1, "LNAUS").Put(47, Cut("LINIE " + title, 48)).Put(95, "MESSPROTOKOLLSEITE" + run.Id.ToString().PadLeft(8)));
                    sw.WriteLine(" LN  " + run.Section + "  STRECKE: " + run.Section + "  VON: " + run.From + "  NACH: " + run.To);
                    sw.WriteLine(new StringBuilder().Put(1, "DATUM: " + run.Day.ToString("00") + "." + run.Month.ToString("00") + "." + run.Year + "  INSTR: " + run.Instrument + "  H-RICHTUNG: " + (run.Forward ? "HIN" : "RUECK"))
                        .Put(57, "MESSTYP: L").Put(70, "LATTEN NR: " + run.Stations[0].BackStaff + " " + run.Stations[0].ForeStaff));
                    sw.WriteLine(" F.P.(START): " + run.From + " KM: " + chainage.ToString("F3", Inv) + "  BEOB: " + (run.Operator.Length > 0 ? run.Operator : "-") + "  LATTEN, -NR: " + run.Stations[0].BackStaff + ", -TEMP[o]: " + run.Temperature.ToString("F1", Inv) + "; WETTER: -");
                    sw.WriteLine(" |STAT|TYP|LATTE|ABL.1 [CM]|KORR|ABL.2 [CM]|KORR|DH [CM]|DH MITTEL|DIFF [MM/100]|KORR L/G|DIST [M]|D-DIFF [M]|CODE");
                    // The station tolerance is in cm: 3·sigma·sqrt(2)·100. With sigma 0.000045 m
                    // this is about 0.0191 cm, compared with Dh1 minus Dh2 in cm.
                    double tolerance = 3.0 * sigma * Math.Sqrt(2.0) * 100.0;
                    foreach (Station s in run.Stations)
                    {
                        string code = Math.Abs(s.Dh1 - s.Dh2) * 100.0 > tolerance ? "* T *" : "";
                        // In the "R" row the readings are multiplied by 100 for cm, and the
                        // difference column by 100000 for hundredths of a mm; the correction
                        // columns are always 0.
                        sw.WriteLine(new StringBuilder().Put(3, (s.Number % 100).ToString().PadLeft(2)).Put(11, "R").Put(17, (s.BackStaff % 100).ToString().PadLeft(2))
                            .Put(22, Fit(s.Back1 * 100.0, 7, 3)).Put(30, "  0").Put(34, Fit(s.Back2 * 100.0, 7, 3)).Put(42, "  0").Put(46, Fit(s.Dh1 * 100.0, 8, 3))
                            .Put(55, Fit(s.Dh * 100.0, 10, 4)).Put(66, Fit((s.Dh1 - s.Dh2) * 100000.0, 9, 0)).Put(76, Fit(0.0, 8, 0)).Put(85, Fit(s.BackDist, 9, 2))
                            .Put(95, Fit(s.BackDist - s.ForeDist, 8, 2)).Put(104, code));
                        sw.WriteLine(new StringBuilder().Put(3, (s.Number % 100).ToString().PadLeft(2)).Put(11, "V").Put(17, (s.ForeStaff % 100).ToString().PadLeft(2))
                            .Put(22, Fit(s.Fore1 * 100.0, 7, 3)).Put(30, "  0").Put(34, Fit(s.Fore2 * 100.0, 7, 3)).Put(42, "  0").Put(46, Fit(s.Dh2 * 100.0, 8, 3))
                            .Put(76, Fit(0.0, 8, 0)).Put(85, Fit(s.ForeDist, 9, 2)));
                    }
                    // The end km includes this run's length in km.
                    chainage += run.Length / 1000.0;
                    sw.WriteLine(" F.P.(ENDE):  " + run.To + " KM: " + chainage.ToString("F3", Inv) + "  ZEIT: " + run.EndTime + ", -TEMP[o]: " + run.Temperature.ToString("F1", Inv) + "; UP(A,B): " + run.Stations.Count + "," + run.Asphalt);
                    // The run tolerance grows with the square root of twice the number of
                    // stations.
                    double sum1 = run.Stations.Sum(s => s.Dh1) * 100.0, sum2 = run.Stations.Sum(s => s.Dh2) * 100.0, runTolerance = 3.0 * sigma * Math.Sqrt(2.0 * run.Stations.Count) * 100.0;
                    sw.WriteLine(new StringBuilder().Put(3, (run.Stations.Count % 100).ToString().PadLeft(2)).Put(9, Fit(sum1, 9, 3)).Put(20, Fit(sum2, 9, 3)).Put(31, Fit(0.0, 8, 3))
                        .Put(40, Fit(run.Dh * 100.0, 9, 4)).Put(51, Fit(sum1 - sum2, 9, 4)).Put(61, Fit(runTolerance, 9, 4)).Put(71, Fit(run.Length, 9, 1))
                        .Put(81, Fit(run.Stations.Sum(s => s.BackDist - s.ForeDist), 9, 1)).Put(104, Math.Abs(sum1 - sum2) > runTolerance ? "* T *" : ""));
                    sw.WriteLine(" " + new string('-', 110));
                }
                sw.WriteLine(new StringBuilder().Put(1, "LNAUS").Put(47, Cut("ZUSAMMENSTELLUNG DER MESSUNGEN", 48)).Put(95, "MESSPROTOKOLLSEITE" + (runs.Count + 1).ToString().PadLeft(8)));
                foreach (Run run in runs)
                    sw.WriteLine(" |" + run.Id.ToString().PadLeft(4) + "  " + Cut(run.From, 8) + "  " + Cut(run.To, 8) + Fit(run.Length / 1000.0, 8, 3) + Fit(run.Dh, 12, 5));
                sw.WriteLine(" ENDE DER PROTOKOLL-VERARBEITUNG");
            }
        }

        /// <summary>
        /// The fascicle: per section a title line (name, km), its start point, its runs (forward height difference in H,
        /// back in R) and its end point with the mean observation, the correction and the adjusted height; then the
        /// statistics, the error analysis of the forward and back runs and the sections outside the tolerance.
        /// </summary>
        static void WriteFascicle(string file, string title, List<List<Run>> sections, List<Point> points, Stats stats)
        {
            using (StreamWriter sw = new StreamWriter(file, false, Output))
            {
                sw.WriteLine(" LNAUS (STAND-IN)   LINIENAUSWERTUNG: " + title);
                sw.WriteLine("#  PUNKT / MESSUNG: TAG.MONAT BEOB INSTR KM STAT  DH HIN  DH RUECK  ABSCHNITT V SINKR AUSR DIST  SEITE  KM-SUMME  DH MITTEL  KORR  HOEHE  MESS-NR");
                double chainage = 0.0;
                // The start point of a section is printed only when the section does not start
                // where the previous one ended, so a chain of sections shows each shared point
                // once.
                string previousEnd = null;
                List<Run> all = sections.SelectMany(s => s).ToList();
                foreach (List<Run> section in sections)
                {
                    Run first = section[0];
                    List<Run> used = section.Where(r => !r.Rejected).ToList();
                    // The section length is the mean of its runs' lengths, in km.
                    double length = section.Average(r => r.Length) / 1000.0;
                    // The mean of the accepted runs in the section's direction, or 0 when all of
                    // them are rejected.
                    double mean = used.Count > 0 ? used.Average(r => r.OrientedDh) : 0.0;
                    Point from = points.First(p => p.Id == first.From), to = points.First(p => p.Id == first.To);
                    sw.WriteLine(" " + Cut(first.Section + ": " + first.From + " - " + first.To, 23) + Fit(length, 4, 2));
                    if (previousEnd != first.From)
                        sw.WriteLine(PointLine(from, chainage, null, null, stats.Decimals, "", ""));
                    foreach (Run run in section)
                    {
                        string dh = Fit(run.Dh, 9, 5);
                        // Each run's own Dh goes in the H column when forward and the R column
                        // when back. The residual is shown in hundredths of a mm, held to -99..999
                        // so it fits 3 characters; column 68 is the mean sight length, Length /
                        // (2·stations).
                        sw.WriteLine(new StringBuilder().Put(10, run.Day.ToString().PadLeft(3)).Put(13, run.Month.ToString("00")).Put(16, Cut(run.Operator, 3)).Put(20, (run.Instrument % 100).ToString().PadLeft(2))
                            .Put(24, Fit(run.Length / 1000.0, 4, 2)).Put(29, Math.Min(run.Stations.Count, 99).ToString().PadLeft(2)).Put(32, run.Forward ? dh : new string(' ', 9)).Put(41, run.Forward ? new string(' ', 9) : dh)
                            .Put(52, (run.Section % 100).ToString().PadLeft(2)).Put(55, Math.Max(-99, Math.Min(999, (int)Math.Round(run.Residual * 100000.0))).ToString().PadLeft(3))
                            .Put(59, "    ").Put(64, run.Rejected ? " A" : "  ").Put(68, ((int)Math.Round(run.Length / Math.Max(1, 2 * run.Stations.Count))).ToString().PadLeft(4))
                            .Put(107, (run.Id % 1000).ToString().PadLeft(3)).Put(120, (run.Id % 1000).ToString().PadLeft(4)).Put(125, Cut(run.ErrCode, 6)));
                    }
                    chainage += length;
                    bool forward = used.Any(r => r.Forward), back = used.Any(r => !r.Forward);
                    // The correction in mm is the adjusted height difference minus the mean
                    // observation. Example: heights 100.0000 and 101.5003 with a mean of 1.5000
                    // give 0.3.
                    double correction = (to.Height - from.Height - mean) * 1000.0;
                    // "+" marks a section measured only forward and "-" one measured only back.
                    sw.WriteLine(PointLine(to, chainage, mean, correction, stats.Decimals, forward && !back ? "+" : "", back && !forward ? "-" : ""));
                    previousEnd = first.To;
                }

                // Statistics: sums of the height differences in the direction of their sections, set-ups, mean errors, counts.
                List<Run> accepted = all.Where(r => !r.Rejected).ToList();
                List<Run> asphalt = accepted.Where(r => r.Asphalt > 0).ToList(), solid = accepted.Where(r => r.Asphalt == 0).ToList();
                sw.WriteLine(" STATISTIK (LINIE UND ZWEIGE):");
                // The uncorrected and corrected sums are the same, because no corrections are
                // applied.
                sw.WriteLine(SumLine("SUMME DH UNKORRIGIERT [M]", accepted));
                sw.WriteLine(SumLine("SUMME DH KORRIGIERT [M]", accepted));
                sw.WriteLine(SumLine("SUMME DH KORRIGIERT MIT ASPHALT-UP [M]", asphalt));
                sw.WriteLine(SumLine("SUMME DH KORRIGIERT OHNE ASPHALT-UP [M]", solid));
                sw.WriteLine(new StringBuilder().Put(1, "ANZAHL UMSTELLPUNKTE (UP, ASPHALT-UP)").Put(57, Fit(accepted.Sum(r => r.Stations.Count), 6, 0)).Put(64, Fit(accepted.Sum(r => r.Asphalt), 6, 0)));
                double sigmaMm = stats.Sigma * 1000.0;
                sw.WriteLine(new StringBuilder().Put(1, "MF A PRIORI PRO UP [MM] (UP, ASPH.)").Put(55, Fit(sigmaMm, 6, 3)).Put(61, Fit(sigmaMm, 6, 3)));
                sw.WriteLine(new StringBuilder().Put(1, "MF A POSTERIORI PRO UP [MM]").Put(55, Fit(sigmaMm * stats.S0, 6, 3)));
                sw.WriteLine(new StringBuilder().Put(1, "BEOBACHTUNGEN:").Put(25, Fit(accepted.Count, 7, 0)).Put(33, "VERWORFEN:").Put(61, Fit(all.Count - accepted.Count, 6, 0))
                    .Put(68, "AUSREISSER [%]:").Put(87, Fit(100.0 * (all.Count - accepted.Count) / all.Count, 5, 1)));
                sw.WriteLine(new StringBuilder().Put(1, "UNBEKANNTE HOEHEN:").Put(25, Fit(stats.Unknowns, 7, 0)));
                sw.WriteLine(new StringBuilder().Put(1, "UEBERBESTIMMUNG:").Put(25, Fit(stats.Redundancy, 7, 0)));
                sw.WriteLine(new StringBuilder().Put(1, "SUMME PVV:").Put(23, Fit(stats.Pvv, 9, 3)));
                sw.WriteLine(new StringBuilder().Put(1, "MF A POSTERIORI:").Put(23, Fit(stats.S0, 9, 3)));

                // Error analysis of the sections run forward and back: d = H + R, m(1 km) = sqrt([dd/R] / 4n).
                List<List<Run>> doubleRun = sections.Where(s => s.Any(r => r.Forward && !r.Rejected) && s.Any(r => !r.Forward && !r.Rejected)).ToList();
                double sumH = 0, sumR = 0, sumM = 0, sumD = 0, sumL = 0, sumQ = 0;
                foreach (List<Run> section in doubleRun)
                {
                    double h = section.Where(r => r.Forward && !r.Rejected).Average(r => r.Dh), back = section.Where(r => !r.Forward && !r.Rejected).Average(r => r.Dh);
                    // d is the misclosure in mm and length is in km. Example: 1.2345 and -1.2340
                    // give d = 0.5.
                    double d = (h + back) * 1000.0, length = section.Average(r => r.Length) / 1000.0;
                    sumH += h;
                    sumR += back;
                    // The mean in the forward direction: (1.2345 - (-1.2340)) / 2 = 1.23425.
                    sumM += (h - back) / 2.0;
                    sumD += d;
                    sumL += length;
                    // Sections of zero length add nothing to the sum, which avoids dividing by
                    // zero.
                    sumQ += length > 0 ? d * d / length : 0.0;
                }
                sw.WriteLine(" FEHLERANALYSE AUS HIN- UND RUECKMESSUNG");
                string[] labels = { "ANZAHL ABSCHNITTE HIN UND RUECK", "SUMME DH HIN [M]", "SUMME DH RUECK [M]", "SUMME DH MITTEL [M]", "SUMME DIFFERENZEN [MM]", "SUMME DISTANZEN [KM]", "SUMME DD/R [MM2/KM]", "MF A POSTERIORI 1 KM [MM]" };
                // The 1 km error is sqrt(sum of dd/R / 4n). Example: one section with d = 0.5 mm
                // over 1 km gives sqrt(0.25 / 4) = 0.25 mm.
                double[] values = { doubleRun.Count, sumH, sumR, sumM, sumD, sumL, sumQ, doubleRun.Count > 0 ? Math.Sqrt(sumQ / (4.0 * doubleRun.Count)) : 0.0 };
                for (int i = 0; i < labels.Length; i++)
                    sw.WriteLine(new StringBuilder().Put(1, labels[i]).Put(44, Fit(values[i], 13, i == 0 ? 0 : 5)));

                sw.WriteLine(" FEHLERHAFTE ABSCHNITTE (AUSSERHALB TOLERANZ)");
                sw.WriteLine("#  NR    VON          NACH         KM    BEOB  RICHTUNG");
                // Codes are set only when both directions have accepted runs, so both averages
                // below always exist.
                foreach (List<Run> section in sections.Where(s => s.Any(r => r.ErrCode.Length > 0)))
                {
                    Run first = section[0];
                    double d = section.Where(r => r.Forward && !r.Rejected).Average(r => r.Dh) + section.Where(r => !r.Forward && !r.Rejected).Average(r => r.Dh);
                    sw.WriteLine(new StringBuilder().Put(4, first.Section.ToString().PadLeft(3)).Put(11, Cut(first.From, 8)).Put(24, Cut(first.To, 8))
                        .Put(37, Fit(section.Average(r => r.Length) / 1000.0, 4, 2)).Put(43, Cut(first.Operator, 3)).Put(49, d > 0 ? "+" : "-"));
                }
                sw.WriteLine(" ENDE DER FASZIKEL-BERECHNUNG");
            }
        }

        /// <summary>A point line: name (1-8), km (72-77), mean observation (79-88), correction mm (91-95), height (97-105), fixed "*", codes (112, 116).</summary>
        static string PointLine(Point point, double chainage, double? observation, double? correction, int decimals, string code1, string code2)
        {
            // The height is rounded to the chosen decimals before Fit formats it; observation and
            // correction stay blank on a section's start line.
            return new StringBuilder().Put(1, Cut(point.Id, 8)).Put(72, Fit(chainage, 6, 3)).Put(79, observation.HasValue ? Fit(observation.Value, 10, 5) : new string(' ', 10))
                .Put(91, correction.HasValue ? Fit(correction.Value, 5, 1) : new string(' ', 5)).Put(97, Fit(Math.Round(point.Height, decimals), 9, decimals))
                .Put(106, point.Fixed ? "  *  " : "     ").Put(112, code1.PadRight(2)).Put(116, code2.PadRight(2)).ToString();
        }

        static string SumLine(string label, List<Run> runs)
        {
            // The count of runs and the sum of their height differences in the section direction.
            return new StringBuilder().Put(1, label).Put(58, Fit(runs.Count, 4, 0)).Put(69, Fit(runs.Sum(r => r.OrientedDh), 10, 5)).ToString();
        }

        /// <summary>The result file in the topology layout: the height before (18-27) and after the adjustment (51-60).</summary>
        static void WriteResults(string file, string title, List<Point> points, int decimals)
        {
            using (StreamWriter sw = new StreamWriter(file, false, Output))
            {
                // Both header lines start with prefixes ReadTopology skips, and columns 0 to 27
                // keep the topology layout.
                sw.WriteLine(".* STF " + title);
                sw.WriteLine("$$HH AUSGEGLICHENE HOEHEN (LNAUS STAND-IN): PUNKT, ZEICHEN, HOEHE VORHER, HOEHE AUSGEGLICHEN");
                // Points not connected to a fixed point are left out.
                foreach (Point point in points.Where(p => p.Known))
                {
                    sw.WriteLine(new StringBuilder().Put(0, Cut(point.Nbident, 3)).Put(4, Cut(point.Number, 4)).Put(9, Cut(point.Sign, 3)).Put(13, Cut(point.Description, 4))
                        .Put(18, Fit(point.Provisional, 10, decimals)).Put(51, Fit(Math.Round(point.Height, decimals), 10, decimals)));
                }
            }
        }

        #endregion
    }
}
