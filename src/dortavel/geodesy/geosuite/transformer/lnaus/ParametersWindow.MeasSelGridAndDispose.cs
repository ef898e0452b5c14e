/*
 * Fills and maintains the measurement-selection grid and keeps the context menus of the window's
 * grids in step with their selection. LoadMeasSelGridLine builds one row at a time: it creates the
 * cells, attaches editors, controllers and views, and writes a seven-element record into columns 1
 * to 6. LoadMeasSelFromFile reloads the grid through InitGridMeasSel and then sorts it with
 * SortGridMeasSel, using cboMeasSelFile.Tag as the shared modified/refreshed flag. Selection
 * changes are routed either to a context-menu template's handler or to Selection_SelectionChanged,
 * which enables or disables menu items for whichever grid raised the event.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.CSharp;

using System.ComponentModel;

using System.Security.Cryptography;

using dortavel.geodesy.geosuite.transformer;

using DevAge.ComponentModel.Validator;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;

using DevAge.Drawing;


namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        /// <summary>
        /// Lädt eine Instrument-Höhendifferenz in ein Grid
        /// </summary>
        /// <param name="grid">Grid</param>
        /// <param name="lineId">Zeilenummer</param>
        /// <param name="dataRecord">Instrument-Höhendifferenz</param>
        private void LoadMeasSelGridLine(SourceGrid.Grid grid, int lineId, object[] dataRecord)
        {
            // Events
            RowHeaderClickEvent r_hd_ctrl = new RowHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());
            // GetCallbackMethod_SelectionChanged returns null, so both click controllers are built
            // with a null callback; all cells of this row share these controller instances.
            CellClickEvent c_ctrl = new CellClickEvent(grid, GetCallbackMethod_SelectionChanged());
            ToolTipText toolTipCtrl = new ToolTipText();

            // load data record into grid
            for (int i = 0; i < grid.ColumnsCount; i++)
            {
                // Column 2 is the only checkbox column; every other column gets a plain cell.
                if (i == 2)
                {
                    grid[lineId, i] = new SourceGrid.Cells.CheckBox();
                }
                else
                {
                    grid[lineId, i] = new SourceGrid.Cells.Cell();
                }
                // Editors come from cellEditorsMeasSel by column index, so every row reuses the
                // same editor object for a given column.
                grid[lineId, i].Editor = this.cellEditorsMeasSel[i];
                // For text and numeric editors past column 0, editing is allowed exactly when the
                // editor's inner control is not read-only, so the read-only flag set on the shared
                // control governs all rows.
                if ((i > 0) && (grid[lineId, i].Editor).GetType() == typeof(SourceGrid.Cells.Editors.TextBox))
                {
                    grid[lineId, i].Editor.EnableEdit = !((SourceGrid.Cells.Editors.TextBox)grid[lineId, i].Editor).Control.ReadOnly;
                }
                else if ((i > 0) && (grid[lineId, i].Editor).GetType() == typeof(SourceGrid.Cells.Editors.TextBoxNumeric))
                {
                    grid[lineId, i].Editor.EnableEdit = !((SourceGrid.Cells.Editors.TextBoxNumeric)grid[lineId, i].Editor).Control.ReadOnly;
                }
                else if ((grid[lineId, i].GetType() == typeof(SourceGrid.Cells.CheckBox)) && (grid[lineId, i].Editor).GetType() != typeof(SourceGrid.Cells.Editors.TextBox))
                {
                    // This branch can only match column 2, the sole checkbox cell, and makes the
                    // checkbox toggleable.
                    grid[lineId, i].Editor.EnableEdit = true;
                }
                // Editor validation
                if (i > grid.FixedColumns)
                {
                    // Columns after the fixed ones reject empty values; column 2 only reaches the
                    // AllowNull = true branch when it is not itself past the fixed columns.
                    grid[lineId, i].Editor.AllowNull = false;
                }
                else if (i == 2) // checkbox column
                {
                    grid[lineId, i].Editor.AllowNull = true;
                }
                // Cells in fixed columns react like a row header, and the other cells react to
                // plain cell clicks.
                if (i < grid.FixedColumns)
                {
                    grid[lineId, i].AddController(r_hd_ctrl);
                }
                else
                {
                    grid[lineId, i].AddController(c_ctrl);
                }
                if (i > 0)
                {
                    // Column 0 gets no tooltip controller, so only columns 1 to 6 show the
                    // tooltips set below.
                    grid[lineId, i].AddController(toolTipCtrl);
                }
                // Set cell display options                
                if ((bool)dataRecord[1] == true && (bool)dataRecord[6] == false && (double)dataRecord[4] != 0.0)
                {
                    // A row is highlighted when record[1] is true, record[6] is false and
                    // record[4] is non-zero; for example (true, 0.0012, false) turns yellow, while
                    // the same record with record[4] = 0.0 stays white.
                    cellViewsMeasSel[i].BackColor = Color.Yellow;
                }
                else
                {
                    cellViewsMeasSel[i].BackColor = Color.White;
                }
                // The shared view template is recoloured for each cell and then cloned, so each
                // cell keeps its own colour even though the template changes for the next row.
                grid[lineId, i].View = (ViewBase)cellViewsMeasSel[i].Clone();
            }
            // Record slots 0 to 5 map to columns 1 to 6 with unboxing casts, so each slot must
            // hold exactly int, bool, string, string, double, double, or the cast throws
            // InvalidCastException.
            grid[lineId, 1].Value = (int) dataRecord[0];
            grid[lineId, 2].Value = (bool) dataRecord[1];            
            grid[lineId, 3].Value = (string) dataRecord[2];
            grid[lineId, 4].Value = (string) dataRecord[3];
            grid[lineId, 5].Value = (double) dataRecord[4];
            grid[lineId, 6].Value = (double) dataRecord[5];
            // tooltip of measured instr heights - if measurement has been rejected --> tooltip, additional info
            if ((bool)dataRecord[6])
            {
                // For a rejected measurement (record[6] true), column 5 shows a translated notice
                // as its tooltip instead of its own value.
                grid[lineId, 5].ToolTipText = MainWindowBase.TranslateTextUI(_parent, "para_cellGridMeasSelTooltipMeasRejected");
            }
            else
            {
                grid[lineId, 5].ToolTipText = grid[lineId, 5].Value.ToString();
            }
        }

        /// <summary>
        /// Reloads the measurement selection. If the grid holds data whose file state is Modified,
        /// the user must confirm with OK first; Cancel leaves the grid unchanged.
        /// </summary>
        private void LoadMeasSelFromFile(string filename, bool showMsg)
        {
            // Importiere die Daten aus der ausgewählten Datei
            if (!gridMeasSel.IsEmpty())
            {
                // Tag.ToString() is compared with the enum member's name, so the check matches
                // whether Tag holds the FileState value or the string "Modified".
                if (cboMeasSelFile.Tag.ToString() == nameof(FileState.Modified) && Output.ShowMessageBox(this, MainWindowBase.TranslateTextUI(_parent, "para_msgReplaceData"), ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsReload.Text.TrimEnd('.'), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                { return; }
            }

            // Whether the file is auxiliary is decided only by the ".fas" ending of the combo box
            // text. Rejected measurements can only be included for such files, so for other files
            // the option is also cleared.
            bool isAuxDataFile = cboMeasSelFile.Text.EndsWith(".fas");
            chkInclRejectedMeas.Enabled = isAuxDataFile;
            if (!isAuxDataFile)
            {
                chkInclRejectedMeas.Checked = false;
            }

            // The grid is rebuilt before sorting so that the sort runs on the freshly loaded rows;
            // the wait cursor covers both steps.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            InitGridMeasSel(true);
            // sort data        
            SortGridMeasSel(true);            
            this.Cursor = System.Windows.Forms.Cursors.Default;           
            this.ShowMsgNumberOfImportedData<CtxtMnuPointsGridAdapter>(ctxtMnuPointsGridMeasSel, "para_msgDataLoadSuccess", showMsg);

            // Marking the file as Refreshed stops the next reload from asking for confirmation
            // until the state is set back to Modified.
            cboMeasSelFile.Tag = FileState.Refreshed;
        }

        private bool DataMeasSelExists()
        {
            // Reports true only when settings exist and hold at least one accepted measurement; a
            // null list and an empty list both give false.
            return (_adjustmentSettings != null &&
                    _adjustmentSettings.AcceptedMeas != null &&
                    _adjustmentSettings.AcceptedMeas.Count > 0);
        }

        /// <summary>
        /// sort messungsauswahl
        /// </summary>
        private void SortGridMeasSel(bool ascending)
        {
            SourceGrid.Grid grid = gridMeasSel;
            // Rows loaded from a ".fas" file keep their loaded order and are never sorted here.
            if (cboMeasSelFile.Text.EndsWith(".fas"))
            {
                return;
            }

            // Sorts every non-header row over columns 1 to the last by the values in column 1,
            // which holds the integer from record slot 0.
            grid.SortRangeRows(new SourceGrid.Range(grid.FixedRows, 1, grid.Rows.Count - 1, grid.Columns.Count - 1), 1, ascending, new SourceGrid.MultiColumnsComparer(new int[0]));
        }

        /// <summary>
        /// Callback method for selection changed events
        /// </summary>
        private GridEventController.Selection_SelectionChanged_Callback GetCallbackMethod_SelectionChanged()
        {
            // Always null, which makes the null-callback branches in InitContextMenuGrid and
            // GetSelectionChangedEventHandler the ones taken.
            return null;
        }

        /// <summary>
        /// initialise context menu of grid if needed. 
        /// Is needed when grid has no selected cells at the point this method is called.
        /// (e.g. initGridinstr height difference)        
        /// </summary>
        private void InitContextMenuGrid(GridBase grid)
        {
            // A grid without a context menu has nothing to initialise.
            if (grid.GetContextMnu() == null)
            {
                return;
            }
            // The template's handler is called directly with the grid's current selection and null
            // event arguments, so it must cope with null arguments.
            if (GetCallbackMethod_SelectionChanged() == null)
            {
                // The exact runtime type decides the cast: only a CtxtMnuPointsGridAdapter itself
                // takes this branch, and any other menu, subclasses included, is cast to
                // CtxtMnuGridAdapter.
                if (grid.GetContextMnu().GetType() == typeof(CtxtMnuPointsGridAdapter))
                {
                    ((CtxtMnuPointsGridAdapter)grid.GetContextMnu()).GetTemplate().Selection_SelectionChanged(((SourceGrid.GridVirtual)grid).Selection, null);
                }
                else
                {
                    ((CtxtMnuGridAdapter)grid.GetContextMnu()).GetTemplate().Selection_SelectionChanged(((SourceGrid.GridVirtual)grid).Selection, null);
                }
            }
            else
            {
                // Fallback to this window's own handler, which dispatches on the grid name.
                this.Selection_SelectionChanged(((SourceGrid.GridVirtual)grid).Selection, null);
            }
        }

        /// <summary>
        /// return method reference for selection changed event handler
        /// </summary>
        private SourceGrid.RangeRegionChangedEventHandler GetSelectionChangedEventHandler(GridBase grid)
        {
            // Mirrors InitContextMenuGrid, but returns the handler instead of calling it, so it
            // can be attached to a selection event.
            if (GetCallbackMethod_SelectionChanged() == null && grid.GetContextMnu() != null)
            {
                if (grid.GetContextMnu().GetType() == typeof(CtxtMnuPointsGridAdapter))
                {
                    return ((CtxtMnuPointsGridAdapter)grid.GetContextMnu()).GetTemplate().Selection_SelectionChanged;
                }
                else
                {
                    return ((CtxtMnuGridAdapter)grid.GetContextMnu()).GetTemplate().Selection_SelectionChanged;
                }
            }
            // Used when there is no context menu or when a callback exists.
            return this.Selection_SelectionChanged;
        }

        /// <summary>
        /// callback method
        /// </summary>
        private GridEventController.Selection_SelectionChanged_Callback GetCallbackMethod_SelectionChanged_GridCorrInstr()
        {
            // The same template method serves as both the callback here and the event handler
            // below, so its signature must fit both delegate types.
            return ((CtxtMnuGridAdapter)gridCorrInstr.GetContextMnu()).GetTemplate().SelectionChanged_ModuleSpecified;
        }
        
        /// <summary>
        /// SelectionChanged event handler for gridCorrInstr
        /// </summary>
        private SourceGrid.RangeRegionChangedEventHandler GetSelectionChangedEventHandler_GridCorrInstr()
        {
            return ((CtxtMnuGridAdapter)gridCorrInstr.GetContextMnu()).GetTemplate().SelectionChanged_ModuleSpecified;
        }


        /// <summary>
        /// selection changed evenent handler
        /// </summary>
        private void Selection_SelectionChanged(object sender, SourceGrid.RangeRegionChangedEventArgs e)
        {
            // The sender must be a SelectionBase; any other sender makes this cast throw.
            GridBase grid = (GridBase)(((SourceGrid.Selection.SelectionBase)sender).Grid);

            // dependencies
            SourceGrid.Selection.SelectionBase selection = ((SourceGrid.Selection.SelectionBase)sender);
            // Both index arrays are sorted ascending so that element [0] is the smallest selected
            // column or row, which the row-insert rules below rely on.
            int[] selectedColIds = selection.GetSelectionRegion().GetColumnsIndex();
           // was not returned sorted
            Array.Sort(selectedColIds);
            int[] selectedRowIds = selection.GetSelectionRegion().GetRowsIndex();
           // was not returned sorted
            Array.Sort(selectedRowIds);
            
            // if corresponding menu item starts with substr "ctxtMnuPoints" -> dependencies changed in method ContextMenuGrid_Opening
            if (grid.Name == gridPoints.Name)
            {
                
                // For the points grid the Edit entry is always hidden. Check needs a selected
                // column, Sort needs at least two selected rows, and Check All and Delete All need
                // at least one data row below the fixed rows.
                ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsEdit.Visible = false;
                ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsCopy.Enabled = !grid.IsEmpty();
                ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsCheck.Enabled = selectedColIds.Length > 0;
                ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsSort.Enabled = selectedRowIds.Length > 1;
                ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsCheckAll.Enabled = gridPoints.Rows.Count - grid.FixedRows > 0;
                ctxtMnuPointsGridFixedPts.GetTemplate().ctxtMnuPointsDelAll.Enabled = gridPoints.Rows.Count - grid.FixedRows > 0;
            }
            else if(grid.Name == gridAdjSettings.Name)
            {
                // Adjustment - Einstellungen
                ctxtMnuGridAdjSettings.GetTemplate().ctxtMnuPointsCopy.Enabled = !grid.IsEmpty();
                // In the settings grids Check, Check All and Delete All also require the active
                // cell to be editable.
                ctxtMnuGridAdjSettings.GetTemplate().ctxtMnuPointsCheck.Enabled = selectedColIds.Length > 0 && grid.ActiveCellIsEditable();
                ctxtMnuGridAdjSettings.GetTemplate().ctxtMnuPointsSort.Enabled = selectedRowIds.Length > 1;
                ctxtMnuGridAdjSettings.GetTemplate().ctxtMnuPointsCheckAll.Enabled = grid.ActiveCellIsEditable();
                ctxtMnuGridAdjSettings.GetTemplate().ctxtMnuPointsDelAll.Enabled = grid.ActiveCellIsEditable();

            }
            else if(grid.Name == gridInterpolSettings.Name)
            {
                // Laufzeit Interpolationen
                ctxtMnuGridInterpolSettings.GetTemplate().ctxtMnuPointsCopy.Enabled = !grid.IsEmpty();
                ctxtMnuGridInterpolSettings.GetTemplate().ctxtMnuPointsCheck.Enabled = selectedColIds.Length > 0 && grid.ActiveCellIsEditable();
                ctxtMnuGridInterpolSettings.GetTemplate().ctxtMnuPointsSort.Enabled = selectedRowIds.Length > 1;
                ctxtMnuGridInterpolSettings.GetTemplate().ctxtMnuPointsCheckAll.Enabled = grid.ActiveCellIsEditable();
                ctxtMnuGridInterpolSettings.GetTemplate().ctxtMnuPointsDelAll.Enabled = grid.ActiveCellIsEditable();

            }
            // Offsets bei Korrektion von Niveau-Poldifferenzen
            else if(grid.Name == gridCorrLevelPoleSettings.Name) 
            {
                ctxtMnuGridCorrLevelPoleSettings.GetTemplate().ctxtMnuPointsCopy.Enabled = !grid.IsEmpty();
                ctxtMnuGridCorrLevelPoleSettings.GetTemplate().ctxtMnuPointsCheck.Enabled = selectedColIds.Length > 0 && grid.ActiveCellIsEditable();
                ctxtMnuGridCorrLevelPoleSettings.GetTemplate().ctxtMnuPointsSort.Enabled = selectedRowIds.Length > 1;
                ctxtMnuGridCorrLevelPoleSettings.GetTemplate().ctxtMnuPointsCheckAll.Enabled = grid.ActiveCellIsEditable();
                ctxtMnuGridCorrLevelPoleSettings.GetTemplate().ctxtMnuPointsDelAll.Enabled = grid.ActiveCellIsEditable();
            }

            // korrigierte Höhendifferenzen
            else if (grid.Name == gridCorrInstr.Name)
            {                
                // Insert is enabled when (the smallest selected column is 0 or exactly one column
                // is selected) and (several rows are selected, or the single selected row is not
                // row 0). Example: clicking the header of row 3 selects column 0 and row [3], so
                // it is enabled; selecting only row 0 disables it.
                ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridRowInsert.Enabled = ((selectedColIds.Length > 0 && selectedColIds[0] == 0) || selectedColIds.Length == 1)&& (selectedRowIds.Length > 1 || (selectedRowIds.Length == 1 && selectedRowIds[0] > 0));
                // Remove and the delete button follow the same rule as Insert, so they must be
                // assigned after it.
                ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridRowRemove.Enabled = ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridRowInsert.Enabled;
                btnCorrInstrDel.Enabled = ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridRowRemove.Enabled;
                ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridCopy.Enabled = !grid.IsEmpty();
                ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridSort.Enabled = selectedRowIds.Length > 1;
                // Clear needs more than one row, meaning at least one row beyond the first.
                ctxtMnuGridCorrInstr.GetTemplate().ctxtMnuGridClear.Enabled = gridCorrInstr.Rows.Count > 1;               
            }
            // pole differences
            else if (grid.Name == gridCalibrLevelPoles.Name)
            {
                ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridRowInsert.Enabled = ((selectedColIds.Length > 0 && selectedColIds[0] == 0) || selectedColIds.Length == 1) && (selectedRowIds.Length > 1 || (selectedRowIds.Length == 1 && selectedRowIds[0] > 0));
                ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridRowRemove.Enabled = ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridRowInsert.Enabled;
                ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridCopy.Enabled = !grid.IsEmpty();
                ctxtMnuGridCalibrLevelPoles.GetTemplate().ctxtMnuGridSort.Enabled = selectedRowIds.Length > 1;                
            }
            // measurement selection
            else if (grid.Name == gridMeasSel.Name)
            {
                ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsCopy.Enabled = !grid.IsEmpty();
                ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsCheck.Enabled = selectedColIds.Length > 0;
                ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsSort.Enabled = selectedRowIds.Length > 1;
                ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsCheckAll.Enabled = gridMeasSel.Rows.Count - grid.FixedRows > 0;
                ctxtMnuPointsGridMeasSel.GetTemplate().ctxtMnuPointsDelAll.Enabled = gridMeasSel.Rows.Count - grid.FixedRows > 0;
            }
            else
            {
                // Grids are matched by Name in the order above, so a grid whose name matches none
                // of them ends here with an exception.
                throw new ParamWindowException(this, "unknown sender in method Selection_SelectionChanged");
            }
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose call; the base class releases the
            // form's own resources in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
