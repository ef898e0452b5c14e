/*
 * Builds and fills two read-only option tables in the parameters window, one for adjustment
 * settings and one for interpolation settings. Each Init method resets its SourceGrid control and
 * takes the column count from the matching column header array. It stores one editor template and
 * one view template per column in the shared cellEditors and cellViews arrays, sets the localized
 * header captions, and then calls its Load method. The Load method parses the XML_LnausOptions
 * resource and adds one row per child node of the adjustment or interpolation element. It gives
 * every cell its column's editor and a cloned, coloured view, and fills the values from node
 * attributes and translation keys numbered by row. Init must run before Load, because Load reads
 * the templates that Init writes.
 */
#region Imports

using dortavel.geodesy.geosuite.transformer.lnaus.Properties;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevAge.Drawing.VisualElements;
using SourceGrid;
using SourceGrid.Selection;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Controllers;

#endregion

namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        #region Methods       

        #region GridAdjSettings
        /// <summary>
        /// Rebuilds gridAdjSettings as one header row plus the columns set out below, then loads
        /// the option rows. With resizeParamWin true, ResizeParamWindows is called once layout has
        /// resumed and before the rows are loaded.
        /// </summary>
        private void InitGridAdjSettings(bool resizeParamWin = false)
        {
            GridBase gridBase = this.gridAdjSettings;
            gridBase.PreviousScroll = -1;

            // Layout stays suspended until ResumeLayout further down, so the many row and column
            // changes in between are laid out once.
            gridBase.SuspendLayout();

            // set scroll position to top
            gridBase.CustomScrollPosition = new System.Drawing.Point(0, 0);

            // ResetText and Redim(1, 1) shrink the grid to a single cell, so nothing from an
            // earlier build survives before ColumnsCount is set again below.
            gridBase.ResetText();
            // create ColumnHeaders
            gridBase.Redim(1, 1);

            #region Basic Grid Setup
            // Grid properties
            gridBase.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            gridBase.AutoStretchColumnsToFitWidth = true;
            gridBase.ClipboardMode = SourceGrid.ClipboardMode.Paste;
            gridBase.ClipboardUseOnlyActivePosition = false;
            gridBase.Selection.SelectionChanged += new RangeRegionChangedEventHandler(GetSelectionChangedEventHandler(gridBase).Invoke);

            // This one tooltip controller is added to every data column header in the loop below.
            var ttController = new ToolTipText();
            gridBase.Controller.AddController(new KeyEvent(gridBase)); // Key event for Strg+C

            // Create Headerclick event
            var colHeaderClickEvent = new ColumnHeaderClickEvent(gridBase, GetCallbackMethod_SelectionChanged());

            // The header array's length fixes the column count. The switch below configures
            // columns 1 to 8, so with nine entries every column gets a template; a column without
            // a case keeps a plain Cell view and a null editor.
            this.gridAdjSettings.ColumnsCount = this.colHeadersAdjSettings.GetLength(0);
            // Columns 0 (row header) and 1 (ID) are fixed. Load also uses FixedColumns to choose
            // between the row-header and cell click controllers and to decide which cells allow
            // null.
            this.gridAdjSettings.FixedColumns = 2;
            this.gridAdjSettings.FixedRows = 1;
            #endregion

            #region Table Headings
            // Row 0 becomes the only row, the header; Load appends the data rows after it.
            this.gridAdjSettings.Rows.Clear();                      // clear all rows
            this.gridAdjSettings.Rows.Insert(0);                    // 1 Header row
            // The top-left corner cell is a row header carrying the column-header click
            // controller.
            this.gridAdjSettings[0, 0] = new SourceGrid.Cells.RowHeader(null);
            this.gridAdjSettings[0, 0].AddController(colHeaderClickEvent);
            this.colHeadersAdjSettings[0] = new SourceGrid.Cells.ColumnHeader("");
            colHeadersAdjSettings[0].AutomaticSortEnabled = false;

            // Column 0 keeps a fixed width of 20 and column 1 is excluded from auto-sizing, so
            // stretching to fit the width leaves both alone.
            this.gridAdjSettings.Columns[0].Width = 20;           //Width of Column No  
            this.gridAdjSettings.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;  
            this.gridAdjSettings.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.None;

            SourceGrid.Cells.Views.Cell cell;
            // Iteration ii configures grid column ii + 1, since column 0 is the row header. For
            // example, switch cases 2 to 6 set up columns 3 to 7, the same range Load fills with
            // checkbox cells.
            for (int ii = 0; ii < this.gridAdjSettings.ColumnsCount - 1; ii++)
            {
                this.colHeadersAdjSettings[ii + 1] = new SourceGrid.Cells.ColumnHeader();
                this.colHeadersAdjSettings[ii + 1].AddController(colHeaderClickEvent);
                this.colHeadersAdjSettings[ii + 1].AddController(ttController);

                // tb1 stays null for any ii that has no case below.
                EditorBase tb1 = null;

                ViewBase vb = new SourceGrid.Cells.Views.Cell();

                switch (ii)
                {
                    // MaxLength only limits typed input; Load assigns the ID through Value, which
                    // this limit does not affect.
                    case 0: //ID
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.MaxLength = 1;
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;

                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridAdjSettings.Columns[ii + 1].MinimalWidth = 60;
                        gridAdjSettings.Columns[ii + 1].Width = 60;
                        break;
                    case 1: //Designation
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.MaxLength = width1stColumn;
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;

                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridAdjSettings.Columns[ii + 1].MinimalWidth = 80;
                        gridAdjSettings.Columns[ii + 1].Width = stdWidthCheckBoxCell;
                        break;
                    // The five flag columns share one setup: a bool-typed read-only TextBox editor
                    // shown through a CheckBox view.
                    case 2: //Protocol
                    case 3: //Fasc
                    case 4: //Res File
                    case 5: //Difference File
                    case 6: //Plot
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(bool));
                        vb = new SourceGrid.Cells.Views.CheckBox();
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridAdjSettings.Columns[ii + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        gridAdjSettings.Columns[ii + 1].Width = stdWidthCheckBoxCell;
                        break;
                    case 7: //Remarks
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.MaxLength = width1stColumn;
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridAdjSettings.Columns[ii + 1].MinimalWidth = maximalWidthCheckBoxCell;
                        gridAdjSettings.Columns[ii + 1].Width = 150;
                        break;
                }

                // Templates go in at index ii + 1 so that the array index equals the grid column,
                // which is how Load looks them up.
                this.cellEditorsAdjSettings[ii + 1] = tb1;
                this.cellViewsAdjSettings[ii + 1] = vb;

                // Each header gets its own ColumnHeader view, taking the text alignment of the
                // column's cell view.
                SourceGrid.Cells.Views.Cell cv = new SourceGrid.Cells.Views.ColumnHeader();
                cv.TextAlignment = vb.TextAlignment;

                colHeadersAdjSettings[ii + 1].View = cv;
                colHeadersAdjSettings[ii + 1].AutomaticSortEnabled = false;
            }
            //Set the ColumnNames (Headers)
            GridEventController.SetGridColHeader(gridBase, ref colHeadersAdjSettings, this._parent, "para_colGridAdjSettings");

            // Slot 0 of the view array holds the row header view, which Load clones for column 0
            // of every data row.
            cell = new SourceGrid.Cells.Views.RowHeader();
            cell.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            this.cellViewsAdjSettings[0] = cell;
            #endregion
            gridBase.ResumeLayout();
            this.gridAdjSettings.Refresh(); //update display after data changes
            if (resizeParamWin)
            {
                ResizeParamWindows();
            }

            // Lets pending window messages be processed before the rows are added.
            Application.DoEvents();
            LoadAdjSettingsGridLine(gridBase);
        }
        /// <summary>
        /// Reads the options resource and appends one row per child node of
        /// lnaus/settings/adjustment. If that element is missing, it returns and the grid shows
        /// only its header. The grid argument goes only to the click controllers; cells are written
        /// to gridAdjSettings directly.
        /// </summary>
        private void LoadAdjSettingsGridLine(SourceGrid.Grid grid)
        {
            XmlDocument doc = new XmlDocument();
            string text = Resources.XML_LnausOptions;
            doc.LoadXml(text);
            XmlNode parentNode = doc.SelectSingleNode("lnaus/settings/adjustment");
            if (parentNode == null)
                return;
            var rowHeaderClickEvent = new RowHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged());  
            var cellClickEvent = new CellClickEvent(grid, GetCallbackMethod_SelectionChanged());
            var ttController = new ToolTipText();
            // Row 0 is the header, so node n (counting from 0) goes in row n + 1. The value jj - 1
            // is also the suffix of the translation keys and the number checked against the combo
            // box Tag.
            int jj = 1;
            foreach (XmlNode node in parentNode)
            {
                // Rows 0 to jj - 1 already exist, so this insert appends at the end.
                this.gridAdjSettings.Rows.Insert(jj);
                for (int ii = 0; ii < this.gridAdjSettings.ColumnsCount; ii++)
                {
                    // Columns 3 to 7 get checkbox cells, matching the CheckBox view templates
                    // built in Init.
                    if (ii >= 3 && ii <=7)
                    {
                        this.gridAdjSettings[jj, ii] = new SourceGrid.Cells.CheckBox();
                    }
                    else
                    {
                        this.gridAdjSettings[jj, ii] = new SourceGrid.Cells.Cell();
                    }
                    // Every cell in a column shares the same editor instance, so any setting made
                    // on the editor below applies to the whole column.
                    this.gridAdjSettings[jj, ii].Editor = this.cellEditorsAdjSettings[ii];

                    // For text cells after column 0, editing follows the template TextBox's
                    // ReadOnly flag. Init marks all of them read-only, so these cells cannot be
                    // edited.
                    if (this.gridAdjSettings[jj, ii].GetType() != typeof(SourceGrid.Cells.CheckBox) && ii > 0) //first colum won't get edited
                    {
                        this.gridAdjSettings[jj, ii].Editor.EnableEdit = !((SourceGrid.Cells.Editors.TextBox)this.gridAdjSettings[jj, ii].Editor).Control.ReadOnly;
                    }
                    else if (this.gridAdjSettings[jj, ii].GetType() == typeof(SourceGrid.Cells.CheckBox) && this.gridAdjSettings[jj, ii].Editor.GetType() != typeof(SourceGrid.Cells.Editors.TextBox))
                    {
                        this.gridAdjSettings[jj, ii].Editor.EnableEdit = false;
                    }
                    // Cells from column 2 onward allow a null value; the ID and row header columns
                    // do not.
                    if (ii >= this.gridAdjSettings.FixedColumns)
                    {
                        this.gridAdjSettings[jj, ii].Editor.AllowNull = true;
                    }

                    // The row is grey when the Tag is null or when its array contains jj - 1, and
                    // white otherwise. For example, a Tag of {0, 3} greys rows 1 and 4.
                    if (cboAdjTypeOut.Tag == null || ((int[])cboAdjTypeOut.Tag).Contains(jj - 1))
                    {
                        cellViewsAdjSettings[ii].BackColor = System.Drawing.Color.Gray;
                    }
                    else
                    {
                        cellViewsAdjSettings[ii].BackColor = System.Drawing.Color.White;
                    }
                    // The colour is written to the shared template and then cloned. Each row
                    // therefore keeps the colour it had when built, and a later row's colour
                    // change does not reach it.
                    this.gridAdjSettings[jj, ii].View = (SourceGrid.Cells.Views.IView)cellViewsAdjSettings[ii].Clone();

                    // Fixed columns 0 and 1 react as row headers; all other cells get the cell
                    // click controller.
                    if (ii < this.gridAdjSettings.FixedColumns)
                    {
                        this.gridAdjSettings[jj, ii].AddController(rowHeaderClickEvent);
                    }
                    else
                    {
                       this.gridAdjSettings[jj, ii].AddController(cellClickEvent);
                    }

                    //Special settings for Fasc
                    if (jj == 9 && ii == 4)
                    {
                        // Only the Fasc cell of row 9 (node 8) can show a tooltip; its text is set
                        // below only when that flag is false.
                        this.gridAdjSettings[jj, ii].AddController(ttController);
                    }
                }

                //Fill values
                try
                {
                    // Flag attributes count as true only if their text is exactly "True"; any
                    // other text, such as "true", gives false. Columns 2 and 8 take translated
                    // text from keys ending in jj - 1.
                    this.gridAdjSettings[jj, 1].Value = node.Attributes["Id"].InnerText;
                    this.gridAdjSettings[jj, 2].Value = MainWindowBase.TranslateTextUI(this._parent, "para_cellGridAdjSettingsName" + (jj - 1));
                    this.gridAdjSettings[jj, 3].Value = (node.Attributes["Messprot"].Value == "True");
                    this.gridAdjSettings[jj, 4].Value = (node.Attributes["Faszikel"].Value == "True");
                    if (jj == 9 && !(bool)(this.gridAdjSettings[jj, 4].Value))
                    {
                        this.gridAdjSettings[jj, 4].ToolTipText = MainWindowBase.TranslateTextUI(this._parent, "para_cellGridAdjSettingsTooltip" + (jj - 1));
                    }

                    this.gridAdjSettings[jj, 5].Value = (node.Attributes["ResFile"].Value == "True");
                    this.gridAdjSettings[jj, 6].Value = (node.Attributes["LtopFile"].Value == "True");
                    this.gridAdjSettings[jj, 7].Value = (node.Attributes["Plot"].Value == "True");
                    this.gridAdjSettings[jj, 8].Value = MainWindowBase.TranslateTextUI(this._parent, "para_cellGridAdjSettingsNote" + (jj - 1));
                }
                catch (Exception e)
                {
                    // A missing attribute throws a NullReferenceException. The exception is logged
                    // as a warning, the row keeps the values written before it, and the loop moves
                    // on to the next node.
                    Output.WriteWarning(_debug, e.Message, e.StackTrace);
                }

                // jj advances even after a failed row, so each row stays matched to its node's
                // position and translation keys.
                jj++;
            }
        }
        #endregion

        #region GridInterpolSettings
        /// <summary>
        /// Same steps as InitGridAdjSettings, for gridInterpolSettings and its own template arrays.
        /// The switch below covers columns 1 to 6: ID, designation, two flag columns, output value
        /// and remarks. There is no resize option.
        /// </summary>
        private void InitGridInterpolSettings()
        {
            GridBase gridBase = this.gridInterpolSettings;
            gridBase.PreviousScroll = -1;

            gridBase.SuspendLayout();

            // set scroll position to top
            gridBase.CustomScrollPosition = new System.Drawing.Point(0, 0);

            gridBase.ResetText();

            // create ColumnHeaders
            gridBase.Redim(1, 1);

            #region Basic Grid Setup
            gridBase.SelectionMode = GridSelectionMode.Cell;
            gridBase.AutoStretchColumnsToFitWidth = true;
            gridBase.ClipboardMode = SourceGrid.ClipboardMode.Paste;
            gridBase.ClipboardUseOnlyActivePosition = false;
            gridBase.Selection.SelectionChanged += new RangeRegionChangedEventHandler(GetSelectionChangedEventHandler(gridBase).Invoke);

            var ttController = new ToolTipText();
            gridBase.Controller.AddController(new KeyEvent(gridBase)); // Key event for Strg+C

            // Create Headerclick event
            var colHeaderClickEvent = new ColumnHeaderClickEvent(gridBase, GetCallbackMethod_SelectionChanged());

            // The interpolation header array sets the column count; seven entries give every
            // column a template.
            this.gridInterpolSettings.ColumnsCount = this.colHeadersInterpolSettings.GetLength(0);
            this.gridInterpolSettings.FixedColumns = 2;
            this.gridInterpolSettings.FixedRows = 1;
            #endregion

            #region Table Headings
            this.gridInterpolSettings.Rows.Clear();                      // clear all rows
            this.gridInterpolSettings.Rows.Insert(0);                    // 1 Header row
            this.gridInterpolSettings[0, 0] = new SourceGrid.Cells.RowHeader(null);
            this.gridInterpolSettings[0, 0].AddController(colHeaderClickEvent);
            this.colHeadersInterpolSettings[0] = new SourceGrid.Cells.ColumnHeader("");
            colHeadersInterpolSettings[0].AutomaticSortEnabled = false;

            this.gridInterpolSettings.Columns[0].Width = 20;           //Width of Column No  
            this.gridInterpolSettings.Columns[0].AutoSizeMode = SourceGrid.AutoSizeMode.None;
            this.gridInterpolSettings.Columns[1].AutoSizeMode = SourceGrid.AutoSizeMode.None;

            SourceGrid.Cells.Views.Cell cell;
            // As in the adjustment grid, case n configures column n + 1. Cases 2 and 3 therefore
            // set up columns 3 and 4, the columns Load fills with checkbox cells.
            for (int ii = 0; ii < this.gridInterpolSettings.ColumnsCount - 1; ii++)
            {
                this.colHeadersInterpolSettings[ii + 1] = new SourceGrid.Cells.ColumnHeader();
                this.colHeadersInterpolSettings[ii + 1].AddController(colHeaderClickEvent);
                this.colHeadersInterpolSettings[ii + 1].AddController(ttController);

                EditorBase tb1 = null;

                ViewBase vb = new SourceGrid.Cells.Views.Cell();
                switch (ii)
                {
                    case 0: //ID
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.MaxLength = 1;

                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridInterpolSettings.Columns[ii + 1].MinimalWidth = 60;
                        gridInterpolSettings.Columns[ii + 1].Width = 60;
                        break;
                    case 1: //Designation
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.MaxLength = width1stColumn;
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;

                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridInterpolSettings.Columns[ii + 1].MinimalWidth = 80;
                        gridInterpolSettings.Columns[ii + 1].Width = stdWidthCheckBoxCell;
                        break;
                    // Interpol and Rounding are read-only bool editors shown through CheckBox
                    // views.
                    case 2: //Interpol
                    case 3: //Rounding
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(bool));
                        vb = new SourceGrid.Cells.Views.CheckBox();
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridInterpolSettings.Columns[ii + 1].MinimalWidth = minimalWidthCheckBoxCell;
                        gridInterpolSettings.Columns[ii + 1].Width = stdWidthCheckBoxCell;
                        break;
                    // Output value is a read-only text column. Load fills it with translated text,
                    // not with an attribute.
                    case 4: //Output value
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.MaxLength = width1stColumn;
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridInterpolSettings.Columns[ii + 1].MinimalWidth = maximalWidthCheckBoxCell;
                        gridInterpolSettings.Columns[ii + 1].Width = 150;
                        break;
                    case 5: //Remarks
                        tb1 = new SourceGrid.Cells.Editors.TextBox(typeof(string));
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.MaxLength = width1stColumn;
                        vb.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                        ((SourceGrid.Cells.Editors.TextBox)tb1).Control.ReadOnly = true;
                        gridInterpolSettings.Columns[ii + 1].MinimalWidth = maximalWidthCheckBoxCell;
                        gridInterpolSettings.Columns[ii + 1].Width = 150;
                        break;
                }

                // The index equals the grid column, as in the adjustment grid, because Load reads
                // cellEditorsInterpolSettings[ii].
                this.cellEditorsInterpolSettings[ii + 1] = tb1;
                this.cellViewsInterpolSettings[ii + 1] = vb;

                SourceGrid.Cells.Views.Cell cv = new SourceGrid.Cells.Views.ColumnHeader();
                cv.TextAlignment = vb.TextAlignment;
                colHeadersInterpolSettings[ii + 1].View = cv;
                colHeadersInterpolSettings[ii + 1].AutomaticSortEnabled = false;
                #endregion
            }
            //Set the ColumnNames (Headers)
            GridEventController.SetGridColHeader(gridBase, ref colHeadersInterpolSettings, this._parent, "para_colGridInterpolSettings");

            // Column 0 of each interpolation row clones this row header view from slot 0.
            cell = new SourceGrid.Cells.Views.RowHeader();
            cell.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            this.cellViewsInterpolSettings[0] = cell;

            gridBase.ResumeLayout();
            this.gridInterpolSettings.Refresh(); //update display after data changes

            Application.DoEvents();
            LoadInterpolSettingsGridLine(gridBase);
        }
        /// <summary>
        /// Appends one row per child node of lnaus/settings/interpolation, or leaves only the
        /// header if that element is missing. Row jj shows node jj - 1.
        /// </summary>
        private void LoadInterpolSettingsGridLine(SourceGrid.Grid grid)
        {
            XmlDocument doc = new XmlDocument();
            string text = Resources.XML_LnausOptions;
            doc.LoadXml(text);
            XmlNode parentNode = doc.SelectSingleNode("lnaus/settings/interpolation");
            if (parentNode == null)
                return;   
            
            var rowHeaderClickEvent = new RowHeaderClickEvent(grid, GetCallbackMethod_SelectionChanged()); 
            var cellClickEvent = new CellClickEvent(grid, GetCallbackMethod_SelectionChanged());
            var ttController = new ToolTipText();
            int jj = 1;
            foreach (XmlNode node in parentNode)
            {
                this.gridInterpolSettings.Rows.Insert(jj);
                for (int ii = 0; ii < this.gridInterpolSettings.ColumnsCount; ii++)
                {
                    // Columns 3 and 4 hold checkbox cells; all others are plain cells.
                    if (ii >= 3 && ii <=4)
                    {
                        this.gridInterpolSettings[jj, ii] = new SourceGrid.Cells.CheckBox();
                    }
                    else
                    {
                        this.gridInterpolSettings[jj, ii] = new SourceGrid.Cells.Cell();
                    }
                    this.gridInterpolSettings[jj, ii].Editor = this.cellEditorsInterpolSettings[ii];
                    // Only text cells after column 0 have EnableEdit set here, from the TextBox
                    // ReadOnly flag; checkbox cells keep whatever their shared editor already has.
                    if (this.gridInterpolSettings[jj, ii].GetType() != typeof(SourceGrid.Cells.CheckBox) && ii > 0) //first column = ID is constant
                    {
                          this.gridInterpolSettings[jj, ii].Editor.EnableEdit = !((SourceGrid.Cells.Editors.TextBox)this.gridInterpolSettings[jj, ii].Editor).Control.ReadOnly;
                    }
                    if (ii >= this.gridInterpolSettings.FixedColumns)
                    {
                        this.gridInterpolSettings[jj, ii].Editor.AllowNull = true;
                    }

                    // The grey or white choice follows cboAdjTypeInt.Tag, using the same rule as
                    // the adjustment grid: null greys every row, and otherwise a row is grey when
                    // its jj - 1 is listed.
                    if (cboAdjTypeInt.Tag == null || ((int[])cboAdjTypeInt.Tag).Contains(jj - 1))
                    {
                        cellViewsInterpolSettings[ii].BackColor = System.Drawing.Color.Gray;

                    }
                    else
                    {
                        cellViewsInterpolSettings[ii].BackColor = System.Drawing.Color.White;
                    }

                    // Each cell gets its own clone of the column view, carrying this row's colour.
                    this.gridInterpolSettings[jj, ii].View = (SourceGrid.Cells.Views.IView)cellViewsInterpolSettings[ii].Clone();

                    if (ii < this.gridInterpolSettings.FixedColumns)
                    {
                        this.gridInterpolSettings[jj, ii].AddController(rowHeaderClickEvent);                           
                    }
                    else
                    {
                        this.gridInterpolSettings[jj, ii].AddController(cellClickEvent);
                    }

                    //Special settings for interpolation
                    if (jj == 2 && ii == 3)
                    {
                        // Only the Interpol cell of row 2 (node 1) gets the tooltip controller;
                        // its text is set below only when that flag is true.
                        this.gridInterpolSettings[jj, ii].AddController(ttController);
                    }
                }
                try
                {
                    this.gridInterpolSettings[jj, 1].Value = node.Attributes["Id"].InnerText;
                    this.gridInterpolSettings[jj, 2].Value = MainWindowBase.TranslateTextUI(this._parent, "para_cellGridInterpolSettingsName" + (jj - 1));
                    // The Interpol and Rundung attributes are true only when their text is exactly
                    // "True".
                    this.gridInterpolSettings[jj, 3].Value = (node.Attributes["Interpol"].Value == "True");

                    if (jj == 2 && (bool)(this.gridInterpolSettings[jj, 3].Value))
                    {
                        this.gridInterpolSettings[jj, 3].ToolTipText = MainWindowBase.TranslateTextUI(this._parent, "para_cellGridInterpolSettingsTooltip" + (jj - 1));
                    }                    
                                        
                    this.gridInterpolSettings[jj, 4].Value = (node.Attributes["Rundung"].Value == "True");
                    // Columns 5 and 6 are filled from the translation keys for result and note,
                    // with the suffix jj - 1.
                    this.gridInterpolSettings[jj, 5].Value = MainWindowBase.TranslateTextUI(this._parent, "para_cellGridInterpolSettingsResult" + (jj - 1));
                    this.gridInterpolSettings[jj, 6].Value = MainWindowBase.TranslateTextUI(this._parent, "para_cellGridInterpolSettingsNote" + (jj - 1));
                }
                catch (Exception e)
                {
                    // Failures are logged as warnings; the row keeps the values written before the
                    // failure, and loading goes on with the next node.
                    Output.WriteWarning(_debug, e.Message, e.StackTrace);
                }

                // Advances for every node, including failed ones, so each row number stays tied to
                // its node's position.
                jj++;
            }
        }
        #endregion
        #endregion
    }

}
