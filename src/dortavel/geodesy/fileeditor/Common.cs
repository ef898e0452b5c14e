using System.Windows.Forms;

namespace dortavel.geodesy.fileeditor
{
    /// <summary>
    /// Values are stored explicitly and leave gaps at 7 and 8, so a new kind needs an unused number
    /// rather than the next free position.
    /// </summary>
    public enum FileType
    {
        Unknown = 0, // do not use in app
        // mandatory for import
        Coordinates = 1,
        Measures = 2,
        // mandatory for export
        CalculationSettings = 3,
        CalculationProtocol = 4,
        CalculationLog = 5,
        Drawing = 6,
        // optional
        HtmlDocument = 9,
        OtherText = 10,
        CoordinateDifferences = 11,
        KmlDocument = 12,
    }
    /// <summary>
    /// No explicit values, so reordering members changes the numbers of the existing ones.
    /// </summary>
    public enum FindInMode
    {
        CurrentFile,
        CurrentColumn,
        CurrentSelection,
        LineType,
        AllFiles
    }
}
