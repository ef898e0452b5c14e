/*
 * Declares the parameter window's exception type, its enumerations and column-number tables, and
 * the event controllers it attaches to its SourceGrid grids. The controllers derive from
 * GridEventController classes and pass their grid and selection callbacks on to those base
 * classes. CellClickEvent is the only one that adds behaviour. It finds the owning
 * ParametersWindow by walking up the control parents, then forwards value changes from the points,
 * instrument-correction and measurement-selection grids to the window's handlers. A private
 * delegate taking one object is also declared for the points-count section.
 */
using System;
using System.Windows.Forms;


using SourceGrid;
using System.Drawing;


namespace dortavel.geodesy.geosuite.transformer.lnaus
{
    /// <summary>
    /// Exception for parameter-window failures; both constructors prefix the message, so the
    /// message "no file" becomes "ParamWindowException !! no file".
    /// </summary>
    public class ParamWindowException : Exception
    {
        public ParamWindowException(string message)
            : base("ParamWindowException !! " + message)
        {
        }

        /// <summary>
        /// obj must be a ParametersWindow, or the cast throws InvalidCastException. The message
        /// puts the runtime type name of the window's transformer between the prefix and "!!".
        /// </summary>
        public ParamWindowException(Object obj, string message)
            : base("ParamWindowException, " + ((ParametersWindow)obj).UI.GetTransformer().GetType().Name + " !! " + message)
        {
        }
   }

    public partial class ParametersWindow : Form, ParamWinAbstract
    {
        /// <summary>
        /// Both fields are static and therefore shared by every ParametersWindow instance.
        /// </summary>
        private static bool _debug = true;
        private static  int _counterResize = 0;

        #region ***** Enumerations *****

        //
        // EventHandler types.
        // 
        public enum EventHandlerType {Click, DoubleClick, Pressed, Down, Up, Enter, Leave,
                                      /// <summary>
                                      /// Opening is pinned to 10, so the members after it are
                                      /// Closing 11, Closed 12, Clicked 13, ItemClicked 14 and
                                      /// MouseWheel 15. The earlier members count from Click 0 to
                                      /// TextChanged 8, which leaves 9 unused.
                                      /// </summary>
                                      SelectedIndexChanged, TextChanged, Opening = 10, Closing, Closed,
                                      Clicked, ItemClicked, MouseWheel};

        //
        // FileState
        // 
        public enum FileState {Undefined, Modified, Refreshed, Initialized};

        #endregion

        /// <summary>
        /// Holds one enum per grid naming its columns; each enum numbers from 1, so casting a
        /// member to int gives that number, e.g. (int)Points.Altitude is 7.
        /// </summary>
        internal class GridColumns
        {
            public GridColumns()
            {
            }

            public enum Points
            {
                LineId=1,
                FixedPoint = 2,
                NBIdent = 3,
                PointNumber = 4,
                PointSign = 5,
                PointDescription = 6,
                Altitude = 7
            }

            public enum CorrInstr
            {
                InstrumentId = 1,
                DateTimeOfStart = 2,
                DateTimeOfEnd = 3,
                InstrumentTilt = 4
            }

            public enum CalibrLevelPoles
            {
                LevelPoleId = 1,
                Scale = 2,  
                Dilatation = 3,
                Offset = 4
            }

            public enum MeasSel
            {
                MeasureId = 1,
                Accepted = 2,
                StartingPoint = 3,
                EndPoint = 4,
                Observation = 5,
                Kilometrage = 6
            }

            public enum SettingsOutput
            {
                OptionId = 1,
                TypeName = 2,
                Protocol = 3,
                Fascicle = 4,
                Resultfile = 5,
                Ltopfile = 6,
                Plotfile = 7,
                Comment = 8
            }

            public enum SettingsInterpol
            {
                OptionId = 1,
                TypeName = 2,
                Interpolation = 3,
                Rounding = 4,
                Result = 5,
                Comment = 6
            }

            /// <summary>
            /// Offset, Scale and Dilatation are 2, 3, 4 here but 4, 2, 3 in CalibrLevelPoles, so
            /// members of one enum cannot stand in for the other.
            /// </summary>
            public enum SettingsCorrLevelPole
            {
                OptionId = 1,
                Offset = 2,
                Scale = 3,
                Dilatation = 4,
                Line = 5,
                Comment = 6
            }
        }
    
        #region ***** Grids instantiation *****

        //**************************************************
        //** KeyEvent class
        //**************************************************
        class KeyEvent : GridEventController.GridKeyEvent
        {
            #region constructor

            private GridBase _gridControl;

            public KeyEvent(SourceGrid.Grid gridControl)
                : base(gridControl)
            {
                // The explicit cast throws InvalidCastException at construction if the grid is not
                // a GridBase.
                _gridControl = (GridBase)gridControl;
            }
        #endregion
        }

        /**************************************************
         * CellClickEvent class
         *************************************************/
        class CellClickEvent : GridEventController.GridCellClickEvent
        {
            #region constructor
            private SourceGrid.Grid _gridControl;

            private GridEventController.Selection_SelectionChanged_Callback _selection_SelectionChanged_Callback;
            private UpdatePointsCountCallback _updatePointsCountCallback;

            public CellClickEvent(SourceGrid.Grid gridControl,
                                  GridEventController.Selection_SelectionChanged_Callback selection_SelectionChanged_Callback,
                                  UpdatePointsCountCallback updatePointsCountCallback)
                : base(gridControl, selection_SelectionChanged_Callback, updatePointsCountCallback)
            {
                // The arguments are kept here as well as being handed to the base class.
                _gridControl = gridControl;

                _selection_SelectionChanged_Callback = selection_SelectionChanged_Callback;
                _updatePointsCountCallback = updatePointsCountCallback;
            }

            /// <summary>
            /// Overload for grids that report no points count; it chains with null as the
            /// points-count callback.
            /// </summary>
            public CellClickEvent(SourceGrid.Grid gridControl,
                      GridEventController.Selection_SelectionChanged_Callback selection_SelectionChanged_Callback)
                : this(gridControl, selection_SelectionChanged_Callback, null) { }

            #endregion

            /// <summary>
            /// Runs the base handling first, then finds the owning window, because the grids to
            /// compare against are fields of that window. Changes that arrive while no editor is
            /// active are dropped, unless the cell is a CheckBox.
            /// </summary>
            public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
            {
                base.OnValueChanged(sender, e);
                ParametersWindow parentWindow = null;

                // The grid sits at varying depths inside containers, so ancestors four to nine
                // levels up are tested in turn. The test is for the exact ParametersWindow type,
                // so a subclass would not match; if no level matches, the change is ignored.
                if (_gridControl.Parent.Parent.Parent.Parent.GetType() == typeof(ParametersWindow))
                    parentWindow = (ParametersWindow)_gridControl.Parent.Parent.Parent.Parent;
                else if (_gridControl.Parent.Parent.Parent.Parent.Parent.GetType() == typeof(ParametersWindow))
                    parentWindow = (ParametersWindow)_gridControl.Parent.Parent.Parent.Parent.Parent;
                else if (_gridControl.Parent.Parent.Parent.Parent.Parent.Parent.GetType() == typeof(ParametersWindow))
                    parentWindow = (ParametersWindow)_gridControl.Parent.Parent.Parent.Parent.Parent.Parent;
                else if (_gridControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent.GetType() == typeof(ParametersWindow))
                    parentWindow = (ParametersWindow)_gridControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent;
                else if (_gridControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.GetType() == typeof(ParametersWindow))
                    parentWindow = (ParametersWindow)_gridControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent;
                else if (_gridControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.GetType() == typeof(ParametersWindow))
                    parentWindow = (ParametersWindow)_gridControl.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent.Parent;
                else
                    return;

                //
                // Checkbox clic change state immediately. It means clic always causes changeValue Event, 
                // even if there is already a comboBox editing on the grid.
                // We have to manage this special case now.
                //
                if (!sender.Cell.Editor.IsEditing  &&
                      sender.Cell.GetType() != typeof(SourceGrid.Cells.CheckBox))
                    return;


                // Changes in the adjustment, interpolation, level-pole correction and calibration
                // grids end here without a refresh. The points, instrument-correction and
                // measurement-selection grids forward the cell position to the window, with false
                // as the third argument. A disabled grid, or one whose name matches none of these,
                // skips every branch and only refreshes.
                if (_gridControl.Enabled  && 
                      _gridControl.Name == parentWindow.gridAdjSettings.Name)
                {
                    return;
                }
                if (_gridControl.Enabled  &&
                       _gridControl.Name == parentWindow.gridInterpolSettings.Name)
                {
                    return;
                }
                else if (_gridControl.Enabled  &&
                    _gridControl.Name == parentWindow.gridCorrLevelPoleSettings.Name)
                {
                    return;
                }
                else if (_gridControl.Enabled  &&
                          _gridControl.Name == parentWindow.gridPoints.Name)
                {
                    parentWindow.GridPoints_OnValueChanged(_gridControl, 
                                                           sender.Position, 
                                                           false);
                }
                else if (_gridControl.Enabled  && 
                    _gridControl.Name == parentWindow.gridCorrInstr.Name)
                {
                    parentWindow.GridCorrInstr_OnValueChanged(_gridControl, sender.Position, false);
                }
                else if (_gridControl.Enabled && _gridControl.Name == parentWindow.gridCalibrLevelPoles.Name)
                {
                    return;
                }
                else if (_gridControl.Enabled  &&
                          _gridControl.Name == parentWindow.gridMeasSel.Name)
                {
                    parentWindow.GridMeasSel_OnValueChanged(_gridControl, 
                                                             sender.Position, 
                                                             false);
                }

                // Repaints the grid and processes the pending window messages, so the new value
                // shows before the handler returns.
                _gridControl.Refresh();
                Application.DoEvents();
            }

            /// <summary>
            /// Empty override: the base class's edit-starting handling is not called and e is not
            /// touched.
            /// </summary>
            public override void OnEditStarting(SourceGrid.CellContext sender, 
                                                System.ComponentModel.CancelEventArgs e)
            {
           
             }

            /// <summary>
            /// Sets the background of the cell in every column of the given row, and row must be a
            /// valid row index of grid. With 5 columns, cells 0 to 4 of that row are changed.
            /// </summary>
            internal static void SetBackColorOfRow(SourceGrid.Grid grid, 
                                                 int row, 
                                                 Color color)
            {
                for (int col = 0; col < grid.Columns.Count; col++)
                {
                    grid[row, col].View.BackColor = color;
                }
            }
        }
        /**************************************************
        * ColumnHeaderClickEvent class
        *************************************************/
        class ColumnHeaderClickEvent : GridEventController.GridColumnHeaderClickEvent
        {
            #region constructor
            private SourceGrid.Grid _gridControl;

            private GridEventController.Selection_SelectionChanged_Callback _selection_SelectionChanged_Callback;

            /// <summary>
            /// Passes the grid and callback to the base class, keeps its own copies and adds no
            /// behaviour.
            /// </summary>
            public ColumnHeaderClickEvent(SourceGrid.Grid gridControl,
                                          GridEventController.Selection_SelectionChanged_Callback selection_SelectionChanged_Callback)
                : base(gridControl, selection_SelectionChanged_Callback)
            {
                _gridControl = gridControl;
                _selection_SelectionChanged_Callback = selection_SelectionChanged_Callback;
            }
            #endregion
        }
        /**************************************************
        * RowHeaderClickEvent class
        *************************************************/
        class RowHeaderClickEvent : GridEventController.GridRowHeaderClickEvent
        {
            #region constructor
            private SourceGrid.Grid _gridControl;
            private GridEventController.Selection_SelectionChanged_Callback _selection_SelectionChanged_Callback;

            /// <summary>
            /// Same pattern as ColumnHeaderClickEvent: base handling only, plus stored copies of
            /// the arguments.
            /// </summary>
            public RowHeaderClickEvent(SourceGrid.Grid gridControl,
                                       GridEventController.Selection_SelectionChanged_Callback selection_SelectionChanged_Callback)
                : base(gridControl, selection_SelectionChanged_Callback)
            {
                _gridControl = gridControl;
                _selection_SelectionChanged_Callback = selection_SelectionChanged_Callback;
            }
            #endregion
        }
        
        #endregion

        #region ***** Count points of Ltop *****

          // Delegate
        private delegate void AnalyzePointsCountCallback(object param);

        #endregion
    }
}
