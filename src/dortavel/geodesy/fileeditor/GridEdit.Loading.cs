/*
 * Builds the grid editor from a file format definition, fills it with a file's lines, and keeps
 * CAD drawing layers in step with file rows. InitGrid turns each line type's attributes into
 * column headers, cell views and editors and stores them in _cellsDefs under the line type name.
 * LoadFile, LoadHeader and LoadLine then read those stored definitions, so InitGrid has to run
 * first. GetCadLayers finds or creates layers for the parent window, and UpdateCadObject rebuilds
 * one row's drawing entity in them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Threading;

using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Virtual;
using SourceGrid.Cells.Views;

using SourceGrid;

using System.Collections;
using DevAge.ComponentModel.Converter;
using dortavel.geodesy.drawing;

using System.Text.RegularExpressions;
using DevAge.ComponentModel.Validator;
using dortavel.geodesy.fileeditor.formats;

using System.Runtime.InteropServices;
using DevAge.ComponentModel;

namespace dortavel.geodesy.fileeditor
{
	public partial class GridEdit : System.Windows.Forms.UserControl
	{
		#region CAD

		/// <summary>
		/// Returns null when there is no CAD control or format. Otherwise it returns the vector
		/// layer first for coordinate differences, then the point layer. With createIfNone false, a
		/// slot holds null where that layer does not exist yet. Other file types give an empty
		/// array.
		/// </summary>
		Layer[] GetCadLayers(bool createIfNone) {
			List<Layer> list=new List<Layer>();
			if (_cadControl == null || _fileFmt==null) return null;

			// The layer names carry the parent form's handle, so each editor window gets its own
			// layers. ParentForm must be set for this line to work.
			string layerPrefix = this.ParentForm.Handle.ToString() + "_";
			string layerName;
			// Indices 1 and 2 are used below, so the gradient needs at least three colors.
			Color[] colorGradient = ColorSchemes.GetRandomColorGradient(_cadControl.GetDrawingBackColor());

			if (this.FileManager.Format.FileType == FileType.CoordinateDifferences) {
				layerName = layerPrefix + "DrawVector";
				Layer layer = _cadControl.GetLayer(layerName);
				if (layer == null && createIfNone) {
					layer = _cadControl.AddLayer(layerName, typeof(DrawVector), new LayerStyle(
						colorGradient[2], //Pen color
						1, //Pen width
						System.Drawing.Drawing2D.DashStyle.Solid, //Pen dash style
						null, //Pen dash pattern
						colorGradient[2], //Brush color
						Color.Transparent, //Background color
						LayerStyle.GetDefaultFontStyle(typeof(DrawVector)),  //FontStyle
						new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.VectorLength2D, LayerStyle.DataUnit.mm), //content of labels
						1  //scale factor rescaling
					), false, dortavel.geodesy.drawing.Properties.Settings.Default.AutoShowLabels == 1 ? true : false);
					// The scale factor is set only when the vector layer is first created, so a
					// layer that already exists keeps its own factor.
					layer.SetScaleFactor(100);
				}
				list.Add(layer);
			}

			// Coordinate differences pass both checks, so they get a vector layer and a point
			// layer.
			if (this.FileManager.Format.FileType == FileType.Coordinates || this.FileManager.Format.FileType == FileType.CoordinateDifferences) {
				layerName =layerPrefix + "DrawPoint";
				Layer layer = _cadControl.GetLayer(layerName);
				if (layer == null && createIfNone) {
					layer=_cadControl.AddLayer(layerName, typeof(DrawPoint), new LayerStyle(
						colorGradient[1], //Pen color
						1, //Pen width
						System.Drawing.Drawing2D.DashStyle.Solid, //Pen dash style
						null, //Pen dash pattern
						colorGradient[1], //Brush color
						Color.Transparent, //Background color
						LayerStyle.GetDefaultFontStyle(typeof(DrawPoint)),  //FontStyle
						new LayerStyle.LayerLabelContent(LayerStyle.LayerLabelValue.Ident), //content of labels
						1  //scale factor rescaling
					), false, dortavel.geodesy.drawing.Properties.Settings.Default.AutoShowLabels == 1 ? true : false);
				}
				list.Add(layer);
			}

			return list.ToArray();
		}

		/// <summary>
		/// Only layers that already exist are touched. For each one the row's old entity is removed
		/// and deselected, then rebuilt from the file manager for that layer's geometry, added back
		/// and selected. fileRow is zero-based, so fileRow 4 gets the default name "(#5)".
		/// </summary>
		internal void UpdateCadObject(int fileRow) {
			Layer[] cadLayer = GetCadLayers(false);
			if (cadLayer != null && _cadControl!=null) {
				for (int i = 0; i < cadLayer.Length; i++) {
					Layer layer = cadLayer[i];
					if (layer != null) {
						// Removing before adding keeps the row from being drawn twice.
						layer.RemoveEntity(layer.geometry, fileRow);
						_cadControl.DeselectEntity(ref layer, fileRow, false);

						DrawEntity entity = this.FileManager.GetDrawingEntity(layer.geometry, fileRow);
						// A null entity means the row has nothing to draw for this geometry, so it
						// stays removed.
						if (entity != null) {
							if (entity.name == null) entity.name = "(#" + (fileRow + 1).ToString() + ")";
							layer.AddEntity(entity);
							_cadControl.SelectEntity(ref layer, fileRow, false, false);
							_cadControl.Redraw();
						}
					}
				}
			}
		}

		#endregion

		#region Grid

		/// <summary>
		/// Resets the grid to one cell and sets clipboard mode, controllers and the selection
		/// timer. It then builds one LineTypeCellsDefinition per line type, and only main line
		/// types size the grid's columns.
		/// </summary>
		void InitGrid()
		{
			_cellsDefs = new Hashtable();

			// Layout stays suspended until the end of the method, so the many column changes cause
			// one layout pass.
			grid.SuspendLayout();

			// Row height is the main font's height plus 5 pixels of padding.
			grid.DefaultHeight = Properties.Settings.Default.FormatFontMain.Height + 5;
			grid.CustomScrollPosition = new Point(0, 0);
			grid.ResetText();

			grid.Redim(1, 1);

			grid.AllowOverlappingCells = true;
			grid.Selection.FocusStyle = FocusStyle.None;

			SourceGrid.Cells.Controllers.ToolTipText toolTipHeader = new SourceGrid.Cells.Controllers.ToolTipText();
			ColumnHeaderClickEvent columnHeaderClickEvent = new ColumnHeaderClickEvent(this);
			ColumnHeaderDoubleClickEvent columnHeaderDoubleClickEvent = new ColumnHeaderDoubleClickEvent(this);

			// Cell pastes only at the active cell, while Range spreads the clipboard over the
			// selection. Any other value leaves the grid's current clipboard mode as it is.
			switch (_fileFmt.ClipboardPasteMode) {
				case ClipboardPasteMode.None:
					grid.ClipboardMode = SourceGrid.ClipboardMode.None;
					break;
				case ClipboardPasteMode.Cell:
					grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
					grid.ClipboardUseOnlyActivePosition = true;
					break;
				case ClipboardPasteMode.Range:
					grid.ClipboardMode = SourceGrid.ClipboardMode.Paste;
					grid.ClipboardUseOnlyActivePosition = false;
					break;
			}

			grid.Controller.AddController(new KeyEvent(this));
			grid.Selection.SelectionChanged+=new SourceGrid.RangeRegionChangedEventHandler(Selection_SelectionChanged);
			grid.VScrollPositionChanged+=new SourceGrid.ScrollPositionChangedEventHandler(grid_VScrollPositionChanged);

			tmrSelChange.Interval=300;
			tmrSelChange.Tick+=new EventHandler(tmrSelChange_Tick);

			foreach (FileLineType lineType in _fileFmt.LineTypes) {
				FileAttribute[] attributes = lineType.Attributes.ToArray(typeof(FileAttribute)) as FileAttribute[];

				// Slot 0 of each array belongs to the row header column, and attribute i goes to
				// slot i + 1.
				ViewBase[] views = new SourceGrid.Cells.Views.Cell[attributes.Length + 1];
				EditorBase[] editors = new EditorBase[attributes.Length + 1];
				SourceGrid.Cells.ColumnHeader[] colHeaders = new SourceGrid.Cells.ColumnHeader[attributes.Length + 1];

				// A line type with no attributes is still registered, with single-slot arrays that
				// stay empty.
				if (attributes.Length > 0) {

					// The extra column is the row header column.
					if (lineType.MainType) grid.ColumnsCount = _fileFmt.ColumnsCount + 1;

					colHeaders[0] = new SourceGrid.Cells.ColumnHeader("");
					colHeaders[0].AutomaticSortEnabled = false;

					for (int column = 0; column < attributes.Length; column++) {
						colHeaders[column + 1] = new SourceGrid.Cells.ColumnHeader(attributes[column].Description);
						colHeaders[column + 1].AddController(columnHeaderClickEvent);
						colHeaders[column + 1].AddController(columnHeaderDoubleClickEvent);
						colHeaders[column + 1].ToolTipText = attributes[column].Description;
						colHeaders[column + 1].AddController(toolTipHeader);

						EditorBase editor = null;
						switch (attributes[column].DataType) {

							case DataType.Null: //"Null":
								editor = null;
								break;

							case DataType.Int32: //"int32":
								if (attributes[column].ValueMin != null && attributes[column].ValueMax != null) {
									// Spinners are used only when both bounds are given. The
									// constructor takes the maximum before the minimum, and the
									// step is 1.
									editor = new SourceGrid.Cells.Editors.NumericUpDown(typeof(int), (decimal)(int)attributes[column].ValueMax, (decimal)(int)attributes[column].ValueMin, 1);
									break;
								}
								editor = new TextBoxNumeric(typeof(int));
								if (attributes[column].ValueMin != null) editor.MinimumValue = (int)attributes[column].ValueMin;
								if (attributes[column].ValueMax != null) editor.MaximumValue = (int)attributes[column].ValueMax;
								// Text that starts with "=" is evaluated as a math expression, so
								// "=2*3" is stored as a number. PadRight(1) lets an empty string
								// pass Substring(0, 1) without throwing.
								editor.ConvertingObjectToValue += delegate(object sender, ConvertingObjectEventArgs conv) {
									if (conv.Value != null && conv.Value.GetType() == typeof(string) && conv.Value.ToString().PadRight(1).Substring(0, 1) == "=") {
										conv.Value = System.Convert.ToInt32(EvaluateMathExpression(conv.Value.ToString()));
									}
								};

								break;

							case DataType.Double: //"double":
								editor = new TextBoxNumeric(typeof(double));
								if (attributes[column].ValueMin != null) editor.MinimumValue = (double)attributes[column].ValueMin;
								if (attributes[column].ValueMax != null) editor.MaximumValue = (double)attributes[column].ValueMax;
								if (attributes[column].Decimals >= 0) {
									NumberTypeConverter ntc = new NumberTypeConverter(typeof(double));
									// For example, Decimals 3 gives the format "0.000".
									ntc.Format = "0." + (new string('0', attributes[column].Decimals));
									editor.TypeConverter = ntc;
								}
								editor.ConvertingObjectToValue += delegate(object sender, ConvertingObjectEventArgs conv) {
									if (conv.Value != null && conv.Value.GetType() == typeof(string) && conv.Value.ToString().PadRight(1).Substring(0, 1) == "=") {
										conv.Value = EvaluateMathExpression(conv.Value.ToString());
									}
								};
								break;

							case DataType.DoubleOrF: //double or empty or "F"
								// A string editor is used so that empty text and "F" survive. The
								// bounds go in Control.Tag as a two-slot array, minimum then
								// maximum, where null means no bound; the Validating handler reads
								// them.
								editor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
								((SourceGrid.Cells.Editors.TextBox)editor).Control.Tag = new object[2];
								if (attributes[column].ValueMin != null) ((object[])((SourceGrid.Cells.Editors.TextBox)editor).Control.Tag)[0] = (double)attributes[column].ValueMin;
								if (attributes[column].ValueMax != null) ((object[])((SourceGrid.Cells.Editors.TextBox)editor).Control.Tag)[1] = (double)attributes[column].ValueMax;
								if (attributes[column].Decimals >= 0) {
									NumberTypeConverter ntc = new NumberTypeConverter(typeof(double));
									ntc.Format = "0." + (new string('0', attributes[column].Decimals));
									editor.TypeConverter = ntc;
								}
								editor.ConvertingObjectToValue += delegate(object sender, ConvertingObjectEventArgs conv) {
									// A value that starts with "=" is evaluated first. Text that
									// parses as a double is reformatted through the type
									// converter, so with Decimals 2, "1.5" becomes "1.50". Text
									// that does not parse, such as "F", is kept as it is.
									if (conv.Value != null && (string)conv.Value != "") {
										if (conv.Value.GetType() == typeof(string) && conv.Value.ToString().PadRight(1).Substring(0, 1) == "=") {
											conv.Value = EvaluateMathExpression(conv.Value.ToString());
										}
										try {
											Double value = Double.Parse(conv.Value.ToString());
											conv.Value = ((SourceGrid.Cells.Editors.TextBox)sender).TypeConverter.ConvertToString(value);
										} catch (Exception) {conv.Value = Convert.ToString(conv.Value.ToString());}
									}
								};
								((SourceGrid.Cells.Editors.TextBox)editor).Control.Validating += delegate(object sender, System.ComponentModel.CancelEventArgs cancelEvent) {
									// Empty text is accepted. A number outside the Tag bounds
									// cancels the edit, so "-1" against a minimum of 0 is
									// rejected. Text that is not a number passes only if it is "F"
									// or "f".
									object txtBoxValue = ((System.Windows.Forms.TextBox)sender).Text;
									if (txtBoxValue != null && (string)txtBoxValue != "") {
										try {
											double val = Double.Parse(txtBoxValue.ToString());
											if (((object[])((System.Windows.Forms.Control)sender).Tag)[0] != null && val < (double)((object[])((System.Windows.Forms.Control)sender).Tag)[0]) cancelEvent.Cancel = true;
											if (((object[])((System.Windows.Forms.Control)sender).Tag)[1] != null && val > (double)((object[])((System.Windows.Forms.Control)sender).Tag)[1]) cancelEvent.Cancel = true;
										} catch (Exception) {
											if (txtBoxValue.ToString().ToUpper() != "F") {
												cancelEvent.Cancel = true;
											}
										}
									}
								};
								break;

							case DataType.Bool: //"bool":
								// Bool columns have no editor and are shown through the checkbox
								// view chosen below.
								editor = null;
								break;

							case DataType.Date: //"date":
								editor = new SourceGrid.Cells.Editors.DateTimePicker();
								if (attributes[column].ValueMin != null) {
									editor.MinimumValue = ((DateTime)attributes[column].ValueMin);
								}
								if (attributes[column].ValueMax != null) {
									editor.MaximumValue = ((DateTime)attributes[column].ValueMax);
								}
								break;

							case DataType.DateTime: //"datetime":
								editor = new TextBoxUITypeEditor(typeof(DateTime));
								if (attributes[column].ValueMin != null) {
									editor.MinimumValue = ((DateTime)attributes[column].ValueMin);
								}
								if (attributes[column].ValueMax != null) {
									editor.MaximumValue = ((DateTime)attributes[column].ValueMax);
								}

								break;

							case DataType.Time: //"time":
								// Times are shown and parsed only in the 24-hour HH:mm form.
								editor = new TimePicker("HH:mm", new string[] { "HH:mm" });
								if (attributes[column].ValueMin != null) {
									editor.MinimumValue = ((DateTime)attributes[column].ValueMin);
								}
								if (attributes[column].ValueMax != null) {
									editor.MaximumValue = ((DateTime)attributes[column].ValueMax);
								}

								break;

							case DataType.StringList://"stringlist":
								// true makes the list exclusive. The editable variant below passes
								// false, which allows free text besides the listed values.
								editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), attributes[column].ValueList, true);
								break;

							case DataType.EditableStringList: //"editablestringlist":
								editor = new SourceGrid.Cells.Editors.ComboBox(typeof(string), attributes[column].ValueList, false);
								break;

							default://"string":
								// String columns of externally referenced line types get no
								// editor.
								if (!lineType.ExternalReference) {
									editor = new SourceGrid.Cells.Editors.TextBox(typeof(string));
									if (attributes[column].StringPrefix != null) {
										string prefix = attributes[column].StringPrefix;
										// The prefix is forced on every value. With prefix "P",
										// "12" becomes "P12", "P12" stays as it is, and null
										// becomes "P".
										editor.ConvertingObjectToValue += delegate(object sender, ConvertingObjectEventArgs conv) {
											if (conv.Value != null) {
												if (!conv.Value.ToString().StartsWith(prefix)) {
													conv.Value = prefix + conv.Value.ToString();
												}
											} else {
												conv.Value = prefix;
											}
										};
									}
									if (attributes[column].ValueLength > 0) {
										((SourceGrid.Cells.Editors.TextBox)editor).Control.MaxLength = attributes[column].ValueLength;
									}
									if (attributes[column].Regex != null) {
										((SourceGrid.Cells.Editors.TextBox)editor).Control.Tag = attributes[column].Regex;
										((SourceGrid.Cells.Editors.TextBox)editor).Control.Validating += delegate(object sender, System.ComponentModel.CancelEventArgs cancelEvent) {
											// The text is padded with spaces to MaxLength before
											// matching, so a fixed-width pattern can match shorter
											// input. If ValueLength is unset, it pads to the
											// control's default MaxLength.
											if (!System.Text.RegularExpressions.Regex.IsMatch(((System.Windows.Forms.TextBox)sender).Text.PadRight(((System.Windows.Forms.TextBox)sender).MaxLength), ((System.Windows.Forms.TextBox)sender).Tag.ToString())) {
												cancelEvent.Cancel = true;
											}
										};
									}
								}
								break;
						}
						if (editor != null) {
							editor.EnableEdit = !attributes[column].Readonly;
							// Editing starts on F2, on a double click or on any typed key.
							editor.EditableMode = SourceGrid.EditableMode.F2Key | SourceGrid.EditableMode.DoubleClick | SourceGrid.EditableMode.AnyKey;
							// Null is refused only when the attribute's regex is exactly ".".
							editor.AllowNull = (attributes[column].Regex==null) || (attributes[column].Regex != ".");
							editor.AllowStringConversion=true;
						}
						editors[column + 1] = editor;

						ViewBase view = null;
						// Main line types get a view for every column, hidden ones included, so
						// the grid's columns stay aligned. Other line types get none for hidden
						// attributes.
						if (lineType.MainType || attributes[column].Visibility != Visibility.Hidden) {

							if (attributes[column].DataType == DataType.Bool) {
								view = new SourceGrid.Cells.Views.CheckBox();
							} else {
								view = new SourceGrid.Cells.Views.Cell();
							}

							if (attributes[column].DataType != DataType.Null) {
								view.TextAlignment = attributes[column].TextAlignment;
								if (attributes[column].Visibility == Visibility.Small) {
									view.Font = Properties.Settings.Default.FormatFontSmall;
								} else {
									view.Font = Properties.Settings.Default.FormatFontMain;
								}
								// Only a single Bold, Italic or Underline value is applied. Other
								// values, including combined flags, keep the plain font.
								switch (attributes[column].TextFontStyle) {
									case FontStyle.Bold:
										view.Font = new Font(view.Font, FontStyle.Bold);
										break;
									case FontStyle.Italic:
										view.Font = new Font(view.Font, FontStyle.Italic);
										break;
									case FontStyle.Underline:
										view.Font = new Font(view.Font, FontStyle.Underline);
										break;
								}
								view.BackColor = attributes[column].BackgroundColor;
							} else {
								// Null-typed columns take the grid's own background, so they look
								// blank.
								view.BackColor = grid.BackColor;
							}

						}

						views[column + 1] = view;

						// This check matches the one above, so view is non-null here.
						if (lineType.MainType || attributes[column].Visibility != Visibility.Hidden) {
							SourceGrid.Cells.Views.Cell viewhdr = null;
							viewhdr = new SourceGrid.Cells.Views.ColumnHeader();
							viewhdr.TextAlignment = view.TextAlignment;
							viewhdr.Font = Properties.Settings.Default.FormatFontColHeader;

							colHeaders[column + 1].View = viewhdr;
							colHeaders[column + 1].AutomaticSortEnabled = false;
							// The column span travels in Tag so LoadHeader can merge header cells.
							colHeaders[column + 1].Tag = attributes[column].ColumnSpan;
						} else {
							// A null header tells LoadHeader to skip the slot and close the gap.
							colHeaders[column + 1] = null;
						}

						if (lineType.MainType) {
							if (attributes[column].MinimalColumnWidth > 0) {
								grid.Columns[column + 1].MinimalWidth = attributes[column].MinimalColumnWidth;
							} else {
								grid.Columns[column + 1].MinimalWidth = lineType.MinimalColumnWidth;
							}
							// Without a default width, the column starts at its minimal width.
							// Hidden attributes still occupy a column, but that column is made
							// invisible.
							if (attributes[column].DefaultColumnWidth > 0) {
								grid.Columns[column + 1].Width = attributes[column].DefaultColumnWidth;
							} else {
								grid.Columns[column + 1].Width = grid.Columns[column + 1].MinimalWidth;
							}
							grid.Columns[column + 1].AutoSizeMode = SourceGrid.AutoSizeMode.EnableStretch;
							if (attributes[column].Visibility == Visibility.Hidden) {
								grid.Columns[column + 1].Visible = false;
							}
						}
					}

					SourceGrid.Cells.Views.Cell hdview = new SourceGrid.Cells.Views.RowHeader();
					hdview.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
					views[0] = hdview;

				}
				// Hashtable.Add throws if two line types share a name.
				_cellsDefs.Add(lineType.Name, new LineTypeCellsDefinition(attributes, views, editors, colHeaders));
			}
			grid.ResumeLayout();
			grid.Refresh();

			// Pending window messages are processed so that the grid repaints before the caller
			// continues.
			Application.DoEvents();
			}


        /// <summary>
        /// The thread is stored in a static member, so it is shared by every GridEdit instance. It
        /// is not started here.
        /// </summary>
        public static void WaitForCellSelection(System.Threading.Thread runAfterSelection){
			WaitingForCellSelection=runAfterSelection;
		}
		
		/// <summary>
		/// gridRow counts grid rows, header rows included, and fileRow is the one-based number of
		/// the line being loaded. firstRow holds the first grid row after the first main header.
		/// RowsCount starts at the file's line count, and each header row is inserted on top of
		/// that.
		/// </summary>
		public void LoadFile(bool resetHistory) {

			Cursor.Current = Cursors.WaitCursor;
			int gridRow = 0;
			int fileRow = 1;
			int firstRow = 0;
			dortavel.geodesy.fileeditor.formats.FileLineType prevFileLineType = null;

			grid.SuspendLayout();

			grid.RowsCount = this._fileMan.Lines.Count;

			foreach (FileLine fileLine in _fileMan.Lines) {
				if (prevFileLineType != fileLine.Type) {
					// A header is placed where the line type changes, if the new type is not a
					// main type, no main header has been placed yet, or the format asks for
					// headers on every change. For lines M, M, A, M without that mode, headers go
					// before the first M and before A, but not before the last M. A hidden main
					// type places no header and leaves firstRow at 0.
					if (!fileLine.Type.MainType || firstRow == 0 || _fileFmt.ColumnHeadersMode == ColumnHeadersMode.OnEveryChange) {
						if (!fileLine.Type.Hidden) { 
							grid.Rows.Insert(gridRow);
							LoadHeader(gridRow, fileLine.Type);
							gridRow++;
							if (fileLine.Type.MainType && firstRow == 0) {
								firstRow = gridRow;
							}
						}
					}
				}
				LoadLine(gridRow, fileRow, fileLine,false);
				gridRow++;
				fileRow++; prevFileLineType = fileLine.Type;
				// After the maximum number of lines is loaded, the grid is tinted and cut to the
				// rows filled so far, and loading stops.
				if (fileRow > _maxLinesDisplayed) {
					grid.BackColor = Color.MistyRose;
					grid.RowsCount = gridRow;
					break; //file to big, don't display all lines
				}

			} //foreach fileLine

			// The fixed rows are the format's fixed rows plus one header row, which stays in place
			// when scrolling.
			grid.FixedRows = _fileFmt.FixedRows + 1;
		
			// Undo history is rebuilt only on request, so a reload can keep the earlier edits.
			if (resetHistory) _history = new GridHistory(this);
			grid.Selection.FocusFirstCell(true);

			grid.ResumeLayout();

			Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies the stored headers into one grid row. cOffset moves the next headers: a span of n
        /// pushes them right by n - 1, and a null slot pulls them left by one. With spans 2 and 1
        /// after the row header, the first header covers columns 1 and 2, and the second lands at
        /// column 3.
        /// </summary>
        private void LoadHeader(int row, dortavel.geodesy.fileeditor.formats.FileLineType fileLineType) {

			LineTypeCellsDefinition cellsDef = (LineTypeCellsDefinition)_cellsDefs[fileLineType.Name];

			int cOffset = 0;
			for (int column = 0; column < cellsDef.Columns.Length+1; column++) {
				if (cellsDef.ColHeaders[column] != null) {
					grid[row, column + cOffset] = (SourceGrid.Cells.ColumnHeader)cellsDef.ColHeaders[column].Copy();
					if (cellsDef.ColHeaders[column].Tag != null) {
						grid[row, column + cOffset].ColumnSpan = (int)cellsDef.ColHeaders[column].Tag;
						cOffset += (int)cellsDef.ColHeaders[column].Tag - 1;
					}
				} else {
					cOffset--;
				}
			}
			// Turning off autosize keeps the header row from being resized along with the data
			// rows.
			grid.Rows[row].AutoSizeMode = SourceGrid.AutoSizeMode.None;
		}

        /// <summary>
        /// Maps the grid row back to a zero-based file line index. It passes the one-based number
        /// to the four-argument overload, as LoadFile does, so index 9 becomes 10.
        /// </summary>
        public void LoadLine(int row, bool redraw)
        {
            int fileLine=GetFileLineFromGridRow(row);
            FileLine line = _fileMan.Lines[fileLine];
            LoadLine(row, fileLine + 1, line, redraw);
        }
    }
#endregion

}
