using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Linq.Dynamic.Core;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Resources;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Editors.Validation;
using DevAge.ComponentModel.Validator;
using dortavel.geodesy.fileeditor.formats;
using dortavel.geodesy.drawing;
using ExpressionParser = info.lundin.math.ExpressionParser;

namespace dortavel.geodesy.fileeditor
{
	/// <summary>Editor object for the grid.</summary>
	public partial class GridEdit : UserControl
	{
		/// <summary>
		/// The rewritten clauses call ToString() on the attribute values, which are typed object.
		/// </summary>
		private static readonly ParsingConfig _queryConfig = new ParsingConfig() { AllowEqualsAndToStringMethodsOnObject = true };

		/// <summary>
		/// Select grid rows given WHERE condition.
		/// </summary>
		/// <param name="fileLineTypeDescription">a file line type description</param>
		/// <param name="whereStatement">a WHERE condition</param>
		/// <param name="updateStatement">an UPDATE statement</param>
		/// <param name="checkOnly">check only if selection is OK or perform update also</param>
		/// <param name="changes">a list of attribute/value updated for each updated row</param>
		/// <returns>the indexes of selected grid rows</returns>
		public int[] SelectRows(String fileLineTypeDescription, ref String whereStatement, String updateStatement, bool checkOnly, out List<KeyValuePair<String, Object>>[] changes)
		{
			// check that line type exists
			FileLineType fileLineType = _fileFmt.GetLineTypeByDescription(fileLineTypeDescription);
			if (fileLineType == null)
				throw new Exception(LangResx.GetString("quer_msgSelectError", _culture));

			List<int> selRows = new List<int>();

			// modify the WHERE clause
			try
			{
				for (int i=0; i<fileLineType.Attributes.Count; i++)
				{
					// Attribute names are replaced with positional accessors, so a query
					// references attributes as "[Name]"; "\"[Name]\"" (quoted) compares the
					// attribute's raw ToString() text without trimming.
					if (whereStatement.IndexOf("[" + fileLineType.Attributes[i].Name + "]") > -1)
					{
						// The quoted form must be replaced first; otherwise the unquoted
						// replacement below would rewrite the inner "[Name]" and leave stray
						// quotes around the accessor.
						whereStatement = whereStatement.Replace("\"[" + fileLineType.Attributes[i].Name + "]\"", "FileLine.Attributes[" + i.ToString() + "].ToString()");

						// String-like attributes are trimmed so that padding from fixed-width file
						// fields does not break equality tests in the query.
						if (fileLineType.Attributes[i].DataType == DataType.EditableStringList || fileLineType.Attributes[i].DataType == DataType.String || fileLineType.Attributes[i].DataType == DataType.StringList)
							whereStatement = whereStatement.Replace("[" + fileLineType.Attributes[i].Name + "]", "FileLine.Attributes[" + i.ToString() + "].ToString().Trim()");
						else
							whereStatement = whereStatement.Replace("[" + fileLineType.Attributes[i].Name + "]", "FileLine.Attributes[" + i.ToString() + "]");
					}
				}

				// See http://dynamiclinq.codeplex.com/wikipage?title=Dynamic%20LINQ&referringTitle=Home for dynamic LINQ and syntax of WHERE statement.
				ParameterExpression pe = System.Linq.Expressions.Expression.Parameter(typeof(FileLine), "FileLine");
				// The parameter name "FileLine" must match the prefix written into the rewritten
				// clause, or parsing fails on an unknown identifier.
				Delegate queryDelegate = DynamicExpressionParser.ParseLambda(_queryConfig, new ParameterExpression[] { pe }, null, whereStatement).Compile();

				for (int i=0; i<_fileMan.Lines.Count; i++)
				{
					// Only lines of the requested type are evaluated, so attribute indexes in the
					// rewritten clause are valid for every line tested.
					if (_fileMan.Lines[i].Type.Name == fileLineType.Name)
					{
						Object fileLineShouldBeSelected = queryDelegate.DynamicInvoke(new Object[] { _fileMan.Lines[i] });
						Boolean selected = false;
						// A result that is not a boolean (or is "False") leaves selected false, so the
						// line is not selected rather than raising an error.
						Boolean.TryParse(fileLineShouldBeSelected.ToString(), out selected);
						if (selected)
							selRows.Add(i);
					}
				}
			}
			catch (Exception ex)
			{
				String errMsg = LangResx.GetString("quer_msgSelectError", _culture) + ": ";
				// Messages from the dynamic LINQ parser are matched by their English text to pick
				// a localized hint; any other error falls back to the generic syntax message.
				if (ex.Message.StartsWith("Expression expected"))
					errMsg += LangResx.GetString("quer_msgExpError", _culture);
				else if (ex.Message.StartsWith("Operator '") && ex.Message.Contains("' incompatible "))
					errMsg += LangResx.GetString("quer_msgOpError", _culture);
				else
					errMsg += LangResx.GetString("quer_msgSyntaxError", _culture);

				throw new Exception(errMsg);
			}

			//
			// calculated update statement
			//

			changes = new List<KeyValuePair<String,Object>>[selRows.Count];
			Boolean groupOpen = false;

			try
			{
				List<String> attrNames = new List<string>();
				List<Delegate> queryDelegates = new List<Delegate>();
				// Splitting on every comma means a comma inside an expression (such as a function
				// argument) breaks the statement into invalid parts.
				String[] updates = updateStatement.Split(new Char[] { ',' });

				for (int i=0; i<updates.Length; i++)
				{
					String[] updEqn = new String[2];
					// The target name is the text before "="; "[A]=x" and "[A] =x" both yield
					// text containing "[A]". With no "=", IndexOf returns -1 and Substring throws,
					// reported as an update error.
					updEqn[0] = updates[i].Substring(0, updates[i].IndexOf("="));
					updEqn[1] = updates[i].Substring(updates[i].IndexOf("=") + 1);

					int openBracket = updEqn[0].IndexOf("[");
					int closeBracket = updEqn[0].IndexOf("]");
					// Only the text between the first "[" and "]" is kept, e.g. " [Height] " gives
					// "Height".
					string attrName = updEqn[0].Substring(openBracket + 1, closeBracket - openBracket - 1);
					attrNames.Add(attrName);

					// modify the update expression
					for (int j=0; j<fileLineType.Attributes.Count; j++)
					{
						// Same rewriting as for the WHERE clause: quoted references stay
						// untrimmed, unquoted string references are trimmed.
						if (updEqn[1].IndexOf("[" + fileLineType.Attributes[j].Name + "]") > -1)
						{
							updEqn[1] = updEqn[1].Replace("\"[" + fileLineType.Attributes[j].Name + "]\"", "FileLine.Attributes[" + j.ToString() + "].ToString()");

							if (fileLineType.Attributes[j].DataType == DataType.EditableStringList || fileLineType.Attributes[j].DataType == DataType.String || fileLineType.Attributes[j].DataType == DataType.StringList)
								updEqn[1] = updEqn[1].Replace("[" + fileLineType.Attributes[j].Name + "]", "FileLine.Attributes[" + j.ToString() + "].ToString().Trim()");
							else
								updEqn[1] = updEqn[1].Replace("[" + fileLineType.Attributes[j].Name + "]", "FileLine.Attributes[" + j.ToString() + "]");
						}
					}

					ParameterExpression peq = System.Linq.Expressions.Expression.Parameter(typeof(FileLine), "FileLine");
					System.Linq.Expressions.LambdaExpression lambda = DynamicExpressionParser.ParseLambda(_queryConfig, new ParameterExpression[] { peq }, null, updEqn[1]);
					queryDelegates.Add(lambda.Compile());
				}

				// In check-only mode no history group is opened, matching the fact that no cell
				// value is written below.
				if (!checkOnly)
					History.StartGroup();
				groupOpen = !checkOnly;

				Dictionary<string, int> columns = new Dictionary<string, int>();
				Dictionary<string, string> attrDescr = new Dictionary<string, string>();

				for (int i=0; i<selRows.Count; i++)
				{
					int gRow = GetGridRowFromFileLine(selRows[i]);
					List<KeyValuePair<String,Object>> valPairs = new List<KeyValuePair<string,object>>();

					for (int j=0; j<attrNames.Count; j++)
					{
						// Descriptions and grid columns are resolved from the first selected line
						// only and reused for all rows; this holds because every selected line
						// shares one line type. Adding an attribute name twice makes
						// Dictionary.Add throw.
						if (i == 0)
						{
							string attrDesc = _fileMan.GetAttributeDescr(selRows[i], attrNames[j]);
							attrDescr.Add(attrNames[j], attrDesc);
							columns.Add(attrNames[j], GetGridColumnFromFileAttr(selRows[i], attrDesc));
						}

						int gCol = columns[attrNames[j]];

						Object newVal = queryDelegates[j].DynamicInvoke(new Object[] { _fileMan.Lines[selRows[i]] });

						Object valString = null;
						try
						{
							// Conversion through the cell's validator both checks the type and
							// produces the stored value; a failure is reported per cell instead of
							// aborting the whole update.
							valString = ((ValidatorBase)grid[gRow, gCol].Editor).ObjectToValue(newVal);

							if (!checkOnly)
								grid[gRow, gCol].Value = valString;

							valPairs.Add(new KeyValuePair<string, object>(attrDescr[attrNames[j]], newVal));
						}
						catch (Exception)
						{
							// The current cell value is shown alongside the type error so the user
							// sees what would have been replaced; an empty or unreadable value is
							// shown as "".
							string lastVal = null;
							try { lastVal = ((ValidatorBase)grid[gRow, gCol].Editor).ValueToString(grid[gRow, gCol].Value); }
							catch (Exception) { }

							string typeError = LangResx.GetString("quer_msgTypeError", _culture).Replace("{VALUE}", newVal.ToString());
							if (lastVal == null || lastVal == "")
								typeError = "\"\" " + typeError;
							else
								typeError = "\"" + lastVal + "\" " + typeError;

							valPairs.Add(new KeyValuePair<string, object>(attrDescr[attrNames[j]], typeError));
						}
					}

					changes[i] = valPairs;
				}

				// If any exception occurs between StartGroup and EndGroup, the catch below closes
				// the group.
				groupOpen = false;
				if (!checkOnly)
					History.EndGroup();
			}
			catch (Exception ex)
			{
				if (groupOpen)
					History.EndGroup();

				String errMsg = LangResx.GetString("quer_msgUpdateError", _culture) + ": ";
				if (ex.Message.StartsWith("Expression expected"))
					errMsg += LangResx.GetString("quer_msgExpError", _culture);
				else if (ex.Message.StartsWith("Operator '") && ex.Message.Contains("' incompatible "))
					errMsg += LangResx.GetString("quer_msgOpError", _culture);
				else
					errMsg += LangResx.GetString("quer_msgSyntaxError", _culture);

				throw new Exception(errMsg);
			}

			return selRows.ToArray();
		}

		/// <summary>
		/// Can the given line type be inserted.
		/// </summary>
		/// <param name="gridRow">the grid row</param>
		/// <param name="fileLineTypeDescription">a file line type description</param>
		/// <param name="above">above or below</param>
		/// <returns></returns>
		public Boolean LineInsertable(int gridRow, String fileLineTypeDescription, Boolean above)
		{
			FileLineType fileLineType = _fileFmt.GetLineTypeByDescription(fileLineTypeDescription);

			if (above)
				return fileLineType != null && fileLineType.InsertableByUser && gridRow >= grid.FixedRows && gridRow < grid.RowsCount;
			else
				return fileLineType != null && fileLineType.InsertableByUser;
		}

		/// <summary>
		/// Is the given line removable.
		/// </summary>
		/// <param name="gridRow">the grid row</param>
		/// <returns></returns>
		public Boolean LineRemovable(int gridRow)
		{
			// A row is removable only when it is a data row and not the last data line of the
			// grid: the last row may go only if another data row sits above it rather than a
			// header directly after the fixed rows.
			return gridRow >= grid.FixedRows && grid[gridRow, 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && _fileMan.Lines[GetFileLineFromGridRow(gridRow)].Type.RemovableByUser
				&& (gridRow != grid.RowsCount - 1 || (gridRow != grid.FixedRows && (gridRow != grid.FixedRows + 1 || grid[gridRow - 1, 0].GetType() != typeof(SourceGrid.Cells.ColumnHeader))));
		}

		/// <summary>
		/// Return available export formats.
		/// </summary>
		/// <returns>a list of export formats</returns>
		public String[] GetExportFormats()
		{
			FileExport[] exportDefs = _fileFmt.ExportDefinitions;
			List<String> formats = new List<String>();
			for (int i=0; i<exportDefs.Length; i++)
				formats.Add(exportDefs[i].OutputFormatTemplate + "|" + exportDefs[i].OutputFormatName + "|" + exportDefs[i].OutputFormatFilter);

			// The built-in formats have an empty template and filter, giving entries like "|Html|"
			// in the same "template|name|filter" layout as defined exports.
			formats.Add("|Html|");

			// Kml is offered only for files that carry coordinates.
			if (_fileFmt.FileType == FileType.Coordinates || _fileFmt.FileType == FileType.CoordinateDifferences)
				formats.Add("|Kml|");
			
			formats.Add("|Csv|");

			return formats.ToArray();
		}

		/// <summary>
		/// Return available import formats.
		/// </summary>
		/// <returns>a list of import formats</returns>
		public String[] GetImportFormats()
		{
			// One slot is reserved for Xls, and a second for GsiKoo on coordinate files; the
			// built-in entries occupy the array's last slots.
			Int32 ctExcelFormats = 1;
			if (FileFormat.FileType == FileType.Coordinates)
				ctExcelFormats++;

			FileImport[] importDefs = _fileFmt.ImportDefinitions;
			String[] importFormats = new String[importDefs.Length + ctExcelFormats];
			for (int i=0; i<importDefs.Length; i++)
				importFormats[i] = importDefs[i].InputFormatTemplate + "|" + importDefs[i].InputFormatName + "|" + importDefs[i].InputFormatFilter;

			importFormats[importFormats.Length - ctExcelFormats] = "|Xls|";
			if (FileFormat.FileType == FileType.Coordinates)
				importFormats[importFormats.Length - ctExcelFormats + 1] = "|GsiKoo|";

			return importFormats;
		}

		/// <summary>
		/// Get function for the given export format.
		/// </summary>
		/// <param name="exportFormatName">the format name</param>
		/// <param name="objectName">the object name (out)</param>
		/// <param name="methodName">the method name (out)</param>
		/// <param name="arguments">the arguments (out)</param>
		public void GetExportFormatFunction(String exportFormatName, ref String objectName, ref String methodName, ref String[] arguments)
		{
			FileExport[] exportDefs = _fileFmt.ExportDefinitions;
			foreach (FileExport fe in exportDefs)
			{
				if (fe.OutputFormatName == exportFormatName)
				{
					objectName = fe.ExportFunction.ObjectName;
					methodName = fe.ExportFunction.MethodName;
					arguments = fe.ExportFunction.Arguments;
					return;
				}
			}
		}

		/// <summary>
		/// Get function for the given import format.
		/// </summary>
		/// <param name="importFormatName">the format name</param>
		/// <param name="objectName">the object name (out)</param>
		/// <param name="methodName">the method name (out)</param>
		/// <param name="arguments">the arguments (out)</param>
		public void GetImportFormatFunction(String importFormatName, ref String objectName, ref String methodName, ref String[] arguments)
		{
			FileImport[] importDefs = _fileFmt.ImportDefinitions;
			foreach (FileImport fi in importDefs)
			{
				if (fi.InputFormatName == importFormatName)
				{
					objectName = fi.ImportFunction.ObjectName;
					methodName = fi.ImportFunction.MethodName;
					arguments = fi.ImportFunction.Arguments;
					return;
				}
			}
		}

		/// <summary>
		/// Return list of active controls for the given file format.
		/// </summary>
		/// <returns>a list of active controls</returns>
		public String[] GetContextualActiveControls()
		{
			if (_fileFmt != null)
				return _fileFmt.ContextualFunctions.ActiveControls;
			else
				return new String[0];
		}

		#region events

		private void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
		{
			// Set during programmatic selection in UpdateColumn so bulk selection does not trigger
			// notifications for each cell.
			if (this.blockSelectionChangeEvent)
				return;

			// The handler is detached and the timer started so a burst of selection changes
			// produces a single notification when the timer fires.
			grid.Selection.SelectionChanged -= new RangeRegionChangedEventHandler(Selection_SelectionChanged);
			tmrSelChange.Start();
		}

		private void tmrSelChange_Tick(object sender, System.EventArgs e)
		{
			tmrSelChange.Stop();

			try
			{
				SelectionEventArgs argsSel = new SelectionEventArgs(grid);
				OnSelectionChanged(argsSel);

				HighlightInCad(argsSel.Rows);
			}
			catch (Exception) { }

			// Reattached even after a failure so selection tracking never stays disabled.
			grid.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);
		}

		#endregion

		#region cad view

		private void HighlightInCad(int[] selRows)
		{
			if (_cadControl != null)
			{
				Layer pointLayer = GetCadLayer(typeof(DrawPoint), false);
				if (pointLayer != null)
				{
					for (int i=0; i<selRows.Length; i++)
					{
						int fileLine = GetFileLineFromGridRow(selRows[i]);
						
						DrawEntity de = _fileMan.GetDrawingEntity(typeof(DrawPoint), fileLine);
						try
						{
							if (de != null)
								_cadControl.SelectEntity(de.GetExtents(), ref pointLayer, fileLine, i == 0, i == selRows.Length - 1);
							else
								_cadControl.ClearSelection(true);
						}
						catch (Exception) { }
					}
				}
			}
		}

		/// <summary>
		/// Return drawing entites for the given grid rows.
		/// </summary>
		/// <param name="gridRows">the grid rows as 0 based indexes</param>
		/// <returns>the drawing entites</returns>
		public DrawEntity[] GetDrawEntites(int[] gridRows)
		{
			List<DrawEntity> deList = new List<DrawEntity>();
			if (gridRows == null)
			{
				gridRows = new int[grid.RowsCount];
				for (int i=0; i<grid.RowsCount; i++)
					gridRows[i] = i;
			}

			for (int i=0; i<gridRows.Length; i++)
			{
				// Column 1 is checked so that repeated column-header rows are skipped and not
				// mapped to file lines.
				if (grid[gridRows[i], 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
				{
					int fileLine = GetFileLineFromGridRow(gridRows[i]);
					Object ident = _fileMan.GetAttribute(fileLine, KeyAttribute.Ident, false);
					DrawEntity[] de = _fileMan.GetDrawingEntites(fileLine);
					if (de != null && de.Length > 0)
						deList.AddRange(de);
				}
			}

			return deList.ToArray();
		}

		#endregion

		private void grid_VScrollPositionChanged(object sender, SourceGrid.ScrollPositionChangedEventArgs e)
		{
			try
			{
				if (_fileFmt.ColumnHeadersMode == ColumnHeadersMode.OnEveryChange)
				{
					if (grid.Rows.FirstVisibleScrollableRow > -1 && grid.Rows.FirstVisibleScrollableRow < grid.RowsCount && grid[grid.Rows.FirstVisibleScrollableRow.Value, 1] != null && grid[grid.Rows.FirstVisibleScrollableRow.Value, 1].GetType() != typeof(SourceGrid.Cells.ColumnHeader))
					{
						int fileLine = GetFileLineFromGridRow(grid.Rows.FirstVisibleScrollableRow.Value);
						FileLine line = _fileMan.Lines[fileLine];

						// Lines whose type has no cell definitions keep the current header.
						if (_cellsDefs[line.Type.Name] == null)
							return;

						// Spans are reset before clearing so merged header cells do not leave
						// stale spans over the new header.
						for (int i = grid.ColumnsCount - 1; i >= 0; i--)
						{
							if (grid[_fileFmt.FixedRows, i] != null)
								grid[_fileFmt.FixedRows, i].ColumnSpan = 1;

							grid[_fileFmt.FixedRows, i] = null;
						}

						LoadHeader(_fileFmt.FixedRows, line.Type);
					}
					else
					{
						try
						{
							// When the first visible row is a header, scrolling is nudged one line
							// further in the scroll direction so a data row determines the header.
							if (e.Delta > 0)
								grid.CustomScrollLineDown();
							else
								grid.CustomScrollLineUp();
						}
						catch (Exception) { }
					}
				}

				OnVerticalScroll(new ScrollEventArgs(ScrollEventType.EndScroll, grid.VScrollBar.Value));
			}
			catch (Exception) { }
		}

		#region public methods

		/// <summary>
		/// Get the vertical scroll id.
		/// </summary>
		/// <returns>the scroll id</returns>
		public Int32 GetVerticalScroll()
		{
			return grid.VScrollBar.Value;
		}

		/// <summary>
		/// Set the vertical scroll id.
		/// </summary>
		/// <param name="scrollValue">the scroll id</param>
		public void SetVerticalScroll(Int32 scrollValue)
		{
			if (scrollValue < grid.VScrollBar.Minimum)
				grid.VScrollBar.Value = grid.VScrollBar.Minimum;
			else if (scrollValue > grid.VScrollBar.Maximum)
				grid.VScrollBar.Value = grid.VScrollBar.Maximum;
			else
				grid.VScrollBar.Value = scrollValue;
		}

		/// <summary>
		/// Evaluate the given expression.
		/// </summary>
		/// <param name="expression">an expression</param>
		/// <param name="increment">an incrementation value</param>
		/// <param name="rowId">the grid row</param>
		/// <param name="colId">the grid column</param>
		/// <returns>the calculated value</returns>
		public String EvaluateExpression(String expression, int increment, Int32 rowId, Int32 colId)
		{
			Object val = expression;
			Int32 fileLine = 0;

			if (expression != "")
			{
				// Placeholders: [Increment] is the running counter, [Line] the 1-based file line,
				// [n] the n-th visible attribute of this line, [line,col] a value from another
				// line.
				expression = expression.Replace("[Increment]", increment.ToString());

				//
				// current line
				//

				fileLine = GetFileLineFromGridRow(rowId);
				Int32 fileAttrIndex = GetFileAttrIndexFromGridColumn(rowId, colId);
				expression = expression.Replace("[Line]", (fileLine + 1).ToString());

				//
				// columns
				//

				if (rowId >= 0)
				{
					int shift = 0;
					// [n] counts visible attributes only, so hidden attributes are skipped via
					// shift; e.g. with attribute 1 hidden, [1] takes Attributes[1].
					for (int i=1; i<=_fileMan.Lines[fileLine].Attributes.Length; i++)
					{
						while (shift < _fileMan.Lines[fileLine].Attributes.Length && _fileMan.Lines[fileLine].Type.Attributes[shift].Visibility == Visibility.Hidden)
							shift++;

						if (shift > _fileMan.Lines[fileLine].Attributes.Length - 1)
							break;

						expression = expression.Replace("[" + i.ToString() + "]", Convert.ToString(_fileMan.Lines[fileLine].Attributes[shift]));
						shift++;
					}
				}

				//
				// references to other lines
				//

				Regex r = new Regex(@"(\[\d+,\d+\])");
				// Matches are located in the unmodified expression while replacements go into res,
				// so match positions stay valid.
				Match m = r.Match(expression, 0);

				string res = expression;
				while (m.Success)
				{
					string[] index = expression.Substring(m.Index, m.Length)
					   .TrimStart(new Char[] { '[' }).TrimEnd(new Char[] { ']' }).Split(new Char[] { ',' });

					// get values
					try
					{
						// The line number in [line,col] is 1-based; an unresolvable reference is
						// left as literal text.
						int id_line = Convert.ToInt32(index[0]) - 1;
						int id_attr = GetFileAttrIndexFromGridColumn(GetGridRowFromFileLine(id_line), Convert.ToInt32(index[1]));
						string val_line = Convert.ToString(_fileMan.Lines[id_line].Attributes[id_attr]);

						res = res.Replace(expression.Substring(m.Index, m.Length), val_line);
					}
					catch (Exception) { }

					m = m.NextMatch();
				}

				expression = res;

				//
				// calculate
				//

				String[] expParts = expression.Split(new Char[] { '"' });

				if (expParts.Length == 1)
				{
					if (expression != "")
					{
						val = expression;
						try { val = EvaluateMathExpression(expression); }
						catch (Exception) { }
					}
					else
						val = expression;
				}
				else
				{
					val = "";
					foreach (String op in expParts)
					{
						try { val += EvaluateMathExpression(op).ToString(); }
						catch (Exception)
						{
							if (op != "+")
								val += op;
						}
					}
				}
			}

			// The result is normalized through the cell's validator; if that fails, the raw value
			// is thrown as the message so callers can count it as a problem.
			try { return ((ValidatorBase)grid[rowId, colId].Editor).ValueToDisplayString(((ValidatorBase)grid[rowId, colId].Editor).ObjectToValue(Convert.ToString(val))); }
			catch (Exception) { throw new Exception(Convert.ToString(val)); }
		}

		internal static double EvaluateMathExpression(string expression)
		{
			var ep = new ExpressionParser();
			// A leading "=" is optional, as in spreadsheet formulas; "Math." prefixes are removed
			// and the text lower-cased before parsing.
			if (expression.StartsWith("="))
				expression = expression.Substring(1, expression.Length - 1);

			return ep.Parse(expression.Replace("Math.", "").ToLower());
		}

		#region update column

		/// <summary>
		/// Update values of given rows with an expression.
		/// </summary>
		/// <param name="expression">the expression</param>
		/// <param name="mode">the update mode</param>
		/// <returns>the number of problems encountered</returns>
		public int UpdateColumn(string expression, int mode)
		{
			Cursor = Cursors.WaitCursor;

			Int32 problems = 0;
			Int32 rowStart = -1;
			Int32 rowEnd = -1;

			SelectionEventArgs selArgs = GetSelection();
			// The line type of the first selected row decides which lines are updated in every
			// mode.
			FileLineType flType = _fileMan.Lines[GetFileLineFromGridRow(selArgs.Rows[0])].Type;

			switch (mode)
			{
				case 2: // current file line type
					rowStart = grid.FixedRows;
					rowEnd = grid.RowsCount - 1;
					break;
				case 1: // current block
					rowStart = selArgs.Rows[0];
					rowEnd = rowStart;

					// Block mode extends the range up and down while adjacent rows share that line
					// type.
					for (int i = rowStart - 1; i >= 0; i--)
					{
						if (_fileMan.Lines[GetFileLineFromGridRow(i)].Type != flType)
							break;

						rowStart--;
					}

					for (int i = rowEnd + 1; i < grid.RowsCount; i++)
					{
						if (_fileMan.Lines[GetFileLineFromGridRow(i)].Type != flType)
							break;

						rowEnd++;
					}
					break;
				default: // current selection
					rowStart = selArgs.Rows[0];
					rowEnd = selArgs.Rows[selArgs.Rows.Length - 1];
					break;
			}

			Int32 colStart = selArgs.Cols[0];
			Int32 colEnd = selArgs.Cols[selArgs.Cols.Length - 1];

			//
			// onlay rows/cols editable
			//

			PositionCollection selCells = new PositionCollection();

			for (int i = rowStart; i <= rowEnd; i++)
			{
				// In selection mode (0) only rows actually selected are used, even if the
				// selection has gaps between first and last.
				if (mode != 0 || Array.IndexOf<int>(selArgs.Rows, i) > -1)
				{
					if (_fileMan.Lines[GetFileLineFromGridRow(i)].Type.Name == flType.Name)
					{
						for (int j = colStart; j <= colEnd; j++)
						{
							if (grid[i, j] != null && grid[i, j].GetType() != typeof(SourceGrid.Cells.ColumnHeader) && grid[i, j].GetType() != typeof(RowHeader))
							{
								selCells.Add(new Position(i, j));
								// Merged cells are visited once; skipping past their span avoids
								// updating the same value repeatedly.
								if (grid[i, j].ColumnSpan > 1)
									j += grid[i, j].ColumnSpan - 1;
							}
							else
								continue;
						}
					}
				}
			}

			//
			// update
			//

			_history.StartGroup(selCells.Count);

			Int32 progress = 1;
			foreach (Position selCell in selCells)
			{
				Object val = null;
				Boolean evaluated = true;
				// progress doubles as the [Increment] value, so cells are numbered 1, 2, 3 in
				// update order.
				try { val = EvaluateExpression(expression, progress, selCell.Row, selCell.Column); }
				catch (Exception) { problems++; evaluated = false; }

				if (evaluated && grid[selCell].Editor.EnableEdit)
					grid[selCell].Value = ((ValidatorBase)grid[selCell].Editor).ObjectToValue(val);

				OnProgressing(new ProgressEventArgs(Convert.ToInt32((100 * progress) / selCells.Count)));
				progress++;
			}

			//
			// select updated rows
			//

			if (mode != 0 && selCells.Count < 2500)
			{
				blockSelectionChangeEvent = true;

				grid.SuspendLayout();
				grid.Selection.ResetSelection(true);
				foreach (Position selCell in selCells)
					grid.Selection.SelectRange(new Range(selCell.Row, selCell.Column, selCell.Row, selCell.Column), true);

				grid.ResumeLayout();
				blockSelectionChangeEvent = false;
			}

			Cursor = Cursors.Default;

			// Problems are returned as a negative count, so 0 means every cell was evaluated.
			return -problems;
		}

		#endregion

		/// <summary>
		/// Bind to a CAD view.
		/// </summary>
		/// <param name="cadViewCtrl">a CAD control</param>
		/// <param name="viewSettings">external view settings to set</param>
		public void BindToCadView(Drawing2D cadViewCtrl, DisplaySettings viewSettings)
		{
			_cadControl = cadViewCtrl;
			if (_cadControl != null && _fileMan != null)
			{
				List<Layer> updLayers = new List<Layer>();

				// add this file lines to the cad
				Layer[] layers = GetCadLayers(true);
				updLayers.AddRange(layers);
				AddFileLinesToCad(layers, true);

				dortavel.geodesy.drawing.View view = _cadControl.GetView(this.ParentForm);
				String path = _fileMan.Path;

				if (view == null)
				{
					// add the new view
					_cadControl.AddView(this.ParentForm, this.ParentForm.Text.TrimEnd(new Char[] {'¤', '*'}), updLayers.ToArray(), viewSettings);

					// update highlighting in the cad view
					HighlightInCad(new SelectionEventArgs(grid).Rows);
				}
			}
		}

		/// <summary>
		/// Unbind to CAD view.
		/// </summary>
		/// <param name="redraw">redraw the CAD view</param>
		public void UnBindToCadView(Boolean redraw)
		{
			if (_cadControl != null && !_cadControl.IsDisposed && _fileMan != null)
			{
				// remove this file view from the cad
				_cadControl.RemoveView(this.ParentForm, true);
				if (redraw)
					_cadControl.Redraw();

				_cadControl = null;
			}
		}

		/// <summary>
		/// Get the current display settings of the associated CAD view.
		/// </summary>
		/// <returns>the settings</returns>
		public DisplaySettings GetDisplaySettings()
		{
			if (_cadControl != null)
			{
				dortavel.geodesy.drawing.View view = _cadControl.GetView(this.ParentForm);
				if (view != null)
					return _cadControl.GetDisplaySettings(ref view);
				else
					return _cadControl.GetDisplaySettings();
			}
			else
				return null;
		}

		/// <summary>
		/// Add file lines to CAD layer(s).
		/// </summary>
		/// <param name="layers">a list of layers</param>
		/// <param name="resetAll">reset all existing drawings</param>
		private void AddFileLinesToCad(Layer[] layers, Boolean resetAll)
		{
			if (_cadControl == null || _fileMan == null || layers == null)
				return;

			// reset file cad layers
			if (resetAll)
			{
				foreach (Layer l in layers)
				{
					if (l != null)
						l.RemoveAllEntities();
				}
			}

			for (int i = 0; i < _fileMan.Lines.Count; i++)
			{
				try
				{
					DrawEntity[] des = _fileMan.GetDrawingEntites(i);
					if (des != null)
					{
						foreach (DrawEntity de in des)
						{
							if (de != null)
							{
								// layer matching the drawing entity type
								Layer layer = GetCadLayer(layers, de.GetType(), true);
								if (layer != null)
									layer.AddEntity(de);
							}
						}
					}
				}
				catch (Exception) { }
			}
		}

		/// <summary>
		/// Is this grid bound to the CAD view ?
		/// </summary>
		/// <returns>true/false</returns>
		public Boolean IsCadViewBinded()
		{
			return _cadControl != null;
		}

		/// <summary>
		/// Zoom the CAD view to the specified extents.
		/// </summary>
		/// <param name="gridRows">the grid rows as 0 based indexes</param>
		public void ZoomCadToSelection(int[] gridRows)
		{
			if (_cadControl != null)
			{
				// first get point layer extents

				DrawEntity[] entities = GetDrawEntites(gridRows);

				float minX = float.PositiveInfinity;
				float minY = float.PositiveInfinity;
				float maxX = float.NegativeInfinity;
				float maxY = float.NegativeInfinity;

				int selEntitiesCount = 0;
				for (int i=0; i<entities.Length; i++)
				{
					if (entities[i] != null)
					{
						RectangleF r = entities[i].GetExtents();

						if (r.X < minX) 
							minX = r.X;

						if (r.X + r.Width > maxX)
							maxX = r.X + r.Width;

						if (r.Y < minY)
							minY = r.Y;

						if (r.Y + r.Height > maxY)
							maxY = r.Y + r.Height;

						selEntitiesCount++;
					}
				}

				// At least one entity found, zoom to extent
				if (selEntitiesCount > 0)
				{
					Layer pointLayer = GetCadLayer(typeof(DrawPoint), false);

					PointD minExt = new PointD();
					PointD maxExt = new PointD();
					// The point layer extents are fetched but are not used for the zoom below;
					// this call is skipped if no point layer exists.
					if (pointLayer != null)
						pointLayer.GetExtents(ref minExt, ref maxExt, false);

					// A small constant keeps a single point from producing a zero-size rectangle.
					float dx = maxX - minX + 0.01f;
					float dy = maxY - minY + 0.01f;

					// minimum 50 m in the drawing units
					if (dx < 50)
						dx = 50;
					if (dy < 50)
						dy = 50;

					// add a border of 20 % around
					float borderSetBackx = dx / 5;
					float borderSetBacky = dy / 5;

					minX -= borderSetBackx;
					maxX += borderSetBackx;
					minY -= borderSetBacky;
					maxY += borderSetBacky;

					_cadControl.ZoomExtents(new PointD(minX, minY), new PointD(maxX, maxY), false);
				}
			}
		}

		/// <summary>
		/// Get the a Cad layer geometry
		/// </summary>
		/// <param name="geometryType">the geometry type</param>
		/// <param name="createIfNone">create the layer if none</param>
		/// <returns>a CAD layer</returns>
		private Layer GetCadLayer(Type geometryType, Boolean createIfNone)
		{
			Layer[] layers = GetCadLayers(createIfNone);
			if (layers != null)
			{
				foreach (Layer l in layers)
				{
					if (l != null && l.geometry == geometryType)
						return l;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Get the a Cad layer geometry from an array.
		/// </summary>
		/// <param name="geometryType">the geometry type</param>
		/// <param name="createIfNone">create the layer if none</param>
		/// <returns>a CAD layer</returns>
		private Layer GetCadLayer(Layer[] layers, Type geometryType, Boolean createIfNone)
		{
			foreach (Layer l in layers)
			{
				if (l.geometry == geometryType)
					return l;
			}

			return null;
		}

		#endregion
	}
}
