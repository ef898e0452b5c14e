/*
 * Keeps saved import settings and reads worksheet data through an Excel instance driven by
 * NetOffice. A Favorite is either plain (one worksheet, an optional row range and links from line
 * types and fields to columns) or macro (several worksheets plus the names of other favourites).
 * It round-trips through a string array: entries 0 to 2 hold the backslash-terminated worksheet
 * list, row pair and favourite names, and each later entry holds one line type. ExcelWorkbook is
 * used in order: construct, Open, SetWorksheet, then list columns or rows or run ExecuteImport,
 * and finally Close.
 */
namespace dortavel.geodesy.fileeditor.SpecialParsers
{
    #region references

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Forms;

    using NetOffice.ExcelApi;
    using NetOffice.ExcelApi.Enums;
    using static dortavel.geodesy.fileeditor.GridEdit;

    using dortavel.geodesy.geosuite.transformer;


    #endregion

    [Serializable()]
    public class Favorite
    {
        #region fields

        private readonly string _name;
        private readonly int[] _excelRows;
        private readonly string _excelWorksheet;
        /// <summary>
        /// Holds null for macro favourites; in each link the field name at index i maps to the
        /// column name at the same index.
        /// </summary>
        private readonly FieldLink[] _fieldLinks;

        private readonly string _geosuiteFormat;

        /// <summary>
        /// When both this array and _favorites are non-null, the favourite counts as a macro (see
        /// IsMacro).
        /// </summary>
        private readonly string[] _excelWorksheets; // macro specific fields
        private readonly string[] _favorites;

        #endregion
        

        #region public members

        public string Name
        {
            get { return _name; }
        }

        public int[] ExcelRows
        {
            get { return _excelRows; }
        }

        public string ExcelWorksheetName
        {
            get { return _excelWorksheet; }
        }

        /// <summary>
        /// Builds a new nested dictionary on each call, keyed by line type and then by field, and
        /// gives an empty one when there are no links. If a link has a repeated line type or field,
        /// or fewer columns than fields, it throws inside the try, and that whole link is left out.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Links
        {
            get
            {
                var r = new Dictionary<string, Dictionary<string, string>>();
                foreach (FieldLink link in _fieldLinks ?? new FieldLink[0])
                {
                    try
                    {
                        var fieldColumns = new Dictionary<string, string>();
                        for (int j = 0; j < link.GeosuiteFieldNames.Length; j++)
                        {
                            fieldColumns.Add(link.GeosuiteFieldNames[j], link.ExcelColumnNames[j]);
                        }
                        r.Add(link.GeosuiteLineTypeName, fieldColumns);
                    }
                    catch (Exception)
                    {
                    }
                }
                return r;
            }
        }

        public string GeosuiteFileFormatName
        {
            get { return _geosuiteFormat; }
        }

        public string[] ExcelWorksheetNames
        {
            get { return _excelWorksheets; }
        }

        public string[] MacroFavoriteNames
        {
            get { return _favorites; }
        }

        public bool IsMacro
        {
            // The string-array constructor can set _favorites but leave _excelWorksheets null, for
            // example with a single worksheet, and such a favourite is not a macro.
            get { return (_excelWorksheets != null && _favorites != null); }
        }

        #endregion

        #region object creation

        private Favorite()
        {
        }

        /// <summary>
        /// Flattens the nested dictionary into FieldLink arrays in enumeration order, so fields and
        /// columns stay paired by index. A null links argument makes the foreach throw, and
        /// _geosuiteFormat stays null.
        /// </summary>
        public Favorite(
            string name,
            string excelWorksheet,
            int[] excelRows,
            Dictionary<string, Dictionary<string, string>> links)
        {
            _name = name;
            _excelRows = excelRows;
            _excelWorksheet = excelWorksheet;
            _excelWorksheets = null;
            _favorites = null;
            var linkList = new List<FieldLink>();
            foreach (var pair in links)
            {
                var fields = new List<string>();
                var columns = new List<string>();
                foreach (var link in pair.Value)
                {
                    fields.Add(link.Key);
                    columns.Add(link.Value);
                }
                linkList.Add(new FieldLink(pair.Key, fields.ToArray(), columns.ToArray()));
            }
            _fieldLinks = linkList.ToArray();
        }

        /// <summary>
        /// Builds a macro favourite, which has no field links and no single worksheet.
        /// </summary>
        public Favorite(
            string name,
            string geosuiteFormat,
            string[] excelWorksheets,
            int[] excelRows,
            string[] favoriteNames)
        {
            _name = name;
            _geosuiteFormat = geosuiteFormat;
            _excelRows = excelRows;
            _excelWorksheet = null;
            _excelWorksheets = excelWorksheets;
            _favorites = favoriteNames;
            _fieldLinks = null;
        }

        /// <summary>
        /// Reads the array written by ToString and needs at least three entries, otherwise the
        /// index access throws. Each entry ends with a backslash, so its split has an empty last
        /// element: "Sheet1\" gives ["Sheet1", ""].
        /// </summary>
        public Favorite(string name, string[] favoriteData)
        {
            _name = name;
            // A backslash-separated list with one entry, or any list stored without macro favourite
            // names, gives a plain favourite's single worksheet from its first entry, and one with
            // several entries fills the macro worksheet list instead.
            var excelWs = favoriteData[0].Split('\\');
            if (excelWs.Length == 1 || favoriteData[2] == "")
            {
                _excelWorksheet = excelWs[0];
            }
            else if (excelWs.Length > 1)
            {
                _excelWorksheets = excelWs;
            }
            try
            {
                // "-1\-1\" stands for no row limit and gives null. "12\40\" gives {12, 40}. Text
                // that is not a number, or a missing second value, throws and is also read as
                // null.
                var rows = favoriteData[1].Split('\\');
                if (rows[0] == "-1" && rows[1] == "-1")
                {
                    _excelRows = null;
                }
                else
                {
                    _excelRows = new int[2]
                    {
                        Convert.ToInt32(rows[0]),
                        Convert.ToInt32(rows[1])
                    };
                }
            }
            catch (Exception)
            {
                _excelRows = null;
            }
            if (favoriteData[2] == "")
            {
                _favorites = null;
            }
            else
            {
                // The trailing backslash leaves an empty last name in the array.
                _favorites = favoriteData[2].Split('\\');
            }
            if (favoriteData.Length > 3)
            {
                var linkList = new List<FieldLink>();
                // An entry such as "Line\F1\A\F2\C\" splits into six parts. With j = 1 and 3 this
                // pairs (F1, A) and (F2, C), and the bound of Length - 1 skips the trailing empty
                // part and any field left without a column.
                for (int i = 3; i < favoriteData.Length; i++)
                {
                    try
                    {
                        var parts = favoriteData[i].Split('\\');
                        string linename = parts[0];
                        var fields = new List<string>();
                        var columns = new List<string>();
                        for (int j = 1; j < parts.Length - 1; j += 2)
                        {
                            fields.Add(parts[j]);
                            columns.Add(parts[j + 1]);
                        }
                        linkList.Add(new FieldLink(linename, fields.ToArray(), columns.ToArray()));
                    }
                    catch (Exception)
                    {
                    }
                }
                // A list with no links gives null, not an empty array, in line with the other
                // constructors; the Links getter accepts either.
                if (linkList.Count > 0)
                {
                    _fieldLinks = linkList.ToArray();
                }
                else
                {
                    _fieldLinks = null;
                }
            }
            else
            {
                _fieldLinks = null;
            }
        }

        /// <summary>
        /// Builds the form that the string-array constructor reads. This method hides
        /// object.ToString instead of overriding it, so it only runs when called through a
        /// Favorite-typed reference. Favourite names are written only for macros, and links only
        /// for plain favourites.
        /// </summary>
        public string[] ToString()
        {
            var r = new List<string>();
            try
            {
                string excelWs = "";
                if (IsMacro)
                {
                    for (int i = 0; i < _excelWorksheets.Length; i++)
                    {
                        excelWs += _excelWorksheets[i] + "\\";
                    }
                }
                else
                {
                    excelWs = _excelWorksheet + "\\";
                }
                r.Add(excelWs);

                var rows = "-1\\-1\\";
                if (_excelRows != null)
                {
                    rows = _excelRows[0] + "\\" + _excelRows[1] + "\\";
                }
                r.Add(rows);

                string favoritesString = "";
                // A non-macro favourite that still has favourite names writes an empty entry here,
                // so those names are not stored.
                if (IsMacro && _favorites != null)
                {
                    for (int i = 0; i < _favorites.Length; i++)
                    {
                        favoritesString += _favorites[i] + "\\";
                    }
                }
                r.Add(favoritesString);

                if (!IsMacro && _fieldLinks != null)
                {
                    foreach (FieldLink link in _fieldLinks)
                    {
                        string templ = "";
                        try
                        {
                            templ = link.GeosuiteLineTypeName + "\\";
                            for (int i = 0; i < link.GeosuiteFieldNames.Length; i++)
                            {
                                templ += link.GeosuiteFieldNames[i] + "\\" + link.ExcelColumnNames[i] + "\\";
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // The text is added even when the loop throws, so a broken link can be
                        // stored as its line name alone.
                        r.Add(templ);
                    }
                }
            }
            catch (Exception)
            {
                r = null;
            }
            return r.ToArray();
        }

        #endregion

        #region private classes

        [Serializable()]
        internal class FieldLink
        {
            private readonly string _geosuiteLineTypeName;
            private readonly string[] _geosuiteFieldNames;
            private readonly string[] _excelColumnNames;

            internal string GeosuiteLineTypeName
            {
                get { return _geosuiteLineTypeName; }
            }

            internal string[] GeosuiteFieldNames
            {
                get { return _geosuiteFieldNames; }
            }

            internal string[] ExcelColumnNames
            {
                get { return _excelColumnNames; }
            }

            private FieldLink()
            {
            }

            internal FieldLink(string lineType, string[] fields, string[] columns)
            {
                _geosuiteLineTypeName = lineType;
                _geosuiteFieldNames = fields;
                _excelColumnNames = columns;
            }
        }

        #endregion
    }

    /// <summary>
    /// Owns one Excel application instance, which stays running until Close is called.
    /// </summary>
    internal class ExcelWorkbook
    {
        private NetOffice.ExcelApi.Application _excelApplication;
        private Workbook _workbook;
        private Worksheet _worksheet;

        internal string FileName
        {
            get { return _workbook.FullName; }
        }

        internal string CurrentWorksheet
        {
            get { return _worksheet.Name; }
        }

        internal ExcelWorkbook()
        {
            _excelApplication = new NetOffice.ExcelApi.Application();
            // Turning off alerts stops Excel dialogs, such as save prompts, from blocking
            // automated Open and Quit calls.
            _excelApplication.DisplayAlerts = false;
        }

        /// <summary>
        /// Returns false when Excel throws or returns no workbook instead of passing the error on.
        /// </summary>
        internal bool Open(string filename, bool readOnly, bool visible)
        {
            try
            {
                _excelApplication.Visible = visible;
                _workbook = _excelApplication.Workbooks.Open(filename);
                return _workbook != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal string[] GetSheetNames()
        {
            var r = new List<string>();
            if (_workbook != null)
            {
                // The Worksheets collection starts at index 1. The exact type check leaves out
                // sheets that are not worksheets, such as chart sheets.
                for (int i = 1; i <= _workbook.Worksheets.Count; i++)
                {
                    if (_workbook.Worksheets[i].GetType() == typeof(Worksheet))
                    {
                        Worksheet worksheet = (Worksheet)_workbook.Worksheets[i];
                        r.Add(worksheet.Name);
                        worksheet = null;
                    }
                }
            }
            return r.ToArray();
        }

        internal void SetVisible(bool visible)
        {
            try
            {
                _excelApplication.Visible = visible;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// If no name matches, _worksheet keeps its earlier value, which is null if it was never
        /// set, so later members that use it throw.
        /// </summary>
        internal void SetWorksheet(string worksheetName)
        {
            for (int i = 1; i <= _workbook.Worksheets.Count; i++)
            {
                if (_workbook.Worksheets[i].GetType() == typeof(Worksheet))
                {
                    Worksheet worksheet = (Worksheet)_workbook.Worksheets[i];
                    if (worksheet.Name.CompareTo(worksheetName) == 0)
                    {
                        _worksheet = worksheet;
                        break;
                    }
                }
            }
        }

        internal string[] GetUsedColumnNames()
        {
            var r = new List<string>();
            foreach (Range range in _worksheet.UsedRange.Columns)
            {
                try
                {
                    // An absolute address such as "$C$1:$C$20" splits on ':' and '$' into ["",
                    // "C", "1", "", "C", "20"], so index 1 is the column letter, even for a
                    // one-cell "$C$1".
                    var name = range.get_AddressLocal(1, 1, XlReferenceStyle.xlA1, null, range).Split(new char[] { ':', '$' })[1];
                    string additionalText = "";
                    try
                    {
                        // Uses the first non-empty cell as the header, but a merged cell does not
                        // end the search. A merged title "Survey" over "East" gives "C (East)",
                        // while a plain "East" found first gives "C (East)" and stops.
                        for (int i = 1; i <= range.Cells.Count; i++)
                        {
                            if (range.Cells[i].Value != null && range.Cells[i].Value.ToString() != "")
                            {
                                additionalText = " (" + range.Cells[i].Value.ToString() + ")";
                                if (range.Cells[i].MergeCells.Equals(false))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    r.Add(name + additionalText);
                }
                catch (Exception)
                {
                }
            }
            return r.ToArray();
        }

        internal string[] GetUsedRowNames()
        {
            var r = new List<string>();
            foreach (Range range in _worksheet.UsedRange.Rows)
            {
                try
                {
                    // A row address such as "$A$5:$F$5" splits into ["", "A", "5", ...], so index
                    // 2 is the row number.
                    var name = range.get_AddressLocal(1, 1, XlReferenceStyle.xlA1, null, range).Split(new char[] { ':', '$' })[2];
                    r.Add(name);
                }
                catch (Exception)
                {
                }
            }
            return r.ToArray();
        }

        /// <summary>
        /// Takes the labels from GetUsedColumnNames and a sheet row range, or null for every used
        /// row. It returns one dictionary per row that is not empty, keyed by label, and reports
        /// each failed read as a warning instead of throwing.
        /// </summary>
        internal List<Dictionary<string, object>> ExecuteImport(
            int[] rows, string[] columns, CultureInfo culture, out WarningMessage[] warnings)
        {
            var r = new List<Dictionary<string, object>>();
            var warningList = new List<WarningMessage>();
            // find columns
            Range su = _worksheet.UsedRange;
            var colIds = new List<int>();
            foreach (string col in columns)
            {
                var columnLetter = col;
                if (col.IndexOf(" (") > -1)
                {
                    // Removes the header text that GetUsedColumnNames added, so that "D (Height)"
                    // matches column "D".
                    columnLetter = col.Substring(0, col.IndexOf(" ("));
                }
                int firstColumn = -1;
                foreach (Range c in su.Columns)
                {
                    if (firstColumn == -1) firstColumn = c.Column;
                    try
                    {
                        string searchName = c.get_AddressLocal(1, 1, XlReferenceStyle.xlA1, null, c).Split(new char[] { ':', '$' })[1];
                        if (columnLetter.CompareTo(searchName) == 0)
                        {
                            // Stores a 1-based position inside the used range, not a sheet column
                            // number: with a used range starting at B, column D gives 4 - 2 + 1 =
                            // 3.
                            colIds.Add(c.Column - firstColumn + 1);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // read content
            Range rowRange = su.Rows;
            int fromRow = 1, toRow = rowRange.Rows.Count;
            if (rows != null)
            {
                try
                {
                    // Converts sheet row numbers into positions within the used range. With a used
                    // range over rows 3 to 50 and rows {10, 20}: fromRow = 1 + 10 - 3 = 8, toRow =
                    // 48 - (50 - 20) = 18, which is sheet row 20. If this fails, the whole range
                    // is read.
                    fromRow = 1 + rows[0] - rowRange.Rows[1].Row;
                    toRow = rowRange.Rows.Count - (rowRange.Rows[rowRange.Rows.Count].Row - rows[1]);
                }
                catch (Exception)
                {
                }
            }
            for (int i = fromRow; i <= toRow; i++)
            {
                Range currentRow = su.Rows[i];
                var content = new Dictionary<string, object>();
                // A row is kept only if at least one selected cell has a value that is not null.
                bool empty = true;
                for (int j = 0; j < colIds.Count; j++)
                {
                    int searchId = colIds[j];
                    // Gives a fallback position in the form "(row/offset)" for the warning text,
                    // used when the read fails before the A1 address is found.
                    string currentPos = "(" + currentRow.Row + "/" + searchId + ")";
                    try
                    {
                        // Two columns with the same label make Add throw, and this is reported as
                        // a read warning for that cell.
                        content.Add(columns[j], currentRow.Cells[1, searchId].Value);
                        if (empty && currentRow.Cells[1, searchId].Value != null) empty = false;
                        currentPos = currentRow.Cells[1, searchId].get_AddressLocal(1, 1, XlReferenceStyle.xlA1, null, null);
                    }
                    catch (Exception)
                    {
                        warningList.Add(new WarningMessage(MessageType.ValueNotAllowed,
                            LangResx.GetString("exce_msgReadValueError", culture).Replace("{NAME}", currentPos),
                            null, MessageSource.Import,
                            LangResx.GetString("exce_msgReadSource", culture)
                            .Replace("{FILE}", FileName).Replace("{SHEET}", _worksheet.Name), MessageImportance.Warning, -1));
                    }
                }
                if (!empty) r.Add(content);
            }
            warnings = warningList.ToArray();
            return r;
        }

        /// <summary>
        /// Quits Excel and frees the wrapper. Because alerts are off, no save prompt is shown, and
        /// any error during shutdown is ignored.
        /// </summary>
        internal void Close()
        {
            try
            {
                if (_excelApplication != null)
                {
                    _excelApplication.Quit();
                    _excelApplication.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
