/*
 * String constants for file-name suffixes, each with its leading dot, in three groups; the class
 * holds no state or methods.
 */
namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public static class FileExtension
    {
        public const string MeasureFile = ".inp";
        public const string MeasureFilePCNIV2 = ".niv";

        public const string TopologyFile = ".stf";
        public const string LevelTestsFile = ".ins";
        public const string MeasSelFile = ".sel";
        public const string InterpolFile = ".int";
        public const string CalibrLevelPoleFile = ".lat";
        /// <summary>
        /// Unlike the other suffixes this one is upper case, so a case-sensitive comparison will
        /// not match a lower-case spelling.
        /// </summary>
        public const string OptionFile = ".OPT";
        public const string FascicleFile = ".fas";

        public const string FileHtml = ".html";
        public const string MeasureProtFile = ".pro";
        public const string ResultFile = ".res";
        public const string ltopMeasFile = ".mes";
        public const string processFile = ".log";
    }
}
