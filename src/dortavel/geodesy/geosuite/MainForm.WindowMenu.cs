/*
 * Rearranges the docked documents as vertical tiles, horizontal tiles, a cascade or plain tabs.
 * The tiling and tab handlers first dock every floating window into the panel. They then detach
 * all documents and show them again from a list in reverse order of dockPanel.Documents. Layout of
 * the dock panel and any live CAD window is suspended for the whole operation and resumed after
 * any swallowed exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace dortavel.geodesy.geosuite {
	
	public partial class MainForm : Form {

		private void mnuWindowTileVert_Click(object sender, EventArgs e) {
			dockPanel.SuspendLayout();
			if (_cadWindow != null && !_cadWindow.IsDisposed) {
				_cadWindow.SuspendLayout();
			}
			try {
				//dock float windows
				ReadOnlyCollection<WeifenLuo.WinFormsUI.Docking.FloatWindow> floatWindows = dockPanel.FloatWindows;
				// The floating windows are copied into a list first, because docking changes the
				// panel's FloatWindows while the loop runs.
				List<WeifenLuo.WinFormsUI.Docking.FloatWindow> floatWindowList = new List<WeifenLuo.WinFormsUI.Docking.FloatWindow>();
				foreach (WeifenLuo.WinFormsUI.Docking.FloatWindow floatWindow in floatWindows) {
					floatWindowList.Add(floatWindow);
				}
				foreach (WeifenLuo.WinFormsUI.Docking.FloatWindow floatWindow in floatWindowList) {
					floatWindow.DockTo(dockPanel, DockStyle.Fill);
				}
				//show all documents in one pane
				List<WeifenLuo.WinFormsUI.Docking.DockContent> documents = new List<WeifenLuo.WinFormsUI.Docking.DockContent>();
				foreach (WeifenLuo.WinFormsUI.Docking.IDockContent document in dockPanel.Documents) {
					// Insert(0) reverses the document order, so the panel's last document becomes
					// documents[0], the anchor pane.
					documents.Insert(0, (WeifenLuo.WinFormsUI.Docking.DockContent)document.DockHandler.Form);
				}
				foreach (WeifenLuo.WinFormsUI.Docking.DockContent document in documents) {
					// Detaching every document first lets each be shown again in a fresh
					// arrangement.
					document.DockHandler.DockPanel = null;
				}
				// With no documents this index throws; the exception is swallowed and layout is
				// still resumed below.
				documents[0].Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
				for (int index = documents.Count - 1; index > 0; --index) {
					// Documents are split off the anchor's pane from last to second with
					// proportion 1/(index+1). With three documents, index 2 gets 1/3 and index 1
					// gets 1/2.
					documents[index].Show(documents[0].Pane, WeifenLuo.WinFormsUI.Docking.DockAlignment.Top, 1.0 / (index + 1));
				}
			} catch (Exception) {
			}
			dockPanel.ResumeLayout();
			if (_cadWindow != null && !_cadWindow.IsDisposed) {
				_cadWindow.ResumeLayout();
			}
		}
		
		private void mnuWindowTileHoriz_Click(object sender, EventArgs e) {
			dockPanel.SuspendLayout();
			if (_cadWindow != null && !_cadWindow.IsDisposed) {
				_cadWindow.SuspendLayout();
			}
			try {
				//dock float windows
				ReadOnlyCollection<WeifenLuo.WinFormsUI.Docking.FloatWindow> floatWindows = dockPanel.FloatWindows;
				List<WeifenLuo.WinFormsUI.Docking.FloatWindow> floatWindowList = new List<WeifenLuo.WinFormsUI.Docking.FloatWindow>();
				foreach (WeifenLuo.WinFormsUI.Docking.FloatWindow floatWindow in floatWindows) {
					floatWindowList.Add(floatWindow);
				}
				foreach (WeifenLuo.WinFormsUI.Docking.FloatWindow floatWindow in floatWindowList) {
					floatWindow.DockTo(dockPanel, DockStyle.Fill);
				}
				//show all documents in one pane
				List<WeifenLuo.WinFormsUI.Docking.DockContent> documents = new List<WeifenLuo.WinFormsUI.Docking.DockContent>();
				foreach (WeifenLuo.WinFormsUI.Docking.IDockContent document in dockPanel.Documents) {
					documents.Insert(0, (WeifenLuo.WinFormsUI.Docking.DockContent)document.DockHandler.Form);
				}
				foreach (WeifenLuo.WinFormsUI.Docking.DockContent document in documents) {
					document.DockHandler.DockPanel = null;
				}
				documents[0].Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
				for (int index = documents.Count - 1; index > 0; --index) {
					// Same split as the vertical tiling, but aligned left, so the documents sit
					// side by side.
					documents[index].Show(documents[0].Pane, WeifenLuo.WinFormsUI.Docking.DockAlignment.Left, 1.0 / (index + 1));
				}
			} catch (Exception) {
			}
			dockPanel.ResumeLayout();
			if (_cadWindow != null && !_cadWindow.IsDisposed) {
				_cadWindow.ResumeLayout();
			}
		}
		
		private void mnuWindowCascade_Click(object sender, EventArgs e) {
			dockPanel.SuspendLayout(true);
			int documentCount = dockPanel.DocumentsCount;
			System.Drawing.Point location = new System.Drawing.Point(this.Left + dockPanel.Left + (int)dockPanel.DockLeftPortion, this.Top + dockPanel.Top + 50);
			// Each window is shrunk by 50 px per document so the offsets fit. For example, with 3
			// documents, a client width of 1000 and a left dock portion of 200, the width is 650.
			System.Drawing.Size size = new System.Drawing.Size(dockPanel.ClientRectangle.Width - (int)dockPanel.DockLeftPortion - documentCount * 50, dockPanel.ClientRectangle.Height - (int)dockPanel.DockBottomPortion - 50 - documentCount * 50);
			foreach (WeifenLuo.WinFormsUI.Docking.IDockContent document in dockPanel.Documents) {
				((WeifenLuo.WinFormsUI.Docking.DockContent)document.DockHandler.Form).FloatAt(new System.Drawing.Rectangle(location, size));
				// Each window floats 50 px further right and down than the one before it.
				location.X += 50;
				location.Y += 50;
			}
			dockPanel.ResumeLayout(true, true);
		}

		private void mnuWindowTabs_Click(object sender, EventArgs e) {
			dockPanel.SuspendLayout();
			if (_cadWindow != null && !_cadWindow.IsDisposed) {
				_cadWindow.SuspendLayout();
			}
			try {
				//dock float windows
				ReadOnlyCollection<WeifenLuo.WinFormsUI.Docking.FloatWindow> floatWindows = dockPanel.FloatWindows;
				List<WeifenLuo.WinFormsUI.Docking.FloatWindow> floatWindowList = new List<WeifenLuo.WinFormsUI.Docking.FloatWindow>();
				foreach (WeifenLuo.WinFormsUI.Docking.FloatWindow floatWindow in floatWindows) {
					floatWindowList.Add(floatWindow);
				}
				foreach (WeifenLuo.WinFormsUI.Docking.FloatWindow floatWindow in floatWindowList) {
					floatWindow.DockTo(dockPanel, DockStyle.Fill);
				}
				//show all documents in one pane
				List<WeifenLuo.WinFormsUI.Docking.DockContent> documents = new List<WeifenLuo.WinFormsUI.Docking.DockContent>();
				foreach (WeifenLuo.WinFormsUI.Docking.IDockContent document in dockPanel.Documents) {
					documents.Insert(0, (WeifenLuo.WinFormsUI.Docking.DockContent)document.DockHandler.Form);
				}
				foreach (WeifenLuo.WinFormsUI.Docking.DockContent document in documents) {
					document.DockHandler.DockPanel = null;
				}
				documents[0].Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
				for (int index = documents.Count - 1; index > 0; --index) {
					// Every document is shown again as a plain Document in the same panel, which
					// turns them back into tabs.
					documents[index].Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
				}
			} catch (Exception) {
			}
			dockPanel.ResumeLayout();
			if (_cadWindow != null && !_cadWindow.IsDisposed) {
				_cadWindow.ResumeLayout();
			}
		}
	}
}
