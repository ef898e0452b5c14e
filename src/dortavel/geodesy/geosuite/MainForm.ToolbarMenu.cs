/*
 * Toggles the visibility of the three toolbars. A reset clears the saved toolbar layout and
 * rebuilds it with RestoreTsLayout from the now empty collection.
 */
using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite {

	public partial class MainForm : Form {

		private void mnuViewTbGridEdit_Click(object sender, EventArgs e) {
			tsGridEdit.Visible = !tsGridEdit.Visible;
		}
		
		private void mnuViewTbCalc_Click(object sender, EventArgs e) {
			tsCalc.Visible = !tsCalc.Visible;
		}

		private void mnuViewTbTools_Click(object sender, EventArgs e) {
			tsTools.Visible = !tsTools.Visible;
		}
		
		private void mnuViewTbReset_Click(object sender, EventArgs e) {
			// The saved collection must be cleared before RestoreTsLayout runs, otherwise the old
			// layout would be restored.
			dortavel.geodesy.geosuite.Properties.Settings.Default.ToolStrips = new System.Collections.Specialized.StringCollection();
			RestoreTsLayout();
		}
	}
}
