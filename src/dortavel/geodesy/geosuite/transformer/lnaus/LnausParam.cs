
/*
 * String constants for parameter keywords, each valued exactly as its own name, so code can write
 * or match a keyword through the constant instead of a literal; the class has no state or methods.
 */
namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// Every value here is upper case, so a case-sensitive comparison against these keywords
    /// matches only upper-case input.
    /// </summary>
    public static class LnausParam
   {
       //parameter keyWord
        public const string LANGUAGE = "LANGUAGE";
        public const string BEROP = "BEROP";
        public const string PRIOP = "PRIOP";
        public const string HOEOP = "HOEOP";
        public const string INFILE = "INFILE";
        public const string MPROT = "MPROT";
        public const string EKONST = "EKONST";
        /// <summary>
        /// This is the bare keyword without a dot, distinct from the suffix constant
        /// FileExtension.TopologyFile, whose value is ".stf".
        /// </summary>
        public const string STF = "STF";
        public const string FASZ = "FASZ";
        public const string LOG = "LOG";
        public const string PLOTF = "PLOTF";
        public const string LTOPM = "LTOPM";
        public const string RESF = "RESF";
        public const string DATF = "DATF";
        public const string IKONST = "IKONST";
        public const string ISEL = "ISEL";
        public const string KMGRZ = "KMGRZ";
        public const string IRUND = "IRUND";
        public const string LATK = "LATK";
        public const string OPTZ = "OPTZ";
        public const string MFAPRI = "MFAPRI";
        public const string SINK = "SINK";
        public const string IOPSEL = "IOPSEL";
        public const string MFLTOP = "MFLTOP";
        public const string MSIUP = "MSIUP";
        public const string MSIAUP = "MSIAUP";
   }
}
