/*
 * Holds the state shared by every GridEdit and the SourceGrid cell controllers that turn grid
 * events into calls on the owning control. Each controller keeps a reference to its GridEdit and
 * handles key presses, edit start and end, value changes and focus changes. Most of them map the
 * cell's grid row and column back to a file line index and an attribute index through the
 * control's own mapping methods. On a value change, a copy of the file line taken before the edit
 * goes into the edit history first; only then is the new value written into the line. Because
 * these fields are static, the resource manager and the copied lines are shared by all instances.
 */
using DevAge.ComponentModel.Validator;
using SourceGrid;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.fileeditor
{
	public partial class GridEdit : UserControl
	{

		#region fields

        /// <summary>
        /// Strings are looked up under the Localization.Language base name in the executing
        /// assembly's resources. Since the field is static, one manager serves every GridEdit.
        /// </summary>
        private static ResourceManager _langResx = new ResourceManager("dortavel.geodesy.fileeditor.Localization.Language", Assembly.GetExecutingAssembly());

        private static Thread WaitingForCellSelection = null;

        // clipboard static fields
        private static List<FileLine> _copiedLines = new List<FileLine>();
        /// <summary>
        /// The copied lines are kept together with the format they were copied from. Being static,
        /// both are shared by every GridEdit in the process.
        /// </summary>
        private static FileFormat _copiedFormat = null;

        /// <summary>
        /// Contient la definition des cellules de la grille pour un type de ligne donné
        /// </summary>
        private struct LineTypeCellsDefinition
        {
            private FileAttribute[] _columns;
            public FileAttribute[] Columns { get { return _columns; } }
            private ViewBase[] _cellViews;
            public ViewBase[] CellViews { get { return _cellViews; } }
            private EditorBase[] _cellEditors;
            public EditorBase[] CellEditors { get { return _cellEditors; } }
            private SourceGrid.Cells.ColumnHeader[] _colHeaders;
            public SourceGrid.Cells.ColumnHeader[] ColHeaders { get { return _colHeaders; } }
            
            /// <summary>
            /// The constructor stores the four arrays as given, and the getters return those same
            /// array references. Callers can therefore still change the array contents, but not
            /// swap out the arrays themselves.
            /// </summary>
            public LineTypeCellsDefinition(FileAttribute[] columns, ViewBase[] cellViews, EditorBase[] cellEditors, SourceGrid.Cells.ColumnHeader[] colHeaders)
            {
                _columns = columns;
                _cellViews = cellViews;
                _cellEditors = cellEditors;
                _colHeaders = colHeaders;
            }
        }

		#endregion

		#region managed events

		/// <summary>
		/// Description of KeyEvent, manages keyboards action in the grid.
		/// </summary>
		public class KeyEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
			private GridEdit _gridControl;
			
			public KeyEvent( GridEdit gridControl ): base()
			{
				this._gridControl = gridControl;
			}
			
			//Occure on key down on a cell
			public override void OnKeyDown(CellContext sender, KeyEventArgs e)
			{
				// The base controller runs first. The Home and End handling below then sets
				// Handled, so those keys count as consumed.
				base.OnKeyDown(sender, e);

				//Begin of line
				if (e.KeyCode == Keys.Home)
				{
					// Home jumps to the first non-fixed row at column 1. Column 0 holds the row
					// label that the other methods read, for example the line number that GoTo
					// matches against.
					_gridControl.grid.Selection.Focus(new Position(_gridControl.grid.FixedRows, 1), true);
					e.Handled = true;
				}
				//End of line
				else if (e.KeyCode == Keys.End)
				{
					// End goes to the very last cell of the grid, not to the end of the current
					// row.
					_gridControl.grid.Selection.Focus(new Position(_gridControl.grid.RowsCount - 1, _gridControl.grid.ColumnsCount - 1), true);
					e.Handled = true;
				}
				else if (!sender.IsEditing())
				{
					// Enter starts editing only when the cell is not already being edited. If
					// StartEdit throws, the exception is swallowed and the key stays unhandled.
					if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
					{
						try
						{
							sender.StartEdit();
							e.Handled = true;
						}
						catch (Exception /*ex*/)
						{
						}
					}
				}

                // This check runs after the branches above. The key code is cast to a char and
                // passed to the control's own OnKeyPress.
                if (e.KeyCode == Keys.Pause)
                {
                    _gridControl.OnKeyPress(new KeyPressEventArgs((char)e.KeyCode));
                }
			}

            public override void OnKeyPress(CellContext sender, KeyPressEventArgs e)
            {
                bool isReadOnly = false;
                // The types are compared exactly, so a subclass of CheckBox, TextBox or
                // NumericUpDown does not count as read-only here. For a read-only cell the key
                // ends any edit and never reaches the base handler, so typing does not start an
                // edit.
                if (sender.Cell.GetType() == typeof(SourceGrid.Cells.CheckBox) ||
                    (sender.Cell.Editor.GetType() == typeof(SourceGrid.Cells.Editors.TextBox) && ((SourceGrid.Cells.Editors.TextBox)sender.Cell.Editor).Control.ReadOnly) ||
                    (sender.Cell.Editor.GetType() == typeof(SourceGrid.Cells.Editors.NumericUpDown) && ((SourceGrid.Cells.Editors.NumericUpDown)sender.Cell.Editor).Control.ReadOnly))
                {
                    isReadOnly = true;
                }
                
                if (isReadOnly)
                {
                    sender.EndEdit(true);
                }
                else
                {
                    base.OnKeyPress(sender, e);
                }
            }
		}

        private class EditStartedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private GridEdit _gridControl;

            public EditStartedEvent(GridEdit gridControl)
            {
                this._gridControl = gridControl;
            }

            public override void OnEditStarted(CellContext sender, EventArgs e)
            {
                base.OnEditStarted(sender, e);
                // Pending window messages are processed before the control is told. The event
                // carries null texts and a line index of -1; only the cell position and value are
                // reported.
                Application.DoEvents();
                _gridControl.OnCellEditStarted(new GridCellEventArgs(sender.Position.Row, sender.Position.Column, null, null, null, -1, sender.Value));
            }

        }

        private class EditEndedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private GridEdit _gridControl;

            public EditEndedEvent(GridEdit gridControl)
            {
                this._gridControl = gridControl;
            }

            public override void OnEditEnded(CellContext sender, EventArgs e)
            {
                base.OnEditEnded(sender, e);
                // As for edit start, messages are pumped first, then only the position and the
                // final cell value are reported.
                Application.DoEvents();
                _gridControl.OnCellEditEnded(new GridCellEventArgs(sender.Position.Row, sender.Position.Column, null, null, null, -1, sender.Value));
            }

        }

		/// <summary>
		/// Manages value changement in a cell
		/// </summary>
        private class ValueChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
            private GridEdit _gridControl;

			public ValueChangedEvent( GridEdit gridControl ): base()
			{
				this._gridControl = gridControl;
			}
			
			public override void OnValueChanged(CellContext sender, EventArgs e)
			{
				base.OnValueChanged(sender, e);

				// The attribute index depends on the row as well as the column, because each row's
				// file line has its own line type and attribute list.
				int iLine = _gridControl.GetFileLineFromGridRow(sender.Position.Row);
				FileLine line = (FileLine)_gridControl.FileManager.Lines[iLine];
				int iAttribute = _gridControl.GetFileAttrIndexFromGridColumn(sender.Position.Row, sender.Position.Column);

                // The history entry holds a copy of the line taken before SetAttribute below, so
                // it keeps the value as it was before the edit. Swapping these two steps would
                // record the new value instead.
                GridHistory.HistoryOperation editOp = new GridHistory.HistoryOperation(GridHistory.HistoryOperationType.EditValue,
                    (FileLine)line.Copy(), iLine, iAttribute, _gridControl.grid.Selection.GetSelectionRegion());
                _gridControl.History.AddOperation(editOp);

                line.SetAttribute(iAttribute, sender.Value);
				// The identifier is looked up without creating it. If the line has none, the text
				// of the row's column 0 cell is used, or an empty string when that cell is empty.
				object ident = line.GetAttributeByKey(KeyAttribute.Ident, false);
				if (ident == null)
				{
                    if (_gridControl.grid[sender.Position.Row, 0].Value != null)
                        ident = _gridControl.grid[sender.Position.Row, 0].Value.ToString();
                    else
                        ident = "";
				}
				FileAttribute attr = line.Type.Attributes[iAttribute];
				object attrName = attr.Description;
				if (attrName == null)
				{
					attrName = "";
				}

                // The CAD view is refreshed only when the edited attribute is the identifier or a
                // geometric one, and only if a CAD control is attached.
                if (attr.Key == KeyAttribute.Ident || FileAttribute.IsGeometric(attr.Key))
                {
                    if (_gridControl._cadControl != null)
                    {
                        _gridControl.UpdateCadObject(iLine);
                    }
                }

                try
                {
                   // Any exception thrown by a handler of the value-changed event is swallowed, so
                   // the edit itself is kept.
                   _gridControl.OnCellValueChanged(new GridCellEventArgs(sender.Position.Row, sender.Position.Column, ident.ToString(), attrName.ToString(), line.Type.Description, iLine, sender.Value));
                }
                catch (Exception /*ex*/) { }
			}
		}

        /// <summary>
        /// Updates the status bar and position an event
        /// </summary>
        private class FocusChangedEvent : SourceGrid.Cells.Controllers.ControllerBase
        {
            private GridEdit _gridControl;

            public FocusChangedEvent(GridEdit gridControl)
            {
                _gridControl = gridControl;
            }

            public override void OnFocusEntered(CellContext sender, EventArgs e)
            {
                // Focus changes are reported only while the GridEdit itself has focus.
                if (!_gridControl.Focused)
                {
                    return;
                }
                base.OnFocusEntered(sender, e);
                try
                {
                    int iLine = _gridControl.GetFileLineFromGridRow(sender.Position.Row);
                    int iAttribute = _gridControl.GetFileAttrIndexFromGridColumn(sender.Position.Row, sender.Position.Column);
                    FileLine line = (FileLine)_gridControl.FileManager.Lines[iLine];

                    // The label is the row's column 0 text, plus the trimmed identifier when the
                    // line has one. For example, row label "12" with identifier "P1  " gives "12
                    // (P1)". A null label throws, and the catch below silences it.
                    string sLine = _gridControl.grid[sender.Position.Row, 0].Value.ToString();
                    object ident = line.GetAttributeByKey(KeyAttribute.Ident, false);
                    if (ident != null)
                    {
                        sLine = sLine + " (" + ident.ToString().TrimEnd() + ")";
                    }

                    // A column past the line's last attribute, which can happen on rows whose line
                    // type has fewer attributes, reports nothing.
                    if (iAttribute > line.Type.Attributes.Count - 1)
                    {
                        return;
                    }

                    if (iAttribute > -1 && iAttribute < line.Type.Attributes.Count)
                    {
                        string sAttr = line.Type.Attributes[iAttribute].Description;
                        _gridControl.OnCellFocusChanged(new GridCellEventArgs(sender.Position.Row, sender.Position.Column, sLine, sAttr, line.Type.Description, iLine, sender.Value));
                    }
                }
                catch (Exception /*ex*/) { }
            }
        }

		/// <summary>
		/// Manages beginnings of edition
		/// </summary>
        private partial class CellClickEvent : SourceGrid.Cells.Controllers.ControllerBase
		{
            private GridEdit _gridControl;
			
			public CellClickEvent( GridEdit gridControl ): base()
			{
				this._gridControl = gridControl;
			}
			
			/// <summary>
			/// This override has no body and does not call the base, so a mouse down through this
			/// controller does nothing.
			/// </summary>
			public override void OnMouseDown(CellContext sender, MouseEventArgs e)
			{
			}
		}

		#endregion
    }
}
