/*
 * Evaluates arithmetic expression strings to doubles in two ways. Evaluate splices numeric results
 * in place of the first call to each of three UTM helper functions, strips "Math." prefixes,
 * lowercases the text and hands it to ExpressionParser. Evaluate2 screens the text against a token
 * whitelist, compiles it into an in-memory C# class that also holds a getutmzone helper, and
 * invokes it through reflection. Operator is a small holder of a symbol, argument count and
 * precedence, set once in its constructor and read through getters.
 */
using System;
using System.CodeDom.Compiler;
using info.lundin.math;

using Microsoft.CSharp;
using System.Reflection;
using System.Text.RegularExpressions;


namespace dortavel.geodesy.georef
{
    public class Operator
    {
        string op = "";
        int args = 0;
        int prec = int.MaxValue;

        public Operator(string _operator, int arguments, int precedence)
        {
            this.op = _operator;
            this.args = arguments;
            this.prec = precedence;
        }

        public int precedence() { return this.prec; }

        public string getOperator() { return this.op; }

        public int arguments() { return this.args; }
    }

    public class MathExp
    {
        public MathExp()
        {
        }

        public static double Evaluate(string expression)
        {
            ExpressionParser parser = new ExpressionParser();

            // Each helper rewrites only the first occurrence of its call, so a repeated call stays
            // in the text for the parser. The searches are case-sensitive, which is why they run
            // before ToLower.
            if (expression.IndexOf("GetUtmZone(") >= 0)
                evalGetUtmZone(ref expression);
            if (expression.IndexOf("GetUtmLonOrigin(") >= 0)
                evalGetUtmLonOrigin(ref expression);
            if (expression.IndexOf("GetUtmFalseNorthing(") >= 0)
                evalGetUtmFalseNorthing(ref expression);

            // Removing "Math." lets C#-style calls such as Math.Sin reach the parser as sin.
            return parser.Parse(expression.Replace("Math.", "").ToLower());
        }

        /// <summary>
        /// Expects "GetUtmZone(lon, lat)" with invariant-culture numbers. Any failure, such as a
        /// missing bracket, one argument or a bad number, is swallowed and exp is left unchanged.
        /// </summary>
        private static void evalGetUtmZone(ref string exp){
            try
            {
                int start = exp.IndexOf("GetUtmZone");
                int bra = exp.IndexOf("(", start);
                // end is the first ")" after the opening bracket, so a nested call inside the
                // arguments cuts the argument text short.
                int end = exp.IndexOf(")", bra);
                string p = exp.Substring(bra + 1, end - bra - 1);
                string[] pos = p.Split(new char[] { ',' });
                double lon = Convert.ToDouble(pos[0].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                double lat = Convert.ToDouble(pos[1].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                int result = Projections.Mercator.Transverse.GetUtmZone(lon, lat);

                //replace function with result
                    string _new = "";
                    if (start > 0)
                        _new += exp.Substring(0, start);
                    _new += result.ToString();
                    if (end < exp.Length - 1)
                        _new += exp.Substring(end + 1, exp.Length - end - 1);
                    exp = _new;
            }
            catch (Exception)
            { 
            }
        }

        private static void evalGetUtmLonOrigin(ref string exp)
        {
            try
            {
                int start = exp.IndexOf("GetUtmLonOrigin");
                int bra = exp.IndexOf("(", start);
                int end = exp.IndexOf(")", bra);
                string zone = exp.Substring(bra + 1, end - bra - 1);
                int _zone = Convert.ToInt32(zone.Trim());
                // Central meridian of the zone: zone 33 gives -183 + 198 = 15. Abs gives a
                // negative zone the same meridian as its positive counterpart.
                double result = -183.0 + Math.Abs(_zone) * 6.0;

                //replace function with result
                    string _new = "";
                    if (start > 0)
                        _new += exp.Substring(0, start);
                    _new += result.ToString();
                    if (end < exp.Length - 1)
                        _new += exp.Substring(end + 1, exp.Length - end - 1);
                    exp = _new;
            }
            catch (Exception)
            { 
            }
        }

        private static void evalGetUtmFalseNorthing(ref string exp)
        {
            try
            {
                int start = exp.IndexOf("GetUtmFalseNorthing");
                int bra = exp.IndexOf("(", start);
                int end = exp.IndexOf(")", bra);
                string zone = exp.Substring(bra + 1, end - bra - 1);
                int _zone = Convert.ToInt32(zone.Trim());
                // Derived from the sign of the zone: a positive zone gives |0|*5e6 = 0, a negative
                // zone gives |-2|*5e6 = 10000000, and zone 0 gives 5000000.
                double result = Math.Abs(-1.0 + Math.Sign(_zone)) * 5000000.0;

                //replace function with result
                    string _new = "";
                    if (start > 0)
                        _new += exp.Substring(0, start);
                    _new += result.ToString();
                    if (end < exp.Length - 1)
                        _new += exp.Substring(end + 1, exp.Length - end - 1);
                    exp = _new;
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Returns 0 when the text contains "System." or fails isArithmetic, so a rejected
        /// expression is indistinguishable from a real zero.
        /// </summary>
        public static double Evaluate2(string expression)
        {
            if (expression.IndexOf("System.") != -1)
                return 0;
            if (!isArithmetic(expression))
                return 0;

            CSharpCodeProvider cscp = new CSharpCodeProvider();
            CompilerParameters compilerParams = new CompilerParameters();
            compilerParams.GenerateExecutable = false;
            compilerParams.GenerateInMemory = true;
            compilerParams.OutputAssembly = "TempModule";
            // The expression becomes the body of "return ...;" and must compile as a C# value
            // convertible to double. The embedded getutmzone computes floor((lon+180)/6)+1, sets 0
            // outside latitudes -80..84, applies the northern zone exceptions and negates the zone
            // south of the equator. For lon 10, lat 60: floor(190/6)+1 = 32, and since lon > 3 it
            // stays 32.
            string source = "namespace ns"
                + "{"
                + "using System;"
                + "class class1"
                + "{"

                + "private static int getutmzone(double lon, double lat) { " 
                + "\tint zoneNumber = System.Convert.ToInt32(Math.Floor((lon+180.0)/6.0)) + 1; "
                + "\tif (lat < -80 || lat > 84) zoneNumber = 0; "
                + "\telse if (lat > 56 && zoneNumber >= 31 && zoneNumber <= 37) { " 
                + "\t\tif (lat > 72) { " 
                + "\t\t\tif (lon > 33) zoneNumber = 37; " 
                + "\t\t\telse if (lon > 21) zoneNumber = 35; "
                + "\t\t\telse if (lon > 9) zoneNumber = 33; " 
                + "\t\t\telse zoneNumber = 31; "
                + "\t\t} else if (lat <= 64) { " 
                + "\t\t\tif (zoneNumber >= 31 && zoneNumber <= 32) { \t\t\t\tif (lon > 3) zoneNumber = 32; \t\t\t\telse zoneNumber = 31; } } } "
                + "if (lat < 0) zoneNumber = -zoneNumber; return zoneNumber; }"

                + "public static double Evaluate(){"
                + "return " + expression + ";}"
                + "}"
                + "}";

            CompilerResults results = cscp.CompileAssemblyFromSource(compilerParams, new string[] { source });
            // Any compiler error yields 0 rather than an exception.
            if (results.Errors.Count > 0)
            {
                return 0;
            }
            else
            {
                Type binaryFunction = results.CompiledAssembly.GetType("ns.class1");
                MethodInfo main = binaryFunction.GetMethod("Evaluate");
                // The target is null because Evaluate is static; the boxed result is unboxed to
                // double.
                return (double)main.Invoke(null, null);
            }
        }

        /// <summary>
        /// The \G anchor forces each token to start exactly at pos, so any character outside
        /// whitespace, numeric literals, identifiers or the listed symbols returns false. A number
        /// directly followed by a letter, digit, underscore or dot, as in "2x", matches nothing.
        /// </summary>
        private static bool isArithmetic(string expression)
        {
            Regex token = new Regex(@"\G(?:\s+|[0-9]+(?:\.[0-9]+)?(?:[eE][+-]?[0-9]+)?[dDfFmM]?(?![A-Za-z0-9_.])|(?<id>[A-Za-z_][A-Za-z0-9_]*(?:\.[A-Za-z_][A-Za-z0-9_]*)*)|[-+*/%(),<>=!&|^~?:])");
            int pos = 0;
            while (pos < expression.Length)
            {
                Match m = token.Match(expression, pos);
                // A zero-length match would leave pos unchanged and loop forever, so it is
                // rejected too.
                if (!m.Success || m.Length == 0)
                    return false;
                if (m.Groups["id"].Success)
                {
                    string id = m.Groups["id"].Value;
                    // Identifiers pass only as "getutmzone" or "Math.X" with a single dot where X
                    // is a public static member of System.Math: "Math.Sqrt" passes, "Math.Sqrt.x"
                    // fails.
                    if (id != "getutmzone"
                        && !(id.StartsWith("Math.") && id.IndexOf('.', 5) < 0
                            && typeof(Math).GetMember(id.Substring(5), BindingFlags.Public | BindingFlags.Static).Length > 0))
                        return false;
                }
                pos += m.Length;
            }
            return true;
        }
    }
}
