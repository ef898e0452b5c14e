/*
 * String constants, each valued as its own name; being const, they compile into callers, so a
 * change needs those callers rebuilt.
 */
namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public static class FormatTemplate
    {
        public const string LNAUS_OPT = "LNAUS_OPT";
        public const string LNAUS_STF = "LNAUS_STF";
        public const string LNAUS_INS = "LNAUS_INS";
        public const string LNAUS_INP = "LNAUS_INP";
        public const string LNAUS_LAT = "LNAUS_LAT";
        public const string LNAUS_INT = "LNAUS_INT";
    }
}
