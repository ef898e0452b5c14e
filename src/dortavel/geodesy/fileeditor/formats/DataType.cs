using System;



namespace dortavel.geodesy.fileeditor.formats
{
    /// <summary>
    /// Schlüsselattribute <br />
    /// </summary>
    public enum KeyAttribute
    {
        None = 0,

        Ident = 1,

        /// <summary>
        /// Diff_ members are these values plus 10, so 2, 3 and 4 map to 12, 13 and 14; keep that
        /// offset when adding axes.
        /// </summary>
        CoordE_X_Lon = 2,

        CoordN_Y_Lat = 3,

        CoordH_Z = 4,

        Measure = 5,

        Comment = 6,

        Diff_CoordE_X_Lon = 12,

        Diff_CoordN_Y_Lat = 13,

        Diff_CoordH_Z = 14,
    }

    /// <summary>
    /// Datentyp von Attributen <br />
    ///     - String <br />
    ///     - StringList <br />
    ///     - EditableStringList <br />
    ///     - Bool <br />
    ///     - Double <br />
    ///     - Int32 <br />
    ///     - Null <br />
    ///     - DoubleOrF <br />
    ///     - Date <br />
    ///     - DateTime <br />
    ///     - Time <br />
    /// </summary>
    internal enum DataType
    {
        /// <summary>
        /// Numbering is not in declaration order: EditableStringList is 9 and Time is 10, so match
        /// members by value, not position.
        /// </summary>
        String = 0,
        StringList = 1, // e.g.: S|R|D
        EditableStringList = 9,
        Bool = 2,
        Double = 3,
        Int32 = 4,
        Null = 5,
        DoubleOrF = 6,
        Date = 7,
        DateTime = 8,
        Time = 10
    }

    /// <summary>
    /// Masseinheiten
    /// 
    /// Abstände       :
    /// Winkel         :
    /// Konstanten     :
    /// Sonstige       :
    /// </summary>
    internal enum DataUnit
    {
        /// <summary>
        /// no unit is defined
        /// </summary>
        Undefined,

        /// <summary>
        /// Abstand in Kilometer
        /// </summary>
        km,

        /// <summary>
        /// Abstand in Meter
        /// </summary>
        m,

        /// <summary>
        /// Abstand in Centimeter
        /// </summary>
        cm,

        /// <summary>
        /// Abstand in Millimeter
        /// </summary>
        mm,

        /// <summary>
        /// Winkel in Degree
        /// </summary>
        deg,

        /// <summary>
        /// Winkel in Minute
        /// </summary>
        min,

        /// <summary> 
        /// Winkel in Sekunde
        /// </summary>
        sec,

        /// <summary> 
        /// Winkel in Gon - engl gradian
        /// </summary>
        gon,

        /// <summary> 
        /// Winkel in cc
        /// </summary>
        cc = 10,

        /// <summary> 
        /// Konstante in ppm
        /// </summary>
        ppm = 11
    }
}
