/*
 * Binds a grid to its ParametersWindow and uses the grid's own Name to tell which of the window's
 * grids it is, so that it can report the file shown in that grid's matching combo box. The window
 * comes from the constructor, SetParametersWin or SetMembers, and must be set before
 * GetFileToReload is called.
 */
namespace dortavel.geodesy.geosuite.transformer.lnaus {
    public class Grid : GridBase {
        /// <summary>
        /// Static, so one flag is shared by every Grid instance; it starts as true and is read or
        /// changed through Debugging.
        /// </summary>
        private static bool _debug = true;

        private ParametersWindow _parametersWin;
        private System.Windows.Forms.ContextMenuStrip _ctxtMnu;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        internal static bool Debugging {
            get { return _debug; }
            set { _debug = value; }
        }

        public void SetParametersWin(ParametersWindow value) {
            _parametersWin = value;
        }

        public void SetCtxtMnu(System.Windows.Forms.ContextMenuStrip value) {
            _ctxtMnu = value;
        }

        public Grid() {
        }

        public Grid(ParametersWindow paramWin) {
            _parametersWin = paramWin;
        }

        public override System.Windows.Forms.Form GetParamWindow() {
            return _parametersWin;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the form is not a ParametersWindow, and this
        /// happens before the base class sees the form.
        /// </summary>
        public override void SetMembers(System.Windows.Forms.Form paramWin) {
            _parametersWin = (ParametersWindow)paramWin;
            base.SetMembers(paramWin);
        }

        public override void SetMembers(System.Windows.Forms.Form paramWin, System.Windows.Forms.ContextMenuStrip ctxtMnu) {
            _parametersWin = (ParametersWindow)paramWin;
            _ctxtMnu = ctxtMnu;
            base.SetMembers(paramWin, ctxtMnu);
        }

        /// <summary>
        /// Compares Name with each grid of the window in turn, and the first match wins. For
        /// example, the grid named like gridCorrInstr returns the text of cboCorrFileInstr. The
        /// three settings grids return null, meaning there is no file. A null _parametersWin causes
        /// a NullReferenceException.
        /// </summary>
        public override string GetFileToReload() {
            string fileName;
            if (Name == _parametersWin.gridPoints.Name) {
                fileName = _parametersWin.cboTopologyFile.Text;
            } else if (Name == _parametersWin.gridAdjSettings.Name) {
                fileName = null;
            } else if (Name == _parametersWin.gridInterpolSettings.Name) {
                fileName = null;
            } else if (Name == _parametersWin.gridCorrLevelPoleSettings.Name) {
                fileName = null;
            } else if (Name == _parametersWin.gridCorrInstr.Name) {
                fileName = _parametersWin.cboCorrFileInstr.Text;
            } else if (Name == _parametersWin.gridCalibrLevelPoles.Name) {
                fileName = _parametersWin.cboCalibrFileLevelPoles.Text;
            } else if (Name == _parametersWin.gridMeasSel.Name) {
                fileName = _parametersWin.cboMeasSelFile.Text;
            } else {
                // Any grid whose Name matches none of the window's grids throws.
                throw new ParamWindowException(_parametersWin, "unknown sender in method Grid.GetFileToReload");
            }
            return fileName;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Owned components are disposed only on an explicit dispose, and base cleanup runs in
            // both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
    }
}
