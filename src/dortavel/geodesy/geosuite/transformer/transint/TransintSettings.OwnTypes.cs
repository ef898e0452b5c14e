/*
 * Holds the settings for a TRANSINT transformer run: an optional global transformation, an
 * optional interpolation with options for each method, per-point mean errors and the files they
 * depend on. CompareTo, ToXml, ToString and ToDetailedString all read the nested
 * TransintTransformation and TransintInterpolation structs, and the Execute flag of each decides
 * which part appears. ToXml builds a standalone XML tree. The two string methods build localized
 * text from MainForm.LangResx in the MainForm.LangId culture. The nested types are structs, so the
 * Transformation and Interpolation properties return copies, and code that changes stored values
 * writes through the backing fields.
 */
using System;
using System.Text;
using System.Xml;
using System.Resources;

namespace dortavel.geodesy.geosuite.transformer.transint
{
    /// <summary>
    /// TRANSINT specific transformation settings.
    /// </summary>
    [Serializable]
    public class TransintSettings : TransformerSettings
    {
        #region Variables

        /// <summary>
        /// Interpolation methods, in the order of the method list and of TransintInterpolation.Method.
        /// </summary>
        internal const int TI_TRANSINT = 0, TI_SHEPARD = 1, TI_GRIDINT = 2, TI_FINELTRA = 3;

        /// <summary>
        /// Defaults to true; ToXml writes it as 1 or 0 in the writeReport element.
        /// </summary>
        private bool _writeReport = true;
        /// <summary>
        /// Returned by both DatasetName and GetDatasetName and written as the name attribute of the
        /// transformer element; stays null until a name is set.
        /// </summary>
        private string _datasetName;
        /// <summary>
        /// Read only through the get-only Dimension property and assigned nowhere else in this
        /// class, so it keeps the Position_2D value.
        /// </summary>
        private Dimension _dimension = Dimension.Position_2D;
        /// <summary>
        /// Struct value; until one is assigned, Execute is false and every array member is null, so
        /// ToXml, ToString and ToDetailedString skip the transformation part.
        /// </summary>
        private TransintTransformation _transformation;
        /// <summary>
        /// Struct value; its Method string ("0" to "3") chooses which interpolation options are
        /// serialized and displayed.
        /// </summary>
        private TransintInterpolation _interpolation;
        /// <summary>
        /// Default 0, held in metres: ToDetailedString multiplies by 1000 to print millimetres.
        /// </summary>
        private double _inputMeanError;
        /// <summary>
        /// Default 0.01, which ToDetailedString shows as 10.0 mm (0.01 * 1000 with format 0.0).
        /// </summary>
        private double _outputMeanError = 0.01;
        private bool _generateDiffFile = true;
        private bool _computeSuppPtsDiff = false;
        /// <summary>
        /// Null means no support points: ToXml then writes no supportPoints element and
        /// ToDetailedString counts 0.
        /// </summary>
        private TransintSupportPoint[] _supportPoints = null;
        /// <summary>
        /// Written as inputPointsFile by ToXml and renamed by ChangeDependenciesPath when
        /// non-empty.
        /// </summary>
        private string _inputSupportPointsFile;
        /// <summary>
        /// Written as outputPointsFile by ToXml and renamed by ChangeDependenciesPath when
        /// non-empty.
        /// </summary>
        private string _outputSupportPointsFile;

        #endregion

        #region Properties

        /// <summary>
        /// Write report file.
        /// </summary>
        public bool WriteReport { get { return _writeReport; } set { _writeReport = value; } }

        /// <summary>
        /// Dataset name displayed in user interface.
        /// </summary>
        public string DatasetName { get { return _datasetName; } set { _datasetName = value; } }

        /// <summary>
        /// Transformation definition.
        /// </summary>
        public TransintTransformation Transformation { get { return _transformation; } set { _transformation = value; } }

        /// <summary>
        /// Interpolation definition.
        /// </summary>
        public TransintInterpolation Interpolation { get { return _interpolation; } set { _interpolation = value; } }

        /// <summary>
        /// Input mean error.
        /// </summary>
        public double InputMeanError { get { return _inputMeanError; } set { _inputMeanError = value; } }

        /// <summary>
        /// Output mean error.
        /// </summary>
        public double OutputMeanError { get { return _outputMeanError; } set { _outputMeanError = value; } }

        /// <summary>
        /// Generate differences file.
        /// </summary>
        public bool GenerateDifferencesFile { get { return _generateDiffFile; } set { _generateDiffFile = value; } }

        /// <summary>
        /// Compute differences for support points.
        /// </summary>
        public bool ComputeSupportPointsDifferences { get { return _computeSuppPtsDiff; } set { _computeSuppPtsDiff = value; } }

        /// <summary>
        /// Support points and their settings.
        /// </summary>
        public TransintSupportPoint[] SupportPoints { get { return _supportPoints; } set { _supportPoints = value; } }

        /// <summary>
        /// Input support points file name.
        /// </summary>
        public string InputSupportPointsFile { get { return _inputSupportPointsFile; } set { _inputSupportPointsFile = value; } }

        /// <summary>
        /// Output support points file name.
        /// </summary>
        public string OutputSupportPointsFile { get { return _outputSupportPointsFile; } set { _outputSupportPointsFile = value; } }

        /// <summary>
        /// Dimension for transformation.
        /// </summary>
        public Dimension Dimension { get { return _dimension; } }
  
        #endregion

        #region Methods

        /// <summary>
        /// Compare object with other object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>result integer.</returns>
        public override int CompareTo(object obj)
        {
            // Any exception during the comparison ends in the catch and yields -1. This includes a
            // failed cast when obj is not a TransintSettings, a null obj, a null array, or an
            // index beyond an array's length. The method therefore returns 0 for matching settings
            // and -1 otherwise, and never returns 1.
            try {
                TransintSettings otherObj = (TransintSettings)obj;

                // The transformation part matches when neither side executes, or when all of these
                // agree: the parameter count, both robust and tolerance values, the fixed values
                // and the origins with their automatic flags. Fixed values are compared only when
                // at least one side has ParametersFixed set. Translations, rotations and scales
                // are then each compared at indices 0 and 1, whatever the parameter count. A null
                // array on only one side gets indexed, throws, and gives -1. When only one side
                // executes, the Execute flags themselves are not compared and the listed values
                // decide.
                if ((!this.Transformation.Execute && !otherObj.Transformation.Execute) ||
                    (this.Transformation.ParametersCount == otherObj.Transformation.ParametersCount &&
                     this.Transformation.Robust[0] == otherObj.Transformation.Robust[0] &&
                     this.Transformation.Robust[1] == otherObj.Transformation.Robust[1] &&
                     this.Transformation.Tolerance[0] == otherObj.Transformation.Tolerance[0] &&
                     this.Transformation.Tolerance[1] == otherObj.Transformation.Tolerance[1] &&
                    ((!this.Transformation.ParametersFixed && !otherObj.Transformation.ParametersFixed) ||
                     ((this.Transformation.ParametersTranslations == null && otherObj.Transformation.ParametersTranslations == null) ||
                      (this.Transformation.ParametersTranslations[0] == otherObj.Transformation.ParametersTranslations[0] &&
                       this.Transformation.ParametersTranslations[1] == otherObj.Transformation.ParametersTranslations[1])) &&
                     ((this.Transformation.ParametersRotations == null && otherObj.Transformation.ParametersRotations == null) ||
                      (this.Transformation.ParametersRotations[0] == otherObj.Transformation.ParametersRotations[0] &&
                       this.Transformation.ParametersRotations[1] == otherObj.Transformation.ParametersRotations[1])) &&
                     ((this.Transformation.ParametersScales == null && otherObj.Transformation.ParametersScales == null) ||
                      (this.Transformation.ParametersScales[0] == otherObj.Transformation.ParametersScales[0] &&
                       this.Transformation.ParametersScales[1] == otherObj.Transformation.ParametersScales[1]))) &&
                    (this.Transformation.InputOrigin[0] == otherObj.Transformation.InputOrigin[0] &&
                     this.Transformation.InputOrigin[1] == otherObj.Transformation.InputOrigin[1] &&
                     this.Transformation.InputOrigin[2] == otherObj.Transformation.InputOrigin[2] &&
                     this.Transformation.OutputOrigin[0] == otherObj.Transformation.OutputOrigin[0] &&
                     this.Transformation.OutputOrigin[1] == otherObj.Transformation.OutputOrigin[1] &&
                     this.Transformation.OutputOrigin[2] == otherObj.Transformation.OutputOrigin[2] &&
                     this.Transformation.InputOriginAutomatic == otherObj.Transformation.InputOriginAutomatic &&
                     this.Transformation.OutputOriginAutomatic == otherObj.Transformation.OutputOriginAutomatic)))
                {
                    // Reached only after the transformation part matched. Matches when neither
                    // side executes, or when the method string and every method-specific value
                    // agree, whichever method is in use. PowerParameter always reads 2.0, so it
                    // never differs. ExceptionTranslation matches when both references are equal,
                    // including both null. It also matches when this side has at least two values
                    // equal to the other's first two; the third is compared only when this side
                    // has more than two. Example: {1.5, 2.0} against {1.5, 2.0, 7.0} matches,
                    // while the reverse indexes past the shorter array and returns -1.
                    if ((!this.Interpolation.Execute && !otherObj.Interpolation.Execute) ||
                        (this.Interpolation.Method.CompareTo(otherObj.Interpolation.Method) == 0 &&
                         this.Interpolation.PowerParameter == otherObj.Interpolation.PowerParameter &&
                         this.Interpolation.D0 == otherObj.Interpolation.D0 &&
                         this.Interpolation.MinimalSupportPointsCount == otherObj.Interpolation.MinimalSupportPointsCount &&
                         this.Interpolation.NodalFunction == otherObj.Interpolation.NodalFunction &&
                         this.Interpolation.NQ == otherObj.Interpolation.NQ &&
                         this.Interpolation.NW == otherObj.Interpolation.NW &&
                         this.Interpolation.Radius == otherObj.Interpolation.Radius &&
                         this.Interpolation.GridFile == otherObj.Interpolation.GridFile &&
                         this.Interpolation.FineltraFile == otherObj.Interpolation.FineltraFile &&
                         this.Interpolation.FineltraSense == otherObj.Interpolation.FineltraSense &&
                         this.Interpolation.FineltraYear == otherObj.Interpolation.FineltraYear &&
                         this.Interpolation.InterpolationFunction == otherObj.Interpolation.InterpolationFunction &&
                        ((this.Interpolation.ExceptionTranslation == otherObj.Interpolation.ExceptionTranslation) ||
                         ((this.Interpolation.ExceptionTranslation != null && this.Interpolation.ExceptionTranslation.Length >= 2) &&
                          (otherObj.Interpolation.ExceptionTranslation != null &&
                           this.Interpolation.ExceptionTranslation[0] == otherObj.Interpolation.ExceptionTranslation[0] &&
                           this.Interpolation.ExceptionTranslation[1] == otherObj.Interpolation.ExceptionTranslation[1] &&
                           (this.Interpolation.ExceptionTranslation.Length == 2 ||
                            this.Interpolation.ExceptionTranslation[2] == otherObj.Interpolation.ExceptionTranslation[2]))))))
                    {
                        // Both parts agree, so the two settings are reported as equivalent.
                        return 0;
                    } else {
                        // Interpolation part differs although the transformation part matched.
                        return -1;
                    }
                } else {
                    // Transformation part differs; the interpolation part is not examined.
                    return -1;
                }
            } catch (Exception) { 
                // error
                return -1; 
            }
        }

        /// <summary>
        /// Xml representation for specific settings for this transformer.
        /// </summary>
        /// <returns>Xml node.</returns>
        public override XmlNode ToXml()
        {
            // Any exception while building makes ToXml return null instead of a partial tree.
            // Examples are a null Robust array, or fixed parameters with null translations, when
            // the transformation executes.
            try {
                // create document
                XmlDocument xmlDoc = new XmlDocument();
                // The returned node is the root element. Callers get the whole chain
                // dortavel/geodesy/software/transformers/transformer, not just the transformer
                // element.
                XmlNode node = xmlDoc.AppendChild(xmlDoc.CreateElement("dortavel"));

                // create transformation node
                XmlNode tNode = node.AppendChild(xmlDoc.CreateElement("geodesy")).AppendChild(xmlDoc.CreateElement("software")).AppendChild(xmlDoc.CreateElement("transformers")).AppendChild(xmlDoc.CreateElement("transformer"));
                // The transformer element carries type="transint" and the dataset name as
                // attributes.
                XmlAttribute xAtt = xmlDoc.CreateAttribute("type");
                xAtt.InnerText = "transint";
                tNode.Attributes.Append(xAtt);
                xAtt = xmlDoc.CreateAttribute("name");
                xAtt.InnerText = this.DatasetName;
                tNode.Attributes.Append(xAtt);

                // write report file
                XmlNode wrNode = tNode.AppendChild(xmlDoc.CreateElement("writeReport"));
                // Convert.ToInt32 turns the flag into 1 or 0.
                wrNode.InnerText = Convert.ToInt32(_writeReport).ToString();
                // The node was already appended just above. AppendChild on a node already in the
                // tree moves it to the end rather than copying it, and it is already last, so the
                // element appears once in the same place.
                tNode.AppendChild(wrNode);


                // mean errors for input and output
                XmlNode inputMeNode = xmlDoc.CreateElement("inputMeanError");
                XmlNode inMeNodePlani = xmlDoc.CreateElement("planimetry");
                // Double.ToString without a culture uses the current culture, so the decimal
                // separator in the XML follows the machine's settings. Only a planimetry value is
                // written for the overall mean errors.
                inMeNodePlani.InnerText = _inputMeanError.ToString();
                inputMeNode.AppendChild(inMeNodePlani);
                tNode.AppendChild(inputMeNode);
                XmlNode outputMeNode = xmlDoc.CreateElement("outputMeanError");
                XmlNode outMeNodePlani = xmlDoc.CreateElement("planimetry");
                outMeNodePlani.InnerText = _outputMeanError.ToString();
                outputMeNode.AppendChild(outMeNodePlani);
                tNode.AppendChild(outputMeNode);

                // input points file
                XmlNode mlsInpNode = tNode.AppendChild(xmlDoc.CreateElement("inputPointsFile"));
                // The stored path is written as it stands, including any rewrite made earlier by
                // ChangeDependenciesPath.
                mlsInpNode.InnerText = _inputSupportPointsFile;
                // Re-appending moves the attached node to the end, where it already is, so no
                // duplicate appears.
                tNode.AppendChild(mlsInpNode);

                // output points definition file
                XmlNode mlsOutNode = tNode.AppendChild(xmlDoc.CreateElement("outputPointsFile"));
                mlsOutNode.InnerText = _outputSupportPointsFile;
                tNode.AppendChild(mlsOutNode);

                // transint support points
                if (_supportPoints != null) {
                    // mean errors to list
                    XmlNode meanErrors = tNode.AppendChild(xmlDoc.CreateElement("supportPoints"));

                    // Each support point becomes one supportPoint element with an active attribute
                    // from bool.ToString (True or False), a name, and input and output mean
                    // errors. The errors are split into planimetry at index 0 and altimetry at
                    // index 1. A null array or one shorter than two elements throws, and ToXml
                    // returns null.
                    foreach (TransintSupportPoint supPt in _supportPoints) {
                        // mean errors of input points
                        XmlNode meanErrNode = xmlDoc.CreateElement("supportPoint");
                        XmlAttribute meNode0 = xmlDoc.CreateAttribute("active");
                        meNode0.InnerText = supPt.IsActive.ToString();
                        meanErrNode.Attributes.Append(meNode0);

                        XmlNode nameNode = xmlDoc.CreateElement("name");
                        nameNode.InnerText = supPt.Name;
                        meanErrNode.AppendChild(nameNode);

                        // input settings
                        XmlNode eMeanErrNode = xmlDoc.CreateElement("inputMeanError");
                        XmlNode eMeanErrNodePlani = xmlDoc.CreateElement("planimetry");
                        eMeanErrNodePlani.InnerText = supPt.InputMeanError[0].ToString();
                        eMeanErrNode.AppendChild(eMeanErrNodePlani);

                        XmlNode eMeanErrNodeAlti = xmlDoc.CreateElement("altimetry");
                        eMeanErrNodeAlti.InnerText = supPt.InputMeanError[1].ToString();
                        eMeanErrNode.AppendChild(eMeanErrNodeAlti);
                        meanErrNode.AppendChild(eMeanErrNode);

                        // output
                        XmlNode nMeanErrNode = xmlDoc.CreateElement("outputMeanError");
                        XmlNode nMeanErrNodePlani = xmlDoc.CreateElement("planimetry");
                        nMeanErrNodePlani.InnerText = supPt.OutputMeanError[0].ToString();
                        nMeanErrNode.AppendChild(nMeanErrNodePlani);

                        XmlNode nMeanErrNodeAlti = xmlDoc.CreateElement("altimetry");
                        nMeanErrNodeAlti.InnerText = supPt.OutputMeanError[1].ToString();
                        nMeanErrNode.AppendChild(nMeanErrNodeAlti);
                        meanErrNode.AppendChild(nMeanErrNode);
                        meanErrors.AppendChild(meanErrNode);
                    }

                    // meanErrors was attached when created. This call moves it to the end of the
                    // transformer element, and nothing else has been added there since, so the
                    // order is unchanged.
                    tNode.AppendChild(meanErrors);
                }

                // transformation
                if (_transformation.Execute) {
                    // The transformation block is written only when the transformation executes,
                    // and its element is attached to the transformer element at once.
                    XmlNode tType = tNode.AppendChild(xmlDoc.CreateElement("transformation"));

                    // The parameter set goes into an element named unknown whose number attribute
                    // holds ParametersCount; child values follow only for fixed parameters.
                    XmlNode sType = xmlDoc.CreateElement("unknown");
                    XmlAttribute sAtt = xmlDoc.CreateAttribute("number");
                    sAtt.InnerText = _transformation.ParametersCount.ToString();
                    sType.Attributes.Append(sAtt);

                    // Fixed values depend on ParametersCount: translation1 and translation2
                    // always, rotation1 when the count exceeds 2, scale1 when it is 4, and
                    // rotation2, scale1 and scale2 when it is 6. Example: a count of 3 writes
                    // translation1, translation2 and rotation1, while a count of 2 writes the two
                    // translations only.
                    if (_transformation.ParametersFixed) {
                        XmlNode sAname = xmlDoc.CreateElement("translation1");
                        sAname.InnerText = _transformation.ParametersTranslations[0].ToString();
                        sType.AppendChild(sAname);
                        XmlNode sAname2 = xmlDoc.CreateElement("translation2");
                        sAname2.InnerText = _transformation.ParametersTranslations[1].ToString();
                        sType.AppendChild(sAname2);

                        if (_transformation.ParametersCount > 2) {
                            XmlNode sArot = xmlDoc.CreateElement("rotation1");
                            sArot.InnerText = _transformation.ParametersRotations[0].ToString();
                            sType.AppendChild(sArot);
                            if (_transformation.ParametersCount == 4) {
                                XmlNode sAScale = xmlDoc.CreateElement("scale1");
                                sAScale.InnerText = _transformation.ParametersScales[0].ToString();
                                sType.AppendChild(sAScale);
                            } else if (_transformation.ParametersCount == 6) {
                                XmlNode sArot2 = xmlDoc.CreateElement("rotation2");
                                sArot2.InnerText = _transformation.ParametersRotations[1].ToString();
                                sType.AppendChild(sArot2);
                                XmlNode sAScale = xmlDoc.CreateElement("scale1");
                                sAScale.InnerText = _transformation.ParametersScales[0].ToString();
                                sType.AppendChild(sAScale);
                                XmlNode sAScale2 = xmlDoc.CreateElement("scale2");
                                sAScale2.InnerText = _transformation.ParametersScales[1].ToString();
                                sType.AppendChild(sAScale2);
                            }
                        }
                    }
                    tType.AppendChild(sType);

                    // robust coefficient
                    XmlNode robNode = xmlDoc.CreateElement("robustCoefficient");
                    XmlNode robNodePlani = xmlDoc.CreateElement("planimetry");
                    // Robust holds planimetry at index 0 and altimetry at index 1; a null array
                    // throws and ToXml returns null.
                    robNodePlani.InnerText = _transformation.Robust[0].ToString();
                    robNode.AppendChild(robNodePlani);
                    XmlNode robAltitri = xmlDoc.CreateElement("altimetry");
                    robAltitri.InnerText = _transformation.Robust[1].ToString();
                    robNode.AppendChild(robAltitri);
                    tType.AppendChild(robNode);

                    // tolerance
                    XmlNode tolNode = xmlDoc.CreateElement("tolerance");
                    // A null tolerance is replaced by {2.5, 0.0} in the stored transformation,
                    // because the assignment goes through the _transformation field and not
                    // through a property copy. The default stays in these settings after ToXml
                    // returns, and CompareTo sees it afterwards.
                    if (_transformation.Tolerance == null) {
                        _transformation.Tolerance = new double[] { 2.5, 0.0 };
                    }
                    XmlNode tolNodePlani = xmlDoc.CreateElement("planimetry");
                    tolNodePlani.InnerText = _transformation.Tolerance[0].ToString();
                    tolNode.AppendChild(tolNodePlani);
                    XmlNode tolAltitri = xmlDoc.CreateElement("altimetry");
                    tolAltitri.InnerText = _transformation.Tolerance[1].ToString();
                    tolNode.AppendChild(tolAltitri);
                    tType.AppendChild(tolNode);

                    // input
                    if (!_transformation.InputOriginAutomatic) {
                        // An input origin is written only when it is not computed automatically.
                        // Indices 0, 1 and 2 become e, n and h, so the array needs three elements.
                        XmlNode oType = xmlDoc.CreateElement("inputOrigin");

                        XmlNode oAe = xmlDoc.CreateElement("e");
                        oAe.InnerText = _transformation.InputOrigin[0].ToString();
                        oType.AppendChild(oAe);

                        XmlNode oAn = xmlDoc.CreateElement("n");
                        oAn.InnerText = _transformation.InputOrigin[1].ToString();
                        oType.AppendChild(oAn);

                        XmlNode oAh = xmlDoc.CreateElement("h");
                        oAh.InnerText = _transformation.InputOrigin[2].ToString();
                        oType.AppendChild(oAh);

                        tType.AppendChild(oType);
                    }

                    // output
                    if (!_transformation.OutputOriginAutomatic) {
                        // Same layout as the input origin, written for the output origin when it
                        // is not automatic.
                        XmlNode oType = xmlDoc.CreateElement("outputOrigin");

                        XmlNode oAe = xmlDoc.CreateElement("e");
                        oAe.InnerText = _transformation.OutputOrigin[0].ToString();
                        oType.AppendChild(oAe);

                        XmlNode oAn = xmlDoc.CreateElement("n");
                        oAn.InnerText = _transformation.OutputOrigin[1].ToString();
                        oType.AppendChild(oAn);

                        XmlNode oAh = xmlDoc.CreateElement("h");
                        oAh.InnerText = _transformation.OutputOrigin[2].ToString();
                        oType.AppendChild(oAh);

                        tType.AppendChild(oType);
                    }

                    // add transformation to main node
                    tNode.AppendChild(tType);
                }

                // interpolation 
                if (_interpolation.Execute) {
                    // Written only when interpolation executes, and attached to the transformer
                    // element at once.
                    XmlNode iType = tNode.AppendChild(xmlDoc.CreateElement("interpolation"));

                    XmlNode met = xmlDoc.CreateElement("method");
                    // Method "0", "1" and "2" are named TRANSINT, SHEPARD and GRID; any other
                    // value, including "3" and null, is written as FINELTRA.
                    switch (_interpolation.Method) {
                        case "0": met.InnerText = "TRANSINT"; break;
                        case "1": met.InnerText = "SHEPARD"; break;
                        case "2": met.InnerText = "GRID"; break;
                        default: met.InnerText = "FINELTRA"; break;
                    }
                    iType.AppendChild(met);

                    // Writes the options of the same method. Case "3" shares the default branch,
                    // so any unrecognised method string gets the FINELTRA elements, matching the
                    // name written above.
                    switch (_interpolation.Method) {

                        // TRANSINT method
                        case "0":
                            // power parameter
                            XmlNode pow = xmlDoc.CreateElement("powerParameter");
                            // PowerParameter's getter always returns 2.0, so this element is 2
                            // whatever was assigned.
                            pow.InnerText = _interpolation.PowerParameter.ToString();
                            iType.AppendChild(pow);

                            // d0
                            XmlNode d0 = xmlDoc.CreateElement("d0");
                            d0.InnerText = _interpolation.D0.ToString();
                            iType.AppendChild(d0);

                            // radius
                            XmlNode rad = xmlDoc.CreateElement("radius");
                            // Radius and minSupportPoints are written for TRANSINT even when D0 is
                            // 0. ToDetailedString, by contrast, shows them only for a positive D0
                            // and radius.
                            rad.InnerText = _interpolation.Radius.ToString();
                            iType.AppendChild(rad);

                            // minimal support points for transint
                            XmlNode minSupp = xmlDoc.CreateElement("minSupportPoints");
                            minSupp.InnerText = _interpolation.MinimalSupportPointsCount.ToString();
                            iType.AppendChild(minSupp);
                            break;

                        // FINELTRA method
                        case "3":
                        default:
                            // FINELTRA writes the network file path, the sense index and the year
                            // exactly as stored.
                            XmlNode net = xmlDoc.CreateElement("networkFile");
                            net.InnerText = _interpolation.FineltraFile;
                            iType.AppendChild(net);
                            XmlNode sense = xmlDoc.CreateElement("sense");
                            sense.InnerText = _interpolation.FineltraSense.ToString();
                            iType.AppendChild(sense);
                            XmlNode year = xmlDoc.CreateElement("year");
                            year.InnerText = _interpolation.FineltraYear.ToString();
                            iType.AppendChild(year);
                            break;

                        // SHEPARD method
                        case "1":
                            // A nodal function index above -1 selects the nodal function mode with
                            // its nq and nw counts; -1 selects the radius mode instead.
                            if (_interpolation.NodalFunction > -1) {
                                // nodal function parameters
                                XmlNode nfu = xmlDoc.CreateElement("nodalFunction");
                                nfu.InnerText = _interpolation.NodalFunction.ToString();
                                iType.AppendChild(nfu);

                                XmlNode nq = xmlDoc.CreateElement("nq");
                                nq.InnerText = _interpolation.NQ.ToString();
                                iType.AppendChild(nq);

                                XmlNode nw = xmlDoc.CreateElement("nw");
                                nw.InnerText = _interpolation.NW.ToString();
                                iType.AppendChild(nw);
                            } else {
                                // radius
                                XmlNode rad2 = xmlDoc.CreateElement("radius");
                                rad2.InnerText = _interpolation.Radius.ToString();
                                iType.AppendChild(rad2);
                            }
                            break;

                        // GRID method
                        case "2":
                            // GRID writes the grid file path and the interpolation function index.
                            XmlNode gf = xmlDoc.CreateElement("gridFile");
                            gf.InnerText = _interpolation.GridFile;
                            iType.AppendChild(gf);
                            XmlNode func = xmlDoc.CreateElement("function");
                            func.InnerText = _interpolation.InterpolationFunction.ToString();
                            iType.AppendChild(func);
                            break;
                    }
                
                    // outside translation
                    if (_interpolation.ExceptionTranslation != null) {
                        // Written only when ExceptionTranslation is non-null, and only its first
                        // two values are written, as e and n.
                        XmlNode oType = xmlDoc.CreateElement("outsideTranslation");

                        XmlNode oAe = xmlDoc.CreateElement("e");
                        oAe.InnerText = _interpolation.ExceptionTranslation[0].ToString();
                        oType.AppendChild(oAe);

                        XmlNode oAn = xmlDoc.CreateElement("n");
                        oAn.InnerText = _interpolation.ExceptionTranslation[1].ToString();
                        oType.AppendChild(oAn);

                        iType.AppendChild(oType);
                    }

                    // add interpolation to main node
                    tNode.AppendChild(iType);
                }

                // Clearing the local does not release the document: the returned node's
                // OwnerDocument still refers to it. A caller inserting the node into another
                // XmlDocument must import it first.
                xmlDoc = null;
                return node;

            } catch (Exception) {
                // error
                return null;
            }
        }

        /// <summary>
        /// Get name of dataset.
        /// </summary>
        /// <returns>Name of dataset.</returns>
        public override string GetDatasetName() {
            // Reads the same field as DatasetName, so it is null until a name is set.
            return _datasetName;
        }

        /// <summary>
        /// Refer relative file paths to new directory (source file was dropped into memory).
        /// </summary>
        /// <param name="directory">The new directory (filename should not be included).</param>
        /// <param name="baseFilename">The new base filename.</param>
        public void ChangeDependenciesPath(string directory, string baseFilename)
        {
            // Any exception, such as a null directory, is swallowed. Paths rewritten before the
            // failure keep their new values.
            try {
                // Guarantees a trailing separator so directory and file name concatenate into one
                // path.
                if (!directory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) { 
                    directory += System.IO.Path.DirectorySeparatorChar.ToString();
                }
                // Null or empty paths stay as they are, so no file name is created for a
                // dependency that was never set.
                if (_inputSupportPointsFile != null && _inputSupportPointsFile != "") { 
                    // The new name keeps only the old extension. Example on Windows: directory
                    // D:\work, base job and an old input path old\pts.csv give
                    // D:\work\job_inpts.csv.
                    _inputSupportPointsFile = directory + baseFilename + "_inpts" + System.IO.Path.GetExtension(_inputSupportPointsFile);
                }
                if (_outputSupportPointsFile != null && _outputSupportPointsFile != "") { 
                    _outputSupportPointsFile = directory + baseFilename + "_outpts" + System.IO.Path.GetExtension(_outputSupportPointsFile);
                }

                // Interpolation files are renamed only while interpolation executes; otherwise
                // FineltraFile and GridFile keep their old paths. The field is changed directly,
                // since the Interpolation property would return a copy of the struct.
                if (_interpolation.Execute) { 
                    if (_interpolation.FineltraFile != null && _interpolation.FineltraFile != "") { 
                        _interpolation.FineltraFile = directory + baseFilename + "_fineltra" + System.IO.Path.GetExtension(_interpolation.FineltraFile);
                    }
                    if (_interpolation.GridFile != null && _interpolation.GridFile != "") { 
                        _interpolation.GridFile = directory + baseFilename + "_grid" + System.IO.Path.GetExtension(_interpolation.GridFile);
                    }
                }
                
            } catch (Exception) { 
                ; 
            }
        }

        /// <summary>
        /// Compatibility with raster transformation (0 = not possible, 1 globally constant, 2 yes).
        /// </summary>
        public override int CompatibilityWithRasterTransformation {
            get {
                // Always 2, the value the summary above lists as yes.
                return 2;
            }
        }

        /// <summary>
        /// String representation of settings.
        /// </summary>
        /// <returns>String with selected settings.</returns>
        public override string ToString () {
            // Localized texts come from MainForm.LangResx in the culture named by MainForm.LangId;
            // the true argument lets user overrides of that culture apply.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(MainForm.LangId, true);
            string retVal = "";

            // A part is added only for a step that executes, so when both are off the result is an
            // empty string.
            if (this.Transformation.Execute) {
                retVal += MainForm.LangResx.GetString("para_tabTrans", culture) + " " + this.Transformation.ToString();
            }

            if (this.Interpolation.Execute) {
                // The separator is added only when a transformation part comes first. Example:
                // with both executing the result reads "<transformation label> <transformation
                // text> / <interpolation label> <interpolation text>".
                if (retVal != "") { retVal += " / "; }
                retVal += MainForm.LangResx.GetString("para_tabInt", culture) + " " + this.Interpolation.ToString();
            }

            return retVal;
        }

        /// <summary>
        /// Detailed string representation of settings (to be viewable in textbox).
        /// </summary>
        /// <param name="padLeft">Number of places identation from left.</param>
        /// <param name="lineWidth">Line width of output.</param>
        /// <param name="writeFullPaths">Write full paths for files.</param>
        /// <returns>String with selected settings.</returns>
        public override string ToDetailedString (int padLeft, int lineWidth, bool writeFullPaths) {
            // Layout is built from multiples of padLeft. Section labels are indented by padLeft
            // and padded to 3 * padLeft, and detail lines are indented by 2 * padLeft with labels
            // padded to 4 * padLeft or 2 * padLeft. PadRight never truncates, so a longer label
            // pushes its value right. Example: padLeft 4 indents details by 8 spaces and pads
            // their labels to 16 characters.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(MainForm.LangId, true);
            string retVal = "";

            // transformation
            retVal += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_tabTrans", culture) + ":").PadRight(padLeft * 3);
            if (this.Transformation.Execute) {
                retVal += MainForm.LangResx.GetString("log_msgYes", culture).ToLower() + "\r\n" +
                          new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("log_msgTransParam", culture).PadRight(padLeft * 4); 
                // Counts 2, 3, 4 and 6 map to the resource entries para_cboTransParam0 to
                // para_cboTransParam3; any other count adds no text before the line break.
                switch (this.Transformation.ParametersCount) {
                    case 2: retVal += MainForm.LangResx.GetString("para_cboTransParam0", culture); break;
                    case 3: retVal += MainForm.LangResx.GetString("para_cboTransParam1", culture); break;
                    case 4: retVal += MainForm.LangResx.GetString("para_cboTransParam2", culture); break;
                    case 6: retVal += MainForm.LangResx.GetString("para_cboTransParam3", culture); break;
                }
                retVal += "\r\n";
                // With fixed parameters only a line saying so is added here. The robust
                // coefficient, mean errors and support point count below are then left out.
                if (this.Transformation.ParametersFixed) {
                    retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_chkParamFixed", culture).TrimEnd(':') + "\r\n";
                }
                // Robust is shown only for estimated parameters with a positive planimetric
                // coefficient, with one decimal.
                if (!this.Transformation.ParametersFixed && this.Transformation.Robust != null &&
                        this.Transformation.Robust[0] > 0.0) {
                    retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblRobust", culture).PadRight(padLeft * 4) + this.Transformation.Robust[0].ToString("0.0") + "\r\n";
                }
                if (!this.Transformation.ParametersFixed) {
                    // Mean errors are held in metres and printed in millimetres: an output mean
                    // error of 0.01 prints as 10.0 mm.
                    retVal += new string(' ', 2 * padLeft) + 
                        MainForm.LangResx.GetString("log_msgMse", culture).PadRight(padLeft * 2) + 
                        MainForm.LangResx.GetString("log_msgInput", culture).PadRight(padLeft * 2) + (this.InputMeanError * 1000).ToString("0.0") + " mm\r\n" +
                        new string(' ', 4 * padLeft) + MainForm.LangResx.GetString("log_msgOutput", culture).PadRight(padLeft * 2) + (this.OutputMeanError * 1000).ToString("0.0") + " mm\r\n";
                }
                retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("log_msgOrigin", culture).PadRight(padLeft * 2) + 
                                                         MainForm.LangResx.GetString("log_msgInput", culture).PadRight(padLeft * 2);
                    // The automatic label appears only for estimated parameters; with fixed
                    // parameters the stored coordinates are printed even if the automatic flag is
                    // set. Only e and n are shown, with three decimals.
                    if (!this.Transformation.ParametersFixed  && this.Transformation.InputOriginAutomatic) {
                        retVal += MainForm.LangResx.GetString("para_chkCenterRotLocAuto", culture);
                    } else {
                        retVal += this.Transformation.InputOrigin[0].ToString("0.000") + " / " + this.Transformation.InputOrigin[1].ToString("0.000") + " m";
                    }
                retVal += "\r\n" +
                          new string(' ', 4 * padLeft) + MainForm.LangResx.GetString("log_msgOutput", culture).PadRight(padLeft * 2);
                    // Same rule as the input origin, using the global automatic label for the
                    // output side.
                    if (!this.Transformation.ParametersFixed  && this.Transformation.OutputOriginAutomatic)  {
                        retVal += MainForm.LangResx.GetString("para_chkCenterRotGloAuto", culture);
                    } else {
                        retVal += this.Transformation.OutputOrigin[0].ToString("0.000") + " / " + this.Transformation.OutputOrigin[1].ToString("0.000") + " m";
                    }
                if (!this.Transformation.ParametersFixed) {
                    // Support point count, where a null array counts as 0.
                    retVal += "\r\n" +
                              new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("log_msgSupportPts", culture).PadRight(padLeft * 4) +
                              (this.SupportPoints == null ? 0 : this.SupportPoints.Length).ToString();
                }
                // A blank line separates the transformation section from the interpolation
                // section.
                retVal += "\r\n\r\n";
            } else {
                retVal += MainForm.LangResx.GetString("log_msgNo", culture).ToLower() + "\r\n";
            }

            // interpolation
            retVal += new string(' ', padLeft) + (MainForm.LangResx.GetString("para_tabInt", culture) + ":").PadRight(padLeft * 3);
            if (this.Interpolation.Execute) {
                // The method name comes from the resource para_cboIntMethod followed by the Method
                // string, for example para_cboIntMethod2 for GRID.
                retVal += MainForm.LangResx.GetString("log_msgYes", culture).ToLower() + "\r\n" +
                          new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("para_lblIntMethod", culture).PadRight(padLeft * 4) + 
                                MainForm.LangResx.GetString("para_cboIntMethod" + this.Interpolation.Method, culture) + "\r\n";
                // TRANSINT reports correlation as yes when D0 is positive. The D0 and radius
                // labels are cut before their " [" suffix. A resource text without " [" makes
                // IndexOf return -1 and Substring throw, which this method does not catch.
                if (this.Interpolation.Method.CompareTo("0") == 0) {
                    retVal += new string(' ', 2 * padLeft) + (MainForm.LangResx.GetString("intt_msgCorrelation", culture) + ":").PadRight(padLeft * 4);
                    if (this.Interpolation.D0 > 0.0) {
                        retVal += MainForm.LangResx.GetString("log_msgYes", culture).ToLower() + "\r\n";
                        retVal += new string(' ', 2 * padLeft) + (MainForm.LangResx.GetString("intt_lblD0", culture).Substring(0, MainForm.LangResx.GetString("intt_lblD0", culture).IndexOf(" ["))  + ":").PadRight(padLeft * 4) + this.Interpolation.D0.ToString("0.0") + " m\r\n";
                        // Radius and the minimal support point count appear only when correlation
                        // is on and the radius is positive.
                        if (this.Interpolation.Radius > 0.0) {
                            retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("ints_lblRadius", culture).Substring(0, MainForm.LangResx.GetString("ints_lblRadius", culture).IndexOf(" [")).PadRight(padLeft * 4) + this.Interpolation.Radius.ToString("0.0") + " m\r\n" +
                                      new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intt_lblMinSuppPts", culture).PadRight(padLeft * 4) + this.Interpolation.MinimalSupportPointsCount.ToString() + "\r\n";
                        }
                    } else {
                        retVal += MainForm.LangResx.GetString("log_msgNo", culture).ToLower() + "\r\n";
                    }
                } else if (this.Interpolation.Method.CompareTo("1") == 0) {
                    // SHEPARD shows the nodal function name with nq and nw, or only the radius
                    // when NodalFunction is -1.
                    if (this.Interpolation.NodalFunction > -1) {
                        retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("ints_lblNodalFunc", culture).PadRight(padLeft * 4) + this.Interpolation.GetNodalFunctionName() + "\r\n" +
                                  new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("ints_lblNq", culture).PadRight(padLeft * 4) + this.Interpolation.NQ.ToString() + "\r\n" +
                                  new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("ints_lblNw", culture).PadRight(padLeft * 4) + this.Interpolation.NW.ToString() + "\r\n";
                    } else {
                        retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("ints_lblRadius", culture).Substring(0, MainForm.LangResx.GetString("ints_lblRadius", culture).IndexOf(" [")).PadRight(padLeft * 4) + this.Interpolation.Radius.ToString("0.0") + " m\r\n";
                    }
                } else if (this.Interpolation.Method.CompareTo("2") == 0) {
                    // With writeFullPaths false only the file name is shown, as given by
                    // Path.GetFileName; the FINELTRA branch below follows the same rule.
                    if (writeFullPaths) {
                        retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intg_lblFile", culture).PadRight(padLeft * 4) + this.Interpolation.GridFile + "\r\n";
                    } else {
                        retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intg_lblFile", culture).PadRight(padLeft * 4) + System.IO.Path.GetFileName(this.Interpolation.GridFile) + "\r\n";
                    }
                    retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intg_lblIntFunc", culture).PadRight(padLeft * 4) + 
                                                             MainForm.LangResx.GetString("intg_cboIntFunc" + this.Interpolation.InterpolationFunction.ToString(), culture) + "\r\n";
                } else if (this.Interpolation.Method.CompareTo("3") == 0) {
                    if (writeFullPaths) {
                        retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intf_lblFile", culture).PadRight(padLeft * 4) + this.Interpolation.FineltraFile + "\r\n";
                    } else {
                        retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intf_lblFile", culture).PadRight(padLeft * 4) + System.IO.Path.GetFileName(this.Interpolation.FineltraFile) + "\r\n";
                    }
                    // The sense text is the resource intf_cboIntSense followed by the
                    // FineltraSense index, lowercased with the invariant culture.
                    retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intf_lblIntSense", culture).PadRight(padLeft * 4) + 
                                                             MainForm.LangResx.GetString("intf_cboIntSense" + this.Interpolation.FineltraSense.ToString(), culture).ToLowerInvariant() + "\r\n";
                    // The epoch line is added only for a positive year.
                    if (this.Interpolation.FineltraYear > 0) {
                        retVal += new string(' ', 2 * padLeft) + MainForm.LangResx.GetString("intf_lblEpoch", culture).PadRight(padLeft * 4) + this.Interpolation.FineltraYear.ToString() + "\r\n";
                    }
                }
            } else {
                retVal += MainForm.LangResx.GetString("log_msgNo", culture).ToLower() + "\r\n";
            }

            return retVal;
        }

        /// <summary>
        /// Get coordinates offset (in case of global transformation).
        /// For example, used in main program to scale grid for background bitmap.
        /// </summary>
        /// <returns>Global coordinate translation</returns>
        public override double[] GetCoordinatesOffset() {
            // The third element is always 0. The first two are set only when the transformation
            // executes with both origins entered manually; otherwise the result is {0, 0, 0}.
            // Example: input origin (100, 200, 0) and output origin (1100, 1250, 0) give {1000,
            // 1050, 0}.
            double [] retVal = new double[3];
            if (_transformation.Execute && !_transformation.InputOriginAutomatic && !_transformation.OutputOriginAutomatic) {
                retVal[0] = _transformation.OutputOrigin[0] - _transformation.InputOrigin[0];
                retVal[1] = _transformation.OutputOrigin[1] - _transformation.InputOrigin[1];
            }
            return retVal;
        }

        /// <summary>
        /// Return type of transformer.
        /// </summary>
        /// <returns>Class type.</returns>
        public override Type GetTransformerType() {
            // Lets the caller find the transformer class that consumes these settings.
            return typeof(TransintTransformer);
        }
        #endregion

        /// <summary>
        /// TRANSINT transformation settings (global).
        /// </summary>
        [Serializable]
        public struct TransintTransformation
        {
            #region Variables
            /// <summary>
            /// Copying a TransintTransformation copies the array references, so copies share their
            /// arrays, and an element changed through one copy shows in the others.
            /// </summary>
            private bool _execute;
            private int _parametersCount;
            /// <summary>
            /// Robust and tolerance hold planimetry at index 0 and altimetry at index 1, as ToXml
            /// writes them.
            /// </summary>
            private double[] _robust;
            private double[] _tolerance;
            private bool _parametersFixed;
            /// <summary>
            /// Translations, rotations and scales are read only when _parametersFixed is set; ToXml
            /// uses as many as ParametersCount needs.
            /// </summary>
            private double[] _parametersTranslations;
            private double[] _parametersRotations;
            private double[] _parametersScales;
            /// <summary>
            /// Origins hold e, n and h at indices 0 to 2 and are used when the matching automatic
            /// flag is false.
            /// </summary>
            private double[] _inputOrigin;
            private double[] _outputOrigin;
            private bool _inputOriginAuto;
            private bool _outputOriginAuto;
            #endregion

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name="execute">Execute transformation.</param>
            /// <param name="parametersCount">Number of parameters.</param>
            /// <param name="robust">Robust coefficient.</param>
            /// <param name="tolerance">Tolerance.</param>
            /// <param name="parametersFixed">Use fixed parameters.</param>
            /// <param name="translations">Values of translations.</param>
            /// <param name="rotations">Values of rotations.</param>
            /// <param name="scales">Values of scales.</param>
            /// <param name="inputOrigin">Input origin.</param>
            /// <param name="outputOrigin">Output origin.</param>
            /// <param name="inputOriginAuto">Input origin automatic computation.</param>
            /// <param name="outputOriginAuto">Output origin automatic computation.</param>
            public TransintTransformation (bool execute, int parametersCount, double[] robust, double[] tolerance, bool parametersFixed,
                                double[] translations, double[] rotations, double[] scales, double[] inputOrigin, double[] outputOrigin,
                                bool inputOriginAuto, bool outputOriginAuto)
            {
                // Stores the array arguments themselves, not copies, so the caller's arrays and
                // these settings share elements.
                _execute = execute;
                _parametersCount = parametersCount;
                _robust = robust;
                _tolerance = tolerance;
                _parametersFixed = parametersFixed;
                _parametersTranslations = translations;
                _parametersRotations = rotations;
                _parametersScales = scales;
                _inputOrigin = inputOrigin;
                _outputOrigin = outputOrigin;
                _inputOriginAuto = inputOriginAuto;
                _outputOriginAuto = outputOriginAuto;
            }

            /// <summary>
            /// Internal accessors; on a copy obtained from TransintSettings.Transformation, setters
            /// change only that copy.
            /// </summary>
            internal bool Execute { get { return _execute; } set { _execute = value; } }
            internal int ParametersCount { get { return _parametersCount; } set { _parametersCount = value; } }
            internal double[] Robust { get { return _robust; } set { _robust = value; } }
            internal double[] Tolerance { get { return _tolerance; } set { _tolerance = value; } }
            internal bool ParametersFixed { get { return _parametersFixed; } set { _parametersFixed = value; } }
            internal double[] ParametersTranslations { get { return _parametersTranslations; } set { _parametersTranslations = value; } }
            internal double[] ParametersRotations { get { return _parametersRotations; } set { _parametersRotations = value; } }
            internal double[] ParametersScales { get { return _parametersScales; } set { _parametersScales = value; } }
            internal bool InputOriginAutomatic { get { return _inputOriginAuto; } set { _inputOriginAuto = value; } }
            internal bool OutputOriginAutomatic { get { return _outputOriginAuto; } set { _outputOriginAuto = value; } }
            internal double[] InputOrigin { get { return _inputOrigin; } set { _inputOrigin = value; } }
            internal double[] OutputOrigin { get { return _outputOrigin; } set { _outputOrigin = value; } }

            /// <summary>
            /// String representation.
            /// </summary>
            /// <returns>Transformation string.</returns>
            public override string ToString() {
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(MainForm.LangId, true);
                // Starts with the parameter count and a localized word, for example "4 " followed
                // by the main_msgSummaryParameters text.
                string retVal = this.ParametersCount.ToString() + " " + MainForm.LangResx.GetString("main_msgSummaryParameters", culture);
                if (this.ParametersFixed) { retVal += " (" + MainForm.LangResx.GetString("main_msgSummaryFixed", culture) + ")"; }
                // Robust must be non-null here; a positive planimetric coefficient is appended in
                // parentheses with its default formatting.
                if (this.Robust[0] > 0) {
                    retVal += ", " + MainForm.LangResx.GetString("main_msgSummaryRobust", culture) + "(" + this.Robust[0].ToString() + ")";
                }
                return retVal;
            }
        }

        /// <summary>
        /// TRANSINT interpolation settings (global).
        /// </summary>
        [Serializable]
        public struct TransintInterpolation
        {
            #region Variables
            private bool _execute;
            /// <summary>
            /// Method index held as a string: "0" TRANSINT, "1" SHEPARD, "2" GRID, "3" FINELTRA,
            /// the same order as the TI_ constants.
            /// </summary>
            private string _method;
            private double _power;
            private double _d0;
            private int _minSuppPts;
            /// <summary>
            /// Nodal function index; -1 selects the radius variant of SHEPARD in ToXml, ToString
            /// and ToDetailedString.
            /// </summary>
            private int _nodalFunc;
            private int _nW;
            private int _nQ;
            private double _radius;
            private string _gridFile;
            /// <summary>
            /// Grid interpolation function index; ToString names it only when it is above -1.
            /// </summary>
            private int _intFunc;
            private string _fineltraFile;
            private int _fineltraSense;
            private int _fineltraYear;
            /// <summary>
            /// Written as outsideTranslation by ToXml, which writes indices 0 and 1; CompareTo may
            /// also compare index 2.
            /// </summary>
            private double[] _translation;
            #endregion

            internal bool Execute { get { return _execute; } set { _execute = value; } }
            internal string Method { get { return _method; } set { _method = value; } }
            internal double[] ExceptionTranslation { get { return _translation; } set { _translation = value; } }

            // transint specific settings
            internal double PowerParameter { get { return 2.0; } set { _power = value; } }
            internal double D0 { get { return _d0; } set { _d0 = value; } }
            internal int MinimalSupportPointsCount { get { return _minSuppPts; } set { _minSuppPts = value; } }

            // shepard specific settings
            internal int NodalFunction { get { if (_nodalFunc == -1 && _nW == 0 && _nQ == 0 && _radius > 0.0) { return -1; } return _nodalFunc; } set { _nodalFunc = value; } }
            internal int NW { get { return _nW; } set { _nW = value; } }
            internal int NQ { get { return _nQ; } set { _nQ = value; } }
            internal double Radius { get { return _radius; } set { _radius = value; } }
            /// <summary>
            /// Looks up the resource ints_cboNodalFunc followed by the index and drops any text
            /// from " (" on. Example: a text "Name (detail)" becomes "Name".
            /// </summary>
            internal string GetNodalFunctionName() {
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(MainForm.LangId, true);
                string nfName = MainForm.LangResx.GetString("ints_cboNodalFunc" + this.NodalFunction.ToString(), culture);
                if (nfName.IndexOf(" (") > -1) {
                    nfName = nfName.Substring(0, nfName.IndexOf(" ("));
                }
                return nfName;
            }

            // grid specific settings
            internal string GridFile { get { return _gridFile; } set { _gridFile = value; } }
            internal int InterpolationFunction { get { return _intFunc; } set { _intFunc = value; } }

            // fineltra specific settings
            internal string FineltraFile { get { return _fineltraFile; } set { _fineltraFile = value; } }
            internal int FineltraSense { get { return _fineltraSense; } set { _fineltraSense = value; } }
            internal int FineltraYear { get { return _fineltraYear; } set { _fineltraYear = value; } }

            /// <summary>
            /// String representation.
            /// </summary>
            /// <returns>Interpolation string.</returns>
            public override string ToString () {
                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(MainForm.LangId, true);
                // Starts from the resource para_msgIntMethod followed by the Method string, then
                // appends the options of that method.
                string retVal = MainForm.LangResx.GetString("para_msgIntMethod" + this.Method, culture);
                // Convert.ToInt32 turns a null Method into 0. A non-numeric string throws
                // FormatException out of ToString.
                switch (Convert.ToInt32(this.Method)) {
                    case TI_TRANSINT:
                        // Power is printed with one decimal, so the text always shows p=2.0. The
                        // radius is appended only when both D0 and the radius are positive.
                        retVal += ", p=" + this.PowerParameter.ToString("0.0") + ", d0=" + this.D0.ToString();
                        if (this.D0 > 0.0 && this.Radius > 0.0) {
                            retVal += ", r=" + this.Radius.ToString();
                        }
                        break;
                    case TI_SHEPARD:
                        if (this.NodalFunction > -1) {
                            string nq = this.NQ.ToString();
                            string nw = this.NW.ToString();
                            // A zero NQ or NW is shown as ? rather than 0.
                            if (this.NQ == 0) { nq = "?"; }
                            if (this.NW == 0) { nw = "?"; }
                            retVal += ", " + this.GetNodalFunctionName().ToLower() + ", nq=" + nq + ", nw=" + nw;
                        } else {
                            retVal += ", r=" + this.Radius.ToString();
                        }
                        break;
                    case TI_GRIDINT:
                        string intFunc = "";
                        // Reads the field directly; an index of -1 or below leaves out the
                        // function name.
                        if (_intFunc > -1) {
                            intFunc = ", " + MainForm.LangResx.GetString("intg_cboIntFunc" + this.InterpolationFunction.ToString(), culture).ToLowerInvariant();
                        }
                        // Only the grid file name is shown, in quotes; Path.GetFileName of a null
                        // path gives null, which concatenates as empty quotes.
                        retVal += " '" + System.IO.Path.GetFileName(this.GridFile) + "'" + intFunc;
                        break;
                    case TI_FINELTRA:
                        // FINELTRA shows the quoted file name and the lowercased sense resource
                        // chosen by the FineltraSense index.
                        retVal += " '" + System.IO.Path.GetFileName(this.FineltraFile) + "', " +
                            MainForm.LangResx.GetString("intf_cboIntSense" + this.FineltraSense.ToString(), culture).ToLowerInvariant();
                        break;
                }
                // A Method number outside 0 to 3 keeps only the resource text.
                return retVal;
            }
        }

        /// <summary>
        /// TRANSINT support point representation.
        /// </summary>
        [Serializable]
        public struct TransintSupportPoint
        {
            #region Variables
            private string _name;
            private bool _isActive;
            /// <summary>
            /// Mean errors hold planimetry at index 0 and altimetry at index 1, and ToXml reads
            /// both.
            /// </summary>
            private double[] _inputMeanError;
            private double[] _outputMeanError;
            #endregion

            /// <summary>
            /// The properties below have no setters, so the fields are fixed after construction.
            /// The mean error arrays are stored by reference, though, so their elements can still
            /// change through the caller's arrays.
            /// </summary>
            internal TransintSupportPoint(string name, bool isActive, double[] inputMeanError, double[] outputMeanError)
            {
                _name = name;
                _isActive = isActive;
                _inputMeanError = inputMeanError;
                _outputMeanError = outputMeanError;
            }

            internal string Name { get { return _name; } }
            internal bool IsActive { get { return _isActive; } }
            internal double[] InputMeanError { get { return _inputMeanError; } }
            internal double[] OutputMeanError { get { return _outputMeanError; } }
        }
    }
}
