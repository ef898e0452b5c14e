/*
 * Context-menu handlers for the parameter grids sort the selected rows ascending or descending by
 * a key column and enable the group "clear" item. Checkbox handlers switch the free-adjustment
 * controls on or off. Dispose releases the form's designer components. Each menu handler finds its
 * grid the same way: first the context menu's source control, then the form's active control, and
 * returns if neither is a Grid.
 */
#region

#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Selection;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.ltop;
using CheckBox = SourceGrid.Cells.CheckBox;
using ComboBox = SourceGrid.Cells.ComboBox;
using TextBox = SourceGrid.Cells.TextBox;

#endregion

#endregion

namespace dortavel.geodesy.geosuite.transformer.ltop
{
  public partial class ParametersWindow : Form
  {
    private void ctxtMnuGroupSortAsc_Click(object sender, EventArgs e)
    {
      // Any exception in here, such as rows.First() on an empty list or an out-of-range index, is
      // swallowed and the grid is left unsorted.
      try
      {
        var mnu = sender as ToolStripMenuItem;
        if (mnu == null)
          return;
        var ctxtMnu = mnu.Owner as ContextMenuStrip;
        Grid grd;
        // The type check is exact, so a control derived from Grid is not picked up.
        if (ctxtMnu != null && ctxtMnu.SourceControl != null && ctxtMnu.SourceControl.GetType() == typeof(Grid))
          grd = (Grid) ctxtMnu.SourceControl;
        else if (ActiveControl.GetType() == typeof(Grid))
          grd = (Grid) ActiveControl;
        else
          return;

        RangeRegion region = grd.Selection.GetSelectionRegion();
        // Remove(0) below removes the value 0 from these lists, not their first element.
        var cols = new List<int>(region.GetColumnsIndex());
        var rows = new List<int>(region.GetRowsIndex());
        // exclude name row, groupbymanager needs minimum 2 rows (name and first entry)
        rows.Remove(0);
        if (rows.First() < grd.FixedRows) rows.Remove(0);
        // When the selection spans several columns and starts in a fixed column, column 1 becomes
        // the sort key instead.
        if (region.GetColumnsIndex().Length > 1)
          if (region.GetColumnsIndex().First() < grd.FixedColumns) cols[0] = 1;
        // The range starts at column 1, so column 0 is never moved. For example, selected rows 0
        // to 5 become rows 1 to 5, sorted across columns 1 to ColumnsCount-1 on cols[0] in
        // ascending order.
        grd.SortRangeRows(new Range(rows[0], 1, rows[rows.Count - 1], grd.ColumnsCount - 1)
          , cols[0], true
          , new MultiColumnsComparer());
        // Refresh repaints the grid so the new row order shows at once.
        grd.Refresh();
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// This is the same as the ascending handler, except that it passes false to SortRangeRows.
    /// </summary>
    private void ctxtMnuGroupSortDesc_Click(object sender, EventArgs e)
    {
      try
      {
        var mnu = sender as ToolStripMenuItem;
        if (mnu == null)
          return;
        var ctxtMnu = mnu.Owner as ContextMenuStrip;
        Grid grd;
        if (ctxtMnu != null && ctxtMnu.SourceControl != null && ctxtMnu.SourceControl.GetType() == typeof(Grid))
          grd = (Grid) ctxtMnu.SourceControl;
        else if (ActiveControl.GetType() == typeof(Grid))
          grd = (Grid) ActiveControl;
        else
          return;

        RangeRegion region = grd.Selection.GetSelectionRegion();
        var cols = new List<int>(region.GetColumnsIndex());
        var rows = new List<int>(region.GetRowsIndex());
        // exclude name row, groupbymanager needs minimum 2 rows (name and first entry)
        rows.Remove(0);
        if (rows.First() < grd.FixedRows) rows.Remove(0);
        if (region.GetColumnsIndex().Length > 1)
          if (region.GetColumnsIndex().First() < grd.FixedColumns) cols[0] = 1;
        grd.SortRangeRows(new Range(rows[0], 1, rows[rows.Count - 1], grd.ColumnsCount - 1)
          , cols[0], false
          , new MultiColumnsComparer());
        grd.Refresh();
      }
      catch (Exception)
      {
      }
    }

    private void ctxtMnuGroup_Opening(object sender, CancelEventArgs e)
    {
      // The handler returns without changes unless its sender is a ToolStripMenuItem.
      var mnu = sender as ToolStripMenuItem;
      if (mnu == null)
        return;
      var ctxtMnu = mnu.Owner as ContextMenuStrip;
      Grid grd;
      if (ctxtMnu != null && ctxtMnu.SourceControl != null && ctxtMnu.SourceControl.GetType() == typeof(Grid))
        grd = (Grid) ctxtMnu.SourceControl;
      else if (ActiveControl.GetType() == typeof(Grid))
        grd = (Grid) ActiveControl;
      else
        return;

      // The clear item is enabled only when the grid has at least one row, fixed rows included.
      ctxtMnuGroupClear.Enabled = grd.RowsCount > 0;
    }

    private void chkAdjFreeMesGen_CheckedChanged(object sender, EventArgs e)
    {
      var isFree = chkAdjFreeMesGen.Checked;
      // Each free option needs both the checkbox and its adjustment type set to Free; the labels
      // below follow the checkbox alone.
      var freeOptPlaEnabled = cboAdjTypePla.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free;
      var freeOptAltEnabled = cboAdjTypeAlt.SelectedIndex == (int)LtopSettings.LtopAdjustment.AdjustmentType.Free;
      lblAdjFreeMode.Enabled = isFree;
      lblFreeFixedPt.Enabled = isFree;
      cboAdjFreeModePla.Enabled = freeOptPlaEnabled & isFree;
      cboAdjFreeModeAlt.Enabled = freeOptAltEnabled & isFree;
      cboFreeFixedPtPla.Enabled = freeOptPlaEnabled & isFree;
      lblFreeAziPt.Enabled = freeOptPlaEnabled & isFree;
      cboFreeAziPt.Enabled = freeOptPlaEnabled & isFree;
      lblFreeAziTypeVal.Enabled = freeOptPlaEnabled & isFree;
      cboFreeAziType.Enabled = freeOptPlaEnabled & isFree;
      txtFreeAziValue.Enabled = freeOptPlaEnabled & isFree;
      cboFreeFixedPtAlt.Enabled = freeOptAltEnabled & isFree;

      // Both selected-index handlers rerun with the same sender and args, so controls that depend
      // on the free-mode choices follow the new checkbox state.
      cboAdjFreeModePla_SelectedIndexChanged(sender, e);
      cboAdjFreeModeAlt_SelectedIndexChanged(sender, e);
    }

    private void chkFreeAdjMesFile_CheckedChanged(object sender, EventArgs e)
    {
      // The free-measurement file box is editable only while its checkbox is checked.
      txtAdjFreeMes.Enabled = chkFreeAdjMesFile.Checked;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Designer-created components are disposed only on an explicit Dispose, not from a
      // finalizer; base.Dispose runs in both cases.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
