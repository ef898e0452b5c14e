// Stand-in for NetOffice.ExcelApi (not served by NuGet; it drives Excel, a host program that is not here), with the
// members that GeoSuite's Excel import calls. Opening a workbook reads all its worksheets through the served
// ExcelDataReader (.xls, .xlsx); ranges then address those cells as Excel does (1-based rows and columns, A1 addresses).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace NetOffice.ExcelApi.Enums
{
    public enum XlReferenceStyle
    {
        xlA1 = 1
    }
}

namespace NetOffice.ExcelApi
{
    using NetOffice.ExcelApi.Enums;

    /// <summary>There is no Excel window: Visible and DisplayAlerts are kept only.</summary>
    public class Application : IDisposable
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public bool DisplayAlerts { get; set; }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// Quit does nothing here, unlike NetOffice's, which closes the Excel application.
        /// </summary>
        public void Quit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string filename)
        {
            return new Workbook(filename);
        }
    }

    public class Workbook
    {
        internal Workbook(string filename)
        {
            FullName = Path.GetFullPath(filename);
            var sheets = new List<Worksheet>();
            using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                            values[i] = reader.GetValue(i);
                        rows.Add(values);
                    }
                    sheets.Add(new Worksheet(reader.Name, rows, reader.MergeCells ?? new CellRange[0]));
                }
                while (reader.NextResult());
            }
            Worksheets = new Sheets(sheets);
        }

        public string FullName { get; private set; }

        public Sheets Worksheets { get; private set; }
    }

    public class Sheets
    {
        private readonly List<Worksheet> _sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            _sheets = sheets;
        }

        public int Count
        {
            get { return _sheets.Count; }
        }

        /// <summary>The sheet at a 1-based index.</summary>
        public object this[int index]
        {
            get { return _sheets[index - 1]; }
        }
    }

    public class Worksheet
    {
        private readonly List<object[]> _rows;
        private readonly CellRange[] _mergeCells;

        internal Worksheet(string name, List<object[]> rows, CellRange[] mergeCells)
        {
            Name = name;
            _rows = rows;
            _mergeCells = mergeCells;
        }

        public string Name { get; private set; }

        /// <summary>The smallest range that holds every cell with a value (A1 on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                int firstRow = int.MaxValue, firstColumn = int.MaxValue, lastRow = 1, lastColumn = 1;
                for (int r = 0; r < _rows.Count; r++)
                    for (int c = 0; c < _rows[r].Length; c++)
                        if (_rows[r][c] != null)
                        {
                            firstRow = Math.Min(firstRow, r + 1);
                            firstColumn = Math.Min(firstColumn, c + 1);
                            lastRow = Math.Max(lastRow, r + 1);
                            lastColumn = Math.Max(lastColumn, c + 1);
                        }
                if (firstRow == int.MaxValue)
                    firstRow = firstColumn = 1;
                return new Range(this, firstRow, firstColumn, lastRow, lastColumn, Range.Kind.Cells);
            }
        }

        internal object GetValue(int row, int column)
        {
            return row <= _rows.Count && column <= _rows[row - 1].Length ? _rows[row - 1][column - 1] : null;
        }

        internal bool IsMerged(int row, int column)
        {
            return _mergeCells.Any(m => m.FromRow < row && row <= m.ToRow + 1 && m.FromColumn < column && column <= m.ToColumn + 1);
        }
    }

    /// <summary>
    /// A block of cells (1-based, inclusive). Like Excel's, a range seen through Rows or Columns counts, indexes and
    /// enumerates its rows or columns; otherwise its cells, row by row.
    /// </summary>
    public class Range : IEnumerable
    {
        internal enum Kind
        {
            Cells,
            Rows,
            Columns
        }

        private readonly Worksheet _sheet;
        private readonly int _lastRow, _lastColumn;
        private readonly Kind _kind;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn, Kind kind)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
            _kind = kind;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }

        public Range Rows
        {
            get { return new Range(_sheet, Row, Column, _lastRow, _lastColumn, Kind.Rows); }
        }

        public Range Columns
        {
            get { return new Range(_sheet, Row, Column, _lastRow, _lastColumn, Kind.Columns); }
        }

        public Range Cells
        {
            get { return new Range(_sheet, Row, Column, _lastRow, _lastColumn, Kind.Cells); }
        }

        public int Count
        {
            get
            {
                int rows = _lastRow - Row + 1, columns = _lastColumn - Column + 1;
                return _kind == Kind.Rows ? rows : _kind == Kind.Columns ? columns : rows * columns;
            }
        }

        public Range this[int index]
        {
            get
            {
                if (_kind == Kind.Rows)
                    return new Range(_sheet, Row + index - 1, Column, Row + index - 1, _lastColumn, Kind.Cells);
                if (_kind == Kind.Columns)
                    return new Range(_sheet, Row, Column + index - 1, _lastRow, Column + index - 1, Kind.Cells);
                int width = _lastColumn - Column + 1;
                return this[(index - 1) / width + 1, (index - 1) % width + 1];
            }
        }

        /// <summary>The cell at a row and column counted from this range's first cell.</summary>
        public Range this[int row, int column]
        {
            get { return new Range(_sheet, Row + row - 1, Column + column - 1, Row + row - 1, Column + column - 1, Kind.Cells); }
        }

        /// <summary>The value of the range's first cell.</summary>
        public object Value
        {
            // For a range of several cells Excel returns a two-dimensional array of all their
            // values; this stub gives only the first cell's value.
            get { return _sheet.GetValue(Row, Column); }
        }

        public object MergeCells
        {
            // Only the first cell is checked here; Excel returns null for a range that is partly
            // merged and partly not.
            get { return _sheet.IsMerged(Row, Column); }
        }

        /// <summary>
        /// The external argument is ignored here; Excel, when it is true, puts the workbook and
        /// sheet names before the address.
        /// </summary>
        public string get_AddressLocal(object rowAbsolute, object columnAbsolute, XlReferenceStyle referenceStyle, object external, object relativeTo)
        {
            string first = CellAddress(Row, Column, rowAbsolute, columnAbsolute);
            if (Row == _lastRow && Column == _lastColumn)
                return first;
            return first + ":" + CellAddress(_lastRow, _lastColumn, rowAbsolute, columnAbsolute);
        }

        private static string CellAddress(int row, int column, object rowAbsolute, object columnAbsolute)
        {
            string letters = "";
            for (int c = column; c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return (IsAbsolute(columnAbsolute) ? "$" : "") + letters + (IsAbsolute(rowAbsolute) ? "$" : "") + row;
        }

        private static bool IsAbsolute(object flag)
        {
            return flag == null || Convert.ToBoolean(flag);
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }
    }
}
