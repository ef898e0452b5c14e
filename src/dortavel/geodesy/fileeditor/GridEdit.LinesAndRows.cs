using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.drawing;
using System.Globalization;
using System.Resources;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
using Point = System.Drawing.Point;

namespace dortavel.geodesy.fileeditor
{
    public partial class GridEdit : UserControl
    {
        /// <summary>
        /// Loads a file formatted line (with fixed lengths columns) in a row of the grid. 
        /// Used when loading a file in the grid.
        /// </summary>
        /// <remarks>
        /// Load comments first then the coordinates because the others might
        /// depend on coordinates: e.g. distance and stations...
        /// </remarks>
        /// <param name="row">The grid row</param>
        /// <param name="rowName">The row header name</param>
        /// <param name="fileLine">The file line object used to populate the row</param>
        public void LoadLine(int row, int rowName, FileLine fileLine, bool redraw)
        {
            ValueChangedEvent editEvts = new ValueChangedEvent(this);
            FocusChangedEvent focusEvts = new FocusChangedEvent(this);
            EditStartedEvent editStartedEvts = new EditStartedEvent(this);
            EditEndedEvent editEndedEvts = new EditEndedEvent(this);
            CellClickEvent cellClickEvts = new CellClickEvent(this);
            RowHeaderClickEvent rowHeaderClickEvts = new RowHeaderClickEvent(this);
            ToolTipText tooltip = new ToolTipText();

            LineTypeCellsDefinition lineType;
            lineType = (LineTypeCellsDefinition) _cellsDefs[fileLine.Type.Name];
            
            // Row header cell
            grid[row, 0] = new RowHeader(rowName);
            grid[row, 0].View = lineType.CellViews[0];

            if (fileLine.Type.TooltipText != null)
            {
                grid[row, 0].ToolTipText = fileLine.Type.TooltipText;
            }
            else
            {
                grid[row, 0].ToolTipText = LangResx.GetString("grid_msgLineType", _culture) + ": " + fileLine.Type.Description;
            }

            grid[row, 0].AddController(tooltip);
            grid[row, 0].AddController(rowHeaderClickEvts);

            int attrIndex = 0;
            int columnSpan = 0;
            // Loop over definition columns; the grid column is col plus the running columnSpan
            // offset, while attrIndex advances once per attribute, shown or not, so it stays
            // aligned with fileLine.Attributes.
            for (int col = 1; col <= lineType.Columns.Length; col++)
            {
                if (lineType.CellViews[col] != null)
                {
                    // Rows above the format's fixed row count are file header lines; with an
                    // editor that allows editing they become editable fixed cells instead of
                    // ordinary cells.
                    if ((row < _fileFmt.FixedRows)
                        && (lineType.CellEditors[col] != null)
                        && (lineType.CellEditors[col].EditableMode != EditableMode.None))
                    {
                        // if more than 1 fixed header, add them as editable
                        grid[row, col + columnSpan] = new EditableFixedCell(fileLine.Attributes[attrIndex], lineType.CellEditors[col]);
                    }
                    else if (lineType.CellViews[col].GetType() == typeof(SourceGrid.Cells.Views.CheckBox))
                    {
                        bool checkBoxValue = false;

                        if (fileLine.Attributes[attrIndex] != null)
                        {
                            // A null attribute leaves the box unchecked; a non-null value must be
                            // a bool or the cast throws.
                            checkBoxValue = (bool)fileLine.Attributes[attrIndex];
                        }

                        grid[row, col + columnSpan] = new SourceGrid.Cells.CheckBox(null, checkBoxValue);
                        grid[row, col + columnSpan].Model.AddModel(new SourceGrid.Cells.Models.CheckBox());
                    }
                    else if (fileLine.Type.ExternalReference)
                    {
                        // Lines referring to external data show the column tooltip text as the
                        // cell value instead of an attribute value.
                        grid[row, col + columnSpan] = new Cell(lineType.Columns[attrIndex].TooltipText, lineType.CellEditors[col]);
                    }
                    else
                    {
                        grid[row, col + columnSpan] = new Cell(fileLine.Attributes[attrIndex], lineType.CellEditors[col]);
                    }

                    grid[row, col + columnSpan].View = lineType.CellViews[col];

                    if (lineType.Columns[attrIndex].TooltipText != null)
                    {
                        grid[row, col + columnSpan].ToolTipText = lineType.Columns[attrIndex].TooltipText;
                        grid[row, col + columnSpan].AddController(tooltip);
                    }

                    int cellCol = col + columnSpan;

                    // for attribute taking more than one column
                    if (lineType.Columns[attrIndex].ColumnSpan > 1)
                    {
                        grid[row, col + columnSpan].ColumnSpan = lineType.Columns[attrIndex].ColumnSpan;
                        // A spanning attribute occupies extra grid columns; the offset grows by
                        // span minus one so the next attribute lands after the merged cell.
                        // Example: span 3 at column 2 moves the next attribute to column 5.
                        columnSpan += lineType.Columns[attrIndex].ColumnSpan - 1;
                    }

                    attrIndex++;
                    // Controllers are attached to the cell created above, at its position
                    // before any span adjustment.
                    if (grid[row, cellCol] != null)
                    {
                        grid[row, cellCol].AddController(editEvts);
                        grid[row, cellCol].AddController(focusEvts);
                        grid[row, cellCol].AddController(editStartedEvts);
                        grid[row, cellCol].AddController(editEndedEvts);
                        grid[row, cellCol].AddController(cellClickEvts);
                    }
                }
                else
                {
                    // A null cell view means this attribute is not shown: it consumes an attribute
                    // but no grid column, so the offset is pulled back by one to keep later
                    // attributes in the next free column.
                    columnSpan--;
                    attrIndex++;
                }
            }

            if (fileLine.Type.Hidden)
            {
                // Hidden line types keep their row so numbering and file line mapping still work;
                // only the height is zeroed.
                grid.Rows[row].Height = 0;
            }

            // Auto sizing is switched off so a later AutoSizeCells call does not restore the zero
            // height of hidden rows.
            grid.Rows[row].AutoSizeMode = SourceGrid.AutoSizeMode.None;

            // Add CAD object.
            if (_cadControl != null && redraw)
            {
                // Only lines carrying an easting/X/longitude attribute have a drawable position in
                // the map view.
                if (fileLine.GetAttributeByKey(KeyAttribute.CoordE_X_Lon, true) != null)
                {
                    // The map view is keyed by file line index, not grid row, because header rows
                    // shift grid rows.
                    int fileGridRow = GetFileLineFromGridRow(row);
                    UpdateCadObject(fileGridRow);
                }
            }
        }

        /// <summary>
        /// Closes the currently edited file
        /// </summary>
        public void UnloadFile()
        {
            // Clearing the grid before dropping the format and manager, so no cell refers to a
            // manager that is gone.
            grid.Redim(0, 0);
            _fileFmt = null;
            _fileMan = null;
        }

        /// <summary>
        /// Replaces the FileName of the currently edited file
        /// </summary>
        public void ReplaceFilepath(string filepath)
        {
            if (_fileMan != null)
            {
                _fileMan.Path = filepath;
            }
        }

        /// <summary>
        /// Resizes the columns according to their content.
        /// </summary>
        /// <param name="selectionOnly">Resize only selected cell (true) or all cells (false)</param>
        public void AutoSizeCells(bool selectionOnly)
        {
            // Nothing to size when only fixed rows exist.
            if (grid.RowsCount > grid.FixedRows)
            {
                if (!selectionOnly)
                {
                    for (int col = 1; col < grid.ColumnsCount; col++)
                    {
                        // Sizing starts below the fixed rows and skips column 0, the row header
                        // column.
                        grid.AutoSizeCells(new Range(grid.FixedRows, col, grid.RowsCount - 1, col));
                    }
                }
                else
                {
                    foreach (Point pt in this.GetSelection().Cells)
                    {
                        grid.AutoSizeCells(new Range(pt.Y, pt.X, pt.Y, pt.X));
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first grid line containing coordinates by querying the FileManager.
        /// </summary>
        /// <param name="metadata">The metadata of the first line containing coordinates</param>
        /// <returns>the row number (begining at 0)</returns>
        public int GetFirstCoordinatesRow(out LtopMetadata metadata)
        {
            LtopMetadata tempMd;

            if (_fileMan != null)
            {
                for (int i = 0; i < _fileMan.Lines.Count; i++)
                {
                    tempMd = _fileMan.GetMetadata(i);

                    // Only lines with a geometry count as coordinate lines; the first one found
                    // wins.
                    if (tempMd.Geometry != null)
                    {
                        metadata = tempMd;
                        return i;
                    }
                }
            }
            // No manager or no coordinate line: returns -1 with an empty metadata object, so
            // callers must check the index before using it.
            metadata = new LtopMetadata();
            return -1;
        }

        /// <summary>
        /// Gets the index of the associated file line using the grid row (considering removed/inserted lines and headers).
        /// </summary>
        /// <returns>Index of the file line in the FileLine list (begining at 0).</returns>
        public int GetFileLineFromGridRow(int gridRow)
        {
            if ((grid[gridRow, 0] != null) && (grid[gridRow, 0].Value != null) && (grid[gridRow, 0].GetType() != typeof(ColumnHeader)))
            {
                // Row header values are 1-based line numbers, so subtracting one gives the 0-based
                // index into the line list.
                return (int)grid[gridRow, 0].Value - 1;
            }

            // A column header row has no number: the number of the nearest line row above is
            // returned, which is the index of the line after that row. With no line above, the
            // result is 0.
            int rowName = 0;
            for (int row = gridRow - 1; row >= 0; row--)
            {
                if ((grid[row, 0] != null) && (grid[row, 0].GetType() != typeof(ColumnHeader)))
                {
                    rowName = (int) grid[row, 0].Value;
                    break;
                }
            }

            return rowName;
        }

        /// <summary>
        /// Gets the index of the associated file attribute using the grid column (considering removed/inserted lines and headers).
        /// The column can be different from the corresponding index of the attribute in the <see cref="T:FileLineAttribute"/> collection, 
        /// because Hidden attributes are ignored during the load operation.
        /// </summary>
        /// <param name="gridRow">The grid row</param>
        /// <param name="gridCol">The grid column</param>
        /// <returns>Index of the file attribute in the FileLine attributes array (begining at 0).</returns>
        private int GetVisibleColumnIndexFromGridColumn(int gridRow, int gridCol)
        {
            // Walks the line type attributes, skipping hidden ones unless the type is the main
            // type, until the grid column is reached; returns -1 when the column falls inside a
            // spanning cell.
            int fileRow = GetFileLineFromGridRow(gridRow);
            FileLineType fileLineType = _fileMan.Lines[fileRow].Type;
            int column = 1;
            int fileAttrIndex = 0;

            // The loop stops before reaching gridCol, so the check inside never fires here; the
            // match is only tested after the loop.
            while (column < gridCol)
            {
                if ((fileLineType.MainType) || (fileLineType.Attributes[fileAttrIndex].Visibility != Visibility.Hidden))
                {
                    if (column == gridCol)
                    {
                        break;
                    }

                    int columnSpan = fileLineType.Attributes[fileAttrIndex].ColumnSpan;
                    if (columnSpan > 1)
                    {
                        column += columnSpan;
                    }
                    else
                    {
                        column++;
                    }

                    fileAttrIndex++;
                }
                else
                {
                    fileAttrIndex++;
                }
            }

            if (column == gridCol)
            {
                return fileAttrIndex;
            }

            return -1;
        }

        /// <summary>
        /// Gets the index of the associated file attribute using the grid column (considering removed/inserted lines and headers).
        /// The column can be different from the corresponding index of the attribute in the <see cref="T:FileLineAttribute"/> collection, 
        /// because Hidden attributes are ignored during the load operation.
        /// </summary>
        /// <remarks>Designed for External Reference cells</remarks>
        /// <param name="gridRow">The grid row</param>
        /// <param name="gridCol">The grid column</param>
        /// <returns>Index of the file attribute in the FileLine attributes array (begining at 0).</returns>
        private int GetFileAttrIndexFromGridColumn(int gridRow, int gridCol)
        {
            int fileLine = GetFileLineFromGridRow(gridRow);
            FileLineType fileLineType = _fileMan.Lines[fileLine].Type;
            int column = 1;
            int fileAttrIndex = 0;

            // Unlike the visible column variant, this loop also enters when column equals gridCol
            // and leaves through the break.
            while (column <= gridCol)
            {
                if ((fileLineType.MainType) || (fileLineType.Attributes[fileAttrIndex].Visibility != Visibility.Hidden))
                {
                    if (column == gridCol)
                    {
                        break;
                    }

                    int columnSpan = fileLineType.Attributes[fileAttrIndex].ColumnSpan;
                    if (columnSpan > 1)
                    {
                        column += columnSpan;
                    }
                    else
                    {
                        column++;
                    }
                    fileAttrIndex++;
                }
                else
                {
                    fileAttrIndex++;
                }
            }

            // -1 when the column is not the first column of an attribute, such as the second
            // column of a spanning cell.
            if (column == gridCol)
            {
                return fileAttrIndex;
            }

            return -1;
        }

        /// <summary>
        /// Gets the grid row number corresponding to a file line row number.
        /// </summary>
        internal int GetGridRowFromFileLine(int fileRow)
        {
            // Could be quicker, specially when searching a row far.
            for (int i = fileRow; i < grid.RowsCount; i++)
            {
                if ((grid[i, 0] != null) && (grid[i, 0].GetType() != typeof(ColumnHeader)))
                {
                    // Header values are compared as text parsed to int, which accepts either an
                    // int or a numeric string as the stored value.
                    if (int.Parse(grid[i, 0].Value.ToString()) == (fileRow + 1))
                    {
                        return i;
                    }
                }
            }
            // Not found returns RowsCount, the position just after the last row, which callers can
            // use as an append position.
            return grid.RowsCount;
        }

        /// <summary>
        /// Gets the grid column index corresponding to a file attribute.
        /// </summary>
        private int GetGridColumnFromFileAttr(int fileLine, string attrDescr)
        {
            FileLineType fileLineType = _fileMan.Lines[fileLine].Type;
            LineTypeCellsDefinition cellsDefinition = (LineTypeCellsDefinition)_cellsDefs[fileLineType.Name];
            // The returned index is 1-based in grid columns, since column 0 holds row headers; a
            // span adds its extra columns. If no description matches, the result is the column
            // after the last shown attribute.
            int index = 0;
            for (int col = 0; col < cellsDefinition.Columns.Length; col++)
            {
                if ((fileLineType.MainType) || (cellsDefinition.Columns[col].Visibility != Visibility.Hidden))
                {
                    index++;

                    // A span of 0 or 1 adds nothing; only spans above one widen the offset.
                    if (cellsDefinition.Columns[col].ColumnSpan > 0)
                    {
                        index += cellsDefinition.Columns[col].ColumnSpan - 1;
                    }

                    if (cellsDefinition.Columns[col].Description == attrDescr)
                    {
                        break;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Gets the grid column index corresponding to a file attribute.
        /// </summary>
        private int GetGridColumnFromFileAttr(int fileLine, KeyAttribute keyAttr)
        {
            // -1 comes from GetFileLineFromGridRow callers finding no line and is passed through.
            if (fileLine == -1)
            {
                return -1;
            }

            FileLineType fileLineType = _fileMan.Lines[fileLine].Type;
            LineTypeCellsDefinition cellsDefinition = (LineTypeCellsDefinition)_cellsDefs[fileLineType.Name];
            int index = 0;
            for (int col = 0; col < cellsDefinition.Columns.Length; col++)
            {
                if ((fileLineType.MainType) || (cellsDefinition.Columns[col].Visibility != Visibility.Hidden))
                {
                    index++;

                    if (cellsDefinition.Columns[col].ColumnSpan > 0)
                    {
                        index += cellsDefinition.Columns[col].ColumnSpan - 1;
                    }

                    if (cellsDefinition.Columns[col].Key == keyAttr)
                    {
                        break;
                    }
                }
            }

            return index;
        }


        /// <summary>
        /// Returns the 1-based number of the last line row before gridRow, or 0 when there is none;
        /// a row past the end counts from the last row.
        /// </summary>
        private int GetPreviousRowNumber(int gridRow)
        {
            if (gridRow <= 0)
            {
                return 0;
            }

            if (gridRow >= grid.RowsCount)
            {
                gridRow = grid.RowsCount - 1;
            }
            else
            {
                gridRow--;
            }

            if ((grid[gridRow, 0] != null) && (grid[gridRow, 0].Value != null) && (grid[gridRow, 0].GetType() != typeof(ColumnHeader)))
            {
                // The row just above is a line row, so its number is the answer.
                return (int)grid[gridRow, 0].Value;
            }

            // Scan further up past header rows. If only headers remain, gridRow keeps the grid row
            // index rather than a line number.
            for (int row = gridRow - 1; row >= 0; row--)
            {
                if (grid[row, 0].GetType() != typeof(ColumnHeader))
                {
                    gridRow = (int) grid[row,0].Value;
                    break;
                }
            }

            return gridRow;
        }

        // Rechargement de toutes les lignes (pour repositionner les entêtes de colonnes)
        internal void ReloadAllLines()
        {
            // A full reload rebuilds header rows for the current line order, which incremental
            // insert and remove can leave misplaced.
            grid.Rows.Clear();
            LoadFile(false);
        }

        /// <summary>
        /// Inserts a new line into the grid with all its attributes.
        /// </summary>
        /// <param name="gridRow">The grid row</param>
        /// <param name="fileLine">The file line object used to populate the row</param>
        internal void InsertLine(int gridRow, FileLine fileLine, bool renumRows, bool redraw)
        {
            // The new line takes the index of the line currently at gridRow, so prev is the line
            // before it and next the line it pushes down.
            int fileRow = GetFileLineFromGridRow(gridRow);
            FileLineType prevLineType = null;
            if (fileRow > 0)
            {
                prevLineType = _fileMan.Lines[fileRow - 1].Type;
            }
            FileLineType nextLineType = null;
            if (fileRow < _fileMan.Lines.Count)
            {
                nextLineType = _fileMan.Lines[fileRow].Type;
            }

            // Case where the new line sits before a line of another type than the previous one, so
            // a column header is expected just above the next line.
            if ((nextLineType != null) && ((prevLineType == null) || (prevLineType.Name != nextLineType.Name)))
            {
                /* 
                 * New line preceeds a different type that the existing line (if exists)
                 */

                // grid.Rows.Insert(gridRow) won't work with a visible header, 
                // so I adjust the insert position before and after inserting the header.
                if (grid[gridRow, 0].GetType() != typeof(ColumnHeader))
                {
                    // Move the insert point onto the header above so a new header goes before it.
                    // A main-type block has no header when it follows another type: a line of
                    // its type goes right before the next line, as the step below expects.
                    if (grid[gridRow - 1, 0].GetType() == typeof(ColumnHeader))
                    {
                        gridRow--;
                    }
                    else if (nextLineType.Name == fileLine.Type.Name)
                    {
                        gridRow--;
                    }
                }

                // Same type as previous: the existing header already fits the new line.
                if ((prevLineType != null) && (prevLineType.Name == fileLine.Type.Name))
                {
                    // New line is the same type as the previous one. Nothing to add.
                }
                else if (nextLineType.Name == fileLine.Type.Name)
                {
                    // Next line is the same type as the new line, then just move he cursor after creating the header.
                    gridRow++;
                }
                else
                {
                    // Only add a header if the file line is not a "main" type.
                    if ((!fileLine.Type.MainType) || (_fileFmt.ColumnHeadersMode == ColumnHeadersMode.OnEveryChange))
                    {
                        // Build header (after adjusting the position to add it before the new file line)
                        grid.Rows.Insert(gridRow);
                        // The header row is inserted first so the line row lands below it.
                        LoadHeader(gridRow, fileLine.Type);
                        // Move the cursor down for inserting the file line.
                        gridRow++;
                    }
                }
            }
            else
            {
                // Inserting after the last line or between two lines of the same type.
                if (prevLineType != null)
                {
                    if (prevLineType.Name != fileLine.Type.Name)
                    {
                        // Only add a header if the file line is not a "main" type.
                        if ((!fileLine.Type.MainType) || (_fileFmt.ColumnHeadersMode == ColumnHeadersMode.OnEveryChange))
                        {
                            // Build header (after adjusting the position to add it before the new file line)
                            grid.Rows.Insert(gridRow);
                            LoadHeader(gridRow, fileLine.Type);
                            // Move the cursor down for inserting the file line.
                            gridRow++;
                        }
                    }
                }

                // If next line is a different type than the new, insert a header.
                if (nextLineType != null)
                {
                    // Following line is of another type, so it needs its own header, placed under
                    // the new line.
                    if (nextLineType.Name != fileLine.Type.Name)
                    {
                        // Only add a header if the file line is not a "main" type.
                        if ((!nextLineType.MainType) || (_fileFmt.ColumnHeadersMode == ColumnHeadersMode.OnEveryChange))
                        {
                            grid.Rows.Insert(gridRow);
                            // Not advancing gridRow here makes the line row inserted next land
                            // above this header.
                            LoadHeader(gridRow, nextLineType);
                        }
                    }
                }
            }

            // Insert new line in the FileLine array
            _fileMan.Lines.Insert(fileRow, fileLine);

            // Insert new line
            grid.Rows.Insert(gridRow);
            // The row shows fileRow plus one because header numbers are 1-based.
            LoadLine(gridRow, fileRow + 1, fileLine, redraw);

            // Update all following lines numbers (+1)
            if (renumRows)
            {
                // Callers inserting many lines pass false and renumber once to avoid rescanning
                // the grid per line.
                RenumberRows(gridRow);
            }

            // Fix a bug where a header can get selected when clicking on the 
            // footer or on another row.
            foreach (Position pos in grid.Selection.GetSelectionRegion().GetCellsPositions())
            {
                if (grid.GetCell(pos) != null) // this can be true on the footer
                {
                    if (grid.GetCell(pos).GetType() == typeof(ColumnHeader))
                    {
                        grid.Selection.SelectCell(pos, false);
                        if (grid.RowsCount > pos.Row + 1)
                        {
                            grid.Selection.SelectCell(new Position(pos.Row + 1, pos.Column), true);
                        }
                    }
                }
            }
            
            grid.Selection.FocusFirstCell(false);
        }


        /// <summary>
        /// Removes a line from the grid and the memory structure.
        /// </summary>
        /// <param name="gridRow">The grid row to remove.</param>
        /// <param name="renumRows">If true, renumber all following lines numbers (-1).</param>
        internal void RemoveLine(int gridRow, bool renumRows)
        {
            // Rows above the fixed rows and the first header row below them cannot be removed.
            if ((gridRow >= grid.RowsCount)
                || (gridRow < grid.FixedRows)
                || ((gridRow == grid.FixedRows) && (grid[gridRow, 0].GetType() == typeof(ColumnHeader))))
            {
                return; // cannot remove column header
            }

            // Special behavor: if the last line is selected, reset values instead of removing the line
            if ((gridRow == grid.FixedRows) && (grid.RowsCount - grid.FixedRows <= 1))
            {
                // Select row fixed row
                SetSelection(new int[] {_fileMan.Lines.Count - 1}, true, true, false);
                DeleteSelection();
                return;
            }

            // The file index is read before any row is removed, while the row header still holds
            // its number.
            int fileRow = GetFileLineFromGridRow(gridRow);
            int rowToRemoveFrom;
            int rowToRemoveTo;

            // Clear row manually because dynamic deletion of row does not work (weird!)
            for (int col = grid.ColumnsCount - 1; col >= 0; col--)
            {
                if (grid.GetCell(gridRow, col) != null)
                {
                    grid[gridRow, col] = null;
                }
            }

            // Remove the row contents (cells)
            rowToRemoveFrom = gridRow;
            rowToRemoveTo = gridRow;

            // Header currently in editing mode is the one immediately before the row that will be removed?
            try
            {
                // A line alone between two headers: its own header goes with it.
                if ((gridRow > grid.FixedRows)
                    && (gridRow + 1 < grid.RowsCount)
                    && (grid[gridRow - 1, 0].GetType() == typeof(ColumnHeader))
                    && (grid[gridRow + 1, 0].GetType() == typeof(ColumnHeader)))
                {
                    rowToRemoveFrom--;
                }
            }
            catch (Exception)
            {
            }

            // Coordinate section header immediately after the line removed?
            try
            {
                // If removing the line joins two sections of one type, the header after it is
                // removed as well. For the first line, the index fileRow - 1 throws and the empty
                // catch skips this case.
                if ((gridRow + 1 < grid.RowsCount)
                    && (grid[gridRow + 1, 0].GetType() == typeof(ColumnHeader))
                    && (_fileMan.Lines[fileRow + 1].Type.Name == _fileMan.Lines[fileRow - 1].Type.Name))
                {
                    rowToRemoveTo++;
                }
            }
            catch (Exception)
            {
            }

            // Case where the current section is the last section type? (no header after)
            try
            {
                // The last line of a section with a header above and nothing after it, or followed
                // by a main type line in the every new type mode, takes its header with it.
                if ((grid[gridRow - 1, 0].GetType() == typeof(ColumnHeader)) 
                    && ((fileRow == _fileMan.Lines.Count) || ((gridRow + 1 < grid.RowsCount) && (_fileMan.Lines[fileRow + 1].Type.MainType && (_fileFmt.ColumnHeadersMode == ColumnHeadersMode.OnEveryChange)))))
                {
                    if (gridRow > grid.FixedRows)
                    {
                        rowToRemoveFrom--; // remove the previous header 
                    }
                }
            }
            catch (Exception)
            {
            }

            // Rows are removed bottom up so lower indexes stay valid while removing.
            for (int row = rowToRemoveTo; row >= rowToRemoveFrom; row--)
            {
                if (grid.RowsCount > row)
                {
                    // clear the row cells
                    for (int col = grid.ColumnsCount - 1; col >= 0; col--)
                    {
                        grid[row, col] = null;
                    }
                    grid.Rows.Remove(row);
                }
            }

            // Check if the last row is a header, and if yes, remove it.
            if (grid[grid.RowsCount - 1, 0].GetType() == typeof(ColumnHeader))
            {
                grid.Rows.Remove(grid.RowsCount - 1);
            }

            // Fix a bug where a header can get selected when clicking on the 
            // footer or on another row 
            foreach (Position pos in grid.Selection.GetSelectionRegion().GetCellsPositions())
            {
                if (grid.GetCell(pos) != null) // this can be true on the footer
                {
                    if (grid.GetCell(pos).GetType() == typeof(ColumnHeader))
                    {
                        grid.Selection.SelectCell(pos, false);
                        if (grid.RowsCount > pos.Row + 1)
                        {
                            grid.Selection.SelectCell(new Position(pos.Row + 1, pos.Column), true);
                        }
                    }
                }
            }

            // Remove from memory:
            _fileMan.Lines.RemoveAt(fileRow);

            // Update all following lines numbers (-1):
            if (renumRows)
            {
                // Numbering restarts from the first removed row, which may have been a header, so
                // every following line row gets a number one lower.
                RenumberRows(rowToRemoveFrom);
            }
        }

        /// <summary>
        /// Updates the numbers of the rows, from the specified row.
        /// </summary>
        /// <param name="firstRow">The row from which the numbering will start.</param>
        private void RenumberRows(int firstRow)
        {
            if (firstRow < 0)
            {
                firstRow = 0;
            }

            // Numbering continues from the line row before firstRow, so a partial renumber matches
            // earlier rows.
            int indexRow = GetPreviousRowNumber(firstRow) + 1;
            for (int row = firstRow; row < grid.RowsCount; row++)
            {
                // Header rows are skipped and keep no number.
                if ((grid[row, 0] != null) && (grid[row, 0].GetType() != typeof(ColumnHeader)))
                {
                    grid[row, 0].Value = indexRow;
                    indexRow++;
                }
            }
        }

        /// <summary>
        /// Saves the content of the grid in a new file.
        /// It uses the memory structure FileManager to generate the file.
        /// </summary>
        /// <param name="filename">the path (filename) of the new file.</param>
        /// <param name="culture">the culture to use to format the decimal numbers</param>
        public void SaveFile(string filename, CultureInfo culture)
        {
            if (_fileFmt.IsXml)
            {
                // The XML writer receives the control culture, not the culture argument; only the
                // text writer uses the latter.
                _fileMan.WriteXml(_fileFmt, filename, _culture);
            }
            else
            {
                _fileMan.WriteFile(filename, culture);
            }

            if (_cadControl != null)
            {
                // The map view label shows the file name without its folder.
                _cadControl.SetViewLabel(_cadControl.GetView(this.ParentForm), Path.GetFileName(filename));
            }
        }

        /// <summary>
        /// Generates regular sample lines on the active file
        /// </summary>
        /// <param name="extents">Extents of the polygon where the sample pts will be positionned (xmin, ymin, xmax, ymax)</param>
        /// <param name="cellSize">The size of the regular cells (x and y).</param>
        /// <param name="autoNum">Automatically generates the numbers for the sample points (true) or not (false)</param>
        /// <param name="namePrefix">The name prefix for the sample points if <paramref name="autoNum"/> is true.</param>
        /// <param name="nameId">The begining id for the sample points if <paramref name="autoNum"/> is true.</param>
        public void GenerateRegularSamplePoints(double[] extents, double[] cellSize, bool autoNum, string namePrefix, int nameId)
        {
            // Only coordinate line types can hold sample points; the first match is used for all
            // points.
            FileLineType[] lineTypes = _fileFmt.GetLineTypesByContent(true,
                new FileLineType.LineContentType[]
                {
                    FileLineType.LineContentType.CoordPK,
                    FileLineType.LineContentType.CoordPE,
                    FileLineType.LineContentType.CoordEN,
                    FileLineType.LineContentType.CoordED,
                    FileLineType.LineContentType.Coord3D
                });

            if (lineTypes.Length != 0)
            {
                this.Cursor = Cursors.WaitCursor;

                // Remove the last record because empty.
                int rowToRemove = -1;
                // With a single line row, that line is dropped after the first sample point is
                // added if all its non-null attributes equal their defaults. The flag named empty
                // is set when a value differs.
                if ((grid.RowsCount - grid.FixedRows) == 1)
                {
                    try
                    {
                        FileLine fileLine = FileManager.Lines[FileManager.Lines.Count - 1];
                        bool empty = false;
                        for (int i = 0; i < fileLine.Attributes.Length; i++)
                        {
                            if (fileLine.Attributes[i] != null)
                            {
                                if (fileLine.Attributes[i].ToString() != fileLine.Type.Attributes[i].DefaultValue)
                                {
                                    empty = true;
                                    break;
                                }
                            }
                        }

                        if (!empty)
                        {
                            rowToRemove = grid.RowsCount - 1;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Build sample points.
                FileLineType currLineType = lineTypes[0];

                // Both bounds are inclusive, so extents 0 to 10 with a cell size of 5 give x
                // values 0, 5 and 10, that is 3 by 3 points. Floating sums can drop the final
                // bound, and a cell size of zero or less never ends the loop.
                for (double x = extents[0]; x <= extents[2]; x += cellSize[0])
                {
                    for (double y = extents[1]; y <= extents[3]; y += cellSize[1])
                    {
                        object[] fileLineTypeAttrs = new object[currLineType.Attributes.Count];
                        bool nameAttribute = false;

                        for (int j = 0; j < fileLineTypeAttrs.Length; j++)
                        {
                            FileAttribute attr = currLineType.Attributes[j];

                            // Only the first identifier attribute is filled; later ones fall
                            // through to the default value path.
                            if ((attr.Key == KeyAttribute.Ident) && !nameAttribute)
                            {
                                if (autoNum)
                                {
                                    // Names are the prefix followed by the running id, for example
                                    // prefix P from id 1 gives P1, P2 and so on.
                                    fileLineTypeAttrs[j] = _fileMan.ToType(namePrefix + nameId.ToString(), attr.DataType);
                                }
                                else
                                {
                                    fileLineTypeAttrs[j] = null;
                                }
                                nameAttribute = true;
                            }
                            else if (attr.Key == KeyAttribute.CoordE_X_Lon)
                            {
                                fileLineTypeAttrs[j] = _fileMan.ToType(x, attr.DataType);
                            }
                            else if (attr.Key == KeyAttribute.CoordN_Y_Lat)
                            {
                                fileLineTypeAttrs[j] = _fileMan.ToType(y, attr.DataType);
                            }
                            else if (attr.DefaultValue != null)
                            {
                                fileLineTypeAttrs[j] = _fileMan.ToType(attr.DefaultValue, attr.DataType);
                            }
                            else
                            {
                                fileLineTypeAttrs[j] = null;
                            }
                        }

                        // Create new line and insert it in the grid
                        FileLine newFileLine = new FileLine(ref currLineType, fileLineTypeAttrs);
                        // Appending at RowsCount puts each point at the end; renumbering and map
                        // drawing are skipped per point.
                        this.InsertLine(grid.RowsCount, newFileLine, false, false);
                        nameId++;

                        // Remove previously empty last record
                        if (rowToRemove > -1)
                        {
                            // The placeholder line is removed only after the first point exists,
                            // so the grid never falls to no line rows; this removal renumbers all
                            // rows.
                            RemoveLine(rowToRemove, true);
                            rowToRemove = -1;
                        }
                    }
                }

                this.Cursor = Cursors.Default;
            }
            else
            {
                this.Cursor = Cursors.Default;
                System.Windows.Forms.MessageBox.Show(LangResx.GetString("grid_msgGenSamplePtsError", _culture),
                    LangResx.GetString("warn_msgTypeFileFormatError", _culture), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region Import / Convert methods

        public void ImportFile(string filename, string formatTemplate, ref string formatName, CultureInfo culture, out WarningMessage[] warnings)
        {
            FileImporter fi = new FileImporter(filename, this);
            string compliantFormatName;

            // determine filetype and import all relevant information
            fi.Execute(out compliantFormatName, out warnings);

            // The caller's format name is replaced only when the importer reports a compatible
            // format; otherwise it is left as it was.
            if (compliantFormatName != null)
            {
                formatName = compliantFormatName;
            }
        }
        #endregion
    }
}
