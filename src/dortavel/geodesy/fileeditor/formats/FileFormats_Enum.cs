/*
 * Declares two internal enums, for import and export link type, that share the same three member
 * names and values 0 to 2.
 */
namespace dortavel.geodesy.fileeditor.formats
{
    /// <summary>
    /// Importlinktyp <br />
    /// </summary>
    internal enum ImportLinkType
    {
        KeyAttributes     = 0,
        CorrespondanceList=1,
        SameAttributeNames=2
    }

    /// <summary>
    /// Exportlinktyp <br />
    /// </summary>
    internal enum ExportLinkType
    {
        KeyAttributes= 0,
        CorrespondanceList=1,
        SameAttributeNames=2
    }
}
