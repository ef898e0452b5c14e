using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;

using SourceGrid;
using DevAge.ComponentModel.Validator;
using System.Windows.Forms;

using dortavel.geodesy.fileeditor.formats;

namespace dortavel.geodesy.fileeditor
{
    /// <summary>
	/// Control for LTF/MTF file edition
	/// </summary>
	public partial class GridEdit : UserControl
	{
		#region constructor/destructor

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion

		#region Layout section

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.grid = new SourceGrid.Grid();

            this.SuspendLayout();

            grid.EnableEdit = true;
            grid.EnableSort = true;
            grid.Location = new System.Drawing.Point(32, 16);
            grid.Name = "grid";
            grid.OptimizeMode = CellOptimizeMode.ForRows;
            grid.SelectionMode = GridSelectionMode.Row;
            grid.Size = new System.Drawing.Size(216, 108);
            grid.TabIndex = 0;
            grid.TabStop = true;

            this.Controls.Add(grid);

            this.Name = "GridEdit";
            this.Size = new System.Drawing.Size(275, 142);

            this.Load += new EventHandler(GridEdit_Load);
            this.Disposed += new EventHandler(GridEdit_Disposed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
