using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using dortavel.geodesy.geosuite.transformer;
using dortavel.geodesy.geosuite.transformer.reframe;
using dortavel.geodesy.geosuite.transformer.transint;
using dortavel.geodesy.transint.transformation;
using static dortavel.geodesy.transint.transintLib;

/// <summary>
/// Implementation of Grid transformer derived from Transformer
/// </summary>
namespace dortavel.geodesy.geosuite.transformer.grid {
    public class GridTransformer : Transformer {
        /// <summary>
        /// Grid transformer settings
        /// </summary>
        internal GridSettings GridSettings {
            set {
                this.TransformerSettings = (TransformerSettings) value;
            }
            get {
                // This throws InvalidCastException if TransformerSettings was set to a type other
                // than GridSettings through the base class.
                return (GridSettings) this.TransformerSettings;
            }
        }

        private ReframeTransformer _reframeTrans = null;
        private TransintTransformer _transintTrans = null;
        private List<double[]> _differences = new List<double[]>();
        private string _inputGridFile = null;

        private MainForm _form = null;

        private Object _threadLock = new Object();

        /// <summary>
        /// Constructor with default settings
        /// </summary>
        public GridTransformer() {
            // Null is stored as it is, so settings must be assigned before Execute or
            // WriteInputGridFile is called.
            this.GridSettings = null;
            this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }

        /// <summary>
        /// Constructor with given settings (can be null : this means that default settings will be used)
        /// </summary>
        public GridTransformer(GridSettings settings) {
            this.GridSettings = settings;
            this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }
        /// <summary>
        /// Constructor with given settings (can be null : this means that default settings will be used)
        /// </summary>
        public GridTransformer(TransformerSettings settings) {
            // A non-null argument of another settings type throws InvalidCastException here.
            this.GridSettings = (GridSettings)settings;
            this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }

        /// <summary>
        /// Clone transformer
        /// </summary>
        /// <returns></returns>
        public override Transformer Clone() {
            // The clone shares the same settings and favorites references. The form, the inner
            // transformers and the recorded differences are not carried over.
            GridTransformer gridTrans = new GridTransformer();
            gridTrans.GridSettings = this.GridSettings;
            gridTrans.Favorites = this.Favorites;
            return gridTrans;
        }
        /// <summary>
        /// ToString method
        /// </summary>
        public override string ToString() {
            return MainForm.LangResx.GetString("grid_msgSettingsToString", MainForm.LangCulture);
        }
        /// <summary>
        /// Indicate if transformer is on the fly 
        /// (ie. point per point and computations does not require files, but directly coordinates
        /// </summary>
        /// <returns></returns>
        public override bool IsOnTheFly() {
            // The grid needs the file-based Execute, which turns recorded points into a grid file,
            // so it cannot run point by point alone.
            return false;
        }
        /// <summary>
        /// Indicates if we need finally to open the generated result file in a text editor
        /// </summary>
        /// <returns></returns>
        public override bool DoOpenResultInEditor() {
            return false;
        }
        /// <summary>
        /// Indicate if we must compute differences in/out coordinates in expertmode
        /// </summary>
        /// <returns></returns>
        public override bool DoComputeDifferencesInputOutput() {
            return false;
        }
        /// <summary>
        /// Get embedded dialog box to enter parameters of the transformation - used by the transformers.wrapper
        /// Opens the MainForm in conventional form
        /// </summary>
        /// <param name="langId"></param>
        /// <param name="settings"></param>
        /// <param name="availableCoordFiles"></param>
        /// <param name="availableMeasFiles"></param>
        /// <param name="preselectedFiles"></param>
        /// <param name="availableFilesMetadata"></param>
        /// <param name="defaultSetingsFromMetadata">If true then data in given settings will be substituted by default values in metadata</param>
        /// <param name="openParametersWindow">Bring up automatically the parameters dialog window after </param>
        /// <returns></returns>
        public override DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] availableCoordFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSetingsFromMetadata, bool openParametersWindow) {
            if (_form == null) {
                // The form is created once and reused. The batch flag takes effect only at
                // creation, so a form first opened here stays non-batch if ShowBatchDialog is
                // called later.
                _form = new MainForm(this, langId, false);
            } else {
                MainForm.LangId = langId;
            }
            // Settings are assigned before the dialog opens so that the form sees them.
            this.GridSettings = (GridSettings)settings;

            return _form.ShowDialog();
        }
        /// <summary>
        /// Get embedded dialog box to enter parameters of the transformation - used by the transformers.wrapper
        /// Opens the MainForm in batch form
        /// </summary>
        /// <param name="langId"></param>
        /// <returns></returns>
        public override DialogResult ShowBatchDialog(string langId) {
            if (_form == null) {
                _form = new MainForm(this, langId, true);
            } else {
                MainForm.LangId = langId;
            }
            return _form.ShowDialog();
        }
        /// <summary>
        /// Returns a string array of the file paths that are currently
        /// selected in the batch dialog. This is usefull only for transformers
        /// that need to run inside the preview window, to preview the result
        /// </summary>
        /// <returns></returns>
        public override string[] GetSelectedFiles() {
            // The single entry is null until WriteInputGridFile has chosen a file name.
            return new string[] { _inputGridFile };
        }

        internal bool WriteInputGridFile() {
            FileStream outStream = null;
            BinaryWriter writer = null;
            bool ret = false;

            _differences.Clear();
            if (_inputGridFile == null) {
                _inputGridFile = Path.GetTempFileName() + ".gsc";
            } else {
                if (File.Exists(_inputGridFile)) {
                    try {
                        File.Delete(_inputGridFile);
                    } catch (Exception) {
                        // If the old file cannot be removed, a fresh temporary name is used so
                        // that an older input is never reused.
                        _inputGridFile = System.IO.Path.GetTempFileName() + ".gsc";
                    }
                }
            }
            try {
                outStream = new FileStream(_inputGridFile, FileMode.Create, FileAccess.Write, FileShare.Read);
                // With this writer, each string is written length-prefixed in UTF-16, and doubles
                // as 8-byte binary values.
                writer = new BinaryWriter(outStream, System.Text.Encoding.Unicode);
                writer.Write("dortavel.geodesy.geosuite.files.coordinates3d");

                //Write LTOP version
                writer.Write(1f);

                // Perimeter holds emin, nmin, emax and nmax in that order, matching the XML
                // written by ToXml.
                double recWidth = GridSettings.Perimeter[2] - GridSettings.Perimeter[0];
                double recHeight = GridSettings.Perimeter[3] - GridSettings.Perimeter[1];
                // Column and row counts are rounded up and both loops run to the count inclusive,
                // so the grid always covers the whole perimeter and may extend past emax and nmax.
                // For example, a width of 1000 with a cell size of 300 gives ceil(3.33) = 4, so 5
                // columns at offsets 0, 300, 600, 900 and 1200.
                int cols = Convert.ToInt32(Math.Ceiling(recWidth / GridSettings.CellSize));
                int rows = Convert.ToInt32(Math.Ceiling(recHeight / GridSettings.CellSize));
                // Points are written row by row, with columns inner. The per-point Execute appends
                // to _differences in the order it receives points, so the file Execute relies on
                // this order to match each correction to its grid node.
                for (int r = 0; r <= rows; r++) {
                    for (int c = 0; c <= cols; c++) {
                        double e = GridSettings.Perimeter[0] + (c * GridSettings.CellSize);
                        double n = GridSettings.Perimeter[1] + (r * GridSettings.CellSize);
                        // Each point is identified as "row,col". Its height is always written as
                        // 0.
                        writer.Write(r.ToString() + "," + c.ToString());
                        writer.Write(e);
                        writer.Write(n);
                        writer.Write(0.0);
                    }
                }
                // The method returns true only when every point was written. Any exception is
                // swallowed and yields false.
                ret = true;
            } catch (Exception) {
            } finally {
                if (writer != null) { writer.Close(); }
                if (outStream != null) { outStream.Close(); }
            }
            return ret;
        }

        /// <summary>
        /// Execution method for one coordinate
        /// </summary>
        /// <param name="pointObj"></param>
        /// <param name="objectId">Identification of the object in the batch list</param>
        /// <param name="ignoreWarningEvents">Specify if warning event messages must be ignored (sent back to the host software)</param>
        /// <param name="outPointObj"></param>
        public override void Execute(Point pointObj, int objectId, bool ignoreWarningEvents, out Point outPointObj) {
            outPointObj = null;

            // The exact runtime type is compared, so a subclass of ReframeSettings or
            // TransintSettings matches neither branch. In that case no point is produced and no
            // difference is recorded.
            if (GridSettings.TransformationSettings.GetType() == typeof(ReframeSettings)) {
                //
                // Reframe transformation
                //
                if (_reframeTrans == null) { 
                    _reframeTrans = new ReframeTransformer(GridSettings.TransformationSettings); 
                }
                _reframeTrans.Execute(pointObj, objectId, ignoreWarningEvents, out outPointObj);
                // Reframe yields its output per point, so the shift is stored directly as output
                // minus input in E, N, H order.
                _differences.Add(new double[] { outPointObj.E - pointObj.E, outPointObj.N - pointObj.N, outPointObj.H - pointObj.H });
            } else if (GridSettings.TransformationSettings.GetType() == typeof(TransintSettings)) {
                //
                // Transint transformation
                //
                if (_transintTrans == null) { 
                    _transintTrans = new TransintTransformer(GridSettings.TransformationSettings); 
                    // This is called only when the transint transformer is first created, so it
                    // applies to every later point of this instance.
                    _transintTrans.ForcePostProcessing();
                }
                _transintTrans.Execute(pointObj, objectId, ignoreWarningEvents, out outPointObj);
                // For transint only the input coordinates are stored here. The file Execute later
                // replaces each entry by output minus input, once the batch results are known.
                _differences.Add(new double[] { pointObj.E, pointObj.N, pointObj.H });
            }
        }
        /// <summary>
        /// Execution method for each coordinate of a file
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="drawingFile"></param>
        /// <param name="ignoreWarningEvents">Specify if warning event messages must be ignored (sent back to the host software)</param>
        /// <param name="reportExternalData"></param>
        /// <param name="newPointsObj"></param>
        public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj) {
            newPointsObj = null;
            InterpolationGridItem interpolationGrid;

            if (GridSettings.TransformationSettings.GetType() == typeof(ReframeSettings)) {
                //
                // Reframe transformation
                //
            } else if (GridSettings.TransformationSettings.GetType() == typeof(TransintSettings)) {
                //
                // Transint transformation
                //
                _transintTrans.Execute(reportFile, drawingFile, reportExternalData, ignoreWarningEvents, out newPointsObj);
                if (newPointsObj != null) {
                    if (_differences.Count != newPointsObj.Length) throw new Exception("Internal error: different number of input and output points");
                    // Each stored input triple is overwritten in place by output minus input.
                    // Index i must refer to the same grid point in both lists, which is why the
                    // counts are checked first.
                    for (int i = 0; i < newPointsObj.Length; i++) _differences[i] = new double[] { newPointsObj[i].E - _differences[i][0], newPointsObj[i].N - _differences[i][1], newPointsObj[i].H - _differences[i][2] };
                } else {
                    // If transint produced no points, no grid file is written and the temporary
                    // input file is left in place.
                    if (!ignoreWarningEvents) OnExecutionWarning(new Transformer.TransformerWarningEventArgs(
                        this, null, MessageType.CalculationProblem, MessageImportance.Error,
                        MainForm.LangResx.GetString("grid_msgInternalError", MainForm.LangCulture), -1));
                    return;
                }
            }
            interpolationGrid = new InterpolationGridItem(
                GridSettings.Name, GridSettings.Description,
                GridSettings.Perimeter, GridSettings.CellSize,
                GridSettings.InterpolationFunction, Convert.ToInt32(GridSettings.Dimension), ref _differences);
            interpolationGrid.WriteToFile(GridSettings.OutputFile, GridSettings.OutputFormat);

            // Delete files used by transint
            if (File.Exists(_inputGridFile)) {
                try {
                    File.Delete(_inputGridFile);
                } catch (Exception) { }
            }
        }

        /// <summary>
        /// Transint execution progress event receiver
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TransintObj_ExecutionProgress(object sender, TransintLibEventArgs e) {
            OnExecutionProgress(new Transformer.TransformerProgressEventArgs(this, e.CurrentCoordinates, null, e.Percent, -1));
        }

    }

    /// <summary>
    /// Specific transformer settings for the Grid transformer (including the transformation used)
    /// </summary>
    [Serializable]
    public class GridSettings : TransformerSettings {
        private Dimension _dimension = Dimension.Position_2D;

        private string _name;
        private string _description;
        private string _outputFile;
        private int _outputFormat;
        private TransformerSettings _transformationSettings;
        private int _perimeterMode;
        private double[] _perimeter;
        private double _cellSize;
        private int _intFunc;

        internal string Name {
            set { _name = value; }
            get { return _name; }
        }
        internal string Description {
            set { _description = value; }
            get { return _description; }
        }
        internal string OutputFile {
            set { _outputFile = value; }
            get { return _outputFile; }
        }
        internal int OutputFormat {
            set { _outputFormat = value; }
            get { return _outputFormat; }
        }
        public Dimension Dimension {
            // There is no setter, so this stays at the field's initial value.
            get {
                return _dimension;
            }
        }
        internal TransformerSettings TransformationSettings {
            set { _transformationSettings = value; }
            get { return _transformationSettings; }
        }
        internal int PerimeterMode {
            set { _perimeterMode = value; }
            get { return _perimeterMode; }
        }
        internal double[] Perimeter {
            set { _perimeter = value; }
            get { return _perimeter; }
        }
        internal double CellSize {
            set { _cellSize = value; }
            get { return _cellSize; }
        }
        public override Type GetTransformerType() { return typeof(GridTransformer); }
        internal int InterpolationFunction {
            set { _intFunc = value; }
            get { return _intFunc; }
        }

        /// <summary>
        /// CompareTo method
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override int CompareTo(object obj) {
            try {
                GridSettings gridSettings1 = this;
                GridSettings gridSettings2 = (GridSettings)obj;
                if (gridSettings1.Name == gridSettings2.Name &&
                    gridSettings1.Description == gridSettings2.Description &&
                    gridSettings1.OutputFile == gridSettings2.OutputFile &&
                    gridSettings1.OutputFormat == gridSettings2.OutputFormat &&
                    gridSettings1.PerimeterMode == gridSettings2.PerimeterMode &&
                    gridSettings1.Perimeter == gridSettings2.Perimeter &&
                    gridSettings1.CellSize == gridSettings2.CellSize &&
                    gridSettings1.TransformationSettings.CompareTo(gridSettings2.TransformationSettings) == 0 &&
                    gridSettings1.Dimension == gridSettings2.Dimension &&
                    gridSettings1.InterpolationFunction == gridSettings2.InterpolationFunction) {
                    return 0;
                } else {
                    return -1;
                }
            } catch (Exception) {
                return -1;
            }
        }
        /// <summary>
        /// Generate an xml node describing the ensembles of specific parameters
        /// </summary>
        /// <returns></returns>
        public override XmlNode ToXml() { List<double[]> dummyCorrections = new List<double[]>(); return ToXml(ref dummyCorrections); }
        public XmlNode ToXml(ref List<double[]> corrections) {
            try {
                XmlDocument doc = new XmlDocument();
                XmlNode root = doc.AppendChild(doc.CreateElement("dortavel"));
                XmlNode geodesy1 = root.AppendChild(doc.CreateElement("geodesy"));
                XmlNode software = geodesy1.AppendChild(doc.CreateElement("software"));
                XmlNode transformers = software.AppendChild(doc.CreateElement("transformers"));

                XmlNode transformer = transformers.AppendChild(doc.CreateElement("transformer"));

                XmlAttribute gridAttr = doc.CreateAttribute("type");
                gridAttr.InnerText = "grid";
                transformer.Attributes.Append(gridAttr);

                // Name
                XmlAttribute nameAttr = doc.CreateAttribute("name");
                nameAttr.InnerText = _name;
                transformer.Attributes.Append(nameAttr);

                // Description
                XmlNode descriptionNode = transformer.AppendChild(doc.CreateElement("description"));
                descriptionNode.InnerText = _description;
                // Appending a node that is already the last child moves it to the end again, so
                // the element order is unchanged.
                transformer.AppendChild(descriptionNode);

                // Perimeter
                XmlNode perimeterNode = doc.CreateElement("perimeter");
                // Values use the current culture's number format, so the decimal separator depends
                // on the machine culture.
                XmlNode emin = doc.CreateElement("emin"); emin.InnerText = _perimeter[0].ToString(); perimeterNode.AppendChild(emin);
                XmlNode nmin = doc.CreateElement("nmin"); nmin.InnerText = _perimeter[1].ToString(); perimeterNode.AppendChild(nmin);
                XmlNode emax = doc.CreateElement("emax"); emax.InnerText = _perimeter[2].ToString(); perimeterNode.AppendChild(emax);
                XmlNode nmax = doc.CreateElement("nmax"); nmax.InnerText = _perimeter[3].ToString(); perimeterNode.AppendChild(nmax);
                transformer.AppendChild(perimeterNode);

                // Cell size
                XmlNode cellSizeNode = transformer.AppendChild(doc.CreateElement("cellSize"));
                cellSizeNode.InnerText = _cellSize.ToString();
                transformer.AppendChild(cellSizeNode);

                // Interpolation function
                XmlNode intFuncNode = transformer.AppendChild(doc.CreateElement("function"));
                intFuncNode.InnerText = _intFunc.ToString();
                transformer.AppendChild(intFuncNode);

                // Dimension
                XmlNode dimNode = transformer.AppendChild(doc.CreateElement("dimension"));
                int intDim = Convert.ToInt32(this.Dimension);
                dimNode.InnerText = intDim.ToString();
                transformer.AppendChild(dimNode);

                XmlNode correctionsParentNode = doc.CreateElement("corrections");
                // Only the first intDim components of each correction are written, as dim0, dim1,
                // and so on. Any further component, such as H, is left out.
                for (int i = 0; i < corrections.Count; i++) {
                    XmlNode correctionNode = doc.CreateElement("correction");
                    for (int j = 0; j < intDim; j++) {
                        XmlNode nd = doc.CreateElement("dim" + j.ToString()); nd.InnerText = corrections[i][j].ToString(); correctionNode.AppendChild(nd);
                    }
                    correctionsParentNode.AppendChild(correctionNode);
                }
                transformer.AppendChild(correctionsParentNode);
                doc = null;

                // The root element is returned rather than the document. It still belongs to its
                // owner document even after the local is set to null.
                return root;
            } catch (Exception) {
                // Any failure, for example a null perimeter, gives null rather than an exception.
                return null;
            }
        }
        /// <summary>
        /// ToString method
        /// </summary>
        /// <returns></returns>
        public override string ToString() { return _transformationSettings.ToString(); }
        /// <summary>
        /// Generate a detailled string describing the ensemble of specific parameters
        /// </summary>
        /// <param name="padLeft">Number of characters that the strig must be shifted to the right (for each line)</param>
        /// <param name="lineWidth">Number of character per line (insert cariage return if requiered, 0 for no cariage return at all)</param>
        /// <returns></returns>
        public override string ToDetailedString(int padLeft, int lineWidth, bool writeFullPaths) { return _transformationSettings.ToDetailedString(padLeft, lineWidth, writeFullPaths); }
        /// <summary>
        /// Get cumulated offset coordinates as a double array (E,N,H) ... (in transformers)
        /// </summary>
        /// <returns></returns>
        public override double[] GetCoordinatesOffset() { return _transformationSettings.GetCoordinatesOffset(); }
    }
}
