/*
 * Ranks log messages from plain information through advice and success to errors.
 */
namespace dortavel.geodesy.geosuite {
    internal enum LogMessageType {
        Information,
        Advice,
        Success,
        Warning,
        Error,
    }
}
