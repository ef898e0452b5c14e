/*
 * Keeps a list of history operations (date, description, file, project) and shows it in a virtual
 * fast object list view inside a dockable window. Callers add operations one at a time, which
 * appends a row, or in batches and removals, which rebuild the view through RefreshDisplay.
 * RefreshDisplay clears the view and passes the whole list to DisplayResults, which filters rows
 * by the toolbar combo's mode using the main form's active file window. Removals and clear-all
 * swap in a new list, so a list obtained earlier through HistoryOperations keeps its old contents.
 * Column widths and the display mode are saved in application settings, and a user close only
 * hides the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using System.ComponentModel;
using System.Collections;

namespace dortavel.geodesy.geosuite
{
    public class HistoryWindow : DockContent
    {
        /// <summary>
        /// This is the authoritative list; the view holds only the filtered subset of it, and the
        /// row numbers in colOpId are positions in this list.
        /// </summary>
        private List<HistoryOperation> _operations = new List<HistoryOperation>(); // liste des opérations
        private MainForm _parent;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Index 1 is colOpId, the default order. Because this starts ascending, the first click on
        /// the Id column sorts descending.
        /// </summary>
        private int sortColumn = 1;
        private SortOrder sortOrder = SortOrder.Ascending;
        private BrightIdeasSoftware.FastObjectListView flvOperations;

        private BrightIdeasSoftware.OLVColumn colOpCat;
        private BrightIdeasSoftware.OLVColumn colOpId;
        private BrightIdeasSoftware.OLVColumn colOpDateTime;
        private BrightIdeasSoftware.OLVColumn colOpDescr;

        private ContextMenuStrip mnuCtxt;
        private ToolStripMenuItem mnuCtxtSort;
        private ToolStripMenuItem mnuCtxtSortDefault;
        private ToolStripMenuItem mnuCtxtSortDate;
        private ToolStripMenuItem mnuCtxtSortOp;
        private ToolStripMenuItem mnuCtxtSortFile;
        private ToolStripSeparator mnuCtxtSep2;
        private ToolStripMenuItem mnuCtxtCopy;
        private ToolStripSeparator mnuSep0;
        private ToolStripMenuItem mnuCtxtClearAll;
        private ToolStrip tsFilter;
        private ToolStripComboBox tsCboGroup;
        private ToolStripSeparator tsSep4;
        private ToolStripButton tsCopy;
        private ToolStripSeparator tsSep5;
        private ToolStripButton tsClearAll;
        private BrightIdeasSoftware.OLVColumn colOpFile;
        private ToolStripMenuItem mnuCtxtClearSel;
        private ToolStripMenuItem mnuCtxtSelectAll;
        private ToolStripSeparator mnuCtxtSep1;
        private ToolStripButton tsSelectAll;
        private ToolStripSeparator tsSep1;

        // opérations de l'historique
        internal List<HistoryOperation> HistoryOperations
        { get { return _operations; } }

        // quelles opérations sont affichées : opérations de tous les fichiers ou uniquement du fichier actif ?
        internal int OperationsDisplayMode
        { get { return tsCboGroup.SelectedIndex; } }

        /// <summary>
        /// The parent form is needed later by DisplayResults to find the active file window.
        /// </summary>
        public HistoryWindow(MainForm parentForm)
        {
            InitializeComponent();
            _parent = parentForm;
        }

        private void HistoryWindow_Load(object sender, EventArgs e)
        {
            // The combo is disabled while its index is set, so that
            // tsCboGroup_SelectedIndexChanged skips the refresh before the list view is configured
            // but still writes the mode back to settings.
            tsCboGroup.Enabled = false;
            tsCboGroup.SelectedIndex = Properties.Settings.Default.HistoryDisplayMode;
            tsCboGroup.Enabled = true;

            // Saved widths are applied by position, in the same column order in which
            // flvOperations_ColumnWidthChanged wrote them.
            if (Properties.Settings.Default.HistoryColWith != null)
            {
                System.Collections.Specialized.StringCollection savedWidths = Properties.Settings.Default.HistoryColWith;
                for (int i = 0; i < savedWidths.Count; i++)
                {
                    flvOperations.Columns[i].Width = int.Parse(savedWidths[i]);
                }
            }


            //initialise le gestionnaire de la liste -----------------------
            InitializeFastListView();
        }

        /// <summary>
        /// Only a user close is cancelled and turned into a hide, so the window instance and its
        /// history survive. Other close reasons proceed normally.
        /// </summary>
        private void HistoryWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        //#################################################################################
        // public methods
        //#################################################################################

        [Serializable]
        internal struct HistoryOperation
        {
            /// <summary>
            /// As a struct without its own Equals, an operation compares equal to another when all
            /// four fields match. List.Remove and IndexOf rely on this, so two identical operations
            /// cannot be told apart.
            /// </summary>
            private DateTime _dateTime;
            private string _descr;
            private string _file;
            private string _project;
            internal DateTime DateTime
            { get { return _dateTime; } }
            internal string Description
            { get { return _descr; } }
            internal string File
            { get { return _file; } }
            internal string Project
            { get { return _project; } }

            internal HistoryOperation(DateTime dateTime, string descr, string file, string project)
            {
                _dateTime = dateTime;
                _descr = descr;
                _file = file;
                _project = project;
            }
        }

        // ajoute une opération à l'historique
        internal void AddOperation(HistoryOperation operation)
        { AddOperation(operation, true); }
        /// <summary>
        /// With updateDisplay true, only the new operation is passed to DisplayResults. It is
        /// appended as a row if it passes the filter, and the view is not rebuilt.
        /// </summary>
        internal void AddOperation(HistoryOperation operation, bool updateDisplay)
        {
            _operations.Add(operation);
            if (updateDisplay)
                DisplayResults(new HistoryOperation[] { operation });
        }

        // ajoute une liste d'opérations à l'historique
        internal void AddOperations(HistoryOperation[] operations)
        { AddOperations(operations, false, true); }
        /// <summary>
        /// With reset true, the list is cleared even when operations is null, but in that case no
        /// refresh follows, so old rows can stay on screen. Each operation is added without
        /// display, then one full refresh runs.
        /// </summary>
        internal void AddOperations(HistoryOperation[] operations, bool reset, bool display)
        {
            if (reset)
                _operations.Clear();
            if (operations != null)
            {
                foreach (HistoryOperation operation in operations)
                    AddOperation(operation, false);

                // met à jour l'historique
                if (display)
                    RefreshDisplay();
            }
        }

        // met à jour completement le tableau avec la liste des opérations
        internal void RefreshDisplay()
        {
            // Rows are cleared first because DisplayResults only appends.
            flvOperations.ClearObjects();
            if (_operations != null && _operations.Count > 0)
                DisplayResults(_operations.ToArray());
        }

        // supprime une opération de l'historique
        private void RemoveOperation(HistoryOperation result)
        {
            // The list is copied, and Remove deletes only the first operation equal to result, so
            // only one of several identical operations goes.
            List<HistoryOperation> newList = new List<HistoryOperation>();
            newList.AddRange(_operations);
            newList.Remove(result);
            _operations = newList;
        }

        // supprime les opérations faites sur un fichier
        internal void RemoveOperationsByFile(string file, bool updateDisplay)
        {
            // The loop enumerates the original list while removing from the copy, which avoids
            // changing a collection during its own enumeration. Each match removes one equal
            // entry, so duplicates are all removed.
            List<HistoryOperation> newList = new List<HistoryOperation>();
            newList.AddRange(_operations);
            foreach (HistoryOperation operation in _operations)
            {
                if (operation.File == file)
                    newList.Remove(operation);
            }
            _operations = newList;
            if (updateDisplay)
                RefreshDisplay();
        }

        // supprime les opérations faites sur un projet
        internal void RemoveOperationsByProject(string project, bool updateDisplay)
        {
            // This works the same way as RemoveOperationsByFile, matching on Project instead.
            List<HistoryOperation> newList = new List<HistoryOperation>();
            newList.AddRange(_operations);
            foreach (HistoryOperation operation in _operations)
            {
                if (operation.Project == project)
                    newList.Remove(operation);
            }
            _operations = newList;
            if (updateDisplay)
                RefreshDisplay();
        }

        // remplace le nom d'un fichier
        internal void ReplaceFilename(string oldname, string newname, bool updateDisplay)
        {
            // The list indexer returns a copy of the struct and its properties are read-only, so
            // each matching entry is replaced by a new operation that keeps the other three
            // fields.
            for (int i = 0; i < _operations.Count; i++)
            {
                if (_operations[i].File == oldname)
                {
                    _operations[i] = new HistoryOperation(_operations[i].DateTime, _operations[i].Description, newname, _operations[i].Project);
                }
            }
            if (updateDisplay)
                RefreshDisplay();
        }

        // affiche une liste d'opérations dans le tableau
        internal void DisplayResults(HistoryOperation[] operations)
        {
            // BeginUpdate/EndUpdate bracket the additions so the view redraws once rather than per
            // row.
            flvOperations.BeginUpdate();

            // récupère la fenêtre active -------------------------------------
            FileWindow activeWnd = _parent.GetActiveFileWindow();

            // The matching operations are collected first so they can be added to the view in one
            // call.
            ArrayList lstObjs = new ArrayList();
            foreach (HistoryOperation operation in operations)
            {
                // Every operation is added when the display mode is 1 (All files). Otherwise (Current
                // file) an operation is added only if its File equals the active window's WindowName
                // or its Filename, so with no active window nothing is added. Rows are appended, not
                // replaced.
                if (OperationsDisplayMode == 1 || (activeWnd != null && (operation.File == activeWnd.WindowName || operation.File == activeWnd.Filename)))
                    lstObjs.Add(operation);
            }
            flvOperations.AddObjects(lstObjs);

            flvOperations.EndUpdate();
            // This processes pending window messages so the new rows paint at once. Other queued
            // event handlers may run here too.
            Application.DoEvents();
        }

        // méthode d'affichage pour la collection
        private void InitializeFastListView()
        {
            // The category cell is always empty. The Id is the 1-based position found by a linear
            // IndexOf, so the third operation in the list shows 3, and identical operations show
            // the same number.
            colOpCat.AspectGetter = delegate(object o) { return ""; };
            colOpId.AspectGetter = delegate(object o) { return 1 + _operations.IndexOf((HistoryOperation)o); };
            // This uses the current culture's short date and short time, joined by two spaces.
            colOpDateTime.AspectGetter = delegate(object o) { return ((HistoryOperation)o).DateTime.ToShortDateString() + "  " + ((HistoryOperation)o).DateTime.ToShortTimeString(); };
            colOpDescr.AspectGetter = delegate(object o) { return ((HistoryOperation)o).Description; };
            // Only the file name is shown when the stored value is a path to an existing file.
            // Otherwise the full stored string is shown, such as a value that matched a window
            // name.
            colOpFile.AspectGetter = delegate(object o)
            {
                if (File.Exists(((HistoryOperation)o).File))
                    return Path.GetFileName(((HistoryOperation)o).File);
                else
                    return ((HistoryOperation)o).File;
            };
        }

        /// <summary>
        /// Clicking the current sort column flips the order, and clicking another column starts
        /// ascending. For example, two clicks on the Date column sort ascending, then descending.
        /// </summary>
        private void flvOperations_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == sortColumn)
            {
                // toggle the sort order
                if (sortOrder == SortOrder.Ascending)
                    sortOrder = SortOrder.Descending;
                else
                    sortOrder = SortOrder.Ascending;
            }
            else
            {
                // set the sort order to ascending when using a new column
                sortOrder = SortOrder.Ascending;
            }

            // save the new sort column
            sortColumn = e.Column;

            // tri la liste
            BrightIdeasSoftware.OLVColumn col = flvOperations.ColumnsInDisplayOrder[e.Column];
            // After sorting, the loop below checks sort menu item i when it matches column i+1.
            // The four items map to columns 1 to 4, so clicking column 0, the category column,
            // leaves none checked.
            flvOperations.Sort(col, sortOrder);

            // update sort menu
            for (int i = 0; i < mnuCtxtSort.DropDownItems.Count; i++)
                ((ToolStripMenuItem)mnuCtxtSort.DropDownItems[i]).Checked = (i == e.Column - 1);
        }

        private void mnuCtxtSortCol_Click(object sender, EventArgs e)
        {
            // The item's position plus one gives the column. "Default order", at position 0, maps
            // to column 1 (Id), and "File", at position 3, maps to column 4.
            int column = mnuCtxtSort.DropDownItems.IndexOf((ToolStripMenuItem)sender);
            this.flvOperations_ColumnClick(sender, new ColumnClickEventArgs(column + 1));
        }

        private void flvOperations_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the toolbar button is updated here. The context menu items are enabled in
            // mnuCtxt_Opening.
            tsCopy.Enabled = flvOperations.SelectedIndices.Count > 0;
        }

        private void flvOperations_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // The whole collection is rebuilt on every width change, in Columns order, and is read
            // back by position in HistoryWindow_Load.
            Properties.Settings.Default.HistoryColWith = new System.Collections.Specialized.StringCollection();
            for (int i = 0; i < flvOperations.Columns.Count; i++)
            {
                Properties.Settings.Default.HistoryColWith.Add(flvOperations.Columns[i].Width.ToString());
            }
        }

        private void flvOperations_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key reuses the clear-selection handler.
            if (e.KeyCode == Keys.Delete && flvOperations.SelectedIndices.Count > 0)
                    this.mnuCtxtClearSel_Click(sender, e);
        }

        private void mnuCtxtClearAll_Click(object sender, EventArgs e)
        {
            // The message comes from the language resources, with literal "\n" sequences turned
            // into line breaks. Button2, Cancel, is the default.
            if (MessageBox.Show(this, Program.LangResx.GetString("hist_msgClearAll", Program.Options.LangCulture).Replace(@"\n", "\n"), tsClearAll.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                _parent.GetActiveFileWindow();
                // A new list is assigned rather than clearing the existing one, so a list handed
                // out earlier keeps its contents.
                _operations = new List<HistoryOperation>();
                RefreshDisplay();
            }
        }

        private void mnuCtxtCopy_Click(object sender, EventArgs e)
        {
            // Each selected row becomes its subitem texts joined by tabs and ended by "\n". Rows
            // are written in the order the selected indices are enumerated.
            string sClipboard = "";
            foreach (int i in flvOperations.SelectedIndices)
            {
                ListViewItem item = flvOperations.Items[i];
                sClipboard += item.SubItems[0].Text;
                for (int j = 1; j < item.SubItems.Count; j++)
                    sClipboard += "\t" + item.SubItems[j].Text;
                sClipboard += "\n";
            }
            Clipboard.SetText(sClipboard);
        }
        private void tsCopy_Click(object sender, EventArgs e)
        {
            this.mnuCtxtCopy_Click(sender, e);
        }

        private void tsClearAll_Click(object sender, EventArgs e)
        {
            this.mnuCtxtClearAll_Click(sender, e);
        }

        // change le type d'opération : fichier actif ou tous les fichiers
        private void tsCboGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While the combo is disabled, which happens only during Load, the refresh is skipped,
            // but the mode is still saved.
            if (tsCboGroup.Enabled)
                RefreshDisplay();
            Properties.Settings.Default.HistoryDisplayMode = tsCboGroup.SelectedIndex;
        }

        #region Context menu
        private void mnuCtxt_Opening(object sender, CancelEventArgs e)
        {
            // The enabled states are computed each time the menu opens, from the current rows and
            // selection.
            mnuCtxtSelectAll.Enabled = flvOperations.Items.Count > 0;

            mnuCtxtCopy.Enabled = flvOperations.SelectedIndices.Count > 0;
            mnuCtxtClearSel.Enabled = flvOperations.SelectedIndices.Count > 0;
        }

        private void mnuCtxtClearSel_Click(object sender, EventArgs e)
        {
            // Indices are walked from last to first, and the bound check skips an index if the
            // selection count has dropped. Only _operations changes inside the loop. A failure on
            // one row is swallowed so the rest are still removed, and then a single refresh
            // redraws the view.
            for (int i = flvOperations.SelectedIndices.Count - 1; i >= 0; i--)
            {
                if (i < flvOperations.SelectedIndices.Count)
                    try
                    {
                        this.RemoveOperation((HistoryOperation)flvOperations.GetModelObject(flvOperations.SelectedIndices[i]));
                    }
                    catch
                    {
                    }
            }
            this.RefreshDisplay();
        }

        private void tsSelectAll_Click(object sender, EventArgs e)
        {
            this.mnuCtxtSelectAll_Click(sender, e);
        }

        private void mnuCtxtSelectAll_Click(object sender, EventArgs e)
        {
            // This selects every row currently shown, which is the filtered subset, not the whole
            // history.
            flvOperations.SelectAll();
        }
        #endregion

        /// <summary>
        /// This disposes the designer's component container, which owns the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are added in the order Cat, Id, DateTime, Descr, File. The sort menu mapping and
        /// the saved column widths both depend on these positions. VirtualMode is on, so rows are
        /// produced from model objects through the AspectGetters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryWindow));
            this.flvOperations = new BrightIdeasSoftware.FastObjectListView();
            this.colOpCat = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.colOpId = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.colOpDateTime = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.colOpDescr = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.colOpFile = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.mnuCtxt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCtxtSort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortDate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortOp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSortFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep0 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtClearSel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCtxtClearAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsFilter = new System.Windows.Forms.ToolStrip();
            this.tsCboGroup = new System.Windows.Forms.ToolStripComboBox();
            this.tsSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCopy = new System.Windows.Forms.ToolStripButton();
            this.tsSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsClearAll = new System.Windows.Forms.ToolStripButton();
            this.mnuCtxtSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCtxtSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSelectAll = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.flvOperations)).BeginInit();
            this.mnuCtxt.SuspendLayout();
            this.tsFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // flvOperations
            // 
            this.flvOperations.AllColumns.Add(this.colOpCat);
            this.flvOperations.AllColumns.Add(this.colOpId);
            this.flvOperations.AllColumns.Add(this.colOpDateTime);
            this.flvOperations.AllColumns.Add(this.colOpDescr);
            this.flvOperations.AllColumns.Add(this.colOpFile);
            this.flvOperations.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colOpCat,
            this.colOpId,
            this.colOpDateTime,
            this.colOpDescr,
            this.colOpFile});
            this.flvOperations.ContextMenuStrip = this.mnuCtxt;
            this.flvOperations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flvOperations.FullRowSelect = true;
            this.flvOperations.GridLines = true;
            this.flvOperations.HasCollapsibleGroups = false;
            this.flvOperations.HideSelection = false;
            this.flvOperations.IsSearchOnSortColumn = false;
            this.flvOperations.Location = new System.Drawing.Point(0, 25);
            this.flvOperations.Name = "flvOperations";
            this.flvOperations.SelectColumnsOnRightClick = false;
            this.flvOperations.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.flvOperations.ShowGroups = false;
            this.flvOperations.Size = new System.Drawing.Size(784, 400);
            this.flvOperations.TabIndex = 30;
            this.flvOperations.UseCompatibleStateImageBehavior = false;
            this.flvOperations.View = System.Windows.Forms.View.Details;
            this.flvOperations.VirtualMode = true;
            this.flvOperations.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.flvOperations_ColumnClick);
            this.flvOperations.SelectedIndexChanged += new System.EventHandler(this.flvOperations_SelectedIndexChanged);
            this.flvOperations.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.flvOperations_ColumnWidthChanged);
            this.flvOperations.KeyDown += new System.Windows.Forms.KeyEventHandler(this.flvOperations_KeyDown);
            // 
            // colOpCat
            // 
            this.colOpCat.IsEditable = false;
            ((System.Windows.Forms.ColumnHeader)(this.colOpCat)).Tag = "colOpCat";
            ((System.Windows.Forms.ColumnHeader)(this.colOpCat)).Text = "Category";
            this.colOpCat.Width = 30;
            // 
            // colOpId
            // 
            this.colOpId.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colOpId.IsEditable = false;
            ((System.Windows.Forms.ColumnHeader)(this.colOpId)).Tag = "colOpId";
            this.colOpId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colOpId.Width = 40;
            // 
            // colOpDateTime
            // 
            this.colOpDateTime.IsEditable = false;
            ((System.Windows.Forms.ColumnHeader)(this.colOpDateTime)).Tag = "colOpDateTime";
            ((System.Windows.Forms.ColumnHeader)(this.colOpDateTime)).Text = "Date / time";
            this.colOpDateTime.Width = 160;
            // 
            // colOpDescr
            // 
            this.colOpDescr.IsEditable = false;
            ((System.Windows.Forms.ColumnHeader)(this.colOpDescr)).Tag = "colOpDescr";
            ((System.Windows.Forms.ColumnHeader)(this.colOpDescr)).Text = "Description";
            this.colOpDescr.Width = 650;
            // 
            // colOpFile
            // 
            ((System.Windows.Forms.ColumnHeader)(this.colOpFile)).Tag = "colOpFile";
            ((System.Windows.Forms.ColumnHeader)(this.colOpFile)).Text = "File";
            this.colOpFile.Width = 150;
            // 
            // mnuCtxt
            // 
            this.mnuCtxt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtSelectAll,
            this.mnuCtxtSep1,
            this.mnuCtxtSort,
            this.mnuCtxtSep2,
            this.mnuCtxtCopy,
            this.mnuSep0,
            this.mnuCtxtClearSel,
            this.mnuCtxtClearAll});
            this.mnuCtxt.Name = "mnuCtxt";
            this.mnuCtxt.Size = new System.Drawing.Size(153, 154);
            this.mnuCtxt.Opening += new System.ComponentModel.CancelEventHandler(this.mnuCtxt_Opening);
            // 
            // mnuCtxtSort
            // 
            this.mnuCtxtSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCtxtSortDefault,
            this.mnuCtxtSortDate,
            this.mnuCtxtSortOp,
            this.mnuCtxtSortFile});
            this.mnuCtxtSort.Image = global::dortavel.geodesy.geosuite.Properties.Resources.sort;
            this.mnuCtxtSort.Name = "mnuCtxtSort";
            this.mnuCtxtSort.Size = new System.Drawing.Size(152, 22);
            this.mnuCtxtSort.Text = "Sort By";
            // 
            // mnuCtxtSortDefault
            // 
            this.mnuCtxtSortDefault.Checked = true;
            this.mnuCtxtSortDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuCtxtSortDefault.Name = "mnuCtxtSortDefault";
            this.mnuCtxtSortDefault.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortDefault.Text = "Default order";
            this.mnuCtxtSortDefault.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortDate
            // 
            this.mnuCtxtSortDate.Name = "mnuCtxtSortDate";
            this.mnuCtxtSortDate.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortDate.Text = "Date / time";
            this.mnuCtxtSortDate.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortOp
            // 
            this.mnuCtxtSortOp.Name = "mnuCtxtSortOp";
            this.mnuCtxtSortOp.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortOp.Text = "Operation";
            this.mnuCtxtSortOp.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSortFile
            // 
            this.mnuCtxtSortFile.Name = "mnuCtxtSortFile";
            this.mnuCtxtSortFile.Size = new System.Drawing.Size(143, 22);
            this.mnuCtxtSortFile.Text = "File";
            this.mnuCtxtSortFile.Click += new System.EventHandler(this.mnuCtxtSortCol_Click);
            // 
            // mnuCtxtSep2
            // 
            this.mnuCtxtSep2.Name = "mnuCtxtSep2";
            this.mnuCtxtSep2.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuCtxtCopy
            // 
            this.mnuCtxtCopy.Enabled = false;
            this.mnuCtxtCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
            this.mnuCtxtCopy.Name = "mnuCtxtCopy";
            this.mnuCtxtCopy.Size = new System.Drawing.Size(152, 22);
            this.mnuCtxtCopy.Text = "Copy";
            this.mnuCtxtCopy.Click += new System.EventHandler(this.mnuCtxtCopy_Click);
            // 
            // mnuSep0
            // 
            this.mnuSep0.Name = "mnuSep0";
            this.mnuSep0.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuCtxtClearSel
            // 
            this.mnuCtxtClearSel.Enabled = false;
            this.mnuCtxtClearSel.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_line_delete;
            this.mnuCtxtClearSel.Name = "mnuCtxtClearSel";
            this.mnuCtxtClearSel.Size = new System.Drawing.Size(152, 22);
            this.mnuCtxtClearSel.Text = "Clear selection";
            this.mnuCtxtClearSel.Click += new System.EventHandler(this.mnuCtxtClearSel_Click);
            // 
            // mnuCtxtClearAll
            // 
            this.mnuCtxtClearAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.bin_full;
            this.mnuCtxtClearAll.Name = "mnuCtxtClearAll";
            this.mnuCtxtClearAll.Size = new System.Drawing.Size(152, 22);
            this.mnuCtxtClearAll.Text = "Clear all";
            this.mnuCtxtClearAll.Click += new System.EventHandler(this.mnuCtxtClearAll_Click);
            // 
            // tsFilter
            // 
            this.tsFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsCboGroup,
            this.tsSep4,
            this.tsSelectAll,
            this.tsSep1,
            this.tsCopy,
            this.tsSep5,
            this.tsClearAll});
            this.tsFilter.Location = new System.Drawing.Point(0, 0);
            this.tsFilter.Name = "tsFilter";
            this.tsFilter.Size = new System.Drawing.Size(784, 25);
            this.tsFilter.TabIndex = 31;
            // 
            // tsCboGroup
            // 
            this.tsCboGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsCboGroup.Items.AddRange(new object[] {
            "Current file",
            "All files"});
            this.tsCboGroup.Name = "tsCboGroup";
            this.tsCboGroup.Size = new System.Drawing.Size(220, 25);
            this.tsCboGroup.SelectedIndexChanged += new System.EventHandler(this.tsCboGroup_SelectedIndexChanged);
            // 
            // tsCopy
            // 
            this.tsCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCopy.Enabled = false;
            this.tsCopy.Image = global::dortavel.geodesy.geosuite.Properties.Resources.doc_copy;
            this.tsCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCopy.Name = "tsCopy";
            this.tsCopy.Size = new System.Drawing.Size(23, 22);
            this.tsCopy.Text = "toolStripButton1";
            this.tsCopy.Click += new System.EventHandler(this.tsCopy_Click);
            // 
            // tsClearAll
            // 
            this.tsClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsClearAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.bin_full;
            this.tsClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsClearAll.Name = "tsClearAll";
            this.tsClearAll.Size = new System.Drawing.Size(23, 22);
            this.tsClearAll.Text = "toolStripButton1";
            this.tsClearAll.Click += new System.EventHandler(this.tsClearAll_Click);
            // 
            // mnuCtxtSep1
            // 
            this.mnuCtxtSep1.Name = "mnuCtxtSep1";
            this.mnuCtxtSep1.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuCtxtSelectAll
            // 
            this.mnuCtxtSelectAll.Enabled = false;
            this.mnuCtxtSelectAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_table;
            this.mnuCtxtSelectAll.Name = "mnuCtxtSelectAll";
            this.mnuCtxtSelectAll.Size = new System.Drawing.Size(152, 22);
            this.mnuCtxtSelectAll.Text = "Select all";
            this.mnuCtxtSelectAll.Click += new System.EventHandler(this.mnuCtxtSelectAll_Click);
            // 
            // tsSep4
            // 
            this.tsSep4.Name = "tsSep4";
            this.tsSep4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSep1
            // 
            this.tsSep1.Name = "tsSep1";
            this.tsSep1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSelectAll
            // 
            this.tsSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSelectAll.Enabled = false;
            this.tsSelectAll.Image = global::dortavel.geodesy.geosuite.Properties.Resources.select_table;
            this.tsSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSelectAll.Name = "tsSelectAll";
            this.tsSelectAll.Size = new System.Drawing.Size(23, 22);
            this.tsSelectAll.Click += new System.EventHandler(this.tsSelectAll_Click);
            // 
            // tsSep5
            // 
            this.tsSep5.Name = "tsSep5";
            this.tsSep5.Size = new System.Drawing.Size(6, 25);
            // 
            // HistoryWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 425);
            this.Controls.Add(this.flvOperations);
            this.Controls.Add(this.tsFilter);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HistoryWindow";
            this.Text = "HistoryWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HistoryWindow_FormClosing);
            this.Load += new System.EventHandler(this.HistoryWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.flvOperations)).EndInit();
            this.mnuCtxt.ResumeLayout(false);
            this.tsFilter.ResumeLayout(false);
            this.tsFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
