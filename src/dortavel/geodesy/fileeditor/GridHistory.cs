using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace dortavel.geodesy.fileeditor
{
    /// <summary>
    /// Class which stores the operations done within the grid (edit row, insert/remove row, process file)
    /// and allows undo/redo of these operations
    /// </summary>
    public class GridHistory
    {
        /// <summary>
        /// Enum of all possible operations
        /// </summary>
        internal enum HistoryOperationType
        {
            EditValue,
            InsertRow,
            RemoveRow,
            ProcessFile
        }

        /// <summary>
        /// Structure defining an operation
        /// </summary>
        internal struct HistoryOperation
        {
            HistoryOperationType _opType; // the operation type
            private FileLine[] _lines;    // only one content if only editing one line, otherwise the operation is a processing - content of all lines
            private int _row;             // only relevant if editing a line
            private int _col;             // same
            private SourceGrid.RangeRegion _selection; // selected cells before first operation
            private int _grouped;         // number of operations to undo before getting to the start of the group

            internal HistoryOperationType OperationType => _opType;

            internal FileLine LineContent
            {
                get => _lines[0];
                set => _lines[0] = value;
            }

            internal FileLine[] LinesContent
            {
                get => _lines;
                set => _lines = value;
            }

            internal int LineIndex => _row;

            internal int ColIndex => _col;

            internal SourceGrid.RangeRegion Selection => _selection;

            internal int GroupedOperations
            {
                get => _grouped;
                set => _grouped = value;
            }

            internal HistoryOperation(HistoryOperationType opType, FileLine line, int row, int col, SourceGrid.RangeRegion selection)
            {
                _opType = opType;
                _lines = new[] { line };
                _row = row;
                _col = col;
                _selection = selection;
                _grouped = nextOpGroupValue;

                if (nextOpGroupValue > 0)
                    nextOpGroupValue--;
            }

            internal HistoryOperation(HistoryOperationType opType, FileLine line, int row, int col, SourceGrid.RangeRegion selection, int grouped)
            {
                _opType = opType;
                _lines = new[] { line };
                _row = row;
                _col = col;
                _selection = selection;
                _grouped = grouped;
            }

            internal HistoryOperation(HistoryOperationType opType, FileLine[] lines, SourceGrid.RangeRegion selection)
            {
                _opType = opType;
                _lines = lines;
                _row = -1;
                _col = -1;
                _selection = selection;
                _grouped = nextOpGroupValue;

                if (nextOpGroupValue > 0)
                    nextOpGroupValue--;
            }
        }

        private GridEdit _grid;
        ArrayList _operations = new ArrayList();
        private int _lastOp = -1;
        private int firstGroupOpId = int.MaxValue;
        private static int nextOpGroupValue;

        /// <summary>
        /// Class constructor
        /// </summary>
        internal GridHistory(GridEdit gridCtrl)
        { _grid = gridCtrl; }

        /// <summary>
        /// Undo the last operation in the grid; if the operation was a group, undo all operations in the group.
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        public bool Undo()
        {
            // Fails when the history is empty or the index has run past the list; _lastOp is the
            // last applied operation, so -1 means all operations are undone.
            if (_lastOp < 0 || _lastOp >= _operations.Count)
                return false; // nothing to do

            // Layout is suspended for the whole group so that a multi-operation undo redraws the
            // grid once; every path past this point ends in ResumeLayout.
            _grid.SuspendLayout();
            Cursor.Current = Cursors.WaitCursor;

            HistoryOperation op;
            int gridRow;
            FileLine[] lineContent;
            List<FileLine> fileLines;


            do // check for grouping of operations (undo all opertions within a group)
            {
                // Get the operation
                op = (HistoryOperation)_operations[_lastOp];
                // Get grid's row index from file line index
                gridRow = 0;
                // File processing stores -1 as line index, so row 0 is used as a placeholder, and
                // only the ProcessFile branch runs, which ignores it.
                if (op.LineIndex > -1)
                    gridRow = _grid.GetGridRowFromFileLine(op.LineIndex);

                // Get the content of the concerned file lines
                if (op.LineIndex < _grid.FileManager.Lines.Count && op.OperationType != HistoryOperationType.ProcessFile)
                    lineContent = new[] { _grid.FileManager.Lines[op.LineIndex].Copy() };
                else
                    lineContent = _grid.FileManager.Lines.ToArray();

                // Undo the operation
                switch (op.OperationType)
                {
                    case HistoryOperationType.EditValue: // undo edit value
                        _grid.FileManager.Lines[op.LineIndex] = op.LineContent.Copy();
                        _grid.LoadLine(gridRow, true);
                    // update the operation in the list: swap the content
                        _operations[_lastOp] = new HistoryOperation(op.OperationType, lineContent[0], op.LineIndex, op.ColIndex, op.Selection, op.GroupedOperations);
                        break;
                    case HistoryOperationType.InsertRow: // undo insert row: remove row
                        // The stored content is only needed if the row is reinserted by Redo; the
                        // content captured above is the live line, which is still present before
                        // removal.
                        _grid.RemoveLine(gridRow, true);
                    // update the operation in the list: swap the content
                        _operations[_lastOp] = new HistoryOperation(op.OperationType, lineContent[0], op.LineIndex, op.ColIndex, op.Selection, op.GroupedOperations);
                        break;
                    case HistoryOperationType.RemoveRow: // undo remove row: re-insert row
                        // InsertLine receives the stored line itself, not a copy, so the history
                        // record and the file share that instance until the swap below replaces
                        // it.
                        _grid.InsertLine(gridRow, op.LineContent, true, true);
                    // update the operation in the list: swap the content
                        _operations[_lastOp] = new HistoryOperation(op.OperationType, op.LineContent.Copy(), op.LineIndex, op.ColIndex, op.Selection, op.GroupedOperations);
                        break;
                    case HistoryOperationType.ProcessFile: // undo file transformation: load old content
                        // Each line is copied so that later edits in the grid do not change the
                        // snapshot kept in history.
                        fileLines = new List<FileLine>();
                        foreach (FileLine line in op.LinesContent)
                            fileLines.Add(line.Copy());
                        _grid.FileManager.Lines = fileLines;
                        _grid.ReloadAllLines();
                    // update the operation in the list: swap the content
                        op.LinesContent = lineContent;
                        _operations[_lastOp] = op;
                        break;
                    default: break;
                }

                _lastOp--; // set operation index to last executed op

                // check for operations grouping; if operation is member of a group of operations, process the entire group
                if (op.GroupedOperations == 0 || _lastOp <= -1) // last operation in the list => break
                    break;
                // else; next operation (next) is member of the group of operations: 
                HistoryOperation next = (HistoryOperation)_operations[_lastOp];
                // Inside a group the counters run N, N-1, ..., 1 from first to last. For a group
                // of three, undo meets 1, then 2, then 3, and stops once the previous entry's
                // counter is not greater than the one just undone.
                int nextGroupOpsCount = next.GroupedOperations; // number of operations remaining in the group

                // compare with the current op's counter of this group: number of operations left before finishing this group: if the counter is < the next's counter, we are in the same group
                int prevGroupOpsCount = ((HistoryOperation)_operations[_lastOp + 1]).GroupedOperations;

                // For example, the counter rises from 1 to 2, so the loop continues. It stops when
                // it meets 0, an unrelated group starting again at a lower value, or an equal
                // value.
                if (nextGroupOpsCount <= prevGroupOpsCount)
                    break; // the last of the group was just undone
            } while (true);

            // End of group
            _grid.SetSelection(op.Selection, true);
            _grid.Refresh();
            _grid.OnHistoryChange();
            Cursor.Current = Cursors.Default;
            _grid.ResumeLayout();
            return true;
        }

        /// <summary>
        /// Redo the last operation in the grid; if the operation was a group, redo all operations in the group.
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        public bool Redo()
        {
            // Nothing to redo when every recorded operation is already applied; this also covers
            // an empty list, where -1 >= -1.
            if (_lastOp >= _operations.Count - 1)
                return false; // nothing to do

            _grid.SuspendLayout();
            Cursor.Current = Cursors.WaitCursor;
            // The selection is cleared before replaying, and the selection stored in the last
            // replayed operation is restored afterwards.
            _grid.ResetSelection(); // reset the grid's selection, do not operate on Redo

            HistoryOperation op;
            do
            {	// check for grouped operations (redoing all ops within a group
                // Get the operation
                op = (HistoryOperation)_operations[_lastOp + 1];
                // Get grid's row index from file line index
                int gridRow = 0;
                if (op.LineIndex > -1)
                    gridRow = _grid.GetGridRowFromFileLine(op.LineIndex);
                // Get the content of the concerned file lines
                FileLine[] lineContent;
                // Same capture-then-swap as in Undo, so the record again holds the content needed
                // to reverse this redo.
                if (op.LineIndex < _grid.FileManager.Lines.Count && op.OperationType != HistoryOperationType.ProcessFile)
                    lineContent = new[] { _grid.FileManager.Lines[op.LineIndex].Copy() };
                else
                    lineContent = _grid.FileManager.Lines.ToArray();

                // Redo the operation
                switch (op.OperationType)
                {
                    case HistoryOperationType.EditValue: // redo edit value
                        _grid.FileManager.Lines[op.LineIndex] = op.LineContent.Copy();
                        _grid.LoadLine(gridRow, true);
                    // update the operation in the list: swap the content
                        _operations[_lastOp + 1] = new HistoryOperation(op.OperationType, lineContent[0], op.LineIndex, op.ColIndex, op.Selection, op.GroupedOperations);
                        break;
                    case HistoryOperationType.InsertRow: // redo insert row: re-insert row
                        _grid.InsertLine(gridRow, op.LineContent, true, true);
                    // update the operation in the list: swap the content
                        _operations[_lastOp + 1] = new HistoryOperation(op.OperationType, op.LineContent.Copy(), op.LineIndex, op.ColIndex, op.Selection, op.GroupedOperations);
                        break;
                    case HistoryOperationType.RemoveRow: // redo remove row: remove row
                        _grid.RemoveLine(gridRow, true);
                    // update the operation in the list: swap the content
                        _operations[_lastOp + 1] = new HistoryOperation(op.OperationType, lineContent[0], op.LineIndex, op.ColIndex, op.Selection, op.GroupedOperations);
                        break;
                    case HistoryOperationType.ProcessFile: // redo file transformation: load processed content
                        List<FileLine> fileLines = new List<FileLine>();
                        for (int i = 0; i < op.LinesContent.Length; i++)
                            fileLines.Add(op.LinesContent[i].Copy());
                        _grid.FileManager.Lines = fileLines;
                        _grid.ReloadAllLines();
                    // update the operation in the list: swap the content
                        op.LinesContent = lineContent;
                        _operations[_lastOp + 1] = op;
                        break;
                    default:
                        break;
                }

                // Reaching here means the operation at _lastOp+1 was applied, so advancing keeps
                // _lastOp pointing at the last applied operation.
                _lastOp++;  // set operation index to last executed op

                op = (HistoryOperation)_operations[_lastOp];
                //If the operation grouping value is 1 or more, it means that it's either the only operation of a group (if value = 1)
                // or that there is at least one more after it: so we continue looking for the last operation of the group (if value = 0)
                if (op.GroupedOperations == 1 || _lastOp >= _operations.Count - 1)
                    break;
                // last operation of the list or end of the group
                op = (HistoryOperation)_operations[_lastOp];
            } while (op.GroupedOperations >= 1);

            // End of group
            _grid.SetSelection(op.Selection, true);
            _grid.Refresh();
            _grid.OnHistoryChange();
            Cursor.Current = Cursors.Default;
            _grid.ResumeLayout();
            return true;
        }

        /// <summary>
        /// Add a new operation to the list
        /// </summary>
        /// <param name="operation"></param>
        internal void AddOperation(HistoryOperation operation)
        {
            // if we are in the middle of the list (i.e. some operations have been undone: remove the last operations since they can't be redone)
            if (_lastOp != (_operations.Count - 1))
                // remove all operations after the current_operation_index
                for (int i = _operations.Count - 1; i > _lastOp; i--)
                {
                    _operations.RemoveAt(i);
                    // An open group start is shifted back once per discarded entry, so EndGroup
                    // still counts only the operations added since StartGroup.
                    if (firstGroupOpId < int.MaxValue)
                        firstGroupOpId--;
                }

            // Add the operation in the list
            _operations.Add(operation);
            // After the trim _lastOp is Count-2, so this makes it point at the new entry.
            _lastOp++;

            _grid.OnHistoryChange();
        }

        /// <summary>
        /// Start the grouping of multiple operations as a single one; to be called right before the start of a group of operations
        /// EndGroup() has to be called after the grouped operations (may be several in different execution with other method in between)
        /// </summary>
        internal void StartGroup()
        {
            // Records the index the first grouped operation will get; EndGroup counts from here.
            firstGroupOpId = _operations.Count;
        }

        /// <summary>
        /// Same as StartGroup but with a fixed number of operations defined in the parameter.
        /// EndGroup() function does not have to be called.
        /// </summary>
        /// <param name="operationsCount">Number of grouped operations</param>
        internal void StartGroup(int operationsCount)
        {
            // Static value read by the HistoryOperation constructors that take no group argument:
            // the next N operations get N, N-1, ..., 1, and afterwards it stays at 0. Being
            // static, it is shared by every GridHistory instance.
            nextOpGroupValue = operationsCount;
        }
        /// <summary>
        /// End the grouping of multiple operations as defined with StartGroup
        /// </summary>
        internal void EndGroup()
        {
            int nextPos = _operations.Count; // index of next operation (after the last one)
            // If StartGroup was not called, firstGroupOpId is int.MaxValue, so the count is
            // negative and nothing is grouped.
            int groupCount = nextPos - firstGroupOpId;

            // A single operation stays ungrouped, since grouping it would only give it the counter
            // 1.
            if (groupCount > 1)
                GroupLastOperations(nextPos - firstGroupOpId);

            // Reset for the next operations
            firstGroupOpId = int.MaxValue;
        }

        /// <summary>
        /// Group (or ungroup) the N last execute operations
        /// If N == 0, the last operation is ungrouped.
        /// </summary>
        /// <param name="operationsCount">Number of operations to group from the end of the operations list (0 to ungroup)</param>
        public void GroupLastOperations(int operationsCount)
        {
            // The request is ignored when it asks for more operations than exist.
            if (_operations.Count < operationsCount)
                return;

            for (int i = 0; i < operationsCount; i++)
            {
                var operation = (HistoryOperation)_operations[_operations.Count - operationsCount + i];
                // Counters run from N on the oldest member down to 1 on the newest, which is the
                // order Undo and Redo check for.
                operation.GroupedOperations = operationsCount - i;
                _operations[_operations.Count - operationsCount + i] = operation;
            }
        }

        /// <summary>
        /// Check if undo is possible
        /// </summary>
        public bool UndoAvailable() => _lastOp > -1;

        /// <summary>
        /// Check if redo is possible
        /// </summary>
        /// <returns></returns>
        public bool RedoAvailable() => _lastOp < (_operations.Count - 1);
    }
}
