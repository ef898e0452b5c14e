/*
 * Wraps a ContextMnuPointEdit template for a points grid, storing the windows, grid and callbacks
 * that the template's handlers read back. The constructor builds the template, keeps its menu and
 * disables its separators with CtxtMnuGridAdapter's static walker. SetMembers fills the fields
 * from a TransformAdapter and the given delegates, then calls SetAdapter so the template can use
 * the getters. Show opens the template's menu at a screen position. The cell-value callback reuses
 * CtxtMnuGridAdapter's delegate type, while the opening and selection delegates are declared
 * separately here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;

namespace dortavel.geodesy.geosuite.transformer
{
  public class CtxtMnuPointsGridAdapter : ContextMenuStrip
  {
    /// <summary>
    /// Point-edit menu template. After SetAdapter, its handlers read this adapter back through the
    /// getters.
    /// </summary>
    private ContextMnuPointEdit _template;
    /// <summary>
    /// The template's menu, captured in the constructor; Show opens this one.
    /// </summary>
    private ContextMenuStrip _ctxtMenu;
    private MainWindowBase _mainForm;
    private Form _paramWin;
    private Grid _grid;
    /// <summary>
    /// Callback fields stay null until an overload that takes them runs. Shorter overloads leave
    /// the remaining ones unchanged.
    /// </summary>
    private CtxtMnu_Opening_Callback _ctxtMnuPointsGrid_Opening_Callback = null;
    private CtxtMnu_PointsReload_Callback _ctxtMnuPointsReload_Click_Callback = null;
    private CtxtMnu_PointsDelAll_Callback _ctxtMnuPointsDelAll_Click_Callback = null;
    private UpdatePointsCountCallback _updatePointsCountCallback = null;
    /// <summary>
    /// Uses the grid adapter's delegate type, so one cell-value handler method can be passed to
    /// both adapters.
    /// </summary>
    private CtxtMnuGridAdapter.Cells_OnValueChanged_Callback _cellsOnValueChanged_Callback = null;
    /// <summary>
    /// Has the same signature as CtxtMnuGridAdapter.SelectionChanged_Callback but is a separate
    /// delegate type. A delegate of one type cannot be assigned to the other's field without
    /// wrapping.
    /// </summary>
    private SelectionChanged_Callback _selectionChanged_Callback = null;

    public delegate void CtxtMnu_Opening_Callback(object sender, CancelEventArgs e);
    public delegate void CtxtMnu_PointsDelAll_Callback(object sender, EventArgs e);
    public delegate void CtxtMnu_PointsReload_Callback(object sender, EventArgs e);
    public delegate void SelectionChanged_Callback(object sender, RangeRegionChangedEventArgs e);
    /// <summary>
    /// Receives the points grid itself; the adapter only stores this delegate and hands it back.
    /// </summary>
    public delegate void UpdatePointsCountCallback(Grid pointsGrid);

    /// <summary>
    /// Grid, window and callback getters return null until SetMembers has run.
    /// </summary>
    public ContextMnuPointEdit GetTemplate()
    {
      return this._template;
    }

    public MainWindowBase GetMainForm()
    {
      return this._mainForm;
    }

    public Form GetParamWindow()
    {
      return this._paramWin;
    }

    public Grid GetGrid()
    {
      return this._grid;
    }

    public CtxtMnu_Opening_Callback GetCallback_CtxtMnuPointsGrid_Opening()
    {
      return this._ctxtMnuPointsGrid_Opening_Callback;
    }

    public CtxtMnu_PointsReload_Callback GetCallback_CtxtMnuPointsReload_Click()
    {
      return this._ctxtMnuPointsReload_Click_Callback;
    }

    public CtxtMnu_PointsDelAll_Callback GetCallback_CtxtMnuPointsDelAll_Click()
    {
      return this._ctxtMnuPointsDelAll_Click_Callback;
    }

    public UpdatePointsCountCallback GetCallback_UpdatePointsCount()
    {
      return this._updatePointsCountCallback;
    }

    public CtxtMnuGridAdapter.Cells_OnValueChanged_Callback GetCallback_CellsOnValueChanged()
    {
      return this._cellsOnValueChanged_Callback;
    }

    public SelectionChanged_Callback GetCallback_SelectionChanged()
    {
      return this._selectionChanged_Callback;
    }

    /// <summary>
    /// Uses the shared static walker, so separators here are disabled under the same exact-type
    /// rule, with recursion into drop-downs.
    /// </summary>
    public CtxtMnuPointsGridAdapter()
    {
      this._template = new ContextMnuPointEdit();
      this._ctxtMenu = this._template.GetContextMnu();
      CtxtMnuGridAdapter.DisablingToolstripSeparators(this._template.GetContextMnu().Items);
    }

    /// <summary>
    /// x and y are screen coordinates for the template's menu.
    /// </summary>
    public void Show(int x, int y)
    {
      this._ctxtMenu.Show(new System.Drawing.Point(x, y));
    }

    /// <summary>
    /// Shortest overload. The points-count, cell-value and selection callbacks keep their previous
    /// values, which are null on a fresh adapter.
    /// </summary>
    public void SetMembers(TransformAdapter transformer, Grid grid, CtxtMnu_Opening_Callback ctxtMnuPointsGrid_Opening_Callback, CtxtMnu_PointsReload_Callback ctxtMnuPointsReload_Click_Callback, CtxtMnu_PointsDelAll_Callback ctxtMnuPointsDelAll_Click_Callback)
    {
      // transformer supplies both windows and must not be null.
      this._mainForm = transformer.GetWindow();
      this._paramWin = transformer.GetParamWindow();
      this._grid = grid;
      this._ctxtMnuPointsGrid_Opening_Callback = ctxtMnuPointsGrid_Opening_Callback;
      this._ctxtMnuPointsReload_Click_Callback = ctxtMnuPointsReload_Click_Callback;
      this._ctxtMnuPointsDelAll_Click_Callback = ctxtMnuPointsDelAll_Click_Callback;
      // SetAdapter runs last, so the template receives an adapter whose fields are already
      // assigned.
      this.GetTemplate().SetAdapter(this);
    }

    /// <summary>
    /// Sets everything except the selection callback.
    /// </summary>
    public void SetMembers(TransformAdapter transformer, Grid grid, CtxtMnu_Opening_Callback ctxtMnuPointsGrid_Opening_Callback, CtxtMnu_PointsReload_Callback ctxtMnuPointsReload_Click_Callback, CtxtMnu_PointsDelAll_Callback ctxtMnuPointsDelAll_Click_Callback, UpdatePointsCountCallback updatePointsCountCallback, CtxtMnuGridAdapter.Cells_OnValueChanged_Callback cellsOnValueChanged_Callback)
    {
      this._mainForm = transformer.GetWindow();
      this._paramWin = transformer.GetParamWindow();
      this._grid = grid;
      this._ctxtMnuPointsGrid_Opening_Callback = ctxtMnuPointsGrid_Opening_Callback;
      this._ctxtMnuPointsReload_Click_Callback = ctxtMnuPointsReload_Click_Callback;
      this._ctxtMnuPointsDelAll_Click_Callback = ctxtMnuPointsDelAll_Click_Callback;
      this._updatePointsCountCallback = updatePointsCountCallback;
      this._cellsOnValueChanged_Callback = cellsOnValueChanged_Callback;
      this.GetTemplate().SetAdapter(this);
    }

    /// <summary>
    /// Full overload: every callback field is assigned.
    /// </summary>
    public void SetMembers(TransformAdapter transformer, Grid grid, CtxtMnu_Opening_Callback ctxtMnuPointsGrid_Opening_Callback, CtxtMnu_PointsReload_Callback ctxtMnuPointsReload_Click_Callback, CtxtMnu_PointsDelAll_Callback ctxtMnuPointsDelAll_Click_Callback, UpdatePointsCountCallback updatePointsCountCallback, CtxtMnuGridAdapter.Cells_OnValueChanged_Callback cellsOnValueChanged_Callback, SelectionChanged_Callback selectionChanged_Callback)
    {
      this._mainForm = transformer.GetWindow();
      this._paramWin = transformer.GetParamWindow();
      this._grid = grid;
      this._ctxtMnuPointsGrid_Opening_Callback = ctxtMnuPointsGrid_Opening_Callback;
      this._ctxtMnuPointsReload_Click_Callback = ctxtMnuPointsReload_Click_Callback;
      this._ctxtMnuPointsDelAll_Click_Callback = ctxtMnuPointsDelAll_Click_Callback;
      this._updatePointsCountCallback = updatePointsCountCallback;
      this._cellsOnValueChanged_Callback = cellsOnValueChanged_Callback;
      this._selectionChanged_Callback = selectionChanged_Callback;
      this.GetTemplate().SetAdapter(this);
    }

    /// <summary>
    /// Disables the template's three named point separators directly, without walking the item
    /// collection.
    /// </summary>
    private void DisablingToolstripSeparators()
    {
      this._template.ctxtMnuPointsSep1.Enabled = false;
      this._template.ctxtMnuPointsSep2.Enabled = false;
      this._template.ctxtMnuPointsSep3.Enabled = false;
    }

    /// <summary>
    /// Created only by InitializeComponent; Dispose frees it when present before calling the base.
    /// </summary>
    private IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
  }
}
