using System;
using System.Collections.Generic;
using dortavel.geodesy.geosuite.transformer;
using SourceGrid;
using GridBase = dortavel.geodesy.geosuite.transformer.GridBase;
using Xunit;

namespace GeoSuite.Tests
{
    /// <summary>
    /// The row actions of the parameter-grid context menu (ContextMnuGridEdit) on a GridBase with a
    /// header row and a numbered first column, as the menu items call them with their grid.
    /// </summary>
    public class GridMenuTests
    {
        private static GridBase NewGrid(params string[] names)
        {
            var grid = new GridBase();
            grid.Redim(names.Length + 1, 3);
            grid.FixedRows = 1;
            grid.FixedColumns = 1;
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("");
            grid[0, 1] = new SourceGrid.Cells.ColumnHeader("Name");
            grid[0, 2] = new SourceGrid.Cells.ColumnHeader("Value");
            for (int i = 1; i <= names.Length; i++)
            {
                grid[i, 0] = new SourceGrid.Cells.Cell(i);
                grid[i, 1] = new SourceGrid.Cells.Cell(names[i - 1]);
                grid[i, 2] = new SourceGrid.Cells.Cell(i * 10);
            }
            return grid;
        }

        private static string Names(GridBase grid)
        {
            var names = new List<string>();
            for (int i = grid.FixedRows; i < grid.RowsCount; i++)
                names.Add(grid[i, 1] == null ? "-" : grid[i, 1].Value.ToString());
            return string.Join(",", names);
        }

        [Fact]
        public void InsertAboveSelectedRowsRenumbersAndRemoveDropsThem()
        {
            GridBase grid = NewGrid("A", "B", "C");
            var loaded = new List<int>();
            // The module's line loader fills the new row, its number included
            CtxtMnuGridAdapter.LoadGridLine_Callback load = (line, record) =>
            {
                loaded.Add(line);
                Assert.Equal(new object[] { "", "", "" }, record);
                grid[line, 0] = new SourceGrid.Cells.Cell(line);
                grid[line, 1] = new SourceGrid.Cells.Cell("new");
            };

            grid.Selection.SelectRow(2, true);
            ContextMnuGridEdit.CtxtMnuGridRowInsert_Click(grid, EventArgs.Empty, load);
            Assert.Equal(new[] { 2 }, loaded);
            Assert.Equal("A,new,B,C", Names(grid));
            Assert.Equal("4", grid[4, 0].Value);

            // Without a full row or a single column selected nothing is inserted
            grid.Selection.ResetSelection(false);
            grid.Selection.SelectRange(new Range(1, 1, 1, 2), true);
            ContextMnuGridEdit.CtxtMnuGridRowInsert_Click(grid, EventArgs.Empty, load);
            Assert.Equal(4, grid.RowsCount - grid.FixedRows);

            var removed = new List<int>();
            grid.Selection.ResetSelection(false);
            grid.Selection.SelectRange(new Range(2, 0, 3, 2), true);
            ContextMnuGridEdit.CtxtMnuGridRowRemove_Click(grid, EventArgs.Empty, (s, e, row) => removed.Add(row));
            Assert.Equal(new[] { 3, 2 }, removed);
            Assert.Equal("A,C", Names(grid));
            // the numbers written by the insert above are renumbered again
            Assert.Equal("2", grid[2, 0].Value);
        }

        [Fact]
        public void SortOrdersTheSelectedRowsByTheSelectedColumn()
        {
            GridBase grid = NewGrid("D", "B", "C", "A");
            grid.Selection.SelectRange(new Range(2, 1, 4, 1), true);
            ContextMnuGridEdit.CtxtMnuGridSortAsc_Click(grid, EventArgs.Empty);
            // Rows 2..4 are sorted by name, the values move with them, row 1 stays
            Assert.Equal("D,A,B,C", Names(grid));
            Assert.Equal(40, grid[2, 2].Value);

            grid.Selection.ResetSelection(false);
            grid.Selection.SelectRange(new Range(1, 2, 4, 2), true);
            ContextMnuGridEdit.CtxtMnuGridSortDesc_Click(grid, EventArgs.Empty);
            Assert.Equal("A,C,B,D", Names(grid));
        }
    }
}
