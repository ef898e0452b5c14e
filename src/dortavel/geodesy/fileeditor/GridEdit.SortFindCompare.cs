/*
 * Provides the whole-grid operations of GridEdit that act on the FileManager lines behind the
 * rows: removing rows by line type, sorting a selection, regrouping LTOP observation lines into a
 * temporary file, searching forward and backward, replacing text in a found cell, jumping to a
 * labelled line, and comparing with another GridEdit. Most of these map a grid row to its file
 * line through GetFileLineFromGridRow. They skip rows whose column 0 cell is a ColumnHeader, since
 * header rows can appear among the data rows. Find and FindReverse return the match as a Point
 * with X as the column and Y as the row. The caller passes that Point back as lastFound, to the
 * next search or to Replace. Sorting records one history operation per row in a group before it
 * reorders the file lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Timers;

using System.Windows.Forms;
using System.Resources;

using SourceGrid;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using DevAge.ComponentModel.Validator;
using System.Text.RegularExpressions;

using dortavel.geodesy.fileeditor.Properties;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite;
using dortavel.geodesy.geosuite.transformer;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace dortavel.geodesy.fileeditor
{
    /// <summary>
	/// Control for file edition
	/// </summary>
	public partial class GridEdit : UserControl
	{
        #region public methods

        /// <summary>
        /// Remove lines of the grid from file attributes
        /// </summary>
        /// <param name="rowTypeDescr"></param>
        public void RemoveRows(string rowTypeDescr)
        {
            // A null description does nothing. An unknown description returns before the wait
            // cursor is set.
            if (rowTypeDescr != null)
            {
                FileLineType lineType = _fileFmt.GetLineTypeByDescription(rowTypeDescr);
                if (lineType == null) return;

                Cursor.Current = Cursors.WaitCursor;
                // This collects the grid row indexes, not file line indexes, of every data row
                // whose file line has exactly the matching line type object. The bounds check on
                // iLine skips rows that map outside the file.
                List<int> lstRowToRemove = new List<int>();
                
                //on parcoure toutes les lignes de la grille
                for (int i = grid.FixedRows; i < grid.RowsCount; i++)
                {
                    //on évite les enêtes de colonnes
                    if (grid[i, 0].GetType() != typeof(ColumnHeader))
                    {
                        int iLine = this.GetFileLineFromGridRow(i);
                        //pour les lignes du fichier avec type correspondant au filtre
                        if (iLine >= 0 && iLine < _fileMan.Lines.Count && _fileMan.Lines[iLine].Type == lineType)
                        {
                            lstRowToRemove.Add(i);
                        }
                    }
                }
                if (lstRowToRemove.Count > 0)
                {
                    // The actual removal is left to the RowsCount overload taking row indexes. The
                    // cursor is reset here only when nothing matched.
                    this.RemoveRows(lstRowToRemove.ToArray());
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Sorts the selection
        /// </summary>
        /// <param name="ascending">True for ascending sorts, False for descending sorts</param>
        public void SortSelection(bool ascending)
        {
            SelectionEventArgs selection = this.GetSelection();

            // Nothing happens unless GetSelection reports the selection as sortable.
            if (selection.IsSortable)
            {
                Cursor.Current = Cursors.WaitCursor;
                int iColumn = 1;
                int iAttribute = -1;
                // With exactly one selected column, that column is the sort key and the history
                // records its attribute. Example: grid column 3 gives sort index 2 and attribute
                // 2. With several columns, the sort uses index 0 and the history attribute is -1.
                if (selection.Cols.Length == 1)
                {
                    iColumn = selection.Cols[0];
                    iAttribute = selection.Cols[0] - 1;
                }

                int startRow = selection.Rows[0];
                int endRow = selection.Rows[selection.Rows.Length - 1];

                // The group is sized to the number of selected rows. Each operation carries how
                // many are still to come: with 3 rows the values are 2, 1 and 0, so the last one
                // closes the group.
                _history.StartGroup(selection.Rows.Length);
                int seq = 0;
                for (int i = startRow; i <= endRow; i++)
                {
                    int iLine = this.GetFileLineFromGridRow(i);
                    FileLine line = (FileLine)_fileMan.Lines[iLine];
                    seq++;
                    GridHistory.HistoryOperation trtOp = new GridHistory.HistoryOperation(GridHistory.HistoryOperationType.EditValue,
                                    (FileLine)line.Copy(), iLine, iAttribute, this.grid.Selection.GetSelectionRegion(), selection.Rows.Length - seq);
                    _history.AddOperation(trtOp);
                }

                // The sort runs on file line indexes, from the line of the first selected row to
                // the line of the last.
                _fileMan.Sort(ascending, iColumn - 1, this.GetFileLineFromGridRow(startRow), this.GetFileLineFromGridRow(endRow));

                for (int i = startRow; i <= endRow; i++)
                {
                    if (grid[i, 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                    {
                        // Every non-header row in the range is reloaded from the now reordered
                        // file lines, so the grid shows the sorted order.
                        this.LoadLine(i, false);
                    }
                }

                grid.Refresh();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Groups Ltop lines 
        /// - groups terrestrial and gnss observation lines by measured type
        /// - eventually add group comments
        /// </summary>
        public string GroupLtopMeasuresTypes()
        {
            // Returns the path of a temporary file holding the regrouped lines. It returns null
            // when nothing is loaded, when the user cancels the comment prompt, or when any
            // exception occurs. The grid's own FileManager is never changed.
            if (_fileFmt == null || _fileMan == null) return null;

            // This list sets the order in which a new measurement kind is placed relative to the
            // kinds already collected in the current block.
            List<string> lstObservationsTypes = new List<string>(new string[] { "AZ", "AP", "RI", "RA", "HW", "ZD", "HA", "DS", "DP", "DB", "DW" });
            Dictionary<string, int> dicMeasuredType = new Dictionary<string, int>();
            List<int> lstGridRowPosToInsert = new List<int>();
            List<int> lstGridRowPosComments = new List<int>();
            bool wasStatOrComment = false;
            string commentInsertion = null;
            string prevStationId = null;
            int iPrevStationPos = -1;
            // The new manager uses the same format and numeric format and collects the output
            // lines in their final order.
            FileManager newFileMan = new FileManager(ref _fileFmt, _fileMan.NumericalFormat);

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Non-header lines in the fixed rows are copied across unchanged, ahead of
                // everything else.
                for (int i = 0; i < grid.FixedRows; i++)
                {
                    if (grid[i, 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                    {
                        int iLineGridReel = GetFileLineFromGridRow(i);
                        newFileMan.Lines.Add(this._fileMan.Lines[iLineGridReel]);
                    }
                }

                // The loop runs one step past the last row. On that extra step, i equals
                // RowsCount, no line is read, and only the pending block is flushed.
                for (int i = grid.FixedRows; i <= grid.RowsCount; i++)
                {
                    // The lists below hold file line indexes, even though their names speak of
                    // grid positions.
                    int iLineGridPosCurLine = -1;

                    //on évite les enêtes de colonnes
                    if (i < grid.RowsCount && grid[i, 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
                    {
                        iLineGridPosCurLine = this.GetFileLineFromGridRow(i);
                        FileLine curFileLine = (FileLine)this._fileMan.Lines[iLineGridPosCurLine];
                        
                        if (curFileLine.Type.Name.CompareTo("comment") == 0)
                        {
                            // The comment mode is asked for once, at the first comment line. Its
                            // index is stored in the settings: NEXT 0, PREV 1, END 2, SEP 3,
                            // REMOVE 4. The dialog reads it back as its default next time.
                            if (commentInsertion == null)
                            {
                                this.Cursor = System.Windows.Forms.Cursors.Default;
                                InputBox dlg = new InputBox(_langResx.GetString("inpu_btnOk", _culture), _langResx.GetString("inpu_btnCancel", _culture));
                                dlg.Width = 450;
                                if (dlg.ShowDialog(LangResx.GetString("inpu_msgLtopMeasGroupComment", _culture), LangResx.GetString("inpu_msgLtopMeasGroup", _culture),
                                                   new string[] { LangResx.GetString("inpu_msgLtopMeasGroupCommentNext", _culture), LangResx.GetString("inpu_msgLtopMeasGroupCommentPrev", _culture), LangResx.GetString("inpu_msgLtopMeasGroupCommentEnd", _culture),
                                                                  LangResx.GetString("inpu_msgLtopMeasGroupCommentSep", _culture), LangResx.GetString("inpu_msgLtopMeasGroupCommentRemove", _culture) },
                                                   new string[] { "NEXT", "PREV", "END", "SEP", "REMOVE" }, Settings.Default.LastLtopMeasGroupComment, false) != DialogResult.OK)
                                {
                                    return null;
                                }
                                commentInsertion = dlg.InputKey;
                                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                            }

                            switch (commentInsertion)
                            {
                                case "PREV":
                                    lstGridRowPosComments.Add(iLineGridPosCurLine);
                                    Settings.Default.LastLtopMeasGroupComment = 1;
                                    break;

                                case "NEXT":
                                    lstGridRowPosComments.Add(iLineGridPosCurLine);
                                    Settings.Default.LastLtopMeasGroupComment = 0;
                                    break;

                                case "SEP":
                                    // SEP ends the current block on this comment. The comment is
                                    // then written after the flushed block, where it acts as a
                                    // separator.
                                    wasStatOrComment = true;
                                    Settings.Default.LastLtopMeasGroupComment = 3;
                                    break;

                                case "REMOVE":
                                    // REMOVE adds the comment to no list and does not end the
                                    // block, so the comment is left out of the output.
                                    Settings.Default.LastLtopMeasGroupComment = 4;
                                    break;

                                case "END":
                                default:
                                    lstGridRowPosComments.Add(iLineGridPosCurLine);
                                    Settings.Default.LastLtopMeasGroupComment = 2;
                                    break;
                            }
                            Settings.Default.Save();
                        }
                        else if (curFileLine.Type.Name.CompareTo("terrstation") == 0 ||
                          curFileLine.Type.Name.CompareTo("gnssstation") == 0 ||
                          curFileLine.Type.Name.CompareTo("EpochDefinition") == 0)
                        {
                            // A station or epoch line ends the block. It is written after the
                            // observations collected before it.
                            wasStatOrComment = true;
                        }
                        else if (curFileLine.Type.Name.CompareTo("GnssObservation") == 0)
                        {
                            // GNSS observations keep their original order within a block.
                            lstGridRowPosToInsert.Add(iLineGridPosCurLine);
                        }
                        else if (curFileLine.Type.Name.CompareTo("TerrestrialObservation") == 0)
                        {
                            string strMeasurementKindkey = curFileLine.GetAttributeByName("LineId").ToString();
                            // A kind already in the block goes straight after the last line of
                            // that kind. The dictionary then points to this newest line.
                            if (dicMeasuredType.ContainsKey(strMeasurementKindkey))
                            {
                                int iPosExistingLine = lstGridRowPosToInsert.IndexOf(dicMeasuredType[strMeasurementKindkey]);
                                lstGridRowPosToInsert.Insert(iPosExistingLine + 1, iLineGridPosCurLine);
                                dicMeasuredType[strMeasurementKindkey] = iLineGridPosCurLine;
                            }
                            else
                            {
                                // For a new kind, the code looks back along lstObservationsTypes
                                // for the nearest earlier kind already present and inserts after
                                // its last line. The value 0 means no earlier kind was found, so
                                // the line is appended at the end. Example: with ZD lines present,
                                // a DS line goes after the last ZD. With only DS present, a ZD
                                // line is appended after it. Kinds not in the list are also
                                // appended.
                                int iPosToAdd = 0;
                                for (int j = 0; j < lstObservationsTypes.Count; j++)
                                {
                                    if (lstObservationsTypes[j].CompareTo(strMeasurementKindkey) == 0)
                                    {
                                        for (int k = j; k >= 0; k--)
                                        {
                                            if (dicMeasuredType.ContainsKey(lstObservationsTypes[k]))
                                            {
                                                iPosToAdd = lstGridRowPosToInsert.IndexOf(dicMeasuredType[lstObservationsTypes[k]]) + 1;
                                                break;
                                            }
                                        }

                                        if (iPosToAdd > 0)
                                            break;
                                    }
                                }
                                if (iPosToAdd == 0)
                                {
                                    iPosToAdd = lstGridRowPosToInsert.Count;
                                }
                                dicMeasuredType.Add(strMeasurementKindkey, iLineGridPosCurLine);
                                lstGridRowPosToInsert.Insert(iPosToAdd, iLineGridPosCurLine);
                            }
                        }
                    }

                    // The non-short-circuit | is used. The block is flushed at the extra last
                    // step, or when a station line, epoch line or SEP comment was just seen.
                    if (i == grid.RowsCount | wasStatOrComment)
                    {
                        for (int j = 0; j < lstGridRowPosComments.Count; j++)
                        {
                            // END puts every comment after the whole block.
                            if (commentInsertion.CompareTo("END") == 0)
                            {
                                lstGridRowPosToInsert.Add(lstGridRowPosComments[j]);
                            }
                            else if (commentInsertion.CompareTo("PREV") == 0)
                            {
                                // PREV puts the comment right after the line that came just before
                                // it in the file. Example: a comment at index 40 goes after the
                                // entry 39. If that line is not in the block, the comment goes to
                                // the front.
                                int iCommentPosToAdd = 0;
                                for (int k = lstGridRowPosToInsert.Count - 1; k >= 0; k--)
                                {
                                    if (lstGridRowPosToInsert[k] == lstGridRowPosComments[j] - 1)
                                    {
                                        iCommentPosToAdd = k + 1;
                                        break;
                                    }
                                }
                                lstGridRowPosToInsert.Insert(iCommentPosToAdd, lstGridRowPosComments[j]);
                            }
                            else if (commentInsertion.CompareTo("NEXT") == 0)
                            {
                                // NEXT puts the comment right before the line that came just after
                                // it in the file, for example before entry 41 for a comment at 40.
                                // If there is no such line, the comment is appended.
                                int iCommentPosToAdd = lstGridRowPosToInsert.Count + 1;
                                for (int k = 0; k < lstGridRowPosToInsert.Count; k++)
                                {
                                    if (lstGridRowPosToInsert[k] == lstGridRowPosComments[j] + 1)
                                    {
                                        iCommentPosToAdd = k;
                                        break;
                                    }
                                }
                                if (iCommentPosToAdd > lstGridRowPosToInsert.Count)
                                {
                                    lstGridRowPosToInsert.Add(lstGridRowPosComments[j]);
                                }
                                else
                                {
                                    lstGridRowPosToInsert.Insert(iCommentPosToAdd, lstGridRowPosComments[j]);
                                }
                            }
                        }
                        int iPrevPosGridRow = -1;
                        string curMeasuredType = null;

                        foreach (int iPosCurLineGrid in lstGridRowPosToInsert)
                        {
                            if (iPrevPosGridRow != iPosCurLineGrid)
                            {
                                string lineType = this._fileMan.Lines[iPosCurLineGrid].Type.Name;

                                if (this._fileMan.Lines[iPosCurLineGrid].Type.Name.CompareTo("TerrestrialObservation") == 0)
                                {
                                    string strMeasurementKindkey = this._fileMan.Lines[iPosCurLineGrid].GetAttributeByName("LineId").ToString();
                                    // Before a terrestrial observation, a station line is added
                                    // when the previous written line was not a station. An empty
                                    // new terrstation line is used when the previous line had
                                    // another type, or when no station has been seen yet and the
                                    // kind changes. Otherwise a copy of the last station line is
                                    // used when the kind changes. Example: S, ZD, ZD, DS is
                                    // written as S, ZD, ZD, S, DS.
                                    if (prevStationId != null && prevStationId.CompareTo("terrstation") != 0)
                                    {
                                        if ((iPrevStationPos == -1 && strMeasurementKindkey.CompareTo(curMeasuredType) != 0) || lineType != prevStationId)
                                        {
                                            FileLineType terrStationType = this._fileFmt.GetLineTypeByName("terrstation");
                                            newFileMan.Lines.Add(new FileLine(ref terrStationType));
                                        }
                                        else if (strMeasurementKindkey.CompareTo(curMeasuredType) != 0)
                                        {
                                            newFileMan.Lines.Add(this._fileMan.Lines[iPrevStationPos]);
                                        }
                                    }
                                    curMeasuredType = strMeasurementKindkey;
                                }
                                newFileMan.Lines.Add(this._fileMan.Lines[iPosCurLineGrid]);
                                // Although it is named after stations, prevStationId holds the
                                // type name of the last non-comment line written.
                                if (lineType.CompareTo("comment") != 0)
                                {
                                    prevStationId = lineType;
                                }
                            }
                        }
                        // The line that ended the block is written after the regrouped block. On
                        // the extra last step there is no such line.
                        if (iLineGridPosCurLine > -1)
                        {
                            newFileMan.Lines.Add(this._fileMan.Lines[iLineGridPosCurLine]);
                            if (this._fileMan.Lines[iLineGridPosCurLine].Type.Name.CompareTo("comment") != 0)
                            {
                                prevStationId = this._fileMan.Lines[iLineGridPosCurLine].Type.Name;
                            }
                        }

                        // Only a terrstation line ending a block becomes the station that is
                        // repeated when the kind changes later.
                        if (iLineGridPosCurLine > -1 && prevStationId != null && prevStationId.CompareTo("terrstation") == 0)
                        {
                            iPrevStationPos = iLineGridPosCurLine;
                        }

                        // The per-block state is reset. The current kind and the last station
                        // carry over into the next block.
                        lstGridRowPosToInsert.Clear();
                        dicMeasuredType.Clear();
                        lstGridRowPosComments.Clear();
                        wasStatOrComment = false;
                    }
                    if (i == grid.RowsCount)break;
                }

                //save file
                string tmpPath = Path.GetTempFileName();
                newFileMan.WriteFile(tmpPath, this._culture);
                newFileMan.Lines.Clear();
                newFileMan = null;

                this.Cursor = System.Windows.Forms.Cursors.Default;
                return tmpPath;
            }
            catch (Exception /*ex*/)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return null;
            }
        }

        /// <summary>
        /// Find a string in the grid
        /// </summary>
        /// <param name="textString">String to find</param>
        /// <param name="iFindIn">See FindInMode enum</param>
        /// <param name="lineTypeDescr">Line type description</param>
        /// <param name="matchCase"></param>
        /// <param name="matchWord"></param>
        /// <param name="useRegExp"></param>
        /// <param name="lastFound">last position found</param>
        /// <returns>next occurrence position</returns>
        public System.Drawing.Point Find(string textString, int iFindIn, string lineTypeDescr, bool matchCase, bool matchWord, bool useRegExp, object lastFound)
        {
            try
            {
                FindInMode findIn = (FindInMode)iFindIn;
                // Searching starts from lastFound, a Point with X as the column and Y as the row.
                // Without it, the search starts at the active cell, or else at the first data row,
                // column 0.
                Position curPos = new Position(this.grid.FixedRows, 0);
                if (lastFound != null)
                {
                    System.Drawing.Point pointCurPos = ((System.Drawing.Point)lastFound);
                    curPos = new Position(pointCurPos.Y, pointCurPos.X);
                }
                else if (grid.Selection != null)
                {
                    curPos = grid.Selection.ActivePosition;
                }
                // By default the search covers every row from the current one down, and columns 1
                // to the last.
                int beginRow = curPos.Row, endRow = grid.RowsCount - 1, beginCol = 1, endCol = grid.ColumnsCount - 1;

                if (findIn == FindInMode.CurrentColumn)
                {
                    beginCol = grid.Selection.ActivePosition.Column;
                    endCol = beginCol;
                }
                else if (findIn == FindInMode.CurrentSelection)
                {
                    // In CurrentSelection mode the columns are those of the selection. The start
                    // row is the later of the current row and the selection's first row.
                    int[] cols = this.GetSelection().Cols;
                    beginCol = cols[0];
                    endCol = cols[cols.Length - 1];
                    int[] rows = this.GetSelection().Rows;
                    if (rows[0] > curPos.Row)
                    {
                        beginRow = rows[0];
                    }
                    endRow = rows[rows.Length - 1];
                }

                for (int iPosRow = beginRow; iPosRow <= endRow; iPosRow++)
                {
                    FileLine line = (FileLine)this._fileMan.Lines[this.GetFileLineFromGridRow(iPosRow)];

                    if (findIn != FindInMode.LineType || line.Type.Description == lineTypeDescr )
                    {
                        for (int iPosCol = beginCol; iPosCol <= endCol; iPosCol++)
                        {
                            // Only cells strictly after the current position are tested: any cell
                            // on a later row, or a cell to the right on the current row. A
                            // repeated call therefore moves past the last match.
                            if (iPosRow > curPos.Row || iPosCol > curPos.Column)
                            {                                
                                if (grid[iPosRow, iPosCol] != null && grid[iPosRow, iPosCol].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && grid[iPosRow, iPosCol].Value != null)
                                {
                                    int iAttribute = this.GetFileAttrIndexFromGridColumn(iPosRow, iPosCol);
                                    if (iAttribute > -1)
                                    {
                                        // The cell value is formatted through the FileManager with
                                        // the attribute's definition, so the text searched is the
                                        // text as it appears in the file.
                                        string cellString = this._fileMan.ToString(grid[iPosRow, iPosCol].Value, line.Type.Attributes[iAttribute]);
                                        string strToFind = textString;
                                        if (!useRegExp)
                                        {
                                            // Without regex mode, the text is escaped and matched
                                            // literally. Whole-word matching wraps it in \b: "P1"
                                            // then matches "P1" but not "P10".
                                            strToFind = Regex.Escape(textString);
                                            if (matchWord)
                                            {
                                                strToFind = @"\b" + strToFind + @"\b";
                                            }
                                        }

                                        RegexOptions ro = RegexOptions.None;
                                        if (!matchCase)
                                        {
                                            ro = RegexOptions.IgnoreCase;
                                        }

                                        if (Regex.IsMatch(cellString, strToFind, ro))
                                        {
                                            // The second argument to Focus is false only in
                                            // CurrentSelection mode, so the selected range is kept
                                            // while searching inside it.
                                            grid.Selection.Focus(new Position(iPosRow, iPosCol), findIn != FindInMode.CurrentSelection);
                                            return new System.Drawing.Point(iPosCol, iPosRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception /*ex*/)
            {
            }
            
            // Point.Empty, that is (0, 0), means no match was found or an exception was swallowed.
            return System.Drawing.Point.Empty;
        }

        /// <summary>
        /// Find preceding occurrence
        /// </summary>
        /// <param name="textString"></param>
        /// <param name="iFindIn"></param>
        /// <param name="lineTypeDescr"></param>
        /// <param name="matchCase"></param>
        /// <param name="matchWord"></param>
        /// <param name="useRegExp"></param>
        /// <param name="lastFound"></param>
        /// <returns></returns>
        public System.Drawing.Point FindReverse(string textString, int iFindIn, string lineTypeDescr, bool matchCase, bool matchWord, bool useRegExp, object lastFound)
        {
            try
            {
                FindInMode findIn = (FindInMode)iFindIn;
                // The default start lies one column past the last cell, so the last cell can be
                // the first match.
                Position curPos = new Position(this.grid.RowsCount - 1, this.grid.ColumnsCount);
                if (lastFound != null)
                {
                    System.Drawing.Point pointCurPos = ((System.Drawing.Point)lastFound);
                    curPos = new Position(pointCurPos.Y, pointCurPos.X);
                }
                else if (grid.Selection != null)
                {
                    curPos = grid.Selection.ActivePosition;
                }
                // A backward search covers the rows from the first data row up to the current row.
                int beginRow = this.grid.FixedRows, endRow = curPos.Row, beginCol = 1, endCol = grid.ColumnsCount - 1;

                if (findIn == FindInMode.CurrentColumn)
                {
                    beginCol = grid.Selection.ActivePosition.Column;
                    endCol = beginCol;
                }
                else if (findIn == FindInMode.CurrentSelection)
                {
                    int[] cols = this.GetSelection().Cols;
                    beginCol = cols[0];
                    endCol = cols[cols.Length - 1];
                    int[] rows = this.GetSelection().Rows;
                    beginRow = rows[0];
                    // In CurrentSelection mode the end row is the earlier of the current row and
                    // the selection's last row.
                    if (rows[rows.Length - 1] < curPos.Row)
                    {
                        endRow = rows[rows.Length - 1];
                    }
                }

                for (int iPosRow = endRow; iPosRow >= beginRow; iPosRow--)
                {
                    FileLine line = (FileLine)this._fileMan.Lines[this.GetFileLineFromGridRow(iPosRow)];

                    if (findIn != FindInMode.LineType || line.Type.Description == lineTypeDescr)
                    {
                        for (int iPosCol = endCol; iPosCol >= beginCol; iPosCol--)
                        {
                            // Only cells strictly before the current position are tested: any cell
                            // on an earlier row, or a cell to the left on the current row.
                            if (iPosRow < curPos.Row || iPosCol < curPos.Column)
                            {
                                if (grid[iPosRow, iPosCol] != null && grid[iPosRow, iPosCol].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && grid[iPosRow, iPosCol].Value != null)
                                {
                                    // Unlike Find, the text here comes from the cell editor's
                                    // ValueToString and not from the file format, and no attribute
                                    // index is checked.
                                    string cellString = grid[iPosRow, iPosCol].Editor.ValueToString(grid[iPosRow, iPosCol].Value);
                                    string strToFind = textString;
                                    if (!useRegExp)
                                    {
                                        strToFind = Regex.Escape(textString);
                                        if (matchWord)
                                        {
                                            strToFind = @"\b" + strToFind + @"\b";
                                        }
                                    }

                                    RegexOptions ro = RegexOptions.None;
                                    if (!matchCase)
                                    {
                                        ro = RegexOptions.IgnoreCase;
                                    }

                                    if (Regex.IsMatch(cellString, strToFind, ro))
                                    {
                                        grid.Selection.Focus(new Position(iPosRow, iPosCol), findIn != FindInMode.CurrentSelection);
                                        return new System.Drawing.Point(iPosCol, iPosRow);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception /*ex*/)
            {
            }
            return System.Drawing.Point.Empty;
        }

        /// <summary>
        /// Replace a string in a cell
        /// </summary>
        /// <param name="textString"></param>
        /// <param name="matchCase"></param>
        /// <param name="matchWord"></param>
        /// <param name="useRegExp"></param>
        /// <param name="replaceString"></param>
        /// <param name="lastFound"></param>
        /// <returns></returns>
        public bool Replace(string textString, bool matchCase, bool matchWord, bool useRegExp, string replaceString, object lastFound)
        {
            try
            {
                // lastFound must be the Point returned by Find or FindReverse. A null or any other
                // type throws, and the method then returns false.
                Position curPos = new Position(((System.Drawing.Point)lastFound).Y, ((System.Drawing.Point)lastFound).X);
                object oldValue = this.grid[curPos.Row, curPos.Column].Value;
                string cellString = this.grid[curPos.Row, curPos.Column].Editor.ValueToString(oldValue);
                string strToFind = textString;
                if (!useRegExp)
                {
                    strToFind = Regex.Escape(textString);
                    if (matchWord)
                    {
                        strToFind = @"\b" + strToFind + @"\b";
                    }
                }

                RegexOptions ro = RegexOptions.None;
                if (!matchCase)
                {
                    ro = RegexOptions.IgnoreCase;
                }

                // Every match in the cell's text is replaced. The result is converted back through
                // the editor's StringToValue and assigned to the cell.
                string strToReplace = Regex.Replace(cellString, strToFind, replaceString, ro);
                this.grid[curPos.Row, curPos.Column].Value = this.grid[curPos.Row, curPos.Column].Editor.StringToValue(strToReplace);
                // This compares object references: true means a different value object now sits in
                // the cell.
                return (oldValue != this.grid[curPos.Row, curPos.Column].Value);
            }
            catch (Exception /*ex*/)
            {
                return false;
            }
        }

        /// <summary>
        /// Jump to a cell
        /// </summary>
        /// <param name="line"></param>
        /// <param name="column"></param>
        public void GoTo(int line, int column)
        {
            // The column is clamped to the range 1 to ColumnsCount - 1.
            if (column >= grid.ColumnsCount)
            {
                column = grid.ColumnsCount - 1;
            }
            else if (column < 1)
            {
                column = 1;
            }
            // A line past RowsCount goes to the last row, and a line below 1 goes to row 0.
            // Otherwise the target is the row whose column 0 text equals the number, such as "15".
            if (line > grid.RowsCount)
            {
                grid.Selection.Focus(new Position(grid.RowsCount - 1, column), true);
            }
            else if (line < 1)
            {
                grid.Selection.Focus(new Position(0, column), true);
            }
            else
            {
                for (int iPosRow = 0; iPosRow < grid.RowsCount; iPosRow++)
                {
                    //on évite les enêtes de colonnes
                    if (grid[iPosRow, 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && grid[iPosRow, 0] != null && grid[iPosRow, 0].Value != null && grid[iPosRow, 0].Value.ToString() == line.ToString())
                    {
                        // From the requested column, the search moves left to the first cell that
                        // exists. Example: GoTo(15, 7) on a row with cells only up to column 4
                        // focuses column 4.
                        for (int iPosCol = column; iPosCol > 0; iPosCol--)
                        {
                            if (grid[iPosRow, iPosCol] != null)
                            {
                                grid.Selection.Focus(new Position(iPosRow, iPosCol), true);
                                return;
                            }
                        }
                        grid.Selection.Focus(new Position(iPosRow, 1), true);
                        return;
                    }
                }
                // When no row carries the label, focus goes to the last row.
                grid.Selection.Focus(new Position(grid.RowsCount - 1, column), true);
            }
        }

        /// <summary>
        /// Returns line terminator
        /// </summary>
        /// <returns></returns>
        public string GetLineTerminator()
        {
            return this._fileMan.LineTerminator;
        }

        /// <summary>
        /// Changes line terminator
        /// </summary>
        /// <param name="lineTerminator"></param>
        public void SetLineTerminator(string lineTerminator)
        {
            this._fileMan.LineTerminator = lineTerminator;
        }

        /// <summary>
        /// Compares the grid with another grid
        /// </summary>
        /// <param name="grid2">The second grid (source)</param>
        /// <param name="comparisonMode">See ComparisonMode enum</param>
        /// <param name="translations">Translation vector</param>
        /// <param name="outputFile">The location of the ouput file, used if not null</param>
        /// <param name="outputWindow">The location of the ouput file, used if not null</param>
        /// <returns>A list of tolerance warnings</returns>
        public WarningMessage[] Compare(GridEdit grid2, int comparisonMode, double[] translations, string outputFile, string outputwindow, ref FileComparer.CoordinatesDifferences[] differences)
        {
            FileManager xref = this.FileManager;
            FileManager xsrc = grid2.FileManager;
            // This grid's lines are the reference, and grid2's lines are the source compared
            // against them.
            FileComparer comparer = new FileComparer(ref xref, ref xsrc, this._culture);
            WarningMessage[] warnings = comparer.Compare(comparisonMode, translations, outputwindow);            

            comparer.WriteDifferencesFile(outputFile);

            // The differences are returned only if the caller passes a non-null array. A null ref
            // stays null.
            if (differences != null)
            {
                differences = comparer.GetDifferences();
            }

            comparer = null;

            return warnings;
        }
        #endregion
    }
}
