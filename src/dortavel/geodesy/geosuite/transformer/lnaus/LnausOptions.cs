/*
 * Holds the option labels for the LNAUS settings as string constants, each beginning with its
 * numeric code and a colon. The constants are also gathered into one static list per option group,
 * ordered by that code. Nothing in the class picks or checks a choice; callers index or search
 * these lists themselves.
 */
using System.Collections.Generic;

namespace dortavel.geodesy.geosuite.transformer.lnaus {
    internal static class LnausOptions {

        #region Fields

        /// <summary>
        /// Language tag kept beside the labels; no member of this class reads it.
        /// </summary>
        public const string LANGUAGE = "GER";

        /// <summary>
        /// The code is the text before the first colon, so a caller that needs the number has to
        /// split the label, e.g. "4:LN:DH(Hin/Rueck)" splits into code 4 and the rest.
        /// </summary>
        public const string BEROP_0 = "0:Niv.Probe";
        public const string BEROP_1 = "1:LN:Messprot";
        public const string BEROP_2 = "2:LN:Standard";
        public const string BEROP_3 = "3:LN:Hoehen";
        public const string BEROP_4 = "4:LN:DH(Hin/Rueck)";
        public const string BEROP_5 = "5:INGV:DH(Hin/Rueck)";
        public const string BEROP_6 = "6:INGV:DH(Mittel)";
        public const string BEROP_7 = "7:PLOT:H,A+B,etc.";
        public const string BEROP_8 = "8:Messvorb.";
        public const string BEROP_9 = "9:LN:Nachfuehrung";

        /// <summary>
        /// PRIOP codes start at 1, not 0, so in the PRIOP list the index is one less than the code:
        /// index 0 holds code 1 and index 2 holds code 3.
        /// </summary>
        public const string PRIOP_1 = "1:Lineprinter(Endlos)";
        public const string PRIOP_2 = "2:Laser(A4quer)";
        public const string PRIOP_3 = "3:Laser(A4hoch)";

        public const string HOEOP_0 = "0:prov";
        public const string HOEOP_1 = "1:prov.(Vorbereit.)";
        public const string HOEOP_2 = "2:def.(frei)";
        public const string HOEOP_3 = "3:def.";
        public const string HOEOP_4 = "4:def.";

        public const string LATK_0 = "0:keine";
        public const string LATK_1 = "1:Feld-PC";
        /// <summary>
        /// This label carries only its code and the colon, with no text after it.
        /// </summary>
        public const string LATK_2 = "2:";
        public const string LATK_3 = "3:L+T-alt";
        public const string LATK_4 = "4:L+T-neu";
        public const string LATK_5 = "5:nicht_impl.";

        public const string OPTZ_0 = "0:keine";
        public const string OPTZ_1 = "1:generell";
        public const string OPTZ_2 = "2:n.Epochen(Tabelle)";

        public const string SINK_0 = "0:kein";
        public const string SINK_1 = "1:p.Umstellpunkt(UP)";
        public const string SINK_2 = "2:p.Asphalt-UP(AUP)";
        public const string SINK_3 = "3:p.UP/Asph.UP";
        public const string SINK_4 = "4:p.UP/AUP&Zeitfkt.";
        public const string SINK_5 = "5:p.UP/AUP&Temp.Fkt.";
        public const string SINK_6 = "6:p.UP/AUP&Zt&Tmp.F.";

        public const string IOPSEL_0 = "0:keine";
        public const string IOPSEL_1 = "1:interaktiv";
        public const string IOPSEL_2 = "2:File(lnaus.sel)";

        /// <summary>
        /// In BEROP, HOEOP, LATK, OPTZ, SINK and IOPSEL the list index equals the leading code
        /// digit; for example, BEROP[4] is the code-4 label. These are public, static, non-readonly
        /// lists shared by every caller, so adding, removing or reordering an entry anywhere
        /// changes that mapping for all users.
        /// </summary>
        public static List<string> BEROP = new List<string>() {
            BEROP_0,
            BEROP_1,
            BEROP_2,
            BEROP_3,
            BEROP_4,
            BEROP_5,
            BEROP_6,
            BEROP_7,
            BEROP_8,
            BEROP_9
        };

        public static List<string> PRIOP = new List<string>() {
            PRIOP_1,
            PRIOP_2,
            PRIOP_3
        };

        public static List<string> HOEOP = new List<string>() {
            HOEOP_0,
            HOEOP_1,
            HOEOP_2,
            HOEOP_3,
            HOEOP_4
        };

        public static List<string> LATK = new List<string>() {
            LATK_0,
            LATK_1,
            LATK_2,
            LATK_3,
            LATK_4,
            LATK_5
        };

        public static List<string> OPTZ = new List<string>() {
            OPTZ_0,
            OPTZ_1,
            OPTZ_2
        };

        public static List<string> SINK = new List<string>() {
            SINK_0,
            SINK_1,
            SINK_2,
            SINK_3,
            SINK_4,
            SINK_5,
            SINK_6,
        };

        public static List<string> IOPSEL = new List<string>() {
            IOPSEL_0,
            IOPSEL_1,
            IOPSEL_2,
        };

        #endregion Fields
    }
}
