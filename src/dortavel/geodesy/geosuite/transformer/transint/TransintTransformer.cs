/*
 * Connects the transint engines to the generic Transformer interface in one of two modes. When
 * IsOnTheFly holds (on-the-fly not disabled, transformation off, interpolation on with method "2"
 * or "3"), each per-point Execute interpolates at once through a lazily built DLL Transint object.
 * Otherwise per-point Execute only queues points in a transintLib engine, and the batch Execute
 * later computes them all and returns the new points. Both engine objects are created on first use
 * under one lock and then reused, so settings read while they are built are not read again.
 * Dialogs run through one cached MainForm, whose static language data also supplies the warning
 * texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace dortavel.geodesy.geosuite.transformer.transint
{
    public class TransintTransformer : Transformer
    {
        /// <summary>
        /// Settings stay null until assigned, for example by ShowEmbeddedDialog or Clone; Favorites
        /// is loaded from the stored "Favorites" setting on every construction.
        /// </summary>
        public TransintTransformer() : base()
        {
            this.TransintSettings = null;
            this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }

        public TransintTransformer(TransintSettings settings) : base()
        {
            this.TransintSettings = settings;
            this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }

        public TransintTransformer(TransformerSettings settings) : base()
        {
            // A TransformerSettings of any other subtype makes this cast throw
            // InvalidCastException; null passes through.
            this.TransintSettings = (TransintSettings)settings;
            this.Favorites = Serialization.GetSettingFromFile<Hashtable>("Favorites");
        }

        /// <summary>
        /// Kept in the base class's TransformerSettings slot and cast on each read, so the base
        /// class and this class always see the same object.
        /// </summary>
        internal TransintSettings TransintSettings
        {
            get
            {
                return (TransintSettings)base.TransformerSettings;
            }
            set
            {
                base.TransformerSettings = value;
            }
        }

        /// <summary>
        /// The clone shares this transformer's settings object and favorites table by reference,
        /// but not the engine objects or the form, which it builds lazily itself.
        /// </summary>
        public override Transformer Clone()
        {
            TransintTransformer transformer = new TransintTransformer();
            transformer.TransintSettings = TransintSettings;
            transformer.Favorites = this.Favorites;
            // Copies the disabled on-the-fly state, so the clone also queues points for the batch
            // Execute instead of interpolating them at once.
            if (this.OnTheFlyDisabled)
            {
                transformer.ForcePostProcessing();
            }
            transformer.SetPreProcessingWarnings(this.PreProcessingWarnings);
            return transformer;
        }

        public override string ToString()
        {
            return "TRANSINT";
        }

        /// <summary>
        /// For example, Transformation.Execute false, Interpolation.Execute true and Method "3"
        /// give true; Method "1" or a running transformation gives false.
        /// </summary>
        public override bool IsOnTheFly()
        {
            if (!base.OnTheFlyDisabled)
            {
                if (!this.TransintSettings.Transformation.Execute && this.TransintSettings.Interpolation.Execute)
                {
                    if (this.TransintSettings.Interpolation.Method.CompareTo("2") == 0 || this.TransintSettings.Interpolation.Method.CompareTo("3") == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool DoGenerateReport()
        {
            return true;
        }

        public override bool DoOpenResultInEditor()
        {
            return true;
        }

        /// <summary>
        /// Reads the settings with no null check, so settings must be assigned before this is
        /// called.
        /// </summary>
        public override bool DoComputeDifferencesInputOutput()
        {
            return TransintSettings.GenerateDifferencesFile;
        }

        /// <summary>
        /// The only flag here that tolerates null settings, returning false for them.
        /// </summary>
        public override bool DoTransformPlanimetry()
        {
            if (this.TransintSettings != null)
            {
                return this.TransintSettings.Transformation.Execute || this.TransintSettings.Interpolation.Execute;
            }
            return false;
        }

        /// <summary>
        /// Height is never transformed by this transformer.
        /// </summary>
        public override bool DoTransformAltimetry()
        {
            return false;
        }

        /// <summary>
        /// LangId is static on MainForm, so this affects every form and every warning text looked
        /// up through MainForm.
        /// </summary>
        public override void SetUILanguage(string langId)
        {
            MainForm.LangId = langId;
        }

        /// <summary>
        /// Created by the first dialog call and then reused; the batch flag passed to its
        /// constructor comes only from that first call.
        /// </summary>
        private MainForm _form = null;

        public override DialogResult ShowEmbeddedDialog(string langId, TransformerSettings settings, string[] availableCoordFiles, string[] availableMeasFiles, string[] preselectedFiles, LtopMetadata[] availableFilesMetadata, bool defaultSetingsFromMetadata, bool openParametersWindow)
        {
            if (_form == null)
            {
                _form = new MainForm(this, langId, false);
            }
            else
            {
                MainForm.LangId = langId;
            }

            // Replaces the settings before the form opens, so the dialog edits the object the
            // caller passed in.
            this.TransintSettings = (TransintSettings)settings;

            // Merges coordinate and measurement file lists into one, skipping either when null.
            List<string> allFiles = new List<string>();
            if (availableCoordFiles != null)
            {
                allFiles.AddRange(availableCoordFiles);
            }
            if (availableMeasFiles != null)
            {
                allFiles.AddRange(availableMeasFiles);
            }

            _form.SetFiles(allFiles.ToArray(), preselectedFiles);
            _form.SetAutoOpenParameters(openParametersWindow);

            return _form.ShowDialog();
        }

        public override DialogResult ShowBatchDialog(string langId)
        {
            if (_form == null)
            {
                _form = new MainForm(this, langId, true);
            }
            else
            {
                MainForm.LangId = langId;
            }
            // Batch mode offers no preset files, so both lists are cleared.
            _form.SetFiles(null, null);
            return _form.ShowDialog();
        }

        public override string[] GetSelectedFiles()
        {
            // Returns null until a dialog has created the form.
            if (_form != null)
            {
                return _form.GetSelectedFiles();
            }
            return null;
        }

        /// <summary>
        /// Adds the support point files after the selected files, skipping exact duplicate paths;
        /// returns null rather than an empty array when nothing is found.
        /// </summary>
        public override string[] GetInputFiles()
        {
            List<string> inputFiles = new List<string>();
            string[] selected = GetSelectedFiles();
            if (selected != null && selected.Length > 0)
            {
                inputFiles.AddRange(selected);
            }
            if (TransintSettings.InputSupportPointsFile != null && TransintSettings.InputSupportPointsFile != "" && !inputFiles.Contains(TransintSettings.InputSupportPointsFile))
            {
                inputFiles.Add(TransintSettings.InputSupportPointsFile);
            }
            if (TransintSettings.OutputSupportPointsFile != null && TransintSettings.OutputSupportPointsFile != "" && !inputFiles.Contains(TransintSettings.OutputSupportPointsFile))
            {
                inputFiles.Add(TransintSettings.OutputSupportPointsFile);
            }
            if (inputFiles.Count > 0)
            {
                return inputFiles.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Lists only files that exist on disk, each keyed by its role name; returns null when none
        /// exist.
        /// </summary>
        public override List<KeyValuePair<string, string>> GetDependencies()
        {
            List<KeyValuePair<string, string>> inputFiles = new List<KeyValuePair<string, string>>();
            if (TransintSettings.InputSupportPointsFile != null && File.Exists(TransintSettings.InputSupportPointsFile)) { inputFiles.Add(new KeyValuePair<string, string>("InputSupportPointsFile", TransintSettings.InputSupportPointsFile)); }
            if (TransintSettings.OutputSupportPointsFile != null && File.Exists(TransintSettings.OutputSupportPointsFile)) { inputFiles.Add(new KeyValuePair<string, string>("OutputSupportPointsFile", TransintSettings.OutputSupportPointsFile)); }
            if (TransintSettings.Interpolation.FineltraFile != null) { if (File.Exists(TransintSettings.Interpolation.FineltraFile)) { inputFiles.Add(new KeyValuePair<string, string>("FineltraFile", TransintSettings.Interpolation.FineltraFile)); } }
            if (TransintSettings.Interpolation.GridFile != null) { if (File.Exists(TransintSettings.Interpolation.GridFile)) { inputFiles.Add(new KeyValuePair<string, string>("GridFile", TransintSettings.Interpolation.GridFile)); } }
            if (inputFiles.Count > 0)
            {
                return inputFiles;
            }
            return null;
        }

        /// <summary>
        /// Keeps only favorites whose settings type is exactly TransintSettings, since the test
        /// compares types and does not accept subclasses; returns null when the table is null or
        /// nothing matches.
        /// </summary>
        public override Favorite[] GetFavorites()
        {
            if (_favorites != null)
            {
                List<Favorite> l = new List<Favorite>();
                foreach (DictionaryEntry de in _favorites)
                {
                    if (((Favorite)de.Value).TransformerSettings.GetType() == typeof(TransintSettings))
                    {
                        l.Add((Favorite)de.Value);
                    }
                }
                if (l.Count > 0)
                {
                    return l.ToArray();
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// One lock guards creation of both engine objects and every call into them, so calls from
        /// several threads into this transformer run one at a time.
        /// </summary>
        private object _threadLock = new object();

        /// <summary>
        /// Batch engine: collects points through AddPoint and computes them all in the batch
        /// Execute.
        /// </summary>
        private dortavel.geodesy.transint.transintLib _transintObj;

        /// <summary>
        /// On-the-fly engine: interpolates single points in the per-point Execute.
        /// </summary>
        private dortavel.geodesy.dll.Transint _transintDll;

        /// <summary>
        /// Same as the longer overload, with the additional information discarded; that overload
        /// sets it to null.
        /// </summary>
        public override void Execute(Point pointObj, int objectId, bool ignoreWarningEvents, out Point outPointObj)
        {
            object outAdditionalInfo;
            this.Execute(pointObj, objectId, ignoreWarningEvents, out outPointObj, out outAdditionalInfo);
        }

        /// <summary>
        /// Interpolates the point at once in on-the-fly mode; otherwise queues it for the batch
        /// Execute and returns an unchanged copy.
        /// </summary>
        public override void Execute(Point pointObj, int objectId, bool ignoreWarningEvents, out Point outPointObj, out object outAdditionalInfo)
        {
            outAdditionalInfo = null;
            if (this.IsOnTheFly())
            {
                lock (_threadLock)
                {
                    // The field is assigned before setup runs, so if setup throws, the warning is
                    // raised once and later points do not retry it.
                    if (_transintDll == null)
                    {
                        _transintDll = new dortavel.geodesy.dll.Transint();
                        try
                        {
                            if (TransintSettings.Interpolation.Execute && TransintSettings.Interpolation.Method.CompareTo("2") == 0)
                            {
                                try
                                {
                                    if (TransintSettings.Interpolation.ExceptionTranslation == null)
                                    {
                                        // The setting is offset by one before the enum cast, so a
                                        // stored 0 becomes enum value 1.
                                        _transintDll.CreateGridInterpolation(TransintSettings.Interpolation.GridFile, (dortavel.geodesy.dll.GridInterpolationFunction)(TransintSettings.Interpolation.InterpolationFunction + 1));
                                    }
                                    else
                                    {
                                        _transintDll.CreateGridInterpolation(TransintSettings.Interpolation.GridFile, (dortavel.geodesy.dll.GridInterpolationFunction)(TransintSettings.Interpolation.InterpolationFunction + 1), TransintSettings.Interpolation.ExceptionTranslation[0], TransintSettings.Interpolation.ExceptionTranslation[1]);
                                    }
                                }
                                catch (AccessViolationException)
                                {
                                    // An access violation from the chosen function leads to a
                                    // second attempt with bilinear interpolation on the same grid
                                    // file.
                                    if (TransintSettings.Interpolation.ExceptionTranslation == null)
                                    {
                                        _transintDll.CreateGridInterpolation(TransintSettings.Interpolation.GridFile, dortavel.geodesy.dll.GridInterpolationFunction.Bilinear);
                                    }
                                    else
                                    {
                                        _transintDll.CreateGridInterpolation(TransintSettings.Interpolation.GridFile, dortavel.geodesy.dll.GridInterpolationFunction.Bilinear, TransintSettings.Interpolation.ExceptionTranslation[0], TransintSettings.Interpolation.ExceptionTranslation[1]);
                                    }
                                }
                            }
                            else if (TransintSettings.Interpolation.Execute && TransintSettings.Interpolation.Method.CompareTo("3") == 0)
                            {//FINELTRA
                                if (TransintSettings.Interpolation.ExceptionTranslation == null)
                                {
                                    // A FineltraSense of 0 passes true; any other value passes
                                    // false.
                                    _transintDll.CreateTriangularNetworkInterpolation(TransintSettings.Interpolation.FineltraFile, TransintSettings.Interpolation.FineltraSense == 0, TransintSettings.Interpolation.FineltraYear);
                                }
                                else
                                {
                                    _transintDll.CreateTriangularNetworkInterpolation(TransintSettings.Interpolation.FineltraFile, TransintSettings.Interpolation.FineltraSense == 0, TransintSettings.Interpolation.FineltraYear, TransintSettings.Interpolation.ExceptionTranslation[0], TransintSettings.Interpolation.ExceptionTranslation[1]);
                                }
                            }
                            else
                            {
                                throw new Exception("Internal error: interpolation function not allowed for the DLL");
                            }
                        }
                        catch (Exception e)
                        {
                            // Setup failures carry object id -1 because they concern the whole run
                            // rather than one point.
                            if (!ignoreWarningEvents)
                            {
                                OnExecutionWarning(new TransformerWarningEventArgs(this, e.Message, MessageType.CalculationNotPossible, MessageImportance.Error, MainForm.LangResx.GetString("main_msgInputError", MainForm.LangCulture), -1));
                            }
                        }
                    }
                }

                // Coordinates are loaded before the dimension check, which relies on them.
                pointObj.GetCoordinates();
                if (pointObj.GetDimension() == Dimension.Undefined)
                {
                    if (!ignoreWarningEvents)
                    {
                        OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.GeometryMissing, MessageImportance.Warning, MainForm.LangResx.GetString("exec_msgGeometryMissing", MainForm.LangCulture), objectId));
                    }
                    // A point without geometry is returned as an unchanged copy.
                    outPointObj = pointObj.Copy();
                }
                else
                {
                    lock (_threadLock)
                    {
                        double[] deltas = null;
                        try
                        {
                            // x and y are passed by reference and come back holding the
                            // interpolated easting and northing.
                            double x = pointObj.E;
                            double y = pointObj.N;
                            _transintDll.InterpolatePoint(ref x, ref y, out deltas);
                            // Non-null deltas make the point get a shifted result and an
                            // out-of-bounds warning whose placeholders are filled with the point
                            // name, E, N and the two shifts, each written with one decimal.
                            if (deltas != null)
                            {
                                try
                                {
                                    string id = objectId.ToString();
                                    // The point's own id is used in the message when it has one;
                                    // otherwise the object id is used.
                                    if (pointObj.Id != null)
                                    {
                                        id = pointObj.Id.ToString();
                                    }
                                    if (TransintSettings.Interpolation.Method.CompareTo("2") == 0 && !ignoreWarningEvents)
                                    {
                                        OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.ValueOutOfBounds, MessageImportance.Warning, MainForm.LangResx.GetString("intg_msgOutsideGridShift", MainForm.LangCulture).Replace("{NAME}", id).Replace("{E}", pointObj.E.ToString("#,##0.0")).Replace("{N}", pointObj.N.ToString("#,##0.0")).Replace("{dE}", deltas[0].ToString("+#,##0.0").Replace("+-", "-")).Replace("{dN}", deltas[1].ToString("+#,##0.0").Replace("+-", "-")), objectId));
                                    }
                                    else if (TransintSettings.Interpolation.Method.CompareTo("3") == 0 && !ignoreWarningEvents)
                                    {
                                        OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.ValueOutOfBounds, MessageImportance.Warning, MainForm.LangResx.GetString("intf_msgOutsideFineltraShift", MainForm.LangCulture).Replace("{NAME}", id).Replace("{E}", pointObj.E.ToString("#,##0.0")).Replace("{N}", pointObj.N.ToString("#,##0.0")).Replace("{dE}", deltas[0].ToString("+#,##0.0").Replace("+-", "-")).Replace("{dN}", deltas[1].ToString("+#,##0.0").Replace("+-", "-")), objectId));
                                    }
                                }
                                catch (Exception) { }

                            }
                            // A height-only point keeps just its height, a 2D point takes the new
                            // x and y, and any other dimension takes the new x and y with its
                            // original height.
                            switch (pointObj.GetDimension())
                            {
                                case Dimension.Height_1D:
                                    outPointObj = new Point(pointObj.Id, pointObj.H);
                                    break;
                                case Dimension.Position_2D:
                                    outPointObj = new Point(pointObj.Id, x, y);
                                    break;
                                default:
                                    outPointObj = new Point(pointObj.Id, x, y, pointObj.H); // H is not modified
                                    break;
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            // An out-of-range failure returns the point unchanged, with an
                            // outside-area message for grid or Fineltra mode.
                            outPointObj = pointObj.Copy();
                            string id = objectId.ToString();
                            if (pointObj.Id != null)
                            {
                                id = pointObj.Id.ToString();
                            }
                            if (TransintSettings.Interpolation.Method.CompareTo("2") == 0 && !ignoreWarningEvents)
                            {
                                OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationProblem, MessageImportance.Warning, MainForm.LangResx.GetString("intg_msgOutsideGridError", MainForm.LangCulture).Replace("{NAME}", id).Replace("{E}", pointObj.E.ToString("#,##0.0")).Replace("{N}", pointObj.N.ToString("#,##0.0")), objectId));
                            }
                            else if (TransintSettings.Interpolation.Method.CompareTo("3") == 0 && !ignoreWarningEvents)
                            {
                                OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationProblem, MessageImportance.Warning, MainForm.LangResx.GetString("intf_msgOutsideFineltraError", MainForm.LangCulture).Replace("{NAME}", id).Replace("{E}", pointObj.E.ToString("#,##0.0")).Replace("{N}", pointObj.N.ToString("#,##0.0")), objectId));
                            }
                        }
                        catch (Exception)
                        {
                            // Any other failure also returns the point unchanged, raising the
                            // generic input error with object id -1.
                            outPointObj = pointObj.Copy();
                            if (!ignoreWarningEvents)
                            {
                                OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error, MainForm.LangResx.GetString("main_msgInputError", MainForm.LangCulture), -1));
                            }
                        }
                    }
                }
            }
            else
            {
                // Post-processing mode: the engine receives the settings as XML only here, when it
                // is first created.
                lock (_threadLock)
                {
                    if (_transintObj == null)
                    {
                        _transintObj = new dortavel.geodesy.transint.transintLib(MainForm.LangId);
                        _transintObj.SetTransformation(TransintSettings.ToXml());
                        _transintObj.ExecutionProgress += new dortavel.geodesy.transint.transintLib.ProgressEventHandler(TransintObj_ExecutionProgress);
                    }
                }

                pointObj.GetCoordinates();
                if (pointObj.GetDimension() == Dimension.Undefined)
                {
                    if (!ignoreWarningEvents)
                    {
                        OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.GeometryMissing, MessageImportance.Warning, MainForm.LangResx.GetString("exec_msgGeometryMissing", MainForm.LangCulture), objectId));
                    }
                }
                else
                {
                    lock (_threadLock)
                    {
                        // Queues E, N and H with the dimension; results come back only from the
                        // batch Execute.
                        _transintObj.AddPoint(pointObj.Id, objectId, new double[] { pointObj.E, pointObj.N, pointObj.H }, pointObj.GetDimension());
                    }
                }
                // The returned point is an unchanged copy; the transformed coordinates come from
                // the batch Execute.
                outPointObj = pointObj.Copy();
            }
        }

        public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj)
        {
            object[] newPointsAdditionalInfo;
            this.Execute(reportFile, drawingFile, reportExternalData, ignoreWarningEvents, out newPointsObj, out newPointsAdditionalInfo);
        }

        /// <summary>
        /// Runs the queued computation, writes the report and drawing files, and returns one new
        /// point for each result row.
        /// </summary>
        public override void Execute(string reportFile, string drawingFile, object reportExternalData, bool ignoreWarningEvents, out Point[] newPointsObj, out object[] newAdditionalInfo)
        {
            newPointsObj = null;
            newAdditionalInfo = null;
            object[] id;
            double[][] newCoordinates;
            object[][] warnings;
            string errorMsg;

            // The null test runs outside the lock, while creation inside it builds the engine the
            // same way as the per-point path.
            if (_transintObj == null)
            {
                lock (_threadLock)
                {
                    _transintObj = new dortavel.geodesy.transint.transintLib(MainForm.LangId);
                    _transintObj.SetTransformation(TransintSettings.ToXml());
                    _transintObj.ExecutionProgress += new dortavel.geodesy.transint.transintLib.ProgressEventHandler(TransintObj_ExecutionProgress);
                }
            }
            // Support point files are checked when the transformation executes with parameters
            // that are not fixed, or when the interpolation method parses below 2; a non-numeric
            // method makes int.Parse throw here.
            if ((TransintSettings.Transformation.Execute && !TransintSettings.Transformation.ParametersFixed) ||
                (TransintSettings.Interpolation.Execute && int.Parse(TransintSettings.Interpolation.Method) < 2))
            {
                // A missing file only raises a warning, and the computation below still runs;
                // File.Exists returns false for a null path.
                if (!File.Exists(TransintSettings.InputSupportPointsFile) && !ignoreWarningEvents)
                {
                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error, MainForm.LangResx.GetString("para_msgSupportPtsFileNotFound").Replace("{SYSTEM}", MainForm.LangResx.GetString("para_lblLocalPts").TrimEnd(new char[] { ':' })).Replace("{FILE}", TransintSettings.InputSupportPointsFile), -1));
                }
                if (!File.Exists(TransintSettings.OutputSupportPointsFile) && !ignoreWarningEvents)
                {
                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error, MainForm.LangResx.GetString("para_msgSupportPtsFileNotFound").Replace("{SYSTEM}", MainForm.LangResx.GetString("para_lblGlobalPts").TrimEnd(new char[] { ':' })).Replace("{FILE}", TransintSettings.OutputSupportPointsFile), -1));
                }
            }

            int exitCode;
            lock (_threadLock)
            {
                // An exit code of 0 means success; any other code reports errorMsg as a single
                // error.
                exitCode = _transintObj.ComputeTransformation(reportFile, drawingFile, reportExternalData, out id, out newCoordinates, out warnings, out errorMsg);
            }
            if (exitCode == 0)
            {
                newPointsObj = new Point[newCoordinates.Length];
                for (int i = 0; i < newCoordinates.Length; i++)
                {
                    // NaN marks missing parts: NaN easting and northing give a height-only point,
                    // and NaN height gives a 2D point; for example, [NaN, NaN, 432.1] becomes a
                    // height-only point at 432.1.
                    if (double.IsNaN(newCoordinates[i][0]) && double.IsNaN(newCoordinates[i][1]))
                    {
                        newPointsObj[i] = new Point(id[i], newCoordinates[i][2]);
                    }
                    else if (double.IsNaN(newCoordinates[i][2]))
                    {
                        newPointsObj[i] = new Point(id[i], newCoordinates[i][0], newCoordinates[i][1]);
                    }
                    else
                    {
                        newPointsObj[i] = new Point(id[i], newCoordinates[i][0], newCoordinates[i][1], newCoordinates[i][2]);
                    }
                }
                if (warnings != null && !ignoreWarningEvents)
                {
                    for (int i = 0; i < warnings.Length; i++)
                    {
                        // Each warning row holds the object id as an int in element 0 and the
                        // message string in element 1.
                        OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationProblem, MessageImportance.Warning, (string)warnings[i][1], (int)warnings[i][0]));
                    }
                }
            }
            else
            {
                if (!ignoreWarningEvents)
                {
                    OnExecutionWarning(new TransformerWarningEventArgs(this, null, MessageType.CalculationNotPossible, MessageImportance.Error, errorMsg, -1));
                }
            }
        }

        private void TransintObj_ExecutionProgress(object sender, dortavel.geodesy.transint.transintLib.TransintLibEventArgs e)
        {
            // Forwards the engine's progress, including current coordinates, percentage and
            // estimated remaining seconds, to this transformer's listeners.
            OnExecutionProgress(new TransformerProgressEventArgs(this, e.CurrentCoordinates, null, e.Percent, e.EstimatedRemainingSeconds));
        }

        public override void Abort()
        {
            // Only the batch engine can be aborted; a single on-the-fly interpolation call has no
            // abort.
            if (_transintObj != null)
            {
                _transintObj.Abort();
            }
        }
    }

}
