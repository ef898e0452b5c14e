/*
 * Declares internal option enums for file formats: XML node kind, column header mode, clipboard
 * paste mode, read-only mode and visibility.
 */
using System;




namespace dortavel.geodesy.fileeditor.formats
{
    #region common enums

    internal enum XmlType
    {
        Element = 0,
        Attribute = 1,
        NodeAsLineType = 2
    }

    internal enum ColumnHeadersMode
    {
        MainTypeOrChange= 0,
        OnEveryChange = 1
    }

    internal enum ClipboardPasteMode
    {
        Range = 0,
        Cell = 1,
        None = 2
    }

    /// <summary>
    /// A zero-initialised field of this type defaults to ReadWrite, the member with value 0.
    /// </summary>
    internal enum ReadonlyMode
    {
        ReadWrite = 0,
        ReadonlyByDefault = 1,
        ReadonlyLocked = 2
    }

    internal enum Visibility
    {
        Normal = 0,
        Small = 1,
        Hidden = 2
    }

    #endregion
}
