/*
 * Wraps a ContextMnuGridEdit template and holds the grid, windows and callbacks that the
 * template's item handlers need. The constructor builds the template, keeps its context menu and
 * disables every separator in it, including separators in nested drop-downs. SetMembers then
 * copies the windows from a TransformAdapter, stores the grid and callbacks, and registers this
 * adapter with the template through SetAdapter. After that, the template reads everything back
 * through the getters. Show opens the template's menu, not this ContextMenuStrip itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid;

namespace dortavel.geodesy.geosuite.transformer
{
  public class CtxtMnuGridAdapter : ContextMenuStrip
  {
    /// <summary>
    /// Menu template built by the designer. Once SetMembers has called SetAdapter, its item
    /// handlers reach this adapter's fields through the getters.
    /// </summary>
    private ContextMnuGridEdit _template;
    /// <summary>
    /// The template's own menu, captured once in the constructor. Show opens this menu; no items
    /// are added to the adapter itself.
    /// </summary>
    private ContextMenuStrip _ctxtMenu;
    private MainWindowBase _mainForm;
    private Form _paramWin;
    private Grid _grid;
    /// <summary>
    /// Callback fields start null and are filled only by a SetMembers overload that takes them. A
    /// shorter overload leaves the others at whatever they held before.
    /// </summary>
    private CtxtMnu_Opening_Callback _ctxtMnuGrid_Opening_Callback = null;
    private CtxtMnu_GridReload_Callback _ctxtMnuGridReload_Click_Callback = null;
    private CtxtMnu_GridClear_Callback _ctxtMnuGridClear_Click_Callback = null;
    private CtxtMnu_GridRowRemove_Callback _ctxtMnuGridRowRemove_Click_Callback = null;
    private LoadGridLine_Callback _loadGridLine_Callback = null;
    private Cells_OnValueChanged_Callback _cellsOnValueChanged_Callback = null;
    private SelectionChanged_Callback _selectionChanged_Callback = null;

    /// <summary>
    /// The bool result and the fileReload flag are passed through untouched. Their meaning is
    /// decided by the supplied callback and whoever invokes it.
    /// </summary>
    public delegate bool Cells_OnValueChanged_Callback(Grid grid, Position cellPosition, bool fileReload);
    public delegate void CtxtMnu_GridClear_Callback(object sender, EventArgs e);
    public delegate void CtxtMnu_GridReload_Callback(object sender, EventArgs e);
    /// <summary>
    /// Same shape as the other click callbacks, plus the index of the row to act on.
    /// </summary>
    public delegate void CtxtMnu_GridRowRemove_Callback(object sender, EventArgs e, int rowIndex);
    public delegate void CtxtMnu_Opening_Callback(object sender, CancelEventArgs e);
    /// <summary>
    /// The adapter only stores this delegate; lineId and dataRecord are supplied by whoever invokes
    /// it.
    /// </summary>
    public delegate void LoadGridLine_Callback(int lineId, object[] dataRecord);
    public delegate void SelectionChanged_Callback(object sender, RangeRegionChangedEventArgs e);

    /// <summary>
    /// The grid, window and callback getters return null until SetMembers has run.
    /// </summary>
    public ContextMnuGridEdit GetTemplate()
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

    public CtxtMnu_Opening_Callback GetCallback_CtxtMnuGrid_Opening()
    {
      return this._ctxtMnuGrid_Opening_Callback;
    }

    public CtxtMnu_GridReload_Callback GetCallback_CtxtMnuGridReload_Click()
    {
      return this._ctxtMnuGridReload_Click_Callback;
    }

    public CtxtMnu_GridClear_Callback GetCallback_CtxtMnuGridClear_Click()
    {
      return this._ctxtMnuGridClear_Click_Callback;
    }

    public CtxtMnu_GridRowRemove_Callback GetCallback_CtxtMnuGridRowRemove_Click()
    {
      return this._ctxtMnuGridRowRemove_Click_Callback;
    }

    public LoadGridLine_Callback GetCallback_LoadGridLine()
    {
      return this._loadGridLine_Callback;
    }

    public Cells_OnValueChanged_Callback GetCallback_CellsOnValueChanged()
    {
      return this._cellsOnValueChanged_Callback;
    }

    public SelectionChanged_Callback GetCallback_SelectionChanged()
    {
      return this._selectionChanged_Callback;
    }

    /// <summary>
    /// Each adapter builds its own template, so every adapter owns a separate menu instance. All of
    /// its separators are disabled before the menu is first shown.
    /// </summary>
    public CtxtMnuGridAdapter()
    {
      this._template = new ContextMnuGridEdit();
      this._ctxtMenu = this._template.GetContextMnu();
      DisablingToolstripSeparators(this._template.GetContextMnu().Items);
    }

    /// <summary>
    /// x and y are screen coordinates, as ToolStripDropDown.Show(Point) expects.
    /// </summary>
    public void Show(int x, int y)
    {
      this._ctxtMenu.Show(new System.Drawing.Point(x, y));
    }

    /// <summary>
    /// Shortest overload: the cell-value and selection callbacks are not touched.
    /// </summary>
    public void SetMembers(TransformAdapter transformer, Grid grid, CtxtMnu_Opening_Callback ctxtMnuGrid_Opening_Callback, CtxtMnu_GridReload_Callback ctxtMnuGridReload_Click_Callback, CtxtMnu_GridClear_Callback ctxtMnuGridClear_Click_Callback, CtxtMnu_GridRowRemove_Callback ctxtMnuGridRowRemove_Click_Callback, LoadGridLine_Callback loadGridLine_Callback)
    {
      // Both windows are taken from transformer, so it must not be null.
      this._mainForm = transformer.GetWindow();
      this._paramWin = transformer.GetParamWindow();
      this._grid = grid;
      this._ctxtMnuGrid_Opening_Callback = ctxtMnuGrid_Opening_Callback;
      this._ctxtMnuGridReload_Click_Callback = ctxtMnuGridReload_Click_Callback;
      this._ctxtMnuGridClear_Click_Callback = ctxtMnuGridClear_Click_Callback;
      this._ctxtMnuGridRowRemove_Click_Callback = ctxtMnuGridRowRemove_Click_Callback;
      this._loadGridLine_Callback = loadGridLine_Callback;
      // Registration comes after every field is assigned, so the template receives a fully filled
      // adapter.
      this.GetTemplate().SetAdapter(this);
    }

    /// <summary>
    /// Also sets the cell-value callback; the selection callback is not touched.
    /// </summary>
    public void SetMembers(TransformAdapter transformer, Grid grid, CtxtMnu_Opening_Callback ctxtMnuGrid_Opening_Callback, CtxtMnu_GridReload_Callback ctxtMnuGridReload_Click_Callback, CtxtMnu_GridClear_Callback ctxtMnuGridClear_Click_Callback, CtxtMnu_GridRowRemove_Callback ctxtMnuGridRowRemove_Click_Callback, LoadGridLine_Callback loadGridLine_Callback, Cells_OnValueChanged_Callback cellsOnValueChanged_Callback)
    {
      this._mainForm = transformer.GetWindow();
      this._paramWin = transformer.GetParamWindow();
      this._grid = grid;
      this._ctxtMnuGrid_Opening_Callback = ctxtMnuGrid_Opening_Callback;
      this._ctxtMnuGridReload_Click_Callback = ctxtMnuGridReload_Click_Callback;
      this._ctxtMnuGridClear_Click_Callback = ctxtMnuGridClear_Click_Callback;
      this._ctxtMnuGridRowRemove_Click_Callback = ctxtMnuGridRowRemove_Click_Callback;
      this._loadGridLine_Callback = loadGridLine_Callback;
      this._cellsOnValueChanged_Callback = cellsOnValueChanged_Callback;
      this.GetTemplate().SetAdapter(this);
    }

    /// <summary>
    /// Full overload: sets every callback field.
    /// </summary>
    public void SetMembers(TransformAdapter transformer, Grid grid, CtxtMnu_Opening_Callback ctxtMnuGrid_Opening_Callback, CtxtMnu_GridReload_Callback ctxtMnuGridReload_Click_Callback, CtxtMnu_GridClear_Callback ctxtMnuGridClear_Click_Callback, CtxtMnu_GridRowRemove_Callback ctxtMnuGridRowRemove_Click_Callback, LoadGridLine_Callback loadGridLine_Callback, Cells_OnValueChanged_Callback cellsOnValueChanged_Callback, SelectionChanged_Callback selectionChanged_Callback)
    {
      this._mainForm = transformer.GetWindow();
      this._paramWin = transformer.GetParamWindow();
      this._grid = grid;
      this._ctxtMnuGrid_Opening_Callback = ctxtMnuGrid_Opening_Callback;
      this._ctxtMnuGridReload_Click_Callback = ctxtMnuGridReload_Click_Callback;
      this._ctxtMnuGridClear_Click_Callback = ctxtMnuGridClear_Click_Callback;
      this._ctxtMnuGridRowRemove_Click_Callback = ctxtMnuGridRowRemove_Click_Callback;
      this._loadGridLine_Callback = loadGridLine_Callback;
      this._cellsOnValueChanged_Callback = cellsOnValueChanged_Callback;
      this._selectionChanged_Callback = selectionChanged_Callback;
      this.GetTemplate().SetAdapter(this);
    }

    /// <summary>
    /// Walks the collection from last to first. It disables each item whose exact type is
    /// ToolStripSeparator and recurses into each exact ToolStripMenuItem that has drop-down items.
    /// Because the type test is exact, subclasses of either type are skipped. An empty collection
    /// starts at index -1, so the loop does nothing. Example: for items [Reload, Sep, Edit{Clear,
    /// Sep}] it visits Edit first and disables its inner Sep, then disables the top-level Sep, then
    /// leaves Reload alone.
    /// </summary>
    public static void DisablingToolstripSeparators(ToolStripItemCollection collection)
    {
      int index = collection.Count - 1;
      while (index >= 0)
      {
        if (collection[index].GetType() == typeof (ToolStripSeparator))
          collection[index].Enabled = false;
        else if (collection[index].GetType() == typeof (ToolStripMenuItem) && ((ToolStripMenuItem) collection[index]).HasDropDownItems)
          DisablingToolstripSeparators(((ToolStripMenuItem) collection[index]).DropDownItems);
        --index;
      }
    }

    /// <summary>
    /// Disables named separator fields on the template directly, without walking its item
    /// collection.
    /// </summary>
    private void DisablingToolstripSeparators()
    {
      this._template.ctxtMnuGridSep1.Enabled = false;
      this._template.ctxtMnuGridSep2.Enabled = false;
      this._template.ctxtMnuGridSep3.Enabled = false;
      this._template.ctxtMnuGridSep1.Enabled = false;
    }

    /// <summary>
    /// Component container created only by InitializeComponent. Dispose releases it when present
    /// and in every case calls the base.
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
