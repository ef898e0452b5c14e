/*
 * A dialog reads a coordinates file, lets the user choose two reference points and one or more
 * further points, and projects those points onto the line through the reference points, which can
 * optionally be rotated or shifted parallel, by calling BaseCalculations.ProjectPointsOnLine. Load
 * fills _coordinates, keyed by point ID padded to 14 characters, and fills the three combo boxes
 * with the trimmed IDs. Each Calculate click therefore re-pads the chosen text to find its point.
 * It then writes a temporary drawing file, shows it in the drawing control and lists the results
 * in a ListViewBox. Points picked there build up in _pointsToSave over successive calculations and
 * are returned through Tag when the Close button is used.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using dortavel.geodesy.drawing;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.ComponentModel;
using dortavel.geodesy.geosuite.transformer;
using Point = dortavel.geodesy.geosuite.transformer.Point;
using View = dortavel.geodesy.drawing.View;

namespace dortavel.geodesy.geosuite.topometric
{
    public class ProjPointOnLine : Form
    {
        /// <summary>
        /// Path of the coordinates file, which is read on Load rather than in the constructor.
        /// </summary>
        string _coordinatesFile;

        /// <summary>
        /// Keys are IDs padded with spaces to 14 characters, while the combo boxes show trimmed
        /// IDs, so every lookup must pad the same way or it throws KeyNotFoundException.
        /// </summary>
        Dictionary<string, Point> _coordinates = new Dictionary<string, Point>();

        /// <summary>
        /// Grows with every confirmed result dialog and is never cleared, so results from several
        /// calculations are returned together.
        /// </summary>
        List<Point> _pointsToSave = new List<Point>();

        Drawing2D _drawing;
        /// <summary>
        /// Kept between calculations so later runs reuse the same temporary file name; the file is
        /// deleted on closing.
        /// </summary>
        DrawingFile _drawingFile;
        View _drawingView;

        /// <summary>
        /// Passed to FileProcessor when the coordinates file is parsed.
        /// </summary>
        static CultureInfo _langCulture = System.Globalization.CultureInfo.CurrentCulture;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox grpLine;
        private System.Windows.Forms.ComboBox cboLinePt2;
        private System.Windows.Forms.Label lblLinePt2;
        private System.Windows.Forms.ComboBox cboLinePt1;
        private System.Windows.Forms.Label lblLinePt1;
        private System.Windows.Forms.CheckBox chkRotation;
        private System.Windows.Forms.CheckBox chkParallel;
        private System.Windows.Forms.Label lblPara;
        private System.Windows.Forms.TextBox txtParaDist;
        private System.Windows.Forms.Label lblRotation;
        private System.Windows.Forms.TextBox txtRotation;
        private System.Windows.Forms.GroupBox grpPoints;
        private System.Windows.Forms.ComboBox cboPoint;
        private System.Windows.Forms.Label lblPt;
        private System.Windows.Forms.Button btnPtRemove;
        private System.Windows.Forms.Button btnPtAdd;
        private System.Windows.Forms.ListBox lstPoints;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Only stores its arguments; the file is read later, in the Load handler.
        /// </summary>
        public ProjPointOnLine(string coordinatesFile, Drawing2D drawingControl)
        {
            InitializeComponent();

            this._coordinatesFile = coordinatesFile;
            this._drawing = drawingControl;
        }


        #region Form functions

        private void chkParallel_CheckedChanged(object sender, EventArgs e)
        {
            lblPara.Enabled = chkParallel.Checked;
            txtParaDist.Enabled = chkParallel.Checked;
        }

        private void chkRotation_CheckedChanged(object sender, EventArgs e)
        {
            lblRotation.Enabled = chkRotation.Checked;
            txtRotation.Enabled = chkRotation.Checked;
        }

        /// <summary>
        /// Add is enabled only when the typed text exactly equals one of the loaded IDs, so the
        /// list can hold only IDs that exist in _coordinates.
        /// </summary>
        private void cboPoint_TextChanged(object sender, EventArgs e)
        {
            btnPtAdd.Enabled = cboPoint.Items.Contains(cboPoint.Text);
        }

        private void btnPtAdd_Click(object sender, EventArgs e)
        {
            // Duplicates are refused; the list is sorted, so its order is not the order of adding.
            if (!lstPoints.Items.Contains(cboPoint.Text))
            {
                lstPoints.Items.Add(cboPoint.Text);
            }
            else
            {
                MessageBox.Show("Already in list!");
            }
        }

        private void lstPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps Remove disabled while nothing is selected, so the Remove handler never gets a
            // null item.
            btnPtRemove.Enabled = lstPoints.SelectedItem != null;
        }

        private void btnPtRemove_Click(object sender, EventArgs e)
        {
            lstPoints.Items.Remove(lstPoints.SelectedItem);
        }

        /// <summary>
        /// btnOk has DialogResult.OK, so a click would close a modally shown form; when validation
        /// fails the result is reset to None so the user can correct the input.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (CheckFormInputs())
            {
                Point linePoint1 = null, linePoint2 = null;
                double rotation = 0d;
                double paraDist = 0d;
                
                List<Point> projPoints = new List<Point>();

                try
                {
                    // Line point names are padded to match the dictionary keys; an unknown name
                    // throws and is reported by the catch below.
                    linePoint1 = _coordinates[cboLinePt1.Text.PadRight(14)];
                    linePoint2 = _coordinates[cboLinePt2.Text.PadRight(14)];

                    if (chkRotation.Checked)
                    {
                        // CheckFormInputs has already parsed this text, so the return value is not
                        // checked here; if parsing did fail, rotation would stay 0.
                        double.TryParse(txtRotation.Text, out rotation);
                    }

                    if (chkParallel.Checked)
                    {
                        double.TryParse(txtParaDist.Text, out paraDist);
                    }

                    // The list points come first, then the combo point, unless it is already
                    // listed. With list {A, B} and combo C, the points projected are A, B, C; with
                    // combo A they are A, B.
                    for (int i = 0; i < lstPoints.Items.Count; i++)
                    {
                        projPoints.Add(_coordinates[lstPoints.Items[i].ToString().PadRight(14)]);
                    }

                    if (!lstPoints.Items.Contains(cboPoint.Text))
                    {
                        projPoints.Add(_coordinates[cboPoint.Text.PadRight(14)]);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "Incorrect or inconsistant input values", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                #region Create temporary .geo file, for drawing

                try
                {
                    string fileName = null;

                    // Only the first calculation creates a temporary file name; later ones
                    // overwrite that same file.
                    if (_drawingFile == null)
                    {
                        fileName = Path.GetTempFileName();
                    }
                    else
                    {
                        fileName = _drawingFile.Name;
                    }

                    // A new DrawingFile is created each time, so entities from an earlier
                    // calculation are not carried over.
                    _drawingFile = new DrawingFile(fileName, "Topometric calculations");

                    // Referece line
                    DrawEntityCollection linesRefCol = new DrawEntityCollection("PROJ_LINES", "Reference lines", typeof(DrawLine), true, null);

                    // Draws the plain line between the two chosen points, without the rotation or
                    // parallel shift.
                    DrawLine linesRef = new DrawLine(0, null, linePoint1.E, linePoint1.N, 0, linePoint2.E, linePoint2.N, 0);

                    linesRefCol.Add(linesRef);
                    _drawingFile.Add(linesRefCol);


                    // Construction lines
                    DrawEntityCollection linesCtrCol = new DrawEntityCollection("CONSTR_LINES", "Construction lines", typeof(DrawLine), true, null);

                    // Projections
                    DrawEntityCollection pointsProjCol = new DrawEntityCollection("RESULTS", "Projected points", typeof(DrawPoint), true, null);

                    #endregion

                    #region Prepare and show result
                    
                    string[] columnHeaders = new string[] { "Projected point name", "East coordinate [m]", "North coordinate [m]", "Distance point-line [m]" };
                    HorizontalAlignment[] columnAlignments = new HorizontalAlignment[] { HorizontalAlignment.Left, HorizontalAlignment.Right, HorizontalAlignment.Right, HorizontalAlignment.Right };
                    int[] columnWidths = new int[] { 120, 120, 120, 120 };
                    List<string[]> items = new List<string[]>();
                    // One flag per row; rows are flagged only when there is a single result.
                    List<bool> locked = new List<bool>();
                    
                    List<DrawLine> projLines = new List<DrawLine>();

                    // The projection lines come back through the out parameter and go to the
                    // construction layer; each result res[i] is paired by index with
                    // projPoints[i].
                    Point[] res = BaseCalculations.ProjectPointsOnLine(linePoint1, linePoint2, rotation, paraDist, projPoints.ToArray(), out projLines);
                    
      
                    for (int i = 0; i < res.Length; i++)
                    {
                        // The point-line distance is measured between each original point and its
                        // projection and shown to four decimals, for example 12.3456, using the
                        // current culture's decimal separator.
                        double distance = BaseCalculations.GetDistance(res[i], projPoints[i]);
                        items.Add(new string[] { projPoints[i].Id.ToString().TrimEnd(), res[i].E.ToString("0.0000"), res[i].N.ToString("0.0000"), distance.ToString("0.0000") });

                        locked.Add(res.Length == 1);

                        // Results
                        pointsProjCol.Add(new DrawPoint(i, projPoints[i].Id.ToString().TrimEnd() + " (proj.)", res[i].E, res[i].N, 0, DrawPoint.PointSymbol.Pentagon));
                    }

                    for (int i = 0; i < projLines.Count; i++)
                    {
                        linesCtrCol.Add(projLines[i]);
                    }

                    _drawingFile.Add(linesCtrCol);

                    _drawingFile.Add(pointsProjCol);

                    // Errors while saving or displaying the drawing are swallowed so that the
                    // result dialog still appears.
                    try
                    {
                        DrawingFile.SaveToFile(fileName, ref _drawingFile);

                        _drawingView = _drawing.AddView(fileName, "Projections", true, null);

                        Layer lr = _drawingView.GetLayer("_CONSTR_LINES");

                        LayerStyle ls = lr.GetStyle();

                        // Construction lines are drawn with 3-unit dashes and 3-unit gaps, which
                        // sets them apart from the solid reference line.
                        ls.SetDrawStyle(DashStyle.Dash, new float[] { 3.0f, 3.0f });

                        lr.SetStyle(ls);

                        _drawing.Redraw();
                    }
                    catch (Exception)
                    {
                    }

                    ListViewBox resultBox = new ListViewBox();

                    // The dictionary gives ListViewBox the columns that hold ID, E and N (0, 1 and
                    // 2), so it can build points from the rows the user selects.
                    if (resultBox.ShowDialog(this, this.Text, "Results:",
                                             columnHeaders, columnAlignments, columnWidths,
                                             items.ToArray(), locked.ToArray(),
                                             new Dictionary<string, int> { { "ID", 0 },
                                                                           { "E", 1 },
                                                                           { "N", 2 }
                                             }) == DialogResult.OK)
                    {
                        // Appends rather than replaces, so selections from earlier calculations
                        // are kept.
                        _pointsToSave.AddRange(resultBox.GetSelectedPoints());
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Calculation error: no result", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which is reported and given focus.
        /// Both line points and the point to project must be selected from the lists, and the two
        /// line points must differ.
        /// </summary>
        private bool CheckFormInputs()
        {
            // Refernece line points
            if (cboLinePt1.SelectedItem == null)
            {
                MessageBox.Show(this, "Line point 1 not defined or unkonwn!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                cboLinePt1.Focus();
                return false;
            }

            if (cboLinePt2.SelectedItem == null)
            {
                MessageBox.Show(this, "Line point 2 not defined or unkonwn!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                cboLinePt2.Focus();
                return false;
            }

            // cboLinePt1_SelectedIndexChanged already removes point 1 from the second list, but
            // typed text could still match, so the names are compared here too.
            if (cboLinePt1.Text.CompareTo(cboLinePt2.Text) == 0)
            {
                MessageBox.Show(this, "Line points 1 and 2 may not be identical!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                cboLinePt2.Focus();
                return false;
            }

            if (cboPoint.SelectedItem == null)
            {
                MessageBox.Show(this, "Point (to project on line) not defined or unkonwn!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                cboPoint.Focus();
                return false;
            }

            if (chkRotation.Checked)
            {
                if (txtRotation.Text.Trim() == "")
                {
                    // Empty text simply switches rotation off; through CheckedChanged this also
                    // disables the field, and btnOk_Click then uses 0.
                    chkRotation.Checked = false;
                }
                else
                {
                    double dblRotation = 0d;
                    if (!double.TryParse(txtRotation.Text, out dblRotation))
                    {
                        MessageBox.Show(this, "Invalid rotation value!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        txtRotation.Focus();
                        return false;
                    }
                }
            }

            if (chkParallel.Checked)
            {
                if (txtParaDist.Text.Trim() == "")
                {
                    // Empty text switches the parallel shift off, in the same way as rotation.
                    chkParallel.Checked = false;
                }
                else
                {
                    double dblParaDist = 0d;
                    if (!double.TryParse(txtParaDist.Text, out dblParaDist))
                    {
                        MessageBox.Show(this, "Invalid parallel displacement value!", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        txtParaDist.Focus();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a single DataExtractor, runs a FileProcessor over the file and returns false on
        /// any exception, in which case the ref arguments may be only partly set. Both lists are
        /// returned to the caller, which reads the parsed points from the first extractor.
        /// </summary>
        internal static bool ReadCoordinatesFile(string coordinatesFile, ref List<DataExtractor> coordDataExtractor, ref FileProcessor fileProcCoord)
        {
            string extractedFile = null;


            coordDataExtractor = new List<DataExtractor>();
            // NOW, THERE IS ONLY ONE COORDINATEFILE READ HERE - BUT THIS IS TOOL_DATA, AND ALSO CHANGABLE IN FURTHER VERSIONS!
            coordDataExtractor.Add(new DataExtractor(3));
            
            try
            {
                fileProcCoord = new FileProcessor("KooFile_Input", coordinatesFile, null, ref coordDataExtractor, int.MaxValue, extractedFile, null, _langCulture, true);

                fileProcCoord.Run();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A failed read or a duplicate point ID ends filling at that point without any message,
        /// leaving the lists empty or incomplete; the form still opens.
        /// </summary>
        private void ProjPointOnLine_Load(object sender, EventArgs e)
        {
            try
            {
                #region Read coordinate file and get points

                List<DataExtractor> coordDataExtractor = null;
                FileProcessor fileProcCoord = null;

                if (!ReadCoordinatesFile(_coordinatesFile, ref coordDataExtractor, ref fileProcCoord))
                {
                    // Used only to jump to the catch below.
                    throw new Exception();
                }

                for (int i = 0; i < coordDataExtractor[0].ExtractionOrder.Count; i++)
                {
                    // ExtractionOrder gives the keys in the order they were extracted, so the
                    // combo boxes list the points in that order.
                    Point toAdd = (Point)coordDataExtractor[0].ExtractedPoints[coordDataExtractor[0].ExtractionOrder[i]];

                    // Dictionary.Add throws on a padded ID that is already present, which stops
                    // the loop.
                    _coordinates.Add(toAdd.Id.ToString().PadRight(14), toAdd);
                    cboLinePt1.Items.Add(toAdd.Id.ToString().TrimEnd());
                    cboLinePt2.Items.Add(toAdd.Id.ToString().TrimEnd());
                    cboPoint.Items.Add(toAdd.Id.ToString().TrimEnd());
                }

                #endregion
            }
            catch (Exception ex)
            {
                
            }
            // Runs whether or not the read succeeded.
            this.Left = 10;
        }

        /// <summary>
        /// Removes the drawing view and deletes the temporary file. A failed delete is ignored and
        /// leaves _drawingFile set.
        /// </summary>
        private void ProjPointOnLine_FormClosing(System.Object sender, FormClosingEventArgs e)
        {
            if (_drawingFile != null)
            {
                // Without a drawing window no view was added (AddView failed on the null control).
                if (_drawingView != null)
                {
                    _drawing.RemoveView(_drawingView, true);
                }

                try
                {
                    File.Delete(_drawingFile.Name);
                    _drawingFile = null;
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the second list from the first without the selected point, so both line points
        /// cannot be picked from the lists alike; clearing also drops any earlier choice for point
        /// 2.
        /// </summary>
        private void cboLinePt1_SelectedIndexChanged(object sender, EventArgs e)
        {
            cboLinePt2.Items.Clear();
            cboLinePt2.Items.AddRange(cboLinePt1.Items.Cast<object>().ToArray());

            if (cboLinePt1.SelectedItem != null)
            {
                cboLinePt2.Items.Remove(cboLinePt1.SelectedItem);
            }
        }

        /// <summary>
        /// Also runs on Escape, because this button is the form's CancelButton. If any points were
        /// saved, the form closes with OK and the list in Tag; otherwise it closes with Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (_pointsToSave.Count > 0)
            {
                this.Tag = _pointsToSave;
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }

            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler used above. Rotation and parallel inputs
        /// start disabled, as do the Add and Remove buttons, until their checkbox or list state
        /// enables them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjPointOnLine));
            this.panBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpLine = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblRotation = new System.Windows.Forms.Label();
            this.txtRotation = new System.Windows.Forms.TextBox();
            this.lblPara = new System.Windows.Forms.Label();
            this.txtParaDist = new System.Windows.Forms.TextBox();
            this.chkRotation = new System.Windows.Forms.CheckBox();
            this.chkParallel = new System.Windows.Forms.CheckBox();
            this.cboLinePt2 = new System.Windows.Forms.ComboBox();
            this.lblLinePt2 = new System.Windows.Forms.Label();
            this.cboLinePt1 = new System.Windows.Forms.ComboBox();
            this.lblLinePt1 = new System.Windows.Forms.Label();
            this.grpPoints = new System.Windows.Forms.GroupBox();
            this.btnPtRemove = new System.Windows.Forms.Button();
            this.btnPtAdd = new System.Windows.Forms.Button();
            this.lstPoints = new System.Windows.Forms.ListBox();
            this.cboPoint = new System.Windows.Forms.ComboBox();
            this.lblPt = new System.Windows.Forms.Label();
            this.panBottom.SuspendLayout();
            this.grpLine.SuspendLayout();
            this.grpPoints.SuspendLayout();
            this.SuspendLayout();
            // 
            // panBottom
            // 
            this.panBottom.Controls.Add(this.btnCancel);
            this.panBottom.Controls.Add(this.btnOk);
            this.panBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panBottom.Location = new System.Drawing.Point(0, 313);
            this.panBottom.Name = "panBottom";
            this.panBottom.Size = new System.Drawing.Size(547, 39);
            this.panBottom.TabIndex = 36;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(458, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(370, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 31;
            this.btnOk.Text = "Calculate";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpLine
            // 
            this.grpLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLine.Controls.Add(this.label2);
            this.grpLine.Controls.Add(this.label1);
            this.grpLine.Controls.Add(this.lblRotation);
            this.grpLine.Controls.Add(this.txtRotation);
            this.grpLine.Controls.Add(this.lblPara);
            this.grpLine.Controls.Add(this.txtParaDist);
            this.grpLine.Controls.Add(this.chkRotation);
            this.grpLine.Controls.Add(this.chkParallel);
            this.grpLine.Controls.Add(this.cboLinePt2);
            this.grpLine.Controls.Add(this.lblLinePt2);
            this.grpLine.Controls.Add(this.cboLinePt1);
            this.grpLine.Controls.Add(this.lblLinePt1);
            this.grpLine.Location = new System.Drawing.Point(8, 8);
            this.grpLine.Name = "grpLine";
            this.grpLine.Size = new System.Drawing.Size(528, 144);
            this.grpLine.TabIndex = 37;
            this.grpLine.TabStop = false;
            this.grpLine.Text = "Reference line";
            // 
            // label2
            // 
            this.label2.Enabled = false;
            this.label2.Location = new System.Drawing.Point(432, 112);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(24, 16);
            this.label2.TabIndex = 52;
            this.label2.Text = "[m]";
            // 
            // label1
            // 
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(176, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(24, 16);
            this.label1.TabIndex = 51;
            this.label1.Text = "[g]";
            // 
            // lblRotation
            // 
            this.lblRotation.Enabled = false;
            this.lblRotation.Location = new System.Drawing.Point(40, 96);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(216, 16);
            this.lblRotation.TabIndex = 50;
            this.lblRotation.Text = "Angle (+ clockwise, - counterclockwise):";
            // 
            // txtRotation
            // 
            this.txtRotation.Enabled = false;
            this.txtRotation.Location = new System.Drawing.Point(40, 112);
            this.txtRotation.Name = "txtRotation";
            this.txtRotation.Size = new System.Drawing.Size(128, 20);
            this.txtRotation.TabIndex = 49;
            // 
            // lblPara
            // 
            this.lblPara.Enabled = false;
            this.lblPara.Location = new System.Drawing.Point(296, 96);
            this.lblPara.Name = "lblPara";
            this.lblPara.Size = new System.Drawing.Size(216, 16);
            this.lblPara.TabIndex = 48;
            this.lblPara.Text = "Distance (+ right, - left):";
            // 
            // txtParaDist
            // 
            this.txtParaDist.Enabled = false;
            this.txtParaDist.Location = new System.Drawing.Point(296, 112);
            this.txtParaDist.Name = "txtParaDist";
            this.txtParaDist.Size = new System.Drawing.Size(128, 20);
            this.txtParaDist.TabIndex = 47;
            // 
            // chkRotation
            // 
            this.chkRotation.AutoSize = true;
            this.chkRotation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRotation.Location = new System.Drawing.Point(16, 72);
            this.chkRotation.Name = "chkRotation";
            this.chkRotation.Size = new System.Drawing.Size(88, 17);
            this.chkRotation.TabIndex = 46;
            this.chkRotation.Text = "Rotate line";
            this.chkRotation.UseVisualStyleBackColor = true;
            this.chkRotation.CheckedChanged += new System.EventHandler(this.chkRotation_CheckedChanged);
            // 
            // chkParallel
            // 
            this.chkParallel.AutoSize = true;
            this.chkParallel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkParallel.Location = new System.Drawing.Point(272, 72);
            this.chkParallel.Name = "chkParallel";
            this.chkParallel.Size = new System.Drawing.Size(68, 17);
            this.chkParallel.TabIndex = 0;
            this.chkParallel.Text = "Parallel";
            this.chkParallel.UseVisualStyleBackColor = true;
            this.chkParallel.CheckedChanged += new System.EventHandler(this.chkParallel_CheckedChanged);
            // 
            // cboLinePt2
            // 
            this.cboLinePt2.FormattingEnabled = true;
            this.cboLinePt2.Location = new System.Drawing.Point(272, 40);
            this.cboLinePt2.Name = "cboLinePt2";
            this.cboLinePt2.Size = new System.Drawing.Size(240, 21);
            this.cboLinePt2.TabIndex = 6;
            // 
            // lblLinePt2
            // 
            this.lblLinePt2.Location = new System.Drawing.Point(272, 24);
            this.lblLinePt2.Name = "lblLinePt2";
            this.lblLinePt2.Size = new System.Drawing.Size(128, 16);
            this.lblLinePt2.TabIndex = 5;
            this.lblLinePt2.Text = "Second point:";
            // 
            // cboLinePt1
            // 
            this.cboLinePt1.FormattingEnabled = true;
            this.cboLinePt1.Location = new System.Drawing.Point(16, 40);
            this.cboLinePt1.Name = "cboLinePt1";
            this.cboLinePt1.Size = new System.Drawing.Size(240, 21);
            this.cboLinePt1.TabIndex = 2;
            this.cboLinePt1.SelectedIndexChanged += new System.EventHandler(this.cboLinePt1_SelectedIndexChanged);
            // 
            // lblLinePt1
            // 
            this.lblLinePt1.Location = new System.Drawing.Point(16, 24);
            this.lblLinePt1.Name = "lblLinePt1";
            this.lblLinePt1.Size = new System.Drawing.Size(128, 16);
            this.lblLinePt1.TabIndex = 1;
            this.lblLinePt1.Text = "First point:";
            // 
            // grpPoints
            // 
            this.grpPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPoints.Controls.Add(this.btnPtRemove);
            this.grpPoints.Controls.Add(this.btnPtAdd);
            this.grpPoints.Controls.Add(this.lstPoints);
            this.grpPoints.Controls.Add(this.cboPoint);
            this.grpPoints.Controls.Add(this.lblPt);
            this.grpPoints.Location = new System.Drawing.Point(8, 160);
            this.grpPoints.Name = "grpPoints";
            this.grpPoints.Size = new System.Drawing.Size(528, 144);
            this.grpPoints.TabIndex = 38;
            this.grpPoints.TabStop = false;
            this.grpPoints.Text = "Point(s) to project";
            // 
            // btnPtRemove
            // 
            this.btnPtRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPtRemove.Enabled = false;
            this.btnPtRemove.Location = new System.Drawing.Point(176, 72);
            this.btnPtRemove.Name = "btnPtRemove";
            this.btnPtRemove.Size = new System.Drawing.Size(80, 23);
            this.btnPtRemove.TabIndex = 51;
            this.btnPtRemove.Text = "<< Remove";
            this.btnPtRemove.UseVisualStyleBackColor = true;
            this.btnPtRemove.Click += new System.EventHandler(this.btnPtRemove_Click);
            // 
            // btnPtAdd
            // 
            this.btnPtAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPtAdd.Enabled = false;
            this.btnPtAdd.Location = new System.Drawing.Point(16, 72);
            this.btnPtAdd.Name = "btnPtAdd";
            this.btnPtAdd.Size = new System.Drawing.Size(80, 23);
            this.btnPtAdd.TabIndex = 50;
            this.btnPtAdd.Text = "Add >>";
            this.btnPtAdd.UseVisualStyleBackColor = true;
            this.btnPtAdd.Click += new System.EventHandler(this.btnPtAdd_Click);
            // 
            // lstPoints
            // 
            this.lstPoints.FormattingEnabled = true;
            this.lstPoints.Location = new System.Drawing.Point(272, 40);
            this.lstPoints.Name = "lstPoints";
            this.lstPoints.Size = new System.Drawing.Size(240, 95);
            this.lstPoints.Sorted = true;
            this.lstPoints.TabIndex = 49;
            this.lstPoints.SelectedIndexChanged += new System.EventHandler(this.lstPoints_SelectedIndexChanged);
            // 
            // cboPoint
            // 
            this.cboPoint.FormattingEnabled = true;
            this.cboPoint.Location = new System.Drawing.Point(16, 40);
            this.cboPoint.Name = "cboPoint";
            this.cboPoint.Size = new System.Drawing.Size(240, 21);
            this.cboPoint.TabIndex = 2;
            this.cboPoint.TextChanged += new System.EventHandler(this.cboPoint_TextChanged);
            // 
            // lblPt
            // 
            this.lblPt.Location = new System.Drawing.Point(16, 24);
            this.lblPt.Name = "lblPt";
            this.lblPt.Size = new System.Drawing.Size(128, 16);
            this.lblPt.TabIndex = 1;
            this.lblPt.Text = "Point:";
            // 
            // ProjPointOnLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(547, 352);
            this.Controls.Add(this.grpPoints);
            this.Controls.Add(this.panBottom);
            this.Controls.Add(this.grpLine);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProjPointOnLine";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Project point(s) on line";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProjPointOnLine_FormClosing);
            this.Load += new System.EventHandler(this.ProjPointOnLine_Load);
            this.panBottom.ResumeLayout(false);
            this.grpLine.ResumeLayout(false);
            this.grpLine.PerformLayout();
            this.grpPoints.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
