using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Globalization;

using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.transformer;


namespace dortavel.geodesy.fileeditor
{
    /// <summary>
    /// Imports a spreadsheet or GSI file by appending lines to the end of the grid. Warnings about
    /// individual values and lines are collected for the caller, while fatal errors are shown
    /// directly in message boxes.
    /// </summary>
    class FileImporter
    {
        private string _filename;
        private GridEdit _grid;
        private List<WarningMessage> _warningsList;
        
        
        // ********** standard methods **********
        #region "standard methods"
        
        internal FileImporter(string filename, GridEdit grid)
        {
            _filename = filename;
            _grid = grid;
        }

        /// <summary>
        /// Returns true if the import ran. formatDescr names the detected format, and warnings
        /// holds the messages collected during this run.
        /// </summary>
        internal bool Execute(out string formatDescr, out WarningMessage[] warnings)
        {
            _warningsList = new List<WarningMessage>();
            string formatType = DetectFormat();
            bool ok = false;
            switch (formatType)
            {
                case "XLS":
                    ok = ImportExcel();
                    break;
                case "GSI":
                    // GSI files import only into a coordinate or measurement grid. For any other
                    // file type, ok stays false and no warning is added.
                    if (_grid.GetFileType() == FileType.Coordinates)
                        ok = ImportLeicaGsiKoo();
                    else if (_grid.GetFileType() == FileType.Measures)
                        ok = ImportLeicaGsiMes();
                    break;
                default:
                    _warningsList.Add(new WarningMessage(MessageType.FileFormatError, 
                        GridEdit.LangResx.GetString("filecmp_msgUnsupportedFormat", _grid.Culture),
                        _filename, MessageSource.Open, null));
                    ok = false;
                    break;
            }

            // The format key is built in title case, for example "GSI" becomes
            // "fileimp_msgFormatGsi" and "UNKNOWN" becomes "fileimp_msgFormatUnknown".
            formatDescr = GridEdit.LangResx.GetString("fileimp_msgFormat" + formatType.Substring(0, 1).ToUpper() + formatType.Substring(1).ToLower(), _grid.Culture);
            warnings = _warningsList.ToArray();

            return ok;
        }

        /// <summary>
        /// Returns "XLS", "GSI" or "UNKNOWN". The file is opened only when the extension is not a
        /// spreadsheet one.
        /// </summary>
        private string DetectFormat()
        {
            // Spreadsheets are recognised only by the .xls or .xlsx extension. All other files are
            // checked by content.
            string extension = Path.GetExtension(_filename).ToUpper();
            if (extension.CompareTo(".XLS") == 0 || extension.CompareTo(".XLSX") == 0)
            {
                return "XLS";
            }

            FileStream fs = null;
            StreamReader tr = null;

            try
            {
                fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                tr = new StreamReader(fs, Encoding.ASCII);

                char[] buf = new char[25];
                string headerline = null;

                // 24 characters cover a complete first block of the 16-character variant. A
                // leading '*' takes one more read, so the block still fits the 25-character
                // buffer.
                tr.ReadBlock(buf, 0, 24);

                if (buf[0] == '*')
                {
                    tr.ReadBlock(buf, 24, 1);
                }
                headerline = new string(buf).TrimStart(new char[] { '*' });

                // A GSI file must start with code 11 or 41, have '+' at index 6, and have a space
                // after the 8- or 16-character data field.
                if (headerline.Substring(0, 2).CompareTo("11") == 0 ||
                    headerline.Substring(0, 2).CompareTo("41") == 0)
                {
                    if (headerline.Substring(6, 1).CompareTo("+") == 0)
                    {
                        if (headerline.Substring(15, 1).CompareTo(" ") == 0 ||
                           headerline.Substring(23, 1).CompareTo(" ") == 0)
                            return "GSI";
                    }
                }
            }
            catch (Exception)
            {
            }

            if (tr != null)
                tr.Close();
            if (fs != null)
                fs.Close();

            return "UNKNOWN";
        }
        #endregion


        // ********** import methods **********
        #region "import methods"

        private bool ImportExcel()
        {
            bool ok = false;
            dortavel.geodesy.fileeditor.SpecialParsers.ExcelWorkbook excel = null;
            
            try
            {
                // Creating the workbook fails when the spreadsheet application cannot be started.
                // The user is told, and false is returned.
                excel = new dortavel.geodesy.fileeditor.SpecialParsers.ExcelWorkbook();
            }
            catch (Exception)
            {
                MessageBox.Show(GridEdit.LangResx.GetString("exce_msgExcelNotFound", _grid.Culture).Replace("\\n", "\n"),
                    GridEdit.LangResx.GetString("warn_msgTypeSoftwareLimitation", _grid.Culture),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // WaitCursor is reset before the modal dialog opens, so the dialog shows the normal
            // cursor.
            _grid.Cursor = Cursors.WaitCursor;

            if (excel.Open(_filename, true, false))
            {
                dortavel.geodesy.fileeditor.SpecialParsers.ExcelImportWindow frm = new
                    dortavel.geodesy.fileeditor.SpecialParsers.ExcelImportWindow(_grid.FileManager, ref excel, _grid.Culture);
                _grid.Cursor = Cursors.Default;
                if (frm.ShowDialog(_grid.ParentForm) == DialogResult.OK)
                {
                    try
                    {
                        string[] sheets = frm.GetExcelWorksheets();
                        int[] excelRows = frm.GetExcelFirstLastRows();
                        Dictionary<string, Dictionary<string, string>>[] fieldLinks = frm.GetFieldLinks();

                        if (sheets is null || sheets.Length == 0 ||
                            fieldLinks is null || fieldLinks.Length == 0)
                        {
                            _grid.Cursor = Cursors.Default;
                            MessageBox.Show(GridEdit.LangResx.GetString("grid_msgFileImportSettingsError", _grid.Culture).Replace("{FILE}", _filename),
                                GridEdit.LangResx.GetString("warn_msgTypeUnknown", _grid.Culture),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            _grid.SuspendLayout();
                            int lineCounter = 0;

                            int firstInsert = -1;
                            int removeEmptyLine = -1;
                            // An existing single row that still holds only default values is
                            // removed once the first line is imported, so the import does not
                            // leave a blank row on top. The row is kept when nothing is imported.
                            if (_grid.grid.RowsCount - _grid.grid.FixedRows == 1)
                            {
                                try
                                {
                                    FileLine line = _grid.FileManager.Lines[_grid.FileManager.Lines.Count - 1];
                                    bool emptyLine = false;
                                    for (int i = 0; i < line.Attributes.Length; i++)
                                    {
                                        // Despite its name, emptyLine is set to true when some
                                        // attribute differs from its default. Such a row is kept.
                                        if (line.Attributes[i] is not null && line.Attributes[i].ToString() != line.Type.Attributes[i].DefaultValue)
                                        {
                                            emptyLine = true;
                                            break;
                                        }
                                    }
                                    if (!emptyLine)
                                        removeEmptyLine = _grid.grid.RowsCount - 1;
                                }
                                catch (Exception)
                                { }
                            }

                            foreach (string tmpSheet in sheets)
                            {
                                excel.SetWorksheet(tmpSheet);
                                foreach (Dictionary<string, Dictionary<string, string>> tmpLinks in fieldLinks)
                                {
                                    List<string> excelFields = new();
                                    foreach (string fileType in tmpLinks.Keys)
                                    {
                                        foreach (string field in tmpLinks[fileType].Values)
                                        {
                                            // Values starting with a quote are literal constants,
                                            // not column names, so they are not requested from the
                                            // sheet.
                                            if (!field.StartsWith("\"") && !excelFields.Contains(field))
                                                excelFields.Add(field);
                                        }
                                    }

                                    WarningMessage[] excelWarnings = null;
                                    List<Dictionary<string, object>> excelLines = excel.ExecuteImport(excelRows, excelFields.ToArray(), _grid.Culture, out excelWarnings);
                                    if (excelWarnings != null)
                                    {
                                        foreach (WarningMessage msg in excelWarnings)
                                            _warningsList.Add(new WarningMessage(msg.Type, msg.Message, _grid.FileManager.Path, msg.Source, msg.SourceDetail, msg.Importance, _grid.grid.RowsCount + msg.FileObjectId));
                                    }

                                    foreach (Dictionary<string, object> excelLine in excelLines)
                                    {
                                        foreach (string fileType in tmpLinks.Keys)
                                        {
                                            FileLineType lineType = _grid.FileFormat.GetLineTypeByName(fileType);
                                            if (lineType is not null)
                                            {

                                                bool lineOk = false;
                                                object[] attrObjects = new object[lineType.Attributes.Count];
                                                for (int i = 0; i < attrObjects.Length; i++)
                                                {
                                                    FileAttribute lineAttr = lineType.Attributes[i];

                                                    if (lineAttr.DefaultValue is not null)
                                                        attrObjects[i] = _grid.FileManager.ToType(lineAttr.DefaultValue, lineAttr.DataType);
                                                    else
                                                        attrObjects[i] = null;

                                                    // Read-only attributes keep their default value even
                                                    // when a column is linked to them.
                                                    if (!lineAttr.Readonly && tmpLinks[fileType].ContainsKey(lineAttr.Name))
                                                    {
                                                        try
                                                        {
                                                            string excelColumn = tmpLinks[fileType][lineAttr.Name];
                                                            object value = null;
                                                            if (excelColumn.StartsWith("\""))
                                                                value = excelColumn.Trim(new char[] { '"' });
                                                            else
                                                                value = excelLine[excelColumn];
                                                            attrObjects[i] = _grid.FileManager.ToType(value, lineAttr.DataType);
                                                            // A line is added only if at least one linked
                                                            // attribute gives a non-empty value. Rows whose
                                                            // defaults are the only content are skipped.
                                                            if (attrObjects[i] is not null && attrObjects[i].ToString() != "")
                                                                lineOk = true;
                                                        }
                                                        catch (Exception)
                                                        {
                                                            _warningsList.Add(new WarningMessage(MessageType.ValueNotAllowed,
                                                                GridEdit.LangResx.GetString("grid_msgImportTypeError", _grid.Culture).Replace("{NAME}", lineAttr.Description),
                                                                _grid.FileManager.Path, MessageSource.Open,
                                                                GridEdit.LangResx.GetString("exce_msgReadSource", _grid.Culture).Replace("{FILE}", excel.FileName).Replace("{SHEET}", excel.CurrentWorksheet),
                                                                MessageImportance.Warning, _grid.FileManager.Lines.Count));
                                                        }
                                                    }
                                                }

                                                if (lineOk)
                                                {
                                                    // One spreadsheet row can produce one grid line per
                                                    // linked line type.
                                                    FileLine newLine = new(ref lineType, attrObjects);
                                                    _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                                    lineCounter++;
                                                    if (lineCounter == 1)
                                                    {
                                                        // The placeholder row is removed after the first
                                                        // insert, not before, so the grid never becomes
                                                        // empty when nothing is imported.
                                                        if (removeEmptyLine > -1)
                                                            _grid.RemoveLine(removeEmptyLine, true);
                                                        if (lineCounter == 1)
                                                            firstInsert = _grid.FileManager.Lines.Count - 1;
                                                    }
                                                }
                                            }
                                            else
                                                _warningsList.Add(new WarningMessage(MessageType.FileContentError,
                                                    GridEdit.LangResx.GetString("exce_msgLineTypeNotFound", _grid.Culture).Replace("{NAME}", fileType).Replace("{FORMAT}", _grid.FileFormat.Name),
                                                    _grid.FileManager.Path, MessageSource.Open,
                                                    GridEdit.LangResx.GetString("exce_msgReadSource", _grid.Culture).Replace("{FILE}", _filename).Replace("{SHEET}", tmpSheet),
                                                    MessageImportance.Warning, _grid.FileManager.Lines.Count));
                                        }
                                    }
                                }
                            }

                            if (firstInsert > -1)
                                _grid.SetSelection(new int[] { firstInsert }, true, true, true);
                            _grid.ResumeLayout();
                            try
                            {
                                if (_grid.CadControl is not null)
                                    _grid.CadControl.Redraw();
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
                // ok becomes true once the workbook opens, even if the dialog was cancelled or the
                // import itself failed.
                frm.Dispose();
                frm = null;
                ok = true;
            }
            else
            {
                _grid.Cursor = Cursors.Default;
                MessageBox.Show(GridEdit.LangResx.GetString("grid_msgFileOpenError", _grid.Culture).Replace("{FILE}", _filename),
                    GridEdit.LangResx.GetString("warn_msgTypeFileAccessError", _grid.Culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // The workbook is closed on both paths once it was created. Exceptions from the import
            // are caught inside, so this line is always reached.
            excel.Close();
            return ok;
        }

        /// <summary>
        /// Builds one coordinate line, text line or warning per GSI record. The user first chooses
        /// whether target coordinates, station coordinates or both are taken.
        /// </summary>
        private bool ImportLeicaGsiKoo()
        {
            FileStream fs = null;
            StreamReader tr = null;
            bool ok = false;

            _grid.Cursor = Cursors.WaitCursor;

            try
            {
                fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                tr = new StreamReader(fs, Encoding.ASCII);

                int dataBlocks = -1;
                char[] buf = new char[24];
                string tmpLineStart = null;

                if (tr.Peek() == '*')
                    tr.Read();

                // The first block decides the data width. A '+' or '-' sign at index 6 followed by
                // a space at index 15 means 8 data characters. Otherwise, the space must sit at
                // index 23 for 16 characters, or the file is rejected.
                tr.ReadBlock(buf, 0, 16);
                tmpLineStart = new string(buf);
                if (tmpLineStart.Substring(6, 1).CompareTo("+") == 0 &&
                    tmpLineStart.Substring(15, 1).CompareTo(" ") == 0)
                    dataBlocks = 8;
                else
                {
                    tr.ReadBlock(buf, 16, 8);
                    tmpLineStart = new string(buf);
                    if (tmpLineStart.Substring(6, 1).CompareTo("+") == 0 &&
                        tmpLineStart.Substring(23, 1).CompareTo(" ") == 0)
                        dataBlocks = 16;
                    else
                        throw new Exception();
                }

                FileLineType[] lineTypeKoos = _grid.FileFormat.GetLineTypesByContent(true,
                    FileLineType.LineContentType.CoordPK, FileLineType.LineContentType.CoordPE);
                FileLineType lineTypeKoo = null;
                // When several coordinate line types match, the CoordPK type is preferred.
                // Otherwise the first match is used.
                if (lineTypeKoos.Length == 1)
                    lineTypeKoo = lineTypeKoos[0];
                else if (lineTypeKoos.Length > 0)
                {
                    for (int i = 0; i < lineTypeKoos.Length; i++)
                    {
                        if (lineTypeKoos[i].ContentType == FileLineType.LineContentType.CoordPK)
                        {
                            lineTypeKoo = lineTypeKoos[i];
                            break;
                        }
                    }
                    if (lineTypeKoo is null)
                        lineTypeKoo = lineTypeKoos[0];
                }

                // This indexes [0] with no length check, so a format without a text line type
                // throws. The general catch reports that as a parsing error.
                FileLineType lineTypeText = _grid.FileFormat.GetLineTypesByContent(true,
                    FileLineType.LineContentType.Text)[0];

                // If the format has no coordinate line type, nothing is imported, but the method
                // still reports success.
                if (lineTypeKoo is not null)
                {

                    _grid.Cursor = Cursors.Default;
                    InputBox iBox = new(GridEdit.LangResx.GetString("inpu_btnOk", _grid.Culture), GridEdit.LangResx.GetString("inpu_btnCancel", _grid.Culture));
                    iBox.Width = 550;
                    // The choice defaults to the last saved setting: 0 ALL, 1 TARGET, 2 STATION.
                    // It is stored again below.
                    if (iBox.ShowDialog(
                            GridEdit.LangResx.GetString("inpu_msgGsiImportCoords", _grid.Culture),
                            GridEdit.LangResx.GetString("inpu_msgGsiImportKoo", _grid.Culture),
                            new string[] {
                                    GridEdit.LangResx.GetString("inpu_msgGsiImportCoordsAll", _grid.Culture),
                                    GridEdit.LangResx.GetString("inpu_msgGsiImportCoordsTarget", _grid.Culture),
                                    GridEdit.LangResx.GetString("inpu_msgGsiImportCoordsStation", _grid.Culture)},
                            new string[] { "ALL", "TARGET", "STATION" }, Properties.Settings.Default.LastGsiKooImportCoord, false) != DialogResult.OK)
                    {
                        _warningsList.Add(new WarningMessage(MessageType.OperationCancelled, GridEdit.LangResx.GetString("fileimp_msgCancel", _grid.Culture),
                                    _grid.FileManager.Path, MessageSource.Open, GridEdit.LangResx.GetString("fileimp_msgFormatGsi", _grid.Culture), MessageImportance.Information));
                        return false;
                    }

                    bool withStation = false;
                    bool withTargets = false;
                    switch (iBox.InputKey)
                    {
                        case "TARGET":
                            withTargets = true;
                            Properties.Settings.Default.LastGsiKooImportCoord = 1;
                            break;
                        case "STATION":
                            withStation = true;
                            Properties.Settings.Default.LastGsiKooImportCoord = 2;
                            break;

                        default:
                            withStation = true;
                            withTargets = true;
                            Properties.Settings.Default.LastGsiKooImportCoord = 0;
                            break;
                    }
                    Properties.Settings.Default.Save();

                    _grid.Cursor = Cursors.WaitCursor;

                    _grid.SuspendLayout();
                    int lineCounter = 0;
                    int firstInsert = -1;
                    int removeEmptyLine = -1;

                    if (_grid.grid.RowsCount - _grid.grid.FixedRows == 1)
                    {
                        try
                        {
                            FileLine line = _grid.FileManager.Lines[_grid.FileManager.Lines.Count - 1];
                            bool emptyLine = false;
                            for (int i = 0; i < line.Attributes.Length; i++)
                            {
                                if (line.Attributes[i] is not null && line.Attributes[i].ToString() != line.Type.Attributes[i].DefaultValue)
                                {
                                    emptyLine = true;
                                    break;
                                }
                            }
                            if (!emptyLine)
                                removeEmptyLine = _grid.grid.RowsCount - 1;
                        }
                        catch (Exception)
                        { }
                    }


                    bool first = true;
                    int lineNumber = 0;
                    string ident = null;
                    string comment = null;
                    string idMst = null;
                    double coord_E_Y = double.NaN, coord_N_X = double.NaN, coord_H_Z = double.NaN;

                    while (!tr.EndOfStream)
                    {
                        switch (tmpLineStart.Substring(0, 2))
                        {
                            case "11":
                                // Leading zeros are stripped from the padded identifier field. An
                                // all-zero field yields an empty identifier.
                                ident = tmpLineStart.Substring(7, dataBlocks).TrimStart(new char[] { '0' });
                                break;
                            case "41":
                            case "42":
                            case "43":
                            case "44":
                            case "45":
                            case "46":
                            case "47":
                            case "48":
                            case "49":
                                if (idMst is null)
                                    idMst = "";
                                else
                                    idMst += " ";
                                if (tmpLineStart.Substring(6, 1).CompareTo("-") == 0)
                                    idMst += "-";
                                idMst += tmpLineStart.Substring(7, dataBlocks).TrimStart(new char[] { '0' });
                                break;
                            case "71":
                            case "72":
                            case "73":
                            case "74":
                            case "75":
                            case "76":
                            case "77":
                            case "78":
                            case "79":
                                if (comment is null)
                                    comment = "";
                                else
                                    comment += " ";
                                if (tmpLineStart.Substring(6, 1).CompareTo("-") == 0)
                                    comment += "-";
                                comment += tmpLineStart.Substring(7, dataBlocks).TrimStart(new char[] { '0' });
                                break;
                            case "81":
                                if (!withTargets)
                                    break;
                                // The value is parsed from the sign onward, so negative values
                                // keep their sign. The unit digit sits at index 5.
                                coord_E_Y = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "82":
                                if (!withTargets)
                                    break;
                                coord_N_X = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "83":
                                if (!withTargets)
                                    break;
                                coord_H_Z = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "84":
                                // Station coordinates, codes 84 to 86, fill a value only if no
                                // target coordinate, codes 81 to 83, already set it in this
                                // record. Targets therefore win when both are present.
                                if (!withStation || !double.IsNaN(coord_E_Y))
                                    break;
                                coord_E_Y = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "85":
                                if (!withStation || !double.IsNaN(coord_N_X))
                                    break;
                                coord_N_X = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "86":
                                if (!withStation || !double.IsNaN(coord_H_Z))
                                    break;
                                coord_H_Z = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                        }

                        if (tr.Peek() == -1 || tr.Peek() == 10 || tr.Peek() == 13)
                        {
                            lineNumber++;

                            while (tr.Peek() == 10 || tr.Peek() == 13)
                                tr.Read();

                            // A record with at least one coordinate becomes a coordinate line. A
                            // record with only text becomes a text line. Anything else is reported
                            // by its record number.
                            if (!double.IsNaN(coord_N_X) || !double.IsNaN(coord_E_Y) || !double.IsNaN(coord_H_Z))
                            {
                                FileLine newLine = new(ref lineTypeKoo);
                                if (ident is not null)
                                {
                                    // For formats whose name starts with LTOP_P, an identifier
                                    // longer than 10 characters is split into Name, the first 10
                                    // characters, and Type, the rest.
                                    if (_grid.FileFormat.Name.StartsWith("LTOP_P") && ident.Length > 10)
                                    {
                                        newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                        newLine.SetAttributeByName("Type", ident.Substring(10));
                                    }
                                    else
                                        newLine.SetAttributeByKey(KeyAttribute.Ident, ident);
                                }
                                if (!double.IsNaN(coord_E_Y))
                                    newLine.SetAttributeByKey(KeyAttribute.CoordE_X_Lon, coord_E_Y);
                                if (!double.IsNaN(coord_N_X))
                                    newLine.SetAttributeByKey(KeyAttribute.CoordN_Y_Lat, coord_N_X);
                                if (!double.IsNaN(coord_H_Z))
                                    newLine.SetAttributeByKey(KeyAttribute.CoordH_Z, coord_H_Z);
                                if (comment is not null)
                                    newLine.SetAttributeByKey(KeyAttribute.Comment, comment);

                                _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                lineCounter++;
                                if (lineCounter == 1)
                                {
                                    if (removeEmptyLine > -1)
                                        _grid.RemoveLine(removeEmptyLine, true);
                                    if (lineCounter == 1)
                                        firstInsert = _grid.FileManager.Lines.Count - 1;
                                }
                            }
                            else if (comment is not null || idMst is not null)
                            {
                                FileLine newLine = new(ref lineTypeText);
                                if (ident is not null)
                                    newLine.SetAttributeByKey(KeyAttribute.Ident, ident);
                                if (comment is not null)
                                    newLine.SetAttributeByKey(KeyAttribute.Comment, comment);
                                else if (idMst is not null)
                                    newLine.SetAttributeByKey(KeyAttribute.Comment, idMst);

                                _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                lineCounter++;
                                if (lineCounter == 1)
                                {
                                    if (removeEmptyLine > -1)
                                        _grid.RemoveLine(removeEmptyLine, true);
                                    if (lineCounter == 1)
                                        firstInsert = _grid.FileManager.Lines.Count - 1;
                                }
                            }
                            else
                            {
                                _warningsList.Add(new WarningMessage(MessageType.FileFormatError, GridEdit.LangResx.GetString("fileimp_msgInputLineContentError", _grid.Culture),
                                    _grid.FileManager.Path, MessageSource.Open,
                                    GridEdit.LangResx.GetString("fileimp_msgFormatGsi", _grid.Culture) + " (" + GridEdit.LangResx.GetString("warn_msgLine", _grid.Culture) + " " + lineNumber.ToString() + ")",
                                    MessageImportance.Warning, _grid.FileManager.Lines.Count));
                            }


                            ident = null;
                            comment = null;
                            idMst = null;
                            coord_N_X = double.NaN;
                            coord_E_Y = double.NaN;
                            coord_H_Z = double.NaN;

                            // first is set again so the next block is checked for a leading '*'
                            // record marker.
                            first = true;
                        }

                        // The stream ends right after a record terminator, so stop before reading
                        // a partial block.
                        if (tr.Peek() == -1)
                            break;
                        tmpLineStart = "";
                        for (int i = 0; i <= 7 + dataBlocks; i++)
                        {
                            tmpLineStart += ((char)tr.Read()).ToString();
                        }
                        // A '*' at the start of a record is dropped, and one more character is
                        // read so the block keeps its fixed length.
                        if (first && tmpLineStart.StartsWith("*"))
                        {
                            tmpLineStart = tmpLineStart.TrimStart(new char[] { '*' });
                            tmpLineStart += ((char)tr.Read()).ToString();
                        }
                        first = false;
                    }


                    if (firstInsert > -1)
                        _grid.SetSelection(new int[] { firstInsert }, true, true, true);
                    _grid.ResumeLayout();
                    try
                    {
                        if (_grid.CadControl is not null)
                            _grid.CadControl.Redraw();
                    }
                    catch (Exception)
                    { }
                }
                _grid.Cursor = Cursors.Default;
                ok = true;
            }
            catch (IOException)
            {
                _grid.Cursor = Cursors.Default;
                MessageBox.Show(GridEdit.LangResx.GetString("grid_msgFileOpenError", _grid.Culture).Replace("{FILE}", _filename),
                    GridEdit.LangResx.GetString("warn_msgTypeFileAccessError", _grid.Culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception)
            {
                _grid.Cursor = Cursors.Default;
                MessageBox.Show(GridEdit.LangResx.GetString("fileman_msgFileParsingError", _grid.Culture).Replace("{FILE}", _filename),
                    GridEdit.LangResx.GetString("warn_msgTypeFileFormatError", _grid.Culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            if (tr is not null)
                tr.Close();
            if (fs is not null)
                fs.Close();

            return ok;
        }

        /// <summary>
        /// Maps GSI measurement records to station, baseline, observation and comment lines. The
        /// line type written last decides whether a new station line is inserted first.
        /// </summary>
        private bool ImportLeicaGsiMes()
        {
            FileStream fs = null;
            StreamReader tr = null;
            bool ok = false;

            _grid.Cursor = Cursors.WaitCursor;

            try
            {
                fs = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                tr = new StreamReader(fs, Encoding.ASCII);

                int dataBlocks = -1;
                char[] buf = new char[24];
                string tmpLineStart = null;

                if (tr.Peek() == '*')
                    tr.Read();

                // The width is detected the same way as in the coordinate import: 8 data
                // characters if index 15 is a space, 16 if index 23 is.
                tr.ReadBlock(buf, 0, 16);
                tmpLineStart = new string(buf);
                if (tmpLineStart.Substring(6, 1).CompareTo("+") == 0 &&
                    tmpLineStart.Substring(15, 1).CompareTo(" ") == 0)
                    dataBlocks = 8;
                else
                {
                    tr.ReadBlock(buf, 16, 8);
                    tmpLineStart = new string(buf);
                    if (tmpLineStart.Substring(6, 1).CompareTo("+") == 0 &&
                        tmpLineStart.Substring(23, 1).CompareTo(" ") == 0)
                        dataBlocks = 16;
                    else
                        throw new Exception();
                }

                FileLineType lineTypeGsiGpsStation = _grid.FileFormat.GetLineTypeByName("gnssstation");
                FileLineType lineTypeGsiTerrStation = _grid.FileFormat.GetLineTypeByName("terrstation");
                FileLineType lineTypeGsiGpsBaseline = _grid.FileFormat.GetLineTypeByName("GnssObservation");
                FileLineType lineTypeGsiTerrMeasure = _grid.FileFormat.GetLineTypeByName("TerrestrialObservation");
                FileLineType lineTypeText = _grid.FileFormat.GetLineTypeByName("comment");

                // All four measurement line types must exist in the current format, or nothing is
                // imported. The method still returns true in that case.
                if (lineTypeGsiGpsStation is not null &&
                    lineTypeGsiTerrStation is not null &&
                    lineTypeGsiGpsBaseline is not null &&
                    lineTypeGsiTerrMeasure is not null)
                {

                    _grid.Cursor = Cursors.WaitCursor;

                    _grid.SuspendLayout();
                    int lineCounter = 0;
                    int firstInsert = -1;
                    int removeEmptyLine = -1;

                    if (_grid.grid.RowsCount - _grid.grid.FixedRows == 1)
                    {
                        try
                        {
                            FileLine line = _grid.FileManager.Lines[_grid.FileManager.Lines.Count - 1];
                            bool emptyLine = false;
                            for (int i = 0; i < line.Attributes.Length; i++)
                            {
                                if (line.Attributes[i] is not null && line.Attributes[i].ToString() != line.Type.Attributes[i].DefaultValue)
                                {
                                    emptyLine = true;
                                    break;
                                }
                            }
                            if (!emptyLine)
                                removeEmptyLine = _grid.grid.RowsCount - 1;
                        }
                        catch (Exception)
                        { }
                    }


                    bool first = true;
                    string blockTyp = null, lineTyp = null;
                    int lineFrom = 1;
                    string ident = null, date = null;
                    DateTime datetime = DateTime.MinValue;
                    string comment = null, idMst = null;
                    double instrumentHeight = double.NaN, signalHeight = double.NaN;
                    double 
                        dirSeries = double.NaN, 
                        horDir = double.NaN,
                        verDir = double.NaN,
                        distSlop = double.NaN,
                        distIncline = double.NaN,
                        distHoriz = double.NaN;
                    Dictionary<string, double> gpsObservations = new();

                    while (!tr.EndOfStream)
                    {
                        // Three characters are compared because the third position separates
                        // word-info variants. For example, "11." and "110" are both accepted as
                        // the point identifier.
                        switch (tmpLineStart.Substring(0, 3))
                        {
                            case "11.":
                            case "110":
                                ident = tmpLineStart.Substring(7, dataBlocks).TrimStart(new char[] { '0' });
                                break;
                            case "13.":
                                break;
                            case "17.":
                                // The last 8 characters of the data field are parsed as ddMMyyyy.
                                // If parsing fails, TryParseExact sets datetime to MinValue, so
                                // later time codes fall back to the current year or date.
                                DateTime.TryParseExact(tmpLineStart.Substring(7 + dataBlocks - 8, 8), "ddMMyyyy", null, DateTimeStyles.AssumeLocal, out datetime);
                                break;
                            case "18.":
                                try
                                {
                                    // Scaling by 10^7 turns the parsed value into DateTime ticks
                                    // of 100 ns. An out-of-range tick count throws and is ignored,
                                    // leaving datetime unchanged.
                                    double ticks = 10000000d * ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks), tmpLineStart.Substring(5, 1));
                                    datetime = new DateTime(Convert.ToInt64(ticks));
                                }
                                catch (Exception) { }
                                break;
                            case "19.":
                                if (datetime != DateTime.MinValue)
                                {
                                    int year = datetime.Year;
                                    // Only month, day, hour and minute come from the block, so the
                                    // year is taken from the date already collected in this
                                    // record.
                                    DateTime.TryParseExact(year.ToString() + tmpLineStart.Substring(7 + dataBlocks - 8, 8), "yyyyMMddHHmm", null, DateTimeStyles.AssumeLocal, out datetime);
                                }
                                else
                                {
                                    // With no earlier date in the record, the current year is
                                    // assumed.
                                    int year = DateTime.Now.Year;
                                    DateTime.TryParseExact(year.ToString() + tmpLineStart.Substring(7 + dataBlocks - 8, 8), "yyyyMMddHHmm", null, DateTimeStyles.AssumeLocal, out datetime);
                                }
                                break;
                            case "21.":
                                switch (tmpLineStart.Substring(5, 1))
                                {
                                    case "2":
                                    case "5":
                                        // Dictionary.Add throws if a second RI appears in the same
                                        // record. The outer catch then aborts the whole import
                                        // with a parsing error. The same applies to every other
                                        // gpsObservations key.
                                        gpsObservations.Add("RI", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                        tmpLineStart.Substring(5, 1)));
                                        break;
                                    case "3":
                                    case "4":
                                        gpsObservations.Add("RA", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                        tmpLineStart.Substring(5, 1)));
                                        break;
                                    default:
                                        gpsObservations.Add("RI", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                        tmpLineStart.Substring(5, 1)));
                                        break;
                                }
                                break;
                            case "22.":
                                switch (tmpLineStart.Substring(5, 1))
                                {
                                    case "2":
                                    case "5":
                                        gpsObservations.Add("ZD", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                            tmpLineStart.Substring(5, 1)));
                                        break;
                                    case "3":
                                    case "4":
                                        double oval = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                            tmpLineStart.Substring(5, 1));
                                        int angleDeg = Convert.ToInt32(Math.Floor(oval));
                                        // The value is read as degrees with minutes and seconds
                                        // packed after the point, d.mmss. For example, 12.3045
                                        // splits into 12 degrees, 30 minutes and 45 seconds.
                                        // The minutes are rounded before the floor, so that 100.30
                                        // held as 100.2999... still gives 30 minutes.
                                        int angleMin = Convert.ToInt32(Math.Floor(Math.Round((oval - angleDeg) * 100.0, 6)));
                                        double angleSec = (((oval - angleDeg) * 100.0) - angleMin) * 100.0;
                                        // The angle is converted to decimal degrees and subtracted
                                        // from 90, then wrapped into 0..360. 360 is added before the
                                        // second modulo, because % keeps the sign of the dividend.
                                        double gval = ((90.0 - (angleDeg + ((angleSec / 60.0) + angleMin) / 60)) % 360.0 + 360.0) % 360.0;
                                        angleDeg = Convert.ToInt32(Math.Floor(gval));
                                        angleMin = Convert.ToInt32(Math.Floor((gval - angleDeg) * 60.0));
                                        angleSec = (((gval - angleDeg) * 60.0) - angleMin) * 60.0;
                                        // The result is packed back into d.mmss form. For example,
                                        // 77.5 decimal degrees becomes 77 degrees 30 minutes,
                                        // giving 77.30.
                                        gpsObservations.Add("HA", angleDeg + (angleMin / 100.0) + (angleSec / 10000.0));
                                        break;
                                    default:
                                        gpsObservations.Add("ZD", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                            tmpLineStart.Substring(5, 1)));
                                        break;
                                }
                                break;
                            case "31.":
                                gpsObservations.Add("DS", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1)));
                                break;
                            case "32.":
                                gpsObservations.Add("DB", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1)));
                                _warningsList.Add(new WarningMessage(MessageType.FileFormatError, GridEdit.LangResx.GetString("fileimp_msgWarningGsi32", _grid.Culture),
                                    _grid.FileManager.Path, MessageSource.Open,
                                    GridEdit.LangResx.GetString("fileimp_msgFormatGsi", _grid.Culture) + " (" + GridEdit.LangResx.GetString("warn_msgLine", _grid.Culture) + " " + lineFrom.ToString() + ")",
                                    MessageImportance.Warning, _grid.FileManager.Lines.Count));
                                break;
                            case "33.":
                                gpsObservations.Add("DH", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1)));
                                break;
                            case "330":
                            case "331":
                            case "332":
                            case "333":
                            case "335":
                            case "336":
                                // Every code in this group maps to the same "DH" key, so two of
                                // them in one record throw on the duplicate key.
                                gpsObservations.Add("DH", ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1)));
                                break;
                            case "41.":
                            case "410":
                            case "42.":
                            case "43.":
                            case "44.":
                            case "45.":
                            case "46.":
                            case "47.":
                            case "48.":
                            case "49.":
                                if (idMst is null)
                                    idMst = "";
                                else
                                    idMst += " ";
                                if (tmpLineStart.Substring(6, 1).CompareTo("-") == 0)
                                    idMst += "-";
                                idMst += tmpLineStart.Substring(7, dataBlocks).TrimStart(new char[] { '0' });
                                break;
                            case "560":
                                if (datetime != DateTime.MinValue)
                                    DateTime.TryParseExact(datetime.ToString("yyyyMMdd") + tmpLineStart.Substring(7 + dataBlocks - 6, 6), "yyyyMMddHHmmss", null, DateTimeStyles.AssumeLocal, out datetime);
                                else
                                    DateTime.TryParseExact(DateTime.Now.ToString("yyyyMMdd") + tmpLineStart.Substring(7 + dataBlocks - 6, 6), "yyyyMMddHHmmss", null, DateTimeStyles.AssumeLocal, out datetime);
                                break;
                            case "561":
                                if (datetime != DateTime.MinValue)
                                    DateTime.TryParseExact(tmpLineStart.Substring(7 + dataBlocks - 6, 6) + datetime.ToString("HHmmss"), "ddMMyyHHmmss", null, DateTimeStyles.AssumeLocal, out datetime);
                                else
                                    DateTime.TryParseExact(tmpLineStart.Substring(7 + dataBlocks - 6, 6) + DateTime.Now.ToString("HHmmss"), "ddMMyyHHmmss", null, DateTimeStyles.AssumeLocal, out datetime);
                                break;
                            case "71.":
                            case "72.":
                            case "73.":
                            case "74.":
                            case "75.":
                            case "76.":
                            case "77.":
                            case "78.":
                            case "79.":
                                if (comment is null)
                                    comment = "";
                                else
                                    comment += " ";
                                if (tmpLineStart.Substring(6, 1).CompareTo("-") == 0)
                                    comment += "-";
                                comment += tmpLineStart.Substring(7, dataBlocks).TrimStart(new char[] { '0' });
                                break;
                            case "81.":
                                distSlop = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "82.":
                                distIncline = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "83.":
                                distHoriz = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "84.":
                                dirSeries = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "85.":
                                horDir = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "86.":
                                verDir = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "87.":
                                signalHeight = ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "88.":
                                instrumentHeight= ParseGsiNumValue(tmpLineStart.Substring(6, 1 + dataBlocks),
                                    tmpLineStart.Substring(5, 1));
                                break;
                            case "914":
                                date = tmpLineStart.Substring(7, dataBlocks).TrimStart(new char[] { '0' });
                                break;
                        }


                        // A record ends at end of stream or before CR or LF. Blocks are
                        // accumulated until then.
                        if (tr.Peek() == -1 || tr.Peek() == 10 || tr.Peek() == 13)
                        {
                            while (tr.Peek() == 10 || tr.Peek() == 13)
                                tr.Read();

                            bool lineWritten = false;
                            if (!double.IsNaN(horDir) || !double.IsNaN(verDir) || !double.IsNaN(dirSeries))
                            {
                                // A record with angles but no distance is written as a station
                                // line.
                                if (double.IsNaN(distSlop) && double.IsNaN(distIncline) && double.IsNaN(distHoriz))
                                {
                                    FileLine newLine = new(ref lineTypeGsiTerrStation);

                                    // ident is null when the record had no code 11 block, so
                                    // .Length throws here. The outer catch then ends the import
                                    // with a parsing error.
                                    if (ident.Length <= 10)
                                    {
                                        newLine.SetAttributeByName("Name", ident);
                                    }
                                    else
                                    {
                                        newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                        newLine.SetAttributeByName("Type", ident.Substring(10));
                                    }

                                    if (!double.IsNaN(instrumentHeight))
                                        newLine.SetAttributeByName("InstrumentHeight", instrumentHeight);

                                    // stationDescr is built here but never set on the line.
                                    string stationDescr = "";
                                    if (datetime > DateTime.MinValue)
                                        stationDescr = datetime.ToString("ddMMyyyy");
                                    if (date is not null)
                                    {
                                        if (date.Length > 10)
                                            stationDescr = date.Substring(0, 10) + stationDescr;
                                        else
                                            stationDescr = date + new string(' ', 10 - date.Length) + stationDescr;
                                    }

                                    _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                    lineCounter++;
                                    if (lineCounter == 1)
                                    {
                                        if (removeEmptyLine > -1)
                                            _grid.RemoveLine(removeEmptyLine, true);
                                        if (lineCounter == 1)
                                            firstInsert = _grid.FileManager.Lines.Count - 1;
                                    }

                                    lineTyp = "ST";
                                    lineWritten = true;
                                }
                            }

                            if (!double.IsNaN(distIncline) || !double.IsNaN(distSlop) || !double.IsNaN(distHoriz))
                            {
                                FileLine newLine = null;
                                // The LY/YY/IGNORE choice is asked only once, at the first record
                                // that has a distance. It then applies to the rest of the file.
                                if (blockTyp is null)
                                {
                                    _grid.Cursor = Cursors.Default;
                                    InputBox iBox = new(GridEdit.LangResx.GetString("inpu_btnOk", _grid.Culture), GridEdit.LangResx.GetString("inpu_btnCancel", _grid.Culture));
                                    if (iBox.ShowDialog(
                                            GridEdit.LangResx.GetString("inpu_msgGsiImportTargetCoords", _grid.Culture),
                                            GridEdit.LangResx.GetString("inpu_msgGsiImportMes", _grid.Culture),
                                            new string[] { GridEdit.LangResx.GetString("inpu_msgGsiImportCoordsLY", _grid.Culture),
                                                    GridEdit.LangResx.GetString("inpu_msgGsiImportCoordsYY", _grid.Culture), 
                                                    GridEdit.LangResx.GetString("inpu_msgGsiImportCoordsIgnore", _grid.Culture)}, 
                                            new string[] { "LY", "YY", "IGNORE" }, Properties.Settings.Default.LastGsiMesImportCoord, false) != DialogResult.OK)
                                    {
                                        _warningsList.Add(new WarningMessage(MessageType.OperationCancelled, GridEdit.LangResx.GetString("fileimp_msgAbort", _grid.Culture),
                                                    _grid.FileManager.Path, MessageSource.Open, GridEdit.LangResx.GetString("fileimp_msgFormatGsi", _grid.Culture), MessageImportance.Information));
                                        // Cancelling returns early. The layout stays suspended and
                                        // the reader is not closed, and lines already inserted
                                        // remain in the grid.
                                        return false;
                                    }
                                    blockTyp = iBox.InputKey;
                                    switch (iBox.InputKey)
                                    {
                                        case "LY":
                                            Properties.Settings.Default.LastGsiMesImportCoord = 0;
                                            break;
                                        case "YY":
                                            Properties.Settings.Default.LastGsiMesImportCoord = 1;
                                            break;
                                        default:
                                            Properties.Settings.Default.LastGsiMesImportCoord = 2;
                                            break;
                                    }
                                    Properties.Settings.Default.Save();
                                    _grid.Cursor = Cursors.WaitCursor;

                                }

                                // With IGNORE chosen, neither branch runs, so distances produce no
                                // lines and lineWritten stays false unless other content exists.
                                if (blockTyp.CompareTo("LY") == 0)
                                {
                                    // A new GNSS station line is inserted only when the previous
                                    // record was not already part of an LY or SL group, so
                                    // consecutive baselines share one station.
                                    if (lineTyp is null || (lineTyp.CompareTo("SL") != 0 && lineTyp.CompareTo("LY") != 0))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiGpsStation);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }

                                    newLine = new FileLine(ref lineTypeGsiTerrMeasure);

                                    if (!double.IsNaN(distSlop))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiGpsBaseline);
                                        newLine.SetAttributeByName("LineId", "LY");
                                        if (ident.Length <= 10)
                                        {
                                            newLine.SetAttributeByName("Name", ident);
                                        }
                                        else
                                        {
                                            newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                            newLine.SetAttributeByName("Type", ident.Substring(10));
                                        }
                                        newLine.SetAttributeByName("Measure", distSlop);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }

                                    if (!double.IsNaN(distIncline))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiGpsBaseline);
                                        newLine.SetAttributeByName("LineId", "LX");
                                        if (ident.Length <= 10)
                                        {
                                            newLine.SetAttributeByName("Name", ident);
                                        }
                                        else
                                        {
                                            newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                            newLine.SetAttributeByName("Type", ident.Substring(10));
                                        }
                                        newLine.SetAttributeByName("Measure", distIncline);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }

                                    if (!double.IsNaN(distHoriz))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiGpsBaseline);
                                        newLine.SetAttributeByName("LineId", "LH");
                                        if (ident.Length <= 10)
                                        {
                                            newLine.SetAttributeByName("Name", ident);
                                        }
                                        else
                                        {
                                            newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                            newLine.SetAttributeByName("Type", ident.Substring(10));
                                        }
                                        newLine.SetAttributeByName("Measure", distHoriz);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }

                                    lineTyp = "LY";
                                    lineWritten = true;
                                }
                                else if (blockTyp.CompareTo("YY") == 0)
                                {
                                    // In the same way, a terrestrial station is inserted only if
                                    // the previous line group was not already a station or a YY
                                    // block.
                                    if (lineTyp is null || (lineTyp.CompareTo("ST") != 0 && lineTyp.CompareTo("YY") != 0))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiTerrStation);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }

                                    newLine = new FileLine(ref lineTypeGsiTerrMeasure);

                                    if (!double.IsNaN(distSlop))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiGpsBaseline);
                                        newLine.SetAttributeByName("LineId", "YY");
                                        if (ident.Length <= 10)
                                        {
                                            newLine.SetAttributeByName("Name", ident);
                                        }
                                        else
                                        {
                                            newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                            newLine.SetAttributeByName("Type", ident.Substring(10));
                                        }
                                        newLine.SetAttributeByName("Measure", distSlop);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }

                                    if (!double.IsNaN(distIncline))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiGpsBaseline);
                                        newLine.SetAttributeByName("LineId", "XX");
                                        if (ident.Length <= 10)
                                        {
                                            newLine.SetAttributeByName("Name", ident);
                                        }
                                        else
                                        {
                                            newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                            newLine.SetAttributeByName("Type", ident.Substring(10));
                                        }
                                        newLine.SetAttributeByName("Measure", distIncline);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }

                                    if (!double.IsNaN(distHoriz))
                                    {
                                        newLine = new FileLine(ref lineTypeGsiGpsBaseline);
                                        newLine.SetAttributeByName("LineId", "HH");
                                        if (ident.Length <= 10)
                                        {
                                            newLine.SetAttributeByName("Name", ident);
                                        }
                                        else
                                        {
                                            newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                            newLine.SetAttributeByName("Type", ident.Substring(10));
                                        }
                                        newLine.SetAttributeByName("Measure", distHoriz);
                                        _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                        lineCounter++;
                                        if (lineCounter == 1)
                                        {
                                            if (removeEmptyLine > -1)
                                                _grid.RemoveLine(removeEmptyLine, true);
                                            if (lineCounter == 1)
                                                firstInsert = _grid.FileManager.Lines.Count - 1;
                                        }
                                    }
                                    lineTyp = "YY";
                                    lineWritten = true;
                                }
                            }

                            if (gpsObservations.Count > 0)
                            {
                                FileLine newLine = null;
                                // Observations attach to the current station. A fresh empty
                                // station line is inserted only when the previous record was
                                // neither a station nor an observation group.
                                if (lineTyp is null || (lineTyp.CompareTo("ST") != 0 && lineTyp.CompareTo("ME") != 0))
                                {
                                    newLine = new FileLine(ref lineTypeGsiTerrStation);
                                    _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                    lineCounter++;
                                    if (lineCounter == 1)
                                    {
                                        if (removeEmptyLine > -1)
                                            _grid.RemoveLine(removeEmptyLine, true);
                                        if (lineCounter == 1)
                                            firstInsert = _grid.FileManager.Lines.Count - 1;
                                    }
                                }

                                foreach (KeyValuePair<string, double> item in gpsObservations)
                                {
                                    newLine = new FileLine(ref lineTypeGsiTerrMeasure);
                                    newLine.SetAttributeByName("LineId", item.Key);
                                    if (ident.Length <= 10)
                                    {
                                        newLine.SetAttributeByName("Name", ident);
                                    }
                                    else
                                    {
                                        newLine.SetAttributeByName("Name", ident.Substring(0, 10));
                                        newLine.SetAttributeByName("Type", ident.Substring(10));
                                    }
                                    newLine.SetAttributeByName("Measure", item.Value);
                                    if (!double.IsNaN(instrumentHeight))
                                        newLine.SetAttributeByName("InstrumentHeight", instrumentHeight);
                                    if (!double.IsNaN(signalHeight))
                                        newLine.SetAttributeByName("SignalHeight", signalHeight);

                                    _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                    lineCounter++;
                                    if (lineCounter == 1)
                                    {
                                        if (removeEmptyLine > -1)
                                            _grid.RemoveLine(removeEmptyLine, true);
                                        if (lineCounter == 1)
                                            firstInsert = _grid.FileManager.Lines.Count - 1;
                                    }
                                }

                                lineTyp = "ME";
                                lineWritten = true;
                            }

                            if (comment is not null || idMst is not null)
                            {
                                FileLine newLine = new(ref lineTypeText);
                                // idMst takes precedence over comment when both are present in one
                                // record.
                                if (idMst is not null)
                                    newLine.SetAttributeByName("Text", idMst);
                                else if (comment is not null)
                                    newLine.SetAttributeByName("Text", comment);
                                _grid.InsertLine(_grid.grid.RowsCount, newLine, false, false);
                                lineCounter++;
                                if (lineCounter == 1)
                                {
                                    if (removeEmptyLine > -1)
                                        _grid.RemoveLine(removeEmptyLine, true);
                                    if (lineCounter == 1)
                                        firstInsert = _grid.FileManager.Lines.Count - 1;
                                }
                                lineWritten = true;
                            }

                            // A record that produced no line at all is reported with its record
                            // number, lineFrom.
                            if (!lineWritten)
                                _warningsList.Add(new WarningMessage(MessageType.FileFormatError, GridEdit.LangResx.GetString("fileimp_msgInputLineContentError", _grid.Culture),
                                    _grid.FileManager.Path, MessageSource.Open,
                                    GridEdit.LangResx.GetString("fileimp_msgFormatGsi", _grid.Culture) + " (" + GridEdit.LangResx.GetString("warn_msgLine", _grid.Culture) + " " + lineFrom.ToString() + ")",
                                    MessageImportance.Warning, _grid.FileManager.Lines.Count));

                            // All per-record values are reset after each line ending, so no value
                            // carries over to the next record.
                            ident = null;
                            comment = null;
                            idMst = null;
                            instrumentHeight = double.NaN;
                            signalHeight = double.NaN;
                            date = null;
                            dirSeries = double.NaN;
                            horDir = double.NaN;
                            verDir = double.NaN;
                            distSlop = double.NaN;
                            distIncline = double.NaN;
                            distHoriz = double.NaN;
                            datetime = DateTime.MinValue;
                            gpsObservations.Clear();

                            first = true;
                            // lineFrom counts records, not physical text lines, because blank
                            // CR/LF runs are consumed together above.
                            lineFrom++;
                        }

                        if (tr.Peek() == -1)
                            break;
                        tmpLineStart = "";
                        // Each block is read as 8 + dataBlocks characters: a 7-character word info
                        // field, the sign, the data, and the separator space.
                        for (int i = 0; i <= 7 + dataBlocks; i++)
                        {
                            tmpLineStart += ((char)tr.Read()).ToString();
                        }
                        // Only the first block of a record can carry the leading '*' marker of the
                        // 16-character format. The trimmed character is replaced by one more read,
                        // so the block stays at full length.
                        if (first && tmpLineStart.StartsWith("*"))
                        {
                            tmpLineStart = tmpLineStart.TrimStart(new char[] { '*' });
                            tmpLineStart += ((char)tr.Read()).ToString();
                        }
                        first = false;
                    }


                    if (firstInsert > -1)
                        _grid.SetSelection(new int[] { firstInsert }, true, true, true);
                    _grid.ResumeLayout();
                    try
                    {
                        if (_grid.CadControl is not null)
                            _grid.CadControl.Redraw();
                    }
                    catch (Exception)
                    { }
                }
                _grid.Cursor = Cursors.Default;
                ok = true;
            }
            catch (IOException)
            {
                _grid.Cursor = Cursors.Default;
                MessageBox.Show(GridEdit.LangResx.GetString("grid_msgFileOpenError", _grid.Culture).Replace("{FILE}", _filename),
                    GridEdit.LangResx.GetString("warn_msgTypeFileAccessError", _grid.Culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception)
            {
                _grid.Cursor = Cursors.Default;
                MessageBox.Show(GridEdit.LangResx.GetString("fileman_msgFileParsingError", _grid.Culture).Replace("{FILE}", _filename),
                    GridEdit.LangResx.GetString("warn_msgTypeFileFormatError", _grid.Culture), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            if (tr is not null)
                tr.Close();
            if (fs is not null)
                fs.Close();

            return ok;
        }
        
        #endregion


        // ********** helper methods **********
        #region "import helper methods"

        private double ParseGsiNumValue(string blockValue, string unit)
        {
            try
            {
                double number = double.NaN;
                // TryParse runs with the current culture. A block that does not parse returns NaN,
                // and every caller treats NaN as "value not present".
                if (double.TryParse(blockValue, out number))
                {
                    switch (unit)
                    {
                        case "0":
                            // Unit 0 divides by 1000, so 1234567 gives 1234.567.
                            return number / 1000.0;
                        case "1":
                            return number * 0.3048 / 1000.0;
                        case "2":
                            return number / 100000.0;
                        case "3":
                            string digits = blockValue.TrimStart(new char[] { '+', '-' });
                            int len = digits.Length;
                            double deg = Double.Parse(digits.Substring(0, len - 5));
                            double min = Double.Parse(digits.Substring(len - 5, 2)) * 6.0 / 1000.0;
                            // Unit 3 reads the digits after the sign from the right: one tenth, two
                            // of seconds, two of minutes and the rest whole value. Minutes scale by 6/1000 and
                            // seconds by 6/100000, so "001230150" gives 12 + 0.18 + 0.0009 =
                            // 12.1809.
                            double sec = (Double.Parse(digits.Substring(len - 3, 2)) + Double.Parse(digits.Substring(len - 1, 1)) / 10.0) * 6.0 / 100000.0;
                            return blockValue.StartsWith("-") ? -(deg + min + sec) : deg + min + sec;
                        case "4":
                            return number / 100000.0;
                        case "5":
                            // Unit 5 divides by 3200000, so 1600000 gives 0.5.
                            return number / 3200000.0;
                        case "6":
                            return number / 10000.0;
                        case "7":
                            // Unit 7 applies the factor 0.3048 after the 1/10000 scaling, so 10000
                            // gives 0.3048.
                            return number * 0.3048 / 10000;
                        case "8":
                            return number / 100000.0;
                        default:
                            // Unknown unit codes return the raw number with no scaling.
                            return number;
                    }
                }
                else
                    return double.NaN;
            }
            catch (Exception)
            {
                return double.NaN;
            }
        }

        #endregion
    }
}
