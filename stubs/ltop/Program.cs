// Stand-in for LTOP.exe, the outside network adjustment program that GeoSuite's LTOP module runs
// (ltop -f x.dat -l x.log -e *<its folder>*). It is not the real program: it makes a plain weighted
// least-squares adjustment of what the .dat option file and its coordinates (.koo, $$PK/$$PE) and
// measures (.mes) files give, and writes the .prn protocol, the .res coordinates, the .ipl plot file
// and the .log that GeoSuite reads. Observations: RI directions (one orientation per station), DP
// horizontal and DS slope distances (reduced with the ZD to the same target), AZ/AP azimuths (RMS "F"
// = fictive, held), DH height differences and ZD trigonometric heights, LY/LX/LH GNSS coordinates
// (one translation per session). Control points are fixed (or weighted observations for "fixed
// points as observations"); 30/35 lines name the new points. Texts come from TEXT/TEXT0.11 (by the
// .dat language), default a-priori errors from DEF_OPT/ltop11.def, both beside this program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Ltop
{
    internal class Obs
    {
        public string Type, From, To, Session;
        public int Station;
        public double Value, Sigma;
        public double Residual;
    }

    internal class Program
    {
        const double Rho = Math.PI / 200.0;   // gon -> rad
        const double Cc = Rho * 1e-4;         // cc -> rad
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        // the system code page (as GeoSuite reads these files), without a byte order mark
        static readonly Encoding Ansi = Encoding.Default is UTF8Encoding ? new UTF8Encoding(false) : Encoding.Default;

        static Dictionary<string, string[]> _texts = new Dictionary<string, string[]>();
        static Dictionary<string, double> _defaults = new Dictionary<string, double>();
        static int _lang = 3;
        static StreamWriter _log;
        static StringBuilder _prn = new StringBuilder();
        static List<string> _errors = new List<string>();

        static int Main(string[] args)
        {
            string dat = null, log = null, dir = AppDomain.CurrentDomain.BaseDirectory;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "-f") dat = args[i + 1];
                else if (args[i] == "-l") log = args[i + 1];
                else if (args[i] == "-e") dir = args[i + 1].Trim('*');
            }
            if (dat == null)
            {
                Console.Error.WriteLine("usage: ltop -f file.dat [-l file.log] [-e *folder*]");
                return 2;
            }
            using (_log = new StreamWriter(log ?? Path.ChangeExtension(dat, ".log"), false, Ansi) { AutoFlush = true })
            {
                try
                {
                    ReadTable(Path.Combine(dir, "TEXT", "TEXT0.11"), line => { string[] f = line.Split('|'); _texts[f[0]] = f.Skip(1).ToArray(); });
                    ReadTable(Path.Combine(dir, "DEF_OPT", "ltop11.def"), line => { string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries); _defaults[f[0]] = double.Parse(f[1], Inv); });
                }
                catch (Exception ex)
                {
                    _log.WriteLine(ex.Message);
                    return 1;
                }
                return new Program().Run(dat) ? 0 : 1;
            }
        }

        static void ReadTable(string file, Action<string> add)
        {
            foreach (string line in File.ReadAllLines(file, Encoding.Default))
                if (line.Trim() != "" && !line.StartsWith(";"))
                    add(line);
        }

        static string Text(string key)
        {
            return _texts.ContainsKey(key) ? _texts[key][Math.Min(_lang, _texts[key].Length - 1)] : key;
        }

        static void Error(int code, string descr)
        {
            _errors.Add(" &****" + code.ToString().PadLeft(5) + new string(' ', 8) + Text("E" + code) + ": " + descr);
            _log.WriteLine("error " + code + " " + descr);
        }

        /// <summary>A fixed-width number of the .dat: with no separator the last 4 digits are decimals.</summary>
        static double Field(string line, int start, int length)
        {
            string f = line.PadRight(start + length).Substring(start, length);
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (f.Trim() == "") return 0;
            if (!f.Contains(sep)) f = f.Substring(0, length - 4) + sep + f.Substring(length - 4).Replace(' ', '0');
            double v;
            double.TryParse(f.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out v);
            return v;
        }

        static string Col(string line, int start, int length)
        {
            return line.PadRight(start + length).Substring(start, length);
        }

        // options of the .dat
        string _koo, _mes, _prnFile, _resFile, _iplFile;
        string[] _titles = { "", "" };
        int _calc, _fixedAsObs, _iterPla, _iterAlt;
        double _sigCoordPla, _sigCoordAlt, _sigGnssPla, _sigGnssAlt, _sigDir, _sigAzi, _distA, _distB, _sigLevel, _sigVert, _breakPla, _breakAlt;
        Dictionary<string, double> _groupDir = new Dictionary<string, double>();
        Dictionary<string, double[]> _groupDist = new Dictionary<string, double[]>();
        HashSet<string> _newPla = new HashSet<string>(), _newAlt = new HashSet<string>();

        // points (E, N, H; NaN where missing), in file order
        List<string> _names = new List<string>();
        Dictionary<string, double[]> _coords = new Dictionary<string, double[]>(), _given = new Dictionary<string, double[]>();
        List<Obs> _obs = new List<Obs>();

        bool Run(string datFile)
        {
            _log.WriteLine("LTOP stand-in " + Path.GetFileName(datFile));
            string baseDir = Path.GetDirectoryName(Path.GetFullPath(datFile));
            foreach (string raw in File.ReadAllLines(datFile, Encoding.Default))
            {
                string s = raw.PadRight(85);
                string[] words = raw.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (s.StartsWith("IF") && words.Length > 2) { _koo = Path.Combine(baseDir, words[1]); _mes = Path.Combine(baseDir, words[2]); }
                else if (s.StartsWith("OF") && words.Length > 3) { _prnFile = Path.Combine(baseDir, words[1]); _resFile = Path.Combine(baseDir, words[2]); _iplFile = Path.Combine(baseDir, words[3]); }
                else if (s.StartsWith("00")) _titles[_titles[0] == "" ? 0 : 1] = s.Substring(2).Trim();
                else if (s.StartsWith("01KOORD")) { _fixedAsObs = s[16] - '0'; _sigCoordPla = Field(s, 22, 11); _sigCoordAlt = Field(s, 34, 11); _sigGnssPla = Field(s, 57, 6); _sigGnssAlt = Field(s, 63, 6); }
                else if (s.StartsWith("02")) int.TryParse(Col(s, 15, 2), out _iterPla);
                else if (s.StartsWith("03")) int.TryParse(Col(s, 15, 2), out _iterAlt);
                else if (s.StartsWith("04")) _breakPla = Field(s, 10, 11);
                else if (s.StartsWith("05")) _breakAlt = Field(s, 10, 11);
                else if (s.StartsWith("06RI")) _groupDir[s.Substring(16, 1)] = Field(s, 22, 11);
                else if (s.StartsWith("06DIST.GR")) _groupDist[s.Substring(16, 1)] = new[] { Field(s, 34, 11), Field(s, 57, 6) };
                else if (s.StartsWith("07")) { _sigDir = Field(s, 10, 11); _sigAzi = Field(s, 22, 11); }
                else if (s.StartsWith("08")) { _distA = Field(s, 10, 11); _distB = Field(s, 34, 11); }
                else if (s.StartsWith("10")) _sigVert = Field(s, 10, 11);
                else if (s.StartsWith("13")) _sigLevel = Field(s, 22, 11);
                else if (s.StartsWith("14PLOT")) _calc = s[16] - '0';
                else if (s.StartsWith("17PROGVERS")) _lang = s[40] - '0';
                else if (s.StartsWith("30") && s.Substring(2, 14).Trim() != "") _newPla.Add(s.Substring(2, 14).TrimEnd());
                else if (s.StartsWith("35") && s.Substring(2, 14).Trim() != "") _newAlt.Add(s.Substring(2, 14).TrimEnd());
                else if (s.StartsWith("97")) break;
            }
            if (_lang < 0 || _lang > 3) _lang = 3;
            if (_prnFile == null) { _prnFile = Path.ChangeExtension(datFile, ".prn"); _resFile = Path.ChangeExtension(datFile, ".res"); _iplFile = Path.ChangeExtension(datFile, ".ipl"); }

            _prn.AppendLine(" " + _titles[0]).AppendLine(" " + _titles[1]);
            _prn.AppendLine(" " + Text("TITLE") + "   " + DateTime.Now.ToString("dd.MM.yyyy HH:mm", Inv));
            _prn.AppendLine(" DAT: " + datFile).AppendLine(" KOO: " + _koo).AppendLine(" MES: " + _mes);

            List<string> kooLines = null;
            if (_koo == null || !File.Exists(_koo) || _mes == null || !File.Exists(_mes))
                Error(10003, (_koo == null || !File.Exists(_koo)) ? _koo : _mes);
            else
            {
                kooLines = File.ReadAllLines(_koo, Encoding.Default).ToList();
                ReadCoordinates(kooLines);
                ReadMeasures(File.ReadAllLines(_mes, Encoding.Default));
            }

            StringBuilder ipl = new StringBuilder();
            ipl.AppendLine(" IPL " + _titles[0]).AppendLine(" " + _titles[1]);
            bool ok = _errors.Count == 0;
            if (ok && (_calc & 1) != 0)
                ok = Adjust(false, ipl);
            if (ok && (_calc & 2) != 0)
                ok = Adjust(true, ipl);
            if ((_calc & 2) == 0)
                ipl.AppendLine("DAT: " + DateTime.Now.ToString("dd.MM.yyyy", Inv));

            // errors come first, before the page break that ends GeoSuite's search for them
            string head = string.Join(Environment.NewLine, _errors);
            File.WriteAllText(_prnFile, (head == "" ? "" : head + Environment.NewLine) + "\f" + Environment.NewLine + _prn, Ansi);
            if (ok)
            {
                File.WriteAllText(_iplFile, ipl.ToString(), Ansi);
                WriteResult(kooLines);
            }
            _log.WriteLine(ok ? "end" : "end with errors");
            return ok;
        }

        /// <summary>$$PK/$$PE lines: name 1-10, type 11-14, E 33-44, N 45-56, H 61-70.</summary>
        void ReadCoordinates(List<string> lines)
        {
            if (!lines[0].StartsWith("$$PK") && !lines[0].StartsWith("$$PE"))
                Error(10005, lines[0]);
            foreach (string line in lines.Skip(1))
            {
                if (line.Trim() == "" || line.StartsWith("**") || line.StartsWith(";")) continue;
                string name = Col(line, 0, 14).TrimEnd();
                double[] c = { Number(Col(line, 32, 12)), Number(Col(line, 44, 12)), Number(Col(line, 60, 10)) };
                if (!_coords.ContainsKey(name)) _names.Add(name);
                _coords[name] = c;
                _given[name] = (double[])c.Clone();
            }
        }

        static double Number(string field)
        {
            double v;
            return double.TryParse(field.Trim(), NumberStyles.Float, Inv, out v) ? v : double.NaN;
        }

        /// <summary>ST/SL lines open a station or session; observations: type 1-2, target 3-16,
        /// value 24-36, RMS 37-42, group 43-46, instrument height 47-52, signal height 53-58.</summary>
        void ReadMeasures(string[] lines)
        {
            string station = null, session = null, stationGroup = "";
            double stationIh = 0;
            int stationNo = 0;
            List<KeyValuePair<Obs, double>> zenith = new List<KeyValuePair<Obs, double>>();   // with instrument minus signal height
            foreach (string raw in lines.Skip(1))
            {
                string line = raw.PadRight(90);
                string type = line.Substring(0, 2).ToUpperInvariant(), target = line.Substring(2, 14).TrimEnd();
                if (type == "ST") { station = target; session = null; stationNo++; stationIh = Number(Col(line, 46, 6)); stationGroup = Col(line, 42, 4).Trim(); continue; }
                if (type == "SL") { session = Col(line, 42, 10).Trim() + "#" + stationNo++; station = null; continue; }
                string rms = Col(line, 36, 6).Trim();
                bool gnss = type == "LY" || type == "LX" || type == "LH";
                if (rms == "9999" || (gnss ? session == null : station == null)) continue;   // discarded, or outside a station/session
                Obs o = new Obs { Type = type, From = station, To = target, Station = stationNo, Session = session, Value = Number(Col(line, 23, 13)) };
                if (double.IsNaN(o.Value)) continue;
                double given = rms == "F" ? 0.001 : Number(rms), ih = Number(Col(line, 46, 6)), sh = Number(Col(line, 52, 6));
                string group = Col(line, 42, 4).Trim();
                switch (type)
                {
                    case "RI":
                        o.Sigma = Sigma(given, _groupDir.ContainsKey(group) ? _groupDir[group] : _sigDir, "DIR") * Cc;
                        o.Value *= Rho;
                        break;
                    case "AZ":
                    case "AP":
                        o.Type = "AZ";
                        o.Sigma = Sigma(given, _sigAzi, "AZI") * Cc;
                        o.Value *= Rho;
                        break;
                    case "DP":
                    case "DS":
                        // a + b ppm of the distance group (of the station), else of the options
                        double[] ab = _groupDist.ContainsKey(group != "" ? group : stationGroup) ? _groupDist[group != "" ? group : stationGroup] : new[] { _distA, _distB };
                        o.Sigma = Sigma(given, Sigma(0, ab[0], "DISTA") + o.Value / 1000.0 * Sigma(0, ab[1], "DISTB"), "DISTA") / 1000.0;
                        break;
                    case "ZD":
                        o.Value *= Rho;
                        o.Sigma = Sigma(given, _sigVert, "VERT") * Cc;
                        zenith.Add(new KeyValuePair<Obs, double>(o, (double.IsNaN(ih) ? stationIh : ih) - (double.IsNaN(sh) ? 0 : sh)));
                        continue;
                    case "DH":
                        o.Sigma = Sigma(given, _sigLevel, "LEVEL") / 1000.0;
                        break;
                    case "LY":
                    case "LX":
                    case "LH":
                        o.Sigma = Sigma(given, type == "LH" ? _sigGnssAlt : _sigGnssPla, "GNSS") / 1000.0;
                        break;
                    default:
                        continue;
                }
                _obs.Add(o);
            }
            // a slope distance with a zenith distance to the same target: horizontal distance and height difference
            foreach (KeyValuePair<Obs, double> zh in zenith)
            {
                Obs z = zh.Key;
                Obs ds = _obs.FirstOrDefault(o => o.Type == "DS" && o.Station == z.Station && o.To == z.To);
                if (ds == null) continue;
                double slope = ds.Value;
                ds.Type = "DP";
                ds.Value = slope * Math.Sin(z.Value);
                double sdh = Math.Sqrt(Math.Pow(Math.Cos(z.Value) * ds.Sigma, 2) + Math.Pow(slope * Math.Sin(z.Value) * z.Sigma, 2));
                _obs.Add(new Obs { Type = "DH", From = z.From, To = z.To, Station = z.Station, Value = slope * Math.Cos(z.Value) + zh.Value, Sigma = sdh });
            }
        }

        /// <summary>The measure's own RMS, else the option file's, else the default of ltop11.def.</summary>
        static double Sigma(double given, double option, string key)
        {
            if (!double.IsNaN(given) && given > 0) return given;
            if (option > 0) return option;
            return _defaults.ContainsKey(key) ? _defaults[key] : 1;
        }

        // the unknowns of one adjustment: name -> index
        Dictionary<string, int> _index = new Dictionary<string, int>();

        int Unknown(string key)
        {
            if (!_index.ContainsKey(key)) _index[key] = _index.Count;
            return _index[key];
        }

        /// <summary>Gauss-Newton iterations of the planimetric (E, N) or the altimetric (H) network.</summary>
        bool Adjust(bool heights, StringBuilder ipl)
        {
            _index.Clear();
            string[] obsTypes = heights ? new[] { "DH", "LH" } : new[] { "RI", "DP", "DS", "AZ", "LY", "LX" };
            List<Obs> obs = _obs.Where(o => obsTypes.Contains(o.Type) && (o.From == null || _coords.ContainsKey(o.From)) && _coords.ContainsKey(o.To)).ToList();
            HashSet<string> news = heights ? _newAlt : _newPla;
            bool fixedAsObs = (_fixedAsObs & (heights ? 2 : 1)) != 0;
            int dims = heights ? 1 : 2;
            // points of the network: new points are unknowns, control points too when they are observations
            List<string> points = _names.Where(n => obs.Any(o => o.From == n || o.To == n) || news.Contains(n)).ToList();
            foreach (string p in points)
            {
                double[] c = _coords[p];
                if (heights ? double.IsNaN(c[2]) : (double.IsNaN(c[0]) || double.IsNaN(c[1])))
                {
                    if (news.Contains(p)) { Error(10002, p); return false; }
                    continue;
                }
                if (news.Contains(p) || fixedAsObs)
                    for (int d = 0; d < dims; d++) Unknown(p + "#" + (heights ? 2 : d));
            }
            obs = obs.Where(o => o.From == null || !double.IsNaN(_coords[o.From][heights ? 2 : 0])).Where(o => !double.IsNaN(_coords[o.To][heights ? 2 : 0])).ToList();
            foreach (Obs o in obs)
            {
                if (o.Type == "RI") Unknown("ORI#" + o.Station);
                if (o.Session != null) Unknown("T" + o.Type + "#" + o.Session);
            }
            if (obs.Count == 0) { Error(10004, Text(heights ? "NETALT" : "NETPLA")); return false; }

            int u = _index.Count, maxIter = (heights ? _iterAlt : _iterPla) > 0 ? (heights ? _iterAlt : _iterPla) : (int)_defaults["MAXITER"];
            double breakOff = ((heights ? _breakAlt : _breakPla) > 0 ? (heights ? _breakAlt : _breakPla) : _defaults["BREAKOFF"]) / 1000.0;
            double[] x = new double[u];
            foreach (Obs o in obs.Where(o => o.Type == "RI"))   // approximate orientations
                x[_index["ORI#" + o.Station]] = Azimuth(o.From, o.To) - o.Value;
            double[,] q = null;
            double vpv = 0;
            int iter = 0, n = obs.Count + (fixedAsObs ? points.Count(p => !news.Contains(p) && _index.ContainsKey(p + "#" + (heights ? 2 : 0))) * dims : 0);
            for (iter = 1; iter <= maxIter; iter++)
            {
                double[,] nm = new double[u, u];
                double[] b = new double[u];
                vpv = 0;
                foreach (Obs o in obs)
                    Add(nm, b, Row(o, x, heights), o, ref vpv);
                if (fixedAsObs)
                    foreach (string p in points.Where(p => !news.Contains(p)))
                        for (int d = heights ? 2 : 0; d < (heights ? 3 : 2); d++)
                            if (_index.ContainsKey(p + "#" + d))
                            {
                                Dictionary<int, double> row = new Dictionary<int, double> { { _index[p + "#" + d], 1 } };
                                Obs pseudo = new Obs { Sigma = (d == 2 ? _sigCoordAlt : _sigCoordPla) / 1000.0 };
                                if (pseudo.Sigma <= 0) pseudo.Sigma = _defaults["COORD"] / 1000.0;
                                pseudo.Residual = _coords[p][d] - _given[p][d];
                                Add(nm, b, row, pseudo, ref vpv);
                            }
                q = Invert(nm);
                if (q == null) { Error(10001, Text(heights ? "NETALT" : "NETPLA") + ", " + Text("UNK") + " " + u); return false; }
                double maxStep = 0;
                for (int i = 0; i < u; i++)
                {
                    double dx = 0;
                    for (int j = 0; j < u; j++) dx += q[i, j] * b[j];
                    x[i] += dx;
                    string key = _index.First(k => k.Value == i).Key;
                    int hash = key.LastIndexOf('#');
                    if (!key.StartsWith("ORI#") && !key.StartsWith("T"))
                    {
                        _coords[key.Substring(0, hash)][int.Parse(key.Substring(hash + 1))] += dx;
                        maxStep = Math.Max(maxStep, Math.Abs(dx));
                    }
                    else if (key.StartsWith("T"))
                        maxStep = Math.Max(maxStep, Math.Abs(dx));
                }
                _log.WriteLine(Text("ITER") + " " + iter + ": " + (maxStep * 1000).ToString("0.000", Inv) + " mm");
                if (maxStep < breakOff) break;
            }
            // residuals at the solution
            vpv = 0;
            foreach (Obs o in obs)
            {
                Row(o, x, heights);
                vpv += o.Residual * o.Residual / (o.Sigma * o.Sigma);
            }
            int f = n - u;
            double s0 = f > 0 ? Math.Sqrt(vpv / f) : 1;
            WriteProtocol(heights, obs, points, news, q, n, u, f, s0, Math.Min(iter, maxIter));
            WritePlot(heights, obs, points, news, q, ipl);
            return true;
        }

        double Azimuth(string from, string to)
        {
            double t = Math.Atan2(_coords[to][0] - _coords[from][0], _coords[to][1] - _coords[from][1]);
            return t < 0 ? t + 2 * Math.PI : t;
        }

        /// <summary>Coefficients (unknown index -> partial) and, in o.Residual, computed minus observed.</summary>
        Dictionary<int, double> Row(Obs o, double[] x, bool heights)
        {
            Dictionary<int, double> row = new Dictionary<int, double>();
            Action<string, int, double> partial = (p, d, v) => { if (p != null && _index.ContainsKey(p + "#" + d)) row[_index[p + "#" + d]] = (row.ContainsKey(_index[p + "#" + d]) ? row[_index[p + "#" + d]] : 0) + v; };
            if (o.From == null)   // GNSS coordinate: point + session translation
            {
                int d = o.Type == "LY" ? 0 : o.Type == "LX" ? 1 : 2;
                int t = _index["T" + o.Type + "#" + o.Session];
                partial(o.To, d, 1);
                row[t] = 1;
                o.Residual = _coords[o.To][d] + x[t] - o.Value;
                return row;
            }
            if (heights)
            {
                partial(o.To, 2, 1);
                partial(o.From, 2, -1);
                o.Residual = _coords[o.To][2] - _coords[o.From][2] - o.Value;
                return row;
            }
            double de = _coords[o.To][0] - _coords[o.From][0], dn = _coords[o.To][1] - _coords[o.From][1], s2 = de * de + dn * dn, s = Math.Sqrt(s2);
            if (o.Type == "DP" || o.Type == "DS")
            {
                partial(o.To, 0, de / s); partial(o.To, 1, dn / s);
                partial(o.From, 0, -de / s); partial(o.From, 1, -dn / s);
                o.Residual = s - o.Value;
                return row;
            }
            partial(o.To, 0, dn / s2); partial(o.To, 1, -de / s2);
            partial(o.From, 0, -dn / s2); partial(o.From, 1, de / s2);
            double computed = Azimuth(o.From, o.To);
            if (o.Type == "RI")
            {
                int ori = _index["ORI#" + o.Station];
                row[ori] = -1;
                computed -= x[ori];
            }
            double v = computed - o.Value;
            o.Residual = Math.IEEERemainder(v, 2 * Math.PI);
            return row;
        }

        /// <summary>Adds one observation to the normal equations (b = -A'P(computed - observed)).</summary>
        static void Add(double[,] nm, double[] b, Dictionary<int, double> row, Obs o, ref double vpv)
        {
            double p = 1 / (o.Sigma * o.Sigma);
            foreach (KeyValuePair<int, double> a in row)
            {
                b[a.Key] -= a.Value * p * o.Residual;
                foreach (KeyValuePair<int, double> c in row)
                    nm[a.Key, c.Key] += a.Value * p * c.Value;
            }
            vpv += o.Residual * o.Residual * p;
        }

        /// <summary>Gauss-Jordan inverse; null when the matrix is singular (a datum defect).</summary>
        static double[,] Invert(double[,] m)
        {
            int n = m.GetLength(0);
            double[,] a = (double[,])m.Clone(), inv = new double[n, n];
            double scale = 0;
            for (int i = 0; i < n; i++) { inv[i, i] = 1; scale = Math.Max(scale, Math.Abs(a[i, i])); }
            for (int c = 0; c < n; c++)
            {
                int piv = c;
                for (int r = c + 1; r < n; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[piv, c])) piv = r;
                if (Math.Abs(a[piv, c]) <= 1e-10 * scale) return null;
                for (int k = 0; k < n; k++) { double t = a[c, k]; a[c, k] = a[piv, k]; a[piv, k] = t; t = inv[c, k]; inv[c, k] = inv[piv, k]; inv[piv, k] = t; }
                double d = a[c, c];
                for (int k = 0; k < n; k++) { a[c, k] /= d; inv[c, k] /= d; }
                for (int r = 0; r < n; r++)
                {
                    if (r == c || a[r, c] == 0) continue;
                    double f = a[r, c];
                    for (int k = 0; k < n; k++) { a[r, k] -= f * a[c, k]; inv[r, k] -= f * inv[c, k]; }
                }
            }
            return inv;
        }

        /// <summary>Semi-axes (mm) and azimuth (gon) of the a-priori standard ellipse of a point.</summary>
        double[] Ellipse(double[,] q, string p)
        {
            if (!_index.ContainsKey(p + "#0")) return null;
            int e = _index[p + "#0"], n = _index[p + "#1"];
            double mean = (q[e, e] + q[n, n]) / 2, r = Math.Sqrt(Math.Pow((q[e, e] - q[n, n]) / 2, 2) + q[e, n] * q[e, n]);
            double az = 0.5 * Math.Atan2(2 * q[e, n], q[n, n] - q[e, e]) / Rho;
            return new[] { Math.Sqrt(mean + r) * 1000, Math.Sqrt(Math.Max(mean - r, 0)) * 1000, (az + 400) % 200 };
        }

        void WriteProtocol(bool heights, List<Obs> obs, List<string> points, HashSet<string> news, double[,] q, int n, int u, int f, double s0, int iter)
        {
            _prn.AppendLine().AppendLine(" " + Text(heights ? "NETALT" : "NETPLA"));
            _prn.AppendLine("  " + Text("OBS").PadRight(40) + n).AppendLine("  " + Text("UNK").PadRight(40) + u);
            _prn.AppendLine("  " + Text("RED").PadRight(40) + f).AppendLine("  " + Text("ITER").PadRight(40) + iter);
            _prn.AppendLine("  " + Text("S0").PadRight(40) + s0.ToString("0.000", Inv));
            _prn.AppendLine().AppendLine("  " + Text("COORD"));
            foreach (string p in points)
            {
                double[] c = _coords[p];
                string kind = news.Contains(p) ? Text("NEW") : Text("FIXED");
                if (heights)
                {
                    int h = _index.ContainsKey(p + "#2") ? _index[p + "#2"] : -1;
                    _prn.AppendLine("  " + p.PadRight(14) + kind.PadRight(8) + c[2].ToString("0.0000", Inv).PadLeft(12) + (h < 0 ? "" : (Math.Sqrt(q[h, h]) * 1000).ToString("0.0", Inv).PadLeft(8)));
                }
                else
                {
                    double[] ell = Ellipse(q, p);
                    _prn.AppendLine("  " + p.PadRight(14) + kind.PadRight(8) + c[0].ToString("0.0000", Inv).PadLeft(14) + c[1].ToString("0.0000", Inv).PadLeft(14)
                        + (ell == null ? "" : ell[0].ToString("0.0", Inv).PadLeft(8) + ell[1].ToString("0.0", Inv).PadLeft(8) + ell[2].ToString("0.0", Inv).PadLeft(8)));
                }
            }
            _prn.AppendLine().AppendLine("  " + Text("RESID"));
            foreach (Obs o in obs)
            {
                bool angle = o.Type == "RI" || o.Type == "AZ";
                double v = -o.Residual * (angle ? 1 / Cc : 1000), m = o.Sigma * (angle ? 1 / Cc : 1000);
                _prn.AppendLine("  " + (o.From ?? o.Session.Split('#')[0]).PadRight(14) + o.To.PadRight(14) + o.Type.PadRight(4)
                    + (angle ? o.Value / Rho : o.Value).ToString("0.0000", Inv).PadLeft(14) + v.ToString("0.0", Inv).PadLeft(10) + m.ToString("0.0", Inv).PadLeft(10));
            }
        }

        /// <summary>The block of one network in the .ipl: points, observations (by point number),
        /// GNSS points (none), ellipses, rectangles (none); a planimetric block ends with ENDE.</summary>
        void WritePlot(bool heights, List<Obs> obs, List<string> points, HashSet<string> news, double[,] q, StringBuilder ipl)
        {
            string blank = new string(' ', 30);
            ipl.AppendLine(Text(heights ? "NETALT" : "NETPLA") + "  " + _titles[0]);
            for (int i = 0; i < 4; i++) ipl.AppendLine(" ");
            foreach (string p in points)
            {
                double[] c = _coords[p];
                ipl.AppendLine((news.Contains(p) ? "1" : "0") + p.PadRight(14) + "     " + (_names.IndexOf(p) + 1).ToString().PadLeft(8)
                    + c[0].ToString("0.0000", Inv).PadLeft(14) + c[1].ToString("0.0000", Inv).PadLeft(14) + (double.IsNaN(c[2]) ? 0 : c[2]).ToString("0.0000", Inv).PadLeft(10));
            }
            ipl.AppendLine(blank);
            foreach (Obs o in obs.Where(o => o.From != null))
            {
                char[] line = (new string(' ', 48)).ToCharArray();
                (_names.IndexOf(o.From) + 1).ToString().PadLeft(8).CopyTo(0, line, 2, 8);
                (_names.IndexOf(o.To) + 1).ToString().PadLeft(8).CopyTo(0, line, 10, 8);
                if (o.Type == "RI" || o.Type == "AZ") line[33] = '1';
                if (o.Type == "DP" || o.Type == "DS") line[39] = '1';
                if (o.Type == "DH") line[46] = '1';
                ipl.AppendLine(new string(line));
            }
            ipl.AppendLine(blank);
            if (heights) return;
            ipl.AppendLine(blank);
            foreach (string p in points.Where(news.Contains))
            {
                double[] ell = Ellipse(q, p);
                if (ell != null)
                    ipl.AppendLine("  " + (_names.IndexOf(p) + 1).ToString().PadLeft(8) + ell[0].ToString("0.00", Inv).PadLeft(10) + ell[1].ToString("0.00", Inv).PadLeft(10) + ell[2].ToString("0.00", Inv).PadLeft(10));
            }
            ipl.AppendLine(blank).AppendLine(blank);
            ipl.AppendLine(new string(' ', 56) + "ENDE");
            if ((_calc & 2) != 0) ipl.AppendLine(" ").AppendLine(" ");
        }

        /// <summary>The .res: the coordinates file with the adjusted coordinates of its points.</summary>
        void WriteResult(List<string> kooLines)
        {
            List<string> result = new List<string> { kooLines[0] };
            foreach (string line in kooLines.Skip(1))
            {
                string name = Col(line, 0, 14).TrimEnd();
                if (line.Trim() == "" || line.StartsWith("**") || line.StartsWith(";") || !_coords.ContainsKey(name)) { result.Add(line); continue; }
                double[] c = _coords[name];
                StringBuilder s = new StringBuilder(line.PadRight(70));
                if (!double.IsNaN(c[0])) { s.Remove(32, 24).Insert(32, c[0].ToString("0.0000", Inv).PadLeft(12) + c[1].ToString("0.0000", Inv).PadLeft(12)); }
                if (!double.IsNaN(c[2])) { s.Remove(60, 10).Insert(60, c[2].ToString("0.0000", Inv).PadLeft(10)); }
                result.Add(s.ToString().TrimEnd());
            }
            File.WriteAllLines(_resFile, result, Ansi);
        }
    }
}
