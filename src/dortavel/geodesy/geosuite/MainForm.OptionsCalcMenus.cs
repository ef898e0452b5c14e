/*
 * Options, batch, calculation and a few other menu handlers. The options dialog is cached in
 * _optionsWindow and the batch window in _batchWindow; each is rebuilt only when null or disposed.
 * After the options dialog closes, the backup timer is reconfigured from the saved settings. The
 * reframe commands save which mode was used last before starting a calculation.
 */
using System;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite {

	public partial class MainForm : Form {

		//======== Options ==========================
		
		void mnuToolsOptions_Click(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			// DoEvents lets the wait cursor appear before the options window is built and loaded.
			Application.DoEvents();
			if(_optionsWindow == null || _optionsWindow.IsDisposed) {
				_optionsWindow = new OptionsWindow();
			}
			// Values are reloaded on every showing, so a cached window never shows stale settings.
			_optionsWindow.LoadCurrentValues();
			Cursor.Current = Cursors.Default;
			_optionsWindow.ShowDialog(this);
			// Runs whatever the dialog result. BackupAuto is in minutes: 5 gives an interval of
			// 300000 ms, and 0 or less stops the timer.
			if(dortavel.geodesy.geosuite.Properties.Settings.Default.BackupAuto > 0) {
				tmrBackup.Interval = dortavel.geodesy.geosuite.Properties.Settings.Default.BackupAuto * 60000;
				tmrBackup.Enabled = true;
			} else {
				tmrBackup.Enabled = false;
			}
		}
		
		void mnuToolsGraphicalOptions_Click(object sender, EventArgs e) {
			if(_cadWindow != null && !_cadWindow.IsDisposed && _cadWindow.Visible) {
				// Acts only on a CAD window that exists, is not disposed and is visible.
				_cadWindow.ShowGeneralOptions();
			}
		}

		void mnuToolsBatch_Click(object sender, EventArgs e) {
			// The batch window opens only while the calculation menu is visible.
			if(!mnuCalc.Visible) {return;}
			Application.DoEvents();
			if(_batchWindow == null || _batchWindow.IsDisposed) {
				_batchWindow = new BatchWindow();
			}
			_batchWindow.Visible = false;
			_batchWindow.Show(this);
		}
		
		//======== Calculations =====================

		void mnuCalcReframe_Click(object sender, EventArgs e) {
			// The mode is saved immediately: 0 for the file-based reframe, 1 for the interactive
			// one.
			dortavel.geodesy.geosuite.Properties.Settings.Default.LastReframeMode = 0;
			dortavel.geodesy.geosuite.Properties.Settings.Default.Save();
			OpenCalculation(new transformer.reframe.ReframeTransformer(), null, null, false);
		}

		void mnuCalcReframeInteractive_Click(object sender, EventArgs e) {
			dortavel.geodesy.geosuite.Properties.Settings.Default.LastReframeMode = 1;
			dortavel.geodesy.geosuite.Properties.Settings.Default.Save();
			dortavel.geodesy.geosuite.transformer.reframe.MainForm.InteractiveCalculation(Program.Options.LangId);
		}
		
		void mnuCalcReframeIliRules_Click(object sender, EventArgs e) {
			IliRulesWindow irWindow = new IliRulesWindow("REFRAME");
			irWindow.ShowDialog(this);
		}

		void mnuCalcTransintIliRules_Click(object sender, EventArgs e) {
			IliRulesWindow irWindow = new IliRulesWindow("TRANSINT");
			irWindow.ShowDialog(this);
		}

		void mnuCalcTransint_Click(object sender, EventArgs e) {
			OpenCalculation(new dortavel.geodesy.geosuite.transformer.transint.TransintTransformer(), null, null, false);
		}

		void mnuCalcGrid_Click(object sender, EventArgs e) {
			OpenCalculation(new dortavel.geodesy.geosuite.transformer.grid.GridTransformer(), null, null, false);
		}
		
		//======== Others ==========================

		void mnuEditSort_DropDownOpening(object sender, EventArgs e) {
			// The sort submenu items follow the enabled state of their parent each time it opens.
			mnuEditSortAz.Enabled = mnuEditSort.Enabled;
			mnuEditSortZa.Enabled = mnuEditSort.Enabled;
		}

		void mnuHelpUpdate_Click(object sender, EventArgs e) {
			Program.CheckForUpdates(false);
		}
		
	}
}
