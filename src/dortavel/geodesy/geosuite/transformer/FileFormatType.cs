/*
 * Declares five file format kinds: Ascii, Binary, Image, ImageMetadata and Unknown.
 */
namespace dortavel.geodesy.geosuite.transformer
{
    /// <summary>
    /// Mögliche Dateiformattypen
    /// </summary>
    public enum FileFormatType
    {
        Ascii,
        Binary,
        Image,
        ImageMetadata,
        Unknown
    }
}
